namespace CSharpToCPlusPlus;
/// <summary>
/// A pattern for the names of types, with the way parameters of
/// matching types are converted.
/// </summary>
public sealed class ConstObjectParametersAdd
{
	/// <summary>
	/// Pattern to match to the type name.
	/// </summary>
	public readonly string Pattern;
	/// <summary>
	/// True if the type becomes a pointer (non-const) in the C++ conversion.
	/// </summary>
	public readonly bool Pointer;
	/// <summary>
	/// True if the type becomes a shared pointer in the C++ conversion.
	/// </summary>
	public readonly bool SharedPointer;
	/// <summary>
	/// True if the type becomes a pointer (non-const) in the C++/CLI conversion.
	/// </summary>
	public readonly bool CliPointer;

	/// <summary>
	/// Instantiate the object.
	/// </summary>
	/// <param name="pattern">Pattern to match to the type name.</param>
	/// <param name="pointer">True if the type becomes a pointer (non-const) in the C++ conversion.</param>
	/// <param name="sharedPointer">True if the type becomes a shared pointer in the C++ conversion.</param>
	/// <param name="cliPointer">True if the type becomes a pointer (non-const) in the C++/CLI conversion.</param>
	public ConstObjectParametersAdd(string pattern, bool pointer, bool sharedPointer, bool cliPointer)
	{
		Pattern = pattern;
		Pointer = pointer;
		SharedPointer = sharedPointer;
		CliPointer = cliPointer;
	}

	/// <summary>
	/// Checks the name of the given type against the pattern.
	/// </summary>
	/// <param name="typeName"></param>
	/// <returns></returns>
	public bool Matches(string typeName)
	{
		// An exact name match always counts. A wildcard pattern match is tried only for patterns
		// that contain a '.'.
		if (Pattern == typeName || Pattern.IndexOf('.') > -1 && TypeMappings.MatchesPattern(typeName, Pattern))
		{
			return true;
		}
		return false;
	}

	public bool Matches(string typeName, out bool pointer, out bool sharedPointer)
	{
		if (Matches(typeName))
		{
			pointer = Pointer;
			sharedPointer = SharedPointer;
			return true;
		}
		// When there is no match, the out values are always false.
		pointer = false;
		sharedPointer = false;
		return false;
	}

	public bool Matches(string typeName, out bool cliPointer)
	{
		if (Matches(typeName))
		{
			cliPointer = CliPointer;
			return true;
		}
		cliPointer = false;
		return false;
	}
}
