/// <summary>
/// Fifteen header kinds; Other has value zero, so an unset value reads as Other.
/// </summary>
internal enum HeaderType
{
	Other,
	APIDeclaration,
	FunctionPointer,
	DeclspecProperty,
	NamespaceAlias,
	NamespaceStatement,
	AbstractMethodHeader,
	MethodHeader,
	MethodHeaderDeclaration,
	ClassHeader,
	StructureHeader,
	EnumHeader,
	FieldDeclaration,
	AccessRedeclaration,
	UnionHeader
}
