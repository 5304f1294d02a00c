/*
 * Wraps file and folder operations for the converter. It reads input with a configurable default
 * code page and writes or appends output with an optional UTF-8 byte order mark and optional Unix
 * line endings. It also copies, searches, mirrors and prunes folder trees recursively and offers
 * string-level path helpers. Three preferences are kept in Settings under string keys and read on
 * every access, so a change takes effect on the next call. Writers and copiers clear a read-only
 * flag and delete the target before overwriting it, and most recursive helpers do nothing when the
 * starting folder is missing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

public static class FileSystem
{
	private const string DefaultFileEncodingInitializedKey = "default_file_encoding_initialized";
	/// <summary>
	/// Persisted flag that reads false until it has been set.
	/// </summary>
	public static bool DefaultFileEncodingInitialized
	{
		get
		{
			return Settings.GetBool(DefaultFileEncodingInitializedKey, false);
		}
		set
		{
			Settings.SetBool(DefaultFileEncodingInitializedKey, value);
		}
	}
	/// <summary>
	/// Compared against Encoding.CodePage when writing, so that UTF-8 output can be rebuilt with
	/// the BOM preference applied.
	/// </summary>
	public const int UTF8CodePage = 65001;
	public const int Windows1252CodePage = 1252;
	private const string InputFileEncodingDefaultKey = "input_file_encoding_default";
	/// <summary>
	/// Code page that ReadFile uses when a file has no byte order mark; it falls back to UTF-8 when
	/// unset. Encoding.GetEncoding throws if the stored value is not a code page it supports.
	/// </summary>
	public static int InputFileEncodingDefault
	{
		get
		{
			return Settings.GetInt(InputFileEncodingDefaultKey, UTF8CodePage);
		}
		set
		{
			Settings.SetInt(InputFileEncodingDefaultKey, value);
		}
	}
	private const string IncludeUtf8BomKey = "include_utf8_bom";
	/// <summary>
	/// Defaults to no BOM on Linux and macOS and to a BOM elsewhere; once a value is stored, it
	/// wins on every platform.
	/// </summary>
	public static bool IncludeUtf8Bom
	{
		get
		{
			if (App.IsLinux)
			{
				return Settings.GetBool(IncludeUtf8BomKey, false);
			}
			else if (App.IsMacOS)
			{
				return Settings.GetBool(IncludeUtf8BomKey, false);
			}
			else
			{
				return Settings.GetBool(IncludeUtf8BomKey, true);
			}
		}
		set
		{
			Settings.SetBool(IncludeUtf8BomKey, value);
		}
	}
	/// <summary>
	/// Drops everything up to the last native separator (trimming only in that case), then the last
	/// dot and what follows it. For example, "C:\src\a.b.cs" on Windows gives "a.b", and
	/// ".gitignore" gives an empty string.
	/// </summary>
	public static string FileNameWithoutExtension(string filePath)
	{
		string name;
		int index = filePath.LastIndexOf(Path.DirectorySeparatorChar);
		if(index > -1)
		{
			name = filePath.Substring(index + 1).Trim();
		}
		else
		{
			name = filePath;
		}
		int index2 = name.LastIndexOf('.');
		if(index2 > -1)
		{
			return name.Substring(0, index2);
		}
		return name;
	}
	/// <summary>
	/// Byte order mark detection is on, so a BOM for another Unicode encoding overrides the UTF-8
	/// default.
	/// </summary>
	public static void ReadUtf8File(string filePath, out string contents)
	{
		using(StreamReader file = new StreamReader(filePath, Encoding.UTF8, true))
		{
			contents = file.ReadToEnd();
		}
	}
	/// <summary>
	/// Reads with the configured default code page unless a byte order mark says otherwise, and
	/// reports the encoding actually used.
	/// </summary>
	public static void ReadFile(string filePath, out string contents, out Encoding encoding)
	{
		using(StreamReader file = new StreamReader(filePath, Encoding.GetEncoding(InputFileEncodingDefault), true))
		{
			contents = file.ReadToEnd();
			// CurrentEncoding is read only after ReadToEnd, because BOM detection happens on the
			// first read; reading it earlier would report the default.
			encoding = file.CurrentEncoding;
		}
	}
	public static void ReadFile(string filePath, out string contents)
	{
		using(StreamReader file = new StreamReader(filePath, Encoding.GetEncoding(InputFileEncodingDefault), true))
		{
			contents = file.ReadToEnd();
		}
	}
	/// <summary>
	/// Replaces the file's contents entirely (append is false), creating the parent folder for a
	/// new file and turning a read-only target into a fresh file.
	/// </summary>
	public static void WriteFile(string filePath, string contents, Encoding encoding)
	{
		Encoding encodingToUse;
		if(File.Exists(filePath))
		{
			FileInfo theFile = new FileInfo(filePath);
			// A read-only file is unflagged and deleted so that StreamWriter can recreate it; a
			// writable file is simply truncated and overwritten.
			if(theFile.IsReadOnly)
			{
				theFile.IsReadOnly = false;
				File.Delete(filePath);
			}
		}
		else
		{
			// create the directory if needed
			string dir = Path.GetDirectoryName(filePath);
			// This runs only for a new file; an empty directory means the path is a bare file name
			// relative to the current directory.
			if(!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
		}
		// A UTF-8 encoding is replaced so that the BOM follows IncludeUtf8Bom rather than the
		// passed instance's own preamble; other code pages are used exactly as given.
		if(encoding.CodePage == UTF8CodePage)
		{
			encodingToUse = new UTF8Encoding(IncludeUtf8Bom);
		}
		else
		{
			encodingToUse = encoding;
		}
		using(StreamWriter outFile = new StreamWriter(filePath, false, encodingToUse))
		{
			if(Options.General.UseUnixLineEndings)
			{
				// Only CRLF pairs become LF, so a lone CR in the contents stays as it is.
				contents = StringHelper.Replace(contents, "\r\n", "\n", true, false, true);
			}
			outFile.Write(contents);
		}
	}
	/// <summary>
	/// Same encoding and line-ending rules as WriteFile, but it opens the file in append mode and
	/// does not touch read-only flags or create folders.
	/// </summary>
	public static void AppendToFile(string filePath, string contents, Encoding encoding)
	{
		Encoding encodingToUse;
		if(encoding.CodePage == UTF8CodePage)
		{
			encodingToUse = new UTF8Encoding(IncludeUtf8Bom);
		}
		else
		{
			encodingToUse = encoding;
		}
		using(StreamWriter file = new StreamWriter(filePath, true, encodingToUse))
		{
			if(Options.General.UseUnixLineEndings)
			{
				contents = StringHelper.Replace(contents, "\r\n", "\n", true, false, true);
			}
			file.Write(contents);
		}
	}
	public static void CopyFile(string sourcePath, string destinationPath)
	{
		// Does nothing for empty paths, identical strings or a missing source.
		if(sourcePath.Length > 0 && destinationPath.Length > 0 && sourcePath != destinationPath && File.Exists(sourcePath))
		{
			// Two spellings of the same file, such as "a.txt" and ".\a.txt", resolve to one full
			// path, and copying a file onto itself is skipped.
			if(Path.GetFullPath(sourcePath) == Path.GetFullPath(destinationPath))
			{
				return;
			}
			if(File.Exists(destinationPath))
			{
				FileInfo theFile = new FileInfo(destinationPath);
				if(theFile.IsReadOnly)
				{
					theFile.IsReadOnly = false;
					File.Delete(destinationPath);
				}
			}
			File.Copy(sourcePath, destinationPath, true);
		}
	}
	/// <summary>
	/// Copies the files of each folder first, then recurses into its subfolders, creating
	/// destination folders as needed and overwriting existing files. Empty arguments, equal strings
	/// or a missing source make it a no-op.
	/// </summary>
	public static void CopyFolder(string sourceFolder, string destinationFolder)
	{
		if(sourceFolder.Length > 0 && destinationFolder.Length > 0 && sourceFolder != destinationFolder)
		{
			if(Directory.Exists(sourceFolder))
			{
				if(!Directory.Exists(destinationFolder))
				{
					Directory.CreateDirectory(destinationFolder);
				}
				foreach(string sourceFile in Directory.GetFiles(sourceFolder))
				{
					string destFile = Path.Combine(destinationFolder, Path.GetFileName(sourceFile));
					if(File.Exists(destFile))
					{
						FileInfo theFile = new FileInfo(destFile);
						if(theFile.IsReadOnly)
						{
							theFile.IsReadOnly = false;
							File.Delete(destFile);
						}
					}
					File.Copy(sourceFile, destFile, true);
				}
				foreach(string subFolder in Directory.GetDirectories(sourceFolder))
				{
					string sourceSubFolder = subFolder;
					string destSubFolder = Path.Combine(destinationFolder, Path.GetFileName(sourceSubFolder));
					CopyFolder(sourceSubFolder, destSubFolder);
				}
			}
		}
	}
	/// <summary>
	/// Appends to the caller's list in pre-order: a folder's own matches come before those of its
	/// subfolders. A missing folder adds nothing, and the list is never cleared.
	/// </summary>
	public static void GetFilesRecursive(string folder, string searchPattern, List<string> files)
	{
		if(Directory.Exists(folder))
		{
			string[] fileList = Directory.GetFiles(folder, searchPattern);
			files.AddRange(fileList);
			foreach(string subDir in Directory.GetDirectories(folder))
			{
				GetFilesRecursive(subDir, searchPattern, files);
			}
		}
	}
	/// <summary>
	/// Depth-first search that checks the folder itself before descending and returns the first
	/// match. foundPath stays empty when the result is false.
	/// </summary>
	public static bool FindFile(string folder, string fileName, out string foundPath)
	{
		foundPath = "";
		if(Directory.Exists(folder))
		{
			string filePath = folder + Path.DirectorySeparatorChar + fileName;
			if(File.Exists(filePath))
			{
				foundPath = filePath;
				return true;
			}
			else
			{
				foreach(string subDir in Directory.GetDirectories(folder))
				{
					if(FindFile(subDir, fileName, out foundPath))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Returns as soon as any folder in the tree has a match, without listing the rest.
	/// </summary>
	public static bool ContainsFiles(string folder, string searchPattern)
	{
		if(Directory.Exists(folder))
		{
			if(Directory.GetFiles(folder, searchPattern).Length > 0)
			{
				return true;
			}
			foreach(string subDir in Directory.GetDirectories(folder))
			{
				if(ContainsFiles(subDir, searchPattern))
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Mirrors the subfolder tree under the destination. String.Replace swaps every occurrence of
	/// sourceRoot, so with roots "C:\in" and "D:\out", "C:\in\lib" maps to "D:\out\lib".
	/// </summary>
	public static void CreateFolderStructure(string sourceFolder, string destinationFolder, string sourceRoot, string destinationRoot)
	{
		if(!Directory.Exists(destinationFolder))
		{
			Directory.CreateDirectory(destinationFolder);
		}
		string[] dirs = Directory.GetDirectories(sourceFolder);
		foreach(string dir in dirs)
		{
			string destDir = dir.Replace(sourceRoot, destinationRoot);
			CreateFolderStructure(dir, destDir, sourceRoot, destinationRoot);
		}
	}
	/// <summary>
	/// Records only the folders this call actually creates, so the DeleteEmptyFolders overload that
	/// takes the same list can remove exactly those.
	/// </summary>
	public static void CreateFolderStructure(string sourceFolder, string destinationFolder, string sourceRoot, string destinationRoot, List<string> createdFolders)
	{
		if(!Directory.Exists(destinationFolder))
		{
			Directory.CreateDirectory(destinationFolder);
			createdFolders.Add(destinationFolder);
		}
		string[] dirs = Directory.GetDirectories(sourceFolder);
		foreach(string dir in dirs)
		{
			string destDir = dir.Replace(sourceRoot, destinationRoot);
			CreateFolderStructure(dir, destDir, sourceRoot, destinationRoot, createdFolders);
		}
	}
	public static void DeleteEmptyFolders(string folder)
	{
		if(Directory.Exists(folder))
		{
			// A folder with no files anywhere beneath it is deleted together with its empty
			// subfolders, and any failure is swallowed. Otherwise the method recurses so that
			// empty branches deeper down are removed.
			if(Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Length == 0)
			{
				try
				{
					Directory.Delete(folder, true);
				}
				catch
				{
				}
			}
			else
			{
				foreach(string subDir in Directory.GetDirectories(folder))
				{
					DeleteEmptyFolders(subDir);
				}
			}
		}
	}
	public static void DeleteEmptyFolders(string folder, List<string> createdFolders)
	{
		if(Directory.Exists(folder))
		{
			if(Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Length == 0)
			{
				// List.Contains uses exact string matching, so the path must be spelled as it was
				// recorded. An empty folder that is not listed is left alone and is not descended
				// into.
				if(createdFolders.Contains(folder))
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
				foreach(string subDir in Directory.GetDirectories(folder))
				{
					DeleteEmptyFolders(subDir, createdFolders);
				}
			}
		}
	}
	/// <summary>
	/// Builds file URIs from both paths and lets Uri compute the relative form. For example, base
	/// "C:\a\b" and destination "C:\a\c\d.cs" give "../c/d.cs", which becomes "..\c\d.cs". The Uri
	/// constructor rejects relative strings, so both inputs need to be absolute.
	/// </summary>
	public static string RelativePath(string basePath, string destinationPath)
	{
		if(string.IsNullOrEmpty(basePath) || string.IsNullOrEmpty(destinationPath))
		{
			return "";
		}
		Uri baseUri = new Uri(AppendDirectorySeparator(basePath));
		Uri destUri = new Uri(AppendDirectorySeparator(destinationPath));
		if(baseUri.Scheme != destUri.Scheme)
		{
			return destinationPath;
		}
		string output = Uri.UnescapeDataString(baseUri.MakeRelativeUri(destUri).ToString());
		// Relative URIs use '/', so file paths are switched back to the native separator after
		// unescaping.
		if(StringHelper.EqualsIgnoreCase(destUri.Scheme, Uri.UriSchemeFile))
		{
			output = output.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
		}
		return output;
	}
	/// <summary>
	/// A path with an extension that is not an existing directory is treated as a file and left
	/// unchanged; anything else gains a trailing separator so that Uri treats it as a folder.
	/// </summary>
	private static string AppendDirectorySeparator(string path)
	{
		if ((Path.HasExtension(path) && !Directory.Exists(path)) || TextUtil.EndsWithChar(path, Path.DirectorySeparatorChar))
		{
			return path;
		}
		return path + Path.DirectorySeparatorChar;
	}

	/// <summary>Returns the directory that results from moving up in the hierarchy of folderToGoUpFrom based on moves specified by upMoves.
	/// ".." characters within upMoves indicate upward directory movement.</summary>
	public static string MoveUpFolders(string folderToGoUpFrom, string upMoves)
	{
		folderToGoUpFrom = folderToGoUpFrom.Replace('/', Path.DirectorySeparatorChar);
		upMoves = upMoves.Replace('/', Path.DirectorySeparatorChar);
		string parentFolder = "";
		// Each leading "..\" is removed and climbs one level, starting from folderToGoUpFrom and
		// then from the last parent found. For example, "C:\a\b\c" with "..\..\x" climbs to
		// "C:\b"-less "C:\a" after two steps and returns "C:\a\x". At a drive root GetParent
		// returns null and the folder stays where it is.
		while(TextUtil.IndexOfOrdinal(upMoves, ".." + Path.DirectorySeparatorChar, 0) > -1)
		{
			if(upMoves == "..")
			{
				upMoves = "";
			}
			else
			{
				upMoves = upMoves.Substring((".." + Path.DirectorySeparatorChar).Length);
			}
			DirectoryInfo parent;
			if(parentFolder.Length == 0)
			{
				parent = Directory.GetParent(folderToGoUpFrom);
			}
			else
			{
				parent = Directory.GetParent(parentFolder);
			}
			if(parent != null)
			{
				parentFolder = parent.FullName;
			}
		}
		if(upMoves.Length == 0)
		{
			return parentFolder;
		}
		else
		{
			return parentFolder + Path.DirectorySeparatorChar + upMoves;
		}
	}
	public static string LastPathPart(string path)
	{
		// With no separator the whole string counts as the last part; a trailing separator yields
		// an empty string.
		int index = path.LastIndexOf(Path.DirectorySeparatorChar);
		if(index == -1)
		{
			return path;
		}
		return path.Substring(index + 1);
	}
	public static string PathWithoutLastPart(string path)
	{
		// With no separator the path comes back unchanged, so this and LastPathPart return the
		// same string in that case.
		int index = path.LastIndexOf(Path.DirectorySeparatorChar);
		if(index == -1)
		{
			return path;
		}
		return path.Substring(0, index);
	}
	/// <summary>
	/// Grows the prefix one '/'-terminated segment at a time while otherPath still starts with it.
	/// For example, "a/b/c" and "a/b/d" give "a/b/". The result is empty when the first segment
	/// differs or path has no '/'.
	/// </summary>
	public static string CommonPrefix(string path, string otherPath)
	{
		string commonPrefix = "";
		int nextSlash = -1;
		while((nextSlash = path.IndexOf('/', nextSlash + 1)) > -1)
		{
			if(StringHelper.StartsWithAt(otherPath, 0, path.Substring(0, nextSlash + 1), false, false, false))
			{
				commonPrefix = path.Substring(0, nextSlash + 1);
			}
			else
			{
				break;
			}
		}
		return commonPrefix;
	}
	/// <summary>
	/// Case-insensitive membership test over the list.
	/// </summary>
	public static bool ListContains(List<string> extensions, string extension)
	{
		foreach(string ext in extensions)
		{
			if(StringHelper.EqualsIgnoreCase(ext, extension))
			{
				return true;
			}
		}
		return false;
	}
	// this isn't a full implementation. It just aims to remove any duplication between the ends of the paths,
	// but it doesn't completely resolve any other relative path referencs.
	public static void PathDifferences(string path, string otherPath, out string pathRemainder, out string otherPathRemainder)
	{
		pathRemainder = "";
		otherPathRemainder = "";
		if(StringHelper.EqualsIgnoreCase(path, otherPath))
		{
			return;
		}
		// The separator is taken from path alone, with backslash preferred; if path has neither
		// separator, both remainders stay empty.
		char theDirectorySeparator = '\0';
		if(TextUtil.IndexOfOrdinal(path, "\\") > -1)
		{
			theDirectorySeparator = '\\';
		}
		else if(path.IndexOf('/') > -1)
		{
			theDirectorySeparator = '/';
		}
		if(theDirectorySeparator != 0)
		{
			string[] folders = StringHelper.Split(path, theDirectorySeparator, false);
			string[] folders2 = StringHelper.Split(otherPath, theDirectorySeparator, false);
			// Both remainders start with the native separator and gain each differing trailing
			// segment followed by a separator. For example, "a\b\c" against "a\b\d" gives "\c\"
			// and "\d\", and "a\b" against "a\b\c" gives "\" and "\c\".
			pathRemainder = Path.DirectorySeparatorChar.ToString();
			otherPathRemainder = Path.DirectorySeparatorChar.ToString();
			for(int index = 0; index < folders.Length; index++)
			{
				// otherPath ran out first, so only path has leftover segments.
				if(index == folders2.Length)
				{
					for(int index2 = index; index2 < folders.Length; index2++)
					{
						pathRemainder += folders[index2] + Path.DirectorySeparatorChar;
					}
					return;
				}
				else if(folders[index] != folders2[index])
				{
					for(int index2 = index; index2 < folders.Length; index2++)
					{
						pathRemainder += folders[index2] + Path.DirectorySeparatorChar;
					}
					for(int index2 = index; index2 < folders2.Length; index2++)
					{
						otherPathRemainder += folders2[index2] + Path.DirectorySeparatorChar;
					}
					return;
				}
				else if(index == folders.Length - 1 && index < folders2.Length - 1)
				{
					for(int index2 = index + 1; index2 < folders2.Length; index2++)
					{
						otherPathRemainder += folders2[index2] + Path.DirectorySeparatorChar;
					}
					return;
				}
			}
		}
	}
	public static bool HaveSameRootFolder(string path, string otherPath)
	{
		// Paths without a colon, such as Unix-style ones, never count as sharing a root.
		int driveColonLoc = path.IndexOf(':');
		int driveColonLoc2 = otherPath.IndexOf(':');
		if(driveColonLoc == -1 || driveColonLoc2 == -1)
			return false;
		string driveLetter = path.Substring(0, driveColonLoc).Trim();
		string driveLetter2 = otherPath.Substring(0, driveColonLoc2).Trim();
		// if they aren't on the same drive...
		if(!StringHelper.EqualsIgnoreCase(driveLetter, driveLetter2))
			return false;
		// if either is a drive letter root...
		if(driveColonLoc + 1 == path.Length && driveColonLoc2 + 1 == otherPath.Length)
			return false;
		if(driveColonLoc + 1 == path.Length || driveColonLoc2 + 1 == otherPath.Length)
			return false;
		string pathAfter = path.Substring(driveColonLoc + 1).TrimStart();
		string pathAfter2 = otherPath.Substring(driveColonLoc2 + 1).TrimStart();
		int slashLoc = pathAfter.IndexOf(Path.DirectorySeparatorChar);
		int slashLoc2 = pathAfter2.IndexOf(Path.DirectorySeparatorChar);
		// if either is just a drive...
		if(slashLoc == -1 || slashLoc2 == -1)
			return false;
		int continueLoc = pathAfter.IndexOf(Path.DirectorySeparatorChar, slashLoc + 1);
		int continueLoc2 = pathAfter2.IndexOf(Path.DirectorySeparatorChar, slashLoc2 + 1);
		// if each is just a level off the root...
		if(continueLoc == -1 && continueLoc2 == -1)
			return true;
		// Takes the first folder after the drive, including its leading separator. For example,
		// "C:\src\x" and "C:\src" both yield "\src", so they share a root.
		string rootDirectory = (continueLoc == -1 ? pathAfter : pathAfter.Substring(0, continueLoc)).Trim();
		string rootDirectory2 = (continueLoc2 == -1 ? pathAfter2 : pathAfter2.Substring(0, continueLoc2)).Trim();
		if(StringHelper.EqualsIgnoreCase(rootDirectory, rootDirectory2))
			return true;
		return false;
	}
}
