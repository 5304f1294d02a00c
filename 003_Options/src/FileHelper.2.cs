/*
 * Static helpers for reading, writing, copying and finding files and folders, and for working out
 * relative, absolute and shared paths. Three settings properties read and write their values
 * through TorbeLio under string keys. ReadFile falls back to InputFileEncodingDefault, while
 * WriteFile, AppendToFile and SaveResults rebuild any UTF-8 encoding so that IncludeUtf8Bom alone
 * decides whether a byte order mark is written. The list-taking overloads of
 * CreateDirectoryStructure and DeleteEmptyDirectories work as a pair: the first records the
 * folders it creates, and the second deletes only recorded folders that stay empty. Problems the
 * user must see are reported through _g3608._g3629 rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

internal static class FileHelper
{
    /// <summary>
    /// Key string passed to the TorbeLio calls in DefaultEncodingInitialized; getter and setter
    /// must use the same text to reach the same value.
    /// </summary>
    private const string EncodingInitializedKey = "Default File Encoding Initialized";
    /// <summary>
    /// 65001 is the standard UTF-8 code page; WriteFile and AppendToFile compare an encoding's
    /// CodePage with it to decide whether to rebuild the encoding.
    /// </summary>
    public const int Utf8CodePage = 65001;
    public const int Windows1252CodePage = 1252;
    private const string InputEncodingKey = "Input File Encoding Default";
    private const string IncludeBomKey = "Include UTF8 BOM";
    
    public static bool DefaultEncodingInitialized
    {
        get
        {
            return TorbeLio._g3373(EncodingInitializedKey, false);
        }
        set
        {
            TorbeLio._g3379(EncodingInitializedKey, value);
        }
    }
    
    /// <summary>
    /// The getter passes Utf8CodePage as its default argument. The value reaches
    /// Encoding.GetEncoding in both ReadFile overloads, so it must be a code page that GetEncoding
    /// accepts.
    /// </summary>
    public static int InputFileEncodingDefault
    {
        get
        {
            return TorbeLio._g3374(InputEncodingKey, Utf8CodePage);
        }
        set
        {
            TorbeLio._g3380(InputEncodingKey, value);
        }
    }
    
    /// <summary>
    /// The getter passes false as the default when App._g30 or App._g17 is set and true otherwise;
    /// the setter stores one value either way.
    /// </summary>
    public static bool IncludeUtf8Bom
    {
        get
        {
            if (App._g30)
            {
                return TorbeLio._g3373(IncludeBomKey, false);
            }
            else if (App._g17)
            {
                return TorbeLio._g3373(IncludeBomKey, false);
            }
            else
            {
                return TorbeLio._g3373(IncludeBomKey, true);
            }
        }
        set
        {
            TorbeLio._g3379(IncludeBomKey, value);
        }
    }
    
    /// <summary>
    /// Takes the text after the last platform separator, then cuts at the last dot. On Windows,
    /// "C:\src\a.b.cs" gives "a.b", and "README" with no dot comes back unchanged.
    /// </summary>
    public static string GetFileNameWithoutExtension(string path)
    {
        string file;
    
        int index = path.LastIndexOf(Path.DirectorySeparatorChar);
        
        if (index > -1)
        {
            file = path.Substring(index+1).Trim();
        }
        else
        {
            file = path;
        }
                    
        int extensionIndex = file.LastIndexOf('.');
        
        if (extensionIndex > -1)
        {
            return file.Substring(0, extensionIndex);
        }
        else
        {
            return file;
        }
    }
        
    /// <summary>
    /// The reader is built with byte-order-mark detection on, so a BOM in the file overrides the
    /// InputFileEncodingDefault code page.
    /// </summary>
    public static void ReadFile(string path, out string contents, out Encoding encoding)
    {
        using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding(InputFileEncodingDefault), true))
        {
            contents = reader.ReadToEnd();
            // CurrentEncoding is read after ReadToEnd because detection happens during the first
            // read; reading it earlier would report the fallback encoding.
            encoding = reader.CurrentEncoding;
        }
    }
        
    public static void ReadFile(string path, out string contents)
    {
        using (StreamReader reader = new StreamReader(path, Encoding.GetEncoding(InputFileEncodingDefault), true))
        {
            contents = reader.ReadToEnd();
        }
    }

    /// <summary>
    /// Overwrites the whole file, creating missing parent folders first.
    /// </summary>
    public static void WriteFile(string path, string contents, Encoding fileEncoding)
    {
        if (File.Exists(path))
        {
            FileInfo info = new FileInfo(path);
            
            // StreamWriter cannot open a read-only file, so the flag is cleared and the file
            // deleted to let the writer create a fresh one.
            if (info.IsReadOnly)
            {
                info.IsReadOnly = false;
                File.Delete(path);
            }
        }
        else
        {
            string directory = Path.GetDirectoryName(path);
            
            // Path.GetDirectoryName returns an empty string for a bare file name, which means the
            // current folder, so nothing is created then.
            if (directory.Length > 0 && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }       
        }

        Encoding encoding;
        
        // Any UTF-8 encoding is replaced by a new UTF8Encoding, so the caller's own BOM setting is
        // ignored in favour of IncludeUtf8Bom.
        if (fileEncoding.CodePage == Utf8CodePage)
        {
            encoding = new UTF8Encoding(IncludeUtf8Bom);
        }
        else
        {
            encoding = fileEncoding;
        }

        using (StreamWriter writer = new StreamWriter(path, false, encoding))
        {
            // Only when Options.ElvaLin_g221._g232 is set is the text passed through
            // _g3055.ElvaLin_g3096 before being written.
            if (Options.ElvaLin_g221._g232)
            {
                contents = _g3055.ElvaLin_g3096(contents, "\r\n", "\n", true, false, true);
            }
            writer.Write(contents);
        }
    }
    
    /// <summary>
    /// Uses the same UTF-8 rebuilding as WriteFile, but opens the writer in append mode and neither
    /// clears a read-only flag nor creates folders.
    /// </summary>
    public static void AppendToFile(string path, string contents, Encoding fileEncoding)
    {
        Encoding encoding;
        
        if (fileEncoding.CodePage == Utf8CodePage)
        {
            encoding = new UTF8Encoding(IncludeUtf8Bom);
        }
        else
        {
            encoding = fileEncoding;
        }

        using (StreamWriter writer = new StreamWriter(path, true, encoding))
        {
            writer.Write(contents);
        }
    }

    public static void CopyFile(string sourceFile, string targetFile)
    {
        // Empty paths, identical strings or a missing source end the call silently, with no copy
        // and no message.
        if (sourceFile.Length == 0 || targetFile.Length == 0 || sourceFile == targetFile || !File.Exists(sourceFile))
        {
            return;
        }
        
        // Comparing full paths catches one file written two ways, such as a relative and an
        // absolute spelling, which the plain string test above misses.
        if (Path.GetFullPath(sourceFile) == Path.GetFullPath(targetFile))
        {
            return;
        }
        
        if (File.Exists(targetFile))
        {
            FileInfo info = new FileInfo(targetFile);
            
            if (info.IsReadOnly)
            {
                info.IsReadOnly = false;
                File.Delete(targetFile);
            }
        }

        // The overwrite flag handles ordinary existing targets; the read-only case was removed
        // above because File.Copy will not replace such a file.
        File.Copy(sourceFile, targetFile, true);
    }

    /// <summary>
    /// Copies the top-level files first, then recurses into each subfolder under the same name in
    /// the target. Guard conditions return silently, and the equality test compares the strings
    /// only.
    /// </summary>
    public static void CopyDirectory(string sourceFolder, string targetFolder)
    {
        if (sourceFolder.Length == 0 || targetFolder.Length == 0 || sourceFolder == targetFolder || !Directory.Exists(sourceFolder))
        {
            return;
        }

        if (!Directory.Exists(targetFolder))
        {
            Directory.CreateDirectory(targetFolder);
        }

        foreach (string file in Directory.GetFiles(sourceFolder))
        {
            string newFile = Path.Combine(targetFolder, Path.GetFileName(file));
            
            if (File.Exists(newFile))
            {
                FileInfo info = new FileInfo(newFile);
                
                if (info.IsReadOnly)
                {
                    info.IsReadOnly = false;
                    File.Delete(newFile);
                }
            }

            File.Copy(file, newFile, true);
        }

        foreach (string directory in Directory.GetDirectories(sourceFolder))
        {
            string newDirectory = Path.Combine(targetFolder, Path.GetFileName(directory));
            CopyDirectory(directory, newDirectory);
        }
    }

    /// <summary>
    /// Depth-first and cumulative: matches from this folder are appended to the caller's list
    /// before those of its subfolders. A missing folder adds nothing, and the list is never cleared
    /// or de-duplicated.
    /// </summary>
    public static void FindFiles(string folder, string searchPattern, List<string> files)
    {
        if (Directory.Exists(folder))
        {
            string[] found = Directory.GetFiles(folder, searchPattern);
            files.AddRange(found);
        
            foreach (string directory in Directory.GetDirectories(folder))
            {
                FindFiles(directory, searchPattern, files);
            }
        }
    }

    /// <summary>
    /// Stops at the first folder with a match, searching this folder before descending; false for a
    /// missing folder.
    /// </summary>
    public static bool ContainsFiles(string folder, string searchPattern)
    {
        if (Directory.Exists(folder))
        {
            if (Directory.GetFiles(folder, searchPattern).Length != 0)
            {
                return true;
            }

            foreach (string directory in Directory.GetDirectories(folder))
            {
                if (ContainsFiles(directory, searchPattern))
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// Each target subfolder path is the source subfolder's full path with oldText replaced, not a
    /// name joined onto targetFolder. For example, with oldText "C:\in" and newText "C:\out",
    /// "C:\in\a" maps to "C:\out\a". If oldText is absent, the mapped path is the existing source
    /// folder and nothing is created.
    /// </summary>
    public static void CreateDirectoryStructure(string sourceFolder, string targetFolder, string oldText, string newText)
    {
        if (!Directory.Exists(targetFolder))
        {
            Directory.CreateDirectory(targetFolder);
        }

        string[] directories = Directory.GetDirectories(sourceFolder);

        for (int index = 0; index < directories.Length; ++index)
        {
            string newDir = directories[index].Replace(oldText, newText);
            CreateDirectoryStructure(directories[index], newDir, oldText, newText);
        }
    }

    /// <summary>
    /// Same mapping as the overload above, but only folders that did not already exist are added to
    /// createdFolders, so pre-existing folders are never listed for later deletion.
    /// </summary>
    public static void CreateDirectoryStructure(string sourceFolder, string targetFolder, string oldText, string newText, List<string> createdFolders)
    {
        if (!Directory.Exists(targetFolder))
        {
            Directory.CreateDirectory(targetFolder);
            createdFolders.Add(targetFolder);
        }

        string[] directories = Directory.GetDirectories(sourceFolder);

        for (int index = 0; index < directories.Length; ++index)
        {
            string newDir = directories[index].Replace(oldText, newText);
            CreateDirectoryStructure(directories[index], newDir, oldText, newText, createdFolders);
        }
    }

    public static void DeleteEmptyDirectories(string folder)
    {
        if (Directory.Exists(folder))
        {
            // A folder with no files anywhere beneath it is removed as a whole tree. Otherwise
            // only its subfolders are tried, so a folder holding files directly is kept.
            if (Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Length == 0)
            {
                try
                {
                    // Failures such as locked or in-use folders are swallowed, and the folder
                    // simply stays.
                    Directory.Delete(folder, true);
                }
                catch
                {
                }
            }
            else
            {
                foreach (string directory in Directory.GetDirectories(folder))
                {
                    DeleteEmptyDirectories(directory);
                }
            }
        }
    }

    public static void DeleteEmptyDirectories(string folder, List<string> createdFolders)
    {
        if (Directory.Exists(folder))
        {
            if (Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Length == 0)
            {
                // Only folders listed by the tracking CreateDirectoryStructure overload are
                // deleted, matched by exact string. An empty folder that is not listed is neither
                // deleted nor searched further.
                if (createdFolders.Contains(folder))
                {
                    try
                    {
                        Directory.Delete(folder, true);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                foreach (string directory in Directory.GetDirectories(folder))
                {
                    DeleteEmptyDirectories(directory, createdFolders);
                }
            }
        }
    }

    /// <summary>
    /// Empty or whitespace-only results stop the call with a message. An empty path asks the user
    /// through _g3608.ElvaLin_g3646, and cancelling there, which gives an empty path, ends the call
    /// without writing.
    /// </summary>
    public static void SaveResults(string path, string results)
    {
        if (results.Trim().Length == 0)
        {
            _g3608._g3629("There are no conversion results to save at this time");
            return;
        }

        if (path.Length == 0)
        {
            string extension = App.ElvaLin_g126;
            path = _g3608.ElvaLin_g3646("Save " + App._g124 + " Results", App._g124 + " Code Files (*" + extension + ")|*" + extension + "|All Files (*.*)|*.*", extension, _g204.ElvaLin_g206, "", _g3608._g3625);

            if (path.Length == 0)
            {
                return;
            }
        }

        // An existing file is renamed rather than overwritten. If "out.cs.bak" and "out.cs.bak1"
        // already exist, the loop stops at 2 and the old file becomes "out.cs.bak2".
        if (File.Exists(path))
        {
            if (!File.Exists(path + ".bak"))
            {
                File.Move(path, path + ".bak");
            }
            else
            {
                int i = 1;
                
                while (File.Exists(path + ".bak" + i ))
                {
                    ++i;
                }
                
                File.Move(path, path + ".bak" + i);
            }
        }
        
        // The chosen folder is stored in _g204.ElvaLin_g206, the same value passed to
        // ElvaLin_g3646 above, so the next prompt receives the last folder saved to.
        _g204.ElvaLin_g206 = Path.GetDirectoryName(path);
        // The results are trimmed, and every line ending is written as CRLF; text that already
        // has CRLF keeps a single CRLF.
        WriteFile(path, results.Trim().Replace("\r\n", "\n").Replace('\n'.ToString(), "\r\n"), new UTF8Encoding(IncludeUtf8Bom));

        // When _g3608._g3627 is set, _g2622._g2652 is printed to the console and _g3608._g3628 is
        // called after the write.
        if (_g3608._g3627)
        {
            Console.WriteLine(_g2622._g2652);

            _g3608._g3628();
            return;
        }
    }

    /// <summary>
    /// Builds file URIs for both paths and lets Uri.MakeRelativeUri compute the relative form. With
    /// base "C:\proj" and absolute "C:\proj\src\a.cs", the result "src/a.cs" is unescaped and, for
    /// file URIs, turned into "src\a.cs". Paths with different URI schemes cannot be related, so
    /// the absolute path is returned as is.
    /// </summary>
    public static string GetRelativePath(string basePath, string absolutePath)
    {
        if (string.IsNullOrEmpty(basePath) || string.IsNullOrEmpty(absolutePath))
        {
            return "";
        }
        
        // The base needs a trailing separator because Uri treats its last segment as a file
        // otherwise; without it "C:\proj" would resolve against "C:\" and give "proj\src\a.cs".
        Uri baseUri = new Uri(AppendDirectorySeparator(basePath));
        Uri absoluteUri = new Uri(AppendDirectorySeparator(absolutePath));
        
        if (baseUri.Scheme != absoluteUri.Scheme)
        {
            return absolutePath;
        }

        // UnescapeDataString restores characters Uri encodes, such as spaces written as %20.
        string relativePath = Uri.UnescapeDataString(baseUri.MakeRelativeUri(absoluteUri).ToString());

        if (_g3055._g3077(absoluteUri.Scheme, Uri.UriSchemeFile))
        {
            relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }

        return relativePath;
    }

    private static string AppendDirectorySeparator(string path)
    {
        // A path with an extension that is not an existing folder is taken to be a file and left
        // without a separator.
        if ((Path.HasExtension(path) && !Directory.Exists(path)) || _g3023.ElvaLin_g3026(path, Path.DirectorySeparatorChar))
        {
            return path; // directory cannot have a period in the name, unless the entire path ends with "\"
        }
        else
        {
            return path + Path.DirectorySeparatorChar;
        }
    }
    
    /// <summary>
    /// Each leading ".." step drops three characters, the dots and one separator, and moves one
    /// folder up from basePath. "..\..\lib" from "C:\a\b\c" walks to "C:\a" and returns "C:\a\lib".
    /// A parent of null, at a root, leaves the folder where it is.
    /// </summary>
    public static string GetAbsolutePath(string basePath, string relativePath)
    {
        string folder = "";

        while (_g3023._g3032(relativePath, "..", 0) > -1)
        {
            if (relativePath == "..")
            {
                relativePath = "";
            }
            else
            {
                relativePath = relativePath.Substring(3);
            }

            DirectoryInfo info = null;

            if (folder.Length == 0)
            {
                info = Directory.GetParent(basePath);
            }
            else
            {
                info = Directory.GetParent(folder);
            }

            if (info != null)
            {
                folder = info.FullName;
            }
        }

        // When relativePath had no ".." at all, folder is still empty, so basePath is used as the
        // starting folder.
        if (folder.Length == 0)
        {
            folder = basePath;
        }

        if (relativePath.Length == 0)
        {
            return folder;
        }

        return folder + Path.DirectorySeparatorChar + relativePath;
    }

    public static string GetFileName(string path)
    {
        // With no separator, the whole path is treated as the file name.
        int index = path.LastIndexOf(Path.DirectorySeparatorChar);
        
        if (index == -1)
        {
            return path;
        }
        else
        {
            return path.Substring(index+1);
        }
    }
    
    public static string GetDirectory(string path)
    {
        // Returns the text before the last separator, so "a\b.txt" gives "a"; with no separator
        // the whole path is returned, not an empty string.
        int index = path.LastIndexOf(Path.DirectorySeparatorChar);
        
        if (index == -1)
        {
            return path;
        }
        else
        {
            return path.Substring(0, index);
        }
    }
    
    public static void OpenFolder(string folder)
    {        
        if (Directory.Exists(folder))
        {
            // The folder path itself is the process to start; a missing folder is reported instead
            // of started.
            ProcessStartInfo info = new ProcessStartInfo(folder);
            
            Process process = new Process();
            process.StartInfo = info;
            process.Start();
        }
        else
        {
            _g3608._g3629("The path " + folder + " was not found.");
        }
    }

    public static void OpenContainingFolder(string file)
    {
        if (File.Exists(file))
        {
            String directoryPath = Path.GetDirectoryName(file);
            
            if (Directory.Exists(directoryPath))
            {
                ProcessStartInfo info = new ProcessStartInfo(directoryPath);

                Process process = new Process();
                process.StartInfo = info;
                process.Start();
            }
            else
            {
                _g3608._g3629("The path " + directoryPath + " was not found.");
            }
        }
        else
        {
            _g3608._g3629("The file " + file + " was not found.");
        }
    }

    /// <summary>
    /// Checks run in order: empty target, target equal to source, target inside source, then
    /// creation. Each failure clears _g3608._g3627 if it is set, reports one message and returns
    /// false.
    /// </summary>
    public static bool ValidateTargetFolder(string targetFolder, string sourceFolder)
    {
        if (targetFolder.Length == 0)
        {
            if (_g3608._g3627)
            {
                _g3608._g3627 = false;
            }

            _g3608._g3629("A folder was not selected for the converted files.");
            return false;
        }
        else if (sourceFolder.Length > 0 && targetFolder == sourceFolder)
        {
            if (_g3608._g3627)
            {
                _g3608._g3627 = false;
            }

            _g3608._g3629("The target folder cannot be the same as the " + App._g123 + " folder.");
            return false;
        }
        else if (sourceFolder.Length > 0 && _g3055._g3078(targetFolder, 0, sourceFolder + Path.DirectorySeparatorChar, false, true, false))
        {
            if (_g3608._g3627)
            {
                _g3608._g3627 = false;
            }

            _g3608._g3629("The target folder cannot be within the " + App._g123 + " folder.");
            return false;
        }

        if (!Directory.Exists(targetFolder))
        {
            try
            {
                // Creation errors are ignored here; the existence check that follows decides
                // success.
                Directory.CreateDirectory(targetFolder);
            }
            catch
            {
            }

            if (!Directory.Exists(targetFolder))
            {
                if (_g3608._g3627)
                {
                    _g3608._g3627 = false;
                }

                _g3608._g3629("The target folder specified could not be created.");
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Walks the '/' positions in path and keeps the longest prefix up to and including a '/' that
    /// _g3055._g3078 accepts against otherPath. For "a/b/c", "a/" and then "a/b/" are tried. It
    /// stops at the first rejected prefix, and text after the last '/' is never considered.
    /// </summary>
    public static string GetCommonPath(string path, string otherPath)
    {
        string matchingPath = "";

        for (int i = path.IndexOf('/'); i > -1; i = path.IndexOf('/', i + 1))
        {
            if (_g3055._g3078(otherPath, 0, path.Substring(0, i+1), false, false, false))
            {
                matchingPath = path.Substring(0, i+1);
            }
            else
            {
                return matchingPath;
            }
        }
        
        return matchingPath;
    }
    
    /// <summary>
    /// Linear scan with _g3055._g3077 as the match test; an empty list gives false.
    /// </summary>
    public static bool ListContains(List<string> list, string value)
    {
        foreach (string str in list)
        {
            if (_g3055._g3077(str, value))
            {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// The separator is chosen from firstPath alone, with backslash first. If firstPath has neither
    /// kind, both remainders stay empty, as they do when _g3055._g3077 accepts the two paths as
    /// matching.
    /// </summary>
    public static void GetDifferingPaths(string firstPath, string secondPath, out string firstRemainder, out string secondRemainder)
    {
        firstRemainder = "";
        secondRemainder = "";

        if (_g3055._g3077(firstPath, secondPath))
        {
            return;
        }
        
        char separator = '\0';
        
        if (_g3023._g3032(firstPath, "\\") > -1)
        {
            separator = '\\';
        }
        else if (firstPath.IndexOf('/') > -1)
        {
            separator = '/';
        }

        if (separator != '\0')
        {
            string[] path1 = _g3055._g3099(firstPath, separator, false);
            string[] path2 = _g3055._g3099(secondPath, separator, false);

            // Once splitting starts, each remainder begins with a separator and every segment gets
            // a trailing one. If the splits give [a,b,c] and [a,d], the mismatch at index 1 yields
            // "\b\c\" and "\d\".
            firstRemainder = "" + Path.DirectorySeparatorChar;
            secondRemainder = "" + Path.DirectorySeparatorChar;

            for (int i=0;i<path1.Length;i++)
            {
                // The second path ran out first, so only the first remainder receives the rest of
                // its segments.
                if (i == path2.Length)
                {
                    for (int d = i; d < path1.Length; d++)
                    {
                        firstRemainder += path1[d] + Path.DirectorySeparatorChar;
                    }
                    
                    return;
                }
                else if (path1[i] != path2[i])
                {
                    for (int d = i; d < path1.Length; d++)
                    {
                        firstRemainder += path1[d] + Path.DirectorySeparatorChar;
                    }

                    for (int d = i; d < path2.Length; d++)
                    {
                        secondRemainder += path2[d] + Path.DirectorySeparatorChar;
                    }
                    
                    return;
                }
                else if (i == path1.Length - 1 && i < path2.Length - 1)
                {
                    for (int d = i + 1; d < path2.Length; d++)
                    {
                        secondRemainder += path2[d] + Path.DirectorySeparatorChar;
                    }
                    
                    return;
                }
            }
        }
    }
}
