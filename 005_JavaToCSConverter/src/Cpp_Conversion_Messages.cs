/*
 * Builds the table of conversion messages for the Java-to-C++ conversion, keyed by MessageKeys.
 * Message_Collector sets up its keys first, then the case-statement and other shared definitions
 * are added, and the C++-specific entries follow. Each entry is a ConversionMessage made of a
 * message text, a MessageSeverities value and a flag. Code elsewhere flags keys while converting,
 * as Convert_Switch does with SwitchOnString.
 */
using System.Collections.Generic;

internal static class Cpp_Conversion_Messages
{
	/// <summary>
	/// Dictionary.Add throws ArgumentException for a key already present. Each key may therefore be
	/// added only once across Message_Collector, the two helper classes and this method, and
	/// calling Initialize again on the same dictionary throws unless something empties it first.
	/// </summary>
	public static void Initialize(Dictionary<MessageKeys, ConversionMessage> Java_Converter_Message_Objects_Directory)
	{
		Message_Collector.Initialize_Message_Keys(Java_Converter_Message_Objects_Directory);
		// The shared definitions go in before the C++-specific ones, so a key repeated below makes
		// the Add in this method throw rather than the helper's.
		Case_Statements_Messages.Add_Message_Definitions(Java_Converter_Message_Objects_Directory);
		Other_Conversion_Messages.Add_Message_Definitions(Java_Converter_Message_Objects_Directory);

		// Of the 40 entries added here, 7 are Notes (the three name conflicts, rectangular arrays,
		// switch on string, try with resources and native declarations), 2 are Warnings
		// (ReadOnlyCollection and ConstructorOutsideOfClass), and the other 31 are Tasks.
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.MembersCannotBeNamedSameAsEnclosingType,
			new ConversionMessage("Members cannot have the same name as their enclosing type:", 
			MessageSeverities.Note, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.FieldCannotBeNamedSameAsMethod,
			new ConversionMessage("Field name conflicts with a method name of the current type:", 
			MessageSeverities.Note, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.MethodNameConflictsWithOtherMethodName,
			new ConversionMessage("Method name conflicts with another method's changed name:", 
			MessageSeverities.Note, false));
		// Java's == on two String objects compares references, and the text notes that C++ has no
		// counterpart to that test between string objects.
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.StringIdentityNotConverted,
			new ConversionMessage("Cannot test for object identity between 2 string objects in C++:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.WildcardGenericsInConstructorParametersSimplified,
			new ConversionMessage("Wildcard generics in method parameters are not converted:", 
			MessageSeverities.Task, true));
		// App.ProductName is read and concatenated when Initialize runs, so the stored text keeps
		// the name as it was at that moment; a later change to it does not reach these entries.
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.MethodReferenceConstructorSyntax,
			new ConversionMessage("Method reference constructor syntax is not converted by " +
			App.ProductName + ":", MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.MethodReferenceArbitraryObjectSyntax,
			new ConversionMessage("Method reference arbitrary object instance method syntax " +
			"is not converted by " + App.ProductName + ":", MessageSeverities.Task, false));
		// SupportedCppHelperClass.RectangularArrayName is likewise built into the text at
		// initialization, so the message names the helper class as it is called when this runs.
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.RectangularArrayInitialization,
			new ConversionMessage("The following call to the '" + SupportedCppHelperClass.RectangularArrayName +
			"' helper class reproduces the rectangular array initialization that is automatic in Java:", MessageSeverities.Note, true));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.IteratorContext,
			new ConversionMessage("Java iterators are only converted within the context of " +
			"'while' and 'for' loops:", MessageSeverities.Task, false));
		// Convert_Switch flags this key when it rewrites a switch as if-else logic, and
		// Convert_Case_Label calls Message_Collector.Unflag_Message_Key on each case it then
		// converts.
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.SwitchOnString,
			new ConversionMessage("The following 'switch' operated on a string and was converted to C++ 'if-else' logic:", 
			MessageSeverities.Note, false));
		// A C++ catch clause names a single exception type, so a Java catch listing several types
		// separated by '|' has no one-to-one form.
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.MultiCatch,
			new ConversionMessage("There is no equivalent in C++ to Java 'multi-catch' syntax:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.WildcardGenerics,
			new ConversionMessage("Java wildcard generics are not converted to C++:", 
			MessageSeverities.Task, true));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.MostJavaAnnotationsWillNotHaveDirectEquivalents,
			new ConversionMessage("Most Java annotations will not have direct C++ equivalents:", 
			MessageSeverities.Task, true));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.SwitchExpressionNotConverted,
			new ConversionMessage("The following 'switch expression' was not converted by " +
			App.ProductName + ":", MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.AnnotationDefinitions,
			new ConversionMessage("Annotation types are not converted:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.NoEquivalentToThisGenericConstraint,
			new ConversionMessage("There is no C++ template equivalent to this generic constraint:", 
			MessageSeverities.Task, true));
		// std::sort expects a predicate that returns true when its first argument orders before
		// its second, so a Java Comparator returning a negative, zero or positive int cannot be
		// passed unchanged.
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.NoEquivalentToCompareParameterOfSort,
			new ConversionMessage("The 'Compare' parameter of std::sort produces a boolean value, while the Java Comparator " +
			"parameter produces a tri-state result:", MessageSeverities.Task, true));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.ReadOnlyCollection,
			new ConversionMessage("C++ has no equivalent to a 'final' collection which " +
			"allows modification of internal state:", MessageSeverities.Warning, true));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.EnumField,
			new ConversionMessage("Enum fields are not converted by " + App.ProductName + ":", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.EnumMethod,
			new ConversionMessage("Enum methods are not converted by " + App.ProductName + ":", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.NonOrdinalEnumValueConstruction,
			new ConversionMessage("Non-ordinal enum value constructions are not converted by " +
			App.ProductName + ":", MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.MultithreadLocking,
			new ConversionMessage("Multithread locking is not converted to C++ unless you choose one of the options on " +
			"the 'Standard Library Options' dialog:", MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.JavaFormatSpecifierCannotBeConverted,
			new ConversionMessage("The following line has a Java format specifier which cannot be directly translated to C++:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.NoEquivalentToClassMethod,
			new ConversionMessage("There is no C++ equivalent to the Java 'class' method:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.StringCaseInsensitiveMethodsNotConverted,
			new ConversionMessage("The following Java case-insensitive String method call is not converted:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.OnlySingleArgumentParseAndValueOfMethodsConverted,
			new ConversionMessage("Only single-argument parse and valueOf methods are converted:", 
			MessageSeverities.Task, true));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.JavaCollectionRemoveObjectMethodNotConverted,
			new ConversionMessage("The Java Collection 'remove(Object)' method is not converted:", 
			MessageSeverities.Task, false));
		// C++ volatile does not give the cross-thread visibility and ordering guarantees that Java
		// volatile does, which is why this is a Task rather than a Note.
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.NoEquivalentToVolatileVariables,
			new ConversionMessage("'volatile' has a different meaning in C++:", 
			MessageSeverities.Task, true));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.TryWithResourcesBlockReplaced,
			new ConversionMessage("The following 'try with resources' block is " +
			"replaced by its C++ equivalent:", MessageSeverities.Note, true));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.ConstructorOutsideOfClass,
			new ConversionMessage("The following constructor is declared outside of its associated class:", 
			MessageSeverities.Warning, true));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.DestructorOutsideOfClass,
			new ConversionMessage("This method is a C++ destructor, but the class cannot be determined:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.NoEquivalentForToString,
			new ConversionMessage("There is no C++ equivalent to 'toString':", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.NoEquivalentForStringInsertUnlessAssigningToString,
			new ConversionMessage("There is no C++ equivalent to the Java String 'insert' method unless assigning to the string instance:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.NoEquivalentToJavaStringMethod,
			new ConversionMessage("There is no direct C++ equivalent to this Java String method:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.JavaNativeDeclarationConvertedViaDeclspec,
			new ConversionMessage("The following Java 'native' declaration was converted using the Microsoft-specific __declspec(dllimport):", 
			MessageSeverities.Note, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.ReplaceUnknownWithDllName,
			new ConversionMessage("Replace 'unknown' with the appropriate dll name:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.ImportStaticCannotBeConverted,
			new ConversionMessage("The Java 'import static' statement cannot be converted to C++:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.LocalClasses,
			new ConversionMessage("Local classes are not converted by " + App.ProductName + ":", 
			MessageSeverities.Task, false));
		// A new entry needs its own MessageKeys value; reusing any key already added above or by
		// the helpers makes this Add throw.
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.NoCurrentClassCanBeDetermined,
			new ConversionMessage("No current class can be determined:", 
			MessageSeverities.Task, false));
		Java_Converter_Message_Objects_Directory.Add(MessageKeys.NoBaseClassCanBeDetermined,
			new ConversionMessage("No base class can be determined:", 
			MessageSeverities.Task, false));
	}
}
