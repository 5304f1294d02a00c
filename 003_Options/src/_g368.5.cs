internal static partial class _g368
{
    /// <summary>
    /// Rewrites Windows string typedef names in one line as plain pointer spellings, for example
    /// LPCWSTR becomes const wchar_t*. Each call takes the result of the one before it, so the
    /// pairs run in the order listed. Each prefixed name, such as LPCWSTR, comes before the shorter
    /// name it contains, such as PCWSTR. All calls pass the same two true flags to the replace
    /// helper.
    /// </summary>
    private static void _g442(ref string line)
    {
        line = _g3055._g3097(line, ("LPCWSTR"), ("const wchar_t*"), true, true);
        line = _g3055._g3097(line, ("LPWSTR"), ("wchar_t*"), true, true);
        line = _g3055._g3097(line, ("PCWSTR"), ("const wchar_t*"), true, true);
        line = _g3055._g3097(line, ("PWSTR"), ("wchar_t*"), true, true);
        line = _g3055._g3097(line, ("BSTR"), ("char*"), true, true);
        line = _g3055._g3097(line, ("_bstr_t"), ("char*"), true, true);
        line = _g3055._g3097(line, ("LPCSTR"), ("const char*"), true, true);
        line = _g3055._g3097(line, ("LPSTR"), ("char*"), true, true);
        line = _g3055._g3097(line, ("PCSTR"), ("const char*"), true, true);
        line = _g3055._g3097(line, ("PSTR"), ("char*"), true, true);
        line = _g3055._g3097(line, ("LPCTSTR"), ("const char*"), true, true);
        line = _g3055._g3097(line, ("LPTSTR"), ("char*"), true, true);
        line = _g3055._g3097(line, ("PCTSTR"), ("const char*"), true, true);
        line = _g3055._g3097(line, ("PTSTR"), ("char*"), true, true);
    }

    /// <summary>
    /// First tidies spacing in string template arguments, then replaces each type name listed in
    /// _g378 with the text _g3492._g3567 gives for _g200.String. A second pass also catches the
    /// same names written without their std:: prefix.
    /// </summary>
    private static void _g443(ref string line)
    {
        // The spacing fixes only matter inside template brackets, so lines without '<' skip them.
        if (line.IndexOf('<') > -1)
        {
            // Worked example: "basic_string < char >" becomes "basic_string< char >", then
            // "basic_string<char >" on the next line, then "basic_string<char>" when the "<char >"
            // rule runs.
            line = line.Replace(("basic_string <"), ("basic_string<"));
            line = line.Replace(("basic_string< "), ("basic_string<")); //this ordering essentially replaces all with no spaces around <
            line = line.Replace(("<char >"), ("<char>"));
            line = line.Replace(("<wchar_t >"), ("<wchar_t>"));
            line = line.Replace(("<unsigned char >"), ("<unsigned char>"));
        }

        foreach (string typeName in _g378)
        {
            //matches any namespace
            line = _g3055._g3097(line, typeName, _g3492._g3567(_g200.String), true, true);

            // This pass runs only when _g588._g672("") holds and the listed name begins with
            // "std::". The code then strips that prefix and searches for the bare name.
            if (_g588._g672("") && _g3023._g3027(typeName, ("std::")))
            {
                //matches std::
                string unqualifiedName = typeName.Substring("std::".Length);
                int index = -1;
                // Each search starts one character past the start of the last match, so one line
                // can have several bare occurrences replaced.
                while ((index = _g3055.Copyright_LorriVik_g3101(line, unqualifiedName, index + 1, true)) > -1)
                {
                    // A bare match is replaced only where _g588._g675 is false and _g2684._g2687
                    // is true for that position. All other hits are left as written.
                    if (!_g588._g675(line, index) && _g2684._g2687(line, index, unqualifiedName, false))
                    {
                        line = _g3055._g3095(line, index, unqualifiedName.Length, _g3492._g3567(_g200.String));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Joins a lambda whose body runs across several lines into the line at lineIndex. It appends
    /// each following code line until a '}' closes the brace at openBraceIndex. Because the builder
    /// starts with lambdaLine, openBraceIndex stays a valid index into the joined text. The list is
    /// changed only on the success path. Every early return gives false and leaves lines untouched.
    /// </summary>
    private static bool _g444(string lambdaLine, System.Collections.Generic.List<string> lines,
        ref int lineIndex, int openBraceIndex, out bool preprocessorFound)
    {
        // The caller reads this flag to tell a stop caused by a preprocessor directive apart from
        // other false results.
        preprocessorFound = false;

        //if the lambda is spread across several lines, move them up
        System.Text.StringBuilder sb = new System.Text.StringBuilder(lambdaLine);
        // #define lines found inside the lambda are kept out of the joined text and are put back
        // above it later.
        System.Collections.Generic.List<string> defines = new System.Collections.Generic.List<string>();
        for (int index = lineIndex + 1; index < lines.Count; ++index)
        {
            // When App._g84 is set, the method stops at once and returns false with no changes.
            if (App._g84)
            {
                return false;
            }
            string line = lines[index].Trim();
            // Comment lines and lines already marked "ignore" are stepped over. They are not
            // appended, but they still fall inside the range marked "ignore" on success.
            if (!_g3023._g3027(line, ("//")) && line != ("ignore"))
            {
                if (_g3023._g3025(line, '#'))
                {
                    if (_g3023._g3027(line, ("#define")))
                    {
                        defines.Add(line);
                    }
                    else
                    {
                        // Any directive other than #define ends the join, because the lambda
                        // cannot be moved up across it.
                        preprocessorFound = true;
                        return false;
                    }
                }
                else
                {
                    string removedLineNumber;
                    // _g3223._g3280 may change the line before it is appended. The removed line
                    // number it gives back is not used here.
                    _g3223._g3280(ref line, out removedLineNumber);
                    sb.Append(" " + line);
                    if (line.IndexOf('}') > -1)
                    {
                        int braceIndex = -1;
                        while ((braceIndex = line.IndexOf('}', braceIndex + 1)) > -1)
                        {
                            if (App._g84)
                            {
                                return false;
                            }
                            if (braceIndex == 0 || Copyright_LorriVik_g151._g164(line, braceIndex) == -1)
                            {
                                int afterCurlyBraceIndex = Copyright_LorriVik_g151._g159(sb.ToString(), openBraceIndex);
                                if (afterCurlyBraceIndex > -1) //if curly braces match
                                {
                                    // Worked example: "auto f = [](){" at i, "return 1;" at i+1
                                    // and "};" at i+2 become "auto f = [](){ return 1; };" at i.
                                    // Lines i+1 and i+2 are set to "ignore".
                                    for (int lineToRemove = lineIndex + 1; lineToRemove <= index; ++lineToRemove)
                                    {
                                        lines[lineToRemove] = ("ignore");
                                    }
                                    lines[lineIndex] = sb.ToString();

                                    if (defines.Count > 0)
                                    {
                                        // Defines are inserted at lineIndex in their original
                                        // order, which pushes the joined line down by
                                        // defines.Count.
                                        int insertIndex = lineIndex;
                                        foreach (string define in defines)
                                        {
                                            lines.Insert(insertIndex, define);
                                            ++insertIndex;
                                        }
                                    }
                                    // The step back means a caller that then moves forward by one
                                    // lands on lineIndex again. That line now holds the first
                                    // inserted define, or the joined line if there are none.
                                    --lineIndex;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Example: with "std::string" in _g378, both "std::string" and "string" give true.
    /// "foo::string" gives false, because any ':' stops the prefix from being added.
    /// </summary>
    private static bool _g445(string typeName)
    {
        return _g378.Contains(typeName) || (typeName.IndexOf(':') == -1 && _g378.Contains(("std::") + typeName));
    }

    /// <summary>
    /// Tracks brace depth for nested type blocks and scope changes, using two stacks of counters. A
    /// line that is exactly "{" raises the depth. When _g1019._g1020 accepts the line, the depth
    /// drops and both stacks are popped one level. The results go to lineOfCode._g2919, with -1
    /// standing for an empty stack.
    /// </summary>
    private static void Copyright_LorriVik_g446(ref string line, Copyright_LorriVik_g2906 lineOfCode,
        ref int curlyBraceCount, _g368._g387<_g368._g384> scopeChanges, _g368._g387<_g368._g385> typedefs, System.Collections.Generic.List<string> lines, int lineIndex)
    {
        string trimmedLine = line.Trim();
        if (trimmedLine == ("{")) //for nested classes
        {
            ++curlyBraceCount;
            typedefs._g390(); //this ensures that the block end counts correctly for structs within classes
            scopeChanges._g390();
            // Returning here means an opening brace line never reaches lineOfCode._g2919.
            return;
        }

        if (_g1019._g1020(trimmedLine))
        {
            // The depth is clamped so that unmatched closing braces never drive it below zero.
            if (curlyBraceCount > 0)
            {
                --curlyBraceCount;
            }

            int typedefTypeChanged;
            // _g392 is true only when the stack has items, so the out call below always yields a
            // non-null typedef here.
            if (typedefs._g392) //if has typedef name
            {
                _g368._g385 typedef;
                typedefs.Copyright_LorriVik_g391(out typedef);
                // The out overload has already taken one from the counter. A value of 0 means this
                // brace closed the typedef's own block, and the entry has been popped.
                typedefTypeChanged = typedef.Copyright_LorriVik_g381;
                // This applies when the block just closed, the entry was built with its insert
                // flag set, and the closing line has no ';'. The typedef names then sit on the
                // following lines, which are gathered until a ';' ends them.
                if (typedefTypeChanged == 0 && typedef.Copyright_LorriVik_g386 && !_g3023.Copyright_LorriVik_g3026(line, ';'))
                    //if multiple typedefs
                {
                    if (typedef._g380.Length > 0)
                    {
                        // With a known type name, the closing line gets its own ';' because each
                        // gathered name becomes a separate typedef statement.
                        line = line + (";");
                    }
                    string remainder = "";
                    for (int i = lineIndex + 1; i < lines.Count; i++)
                    {
                        // Gathered lines are joined with no separator and marked "ignore", so they
                        // are replaced by the statements inserted below.
                        remainder += lines[i].Trim();
                        lines[i] = ("ignore");
                        if (_g3023.Copyright_LorriVik_g3026(remainder, ';'))
                        {
                            remainder = remainder.TrimEnd(';', ' ');
                            if (remainder.Length <= 0)
                            {
                                break;
                            }

                            string[] typedefNames = _g3055._g3099(remainder, ',', false);
                            int typedefCount = 0;
                            string originalType = "";
                            // Worked example: with no type name and gathered text "Point,*PPoint",
                            // the code inserts "Point;" and then "typedef Point *PPoint;". With
                            // type name "Foo", it inserts "typedef Foo Point;" and "typedef Foo
                            // *PPoint;". Inserts go at lineIndex+1, +2 and so on, keeping the
                            // source order.
                            for (int j = 0; j < typedefNames.Length; j++)
                            {
                                string newTypedef = typedefNames[j];
                                if (typedef._g380.Length == 0 && j == 0) //if first typedef and no type assigned, then reset originalType
                                {
                                    ++typedefCount;
                                    lines.Insert(lineIndex + typedefCount, newTypedef + ";");
                                    originalType = newTypedef;
                                }
                                else
                                {
                                    ++typedefCount;
                                    if (typedef._g380.Length == 0)
                                    {
                                        lines.Insert(lineIndex + typedefCount, "typedef " + originalType + " " + newTypedef + ";");
                                    }
                                    else
                                    {
                                        lines.Insert(lineIndex + typedefCount, "typedef " + typedef._g380 + " " + newTypedef + ";");
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                typedefTypeChanged = -1;
            }

            int scopeCloseCurlyBraceCount;
            // The bool overload pops the same way, but _g393 is read after the pop. When the top
            // entry was removed, the value belongs to the next entry down, or is -1 if the stack
            // is now empty.
            if (scopeChanges.Copyright_LorriVik_g391()) //if has scope change name
            {
                scopeCloseCurlyBraceCount = scopeChanges._g393;
            }
            else
            {
                scopeCloseCurlyBraceCount = -1;
            }

            lineOfCode._g2919(curlyBraceCount, scopeCloseCurlyBraceCount, typedefTypeChanged);
        }
    }

    /// <summary>
    /// Rewrites a template header line. Constrained parameters such as "Number T" become "typename
    /// T" plus a requires clause right after '&gt;'. A requires clause found later on this line, or
    /// on the next one or two code lines, is moved up to the same place. Any requires clause left
    /// after '&gt;' is then checked, and constraints that cannot be converted are reported.
    /// nextLineIndex and nextLineTrimmed are updated when a next line is used up.
    /// </summary>
    private static void _g447(ref string line, System.Collections.Generic.List<string> lines, int lineIndex, ref string nextLineTrimmed,
        ref int nextLineIndex, ref string reserved)
    {
        int leftAngleBracketIndex = line.IndexOf('<');
        int rightAngleBracketIndex = line.IndexOf('>');
        if (rightAngleBracketIndex > -1)
        {
            bool hasRequires = false;

            // The parameter text is taken from the first '<' to the first '>' in the line.
            string parameters = Copyright_LorriVik_g151._g157(line, leftAngleBracketIndex, rightAngleBracketIndex);
            if (parameters.Length > 0)
            {
                string[] parametersList = _g3055._g3099(parameters, ',', false);
                string newParameters = "";
                System.Collections.Generic.List<string> concepts = new System.Collections.Generic.List<string>();
                for (int i = 0; i < parametersList.Length; i++)
                {
                    if (i > 0)
                    {
                        newParameters += (", ");
                    }
                    string parameter = parametersList[i].Trim();
                    // Parameter packs are copied unchanged and never produce a constraint.
                    if (_g3023._g3027(parameter, ("typename...")) ||
                        _g3023._g3027(parameter, ("typename ...")) ||
                        _g3023._g3027(parameter, ("class...")) ||
                        _g3023._g3027(parameter, ("class ...")))
                    {
                        newParameters += parameter;
                        continue;
                    }
                    string wordOrCharacter = _g2320._g2330(parameter, 0);
                    if (wordOrCharacter.Length > 0)
                    {
                        // A leading word other than typename or class, which _g2522._g2547 also
                        // rejects, is taken as a constraint name. The word after it becomes the
                        // parameter name.
                        if (wordOrCharacter != ("typename") &&
                            wordOrCharacter != ("class") && !_g2522._g2547(wordOrCharacter))
                        {
                            string concept = _g2320._g2329(parameter.Substring(wordOrCharacter.Length), 0);
                            // Worked example: "Number T, typename U" gives newParameters "typename
                            // T, typename U" and concepts ["Number<T>"]. The header then reads
                            // "template<typename T, typename U> requires Number<T>".
                            concepts.Add(wordOrCharacter + "<" + concept + ">");
                            newParameters = newParameters + ("typename ") + concept;
                        }
                        else
                        {
                            newParameters += parameter;
                        }
                    }
                    else
                    {
                        newParameters += parameter;
                    }
                }

                if (concepts.Count > 0)
                {
                    hasRequires = true;
                    line = _g3055._g3095(line, leftAngleBracketIndex + 1, rightAngleBracketIndex - leftAngleBracketIndex - 1, newParameters);
                    // The parameter text changed length, so the position of '>' is found again
                    // before inserting after it.
                    rightAngleBracketIndex = line.IndexOf('>');
                    string newConceptCode = (" requires ");
                    // Two or more constraints are wrapped in parentheses and joined with &&, for
                    // example " requires (A<T> && B<U>)".
                    if (concepts.Count > 1)
                    {
                        newConceptCode += ("(");
                    }
                    for (int i = 0; i < concepts.Count; i++)
                    {
                        if (i > 0)
                        {
                            newConceptCode += (" && ");
                        }
                        newConceptCode = newConceptCode + concepts[i];
                    }
                    if (concepts.Count > 1)
                    {
                        newConceptCode += (")");
                    }
                    line = line.Insert(rightAngleBracketIndex + 1, newConceptCode);
                }
            }

            // This step runs when no clause was built above and the text right after '>' is not
            // already "requires". A "requires" found anywhere in the line is then cut out, up to
            // any '{', and reinserted after '>'.
            if (!hasRequires && rightAngleBracketIndex < (line.Length - 1) && !_g3055._g3078(line, rightAngleBracketIndex + 1, ("requires"), true, true, true))
            {
                int requiresIndex = _g3055.Copyright_LorriVik_g3101(line, ("requires"), 0, true);
                if (requiresIndex > -1)
                {
                    int index = requiresIndex + ("requires").Length; //move past requires keyword
                    string requiresClause;
                    int openCurlyBraceIndex = line.IndexOf('{', index);
                    if (openCurlyBraceIndex > -1)
                    {
                        requiresClause = line.Substring(0, openCurlyBraceIndex);
                    }
                    else
                    {
                        requiresClause = line;
                    }
                    string trimmedRequiresClause = _g3223.Copyright_LorriVik_g3296(requiresClause, index, Copyright_LorriVik_g3221.None);
                    int requiresEndIndex = _g3023._g3032(line, trimmedRequiresClause, index) + trimmedRequiresClause.Length;
                    // The clause is removed before it is inserted. When it lies after '>', the
                    // saved '>' index therefore still points to the right place.
                    line = line.Remove(requiresIndex, requiresEndIndex - requiresIndex);
                    line = line.Insert(rightAngleBracketIndex + 1, " requires " + trimmedRequiresClause);
                    hasRequires = true;
                }
            }

            // This step runs when there is still no requires clause on this line. The next code
            // line is checked first, then the one after it.
            if (!hasRequires && _g3055.Copyright_LorriVik_g3101(line, ("requires"), rightAngleBracketIndex + 1, true) == -1 && nextLineIndex > -1)
            {
                //look on next line of code
                string lastLineTrimmed = lines[nextLineIndex].TrimEnd();
                int requiresIndex = _g3055.Copyright_LorriVik_g3101(lastLineTrimmed, ("requires"), 0, true);
                if (requiresIndex > -1)
                {
                    hasRequires = true;
                    int openBraceIndex = _g3055._g3100(lastLineTrimmed, '{', 0);
                    if (openBraceIndex > -1)
                    {
                        // When the next line also opens a brace, only the text from "requires" up
                        // to '{' moves. The brace and anything before "requires" stay on that
                        // line.
                        string constraintStatement = lastLineTrimmed.Substring(requiresIndex, openBraceIndex - requiresIndex).TrimEnd();
                        // If '>' ends the line, the clause is appended; otherwise it is inserted
                        // right after '>'.
                        if (rightAngleBracketIndex == line.Length - 1)
                        {
                            line = line + " " + constraintStatement;
                        }
                        else
                        {
                            line = line.Insert(rightAngleBracketIndex + 1, " " + constraintStatement);
                        }
                        lastLineTrimmed = lastLineTrimmed.Substring(0, requiresIndex).TrimEnd() + lastLineTrimmed.Substring(openBraceIndex);
                    }
                    else
                    {
                        string restOfConstraints = lastLineTrimmed.Substring(requiresIndex);
                        if (rightAngleBracketIndex == line.Length - 1)
                        {
                            line = line + " " + restOfConstraints;
                        }
                        else
                        {
                            line = line.Insert(rightAngleBracketIndex + 1, " " + restOfConstraints);
                        }
                        lastLineTrimmed = lastLineTrimmed.Substring(0, requiresIndex).TrimEnd();
                    }
                    // The rewritten line is also stored in App._g2.
                    App._g2 = line;

                    if (lastLineTrimmed.Length == 0)
                    {
                        // A next line left empty is marked "ignore". The caller's nextLineIndex
                        // and nextLineTrimmed then move on to the following code line, and that
                        // line's number is stripped with the helper chosen by App._g14.
                        lines[nextLineIndex] = ("ignore");
                        nextLineIndex = _g3223.Copyright_LorriVik_g3286(lines, lineIndex + 1, true); //move to next line
                        if (nextLineIndex > -1)
                        {
                            nextLineTrimmed = lines[nextLineIndex].Trim();
                            string removedLineNumber;
                            if (App._g14) //if VB
                            {
                                _g3223._g3279(ref nextLineTrimmed, out removedLineNumber);
                            }
                            else
                            {
                                _g3223._g3280(ref nextLineTrimmed, out removedLineNumber);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the shortened next line replaces the original, and
                        // nextLineTrimmed is refreshed to match it.
                        lines[nextLineIndex] = lastLineTrimmed;
                        nextLineTrimmed = lastLineTrimmed.TrimStart();
                    }
                }
                else
                {
                    //if on next line
                    int nextCodeIndex = _g3223.Copyright_LorriVik_g3286(lines, nextLineIndex + 1, true);
                    if (nextCodeIndex > -1)
                    {
                        string followingLineTrimmed = lines[nextCodeIndex].TrimEnd();
                        int followingRequiresIndex = _g3055.Copyright_LorriVik_g3101(followingLineTrimmed, ("requires"), 0, true);
                        if (followingRequiresIndex > -1)
                        {
                            hasRequires = true;
                            int openBraceIndex = _g3055._g3100(followingLineTrimmed, '{', 0);
                            if (openBraceIndex > -1)
                            {
                                // A clause found two code lines down is appended to the end of
                                // this line, not inserted after '>'.
                                line = line + " " + followingLineTrimmed.Substring(followingRequiresIndex, openBraceIndex - followingRequiresIndex).TrimEnd();
                                followingLineTrimmed = followingLineTrimmed.Substring(0, followingRequiresIndex).TrimEnd() + followingLineTrimmed.Substring(openBraceIndex);
                            }
                            else
                            {
                                line = line + " " + followingLineTrimmed.Substring(followingRequiresIndex);
                                followingLineTrimmed = followingLineTrimmed.Substring(0, followingRequiresIndex).TrimEnd();
                            }

                            App._g2 = line;

                            if (followingLineTrimmed.Length == 0)
                            {
                                lines[nextCodeIndex] = ("ignore");
                            }
                            else
                            {
                                lines[nextCodeIndex] = followingLineTrimmed;
                            }
                        }
                    }
                }
            }

            //this is placed after the majority of the code so requires clauses on both this line and the next are processed
            if (rightAngleBracketIndex < line.Length - 1)
            {
                //look for requires clauses in asymmetric function templates
                int requiresIndex = _g3055.Copyright_LorriVik_g3101(line, ("requires"), rightAngleBracketIndex + 1, true);
                if (requiresIndex > -1)
                {
                    bool issueFound = false;
                    // The clause is everything after the first "requires" that follows '>'.
                    string requiresClause = line.Substring(requiresIndex + ("requires").Length).Trim(); //skip past requires
                    // A clause that uses && or || and neither starts with '(' nor ends with ')' is
                    // wrapped in parentheses, both in the line and in the local copy.
                    if (requiresClause.Contains(("&&")) || requiresClause.Contains(("||")))
                    {
                        if (!_g3023._g3025(requiresClause, '(') &&
                            !_g3023.Copyright_LorriVik_g3026(requiresClause, ')'))
                        {
                            // Replace changes every copy of the clause text in the line, not just
                            // the one after "requires".
                            line = line.Replace(requiresClause, "(" + requiresClause + ")");
                            requiresClause = "(" + requiresClause + ")";
                        }
                    }
                    // Any || makes the clause unconvertible.
                    if (_g3023._g3032(requiresClause, ("||")) > -1)
                    {
                        issueFound = true;
                    }
                    else
                    {
                        // The && to & change is made only in the local copy, so it can be split.
                        // The line keeps &&.
                        requiresClause = requiresClause.Replace(("&&"), ("&"));
                        if (_g3023._g3025(requiresClause, '(') &&
                            _g3023.Copyright_LorriVik_g3026(requiresClause, ')'))
                        {
                            // Example: "(A<T> & B<T>)" loses its outer parentheses and splits into
                            // "A<T>" and "B<T>". Each part is checked on its own, and one failure
                            // is enough to report.
                            string[] requiresClauses = _g3055._g3099(requiresClause.Substring(1, requiresClause.Length - 2), '&', false);
                            foreach (string singleClause in requiresClauses)
                            {
                                if (!_g448(singleClause.Trim()))
                                {
                                    issueFound = true;
                                }
                            }
                        }
                        else if (!_g448(requiresClause))
                        {
                            issueFound = true;
                        }
                    }
                    if (issueFound)
                    {
                        _g2622._g2644(_g344.ConstraintsNotConverted);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true only for constraints recognised here: the derived_from&lt; forms, the
    /// default_initializable forms, and the default_constructible forms when App._g38 is set. It
    /// returns false for every other input, and for all input when App._g15 or App._g34 is set. The
    /// caller reports any false result.
    /// </summary>
    private static bool _g448(string constraint)
    {
        if (App._g15 || App._g34) //if concepts, concept lite, or requires clauses are supported by the target language
        {
            return false;
        }

        if (_g3023._g3027(constraint, ("derived_from<")) || _g3023._g3027(constraint, ("std::derived_from<")))
        {
            return true;
        }

        if ((App._g38 && (_g3023._g3027(constraint, ("default_constructible")) ||
                          _g3023._g3027(constraint, ("std::default_constructible")))) ||
            (_g3023._g3027(constraint, ("default_initializable")) ||
             _g3023._g3027(constraint, ("std::default_initializable"))))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Replaces macro words for boolean, logic and null values with the target language's forms.
    /// Options._g819._g823 picks real boolean literals or 1 and 0. With App._g14 set, the
    /// @-prefixed words are replaced with VB keywords. Otherwise TRUE, FALSE, OR, AND and NULL
    /// become C-style forms such as |, &amp; and null.
    /// </summary>
    public static void _g449(ref string line, bool replaceAlways)
    {
        if (App._g14) //if VB
        {
            if (Options._g819._g823)
            {
                _g450(ref line, ("@TRUE"), ("True"), replaceAlways);
                _g450(ref line, ("@FALSE"), ("False"), replaceAlways);
            }
            else
            {
                _g450(ref line, ("@TRUE"), ("1"), replaceAlways);
                _g450(ref line, ("@FALSE"), ("0"), replaceAlways);
            }
            _g450(ref line, ("@OR"), ("Or"), replaceAlways);
            _g450(ref line, ("@AND"), ("And"), replaceAlways);
            _g450(ref line, ("NULL"), ("Nothing"), replaceAlways);
            return;
        }

        if (Options._g819._g823)
        {
            _g450(ref line, ("TRUE"), ("true"), replaceAlways);
            _g450(ref line, ("FALSE"), ("false"), replaceAlways);
        }
        else
        {
            _g450(ref line, ("TRUE"), ("1"), replaceAlways);
            _g450(ref line, ("FALSE"), ("0"), replaceAlways);
        }
        _g450(ref line, ("OR"), ("|"), replaceAlways);
        _g450(ref line, ("AND"), ("&"), replaceAlways);
        _g450(ref line, ("NULL"), ("null"), replaceAlways);
        return;
    }

    /// <summary>
    /// Replaces each hit of word in the line unless the character _g3055 reports just past the hit
    /// is '(' or '['. For example, "x = TRUE;" becomes "x = true;", while "TRUE(1)" is left as is.
    /// </summary>
    private static void _g450(ref string line, string word, string replacement,
        bool replaceAlways)
    {
        // The word is not touched at all when _g4132._g4008._g3175 accepts it. It is also left
        // alone when replaceAlways is false and _g3170 accepts it.
        if (_g4132._g4008._g3175(word) || (!replaceAlways && _g4132._g4008._g3170(word)))
        {
            return;
        }
        int index = -1;
        // The search restarts one character past the start of each hit, so a replacement that
        // contains the word itself is not found again at the same spot.
        while ((index = _g3055.Copyright_LorriVik_g3101(line,
                   word, index + 1, true)) > -1)
        {
            switch (_g3055.Copyright_LorriVik_g3116(line, index +
                                                 word.Length))
            {
                case '(':
                {
                }
                    break;
                case '[':
                {
                }
                    break;
                default:
                {
                    line = _g3055._g3095(line, index,
                        word.Length, replacement);
                }
                    break;
            }
        }
    }

    /// <summary>
    /// Converts or removes C++ [[...]] attributes in a line, one "[[" at a time. deprecated becomes
    /// System.Obsolete, and an assert attribute turns the line into an assert call. expects and
    /// ensures contracts are removed and reported. Any other attribute is removed, along with one
    /// space next to it, and reported.
    /// </summary>
    private static void Copyright_LorriVik_g451(ref string line, bool moveToEnd)
    {
        int index = -1;
        while ((index = _g3055._g3100(line,
                   "[[", index + 1, false, true)) > -1)
        {
            if (App._g84)
            {
                return;
            }
            int startIndex;
            int endIndex;
            int closeBracketIndex;
            // The bracket matched here is the outer '['. When no match is found, nothing changes
            // and the search moves on.
            if ((closeBracketIndex = Copyright_LorriVik_g151._g159(line, index)) > -1)
            {
                bool found = false;
                // With moveToEnd set and code before the attribute, the attribute is rebuilt at
                // the front: _g3073(line), then the attribute, then the rest with leading blanks
                // trimmed. Both indexes are then found again from the first '['.
                if (moveToEnd && index > 0 &&
                    line.Substring(0, index).Trim().Length > 0)
                {
                    //move attributes when at end of declaration
                    string attributeClause = line.Substring(index, 1 + closeBracketIndex - index);
                    line = line.Remove(index, attributeClause.Length);
                    line = _g3055._g3073(line) + attributeClause +
                           line.TrimStart();
                    _g3055._g3103(ref line); //fixes case where no spaces are between m_inner and [[maybe_unused]]
                    index = line.IndexOf('[');
                    closeBracketIndex = Copyright_LorriVik_g151._g159(line, index);
                }

                startIndex = index + 1;
                // startIndex is the inner '[', so contents is the attribute text without either
                // pair of brackets.
                endIndex = Copyright_LorriVik_g151._g159(line, startIndex);
                // Lines that begin with "namespace " skip every conversion and fall through to the
                // generic removal below.
                if (endIndex > -1 && !_g3055._g3078(line, 0, ("namespace "), true, true, true))
                {
                    string contents = Copyright_LorriVik_g151._g157(line, startIndex, endIndex);
                    if (_g3023._g3027(contents, ("deprecated(")))
                    {
                        int deprecatedIndex = contents.IndexOf('(');
                        int deprecatedCloseBracketIndex = Copyright_LorriVik_g151._g159(contents, deprecatedIndex);
                        if (deprecatedCloseBracketIndex > -1)
                        {
                            string deprecatedReason = Copyright_LorriVik_g151._g157(contents, deprecatedIndex, deprecatedCloseBracketIndex);
                            // The reason text is kept only when one of the first two App flags
                            // checked is set. With App._g30 set, a bare Obsolete is written. With
                            // none of them set, the attribute stays in place but still counts as
                            // handled.
                            if (App.Copyright_LorriVik_g31 || App._g28)
                            {
                                line = _g3055._g3095(line, index, 1 + closeBracketIndex - index, "[System.Obsolete(" + deprecatedReason + ")]");
                            }
                            else if (App._g30)
                            {
                                line = _g3055._g3095(line, index, 1 + closeBracketIndex - index, ("[System.Obsolete]"));
                            }
                            found = true;
                        }
                    }
                    else if (contents == ("deprecated"))
                    {
                        line = _g3055._g3095(line, index, 1 + closeBracketIndex - index, ("[System.Obsolete]"));
                        found = true;
                    }
                    else if (_g3023._g3027(contents, ("assert:")) || _g3023._g3027(contents, ("assert ")))
                    {
                        int expressionIndex = contents.IndexOf(':');
                        if (expressionIndex > -1)
                        {
                            string expression = contents.Substring(expressionIndex + 1).Trim();
                            // The whole line, apart from _g3073's part, is replaced by
                            // "assert(expression);". Example: "[[assert: x > 0]]" becomes
                            // "assert(x > 0);".
                            line = _g3055._g3073(line) + ("assert(") + expression + (");");
                            found = true;
                        }
                    }
                    else if (_g3023._g3027(contents, ("expects:")) || _g3023._g3027(contents, ("expects ")) || _g3023._g3027(contents, ("ensures:")) || _g3023._g3027(contents, ("ensures ")))
                    {
                        _g2622._g2644(_g344.ContractAttributesNotConverted);
                        line = line.Remove(index, 1 + closeBracketIndex - index);
                        found = true;
                    }
                }

                // Unknown attributes are dropped with a warning. One space before the attribute is
                // also removed, or a leading space when the attribute began the line.
                if (!found)
                {
                    _g2622._g2644(_g344.CPlus11AttributesIgnored);
                    line = line.Remove(index, 1 + closeBracketIndex - index);
                    if (index > 0)
                    {
                        if (line[index - 1] == ' ')
                        {
                            line = line.Remove(index - 1, 1);
                            index--;
                        }
                    }
                    else if (line.Length > 0 && line[0] == ' ')
                    {
                        line = line.Remove(0, 1);
                    }
                    // Stepping back makes the next search start where the removed text began,
                    // since the text after it has shifted left.
                    index--;
                }
            }
        }
    }

    /// <summary>
    /// Base entry for the two counter stacks, holding a type name and a counter that starts at 0.
    /// _g387 raises the counter for each nested "{" and lowers it for each close, and pops the
    /// entry when the counter returns to 0.
    /// </summary>
    private abstract class _g379
    {
        public readonly string _g380; //Type;

        public int Copyright_LorriVik_g381
        {
            get;
            private set;
        }

        protected _g379(string type)
        {
            _g380 = type;
            Copyright_LorriVik_g381 = 0;
        }

        public void _g382()
        {
            ++Copyright_LorriVik_g381;
        }

        public void _g383()
        {
            --Copyright_LorriVik_g381;
        }
    }

    private class _g384 : _g379
    {
        public _g384(string type) : base(type)
        {
        }
    }

    private class _g385 : _g379
    {
        public bool Copyright_LorriVik_g386
        {
            get;
            private set;
        }

        /// <summary>
        /// The flag chosen here decides whether closing the typedef's block gathers the typedef
        /// names from the following lines.
        /// </summary>
        public _g385(string type, bool shouldInsertTypedefs) : base(type)
        {
            Copyright_LorriVik_g386 = shouldInsertTypedefs;
        }
    }

    /// <summary>
    /// A stack of counted entries. Only the top entry's counter is ever changed, and an entry
    /// leaves the stack when its counter falls back to 0.
    /// </summary>
    private class _g387<T> where T : _g379
    {
        private readonly System.Collections.Generic.Stack<T> items = new System.Collections.Generic.Stack<T>();

        public void _g389(T item)
        {
            items.Push(item);
        }

        public void _g390()
        {
            if (items.Count > 0)
            {
                items.Peek()._g382();
            }
        }

        public bool Copyright_LorriVik_g391()
        {
            if (items.Count > 0)
            {
                items.Peek()._g383();
                if (items.Peek().Copyright_LorriVik_g381 == 0)
                {
                    items.Pop();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gives back the popped entry when its counter reached 0, otherwise the entry still on
        /// top, and null when the stack is empty.
        /// </summary>
        public void Copyright_LorriVik_g391(out T item)
        {
            if (items.Count > 0)
            {
                items.Peek()._g383();
                if (items.Peek().Copyright_LorriVik_g381 == 0)
                {
                    item = items.Pop();
                    return;
                }
                item = items.Peek();
            }
            else
            {
                item = null;
            }
        }

        public bool _g392
        {
            get
            {
                return items.Count > 0;
            }
        }

        /// <summary>
        /// Returns -1 when the stack is empty, which callers pass on as "no entry".
        /// </summary>
        public int _g393
        {
            get
            {
                if (items.Count > 0)
                {
                    return items.Peek().Copyright_LorriVik_g381;
                }
                return -1;
            }
        }

        /// <summary>
        /// Stack.CopyTo writes entries top first, so the loop walks backwards to join names from
        /// the bottom up. Empty names after the first are skipped. Example: bottom "Outer", then
        /// "", then top "Inner" gives "Outer.Inner".
        /// </summary>
        public string _g394
        {
            get
            {
                if (items.Count > 0) //stack is reversed
                {
                    T[] typedefArray = new T[items.Count];
                    items.CopyTo(typedefArray, 0);
                    string type = "";
                    for (int i = typedefArray.Length - 1; i > -1; i--)
                    {
                        if (type.Length == 0)
                        {
                            type = typedefArray[i]._g380;
                        }
                        else if (typedefArray[i]._g380.Length > 0)
                        {
                            type += (".") + typedefArray[i]._g380;
                        }
                    }
                    return type;
                }
                return "";
            }
        }
    }

    /// <summary>
    /// Holds a pair of method names and one implementation string. _g399 turns the lines declaring
    /// those methods into __property lines that end with the implementation. Either name may be
    /// empty, in which case that half is skipped.
    /// </summary>
    private class _g395
    {
        private readonly string firstName;

        private readonly string secondName;

        private readonly string implementation;

        public _g395(string firstName, string secondName, string implementation)
        {
            this.firstName = firstName;
            this.secondName = secondName;
            this.implementation = implementation;
        }

        public void _g399(System.Collections.Generic.List<string> lines)
        {
            int nameIndex;
            bool isMultiLine;
            string lineTrimmed;
            string removedLineNumber;
            int nextNameIndex;
            string declaration;
            // _g427 finds the first line naming firstName and reports through isMultiLine whether
            // another occurrence is expected. _g428 then looks for that second line after it.
            if (firstName.Length > 0 && _g368._g427(lines, firstName, 0, out nameIndex, out isMultiLine))
            {
                lineTrimmed = lines[nameIndex].TrimEnd('\r');
                _g3223._g3280(ref lineTrimmed, out removedLineNumber);
                if (_g3023._g3024(lineTrimmed).Contains(firstName + "("))
                {
                    // The line number is stripped before the check. The name is replaced with
                    // _g588._g612(implementation), "__property " is put after _g3073's part, and
                    // App._g8 plus the implementation is appended.
                    lineTrimmed = _g3055._g3097(lineTrimmed, firstName, _g588._g612(implementation), false, true);
                    lineTrimmed = _g3055._g3073(lineTrimmed) + ("__property ") +
                                  lineTrimmed.Trim();
                    lines[nameIndex] = lineTrimmed
                                       + App._g8 + implementation; //replaces method implementation
                }
                if (isMultiLine && _g368._g428(lines, firstName, nameIndex + 1, out nextNameIndex))
                {
                    declaration = lines[nextNameIndex].TrimEnd('\r');
                    if (_g3023._g3024(declaration).Contains(firstName + "("))
                    {
                        // The later line gets the same name and implementation change, but no
                        // "__property " prefix.
                        declaration = _g3055.Copyright_LorriVik_g3096(declaration, firstName, _g588._g612(implementation),
                            false, false, true);
                        lines[nextNameIndex] = declaration + App._g8 + implementation; //replaces method implementation
                    }
                }
            }

            int secondNameIndex;
            bool secondIsMultiLine;
            if (secondName.Length > 0 && _g368._g427(lines, secondName, 0, out secondNameIndex, out secondIsMultiLine))
            {
                string secondLine = lines[secondNameIndex];
                // The second name also needs the line to contain _g1070._g1127. Here the check
                // runs on the line before its line number is stripped, and the name maps through
                // _g588._g613 instead of _g612.
                if (_g3023._g3024(secondLine).Contains(secondName + "(") && secondLine.Contains(_g1070._g1127))
                {
                    string secondRemovedLineNumber;
                    _g3223._g3280(ref secondLine, out secondRemovedLineNumber);
                    secondLine = _g3055._g3097(secondLine, secondName, _g588._g613(implementation), false, true);
                    secondLine = _g3055._g3073(secondLine) + ("__property ") + secondLine.Trim() +
                                 App._g8 + implementation;
                    lines[secondNameIndex] = secondLine; //replaces method implementation
                    int secondNextNameIndex;
                    if (secondIsMultiLine && _g368._g428(lines, secondName, secondNameIndex + 1, out secondNextNameIndex))
                    {
                        string nextLineTrimmed = lines[secondNextNameIndex].TrimEnd('\r');
                        if (_g3023._g3024(nextLineTrimmed).Contains(secondName + "(") && nextLineTrimmed.Contains(_g1070._g1127))
                        {
                            nextLineTrimmed = _g3055.Copyright_LorriVik_g3096(nextLineTrimmed, secondName, _g588._g613(implementation),
                                false, false, true);
                            lines[secondNextNameIndex] = nextLineTrimmed + App._g8 + implementation; //replaces method implementation
                        }
                    }
                }
            }
        }
    }
}
