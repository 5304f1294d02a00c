internal static partial class _g730
{
    /// <summary>
    /// Rewrites a container method call that directly follows the name in line, trying method
    /// patterns in a fixed order: contains, try_emplace, insert_or_assign, emplace, at,
    /// empty/clear/size, insert, find, erase, begin/cbegin. Most matches return at once, so later
    /// patterns are not tried. nameStart and nameEnd are passed by ref. Where a rewrite puts text
    /// before the name, they are moved so nameEnd stays nameStart + name.Length in the new line.
    /// </summary>
    public static void _g774(ref string line, string name, string unused1, ref int nameStart, ref int nameEnd, string unused2)
    {
        // In the App._g24 and App._g49 branches the method returns only if the helper reports a
        // change; otherwise it falls through to the try_emplace checks.
        if (App._g24)
        {
            if (_g2712._g2717(ref line, nameEnd, "contains", "containsKey", 1))
                return;
        }
        else if (App._g49)
        {
            if (_g2712._g2717(ref line, nameEnd, "contains", "ContainsKey", 1))
                return;
        }
        else if (App.Copyright_LorriVik_g26 && nameEnd < line.Length && Copyright_LorriVik_g3076._g3100(line, nameEnd, ".contains(", false, true, true))
        {
            //map::contains(key) -> key in map.keys()
            int parentheticalLeftPos = line.IndexOf('(', nameEnd), parentheticalRightPos = Copyright_LorriVik_g181._g189(line, parentheticalLeftPos);
            if (parentheticalRightPos > -1)
            {
                string param = Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos);
                // Example: "m.contains(k)" with nameStart 0 has its closing parenthesis at 12, so
                // the span length is 1 + 12 - 0 = 13, the whole call, and it becomes "k in
                // m.keys()".
                line = Copyright_LorriVik_g3076._g3117(line, nameStart, 1 + parentheticalRightPos - nameStart, param + " in " + name + ".keys()");
                // The key and " in " now come before the name, so nameStart moves past them: 0 +
                // "k in ".Length gives 5, and nameEnd is 6, the "m" in "k in m.keys()".
                nameStart += (param + " in ").Length;
                nameEnd = nameStart + name.Length;
            }

            // Once ".contains(" has matched in this branch, the method returns whether or not a
            // closing parenthesis was found.
            return;
        }

        //c++ map::try_emplace -> java map::putIfAbsent(key, value) or c# if (!dict.ContainsKey(key)) dict.Add(key, value);
        if (App._g24)
        {
            if (_g2712._g2717(ref line, nameEnd, "try_emplace", "putIfAbsent", 2))
                return;
        }
        else if (App._g49 && nameEnd < line.Length && Copyright_LorriVik_g3076._g3100(line, nameEnd, ".try_emplace(", false, true, true) && (nameStart == 0 || line.Substring(0, nameStart).Trim().Length == 0))
        {
            // This branch replaces the whole line, so the guard above only lets it run when
            // nothing but whitespace comes before the name.
            int parentheticalLeftPos = line.IndexOf('(', nameEnd), parentheticalRightPos = Copyright_LorriVik_g181._g189(line, parentheticalLeftPos);
            if (parentheticalRightPos > -1)
            {
                string param = Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos);
                // An empty argument list leaves line unchanged.
                if (param.Length > 0)
                {
                    // The argument text is split on commas, and the rewrite needs exactly two
                    // parts, a key and a value; any other count leaves line as it was.
                    string[] parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(param, ',');

                    if (parts.Length == 2)
                    {
                        string key = parts[0].Trim(), value = parts[1].Trim();

                        // The new statement is appended to _g3094 of the old line, so any text
                        // after the call is not kept. Example under App._g23: "m.try_emplace(k,
                        // v);" gives "if (!m.ContainsKey(k)) m.Add(k, v);". If neither App._g23
                        // nor App._g25 is set, nothing changes. There is no return here, so the
                        // later checks still run on the new line.
                        if (App._g23)
                            line = Copyright_LorriVik_g3076._g3094(line) + "if (!" + name + ".ContainsKey(" + key + ")) " + name + ".Add(" + key + ", " + value + ");";
                        else if (App._g25)
                            line = Copyright_LorriVik_g3076._g3094(line) + "If Not " + name + ".ContainsKey(" + key + ") : " + name + ".Add(" + key + ", " + value + ")";
                    }
                }
            }
        }

        if (App._g24)
        {
            if (_g2712._g2717(ref line, nameEnd, "insert_or_assign", "put", 2))
                return;
        }
        else if (App._g49)
        {
            // This branch uses a different helper, which is given the name rather than nameEnd.
            if (_g2712.Copyright_LorriVik_g2731(ref line, name, "insert_or_assign"))
                return;
        }
        else if (App.Copyright_LorriVik_g26 && _g2712._g2717(ref line, nameEnd, "insert_or_assign", "update", 2))
        {
            // The parentheses are searched for again because the rename to "update" in the
            // condition above has shifted the text after the name.
            int parentheticalLeftPos = line.IndexOf('(', nameEnd), parentheticalRightPos = Copyright_LorriVik_g181._g189(line, parentheticalLeftPos);
            if (parentheticalRightPos > -1)
            {
                string[] parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos), ',');

                if (parts.Length == 2)
                    line = Copyright_LorriVik_g3076._g3117(line, parentheticalLeftPos + 1, parentheticalRightPos - parentheticalLeftPos - 1, "{" + parts[0].Trim() + ": " + parts[1].Trim() + "}");
            }

            // Once the rename in the condition has succeeded, the method returns even if the
            // argument count was not two.
            return;
        }

        if (App._g24)
        {
            if (_g2712._g2717(ref line, nameEnd, "emplace", "put", 2))
                return;
        }
        else if (App._g49)
        {
            if (_g2712._g2717(ref line, nameEnd, "emplace", "Add", 2))
                return;
        }
        else if (App.Copyright_LorriVik_g26 && _g2712._g2717(ref line, nameEnd, "emplace", "update", 2))
        {
            // The positions are found again because "emplace" (7 letters) was renamed to "update"
            // (6 letters), moving the parentheses one place left.
            int parentheticalLeftPos = line.IndexOf('(', nameEnd), parentheticalRightPos = Copyright_LorriVik_g181._g189(line, parentheticalLeftPos);
            if (parentheticalRightPos > -1)
            {
                string[] parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos), ',');

                if (parts.Length == 2)
                    line = Copyright_LorriVik_g3076._g3117(line, parentheticalLeftPos + 1, parentheticalRightPos - parentheticalLeftPos - 1, "{" + parts[0].Trim() + ": " + parts[1].Trim() + "}");
            }

            // As with insert_or_assign, the method returns once the rename has happened, whether
            // or not the argument was turned into a literal.
            return;
        }

        if (App._g24)
        {
            if (_g2712._g2717(ref line, nameEnd, "at", "get", 1))
                return;
        }
        else if (App._g25)
        {
            if (nameEnd < line.Length && Copyright_LorriVik_g3076._g3100(line, nameEnd, ".at(", false, true, true)) // x.at(i) -> x(i)
            {
                // Removing ".at".Length (3) characters at nameEnd drops the dot and "at" but keeps
                // the parentheses and the index between them.
                line = line.Remove(nameEnd, ".at".Length);
                return;
            }
        }
        else if (App._g23 || App.Copyright_LorriVik_g26)
        {
            // App._g23 and App._g26 share one helper, which is given nameStart instead of nameEnd.
            if (_g2712._g2729(ref line, name, nameStart, "at"))
                return;
        }

        if (App._g24)
        {
            if (_g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "empty()", "isEmpty()"))
                return;

            // This call runs when the empty() rename did not happen. Its result is not checked, so
            // the later checks still run.
            _g2712._g2718(ref line, nameEnd, 1, "get", "put");
        }
        else if (App._g49)
        {
            if (_g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "empty()", "Count == 0"))
            {
                // The rewrite adds text after the name, and _g1037 is then given the position
                // references by ref before the method returns.
                _g1008._g1037(ref line, ref nameStart, ref nameEnd);
                return;
            }

            if (_g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "clear()", "Clear()") || _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "size()", "Count"))
                return;
        }
        else if (App.Copyright_LorriVik_g26)
        {
            //!x.empty() -> x, x.empty() -> not x
            if (nameEnd < line.Length && Copyright_LorriVik_g3076._g3100(line, nameEnd, ".empty()", false, true, true))
            {
                // _g3140 is used to read the character before the name; a "!" there makes the
                // negated form collapse to the bare name.
                if (nameStart > 0 && Copyright_LorriVik_g3076._g3140(line, nameStart - 1) == '!')
                {
                    // Example: "!v.empty()" with nameStart 1 and nameEnd 2 gives bangPos 0. The
                    // span is 2 + 8 - 0 = 10, the whole text, which becomes "v". The name then
                    // starts at 0 and ends at 1.
                    int bangPos = line.LastIndexOf('!', nameStart);
                    line = Copyright_LorriVik_g3076._g3117(line, bangPos, nameEnd + ".empty()".Length - bangPos, name);
                    nameStart = bangPos;
                    nameEnd = bangPos + name.Length;
                }
                else
                {
                    // Example: "v.empty()" becomes "not v". nameStart moves 4 places right to stay
                    // on "v".
                    line = Copyright_LorriVik_g3076._g3117(line, nameStart, nameEnd + ".empty()".Length - nameStart, "not " + name);
                    nameStart += "not ".Length;
                    nameEnd = nameStart + name.Length;
                }

                return;
            }

            //x.size() -> len(x)
            if (nameEnd < line.Length && Copyright_LorriVik_g3076._g3100(line, nameEnd, ".size()", false, false, true))
            {
                // The span starts at nameStart and has the length of the name plus ".size()".
                // Example: "n = v.size()" with nameStart 4 becomes "n = len(v)", then nameStart is
                // 8 and nameEnd is 9.
                line = Copyright_LorriVik_g3076._g3117(line, nameStart, name.Length + ".size()".Length, "len(" + name + ")");
                nameStart += "len(".Length;
                nameEnd = nameStart + name.Length;
                return;
            }
        }

        //c++ map::insert(pair) -> java map::put(key, value), c# dictionary::Add(key, value) or python dict::update({key: value})
        if (nameEnd < line.Length && Copyright_LorriVik_g3076._g3100(line, nameEnd, ".insert(", false, true, true))
        {
            int parentheticalLeftPos = line.IndexOf('(', nameEnd), parentheticalRightPos = Copyright_LorriVik_g181._g189(line, parentheticalLeftPos);
            // The insert pattern is checked for every target. Without a matching closing
            // parenthesis the method returns without a change.
            if (parentheticalRightPos == -1)
                return;
            string param = Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos);
            bool beginsWithPair;
            if (App._g25) //VB uses parentheses for some template class-related stuff.
                beginsWithPair = _g3044._g3048(param, "pair(Of ") || _g3044._g3048(param, "pair (Of ") || _g3044._g3048(param, "std::pair(Of ") || _g3044._g3048(param, "std::pair (Of ");
            else
                beginsWithPair = _g3044._g3048(param, "pair<") || _g3044._g3048(param, "pair <") || _g3044._g3048(param, "std::pair<") || _g3044._g3048(param, "std::pair <");
            // If no literal pair spelling matched, the argument may still begin with the
            // package-qualified pair class name held by HelperClassesCPlusToJava.
            if (!beginsWithPair)
                beginsWithPair = _g3044._g3048(param, HelperClassesCPlusToJava.PairTupleClassNamePackageQualified);
            if (beginsWithPair)
            {
                int templateListLeft, templateListRight;
                if (App._g25)
                {
                    templateListLeft = _g3044._g3053(line, "(Of ", parentheticalLeftPos + 1);
                    templateListRight = Copyright_LorriVik_g181._g189(line, templateListLeft);
                }
                else
                {
                    templateListLeft = line.IndexOf('<', parentheticalLeftPos + 1);
                    templateListRight = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, templateListLeft); //User could have garbled code such as map.insert(std::pair<something else> or std::pair<something { else }); last function is used so that it will not try to find a template list right bracket beyond the closing curly bracket.
                }
                // The character right after the template list must be "(", which begins the pair's
                // constructor arguments; otherwise the line is not changed.
                if (templateListRight > -1 && Copyright_LorriVik_g3076._g3138(line, templateListRight + 1) == '(')
                {
                    int parens = line.IndexOf('(', templateListRight);
                    // args is read from the first "(" after the template list, which opens the
                    // constructor arguments.
                    string args = Copyright_LorriVik_g181._g187(line, parens);

                    if (App._g24)
                    {
                        // The arguments are spliced in before the rename because the rename
                        // changes the text length after nameEnd, which would make the saved
                        // parenthesis positions wrong. Example: "m.insert(std::pair<int, int>(1,
                        // 2))" becomes "m.insert(1, 2)" and then "m.put(1, 2)".
                        line = Copyright_LorriVik_g3076._g3117(line, parentheticalLeftPos + 1, parentheticalRightPos - parentheticalLeftPos - 1, args);
                        _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "insert", "put");
                        return;
                    }
                    else if (App._g49)
                    {
                        line = Copyright_LorriVik_g3076._g3117(line, parentheticalLeftPos + 1, parentheticalRightPos - parentheticalLeftPos - 1, args);
                        _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "insert", "Add");
                        return;
                    }
                    else if (App.Copyright_LorriVik_g26 && _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "insert", "update"))
                    {
                        // Here the rename comes first. This still works because "insert" and
                        // "update" both have six letters, so the saved parenthesis positions still
                        // fit the renamed line.
                        string[] parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(args, ',');

                        if (parts.Length == 2)
                        {
                            // Example: "m.update(1, 2)" becomes "m.update({1: 2})".
                            line = Copyright_LorriVik_g3076._g3117(line, parentheticalLeftPos + 1, parentheticalRightPos - parentheticalLeftPos - 1, "{" + parts[0].Trim() + ": " + parts[1].Trim() + "}");
                            return;
                        }
                    }
                }
            }
            else if (_g3044._g3048(param, "make_pair(") || _g3044._g3048(param, "std::make_pair(") || _g3044._g3048(param, "System.Tuple.Create(")) //make_pair can't be nested so first right parenthesis after first left parethensis is correct.
            {
                // The first "(" after the insert's own opening parenthesis belongs to make_pair or
                // Tuple.Create, and its contents become the new argument list.
                int parens = line.IndexOf('(', parentheticalLeftPos + 1);
                string args = Copyright_LorriVik_g181._g187(line, parens);

                if (App._g24)
                {
                    line = Copyright_LorriVik_g3076._g3117(line, parentheticalLeftPos + 1, parentheticalRightPos - parentheticalLeftPos - 1, args);
                    _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "insert", "put");
                    return;
                }
                else if (App._g49)
                {
                    line = Copyright_LorriVik_g3076._g3117(line, parentheticalLeftPos + 1, parentheticalRightPos - parentheticalLeftPos - 1, args);
                    _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "insert", "Add");
                    return;
                }
                else if (App.Copyright_LorriVik_g26 && _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "insert", "update"))
                {
                    string[] parts = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(args, ',');

                    if (parts.Length == 2)
                        line = Copyright_LorriVik_g3076._g3117(line, parentheticalLeftPos + 1, parentheticalRightPos - parentheticalLeftPos - 1, "{" + parts[0].Trim() + ": " + parts[1].Trim() + "}");
                }
            }

            // After ".insert(" has matched, the method always returns here, whether or not any of
            // the pair forms was rewritten.
            return;
        }

        //c++ map::find(key).second -> java map::get(key), c# and python map[key].
        //c++ map::find(key) != map.end() -> java map::containsKey(key), c# map::ContainsKey(key), python key in map.keys()
        if (nameEnd < line.Length && Copyright_LorriVik_g3076._g3100(line, nameEnd, ".find(", false, true, true))
        {
            int parentheticalLeftPos = line.IndexOf('(', nameEnd), parentheticalRightPos = Copyright_LorriVik_g181._g189(line, parentheticalLeftPos);
            if (parentheticalRightPos == -1)
                return;

            // The suffix checks below need text after the closing parenthesis. A bare "find(...)"
            // at the end of the line is left as it is.
            if (parentheticalRightPos + 1 < line.Length)
            {
                if (App._g24)
                {
                    if (Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, ".next().getValue()", false, true, true))
                    {
                        string key = Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos);

                        // end is the index just past the matched suffix, so the whole span from
                        // the name through the suffix is replaced.
                        int end = parentheticalRightPos + 1 + ".next().getValue()".Length;

                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, name + ".get(" + key + ")");
                        return;
                    }
                    else if (Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, ".hasNext()", false, true, true))
                    {
                        string key = Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos);

                        int end = parentheticalRightPos + 1 + ".hasNext()".Length;

                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, name + ".containsKey(" + key + ")");
                        return;
                    }
                }
                else if (App._g49)
                {
                    if (Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, ".Current.Value", false, true, true))
                    {
                        string key = Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos);

                        int end = parentheticalRightPos + 1 + ".Current.Value".Length;

                        // Example: "m.find(k).Current.Value" becomes "m[k]".
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, name + "[" + key + "]");
                        return;
                    }
                    else if (Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, ".MoveNext()", false, true, true))
                    {
                        string key = Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos);

                        int end = parentheticalRightPos + 1 + ".MoveNext()".Length;

                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, name + ".ContainsKey(" + key + ")");
                        return;
                    }
                }

                if (Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, ".second", false, true, true))
                {
                    string key = Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos);

                    // The replacement starts with the name, so nameStart and nameEnd keep pointing
                    // at it and are not shifted. Example: "m.find(k).second" becomes "m.get(k)" or
                    // "m[k]".
                    int end = parentheticalRightPos + 1 + ".second".Length;

                    if (App._g24)
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, name + ".get(" + key + ")");
                    else if (App._g49 || App.Copyright_LorriVik_g26)
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, name + "[" + key + "]");
                }
                else if (Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, "== " + name + ".end()", true, true, true) || Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, "==" + name + ".end()", true, true, true) || App._g25 && Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, "Is " + name + ".end()", true, true, true))
                {
                    string key = Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos);
                    // The end of the comparison is found by searching for ".end()" from the
                    // closing parenthesis, which also covers the forms with and without a space
                    // after the operator.
                    int end = _g3044._g3053(line, ".end()", parentheticalRightPos) + ".end()".Length;

                    if (App._g24)
                    {
                        // Example: "m.find(k) == m.end()" with nameStart 0 becomes " !
                        // m.containsKey(k)". Both positions move 3 places right, past " ! ".
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, " ! " + name + ".containsKey(" + key + ")");
                        nameStart += " ! ".Length;
                        nameEnd += " ! ".Length;
                    }
                    else if (App._g49)
                    {
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, " ! " + name + ".ContainsKey(" + key + ")");
                        nameStart += " ! ".Length;
                        nameEnd += " ! ".Length;
                    }
                    else if (App.Copyright_LorriVik_g26)
                    {
                        // Example: "m.find(k) == m.end()" becomes "k not in m.keys()". nameStart
                        // becomes 0 + 9 = 9, the "m".
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, key + " not in " + name + ".keys()");
                        nameStart += (key + " not in ").Length;
                        nameEnd = nameStart + name.Length;
                    }
                }
                else if (Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, "!= " + name + ".end()", true, true, true) || Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, "!=" + name + ".end()", true, true, true) || App._g25 && Copyright_LorriVik_g3076._g3100(line, parentheticalRightPos + 1, "IsNot " + name + ".end()", true, true, true))
                {
                    string key = Copyright_LorriVik_g181._g187(line, parentheticalLeftPos, parentheticalRightPos);
                    int end = _g3044._g3053(line, ".end()", parentheticalRightPos) + ".end()".Length;

                    if (App._g24)
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, name + ".containsKey(" + key + ")");
                    else if (App._g49)
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, name + ".ContainsKey(" + key + ")");
                    else if (App.Copyright_LorriVik_g26)
                    {
                        // Example: "m.find(k) != m.end()" becomes "k in m.keys()", with nameStart
                        // moved past "k in ".
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, end - nameStart, key + " in " + name + ".keys()");
                        nameStart += (key + " in ").Length;
                        nameEnd = nameStart + name.Length;
                    }
                }
            }

            // Once ".find(" has matched, the method returns even when no suffix matched and line
            // is unchanged.
            return;
        }

        if (nameEnd < line.Length && Copyright_LorriVik_g3076._g3100(line, nameEnd, ".erase(", false, true, true))
        {
            //c++ map::erase(find(key)) -> java map::remove(key), c# map::Remove(key), python map::pop(key)
            int parens = line.IndexOf('(', nameEnd), rightParens = Copyright_LorriVik_g181._g189(line, parens);

            if (rightParens == -1)
                return;
            else if (_g3044._g3048(Copyright_LorriVik_g181._g187(line, parens, rightParens), name + ".find("))
            {
                // The search starts name.Length places after the erase's "(", which skips the
                // inner name so that the "(" of find is found.
                int leftParens = line.IndexOf('(', parens + name.Length), rightParen = Copyright_LorriVik_g181._g189(line, leftParens);

                // Example: in "m.erase(m.find(k))" the erase's parentheses are at 7 and 17, and
                // the find's are at 14 and 16. The next ")" after 16 is at 17, which proves
                // nothing else is inside erase, so the line becomes "m.remove(k)". If this test
                // fails, no return is reached and the begin checks still run.
                if (rightParen > -1 && line.IndexOf(')', rightParen + 1) == rightParens)
                {
                    string arg = Copyright_LorriVik_g181._g187(line, leftParens, rightParen);

                    if (App._g24)
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, 1 + rightParens - nameStart, name + ".remove(" + arg + ")");
                    else if (App._g49)
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, 1 + rightParens - nameStart, name + ".Remove(" + arg + ")");
                    else if (App.Copyright_LorriVik_g26)
                        line = Copyright_LorriVik_g3076._g3117(line, nameStart, 1 + rightParens - nameStart, name + ".pop(" + arg + ")");

                    return;
                }
            }
            else
            {
                // An erase argument that does not start with the name's own find call is kept, and
                // only the method name is changed.
                if (App._g24)
                    _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "erase", "remove");
                else if (App._g49)
                    _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "erase", "Remove");
                else if (App.Copyright_LorriVik_g26)
                    _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "erase", "pop");

                return;
            }
        }

        if (App._g24)
        {
            // Only the App._g24 and App._g49 targets rename begin; cbegin is tried only if begin
            // did not match.
            if (_g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "begin()", "iterator()"))
                return;

            _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "cbegin()", "iterator()");
        }
        else if (App._g49)
        {
            if (_g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "begin()", "GetEnumerator()"))
                return;

            _g2712.Copyright_LorriVik_g2716(ref line, nameEnd, "cbegin()", "GetEnumerator()");
        }
    }
}
