/*
 * Tracks typedef aliases by their new name. Each reference keeps the text the alias stands for,
 * plus the dotted scope and three block nesting levels where it was declared, and later lines are
 * rewritten with that text. AddTypedef parses a declaration, expands earlier typedefs inside it,
 * and records a reference; RemoveTypedef decides whether a line is a typedef to consume.
 * ReplaceTypedefs applies a name's reference to a line. RemoveOutOfScopeTypedefs and
 * DisableTypedefsAtPosition prune or switch off references as blocks close or positions are
 * disabled. When a name has several references, only the one valid at exactly the current block
 * levels is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class TypedefReplacements
{
    /// <summary>
    /// Returns true only if exactly one reference is valid and declared at exactly the given three
    /// block levels; none or several give false with a null out value.
    /// </summary>
    private bool GetSingleMatchingReplacement(List<TypedefReplacementReference> replacementReferences, int outerBlockLevel, int classBlockLevel, int innerBlockLevel, out TypedefReplacementReference replacementReference)
    {
        replacementReference = null;

        foreach (TypedefReplacementReference replacement in replacementReferences)
        {
            if (replacement.IsActiveInScope(outerBlockLevel, classBlockLevel, innerBlockLevel))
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
    /// Removes references that IsOutOfScope reports for the current levels. When a name's list
    /// becomes empty, its conflict flag is cleared, but the empty list stays in the dictionary.
    /// </summary>
    internal void RemoveOutOfScopeTypedefs(int outerBlockLevel, int classBlockLevel, int innerBlockLevel)
    {
        foreach (string typedefName in this.typedefReplacements.Keys)
        {
            List<TypedefReplacementReference> references = this.typedefReplacements[typedefName];
            for (int i = 0; i < references.Count; i++)
            {
                if (references[i].IsOutOfScope(outerBlockLevel, classBlockLevel, innerBlockLevel))
                {
                    references.RemoveAt(i);
                    // Stepping back keeps the index on the element that moved into the removed
                    // slot.
                    i--;

                    if (references.Count == 0 && typedefConflicts.Contains(typedefName))
                        typedefConflicts.Remove(typedefName);
                }
            }
        }
    }

    /// <summary>
    /// Disables, without removing, every reference recorded at the given position, whatever its
    /// name.
    /// </summary>
    internal void DisableTypedefsAtPosition(int position)
    {
        foreach (string typedefName in this.typedefReplacements.Keys)
        {
            foreach (TypedefReplacementReference replacementReference in this.typedefReplacements[typedefName])
                replacementReference.DisableIfAtPosition(position);
        }
    }

    /// <summary>
    /// For each known typedef name found in the line, applies the replacement through
    /// TypedefReplacementReference.ReplaceTypedef. An array typedef such as 'Buf[16]' is searched
    /// for as 'Buf', the part before its final bracket group. With several references, the one
    /// active at the current levels is used, or a message is printed if there is not exactly one. A
    /// lone reference is applied without checking its levels or Valid state.
    /// </summary>
    internal void ReplaceTypedefs(ref string text, bool replacingWithinTypedef, string currentScope, int outerBlockLevel, int classBlockLevel, int innerBlockLevel)
    {
        foreach (string originalTypedef in this.typedefReplacements.Keys)
        {
            string searchName;
            if (StringFunctions.EndsWith(originalTypedef, ']'))
            {
                int openBracketPos = BracketUtilities.IndexOfMatchingOpenBracket(originalTypedef, originalTypedef.Length - 1);
                if (openBracketPos > -1)
                    searchName = originalTypedef.Substring(0, openBracketPos).TrimEnd();
                else
                    searchName = originalTypedef;
            }
            else
                searchName = originalTypedef;

            if (Utility.Utilities.IndexOf(text, searchName, 0, false, true) > -1)
            {
                if (this.typedefReplacements[originalTypedef].Count > 1)
                {
                    TypedefReplacementReference replacementReference;
                    if (GetSingleMatchingReplacement(this.typedefReplacements[originalTypedef], outerBlockLevel, classBlockLevel, innerBlockLevel, out replacementReference))
                        replacementReference.ReplaceTypedef(ref text, originalTypedef, currentScope);
                    else
                        Message.OutputMessage(MessageStrings.TypedefDefinedInMultiplePreprocessorConditionalsAndCannotBeReplaced, originalTypedef);
                }
                else if (this.typedefReplacements[originalTypedef].Count > 0)
                    this.typedefReplacements[originalTypedef][0].ReplaceTypedef(ref text, originalTypedef, currentScope);
            }
        }
    }

    internal void AddTypedef(string text, string currentScope, out bool removedLine, bool commentOutStatements, int position, int outerBlockLevel, int classBlockLevel, int innerBlockLevel)
    {
        removedLine = false;

        // Trailing semicolons and spaces are dropped, so 'typedef int T;' is parsed as 'typedef
        // int T'.
        text = text.TrimEnd(new char[] { ';' }).TrimEnd();

        string name = TypedefUtilities.GetTypedefName(text);

        // An empty name means the statement was not parsed as a typedef, so nothing is recorded.
        if (name.Length == 0)
            return;

        int pos = StringFunctions.LastIndexOf(text, name);

        string temp = text;
        // The new name is swapped for a placeholder while earlier typedefs are expanded in the
        // line, then restored, so the name being declared is not itself rewritten; the name and
        // its position are read again afterwards because the text may have changed.
        temp = Utility.Utilities.Replace(temp, pos, name.Length, "DorbevoFooTemp");
        ReplaceTypedefs(ref temp, true, currentScope, outerBlockLevel, classBlockLevel, innerBlockLevel);
        text = temp.Replace("DorbevoFooTemp", name);

        name = TypedefUtilities.GetTypedefName(text);
        pos = StringFunctions.LastIndexOf(text, name);

        // For 'typedef unsigned int UINT', the aliased text runs from after 'typedef' to the last
        // 'UINT', giving originalName 'unsigned int'.
        int originalNamePosStart = StringFunctions.IndexOf(text, "typedef") + "typedef".Length;
        string originalName = text.Substring(originalNamePosStart, pos - originalNamePosStart).Trim();

        // When the aliased text equals the new name, nothing is recorded.
        if (originalName == name)
            return;

        // A name like '(*Fn)[4]' loses its opening parenthesis and the matching closing one, then
        // its leading pointer, reference and space characters, leaving 'Fn[4]'.
        if (StringFunctions.StartsWith(name, '(') && StringFunctions.EndsWith(name, ']'))
        {
            int closeParenPos = BracketUtilities.IndexOfMatchingCloseParen(name, 0);
            if (closeParenPos > -1)
                name = name.Remove(closeParenPos, 1).Remove(0, 1).TrimStart(new char[] { '*', '&', ' ' });
        }

        // Occurrences of the new name in the aliased text get a temporary suffix, so the stored
        // replacement no longer contains the bare name as a word.
        originalName = Utility.Utilities.ReplaceWordOutsideOfQuotes(originalName, name, name + "DorbevoTempFlag_", true, true);

        // A repeated name marks the line as removed. It then either drops every reference for it,
        // when commentOutStatements is set, or flags it as conflicting before appending.
        if (this.typedefReplacements.ContainsKey(name))
        {
            removedLine = true;

            if (commentOutStatements)
            {
                this.typedefReplacements.Remove(name);
                return;
            }

            if (!typedefConflicts.Contains(name))
                typedefConflicts.Add(name);
        }
        else
        {
            this.typedefReplacements.Add(name, new List<TypedefReplacementReference>());

            // A first declaration at a positive position is flagged as conflicting as well.
            if (position > 0 && !typedefConflicts.Contains(name))
                typedefConflicts.Add(name);
        }

        this.typedefReplacements[name].Add(new TypedefReplacementReference(originalName, position, currentScope, outerBlockLevel, classBlockLevel, innerBlockLevel));
    }

    /// <summary>
    /// Only lines starting with 'typedef ' can return true. Typedef blocks handled by
    /// ProcessTypedefBlock, and complex typedefs, set removedLine and return true. A plain one
    /// ending in ';' returns true without setting removedLine. For a conflicting name with
    /// commentOutStatements set, it also prints a message and adds the name, without its trailing
    /// bracket, to typedefDefinitionReplacementsAdded. Every other line returns false.
    /// </summary>
    internal bool RemoveTypedef(ref string text, List<string> typedefDefinitionReplacementsAdded, bool commentOutStatements, out bool removedLine)
    {
        removedLine = false;
        if (Utility.Utilities.StartsWithFromPosition(text, 0, "typedef ", true, true, true))
        {
            if (TypedefUtilities.ProcessTypedefBlock(ref text))
            {
                removedLine = true;
                return true;
            }

            if (TypedefUtilities.IsComplexTypedef(text))
            {
                removedLine = true;
                return true;
            }

            if (StringFunctions.EndsWith(text, ';'))
            {
                string typedefToRemove = TypedefUtilities.GetTypedefName(text);
                if (typedefToRemove.Length > 0)
                {
                    if (commentOutStatements && typedefConflicts != null && typedefConflicts.Contains(typedefToRemove))
                    {
                        Message.OutputMessage(MessageStrings.TypedefsDefinedInConditionalsCanOnlyBeReplacedWithinConditionalScope);
                        Message.OutputSourceInfo(typedefDefinitionReplacementsAdded);
                        typedefDefinitionReplacementsAdded.Add(TextUtilities.NameWithoutTrailingBracket(typedefToRemove));
                    }
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// References per typedef name; lists keep disabled entries and may be left empty by
    /// RemoveOutOfScopeTypedefs.
    /// </summary>
    private Dictionary<string, List<TypedefReplacementReference>> typedefReplacements = new Dictionary<string, List<TypedefReplacementReference>>();
    /// <summary>
    /// Names with repeated declarations or a first declaration at a positive position; an entry is
    /// cleared when its last reference goes out of scope.
    /// </summary>
    private HashSet<string> typedefConflicts = new HashSet<string>();

    /// <summary>
    /// One recorded typedef: the aliased text, its position, the dotted scope name and the three
    /// block levels at declaration. IsOutOfScope checks the inner level first, then the class
    /// level, then the outer, using the first that is not -1.
    /// </summary>
    private class TypedefReplacementReference
    {
        private readonly string replacementString;
        private readonly int position;
        private readonly string scope;
        private readonly int outerBlockLevel;
        private readonly int classBlockLevel;
        private readonly int innerBlockLevel;
        private bool valid;

        public TypedefReplacementReference(string replacementString, int position, string scope, int outerBlockLevel, int classBlockLevel, int innerBlockLevel)
        {
            this.replacementString = replacementString;
            this.position = position;
            this.valid = true;
            this.scope = scope;
            this.outerBlockLevel = outerBlockLevel;
            this.classBlockLevel = classBlockLevel;
            this.innerBlockLevel = innerBlockLevel;
        }

        public void DisableIfAtPosition(int position)
        {
            if (this.position == position)
                this.valid = false;
        }

        /// <summary>
        /// A reference with innerBlockLevel 3 is out of scope when the current inner level is 2,
        /// but not when it is 1 or below, since both levels must exceed 1. The outer check needs
        /// the declared level above 0 and the current one at least 0.
        /// </summary>
        public bool IsOutOfScope(int currentOuterBlockLevel, int currentClassBlockLevel, int currentInnerBlockLevel)
        {
            if (innerBlockLevel > -1)
            {
                if (innerBlockLevel > 1 && currentInnerBlockLevel > 1 && currentInnerBlockLevel < innerBlockLevel)
                    return true;
            }
            else if (classBlockLevel > -1)
            {
                if (classBlockLevel > 1 && currentClassBlockLevel > 1 && currentClassBlockLevel < classBlockLevel)
                    return true;
            }
            else if (outerBlockLevel > 0 && currentOuterBlockLevel > -1 && currentOuterBlockLevel < outerBlockLevel)
                return true;

            return false;
        }

        /// <summary>
        /// Requires an exact match of all three levels, not merely nesting within them.
        /// </summary>
        public bool IsActiveInScope(int currentOuterBlockLevel, int currentClassBlockLevel, int currentInnerBlockLevel)
        {
            return valid && outerBlockLevel == currentOuterBlockLevel && classBlockLevel == currentClassBlockLevel && innerBlockLevel == currentInnerBlockLevel;
        }

        /// <summary>
        /// Rewrites uses of typedefName in the line with the stored text, leaving the typedef's own
        /// declaration and a 'using name =' line alone. Unqualified uses are replaced only when
        /// this reference's scope is empty or equals currentScope. Qualified uses are replaced for
        /// each qualifier built from the dotted scope, starting at its last part. For scope 'A.B'
        /// it replaces 'B::name' and then 'B::A::name'.
        /// </summary>
        public void ReplaceTypedef(ref string text, string typedefName, string currentScope)
        {
            // leave the typedef declaration itself alone
            if (Utility.Utilities.StartsWithFromPosition(text, 0, "typedef", true, true, true) && Utility.Utilities.EndsWithFromPosition(text.TrimEnd(new char[] { ';', ' ' }), -1, typedefName, false, false, true))
                return;

            if (StringFunctions.StartsWith(StringFunctions.RemoveWhitespace(text), "using" + typedefName + "="))
                return;

            if (StringFunctions.EndsWith(typedefName, ']'))
            {
                // array typedef: the array suffix moves behind the declared variable name
                int openBracketPos = BracketUtilities.IndexOfMatchingOpenBracket(typedefName, typedefName.Length - 1);
                // For 'Buf[16]' the suffix is '[16]' and the base name 'Buf'.
                string arraySuffix = typedefName.Substring(openBracketPos, typedefName.Length - openBracketPos);
                string baseName = typedefName.Substring(0, openBracketPos).TrimEnd();
                // Uses are first renamed to this marker, then each marker is resolved below.
                string arrayMarker = "Dorbevo::" + baseName;

                if (scope.Length == 0 || scope == currentScope)
                    text = Utility.Utilities.ReplaceWordOutsideOfQuotes(text, baseName, arrayMarker, true, true);

                if (scope.Length > 0)
                {
                    string[] scopeParts = Utility.Utilities.SplitButDontTreatDelimitersWithinQuotesAsSplitters(scope, '.', false);
                    string qualifier = "";
                    for (int i = scopeParts.Length - 1; i >= 0; i--)
                    {
                        if (i < scopeParts.Length - 1)
                            qualifier += "::";
                        qualifier += scopeParts[i];
                        text = Utility.Utilities.ReplaceWordOutsideOfQuotes(text, qualifier + "::" + baseName, arrayMarker, true, true);
                    }
                }

                int arrayMarkerPos = -1;
                // After each marker, the next name (skipping spaces, * and &) is read, the array
                // suffix is inserted after it, and the marker becomes the stored text. If that
                // name is x and the stored text is char, 'Buf x;' becomes 'char x[16];'.
                while ((arrayMarkerPos = Utility.Utilities.IndexOfWord(text, arrayMarker, arrayMarkerPos + 1, true)) > -1)
                {
                    if (App.IsCanceled)
                        return;

                    string variableName = WordUtilities.GetTypeNameAt(text.Substring(arrayMarkerPos + arrayMarker.Length).TrimStart(new char[] { ' ', '*', '&' }), 0);
                    int variablePos = StringFunctions.IndexOf(text, variableName, arrayMarkerPos + arrayMarker.Length);
                    text = text.Insert(variablePos + variableName.Length, arraySuffix);
                    text = Utility.Utilities.Replace(text, arrayMarkerPos, arrayMarker.Length, replacementString);
                }
                return;
            }

            bool replaced = false;
            // A "Dorbevo::" marker stands in during the replacement passes, so the replacement
            // text is never searched a second time.
            string marker = "Dorbevo::" + typedefName;

            // Unqualified uses are rewritten only when this typedef has no scope or was declared
            // in the current one.
            if (scope.Length == 0 || scope == currentScope)
            {
                int namePos = -1;
                while ((namePos = Utility.Utilities.IndexOfWord(text, typedefName, namePos + 1, true)) > -1)
                {
                    if (App.IsCanceled)
                        return;

                    char nextChar = Utility.Utilities.NextNonWhitespaceChar(text, namePos + typedefName.Length);

                    // skip declarations of the name itself, constructors and destructors
                    bool skip;
                    // A use is skipped when the preceding word is class, struct, enum or union, or
                    // is explicit with '(' next. With no preceding word, it is skipped when
                    // followed by '(' or preceded by '~'; at the very start of the line, when
                    // followed by '('.
                    if (namePos > 0)
                    {
                        string previousWord = WordUtilities.GetWordAt(text.Substring(0, namePos).TrimEnd(), -1);
                        if (previousWord.Length > 0)
                            skip = previousWord == Keywords.Class || previousWord == Keywords.Struct || previousWord == Keywords.Enum || previousWord == "union" || (previousWord == "explicit" && nextChar == '(');
                        else
                            skip = nextChar == '(' || Utility.Utilities.PreviousNonWhitespaceChar(text, namePos - 1) == '~';
                    }
                    else
                        skip = nextChar == '(';

                    if (skip)
                        continue;

                    // A use directly followed by '::name', as in T::T, is left unmarked.
                    if (!Utility.Utilities.StartsWithFromPosition(text, namePos + typedefName.Length, "::" + typedefName, false, true, true))
                        text = Utility.Utilities.Replace(text, namePos, typedefName.Length, marker);
                }
            }

            if (scope.Length > 0)
            {
                string[] scopeParts = Utility.Utilities.SplitButDontTreatDelimitersWithinQuotesAsSplitters(scope, '.', false);
                string qualifier = "";
                for (int i = scopeParts.Length - 1; i >= 0; i--)
                {
                    if (i < scopeParts.Length - 1)
                        qualifier += "::";
                    qualifier += scopeParts[i];
                    text = Utility.Utilities.ReplaceWordOutsideOfQuotes(text, qualifier + "::" + typedefName, marker, true, true);
                    replaced = true;
                }
            }

            int markerPos = -1;
            // All markers are swapped for the stored text in one final pass. replaced ends up true
            // if any qualified pass ran or any marker was found.
            while ((markerPos = Utility.Utilities.IndexOfWord(text, marker, markerPos + 1, true)) > -1)
            {
                text = Utility.Utilities.Replace(text, markerPos, marker.Length, replacementString);
                replaced = true;
            }

            // a pointer typedef applies to every declarator in the list
            if (replaced && StringFunctions.EndsWith(replacementString, '*') && Utility.Utilities.StartsWithFromPosition(text, 0, replacementString, true, true, true))
            {
                // For stored text 'int*' and the line 'int* a, b', the declarators ' a, b' split
                // into a and b, and the line becomes 'int* a, *b', so each name keeps the pointer;
                // declarators containing '(' are left as they are.
                int typePos = StringFunctions.IndexOf(text, replacementString);
                string declarators = text.Substring(typePos + replacementString.Length);
                if (declarators.IndexOf('(') == -1)
                {
                    string[] names = Utility.Utilities.SplitButDontTreatDelimitersWithinQuotesAsSplitters(declarators, ',', false);
                    if (names.Length > 1)
                    {
                        string result = text.Substring(0, typePos + replacementString.Length).TrimEnd() + " " + names[0].Trim();
                        for (int i = 1; i < names.Length; i++)
                        {
                            result += ", ";
                            result = result + "*" + names[i].Trim();
                        }
                        text = result;
                    }
                }
            }
        }
    }
}
