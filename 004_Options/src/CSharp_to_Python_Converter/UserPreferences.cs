/*
 * Remembers folder paths for saving snippets, inserting files, options, source, target and source
 * projects, plus the history list's sort column and direction. Each property maps to one fixed
 * string key in TorbeLio, and the class keeps no state of its own, so every get or set is a direct
 * TorbeLio call.
 */
namespace CSharp_to_Python_Converter;

using CSharp_to_Python_Converter.Support.TorbeLio;

using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Typed wrappers over TorbeLio, one fixed key per preference; each getter returns its
/// default when the key has no stored value, so callers never see a missing setting.
/// </summary>
internal static class UserPreferences
{
	/// <summary>
	/// These key strings are the names the values are stored under. Renaming one makes its property
	/// read a different entry, and the old value is no longer found.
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
		get
		{
			// With nothing stored, this returns the empty string rather than null, so callers see
			// "" when no folder has been remembered.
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

	public static int PreferredHistorySortColumn
	{
		get
		{
			// With nothing stored, the sort column defaults to 0, the first column.
			return TorbeLio.GetInt(PreferredHistorySortColumnKey, 0);
		}
		set
		{
			TorbeLio.SetInt(PreferredHistorySortColumnKey, value);
		}
	}

	public static bool PreferHistorySortDescending
	{
		get
		{
			// With nothing stored, this returns false, so history sorting defaults to not
			// descending.
			return TorbeLio.GetBool(PreferHistorySortDescendingKey, false);
		}
		set
		{
			TorbeLio.SetBool(PreferHistorySortDescendingKey, value);
		}
	}
}
