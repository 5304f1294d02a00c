/*
 * Downloads and parses web pages for the product. The support page yields the latest build date
 * and an optional ticks value. The license data page is searched by the first ProductIdLength
 * characters of a license code to yield a ticks number, a license type, a version and version
 * codes. Order and download URLs are chosen from the App conversion mode. License data is cached
 * in a static field, and each license query reloads it while that field is null or empty.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;

public static partial class SupportInfo
{
	public const int ProductIdLength = 7;

	private static string licenseData = null;

	public const string SupportPageName = "support.html";

	private static string latestBuildDateText = "";
	private static DateTime latestBuildDate = DateTime.MinValue;
	private static long latestBuildTicks = 0;
	private static bool productNotListed = false;

	/// <summary>
	/// Sends default credentials when a proxy is present. After a failure it waits two seconds and
	/// retries once, and a second failure yields "". The finally block disposes the client on every
	/// path, including the returns inside try.
	/// </summary>
	private static string DownloadString(string url)
	{
		WebClient client = new WebClient();
		if (client.Proxy != null)
		{
			client.UseDefaultCredentials = true;
		}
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
		finally
		{
			client.Dispose();
		}
		return "";
	}

	/// <summary>
	/// Finds where the build date for App.ProductName begins and takes the text up to the next '.'.
	/// If that parses as a date, it stores the long date text and, when a "&lt;!-- ticks:" comment
	/// follows, the trimmed number inside it. Unparsable text is stored as it is for display, and a
	/// missing product sets productNotListed. Exceptions are swallowed, so the closing log entry is
	/// written only when nothing throws.
	/// </summary>
	public static void RetrieveLatestBuildDate()
	{
		ConversionLog.Add("+ RetrieveLatestBuildDate");
		try
		{
			string supportInfo = DownloadString(SupportUrl);
			if (supportInfo.Length > 0)
			{
				int index = FindLatestBuildIndex(supportInfo, App.ProductName);
				if (index > - 1)
				{
					int len = supportInfo.IndexOf('.', index);
					if (len > - 1)
					{
						string latestBuildDateStr = supportInfo.Substring(index, len - index);
						if (DateTime.TryParse(latestBuildDateStr, out latestBuildDate))
						{
							latestBuildDateText = latestBuildDate.ToLongDateString();
							int startTicksI = StringHelper.IndexOfOrdinal(supportInfo, "<!-- ticks:", index);
							if (startTicksI > - 1)
							{
								int endTicksI = StringHelper.IndexOfOrdinal(supportInfo, "-->", startTicksI);
								if (endTicksI > - 1)
								{
									// Skips the marker, so the number text runs from just after
									// "ticks:" to the "-->".
									int numberStartI = startTicksI + ("<!-- ticks:").Length;
									long ticks = 0;
									if (long.TryParse(supportInfo.Substring(numberStartI, endTicksI - numberStartI).Trim(), out ticks))
									{
										latestBuildTicks = ticks;
									}
								}
							}
						}
						else
						{
							latestBuildDateText = latestBuildDateStr;
						}
					}
				}
				else
				{
					productNotListed = true;
				}
			}
			ConversionLog.Add("- RetrieveLatestBuildDate");
		}
		catch
		{
		}
	}

	public static bool ProductNotListed
	{
		get
		{
			return productNotListed;
		}
	}

	/// <summary>
	/// Overwrites the cache; a failed download stores "", which makes the next license query try to
	/// load again.
	/// </summary>
	public static void LoadLicenseData()
	{
		licenseData = DownloadString(WebsiteUrl + "/" + ProductKeys.GetLicenseDataPage());
	}

	public static string WebsiteUrl
	{
		get
		{
			return "https://www.lorrivik.com";
		}
	}

	/// <summary>
	/// The first matching App mode wins; "" is returned when none matches. DownloadUrl below
	/// follows the same order.
	/// </summary>
	public static string OrderUrl
	{
		get
		{
			if (App.IsCplusToCSharp)
			{
				return WebsiteUrl + "/order/order-cplus-to-csharp.html";
			}
			else if (App.IsCplusToJava)
			{
				return WebsiteUrl + "/order/order-cplus-to-java.html";
			}
			else if (App.IsCplusToPython)
			{
				return WebsiteUrl + "/order/order-cplus-to-python.html";
			}
			else if (App.IsCSharpToCplus)
			{
				return WebsiteUrl + "/order/order-csharp-to-cplus.html";
			}
			else if (App.IsCSharpToJava)
			{
				return WebsiteUrl + "/order/order-csharp-to-java.html";
			}
			else if (App.IsCSharpToPython)
			{
				return WebsiteUrl + "/order/order-csharp-to-python.html";
			}
			else if (App.IsInstantCSharp)
			{
				return WebsiteUrl + "/order/order-instant-csharp.html";
			}
			else if (App.IsInstantVB)
			{
				return WebsiteUrl + "/order/order-instant-vb.html";
			}
			else if (App.IsJavaToCplus)
			{
				return WebsiteUrl + "/order/order-java-to-cplus.html";
			}
			else if (App.IsJavaToCSharp)
			{
				return WebsiteUrl + "/order/order-java-to-csharp.html";
			}
			else if (App.IsJavaToPython)
			{
				return WebsiteUrl + "/order/order-java-to-python.html";
			}
			return "";
		}
	}

	public static string DownloadUrl
	{
		get
		{
			if (App.IsCplusToCSharp)
			{
				return WebsiteUrl + "/download-cplus-to-csharp-converter.html";
			}
			else if (App.IsCplusToJava)
			{
				return WebsiteUrl + "/download-cplus-to-java-converter.html";
			}
			else if (App.IsCplusToPython)
			{
				return WebsiteUrl + "/download-cplus-to-python-converter.html";
			}
			else if (App.IsCSharpToCplus)
			{
				return WebsiteUrl + "/download-csharp-to-cplus-converter.html";
			}
			else if (App.IsCSharpToJava)
			{
				return WebsiteUrl + "/download-csharp-to-java-converter.html";
			}
			else if (App.IsCSharpToPython)
			{
				return WebsiteUrl + "/download-csharp-to-python-converter.html";
			}
			else if (App.IsInstantCSharp)
			{
				return WebsiteUrl + "/download-instant-csharp.html";
			}
			else if (App.IsInstantVB)
			{
				return WebsiteUrl + "/download-instant-vb.html";
			}
			else if (App.IsJavaToCplus)
			{
				return WebsiteUrl + "/download-java-to-cplus-converter.html";
			}
			else if (App.IsJavaToCSharp)
			{
				return WebsiteUrl + "/download-java-to-csharp-converter.html";
			}
			else if (App.IsJavaToPython)
			{
				return WebsiteUrl + "/download-java-to-python-converter.html";
			}
			return "";
		}
	}

	public static string SupportUrl
	{
		get
		{
			return WebsiteUrl + "/" + SupportInfo.SupportPageName;
		}
	}

	public static string ContactEmailUrl
	{
		get
		{
			return "mailto:info@lorrivik.com";
		}
	}

	/// <summary>
	/// Falls back to "&lt;not available&gt;" until RetrieveLatestBuildDate stores some text.
	/// </summary>
	public static string LatestBuildDateText
	{
		get
		{
			if (latestBuildDateText.Length > 0)
			{
				return latestBuildDateText;
			}
			return "<not available>";
		}
	}

	public static DateTime LatestBuildDate
	{
		get
		{
			return latestBuildDate;
		}
	}

	public static long LatestBuildTicks
	{
		get
		{
			return latestBuildTicks;
		}
	}

	/// <summary>
	/// Locates the current-version heading first, and the build-date search then starts from it or
	/// uses its own fallback.
	/// </summary>
	private static int FindLatestBuildIndex(string supportInfo, string productName)
	{
		int index = FindCurrentVersionIndex(supportInfo, productName);
		return FindLatestBuildDateIndex(supportInfo, productName, index);
	}

	public static string CurrentVersionText(string productName)
	{
		return "The current version of <b>" + productName + "</b> is ";
	}

	public static string LatestBuildText
	{
		get
		{
			return "The latest build is ";
		}
	}

	public static int FindCurrentVersionIndex(string supportInfo, string productName)
	{
		return StringHelper.IndexOfOrdinal(supportInfo, CurrentVersionText(productName));
	}

	/// <summary>
	/// Returns the index just past the marker, where the date text begins. With a heading found, it
	/// searches for LatestBuildText after the heading. Without one, it searches from the start for
	/// a product-specific "latest build date" sentence. If a heading exists but LatestBuildText
	/// does not follow it, no fallback is tried and -1 is returned.
	/// </summary>
	public static int FindLatestBuildDateIndex(string supportInfo, string productName, int currentVersionIndex)
	{
		if (currentVersionIndex > - 1)
		{
			int searchI = StringHelper.IndexOfOrdinal(supportInfo, LatestBuildText, currentVersionIndex);
			if (searchI > - 1)
			{
				return searchI + LatestBuildText.Length;
			}
		}
		else
		{
			string str = "The latest build date for <b>" + productName + "</b> is ";
			int index = StringHelper.IndexOfOrdinal(supportInfo, str, 0);
			if (index > - 1)
			{
				return index + str.Length;
			}
		}
		return - 1;
	}

	[DebuggerHidden]
	public static long GetLicenseTicks(string licenseCode, out bool productNotFound, out bool noUpgradeNeeded)
	{
		productNotFound = false;
		noUpgradeNeeded = false;
		if (string.IsNullOrEmpty(licenseData))
		{
			LoadLicenseData();
		}
		if (licenseData.Length > 0)
		{
			string productID = licenseCode.Substring(0, ProductIdLength) + "-";
			int index = StringHelper.IndexOfOrdinal(licenseData, productID);
			if (index == - 1)
			{
				productNotFound = true;
			}
			else
			{
				// This '-' is the one appended to productID, so the number text starts right after
				// the id.
				int startNumberI = licenseData.IndexOf('-', index);
				if (startNumberI > - 1)
				{
					// Find the end of the line:
					int endLineI = StringHelper.IndexOfOrdinal(licenseData, "\r\n", startNumberI);
					// Falls back to "\n" only when no "\r\n" follows; a final line with no line
					// ending yields nothing.
					if (endLineI == - 1)
					{
						endLineI = StringHelper.IndexOfOrdinal(licenseData, "\n", startNumberI);
					}
					if (endLineI > - 1)
					{
						string number = licenseData.Substring(startNumberI + 1, endLineI - startNumberI).Trim();
						if (StringHelper.StartsWithOrdinal(number, "0-"))
						{
							noUpgradeNeeded = true;
							return 0;
						}
						int endNumberI = number.IndexOf('-');
						try
						{
							if (endNumberI > - 1)
							{
								return Convert.ToInt64(number.Substring(0, endNumberI));
							}
							else
							{
								return Convert.ToInt64(number);
							}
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

	[DebuggerHidden]
	public static void GetLicenseVersion(string licenseCode, out int licenseType, out int version)
	{
		licenseType = 0;
		version = 0;
		if (string.IsNullOrEmpty(licenseData))
		{
			LoadLicenseData();
		}
		if (licenseData.Length > 0)
		{
			string productID = licenseCode.Substring(0, ProductIdLength) + "-";
			int index = StringHelper.IndexOfOrdinal(licenseData, productID);
			if (index > - 1)
			{
				int startNumberI = licenseData.IndexOf('-', index);
				if (startNumberI > - 1)
				{
					// Find the end of the line:
					int endLineI = StringHelper.IndexOfOrdinal(licenseData, "\r\n", startNumberI);
					if (endLineI == - 1)
					{
						endLineI = StringHelper.IndexOfOrdinal(licenseData, "\n", startNumberI);
					}
					if (endLineI > - 1)
					{
						string number = licenseData.Substring(startNumberI + 1, endLineI - startNumberI).Trim();
						int endLicenseTypeI = number.IndexOf('-');
						if (endLicenseTypeI > - 1)
						{
							int endVersionI = number.IndexOf('-', endLicenseTypeI + 1);
							if (endVersionI > - 1)
							{
								int.TryParse(number.Substring(endLicenseTypeI + 1, endVersionI - endLicenseTypeI - 1), out licenseType);
								int endNumberI = number.IndexOf('*', endVersionI + 1);
								if (endNumberI > - 1)
								{
									int.TryParse(number.Substring(endVersionI + 1, endNumberI - endVersionI - 1), out version);
									return ;
								}
								else
								{
									int.TryParse(number.Substring(endVersionI + 1), out version);
									return ;
								}
							}
						}
					}
				}
			}
		}
	}

	[DebuggerHidden]
	public static bool LicenseTypeIsCurrent(string productLicensee, string versionCode)
	{
		if (versionCode.Length > 0 && productLicensee.Length > ProductIdLength)
		{
			if (string.IsNullOrEmpty(licenseData))
			{
				LoadLicenseData();
			}

			if (licenseData.Length > 0)
			{
				string productID = productLicensee.Substring(0, ProductIdLength) + "-";
				int index = StringHelper.IndexOfOrdinal(licenseData, productID);
				if (index > - 1)
				{
					// Find the end of the line:
					int endLineI = StringHelper.IndexOfOrdinal(licenseData, "\r\n", index);
					if (endLineI == - 1)
					{
						endLineI = StringHelper.IndexOfOrdinal(licenseData, "\n", index);
					}
					if (endLineI > - 1 && licenseData.Substring(index, 1 + endLineI - index).Trim().Contains("*" + versionCode))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
