/*
 * Reads MSBuild project files as plain text, with string searches rather than an XML parser, and
 * records what kind of project they describe and which files they bring in.
 * AddProjItemsFilesFromProjFile reads the project and returns a copy with locally resolvable
 * Import files spliced in. It then calls AddOtherProjectReferences to set the shared flags (SDK
 * style, SDK name, .NET Core versus Framework, WPF, Windows Forms, UWP). Unless the text is the
 * older VisualStudioProject format, it also calls AddProjFileItems, which walks every Include
 * attribute, expands wildcards and shared .projitems files, and sorts existing files into
 * caller-supplied lists, each paired with an output folder relative to the base folder.
 * FillWithRefereceList reads those flags and the SDK name to fill the assembly-name set, so it
 * belongs after a project has been scanned. Reset clears the flags between projects but leaves the
 * assembly set, which only ClearSharedAssemblies empties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CSharpToCPlusPlus
{
    /// <summary>
    /// Holds the per-project detection state that the scanning methods write and the properties
    /// expose; the same instance is reused across projects by calling Reset and
    /// ClearSharedAssemblies between them.
    /// </summary>
    public abstract class OutputInfo
    {
        /// <summary>
        /// Reports the UsesPresentationCore field, which AddOtherProjectReferences sets when WPF
        /// assembly names, a fixed identifier string, or a UseWPF element appear in the project
        /// text.
        /// </summary>
        public bool UsesWPF
        {
            get
            {
                return UsesPresentationCore;
            }
        }
        /// <summary>
        /// True only when Windows Forms markers were found and WPF markers were not, because the
        /// detection forces this flag to false whenever UsesPresentationCore is set.
        /// </summary>
        public bool UsesWindowsForms
        {
            get
            {
                return usesWindowsForms;
            }
        }
        /// <summary>
        /// Set only when neither WPF nor Windows Forms was detected and a UAP target marker was
        /// found.
        /// </summary>
        public bool UsesUWP
        {
            get
            {
                return usesUWP;
            }
        }
        /// <summary>
        /// Backed by convertProjectType, which becomes true when the project text contains a
        /// "&lt;Project Sdk" attribute or an "&lt;Sdk Name" element.
        /// </summary>
        public bool IsSdkProject
        {
            get
            {
                return convertProjectType;
            }
        }
        /// <summary>
        /// True when an SDK name was found and the text mentions netcoreapp, or when a
        /// TargetFramework value begins with net followed by a version containing a dot.
        /// </summary>
        public bool ProjectIsUsingNETCore
        {
            get
            {
                return projectIsUsingNETCore;
            }
        }
        /// <summary>
        /// Defined as the plain negation of the Core flag, so older non-SDK projects, and SDK
        /// projects whose target framework is not recognised as Core, both count as .NET Framework
        /// here.
        /// </summary>
        public bool ProjectIsUsingDotNETFramework
        {
            get
            {
                return !ProjectIsUsingNETCore;
            }
        }
        /// <summary>
        /// Reads and writes projectSdkSetting, which is a separate field from projectSdk; the scan
        /// fills only projectSdk, so this value changes only through this setter or Reset.
        /// </summary>
        public string ProjectSdk
        {
            get
            {
                return projectSdkSetting;
            }
            set
            {
                projectSdkSetting = value;
            }
        }
        /// <summary>
        /// Returns every detection flag and both SDK strings to their defaults before the next
        /// project is scanned; the assembly-name set is left untouched and must be cleared
        /// separately.
        /// </summary>
        public void Reset()
        {
            OutputType.Reset();
            convertProjectTypeToWindowsApp = false;
            convertProjectType = false;
            projectIsUsingNETCore = false;
            projectSdk = "";
            UsesPresentationCore = false;
            usesWindowsForms = false;
            usesUWP = false;
            projectSdkSetting = "";
        }
        /// <summary>
        /// Empties the set that FillWithRefereceList and AddSharedAssembly add to;
        /// FillWithRefereceList resolves more Core assemblies only when the set holds just
        /// System.Private.CoreLib, so clearing it first allows a fresh resolution.
        /// </summary>
        public void ClearSharedAssemblies()
        {
            assemblyNames.Clear();
        }
        /// <summary>
        /// Adds a name once; a name already present is ignored.
        /// </summary>
        public void AddSharedAssembly(string sharedAssembly)
        {
            if (!assemblyNames.Contains(sharedAssembly))
                assemblyNames.Add(sharedAssembly);
        }
        /// <summary>
        /// Takes the first ReferencePath element in the project, splits its value on semicolons,
        /// and appends each entry that names an existing directory and is not already in
        /// referencePaths. For example, the value "C:\libs\; D:\x/" yields "C:\libs" and "D:\x" if
        /// both exist. Any exception while reading or parsing is swallowed, which leaves the list
        /// with whatever was added before the failure.
        /// </summary>
        public void AddReferencePathsFromProjFile(string projFile, List<string> referencePaths)
        {
            try
            {
                string contents;
                VerySimpleFileEncryptor.ReadFile(projFile, out contents);
                // Only the first ReferencePath element is examined; any later ones are ignored.
                int index = contents.IndexOf("<ReferencePath>");
                if (index > -1)
                {
                    int index2 = contents.IndexOf("</ReferencePath>", index);
                    if (index2 > -1)
                    {
                        int start = index + "<ReferencePath>".Length;
                        string referencePath = contents.Substring(start, index2 - start).Trim();
                        if (referencePath.Length > 0)
                        {
                            // Empty pieces between consecutive semicolons are dropped here, and a
                            // piece made only of spaces becomes an empty string after trimming,
                            // which fails the directory check.
                            string[] parts = referencePath.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string part in parts)
                            {
                                // Trailing separators are stripped so that "C:\libs\" and
                                // "C:\libs" compare equal in the duplicate check below.
                                string path = part.Trim().TrimEnd('\\').TrimEnd('/');
                                if (System.IO.Directory.Exists(path))
                                {
                                    if (!referencePaths.Contains(path))
                                        referencePaths.Add(path);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // do nothing
            }
        }
        /// <summary>
        /// Returns the double-quoted value that follows xmlElement at startIndex, or "" when no
        /// quoted value is found. The '=' must appear within the two characters right after the
        /// element name and be followed immediately by a quote. A value wrapped in
        /// $([MSBuild]::Escape('...')) yields the text between its first pair of single quotes as
        /// written. Any other value is passed through UnencodeEncodedEntities. For example, for
        /// `Project="a%3bb.props"` with xmlElement "&lt;Import Project", the search lands on the
        /// '=' and the method returns "a;b.props".
        /// </summary>
        public string GetAtt(string contents, string xmlElement, int startIndex)
        {
            int equalIndex = contents.IndexOf('=', startIndex + xmlElement.Length, 2);
            if (equalIndex > -1 && equalIndex + 1 < contents.Length && contents[equalIndex + 1] == '"')
            {
                // Because the previous check already requires a quote at equalIndex + 1, this
                // index always lands on that opening quote.
                int quoteIndex = contents.IndexOf('"', equalIndex + 1);
                int quoteIndex2 = contents.IndexOf('"', quoteIndex + 1);
                if (quoteIndex2 > -1)
                {
                    string att = contents.Substring(quoteIndex + 1, quoteIndex2 - quoteIndex - 1).Trim();
                    // An Escape wrapper with no closing single quote falls through to the final
                    // return of "".
                    if (att.StartsWith("$([MSBuild]::Escape('"))
                    {
                        int quoteIndex3 = att.IndexOf('\'');
                        int quoteIndex4 = att.IndexOf('\'', quoteIndex3 + 1);
                        if (quoteIndex4 > -1)
                        {
                            string att2 = att.Substring(quoteIndex3 + 1, quoteIndex4 - quoteIndex3 - 1);
                            return att2;
                        }
                    }
                    else
                        return UnencodeEncodedEntities(att);
                }
            }
            return "";
        }
        /// <summary>
        /// Returns the trimmed text between an opening tag and the matching closing tag, which is
        /// built by turning "&lt;" into "&lt;/". xmlElement should therefore be the whole opening
        /// tag: with "&lt;OutputType&gt;" at startIndex in
        /// "&lt;OutputType&gt;WinExe&lt;/OutputType&gt;", the result is "WinExe". If no closing tag
        /// follows, the result is "".
        /// </summary>
        public string GetAttVal(string contents, string xmlElement, int startIndex)
        {
            int startIndex2 = startIndex + xmlElement.Length;
            int endIndex = contents.IndexOf(xmlElement.Replace("<", "</"), startIndex2);
            if (endIndex > -1)
            {
                return contents.Substring(startIndex2, endIndex - startIndex2).Trim();
            }
            return "";
        }
        /// <summary>
        /// Turns MSBuild percent escapes back into characters by plain, case-sensitive string
        /// replacement, so only the exact spellings listed here are decoded. Because "%25" is
        /// replaced after "%24", the input "%2524" becomes "%24" rather than "$".
        /// </summary>
        public string UnencodeEncodedEntities(string value)
        {
            // see https://docs.microsoft.com/en-us/visualstudio/msbuild/special-characters-and-reserved-characters-in-msbuild?view=net-5.0
            return value.Replace("%27", "'").Replace("%28", "(").Replace("%29", ")").Replace("%3b", ";").Replace("%40", "@").Replace("%24", "$").Replace("%25", "%").Replace("%3F", "?").Replace("%2A", "*");
        }
        /// <summary>
        /// Assembly simple names (file names without ".dll") collected for the project; the set is
        /// exposed directly through AssemblyNames, so callers can also add or remove entries.
        /// </summary>
        readonly HashSet<string> assemblyNames = new HashSet<string>();
        public HashSet<string> AssemblyNames
        {
            get
            {
                return assemblyNames;
            }
        }
        /// <summary>
        /// Plain flag that Reset clears; nothing else in this class reads or writes it.
        /// </summary>
        public bool ConvertProjectTypeToWindowsApp
        {
            get
            {
                return convertProjectTypeToWindowsApp;
            }
            set
            {
                convertProjectTypeToWindowsApp = value;
            }
        }
        /// <summary>
        /// Builds an output file path rather than a namespace. The file part is what
        /// Strings.GetTextAfter returns for resxPath and App.designerFilenameString, adjusted for
        /// WPF application file naming. It is joined to baseNamespace and the optional
        /// projectRelativeFolder with the platform separator. For example, on Windows, "Out",
        /// "Views" and "Main.cs" give "Out\Views\Main.cs". When createFolderIfNeeded is set, the
        /// folder is created first; Directory.CreateDirectory also creates any missing parent
        /// folders.
        /// </summary>
        public string GetResxNamespace(string resxPath, string baseNamespace, string projectRelativeFolder, bool createFolderIfNeeded)
        {
            string outputFile = CSharpToCPlusPlus.Strings.GetTextAfter(resxPath, App.designerFilenameString, App.designerFilenameStringLength, true, false, false);
            if (UsesPresentationCore)
            {
                // For a C# target, an Application.xaml.cs name is renamed to App.xaml.cs; for a VB
                // target, App.xaml.vb becomes Application.xaml.vb. Both comparisons ignore case.
                if (App.cSharpProject)
                {
                    if (string.Equals(outputFile, "Application.xaml.cs", StringComparison.OrdinalIgnoreCase))
                    {
                        outputFile = "App.xaml.cs";
                    }
                }
                else if (App.vbProject && string.Equals(outputFile, "App.xaml.vb", StringComparison.OrdinalIgnoreCase))
                {
                    outputFile = "Application.xaml.vb";
                }
            }
            // A null or empty folder puts the file directly under baseNamespace, and no directory
            // is created in that case.
            if (projectRelativeFolder == null || projectRelativeFolder.Length == 0)
            {
                return baseNamespace + System.IO.Path.DirectorySeparatorChar + outputFile;
            }
            else
            {
                string folder = baseNamespace + System.IO.Path.DirectorySeparatorChar + projectRelativeFolder;
                if (createFolderIfNeeded)
                {
                    if (!Directory.Exists(folder))
                        Directory.CreateDirectory(folder);
                }
                return folder + System.IO.Path.DirectorySeparatorChar + outputFile;
            }
        }
        /// <summary>
        /// Convenience overload that returns only the files whose names end with the designer file
        /// name string. The other lists, including their output folders, and the project text and
        /// encoding, are built and then discarded.
        /// </summary>
        public void AddProjItemsFilesFromProjFile(string baseFolder, string projFile, out List<string> projItemsFiles, out bool projIsVisualStudioProject)
        {
            projItemsFiles = new List<string>();
            List<string> ignoreProjItemsFiles = new List<string>();
            List<string> resxFiles = new List<string>();
            List<string> resxOutputFiles = new List<string>();
            List<string> miscFiles = new List<string>();
            List<string> miscOutputFiles = new List<string>();
            string contents, newContents;
            Encoding encoding;
            AddProjItemsFilesFromProjFile(baseFolder, projFile, out contents, out newContents, out encoding, projItemsFiles, ignoreProjItemsFiles, resxFiles, resxOutputFiles, miscFiles, miscOutputFiles, out projIsVisualStudioProject);
        }
        /// <summary>
        /// Reads the project with its encoding and returns two texts. newContents has each
        /// resolvable Import spliced in. contents is the original text as AddProjFileItems leaves
        /// it and is what the detection and item scan use. When the text is in the older
        /// VisualStudioProject format, the method returns right after detection and the item lists
        /// stay as the caller passed them.
        /// </summary>
        public void AddProjItemsFilesFromProjFile(string baseFolder, string projFile, out string contents, out string newContents, out Encoding encoding, List<string> projItemsFiles, List<string> projItemsOutputFiles, List<string> xamlFiles, List<string> xamlOutputFiles, List<string> miscFiles, List<string> miscOutputFiles, out bool projIsVisualStudioProject)
        {
            VerySimpleFileEncryptor.ReadFile(projFile, out contents, out encoding);
            newContents = contents;
            int importIndex = -1;
            // Each pass searches again from one character past the last import position. After a
            // splice, that position holds the start of the imported text, so Import elements
            // inside an imported file are found and spliced as well.
            while ((importIndex = newContents.IndexOf("<Import Project=", importIndex + 1)) > -1)
            {
                // Checked before each Import so a cancel request stops the splicing loop; the
                // detection and item scan still run on the text already read.
                if (App.conversionSingleCancel)
                    break;
                string importFileString = GetAtt(newContents, "<Import Project", importIndex);
                // Paths containing '$' depend on MSBuild property expansion, which this text scan
                // does not perform, so those Import elements stay in place.
                if (importFileString.IndexOf('$') == -1)
                {
                    int importFileEndIndex;
                    int importFileEndIndex1 = newContents.IndexOf('\n', importIndex);
                    int importFileEndIndex2 = newContents.IndexOf("/>", importIndex);
                    // A "/>" before the end of the current line marks a self-closing tag.
                    // Otherwise, including when no newline follows, the end is taken from the next
                    // "</Import>".
                    if (importFileEndIndex2 > -1 && importFileEndIndex2 < importFileEndIndex1)
                    {
                        importFileEndIndex = importFileEndIndex2;
                    }
                    else
                    {
                        importFileEndIndex = newContents.IndexOf("</Import>", importIndex);
                    }
                    if (importFileEndIndex > -1)
                    {
                        // The import path is combined with baseFolder, and the import is spliced
                        // only when that file exists.
                        string subProjFile = VerySimpleFileEncryptor.PathCombine(baseFolder, importFileString);
                        if (System.IO.File.Exists(subProjFile))
                        {
                            string importedContents;
                            VerySimpleFileEncryptor.ReadFile(subProjFile, out importedContents);
                            // The text from the start of the Import tag through two characters
                            // past the found end index is replaced by the imported file's full
                            // text; for `<Import Project="a.props" />`, that removes the tag
                            // through its closing "/>".
                            int endOfImportedTagIndex = importFileEndIndex + "/>".Length;
                            newContents = newContents.Substring(0, importIndex) + importedContents + newContents.Substring(endOfImportedTagIndex);
                        }
                    }
                }
            }
            // Detection reads the original contents, not the spliced newContents, and it also
            // reports whether the text is the older VisualStudioProject format.
            AddOtherProjectReferences(contents, out projIsVisualStudioProject);
            if (projIsVisualStudioProject)
                return;
            AddProjFileItems(ref contents, baseFolder, projItemsFiles, projItemsOutputFiles, xamlFiles, xamlOutputFiles, miscFiles, miscOutputFiles);
        }
        /// <summary>
        /// Collects files named by Include attributes into paired lists. Each files list and its
        /// output-folder list grow together, so entry i of one belongs to entry i of the other.
        /// Shared .projitems files are read, their Include paths are rebased onto baseFolder, and
        /// they are processed by a recursive call into the same lists. A null xamlFiles, miscFiles
        /// or projItemsFiles list turns off collection for that category. contents is passed by ref
        /// so the caller sees it after RemoveMoriginalRoots and with the temporary wildcard line
        /// removed again.
        /// </summary>
        void AddProjFileItems(ref string contents, string baseFolder, List<string> projItemsFiles, List<string> projItemsOutputFiles, List<string> xamlFiles, List<string> xamlOutputFiles, List<string> miscFiles, List<string> miscOutputFiles)
        {
            // Runs before any Include scanning, so every search below works on its result.
            CSharpToCPlusPlus.Strings.RemoveMoriginalRoots(ref contents, "Include");
            // SDK-style projects include their files implicitly. A synthetic `Compile
            // Include="**\*.*"` line is prepended so that the Include loop below enumerates every
            // file under baseFolder recursively. The "**\*.*" path splits into the folder "**" and
            // the name "*.*", which selects the recursive wildcard branch.
            if (convertProjectType)
                contents = "<Compile Include=\"**\\*.*\" />\r\n" + contents;
            // The finally block removes the synthetic line even when an exception leaves this
            // method, since there is no catch at this level.
            try
            {
                int fileIndex = -1;
                // Finds each quoted path ending in ".projitems". The quote after the match closes
                // the path, and the last quote before the match opens it. For example,
                // `Project="..\Shared\Shared.projitems"` yields the path
                // "..\Shared\Shared.projitems", the subFolder "..\Shared" and the file name
                // "Shared.projitems".
                while ((fileIndex = contents.IndexOf(".projitems\"", fileIndex + 1)) > -1)
                {
                    int quoteIndex = contents.IndexOf('"', fileIndex);
                    int quoteIndex2 = contents.LastIndexOf('"', fileIndex);
                    if (quoteIndex2 == -1)
                        break;
                    string file = contents.Substring(quoteIndex2 + 1, quoteIndex - quoteIndex2 - 1);
                    // A backslash is preferred as the separator; a forward slash is used only when
                    // the path contains no backslash at all.
                    int fileLoc = file.LastIndexOf('\\');
                    if (fileLoc == -1)
                        fileLoc = file.LastIndexOf('/');
                    string subFolder;
                    string file2;
                    string file2Folder;
                    if (fileLoc > -1)
                    {
                        subFolder = file.Substring(0, fileLoc);
                        file2 = file.Substring(fileLoc + 1);
                        file2Folder = baseFolder + System.IO.Path.DirectorySeparatorChar + subFolder;
                    }
                    else
                    {
                        subFolder = "";
                        file2 = file;
                        file2Folder = baseFolder;
                    }
                    if (file2Folder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    {
                        file = file2Folder + file2;
                    }
                    else
                    {
                        file = file2Folder + System.IO.Path.DirectorySeparatorChar + file2;
                    }
                    // GetFullPath resolves ".." segments, so the existence check and the later
                    // relative-folder calculation work on an absolute path.
                    file = System.IO.Path.GetFullPath(file);

                    if (System.IO.File.Exists(file))
                    {
                        string contents2;
                        VerySimpleFileEncryptor.ReadFile(file, out contents2);
                        CSharpToCPlusPlus.Strings.RemoveMoriginalRoots(ref contents2, "Include");
                        string folderBase;
                        // folderBase is the projitems folder relative to baseFolder with a
                        // trailing separator. It is placed in front of the projitems' own Include
                        // paths so those paths become relative to baseFolder instead of the
                        // projitems folder.
                        if (subFolder.Length > 0)
                        {
                            folderBase = subFolder + System.IO.Path.DirectorySeparatorChar;
                        }
                        else
                            folderBase = "";
                        int fileIndex2 = -1;
                        // For each Include value, a leading $(MSBuildThisFileDirectory) is
                        // replaced by folderBase. Values starting with ".." or "$" are left as
                        // written, and all others are prefixed with folderBase. For example, with
                        // folderBase "..\Shared\",
                        // `Include="$(MSBuildThisFileDirectory)View.xaml"` becomes
                        // `Include="..\Shared\View.xaml"`. The search resumes one character past
                        // the attribute, so the inserted text is not rewritten twice.
                        while ((fileIndex2 = contents2.IndexOf("Include=\"", fileIndex2 + 1)) > -1)
                        {
                            int fileIndex3 = fileIndex2 + "Include=\"".Length;
                            string substring = contents2.Substring(fileIndex3);
                            if (substring.StartsWith("$(MSBuildThisFileDirectory)"))
                            {
                                contents2 = contents2.Remove(fileIndex3, "$(MSBuildThisFileDirectory)".Length);
                                contents2 = contents2.Insert(fileIndex3, folderBase);
                            }
                            else if (!substring.StartsWith("..") && !substring.StartsWith("$"))
                                contents2 = contents2.Insert(fileIndex3, folderBase);
                        }
                        // The rebased projitems text goes through the same processing with the
                        // same baseFolder and lists, so its items land beside the main project's
                        // items with comparable output folders.
                        AddProjFileItems(ref contents2, baseFolder, projItemsFiles, projItemsOutputFiles, xamlFiles, xamlOutputFiles, miscFiles, miscOutputFiles);
                        // For C# or VB targets, the projitems file itself is recorded in the xaml
                        // list, along with a sibling .shproj and .sln of the same base name when
                        // they exist. For example, "C:\p\Shared\Shared.projitems" is checked for
                        // "C:\p\Shared\Shared.shproj" and "C:\p\Shared\Shared.sln". These
                        // additions are not checked for duplicates.
                        if (App.cSharpProject || App.vbProject)
                        {
                            if (xamlFiles != null)
                            {
                                string outputFolderToAdd;
                                if (file.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
                                {
                                    string outputFolderRaw = System.IO.Path.GetDirectoryName(file);
                                    // The output folder is the file's directory as
                                    // MakeRelativePath expresses it from baseFolder, with any
                                    // trailing separator removed so it can be compared against
                                    // fixed folder names.
                                    outputFolderToAdd = VerySimpleFileEncryptor.MakeRelativePath(baseFolder, outputFolderRaw).TrimEnd(System.IO.Path.DirectorySeparatorChar);
                                }
                                else
                                    outputFolderToAdd = "";
                                xamlFiles.Add(file);
                                xamlOutputFiles.Add(outputFolderToAdd);
                                string shprojFile = file.Substring(0, file.Length - ".projitems".Length) + ".shproj";
                                if (System.IO.File.Exists(shprojFile))
                                {
                                    xamlFiles.Add(shprojFile);
                                    xamlOutputFiles.Add(outputFolderToAdd);
                                }
                                string slnFile = file.Substring(0, file.Length - ".projitems".Length) + ".sln";
                                if (System.IO.File.Exists(slnFile))
                                {
                                    xamlFiles.Add(slnFile);
                                    xamlOutputFiles.Add(outputFolderToAdd);
                                }
                            }
                        }
                    }
                }
                if (App.cSharpProject || App.vbProject)
                {
                    if (miscFiles != null)
                    {
                        // The signing key file named by the first AssemblyOriginatorKeyFile
                        // element is resolved against baseFolder and recorded as a misc file only
                        // if it exists.
                        int snkIndex = contents.IndexOf("<AssemblyOriginatorKeyFile>");
                        if (snkIndex > -1)
                        {
                            int snkIndex2 = contents.IndexOf("</AssemblyOriginatorKeyFile>", snkIndex);
                            if (snkIndex2 > -1)
                            {
                                int snkStart = snkIndex + "<AssemblyOriginatorKeyFile>".Length;
                                string snkRaw = contents.Substring(snkStart, snkIndex2 - snkStart).Trim();
                                string snkFull = baseFolder + System.IO.Path.DirectorySeparatorChar + snkRaw;
                                if (System.IO.File.Exists(snkFull))
                                {
                                    if (snkFull.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
                                    {
                                        string outputFolderRaw = System.IO.Path.GetDirectoryName(snkFull);
                                        string outputFolderToAdd = VerySimpleFileEncryptor.MakeRelativePath(baseFolder, outputFolderRaw).TrimEnd(System.IO.Path.DirectorySeparatorChar);
                                        miscFiles.Add(snkFull);
                                        miscOutputFiles.Add(outputFolderToAdd);
                                    }
                                }
                            }
                        }
                        // The application icon named by the first ApplicationIcon element is
                        // handled the same way: it is resolved against baseFolder and recorded
                        // only if the file exists.
                        int icoIndex = contents.IndexOf("<ApplicationIcon>");
                        if (icoIndex > -1)
                        {
                            int icoIndex2 = contents.IndexOf("</ApplicationIcon>", icoIndex);
                            if (icoIndex2 > -1)
                            {
                                int icoStart = icoIndex + "<ApplicationIcon>".Length;
                                string icoRaw = contents.Substring(icoStart, icoIndex2 - icoStart).Trim();
                                string icoFull = baseFolder + System.IO.Path.DirectorySeparatorChar + icoRaw;
                                if (System.IO.File.Exists(icoFull))
                                {
                                    if (icoFull.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
                                    {
                                        string outputFolderRaw = System.IO.Path.GetDirectoryName(icoFull);
                                        string outputFolderToAdd = VerySimpleFileEncryptor.MakeRelativePath(baseFolder, outputFolderRaw).TrimEnd(System.IO.Path.DirectorySeparatorChar);
                                        miscFiles.Add(icoFull);
                                        miscOutputFiles.Add(outputFolderToAdd);
                                    }
                                }
                            }
                        }
                    }
                }
                // The main pass visits every "Include=" occurrence, advancing one character past
                // each match. Attributes on tags that name references, folders, imports or
                // packages are skipped, because they do not point to files to copy.
                int includeIndex = -1;
                while ((includeIndex = contents.IndexOf("Include=", includeIndex + 1)) > -1)
                {
                    // The tag name comes from Strings.GetContainingTag, evaluated from the
                    // character just before the attribute.
                    string containingTag = CSharpToCPlusPlus.Strings.GetContainingTag(contents, includeIndex - 1);
                    if (containingTag == "Reference" ||
                        containingTag == "PackageReference" ||
                        containingTag == "Folder" ||
                        containingTag == "WebReferenceUrl" ||
                        containingTag == "Import" ||
                        containingTag == "AppDesigner" ||
                        containingTag == "BinFile" ||
                        containingTag == "ProjectReference" ||
                        containingTag == "BootstrapperPackage")
                        continue;
                    // Because "Include" is seven characters long, GetAtt expects the '=' directly
                    // after it and returns the decoded quoted value.
                    string vxFile = GetAtt(contents, "Include", includeIndex);
                    // Resources.Designer.cs and Settings.Designer.cs entries, matched by
                    // IsCSharpDependentFile, are skipped here. When App.convertMyProject is set,
                    // Application.myapp entries are skipped too.
                    if (OutputInfo.IsCSharpDependentFile(vxFile))
                    {
                        if (!App.cSharpProject || !vxFile.EndsWith("\\Resources.Designer.vb"))
                            continue;
                    }
                    else if (App.convertMyProject && vxFile.EndsWith("Application.myapp"))
                    {
                        continue;
                    }
                    // GetAtt decodes only percent escapes, so the XML entity for '&' is turned
                    // back into a literal ampersand here before the path is used.
                    if (vxFile.Contains("&amp;"))
                        vxFile = vxFile.Replace("&amp;", "&");
                    // One Include value may list several paths separated by semicolons, for
                    // example "a.cs;b.cs", and each piece is resolved separately.
                    string[] vxFiles = vxFile.Split(';');
                    foreach (string vxFile2 in vxFiles)
                    {
                        string containingProjFolder = vxFile2.Trim();
                        // A leading $(MSBuildThisFileDirectory) is dropped, so the rest of the
                        // path is resolved against baseFolder like any other relative path.
                        if (containingProjFolder.StartsWith("$(MSBuildThisFileDirectory)"))
                        {
                            containingProjFolder = containingProjFolder.Substring("$(MSBuildThisFileDirectory)".Length);
                        }
                        string containingFolder;
                        string fileName;
                        // The path is split at its last backslash, or at its last forward slash
                        // when it has no backslash, into a subfolder under baseFolder and a file
                        // name or pattern.
                        int lastSlashIndex = containingProjFolder.LastIndexOf('\\');
                        if (lastSlashIndex == -1)
                            lastSlashIndex = containingProjFolder.LastIndexOf('/');
                        if (lastSlashIndex > -1)
                        {
                            string subFolder = containingProjFolder.Substring(0, lastSlashIndex);
                            fileName = containingProjFolder.Substring(lastSlashIndex + 1);
                            containingFolder = baseFolder + System.IO.Path.DirectorySeparatorChar + subFolder;
                        }
                        else
                        {
                            fileName = containingProjFolder;
                            containingFolder = baseFolder;
                        }
                        // A bare "*" is widened to "*.*" so it works as a file search pattern.
                        if (fileName == "*")
                            fileName = "*.*";
                        List<string> fileNameMatches = new List<string>();
                        // A folder ending in "**" means a recursive search. The three characters
                        // of the "**" suffix and its separator are cut off, and
                        // GetDirectorySubFolderFiles searches what remains for the file pattern.
                        // For "**\*.cs", that is baseFolder with the pattern "*.cs". Matches
                        // inside build or IDE folders and project-system files are then removed.
                        if (containingFolder.EndsWith("\\**") || containingFolder.EndsWith("/**"))
                        {
                            VerySimpleFileEncryptor.GetDirectorySubFolderFiles(containingFolder.Substring(0, containingFolder.Length - "\\**".Length), fileName, fileNameMatches);
                            // When a match is removed, ij is stepped back so that the element
                            // which moved into the freed slot is still tested.
                            for (int ij = 0; ij < fileNameMatches.Count; ij++)
                            {
                                if (ShouldIgnoreProjItemInclude(fileNameMatches[ij]))
                                {
                                    fileNameMatches.RemoveAt(ij);
                                    ij--;
                                }
                            }
                        }
                        else if (containingFolder.EndsWith("\\*") || containingFolder.EndsWith("/*"))
                        {
                            // A folder ending in a single "*" means one level: each immediate
                            // subfolder of the parent is searched for the pattern. For example,
                            // "src\*\*.cs" searches every folder directly under baseFolder\src. A
                            // missing parent yields no matches.
                            string wildcardParent = containingFolder.Substring(0, containingFolder.Length - "\\*".Length);
                            var subFolders = Directory.Exists(wildcardParent) ? Directory.GetDirectories(wildcardParent) : new string[0];
                            foreach (var subFolder in subFolders)
                            {
                                string[] subFolderFiles = Directory.GetFiles(subFolder, fileName);
                                fileNameMatches.AddRange(subFolderFiles);
                                for (int ij = 0; ij < fileNameMatches.Count; ij++)
                                {
                                    if (ShouldIgnoreProjItemInclude(fileNameMatches[ij]))
                                    {
                                        fileNameMatches.RemoveAt(ij);
                                        ij--;
                                    }
                                }
                            }
                        }
                        else if (fileName.IndexOf('*') > -1)
                        {
                            // A wildcard only in the file name searches just that one folder. A
                            // missing folder yields no matches instead of the exception that
                            // Directory.GetFiles would throw.
                            string[] fileMatchesInFolder = Directory.Exists(containingFolder) ? Directory.GetFiles(containingFolder, fileName) : new string[0];
                            fileNameMatches.AddRange(fileMatchesInFolder);
                            for (int ij = 0; ij < fileNameMatches.Count; ij++)
                            {
                                if (ShouldIgnoreProjItemInclude(fileNameMatches[ij]))
                                {
                                    fileNameMatches.RemoveAt(ij);
                                    ij--;
                                }
                            }
                        }
                        else
                        {
                            // A literal path produces a single candidate without checking that the
                            // file exists; the check happens later, before the file is recorded.
                            string matchedFile;
                            if (containingFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                            {
                                matchedFile = containingFolder + fileName;
                            }
                            else
                            {
                                matchedFile = containingFolder + System.IO.Path.DirectorySeparatorChar + fileName;
                            }
                            fileNameMatches.Add(matchedFile);
                        }
                        // Each candidate is made absolute, given an output folder relative to
                        // baseFolder, and recorded in at most one category. Any exception for one
                        // candidate, for example from GetFullPath on an invalid path, skips only
                        // that candidate.
                        for (int ij = 0; ij < fileNameMatches.Count; ij++)
                        {
                            try
                            {
                                string fileNameMatch = fileNameMatches[ij];
                                fileNameMatch = System.IO.Path.GetFullPath(fileNameMatch);
                                string outputFolderToAdd;
                                if (fileNameMatch.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
                                {
                                    string outputFolderRaw = System.IO.Path.GetDirectoryName(fileNameMatch);
                                    outputFolderToAdd = VerySimpleFileEncryptor.MakeRelativePath(baseFolder, outputFolderRaw).TrimEnd(System.IO.Path.DirectorySeparatorChar);
                                }
                                else
                                    outputFolderToAdd = "";
                                // The Replace calls below change every occurrence of the folder
                                // name followed by a separator. For example, "My Project\Icons"
                                // becomes "Properties\Icons" for a C# target.
                                if (App.cSharpProject)
                                {
                                    // Properties <==> My Project
                                    if (outputFolderToAdd == "My Project") // From VB to C#
                                    {
                                        outputFolderToAdd = "Properties";
                                    }
                                    else if (outputFolderToAdd.StartsWith("My Project" + System.IO.Path.DirectorySeparatorChar)) // From VB to C#
                                    {
                                        outputFolderToAdd = outputFolderToAdd.Replace("My Project" + System.IO.Path.DirectorySeparatorChar, "Properties" + System.IO.Path.DirectorySeparatorChar);
                                    }
                                }
                                else if (App.vbProject)
                                {
                                    if (outputFolderToAdd == "Properties") // From C# to VB
                                    {
                                        outputFolderToAdd = "My Project";
                                    }
                                    else if (outputFolderToAdd.StartsWith("Properties" + System.IO.Path.DirectorySeparatorChar)) // From C# to VB
                                    {
                                        outputFolderToAdd = outputFolderToAdd.Replace("Properties" + System.IO.Path.DirectorySeparatorChar, "My Project" + System.IO.Path.DirectorySeparatorChar);
                                    }
                                }
                                // Only files that exist are recorded, so literal Include paths
                                // that point to missing files are dropped here.
                                if (System.IO.File.Exists(fileNameMatch))
                                {
                                    string match = System.IO.Path.GetFileName(fileNameMatch);
                                    // Names ending with the designer file name string go to
                                    // projItemsFiles, once each, whatever the target language.
                                    if (match.EndsWith(App.designerFilenameString))
                                    {
                                        if (projItemsFiles != null && !projItemsFiles.Contains(fileNameMatch))
                                        {
                                            projItemsFiles.Add(fileNameMatch);
                                            projItemsOutputFiles.Add(outputFolderToAdd);
                                        }
                                    }
                                    else if (App.cSharpProject || App.vbProject)
                                    {
                                        // For C# or VB targets, .xaml and .resx files go to the
                                        // xaml list once each, and the output folder is appended
                                        // only when the file is.
                                        if (xamlFiles != null && match.EndsWith(".xaml"))
                                        {
                                            if (!xamlFiles.Contains(fileNameMatch))
                                            {
                                                xamlFiles.Add(fileNameMatch);
                                                xamlOutputFiles.Add(outputFolderToAdd);
                                            }
                                        }
                                        else if (xamlFiles != null && match.EndsWith(".resx"))
                                        {
                                            if (!xamlFiles.Contains(fileNameMatch))
                                            {
                                                xamlFiles.Add(fileNameMatch);
                                                xamlOutputFiles.Add(outputFolderToAdd);
                                            }
                                        }
                                        else if (miscFiles != null && !miscFiles.Contains(fileNameMatch))
                                        {
                                            // Any other file goes to the misc list, unless it is
                                            // already in the xaml list, for example a
                                            // projitems-related file recorded earlier.
                                            if (xamlFiles == null || !xamlFiles.Contains(fileNameMatch))
                                            {
                                                miscFiles.Add(fileNameMatch);
                                                miscOutputFiles.Add(outputFolderToAdd);
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                // Do nothing
                            }
                        }
                    }
                }
            }
            finally
            {
                // The synthetic line was prepended after RemoveMoriginalRoots ran, so its first
                // occurrence is at the start of the text, and removing it hands the caller the
                // project text without it.
                if (convertProjectType)
                {
                    int compileIndex = contents.IndexOf("<Compile Include=\"**\\*.*\" />\r\n");
                    if (compileIndex > -1)
                        contents = contents.Remove(compileIndex, "<Compile Include=\"**\\*.*\" />\r\n".Length);
                }
            }
        }
        /// <summary>
        /// Filters wildcard matches only; literal Include paths never pass through here. Paths
        /// inside bin, obj or .vs folders are rejected, but only when written with backslashes.
        /// Solution, project, shared-project, config and user-option files are rejected too, as are
        /// the generated designer files and, when App.convertMyProject is set, Application.myapp.
        /// For example, "C:\p\obj\Debug\x.cs" and "C:\p\App.config" are both ignored.
        /// </summary>
        bool ShouldIgnoreProjItemInclude(string fileNameMatch)
        {
            if (fileNameMatch.IndexOf("\\bin\\") > -1 || fileNameMatch.IndexOf("\\obj\\") > -1 || fileNameMatch.IndexOf("\\.vs\\") > -1)
                return true;
            if (fileNameMatch.EndsWith(".sln")
             || fileNameMatch.EndsWith(".csproj")
             || fileNameMatch.EndsWith(".vbproj")
             || fileNameMatch.EndsWith(".webinfo")
             || fileNameMatch.EndsWith(".config")
             || fileNameMatch.EndsWith(".projitems")
             || fileNameMatch.EndsWith(".shproj")
             || fileNameMatch.EndsWith(".suo")
             || fileNameMatch.EndsWith(".user"))
                return true;
            if (CSharpToCPlusPlus.OutputInfo.IsCSharpDependentFile(fileNameMatch))
            {
                // IsCSharpDependentFile matches only ".cs" endings, so this test never finds a
                // ".vb" ending and every designer file that reaches it is ignored.
                if (!App.cSharpProject || !fileNameMatch.EndsWith("\\Resources.Designer.vb"))
                    return true;
            }
            else if (App.convertMyProject && fileNameMatch.EndsWith("Application.myapp"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Fills the detection fields in a fixed order: format, SDK name, Core versus Framework,
        /// WPF, Windows Forms, then UWP. Later checks read earlier results: Windows Forms is tested
        /// only when WPF was not found, and UWP only when neither was. Matching is plain substring
        /// search over the whole text, so markers inside XML comments also count.
        /// </summary>
        void AddOtherProjectReferences(string contents, out bool projIsVisualStudioProject)
        {
            // older project type:
            // <VisualStudioProject>
            if (contents.IndexOf("<VisualStudioProject") > -1)
            {
                // For the older format the method returns before touching any other field, so
                // those fields keep their values from Reset or from an earlier scan.
                projIsVisualStudioProject = true;
                return;
            }
            projIsVisualStudioProject = false;

            // The SDK name comes from the Project element's Sdk attribute, with anything after a
            // '/' dropped, so "Microsoft.NET.Sdk/x" is stored as "Microsoft.NET.Sdk".
            int projSdkIndex = contents.IndexOf("<Project Sdk");
            if (projSdkIndex > -1)
            {
                convertProjectType = true;
                projectSdk = GetAtt(contents, "<Project Sdk", projSdkIndex);
                int slashIndex = projectSdk.IndexOf('/');
                if (slashIndex > -1)
                {
                    projectSdk = projectSdk.Substring(0, slashIndex);
                }
            }
            else
            {
                // The separate Sdk element form is used only when the Project element has no Sdk
                // attribute. When neither form is present, projectSdk keeps its previous value,
                // which is "" after Reset.
                int projSdkIndex2 = contents.IndexOf("<Sdk Name");
                if (projSdkIndex2 > -1)
                {
                    convertProjectType = true;
                    projectSdk = GetAtt(contents, "<Sdk Name", projSdkIndex2);
                }
            }

            // Core detection needs an SDK name, so a non-SDK project is always treated as .NET
            // Framework even if it mentions netcoreapp.
            projectIsUsingNETCore = projectSdk.Length > 0 && contents.IndexOf("netcoreapp") > -1;
            if (!projectIsUsingNETCore)
            {
                if (projectSdk.Length > 0)
                {
                    // The first element whose name starts with "TargetFramework" is used, which
                    // also matches TargetFrameworks. Its value is the text between the next '>'
                    // and the following '<'.
                    int targetFramworkIndex = contents.IndexOf("<TargetFramework");
                    if (targetFramworkIndex > -1)
                    {
                        int targetFramworkIndex2 = contents.IndexOf('>', targetFramworkIndex);
                        if (targetFramworkIndex2 > -1)
                        {
                            int targetFramworkIndex3 = contents.IndexOf('<', targetFramworkIndex2 + 1);
                            if (targetFramworkIndex3 > -1)
                            {
                                string targetFramework = contents.Substring(targetFramworkIndex2 + 1, targetFramworkIndex3 - targetFramworkIndex2 - 1);
                                for (int netIndex = targetFramework.IndexOf("net"); netIndex > -1 && !projectIsUsingNETCore; netIndex = targetFramework.IndexOf("net", netIndex + 1))
                                // "net" counts only at the start of the value or right after ';'.
                                // Each occurrence is tested until one qualifies.
                                if (netIndex == 0 || (netIndex > 0 && targetFramework[netIndex - 1] == ';'))
                                {
                                    // A qualifying "net" must be followed by one digit and a dot,
                                    // or by two digits and a dot. For example, "net6.0" and
                                    // "net10.0" set the Core flag, while "net48", "net472" and
                                    // "netstandard2.0" do not. In "net472;net6.0", the first entry
                                    // fails and the entry after the semicolon succeeds.
                                    if (netIndex + "net".Length < targetFramework.Length)
                                    {
                                        if (char.IsDigit(targetFramework[netIndex + "net".Length]))
                                        {
                                            if (netIndex + "net".Length + 1 < targetFramework.Length)
                                            {
                                                char netVer2 = targetFramework[netIndex + "net".Length + 1];
                                                if (netVer2 == '.')
                                                {
                                                    projectIsUsingNETCore = true;
                                                }
                                                else if (char.IsDigit(netVer2))
                                                {
                                                    if (netIndex + "net".Length + 2 < targetFramework.Length)
                                                    {
                                                        if (targetFramework[netIndex + "net".Length + 2] == '.')
                                                        {
                                                            projectIsUsingNETCore = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // WPF is detected from any of its assembly names or a fixed identifier string anywhere
            // in the text. For SDK-style or Core projects, it is also detected from a UseWPF
            // element whose value starts with "true".
            UsesPresentationCore = contents.IndexOf("WindowsBase") > -1 || contents.IndexOf("PresentationCore") > -1 || contents.IndexOf("PresentationFramework") > -1 || contents.IndexOf("60dc8134-eba5-43b8-bcc9-bb4bc16c2548") > -1 ||
                                    ((convertProjectType || projectIsUsingNETCore) && contents.IndexOf("<UseWPF>true") > -1);
            
            if (!UsesPresentationCore)
            {
                // Windows Forms is detected from the assembly name or the MyType value anywhere in
                // the text. For SDK-style or Core projects, it is also detected from a UseWinForms
                // or UseWindowsForms element set to true.
                usesWindowsForms = contents.IndexOf("System.Windows.Forms") > -1 || contents.IndexOf("<MyType>WindowsForms</MyType>") > -1 ||
                                    ((convertProjectType || projectIsUsingNETCore) && contents.IndexOf("<UseWinForms>true") > -1) ||
                                    ((convertProjectType || projectIsUsingNETCore) && contents.IndexOf("<UseWindowsForms>true") > -1);
            }
            else
            {
                usesWindowsForms = false;
            }

            string uwpTargetPlatformSDKId = "A5A43C5B-DE2A-4C0C-9213-0A381AF9435A";
            usesUWP = false;
            // UWP is tested only for projects without a desktop UI. SDK-style projects need a
            // TargetFramework or TargetFrameworks value beginning with "uap". Older projects need
            // either a UAP TargetPlatformIdentifier or a fixed identifier string.
            if (!UsesPresentationCore && !usesWindowsForms)
            {
                if (convertProjectType)
                {
                    if (contents.IndexOf("<TargetFramework>uap") > -1 || contents.IndexOf("<TargetFrameworks>uap") > -1)
                    {
                        usesUWP = true;
                        return;
                    }
                }
                else
                {
                    if (contents.IndexOf("<TargetPlatformIdentifier>UAP</TargetPlatformIdentifier>") > -1)
                    {
                        usesUWP = true;
                        return;
                    }
                    if (contents.IndexOf(uwpTargetPlatformSDKId) > -1)
                    {
                        usesUWP = true;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Adds assembly names for SDK-style projects using the flags and SDK name from the latest
        /// scan, and returns a user-facing message in message, naming the dialog dialogTitle2, when
        /// it has to fall back to defaults or finds nothing. When projectSdk is empty, the set is
        /// left unchanged and message stays "".
        /// </summary>
        public void FillWithRefereceList(string dialogTitle2, out string message)
        {
            message = "";
            if (projectSdk.Length > 0)
            {
                if (projectIsUsingNETCore)
                {
                    // On the Core path, System.Private.CoreLib is always present afterwards.
                    // Further resolution happens only when it is then the sole entry, so a set
                    // that already held other names, for example from AddSharedAssembly, is left
                    // as it is.
                    if (!assemblyNames.Contains("System.Private.CoreLib"))
                        assemblyNames.Add("System.Private.CoreLib");
                    if (assemblyNames.Count == 1)
                    {
                        // The lookup comes from DotNetSDKs.missingSDKs. Names come from existing
                        // files in the base Microsoft.NET.Sdk entry, with the last four characters
                        // (".dll") cut off, so "C:\x\System.Runtime.dll" gives "System.Runtime".
                        var sdksLookup = DotNetSDKs.missingSDKs;
                        if (sdksLookup.ContainsKey("Microsoft.NET.Sdk"))
                        {
                            foreach (string path in sdksLookup["Microsoft.NET.Sdk"].sharedAssemblies)
                            {
                                if (System.IO.File.Exists(path))
                                {
                                    System.IO.FileInfo fi = new FileInfo(path);
                                    string name = fi.Name.Substring(0, fi.Name.Length - ".dll".Length);
                                    if (!assemblyNames.Contains(name))
                                        assemblyNames.Add(name);
                                }
                            }
                        }
                        // The plain Microsoft.NET.Sdk picks a Windows Forms, WPF or non-UI default
                        // from the detection flags. The WindowsDesktop SDK name can also pick the
                        // Windows Forms or WPF default. A plain non-UI project stops after the
                        // base entry.
                        bool isWindowsFormsDefault = false;
                        bool isWPFDefault = false;
                        bool isOtherDefault = false;
                        if (string.Equals(projectSdk, "Microsoft.NET.Sdk", StringComparison.OrdinalIgnoreCase))
                        {
                            if (usesWindowsForms)
                            {
                                isWindowsFormsDefault = true;
                            }
                            else if (UsesPresentationCore)
                            {
                                isWPFDefault = true;
                            }
                            else
                            {
                                isOtherDefault = true;
                            }
                        }
                        if (usesWindowsForms || UsesPresentationCore)
                        {
                            if (!isWindowsFormsDefault && !isWPFDefault)
                            {
                                if (string.Equals(projectSdk, "Microsoft.NET.Sdk.WindowsDesktop", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (usesWindowsForms)
                                    {
                                        isWindowsFormsDefault = true;
                                    }
                                    else if (UsesPresentationCore)
                                    {
                                        isWPFDefault = true;
                                    }
                                }
                            }
                        }
                        // Searches for the first entry, other than the base SDK, that is the
                        // matching UI pseudo-entry or carries the project's SDK name. Existing
                        // files from that entry are added, and the search stops after it. sdkCount
                        // counts every existing file in the entry, including names already in the
                        // set.
                        if (!isOtherDefault)
                        {
                            int sdkCount = 0;
                            foreach (var keyValue in sdksLookup)
                            {
                                if (string.Equals(keyValue.Key, "Microsoft.NET.Sdk", StringComparison.OrdinalIgnoreCase))
                                    continue;
                                if (
                                    (isWindowsFormsDefault && keyValue.Key == "Microsoft.NET.Sdk - WindowsForms") ||
                                    (isWPFDefault && keyValue.Key == "Microsoft.NET.Sdk - WPF") ||
                                    string.Equals(keyValue.Key, projectSdk, StringComparison.OrdinalIgnoreCase)
                                    )
                                {
                                    foreach (string path in keyValue.Value.sharedAssemblies)
                                    {
                                        if (System.IO.File.Exists(path))
                                        {
                                            System.IO.FileInfo fi = new FileInfo(path);
                                            string name = fi.Name.Substring(0, fi.Name.Length - ".dll".Length);
                                            if (!assemblyNames.Contains(name))
                                                assemblyNames.Add(name);
                                            sdkCount++;
                                        }
                                    }
                                    break;
                                }
                            }
                            // When no file was found, Windows Forms and WPF projects fall back to
                            // DotNetSDKs' default lists and report that defaults were used. Any
                            // other SDK only reports that nothing has been specified, then
                            // returns.
                            if (sdkCount == 0)
                            {
                                if (isWindowsFormsDefault || isWPFDefault)
                                {
                                    message = "No shared assemblies have yet been specified for the .NET Core project sdk '" + projectSdk + "', so the converter has resolved some default assemblies instead.\r\n\r\n" +
                                        "Go to the '" + dialogTitle2 + "' dialog to specify SDKs and associate shared assemblies with the SDKs. This is necessary since SDK project formats do not specify shared assemblies used.";
                                    if (usesWindowsForms)
                                    {
                                        foreach (string path in DotNetSDKs.defaultWindowsFormsSharedAssemblies)
                                        {
                                            if (System.IO.File.Exists(path))
                                            {
                                                System.IO.FileInfo fi = new FileInfo(path);
                                                string name = fi.Name.Substring(0, fi.Name.Length - ".dll".Length);
                                                if (!assemblyNames.Contains(name))
                                                    assemblyNames.Add(name);
                                            }
                                        }
                                    }
                                    else if (UsesPresentationCore)
                                    {
                                        foreach (string path in DotNetSDKs.defaultWPFSharedAssemblies)
                                        {
                                            if (File.Exists(path))
                                            {
                                                System.IO.FileInfo fi = new FileInfo(path);
                                                string name = fi.Name.Substring(0, fi.Name.Length - ".dll".Length);
                                                if (!assemblyNames.Contains(name))
                                                    assemblyNames.Add(name);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    message = "No shared assemblies have yet been specified for the .NET Core project sdk '" + projectSdk + "'.\r\n\r\n" +
                                        "Go to the '" + dialogTitle2 + "' dialog to specify SDKs and associate shared assemblies with the SDKs. This is necessary since SDK project formats do not specify shared assemblies used.";
                                    return;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // On the Framework path, mscorlib and System are always added. The first
                    // gacSDKs entry whose name matches projectSdk, ignoring case, supplies names
                    // directly, without checking for files. sdkCount counts that entry's names.
                    if (!assemblyNames.Contains("mscorlib"))
                        assemblyNames.Add("mscorlib");
                    if (!assemblyNames.Contains("System"))
                        assemblyNames.Add("System");
                    var lookup = DotNetSDKs.gacSDKs;
                    int sdkCount = 0;
                    foreach (var keyValue in lookup)
                    {
                        if (string.Equals(keyValue.Key, projectSdk, StringComparison.OrdinalIgnoreCase))
                        {
                            foreach (string name in keyValue.Value.gacAssemblies)
                            {
                                if (!assemblyNames.Contains(name))
                                    assemblyNames.Add(name);
                                sdkCount++;
                            }
                            break;
                        }
                    }
                    // With no matching entry, the default GAC names are added. For a Windows Forms
                    // project, the four WPF names are dropped. For any other project, only
                    // System.Windows.Forms is dropped.
                    if (sdkCount == 0)
                    {
                        message = "No GAC assemblies have yet been specified for the .NET Framework project sdk '" + projectSdk + "', so the converter has resolved some default assemblies instead.\r\n\r\n" +
                            "Go to the '" + dialogTitle2 + "' dialog to specify SDKs and associate GAC assemblies with the SDKs. This is necessary since SDK project formats do not specify GAC assemblies used.";
                        foreach (string name in DotNetSDKs.defaultGacAssemblies)
                        {
                            if (!usesWindowsForms)
                            {
                                if (name == "System.Windows.Forms")
                                    continue;
                            }
                            else if (!UsesPresentationCore)
                            {
                                if (name == "PresentationCore" || name == "PresentationFramework" || name == "System.Windows.Presentation" || name == "WindowsBase")
                                    continue;
                            }
                            if (!assemblyNames.Contains(name))
                                assemblyNames.Add(name);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Matches only backslash-separated paths ending in Resources.Designer.cs or
        /// Settings.Designer.cs, and the match is case-sensitive.
        /// </summary>
        public static bool IsCSharpDependentFile(string file)
        {
            return (file.EndsWith("\\Resources.Designer.cs") ||
                    file.EndsWith("\\Settings.Designer.cs"));
        }
        /// <summary>
        /// Set by AddOtherProjectReferences when an SDK attribute or element is found. When set,
        /// AddProjFileItems enumerates every file under the base folder.
        /// </summary>
        protected bool convertProjectType = false;
        /// <summary>
        /// Holds the SDK name read from the project without any version suffix.
        /// FillWithRefereceList acts only when it is non-empty.
        /// </summary>
        protected string projectSdk = "";
        protected string projectSdkSetting = "";
        protected bool projectIsUsingNETCore = false;
        /// <summary>
        /// The WPF flag. Being set keeps usesWindowsForms false and rules out UWP detection.
        /// </summary>
        protected bool UsesPresentationCore = false;
        protected bool usesWindowsForms = false;
        protected bool usesUWP = false;
        /// <summary>
        /// Private backing field for ConvertProjectTypeToWindowsApp.
        /// </summary>
        bool convertProjectTypeToWindowsApp = false;
    }
}
