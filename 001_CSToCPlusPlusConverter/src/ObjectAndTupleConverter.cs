/*
 * Rewrites .NET-style source text in place, pass by pass, into C++ forms. Tuples become std::tuple
 * and std::make_tuple, string and char calls become std:: or helper-class calls, System.IO calls
 * become file-system helper calls, and tuple ItemN access becomes std::get. Each public method
 * takes the text by ref and edits it one match at a time, searching again from just after the last
 * match. Behaviour depends on the source-language flags on App and on Options.Current. The cancel
 * flag on App can stop a pass midway and leave the text partly converted. Passes that emit
 * helper-class calls register that need with HelperClassRequirements.
 */
using System;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

internal static partial class ObjectAndTupleConverter
{
    /// <summary>
    /// Adjusts cast and type names for the current source language and turns tuple construction and
    /// tuple types into std::make_tuple and std::tuple. When handleParsedTypeCasts is true, it also
    /// qualifies each name listed in ElvaLin_g1731 with "System.Collections." where that name is
    /// used as a data type. The steps run in a fixed order: object casing, cast qualification,
    /// tuple conversion, then Visual Basic keyword casing. csString is updated after every
    /// replacement, so a cancel leaves whatever was already rewritten.
    /// </summary>
    public static void ProcessOtherGenericObjectCasts(ref string csString, Boolean handleParsedTypeCasts)
    {
        if (App.IsJava)
        {
            // Java source gets the whole word "object" rewritten as "Object".
            csString = csString.ReplaceWholeWord("object", "Object", true, true);
        }

        if (handleParsedTypeCasts)
        {
            // Each entry of ElvaLin_g1731 is searched for separately, as a whole word, across the
            // entire text.
            foreach (var cast in ElvaLin_g1731)
            {
                // The next search starts one character past the current match, so it finds later
                // occurrences only. Any prefix inserted below must first be stepped over.
                for (var castIndex = csString.GetIndexOfNextWord(cast, 0, true);
                    castIndex > -1;
                    castIndex = csString.GetIndexOfNextWord(cast, castIndex + 1, true))
                {
                    // Stops the whole method at once. Casts and tuples not reached yet stay
                    // unconverted.
                    if (App.CancelConversionFlag)
                    {
                        return;
                    }

                    // This is the index just after the matched word. The bounds check lets a word
                    // at the very end of the text skip the generic-form tests.
                    var charIndex = castIndex + cast.Length;
                    if (charIndex < csString.Length)
                    {
                        if (App.IsJava)
                        {
                            // In Java, a word followed directly by '<' is a generic type use, such
                            // as List<T>. It is left unqualified.
                            if (csString.GetCharAt(charIndex) == '<')
                            {
                                continue;
                            }
                        }
                        else if (App.IsVisualBasic)
                        {
                            // In Visual Basic, the generic form is written "(Of ". Such uses are
                            // skipped in the same way.
                            if (csString.MatchesStringAt(charIndex, "(Of ", true, false, false))
                            {
                                continue;
                            }
                        }
                    }

                    // Only occurrences that DotNetCallConverter.HasDataTypeFormat accepts at this
                    // position get the prefix.
                    if (DotNetCallConverter.HasDataTypeFormat(csString, castIndex, cast, false))
                    {
                        csString = csString.Insert(castIndex, "System.Collections.");
                        // Moves castIndex past the inserted prefix so that it points at the cast
                        // word again. Without this, the next search would start inside
                        // "System.Collections.", find the same word again, and insert the prefix
                        // over and over.
                        castIndex += "System.Collections.".Length;
                    }
                }
            }
        }

        // Shortens the fully qualified form first, so the loop below only needs to look for one
        // spelling.
        csString = csString.ReplaceWholeWord("System.Tuple.Create(", "Tuple.Create(", true, true);
        // The replacement std::make_tuple( no longer contains "Tuple.Create(", so a rewritten call
        // is not matched again.
        for (var argsIndex = csString.GetIndexOfNextWord("Tuple.Create(", 0, true);
                argsIndex > -1;
                argsIndex = csString.GetIndexOfNextWord("Tuple.Create(", argsIndex + 1, true))
        {
            if (App.CancelConversionFlag)
            {
                return;
            }

            var parenthesisIndex = csString.IndexOf('(', argsIndex);
            // A call is rewritten only when its opening parenthesis has a matching close. Only the
            // name is replaced; the argument list stays as it is.
            if (StringExtensions.GetEndIndexOfParenthesisGroup(csString, parenthesisIndex) > -1)
            {
                csString = csString.ReplaceBetweenIndices(argsIndex, "Tuple.Create".Length, "std::make_tuple");
            }
        }

        // Drops the System. qualifier so the type loops below see the bare Tuple name.
        csString = csString.ReplaceWholeWord("System.Tuple", "Tuple", true, true);
        if (App.IsCSharp)
        {
            // C# generic tuple types, such as Tuple<int, string>, have their name replaced with
            // std::tuple. The angle-bracket group is kept.
            for (var typesIndex = csString.GetIndexOfNextWord("Tuple<", 0, true);
                    typesIndex > -1;
                    typesIndex = csString.GetIndexOfNextWord("Tuple<", typesIndex + 1, true))
            {
                if (App.CancelConversionFlag)
                {
                    return;
                }

                var angleIndex = csString.IndexOf('<', typesIndex);
                // The angle group must close, or the occurrence is left unchanged.
                if (StringExtensions.GetEndIndexOfAngleGroup(csString, angleIndex) > -1)
                {
                    csString = csString.ReplaceBetweenIndices(typesIndex, "Tuple".Length, "std::tuple");
                }
            }
        }
        else if (App.IsVisualBasic)
        {
            // Visual Basic generic tuple types are written Tuple(Of ...). Their name is replaced
            // with std::tuple when the parenthesis group closes. The "(Of" part itself is not
            // changed here.
            for (var typesIndex = csString.GetIndexOfNextWord("Tuple(Of ", 0, true);
                    typesIndex > -1;
                    typesIndex = csString.GetIndexOfNextWord("Tuple(Of ", typesIndex + 1, true))
            {
                if (App.CancelConversionFlag)
                {
                    return;
                }

                var parenthesisIndex = csString.IndexOf('(', typesIndex);
                if (StringExtensions.GetEndIndexOfParenthesisGroup(csString, parenthesisIndex) > -1)
                {
                    csString = csString.ReplaceBetweenIndices(typesIndex, "Tuple".Length, "std::tuple");
                }
            }
        }

        // For Visual Basic, each whole-word lowercase spelling of these built-in type names is
        // changed to its capitalised form.
        if (App.IsVisualBasic)
        {
            csString = csString.ReplaceWholeWord("boolean", "Boolean", true, true);
            csString = csString.ReplaceWholeWord("byte", "Byte", true, true);
            csString = csString.ReplaceWholeWord("char", "Char", true, true);
            csString = csString.ReplaceWholeWord("double", "Double", true, true);
            csString = csString.ReplaceWholeWord("integer", "Integer", true, true);
            csString = csString.ReplaceWholeWord("long", "Long", true, true);
            csString = csString.ReplaceWholeWord("object", "Object", true, true);
            csString = csString.ReplaceWholeWord("sbyte", "SByte", true, true);
            csString = csString.ReplaceWholeWord("short", "Short", true, true);
            csString = csString.ReplaceWholeWord("single", "Single", true, true);
            csString = csString.ReplaceWholeWord("string", "String", true, true);
            csString = csString.ReplaceWholeWord("uinteger", "UInteger", true, true);
            csString = csString.ReplaceWholeWord("ulong", "ULong", true, true);
            csString = csString.ReplaceWholeWord("ushort", "UShort", true, true);
        }
    }

