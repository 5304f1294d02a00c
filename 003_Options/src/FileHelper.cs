/*
 * Holds the shared file and path helpers. Three conversion settings (whether the default encoding
 * was initialized, the default input code page and whether UTF-8 output gets a byte-order mark)
 * are stored through TorbeLio under fixed keys, each with a default. Reading decodes with the
 * byte-order mark if there is one, and otherwise with InputFileEncodingDefault. Writing and
 * appending turn a UTF-8 encoding into a fresh UTF8Encoding that follows IncludeUTF8BOM, and they
 * convert CRLF to LF when Options.Current.UnixLineEndings is set. CreateFolderStructure and
 * DeleteEmptyFolders have overloads that share a createdFolders list, so the cleanup only removes
 * folders the matching creation call made. The rest is recursive file and folder walking and
 * string-based path splitting and comparison.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public static class FileHelper
{
	const string DefaultFileEncodingInitializedKey = "Default File Encoding Initialized";
	/// <summary>
	/// Stored through TorbeLio under the key above, and reads as false until something stores a
	/// value.
	/// </summary>
	public static bool DefaultFileEncodingInitialized
	{
		get
		{
			return TorbeLio.GetBool(DefaultFileEncodingInitializedKey, false);
		}
		set
		{
			TorbeLio.SetBool(DefaultFileEncodingInitializedKey, value);
		}
	}

	public const int UTF8CodePage = 65001; // UTF-8 Code Page
	public const int ANSICodePage = 1252; // ANSI Code Page

	const string InputFileEncodingDefaultKey = "Input File Encoding Default";
	/// <summary>
	/// This code page number is given to Encoding.GetEncoding when reading. It is 65001 (UTF-8)
	/// when nothing is stored, and a number the runtime does not know makes GetEncoding throw.
	/// </summary>
	public static int InputFileEncodingDefault
	{
		get
		{
			return TorbeLio.GetInt(InputFileEncodingDefaultKey, UTF8CodePage);
		}
		set
		{
			TorbeLio.SetInt(InputFileEncodingDefaultKey, value);
		}
	}
	const string IncludeUTF8BOMKey = "Include UTF8 BOM";
	/// <summary>
	/// The default depends on the target: false for Java or Python targets and true for the rest. A
	/// stored value replaces the default for every target.
	/// </summary>
	public static bool IncludeUTF8BOM
	{
		get
		{
			if(App.IsJavaTarget)
				return TorbeLio.GetBool(IncludeUTF8BOMKey, false);
			if(App.IsPythonTarget)
				return TorbeLio.GetBool(IncludeUTF8BOMKey, false);
			return TorbeLio.GetBool(IncludeUTF8BOMKey, true);
		}
		set
		{
			TorbeLio.SetBool(IncludeUTF8BOMKey, value);
		}
	}

	/// <summary>
	/// Takes the text after the last platform separator, then drops everything from the last dot
	/// onward. For example, "C:\src\Main.Form.cs" on Windows gives "Main.Form", a name with no dot
	/// comes back whole, and ".config" gives "".
	/// </summary>
	public static string FileNameWithoutExtension(string path)
	{
		int separatorIndex = path.LastIndexOf(Path.DirectorySeparatorChar);
		string fileName;
		// Only the name cut from a longer path is trimmed; a bare name keeps any surrounding
		// spaces.
		if(separatorIndex > -1)
			fileName = path.Substring(separatorIndex + 1).Trim();
		else
			fileName = path;
		int dotIndex = fileName.LastIndexOf('.');
		if(dotIndex > -1)
			return fileName.Substring(0, dotIndex);
		return fileName;
	}

	public static void ReadFile(string path, out string text, out System.Text.Encoding encoding)
	{
		// The true argument turns on byte-order-mark detection, so a mark in the file decides the
		// encoding; files without one are decoded with InputFileEncodingDefault.
		using(var reader = new System.IO.StreamReader(path, Encoding.GetEncoding(InputFileEncodingDefault), true))
		{
			text = reader.ReadToEnd();
			// This is read after ReadToEnd because StreamReader only settles the detected encoding
			// once data has been read; reading it earlier could report the default instead.
			encoding = reader.CurrentEncoding;
		}
	}

	public static void ReadFile(string path, out string text)
	{
		using(var reader = new System.IO.StreamReader(path, Encoding.GetEncoding(InputFileEncodingDefault), true))
			text = reader.ReadToEnd();
	}

	public static void WriteFile(string path, string text, System.Text.Encoding encoding)
	{
		// A read-only target is made writable and deleted so the StreamWriter can create it again.
		// A writable target is overwritten because the append flag below is false. When there is
		// no file yet, its parent folder is created; a bare file name has an empty folder, so
		// nothing is created then.
		if(System.IO.File.Exists(path))
		{
			var fileInfo = new System.IO.FileInfo(path);
			if(fileInfo.IsReadOnly)
			{
				fileInfo.IsReadOnly = false;
				System.IO.File.Delete(path);
			}
		}
		else
		{
			var folder = System.IO.Path.GetDirectoryName(path);
			if(!string.IsNullOrEmpty(folder) && !System.IO.Directory.Exists(folder))
				System.IO.Directory.CreateDirectory(folder);
		}
		Encoding outputEncoding;
		// UTF-8 gets a fresh UTF8Encoding, so the byte-order mark follows IncludeUTF8BOM whether
		// or not the input had one. Other encodings pass through unchanged.
		if(encoding.CodePage == UTF8CodePage)
			outputEncoding = new System.Text.UTF8Encoding(IncludeUTF8BOM);
		else
			outputEncoding = encoding;
		using(var writer = new System.IO.StreamWriter(path, false, outputEncoding))
		{
			// Line endings are converted only at write time, so text in memory keeps CRLF pairs.
			if(Options.Current.UnixLineEndings)
				text = StringUtility.Replace(text, "\r\n", "\n", true, false, true);
			writer.Write(text);
		}
	}

	/// <summary>
	/// Follows the same encoding and line-ending rules as WriteFile but opens the file for
	/// appending. Unlike WriteFile, it neither clears a read-only flag nor creates missing folders.
	/// </summary>
	public static void AppendToFile(string path, string text, System.Text.Encoding encoding)
	{
		Encoding outputEncoding;
		if(encoding.CodePage == UTF8CodePage)
			outputEncoding = new UTF8Encoding(IncludeUTF8BOM);
		else
			outputEncoding = encoding;
		using(var writer = new StreamWriter(path, true, outputEncoding))
		{
			if(Options.Current.UnixLineEndings)
				text = StringUtility.Replace(text, "\r\n", "\n", true, false, true);
			writer.Write(text);
		}
	}

	/// <summary>
	/// Returns without doing anything for an empty path, identical strings, a missing source, or
	/// two paths that resolve to the same full path, such as "a.txt" and ".\a.txt".
	/// </summary>
	public static void CopyFile(string sourcePath, string targetPath)
	{
		if(sourcePath.Length == 0 || targetPath.Length == 0 || sourcePath == targetPath)
			return;
		if(!File.Exists(sourcePath))
			return;
		if(Path.GetFullPath(sourcePath) == Path.GetFullPath(targetPath))
			return;
		// File.Copy with overwrite still fails on a read-only destination, so the flag is cleared
		// and the file removed first.
		if(File.Exists(targetPath))
		{
			var fileInfo = new System.IO.FileInfo(targetPath);
			if(fileInfo.IsReadOnly)
			{
				fileInfo.IsReadOnly = false;
				File.Delete(targetPath);
			}
		}
		File.Copy(sourcePath, targetPath, true);
	}

	/// <summary>
	/// Copies this folder's files first, then recurses into each subfolder under a folder of the
	/// same name in the target, creating target folders as it goes.
	/// </summary>
	public static void CopyFolder(string sourceFolder, string targetFolder)
	{
		if(sourceFolder.Length == 0 || targetFolder.Length == 0 || sourceFolder == targetFolder)
			return;
		if(!Directory.Exists(sourceFolder))
			return;
		if(!Directory.Exists(targetFolder))
			Directory.CreateDirectory(targetFolder);
		foreach(var sourceFile in Directory.GetFiles(sourceFolder))
		{
			var targetFile = System.IO.Path.Combine(targetFolder, System.IO.Path.GetFileName(sourceFile));
			if(File.Exists(targetFile))
			{
				var fileInfo = new System.IO.FileInfo(targetFile);
				if(fileInfo.IsReadOnly)
				{
					fileInfo.IsReadOnly = false;
					File.Delete(targetFile);
				}
			}
			File.Copy(sourceFile, targetFile, true);
		}
		foreach(var sourceSubfolder in Directory.GetDirectories(sourceFolder))
		{
			var targetSubfolder = System.IO.Path.Combine(targetFolder, System.IO.Path.GetFileName(sourceSubfolder));
			CopyFolder(sourceSubfolder, targetSubfolder);
		}
	}

	/// <summary>
	/// Appends to the caller's list without clearing it, depth first: a folder's own matches come
	/// before those of its subfolders. A missing folder adds nothing.
	/// </summary>
	public static void GetFilesRecursive(string folder, string searchPattern, System.Collections.Generic.List<string> files)
	{
		if(Directory.Exists(folder))
		{
			var folderFiles = Directory.GetFiles(folder, searchPattern);
			files.AddRange(folderFiles);
			foreach(var subfolder in Directory.GetDirectories(folder))
				GetFilesRecursive(subfolder, searchPattern, files);
		}
	}

	/// <summary>
	/// Stops at the first folder that has a match and returns false for a folder that does not
	/// exist.
	/// </summary>
	public static bool FolderContainsFiles(string folder, string searchPattern)
	{
		if(Directory.Exists(folder))
		{
			if(Directory.GetFiles(folder, searchPattern).Length > 0)
				return true;
			foreach(var subfolder in Directory.GetDirectories(folder))
			{
				if(FolderContainsFiles(subfolder, searchPattern))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Copies only the folder tree, never files. Each target subfolder path comes from replacing
	/// every case-sensitive occurrence of oldText in the full source path. For example, with
	/// oldText "C:\in" and newText "C:\out", "C:\in\lib" maps to "C:\out\lib".
	/// </summary>
	public static void CreateFolderStructure(string sourceFolder, string targetFolder, string oldText, string newText)
	{
		if(!Directory.Exists(targetFolder))
			Directory.CreateDirectory(targetFolder);
		var subfolders = Directory.GetDirectories(sourceFolder);
		for(int i = 0; i < subfolders.Length; i++)
		{
			var subfolder = subfolders[i];
			var targetSubfolder = subfolder.Replace(oldText, newText);
			CreateFolderStructure(subfolder, targetSubfolder, oldText, newText);
		}
	}

	/// <summary>
	/// Same walk, but it records only the folders this call actually creates, which gives
	/// DeleteEmptyFolders the list it uses to limit deletion.
	/// </summary>
	public static void CreateFolderStructure(string sourceFolder, string targetFolder, string oldText, string newText, List<string> createdFolders)
	{
		if(!Directory.Exists(targetFolder))
		{
			Directory.CreateDirectory(targetFolder);
			createdFolders.Add(targetFolder);
		}
		var subfolders = Directory.GetDirectories(sourceFolder);
		for(int i = 0; i < subfolders.Length; i++)
		{
			var subfolder = subfolders[i];
			var targetSubfolder = subfolder.Replace(oldText, newText);
			CreateFolderStructure(subfolder, targetSubfolder, oldText, newText, createdFolders);
		}
	}

	/// <summary>
	/// A folder with no files anywhere beneath it is deleted with its whole subtree. Otherwise the
	/// method recurses into its subfolders. Deletion errors are ignored, so a locked folder simply
	/// stays.
	/// </summary>
	public static void DeleteEmptyFolders(string folder)
	{
		if(Directory.Exists(folder)) 
		{
			if(Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Length == 0) 
			{
				try
				{
					Directory.Delete(folder, true);
				}
				catch
				{
					// ignore errors
				}
			} 
			else 
			{
				foreach(var subfolder in Directory.GetDirectories(folder))
					DeleteEmptyFolders(subfolder);
			}
		}
	}

	/// <summary>
	/// Deletes an empty folder only if it is in createdFolders, matched by exact string. An empty
	/// folder that is not in the list is kept, and the walk does not go down into it.
	/// </summary>
	public static void DeleteEmptyFolders(string folder, List<string> createdFolders)
	{
		if(Directory.Exists(folder)) 
		{
			if(Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Length == 0) 
			{
				if(createdFolders.Contains(folder))
				{
					try
					{
						Directory.Delete(folder, true);
					}
					catch
					{
						// ignore errors
					}
				}
			} 
			else 
			{
				foreach(var subfolder in Directory.GetDirectories(folder))
					DeleteEmptyFolders(subfolder, createdFolders);
			}
		}
	}

	/// <summary>
	/// Relies on Uri.MakeRelativeUri. Folders get a trailing separator first so they are treated as
	/// directories. For example, from "C:\a\b" to "C:\a\c\d.txt" gives "..\c\d.txt". An empty or
	/// null argument gives "".
	/// </summary>
	public static string GetRelativePath(string fromPath, string toPath)
	{
		if(string.IsNullOrEmpty(fromPath) || string.IsNullOrEmpty(toPath))
			return "";
		var fromUri = new System.Uri(AppendDirectorySeparator(fromPath));
		var toUri = new System.Uri(AppendDirectorySeparator(toPath));
		if(fromUri.Scheme != toUri.Scheme) // paths use different schemes
		{
			return toPath;
		}
		// MakeRelativeUri escapes characters such as spaces, and UnescapeDataString turns them
		// back into plain text.
		var relativePath = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());
		if(StringUtility.EqualsIgnoreCase(toUri.Scheme, Uri.UriSchemeFile)) // path 2 is a local system file
		{
			relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
		}
		return relativePath;
	}

	/// <summary>
	/// A path with an extension that is not an existing folder is taken as a file and left as it
	/// is. Otherwise one separator is added unless one is already there.
	/// </summary>
	private static string AppendDirectorySeparator(string path)
	{
		if((Path.HasExtension(path) && !Directory.Exists(path)) || TextUtility.EndsWith(path, Path.DirectorySeparatorChar))
			return path;
		return path + Path.DirectorySeparatorChar;
	}

	/// <summary>
	/// Each leading ".." climbs one parent, starting from basePath, and the rest is joined on with
	/// a separator. For example, basePath "C:\a\b" with "..\c" gives "C:\a\c". When GetParent
	/// returns null at a root, the path reached so far is kept.
	/// </summary>
	public static string ResolveRelativePath(string basePath, string relativePath)
	{
		var resolvedPath = "";
		DirectoryInfo parent;
		while(TextUtility.IndexOf(relativePath, "..", 0) > -1)
		{
			if(relativePath == "..")
				relativePath = "";
			else
				relativePath = relativePath.Substring(3); // chop off the goto parent directory syntax prefix
			// An empty resolvedPath means no climb has happened yet, so the first climb starts
			// from basePath.
			if(resolvedPath.Length == 0) // first time around
				parent = Directory.GetParent(basePath);
			else
				parent = Directory.GetParent(resolvedPath);
			if(parent != null)
				resolvedPath = parent.FullName;
		}
		if(resolvedPath.Length == 0)
			resolvedPath = basePath;
		if(relativePath.Length == 0)
			return resolvedPath;
		return resolvedPath + Path.DirectorySeparatorChar + relativePath;
	}

	/// <summary>
	/// Splits at the last platform separator; a path without one is returned whole.
	/// </summary>
	public static string GetFileName(string path)
	{
		var separatorIndex = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
		if(separatorIndex == -1)
			return path;
		return path.Substring(separatorIndex + 1);
	}

	/// <summary>
	/// Unlike a folder lookup that returns empty, a path with no separator comes back unchanged
	/// rather than as "". For example, "dir\f.cs" gives "dir".
	/// </summary>
	public static string GetFolderPath(string path)
	{
		var separatorIndex = path.LastIndexOf(Path.DirectorySeparatorChar);
		if(separatorIndex == -1)
			return path;
		return path.Substring(0, separatorIndex);
	}

	/// <summary>
	/// Only '/' counts as a separator. The prefix grows one segment at a time while text still
	/// begins with it. For example, path "a/b/c.txt" with text "a/b/x" gives "a/b/", and with text
	/// "a/x" it gives "a/". The part after the last slash is never included.
	/// </summary>
	public static string GetCommonPrefix(string path, string text)
	{
		string commonPrefix = "";
		int slashIndex = -1;
		while((slashIndex = path.IndexOf('/', slashIndex + 1)) > -1) 
		{
			if(StringUtility.MatchesAt(text, 0, path.Substring(0, slashIndex + 1), false, false, false)) 
				commonPrefix = path.Substring(0, slashIndex + 1);
			else
				return commonPrefix;
		}
		return commonPrefix;
	}

	public static bool ListContains(List<string> list, string item)
	{
		foreach(var listItem in list)
		{
			if(StringUtility.EqualsIgnoreCase(listItem, item))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Both paths are split on path1's separator (backslash first, then slash); if path1 has
	/// neither, both outputs stay "". Each output starts with a platform separator and puts one
	/// after each remaining segment. For example, on Windows "C:\a\b\c" and "C:\a\x" give part1
	/// "\b\c\" and part2 "\x\".
	/// </summary>
	public static void GetDifferingPathParts(string path1, string path2, out string part1, out string part2)
	{
		part1 = ""; part2 = "";
		if(StringUtility.EqualsIgnoreCase(path1, path2)) return;
		char separator = '\0';
		if(TextUtility.IndexOf(path1, "\\") > -1)
			separator = '\\';
		else if(path1.IndexOf('/') > -1)
			separator = '/';
		if(separator != '\0') 
		{
			var parts1 = StringUtility.Split(path1, separator, false);
			var parts2 = StringUtility.Split(path2, separator, false);
			part1 = System.IO.Path.DirectorySeparatorChar.ToString();
			part2 = System.IO.Path.DirectorySeparatorChar.ToString();
			for(int i = 0; i < parts1.Length; i++) 
			{
				// Here path2 has run out and all of it matched, so only part1 gets a remainder,
				// and part2 stays a lone separator.
				if(i == parts2.Length) 
				{
					for(int j = i; j < parts1.Length; j++)
						part1 += parts1[j] + System.IO.Path.DirectorySeparatorChar;
					return;
				}
				else if(parts1[i] != parts2[i])
				{
					for(int j = i; j < parts1.Length; j++)
						part1 += parts1[j] + System.IO.Path.DirectorySeparatorChar;
					for(int j = i; j < parts2.Length; j++)
						part2 += parts2[j] + System.IO.Path.DirectorySeparatorChar;
					return;
				}
				else if(i == parts1.Length - 1 && i < parts2.Length - 1)
				{
					for(int j = i + 1; j < parts2.Length; j++)
						part2 += parts2[j] + System.IO.Path.DirectorySeparatorChar;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Compares the drive names case-insensitively, then the first folder after the drive. It
	/// returns false when either path lacks a colon or a separator, or has nothing after the colon.
	/// For example, "C:\src\a.cs" and "c:\SRC\b.cs" give true.
	/// </summary>
	public static bool ShareTopFolder(string path1, string path2)
	{
		int colon1 = path1.IndexOf(':'), colon2 = path2.IndexOf(':');
		if(colon1 == -1 || colon2 == -1) return false;
		var drive1 = path1.Substring(0, colon1).Trim();
		var drive2 = path2.Substring(0, colon2).Trim();
		if(!StringUtility.EqualsIgnoreCase(drive1, drive2)) return false;
		if(colon1 + 1 == path1.Length && colon2 + 1 == path2.Length) return false;
		if(colon1 + 1 == path1.Length || colon2 + 1 == path2.Length) return false;
		var rest1 = path1.Substring(colon1 + 1).TrimStart();
		var rest2 = path2.Substring(colon2 + 1).TrimStart();
		int separator1 = rest1.IndexOf(Path.DirectorySeparatorChar), separator2 = rest2.IndexOf(Path.DirectorySeparatorChar);
		if(separator1 == -1 || separator2 == -1) return false;
		int nextSeparator1 = rest1.IndexOf(Path.DirectorySeparatorChar, separator1 + 1), nextSeparator2 = rest2.IndexOf(Path.DirectorySeparatorChar, separator2 + 1);
		if(nextSeparator1 == -1 && nextSeparator2 == -1) return true;
		// When only one path has a second separator, the other's folder runs to the end of its path.
		var folder1 = rest1.Substring(0, nextSeparator1 == -1 ? rest1.Length : nextSeparator1).Trim();
		var folder2 = rest2.Substring(0, nextSeparator2 == -1 ? rest2.Length : nextSeparator2).Trim();
		if(StringUtility.EqualsIgnoreCase(folder1, folder2)) return true;
		return false;
	}
}
