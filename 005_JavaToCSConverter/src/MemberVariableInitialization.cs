/*
 * Parses the text of Java parameter and variable declarations into the pieces used to build C++
 * output, returning them through out parameters. ParseParameter reads a single parameter,
 * including a final modifier and varargs written with "...". ParseVariableDeclaration reads a
 * member or local declaration that may declare several comma-separated variables with
 * initializers. Both split the type from the variable part with
 * TypeDeclarationUtility.SplitTypeAndVariableDeclaration, read names with
 * IdentifierUtility.ParseIdentifierAt, and return false when no name is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class MemberVariableInitialization
{
    /// <summary>
    /// strippedLine is passed by ref, so the caller sees it with its trailing comment and any final
    /// keyword removed, and with whitespace trimmed. The non-varargs path returns false when no
    /// identifier follows the type; the varargs path always returns true.
    /// </summary>
    public static bool ParseParameter(ref string strippedLine, out string varName, out string translatedTypeName, out string arrayBrackets, out string typeArgs, out string typeArgsTranslated, out string typeName, out bool isVariableArgs, out bool isFinalVariable)
    {
        typeArgsTranslated = "";
        isVariableArgs = false;
        isFinalVariable = false;
        typeArgs = "";

        string comment;
        bool inBlockComment, outBlockComment;
        CommentUtility.RemoveTrailingComment(ref strippedLine, out comment, out inBlockComment, out outBlockComment);
        // final is recorded and removed so that the later type and name parsing does not see it as
        // part of the type.
        if (TextUtility.IndexOfWord(strippedLine, JavaKeyword.FINAL, 0, true) > -1)
        {
            isFinalVariable = true;
            strippedLine = TextUtility.ReplaceWord(strippedLine, JavaKeyword.FINAL, "", false, true);
        }
        strippedLine = strippedLine.Trim();

        string allVariables, varNameSuffix;
        // Varargs: the type is the text before "..." and the name is the text after it. For
        // example, "int... xs" gives typeName "int", varName "xs" and arrayBrackets "[]".
        if (strippedLine.Contains("..."))
        {
            int varEndingPeriods = strippedLine.IndexOf("...");
            string varTypeTemp = strippedLine.Substring(0, varEndingPeriods).Trim();
            varName = strippedLine.Substring(varEndingPeriods + "...".Length).Trim();
            isVariableArgs = true;
            string varTypeArraysStripped;
            int varTypeArraysStart;

            // Brackets already on the type are kept after an extra "[]" for the varargs dimension,
            // so "String[]... args" gives arrayBrackets "[][]".
            if (StringUtility.EndsWith(varTypeTemp, "]"))
            {

                int varArraysStart = BracketUtility.FindArrayBracketsStart(varTypeTemp, varTypeTemp.Length - 1);
                string varArraysTemp = varTypeTemp.Substring(varArraysStart);
                varTypeArraysStripped = varTypeTemp.Substring(0,varArraysStart).TrimEnd();

                arrayBrackets = "[]" + varArraysTemp;
            }
            else
            {

                arrayBrackets = "[]";
                varTypeArraysStripped = varTypeTemp;
            }
            // The '<' search runs on the unstripped type. For "List<String>... lists", typeName is
            // "List" and typeArgs is "<String>". If no closing bracket is found, typeArgs stays
            // empty.
            varTypeArraysStart = varTypeTemp.IndexOf('<');
            if (varTypeArraysStart > -1)
            {
                typeName = varTypeTemp.Substring(0, varTypeArraysStart).TrimEnd();
                int varTypeArraysEnd = BracketUtility.FindForwardClosing(varTypeTemp, varTypeArraysStart);
                if (varTypeArraysEnd > -1)
                {
                    typeArgs = varTypeTemp.Substring(varTypeArraysStart, 1 + varTypeArraysEnd - varTypeArraysStart);
                    typeArgsTranslated = TypeArgumentUtility.TranslateTypeArguments(typeArgs);
                }
            }
            else
            {
                typeName = varTypeArraysStripped;
            }
            translatedTypeName = TypeDeclarationUtility.TranslateType(typeName);
            return true;
        }
        TypeDeclarationUtility.SplitTypeAndVariableDeclaration(strippedLine, out typeName, out translatedTypeName, out typeArgs, out typeArgsTranslated, out arrayBrackets, out allVariables);
        allVariables = allVariables.Trim();
        // The name is the leading identifier of the variable part; anything after it is examined
        // as a suffix.
        varName = IdentifierUtility.ParseIdentifierAt(allVariables, 0);
        if (varName.Length == 0)
        {
            return false;
        }
        varNameSuffix = allVariables.Trim().Substring(varName.Length);
        // C-style brackets after the name, as in "int values[]", replace arrayBrackets with the
        // bracket text that follows the name.
        if (TextUtility.StartsWith(varNameSuffix, 0, '[', true))
        {
            varNameSuffix = varNameSuffix.TrimStart();
            int arrayEnd = BracketUtility.FindArrayBracketsEnd(varNameSuffix, 0);
            if (arrayEnd > -1)
            {
                arrayBrackets = varNameSuffix.Substring(0, arrayEnd + 1);
            }
        }
        return true;
    }


    /// <summary>
    /// Fills three parallel lists with one entry per declared variable, in order: variables,
    /// extraArrayBracketsPerVariable and initializations (empty when a variable has none).
    /// allVariablesInitialized becomes true as soon as any variable has an initializer. It returns
    /// false on cancellation or a missing name, and the outputs filled so far are kept.
    /// </summary>
    public static bool ParseVariableDeclaration(string strippedLine, bool memberDeclaration, out string modifiers, out string translatedTypeName, out string arrayBrackets, out List<string> variables, out bool allVariablesInitialized, out List<string> initializations, out string typeArgs, out string typeArgsTranslated, out bool hasLocalModifier, out bool isTransient, out List<string> extraArrayBracketsPerVariable, out bool isArrayDeclaration, out string typeName, out bool isLocalVar)
    {
        modifiers = "";
        translatedTypeName = "";
        arrayBrackets = "";
        variables = new List<string>();
        initializations = new List<string>();
        extraArrayBracketsPerVariable = new List<string>();
        isArrayDeclaration = false;
        allVariablesInitialized = false;
        typeArgsTranslated = "";
        isTransient = false;
        typeName = "";
        isLocalVar = false;
        typeArgs = "";
        hasLocalModifier = false;

        strippedLine = strippedLine.Trim();
        int spaceIndex;
        // For members, leading words are taken from the line up to each space. Access modifiers,
        // static, final and volatile are collected into modifiers, and transient sets isTransient.
        // The loop stops at the first other word, for example "private static int x = 1" gives
        // modifiers "private static" and leaves "int x = 1". A word containing '<' is never
        // treated as a modifier.
        if (memberDeclaration)
        {
            while ((spaceIndex = TextUtility.FindChar(strippedLine, ' ', 0)) > -1)
            {
                if (App.ConversionCancelled)
                {
                    return false;
                }
                string word = strippedLine.Substring(0, spaceIndex);
                bool isModifier = false;
                if (word.IndexOf('<') == -1)
                {
                    if (word == JavaKeyword.PUBLIC || word == JavaKeyword.PRIVATE || word == JavaKeyword.PROTECTED || word == JavaKeyword.STATIC || word == JavaKeyword.FINAL || word == "volatile")
                    {
                        isModifier = true;
                    }
                }
                if (isModifier)
                {
                    if (modifiers.Length == 0)
                    {
                        modifiers = word;
                    }
                    else
                    {
                        modifiers = modifiers + " " + word;
                    }
                    strippedLine = strippedLine.Substring(word.Length + 1);
                }
                else if (word == "transient")
                {
                    isTransient = true;
                    strippedLine = strippedLine.Substring(word.Length + 1);
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            // For locals, only repeated LOCAL_MODIFIER words are stripped.
            while ((spaceIndex = TextUtility.FindChar(strippedLine, ' ', 0)) > -1)
            {
                if (App.ConversionCancelled)
                {
                    return false;
                }
                string word = strippedLine.Substring(0, spaceIndex);
                if (word != JavaKeyword.LOCAL_MODIFIER)
                {
                    break;
                }
                hasLocalModifier = true;
                strippedLine = strippedLine.Substring(word.Length + 1);
            }
        }

        string allVarDeclarations;
        TypeDeclarationUtility.SplitTypeAndVariableDeclaration(strippedLine, out typeName, out translatedTypeName, out typeArgs, out typeArgsTranslated, out arrayBrackets, out allVarDeclarations);
        if (!memberDeclaration && typeName == "var")
        {
            isLocalVar = true;
        }

        string[] declarationVariables;
        // With local var, the whole remainder counts as one declarator, so commas inside its
        // initializer are not treated as variable separators.
        if (isLocalVar)
        {
            declarationVariables = new string[]{allVarDeclarations};
        }
        else
        {
            declarationVariables = TextUtility.Split(allVarDeclarations, ',', false);
        }
        for (int varIndex = 0; varIndex < declarationVariables.Length; ++varIndex)
        {
            string varName = declarationVariables[varIndex].Trim();

            string varNameOnly = IdentifierUtility.ParseIdentifierAt(varName, 0);
            if (varNameOnly.Length == 0)
            {
                return false;
            }
            variables.Add(varNameOnly);
            string varNameSuffix = varName.Trim().Substring(varNameOnly.Length);
            if (TextUtility.StartsWith(varNameSuffix, 0, '[', true))
            {
                varNameSuffix = varNameSuffix.TrimStart();
                int arrayEnd = BracketUtility.FindArrayBracketsEnd(varNameSuffix, 0);
                if (arrayEnd > -1)
                {
                    string arrayBracketsOnly = varNameSuffix.Substring(0, arrayEnd + 1);
                    varNameSuffix = varNameSuffix.Substring(arrayEnd + 1);
                    extraArrayBracketsPerVariable.Add(arrayBracketsOnly);
                    isArrayDeclaration = true;
                    // arrayBrackets is overwritten by the brackets of the last variable that has
                    // them. For "int a[], b", arrayBrackets is "[]", isArrayDeclaration is true,
                    // and the bracket entries are "[]" and "".
                    arrayBrackets = arrayBracketsOnly;
                }
                else
                {
                    extraArrayBracketsPerVariable.Add("");
                }
            }
            else
            {
                extraArrayBracketsPerVariable.Add("");
            }
            if (TextUtility.StartsWith(varNameSuffix, 0, '=', true))
            {
                // A diamond, "<>" or "< >", in the initializer is replaced with the declared
                // type's translated type arguments.
                if (typeArgsTranslated.Length > 0)
                {
                    varNameSuffix = TextUtility.Replace(varNameSuffix, "<>", typeArgsTranslated, false, false, true);
                    varNameSuffix = TextUtility.Replace(varNameSuffix, "< >", typeArgsTranslated, false, false, true);
                }
                int varEqual = varNameSuffix.IndexOf('=');
                // When the type has no brackets and '=' is immediately followed by '[', the
                // bracket pair becomes braces unless '(' follows it. For example, "=[1,2]" becomes
                // "={1,2}".
                if (arrayBrackets.Length == 0 && TextUtility.GetCharAt(varNameSuffix, varEqual + 1) == '[')
                {
                    int varInitBegin = varNameSuffix.IndexOf('[');
                    int varInitEnd = BracketUtility.FindForwardMatchingBrace(varNameSuffix,varInitBegin);
                    if (varInitEnd > -1)
                    {
                        if (varInitEnd + 1 >= varNameSuffix.Length || TextUtility.GetCharAt(varNameSuffix, varInitEnd + 1) != '(')
                        {
                            varNameSuffix = TextUtility.ReplaceCharAt(varNameSuffix, varInitBegin, 1, "{");
                            varNameSuffix = TextUtility.ReplaceCharAt(varNameSuffix, varInitEnd, 1, "}");
                        }
                    }
                }
                // The stored initializer keeps its leading '=' sign.
                initializations.Add(varNameSuffix);
                allVariablesInitialized = true;
            }
            else
            {
                initializations.Add("");
            }
        }

        return true;
    }

}
