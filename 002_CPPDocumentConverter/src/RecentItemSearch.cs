/*
 * Persists the last-used folders and the history sort preferences through RegKeyForThisApp. Each
 * property is a pass-through get and set keyed by a string constant, and this class keeps no copy
 * of its own. Folder properties default to an empty string when nothing is stored yet.
 */
using System.Windows.Forms;

public static partial class RecentItemSearch
{
	/// <summary>
	/// The constant is the name under which the value is stored. Renaming it leaves values saved
	/// under the old name unread.
	/// </summary>
	private const string LAST_SAVE_SNIPPET_DIR = "last_save_snippet_dir";
	public static string LastSaveSnippetDir
	{
		get
		{
			return RegKeyForThisApp.GetString(LAST_SAVE_SNIPPET_DIR, "");
		}
		set
		{
			RegKeyForThisApp.SetString(LAST_SAVE_SNIPPET_DIR, value);
		}
	}

	private const string LAST_INSERT_FILE_DIR = "last_insert_file_dir";
	public static string LastInsertFileDir
	{
		get
		{
			return RegKeyForThisApp.GetString(LAST_INSERT_FILE_DIR, "");
		}
		set
		{
			RegKeyForThisApp.SetString(LAST_INSERT_FILE_DIR, value);
		}
	}

	private const string LAST_OPTIONS_FOLDER = "last_options_folder";
	public static string LastOptionsFolder
	{
		get
		{
			return RegKeyForThisApp.GetString(LAST_OPTIONS_FOLDER, "");
		}
		set
		{
			RegKeyForThisApp.SetString(LAST_OPTIONS_FOLDER, value);
		}
	}

	private const string LAST_SOURCE_FOLDER = "last_source_folder";
	public static string LastSourceFolder
	{
		get
		{
			return RegKeyForThisApp.GetString(LAST_SOURCE_FOLDER, "");
		}
		set
		{
			RegKeyForThisApp.SetString(LAST_SOURCE_FOLDER, value);
		}
	}

	private const string LAST_TARGET_FOLDER = "last_target_folder";
	public static string LastTargetFolder
	{
		get
		{
			return RegKeyForThisApp.GetString(LAST_TARGET_FOLDER, "");
		}
		set
		{
			RegKeyForThisApp.SetString(LAST_TARGET_FOLDER, value);
		}
	}

	private const string LAST_SOURCE_PROJECT_FOLDER = "last_source_project_folder";
	public static string LastSourceProjectFolder
	{
		get
		{
			return RegKeyForThisApp.GetString(LAST_SOURCE_PROJECT_FOLDER, "");
		}
		set
		{
			RegKeyForThisApp.SetString(LAST_SOURCE_PROJECT_FOLDER, value);
		}
	}

	private const string PREFERRED_HISTORY_SORT_COLUMN = "preferred_history_sort_column";
	/// <summary>
	/// Reads as column 0 until a value has been saved.
	/// </summary>
	public static int PreferredHistorySortColumn
	{
		get
		{
			return RegKeyForThisApp.GetInt32(PREFERRED_HISTORY_SORT_COLUMN, 0);
		}
		set
		{
			RegKeyForThisApp.SetInt32(PREFERRED_HISTORY_SORT_COLUMN, value);
		}
	}

	private const string PREFER_HISTORY_SORT_DESCENDING = "prefer_history_sort_descending";
	/// <summary>
	/// Reads as false, meaning not descending, until a value has been saved.
	/// </summary>
	public static bool PreferHistorySortDescending
	{
		get
		{
			return RegKeyForThisApp.GetBoolean(PREFER_HISTORY_SORT_DESCENDING, false);
		}
		set
		{
			RegKeyForThisApp.SetBoolean(PREFER_HISTORY_SORT_DESCENDING, value);
		}
	}
}
