/// <summary>
/// How a second scope relates to a first; SameScope is the default value.
/// </summary>
internal enum MacroPosition
{
	SameScope,
	SecondIsOutsideOfFirst,
	SecondIsNestedWithinFirst
}
