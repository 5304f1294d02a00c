/*
 * Tracks which Java helper classes a conversion needs and emits them, and rewrites C++ iterator
 * loops into Java Iterator form. HelperClassManager keeps one HelperClass entry per
 * HelperClassType in a static dictionary. Converters call MarkNeeded while translating, and the
 * output step then either appends the needed texts to the converted source (AppendHelperClasses,
 * which clears each flag it uses) or writes each one to its own file (WriteHelperClassFiles, which
 * leaves flags set). ConversionHelper supplies small per-line checks: the leading access keyword,
 * a note for unsigned types, and building a Java format specifier. IteratorConversion turns while
 * and for loops that compare an iterator with end() or cend() into hasNext() loops, and rewrites
 * dereferences in the loop body. NeedsCurrentVariable decides whether one 'current' local must
 * hold the value of next().
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CPlusToJavaConversion
{
    /// <summary>
    /// Static registry of helper-class entries keyed by HelperClassType, with a per-entry "needed"
    /// flag that lives for the whole process until Reset or ResetAll clears it.
    /// </summary>
    internal static class HelperClassManager
    {
        /// <summary>
        /// Filled once by the static constructor; later calls only flip the IsNeeded flags of the
        /// existing entries and never add or remove keys.
        /// </summary>
        private static readonly Dictionary<HelperClassType, HelperClass> helperClasses;

        static HelperClassManager()
        {
            helperClasses = new Dictionary<HelperClassType, HelperClass>();
            // Runs once, before the first use of any member, so MarkNeeded and IsNeeded never see
            // an empty dictionary.
            Initialize();
        }

        /// <summary>
        /// Clear comes first because Dictionary.Add throws on a duplicate key, so a second run of
        /// this method would fail without it. Each file name is the class name plus
        /// App.TargetFileExtension.
        /// </summary>
        private static void Initialize()
        {
            helperClasses.Clear();
            // This entry stores empty name, file name and text because its output comes from
            // FunctionalInterfaces.InterfaceTexts, one piece per interface. The empty name also
            // keeps MarkNeeded from logging it.
            helperClasses.Add(HelperClassType.FunctionalInterfaces, new HelperClass("", "", ""));
            // The stored text is empty. The output methods read CustomHelper.ClassText at write
            // time instead, so that text can change after this entry is built.
            helperClasses.Add(HelperClassType.CustomHelper, new HelperClass(CustomHelper.ClassName, CustomHelper.ClassName + App.TargetFileExtension, ""));
            helperClasses.Add(HelperClassType.VectorHelper, new HelperClass(HelperClassesCPlusToJava.VectorHelperClassName, HelperClassesCPlusToJava.VectorHelperClassName + App.TargetFileExtension, HelperClassesCPlusToJava.VectorHelperText));
            helperClasses.Add(HelperClassType.RandomNumbersHelper, new HelperClass(HelperClassesCPlusToJava.RandomNumberClassName, HelperClassesCPlusToJava.RandomNumberClassName + App.TargetFileExtension, HelperClassesCPlusToJava.RandomNumberClassText));
            helperClasses.Add(HelperClassType.RefObject, new HelperClass(HelperClassesCPlusToJava.RefObjectClassName, HelperClassesCPlusToJava.RefObjectClassName + App.TargetFileExtension, HelperClassesCPlusToJava.RefObjectText));
            helperClasses.Add(HelperClassType.StringFunctionsHelper, new HelperClass(HelperClassesCPlusToJava.StringFunctionsClassName, HelperClassesCPlusToJava.StringFunctionsClassName + App.TargetFileExtension, HelperClassesCPlusToJava.StringFunctionsClassText));
            helperClasses.Add(HelperClassType.ConsoleInput, new HelperClass(HelperClassesCPlusToJava.ConsoleInputClassName, HelperClassesCPlusToJava.ConsoleInputClassName + App.TargetFileExtension, HelperClassesCPlusToJava.ConsoleInputClassText));
            helperClasses.Add(HelperClassType.PairTuple, new HelperClass(HelperClassesCPlusToJava.PairTupleClassName, HelperClassesCPlusToJava.PairTupleClassName + App.TargetFileExtension, HelperClassesCPlusToJava.PairTupleClassText));
        }

        /// <summary>
        /// Unknown types are ignored silently rather than throwing, because the key is checked
        /// first.
        /// </summary>
        public static void MarkNeeded(HelperClassType type)
        {
            if (helperClasses.ContainsKey(type))
            {
                helperClasses[type].MarkNeeded();
            }
        }

        /// <summary>
        /// Returns false for a type that has no entry instead of throwing a KeyNotFoundException.
        /// </summary>
        public static bool IsNeeded(HelperClassType type)
        {
            return helperClasses.ContainsKey(type) && helperClasses[type].IsNeeded;
        }

        /// <summary>
        /// Only the flags are changed, not the dictionary, so enumerating Keys while resetting is
        /// allowed.
        /// </summary>
        public static void ResetAll()
        {
            foreach (HelperClassType type in helperClasses.Keys)
            {
                helperClasses[type].Reset();
            }
        }

        /// <summary>
        /// Appends every needed helper to the end of text. Each helper is preceded by a blank line
        /// and a comment header naming App.ProductName. Each appended helper is reset afterwards,
        /// so a second call appends nothing until MarkNeeded is called again.
        /// </summary>
        public static void AppendHelperClasses(ref string text)
        {
            foreach (HelperClassType type in helperClasses.Keys)
            {
                if (helperClasses[type].IsNeeded)
                {
                    var addedText = "";
                    // Functional interfaces get one header per interface rather than one for the
                    // whole group, so each interface appears as a separately labelled block.
                    if (type == HelperClassType.FunctionalInterfaces)
                    {
                        foreach (string interfaceText in FunctionalInterfaces.InterfaceTexts)
                        {
                            addedText = addedText + "\r\n\r\n" + CommentHandling.CommentPrefix + "Helper class added by " + App.ProductName + ":";
                            addedText = addedText + "\r\n\r\n" + interfaceText;
                        }
                    }
                    else
                    {
                        addedText = addedText + "\r\n\r\n" + CommentHandling.CommentPrefix + "Helper class added by " + App.ProductName + ":";
                        if (type == HelperClassType.CustomHelper)
                        {
                            // Reads the current CustomHelper.ClassText, because the stored Text
                            // for this entry is empty.
                            addedText = addedText + "\r\n\r\n" + CustomHelper.ClassText;
                        }
                        else
                        {
                            addedText = addedText + "\r\n\r\n" + helperClasses[type].Text;
                        }
                    }

                    // Built as a separate string first, then added to text once per helper. An
                    // empty InterfaceTexts list leaves text unchanged but still clears the flag.
                    text = text + addedText;
                    // Clearing the flag here keeps a helper from being appended twice when the
                    // method runs again for another output.
                    helperClasses[type].Reset();
                }
            }
        }

        /// <summary>
        /// Writes each needed helper into folder as its own file, using UTF-8 with or without a
        /// byte order mark as FileHelper.EmitByteOrderMark says. Flags are not cleared here, so
        /// AnyNeeded and IsNeeded still report true afterwards.
        /// </summary>
        public static void WriteHelperClassFiles(string folder)
        {
            // TrimEnd removes every trailing copy of the separator. For example "out\\\\" becomes
            // "out", so exactly one DirectorySeparatorChar is placed between folder and file name.
            // Only the kind of separator found at the end is trimmed.
            if (StringHelper.EndsWith(folder, '\\'))
            {
                folder = folder.TrimEnd('\\');
            }
            else if (StringHelper.EndsWith(folder, '/'))
            {
                folder = folder.TrimEnd('/');
            }

            foreach (HelperClassType type in helperClasses.Keys)
            {
                if (helperClasses[type].IsNeeded)
                {
                    string filePath = folder + Path.DirectorySeparatorChar + helperClasses[type].FileName;
                    string classText = "";
                    if (type == HelperClassType.FunctionalInterfaces)
                    {
                        // Each interface text goes to its own file, named after the identifier
                        // that follows " interface ". For example "public interface Action1<T>"
                        // gives the name read from just after that word. A text without that word,
                        // or with no identifier after it, is skipped without an error.
                        foreach (string interfaceText in FunctionalInterfaces.InterfaceTexts)
                        {
                            int interfaceIndex = StringHelper.IndexOf(interfaceText, " interface ");
                            if (interfaceIndex > -1)
                            {
                                string interfaceName = Identifiers.GetIdentifier(interfaceText, interfaceIndex + " interface ".Length);
                                if (interfaceName.Length > 0)
                                {
                                    FileHelper.WriteAllText(folder + Path.DirectorySeparatorChar + interfaceName + App.TargetFileExtension, interfaceText, new UTF8Encoding(FileHelper.EmitByteOrderMark));
                                }
                            }
                        }

                        // Skips the shared write below, because this entry's FileName is empty and
                        // its files have already been written.
                        continue;
                    }

                    if (type == HelperClassType.CustomHelper)
                    {
                        classText = CustomHelper.ClassText;
                    }
                    else
                    {
                        classText = helperClasses[type].Text;
                    }

                    // Makes sure the file ends with a CRLF. A text that already ends with one is
                    // not given a second.
                    if (!StringHelper.EndsWith(classText, "\r\n"))
                    {
                        classText += "\r\n";
                    }

                    FileHelper.WriteAllText(filePath, classText, new UTF8Encoding(FileHelper.EmitByteOrderMark));
                }
            }
        }

        /// <summary>
        /// Linear scan that stops at the first needed entry, and is false when no flag is set.
        /// </summary>
        public static bool AnyNeeded
        {
            get
            {
                foreach (HelperClassType type in helperClasses.Keys)
                {
                    if (helperClasses[type].IsNeeded)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// One registered helper: what to write and where, plus the flag that says whether the
        /// current conversion uses it.
        /// </summary>
        private class HelperClass
        {
            /// <summary>
            /// Used only to decide whether a usage-log entry is written; an empty name turns
            /// logging off for that entry.
            /// </summary>
            private readonly string className;
            public readonly string FileName;
            public readonly string Text;

            public bool IsNeeded { get; private set; }

            public HelperClass(string className, string fileName, string text)
            {
                this.className = className;
                FileName = fileName;
                Text = text;
            }

            /// <summary>
            /// Every call writes a log entry when tracking is on, including repeat calls for a
            /// helper that is already needed.
            /// </summary>
            public void MarkNeeded()
            {
                IsNeeded = true;
                if (App.TrackHelperClasses && className.Length > 0)
                {
                    UsageLog.AddHelperClass(className);
                }
            }

            public void Reset()
            {
                IsNeeded = false;
            }
        }
    }

    /// <summary>
    /// Per-line helpers that look at C++ text, add conversion notes, and build pieces of Java
    /// output.
    /// </summary>
    internal static class ConversionHelper
    {
        /// <summary>
        /// Trims the line and tests for public, private and protected at position 0, in that order,
        /// returning the first match. Returns an empty string when none of the three matches.
        /// </summary>
        public static string GetAccessSpecifier(string line)
        {
            string trimmed = line.Trim();
            if (StringFunctions.MatchesAt(trimmed, 0, AccessKeywords.Public, false, false, true))
            {
                return AccessKeywords.Public;
            }

            if (StringFunctions.MatchesAt(trimmed, 0, AccessKeywords.Private, false, false, true))
            {
                return AccessKeywords.Private;
            }

            if (StringFunctions.MatchesAt(trimmed, 0, AccessKeywords.Protected, false, false, true))
            {
                return AccessKeywords.Protected;
            }

            return "";
        }

        /// <summary>
        /// Adds at most one UnsignedTypesNotSupported note per line, because each group returns as
        /// soon as it matches. Both word orders are checked, for example "unsigned int" and "int
        /// unsigned".
        /// </summary>
        public static void CheckForUnsignedTypes(string line)
        {
            // A cheap substring test that skips the eight word searches on lines that cannot
            // contain the keyword.
            if (StringHelper.IndexOf(line, "unsigned") > -1)
            {
                if (StringFunctions.IndexOfWord(line, "unsigned char", 0, true) > -1 || StringFunctions.IndexOfWord(line, "char unsigned", 0, true) > -1 ||
                    StringFunctions.IndexOfWord(line, "unsigned int", 0, true) > -1 || StringFunctions.IndexOfWord(line, "int unsigned", 0, true) > -1 ||
                    StringFunctions.IndexOfWord(line, "unsigned short", 0, true) > -1 || StringFunctions.IndexOfWord(line, "short unsigned", 0, true) > -1 ||
                    StringFunctions.IndexOfWord(line, "unsigned long", 0, true) > -1 || StringFunctions.IndexOfWord(line, "long unsigned", 0, true) > -1)
                {
                    ConversionNotes.Add(NoteType.UnsignedTypesNotSupported);
                    return;
                }
            }

            // The qualified forms (System::Byte, System::UInt32, System::UInt16, System::UInt64)
            // are checked only when "System" occurs in the line. Bare UInt names are caught by the
            // next check whether "System" is present or not.
            if (StringHelper.IndexOf(line, "System") > -1)
            {
                if (StringFunctions.IndexOfWord(line, "System::Byte", 0, true) > -1 || StringFunctions.IndexOfWord(line, "System::UInt32", 0, true) > -1 ||
                    StringFunctions.IndexOfWord(line, "System::UInt16", 0, true) > -1 || StringFunctions.IndexOfWord(line, "System::UInt64", 0, true) > -1)
                {
                    ConversionNotes.Add(NoteType.UnsignedTypesNotSupported);
                    return;
                }
            }

            if (StringFunctions.IndexOfWord(line, "UInt32", 0, true) > -1 || StringFunctions.IndexOfWord(line, "UInt16", 0, true) > -1 || StringFunctions.IndexOfWord(line, "UInt64", 0, true) > -1)
            {
                ConversionNotes.Add(NoteType.UnsignedTypesNotSupported);
                return;
            }
        }

        /// <summary>
        /// Builds a format specifier from printf-style parts. For example width "5", conversion
        /// 'd', no precision and leftJustify gives "%-5d", and precision "2" with 'f' and no width
        /// gives "%.2f". The '-' flag is added only when a width is given, so leftJustify alone has
        /// no effect.
        /// </summary>
        public static string BuildFormatSpecifier(string width, char conversion, string precision, bool isVariablePrecision, bool leftJustify)
        {
            string specifier = "%";
            if (width.Length > 0)
            {
                if (leftJustify)
                {
                    specifier += "-";
                }

                specifier += width;
            }

            if (precision.Length > 0)
            {
                // A variable precision (taken from an argument) cannot be written into the
                // specifier. It is dropped and a note is added instead, so "%.*s" comes out as
                // "%s".
                if (isVariablePrecision)
                {
                    ConversionNotes.Add(NoteType.CantSetMaximumStringWidthInFormatSpecifier);
                }
                else
                {
                    specifier = specifier + "." + precision;
                }
            }

            // A '\0' conversion means no conversion character is appended. Width 8 then yields
            // just "%8".
            if (conversion != '\0')
            {
                specifier += conversion.ToString();
            }

            return specifier;
        }
    }

    /// <summary>
    /// Rewrites C++ iterator loops into Java Iterator loops: the end() test becomes hasNext(), the
    /// increment is removed, and body dereferences become next() calls or a shared 'current' local.
    /// </summary>
    internal static class IteratorConversion
    {
        private const string CurrentVariableName = "current";

        /// <summary>
        /// Changes line in place and edits the following entries of lines, inserting lines there.
        /// Any early return leaves both untouched. The iterator must be known to
        /// SymbolTable.Current as an iterator-typed variable.
        /// </summary>
        public static void ConvertWhileLoop(ref string line, List<string> lines, int lineIndex)
        {
            string compact = StringHelper.RemoveWhitespace(line);
            // Works on a copy with all whitespace removed, so "while (it != v.end())" and
            // "while(it!=v.end())" are tested alike.
            if (StringHelper.EndsWith(compact.TrimEnd(')'), ".end(") || compact.Contains("std::end(") || compact.Contains("end(") ||
                StringHelper.EndsWith(compact.TrimEnd(')'), ".cend(") || compact.Contains("std::cend(") || compact.Contains("cend("))
            {
                string iteratorName = "";
                int whileIndex = StringHelper.IndexOf(line, "while");
                VariableInfo variable;
                string typeArguments;
                if (whileIndex > -1)
                {
                    int afterWhile = whileIndex + "while".Length;
                    if (StringFunctions.NextNonWhitespaceChar(line, afterWhile) == '(')
                    {
                        // The iterator name is the identifier right after the first '(' on the
                        // line, so "while (it != v.end())" gives "it".
                        int parenIndex = line.IndexOf('(');
                        iteratorName = Identifiers.GetLeadingIdentifier(line, parenIndex + 1);
                    }
                }

                if (iteratorName.Length == 0)
                {
                    return;
                }

                variable = SymbolTable.Current.FindVariable(iteratorName);
                if (variable == null || !variable.Type.IsIterator)
                {
                    return;
                }

                typeArguments = variable.Type.TypeArguments;
                // Goes on only when the type arguments are missing or enclosed in '<' and '>'. The
                // && binds tighter than ||, so an empty string passes on its own.
                if (typeArguments.Length == 0 || StringHelper.StartsWith(typeArguments, '<') && StringHelper.EndsWith(typeArguments, '>'))
                {
                    bool blockFound = false;
                    bool unbraced = false;
                    int blockStart = -1;
                    int blockEnd = -1;
                    if (BlockHelper.HasBracedBlock(line, lines, lineIndex))
                    {
                        int braceLine;
                        if (BlockHelper.FindLine(lines, "{", lineIndex + 1, true, false, out braceLine, "", false))
                        {
                            // The body runs from the line after '{' to the line before the
                            // matching '}'. A negative result means no usable closing brace was
                            // found, and the loop is left alone.
                            blockEnd = BlockHelper.FindClosingBraceLine(lines, braceLine) - 1;
                            if (blockEnd > -1)
                            {
                                blockFound = true;
                                blockStart = braceLine + 1;
                            }
                        }
                    }
                    else
                    {
                        // Without braces the body is the single next statement, so blockStart and
                        // blockEnd point to the same line.
                        blockStart = StatementHelper.GetNextStatementLine(lines, lineIndex + 1, true);
                        blockEnd = blockStart;
                        blockFound = true;
                        unbraced = true;
                    }

                    if (blockFound)
                    {
                        bool isMap = false;
                        if (typeArguments.Length > 0)
                        {
                            // Drops the outer angle brackets and trims, so "<std::string, int>"
                            // becomes "std::string, int".
                            typeArguments = typeArguments.Substring(1, typeArguments.Length - 2).Trim();
                            // Two top-level arguments, such as key and value, mark a map iterator.
                            // Its ->first and ->second are then rewritten to getKey() and
                            // getValue().
                            isMap = StringFunctions.SplitOutsideBrackets(typeArguments, ',', false).Length == 2;
                        }

                        if (StringHelper.StartsWith(compact, "while(" + iteratorName + "!="))
                        {
                            if (StringHelper.EndsWith(compact, ".end())") || compact.Contains("std::end(") || compact.Contains("end(") ||
                                StringHelper.EndsWith(compact, ".cend())") || compact.Contains("std::cend(") || compact.Contains("cend("))
                            {
                                // Keeps the original indentation, so "while (it != v.end())"
                                // becomes "while(it.hasNext())" at the same depth.
                                line = StringFunctions.GetIndentation(line) + "while(" + iteratorName + ".hasNext())";
                            }
                        }

                        // Counted and replaced before any line is inserted, so the indices
                        // blockStart and blockEnd are still accurate for both calls.
                        bool useCurrentVariable = NeedsCurrentVariable(lines, blockStart, blockEnd, iteratorName, isMap);
                        ReplaceIteratorReferences(lines, blockStart, blockEnd, iteratorName, false, isMap, useCurrentVariable, false);
                        if (useCurrentVariable)
                        {
                            string currentType;
                            if (isMap)
                            {
                                if (typeArguments.Length > 0)
                                {
                                    currentType = "java.util.Map.Entry<" + typeArguments + ">";
                                }
                                else
                                {
                                    currentType = "java.util.Map.Entry<Object>";
                                }
                            }
                            else if (typeArguments.Length > 0)
                            {
                                currentType = typeArguments;
                            }
                            else
                            {
                                currentType = "Object";
                            }

                            // The "current = it.next()" declaration is inserted at blockStart only
                            // after the references have been rewritten, so the new line is never
                            // itself scanned or altered. The insert shifts later lines down, so
                            // blockEnd is stale from here on. A loop without braces gets braces
                            // around the declaration and its statement.
                            if (unbraced)
                            {
                                // Added below the statement while blockEnd still points at it,
                                // before the inserts at blockStart move that line down.
                                lines.Insert(blockEnd + 1, StringFunctions.GetIndentation(line) + "}");
                            }

                            lines.Insert(blockStart, StringFunctions.Indent + JavaOutput.LocalVariablePrefix + currentType + " current = " + iteratorName + ".next();");
                            if (unbraced)
                            {
                                // Inserted last at blockStart, which pushes the declaration down,
                                // so the result reads "{", the current declaration, the statement,
                                // "}".
                                lines.Insert(blockStart, StringFunctions.GetIndentation(line) + "{");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like ConvertWhileLoop, but for a three-part for header. keepIteratorName makes body
        /// dereferences become the bare iterator name, and then no current local is declared.
        /// </summary>
        public static void ConvertForLoop(ref string line, List<string> lines, int lineIndex, bool keepIteratorName)
        {
            int parenIndex = line.IndexOf('(');
            string header = Parentheses.GetContents(line, parenIndex);
            if (header.Length == 0)
            {
                return;
            }

            // Needs exactly three parts split on top-level semicolons, so range-based for loops
            // and malformed headers are returned unchanged.
            string[] parts = StringFunctions.SplitOutsideBrackets(header, ';', false);
            if (parts.Length != 3)
            {
                return;
            }

            if (StringFunctions.MatchesEndingAt(parts[1], parts[1].Length - 1, ".end()", true, true, true) ||
                StringFunctions.MatchesEndingAt(parts[1], parts[1].Length - 1, ".cend()", true, true, true) ||
                parts[1].Contains("std::end") || parts[1].Contains("!= end(") || parts[1].Contains("std::cend") || parts[1].Contains("!= cend("))
            {
                // The iterator is taken from the start of the condition, so "it != v.end()" gives
                // "it".
                string iteratorName = Identifiers.GetIdentifier(parts[1].Trim(), 0);
                if (iteratorName.Length == 0)
                {
                    return;
                }

                VariableInfo variable = SymbolTable.Current.FindVariable(iteratorName);
                if (variable == null || !variable.Type.IsIterator)
                {
                    return;
                }

                string typeArguments = variable.Type.TypeArguments;
                if (typeArguments.Length == 0 || StringHelper.StartsWith(typeArguments, '<') && StringHelper.EndsWith(typeArguments, '>'))
                {
                    bool blockFound = false;
                    int blockStart = -1;
                    int blockEnd = -1;
                    if (BlockHelper.HasBracedBlock(line, lines, lineIndex))
                    {
                        int braceLine;
                        if (BlockHelper.FindLine(lines, "{", lineIndex + 1, true, false, out braceLine, "", false))
                        {
                            blockEnd = BlockHelper.FindClosingBraceLine(lines, braceLine) - 1;
                            if (blockEnd > -1)
                            {
                                blockFound = true;
                                blockStart = braceLine + 1;
                            }
                        }
                    }
                    else
                    {
                        blockStart = StatementHelper.GetNextStatementLine(lines, lineIndex + 1, true);
                        blockEnd = blockStart;
                        blockFound = true;
                    }

                    if (blockFound)
                    {
                        bool isMap = false;
                        if (typeArguments.Length > 0)
                        {
                            typeArguments = TypeHelper.StripAngleBrackets(typeArguments);
                            isMap = StringFunctions.SplitOutsideBrackets(typeArguments, ',', false).Length == 2;
                        }

                        bool headerChanged = false;
                        string compactCondition = StringHelper.RemoveWhitespace(parts[1]);
                        int notEqualIndex = StringHelper.IndexOf(compactCondition, "!=");
                        string compactIncrement;
                        bool useCurrentVariable;
                        // Only a condition of the form "iterator != end" is rewritten. A condition
                        // with the iterator on the right side keeps its text, though the body is
                        // still converted.
                        if (notEqualIndex > -1 && compactCondition.Substring(0, notEqualIndex).TrimEnd() == iteratorName)
                        {
                            string rightSide = StatementHelper.GetTextAfter(compactCondition, notEqualIndex + 1, TextOptions.None).Trim();
                            if (StringHelper.EndsWith(rightSide, ".end()") || StringFunctions.MatchesAt(rightSide, 0, "std::end", true, false, true) ||
                                StringFunctions.MatchesAt(rightSide, 0, "end(", true, false, true) || StringFunctions.MatchesAt(rightSide, 0, "std::cend", true, false, true) ||
                                StringFunctions.MatchesAt(rightSide, 0, "cend(", true, false, true))
                            {
                                // For example " it != m.end()" becomes "it.hasNext()".
                                parts[1] = iteratorName + ".hasNext()";
                                headerChanged = true;
                            }
                        }

                        compactIncrement = StringHelper.RemoveWhitespace(parts[2]);
                        // Java's next() already advances the iterator, so a C++ increment in the
                        // header must go. The forms it++, ++it and it+=1 are recognised, and any
                        // other step is kept.
                        if (compactIncrement == iteratorName + "++" || compactIncrement == "++" + iteratorName || compactIncrement == iteratorName + "+=1")
                        {
                            parts[2] = "";
                            headerChanged = true;
                        }

                        if (headerChanged)
                        {
                            // The header is rebuilt from the trimmed parts. An initialiser such as
                            // "auto it = v.begin()" keeps it a for loop.
                            line = StringFunctions.GetIndentation(line) + "for (" + parts[0].Trim() + "; " + parts[1].Trim() + "; " + parts[2].Trim() + ")";
                            parenIndex = line.IndexOf('(');
                            string[] newParts = StringFunctions.SplitOutsideBrackets(Parentheses.GetContents(line, parenIndex), ';', false);
                            // With no initialiser and an empty increment, the header is written as
                            // an equivalent while loop.
                            if (newParts[0].Trim().Length == 0 && newParts[2].Length == 0)
                            {
                                line = StringFunctions.GetIndentation(line) + "while (" + newParts[1].Trim() + ")";
                            }
                        }

                        useCurrentVariable = NeedsCurrentVariable(lines, blockStart, blockEnd, iteratorName, isMap);
                        ReplaceIteratorReferences(lines, blockStart, blockEnd, iteratorName, false, isMap, useCurrentVariable, keepIteratorName);
                        if (useCurrentVariable && !keepIteratorName)
                        {
                            string currentType;
                            if (typeArguments.Length > 0)
                            {
                                if (isMap)
                                {
                                    currentType = "java.util.Map.Entry<" + typeArguments + ">";
                                }
                                else
                                {
                                    currentType = typeArguments;
                                }
                            }
                            else if (isMap)
                            {
                                currentType = "java.util.Map.Entry<Object>";
                            }
                            else
                            {
                                currentType = "Object";
                            }

                            // The declaration is inserted as the first body line so that next()
                            // runs once per iteration, before any use of current.
                            lines.Insert(blockStart, StringFunctions.Indent + JavaOutput.LocalVariablePrefix + currentType + " current = " + iteratorName + ".next();");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true once the body dereferences the iterator more than once. Each next() call
        /// advances a Java iterator, so two inline next() calls would read two different elements.
        /// For example "sum += *it; print(*it);" counts 2 and needs current, while a single "*it"
        /// can become "it.next()" inline.
        /// </summary>
        private static bool NeedsCurrentVariable(List<string> lines, int start, int end, string iteratorName, bool isMap)
        {
            // The count adds up across lines and is not reset for each line. Two references on
            // separate lines are therefore enough, and the test after each line stops as soon as
            // the total passes 1.
            int referenceCount = 0;
            for (int i = start; i <= end; i++)
            {
                // Lines that start with the comment prefix are not counted, so a commented-out
                // "*it" does not force a current variable.
                if (!StringFunctions.MatchesAt(lines[i], 0, CommentHandling.CommentPrefix, true, true, true))
                {
                    int derefIndex;
                    if (isMap)
                    {
                        int firstIndex = -1;
                        // Each search starts one past the previous hit, so every occurrence on the
                        // line is counted and the loop ends when IndexOfWord returns -1.
                        while ((firstIndex = StringFunctions.IndexOfWord(lines[i], iteratorName + "->first", firstIndex + 1, true)) > -1)
                        {
                            referenceCount++;
                        }

                        int secondIndex = -1;
                        while ((secondIndex = StringFunctions.IndexOfWord(lines[i], iteratorName + "->second", secondIndex + 1, true)) > -1)
                        {
                            referenceCount++;
                        }
                    }

                    derefIndex = -1;
                    while ((derefIndex = StringFunctions.IndexOfWord(lines[i], "*" + iteratorName, derefIndex + 1, true)) > -1)
                    {
                        referenceCount++;
                    }

                    if (referenceCount > 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rewrites every non-comment line from start to end inclusive. Replacement is the iterator
        /// name when keepIteratorName is set, otherwise "current" when useCurrentVariable is set,
        /// otherwise "&lt;iterator&gt;.next()".
        /// </summary>
        private static void ReplaceIteratorReferences(List<string> lines, int start, int end, string iteratorName, bool replaceCurrentProperty, bool isMap, bool useCurrentVariable, bool keepIteratorName = false)
        {
            string replacement;
            if (keepIteratorName)
            {
                replacement = iteratorName;
            }
            else if (useCurrentVariable)
            {
                replacement = CurrentVariableName;
            }
            else
            {
                replacement = iteratorName + ".next()";
            }

            for (int i = start; i <= end; i++)
            {
                if (!StringFunctions.MatchesAt(lines[i], 0, CommentHandling.CommentPrefix, true, true, true))
                {
                    string line = lines[i];
                    string comment;
                    // The trailing comment is split off first so that text inside it is never
                    // rewritten, and it is added back unchanged at the end.
                    CommentHandling.SplitTrailingComment(ref line, out comment);
                    if (replaceCurrentProperty)
                    {
                        line = StringFunctions.ReplaceWhole(line, iteratorName + ".Current", replacement, true, true);
                        line = StringFunctions.ReplaceWhole(line, iteratorName + "->Current", replacement, true, true);
                    }

                    if (isMap)
                    {
                        // The specific forms are replaced before the general ones. "(*it).first"
                        // and "it->first" must become getKey() before "it->" and "(*it)" are
                        // replaced alone, or the member access would be lost.
                        line = StringFunctions.ReplaceWhole(line, "(*" + iteratorName + ").first", replacement + ".getKey()", true, true);
                        line = StringFunctions.ReplaceWhole(line, "(*" + iteratorName + ").second", replacement + ".getValue()", true, true);
                        line = StringFunctions.ReplaceWhole(line, iteratorName + "->first", replacement + ".getKey()", true, true);
                        line = StringFunctions.ReplaceWhole(line, iteratorName + "->second", replacement + ".getValue()", true, true);
                        line = StringFunctions.ReplaceWhole(line, iteratorName + "->", replacement, true, true);
                    }

                    // The parenthesised form goes first, so "(*it)" drops its parentheses as well
                    // instead of leaving "(current)".
                    line = StringFunctions.ReplaceWhole(line, "(*" + iteratorName + ")", replacement, true, true);
                    line = StringFunctions.ReplaceWhole(line, "*" + iteratorName, replacement, true, true);
                    string compact = StringHelper.RemoveWhitespace(line);
                    // Whole-statement increments such as "it++;", "++it;", "it+=1;" and "it=it+1;"
                    // are replaced by the marker text "ignore", because next() already advances.
                    if (compact == iteratorName + "++;" || compact == "++" + iteratorName + ";" || compact == iteratorName + "+=1;" || compact == iteratorName + "=" + iteratorName + "+1;")
                    {
                        line = "ignore";
                    }

                    // A line set to the marker gets no comment added back, so it stays exactly
                    // "ignore".
                    if (comment.Length > 0 && line != "ignore")
                    {
                        line = line + " " + CommentHandling.CommentPrefix + comment;
                    }

                    lines[i] = line;
                }
            }
        }
    }
}
