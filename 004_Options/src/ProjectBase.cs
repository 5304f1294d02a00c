/*
 * Reads a project file, works out from its raw text what kind of project it is, and gathers the
 * files it points at for copying to a target folder. RawProjectText is the entry point. It loads
 * the text, inlines local `<Import Project=…>` files, runs DetectCore to set the project-kind
 * flags and `_sdk`, then walks Include entries to fill parallel path/folder lists.
 * GetTargetFilePath, CopyFiles and CopyRemainingFiles place files in the target tree.
 * CheckAssemblies runs after detection, because it reads the flags and `_sdk` to fill the shared
 * assembly set. Reset clears the flags between projects, and ClearAssemblies empties the assembly
 * set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Derived classes share the detection flags and the assembly set, so one instance holds the state
/// of one project at a time; Reset and ClearAssemblies must be called before reusing it for another
/// project.
/// </summary>
internal abstract class ProjectBase
{
    /// <summary>
    /// Collects the assembly names CheckAssemblies resolves or adds by default. Reset leaves it
    /// untouched; only ClearAssemblies empties it.
    /// </summary>
    private readonly HashSet<string> _assemblyList = new HashSet<string>();
    /// <summary>
    /// `_isCoreProject` is set when the text has an SDK-style `&lt;Project Sdk` or `&lt;Sdk Name`
    /// element; the two flags below it further mark a netcoreapp or a `netN.` target framework.
    /// </summary>
    protected bool _isCoreProject;
    protected bool _isNetCoreAppProject;
    protected bool _isNetProject;
    protected bool _isWpfProject;
    protected bool _isWinFormsProject;
    protected bool _isUapProject;
    /// <summary>
    /// Only cleared here and exposed through SourceIsWinZip; nothing in this class sets it to true.
    /// </summary>
    protected bool _sourceIsWinZip;
    protected string _projectTypeGuids = "";
    /// <summary>
    /// Holds the SDK value taken from the project text, or "" for non-SDK projects. CheckAssemblies
    /// uses it both as a switch (Length &gt; 0) and as the lookup key for per-SDK assembly lists.
    /// </summary>
    protected string _sdk = "";
    /// <summary>
    /// Fixed namespace name lists for framework, Windows Forms, XAML and UAP code, kept as
    /// protected lists for derived classes to read.
    /// </summary>
    protected readonly List<string> _frameworkNamespaces = new List<string>() { "Microsoft.VisualBasic", "System", "System.Collections", "System.Collections.Generic", "System.Diagnostics", "System.Linq", "System.Threading.Tasks", "System.Xml.Linq" };
    protected readonly List<string> _winFormsNamespaces = new List<string>() { "System.Data", "System.Drawing", "System.Windows.Forms" };
    protected readonly List<string> _xamlNamespaces = new List<string>() {"System.Data", "System.Windows", "System.Windows.Controls", "System.Windows.Data", "System.Windows.Documents", "System.Windows.Input", "System.Windows.Media", "System.Windows.Media.Imaging", "System.Windows.Navigation", "System.Windows.Shapes"};
    protected readonly List<string> _uapNamespaces = new List<string>() { "System.Collections.ObjectModel", "System.ComponentModel", "System.IO", "System.Runtime.CompilerServices", "System.Runtime.InteropServices.WindowsRuntime", "System.Windows.Input", "Windows.ApplicationModel", "Windows.ApplicationModel.Activation", "Windows.Foundation", "Windows.Foundation.Collections", "Windows.Graphics.Display", "Windows.UI.ViewManagement", "Windows.UI.Xaml", "Windows.UI.Xaml.Controls", "Windows.UI.Xaml.Controls.Primitives", "Windows.UI.Xaml.Data", "Windows.UI.Xaml.Input", "Windows.UI.Xaml.Media", "Windows.UI.Xaml.Media.Imaging", "Windows.UI.Xaml.Navigation" };

    public bool IsWpfProject => _isWpfProject;
    public bool IsUAPProject => _isUapProject;
    public bool IsCoreProject => _isCoreProject;
    /// <summary>
    /// True for netcoreapp targets and for `netN.`-style targets detected in DetectCore; a plain
    /// SDK project with another target framework is not counted.
    /// </summary>
    public bool IsNetCoreProject => _isNetCoreAppProject || _isNetProject;
    /// <summary>
    /// Defined as the plain negation, so a UAP project or one with no SDK at all also reports as a
    /// .NET Framework project.
    /// </summary>
    public bool IsNetFrameworkProject => !IsNetCoreProject;
    public string ProjectTypeGuids => _projectTypeGuids;

    /// <summary>
    /// Clears the session and every detection flag and the SDK value so a new project starts from
    /// scratch. The assembly set is deliberately separate and is cleared by ClearAssemblies.
    /// </summary>
    public void Reset()
    {
        Session.Current.Reset();
        _sourceIsWinZip = false;
        _isCoreProject = false;
        _isNetCoreAppProject = false;
        _isNetProject = false;
        _sdk = "";
        _isWpfProject = false;
        _isWinFormsProject = false;
        _isUapProject = false;
        _projectTypeGuids = "";
    }

    public void ClearAssemblies()
    {
        _assemblyList.Clear();
    }

    /// <summary>
    /// Names are stored as given, so entries that differ only in letter case are kept as separate
    /// entries by the default HashSet comparer.
    /// </summary>
    public void AddAssembly(string assembly)
    {
        if (!_assemblyList.Contains(assembly))
            _assemblyList.Add(assembly);
    }

    /// <summary>
    /// Returns the live set itself, so callers that add or remove names change the state
    /// CheckAssemblies builds on.
    /// </summary>
    public HashSet<string> Assemblies => _assemblyList;

    public bool SourceIsWinZip => _sourceIsWinZip;

    /// <summary>
    /// Sets every project-kind flag from raw project text. An old `&lt;VisualStudioProject` file
    /// stops at once with the out flag true and the other flags left as they were; callers treat
    /// that as a reason to abort.
    /// </summary>
    private void DetectCore(string text, out bool isVisualStudioProject)
    {
        // Checked first so legacy pre-MSBuild files are reported before any SDK parsing is tried
        // on them.
        if (Strings.IndexOf(text, "<VisualStudioProject") > -1)
        {
            isVisualStudioProject = true;
            return;
        }

        isVisualStudioProject = false;

        // `<Project Sdk` is tried before `<Sdk Name`, so a file holding both takes its SDK from
        // the Project element.
        int i = Strings.IndexOf(text, "<Project Sdk");
        if (i > -1)
        {
            _isCoreProject = true;
            _sdk = MarkupText.Mid(text, "<Project Sdk", i);

            // Cuts whatever MarkupText.Mid returns at the first '/', so a value such as "X/1.0"
            // leaves only "X" as the SDK key.
            int j = _sdk.IndexOf('/');
            if (j > -1)
                _sdk = _sdk.Substring(0, j);
        }
        else
        {
            // The `<Sdk Name` form keeps its value without the '/' trimming applied above.
            int k = Strings.IndexOf(text, "<Sdk Name");
            if (k > -1)
            {
                _isCoreProject = true;
                _sdk = MarkupText.Mid(text, "<Sdk Name", k);
            }
        }

        // Needs both an SDK and the word netcoreapp anywhere in the text, so a non-SDK file
        // mentioning netcoreapp is not flagged.
        _isNetCoreAppProject = _sdk.Length > 0 && Strings.IndexOf(text, "netcoreapp") > -1;

        // The `netN.` scan runs only for SDK projects that were not already flagged as netcoreapp.
        if (!_isNetCoreAppProject && _sdk.Length > 0)
        {
            // "<TargetFrameworks" also matches this prefix, so a multi-target list is scanned the
            // same way; only the first such element is read.
            int i1 = Strings.IndexOf(text, "<TargetFramework");
            if (i1 > -1)
            {
                int i2 = text.IndexOf('>', i1);
                if (i2 > -1)
                {
                    int i3 = text.IndexOf('<', i2 + 1);
                    if (i3 > -1)
                    {
                        // Takes the element body between its '>' and the next '<', for example
                        // "net48;net6.0".
                        string framework = text.Substring(i2 + 1, i3 - i2 - 1);
                        // Each "net" found counts only at the start of the list or right after
                        // ';', which skips hits inside other names. The loop stops once a match
                        // sets `_isNetProject`.
                        for (int i4 = Strings.IndexOf(framework, "net"); i4 > -1 && !_isNetProject; i4 = Strings.IndexOf(framework, "net", i4 + 1))
                        if (i4 == 0 || (i4 > 0 && framework[i4 - 1] == ';'))
                        {
                            // The next character must be a digit, so "netstandard2.0" is rejected
                            // here.
                            if (i4 + "net".Length < framework.Length && char.IsDigit(framework[i4 + "net".Length]))
                            {
                                if (i4 + "net".Length + 1 < framework.Length)
                                {
                                    char c = framework[i4 + "net".Length + 1];
                                    // One digit followed by '.' matches. For "net48;net6.0" the
                                    // first entry fails, since the char after "48" is ';'. The
                                    // search then finds "net" at index 6 after ';', reads '6' and
                                    // '.', and sets the flag.
                                    if (c == '.')
                                    {
                                        _isNetProject = true;
                                    }
                                    else if (char.IsDigit(c))
                                    {
                                        // Two digits followed by '.' also match, so "net10.0" is
                                        // accepted while "net472" is not, because its third
                                        // character after "net" is '2'.
                                        if (i4 + "net".Length + 2 < framework.Length)
                                        {
                                            if (framework[i4 + "net".Length + 2] == '.')
                                                _isNetProject = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // The GUID string here and the one in the UAP check are matched as opaque text. The
        // `<UseWPF>` test only counts for SDK-style projects.
        _isWpfProject =
            Strings.IndexOf(text, "WindowsBase") > -1 ||
            Strings.IndexOf(text, "PresentationCore") > -1 ||
            Strings.IndexOf(text, "PresentationFramework") > -1 ||
            Strings.IndexOf(text, "60dc8134-eba5-43b8-bcc9-bb4bc16c2548") > -1 ||
            ((_isCoreProject || _isNetCoreAppProject || _isNetProject) && Strings.IndexOf(text, "<UseWPF>true") > -1);

        // WPF takes precedence: a project detected as WPF is never also marked Windows Forms, even
        // if it references System.Windows.Forms.
        if (!_isWpfProject)
        {
            _isWinFormsProject = Strings.IndexOf(text, "System.Windows.Forms") > -1 ||
                Strings.IndexOf(text, "<MyType>WindowsForms</MyType>") > -1 ||
                ((_isCoreProject || _isNetCoreAppProject || _isNetProject) && Strings.IndexOf(text, "<UseWinForms>true") > -1) ||
                ((_isCoreProject || _isNetCoreAppProject || _isNetProject) && Strings.IndexOf(text, "<UseWindowsForms>true") > -1);
        }
        else
        {
            _isWinFormsProject = false;
        }

        // UAP is only considered when neither WPF nor Windows Forms matched. SDK projects look at
        // the TargetFramework(s) value; older projects look at the platform identifier or the
        // fixed GUID text.
        _isUapProject = false;
        if (!_isWpfProject && !_isWinFormsProject)
        {
            if (_isCoreProject)
            {
                if (Strings.IndexOf(text, "<TargetFramework>uap") > -1 || Strings.IndexOf(text, "<TargetFrameworks>uap") > -1)
                    _isUapProject = true;
            }
            else
            {
                if (Strings.IndexOf(text, "<TargetPlatformIdentifier>UAP</TargetPlatformIdentifier>") > -1)
                    _isUapProject = true;
                else if (Strings.IndexOf(text, "A5A43C5B-DE2A-4C0C-9213-0A381AF9435A") > -1)
                    _isUapProject = true;
            }
        }
    }

    /// <summary>
    /// Adds each existing directory listed in the first `&lt;ReferencePath&gt;` element of the
    /// given file to folders, skipping duplicates. Any failure, such as an unreadable file, is
    /// swallowed and leaves folders with whatever was added so far.
    /// </summary>
    private void DetectReferencePaths(string filePath, List<string> folders)
    {
        try
        {
            string fileText;
            IOUtility.ReadAllText(filePath, out fileText);

            // extract the contents from the reference path section, and add any directories specified in the path(s) to the list
            int i1 = Strings.Search(fileText, "<ReferencePath>");
            if (i1 > -1)
            {
                int i2 = Strings.Search(fileText, "</ReferencePath>", i1);
                if (i2 > -1)
                {
                    int p = i1 + "<ReferencePath>".Length;
                    string path = fileText.Substring(p, i2 - p).Trim();
                    if (path.Length > 0)
                    {
                        foreach (string item in Globals.Split(path, ';', false))
                        {
                            // Trailing '\' and '/' are removed so "C:\Libs\" and "C:\Libs" count
                            // as the same entry for the duplicate check.
                            string pathItem = item.Trim().TrimEnd('\\').TrimEnd('/');
                            if (System.IO.Directory.Exists(pathItem))
                                if (!folders.Contains(pathItem))
                                    folders.Add(pathItem);
                        }
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Decides whether two rooted paths share a drive and the first folder under the root. Paths
    /// without ':' always return false.
    /// </summary>
    private static bool AreSamePathDriveAndRoot(string p1, string p2)
    {
        int p1i = p1.IndexOf(':');
        int p2i = p2.IndexOf(':');
        // Paths without a drive letter, such as relative paths, never count as sharing a root.
        if (p1i == -1 || p2i == -1)
            return false;

        // on Windows, drives need to match, and the first folder item after the root needs to match
        string p1d = p1.Substring(0, p1i).Trim();
        string p2d = p2.Substring(0, p2i).Trim();
        // Drive letters are compared through Globals.CompareEqual after trimming, before any
        // folder parts are looked at.
        if (!Globals.CompareEqual(p1d, p2d))
            return false;

        // one does not have a root folder and the other does not either
        if (p1i + 1 == p1.Length && p2i + 1 == p2.Length)
            return false;

        // one does not have a root folder and the other one has one
        if (p1i + 1 == p1.Length || p2i + 1 == p2.Length)
            return false;

        // Takes everything after the ':'. For "C:\Src\App" this gives "\Src\App", where the first
        // separator is at index 0.
        string p1pathRoot = p1.Substring(p1i + 1).TrimStart();
        string p2pathRoot = p2.Substring(p2i + 1).TrimStart();

        // Both remainders must contain a separator; "C:Src" style paths without one return false.
        int p1ii = p1pathRoot.IndexOf(System.IO.Path.DirectorySeparatorChar);
        int p2ii = p2pathRoot.IndexOf(System.IO.Path.DirectorySeparatorChar);

        // one does not have a root item, and the other one does
        if (p1ii == -1 || p2ii == -1)
            return false;

        // get the first item after the root
        int p1iii = p1pathRoot.IndexOf(System.IO.Path.DirectorySeparatorChar, p1ii + 1);
        // Looks for a second separator to isolate the first folder. For "C:\A" and "C:\B" neither
        // has one, so the next check returns true on drive alone.
        int p2iii = p2pathRoot.IndexOf(System.IO.Path.DirectorySeparatorChar, p2ii + 1);

        // the two don't have a second item in the path, but at least have the same root
        if (p1iii == -1 && p2iii == -1)
            return true;

        // The compared item keeps its leading separator. "C:\Src\App" and "C:\Src\Out" both give
        // "\Src", so they match; "C:\A\x" and "C:\B" give "\A" and "\B" and do not.
        string p1item = (p1iii == -1 ? p1pathRoot : p1pathRoot.Substring(0, p1iii)).Trim();
        string p2item = (p2iii == -1 ? p2pathRoot : p2pathRoot.Substring(0, p2iii)).Trim();

        // only if the first item in the path after the root are the same, are the paths the same
        if (Globals.CompareEqual(p1item, p2item))
            return true;

        return false;
    }

    /// <summary>
    /// Checks linked files against the target before conversion. It shows a message and returns
    /// false on the first linked file whose ".." count exceeds the source project path depth, or
    /// whenever the target shares drive and root folder with the source. The two linked-file lists
    /// are read in parallel by index.
    /// </summary>
    protected bool ProjectHasPathRelativeToProject(string project, List<string> linkedFilesOriginalFilePaths, string targetFolderPath, List<string> linkedFilesNewRelativeFolders)
    {
        // Depth is the number of separators in the project path. "C:\a\b\p.csproj" splits into 4
        // parts, giving depth 3; '/' is used instead when the path contains any '/'.
        int sourceDepth;
        if (project.IndexOf('/') > -1)
            sourceDepth = project.Split('/').Length - 1;
        else
            sourceDepth = project.Split('\\').Length - 1;

        for (int i = 0; i < linkedFilesOriginalFilePaths.Count; i++)
        {
            // Uses the count Globals.CountContains reports for ".." in the file's new relative
            // folder; files with no ".." skip both checks.
            int numberOfBackressesInSharedFilePath = Globals.CountContains(linkedFilesNewRelativeFolders[i], "..");
            if (numberOfBackressesInSharedFilePath > 0)
            {
                // A relative folder that climbs more levels than the project path has could not be
                // placed, so conversion is stopped here.
                if (numberOfBackressesInSharedFilePath > sourceDepth)
                {
                    MainForm.ShowMessage("The target path must be deep enough to contain the relative paths of the converted files (original file: " + linkedFilesOriginalFilePaths[i] + ").");
                    return false;
                }

                // The shared-root check runs only for linked files that climb with "..", so a
                // target beside the source is still allowed when no file climbs.
                if (AreSamePathDriveAndRoot(targetFolderPath, project))
                {
                    MainForm.ShowMessage("The target folder cannot have any path in common with the source project folder when the source project has linked files.");
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Walks project text and fills parallel path/folder lists. Project files go to keyFiles,
    /// .xaml/.resx and .projitems-related files to importedProjectPaths, and other existing files
    /// to sharedFiles. Every Add goes to a path list and its folder list together, so the lists
    /// stay index-aligned. It recurses into each .projitems file it finds.
    /// </summary>
    private void AddImportantProjectFiles(ref string fileText, string selectedFolder, List<string> keyFiles, List<string> keyFilesFolders, List<string> importedProjectPaths, List<string> importedProjectFolders, List<string> sharedFiles, List<string> sharedFolders)
    {
        // SDK-style projects include files implicitly, so a recursive wildcard Compile entry is
        // prepended to make the Include walk below enumerate the whole folder; the finally block
        // removes it again.
        if (_isCoreProject)
            fileText = @"<Compile Include=""**\*.*"" />" + "\r\n" + fileText;

        try
        {
            int pIndex = -1;

            // Finds each `.projitems"` token; the path is the quoted text around it, taken from
            // the previous '"' to the closing '"'.
            while ((pIndex = Strings.Search(fileText, ".projitems\"", pIndex + 1)) > -1)
            {
                int pIndex2 = fileText.IndexOf('\"', pIndex);
                // With no opening quote before the token, the whole scan stops instead of skipping
                // just this entry.
                int i0 = fileText.LastIndexOf('\"', pIndex);
                if (i0 == -1)
                    break;

                // For `Include="..\Shared\S.projitems"` this yields "..\Shared\S.projitems", which
                // is then split into folder and file name.
                string relativePath = fileText.Substring(i0 + 1, pIndex2 - i0 - 1);

                string relativeFolder;
                string relativePart;
                string folder;
                // Backslash is tried first; '/' is only looked for when the path has no backslash.
                int num = relativePath.LastIndexOf('\\');
                if (num == -1)
                    num = relativePath.LastIndexOf('/');
                if (num > -1)
                {
                    relativeFolder = relativePath.Substring(0, num);
                    relativePart = relativePath.Substring(num + 1);
                    folder = selectedFolder + System.IO.Path.DirectorySeparatorChar + relativeFolder;
                }
                else
                {
                    relativeFolder = "";
                    relativePart = relativePath;
                    folder = selectedFolder;
                }

                string fileName;
                if (Strings.EndsWithChar(folder, System.IO.Path.DirectorySeparatorChar))
                    fileName = folder + relativePart;
                else
                    fileName = folder + System.IO.Path.DirectorySeparatorChar + relativePart;

                // GetFullPath collapses ".." segments so File.Exists and the recorded paths use a
                // normalized absolute form.
                fileName = System.IO.Path.GetFullPath(fileName);

                if (System.IO.File.Exists(fileName))
                {
                    string projItemsText;
                    IOUtility.ReadAllText(fileName, out projItemsText);

                    // ProjectItemText.ReplaceTagItems is applied to the projitems text, as
                    // RawProjectText does with the main project text, before its Include values
                    // are rewritten.
                    ProjectItemText.ReplaceTagItems(ref projItemsText, "Include");

                    string newRelativeFolder;
                    if (relativeFolder.Length > 0)
                        newRelativeFolder = relativeFolder + System.IO.Path.DirectorySeparatorChar;
                    else
                        newRelativeFolder = "";

                    // Rewrites each Include so it is relative to the main project. For a projitems
                    // in "Shared", "$(MSBuildThisFileDirectory)Code.cs" becomes "Shared\Code.cs",
                    // "Code.cs" also becomes "Shared\Code.cs", and values starting with ".." or
                    // "$" stay as written.
                    int i = -1;
                    while ((i = Strings.Search(projItemsText, "Include=\"", i + 1)) > -1)
                    {
                        int ii = i + "Include=\"".Length;
                        string afterInclude = projItemsText.Substring(ii);
                        if (Strings.StartsWith(afterInclude, "$(MSBuildThisFileDirectory)"))
                        {
                            projItemsText = projItemsText.Remove(ii, "$(MSBuildThisFileDirectory)".Length);
                            projItemsText = projItemsText.Insert(ii, newRelativeFolder);
                        }
                        else if (!(Strings.StartsWith(afterInclude, "..") || Strings.StartsWith(afterInclude, "$")))
                        {
                            projItemsText = projItemsText.Insert(ii, newRelativeFolder);
                        }
                    }

                    // The rewritten projitems text goes through this same method with the same
                    // lists, so its files, nested projitems and key files are gathered as if they
                    // sat in the main project. The Contains checks below keep repeated paths out.
                    AddImportantProjectFiles(ref projItemsText, selectedFolder, keyFiles, keyFilesFolders, importedProjectPaths, importedProjectFolders, sharedFiles, sharedFolders);

                    // Only C# and VB targets record the projitems file and its sibling .shproj and
                    // .sln; other targets just gather the files inside it.
                    if (App.TargetIsCSharp || App.TargetIsVB)
                    {
                        if (importedProjectPaths != null)
                        {
                            string project;
                            string relativeProjFolderPath;
                            if (fileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
                            {
                                string fullProjFolderPath = System.IO.Path.GetDirectoryName(fileName);
                                relativeProjFolderPath = IOUtility.GetRelativePath(selectedFolder, fullProjFolderPath).TrimEnd(System.IO.Path.DirectorySeparatorChar);
                            }
                            else
                                relativeProjFolderPath = "";
                            // The projitems path and its folder relative to selectedFolder are
                            // added as a pair, keeping importedProjectPaths and
                            // importedProjectFolders aligned.
                            importedProjectPaths.Add(fileName);
                            importedProjectFolders.Add(relativeProjFolderPath);
                            // The sibling names come from swapping the ".projitems" suffix, so
                            // "S.projitems" looks for "S.shproj" and "S.sln" in the same folder.
                            project = fileName.Substring(0, fileName.Length - ".projitems".Length) + ".shproj";
                            if (System.IO.File.Exists(project))
                            {
                                importedProjectPaths.Add(project);
                                importedProjectFolders.Add(relativeProjFolderPath);
                            }
                            string solution = fileName.Substring(0, fileName.Length - ".projitems".Length) + ".sln";
                            if (System.IO.File.Exists(solution))
                            {
                                importedProjectPaths.Add(solution);
                                importedProjectFolders.Add(relativeProjFolderPath);
                            }
                        }
                    }
                }
            }

            // Signing key and application icon files are recorded as shared files, so they are
            // copied along with the sources. sharedFolders is assumed non-null whenever
            // sharedFiles is.
            if (App.TargetIsCSharp || App.TargetIsVB)
            {
                if (sharedFiles != null)
                {
                    // Only the first AssemblyOriginatorKeyFile element is read, and its path is
                    // resolved against selectedFolder.
                    int i2 = Strings.Search(fileText, "<AssemblyOriginatorKeyFile>");
                    int i3;
                    if (i2 > -1)
                    {
                        int j2 = Strings.Search(fileText, "</AssemblyOriginatorKeyFile>", i2);
                        if (j2 > -1)
                        {
                            int p = i2 + "<AssemblyOriginatorKeyFile>".Length;
                            string path = fileText.Substring(p, j2 - p).Trim();
                            // A file that does not exist is silently skipped.
                            string path2 = selectedFolder + System.IO.Path.DirectorySeparatorChar + path;
                            if (System.IO.File.Exists(path2))
                            {
                                if (path2.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
                                {
                                    string localRelativeFolder;
                                    string localFullFolder = System.IO.Path.GetDirectoryName(path2);
                                    localRelativeFolder = IOUtility.GetRelativePath(selectedFolder, localFullFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar);
                                    sharedFiles.Add(path2);
                                    sharedFolders.Add(localRelativeFolder);
                                }
                            }
                        }
                    }

                    // Same handling as the key file: the first ApplicationIcon value, resolved
                    // against selectedFolder and added only when it exists.
                    i3 = Strings.Search(fileText, "<ApplicationIcon>");
                    if (i3 > -1)
                    {
                        int j3 = Strings.Search(fileText, "</ApplicationIcon>", i3);
                        if (j3 > -1)
                        {
                            int p = i3 + "<ApplicationIcon>".Length;
                            string path = fileText.Substring(p, j3 - p).Trim();
                            string path2 = selectedFolder + System.IO.Path.DirectorySeparatorChar + path;
                            if (System.IO.File.Exists(path2))
                            {
                                if (path2.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
                                {
                                    string localRelativeFolder;
                                    string localFullFolder = System.IO.Path.GetDirectoryName(path2);
                                    localRelativeFolder = IOUtility.GetRelativePath(selectedFolder, localFullFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar);
                                    sharedFiles.Add(path2);
                                    sharedFolders.Add(localRelativeFolder);
                                }
                            }
                        }
                    }
                }
            }

            // Every Include= in the text is visited; each pass starts one character after the
            // previous hit.
            int index = -1;
            while ((index = Strings.IndexOf(fileText, "Include=", index + 1)) > -1)
            {
                // The word left of Include= names the item type. References, packages, folders,
                // imports and other non-file items are skipped, since they do not point at files
                // to copy.
                string leading = WordReader.ReadLeftWord(fileText, index - 1);
                if (leading == "Reference" || leading == "PackageReference" || leading == "Folder" || leading == "WebReferenceUrl" || leading == "Import" || leading == "AppDesigner" || leading == "BinFile" || leading == "ProjectReference" || leading == "BootstrapperPackage")
                    continue;

                // One Include may hold several ';'-separated entries, and "&amp;" is decoded first
                // so that file names containing '&' resolve.
                List<string> includes = MarkupText.Mid(fileText, "Include", index).Replace("&amp;", "&").Split(';').Select(x => x.Trim()).ToList();

                // "$(MSBuildThisFileDirectory)" is stripped so the rest resolves against
                // selectedFolder, matching the rewrite done for projitems.
                foreach (string include in includes)
                {
                    string filename = include;
                    if (Strings.StartsWith(filename, "$(MSBuildThisFileDirectory)"))
                    {
                        filename = filename.Substring("$(MSBuildThisFileDirectory)".Length);
                    }

                    // must work with subdirs after, or just a file
                    string localFolder;
                    string localFilename;

                    // Splits the include into a folder part and a file part. For the injected
                    // "**\*.*" this gives folder "**" and file "*.*", so localFolder ends in
                    // "\**".
                    int i = filename.LastIndexOf('\\');
                    if (i == -1)
                        i = filename.LastIndexOf('/');
                    if (i > -1)
                    {
                        string folder = filename.Substring(0, i);
                        localFilename = filename.Substring(i + 1);

                        localFolder = selectedFolder + System.IO.Path.DirectorySeparatorChar + folder;
                    }
                    else
                    {
                        localFilename = filename;
                        localFolder = selectedFolder;
                    }

                    // A bare "*" is widened to "*.*" so it also matches names that contain a dot.
                    if (localFilename == "*")
                        localFilename = "*.*";

                    List<string> files = new List<string>();
                    // A folder ending in "\**" means a recursive search from the folder above it,
                    // and build output and project or solution files are then dropped through
                    // IgnoreBuiltFiles. The index is stepped back after RemoveAt so no entry is
                    // skipped.
                    if (Strings.EndsWith(localFolder, "\\**"))
                    {
                        IOUtility.GetFiles(localFolder.Substring(0, localFolder.Length - "\\**".Length), localFilename, files);

                        for (int i2 = 0; i2 < files.Count; i2++)
                        {
                            if (IgnoreBuiltFiles(files[i2]))
                            {
                                files.RemoveAt(i2);
                                i2--;
                            }
                        }
                    }
                    else if (localFilename.Contains("*"))
                    {
                        // A wildcard in the file part alone searches only that folder. A missing
                        // folder yields no files instead of an exception.
                        var rFiles = System.IO.Directory.Exists(localFolder) ? System.IO.Directory.GetFiles(localFolder, localFilename) : new string[0];
                        files.AddRange(rFiles);

                        for (int i2 = 0; i2 < files.Count; i2++)
                        {
                            if (IgnoreBuiltFiles(files[i2]))
                            {
                                files.RemoveAt(i2);
                                i2--;
                            }
                        }
                    }
                    else
                    {
                        // A plain name becomes one candidate path; whether it exists is checked
                        // only later.
                        string file;
                        if (Strings.EndsWithChar(localFolder, System.IO.Path.DirectorySeparatorChar))
                            file = localFolder + localFilename;
                        else
                            file = localFolder + System.IO.Path.DirectorySeparatorChar + localFilename;
                        files.Add(file);
                    }

                    // Each candidate is handled in its own try, so one bad path does not stop the
                    // others from being recorded.
                    for (int i2 = 0; i2 < files.Count; i2++)
                    {
                        try
                        {
                            string mainRF = files[i2];
                            // Relative folders are computed from the full path, so a "..\Lib\X.cs"
                            // include gives a folder such as "..\Lib" for the target layout.
                            mainRF = System.IO.Path.GetFullPath(mainRF);
                            string localRelativeFolder;
                            if (mainRF.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
                            {
                                string localFullFolder = System.IO.Path.GetDirectoryName(mainRF);
                                localRelativeFolder = IOUtility.GetRelativePath(selectedFolder, localFullFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar);
                            }
                            else
                                localRelativeFolder = "";

                            // The project-properties folder is renamed to the target language's
                            // convention. C# uses "Properties" in place of "My Project", including
                            // its subfolders.
                            if (App.TargetIsCSharp)
                            {
                                if (localRelativeFolder == "My Project")
                                    localRelativeFolder = "Properties";
                                else if (Strings.StartsWith(localRelativeFolder, "My Project" + System.IO.Path.DirectorySeparatorChar))
                                    localRelativeFolder = localRelativeFolder.Replace("My Project" + System.IO.Path.DirectorySeparatorChar, "Properties" + System.IO.Path.DirectorySeparatorChar);
                            }
                            else if (App.TargetIsVB)
                            {
                                // VB goes the other way, mapping "Properties" and its subfolders
                                // to "My Project".
                                if (localRelativeFolder == "Properties")
                                    localRelativeFolder = "My Project";
                                else if (Strings.StartsWith(localRelativeFolder, "Properties" + System.IO.Path.DirectorySeparatorChar))
                                    localRelativeFolder = localRelativeFolder.Replace("Properties" + System.IO.Path.DirectorySeparatorChar, "My Project" + System.IO.Path.DirectorySeparatorChar);
                            }

                            // Candidates that do not exist on disk, for example includes of
                            // generated files, are dropped.
                            if (System.IO.File.Exists(mainRF))
                            {
                                string fn = System.IO.Path.GetFileName(mainRF);
                                // Files with the app's project extension become key files, even
                                // for targets other than C# and VB.
                                if (Strings.Ends(fn, App.ProjectFileExtension))
                                {
                                    if (!keyFiles.Contains(mainRF))
                                    {
                                        keyFiles.Add(mainRF);
                                        keyFilesFolders.Add(localRelativeFolder);
                                    }
                                }
                                else if ((App.TargetIsCSharp || App.TargetIsVB))
                                {
                                    // .xaml and .resx files are grouped with the imported paths,
                                    // not the shared files, when that list is supplied.
                                    if ((importedProjectPaths != null) && Strings.Ends(fn, ".xaml"))
                                    {
                                        if (!importedProjectPaths.Contains(mainRF))
                                        {
                                            importedProjectPaths.Add(mainRF);
                                            importedProjectFolders.Add(localRelativeFolder);
                                        }
                                    }
                                    else if ((importedProjectPaths != null) && Strings.Ends(fn, ".resx"))
                                    {
                                        if (!importedProjectPaths.Contains(mainRF))
                                        {
                                            importedProjectPaths.Add(mainRF);
                                            importedProjectFolders.Add(localRelativeFolder);
                                        }
                                    }
                                    else if ((sharedFiles != null) && !sharedFiles.Contains(mainRF))
                                    {
                                        // A file already listed as imported is not added again as
                                        // shared, so each file lands in only one list.
                                        if ((importedProjectPaths == null) || !importedProjectPaths.Contains(mainRF))
                                        {
                                            sharedFiles.Add(mainRF);
                                            sharedFolders.Add(localRelativeFolder);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        finally
        {
            // Removes the first occurrence of the injected wildcard line, so the text handed back
            // through ref matches what came in. This runs even if the walk throws.
            if (_isCoreProject)
            {
                int i = Strings.Search(fileText, @"<Compile Include=""**\*.*"" />" + "\r\n");
                if (i > -1)
                    fileText = fileText.Remove(i, @"<Compile Include=""**\*.*"" />".Length + "\r\n".Length);
            }
        }
    }

    /// <summary>
    /// Returns true for paths under \obj\ or \.vs\, or with solution, project, projitems, shproj,
    /// config, user or similar extensions, so wildcard includes do not pull in build output or
    /// project metadata.
    /// </summary>
    private bool IgnoreBuiltFiles(string path)
    {
        if (Strings.IndexOf(path, "\\obj\\") > -1 || Strings.IndexOf(path, "\\.vs\\") > -1)
            return true;
        if (Strings.Ends(path, ".sln") || Strings.Ends(path, ".csproj") || Strings.Ends(path, ".vbproj") || Strings.Ends(path, ".webinfo") || Strings.Ends(path, ".config") || Strings.Ends(path, ".projitems") || Strings.Ends(path, ".shproj") || Strings.Ends(path, ".suo") || Strings.Ends(path, ".user"))
            return true;
        return false;
    }

    /// <summary>
    /// Builds the target path for a source file inside targetFolder, optionally under
    /// newRelativeFolder. The folder is created only when ensureFolder is true.
    /// </summary>
    protected string GetTargetFilePath(string sourceFilePath, string targetFolder, string newRelativeFolder, bool ensureFolder)
    {
        // localFilenameWithDot is whatever Globals.ReadRightFrom returns for the source path with
        // the project and code file extensions.
        string localFilenameWithDot = Globals.ReadRightFrom(sourceFilePath, App.ProjectFileExtension, App.CodeFileExtension, true, false, false);

        // For WPF projects the application code-behind name is switched to the target language's
        // convention: C# "Application.xaml.cs" becomes "App.xaml.cs", and VB "App.xaml.vb" becomes
        // "Application.xaml.vb".
        if (_isWpfProject)
        {
            if (App.TargetIsCSharp)
            {
                if (Globals.CompareEqual(localFilenameWithDot, "Application.xaml.cs"))
                    localFilenameWithDot = "App.xaml.cs";
            }
            else if (App.TargetIsVB && Globals.CompareEqual(localFilenameWithDot, "App.xaml.vb"))
                localFilenameWithDot = "Application.xaml.vb";
        }

        // A null or empty relative folder puts the file directly in targetFolder.
        if (newRelativeFolder == null || newRelativeFolder.Length == 0)
        {
            return targetFolder + System.IO.Path.DirectorySeparatorChar + localFilenameWithDot;
        }

        string localFolder = targetFolder + System.IO.Path.DirectorySeparatorChar + newRelativeFolder;
        // Folder creation is optional so callers that only compute paths, such as ProjectText,
        // leave the disk untouched.
        if (ensureFolder && !System.IO.Directory.Exists(localFolder))
            System.IO.Directory.CreateDirectory(localFolder);

        return localFolder + System.IO.Path.DirectorySeparatorChar + localFilenameWithDot;
    }

    /// <summary>
    /// Copies each source file into targetFolder, under its matching entry in relativeFolders,
    /// keeping its file name. The two lists are read by index, so relativeFolders must be at least
    /// as long.
    /// </summary>
    protected void CopyFiles(List<string> sourceFilePaths, string targetFolder, List<string> relativeFolders)
    {
        if (sourceFilePaths.Count > 0)
        {
            try
            {
                // Progress is shown per file. The finally block resets it even if a copy throws,
                // and the exception still reaches the caller.
                MainForm.Instance.SetProgressMaximum(sourceFilePaths.Count);
                MainForm.Instance.SetProgressCaption("Copying:");
                for (int i = 0; i < sourceFilePaths.Count; i++)
                {
                    string sourceFilePath = sourceFilePaths[i];
                    MainForm.Instance.SetProgressItem(sourceFilePath, i + 1);

                    FileInfo info = new FileInfo(sourceFilePath);

                    string targetFilePath;

                    // An empty relative folder copies straight into targetFolder; otherwise the
                    // subfolder is created on first use.
                    var localFolderName = relativeFolders[i];
                    if (localFolderName == null || localFolderName.Length == 0)
                    {
                        targetFilePath = targetFolder + System.IO.Path.DirectorySeparatorChar + info.Name;
                    }
                    else
                    {
                        string localFolder = targetFolder + System.IO.Path.DirectorySeparatorChar + localFolderName;
                        targetFilePath = localFolder + System.IO.Path.DirectorySeparatorChar + info.Name;
                        if (!System.IO.Directory.Exists(localFolder))
                            System.IO.Directory.CreateDirectory(localFolder);
                    }

                    IOUtility.FileCopy(sourceFilePath, targetFilePath);
                }
            }
            finally
            {
                MainForm.Instance.ResetProgress();
            }
        }
    }

    /// <summary>
    /// Copies every file under sourceFolder that none of the three lists already covers, skipping
    /// solution, project, symbol and user files and anything under \obj\ or \.vs\. Each file keeps
    /// its position relative to the source folder.
    /// </summary>
    public static void CopyRemainingFiles(string sourceFolder, string targetFolder, List<string> keyFiles, List<string> sharedFiles, List<string> importedProjectPaths)
    {
        List<string> allFiles = new List<string>();
        IOUtility.GetFiles(sourceFolder, "*.*", allFiles);
        for (int i = 0; i < allFiles.Count; i++)
        {
            string sourceFile = allFiles[i];
            // IOUtility.ContainsFile is used for the membership tests, so files already handled by
            // CopyFiles are not copied a second time.
            if (!IOUtility.ContainsFile(keyFiles, sourceFile))
                if (!IOUtility.ContainsFile(sharedFiles, sourceFile))
                    if (!IOUtility.ContainsFile(importedProjectPaths, sourceFile))
                    {
                        FileInfo info = new FileInfo(sourceFile);
                        if (!Globals.CompareEqual(info.Extension, ".sln"))
                            if (!Globals.CompareEqual(info.Extension, ".suo"))
                                if (!Globals.CompareEqual(info.Extension, ".projitems"))
                                    if (!Globals.CompareEqual(info.Extension, ".pdb"))
                                        if (!Globals.CompareEqual(info.Extension, ".csproj"))
                                            if (!Globals.CompareEqual(info.Extension, ".vbproj"))
                                                if (!Globals.CompareEqual(info.Extension, ".shproj"))
                                                    if (!Globals.CompareEqual(info.Extension, ".user"))
                                                        if (Strings.IndexOf(sourceFile, "\\obj\\") <= -1)
                                                            if (Strings.IndexOf(sourceFile, "\\.vs\\") <= -1)
                                                            {
                                                                // The source path is turned into its target path
                                                                // through Globals.ReadRightFrom with sourceFolder
                                                                // and targetFolder.
                                                                string newTrgFilePath = Globals.ReadRightFrom(sourceFile, sourceFolder, targetFolder, false, true, true);
                                                                // The copy is skipped when the mapped path equals
                                                                // the source path, so a file is never copied onto
                                                                // itself.
                                                                if (!Globals.CompareEqual(newTrgFilePath, allFiles[i]))
                                                                {
                                                                    FileInfo info2 = new FileInfo(newTrgFilePath);
                                                                    info2.Directory.Create();
                                                                    IOUtility.FileCopy(sourceFile, newTrgFilePath);
                                                                }
                                                            }
                    }
        }
    }

    /// <summary>
    /// Copies sourceFolder\bin to targetFolder\bin when it exists; any failure is swallowed, so a
    /// missing or locked bin folder does not stop conversion.
    /// </summary>
    protected void CopyBinFolder(string sourceFolder, string targetFolder)
    {
        try
        {
            var source = sourceFolder + System.IO.Path.DirectorySeparatorChar + "bin";
            if (System.IO.Directory.Exists(source))
            {
                var target = targetFolder + System.IO.Path.DirectorySeparatorChar + "bin";
                IOUtility.CopyDirectory(source, target);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// True for a non-empty name ending in ".designer" plus the code extension, except the
    /// Application, Settings and Resources designer files. With a ".cs" extension,
    /// "MainWindow.designer.cs" is true and "Resources.Designer.cs" is false.
    /// </summary>
    public bool IsXamlDesignerFile(string file)
    {
        return file.Length > 0 && (Strings.Ends(file, ".designer" + App.CodeFileExtension) && !Strings.Ends(file, "Application.Designer" + App.CodeFileExtension) && !Strings.Ends(file, "Settings.Designer" + App.CodeFileExtension) && !Strings.Ends(file, "Resources.Designer" + App.CodeFileExtension));
    }

    public string LegacyNonCorePreMSBuildMessage => @"Legacy pre-MSBuild projects are not converted by " + App.ProductName + ". Upgrade this project before converting.";

    /// <summary>
    /// Read the the project text from the source project, and inject the contents of any packages config files referenced in the source project directly into that text.
    /// </summary>
    public void ProjectText(string sourceFolder, string projectFile, string targetFolder, out List<string> keyFiles, out List<string> targetKeyFiles, out bool abort)
    {
        // The out abort is the isVisualStudioProject result from RawProjectText, so it is true for
        // legacy `<VisualStudioProject` files.
        keyFiles = new List<string>();

        List<string> keyFilesFolders = new List<string>();
        List<string> importedProjectPaths = new List<string>();
        List<string> importedProjectFolders = new List<string>();
        List<string> sharedFiles = new List<string>();
        List<string> sharedFolders = new List<string>();
        string sourceText, projectText;
        Encoding encoding;
        RawProjectText(sourceFolder, projectFile, out sourceText, out projectText, out encoding, keyFiles, keyFilesFolders, importedProjectPaths, importedProjectFolders, sharedFiles, sharedFolders, out abort);

        // On abort targetKeyFiles is null, not empty, and keyFiles may be empty because file
        // gathering never ran.
        if (abort)
        {
            targetKeyFiles = null;
            return;
        }

        targetKeyFiles = new List<string>();
        // Each key file maps into targetFolder under its recorded relative folder; ensureFolder is
        // false, so no directories are created here.
        for (int i = 0; i < keyFiles.Count; i++)
            targetKeyFiles.Add(GetTargetFilePath(System.IO.Path.GetFileName(keyFiles[i]), targetFolder, keyFilesFolders[i], false));
    }

    /// <summary>
    /// Same as the overload above but without target paths; the imported and shared lists are
    /// filled and then discarded.
    /// </summary>
    public void ProjectText(string sourceFolder, string projectFile, out List<string> keyFiles, out bool abort)
    {
        keyFiles = new List<string>();
        List<string> keyFilesFolders = new List<string>();
        List<string> importedProjectPaths = new List<string>();
        List<string> importedProjectFolders = new List<string>();
        List<string> sharedFiles = new List<string>();
        List<string> sharedFolders = new List<string>();
        string sourceText, projectText;
        Encoding encoding;

        RawProjectText(sourceFolder, projectFile, out sourceText, out projectText, out encoding, keyFiles, keyFilesFolders, importedProjectPaths, importedProjectFolders, sharedFiles, sharedFolders, out abort);
    }

    /// <summary>
    /// Read the the project text from the source project, and inject the contents of any packages config files referenced in the source project directly into that text.
    /// </summary>
    protected void RawProjectText(string sourceFolder, string projectFile, out string sourceText, out string projectText, out Encoding encoding, List<string> keyFiles, List<string> keyFilesFolders, List<string> importedProjectPaths, List<string> importedProjectFolders, List<string> sharedFiles, List<string> sharedFolders, out bool isVisualStudioProject)
    {
        // The file's encoding is returned so callers can write converted text back in the same
        // encoding.
        IOUtility.ReadAllText(projectFile, out sourceText, out encoding);

        // sourceText stays as read and is what detection and file gathering use; projectText
        // receives the inlined imports.
        projectText = sourceText;

        int i = -1;
        // Each `<Import Project=` is replaced in place by the imported file's text. The search
        // resumes one character after the replaced spot, so imports inside inlined text are
        // expanded too.
        while ((i = Strings.IndexOf(projectText, "<Import Project=", i + 1)) > -1)
        {
            // With App.IgnoreProjectImports set, no import is inlined and projectText equals
            // sourceText.
            if (App.IgnoreProjectImports)
                break;

            string value = MarkupText.Mid(projectText, "<Import Project", i);
            // Values starting with '$' depend on MSBuild properties and are left as they are.
            if (!Strings.StartsWithChar(value, '$'))
            {
                int endIndex;

                // If "/>" appears before the next newline the element is taken as self-closing;
                // otherwise its end is searched for as "</Import>".
                int countIndex = projectText.IndexOf('\n', i);
                int countIndex2 = projectText.IndexOf("/>", i);

                if (countIndex2 > -1 && countIndex2 < countIndex)
                    endIndex = countIndex2;
                else
                    endIndex = Strings.IndexOf(projectText, "</Import>", i);

                if (endIndex > -1)
                {
                    // The import path is resolved against sourceFolder; a file that does not exist
                    // leaves the Import element untouched.
                    string packagesConfigPath = IOUtility.GetAbsolutePath(sourceFolder, value);
                    if (System.IO.File.Exists(packagesConfigPath))
                    {
                        string packageText;
                        IOUtility.ReadAllText(packagesConfigPath, out packageText);

                        int ii = endIndex + "/>".Length;
                        // The span from the element start through two characters past endIndex is
                        // replaced with the imported file's text.
                        projectText = Globals.Replace(projectText, i, ii - i, packageText);
                    }
                }
            }
        }

        // Detection reads sourceText, so the project-kind flags reflect the project file itself
        // and not inlined imports.
        DetectCore(sourceText, out isVisualStudioProject);

        // Legacy files stop here, before any Include processing, and the caller sees the flag
        // through its out parameter.
        if (isVisualStudioProject)
            return;

        ProjectItemText.ReplaceTagItems(ref sourceText, "Include");

        // Gathering also runs on sourceText, so Include entries that exist only in inlined imports
        // are not collected.
        AddImportantProjectFiles(ref sourceText, sourceFolder, keyFiles, keyFilesFolders, importedProjectPaths, importedProjectFolders, sharedFiles, sharedFolders);
    }

    /// <summary>
    /// Resolves the assemblies the project needs into `_assemblyList`. It analyzes references,
    /// copies a local packages folder, picks up NuGet binaries from bin, asks the user about
    /// missing projects, and finally adds SDK defaults. It must run after RawProjectText so the
    /// project-kind flags and `_sdk` are set; abort is true only when the user declines to
    /// continue.
    /// </summary>
    protected void CheckAssemblies(string sourceFolder, string targetFolder, string filenameBase, string projectText, bool detectReferencePaths, string referencePathFile, bool silent, string projectFilePath, out bool abort)
    {
        abort = false;

        List<DotNetProject> notFoundProjects = new List<DotNetProject>();
        List<string> additionalReferencePaths = new List<string>();

        // Extra reference folders come from referencePathFile only when asked for; they are passed
        // to the reference analysis.
        if (detectReferencePaths)
        {
            DetectReferencePaths(referencePathFile, additionalReferencePaths);
        }

        try
        {
            // DotNetReflection.AnalyzeProject receives the assembly set, and the last argument
            // tells it whether this is a .NET Core or `netN.` project.
            DotNetReflection.AnalyzeProject(sourceFolder, projectText, notFoundProjects, additionalReferencePaths, _assemblyList, _isNetCoreAppProject || _isNetProject);

            string fromFolder, toFolder;
            // Deeper relative package paths are checked first, so when several forms appear the
            // one with the most ".." wins. The matching depth is applied from both the source and
            // the target folder.
            if (projectText.Contains("\"..\\..\\..\\packages\\"))
            {
                fromFolder = IOUtility.GetAbsolutePath(sourceFolder, @"..\..\..\packages");
                toFolder = IOUtility.GetAbsolutePath(targetFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar), @"..\..\..\packages");
            }
            else if (projectText.Contains("\"..\\..\\packages\\"))
            {
                fromFolder = IOUtility.GetAbsolutePath(sourceFolder, @"..\..\packages");
                toFolder = IOUtility.GetAbsolutePath(targetFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar), @"..\..\packages");
            }
            else if (projectText.Contains("\"..\\packages\\"))
            {
                fromFolder = IOUtility.GetAbsolutePath(sourceFolder, @"..\packages");
                toFolder = IOUtility.GetAbsolutePath(targetFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar), @"..\packages");
            }
            else if (projectText.Contains("\"packages\\"))
            {
                fromFolder = IOUtility.GetAbsolutePath(sourceFolder, "packages");
                toFolder = IOUtility.GetAbsolutePath(targetFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar), "packages");
            }
            else
            {
                fromFolder = "";
                toFolder = "";
            }

            // The packages folder is copied only for C# and VB targets and only when it exists in
            // the source tree.
            if (App.TargetIsCSharp || App.TargetIsVB)
            {
                if (fromFolder.Length > 0 && System.IO.Directory.Exists(fromFolder))
                {
                    if (toFolder.Length > 0)
                    {
                        IOUtility.CopyDirectory(fromFolder, toFolder);
                    }
                }
            }

            // NuGet-style projects, whether from a packages folder, PackageReference or SDK
            // format, have their built DLLs in bin scanned so package assemblies get resolved.
            if (fromFolder.Length > 0 || projectText.Contains("PackageReference Include") || _isCoreProject || _isNetCoreAppProject || _isNetProject)
            {
                // look for nuget binaries to add to assembly list

                string binFolder = sourceFolder + System.IO.Path.DirectorySeparatorChar + "bin";

                if (System.IO.Directory.Exists(binFolder))
                {
                    List<string> files = new List<string>();
                    string debugOrReleaseFolder = "";

                    // Debug folders at any depth are tried before Release. The first folder with
                    // any DLL wins, and files then holds only that folder's DLLs, since earlier
                    // empty folders added nothing.
                    var allFolders = System.IO.Directory.GetDirectories(binFolder, "Debug", System.IO.SearchOption.AllDirectories);
                    if (allFolders.Length > 0)
                    {
                        foreach (var folder in allFolders)
                        {
                            IOUtility.GetFiles(folder, "*.dll", files);
                            if (files.Count > 0)
                            {
                                debugOrReleaseFolder = folder;
                                break;
                            }
                        }
                    }
                    // Release is searched only when no Debug folder held DLLs, reusing the same
                    // files list.
                    if (debugOrReleaseFolder.Length == 0)
                    {
                        allFolders = System.IO.Directory.GetDirectories(binFolder, "Release", System.IO.SearchOption.AllDirectories);
                        if (allFolders.Length > 0)
                        {
                            foreach (var folder in allFolders)
                            {
                                IOUtility.GetFiles(folder, "*.dll", files);
                                if (files.Count > 0)
                                {
                                    debugOrReleaseFolder = folder;
                                    break;
                                }
                            }
                        }
                    }

                    // Without a Debug or Release folder holding DLLs nothing is added from bin.
                    if (debugOrReleaseFolder.Length > 0)
                    {
                        foreach (var file in files)
                        {
                            var name = new System.IO.FileInfo(file).Name;
                            // The project's own output DLL, named from filenameBase, is skipped so
                            // the project does not reference itself.
                            if (name == filenameBase + ".dll")
                                continue;
                            // DLL names starting with a lowercase letter are skipped, along with
                            // Microsoft.CSharp.dll and anything DotNetReflection.Ignore rejects.
                            if (Char.IsLower(name[0]))
                                continue;
                            if (name == "Microsoft.CSharp.dll")
                                continue;
                            if (DotNetReflection.Ignore(file))
                                continue;

                            // The assembly name is the file name without ".dll", for example
                            // "Newtonsoft.Json.dll" becomes "Newtonsoft.Json".
                            string f = name.Substring(0, name.Length - ".dll".Length);

                            // Shared assemblies are only recorded by name, and the check may
                            // rewrite f through ref. Any other DLL is loaded from its file through
                            // the session's assembly loader.
                            if (_isNetCoreAppProject || _isNetProject)
                            {
                                if (DotNetReflection.IsSharedToLegacyNetCore(ref f))
                                    _assemblyList.Add(f);
                                else
                                {
                                    Session.Current.AssemblyLoader.LoadFrom(file, f, null, out bool added, false);
                                }
                            }
                            else
                            {
                                if (DotNetReflection.IsShared(ref f))
                                    _assemblyList.Add(f);
                                else
                                {
                                    Session.Current.AssemblyLoader.LoadFrom(file, f, null, out bool added, false);
                                }
                            }
                        }
                    }
                }
            }

            // Missing referenced projects are printed under test automation. Otherwise a dialog
            // lists them unless silent is set or the SkipMissingAssemblies option is on.
            if (notFoundProjects.Count > 0)
            {
                if (MainForm.IsTestAutomation)
                {
                    DotNetReflection.ConsoleOutput(notFoundProjects);
                }
                else
                {
                    if (!silent)
                    {
                        if (!Options.Current.SkipMissingAssemblies)
                        {
                            if (App.TargetIsCSharp || App.TargetIsVB)
                            {
                                var projectFileName = System.IO.Path.GetFileName(projectFilePath);
                                // The constructor can report skip, in which case no dialog is
                                // shown and abort stays false. When shown, abort is the inverse of
                                // the form's Continue.
                                using (var form = new NotFoundAssembliesForm(sourceFolder, projectFileName, notFoundProjects, out bool skip))
                                {
                                    if (skip == false)
                                    {
                                        form.ShowDialog((IWin32Window)MainForm.Instance);
                                        abort = !form.Continue;
                                        if (abort)
                                            return;
                                    }
                                }
                            }
                            else
                            {
                                // Targets other than C# and VB pass an empty project file name to
                                // the dialog; the rest of the handling is the same.
                                using (var form = new NotFoundAssembliesForm(sourceFolder, "", notFoundProjects, out bool skip))
                                {
                                    if (skip == false)
                                    {
                                        form.ShowDialog((IWin32Window)MainForm.Instance);
                                        abort = !form.Continue;
                                        if (abort)
                                            return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // SDK projects do not list their framework assemblies, so defaults are added here;
            // non-SDK projects skip this step.
            if (_sdk.Length > 0)
            {
                if (_isNetCoreAppProject || _isNetProject)
                {
                    if (!_assemblyList.Contains(DotNetReflection.CoreDefaultAssemblyName))
                        _assemblyList.Add(DotNetReflection.CoreDefaultAssemblyName);

                    // Per-SDK lists are used only when the core default is the sole entry, meaning
                    // nothing else was resolved.
                    if (_assemblyList.Count == 1)
                    {
                        // TorbeLio._legacyNetShared maps SDK names to lists of DLL file paths;
                        // only the first key equal to `_sdk` is used.
                        var sdks = TorbeLio._legacyNetShared;

                        int i = 0;

                        if (sdks.Count > 0)
                        {
                            foreach (var key in sdks.Keys)
                            {
                                if (Globals.CompareEqual(key, _sdk))
                                {
                                    var list = sdks[key];
                                    foreach (var item in list)
                                    {
                                        if (System.IO.File.Exists(item))
                                        {
                                            var path2 = new System.IO.FileInfo(item);
                                            var name = path2.Name;
                                            var f = name.Substring(0, name.Length - ".dll".Length);
                                            if (!_assemblyList.Contains(f))
                                                _assemblyList.Add(f);
                                            // The counter rises only for listed files that exist,
                                            // so an SDK entry whose files are all missing still
                                            // falls through to the defaults.
                                            i++;
                                        }
                                    }
                                    break;
                                }
                            }
                        }

                        // With no usable SDK entry the user is told, and
                        // DotNetReflection.CoreDefaultAssemblyNames is added instead, but only
                        // when DotNetReflection.SharedAssemblyNames is non-empty.
                        if (i == 0)
                        {
                            MainForm.ShowMessage("No shared assemblies have yet been specified for the .NET Core project sdk '" + _sdk + "', so the converter has resolved some default assemblies instead.\r\n\r\nGo to the 'Default Shared Assemblies' dialog to specify SDKs and associate shared assemblies with the SDKs. This is necessary since SDK project formats do not specify shared assemblies directly.");
                            if (DotNetReflection.SharedAssemblyNames.Length > 0)
                            {
                                foreach (var item in DotNetReflection.CoreDefaultAssemblyNames)
                                {
                                    if (item == DotNetReflection.CoreDefaultAssemblyName)
                                        continue;

                                    // exclude Windows Forms, if this is not a Windows Forms project
                                    if (!_isWinFormsProject)
                                    {
                                        if (item == "System.Windows.Forms")
                                            continue;
                                    }
                                    else
                                    {
                                        // WPF names are filtered only on the Windows Forms branch.
                                        // Since DetectCore never sets both flags, every Windows
                                        // Forms project drops them, while other projects keep
                                        // them.
                                        if (!_isWpfProject)
                                        {
                                            if (item == "PresentationCore" ||
                                                item == "PresentationFramework" ||
                                                item == "System.Windows.Presentation" ||
                                                item == "WindowsBase")
                                                continue;
                                        }
                                    }

                                    if (!_assemblyList.Contains(item))
                                        _assemblyList.Add(item);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // .NET Framework SDK projects always get the GAC default and "System".
                    if (!_assemblyList.Contains(DotNetReflection.GacDefaultAssemblyName))
                        _assemblyList.Add(DotNetReflection.GacDefaultAssemblyName);
                    if (!_assemblyList.Contains("System"))
                        _assemblyList.Add("System");

                    // A count of 2 means only those two defaults are present, so the per-SDK GAC
                    // list is consulted.
                    if (_assemblyList.Count == 2)
                    {
                        // TorbeLio._frameworkGac maps SDK names to assembly names. Unlike the core
                        // branch, entries are counted and added without any file check.
                        var sdks = TorbeLio._frameworkGac;

                        int i = 0;

                        if (sdks.Count > 0)
                        {
                            foreach (var key in sdks.Keys)
                            {
                                if (Globals.CompareEqual(key, _sdk))
                                {
                                    var list = sdks[key];
                                    foreach (var item in list)
                                    {
                                        if (!_assemblyList.Contains(item))
                                            _assemblyList.Add(item);
                                        i++;
                                    }
                                    break;
                                }
                            }
                        }

                        // The fallback mirrors the core branch, skipping the two names already
                        // added and filtering Windows Forms and WPF names the same way.
                        if (i == 0)
                        {
                            MainForm.ShowMessage("No GAC assemblies have yet been specified for the .NET Framework project sdk '" + _sdk + "', so the converter has resolved some default assemblies instead.\r\n\r\nGo to the 'Default Shared Assemblies' dialog to specify SDKs and associate GAC assemblies with the SDKs. This is necessary since SDK project formats do not specify GAC assemblies directly.");

                            foreach (var item in DotNetReflection.GacDefaultAssemblyNames)
                            {
                                if (item == DotNetReflection.GacDefaultAssemblyName)
                                    continue;

                                if (item == "System")
                                    continue;

                                // exclude Windows Forms, if this is not a Windows Forms project
                                if (!_isWinFormsProject)
                                {
                                    if (item == "System.Windows.Forms")
                                        continue;
                                }
                                else
                                {
                                    if (!_isWpfProject)
                                    {
                                        if (item == "PresentationCore" ||
                                            item == "PresentationFramework" ||
                                            item == "System.Windows.Presentation" ||
                                            item == "WindowsBase")
                                            continue;
                                    }
                                }

                                if (!_assemblyList.Contains(item))
                                    _assemblyList.Add(item);
                            }
                        }
                    }
                }
            }
        }
        finally
        {
            // Runs on every exit, including the abort return, so type and loader state from this
            // project does not carry into the next one.
            Session.Current.TypeCache.Reset();
            Session.Current.AssemblyLoader.Reset();
        }
    }
}
