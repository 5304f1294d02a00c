using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


/// <summary>
/// This class holds up to two textual replacement locations and is used specifically
/// to hold the locations of a .h file and correponding .cpp file for method declarations
/// and definitions.
/// </summary>
class ReplacementLocations {
    public int FirstReplacementStart { get; private set; } = -1;  // -1 indicates no asssignment made
    public int FirstReplacementEnd { get; private set; } = -1;
    public int SecondReplacementStart { get; private set; } = -1;  // -1 indicates no asssignment made
    public int SecondReplacementEnd { get; private set; } = -1;  // -1 indicates no asssignment made


    public ReplacementLocations() { }


    public ReplacementLocations(string str, string typeName) {
        if (TextSearch.WordLocator.GetIndexesOf_WholeWord_CaseSensitive(str, typeName, out int start, out int end)) {
            this.SecondReplacementStart = start;
            this.SecondReplacementEnd = end;
        }
        else if (TextSearch.WordLocator.GetIndexesOf_FirstWordAt_CaseSensitive(str, typeName, out int start2, out int end2)) {
            this.FirstReplacementStart = start2;
            this.FirstReplacementEnd = end2;
        }
    }

    public ReplacementLocations(int start2, int end2) {
        this.SecondReplacementStart = start2;
        this.SecondReplacementEnd = end2;
    }

    public ReplacementLocations(int start1, int end1, int start2, int end2) {
        this.FirstReplacementStart = start1;
        this.FirstReplacementEnd = end1;
        this.SecondReplacementStart = start2;
        this.SecondReplacementEnd = end2;
    }

    /// <summary>
    /// Returns a shallow copy of this object.
    /// </summary>
    public ReplacementLocations Clone => (ReplacementLocations)this.MemberwiseClone();

    /// <summary>
    /// This method marks the second file's replacement as not existing.
    /// </summary>
    public void ClearSecondFileReplacementFlag() {
        this.SecondReplacementStart = -1;
        this.SecondReplacementEnd = -1;
    }

    /// <summary>
    /// Returns a boolean indicating whether or not the first file has a replacement location specified.
    /// </summary>
    public bool FirstFileContainsReplacementLocation {
        get { return this.FirstReplacementStart > -1 || this.FirstReplacementEnd > -1; }
    }

    /// <summary>
    /// Returns a boolean indicating whether or not the second file has a replacement location specified.
    /// </summary>
    public bool SecondFileContainsReplacementLocation {
        get { return this.SecondReplacementEnd > -1 || this.SecondReplacementStart > -1; }
    }

    /// <summary>
    /// If the second location has a start, it is copied into the second location's end and the
    /// start is reset to -1.  Otherwise the same is done for the first location.
    /// </summary>
    public void MoveStartToEnd() {
        if (this.SecondReplacementStart > -1) {
            this.SecondReplacementEnd = this.SecondReplacementStart;
            this.SecondReplacementStart = -1;
        }
        else if (this.FirstReplacementStart > -1) {
            this.FirstReplacementEnd = this.FirstReplacementStart;
            this.FirstReplacementStart = -1;
        }
    }
}


static class FileInserts {
    public const string DorbevoProcessOnlyInsertFlag = "Dorbevo Process Only Start";
    public const string DorbevoProcessOnlyEndInsertFlag = "Dorbevo Process Only End";
    public const string DorbevoProcessOnlySuspendStartFlag = "Dorbevo Process Only Suspend Start";
    public const string DorbevoProcessOnlySuspendEndFlag = "Dorbevo Process Only Suspend End";
    public const string DorbevoHeaderEndFlag = "Dorbevo Header File End";



    // This hash set contains the upper-case names of the header files whose
    // contents were inserted for a full conversion.
    static readonly HashSet<string> usedHeaders = new HashSet<string>();


    // This dictionary contains, for each file (keyed by its path without extension),
    // the upper-case full paths of the header files already inserted into it, so that
    // an include is only expanded once per file.
    static readonly Dictionary<string, HashSet<string>> includedFiles = new Dictionary<string, HashSet<string>>();


    // This field contains the complete path text for all folders in which the user
    // located a header file.  These folders are searched for later includes.
    static readonly HashSet<string> currentProjectIncludedHeaderFolderPaths = new HashSet<string>();


    // This list contains the names of the files added to the current conversion.
    static readonly List<string> currentConversionFiles = new List<string>();


    // This hash set contains the include names the user chose not to locate.
    static readonly HashSet<string> ignoredIncludes = new HashSet<string>();



    public static void Clear() {
        usedHeaders.Clear();
        includedFiles.Clear();
        currentConversionFiles.Clear();
        ignoredIncludes.Clear();
    }


    static void AddUsedHeader(string curFileName) {
        if (!usedHeaders.Contains(curFileName.ToUpper()))
            usedHeaders.Add(curFileName.ToUpper());
    }

    public static bool BeenUsed(string curFileName) {
        return usedHeaders.Contains(curFileName.ToUpper());
    }

    /// <summary>
    /// This method adds a file name to the set of all include files found
    /// associated with files added to the conversion project by the tool user.
    /// </summary>
    public static void AddFileToCurrentConversionIncludeSet(string curFileName) {
        currentConversionFiles.Add(curFileName);
    }



    /// <summary>
    /// Returns a boolean indicating whtehr or not the passed in string contains
    /// one of the header file extensions.
    /// </summary>
    public static bool IsHeaderFile(string str) {
        if (Utilities.StringEndsWith(str, -1, ".h", false, false, false) ||
            Utilities.StringEndsWith(str, -1, ".hpp", false, false, false) ||
            Utilities.StringEndsWith(str, -1, ".inc", false, false, false) ||
            Utilities.StringEndsWith(str, -1, ".hh", false, false, false) ||
            Utilities.StringEndsWith(str, -1, ".hxx", false, false, false) ||
            Utilities.StringEndsWith(str, -1, ".h++", false, false, false))
            return true;

        return false;
    }

