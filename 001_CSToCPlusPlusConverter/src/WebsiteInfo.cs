/*
 * Provides the web-facing product data: URLs built from a fixed base address and a product slug,
 * the latest build date read from the support page, and license key lookups against a key list
 * that is downloaded and kept in a static field. All downloads go through DownloadText, which
 * tries twice and returns an empty string on failure, so callers treat empty text as unavailable.
 * GetKeyNumber and GetKeyCounts share FindKeyEntry's search for the line that matches the key's
 * leading characters. KeyHasTag repeats the same search, and all three load the key list lazily
 * while it is empty.
 */
using System;
using System.Net;
using System.Threading;
namespace CSharpToCPlusPlus;

public static class WebsiteInfo
{
	/// <summary>
	/// Keys are matched by this many leading characters followed by a dash. A key shorter than this
	/// makes the Substring call in FindKeyEntry throw.
	/// </summary>
	public const int KeyPrefixLength = 7;
	public const string SupportPageName = "support.html";

	private static readonly string keyListFileName = SharedData.GetKeyListFileName();
	/// <summary>
	/// Empty means either not loaded yet or the download failed. The lookups try to load the list
	/// again whenever it is still empty.
	/// </summary>
	private static string keyList = "";
	private static string latestBuildDateText = "";
	/// <summary>
	/// Stays at MinValue until a date parses. A failed parse also sets it to MinValue, because
	/// DateTime.TryParse writes MinValue to its out value on failure.
	/// </summary>
	private static DateTime latestBuildDate = DateTime.MinValue;

