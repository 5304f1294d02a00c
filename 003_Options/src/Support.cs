/*
 * Retrieves release information from the product website and builds page URLs for the current
 * product. The static constructor reads the product key, reads the latest build date from the
 * support page, and downloads a facts text for the key. Each download retries once after two
 * seconds and leaves an empty result on failure. GetLatestBuildNumber, GetVersionNumbers and
 * HasFlag parse the facts line that begins with the key's first seven characters and a dash,
 * downloading again first while the facts text is empty. OrderUrl and DownloadUrl return the page
 * for the first matching App flag, or an empty string.
 */
using System;
using System.Net;
using System.Threading;

static class Support
{
  private static readonly string _productKey;
  public const int KeyPrefixLength = 7;
  /// <summary>
  /// Empty until a download succeeds; the readers below use that empty state to trigger another
  /// download.
  /// </summary>
  private static string _latestFacts;
  public const string SupportPage = "support.html";
  private static string _latestBuildText;
  private static System.DateTime _latestBuildDate;
  static Support()
  {
    _productKey = FormBase.GetProductKey();
    _latestBuildText = "";
    _latestBuildDate = DateTime.MinValue;

    LoadLatestBuild();
    GetLatestFactsFromServer();
  }
  private static void LoadLatestBuild()
  {
    // With online checks skipped, the latest build is reported as today's date and no request is
    // made.
    if (App.SkipOnlineCheck)
    {
      _latestBuildDate = DateTime.Now;
      _latestBuildText = DateTime.Now.ToLongDateString();
      return;
    }
    try
    {
      string resultsUrl = "";

      // Add is matched by Remove in the finally below, so it is undone on every path.
      NetworkActivity.Add();
      WebClient _client = new WebClient();
      // Default credentials are sent only when a proxy is configured.
      if (_client.Proxy != null)
        _client.UseDefaultCredentials = true;
      try
      {
        try
        {
          resultsUrl = _client.DownloadString(SupportUrl);
        }
        catch
        {
          Thread.Sleep(2000);
          try
          {
            resultsUrl = _client.DownloadString(SupportUrl);
          }
          catch { }
        }
      }
      finally {
        _client.Dispose();
        NetworkActivity.Remove();
      }
      
      // The text from just past the build prefix up to the next '.' is taken. If it parses as a
      // date, it is shown in long date form. Otherwise the raw text is shown, and _latestBuildDate
      // is left at DateTime.MinValue by the failed TryParse.
      if (resultsUrl.Length > 0)
      {
        int index = FindLatestBuildIndex(resultsUrl, App.ProductName);
        if (index > -1)
        {
          int endOfLineIndex = resultsUrl.IndexOf('.', index);
          if (endOfLineIndex > -1)
          {
            string result = resultsUrl.Substring(index, endOfLineIndex - index);

            if (DateTime.TryParse(result, out _latestBuildDate))
            {
              _latestBuildText = _latestBuildDate.ToLongDateString();
            }
            else
            _latestBuildText = result;  
          }
        }
      }
    }
    catch { }
  }
  /// <summary>
  /// Unlike LoadLatestBuild, this ignores SkipOnlineCheck. The retry sits inside the catch, so the
  /// finally disposes the client and calls Remove after whichever attempt ends.
  /// </summary>
  private static void GetLatestFactsFromServer()
  {
    string url = WebsiteUrl + "/" + _productKey;

    _latestFacts = "";

    NetworkActivity.Add();
    WebClient _client = new WebClient();
    if (_client.Proxy != null)
      _client.UseDefaultCredentials = true;
    try
    {
      _latestFacts = _client.DownloadString(url);
      return;
    }
    catch
    {
      Thread.Sleep(2000);
      try
      {
        _latestFacts = _client.DownloadString(url);
      }
      catch { }
      return;
    }
    finally
    {
      _client.Dispose();
      NetworkActivity.Remove();
    }
  }
  public static void OpenUrl(string url)
  {
    // Shell execution hands the URL to the system's default handler, so web and mailto addresses
    // both open.
    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url) { UseShellExecute = true });
  }

  public static string WebsiteUrl { get { return ("https://www.converter-vendor.example"); } }
  public static string OrderUrl
  {
    get
    {
      if (App.IsCPlusToCSharpConverter)
        return WebsiteUrl + "/order/order-cplus-to-csharp.html";
      if (App.IsCPlusToJavaConverter)
        return WebsiteUrl + "/order/order-cplus-to-java.html";
      if (App.IsCPlusToVbNetConverter)
        return WebsiteUrl + "/order/order-cplus-to-vb.html";
      if (App.IsCPlusToPythonConverter)
        return WebsiteUrl + "/order/order-cplus-to-python.html";
      if (App.IsCPlusToFooConverter)
        return WebsiteUrl + "/order/order-cplus-to-foo.html";
      if (App.IsCSharpToCPlusConverter)
        return WebsiteUrl + "/order/order-csharp-to-cplus.html";
      if (App.IsCSharpToJavaConverter)
        return WebsiteUrl + "/order/order-csharp-to-java.html";
      if (App.IsCSharpToPythonConverter)
        return WebsiteUrl + "/order/order-csharp-to-python.html";
      if (App.IsCSharpToFooConverter)
        return WebsiteUrl + "/order/order-csharp-to-foo.html";
      if (App.IsInstantCSharp)
        return WebsiteUrl + "/order/order-instant-csharp.html";
      if (App.IsInstantVB)
        return WebsiteUrl + "/order/order-instant-vb.html";
      if (App.IsJavaToCPlusConverter)
        return WebsiteUrl + "/order/order-java-to-cplus.html";
      if (App.IsJavaToCSharpConverter)
        return WebsiteUrl + "/order/order-java-to-csharp.html";
      if (App.IsJavaToVbNetConverter)
        return WebsiteUrl + "/order/order-java-to-vb.html";
      if (App.IsJavaToPythonConverter)
        return WebsiteUrl + "/order/order-java-to-python.html";
      if (App.IsJavaToFooConverter)
        return WebsiteUrl + "/order/order-java-to-foo.html";
      if (App.IsVbNetToCPlusConverter)
        return WebsiteUrl + "/order/order-vb-to-cplus.html";
      if (App.IsVbNetToJavaConverter)
        return WebsiteUrl + "/order/order-vb-to-java.html";

      return "";
    }
  }
  public static string DownloadUrl
  {
    get
    {
      if (App.IsCPlusToCSharpConverter)
        return WebsiteUrl + "/download-cplus-to-csharp-converter.html";
      if (App.IsCPlusToJavaConverter)
        return WebsiteUrl + "/download-cplus-to-java-converter.html";
      if (App.IsCPlusToVbNetConverter)
        return WebsiteUrl + "/download-cplus-to-vb-converter.html";
      if (App.IsCPlusToPythonConverter)
        return WebsiteUrl + "/download-cplus-to-python-converter.html";
      if (App.IsCPlusToFooConverter)
        return WebsiteUrl + "/download-cplus-to-foo-converter.html";
      if (App.IsCSharpToCPlusConverter)
        return WebsiteUrl + "/download-csharp-to-cplus-converter.html";
      if (App.IsCSharpToJavaConverter)
        return WebsiteUrl + "/download-csharp-to-java-converter.html";
      if (App.IsCSharpToPythonConverter)
        return WebsiteUrl + "/download-csharp-to-python-converter.html";
      if (App.IsCSharpToFooConverter)
        return WebsiteUrl + "/download-csharp-to-foo-converter.html";
      if (App.IsInstantCSharp)
        return WebsiteUrl + "/download-instant-csharp.html";
      if (App.IsInstantVB)
        return WebsiteUrl + "/download-instant-vb.html";
      if (App.IsJavaToCPlusConverter)
        return WebsiteUrl + "/download/java-to-cplus-converter.html";
      if (App.IsJavaToCSharpConverter)
        return WebsiteUrl + "/download-java-to-csharp-converter.html";
      if (App.IsJavaToVbNetConverter)
        return WebsiteUrl + "/download-java-to-vb-converter.html";
      if (App.IsJavaToPythonConverter)
        return WebsiteUrl + "/download-java-to-python-converter.html";
      if (App.IsJavaToFooConverter)
        return WebsiteUrl + "/download-java-to-foo-converter.html";
      if (App.IsVbNetToCPlusConverter)
        return WebsiteUrl + "/download-vb-to-cplus-converter.html";
      if (App.IsVbNetToJavaConverter)
        return WebsiteUrl + "/download-vb-to-java-converter.html";

      return "";
    }
  }
  public static string SupportUrl { get { return (WebsiteUrl + "/support.html"); } }
  public static string EmailUrl { get { return ("mailto:info@converter-vendor.example"); } }
  public static string LatestBuildText { get { return _latestBuildText; } }
  public static System.DateTime LatestBuildDate { get { return _latestBuildDate; } }
  private static int FindLatestBuildIndex(string page, string productName)
  {
    int startIndex = FindCurrentVersionIndex(page, productName);

    return FindBuildTextIndex(page, productName, startIndex);
  }
  public static string CurrentVersionPrefix(string productName)
  {
    return ("The current version of <b>" + productName + "</b> is ");
  }
  public static string LatestBuildPrefix { get { return ("The latest build is "); } }
  public static int FindCurrentVersionIndex(string page, string productName)
  {
    return StringSearch.IndexOf(page, CurrentVersionPrefix(productName));
  }
  /// <summary>
  /// With a start index, the generic build prefix is searched from there, so the first build line
  /// after the product's version sentence is used. With -1, the whole page is searched for the
  /// product-named build-date sentence instead. The result is the index just past the matched
  /// prefix, or -1.
  /// </summary>
  public static int FindBuildTextIndex(string page, string productName, int startIndex)
  {
    if (startIndex > -1)
    {
      int index = StringSearch.IndexOf(page, LatestBuildPrefix, startIndex);
      if (index > -1)
        return index + LatestBuildPrefix.Length;
    }
    else
    {
      string beginning = "The latest build date for <b>" + productName + "</b> is ";
      int index = StringSearch.IndexOf(page, beginning, 0);
      if (index > -1)
        return index + beginning.Length;
    }
    return -1;
  }
  
  [System.Diagnostics.DebuggerHidden]
  public static long GetLatestBuildNumber(string key, out bool isUnlisted, out bool isZeroBuild)
  {
    isUnlisted = false;
    isZeroBuild = false;

      if (_latestFacts.Length == 0)
        GetLatestFactsFromServer();

    if (_latestFacts.Length > 0)
    {
      int indexOfVersion = StringSearch.IndexOf(_latestFacts, key.Substring(0, 7) + "-");

      if (indexOfVersion == -1)
      {
        isUnlisted = true;
      }
      else 
      {
        int indexOfDate = _latestFacts.IndexOf('-', indexOfVersion);
        if (indexOfDate > -1)
        {
          int indexOfEndOfLine = StringSearch.IndexOf(_latestFacts, "\r\n", indexOfDate);
          if (indexOfEndOfLine == -1)
            indexOfEndOfLine = StringSearch.IndexOf(_latestFacts, "\n", indexOfDate);
          if (indexOfEndOfLine > -1)
          {
            string buildLine = _latestFacts.Substring(indexOfDate + 1, indexOfEndOfLine - indexOfDate).Trim();
            if (StringSearch.StartsWith(buildLine, "0-"))
            {
              isZeroBuild = true;
              return 0;
            }

            int dash = buildLine.IndexOf('-');
            try
            {
              if (dash > -1)
                return Convert.ToInt64(buildLine.Substring(0, dash));
              return Convert.ToInt64(buildLine);
            }
            catch { return 0; }
          }
        } 
      }
    }
    return 0;
  }
  [System.Diagnostics.DebuggerHidden]
  public static void GetVersionNumbers(string key, out int major, out int minor)
  {
    major = 0;
    minor = 0;

    if (_latestFacts.Length == 0)
      GetLatestFactsFromServer();

    if (_latestFacts.Length > 0)
    {
      int indexOfVersion = StringSearch.IndexOf(_latestFacts, key.Substring(0, 7) + "-");
      
      if (indexOfVersion > -1)
      {
        int indexOfDate = _latestFacts.IndexOf('-', indexOfVersion);
        
        if (indexOfDate > -1)
        {
          int indexOfEndOfLine = StringSearch.IndexOf(_latestFacts, "\r\n", indexOfDate);
          if (indexOfEndOfLine == -1)
            indexOfEndOfLine = StringSearch.IndexOf(_latestFacts, "\n", indexOfDate);
          if (indexOfEndOfLine > -1)
          {
            string buildLine = _latestFacts.Substring(indexOfDate + 1, indexOfEndOfLine - indexOfDate).Trim();

            int secondDash = buildLine.IndexOf('-');
            if (secondDash > -1)
            {
              int thirdDash = buildLine.IndexOf('-', secondDash + 1);
              if (thirdDash > -1)
              {
                int.TryParse(buildLine.Substring(secondDash + 1, thirdDash - secondDash - 1), out major);
                int asteriskMajorBandFound = buildLine.IndexOf('*', thirdDash + 1);
                if (asteriskMajorBandFound > -1)
                {
                  int.TryParse(buildLine.Substring(thirdDash + 1, asteriskMajorBandFound - thirdDash - 1), out minor);
                  return;
                }
                else
                  int.TryParse(buildLine.Substring(thirdDash + 1), out minor);
              }
            }  
          }
        }
      }
    }
  }
  [System.Diagnostics.DebuggerHidden]
  public static bool HasFlag(string key, string flag)
  {
    if (flag.Length > 0 && key.Length > 7)
    {
      if (_latestFacts.Length == 0)
        GetLatestFactsFromServer();

      if (_latestFacts.Length > 0)
      {
        int indexOfVersion = StringSearch.IndexOf(_latestFacts, key.Substring(0, 7) + "-");
        if (indexOfVersion > -1)
        {
          int indexOfEndOfLine = StringSearch.IndexOf(_latestFacts, "\r\n", indexOfVersion);
          if (indexOfEndOfLine == -1)
            indexOfEndOfLine = StringSearch.IndexOf(_latestFacts, "\n", indexOfVersion);
          if (indexOfEndOfLine > -1)
          {
            string buildLine = _latestFacts.Substring(indexOfVersion, indexOfEndOfLine + 1 - indexOfVersion).Trim();
            if( buildLine.Contains("*" + flag) )
              return true;
          }
        }
      }
    }
    return false;
  }
}
