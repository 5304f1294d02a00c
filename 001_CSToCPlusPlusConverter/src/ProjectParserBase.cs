/*
 * Reads MSBuild project files as plain text, using string searches rather than an XML parser, to
 * learn what kind of project each describes, which files it contains and which assemblies it
 * references. ReadProject, or the narrower GetSourceFiles, loads the project and inlines imported
 * files. It then calls DetectProjectType to set the shared kind flags and SDK name, and
 * CollectProjectFiles walks every Include attribute, recursing into shared .projitems files, to
 * fill parallel lists of files and their project-relative folders. ResolveSdkReferences and
 * ResolveBuildOutputReferences then add names to the shared reference set, both reading the flags
 * left by an earlier ReadProject. Reset clears the flags and names but leaves the reference set,
 * which only ClearReferences empties.
 */
namespace CSharpToCPlusPlus;
public abstract class ProjectParserBase
{
	/// <summary>
	/// Project-kind flags written by DetectProjectType and cleared by Reset; being protected,
	/// subclasses can also set them.
	/// </summary>
	protected bool _isSdkProject;
	protected bool _isNetCore;
	protected bool _isWpf;
	protected bool _isWinForms;
	protected bool _isUwp;
	/// <summary>
	/// Only stored here: Reset clears it and the Handled property reads and writes it.
	/// </summary>
	private bool _handled;
	public bool IsWpf
	{
		get
		{
			return _isWpf;
		}
	}
	public bool IsUwp
	{
		get
		{
			return _isUwp;
		}
	}
	public bool IsSdkProject
	{
		get
		{
			return _isSdkProject;
		}
	}
	public bool IsNetCore
	{
		get
		{
			return _isNetCore;
		}
	}
	/// <summary>
	/// The plain negation of IsNetCore, so it is also true for a legacy project or one with no SDK,
	/// where _isNetCore stays false.
	/// </summary>
	public bool IsNetFramework
	{
		get
		{
			return !IsNetCore;
		}
	}
	public string ProjectName
	{
		get
		{
			return _projectName;
		}
		set
		{
			_projectName = value;
		}
	}
	/// <summary>
	/// Returns the parser to its unconfigured state before another project is read; the reference
	/// set is not touched, so a caller wanting a fresh set also calls ClearReferences.
	/// </summary>
	public void Reset()
	{
		_g4132._g4133._g124();
		_handled = false;
		_isSdkProject = false;
		_isNetCore = false;
		_sdkName = "";
		_isWpf = false;
		_isWinForms = false;
		_isUwp = false;

		_projectName = "";
	}
	public void ClearReferences()
	{
		_references.Clear();
	}
	/// <summary>
	/// Names are compared by the set's default string comparer, so references differing only in
	/// letter case are kept as separate entries.
	/// </summary>
	public void AddReference(string reference)
	{
		if (!_references.Contains(reference))
		{
			_references.Add(reference);
		}
	}
	/// <summary>
	/// Appends the existing directories listed in the first &lt;ReferencePath&gt; element of
	/// filePath to referencePaths, in listed order and without duplicates. Every exception,
	/// including a missing file, is swallowed, so a failure part way leaves whatever folders were
	/// already appended. Example: content " C:\libs\ ; D:/x/ " gives "C:\libs" and "D:/x" if those
	/// directories exist.
	/// </summary>
	public void ReadReferencePaths(string filePath, System.Collections.Generic.List<string> referencePaths)
	{
		try
		{
			string fileText;
			ElvaLin_g1776.ElvaLin_g1786(filePath, out fileText);
			int startTagIndex = _g1010._g1019(fileText, "<ReferencePath>");
			if (startTagIndex > -1)
			{
				int endTagIndex = _g1010._g1019(fileText, "</ReferencePath>", startTagIndex);
				if (endTagIndex > -1)
				{
					// contentStart skips the tag itself; a start tag at 40 gives contentStart 55,
					// since "<ReferencePath>" is 15 characters.
					int contentStart = startTagIndex + "<ReferencePath>".Length;

					string content = fileText.Substring(contentStart, endTagIndex - contentStart).Trim();

					if (content.Length > 0)
					{
						foreach (string path in ElvaLin_g3376.ElvaLin_g3421(content, ';', false))
						{
							// Trailing separators of either kind are removed so a folder written
							// with and without a final slash is stored once, because Contains
							// compares the exact strings.
							string folder = path.Trim().TrimEnd('\\').TrimEnd('/');

							if (System.IO.Directory.Exists(folder) && !referencePaths.Contains(folder))
							{
								referencePaths.Add(folder);
							}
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
	/// Returns the quoted value of attributeName where that name begins at startIndex, or "" when
	/// no '=' is found in range, no quote follows it or the closing quote is missing. Example: in
	/// `&lt;Import Project="a.props"/&gt;` with startIndex 0, the name is 15 characters, '=' is
	/// found at 15 and "a.props" is returned.
	/// </summary>
	public string GetAttributeValue(string text, string attributeName, int startIndex)
	{
		// Find the '=' following the attribute name (allowing a space before it) and read the quoted value.

		int equalsIndex = text.IndexOf('=', startIndex + attributeName.Length, 2);

		// openQuoteIndex is the first quote after the '=', and the value runs to the next quote,
		// so a value can never contain a double quote.
		if (equalsIndex > -1 && ElvaLin_g3376._g3438(text, equalsIndex + 1) == '"')
		{
			int openQuoteIndex = text.IndexOf('"', equalsIndex + 1);

			int closeQuoteIndex = text.IndexOf('"', openQuoteIndex + 1);

			if (closeQuoteIndex > -1)
			{
				string value = text.Substring(openQuoteIndex + 1, closeQuoteIndex - openQuoteIndex - 1).Trim();

				// An Escape(...) wrapper is returned as the raw text between its first two
				// apostrophes, without percent-unescaping; if the second apostrophe is missing the
				// method falls through and returns "". Example: "$([MSBuild]::Escape('a%3bb'))"
				// gives "a%3bb".
				if (_g1010._g1014(value, "$([MSBuild]::Escape('"))
				{
					int firstApostrophe = value.IndexOf('\'');
					int secondApostrophe = value.IndexOf('\'', firstApostrophe + 1);
					if (secondApostrophe > -1)
					{
						return value.Substring(firstApostrophe + 1, secondApostrophe - firstApostrophe - 1);
					}
				}
				else
				{
					// Any other value, already trimmed above, is percent-unescaped.
					return UnescapeMSBuildValue(value);
				}
			}
		}

		return "";
	}
	/// <summary>
	/// Decodes a fixed set of MSBuild percent escapes by chained String.Replace, which is ordinal
	/// and case-sensitive, so only the spellings shown match ("%3b" but not "%3B"). "%25" is
	/// decoded after the others, so a '%' it produces is never read as the start of another escape:
	/// "%2524" becomes the literal text "%24", not "$".
	/// </summary>
	public string UnescapeMSBuildValue(string value)
	{
		return value.Replace("%27", "'").Replace("%28", "(").Replace("%29", ")").Replace("%3b", ";").Replace("%40", "@").Replace("%24", "$").Replace("%25", "%").Replace("%3F", "?").Replace("%2A", "*");
	}
	/// <summary>
	/// The reference set shared by AddReference, ClearReferences, both resolve methods and callers
	/// of References; the getter hands out this live set, not a copy.
	/// </summary>
	private readonly System.Collections.Generic.HashSet<string> _references = new System.Collections.Generic.HashSet<string>();
	protected string _projectName = "";
	/// <summary>
	/// SDK name found by DetectProjectType; while it is empty ResolveSdkReferences does nothing and
	/// _isNetCore stays false.
	/// </summary>
	protected string _sdkName = "";
	public System.Collections.Generic.HashSet<string> References
	{
		get
		{
			return _references;
		}
	}
	public bool Handled
	{
		get
		{
			return _handled;
		}
		set
		{
			_handled = value;
		}
	}
	/// <summary>
	/// Builds the destination path for one converted file: outputFolder, then relativeFolder if
	/// given, then the name ElvaLin_g3376._g3418 produces from fileName, App._g103 and App._g104.
	/// Only the relative folder is ever created, and only when createFolder is true. Example on
	/// Windows: outputFolder "C:\out" and relativeFolder "Views" give "C:\out\Views\" followed by
	/// the output name.
	/// </summary>
	public string GetOutputFilePath(string fileName, string outputFolder, string relativeFolder, bool createFolder)
	{
		// The output file name is derived from the source file name.
		string outputFileName = ElvaLin_g3376._g3418(fileName, App._g103, App._g104, true, false, false);

		// The renames apply only to WPF projects and only under App._g7 or App._g8; otherwise the
		// name is kept as produced above.
		if (_isWpf)
		{
			if (App._g7)
			{
				// WPF projects use App.xaml.cs
				if (ElvaLin_g3376._g3399(outputFileName, "Application.xaml.cs"))
				{
					outputFileName = "App.xaml.cs";
				}
			}
			else if (App._g8)
			{
				// WPF projects use Application.xaml.vb
				if (ElvaLin_g3376._g3399(outputFileName, "App.xaml.vb"))
				{
					outputFileName = "Application.xaml.vb";
				}
			}
		}

		// Null and empty relative folders are treated alike.
		if (relativeFolder == null || relativeFolder.Length == 0)
		{
			return outputFolder + System.IO.Path.DirectorySeparatorChar + outputFileName; // The file has no relative folder.
		}
		else // The file is in a relative folder.
		{
			string folder = outputFolder + System.IO.Path.DirectorySeparatorChar + relativeFolder;
			if (createFolder && !System.IO.Directory.Exists(folder)) // create the directory if necessary:
			{
				System.IO.Directory.CreateDirectory(folder);
			}
			return folder + System.IO.Path.DirectorySeparatorChar + outputFileName;
		}
	}
	/// <summary>
	/// Returns only the source files; the folder, design and other lists, the project text,
	/// expanded text and encoding are filled by ReadProject and then dropped. Because the design
	/// and other lists passed are non-null, CollectProjectFiles still gathers those files when
	/// App._g7 or App._g8 is set. For a legacy project sourceFiles comes back empty.
	/// </summary>
	public void GetSourceFiles(string projectFolder, string projectFilePath, out System.Collections.Generic.List<string> sourceFiles, out bool isLegacyFormat)
	{
		sourceFiles = new System.Collections.Generic.List<string>();

		System.Collections.Generic.List<string> sourceFolders = new System.Collections.Generic.List<string>();
		System.Collections.Generic.List<string> designFiles = new System.Collections.Generic.List<string>();
		System.Collections.Generic.List<string> designFolders = new System.Collections.Generic.List<string>();
		System.Collections.Generic.List<string> otherFiles = new System.Collections.Generic.List<string>();
		System.Collections.Generic.List<string> otherFolders = new System.Collections.Generic.List<string>();

		string projectText;
		string expandedText;
		System.Text.Encoding encoding;

		ReadProject(projectFolder, projectFilePath, out projectText, out expandedText, out encoding, sourceFiles, sourceFolders, designFiles, designFolders, otherFiles, otherFolders, out isLegacyFormat);
	}
	/// <summary>
	/// Reads the project file, returns its text and encoding, and builds expandedText by inlining
	/// each readable &lt;Import Project=...&gt; file in place of its element. Type detection and
	/// file collection then run on projectText, while expandedText is only handed back through its
	/// out parameter. A legacy project returns right after detection with all the lists untouched.
	/// projectText comes back with the Include whitespace normalization made by
	/// _g3543.ElvaLin_g3591 during collection.
	/// </summary>
	public void ReadProject(string projectFolder, string projectFilePath, out string projectText, out string expandedText, out System.Text.Encoding encoding, System.Collections.Generic.List<string> sourceFiles, System.Collections.Generic.List<string> sourceFolders, System.Collections.Generic.List<string> designFiles, System.Collections.Generic.List<string> designFolders, System.Collections.Generic.List<string> otherFiles, System.Collections.Generic.List<string> otherFolders, out bool isLegacyFormat)
	{
		ElvaLin_g1776.ElvaLin_g1786(projectFilePath, out projectText, out encoding);
		expandedText = projectText;

		// Inline the contents of imported project files:
		int importIndex = -1;
		// Searching from importIndex + 1 after an inlining rescans the inserted text, so imports
		// inside an imported file are inlined too; an Import that is skipped or whose file is
		// missing stays, and the search moves past it.
		while ((importIndex = _g1010._g1018(expandedText, "<Import Project=", importIndex + 1)) > - 1)
		{
			// Once App._g69 is set, inlining stops at once and the remaining Import elements stay
			// as they are.
			if (App._g69)
			{
				break;
			}

			string importPath = GetAttributeValue(expandedText, "<Import Project", importIndex);

			if (!_g1010._g1012(importPath, '$')) // skip paths containing MSBuild properties
			{
				int endIndex;
				// lineEndIndex is -1 when no newline follows; the self-closing test then fails and
				// the closing-tag search below decides.
				int lineEndIndex = expandedText.IndexOf('\n', importIndex);

				int selfClosingIndex = expandedText.IndexOf("/>", importIndex);

				if (selfClosingIndex > -1 && selfClosingIndex < lineEndIndex) // handles cases where 'Import' element goes to the next line, which is possible according to XML spec
				{
					endIndex = selfClosingIndex;
				}
				else
				{
					endIndex = _g1010._g1018(expandedText, "</Import>", importIndex);
				}

				if (endIndex > -1)
				{
					// The import path is resolved against projectFolder by ElvaLin_g1776._g1797,
					// not against the folder of a file it was imported from.
					string importFilePath = ElvaLin_g1776._g1797(projectFolder, importPath);

					if (System.IO.File.Exists(importFilePath))
					{
						string importedText;

						ElvaLin_g1776.ElvaLin_g1786(importFilePath, out importedText);

						// The replaced span runs from the start of "<Import" to two characters
						// past endIndex; an element at 100 whose "/>" is at 130 is replaced over
						// 32 characters, 100 through 131.
						int replaceEndIndex = endIndex + "/>".Length;

						expandedText = ElvaLin_g3376._g3417(expandedText, importIndex, replaceEndIndex - importIndex, importedText);
					}
				}
			}
		}
		// Must run before CollectProjectFiles, which reads _isSdkProject to decide whether to add
		// the default wildcard item.
		DetectProjectType(projectText, out isLegacyFormat);

		if (isLegacyFormat)
		{
			return;
		}

		CollectProjectFiles(ref projectText, projectFolder, sourceFiles, sourceFolders, designFiles, designFolders, otherFiles, otherFolders);
	}
	/// <summary>
	/// Walks the project text and puts each existing file named by an Include attribute into one of
	/// three pairs of parallel lists: source files by extension, design files (.xaml, .resx and
	/// shared-project files) or other files. Each Add to a file list is paired with an Add to its
	/// folder list, so sourceFolders[i] is the folder of sourceFiles[i], and likewise for the other
	/// pairs. Shared .projitems files are read, their Include values rewritten relative to this
	/// project and processed by a recursive call with the same lists. Passing null for designFiles
	/// or otherFiles skips those groups.
	/// </summary>
	private void CollectProjectFiles(ref string projectText, string projectFolder, System.Collections.Generic.List<string> sourceFiles, System.Collections.Generic.List<string> sourceFolders, System.Collections.Generic.List<string> designFiles, System.Collections.Generic.List<string> designFolders, System.Collections.Generic.List<string> otherFiles, System.Collections.Generic.List<string> otherFolders)
	{
		_g3543.ElvaLin_g3591(ref projectText, "Include"); // fix whitespace of the form '=" ' to '="' or '= "' to '="'

		// The prepended wildcard item makes the include loop below enumerate every file under
		// projectFolder, giving the SDK default of including everything; the finally block removes
		// the same text again.
		if (_isSdkProject) // SDK-style projects include all files by default.
		{
			projectText = "<Compile Include=\"**\\*.*\" />\r\n" + projectText;
		}

		try
		{
			int projItemsIndex = -1;
			// Each match is the end of a quoted path ending in ".projitems", and the quotes on
			// either side bound the path. Example: Project="..\Shared\Lib.projitems" gives
			// relativeFolder "..\Shared", file name "Lib.projitems" and, after GetFullPath, an
			// absolute path in a Shared folder beside the project folder.
			while ((projItemsIndex = _g1010._g1019(projectText, ".projitems\"", projItemsIndex + 1)) > -1)
			{
				int closeQuoteIndex = projectText.IndexOf('"', projItemsIndex); // search ahead to complete the reference

				int openQuoteIndex = projectText.LastIndexOf('"', projItemsIndex);
				// Without a quote before the match the path cannot be bounded, so the scan for
				// further .projitems references stops.
				if (openQuoteIndex == -1)
				{
					break;
				}

				string projItemsPath = projectText.Substring(openQuoteIndex + 1, closeQuoteIndex - openQuoteIndex - 1);

				// There are three cases to handle:
				// 1) A path with backslashes;
				// 2) A path with forward slashes; and
				// 3) No directory path.
				// Keep in mind that a given '.projitems' reference might use backslashes, forward slashes, or no directory path.

				int separatorIndex = projItemsPath.LastIndexOf('\\');

				if (separatorIndex == -1) // Cases 2 and 3.
				{
					separatorIndex = projItemsPath.LastIndexOf('/');
				}

				string relativeFolder;
				string projItemsFileName;
				string projItemsFolder;

				if (separatorIndex > -1) // Directory path specified (cases 1 and 2).
				{
					relativeFolder = projItemsPath.Substring(0, separatorIndex);

					projItemsFileName = projItemsPath.Substring(separatorIndex + 1);

					projItemsFolder = projectFolder + System.IO.Path.DirectorySeparatorChar + relativeFolder;
				}
				else // No directory path specified (case 3).
				{
					relativeFolder = "";
					projItemsFileName = projItemsPath;
					projItemsFolder = projectFolder;
				}

				// When _g1010._g1013 matches the separator against projItemsFolder the file name
				// is appended directly; otherwise a separator is inserted between them.
				if (_g1010._g1013(projItemsFolder, System.IO.Path.DirectorySeparatorChar))
				{
					projItemsPath = projItemsFolder + projItemsFileName;
				}
				else
				{
					projItemsPath = projItemsFolder + System.IO.Path.DirectorySeparatorChar + projItemsFileName;
				}
				projItemsPath = System.IO.Path.GetFullPath(projItemsPath); // convert forward slashes to backslashes here

				if (System.IO.File.Exists(projItemsPath))
				{
					string projItemsText;

					ElvaLin_g1776.ElvaLin_g1786(projItemsPath, out projItemsText);

					// fix any whitespace discrepancies in .projitems file:
					_g3543.ElvaLin_g3591(ref projItemsText, "Include");

					// includeFolder holds the .projitems location relative to the project, such as
					// "..\Shared\", so the recursive call, which resolves paths against
					// projectFolder, finds the shared files.
					string includeFolder;
					if (relativeFolder.Length > 0)
					{
						includeFolder = relativeFolder + System.IO.Path.DirectorySeparatorChar;
					}
					else
					{
						includeFolder = "";
					}
					int includeIndex = -1;
					// Each Include value is rewritten in place: a leading
					// $(MSBuildThisFileDirectory) is replaced by includeFolder, and any other
					// value not starting with ".." or "$" gets includeFolder prepended. Example:
					// "$(MSBuildThisFileDirectory)Foo.cs" becomes "..\Shared\Foo.cs". The edits
					// lie after includeIndex, so the next search from includeIndex + 1 moves past
					// this attribute.
					while ((includeIndex = _g1010._g1019(projItemsText, "Include=\"", includeIndex + 1)) > -1)
					{
						int valueStart = includeIndex + "Include=\"".Length;
						string valueText = projItemsText.Substring(valueStart);

						if (_g1010._g1014(valueText, "$(MSBuildThisFileDirectory)"))
						{
							projItemsText = projItemsText.Remove(valueStart, "$(MSBuildThisFileDirectory)".Length);
							projItemsText = projItemsText.Insert(valueStart, includeFolder);
						}
						else if (!_g1010._g1014(valueText, "..") && !_g1010._g1014(valueText, "$"))
						{
							projItemsText = projItemsText.Insert(valueStart, includeFolder);
						}
					}

					// The rewritten text goes through the same collection, so nested .projitems
					// references are followed too and their files land in the same lists.
					CollectProjectFiles(ref projItemsText, projectFolder, sourceFiles, sourceFolders, designFiles, designFolders, otherFiles, otherFolders);

					// Only under App._g7 or App._g8 are the shared project's own files, the
					// .projitems and any .shproj or .sln with the same base name, recorded as
					// design files under the folder of the .projitems.
					if (App._g7 || App._g8)
					{
						if (designFiles != null)
						{
							string sharedFolder;

							if (projItemsPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
							{
								sharedFolder = System.IO.Path.GetDirectoryName(projItemsPath);
								sharedFolder = ElvaLin_g1776._g1795(projectFolder, sharedFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar); // also removes a trailing folder delimiter
							}
							else
							{
								sharedFolder = "";
							}

							designFiles.Add(projItemsPath);
							designFolders.Add(sharedFolder);

							// The base name is the full path minus the ten characters of
							// ".projitems"; "C:\s\Lib.projitems" gives "C:\s\Lib.shproj".
							string shprojPath = projItemsPath.Substring(0, projItemsPath.Length - ".projitems".Length) + ".shproj";

							if (System.IO.File.Exists(shprojPath))
							{
								designFiles.Add(shprojPath);
								designFolders.Add(sharedFolder);
							}

							string slnPath = projItemsPath.Substring(0, projItemsPath.Length - ".projitems".Length) + ".sln";

							if (System.IO.File.Exists(slnPath))
							{
								designFiles.Add(slnPath);
								designFolders.Add(sharedFolder);
							}
						}
					}
				}
			}

			// Only the first <AssemblyOriginatorKeyFile> and the first <ApplicationIcon> are read,
			// each taken relative to projectFolder and recorded only if that file exists.
			if (App._g7 || App._g8)
			{
				if (otherFiles != null)
				{
					int keyFileStartIndex = _g1010._g1019(projectText, "<AssemblyOriginatorKeyFile>");

					if (keyFileStartIndex > -1)
					{
						int keyFileEndIndex = _g1010._g1019(projectText, "</AssemblyOriginatorKeyFile>", keyFileStartIndex);

						if (keyFileEndIndex > -1)
						{
							int keyFileContentStart = keyFileStartIndex + "<AssemblyOriginatorKeyFile>".Length;

							string keyFile = projectText.Substring(keyFileContentStart, keyFileEndIndex - keyFileContentStart).Trim();

							string keyFilePath = projectFolder + System.IO.Path.DirectorySeparatorChar + keyFile;

							if (System.IO.File.Exists(keyFilePath) && keyFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
							{
								string keyFileFolder = System.IO.Path.GetDirectoryName(keyFilePath);

								keyFileFolder = ElvaLin_g1776._g1795(projectFolder, keyFileFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar); // also removes a trailing folder delimiter

								otherFiles.Add(keyFilePath);
								otherFolders.Add(keyFileFolder);
							}
						}
					}

					int iconStartIndex = _g1010._g1019(projectText, "<ApplicationIcon>");

					if (iconStartIndex > -1)
					{
						int iconEndIndex = _g1010._g1019(projectText, "</ApplicationIcon>", iconStartIndex);

						if (iconEndIndex > -1)
						{
							int iconContentStart = iconStartIndex + "<ApplicationIcon>".Length;

							string iconFile = projectText.Substring(iconContentStart, iconEndIndex - iconContentStart).Trim();

							string iconPath = projectFolder + System.IO.Path.DirectorySeparatorChar + iconFile;

							if (System.IO.File.Exists(iconPath) && iconPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
							{
								string iconFolder = System.IO.Path.GetDirectoryName(iconPath);

								iconFolder = ElvaLin_g1776._g1795(projectFolder, iconFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar); // also removes a trailing folder delimiter

								otherFiles.Add(iconPath);
								otherFolders.Add(iconFolder);
							}
						}
					}
				}
			}

			int attributeIndex = -1;
			// The whitespace around '=' was normalized at the start, so this one pattern finds
			// every Include attribute.
			while ((attributeIndex = _g1010._g1018(projectText, "Include=", attributeIndex + 1)) > -1)
			{
				// Attributes whose element, as reported by _g2950.ElvaLin_g2956 just before the
				// attribute, is a reference, folder, import or other non-file item are skipped,
				// since their Include values are not project files.
				string elementName = _g2950.ElvaLin_g2956(projectText, attributeIndex - 1);

				if (elementName == "Reference" || elementName == "PackageReference" || elementName == "Folder" || elementName == "WebReferenceUrl" || elementName == "Import" || elementName == "AppDesigner" || elementName == "BinFile" || elementName == "ProjectReference" || elementName == "BootstrapperPackage")
				{
					continue;
				}

				// One Include can list several items separated by ';', with "&amp;" decoded first.
				// The split is not escape-aware, so an escaped ';' decoded above would also be
				// split.
				foreach (string item in GetAttributeValue(projectText, "Include", attributeIndex).Replace("&amp;", "&").Split(';'))
				{
					string includePath = item.Trim();

					// Only the prefix is removed, so the rest of the path is then read relative to
					// projectFolder.
					if (_g1010._g1014(includePath, "$(MSBuildThisFileDirectory)"))
					{
						includePath = includePath.Substring("$(MSBuildThisFileDirectory)".Length);
					}

					string itemFolder;
					string itemFileName;

					// Backslash is tried first and forward slash only when there is no backslash,
					// so a path mixing both is split at its last backslash. Example:
					// "Views\Main.xaml" gives folder projectFolder\Views and file name
					// "Main.xaml".
					int itemSeparatorIndex = includePath.LastIndexOf('\\');

					if (itemSeparatorIndex == -1)
					{
						itemSeparatorIndex = includePath.LastIndexOf('/');
					}

					System.Collections.Generic.List<string> files;

					if (itemSeparatorIndex > -1)
					{
						string itemRelativeFolder = includePath.Substring(0, itemSeparatorIndex);
						itemFileName = includePath.Substring(itemSeparatorIndex + 1);
						itemFolder = projectFolder + System.IO.Path.DirectorySeparatorChar + itemRelativeFolder;
					}
					else
					{
						itemFileName = includePath;
						itemFolder = projectFolder;
					}

					// A bare "*" is widened to "*.*" for the directory searches below.
					if (itemFileName == "*")
					{
						itemFileName = "*.*";
					}

					files = new System.Collections.Generic.List<string>();

					// For the SDK item "**\*.*" the folder is projectFolder\**; the last three
					// characters are cut off, so the recursive search starts at projectFolder with
					// pattern "*.*".
					if (_g1010.ElvaLin_g1016(itemFolder, "\\**"))
					{
						ElvaLin_g1776.ElvaLin_g1791(itemFolder.Substring(0, itemFolder.Length - "\\**".Length), itemFileName, files); // enumerate all subdirectories and the current directory

						// filter out build output and project files
						for (int index = 0; index < files.Count; index++)
						{
							// After RemoveAt the index is stepped back so the element that moved
							// into this slot is checked as well.
							if (IsExcludedFile(files[index]))
							{
								files.RemoveAt(index);
								index--;
							}
						}
					}
					else if (itemFileName.IndexOf('*') > -1) // wildcard filter
					{
						// GetFiles with a pattern searches only this folder, not its subfolders,
						// and a missing folder gives no matches instead of an exception.
						string[] matches = System.IO.Directory.Exists(itemFolder) ? System.IO.Directory.GetFiles(itemFolder, itemFileName) : new string[0];

						files.AddRange(matches);

						for (int index = 0; index < files.Count; index++)
						{
							if (IsExcludedFile(files[index]))
							{
								files.RemoveAt(index);
								index--;
							}
						}
					}
					else // no asterisk present
					{
						// A plain name is added without checking that it exists; that test comes
						// later, per file.
						string singlePath;

						if (_g1010._g1013(itemFolder, System.IO.Path.DirectorySeparatorChar))
						{
							singlePath = itemFolder + itemFileName;
						}
						else
						{
							singlePath = itemFolder + System.IO.Path.DirectorySeparatorChar + itemFileName;
						}
						files.Add(singlePath);
					}


					for (int index = 0; index < files.Count; index++)
					{
						try
						{
							string filePath = files[index];
							// Every path is normalized before the Contains checks, so the same
							// file reached through different relative spellings is recorded once.
							filePath = System.IO.Path.GetFullPath(filePath); // remove "..\\" and unnecessary "./" components from path and convert forward slashes to backslashes


							// fileFolder is the result of ElvaLin_g1776._g1795 for projectFolder
							// and the file's directory, with no trailing separator, or "" when the
							// path has no separator.
							string fileFolder;
							if (filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) > -1)
							{
								string directory = System.IO.Path.GetDirectoryName(filePath);
								fileFolder = ElvaLin_g1776._g1795(projectFolder, directory).TrimEnd(System.IO.Path.DirectorySeparatorChar); // also removes a trailing folder delimiter
							}
							else
							{
								fileFolder = "";
							}


							// The properties folder name is swapped between "My Project" and
							// "Properties", both as a whole folder and as a leading segment; under
							// App._g7, "My Project\Resources" becomes "Properties\Resources".
							if (App._g7)
							{
								if (fileFolder == "My Project")
								{
									fileFolder = "Properties";
								}
								else if (_g1010._g1014(fileFolder, "My Project" + System.IO.Path.DirectorySeparatorChar))
								{
									fileFolder = fileFolder.Replace("My Project" + System.IO.Path.DirectorySeparatorChar, "Properties" + System.IO.Path.DirectorySeparatorChar);
								}
							}
							else if (App._g8)
							{
								if (fileFolder == "Properties")
								{
									fileFolder = "My Project";
								}
								else if (_g1010._g1014(fileFolder, "Properties" + System.IO.Path.DirectorySeparatorChar))
								{
									fileFolder = fileFolder.Replace("Properties" + System.IO.Path.DirectorySeparatorChar, "My Project" + System.IO.Path.DirectorySeparatorChar);
								}
							}


							// Only existing files are classified; when neither App._g7 nor App._g8
							// is set, only source files are kept and every other file is dropped.
							if (System.IO.File.Exists(filePath))
							{
								string fileName = System.IO.Path.GetFileName(filePath);

								// A file counts as source when _g1010._g1017 matches its name
								// against App._g103; duplicates are skipped by a linear Contains
								// on the list.
								if (_g1010._g1017(fileName, App._g103))
								{
									if (!sourceFiles.Contains(filePath))
									{
										sourceFiles.Add(filePath);
										sourceFolders.Add(fileFolder);
									}
								}
								else if (App._g7 || App._g8)
								{
									if (designFiles != null && _g1010._g1017(fileName, ".xaml"))
									{
										if (!designFiles.Contains(filePath))
										{
											designFiles.Add(filePath);
											designFolders.Add(fileFolder);
										}
									}
									else if (designFiles != null && _g1010._g1017(fileName, ".resx"))
									{
										if (!designFiles.Contains(filePath))
										{
											designFiles.Add(filePath);
											designFolders.Add(fileFolder);
										}
									}
									else if (otherFiles != null && !otherFiles.Contains(filePath))
									{
										if (designFiles == null || !designFiles.Contains(filePath)) // not already added above
										{
											otherFiles.Add(filePath);
											otherFolders.Add(fileFolder);
										}
									}
								}
							} // end if file exists
						} // end try adding file
						catch
						{
							// ignore invalid paths
						}
					} // end for each referenced file path
				}
			}
		} // end try
		finally
		{
			// Runs even when collection throws, so the wildcard item added at the start never
			// reaches the caller through the ref parameter.
			if (_isSdkProject) // SDK-style project.
			{
				int markerIndex = _g1010._g1019(projectText, "<Compile Include=\"**\\*.*\" />\r\n");

				if (markerIndex > -1)
				{
					projectText = projectText.Remove(markerIndex, "<Compile Include=\"**\\*.*\" />\r\n".Length);
				}
			}
		}
	}
	/// <summary>
	/// Drops build and IDE state paths, and project or settings files, from wildcard results. The
	/// folder tests look for backslash-delimited "\obj\" and "\.vs\" segments, so they depend on
	/// backslash separators; bin folders are not excluded here.
	/// </summary>
	private bool IsExcludedFile(string filePath)
	{
		if (_g1010._g1018(filePath, "\\obj\\") > -1 || _g1010._g1018(filePath, "\\.vs\\") > -1)
		{
			return true;
		}
		else if (_g1010._g1017(filePath, ".sln") || _g1010._g1017(filePath, ".csproj") || _g1010._g1017(filePath, ".vbproj") || _g1010._g1017(filePath, ".webinfo") || _g1010._g1017(filePath, ".config") || _g1010._g1017(filePath, ".projitems") || _g1010._g1017(filePath, ".shproj") || _g1010._g1017(filePath, ".suo") || _g1010._g1017(filePath, ".user"))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Sets isLegacyFormat and, for other projects, the SDK name and the .NET Core, WPF, Windows
	/// Forms and UWP flags, all from plain text searches. A legacy project returns at once without
	/// touching any field, so values left from a previous project remain unless Reset ran. The
	/// three UI flags end up mutually exclusive: Windows Forms is tested only when WPF is false,
	/// and UWP only when both are false.
	/// </summary>
	private void DetectProjectType(string projectText, out bool isLegacyFormat)
	{
		if (_g1010._g1018(projectText, "<VisualStudioProject") > -1)
		{
			isLegacyFormat = true;
			return;
		}
		else
		{
			isLegacyFormat = false;
		}


		// Handle possible cases of a self-contained .NET Core or .NET Standard project:

		int projectSdkIndex = _g1010._g1018(projectText, "<Project Sdk");
		if (projectSdkIndex > -1)
		{
			_isSdkProject = true;

			// The SDK name is the content between the first set of quotations (spaces around the '=' sign are handled).
			_sdkName = GetAttributeValue(projectText, "<Project Sdk", projectSdkIndex);

			// The part from a '/' on is dropped from the Project Sdk value, so "My.Sdk/1.2.3"
			// becomes "My.Sdk"; an <Sdk Name> value is kept whole.
			int slashIndex = _sdkName.IndexOf('/');

			if (slashIndex > -1)
			{
				_sdkName = _sdkName.Substring(0, slashIndex);
			}
		}
		else
		{
			int sdkNameIndex = _g1010._g1018(projectText, "<Sdk Name");
			if (sdkNameIndex > -1)
			{
				_isSdkProject = true;

				_sdkName = GetAttributeValue(projectText, "<Sdk Name", sdkNameIndex);
			}
		}

		// Both tests require an SDK name, so a project without one is never flagged .NET Core even
		// if "netcoreapp" appears in its text.
		_isNetCore = _sdkName.Length > 0 && _g1010._g1018(projectText, "netcoreapp") > -1;

		// .NET 5 and later use 'net' instead of 'netcoreapp'
		if (!_isNetCore && _sdkName.Length > 0)
		{
			// The first "<TargetFramework" match also matches "<TargetFrameworks", and the value
			// is everything between the next '>' and the following '<'. Example:
			// "netstandard2.0;net8.0" fails at index 0 because 's' follows "net", then succeeds at
			// 15, after the ';', because '8' is followed by '.'.
			int targetFrameworkIndex = _g1010._g1018(projectText, "<TargetFramework");

			if (targetFrameworkIndex > -1)
			{
				int valueStartIndex = projectText.IndexOf('>', targetFrameworkIndex);

				if (valueStartIndex > -1)
				{
					int valueEndIndex = projectText.IndexOf('<', valueStartIndex + 1);

					if (valueEndIndex > -1)
					{
						string targetFramework = projectText.Substring(valueStartIndex + 1, valueEndIndex - valueStartIndex - 1);

						for (int netIndex = _g1010._g1018(targetFramework, "net"); netIndex > -1 && !_isNetCore; netIndex = _g1010._g1018(targetFramework, "net", netIndex + 1))
						// Each "net" in the value is checked until one qualifies; it must start the
						// value or follow a ';'. "net6.0" and "net10.0" qualify because a '.'
						// follows one or two digits. "net48" does not, since no '.' follows within
						// two digits.
						if (netIndex == 0 || (netIndex > 0 && targetFramework[netIndex - 1] == ';'))
						{
							if (netIndex + "net".Length < targetFramework.Length && char.IsDigit(targetFramework[netIndex + "net".Length]))
							{
								if (netIndex + "net".Length + 1 < targetFramework.Length)
								{
									// Version 5.0 or later.
									char versionChar = targetFramework[netIndex + "net".Length + 1];

									if (versionChar == '.')
									{
										_isNetCore = true;
									}
									else if (char.IsDigit(versionChar) && netIndex + "net".Length + 2 < targetFramework.Length && targetFramework[netIndex + "net".Length + 2] == '.')
									{
										_isNetCore = true;
									}
								}
							}
						}
					}
				}
			}
		}

		// Any of these assembly names or the GUID anywhere in the text, even inside a comment or a
		// longer name, sets the WPF flag; the UseWPF property counts only for SDK or .NET Core
		// projects.
		_isWpf = _g1010._g1018(projectText, "WindowsBase") > -1 || _g1010._g1018(projectText, "PresentationCore") > -1 || _g1010._g1018(projectText, "PresentationFramework") > -1 || _g1010._g1018(projectText, "60dc8134-eba5-43b8-bcc9-bb4bc16c2548") > -1 || ((_isSdkProject || _isNetCore) && _g1010._g1018(projectText, "<UseWPF>true") > -1);

		if (!_isWpf)
		{
			_isWinForms = _g1010._g1018(projectText, "System.Windows.Forms") > -1 || _g1010._g1018(projectText, "<MyType>WindowsForms</MyType>") > -1 || ((_isSdkProject || _isNetCore) && _g1010._g1018(projectText, "<UseWinForms>true") > -1) || ((_isSdkProject || _isNetCore) && _g1010._g1018(projectText, "<UseWindowsForms>true") > -1);
		}
		else
		{
			_isWinForms = false;
		}

		_isUwp = false;

		if (!_isWpf && !_isWinForms)
		{
			// For SDK projects UWP is a target framework value beginning with "uap"; for the
			// others it is the platform identifier element or the project type id below.
			if (_isSdkProject)
			{
				if (_g1010._g1018(projectText, "<TargetFramework>uap") > -1 || _g1010._g1018(projectText, "<TargetFrameworks>uap") > -1)
				{
					_isUwp = true;

					return;
				}
			}
			else
			{
				if (_g1010._g1018(projectText, "<TargetPlatformIdentifier>UAP</TargetPlatformIdentifier>") > -1)
				{
					_isUwp = true;

					return;
				}
				else if (_g1010._g1018(projectText, "A5A43C5B-DE2A-4C0C-9213-0A381AF9435A") > -1) // look for the well-known UWP project type id
				{
					_isUwp = true;
				}
			}
		}
	}
	/// <summary>
	/// Fills the reference set from the per-SDK assembly lists, or from built-in defaults with a
	/// warning, when the project itself collected no references. Nothing happens while _sdkName is
	/// empty, so ReadProject must first have run on an SDK project. warning stays "" unless the
	/// defaults were used, and dialogName is only placed into that text.
	/// </summary>
	public void ResolveSdkReferences(string dialogName, out string warning)
	{
		warning = "";

		if (_sdkName.Length > 0)
		{
			if (_isNetCore) // .NET Core or .NET Standard
			{
				// DotNetReflection._g659 is always added first, so a count of exactly 1 afterwards
				// means no other reference had been collected, which is taken as the project
				// having no References section.
				if (!_references.Contains(DotNetReflection._g659))
				{
					_references.Add(DotNetReflection._g659);
				}

				if (_references.Count == 1) // No References section specified.
				{
					System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> sdkAssemblies = TorbeLio.ElvaLin_g3741;

					int assemblyCount = 0;

					if (sdkAssemblies.Count > 0)
					{
						// The first key that ElvaLin_g3376._g3399 matches against _sdkName
						// supplies the assemblies, and the break stops there. Names are file names
						// without their last four characters: "C:\lib\Foo.Bar.dll" gives
						// "Foo.Bar".
						foreach (string sdk in sdkAssemblies.Keys)
						{
							if (ElvaLin_g3376._g3399(sdk, _sdkName))
							{
								foreach (string assemblyPath in sdkAssemblies[sdk])
								{
									if (System.IO.File.Exists(assemblyPath))
									{
										string fileName = (new System.IO.FileInfo(assemblyPath)).Name;

										string assemblyName = fileName.Substring(0, fileName.Length - ".dll".Length);

										if (!_references.Contains(assemblyName))
										{
											_references.Add(assemblyName);
										}

										// Every existing file is counted, even one already
										// referenced, so the warning appears only when no key
										// matched or the matching list had no existing files.
										assemblyCount++;
									}
								}

								break;
							}
						}
					}

					if (assemblyCount == 0)
					{
						warning = "No shared assemblies have yet been specified for the .NET Core project sdk '" + _sdkName + "', so the converter has resolved some default assemblies instead." + "\r\n\r\n" + "Go to the '" + dialogName + "' dialog to specify SDKs and associate shared assemblies with the SDKs. This is necessary since SDK project formats do not specify shared assemblies directly.";

						// Defaults are added only when DotNetReflection._g668 is non-empty;
						// Windows Forms and WPF assemblies among them are skipped unless the
						// matching flag is set.
						if (DotNetReflection._g668.Length > 0)
						{
							foreach (string defaultAssembly in DotNetReflection.ElvaLin_g661)
							{
								if (defaultAssembly == DotNetReflection._g659)
								{
									continue;
								}

								// avoid adding desktop Windows Forms assemblies if not needed
								if (!_isWinForms)
								{
									if (defaultAssembly == "System.Windows.Forms")
									{
										continue;
									}
								}

								// avoid adding desktop WPF assemblies if not needed
								if (!_isWpf && (defaultAssembly == "PresentationCore" || defaultAssembly == "PresentationFramework" || defaultAssembly == "System.Windows.Presentation" || defaultAssembly == "WindowsBase"))
								{
									continue;
								}

								if (!_references.Contains(defaultAssembly))
								{
									_references.Add(defaultAssembly);
								}
							}
						}
					}
				}
			}
			else // .NET Framework
			{
				// Mirrors the Core branch with two forced entries, DotNetReflection._g658 and
				// "System", so the no-references test is a count of 2 when those two names differ.
				if (!_references.Contains(DotNetReflection._g658))
				{
					_references.Add(DotNetReflection._g658);
				}

				if (!_references.Contains("System"))
				{
					_references.Add("System");
				}

				if (_references.Count == 2) // No References section specified.
				{
					System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> sdkAssemblies = TorbeLio._g3738;

					int assemblyCount = 0;

					if (sdkAssemblies.Count > 0)
					{
						foreach (string sdk in sdkAssemblies.Keys)
						{
							if (ElvaLin_g3376._g3399(sdk, _sdkName))
							{
								// This list holds assembly names rather than paths, so each is
								// added without a file check and counted.
								foreach (string assemblyName in sdkAssemblies[sdk])
								{
									if (!_references.Contains(assemblyName))
									{
										_references.Add(assemblyName);
									}

									assemblyCount++;
								}

								break;
							}
						}
					}

					// Unlike the Core branch, the defaults in DotNetReflection._g660 are applied
					// with no further condition.
					if (assemblyCount == 0)
					{
						warning = "No GAC assemblies have yet been specified for the .NET Framework project sdk '" + _sdkName + "', so the converter has resolved some default assemblies instead." + "\r\n\r\n" + "Go to the '" + dialogName + "' dialog to specify SDKs and associate GAC assemblies with the SDKs. This is necessary since SDK project formats do not specify GAC assemblies directly.";

						foreach (string defaultAssembly in DotNetReflection._g660)
						{
							if (defaultAssembly == DotNetReflection._g658 || defaultAssembly == "System")
							{
								continue;
							}

							// avoid adding desktop Windows Forms assemblies if not needed
							if (!_isWinForms)
							{
								if (defaultAssembly == "System.Windows.Forms")
								{
									continue;
								}
							}

							// avoid adding desktop WPF assemblies if not needed
							if (!_isWpf && (defaultAssembly == "PresentationCore" || defaultAssembly == "PresentationFramework" || defaultAssembly == "System.Windows.Presentation" || defaultAssembly == "WindowsBase"))
							{
								continue;
							}

							if (!_references.Contains(defaultAssembly))
							{
								_references.Add(defaultAssembly);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Adds references found in the project's own build output and, under App._g7 or App._g8, calls
	/// ElvaLin_g1776._g1790 with the project's packages folder and its counterpart above
	/// outputFolder. The packages folder comes from the first quoted relative pattern found in
	/// projectText, deepest first; the leading quote ties each pattern to the start of an attribute
	/// value, so "..\..\packages\" is not read as "..\packages\". Example: a path
	/// "..\packages\X\lib\X.dll" gives projectFolder\..\packages.
	/// </summary>
	public void ResolveBuildOutputReferences(string projectFolder, string outputFolder, string assemblyName, string projectText, ref string messages)
	{
		string packagesFolder;
		string outputPackagesFolder;

		if (projectText.Contains("\"..\\..\\..\\packages\\"))
		{
			packagesFolder = ElvaLin_g1776._g1797(projectFolder, "..\\..\\..\\packages");
			// Any trailing separator is trimmed from outputFolder so the same number of ".." steps
			// climbs the same depth above it as above projectFolder.
			outputPackagesFolder = ElvaLin_g1776._g1797(outputFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar), "..\\..\\..\\packages");
		}
		else if (projectText.Contains("\"..\\..\\packages\\"))
		{
			packagesFolder = ElvaLin_g1776._g1797(projectFolder, "..\\..\\packages");
			outputPackagesFolder = ElvaLin_g1776._g1797(outputFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar), "..\\..\\packages");
		}
		else if (projectText.Contains("\"..\\packages\\"))
		{
			packagesFolder = ElvaLin_g1776._g1797(projectFolder, "..\\packages");
			outputPackagesFolder = ElvaLin_g1776._g1797(outputFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar), "..\\packages");
		}
		else if (projectText.Contains("\"packages\\"))
		{
			packagesFolder = ElvaLin_g1776._g1797(projectFolder, "packages");
			outputPackagesFolder = ElvaLin_g1776._g1797(outputFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar), "packages");
		}
		else
		{
			packagesFolder = "";
			outputPackagesFolder = "";
		}

		if (App._g7 || App._g8)
		{
			if (packagesFolder.Length > 0 && System.IO.Directory.Exists(packagesFolder) && outputPackagesFolder.Length > 0)
			{
				ElvaLin_g1776._g1790(packagesFolder, outputPackagesFolder);
			}
		}

		// Resolve referenced assemblies from the project's build output.
		if (packagesFolder.Length > 0 || projectText.Contains("PackageReference Include") || _isSdkProject || _isNetCore)
		{
			string binFolder = projectFolder + System.IO.Path.DirectorySeparatorChar + "bin";

			if (System.IO.Directory.Exists(binFolder))
			{
				System.Collections.Generic.List<string> assemblyFiles = new System.Collections.Generic.List<string>();

				// Debug folders anywhere under bin are tried before Release ones, and the first
				// folder for which ElvaLin_g1776.ElvaLin_g1791 yields any .dll becomes the build
				// folder; since assemblyFiles stays empty until then, it holds only that folder's
				// results.
				string[] debugFolders = System.IO.Directory.GetDirectories(binFolder, "Debug", System.IO.SearchOption.AllDirectories);

				string buildFolder = "";

				if (debugFolders.Length > 0)
				{
					foreach (string debugFolder in debugFolders)
					{
						ElvaLin_g1776.ElvaLin_g1791(debugFolder, "*.dll", assemblyFiles);

						if (assemblyFiles.Count > 0)
						{
							buildFolder = debugFolder;
							break;
						}
					}
				}

				if (buildFolder.Length == 0)
				{
					string[] releaseFolders = System.IO.Directory.GetDirectories(binFolder, "Release", System.IO.SearchOption.AllDirectories);

					if (releaseFolders.Length > 0)
					{
						foreach (string releaseFolder in releaseFolders)
						{
							ElvaLin_g1776.ElvaLin_g1791(releaseFolder, "*.dll", assemblyFiles);

							if (assemblyFiles.Count > 0)
							{
								buildFolder = releaseFolder;
								break;
							}
						}
					}
				}

				if (buildFolder.Length > 0)
				{
					foreach (string assemblyFile in assemblyFiles)
					{
						string fileName = (new System.IO.FileInfo(assemblyFile)).Name;

						// The project's own assembly, names starting with a lower-case letter,
						// Microsoft.CSharp.dll and files for which DotNetReflection._g682 returns
						// true are skipped.
						if (fileName != (assemblyName + ".dll") && !char.IsLower(fileName[0]) && fileName != "Microsoft.CSharp.dll" && !DotNetReflection._g682(assemblyFile))
						{
							// Cutting the last four characters strips ".dll", so "Foo.Bar.dll"
							// gives "Foo.Bar"; the check by ElvaLin_g666 or _g662 may then rewrite
							// referenceName through ref before it is added.
							string referenceName = fileName.Substring(0, fileName.Length - ".dll".Length);

							if (_isNetCore) // .NET Core or .NET Standard.
							{
								if (DotNetReflection.ElvaLin_g666(ref referenceName))
								{
									_references.Add(referenceName);
								}
								else
								{
									bool loaded;
									// A name the check rejects goes, with its file path, to
									// _g4132._g4133._g122._g212 instead of the reference set, with
									// messages passed by reference.
									_g4132._g4133._g122._g212(assemblyFile, referenceName, null, out loaded, false, ref messages);
								}
							}
							else // .NET Framework
							{
								if (DotNetReflection._g662(ref referenceName))
								{
									_references.Add(referenceName);
								}
								else
								{
									bool loaded;
									_g4132._g4133._g122._g212(assemblyFile, referenceName, null, out loaded, false, ref messages);
								}
							}
						}
					}
				}
			}
		}
	}
}
