/*
 * Fetches and parses build information from the product's web site and supplies the site addresses
 * for ordering, download and support. RetrieveLatestBuildDate reads the support page on each call.
 * It stores the parsed build date, its display text and an optional tick count in static fields
 * read through properties. A second page, named by OnlineRoutines.RevisionInfoFileName, is
 * downloaded on first need and kept once non-empty, and three methods parse the current product's
 * line from it. Download failures end as empty text, and each parse leaves default values when its
 * pattern is absent.
 */
using System;
using System.Net;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

public static class UpdateChecker
{
    public const int DaysOld = 7;
    public const string SupportPageName = "support.html";

    /// <summary>
    /// Cached revision-info page. Empty means not yet fetched or the download failed, so each
    /// reader retries the download while it stays empty.
    /// </summary>
    private static string _supportPageWithBuildDates = "";
    private static string _dateOfLatestBuild = "";
    private static DateTime _dateOfLatestBuildAtOrigin = DateTime.MinValue;
    private static long _latestBuildTicks;
    private static bool _noBuildInfoAvailable;

    /// <summary>
    /// Tries the download twice, two seconds apart, and returns the empty string if both attempts
    /// fail; when a proxy is set, the client sends the default credentials.
    /// </summary>
    private static string DownloadedContents(string url)
    {
        using (WebClient client = new WebClient())
        {
            if (client.Proxy != null)
                client.UseDefaultCredentials = true;

            try
            {
                return client.DownloadString(url);
            }
            catch
            {
                Thread.Sleep(2000);
                try
                {
                    return client.DownloadString(url);
                }
                catch
                {
                }
            }
        }
        return "";
    }

