using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// The file functions under the names that the folder conversion calls.
/// </summary>
internal static partial class Utils
{
    private static DateTime conversionStart;

    public static void ReadFileContents(string path, out string text, out Encoding encoding) => encoding = ReadAllText(path, out text);

    public static void GetFilesRecursive(string folder, string pattern, List<string> files) => FileHelper.GetFilesRecursive(folder, pattern, files);

    /// <summary>
    /// Lists the files that an earlier conversion left in the target folder (none when the target
    /// is the source folder), relative to the target folder.
    /// </summary>
    public static void CollectOutputFiles(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot, List<string> outputFiles)
    {
        conversionStart = DateTime.Now;
        if (!Directory.Exists(targetFolder) || SameText(sourceFolder, targetFolder))
        {
            return;
        }
        foreach (string file in Directory.GetFiles(targetFolder, "*" + App.CodeFileExtension, SearchOption.AllDirectories))
        {
            outputFiles.Add(file.Substring(targetRoot.Length).TrimStart('\\', '/'));
        }
    }

    /// <summary>
    /// Deletes the files of the earlier conversion that this conversion did not write again.
    /// </summary>
    public static void DeleteStaleOutputFiles(string targetFolder, List<string> outputFiles)
    {
        foreach (string relativePath in outputFiles)
        {
            string path = Path.Combine(targetFolder, relativePath);
            if (File.Exists(path) && File.GetLastWriteTime(path) < conversionStart)
            {
                File.Delete(path);
            }
        }
    }

    public static bool ContainsPath(List<string> files, string path) => files.Exists(file => SameText(file, path));

    public static void CopyFile(string source, string target) => File.Copy(source, target, true);

    private static bool SameText(string first, string second) => StringUtils.SameText(first, second);
}
