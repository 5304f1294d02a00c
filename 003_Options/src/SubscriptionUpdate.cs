/*
 * Fetches text from the product website and parses it. The support page supplies the latest build
 * date, and the subscription file's lines are searched by the first seven characters of a key.
 * Download tries each request twice and returns an empty string on failure, which every caller
 * treats as no data. The subscription file is fetched lazily and cached in a static field shared
 * by the three lookup methods, so an empty result leaves the cache empty and the next lookup tries
 * again. GetLastBuildDate fills the fields behind LastBuildDate and LastBuildDateTime, which keep
 * their empty and MinValue starting values until it succeeds.
 */
using System;
using System.Diagnostics;
using System.Net;

public static class SubscriptionUpdate
{
	/// <summary>
	/// Number of leading key characters used as the lookup prefix in the subscription file. A
	/// shorter key makes Substring throw in the lookups that do not check the length first.
	/// </summary>
	public const int SubscriptionStringLength = 7;
	/// <summary>
	/// Cached subscription file text. Empty means it has not been downloaded yet or the last
	/// download returned nothing.
	/// </summary>
	private static string DownloadedSubscriptionFile = "";
	public const string SupportPath = "support.html";

	/// <summary>
	/// Computed once, when the class is first used.
	/// </summary>
	private static readonly string SubscriptionFileName = CommonUtility.GetSubscriptionFileName();
	private static string LastBuildDateString = "";
	private static DateTime LastBuildDateValue = DateTime.MinValue;

	private static string Download(string url)
	{
		// Sends the current user's default credentials only when a proxy is set.
		var withBlock = new WebClient();
		if (withBlock.Proxy != null)
		{
			withBlock.UseDefaultCredentials = true;
		}
		// Any failure is retried once after a two-second pause. A second failure yields an empty
		// string, and the client is disposed in every case.
		try
		{
			return withBlock.DownloadString(url);
		}
		catch
		{
			System.Threading.Thread.Sleep(2000);
			try
			{
				return withBlock.DownloadString(url);
			}
			catch
			{
			}
		}
		finally
		{
			withBlock.Dispose();
		}

		return "";
	}

	public static void GetLastBuildDate()
	{
		LongTime.Log("+ retrieve latest build date");
		// Exceptions are swallowed, so the fields keep their previous values. The closing log
		// entry is written only on the download path.
		try
		{
			// In development mode the current time is used and the server is not contacted.
			if (App.DevelopmentMode)
			{
				LastBuildDateValue = DateTime.Now;
				LastBuildDateString = DateTime.Now.ToLongDateString();
			}
			else
			{
				string downloadResult = Download(SupportUri);
				if (downloadResult.Length > 0)
				{
					// i points just past the matched marker, and the value is the text from there
					// up to the next period. If there is no marker or no period, nothing is
					// stored.
					int i = BuildOffset(downloadResult, App.ProductName);
					if (i > -1)
					{
						int j = downloadResult.IndexOf('.', i);
						if (j > -1)
						{
							string val = downloadResult.Substring(i, j - i);
							DateTime dt;
							// If the text does not parse, the raw text is kept for display.
							// TryParse leaves dt at DateTime.MinValue, and that becomes the stored
							// value.
							if (DateTime.TryParse(val, out dt))
							{
								LastBuildDateString = dt.ToLongDateString();
							}
							else
							{
								LastBuildDateString = val;
							}
							LastBuildDateValue = dt;
						}
					}
				}
				LongTime.Log("- retrieve latest build date");
			}
		}
		catch
		{
			/* ignore */
		}
	}

	public static void DownloadInformationFile()
	{
		// Overwrites the cache with the result, which is empty when both attempts fail.
		DownloadedSubscriptionFile = Download(WebsiteUrl + "/" + SubscriptionFileName);
	}

	public static string WebsiteUrl
	{
		get
		{
			return "https://www.lorrivik.com";
		}
	}