    public static void ParseFilePathAndExtensionForHeaderFile(string path, out string fileName, out string extension) {
        int lastIndex = path.LastIndexOf('.');
        if (lastIndex > -1) {
            fileName = Finder.LastWordFrom(path.Substring(0, lastIndex), -1);
            extension = path.Substring(lastIndex);
        }
        else {
            fileName = Finder.LastWordFrom(path, -1);
            extension = "";
        }
    }


    /// <summary>
    /// This method expands an include directive: it locates the header file and inserts its
    /// lines, framed by marker lines, into the List of lines after the specified index.
    /// </summary>
    public static void InsertIncludedHeaderFile(ref string curLine, List<string> filesLines, int insertLocation, string curFilePathText, string curFolderPathText, bool isIncludedFile, Stack<FileInfo> includedFileProcessList, out bool skipConversion, bool ignorePragmaOnce, List<string> processedFilesCurrent) {
        skipConversion = false;

        // See if this line is an include preprocessor directive.
        if (Utilities.StringStartsWith(curLine, 0, "#include", true, true, true)) {
            string includeName = curLine.Trim().Substring("#include".Length).Trim();

            // We don't do anything with includes without file extensions.  These should be
            // handled in some other mechanism such as making a template for includes without
            // file extensions.
            if (includeName.IndexOf('.') == -1) {
                curLine = "ignore";
                return;
            }

            string curFilePathNoExtension;
            int dotIndex = curFilePathText.LastIndexOf('.');
            if (dotIndex > -1) {
                curFilePathNoExtension = curFilePathText.Substring(0, dotIndex);
            }
            else {
                curFilePathNoExtension = curFilePathText;
            }

            // Strips the delimiter pair around the name, as the quotes in "a/b.h" or the angle
            // brackets in <a/b.h>, leaving a/b.h; the name is already known to contain a dot, so
            // it has at least one character.
            includeName = includeName.Substring(1, includeName.Length - 2).Trim();
            string headerFileName;
            string headerFileExtension;
            ParseFilePathAndExtensionForHeaderFile(includeName, out headerFileName, out headerFileExtension);

            // Do not process standard headers here.  They are processed later in a different location.
            if (IsSkippedStandardHeader(headerFileName)) {
                curLine = "ignore";
                return;
            }

            // Skip this header if the user chose to ignore it.
            if (ignoredIncludes.Contains(includeName)) {
                SettingsForm.RecordException(ExceptionID.FollowingIncludeDirectiveIgnored);
                curLine = LineComments.CommentOut(curLine);
                return;
            }

            // Detect infinite recursive includes.
            if (includedFileProcessList.Count > 0) {
                FileInfo[] filesArray = new FileInfo[includedFileProcessList.Count];
                includedFileProcessList.CopyTo(filesArray, 0);
                for (int j = 0; j < filesArray.Length; j++) {
                    // FileInfo.Name has no folder part, so this only matches includes written
                    // without a path.
                    if (filesArray[j].Name == includeName) {
                        curLine = "ignore";
                        return;
                    }
                }
            }

            // A companion header shares its base name with the file that includes it, as Widget.h
            // included from Widget.cpp; such a header is converted with the file instead of being
            // treated as process-only.
            bool isCompanionHeader = Utilities.EndsWithFileName(curFilePathNoExtension, headerFileName);
            string includeFolderPath;
            string fileNameWithExtension = ParseOutFilePath(includeName, out includeFolderPath);
            bool fileHasSourcePath = includeFolderPath.Length > 0;
            string headerFileFullPath;

            // First, look in the current project directory.
            bool fileFound = FileLocationIsKnown(Settings.CurrentProjectDirectoryPath, includeName, fileHasSourcePath, includeFolderPath, fileNameWithExtension, out headerFileFullPath);

            // If not found in the project directory, then check the folder of the file currently being included.
            if (!fileFound && includedFileProcessList.Count > 0)
                fileFound = FileLocationIsKnown(includedFileProcessList.Peek().DirectoryName, includeName, fileHasSourcePath, includeFolderPath, fileNameWithExtension, out headerFileFullPath);

            // Next, look in the source folder.
            if (!fileFound)
                fileFound = FileLocationIsKnown(Settings.SourceFolderPath, includeName, fileHasSourcePath, includeFolderPath, fileNameWithExtension, out headerFileFullPath);

            // Next, look for the header file in the current include folder path selected by the user.
            if (!fileFound)
                fileFound = FileLocationIsKnown(Settings.CurrentIncludeFolderPath, includeName, fileHasSourcePath, includeFolderPath, fileNameWithExtension, out headerFileFullPath);

            // Check an include that is itself a path.
            if (!fileFound) {
                // Only includes that carry a folder part are tested as paths of their own; a bare
                // name would be tested against the process's working directory.
                if ((includeName.IndexOf('/') > -1) || includeName.Contains(@"\")) {
                    if (SystemIncludeFile(includeName)) {
                        curLine = "ignore";
                        return;
                    }
                    if (File.Exists(includeName)) {
                        headerFileFullPath = includeName;
                        fileFound = true;
                    }
                }
            }

            // Resolve a relative include against the current folder.
            if (!fileFound && curFolderPathText.Length > 0 && includeName.Contains("..")) {
                string tempHeaderFilePath = Path.GetFullPath(Path.Combine(curFolderPathText, includeName));
                if (tempHeaderFilePath.Length > 0 && File.Exists(tempHeaderFilePath)) {
                    fileFound = true;
                    headerFileFullPath = tempHeaderFilePath;
                }
            }

            // Search in user provided folders for folders to find the code files.
            if (!fileFound) {
                List<string> userProvidedFolders = TorbeLio.AdditionalIncludeFolders;
                for (int i2 = 0; i2 < userProvidedFolders.Count; i2++) {

                    // Get the current folder.
                    string curFolder = userProvidedFolders[i2].TrimEnd('\\').TrimEnd('/');

                    // Expand the path for the current folder if it is relative.
                    if (curFolder.Contains("..")) {
                        curFolder = Path.GetFullPath(Path.Combine(curFolderPathText, curFolder));
                    }

                    // Verify that the folder exists.
                    if (Directory.Exists(curFolder)) {
                        // Check up the tree for a relative include.
                        if (includeName.Contains("..")) {
                            string up = Path.GetFullPath(Path.Combine(curFolder, includeName));
                            if (up.Length > 0 && File.Exists(up)) {
                                fileFound = true;
                                headerFileFullPath = up;
                                break;
                            }
                        }

                        if (!fileFound) {
                            // Check down the tree for the file name.
                            string[] foundFilePaths = Directory.GetFiles(curFolder, fileNameWithExtension, SearchOption.AllDirectories);
                            if (foundFilePaths != null && foundFilePaths.Length > 0) {
                                fileFound = true;
                                headerFileFullPath = foundFilePaths[0];
                                break;
                            }

                            // Ensure it is blank that way we don't try to process a file that
                            // was not found.
                            headerFileFullPath = "";
                        }
                    }
                }
            }

            // Check for the file in the found folders.
            if (!fileFound) {
                // These are folders where the user located headers earlier, so a header that sits
                // beside one already found is picked up without asking again.
                foreach (string curPath in currentProjectIncludedHeaderFolderPaths) {
                    string[] files = Directory.GetFiles(curPath.TrimEnd('\\').TrimEnd('/'), fileNameWithExtension, SearchOption.AllDirectories);
                    if (files != null && files.Length > 0) {
                        fileFound = true;
                        headerFileFullPath = files[0];
                        break;
                    }
                    headerFileFullPath = "";
                }
            }

            // With prompting turned off, an include that cannot be found is commented out and
            // recorded, and the conversion goes on.
            if (!fileFound && !Options.Current.PromptForUnfoundIncludes) {
                SettingsForm.RecordException(ExceptionID.FollowingIncludeDirectiveIgnored);
                curLine = LineComments.CommentOut(curLine);
                return;
            }

            // Here we will break out of the overall logic use in order to avoid
            // asking the user if they want to look for a different version of
            // a header file that apparently has a similar name since the header
            // file being used is actually located in a system header file folder.
            if (fileFound && SystemIncludeFile(headerFileFullPath)) {
                curLine = "ignore";
                return;
            }

            // Here we will attempt to ask for the path of the file that was not found so
            // that we can have a chance at finding the path text automatically for
            // the next time one of these unknown includes is found.
            if (!fileFound) {
                bool bSuccess = false;
                // Keeps asking until the user picks a file with the right name outside the system
                // folders, or cancels; cancelling either ends the whole conversion or ignores this
                // include for the rest of the run.
                do {
                    string fileExtension;
                    // The extension serves only as the dialog's file filter; a name without a dot
                    // falls back to ".h".
                    int lastIndex = fileNameWithExtension.LastIndexOf('.');
                    if (lastIndex > -1)
                        fileExtension = fileNameWithExtension.Substring(lastIndex);
                    else
                        fileExtension = ".h";
                    string message;
                    if (curFilePathText.Length > 0) {
                        if (includedFileProcessList.Count > 0) {
                            var fileNames = curFilePathText;
                            FileInfo[] filesArray = new FileInfo[includedFileProcessList.Count];
                            includedFileProcessList.CopyTo(filesArray, 0);
                            for (int j = 0; j < filesArray.Length; j++) {
                                // Joins the names of the headers being expanded onto the file
                                // path, so the message shows the chain of includes that led here.
                                fileNames += @"\" + filesArray[j].Name;
                            }
                            message = "Find the File: " + fileNameWithExtension + " (referenced from " + fileNames + ")";
                        }
                        else {
                            message = "Find the File: " + fileNameWithExtension + " (referenced from " + curFilePathText + ")";
                        }
                    }
                    else {
                        message = "Find the File: " + fileNameWithExtension;
                    }
                    var tDialogTitle = fileNameWithExtension + "|" + fileNameWithExtension;
                    headerFileFullPath = Dialogs.LocateHeaderFile(message, tDialogTitle, fileExtension, Settings.CurrentIncludeFolderPath, "", Dialogs.OwnerForm);
                    if (headerFileFullPath.Length > 0) {
                        var headerFileInfo = new FileInfo(headerFileFullPath);
                        // The picked file must have the requested name; a file with another name
                        // only produces a message and the dialog opens again.
                        if (Utilities.EndsWithFileName(headerFileInfo.Name, fileNameWithExtension)) {
                            if (SystemIncludeFile(headerFileFullPath)) {
                                if (!Dialogs.AskYesNo(Dialogs.OwnerForm, "The header file selected is located in a system header file folder (" + headerFileFullPath + ") and will be ignored." + "  Would you like to continue searching for a non-system version of " + fileNameWithExtension + "?", true)) {
                                    curLine = "ignore";
                                    return;
                                }
                            }
                            else {
                                bSuccess = true;
                                // The chosen folder becomes the default for the next dialog and is
                                // added to the folders searched automatically, so later includes
                                // from the same folder are found without a prompt.
                                Settings.CurrentIncludeFolderPath = headerFileInfo.DirectoryName;
                                currentProjectIncludedHeaderFolderPaths.Add(headerFileInfo.DirectoryName);
                            }
                        }
                        else {
                            Dialogs.ShowMessage("The header file selected (" + headerFileInfo.Name + ") does not match the include file you need to find (" + fileNameWithExtension + ").");
                        }
                    }
                    else {
                        if (!Dialogs.AskYesNo(Dialogs.OwnerForm, "Continue the conversion?", true)) {
                            skipConversion = true;  // <- Flags the entire conversion as needing to be skipped
                            return;
                        }
                        // Remembered by include text, so later directives with the same text are
                        // commented out without asking again.
                        ignoredIncludes.Add(includeName);
                        SettingsForm.RecordException(ExceptionID.FollowingIncludeDirectiveIgnored);
                        curLine = LineComments.CommentOut(curLine);
                        return;
                    }
                } while (!bSuccess);
            }

            // Ensure there is at least an empty hash set object in the dictionary for
            // the current file being processed.
            if (!includedFiles.ContainsKey(curFilePathNoExtension)) includedFiles.Add(curFilePathNoExtension, new HashSet<string>());

            // Validate that the include file hasn't already been inserted into the current file.
            if (includedFiles[curFilePathNoExtension].Contains(headerFileFullPath.ToUpper())) {
                curLine = "ignore";
                return;
            }

            includedFiles[curFilePathNoExtension].Add(headerFileFullPath.ToUpper());

            bool processOnly = false;
            bool processOnlySuspend = false;
            bool convertHeader = false;

            // Decides how the inserted lines are framed. Process-only lines sit inside start and
            // end markers; a companion header inside an included file gets the suspend markers and
            // is converted; other headers are converted once, and later copies are process-only.
            if (isIncludedFile) {
                if (isCompanionHeader) {
                    processOnlySuspend = true;
                    convertHeader = true;
                }
            }
            else if (currentConversionFiles.Contains(fileNameWithExtension)) {
                processOnly = true;
            }
            else if (isCompanionHeader || ignorePragmaOnce) {
                convertHeader = true;
            }
            else if (Options.Current.PreservePragmaOnceOnACaseByCaseBasis || Options.Current.AddPragmaOnceToAtLeastOneFile || curFilePathText.Length == 0) {
                // A header already converted, whether through the file list or through the
                // used-header set, is inserted again only as process-only, so its code is not
                // emitted twice.
                if (processedFilesCurrent != null && processedFilesCurrent.Contains(curFilePathNoExtension.ToUpper())) {
                    processOnly = true;
                }
                else if (BeenUsed(fileNameWithExtension)) {
                    processOnly = true;
                }
                else {
                    convertHeader = true;
                }
            }
            else {
                processOnly = true;
            }

            // Recorded before insertion so that later includes of the same header name are
            // process-only.
            if (convertHeader) {
                AddUsedHeader(fileNameWithExtension);
            }

            var fileInfo = new FileInfo(headerFileFullPath);

            // The file stays on the stack while its inserted lines are processed.
            includedFileProcessList.Push(fileInfo);

            // Read in the contents of the header file and push each of it's lines one by
            // one into the overall lines list (inserted at the line where the include
            // directive was found).
            string fileText;
            GeneralUtilities.ReadFileContents(headerFileFullPath, out fileText);

            // Perform the following line for string replacing.
            StringReplacements.ApplyReplacements(ref fileText);

            var headerLines = new List<string>(Utilities.GetLinesOfText(fileText));
            LinePreprocessor.PrepareLines(headerLines);

            // Each insert goes one place past the previous one, so the start marker, the header
            // lines and the end markers follow the directive in order; for example, at index 10
            // with processOnly and two header lines, the lines land at 11 to 15.
            int insertOffset = 0;
            if (processOnly) {
                insertOffset++;
                filesLines.Insert(insertLocation + insertOffset, App.MarkerPrefix + DorbevoProcessOnlyInsertFlag);  // ProcessOnly specifier
            }
            else if (processOnlySuspend) {
                insertOffset++;
                filesLines.Insert(insertLocation + insertOffset, App.MarkerPrefix + DorbevoProcessOnlySuspendStartFlag);  // ProcessOnlySuspend specifier
            }

            // Add inserted comments that specify the name of the file being converted if the
            // appropriate preference has been specified.
            if (Options.Current.ShowDebugDetails && (!processOnly)) {
                insertOffset++;
                filesLines.Insert(insertLocation + insertOffset, App.MarkerPrefix + "Dorbevo Original File Option Start:" + includeName);
            }

            for (int i = 0; i < headerLines.Count; i++) {
                // Removes any carriage return still left on a line.
                headerLines[i] = headerLines[i].TrimEnd('\r');
                insertOffset++;
                filesLines.Insert(insertLocation + insertOffset, headerLines[i]);
            }

            if (processOnly) {
                insertOffset++;
                filesLines.Insert(insertLocation + insertOffset, App.MarkerPrefix + DorbevoProcessOnlyEndInsertFlag);  // ProcessOnlyEnd specifier
            }
            else if (processOnlySuspend) {
                insertOffset++;
                filesLines.Insert(insertLocation + insertOffset, App.MarkerPrefix + DorbevoProcessOnlySuspendEndFlag);  // ProcessOnlySuspendEnd specifier
            }

            // Post-Inserted insert messages.
            insertOffset++;
            // The header end marker is always written, whatever markers framed the header above.
            filesLines.Insert(insertLocation + insertOffset, App.MarkerPrefix + DorbevoHeaderEndFlag);
            if (Options.Current.ShowDebugDetails && (!processOnly)) {
                insertOffset++;
                filesLines.Insert(insertLocation + insertOffset, App.MarkerPrefix + "Dorbevo Original File Option End:" + includeName);
            }

            // The directive itself is replaced by "ignore", since its header now follows it in the
            // list.
            curLine = "ignore";

        }
    }

    /// <summary>
    /// Tests the folder plus the include text, then, for an include with a folder part, the same
    /// relative folder under the given folder or one of its parents. An empty folder path always
    /// returns false with an empty out path.
    /// </summary>
    private static bool FileLocationIsKnown(string folderPath, string includeName, bool fileHasSourcePath, string includeFolderPath, string fileNameWithExtension, out string headerFileFullPath) {
        if (folderPath.Length > 0) {

            // Search for the file within the passed in folder.
            string pathToTest = folderPath.TrimEnd('/', '\\') + Path.DirectorySeparatorChar + includeName;
            if (File.Exists(pathToTest)) {
                headerFileFullPath = pathToTest;
                return true;
            }

            // Search for the file in a related folder of the currently selected folder for selecting include files since there might be
            // matching internal structure.  The basic idea would be that if the user selects, "Project_v1/Folder1" and the code being 
            // searched is referenced from  "Project_v2/Folder1/subFolder2" to search for the header file in "Project_v1/Folder1/subFolder2".
            if (fileHasSourcePath) {
                // Lets a header be found in a parallel copy of the tree: given Project_v1\Folder1
                // and an include subFolder2/a.h, Project_v1\Folder1\subFolder2\a.h is tried.
                string extractFolder = ExtractFolder(folderPath, includeFolderPath);
                if (extractFolder.Length > 0) {
                    pathToTest = extractFolder + Path.DirectorySeparatorChar + fileNameWithExtension;
                    if (File.Exists(pathToTest)) {
                        headerFileFullPath = pathToTest;
                        return true;
                    }
                }
            }

        }

        headerFileFullPath = "";
        return false;
    }

    /// <summary>
    /// Returns true for a standard header that is not set to be converted, or for a header on the
    /// configured ignore list; names are compared in lower case.
    /// </summary>
    private static bool IsSkippedStandardHeader(string headerFileName) {

        // Convert the header file name to be lower case.
        string lowerPath = headerFileName.ToLower();

        // Standard include files are skipped unless configured to be converted.
        if (OtherStandardMappings.IsStandardIncludeFile(lowerPath) && !TorbeLio.IsStandardHeaderConverted(lowerPath))
            return true;

        // Check the configured list of headers to skip.
        if (TorbeLio.IsHeaderIgnored(lowerPath))
            return true;

        return false;
    }

    /// <summary>
    /// Matches by substring anywhere in the path, so any path holding one of these folder names
    /// counts as a system include.
    /// </summary>
    private static bool SystemIncludeFile(string headerFilePath) {
        if (headerFilePath.Contains("Microsoft SDKs") || headerFilePath.Contains("Microsoft Visual Studio") || headerFilePath.Contains("Microsoft SQL Server")) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// This method returns the folder formed by joining the includePathText parameter,
    /// or one of its parent folders, with the relative folder in sourceFilePath, if
    /// that folder exists.  Otherwise a blank string will be returned.
    /// </summary>
    static string ExtractFolder(string includePathText, string sourceFilePath) {
        // Ensure all slashes match.
        includePathText = includePathText.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar);
        sourceFilePath = sourceFilePath.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar);

        // Collapse doubled separators.
        includePathText = includePathText.Replace(Path.DirectorySeparatorChar.ToString() + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar.ToString());
        sourceFilePath = sourceFilePath.Replace(Path.DirectorySeparatorChar.ToString() + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar.ToString());

        // Check if this is a direct match. This is typically the case where
        // the user has selected a project folder structure already.
        if (StringUtilities.EndsWith(includePathText, sourceFilePath)) return includePathText;

        // Iterate of up the folder tree and check if there is
        // a match for the path text.
        string pathToTest = includePathText;
        // Starts at the last index so the first backward search for a separator covers the whole
        // path.
        int lastSlashIndex = pathToTest.Length - 1;
        do {
            if (Directory.Exists(pathToTest + Path.DirectorySeparatorChar + sourceFilePath)) {
                return pathToTest + Path.DirectorySeparatorChar + sourceFilePath;
            }

            // The match was not found so move up one folder.
            lastSlashIndex = pathToTest.LastIndexOf(Path.DirectorySeparatorChar, lastSlashIndex - 1);
            if (lastSlashIndex > -1) pathToTest = pathToTest.Substring(0, lastSlashIndex);

        } while (lastSlashIndex > -1);
        return "";
    }

