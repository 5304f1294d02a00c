/*
 * Keeps a registry of C++ helper snippets keyed by HelperClassKey, each with a class name, output
 * file name and optional fixed text, and tracks which helpers the current conversion has asked
 * for. Conversion code flags entries through AddToConversion. Output then either appends every
 * flagged helper to the converted code (AppendHelperClassTextsToCode) or writes each one to its
 * own file (WriteCppHelperClassFiles). For the string, string builder and file system helpers, the
 * text is chosen at output time from Options.Current.StringType. Appending clears each flag as it
 * goes; writing files leaves the flags set, so ClearListOfAddedHelperClasses must be called before
 * the next conversion.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static class HelperClasses
{
    /// <summary>
    /// Shared state for every method here: one HelperClassData per key. The per-conversion flags
    /// live on these value objects, not in the dictionary itself.
    /// </summary>
    private static readonly Dictionary<HelperClassKey, HelperClassData> helperClasses;

    static HelperClasses()
    {
        helperClasses = new Dictionary<HelperClassKey, HelperClassData>();
        CreateHelperClassesDictionary();
    }

    /// <summary>
    /// Clear comes first because Dictionary.Add throws on a duplicate key, so a second call without
    /// it would fail. A rebuild also drops all flags and any file name set through SetCppFileName.
    /// It creates new HelperClassData objects, whose constructor reads
    /// ConversionMode.GenerateSourceFiles, so prefixes and .cpp names follow the mode in effect at
    /// rebuild time.
    /// </summary>
    public static void CreateHelperClassesDictionary()
    {
        helperClasses.Clear();

        helperClasses.Add(HelperClassKey.BankersRounding, new HelperClassData(HelperClassesJavaToCPlus.BankersRoundingHelperClassName, HelperClassesJavaToCPlus.BankersRoundingHelperClassFileName, HelperClassesJavaToCPlus.BankersRoundingHelperClassText));
        helperClasses.Add(HelperClassKey.VectorHelper, new HelperClassData(HelperClassesJavaToCPlus.VectorHelperClassName, HelperClassesJavaToCPlus.VectorHelperClassFileName, HelperClassesJavaToCPlus.VectorHelperClassText));
        // Entries registered with empty text get their text from a key-specific branch in the two
        // output methods, not from this stored field.
        helperClasses.Add(HelperClassKey.StringHelper, new HelperClassData(HelperClassesJavaToCPlus.StringHelperClassName, HelperClassesJavaToCPlus.StringHelperClassFileName, ""));
        helperClasses.Add(HelperClassKey.StringBuilderHelper, new HelperClassData(HelperClassesJavaToCPlus.StringBuilderHelperClassName, HelperClassesJavaToCPlus.StringBuilderHelperClassFileName, ""));
        helperClasses.Add(HelperClassKey.FileSystem, new HelperClassData(HelperClassesJavaToCPlus.FileSystemHelperClassName, HelperClassesJavaToCPlus.FileSystemHelperClassFileName, ""));
        // An empty class name makes AddToConversion skip IdentifierDictionary registration.
        // MainFunction below also has an empty file name.
        helperClasses.Add(HelperClassKey.ExceptionHelper, new HelperClassData("", HelperClassesJavaToCPlus.ExceptionHelperFileName, ""));
        helperClasses.Add(HelperClassKey.MainFunction, new HelperClassData("", "", ""));
        helperClasses.Add(HelperClassKey.CloseableInterface, new HelperClassData(HelperClassesJavaToCPlus.CloseableInterfaceClassName, HelperClassesJavaToCPlus.CloseableInterfaceFileName, HelperClassesJavaToCPlus.CloseableInterfaceClassText));
        helperClasses.Add(HelperClassKey.AbstractStringBuilderHelper, new HelperClassData(AbstractStringBuilderHelperClass.AbstractStringBuilderHelperClassName, AbstractStringBuilderHelperClass.AbstractStringBuilderHelperClassFileName, ""));
        helperClasses.Add(HelperClassKey.JavaUtilOptionalHelper, new HelperClassData(JavaUtilOptionalHelperClass.JavaUtilOptionalHelperClassName, JavaUtilOptionalHelperClass.JavaUtilOptionalHelperClassFileName, ""));
    }


    /// <summary>
    /// A key that is not registered is ignored without error, and so is the same case in
    /// AddToConversion.
    /// </summary>
    internal static void SetCppFileName(HelperClassKey key, string fileName)
    {
        if (helperClasses.ContainsKey(key))
        {
            helperClasses[key].SetCppFileName(fileName);
        }
    }

    internal static void AddToConversion(HelperClassKey key)
    {
        if (helperClasses.ContainsKey(key))
        {
            helperClasses[key].AddToConversion();
        }
    }

    /// <summary>
    /// Returns false for an unregistered key rather than throwing, and IsFileCopyEligible does the
    /// same.
    /// </summary>
    internal static bool IsAddedToConversion(HelperClassKey key)
    {
        return (helperClasses.ContainsKey(key) && helperClasses[key].addedToConversion);
    }

    internal static bool IsFileCopyEligible(HelperClassKey key)
    {
        return (helperClasses.ContainsKey(key) && helperClasses[key].copyFileEligible);
    }

    /// <summary>
    /// Enumerating Keys while changing the values is valid here because only fields on the
    /// HelperClassData objects change; the dictionary itself is not modified.
    /// </summary>
    internal static void ClearListOfAddedHelperClasses()
    {
        foreach (HelperClassKey key in helperClasses.Keys)
        {
            helperClasses[key].RemoveFromConversion();
        }
    }

    /// <summary>
    /// Clears only copy eligibility, so helpers still flagged with addedToConversion are still
    /// emitted by the output methods.
    /// </summary>
    internal static void ClearListsOfCopyFileEligible()
    {
        foreach (HelperClassKey key in helperClasses.Keys)
        {
            helperClasses[key].TurnOffFileCopyEligible();
        }
    }

    /// <summary>
    /// For each flagged entry, in the dictionary's enumeration order, builds a caption line with
    /// the added-code marker, two newlines and the helper text, then appends the result to cppCode.
    /// </summary>
    internal static void AppendHelperClassTextsToCode(ref string cppCode)
    {
        foreach (HelperClassKey key in helperClasses.Keys)
        {
            if (helperClasses[key].addedToConversion)
            {
                string helperClassText;
                // The main function gets its own caption; every other key is labelled as a helper
                // class.
                if (key == HelperClassKey.MainFunction)
                {
                    helperClassText = Environment.NewLine + Environment.NewLine + CommentMarkers.AddedCodeMarker + "Main function added by " + App.ProductName + ":";
                }
                else
                {
                    helperClassText = Environment.NewLine + Environment.NewLine + CommentMarkers.AddedCodeMarker + "Helper class added by " + App.ProductName + ":";
                }
                if (key == HelperClassKey.ExceptionHelper)
                {
                    helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + ExceptionUtilities.ExceptionHelperClassText;
                }
                else if (key == HelperClassKey.StringHelper)
                {
                    // If StringType matches none of the four branches, only the caption is
                    // appended for this helper.
                    if (Options.Current.StringType == StringType.StdWString)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperClassesJavaToCPlus.StringHelperClassText;
                    }
                    else if (Options.Current.StringType == StringType.CString)
                    {
                        // The narrow-string variant is derived from the wide text by
                        // ConvertWstringToString. The U32 variant below is likewise derived from
                        // the U16 text by ConvertU16ToU32String.
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperTextUtility.ConvertWstringToString(HelperClassesJavaToCPlus.StringHelperClassText);
                    }
                    else if (Options.Current.StringType == StringType.StdU16String)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperClassesJavaToCPlus.StringHelperClassTextForU16StringOption;
                    }
                    else if (Options.Current.StringType == StringType.StdU32String)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperTextUtility.ConvertU16ToU32String(HelperClassesJavaToCPlus.StringHelperClassTextForU16StringOption);
                    }
                }
                else if (key == HelperClassKey.StringBuilderHelper)
                {
                    if (Options.Current.StringType == StringType.StdWString)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperClassesJavaToCPlus.StringBuilderHelperClassText;
                    }
                    else if (Options.Current.StringType == StringType.CString)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperTextUtility.ConvertWstringToString(HelperClassesJavaToCPlus.StringBuilderHelperClassText);
                    }
                    else if (Options.Current.StringType == StringType.StdU16String)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperClassesJavaToCPlus.StringBuilderHelperClassTextForU16Option;
                    }
                    else if (Options.Current.StringType == StringType.StdU32String)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperTextUtility.ConvertU16ToU32String(HelperClassesJavaToCPlus.StringBuilderHelperClassTextForU16Option);
                    }
                }
                else if (key == HelperClassKey.FileSystem)
                {
                    if (Options.Current.StringType == StringType.StdWString)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperClassesJavaToCPlus.FileSystemHelperClassText;
                    }
                    else if (Options.Current.StringType == StringType.CString)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperTextUtility.ConvertWstringToString(HelperClassesJavaToCPlus.FileSystemHelperClassText);
                    }
                    else if (Options.Current.StringType == StringType.StdU16String)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperClassesJavaToCPlus.FileSystemHelperClassTextForU16StringOption;
                    }
                    else if (Options.Current.StringType == StringType.StdU32String)
                    {
                        helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperTextUtility.ConvertU16ToU32String(HelperClassesJavaToCPlus.FileSystemHelperClassTextForU16StringOption);
                    }
                }
                else if (key == HelperClassKey.CloseableInterface)
                {
                    helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperClassesJavaToCPlus.CloseableInterfaceClassText;
                }
                else if (key == HelperClassKey.MainFunction)
                {
                    helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + HelperTextUtility.MainFunctionText;
                }
                else if (key == HelperClassKey.AbstractStringBuilderHelper)
                {
                    helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + AbstractStringBuilderHelperClass.AbstractStringBuilderHelperClassText;
                }
                else if (key == HelperClassKey.JavaUtilOptionalHelper)
                {
                    helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + JavaUtilOptionalHelperClass.JavaUtilOptionalHelperClassText;
                }
                else
                {
                    // Of the registered keys, only BankersRounding and VectorHelper reach this
                    // fallback, since every other key has its own branch above.
                    helperClassText = helperClassText + Environment.NewLine + Environment.NewLine + helperClasses[key].helperClassText;
                }
                if (ConversionMode.GenerateSourceFiles)
                {
                    // In source-file mode the prefix computed in the HelperClassData constructor
                    // is applied to the text.
                    helperClassText = HelperTextUtility.ApplyFilePrefix(helperClassText, helperClasses[key].prefix);
                }
                cppCode = cppCode + helperClassText;
                // Unflagging right after appending means a second call in the same conversion does
                // not append the helper again, and AddedHelperClasses becomes false. It also
                // clears copy eligibility.
                helperClasses[key].RemoveFromConversion();
            }
        }
    }

    /// <summary>
    /// Writes one file per flagged helper into targetDirectory, choosing text the same way as
    /// AppendHelperClassTextsToCode but without the caption. The flags are not reset here.
    /// </summary>
    internal static void WriteCppHelperClassFiles(string targetDirectory)
    {
        // Trailing separators are stripped so that exactly one separator joins the directory and
        // file name. For example, "out\" plus "StringHelper.h" gives "out" +
        // DirectorySeparatorChar + "StringHelper.h". TrimEnd removes a whole run of backslashes,
        // or of slashes.
        if (targetDirectory.EndsWith(@"\"))
        {
            targetDirectory = targetDirectory.TrimEnd('\\');
        }
        else if (targetDirectory.EndsWith("/"))
        {
            targetDirectory = targetDirectory.TrimEnd('/');
        }

        foreach (HelperClassKey key in helperClasses.Keys)
        {
            if (helperClasses[key].addedToConversion)
            {
                // cppFileName may be the registered name, the .cpp form set in source-file mode,
                // or a value from SetCppFileName.
                string cppPath = targetDirectory + System.IO.Path.DirectorySeparatorChar + helperClasses[key].cppFileName;
                string helperClassText = "";
                if (key == HelperClassKey.ExceptionHelper)
                {
                    helperClassText = ExceptionUtilities.ExceptionHelperClassText + Environment.NewLine;
                }
                else if (key == HelperClassKey.StringHelper)
                {
                    if (Options.Current.StringType == StringType.StdWString)
                    {
                        helperClassText = HelperClassesJavaToCPlus.StringHelperClassText + Environment.NewLine;
                    }
                    else if (Options.Current.StringType == StringType.CString)
                    {
                        helperClassText = HelperTextUtility.ConvertWstringToString(HelperClassesJavaToCPlus.StringHelperClassText) + Environment.NewLine;
                    }
                    else if (Options.Current.StringType == StringType.StdU16String)
                    {
                        helperClassText = HelperClassesJavaToCPlus.StringHelperClassTextForU16StringOption + Environment.NewLine;
                    }
                    else if (Options.Current.StringType == StringType.StdU32String)
                    {
                        helperClassText = HelperTextUtility.ConvertU16ToU32String(HelperClassesJavaToCPlus.StringHelperClassTextForU16StringOption) + Environment.NewLine;
                    }
                }
                else if (key == HelperClassKey.StringBuilderHelper)
                {
                    if (Options.Current.StringType == StringType.StdWString)
                    {
                        helperClassText = HelperClassesJavaToCPlus.StringBuilderHelperClassText + Environment.NewLine;
                    }
                    else if (Options.Current.StringType == StringType.CString)
                    {
                        helperClassText = HelperTextUtility.ConvertWstringToString(HelperClassesJavaToCPlus.StringBuilderHelperClassText) + Environment.NewLine;
                    }
                    else if (Options.Current.StringType == StringType.StdU16String)
                    {
                        helperClassText = HelperClassesJavaToCPlus.StringBuilderHelperClassTextForU16Option + Environment.NewLine;
                    }
                    else if (Options.Current.StringType == StringType.StdU32String)
                    {
                        helperClassText = HelperTextUtility.ConvertU16ToU32String(HelperClassesJavaToCPlus.StringBuilderHelperClassTextForU16Option) + Environment.NewLine;
                    }
                }
                else if (key == HelperClassKey.FileSystem)
                {
                    if (Options.Current.StringType == StringType.StdWString)
                    {
                        helperClassText = HelperClassesJavaToCPlus.FileSystemHelperClassText + Environment.NewLine;
                    }
                    else if (Options.Current.StringType == StringType.CString)
                    {
                        helperClassText = HelperTextUtility.ConvertWstringToString(HelperClassesJavaToCPlus.FileSystemHelperClassText) + Environment.NewLine;
                    }
                    else if (Options.Current.StringType == StringType.StdU16String)
                    {
                        helperClassText = HelperClassesJavaToCPlus.FileSystemHelperClassTextForU16StringOption + Environment.NewLine;
                    }
                    else if (Options.Current.StringType == StringType.StdU32String)
                    {
                        helperClassText = HelperTextUtility.ConvertU16ToU32String(HelperClassesJavaToCPlus.FileSystemHelperClassTextForU16StringOption) + Environment.NewLine;
                    }
                }
                else if (key == HelperClassKey.CloseableInterface)
                {
                    helperClassText = HelperClassesJavaToCPlus.CloseableInterfaceClassText + Environment.NewLine;
                }
                else if (key == HelperClassKey.MainFunction)
                {
                    helperClassText = HelperTextUtility.MainFunctionText + Environment.NewLine;
                }
                else if (key == HelperClassKey.AbstractStringBuilderHelper)
                {
                    helperClassText = AbstractStringBuilderHelperClass.AbstractStringBuilderHelperClassText + Environment.NewLine;
                }
                else if (key == HelperClassKey.JavaUtilOptionalHelper)
                {
                    helperClassText = JavaUtilOptionalHelperClass.JavaUtilOptionalHelperClassText + Environment.NewLine;
                }
                else
                {
                    helperClassText = helperClasses[key].helperClassText + Environment.NewLine;
                }
                if (!ConversionMode.GenerateSourceFiles)
                {
                    if (Options.Current.UsePragmaOnce)
                    {
                        helperClassText = "#pragma once" + Environment.NewLine + Environment.NewLine + helperClassText;
                    }
                    else
                    {
                        helperClassText = HeaderUtility.AddIncludeGuards(helperClassText, helperClasses[key].cppFileName);
                    }
                }
                if (ConversionMode.GenerateSourceFiles)
                {
                    helperClassText = HelperTextUtility.ApplyFilePrefix(helperClassText, helperClasses[key].prefix);
                }
                // Guarantees the file ends with a newline.
                if (StringUtility.EndsWith(helperClassText, Environment.NewLine) == false)
                {
                    helperClassText += Environment.NewLine;
                }

                // The UTF8Encoding constructor flag decides whether a byte-order mark is written;
                // it is taken from FileUtility.EmitUtf8Identifier.
                FileUtility.WriteAllText(cppPath, helperClassText, new UTF8Encoding(FileUtility.EmitUtf8Identifier));
            }
        }
    }

    /// <summary>
    /// True while any entry is flagged. It turns false after AppendHelperClassTextsToCode or
    /// ClearListOfAddedHelperClasses, but not after WriteCppHelperClassFiles.
    /// </summary>
    internal static bool AddedHelperClasses
    {
        get
        {
            foreach (HelperClassKey key in helperClasses.Keys)
            {
                if (helperClasses[key].addedToConversion)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// State for one helper. Name, prefix and text are fixed at construction; the file name and the
    /// two flags change during conversion.
    /// </summary>
    private class HelperClassData
    {
        private readonly string helperClassName;
        /// <summary>
        /// Assigned only in source-file mode and left null otherwise.
        /// </summary>
        public readonly string prefix;
        public readonly string helperClassText;

        public bool copyFileEligible { get; private set; }
        public string cppFileName { get; private set; }
        public bool addedToConversion { get; private set; }

        /// <summary>
        /// In source-file mode, string.Replace turns every ".h" in the name into ".cpp", so
        /// "StringHelper.h" becomes "StringHelper.cpp". The prefix is computed from the name before
        /// that replacement.
        /// </summary>
        public HelperClassData(string name, string cppFileName, string helperClassText)
        {
            this.helperClassName = name;
            this.cppFileName = cppFileName;
            this.helperClassText = helperClassText;
            if (ConversionMode.GenerateSourceFiles)
            {
                this.prefix = FileUtility.GetFilePrefix(this.cppFileName);
                this.cppFileName = this.cppFileName.Replace(".h", ".cpp");
            }
        }

        /// <summary>
        /// Sets both flags together, so a helper that has been added is also eligible for file copy
        /// until TurnOffFileCopyEligible or RemoveFromConversion runs. The name is registered as an
        /// identifier only when helpers go in a namespace and the name is non-empty.
        /// </summary>
        public void AddToConversion()
        {
            addedToConversion = true;
            copyFileEligible = true;
            if (App.HelperClassesInNamespace && helperClassName.Length > 0)
            {
                IdentifierDictionary.EnterHelperClassName(helperClassName);
            }
        }

        public void RemoveFromConversion()
        {
            addedToConversion = false;
            copyFileEligible = false;
        }

        /// <summary>
        /// Leaves addedToConversion unchanged.
        /// </summary>
        public void TurnOffFileCopyEligible()
        {
            copyFileEligible = false;
        }

        public void SetCppFileName(string cppFileName)
        {
            this.cppFileName = cppFileName;
        }
    }
}
