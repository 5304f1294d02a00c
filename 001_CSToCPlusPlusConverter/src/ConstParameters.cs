namespace CSharpToCPlusPlus;
public static class ConstParameters
{
	/// <summary>
	/// Checks a list of types to determine if they are to be
	/// converted as non-const pointer or shared pointer objects.
	/// </summary>
	/// <param name="typeName">Name of the type.</param>
	/// <param name="pointer">On return, true if the type is a pointer.</param>
	/// <param name="sharedPointer">On return, true if the type becomes a shared pointer.</param>
	/// <returns>True if the type is in the list; otherwise false.</returns>
	public static bool FindPointerType(string typeName, out bool pointer, out bool sharedPointer)
	{
		// The first matching table entry decides the result, so the order of the entries matters.
		foreach (ConstObjectParametersAdd project in ConversionTables.ConstObjectParameterTypes)
		{
			if (project.Matches(typeName, out pointer, out sharedPointer))
			{
				return true;
			}
		}
		pointer = false;
		sharedPointer = false;
		return false;
	}

	/// <summary>
	/// Returns the note text for the current source language, or an empty string for any other
	/// language.
	/// </summary>
	public static string ParametersConstText(bool capitalized)
	{
		if (App.IsCSharp)
		{
			if (capitalized)
			{
				return "Non-ref Parameters are 'const'";
			}
			else
			{
				return "Non-ref parameters are 'const'";
			}
		}
		else if (App.IsJava)
		{
			return "Parameters are 'const'";
		}
		return "";
	}

	/// <summary>
	/// Checks a list of types to determine if they are to be
	/// converted as non-const pointer objects.
	/// </summary>
	/// <param name="typeName">Name of the type.</param>
	/// <returns>True if the type is in the list; otherwise false.</returns>
	public static bool IsListed(string typeName)
	{
		foreach (ConstObjectParametersAdd project in ConversionTables.ConstObjectParameterTypes)
		{
			if (project.Matches(typeName))
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Checks a list of types to determine if they are to be
	/// converted as non-const pointer objects in C++/CLI conversions.
	/// </summary>
	/// <param name="typeName">Name of the type.</param>
	/// <returns>True if the type is a pointer.</returns>
	public static bool IsCliPointer(string typeName)
	{
		foreach (ConstObjectParametersAdd cs in ConversionTables.ConstObjectParameterTypes)
		{
			// The first match returns its C++/CLI flag, even when that flag is false, and later
			// entries are not checked.
			if (cs.Matches(typeName, out bool proj))
			{
				return proj;
			}
		}
		return false;
	}
}