    /// <summary>
    /// This method will parse an include file path into its folder and file name
    /// components.  The file name will be returned and the folder path will be sent
    /// back in a parameter.
    /// </summary>
    public static string ParseOutFilePath(string path, out string filePath) {
        // Splits at whichever separator comes last, so "a\b/c.h" and "a/b\c.h" both give c.h.
        int backslashIndex = StringUtilities.LastIndexOf(path, "\\");
        int slashIndex = path.LastIndexOf('/');
        int lastIndex;
        if (backslashIndex > slashIndex)
            lastIndex = backslashIndex;
        else if (slashIndex > backslashIndex)
            lastIndex = slashIndex;
        else
            lastIndex = -1;

        // A path ending in a separator, as "a/", is returned whole with an empty folder.
        if (lastIndex > -1 && lastIndex < path.Length - 1) {
            filePath = path.Substring(0, lastIndex);
            return path.Substring(lastIndex + 1).Trim();
        }

        filePath = "";
        return path;
    }
}



/// <summary>
/// This class holds the methods related to working with and manipulating the C++ entities.
/// </summary>
static class Finder {
    readonly static char[] InvalidTypenameCharacters = new char[] { ' ', '{', '}', '[', ']', '(', ')', '=', ',', '/', '<', '>', '+', '*', '-', ';',
                                                                    ':', '"', '^', '~', '#', '%', '&', '|', '\'', '\\', '?', '!', '`' };


