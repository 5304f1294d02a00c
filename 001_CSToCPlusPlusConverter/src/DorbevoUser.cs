/*
 * Keeps per-user settings, conversion history and remembered assembly locations in memory and
 * saves them to one text file under the application's user data folder. A static constructor
 * builds the empty store and loads the file once if it exists. Callers then read and change values
 * through the public methods and call Save to write everything back. The saved form is hand-built
 * XML-like text with three sections, which the import methods parse back by searching for indexes
 * rather than with an XML parser. An older JSON file without the <user_settings> root is still
 * accepted and converted into the same in-memory shape.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
namespace CSharpToCPlusPlus;

/// <summary>
/// Every member works on the single static Data store, which the static constructor creates.
/// </summary>
public static class DorbevoUser
{
    /// <summary>
    /// ImportFromFile also builds the legacy backup name by replacing this text in the path, so
    /// changing it changes that name too.
    /// </summary>
    private const string UserFileExtension = ".usr";
    /// <summary>
    /// Reserved source key in ResolvedAssemblies. It collects every resolved assembly across all
    /// sources and is the fallback in GetResolvedAssemblyPath.
    /// </summary>
    private const string LastUsedSource = "lastused";

    /// <summary>
    /// Only the reference is readonly: the dictionaries inside are changed in place, and
    /// ImportSimpleSettings replaces the SimpleSettings dictionary.
    /// </summary>
    private static readonly UserData Data;
    private static readonly string UserFilePath;

    /// <summary>
    /// Runs once, before the first use of any static member, so every public method sees the
    /// settings already loaded from disk.
    /// </summary>
    static DorbevoUser()
    {
        // Data must exist before ImportFromFile runs, because the import fills it.
        Data = new UserData();

        Log.Write("+ DorbevoUser constructor");

        // Example: a product name "A/B" gives "A B.usr" in the user data folder. Slashes are
        // replaced so the product name cannot add a directory level.
        UserFilePath = App.UserDataFolder + Path.DirectorySeparatorChar + App.ProductName.Replace('/', ' ') + UserFileExtension;

        // A missing file leaves all three collections empty, and the file is created on the first
        // Save.
        if (File.Exists(UserFilePath))
        {
            ImportFromFile();
        }

        Log.Write("- DorbevoUser constructor");
    }

    /// <summary>
    /// Overwrites the whole file with the current state. Changes made through the setters stay only
    /// in memory until this is called.
    /// </summary>
    public static void Save()
    {
        FileUtility.WriteFile(UserFilePath, UserFileContents, Encoding.UTF8);
    }

    /// <summary>
    /// Picks the format by whether the text contains the &lt;user_settings&gt; root. Any exception
    /// is logged and swallowed, so a damaged file can leave Data partly filled while the program
    /// carries on.
    /// </summary>
    private static void ImportFromFile()
    {
        Log.Write("+ DorbevoUser.ImportFromFile");

        // The copy is taken before any parsing, so the previous file survives even if a later Save
        // writes a partly imported state.
        MakeUserFileBackup();

        try
        {
            string fileText;
            FileUtility.ReadFile(UserFilePath, out fileText);

            // Simple settings are always reset here, but history and assemblies are cleared only
            // when their own section markers are found.
            if (fileText.Contains("<user_settings>"))
            {
                ImportSimpleSettings(fileText);
                ImportHistoryItems(fileText);
                ImportResolvedAssemblies(fileText);
            }
            else
            {
                FileUtility.WriteFile(UserFilePath.Replace(UserFileExtension, " legacy.usr"), fileText, Encoding.UTF8);  // back up primitive legacy file

                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(fileText)))
                {
                    // DataContractJsonSerializer matches JSON members to the [DataMember] fields
                    // of DorbevoUserLegacy by name.
                    DorbevoUserLegacy legacy = (DorbevoUserLegacy)new DataContractJsonSerializer(typeof(DorbevoUserLegacy)).ReadObject(stream);

                    // import simple settings
                    foreach (var key in legacy.SimpleSettings.Keys)
                    {
                        // Keys are converted to element names so they match the keys produced when
                        // the XML form is read back. Dictionary.Add throws if two legacy keys map
                        // to the same name, which ends the import in the catch below.
                        Data.SimpleSettings.Add(XmlUtility.ToElementName(key), legacy.SimpleSettings[key]);
                    }

                    // import snippet color codings
                    SnippetColorCodings.ImportLegacy(legacy.SnippetColorCodings);

                    // import history items
                    foreach (var source in legacy.HistoryItems.Keys)
                    {
                        // A source with no entries gets no list, the same as the XML writers,
                        // which skip empty lists.
                        if (legacy.HistoryItems[source].Count > 0)
                        {
                            Data.HistoryItems.Add(source, new List<HistoryItem>());
                            foreach (var pair in legacy.HistoryItems[source])
                            {
                                string stats = pair.Value;
                                if (stats.Length > 0)
                                {
                                    // Legacy stats are '@'-separated: note, warning and task
                                    // counts, then an optional date. Example: "2@0@1" gives counts
                                    // 2, 0 and 1 with an empty date. Fewer than three parts drops
                                    // the entry, and five or more parts keeps the counts but no
                                    // date.
                                    string[] parts = stats.Split('@');
                                    if (parts.Length >= 3)
                                    {
                                        int noteCount = NumberUtility.ToInt(parts[0]);
                                        int warningCount = NumberUtility.ToInt(parts[1]);
                                        int taskCount = NumberUtility.ToInt(parts[2]);
                                        string conversionDate;
                                        if (parts.Length == 4)
                                        {
                                            conversionDate = parts[3];
                                        }
                                        else
                                        {
                                            conversionDate = "";
                                        }
                                        Data.HistoryItems[source].Add(new HistoryItem(pair.Key, noteCount, warningCount, taskCount, conversionDate));
                                    }
                                }
                            }
                        }
                    }

                    // import resolved assemblies
                    foreach (var source in legacy.ResolvedAssemblies.Keys)
                    {
                        // Each legacy pair maps an assembly name to its path.
                        if (legacy.ResolvedAssemblies[source].Count > 0)
                        {
                            Data.ResolvedAssemblies.Add(source, new List<ResolvedAssembly>());
                            foreach (var pair in legacy.ResolvedAssemblies[source])
                            {
                                Data.ResolvedAssemblies[source].Add(
                                    new ResolvedAssembly(pair.Key, pair.Value));
                            }
                        }
                    }
                }
            }

            Log.Write("- DorbevoUser.ImportFromFile");
        }
        catch (Exception ex)
        {
            Log.Write("- DorbevoUser.ImportFromFile - exception: " + ex.Message);
        }
    }

    /// <summary>
    /// Wraps the three sections in the &lt;user_settings&gt; root that ImportFromFile checks for.
    /// Section order here does not matter to the importers, which search by marker.
    /// </summary>
    private static string UserFileContents
    {
        get { return "<user_settings>" + SimpleSettingsXml + "\r\n" + HistoryItemsXml + "\r\n" + ResolvedAssembliesXml + "\r\n" + "</user_settings>"; }
    }

    /// <summary>
    /// Copies the current file to a sibling named after the product with " - Bak.usr", overwriting
    /// any earlier backup, so only the copy made at the last load is kept.
    /// </summary>
    private static void MakeUserFileBackup()
    {
        Log.Write("+ MakeUserFileBackup");

        if (File.Exists(UserFilePath))
        {
            // The replaced text is the file name built the same way as in the static constructor,
            // so the two must change together.
            string backupPath = UserFilePath.Replace(App.ProductName.Replace('/', ' ') + UserFileExtension, App.ProductName.Replace('/', ' ') + " - Bak.usr");
            File.Copy(UserFilePath, backupPath, true);
        }

        Log.Write("- MakeUserFileBackup");
    }

    #region simple settings

    private const string BypassUpgradeNotificationKey = "bypass_upgrade_notification";
    
    #region typed setting values

    /// <summary>
    /// Defaults to false when the key is absent. The value is stored as the text "true" or "false".
    /// </summary>
    public static bool BypassUpgradeNotification
    {
        get { return GetBool(BypassUpgradeNotificationKey, false); }
        set { SetBool(BypassUpgradeNotificationKey, value); }
    }
    
    #endregion

    #region untyped setting values

    /// <summary>
    /// Returns the raw stored text, or defaultValue when the key is absent. Every typed getter goes
    /// through here and passes its default as text.
    /// </summary>
    [DebuggerHidden]
    public static string GetSetting(string key, string defaultValue)
    {
        string result;
        if (Data.SimpleSettings.TryGetValue(key, out result))
        {
            return result;
        }
        else
        {
            return defaultValue;
        }
    }
    
    #endregion
    
    #region typed setting values

    /// <summary>
    /// Convert.ToBoolean accepts "true" or "false" in any letter case and throws FormatException
    /// for other stored text, without falling back to the default.
    /// </summary>
    [DebuggerHidden]
    public static bool GetBool(string key, bool defaultValue)
    {
        return Convert.ToBoolean(GetSetting(key, defaultValue ? "true" : "false"));
    }
    /// <summary>
    /// int.Parse uses the current culture. It throws if the stored text is not an integer or is
    /// outside the Int32 range, for example a value above 2147483647 saved by SetLong.
    /// </summary>
    [DebuggerHidden]
    public static int GetInt(string key, int defaultValue)
    {
        return int.Parse(GetSetting(key, defaultValue.ToString()));
    }
    /// <summary>
    /// Same parsing rules as GetInt, with the Int64 range.
    /// </summary>
    [DebuggerHidden]
    public static long GetLong(string key, long defaultValue)
    {
        return long.Parse(GetSetting(key, defaultValue.ToString()));
    }
    /// <summary>
    /// Both this read and the write in SetFloat use the current culture's number format.
    /// </summary>
    [DebuggerHidden]
    public static float GetFloat(string key, float defaultValue)
    {
        return Convert.ToSingle(GetSetting(key, defaultValue.ToString()));
    }
    /// <summary>
    /// Returns the default when the stored text is not a name or number that TryParse accepts. The
    /// catch also returns it if T is not an enum type, because TryParse throws in that case.
    /// Numeric text such as "7" parses even if 7 names no member.
    /// </summary>
    [DebuggerHidden]
    public static T GetEnum<T>(string key, T defaultValue) where T : struct
    {
        try
        {
            T result;
            if (Enum.TryParse<T>(GetSetting(key, defaultValue.ToString()), out result))
            {
                return result;
            }
            else
            {
                return defaultValue;
            }
        }
        catch
        {
            return defaultValue;
        }
    }

    #endregion
    
    #region untyped setting values

    /// <summary>
    /// Adds or overwrites. Keys are stored as given, but after Save and reload they come back as
    /// the element names made by XmlUtility.ToElementName, so a key that changes under that
    /// conversion is later found only under the converted name.
    /// </summary>
    [DebuggerHidden]
    public static void SetSetting(string key, string value)
    {
        if (Data.SimpleSettings.ContainsKey(key))
        {
            Data.SimpleSettings[key] = value;
        }
        else
        {
            Data.SimpleSettings.Add(key, value);
        }
    }
    
    #endregion

    #region typed setting values

    /// <summary>
    /// Writes the same lowercase text that GetBool uses for its default.
    /// </summary>
    [DebuggerHidden]
    public static void SetBool(string key, bool value)
    {
        SetSetting(key, value ? "true" : "false");
    }
    [DebuggerHidden]
    public static void SetInt(string key, int value)
    {
        // Written in the current culture's format, which int.Parse in GetInt also uses.
        SetSetting(key, value.ToString());
    }
    [DebuggerHidden]
    public static void SetLong(string key, long value)
    {
        SetSetting(key, value.ToString());
    }
    [DebuggerHidden]
    public static void SetFloat(string key, float value)
    {
        SetSetting(key, value.ToString());
    }
    /// <summary>
    /// A value that is not a named member of T, such as combined flag values, is not stored, and
    /// the old value stays.
    /// </summary>
    [DebuggerHidden]
    public static void SetEnum<T>(string key, T value)
    {
        if (Enum.IsDefined(typeof(T), value))
        {
            SetSetting(key, value.ToString());
        }
    }

    #endregion
    
    /// <summary>
    /// An absent key is ignored.
    /// </summary>
    [DebuggerHidden]
    public static void RemoveSetting(string key)
    {
        if (Data.SimpleSettings.ContainsKey(key))
        {
            Data.SimpleSettings.Remove(key);
        }
    }

    /// <summary>
    /// Writes one element per setting, in sorted key order, each on its own indented line. Values
    /// are inserted as they are, and ImportSimpleSettings reads back the raw text between the tags.
    /// </summary>
    private static string SimpleSettingsXml
    {
        get
        {
            StringBuilder result = new StringBuilder();
            result.Append("\r\n  <simple_settings>");
            List<string> keys = Data.SimpleSettings.Keys.ToList();
            keys.Sort();
            foreach (var key in keys)
            {
                string elementName = XmlUtility.ToElementName(key);
                result.Append("\r\n    <" + elementName + ">" + Data.SimpleSettings[key] + "</" + elementName + ">");
            }
            result.Append("\r\n  </simple_settings>");
            return result.ToString();
        }
    }

    /// <summary>
    /// Replaces SimpleSettings with a new dictionary even when the section is missing, so a file
    /// without &lt;simple_settings&gt; loads with no settings.
    /// </summary>
    private static void ImportSimpleSettings(string text)
    {
        Data.SimpleSettings = new Dictionary<string, string>();

        int sectionStart = StringUtility.IndexOf(text, "<simple_settings>");
        if (sectionStart > -1)
        {
            int sectionEnd = StringUtility.IndexOf(text, "</simple_settings", sectionStart);
            if (sectionEnd > -1)
            {
                // Each pass finds the next '<' after tagStart. The '<' of the section's own
                // closing marker sits at sectionEnd and stops the loop.
                for (int tagStart = sectionStart; (tagStart = text.IndexOf('<', tagStart + 1)) > -1 && tagStart < sectionEnd; /* nothing */ )
                {
                    int tagEnd = text.IndexOf('>', tagStart);
                    // The element name is everything between '<' and the next '>', trimmed.
                    string elementName = text.Substring(tagStart + 1, tagEnd - tagStart - 1).Trim();
                    int closingTag = StringUtility.IndexOf(text, "</" + elementName + ">", tagEnd);
                    // An opening tag whose closing tag is missing or lies past the section is
                    // skipped, and the scan goes on from its '<'.
                    if (closingTag > -1 && closingTag < sectionEnd)
                    {
                        string value;
                        // Back-to-back tags such as "<a></a>" give an empty value.
                        if (closingTag == tagEnd + 1)
                        {
                            value = "";
                        }
                        else
                        {
                            value = text.Substring(tagEnd + 1, closingTag - tagEnd - 1);
                        }
                        // The first occurrence of a name wins, and later duplicates are ignored.
                        if (!Data.SimpleSettings.ContainsKey(elementName))
                        {
                            Data.SimpleSettings.Add(elementName, value);
                        }

                        // Moves past the closing tag. For "<ab>1</ab>", tagEnd is 3 and closingTag
                        // is 5, so the value is "1". tagStart then becomes 7, and the next search
                        // starts at 8, past the '<' at 5.
                        tagStart = closingTag + elementName.Length;                        
                    }
                }
            }
        }
    }
    #endregion


    #region resolved assemblies

    /// <summary>
    /// Emits one &lt;source&gt; block per non-empty source, including the "lastused" list, with a
    /// blank line between blocks and between entries. Empty lists are left out, so they are gone
    /// after a reload.
    /// </summary>
    private static string ResolvedAssembliesXml
    {
        get
        {
            StringBuilder result = new StringBuilder();
            result.Append("\r\n  <resolved_assemblies>");
            bool firstSource = true;
            foreach (var source in Data.ResolvedAssemblies.Keys)
            {
                if (Data.ResolvedAssemblies[source].Count > 0)
                {
                    if (!firstSource)
                    {
                        result.Append("\r\n");
                    }
                    else
                    {
                        firstSource = false;
                    }
                    result.Append("\r\n    <source>");
                    result.Append("\r\n      <source_name>" + source + "</source_name>");
                    result.Append("\r\n      <assemblies>");
                    bool firstAssembly = true;
                    foreach (var assembly in Data.ResolvedAssemblies[source])
                    {
                        if (!firstAssembly)
                        {
                            result.Append("\r\n");
                        }
                        else
                        {
                            firstAssembly = false;
                        }
                        result.Append("\r\n        <assembly_info>");
                        result.Append("\r\n          <assembly_name>" + assembly.AssemblyName + "</assembly_name>");
                        result.Append("\r\n          <assembly_path>" + assembly.AssemblyPath + "</assembly_path>");
                        result.Append("\r\n        </assembly_info>");
                    }
                    result.Append("\r\n      </assemblies>");
                    result.Append("\r\n    </source>");
                }
            }
            result.Append("\r\n  </resolved_assemblies>");
            return result.ToString();
        }
    }

    /// <summary>
    /// Clears the current assemblies only after both section markers are found, so a file without
    /// this section keeps whatever is already in memory.
    /// </summary>
    private static void ImportResolvedAssemblies(string text)
    {
        int sectionStart = StringUtility.IndexOf(text, "<resolved_assemblies>");
        if (sectionStart > -1)
        {
            int sectionEnd = StringUtility.IndexOf(text, "</resolved_assemblies", sectionStart);
            if (sectionEnd > -1)
            {
                Data.ResolvedAssemblies.Clear();
                // sourceStart is set to the previous sourceEnd at the bottom of the loop, so each
                // search resumes after the last </source>. A missing </source> ends this section's
                // import, keeping the blocks read so far.
                for (int sourceStart = sectionStart; (sourceStart = StringUtility.IndexOf(text, "<source>", sourceStart + 1)) > -1 && sourceStart < sectionEnd; /* nothing */ )
                {
                    int sourceEnd = StringUtility.IndexOf(text, "</source>", sourceStart);
                    if (sourceEnd == -1)
                    {
                        return;
                    }

                    // The block's bounds are passed with the lookup so the name comes from this
                    // source. Add throws on a repeated source name, which ends ImportFromFile in
                    // its catch.
                    string sourceName = XmlUtility.GetElementValue(text, "source_name", sourceStart, sourceEnd);
                    Data.ResolvedAssemblies.Add(sourceName, new List<ResolvedAssembly>());
                    // Entries use the same resume-after-end scheme. A missing </assembly_info>
                    // ends only this source's entries.
                    for (int infoStart = sourceStart; (infoStart = StringUtility.IndexOf(text, "<assembly_info>", infoStart + 1)) > -1 && infoStart < sourceEnd; /* nothing */ )
                    {
                        int infoEnd = StringUtility.IndexOf(text, "</assembly_info>", infoStart);
                        if (infoEnd == -1)
                        {
                            break;
                        }

                        string assemblyName = XmlUtility.GetElementValue(text, "assembly_name", infoStart, infoEnd);
                        string assemblyPath = XmlUtility.GetElementValue(text, "assembly_path", infoStart, infoEnd);
                        Data.ResolvedAssemblies[sourceName].Add(new ResolvedAssembly(assemblyName, assemblyPath));

                        infoStart = infoEnd;
                    }

                    sourceStart = sourceEnd;
                }
            }
        }
    }

    /// <summary>
    /// Records a name-to-path mapping in two lists: the given source's and "lastused". In each
    /// list, an entry with the same assembly name is removed and the new one appended, so a name
    /// appears once per list and the latest mapping is at the end.
    /// </summary>
    public static void AddResolvedAssembly(string source, string assemblyName, string assemblyPath)
    {
        if (!Data.ResolvedAssemblies.ContainsKey(source))
        {
            Data.ResolvedAssemblies.Add(source, new List<ResolvedAssembly>());
        }

        ResolvedAssembly result = new ResolvedAssembly(assemblyName, assemblyPath);

        if (!Data.ResolvedAssemblies[source].Contains(result))
        {
            ResolvedAssembly existing = null;
            bool found = false;

            foreach (ResolvedAssembly assembly in Data.ResolvedAssemblies[source])
            {
                if (assembly.AssemblyName == assemblyName)
                {
                    existing = assembly;
                    found = true;
                    break;
                }
            }
            if (found)
            {
                Data.ResolvedAssemblies[source].Remove(existing);
            }
            Data.ResolvedAssemblies[source].Add(result);
        }

        // "lastused" is updated on every call, so a later lookup from another source can fall back
        // to this path.
        if (!Data.ResolvedAssemblies.ContainsKey(LastUsedSource))
        {
            Data.ResolvedAssemblies.Add(LastUsedSource, new List<ResolvedAssembly>());
        }

        if (!Data.ResolvedAssemblies[LastUsedSource].Contains(result))
        {
            ResolvedAssembly lastUsed = null;
            bool found = false;

            foreach (ResolvedAssembly assembly in Data.ResolvedAssemblies[LastUsedSource])
            {
                if (assembly.AssemblyName == assemblyName)
                {
                    lastUsed = assembly;
                    found = true;
                    break;
                }
            }
            if (found)
            {
                Data.ResolvedAssemblies[LastUsedSource].Remove(lastUsed);
            }
            Data.ResolvedAssemblies[LastUsedSource].Add(result);
        }
    }

    /// <summary>
    /// Searches the source's list first, then "lastused". The first matching name wins, and an
    /// empty string means no mapping is known.
    /// </summary>
    public static string GetResolvedAssemblyPath(string source, string assemblyName)
    {
        if (Data.ResolvedAssemblies.ContainsKey(source))
        {
            foreach (ResolvedAssembly assembly in Data.ResolvedAssemblies[source])
            {
                if (assembly.AssemblyName == assemblyName)
                {
                    return assembly.AssemblyPath;
                }
            }
        }

        if (Data.ResolvedAssemblies.ContainsKey(LastUsedSource))
        {
            foreach (ResolvedAssembly assembly in Data.ResolvedAssemblies[LastUsedSource])
            {
                if (assembly.AssemblyName == assemblyName)
                {
                    return assembly.AssemblyPath;
                }
            }
        }

        return "";
    }
    #endregion


    #region history items

    /// <summary>
    /// Follows the same layout rules as ResolvedAssembliesXml, with one &lt;item&gt; per source
    /// holding one &lt;target_and_stats&gt; per entry. Counts are written with int.ToString and the
    /// date as stored.
    /// </summary>
    private static string HistoryItemsXml
    {
        get
        {
            StringBuilder result = new StringBuilder();
            result.Append("\r\n  <history_items>");
            bool firstSource = true;
            foreach (var source in Data.HistoryItems.Keys)
            {
                if (Data.HistoryItems[source].Count > 0)
                {
                    if (!firstSource)
                    {
                        result.Append("\r\n");
                    }
                    else
                    {
                        firstSource = false;
                    }
                    result.Append("\r\n    <item>");
                    result.Append("\r\n      <source_name>" + source + "</source_name>");
                    result.Append("\r\n      <targets>");
                    bool firstItem = true;
                    foreach (var item in Data.HistoryItems[source])
                    {
                        if (!firstItem)
                        {
                            result.Append("\r\n");
                        }
                        else
                        {
                            firstItem = false;
                        }
                        result.Append("\r\n        <target_and_stats>");
                        result.Append("\r\n          <target>" + item.Target + "</target>");
                        result.Append("\r\n          <note_count>" + item.NoteCount.ToString() + "</note_count>");
                        result.Append("\r\n          <warning_count>" + item.WarningCount.ToString() + "</warning_count>");
                        result.Append("\r\n          <task_count>" + item.TaskCount.ToString() + "</task_count>");
                        result.Append("\r\n          <conversion_date>" + item.ConversionDate + "</conversion_date>");
                        result.Append("\r\n        </target_and_stats>");
                    }
                    result.Append("\r\n      </targets>");
                    result.Append("\r\n    </item>");
                }
            }
            result.Append("\r\n  </history_items>");
            return result.ToString();
        }
    }

    /// <summary>
    /// Mirrors ImportResolvedAssemblies. History is cleared only when both markers exist, and each
    /// &lt;item&gt; and &lt;target_and_stats&gt; search resumes after the previous end tag.
    /// </summary>
    private static void ImportHistoryItems(string text)
    {
        int sectionStart = StringUtility.IndexOf(text, "<history_items>");
        if (sectionStart > -1)
        {
            int sectionEnd = StringUtility.IndexOf(text, "</history_items", sectionStart);
            if (sectionEnd > -1)
            {
                Data.HistoryItems.Clear();
                for (int itemStart = sectionStart; (itemStart = StringUtility.IndexOf(text, "<item>", itemStart + 1)) > -1 && itemStart < sectionEnd; /* nothing */ )
                {
                    int itemEnd = StringUtility.IndexOf(text, "</item>", itemStart);
                    if (itemEnd == -1)
                    {
                        return;
                    }

                    string sourceName = XmlUtility.GetElementValue(text, "source_name", itemStart, itemEnd);
                    Data.HistoryItems.Add(sourceName, new List<HistoryItem>());
                    for (int statsStart = itemStart; (statsStart = StringUtility.IndexOf(text, "<target_and_stats>", statsStart + 1)) > -1 && statsStart < itemEnd; /* nothing */ )
                    {
                        int statsEnd = StringUtility.IndexOf(text, "</target_and_stats>", statsStart);
                        if (statsEnd == -1)
                        {
                            break;
                        }

                        string target = XmlUtility.GetElementValue(text, "target", statsStart, statsEnd);
                        // Counts go through NumberUtility.ToInt, while the date is kept as text.
                        int noteCount = NumberUtility.ToInt(XmlUtility.GetElementValue(text, "note_count", statsStart, statsEnd));
                        int warningCount = NumberUtility.ToInt(XmlUtility.GetElementValue(text, "warning_count", statsStart, statsEnd));
                        int taskCount = NumberUtility.ToInt(XmlUtility.GetElementValue(text, "task_count", statsStart, statsEnd));
                        string conversionDate = XmlUtility.GetElementValue(text, "conversion_date", statsStart, statsEnd);
                        Data.HistoryItems[sourceName].Add(new HistoryItem(target, noteCount, warningCount, taskCount, conversionDate));

                        statsStart = statsEnd;
                    }

                    itemStart = itemEnd;
                }
            }
        }
    }

    /// <summary>
    /// Keeps at most one entry per target within a source. The first entry with the same target is
    /// removed, and the new one is appended with today's short date in the current culture, so the
    /// newest conversion is last.
    /// </summary>
    public static void AddHistoryItem(string source, string target, int noteCount, int warningCount, int taskCount)
    {
        if (!Data.HistoryItems.ContainsKey(source))
        {
            Data.HistoryItems.Add(source, new List<HistoryItem>());
        }
        else
        {
            for (int index = 0; index < Data.HistoryItems[source].Count; index++)
            {
                if (Data.HistoryItems[source][index].Target == target)
                {
                    Data.HistoryItems[source].RemoveAt(index);
                    break;
                }
            }
        }

        Data.HistoryItems[source].Add(new HistoryItem(target, noteCount, warningCount, taskCount, DateTime.Now.ToShortDateString()));
    }

    /// <summary>
    /// Drops the source and all its entries. An unknown source is ignored.
    /// </summary>
    public static void RemoveHistoryItems(string source)
    {
        if (Data.HistoryItems.ContainsKey(source))
        {
            Data.HistoryItems.Remove(source);
        }
    }

    public static void ClearHistory()
    {
        Data.HistoryItems.Clear();
    }

    /// <summary>
    /// Builds a new list on each read, with one row per entry: source, target, date, then the stats
    /// text from FormatStats. Rows follow the dictionary's order of sources, then list order, so a
    /// source's newest entry comes last among its rows.
    /// </summary>
    public static IReadOnlyList<string[]> HistoryRows
    {
        get
        {
            List<string[]> result = new List<string[]>();
            foreach (var source in Data.HistoryItems.Keys)
            {
                foreach (var item in Data.HistoryItems[source])
                {
                    string[] row = new string[] { source, item.Target, item.ConversionDate, FormatStats(item.NoteCount, item.WarningCount, item.TaskCount) };
                    result.Add(row);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Joins the non-zero counts into a phrase with singular or plural words. Examples: (2,1,0)
    /// gives "2 notes &amp; 1 warning", (1,1,1) gives "1 note, 1 warning, &amp; 1 task", (0,3,1)
    /// gives "3 warnings &amp; 1 task", and (0,0,0) gives an empty string.
    /// </summary>
    private static string FormatStats(int noteCount, int warningCount, int taskCount)
    {
        bool hasNotes = noteCount != 0;
        bool hasWarnings = warningCount != 0;
        bool hasTasks = taskCount != 0;
        string result = "";
        if (hasNotes)
        {
            if (noteCount == 1)
            {
                result += "1 note";
            }
            else
            {
                result += noteCount.ToString() + " notes";
            }
        }
        if (hasWarnings)
        {
            // A comma goes here only when a task phrase will follow, because the task step then
            // adds ", & ".
            if (hasNotes && hasTasks)
            {
                result += ", ";
            }
            else if (hasNotes && !hasTasks)
            {
                result += " & ";
            }
            if (warningCount == 1)
            {
                result += "1 warning";
            }
            else
            {
                result += warningCount.ToString() + " warnings";
            }
        }
        if (hasTasks)
        {
            if (hasNotes && hasWarnings)
            {
                result += ", & ";
            }
            else if (hasNotes || hasWarnings)
            {
                result += " & ";
            }
            if (taskCount == 1)
            {
                result += "1 task";
            }
            else 
            {
                result += taskCount.ToString() + " tasks";
            }
        }
        return result;
    }
    #endregion

    /// <summary>
    /// One conversion record whose fields are fixed at construction.
    /// </summary>
    private class HistoryItem
    {
        public readonly string Target;
        public readonly int NoteCount;
        public readonly int WarningCount;
        public readonly int TaskCount;
        public readonly string ConversionDate;

        public HistoryItem(string target, int noteCount, int warningCount, int taskCount, string conversionDate)
        {
            Target = target;
            NoteCount = noteCount;
            WarningCount = warningCount;
            TaskCount = taskCount;
            ConversionDate = conversionDate;
        }
    }

    /// <summary>
    /// An assembly name with the path it resolved to, fixed at construction.
    /// </summary>
    private class ResolvedAssembly
    {
        public readonly string AssemblyName;
        public readonly string AssemblyPath;

        public ResolvedAssembly(string assemblyName, string assemblyPath)
        {
            AssemblyName = assemblyName;
            AssemblyPath = assemblyPath;
        }
    }

    /// <summary>
    /// The in-memory state. The history and assembly dictionaries each map a source name to its
    /// list of entries.
    /// </summary>
    private class UserData
    {
        public Dictionary<string, string> SimpleSettings = new Dictionary<string, string>();
        public Dictionary<string, List<HistoryItem>> HistoryItems = new Dictionary<string, List<HistoryItem>>();
        public Dictionary<string, List<ResolvedAssembly>> ResolvedAssemblies = new Dictionary<string, List<ResolvedAssembly>>();
    }

    /// <summary>
    /// Shape of the older JSON user file, read only in ImportFromFile. Its history and assembly
    /// entries are key-value pairs of strings rather than objects.
    /// </summary>
    [DataContract]
    private class DorbevoUserLegacy
    {
        [DataMember]
        public Dictionary<string, string> SimpleSettings = new Dictionary<string, string>();
        [DataMember]
        public Dictionary<SnippetColorItem, string> SnippetColorCodings = new Dictionary<SnippetColorItem, string>();
        [DataMember]
        public Dictionary<string, List<KeyValuePair<string, string>>> HistoryItems = new Dictionary<string, List<KeyValuePair<string, string>>>();
        [DataMember]
        public Dictionary<string, List<string>> FilesToOmit = new Dictionary<string, List<string>>();
        [DataMember]
        public Dictionary<string, List<KeyValuePair<string, string>>> ResolvedAssemblies = new Dictionary<string, List<KeyValuePair<string, string>>>();
    }
}

/// <summary>
/// Pairs the text shown on screen with the text to be spoken. Both are fixed at construction.
/// </summary>
public class DisplaySpeechPair
{
    public readonly string DisplayText;
    public readonly string SpeechText;

    public DisplaySpeechPair(string displayText, string speechText)
    {
        DisplayText = displayText;
        SpeechText = speechText;
    }
}

/// <summary>
/// EquivalentTexts starts empty. The field is readonly, but callers can still add to the list
/// itself.
/// </summary>
public class VocabularyItem
{
    public readonly string DisplayText;
    public readonly string SpeechText;
    public readonly List<string> EquivalentTexts = new List<string>();

    public VocabularyItem(string displayText, string speechText)
    {
        DisplayText = displayText;
        SpeechText = speechText;
    }
}

/// <summary>
/// Items starts empty and is filled by callers. Only the list reference is fixed.
/// </summary>
public class VocabularyGroup
{
    public readonly string DisplayText;
    public readonly List<string> Items = new List<string>();

    public VocabularyGroup(string displayText)
    {
        DisplayText = displayText;
    }
}
