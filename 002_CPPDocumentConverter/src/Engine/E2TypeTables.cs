using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// The type tables that the static constructor of _g3489 fills from the App flags.
/// </summary>
internal static partial class _g3489
{
    private static readonly Dictionary<string, PrimitiveType> _g3498, _g3499, _g3500, Copyright_LorriVik_g3501, _g3502, _g3503, _g3504, _g3505, _g3519, _g3565;
    private static readonly List<string> Copyright_LorriVik_g3506, _g3508, _g3509, _g3510, Copyright_LorriVik_g3511, _g3512;
    private static readonly List<_g3524> _g3507;
    private static readonly HashSet<string> _g3513, _g3514, _g3515, Copyright_LorriVik_g3516, _g3517, _g3518;
    private static readonly Dictionary<string, _g355> _g3520, Copyright_LorriVik_g3521, _g3522, _g3523;
    private static readonly List<string> _g3575, Copyright_LorriVik_g3576, _g3577, _g3578, _g3579, _g3580, Copyright_LorriVik_g3581, _g3582, _g3583, _g3584, _g3585;
    private static readonly char[] _g3593;
    private static readonly bool _g3528;

    /// <summary>
    /// A member of a library type whose result type is known: a method, or a property.
    /// </summary>
    private sealed class _g3524
    {
        public readonly string Name;
        public readonly PrimitiveType Type;
        public readonly bool IsProperty;

        public _g3524(string name, PrimitiveType type, bool isProperty)
        {
            Name = name;
            Type = type;
            IsProperty = isProperty;
        }
    }
}

internal static partial class _g3489
{
    private static readonly PrimitiveType[] numericTypes = { PrimitiveType.Int, PrimitiveType.Long, PrimitiveType.Short, PrimitiveType.Byte, PrimitiveType.SByte, PrimitiveType.Double, PrimitiveType.Float, PrimitiveType.Decimal, PrimitiveType.UnsignedInt, PrimitiveType.UnsignedLong, PrimitiveType.UnsignedShort };

    private static readonly PrimitiveType[] integralTypes = { PrimitiveType.Int, PrimitiveType.Long, PrimitiveType.Short, PrimitiveType.Byte, PrimitiveType.SByte, PrimitiveType.Char, PrimitiveType.UnsignedInt, PrimitiveType.UnsignedLong, PrimitiveType.UnsignedShort };

    private static readonly PrimitiveType[] floatingTypes = { PrimitiveType.Double, PrimitiveType.Float, PrimitiveType.Decimal };

    /// <summary>
    /// The names of the primitive types in each language, in the order of the PrimitiveType values.
    /// </summary>
    private static readonly Dictionary<SourceLanguage, string[]> typeNames = new Dictionary<SourceLanguage, string[]>
    {
        { SourceLanguage.CSharpCode, new[] { "", "int", "long", "short", "byte", "sbyte", "double", "float", "decimal", "char", "string", "bool", "uint", "ulong", "ushort", "IntPtr", "UIntPtr", "DateTime", "object" } },
        { SourceLanguage.VBCode, new[] { "", "Integer", "Long", "Short", "Byte", "SByte", "Double", "Single", "Decimal", "Char", "String", "Boolean", "UInteger", "ULong", "UShort", "IntPtr", "UIntPtr", "Date", "Object" } },
        { SourceLanguage.JavaCode, new[] { "", "int", "long", "short", "byte", "byte", "double", "float", "java.math.BigDecimal", "char", "String", "boolean", "int", "long", "short", "long", "long", "java.time.LocalDateTime", "Object" } },
        { SourceLanguage.CPlusCode, new[] { "", "int", "long long", "short", "unsigned char", "signed char", "double", "float", "long double", "wchar_t", "std::wstring", "bool", "unsigned int", "unsigned long long", "unsigned short", "intptr_t", "uintptr_t", "std::tm", "std::any" } },
        { SourceLanguage.PythonCode, new[] { "", "int", "int", "int", "int", "int", "float", "float", "float", "str", "str", "bool", "int", "int", "int", "int", "int", "datetime", "object" } },
    };

    /// <summary>
    /// The name of the type in the language.
    /// </summary>
    private static string _g3570(PrimitiveType type, SourceLanguage language) =>
        typeNames.TryGetValue(language, out string[] names) ? names[(int)type] : typeNames[SourceLanguage.CSharpCode][(int)type];

    /// <summary>
    /// The name of the type in the target language.
    /// </summary>
    internal static string _g3569(PrimitiveType type) => _g3570(type, App._g100);

