/// <summary>
/// None or one of two method-name corrections; None is the default.
/// </summary>
internal enum ConvertedMethodCorrection
{
	None,
	MemberNamedSameAsNestedType,
	MethodSameNameAsChangedMethodName
}