	public static string AdOrderUrl
	{
		get
		{
			// Converter flags are checked in a fixed order, and the first true one picks the page.
			// If no flag is set the result is empty.
			if (App.Converter_CPlus_To_CSharp)
			{
				return WebsiteUrl + "/order/order-cplus-to-csharp.html";
			}
			if (App.Converter_CPlus_To_Java)
			{
				return WebsiteUrl + "/order/order-cplus-to-java.html";
			}
			if (App.Converter_CPlus_To_VB)
			{
				return WebsiteUrl + "/order/order-cplus-to-vb.html";
			}
			if (App.Converter_CPlus_To_Python)
			{
				return WebsiteUrl + "/order/order-cplus-to-python.html";
			}
			if (App.Converter_CPlus_To_Foo)
			{
				return WebsiteUrl + "/order/order-cplus-to-foo.html";
			}
			if (App.Converter_CSharp_To_CPlus)
			{
				return WebsiteUrl + "/order/order-csharp-to-cplus.html";
			}
			if (App.Converter_CSharp_To_Java)
			{
				return WebsiteUrl + "/order/order-csharp-to-java.html";
			}
			if (App.Converter_CSharp_To_Python)
			{
				return WebsiteUrl + "/order/order-csharp-to-python.html";
			}
			if (App.Converter_CSharp_To_Foo)
			{
				return WebsiteUrl + "/order/order-csharp-to-foo.html";
			}
			if (App.Converter_Instant_CSharp)
			{
				return WebsiteUrl + "/order/order-instant-csharp.html";
			}
			if (App.Converter_Instant_VB)
			{
				return WebsiteUrl + "/order/order-instant-vb.html";
			}
			if (App.Converter_Java_To_CPlus)
			{
				return WebsiteUrl + "/order/order-java-to-cplus.html";
			}
			if (App.Converter_Java_To_CSharp)
			{
				return WebsiteUrl + "/order/order-java-to-csharp.html";
			}
			if (App.Converter_Java_To_VB)
			{
				return WebsiteUrl + "/order/order-java-to-vb.html";
			}
			if (App.Converter_Java_To_Python)
			{
				return WebsiteUrl + "/order/order-java-to-python.html";
			}
			if (App.Converter_Java_To_Foo)
			{
				return WebsiteUrl + "/order/order-java-to-foo.html";
			}
			if (App.Converter_VB_To_CPlus)
			{
				return WebsiteUrl + "/order/order-vb-to-cplus.html";
			}
			if (App.Converter_VB_To_Java)
			{
				return WebsiteUrl + "/order/order-vb-to-java.html";
			}
			return "";
		}
	}

	public static string DownloadUrl
	{
		get
		{
			// Uses the same first-match order as AdOrderUrl and returns an empty string when no
			// converter flag is set.
			if (App.Converter_CPlus_To_CSharp)
			{
				return WebsiteUrl + "/download-cplus-to-csharp-converter.html";
			}
			if (App.Converter_CPlus_To_Java)
			{
				return WebsiteUrl + "/download-cplus-to-java-converter.html";
			}
			if (App.Converter_CPlus_To_VB)
			{
				return WebsiteUrl + "/download-cplus-to-vb-converter.html";
			}
			if (App.Converter_CPlus_To_Python)
			{
				return WebsiteUrl + "/download-cplus-to-python-converter.html";
			}
			if (App.Converter_CPlus_To_Foo)
			{
				return WebsiteUrl + "/download-cplus-to-foo-converter.html";
			}
			if (App.Converter_CSharp_To_CPlus)
			{
				return WebsiteUrl + "/download-csharp-to-cplus-converter.html";
			}
			if (App.Converter_CSharp_To_Java)
			{
				return WebsiteUrl + "/download-csharp-to-java-converter.html";
			}
			if (App.Converter_CSharp_To_Python)
			{
				return WebsiteUrl + "/download-csharp-to-python-converter.html";
			}
			if (App.Converter_CSharp_To_Foo)
			{
				return WebsiteUrl + "/download-csharp-to-foo-converter.html";
			}
			if (App.Converter_Instant_CSharp)
			{
				return WebsiteUrl + "/download-instant-csharp.html";
			}
			if (App.Converter_Instant_VB)
			{
				return WebsiteUrl + "/download-instant-vb.html";
			}
			if (App.Converter_Java_To_CPlus)
			{
				return WebsiteUrl + "/download/java-to-cplus-converter.html";
			}
			if (App.Converter_Java_To_CSharp)
			{
				return WebsiteUrl + "/download-java-to-csharp-converter.html";
			}
			if (App.Converter_Java_To_VB)
			{
				return WebsiteUrl + "/download-java-to-vb-converter.html";
			}
			if (App.Converter_Java_To_Python)
			{
				return WebsiteUrl + "/download-java-to-python-converter.html";
			}
			if (App.Converter_Java_To_Foo)
			{
				return WebsiteUrl + "/download-java-to-foo-converter.html";
			}
			if (App.Converter_VB_To_CPlus)
			{
				return WebsiteUrl + "/download-vb-to-cplus-converter.html";
			}
			if (App.Converter_VB_To_Java)
			{
				return WebsiteUrl + "/download-vb-to-java-converter.html";
			}
			return "";
		}
	}

