/*
 * Maps type names written in the source or target language onto VariableTypeEnum kinds and back,
 * and answers classification questions about those kinds. Most methods that take a name first
 * resolve it through GetVariableType, which picks lookup tables by the App language flags in a
 * fixed order, and then defer to the overload that takes the enum. GetTypeName goes the other way,
 * rendering a kind as the spelling used by a given CodeLanguage, and GetSystemTypeName renders it
 * as a System-qualified .NET name. Other helpers infer a kind from an expression or from numeric
 * literal text, and combine two integer kinds by rank. Many results depend on the App flags at
 * call time, so the same text can classify differently under different conversions.
 */
using System;

internal static partial class TypeHelper
{
    /// <summary>
    /// Folds an operand's integer kind into a running result kind, ranking UnsignedLong above Long
    /// above UnsignedInt and otherwise falling back to Int, as C# arithmetic promotion does.
    /// Example: result Byte with operand Short reaches the last line and becomes Int; result
    /// UnsignedInt with operand Int becomes Long, since neither 32-bit kind holds the other's full
    /// range.
    /// </summary>
    private static void PromoteIntegerType(VariableTypeEnum operandType, ref VariableTypeEnum resultType)
    {
        // This test comes before any operand test, so an UnsignedLong result is never lowered by a
        // narrower operand.
        if (resultType == VariableTypeEnum.UnsignedLong)
            return;

        if (operandType == VariableTypeEnum.UnsignedLong)
        {
            resultType = VariableTypeEnum.UnsignedLong;
            return;
        }

        // Reached only when neither side is UnsignedLong; a Long result stays Long even against an
        // UnsignedInt operand.
        if (resultType == VariableTypeEnum.Long)
            return;

        if (operandType == VariableTypeEnum.Long)
        {
            resultType = VariableTypeEnum.Long;
            return;
        }

        // An UnsignedInt result widens to Long only against a signed operand of 32 bits or fewer;
        // against Byte, UnsignedShort or UnsignedInt it stays UnsignedInt.
        if (resultType == VariableTypeEnum.UnsignedInt)
        {
            if (operandType == VariableTypeEnum.SByte || operandType == VariableTypeEnum.Short || operandType == VariableTypeEnum.Int)
                resultType = VariableTypeEnum.Long;
            return;
        }

        // Mirror of the previous case with the roles swapped: a signed result of 32 bits or fewer
        // meeting UnsignedInt becomes Long, while an unsigned or non-integer result takes
        // UnsignedInt.
        if (operandType == VariableTypeEnum.UnsignedInt)
        {
            if (resultType == VariableTypeEnum.SByte || resultType == VariableTypeEnum.Short || resultType == VariableTypeEnum.Int)
                resultType = VariableTypeEnum.Long;
            else
                resultType = VariableTypeEnum.UnsignedInt;
            return;
        }

        // Every remaining pairing lands here, e.g. Byte with UnsignedShort yields Int rather than
        // UnsignedShort.
        resultType = VariableTypeEnum.Int;
    }

    /// <summary>
    /// Returns whichever argument ranks higher in the fixed order UnsignedLong, Long, UnsignedInt,
    /// Int, UnsignedShort, Short, Byte, SByte, testing both arguments at each rank. Unlike
    /// PromoteIntegerType it never widens to a third kind: UnsignedInt with Int gives UnsignedInt,
    /// and Byte with SByte gives Byte.
    /// </summary>
    public static VariableTypeEnum GetLargerIntegerType(VariableTypeEnum firstType, VariableTypeEnum secondType)
    {
        if (firstType == VariableTypeEnum.UnsignedLong || secondType == VariableTypeEnum.UnsignedLong)
            return VariableTypeEnum.UnsignedLong;
        if (firstType == VariableTypeEnum.Long || secondType == VariableTypeEnum.Long)
            return VariableTypeEnum.Long;
        if (firstType == VariableTypeEnum.UnsignedInt || secondType == VariableTypeEnum.UnsignedInt)
            return VariableTypeEnum.UnsignedInt;
        if (firstType == VariableTypeEnum.Int || secondType == VariableTypeEnum.Int)
            return VariableTypeEnum.Int;
        if (firstType == VariableTypeEnum.UnsignedShort || secondType == VariableTypeEnum.UnsignedShort)
            return VariableTypeEnum.UnsignedShort;
        if (firstType == VariableTypeEnum.Short || secondType == VariableTypeEnum.Short)
            return VariableTypeEnum.Short;
        if (firstType == VariableTypeEnum.Byte || secondType == VariableTypeEnum.Byte)
            return VariableTypeEnum.Byte;
        if (firstType == VariableTypeEnum.SByte || secondType == VariableTypeEnum.SByte)
            return VariableTypeEnum.SByte;

        // Reached when neither argument is one of the eight integer kinds, e.g. Double with
        // Boolean yields Short.
        return VariableTypeEnum.Short;
    }

