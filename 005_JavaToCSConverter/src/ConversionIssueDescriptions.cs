using System;
using System.Collections.Generic;

internal static class ConversionIssueDescriptions
{
	/// <summary>
	/// The dictionary must be non-null. If a key is duplicated, the failure comes from whichever
	/// Add runs second, so the call order below decides where a clash shows up.
	/// </summary>
	public static void AddDescriptions(Dictionary<ConversionIssue, ConversionIssueInfo> descriptions)
	{
		// The three helpers run before any direct entry. A key added by a helper therefore makes
		// the matching direct Add below throw, not the helper.
		ConversionIssues.AddDescriptions(descriptions);

		GeneralIssueDescriptions.AddDescriptions(descriptions);

		LanguageIssueDescriptions.AddDescriptions(descriptions);

		// The first three direct entries are Notes about name clashes: a member sharing its type's
		// name, a field sharing a method's name, and a method clashing with another method's
		// changed name.
		descriptions.Add(ConversionIssue.MembersCannotBeNamedSameAsEnclosingType, new ConversionIssueInfo("Members cannot have the same name as their enclosing type:", IssueSeverity.Note, false));

		descriptions.Add(ConversionIssue.FieldCannotBeNamedSameAsMethod, new ConversionIssueInfo("Field name conflicts with a method name of the current type:", IssueSeverity.Note, false));

		descriptions.Add(ConversionIssue.MethodNameConflictsWithOtherMethodName, new ConversionIssueInfo("Method name conflicts with another method's changed name:", IssueSeverity.Note, false));

		descriptions.Add(ConversionIssue.StringIdentityNotConverted, new ConversionIssueInfo("Cannot test for object identity between 2 string objects in C++:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.WildcardGenericsInConstructorParametersSimplified, new ConversionIssueInfo("Wildcard generics in method parameters are not converted:", IssueSeverity.ToDo, true));

		// The product name is concatenated when this method runs, so the message reflects
		// App.ProductName at that moment rather than at display time.
		descriptions.Add(ConversionIssue.MethodReferenceConstructorSyntax, new ConversionIssueInfo("Method reference constructor syntax is not converted by " + App.ProductName + ":", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.MethodReferenceArbitraryObjectSyntax, new ConversionIssueInfo("Method reference arbitrary object instance method syntax is not converted by " + App.ProductName + ":", IssueSeverity.ToDo, false));

		// The helper class name is likewise built into the string when the method runs.
		descriptions.Add(ConversionIssue.RectangularArrayInitialization, new ConversionIssueInfo("The following call to the '" + RectangularArrays.HelperClassName + "' helper class reproduces the rectangular array initialization that is automatic in Java:", IssueSeverity.Note, true));

		descriptions.Add(ConversionIssue.IteratorContext, new ConversionIssueInfo("Java iterators are only converted within the context of 'while' and 'for' loops:", IssueSeverity.ToDo, false));

		// A Note, because this entry describes a rewrite that was done (switch to if-else) rather
		// than something left undone.
		descriptions.Add(ConversionIssue.SwitchOnString, new ConversionIssueInfo("The following 'switch' operated on a string and was converted to C++ 'if-else' logic:", IssueSeverity.Note, false));

		descriptions.Add(ConversionIssue.MultiCatch, new ConversionIssueInfo("There is no equivalent in C++ to Java 'multi-catch' syntax:", IssueSeverity.ToDo, false));

		// The message itself states the condition on the C++11 option; the entry does not test
		// that option.
		descriptions.Add(ConversionIssue.ImplicitTyping, new ConversionIssueInfo("There is no equivalent to implicit typing in C++ unless the C++11 inferred typing option is selected:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.WildcardGenerics, new ConversionIssueInfo("Java wildcard generics are not converted to C++:", IssueSeverity.ToDo, true));

		descriptions.Add(ConversionIssue.MostJavaAnnotationsWillNotHaveDirectEquivalents, new ConversionIssueInfo("Most Java annotations will not have direct C++ equivalents:", IssueSeverity.ToDo, true));

		descriptions.Add(ConversionIssue.SwitchExpressionNotConverted, new ConversionIssueInfo("The following 'switch expression' was not converted by " + App.ProductName + ":", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.AnnotationDefinitions, new ConversionIssueInfo("Annotation types are not converted:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.NoEquivalentToThisGenericConstraint, new ConversionIssueInfo("There is no C++ template equivalent to this generic constraint:", IssueSeverity.ToDo, true));

		descriptions.Add(ConversionIssue.NoEquivalentToCompareParameterOfSort, new ConversionIssueInfo("The 'Compare' parameter of std::sort produces a boolean value, while the Java Comparator parameter produces a tri-state result:", IssueSeverity.ToDo, true));

		// One of only two Warning-severity entries added here; the other is
		// ConstructorOutsideOfClass.
		descriptions.Add(ConversionIssue.ReadOnlyCollection, new ConversionIssueInfo("C++ has no equivalent to a 'final' collection which allows modification of internal state:", IssueSeverity.Warning, true));

		descriptions.Add(ConversionIssue.EnumField, new ConversionIssueInfo("Enum fields are not converted by " + App.ProductName + ":", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.EnumMethod, new ConversionIssueInfo("Enum methods are not converted by " + App.ProductName + ":", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.NonOrdinalEnumValueConstruction, new ConversionIssueInfo("Non-ordinal enum value constructions are not converted by " + App.ProductName + ":", IssueSeverity.ToDo, false));

		// The message refers the user to a dialog option that changes whether locking is
		// converted; the entry text is fixed either way.
		descriptions.Add(ConversionIssue.MultithreadLocking, new ConversionIssueInfo("Multithread locking is not converted to C++ unless you choose one of the options on the 'Standard Library Options' dialog:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.JavaFormatSpecifierCannotBeConverted, new ConversionIssueInfo("The following line has a Java format specifier which cannot be directly translated to C++:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.NoEquivalentToClassMethod, new ConversionIssueInfo("There is no C++ equivalent to the Java 'class' method:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.StringCaseInsensitiveMethodsNotConverted, new ConversionIssueInfo("The following Java case-insensitive String method call is not converted:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.OnlySingleArgumentParseAndValueOfMethodsConverted, new ConversionIssueInfo("Only single-argument parse and valueOf methods are converted:", IssueSeverity.ToDo, true));

		descriptions.Add(ConversionIssue.JavaCollectionRemoveObjectMethodNotConverted, new ConversionIssueInfo("The Java Collection 'remove(Object)' method is not converted:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.NoEquivalentToVolatileVariables, new ConversionIssueInfo("'volatile' has a different meaning in C++:", IssueSeverity.ToDo, true));

		// Another Note that describes a replacement that was performed, with the flag set to true.
		descriptions.Add(ConversionIssue.TryWithResourcesBlockReplaced, new ConversionIssueInfo("The following 'try with resources' block is replaced by its C++ equivalent:", IssueSeverity.Note, true));

		descriptions.Add(ConversionIssue.ConstructorOutsideOfClass, new ConversionIssueInfo("The following constructor is declared outside of its associated class:", IssueSeverity.Warning, true));

		descriptions.Add(ConversionIssue.DestructorOutsideOfClass, new ConversionIssueInfo("This method is a C++ destructor, but the class cannot be determined:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.NoEquivalentForToString, new ConversionIssueInfo("There is no C++ equivalent to 'toString':", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.NoEquivalentForStringInsertUnlessAssigningToString, new ConversionIssueInfo("There is no C++ equivalent to the Java String 'insert' method unless assigning to the string instance:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.NoEquivalentToJavaStringMethod, new ConversionIssueInfo("There is no direct C++ equivalent to this Java String method:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.JavaNativeDeclarationConvertedViaDeclspec, new ConversionIssueInfo("The following Java 'native' declaration was converted using the Microsoft-specific __declspec(dllimport):", IssueSeverity.Note, false));

		descriptions.Add(ConversionIssue.ReplaceUnknownWithDllName, new ConversionIssueInfo("Replace 'unknown' with the appropriate dll name:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.ImportStaticCannotBeConverted, new ConversionIssueInfo("The Java 'import static' statement cannot be converted to C++:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.LocalClasses, new ConversionIssueInfo("Local classes are not converted by " + App.ProductName + ":", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.NoCurrentClassCanBeDetermined, new ConversionIssueInfo("No current class can be determined:", IssueSeverity.ToDo, false));

		descriptions.Add(ConversionIssue.NoBaseClassCanBeDetermined, new ConversionIssueInfo("No base class can be determined:", IssueSeverity.ToDo, false));
	}
}
