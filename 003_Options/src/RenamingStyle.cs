/*
 * Public casing styles with None last, so default(RenamingStyle) is LowerCamelCase.
 */
#nullable disable

public enum RenamingStyle
{
	LowerCamelCase,
	UpperCamelCase,
	SnakeCase,
	AllCaps,
	None
}