    /// <summary>
    /// Leaves earlier values in place when the page can't be downloaded. NoBuildInfoAvailable
    /// becomes true only for a downloaded page without a recognised build-date prefix. Any
    /// exception is swallowed, which skips the closing debug line.
    /// </summary>
    public static void RetrieveLatestBuildDate()
    {
        DebugOutput.Append("+ RetrieveLatestBuildDate");

        try {
            string pageContents = DownloadedContents(SupportUrl);

            if (pageContents.Length > 0)
            {
                int startOfPrefix = ContainsBuildInfo(pageContents, App.ProductName);
                if (startOfPrefix > -1)
                {
                    int indexOfPeriod = pageContents.IndexOf('.', startOfPrefix);
                    if (indexOfPeriod > -1)
                    {
                        // The date text runs from just after the prefix up to the next period, so
                        // a period inside the date would cut it short.
                        string tmpDate = pageContents.Substring(startOfPrefix, indexOfPeriod - startOfPrefix);

                        if (DateTime.TryParse(tmpDate, out _dateOfLatestBuildAtOrigin))
                        {
                            // Only a parsed date looks for a tick count, in an HTML comment of the
                            // form <!-- ticks:N --> after the prefix; unparsable or missing ticks
                            // leave _latestBuildTicks unchanged.
                            _dateOfLatestBuild = _dateOfLatestBuildAtOrigin.ToLongDateString();

                            int start = StringRoutines.IndexOf(pageContents, "<!-- ticks:", startOfPrefix);
                            if (start > -1)
                            {
                                int end = StringRoutines.IndexOf(pageContents, "-->", start);
                                if (end > -1)
                                {
                                    int tmpStart = start + "<!-- ticks:".Length;
                                    long lbt;
                                    if (long.TryParse(pageContents.Substring(tmpStart, end - tmpStart).Trim(), out lbt))
                                    {
                                        _latestBuildTicks = lbt;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An unparsable date is kept as raw text for display, and
                            // DateOfLatestBuildAtOrigin then holds DateTime.MinValue from the
                            // failed TryParse.
                            _dateOfLatestBuild = tmpDate;
                        }
                    }
                }
                else
                {
                    _noBuildInfoAvailable = true;
                }
            }

            DebugOutput.Append("- RetrieveLatestBuildDate");
        }
        catch
        {
        }
    }

    public static bool NoBuildInfoAvailable
    {
        get
        {
            return _noBuildInfoAvailable;
        }
    }

    public static void RetrieveSupportPageContents()
    {
        _supportPageWithBuildDates = DownloadedContents(Domain + "/" + OnlineRoutines.RevisionInfoFileName());
    }        

	public static string Domain
	{
		get
		{
			return "https://www.converter-vendor.example";
		}
	}

	public static string OrderUrl
	{
		get
		{
			if (App.IsCppToCSharp)
				return Domain + "/order/order-cplus-to-csharp.html";
			if (App.IsCppToJava)
				return Domain + "/order/order-cplus-to-java.html";
			if (App.IsCppToPython)
				return Domain + "/order/order-cplus-to-python.html";
			if (App.IsCsharpToCpp)
				return Domain + "/order/order-csharp-to-cplus.html";
			if (App.IsCsharpToJava)
				return Domain + "/order/order-csharp-to-java.html";
			if (App.IsCsharpToPython)
				return Domain + "/order/order-csharp-to-python.html";
			if (App.IsInstantCS)
				return Domain + "/order/order-instant-csharp.html";
			if (App.IsInstantVB)
				return Domain + "/order/order-instant-vb.html";
			if (App.IsJavaToCpp)
				return Domain + "/order/order-java-to-cplus.html";
			if (App.IsJavaToCSharp)
				return Domain + "/order/order-java-to-csharp.html";
			if (App.IsJavaToPython)
				return Domain + "/order/order-java-to-python.html";
			return "";
		}
	}

	public static string DownloadUrl
	{
		get
		{
			if (App.IsCppToCSharp)
				return Domain + "/download-cplus-to-csharp-converter.html";
			if (App.IsCppToJava)
				return Domain + "/download-cplus-to-java-converter.html";
			if (App.IsCppToPython)
				return Domain + "/download-cplus-to-python-converter.html";
			if (App.IsCsharpToCpp)
				return Domain + "/download-csharp-to-cplus-converter.html";
			if (App.IsCsharpToJava)
				return Domain + "/download-csharp-to-java-converter.html";
			if (App.IsCsharpToPython)
				return Domain + "/download-csharp-to-python-converter.html";
			if (App.IsInstantCS)
				return Domain + "/download-instant-csharp.html";
			if (App.IsInstantVB)
				return Domain + "/download-instant-vb.html";
			if (App.IsJavaToCpp)
				return Domain + "/download-java-to-cplus-converter.html";
			if (App.IsJavaToCSharp)
				return Domain + "/download-java-to-csharp-converter.html";
			if (App.IsJavaToPython)
				return Domain + "/download-java-to-python-converter.html";
			return "";
		}
	}

	public static string SupportUrl
	{
		get
		{
			return Domain + "/support.html";
		}
	}

	public static string OrderEmail
	{
		get
		{
			return "mailto:info@converter-vendor.example";
		}
	}

	public static string DateOfLatestBuild
	{
		get
		{
			if (_dateOfLatestBuild.Length > 0)
				return _dateOfLatestBuild;

			return "<not available>";
		}
	}

	public static DateTime DateOfLatestBuildAtOrigin
	{
		get
		{
			return _dateOfLatestBuildAtOrigin;
		}
	}

	public static long LatestBuildTicks
	{
		get
		{
			return _latestBuildTicks;
		}
	}

	/// <summary>
	/// Returns an index, not a flag: the position just past the build-date prefix, or -1.
	/// </summary>
	private static int ContainsBuildInfo(string downloadedContents, string productName)
	{
		int at = StartOfBuildInfo(downloadedContents, productName);
		return StartOfLatestBuildDate(downloadedContents, productName, at);
	}

	public static string BuildInfoSearchString(string productName)
	{
		return "The current version of <b>" + productName + "</b> is ";
	}

	public static string LatestBuildDateString
	{
		get
		{
			return "The latest build is ";
		}
	}

	public static int StartOfBuildInfo(string downloadedContents, string productName)
	{
		return StringRoutines.IndexOf(downloadedContents, BuildInfoSearchString(productName));
	}

	/// <summary>
	/// If the current-version heading was found, this looks for LatestBuildDateString after it;
	/// otherwise it falls back to an older prefix searched from the start. A heading without the
	/// later phrase gives -1 and does not try the older form. For a match at 100, the result is 100
	/// plus the matched phrase's length.
	/// </summary>
	public static int StartOfLatestBuildDate(string downloadedContents, string productName, int at)
	{
		if (at > -1)
		{
			int newAt = StringRoutines.IndexOf(downloadedContents, LatestBuildDateString, at);
			if (newAt > -1)
				return newAt + LatestBuildDateString.Length;
		}
		else
		{
			string oldSyntaxPrefix = "The latest build date for <b>" + productName + "</b> is ";
			int oldAt = StringRoutines.IndexOf(downloadedContents, oldSyntaxPrefix, 0);
			if (oldAt > -1)
				return oldAt + oldSyntaxPrefix.Length;
		}
		return -1;
	}

	/// <summary>
	/// Finds the revision line keyed by the first seven characters of productName plus a dash, so
	/// productName needs at least seven characters. From the text after the key, it returns the
	/// digits before the next dash, or the whole text if there is none: for "123-4-5*9" that is
	/// 123. Text starting "0-" sets mustCheckWebsiteManually and returns 0.
	/// </summary>
	[DebuggerHidden]
	public static long DownloadedBuildTicksAndNotify(string productName, out bool downloadFailed, out bool mustCheckWebsiteManually)
	{
		downloadFailed = false;
		mustCheckWebsiteManually = false;

		if (_supportPageWithBuildDates.Length == 0)
			RetrieveSupportPageContents();

		if (_supportPageWithBuildDates.Length > 0)
		{
			int start = StringRoutines.IndexOf(_supportPageWithBuildDates, productName.Substring(0, 7) + "-");
			if (start == -1)
			{
				// downloadFailed is set only when the page was fetched but holds no line for this
				// product; an empty download returns 0 with both flags false.
				downloadFailed = true;
			}
			else
			{
				int end = _supportPageWithBuildDates.IndexOf('-', start);
				if (end > -1)
				{
					int tmpEnd = StringRoutines.IndexOf(_supportPageWithBuildDates, "\r\n", end);
					if (tmpEnd == -1)
						tmpEnd = StringRoutines.IndexOf(_supportPageWithBuildDates, "\n", end);
					if (tmpEnd > -1)
					{
						// The length tmpEnd - end includes the line-break character at tmpEnd,
						// which Trim then removes.
						string substr = _supportPageWithBuildDates.Substring(end + 1, tmpEnd - end).Trim();

						if (StringRoutines.StartsWith(substr, "0-"))
						{
							mustCheckWebsiteManually = true;
							return 0;
						}
						else
						{
							int tmpIndex = substr.IndexOf('-');
							try {
								if (tmpIndex > -1)
									return Convert.ToInt64(substr.Substring(0, tmpIndex));
								else
									return Convert.ToInt64(substr);
							}
							catch {
								// A value that is not a valid Int64 also yields 0, the same as a
								// missing line.
								return 0;
							}
						}
					}
				}
			}
		}

		return 0;
	}
	
	/// <summary>
	/// Reads the same line as DownloadedBuildTicksAndNotify. It parses the integer between the
	/// first and second dash into pd, and the integer after the second dash, up to an optional '*',
	/// into bd; for "123-4-5*9", pd is 4 and bd is 5. Both stay 0 when any part is missing or not
	/// an int.
	/// </summary>
	[DebuggerHidden]
	public static void ParseOutProductAndBuildDateFromRevisionInfo(string productName, out int pd, out int bd)
	{
		pd = 0;
		bd = 0;

		if (_supportPageWithBuildDates.Length == 0)
			RetrieveSupportPageContents();

		if (_supportPageWithBuildDates.Length > 0)
		{
			int start = StringRoutines.IndexOf(_supportPageWithBuildDates, productName.Substring(0, 7) + "-");
			if (start > -1)
			{
				int end = _supportPageWithBuildDates.IndexOf('-', start);
				if (end > -1)
				{
					int tmpEnd = StringRoutines.IndexOf(_supportPageWithBuildDates, "\r\n", end);
					if (tmpEnd == -1)
						tmpEnd = StringRoutines.IndexOf(_supportPageWithBuildDates, "\n", end);
					if (tmpEnd > -1)
					{
						string substr = _supportPageWithBuildDates.Substring(end + 1, tmpEnd - end).Trim();
						int firstDash = substr.IndexOf('-');
						if (firstDash > -1)
						{
							int secondDash = substr.IndexOf('-', firstDash + 1);
							if (secondDash > -1)
							{
								int.TryParse(substr.Substring(firstDash + 1, secondDash - firstDash - 1), out pd);

								int star = substr.IndexOf('*', secondDash + 1);
								if (star > -1)
									int.TryParse(substr.Substring(secondDash + 1, star - secondDash - 1), out bd);
								else
									int.TryParse(substr.Substring(secondDash + 1), out bd);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Requires productName longer than seven characters and a non-empty number. The line, taken
	/// from the key through its line break, matches when it contains '*' followed by the number.
	/// This is a substring test, so "12" also matches "*123".
	/// </summary>
	[DebuggerHidden]
	public static bool DownloadedRevisionContainsExceptionNumber(string productName, string exceptionNumberText)
	{
		if (exceptionNumberText.Length > 0 && productName.Length > 7)
		{
			if (_supportPageWithBuildDates.Length == 0)
				RetrieveSupportPageContents();

			if (_supportPageWithBuildDates.Length > 0)
			{
				int start = StringRoutines.IndexOf(_supportPageWithBuildDates, productName.Substring(0, 7) + "-");
				if (start > -1)
				{
					int tmpEnd = StringRoutines.IndexOf(_supportPageWithBuildDates, "\r\n", start);
					if (tmpEnd == -1)
						tmpEnd = StringRoutines.IndexOf(_supportPageWithBuildDates, "\n", start);
					if (tmpEnd > -1)
					{
						string substr = _supportPageWithBuildDates.Substring(start, tmpEnd - start + 1).Trim();
						if (substr.Contains("*" + exceptionNumberText))
							return true;
					}
				}
			}
		}
		return false;
	}
}
