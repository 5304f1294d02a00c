/// <summary>
/// Five small enums classify types, naming styles, code origin, members and identifiers.
/// </summary>
internal enum TypeKind { ClassType, InterfaceType, EnumType, DelegateType, None };

internal enum NamingConvention { LowerCamelCase, UpperCamelCase, SnakeCase, AllCaps, None };

internal enum CodeOrigin { UserCode, CustomAssemblyCode, SystemAssemblyCode };

internal enum MemberKind { None, Fields, Methods, Properties };

/// <summary>
/// None is last here, so a default value is PrivateField, not None.
/// </summary>
internal enum IdentifierKind { PrivateField, NonPrivateField, Method, Local, None };
