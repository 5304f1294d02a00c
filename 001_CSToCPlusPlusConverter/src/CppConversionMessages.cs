/*
 * Fills a caller-supplied dictionary with the converter's fixed diagnostic messages. Sixteen keys
 * are each paired with a _g482 built from message text, a _g3237 category (Task, Note or Warning)
 * and a boolean flag. The caller owns the dictionary and must pass one that does not already hold
 * these keys.
 */
namespace CSharpToCPlusPlus;
internal static class CppConversionMessages
{
	/// <summary>
	/// Add throws ArgumentException if the dictionary is null-free but already holds any of these
	/// keys, so a second call on the same dictionary fails at the first entry. A null dictionary
	/// throws NullReferenceException.
	/// </summary>
	public static void AddMessages(System.Collections.Generic.Dictionary<Copyright_LorriVik_g481, _g482> messages)
	{
		// The five entries from here on share wording and differ only in the reason a 'delete' was
		// left out; all are Task with the flag false.
		messages.Add(Copyright_LorriVik_g481.NoDeleteSinceAssignedToUnknown, new _g482("A 'delete ...' statement was not added since ... was assigned to another object. Handle memory management manually.", _g3237.Task, false));
		messages.Add(Copyright_LorriVik_g481.NoDeleteSinceAssignedToField, new _g482("A 'delete ...' statement was not added since ... was assigned to a field. Handle memory management manually.", _g3237.Task, false));
		messages.Add(Copyright_LorriVik_g481.NoDeleteSinceAssignedToParameter, new _g482("A 'delete ...' statement was not added since ... was assigned to a parameter. Handle memory management manually.", _g3237.Task, false));
		messages.Add(Copyright_LorriVik_g481.NoDeleteSinceAssignedToOuterScopeVariable, new _g482("A 'delete ...' statement was not added since ... was assigned to an outer scope variable. Handle memory management manually.", _g3237.Task, false));
		messages.Add(Copyright_LorriVik_g481.NoDeleteSincePassedToMethod, new _g482("A 'delete ...' statement was not added since ... was passed to a method or constructor. Handle memory management manually.", _g3237.Task, false));
		// Unlike the four entries above, this text has no closing instruction about manual memory
		// management.
		messages.Add(Copyright_LorriVik_g481.NoDeleteSinceUsedInReturnOrThrowStatement, new _g482("A 'delete ...' statement was not added since ... was used in a 'return' or 'throw' statement.", _g3237.Task, false));
		messages.Add(Copyright_LorriVik_g481.NoCallToBaseClassDestructor, new _g482("There is no explicit call to the base class destructor in C++:", _g3237.Note, false));
		messages.Add(Copyright_LorriVik_g481.FormatSpecifierIsNotConverted, new _g482("The '...' format specifier is not converted to C++:", _g3237.Task, false));
		messages.Add(Copyright_LorriVik_g481.ForwardClassDeclarations, new _g482("Forward class declarations:", _g3237.Note, false));
		// Only the two exception-constructor entries, the array-to-pointer entry and the
		// rectangular initialization entry set the flag to true.
		messages.Add(Copyright_LorriVik_g481.StandardExceptionConstructorRequiresAnArgument, new _g482("This exception's constructor requires an argument:", _g3237.Task, true));
		messages.Add(Copyright_LorriVik_g481.StandardExceptionConstructorRequiresOnlyOneArgument, new _g482("This exception's constructor requires only one argument:", _g3237.Task, true));
		messages.Add(Copyright_LorriVik_g481.Finalizer, new _g482("There is no equivalent in C++ to finalizer methods:", _g3237.Warning, false));
		// The text is built from App.ProductName when this method runs, so it reflects that value
		// at the time of the call.
		messages.Add(Copyright_LorriVik_g481.ArrayConvertedToPointer, new _g482(App.ProductName + " has converted this array to a pointer. You will need to call 'delete[]' where appropriate:", _g3237.Warning, true));
		messages.Add(Copyright_LorriVik_g481.NoEquivalentToFinallyClause, new _g482("There is no C++ equivalent to the exception 'finally' clause:", _g3237.Task, false));
		messages.Add(Copyright_LorriVik_g481.CantUseSharedThisPointerInConstructor, new _g482("You cannot use 'shared_from_this' in a constructor:", _g3237.Task, false));
		// This text is composed from _g1483._g1490 and App._g87, read when the method runs.
		messages.Add(Copyright_LorriVik_g481.RectangularVectorInitialization, new _g482("The following call to the '" + _g1483._g1490 + "' helper class reproduces the rectangular array initialization that is automatic in " + App._g87 + ":", _g3237.Note, true));
	}
}
