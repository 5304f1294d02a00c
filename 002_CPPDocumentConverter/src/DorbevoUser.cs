/*
 * Keeps per-user settings in a text file shaped like XML, named after the product and stored in
 * the settings folder. The static constructor loads that file once and copies it to a backup
 * first. If the text holds a user_settings root, each section is parsed into the shared
 * DorbevoUserData instance. Otherwise the text is read as older JSON, a copy is saved aside, and
 * its contents are converted into the same instance. Callers read and change simple name/value
 * settings, per-source conversion history and per-source omit lists in memory, and Save writes
 * every section back at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

public static partial class DorbevoUser
{
    /// <summary>
    /// Used to build the file path and as the anchor replaced when the legacy copy's name is
    /// derived.
    /// </summary>
    private const string DorbevoUserFileExtension = ".usr";
    /// <summary>
    /// The single in-memory store that every public member reads and changes. The reference is
    /// readonly, but its dictionaries are still mutated or replaced by the parsers and the legacy
    /// import.
    /// </summary>
    private static readonly DorbevoUserData DorbevoUserInstance = new DorbevoUserData();
    private static readonly string UserFilePath;
    /// <summary>
    /// Key under which the upgrade-notification flag is kept among the simple settings.
    /// </summary>
    private const string BypassUpgradeNotificationsName = "bypass_upgrade_notification";

    static DorbevoUser()
    {
        Logger.Log("+ DorbevoUser constructor");
        // Slashes in the product name become spaces, so the name cannot add directory levels. For
        // example, a product "A/B" gives a file named "A B.usr" inside the settings folder.
        UserFilePath = App.SettingsPath + Path.DirectorySeparatorChar +
            App.ProductName.Replace('/', ' ') + DorbevoUserFileExtension;
        // With no file present, the dictionaries stay empty, so every getter returns its default.
        if (File.Exists(UserFilePath))
            ImportFromFile();
        Logger.Log("- DorbevoUser constructor");
	}

    /// <summary>
    /// Overwrites the whole file with the text built by UserFileData. Changes made through the
    /// setters live only in memory until this is called.
    /// </summary>
    public static void Save()
    {
        FileManager.WriteToFile(UserFilePath, UserFileData, Encoding.UTF8);
    }

    private static void ImportFromFile()
    {
        Logger.Log("+ DorbevoUser.ImportFromFile");
        // The backup is taken before any parsing, so a failed read or a later Save still leaves
        // the previous contents on disk.
        MakeUserFileBackup();
        try
        {
            string data;
            FileManager.ReadFromFile(UserFilePath, out data);
            // Detection is a plain substring test: any text containing the root tag is parsed as
            // the new format, and anything else is treated as legacy JSON.
            if (data.Contains("<user_settings>"))
            {
                // Each parser searches the whole text for its own section, so the order of
                // sections in the file does not matter.
                ParseSimpleSettings(data);
                ParseHistoryItems(data);
                ParseFilesToOmit(data);
            }
            else
            {
                // Replace acts on every ".usr" in the path. With a path ending "Prod.usr", the
                // copy is named "Prod legacy.usr".
                FileManager.WriteToFile(UserFilePath.Replace(DorbevoUserFileExtension, " legacy.usr"), data, Encoding.UTF8);

                using (MemoryStream ms2 = new MemoryStream(Encoding.UTF8.GetBytes(data)))
                {
                    var serializer = new DataContractJsonSerializer(typeof(DorbevoUserLegacy));
                    DorbevoUserLegacy tuser = (DorbevoUserLegacy)serializer.ReadObject(ms2);
                    // Keys are stored in element-name form, the same form a reload of the new
                    // format would produce. If two legacy keys convert to the same name, Add
                    // throws and the catch below ends the import.
                    foreach (string key in tuser.SimpleSettings.Keys)
                        DorbevoUserInstance.SimpleSettings.Add(DorbevoXmlConverter.StringToElementName(key), tuser.SimpleSettings[key]);
                    // Snippet colour codings are handed to CodeStyle instead of being kept in this
                    // store.
                    CodeStyle.ExportSnippetSettings(tuser.SnippetColorCodings);

                    foreach (string key1 in tuser.HistoryItems.Keys) {
                        // Sources with empty lists are skipped, matching the writer, which leaves
                        // them out.
                        if (tuser.HistoryItems[key1].Count <= 0)
                            continue;
                        DorbevoUserInstance.HistoryItems.Add(key1, new List<HistoryTargetStatsItem>());
                        foreach (KeyValuePair<string, string> kvp in tuser.HistoryItems[key1])
                        {
                            string value = kvp.Value;
                            if (value.Length <= 0)
                                continue;
                            // A legacy value holds counts separated by '@'. For example, "2@0@1"
                            // gives 2 notes, 0 warnings, 1 task and an empty date. Values with
                            // fewer than three parts are dropped, and values with more than four
                            // parts keep an empty date.
                            string[] strArray = value.Split('@');
                            if (strArray.Length >= 3)
                            {
                                int _noteCount = StringUtils.ToInt32OrDefault(strArray[0]);
                                int _warningCount = StringUtils.ToInt32OrDefault(strArray[1]);
                                int _taskCount = StringUtils.ToInt32OrDefault(strArray[2]);
                                string _date;
                                if (strArray.Length == 4)
                                    _date = strArray[3];
                                else
                                    _date = "";
                                DorbevoUserInstance.HistoryItems[key1].Add(new HistoryTargetStatsItem(kvp.Key, _noteCount, _warningCount, _taskCount, _date));
                            }
                        }
                    }
                    // The legacy dictionary is taken over by reference and replaces the current
                    // omit lists.
                    DorbevoUserInstance.FilesToOmit = tuser.FilesToOmit;
                }
            }

            Logger.Log("- DorbevoUser.ImportFromFile");
        }
        catch (Exception e)
        {
            // Any failure is only logged. Whatever was loaded before the exception stays in
            // memory, and the rest keeps its defaults.
            Logger.Log("- DorbevoUser.ImportFromFile - exception: " + e.Message);
        }
    }

    /// <summary>
    /// Assembles the file text with the sections in a fixed order: simple settings, history, then
    /// files to omit.
    /// </summary>
    private static string UserFileData => "<user_settings>" +
        SimpleSettingsFormatted + "\r\n" +
        HistorySettingsFormatted + "\r\n" +
        FilesToOmitFormatted + "\r\n" +
        "</user_settings>";

    private static void MakeUserFileBackup()
    {
        Logger.Log("+ MakeUserFileBackup");
        if (File.Exists(UserFilePath))
        {
            // Swaps "<product>.usr" for "<product> - Bak.usr" in the same folder. Overwrite is
            // true, so only the newest backup is kept.
            string backupPath = UserFilePath.Replace(App.ProductName.Replace('/', ' ') + DorbevoUserFileExtension,
                App.ProductName.Replace('/', ' ') + " - Bak.usr");
            File.Copy(UserFilePath, backupPath, true);
        }
        Logger.Log("- MakeUserFileBackup");
    }

    public static bool BypassUpgradeNotifications
    {
        // Stored as the text "true" or "false"; it reads as false when the setting has never been
        // set.
        get => GetValue(BypassUpgradeNotificationsName, false);
        set => SetValue(BypassUpgradeNotificationsName, value);
    }

    // -------------------------------
    // Simple settings
    // -------------------------------

    public static string GetValue(string name, string defaultValue)
    {
        // Returns the stored text unchanged, or the default when the name is absent.
        string val;
        if (DorbevoUserInstance.SimpleSettings.TryGetValue(name, out val))
            return val;
        return defaultValue;
    }

    public static bool GetValue(string name, bool defaultValue)
    {
        // The default is turned into text and sent through the string overload, so stored and
        // default values share one parse path. Stored text that Convert.ToBoolean cannot read
        // throws FormatException to the caller.
        return Convert.ToBoolean(GetValue(name, defaultValue ? "true" : "false"));
    }

    public static int GetValue(string name, int defaultValue)
    {
        // int.Parse throws on stored text that is not a valid integer; the default is not used as
        // a fallback here.
        return int.Parse(GetValue(name, defaultValue.ToString()));
    }

    public static long GetValue(string name, long defaultValue)
    {
        return long.Parse(GetValue(name, defaultValue.ToString()));
    }

    public static float GetValue(string name, float defaultValue)
    {
        // Both the writer and this parse use the current culture, so a value written under one
        // decimal separator may not read back under another.
        return Convert.ToSingle(GetValue(name, defaultValue.ToString()));
    }

    public static T GetValue<T>(string name, T defaultValue) where T : struct
    {
        try
        {
            T value;
            // Enum.TryParse accepts names and numeric text. A failed parse returns the default,
            // and the catch also covers the ArgumentException raised when T is not an enum.
            if (Enum.TryParse(DorbevoUser.GetValue(name, defaultValue.ToString()), out value))
                return value;
            return defaultValue;
        }
        catch
        {
            return defaultValue;
        }
    }

    public static void SetValue(string name, string value)
    {
        // Inserts the value or replaces an existing one, so repeated calls never throw on
        // duplicate names.
        if (DorbevoUserInstance.SimpleSettings.ContainsKey(name))
            DorbevoUserInstance.SimpleSettings[name] = value;
        else
            DorbevoUserInstance.SimpleSettings.Add(name, value);
    }

    public static void SetValue(string name, bool value)
    {
        // Written in lowercase, which Convert.ToBoolean reads back case-insensitively.
        DorbevoUser.SetValue(name, value ? "true" : "false");
    }

    public static void SetValue(string name, int value)
    {
        DorbevoUser.SetValue(name, value.ToString());
    }

    public static void SetValue(string name, long value)
    {
        DorbevoUser.SetValue(name, value.ToString());
    }

    public static void SetValue(string name, float value)
    {
        DorbevoUser.SetValue(name, value.ToString());
    }

    public static void SetValue<T>(string name, T value)
    {
        // Values that Enum.IsDefined rejects, such as combined flags, are silently not stored. A T
        // that is not an enum makes IsDefined throw.
        if (Enum.IsDefined(typeof(T), value))
            DorbevoUser.SetValue(name, value.ToString());
    }

    public static void RemoveValue(string name)
    {
        // Does nothing when the name is absent.
        if (DorbevoUserInstance.SimpleSettings.ContainsKey(name))
            DorbevoUserInstance.SimpleSettings.Remove(name);
    }

    private static string SimpleSettingsFormatted
    {
        get
        {
            StringBuilder str = new StringBuilder();

            str.Append("\r\n  <simple_settings>");

            // Keys are sorted so the output order is stable from one save to the next.
            var keys = new List<string>(DorbevoUserInstance.SimpleSettings.Keys);
            keys.Sort();
            foreach (string key in keys)
            {
                // The parser stores element names as keys, so a key that this conversion changes
                // is read back under its converted name.
                string elementName = DorbevoXmlConverter.StringToElementName(key);
                str.Append("\r\n    <" + elementName + ">" + DorbevoUserInstance.SimpleSettings[key] + "</" + elementName + ">");
            }
            str.Append("\r\n  </simple_settings>");

            return str.ToString();
        }
    }

    private static void ParseSimpleSettings(string data)
    {
        // The dictionary is replaced even when the section is missing, so a file without
        // simple_settings loads with none.
        DorbevoUserInstance.SimpleSettings = new Dictionary<string, string>();

        int sectionStart = StringUtils.IndexOf(data, "<simple_settings>");
        if (sectionStart > -1)
        {
            int sectionEnd = StringUtils.IndexOf(data, "</simple_settings", sectionStart);
            if (sectionEnd > -1)
            {
                int pos = sectionStart;
                // Visits each '<' after the section opening and stops once a tag reaches the
                // section close. For "<simple_settings><a>1</a></simple_settings>", the scan finds
                // "<a>" and reads "1". It then jumps to just past "</a>", and the next '<' found
                // is the section close, which ends the loop.
                while ((pos = data.IndexOf('<', pos + 1)) > -1 && pos < sectionEnd)
                {
                    int endBracketPos = data.IndexOf('>', pos);
                    string settingName = data.Substring(pos + 1, endBracketPos - pos - 1).Trim();
                    int valueEndPos = StringUtils.IndexOf(data, "</" + settingName + ">", endBracketPos);
                    // A tag with no matching close inside the section is skipped; the next search
                    // starts one character later.
                    if (valueEndPos > -1 && valueEndPos < sectionEnd)
                    {
                        string valueText;
                        if (valueEndPos == (endBracketPos + 1))
                            valueText = "";
                        else
                            valueText = data.Substring(endBracketPos + 1, valueEndPos - endBracketPos - 1);
                        // If a name appears twice, the first value is kept.
                        if (!DorbevoUserInstance.SimpleSettings.ContainsKey(settingName))
                            DorbevoUserInstance.SimpleSettings.Add(settingName, valueText);
                        // Moves past the closing tag's start, so the "</name>" text is not read as
                        // a new setting.
                        pos = valueEndPos + settingName.Length;
                    }
                }
            }
        }
    }

    private static string FilesToOmitFormatted
    {
        get
        {
            StringBuilder str = new StringBuilder();

            str.Append("\r\n  <files_to_omit>");

            bool first = true;

            foreach (string sourcePath in DorbevoUserInstance.FilesToOmit.Keys)
            {
                // A blank line separates consecutive source blocks; the first block gets none.
                if (!first)
                    str.Append("\r\n");
                else
                    first = false;

                str.Append("\r\n    <source>");
                str.Append("\r\n      <source_path>" + sourcePath + "</source_path>");
                str.Append("\r\n      <omitted_files>");
                
                foreach (string fileName in DorbevoUserInstance.FilesToOmit[sourcePath])
                {
                    str.Append("\r\n        <file>" + fileName + "</file>");
                }                
                str.Append("\r\n      </omitted_files>");
                str.Append("\r\n    </source>");
            }

            str.Append("\r\n  </files_to_omit>");

            return str.ToString();
        }
    }

    private static void ParseFilesToOmit(string data)
    {
        int sectionStart = StringUtils.IndexOf(data, "<files_to_omit>");
        if (sectionStart > -1)
        {
            int sectionEnd = StringUtils.IndexOf(data, "</files_to_omit", sectionStart);
            if (sectionEnd > -1)
            {
                // Existing lists are cleared only when the section is present and closed.
                // Otherwise the current in-memory lists are left untouched.
                DorbevoUserInstance.FilesToOmit.Clear();

                int pos = sectionStart;
                // Each <source> block is handled within its own bounds, so file entries from one
                // block are never credited to another.
                while ((pos = StringUtils.IndexOf(data, "<source>", pos + 1)) > -1 && pos < sectionEnd)
                {
                    int valueEndPos = StringUtils.IndexOf(data, "</source>", pos);
                    if (valueEndPos == -1)
                        break;

                    string source_path = DorbevoXmlConverter.ElementValueFromXmlFragment(data, "source_path", pos, valueEndPos);
                    // Add throws on a repeated source path. The exception reaches the catch in
                    // ImportFromFile, and the entries parsed before it remain.
                    DorbevoUserInstance.FilesToOmit.Add(source_path, new List<string>());

                    int omittedPos = pos;
                    while ((omittedPos = StringUtils.IndexOf(data, "<file>", omittedPos + 1)) > -1 && omittedPos < valueEndPos)
                    {
                        int omittedEndPos = StringUtils.IndexOf(data, "</file>", omittedPos);
                        if (omittedEndPos == -1)
                            break;

                        {
                            string fileName = DorbevoXmlConverter.ElementValueFromXmlFragment(data, "file", omittedPos, omittedEndPos);
                            DorbevoUserInstance.FilesToOmit[source_path].Add(fileName);
                        }
                        omittedPos = omittedEndPos;
                    }
                    // Resumes the outer search after this block's end tag.
                    pos = valueEndPos;

                }
            }
        }
    }

    public static List<string> GetFilesToOmit(string targetPath)
    {
        // Returns the stored list itself, so a caller that changes it changes the saved state.
        // When nothing is stored, a new empty list is returned and not kept.
        if ((DorbevoUserInstance.FilesToOmit != null) && DorbevoUserInstance.FilesToOmit.ContainsKey(targetPath))
            return DorbevoUserInstance.FilesToOmit[targetPath];
        return new List<string>();
    }

    public static void UpdateFilesToOmit(string targetPath, List<string> val)
    {
        // The caller's list is stored by reference; nothing is stored if the dictionary is null.
        if (DorbevoUserInstance.FilesToOmit != null)
        {
            if (DorbevoUserInstance.FilesToOmit.ContainsKey(targetPath))
                DorbevoUserInstance.FilesToOmit[targetPath] = val;
            else
                DorbevoUserInstance.FilesToOmit.Add(targetPath, val);
        }
    }

    // -------------------------------
    // History items
    // -------------------------------

    private class HistoryTargetStatsItem
    {
        /// <summary>
        /// One conversion target of a source, holding its counts and the date kept as text.
        /// </summary>
        public readonly string _targetPath;
        public readonly int _noteCount;
        public readonly int _warningCount;
        public readonly int _taskCount;
        public readonly string _conversionDate;

        public HistoryTargetStatsItem(string tp, int icdc, int iwc, int itc, string cd)
        {
            _targetPath = tp;
            _noteCount = icdc;
            _warningCount = iwc;
            _taskCount = itc;
            _conversionDate = cd;
        }
    }

    private static string HistorySettingsFormatted
    {
        get
        {
            StringBuilder str = new StringBuilder();

            str.Append("\r\n  <history_items>");

            bool first = true;

            foreach (string sourcePath in DorbevoUserInstance.HistoryItems.Keys)
            {
                // Sources without entries are left out, so the file holds no empty item blocks.
                if (DorbevoUserInstance.HistoryItems[sourcePath].Count > 0)
                {
                    if (!first)
                        str.Append("\r\n");
                    else
                        first = false;

                    str.Append("\r\n    <item>");
                    str.Append("\r\n      <source_name>" + sourcePath + "</source_name>");
                    str.Append("\r\n      <targets>");

                    bool first2 = true;

                    foreach (HistoryTargetStatsItem item in DorbevoUserInstance.HistoryItems[sourcePath])
                    {
                        if (!first2)
                            str.Append("\r\n");
                        else
                            first2 = false;

                        str.Append("\r\n        <target_and_stats>");
                        str.Append("\r\n          <target>" + item._targetPath + "</target>");
                        str.Append("\r\n          <note_count>" + item._noteCount.ToString() + "</note_count>");
                        str.Append("\r\n          <warning_count>" + item._warningCount.ToString() + "</warning_count>");
                        str.Append("\r\n          <task_count>" + item._taskCount.ToString() + "</task_count>");
                        str.Append("\r\n          <conversion_date>" + item._conversionDate + "</conversion_date>");
                        str.Append("\r\n        </target_and_stats>");
                    }
                    str.Append("\r\n      </targets>");
                    str.Append("\r\n    </item>");
                }
            }

            str.Append("\r\n  </history_items>");

            return str.ToString();
        }
    }

    private static void ParseHistoryItems(string data)
    {
        int sectionStart = StringUtils.IndexOf(data, "<history_items>");
        if (sectionStart > -1)
        {
            int sectionEnd = StringUtils.IndexOf(data, "</history_items", sectionStart);
            if (sectionEnd > -1)
            {
                // Clears the history only when a closed section exists, the same rule as for omit
                // lists.
                DorbevoUserInstance.HistoryItems.Clear();

                int pos = sectionStart;
                while ((pos = StringUtils.IndexOf(data, "<item>", pos + 1)) > -1 && pos < sectionEnd)
                {
                    int valueEndPos = StringUtils.IndexOf(data, "</item>", pos);
                    if (valueEndPos == -1)
                        break;

                    string source_name = DorbevoXmlConverter.ElementValueFromXmlFragment(data, "source_name", pos, valueEndPos);
                    // A repeated source name makes Add throw, which ends parsing through the catch
                    // in ImportFromFile.
                    DorbevoUserInstance.HistoryItems.Add(source_name, new List<HistoryTargetStatsItem>());

                    int targetsPos = pos;
                    while ((targetsPos = StringUtils.IndexOf(data, "<target_and_stats>", targetsPos + 1)) > -1 && targetsPos < valueEndPos)
                    {
                        int targetAndStatsEndPos = StringUtils.IndexOf(data, "</target_and_stats>", targetsPos);
                        if (targetAndStatsEndPos == -1)
                            break;

                        string target = DorbevoXmlConverter.ElementValueFromXmlFragment(data, "target", targetsPos, targetAndStatsEndPos);
                        int note_count = StringUtils.ToInt32OrDefault(DorbevoXmlConverter.ElementValueFromXmlFragment(data, "note_count", targetsPos, targetAndStatsEndPos));
                        int warning_count = StringUtils.ToInt32OrDefault(DorbevoXmlConverter.ElementValueFromXmlFragment(data, "warning_count", targetsPos, targetAndStatsEndPos));
                        int task_count = StringUtils.ToInt32OrDefault(DorbevoXmlConverter.ElementValueFromXmlFragment(data, "task_count", targetsPos, targetAndStatsEndPos));
                        string conversion_date = DorbevoXmlConverter.ElementValueFromXmlFragment(data, "conversion_date", targetsPos, targetAndStatsEndPos);

                        DorbevoUserInstance.HistoryItems[source_name].Add(new HistoryTargetStatsItem(target, note_count, warning_count, task_count, conversion_date));

                        // Jumps to this entry's end so the next search finds the following entry.
                        targetsPos = targetAndStatsEndPos;
                    }
                    pos = valueEndPos;
                }
            }
        }
    }

    public static void AddUpdateItemToHistoryList(string currentFilePath, string targetPath, int createdNoteDialogCount, int loggedWarningCount, int errorAndTaskCount)
    {
        // Keeps at most one entry per target for each source path; an earlier entry is removed
        // before the new one is added.
        if (!DorbevoUserInstance.HistoryItems.ContainsKey(currentFilePath))
            DorbevoUserInstance.HistoryItems.Add(currentFilePath, new List<HistoryTargetStatsItem>());
        else
            for (int i = 0; i < DorbevoUserInstance.HistoryItems[currentFilePath].Count; i++)
                if (DorbevoUserInstance.HistoryItems[currentFilePath][i]._targetPath == targetPath)
                {
                    // Only the first matching entry is removed, and the new one is appended, so
                    // the latest conversion always sits at the end of the list.
                    DorbevoUserInstance.HistoryItems[currentFilePath].RemoveAt(i);
                    break;
                }

        // The date is stored as short-date text in the current culture.
        DorbevoUserInstance.HistoryItems[currentFilePath].Add(new HistoryTargetStatsItem(targetPath, createdNoteDialogCount, loggedWarningCount, errorAndTaskCount, DateTime.Now.ToShortDateString()));
    }

    public static void RemoveFromHistoryList(string currentFilePath)
    {
        // Does nothing when the path has no history.
        if (DorbevoUserInstance.HistoryItems.ContainsKey(currentFilePath))
            DorbevoUserInstance.HistoryItems.Remove(currentFilePath);
    }

    public static void ClearHistoryList()
    {
        DorbevoUserInstance.HistoryItems.Clear();
    }

    public static IReadOnlyList<string[]> HistoryFiles
    {
        get
        {
            // Builds a new flat list on each call, one row per target: source path, target, date
            // and a summary of categories.
            List<string[]> items = new List<string[]>();
            foreach (string path in DorbevoUserInstance.HistoryItems.Keys)
                foreach (HistoryTargetStatsItem hItem in DorbevoUserInstance.HistoryItems[path])
                {
                    string[] tableItems = { path, hItem._targetPath, hItem._conversionDate, MakeCategoriesString(hItem._noteCount, hItem._warningCount, hItem._taskCount) };
                    items.Add(tableItems);
                }
            return items;
        }
    }

    private static string MakeCategoriesString(int noteCount, int warningCount, int taskCount)
    {
        // Zero hides a category, while any other count, including a negative one, is shown.
        bool hasNote = (noteCount != 0);
        bool hasWarning = (warningCount != 0);
        bool hasTask = (taskCount != 0);

        string str = "";
        if (hasNote)
        {
            if (noteCount == 1)
                str += "1 note";
            else
                str += noteCount.ToString() + " notes";
        }
        if (hasWarning)
        {
            // Worked results: (1,2,0) gives "1 note & 2 warnings"; (2,1,3) gives "2 notes, 1
            // warning, & 3 tasks"; (0,1,1) gives "1 warning & 1 task".
            if (hasNote && hasTask)
                str += ", ";
            else if (hasNote && !hasTask)
                str += " & ";
            if (warningCount == 1)
                str += "1 warning";
            else
                str += warningCount.ToString() + " warnings";
        }
        if (hasTask)
        {
            // With both earlier parts present, the separator is ", & ". With only one earlier part
            // it is " & ", and with none it is nothing.
            if (hasNote && hasWarning)
                str += ", & ";
            else if (hasNote | hasWarning)
                str += " & ";
            if (taskCount == 1)
                str += "1 task";
            else
                str += taskCount.ToString() + " tasks";
        }

        // Returns an empty string when all three counts are zero.
        return str;
    }

    // -------------------------------

    private class CodeStyleString
    {
        public readonly string _partName;
        public readonly string _colorCodingValue;

        /// <summary>
        /// Pairs a part name with its colour-coding value.
        /// </summary>
        public CodeStyleString(string v1, string v2)
        {
            _partName = v1;
            _colorCodingValue = v2;
        }
    }

    /// <summary>
    /// The three stores that the parsers fill and the formatters write out.
    /// </summary>
    private class DorbevoUserData
    {
        /// <summary>
        /// After a load, the keys are the element names found in the file.
        /// </summary>
        public Dictionary<string, string> SimpleSettings = new Dictionary<string, string>();

        // For every target file, a list of files to omit
        public Dictionary<string, List<string>> FilesToOmit = new Dictionary<string, List<string>>();

        /// <summary>
        /// Keyed by source path; each list holds that source's targets in the order they were
        /// added.
        /// </summary>
        public Dictionary<string, List<HistoryTargetStatsItem>> HistoryItems = new Dictionary<string, List<HistoryTargetStatsItem>>();
    }


    /// <summary>
    /// Shape of the older JSON file, used only while importing a file that has no user_settings
    /// root.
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

        // For every target file, a list of files to omit
        [DataMember]
        public Dictionary<string, List<string>> FilesToOmit = new Dictionary<string, List<string>>();

        /// <summary>
        /// Deserialized with the rest of the JSON object, but not copied into the current store
        /// during import.
        /// </summary>
        [DataMember]
        public Dictionary<string, List<KeyValuePair<string, string>>> ResolvedAssemblies = new Dictionary<string, List<KeyValuePair<string, string>>>();
    }
}
