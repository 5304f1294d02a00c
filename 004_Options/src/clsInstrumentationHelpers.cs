/*
 * Helpers that find the nearest enclosing method block on a block stack, produce default-value
 * literal text for a type, and parse a field or local declaration into its modifiers, type, array
 * suffix, names and initializers. The string overload of GetDefaultValue first maps a type name to
 * a VariableType and hands off to the enum overload. If that mapping gives nothing, it checks for
 * BigInteger, Nullable, structures and enumerations. ParseDeclaration returns false on any part it
 * cannot parse or on cancellation, and its outputs may then be partly filled.
 */
using System;
using System.Collections.Generic;

internal static class clsInstrumentationHelpers
{
    /// <summary>
    /// Stack.ToArray lists items from top to bottom, so the innermost matching block is returned: a
    /// function, sub, constructor or event method. Returns null for a null or empty stack, or when
    /// no block matches.
    /// </summary>
    public static Block FindEnclosingMethodBlock(Stack<Block> blocks)
    {
        if (blocks != null && blocks.Count > 0)
        {
            Block[] arr = blocks.ToArray();
            for (int i = 0; i < arr.Length; i++)
            {
                StatementType type1 = arr[i].BlockType;
                if (type1 == StatementType.Function || type1 == StatementType.Sub || 
                    type1 == StatementType.Constructor || type1 == StatementType.EventMethod)
                {
                    return arr[i];
                }
            }
        }
        return null;
    }

    public static string GetDefaultValue(VariableType variableType)
    {
        // Integer types are tested first, so the switch only sees non-integer kinds. String,
        // object and unlisted kinds all yield 'None', and the other numeric kinds yield '0'.
        if (clsValueType.IsIntegerType(variableType))
        {
            return "0";
        }

        switch (variableType)
        {
            case VariableType.String:
                return "None";
            case VariableType.Double:
                return "0";
            case VariableType.Float:
                return "0";
            case VariableType.Boolean:
                return "False";
            case VariableType.Object:
                return "None";
            case VariableType.Char:
                // The C# escape produces the four-character text '\0', a quoted null character.
                return "'\\0'";
            case VariableType.Decimal:
                return "0";
            case VariableType.IntPtr:
                return "0";
            case VariableType.UIntPtr:
                return "0";
            case VariableType.Date:
                return "new System.DateTime()";
            default:
                return "None";
        }
    }

    /// <summary>
    /// When skipValueTypes is true, the VariableType mapping is bypassed and only the fallbacks
    /// below apply.
    /// </summary>
    public static string GetDefaultValue(string typeName, string typeArguments, bool skipValueTypes)
    {
        if (skipValueTypes == false)
        {
            VariableType type = clsValueType.GetVariableType(typeName);
            if (type != VariableType.Undefined)
            {
                return GetDefaultValue(type);
            }
        }

        if (typeName == "System.Numerics.BigInteger" || 
            typeName == "BigInteger") // imported or over-qualified
        {
            return "0";
        }
        // A Nullable with type arguments defaults to 'None'. Without arguments it falls through to
        // the structure and enumeration checks.
        if (typeName == "System.Nullable" && typeArguments.Length > 0)
        {
            return "None";
        }
        else if (clsArrays.IsStructure(typeName))
        {
            // A structure gets a parameterless construction of the bare type name; its type
            // arguments are not included.
            return "new " + typeName + "()";
        }
        else if (clsArrays.IsEnumeration(typeName))
        {
            return "0";
        }
        else
        {
            return "None";
        }
    }