    /// <summary>
    /// Infers a kind for an expression that is a single call or a single member access. Calls
    /// ending in ')' are checked against the VariableTypeLists entries using the text before the
    /// matching open paren; other text matches when it ends in "." plus one of IntegerPropertyNames
    /// and the part before it is not a declared type. Comparison, assignment or logical operators
    /// anywhere in the text reject the match, because the expression is then a compound rather than
    /// one member.
    /// </summary>
    private static bool TryGetMemberType(string expression, out VariableTypeEnum variableType)
    {
        // Set first so that every false return leaves the out value at None.
        variableType = VariableTypeEnum.None;
        if (expression.Length == 0)
            return false;

        // Rewriting "->" to "." lets the member-suffix tests below cover both C++ access forms; it
        // changes only this local copy.
        if (App.IsCPlus)
            expression = expression.Replace("->", ".");

        if (expression[expression.Length - 1] == ')')
        {
            // For "a.Get(x)" the matching paren gives methodName "a.Get"; -1 means the parens do
            // not balance and no type is inferred.
            int openParenIndex = BracketHelper.FindOpeningParen(expression, expression.Length - 1);
            if (openParenIndex == -1)
                return false;

            string methodName = expression.Substring(0, openParenIndex);
            // Any '<' or '>' rejects, so a name carrying generic angle brackets is treated like a
            // comparison; the VB keyword tests apply only when VB is the source.
            bool hasOperators = methodName.IndexOf('<') != -1 || methodName.IndexOf('>') != -1 || methodName.IndexOf('=') != -1
                || StringHelper.IndexOfOperator(methodName, "&&", 0, false, true) != -1
                || StringHelper.IndexOfOperator(methodName, "||", 0, false, true) != -1
                || (App.FromVB && (StringHelper.IndexOfKeyword(methodName, "AndAlso", 0, true) != -1 || StringHelper.IndexOfKeyword(methodName, "OrElse", 0, true) != -1));

            if (!hasOperators)
            {
                // The first list whose Check succeeds decides the type, so the order of
                // VariableTypeLists sets precedence when two lists know the same name.
                foreach (VariableTypeList typeList in VariableTypeLists)
                {
                    if (typeList.Check(methodName, out variableType))
                        return true;
                }
            }
        }
        else
        {
            bool hasOperators = expression.IndexOf('<') != -1 || expression.IndexOf('>') != -1 || expression.IndexOf('=') != -1
                || StringHelper.IndexOfOperator(expression, "&&", 0, false, true) != -1
                || StringHelper.IndexOfOperator(expression, "||", 0, false, true) != -1
                || (App.FromVB && (StringHelper.IndexOfKeyword(expression, "AndAlso", 0, true) != -1 || StringHelper.IndexOfKeyword(expression, "OrElse", 0, true) != -1));

            if (!hasOperators)
            {
                // For a listed property name P, "items.P" yields owner "items", which then must
                // not name a declared type.
                foreach (string propertyName in IntegerPropertyNames)
                {
                    string memberAccess = "." + propertyName;
                    if (TextUtility.EndsWithOrdinal(expression, memberAccess))
                    {
                        string owner = expression.Substring(0, expression.Length - memberAccess.Length);
                        // Access through a declared type name is excluded; only an owner that is
                        // not a known type gives Int.
                        if (!CodeModel.Instance.IsDeclaredType(owner))
                        {
                            variableType = VariableTypeEnum.Int;
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Accepts anything TryGetMemberType can type, plus any expression ending in ".Value"; the
    /// inferred kind itself is discarded.
    /// </summary>
    public static bool HasKnownMemberType(string expression)
    {
        VariableTypeEnum memberType;
        if (TryGetMemberType(expression, out memberType))
            return true;

        if (TextUtility.EndsWithOrdinal(expression, ".Value"))
            return true;

        // The "->" rewrite inside TryGetMemberType does not reach this caller's string, so the C++
        // arrow form needs its own suffix test.
        if (App.IsCPlus && TextUtility.EndsWithOrdinal(expression, "->Value"))
            return true;

        return false;
    }

    public static bool IsIntegerType(string typeName)
    {
        return IsIntegerType(GetVariableType(typeName));
    }

    /// <summary>
    /// On false the out value is None even when the name resolves to a non-integer kind such as
    /// Double, so callers see only integer kinds.
    /// </summary>
    public static bool IsIntegerType(string typeName, out VariableTypeEnum variableType)
    {
        VariableTypeEnum type = GetVariableType(typeName);
        if (IsIntegerType(type))
        {
            variableType = type;
            return true;
        }

        variableType = VariableTypeEnum.None;
        return false;
    }

    /// <summary>
    /// Covers the eight signed and unsigned integer kinds; Char, IntPtr and UIntPtr are not
    /// counted.
    /// </summary>
    public static bool IsIntegerType(VariableTypeEnum variableType)
    {
        switch (variableType)
        {
            case VariableTypeEnum.Int:
            case VariableTypeEnum.Long:
            case VariableTypeEnum.Short:
            case VariableTypeEnum.Byte:
            case VariableTypeEnum.SByte:
            case VariableTypeEnum.UnsignedInt:
            case VariableTypeEnum.UnsignedLong:
            case VariableTypeEnum.UnsignedShort:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The integer kinds narrower than Int, i.e. those that PromoteIntegerType lifts to Int.
    /// </summary>
    public static bool IsSmallIntegerType(VariableTypeEnum variableType)
    {
        switch (variableType)
        {
            case VariableTypeEnum.Short:
            case VariableTypeEnum.Byte:
            case VariableTypeEnum.SByte:
            case VariableTypeEnum.UnsignedShort:
                return true;
            default:
                return false;
        }
    }

    public static bool IsSmallIntegerType(string typeName)
    {
        return IsSmallIntegerType(GetVariableType(typeName));
    }

    /// <summary>
    /// Names already starting with "System." are returned unchanged without any lookup, so an
    /// unknown "System.X" still passes through. Other names resolve through GetVariableType under
    /// the current flags, e.g. "int" with C# active gives Int and then "System.Int32"; an
    /// unresolved name gives "".
    /// </summary>
    public static string GetSystemTypeName(string typeName)
    {
        if (typeName.Length == 0)
            return "";

        // Turns "System::Int32" into "System.Int32" before the prefix test so C++ qualified names
        // are returned directly.
        if (App.IsCPlus)
            typeName = typeName.Replace("::", ".");

        if (TextUtility.StartsWithOrdinal(typeName, "System."))
            return typeName;

        switch (GetVariableType(typeName))
        {
            case VariableTypeEnum.String:
                return "System.String";
            case VariableTypeEnum.Boolean:
                return "System.Boolean";
            case VariableTypeEnum.Byte:
                return "System.Byte";
            case VariableTypeEnum.Char:
                return "System.Char";
            case VariableTypeEnum.Date:
                return "System.DateTime";
            case VariableTypeEnum.Decimal:
                return "System.Decimal";
            case VariableTypeEnum.Double:
                return "System.Double";
            case VariableTypeEnum.Float:
                return "System.Single";
            case VariableTypeEnum.Int:
                return "System.Int32";
            case VariableTypeEnum.Long:
                return "System.Int64";
            case VariableTypeEnum.Object:
                return "System.Object";
            case VariableTypeEnum.SByte:
                return "System.SByte";
            case VariableTypeEnum.Short:
                return "System.Int16";
            case VariableTypeEnum.UnsignedInt:
                return "System.UInt32";
            case VariableTypeEnum.UnsignedLong:
                return "System.UInt64";
            case VariableTypeEnum.UnsignedShort:
                return "System.UInt16";
            case VariableTypeEnum.IntPtr:
                return "System.IntPtr";
            case VariableTypeEnum.UIntPtr:
                return "System.UIntPtr";
            default:
                return "";
        }
    }

    /// <summary>
    /// With type arguments present, only a type whose name passes IsNullableTypeName is examined,
    /// and then only its first type argument; any other generic type gives false. Without arguments
    /// the name itself is tested.
    /// </summary>
    public static bool IsNativeIntType(string typeName, string typeArguments)
    {
        if (!SupportsNativeIntTypes)
            return false;

        string checkedType;
        if (typeArguments.Length > 0)
        {
            if (!IsNullableTypeName(typeName))
                return false;
            checkedType = GenericHelper.GetTypeArgument(typeArguments, 0);
        }
        else
        {
            checkedType = typeName;
        }

        return IsIntPtr(checkedType);
    }

    /// <summary>
    /// Same structure as IsNativeIntType, testing for UIntPtr instead of IntPtr.
    /// </summary>
    public static bool IsNativeUIntType(string typeName, string typeArguments)
    {
        if (!SupportsNativeIntTypes)
            return false;

        string checkedType;
        if (typeArguments.Length > 0)
        {
            if (!IsNullableTypeName(typeName))
                return false;
            checkedType = GenericHelper.GetTypeArgument(typeArguments, 0);
        }
        else
        {
            checkedType = typeName;
        }

        return IsUIntPtr(checkedType);
    }

    /// <summary>
    /// False whenever Java is the source or target or Python is the target; then both native-int
    /// checks return false before looking at the name.
    /// </summary>
    public static bool SupportsNativeIntTypes
    {
        get
        {
            return !App.FromJava && !App.ToJava && !App.ToPython;
        }
    }

    /// <summary>
    /// With VB as source the comparison ignores case, matching VB's case-insensitive identifiers;
    /// otherwise only the exact spellings "IntPtr" and "System.IntPtr" match.
    /// </summary>
    public static bool IsIntPtr(string typeName)
    {
        if (App.FromVB)
            return StringHelper.EqualsIgnoreCase(typeName, "IntPtr") || StringHelper.EqualsIgnoreCase(typeName, "System.IntPtr");

        return typeName == "IntPtr" || typeName == "System.IntPtr";
    }

    public static bool IsIntPtr(VariableTypeEnum variableType)
    {
        return variableType == VariableTypeEnum.IntPtr;
    }

    public static bool IsUIntPtr(string typeName)
    {
        if (App.FromVB)
            return StringHelper.EqualsIgnoreCase(typeName, "UIntPtr") || StringHelper.EqualsIgnoreCase(typeName, "System.UIntPtr");

        return typeName == "UIntPtr" || typeName == "System.UIntPtr";
    }

    public static bool IsUIntPtr(VariableTypeEnum variableType)
    {
        return variableType == VariableTypeEnum.UIntPtr;
    }

    public static bool IsNumericType(string typeName)
    {
        return IsNumericType(GetVariableType(typeName));
    }

    /// <summary>
    /// Numeric means the integer kinds plus Double, Float and Decimal; Char and Boolean are not
    /// numeric.
    /// </summary>
    public static bool IsNumericType(VariableTypeEnum variableType)
    {
        if (IsIntegerType(variableType))
            return true;

        return variableType == VariableTypeEnum.Double || variableType == VariableTypeEnum.Float || variableType == VariableTypeEnum.Decimal;
    }

    public static bool IsUnsignedType(string typeName)
    {
        return IsUnsignedType(GetVariableType(typeName));
    }

    /// <summary>
    /// Byte counts as unsigned while SByte does not; non-integer kinds are never unsigned.
    /// </summary>
    public static bool IsUnsignedType(VariableTypeEnum variableType)
    {
        switch (variableType)
        {
            case VariableTypeEnum.Byte:
            case VariableTypeEnum.UnsignedInt:
            case VariableTypeEnum.UnsignedLong:
            case VariableTypeEnum.UnsignedShort:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Only the signed integer kinds; Double, for instance, is neither signed-integer nor unsigned
    /// here.
    /// </summary>
    public static bool IsSignedIntegerType(VariableTypeEnum variableType)
    {
        switch (variableType)
        {
            case VariableTypeEnum.Int:
            case VariableTypeEnum.Long:
            case VariableTypeEnum.Short:
            case VariableTypeEnum.SByte:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Known means the name appears in one of the tables active for the current language flags.
    /// </summary>
    public static bool IsKnownType(string typeName)
    {
        return GetVariableType(typeName) != VariableTypeEnum.None;
    }

    public static bool IsPrimitiveType(string typeName)
    {
        return IsPrimitiveType(GetVariableType(typeName));
    }

    /// <summary>
    /// Resolves through FullLanguageTypes, so a type name from a language not in play in this
    /// conversion still counts.
    /// </summary>
    public static bool IsPrimitiveTypeInAnyLanguage(string typeName)
    {
        return IsPrimitiveType(GetVariableTypeInAnyLanguage(typeName));
    }

    /// <summary>
    /// Adds Char, Boolean, IntPtr, UIntPtr and Date to the numeric kinds; String and Object are not
    /// primitive.
    /// </summary>
    public static bool IsPrimitiveType(VariableTypeEnum variableType)
    {
        if (IsIntegerType(variableType))
            return true;

        switch (variableType)
        {
            case VariableTypeEnum.Double:
            case VariableTypeEnum.Float:
            case VariableTypeEnum.Decimal:
            case VariableTypeEnum.Char:
            case VariableTypeEnum.Boolean:
            case VariableTypeEnum.IntPtr:
            case VariableTypeEnum.UIntPtr:
            case VariableTypeEnum.Date:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Tries tables in the order VB source, VB, Python, C++, Java source, Java, C# source, C#, each
    /// only if its App flag is set; the first table holding the name wins, so when two active
    /// tables map a name differently the earlier one decides. Empty text gives None.
    /// </summary>
    public static VariableTypeEnum GetVariableType(string typeName)
    {
        if (typeName.Length == 0)
            return VariableTypeEnum.None;

        // "::" becomes "." so C++ qualified names share keys with dotted names in the tables.
        if (App.IsCPlus)
            typeName = typeName.Replace("::", ".");

        VariableTypeEnum variableType;
        if (App.FromVB && VBSourceTypes.TryGetValue(typeName, out variableType))
            return variableType;
        if (App.IsVB && VisualBasicTypes.TryGetValue(typeName, out variableType))
            return variableType;
        if (App.IsPython && PythonTypes.TryGetValue(typeName, out variableType))
            return variableType;
        if (App.IsCPlus && CPlusTypes.TryGetValue(typeName, out variableType))
            return variableType;
        if (App.FromJava && JavaSourceTypes.TryGetValue(typeName, out variableType))
            return variableType;
        if (App.IsJava && JavaTypes.TryGetValue(typeName, out variableType))
            return variableType;
        if (App.FromCSharp && CSharpSourceTypes.TryGetValue(typeName, out variableType))
            return variableType;
        if (App.IsCSharp && CSharpTypes.TryGetValue(typeName, out variableType))
            return variableType;

        return VariableTypeEnum.None;
    }

    /// <summary>
    /// Ignores the language flags apart from the C++ "::" rewrite and consults the single combined
    /// table.
    /// </summary>
    public static VariableTypeEnum GetVariableTypeInAnyLanguage(string typeName)
    {
        if (typeName.Length == 0)
            return VariableTypeEnum.None;

        if (App.IsCPlus)
            typeName = typeName.Replace("::", ".");

        VariableTypeEnum variableType;
        if (FullLanguageTypes.TryGetValue(typeName, out variableType))
            return variableType;

        return VariableTypeEnum.None;
    }

    /// <summary>
    /// Pure text check with no table lookup; the first set flag among Java, Python, C++, C# and VB
    /// returns, so later blocks are never reached once an earlier flag matches. Decimal and date
    /// spellings are not in any list here, unlike IsPrimitiveType.
    /// </summary>
    public static bool IsPrimitiveTypeName(string typeName)
    {
        if (App.IsJava)
        {
            switch (typeName)
            {
                case "int":
                case "uint":
                case "long":
                case "ulong":
                case "short":
                case "ushort":
                case "byte":
                case "sbyte":
                case "double":
                case "float":
                case "char":
                case "boolean":
                    return true;
                default:
                    return false;
            }
        }

        if (App.IsPython)
        {
            switch (typeName)
            {
                case "int":
                case "long":
                case "short":
                case "byte":
                case "sbyte":
                case "double":
                case "float":
                case "char":
                case "bool":
                    return true;
            }

            // The .NET spellings and the unsigned C# keywords count for Python only when the
            // source is a .NET language.
            if (App.FromDotNet)
            {
                switch (typeName)
                {
                    case "Int32":
                    case "System.Int32":
                    case "UInt32":
                    case "System.UInt32":
                    case "Int64":
                    case "System.Int64":
                    case "UInt64":
                    case "System.UInt64":
                    case "Int16":
                    case "System.Int16":
                    case "UInt16":
                    case "System.UInt16":
                    case "Byte":
                    case "System.Byte":
                    case "SByte":
                    case "System.SByte":
                    case "Double":
                    case "System.Double":
                    case "Single":
                    case "System.Single":
                    case "Char":
                    case "System.Char":
                    case "Boolean":
                    case "System.Boolean":
                    case "uint":
                    case "ulong":
                    case "ushort":
                        return true;
                }
            }

            // A Python name matching nothing returns false here without reaching the C++, C# or VB
            // lists.
            return false;
        }

        if (App.IsCPlus)
        {
            switch (typeName)
            {
                // The DorbevoCoreTemp names count as primitive alongside the plain C++ names.
                case "int":
                case "long":
                case "DorbevoCoreTempLong":
                case "short":
                case "byte":
                case "DorbevoCoreTempUnsignedChar":
                case "sbyte":
                case "DorbevoCoreTempSignedChar":
                case "double":
                case "float":
                case "char":
                case "wchar_t":
                case "bool":
                case "uint":
                case "DorbevoCoreTempUnsignedInt":
                case "ulong":
                case "DorbevoCoreTempUnsignedLong":
                case "ushort":
                case "DorbevoCoreTempUnsignedShort":
                    return true;
                default:
                    return false;
            }
        }

        // Each C# kind is accepted as keyword, short .NET name and System-qualified name.
        if (App.IsCSharp)
        {
            switch (typeName)
            {
                case "int":
                case "Int32":
                case "System.Int32":
                case "long":
                case "Int64":
                case "System.Int64":
                case "short":
                case "Int16":
                case "System.Int16":
                case "byte":
                case "Byte":
                case "System.Byte":
                case "sbyte":
                case "SByte":
                case "System.SByte":
                case "double":
                case "Double":
                case "System.Double":
                case "float":
                case "Single":
                case "System.Single":
                case "char":
                case "Char":
                case "System.Char":
                case "bool":
                case "Boolean":
                case "System.Boolean":
                case "uint":
                case "UInt32":
                case "System.UInt32":
                case "ulong":
                case "UInt64":
                case "System.UInt64":
                case "ushort":
                case "UInt16":
                case "System.UInt16":
                    return true;
                default:
                    return false;
            }
        }

        if (App.IsVB)
        {
            switch (typeName)
            {
                case "Integer":
                case "Int32":
                case "System.Int32":
                case "Long":
                case "Int64":
                case "System.Int64":
                case "Short":
                case "Int16":
                case "System.Int16":
                case "Byte":
                case "System.Byte":
                case "SByte":
                case "System.SByte":
                case "Double":
                case "System.Double":
                case "Single":
                case "System.Single":
                case "Char":
                case "System.Char":
                case "Boolean":
                case "System.Boolean":
                case "UInteger":
                case "UInt32":
                case "System.UInt32":
                case "ULong":
                case "UInt64":
                case "System.UInt64":
                case "UShort":
                case "UInt16":
                case "System.UInt16":
                    return true;
                default:
                    return false;
            }
        }

        // Reached only when none of the five language flags tested above is set.
        return false;
    }

    /// <summary>
    /// Renders a kind in the target language; GetSourceTypeName does the same for the source
    /// language.
    /// </summary>
    public static string GetTargetTypeName(VariableTypeEnum variableType)
    {
        return GetTypeName(variableType, App.TargetLanguage);
    }

    public static string GetSourceTypeName(VariableTypeEnum variableType)
    {
        return GetTypeName(variableType, App.SourceLanguage);
    }

    /// <summary>
    /// Each case ends with the spelling used by languages not singled out, e.g. Long gives "long
    /// long" for C++ and "long" for Java and C#. IntPtr and UIntPtr get the System-qualified name
    /// in every language, and kinds with no case, including None, give "".
    /// </summary>
    private static string GetTypeName(VariableTypeEnum variableType, CodeLanguage language)
    {
        switch (variableType)
        {
            case VariableTypeEnum.Int:
                if (language == CodeLanguage.VBCode)
                    return "Integer";
                return "int";

            case VariableTypeEnum.Long:
                if (language == CodeLanguage.VBCode)
                    return "Long";
                if (language == CodeLanguage.CPlusCode)
                    return "long long";
                return "long";

            case VariableTypeEnum.Short:
                if (language == CodeLanguage.VBCode)
                    return "Short";
                return "short";

            case VariableTypeEnum.Byte:
                if (language == CodeLanguage.VBCode)
                    return "Byte";
                // Java has only a signed byte, so Byte and SByte both render as "byte" there.
                if (language == CodeLanguage.JavaCode)
                    return "byte";
                if (language == CodeLanguage.CPlusCode)
                    return "unsigned char";
                return "byte";

            case VariableTypeEnum.SByte:
                if (language == CodeLanguage.VBCode)
                    return "SByte";
                if (language == CodeLanguage.JavaCode)
                    return "byte";
                if (language == CodeLanguage.CPlusCode)
                    return "signed char";
                return "sbyte";

            case VariableTypeEnum.Double:
                if (language == CodeLanguage.VBCode)
                    return "Double";
                return "double";

            case VariableTypeEnum.Float:
                if (language == CodeLanguage.VBCode)
                    return "Single";
                return "float";

            case VariableTypeEnum.Decimal:
                if (language == CodeLanguage.VBCode || language == CodeLanguage.CPlusCode)
                    return "Decimal";
                if (language == CodeLanguage.JavaCode)
                    return "java.math.BigDecimal";
                return "decimal";

            case VariableTypeEnum.Char:
                if (language == CodeLanguage.VBCode)
                    return "Char";
                if (language == CodeLanguage.CPlusCode)
                    return "wchar_t";
                return "char";

            case VariableTypeEnum.String:
                if (language == CodeLanguage.CSharpCode)
                    return "string";
                if (language == CodeLanguage.CPlusCode)
                    return "std::wstring";
                // For PythonCode, "str" is used only when Python is the target; otherwise
                // "String".
                if (language == CodeLanguage.PythonCode)
                {
                    if (App.ToPython)
                        return "str";
                    return "String";
                }
                if (language == CodeLanguage.FooCode)
                    return "string";
                return "String";

            case VariableTypeEnum.Boolean:
                if (language == CodeLanguage.VBCode)
                    return "Boolean";
                if (language == CodeLanguage.JavaCode)
                    return "boolean";
                return "bool";

            // C# and VB get the qualified System.DateTime, Java gets java.time.LocalDateTime, and
            // any other language gets the bare "DateTime".
            case VariableTypeEnum.Date:
                if (language == CodeLanguage.JavaCode)
                    return "java.time.LocalDateTime";
                if (language == CodeLanguage.CSharpCode || language == CodeLanguage.VBCode)
                    return "System.DateTime";
                return "DateTime";

            // Lowercase "object" only for C# and Python; VB, Java and C++ get "Object".
            case VariableTypeEnum.Object:
                if (language == CodeLanguage.CSharpCode || language == CodeLanguage.PythonCode)
                    return "object";
                return "Object";

            case VariableTypeEnum.UnsignedInt:
                if (language == CodeLanguage.VBCode)
                    return "UInteger";
                if (language == CodeLanguage.JavaCode)
                    return "uint";
                if (language == CodeLanguage.CPlusCode)
                    return "unsigned int";
                return "uint";

            case VariableTypeEnum.UnsignedLong:
                if (language == CodeLanguage.VBCode)
                    return "ULong";
                if (language == CodeLanguage.JavaCode)
                    return "ulong";
                if (language == CodeLanguage.CPlusCode)
                    return "unsigned long long";
                return "ulong";

            case VariableTypeEnum.UnsignedShort:
                if (language == CodeLanguage.VBCode)
                    return "UShort";
                if (language == CodeLanguage.JavaCode)
                    return "ushort";
                if (language == CodeLanguage.CPlusCode)
                    return "unsigned short";
                return "ushort";

            case VariableTypeEnum.IntPtr:
                return "System.IntPtr";

            case VariableTypeEnum.UIntPtr:
                return "System.UIntPtr";

            default:
                return "";
        }
    }

    /// <summary>
    /// Classifies literal text by tests in order: an exponent or a decimal point gives Double; a
    /// double value above the unsigned conversion gives Double; an unsigned value above zero whose
    /// signed conversion is zero gives UnsignedLong; a long above the int conversion gives Long;
    /// otherwise Int. Example: "12.5" stops at the decimal-point test; "42", if every conversion
    /// yields 42, fails each comparison and gives Int.
    /// </summary>
    private static VariableTypeEnum GetNumericLiteralType(string literal)
    {
        if (NumberHelper.HasExponent(literal))
            return VariableTypeEnum.Double;

        if (literal.IndexOf('.') > -1)
            return VariableTypeEnum.Double;

        // A double value above the unsigned conversion marks a number beyond the unsigned range,
        // which is then typed as Double.
        if (NumberHelper.ToDouble(literal) > NumberHelper.ToUnsignedLong(literal))
            return VariableTypeEnum.Double;

        if (NumberHelper.ToUnsignedLong(literal) > 0UL && NumberHelper.ToLong(literal) == 0L)
            return VariableTypeEnum.UnsignedLong;

        if (NumberHelper.ToLong(literal) > NumberHelper.ToInt(literal))
            return VariableTypeEnum.Long;

        return VariableTypeEnum.Int;
    }

    /// <summary>
    /// Returns only the core part reported by ParseVariableType, dropping qualifiers and
    /// declarator; "" when the parse fails. allowQualified is passed through unchanged.
    /// </summary>
    public static string GetCoreTypeName(string typeName, bool allowQualified = false)
    {
        string coreType, qualifiers, declarator;
        if (ParseVariableType(typeName, out coreType, out qualifiers, out declarator, allowQualified, false))
            return coreType;

        return "";
    }

    /// <summary>
    /// Unlike GetCoreVariableType, yields None whenever the parse reports a declarator, so only a
    /// bare type name resolves.
    /// </summary>
    public static VariableTypeEnum GetPlainVariableType(string typeName)
    {
        if (typeName.Length == 0)
            return VariableTypeEnum.None;

        string coreType, qualifiers, declarator;
        if (ParseVariableType(typeName, out coreType, out qualifiers, out declarator, false, false) && declarator.Length == 0)
            return GetVariableType(coreType);

        return VariableTypeEnum.None;
    }

    /// <summary>
    /// Resolves the core name even when a declarator was present, since GetCoreTypeName discards
    /// it.
    /// </summary>
    public static VariableTypeEnum GetCoreVariableType(string typeName)
    {
        return GetVariableType(GetCoreTypeName(typeName, false));
    }

    /// <summary>
    /// Checks run in the order Boolean, String, member, so an expression recognised as boolean
    /// never reaches member inference; text none of them recognises gives None.
    /// </summary>
    private static VariableTypeEnum GetExpressionType(string expression)
    {
        if (expression.Length == 0)
            return VariableTypeEnum.None;

        if (IsBooleanExpression(expression))
            return VariableTypeEnum.Boolean;

        if (IsStringExpression(expression))
            return VariableTypeEnum.String;

        VariableTypeEnum memberType;
        if (TryGetMemberType(expression, out memberType))
            return memberType;

        return VariableTypeEnum.None;
    }
}
