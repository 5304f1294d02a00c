/// <summary>
/// Categories of type, with None first and so the default value.
/// </summary>
internal enum TypeCategory { None, FundamentalType, EnumType, TemplateTypeParameter, ClassicUserDefinedType, FunctionPointerType };
