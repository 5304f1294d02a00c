/*
 * Builds the table that maps each conversion message identifier to its text, its kind (to-do, note
 * or warning) and a boolean flag. AddMessages fills a dictionary the caller supplies. It first
 * lets the shared, expression, statement and type conversion code register their own entries, then
 * adds the entries listed here. Each identifier can be registered only once across all of these
 * callers, because every entry goes through Dictionary.Add.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class ConversionMessages
{
	/// <summary>
	/// Wraps the text, kind and flag into a MessageInfo and stores it under the identifier.
	/// Dictionary.Add throws ArgumentException if the identifier is already present, so registering
	/// the same MessageId twice fails the whole table build instead of replacing the first text.
	/// </summary>
	private static void Add(Dictionary<MessageId, MessageInfo> messages, MessageId id, string text, MessageKind kind, bool flag)
	{
		messages.Add(id, new MessageInfo(text, kind, flag));
	}

	/// <summary>
	/// Expects a dictionary that holds none of the identifiers registered here or by the four
	/// delegated calls. Passing a dictionary that was already filled once makes the first repeated
	/// Add throw.
	/// </summary>
	public static void AddMessages(Dictionary<MessageId, MessageInfo> messages)
	{
		// The delegated registrations run before the local ones. A clash between a local
		// identifier and a delegated one therefore throws at the local Add, because whichever
		// registration comes second is the one that fails.
		SharedData.AddSharedMessages(messages);
		ExpressionConversion.AddMessages(messages);
		StatementConversion.AddMessages(messages);
		TypeConversion.AddMessages(messages);

		// App.ProductName is concatenated at the moment AddMessages runs, and the stored string is
		// immutable. A later change to the product name does not reach entries already in the
		// table.
		Add(messages, MessageId.CaseStatementRelationalPattern, "Relational patterns in 'case' statements are not converted by " + App.ProductName + ":", MessageKind.ToDo, false);
		Add(messages, MessageId.MembersCannotBeNamedSameAsEnclosingType, "Members cannot have the same name as their enclosing type:", MessageKind.Note, false);
		Add(messages, MessageId.FieldNameConflictsWithMethodName, "Field name conflicts with a method name of the current type:", MessageKind.Note, false);
		Add(messages, MessageId.MethodNameConflictsWithOtherMethodName, "Method name conflicts with another method's changed name:", MessageKind.Note, false);
		// The final argument varies from entry to entry (true here, false in the entry above), and
		// nothing derives it from the kind or the text. Every new entry has to set it explicitly.
		Add(messages, MessageId.NoEquivalentToTheGenericStructConstraint, "There is no C++ template equivalent to the generic 'struct' constraint:", MessageKind.ToDo, true);
		Add(messages, MessageId.ReadOnlyCollection, "C++ has no equivalent to a 'readonly' collection which allows modification of internal state:", MessageKind.Warning, true);
		Add(messages, MessageId.MultithreadLocking, "Multithread locking is not converted to C++ unless you choose one of the options on the 'Standard Library Options' dialog:", MessageKind.ToDo, false);
		// This text also embeds App.ProductName when the table is built.
		Add(messages, MessageId.SwitchExpressionNotConverted, "The following 'switch expression' was not converted by " + App.ProductName + ":", MessageKind.ToDo, false);
		// The three end-of-block entries are the only texts in this list that end with a period
		// instead of a colon. Two of them are to-do items and the 'fixed' one is a note.
		Add(messages, MessageId.EndOfCheckedBlock, "End of the original C# 'checked' block.", MessageKind.ToDo, false);
		Add(messages, MessageId.EndOfUnCheckedBlock, "End of the original C# 'unchecked' block.", MessageKind.ToDo, false);
		Add(messages, MessageId.EndOfFixedBlock, "End of the original C# 'fixed' block.", MessageKind.Note, false);
		// This is one of the warning entries that set the flag to true.
		Add(messages, MessageId.PrivateProtectedAccess, "C++ has no equivalent to C# 'private protected' access:", MessageKind.Warning, true);
		Add(messages, MessageId.TupleVariable, "Tuple variables are not converted by " + App.ProductName + ":", MessageKind.ToDo, false);
		Add(messages, MessageId.TupleReturningMethod, "Methods returning tuples are not converted by " + App.ProductName + ":", MessageKind.ToDo, false);
		Add(messages, MessageId.GenericCovarianceContravariance, "C++ does not allow specifying covariance or contravariance in a generic type list:", MessageKind.ToDo, true);
		Add(messages, MessageId.NoEquivalentToAwait, "There is no equivalent to 'await' in C++:", MessageKind.ToDo, false);
		Add(messages, MessageId.NoEquivalentToAsync, "There is no equivalent in C++ to the 'async' keyword:", MessageKind.ToDo, true);
		Add(messages, MessageId.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties, "Multiple uses of increment or decrement operators on properties must be converted manually:", MessageKind.ToDo, false);
		Add(messages, MessageId.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements, "Increment or decrement operators on properties within some control statements must be converted manually:", MessageKind.ToDo, false);
		Add(messages, MessageId.CatchFilter, "Catch filters are not available in C++:", MessageKind.ToDo, false);
		Add(messages, MessageId.ComparisonInvolvingNullableTypeInstances, "Comparisons involving nullable type instances will need to be rewritten since comparison rules are different between C++ optional and System.Nullable:", MessageKind.ToDo, false);
		Add(messages, MessageId.NoEquivalentToTypeOf, "There is no C++ equivalent to the C# 'typeof' operator:", MessageKind.ToDo, false);
		Add(messages, MessageId.DecompositionDeclarationRequiresCPlus17, "The following 'decomposition declaration' requires C++17:", MessageKind.Note, true);
		Add(messages, MessageId.NoEquivalentToVolatileVariables, "'volatile' has a different meaning in C++:", MessageKind.ToDo, true);
		Add(messages, MessageId.EventCannotBeConvertedToCPlus, "This event cannot be converted to C++:", MessageKind.ToDo, false);
		Add(messages, MessageId.EventWireups, "This event wireup was not converted to C++:", MessageKind.ToDo, false);
		Add(messages, MessageId.PragmaWarning, "C++ #pragma warning numbers are different from C# #pragma warning numbers:", MessageKind.ToDo, false);
		Add(messages, MessageId.DynamicKeyword, "There is no C++ equivalent to the C# 'dynamic' keyword:", MessageKind.ToDo, false);
		Add(messages, MessageId.UsingBlockReplaced, "The following 'using' block is replaced by its C++ equivalent:", MessageKind.Note, true);
		Add(messages, MessageId.DestructorOutsideOfClass, "This method is a C++ destructor, but the class cannot be determined:", MessageKind.ToDo, false);
		Add(messages, MessageId.ConstructorOutsideOfClass, "The following constructor is declared outside of its associated class:", MessageKind.Warning, true);
		Add(messages, MessageId.NoEquivalentToOverloadingTrueOperator, "There is no equivalent to overloading the 'true' operator in C++:", MessageKind.ToDo, false);
		Add(messages, MessageId.NoEquivalentToOverloadingFalseOperator, "There is no equivalent to overloading the 'false' operator in C++:", MessageKind.ToDo, false);
		Add(messages, MessageId.NoBaseClassDetermined, "No base class can be determined:", MessageKind.ToDo, false);
		Add(messages, MessageId.NoCurrentClassDetermined, "No current class can be determined:", MessageKind.ToDo, false);
		Add(messages, MessageId.ArgListKeyword, "There is no equivalent to the undocumented C# '__arglist' keyword in C++:", MessageKind.ToDo, false);
		Add(messages, MessageId.LambdaExpressionsCouldNotBeConverted, "The following lambda expression could not be converted:", MessageKind.ToDo, false);
		Add(messages, MessageId.NoFixedBlockEquivalent, "There is no direct C++ equivalent to 'fixed' blocks, but the 'pin_ptr' keyword may be helpful:", MessageKind.ToDo, false);
		Add(messages, MessageId.NoExternAlias, "There is no equivalent to 'extern alias' in C++:", MessageKind.ToDo, false);
		Add(messages, MessageId.PartialMethods, "C++ does not support 'partial' methods:", MessageKind.ToDo, false);
		Add(messages, MessageId.SwitchOnString, "The following 'switch' operated on a string and was converted to C++ 'if-else' logic:", MessageKind.Note, false);
		Add(messages, MessageId.StackAllocKeyword, "There is no equivalent to 'stackalloc' in C++:", MessageKind.ToDo, false);
		Add(messages, MessageId.YieldKeyword, "C++ does not have an equivalent to the C# 'yield' keyword:", MessageKind.ToDo, false);
		Add(messages, MessageId.UsingStaticCannotBeConverted, "The C# 'using static' statement  cannot be converted to C++:", MessageKind.ToDo, false);
	}
}
