using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// The type tables that the static constructor of ExpressionLibrary fills from the App flags.
/// </summary>
internal static partial class ExpressionLibrary
{
    private static readonly Dictionary<string, PrimitiveType> CPlusDestinationTypes, PythonDestinationTypes, CSharpSourceTypes, CSharpDestinationTypes, JavaSourceTypes, JavaDestinationTypes, VBSourceTypes, VBDestinationTypes, PrimitiveTypeCache, QualifiedSystemTypes;
    private static readonly List<string> IntegerProperties, StringProperties, StringMethodsWithoutArguments, StringMethodsWithArguments, BooleanProperties, BooleanMethods;
    private static readonly List<KnownMember> KnownMembers;
    private static readonly HashSet<string> ArgumentTypedMathMethods, _g3514, FloatingMathMethods, DecimalMathMethods, SignedIntegerMathMethods, UnsignedIntegerMathMethods;
    private static readonly Dictionary<string, _g355> DestinationTypeCache, SourceTypeCache, _g3522, _g3523;
    private static readonly List<string> DoubleSpellings, FloatSpellings, DecimalSpellings, SByteSpellings, ShortSpellings, IntSpellings, LongSpellings, ByteSpellings, UnsignedShortSpellings, UnsignedIntSpellings, UnsignedLongSpellings;
    private static readonly char[] SignCharacters;
    private static readonly bool InvolvesDotNet;

    /// <summary>
    /// A member of a library type whose result type is known: a method, or a property.
    /// </summary>
    private sealed class KnownMember
    {
        public readonly string Name;
        public readonly PrimitiveType Type;
        public readonly bool IsProperty;

        public KnownMember(string name, PrimitiveType type, bool isProperty)
        {
            Name = name;
            Type = type;
            IsProperty = isProperty;
        }
    }
}

internal static partial class ExpressionLibrary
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
    private static string GetTypeNameInLanguage(PrimitiveType type, SourceLanguage language) =>
        typeNames.TryGetValue(language, out string[] names) ? names[(int)type] : typeNames[SourceLanguage.CSharpCode][(int)type];

    /// <summary>
    /// The name of the type in the target language.
    /// </summary>
    internal static string GetTypeName(PrimitiveType type) => GetTypeNameInLanguage(type, App.DestinationProgrammingLanguage);

    /// <summary>
    /// The primitive type that a type name stands for in any of the filled tables, or None.
    /// </summary>
    public static PrimitiveType GetPrimitiveType(string typeName)
    {
        typeName = typeName.Trim();
        foreach (Dictionary<string, PrimitiveType> table in new[] { CPlusDestinationTypes, PythonDestinationTypes, CSharpSourceTypes, CSharpDestinationTypes, JavaSourceTypes, JavaDestinationTypes, VBSourceTypes, VBDestinationTypes, QualifiedSystemTypes })
        {
            if (table.TryGetValue(typeName, out PrimitiveType type))
                return type;
        }
        return PrimitiveType.None;
    }

    public static bool IsPrimitiveType(string typeName) => GetPrimitiveType(typeName) != PrimitiveType.None;

    /// <summary>
    /// A type name that is called like a constructor: a primitive or a registered type.
    /// </summary>
    public static bool IsPrimitiveOrRegisteredType(string typeName) => IsPrimitiveType(typeName) || TypeRegistry.Instance.IsCustomType(typeName);

    public static bool IsNumericType(PrimitiveType type) => Array.IndexOf(numericTypes, type) > -1;

    public static bool IsNumericType(string typeName) => IsNumericType(GetPrimitiveType(typeName));

    /// <summary>
    /// An integral value converts to a floating one without a cast.
    /// </summary>
    private static bool IsIntegral(PrimitiveType type) => Array.IndexOf(integralTypes, type) > -1;

    private static bool IsFloating(PrimitiveType type) => Array.IndexOf(floatingTypes, type) > -1;

    /// <summary>
    /// The type of two numeric operands together: the wider one.
    /// </summary>
    private static PrimitiveType GetWiderType(PrimitiveType first, PrimitiveType second)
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

    private static void WidenCommonType(PrimitiveType operandType, ref PrimitiveType commonType)
    {
        PrimitiveType wider = commonType == PrimitiveType.None ? operandType : GetWiderType(commonType, operandType);
        // A signed operand with UnsignedInt widens to Long, whichever side it is on.
        commonType = wider == PrimitiveType.UnsignedInt && (commonType is PrimitiveType.SByte or PrimitiveType.Short or PrimitiveType.Int || operandType is PrimitiveType.SByte or PrimitiveType.Short or PrimitiveType.Int) ? PrimitiveType.Long : wider;
    }

    /// <summary>
    /// A numeric type, nullable or not.
    /// </summary>
    private static bool IsPossiblyNullableNumericType(string typeName, string modifiers) => IsNumericType(typeName) && (modifiers.Length == 0 || modifiers == "?");

    /// <summary>
    /// The type of an integer literal without a suffix: int, or long when it does not fit.
    /// </summary>
    private static PrimitiveType GetIntegerLiteralType(string expression) =>
        long.TryParse(expression.Trim(), out long value) ? (value > int.MaxValue || value < int.MinValue ? PrimitiveType.Long : PrimitiveType.Int) : PrimitiveType.None;

    /// <summary>
    /// The type of a literal, or None.
    /// </summary>
    private static PrimitiveType GetLiteralType(string expression) => _g2653._g2655(expression, out PrimitiveType type) ? type : PrimitiveType.None;

    /// <summary>
    /// The type of an expression, or None.
    /// </summary>
    public static PrimitiveType GetPrimitiveTypeOfExpression(string expression) => Copyright_LorriVik_g3586(expression.Trim(), false);

    /// <summary>
    /// The declared type of an expression (a variable, a member, a call), or "".
    /// </summary>
    public static string GetDeclaredType(string expression, bool typeOnly) =>
        TryGetExpressionType(expression, out string type, out string modifiers, out string suffix) ? (typeOnly ? type : type + modifiers + suffix) : "";

    /// <summary>
    /// A construction ("new T(...)", "new T[n]") has the type it constructs.
    /// </summary>
    private static bool TryGetConstructionType(string expression, out string type, out string modifiers, out string suffix)
    {
        Match match = Regex.Match(expression.Trim(), @"^new\s+([\w.:]+(?:\s*<.*>)?)\s*(\(.*\)|\[.*\](\s*\{.*\})?|\{.*\})$");
        type = match.Success ? match.Groups[1].Value.Trim() : "";
        modifiers = "";
        suffix = match.Success && match.Groups[2].Value.StartsWith("[") ? StringUtils.KeepOnlyChars(match.Groups[2].Value.Split('{')[0], "[],") : "";
        return match.Success;
    }
}