    /// <summary>
    /// The primitive type that a type name stands for in any of the filled tables, or None.
    /// </summary>
    public static PrimitiveType _g3564(string typeName)
    {
        typeName = typeName.Trim();
        foreach (Dictionary<string, PrimitiveType> table in new[] { _g3498, _g3499, _g3500, Copyright_LorriVik_g3501, _g3502, _g3503, _g3504, _g3505, _g3565 })
        {
            if (table.TryGetValue(typeName, out PrimitiveType type))
                return type;
        }
        return PrimitiveType.None;
    }

    public static bool Copyright_LorriVik_g3561(string typeName) => _g3564(typeName) != PrimitiveType.None;

    /// <summary>
    /// A type name that is called like a constructor: a primitive or a registered type.
    /// </summary>
    public static bool _g3562(string typeName) => Copyright_LorriVik_g3561(typeName) || _g4084._g3984._g3105(typeName);

    public static bool _g3550(PrimitiveType type) => Array.IndexOf(numericTypes, type) > -1;

    public static bool _g3550(string typeName) => _g3550(_g3564(typeName));



    /// <summary>
    /// An integral value converts to a floating one without a cast.
    /// </summary>
    private static bool _g3560(PrimitiveType type) => Array.IndexOf(integralTypes, type) > -1;

    private static bool _g3559(PrimitiveType type) => Array.IndexOf(floatingTypes, type) > -1;


    /// <summary>
    /// The type of two numeric operands together: the wider one.
    /// </summary>
    private static PrimitiveType _g3547(PrimitiveType first, PrimitiveType second)
    {
        if (first == second)
            return first;
        foreach (PrimitiveType type in new[] { PrimitiveType.Decimal, PrimitiveType.Double, PrimitiveType.Float, PrimitiveType.UnsignedLong, PrimitiveType.Long, PrimitiveType.UnsignedInt })
        {
            if (first == type || second == type)
                return type;
        }
        return PrimitiveType.Int;
    }

    private static void Copyright_LorriVik_g3546(PrimitiveType operandType, ref PrimitiveType commonType)
    {
        PrimitiveType wider = commonType == PrimitiveType.None ? operandType : _g3547(commonType, operandType);
        // A signed operand with UnsignedInt widens to Long, whichever side it is on.
        commonType = wider == PrimitiveType.UnsignedInt && (commonType is PrimitiveType.SByte or PrimitiveType.Short or PrimitiveType.Int || operandType is PrimitiveType.SByte or PrimitiveType.Short or PrimitiveType.Int) ? PrimitiveType.Long : wider;
    }

    /// <summary>
    /// A numeric type, nullable or not.
    /// </summary>
    private static bool Copyright_LorriVik_g3616(string typeName, string modifiers) => _g3550(typeName) && (modifiers.Length == 0 || modifiers == "?");

    /// <summary>
    /// The type of an integer literal without a suffix: int, or long when it does not fit.
    /// </summary>
    private static PrimitiveType Copyright_LorriVik_g3571(string expression) =>
        long.TryParse(expression.Trim(), out long value) ? (value > int.MaxValue || value < int.MinValue ? PrimitiveType.Long : PrimitiveType.Int) : PrimitiveType.None;

    /// <summary>
    /// The type of a literal, or None.
    /// </summary>
    private static PrimitiveType _g3574(string expression) => _g2653._g2655(expression, out PrimitiveType type) ? type : PrimitiveType.None;

    /// <summary>
    /// The type of an expression, or None.
    /// </summary>
    public static PrimitiveType _g3573(string expression) => Copyright_LorriVik_g3586(expression.Trim(), false);

    /// <summary>
    /// The declared type of an expression (a variable, a member, a call), or "".
    /// </summary>
    public static string _g3118(string expression, bool typeOnly) =>
        _g3120(expression, out string type, out string modifiers, out string suffix) ? (typeOnly ? type : type + modifiers + suffix) : "";

    /// <summary>
    /// A construction ("new T(...)", "new T[n]") has the type it constructs.
    /// </summary>
    private static bool _g3599(string expression, out string type, out string modifiers, out string suffix)
    {
        Match match = Regex.Match(expression.Trim(), @"^new\s+([\w.:]+(?:\s*<.*>)?)\s*(\(.*\)|\[.*\](\s*\{.*\})?|\{.*\})$");
        type = match.Success ? match.Groups[1].Value.Trim() : "";
        modifiers = "";
        suffix = match.Success && match.Groups[2].Value.StartsWith("[") ? StringUtils._g3042(match.Groups[2].Value.Split('{')[0], "[],") : "";
        return match.Success;
    }
}