    /// <summary>
    /// Letters, '_' and '@' may start a word; digits may not, so this test is stricter than the
    /// next one.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool CharIsWordCharacter(char c) {
        if (CharIsLetter(c)) {
            return true;
        }
        else if (c == '_') {
            return true;
        }
        else if (c == '@') {
            return true;
        }
        return false;
    }


    [System.Diagnostics.DebuggerStepThrough()]
    public static bool CharIsWordCharacterOrNumber(char c) {
        return (CharIsLetter(c) || char.IsDigit(c) || (c == '_'));
    }


    /// <summary>
    /// Every character above 127 counts as a letter, along with '$', so non-ASCII identifiers stay
    /// whole words; the NUL character never does.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool CharIsLetter(char c) {
        if (c == 0) {
            return false;
        }
        if (c == '$') {
            return true;
        }
        else if (c > 127) {
            return true;
        }
        return char.IsLetter(c);
    }


    [System.Diagnostics.DebuggerStepThrough()]
    public static bool StringIsValidTypename(string str) {
        if (str.Length == 0) {
            return false;
        }

        if (char.IsDigit(str[0])) {
            return false;
        }

        if (App.LanguageIsCPlusPlus) {
            // C++ "::" and "->" are treated as dots so that qualified names pass the
            // invalid-character test; for example "std::vector" is checked as "std.vector".
            str = str.Replace("::", ".").Replace("->", ".");
        }

        int lastAtIndex = str.LastIndexOf('@');
        // An '@' may only open the name or follow a dot; "a.@b" passes while "a@b" fails.
        if (lastAtIndex > 0 && str[lastAtIndex - 1] != '.') {
            return false;
        }

        if (str.Trim().IndexOfAny(InvalidTypenameCharacters) > -1) {
            return false;
        }

        return true;
    }


    /// <summary>
    /// Returns the run of letters, digits and '_' that ends at the last non-whitespace character at
    /// or before lastIndex, starting at an '@' if one is met. Returns "" when only whitespace
    /// remains or the last character is not part of a word.
    /// </summary>
    public static string FindLastWordAndPunctuation(string text, int lastIndex = -1) {
        if (lastIndex == -1) {
            lastIndex = text.Length - 1;
        }

        int startIndex = -1;
        for (int i = lastIndex; i > -1; i--) {
            if ((text[i] != ' ') && (text[i] != '\t') && (text[i] != '\r') && (text[i] != '\n')) {
                startIndex = i;
                break;
            }
        }

        if (startIndex == -1)
            return "";

        for (int j = startIndex; j > -1; j--) {
            if (text[j] == '@') {  // For a special case where the start of a type name is @ (C# only).
                return text.Substring(j, 1 + startIndex - j);
            }
            if (!CharIsLetter(text[j]) && !char.IsDigit(text, j) && (text[j] != '_')) {
                if (startIndex > j) {
                    return text.Substring(j + 1, startIndex - j);
                }
                return "";
            }
        }
        if (startIndex == (text.Length - 1)) {
            return text;
        }
        else {
            return text.Substring(0, (startIndex + 1));
        }
    }


    /// <summary>
    /// Like FindLastWordAndPunctuation, except that qualified names are kept whole: going
    /// backwards, '.', and in C++ also "::" and "-&gt;", do not stop the word, so "x = a::b" gives
    /// "a::b".
    /// </summary>
    public static string LastWordFrom(string text, int lastIndex = -1) {
        if (lastIndex == -1) {
            lastIndex = text.Length - 1;
        }

        int startIndex = -1;
        for (int i = lastIndex; i > -1; i--) {
            if ((text[i] != ' ') && (text[i] != '\t') && (text[i] != '\r') && (text[i] != '\n')) {
                startIndex = i;
                break;
            }
        }
        if (startIndex == -1)  // If only whitespace was found.
            return "";

        for (int j = startIndex; j > -1; j--) {
            if (!CharIsLetter(text[j]) && !char.IsDigit(text[j]) && (text[j] != '_')) {
                if (App.LanguageIsCPlusPlus) {
                    // Steps back over the first character of the operator, so both characters of
                    // "::" are passed.
                    if (j > 0 && text[j - 1] == ':' && text[j] == ':') {
                        j--;
                        continue;
                    }
                    if (j > 0 && text[j - 1] == '-' && text[j] == '>') {
                        j--;
                        continue;
                    }
                    if (text[j] == '@') {  // For a special case where the start of a type name is @.
                        // An '@' after a separator belongs to the qualified name and the scan goes
                        // on; in any other place it opens the word.
                        if (j > 1 && text[j - 1] != '.' && !(text[j - 2] == ':' && text[j - 1] == ':') && !(text[j - 2] == '-' && text[j - 1] == '>')) {
                            return text.Substring(j, 1 + startIndex - j);
                        }
                        continue;
                    }
                    if (j > 0 && text[j] == '.') {
                        continue;
                    }
                }
                else {
                    if (text[j] == '@') {  // For a special case where the start of a type name is @ (C# only).
                        if (j > 1 && text[j - 1] != '.') {
                            return text.Substring(j, 1 + startIndex - j);
                        }
                        continue;
                    }
                    if (j > 0 && text[j] == '.') {
                        continue;
                    }
                }
                if (startIndex > j) {
                    return text.Substring(j + 1, startIndex - j);
                }
                return "";
            }
        }
        // When the scan reaches the start of the text, the word is every character up to
        // startIndex.
        if (startIndex == (text.Length - 1)) {
            return text;
        }
        else {
            return text.Substring(0, (startIndex + 1));
        }
    }


    /// <summary>
    /// This method tests the index passed in to determine if their is a '-&gt;' or '::' operator before it, or if there is
    /// a '.' op[erator before it.  Either case will return true, else it will return false.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static bool DoubleColonOrDotOpBefore(string text, int index) {
        if (index > 0) {
            if (text[index - 1] == '.') {
                return true;
            }
            if (index > 1) {
                if (App.LanguageIsCPlusPlus) {
                    if ((text[index - 2] == ':') && (text[index - 1] == ':')) {
                        return true;
                    }
                    if ((text[index - 2] == '-') && (text[index - 1] == '>')) {
                        return true;
                    }
                }
            }
        }

        return false;
    }


    [System.Diagnostics.DebuggerStepThrough()]
    public static bool DoubleColonOrDotOpBefore(string text, int index, out int firstOfTheOps) {
        if (index > 0) {
            if (text[index - 1] == '.') {
                firstOfTheOps = (index - 1);
                return true;
            }
            if (index > 1) {
                if (App.LanguageIsCPlusPlus) {
                    if ((text[index - 2] == ':') && (text[index - 1] == ':')) {
                        firstOfTheOps = (index - 2);
                        return true;
                    }
                    if ((text[index - 2] == '-') && (text[index - 1] == '>')) {
                        firstOfTheOps = (index - 2);
                        return true;
                    }
                }
            }
        }

        firstOfTheOps = -1;
        return false;
    }


    /// <summary>
    /// Returns the word that begins at the first non-space, non-tab character at or after
    /// startIndex, or "" when that character cannot open a word. Line breaks are not skipped.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string FindFirstWordAtAndPunctuation(string text, int startIndex = 0) {
        // Look for the significant character at the current location.
        int firstWordCharIndex = -1;
        for (int i = startIndex; i < text.Length; i++) {
            if ((text[i] != ' ') && (text[i] != '\t')) {
                firstWordCharIndex = i;
                break;
            }
        }

        // Start processing if the significant character was found.
        if (firstWordCharIndex == -1) return "";  // No significant character could be located for testing, so leave.

        // Exit if the character is not a character that should be at the beginning of
        // a word.
        if (!CharIsWordCharacter(text[firstWordCharIndex])) return "";

        // Find the end of the word.
        for (int j = firstWordCharIndex + 1; j < text.Length; j++) {
            if (!CharIsLetter(text[j]) && !char.IsDigit(text[j]) && (text[j] != '_')) {
                return text.Substring(firstWordCharIndex, j - firstWordCharIndex);
            }
        }

        // If this probe reached the end of the text, then return any found word.
        // Note, this method is also used for non-word checking as well, so I am not
        // asserting that the final word is in fact a valid word.
        if (firstWordCharIndex == 0)  // If the first word's start is at the beginning of the text
            return text;
        else
            return text.Substring(firstWordCharIndex);
    }


    /// <summary>
    /// Like FindFirstWordAtAndPunctuation, except that '.', '@' after a dot, and in C++ "::" and
    /// "-&gt;", stay inside the name: "a::b.c(x)" gives "a::b.c".
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string FindFirstTypenameAtAndPunctuation(string text, int startIndex = 0) {
        // Look for the significant character at the current location.
        int firstWordCharIndex = -1;
        for (int i = startIndex; i < text.Length; i++) {
            if ((text[i] != ' ') && (text[i] != '\t')) {
                firstWordCharIndex = i;
                break;
            }
        }

        // Start processing if the significant character was found.
        if (firstWordCharIndex == -1) return "";  // No significant character could be located for testing, so leave.

        // Exit if the character is not a character that should be at the beginning of
        // a typename.
        if (!CharIsWordCharacter(text[firstWordCharIndex])) return "";

        // Find the end of the type name.
        bool lastCharWasDot = false;
        for (int j = firstWordCharIndex + 1; j < text.Length; j++) {
            if (!CharIsLetter(text[j]) && !char.IsDigit(text[j]) && (text[j] != '_')) {
                if (lastCharWasDot && text[j] == '@') {  // For a special case where the start of a type name is after a dot.
                    lastCharWasDot = false;
                    continue;
                }
                if (text[j] == '.') {
                    lastCharWasDot = true;
                    continue;
                }
                // The two-character C++ operators are only checked when a second character exists,
                // so a ':' or '-' at the end of the text ends the name.
                if (App.LanguageIsCPlusPlus && j < (text.Length - 1)) {
                    if ((text[j] == ':') && (text[j + 1] == ':')) {
                        lastCharWasDot = true;
                        j++;
                        continue;
                    }
                    if ((text[j] == '-') && (text[j + 1] == '>')) {
                        lastCharWasDot = true;
                        j++;
                        continue;
                    }
                    return text.Substring(firstWordCharIndex, j - firstWordCharIndex);
                }
                return text.Substring(firstWordCharIndex, j - firstWordCharIndex);
            }
            lastCharWasDot = false;
        }

        // If this probe reached the end of the text, then return any found word.
        // Note, this method is also used for non-word checking as well, so I am not
        // asserting that the final word is in fact a valid word.
        if (firstWordCharIndex == 0)  // If the first work's start is at the beginning of the text
            return text;
        else
            return text.Substring(firstWordCharIndex);
    }
    #region


    /// <summary>
    /// This method returns the text with every character removed that is not
    /// a letter, a digit or an underscore.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public static string StripNonWordCharacters(string text) {
        string result = "";
        for (int i = 0; i < text.Length; i++) {
            if (CharIsLetter(text[i]) || char.IsDigit(text[i]) || (text[i] == '_')) {
                result += text[i];
            }
        }

        return result;
    }
    #endregion



    public static string Find_WordWithOuterDots_AtAndPunctuation(string text, int startIndex = 0) {
        int firstWordCharIndex = -1;
        for (int i = startIndex; i < text.Length; i++) {
            if (!char.IsWhiteSpace(text[i])) {
                firstWordCharIndex = i;
                break;
            }
        }

        if (firstWordCharIndex == -1)  // If only whitespace was found.
            return "";

        if (CharIsWordCharacter(text[firstWordCharIndex])) {
            bool inDot = false;
            int lastNonWhitespaceIndex = -1;
            bool inWhitespace = false;
            for (int i = (firstWordCharIndex + 1); i < text.Length; i++) {
                char curChar = text[i];
                if (char.IsWhiteSpace(curChar)) {
                    if (!inWhitespace) {
                        lastNonWhitespaceIndex = (i - 1);
                        inWhitespace = true;
                    }
                    continue;
                }
                if (!CharIsLetter(curChar) && !char.IsDigit(curChar) && (curChar != '_')) {
                    // An '@' directly after a separator is kept in the name.
                    if (!inDot || curChar != '@') {  // An @ after a dot is a special case where the start of a type name is @ (C# only).
                        if (curChar == '/') {
                            // If the current character is a slash, then it could be a parameter to an
                            // function call or subscript operator function call.  It could also be a
                            // comment.
                            // Here we will prove for a comment before resuming any other plan of attack.
                            if (((i + 1) < text.Length) && (text[i + 1] == '*')) {
                                // A comment is skipped only when a separator directly follows or
                                // precedes it, so the name goes on past it; any other comment ends
                                // the name.
                                int locationOfStarSlash = StringUtilities.IndexOf(text, "*/", i);
                                if (locationOfStarSlash > -1) {
                                    if (((locationOfStarSlash + 2) < text.Length) &&
                                        (Utilities.FindFirstNonWhitespaceCharacter(text, locationOfStarSlash + 2) == '.')) {
                                        // Setting i to the closing '/' means the loop's increment
                                        // resumes right after the comment.
                                        i = (locationOfStarSlash + 1);
                                        continue;
                                    }
                                    if ((i > 0) && (Utilities.FindFirstNonWhitespaceCharacterBackwards(text, (i - 1)) == '.')) {
                                        i = (locationOfStarSlash + 1);
                                        continue;
                                    }
                                    if (App.LanguageIsCPlusPlus) {
                                        if ((locationOfStarSlash + 3) < text.Length) {
                                            if ((Utilities.FindFirstNonWhitespaceCharacter(text, locationOfStarSlash + 2) == ':') &&
                                                Utilities.StringStartsWith(text, locationOfStarSlash + 2, "::", true, true, true)) {
                                                i = (locationOfStarSlash + 1);
                                                continue;
                                            }
                                            if ((Utilities.FindFirstNonWhitespaceCharacter(text, locationOfStarSlash + 2) == '-') &&
                                                Utilities.StringStartsWith(text, locationOfStarSlash + 2, "->", true, true, true)) {
                                                i = (locationOfStarSlash + 1);
                                                continue;
                                            }
                                        }
                                        if (i > 0) {
                                            if ((Utilities.FindFirstNonWhitespaceCharacterBackwards(text, (i - 1)) == ':') &&
                                                Utilities.StringEndsWith(text, i - 1, "::", true, true, true)) {
                                                i = (locationOfStarSlash + 1);
                                                continue;
                                            }
                                            if ((Utilities.FindFirstNonWhitespaceCharacterBackwards(text, (i - 1)) == '>') &&
                                                Utilities.StringEndsWith(text, i - 1, "->", true, true, true)) {
                                                i = (locationOfStarSlash + 1);
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        bool isDot = false;
                        if (curChar == '.') {
                            isDot = true;
                        }
                        else if (App.LanguageIsCPlusPlus && (i < text.Length - 1)) {
                            if ((curChar == ':') && (text[i + 1] == ':')) {  // We only check for C++ constructs if the code in C++.
                                isDot = true;
                                i++;
                            }
                            else if ((curChar == '-') && (text[i + 1] == '>')) {  // We only check for C++ constructs if the code in C++.
                                isDot = true;
                                i++;
                            }
                        }
                        if (isDot) {
                            inDot = true;
                            // Whitespace before a separator does not end the name, so the
                            // whitespace state is cleared.
                            lastNonWhitespaceIndex = -1;
                            inWhitespace = false;
                            continue;
                        }
                        if (inWhitespace) {
                            return text.Substring(firstWordCharIndex, 1 + (lastNonWhitespaceIndex - firstWordCharIndex));
                        }
                        return text.Substring(firstWordCharIndex, i - firstWordCharIndex);
                    }
                }
                // A word character after whitespace with no separator between them starts another
                // word, so the name ends at the last non-whitespace character before the gap.
                if (inWhitespace) {
                    return text.Substring(firstWordCharIndex, 1 + (lastNonWhitespaceIndex - firstWordCharIndex));
                }
                inDot = false;
            }
            if (inWhitespace) {
                return text.Substring(firstWordCharIndex, 1 + (lastNonWhitespaceIndex - firstWordCharIndex));
            }
            if (firstWordCharIndex == 0)  // If the first work's start is at the beginning of the text
                return text;
            else
                return text.Substring(firstWordCharIndex);
        }

        return "";
    }
}
