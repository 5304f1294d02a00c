using System.Text.RegularExpressions;
namespace CSharpToCPlusPlus;

internal static class TypeMappings
{
	/// <summary>
	/// True when the type name matches the pattern, in which '*' stands for any run of characters.
	/// </summary>
	public static bool MatchesPattern(string typeName, string pattern)
	{
		return Regex.IsMatch(typeName, "^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$");
	}
}
