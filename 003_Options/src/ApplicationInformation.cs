/// <summary>
/// Exposes remembered folder paths and history-list sort preferences as static properties, each a
/// getter/setter pair over TorbeLio keyed by one of the private constant strings. Each getter
/// passes its own default. An unset key therefore reads as an empty path, sort column 0, or
/// ascending order (false).
/// </summary>
internal static class ApplicationInformation
{
	/// <summary>
	/// The key text is what ties a property to its stored value. Changing a string means values
	/// stored under the old text no longer match, and the getter returns its default instead.
	/// </summary>
	private const string LastSaveSnippetDirKey = "Last Save Snippet Dir";
	private const string LastInsertFileDirKey = "Last Insert File Dir";
	private const string LastOptionsFolderKey = "Last options folder";
	private const string LastSourceFolderKey = "Last Source Folder";
	private const string LastTargetFolderKey = "Last Target Folder";
	private const string LastSourceProjectFolderKey = "Last source project folder";
	private const string PreferredHistorySortColumnKey = "Preferred history sort column";
	private const string PreferHistorySortDescendingKey = "Prefer history sort descending";

	public static string LastSaveSnippetDir
	{
		get { return TorbeLio.GetString(ApplicationInformation.LastSaveSnippetDirKey, ""); }
		set { TorbeLio.SetString(ApplicationInformation.LastSaveSnippetDirKey, value); }
	}

	public static string LastInsertFileDir
	{
		get { return TorbeLio.GetString(ApplicationInformation.LastInsertFileDirKey, ""); }
		set { TorbeLio.SetString(ApplicationInformation.LastInsertFileDirKey, value); }
	}

	public static string LastOptionsFolder
	{
		get { return TorbeLio.GetString(ApplicationInformation.LastOptionsFolderKey, ""); }
		set { TorbeLio.SetString(ApplicationInformation.LastOptionsFolderKey, value); }
	}

	public static string LastSourceFolder
	{
		get { return TorbeLio.GetString(ApplicationInformation.LastSourceFolderKey, ""); }
		set { TorbeLio.SetString(ApplicationInformation.LastSourceFolderKey, value); }
	}

	public static string LastTargetFolder
	{
		get { return TorbeLio.GetString(ApplicationInformation.LastTargetFolderKey, ""); }
		set { TorbeLio.SetString(ApplicationInformation.LastTargetFolderKey, value); }
	}

	public static string LastSourceProjectFolder
	{
		get { return TorbeLio.GetString(ApplicationInformation.LastSourceProjectFolderKey, ""); }
		set { TorbeLio.SetString(ApplicationInformation.LastSourceProjectFolderKey, value); }
	}

	/// <summary>
	/// No range check is made here. The column number is stored and returned as given, and readers
	/// must cope with any int.
	/// </summary>
	public static int PreferredHistorySortColumn
	{
		get { return TorbeLio.GetInt(ApplicationInformation.PreferredHistorySortColumnKey, 0); }
		set { TorbeLio.SetInt(ApplicationInformation.PreferredHistorySortColumnKey, value); }
	}

	/// <summary>
	/// False, the default, means ascending until a caller stores true.
	/// </summary>
	public static bool PreferHistorySortDescending
	{
		get { return TorbeLio.GetBool(ApplicationInformation.PreferHistorySortDescendingKey, false); }
		set { TorbeLio.SetBool(ApplicationInformation.PreferHistorySortDescendingKey, value); }
	}
}
