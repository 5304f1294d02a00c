/*
 * Rewrites single lines of C++ source for conversion to C#. It turns __declspec modifiers into C#
 * attributes or into recorded property accessor pairs, and decides where a line must be split so
 * that braces and trailing fragments land on their own lines. It also finds the line that declares
 * a given name, spaces out '*' and '&', and expands Windows pointer typedef names into "TYPE *"
 * form. The line-editing methods take the line by ref and change it in place, and the split method
 * reports its decision through out parameters. The split method also keeps a caller-owned stack of
 * indentation strings, which must see lines in order so that each '{' push meets its matching '}'
 * pop. Property pairs found while reading __declspec accumulate in a shared list that _g457 later
 * applies to the whole line list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

public static partial class _g398
{
    private static void _g453(ref string line, StringBuilder output)
    {
        // Acts only when "__declspec" is found and a '(' follows it; otherwise the line is
        // returned unchanged. A close index of -1 also leaves the line untouched.
        int declSpecIndex = Copyright_LorriVik_g3076._g3123(line, "__declspec", 0, true);
        if (declSpecIndex > -1 && Copyright_LorriVik_g3076._g3138(line, declSpecIndex + "__declspec".Length) == '(')
        {
            
            int openIndex = line.IndexOf('(', declSpecIndex);
            int closeIndex = Copyright_LorriVik_g181._g189(line, openIndex);
            if (closeIndex > -1)
            {
                // A single space after ')' is dropped first, so removing the group does not leave
                // a leading gap. For "__declspec(dllimport) int f();" this gives
                // "__declspec(dllimport)int f();", and removing the group then leaves "int f();".
                if (closeIndex + 1 < line.Length && line[closeIndex + 1] == ' ')
                {
                    line = line.Remove(closeIndex + 1, 1);
                }
                bool handled = false;
                // The count includes both the keyword and the ')'. With the group at index 0 and
                // ')' at 20, the length is 21, which is the length of "__declspec(dllimport)".
                int declSpecLength = 1 + (closeIndex) - declSpecIndex;

                // The modifier is the first word after the '(', such as dllimport, dllexport,
                // deprecated or property.
                string modifier = Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(line, openIndex + 1);

                // For an explicit template instantiation the line goes through _g138._g147 and a
                // message is reported for the import or export modifier. The early return skips
                // the fallback at the end, so that generic message is not reported here.
                if (line.Substring(0, declSpecIndex).Trim() == "template class")
                {
                    line = _g138._g147(line);
                    if (modifier == "dllimport")
                    {
                        Copyright_LorriVik_g2656._g2679(_g374.NoNeedToImportTemplateClasses);
                    }
                    else if (modifier == "dllexport")
                    {
                        Copyright_LorriVik_g2656._g2679(_g374.NoNeedToExportTemplateClasses);
                    }

                    return;
                }
                
                // The import case is converted only when both App flags are off and the line
                // passes the ';' test. Otherwise handled stays false and the fallback strips the
                // group.
                if (modifier == "dllimport" && !App.Copyright_LorriVik_g26 && !App._g45)
                {
                    if (_g3044._g3047(line, ';') == true)
                    {
                        string declaration = line.Remove(declSpecIndex, declSpecLength);
                        // The declaration without the __declspec group must pass the check with an
                        // empty second argument. If it fails, the fallback branch applies.
                        if (_g620.Copyright_LorriVik_g661(declaration, "", false) == true)
                        {
                            Copyright_LorriVik_g2656._g2679(_g374.EnterDllNameInLoadLibraryCall);
                            // If the line already holds the _g1140 keyword, the attribute goes
                            // straight before the declaration; otherwise the keyword is inserted
                            // after it. In both cases the text from _g3094 is kept in front, and a
                            // message asks the user to enter the DLL name.
                            if (Copyright_LorriVik_g3076._g3123(line, Copyright_LorriVik_g1096._g1140, 0, true) > -1)
                            {
                                line = Copyright_LorriVik_g3076._g3094(line) + "[DllImport(<dll file name>)]" + declaration.TrimStart();
                            }
                            else
                            {
                                line = Copyright_LorriVik_g3076._g3094(line) + "[DllImport(<dll file name>)]" + Copyright_LorriVik_g1096._g1140 + " " + declaration.TrimStart();
                            }
                            handled = true;
                        }
                    }
                }
                else if (modifier == "deprecated" && !App.Copyright_LorriVik_g26 && !App._g45)
                {
                    // The deprecated modifier is always handled, with or without a message.
                    handled = true;
                    string message;
                    // A second '(' inside the group holds the message. For example
                    // __declspec(deprecated("use g")) gives an Obsolete attribute carrying the
                    // text taken from that inner group. With no inner group the result is
                    // "[Obsolete()]".
                    int messageOpenIndex = line.IndexOf('(', openIndex + 1);
                    if (messageOpenIndex > -1 && messageOpenIndex < closeIndex)
                    {
                        message = Copyright_LorriVik_g181._g187(line, messageOpenIndex);
                    }
                    else
                    {
                        message = "";
                    }
                    line = Copyright_LorriVik_g3076._g3094(line) + "[Obsolete(" + message + ")]" + line.Remove(declSpecIndex, declSpecLength);
                }
                else if ((App._g25 && modifier == "@property") || (!App._g25 && modifier == "property"))
                {
                    // The property name is the last word of the line after trailing ';', space and
                    // square brackets are trimmed. An empty name leaves handled false.
                    string propertyName = Copyright_LorriVik_g2356._g2363(line.TrimEnd(';', ' ', ']', '['), -1);
                    if (propertyName.Length > 0)
                    {
                        int argumentsOpenIndex = line.IndexOf('(', openIndex + 1);
                        string arguments = _g3044._g3045(Copyright_LorriVik_g181.Copyright_LorriVik_g186(line, argumentsOpenIndex));
                        // At least one of "get=" or "put=" must appear in the argument text; a
                        // missing side is recorded as an empty name.
                        int getIndex = _g3044._g3053(arguments, "get=");
                        int putIndex = _g3044._g3053(arguments, "put=");
                        if (getIndex > -1 || putIndex > -1)
                        {
                            string getterName;
                            if (getIndex > -1)
                            {
                                getterName = Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(arguments.Substring(getIndex + "get=".Length), 0);
                            }
                            else
                            {
                                getterName = "";
                            }
                            string setterName;
                            if (putIndex > -1)
                            {
                                setterName = Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(arguments.Substring(putIndex + "put=".Length), 0);
                            }
                            else
                            {
                                setterName = "";
                            }
                            // The pair is stored in the shared property list, which _g457 applies
                            // to the full line list later.
                            Copyright_LorriVik_g431.Add(new Copyright_LorriVik_g426(getterName, setterName, propertyName));
                            handled = true;

                            // The declaration line itself is replaced by the text "ignore".
                            line = "ignore";
                        }
                    }
                }

                // Any unconverted modifier is stored in App._g15 before its group is removed, and
                // a generic message is reported. This includes dllimport on a line that fails the
                // ';' or declaration test.
                if (handled == false)
                {
                    App._g15 = line;
                    line = line.Remove(declSpecIndex, declSpecLength);
                    Copyright_LorriVik_g2656._g2679(_g374.MostDeclSpecModifiersCannotBeConverted);
                }
            }
        }
    }

    //If this is the '{' that starts a new scope block or the '}' that ends a scope block then put that character on its own line.
    //Also put any preceding or proceeding code fragments on their own lines.
    private static void _g455(ref string line, string nextLine, List<string> lines, int lineIndex, ref int nextLineIndex, Stack<string> indentStack, bool insideInitializer, out bool keepWhole, out int splitIndex, out int unmatchedBraceIndex)
    {
        // The out values start neutral. A true keepWhole means the line is not split. A splitIndex
        // of 0 or more is the last character index kept in the first fragment: a '{' at index 4
        // gives splitIndex 4, so "    {" is separated from the rest. unmatchedBraceIndex is set
        // only when an opening brace has no match on the line.
        keepWhole = false;
        splitIndex = -1;
        unmatchedBraceIndex = -1;
        string trimmedLine = line.TrimStart();

        //This handles the case of where the "{" character is alone on its own line in the code file, which commonly occurs
        //with if statements and others.
        if (trimmedLine == "{")
        {
            // The indentation of the lone brace is pushed, and the matching lone '}' pops it. This
            // keeps the stack balanced when lines are seen in order.
            indentStack.Push(Copyright_LorriVik_g3076._g3094(line));
            return;
        }
        //This handles the case of where the "}" character is alone on its own line in the code file, which commonly occurs
        //with if statements and others.
        else if (trimmedLine == "}" || trimmedLine == "};")
        {
            // The count check stops an extra '}' from throwing on an empty stack.
            if (indentStack.Count > 0)
            {
                indentStack.Pop();
            }
            return;
        }

        //The first code fragment begins with the character "{" on the current line of code,
        //which commonly occurs with if statements and others.
        if (_g3044.Copyright_LorriVik_g3046(trimmedLine, '{') == true)
        {
            // The brace's indentation is pushed and the line is split right after the '{'.
            indentStack.Push(Copyright_LorriVik_g3076._g3094(line));
            splitIndex = line.IndexOf('{');
            return;
        }

        //The first code fragment begins with the character "}" on the current line of code,
        //which commonly occurs with if statements and others.
        if (_g3044.Copyright_LorriVik_g3046(trimmedLine, '}') == true)
        {
            if (indentStack.Count > 0)
            {
                indentStack.Pop();
            }

            int closingBraceIndex = line.IndexOf('}');
            // A split is needed only when text follows the '}'.
            if (closingBraceIndex < line.Length - 1)
            {
                //If we have '};' then split after the ';'.
                if (Copyright_LorriVik_g3076._g3138(trimmedLine, 1) == ';')
                {
                    splitIndex = closingBraceIndex + 1;
                    return;
                }
                //If there is some other non-white space text after the "}" character then split after the '}'
                else if (Copyright_LorriVik_g3076._g3100(line.Substring(closingBraceIndex + 1).TrimStart(), 0, "while", false, false, true) == false)
                {
                    splitIndex = closingBraceIndex;
                    return;
                }
            }
        }

        if (insideInitializer == true)
        {
            //Find '}'
            int braceIndex = Copyright_LorriVik_g3076._g3122(line, '}', 0);
            if (braceIndex > -1)
            {
                // Inside an initializer, the split falls just before the first '}' found by
                // _g3122.
                splitIndex = braceIndex - 1;
                return;
            }
            else if (_g3044._g3047(trimmedLine, ',') == true)
            {
                if (_g3044.Copyright_LorriVik_g3046(trimmedLine, '[') == false || Copyright_LorriVik_g181._g200(trimmedLine, trimmedLine.Length - 1, _g179.Square) == false)
                {
                    if (_g3044.Copyright_LorriVik_g3046(nextLine, '}') == true)
                    {
                        line = line.TrimEnd(',');
                    }
                    return;
                }
            }
            else if (_g3044.Copyright_LorriVik_g3046(nextLine, '}') == true)
            {
                return;
            }
            else if (_g3044.Copyright_LorriVik_g3046(nextLine, ',') == true)
            {
                line = line + ",";
                lines[nextLineIndex] = Copyright_LorriVik_g3076._g3094(lines[nextLineIndex]) + lines[nextLineIndex].TrimStart().TrimStart(',');
                return;
            }
        }
        // prefixLength counts characters of trimmedLine to split off as a leading keyword or
        // label. isControlStatement instead splits after the condition's ')'.
        int prefixLength = 0;
        bool isControlStatement = false;
        string firstWord = Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(trimmedLine, 0);
        if (firstWord == Copyright_LorriVik_g1096._g1107)
        {
            prefixLength = Copyright_LorriVik_g1096._g1107.Length;
        }
        else if (firstWord == Copyright_LorriVik_g1096._g1148)
        {
            prefixLength = Copyright_LorriVik_g1096._g1148.Length;
        }
        else if (firstWord == Copyright_LorriVik_g1096._g1108)
        {
            // When _g1108 is followed by _g1120, the whole line is handled as a control statement.
            // Otherwise only the _g1108 word is split off.
            if (Copyright_LorriVik_g3076._g3100(trimmedLine, Copyright_LorriVik_g1096._g1108.Length, Copyright_LorriVik_g1096._g1120, true, false, true) == true)
            {
                isControlStatement = true;
            }
            else
            {
                prefixLength = Copyright_LorriVik_g1096._g1108.Length;
            }
        }
        else if (firstWord == Copyright_LorriVik_g1096._g1120)
        {
            // "if consteval" has no parenthesised condition, so the split falls just before its
            // '{'. If there is no '{', the line is left as it is.
            if (_g3044._g3048(trimmedLine, "if consteval") == true)
            {
                int openBraceIndex = line.IndexOf('{');
                if (openBraceIndex > -1)
                {
                    splitIndex = openBraceIndex - 1;
                    return;
                }
                return;
            }
            isControlStatement = true;
        }
        else if (firstWord == Copyright_LorriVik_g1096.Copyright_LorriVik_g1116 || firstWord == Copyright_LorriVik_g1096._g1154 || firstWord == Copyright_LorriVik_g1096._g1143 || firstWord == Copyright_LorriVik_g1096._g1102)
        {
            isControlStatement = true;
        }
        else if (_g620._g638(line) == true)
        {
            int openAngleIndex = line.IndexOf('<');
            int closeAngleIndex = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, openAngleIndex);
            if (closeAngleIndex == -1)
            {
                // A '<' with no closing match on this line keeps the line whole.
                keepWhole = true;
                return;
            }
            //template<int BITS()>
            else if (closeAngleIndex == line.Length - 1)
            {
                // Nothing follows the closing '>', so no split is needed.
                return;
            }
            else if (Copyright_LorriVik_g3076._g3100(line, closeAngleIndex + 1, "requires ", true, true, true) == true || Copyright_LorriVik_g3076._g3100(line, closeAngleIndex + 1, "requires(", true, true, true) == true)
            {
                int afterRequiresIndex = _g3044._g3053(line, "requires", closeAngleIndex + 1) + "requires".Length;
                if (Copyright_LorriVik_g3076._g3138(line, afterRequiresIndex) == '(')
                {
                    int requiresOpenIndex = line.IndexOf('(', afterRequiresIndex);
                    int requiresCloseIndex = Copyright_LorriVik_g181._g189(line, requiresOpenIndex);
                    if (requiresCloseIndex > -1)
                    {
                        splitIndex = requiresCloseIndex;
                        return;
                    }
                }
                else
                {
                    string constraintName = Copyright_LorriVik_g2356.Copyright_LorriVik_g2366(line, afterRequiresIndex);
                    if (constraintName.Length > -1)
                    {
                        int afterConstraintIndex = _g3044._g3053(line, constraintName, afterRequiresIndex) + constraintName.Length;
                        if (Copyright_LorriVik_g3076._g3138(line, afterConstraintIndex) == '<')
                        {
                            int constraintOpenIndex = line.IndexOf('<', afterConstraintIndex);
                            int constraintCloseIndex = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, constraintOpenIndex);
                            if (constraintCloseIndex > -1)
                            {
                                splitIndex = constraintCloseIndex;
                                return;
                            }
                        }
                        else
                        {
                            splitIndex = afterConstraintIndex;
                            return;
                        }
                    }
                }
            }
            else
            {
                // Otherwise the split falls after '>', so "template<class T> class A" becomes
                // "template<class T>" and " class A".
                splitIndex = closeAngleIndex;
                return;
            }
        }
        else if (Copyright_LorriVik_g3076._g3100(trimmedLine, 0, Copyright_LorriVik_g1096.Copyright_LorriVik_g1101, false, false, true) == true)
        {
            // The search starts at colonIndex + 2 and skips past "::" pairs until it reaches a
            // single ':'. A ':' at the very end returns with no split.
            int colonIndex = -1;
            while ((colonIndex = Copyright_LorriVik_g3076._g3122(line, ':', colonIndex + 2)) > -1)
            {
                if (colonIndex == line.Length - 1)
                {
                    return;
                }
                if (line[colonIndex + 1] != ':')
                {
                    break;
                }
            }
            if (colonIndex > -1)
            {
                // The prefix is the trimmed text up to and including that single ':'.
                prefixLength = line.Substring(0, colonIndex + 1).Trim().Length;
            }
        }
        else
        {
            if (line.IndexOf(':') > -1)
            {
                int colonIndex = Copyright_LorriVik_g3076._g3122(trimmedLine, ':', 0);
                if (colonIndex > -1)
                {
                    // A '?' before the colon marks a conditional expression, so such lines are not
                    // treated as labels.
                    int questionIndex = trimmedLine.IndexOf('?');
                    if (questionIndex == -1 || questionIndex > colonIndex)
                    {
                        if (colonIndex == trimmedLine.Length - 1 || trimmedLine[colonIndex + 1] != ':')
                        {
                            string label = trimmedLine.Substring(0, colonIndex).TrimEnd();
                            if (label != "import")
                            {
                                // The label is split off when _g2361 accepts it, or when it both
                                // starts with one of the _g1134, _g1132 or _g1133 keywords
                                // followed by a space and ends with one of them preceded by a
                                // space. "import" is never taken as a label.
                                if (Copyright_LorriVik_g2356.Copyright_LorriVik_g2361(label))
                                {
                                    prefixLength = colonIndex + 1;
                                }
                                else
                                {
                                    if (_g3044._g3048(label, Copyright_LorriVik_g1096._g1134 + " ") || _g3044._g3048(label, Copyright_LorriVik_g1096._g1132 + " ") || _g3044._g3048(label, Copyright_LorriVik_g1096._g1133 + " "))
                                    {
                                        if (_g3044._g3050(label, " " + Copyright_LorriVik_g1096._g1134) || _g3044._g3050(label, " " + Copyright_LorriVik_g1096._g1132) || _g3044._g3050(label, " " + Copyright_LorriVik_g1096._g1133))
                                        {
                                            prefixLength = colonIndex + 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        if (isControlStatement == false)
        {
            if (prefixLength > 0)
            {
                if (trimmedLine.Length > prefixLength)
                {
                    // The split index adds the indentation length, because prefixLength is
                    // measured on the trimmed line. With 4 spaces of indentation and "done:"
                    // (prefixLength 5), splitIndex is 4 + 5 - 1 = 8, the ':'. A prefix with
                    // nothing after it returns with no split.
                    splitIndex = Copyright_LorriVik_g3076._g3094(line).Length + prefixLength - 1;
                }
                return;
            }
        }
        else
        {
            // A control statement splits after its condition, so "if (a) b();" becomes "if (a)"
            // and " b();". An unmatched '(' keeps the line whole.
            int conditionOpenIndex = line.IndexOf('(');
            if (conditionOpenIndex > -1)
            {
                int conditionCloseIndex = Copyright_LorriVik_g181._g189(line, conditionOpenIndex);
                if (conditionCloseIndex > -1 && conditionCloseIndex < line.Length)
                {
                    splitIndex = conditionCloseIndex;
                    return;
                }
                keepWhole = true;
                return;
            }
            else if (_g3044._g3047(line, ';') == false)
            {
                keepWhole = true;
                return;
            }
        }

        // The loop walks the characters in _g454 in order, jumping over whole groups and literals
        // so that their contents cannot cause a split. App._g83 ends the scan with no decision.
        int charIndex = -1;
        while (charIndex < line.Length - 1 && (charIndex = line.IndexOfAny(_g454, charIndex + 1)) > -1)
        {
            if (App._g83)
            {
                return;
            }
            if (line[charIndex] == '"')
            {
                // The index jumps to the string's end. An unterminated string keeps the line
                // whole.
                charIndex = Copyright_LorriVik_g3076._g3134(line, charIndex);
                if (charIndex == -1)
                {
                    keepWhole = true;
                    return;
                }
            }
            else if (line[charIndex] == '\'')
            {
                // A character literal is skipped only when a closing quote is found; otherwise the
                // scan goes on from the quote.
                int closingQuoteIndex = Copyright_LorriVik_g3076._g3133(line, charIndex);
                if (closingQuoteIndex > -1)
                {
                    charIndex = closingQuoteIndex;
                }
            }
            //Exit the loop if the ';' is found.
            else if (line[charIndex] == ';')
            {
                // The first ';' found outside groups ends the scan. The line is split after it
                // only when more text follows.
                if (charIndex < line.Length - 1)
                {
                    splitIndex = charIndex;
                }
                return;
            }
            else if (line[charIndex] == '}')
            {
                // A mid-line '}' not followed by the _g1154 keyword is split off, with the split
                // placed before it.
                if (charIndex < line.Length - 1 && Copyright_LorriVik_g3076._g3100(line, charIndex + 1, Copyright_LorriVik_g1096._g1154, true, false, true) == false)
                {
                    splitIndex = charIndex - 1;
                    return;
                }
            }
            else if (line[charIndex] == '{')
            {
                bool writeClosingBraceLine;

                // When the brace check below returns true, the split falls just before the '{'.
                // When it returns false but asks for a closing brace line, _g404 is inserted
                // before the '{' (unless already there). The index is moved past the insert, so it
                // still points at the '{'.
                if (Copyright_LorriVik_g456(line, line.Substring(0, charIndex).TrimEnd(), lines, lineIndex, out writeClosingBraceLine) == true)
                {
                    splitIndex = charIndex - 1;
                    return;
                }
                else if (writeClosingBraceLine == true && Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(line, charIndex - 1, _g404, true, true, true) == false)
                {
                    line = line.Insert(charIndex, _g404);
                    charIndex += _g404.Length;
                }

                int openBraceIndex = charIndex;
                // The scan then jumps to the brace's match. With no match, its index is reported
                // and the line is kept whole.
                charIndex = Copyright_LorriVik_g181._g189(line, charIndex);
                if (charIndex == -1)
                {
                    unmatchedBraceIndex = openBraceIndex;
                    keepWhole = true;
                    return;
                }
            }
            else if (line[charIndex] == '[')
            {
                // "[[" marks an attribute. When its group closes at the very end of the line, the
                // line is left unsplit.
                bool isAttribute = charIndex + 1 < line.Length && line[charIndex + 1] == '[';
                charIndex = Copyright_LorriVik_g181._g209(line, charIndex);
                if (charIndex == -1)
                {
                    keepWhole = true;
                    return;
                }
                else if (isAttribute == true && charIndex == line.Length - 1)
                {
                    return;
                }

            }
            else if (line[charIndex] == '(')
            {
                // The '(' group is searched for positions reported by _g722._g723 before its ')'.
                // The first one whose group is followed by '{' or "->" (allowing one extra
                // back-to-back group) splits just before the next '{'.
                int openParenIndex = charIndex;
                int closeParenIndex = Copyright_LorriVik_g181._g189(line, charIndex);
                charIndex = closeParenIndex;
                if (charIndex == -1)
                {
                    keepWhole = true;
                    return;
                }
                int innerIndex = openParenIndex;
                //Iterate through '(' ... ')' search for nested '->{'
                do
                {
                    bool ignored;
                    int nextIndex = _g722._g723(line, innerIndex + 1, lines, lineIndex, out ignored);
                    innerIndex = nextIndex;
                    if (nextIndex <= -1 || innerIndex >= closeParenIndex)
                    {
                        break;
                    }
                    if (App._g83)
                    {
                        return;
                    }
                    int innerCloseIndex;
                    //Might contain two parenthesis back to back. In which case just get the last.
                    //(*valueToAssign)()->{
                    innerCloseIndex = Copyright_LorriVik_g181._g189(line, innerIndex);
                    int afterIndex;
                    char nextChar;
                    if (Copyright_LorriVik_g3076._g3100(line, innerCloseIndex + 1, '(', true))
                    {
                        int secondOpenIndex = line.IndexOf('(', innerCloseIndex + 1);
                        int secondCloseIndex = Copyright_LorriVik_g181._g189(line, secondOpenIndex);
                        if (secondCloseIndex <= -1)
                        {
                            break;
                        }
                        afterIndex = secondCloseIndex + 1;
                    }
                    else
                    {
                        afterIndex = innerCloseIndex + 1;
                    }
                    nextChar = Copyright_LorriVik_g3076._g3138(line, afterIndex);
                    if (nextChar == '{')
                    {
                        int braceIndex = line.IndexOf('{', afterIndex);
                        splitIndex = braceIndex - 1;
                        return;
                    }
                    else if (nextChar == '-' && Copyright_LorriVik_g3076._g3100(line, afterIndex, "->", true, false, true) == true)
                    {
                        int braceIndex = line.IndexOf('{', afterIndex);
                        splitIndex = braceIndex - 1;
                        return;
                    }
                }
                while (true);

            }
        }

        // When the scan reaches the end with no decision, the next line decides. If the next line
        // starts with '{' and the brace check returns false, _g404 may be appended and the line
        // kept whole. If the check returns true, the line falls through and returns with no split.
        if (_g3044.Copyright_LorriVik_g3046(nextLine, '{') == true)
        {
            bool writeClosingBraceLine;

            if (Copyright_LorriVik_g456(line, trimmedLine, lines, lineIndex, out writeClosingBraceLine) == false)
            {
                if (writeClosingBraceLine == true && _g3044._g3050(line, _g404) == false)
                {
                    line = line + _g404;
                }
                keepWhole = true;
                return;
            }
        }
        else if (_g3044.Copyright_LorriVik_g3046(nextLine, '}') == true)
        {
            //Find '{'
            if (line.IndexOf('{') > -1)
            {
                keepWhole = true;
                return;
            }
        }
        else
        {
            keepWhole = true;
            return;
        }
    }

    //Determines whether the '{' that follows the given code stays on the same line.
    private static bool Copyright_LorriVik_g456(string line, string codeBeforeBrace, List<string> lines, int lineIndex, out bool writeClosingBraceLine)
    {
        // The caller treats true as "split before this brace" and false as "keep the brace group
        // on the line". writeClosingBraceLine tells the caller to insert _g404 before the brace.
        // codeBeforeBrace must be non-empty, because its last character is read at once.
        writeClosingBraceLine = false;
        char lastChar = codeBeforeBrace[codeBeforeBrace.Length - 1];
        // After '=', the brace opens an initializer, such as "x = {", so false is returned.
        if (lastChar == '=')
        {
            return false;
        }
        //Handle C++ new [] syntax. For example "int* p = new int[2] {1, 2};"
        if (Copyright_LorriVik_g3076._g3100(codeBeforeBrace, 0, Copyright_LorriVik_g1096._g1137, true, true, true) == true)
        {
            int newIndex = _g3044._g3053(codeBeforeBrace, Copyright_LorriVik_g1096._g1137);
            if (Copyright_LorriVik_g3076._g3138(codeBeforeBrace, newIndex + Copyright_LorriVik_g1096._g1137.Length) != '[')
            {
                return false;
            }
        }

        // Code ending in '>' that contains '=' anywhere is treated as an initializer.
        if (lastChar == '>' && codeBeforeBrace.IndexOf('=') > -1)
        {
            return false;
        }
        //p[i] = {1, 2}, int a[][3] = {{1, 2, 3}, {4, 5, 6}}; (index)
        if (lastChar == ']')
        {
            // For a trailing ']', true is returned when the square group is directly preceded by
            // ')', or when _g722._g723 reports the group start itself. Otherwise false is
            // returned. A group starting at index 0 falls through to the final true.
            int squareGroupStart = Copyright_LorriVik_g181._g199(codeBeforeBrace, codeBeforeBrace.Length - 1);
            if (squareGroupStart > 0)
            {
                if (Copyright_LorriVik_g3076._g3140(codeBeforeBrace, squareGroupStart - 1) == ')')
                {
                    return true;
                }
                else
                {
                    bool ignored;
                    int foundIndex = _g722._g723(line, squareGroupStart, lines, lineIndex, out ignored);
                    if (foundIndex == squareGroupStart)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        else if (Copyright_LorriVik_g2356._g2359(lastChar) || char.IsDigit(lastChar) == true || lastChar == '_') //If we have "void func() {" or "{int i = 5; if (i > 0) {". We ignore "=[](){"
        {
            // The first '(' is used. If its ')' is directly followed by ':', a closing brace line
            // is requested and false is returned; any other matched pair gives true.
            int openParenIndex = codeBeforeBrace.IndexOf('(', 0);
            if (openParenIndex > -1)
            {
                int closeParenIndex = Copyright_LorriVik_g181._g189(codeBeforeBrace, openParenIndex);
                if (closeParenIndex > -1)
                {
                    if (Copyright_LorriVik_g3076._g3138(codeBeforeBrace, closeParenIndex + 1) == ':')
                    {
                        writeClosingBraceLine = true; //Convert, "{" and "}" go on their own lines.
                        return false;
                    }
                    return true; //"(" and ")" stay on the same line.
                }
            }
            if (openParenIndex == -1)
            {
                // Without a '(', true is returned in these cases: the code is one word, the last
                // word is a listed qualifier or _g2586, or class, struct, enum, union or namespace
                // appears. Anything else, such as "int x", returns false and asks for a closing
                // brace line.
                string lastWord = Copyright_LorriVik_g2356._g2363(codeBeforeBrace, -1);
                if (lastWord.Length > 0)
                {
                    if (lastWord.Length == codeBeforeBrace.Trim().Length)
                    {
                        return true;
                    }
                    else if (lastWord == "asm" || lastWord == "const" || lastWord == "volatile" || lastWord == "override" || lastWord == "final" || lastWord == "sealed")
                    {
                        return true;
                    }
                    else if (lastWord == _g2549.Copyright_LorriVik_g2586)
                    {
                        return true;
                    }
                    else if (Copyright_LorriVik_g3076._g3123(codeBeforeBrace, "class", 0, true) > -1 || Copyright_LorriVik_g3076._g3123(codeBeforeBrace, "struct", 0, true) > -1 || Copyright_LorriVik_g3076._g3123(codeBeforeBrace, "enum", 0, true) > -1 || Copyright_LorriVik_g3076._g3123(codeBeforeBrace, "union", 0, true) > -1 || Copyright_LorriVik_g3076._g3123(codeBeforeBrace, "namespace", 0, true) > -1)
                    {
                        return true;
                    }
                    writeClosingBraceLine = true; //Convert, "{" and "}" go on their own lines.
                    return false;
                }
            }
        }
        // Any other last character, such as ')' or ';', returns true.
        return true;
    }

    internal static void _g457(List<string> lines)
    {
        // Each property pair recorded by _g453 rewrites the line list through _g430. In the shown
        // code the list is filled only by _g453, so this has effect only after those lines are
        // processed.
        foreach (Copyright_LorriVik_g426 property in Copyright_LorriVik_g431)
        {
            property._g430(lines);
        }
    }

    //Finds the line, starting at the given index, that declares the given name.
    private static bool _g458(List<string> lines, string name, int startIndex, out int foundIndex, out bool isPlainDeclaration)
    {
        // Lines are scanned from startIndex. Lines shorter than 2 characters and lines starting
        // with _g138._g139 are skipped, and only lines where _g3123 finds the name are tested. The
        // first match wins; if none is found, or startIndex is at or past the end, the result is
        // -1 and false.
        isPlainDeclaration = false;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmedLine = lines[index].Trim();
            if (trimmedLine.Length >= 2 && _g3044._g3048(trimmedLine, _g138._g139) == false)
            {
                if (Copyright_LorriVik_g3076._g3123(trimmedLine, name, 0, true) > -1)
                {
                    // If _g1050 accepts the line, it must pass the declaration check with true.
                    // Otherwise the text removed by _g138._g145 is taken out, and the line must
                    // pass the ';' check and the check with false; that case sets
                    // isPlainDeclaration.
                    if (_g1045._g1050(trimmedLine, lines, index) == true)
                    {
                        if (_g620.Copyright_LorriVik_g661(trimmedLine, "", true) == true)
                        {
                            foundIndex = index;
                            return true;
                        }
                    }
                    else
                    {
                        string removedText;
                        _g138._g145(ref trimmedLine, out removedText);
                        if (_g3044._g3047(trimmedLine, ';') == true && _g620.Copyright_LorriVik_g661(trimmedLine, "", false) == true)
                        {
                            foundIndex = index;
                            isPlainDeclaration = true;
                            return true;
                        }
                    }
                }
            }
        }
        foundIndex = -1;
        return false;
    }

    private static bool _g459(List<string> lines, string name, int startIndex, out int foundIndex)
    {
        // This works like the search above but finds the name with _g3122 and requires _g2364 to
        // accept its position. It matches only lines that _g1050 accepts and that pass the check
        // with true; there is no plain-declaration branch.
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmedLine = lines[index].Trim();
            if (trimmedLine.Length >= 2 && _g3044._g3048(trimmedLine, _g138._g139) == false)
            {
                int nameIndex = Copyright_LorriVik_g3076._g3122(trimmedLine, name, 0, false, true);
                if (nameIndex > -1 && Copyright_LorriVik_g2356._g2364(trimmedLine, nameIndex) == true)
                {
                    if (_g1045._g1050(trimmedLine, lines, index) == true)
                    {
                        if (_g620.Copyright_LorriVik_g661(trimmedLine, "", true) == true)
                        {
                            foundIndex = index;
                            return true;
                        }
                    }
                }
            }
        }
        foundIndex = -1;
        return false;
    }

    //Put a space before the '*' or the '&' when it sits between two identifiers.
    private static void _g460(ref string line, char symbol)
    {
        int symbolIndex = -1;
        // The search resumes at symbolIndex + 1, which is the same symbol after an insert; its new
        // left neighbour is a space, so it is not spaced twice. The symbol must sit at index 2 or
        // later and not be the last character.
        while ((symbolIndex = (Copyright_LorriVik_g3076._g3122(line, symbol, symbolIndex + 1))) > -1)
        {
            if (App._g83)
            {
                return;
            }
            if (symbolIndex - 1 > 0 && symbolIndex + 1 < line.Length)
            {
                // A space is inserted only when the previous character is a letter (per _g2359), a
                // digit or '_' and the next passes _g2357 or is a digit. For example "int*p"
                // becomes "int *p".
                if (Copyright_LorriVik_g2356._g2359(line[symbolIndex - 1]) || char.IsDigit(line[symbolIndex - 1]) || line[symbolIndex - 1] == '_')
                {
                    if (Copyright_LorriVik_g2356._g2357(line[symbolIndex + 1]) || char.IsDigit(line[symbolIndex + 1]))
                    {
                        line = line.Insert(symbolIndex, " ");
                    }
                }
            }
        }
    }

    private static void Copyright_LorriVik_g461(ref string line)
    {
        // Each call receives the previous result, so the replacements run in the listed order. For
        // example "LPDWORD x" becomes "DWORD * x".
        line = Copyright_LorriVik_g3076._g3119(line, "LPBOOL", "BOOL *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "LPBYTE", "BYTE *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "LPCOLORREF", "DWORD *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "LPDWORD", "DWORD *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "LPINT", "int *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "LPLONG", "long *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "LPVOID", "void *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "LPWORD", "WORD *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PBOOL", "BOOL *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PBOOLEAN", "BOOLEAN *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PBYTE", "BYTE *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PCHAR", "CHAR *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PDWORD", "DWORD *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PDWORDLONG", "DWORDLONG *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PDWORD_PTR", "DWORD_PTR *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PDWORD32", "DWORD32 *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PDWORD64", "DWORD64 *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PFLOAT", "FLOAT *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PHANDLE", "HANDLE *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PHKEY", "HKEY *", true, true);
        // PINT and LPINT map to lowercase int, as PVOID and LPVOID map to void, while the other
        // names keep their uppercase base type.
        line = Copyright_LorriVik_g3076._g3119(line, "PINT", "int *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PINT_PTR", "INT_PTR *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PINT32", "INT32 *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PINT64", "INT64 *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PLONG", "LONG *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PLONGLONG", "LONGLONG *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PLONG_PTR", "LONG_PTR *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PLONG32", "LONG32 *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PLONG64", "LONG64 *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PSHORT", "SHORT *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PSIZE_T", "SIZE_T *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PSSIZE_T", "SSIZE_T *", true, true);
        // PSTR maps to the same "CHAR *" as PCHAR.
        line = Copyright_LorriVik_g3076._g3119(line, "PSTR", "CHAR *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PTBYTE", "TBYTE *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PTCHAR", "TCHAR *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PUCHAR", "UCHAR *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PUINT", "UINT *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PUINT_PTR", "UINT_PTR *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PUINT32", "UINT32 *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PUINT64", "UINT64 *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PULONG", "ULONG *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PULONGLONG", "ULONGLONG *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PULONG_PTR", "ULONG_PTR *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PULONG32", "ULONG32 *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PULONG64", "ULONG64 *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PUSHORT", "USHORT *", true, true);
        // PVOID gives "void *", the same result as LPVOID above.
        line = Copyright_LorriVik_g3076._g3119(line, "PVOID", "void *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PWCHAR", "WCHAR *", true, true);
        line = Copyright_LorriVik_g3076._g3119(line, "PWORD", "WORD *", true, true);
    }
}
