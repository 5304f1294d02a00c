/*
 * Keeps conversion options and per-user data in static state, loads them once when the class is
 * first touched, and writes them back on request. The static constructor builds both file paths
 * under the application data folder and imports both files only when both exist. Every options
 * section has a text property that writes it and an import method that finds it again by plain
 * index searches. Both are gated by App flags, mostly the same flags on each side, so a section is
 * only round-tripped for builds that use it. Importing options first copies the current file into
 * a rotating set of backups, and importing user data first overwrites a single backup copy.
 */
using System;
using System.Linq;

using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

/// <summary>
/// Static holder for two stores: per-user data (DorbevoUser, saved as JSON in the .usr file) and
/// conversion options (kept in dictionaries and lists, saved as tag text in the .opt file). All
/// state is static and shared by the whole process.
/// </summary>
public static class TorbeLio
{
	/// <summary>
	/// Also passed, together with the lower-cased path, to _g3050 in TryImportOptionsFile. The
	/// lower case here matches that lower-cased path.
	/// </summary>
	public const string OptionsFileExtension = ".opt";
	private const string UserFileExtension = ".usr";
	/// <summary>
	/// A folder key in ResolvedAssemblies. GetResolvedAssembly falls back to this entry when the
	/// requested folder has no pair for a name.
	/// </summary>
	public const string LastUsedKey = "lastused";
	private const string Indent = "  ";

	/// <summary>
	/// Starts as an empty instance so that the user getters and setters work before any file is
	/// read. ImportUserSettings replaces the whole object when the JSON parses.
	/// </summary>
	private static DorbevoUser _DorbevoUser = new DorbevoUser();

	/// <summary>
	/// Assigned only in the static constructor. It shares its folder and name with OptionsFilePath
	/// and differs only in the extension.
	/// </summary>
	private static readonly string UserFilePath;
	/// <summary>
	/// The default target of SaveOptions and the source that BackupAndPruneSettingsFiles copies
	/// from.
	/// </summary>
	private static readonly string OptionsFilePath;

	/// <summary>
	/// Keys are free text when set in code, but ToXmlElementName turns them into tag names on save.
	/// The importer stores the tag names as keys, so a key such as "Some Key" comes back from a
	/// file as "some_key".
	/// </summary>
	private static Dictionary<string, string> _simpleOptions = new Dictionary<string, string>();
	private static List<string> _includeFolders = new List<string>();
	private static List<string> _bypassedHeaders = new List<string>();
	private static List<string> _addedSystemHeaders = new List<string>();
	private static List<string> _typesConvertingToStructs = new List<string>();
	private static List<string> _bypassConversionTypes = new List<string>();
	/// <summary>
	/// Maps a group name to an ordered list of (source project, target folder) pairs. The field is
	/// readonly, so resets clear it in place instead of replacing it.
	/// </summary>
	private static readonly Dictionary<string, List<KeyValuePair<string, string>>> _projectGroups = new Dictionary<string, List<KeyValuePair<string, string>>>();
	private static List<string> _dotNetFrameworkAssemblies = new List<string>();
	private static List<string> _dotNetCoreAssemblies = new List<string>();
	/// <summary>
	/// SDK name to a list of paths. These are written and read as &lt;path&gt; tags inside each
	/// &lt;sdk&gt;.
	/// </summary>
	private static Dictionary<string, List<string>> _dotNetCoreProjectSdks = new Dictionary<string, List<string>>();
	/// <summary>
	/// SDK name to a list of assembly names. These are written and read as &lt;assembly_name&gt;
	/// tags inside each &lt;sdk&gt;.
	/// </summary>
	private static Dictionary<string, List<string>> _dotNetFrameworkProjectSdks = new Dictionary<string, List<string>>();
	private static List<string> _assumedImportedNamespaces = new List<string>();

	/// <summary>
	/// Inserted after every matched bypassed type name by MarkBypassedTypes and stripped by
	/// RemoveBypassMarkers, so the two calls must bracket the work that needs the marks.
	/// </summary>
	private const string BypassConversionMarker = "_dorbevo_bypass_conversion";

	/// <summary>
	/// Cache for AppDataFolder. It stays null until a folder lookup succeeds, and while it is null
	/// every read repeats the lookup.
	/// </summary>
	private static string _appDataFolder;


	/// <summary>
	/// The two readonly paths can only be assigned here. The constructor runs once, before the
	/// first use of any member of the class.
	/// </summary>
	static TorbeLio()
	{
		_g1158._g1170("+ settings constructor");

		// Reading AppDataFolder also creates the folder if it is missing.
		string basePath = AppDataFolder;
		UserFilePath = basePath + Path.DirectorySeparatorChar + (App.ProductName.Replace('/', ' ')) + UserFileExtension;
		OptionsFilePath = basePath + Path.DirectorySeparatorChar + (App.ProductName.Replace('/', ' ')) + OptionsFileExtension;

		// If either file is missing, nothing is loaded and the empty defaults stay in place until
		// something is set and saved.
		if (File.Exists(OptionsFilePath) && File.Exists(UserFilePath))
		{
			TorbeLio.ImportUserSettings((UserFilePath));
			// The boolean result and the invalid-file flag are both discarded here. A bad options
			// file only leaves the sections it failed to reach unchanged.
			TorbeLio.ImportOptions((OptionsFilePath), out bool __);
		}

		_g1158._g1170("- settings constructor");
	}

	/// <summary>
	/// The body is empty. Calling it only forces the static constructor to run, which loads the
	/// files at a point the caller chooses.
	/// </summary>
	public static void EnsureLoaded()
	{
	}

