// The members of TypeHelper that part 001 calls.
using System.Collections.Generic;
using System.Linq;

internal static partial class TypeHelper
{
    private static readonly HashSet<string> FundamentalTypeNames = new HashSet<string> { "bool", "char", "wchar_t", "char8_t", "char16_t", "char32_t", "short", "int", "long", "float", "double", "signed", "unsigned", "std::int8_t", "std::int16_t", "std::int32_t", "std::int64_t", "std::uint8_t", "std::uint16_t", "std::uint32_t", "std::uint64_t", "byte", "sbyte", "ushort", "uint", "ulong", "decimal" };

    /// <summary>
    /// True for a C# or C++ built-in arithmetic, character or boolean type, also when written with
    /// several words ("unsigned long long").
    /// </summary>
    public static bool IsFundamentalType(string typeName) => typeName.Trim().Split(' ').All(FundamentalTypeNames.Contains);
}
