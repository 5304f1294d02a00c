/*
 * Produces default-value source text for types, recognizes variable declarations, and takes apart
 * declaration and `new` expression text. Type names go through TypeHelpers to a TypeCode and then
 * to fixed default text, with BigInteger, Nullable, project structure and enum checks as
 * fallbacks. GetVariableDefinitionInformation strips leading modifier words, reads the type with
 * any generic and bracket suffixes, then splits the declarators into parallel lists of names and
 * initializer text. GetNewObjectInformation looks past `new` for an argument list and classifies
 * its contents against ClassRegistry. Both declaration loops return false early when
 * App.isCancelled is set.
 */
using System;
using System.Collections.Generic;

static class Inference
{
    public static string GetDefaultValueText(TypeCode tc)
    {
        // Any code accepted by TypeHelpers.isReferenceTypeValueType yields "0" before the switch
        // is reached, so the switch cases never handle such codes.
        if (TypeHelpers.isReferenceTypeValueType(tc))
            return "0";

        switch (tc)
        {
            case (TypeCode.String): return "null";
            case (TypeCode.Double): return "0";
            case (TypeCode.Float): return "0";
            case (TypeCode.Boolean): return "false";
            case (TypeCode.Object): return "null";
            // The escaped C# string yields the four-character text '\0', which is a char literal
            // in the generated source.
            case (TypeCode.Char): return "'\\0'";
            case (TypeCode.Decimal): return "0";
            case (TypeCode.IntPtr): return "System.IntPtr.Zero";
            case (TypeCode.UIntPtr): return "System.UIntPtr.Zero";
        }

        if (tc == TypeCode.Date)
            return "new System.DateTime()";

        // Any TypeCode not matched above falls back to "null".
        return "null";
    }


    /// <summary>
    /// Maps a type name to default text: non-nullable names try the TypeCode path first, then
    /// BigInteger, System.Nullable with type arguments, project structures and project enums are
    /// checked in that order, ending in "null".
    /// </summary>
    public static string GetDefaultValueText(string text, string extraText, bool isNullableType)
    {
        // Nullable types skip the TypeCode mapping, so a name that would map to "0" there gets no
        // value from this branch and goes on to the checks below.
        if (!isNullableType)
        {
            TypeCode tc = TypeHelpers.greatestTypeByString(text);

            // Empty means the name was not recognized as a known TypeCode, so the name-based
            // checks below still run.
            if (tc != TypeCode.Empty)
                return GetDefaultValueText(tc);
        }

        if (text == "System.Numerics.BigInteger" || text == "BigInteger")
            return "0"; // new System.Numerics.BigInteger()

        // A bare "System.Nullable" with empty extraText does not match here and falls through to
        // the structure and enum checks.
        if (text == "System.Nullable" && extraText.Length > 0)
            return "null"; // new System.Nullable< int >()

        // If the type is a Structure (NOT a Class) defined in the project --> never returns static,
        // since a Static Class is not a Structure, so we don't need to worry about finding the proper file in the project.
        if (ProjectTypes.isStructureType(text))
            return "new " + text + extraText + "()";

        // This checks if it's an enum defined in the project.
        if (ProjectTypes.isEnumType(text))
            return "0";

        return "null";
    }


