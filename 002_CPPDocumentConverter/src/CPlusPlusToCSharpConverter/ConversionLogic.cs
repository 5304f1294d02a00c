/*
 * Runs the second conversion pass over a prepared set of files: for each file it prepends matching
 * process-only code for its import lines, runs the preprocessor, normalization, type-name
 * replacement passes and type finding, adds namespace imports and writes the result to the output
 * tree. After the loop it writes the shared helper and define-constant files and the classes built
 * from filtered namespaces, then clears the cache. SetProgressReporters must be called before
 * PerformConversion, because the reporters are used without null checks. App.WantsToStop is polled
 * after each stage so a stop request ends the pass early, skipping the cleanup that follows the
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

namespace CPlusPlusToCSharpConverter
{
    /// <summary>
    /// One instance drives one second pass over the file list it is given; that list is cleared
    /// when the pass completes.
    /// </summary>
    public sealed class ConversionLogic
    {
        private IProgress<string> ProgressReportFile;
        private IProgress<string> ProgressReportExtra;
        private IProgress<int> ProgressReportFileNumber;
        private IProgress<int> ProgressReportFileCount;
        private readonly string SourceDirectory;
        private readonly string OutputDirectory;
        /// <summary>
        /// Maps each source file path to its text from the earlier pass; keys also select the
        /// output encoding in WriteCodeToFile.
        /// </summary>
        private readonly Dictionary<string, string> FinalFileList;
        private readonly Dictionary<string, Encoding> FileEncodings;
        /// <summary>
        /// Looked up by import name; the matching text is prepended to any file that imports that
        /// name.
        /// </summary>
        private readonly Dictionary<string, string> ProcessOnlyFiles;

        public ConversionLogic(string sourceDirectory, string outputDirectory, Dictionary<string, string> finalFileList, Dictionary<string, Encoding> fileEncodings, Dictionary<string, string> processOnlyFiles)
        {
            SourceDirectory = sourceDirectory;
            OutputDirectory = outputDirectory;
            FinalFileList = finalFileList;
            FileEncodings = fileEncodings;
            ProcessOnlyFiles = processOnlyFiles;
        }

        /// <summary>
        /// All four reporters are dereferenced in PerformConversion, so this must run first.
        /// </summary>
        public void SetProgressReporters(IProgress<string> progressFile, IProgress<string> progressExtra, IProgress<int> progressFileNum, IProgress<int> progressFileCount)
        {
            ProgressReportFile = progressFile;
            ProgressReportExtra = progressExtra;
            ProgressReportFileNumber = progressFileNum;
            ProgressReportFileCount = progressFileCount;
        }

        /// <summary>
        /// Reads the live list, so it drops to 0 after a completed PerformConversion clears it.
        /// </summary>
        public int TotalFileCount => FinalFileList.Count;

        public void PerformConversion()
        {
            // find included symbols
            CacheManager.FindIncludedSymbols();

            // Shared across all files so imports and class names already emitted are tracked for
            // the whole run.
            HashSet<string> externNamespacesAdded = new HashSet<string>();
            List<string> addedNamespaces = new List<string>();
            List<string> addedClassNames = new List<string>();

            ProgressReportFile.Report("Second pass");

            // Starts at -1 so the first increment gives index 0 and the reported file number is 1.
            int fileNum = -1;

            foreach (string filePath in FinalFileList.Keys)
            {
                fileNum++;

                ProgressReportExtra.Report(filePath);
                ProgressReportFileNumber.Report(fileNum + 1);

                // Reset per file so math helpers needed by one file do not carry over to the next.
                MathTracker.ResetNecessaryIMath();
                string fileName = Path.GetFileName(filePath);
                string s = FinalFileList[filePath];

                string importedCode = "";
                int importIndex = -1;
                // Searching from importIndex + 1 moves past each match, including those skipped by
                // continue.
                while ((importIndex = StringHelper.IndexOf(s, "import ", importIndex + 1)) > -1)
                {
                    // An "import " at index 0 starts the text and is accepted; elsewhere only
                    // whitespace may precede it on its line.
                    if (importIndex > 0)
                    {
                        int prevLineBreak = StringHelper.LastIndexOf(s, "\r\n", importIndex);
                        if (prevLineBreak == -1)
                        {
                            // With no earlier line break, any non-blank text before the match
                            // means the word sits mid-line and is skipped.
                            if (s.Substring(0, importIndex).Trim().Length > 0)
                                continue;
                        }
                        else
                        {
                            int prevLineBreakEnd = prevLineBreak + "\r\n".Length;
                            // Example: in "\r\n  import a.b;" the text between the break and the
                            // match is blank, so it counts as an import line.
                            if (s.Substring(prevLineBreakEnd, importIndex - prevLineBreakEnd).Trim().Length > 0)
                                continue;
                        }
                    }

                    int importNameStart = importIndex + "import ".Length;
                    int importNameEnd = s.IndexOf(';', importNameStart);

                    // An import with no terminating ';' ends the whole scan for this file, not
                    // just this match.
                    if (importNameEnd == -1)
                    {
                        break;
                    }

                    string importName = s.Substring(importNameStart, importNameEnd - importNameStart).Trim();
                    // Names containing '<' are skipped; others must pass the namespace test and
                    // have an entry in ProcessOnlyFiles before their text is collected.
                    if (StringHelper.Contains(importName, '<') == false && NamespaceHelper.IsCSharpNamespace(importName))
                    {
                        if (ProcessOnlyFiles.ContainsKey(importName))
                        {
                            importedCode += "\r\n" + ProcessOnlyFiles[importName];
                        }
                    }
                }
                // Collected text is wrapped between start and end marker comments and placed ahead
                // of the file's own text.
                if (importedCode.Length > 0)
                {
                    s = CommentSymbols.MarkerPrefix + "Dorbevo Process Only Start\r\n" + importedCode + "\r\n" +
                        CommentSymbols.MarkerPrefix + "Dorbevo Process Only End\r\n" + s;
                }

                List<string> lines = new List<string>(NewlineHelper.SplitLines(s));

                bool needsISplittableArray = false;
                NamespaceNeededTypes namespaceNeededTypes = new NamespaceNeededTypes();
                IncludedNamespaceTypeNameList namespaceTypeNameList = new IncludedNamespaceTypeNameList();
                // Also fills needsISplittableArray and the two namespace-type collections, which
                // the later replacement and FindTypes calls consume.
                s = Preprocessor.ProcessPreprocessorDirectives(lines, false, false, fileName, SourceDirectory, ref needsISplittableArray,
                    namespaceNeededTypes, namespaceTypeNameList);
                // Each stage is followed by a stop check; returning here skips the post-loop
                // output and cache clearing.
                if (App.WantsToStop)
                {
                    return;
                }
                s = Preprocessor.NormalizeText(s, fileName);
                if (App.WantsToStop)
                {
                    return;
                }
                NamespaceMapper.ProcessTypeNameReplacements(s, TypeNameReplacementCategory.TypesAndStaticMembers, false,
                    false, fileName);
                if (App.WantsToStop)
                {
                    return;
                }
                NamespaceMapper.ProcessTypeNameReplacements(s, TypeNameReplacementCategory.BaseClasses, false,
                    false, fileName);
                if (App.WantsToStop)
                {
                    return;
                }
                NamespaceMapper.ProcessTypeNameReplacements(s, TypeNameReplacementCategory.Members, false,
                    needsISplittableArray, fileName);
                if (App.WantsToStop)
                {
                    return;
                }
                NamespaceMapper.ProcessTypeNameReplacements(s, TypeNameReplacementCategory.BaseClassMembers, false,
                    false, fileName);
                if (App.WantsToStop)
                {
                    return;
                }
                NamespaceMapper.ProcessTypeNameReplacements(s, TypeNameReplacementCategory.FieldInitializers, false,
                    false, fileName);
                if (App.WantsToStop)
                {
                    return;
                }
                s = TypeConverter.FindTypes(s, false, false, false, needsISplittableArray, fileName,
                    externNamespacesAdded, namespaceNeededTypes, namespaceTypeNameList);
                if (App.WantsToStop)
                {
                    return;
                }
                // Without inline math, the converted implementations are appended to each file
                // here; with it, they go into one shared file after the loop.
                if (!Options.Default.InlineNecessaryMath)
                {
                    s = s + "\r\n\r\n" + ConversionGlobals.GetConvertedImplementations();
                    ConversionGlobals.SetConvertedImplementationsAdded();
                }
                // Leading line breaks left by earlier stages are trimmed after the imports are
                // added.
                s = TypeConverter.AddNamespaceImports(s, externNamespacesAdded, fileName, false).TrimStart('\n', '\r');
                // A file whose converted text is blank is not written.
                if (s.Trim().Length > 0)
                {
                    // Only Java output passes the namespace list along.
                    if (App.ConvertToJava)
                    {
                        WriteCodeToFile(s, SourceDirectory, filePath, OutputDirectory, FileEncodings, addedClassNames, addedNamespaces);
                    }
                    else
                    {
                        WriteCodeToFile(s, SourceDirectory, filePath, OutputDirectory, FileEncodings, addedClassNames);
                    }
                }

                if (App.WantsToStop)
                {
                    return;
                }
            }

            // Clearing here means TotalFileCount reads 0 after a completed pass.
            FinalFileList.Clear();

            // The shared globals file is written only when inline math is on and at least one
            // member was converted, with members in MemberOrder separated by a blank line.
            if (Options.Default.InlineNecessaryMath && ConversionGlobals.ConvertedMembers)
            {
                string globalsText = "";
                foreach (string key in ConversionGlobals.MemberOrder)
                {
                    string member = ConversionGlobals.GetConvertedMember(key, false);
                    member = TypeConverter.AddNamespaceImports(member, null, "ConversionGlobals", false).TrimStart('\n', '\r');
                    if (globalsText.Length > 0)
                    {
                        globalsText += "\r\n\r\n";
                    }
                    globalsText += member;
                }

                // The joined member text is wrapped with the globals file header before being
                // written.
                StringBuilder globalsContent = ConversionGlobals.GetCorrectedGlobalsFileHeader(globalsText);

                FileWriter.WriteCodeToFile(OutputDirectory + Path.DirectorySeparatorChar + "ConversionGlobals" + App.CodeFileExtension, globalsContent.ToString(),
                    new UTF8Encoding(FileWriter.WriteUtf8ByteOrderMark));
            }

            // A define-constants file is produced only when the preprocessor collected any
            // constants.
            string defineConstants = PreprocessorCondition.ConstantsForDefineFile;
            if (defineConstants.Length > 0)
            {
                string definePath = OutputDirectory + Path.DirectorySeparatorChar + "DefineConstants" + App.CodeFileExtension;
                defineConstants = TypeConverter.AddNamespaceImports(defineConstants, null, "DefineConstants", false).TrimStart('\n', '\r');
                FileWriter.WriteCodeToFile(definePath, defineConstants, new UTF8Encoding(FileWriter.WriteUtf8ByteOrderMark));
            }

            // Python output gets no classes generated for filtered namespaces.
            if (!App.ConvertToPython)
            {
                foreach (string filteredNamespace in FilteredNamespaceToClassName.Keys)
                {
                    int lastDotIndex = filteredNamespace.LastIndexOf('.');
                    string filteredClassName;
                    string namespaceName;
                    string remainingNamespace = "";
                    string baseIndent = "";
                    // Example: "A.B.C" becomes class C inside namespace A.B for C#, or after
                    // "package A.B;" for Java; for C# the class is indented one level and a
                    // closing brace for the namespace is added.
                    if (lastDotIndex > -1)
                    {
                        filteredClassName = filteredNamespace.Substring(lastDotIndex + 1);
                        namespaceName = filteredNamespace.Substring(0, lastDotIndex);
                        if (App.ConvertToJava)
                        {
                            remainingNamespace += "package " + namespaceName + ";";
                        }
                        else if (App.ConvertToCSharp)
                        {
                            remainingNamespace += "namespace " + namespaceName;
                            remainingNamespace += "\r\n{";
                            baseIndent = StringUtility.IndentString;
                        }
                        remainingNamespace += "\r\n";
                    }
                    else
                    {
                        // A name with no dot becomes a top-level class with no namespace wrapper.
                        filteredClassName = filteredNamespace;
                        namespaceName = "";
                    }

                    remainingNamespace += "\r\n" + baseIndent + "public class " + filteredClassName;
                    remainingNamespace += "\r\n" + baseIndent + "{";

                    // Pending replacements for this namespace are inserted between the class
                    // braces using the same indent.
                    FilteredNamespaceToClassName.FillInWaitingReplacements(ref remainingNamespace, filteredNamespace, baseIndent);

                    remainingNamespace += "\r\n" + baseIndent + "}";
                    if (namespaceName.Length > 0 && App.ConvertToCSharp)
                    {
                        remainingNamespace += "\r\n}";
                    }

                    // The path is built under the source directory so WriteCodeToFile maps it into
                    // the output tree like any converted file.
                    string filePath = SourceDirectory + Path.DirectorySeparatorChar + filteredNamespace + App.CodeFileExtension;
                    WriteCodeToFile(TypeConverter.AddNamespaceImports(remainingNamespace, externNamespacesAdded, "", false).TrimStart('\n', '\r'),
                        SourceDirectory, filePath, OutputDirectory, FileEncodings, addedClassNames);
                    if (App.WantsToStop)
                    {
                        return;
                    }
                }

                FilteredNamespaceToClassName.Clear();
            }

            // Reached only when no stop request ended the pass early.
            CacheManager.ClearCache(OutputDirectory);
        }

        /// <summary>
        /// Replaces the last extension with the code extension, so "out/Foo.h" becomes
        /// "out/Foo.cs"; if that path was already written, the extension is appended instead,
        /// giving "out/Foo.h.cs"; a path without a dot is left unchanged.
        /// </summary>
        private static void FixClassNames(ref string filePath, List<string> addedClassNames)
        {
            int lastDotIndex = filePath.LastIndexOf('.');
            if (lastDotIndex > -1)
            {
                string testPath = filePath.Substring(0, lastDotIndex) + App.CodeFileExtension;
                if (addedClassNames.Contains(testPath))
                {
                    filePath += App.CodeFileExtension;
                }
                else
                {
                    filePath = testPath;
                }
            }
        }

        /// <summary>
        /// Converts the input path to its output location, resolves name clashes against earlier
        /// writes, records the final path and writes the contents.
        /// </summary>
        private static void WriteCodeToFile(string contents, string inputDirectory, string filePath, string outputDirectory, Dictionary<string, Encoding> fileEncodings, List<string> addedClassNames, List<string> addedNamespaces = null)
        {
            Encoding encoding;
            // The encoding is looked up by the original input path; files with no recorded
            // encoding are written as UTF-8.
            if (fileEncodings.ContainsKey(filePath))
            {
                encoding = fileEncodings[filePath];
            }
            else
            {
                encoding = Encoding.UTF8;
            }

            string newFilePath = NewlineHelper.ConvertFilePath(filePath, inputDirectory, outputDirectory, false, true, true);
            // The clash check must run before the Add below, or a path would collide with itself.
            FixClassNames(ref newFilePath, addedClassNames);
            addedClassNames.Add(newFilePath);

            FileWriter.WriteCodeToFile(newFilePath, contents, encoding);
        }
    }
}
