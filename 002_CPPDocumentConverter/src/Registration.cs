/// <summary>
/// The licence state at start and the maker's addresses, over App's licence code and SupportInfo.
/// </summary>
internal static class Registration
{
    /// <summary>
    /// Reads the stored licence; the newest build is looked up only for a licensed copy.
    /// </summary>
    public static void Initialize()
    {
        App.ReadLicenseFeature(out string message);
        if (message.Length > 0)
        {
            Tracer.Write("licence data cleared: not valid");
        }
        if (!App.IsEvaluation)
        {
            SupportInfo.RetrieveLatestBuildDate();
        }
    }

    /// <summary>
    /// A stored licence that no longer passes the checks is revoked.
    /// </summary>
    public static void Validate()
    {
        if (App.IsLicenced && !App.IsLicenseValid(App.LicenseeData, App.LicenseeCompany))
        {
            App.RevokeLicense();
        }
    }

    /// <summary>
    /// Every licence is a one-year subscription.
    /// </summary>
    public static bool IsPerpetual => false;

    public static string DownloadUrl => SupportInfo.DownloadUrl;
    public static string WebSiteUrl => SupportInfo.WebsiteUrl;
    public static string PurchaseUrl => SupportInfo.OrderUrl;
    public static string SupportAddress => SupportInfo.ContactEmailUrl;
}

/// <summary>
/// The warning shown when the framework is older than the one the program is built for.
/// </summary>
internal static class FrameworkCheck
{
    public static string WarningText() => App.ProductName + " requires the .NET Framework 4.8, but an older version is installed";

    public static string AdviceText() => "Please install the .NET Framework 4.8 or later";
}
