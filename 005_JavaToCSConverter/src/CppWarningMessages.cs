/*
 * Registers the C++-specific warning texts into a caller-supplied table keyed by WarningKind, so
 * the converter can look up each kind's wording, category and flag when it reports a problem in
 * converted code. AddMessages only fills the dictionary it is given and keeps no state of its own.
 * Dictionary.Add throws ArgumentException on a key that is already present, so this must run once
 * per dictionary, and no other registration may already hold any of these kinds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal static class CppWarningMessages
{
    /// <summary>
    /// Adds nineteen entries in order; if one Add throws on a duplicate key, the entries added
    /// before it stay in the dictionary.
    /// </summary>
    public static void AddMessages(Dictionary<WarningKind, WarningMessage> messages)
    {
        messages.Add(WarningKind.NoDeleteSinceAssignedToUnknown, new WarningMessage("A 'delete ...' statement was not added since ... was assigned to another object. Handle memory management manually.", WarningCategory.ToDo, false));
        messages.Add(WarningKind.NoDeleteSinceAssignedToField, new WarningMessage("A 'delete ...' statement was not added since ... was assigned to a field. Handle memory management manually.", WarningCategory.ToDo, false));
        messages.Add(WarningKind.NoDeleteSinceAssignedToParameter, new WarningMessage("A 'delete ...' statement was not added since ... was assigned to a parameter. Handle memory management manually.", WarningCategory.ToDo, false));
        messages.Add(WarningKind.NoDeleteSinceAssignedToOuterScopeVariable, new WarningMessage("A 'delete ...' statement was not added since ... was assigned to an outer scope variable. Handle memory management manually.", WarningCategory.ToDo, false));
        messages.Add(WarningKind.NoDeleteSincePassedToMethod, new WarningMessage("A 'delete ...' statement was not added since ... was passed to a method or constructor. Handle memory management manually.", WarningCategory.ToDo, false));
        // Unlike the five messages above it, this one does not tell the user to handle memory
        // management manually.
        messages.Add(WarningKind.NoDeleteSinceUsedInReturnOrThrowStatement, new WarningMessage("A 'delete ...' statement was not added since ... was used in a 'return' or 'throw' statement.", WarningCategory.ToDo, false));
        messages.Add(WarningKind.NoCallToBaseClassDestructor, new WarningMessage("There is no explicit call to the base class destructor in C++:", WarningCategory.Note, false));
        messages.Add(WarningKind.StringFormatGreaterThanThreeDataArguments, new WarningMessage("String.format is not converted to C++ if more than 3 data arguments of different types are specified:", WarningCategory.ToDo, false));
        messages.Add(WarningKind.FormatSpecifierIsNotConverted, new WarningMessage("The '...' format specifier is not converted to C++:", WarningCategory.ToDo, false));
        messages.Add(WarningKind.ForwardClassDeclarations, new WarningMessage("Forward class declarations:", WarningCategory.Note, false));
        // The two exception-constructor kinds, ArrayConvertedToPointer and
        // RectangularVectorInitialization are the only entries here that pass true as the last
        // WarningMessage argument.
        messages.Add(WarningKind.StandardExceptionConstructorRequiresAnArgument, new WarningMessage("This exception's constructor requires an argument:", WarningCategory.ToDo, true));
        messages.Add(WarningKind.StandardExceptionConstructorRequiresOnlyOneArgument, new WarningMessage("This exception's constructor requires only one argument:", WarningCategory.ToDo, true));
        messages.Add(WarningKind.Finalizer, new WarningMessage("There is no equivalent in C++ to finalizer methods:", WarningCategory.Warning, false));
        // Both field-initialization kinds describe the same restriction; only the WithSuggestion
        // text also points the user to the option for separate .h and .cpp files.
        messages.Add(WarningKind.ClassFieldInitializationWithoutSuggestion, new WarningMessage("C++ does not allow initialization of static non-const/integral fields in their declarations:", WarningCategory.ToDo, false));
        messages.Add(WarningKind.ClassFieldInitializationWithSuggestion, new WarningMessage("C++ does not allow initialization of static non-const/integral fields in their declarations - choose the conversion option for separate .h and .cpp files:", WarningCategory.ToDo, false));
        // The text is concatenated when AddMessages runs, so it holds App.ProductName as it was at
        // that moment; a later change to the name does not alter an already registered message.
        messages.Add(WarningKind.ArrayConvertedToPointer, new WarningMessage(App.ProductName + " has converted this array to a pointer. You will need to call 'delete[]' where appropriate:", WarningCategory.Warning, true));
        messages.Add(WarningKind.NoEquivalentToFinallyClause, new WarningMessage("There is no C++ equivalent to the exception 'finally' clause:", WarningCategory.ToDo, false));
        messages.Add(WarningKind.CantUseSharedThisPointerInConstructor, new WarningMessage("You cannot use 'shared_from_this' in a constructor:", WarningCategory.ToDo, false));
        // Like the ArrayConvertedToPointer entry, this text is built once from
        // RectangularVectorsHelper.ClassName and App.SourceLanguageName at registration time.
        messages.Add(WarningKind.RectangularVectorInitialization, new WarningMessage("The following call to the '" + RectangularVectorsHelper.ClassName + "' helper class reproduces the rectangular array initialization that is automatic in " + App.SourceLanguageName + ":", WarningCategory.Note, true));
    }
}
