/// <summary>
/// An immutable pairing of a type name with its parameter count.
/// </summary>
internal sealed class TypeNameInfo
{
	public readonly string Name;

	public readonly int ParameterCount;

	public TypeNameInfo(string name, int parameterCount)
	{
		Name = name;
		ParameterCount = parameterCount;
	}
}
