/// <summary>
/// Public list of six code kinds; VBCode has value zero and FooCode value five.
/// </summary>
public enum CodeType
{
	VBCode,
	CPlusCode,
	JavaCode,
	CSharpCode,
	PythonCode,
	FooCode
}
