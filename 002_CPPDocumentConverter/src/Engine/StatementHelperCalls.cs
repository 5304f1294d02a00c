// The names that StatementHelper calls.
global using CodeText = StringUtils;
global using BasicType = PrimitiveType;
using System.Collections.Generic;

internal static partial class StringUtils
{
	public static int IndexOfWord(string text, string word) => IndexOfWord(text, word, 0, true);

	public static bool StartsWithText(string text, string start) => StartsWithOrdinal(text, start);

	public static char PreviousNonSpaceChar(string text, int index)
	{
		while (index >= 0 && char.IsWhiteSpace(text[index]))
			index--;
		return index < 0 ? '\0' : text[index];
	}
}

namespace CPlusPlusToCSharpConverter
{
	public static partial class App
	{
		public static bool IsCSharp => TargetIsCSharp;

		public static bool IsVisualBasic => TargetIsVB;
	}
}

namespace Options
{
	internal static partial class Current
	{
		public static bool UseTargetTypedNew => CSharpOutputOptions.UseTargetTypedNew;
	}
}

internal static partial class TypeHelper
{
	public static bool IsIntegralType(PrimitiveType type) => ExpressionLibrary.IsIntegralType(type);

	public static PrimitiveType GetBasicType(string typeName) => ExpressionLibrary.GetPrimitiveType(typeName);
}

internal static partial class ExpressionLibrary
{
	internal static bool IsIntegralType(PrimitiveType type) => IsIntegral(type);
}

/// <summary>
/// The names of the enums that the line pass met.
/// </summary>
internal static partial class ConversionState
{
	public static readonly HashSet<string> EnumNames = new HashSet<string>();
}

/// <summary>
/// Where a type name stands among the types that the options convert to structs, and among the value types.
/// </summary>
internal sealed class TypeLookup
{
	public readonly int StructIndex, ValueTypeIndex;

	public TypeLookup(string typeName, string scope)
	{
		StructIndex = new List<string>(WelvaRex.TypesConvertingToStructs).IndexOf(typeName);
		ValueTypeIndex = TypeRegistry.IsValueType(typeName) ? 0 : -1;
	}
}
