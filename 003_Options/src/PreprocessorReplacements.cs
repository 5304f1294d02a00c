/*
 * Records object-like and function-like macro definitions by name and rewrites lines of source
 * text by substituting their replacement bodies. AddMacro and AddMacroCall add one reference per
 * definition. When exactly one active reference already exists, they disable it; otherwise they
 * drop duplicates or flag the name in the shared conflict set. DisableMacro and DisableMacroCall
 * switch references off by position. ReplaceMacros and ReplaceMacroCalls then scan a line, apply a
 * name only when exactly one reference is usable, and record handled names so a caller can repeat
 * passes without expanding the same macro twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class PreprocessorReplacements
{
    /// <summary>
    /// Reports whether a name is in macroConflicts; definition names and call names share this one
    /// set, and nothing in this class ever removes an entry.
    /// </summary>
    internal bool HasMacroConflict(string text)
    {
        return macroConflicts.Contains(text);
    }

    /// <summary>
    /// Returns true only when exactly one reference in the list is still Valid, handing it out;
    /// zero valid entries or two or more give false with a null out value. Example: [valid,
    /// disabled, valid] stops at the second valid entry and returns false.
    /// </summary>
    private bool GetSingleNondisabledReplacement(List<MacroCallReplacementReference> replacementReferences, out MacroCallReplacementReference replacementReference)
    {
        replacementReference = null;
        foreach (MacroCallReplacementReference replacement in replacementReferences)
        {
            if (replacement.Valid)
            {
                if (replacementReference == null)
                    replacementReference = replacement;
                else
                {
                    replacementReference = null;
                    return false;
                }
            }
        }

        return replacementReference != null;
    }
    /// <summary>
    /// Same single-active-reference search as the overload above, for object-like macro
    /// definitions.
    /// </summary>
    private bool GetSingleNondisabledReplacement(List<MacroDefinitionReplacementReference> replacementReferences, out MacroDefinitionReplacementReference replacementReference)
    {
        replacementReference = null;
        foreach (MacroDefinitionReplacementReference replacement in replacementReferences)
        {
            if (replacement.Valid)
            {
                if (replacementReference == null)
                    replacementReference = replacement;
                else
                {
                    replacementReference = null;
                    return false;
                }
            }
        }

        return replacementReference != null;
    }

    /// <summary>
    /// Disables every definition reference, under any name, recorded at the given position. The
    /// entry stays in its list, so list counts are unchanged and the Valid checks in ReplaceMacros
    /// skip it.
    /// </summary>
    public void DisableMacro(int position)
    {
        foreach (string macroName in this.macroDefinitionReplacements.Keys)
        {
            foreach (MacroDefinitionReplacementReference replacementReference in this.macroDefinitionReplacements[macroName])
            {
                if (replacementReference.Position == position)
                    replacementReference.DisableReplacement();
            }
        }
    }
    /// <summary>
    /// Position-based disabling for function-like macros, with the same effect as DisableMacro:
    /// entries remain in their lists but are no longer Valid.
    /// </summary>
    public void DisableMacroCall(int position)
    {
        foreach (string macroName in this.macroCallReplacements.Keys)
        {
            foreach (MacroCallReplacementReference replacementReference in this.macroCallReplacements[macroName])
            {
                if (replacementReference.Position == position)
                    replacementReference.DisableReplacement();
            }
        }
    }

    /// <summary>
    /// Appends a new definition for macroName. If the name exists with exactly one active
    /// reference, that one is disabled so the new one becomes the only active one. Otherwise, an
    /// identical active body recorded at the same position or at -1 makes the call a no-op. With
    /// commentOutStatements the whole name is dropped and nothing is added; without it, the name is
    /// flagged as conflicting.
    /// </summary>
    public void AddMacro(string macroName, string replacementString, bool commentOutStatements, int position, bool flagSelfReferences, bool ignoreConditionalConflict)
    {
        if (this.macroDefinitionReplacements.ContainsKey(macroName))
        {
            MacroDefinitionReplacementReference existingReference;
            if (GetSingleNondisabledReplacement(this.macroDefinitionReplacements[macroName], out existingReference))
                existingReference.DisableReplacement();
            else
            {
                foreach (MacroDefinitionReplacementReference replacementReference in this.macroDefinitionReplacements[macroName])
                {
                    if (replacementReference.Valid)
                    {
                        if (replacementReference.Position == -1 || replacementReference.Position == position)
                        {
                            if (replacementReference.ReplacementString == replacementString)
                                return;
                        }
                    }
                }

                // Removing the key discards every recorded definition for the name, so
                // ReplaceMacros no longer sees it until it is added again.
                if (commentOutStatements)
                {
                    this.macroDefinitionReplacements.Remove(macroName);
                    return;
                }

                if (!macroConflicts.Contains(macroName))
                    macroConflicts.Add(macroName);
            }
        }
        else
        {
            this.macroDefinitionReplacements.Add(macroName, new List<MacroDefinitionReplacementReference>());

            // Even a first definition is flagged when position is above zero, unless
            // ignoreConditionalConflict is set; positions 0 and -1 never flag here.
            if (position > 0 && !ignoreConditionalConflict && !macroConflicts.Contains(macroName))
                macroConflicts.Add(macroName);
        }

        // Self-references in the body are renamed with a temporary suffix, as whole words outside
        // quotes, so the stored body no longer contains the bare macro name as a word.
        if (flagSelfReferences)
            replacementString = Utility.Utilities.ReplaceWordOutsideOfQuotes(replacementString, macroName, macroName + "DorbevoTempFlag_", true, true);

        this.macroDefinitionReplacements[macroName].Add(new MacroDefinitionReplacementReference(replacementString, position));
    }

    /// <summary>
    /// Function-like counterpart of AddMacro with the same disable, duplicate, removal and conflict
    /// rules; a duplicate here must also have a matching parameter list. The reference is built
    /// first so its fields can be compared with existing ones.
    /// </summary>
    internal void AddMacroCall(string macroName, string[] parameters, string replacementString, bool isVariadic, bool commentOutStatements, int position, bool ignoreConditionalConflict)
    {
        MacroCallReplacementReference newReference = new MacroCallReplacementReference(parameters, replacementString, isVariadic, position);

        if (this.macroCallReplacements.ContainsKey(macroName))
        {
            MacroCallReplacementReference existingReference;
            if (GetSingleNondisabledReplacement(this.macroCallReplacements[macroName], out existingReference))
                existingReference.DisableReplacement();
            else
            {
                foreach (MacroCallReplacementReference replacementReference in this.macroCallReplacements[macroName])
                {
                    if (replacementReference.Valid)
                    {
                        if (replacementReference.Position == -1 || replacementReference.Position == newReference.Position)
                        {
                            if (replacementReference.ReplacementString == newReference.ReplacementString && ParametersMatch(replacementReference.Parameters, newReference.Parameters))
                                return;
                        }
                    }
                }

                if (commentOutStatements)
                {
                    this.macroCallReplacements.Remove(macroName);
                    return;
                }

                if (!macroConflicts.Contains(macroName))
                    macroConflicts.Add(macroName);
            }
        }
        else
        {
            this.macroCallReplacements.Add(macroName, new List<MacroCallReplacementReference>());

            if (position > 0 && !ignoreConditionalConflict && !macroConflicts.Contains(macroName))
                macroConflicts.Add(macroName);
        }

        this.macroCallReplacements[macroName].Add(newReference);
    }

    /// <summary>
    /// Treats the same array, or two nulls, as equal and exactly one null as unequal. Otherwise it
    /// compares element by element in order, so (a, b) and (b, a) differ.
    /// </summary>
    private static bool ParametersMatch(string[] parameters, string[] otherParameters)
    {
        if (parameters == otherParameters)
            return true;

        return parameters != null && otherParameters != null && parameters.SequenceEqual(otherParameters);
    }

    /// <summary>
    /// Checks every defined name against the line. A name already in handledMacros is skipped, and
    /// one that gets replaced is added to it, so a caller looping until replacedMacro is false does
    /// not expand the same macro twice. A name with several references is replaced only if exactly
    /// one is active; otherwise a message is printed. A lone reference is used only while Valid. A
    /// null handledMacros turns off both the skip and the recording.
    /// </summary>
    public void ReplaceMacros(ref string text, HashSet<string> handledMacros, out bool replacedMacro)
    {
        replacedMacro = false;
        // Computed once for the whole line so that ReplaceMacro rewrites only the body of a
        // #define line.
        bool isDefine = Utility.Utilities.StartsWithFromPosition(text, 0, "#define ", true, true, true);

        foreach (string macroName in this.macroDefinitionReplacements.Keys)
        {
            if (handledMacros != null && handledMacros.Contains(macroName))
                continue;

            // Quick presence check before the lists are examined; ReplaceMacro repeats it before
            // substituting.
            if (Utility.Utilities.IndexOf(text, macroName, 0, false, true) > -1)
            {
                bool replacedText = false;

                if (this.macroDefinitionReplacements[macroName].Count > 1)
                {
                    MacroDefinitionReplacementReference replacementReference;
                    if (GetSingleNondisabledReplacement(this.macroDefinitionReplacements[macroName], out replacementReference))
                        ReplaceMacro(ref text, macroName, replacementReference.ReplacementString, isDefine, out replacedText);
                    else
                        Message.OutputMessage(MessageStrings.DefineMacroDefinedInPreprocessorConditionalAndCannotBeReplaced, macroName);
                }
                else if (this.macroDefinitionReplacements[macroName].Count > 0 && this.macroDefinitionReplacements[macroName][0].Valid)
                    ReplaceMacro(ref text, macroName, this.macroDefinitionReplacements[macroName][0].ReplacementString, isDefine, out replacedText);

                if (replacedText)
                {
                    replacedMacro = true;

                    if (handledMacros != null)
                        handledMacros.Add(macroName);
                }
            }
        }
    }

    /// <summary>
    /// Function-like counterpart of ReplaceMacros with the same handledMacros and
    /// single-active-reference rules; it does nothing unless the ReplaceMacroCalls setting is on.
    /// The #define position is found once so ReplaceMacroCall can skip the name being defined.
    /// </summary>
    public void ReplaceMacroCalls(ref string text, HashSet<string> handledMacros, out bool replacedMacro)
    {
        replacedMacro = false;

        int defineIndex;
        if (Utility.Utilities.StartsWithFromPosition(text, 0, "#define ", true, true, true))
            defineIndex = StringFunctions.IndexOf(text, "#define ");
        else
            defineIndex = -1;

        if (Options.Settings.ReplaceMacroCalls)
        {
            foreach (string macroCall in this.macroCallReplacements.Keys)
            {
                if (handledMacros != null && handledMacros.Contains(macroCall))
                    continue;

                if (Utility.Utilities.IndexOf(text, macroCall, 0, false, true) > -1)
                {
                    bool replacedText = false;

                    if (this.macroCallReplacements[macroCall].Count > 1)
                    {
                        MacroCallReplacementReference replacementReference;
                        if (GetSingleNondisabledReplacement(this.macroCallReplacements[macroCall], out replacementReference))
                            ReplaceMacroCall(ref text, macroCall, replacementReference, defineIndex, out replacedText);
                        else
                            Message.OutputMessage(MessageStrings.DefineMacroDefinedInPreprocessorConditionalAndCannotBeReplaced, macroCall);
                    }
                    else if (this.macroCallReplacements[macroCall].Count > 0 && this.macroCallReplacements[macroCall][0].Valid)
                        ReplaceMacroCall(ref text, macroCall, this.macroCallReplacements[macroCall][0], defineIndex, out replacedText);

                    if (replacedText)
                    {
                        replacedMacro = true;

                        if (handledMacros != null)
                            handledMacros.Add(macroCall);
                    }
                }
            }
        }
    }

    /// <summary>
    /// On a #define line it splits off the defined name, substitutes only within the body, and
    /// rebuilds the line with its original leading whitespace. For example, '  #define A B' becomes
    /// '  #define A X' when B maps to X. On any other line the whole text is substituted.
    /// </summary>
    private void ReplaceMacro(ref string text, string macroName, string replacementString, bool isDefine, out bool replacedText)
    {
        replacedText = false;

        if (Utility.Utilities.IndexOf(text, macroName, 0, false, true) > -1)
        {
            if (isDefine)
            {
                // only the body of a #define is replaced, never the name being defined
                int defineIndex = StringFunctions.IndexOf(text, "#define ");
                string definition = text.Substring(defineIndex + "#define ".Length).Trim();
                string definedName = WordUtilities.GetMacroNameAt(definition, 0);
                // Everything after the defined name is the body; the defined name itself is never
                // searched.
                string body = definition.Substring(definedName.Length).Trim();

                if (Utility.Utilities.IndexOf(body, macroName, 0, false, true) > -1)
                {
                    body = Utility.Utilities.ReplaceOutsideOfQuotes(body, macroName, replacementString, true, false, true);
                    text = Utility.Utilities.GetLeadingWhitespace(text) + "#define " + definedName + " " + body;
                    replacedText = true;
                }
            }
            else if (!Utility.Utilities.StartsWithFromPosition(text, 0, "typedef " + replacementString, true, true, true))
            {
                // Reached only when the line does not start with typedef followed by the
                // replacement text, so such a declaration is left as written.
                text = Utility.Utilities.ReplaceOutsideOfQuotes(text, macroName, replacementString, true, false, true);
                replacedText = true;
            }
        }
    }

    /// <summary>
    /// Expands each call of the form name(args) in the line. The argument text is found by matching
    /// parentheses and split on commas outside quotes. Each argument is then substituted into a
    /// copy of the body, parameter by parameter, and the span from the name to the closing
    /// parenthesis is replaced by the result. A call with no closing parenthesis or a wrong
    /// argument count is left unchanged.
    /// </summary>
    private void ReplaceMacroCall(ref string text, string macroCall, MacroCallReplacementReference replacementReference, int defineIndex, out bool replacedText)
    {
        replacedText = false;

        if (text.IndexOf('(') > -1)
            text = Utility.Utilities.ReplaceOutsideOfQuotes(text, macroCall + " (", macroCall + "(", true, false, true);

        int callPos = -1;
        // Each search starts one character past the previous hit, so text just inserted by an
        // expansion at callPos is itself scanned for further calls.
        while ((callPos = Utility.Utilities.IndexOfWord(text, macroCall + "(", callPos + 1, true)) > -1)
        {
            if (App.IsCanceled)
                return;

            // skip the macro name within its own #define
            if (defineIndex > -1 && callPos < defineIndex + "#define ".Length + 2)
                continue;

            // The search matched the name immediately followed by '(', so this index is that
            // parenthesis.
            int openParenPos = callPos + macroCall.Length;
            int closeParenPos = BracketUtilities.IndexOfMatchingCloseParen(text, openParenPos);
            if (closeParenPos == -1)
                continue;

            string argumentText = BracketUtilities.GetTextBetween(text, openParenPos, closeParenPos);

            // An empty call to a macro with no parameter list is replaced by its body after
            // collapsing whitespace around ##; with body 'a ## b', 'F()' becomes 'a##b'.
            if (argumentText.Length == 0 && replacementReference.Parameters == null)
            {
                string replacement = replacementReference.ReplacementString;
                RemoveWhitespaceAroundTokenPasting(ref replacement);
                text = Utility.Utilities.Replace(text, callPos, 1 + closeParenPos - callPos, replacement);
                replacedText = true;
                continue;
            }

            string[] arguments = Utility.Utilities.SplitButDontTreatDelimitersWithinQuotesAsSplitters(argumentText, ',', false);
            // The argument count must equal the parameter count, except that a variadic macro
            // accepts at least as many; for M(x, ...), the call M(1, 2, 3) passes because 3 >= 2.
            if (arguments.Length != replacementReference.Parameters.Length && !(replacementReference.IsVariadic && arguments.Length >= replacementReference.Parameters.Length))
                continue;

            string replacementString = replacementReference.ReplacementString;
            bool hasTokenPasting;
            // Whitespace around ## is removed once per call so the paste checks below can test the
            // character directly next to a parameter.
            if (replacementString.Contains("##"))
            {
                RemoveWhitespaceAroundTokenPasting(ref replacementString);
                hasTokenPasting = true;
            }
            else
                hasTokenPasting = false;

            for (int paramIndex = 0; paramIndex < arguments.Length; paramIndex++)
            {
                // On reaching the ... parameter, the remaining arguments are joined with ', ' in
                // place of __VA_ARGS__ and the loop ends; M(1, 2, 3) with parameters (x, ...)
                // gives '2, 3'.
                if (replacementReference.IsVariadic && replacementReference.Parameters[paramIndex] == "...")
                {
                    string variadicArguments = "";
                    for (int argIndex = paramIndex; argIndex < arguments.Length; argIndex++)
                    {
                        if (argIndex > paramIndex)
                            variadicArguments += ", ";
                        variadicArguments += arguments[argIndex].Trim();
                    }
                    replacementString = Utility.Utilities.ReplaceWordOutsideOfQuotes(replacementString, "__VA_ARGS__", variadicArguments, false, true);
                    break;
                }

                string parameter = replacementReference.Parameters[paramIndex];
                string argument = arguments[paramIndex].Trim();

                // '# p' and '#@ p' are tightened to '#p' and '#@p' so the stringizing and
                // charizing checks can look at the characters just before the parameter.
                replacementString = Utility.Utilities.ReplaceOutsideOfQuotes(replacementString, "# " + parameter, "#" + parameter, true, true, true);
                replacementString = Utility.Utilities.ReplaceOutsideOfQuotes(replacementString, "#@ " + parameter, "#@" + parameter, true, true, true);

                int paramPos = -1;
                // Walks the occurrences of the parameter in the body in order. In the paste and
                // whole-word branches, the position is advanced past the inserted argument before
                // the next search.
                while ((paramPos = Utility.Utilities.IndexOf(replacementString, parameter, paramPos + 1, true, true)) > -1)
                {
                    if (App.IsCanceled)
                        return;

                    // stringizing: #param
                    if (paramPos > 0 && replacementString[paramPos - 1] == '#' && (paramPos < 2 || replacementString[paramPos - 2] != '#'))
                    {
                        // #x with argument 'a + b' becomes "a + b", replacing both the # and the
                        // parameter; the check above excludes ## so a paste is not taken for
                        // stringizing.
                        replacementString = Utility.Utilities.Replace(replacementString, paramPos - 1, 1 + parameter.Length, "\"" + argument + "\"");
                        continue;
                    }

                    // charizing: #@param
                    if (paramPos > 1 && replacementString[paramPos - 1] == '@' && replacementString[paramPos - 2] == '#')
                    {
                        // #@x with argument c becomes 'c', removing both marker characters.
                        replacementString = Utility.Utilities.Replace(replacementString, paramPos - 2, 2 + parameter.Length, "'" + argument + "'");
                        continue;
                    }

                    // token pasting: param## or ##param
                    if (hasTokenPasting)
                    {
                        // A parameter touching # on either side is substituted even when it is not
                        // a whole word. In body 'x##_t' with argument int, x becomes int, giving
                        // 'int##_t'; the ## characters themselves are left in place here.
                        bool pastedAfter = paramPos + parameter.Length < replacementString.Length && replacementString[paramPos + parameter.Length] == '#';
                        bool pastedBefore = paramPos > 0 && replacementString[paramPos - 1] == '#';
                        if (pastedAfter || pastedBefore)
                        {
                            replacementString = Utility.Utilities.Replace(replacementString, paramPos, parameter.Length, argument);
                            paramPos += argument.Length;
                            continue;
                        }
                    }

                    // Otherwise only whole-word matches are substituted, so parameter x does not
                    // alter the x inside max.
                    if (Utility.Utilities.IsWholeWordAtPosition(replacementString, parameter, paramPos))
                    {
                        replacementString = Utility.Utilities.Replace(replacementString, paramPos, parameter.Length, argument);
                        paramPos += argument.Length;
                    }
                }
            }

            // Replaces from the start of the name through the closing parenthesis, a length of
            // closeParenPos - callPos + 1.
            text = Utility.Utilities.Replace(text, callPos, 1 + closeParenPos - callPos, replacementString);
            replacedText = true;
        }
    }

    /// <summary>
    /// Trims whitespace on both sides of every ##, so 'a ## b' becomes 'a##b'. A ## at the very end
    /// keeps the text before it and drops the ## itself.
    /// </summary>
    private void RemoveWhitespaceAroundTokenPasting(ref string text)
    {
        int pastePos = -2;
        while ((pastePos = Utility.Utilities.IndexOf(text, "##", pastePos + 2, true, true)) > -1)
        {
            string before = text.Substring(0, pastePos).TrimEnd();
            if (pastePos + "##".Length < text.Length)
                text = before + "##" + text.Substring(pastePos + "##".Length).TrimStart();
            else
                text = before;
        }
    }

    /// <summary>
    /// Function-like macros by name; each list keeps every recorded definition, disabled ones
    /// included.
    /// </summary>
    private readonly Dictionary<string, List<MacroCallReplacementReference>> macroCallReplacements = new Dictionary<string, List<MacroCallReplacementReference>>();
    /// <summary>
    /// Object-like macros by name, kept the same way; a name can map to an empty list only if
    /// AddMacro adds the key and then returns before appending.
    /// </summary>
    private readonly Dictionary<string, List<MacroDefinitionReplacementReference>> macroDefinitionReplacements = new Dictionary<string, List<MacroDefinitionReplacementReference>>();
    /// <summary>
    /// Names flagged by the Add methods, either for a repeated definition that could not simply
    /// supersede one active reference, or for a first definition at a positive position.
    /// </summary>
    private readonly HashSet<string> macroConflicts = new HashSet<string>();

    /// <summary>
    /// One function-like definition: the parameter names (null when it has none), the body, the
    /// variadic flag and the position it was recorded at. Valid only ever goes from true to false.
    /// </summary>
    private class MacroCallReplacementReference
    {
        public readonly string[] Parameters;
        public readonly string ReplacementString;
        public readonly bool IsVariadic;
        public readonly int Position;

        public bool Valid { get; private set; }

        public MacroCallReplacementReference(string[] parameters, string replacementString, bool isVariadic, int position)
        {
            Parameters = parameters;
            ReplacementString = replacementString;
            IsVariadic = isVariadic;
            Position = position;
            Valid = true;
        }

        public void DisableReplacement()
        {
            Valid = false;
        }
    }

    /// <summary>
    /// One object-like definition with its body and position; like the call variant, it can only be
    /// disabled, never re-enabled.
    /// </summary>
    private class MacroDefinitionReplacementReference
    {
        public readonly string ReplacementString;
        public readonly int Position;

        public bool Valid { get; private set; }

        public MacroDefinitionReplacementReference(string replacementString, int position)
        {
            ReplacementString = replacementString;
            Position = position;
            Valid = true;
        }

        public void DisableReplacement()
        {
            Valid = false;
        }
    }
}
