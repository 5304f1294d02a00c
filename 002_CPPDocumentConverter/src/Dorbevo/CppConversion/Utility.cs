/*
 * Static text helpers for the converter: counting quote runs, shortening "new" expressions,
 * testing access modifiers, and producing default-value text for a type. Each one returns a value,
 * except FixNewInStatement, which edits the line passed by ref.
 */
using System;
using System.Collections.Generic;

namespace Dorbevo.CppConversion
{
    // Static class for shared utility functions
    static class Utility
    {
        /// <summary>
        /// Returns the longest run of consecutive double quotes. index advances along each run so
        /// the outer search restarts after it. Example: a""b" gives 2, and text with no quotes
        /// gives 0.
        /// </summary>
        public static int MaxQuoteCount(string text)
        {
            int result = 0;

            int index = -1;
            while ((index = text.IndexOf('"', index + 1)) > -1)
            {
                int quoteCount = 1;
                for (int i = index + 1; i < text.Length; i++)
                {
                    if (text[i] != '"')
                        break;
                    index++;
                    quoteCount++;
                }
                if (quoteCount > result)
                    result = quoteCount;
            }
            return result;
        }

        /// <summary>
        /// When the PreserveWhiteSpaceInsideArrayBrackets option is on and a "new" found after
        /// position 0 follows "=", this removes the text between "new" and the next "(". That
        /// happens only if the trimmed text already appears before the "new". Example: "Foo x = new
        /// Foo();" becomes "Foo x = new();" because "Foo" occurs at 0, before index 8.
        /// </summary>
        public static void FixNewInStatement(ref string lineCode)
        {
            if (Options.RemoveNewStatements.PreserveWhiteSpaceInsideArrayBrackets)
            {
                int newIndex1 = CSharpConverter.IndexOfCaseInsens(lineCode, "new", 0, true);
                if (newIndex1 > 0 && lineCode.Substring(0, newIndex1).TrimEnd().EndsWith("="))
                {
                    int bracketIndex = lineCode.IndexOf('(', newIndex1);
                    if (bracketIndex > -1)
                    {
                        int startIndex = newIndex1 + "new".Length;
                        string existingSpaces1 = lineCode.Substring(startIndex, bracketIndex - startIndex).Trim();

                        if (StringHelper.IndexOf(lineCode, existingSpaces1) < newIndex1)
                            lineCode = lineCode.Remove(startIndex, bracketIndex - startIndex);
                    }
                }
            }
        }

        public static bool CodeLineStartsWithAccessModifier(string code)
        {
            string trimmedCode = code.TrimStart();

            // Each keyword must be followed by a space, so "private protected" matches through its
            // first word.
            return StringHelper.StartsWith(trimmedCode, "private ") || StringHelper.StartsWith(trimmedCode, "public ") || StringHelper.StartsWith(trimmedCode, "protected ") || StringHelper.StartsWith(trimmedCode, "internal ");
        }

        public static bool IsAccessModifier(string name)
        {
            // "private protected" counts only when App.TargetCSharp7OrHigher is set; both orders
            // of protected internal are accepted.
            return name == "public" || name == "private" || name == "internal" || name == "protected" || (App.TargetCSharp7OrHigher && name == "private protected") || name == "protected internal" || name == "internal protected";
        }

        public static string DefaultInitializationString(VarType match)
        {
            // Any type that CPlusPlusConverter.IsIntegralType accepts gets "0" before the switch
            // is reached. Double gives "0R" for Visual Basic and "0D" otherwise.
            if (CPlusPlusConverter.IsIntegralType(match))
                return "0";

            switch (match)
            {
                case VarType.String:
                    return "null";
                case VarType.Double:
                    if (App.IsVisualBasic)
                        return "0R";
                    return "0D";
                case VarType.Float:
                    return "0F";
                case VarType.Boolean:
                    return "false";
                case VarType.Object:
                    return "null";
                case VarType.Char:
                    return "'\\0'";
                case VarType.Decimal:
                    return "0";
                case VarType.Date:
                    if (App.TargetCSharp7OrHigher)
                        return "default(System.DateTime)";
                    return "default(DateTime)";
                case VarType.IntPtr:
                    return "System.IntPtr.Zero";
                case VarType.UIntPtr:
                    return "System.UIntPtr.Zero";
                default:
                    return "null";
            }
        }

        /// <summary>
        /// Uses the VarType mapping only when structIsCSharpStruct is false and the type does not
        /// resolve to VarType.Invalid. After that, built-in integral names give "0", a type for
        /// which CplusArray reports either bracket count above -1 gives "default(typeName)", and
        /// anything else gives "null".
        /// </summary>
        public static string DefaultInitializationString(string typeName, string lineCode, bool structIsCSharpStruct)
        {
            if (!structIsCSharpStruct)
            {
                VarType varType = CPlusPlusConverter.GetVarType(typeName);
                if (varType != VarType.Invalid)
                    return DefaultInitializationString(varType);
            }

            if (BuiltInTypes.Instance.IsBuiltInIntegralType(typeName))
                return "0";

            CplusArray info = new CplusArray(typeName, lineCode);
            if (info.numBracketsRight > -1 || info.numBracketsLeft > -1)
                return "default(" + typeName + ")";

            return "null";
        }
    }
}