	private static string DownloadText(string url)
	{
		using (WebClient client = new WebClient())
		{
			// When a proxy is configured, default credentials are sent along with the request.
			if (client.Proxy != null)
				client.UseDefaultCredentials = true;

			try
			{
				return client.DownloadString(url);
			}
			catch
			{
				// one retry after a short pause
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
		// Reached only after both attempts fail. Callers check Length instead of catching an
		// exception.
		return "";
	}

	/// <summary>
	/// Finds the build-date marker on the support page and parses the text between it and the next
	/// period as a date. If parsing fails, the raw text is kept for display and LatestBuildDate is
	/// MinValue. Any exception is swallowed, and in that case the closing log line is not written.
	/// </summary>
	public static void RetrieveLatestBuildDate()
	{
		Log.Write("+ retrieve latest build date");
		try
		{
			// When web checks are skipped, the current time is used without any download.
			if (App.SkipWebChecks)
			{
				latestBuildDate = DateTime.Now;
				latestBuildDateText = DateTime.Now.ToLongDateString();
				return;
			}

			string page = DownloadText(SupportUrl);
			if (page.Length > 0)
			{
				int start = FindBuildDateStart(page, App.ProductName);
				if (start > -1)
				{
					int end = page.IndexOf('.', start);
					if (end > -1)
					{
						string dateText = page.Substring(start, end - start);
						if (DateTime.TryParse(dateText, out latestBuildDate))
							latestBuildDateText = latestBuildDate.ToLongDateString();
						else
							latestBuildDateText = dateText;
					}
				}
			}
			Log.Write("- retrieve latest build date");
		}
		catch
		{
		}
	}

	public static void LoadKeyList()
	{
		keyList = DownloadText(BaseUrl + "/" + keyListFileName);
	}

	public static string BaseUrl
	{
		get
		{
			return "https://www.converter-vendor.example";
		}
	}

	/// <summary>
	/// Returns the slug for the first product flag that is set, in the order tested. If none is set
	/// it returns null, and OrderUrl and DownloadUrl then return an empty string.
	/// </summary>
	private static string ProductSlug
	{
		get
		{
			if (App.IsCPlusToCSharp)
				return "cplus-to-csharp";
			if (App.IsCPlusToJava)
				return "cplus-to-java";
			if (App.IsCPlusToVB)
				return "cplus-to-vb";
			if (App.IsCPlusToPython)
				return "cplus-to-python";
			if (App.IsCPlusToFoo)
				return "cplus-to-foo";
			if (App.IsCSharpToCPlus)
				return "csharp-to-cplus";
			if (App.IsCSharpToJava)
				return "csharp-to-java";
			if (App.IsCSharpToPython)
				return "csharp-to-python";
			if (App.IsCSharpToFoo)
				return "csharp-to-foo";
			if (App.IsInstantCSharp)
				return "instant-csharp";
			if (App.IsInstantVB)
				return "instant-vb";
			if (App.IsJavaToCPlus)
				return "java-to-cplus";
			if (App.IsJavaToCSharp)
				return "java-to-csharp";
			if (App.IsJavaToVB)
				return "java-to-vb";
			if (App.IsJavaToPython)
				return "java-to-python";
			if (App.IsJavaToFoo)
				return "java-to-foo";
			if (App.IsVBToCPlus)
				return "vb-to-cplus";
			if (App.IsVBToJava)
				return "vb-to-java";
			return null;
		}
	}

	public static string OrderUrl
	{
		get
		{
			string slug = ProductSlug;
			if (slug == null)
				return "";
			return BaseUrl + "/order/order-" + slug + ".html";
		}
	}

	public static string DownloadUrl
	{
		get
		{
			string slug = ProductSlug;
			if (slug == null)
				return "";
			// Slugs starting with 'instant-' have no '-converter' suffix. One slug uses a
			// '/download/' path segment instead of the 'download-' prefix. Every other slug gets
			// 'download-' plus '-converter.html'.
			if (slug.StartsWith("instant-"))
				return BaseUrl + "/download-" + slug + ".html";
			if (slug == "java-to-cplus")
				return BaseUrl + "/download/" + slug + "-converter.html";
			return BaseUrl + "/download-" + slug + "-converter.html";
		}
	}

	public static string SupportUrl
	{
		get
		{
			return BaseUrl + "/" + SupportPageName;
		}
	}

	public static string ContactEmailUrl
	{
		get
		{
			return "mailto:info@converter-vendor.example";
		}
	}

	public static string LatestBuildDateText
	{
		get
		{
			return latestBuildDateText;
		}
	}

	public static DateTime LatestBuildDate
	{
		get
		{
			return latestBuildDate;
		}
	}

	private static int FindBuildDateStart(string page, string productName)
	{
		// Finds the current-version marker first, so the build marker is searched for only after
		// that position.
		int versionIndex = FindCurrentVersion(page, productName);
		return FindLatestBuild(page, productName, versionIndex);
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

	public static int FindCurrentVersion(string page, string productName)
	{
		return StringUtil.IndexOf(page, CurrentVersionText(productName));
	}

	/// <summary>
	/// Returns the index just past a marker, which is where the date text starts. If the version
	/// marker was found, it searches from there for the generic latest-build marker. Otherwise it
	/// searches from the start of the page for a product-specific build-date marker. A result of -1
	/// means the relevant marker is absent.
	/// </summary>
	public static int FindLatestBuild(string page, string productName, int versionIndex)
	{
		if (versionIndex > -1)
		{
			int index = StringUtil.IndexOf(page, LatestBuildText, versionIndex);
			if (index > -1)
				return index + LatestBuildText.Length;
		}
		else
		{
			string buildDateText = "The latest build date for <b>" + productName + "</b> is ";
			int index = StringUtil.IndexOf(page, buildDateText, 0);
			if (index > -1)
				return index + buildDateText.Length;
		}
		return -1;
	}

	// Returns the rest of the key's line after its first dash, or null.
	private static string FindKeyEntry(string key, out bool keyMissing)
	{
		// keyMissing becomes true only when the list is available but has no line for the key. An
		// unavailable list returns null with keyMissing false, which lets callers tell the two
		// cases apart.
		keyMissing = false;
		if (keyList.Length == 0)
			LoadKeyList();
		if (keyList.Length == 0)
			return null;

		int keyIndex = StringUtil.IndexOf(keyList, key.Substring(0, KeyPrefixLength) + "-");
		if (keyIndex == -1)
		{
			keyMissing = true;
			return null;
		}

		// This is the first dash at or after the match, normally the one right after the prefix.
		int dashIndex = keyList.IndexOf('-', keyIndex);
		if (dashIndex == -1)
			return null;

		// The matched line must end in '\r\n' or '\n'. An unterminated last line yields null.
		int lineEnd = StringUtil.IndexOf(keyList, "\r\n", dashIndex);
		if (lineEnd == -1)
			lineEnd = StringUtil.IndexOf(keyList, "\n", dashIndex);
		if (lineEnd == -1)
			return null;

		// The span runs from just after the dash up to and including the line-end character, and
		// Trim then removes that character. Example: the line 'AAAAAAA-42-3-5\r\n' yields
		// '42-3-5'.
		return keyList.Substring(dashIndex + 1, lineEnd - dashIndex).Trim();
	}

	/// <summary>
	/// Returns the number before the entry's first dash, or the whole entry if it has no dash. An
	/// entry starting with '0-' sets keyDisabled and returns 0. A missing entry, or a number that
	/// does not parse or overflows, also returns 0. Example: '42-3-5' gives 42.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static long GetKeyNumber(string key, out bool keyMissing, out bool keyDisabled)
	{
		keyDisabled = false;
		string entry = FindKeyEntry(key, out keyMissing);
		if (entry == null)
			return 0L;

		if (StringUtil.StartsWith(entry, "0-"))
		{
			keyDisabled = true;
			return 0L;
		}

		int dashIndex = entry.IndexOf('-');
		try
		{
			if (dashIndex > -1)
				return Convert.ToInt64(entry.Substring(0, dashIndex));
			return Convert.ToInt64(entry);
		}
		catch
		{
			return 0L;
		}
	}

	/// <summary>
	/// Reads the first count between the entry's first and second dashes, and the second count
	/// after the second dash, stopping at '*' if there is one. Example: '42-3-5*x' gives 3 and 5.
	/// With fewer than two dashes both counts stay 0, and a field that does not parse is 0 because
	/// int.TryParse writes 0 on failure.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static void GetKeyCounts(string key, out int firstCount, out int secondCount)
	{
		firstCount = 0;
		secondCount = 0;
		bool keyMissing;
		string entry = FindKeyEntry(key, out keyMissing);
		if (entry == null)
			return;

		int firstDash = entry.IndexOf('-');
		if (firstDash == -1)
			return;
		int secondDash = entry.IndexOf('-', firstDash + 1);
		if (secondDash == -1)
			return;

		int.TryParse(entry.Substring(firstDash + 1, secondDash - firstDash - 1), out firstCount);
		int starIndex = entry.IndexOf('*', secondDash + 1);
		if (starIndex > -1)
			int.TryParse(entry.Substring(secondDash + 1, starIndex - secondDash - 1), out secondCount);
		else
			int.TryParse(entry.Substring(secondDash + 1), out secondCount);
	}

	/// <summary>
	/// Returns true when the key's whole line, prefix included, contains '*' followed by the tag.
	/// Example: a line ending in '*x' matches the tag 'x'. It requires a non-empty tag, a key
	/// longer than KeyPrefixLength, and a line ending after the match.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	public static bool KeyHasTag(string key, string tag)
	{
		if (tag.Length > 0 && key.Length > KeyPrefixLength)
		{
			if (keyList.Length == 0)
				LoadKeyList();
			if (keyList.Length > 0)
			{
				int keyIndex = StringUtil.IndexOf(keyList, key.Substring(0, KeyPrefixLength) + "-");
				if (keyIndex > -1)
				{
					int lineEnd = StringUtil.IndexOf(keyList, "\r\n", keyIndex);
					if (lineEnd == -1)
						lineEnd = StringUtil.IndexOf(keyList, "\n", keyIndex);
					if (lineEnd > -1 && keyList.Substring(keyIndex, 1 + lineEnd - keyIndex).Trim().Contains("*" + tag))
						return true;
				}
			}
		}
		return false;
	}
}
