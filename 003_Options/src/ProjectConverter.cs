/*
 * Converts a set of source texts that are already loaded in memory into output files, one file at
 * a time, and then writes shared generated files. For each file, the code of any matching imports
 * is put in front between two marker lines. The text is split into lines and run through a fixed
 * order of processing calls, and after each call App._g83 is checked; if it is set, the whole run
 * stops. Results that are not blank go to WriteOutputFile, which either passes them to _g152._g154
 * or writes them to a path kept unique through writtenFiles. The StatusChanged, FileStarted and
 * ProgressChanged handlers are invoked directly, so they must be subscribed before Convert is
 * called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class ProjectConverter
{
	private readonly string sourceFolder;
	private readonly string targetFolder;
	private readonly Dictionary<string, string> sourceFiles;
	/// <summary>
	/// Keyed by source path. A path with no entry is written as UTF-8.
	/// </summary>
	private readonly Dictionary<string, Encoding> fileEncodings;
	/// <summary>
	/// Maps an import name to code text. That text is injected ahead of every file that imports the
	/// name.
	/// </summary>
	private readonly Dictionary<string, string> importedTypeCode;

	public event Action<string> StatusChanged;
	public event Action<string> FileStarted;
	public event Action<int> ProgressChanged;
	public event Action<int> ProgressMaximumChanged;

	public ProjectConverter(string sourceFolder, string targetFolder, Dictionary<string, string> sourceFiles, Dictionary<string, Encoding> fileEncodings, Dictionary<string, string> importedTypeCode)
	{
		this.sourceFolder = sourceFolder;
		this.targetFolder = targetFolder;
		this.sourceFiles = sourceFiles;
		this.fileEncodings = fileEncodings;
		this.importedTypeCode = importedTypeCode;
	}

	/// <summary>
	/// Convert clears sourceFiles at the end, so after a full run this reports 0.
	/// </summary>
	public int FileCount { get { return sourceFiles.Count; } }

	public void Convert()
	{
		_g3928._g3939();

		List<string> helperFiles = new List<string>();
		List<string> writtenFiles = new List<string>();

		StatusChanged("Second pass");

		bool hasMembers;

		// Starts at -1 so that the first increment gives 0, and progress is reported 1-based: the
		// first file reports 1.
		int fileIndex = -1;
		foreach (string sourcePath in sourceFiles.Keys)
		{
			fileIndex++;
			FileStarted(sourcePath);

			ProgressChanged(fileIndex + 1);

			_g214._g215();

			string fileName = Path.GetFileName(sourcePath);

			if (App._g25)
				_g138._g139 = _g138._g140;

			string code = sourceFiles[sourcePath];

			string injectedCode = "";
			int importIndex = -1;
			// Each search starts one position past the previous match, so a `continue` always
			// moves forward. A match counts only at the very start of the text or when only
			// whitespace lies between the preceding line break and the match.
			while ((importIndex = _g3044._g3053(code, "import ", importIndex + 1)) > -1)
			{
				if (importIndex > 0)
				{
					int lineBreak = _g3044._g3055(code, "\r\n", importIndex);
					if (lineBreak == -1)
					{
						if (code.Substring(0, importIndex).Trim().Length > 0)
							continue;
					}
					else
					{
						int lineStart = lineBreak + "\r\n".Length;
						if (code.Substring(lineStart, importIndex - lineStart).Trim().Length > 0)
							continue;
					}
				}

				int nameStart = importIndex + "import ".Length;
				// The name runs up to the next semicolon. If there is none, import scanning stops
				// for this file.
				int nameEnd = code.IndexOf(';', nameStart);
				if (nameEnd == -1)
					break;

				string importName = code.Substring(nameStart, nameEnd - nameStart).Trim();

				// Example: "import a.B;" gives "a.B". It is injected only if it has no '<', passes
				// ElvaLin_g2361 and has an entry in importedTypeCode.
				if (!_g3044.ElvaLin_g3046(importName, '<') && ElvaLin_g2356.ElvaLin_g2361(importName) && importedTypeCode.ContainsKey(importName))
				{
					injectedCode += "\r\n" + importedTypeCode[importName];
				}
			}
			if (injectedCode.Length > 0)
			{
				// The marker lines are added only when something was injected, and each is
				// prefixed with the current _g138._g139.
				code = _g138._g139 + "Dorbevo Process Only Start\r\n" + injectedCode + "\r\n" + _g138._g139 + "Dorbevo Process Only End\r\n" + code;
			}

			List<string> lines = new List<string>(ElvaLin_g3076.ElvaLin_g3096(code));

			// Reset for each file. It is filled by reference in _g443 and then read by the Members
			// pass and by _g3992.
			hasMembers = false;

			// A fresh pair of state objects is made for each file and shared between _g443 and
			// _g3992.
			var firstState = new _g2934();
			var secondState = new _g2909();
			code = _g398._g443(lines, false, false, fileName, sourceFolder, ref hasMembers, firstState, secondState);

			// Returning here skips the remaining files, the clearing of sourceFiles and all the
			// final output.
			if (App._g83)
				return;

			if (App._g25)
				_g138._g139 = _g138.ElvaLin_g141;

			code = _g398._g445(code, false, fileName);

			if (App._g83)
				return;

			// Four passes over the same text, each with a different _g617 value. Their results are
			// not assigned, so code is unchanged. Only the Members pass receives hasMembers.
			_g620._g624(code, _g617.TypesAndStaticMembers, false, false, fileName);
			if (App._g83)
				return;

			_g620._g624(code, _g617.BaseClasses, false, false, fileName);
			if (App._g83)
				return;

			_g620._g624(code, _g617.Members, false, hasMembers, fileName);
			if (App._g83)
				return;

			_g620._g624(code, _g617.BaseClassMembers, false, false, fileName);
			if (App._g83)
				return;

			code = ElvaLin_g3966._g3992(code, false, false, false, hasMembers, fileName, firstState, secondState);
			if (App._g83)
				return;

			code = ElvaLin_g3966._g3997(code, fileName, false).TrimStart(new[] { '\r', '\n' });

			// A blank result produces no output file.
			if (code.Trim().Length > 0)
			{
				// The helper file list is passed only when App._g24 is set, so only then does the
				// _g2520 branch receive it.
				if (App._g24)
					WriteOutputFile(code, sourceFolder, sourcePath, targetFolder, fileEncodings, writtenFiles, helperFiles);
				else
					WriteOutputFile(code, sourceFolder, sourcePath, targetFolder, fileEncodings, writtenFiles, null);
			}

			if (App._g83)
				return;
		}

		sourceFiles.Clear();

		if (_g809._g825)
		{
			foreach (string globalsFolder in _g809.ElvaLin_g821)
			{
				// One file per folder. An empty folder name places the file directly in
				// targetFolder.
				StringBuilder globalsCode = _g809._g828(ElvaLin_g3966._g3997(_g809._g827(globalsFolder, false), "ConversionGlobals", false).TrimStart(new[] { '\r', '\n' }));
				string globalsPath;
				if (globalsFolder.Length == 0)
					globalsPath = targetFolder + Path.DirectorySeparatorChar + "ConversionGlobals" + App._g118;
				else
					globalsPath = targetFolder + Path.DirectorySeparatorChar + globalsFolder + Path.DirectorySeparatorChar + "ConversionGlobals" + App._g118;
				_g1178._g1189(globalsPath, globalsCode.ToString(), new UTF8Encoding(_g1178.ElvaLin_g1186));
			}
		}

		string defineConstants = _g2895._g2908;
		// A DefineConstants file is written only when _g2908 is not empty.
		if (defineConstants.Length > 0)
		{
			string defineConstantsPath = targetFolder + Path.DirectorySeparatorChar + "DefineConstants" + App._g118;

			defineConstants = ElvaLin_g3966._g3997(defineConstants, "DefineConstants", false).TrimStart(new[] { '\r', '\n' });

			_g1178._g1189(defineConstantsPath, defineConstants, new UTF8Encoding(_g1178.ElvaLin_g1186));
		}

		if (!App.ElvaLin_g26)
		{
			foreach (string qualifiedClassName in ElvaLin_g786._g798)
			{
				// The name is split at the last dot: "a.b.C" gives namespace "a.b" and class "C".
				// Without a dot there is no namespace wrapper and no indent.
				int lastDot = qualifiedClassName.LastIndexOf('.');
				string className, namespaceName;
				string classCode = "";
				string indent = "";
				if (lastDot > -1)
				{
					className = qualifiedClassName.Substring(lastDot + 1);
					namespaceName = qualifiedClassName.Substring(0, lastDot);
					// With App._g24 a single package line is written with no closing part. _g23 or
					// _g45 opens a braced namespace, and _g25 opens a Namespace that is closed
					// with End Namespace below.
					if (App._g24)
					{
						classCode += "package " + namespaceName + ";";
					}
					else if (App._g23 || App._g45)
					{
						classCode += "namespace " + namespaceName;
						classCode += "\r\n{";
						indent = _g3764._g3773;
					}
					else if (App._g25)
					{
						classCode += "Namespace " + namespaceName;
						indent = _g3764._g3773;
					}
					classCode += "\r\n";
				}
				else
				{
					className = qualifiedClassName;
					namespaceName = "";
				}
				if (App._g25)
				{
					classCode += "\r\n" + indent + "Public Class " + className;
				}
				else
				{
					classCode += "\r\n" + indent + "public class " + className;
					classCode += "\r\n" + indent + "{";
				}

				// The class body is appended to classCode by reference, between the opening and
				// closing lines.
				ElvaLin_g786._g799(ref classCode, qualifiedClassName, indent);

				if (App._g25)
				{
					classCode += "\r\n" + indent + "End Class";
				}
				else
				{
					classCode += "\r\n" + indent + "}";
				}

				if (namespaceName.Length > 0)
				{
					if (App._g23 || App._g45)
					{
						classCode += "\r\n}";
					}
					else if (App._g25)
					{
						classCode += "\r\nEnd Namespace";
					}
				}

				// The path is built under sourceFolder so that WriteOutputFile maps it to the
				// target tree the same way as a real source file.
				string classPath = sourceFolder + Path.DirectorySeparatorChar + qualifiedClassName + App._g118;

				WriteOutputFile(ElvaLin_g3966._g3997(classCode, "", false).TrimStart(new[] { '\r', '\n' }), sourceFolder, classPath, targetFolder, fileEncodings, writtenFiles, helperFiles);

				if (App._g83)
					return;
			}

			ElvaLin_g786.ElvaLin_g796();
		}

		// This call runs only when both options are set.
		if (Options._g2504._g2520 && Options._g2504._g2522)
			_g1178.ElvaLin_g1196(targetFolder);

		string helperFolder;
		if (App.HelperClassPackageName.Length > 0)
			helperFolder = targetFolder + Path.DirectorySeparatorChar + _g152._g153;
		else
			helperFolder = targetFolder;

		_g3928.ElvaLin_g3941(helperFolder);
	}

	private static void EnsureUniqueOutputPath(ref string path, List<string> writtenFiles)
	{
		// Example with App._g118 as X: "dir/A.cs" becomes "dir/AX". If that path was already
		// written, it becomes "dir/A.csX" instead. A path with no dot is left unchanged.
		int lastDot = path.LastIndexOf('.');
		if (lastDot > -1)
		{
			string newPath = path.Substring(0, lastDot) + App._g118;
			if (writtenFiles.Contains(newPath))
				path += App._g118;
			else
				path = newPath;
		}
	}

	private static void WriteOutputFile(string code, string sourceFolder, string sourcePath, string targetFolder, Dictionary<string, Encoding> fileEncodings, List<string> writtenFiles, List<string> helperFiles = null)
	{
		Encoding encoding;
		if (fileEncodings.ContainsKey(sourcePath))
			encoding = fileEncodings[sourcePath];
		else
			encoding = new UTF8Encoding(_g1178.ElvaLin_g1186);

		// In this branch the extension is always replaced, and writtenFiles is neither checked nor
		// updated. _g152._g154 decides through writeFile whether the file is written.
		if (Options._g2504._g2520)
		{
			string targetPath = ElvaLin_g3076._g3118(sourcePath, sourceFolder, targetFolder, false, true, true);
			int lastDot = targetPath.LastIndexOf('.');
			targetPath = targetPath.Substring(0, lastDot) + App._g118;

			string sourceDirectory = Path.GetDirectoryName(sourcePath);
			string targetDirectory = ElvaLin_g3076._g3118(sourceDirectory + Path.DirectorySeparatorChar, sourceFolder, targetFolder, false, true, true);
			bool writeFile;
			_g152._g154(code, targetDirectory, targetFolder, helperFiles, encoding, out writeFile);

			if (writeFile)
				_g1178._g1189(targetPath, code, encoding);
		}
		else
		{
			string targetPath = ElvaLin_g3076._g3118(sourcePath, sourceFolder, targetFolder, false, true, true);
			// The path is recorded so that a later file mapping to the same name receives the
			// appended-suffix form.
			EnsureUniqueOutputPath(ref targetPath, writtenFiles);
			writtenFiles.Add(targetPath);
			_g1178._g1189(targetPath, code, encoding);
		}
	}
}
