/*
 * Exposes remembered user choices as static properties: the last folders used for snippets,
 * inserted files, options, source, target and source projects, and the history sort preferences.
 * Each getter and setter goes through TorbeLio with a fixed key string, passing an empty string, 0
 * or false as the default. The key constants tie each property to its stored value, so changing a
 * key leaves values saved under the old one unread.
 */
using System.IO;

using Microsoft.Win32;

public static class TSConversionSettings
{
    private const string _sLastSaveSnippetDir = "Last Save Snippet Dir";
    public static string LastSaveSnippetDir
    {
        get
        {
            return TorbeLio.GetString(_sLastSaveSnippetDir, "");
        }

        set
        {
            TorbeLio.SetString(_sLastSaveSnippetDir, value);
        }

    }

    private const string _sLastInsertFileDir = "Last Insert File Dir";
    public static string LastInsertFileDir
    {
        get
        {
            return TorbeLio.GetString(_sLastInsertFileDir, "");
        }

        set
        {
            TorbeLio.SetString(_sLastInsertFileDir, value);
        }

    }

    private const string _sLastOptionsFolder = "Last options folder";
    public static string LastOptionsFolder
    {
        get
        {
            return TorbeLio.GetString(_sLastOptionsFolder, "");
        }

        set
        {
            TorbeLio.SetString(_sLastOptionsFolder, value);
        }

    }

    private const string _sLastSourceFolder = "Last Source Folder";
    public static string LastSourceFolder
    {
        get
        {
            return TorbeLio.GetString(_sLastSourceFolder, "");
        }

        set
        {
            TorbeLio.SetString(_sLastSourceFolder, value);
        }

    }

    private const string _sLastTargetFolder = "Last Target Folder";
    public static string LastTargetFolder
    {
        get
        {
            return TorbeLio.GetString(_sLastTargetFolder, "");
        }

        set
        {
            TorbeLio.SetString(_sLastTargetFolder, value);
        }

    }

    private const string _sLastSourceProjectFolder = "Last source project folder";
    public static string LastSourceProjectFolder
    {
        get
        {
            return TorbeLio.GetString(_sLastSourceProjectFolder, "");
        }

        set
        {
            TorbeLio.SetString(_sLastSourceProjectFolder, value);
        }

    }

    /// <summary>
    /// Stored as an int with default column 0; the companion flag below defaults to ascending
    /// (false).
    /// </summary>
    private const string _sPreferredHistorySortColumn = "Preferred history sort column";
    public static int PreferredHistorySortColumn
    {
        get
        {
            return TorbeLio.GetInt(_sPreferredHistorySortColumn, 0);
        }

        set
        {
            TorbeLio.SetInt(_sPreferredHistorySortColumn, value);
        }

    }

    private const string _sPreferHistorySortDescending = "Prefer history sort descending";
    public static bool PreferHistorySortDescending
    {
        get
        {
            return TorbeLio.GetBool(_sPreferHistorySortDescending, false);
        }

        set
        {
            TorbeLio.SetBool(_sPreferHistorySortDescending, value);
        }

    }
}
