/////////////////////////////////////////////////////////////////////////////////////////////
// enums
/////////////////////////////////////////////////////////////////////////////////////////////

internal enum StatementKind { Other, APIDeclaration, FunctionPointer, DeclspecProperty, NamespaceAlias, NamespaceStatement, AbstractMethodHeader, MethodHeader, MethodHeaderDeclaration, ClassHeader, StructureHeader, EnumHeader, FieldDeclaration, AccessRedeclaration, UnionHeader };
