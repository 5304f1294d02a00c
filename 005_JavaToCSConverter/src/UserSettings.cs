/*
 * Exposes each saved preference as a typed static property backed by a named TorbeLio
 * configuration entry, so callers read or assign folders and sort settings without handling keys.
 * Getters pass a default of an empty string for folder paths, 0 for the sort column and false for
 * the descending flag. Each read or write goes to TorbeLio, so two reads can differ if a setter
 * ran between them.
 */
using System.Runtime.CompilerServices;
using System.IO;

/// <summary>
/// Persists the user's last-used folders and history sort preference between sessions through
/// TorbeLio; every property reads and writes straight through, with nothing cached here.
/// </summary>
public static class UserSettings
{
    /// <summary>
    /// These strings are the names values are stored under; changing one makes its property read
    /// and write under a different name, so values saved under the old one are no longer reached
    /// through it.
    /// </summary>
    private const string ConfigurationKey_LastSaveSnippetDir = "Last Save Snippet Dir";
    private const string ConfigurationKey_LastInsertFileDir = "Last Insert File Dir";
    /// <summary>
    /// The keys are not written in one consistent case; keep each exactly as it stands, since its
    /// property uses that exact string.
    /// </summary>
    private const string ConfigurationKey_LastOptionsFolder = "Last options folder";
    private const string ConfigurationKey_LastSourceFolder = "Last Source Folder";
    private const string ConfigurationKey_LastTargetFolder = "Last Target Folder";
    private const string ConfigurationKey_LastSourceProjectFolder = "Last source project folder";
    private const string ConfigurationKey_PreferredHistorySortColumn = "Preferred history sort column";
    private const string ConfigurationKey_PreferHistorySortDescending = "Prefer history sort descending";

    /// <summary>
    /// Folder-path properties default to an empty string, so an empty result means no folder has
    /// been remembered or an empty one was saved.
    /// </summary>
    public static string LastSaveSnippetDir
    {
        get { return TorbeLio.GetConfiguration(ConfigurationKey_LastSaveSnippetDir, ""); }
        set { TorbeLio.SetConfiguration(ConfigurationKey_LastSaveSnippetDir, value); }
    }

    public static string LastInsertFileDir
    {
        get { return TorbeLio.GetConfiguration(ConfigurationKey_LastInsertFileDir, ""); }
        set { TorbeLio.SetConfiguration(ConfigurationKey_LastInsertFileDir, value); }
    }

    public static string LastOptionsFolder
    {
        get { return TorbeLio.GetConfiguration(ConfigurationKey_LastOptionsFolder, ""); }
        set { TorbeLio.SetConfiguration(ConfigurationKey_LastOptionsFolder, value); }
    }

    public static string LastSourceFolder
    {
        get { return TorbeLio.GetConfiguration(ConfigurationKey_LastSourceFolder, ""); }
        set { TorbeLio.SetConfiguration(ConfigurationKey_LastSourceFolder, value); }
    }

    public static string LastTargetFolder
    {
        get { return TorbeLio.GetConfiguration(ConfigurationKey_LastTargetFolder, ""); }
        set { TorbeLio.SetConfiguration(ConfigurationKey_LastTargetFolder, value); }
    }

    public static string LastSourceProjectFolder
    {
        get { return TorbeLio.GetConfiguration(ConfigurationKey_LastSourceProjectFolder, ""); }
        set { TorbeLio.SetConfiguration(ConfigurationKey_LastSourceProjectFolder, value); }
    }

    /// <summary>
    /// Uses the int overload of GetConfiguration; because the default is 0, callers cannot tell a
    /// stored 0 from no stored value.
    /// </summary>
    public static int PreferredHistorySortColumn
    {
        get { return TorbeLio.GetConfiguration(ConfigurationKey_PreferredHistorySortColumn, 0); }
        set { TorbeLio.SetConfiguration(ConfigurationKey_PreferredHistorySortColumn, value); }
    }

    /// <summary>
    /// Booleans go through the separate GetConfigurationFlag and SetConfigurationFlag pair rather
    /// than the GetConfiguration overloads the other properties use.
    /// </summary>
    public static bool PreferHistorySortDescending
    {
        get { return TorbeLio.GetConfigurationFlag(ConfigurationKey_PreferHistorySortDescending, false); }
        set { TorbeLio.SetConfigurationFlag(ConfigurationKey_PreferHistorySortDescending, value); }
    }
}
