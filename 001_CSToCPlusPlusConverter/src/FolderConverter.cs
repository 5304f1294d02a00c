/*
 * Converts a set of C# source files into C++ files in a target folder by running fixed passes over
 * an in-memory dictionary keyed by target path. LoadFiles reads each source and chooses its target
 * path. The first pass preprocesses text and counts lines, and then types that need their own
 * header are moved into new entries. Passes two to five scan every file into the type cache, and
 * ProjectTypes.Resolve runs after them. The sixth pass converts each file to header text and
 * optional source text, and the seventh finishes both. Nothing is written until all passes
 * complete, so a cancellation seen between files leaves no converted file on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace CSharpToCPlusPlus;

public class FolderConverter
{
	/// <summary>
	/// sourceFiles and subfolders are parallel lists: entry i of subfolders is the subfolder for
	/// entry i of sourceFiles. subfolders must have at least as many entries as sourceFiles,
	/// otherwise LoadFiles throws while indexing.
	/// </summary>
	private readonly List<string> sourceFiles;
	private readonly string sourceFolder;
	private readonly List<string> subfolders;
	private readonly bool keepFolderStructure;
	private readonly string targetFolder;
	private readonly bool createSourceFiles;

	/// <summary>
	/// These events are raised without a null check, so every handler must be attached before
	/// Convert runs or the first raise throws NullReferenceException.
	/// </summary>
	public event Action<string> PassStarted;
	public event Action<string> FileStarted;
	public event Action<int> FileNumberChanged;
	public event Action<int> FileCountChanged;

	/// <summary>
	/// Sums the line counts that the preprocessor reports for each file during the first pass.
	/// </summary>
	public int LineCount { get; private set; }

	public FolderConverter(List<string> sourceFiles, string sourceFolder, string targetFolder, List<string> subfolders, bool createSourceFiles, bool keepFolderStructure)
	{
		this.sourceFiles = sourceFiles;
		this.sourceFolder = sourceFolder;
		this.targetFolder = targetFolder;
		this.subfolders = subfolders;
		this.createSourceFiles = createSourceFiles;
		this.keepFolderStructure = keepFolderStructure;
	}

	public int FileCount
	{
		get
		{
			return sourceFiles.Count;
		}
	}

	/// <summary>
	/// Removes as many trailing characters as App.SourceExtension contains and appends the new
	/// extension, without checking what those characters are, so the path must end with the source
	/// extension. With a three-character source extension, 'Shape.cs' and '.h' give 'Shape.h'.
	/// </summary>
	private static string ReplaceSourceExtension(string path, string extension)
	{
		return path.Substring(0, path.Length - App.SourceExtension.Length) + extension;
	}

	private void LoadFiles(Dictionary<string, ConversionFile> files)
	{
		// Every target gets this one extension, which is chosen once from ConversionOptions.
		string extension = ConversionOptions.UseCppExtension ? ".cpp" : ".h";
		for (int i = 0; i < sourceFiles.Count; i++)
		{
			string fileName = Path.GetFileName(sourceFiles[i]);
			string subfolder = subfolders[i];
			string targetPath;

			// With no subfolder, the file either mirrors its position under the source folder
			// (keepFolderStructure) or goes directly into the target folder. With a subfolder, it
			// goes there, and the subfolder is created if it is missing.
			if (string.IsNullOrEmpty(subfolder))
			{
				if (keepFolderStructure)
				{
					targetPath = PathMapper.GetTargetPath(sourceFiles[i], sourceFolder, targetFolder, false, true, true);
					targetPath = ReplaceSourceExtension(targetPath, extension);
				}
				else
				{
					targetPath = targetFolder + Path.DirectorySeparatorChar + ReplaceSourceExtension(fileName, extension);
				}
			}
			else
			{
				string folder = targetFolder + Path.DirectorySeparatorChar + subfolder;
				if (!Directory.Exists(folder))
					Directory.CreateDirectory(folder);
				targetPath = folder + Path.DirectorySeparatorChar + ReplaceSourceExtension(fileName, extension);
			}

			string text;
			Encoding encoding;
			FileIO.ReadFile(sourceFiles[i], out text, out encoding);
			// Keyed by target path; when a target is already taken a number is appended, as for
			// extracted types.
			string basePath = targetPath.Substring(0, targetPath.Length - extension.Length);
			// Example: if 'out/Shape.h' is already a key, the loop tries 'out/Shape - 2.h', then
			// 'out/Shape - 3.h', and so on until a key is free. Two sources with the same file
			// name therefore both keep an entry.
			int copy = 1;
			while (files.ContainsKey(targetPath))
			{
				copy++;
				targetPath = basePath + " - " + copy + extension;
			}
			files[targetPath] = new ConversionFile(text, encoding, sourceFiles[i], targetPath, targetFolder);
		}
	}

	private void ReportFile(ConversionFile file, int number)
	{
		FileStarted(file.DisplayName);
		FileNumberChanged(number);
	}

	/// <summary>
	/// Raises PassStarted, then scans each file in dictionary order with the given scan kind,
	/// pointing the type cache at that file's context first. Returns false as soon as a
	/// cancellation is seen after a file finishes, which makes Convert stop before any later pass
	/// or any writing.
	/// </summary>
	private bool RunScanPass(Dictionary<string, ConversionFile> files, string passName, ScanKind kind)
	{
		PassStarted(passName);
		int number = 0;
		foreach (ConversionFile file in files.Values)
		{
			number++;
			ReportFile(file, number);
			TypeCache.SetCurrentFile(file.Context);
			TypeScanner.Scan(file.Text, kind, false, file.Context, file.Namespaces);
			if (App.CancelRequested)
				return false;
		}
		return true;
	}

	public void Convert()
	{
		Dictionary<string, ConversionFile> files = new Dictionary<string, ConversionFile>();
		LoadFiles(files);

		// Preprocessing replaces each file's text, so extraction and every later pass work on
		// preprocessed text.
		PassStarted("First pass");
		int number = 0;
		foreach (ConversionFile file in files.Values)
		{
			number++;
			ReportFile(file, number);
			int lines;
			file.SetText(Preprocessor.Process(file.Text, out lines, false, false, file.SourcePath, false));
			LineCount += lines;
			if (App.CancelRequested)
				return;
		}

		// move types into their own header files where needed
		Dictionary<string, ExtractedType> extractedTypes = new Dictionary<string, ExtractedType>();
		bool anyExtracted = false;
		List<string> emptiedFiles = new List<string>();
		foreach (string key in files.Keys)
		{
			string text = files[key].Text;
			bool extracted, emptied;
			// Extract edits the text in place through ref and gathers moved types into
			// extractedTypes across all files. It also reports whether anything moved and whether
			// the file was left empty. The edited text is stored only after the cancellation
			// check.
			TypeExtractor.Extract(ref text, files[key].TargetPath, files[key].Encoding, extractedTypes, out extracted, out emptied);
			if (App.CancelRequested)
				return;
			files[key].SetText(text);
			if (extracted)
				anyExtracted = true;
			if (emptied)
				emptiedFiles.Add(key);
		}

		// Emptied files are removed and new header entries added only when at least one type
		// moved. The new entries use their path as both source and target path and get the same
		// numbered suffix as LoadFiles when a path is taken.
		if (anyExtracted)
		{
			foreach (string key in emptiedFiles)
				files.Remove(key);

			foreach (string typeName in extractedTypes.Keys)
			{
				string folder;
				Encoding encoding;
				string text = extractedTypes[typeName].BuildFile(typeName, out folder, out encoding);
				string path = folder + Path.DirectorySeparatorChar + typeName + ".h";
				int copy = 1;
				while (files.ContainsKey(path))
				{
					copy++;
					path = folder + Path.DirectorySeparatorChar + typeName + " - " + copy + ".h";
				}
				files[path] = new ConversionFile(text, encoding, path, path, targetFolder);
			}
		}
		extractedTypes.Clear();
		// Raised after extraction, because removing emptied files and adding headers can change
		// the number of files the later passes cover.
		FileCountChanged(files.Count);

		// The four scans run in this order, and each covers all files before the next one starts.
		// All four finish before ProjectTypes.Resolve.
		if (!RunScanPass(files, "Second pass", ScanKind.TypesIndexersStaticsAndAssemblyBaseClassMembers))
			return;
		if (!RunScanPass(files, "Third pass", ScanKind.BaseClasses))
			return;
		if (!RunScanPass(files, "Fourth pass", ScanKind.Members))
			return;
		if (!RunScanPass(files, "Fifth pass", ScanKind.UserBaseClassMembers))
			return;

		ProjectTypes.Resolve();

		PassStarted("Sixth pass");
		number = 0;
		foreach (ConversionFile file in files.Values)
		{
			number++;
			ReportFile(file, number);
			TypeCache.SetCurrentFile(file.Context);
			string text, sourceText;
			// Produces header text and, when createSourceFiles is set, separate source text. The
			// source text is kept only in that case.
			CodeConverter.Convert(file.Text, false, false, false, createSourceFiles, out text, out sourceText, file.Context, file.Namespaces);
			if (App.CancelRequested)
				return;
			file.SetText(text);
			if (createSourceFiles)
				file.SetSourceFileText(sourceText);
		}

		PassStarted("Seventh pass");
		number = 0;
		foreach (ConversionFile file in files.Values)
		{
			number++;
			ReportFile(file, number);
			// Finish is called with false for header text and with true for source text. Empty
			// source text is skipped.
			file.SetText(CodeConverter.Finish(file.Text, false, file.SourcePath, false));
			if (App.CancelRequested)
				return;
			if (createSourceFiles && file.SourceFileText.Length > 0)
			{
				file.SetSourceFileText(CodeConverter.Finish(file.SourceFileText, true, file.SourcePath, false));
				if (App.CancelRequested)
					return;
			}
		}

		foreach (ConversionFile file in files.Values)
		{
			// Leading line breaks are trimmed from header text only. Source text is written
			// exactly as produced.
			FileIO.WriteFile(file.TargetPath, file.Text.TrimStart('\n', '\r'), file.Encoding);
			if (createSourceFiles && file.SourceFileText.Length > 0)
				FileIO.WriteFile(file.SourceFileTargetPath, file.SourceFileText, file.Encoding);
		}

		// Support files are written last, after every converted file.
		ProjectTypes.WriteSupportFiles(targetFolder);
	}
}