    /// <summary>
    /// The identifier found by searching left in text is the lookup key; text itself is then
    /// compared with each entry's I_type, and only entries whose I_scopeIndex equals textIndex
    /// count. A missing key or no matching entry gives false.
    /// </summary>
    public static bool priorTextIsVariableDefinition(string text, int textIndex, Dictionary<string, List<ReferenceItemInformation>> varDefsAtScopeLevel)
    {
        string word = WordHelpers.searchLeftForIdentifier(text);

        if (varDefsAtScopeLevel.ContainsKey(word))
        {
            foreach (var I in varDefsAtScopeLevel[word])
            {
                if (I.I_scopeIndex == textIndex)
                {
                    if (I.I_type == text || TypeHelpers.equivalent(text, I.I_type))
                        return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// ClassRegistry is asked first and InterfaceRegistry only if it misses; the first hit supplies
    /// isStatic and staticText.
    /// </summary>
    public static bool tryToGetStaticType(string text, out bool isStatic, out string staticText)
    {
        if (ClassRegistry.Instance.hasStaticType(text, out isStatic, out staticText))
            return true;

        if (InterfaceRegistry.Instance.hasStaticType(text, out isStatic, out staticText))
            return true;

        // After both misses the outputs are set to false and "", replacing whatever the registry
        // calls wrote.
        isStatic = false;
        staticText = "";
        return false;
    }


    /// <summary>
    /// Returns false on cancellation, when no type is found, when only spaces follow the type, or
    /// when a declarator has no name. full collects stripped modifiers, while names and equalsText
    /// grow together, one entry per declarator.
    /// </summary>
    public static bool GetVariableDefinitionInformation(string text, bool isForLoop, out string full, out string type, out string staticExtraText, out List<string> names, out List<string> equalsText, out string extraType, out bool isVar)
    {
        full = "";
        type = "";
        extraType = "";
        names = new List<string>();
        equalsText = new List<string>();
        staticExtraText = "";
        isVar = false;

        text = text.Trim();

        // In for-loop mode any run of new, const, unsafe, readonly, virtual, volatile or static
        // words is stripped; otherwise only static is. For "static const int x" outside a loop,
        // full becomes "static" and text becomes "const int x".
        if (isForLoop)
        {
            string s;

            int uIndex;
            while ((uIndex = Helpers.findFirstOf(text, ' ', 0)) > -1)
            {
                if (App.isCancelled) return false;

                s = text.Substring(0, uIndex);
                bool eB = false;

                // A word containing '<' is a generic type, so it is never treated as a modifier.
                if (s.IndexOf('<') == -1)
                {
                    if (s == Keyword.New || s == Keyword.Const || s == Keyword.Unsafe || s == Keyword.ReadOnly || s == Keyword.Virtual || s == Keyword.Volatile || s == Keyword.Static || s == "volatile")
                        eB = true;
                }

                if (eB)
                {
                    if (full.Length == 0)
                        full = s;
                    else
                        full = full + " " + s;

                    // Drops the word and the one space after it, so the next pass finds the next
                    // space.
                    text = text.Substring(s.Length + 1);
                    continue;
                }

                // The first word that is not a modifier ends the stripping; it is kept for the
                // type search.
                break;
            }
        }
        else
        {
            int uIndex;
            while ((uIndex = Helpers.findFirstOf(text, ' ', 0)) > -1)
            {
                if (App.isCancelled) return false;

                string s = text.Substring(0, uIndex);

                bool eB = false;

                if (s == Keyword.Static)
                    eB = true;

                if (eB)
                {
                    if (full.Length == 0)
                        full = s;
                    else
                        full = full + " " + s;

                    text = text.Substring(s.Length + 1);
                    continue;
                }

                break;
            }
        }


        type = TypeParser.searchRightForType(text, 0);

        if (type.Length == 0)
            return false;

        // s1 is everything after the type text, holding any generic, array and declarator parts.
        string s1 = text.Substring(type.Length);

        // Generic arguments right after the type move into extraType with their angle brackets and
        // are cut from s1.
        if (Helpers.charAtIndexEquals(s1, 0, '<', true))
        {
            int arrayIndex = Helpers.findFirstOf(s1, '<', 0);

            if (arrayIndex > -1)
            {
                int endIndex = BracketHelpers.findMatchingRightAngle(s1, arrayIndex);

                extraType = "<" + BracketHelpers.StringRange(s1, arrayIndex, endIndex) + ">";

                if (s1.Length > endIndex + 1 && s1[endIndex + 1] == '.')
                {
                    string s2 = WordHelpers.nextWord(s1, endIndex + 1, Operators.UnaryOps);

                    extraType = extraType + "." + s2;
                    // The member name is removed before the angle range, so arrayIndex and
                    // endIndex still point at the right characters for the removal on the next
                    // step.
                    s1 = s1.Remove(endIndex + 1, s2.Length + 1);
                }

                s1 = s1.Remove(arrayIndex, 1 + endIndex - arrayIndex);
            }
            else
                extraType = "";
        }

        // An array suffix such as "[]" goes to staticExtraText; without one, a remainder of only
        // spaces means there is no declarator, so the text is rejected.
        if (Helpers.charAtIndexEquals(s1, 0, '[', true))
        {
            int arrayIndex = s1.IndexOf('[');
            int endIndex = BracketHelpers.findMatchingBracket(s1, arrayIndex);

            if (endIndex > -1)
            {
                staticExtraText = s1.Substring(arrayIndex, 1 + endIndex - arrayIndex);
                s1 = s1.Substring(endIndex + 1);
            }
        }
        else if (SpaceHelpers.allEmptySpace(s1, ' '))
        {
            return false;
        }

        // Since the default definition value can define the explicit type, we'll run this *after* we get the text after the type.
        if (!isForLoop && type == "var")
            isVar = true;


        string[] splitted;

        // A var declaration is not split on commas, so the whole remainder is one declarator and
        // commas in its initializer stay in place.
        if (isVar)
            splitted = new string[] { s1 };
        else
            splitted = Helpers.splitAndKeepDelimiters(s1, ',', false);

        for (int j = 0; j < splitted.Length; j++)
        {
            string s2 = splitted[j].Trim();

            string name = TypeParser.searchRightForIdentifier(s2, 0);

            if (name.Length == 0)
                return false;

            names.Add(name);

            string s4 = s2.Trim().Substring(name.Length);

            if (Helpers.charAtIndexEquals(s4, 0, '=', true))
            {
                int equalsIndex = s4.IndexOf('=');
                // For " = 5;" this gives s5 "5", stored as " = 5"; trailing semicolons are
                // dropped.
                string s5 = s4.Substring(equalsIndex + 1).Trim().TrimEnd(';');
                equalsText.Add(" = " + s5);

                string definedType;
                string definedExtraType;
                string definedExtraText;

                // For var, the type inferred from the initializer replaces type, extraType and
                // staticExtraText; if inference fails they keep "var" and the earlier values.
                if (isVar && TypeHelpers.tryToGetDefinedTypeFromText(s5, out definedType, out definedExtraType, out definedExtraText, false, false))
                {
                    type = definedType;
                    extraType = definedExtraType;
                    staticExtraText = definedExtraText;
                }
            }
            else
            {
                // An empty entry keeps equalsText aligned with names for declarators without an
                // initializer.
                equalsText.Add("");
            }
        }

        return true;
    }


    /// <summary>
    /// textIndex points at "new". The outputs stay at "", false and -1 unless an argument list is
    /// found right after the type, either after its generic arguments or directly.
    /// </summary>
    public static void GetNewObjectInformation(string text, int textIndex, out string extraType, out bool isStatic, out bool isMain, out int parenIndex, out int idx, out bool wasLambda)
    {
        extraType = "";
        isStatic = false;
        isMain = false;
        idx = -1;
        parenIndex = -1;
        wasLambda = false;

        int afterNewIndex = textIndex + "new".Length;

        string noAttr = TypeParser.searchRightForType(text, afterNewIndex);
        int index = SpaceHelpers.indexOfNonEmptySpace(text, noAttr, afterNewIndex) + noAttr.Length;

        if (index == -1 || index == text.Length - 1)
            return;

        char c = Helpers.charAtIndex(text, index);

        // ArrayList<string> items = new ArrayList<string >();
        if (c == '<')
        {
            int openAngleIndex = text.IndexOf('<', index);
            int endIndex = BracketHelpers.findMatchingRightAngle(text, openAngleIndex);

            if (endIndex == -1 || endIndex == text.Length - 1)
                return;

            // The parenthesis must follow the closing angle bracket immediately; otherwise
            // parenIndex stays -1 and nothing more is read.
            if (Helpers.charAtIndex(text, endIndex + 1) == '(')
                parenIndex = text.IndexOf('(', endIndex + 1);
        }
        // List<string> = new();
        else if (c == '(')
        {
            parenIndex = text.IndexOf('(', index);
        }

        if (parenIndex > -1)
        {
            idx = BracketHelpers.findMatchingParen(text, parenIndex);

            // An unmatched parenthesis with "=>" after it is taken as a lambda argument and stops
            // the analysis.
            if (idx == -1 && Helpers.findFirstOf(text.Substring(parenIndex + 1), "=>", 0, false, true) > -1)
            {
                wasLambda = true;
                return;
            }

            // Empty argument text, as in "new Foo()", leaves extraType empty and all flags false.
            string newObjectEqualsValue = BracketHelpers.StringBetween(text, parenIndex, idx);

            if (newObjectEqualsValue.Length == 0)
                return;

            if (newObjectEqualsValue.Contains("=>"))
            {
                wasLambda = true;
                return;
            }
            else
            {
                // The argument text itself becomes extraType; a registered class sets isMain and
                // returns, while a registered static class sets isStatic instead.
                extraType = newObjectEqualsValue;

                if (ClassRegistry.Instance.hasClass(extraType))
                {
                    isMain = true;
                    return;
                }
                else if (ClassRegistry.Instance.hasStaticClass(extraType))
                {
                    isStatic = true;
                }
            }
        }

        return;
    }
}
