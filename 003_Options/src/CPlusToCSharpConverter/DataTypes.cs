/*
 * Sorts type names and source expressions into ParserDataTypes values and turns those values back
 * into type names for a given language. Every result depends on the App source and target language
 * flags. Name lookups go through GetDataType, which checks static per-language tables in a fixed
 * order; most of the Is...Type predicates just test the value it returns. GetExpressionDataType
 * runs a chain of checks (boolean, string, char, shift operators, numeric literals, IntPtr zero
 * constants, then Math calls) and stops at the first one that matches. Reset empties static
 * collections kept by this partial class.
 */
using System;

namespace CPlusToCSharpConverter
{
    internal static partial class DataTypes
    {
        /// <summary>
        /// True only when the text splits into base name, type arguments and suffix and the suffix
        /// is empty. On .NET sources or targets the base name and arguments may form a nullable
        /// wrapper of an integer type, while other languages need a bare integer name with no type
        /// arguments.
        /// </summary>
        public static bool IsIntegerTypeName(string text)
        {
            string baseTypeName;
            string typeArguments;
            string suffix;

            // The split is non-strict, so a text that fails to split at all makes the method
            // return false, not throw.
            if (DataTypes.SplitTypeName(text, out baseTypeName, out typeArguments, out suffix, false, false))
            {
                // When a .NET language is involved, both the base name and its type arguments go
                // to IsIntegerTypeOrNullable, so a wrapper such as Nullable of int can pass here
                // but not in the branch below.
                if (App.IsDotNetSource || App.IsDotNetTarget)
                {
                    if (DataTypes.IsIntegerTypeOrNullable(baseTypeName, typeArguments) && suffix.Length == 0)
                        return true;
                }
                else if (DataTypes.IsIntegerType(baseTypeName) && typeArguments.Length == 0 && suffix.Length == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Tries to type an expression from a top-level shift operator or a numeric literal. On
        /// success it returns true with parserDataType set. firstDataType is written only while it
        /// is still None, so across repeated calls it keeps the first type that was found.
        /// </summary>
        private static bool TryGetOperatorExpressionDataType(string expression, bool skipOperatorChecks, ref ParserDataTypes firstDataType, out ParserDataTypes parserDataType)
        {
            parserDataType = ParserDataTypes.None;

            // An empty expression cannot be typed, so it returns false with parserDataType left as
            // None.
            if (expression.Length == 0)
                return false;

            // Callers that have already ruled out operators pass skipOperatorChecks to go straight
            // to the literal check.
            if (!skipOperatorChecks)
            {
                // IndexOf is only a cheap pre-check. The loop below does the real search with
                // IndexOfCode, so a '>' that appears only inside a string or comment can still
                // lead to no match.
                if (expression.IndexOf('>') > -1)
                {
                    int position = -1;
                    // Each search restarts one character after the last hit, so every ">>"
                    // occurrence is tried until one qualifies or none remain.
                    while ((position = StringSearch.IndexOfCode(expression, ">>", position + 1, false, true)) > -1)
                    {
                        // A ">>" counts only when it is outside round and square brackets and
                        // FindOpeningAngleBracket reports -1 for it. A ">>" that pairs with an
                        // earlier '<', as when generic argument lists close, is skipped.
                        if (!BracketMatcher.IsInsideGrouping(expression, position, Grouping.Round) && !BracketMatcher.IsInsideGrouping(expression, position, Grouping.Square) && BracketMatcher.FindOpeningAngleBracket(expression, position) == -1)
                        {
                            // In C++ source, "cin >> x" is stream input, not a shift, so the whole
                            // method gives up and returns false without trying the literal check.
                            if (App.IsCPlusSource && expression.Substring(0, position).TrimEnd() == "cin")
                                return false;

                            // A shift is typed as Int no matter what type its operands have.
                            parserDataType = ParserDataTypes.Int;
                            if (firstDataType == ParserDataTypes.None)
                                firstDataType = parserDataType;

                            return true;
                        }
                    }
                }

                if (expression.IndexOf('<') > -1)
                {
                    int position = -1;
                    // The "<<" search mirrors the ">>" one, except it uses FindClosingAngleBracket
                    // so that a '<' that opens a generic argument list is not counted.
                    while ((position = StringSearch.IndexOfCode(expression, "<<", position + 1, false, true)) > -1)
                    {
                        if (!BracketMatcher.IsInsideGrouping(expression, position, Grouping.Round) && !BracketMatcher.IsInsideGrouping(expression, position, Grouping.Square) && BracketMatcher.FindClosingAngleBracket(expression, position) == -1)
                        {
                            parserDataType = ParserDataTypes.Int;
                            if (firstDataType == ParserDataTypes.None)
                                firstDataType = parserDataType;

                            return true;
                        }
                    }
                }
            }

            // With no qualifying operator, the whole expression is offered to NumericLiterals.
            // Whatever type it reports is also recorded in firstDataType if that is still None.
            if (NumericLiterals.TryGetExpressionDataType(expression, out parserDataType))
            {
                if (firstDataType == ParserDataTypes.None)
                    firstDataType = parserDataType;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Widens resultDataType in place so it can also hold dataType. Checks run in rank order:
        /// UnsignedLong wins over everything, then Long. A mix of UnsignedInt with SByte, Short or
        /// Int becomes Long. Anything else that reaches the end becomes Int.
        /// </summary>
        private static void PromoteIntegerType(ParserDataTypes dataType, ref ParserDataTypes resultDataType)
        {
            // Once the running result is UnsignedLong, nothing can change it.
            if (resultDataType == ParserDataTypes.UnsignedLong)
                return;

            if (dataType == ParserDataTypes.UnsignedLong)
            {
                resultDataType = ParserDataTypes.UnsignedLong;
                return;
            }

            if (resultDataType == ParserDataTypes.Long)
                return;

            if (dataType == ParserDataTypes.Long)
            {
                resultDataType = ParserDataTypes.Long;
                return;
            }

            // With the result already UnsignedInt, a signed operand of 32 bits or fewer forces
            // Long. For example, UnsignedInt and Int give Long, while UnsignedInt and Byte leave
            // UnsignedInt.
            if (resultDataType == ParserDataTypes.UnsignedInt)
            {
                if (dataType == ParserDataTypes.SByte || dataType == ParserDataTypes.Short || dataType == ParserDataTypes.Int)
                    resultDataType = ParserDataTypes.Long;
                return;
            }

            // This is the mirror case with the new operand unsigned. Int with UnsignedInt gives
            // Long, but Byte or UnsignedShort with UnsignedInt gives UnsignedInt.
            if (dataType == ParserDataTypes.UnsignedInt)
            {
                if (resultDataType == ParserDataTypes.SByte || resultDataType == ParserDataTypes.Short || resultDataType == ParserDataTypes.Int)
                {
                    resultDataType = ParserDataTypes.Long;
                    return;
                }

                resultDataType = ParserDataTypes.UnsignedInt;
                return;
            }

            // Every pair without a 32-bit unsigned or 64-bit member ends here. For example, Short
            // with Byte, or Byte with Byte, becomes Int, in the same way that small integers are
            // promoted.
            resultDataType = ParserDataTypes.Int;
        }

        /// <summary>
        /// Returns whichever argument ranks higher in the order UnsignedLong, Long, UnsignedInt,
        /// Int, UnsignedShort, Short, Byte, SByte. Unlike PromoteIntegerType, there is no Long
        /// escalation here: Int with UnsignedInt gives UnsignedInt.
        /// </summary>
        public static ParserDataTypes GetWiderIntegerType(ParserDataTypes dataType1, ParserDataTypes dataType2)
        {
            if (dataType1 == ParserDataTypes.UnsignedLong || dataType2 == ParserDataTypes.UnsignedLong)
                return ParserDataTypes.UnsignedLong;

            if (dataType1 == ParserDataTypes.Long || dataType2 == ParserDataTypes.Long)
                return ParserDataTypes.Long;

            if (dataType1 == ParserDataTypes.UnsignedInt || dataType2 == ParserDataTypes.UnsignedInt)
                return ParserDataTypes.UnsignedInt;

            if (dataType1 == ParserDataTypes.Int || dataType2 == ParserDataTypes.Int)
                return ParserDataTypes.Int;

            if (dataType1 == ParserDataTypes.UnsignedShort || dataType2 == ParserDataTypes.UnsignedShort)
                return ParserDataTypes.UnsignedShort;

            if (dataType1 == ParserDataTypes.Short || dataType2 == ParserDataTypes.Short)
                return ParserDataTypes.Short;

            if (dataType1 == ParserDataTypes.Byte || dataType2 == ParserDataTypes.Byte)
                return ParserDataTypes.Byte;

            if (dataType1 == ParserDataTypes.SByte || dataType2 == ParserDataTypes.SByte)
                return ParserDataTypes.SByte;

            // Reached only when neither argument is one of the eight integer kinds, for example
            // two Doubles or two Nones.
            return ParserDataTypes.Short;
        }

        /// <summary>
        /// Types an expression from its trailing member. For a call, the text before the argument
        /// list is handed to each MemberTypeInfo entry in _g3524 in turn, and the first match wins.
        /// For a property-style access, a trailing name found in _g3523 gives Int, as long as the
        /// owner is not a user-defined type.
        /// </summary>
        private static bool TryGetMemberDataType(string expression, out ParserDataTypes parserDataType)
        {
            parserDataType = ParserDataTypes.None;

            if (expression.Length == 0)
                return false;

            // In C++, "->" is made into "." so that pointer member access matches the same dotted
            // patterns as object access.
            if (App.IsCPlus)
                expression = expression.Replace("->", ".");

            // A trailing ')' means the expression ends in a call. FindOpeningBracket locates the
            // start of its argument list.
            if (expression[expression.Length - 1] == ')')
            {
                int openPosition = BracketMatcher.FindOpeningBracket(expression, expression.Length - 1);
                if (openPosition == -1)
                    return false;

                // head is the callee text, for example "obj.Method" in "obj.Method(a, b)".
                string head = expression.Substring(0, openPosition);

                // If the callee text contains comparison, assignment or logical operators, the
                // trailing call is only part of a larger expression, so the member tables are not
                // consulted. The VB keyword check applies only to VB source.
                if (head.IndexOf('<') == -1 && head.IndexOf('>') == -1 && head.IndexOf('=') == -1 && StringSearch.IndexOfCode(head, "&&", 0, false, true) == -1 && StringSearch.IndexOfCode(head, "||", 0, false, true) == -1 && (!App.IsVBSource || StringSearch.IndexOfWord(head, "AndAlso", 0, true) == -1 && StringSearch.IndexOfWord(head, "OrElse", 0, true) == -1))
                {
                    foreach (MemberTypeInfo memberInfo in DataTypes._g3524)
                    {
                        if (memberInfo.TryMatch(head, out parserDataType))
                            return true;
                    }
                }
            }
            else if (expression.IndexOf('<') == -1 && expression.IndexOf('>') == -1 && expression.IndexOf('=') == -1 && StringSearch.IndexOfCode(expression, "&&", 0, false, true) == -1 && StringSearch.IndexOfCode(expression, "||", 0, false, true) == -1)
            {
                if (!App.IsVBSource || StringSearch.IndexOfWord(expression, "AndAlso", 0, true) == -1 && StringSearch.IndexOfWord(expression, "OrElse", 0, true) == -1)
                {
                    foreach (string memberName in DataTypes._g3523)
                    {
                        // The match needs a literal dot before the name, so for a name N in
                        // _g3523, "x.N" matches but "xN" does not.
                        if (TextUtilities.EndsWithOrdinal(expression, "." + memberName))
                        {
                            // owner is everything before ".N". For example, "a.b.N" gives owner
                            // "a.b".
                            string owner = expression.Substring(0, expression.Length - ("." + memberName).Length);
                            // When the owner is a user-defined type, its own member with that name
                            // may have any type, so the Int guess is held back.
                            if (!CodeModel.Types.IsUserDefinedType(owner))
                            {
                                parserDataType = ParserDataTypes.Int;
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Besides the member tables, any expression ending in ".Value", or in C++ "-&gt;Value",
        /// counts as typed member access even though no type is worked out for it.
        /// </summary>
        public static bool IsTypedMemberAccess(string expression)
        {
            ParserDataTypes parserDataType;

            if (DataTypes.TryGetMemberDataType(expression, out parserDataType))
                return true;

            if (TextUtilities.EndsWithOrdinal(expression, ".Value"))
                return true;

            if (App.IsCPlus && TextUtilities.EndsWithOrdinal(expression, "->Value"))
                return true;

            return false;
        }

        /// <summary>
        /// Looks the name up with GetDataType and keeps it only if the result is one of the eight
        /// integer kinds.
        /// </summary>
        public static bool IsIntegerType(string name)
        {
            return DataTypes.IsIntegerType(DataTypes.GetDataType(name));
        }

        /// <summary>
        /// Same test as the one-argument overload, but it also hands back the integer kind, or None
        /// when the name is not an integer type.
        /// </summary>
        public static bool IsIntegerType(string name, out ParserDataTypes parserDataType)
        {
            ParserDataTypes dataType = DataTypes.GetDataType(name);

            if (DataTypes.IsIntegerType(dataType))
            {
                parserDataType = dataType;
                return true;
            }

            parserDataType = ParserDataTypes.None;
            return false;
        }

        /// <summary>
        /// The eight integer kinds, signed and unsigned. Char and Boolean are not included.
        /// </summary>
        public static bool IsIntegerType(ParserDataTypes type)
        {
            switch (type)
            {
                case ParserDataTypes.Int:
                case ParserDataTypes.Long:
                case ParserDataTypes.Short:
                case ParserDataTypes.Byte:
                case ParserDataTypes.SByte:
                case ParserDataTypes.UnsignedInt:
                case ParserDataTypes.UnsignedLong:
                case ParserDataTypes.UnsignedShort:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Integer kinds narrower than 32 bits. Int and the 32- and 64-bit kinds return false.
        /// </summary>
        public static bool IsSmallIntegerType(ParserDataTypes type)
        {
            switch (type)
            {
                case ParserDataTypes.Short:
                case ParserDataTypes.Byte:
                case ParserDataTypes.SByte:
                case ParserDataTypes.UnsignedShort:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsSmallIntegerType(string name)
        {
            return DataTypes.IsSmallIntegerType(DataTypes.GetDataType(name));
        }

        /// <summary>
        /// Maps a type name to its System-qualified .NET name, for example "int" to "System.Int32"
        /// wherever GetDataType gives Int. An empty name, or a type with no entry below, yields "".
        /// </summary>
        public static string GetSystemTypeName(string name)
        {
            if (name.Length == 0)
                return "";

            // Done before the prefix test so that a C++ "System::Int32" is returned as
            // "System.Int32".
            if (App.IsCPlus)
                name = name.Replace("::", ".");

            // A name that already starts with "System." is returned as given, with no check that
            // the type exists.
            if (TextUtilities.StartsWithOrdinal(name, "System."))
                return name;

            switch (DataTypes.GetDataType(name))
            {
                case ParserDataTypes.String:
                    return "System.String";
                case ParserDataTypes.Boolean:
                    return "System.Boolean";
                case ParserDataTypes.Byte:
                    return "System.Byte";
                case ParserDataTypes.Char:
                    return "System.Char";
                // Date maps to DateTime rather than to a type named Date.
                case ParserDataTypes.Date:
                    return "System.DateTime";
                case ParserDataTypes.Decimal:
                    return "System.Decimal";
                case ParserDataTypes.Double:
                    return "System.Double";
                // Float maps to System.Single, the .NET name for a 32-bit float.
                case ParserDataTypes.Float:
                    return "System.Single";
                case ParserDataTypes.Int:
                    return "System.Int32";
                case ParserDataTypes.Long:
                    return "System.Int64";
                case ParserDataTypes.Object:
                    return "System.Object";
                case ParserDataTypes.SByte:
                    return "System.SByte";
                case ParserDataTypes.Short:
                    return "System.Int16";
                case ParserDataTypes.UnsignedInt:
                    return "System.UInt32";
                case ParserDataTypes.UnsignedLong:
                    return "System.UInt64";
                case ParserDataTypes.UnsignedShort:
                    return "System.UInt16";
                case ParserDataTypes.IntPtr:
                    return "System.IntPtr";
                case ParserDataTypes.UIntPtr:
                    return "System.UIntPtr";
                default:
                    return "";
            }
        }

        /// <summary>
        /// True for IntPtr, or for a nullable wrapper around it, but only when pointer types are
        /// supported for the target. With type arguments present, typeName must pass
        /// IsNullableTypeName, and only the first type argument is tested.
        /// </summary>
        public static bool IsIntPtrType(string typeName, string typeArguments)
        {
            if (!DataTypes.SupportsPointerTypes)
                return false;

            string name;

            // Any other generic type with arguments, for example a list of IntPtr, returns false
            // rather than looking inside.
            if (typeArguments.Length > 0)
            {
                if (!DataTypes.IsNullableTypeName(typeName))
                    return false;

                name = TypeArguments.GetTypeArgument(typeArguments, 0);
            }
            else
                name = typeName;

            return DataTypes.IsIntPtr(name);
        }

        /// <summary>
        /// Same rule as IsIntPtrType, applied to UIntPtr.
        /// </summary>
        public static bool IsUIntPtrType(string typeName, string typeArguments)
        {
            if (!DataTypes.SupportsPointerTypes)
                return false;

            string name;

            if (typeArguments.Length > 0)
            {
                if (!DataTypes.IsNullableTypeName(typeName))
                    return false;

                name = TypeArguments.GetTypeArgument(typeArguments, 0);
            }
            else
                name = typeName;

            return DataTypes.IsUIntPtr(name);
        }

        /// <summary>
        /// False when the target is C++, Java or Python, which turns off every IntPtr and UIntPtr
        /// check in this class, including the ".Zero" case in GetExpressionDataType.
        /// </summary>
        public static bool SupportsPointerTypes
        {
            get
            {
                return !App.IsCPlusTarget && !App.IsJavaTarget && !App.IsPythonTarget;
            }
        }

        /// <summary>
        /// VB source compares without regard to case, so "intptr" matches there. Every other
        /// language needs the exact spelling, with or without the "System." prefix.
        /// </summary>
        public static bool IsIntPtr(string name)
        {
            if (App.IsVBSource)
                return StringSearch.EqualsIgnoreCase(name, "IntPtr") || StringSearch.EqualsIgnoreCase(name, "System.IntPtr");

            return name == "IntPtr" || name == "System.IntPtr";
        }

        public static bool IsIntPtr(ParserDataTypes type)
        {
            return type == ParserDataTypes.IntPtr;
        }

        /// <summary>
        /// Matches UIntPtr under the same case rules as IsIntPtr.
        /// </summary>
        public static bool IsUIntPtr(string name)
        {
            if (App.IsVBSource)
                return StringSearch.EqualsIgnoreCase(name, "UIntPtr") || StringSearch.EqualsIgnoreCase(name, "System.UIntPtr");

            return name == "UIntPtr" || name == "System.UIntPtr";
        }

        public static bool IsUIntPtr(ParserDataTypes type)
        {
            return type == ParserDataTypes.UIntPtr;
        }

        public static bool IsNumericType(string name)
        {
            return DataTypes.IsNumericType(DataTypes.GetDataType(name));
        }

        /// <summary>
        /// The integer kinds plus Double, Float and Decimal. Char, Boolean and the pointer kinds
        /// are not counted as numeric.
        /// </summary>
        public static bool IsNumericType(ParserDataTypes type)
        {
            switch (type)
            {
                case ParserDataTypes.Int:
                case ParserDataTypes.Long:
                case ParserDataTypes.Short:
                case ParserDataTypes.Byte:
                case ParserDataTypes.SByte:
                case ParserDataTypes.Double:
                case ParserDataTypes.Float:
                case ParserDataTypes.Decimal:
                case ParserDataTypes.UnsignedInt:
                case ParserDataTypes.UnsignedLong:
                case ParserDataTypes.UnsignedShort:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsUnsignedType(string name)
        {
            return DataTypes.IsUnsignedType(DataTypes.GetDataType(name));
        }

        /// <summary>
        /// Byte counts as unsigned and SByte does not, so a plain byte is unsigned here.
        /// </summary>
        public static bool IsUnsignedType(ParserDataTypes type)
        {
            switch (type)
            {
                case ParserDataTypes.Byte:
                case ParserDataTypes.UnsignedInt:
                case ParserDataTypes.UnsignedLong:
                case ParserDataTypes.UnsignedShort:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The signed counterparts. Byte is left out, since IsUnsignedType treats it as unsigned.
        /// </summary>
        public static bool IsSignedIntegerType(ParserDataTypes type)
        {
            switch (type)
            {
                case ParserDataTypes.Int:
                case ParserDataTypes.Long:
                case ParserDataTypes.Short:
                case ParserDataTypes.SByte:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True for any name that one of the tables GetDataType uses for the current languages
        /// knows, whether the type is a value or a reference type.
        /// </summary>
        public static bool HasDataType(string name)
        {
            return DataTypes.GetDataType(name) != ParserDataTypes.None;
        }

        public static bool IsValueType(string name)
        {
            return DataTypes.IsValueType(DataTypes.GetDataType(name));
        }

        /// <summary>
        /// Uses the separate alternate table instead of the per-language tables, and otherwise
        /// applies the same value-type rule.
        /// </summary>
        public static bool IsAlternateValueType(string name)
        {
            return DataTypes.IsValueType(DataTypes.GetAlternateDataType(name));
        }

        /// <summary>
        /// Value types are the integer kinds plus the floating, decimal, char, boolean, pointer and
        /// date kinds. String, Object and None return false.
        /// </summary>
        public static bool IsValueType(ParserDataTypes type)
        {
            if (DataTypes.IsIntegerType(type))
                return true;

            switch (type)
            {
                case ParserDataTypes.Double:
                case ParserDataTypes.Float:
                case ParserDataTypes.Decimal:
                case ParserDataTypes.Char:
                case ParserDataTypes.Boolean:
                case ParserDataTypes.IntPtr:
                case ParserDataTypes.UIntPtr:
                case ParserDataTypes.Date:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Tables are tried in a fixed order and the first hit wins. The language flags can
        /// overlap, so a name found in more than one table that applies resolves to the earliest
        /// one. An empty name, or a name found in none of them, yields None.
        /// </summary>
        public static ParserDataTypes GetDataType(string name)
        {
            if (name.Length == 0)
                return ParserDataTypes.None;

            // C++ scope separators are turned into dots so that "std::x" is looked up as "std.x",
            // matching the dotted keys used elsewhere.
            if (App.IsCPlus)
                name = name.Replace("::", ".");

            ParserDataTypes dataType;

            // VB source is checked first, so a VB source spelling takes precedence over the same
            // key in any later table.
            if (App.IsVBSource && DataTypes.Copyright_LorriVik_g3521.TryGetValue(name, out dataType))
                return dataType;

            if (App.IsVBTarget && DataTypes._g3522.TryGetValue(name, out dataType))
                return dataType;

            if (App.IsCSharp && DataTypes._g3515.TryGetValue(name, out dataType))
                return dataType;

            if (App.IsJavaSource && DataTypes.Copyright_LorriVik_g3516.TryGetValue(name, out dataType))
                return dataType;

            if (App.IsCPlus && DataTypes._g3514.TryGetValue(name, out dataType))
                return dataType;

            if (App.IsCPlusTarget && DataTypes._g3519.TryGetValue(name, out dataType))
                return dataType;

            if (App.IsJava && DataTypes._g3520.TryGetValue(name, out dataType))
                return dataType;

            if (App.IsCSharpTarget && DataTypes._g3517.TryGetValue(name, out dataType))
                return dataType;

            if (App.IsCSharpSource && DataTypes._g3518.TryGetValue(name, out dataType))
                return dataType;

            return ParserDataTypes.None;
        }

        /// <summary>
        /// Looks the name up in the single table _g3577, with no language-specific tables. Only the
        /// C++ "::" rewrite depends on the language.
        /// </summary>
        public static ParserDataTypes GetAlternateDataType(string name)
        {
            if (name.Length == 0)
                return ParserDataTypes.None;

            if (App.IsCPlus)
                name = name.Replace("::", ".");

            ParserDataTypes dataType;

            if (DataTypes._g3577.TryGetValue(name, out dataType))
                return dataType;

            return ParserDataTypes.None;
        }

        /// <summary>
        /// Case-sensitive test for built-in type keywords. The first block whose language flag is
        /// true decides the answer, and every block returns, so later blocks apply only when all
        /// earlier flags are false.
        /// </summary>
        public static bool IsPrimitiveTypeName(string name)
        {
            if (App.IsJava)
            {
                switch (name)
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

            if (App.IsCSharp)
            {
                switch (name)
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
                    case "bool":
                        return true;
                    default:
                        return false;
                }
            }

            if (App.IsCPlus)
            {
                switch (name)
                {
                    case "int":
                    case "long":
                    // The DorbevoCoreTemp names are treated as primitive alongside the built-in
                    // C++ names.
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

            // Unlike the blocks above, this one also accepts the .NET struct names, both with and
            // without the "System." prefix.
            if (App.IsCSharpSource)
            {
                switch (name)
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

            // VB spellings such as Integer and UInteger are listed, plus the .NET struct names.
            // The match is exact, so "integer" does not match.
            if (App.IsVBTarget)
            {
                switch (name)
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

            // A shorter list for simple-types languages, with no unsigned or sbyte entries.
            if (App.IsSimpleTypesLanguage)
            {
                switch (name)
                {
                    case "int":
                    case "long":
                    case "short":
                    case "byte":
                    case "double":
                    case "float":
                    case "char":
                    case "bool":
                        return true;
                    default:
                        return false;
                }
            }

            // No language flag is true.
            return false;
        }

        /// <summary>
        /// Gives the name the target language uses for the type, via GetTypeName with
        /// App.TargetCode.
        /// </summary>
        public static string GetTargetTypeName(ParserDataTypes type)
        {
            return DataTypes.GetTypeName(type, App.TargetCode);
        }

        /// <summary>
        /// Gives the name for the type in the source language.
        /// </summary>
        public static string GetSourceTypeName(ParserDataTypes type)
        {
            return DataTypes.GetTypeName(type, App.SourceCode);
        }

        /// <summary>
        /// Returns the keyword or type name for a ParserDataTypes value in the given language.
        /// Values not handled here give "".
        /// </summary>
        private static string GetTypeName(ParserDataTypes type, CodeLanguage language)
        {
            switch (type)
            {
                case ParserDataTypes.Int:
                    if (language == CodeLanguage.VBCode)
                        return "Integer";
                    return "int";

                case ParserDataTypes.Long:
                    if (language == CodeLanguage.VBCode)
                        return "Long";
                    // C++ uses "long long" so that Long stays 64-bit. A plain C++ long is not
                    // 64-bit on every platform.
                    if (language == CodeLanguage.CPlusCode)
                        return "long long";
                    return "long";

                case ParserDataTypes.Short:
                    if (language == CodeLanguage.VBCode)
                        return "Short";
                    return "short";

                case ParserDataTypes.Byte:
                    if (language == CodeLanguage.VBCode)
                        return "Byte";
                    // For Java, the WidenUnsignedTypes option replaces an unsigned type with the
                    // next larger signed one: Byte becomes short here, UnsignedInt becomes long
                    // and UnsignedShort becomes int further down.
                    if (language == CodeLanguage.JavaCode)
                        return Options.Current.WidenUnsignedTypes ? "short" : "byte";
                    if (language == CodeLanguage.CPlusCode)
                        return "unsigned char";
                    return "byte";

                case ParserDataTypes.SByte:
                    if (language == CodeLanguage.VBCode)
                        return "SByte";
                    if (language == CodeLanguage.JavaCode)
                        return "byte";
                    if (language == CodeLanguage.CPlusCode)
                        return "signed char";
                    return "sbyte";

                case ParserDataTypes.Double:
                    if (language == CodeLanguage.VBCode)
                        return "Double";
                    return "double";

                case ParserDataTypes.Float:
                    if (language == CodeLanguage.VBCode)
                        return "Single";
                    return "float";

                case ParserDataTypes.Decimal:
                    if (language == CodeLanguage.VBCode || language == CodeLanguage.CPlusCode)
                        return "Decimal";
                    if (language == CodeLanguage.JavaCode)
                        return "java.math.BigDecimal";
                    return "decimal";

                case ParserDataTypes.Char:
                    if (language == CodeLanguage.VBCode)
                        return "Char";
                    if (language == CodeLanguage.CPlusCode)
                        return "wchar_t";
                    return "char";

                case ParserDataTypes.String:
                    if (language == CodeLanguage.CSharpCode)
                        return "string";
                    if (language == CodeLanguage.CPlusCode)
                        return "std::wstring";
                    // This test looks at App.IsPythonTarget, not at the language argument, so with
                    // Python as the source but not the target the result is "String".
                    if (language == CodeLanguage.PythonCode)
                        return App.IsPythonTarget ? "str" : "String";
                    if (language == CodeLanguage.FooCode)
                        return "string";
                    return "String";

                case ParserDataTypes.Boolean:
                    if (language == CodeLanguage.VBCode)
                        return "Boolean";
                    if (language == CodeLanguage.JavaCode)
                        return "boolean";
                    return "bool";

                case ParserDataTypes.Date:
                    if (language == CodeLanguage.JavaCode)
                        return "java.time.LocalDateTime";
                    // C# and VB both get the fully qualified name, so the output does not depend
                    // on a using or Imports for System.
                    if (language == CodeLanguage.CSharpCode)
                        return "System.DateTime";
                    if (language == CodeLanguage.VBCode)
                        return "System.DateTime";
                    return "DateTime";

                case ParserDataTypes.Object:
                    if (language == CodeLanguage.CSharpCode)
                        return "object";
                    if (language == CodeLanguage.PythonCode)
                        return "object";
                    return "Object";

                case ParserDataTypes.UnsignedInt:
                    if (language == CodeLanguage.VBCode)
                        return "UInteger";
                    if (language == CodeLanguage.JavaCode)
                        return Options.Current.WidenUnsignedTypes ? "long" : "uint";
                    if (language == CodeLanguage.CPlusCode)
                        return "unsigned int";
                    return "uint";

                case ParserDataTypes.UnsignedLong:
                    if (language == CodeLanguage.VBCode)
                        return "ULong";
                    if (language == CodeLanguage.JavaCode)
                        return "ulong";
                    if (language == CodeLanguage.CPlusCode)
                        return "unsigned long long";
                    return "ulong";

                case ParserDataTypes.UnsignedShort:
                    if (language == CodeLanguage.VBCode)
                        return "UShort";
                    if (language == CodeLanguage.JavaCode)
                        return Options.Current.WidenUnsignedTypes ? "int" : "ushort";
                    if (language == CodeLanguage.CPlusCode)
                        return "unsigned short";
                    return "ushort";

                // The pointer kinds give the same qualified .NET name for every language.
                // SupportsPointerTypes normally keeps them away from C++, Java and Python targets.
                case ParserDataTypes.IntPtr:
                    return "System.IntPtr";

                case ParserDataTypes.UIntPtr:
                    return "System.UIntPtr";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Classifies a plain numeric literal by the size of its value. The checks run in order:
        /// floating-point syntax or any '.' gives Double, a value too large for an unsigned long
        /// gives Double, and otherwise the narrowest of UnsignedLong, Long and Int is chosen.
        /// </summary>
        private static ParserDataTypes GetNumericLiteralDataType(string literal)
        {
            if (NumericLiterals.IsFloatingPointLiteral(literal))
                return ParserDataTypes.Double;

            // "1.5" ends here as Double, as does any literal with a dot that the floating-point
            // check did not catch.
            if (literal.IndexOf('.') > -1)
                return ParserDataTypes.Double;

            if (NumericLiterals.GetDoubleValue(literal) > NumericLiterals.GetUnsignedLongValue(literal))
                return ParserDataTypes.Double;

            // A literal whose unsigned-long value is positive but whose long value comes back as 0
            // is taken to fit only in UnsignedLong.
            if (NumericLiterals.GetUnsignedLongValue(literal) > 0ul && NumericLiterals.GetLongValue(literal) == 0L)
                return ParserDataTypes.UnsignedLong;

            // A long value greater than the int value means the literal does not fit in Int, so it
            // becomes Long. If the two values are equal, the result falls through to Int.
            if (NumericLiterals.GetLongValue(literal) > NumericLiterals.GetIntValue(literal))
                return ParserDataTypes.Long;

            return ParserDataTypes.Int;
        }

        /// <summary>
        /// Returns only the base name from SplitTypeName, dropping any type arguments and suffix.
        /// If the split fails, it returns "".
        /// </summary>
        public static string GetBaseTypeName(string text, bool strict = false)
        {
            string baseTypeName;
            string typeArguments;
            string suffix;

            if (DataTypes.SplitTypeName(text, out baseTypeName, out typeArguments, out suffix, strict, false))
                return baseTypeName;

            return "";
        }

        /// <summary>
        /// Unlike GetDataTypeOfBaseTypeName, this returns None for any text whose split leaves a
        /// non-empty suffix. Type arguments do not block it, because only the base name is looked
        /// up.
        /// </summary>
        public static ParserDataTypes GetDataTypeOfTypeName(string text)
        {
            if (text.Length == 0)
                return ParserDataTypes.None;

            string baseTypeName;
            string typeArguments;
            string suffix;

            if (DataTypes.SplitTypeName(text, out baseTypeName, out typeArguments, out suffix, false, false) && suffix.Length == 0)
                return DataTypes.GetDataType(baseTypeName);

            return ParserDataTypes.None;
        }

        /// <summary>
        /// Ignores the suffix, so a text with a suffix still gets its base name's type. A text that
        /// fails to split gives "", which becomes None.
        /// </summary>
        public static ParserDataTypes GetDataTypeOfBaseTypeName(string text)
        {
            return DataTypes.GetDataType(DataTypes.GetBaseTypeName(text, false));
        }

        /// <summary>
        /// Tries boolean member forms first, then string member forms, then the member tables, and
        /// returns the first type that matches. An empty expression, or one no check recognises,
        /// gives None.
        /// </summary>
        private static ParserDataTypes GetMemberExpressionDataType(string expression)
        {
            if (expression.Length == 0)
                return ParserDataTypes.None;

            if (DataTypes.IsBooleanMemberExpression(expression))
                return ParserDataTypes.Boolean;

            if (DataTypes.IsStringMemberExpression(expression))
                return ParserDataTypes.String;

            ParserDataTypes parserDataType;

            if (DataTypes.TryGetMemberDataType(expression, out parserDataType))
                return parserDataType;

            return ParserDataTypes.None;
        }

        /// <summary>
        /// The order matters: boolean, string and char checks come before operators, so an
        /// expression with both a comparison and a shift is typed Boolean if IsBooleanExpression
        /// accepts it, and never reaches the shift check.
        /// </summary>
        private static ParserDataTypes GetExpressionDataType(string expression, bool skipOperatorChecks)
        {
            if (DataTypes.IsBooleanExpression(expression, skipOperatorChecks))
                return ParserDataTypes.Boolean;

            if (DataTypes.IsStringExpression(expression))
                return ParserDataTypes.String;

            if (DataTypes.IsCharExpression(expression))
                return ParserDataTypes.Char;

            // firstDataType starts as None, so after a successful operator or literal check it
            // holds the same value as operatorDataType.
            ParserDataTypes firstDataType = ParserDataTypes.None;
            ParserDataTypes operatorDataType;

            if (DataTypes.TryGetOperatorExpressionDataType(expression, skipOperatorChecks, ref firstDataType, out operatorDataType))
                return firstDataType;

            ParserDataTypes literalDataType;

            // IsNumericLiteral may already give a type, for example from a literal suffix. When it
            // gives None, the literal is typed by the size of its value instead.
            if (NumericLiterals.IsNumericLiteral(expression, out literalDataType))
            {
                if (literalDataType != ParserDataTypes.None)
                    return literalDataType;

                return DataTypes.GetNumericLiteralDataType(expression);
            }

            // The IndexOf('.') > 0 test rules out a bare ".Zero". Only the four exact IntPtr and
            // UIntPtr spellings listed below are typed. Any other "x.Zero" falls through to the
            // later checks.
            if (DataTypes.SupportsPointerTypes && expression.IndexOf('.') > 0 && TextUtilities.EndsWithOrdinal(expression, ".Zero"))
            {
                if (expression == "IntPtr.Zero" || expression == "System.IntPtr.Zero")
                    return ParserDataTypes.IntPtr;

                if (expression == "UIntPtr.Zero" || expression == "System.UIntPtr.Zero")
                    return ParserDataTypes.UIntPtr;
            }

            // Math calls get their type from the first argument. Only .NET languages accept both
            // "Math." and "System.Math." with the function names in _g3530.
            if (App.IsDotNetSource || App.IsDotNetTarget)
            {
                if (expression.IndexOf('(') > -1 && expression.IndexOf('.') > -1)
                {
                    if (TextUtilities.StartsWithOrdinal(expression, "Math.") || TextUtilities.StartsWithOrdinal(expression, "System.Math."))
                    {
                        foreach (string functionName in DataTypes._g3530)
                        {
                            if (TextUtilities.StartsWithOrdinal(expression, "Math." + functionName + "(") || TextUtilities.StartsWithOrdinal(expression, "System.Math." + functionName + "("))
                            {
                                // The first '(' is the call's own argument list, because the
                                // prefix test has already matched "Math.Name(" with no earlier
                                // parenthesis.
                                int openPosition = expression.IndexOf('(');
                                int closePosition = BracketMatcher.FindClosingBracket(expression, openPosition);

                                // The closing bracket must be the last character, so the call must
                                // be the whole expression. "Math.Abs(a) + 1" is skipped here and
                                // may match nothing.
                                if (closePosition > -1 && closePosition == expression.Length - 1)
                                {
                                    // Only the first top-level argument is used: in "Math.Max(a,
                                    // b)", SplitTopLevel gives "a". That text goes through
                                    // GetDataTypeOfBaseTypeName, so the result is None unless the
                                    // tables know it as a type name.
                                    string arguments = BracketMatcher.GetTextBetween(expression, openPosition, closePosition);
                                    if (arguments.Length > 0)
                                        return DataTypes.GetDataTypeOfBaseTypeName(StringSearch.SplitTopLevel(arguments, ',', false)[0]);
                                }
                            }
                        }
                    }
                }
            }

            // The second list applies to every language but only with the bare "Math." prefix. Its
            // bracket and argument handling is the same as in the .NET block.
            if (expression.IndexOf('(') > -1 && expression.IndexOf('.') > -1 && TextUtilities.StartsWithOrdinal(expression, "Math."))
            {
                foreach (string functionName in DataTypes.Copyright_LorriVik_g3531)
                {
                    if (TextUtilities.StartsWithOrdinal(expression, "Math." + functionName + "("))
                    {
                        int openPosition = expression.IndexOf('(');
                        int closePosition = BracketMatcher.FindClosingBracket(expression, openPosition);

                        if (closePosition > -1 && closePosition == expression.Length - 1)
                        {
                            string arguments = BracketMatcher.GetTextBetween(expression, openPosition, closePosition);
                            if (arguments.Length > 0)
                                return DataTypes.GetDataTypeOfBaseTypeName(StringSearch.SplitTopLevel(arguments, ',', false)[0]);
                        }
                    }
                }
            }

            // No check recognised the expression.
            return ParserDataTypes.None;
        }

        /// <summary>
        /// Empties the static collections _g3533 and _g3534 on every call. The other two
        /// collections are cleared only when the source is .NET, so with other source languages
        /// they keep their contents across calls.
        /// </summary>
        public static void Reset()
        {
            DataTypes._g3533.Clear();
            DataTypes._g3534.Clear();

            if (App.IsDotNetSource)
            {
                DataTypes._g3535.Clear();
                DataTypes.Copyright_LorriVik_g3536.Clear();
            }
        }
    }
}
