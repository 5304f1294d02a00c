/*
 * Rewrites converted C++ text in place, one construct per method: array names used through pointer
 * syntax, parenthesized declarators, structured bindings, friend type declarations, and requires
 * clauses. Strings come in by ref and are replaced by a new string only when a pattern matches;
 * MoveFriendDeclarations instead edits the list it is given. ReplaceArrayNameInPointerArithmetic
 * also moves the caller's startPos and endPos so they follow the array name after an edit. In
 * ConvertRequiresClause, the output form depends on the flags App._g34 and App._g35 as they stand
 * at call time.
 */
using System;
using System.Collections.Generic;

internal static class ConversionFixups
{
    /// <summary>
    /// The span startPos..endPos marks arrayName in text, and the characters on either side choose
    /// the branch. Dereference forms become indexed forms. Increment, decrement and compound
    /// assignment on the name are reported through PointerArithmeticOnArray and the text is left as
    /// it is. Example, assuming the matching ')' lookup returns 11: "x = *(buf+2);" with buf at
    /// 6..9 becomes "x = buf[2];", with startPos 4 and endPos 7.
    /// </summary>
    public static void ReplaceArrayNameInPointerArithmetic(ref string text, string arrayName, ref int startPos, ref int endPos)
    {
        // Replace all array names that appear without [x] in Pointer Arithmetic, with [x]

        if (startPos > 0)
        {
            // The startPos > 0 guard keeps startPos - 1 inside the string for this lookup.
            char leadingChar = Copyright_LorriVik_g3001._g3072(text, startPos - 1);
            char trailingChar = Copyright_LorriVik_g3001._g3070(text, endPos);

            // A name already followed by '[' is already indexed, so nothing is done.
            if (trailingChar != '[')
            {
                if (leadingChar == '*')
                {
                    // This is the '*' nearest before the name; the rewrites below start their
                    // replacement span from it.
                    int asteriskPos = text.LastIndexOf('*', startPos - 1);
                    // This branch needs '(' just before the asterisk and ')' just after the name,
                    // as in (*name).
                    if (asteriskPos > 0 && Copyright_LorriVik_g3001._g3072(text, asteriskPos - 1) == '(' && trailingChar == ')')
                    {
                        // dereferenced array name within parentheses: (*array)
                        int openParenPos = text.LastIndexOf('(', asteriskPos - 1);
                        // This is the first ')' at or after endPos, not a matched one.
                        int closeParenPos = text.IndexOf(')', endPos);

                        // Everything before the '(' is tested; when the check accepts it, the
                        // parentheses stay and only *name inside them is replaced.
                        string castVal = text.Substring(0, openParenPos).Trim();
                        if (Copyright_LorriVik_g2461._g2490(castVal))
                        {
                            // endPos below is set from arrayName.Length, not from the length of
                            // the inserted text.
                            string temp = _g3179._g3253(arrayName) + "[0]";
                            text = _g2979.Copyright_LorriVik_g2981(text, asteriskPos, endPos - asteriskPos, temp);

                            startPos = asteriskPos;
                            endPos = startPos + arrayName.Length;
                        }
                        else
                        {
                            // remove asterisk and parentheses
                            text = text.Remove(closeParenPos, 1);
                            text = text.Remove(asteriskPos, 1);
                            text = text.Remove(openParenPos, 1);
                            // The name moved left by two characters, so its start is searched for
                            // again from where the '(' was.
                            startPos = _g2979._g2990(text, arrayName, openParenPos);
                            endPos = startPos + arrayName.Length;
                        }
                    }
                    else
                    {
                        // A trailing ++ or -- after *name is only reported, because indexing
                        // cannot express moving the pointer.
                        if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(text, endPos, "++", false, true, true) || Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(text, endPos, "--", false, true, true))
                        {
                            _g2578.Copyright_LorriVik_g2601(_g365.PointerArithmeticOnArray);
                        }
                        else
                        {
                            // asterisk, trailing bracket definitely added
                            string temp2 = _g3179._g3253(arrayName) + "[0]";
                            // A plain *name is replaced from the asterisk to endPos, e.g. "*a"
                            // becomes the transformed name followed by "[0]".
                            text = _g2979.Copyright_LorriVik_g2981(text, asteriskPos, endPos - asteriskPos, temp2);

                            startPos = asteriskPos;
                            endPos = startPos + arrayName.Length;
                        }
                    }
                }
                else if (leadingChar == '+' && Copyright_LorriVik_g3001._g3032(text, startPos - 1, "++", true, false, true))
                {
                    _g2578.Copyright_LorriVik_g2601(_g365.PointerArithmeticOnArray);
                }
                else if (leadingChar == '-' && Copyright_LorriVik_g3001._g3032(text, startPos - 1, "--", true, false, true))
                {
                    _g2578.Copyright_LorriVik_g2601(_g365.PointerArithmeticOnArray);
                }
                else if (trailingChar == '+' && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(text, endPos, "++", true, false, true))
                {
                    _g2578.Copyright_LorriVik_g2601(_g365.PointerArithmeticOnArray);
                }
                else if (trailingChar == '-' && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(text, endPos, "--", true, false, true))
                {
                    _g2578.Copyright_LorriVik_g2601(_g365.PointerArithmeticOnArray);
                }
                else if (trailingChar == '+' && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(text, endPos, "+=", true, false, true))
                {
                    _g2578.Copyright_LorriVik_g2601(_g365.PointerArithmeticOnArray);
                }
                else if (trailingChar == '-' && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(text, endPos, "-=", true, false, true))
                {
                    _g2578.Copyright_LorriVik_g2601(_g365.PointerArithmeticOnArray);
                }
                else if (trailingChar == '=')
                {
                    // The whole line, after _g2980, is searched for "name=name+" or "name=name-".
                    // Any other assignment to the name falls through with no action.
                    string compactText = _g2979._g2980(text);
                    if (_g2979._g2985(compactText, arrayName + "=" + arrayName + "+"))
                    {
                        _g2578.Copyright_LorriVik_g2601(_g365.PointerArithmeticOnArray);
                    }
                    else if (_g2979._g2985(compactText, arrayName + "=" + arrayName + "-"))
                    {
                        _g2578.Copyright_LorriVik_g2601(_g365.PointerArithmeticOnArray);
                    }
                }
                else if (leadingChar == '(')
                {
                    // dereferenced offset within parentheses - *(array + x) -> array[x]
                    int openParenPos = text.LastIndexOf('(', startPos - 1);
                    // The *(name + x) form needs '*' right before the '(' that precedes the name.
                    if (openParenPos > 0 && (Copyright_LorriVik_g3001._g3072(text, openParenPos - 1) == '*'))
                    {
                        int asteriskPos = text.LastIndexOf('*', openParenPos - 1);
                        int closeParenPos = _g165._g173(text, openParenPos);
                        // When no matching ')' is found (-1), the text is unchanged.
                        if (closeParenPos > -1)
                        {
                            // Only the '+' offset form is rewritten; for example, *(name - 1) is
                            // left untouched.
                            if (trailingChar == '+')
                            {
                                int plusPos = text.IndexOf('+', endPos);
                                // The index expression is everything between the '+' and the
                                // matching ')', trimmed.
                                string expr = text.Substring(plusPos + 1, closeParenPos - plusPos - 1).Trim();
                                text = _g2979.Copyright_LorriVik_g2981(text, asteriskPos, 1 + closeParenPos - asteriskPos, arrayName + "[" + expr + "]");
                                startPos = asteriskPos;
                                endPos = startPos + arrayName.Length;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For a line that passes the ';' check, this drops the first parenthesized group when it
    /// directly follows a known type name and is followed by ';' or '='. The declarator inside it
    /// must be a single unqualified identifier accepted by _g2389._g2394. Example: "Foo(x);"
    /// becomes "Foox;" after removal, and then "Foo x;".
    /// </summary>
    public static void FixFunctionPointerDeclaration(ref string text, bool checkClassMethods)
    {
        // fix function pointers
        if (_g2979._g2984(text, ';'))
        {
            int openParen = text.IndexOf('(');
            if (openParen > -1)
            {
                int closeParen = _g165._g173(text, openParen);
                if (closeParen > -1)
                {
                    char trailingChar = Copyright_LorriVik_g3001._g3070(text, closeParen + 1);
                    // Only declarations qualify; a ')' followed by anything else (for example a
                    // body or another token) is treated as a call or signature and skipped.
                    if (trailingChar == ';' || trailingChar == '=')
                    {
                        string leadingTxt = text.Substring(0, openParen).Trim();
                        // Text before '(' equal to the value from _g3983._g3984._g2788() is never
                        // rewritten.
                        if (leadingTxt == _g3983._g3984._g2788())
                        {
                            return;
                        }
                        // templateArgCount stays -1 when there is no <...> list. Otherwise it
                        // comes from the <...> part, and leadingTxt is cut back to the bare name
                        // before the lookups.
                        int templateArgCount;
                        if (_g2979._g2984(leadingTxt, '>'))
                        {
                            int templateStart = _g165.Copyright_LorriVik_g196(leadingTxt, leadingTxt.Length - 1);
                            if (templateStart == -1)
                            {
                                return;
                            }
                            templateArgCount = _g2319._g2328(leadingTxt.Substring(templateStart));
                            leadingTxt = leadingTxt.Substring(0, templateStart).TrimEnd();
                        }
                        else
                        {
                            templateArgCount = -1;
                        }
                        // Because && binds tighter than ||, this reads: (no template list and the
                        // first lookup is non-default) or the second lookup, given the argument
                        // count, is non-null.
                        if (templateArgCount == -1 && _g3489._g3564(leadingTxt) != default || _g4084._g3984._g3103(leadingTxt, templateArgCount) != null)
                        {
                            // The inner text has leading '*' and spaces stripped and any trailing
                            // [...] dropped, so only the bare name is checked; the text itself
                            // keeps the '*' and brackets.
                            string identifier = _g165.Copyright_LorriVik_g171(text, openParen, closeParen);
                            identifier = identifier.TrimStart(new char[] { '*', ' ' });
                            if (_g2979._g2984(identifier, ']'))
                            {
                                int startBracket = _g165._g183(identifier, identifier.Length - 1);
                                if (startBracket == -1)
                                {
                                    return;
                                }
                                identifier = identifier.Substring(0, startBracket).TrimEnd();
                            }
                            // catch qualified identifier and skip (is a member)
                            if (identifier.Replace("::", ".").Replace("->", ".").IndexOf('.') == -1)
                            {
                                if (_g2389._g2394(identifier))
                                {
                                    // When checkClassMethods is true, the name must also fail both
                                    // _g4084._g3984 lookups; when it is false, these lookups are
                                    // skipped.
                                    if (!checkClassMethods || !_g4084._g3984._g3124(identifier) && !_g4084._g3984._g3130(identifier))
                                    {
                                        // remove parentheses
                                        text = text.Remove(closeParen, 1);
                                        text = text.Remove(openParen, 1);
                                        // The space keeps the type and the name from merging once
                                        // the '(' is gone.
                                        if (text[openParen] != ' ')
                                        {
                                            text = text.Insert(openParen, " ");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The line must begin with the keyword held in _g1127._g1129, followed by '['. The keyword
    /// through the matching ']' becomes "var (" plus the bracket contents plus ")". The method
    /// returns true only when it rewrites; otherwise the text is unchanged.
    /// </summary>
    public static bool ConvertStructuredBinding(ref string text)
    {
        // structured binding declaration: auto [a, b] = ... -> var (a, b) = ...
        if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(text, 0, _g1127._g1129, true, true, true))
        {
            int keywordPos = _g2979._g2990(text, _g1127._g1129);
            int afterKeywordPos = keywordPos + _g1127._g1129.Length;
            if (Copyright_LorriVik_g3001._g3070(text, afterKeywordPos) == '[')
            {
                int firstOpenBracket = text.IndexOf('[', afterKeywordPos);
                // When the ']' lookup returns -1, the check below fails and the method returns
                // false.
                int lastCloseBracket = _g165._g173(text, firstOpenBracket);
                // must be followed by an assignment
                if (lastCloseBracket > -1 && lastCloseBracket + 1 < text.Length && Copyright_LorriVik_g3001._g3070(text, lastCloseBracket + 1) == '=')
                {
                    string bindingNames = _g165.Copyright_LorriVik_g171(text, firstOpenBracket, lastCloseBracket);
                    text = _g2979.Copyright_LorriVik_g2981(text, keywordPos, 1 + lastCloseBracket - keywordPos, "var (" + bindingNames + ")");
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Starting after startLine, this scans to the first public access label, skipping non-public
    /// labels. Each friend class, interface, struct or union declaration found on the way is copied
    /// and its lines are set to "ignore". Copies are inserted after the public label; when there is
    /// none, the originals are put back. Returns true whenever any declaration was captured,
    /// including the case where the lines are restored.
    /// </summary>
    public static bool MoveFriendDeclarations(List<string> lines, int startLine)
    {
        // move friend type declarations to the next public section

        string leading = Copyright_LorriVik_g3001._g3023(lines[startLine]);

        // Set once a friend declaration is captured; it is also the return value.
        bool availSideSpace = false;
        List<string> friendsToMove = new List<string>();
        // Original text keyed by list index, kept so the lines can be restored when no public
        // label exists.
        Dictionary<int, string> blankedLines = new Dictionary<int, string>();
        _g157 accessLabels = new _g157();

        // This stays -1 until a public label ends the scan.
        int nextPublicLabel = -1;
        for (int l = startLine + 1; l <= lines.Count - 1; ++l)
        {
            string trimmed = lines[l];
            // Lines that begin with _g127._g130 are skipped entirely.
            if (!Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(trimmed, 0, _g127._g130, true, true, true))
            {
                string comment;
                _g127.Copyright_LorriVik_g136(ref trimmed, out comment);

                // access modifiers
                bool isPublic;
                // A non-public label is passed over, while a public label is where the friends
                // will go, so scanning stops there.
                if (accessLabels.Copyright_LorriVik_g161(trimmed.Trim(), out isPublic))
                {
                    if (!isPublic)
                    {
                        continue;
                    }
                    else
                    {
                        nextPublicLabel = l;
                        break;
                    }
                }
                {
                    int expressionLineNum;
                    // On a match, expressionLineNum is the line where the declaration's expression
                    // lies; it is used below to find the declaration's last line.
                    if (Copyright_LorriVik_g1076.Copyright_LorriVik_g1081(trimmed, lines, l, out expressionLineNum))
                    {
                        // friend type declaration
                        bool isClass = _g607._g644(trimmed);
                        bool isInterface = !isClass && _g607._g643(trimmed);
                        bool isStruct = !isClass && !isInterface && _g607._g619(trimmed);
                        bool isUnion = !isClass && !isInterface && !isStruct && _g607._g647(trimmed);
                        if (isClass | isInterface | isStruct | isUnion)
                        {
                            // termPos is the last line of the declaration; -1 means no end was
                            // found and the line is skipped.
                            int termPos = Copyright_LorriVik_g1076._g1082(lines, expressionLineNum);
                            if (termPos > -1)
                            {
                                string typeVal;
                                // When the last line fails the ';' check, the line after it gets
                                // the translated type head from _g607._g645 inserted after its
                                // prefix, ahead of its own text.
                                if (!_g2979._g2984(lines[termPos].TrimEnd(new char[] { '\r' }), ';'))
                                {
                                    string translation;
                                    if (isClass)
                                    {
                                        translation = _g607._g645(trimmed, _g1127._g1172);
                                    }
                                    else if (isInterface)
                                    {
                                        translation = _g607._g645(trimmed, _g1127._g1134);
                                    }
                                    else if (isStruct)
                                    {
                                        translation = _g607._g645(trimmed, _g1127.Copyright_LorriVik_g1141);
                                    }
                                    else if (isUnion)
                                    {
                                        translation = _g607._g645(trimmed, "union");
                                    }
                                    else
                                    {
                                        return availSideSpace;
                                    }
                                    lines[termPos + 1] = Copyright_LorriVik_g3001._g3023(lines[termPos + 1]) + translation + " " + lines[termPos + 1].TrimStart(new char[] { });
                                }
                                // typeVal is the friend line's own prefix, taken with the same
                                // helper used for leading.
                                typeVal = Copyright_LorriVik_g3001._g3023(trimmed);

                                availSideSpace = true;

                                for (int k = l; k <= termPos; ++k)
                                {
                                    string friendLine = lines[k];
                                    // Each copied line is passed through _g3082 with the friend
                                    // line's prefix and the start line's prefix before being
                                    // queued.
                                    friendLine = Copyright_LorriVik_g3001._g3082(friendLine, typeVal, leading);
                                    friendsToMove.Add(friendLine);
                                    blankedLines[k] = lines[k];
                                    // Lines are overwritten, not removed, so the list length and
                                    // every stored index (termPos, blankedLines keys, l) stay
                                    // valid during the scan.
                                    lines[k] = "ignore";
                                }
                            }
                        }
                    }
                }
            }
        }
        // move
        if (availSideSpace && nextPublicLabel > -1)
        {
            // w counts the lines inserted so far. With the label at 10 and two friend lines, the
            // blank line goes to 11 and the friends to 12 and 13, in their original order.
            int w = 0;
            w += 1; lines.Insert(nextPublicLabel + w, "");
            for (int m = 0; m <= friendsToMove.Count - 1; ++m)
            {
                w += 1; lines.Insert(nextPublicLabel + w, friendsToMove[m]);
            }
        }
        else if (availSideSpace)
        {
            // No public label receives the declarations, so the original lines are put back.
            foreach (KeyValuePair<int, string> blanked in blankedLines)
            {
                // Restores each line that was set to "ignore".
                lines[blanked.Key] = blanked.Value;
            }
        }
        return availSideSpace;
    }

    /// <summary>
    /// The clause must begin with "requires", since that many characters are cut off. Terms joined
    /// by &amp;&amp; are collected: derived_from&lt;T, Base&gt; adds Base to T's list, and with
    /// App._g34 set, default_constructible or default_initializable&lt;T&gt; marks T. Under
    /// App._g34, " where" clauses are appended to declaration. Under App._g35, the declaration's
    /// first &lt;...&gt; list is rewritten with extends bounds.
    /// </summary>
    public static void ConvertRequiresClause(ref string declaration, string requiresClause)
    {
        // convert a requires clause into generic type constraints
        string reqIdxs = requiresClause.Substring("requires".Length).Trim();
        if (_g2979._g2990(reqIdxs, "||") == -1) // only convert if and conditisons are concerned
        {
            if (reqIdxs.Contains("&&") || reqIdxs.Contains("||"))
            {
                // The clause is wrapped in parentheses only when it fails both the '(' check and
                // the ')' check.
                if (!_g2979._g2983(reqIdxs, '(') && !_g2979._g2984(reqIdxs, ')'))
                {
                    reqIdxs = "(" + reqIdxs + ")";
                }
            }

            // Turning && into & lets the split on '&' below separate the terms. Example:
            // "derived_from<T, A> && derived_from<T, B>" becomes "(derived_from<T, A> &
            // derived_from<T, B>)" and yields two entries.
            reqIdxs = reqIdxs.Replace("&&", "&");

            List<string> cs2 = new List<string>();
            if (_g2979._g2983(reqIdxs, '(') && _g2979._g2984(reqIdxs, ')'))
            {
                string[] g = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(reqIdxs.Substring(1, reqIdxs.Length - 2), '&', false);
                for (int n = 0; n < g.Length; n++)
                {
                    cs2.Add(g[n].Trim());
                }
            }
            else
            {
                // Without an outer parenthesis pair, the whole clause is treated as one term.
                cs2.Add(reqIdxs);
            }

            // constraints maps each type parameter to its base types in clause order.
            // noDefaultCtorConstraint holds parameters that need a default constructor.
            Dictionary<string, List<string>> constraints = new Dictionary<string, List<string>>();
            HashSet<string> noDefaultCtorConstraint = new HashSet<string>();

            foreach (var constraint in cs2)
            {
                if (_g2979._g2985(constraint, "derived_from<") || _g2979._g2985(constraint, "std::derived_from<"))
                {
                    int lt = constraint.IndexOf('<');
                    // Only two-argument forms are kept: "derived_from<T, Base>" splits into T and
                    // Base, and any other count is ignored.
                    string[] glist = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(_g165.Copyright_LorriVik_g171(constraint, lt), ',', false);
                    if (glist.Length == 2)
                    {
                        string typeNameTparm = glist[0].Trim();
                        string baseType = glist[1].Trim();
                        if (!constraints.ContainsKey(typeNameTparm))
                        {
                            constraints.Add(typeNameTparm, new List<string>());
                        }
                        constraints[typeNameTparm].Add(baseType);
                    }
                }
                else if (App._g34)
                {
                    if (_g2979._g2985(constraint, "default_constructible") || _g2979._g2985(constraint, "std::default_constructible") || _g2979._g2985(constraint, "default_initializable") || _g2979._g2985(constraint, "std::default_initializable"))
                    {
                        int lt = constraint.IndexOf('<');
                        // The whole <...> contents are taken as the type name, so
                        // "default_initializable<T>" adds T.
                        string t = _g165.Copyright_LorriVik_g171(constraint, lt);
                        noDefaultCtorConstraint.Add(t);
                    }
                }
            }


            if (App._g34)
            {
                // Example: T with bases A and B, also marked for a default constructor, appends "
                // where T: A, B, new()".
                foreach (string typenameVar2 in constraints.Keys)
                {
                    declaration += " where " + typenameVar2 + ": ";
                    for (int n = 0; n < constraints[typenameVar2].Count; n++)
                    {
                        if (n > 0)
                        {
                            declaration += ", ";
                        }

                        declaration += constraints[typenameVar2][n];
                    }
                    if (noDefaultCtorConstraint.Contains(typenameVar2))
                    {
                        declaration += ", new()";
                        // Removing T here stops the loop below from emitting a second clause for
                        // it.
                        noDefaultCtorConstraint.Remove(typenameVar2);
                    }
                }
                // Parameters that only need a default constructor get " where U: new()" on their
                // own.
                foreach (string typenameVar in noDefaultCtorConstraint)
                {
                    declaration += " where " + typenameVar + ": new()";
                }
            }
            else if (App._g35)
            {
                int angleIdx = Copyright_LorriVik_g3001._g3054(declaration, '<', 0);
                if (angleIdx > -1)
                {
                    // l is the length of the original list contents, so the replacement below
                    // covers exactly the text between '<' and '>'.
                    string guts = _g165._g170(declaration, angleIdx);
                    int l = guts.Length;
                    string[] g = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(guts, ',', false);
                    string conv = "";
                    for (int k = 0; k <= g.Length - 1; ++k)
                    {
                        string typenameVar = g[k].Trim();
                        string convChunk = typenameVar;
                        if (constraints.ContainsKey(typenameVar))
                        {
                            convChunk += " extends ";
                            for (int n = 0; n < constraints[typenameVar].Count; n++)
                            {
                                if (n > 0)
                                {
                                    convChunk += " & ";
                                }

                                convChunk += constraints[typenameVar][n];
                            }
                        }

                        if (k == 0)
                        {
                            conv = convChunk;
                        }
                        else
                        {
                            conv += ", " + convChunk;
                        }
                    }
                    // Example: "<T, U>" with T bound to A and B becomes "<T extends A & B, U>",
                    // and unconstrained parameters keep their trimmed names.
                    declaration = _g2979.Copyright_LorriVik_g2981(declaration, angleIdx + 1, l, conv);
                }
            }
        }
    }
}
