/*
 * Three cooperating pieces of a C#-to-C++ converter are defined here. AssociatedTypeMakerMacro
 * keeps a stack of Info records, one per type being generated; most of its properties read only
 * the top record and fall back to a default when the stack is empty. ProjectConverter runs a
 * whole-project conversion: it reads and writes the project file, copies files, finds the root
 * namespace, converts the code files and records statistics, resetting project state on each early
 * return and in a finally block. SnippetConverter pushes one piece of code through preprocessing,
 * four collection passes, code generation, finalization and cleanup. It does this on a
 * BackgroundWorker in GUI mode and inline in console mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
namespace CSharpToCPlusPlus;

/*----------------------------------------------------------------------
class AssociatedTypeMakerMacro
----------------------------------------------------------------------*/
internal class AssociatedTypeMakerMacro : GenerateTypeUsingMemberSetMacro
{
	/// <summary>
	/// Private so that the shared Instance field is the only object; all callers see the same
	/// stack.
	/// </summary>
	private AssociatedTypeMakerMacro()
	{
	}
	/// <summary>
	/// Hides the base Copy so callers get this derived type back, which requires base.Copy to
	/// produce an object of this runtime type.
	/// </summary>
	new public AssociatedTypeMakerMacro Copy
	{
		get
		{
			return (AssociatedTypeMakerMacro)base.Copy;
		}
	}
	/// <summary>
	/// Pushes a new Info unless the top entry already has the same type name. Only the top is
	/// compared, so with A below B, adding A again still pushes a second A. The two follow-up calls
	/// run after the push, so the new entry is already on top when they run.
	/// </summary>
	public void Add(string typeName, List<string> copyrightHeader, Dictionary<string, List<string>> sourceMemberNames, NamingHelper namingHelper, bool isClassTypeToRelateTo, bool useByProductionTypes, List<string> usingDirectiveStrings, bool useDefaultConstructor, string upcastDestinationType)
	{
		if (m_TypeAssociatedMacroStack.Count > 0 && m_TypeAssociatedMacroStack.Peek().TypeName == typeName)
		{
			return;
		}
		Info currentInfo = new Info(typeName, copyrightHeader, namingHelper, isClassTypeToRelateTo, useByProductionTypes, usingDirectiveStrings, useDefaultConstructor, upcastDestinationType);
		// Member names are loaded before the push, so the entry is complete by the time it becomes
		// visible through the properties.
		currentInfo.Initialize(sourceMemberNames);
		m_TypeAssociatedMacroStack.Push(currentInfo);
		InjectCodeBeingEvaluated();
		RemoveUnusedGeneratedMethods();
	}
	public bool DerivesFromStandardType
	{
		get
		{
			// Like the other per-entry properties, this reads only the top entry and casts it to
			// Info, matching what Add pushes.
			return m_TypeAssociatedMacroStack.Count > 0 && ((Info)m_TypeAssociatedMacroStack.Peek()).DerivesFromStandardType;
		}
	}
	public string UpcastDestinationType
	{
		get
		{
			if (m_TypeAssociatedMacroStack.Count > 0)
			{
				return ((Info)m_TypeAssociatedMacroStack.Peek()).UpcastDestinationType;
			}
			// Returns an empty string rather than null, so callers can test Length directly.
			return "";
		}
	}
	public bool IsAssociatedClassConstructorRemoved
	{
		get
		{
			return m_TypeAssociatedMacroStack.Count > 0 && ((Info)m_TypeAssociatedMacroStack.Peek()).IsConstructorRemoved;
		}
	}
	/// <summary>
	/// Marks only the top entry; with an empty stack it does nothing.
	/// </summary>
	public void FlagRemoveAssociatedClassConstructor()
	{
		if (m_TypeAssociatedMacroStack.Count > 0)
		{
			((Info)m_TypeAssociatedMacroStack.Peek()).RemoveAssociatedClassConstructor();
		}
	}
	/// <summary>
	/// Unlike most properties here, this scans every stacked entry, not just the top, and is true
	/// if any of them has an upcast destination.
	/// </summary>
	public bool HasAnyUpcastDestinationType
	{
		get
		{
			if (m_TypeAssociatedMacroStack == null || m_TypeAssociatedMacroStack.Count == 0)
			{
				return false;
			}
			foreach (MemberSetMacro.MemberSetMacroInfo stackedInfo in m_TypeAssociatedMacroStack.ToArray())
			{
				if (((Info)stackedInfo).UpcastDestinationType.Length > 0)
				{
					return true;
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Builds a qualified prefix from the whole stack, outermost first. For example, pushing Outer
	/// and then Inner, where Inner's upcast destination is "Base&lt;typename T&gt;", yields
	/// "Outer::Inner&lt;T&gt;::".
	/// </summary>
	public string TypeNameOfClassBeingRelatedTo
	{
		get
		{
			string typeName = "";

			if (m_TypeAssociatedMacroStack != null && m_TypeAssociatedMacroStack.Count > 0)
			{
				Info[] infos = new Info[m_TypeAssociatedMacroStack.Count];
				m_TypeAssociatedMacroStack.CopyTo(infos, 0);
				// Stack.CopyTo fills the array top-first, so walking from the last index down to
				// zero visits entries in the order they were pushed.
				for (int i = infos.Length - 1; i > -1; i--)
				{
					// Entries with an empty type name add nothing, not even a "::" separator.
					if (infos[i].TypeName.Length > 0)
					{
						typeName += infos[i].TypeName;
						if (infos[i].UpcastDestinationType.Length > 0)
						{
							// Template arguments are appended without any 'typename' prefix.
							int templateArgumentsStart = infos[i].UpcastDestinationType.IndexOf('<');
							if (templateArgumentsStart > -1)
							{
								int templateArgumentsEnd = StringHelper.FindMatchingClosingAngleBracket(infos[i].UpcastDestinationType, templateArgumentsStart);
								if (templateArgumentsEnd > -1)
								{
									// The substring runs from the '<' through its matching '>',
									// inclusive. For example, "Base<typename T, int N>" gives
									// "<typename T, int N>", which becomes "<T, int N>" after the
									// replacement.
									string templateArguments = infos[i].UpcastDestinationType.Substring(templateArgumentsStart, (1 + templateArgumentsEnd) - templateArgumentsStart);
									templateArguments = TextHelper.Replace(templateArguments, "typename ", "", true, true);
									typeName += templateArguments;
								}
							}
						}
						typeName += "::";
					}
				}
			}

			// When no entry contributed a name, the iterator class name is used as the prefix
			// instead.
			if (typeName.Length == 0)
			{
				return GenerateNestedClasses.IteratorClassName + "::";
			}
			return typeName;
		}
	}
	public bool IsAssociatedClassInitMethodRemoved
	{
		get
		{
			return m_TypeAssociatedMacroStack.Count > 0 && ((Info)m_TypeAssociatedMacroStack.Peek()).IsInitMethodRemoved;
		}
	}
	public void FlagRemoveAssociatedClassInitMethod()
	{
		if (m_TypeAssociatedMacroStack.Count > 0)
		{
			((Info)m_TypeAssociatedMacroStack.Peek()).FlagRemoveAssociatedClassInitMethod();
		}
	}
	public bool UseByProductionTypes
	{
		get
		{
			return m_TypeAssociatedMacroStack.Count > 0 && ((Info)m_TypeAssociatedMacroStack.Peek()).bUseByProductionTypes;
		}
	}
	/// <summary>
	/// Ignored entirely while the stack is empty. In lightweight mode the base types are still
	/// stored, but DerivesFromStandardType is not recomputed and keeps its earlier value.
	/// </summary>
	public override void SetBaseTypes(string baseTypeList, string baseClassName)
	{
		if (m_TypeAssociatedMacroStack.Count > 0)
		{
			base.SetBaseTypes(baseTypeList, baseClassName);
			if (!App.IsLightweightMode)
			{
				((Info)m_TypeAssociatedMacroStack.Peek()).UpdateStandardBaseType();
			}
		}
	}
	public string BaseTypeList
	{
		get
		{
			if (m_TypeAssociatedMacroStack.Count > 0)
			{
				return ((Info)m_TypeAssociatedMacroStack.Peek()).BaseTypeList;
			}
			return "";
		}
	}
	public string BaseClassName
	{
		get
		{
			if (m_TypeAssociatedMacroStack.Count > 0)
			{
				return ((Info)m_TypeAssociatedMacroStack.Peek()).BaseClassName;
			}
			return "";
		}
	}
	public bool UseDefaultConstructor
	{
		get
		{
			return m_TypeAssociatedMacroStack.Count > 0 && ((Info)m_TypeAssociatedMacroStack.Peek()).bUseDefaultConstructor;
		}
	}
	public List<string> UsingDirectiveStrings
	{
		get
		{
			if (m_TypeAssociatedMacroStack.Count > 0)
			{
				return ((Info)m_TypeAssociatedMacroStack.Peek()).UsingDirectiveStrings;
			}
			// A fresh empty list is returned on each call, so anything added to it is not kept.
			return new List<string>();
		}
	}
	public List<GeneratedMember> GeneratedMembers
	{
		get
		{
			if (m_TypeAssociatedMacroStack.Count > 0)
			{
				return ((Info)m_TypeAssociatedMacroStack.Peek()).GeneratedMembers;
			}
			// Unlike the other properties, this returns null when the stack is empty, so callers
			// must check for it.
			return null;
		}
	}

	/// <summary>
	/// The single shared instance, reached through this static field; the private constructor
	/// prevents others.
	/// </summary>
	public static AssociatedTypeMakerMacro Instance = new AssociatedTypeMakerMacro();
	/*------------------------------------------------------------------
	class Info
	------------------------------------------------------------------*/
	private class Info : GenerateTypeUsingMemberSetMacro.GenerateTypeUsingMemberSetMacroInfo
	{
		/// <summary>
		/// The flags and the upcast destination are fixed when the entry is created; only the
		/// removal flags, the standard-type flag and the lists change later.
		/// </summary>
		public readonly bool bIsClassTypeToRelateTo;
		public readonly bool bUseByProductionTypes;
		public readonly bool bUseDefaultConstructor;
		public readonly string UpcastDestinationType;

		public bool DerivesFromStandardType { get; private set; }
		public bool IsConstructorRemoved { get; private set; }
		public bool IsInitMethodRemoved { get; private set; }
		public List<GeneratedMember> GeneratedMembers { get; private set; } = new List<GeneratedMember>();
		public List<string> UsingDirectiveStrings { get; private set; } = new List<string>();

		public Info(string typeName, List<string> copyrightHeader, NamingHelper namingHelper, bool isClassTypeToRelateTo, bool useByProductionTypes, List<string> usingDirectiveStrings, bool useDefaultConstructor, string upcastDestinationType) : base(typeName, copyrightHeader, namingHelper, false)
		{
			bIsClassTypeToRelateTo = isClassTypeToRelateTo;
			bUseByProductionTypes = useByProductionTypes;
			// Stores the caller's list reference, so later changes the caller makes to that list
			// show up here; Copy gives the copy a separate list.
			UsingDirectiveStrings = usingDirectiveStrings;
			bUseDefaultConstructor = useDefaultConstructor;
			IsConstructorRemoved = false;
			UpcastDestinationType = upcastDestinationType;
		}
		public void UpdateStandardBaseType()
		{
			// An empty base class name leaves the flag at its previous value.
			if (BaseClassName.Length > 0)
			{
				// The name is normalized before the prefix test. For example, a base of
				// "std::vector<int>" sets the flag to true, while "MyBase" sets it to false.
				DerivesFromStandardType = StringSearch.StartsWith(TypeNameHelper.Normalize(BaseClassName), "std::");
			}
		}
		new public Info Copy
		{
			get
			{
				Info copy = (Info)base.Copy;
				// Gives the copy its own using-directive list, so editing one entry's list does
				// not change the other's.
				copy.UsingDirectiveStrings = CollectionHelper.Copy<string>(UsingDirectiveStrings, null);
				return copy;
			}
		}
		public void RemoveAssociatedClassConstructor()
		{
			IsConstructorRemoved = true;
		}
		public void FlagRemoveAssociatedClassInitMethod()
		{
			IsInitMethodRemoved = true;
		}
	}
}

/*----------------------------------------------------------------------
class ProjectConverter
----------------------------------------------------------------------*/
internal sealed class ProjectConverter : ProjectConverterBase
{
	/// <summary>
	/// Private so that the static Instance field is the only object.
	/// </summary>
	private ProjectConverter()
	{
	}
	/// <summary>
	/// Loads project references first when they are collected, then scans the project text for a
	/// &lt;RootNamespace&gt; value. The closing tag may sit on the same line or up to two lines
	/// later. Lines merged in are blanked so the loop does not scan them again. A later non-empty
	/// value overwrites an earlier one.
	/// </summary>
	private void ReadRootNamespace(string projectText, out bool rootNamespaceFound)
	{
		rootNamespaceFound = false;
		if (CollectsProjectReferences)
		{
			CodeAnalyzer.LoadProjectReferences(projectText);
		}
		string[] lines = TextHelper.SplitLines(projectText);
		for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
		{
			string line = lines[lineIndex].TrimEnd();
			try
			{
				// A line that begins with the closing tag is skipped, such as one left behind
				// after a multi-line element.
				if (TextHelper.MatchesAt(line, 0, "</RootNamespace>", true, true, false))
				{
					continue;
				}
				int startTagIndex = StringSearch.IndexOf(line, "<RootNamespace>", 0);
				if (startTagIndex > -1)
				{
					int endTagIndex = StringSearch.IndexOf(line, "</RootNamespace>", startTagIndex);
					if (endTagIndex == -1)
					{
						// The next line is checked first, then the line after it. For example,
						// "<RootNamespace>", "App", "</RootNamespace>" merge into one line, whose
						// value is "App".
						if (lineIndex + 1 < lines.Length && StringSearch.IndexOf(lines[lineIndex + 1], "</RootNamespace>") > -1)
						{
							line += lines[lineIndex + 1].Trim();
							lines[lineIndex + 1] = "";
							endTagIndex = StringSearch.IndexOf(line, "</RootNamespace>", startTagIndex);
						}
						else if (lineIndex + 2 < lines.Length && StringSearch.IndexOf(lines[lineIndex + 2], "</RootNamespace>") > -1)
						{
							line += lines[lineIndex + 1].Trim();
							line += lines[lineIndex + 2].Trim();
							lines[lineIndex + 1] = "";
							lines[lineIndex + 2] = "";
							endTagIndex = StringSearch.IndexOf(line, "</RootNamespace>", startTagIndex);
						}
					}
					// The found flag is set even for an empty element. An empty value leaves
					// RootNamespace unchanged, and it also stops ConvertProject from falling back
					// to the project name.
					if (endTagIndex > -1)
					{
						rootNamespaceFound = true;
						int valueStart = startTagIndex + "<RootNamespace>".Length;
						string rootNamespace = line.Substring(valueStart, endTagIndex - valueStart).Trim();
						if (rootNamespace.Length > 0)
						{
							RootNamespace = rootNamespace;
						}
					}
				}
			}
			catch
			{
			}
		}
	}
	/// <summary>
	/// Runs the steps in a fixed order: read project, write project file, copy files, read root
	/// namespace, convert code files, write report, record statistics. A cancelled read, a failed
	/// write or a failed copy resets state and returns before any conversion happens.
	/// </summary>
	public void ConvertProject(string sourceFolder, string projectFile, string targetFolder, out int convertedFileCount, bool overwriteExisting, bool preserveFolderStructure, out bool cancelled)
	{
		cancelled = false;
		convertedFileCount = 0;
		IsConvertingProject = true;
		ConversionPaths.TargetFolder = targetFolder;
		ConversionPaths.SourceFolder = sourceFolder;
		TorbeLio.BeginProjectConversion();
		ConversionLog.Clear();
		FileInfo projectFileInfo = new FileInfo(projectFile);
		string projectName = "";
		// Strips the project extension to get the project name. A file name without that extension
		// leaves projectName empty, which then becomes the namespace fallback.
		if (StringSearch.EndsWith(projectFileInfo.Name, App.ProjectFileExtension))
		{
			projectName = projectFileInfo.Name.Substring(0, projectFileInfo.Name.Length - App.ProjectFileExtension.Length);
		}
		List<string> codeFiles = new List<string>();
		List<string> otherFiles = new List<string>();
		List<string> references = new List<string>();
		List<string> projectReferences = new List<string>();
		List<string> contentFiles = new List<string>();
		List<string> otherItems = new List<string>();
		string projectFolder, projectText;
		System.Text.Encoding projectEncoding;
		ReadProjectFile(sourceFolder, projectFile, out projectFolder, out projectText, out projectEncoding, codeFiles, otherFiles, references, projectReferences, contentFiles, otherItems, out cancelled);
		if (cancelled)
		{
			ResetProjectState();
			return;
		}
		// The user settings file is located by appending ".user" to the full project path.
		string userFile = projectFile + ".user";
		bool userFileExists = File.Exists(userFile);
		bool writeFailed;
		WriteProjectFile(sourceFolder, targetFolder, projectName, projectText, userFileExists, userFile, overwriteExisting, projectFile, out writeFailed);
		if (writeFailed)
		{
			ResetProjectState();
			return;
		}
		if (!CopyProjectFiles(targetFolder, codeFiles, sourceFolder, otherFiles))
		{
			ResetProjectState();
			return;
		}
		// The busy indicator is shown only in GUI mode and is paired with the Remove call in the
		// finally block.
		if (!UserInterface.IsConsoleMode)
		{
			BusyIndicator.Add();
		}
		try
		{
			bool rootNamespaceFound;
			ReadRootNamespace(projectText, out rootNamespaceFound);
			// The project name is used as the root namespace only when one of these options needs
			// a namespace and the project file had no RootNamespace element.
			if (CollectsProjectReferences || RequiresRootNamespace || RequiresDefaultNamespace)
			{
				if (!rootNamespaceFound)
				{
					RootNamespace = projectName;
				}
			}
			// Counts are taken before and after conversion, and only the differences are recorded.
			// For example, 1200 lines before and 1500 after records 300.
			int linesBefore, errorsBefore, warningsBefore;
			ConversionStatistics.GetCounts(out linesBefore, out errorsBefore, out warningsBefore);
			if (codeFiles.Count > 0)
			{
				FileConverter.ConvertFiles(codeFiles, sourceFolder, targetFolder, out convertedFileCount, otherFiles, preserveFolderStructure, false);
				// On cancellation the method returns without a report or recorded statistics, but
				// the finally block still resets state.
				if (App.Cancelled)
				{
					return;
				}
			}
			else
			{
				UserInterface.ShowWarning("No " + App.SourceLanguageName + " code files were found for the project (" + Path.GetFileName(projectFile) + ").");
			}
			// Cleared once the code files are done, before the report is written.
			RootNamespace = "";
			if (Options.Current.CreateProjectReport)
			{
				ProjectReport.Write(sourceFolder, targetFolder, codeFiles);
			}
			int linesAfter, errorsAfter, warningsAfter;
			ConversionStatistics.GetCounts(out linesAfter, out errorsAfter, out warningsAfter);
			TorbeLio.RecordProjectConversion(projectFile, targetFolder, linesAfter - linesBefore, errorsAfter - errorsBefore, warningsAfter - warningsBefore);
		}
		finally
		{
			ResetProjectState();
			if (!UserInterface.IsConsoleMode)
			{
				BusyIndicator.Remove();
			}
		}
	}
	public static readonly ProjectConverter Instance = new ProjectConverter();
}

/*----------------------------------------------------------------------
class SnippetConverter
----------------------------------------------------------------------*/
internal static class SnippetConverter
{
	/// <summary>
	/// One worker is shared by every snippet conversion; the static constructor wires its handlers
	/// once.
	/// </summary>
	private static readonly BackgroundWorker worker;
	private static Exception workerError;
	static SnippetConverter()
	{
		worker = new BackgroundWorker();
		worker.WorkerReportsProgress = true;
		worker.WorkerSupportsCancellation = true;
		worker.DoWork += new DoWorkEventHandler(DoWork);
		worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerCompleted);
	}
	/// <summary>
	/// Stores the worker's exception, or null on success, so that Convert can rethrow it on the
	/// calling thread.
	/// </summary>
	private static void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		workerError = e.Error;
	}
	/// <summary>
	/// Each stage checks App.Cancelled and returns early. The request then keeps its initial empty
	/// outputs, as it also does when preprocessing produces empty code.
	/// </summary>
	private static void DoWork(object sender, DoWorkEventArgs e)
	{
		ConversionRequest request = e.Argument as ConversionRequest;
		string code;
		int lineCount;
		code = Preprocessor.Process(request.SourceCode, out lineCount, true, request.IsFragment, request.SourceFileName, false);
		if (App.Cancelled)
		{
			return;
		}
		if (code.Length > 0)
		{
			// The namespace flag is computed once and passed to every collection pass and to the
			// generator.
			bool hasNamespaceDeclarations = CodeAnalyzer.HasNamespaceDeclarations(code);
			// The four collection passes run in this order over the same preprocessed text, before
			// any code is generated.
			CodeAnalyzer.Collect(code, CollectionPass.TypesIndexersStaticsAndAssemblyBaseClassMembers, hasNamespaceDeclarations, request.SourceFileName, request.SourcePath);
			if (App.Cancelled)
			{
				return;
			}
			CodeAnalyzer.Collect(code, CollectionPass.BaseClasses, hasNamespaceDeclarations, request.SourceFileName, request.SourcePath);
			if (App.Cancelled)
			{
				return;
			}
			CodeAnalyzer.Collect(code, CollectionPass.Members, hasNamespaceDeclarations, request.SourceFileName, request.SourcePath);
			if (App.Cancelled)
			{
				return;
			}
			CodeAnalyzer.Collect(code, CollectionPass.UserBaseClassMembers, hasNamespaceDeclarations, request.SourceFileName, request.SourcePath);
			if (App.Cancelled)
			{
				return;
			}
			string convertedCode, convertedHeader;
			CodeGenerator.Convert(code, false, false, null, hasNamespaceDeclarations, request.GenerateHeader, out convertedCode, out convertedHeader, request.SourceFileName, request.SourcePath);
			code = convertedCode;
			if (App.Cancelled)
			{
				return;
			}
			// Leading line breaks and trailing whitespace are trimmed from the finalized output
			// before cleanup is applied.
			string result = CodeGenerator.FinalizeOutput(code, false, request.SourceFileName, request.IsFragment).TrimStart(new char[]{'\n', '\r'}).TrimEnd();
			if (App.Cancelled)
			{
				return;
			}
			OutputCleanup.Apply(ref result);
			request.SetConvertedCode(result);
			// The header is finalized only when requested; passing true for it, rather than false,
			// is what tells FinalizeOutput this is header text.
			if (request.GenerateHeader)
			{
				request.SetConvertedHeader(CodeGenerator.FinalizeOutput(convertedHeader, true, request.SourceFileName, request.IsFragment).TrimStart(new char[]{'\n', '\r'}).TrimEnd());
			}
		}
	}
	/// <summary>
	/// Marks the app as converting, records the snippet and clears earlier messages. In console
	/// mode the work runs inline; otherwise the worker runs while this thread pumps messages until
	/// it finishes. The finally block always clears the converting flag, even when an error is
	/// rethrown.
	/// </summary>
	public static void Convert(string sourceCode, bool isFragment, string sourceFileName, string sourcePath, bool generateHeader, out string convertedCode, out string convertedHeader)
	{
		App.IsConverting = true;
		SnippetHistory.Record(sourceCode);
		ConversionSession.Instance.Messages.Clear();
		try
		{
			ConversionRequest request = new ConversionRequest(sourceCode, isFragment, sourceFileName, sourcePath, generateHeader);
			if (UserInterface.IsConsoleMode)
			{
				DoWork(null, new DoWorkEventArgs(request));
			}
			else
			{
				// Cleared before each run so that an error from an earlier conversion is not
				// rethrown.
				workerError = null;
				worker.RunWorkerAsync(request);
				while (worker.IsBusy)
				{
					// Pumping messages keeps the UI responsive and lets the completion event be
					// delivered, which sets workerError.
					Application.DoEvents();
				}
				if (workerError != null)
				{
					// Rethrowing through ExceptionDispatchInfo keeps the worker's original stack
					// trace.
					ExceptionDispatchInfo.Capture(workerError).Throw();
				}
			}
			// After a cancellation or empty input, these come back as empty strings from the
			// request's initial values.
			convertedCode = request.ConvertedCode;
			convertedHeader = request.ConvertedHeader;
		}
		finally
		{
			App.IsConverting = false;
		}
	}
	/*------------------------------------------------------------------
	class ConversionRequest
	------------------------------------------------------------------*/
	private class ConversionRequest
	{
		public readonly string SourceCode;
		public readonly bool IsFragment;
		public readonly string SourceFileName;
		public readonly string SourcePath;
		public readonly bool GenerateHeader;
		/// <summary>
		/// Initialized to empty strings, so an unfinished conversion never hands back null.
		/// </summary>
		public string ConvertedCode { get; private set; } = "";
		public string ConvertedHeader { get; private set; } = "";
		public ConversionRequest(string sourceCode, bool isFragment, string sourceFileName, string sourcePath, bool generateHeader)
		{
			SourceCode = sourceCode;
			IsFragment = isFragment;
			SourceFileName = sourceFileName;
			SourcePath = sourcePath;
			GenerateHeader = generateHeader;
		}
		public void SetConvertedCode(string code)
		{
			ConvertedCode = code;
		}
		public void SetConvertedHeader(string code)
		{
			ConvertedHeader = code;
		}
	}
}