	public static string SupportUri
	{
		get
		{
			return WebsiteUrl + "/" + SupportPath;
		}
	}

	public static string ContactUri
	{
		get
		{
			return "mailto:info@lorrivik.com";
		}
	}

	public static string LastBuildDate
	{
		get
		{
			return LastBuildDateString;
		}
	}

	public static DateTime LastBuildDateTime
	{
		get
		{
			return LastBuildDateValue;
		}
	}

	private static int BuildOffset(string allowedDevicesContents, string productName)
	{
		// Returns the index of the first character after whichever marker matched, or -1.
		int buildOffset = BuildMarkerOffset(allowedDevicesContents, productName);
		return AlternateBuildDateOffset(allowedDevicesContents, productName, buildOffset);
	}

	public static string BuildDateMarker(string productName)
	{
		return "The current version of <b>" + productName + "</b> is ";
	}

	public static string AlternateBuildDateMarker
	{
		get
		{
			return "The latest build is ";
		}
	}

	public static int BuildMarkerOffset(string allowedDevicesContents, string productName)
	{
		// The result is used as an index, with -1 meaning the marker was not found.
		return StringUtility.Contains(allowedDevicesContents, BuildDateMarker(productName));
	}

	public static int AlternateBuildDateOffset(string allowedDevicesContents, string productName, int markerOffset)
	{
		// If the current-version marker is present, the generic latest-build marker is searched
		// only from that point, and a miss returns -1 without trying the other phrase. Only when
		// the first marker is missing is the product-specific latest-build-date phrase searched
		// from the start.
		if (markerOffset > -1)
		{
			int i = StringUtility.Contains(allowedDevicesContents, AlternateBuildDateMarker, markerOffset);
			if (i > -1)
			{
				return i + AlternateBuildDateMarker.Length;
			}
		}
		else
		{
			string compareString = "The latest build date for <b>" + productName + "</b> is ";
			int j = StringUtility.Contains(allowedDevicesContents, compareString, 0);
			if (j > -1)
			{
				return j + compareString.Length;
			}
		}
		return -1;
	}

	[DebuggerHidden()]
	public static long GetAvailableSubscription(string searchEntry, out bool notFound, out bool zeroValue)
	{
		// Both flags start false, so an empty or failed download returns 0 with neither flag set.
		// notFound is set only when the file has text but no line for the key prefix.
		notFound = false;
		zeroValue = false;

		if (DownloadedSubscriptionFile.Length == 0)
		{
			DownloadInformationFile();
		}

		if (DownloadedSubscriptionFile.Length > 0)
		{
			int j;
			// Matches the first seven characters of searchEntry followed by a dash. The value runs
			// from that dash to the end of its line, found by CRLF first and by LF when no CRLF
			// follows.
			j = StringUtility.Contains(DownloadedSubscriptionFile, searchEntry.Substring(0, SubscriptionStringLength) + "-");
			if (j == -1)
			{
				notFound = true;
			}
			else
			{
				int i = DownloadedSubscriptionFile.IndexOf('-', j);
				if (i > -1)
				{
					int eolOffset = StringUtility.Contains(DownloadedSubscriptionFile, "\r\n", i);
					if (eolOffset == -1)
					{
						eolOffset = StringUtility.Contains(DownloadedSubscriptionFile, "\n", i);
					}
					if (eolOffset > -1)
					{
						// The length includes the line-break character, which Trim removes. For
						// the line "K123456-250-30-45*x", availableSub is "250-30-45*x".
						string availableSub = DownloadedSubscriptionFile.Substring(i + 1, (eolOffset - i)).Trim();
						// A leading zero field sets zeroValue, which distinguishes it from the 0
						// returned on a miss or a parse failure.
						if (StringUtility.IgnoreCaseStartsWith(availableSub, "0-"))
						{
							zeroValue = true;
							return 0;
						}
						// Otherwise the field before the next dash is parsed as a long, which
						// gives 250 in the example. An unparseable field returns 0.
						int secondDashOffset = availableSub.IndexOf('-');
						try
						{
							if (secondDashOffset > -1)
							{
								return Convert.ToInt64(availableSub.Substring(0, secondDashOffset));
							}
							return Convert.ToInt64(availableSub);
						}
						catch
						{
							return 0;
						}
					}
				}
			}
		}
		return 0;
	}

