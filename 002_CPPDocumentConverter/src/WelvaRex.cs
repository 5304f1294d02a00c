/*
 * Keeps the converter's options in one static store, loads them from an XML-like text file when
 * the class is first used, and writes them back on demand. The static constructor builds the
 * options path from App.DataFolderPath and App.ProductName, then either imports that file or calls
 * LoadDefaults. ImportFromFile first backs up the current options file and checks for the
 * <options> marker. It then runs one reader per section; each finds its own start and end tags
 * with IndexOf and picks out child tags by hand rather than with an XML parser. Export goes the
 * other way: OPTIONS_CONTENTS joins the per-section Contents properties into one string that
 * TUtilFile saves as UTF-8, and every getter, setter and clone property reads or replaces fields
 * of the single OptionsData instance _global.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Linq;
using System.Drawing;
using Application = Tracer;

public static partial class WelvaRex
{
    /// <summary>
    /// Suffix of the options file. It builds OptionsFilePath, it is the only extension
    /// TryImportFromFile accepts (compared after ToLower), and MakeOptionsFileBackup splices its
    /// weekday in just before it.
    /// </summary>
    public const string OPTIONS_EXTENSION = ".opt";

    /// <summary>
    /// Single holder of every option collection. readonly fixes the OptionsData instance, but its
    /// fields are still replaced by the Set methods and by some import routines.
    /// </summary>
    private static readonly OptionsData _global = new OptionsData();
    /// <summary>
    /// Assigned once by the static constructor; it is the default target of ExportToFile() and the
    /// source of every backup.
    /// </summary>
    private static readonly string OptionsFilePath;

    /// <summary>
    /// Runs once, before the first use of any static member, so every getter sees options that were
    /// either imported or defaulted. An exception thrown here, such as one from the backup copy
    /// inside ImportFromFile, surfaces as a type initialization failure on that first use.
    /// </summary>
    static WelvaRex()
    {
        Application.LogAction("+ WelvaRex constructor");

        // Example: a ProductName of "Conv/Tool" becomes "Conv Tool", giving
        // <DataFolderPath><separator>Conv Tool.opt. The slash is replaced so that the product name
        // stays a single file-name component.
        OptionsFilePath = App.DataFolderPath + Path.DirectorySeparatorChar + App.ProductName.Replace('/', ' ') + OPTIONS_EXTENSION;

        if (File.Exists(OptionsFilePath))
        {
            // Only the file's existence decides between import and defaults. When an existing file
            // fails to import, the collections keep whatever the section readers had already
            // filled, and LoadDefaults is not run.
            ImportFromFile(OptionsFilePath, out bool importFailure);
        }
        else
        {
            LoadDefaults();
        }

        Application.LogAction("- WelvaRex constructor");
    }


    /// <summary>
    /// Called when no options file exists, and again by UpdateOptionsFile after it has emptied
    /// every collection.
    /// </summary>
    private static void LoadDefaults()
    {
    }




    /// <summary>
    /// The short-circuit order matters: the file must exist and end in .opt (any letter case,
    /// through ToLower) before ImportFromFile is called. A missing or wrongly named file therefore
    /// returns false without a backup being made or the current options being touched; "My.OPT"
    /// passes the extension check.
    /// </summary>
    public static bool TryImportFromFile(string filePath)
    {
        return File.Exists(filePath) && filePath.ToLower().EndsWith(OPTIONS_EXTENSION) && ImportFromFile(filePath, out _);
    }


    /// <summary>
    /// Saves the whole current option set to the default path, overwriting that file.
    /// </summary>
    public static void ExportToFile()
    {
        TUtilFile.SaveStringToFile(OptionsFilePath, OPTIONS_CONTENTS, Encoding.UTF8);
    }

    /// <summary>
    /// Uses the same serialization as the parameterless overload, written to a path the caller
    /// chooses; OptionsFilePath and the in-memory options are not changed.
    /// </summary>
    public static void ExportToFile(string filePath)
    {
        TUtilFile.SaveStringToFile(filePath, OPTIONS_CONTENTS, Encoding.UTF8);
    }


    /// <summary>
    /// Returns true only when every section reader ran without throwing. failure is set to true
    /// only in the bad-format case (no &lt;options&gt; marker). An empty path or an exception
    /// returns false with failure still false, so callers can tell a wrong file from an unreadable
    /// one.
    /// </summary>
    public static bool ImportFromFile(string filePath, out bool failure)
    {
        failure = false;
        Application.LogAction("+ WelvaRex.ImportFromFile");

        // Backs up the default options file, not filePath, before anything is replaced. This call
        // sits outside the try, so an exception from its file copy reaches the caller.
        MakeOptionsFileBackup();

        try
        {
            // An empty path skips reading and falls through to the final return false.
            if (filePath.Length > 0)
            {
                TUtilFile.ReadStringFromFile(filePath, out string optionsFileContents);

                // Any file that contains the literal <options> anywhere passes. Sections are then
                // looked up by their own tags, so a file with some sections missing still imports.
                if (!optionsFileContents.Contains("<options>"))
                {
                    failure = true;
                    Application.LogAction("- WelvaRex.ImportFromFile - bad format");
                    return false;
                }

                // The readers run in the same order that OPTIONS_CONTENTS writes the sections.
                // Simple options and snippet colors are reset before parsing, while each list
                // reader clears its collection only when both its start and end tags exist, so an
                // absent section keeps the values already in memory. If a reader throws, for
                // example Int32.Parse on a non-numeric count, the sections before it are already
                // replaced and the rest stay as they were.
                importSimpleOptions(optionsFileContents);
                importSnippetColorCodings(optionsFileContents);
                importTypesConvertingToStructs(optionsFileContents);
                importIncludeFolders(optionsFileContents);
                importSystemHeaders(optionsFileContents);
                importAddedSystemHeaders(optionsFileContents);
                importFunctionReplacements(optionsFileContents);
                importStringReplacements(optionsFileContents);
                importTypeReplacements(optionsFileContents);
                importProjectGroups(optionsFileContents);

                Application.LogAction("- WelvaRex.ImportFromFile");
                return true;
            }
            else
                Application.LogAction("- WelvaRex.ImportFromFile - empty string passed for options file");
        }
        catch
        (Exception exc)
        {
            // The exception is only logged; the caller just gets false.
            Application.LogAction("- WelvaRex.ImportFromFile - exception: " + exc.Message);
        }

        return false;
    }

    /// <summary>
    /// The full serialized option set. Each section property starts with CRLF, two spaces and its
    /// tag, and each is followed by another CRLF, so the file has a blank line between sections.
    /// The leading &lt;options&gt; is the marker that ImportFromFile checks for.
    /// </summary>
    private static string OPTIONS_CONTENTS
    {
        get
        {
            return "<options>" +
                SimpleOptionsContents + "\r\n" +
                SnippetColorCodingsContents + "\r\n" +
                TypesConvertingToStructsContents + "\r\n" +
                IncludeFoldersContents + "\r\n" +
                SystemHeadersContents + "\r\n" +
                AddedSystemHeadersContents + "\r\n" +
                FunctionReplacementsContents + "\r\n" +
                StringReplacementsContents + "\r\n" +
                TypeReplacementsContents + "\r\n" +
                ProjectGroupsContents + "\r\n" +
                "</options>";
        }
    }

    /// <summary>
    /// Writes the current options to filePath, makes its folder the converter's working directory,
    /// and backs up the default file. It then empties every collection, runs LoadDefaults and
    /// overwrites the default file. The order matters: exporting after the clear would save an
    /// empty set to filePath, and the backup has to be taken before the final ExportToFile replaces
    /// the default file.
    /// </summary>
    public static void UpdateOptionsFile(string filePath)
    {
        ExportToFile(filePath);
        Converter.WorkingDirectory = Path.GetDirectoryName(filePath);
        MakeOptionsFileBackup();
        // These two dictionaries are replaced with new instances while the other collections are
        // cleared in place. A dictionary handed in earlier through SetSnippetColorCodings is left
        // untouched, but lists handed in through the other Set methods are emptied.
        _global._simpleOptions = new Dictionary<string, string>();
        _global._snippetColorCodings = new Dictionary<SnippetColorItem, string>();
        _global._typesConvertingToStructs.Clear();
        _global._includeSearchPaths.Clear();
        _global._systemHeaders.Clear();
        _global._addedSystemHeaders.Clear();
        ClearStringReplacements();
        _global._functionReplacements.Clear();
        _global._typeMatchingReplacements.Clear();
        _global._typeReplacements.Clear();
        _projectGroups.Clear();
        LoadDefaults();
        ExportToFile();
    }

    /// <summary>
    /// Keeps rolling weekly backups by copying the current default file over "&lt;name&gt; -
    /// &lt;DayOfWeek&gt;.opt". At most seven such backups exist, and each is overwritten a week
    /// later; for example, on a Tuesday "Conv Tool.opt" is copied to "Conv Tool - Tuesday.opt".
    /// </summary>
    private static void MakeOptionsFileBackup()
    {
        Application.LogAction("+ MakeOptionsFileBackup");

        // When no default file exists yet, as on a first run, there is nothing to back up.
        if (File.Exists(OptionsFilePath))
        {
            string newBackupFile = OptionsFilePath.Replace(OPTIONS_EXTENSION, " - " + DateTime.Now.DayOfWeek.ToString() + OPTIONS_EXTENSION);
            // The copy sits outside the try below, so a copy failure such as a locked file or a
            // missing permission propagates.
            File.Copy(OptionsFilePath, newBackupFile, true);

            try
            {
                // Removes older backup series for i = 1 to 5: "<name> - Bak.opt" (i = 1 has no
                // digit) and "- Bak2.opt" through "- Bak5.opt", plus "- Bak1 legacy.opt" through
                // "- Bak5 legacy.opt" (every i has a digit). Any exception ends the loop and is
                // swallowed, so the remaining names are left alone and the caller carries on.
                for (int i = 1; i <= 5; i++)
                {
                    string seriesFileName = OptionsFilePath.Replace(App.ProductName.Replace('/', ' ') + OPTIONS_EXTENSION, App.ProductName.Replace('/', ' ') + " - Bak" + (i == 1 ? "" : i.ToString()) + OPTIONS_EXTENSION);
                    if (File.Exists(seriesFileName))
                        File.Delete(seriesFileName);

                    string legacySeriesFileName = OptionsFilePath.Replace(App.ProductName.Replace('/', ' ') + OPTIONS_EXTENSION, App.ProductName.Replace('/', ' ') + " - Bak" + i.ToString() + " legacy.opt");
                    if (File.Exists(legacySeriesFileName))
                        File.Delete(legacySeriesFileName);
                }
            }
            catch
            {
            }
        }

        Application.LogAction("- MakeOptionsFileBackup");
    }



    
    
    #region simple options
    /// <summary>
    /// Keys go through CleanseXmlTag on every read, write, delete and lookup, so callers may pass
    /// the uncleansed form. A missing key yields defaultValue and is not added.
    /// </summary>
    [DebuggerHidden]
    public static string GetString(string key, string defaultValue) { if (_global._simpleOptions.TryGetValue(key.CleanseXmlTag(), out string value)) return value; else return defaultValue; }
    /// <summary>
    /// Converts the stored text with Convert.ToBoolean, which accepts "true" or "false" in any
    /// letter case. The default is turned into "true" or "false" so that a missing key round-trips;
    /// any other stored text throws FormatException.
    /// </summary>
    [DebuggerHidden]
    public static bool GetBool(string key, bool defaultValue) { return Convert.ToBoolean(GetString(key, defaultValue ? "true" : "false")); }
    /// <summary>
    /// Parses with Int32.Parse, so a stored value that is not an integer, or is outside the Int32
    /// range, throws. A missing key parses the default's own ToString, e.g. 42 becomes "42" and
    /// then 42.
    /// </summary>
    [DebuggerHidden]
    public static int GetInt(string key, int defaultValue) { return System.Int32.Parse(GetString(key, defaultValue.ToString())); }

    /// <summary>
    /// Maps the stored text to an enum value through the caller's dictionary. defaultKey must be a
    /// key of that dictionary, because both fallbacks index it and the catch path would otherwise
    /// throw again. Example: with {"Fast": A, "Safe": B}, defaultKey "Safe" and a stored "Old", the
    /// lookup fails and B is returned.
    /// </summary>
    [DebuggerHidden]
    public static T GetEnum<T>(string key, string defaultKey, Dictionary<string, T> dictionary) where T : struct
    {
        try
        {
            string value = GetString(key, defaultKey);

            if (dictionary.TryGetValue(value, out T enumValue))
            {
                return enumValue;
            }
            else
            {
                return dictionary[defaultKey];
            }
        }
        catch
        {
            return dictionary[defaultKey];
        }
    }

    /// <summary>
    /// Adds or overwrites under the cleansed key, so an existing value is always replaced. In
    /// importSimpleOptions, by contrast, the first occurrence of a key wins.
    /// </summary>
    [DebuggerHidden]
    public static void SetString(string key, string value)
    {
        key = key.CleanseXmlTag();
        if (_global._simpleOptions.ContainsKey(key))
        {
            _global._simpleOptions[key] = value;
        }
        else
        {
            _global._simpleOptions.Add(key, value);
        }
    }

    [DebuggerHidden]
    public static void SetBool(string key, bool value) { SetString(key, value ? "true" : "false"); }
    [DebuggerHidden]
    public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

    /// <summary>
    /// Stores the value's name only when Enum.IsDefined accepts it. An undefined value, such as a
    /// cast integer with no named member, is ignored and the previous setting stays. enumType must
    /// be an enum type, or Enum.IsDefined throws.
    /// </summary>
    [DebuggerHidden]
    public static void SetEnum<enumType>(string key, enumType value)
    {
        if (Enum.IsDefined(typeof(enumType), value))
        {
            SetString(key, value.ToString());
        }
    }

    /// <summary>
    /// Removing an absent key does nothing.
    /// </summary>
    [DebuggerHidden]
    public static void DeleteFromSimpleOptions(string key)
    {
        key = key.CleanseXmlTag();
        if (_global._simpleOptions.ContainsKey(key))
        {
            _global._simpleOptions.Remove(key);
        }
    }
    
    /// <summary>
    /// Lets callers tell a stored value from a default, which GetString cannot do.
    /// </summary>
    [DebuggerHidden]
    internal static bool ContainsSimpleOption(string key)
    {
        return _global._simpleOptions.ContainsKey(key.CleanseXmlTag());
    }


    /// <summary>
    /// Writes one element per option, named by its key. Sorting the keys makes the file order
    /// independent of insertion order. Values are written as stored, without escaping, so a value
    /// must not contain its own closing tag if importSimpleOptions is to read it back whole.
    /// </summary>
    private static string SimpleOptionsContents
    {
        get
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\r\n  <simple_options>");
            var keysList = _global._simpleOptions.Keys.ToList();
            keysList.Sort();

            foreach (string key in keysList)
            {
                // Keys are kept cleansed (GetString and SetString cleanse theirs too), so a key
                // changed by CleanseXmlTag reads back under the name it was set by.
                string cleansedKey = key.CleanseXmlTag();
                sb.Append("\r\n    <" + cleansedKey + ">" + _global._simpleOptions[key] + "</" + cleansedKey + ">");
            }

            sb.Append("\r\n  </simple_options>");
            return sb.ToString();
        }
    }


    /// <summary>
    /// Scans the &lt;simple_options&gt; block: each '&lt;' before the section end opens a key that
    /// runs to the next '&gt;', and the value runs to the matching "&lt;/key&gt;". Trace on
    /// "&lt;simple_options&gt;&lt;a&gt;1&lt;/a&gt;&lt;b&gt;&lt;/b&gt;&lt;/simple_options&gt;": the
    /// first '&lt;' after index 0 is at 16, giving key "a", closing tag at 20 and value "1". The
    /// next '&lt;' after 21 is at 24, key "b", whose immediate close gives ""; the next '&lt;' is
    /// the section end at 31, which stops the loop.
    /// </summary>
    private static void importSimpleOptions(string options)
    {
        // Always starts from an empty dictionary, so a file without this section leaves no simple
        // options at all.
        _global._simpleOptions = new Dictionary<string, string>();

        int startIndex = options.IndexOf("<simple_options>");

        if (startIndex > -1)
        {
            // The closing tag is searched without its '>', which is enough to mark the end bound.
            int endIndex = options.IndexOf("</simple_options", startIndex);

            if (endIndex > -1)
            {
                // startIndex + 1 skips the '<' of <simple_options> itself, so the first hit is the
                // first option tag.
                int openIndex = options.IndexOf('<', startIndex + 1);

                while (openIndex > -1 && openIndex < endIndex)
                {
                    int openEndIndex = options.IndexOf('>', openIndex);

                    string key = options.Substring(openIndex + 1, openEndIndex - openIndex - 1).Trim();

                    int closingIndex = options.IndexOf("</" + key + ">", openEndIndex);

                    // A tag with no matching close before the section end is skipped. openIndex
                    // stays on that tag, and the search below moves on to the next '<'.
                    if (closingIndex > -1 && closingIndex < endIndex)
                    {
                        string value;

                        // Open and close tags that are adjacent give an empty string.
                        if (closingIndex == openEndIndex + 1)
                        {
                            value = "";
                        }
                        else
                        {
                            value = options.Substring(openEndIndex + 1, closingIndex - openEndIndex - 1);
                        }

                        // When a key appears twice, the first value is kept and later ones are
                        // dropped.
                        if (!_global._simpleOptions.ContainsKey(key))
                        {
                            _global._simpleOptions.Add(key, value);
                        }

                        // closingIndex + key.Length lands inside the closing tag's name. The '<'
                        // search below therefore starts after that tag instead of reading "</key>"
                        // as a new option.
                        openIndex = closingIndex + key.Length;
                    }

                    openIndex = options.IndexOf('<', openIndex + 1);
                }
            }
        }
    }
    #endregion



    
    #region snippet editor colors
    /// <summary>
    /// Stores the caller's dictionary itself as the live color table, so the caller's later changes
    /// to it take effect directly.
    /// </summary>
    public static void SetSnippetColorCodings(Dictionary<SnippetColorItem, string> value) { _global._snippetColorCodings = value; }
    
    /// <summary>
    /// Uses the same scan as importSimpleOptions, except that each tag name must parse as a
    /// SnippetColorItem through Enum.TryParse, which also accepts numeric text. A name that does
    /// not parse is skipped along with its value. The dictionary is replaced first, so a missing
    /// section leaves every item to GetDefaultSnippetColor.
    /// </summary>
    private static void importSnippetColorCodings(string options)
    {
        _global._snippetColorCodings = new Dictionary<SnippetColorItem, string>();

        int startIndex = options.IndexOf("<snippet_color_codings>");

        if (startIndex > -1)
        {
            int endIndex = options.IndexOf("</snippet_color_codings", startIndex);

            if (endIndex > -1)
            {
                int openIndex = options.IndexOf('<', startIndex + 1);

                while (openIndex > -1 && openIndex < endIndex)
                {
                    int openEndIndex = options.IndexOf('>', openIndex);

                    string keyString = options.Substring(openIndex + 1, openEndIndex - openIndex - 1).Trim();

                    if (Enum.TryParse(keyString, out SnippetColorItem key))
                    {
                        // The closing tag is matched against the text as written (keyString), not
                        // against the parsed enum's name.
                        int closingIndex = options.IndexOf("</" + keyString + ">", openEndIndex);

                        if (closingIndex > -1 && closingIndex < endIndex)
                        {
                            string value;

                            if (closingIndex == openEndIndex + 1)
                            {
                                value = "";
                            }
                            else
                            {
                                value = options.Substring(openEndIndex + 1, closingIndex - openEndIndex - 1);
                            }

                            if (!_global._snippetColorCodings.ContainsKey(key))
                            {
                                _global._snippetColorCodings.Add(key, value);
                            }

                            openIndex = closingIndex + keyString.Length;
                        }
                    }

                    openIndex = options.IndexOf('<', openIndex + 1);
                }
            }
        }
    }

    /// <summary>
    /// Entries are written in dictionary enumeration order, each named by its enum member name so
    /// that importSnippetColorCodings can parse it back; the values are color names.
    /// </summary>
    private static string SnippetColorCodingsContents
    {
        get
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\r\n  <snippet_color_codings>");

            foreach (SnippetColorItem key in _global._snippetColorCodings.Keys.ToList())
            {
                string cleansedKey = key.ToString();
                sb.Append("\r\n    <" + cleansedKey + ">" + _global._snippetColorCodings[key] + "</" + cleansedKey + ">");
            }

            sb.Append("\r\n  </snippet_color_codings>");
            return sb.ToString();
        }
    }

    /// <summary>
    /// The built-in palette; any SnippetColorItem without a case here gets Color.Empty.
    /// </summary>
    public static Color GetDefaultSnippetColor(SnippetColorItem key)
    {
        switch (key)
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
    /// Resets only an item that already has a stored entry. An absent item stays absent, and
    /// GetSnippetColor already resolves it to the same default.
    /// </summary>
    public static void SetSnippetColorDefault(SnippetColorItem key)
    {
        if (_global._snippetColorCodings.ContainsKey(key))
        {
            _global._snippetColorCodings[key] = GetDefaultSnippetColor(key).Name;
        }
    }

    /// <summary>
    /// A stored entry wins over the default and is turned back into a Color with Color.FromName, so
    /// the stored text is expected to be a color name such as "Teal".
    /// </summary>
    public static Color GetSnippetColor(SnippetColorItem key)
    {
        if (_global._snippetColorCodings.ContainsKey(key))
        {
            return Color.FromName(_global._snippetColorCodings[key]);
        }

        return GetDefaultSnippetColor(key);
    }

    /// <summary>
    /// Saves Color.Name, which is the text GetSnippetColor later passes to Color.FromName; for
    /// Color.DarkRed this is "DarkRed".
    /// </summary>
    public static void SetSnippetColor(SnippetColorItem key, Color value)
    {
        if (_global._snippetColorCodings.ContainsKey(key))
        {
            _global._snippetColorCodings[key] = value.Name;
        }
        else
        {
            _global._snippetColorCodings.Add(key, value.Name);
        }
    }
    #endregion


    
    
    #region function replacements
    private static void importFunctionReplacements(string options)
    {
        int startIndex = options.IndexOf("<function_replacements>");

        if (startIndex > -1)
        {
            int endIndex = options.IndexOf("</function_replacements", startIndex);

            if (endIndex > -1)
            {
                // The list is cleared only after both section tags are found, so an absent or
                // unterminated section keeps the current list.
                _global._functionReplacements.Clear();
                int openIndex = options.IndexOf("<function>", startIndex + 1);

                while (openIndex > -1 && openIndex < endIndex)
                {
                    int closingIndex = options.IndexOf("</function>", openIndex);

                    // An element with no closing tag ends the section read, and the elements read
                    // before it are kept.
                    if (closingIndex == -1)
                    {
                        break;
                    }

                    // Every child tag is looked up by passing this element's bounds, openIndex and
                    // closingIndex, to SubstringByTags.
                    string function_name = options.SubstringByTags("function_name", openIndex, closingIndex);
                    string function_namespace = options.SubstringByTags("function_namespace", openIndex, closingIndex);
                    string replacement_member = options.SubstringByTags("replacement_member", openIndex, closingIndex);
                    int min_args = Int32.Parse(options.SubstringByTags("min_args", openIndex, closingIndex));
                    int max_args = Int32.Parse(options.SubstringByTags("max_args", openIndex, closingIndex));
                    bool convert_to_instance = options.SubstringByTags("convert_to_instance", openIndex, closingIndex) == "true";
                    bool convert_to_method = options.SubstringByTags("convert_to_method", openIndex, closingIndex) == "true";
                    int position_of_arg_becoming_instance = Int32.Parse(options.SubstringByTags("position_of_arg_becoming_instance", openIndex, closingIndex));
                    string static_member_class = options.SubstringByTags("static_member_class", openIndex, closingIndex);

                    // The constructor's argument order differs from the tag order:
                    // replacement_member comes after the two flags, and
                    // position_of_arg_becoming_instance comes last.
                    _global._functionReplacements.Add(new FunctionReplacement(function_name, function_namespace, min_args, max_args, convert_to_instance, convert_to_method, replacement_member, static_member_class, position_of_arg_becoming_instance));

                    // Searching again from just past closingIndex means the next match can only be
                    // a later element.
                    openIndex = closingIndex;

                    openIndex = options.IndexOf("<function>", openIndex + 1);
                }
            }
        }
    }

    /// <summary>
    /// Serializes FunctionReplacements in list order, with a blank line between elements. The tags
    /// written here are exactly the ones importFunctionReplacements reads, so a field added on one
    /// side must also be added on the other.
    /// </summary>
    private static string FunctionReplacementsContents
    {
        get
        {
            StringBuilder contents = new StringBuilder();

            contents.Append("\r\n  <function_replacements>");

            bool firstPass = true;
            foreach (FunctionReplacement functionReplacement in FunctionReplacements)
            {
                if (firstPass == true)
                    firstPass = false;
                else
                    contents.Append("\r\n");

                contents.Append("\r\n    <function>");
                contents.Append("\r\n      <function_name>" + functionReplacement.FunctionName + "</function_name>");
                contents.Append("\r\n      <function_namespace>" + functionReplacement.Namespace + "</function_namespace>");
                contents.Append("\r\n      <replacement_member>" + functionReplacement.ReplacementMember + "</replacement_member>");
                contents.Append("\r\n      <min_args>" + functionReplacement.MinArgs + "</min_args>");
                contents.Append("\r\n      <max_args>" + functionReplacement.MaxArgs + "</max_args>");
                contents.Append("\r\n      <convert_to_instance>" + (functionReplacement.ConvertToInstance ? "true" : "false") + "</convert_to_instance>");
                contents.Append("\r\n      <convert_to_method>" + (functionReplacement.ConvertToMethod ? "true" : "false") + "</convert_to_method>");
                contents.Append("\r\n      <position_of_arg_becoming_instance>" + functionReplacement.PositionOfArgBecomingInstance + "</position_of_arg_becoming_instance>");
                contents.Append("\r\n      <static_member_class>" + functionReplacement.StaticMemberClass + "</static_member_class>");
                contents.Append("\r\n    </function>");
            }
            contents.Append("\r\n  </function_replacements>");
            return contents.ToString();
        }
    }

    /// <summary>
    /// Returns the live list typed as read-only. Callers see later in-place changes, such as the
    /// Clear during import, but not a list swapped in by SetFunctionReplacements.
    /// </summary>
    public static IReadOnlyList<FunctionReplacement> FunctionReplacements { get { return _global._functionReplacements; } }

    /// <summary>
    /// Builds a new list of Clone copies, so the caller can edit it freely and then commit it with
    /// SetFunctionReplacements.
    /// </summary>
    public static List<FunctionReplacement> FunctionReplacementsClone
    {
        get
        {
            List<FunctionReplacement> value = new List<FunctionReplacement>();
            foreach (FunctionReplacement functionReplacement in _global._functionReplacements)
            {
                value.Add(functionReplacement.Clone);
            }
            return value;
        }
    }

    /// <summary>
    /// Makes the caller's list the live one without copying it, so edits the caller makes to that
    /// list afterwards apply immediately.
    /// </summary>
    public static void SetFunctionReplacements(List<FunctionReplacement> value)
    {
        _global._functionReplacements = value;
    }
    #endregion



    #region string replacements
    /// <summary>
    /// The live list typed as read-only; Add and ClearStringReplacements change it in place.
    /// </summary>
    public static IReadOnlyList<StringReplacement> StringReplacements { get { return _global._stringReplacements; } }
    public static void ClearStringReplacements() { _global._stringReplacements.Clear(); }

    /// <summary>
    /// Appends with no duplicate check. List order is kept, and it is the order written back to the
    /// file.
    /// </summary>
    public static void Add(StringReplacement stringReplacement)
    {
        _global._stringReplacements.Add(stringReplacement);
    }

    /// <summary>
    /// Runs the same element loop as importFunctionReplacements, over &lt;replacement&gt; elements.
    /// Every field here is text or a flag compared with "true", so this reader does no numeric
    /// parsing.
    /// </summary>
    private static void importStringReplacements(string options)
    {
        int startIndex = options.IndexOf("<string_replacements>");

        if (startIndex > -1)
        {
            int endIndex = options.IndexOf("</string_replacements", startIndex);

            if (endIndex > -1)
            {
                ClearStringReplacements();
                int openIndex = options.IndexOf("<replacement>", startIndex + 1);

                while (openIndex > -1 && openIndex < endIndex)
                {
                    int closingIndex = options.IndexOf("</replacement>", openIndex);

                    if (closingIndex == -1)
                    {
                        break;
                    }

                    string find = options.SubstringByTags("find", openIndex, closingIndex);
                    string replace = options.SubstringByTags("replace", openIndex, closingIndex);
                    bool active = options.SubstringByTags("active", openIndex, closingIndex) == "true";
                    bool regex = options.SubstringByTags("regex", openIndex, closingIndex) == "true";
                    bool matchCase = options.SubstringByTags("match_case", openIndex, closingIndex) == "true";
                    bool matchInStringLiterals = options.SubstringByTags("match_in_string_literals", openIndex, closingIndex) == "true";
                    bool matchInComments = options.SubstringByTags("match_in_comments", openIndex, closingIndex) == "true";
                    bool matchWholeWord = options.SubstringByTags("match_whole_word", openIndex, closingIndex) == "true";
                    bool postConversion = options.SubstringByTags("post_conversion", openIndex, closingIndex) == "true";

                    // The constructor's argument order differs from the tag order: postConversion
                    // comes fourth, the match flags follow in a different order, and regex is
                    // last. Keep both lists aligned when adding a field.
                    Add(new StringReplacement(find, replace, active, postConversion, matchCase, matchWholeWord, matchInComments, matchInStringLiterals, regex));

                    openIndex = closingIndex;

                    openIndex = options.IndexOf("<replacement>", openIndex + 1);
                }
            }
        }
    }

    /// <summary>
    /// Writes the string replacements in list order, with a blank line between entries, using the
    /// tags that importStringReplacements looks for. The find and replace text is written exactly
    /// as held.
    /// </summary>
    private static string StringReplacementsContents
    {
        get
        {
            StringBuilder contents = new StringBuilder();

            contents.Append("\r\n  <string_replacements>");

            bool firstPass = true;
            foreach (StringReplacement stringReplacement in _global._stringReplacements)
            {
                if (firstPass == true)
                    firstPass = false;
                else
                    contents.Append("\r\n");

                contents.Append("\r\n    <replacement>");
                contents.Append("\r\n      <find>" + stringReplacement.Find + "</find>");
                contents.Append("\r\n      <replace>" + stringReplacement.Replace + "</replace>");
                contents.Append("\r\n      <active>" + (stringReplacement.Active ? "true" : "false") + "</active>");
                contents.Append("\r\n      <regex>" + (stringReplacement.UseRegEx ? "true" : "false") + "</regex>");
                contents.Append("\r\n      <match_case>" + (stringReplacement.MatchCase ? "true" : "false") + "</match_case>");
                contents.Append("\r\n      <match_in_string_literals>" + (stringReplacement.MatchInStringLiterals ? "true" : "false") + "</match_in_string_literals>");
                contents.Append("\r\n      <match_in_comments>" + (stringReplacement.MatchInComments ? "true" : "false") + "</match_in_comments>");
                contents.Append("\r\n      <match_whole_word>" + (stringReplacement.MatchWholeWord ? "true" : "false") + "</match_whole_word>");
                contents.Append("\r\n      <post_conversion>" + (stringReplacement.PostConversion ? "true" : "false") + "</post_conversion>");
                contents.Append("\r\n    </replacement>");
            }
            contents.Append("\r\n  </string_replacements>");
            return contents.ToString();
        }
    }
    #endregion



    #region type lists
    /// <summary>
    /// Writes one &lt;folder&gt; element per search path, in list order.
    /// </summary>
    private static string IncludeFoldersContents
    {
        get
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\r\n  <include_folders>");
            foreach (string key in _global._includeSearchPaths)
            {
                sb.Append("\r\n    <folder>" + key + "</folder>");
            }
            sb.Append("\r\n  </include_folders>");

            return sb.ToString();
        }
    }

    /// <summary>
    /// Clears and refills the search-path list from &lt;folder&gt; elements. An absent or
    /// unterminated section leaves the current paths in place.
    /// </summary>
    private static void importIncludeFolders(string options)
    {
        int startIndex = options.IndexOf("<include_folders>");

        if (startIndex > -1)
        {
            int endIndex = options.IndexOf("</include_folders", startIndex);

            if (endIndex > -1)
            {
                _global._includeSearchPaths.Clear();
                int openIndex = options.IndexOf("<folder>", startIndex + 1);

                while (openIndex > -1 && openIndex < endIndex)
                {
                    int closingIndex = options.IndexOf("</folder>", openIndex);

                    if (closingIndex == -1)
                    {
                        break;
                    }

                    string folderPath = options.SubstringByTags("folder", openIndex, closingIndex);

                    _global._includeSearchPaths.Add(folderPath);

                    // Searching from openIndex + 1 is enough here, because the next "<folder>" can
                    // only start after the current one.
                    openIndex = options.IndexOf("<folder>", openIndex + 1);
                }
            }
        }
    }


    public static IReadOnlyList<string> IncludeSearchPaths { get { return _global._includeSearchPaths; } }
    /// <summary>
    /// Installs the caller's list as the live one. A read-only reference taken earlier through
    /// IncludeSearchPaths still points at the old list.
    /// </summary>
    public static void SetIncludeFolders(List<string> value) { _global._includeSearchPaths = value; }




    /// <summary>
    /// Written under &lt;bypassed_headers&gt;, the tag that importSystemHeaders reads back into
    /// _systemHeaders.
    /// </summary>
    private static string SystemHeadersContents
    {
        get
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\r\n  <bypassed_headers>");
            foreach (string key in _global._systemHeaders)
            {
                sb.Append("\r\n    <header_file>" + key + "</header_file>");
            }
            sb.Append("\r\n  </bypassed_headers>");

            return sb.ToString();
        }
    }

    /// <summary>
    /// Reads &lt;header_file&gt; elements only up to &lt;/bypassed_headers. That bound keeps them
    /// apart from the identically named elements of &lt;added_system_headers&gt;.
    /// </summary>
    private static void importSystemHeaders(string options)
    {
        int startIndex = options.IndexOf("<bypassed_headers>");

        if (startIndex > -1)
        {
            int endIndex = options.IndexOf("</bypassed_headers", startIndex);

            if (endIndex > -1)
            {
                _global._systemHeaders.Clear();
                int openIndex = options.IndexOf("<header_file>", startIndex + 1);

                while (openIndex > -1 && openIndex < endIndex)
                {
                    int closingIndex = options.IndexOf("</header_file>", openIndex);

                    if (closingIndex == -1)
                    {
                        break;
                    }

                    string headerFile = options.SubstringByTags("header_file", openIndex, closingIndex);

                    _global._systemHeaders.Add(headerFile);

                    openIndex = options.IndexOf("<header_file>", openIndex + 1);
                }
            }
        }
    }


    public static IReadOnlyList<string> SystemHeaders { get { return _global._systemHeaders; } }
    /// <summary>
    /// Replaces the live list reference with the caller's list.
    /// </summary>
    public static void SetSystemHeaders(List<string> value) { _global._systemHeaders = value; }



    /// <summary>
    /// Uses the same &lt;header_file&gt; child tag as SystemHeadersContents; only the enclosing
    /// section tells the two lists apart.
    /// </summary>
    private static string AddedSystemHeadersContents
    {
        get
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("\r\n  <added_system_headers>");
            foreach (string key in _global._addedSystemHeaders)
            {
                sb.Append("\r\n    <header_file>" + key + "</header_file>");
            }
            sb.Append("\r\n  </added_system_headers>");

            return sb.ToString();
        }
    }

    /// <summary>
    /// Mirrors importSystemHeaders for &lt;added_system_headers&gt;. The endIndex bound keeps it
    /// from picking up &lt;header_file&gt; entries of the other section.
    /// </summary>
    private static void importAddedSystemHeaders(string options)
    {
        int startIndex = options.IndexOf("<added_system_headers>");

        if (startIndex > -1)
        {
            int endIndex = options.IndexOf("</added_system_headers", startIndex);

            if (endIndex > -1)
            {
                _global._addedSystemHeaders.Clear();
                int openIndex = options.IndexOf("<header_file>", startIndex + 1);

                while (openIndex > -1 && openIndex < endIndex)
                {
                    int closingIndex = options.IndexOf("</header_file>", openIndex);

                    if (closingIndex == -1)
                    {
                        break;
                    }

                    string headerFile = options.SubstringByTags("header_file", openIndex, closingIndex);

                    _global._addedSystemHeaders.Add(headerFile);

                    openIndex = options.IndexOf("<header_file>", openIndex + 1);
                }
            }
        }
    }


    public static IReadOnlyList<string> AddedSystemHeaders { get { return _global._addedSystemHeaders; } }
    public static void SetAddedSystemHeaders(List<string> value) { _global._addedSystemHeaders = value; }



    /// <summary>
    /// Writes one &lt;type&gt; element per name. The type_replacements section, written later, also
    /// uses &lt;type&gt; for its entries.
    /// </summary>
    private static string TypesConvertingToStructsContents
    {
        get
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\r\n  <types_converting_to_structs>");

            foreach (string key in _global._typesConvertingToStructs)
            {
                sb.Append("\r\n    <type>" + key + "</type>");
            }
            sb.Append("\r\n  </types_converting_to_structs>");

            return sb.ToString();
        }
    }

    /// <summary>
    /// Scans &lt;type&gt; elements only up to &lt;/types_converting_to_structs. The '&gt;' in
    /// "&lt;type&gt;" keeps the search from matching &lt;types_converting_to_structs&gt; or
    /// &lt;type_replacements&gt;, and the end bound keeps it out of the type replacement section.
    /// </summary>
    private static void importTypesConvertingToStructs(string options)
    {
        int startIndex = options.IndexOf("<types_converting_to_structs>");

        if (startIndex > -1)
        {
            int endIndex = options.IndexOf("</types_converting_to_structs", startIndex);

            if (endIndex > -1)
            {
                _global._typesConvertingToStructs.Clear();
                int openIndex = options.IndexOf("<type>", startIndex + 1);

                while (openIndex > -1 && openIndex < endIndex)
                {
                    int closingIndex = options.IndexOf("</type>", openIndex);

                    if (closingIndex == -1)
                    {
                        break;
                    }

                    string type = options.SubstringByTags("type", openIndex, closingIndex);

                    _global._typesConvertingToStructs.Add(type);

                    openIndex = options.IndexOf("<type>", openIndex + 1);
                }
            }
        }
    }


    public static IReadOnlyList<string> TypesConvertingToStructs { get { return _global._typesConvertingToStructs; } }
    /// <summary>
    /// Installs the caller's list as the live one, without copying it.
    /// </summary>
    public static void SetTypesConvertingToStructs(List<string> types) { _global._typesConvertingToStructs = types; }
    #endregion



    #region type replacements
    /// <summary>
    /// Reads each &lt;type&gt; element into two stores: _typeMatchingReplacements maps the original
    /// type to its replacement type, and _typeReplacements maps it to the list of its
    /// &lt;member&gt; entries. Both are cleared only when the section is complete. A type with no
    /// members gets a matching entry but no member list.
    /// </summary>
    private static void importTypeReplacements(string options)
    {
        int startIndex = options.IndexOf("<type_replacements>");

        if (startIndex > -1)
        {
            int endIndex = options.IndexOf("</type_replacements", startIndex);

            if (endIndex > -1)
            {
                _global._typeMatchingReplacements.Clear();
                _global._typeReplacements.Clear();
                int openIndex = options.IndexOf("<type>", startIndex + 1);

                while (openIndex > -1 && openIndex < endIndex)
                {
                    int closingIndex = options.IndexOf("</type>", openIndex);

                    if (closingIndex == -1)
                    {
                        break;
                    }

                    string originalType = options.SubstringByTags("original_type", openIndex, closingIndex);
                    string replacementType = options.SubstringByTags("replacement_type", openIndex, closingIndex);

                    // TypeListConversions.GetNativeTypes receives both names by ref and may
                    // rewrite them. The rewritten names, not the file text, become the keys.
                    TypeListConversions.GetNativeTypes(ref originalType, ref replacementType);

                    // A repeated original type ends the whole section read, not just this entry.
                    // Types read so far stay, later ones are skipped, and ImportFromFile still
                    // goes on to the remaining sections.
                    if (_global._typeMatchingReplacements.ContainsKey(originalType))
                    {
                        // there can't be duplicates
                        return;
                    }

                    _global._typeMatchingReplacements.Add(originalType, replacementType);

                    // Members are searched from just after the <type> tag and only up to this
                    // type's </type>, so members of the next type are not attached here.
                    int nextMemberStart = options.IndexOf("<member>", openIndex + 1);
                    while (nextMemberStart > -1 && nextMemberStart < closingIndex)
                    {
                        int memberClosing = options.IndexOf("</member>", nextMemberStart);

                        if (memberClosing == -1)
                        {
                            break;
                        }

                        string originalName = options.SubstringByTags("original_name", nextMemberStart, memberClosing);
                        bool originalInstance = options.SubstringByTags("original_instance", nextMemberStart, memberClosing) == "true";
                        bool originalMethod = options.SubstringByTags("original_method", nextMemberStart, memberClosing) == "true";
                        bool originalConstructor = options.SubstringByTags("original_constructor", nextMemberStart, memberClosing) == "true";
                        // These two counts go through Int32.Parse, and bad text throws into
                        // ImportFromFile's catch, leaving the type replacements partly filled.
                        int originalArgumentCount = Int32.Parse(options.SubstringByTags("original_argument_count", nextMemberStart, memberClosing));
                        bool includeCommentedOriginalStatement = options.SubstringByTags("include_commented_original_statement", nextMemberStart, memberClosing) == "true";
                        int argBecomingInstance = Int32.Parse(options.SubstringByTags("argument_becoming_instance", nextMemberStart, memberClosing));

                        string replacementName = options.SubstringByTags("replacement_name", nextMemberStart, memberClosing);
                        bool replacementInstance = options.SubstringByTags("replacement_instance", nextMemberStart, memberClosing) == "true";
                        bool replacementMethod = options.SubstringByTags("replacement_method", nextMemberStart, memberClosing) == "true";
                        bool replacementConstructor = options.SubstringByTags("replacement_constructor", nextMemberStart, memberClosing) == "true";
                        string replacementClass = options.SubstringByTags("replacement_class", nextMemberStart, memberClosing);
                        string replacementArgumentList = options.SubstringByTags("replacement_argument_list", nextMemberStart, memberClosing);

                        if (!_global._typeReplacements.ContainsKey(originalType))
                        {
                            _global._typeReplacements.Add(originalType, new List<MemberReplacement>());
                        }

                        // The constructor's argument order differs from the tag order:
                        // argBecomingInstance follows replacementClass, and
                        // includeCommentedOriginalStatement and replacementArgumentList come last.
                        _global._typeReplacements[originalType].Add(new MemberReplacement(originalName, originalInstance, originalMethod, originalConstructor, originalArgumentCount,
                                                                                          replacementName, replacementInstance, replacementMethod, replacementConstructor, replacementClass, argBecomingInstance,
                                                                                          includeCommentedOriginalStatement, replacementArgumentList));

                        nextMemberStart = memberClosing;

                        nextMemberStart = options.IndexOf("<member>", nextMemberStart + 1);
                    }

                    openIndex = closingIndex;

                    openIndex = options.IndexOf("<type>", openIndex + 1);
                }
            }
        }
    }

    /// <summary>
    /// Writes one &lt;type&gt; per key of TypeListConversions.TypeListConversionKeys. The
    /// replacement type comes from GetConvertersForSpecifiedType rather than from
    /// _typeMatchingReplacements, and the members come from TypeReplacements under the same key. A
    /// type without members gets an empty &lt;members&gt; block, and member lists under keys not in
    /// TypeListConversionKeys are not written.
    /// </summary>
    private static string TypeReplacementsContents
    {
        get
        {
            StringBuilder contents = new StringBuilder();

            contents.Append("\r\n  <type_replacements>");

            bool firstPassType = true;
            foreach (string origType in TypeListConversions.TypeListConversionKeys)
            {
                if (firstPassType == true)
                    firstPassType = false;
                else
                    contents.Append("\r\n");

                contents.Append("\r\n    <type>");
                contents.Append("\r\n      <original_type>" + origType + "</original_type>");
                contents.Append("\r\n      <replacement_type>" + TypeListConversions.GetConvertersForSpecifiedType(origType) + "</replacement_type>");
                contents.Append("\r\n      <members>");

                IReadOnlyDictionary<string, List<MemberReplacement>> typeReplacements = TypeReplacements;
                if (typeReplacements.ContainsKey(origType))
                {
                    bool firstPassMember = true;

                    foreach (MemberReplacement member in typeReplacements[origType])
                    {
                        if (firstPassMember == true)
                            firstPassMember = false;
                        else
                            contents.Append("\r\n");

                        contents.Append("\r\n        <member>");
                        contents.Append("\r\n          <original_name>" + member.OriginalName + "</original_name>");
                        contents.Append("\r\n          <original_instance>" + (member.OriginalInstance ? "true" : "false") + "</original_instance>");
                        contents.Append("\r\n          <original_method>" + (member.OriginalMethod ? "true" : "false") + "</original_method>");
                        contents.Append("\r\n          <original_constructor>" + (member.OriginalConstructor ? "true" : "false") + "</original_constructor>");
                        contents.Append("\r\n          <original_argument_count>" + member.OriginalArgumentCount + "</original_argument_count>");
                        contents.Append("\r\n          <include_commented_original_statement>" + (member.IncludeCommentedOriginalStatement ? "true" : "false") + "</include_commented_original_statement>");
                        contents.Append("\r\n          <argument_becoming_instance>" + member.PositionOfArgBecomingInstance + "</argument_becoming_instance>");

                        // The replacement fields come from the IsInstance, IsMethod,
                        // IsConstructor, StaticClass and Arguments properties but are written
                        // under the replacement_* tag names that importTypeReplacements reads.
                        contents.Append("\r\n          <replacement_name>" + member.ReplacementMember + "</replacement_name>");
                        contents.Append("\r\n          <replacement_instance>" + (member.IsInstance ? "true" : "false") + "</replacement_instance>");
                        contents.Append("\r\n          <replacement_method>" + (member.IsMethod ? "true" : "false") + "</replacement_method>");
                        contents.Append("\r\n          <replacement_constructor>" + (member.IsConstructor ? "true" : "false") + "</replacement_constructor>");
                        contents.Append("\r\n          <replacement_class>" + member.StaticClass + "</replacement_class>");
                        contents.Append("\r\n          <replacement_argument_list>" + member.Arguments + "</replacement_argument_list>");

                        contents.Append("\r\n        </member>");
                    }
                }

                contents.Append("\r\n      </members>");
                contents.Append("\r\n    </type>");
            }

            contents.Append("\r\n  </type_replacements>");

            return contents.ToString();
        }
    }

    /// <summary>
    /// The live dictionary typed as read-only; the member lists inside it are ordinary List
    /// instances and can still be changed through it.
    /// </summary>
    public static IReadOnlyDictionary<string, List<MemberReplacement>> TypeReplacements { get { return _global._typeReplacements; } }

    /// <summary>
    /// Makes a deep copy: a new dictionary with new lists holding Clone copies of each
    /// MemberReplacement, so edits stay local until SetTypeReplacements.
    /// </summary>
    public static Dictionary<string, List<MemberReplacement>> TypeReplacementsClone
    {
        get
        {
            Dictionary<string, List<MemberReplacement>> value = new Dictionary<string, List<MemberReplacement>>();
            foreach (string origType in _global._typeReplacements.Keys)
            {
                value.Add(origType, new List<MemberReplacement>());
                foreach (MemberReplacement member in _global._typeReplacements[origType])
                {
                    value[origType].Add(member.Clone);
                }
            }
            return value;
        }
    }

    /// <summary>
    /// Installs the caller's dictionary as the live one, without copying it.
    /// </summary>
    public static void SetTypeReplacements(Dictionary<string, List<MemberReplacement>> value)
    {
        _global._typeReplacements = value;
    }



    /// <summary>
    /// Maps original type to replacement type, as filled by importTypeReplacements after
    /// GetNativeTypes.
    /// </summary>
    public static IReadOnlyDictionary<string, string> TypeMemberReplacements { get { return _global._typeMatchingReplacements; } }

    /// <summary>
    /// A new dictionary holding the same pairs; because strings are immutable, this copy is
    /// independent of the live one.
    /// </summary>
    public static Dictionary<string, string> TypeMemberReplacementsClone
    {
        get
        {
            Dictionary<string, string> value = new Dictionary<string, string>();
            foreach (string key in _global._typeMatchingReplacements.Keys)
            {
                value.Add(key, _global._typeMatchingReplacements[key]);
            }
            return value;
        }
    }

    /// <summary>
    /// Replaces the live dictionary with the caller's instance.
    /// </summary>
    public static void SetTypeMemberReplacements(Dictionary<string, string> value)
    {
        _global._typeMatchingReplacements = value;
    }
    #endregion



    /// <summary>
    /// Holds every option collection in one place. The field initializers give each collection an
    /// empty instance, so the readers and Contents properties work before any import. The import
    /// routines and Set methods then either clear these collections in place or replace them.
    /// </summary>
    private sealed class OptionsData
    {
        /// <summary>
        /// Option values keyed by cleansed tag name, stored as text and converted on each read by
        /// GetBool, GetInt and GetEnum.
        /// </summary>
        public Dictionary<string, string> _simpleOptions = new Dictionary<string, string>();
        public List<StringReplacement> _stringReplacements = new List<StringReplacement>();
        /// <summary>
        /// Color names keyed by item; an item with no entry falls back to its default color.
        /// </summary>
        public Dictionary<SnippetColorItem, string> _snippetColorCodings = new Dictionary<SnippetColorItem, string>();
        public Dictionary<string, string> _typeMatchingReplacements = new Dictionary<string, string>();
        /// <summary>
        /// Member replacement lists keyed by the original type name after GetNativeTypes; a type
        /// can be in _typeMatchingReplacements without a key here.
        /// </summary>
        public Dictionary<string, List<MemberReplacement>> _typeReplacements = new Dictionary<string, List<MemberReplacement>>();
        public List<string> _includeSearchPaths = new List<string>();
        public List<string> _systemHeaders = new List<string>();
        public List<string> _addedSystemHeaders = new List<string>();
        public List<FunctionReplacement> _functionReplacements = new List<FunctionReplacement>();
        public List<string> _typesConvertingToStructs = new List<string>();
    }
}
