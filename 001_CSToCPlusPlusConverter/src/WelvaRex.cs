/*
 * Keeps all program options in one static Data instance and saves and loads them as an XML-like
 * text file whose root is <options>. The static constructor builds the file path from the startup
 * folder and product name, then either parses that file or fills in built-in defaults. Loading
 * runs one Load* parser per section over the whole text. Each parser finds its own opening and
 * closing tags and walks the child tags using FindStr and IndexOf offsets. Saving joins the
 * matching *FileContents properties in the same section order. Between loads and saves, the public
 * getters, setters and add/remove helpers edit the Data members, and every import first refreshes
 * a weekday backup of the program's own file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;
using System.Diagnostics;
namespace CSharpToCPlusPlus;

/// <summary>
/// Reads and writes the program options: simple string options, snippet color codings, string replacements, stack allocation types,
/// type replacements, project groups, bypass conversion types, assumed imported namespaces, ignored assemblies and the .NET SDK and assembly lists.
/// The file must contain "<options>".
/// </summary>
public static class WelvaRex
{
	/// <summary>
	/// Extension used both for the program's own options file and for any file offered for import.
	/// TryImportFromFile compares it with the lower-cased path, and MakeOptionsFileBackup puts its
	/// day and Bak names in front of it.
	/// </summary>
	public const string optionsFileExtension = ".opt";

	/// <summary>
	/// Full path of the program's own options file, set once in the static constructor.
	/// SaveToFile() and MakeOptionsFileBackup always use this path, whatever path an import or
	/// export was given.
	/// </summary>
	private static readonly string optionsFilePath;

	/// <summary>
	/// Static field initializers run before this body whatever their order in the text, so data
	/// already exists here. optionsFilePath must be assigned first, because ImportFromFile calls
	/// MakeOptionsFileBackup, which reads it.
	/// </summary>
	static WelvaRex()
	{
		MethodDebug.Trace("+ WelvaRex constructor");

		// Every '/' in the product name becomes a space. With startup folder S and product name
		// "A/B", the path is S, the platform separator, then "A B.opt".
		optionsFilePath = App.startupPath + Path.DirectorySeparatorChar + App.ProductName.Replace('/', ' ') + optionsFileExtension;

		// Defaults are built only when the file is absent. An existing file is handled by
		// ImportFromFile alone.
		if (File.Exists(optionsFilePath))
			ImportFromFile(optionsFilePath, out _);
		else
			InitializeGeneratorOptions();

		MethodDebug.Trace("- WelvaRex constructor");
	}

	/// <summary>
	/// Holds every option collection. The loaders clear or replace these members, and the public
	/// set* methods put caller-owned objects in their place, so a caller that keeps a reference to
	/// a collection it passed in keeps sharing it.
	/// </summary>
	private sealed class Data
	{
		/// <summary>
		/// Maps an option key to its raw string value. GetStr, GetBool, GetInt and GetEnum read it,
		/// and every Set overload ends in the string Set.
		/// </summary>
		public Dictionary<string, string> simple_options = new Dictionary<string, string>();
		public List<StringReplacement> string_replacements = new List<StringReplacement>();
		public Dictionary<SnippetColorItem, string> snippet_color_codings = new Dictionary<SnippetColorItem, string>();
		public List<string> bypass_conversion_types = [];
		/// <summary>
		/// Maps an original type name to its replacement type. LoadTypeReplacements fills it, and
		/// unmanagedMarkers exposes it.
		/// </summary>
		public Dictionary<string, string> type_replacements = [];
		/// <summary>
		/// For each original type, the member-level conversion rules read from that type's
		/// &lt;member&gt; blocks.
		/// </summary>
		public Dictionary<string, List<TypeConversionReplacement>> conversion_replacements = new Dictionary<string, List<TypeConversionReplacement>>();
		public List<StackAllocationType> stack_allocation_types = new List<StackAllocationType>();
		public Dictionary<string, List<ProjectGroupItem>> project_groups = new Dictionary<string, List<ProjectGroupItem>>();
		/// <summary>
		/// Name of the .NET Core SDK entry used for snippets and folders. SelectedSDKAndAssemblies
		/// looks this name up in dotnetcore_project_sdks.
		/// </summary>
		public string dotnetcore_snippet_and_folder_assemblies_sdk_name = "";
		public List<string> dotnetframework_snippet_and_folder_assemblies = [];
		public Dictionary<string, SDKandAssemblies> dotnetcore_project_sdks = new Dictionary<string, SDKandAssemblies>();
		public Dictionary<string, DotNetFrameworkSDKandAssemblies> dotnetframework_project_sdks = new Dictionary<string, DotNetFrameworkSDKandAssemblies>();
		public List<string> assumed_imported_namespaces = [];
		public List<string> ignored_assemblies = [];
	}

	private static readonly Data data = new Data();

	/// <summary>
	/// Appends defaults without clearing first. It is called only from the static constructor, on a
	/// fresh Data, and from ResetOptions after the clears; any other call would duplicate the
	/// namespace and assembly entries.
	/// </summary>
	private static void InitializeGeneratorOptions()
	{
		data.assumed_imported_namespaces.Add("System");
		data.assumed_imported_namespaces.Add("System.Collections");
		data.assumed_imported_namespaces.Add("System.Collections.Generic");
		data.assumed_imported_namespaces.Add("System.ComponentModel");
		data.assumed_imported_namespaces.Add("System.Configuration");
		data.assumed_imported_namespaces.Add("System.Data");
		data.assumed_imported_namespaces.Add("System.Diagnostics");
		data.assumed_imported_namespaces.Add("System.Drawing");
		data.assumed_imported_namespaces.Add("System.IO");
		data.assumed_imported_namespaces.Add("System.Linq");
		data.assumed_imported_namespaces.Add("System.Net.Http");
		data.assumed_imported_namespaces.Add("System.Text");
		data.assumed_imported_namespaces.Add("System.Threading");
		data.assumed_imported_namespaces.Add("System.Threading.Tasks");
		data.assumed_imported_namespaces.Add("System.Web");
		data.assumed_imported_namespaces.Add("System.Xml");

		// The framework snippet list starts as an element-by-element copy of
		// ProcessUtilities.framework_assembly_list, so later edits to it leave that source list
		// unchanged.
		foreach (string str in ProcessUtilities.framework_assembly_list)
			data.dotnetframework_snippet_and_folder_assemblies.Add(str);

		data.dotnetcore_snippet_and_folder_assemblies_sdk_name = "Microsoft.NET.Sdk";

		// These add the required SDK entries and fill empty assembly lists, so
		// SelectedSDKAndAssemblies can resolve the "Microsoft.NET.Sdk" name assigned just above.
		CheckForRequiredFrameworkSDKs();
		CheckForRequiredSDKs();
	}

	public static bool TryImportFromFile(string options_file_path)
	{
		// Short-circuits. A missing file, or one whose lower-cased path does not end in the
		// options extension, is rejected before ImportFromFile runs, so no backup is made in those
		// cases.
		return File.Exists(options_file_path) && string_manager.DorbevoEndsWith(options_file_path.ToLower(), optionsFileExtension) && ImportFromFile(options_file_path, out _);
	}

	public static void SaveToFile()
	{
		// Writes the current in-memory state as UTF-8 to the program's own options file, replacing
		// what was there.
		FileUtilities.DorbevoWriteAllText(optionsFilePath, OptionsFileContents, Encoding.UTF8);
	}

	public static void SaveToFile(string options_file_path)
	{
		// Writes the same content to any path. ResetOptions uses this to export the state as it
		// was before the reset.
		FileUtilities.DorbevoWriteAllText(options_file_path, OptionsFileContents, Encoding.UTF8);
	}

	/// <summary>
	/// <para>The 'true' in the parameter output refers to whether or not a conversion is required.</para>
	/// </summary>
	public static bool ImportFromFile(string options_file_path, out bool option_file_needs_to_be_converted)
	{
		// Only the missing-root-tag case sets this to true. An empty path or an exception leaves
		// it false, even though the method still returns false.
		option_file_needs_to_be_converted = false;

		MethodDebug.Trace("+ WelvaRex.ImportFromFile");

		// Backs up the program's own file, not options_file_path, before any parsing, so a copy of
		// the previous settings exists before this import can change them.
		MakeOptionsFileBackup();

		try
		{
			if (options_file_path.Length > 0)
			{
				FileUtilities.DorbevoReadAllText(options_file_path, out string options_data);

				// Root-tag check: text without "<options>" returns false before any loader runs,
				// so all current options stay as they were.
				if (string_manager.FindStr(options_data, "<options>") == -1)
				{
					option_file_needs_to_be_converted = true;
					MethodDebug.Trace("- WelvaRex.ImportFromFile - bad format");
					return false;
				}

				// Each loader searches the whole text for its own section. Most keep their current
				// contents when their section is absent, while LoadSimpleOptions and
				// LoadSnippetColorCodings always start from an empty dictionary. If an exception
				// occurs, sections loaded before it stay loaded.
				LoadSimpleOptions(options_data);
				LoadSnippetColorCodings(options_data);
				LoadBypassConversionTypes(options_data);
				// Project groups are read only when IsClangSharpIncludedBuild holds, matching
				// OptionsFileContents, which writes them only then.
				if (IsClangSharpIncludedBuild)
					LoadProjectGroups(options_data);
				LoadDotNetCoreSnippetAndFolderOptions(options_data);
				LoadDotNetFrameworkSnippetAndFolderOptions(options_data);
				LoadDotNetCoreProjectSDKsConvertedOptions(options_data);
				LoadDotNetFrameworkProjectSDKsConvertedOptions(options_data);
				LoadAssumedImportedNamespaces(options_data);
				LoadIgnoredAssemblies(options_data);
				LoadStackAllocationTypes(options_data);
				LoadStringReplacements(options_data);
				LoadTypeReplacements(options_data);

				MethodDebug.Trace("- WelvaRex.ImportFromFile");

				return true;
			}
			else
				MethodDebug.Trace("- WelvaRex.ImportFromFile - empty string passed for options file");
		}
		catch (Exception ex)
		{
			// Any exception from reading or parsing ends the import here, returning false with the
			// conversion flag still false.
			MethodDebug.Trace("- WelvaRex.ImportFromFile - exception: " + ex.Message);
		}

		return false;
	}

	/// <summary>
	/// Builds the complete file text with sections in the same order ImportFromFile loads them.
	/// Each section property starts with its own line break and another is added here, so sections
	/// are separated by a blank line.
	/// </summary>
	private static string OptionsFileContents
	{
		get
		{
			string str = "<options>";

			str += SimpleOptionsFileContents;
			str = str + "\r\n" + SnippetColorCodingsFileContents;
			str = str + "\r\n" + BypassConversionTypesFileContents;
			if (IsClangSharpIncludedBuild)
				str = str + "\r\n" + ProjectGroupsFileContents;
			str = str + "\r\n" + DotNetCoreSnippetAndFolderOptionsFileContents;
			str = str + "\r\n" + DotNetFrameworkSnippetAndFolderOptionsFileContents;
			str = str + "\r\n" + DotNetCoreProjectSDKsConvertedFileContents;
			str = str + "\r\n" + DotNetFrameworkProjectSDKsConvertedFileContents;
			str = str + "\r\n" + AssumedImportedNamespacesFileContents;
			str = str + "\r\n" + IgnoredAssembliesFileContents;
			str = str + "\r\n" + StackAllocationTypesFileContents;
			str = str + "\r\n" + StringReplacementsFileContents;
			str = str + "\r\n" + TypeReplacementsFileContents;

			str += "\r\n</options>";

			return str;
		}
	}

	/// <summary>
	/// Order matters. The current options are first exported to options_file_path, and that file's
	/// folder becomes SpecialFolder.folderPath. The program's own file is then backed up. Only
	/// after that is every collection emptied, the defaults rebuilt and the program file
	/// overwritten with them.
	/// </summary>
	public static void ResetOptions(string options_file_path)
	{
		SaveToFile(options_file_path);
		SpecialFolder.folderPath = Path.GetDirectoryName(options_file_path);

		MakeOptionsFileBackup();

		// Simple options and colours get new dictionaries instead of being cleared, so a
		// dictionary a caller handed to SetSnippetColorCodings keeps its entries.
		data.simple_options = new Dictionary<string, string>();
		data.snippet_color_codings = new Dictionary<SnippetColorItem, string>();
		data.bypass_conversion_types.Clear();
		data.project_groups.Clear();
		data.dotnetframework_snippet_and_folder_assemblies.Clear();
		data.dotnetcore_project_sdks.Clear();
		data.dotnetframework_project_sdks.Clear();
		data.assumed_imported_namespaces.Clear();
		data.ignored_assemblies.Clear();
		ClearStringReplacements();
		ClearStackAllocationTypes();
		data.type_replacements.Clear();
		data.conversion_replacements.Clear();

		// InitializeGeneratorOptions appends, so it must run after the clears above. It also
		// reassigns the .NET Core snippet SDK name, which is not cleared here.
		InitializeGeneratorOptions();

		SaveToFile();
	}

	/// <summary>
	/// Copies the program's own file to a name with " - " and the current day of the week before
	/// the extension, overwriting any earlier copy. This keeps at most seven rotating daily
	/// backups; on a Monday, for example, the copy goes to "... - Monday.opt". Does nothing while
	/// the file does not exist.
	/// </summary>
	private static void MakeOptionsFileBackup()
	{
		MethodDebug.Trace("+ MakeOptionsFileBackup");

		if (File.Exists(optionsFilePath))
		{
			string backupFileName = optionsFilePath.Replace(optionsFileExtension, " - " + DateTime.Now.DayOfWeek.ToString() + optionsFileExtension);

			File.Copy(optionsFilePath, backupFileName, true);

			// Deletes older Bak-style files: " - Bak", " - Bak2" through " - Bak5", and " - Bak1
			// legacy.opt" through " - Bak5 legacy.opt". Errors while deleting are swallowed so the
			// import or reset carries on.
			try
			{
				for (int s = 1; s <= 5; ++s)
				{
					string fileName = optionsFilePath.Replace(App.ProductName.Replace('/', ' ') + optionsFileExtension, App.ProductName.Replace('/', ' ') + " - Bak" + (s == 1 ? "" : s.ToString()) + optionsFileExtension);
					if (File.Exists(fileName))
						File.Delete(fileName);

					fileName = optionsFilePath.Replace(App.ProductName.Replace('/', ' ') + optionsFileExtension, App.ProductName.Replace('/', ' ') + " - Bak" + s.ToString() + " legacy.opt");
					if (File.Exists(fileName))
						File.Delete(fileName);
				}
			}
			catch
			{
			}
		}

		MethodDebug.Trace("- MakeOptionsFileBackup");
	}

	[DebuggerHidden]
	public static string GetStr(string key, string default_value)
	{
		// A missing key returns default_value without storing it, so HasKey stays false until Set
		// is called.
		if (data.simple_options.TryGetValue(key, out string value))
			return value;

		// return a default until/unless the value has a value
		return default_value;
	}

	[DebuggerHidden]
	public static bool GetBool(string key, bool default_value)
	{
		// The default is passed through as "true" or "false". A stored value that
		// Convert.ToBoolean cannot read, anything other than true or false ignoring case and
		// surrounding white space, throws FormatException to the caller.
		return Convert.ToBoolean(GetStr(key, default_value ? "true" : "false"));
	}

	[DebuggerHidden]
	public static int GetInt(string key, int default_value)
	{
		// Int32.Parse throws on a stored value that is not a valid integer, such as "" or "12a".
		// The default is used only when the key is absent.
		return Int32.Parse(GetStr(key, default_value.ToString()));
	}

	[DebuggerHidden]
	public static T GetEnum<T>(string key, string default_value, Dictionary<string, T> dict) where T : struct
	{
		// Falls back to dict[default_value] both when the stored text is not a key of dict and on
		// any exception. So default_value must itself be a key of dict, or the fallback throws
		// KeyNotFoundException.
		try
		{
			string val = GetStr(key, default_value);
			if (dict.ContainsKey(val))
				return dict[val];

			return dict[default_value];
		}
		catch
		{
			return dict[default_value];
		}
	}

	[DebuggerHidden]
	public static void Set(string key, string new_value)
	{
		// Adds or overwrites. Every other Set overload ends up calling this string overload.
		if (data.simple_options.ContainsKey(key))
			data.simple_options[key] = new_value;
		else
			data.simple_options.Add(key, new_value);
	}

	[DebuggerHidden]
	public static void Set(string key, bool value)
	{
		Set(key, value ? "true" : "false");
	}

	[DebuggerHidden]
	public static void Set(string key, int value)
	{
		Set(key, value.ToString());
	}

	[DebuggerHidden]
	public static void Set<T>(string key, T value)
	{
		// Enum.IsDefined throws ArgumentException when T is not an enum. Values not declared in T,
		// such as combined flags, are quietly not stored; declared values are stored under their
		// ToString name.
		if (Enum.IsDefined(typeof(T), value))
			Set(key, value.ToString());
	}

	[DebuggerHidden]
	public static void Clear(string key)
	{
		// Removing a key that is not present does nothing.
		if (data.simple_options.ContainsKey(key))
			data.simple_options.Remove(key);
	}

	[DebuggerHidden]
	internal static bool HasKey(string key)
	{
		return data.simple_options.ContainsKey(key);
	}

	/// <summary>
	/// Writes keys in sorted order, each wrapped in a tag made by
	/// ComplexTagUtilities.MakeKeyASuitableXmlTag. LoadSimpleOptions uses the tag text itself as
	/// the key, so a key reloads under the same name only if that method returns it unchanged.
	/// </summary>
	private static string SimpleOptionsFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <simple_options>");

			List<string> key_list = [.. data.simple_options.Keys];
			key_list.Sort();

			foreach (string key in key_list)
			{
				string tag = ComplexTagUtilities.MakeKeyASuitableXmlTag(key);

				sb.Append("\r\n    <" + tag + ">" + data.simple_options[key] + "</" + tag + ">");
			}

			sb.Append("\r\n  </simple_options>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// Scans each '&lt;' between &lt;simple_options&gt; and its closing tag. The text up to the
	/// next '&gt;' is taken as a key, and the text up to the matching "&lt;/key&gt;" as its value.
	/// For example,
	/// "&lt;simple_options&gt;&lt;a&gt;1&lt;/a&gt;&lt;b&gt;&lt;/b&gt;&lt;/simple_options&gt;" gives
	/// a="1" and b="".
	/// </summary>
	private static void LoadSimpleOptions(string options_data)
	{
		// Always starts empty, so a file without this section leaves no simple options at all.
		data.simple_options = [];

		int iBeg = string_manager.FindStr(options_data, "<simple_options>");
		if (iBeg > -1)
		{
			// The closing tag is searched for without its '>' and only after the opening tag. The
			// loop stops once a '<' reaches that position.
			int iEnd = string_manager.FindStr(options_data, "</simple_options", iBeg);
			if (iEnd > -1)
			{
				int iRBr = iBeg;

				// iRBr is the current '<' and iLBr the '>' after it. The loop ends when no '<'
				// remains or the next one is at or past the section end.
				while ((iRBr = options_data.IndexOf('<', iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iLBr = options_data.IndexOf('>', iRBr);
					string key = options_data.Substring(iRBr + 1, iLBr - iRBr - 1).Trim();

					int iBegBr = string_manager.FindStr(options_data, ("</" + key + ">"), iLBr);
					// If no matching closing tag lies inside the section, this tag is skipped and
					// the scan goes on from the next '<' after it.
					if (iBegBr > -1 && iBegBr < iEnd)
					{
						string val;
						if (iBegBr == iLBr + 1)
							val = "";
						else
							val = options_data.Substring(iLBr + 1, iBegBr - iLBr - 1);

						// For repeated keys, the first value read is kept.
						if (!data.simple_options.ContainsKey(key))
							data.simple_options.Add(key, val);

						// Moves to the last key character of the closing tag, so the next IndexOf
						// finds the '<' after "</key>". For key "a" with iBegBr at 10, iRBr
						// becomes 11 and the next search starts at 12, the 'a' of "</a>".
						iRBr = iBegBr + key.Length;
					}
				}
			}
		}
	}

	/// <summary>
	/// Stores the caller's dictionary itself, so later changes the caller makes to it are saved
	/// too.
	/// </summary>
	public static void SetSnippetColorCodings(Dictionary<SnippetColorItem, string> color_codings)
	{
		data.snippet_color_codings = color_codings;
	}

	/// <summary>
	/// Same scan as LoadSimpleOptions, except that tags whose name does not parse as a
	/// SnippetColorItem are skipped, and closing tags fail that parse as well.
	/// </summary>
	private static void LoadSnippetColorCodings(string options_data)
	{
		data.snippet_color_codings = [];

		int iBeg = string_manager.FindStr(options_data, "<snippet_color_codings>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</snippet_color_codings", iBeg);
			if (iEnd > -1)
			{
				int iRBr = iBeg;

				while ((iRBr = options_data.IndexOf('<', iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iLBr = options_data.IndexOf('>', iRBr);
					string key = options_data.Substring(iRBr + 1, iLBr - iRBr - 1).Trim();

					if (Enum.TryParse(key, out SnippetColorItem item))
					{
						int iBegBr = string_manager.FindStr(options_data, ("</" + key + ">"), iLBr);
						if (iBegBr > -1 && iBegBr < iEnd)
						{
							string val;
							if (iBegBr == iLBr + 1)
								val = "";
							else
								val = options_data.Substring(iLBr + 1, iBegBr - iLBr - 1);

							// Values are colour names as stored by SetSnippetColorItem or
							// UneditSnippetColorItem. The first occurrence of an item is kept.
							if (!data.snippet_color_codings.ContainsKey(item))
								data.snippet_color_codings.Add(item, val);

							iRBr = iBegBr + key.Length;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes only the items present in the dictionary, each under its enum name. Items never set
	/// fall back to GetColor when read.
	/// </summary>
	private static string SnippetColorCodingsFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <snippet_color_codings>");

			List<SnippetColorItem> values = [.. data.snippet_color_codings.Keys];

			foreach (SnippetColorItem key in values)
			{
				string tag = key.ToString();

				sb.Append("\r\n    <" + tag + ">" + data.snippet_color_codings[key] + "</" + tag + ">");
			}

			sb.Append("\r\n  </snippet_color_codings>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// Built-in default colour for each item. Any item not listed in the switch gets Color.Empty.
	/// </summary>
	public static Color GetColor(SnippetColorItem sci)
	{
		switch (sci)
		{
			case SnippetColorItem.KeywordItems:
				return Color.Blue;
			case SnippetColorItem.TypeItems:
				return Color.Teal;
			case SnippetColorItem.CommentItems:
				return Color.Green;
			case SnippetColorItem.PreprocessorTermItems:
				return Color.Gray;
			case SnippetColorItem.StringLiteralItems:
				return Color.DarkRed;
			case SnippetColorItem.IncludeFilesOrModuleNames:
				return Color.DarkRed;
		}

		return Color.Empty;
	}

	/// <summary>
	/// Restores the default colour name only for items already present. Absent items already read
	/// their default through GetSnippetColorItem.
	/// </summary>
	public static void UneditSnippetColorItem(SnippetColorItem sci)
	{
		if (data.snippet_color_codings.ContainsKey(sci))
			data.snippet_color_codings[sci] = GetColor(sci).Name;
	}

	/// <summary>
	/// Stored names are turned back into colours with Color.FromName. Items without an entry get
	/// the GetColor default.
	/// </summary>
	public static Color GetSnippetColorItem(SnippetColorItem sci)
	{
		if (data.snippet_color_codings.ContainsKey(sci))
			return Color.FromName(data.snippet_color_codings[sci]);
		else
			return GetColor(sci);
	}

	/// <summary>
	/// Stores color.Name, adding an entry if the item has none yet.
	/// </summary>
	public static void SetSnippetColorItem(SnippetColorItem sci, Color color)
	{
		if (data.snippet_color_codings.ContainsKey(sci))
			data.snippet_color_codings[sci] = color.Name;
		else
			data.snippet_color_codings.Add(sci, color.Name);
	}

	/// <summary>
	/// Replaces the list only when both section tags are found; otherwise the current replacements
	/// stay. Each &lt;replacement&gt; block is read with GetTagValue limited to that block, and a
	/// flag is true only when its text is exactly "true".
	/// </summary>
	private static void LoadStringReplacements(string options_data)
	{
		int iBeg = string_manager.FindStr(options_data, "<string_replacements>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</string_replacements", iBeg);
			if (iEnd > -1)
			{
				ClearStringReplacements();

				int iRBr = iBeg;

				// Each search starts one character after the previous block's closing tag, and the
				// loop stops at the first block that begins at or after the section end.
				while ((iRBr = string_manager.FindStr(options_data, "<replacement>", iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iBegBr = string_manager.FindStr(options_data, "</replacement>", iRBr);
					// A block with no closing tag ends reading of the section, keeping the blocks
					// already added.
					if (iBegBr == -1)
						break;

					string find = ComplexTagUtilities.GetTagValue(options_data, "find", iRBr, iBegBr);
					string replace = ComplexTagUtilities.GetTagValue(options_data, "replace", iRBr, iBegBr);
					bool active = ComplexTagUtilities.GetTagValue(options_data, "active", iRBr, iBegBr) == "true";
					bool regex = ComplexTagUtilities.GetTagValue(options_data, "regex", iRBr, iBegBr) == "true";
					bool match_case = ComplexTagUtilities.GetTagValue(options_data, "match_case", iRBr, iBegBr) == "true";
					bool match_strings = ComplexTagUtilities.GetTagValue(options_data, "match_in_string_literals", iRBr, iBegBr) == "true";
					bool match_comments = ComplexTagUtilities.GetTagValue(options_data, "match_in_comments", iRBr, iBegBr) == "true";
					bool match_whole_word = ComplexTagUtilities.GetTagValue(options_data, "match_whole_word", iRBr, iBegBr) == "true";
					bool post_conversion = ComplexTagUtilities.GetTagValue(options_data, "post_conversion", iRBr, iBegBr) == "true";

					// The constructor's argument order differs from the tag order in the file:
					// post_conversion is the fourth argument and regex is the last.
					AddToStringReplacements(new StringReplacement(find, replace, active, post_conversion, match_case, match_whole_word, match_comments, match_strings, regex));

					iRBr = iBegBr;
				}
			}
		}
	}

	/// <summary>
	/// Blocks are separated by a blank line through the is_first check. The tag names match those
	/// LoadStringReplacements reads.
	/// </summary>
	private static string StringReplacementsFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <string_replacements>");

			bool is_first = true;

			foreach (StringReplacement sr in data.string_replacements)
			{
				if (!is_first)
					sb.Append("\r\n");
				else
					is_first = false;

				sb.Append("\r\n    <replacement>");
				sb.Append("\r\n      <find>" + sr.inputText + "</find>");
				sb.Append("\r\n      <replace>" + sr.outputText + "</replace>");
				sb.Append("\r\n      <active>" + (sr.is_active ? "true" : "false") + "</active>");
				sb.Append("\r\n      <regex>" + (sr.is_regex ? "true" : "false") + "</regex>");
				sb.Append("\r\n      <match_case>" + (sr.case_sensitive ? "true" : "false") + "</match_case>");
				sb.Append("\r\n      <match_in_string_literals>" + (sr.match_strings ? "true" : "false") + "</match_in_string_literals>");
				sb.Append("\r\n      <match_in_comments>" + (sr.match_comments ? "true" : "false") + "</match_in_comments>");
				sb.Append("\r\n      <match_whole_word>" + (sr.match_whole_word ? "true" : "false") + "</match_whole_word>");
				sb.Append("\r\n      <post_conversion>" + (sr.is_post_conversion ? "true" : "false") + "</post_conversion>");
				sb.Append("\r\n    </replacement>");
			}

			sb.Append("\r\n  </string_replacements>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// Read-only view of the live list, so it reflects later Clear and Add calls.
	/// </summary>
	public static IReadOnlyList<StringReplacement> stringReplacements { get { return data.string_replacements; } }

	public static void ClearStringReplacements()
	{
		data.string_replacements.Clear();
	}

	public static void AddToStringReplacements(StringReplacement sr)
	{
		data.string_replacements.Add(sr);
	}

	/// <summary>
	/// Same block walk as LoadStringReplacements, over &lt;type&gt; blocks between the section
	/// tags. The section bounds matter because bypass_conversion_types and type_replacements use
	/// the same &lt;type&gt; tag.
	/// </summary>
	private static void LoadStackAllocationTypes(string options_data)
	{
		int iBeg = string_manager.FindStr(options_data, "<stack_allocation_types>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</stack_allocation_types", iBeg);
			if (iEnd > -1)
			{
				ClearStackAllocationTypes();

				int iRBr = iBeg;

				while ((iRBr = string_manager.FindStr(options_data, "<type>", iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iBegBr = string_manager.FindStr(options_data, "</type>", iRBr);
					if (iBegBr == -1)
						break;

					string type = ComplexTagUtilities.GetTagValue(options_data, "fully_qualified_type", iRBr, iBegBr);
					bool value_parameters_are_const = ComplexTagUtilities.GetTagValue(options_data, "value_parameters_are_const", iRBr, iBegBr) == "true";
					bool parameters_are_always_reference = ComplexTagUtilities.GetTagValue(options_data, "parameters_are_always_reference", iRBr, iBegBr) == "true";
					bool variables_are_reference_if_possible = ComplexTagUtilities.GetTagValue(options_data, "variables_are_reference_if_possible", iRBr, iBegBr) == "true";

					// Arguments go in the order const flag, always-reference flag, then
					// reference-if-possible flag, which is not the order the tags are written in.
					AddToStackAllocationTypes(type, value_parameters_are_const, parameters_are_always_reference, variables_are_reference_if_possible);

					iRBr = iBegBr;
				}
			}
		}
	}

	private static string StackAllocationTypesFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <stack_allocation_types>");

			bool is_first = true;

			foreach (StackAllocationType sat in data.stack_allocation_types)
			{
				if (!is_first)
					sb.Append("\r\n");
				else
					is_first = false;

				sb.Append("\r\n    <type>");
				sb.Append("\r\n      <fully_qualified_type>" + sat.fully_qualified_type + "</fully_qualified_type>");
				sb.Append("\r\n      <variables_are_reference_if_possible>" + (sat.variables_are_reference_if_possible ? "true" : "false") + "</variables_are_reference_if_possible>");
				sb.Append("\r\n      <parameters_are_always_reference>" + (sat.parameters_are_always_reference ? "true" : "false") + "</parameters_are_always_reference>");
				sb.Append("\r\n      <value_parameters_are_const>" + (sat.value_parameters_are_const ? "true" : "false") + "</value_parameters_are_const>");
				sb.Append("\r\n    </type>");
			}

			sb.Append("\r\n  </stack_allocation_types>");

			return sb.ToString();
		}
	}

	public static void ClearStackAllocationTypes()
	{
		data.stack_allocation_types.Clear();
	}

	/// <summary>
	/// Read-only view of the live list kept in Data.
	/// </summary>
	public static IReadOnlyList<StackAllocationType> stackAllocationTypes { get { return data.stack_allocation_types; } }

	public static void AddToStackAllocationTypes(string type, bool value_parameters_are_const, bool parameters_are_always_reference, bool variables_are_reference_if_possible)
	{
		data.stack_allocation_types.Add(new StackAllocationType(type, value_parameters_are_const, parameters_are_always_reference, variables_are_reference_if_possible));
	}

	/// <summary>
	/// Clears both the type map and the member conversion rules, then reads each &lt;type&gt;
	/// block's original and replacement names together with its nested &lt;member&gt; blocks.
	/// </summary>
	private static void LoadTypeReplacements(string options_data)
	{
		int iBeg = string_manager.FindStr(options_data, "<type_replacements>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</type_replacements", iBeg);
			if (iEnd > -1)
			{
				data.type_replacements.Clear();
				data.conversion_replacements.Clear();

				// process each type
				int iRBr = iBeg;

				while ((iRBr = string_manager.FindStr(options_data, "<type>", iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iBegBr = string_manager.FindStr(options_data, "</type>", iRBr);
					if (iBegBr == -1)
						break;

					string original_type = ComplexTagUtilities.GetTagValue(options_data, "original_type", iRBr, iBegBr);
					string replacement_type = ComplexTagUtilities.GetTagValue(options_data, "replacement_type", iRBr, iBegBr);
					// Both names are passed by reference, so
					// CSharpConversionUtilities.CheckForUnmanagedDesignation may rewrite them
					// before they become the key and value stored below.
					CSharpConversionUtilities.CheckForUnmanagedDesignation(ref original_type, ref replacement_type);

					// A repeated original type ends reading of the whole section. Types and
					// members read before it are kept.
					if (data.type_replacements.ContainsKey(original_type))
						break;
					else
						data.type_replacements.Add(original_type, replacement_type);

					// process each member of this type
					int iRBr2 = iRBr;

					// The member search stops at this type's closing tag, so members of later
					// types are not attached here.
					while ((iRBr2 = string_manager.FindStr(options_data, "<member>", iRBr2 + 1)) > -1 && iRBr2 < iBegBr)
					{
						int iBegBr2 = string_manager.FindStr(options_data, "</member>", iRBr2);
						if (iBegBr2 == -1)
							break;

						// get data from the option file
						string original_name = ComplexTagUtilities.GetTagValue(options_data, "original_name", iRBr2, iBegBr2);
						bool original_instance = ComplexTagUtilities.GetTagValue(options_data, "original_instance", iRBr2, iBegBr2) == "true";
						bool original_method = ComplexTagUtilities.GetTagValue(options_data, "original_method", iRBr2, iBegBr2) == "true";
						bool original_constructor = ComplexTagUtilities.GetTagValue(options_data, "original_constructor", iRBr2, iBegBr2) == "true";
						// Numeric fields go through NumberUtilities.ToInt on the tag text.
						int original_argument_count = NumberUtilities.ToInt(ComplexTagUtilities.GetTagValue(options_data, "original_argument_count", iRBr2, iBegBr2));
						bool include_commented_original_statement = ComplexTagUtilities.GetTagValue(options_data, "include_commented_original_statement", iRBr2, iBegBr2) == "true";
						int argument_becoming_instance = NumberUtilities.ToInt(ComplexTagUtilities.GetTagValue(options_data, "argument_becoming_instance", iRBr2, iBegBr2));
						string replacement_name = ComplexTagUtilities.GetTagValue(options_data, "replacement_name", iRBr2, iBegBr2);
						bool replacement_instance = ComplexTagUtilities.GetTagValue(options_data, "replacement_instance", iRBr2, iBegBr2) == "true";
						bool replacement_method = ComplexTagUtilities.GetTagValue(options_data, "replacement_method", iRBr2, iBegBr2) == "true";
						bool replacement_constructor = ComplexTagUtilities.GetTagValue(options_data, "replacement_constructor", iRBr2, iBegBr2) == "true";
						string replacement_class = ComplexTagUtilities.GetTagValue(options_data, "replacement_class", iRBr2, iBegBr2);
						string replacement_argument_list = ComplexTagUtilities.GetTagValue(options_data, "replacement_argument_list", iRBr2, iBegBr2);

						// store the data
						if (!data.conversion_replacements.ContainsKey(original_type))
							data.conversion_replacements.Add(original_type, []);

						// A type's list is created with its first member, so a type with no
						// members gets no conversion_replacements entry.
						data.conversion_replacements[original_type].Add(new TypeConversionReplacement(original_name, original_instance, original_method, original_constructor, original_argument_count, 
							replacement_name, replacement_instance, replacement_method, replacement_constructor, replacement_class, argument_becoming_instance,
							include_commented_original_statement, replacement_argument_list));

						// Continues after this member's closing tag. The outer loop likewise
						// resumes from the type's closing tag through iRBr = iBegBr.
						iRBr2 = iBegBr2;
					}

					iRBr = iBegBr;
				}
			}
		}
	}

	/// <summary>
	/// Takes the types from CSharpConversionUtilities.unmanagedMarkerKeys and their replacements
	/// from GetUnmanagedMarkerValue. Each type's members come from conversionReplacements, and an
	/// empty &lt;members&gt; element is written when there are none. Conversion entries keyed by
	/// types missing from that key list are not written.
	/// </summary>
	private static string TypeReplacementsFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <type_replacements>");

			bool is_first = true;

			foreach (string type in CSharpConversionUtilities.unmanagedMarkerKeys)
			{
				if (is_first)
					is_first = false;
				else
					sb.Append("\r\n");

				sb.Append("\r\n    <type>");
				sb.Append("\r\n      <original_type>" + type + "</original_type>");
				sb.Append("\r\n      <replacement_type>" + CSharpConversionUtilities.GetUnmanagedMarkerValue(type) + "</replacement_type>");

				sb.Append("\r\n      <members>");

				IReadOnlyDictionary<string, List<TypeConversionReplacement>> dict = conversionReplacements;
				if (dict.ContainsKey(type))
				{
					bool is_first2 = true;

					foreach (TypeConversionReplacement tcr in dict[type])
					{
						if (is_first2)
							is_first2 = false;
						else
							sb.Append("\r\n");

						sb.Append("\r\n        <member>");
						sb.Append("\r\n          <original_name>" + tcr.original_name + "</original_name>");
						sb.Append("\r\n          <original_instance>" + (tcr.original_instance ? "true" : "false") + "</original_instance>");
						sb.Append("\r\n          <original_method>" + (tcr.original_method ? "true" : "false") + "</original_method>");
						sb.Append("\r\n          <original_constructor>" + (tcr.original_constructor ? "true" : "false") + "</original_constructor>");
						sb.Append("\r\n          <original_argument_count>" + tcr.original_argument_count.ToString() + "</original_argument_count>");
						sb.Append("\r\n          <include_commented_original_statement>" + (tcr.include_commented_original_statement ? "true" : "false") + "</include_commented_original_statement>");
						sb.Append("\r\n          <argument_becoming_instance>" + tcr.argument_becoming_instance.ToString() + "</argument_becoming_instance>");
						sb.Append("\r\n          <replacement_name>" + tcr.replacement_name + "</replacement_name>");
						sb.Append("\r\n          <replacement_instance>" + (tcr.replacement_instance ? "true" : "false") + "</replacement_instance>");
						sb.Append("\r\n          <replacement_method>" + (tcr.replacement_method ? "true" : "false") + "</replacement_method>");
						sb.Append("\r\n          <replacement_constructor>" + (tcr.replacement_constructor ? "true" : "false") + "</replacement_constructor>");
						sb.Append("\r\n          <replacement_class>" + tcr.replacement_class + "</replacement_class>");
						sb.Append("\r\n          <replacement_argument_list>" + tcr.replacement_argument_list + "</replacement_argument_list>");
						sb.Append("\r\n        </member>");
					}
				}

				sb.Append("\r\n      </members>");

				sb.Append("\r\n    </type>");
			}

			sb.Append("\r\n  </type_replacements>");

			return sb.ToString();
		}
	}

	public static IReadOnlyDictionary<string, List<TypeConversionReplacement>> conversionReplacements
	{
		get { return data.conversion_replacements; }
	}

	/// <summary>
	/// Returns a new dictionary with new lists holding each item's minimal_version, so callers can
	/// edit the lists without changing the stored rules.
	/// </summary>
	public static Dictionary<string, List<TypeConversionReplacement>> conversionReplacementsNewStructure
	{
		get
		{
			Dictionary<string, List<TypeConversionReplacement>> dict = [];

			foreach (string str in data.conversion_replacements.Keys)
			{
				dict.Add(str, []);
				foreach (TypeConversionReplacement item in data.conversion_replacements[str])
				{
					dict[str].Add(item.minimal_version);
				}
			}

			return dict;
		}
	}

	/// <summary>
	/// Stores the caller's dictionary itself, so later edits to it show up in
	/// conversionReplacements and in saved files.
	/// </summary>
	public static void setConversionReplacements(Dictionary<string, List<TypeConversionReplacement>> value)
	{
		data.conversion_replacements = value;
	}

	/// <summary>
	/// Read-only view of data.type_replacements, the map from original type to replacement type.
	/// </summary>
	public static IReadOnlyDictionary<string, string> unmanagedMarkers
	{
		get
		{
			return data.type_replacements;
		}
	}

	/// <summary>
	/// Key-by-key copy of the type map that callers can change without affecting the stored map.
	/// </summary>
	public static Dictionary<string, string> unmanagedMarkersNewStructure
	{
		get
		{
			Dictionary<string, string> dict = [];

			foreach (string str in data.type_replacements.Keys)
			{
				dict.Add(str, data.type_replacements[str]);
			}

			return dict;
		}
	}

	public static void SetUnmanagedMarkers(Dictionary<string, string> value)
	{
		// Stores the caller's dictionary itself as the live type map.
		data.type_replacements = value;
	}

	/// <summary>
	/// Each group becomes a &lt;group&gt; element holding its name and its &lt;project_item&gt;
	/// children, in dictionary enumeration order.
	/// </summary>
	private static string ProjectGroupsFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <project_groups>");

			bool is_first = true;

			foreach (string key in data.project_groups.Keys)
			{
				if (!is_first)
					sb.Append("\r\n");
				else
					is_first = false;

				sb.Append("\r\n    <group>");
				sb.Append("\r\n      <group_name>" + key + "</group_name>");
				sb.Append("\r\n      <project_items>");

				bool is_first_item = true;

				foreach (ProjectGroupItem item in data.project_groups[key])
				{
					if (!is_first_item)
						sb.Append("\r\n");
					else
						is_first_item = false;

					sb.Append("\r\n        <project_item>");
					sb.Append("\r\n          <source_project>" + item.source_project + "</source_project>");
					sb.Append("\r\n          <target_folder>" + item.target_folder + "</target_folder>");
					sb.Append("\r\n        </project_item>");
				}

				sb.Append("\r\n      </project_items>");
				sb.Append("\r\n    </group>");
			}

			sb.Append("\r\n  </project_groups>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// Groups and their items are walked the same way as type replacements. A repeated group name
	/// makes Dictionary.Add throw; ImportFromFile catches this and returns false, leaving later
	/// sections unread.
	/// </summary>
	private static void LoadProjectGroups(string options_data)
	{
		int iBeg = string_manager.FindStr(options_data, "<project_groups>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</project_groups", iBeg);
			if (iEnd > -1)
			{
				data.project_groups.Clear();

				int iRBr = iBeg;

				while ((iRBr = string_manager.FindStr(options_data, "<group>", iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iBegBr = string_manager.FindStr(options_data, "</group>", iRBr);
					if (iBegBr == -1)
						break;

					string group_name = ComplexTagUtilities.GetTagValue(options_data, "group_name", iRBr, iBegBr);

					data.project_groups.Add(group_name, new List<ProjectGroupItem>());

					// process each project item of this group
					int iRBr2 = iRBr;

					// The item search stops at this group's closing tag.
					while ((iRBr2 = string_manager.FindStr(options_data, "<project_item>", iRBr2 + 1)) > -1 && iRBr2 < iBegBr)
					{
						int iBegBr2 = string_manager.FindStr(options_data, "</project_item>", iRBr2);
						if (iBegBr2 == -1)
							break;

						string source_project = ComplexTagUtilities.GetTagValue(options_data, "source_project", iRBr2, iBegBr2);
						string target_folder = ComplexTagUtilities.GetTagValue(options_data, "target_folder", iRBr2, iBegBr2);

						data.project_groups[group_name].Add(new ProjectGroupItem(source_project, target_folder));

						iRBr2 = iBegBr2;
					}

					iRBr = iBegBr;
				}
			}
		}
	}

	/// <summary>
	/// True for the C++ or C# version when it is not the Windows version. It controls both loading
	/// and saving of project groups.
	/// </summary>
	private static bool IsClangSharpIncludedBuild
	{
		get { return (App.IsCPlusPlusPlusVersion || App.IsCSharpVersion) && !App.IsWindowsVersion; }
	}

	/// <summary>
	/// Returns the group's live list, or null when no such group exists.
	/// </summary>
	public static IReadOnlyList<ProjectGroupItem> GetProjectGroupItems(string group_name)
	{
		if (data.project_groups.ContainsKey(group_name))
			return data.project_groups[group_name];

		return null;
	}

	/// <summary>
	/// Sorted copy of the group names; editing it does not change the groups.
	/// </summary>
	public static IReadOnlyList<string> projectGroups
	{
		get
		{
			List<string> group_list = [];

			foreach (string str in data.project_groups.Keys)
				group_list.Add(str);

			if (group_list.Count > 0)
				group_list.Sort();

			return group_list;
		}
	}

	/// <summary>
	/// Live, unsorted key collection of the groups. Adding or removing a group while enumerating it
	/// throws InvalidOperationException.
	/// </summary>
	public static Dictionary<string, List<ProjectGroupItem>>.KeyCollection projectGroupNames
	{
		get
		{
			return data.project_groups.Keys;
		}
	}

	/// <summary>
	/// Does nothing if the old name is missing or the new name is already taken. Otherwise the same
	/// item list moves under the new name.
	/// </summary>
	public static void ChangeProjectGroupName(string existing_group_name, string new_group_name)
	{
		if (data.project_groups.ContainsKey(existing_group_name) && !data.project_groups.ContainsKey(new_group_name))
		{
			List<ProjectGroupItem> project_items = data.project_groups[existing_group_name];

			data.project_groups.Remove(existing_group_name);
			data.project_groups.Add(new_group_name, project_items);
		}
	}

	public static void DeleteProjectGroup(string group_name)
	{
		if (data.project_groups.ContainsKey(group_name))
			data.project_groups.Remove(group_name);
	}

	public static bool ContainsProjectGroup(string group_name)
	{
		return data.project_groups.ContainsKey(group_name);
	}

	public static bool ProjectGroupHasItems(string group_name)
	{
		// False for a missing group, a null list or an empty list.
		return data.project_groups.TryGetValue(group_name, out List<ProjectGroupItem> items) && items != null && items.Count > 0;
	}

	/// <summary>
	/// Removes only the first item with this source project. Returning right after Remove ends the
	/// foreach before it steps over the changed list, which would otherwise throw.
	/// </summary>
	public static void RemoveProjectGroupItem(string group_name, string source_project)
	{
		if (data.project_groups.ContainsKey(group_name))
		{
			foreach (ProjectGroupItem item in data.project_groups[group_name])
			{
				if (item.source_project == source_project)
				{
					data.project_groups[group_name].Remove(item);
					return;
				}
			}
		}
	}

	public static bool ContainsProjectGroupItem(string group_name, string source_project)
	{
		if (data.project_groups.ContainsKey(group_name))
		{
			foreach (ProjectGroupItem item in data.project_groups[group_name])
			{
				if (item.source_project == source_project)
					return true;
			}
		}

		return false;
	}

	public static void AddProjectGroup(string group_name)
	{
		if (!data.project_groups.ContainsKey(group_name))
			data.project_groups.Add(group_name, new List<ProjectGroupItem>());
	}

	/// <summary>
	/// Creates the group when needed and ignores a source project already in it, so the first
	/// target folder given for a project is the one kept.
	/// </summary>
	public static void AddProjectGroupItem(string group_name, string source_project, string target_folder)
	{
		if (!data.project_groups.ContainsKey(group_name))
			data.project_groups.Add(group_name, new List<ProjectGroupItem>());

		foreach (ProjectGroupItem item in data.project_groups[group_name])
		{
			if (item.source_project == source_project)
				return;
		}

		data.project_groups[group_name].Add(new ProjectGroupItem(source_project, target_folder));
	}

	private static string BypassConversionTypesFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <bypass_conversion_types>");

			foreach (string str in data.bypass_conversion_types)
			{
				sb.Append("\r\n    <type>" + str + "</type>");
			}

			sb.Append("\r\n  </bypass_conversion_types>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// Each &lt;type&gt; child's text becomes one bypass type. The list is replaced only when the
	/// section is present.
	/// </summary>
	private static void LoadBypassConversionTypes(string options_data)
	{
		int iBeg = string_manager.FindStr(options_data, "<bypass_conversion_types>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</bypass_conversion_types", iBeg);
			if (iEnd > -1)
			{
				data.bypass_conversion_types.Clear();

				int iRBr = iBeg;

				while ((iRBr = string_manager.FindStr(options_data, "<type>", iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iBegBr = string_manager.FindStr(options_data, "</type>", iRBr);
					if (iBegBr == -1)
						break;

					// GetTagValue is limited to the span from iRBr to iBegBr, which covers this
					// one <type> element.
					string type = ComplexTagUtilities.GetTagValue(options_data, "type", iRBr, iBegBr);

					data.bypass_conversion_types.Add(type);

					iRBr = iBegBr;
				}
			}
		}
	}

	public static IReadOnlyList<string> bypassConversionTypes
	{
		get { return data.bypass_conversion_types; }
	}

	public static void setBypassConversionTypes(List<string> conversion_types)
	{
		// Stores the caller's list itself as the live bypass list.
		data.bypass_conversion_types = conversion_types;
	}

	private static string AssumedImportedNamespacesFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <assumed_imported_namespaces>");

			foreach (string str in data.assumed_imported_namespaces)
			{
				sb.Append("\r\n    <namespace>" + str + "</namespace>");
			}

			sb.Append("\r\n  </assumed_imported_namespaces>");

			return sb.ToString();
		}
	}

	private static void LoadAssumedImportedNamespaces(string options_data)
	{
		int iBeg = string_manager.FindStr(options_data, "<assumed_imported_namespaces>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</assumed_imported_namespaces", iBeg);
			if (iEnd > -1)
			{
				data.assumed_imported_namespaces.Clear();

				int iRBr = iBeg;

				while ((iRBr = string_manager.FindStr(options_data, "<namespace>", iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iBegBr = string_manager.FindStr(options_data, "</namespace>", iRBr);
					if (iBegBr == -1)
						break;

					string namespace_ = ComplexTagUtilities.GetTagValue(options_data, "namespace", iRBr, iBegBr);

					data.assumed_imported_namespaces.Add(namespace_);

					iRBr = iBegBr;
				}
			}
		}
	}

	/// <summary>
	/// Read-only view of the live namespace list.
	/// </summary>
	public static IReadOnlyList<string> assumedImportedNamespaces
	{
		get { return data.assumed_imported_namespaces; }
	}

	/// <summary>
	/// In the C# version a match is decided by StringUtilities.EndsWithIgnoreCase of type_name
	/// against each listed namespace. Otherwise the name must equal a listed namespace exactly,
	/// case included: "System.IO" matches but "system.io" does not.
	/// </summary>
	public static bool IsAnAssumedImportedNamespace(string type_name)
	{
		foreach (string namespace_name in data.assumed_imported_namespaces)
		{
			if (App.IsCSharpVersion)
			{
				if (StringUtilities.EndsWithIgnoreCase(type_name, namespace_name))
					return true;
			}
			else
			{
				if (type_name == namespace_name)
					return true;
			}
		}

		return false;
	}

	public static void setAssumedImportedNamespaces(List<string> namespaces)
	{
		data.assumed_imported_namespaces = namespaces;
	}

	private static string IgnoredAssembliesFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <ignored_assemblies>");

			foreach (string str in data.ignored_assemblies)
			{
				sb.Append("\r\n    <assembly>" + str + "</assembly>");
			}

			sb.Append("\r\n  </ignored_assemblies>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// First moves over a legacy value. The parts that DorbevoSplit returns for the LegacyOptions
	/// "ignored_assemblies" value and ':' are trimmed, non-empty ones are appended, and the legacy
	/// key is cleared.
	/// </summary>
	private static void LoadIgnoredAssemblies(string options_data)
	{
		string tmp_load = LegacyOptions.GetStr("ignored_assemblies", "");
		if (tmp_load.Length > 0)
		{
			foreach (string str in StringUtilities.DorbevoSplit(tmp_load, ':', false))
			{
				if (str.Trim().Length > 0)
					data.ignored_assemblies.Add(str.Trim());
			}

			LegacyOptions.Clear("ignored_assemblies");
		}

		int iBeg = string_manager.FindStr(options_data, "<ignored_assemblies>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</ignored_assemblies", iBeg);
			if (iEnd > -1)
			{
				// When the section exists, the list is cleared, including any entries just added
				// from the legacy value, and refilled from its <assembly> children.
				data.ignored_assemblies.Clear();

				int iRBr = iBeg;

				while ((iRBr = string_manager.FindStr(options_data, "<assembly>", iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iBegBr = string_manager.FindStr(options_data, "</assembly>", iRBr);
					if (iBegBr == -1)
						break;

					string ignored_assembly_name = ComplexTagUtilities.GetTagValue(options_data, "assembly", iRBr, iBegBr);

					data.ignored_assemblies.Add(ignored_assembly_name);

					iRBr = iBegBr;
				}
			}
		}
	}

	public static IReadOnlyList<string> ignoredAssemblies
	{
		get { return data.ignored_assemblies; }
	}

	public static void setIgnoredAssemblies(List<string> ignored_assemblies)
	{
		data.ignored_assemblies = ignored_assemblies;
	}

	public static void AddToIgnoredAssemblies(string assembly_name)
	{
		// Appends without checking for duplicates.
		data.ignored_assemblies.Add(assembly_name);
	}

	public static bool ContainsIgnoredAssembly(string assembly_name)
	{
		// Exact, case-sensitive match through List.Contains.
		return data.ignored_assemblies.Contains(assembly_name);
	}

	private static string DotNetCoreSnippetAndFolderOptionsFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <dotnetcore_snippet_and_folder_assemblies>");
			sb.Append("\r\n    <sdk_name>" + data.dotnetcore_snippet_and_folder_assemblies_sdk_name + "</sdk_name>");
			sb.Append("\r\n  </dotnetcore_snippet_and_folder_assemblies>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// Reads the single &lt;sdk_name&gt; inside the section. An absent section keeps the current
	/// name, and an empty result falls back to "Microsoft.NET.Sdk".
	/// </summary>
	private static void LoadDotNetCoreSnippetAndFolderOptions(string options_data)
	{
		int iBeg = string_manager.FindStr(options_data, "<dotnetcore_snippet_and_folder_assemblies>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</dotnetcore_snippet_and_folder_assemblies", iBeg);
			if (iEnd > -1)
			{
				data.dotnetcore_snippet_and_folder_assemblies_sdk_name = ComplexTagUtilities.GetTagValue(options_data, "sdk_name", iBeg, iEnd);
			}
		}

		if (data.dotnetcore_snippet_and_folder_assemblies_sdk_name.Length == 0)
			data.dotnetcore_snippet_and_folder_assemblies_sdk_name = "Microsoft.NET.Sdk";
	}

	/// <summary>
	/// Looks up the selected snippet SDK name in dotnetcore_project_sdks and returns null when no
	/// entry has that name.
	/// </summary>
	public static SDKandAssemblies SelectedSDKAndAssemblies
	{
		get
		{
			if (data.dotnetcore_project_sdks.ContainsKey(data.dotnetcore_snippet_and_folder_assemblies_sdk_name))
				return data.dotnetcore_project_sdks[data.dotnetcore_snippet_and_folder_assemblies_sdk_name];

			return null;
		}
	}

	public static void SetSelectedSDKName(string name)
	{
		data.dotnetcore_snippet_and_folder_assemblies_sdk_name = name;
	}

	private static string DotNetFrameworkSnippetAndFolderOptionsFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <dotnetframework_snippet_and_folder_assemblies>");
			foreach (string str in data.dotnetframework_snippet_and_folder_assemblies)
			{
				sb.Append("\r\n    <assembly_name>" + str + "</assembly_name>");
			}
			sb.Append("\r\n  </dotnetframework_snippet_and_folder_assemblies>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// Replaces the list when the section is present. If the list is empty afterwards, for either
	/// reason, it is refilled from ProcessUtilities.framework_assembly_list.
	/// </summary>
	private static void LoadDotNetFrameworkSnippetAndFolderOptions(string options_data)
	{
		int iBeg = string_manager.FindStr(options_data, "<dotnetframework_snippet_and_folder_assemblies>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</dotnetframework_snippet_and_folder_assemblies", iBeg);
			if (iEnd > -1)
			{
				data.dotnetframework_snippet_and_folder_assemblies.Clear();

				int iRBr = iBeg;

				while ((iRBr = string_manager.FindStr(options_data, "<assembly_name>", iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iBegBr = string_manager.FindStr(options_data, "</assembly_name>", iRBr);
					if (iBegBr == -1)
						break;

					string value = ComplexTagUtilities.GetTagValue(options_data, "assembly_name", iRBr, iBegBr);

					data.dotnetframework_snippet_and_folder_assemblies.Add(value);

					iRBr = iBegBr;
				}
			}
		}

		if (data.dotnetframework_snippet_and_folder_assemblies.Count == 0)
		{
			foreach (string str in ProcessUtilities.framework_assembly_list)
				data.dotnetframework_snippet_and_folder_assemblies.Add(str);
		}
	}

	public static IReadOnlyList<string> dotnetframeworkSnippetAndFolderAssemblies
	{
		get { return data.dotnetframework_snippet_and_folder_assemblies; }
	}

	public static void setDotNetFrameworkSnippetAndFolderAssemblies(List<string> assembly_paths)
	{
		// Stores the caller's list itself as the live framework snippet list.
		data.dotnetframework_snippet_and_folder_assemblies = assembly_paths;
	}

	/// <summary>
	/// Writes one &lt;sdk&gt; per entry, with its name, its folder and a &lt;path&gt; for each
	/// assembly; LoadDotNetCoreProjectSDKsConvertedOptions reads the same layout.
	/// </summary>
	private static string DotNetCoreProjectSDKsConvertedFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <dotnetcore_project_sdks>");

			bool is_first = true;

			foreach (string key in data.dotnetcore_project_sdks.Keys)
			{
				if (!is_first)
					sb.Append("\r\n");
				else
					is_first = false;

				sb.Append("\r\n    <sdk>");
				sb.Append("\r\n      <sdk_name>" + key + "</sdk_name>");
				sb.Append("\r\n      <sdk_folder>" + data.dotnetcore_project_sdks[key].sdk_folder + "</sdk_folder>");
				sb.Append("\r\n      <assemblies>");
				foreach (string str in data.dotnetcore_project_sdks[key].fully_qualified_assemblies)
					sb.Append("\r\n        <path>" + str + "</path>");
				sb.Append("\r\n      </assemblies>");
				sb.Append("\r\n    </sdk>");
			}

			sb.Append("\r\n  </dotnetcore_project_sdks>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// Rebuilds the .NET Core SDK entries. It fills a blank folder for the known SDK names, moves
	/// each stored assembly path onto the folder returned by GetLatestVersionFolder, drops SDKs
	/// with no paths, and finally restores the required entries through CheckForRequiredSDKs.
	/// </summary>
	private static void LoadDotNetCoreProjectSDKsConvertedOptions(string options_data)
	{
		int iBeg = string_manager.FindStr(options_data, "<dotnetcore_project_sdks>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</dotnetcore_project_sdks", iBeg);
			if (iEnd > -1)
			{
				data.dotnetcore_project_sdks.Clear();

				// process each sdk
				int iRBr = iBeg;

				while ((iRBr = string_manager.FindStr(options_data, "<sdk>", iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iBegBr = string_manager.FindStr(options_data, "</sdk>", iRBr);
					if (iBegBr == -1)
						break;

					string sdk_name = ComplexTagUtilities.GetTagValue(options_data, "sdk_name", iRBr, iBegBr);
					string sdk_folder = ComplexTagUtilities.GetTagValue(options_data, "sdk_folder", iRBr, iBegBr);
					// For a blank folder, the four known SDK names map to their runtime folder
					// names; other names keep a blank folder for now.
					if (sdk_folder.Length == 0)
					{
						if (sdk_name == "Microsoft.NET.Sdk")
							sdk_folder = "Microsoft.NETCore.App";
						else if (sdk_name == "Microsoft.NET.Sdk - WindowsForms")
							sdk_folder = "Microsoft.WindowsDesktop.App";
						else if (sdk_name == "Microsoft.NET.Sdk - WPF")
							sdk_folder = "Microsoft.WindowsDesktop.App";
						else if (sdk_name == "Microsoft.NET.Sdk.Web")
							sdk_folder = "Microsoft.AspNetCore.App";
					}

					string sdk_root_path = "";

					// Only the four known names get a root path. For any other name the version
					// stays empty and paths are kept as read.
					if (sdk_name == "Microsoft.NET.Sdk")
						sdk_root_path = ProcessUtilities.net_core_framework_folder + Path.DirectorySeparatorChar + "Microsoft.NETCore.App";
					else if (sdk_name == "Microsoft.NET.Sdk - WindowsForms")
						sdk_root_path = ProcessUtilities.net_core_framework_folder + Path.DirectorySeparatorChar + "Microsoft.WindowsDesktop.App";
					else if (sdk_name == "Microsoft.NET.Sdk - WPF")
						sdk_root_path = ProcessUtilities.net_core_framework_folder + Path.DirectorySeparatorChar + "Microsoft.WindowsDesktop.App";
					else if (sdk_name == "Microsoft.NET.Sdk.Web")
						sdk_root_path = ProcessUtilities.net_core_framework_folder + Path.DirectorySeparatorChar + "Microsoft.AspNetCore.App";

					string version = "";
					// GetLatestVersionFolder runs only when that root folder exists on this
					// machine.
					if (sdk_root_path.Length > 0 && Directory.Exists(sdk_root_path))
					{
						version = ProcessUtilities.GetLatestVersionFolder(sdk_root_path);
					}

					List<string> asm_list = [];

					// process each assembly path
					int iRBr2 = iRBr;

					while ((iRBr2 = string_manager.FindStr(options_data, "<path>", iRBr2 + 1)) > -1 && iRBr2 < iBegBr)
					{
						int iBegBr2 = string_manager.FindStr(options_data, "</path>", iRBr2);
						if (iBegBr2 == -1)
							break;

						string path = ComplexTagUtilities.GetTagValue(options_data, "path", iRBr2, iBegBr2);

						// A path that does not start with the version folder, ignoring case, is
						// rebuilt from that folder and the file name alone. A stored path ending
						// in x.dll, for example, becomes version, separator, "x.dll".
						if (version.Length > 0)
						{
							if (!string_manager.DorbevoStartsWithIgnoreCase(path, version))
							{
								FileInfo fi = new FileInfo(path);
								path = version + Path.DirectorySeparatorChar + fi.Name;
							}
						}

						asm_list.Add(path);

						iRBr2 = iBegBr2;
					}

					// SDKs whose block lists no paths are not added. CheckForRequiredSDKs below
					// recreates the required ones with their default lists.
					if (asm_list.Count > 0)
					{
						// If the folder is still blank and the first assembly exists under
						// net_core_framework_folder, the folder becomes that assembly's directory
						// relative to it. With framework folder F and file F/N/V/a.dll, the folder
						// becomes "N/V", using the platform separator.
						if (sdk_folder.Length == 0)
						{
							FileInfo fi = new FileInfo(asm_list[0]);
							if (fi.Exists)
							{
								if (string_manager.DorbevoStartsWithIgnoreCase(fi.Directory.FullName, ProcessUtilities.net_core_framework_folder + Path.DirectorySeparatorChar))
									sdk_folder = fi.Directory.FullName.Substring((ProcessUtilities.net_core_framework_folder + Path.DirectorySeparatorChar).Length);
							}
						}

						// Dictionary.Add throws on a repeated SDK name, which ends the import
						// through the catch in ImportFromFile.
						data.dotnetcore_project_sdks.Add(sdk_name, new SDKandAssemblies(sdk_name, sdk_folder));
						data.dotnetcore_project_sdks[sdk_name].fully_qualified_assemblies.AddRange(asm_list);
					}

					iRBr = iBegBr;
				}
			}
		}

		CheckForRequiredSDKs();
	}

	/// <summary>
	/// Makes sure the four standard SDK entries exist. The first three get their ProcessUtilities
	/// default assembly list when theirs is empty, while "Microsoft.NET.Sdk.Web" may be left with
	/// none.
	/// </summary>
	private static void CheckForRequiredSDKs()
	{
		if (!data.dotnetcore_project_sdks.ContainsKey("Microsoft.NET.Sdk"))
		{
			data.dotnetcore_project_sdks.Add("Microsoft.NET.Sdk", new SDKandAssemblies("Microsoft.NET.Sdk", "Microsoft.NETCore.App"));
		}
		if (data.dotnetcore_project_sdks["Microsoft.NET.Sdk"].fully_qualified_assemblies.Count == 0)
		{
			data.dotnetcore_project_sdks["Microsoft.NET.Sdk"].fully_qualified_assemblies.AddRange(ProcessUtilities.net_core_assembly_list);
		}
		if (!data.dotnetcore_project_sdks.ContainsKey("Microsoft.NET.Sdk - WindowsForms"))
		{
			data.dotnetcore_project_sdks.Add("Microsoft.NET.Sdk - WindowsForms", new SDKandAssemblies("Microsoft.NET.Sdk - WindowsForms", "Microsoft.WindowsDesktop.App"));
		}
		if (data.dotnetcore_project_sdks["Microsoft.NET.Sdk - WindowsForms"].fully_qualified_assemblies.Count == 0)
		{
			data.dotnetcore_project_sdks["Microsoft.NET.Sdk - WindowsForms"].fully_qualified_assemblies.AddRange(ProcessUtilities.windows_forms_assembly_list);
		}
		if (!data.dotnetcore_project_sdks.ContainsKey("Microsoft.NET.Sdk - WPF"))
		{
			data.dotnetcore_project_sdks.Add("Microsoft.NET.Sdk - WPF", new SDKandAssemblies("Microsoft.NET.Sdk - WPF", "Microsoft.WindowsDesktop.App"));
		}
		if (data.dotnetcore_project_sdks["Microsoft.NET.Sdk - WPF"].fully_qualified_assemblies.Count == 0)
		{
			data.dotnetcore_project_sdks["Microsoft.NET.Sdk - WPF"].fully_qualified_assemblies.AddRange(ProcessUtilities.wpf_assembly_list);
		}
		if (!data.dotnetcore_project_sdks.ContainsKey("Microsoft.NET.Sdk.Web"))
		{
			data.dotnetcore_project_sdks.Add("Microsoft.NET.Sdk.Web", new SDKandAssemblies("Microsoft.NET.Sdk.Web", "Microsoft.AspNetCore.App"));
		}
	}

	private static string DotNetFrameworkProjectSDKsConvertedFileContents
	{
		get
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("\r\n  <dotnetframework_project_sdks>");

			bool is_first = true;

			foreach (string key in data.dotnetframework_project_sdks.Keys)
			{
				if (!is_first)
					sb.Append("\r\n");
				else
					is_first = false;

				sb.Append("\r\n    <sdk>");
				sb.Append("\r\n      <sdk_name>" + key + "</sdk_name>");
				sb.Append("\r\n      <assemblies>");
				foreach (string str in data.dotnetframework_project_sdks[key].assemblies)
					sb.Append("\r\n        <assembly_name>" + str + "</assembly_name>");
				sb.Append("\r\n      </assemblies>");
				sb.Append("\r\n    </sdk>");
			}

			sb.Append("\r\n  </dotnetframework_project_sdks>");

			return sb.ToString();
		}
	}

	/// <summary>
	/// Rebuilds the .NET Framework SDK entries from &lt;sdk&gt; blocks, each with its
	/// &lt;assembly_name&gt; children. Unlike the Core loader, it keeps SDKs with no assemblies,
	/// and a repeated name throws from Dictionary.Add. CheckForRequiredFrameworkSDKs runs even when
	/// the section is missing.
	/// </summary>
	private static void LoadDotNetFrameworkProjectSDKsConvertedOptions(string options_data)
	{
		int iBeg = string_manager.FindStr(options_data, "<dotnetframework_project_sdks>");
		if (iBeg > -1)
		{
			int iEnd = string_manager.FindStr(options_data, "</dotnetframework_project_sdks", iBeg);
			if (iEnd > -1)
			{
				data.dotnetframework_project_sdks.Clear();

				// process each sdk
				int iRBr = iBeg;

				while ((iRBr = string_manager.FindStr(options_data, "<sdk>", iRBr + 1)) > -1 && iRBr < iEnd)
				{
					int iBegBr = string_manager.FindStr(options_data, "</sdk>", iRBr);
					if (iBegBr == -1)
						break;

					string sdk_name = ComplexTagUtilities.GetTagValue(options_data, "sdk_name", iRBr, iBegBr);

					data.dotnetframework_project_sdks.Add(sdk_name, new DotNetFrameworkSDKandAssemblies(sdk_name));

					// process each assembly in this sdk
					int iRBr2 = iRBr;

					while ((iRBr2 = string_manager.FindStr(options_data, "<assembly_name>", iRBr2 + 1)) > -1 && iRBr2 < iBegBr)
					{
						int iBegBr2 = string_manager.FindStr(options_data, "</assembly_name>", iRBr2);
						if (iBegBr2 == -1)
							break;

						// get data from the option file
						string assembly_name = ComplexTagUtilities.GetTagValue(options_data, "assembly_name", iRBr2, iBegBr2);

						// store the data
						data.dotnetframework_project_sdks[sdk_name].assemblies.Add(assembly_name);

						iRBr2 = iBegBr2;
					}

					iRBr = iBegBr;
				}
			}
		}

		CheckForRequiredFrameworkSDKs();
	}

	/// <summary>
	/// Makes sure "Microsoft.NET.Sdk" exists and, if its list is empty, fills it with the default
	/// framework assembly list.
	/// </summary>
	private static void CheckForRequiredFrameworkSDKs()
	{
		if (!data.dotnetframework_project_sdks.ContainsKey("Microsoft.NET.Sdk"))
		{
			data.dotnetframework_project_sdks.Add("Microsoft.NET.Sdk", new DotNetFrameworkSDKandAssemblies("Microsoft.NET.Sdk"));
		}
		if (data.dotnetframework_project_sdks["Microsoft.NET.Sdk"].assemblies.Count == 0)
		{
			data.dotnetframework_project_sdks["Microsoft.NET.Sdk"].assemblies.AddRange(ProcessUtilities.framework_assembly_list);
		}
	}

	/// <summary>
	/// Read-only view of the live .NET Core SDK map.
	/// </summary>
	public static IReadOnlyDictionary<string, SDKandAssemblies> dotnetcoreProjectSDKs
	{
		get { return data.dotnetcore_project_sdks; }
	}

	/// <summary>
	/// Copy with new SDKandAssemblies objects and new assembly lists, so callers can edit it and
	/// later hand it to setDotNetCoreProjectSDKs.
	/// </summary>
	public static Dictionary<string, SDKandAssemblies> dotnetcoreProjectSDKsNewStructure
	{
		get
		{
			Dictionary<string, SDKandAssemblies> dict = [];

			foreach (string str in data.dotnetcore_project_sdks.Keys)
			{
				dict.Add(str, new SDKandAssemblies(str, data.dotnetcore_project_sdks[str].sdk_folder));
				foreach (string str2 in data.dotnetcore_project_sdks[str].fully_qualified_assemblies)
				{
					dict[str].fully_qualified_assemblies.Add(str2);
				}
			}

			return dict;
		}
	}

	public static void setDotNetCoreProjectSDKs(Dictionary<string, SDKandAssemblies> value)
	{
		// Stores the caller's dictionary itself as the live .NET Core SDK map.
		data.dotnetcore_project_sdks = value;
	}

	public static IReadOnlyDictionary<string, DotNetFrameworkSDKandAssemblies> dotnetframeworkProjectSDKs
	{
		get { return data.dotnetframework_project_sdks; }
	}

	/// <summary>
	/// Copy with new DotNetFrameworkSDKandAssemblies objects and copied assembly lists, so edits
	/// stay out of the stored map until setDotNetFrameworkProjectSDKs is called.
	/// </summary>
	public static Dictionary<string, DotNetFrameworkSDKandAssemblies> dotnetframeworkProjectSDKsNewStructure
	{
		get
		{
			Dictionary<string, DotNetFrameworkSDKandAssemblies> dict = [];

			foreach (string str in data.dotnetframework_project_sdks.Keys)
			{
				dict.Add(str, new DotNetFrameworkSDKandAssemblies(str));
				foreach (string str2 in data.dotnetframework_project_sdks[str].assemblies)
				{
					dict[str].assemblies.Add(str2);
				}
			}

			return dict;
		}
	}

	public static void setDotNetFrameworkProjectSDKs(Dictionary<string, DotNetFrameworkSDKandAssemblies> value)
	{
		// Stores the caller's dictionary itself as the live .NET Framework SDK map.
		data.dotnetframework_project_sdks = value;
	}
}
