#if ENUM_COPIES // twin of NamingCase (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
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
#endif

#if ENUM_COPIES // twin of CommentingOption (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
internal enum CommentKind
{
	Note,
	Warning,
	ToDo
}
#endif

#if ENUM_COPIES // twin of TypeClassification (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
internal enum TypeCategory
{
	None,
	FundamentalType,
	EnumType,
	TemplateTypeParameter,
	ClassicUserDefinedType,
	FunctionPointerType
}
#endif

#if ENUM_COPIES // twin of InheritanceAccess (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
internal enum InheritanceKind
{
	NotApplicable,
	PrivateInheritance,
	PublicInheritance,
	ProtectedInheritance
}
#endif
