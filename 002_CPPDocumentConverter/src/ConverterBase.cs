/*
 * Provides the central reset and lifecycle hooks for a conversion run. Initialize rebuilds the
 * global libraries, and InitializeNonstaticVariables clears per-conversion state such as the
 * member registry, delimiter state and marker state. The Before/After hooks wrap each project,
 * file and snippet, mostly by resetting indentation.
 */
using System.Text;


public static class ConverterBase
{
	/// <summary>
	/// Ends with InitializeNonstaticVariables, so a full Initialize also performs every lighter
	/// reset.
	/// </summary>
	public static void Initialize()
	{
		App.Initialize();
		CharReader.Rewind();
		CodeModel.Current.Initialize();
		ProcessStringLiterals.InitializeLiterals();
		ModifierLibrary.Initialize();
		HelperClassLibrary.Clear();
		UsingDirectiveLibrary.Initialize();
		TypeLibrary.InitializeTypes();
		TypeConversionLibrary.InitializeConversions();
		ObjectInstanceNew.InitializeNonstaticVariables();
		CodeMarkers.Initialize();
		InitializeNonstaticVariables();
	}
	public static void InitializeNonstaticVariables()
	{
		IndexerLibrary.Initialize();
		CodeModel.Current.Initialize();
		TypeLibrary.InitializeNonstaticVariables();
		ControlFlowGotoStatements.InitializeNonstaticVariables();
		ObjectInstanceNew.InitializeNonstaticVariables();
		DelimiterLibrary.Initialize();
		DelimiterLibrary.ResetState();
		CodeMarkers.ResetState();
	}
	internal static void BeforeConversion()
	{
		CodeModel.Current.BeforeConversion();
		CodeModel.Current.ClearCollectedData();
	}
	internal static void ConverterPreconditions()
	{
		CharLibrary.ConverterPreconditions();
		ExpressionLibrary.ConverterPreconditions();
		CodeModel.Current.ConverterPreconditions();
	}
	internal static void BeforeFileConversion(StringBuilder sbCSharpCode, int fileIndex = -1)
	{
		Indentation.Reset();
	}
	internal static void AfterFileConversion()
	{
		Indentation.Reset();
	}
	/// <summary>
	/// Also resets the comment library and the cin skip-whitespace flag, so stream state does not
	/// carry from one snippet into the next.
	/// </summary>
	internal static void BeforeSnippetConversion()
	{
		Indentation.Reset();
		CodeModel.Current.ClearSnippetData();
		CommentLibrary.Reset();
		StandardOutputIntoTerminal.ResetSkipWhiteSpace();
	}
	internal static void AfterSnippetConversion()
	{
		Indentation.Reset();
	}
	internal static void AfterProjectConversion()
	{
		Indentation.Reset();
	}
}
