/*
 * Fills the caller's table, which maps each NoteType to its message text, a NoteCategory and a
 * boolean flag. The general, type and member note helpers run first, and then entries are added
 * here for C++ constructs that need a note, task or warning in C#. Dictionary.Add throws on a
 * duplicate key, so each NoteType may be added by only one of these sources. Calling AddNotes
 * twice on the same dictionary throws.
 */
using System.Collections.Generic;

internal static class ConversionNotes
{
	public static void AddNotes(Dictionary<NoteType, NoteDefinition> notes)
	{
		GeneralNotes.AddCommonNotes(notes);
		TypeNotes.AddNotes(notes);
		MemberNotes.AddNotes(notes);
		// Among the entries added here, Note is used for naming conflicts and static-local
		// handling, Warning only for throw clauses, and Task for the rest.
		notes.Add(NoteType.MembersCannotBeNamedSameAsEnclosingType, new NoteDefinition("Members cannot have the same name as their enclosing type:", NoteCategory.Note, false));
		notes.Add(NoteType.FieldNameConflictsWithMethodName, new NoteDefinition("Field name conflicts with a method name of the current type:", NoteCategory.Note, false));
		notes.Add(NoteType.MethodNameConflictsWithOtherMethodName, new NoteDefinition("Method name conflicts with another method's changed name:", NoteCategory.Note, false));
		notes.Add(NoteType.ComparisonInvolvingNullableTypeInstances, new NoteDefinition("Comparisons involving nullable type instances will need to be rewritten since comparison rules are different between C++ optional and System.Nullable:", NoteCategory.Task, false));
		notes.Add(NoteType.CannotAssignLambdaToVar, new NoteDefinition("Lambda expressions cannot be assigned to 'var':", NoteCategory.Task, false));
		notes.Add(NoteType.NoEquivalentToVolatileVariables, new NoteDefinition("'volatile' has a different meaning in C#:", NoteCategory.Task, true));
		notes.Add(NoteType.TestForThisDefineOccursBeforeTheDefine, new NoteDefinition("A test for this #define occurs before this statement, so this statement cannot be moved to the top of the file:", NoteCategory.Task, false));
		notes.Add(NoteType.StaticLocalVariableMoved, new NoteDefinition("This static local variable declaration (not allowed in C#) has been moved just prior to the method:", NoteCategory.Note, false));
		notes.Add(NoteType.StaticLocalVariable, new NoteDefinition("This was formerly a static local variable declaration (not allowed in C#):", NoteCategory.Note, false));
		notes.Add(NoteType.MethodThrowClause, new NoteDefinition("Throw clauses are not available in C#:", NoteCategory.Warning, true));
		notes.Add(NoteType.PragmaDirective, new NoteDefinition("There is no equivalent to most C++ 'pragma' directives in C#:", NoteCategory.Task, false));
		notes.Add(NoteType.UsingDirective, new NoteDefinition("Instead of '#using', in C# add a project reference:", NoteCategory.Task, false));
		notes.Add(NoteType.SettingOrComparingDefineConstants, new NoteDefinition("C# does not allow setting or comparing #define constants:", NoteCategory.Task, false));
		notes.Add(NoteType.FallThroughFromNonEmptyCase, new NoteDefinition("C# does not allow fall-through from a non-empty 'case':", NoteCategory.Task, false));
		notes.Add(NoteType.OperatorCannotBeOverloaded, new NoteDefinition("The ... operator cannot be overloaded in C#:", NoteCategory.Task, false));
	}
}
