/// <summary>
/// Exposes remembered folder paths and two history sort preferences as static properties, each a
/// thin pass-through to TorbeLio under a fixed string key held in a private constant. Each getter
/// passes TorbeLio a fallback for when nothing is stored: the six folder properties pass an empty
/// string, HistorySortColumn passes 0 and HistorySortDescending passes false. Setters hand the
/// value to TorbeLio without checking or changing it. No value is cached here, so each read goes
/// back to TorbeLio. Renaming a key constant makes any value saved under the old key unreachable
/// through these properties.
/// </summary>
public static class FolderSettings
{
    private const string LastSaveSnippetDirKey = "Last Save Snippet Dir";
    private const string LastInsertFileDirKey = "Last Insert File Dir";
    private const string LastOptionsFolderKey = "Last options folder";
    private const string LastSourceFolderKey = "Last Source Folder";
    private const string LastTargetFolderKey = "Last Target Folder";
    private const string LastSourceProjectFolderKey = "Last source project folder";
    private const string HistorySortColumnKey = "Preferred history sort column";
    private const string HistorySortDescendingKey = "Prefer history sort descending";
    public static string LastSaveSnippetDir
    {
        get
        {
            return TorbeLio.GetString(LastSaveSnippetDirKey, "");
        }
        set
        {
            TorbeLio.SetString(LastSaveSnippetDirKey, value);
        }
    }
    public static string LastInsertFileDir
    {
        get
        {
            return TorbeLio.GetString(LastInsertFileDirKey, "");
        }
        set
        {
            TorbeLio.SetString(LastInsertFileDirKey, value);
        }
    }
    public static string LastOptionsFolder
    {
        get
        {
            return TorbeLio.GetString(LastOptionsFolderKey, "");
        }
        set
        {
            TorbeLio.SetString(LastOptionsFolderKey, value);
        }
    }
    public static string LastSourceFolder
    {
        get
        {
            return TorbeLio.GetString(LastSourceFolderKey, "");
        }
        set
        {
            TorbeLio.SetString(LastSourceFolderKey, value);
        }
    }
    public static string LastTargetFolder
    {
        get
        {
            return TorbeLio.GetString(LastTargetFolderKey, "");
        }
        set
        {
            TorbeLio.SetString(LastTargetFolderKey, value);
        }
    }
    public static string LastSourceProjectFolder
    {
        get
        {
            return TorbeLio.GetString(LastSourceProjectFolderKey, "");
        }
        set
        {
            TorbeLio.SetString(LastSourceProjectFolderKey, value);
        }
    }
    public static int HistorySortColumn
    {
        get
        {
            return TorbeLio.GetInt(HistorySortColumnKey, 0);
        }
        set
        {
            TorbeLio.SetInt(HistorySortColumnKey, value);
        }
    }
    public static bool HistorySortDescending
    {
        get
        {
            return TorbeLio.GetBool(HistorySortDescendingKey, false);
        }
        set
        {
            TorbeLio.SetBool(HistorySortDescendingKey, value);
        }
    }
}
