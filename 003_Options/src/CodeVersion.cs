/// <summary>
/// Two-way choice between OriginalCode and ConvertedCode; the default is OriginalCode.
/// </summary>
internal enum CodeVersion
{
	OriginalCode,
	ConvertedCode
}
