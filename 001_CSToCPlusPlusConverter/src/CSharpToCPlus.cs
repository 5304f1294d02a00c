/*
 * Fills a caller-supplied dictionary with the message, severity and flag for each of a set of
 * conversion problems, keyed by ConversionProblem. Each entry's text ends with a colon. The
 * flagged item is listed after that colon when the problem is reported.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

static class CSharpToCPlus
{
	/// <summary>
	/// Uses Dictionary.Add, so the dictionary must not already hold any of these keys. A duplicate
	/// throws ArgumentException, and entries added before it stay in place. App.ProductName is read
	/// at call time, so it must be set before this runs.
	/// </summary>
	public static void AddConversionProblems(Dictionary<ConversionProblem, ProblemDescription> authoredConversionProblems)
	{
		// One of only two entries whose third constructor argument is true; the other is the
		// attribute entry below.
		authoredConversionProblems.Add(ConversionProblem.NoEquivalentToCompareParameterOfSort, new ProblemDescription("The 'Compare' parameter of std::sort produces a boolean value, while the .NET Comparison parameter produces a tri-state result:", MessageType.ToDo, true));
		authoredConversionProblems.Add(ConversionProblem.OperatorsOnlyConvertedIfFirstParameterTypeIsEnclosingType, new ProblemDescription("Operator overloads are only converted if the first parameter type is the same as the enclosing type:", MessageType.ToDo, false));
		// The product name is concatenated into the message once, here, so a later change to
		// App.ProductName is not reflected in the stored text.
		authoredConversionProblems.Add(ConversionProblem.ContractsConverted, new ProblemDescription("Contract.Requires or Contract.Ensures calls were converted by " + App.ProductName + ", but will require project-level adjustments to be enforced:", MessageType.ToDo, false));
		authoredConversionProblems.Add(ConversionProblem.CouldNotConfirmAliasAsNamespaceOrType, new ProblemDescription(App.ProductName + " could not confirm whether this is a namespace alias or a type alias:", MessageType.ToDo, false));
		// Kept separate from ArrayLowerBound further down: this key covers GetLowerBound on a
		// vector, while that one covers array lower bounds in general.
		authoredConversionProblems.Add(ConversionProblem.NoEquivalentToGetLowerBoundForVector, new ProblemDescription("There is no equivalent to 'GetLowerBound' for vectors in C++:", MessageType.ToDo, false));
		authoredConversionProblems.Add(ConversionProblem.NoEquivalentToAttributes, new ProblemDescription("The following .NET attribute has no direct equivalent in C++:", MessageType.Note, true));
		authoredConversionProblems.Add(ConversionProblem.StringCompareNotConverted, new ProblemDescription("The following System.String compare method is not converted:", MessageType.ToDo, false));
		authoredConversionProblems.Add(ConversionProblem.StringEqualsNotConverted, new ProblemDescription("The following .NET 'String.Equals' reference is not converted:", MessageType.ToDo, false));
		authoredConversionProblems.Add(ConversionProblem.CannotSpecifySeparateIndexerSetLogic, new ProblemDescription("You cannot specify separate 'set' logic for indexers in C++:", MessageType.ToDo, false));
		authoredConversionProblems.Add(ConversionProblem.NoEquivalentToConvertClassMethod, new ProblemDescription("There is no C++ equivalent to this .NET Convert class method:", MessageType.ToDo, false));
		authoredConversionProblems.Add(ConversionProblem.NoEquivalentToToString, new ProblemDescription("There is no C++ equivalent to 'ToString':", MessageType.ToDo, false));
		authoredConversionProblems.Add(ConversionProblem.NoEquivalentToDotNetStringMethod, new ProblemDescription("There is no direct C++ equivalent to this .NET String method:", MessageType.ToDo, false));
		// The only entry with Warning severity. Calls.ConvertLibraryReferences reports it after
		// commenting out a GC::SuppressFinalize statement.
		authoredConversionProblems.Add(ConversionProblem.NoGarbageCollector, new ProblemDescription("There is no garbage collector in C++:", MessageType.Warning, false));
		// Also a Note: the DllImport conversion is done, and this entry only informs that it was.
		authoredConversionProblems.Add(ConversionProblem.DllImportConversion, new ProblemDescription("The following .NET DllImport attribute was converted using the Microsoft-specific __declspec(dllimport):", MessageType.Note, false));
		authoredConversionProblems.Add(ConversionProblem.ArrayUpperBound, new ProblemDescription("C++ has no direct way to determine the length or upper bound of a specific dimension of an array:", MessageType.ToDo, false));
		authoredConversionProblems.Add(ConversionProblem.ArrayLowerBound, new ProblemDescription("C++ arrays always have a lower bound of zero:", MessageType.ToDo, false));
		authoredConversionProblems.Add(ConversionProblem.CPlusCastOperatorsMustConvertFromEnclosingTypeToAnotherType, new ProblemDescription("C++ cast operators must convert from the enclosing type to another type:", MessageType.ToDo, false));
		// Insert and Remove get separate keys with parallel wording, so each can be reported
		// independently.
		authoredConversionProblems.Add(ConversionProblem.NoEquivalentForStringInsertUnlessAssigningToString, new ProblemDescription("There is no C++ equivalent to the .NET String 'Insert' method unless assigning to the string instance:", MessageType.ToDo, false));
		authoredConversionProblems.Add(ConversionProblem.NoEquivalentForStringRemoveUnlessAssigningToString, new ProblemDescription("There is no C++ equivalent to the .NET String 'Remove' method unless assigning to the string instance:", MessageType.ToDo, false));
	}
}
