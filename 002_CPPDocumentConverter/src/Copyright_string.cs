/// <summary>
/// None is last, so an unset CapitalizationStyle defaults to LowerCamelCase, not None.
/// </summary>
internal enum CapitalizationStyle
{
	LowerCamelCase,
	UpperCamelCase,
	SnakeCase,
	AllCaps,
	None
}

internal enum CommentKind
{
	Note,
	Warning,
	ToDo
}

internal enum TypeCategory
{
	None,
	FundamentalType,
	EnumType,
	TemplateTypeParameter,
	ClassicUserDefinedType,
	FunctionPointerType
}

internal enum InheritanceKind
{
	NotApplicable,
	PrivateInheritance,
	PublicInheritance,
	ProtectedInheritance
}