	[DebuggerHidden()]
	public static void GetAvailableSubscriptionExpirationDates(string searchEntry, out int expireDateFlagFile_Written, out int expireDateKey)
	{
		// Both outputs stay 0 unless their fields are found and parse, because int.TryParse writes
		// 0 on failure.
		expireDateFlagFile_Written = 0;
		expireDateKey = 0;

		if (DownloadedSubscriptionFile.Length == 0)
		{
			DownloadInformationFile();
		}

		if (DownloadedSubscriptionFile.Length > 0)
		{
			int j;
			j = StringUtility.Contains(DownloadedSubscriptionFile, searchEntry.Substring(0, SubscriptionStringLength) + "-");
			if (j > -1)
			{
				int i = DownloadedSubscriptionFile.IndexOf('-', j);
				if (i > -1)
				{
					int eolOffset = StringUtility.Contains(DownloadedSubscriptionFile, "\r\n", i);
					if (eolOffset == -1)
					{
						eolOffset = StringUtility.Contains(DownloadedSubscriptionFile, "\n", i);
					}
					if (eolOffset > -1)
					{
						string availableSub = DownloadedSubscriptionFile.Substring(i + 1, (eolOffset - i)).Trim();
						int secondDashOffset = availableSub.IndexOf('-');
						if (secondDashOffset > -1)
						{
							int thirdDashOffset = availableSub.IndexOf('-', secondDashOffset + 1);
							if (thirdDashOffset > -1)
							{
								// Uses the same line layout as GetAvailableSubscription. The field
								// after the first value becomes expireDateFlagFile_Written, and
								// the next field, up to an optional '*', becomes expireDateKey.
								// For "250-30-45*x" these are 30 and 45; without a '*', the rest
								// of the line is parsed.
								int.TryParse(availableSub.Substring(secondDashOffset + 1, (thirdDashOffset - secondDashOffset - 1)), out expireDateFlagFile_Written);
								int valuationOffset = availableSub.IndexOf('*', thirdDashOffset + 1);
								if (valuationOffset > -1)
								{
									int.TryParse(availableSub.Substring(thirdDashOffset + 1, (valuationOffset - thirdDashOffset - 1)), out expireDateKey);
									return;
								}
								int.TryParse(availableSub.Substring(thirdDashOffset + 1), out expireDateKey);
							}
						}
					}
				}
			}
		}
	}

	// check download
	[DebuggerHidden()]
	public static bool KeyExists_InServer(string key, string productNameLower)
	{
		// Requires a non-empty product name and a key longer than the seven-character prefix.
		if (productNameLower.Length > 0 && key.Length > SubscriptionStringLength)
		{
			if (DownloadedSubscriptionFile.Length == 0)
			{
				DownloadInformationFile();
			}

			if (DownloadedSubscriptionFile.Length > 0)
			{
				int j;
				j = StringUtility.Contains(DownloadedSubscriptionFile, key.Substring(0, SubscriptionStringLength) + "-");
				if (j > -1)
				{
					int eolOffset = StringUtility.Contains(DownloadedSubscriptionFile, "\r\n", j);
					if (eolOffset == -1)
					{
						eolOffset = StringUtility.Contains(DownloadedSubscriptionFile, "\n", j);
					}
					if (eolOffset > -1)
					{
						// Unlike the other lookups, this keeps the whole line from the key prefix
						// onward. The key counts as present when that line contains '*' followed
						// by productNameLower, compared case-sensitively.
						string availableSub = DownloadedSubscriptionFile.Substring(j, 1 + eolOffset - j).Trim();
						if (availableSub.Contains("*" + productNameLower))
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}
}
