/*
 * Exposes remembered folders and history-list sort settings as static properties. Each property
 * reads or writes one named entry through _g3728, using one accessor pair for strings, one for
 * ints and one for booleans. Getters supply a fallback value, while setters pass the new value
 * straight through.
 */
namespace CSharpToCPlusPlus;
public static class UserPreferences
{
	#region Constants
	/// <summary>
	/// These strings are the stored entry names; renaming one makes its property read and write a
	/// different entry.
	/// </summary>
	const string LAST_SAVE_SNIPPET_DIR = "last_save_snippet_dir";
	const string LAST_INSERT_FILE_DIR = "last_insert_file_dir";
	const string LAST_OPTIONS_FOLDER = "last_options_folder";
	const string LAST_SOURCE_FOLDER = "last_source_folder";
	const string LAST_TARGET_FOLDER = "last_target_folder";
	const string LAST_SOURCE_PROJECT_FOLDER = "last_source_project_folder";
	const string PREFERRED_HISTORY_SORT_COLUMN = "preferred_history_sort_column";
	const string PREFER_HISTORY_SORT_DESCENDING = "prefer_history_sort_descending";
	#endregion
	#region Properties
	public static string LastSaveSnippetDir
	{
		// The second argument is the fallback that the getter passes to _g3728 alongside the key.
		get { return _g3728.Copyright_LorriVik_g3751(LAST_SAVE_SNIPPET_DIR, ""); }
		set { _g3728._g3757(LAST_SAVE_SNIPPET_DIR, value); }
	}

	public static string LastInsertFileDir
	{
		get { return _g3728.Copyright_LorriVik_g3751(LAST_INSERT_FILE_DIR, ""); }
		set { _g3728._g3757(LAST_INSERT_FILE_DIR, value); }
	}

	public static string LastOptionsFolder
	{
		get { return _g3728.Copyright_LorriVik_g3751(LAST_OPTIONS_FOLDER, ""); }
		set { _g3728._g3757(LAST_OPTIONS_FOLDER, value); }
	}

	public static string LastSourceFolder
	{
		get { return _g3728.Copyright_LorriVik_g3751(LAST_SOURCE_FOLDER, ""); }
		set { _g3728._g3757(LAST_SOURCE_FOLDER, value); }
	}

	public static string LastTargetFolder
	{
		get { return _g3728.Copyright_LorriVik_g3751(LAST_TARGET_FOLDER, ""); }
		set { _g3728._g3757(LAST_TARGET_FOLDER, value); }
	}

	public static string LastSourceProjectFolder
	{
		get { return _g3728.Copyright_LorriVik_g3751(LAST_SOURCE_PROJECT_FOLDER, ""); }
		set { _g3728._g3757(LAST_SOURCE_PROJECT_FOLDER, value); }
	}

	/// <summary>
	/// The int getter's fallback is column 0.
	/// </summary>
	public static int PreferredHistorySortColumn
	{
		get { return _g3728._g3753(PREFERRED_HISTORY_SORT_COLUMN, 0); }
		set { _g3728._g3759(PREFERRED_HISTORY_SORT_COLUMN, value); }
	}

	public static bool PreferHistorySortDescending
	{
		// The bool getter's fallback is false.
		get { return _g3728._g3752(PREFER_HISTORY_SORT_DESCENDING, false); }
		set { _g3728._g3758(PREFER_HISTORY_SORT_DESCENDING, value); }
	}
	#endregion
}