    /// <summary>
    /// On success, names and initializers hold one entry per declarator at matching indexes, and an
    /// empty initializer entry means none was given.
    /// </summary>
    public static bool ParseDeclaration(string declaration, bool isField, out string modifiers, 
                              out string typeName, out string arraySuffix, out List<string> names, 
                              out List<string> initializers, out string typeArguments, 
                              out bool isImplicitlyTyped)
    {
        modifiers = "";
        typeName = "";
        arraySuffix = "";
        names = new List<string>();
        initializers = new List<string>();
        typeArguments = "";
        isImplicitlyTyped = false;

        string remainder = declaration.Trim();

        int dot;
        // Fields accept a leading run of access and storage modifiers and stop at the first other
        // word, while locals accept only const. Words containing '<' are never treated as
        // modifiers.
        if (isField)
        {
            while ((dot = clsIndexOf.IndexOfOutsideLiterals(remainder, ' ', 0)) > -1)
            {
                // Cancellation stops parsing and returns false.
                if (App.IsCancelled)
                {
                    return false;
                }

                string modifier = remainder.Substring(0, dot);

                bool match = false;
                if (modifier.IndexOf('<') == -1)
                {
                    if (modifier == CSKeywords.Public || modifier == CSKeywords.Private || 
                        modifier == CSKeywords.Internal || modifier == CSKeywords.Protected || 
                        modifier == CSKeywords.ReadOnly || modifier == CSKeywords.Static || 
                        modifier == CSKeywords.Const || 
                        modifier == "volatile")
                    {
                        match = true;
                    }
                }

                if (!match)
                {
                    break;
                }

                if (modifiers.Length == 0)
                {
                    modifiers = modifier;
                }
                else
                {
                    modifiers = modifiers + " " + modifier;
                }
                remainder = remainder.Substring(modifier.Length + 1);
            }
        }
        else
        {
            while ((dot = clsIndexOf.IndexOfOutsideLiterals(remainder, ' ', 0)) > -1)
            {
                if (App.IsCancelled)
                {
                    return false;
                }

                string modifier2 = remainder.Substring(0, dot);

                bool match2 = false;
                if (modifier2 == CSKeywords.Const)
                {
                    match2 = true;
                }

                if (match2)
                {
                    if (modifiers.Length == 0)
                    {
                        modifiers = modifier2;
                    }
                    else
                    {
                        modifiers = modifiers + " " + modifier2;
                    }
                    remainder = remainder.Substring(modifier2.Length + 1);
                }
                else
                {
                    break;
                }
            }
        }
        
        typeName = clsIdentifier.ReadTypeName(remainder, 0);
        if (typeName.Length == 0)
        {
            return false;
        }

        string args = remainder.Substring(typeName.Length);

        // The first '<' outside literals starts the type arguments. The bracketed text, plus any
        // dotted member path after its closing '>', is moved into typeArguments and removed from
        // args. Example: if args is '<int> xs', typeArguments becomes '<int>' and args becomes '
        // xs'.
        if (clsIndexOf.ContainsOutsideLiterals(args, 0, '<', true))
        {
            int lastAngle = clsIndexOf.IndexOfOutsideLiterals(args, '<', 0);

            if (lastAngle > -1)
            {
                int end = clsRegions.FindMatchingCloseAngle(args, lastAngle);

                typeArguments = "<" + clsRegions.GetTextBetween(args, lastAngle, end) + ">";

                if (args.Length > end + 1 && args[end + 1] == '.')
                {
                    string extra = clsExpressions.ReadPostfixExpression(args, end + 1, OperatorType.UnaryOps);
                    typeArguments = typeArguments + "." + extra;
                    args = args.Remove(end + 1, extra.Length + 1);
                }

                args = args.Remove(lastAngle, 1 + end - lastAngle);
            }
            else
            {
                typeArguments = "";
            }
        }
        // After the type and its arguments, args must start with an array suffix or a space.
        // Otherwise the text is not a declaration and false is returned.
        if (clsStringHelpers.StartsWithChar(args.TrimStart(), '['))
        {
            int lastSquare = args.IndexOf('[');

            int end = clsRegions.FindMatchingCloseSquare(args, lastSquare);

            if (end > -1)
            {
                arraySuffix = args.Substring(lastSquare, 1 + end - lastSquare);

                args = args.Substring(end + 1);
            }
        }
        else if (clsStringHelpers.StartsWithChar(args, ' ') == false)
        {
            return false;
        }

        // 'var' marks implicit typing only for locals. The remaining text is then treated as one
        // declarator and is not split on commas.
        if (isField == false && typeName == "var")
        {
            isImplicitlyTyped = true;
        }

        string[] vars;
        if (isImplicitlyTyped)
        {
            vars = new string[] { args };
        }
        else
        {
            vars = clsIndexOf.SplitOutsideLiterals(args, ',', false);
        }

        for (int i = 0; i < vars.Length; i++)
        {
            string cur = vars[i].Trim();
            
            string id = clsIdentifier.ReadIdentifier(cur, 0);
            if (id.Length == 0)
            {
                return false;
            }
            names.Add(id);

            string subargs = cur.Trim().Substring(id.Length);

            if (clsIndexOf.ContainsOutsideLiterals(subargs, 0, '=', true))
            {
                int eq = subargs.IndexOf('=');

                // Trailing semicolons are trimmed from the initializer.
                string val = subargs.Substring(eq + 1).Trim().TrimEnd(new char[] { ';' });
                
                if (isImplicitlyTyped)
                {
                    string junkA;
                    string junkB;
                    string junkC;
                    // For var, the type fields are replaced by those parsed from the initializer
                    // when it parses as a type expression. Otherwise they keep 'var'.
                    if (clsValueType.TryParseTypeExpression(val, out junkA, out junkB, out junkC, false, false))
                    {
                        typeName = junkA;
                        typeArguments = junkB;
                        arraySuffix = junkC;
                    }
                }
                else if (arraySuffix.Length > 0 && clsStringHelpers.StartsWithChar(val, '{'))
                {
                    int idx = subargs.IndexOf('{', eq + 1);
                    subargs = subargs.Insert(idx, clsTypeNames.NewKeyword + " " + typeName + typeArguments + arraySuffix + " ");
                    val = subargs.Substring(eq + 1).Trim().TrimEnd(new char[] { ';' });
                }

                initializers.Add(" = " + val);
            }
            else
            {
                initializers.Add("");
            }
        }

        return true;
    }
}
