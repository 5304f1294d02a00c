/// <summary>
/// None plus five member kinds; None is zero and therefore the default.
/// </summary>
internal enum NamespaceMemberType
{
	None,
	FundamentalType,
	EnumType,
	TemplateTypeParameter,
	ClassicUserDefinedType,
	FunctionPointerType
}
