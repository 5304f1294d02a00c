/*
 * Keeps two pieces of its own state: a set of nested namespace names and a map from namespace to
 * names. Both are filled under the current namespace read from _g3777._g3778._g2715, and both are
 * cleared by _g2388 before it calls _g2842. Lookup methods scan the inherited dictionaries _g2833,
 * _g2831 and _g617 for members and types whose names match through _g3154._g3255. Rewriting
 * methods take code by ref and edit it in place: they swap short and qualified names, turn
 * "x.this" and "x.new T(...)" forms into explicit outer-instance expressions and arguments, and
 * prefix enclosing scope names. _g2412 copies the types and methods registered under one type name
 * into the current type's lists and merges overloads that are already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

abstract class _g2386 : _g2827
{
    /// <summary>
    /// Filled by _g2392 with names qualified by the current namespace and read by _g2394; being a
    /// set, adding the same name twice has no effect.
    /// </summary>
    private readonly HashSet<string> nestedNamespaces = new HashSet<string>();
    /// <summary>
    /// Keyed by the namespace that was current when _g2409 ran; each list keeps duplicates and
    /// insertion order, and _g2410 reads it.
    /// </summary>
    private readonly Dictionary<string, List<string>> namesByNamespace = new Dictionary<string, List<string>>();

    /// <summary>
    /// Empties this class's own collections first and then calls _g2842, so a new run starts with
    /// no nested namespaces or names left over from the previous one.
    /// </summary>
    protected void _g2388()
    {
        namesByNamespace.Clear();
        nestedNamespaces.Clear();

        _g2842();
    }

    /// <summary>
    /// Searches every list in _g2833. Names containing '&lt;', or '(' when App._g25 is set, are
    /// first reduced through _g2169._g2179 from position 0. The result is a new list that is empty,
    /// not null, when nothing matches.
    /// </summary>
    public List<_g3816> _g2389(string memberName)
    {
        string name;
        if (memberName.IndexOf('<') > -1 || (App._g25 && memberName.IndexOf('(') > -1))
        {
            name = _g2169._g2179(memberName, 0);
        }
        else
        {
            name = memberName;
        }

        List<_g3816> matches = new List<_g3816>();

        foreach (string className in _g2833.Keys)
        {
            List<_g3816> list = _g2833[className];

            // find members of types with an exact match
            if (name.IndexOf('.') > -1)
            {
                // A dotted name is matched against each member's _g311 only, through
                // _g3154._g3255.
                foreach (_g3816 member in list)
                {
                    if (_g3154._g3255(name, member._g311))
                        matches.Add(member);
                }
            }
            else
            {
                // An undotted name must equal the member's _g305 exactly and must also pass the
                // _g3255 check against _g311, so members with other short names are skipped before
                // the looser comparison runs.
                foreach (_g3816 member in list)
                {
                    if (member._g305 == name && _g3154._g3255(name, member._g311))
                        matches.Add(member);
                }
            }
        }

        return matches;
    }

    /// <summary>
    /// Uses the same name reduction as _g2389, but matches against the keys of _g2831 rather than
    /// against each entry. Every type under a matching key is returned unless its _g581 is set. The
    /// result is an empty list when nothing matches.
    /// </summary>
    public List<_g3840> _g2390(string typeName)
    {
        string name;
        if (typeName.IndexOf('<') > -1 || (App._g25 && typeName.IndexOf('(') > -1))
        {
            name = _g2169._g2179(typeName, 0);
        }
        else
        {
            name = typeName;
        }

        List<_g3840> matches = new List<_g3840>();

        foreach (string className in _g2831.Keys)
        {
            if (_g3154._g3255(name, className))
            {
                foreach (_g3840 type in _g2831[className])
                {
                    if (!type._g581)
                        matches.Add(type);
                }
            }
        }

        return matches;
    }

    /// <summary>
    /// Resolves the name with _g2915, and either out flag being set makes the answer false. A
    /// resolved type answers with its own _g627. An unresolved name is true only when _g2394 finds
    /// it sits directly under a recorded nested namespace.
    /// </summary>
    public bool _g2391(string typeName)
    {
        _g3840 type;
        bool firstFlag, secondFlag;
        type = _g2915(typeName, out firstFlag, out secondFlag);

        if (firstFlag || secondFlag)
            return false;

        if (type != null)
            return type._g627;

        if (_g2394(typeName))
            return true;

        return false;
    }

    /// <summary>
    /// Stores the name qualified by the current namespace, for example "C" inside "a.b" becomes
    /// "a.b.C". At top level, where the namespace is empty, the bare name is stored.
    /// </summary>
    public void _g2392(string name)
    {
        string currentNamespace = _g3777._g3778._g2715;

        if (currentNamespace.Length > 0)
            nestedNamespaces.Add(currentNamespace + "." + name);
        else
            nestedNamespaces.Add(name);
    }

    public List<_g3836> _g2393
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Undotted names, names for which _g2861 is true, and names that _g2169._g2174 rejects all
    /// return false at once. Otherwise each recorded nested namespace is converted with
    /// _g2919._g2968 and searched for as a prefix followed by a dot. The match counts only when the
    /// name's last dot sits right after that prefix, so exactly one segment follows it.
    /// </summary>
    public bool _g2394(string name)
    {
        if (name.IndexOf('.') == -1)
            return false;

        if (_g2861(name))
            return false;

        if (_g2169._g2174(name))
        {
            foreach (string nestedNamespace in nestedNamespaces)
            {
                string converted = _g2919._g2968(nestedNamespace);

                int index = _g2749._g2795(name, converted + ".", 0, false, !App._g21);

                // Example, assuming _g2968 returns "p.Outer" unchanged: "p.Outer.Inner" matches at
                // 0 with its last dot at 7, which equals 0 plus 7, giving true. "p.Outer.Inner.X"
                // has its last dot at 13, so it does not match.
                if (index > -1
                && name.LastIndexOf('.') == index + converted.Length)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Replaces each key of the map with its value. Code containing "enum" is returned untouched.
    /// When "class" or "interface" is found, only the text after the declared type name is
    /// rewritten, so the declaration header keeps its name. Otherwise every accepted occurrence in
    /// the whole code is replaced.
    /// </summary>
    public void _g2395(ref string code, Dictionary<string, string> replacements)
    {
        if (replacements.Count == 0)
            return;

        if (_g2749._g2796(code, "enum", 0, true) > -1)
            return;

        string keyword = "";
        int keywordIndex = _g2749._g2796(code, "class", 0, true);
        if (keywordIndex > -1)
            keyword = "class";
        else
        {
            keywordIndex = _g2749._g2796(code, "interface", 0, true);
            if (keywordIndex > -1)
                keyword = "interface";
        }

        if (keywordIndex > -1)
        {
            int nameStart = keywordIndex + keyword.Length;
            if (nameStart < code.Length)
            {
                string typeName = _g2169._g2179(code, nameStart);

                if (typeName.Length > 0)
                {
                    // The type name is located again from nameStart, and adding its length gives
                    // the split point. When that point reaches the end of the code, nothing
                    // follows the header and no replacement is made.
                    int headerEnd = _g630._g639(code, typeName, nameStart) + typeName.Length;

                    if (headerEnd < code.Length)
                    {
                        string header = code.Substring(0, headerEnd);
                        string rest = code.Substring(headerEnd);

                        foreach (string s in replacements.Keys)
                        {
                            rest = _g2749._g2792(rest, s, replacements[s], true, true);
                        }

                        code = header + rest;
                    }
                }
            }

            // Once a keyword has been found the method returns here even if no split was possible,
            // so the whole-code loop below runs only for code with neither keyword.
            return;
        }

        foreach (string key in replacements.Keys)
        {
            int index = -1;
            // Searching starts at 0. After a replacement the index is moved to the last character
            // of the inserted value, so the next search begins just past it. Example: key "A"
            // becomes "AB" at position 5; the index becomes 6 and the search resumes at 7, so the
            // inserted "A" is not matched again.
            while ((index = _g2749._g2796(code, key, index + 1, true)) > -1)
            {
                // Occurrences rejected by _g2577._g2580 stay as they are; the loop still advances
                // by one character.
                if (!_g2577._g2580(code, index, key, false))
                    continue;

                code = _g2749._g2790(code, index, key.Length, replacements[key]);
                index += replacements[key].Length - 1;
            }
        }
    }

    /// <summary>
    /// Works in the opposite direction to _g2395: each qualified value is shortened back to its
    /// key, for example "a.b.C" to "C". It returns untouched code that contains "enum", or
    /// "namespace" when App._g28 is set. "struct" counts as a type keyword only when App._g13 is
    /// set.
    /// </summary>
    public void _g2396(ref string code, Dictionary<string, string> qualifiedNames)
    {
        if (qualifiedNames.Count == 0)
            return;

        if (App._g28 && _g2749._g2796(code, "namespace", 0, true) > -1)
            return;

        if (_g2749._g2796(code, "enum", 0, true) > -1)
            return;

        string keyword = "";
        int keywordIndex = _g2749._g2796(code, "class", 0, true);
        if (keywordIndex > -1)
            keyword = "class";
        else
        {
            keywordIndex = _g2749._g2796(code, "interface", 0, true);
            if (keywordIndex > -1)
                keyword = "interface";
            else if (App._g13)
            {
                keywordIndex = _g2749._g2796(code, "struct", 0, true);
                if (keywordIndex > -1)
                    keyword = "struct";
            }
        }

        if (keywordIndex > -1)
        {
            int nameStart = keywordIndex + keyword.Length;
            if (nameStart < code.Length)
            {
                string typeName = _g2169._g2179(code, nameStart);

                if (typeName.Length > 0)
                {
                    int headerEnd = _g630._g639(code, typeName, nameStart) + typeName.Length;

                    if (headerEnd < code.Length)
                    {
                        string header = code.Substring(0, headerEnd);
                        string rest = code.Substring(headerEnd);

                        foreach (string s in qualifiedNames.Keys)
                        {
                            // The dotted form is replaced first. When App._g14 is set, the same
                            // name written with "::" separators, such as "a::b::C", is then
                            // shortened as well.
                            rest = _g2749._g2792(rest, qualifiedNames[s], s, true, true);
                            if (App._g14)
                                rest = _g2749._g2792(rest, qualifiedNames[s].Replace(".", "::"), s, true, true);
                        }

                        code = header + rest;
                    }
                }
            }

            return;
        }

        // Without a type keyword, both forms are shortened throughout the whole code.
        foreach (string shortName in qualifiedNames.Keys)
        {
            code = _g2749._g2792(code, qualifiedNames[shortName], shortName, true, true);
            if (App._g14)
                code = _g2749._g2792(code, qualifiedNames[shortName].Replace(".", "::"), shortName, true, true);
        }
    }

    /// <summary>
    /// Each "qualifier.this" is replaced by a dotted chain of _g2260._g2269. The chain's length is
    /// the depth of the qualifier in _g3777._g3778._g2707, plus one when addOuterLevel is set. A
    /// qualifier that is not found in that range, or that has depth 0, is left as written.
    /// </summary>
    public void _g2397(ref string code, bool addOuterLevel)
    {
        int index = -1;
        while ((index = _g2749._g2795(code, ".this", index + 1, false, true)) > -1)
        {
            // When App._g69 is set the method returns at once, leaving any replacements already
            // made in the code.
            if (App._g69)
                return;

            string qualifier = _g2919._g2984(code, index, _g2917.None).Trim();

            // The replaced span runs from the start of the qualifier text through the end of
            // ".this", so both the qualifier and the keyword are overwritten.
            int qualifierStart = _g630._g641(code, qualifier, index);

            string range = _g3777._g3778._g2707;
            int rangeIndex = _g2749._g2795(range, qualifier + ".", 0, false, true);
            if (rangeIndex > -1)
            {
                // Depth is the number of dots in the range from the qualifier onward. Example:
                // range "Outer.Inner" with qualifier "Outer" gives one dot, which produces one
                // copy of _g2260._g2269, or two with addOuterLevel.
                int depth = _g2749._g2809(range.Substring(rangeIndex), '.');
                if (depth > 0)
                {
                    int thisEnd = index + ".this".Length;
                    string replacement;

                    if (depth == 1)
                    {
                        if (addOuterLevel)
                            replacement = _g2260._g2269+ "." + _g2260._g2269;
                        else
                            replacement = _g2260._g2269;
                    }
                    else if (addOuterLevel)
                        replacement = _g2749._g2819(depth + 1, _g2260._g2269+ ".").TrimEnd('.');
                    else
                        replacement = _g2749._g2819(depth, _g2260._g2269+ ".").TrimEnd('.');

                    code = _g2749._g2790(code, qualifierStart, thisEnd - qualifierStart, replacement);
                }
            }
        }
    }

    /// <summary>
    /// Works in two phases. First it walks the enclosing types from the innermost outward, passing
    /// each one and its related types from _g2916 to _g2399 with a depth that grows by one per
    /// level. It then rewrites every "qualifier.new T(args)" into "new T(qualifier, args)".
    /// </summary>
    public void _g2398(ref string code, bool addOuterLevel)
    {
        // process the enclosing classes from innermost to outermost
        string range = _g3777._g3778._g2715;
        int depth = 1;
        while (range.Length > 0)
        {
            if (App._g69)
                return;

            _g3836 outerType = _g2844(range);
            // The walk ends at a range _g2844 cannot resolve, at a type whose _g612 is false, or
            // when no dot remains to strip.
            if (outerType == null)
                break;

            _g2399(ref code, range, depth, addOuterLevel);

            foreach (_g3836 relatedType in _g2916(outerType))
            {
                _g2399(ref code, relatedType._g601, depth, addOuterLevel);
            }

            if (!outerType._g612)
                break;

            int lastDot = range.LastIndexOf('.');
            if (lastDot <= -1)
                break;

            // Drops the last segment, for example "a.B.C" becomes "a.B", before moving one level
            // out.
            range = range.Substring(0, lastDot);
            depth++;
        }

        int index = -1;
        while ((index = _g2749._g2795(code, ".new", index + 1, false, true)) > -1)
        {
            if (App._g69)
                return;

            string qualifier = _g2919._g2984(code, index, _g2917.None).Trim();
            string qualifierNamespace = _g3154._g2860(qualifier, false);
            // With addOuterLevel set, a qualifier for which _g3154._g2860 gives an empty string is
            // skipped and its ".new" stays in the code.
            if (addOuterLevel && qualifierNamespace.Length == 0)
                continue;

            int qualifierStart = _g630._g641(code, qualifier, index);
            // Removing the qualifier's length plus one also removes the dot, which leaves "new"
            // starting at qualifierStart.
            code = code.Remove(qualifierStart, qualifier.Length + 1);

            int newIndex = _g630._g639(code, "new", qualifierStart);
            // When App._g15 is set the keyword is rewritten as "New".
            if (App._g15)
                code = _g2749._g2790(code, newIndex, "new".Length, "New");

            string typeName = _g2169._g2179(code, newIndex + "new".Length);
            if (typeName.Length > 0)
            {
                int typeNameStart = _g630._g639(code, typeName, newIndex + "new".Length);
                int typeNameEnd = typeNameStart + typeName.Length;
                int openParen = -1;
                char nextChar = _g2749._g2811(code, typeNameEnd);
                // Generic arguments are skipped to their matching '>', and a '(' must follow
                // immediately. Otherwise openParen stays -1 and this occurrence gets no argument
                // and no namespace.
                if (nextChar == '<')
                {
                    int openAngle = code.IndexOf('<', typeNameEnd);
                    int closeAngle = _g167._g197(code, openAngle);
                    if (closeAngle > -1
                        && _g2749._g2811(code, closeAngle + 1) == '(')
                        openParen=code.IndexOf('(', closeAngle + 1);
                }
                else if (nextChar == '(')
                    openParen=code.IndexOf('(', typeNameEnd);

                if (openParen > -1)
                {
                    int closeParen = _g167._g175(code, openParen);
                    if (closeParen > -1)
                    {
                        // The qualifier becomes the first argument. An empty list gets it alone;
                        // otherwise ", " is added, so "o.new Inner(x)" becomes "new Inner(o, x)".
                        if (_g167._g173(code, openParen, closeParen).Length == 0)
                            code = code.Insert(openParen+1,qualifier);
                        else
                            code = code.Insert(openParen+1, qualifier+ ", ");
                    }

                    // if it's not already qualified with a namespace, make it so if the new object's name is in that namespace
                    if (typeName.IndexOf('.') == -1
                    && !_g630._g634(typeName, qualifierNamespace))
                    {
                        if (App._g14)
                            code = code.Insert(typeNameStart, qualifierNamespace+ "::");
                        else
                            code = code.Insert(typeNameStart, qualifierNamespace+ ".");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles one type. For each inner name in its _g615, every construction found through
    /// _g2413._g2450 whose name matches "type.inner" and is followed by '(' gets an extra first
    /// argument. At depth 1 that argument is _g2260._g2269 with addOuterLevel, or _g2413._g2452
    /// without it. Deeper levels get a dotted chain of depth copies, or depth minus 1 without
    /// addOuterLevel.
    /// </summary>
    private void _g2399(ref string code, string typeName, int depth, bool addOuterLevel)
    {
        _g3836 type = _g2845(typeName);
        if (type == null)
            return;

        foreach (string innerName in type._g615)
        {
            int newIndex = -1;
            while ((newIndex = _g2749._g2796(code, _g2413._g2450, newIndex + 1, true)) > -1)
            {
                if (App._g69)
                    return;

                int nameStart = newIndex + _g2413._g2450.Length;

                string name = _g2169._g2179(code, nameStart);
                int nameEnd = _g630._g639(code, name, newIndex) + name.Length;
                // A name that ends the code cannot be followed by an argument list, so the scan
                // for this inner name stops here and the next inner name is tried.
                if (nameEnd == code.Length)
                    break;

                if (_g3154._g3255(name, typeName + "." + innerName))
                {
                    // handle '<>' for diamond syntax
                    char nextChar = _g2749._g2811(code, nameEnd);
                    if (nextChar == '<')
                    {
                        int openAngle = code.IndexOf('<', nameEnd);
                        int closeAngle = _g167._g197(code, openAngle);
                        // An unmatched '<', or one closed at the very last character, also stops
                        // the scan for this inner name.
                        if (closeAngle == -1
                        || closeAngle == code.Length - 1)
                            break;

                        nameEnd = closeAngle + 1;
                        nextChar = _g2749._g2811(code, closeAngle + 1);
                    }

                    if (nextChar == '(')
                    {
                        int openParen = code.IndexOf('(', nameEnd);
                        // No argument is inserted when _g2749._g2773 reports _g2260._g2269 in the
                        // text from the opening parenthesis.
                        if (!_g2749._g2773(code.Substring(openParen), 1, _g2260._g2269, true, true, true))
                        {
                            string argument;

                            if (depth == 1)
                            {
                                if (addOuterLevel)
                                    argument = _g2260._g2269;
                                else
                                    argument = _g2413._g2452;
                            }
                            else if (addOuterLevel)
                                argument = _g2749._g2819(depth, _g2260._g2269+ ".").TrimEnd('.');
                            else
                                argument = _g2749._g2819(depth - 1, _g2260._g2269+ ".").TrimEnd('.');

                            if (_g167._g173(code, openParen).Length == 0)
                                code = code.Insert(openParen+1, argument);
                            else
                                code = code.Insert(openParen+1, argument+ ", ");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the code builds one of the current type's inner types, or contains a
    /// "qualifier.new T(...)" with a matching close parenthesis. The string parameter is not passed
    /// by ref, so the removals below change only this method's local copy.
    /// </summary>
    public bool _g2400(string code)
    {
        _g3836 currentType = _g2843;
        if (currentType != null)
        {
            foreach (string innerName in currentType._g615)
            {
                // find references to ourself like 'new Enumerator' in 'public Iterator iterator()'
                if (_g2749._g2795(code, _g2413._g2450 + " " + _g3777._g3778._g2715 + "." + innerName, 0, false, true) > -1)
                    return true;

                // find references to anonymous inner classes of the current class,
                // like 'new Iterator() {' in 'public Iterator iterator()'
                int newIndex = -1;
                // The length arithmetic below assumes exactly one space between the keyword and
                // the inner name, which matches the text searched for here. App._g25 inverts the
                // last search flag.
                while ((newIndex = _g2749._g2796(code, _g2413._g2450 + " " + innerName, newIndex + 1, !App._g25)) > -1)
                {
                    if (App._g69)
                        return false;

                    int nameEnd = newIndex + _g2413._g2450.Length + " ".Length + innerName.Length;
                    if (nameEnd == code.Length)
                        break;

                    char nextChar = _g2749._g2811(code, nameEnd);
                    if (nextChar == '<')
                    {
                        int openAngle = code.IndexOf('<', nameEnd);
                        int closeAngle = _g167._g197(code, openAngle);
                        if (closeAngle == -1
                        || closeAngle == code.Length - 1)
                            break;

                        nameEnd = closeAngle + 1;
                        nextChar = _g2749._g2811(code, closeAngle + 1);
                    }

                    if (nextChar == '(')
                        return true;
                }
            }
        }

        int index = -1;
        while ((index = _g2749._g2795(code, ".new", index + 1, false, true)) > -1)
        {
            if (App._g69)
                return false;

            string qualifier = _g2919._g2984(code, index, _g2917.None).Trim();

            int qualifierStart = _g630._g641(code, qualifier, index);
            // Removing "qualifier." lets the same steps as in _g2398 locate the type name right
            // after "new".
            code = code.Remove(qualifierStart, qualifier.Length + 1);

            int newIndex = _g630._g639(code, "new", qualifierStart);

            string typeName = _g2169._g2179(code, newIndex + "new".Length);
            if (typeName.Length > 0)
            {
                int typeNameEnd = _g630._g639(code, typeName, newIndex + "new".Length) + typeName.Length;
                int openParen = -1;
                char nextChar = _g2749._g2811(code, typeNameEnd);
                if (nextChar == '<')
                {
                    int openAngle = code.IndexOf('<', typeNameEnd);
                    int closeAngle = _g167._g197(code, openAngle);
                    if (closeAngle > -1
                    && _g2749._g2811(code, closeAngle + 1) == '(')
                        openParen=code.IndexOf('(', closeAngle + 1);
                }
                else if (nextChar == '(')
                    openParen=code.IndexOf('(', typeNameEnd);

                // A single complete parenthesised construction is enough to return true.
                if (openParen > -1 && _g167._g175(code, openParen) > -1)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only when _g2844 resolves the name and that type's _g600 holds at least one entry.
    /// </summary>
    public bool _g2401(string typeName)
    {
        _g3836 type = _g2844(typeName);
        return type != null && type._g600 != null && type._g600.Count > 0;
    }

    /// <summary>
    /// For each type in _g2830, scans the lines from startIndex for the first usable occurrence of
    /// its _g552. Blank lines and lines for which _g630._g634 holds with _g124._g127 are skipped.
    /// The return value reflects the whole found list, including any entries it held before the
    /// call.
    /// </summary>
    public bool _g2402(List<string> lines, int startIndex, List<_g3840> found)
    {
        foreach (_g3840 type in _g2830)
        {
            for (int lineIndex = startIndex; lineIndex < lines.Count; lineIndex++)
            {
                string line = lines[lineIndex].Trim();

                int position;
                if (line.Length == 0)
                    continue;

                if (_g630._g634(line, _g124._g127))
                    continue;

                // Only the first occurrence on each line is examined.
                if ((position = _g2749._g2796(line, type._g552, 0, true)) > -1)
                {
                    if (position > 0)
                    {
                        char previousChar = _g2749._g2813(line, position - 1);
                        // A ']' before the name, or a preceding word that _g2413._g2429 rejects,
                        // ends the search for this type on all remaining lines. For a '>' the word
                        // checked is the one before the matching '<'.
                        if (previousChar == ']')
                            break;

                        if (previousChar == '>')
                        {
                            int closeAngle = line.LastIndexOf('>', position - 1);
                            int openAngle = _g167._g198(line, closeAngle);
                            if (openAngle > 0)
                            {
                                string previousWord = _g2169._g2176(line.Substring(0, openAngle), -1);
                                if (previousWord.Length > 0 && !_g2413._g2429(previousWord))
                                    break;
                            }
                        }
                        else
                        {
                            string previousWord = _g2169._g2176(line.Substring(0, position), -1);
                            if (previousWord.Length > 0 && !_g2413._g2429(previousWord))
                                break;
                        }
                    }

                    string declaredText;
                    int declaredStart;
                    int declaredEnd;
                    if (_g2457._g2465(line, type._g552, position, _g203.Local, false, "", type._g584, type._g583,
                           out declaredText, type._g305, out declaredStart, out declaredEnd, false, _g201.UserCode, false))
                    {
                        // A type is added at most once per call, because a successful
                        // _g2457._g2465 check ends its line loop.
                        found.Add(type);
                        break;
                    }
                }
            }
        }

        return found.Count > 0;
    }

    /// <summary>
    /// When a current type exists and the line contains _g335._g350 outside angle brackets, the
    /// text after it is split on commas. Each item is recorded on the current type through _g619.
    /// For example, items "A" and "B&lt;C&gt;" give base names "A" and "B" with generic parts split
    /// off by _g2919._g2959.
    /// </summary>
    public void _g2403(string line)
    {
        _g3836 currentType = _g2843;
        if (currentType == null)
            return;

        int keywordIndex = _g2749._g2796(line, _g335._g350, 0, true);
        if (keywordIndex > -1 && !_g167._g186(line, keywordIndex, _g165.Angle))
        {
            string[] items = _g2749._g2794(line.Substring(keywordIndex + _g335._g350.Length).Trim(), ',', false);
            foreach (string item in items)
            {
                string baseName;
                string genericPart;
                _g2919._g2959(item.Trim(), out baseName, out genericPart);

                string converted = _g2919._g2968(baseName);

                // The generic part goes through _g2141._g2150 before _g3154._g3250 builds the
                // qualified name from the unconverted base.
                string qualified = _g3154._g3250(baseName, _g2141._g2150(genericPart));

                _g225 reference = new _g225(converted, baseName, qualified, genericPart);

                currentType._g619(reference);
            }
        }
    }

    /// <summary>
    /// Resolves the type by name and argument count and reports whether it, or any type reached
    /// through _g613 or _g614, lists Serializable under either spelling checked below. Recursion
    /// passes the base's _g228 and _g231. It skips bases whose _g226 equals the type's own _g305,
    /// and in _g614 also those whose _g227 equals typeName. Setting App._g69 makes it return false.
    /// </summary>
    public bool _g2404(string typeName, int argumentCount)
    {
        _g3836 type = _g2844(typeName, argumentCount);
        if (type != null)
        {
            if (type._g613 != null)
            {
                if (App._g69)
                    return false;

                if (type._g613._g226 != type._g305
                && _g2404(type._g613._g228, type._g613._g231))
                    return true;
            }

            if (type._g614 != null)
            {
                foreach (_g225 baseType in type._g614)
                {
                    if (baseType._g227 == "Serializable"
                    || baseType._g227 == "java.io.Serializable")
                        return true;

                    if (baseType._g227 != typeName)
                    {
                        if (App._g69)
                            return false;

                        if (baseType._g226 != type._g305
                        && _g2404(baseType._g228, baseType._g231))
                            return true;
                    }
                }
            }
        }

        return false;
    }

    public bool _g2405(string name)
    {
        return false;
    }

    public List<_g3816> _g2406()
    {
        return new List<_g3816>();
    }

    public List<_g3816> _g2407(List<string> names)
    {
        return new List<_g3816>();
    }

    /// <summary>
    /// Returns the stored list from _g617 itself, not a copy, so a caller that changes it changes
    /// _g617. Null is returned when the name does not resolve, the type is not an interface, or no
    /// entry exists.
    /// </summary>
    public List<_g3816> _g2408(string typeName)
    {
        _g3836 type;
        if (_g2846(typeName, out type) && type._g599 == _g205.InterfaceType && _g617.ContainsKey(type._g601))
            return _g617[type._g601];

        return null;
    }

    /// <summary>
    /// Appends under the current namespace and creates the list on first use; the same name added
    /// twice appears twice.
    /// </summary>
    public void _g2409(string name)
    {
        string currentNamespace = _g3777._g3778._g2715;

        if (!namesByNamespace.ContainsKey(currentNamespace))
            namesByNamespace.Add(currentNamespace, new List<string>());

        namesByNamespace[currentNamespace].Add(name);
    }

    /// <summary>
    /// The lookup goes through _g3154._g3251, so the result depends on how that method matches name
    /// against the keys; a null result becomes false.
    /// </summary>
    public bool _g2410(string name, out List<string> names)
    {
        names = _g3154._g3251<List<string>>(name, namesByNamespace);
        return names != null;
    }

    /// <summary>
    /// Takes the text after each dot of the current scope, starting from the last dot. It finds
    /// "segment." or, with App._g14, "segment::", and when the following name resolves through
    /// _g2846 it puts the fixed prefix shown before the segment. Example: scope "a.B.C" yields dots
    /// at 3 and then 1. Text before the first dot is never used, because the loop requires a dot
    /// index above 0.
    /// </summary>
    public void _g2411(ref string code)
    {
        string currentScope = _g3777._g3778._g2712;

        if (currentScope.Length > 0)
        {
            int dotIndex = currentScope.Length;
            while ((dotIndex = currentScope.LastIndexOf('.', dotIndex - 1)) > 0)
            {
                // The text after the dot, such as "B.C", is passed to _g2169._g2178 from position
                // 0 to obtain the segment name.
                string scopeName = _g2169._g2178(currentScope.Substring(dotIndex + 1), 0);

                if (App._g14)
                {
                    int index = -1;
                    while ((index = _g2749._g2796(code, scopeName + "::", index + 1, true)) > -1)
                    {
                        string followingName = _g2169._g2179(code, index + (scopeName + "::").Length);
                        if (followingName.Length > 0 && _g2846(scopeName + "::" + followingName))
                        {
                            // Only the segment's own characters are replaced. The index then moves
                            // past the whole inserted text, so the search resumes after it and the
                            // same occurrence is not prefixed again.
                            code = _g2749._g2790(code, index, scopeName.Length, "BelmeVex" + "::" + scopeName);
                            index += ("BelmeVex" + "::" + scopeName).Length;
                        }
                    }
                }
                else
                {
                    int index = -1;
                    while ((index = _g2749._g2796(code, scopeName + ".", index + 1, true)) > -1)
                    {
                        string followingName = _g2169._g2179(code, index + (scopeName + ".").Length);
                        if (followingName.Length > 0 && _g2846(scopeName + "." + followingName))
                        {
                            code = _g2749._g2790(code, index, scopeName.Length, "BelmeVex" + "." + scopeName);
                            index += ("BelmeVex" + "." + scopeName).Length;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing unless _g2846 resolves typeName with the given number of generic arguments,
    /// where a null list counts as zero. Types and methods stored under typeName are copied with
    /// _g441, renamed through _g587, given the generic arguments, and registered under the current
    /// type name.
    /// </summary>
    public void _g2412(string typeName, List<string> genericArguments, List<string> genericParameters, string name, int index, string outerName, string namespaceName)
    {
        int argumentCount = genericArguments == null ? 0 : genericArguments.Count;
        if (!_g2846(typeName, argumentCount))
            return;

        string currentTypeName = _g3777._g3778._g2715;
        List<_g3840> types;
        if (_g2831.TryGetValue(typeName, out types))
        {
            foreach (_g3840 type in types)
            {
                _g3840 copy = type._g441;

                // Empty parts are dropped: namespace "p", outer "O" and name "N" give "p.O.N",
                // while two empty strings and "N" give just "N".
                string fullName = (namespaceName.Length > 0 ? namespaceName + "." : "") +
                              (outerName.Length > 0 ? outerName + "." : "") +
                              name;
                copy._g587(name, fullName, index, typeName);

                // Every copy is made and renamed, but only those whose source has _g581 unset are
                // stored. Contains keeps the current type's list free of repeats; _g2832 is
                // appended without that check.
                if (!type._g581)
                {
                    copy._g3835(genericArguments, genericParameters);

                    if (!_g2831.ContainsKey(currentTypeName))
                        _g2831.Add(currentTypeName, new List<_g3840>());
                    if (!_g2831[currentTypeName].Contains(copy))
                        _g2831[currentTypeName].Add(copy);

                    List<_g3840> list;
                    if (_g2832.TryGetValue(copy._g552, out list))
                        list.Add(copy);
                    else
                        _g2832.Add(copy._g552, new List<_g3840> { copy });
                }
            }
        }

        List<_g3816> otherOverloadedMethods;
        if (_g617.TryGetValue(currentTypeName, out otherOverloadedMethods))
        {
            // A snapshot of the current type's methods taken before any copying, so overload
            // matching compares only against methods that were present before this call.
            otherOverloadedMethods = new List<_g3816>(otherOverloadedMethods);
        }
        else
        {
            otherOverloadedMethods = null;
        }

        List<_g3816> methods;
        if (_g617.TryGetValue(typeName, out methods))
        {
            foreach (_g3816 method in methods)
            {
                // Methods with _g210, _g581 or _g3819 set are never copied.
                if (method._g210
                || method._g581
                || method._g3819)
                    continue;

                if (otherOverloadedMethods != null)
                {
                    bool alreadyPresent = false;
                    foreach (_g3816 otherMethod in otherOverloadedMethods)
                    {
                        // An existing method with the same _g212 and _g552 and parameters judged
                        // equal by _g2856 is not duplicated. Instead typeName is added once to its
                        // _g583.
                        if (otherMethod._g212 == method._g212
                        && otherMethod._g552 == method._g552
                        && _g2856(otherMethod._g595, method._g595))
                        {
                            alreadyPresent = true;
                            if (otherMethod._g583.Contains(typeName))
                                break;

                            otherMethod._g583.Add(typeName);
                            break;
                        }
                    }

                    if (alreadyPresent)
                        continue;
                }

                _g3816 copy = method._g441;
                string fullName = (namespaceName.Length > 0 ? namespaceName + "." : "") +
                              (outerName.Length > 0 ? outerName + "." : "") +
                              name;
                copy._g587(name, fullName, index, typeName);

                if (!method._g581)
                {
                    // _g3835 runs only when _g3821 is present, while _g3834 runs for every stored
                    // method copy.
                    if (copy._g3821 != null)
                        copy._g3835(genericArguments, genericParameters);
                    copy._g3834(genericArguments, genericParameters);

                    List<_g3816> list;
                    if (_g617.TryGetValue(currentTypeName, out list))
                    {
                        if (!list.Contains(copy))
                            list.Add(copy);
                    }
                    else
                    {
                        _g617.Add(currentTypeName, new List<_g3816>());
                        _g617[currentTypeName].Add(copy);
                    }

                    // Unlike the current type's list, the _g2833 list for the copy's _g552 is
                    // appended without checking for an existing entry.
                    if (_g2833.TryGetValue(copy._g552, out list))
                        list.Add(copy);
                    else
                        _g2833.Add(copy._g552, new List<_g3816> { copy });
                }
            }
        }
    }
}