    /// <summary>
    /// Looks up a converted name for csObjectName. It tries a direct key of _g1705 first. If that
    /// fails, it maps the name through ElvaLin_g1706 to a key of _g1705, then asks that entry for
    /// the converted form of the original name. It returns "" when neither table has the name, so
    /// callers must treat an empty result as no conversion.
    /// </summary>
    public static string ConvertObjectName(string csObjectName)
    {
        if (_g1705.ContainsKey(csObjectName))
        {
            return _g1705[csObjectName].GetConvertedName(csObjectName);
        }

        // The name is passed on unchanged to GetConvertedName, so the entry found through
        // ElvaLin_g1706 still sees the name that was asked for.
        if (ElvaLin_g1706.ContainsKey(csObjectName))
        {
            var baseObjectName = ElvaLin_g1706[csObjectName];
            return _g1705[baseObjectName].GetConvertedName(csObjectName);
        }

        return "";
    }

    /// <summary>
    /// Replaces System.IO Directory, File and Path calls with calls on the file-system helper
    /// class. It does this only when Options.Current.UseFileSystemHelperClassBoolean is set. Each
    /// API goes through the same two steps: drop any System.IO. prefix, then rename every "Name("
    /// occurrence to the helper method. If any rename happened, FileSystem is registered as a
    /// required helper class once, at the end.
    /// </summary>
    public static void ConvertDirectoryDotNetToCPlusPlus(ref string csString)
    {
        // With the option off, the text is left exactly as it is, with no renames and no helper
        // requirement.
        if (!Options.Current.UseFileSystemHelperClassBoolean)
        {
            return;
        }

        // Every pattern below contains a '.', so text without one cannot match anything. This
        // early return skips all the searches.
        if (csString.IndexOf('.') == -1)
        {
            return;
        }

        // Set by any rename. It decides whether the helper class is requested at the end.
        var usedFileSystemHelperClassBool = false;

        csString = csString.ReplaceWholeWord("System.IO.Directory.CreateDirectory",
            "Directory.CreateDirectory", true, true);
        // Unlike the other APIs, CreateDirectory is converted only when the text begins with
        // "Directory.CreateDirectory(". Even then, only the first occurrence is renamed.
        if (csString.MatchesStringAt(0, "Directory.CreateDirectory(", true,
            true, true))
        {
            var directoryCreateDirectoryIndex = csString.GetIndexOfNextWord(
                "Directory.CreateDirectory(", 0, true);
            csString = csString.ReplaceBetweenIndices(directoryCreateDirectoryIndex,
                "Directory.CreateDirectory".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".createDirectory");
            usedFileSystemHelperClassBool = true;
        }

        // File.Exists and Directory.Exists get separate helper methods, fileExists and
        // directoryExists.
        csString = csString.ReplaceWholeWord("System.IO.File.Exists", "File.Exists", true, true);
        for (var fileExistsIndex = csString.GetIndexOfNextWord("File.Exists(", 0, true);
            fileExistsIndex > -1;
            fileExistsIndex = csString.GetIndexOfNextWord("File.Exists(", fileExistsIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(fileExistsIndex,
                "File.Exists".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".fileExists");
            usedFileSystemHelperClassBool = true;
        }

        csString = csString.ReplaceWholeWord("System.IO.Directory.Exists",
            "Directory.Exists", true, true);
        for (var directoryExistsIndex = csString.GetIndexOfNextWord("Directory.Exists(", 0, true);
            directoryExistsIndex > -1;
            directoryExistsIndex = csString.GetIndexOfNextWord("Directory.Exists(",
                directoryExistsIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(directoryExistsIndex,
                "Directory.Exists".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".directoryExists");
            usedFileSystemHelperClassBool = true;
        }

        // Directory.Move and File.Move both map to the same helper method, renamePath.
        csString = csString.ReplaceWholeWord("System.IO.Directory.Move", "Directory.Move", true, true);
        for (var directoryMoveIndex = csString.GetIndexOfNextWord("Directory.Move(", 0, true);
            directoryMoveIndex > -1;
            directoryMoveIndex = csString.GetIndexOfNextWord("Directory.Move(", directoryMoveIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(directoryMoveIndex,
                "Directory.Move".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".renamePath");
            usedFileSystemHelperClassBool = true;
        }

        csString = csString.ReplaceWholeWord("System.IO.File.Move", "File.Move", true, true);
        for (var fileMoveIndex = csString.GetIndexOfNextWord("File.Move(", 0, true);
            fileMoveIndex > -1;
            fileMoveIndex = csString.GetIndexOfNextWord("File.Move(", fileMoveIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(fileMoveIndex,
                "File.Move".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".renamePath");
            usedFileSystemHelperClassBool = true;
        }

        csString = csString.ReplaceWholeWord("System.IO.Directory.GetCurrentDirectory",
            "Directory.GetCurrentDirectory", true, true);
        for (var directoryGetCurrentDirectoryIndex = csString.GetIndexOfNextWord("Directory.GetCurrentDirectory(", 0, true);
            directoryGetCurrentDirectoryIndex > -1;
            directoryGetCurrentDirectoryIndex =
            csString.GetIndexOfNextWord("Directory.GetCurrentDirectory(", directoryGetCurrentDirectoryIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(directoryGetCurrentDirectoryIndex,
                "Directory.GetCurrentDirectory".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".getCurrentDirectory");
            usedFileSystemHelperClassBool = true;
        }

        csString = csString.ReplaceWholeWord("System.IO.File.Copy", "File.Copy", true, true);
        for (var fileCopyIndex = csString.GetIndexOfNextWord("File.Copy(", 0, true);
            fileCopyIndex > -1;
            fileCopyIndex = csString.GetIndexOfNextWord("File.Copy(", fileCopyIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(fileCopyIndex, "File.Copy".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".copyFile");
            usedFileSystemHelperClassBool = true;
        }

        // Path.Combine keeps its argument list unchanged; only the call name becomes the helper's
        // combine method.
        csString = csString.ReplaceWholeWord("System.IO.Path.Combine", "Path.Combine", true, true);
        for (var combineIndex = csString.GetIndexOfNextWord("Path.Combine(", 0, true);
            combineIndex > -1;
            combineIndex = csString.GetIndexOfNextWord("Path.Combine(", combineIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(combineIndex, "Path.Combine".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".combine");
            usedFileSystemHelperClassBool = true;
        }

        csString = csString.ReplaceWholeWord("System.IO.Path.IsPathRooted", "Path.IsPathRooted", true, true);
        for (var isPathRootedIndex = csString.GetIndexOfNextWord("Path.IsPathRooted(", 0, true);
            isPathRootedIndex > -1;
            isPathRootedIndex = csString.GetIndexOfNextWord("Path.IsPathRooted(", isPathRootedIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(isPathRootedIndex,
                "Path.IsPathRooted".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".isPathRooted");
            usedFileSystemHelperClassBool = true;
        }

        csString = csString.ReplaceWholeWord("System.IO.Path.GetFullPath", "Path.GetFullPath", true, true);
        for (var getFullPathIndex = csString.GetIndexOfNextWord("Path.GetFullPath(", 0, true);
            getFullPathIndex > -1;
            getFullPathIndex = csString.GetIndexOfNextWord("Path.GetFullPath(", getFullPathIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(getFullPathIndex,
                "Path.GetFullPath".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".getFullPath");
            usedFileSystemHelperClassBool = true;
        }

        csString = csString.ReplaceWholeWord("System.IO.Path.GetFileName", "Path.GetFileName", true, true);
        for (var getFileNameIndex = csString.GetIndexOfNextWord("Path.GetFileName(", 0, true);
            getFileNameIndex > -1;
            getFileNameIndex = csString.GetIndexOfNextWord("Path.GetFileName(", getFileNameIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(getFileNameIndex,
                "Path.GetFileName".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".getFileName");
            usedFileSystemHelperClassBool = true;
        }

        csString = csString.ReplaceWholeWord("System.IO.Path.GetDirectoryName",
            "Path.GetDirectoryName", true, true);
        for (var getDirectoryNameIndex = csString.GetIndexOfNextWord("Path.GetDirectoryName(", 0, true);
            getDirectoryNameIndex > -1;
            getDirectoryNameIndex = csString.GetIndexOfNextWord("Path.GetDirectoryName(", getDirectoryNameIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(getDirectoryNameIndex,
                "Path.GetDirectoryName".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".getDirectoryName");
            usedFileSystemHelperClassBool = true;
        }

        csString = csString.ReplaceWholeWord("System.IO.Path.DirectorySeparatorChar",
            "Path.DirectorySeparatorChar", true, true);
        // This search has no "(", because DirectorySeparatorChar is used as a property. The
        // replacement adds the call parentheses itself: preferredSeparator().
        for (var directorySeparatorCharIndex = csString.GetIndexOfNextWord("Path.DirectorySeparatorChar", 0, true);
            directorySeparatorCharIndex > -1;
            directorySeparatorCharIndex = csString.GetIndexOfNextWord("Path.DirectorySeparatorChar", directorySeparatorCharIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(directorySeparatorCharIndex,
                "Path.DirectorySeparatorChar".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".preferredSeparator()");
            usedFileSystemHelperClassBool = true;
        }

        csString = csString.ReplaceWholeWord("System.IO.Path.AltDirectorySeparatorChar",
            "Path.AltDirectorySeparatorChar", true, true);
        // AltDirectorySeparatorChar is mapped to the same preferredSeparator() call as the primary
        // separator.
        for (var directoryAltSeparatorCharIndex = csString.GetIndexOfNextWord("Path.AltDirectorySeparatorChar", 0, true);
            directoryAltSeparatorCharIndex > -1;
            directoryAltSeparatorCharIndex =
            csString.GetIndexOfNextWord("Path.AltDirectorySeparatorChar", directoryAltSeparatorCharIndex + 1, true))
        {
            csString = csString.ReplaceBetweenIndices(directoryAltSeparatorCharIndex,
                "Path.AltDirectorySeparatorChar".Length,
                DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".preferredSeparator()");
            usedFileSystemHelperClassBool = true;
        }

        // Registered once, after every rename has been done.
        if (usedFileSystemHelperClassBool)
        {
            HelperClassRequirements.Require(RequiredHelperClass.FileSystem);
        }
    }

    /// <summary>
    /// Rewrites static string calls into C++ forms. It handles IsNullOrEmpty, IsNullOrWhiteSpace,
    /// Format, Empty, Equals, Compare and CompareOrdinal. Each step works on the lowercase
    /// "string." form produced by the first two replacements, so those replacements must stay
    /// first. Calls it cannot convert are reported through MainForm.ErrorMessageBoxShow and left as
    /// they are.
    /// </summary>
    public static void ConvertStringDotNetToCPlusPlus(ref string csString)
    {
        // All the patterns contain a '.', so text without one returns at once.
        if (csString.IndexOf('.') == -1)
        {
            return;
        }

        csString = csString.ReplaceWholeWord("String.", "string.", true, true);
        csString = csString.ReplaceWholeWord("System.String.", "string.", true, true);

        // IsNullOrEmpty is handed to DotNetCallConverter.ConvertStaticCallToMemberCall, with
        // "empty" as the member name.
        DotNetCallConverter.ConvertStaticCallToMemberCall(ref csString, "string.IsNullOrEmpty", "empty");
        // IsNullOrWhiteSpace becomes a static call on the string helper. The helper is required
        // only when such a call is present.
        if (csString.GetIndexOfNextWord("string.IsNullOrWhiteSpace", 0, true) > -1)
        {
            csString = csString.ReplaceWholeWord("string.IsNullOrWhiteSpace",
                DotNetToCPlusHelperClasses.StringHelperClassName + "::isEmptyOrWhiteSpace", true, true);
            HelperClassRequirements.Require(RequiredHelperClass.StringHelper);
        }

        // Each match gets one of three paths. With ConvertCodeFormatSpecifiers on, the literal is
        // converted and the call becomes std::format. With it off, the call becomes the helper's
        // formatSimple after its placeholders are checked. A call whose first argument is not a
        // string literal is left as it is.
        for (var formatIndex = csString.GetIndexOfNextWord("string.Format(", 0, true);
            formatIndex > 0;
            formatIndex = csString.GetIndexOfNextWord("string.Format(", formatIndex + 1, true))
        {
            if (App.CancelConversionFlag)
            {
                return;
            }

            var openingParenthesisIndex = csString.IndexOf('(', formatIndex);
            var closingParenthesisIndex =
                StringExtensions.GetEndIndexOfParenthesisGroup(csString, openingParenthesisIndex);
            if (closingParenthesisIndex > -1)
            {
                var formatArguments =
                    StringExtensions.ParseStringBetweenTwoCharacters(csString, openingParenthesisIndex,
                        closingParenthesisIndex);
                // An empty argument list ends the Format loop. Any later Format calls in the text
                // are then left unconverted.
                if (formatArguments.Length == 0)
                {
                    break;
                }

                // Commas are split only outside nested groups, so an argument such as f(a, b)
                // stays whole. Element 0 is the format string; the rest are the values.
                var formatArgumentParsed = formatArguments.SplitOutsideGroups(',', false);

                var formatString = formatArgumentParsed[0].Trim();

                if (formatString.IsStringLiteral())
                {
                    if (Options.Current.ConvertCodeFormatSpecifiers)
                    {
                        // Yields the literal with each placeholder rewritten in std::format style.
                        var convertFormatSpecifiers = ConvertStringFormatSpecifiers(formatString);

                        // Swaps the literal text first, then renames the call. The renaming uses
                        // formatIndex, and the literal sits after the name, so a change in the
                        // literal's length does not move the name.
                        csString = csString.ReplaceText(formatString, convertFormatSpecifiers, false, false, true);
                        csString = csString.ReplaceBetweenIndices(formatIndex, "string.Format".Length,
                            "std::format");
                    }
                    else
                    {
                        // Checks that every placeholder is a bare index. For example, "{0} and { 1
                        // }" passes, because the text is trimmed. "{0:F2}" fails, because "0:F2"
                        // does not parse as an int, and then the call is not converted at all.
                        var validSyntax = true;
                        var formatValuesExist = false;
                        for (var currFormatStringIndex = formatString.IndexOf('{');
                            currFormatStringIndex > -1;
                            currFormatStringIndex = formatString.IndexOf('{', currFormatStringIndex + 1))
                        {
                            if (App.CancelConversionFlag)
                            {
                                return;
                            }

                            if (currFormatStringIndex + 1 < formatString.Length)
                            {
                                // A doubled "{{" is an escaped brace. Stepping over the second
                                // brace keeps it from being read as the start of a placeholder.
                                if (formatString[currFormatStringIndex + 1] == '{')
                                {
                                    ++currFormatStringIndex;
                                }
                                else
                                {
                                    // A '{' with no later '}' is neither counted nor rejected. The
                                    // scan simply moves on to the next '{'.
                                    var closingBraceIndex = formatString.IndexOf('}', currFormatStringIndex);
                                    if (closingBraceIndex > -1)
                                    {
                                        if (int.TryParse(
                                            formatString.Substring(currFormatStringIndex + 1,
                                                closingBraceIndex - currFormatStringIndex - 1).Trim(), out var i))
                                        {
                                            formatValuesExist = true;
                                        }
                                        else
                                        {
                                            validSyntax = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        
                        // Conversion needs at least one indexed placeholder and no malformed one.
                        // A literal with no placeholders is left as string.Format.
                        if (formatValuesExist & validSyntax)
                        {
                            // With more than four parsed parts, that is the format string plus
                            // four or more values, the values are packed into one std::vector.
                            // That vector needs a single element type.
                            if (formatArgumentParsed.Length > 4)
                            {
                                var otherFormatArgsDataType = false;
                                string firstVarNamespace = null;
                                string firstVarPointers = null;
                                string firstVarAmpersand = null;
                                var newOtherFormatArgs = "";
                                for (var otherFormatArgsIndex = 1;
                                    otherFormatArgsIndex < formatArgumentParsed.Length;
                                    otherFormatArgsIndex++)
                                {
                                    // Each value must yield a type through
                                    // GetDataTypeNamespaceAndPointers. Its namespace, pointer and
                                    // ampersand parts must all equal those of the first value;
                                    // otherwise an error is shown and the call is left
                                    // unconverted.
                                    if (formatArgumentParsed[otherFormatArgsIndex].Trim().GetDataTypeNamespaceAndPointers(
                                        out var varNamespace, out var varPointers, out var varAmpersand, false, false))
                                    {
                                        // The first value fixes the element type, and every later
                                        // value is compared against it.
                                        if (firstVarNamespace == null)
                                        {
                                            firstVarNamespace = varNamespace;
                                            firstVarPointers = varPointers;
                                            firstVarAmpersand = varAmpersand;
                                        }
                                        else if (firstVarNamespace != varNamespace
                                                 || firstVarPointers != varPointers
                                                 || firstVarAmpersand != varAmpersand)
                                        {
                                            otherFormatArgsDataType = true;
                                            MainForm.ErrorMessageBoxShow(ConversionError.StringFormatGreaterThanThreeDataArguments);
                                            break;
                                        }

                                        // Index 1 is the first value, so the separator goes only
                                        // before the second and later values.
                                        if (otherFormatArgsIndex > 1)
                                        {
                                            newOtherFormatArgs += ", ";
                                        }
                                        newOtherFormatArgs += formatArgumentParsed[otherFormatArgsIndex].Trim();
                                    }
                                    else
                                    {
                                        otherFormatArgsDataType = true;
                                        MainForm.ErrorMessageBoxShow(ConversionError.StringFormatGreaterThanThreeDataArguments);
                                        break;
                                    }
                                }

                                if (!otherFormatArgsDataType)
                                {
                                    HelperClassRequirements.Require(RequiredHelperClass.StringHelper);
                                    // Rewrites the argument list. For example,
                                    // string.Format("{0}{1}{2}{3}", a, b, c, d) becomes the
                                    // helper's formatSimple("{0}{1}{2}{3}", std::vector<T> {a, b,
                                    // c, d}). T is built from the parts found for the first value.
                                    csString = csString.ReplaceBetweenIndices(openingParenthesisIndex + 1,
                                        closingParenthesisIndex - openingParenthesisIndex - 1,
                                        formatString + ", std::vector<" + firstVarNamespace + firstVarPointers + firstVarAmpersand + "> {" + newOtherFormatArgs + "}");
                                    csString = csString.ReplaceBetweenIndices(formatIndex,
                                        "String.format".Length,
                                        DotNetToCPlusHelperClasses.StringHelperClassName + "::formatSimple");
                                }
                            }
                            else
                            {
                                // With three or fewer values, the arguments stay as they are and
                                // only the call name changes to the helper's formatSimple.
                                HelperClassRequirements.Require(RequiredHelperClass.StringHelper);
                                csString = csString.ReplaceBetweenIndices(formatIndex,
                                    "string.Format".Length,
                                    DotNetToCPlusHelperClasses.StringHelperClassName + "::formatSimple");
                            }
                        }
                    }
                }
            }
        }

        // string.Empty becomes an empty C++ string literal.
        csString = csString.ReplaceText("string.Empty", "\"\"", true, false, true);

        // Only two-argument Equals calls are turned into an operator comparison. Other argument
        // counts show a StringEqualsNotConverted error and stay unchanged.
        for (var equalsIndex = csString.GetIndexOfNextWord("string.Equals(", 0, true);
            equalsIndex > 0;
            equalsIndex = csString.GetIndexOfNextWord("string.Equals(", equalsIndex + 1, true))
        {
            if (App.CancelConversionFlag)
            {
                return;
            }

            var openingParenthesisIndex = csString.IndexOf('(', equalsIndex);
            var closingParenthesisIndex =
                StringExtensions.GetEndIndexOfParenthesisGroup(csString, openingParenthesisIndex);
            if (closingParenthesisIndex > -1)
            {
                var equalsArguments =
                    StringExtensions.ParseStringBetweenTwoCharacters(csString, openingParenthesisIndex,
                        closingParenthesisIndex);
                if (equalsArguments.Length == 0)
                {
                    break;
                }

                var formatArguments = equalsArguments.SplitOutsideGroups(',', false);
                if (formatArguments.Length == 2)
                {
                    // A '!' before the call is folded into the result. The span from the '!' to
                    // the closing parenthesis becomes a != comparison, so !string.Equals(a, b)
                    // ends up as a != b.
                    if (csString.GetPreviousNonWhitespaceChar(equalsIndex - 1) == '!')
                    {
                        var notIndex = csString.LastIndexOf('!', equalsIndex - 1);
                        csString = csString.ReplaceBetweenIndices(notIndex, 1 + closingParenthesisIndex - notIndex,
                            formatArguments[0] + " != " + formatArguments[1]);
                    }
                    else
                    {
                        // Without a leading '!', the span from the call name to the closing
                        // parenthesis becomes an == comparison of the two arguments.
                        csString = csString.ReplaceBetweenIndices(equalsIndex, 1 + closingParenthesisIndex - equalsIndex,
                            formatArguments[0] + " == " + formatArguments[1]);
                    }
                }
                else
                {
                    MainForm.ErrorMessageBoxShow(ConversionError.StringEqualsNotConverted);
                }
            }
        }

        // Compare is converted only with an ordinal comparison argument. Three parts give
        // string1.compare(string2). Six parts give the longer compare overload built from the
        // named pieces below. Two parts, any other count, or a non-ordinal comparison show
        // StringCompareNotConverted.
        for (var compareIndex = csString.GetIndexOfWord("string.Compare(", 0, false, true);
            compareIndex > -1;
            compareIndex = csString.GetIndexOfWord("string.Compare(", compareIndex + 1, false, true))
        {
            if (App.CancelConversionFlag)
            {
                return;
            }

            var openingParenthesisIndex = csString.IndexOf('(', compareIndex);
            var closingParenthesisIndex =
                StringExtensions.GetEndIndexOfParenthesisGroup(csString, openingParenthesisIndex);
            // An unclosed call ends the Compare loop, leaving any later Compare calls as they are.
            if (closingParenthesisIndex == -1)
            {
                break;
            }

            var compareArguments =
                StringExtensions.ParseStringBetweenTwoCharacters(csString, openingParenthesisIndex,
                    closingParenthesisIndex);
            if (compareArguments.Length > 0)
            {
                var formatArguments = compareArguments.SplitOutsideGroups(',', false);
                if (formatArguments.Length == 2)
                {
                    MainForm.ErrorMessageBoxShow(ConversionError.StringCompareNotConverted);
                }
                else if (formatArguments.Length == 3)
                {
                    // Accepts only StringComparison.Ordinal, written either bare or fully
                    // qualified. Other comparison modes are reported, not converted.
                    if ((formatArguments[2].Trim() == "StringComparison.Ordinal")
                        || (formatArguments[2].Trim() == "System.StringComparison.Ordinal"))
                    {
                        var string1 = formatArguments[0].Trim();
                        var string2 = formatArguments[1].Trim();
                        csString = csString.ReplaceBetweenIndices(compareIndex, 1 + closingParenthesisIndex - compareIndex,
                            string1 + ".compare(" + string2 + ")");
                    }
                    else
                    {
                        MainForm.ErrorMessageBoxShow(ConversionError.StringCompareNotConverted);
                    }
                }
                else if (formatArguments.Length == 6)
                {
                    if ((formatArguments[5].Trim() == "StringComparison.Ordinal")
                        || (formatArguments[5].Trim() == "System.StringComparison.Ordinal"))
                    {
                        var string1 = formatArguments[0].Trim();
                        var string2 = formatArguments[1].Trim();
                        var startIndex = formatArguments[2].Trim();
                        var measureCount = formatArguments[3].Trim();
                        var string2Length = formatArguments[4].Trim();

                        // When measureCount is the literal "0", the output uses the three-argument
                        // compare(string2, string2Length, startIndex). Otherwise measureCount and
                        // string2Length are added as a fourth and fifth argument.
                        if (measureCount == "0")
                        {
                            csString = csString.ReplaceBetweenIndices(compareIndex, 1 + closingParenthesisIndex - compareIndex,
                                string1 + ".compare(" + string2 + ", " + string2Length + ", " + startIndex + ")");
                        }
                        else
                        {
                            csString = csString.ReplaceBetweenIndices(compareIndex, 1 + closingParenthesisIndex - compareIndex,
                                string1 + ".compare(" + string2 + ", " + string2Length + ", " + startIndex + ", " + measureCount + ", " + string2Length + ")");
                        }
                    }
                    else
                    {
                        MainForm.ErrorMessageBoxShow(ConversionError.StringCompareNotConverted);
                    }
                }
                else
                {
                    MainForm.ErrorMessageBoxShow(ConversionError.StringCompareNotConverted);
                }
            }
        }

        // CompareOrdinal is converted only with exactly two arguments, giving
        // string1.compare(string2). Any other argument count is left as it is, and no error is
        // shown.
        for (var ordinalCompareIndex = csString.GetIndexOfWord("string.CompareOrdinal(", 0, false, true);
            ordinalCompareIndex > -1;
            ordinalCompareIndex =
            csString.GetIndexOfWord("string.CompareOrdinal(", ordinalCompareIndex + 1, false, true))
        {
            if (App.CancelConversionFlag)
            {
                return;
            }

            var openingParenthesisIndex = csString.IndexOf('(', ordinalCompareIndex);
            var closingParenthesisIndex =
                StringExtensions.GetEndIndexOfParenthesisGroup(csString, openingParenthesisIndex);
            if (closingParenthesisIndex == -1)
            {
                break;
            }

            var ordinalCompareArguments =
                StringExtensions.ParseStringBetweenTwoCharacters(csString, openingParenthesisIndex,
                    closingParenthesisIndex);
            if (ordinalCompareArguments.Length > 0)
            {
                var formatArguments = ordinalCompareArguments.SplitOutsideGroups(',', false);
                if (formatArguments.Length == 2)
                {
                    var string1 = formatArguments[0].Trim();
                    var string2 = formatArguments[1].Trim();
                    csString = csString.ReplaceBetweenIndices(ordinalCompareIndex, 1 + closingParenthesisIndex - ordinalCompareIndex,
                        string1 + ".compare(" + string2 + ")");
                }
            }
        }
    }
    
    /// <summary>
    /// Turns the quoted format literal passed from ConvertStringDotNetToCPlusPlus into std::format
    /// style. Each placeholder is parsed by FormatHelper.ParseFormatSpecifierString and rebuilt as
    /// {index:[fill/align]width[.precision]type}. It returns "" when the input is not a
    /// double-quoted literal or the conversion is cancelled. If a placeholder cannot be parsed, it
    /// returns the unquoted text converted so far.
    /// </summary>
    private static string ConvertStringFormatSpecifiers(string formatString)
    {
        string convertedInnerFormatStr = formatString;

        // Strips the surrounding quotes before working on the contents. The quotes are added back
        // by the final return.
        if (OrdinalString.StartsWith(convertedInnerFormatStr, "\"") && OrdinalString.EndsWith(convertedInnerFormatStr, "\""))
        {
            convertedInnerFormatStr = convertedInnerFormatStr.Substring(1, convertedInnerFormatStr.Length - 2);
        }
        else
        {
            return "";
        }

            var formatStringIndex = -1;
        for (formatStringIndex = convertedInnerFormatStr.IndexOf('{');
            formatStringIndex > -1;
            formatStringIndex = convertedInnerFormatStr.IndexOf('{', formatStringIndex + 1))
        {
            if (App.CancelConversionFlag)
            {
                return "";
            }

            // A doubled "{{" is an escaped brace and is skipped by advancing past the second
            // brace.
            if (convertedInnerFormatStr[formatStringIndex + 1] == '{')
            {
                ++formatStringIndex;
            }
            else
            {
                // A placeholder with no closing delimiter stops the conversion and returns the
                // inner text without quotes.
                var closingBraceIndex = StringExtensions.GetEndIndexOfParenthesisGroup(convertedInnerFormatStr, formatStringIndex);
                if (closingBraceIndex == -1)
                {
                    return convertedInnerFormatStr;
                }

                // This is the text between the braces, for example "0,8:F2". It is kept as
                // formatSpecifierLiteral so an error message can quote it.
                var formatValue = StringExtensions.ParseStringBetweenTwoCharacters(convertedInnerFormatStr, formatStringIndex,
                    closingBraceIndex);
                if (formatValue.Length == 0)
                {
                    return convertedInnerFormatStr;
                }

                var formatSpecifierLiteral = formatValue;

                FormatHelper.ParseFormatSpecifierString(formatValue, out var formatSpecifierErrorOccurred,
                    out var formatSpecifierNumber, out var fieldWidth, out var precisionDigits, out var fieldLeftAligned,
                    out var formatSpecifierParsedChar);

                char formatChar;

                // Maps the parsed type character to a std::format type. No type character becomes
                // 's'. Both D and d become 'd'. E, F, G and X keep their case. Any other character
                // marks the placeholder as an error.
                switch (formatSpecifierParsedChar)
                {
                    case char.MinValue:
                        formatChar = 's';
                        break;
                    case 'D' or 'd':
                        formatChar = 'd';
                        break;
                    case 'E' or 'e':
                    case 'F' or 'f':
                    case 'G' or 'g':
                    case 'X' or 'x':
                        formatChar = formatSpecifierParsedChar;
                        break;
                    default:
                        formatChar = (char)0;
                        formatSpecifierErrorOccurred = true;
                        break;
                }

                // A rejected placeholder is reported and left as it was in the literal. The scan
                // then moves on to the next one.
                if (formatSpecifierErrorOccurred)
                {
                    MainForm.ErrorMessageBoxShow(ConversionError.FormatSpecifierIsNotConverted, formatSpecifierLiteral);
                }
                else
                {
                    // The argument index is written only when the parser returned a non-negative
                    // number, which gives "{0:".
                    var newFormatSpecifier = "{";
                    if (formatSpecifierNumber > -1)
                    {
                        newFormatSpecifier = newFormatSpecifier + formatSpecifierNumber + ":";
                    }

                    // Floating-point types get a '0' fill with explicit alignment, '<' when
                    // left-aligned and '>' otherwise.
                    if (TypeFormatHelper.IsFloatingPointSpecifier(formatChar))
                    {
                        if (fieldLeftAligned)
                        {
                            newFormatSpecifier += "0<";
                        }
                        else
                        {
                            newFormatSpecifier += "0>";
                        }
                    }

                    if (formatChar == 'd' || formatChar == 'x' || formatChar == 'X')
                    {
                        // For integer and hex types, a width of "0" means zero padding. With
                        // precision "3" the width becomes "03" and the precision is dropped, so
                        // type 'd' gives ...03d}. With no precision the width is removed.
                        if (fieldWidth == "0")
                        {
                            if (precisionDigits.Length > 0)
                            {
                                fieldWidth = "0" + precisionDigits;
                                precisionDigits = "";
                            }
                            else
                            {
                                fieldWidth = "";
                            }
                        }
                    }

                    newFormatSpecifier = newFormatSpecifier + fieldWidth;
                    if (precisionDigits.Length > 0)
                    {
                        newFormatSpecifier = newFormatSpecifier + "." + precisionDigits;
                    }

                    // Always true at this point, since every type that reaches here was mapped to
                    // a non-zero character. The type letter is appended last, before the closing
                    // brace.
                    if (formatChar != char.MinValue)
                    {
                        newFormatSpecifier = newFormatSpecifier + formatChar;
                    }

                    newFormatSpecifier = newFormatSpecifier + "}";
                    // Replaces the whole original placeholder. The loop's next search starts one
                    // past formatStringIndex, inside the new text, so it can hit a '{' that is
                    // still in the replaced text.
                    convertedInnerFormatStr = convertedInnerFormatStr.ReplaceBetweenIndices(formatStringIndex,
                        1 + closingBraceIndex - formatStringIndex, newFormatSpecifier);
                }
            }
        }
        // Puts back the quotes stripped at the start.
        return "\"" + convertedInnerFormatStr + "\"";
    }
    
    /// <summary>
    /// Rewrites static char classification and case calls into the matching std:: functions from
    /// &lt;cctype&gt;, such as char.IsDigit to std::isdigit. Char. and System.Char. are first
    /// reduced to the lowercase form that the replacements look for.
    /// </summary>
    public static void ConvertCharDotNetToCPlusPlus(ref string csString)
    {
        // Every pattern here contains a '.', so text without one is left untouched.
        if (csString.IndexOf('.') == -1)
        {
            return;
        }

        csString = csString.ReplaceWholeWord("Char.", "char.", true, true);
        csString = csString.ReplaceWholeWord("System.Char.", "char.", true, true);

        // The ten renames run only when some "char." call is present.
        if (csString.GetIndexOfNextWord("char.", 0, true) > -1)
        {
            // The name char.IsLetter is a prefix of char.IsLetterOrDigit; this order puts the
            // longer name first.
            DotNetCallConverter.ReplaceStaticMethodName(ref csString, "char.IsLetterOrDigit", "std::isalnum", 1);
            DotNetCallConverter.ReplaceStaticMethodName(ref csString, "char.IsLetter", "std::isalpha", 1);
            DotNetCallConverter.ReplaceStaticMethodName(ref csString, "char.IsControl", "std::iscntrl", 1);
            DotNetCallConverter.ReplaceStaticMethodName(ref csString, "char.IsDigit", "std::isdigit", 1);
            DotNetCallConverter.ReplaceStaticMethodName(ref csString, "char.IsLower", "std::islower", 1);
            DotNetCallConverter.ReplaceStaticMethodName(ref csString, "char.IsPunctuation", "std::ispunct", 1);
            DotNetCallConverter.ReplaceStaticMethodName(ref csString, "char.IsWhiteSpace", "std::isspace", 1);
            DotNetCallConverter.ReplaceStaticMethodName(ref csString, "char.IsUpper", "std::isupper", 1);
            DotNetCallConverter.ReplaceStaticMethodName(ref csString, "char.ToLower", "std::tolower", 1);
            DotNetCallConverter.ReplaceStaticMethodName(ref csString, "char.ToUpper", "std::toupper", 1);
        }
    }

    /// <summary>
    /// Rewrites tupleName.ItemN into std::get&lt;N-1&gt;(tupleName) when the text at endIndex
    /// continues with ".Item" plus an integer. startIndex and endIndex mark tupleName in csString.
    /// On success they are moved to the tuple name inside the new std::get call, so the caller can
    /// keep scanning from there. For example, with "t.Item2" at 0 and endIndex 1, the text becomes
    /// "std::get&lt;1&gt;(t)", startIndex becomes 12 and endIndex 13.
    /// </summary>
    public static void ConvertTupleItemAccess(ref string csString, string tupleName, ref int startIndex, ref int endIndex)
    {
        if (endIndex < csString.Length && csString.MatchesStringAt(endIndex, ".Item", false, true, true))
        {
            // Reads the word after the dot, for example "Item3".
            var itemWord = WordParser.GetWordAt(csString, endIndex + 1);
            // The word must be longer than "Item", so a member named just Item is ignored.
            if (itemWord.Length > "Item".Length)
            {
                var itemNumber = itemWord.Substring("Item".Length);
                // Only a numeric suffix counts. A word such as ItemCount is left alone.
                if (NumberHelper.IsInteger(itemNumber))
                {
                    // Finds the end of the ItemN word by searching for it from just after the dot.
                    var itemEndIndex = OrdinalString.IndexOf(csString, itemWord, endIndex + 1) + itemWord.Length;
                    // .NET tuple items are numbered from 1 and std::get indexes from 0, so Item3
                    // becomes std::get<2>.
                    csString = csString.ReplaceBetweenIndices(startIndex, itemEndIndex - startIndex,
                        "std::get<" + (Convert.ToInt32(itemNumber) - 1) + ">(" + tupleName + ")");
                    // Searches after the "std::get<" prefix so it lands on the tuple name inside
                    // the parentheses, not on the earlier part of the new text.
                    startIndex = OrdinalString.IndexOf(csString, tupleName, startIndex + "std::get<".Length);
                    endIndex = startIndex + tupleName.Length;
                }
            }
        }
    }
}