	/// <summary>
	/// Reads the user file as JSON first. If anything throws, it falls back to pulling a handful of
	/// known values out of the raw text of the older format.
	/// </summary>
	private static void ImportUserSettings(string filePath)
	{
		_g1158._g1170("+ import user settings");

		// Copies the current user file to the single " - Bak" backup before anything can replace
		// its contents.
		BackupUserFile(); //the settings file may be replaced by this.

		string SettingsText;
		// The file text arrives through the out parameter. The JSON attempt and the legacy scan
		// both work from this same string.
		_g1178._g1188((filePath), out SettingsText);

		try
		{
			// DataContractJsonSerializer reads from a stream, so the text is turned back into
			// UTF-8 bytes in memory.
			using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes((SettingsText))))
			{
				DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(DorbevoUser));
				// Data contract deserialization does not run field initializers, so a member
				// absent from the JSON comes back null. GetFilesToOmit and SetFilesToOmit check
				// FilesToOmit for null before using it.
				TorbeLio._DorbevoUser = (DorbevoUser)json.ReadObject(ms);
			}

			_g1158._g1170("- import user settings - normal");
		}
		catch (Exception) // for importing legacy .usr settings contents
		{
			//keep a copy of the legacy file and read the known items from its literal text.

			string currentFile = UserFilePath;

			// The legacy copy name is the normal user file name with " - Legacy" inserted before
			// the extension.
			string legacyFileName = UserFilePath.Replace(App.ProductName.Replace('/', ' ') + UserFileExtension, (App.ProductName.Replace('/', ' ') + " - Legacy" + UserFileExtension));
			// When a legacy copy already exists, the whole text scan is skipped. The user object
			// then keeps whatever it held before, which is the empty default when the JSON failed.
			if (File.Exists((legacyFileName)) == false) // make sure to not overwrite something important.
			{
				File.Copy((currentFile), (legacyFileName), true);

				string legacyText = SettingsText;

				// Each known value is found by searching for its key text and then reading
				// characters that follow within a fixed window.
				string item1 = ElvaLin_g2656._g2694();

				// The result is used as an index, with -1 meaning the key text was not found.
				int startIndex = _g3044._g3053(legacyText, item1);
				if (startIndex > -1)
				{
					int number_startIndex = -1;
					//find next number, it will be within the next 10 chars.
					for (int i = (startIndex + item1.Length); i < (startIndex + item1.Length + 10); i++)
					{
						// Scans the ten positions after the key for the first run of three digits,
						// so separators such as ": " or "\" " between key and value are skipped.
						if (Char.IsDigit(legacyText[i]) && Char.IsDigit(legacyText[(i + 1)]) && Char.IsDigit(legacyText[(i + 2)]))
						{
							number_startIndex = i;
							break;
						}
					}

					if (number_startIndex > -1)
					{

						// Collects at most five consecutive digits, from the start index up to
						// four positions past it, and stops early at the first non-digit.
						string numeric_string = "";
						for (int i = number_startIndex; i <= (number_startIndex + 5) - 1; i++)
						{
							if (Char.IsDigit(legacyText[i]) == false)
								break;
							numeric_string += legacyText[i];
						}


						// Continues only with exactly five digits. For example "12345" passes,
						// while "1234x" stops at four and skips the rest of this chain, storing
						// none of its three values.
						if (numeric_string.Length == 5)
						{
							//do the second item so we can add them all together after parsing.

							string item2 = ElvaLin_g2656._g2692();

							// The second key is searched from the start of the text, not after the
							// first match.
							int startIndex2 = _g3044._g3053(legacyText, item2);
							if (startIndex2 > -1)
							{
								int number_startIndex2 = -1;
								for (int i = (startIndex2 + item2.Length); i < (startIndex2 + item2.Length + 10); i++)
								{
									if (Char.IsDigit(legacyText[i]) && Char.IsDigit(legacyText[(i + 1)]) && Char.IsDigit(legacyText[(i + 2)]))
									{
										number_startIndex2 = i;
										break;
									}
								}

								if (number_startIndex2 > -1)
								{
									// Takes 15 characters starting at the first three-digit run.
									// These may include non-digits, and the value is kept only if
									// _g3764._g3793 accepts it.
									string guid = legacyText.Substring(number_startIndex2, 15);

									if (_g3764._g3793(guid))
									{
										// The third key is only looked for once the first two
										// values have passed their checks.
										string item3 = ElvaLin_g2656.ElvaLin_g2696();

										//find next number, it will be within the next 10 chars.
										int startIndex3 = _g3044._g3053(legacyText, item3);
										if (startIndex3 > -1)
										{
											int number_startIndex3 = -1;
											for (int i = (startIndex3 + item3.Length); i < (startIndex3 + item3.Length + 10); i++)
											{
												if (Char.IsDigit(legacyText[i]) && Char.IsDigit(legacyText[(i + 1)]) && Char.IsDigit(legacyText[(i + 2)]))
												{
													number_startIndex3 = i;
													break;
												}
											}

											if (number_startIndex3 > -1)
											{
												// Starts with the first digit and appends up to
												// nineteen more consecutive digits, so at most
												// twenty digits are read.
												string numeric_string2 = legacyText[number_startIndex3] + ("");
												for (int i = number_startIndex3 + 1; i < (number_startIndex3 + 20); i++)
												{
													if (Char.IsDigit(legacyText[i]) == false)
														break;
													numeric_string2 += legacyText[i];
												}

												long quotaSize;
												// The value must parse as a long. If it does, all
												// three values are stored together; if it doesn't,
												// none of them are.
												if (long.TryParse(numeric_string2, out quotaSize))
												{
													// The values are stored under keys from other
													// ElvaLin_g2656 calls than the ones used for
													// searching the text.
													TorbeLio.SetUserSetting((ElvaLin_g2656._g2693()), (numeric_string));
													TorbeLio.SetUserSetting((ElvaLin_g2656.ElvaLin_g2691()), guid);
													TorbeLio.SetUserLong((ElvaLin_g2656._g2695()), quotaSize);
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// This value is independent of the chain above and is looked for even when that
				// chain failed.
				string item8 = ElvaLin_g2656._g2697();

				int startIndex8 = _g3044._g3053(legacyText, item8);
				if (startIndex8 > -1)
				{
					int number_startIndex8 = -1;
					for (int i = (startIndex8 + item8.Length); i < (startIndex8 + item8.Length + 10); i++)
					{
						// Unlike the chain above, a single digit is enough to mark where the value
						// starts.
						if (Char.IsDigit(legacyText[i]))
						{
							number_startIndex8 = i;
							break;
						}
					}

					if (number_startIndex8 > -1)
					{
						// Like the earlier 15-character value, this one is stored only if
						// _g3764._g3793 accepts it.
						string guid2 = legacyText.Substring(number_startIndex8, 15);
						if (_g3764._g3793(guid2))
						{
							// Stored under the same key text that was searched for.
							TorbeLio.SetUserSetting(item8, guid2);
						}
					}
				}

				//set Include UTF8 BOM
				string item4 = "Include UTF8 BOM";

				// For the boolean items, the word "true" or "false" must begin within ten
				// characters after the end of the key. For example, in "Include UTF8 BOM": true
				// the word starts three characters after the key and counts.
				int startIndex4 = _g3044._g3053(legacyText, item4);
				if (startIndex4 > -1)
				{
					// Searches from the end of the key onward. A "true" further than ten
					// characters away belongs to some later item and is ignored.
					int true_startIndex4 = _g3044._g3053(legacyText, "true", startIndex4 + item4.Length);
					if (true_startIndex4 > -1 && (true_startIndex4 < (startIndex4 + item4.Length + 10)))
					{
						TorbeLio.SetUserBool(item4, true);
					}
					else
					{
						// Only checked when no nearby "true" was found, so a nearby "true" wins
						// when both words are near.
						int false_startIndex4 = _g3044._g3053(legacyText, "false", startIndex4 + item4.Length);
						if (false_startIndex4 > -1 && (false_startIndex4 < (startIndex4 + item4.Length + 10)))
						{
							TorbeLio.SetUserBool(item4, false);
						}
					}
				}

				//Default File Encoding Initialized
				string item5;

				// Only a nearby "true" is carried over for this item. Otherwise nothing is stored,
				// and GetUserBool returns its caller's default.
				item5 = "Default File Encoding Initialized";

				int startIndex5 = _g3044._g3053(legacyText, item5);
				if (startIndex5 > -1)
				{
					int true_startIndex4 = _g3044._g3053(legacyText, "true", startIndex5 + item5.Length);
					if (true_startIndex4 > -1 && (true_startIndex4 < (startIndex5 + item5.Length + 10)))
					{
						TorbeLio.SetUserBool(item5, true);
					}
				}

				//Input File Encoding Default
				string item6 = "Input File Encoding Default";

				int startIndex6 = _g3044._g3053(legacyText, item6);
				if (startIndex6 > -1)
				{
					int number_startIndex6 = -1;
					// This scan also stops at the end of the text, so a key near the end yields no
					// value instead of reading past it.
					for (int i = (startIndex6 + item6.Length); i < (startIndex6 + item6.Length + 10) && i < legacyText.Length; i++)
					{
						if (Char.IsDigit(legacyText[i]))
						{
							number_startIndex6 = i;
							break;
						}
					}

					if (number_startIndex6 > -1)
					{
						string numeric_string3 = legacyText[number_startIndex6] + ("");
						for (int i = number_startIndex6 + 1; i < (number_startIndex6 + 20) && i < legacyText.Length; i++)
						{
							if (Char.IsDigit(legacyText[i]) == false)
								break;
							numeric_string3 += legacyText[i];
						}

						int force_num3;
						// Digit runs beyond the int range fail TryParse, and then nothing is
						// stored.
						if (int.TryParse(numeric_string3, out force_num3))
						{
							TorbeLio.SetUserInt(item6, force_num3);
						}
					}
				}

				// These two items are only carried over when App._g40 is set.
				if (App._g40)
				{
					//set output header only
					string item7 = "Output Header Files Only";

					// Same ten-character window rule as the other boolean items, and only "true"
					// is stored.
					int startIndex7 = _g3044._g3053(legacyText, item7);
					if (startIndex7 > -1)
					{
						int true_startIndex7 = _g3044._g3053(legacyText, "true", startIndex7 + item7.Length);
						if (true_startIndex7 > -1 && (true_startIndex7 < (startIndex7 + item7.Length + 10)))
						{
							TorbeLio.SetUserBool(item7, true);
						}
					}

					//Interface unit conversion
					string item77 = "Output module interface units";

					int startIndex7b = _g3044._g3053(legacyText, item77);
					if (startIndex7b > -1)
					{
						int true_startIndex7b = _g3044._g3053(legacyText, "true", startIndex7b + item77.Length);
						if (true_startIndex7b > -1 && (true_startIndex7b < (startIndex7b + item77.Length + 10)))
						{
							TorbeLio.SetUserBool(item77, true);
						}
					}
				}
			}

			// Reached whether the legacy copy was new or already present.
			_g1158._g1170("- import user settings - legacy conversion");
		}
	}

	/// <summary>
	/// Writes the user object in full, serialized to JSON in memory and then saved as UTF-8 text.
	/// No backup is made here; the backup is taken on the next import.
	/// </summary>
	public static void SaveUserSettings()
	{
		using (MemoryStream ms = new MemoryStream())
		{
			DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(DorbevoUser));
			json.WriteObject(ms, TorbeLio._DorbevoUser);

			byte[] json_array = ms.ToArray();
			string userSettingsText = Encoding.UTF8.GetString(json_array, 0, json_array.Length);
			_g1178._g1189((UserFilePath), userSettingsText, Encoding.UTF8);
		}
	}


	/// <summary>
	/// Returns false without changing anything if the file is missing or if _g3050 rejects the
	/// lower-cased path with the options extension. Otherwise the result is that of ImportOptions,
	/// which first backs up the current options file.
	/// </summary>
	public static bool TryImportOptionsFile(string filePath)
	{
		bool success;
		// The && chain short-circuits, so the file is only read after the existence and extension
		// checks pass.
		return File.Exists((filePath)) && (_g3044._g3050((filePath.ToLower()), (OptionsFileExtension)) && TorbeLio.ImportOptions((filePath), out success));
	}


	/// <summary>
	/// An empty path means the default options file. Any other path gets the same text.
	/// </summary>
	public static void SaveOptions(string filePath = "")
	{
		// The text is rebuilt from the current collections on every save.
		if (filePath.Length == 0)
		{
			_g1178._g1189((OptionsFilePath), CurrentOptionsText, Encoding.UTF8);
		}
		else
		{
			_g1178._g1189((filePath), CurrentOptionsText, Encoding.UTF8);
		}
	}

	/// <summary>
	/// Builds the whole options document by joining the sections chosen by the App flags, each
	/// starting on a new line. Each importer searches the whole text for its own opening tag, so
	/// section order does not matter when reading back.
	/// </summary>
	private static string CurrentOptionsText
	{
		get
		{
			// ImportOptions rejects any text that lacks this opening tag.
			string text = "<options>";
			text += SimpleOptionsText;

			if (App._g49)
			{
				text += "\r\n" + TypesConvertingToStructsText;
			}

			if (App.ElvaLin_g36)
			{
				text += "\r\n" + IncludeFoldersText;
				text += "\r\n" + BypassedHeadersText;
				text += "\r\n" + AddedSystemHeadersText;
			}

			if (ShouldWriteDotNetCoreAndJavaOptions)
			{
				text += "\r\n" + BypassConversionTypesText;
			}

			if (App.ElvaLin_g36)
			{
				text += "\r\n" + FunctionReplacementsText;
			}

			if (ShouldWriteDotNetSnippetAndFolderOptions)
			{
				text += "\r\n" + ProjectGroupsText;
			}

			if (App._g48)
			{
				text += "\r\n" + DotNetCoreAssembliesText;
				text += "\r\n" + DotNetFrameworkAssembliesText;
				text += "\r\n" + DotNetCoreProjectSdksText;
				text += "\r\n" + DotNetFrameworkProjectSdksText;

				text += "\r\n" + AssumedImportedNamespacesText;
			}

			if (App._g40) // C++ and C command line apps
			{
				text += "\r\n" + CommandLineOptionsText;
			}

			// String replacements are written for every build, with no flag check.
			text += "\r\n" + StringReplacementsText;

			if (ShouldWriteCommonOptions)
			{
				text += "\r\n" + TypeReplacementsText;
			}

			// The importers only look for their own section tags, so this closing tag is not
			// needed when reading.
			text += "\r\n</options>";
			return text;
		}
	}

	/// <summary>
	/// Writes one tag per simple option, and values are written exactly as stored.
	/// </summary>
	private static string SimpleOptionsText
	{
		get
		{
			StringBuilder settings_options_text = new StringBuilder();

			settings_options_text.Append("\r\n  <simple_options>");

			// Sorting the keys keeps the saved file in the same order from one save to the next.
			List<string> keys = _simpleOptions.Keys.ToList(); // Sort items.
			keys.Sort();
			foreach (string itemKey in keys)
			{
				// The tag name is the converted key, and that converted form is the key the option
				// gets when the file is read back.
				string xmlOutText = ToXmlElementName(itemKey);
				settings_options_text.Append("\r\n    " + ("<" + xmlOutText + ">") + _simpleOptions[itemKey] + ("</" + xmlOutText + ">"));
			}

			settings_options_text.Append("\r\n  </simple_options>");

			return settings_options_text.ToString();
		}
	}

	private static string GetElementValue(string text, string elementName, int startIndex, int endIndex)
	{
		//see if the element exists between the start and end index
		int elementStartIndex = _g3044._g3053(text, ("<" + elementName + ">"), startIndex);
		// An element whose opening tag lies past endIndex belongs to a later block and is treated
		// as missing.
		if (elementStartIndex > -1 && (elementStartIndex < endIndex))
		{
			int backStartIndex;
			// An opening tag with no closing tag after it yields "" rather than an exception.
			if ((backStartIndex = _g3044._g3053(text, "</" + elementName + ">", elementStartIndex)) == -1)
			{
				return "";
			}

			// The value starts right after the opening tag, so surrounding whitespace inside the
			// element is kept.
			int _start = elementStartIndex + ("<" + elementName + ">").Length;
			return text.Substring(_start, backStartIndex - _start);
		}

		return "";
	}


	/// <summary>
	/// Keeps a ring of up to five copies of the options file, named " - Bak", " - Bak2" through " -
	/// Bak5". After each copy, the slot after it is deleted, so one free slot marks where the next
	/// copy goes.
	/// </summary>
	private static void BackupAndPruneSettingsFiles()
	{
		_g1158._g1170("+ options file backup");

		// With no options file yet there is nothing to copy and nothing is pruned.
		if (File.Exists(OptionsFilePath))
		{
			//if the backup limit of 5 is exceeded, delete the oldest one:

			int new_count = -1;
			// Uses the first free slot. For example, if Bak and Bak2 exist and Bak3 does not, the
			// copy goes to Bak3.
			for (int i = 1; i <= 5; i++)
			{
				// Slot 1 has no number in its name. Slots 2 to 5 have their number appended after
				// " - Bak".
				string file_attempt = OptionsFilePath.Replace(App.ProductName.Replace('/', ' ') + OptionsFileExtension, (App.ProductName.Replace('/', ' ') + " - Bak" + (i == 1 ? "" : i.ToString()) + OptionsFileExtension)); // Backup.opt
				if (File.Exists((file_attempt)) == false) // make sure to not overwrite something important.
				{
					File.Copy((OptionsFilePath), (file_attempt), true);
					new_count = i;
					break;
				}
			}


			// Only happens when all five slots exist, in which case slot 1 is overwritten.
			if (new_count == -1) // all files existed
			{
				string file_attempt = OptionsFilePath.Replace(App.ProductName.Replace('/', ' ') + OptionsFileExtension, (App.ProductName.Replace('/', ' ') + " - Bak" + OptionsFileExtension)); // Backup.opt
				File.Copy((OptionsFilePath), (file_attempt), true);
				// Setting new_count to 1 makes slot 2 the next to be deleted, which restores the
				// free slot.
				new_count = 1; // this will become 2 in the case that 5 exist
			}

			int oldest_count;
			// Wraps around: after writing slot 5 the oldest is slot 1, otherwise it is the next
			// slot. For example, writing Bak3 deletes Bak4.
			if (new_count == 5)
			{
				oldest_count = 1;
			}
			else
			{
				oldest_count = new_count + 1;
			}
			// Same naming rule as above, so slot 1 maps back to the plain " - Bak" name.
			string file_to_del = OptionsFilePath.Replace(App.ProductName.Replace('/', ' ') + OptionsFileExtension, (App.ProductName.Replace('/', ' ') + " - Bak" + (oldest_count == 1 ? "" : oldest_count.ToString()) + OptionsFileExtension));
			if (File.Exists((file_to_del)))
			{
				File.Delete((file_to_del));
			}
		}

		_g1158._g1170("- options file backup");
	}

	/// <summary>
	/// Saves the current options to the chosen file and clears them in memory. It then writes the
	/// emptied options to the default file, so the chosen file keeps the options while the default
	/// file becomes empty.
	/// </summary>
	public static void SaveOptionsAsAndReset(string filePath)
	{
		// The save must come before the clears below, or the chosen file would get the emptied
		// options.
		TorbeLio.SaveOptions((filePath));

		// Records the folder of the chosen file in _g234._g240.
		_g234._g240 = Path.GetDirectoryName(filePath);

		//update last set backup of options file
		TorbeLio.BackupAndPruneSettingsFiles();

		// The default file was just backed up by the call above, before being overwritten below
		// with the emptied options.
		_simpleOptions = new Dictionary<string, string>();

		if (App._g49)
		{
			_typesConvertingToStructs.Clear();
		}

		if (App.ElvaLin_g36) // C++ only
		{
			_includeFolders.Clear();

			_bypassedHeaders.Clear();

			_addedSystemHeaders.Clear();
		}
		if (ShouldWriteDotNetCoreAndJavaOptions) // Java or C#
		{
			_bypassConversionTypes.Clear();
		}

		// Project groups are cleared under App._g48, while they are written under
		// ShouldWriteDotNetSnippetAndFolderOptions.
		if (App._g48)
		{
			_projectGroups.Clear();
			_dotNetCoreAssemblies.Clear();

			_dotNetFrameworkAssemblies.Clear();
			_dotNetCoreProjectSdks.Clear();
			_dotNetFrameworkProjectSdks.Clear();
			_assumedImportedNamespaces.Clear();
		}

		// Each replacement store is cleared through its own method before the default file is
		// written.
		StringReplacements._g3067();
		_g608._g610();
		TypeReplacements._g3474();
		MemberReplacements.ElvaLin_g2641();

		// The empty string selects the default options file.
		SaveOptions("");

	}


	/// <summary>
	/// Returns true after all flag-selected sections are read. It returns false for an empty path,
	/// for text without &lt;options&gt;, or when any exception is thrown. isInvalidFile is set only
	/// in the missing-root case. Sections whose tags are absent leave their collections as they
	/// were, except simple options, which are always replaced.
	/// </summary>
	public static bool ImportOptions(string filePath, out bool isInvalidFile)
	{
		isInvalidFile = false;

		_g1158._g1170("+ import options");

		// The backup comes first, so even a rejected or failing file leaves a copy of the previous
		// options behind.
		BackupAndPruneSettingsFiles(); //start with safe backup.

		try
		{
			if (filePath.Length > 0)
			{
				string SettingsText;
				_g1178._g1188((filePath), out SettingsText);

				// Any text containing "<options>" anywhere passes this check.
				if (_g3044._g3053(SettingsText, ("<options>")) == -1)
				{
					isInvalidFile = true; //If this is not an options settings file, signal used to delete current file.

					_g1158._g1170("- import options - bad format");
					return false;
				}


				// Simple options are read for every build, with no flag check.
				TorbeLio.ImportSimpleOptions((SettingsText));

				if (App._g49)
				{
					ImportTypesConvertingToStructs((SettingsText));
				}
				if (App.ElvaLin_g36)
				{
					ImportIncludeFolders((SettingsText));
					ImportBypassedHeaders((SettingsText));
					ImportAddedSystemHeaders((SettingsText));
				}
				if (ShouldWriteDotNetCoreAndJavaOptions)
				{
					ImportBypassConversionTypes((SettingsText));
				}

				if (App._g48)
				{
					// Project groups need both App._g48 and
					// ShouldWriteDotNetSnippetAndFolderOptions to be read back.
					if (ShouldWriteDotNetSnippetAndFolderOptions)
					{
						ImportProjectGroups((SettingsText));

					}
					ImportDotNetCoreAssemblies((SettingsText));
					ImportDotNetFrameworkAssemblies((SettingsText));
					ImportDotNetCoreProjectSdks((SettingsText));
					ImportDotNetFrameworkProjectSdks((SettingsText));
					ImportAssumedImportedNamespaces((SettingsText));
				}
				ImportStringReplacements((SettingsText));
				if (App.ElvaLin_g36)
				{
					ImportFunctionReplacements((SettingsText));
				}

				if (App._g40) // C++ and C command line apps
				{
					ImportCommandLineOptions((SettingsText));
				}

				if (ShouldWriteCommonOptions)
				{
					ImportTypeReplacements((SettingsText));
				}

				// An exception thrown by any section lands in the catch below after the earlier
				// sections have already replaced their data.
				_g1158._g1170("- import options - success");
				return true;
			}
			else
			{
				_g1158._g1170("- import options - empty string passed for options file");
			}
		}
		catch (Exception __exc__)
		{
			_g1158._g1170("- import options - exception: " + __exc__.Message);
		}

		return false;
	}

	/// <summary>
	/// Rebuilds the simple options from every child tag of &lt;simple_options&gt;. Each tag name
	/// becomes a key and its inner text the value.
	/// </summary>
	private static void ImportSimpleOptions(string text)
	{
		// The dictionary is replaced even when the section is missing, so importing a file without
		// it empties the simple options.
		TorbeLio._simpleOptions = new Dictionary<string, string>();

		// The closing tag is searched without its '>' so that "</simple_options" matches however
		// the tag ends.
		int super_startIndex = _g3044._g3053(text, ("<" + "simple_options" + ">"));
		if (super_startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int super_backStartIndex;
			// If the section never closes, nothing is read and the dictionary stays empty.
			if ((super_backStartIndex = _g3044._g3053(text, ("</" + "simple_options"), super_startIndex)) > -1)
			{
				//go through each item and import it
				int i = super_startIndex;
				// Moves to the next '<' after i. The loop ends on reaching the section's own
				// closing tag, which starts at super_backStartIndex.
				while ((i = text.IndexOf('<', i + 1)) > -1 && (i < super_backStartIndex))
				{
					// The name runs from after '<' up to the next '>' and is trimmed. Any text
					// inside the tag besides the name becomes part of it.
					int first_item_closeAngleBraceIndex = text.IndexOf('>', i);

					// A '<' whose closing tag is not found before the section end is skipped, and
					// the next search starts one character later.
					string item_name = text.Substring(i + 1, first_item_closeAngleBraceIndex - (i + 1)).Trim();

					//Try to get closing tag
					int end_item_startIndex = _g3044._g3053(text, ("</" + item_name + ">"), first_item_closeAngleBraceIndex);
					// For "<a>1</a>", the close is found, the value is "1", and i jumps to just
					// past "</" of "</a>". The next '<' found is then the next item or the section
					// end.
					if ((end_item_startIndex > -1) && (end_item_startIndex < super_backStartIndex)) //close tag was found
					{
						string item_value;
						// An element with nothing between its tags, such as "<a></a>", stores "".
						if ((end_item_startIndex == (first_item_closeAngleBraceIndex + 1))) // they were directly next to eachother
						{
							item_value = "";
						}
						else
						{
							item_value = text.Substring(first_item_closeAngleBraceIndex + 1, end_item_startIndex - (first_item_closeAngleBraceIndex + 1));
						}

						// For a duplicated tag name, the first value read is kept.
						if (TorbeLio._simpleOptions.ContainsKey(item_name) == false) // only adds it if it is not already there
						{
							TorbeLio._simpleOptions.Add(item_name, (item_value));
						}

						// Jumps inside the closing tag, so its '<' is not taken as a new item.
						i = end_item_startIndex + item_name.Length;
					}
				}
			}
		}
	}


	// Simple advanced option operations:

	/// <summary>
	/// Returns the default color for a specific snippet style
	/// </summary>
	public static Color GetDefaultSnippetColor(SnippetColorItem item)
	{
		// Fixed defaults for each snippet color item. GetSnippetColor uses them when the user has
		// stored none, and ResetSnippetColor writes them back.
		switch (item)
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
		default:
			// Any other item gets default(Color), which is Color.Empty.
			return default(Color);
		}
	}

	/// <summary>
	/// Resets a stored snippet item color to its default color
	/// </summary>
	public static void ResetSnippetColor(SnippetColorItem item)
	{
		// Only overwrites an item that already has a stored color; an item without one is left
		// alone.
		if (_DorbevoUser.SnippetColorCodings.ContainsKey(item))
		{
			_DorbevoUser.SnippetColorCodings[item] = GetDefaultSnippetColor(item).Name;
		}
	}

	/// <summary>
	/// Returns the currently defined color for a specific snippets item
	/// </summary>
	public static Color GetSnippetColor(SnippetColorItem item)
	{
		if (_DorbevoUser.SnippetColorCodings.ContainsKey(item))
		{
			// Colors are stored by their Name text and rebuilt with Color.FromName.
			return Color.FromName(_DorbevoUser.SnippetColorCodings[item]);
		}
		else
		{
			return GetDefaultSnippetColor(item);
		}
	}

	/// <summary>
	/// Sets the color for a specific snippet item.
	/// </summary>
	public static void SetSnippetColor(SnippetColorItem item, Color color)
	{
		// Adds the item's color name if missing and overwrites it if present. The value is saved
		// with the user file.
		if (_DorbevoUser.SnippetColorCodings.ContainsKey(item))
		{
			_DorbevoUser.SnippetColorCodings[item] = color.Name;
		}
		else
		{
			_DorbevoUser.SnippetColorCodings.Add(item, color.Name);
		}
	}


	private static string ToXmlElementName(string key)
	{
		// Lower-cases the key and maps characters that tag names here avoid. For example "C++
		// Include-Path's" becomes "c++ include-path's", then "c++_include_path's", then
		// "cplusplus_include_path's", and finally "cplusplus_include_paths".
		return key.ToLower().Replace(' ', '_').Replace('-', '_').Replace("+", "plus").Replace("#", "sharp").Replace("'", "").Replace("::", ".");
	}

	// Simple generic access member functions

	/// <summary>
	/// The most generic get value mechanism for settings.
	/// </summary>
	[DebuggerHidden]
	public static string GetOption(string key, string defaultValue)
	{
		// A missing key returns the caller's default; the default is not stored.
		if (TorbeLio._simpleOptions.TryGetValue(key, out String ret))
		{
			return ret;
		}
		else
		{
			return defaultValue;
		}
	}


	/// <summary>
	/// Retrieves a boolean option initalized by the passed in default if it's not found.
	/// </summary>
	[DebuggerHidden]
	public static bool GetBoolOption(string key, bool defaultValue)
	{
		// The default is turned into the text "true" or "false" so one path parses both.
		// Convert.ToBoolean accepts any casing of those words and throws on other text.
		return Convert.ToBoolean(GetOption(key, defaultValue ? "true" : "false"));
	}

	/// <summary>
	/// Retrieves an integer setting with the default set by the passed in default if it is not
	/// found.
	/// </summary>
	[DebuggerHidden]
	public static int GetIntOption(string key, int defaultValue)
	{
		// int.Parse throws when the stored text is not an integer.
		return int.Parse(GetOption(key, defaultValue.ToString()));
	}

	/// <summary>
	/// Generic enum based value accessor which gets enum value from passed in dictionary.
	/// </summary>
	[DebuggerHidden]
	public static T GetEnumOption<T>(string key, string defaultKey, Dictionary< string, T> valueMap) where T : struct
	{
		// valueMap maps stored text to enum values. defaultKey must itself be a key of valueMap,
		// since both fallbacks index the map with it.
		try { //just in case the raw text of enums changes with .NET updates, don't blow up, but return the supplied default.
			string val = GetOption(key, defaultKey);
			// Stored text not found in the map falls through to the default entry.
			if (valueMap.TryGetValue(val, out T result)) {
				return result;
			}

			return valueMap[defaultKey];
		} catch {
			// The catch covers lookups that throw, such as a null stored value, and also answers
			// with the default entry.
			return valueMap[defaultKey];
		}
	}


	/// <summary>
	/// Sets an option setting to be saved to disk
	/// </summary>
	[DebuggerHidden]
	public static void SetOption(string key, string value)
	{
		// Adds or overwrites. Nothing reaches disk until SaveOptions runs.
		if (_simpleOptions.ContainsKey(key))
		{
			_simpleOptions[key] = value;
		}
		else
		{
			_simpleOptions.Add(key, value);
		}
	}

	/// <summary>
	/// Sets a true/false option
	/// </summary>
	[DebuggerHidden]
	public static void SetBoolOption(string key, bool value)
	{
		if (value)
		{
			SetOption(key, "true");
		}
		else
		{
			TorbeLio.SetOption((key), "false");
		}
	}

	/// <summary>
	/// Sets an int value.
	/// </summary>
	[DebuggerHidden]
	public static void SetIntOption(string key, int value)
	{
		SetOption(key, value.ToString());
	}

	/// <summary>
	/// Sets an enum value if it is defined
	/// </summary>
	[DebuggerHidden]
	public static void SetEnumOption<T>(string key, T value)
	{
		// Values not defined in the enum, such as an out-of-range cast, are ignored, so the
		// previous setting stays. A defined value is stored by its member name.
		if (Enum.IsDefined(typeof(T), value))
		{
			SetOption(key, value.ToString());
		}
	}

	/// <summary>
	/// Removes a setting from the Dictionary
	/// </summary>
	[DebuggerHidden]
	public static void RemoveOption(string key)
	{
		// Removing a key that isn't there does nothing.
		if (_simpleOptions.ContainsKey(key))
		{
			_simpleOptions.Remove(key);
		}
	}

	/// <summary>
	/// Simple test to see if the dictionary contains the key
	/// </summary>
	[DebuggerHidden]
	internal static bool HasOption(string key)
	{
		return TorbeLio._simpleOptions.ContainsKey((key));
	}


	// User specific settings operations - special operations for other user assets that need to be
	// saved between sessions.

	/// <summary>
	/// Get a user value. Default value supplied if not found.
	/// </summary>
	[DebuggerHidden]
	public static string GetUserSetting(string key, string defaultValue)
	{
		// Same lookup as GetOption, but on the user object's SimpleSettings, which is saved to the
		// user file rather than the options file.
		if (TorbeLio._DorbevoUser.SimpleSettings.TryGetValue((key), out String ret))
		{
			return ret;
		}
		else
		{
			return defaultValue;
		}
	}

	/// <summary>
	/// Gets a boolean value from storage.
	/// </summary>
	[DebuggerHidden]
	public static bool GetUserBool(string key, bool defaultValue)
	{
		// A stored value that is not "true" or "false" in some casing makes Convert.ToBoolean
		// throw.
		if (defaultValue)
		{
			return Convert.ToBoolean(GetUserSetting(key, "true"));
		}
		else
		{
			return Convert.ToBoolean(GetUserSetting(key, "false"));
		}
	}

	/// <summary>
	/// Gets an int value from storage
	/// </summary>
	[DebuggerHidden]
	public static int GetUserInt(string key, int defaultValue)
	{
		// int.Parse throws when the stored text is not an integer.
		return int.Parse(GetUserSetting(key, defaultValue.ToString()));
	}

	/// <summary>
	/// Accesses a long integer from storage
	/// </summary>
	[DebuggerHidden]
	public static long GetUserLong(string key, long defaultValue)
	{
		return long.Parse(GetUserSetting(key, defaultValue.ToString()));
	}

	/// <summary>
	/// Accesses a float value from storage.
	/// </summary>
	[DebuggerHidden]
	public static float GetUserFloat(string key, float defaultValue)
	{
		// Both this and SetUserFloat convert through the current culture's number format.
		return Convert.ToSingle(GetUserSetting(key, defaultValue.ToString()));
	}

	/// <summary>
	/// Accesses an enum value.
	/// </summary>
	[DebuggerHidden]
	public static T GetUserEnum<T>(string key, T defaultValue) where T : struct
	{
		try { //just in case the raw text of enums changes with .NET updates, don't blow up, but return the supplied default.
			// Enum.TryParse accepts a member name or a numeric string. Text it cannot parse
			// returns the caller's default.
			if (Enum.TryParse<T>((GetUserSetting(key, defaultValue.ToString())), out T result)) {
				return result;
			}

			return defaultValue;

		} catch {
			return defaultValue;
		}
	}

	/// <summary>
	/// Sets a value for the user's settings.
	/// </summary>
	[DebuggerHidden]
	public static void SetUserSetting(string key, string value)
	{
		// Every typed user setter ends here, so all user values are kept as text.
		if (_DorbevoUser.SimpleSettings.ContainsKey(key))
		{
			_DorbevoUser.SimpleSettings[key] = value;
		}
		else
		{
			_DorbevoUser.SimpleSettings.Add(key, value);
		}
	}

	/// <summary>
	/// Sets a boolean user value.
	/// </summary>
	[DebuggerHidden]
	public static void SetUserBool(string key, bool value)
	{
		if (value)
		{
			SetUserSetting(key, "true");
		}
		else
		{
			SetUserSetting(key, "false");
		}
	}

	/// <summary>
	/// Sets an int user value.
	/// </summary>
	[DebuggerHidden]
	public static void SetUserInt(string key, int value)
	{
		SetUserSetting(key, value.ToString());
	}

	/// <summary>
	/// Sets a long user value.
	/// </summary>
	[DebuggerHidden]
	public static void SetUserLong(string key, long value)
	{
		SetUserSetting(key, value.ToString());
	}

	/// <summary>
	/// Sets a float user value.
	/// </summary>
	[DebuggerHidden]
	public static void SetUserFloat(string key, float value)
	{
		SetUserSetting(key, value.ToString());
	}

	/// <summary>
	/// Sets an enum user value if it is defined.
	/// </summary>
	[DebuggerHidden]
	public static void SetUserEnum<T>(string key, T value)
	{
		// Undefined enum values are ignored, leaving any previous value in place.
		if (Enum.IsDefined(typeof(T), value))
		{
			SetUserSetting(key, value.ToString());
		}
	}

	/// <summary>
	/// Removes a user setting if it exists.
	/// </summary>
	[DebuggerHidden]
	public static void RemoveUserSetting(string key)
	{
		if (_DorbevoUser.SimpleSettings.ContainsKey(key))
		{
			_DorbevoUser.SimpleSettings.Remove(key);

		}
	}

	/// <summary>
	/// Gets the list of files to omit for the passed in folder
	/// </summary>
	[DebuggerHidden]
	public static List<string> GetFilesToOmit(string folder)
	{
		// Returns the stored list itself, so a caller's changes alter the saved data. For an
		// unknown folder it returns a new empty list that is not stored.
		if (_DorbevoUser.FilesToOmit != null && _DorbevoUser.FilesToOmit.ContainsKey(folder)) {
			return _DorbevoUser.FilesToOmit[folder];
		}
		return new List<string>();
	}

	/// <summary>
	/// Sets the list of files to omit for the passed in folder.
	/// </summary>
	[DebuggerHidden]
	public static void SetFilesToOmit(string folder, List<string> files)
	{
		// When FilesToOmit is null, as after JSON without that member, the call does nothing.
		// Otherwise the caller's list is stored as given.
		if (_DorbevoUser.FilesToOmit != null)
		{
			if (_DorbevoUser.FilesToOmit.ContainsKey(folder))
			{
				_DorbevoUser.FilesToOmit[folder] = files;
			}
			else
			{
				_DorbevoUser.FilesToOmit.Add(folder, files);
			}
		}

	}

	/// <summary>
	/// Adds or sets a folder's assumed resolved assemblies for snippets.
	/// </summary>
	public static void SetResolvedAssembly(string folder, string name, string assemblyPath)
	{
		// Keeps at most one pair per assembly name within a folder. Passing the same name and path
		// again changes nothing. Passing a known name with a new path removes the old pair and
		// appends the new one at the end.
		if (!_DorbevoUser.ResolvedAssemblies.ContainsKey(folder))
		{
			_DorbevoUser.ResolvedAssemblies.Add(folder, new List<KeyValuePair<string, string>>());
		}

		KeyValuePair<string, string> name_pair = new KeyValuePair<string, string>(name, assemblyPath);
		// Contains compares both key and value, so only an exact duplicate pair is skipped.
		if (_DorbevoUser.ResolvedAssemblies[folder].Contains(name_pair) == false)
		{
			KeyValuePair<string, string> deleteKVP = new KeyValuePair<string, string>();
			var name_exists = false;
			// Finds the earlier pair with the same name but a different path, which must be
			// removed before the new pair is added.
			foreach (KeyValuePair<string, string> kvp in _DorbevoUser.ResolvedAssemblies[folder])
			{
				if (kvp.Key == name)
				{
					deleteKVP = kvp;
					name_exists = true;
					break;
				}
			}
			//remove the pair with the same key before adding the new one.
			if (name_exists)
			{
				// Removes by value, which removes the first pair equal to the one found.
				_DorbevoUser.ResolvedAssemblies[folder].Remove(deleteKVP);
			}
			_DorbevoUser.ResolvedAssemblies[folder].Add(name_pair);
		}
	}

	public static string GetResolvedAssembly(string folder, string name)
	{
		KeyValuePair<string, string> pair;
		// The folder's own entry takes priority.
		if (_DorbevoUser.ResolvedAssemblies.ContainsKey(folder) && FindPair((name), _DorbevoUser.ResolvedAssemblies[folder], out pair))
		{
			return pair.Value;
		}

		//if there is no assembly entry, attempt "lastused"
		KeyValuePair<string, string> pair_lastused;
		// Falls back to the LastUsedKey entry when the folder has no pair for the name.
		if (_DorbevoUser.ResolvedAssemblies.ContainsKey(LastUsedKey) && FindPair((name), _DorbevoUser.ResolvedAssemblies[LastUsedKey], out pair_lastused))
		{
			return pair_lastused.Value;
		}

		// "" means no path is known for the name.
		return "";
	}

	/// <summary>
	/// Adds or sets a history item and optional note for the passed in file location.
	/// </summary>
	public static void AddHistoryItem(string filePath, string userNote, int notes, int warnings, int todos)
	{
		string cnt_str = notes.ToString() + "@" + warnings.ToString() + "@" + todos.ToString() + "@" + DateTime.Now.ToShortDateString();
		if (!_DorbevoUser.HistoryItems.ContainsKey(filePath))
		{
			_DorbevoUser.HistoryItems.Add(filePath, new List<KeyValuePair<string, string>>());
		}
		// Each file keeps one entry per note text. Re-adding the same note removes the old one,
		// and the new one goes at the end.
		if (FindPair((userNote), _DorbevoUser.HistoryItems[filePath], out KeyValuePair<string, string> dupe_pair)) {
			_DorbevoUser.HistoryItems[filePath].Remove(dupe_pair);
		}

		// The user note is the pair's key and the counts are its value.
		KeyValuePair<string, string> hist_item = new KeyValuePair<string, string>(userNote, cnt_str);
		_DorbevoUser.HistoryItems[filePath].Add(hist_item);
	}

	/// <summary>
	/// Removes the history item if it exists
	/// </summary>
	public static void RemoveHistoryItem(string filePath)
	{
		// Removes every note for the file at once.
		if (_DorbevoUser.HistoryItems.ContainsKey(filePath))
		{
			_DorbevoUser.HistoryItems.Remove(filePath);
		}
	}

	public static void ClearHistory()
	{
		// Clears the history in memory only. SaveUserSettings must run to persist it.
		_DorbevoUser.HistoryItems.Clear();
	}

	public static System.Collections.Generic.List<string[]> HistoryEntries
	{
		get
		{
			// Flattens the history into one row per note: file path, note, date text and formatted
			// counts. Files come in dictionary order and notes in insertion order.
			List<string[]> hist = new List<string[]>();
			string[] spl;
			foreach (var key in _DorbevoUser.HistoryItems.Keys)
			{
				string fileName = "";
				// A file with several notes produces several rows that share the same path.
				foreach (var kvp in _DorbevoUser.HistoryItems[key])
				{
					var userNote = kvp.Key;
					fileName = userNote;
					var description = kvp.Value;
					//for legacy do check
					string notes, warnings, todos, date_text;
					// A value with fewer than three '@' parts gives empty counts and an empty
					// date.
					if ((spl = description.Split(new char[]{'@'})).Length >= 3)
					{
						notes = spl[0];
						warnings = spl[1];
						todos = spl[2];
						// Only a value with exactly four parts has a date. With three parts, or
						// more than four, the date stays empty.
						if (spl.Length == 4)
						{
							date_text = spl[3];
						}
						else
						{
							date_text = "";
						}
					}
					else
					{
						notes = "";
						warnings = "";
						todos = "";
						date_text = "";
					}
					// Columns: file path, user note, date text, formatted counts.
					string[] entry = new string[] {key, userNote, date_text, FormatNoteCounts(notes, (warnings), todos)};
					hist.Add(entry);
				}
			}
			return hist;
		}
	}

	/// <summary>
	/// Formats the string of numbers such as 3@4@9 to read 3 notes, 4 warnings, & 9 ToDo's
	/// </summary>
	private static string FormatNoteCounts(string notes, string warnings, string todos)
	{
		bool n = notes != "0";
		bool w = warnings != "0";
		bool t = todos != "0";

		string ret = "";
		if (n)
		{
			if (notes == "1")
			{
				ret += "1 note";
			}
			else
			{
				ret += notes + " notes";
			}

		}
		if (w)
		{
			if (n && t)
			{
				ret += ", ";
			}
			else if (n && !t)
			{
				ret += " & ";
			}

			if (warnings == "1")
			{
				ret += "1 warning";
			}
			else
			{
				ret += warnings + " warnings";
			}

		}
		if (t)
		{
			if (n && w)
			{
				ret += ", & ";
			}
			else if (n || w)
			{
				ret += " & ";
			}

			if (todos == "1")
			{
				ret += "1 'ToDo' note";
			}
			else
			{
				ret += todos + " 'ToDo' notes";
			}
		}
		return ret;
	}

	private static void ImportFunctionReplacements(string text)
	{
		int startIndex = _g3044._g3053(text, ("<" + "function_replacements" + ">"));
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			// The store is cleared only when the section is found with a closing tag; otherwise
			// the current entries stay.
			if ((backStartIndex = _g3044._g3053(text, ("</" + "function_replacements"), startIndex)) > -1)
			{
				// Clears the store before the blocks are re-added.
				_g608._g610();
				int i = startIndex;
				while ((i = _g3044._g3053(text, "<function>", i + 1)) > -1 && (i < backStartIndex))
				{
					int current_item_start_index = _g3044._g3053(text, "</function>", i);
					if (current_item_start_index == -1)
					{
						break;
					}
					// Each field is looked up between the block's opening tag and its </function>,
					// so a field missing from this block reads as "" rather than coming from the
					// next block.
					string function_name = GetElementValue((text), ("function_name"), i, current_item_start_index);
					string function_namespace = GetElementValue((text), ("function_namespace"), i, current_item_start_index);
					string replacement_member = GetElementValue((text), ("replacement_member"), i, current_item_start_index);
					// Numeric fields are converted through ElvaLin_g2736._g2763.
					int min_args = ElvaLin_g2736._g2763(GetElementValue((text), ("min_args"), i, current_item_start_index));
					int max_args = ElvaLin_g2736._g2763(GetElementValue((text), ("max_args"), i, current_item_start_index));
					// Only the exact text "true" gives true. Any other value, including a missing
					// one, reads as false.
					bool convert_to_instance = GetElementValue((text), ("convert_to_instance"), i, current_item_start_index) == "true";
					bool convert_to_method = GetElementValue((text), ("convert_to_method"), i, current_item_start_index) == "true";
					int position_of_arg_becoming_instance = ElvaLin_g2736._g2763(GetElementValue((text), ("position_of_arg_becoming_instance"), i, current_item_start_index));
					string static_member_class = GetElementValue((text), ("static_member_class"), i, current_item_start_index);

					// Arguments are passed in the constructor's order, which differs from the tag
					// order in the file.
					_g608.ElvaLin_g611(new _g925(function_name, function_namespace, min_args, max_args, convert_to_instance, convert_to_method, replacement_member, static_member_class, position_of_arg_becoming_instance));

					// Resumes after the closing tag, so the next search finds the following block.
					i = current_item_start_index;
				}
			}


		}
	}

	private static string FunctionReplacementsText
	{
		get
		{
			// NEEDS TO STAY IN SYNC WITH ImportFunctionReplacements() method.

			StringBuilder function_replacements_text = new StringBuilder();

			// Each <function> block gets its own set of tags, and blocks are separated by one
			// blank line.
			function_replacements_text.Append("\r\n" + ("  <function_replacements>"));

			// Used so that the blank line goes between items only, not before the first one.
			bool firstItem = true;

			foreach (_g925 funcItem in _g608._g612)
			{
				if (firstItem)
				{
					firstItem = false;
				}
				else
				{
					function_replacements_text.Append("\r\n");
				}

				function_replacements_text.Append("\r\n" + ("    <function>"));
				function_replacements_text.Append("\r\n" + (("      <function_name>") + (funcItem.ElvaLin_g926) + ("</function_name>")));

				function_replacements_text.Append("\r\n" + (("      <function_namespace>") + (funcItem._g927) + ("</function_namespace>")));

				function_replacements_text.Append("\r\n" + (("      <replacement_member>") + (funcItem._g932) + ("</replacement_member>")));

				function_replacements_text.Append("\r\n" + (("      <min_args>") + (funcItem._g928.ToString()) + ("</min_args>")));
				function_replacements_text.Append("\r\n" + (("      <max_args>") + (funcItem._g929.ToString()) + ("</max_args>")));
				function_replacements_text.Append("\r\n" + (("      <convert_to_instance>") + ((funcItem._g930 ? "true" : "false")) + ("</convert_to_instance>")));
				function_replacements_text.Append("\r\n" + (("      <convert_to_method>") + ((funcItem.ElvaLin_g931 ? "true" : "false")) + ("</convert_to_method>")));
				function_replacements_text.Append("\r\n" + (("      <position_of_arg_becoming_instance>") + (funcItem._g934.ToString()) + ("</position_of_arg_becoming_instance>")));

				function_replacements_text.Append("\r\n" + (("      <static_member_class>") + (funcItem._g933) + ("</static_member_class>")));

				function_replacements_text.Append("\r\n" + ("    </function>"));
			}

			function_replacements_text.Append("\r\n" + ("  </function_replacements>"));

			return function_replacements_text.ToString();
		}
	}

	private static void ImportStringReplacements(string text)
	{
		// Same scheme as the function replacements. The store is cleared and refilled only when
		// the section opens and closes.
		int startIndex = _g3044._g3053(text, ("<" + "string_replacements" + ">"));
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, ("</" + "string_replacements"), startIndex)) > -1)
			{
				// Clears the store before the blocks are re-added.
				StringReplacements._g3067();
				int i = startIndex;
				// Each <replacement> block is read between its opening tag and the following
				// </replacement>.
				while ((i = _g3044._g3053(text, "<replacement>", i + 1)) > -1 && (i < backStartIndex))
				{
					int current_item_start_index = _g3044._g3053(text, "</replacement>", i);
					if (current_item_start_index == -1)
					{
						break;
					}

					string find = GetElementValue((text), ("find"), i, current_item_start_index);
					string replace = GetElementValue((text), ("replace"), i, current_item_start_index);
					bool active = GetElementValue((text), ("active"), i, current_item_start_index) == "true";
					bool regex = GetElementValue((text), ("regex"), i, current_item_start_index) == "true";
					bool match_case = GetElementValue((text), ("match_case"), i, current_item_start_index) == "true";
					bool match_in_string_literals = GetElementValue((text), ("match_in_string_literals"), i, current_item_start_index) == "true";
					bool match_in_comments = GetElementValue((text), ("match_in_comments"), i, current_item_start_index) == "true";
					bool match_whole_word = GetElementValue((text), ("match_whole_word"), i, current_item_start_index) == "true";
					bool post_conversion = GetElementValue((text), ("post_conversion"), i, current_item_start_index) == "true";

					// The constructor takes the flags in a different order from the tags: active,
					// post_conversion, match_case, match_whole_word, match_in_comments,
					// match_in_string_literals, regex. Any new field has to be added to both this
					// call and the writer.
					StringReplacements._g3068(new StringReplacements.ElvaLin_g3056((find), (replace), (active), (post_conversion), (match_case), (match_whole_word), (match_in_comments), (match_in_string_literals), (regex)));

					// Resumes after the closing tag, so the next search finds the following block.
					i = current_item_start_index;
				}
			}


		}
	}

	private static string StringReplacementsText
	{
		get
		{
			// NEEDS TO STAY IN SYNC WITH ImportStringReplacements() method.
			StringBuilder string_replacements_text = new StringBuilder();

			// Find and replace texts are written as stored.
			string_replacements_text.Append("\r\n" + ("  <string_replacements>")); //first item not prepended.

			bool firstItem = true;

			foreach (StringReplacements.ElvaLin_g3056 replacement_item in StringReplacements.ElvaLin_g3066)
			{
				if (firstItem == false)
				{
					string_replacements_text.Append("\r\n");
				}
				else
				{
					firstItem = false;
				}

				string_replacements_text.Append("\r\n" + ("    <replacement>"));
				string_replacements_text.Append("\r\n" + (("      <find>") + (replacement_item._g3057) + ("</find>")));
				string_replacements_text.Append("\r\n" + (("      <replace>") + (replacement_item._g3058) + ("</replace>")));
				string_replacements_text.Append("\r\n" + (("      <active>") + ((replacement_item._g2535 ? "true" : "false")) + ("</active>")));
				string_replacements_text.Append("\r\n" + (("      <regex>") + ((replacement_item._g3064 ? "true" : "false")) + ("</regex>")));
				string_replacements_text.Append("\r\n" + (("      <match_case>") + ((replacement_item._g3060 ? "true" : "false")) + ("</match_case>")));
				string_replacements_text.Append("\r\n" + (("      <match_in_string_literals>") + ((replacement_item._g3063 ? "true" : "false")) + ("</match_in_string_literals>")));
				string_replacements_text.Append("\r\n" + (("      <match_in_comments>") + ((replacement_item._g3062 ? "true" : "false")) + ("</match_in_comments>")));
				string_replacements_text.Append("\r\n" + (("      <match_whole_word>") + ((replacement_item.ElvaLin_g3061 ? "true" : "false")) + ("</match_whole_word>")));
				string_replacements_text.Append("\r\n" + (("      <post_conversion>") + ((replacement_item._g3059 ? "true" : "false")) + ("</post_conversion>")));
				string_replacements_text.Append("\r\n" + ("    </replacement>"));
			}

			string_replacements_text.Append("\r\n" + ("  </string_replacements>"));

			return string_replacements_text.ToString();
		}
	}

	/// <summary>
	/// The body is empty, so a command line options section is never read back.
	/// </summary>
	private static void ImportCommandLineOptions(string text)
	{
	}

	private static string CommandLineOptionsText //Only relevant to C++ and C converter version
	{
		get
		{
			// Always empty, so the written options have only an empty line where this section
			// would be.
			return "";
		}
	}

	private static void ImportTypeReplacements(string text)
	{
		// Reads each <type> block into TypeReplacements and its nested <member> blocks into
		// MemberReplacements under that type.
		int startIndex = _g3044._g3053(text, ("<" + "type_replacements" + ">"));
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, ("</" + "type_replacements"), startIndex)) > -1)
			{
				// Both stores are cleared together, and only when the section is found with a
				// closing tag.
				TypeReplacements._g3474();
				MemberReplacements.ElvaLin_g2641();
				int i = startIndex;
				// Other sections also use <type> tags, so the search is started at this section's
				// own opening tag and bounded by its closing tag.
				while ((i = _g3044._g3053(text, "<type>", i + 1)) > -1 && (i < backStartIndex))
				{
					int current_item_start_index = _g3044._g3053(text, "</type>", i);
					if (current_item_start_index == -1)
					{
						break;
					}

					string original_type = GetElementValue((text), ("original_type"), i, current_item_start_index);
					string replacement_type = GetElementValue((text), ("replacement_type"), i, current_item_start_index);

					// Both names are passed by ref to _g3477 before the type is registered.
					// Whatever it leaves in original_type is the key the members below are stored
					// under.
					TypeReplacements._g3477(ref original_type, ref replacement_type);
					TypeReplacements.ElvaLin_g3476(original_type, replacement_type);

					int j = i;
					// "<member>" with its '>' does not match the enclosing "<members>" tag. The
					// search is bounded by this type's </type>, so members never spill into the
					// next type.
					while ((j = _g3044._g3053(text, "<member>", j + 1)) > -1 && (j < current_item_start_index))
					{
						int current_member_item_start_index = _g3044._g3053(text, "</member>", j);
						if (current_member_item_start_index == -1)
						{
							break;
						}

						string original_name = GetElementValue((text), ("original_name"), j, current_member_item_start_index);
						bool original_instance = GetElementValue((text), ("original_instance"), j, current_member_item_start_index) == "true";
						bool original_method = GetElementValue((text), ("original_method"), j, current_member_item_start_index) == "true";
						bool original_constructor = GetElementValue((text), ("original_constructor"), j, current_member_item_start_index) == "true";
						int original_argument_count = ElvaLin_g2736._g2763(GetElementValue((text), ("original_argument_count"), j, current_member_item_start_index));
						bool include_commented_original_statement = GetElementValue((text), ("include_commented_original_statement"), j, current_member_item_start_index) == "true";
						int argument_becoming_instance = ElvaLin_g2736._g2763(GetElementValue((text), ("argument_becoming_instance"), j, current_member_item_start_index));

						string replacement_name = GetElementValue((text), ("replacement_name"), j, current_member_item_start_index);
						bool replacement_instance = GetElementValue((text), ("replacement_instance"), j, current_member_item_start_index) == "true";
						bool replacement_method = GetElementValue((text), ("replacement_method"), j, current_member_item_start_index) == "true";
						bool replacement_constructor = GetElementValue((text), ("replacement_constructor"), j, current_member_item_start_index) == "true";
						string replacement_class = GetElementValue((text), ("replacement_class"), j, current_member_item_start_index);
						string replacement_argument_list = GetElementValue((text), ("replacement_argument_list"), j, current_member_item_start_index);

						// Registers each member entry under the type's original name as it was
						// after _g3477.
						MemberReplacements._g2642((original_type), new ElvaLin_g2611(original_name, original_instance, original_method, original_constructor, original_argument_count, replacement_name, replacement_instance, replacement_method, replacement_constructor, replacement_class, argument_becoming_instance, include_commented_original_statement, replacement_argument_list));


						j = current_member_item_start_index;
					}

					// Moves past this type so that its members are not scanned again.
					i = current_item_start_index;
				}
			}


		}
	}

	private static string TypeReplacementsText
	{
		get
		{
			// NEEDS TO STAY IN SYNC WITH ImportTypeReplacements() method.
			StringBuilder string_replacements_text = new StringBuilder();

			// For each replaced type, writes its replacement and then its members, taken from
			// MemberReplacements under the same original type name.
			string_replacements_text.Append("\r\n" + ("  <type_replacements>")); //first item not prepended.

			bool firstItem = true;

			foreach (string type_replacement in TypeReplacements._g3478)
			{
				if (firstItem)
				{
					firstItem = false;
				}
				else
				{
					string_replacements_text.Append("\r\n");
				}

				string_replacements_text.Append("\r\n" + ("    <type>"));
				string_replacements_text.Append("\r\n" + (("      <original_type>") + (type_replacement) + ("</original_type>")));
				string_replacements_text.Append("\r\n" + (("      <replacement_type>") + (TypeReplacements._g3480(type_replacement)) + ("</replacement_type>")));

				string_replacements_text.Append("\r\n" + ("      <members>"));

				// A type without member entries still gets an empty <members> element.
				IReadOnlyDictionary<string, List<ElvaLin_g2611>> this_origMember = MemberReplacements._g2643;
				if (this_origMember.ContainsKey(type_replacement))
				{
					bool firstMemberItem = true;
					foreach (ElvaLin_g2611 replacement_member_item in this_origMember[type_replacement])
					{
						if (firstMemberItem)
						{
							firstMemberItem = false;
						}
						else
						{
							string_replacements_text.Append("\r\n");
						}

						string_replacements_text.Append("\r\n" + ("        <member>"));
						string_replacements_text.Append("\r\n" + (("          <original_name>") + (replacement_member_item._g2613) + ("</original_name>")));
						string_replacements_text.Append("\r\n" + (("          <original_instance>") + ((replacement_member_item._g2614 ? "true" : "false")) + ("</original_instance>")));
						string_replacements_text.Append("\r\n" + (("          <original_method>") + ((replacement_member_item._g2615 ? "true" : "false")) + ("</original_method>")));
						string_replacements_text.Append("\r\n" + (("          <original_constructor>") + ((replacement_member_item.ElvaLin_g2616 ? "true" : "false")) + ("</original_constructor>")));
						string_replacements_text.Append("\r\n" + (("          <original_argument_count>") + (replacement_member_item._g2617.ToString()) + ("</original_argument_count>")));
						string_replacements_text.Append("\r\n" + (("          <include_commented_original_statement>") + ((replacement_member_item._g2622 ? "true" : "false")) + ("</include_commented_original_statement>")));
						string_replacements_text.Append("\r\n" + (("          <argument_becoming_instance>") + (replacement_member_item._g934.ToString()) + ("</argument_becoming_instance>")));

						string_replacements_text.Append("\r\n" + (("          <replacement_name>") + (replacement_member_item._g932) + ("</replacement_name>")));
						string_replacements_text.Append("\r\n" + (("          <replacement_instance>") + ((replacement_member_item._g2618 ? "true" : "false")) + ("</replacement_instance>")));
						string_replacements_text.Append("\r\n" + (("          <replacement_method>") + ((replacement_member_item._g2619 ? "true" : "false")) + ("</replacement_method>")));
						string_replacements_text.Append("\r\n" + (("          <replacement_constructor>") + ((replacement_member_item._g2620 ? "true" : "false")) + ("</replacement_constructor>")));
						string_replacements_text.Append("\r\n" + (("          <replacement_class>") + (replacement_member_item.ElvaLin_g2621) + ("</replacement_class>")));
						string_replacements_text.Append("\r\n" + (("          <replacement_argument_list>") + (replacement_member_item._g2623) + ("</replacement_argument_list>")));

						string_replacements_text.Append("\r\n" + ("        </member>"));
					}
				}

				// Closes the members element, whether or not any members were written.
				string_replacements_text.Append("\r\n" + ("      </members>"));

				string_replacements_text.Append("\r\n" + ("    </type>"));
			}

			string_replacements_text.Append("\r\n" + ("  </type_replacements>"));

			return string_replacements_text.ToString();
		}
	}

	private static string ProjectGroupsText
	{
		get
		{
			// project groups items

			StringBuilder project_groups_text = new StringBuilder();
			// Each group is written with its name and its (source project, target folder) pairs,
			// in the order they are stored.
			project_groups_text.Append("\r\n" + ("  <project_groups>"));
			bool firstItem = true;

			foreach (string groupName in _projectGroups.Keys)
			{
				if (firstItem == false)
				{
					project_groups_text.Append("\r\n");
				}
				else
				{
					firstItem = false;
				}

				project_groups_text.Append("\r\n" + ("    <group>"));
				project_groups_text.Append("\r\n" + (("      <group_name>") + (groupName) + ("</group_name>")));

				project_groups_text.Append("\r\n" + ("      <project_folder_pairs>"));

				bool firstFolderItem = true;

				foreach (KeyValuePair<string, string> project_folder_pair in _projectGroups[groupName])
				{
					if (firstFolderItem == false)
					{
						project_groups_text.Append("\r\n");
					}
					else
					{
						firstFolderItem = false;
					}

					project_groups_text.Append("\r\n" + ("        <project_folder_pair>"));
					project_groups_text.Append("\r\n" + (("          <source_project>") + (project_folder_pair.Key) + ("</source_project>")));
					project_groups_text.Append("\r\n" + (("          <target_folder>") + (project_folder_pair.Value) + ("</target_folder>")));
					project_groups_text.Append("\r\n" + ("        </project_folder_pair>"));
				}

				project_groups_text.Append("\r\n" + ("      </project_folder_pairs>"));

				project_groups_text.Append("\r\n" + ("    </group>"));
			}


			project_groups_text.Append("\r\n" + ("  </project_groups>"));
			return project_groups_text.ToString();
		}
	}

	private static void ImportProjectGroups(string text)
	{
		// Groups are replaced only when the section opens and closes. A missing section keeps the
		// current groups.
		int startIndex = _g3044._g3053(text, ("<" + "project_groups" + ">"));
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, ("</" + "project_groups"), startIndex)) > -1)
			{
				// The dictionary is readonly, so it is cleared in place.
				_projectGroups.Clear();
				int i = startIndex;
				while ((i = _g3044._g3053(text, "<group>", i + 1)) > -1 && (i < backStartIndex))
				{
					int current_item_start_index = _g3044._g3053(text, "</group>", i);
					if (current_item_start_index == -1)
					{
						break;
					}
					string group_name = GetElementValue((text), ("group_name"), i, current_item_start_index);
					// A repeated group name makes Add throw. ImportOptions then catches the
					// exception, and the groups read so far stay.
					_projectGroups.Add(group_name, new List<KeyValuePair<string, string>>());

					int j = i;
					while ((j = _g3044._g3053(text, "<project_folder_pair>", j + 1)) > -1 && (j < current_item_start_index))
					{
						int current_pair_item_start_index = _g3044._g3053(text, "</project_folder_pair>", j);
						if (current_pair_item_start_index == -1)
						{
							break;
						}

						string source_project = GetElementValue((text), ("source_project"), j, current_pair_item_start_index);
						string target_folder = GetElementValue((text), ("target_folder"), j, current_pair_item_start_index);

						// Pairs are added in file order, and repeated source projects within a
						// group are kept as read.
						_projectGroups[group_name].Add(new KeyValuePair<string, string>(source_project, target_folder));


						j = current_pair_item_start_index;
					}

					i = current_item_start_index;
				}
			}


		}

	}



	/// <summary>
	/// Gets the set of project folder pairs for the passed in group name.
	/// </summary>
	public static List<KeyValuePair<string, string>> GetProjectGroup(string groupName)
	{
		// Returns the stored list itself, so callers can change it directly. It returns null when
		// the group is unknown.
		if (_projectGroups.ContainsKey(groupName))
		{
			return _projectGroups[groupName];
		}

		return null;
	}

	/// <summary>
	/// The sorted names of the project groups.
	/// </summary>
	public static List<string> SortedProjectGroupNames
	{
		get
		{
			// Copies the keys into a new list so that sorting does not touch the dictionary.
			List<string> ds_ret = new List<string>();

			foreach (string k in _projectGroups.Keys)
			{
				ds_ret.Add(k);
			}

			//sort
			if (ds_ret.Count > 0)
			{
				// Sorts with the default string comparer.
				ds_ret.Sort();
			}
			return ds_ret;
		}
	}

	/// <summary>
	/// This is used for the UI where the user can select from a list of groups to edit.
	/// </summary>
	public static Dictionary<string, List<KeyValuePair<string, string>>>.KeyCollection ProjectGroupNames
	{
		get
		{
			// Returns the live key collection. It reflects later additions and removals, and
			// enumerating it while groups are added or removed throws.
			return _projectGroups.Keys;
		}
	}


	/// <summary>
	/// Updates the group name in the dictionary.
	/// </summary>
	public static void RenameProjectGroup(string oldName, string newName)
	{
		// Does nothing if the old name is missing or the new name is taken. The same pair list
		// moves to the new name.
		if (_projectGroups.ContainsKey(oldName) && ! _projectGroups.ContainsKey(newName))
		{
			List<KeyValuePair<string, string>> val = _projectGroups[oldName];
			_projectGroups.Remove(oldName);
			_projectGroups.Add(newName, val);
		}
	}

	/// <summary>
	/// Deletes the group if it exists from the settings.
	/// </summary>
	public static void DeleteProjectGroup(string groupName)
	{
		if (_projectGroups.ContainsKey(groupName))
		{
			_projectGroups.Remove(groupName);

		}
	}

	/// <summary>
	/// Determines if the group name exists in the Settings.
	/// </summary>
	public static bool ProjectGroupExists(string groupName)
	{
		return _projectGroups.ContainsKey((groupName));
	}

	/// <summary>
	/// Deletes the source project path from the pair list for the group.
	/// </summary>
	public static void RemoveProjectFromGroup(string groupName, string sourceProject)
	{
		KeyValuePair<string, string> pair;
		// Removes only the first pair whose source project matches.
		if (_projectGroups.ContainsKey(groupName) && FindPair(sourceProject, _projectGroups[groupName], out pair))
		{
			_projectGroups[groupName].Remove(pair);

			return;

		}
	}

	public static bool GroupContainsProject(string groupName, string sourceProject)
	{
		// Matches on the source project only; the target folder is not compared.
		if (_projectGroups.ContainsKey(groupName) && FindPair(sourceProject, _projectGroups[groupName]))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Creates an empty group if the dictionary doesn't already have the key.
	/// </summary>
	public static void AddProjectGroup(string groupName)
	{
		// An existing group is left unchanged.
		if (!_projectGroups.ContainsKey(groupName))
		{
			_projectGroups.Add(groupName, new List<KeyValuePair<string, string>>());
		}
	}

	/// <summary>
	/// We append a source to target folder pair to the group id and don't allow duplicates
	/// </summary>
	public static void AddProjectFolderPair(string groupName, string sourceProject, string targetFolder)
	{
		// Creates the group on demand. A second pair with an already listed source project is
		// ignored, even with a different target, so the first target is kept.
		if (!_projectGroups.ContainsKey(groupName))
		{
			_projectGroups.Add(groupName, new List<KeyValuePair<string, string>>());
		}

		//ignore dupes
		if (FindPair((sourceProject), _projectGroups[groupName]))
		{
			return;
		}
		_projectGroups[groupName].Add(new KeyValuePair<string, string>(sourceProject, targetFolder));
	}

	/// <summary>
	/// Holds a list of types to bypass during conversion.
	/// </summary>
	public static List<string> BypassConversionTypes
	{
		get
		{
			// Returns the live list. Assigning a new list replaces what the next save writes.
			return _bypassConversionTypes;
		}
		set
		{
			_bypassConversionTypes = value;
		}
	}

	private static string BypassConversionTypesText
	{
		get
		{
			// bypassed conversion types

			StringBuilder bypassed_text = new StringBuilder();
			// One <type> element per bypassed type, written in list order.
			bypassed_text.Append("\r\n" + ("  <bypass_conversion_types>"));
			foreach (string type_name in _bypassConversionTypes)
			{
				bypassed_text.Append("\r\n" + ("    <type>") + (type_name) + ("</type>"));
			}

			bypassed_text.Append("\r\n" + ("  </bypass_conversion_types>"));
			return bypassed_text.ToString();
		}
	}

	private static bool ShouldWriteCommonOptions
	{
		get
		{
			// True only when none of four App flags is set. It decides whether type replacements
			// are written and read.
			return ! App.ElvaLin_g21 && ! App._g22 && ! App._g43 && ! App._g47;
		}
	}

	private static bool ShouldWriteDotNetSnippetAndFolderOptions
	{
		get
		{
			// Needs App._g48 and neither of two other flags set. It decides whether project groups
			// are written and read.
			return App._g48 && ! App._g43 && ! App._g47;
		}

	}

	private static bool ShouldWriteDotNetCoreAndJavaOptions
	{
		get
		{
			// True when any of seven App flags is set. It decides whether bypass conversion types
			// are written, read and cleared.
			return App._g28 || App._g27 || App._g29 || App.ElvaLin_g31 || App._g34 || App._g30 || App._g33;
		}
	}

	private static void ImportBypassConversionTypes(string text)
	{
		// Same section scheme as the other lists. It starts from this section's own tag because
		// other sections also use <type>.
		int startIndex = _g3044._g3053(text, ("<" + "bypass_conversion_types" + ">"));
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, "</" + "bypass_conversion_types", startIndex)) > -1)
			{
				_bypassConversionTypes.Clear();
				int i = startIndex;
				// Only opening tags before the section's closing tag are read, so <type> elements
				// of later sections are not collected.
				while ((i = _g3044._g3053(text, "<" + "type" + ">", i + 1)) > -1 && (i < backStartIndex))
				{
					int close_item_start_index = _g3044._g3053(text, "</type>", i);
					if (close_item_start_index == -1)
					{
						break;
					}
					// The value comes from between this <type> and the closing tag found for it.
					string type_name = GetElementValue(text, "type", i, close_item_start_index);

					_bypassConversionTypes.Add(type_name);
				}
			}
		}
	}

	//marks each occurrence of a bypassed type (and of its unqualified name) in the text
	public static void MarkBypassedTypes(ref string text)
	{
		// For each bypassed type, inserts the marker after every case-insensitive match of the
		// full name and then after every match of the part after its last dot. A qualified name
		// matched in the first pass gets a second marker in the second.
		foreach (string bypassed_item in _bypassConversionTypes)
		{

			// Each search starts one past the previous match, so the text grown by an insertion is
			// scanned onward, not from the start.
			int match_index = -1;
			//perform a case-insensitive search
			while ((match_index = ElvaLin_g3076._g3123(text, (bypassed_item), match_index + 1, true)) > -1)
			{
				//mark it as a bypass so we know later:
				text = text.Insert((match_index + bypassed_item.Length), BypassConversionMarker);
			}

			// A name without a dot gets only the full-name pass.
			int lastIndexOfDot = bypassed_item.LastIndexOf('.');
			if (lastIndexOfDot > -1)
			{
				string type_by_itself = bypassed_item.Substring(lastIndexOfDot + 1);

				match_index = -1;
				while ((match_index = ElvaLin_g3076._g3123(text, (type_by_itself), match_index + 1, true)) > -1)
				{
					// Inserting right after the name keeps the match findable later by the marker
					// that follows it.
					text = text.Insert((match_index + type_by_itself.Length), BypassConversionMarker);
				}
			}


		}

	}

	//removes the bypass markers after conversion
	public static void RemoveBypassMarkers(ref string text)
	{
		// Removes every marker in one pass, however many were inserted at the same spot.
		text = text.Replace(BypassConversionMarker, "");
	}

	/// <summary>
	/// Holds a list of assumed imports for snippet conversions
	/// </summary>
	public static List<string> AssumedImportedNamespaces
	{
		get
		{
			return _assumedImportedNamespaces;
		}
		set
		{
			_assumedImportedNamespaces = value;
		}
	}

	private static string AssumedImportedNamespacesText
	{
		get
		{
			// Assumed imported namespaces

			StringBuilder assumed_namespaces_text = new StringBuilder();
			// One <namespace> element per entry, written in list order.
			assumed_namespaces_text.Append("\r\n" + ("  <assumed_imported_namespaces>"));
			foreach (string s in _assumedImportedNamespaces)
			{
				assumed_namespaces_text.Append("\r\n" + ("    <namespace>") + (s) + ("</namespace>"));
			}

			assumed_namespaces_text.Append("\r\n" + ("  </assumed_imported_namespaces>"));
			return assumed_namespaces_text.ToString();
		}
	}

	private static void ImportAssumedImportedNamespaces(string text)
	{
		// The list is replaced only when the section opens and closes; otherwise the current list
		// stays.
		int startIndex = _g3044._g3053(text, "<" + "assumed_imported_namespaces" + ">");
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, "</" + "assumed_imported_namespaces", startIndex)) > -1)
			{
				_assumedImportedNamespaces.Clear();
				int i = startIndex;
				while ((i = _g3044._g3053(text, "<" + "namespace" + ">", i + 1)) > -1 && (i < backStartIndex))
				{
					int close_item_start_index = _g3044._g3053(text, "</namespace>", i);
					if (close_item_start_index == -1)
					{
						break;
					}
					string _namespace = GetElementValue(text, "namespace", i, close_item_start_index);

					_assumedImportedNamespaces.Add(_namespace);
				}
			}


		}
	}

	public static void UpgradeLegacySettings()
	{
	}


	/// <summary>
	/// Holds the assembly names for .NET Framework snippet and folder conversions.
	/// </summary>
	public static List<string> DotNetFrameworkAssemblies
	{
		get
		{
			return _dotNetFrameworkAssemblies;
		}
		set
		{
			_dotNetFrameworkAssemblies = value;
		}
	}

	private static string DotNetFrameworkAssembliesText
	{
		get
		{
			StringBuilder item_text = new StringBuilder();

			// Both assembly lists use <assembly_name> items. Each importer is limited to its own
			// section's closing tag.
			item_text.Append("\r\n"+("  <dotnetframework_snippet_and_folder_assemblies>"));

			foreach (string text in _dotNetFrameworkAssemblies)
			{
				item_text.Append("\r\n"+("    <assembly_name>")+(text)+("</assembly_name>"));
			}

			item_text.Append("\r\n"+("  </dotnetframework_snippet_and_folder_assemblies>"));

			return item_text.ToString();
		}
	}

	private static void ImportDotNetFrameworkAssemblies(string text)
	{
		// Items before this section's closing tag are read; items from the .NET Core section are
		// not.
		int startIndex = _g3044._g3053(text, "<" + "dotnetframework_snippet_and_folder_assemblies" + ">");
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, "</" + "dotnetframework_snippet_and_folder_assemblies", startIndex)) > -1)
			{
				_dotNetFrameworkAssemblies.Clear();
				int i = startIndex;
				// Each <assembly_name> value is added in file order, and duplicates are kept.
				while ((i = _g3044._g3053(text, "<" + "assembly_name" + ">", i + 1)) > -1 && (i < backStartIndex))
				{
					int close_item_start_index = _g3044._g3053(text, "</assembly_name>", i);
					if (close_item_start_index == -1)
					{
						break;
					}
					string assembly_name = GetElementValue(text, "assembly_name", i, close_item_start_index);

					_dotNetFrameworkAssemblies.Add(assembly_name);
				}
			}


		}
	}

	/// <summary>
	/// Holds the assembly names for .NET Core snippet and folder conversions.
	/// </summary>
	public static List<string> DotNetCoreAssemblies
	{
		get
		{
			return _dotNetCoreAssemblies;
		}
		set
		{
			_dotNetCoreAssemblies = value;
		}
	}

	private static string DotNetCoreAssembliesText
	{
		get
		{
			StringBuilder item_text = new StringBuilder();
			// Written before the .NET Framework list but read independently, so the order between
			// them does not matter.
			item_text.Append("\r\n"+("  <dotnetcore_snippet_and_folder_assemblies>"));

			foreach (string text in _dotNetCoreAssemblies)
			{
				item_text.Append("\r\n"+("    <assembly_name>")+(text)+("</assembly_name>"));
			}
			item_text.Append("\r\n" + ("  </dotnetcore_snippet_and_folder_assemblies>"));

			return item_text.ToString();
		}
	}

	private static void ImportDotNetCoreAssemblies(string text)
	{
		// Same scheme as the .NET Framework list, but bounded by this section's own closing tag.
		int startIndex = _g3044._g3053(text, "<" + "dotnetcore_snippet_and_folder_assemblies" + ">");
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, "</" + "dotnetcore_snippet_and_folder_assemblies", startIndex)) > -1)
			{
				_dotNetCoreAssemblies.Clear();
				int i = startIndex;
				while ((i = _g3044._g3053(text, "<" + "assembly_name" + ">", i + 1)) > -1 && (i < backStartIndex))
				{
					int close_item_start_index = _g3044._g3053(text, "</assembly_name>", i);
					if (close_item_start_index == -1)
					{
						break;
					}
					string assembly_name = GetElementValue(text, "assembly_name", i, close_item_start_index);

					_dotNetCoreAssemblies.Add(assembly_name);
				}
			}


		}
	}

	/// <summary>
	/// Holds the .NET Framework project SDKs and their assembly names.
	/// </summary>
	public static Dictionary<string, List<string>> DotNetFrameworkProjectSdks
	{
		get
		{
			return _dotNetFrameworkProjectSdks;
		}
		set
		{
			_dotNetFrameworkProjectSdks = value;
		}
	}

	private static string DotNetFrameworkProjectSdksText
	{
		get
		{
			StringBuilder item_text = new StringBuilder();

			// Each SDK is written as its name followed by its assembly names inside <assemblies>,
			// with a blank line between SDKs.
			item_text.Append("\r\n"+("  <dotnetframework_project_sdks>"));

			bool firstItem = true;

			foreach (string sdk in _dotNetFrameworkProjectSdks.Keys)
			{
				if (firstItem)
				{
					firstItem = false;
				}
				else
				{
					item_text.Append("\r\n");
				}

				item_text.Append("\r\n"+("    <sdk>"));
				item_text.Append("\r\n"+("      <sdk_name>")+(sdk)+("</sdk_name>"));
				item_text.Append("\r\n"+("      <assemblies>"));

				foreach (string assembly in _dotNetFrameworkProjectSdks[sdk])
				{
					item_text.Append("\r\n"+("        <assembly_name>")+(assembly)+("</assembly_name>"));
				}

				item_text.Append("\r\n"+("      </assemblies>"));
				item_text.Append("\r\n"+("    </sdk>"));
			}

			item_text.Append("\r\n" + ("  </dotnetframework_project_sdks>"));

			return item_text.ToString();
		}
	}

	private static void ImportDotNetFrameworkProjectSdks(string text)
	{
		// Reads each <sdk> block into a name and the <assembly_name> values found inside that
		// block.
		int startIndex = _g3044._g3053(text, "<" + "dotnetframework_project_sdks" + ">");
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, "</" + "dotnetframework_project_sdks", startIndex)) > -1)
			{
				_dotNetFrameworkProjectSdks.Clear();
				int i = startIndex;
				while ((i = _g3044._g3053(text, "<" + "sdk" + ">", i + 1)) > -1 && (i < backStartIndex))
				{
					int close_item_start_index = _g3044._g3053(text, "</sdk>", i);
					if (close_item_start_index == -1)
					{
						break;
					}
					string sdk_name = GetElementValue(text, "sdk_name", i, close_item_start_index);

					// A repeated SDK name makes Add throw. ImportOptions then catches the
					// exception, and the SDKs read so far stay.
					_dotNetFrameworkProjectSdks.Add(sdk_name, new List<string>());

					int j = i;

					// Bounded by this SDK's </sdk>, so assemblies of the next SDK are not taken.
					while ((j = _g3044._g3053(text, "<" + "assembly_name" + ">", j + 1)) > -1 && (j < close_item_start_index))
					{
						int close_asmitem_start_index = _g3044._g3053(text, "</assembly_name>", j);
						if (close_asmitem_start_index == -1)
						{
							break;
						}
						string assembly_name = GetElementValue(text, "assembly_name", j, close_asmitem_start_index);

						_dotNetFrameworkProjectSdks[sdk_name].Add(assembly_name);

						j = close_asmitem_start_index;
					}

					i = close_item_start_index;
				}
			}


		}

		// Runs whether or not the section was present, so after each import under App._g48 there
		// is at least one SDK entry.
		if (_dotNetFrameworkProjectSdks.Count == 0)
		{
			_dotNetFrameworkProjectSdks.Add("Microsoft.NET.Sdk", new List<string>()); //defaults the C# SDK
		}

	}

	/// <summary>
	/// Holds the .NET Core project SDKs and their assembly paths.
	/// </summary>
	public static Dictionary<string, List<string>> DotNetCoreProjectSdks
	{
		get
		{
			return _dotNetCoreProjectSdks;
		}
		set
		{
			_dotNetCoreProjectSdks = value;
		}
	}

	private static string DotNetCoreProjectSdksText
	{
		get
		{
			StringBuilder item_text = new StringBuilder();

			// Same layout as the .NET Framework SDKs, but entries are written as <path> tags.
			item_text.Append("\r\n"+("  <dotnetcore_project_sdks>"));

			bool firstItem = true;

			foreach (string sdk in _dotNetCoreProjectSdks.Keys)
			{
				if (firstItem)
				{
					firstItem = false;
				}
				else
				{
					item_text.Append("\r\n");
				}

				item_text.Append("\r\n"+("    <sdk>"));
				item_text.Append("\r\n"+("      <sdk_name>")+(sdk)+("</sdk_name>"));
				item_text.Append("\r\n"+("      <assemblies>"));

				foreach (string assembly in _dotNetCoreProjectSdks[sdk])
				{
					// Entries here are paths, written as <path> tags even though the loop variable
					// is called assembly.
					item_text.Append("\r\n"+("        <path>")+(assembly)+("</path>"));
				}

				item_text.Append("\r\n"+("      </assemblies>"));
				item_text.Append("\r\n"+("    </sdk>"));
			}

			item_text.Append("\r\n" + ("  </dotnetcore_project_sdks>"));

			return item_text.ToString();
		}
	}

	private static void ImportDotNetCoreProjectSdks(string text)
	{
		// Reads each <sdk> block into a name and the <path> values inside it. A repeated SDK name
		// makes Add throw, as in the .NET Framework version.
		int startIndex = _g3044._g3053(text, "<" + "dotnetcore_project_sdks" + ">");
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, "</" + "dotnetcore_project_sdks", startIndex)) > -1)
			{
				_dotNetCoreProjectSdks.Clear();

				int i = startIndex;
				while ((i = _g3044._g3053(text, "<" + "sdk" + ">", i + 1)) > -1 && (i < backStartIndex))
				{
					int close_item_start_index = _g3044._g3053(text, "</sdk>", i);
					if (close_item_start_index == -1)
					{
						break;
					}
					string sdk_name = GetElementValue(text, "sdk_name", i, close_item_start_index);

					_dotNetCoreProjectSdks.Add(sdk_name, new List<string>());

					int j = i;

					// Bounded by this SDK's </sdk>, so paths of the next SDK are not taken.
					while ((j = _g3044._g3053(text, "<" + "path" + ">", j + 1)) > -1 && (j < close_item_start_index))
					{
						int close_asmitem_start_index = _g3044._g3053(text, "</path>", j);
						if (close_asmitem_start_index == -1)
						{
							break;
						}
						string assembly_name = GetElementValue(text, "path", j, close_asmitem_start_index);

						_dotNetCoreProjectSdks[sdk_name].Add(assembly_name);

						j = close_asmitem_start_index;
					}

					i = close_item_start_index;
				}
			}
		}

		// Like the .NET Framework list, an empty result gets a single default SDK with no paths.
		if (_dotNetCoreProjectSdks.Count == 0)
		{
			_dotNetCoreProjectSdks.Add("Microsoft.NET.Sdk", new List<string>()); //defaults the C# SDK
		}

	}

	/// <summary>
	/// This holds the user's optional folders to include for C++ projects
	/// </summary>
	public static List<string> IncludeFolders
	{
		get
		{
			return _includeFolders;
		}
		set
		{
			_includeFolders = value;
		}
	}

	private static string IncludeFoldersText
	{
		get
		{
			StringBuilder item_text = new StringBuilder();

			// One <folder> element per entry, written in list order.
			item_text.Append("\r\n"+("  <include_folders>"));

			foreach (string s in _includeFolders)
			{
				item_text.Append("\r\n"+("    <folder>")+(s)+("</folder>"));
			}

			item_text.Append("\r\n"+("  </include_folders>"));

			return item_text.ToString();
		}
	}

	private static void ImportIncludeFolders(string text)
	{
		// The list is replaced only when the section opens and closes; otherwise the current list
		// stays.
		int startIndex = _g3044._g3053(text, "<" + "include_folders" + ">");
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, "</" + "include_folders", startIndex)) > -1)
			{
				_includeFolders.Clear();
				int i = startIndex;
				while ((i = _g3044._g3053(text, "<" + "folder" + ">", i + 1)) > -1 && (i < backStartIndex))
				{
					int close_item_start_index = _g3044._g3053(text, "</folder>", i);
					if (close_item_start_index == -1)
					{
						break;
					}
					string folder_name = GetElementValue(text, "folder", i, close_item_start_index);

					_includeFolders.Add(folder_name);
				}
			}


		}
	}

	/// <summary>
	/// This holds the user's bypassed headers
	/// </summary>
	public static List<string> BypassedHeaders
	{
		get
		{
			return _bypassedHeaders;
		}
		set
		{
			_bypassedHeaders = value;
		}
	}

	private static string BypassedHeadersText
	{
		get
		{
			StringBuilder item_text = new StringBuilder();

			// Uses <header_file> items, like the added system headers section. Each importer is
			// bounded by its own section's closing tag.
			item_text.Append("\r\n"+("  <bypassed_headers>"));

			foreach (string s in _bypassedHeaders)
			{
				item_text.Append("\r\n"+("    <header_file>")+(s)+("</header_file>"));
			}

			item_text.Append("\r\n"+("  </bypassed_headers>"));

			return item_text.ToString();
		}
	}

	private static void ImportBypassedHeaders(string text)
	{
		int startIndex = _g3044._g3053(text, "<" + "bypassed_headers" + ">");
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, "</" + "bypassed_headers", startIndex)) > -1)
			{
				_bypassedHeaders.Clear();
				int i = startIndex;
				while ((i = _g3044._g3053(text, "<" + "header_file" + ">", i + 1)) > -1 && (i < backStartIndex))
				{
					int close_item_start_index = _g3044._g3053(text, "</header_file>", i);
					if (close_item_start_index == -1)
					{
						break;
					}
					string header_file = GetElementValue(text, "header_file", i, close_item_start_index);

					_bypassedHeaders.Add(header_file);
				}
			}


		}

	}



	public static bool IsBypassedHeader(string headerFile)
	{
		// Returns true at the first entry that matches the header; otherwise returns false.
		foreach (string item in BypassedHeaders)
		{
			// An entry ending in '*' is treated as a pattern, not as an exact name.
			if (_g3044._g3047(item, '*'))
			{
				// Drops the trailing '*' and tests the rest against the header with _g3048. A
				// failed test moves on to the next entry.
				string modifiedItem = item.Substring(0, item.Length - 1);

				if (_g3044._g3048(headerFile, modifiedItem) == false)
				{
					continue;
				}

				return true;
			}
			else if ((item == headerFile))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// This holds a list of assumed system headers to add as a comment to the output snippet.
	/// </summary>
	public static List<string> AddedSystemHeaders
	{
		get
		{
			return _addedSystemHeaders;
		}
		set
		{
			_addedSystemHeaders = value;
		}
	}

	private static string AddedSystemHeadersText
	{
		get
		{
			StringBuilder item_text = new StringBuilder();

			item_text.Append("\r\n"+("  <added_system_headers>"));

			foreach (string s in _addedSystemHeaders)
			{
				item_text.Append("\r\n"+("    <header_file>")+(s)+("</header_file>"));
			}

			item_text.Append("\r\n"+("  </added_system_headers>"));

			return item_text.ToString();
		}
	}

	private static void ImportAddedSystemHeaders(string text)
	{
		int startIndex = _g3044._g3053(text, "<" + "added_system_headers" + ">");
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, "</" + "added_system_headers", startIndex)) > -1)
			{
				_addedSystemHeaders.Clear();
				int i = startIndex;
				while ((i = _g3044._g3053(text, "<" + "header_file" + ">", i + 1)) > -1 && (i < backStartIndex))
				{
					int close_item_start_index = _g3044._g3053(text, "</header_file>", i);
					if (close_item_start_index == -1)
					{
						break;
					}
					string header_file = GetElementValue(text, "header_file", i, close_item_start_index);

					_addedSystemHeaders.Add(header_file);
				}
			}


		}

	}

	public static bool IsAddedSystemHeader(string headerFile)
	{
		// Same matching rules as IsBypassedHeader, applied to the added system headers.
		foreach (string item in AddedSystemHeaders)
		{
			if (_g3044._g3047(item, '*'))
			{
				string modifiedItem = item.Substring(0, item.Length - 1);

				if (_g3044._g3048(headerFile, modifiedItem) == false)
				{
					continue;
				}

				return true;
			}
			else if ((item == headerFile))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// This holds the user's types to be converted to structs (suppress conversion to classes)
	/// </summary>
	public static List<string> TypesConvertingToStructs
	{
		get
		{
			return _typesConvertingToStructs;
		}
		set
		{
			_typesConvertingToStructs = value;
		}
	}

	private static string TypesConvertingToStructsText
	{
		get
		{
			StringBuilder item_text = new StringBuilder();

			// One <type> element per entry, written in list order.
			item_text.Append("\r\n"+("  <types_converting_to_structs>"));

			foreach (string s in _typesConvertingToStructs)
			{
				item_text.Append("\r\n"+("    <type>")+(s)+("</type>"));
			}

			item_text.Append("\r\n"+("  </types_converting_to_structs>"));

			return item_text.ToString();
		}
	}

	private static void ImportTypesConvertingToStructs(string text)
	{
		// Starts from this section's own tag because bypass conversion types and type replacements
		// also use <type>.
		int startIndex = _g3044._g3053(text, "<" + "types_converting_to_structs" + ">");
		if (startIndex > -1) //if there are no items to process, don't bother the loop.
		{
			int backStartIndex;
			if ((backStartIndex = _g3044._g3053(text, "</" + "types_converting_to_structs", startIndex)) > -1)
			{
				_typesConvertingToStructs.Clear();
				int i = startIndex;
				while ((i = _g3044._g3053(text, "<" + "type" + ">", i + 1)) > -1 && (i < backStartIndex))
				{
					int close_item_start_index = _g3044._g3053(text, "</type>", i);
					if (close_item_start_index == -1)
					{
						break;
					}
					string type_name = GetElementValue(text, "type", i, close_item_start_index);

					_typesConvertingToStructs.Add(type_name);
				}
			}


		}

	}

	public static bool IsTypeConvertingToStruct(string typeName)
	{
		// Returns true at the first entry that matches the type name.
		foreach (string item in _typesConvertingToStructs)
		{
			// Entries may use "::" separators and are compared in dotted form.
			string modifiedItem = item.Replace("::", ".");

			if (modifiedItem == typeName)
			{
				return true;
			}
			else if (modifiedItem.IndexOf('.') > -1)
			{
				// A qualified entry that is not an exact match is also tested against the name
				// with _g3505.ElvaLin_g3606.
				if (_g3505.ElvaLin_g3606(typeName, (modifiedItem)))
				{
					return true;
				}
			}
		}
		return false;
	}

	private static bool FindPair(string key, List<KeyValuePair<string, string>> pairs)
	{
		// Returns true at the first pair whose key equals the given key exactly, comparing
		// case-sensitively.
		foreach (KeyValuePair<string, string> kvp in pairs)
		{
			if (kvp.Key == key)
			{
				return true;
			}
		}
		return false;
	}

	private static bool FindPair(string key, List<KeyValuePair<string, string>> pairs, out KeyValuePair<string, string> foundPair)
	{
		foreach (KeyValuePair<string, string> kvp in pairs)
		{
			if (kvp.Key == key)
			{
				foundPair = kvp;
				return true;
			}
		}
		// A miss returns a default pair whose key and value are both null.
		foundPair = new KeyValuePair<string, string>();
		return false;
	}


	// File routines

	private static void BackupUserFile()
	{
		// Keeps a single " - Bak" copy of the user file, overwritten on each import.
		_g1158._g1170("+ user file backup");

		// With no user file yet there is nothing to copy.
		if (File.Exists((UserFilePath)))
		{
			//overwrite the last known good .usr file
			string file_attempt = (UserFilePath.Replace(App.ProductName.Replace('/', ' ') + UserFileExtension, (App.ProductName.Replace('/', ' ') + " - Bak.usr"))); // Backup.usr
			// Overwrite is enabled, so the copy always reflects the user file as it was just
			// before this import.
			File.Copy((UserFilePath), (file_attempt), true);
		}

		_g1158._g1170("- user file backup");
	}

	public static string AppDataFolder
	{
		// Resolves the settings folder once and caches it. It tries the roaming application data
		// folder, then the local one, then the common one, and creates the folder found.
		get
		{
			// Only a non-null folder is cached, so if every lookup failed the next read tries them
			// all again.
			if (_appDataFolder != null)
			{
				return _appDataFolder;
			}

			bool fromCommonApp;
			string path;
			// The company folder name has " Inc" appended, and the product folder goes under it.
			path = Path.DirectorySeparatorChar + App.CompanyName + " Inc" + Path.DirectorySeparatorChar + App.ProductName;
			fromCommonApp = false;
			try
			{
				// A null or empty result, or an exception, moves on to the next fallback.
				string possiblePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				if (string.IsNullOrEmpty(possiblePath))
				{
					fromCommonApp = true;
				}
				else
				{
					_appDataFolder = possiblePath + path;
				}
			}
			catch
			{
				fromCommonApp = true;
			}

			//fall back to the local and then the common application data folder
			if (fromCommonApp)
			{
				// Set when the local folder also gives nothing, which leads to trying the common
				// folder.
				bool fromLocalApp = false;
				try
				{
					string possiblePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					if (string.IsNullOrEmpty(possiblePath))
					{
						fromLocalApp = true;
					}
					else
					{
						_appDataFolder = possiblePath + path;
					}
				}
				catch
				{
					fromLocalApp = true;
				}
				if (fromLocalApp)
				{
					try
					{
						// If this last fallback also fails, _appDataFolder stays null and null is
						// returned.
						string possiblePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
						if (!string.IsNullOrEmpty(possiblePath))
						{
							_appDataFolder = possiblePath + path;
						}
					}
					catch
					{
					}
				}

			}

			//ensure it exists.
			if (!string.IsNullOrEmpty(_appDataFolder) && !Directory.Exists(_appDataFolder))
			{
				// Creates the whole path, including the company folder, if it is missing.
				Directory.CreateDirectory(_appDataFolder);
			}

			// May be null when all three lookups failed.
			return _appDataFolder;
		}
	}

	/// <summary>
	/// This class holds the static user data in a rootable object for easier serialization.
	/// </summary>
	[DataContract] internal class DorbevoUser
	{

		/// <summary>
		/// All typed user getters and setters store their values here as text.
		/// </summary>
		[DataMember] public Dictionary<string, string> SimpleSettings = new Dictionary<string, string>(); // holds simple settings
		/// <summary>
		/// Keyed by snippet item, with each color stored by its Name text.
		/// </summary>
		[DataMember] public Dictionary<SnippetColorItem, string> SnippetColorCodings = new Dictionary<SnippetColorItem, string>(); // hold snippet colors

		//First string     : source abs file path
		//KVP.Key          : user notes
		//KVP.Value        : additional details
		[DataMember] public Dictionary<string, List<KeyValuePair<string, string>>> HistoryItems = new Dictionary<string, List<KeyValuePair<string, string>>>();

		//files to omit per folder
		[DataMember] public Dictionary<string, List<string>> FilesToOmit = new Dictionary<string, List<string>>();

		//key: directory that directly contains the source file
		//pairs: the assumed assembly path to use as specified by the user.
		[DataMember] public Dictionary<string, List<KeyValuePair<string, string>>> ResolvedAssemblies = new Dictionary<string, List<KeyValuePair<string, string>>>();
	}
}
