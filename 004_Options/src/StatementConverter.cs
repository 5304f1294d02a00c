/*
 * Rewrites single lines of C# source text into Python text, with one public method per construct:
 * member and type declarations, using directives and statements, foreach and catch headers, and
 * expressions such as as, is, ??, casts, object creation, initializers and ref or out arguments.
 * Most methods take the current line by ref and rebuild it in place. Many also take the shared
 * list of lines and the current index, so they can insert lines around the statement or mark lines
 * with the "ignore" text that ConvertBlockLambdas skips. Declarations register names and types
 * through _g3777._g3499, and the ref/out, foreach, initializer and is conversions query that same
 * object, so the order in which lines are converted affects later lookups. Constructs without a
 * direct equivalent are reported through _g2454._g2477 and are either left in place or replaced,
 * and many scanning loops return early once App._g62 is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// This class converts C# code to Python code.
/// </summary>
internal static class StatementConverter
{
    #region Vars

    /// <summary>
    /// Prefix for temporary wrapper names built by GetTempRefName. With the counter, the first
    /// wrapper for a variable x is "temp_ref_x" and the second is "temp_ref_x2".
    /// </summary>
    public const string TempRefPrefix = "temp_ref_";
    /// <summary>
    /// Same naming scheme for out arguments in GetTempOutName, e.g. "temp_out_result" and then
    /// "temp_out_result2".
    /// </summary>
    public const string TempOutPrefix = "temp_out_";

    #endregion

    #region Conversion Methods

    /// <summary>
    /// Rewrites every call argument on the line that is written with out or ref. For each keyword
    /// hit that follows '(' or ',', it takes the enclosing parenthesised list and rebuilds it
    /// argument by argument. Each ref/out argument whose variable type is known goes to
    /// ConvertRefOutArgument, and the rebuilt list is spliced back between the parentheses. That
    /// call can insert lines and change line, so lineIndex is passed by ref and the parentheses are
    /// found again. The two count dictionaries are shared with the callee so that temporary names
    /// keep counting up.
    /// </summary>
    public static void ConvertRefOutArguments(ref string line, StringBuilder output, List<string> lines, ref int lineIndex, Dictionary<string, int> refNameCounts, Dictionary<string, int> outNameCounts)
    {
        // Out arguments are handled in a first full pass over the line and ref arguments in a
        // second.
        string[] keywords = new string[] { "out", "ref" };

        for (int keywordIndex = 0; keywordIndex < keywords.Length; keywordIndex++)
        {
            // Reset for each keyword, so the report after the scan only names the keyword being
            // processed.
            bool hasUnresolved = false;

            int position = -1;
            // Each search resumes one character after the previous hit, even though the line may
            // have been rewritten in between. The loop ends when the search returns -1.
            while ((position = _g3033._g3087(line, keywords[keywordIndex], position + 1, true)) > -1)
            {
                if (App._g62)
                    return;

                // A hit counts as the start of an argument only if this check with _g470.Round
                // passes and the hit is directly preceded by '(' or ','. Other occurrences are
                // passed over.
                if (_g472.ElvaLin_g491(line, position, _g470.Round))
                {
                    char previousChar = _g3033._g3104(line, position - 1);
                    if (previousChar == '(' || previousChar == ',')
                    {
                        int openParen = _g472._g479(line, position, _g470.Round);
                        if (openParen > -1)
                        {
                            int closeParen = _g472._g480(line, openParen);
                            if (closeParen > -1)
                            {
                                // A list followed by "=>" is a lambda parameter list, not a call.
                                // It is reported and left unchanged, and the search goes on after
                                // the keyword.
                                if (closeParen + 1 < line.Length && _g3033._g3063(line, closeParen + 1, "=>", true, true, true))
                                {
                                    _g2454._g2477(_g2453.Task, "The following lambda contained an unresolved '" + keywords[keywordIndex] + "' keyword - these are not converted by " + App.ProductName + ":");
                                    continue;
                                }

                                // An empty list such as "()" has nothing to convert.
                                string argumentText = _g472._g478(line, openParen, closeParen);
                                if (argumentText.Length == 0)
                                    continue;

                                string[] arguments = _g3033._g3083(argumentText, ',', false);
                                string newArguments = "";
                                for (int argumentIndex = 0; argumentIndex < arguments.Length; argumentIndex++)
                                {
                                    if (argumentIndex > 0)
                                        newArguments += ", ";

                                    string argument = arguments[argumentIndex].Trim();
                                    bool isRef = _g1128._g1134(argument, _g610._g650 + " ");
                                    bool isOut = _g1128._g1134(argument, _g610._g643 + " ");
                                    if (isRef || isOut)
                                    {
                                        // Drops the first four characters, which is the length of
                                        // either "ref " or "out " including the space.
                                        string argumentWithoutKeyword = argument.Substring(4);
                                        string variableName = _g2298._g2308(argumentWithoutKeyword, 0);

                                        // An argument that already ends with "." plus the wrapper
                                        // value field name is a wrapped parameter. The suffix is
                                        // cut so that the type lookup sees the bare name, e.g.
                                        // "total.<field>" becomes "total".
                                        if (isRef && _g1128.ElvaLin_g1136(variableName, "." + HelperClasses.RefArgValueFieldName))
                                            variableName = variableName.Substring(0, variableName.Length - (".".Length + HelperClasses.RefArgValueFieldName.Length));
                                        else if (isOut && _g1128.ElvaLin_g1136(variableName, "." + HelperClasses.OutArgValueFieldName))
                                            variableName = variableName.Substring(0, variableName.Length - (".".Length + HelperClasses.OutArgValueFieldName.Length));

                                        string variableType, variableTypeArguments, variableArrayRank;
                                        _g3777._g3499._g2732(variableName, out variableType, out variableTypeArguments, out variableArrayRank);

                                        // An empty type means the variable is not known here. The
                                        // argument is then kept with its keyword and counted as
                                        // unresolved.
                                        if (variableType.Length > 0)
                                        {
                                            string convertedArgument = argumentWithoutKeyword;
                                            bool linesInserted = false;
                                            bool linesAppended = false;
                                            List<string> deferredLines = null;
                                            ConvertRefOutArgument(ref convertedArgument, argument, ref line, output,
                                                lines, ref lineIndex, isRef, isOut, refNameCounts, outNameCounts, ref linesInserted, ref linesAppended, ref deferredLines);
                                            // If lines were inserted or appended, the line may
                                            // have changed, so the parentheses are located again
                                            // from the keyword position. If no opening parenthesis
                                            // is found, the method gives up on the rest of the
                                            // line.
                                            if (linesInserted || linesAppended)
                                            {
                                                openParen = _g472._g479(line, position, _g470.Round);
                                                if (openParen == -1)
                                                    return;

                                                closeParen = _g472._g480(line, openParen);
                                            }

                                            newArguments += convertedArgument;
                                        }
                                        else
                                        {
                                            newArguments += argument;
                                            hasUnresolved = true;
                                        }
                                    }
                                    else
                                        newArguments += argument;
                                }

                                // Replaces only the text between the parentheses. For example,
                                // "Foo(ref a, b);" with a known a becomes "Foo(temp_ref_a, b);"
                                // when ConvertRefOutArgument wraps a, and that method also
                                // supplies the wrapper and copy-back lines.
                                line = _g1128._g1130(line, openParen + 1, closeParen - openParen - 1, newArguments);
                            }
                        }
                    }
                }

            }

            // Reported once per keyword, however many unresolved arguments were found.
            if (hasUnresolved)
            {
                if (keywords[keywordIndex] == "ref")
                    _g2454._g2477(_g2453.Task, "The following method call contained an unresolved 'ref' keyword - these cannot be converted using the 'RefObject' helper class unless the method is within the code being modified:");
                else if (keywords[keywordIndex] == "out")
                    _g2454._g2477(_g2453.Task, "The following method call contained an unresolved 'out' keyword - these cannot be converted using the 'OutObject' helper class unless the method is within the code being modified:");
            }
        }
    }

    public static void ApplyCommonConversions(ref string line)
    {
        line = _g2753._g2814(line);
    }

    /// <summary>
    /// Adds an access modifier only when ElvaLin_g1386._g1418 finds none. The indentation is kept
    /// and the rest of the line is trimmed. useInternal selects _g610._g637; otherwise
    /// _g610.ElvaLin_g646 is used. A line that already has a modifier is left unchanged.
    /// </summary>
    public static void EnsureAccessModifier(ref string line, bool useInternal)
    {
        if (ElvaLin_g1386._g1418(line).Length == 0)
        {
            if (useInternal)
                line = _g3033._g3055(line) + _g610._g637 + " " + line.TrimStart();
            else
                line = _g3033._g3055(line) + _g610.ElvaLin_g646 + " " + line.TrimStart();
        }
    }

    /// <summary>
    /// Turns a catch header into an except clause. The text inside the first parentheses is the
    /// declaration. If it contains a space, it is split into type and variable, the variable is
    /// registered at the given depth, and "catch (IOException ex)" becomes "except IOException as
    /// ex:". Without a space, "catch (Exception)" becomes "except Exception:". A header with no
    /// parenthesis is left as it is.
    /// </summary>
    public static void ConvertCatchClause(ref string line, int depth, List<string> lines, int lineIndex)
    {
        int openParen = line.IndexOf('(');
        if (openParen > -1)
        {
            string exceptionDeclaration = _g472._g478(line, openParen);
            if (exceptionDeclaration.Contains(" "))
            {
                string variableName = _g2298._g2304(exceptionDeclaration, -1);
                int spaceIndex = exceptionDeclaration.LastIndexOf(' ');
                string exceptionType, typeArguments, arrayRank;
                _g2753._g2792(exceptionDeclaration.Substring(0, spaceIndex).TrimEnd(), out exceptionType, out typeArguments, out arrayRank);
                _g3777._g3499._g3789(variableName, typeArguments, arrayRank, false, exceptionType, false, depth, false);

                // _g2753.ElvaLin_g2806 returns the index of the following line, or -1 when there
                // is none. A following line that starts a when filter keeps the whole clause in
                // its C# form.
                int nextLineIndex = _g2753.ElvaLin_g2806(lines, lineIndex + 1, true);
                if (nextLineIndex > -1)
                {
                    string nextLine = lines[nextLineIndex].Trim();
                    // A filter is recognised by "when (" or "when(" at the start of the line, or
                    // by _g1463.ElvaLin_g1481. It is then joined onto the header and reported.
                    if (_g3033._g3063(nextLine, 0, "when (", true, true, true) || _g3033._g3063(nextLine, 0, "when(", true, true, true) || _g1463.ElvaLin_g1481(nextLine))
                    {
                        line = line + " " + nextLine;
                        _g2454._g2477(_g543.CatchFilter);
                        // The joined filter line is marked "ignore" so it is not converted again,
                        // and the method returns before the except rewrite.
                        lines[nextLineIndex] = "ignore";
                        return;
                    }
                }

                line = _g3033._g3055(line) + "except " + exceptionType + " as " + variableName + ":";
            }
            else
                line = _g3033._g3055(line) + "except " + exceptionDeclaration + ":";
        }
    }

    /// <summary>
    /// Converts the header of a method, constructor, operator or property into Python form and
    /// reports its kind through blockType. Static constructors return at once with MethodBlock.
    /// Properties and indexers are split into getter and setter lines inserted after lineIndex and
    /// then return, except an unrecognised inline indexer, which continues as a method. Methods
    /// lose generic parameters and where clauses, have their parameters converted by
    /// ConvertParameterList, and end as "def name(parameters):" with an optional return annotation.
    /// Bodiless members get a "{", "pass", "}" body inserted.
    /// </summary>
    public static void ConvertMethodOrPropertyDeclaration(ref string line, string methodName, string typeName, bool isInterfaceMember, bool isAbstractMember, bool isAutoProperty
        , bool isExternMember, out ElvaLin_g3516 blockType, StringBuilder output, List<string> lines
        , int lineIndex, bool registerParameters, out bool isStaticConstructor, out bool isConstructor, out _g534 returnTypeInfo, bool forcePublic, _g3640._g3642 context)
    {
        // The lists _g3648 and _g3647 are passed below as the ref and out parameter lists. They
        // are cleared first so they hold only this member's parameters.
        if (context != null)
        {
            context._g3648.Clear();
            context._g3647.Clear();
        }

        isStaticConstructor = false;
        isConstructor = false;
        returnTypeInfo = null;

        // When _g1347._g1377 reports a change to the line, the missing equivalent for read-only
        // struct members is reported, and conversion then continues.
        if (_g1347._g1377(ref line))
        {
            _g2454._g2477(_g543.NoEquivalentToReadOnlyStructMembers);
            _g2454._g2470(output);
            _g2454._g2469();
        }

        bool isStatic = ElvaLin_g1386.ElvaLin_g1436(line);

        // A hit of _g610._g642 marks an operator, and operators are never treated as constructors.
        bool isOperator = _g3033._g3087(line, _g610._g642, 0, true) > -1;

        // A constructor needs a non-empty type name that appears on the line and equals
        // methodName. If it is also static, it is a static constructor.
        if (typeName.Length > 0 && _g3033._g3087(line, typeName, 0, true) > -1 && !isOperator && typeName == methodName)
        {
            isConstructor = true;
            isStaticConstructor = isStatic;
        }
        else if (isStatic && typeName.Length == 0)
        {
            // With no enclosing type, a static header with exactly two words before '(', as in
            // "static Foo()", is taken as a static constructor declared outside a type, and this
            // is reported.
            int openParen = line.IndexOf('(');
            if (openParen > -1 && _g3033._g3083(line.Substring(0, openParen).Trim(), ' ', false).Length == 2)
            {
                isConstructor = true;
                isStaticConstructor = true;
                _g2454._g2477(_g543.ConstructorDeclaredOutsideOfType);
            }
        }

        if (isStaticConstructor)
        {
            blockType = ElvaLin_g3516.MethodBlock;
            return;
        }

        // Interface, abstract, auto-property and extern members have no body in C#, so a "pass"
        // body is added at the end.
        bool needsPassBody = isInterfaceMember || isAbstractMember || isAutoProperty || isExternMember;

        // The declared type is stored in context._g3653 before the line is rewritten.
        string declaredType = ElvaLin_g1386._g1437(line);
        if (context != null)
            context._g3653 = declaredType;

        bool hasAbstractModifier = _g3033._g3087(line, _g610._g652, 0, true) > -1;
        bool hasOverrideModifier = _g3033._g3087(line, _g610._g644, 0, true) > -1;

        string accessModifier = ElvaLin_g1386._g1418(line);

        // A static Main returning void or int skips the access-modifier step below. The assignment
        // itself leaves methodName unchanged.
        if (isStatic && !isInterfaceMember && methodName == "Main" && (_g3033._g3087(line, "void Main", 0, true) > -1 || _g3033._g3087(line, "int Main", 0, true) > -1))
            methodName = "Main";
        else if (!isInterfaceMember)
        {
            // A non-interface member without an access modifier is treated as _g610.ElvaLin_g646,
            // and the line gets that modifier too.
            if (accessModifier.Length == 0)
                accessModifier = _g610.ElvaLin_g646;

            EnsureAccessModifier(ref line, false);
        }

        // Looks for a generic type-parameter list: the '>' found by _g3033._g3090 from the
        // parameter-list start (or from -1 when there is none), and its matching '<'. If the list
        // ends at the end of the line, or right before the parameter list, it is cut out together
        // with any where clause. For example, "public T Get<T>(int i) where T : class" becomes
        // "public T Get(int i)".
        int parameterListStart = ElvaLin_g1386.ElvaLin_g1431(line);
        int closingAngle;
        if (parameterListStart == -1)
            closingAngle = _g3033._g3090(line, '>', -1);
        else
            closingAngle = _g3033._g3090(line, '>', parameterListStart);

        int openingAngle;
        if (closingAngle > -1)
            openingAngle = _g472._g485(line, closingAngle);
        else
            openingAngle = -1;

        if (openingAngle > -1)
        {
            int typeArgumentsEnd = _g472._g502(line, openingAngle);
            if (typeArgumentsEnd > -1 && _g1128._g1139(line, "implicit operator") == -1)
            {
                // Accepts the parameter list starting immediately after the '>' or one character
                // later, so both "Get<T>(" and "Get<T> (" qualify.
                if (parameterListStart == -1 && typeArgumentsEnd == line.Length - 1 || parameterListStart > -1 && (typeArgumentsEnd == parameterListStart - 1 || typeArgumentsEnd == parameterListStart - 2))
                {
                    if (typeArgumentsEnd != line.Length - 1)
                        line = line.Substring(0, openingAngle) + line.Substring(typeArgumentsEnd + 1);
                    else
                        line = line.Substring(0, openingAngle);

                    int whereIndex = _g3033._g3087(line, "where", 0, true);
                    if (whereIndex > -1)
                        line = line.Substring(0, whereIndex).TrimEnd();
                }
                else if (typeArgumentsEnd + 1 < line.Length && line[typeArgumentsEnd + 1] != ' ')
                {
                    // Otherwise a character other than a space follows the '>'. A '.' marks a
                    // qualified member such as "IEnumerable<T>.GetEnumerator(", whose type
                    // arguments are dropped when the member name is followed by '(' or '[' or ends
                    // the line. Any other character except '[' gets a space inserted after the
                    // '>'.
                    char nextChar = _g3033._g3102(line, typeArgumentsEnd + 1);

                    if (nextChar == '.')
                    {
                        int dotIndex = line.IndexOf('.', typeArgumentsEnd + 1);
                        string memberName = _g2298._g2308(line, dotIndex + 1);
                        int afterMember = dotIndex + memberName.Length + 1;

                        if (afterMember == line.Length || _g3033._g3102(line, afterMember) == '(' || _g3033._g3102(line, afterMember) == '[')
                            line = line.Substring(0, openingAngle) + line.Substring(typeArgumentsEnd + 1);
                    }
                    else if (nextChar != '[')
                        line = line.Insert(typeArgumentsEnd + 1, " ");
                }
            }
        }

        // If the first '<' is past position 0 and its matching '>' is directly followed by
        // anything other than a space or '.', a space is added after the '>', so "List<int>Items"
        // becomes "List<int> Items". Because of this, the setter code below also searches for the
        // type with "> [".
        if (line.IndexOf('<') > 0)
        {
            int firstAngle = line.IndexOf('<');
            int matchingAngle = _g472._g502(line, firstAngle);
            if (matchingAngle > -1 && matchingAngle + 1 < line.Length && line[matchingAngle + 1] != ' ' && line[matchingAngle + 1] != '.')
                line = line.Insert(matchingAngle + 1, " ");
        }

        bool isProperty;
        // A header is taken as a property when it is not an operator, has no parameter list, and
        // lacks _g610._g667, the type that gets a " -> None" annotation below.
        if (!isOperator && _g3033._g3087(line, _g610._g667, 0, true) == -1)
        {
            if (ElvaLin_g1386.ElvaLin_g1431(line) > -1)
                isProperty = false;
            else
                isProperty = true;
        }
        else
            isProperty = false;

        // Captured after the generic rewrites and before the property or method rebuild, so every
        // generated line keeps this indentation.
        string indent = _g3033._g3055(line);

        // There are two property layouts. Accessors in braces on the same line, as in "{ get; set;
        // }", are expanded here into new lines. Accessors on following lines are handled by
        // ConvertPropertyAccessors.
        if (isProperty)
        {
            blockType = ElvaLin_g3516.PropertyBlock;
            _g1347._g1360(ref line);

            bool treatAsMethod = false;

            int openBrace = line.IndexOf('{');
            if (openBrace > -1)
            {
                int closeBrace = _g472._g480(line, openBrace);
                if (closeBrace > -1)
                {
                    bool canGet, canSet;
                    // canGet and canSet come from the brace text alone, so "{ get; }" gives a
                    // getter and no setter.
                    ElvaLin_g1386._g1435(line.Substring(openBrace, 1 + closeBrace - openBrace), out canGet, out canSet);

                    string initializer;

                    // For an auto property, the text after the closing brace is its initializer:
                    // "{ get; set; } = 5;" yields "= 5", and the line is cut after the brace.
                    if (isAutoProperty && closeBrace < line.Length - 1)
                    {
                        initializer = line.Substring(closeBrace + 1).TrimEnd(';', ' ');
                        line = line.Substring(0, closeBrace + 1).TrimEnd(' ');
                    }
                    else
                        initializer = "";

                    // A ']' right before the brace marks an indexer. If the name before '[' ends
                    // with _g610._g658, getter "get(params);" and setter "set(params, type
                    // value);" lines are inserted after the current line; otherwise the header is
                    // treated as a method.
                    if (_g3033._g3104(line, openBrace - 1) == ']')
                    {
                        int closingBracket = _g1128.ElvaLin_g1141(line, "]", openBrace);
                        int openingBracket = _g472._g485(line, closingBracket);
                        if (openingBracket > -1)
                        {
                            string nameBeforeBracket = _g2298._g2305(line, openingBracket - 1);
                            if (_g1128.ElvaLin_g1136(nameBeforeBracket, _g610._g658))
                            {
                                int insertIndex = lineIndex;
                                int nameIndex = _g1128.ElvaLin_g1141(line, nameBeforeBracket, openingBracket);
                                string indexerParameters = _g472._g478(line, openingBracket, closingBracket);

                                if (canGet)
                                {
                                    // The getter keeps everything before the name and is inserted
                                    // first. insertIndex moves down one line per insertion, so the
                                    // generated lines stay in order.
                                    string getterLine = _g3033._g3058 + line.Substring(0, nameIndex).TrimStart() + "get(" + indexerParameters + ");";
                                    insertIndex++;
                                    lines.Insert(insertIndex, getterLine);
                                }

                                if (canSet)
                                {
                                    // The setter puts _g610._g667 where the declared type was. If
                                    // the type is not found, the text before the name is kept and
                                    // _g610._g667 is added after it.
                                    int typeIndex = _g1128.ElvaLin_g1141(line, declaredType, nameIndex);
                                    string setterLine;
                                    if (typeIndex > -1)
                                        setterLine = _g3033._g3058 + line.Substring(0, typeIndex).TrimStart() + _g610._g667 + " set(" + indexerParameters + ", " + declaredType + " " + _g610._g664 + ");";
                                    else
                                        setterLine = line.Substring(0, nameIndex) + _g610._g667 + " set(" + indexerParameters + ", " + declaredType + " " + _g610._g664 + ");";

                                    insertIndex++;
                                    lines.Insert(insertIndex, setterLine);
                                }
                            }
                            else
                                treatAsMethod = true;
                        }
                    }
                    else
                    {
                        // For a plain property, a dotted name such as "IFoo.Name" is shortened to
                        // "Name" and _g610.ElvaLin_g646 is swapped for _g610._g648. The brace is
                        // then found again because the line got shorter.
                        string propertyName = _g2298._g2305(line, openBrace - 1);
                        if (propertyName.IndexOf('.') > 0)
                        {
                            string shortName = _g2298._g2304(propertyName, -1);
                            line = _g3033.ElvaLin_g3081(line, propertyName, shortName, false, true);
                            line = _g3033.ElvaLin_g3081(line, _g610.ElvaLin_g646, _g610._g648, false, true);
                            propertyName = shortName;
                            openBrace = line.IndexOf('{');
                        }

                        int insertIndex = lineIndex;

                        string backingFieldName = "";
                        // An auto property gets a backing field named with the fixed prefix plus
                        // the property name. An '@'-escaped name loses the '@' and gets a trailing
                        // '_' when _g2378._g2407 accepts the bare name. The field line carries
                        // _g610.ElvaLin_g646, the static word when the property is static, the
                        // type and any initializer.
                        if (isAutoProperty)
                        {
                            if (_g1128._g1132(propertyName, '@'))
                            {
                                if (_g2378._g2407(propertyName.TrimStart('@')))
                                    backingFieldName = "tempDorbevoPrivatePrefix" + propertyName.TrimStart('@') + "_";
                                else
                                    backingFieldName = "tempDorbevoPrivatePrefix" + propertyName.TrimStart('@');
                            }
                            else
                                backingFieldName = "tempDorbevoPrivatePrefix" + propertyName;

                            insertIndex++;
                            lines.Insert(insertIndex, _g3033._g3058 + _g610.ElvaLin_g646 + " " + (isStatic ? _g610._g654 + " " : "") + declaredType + " " + backingFieldName + initializer + ";");
                        }

                        int nameIndex = _g1128.ElvaLin_g1141(line, propertyName, openBrace);

                        if (canGet)
                        {
                            // The getter line is the text before the property name, then the name
                            // from _g390._g407, then "()". Auto properties get a three-line brace
                            // body that yields the backing field through _g610.ElvaLin_g651; other
                            // properties just get a ';'.
                            string getterLine = _g3033._g3058 + line.Substring(0, nameIndex).TrimStart() + _g390._g407(propertyName) + "()";

                            if (isAutoProperty)
                            {
                                // "private get;" makes the getter use _g610.ElvaLin_g646 instead
                                // of _g648, _g647 or _g637, and "protected get;" swaps _g648 for
                                // _g647. The setter below follows the same rules for "private
                                // set;" and "protected set;".
                                if (line.Contains("private get;"))
                                {
                                    getterLine = _g3033.ElvaLin_g3081(getterLine, _g610._g648, _g610.ElvaLin_g646, false, true);
                                    getterLine = _g3033.ElvaLin_g3081(getterLine, _g610._g647, _g610.ElvaLin_g646, false, true);
                                    getterLine = _g3033.ElvaLin_g3081(getterLine, _g610._g637, _g610.ElvaLin_g646, false, true);
                                }
                                else if (line.Contains("protected get;"))
                                    getterLine = _g3033.ElvaLin_g3081(getterLine, _g610._g648, _g610._g647, false, true);
                            }
                            else
                                getterLine += ";";


                            insertIndex++;
                            lines.Insert(insertIndex, getterLine);

                            if (isAutoProperty)
                            {
                                insertIndex++;
                                lines.Insert(insertIndex, _g3033._g3058 + "{");

                                insertIndex++;
                                lines.Insert(insertIndex, _g3033._g3058 + _g3385._g3397 + _g610.ElvaLin_g651 + " " + backingFieldName + ";");

                                insertIndex++;
                                lines.Insert(insertIndex, _g3033._g3058 + "}");
                            }
                        }

                        if (canSet)
                        {
                            // If the type search fails for a generic type, it is retried with ">
                            // [". The spacing step above may have put a space between "List<int>"
                            // and "[]".
                            int typeIndex = _g1128.ElvaLin_g1141(line, declaredType, nameIndex);
                            if (typeIndex == -1 && declaredType.IndexOf('>') > -1)
                                typeIndex = _g1128.ElvaLin_g1141(line, declaredType.Replace(">[", "> ["), nameIndex);

                            string setterLine;
                            if (typeIndex > -1)
                            {
                                // The setter line is the text before the type, then _g610._g667,
                                // then the name from _g390._g410, and one parameter of the
                                // declared type named _g610._g664. Auto properties get a body that
                                // assigns that parameter to the backing field.
                                setterLine = _g3033._g3058 + line.Substring(0, typeIndex).TrimStart() + _g610._g667 + " " + _g390._g410(propertyName) + "(" + declaredType + " " + _g610._g664 + ")";

                                if (isAutoProperty)
                                {
                                    if (line.Contains("private set;"))
                                    {
                                        setterLine = _g3033.ElvaLin_g3081(setterLine, _g610._g648, _g610.ElvaLin_g646, false, true);
                                        setterLine = _g3033.ElvaLin_g3081(setterLine, _g610._g647, _g610.ElvaLin_g646, false, true);
                                        setterLine = _g3033.ElvaLin_g3081(setterLine, _g610._g637, _g610.ElvaLin_g646, false, true);
                                    }
                                    else if (line.Contains("protected set;"))
                                        setterLine = _g3033.ElvaLin_g3081(setterLine, _g610._g648, _g610._g647, false, true);
                                }
                                else
                                    setterLine += ";";

                            }
                            else
                                setterLine = line.Substring(0, nameIndex) + _g610._g667 + " " + _g390._g410(propertyName) + "(" + declaredType + " " + _g610._g664 + ");";


                            insertIndex++;
                            lines.Insert(insertIndex, setterLine);

                            if (isAutoProperty)
                            {
                                insertIndex++;
                                lines.Insert(insertIndex, _g3033._g3058 + "{");

                                insertIndex++;
                                lines.Insert(insertIndex, _g3033._g3058 + _g3385._g3397 + backingFieldName + " = " + _g610._g664 + ";");

                                insertIndex++;
                                lines.Insert(insertIndex, _g3033._g3058 + "}");
                            }
                        }
                    }
                }
            }
            else
            {
                // For multi-line accessors, forcePublic overrides the access modifier with
                // _g610._g648. "X [" is normalised to "X[" so an indexer is detected whatever the
                // spacing, and the bracket contents become the indexer parameters.
                bool hasVirtualModifier = _g3033._g3087(line, _g610.ElvaLin_g666, 0, true) > -1;


                if (forcePublic)
                    accessModifier = _g610._g648;

                line = _g3033._g3080(line, _g610._g658 + " [", _g610._g658 + "[", false, false, true);
                if (_g3033.ElvaLin_g3086(line, _g610._g658 + "[", 0, false, true) > -1)
                {
                    int bracketIndex = _g3033.ElvaLin_g3086(line, _g610._g658 + "[", 0, false, true) + _g610._g658.Length;
                    string indexerParameters = _g472._g477(line, bracketIndex);

                    ConvertPropertyAccessors(lines, lineIndex, "this", declaredType, indexerParameters, accessModifier, _g3033._g3058, hasVirtualModifier, hasAbstractModifier, hasOverrideModifier, isStatic);
                }
                else
                    ConvertPropertyAccessors(lines, lineIndex, methodName, declaredType, "", accessModifier, _g3033._g3058, hasVirtualModifier, hasAbstractModifier, hasOverrideModifier, isStatic);
            }

            // Only an unrecognised inline indexer falls through to the method conversion. Every
            // other property path returns here with blockType set to PropertyBlock.
            if (treatAsMethod)
                blockType = ElvaLin_g3516.MethodBlock;
            else
                return;
        }
        else if (isOperator)
        {
            blockType = ElvaLin_g3516.OperatorBlock;
            string operatorName = methodName;

            // The true and false operators are reported as not converted and returned with
            // OperatorBlock, leaving the line unconverted.
            if (operatorName == "true" || operatorName == "false")
            {
                _g2454._g2477(_g543.OperatorOverloadNotConverted);
                return;
            }

            // _g904._g905 rewrites the operator header, and the method name is then read back from
            // the rewritten line.
            _g904._g905(ref line);
            methodName = ElvaLin_g1386._g1439(line);
        }
        else
            blockType = ElvaLin_g3516.MethodBlock;

        RemoveShadowingModifier(ref line);



        List<string> typeParameterUses;

        // Type-parameter uses are collected only for static members, and only when
        // _g3674._g3499._g2623 is set and _g2618 is not. A null list turns collection off in
        // ConvertParameterList.
        if (isStatic && _g3674._g3499._g2623 && !_g3674._g3499._g2618)
            typeParameterUses = new List<string>();
        else
            typeParameterUses = null;

        parameterListStart = ElvaLin_g1386.ElvaLin_g1431(line);
        if (parameterListStart > -1)
        {
            // The declaration is the text before the parameter list. If its last word differs from
            // methodName, as after an operator rewrite, the name is replaced, _g610.ElvaLin_g646
            // becomes _g610._g648, and the positions are computed again.
            string declaration = line.Substring(0, parameterListStart).TrimEnd().TrimStart();
            string declaredName = _g2298._g2305(declaration, -1);
            if (declaredName != methodName)
            {
                line = _g3033.ElvaLin_g3081(line, _g610.ElvaLin_g646, _g610._g648, false, true);
                line = _g3033._g3080(line, declaredName, methodName, false, false, true);
                parameterListStart = ElvaLin_g1386.ElvaLin_g1431(line);
                declaration = line.Substring(0, parameterListStart).Trim();
            }

            bool isConstructorOutsideType = false;
            int wordCount = _g3033._g3083(declaration, ' ', false).Length;
            // With no enclosing type, a one-word header such as "Foo(", or a two-word header
            // accepted by ElvaLin_g1386._g1419, is a constructor declared outside a type. It is
            // reported and then converted as a constructor.
            if (typeName.Length == 0 && wordCount <= 2)
            {
                if (wordCount == 2)
                {
                    if (ElvaLin_g1386._g1419(line))
                        isConstructorOutsideType = true;
                }
                else if (wordCount == 1)
                    isConstructorOutsideType = true;

                if (isConstructorOutsideType)
                {
                    _g2454._g2477(_g543.ConstructorDeclaredOutsideOfType);
                    isConstructor = true;
                }
            }

            // Removes the method name from the end of the declaration. For "public static int Sum"
            // with name "Sum", this leaves "public static int"; if _g1463._g1478 returns "int",
            // the modifiers are "public static". Constructors have no return type, so everything
            // before the name is modifiers.
            string beforeName = declaration.Substring(0, declaration.Length - methodName.Length).Trim();

            string modifiers;

            if (isConstructor)
            {
                declaredType = "";
                modifiers = beforeName.Substring(0, beforeName.Length).Trim();
            }
            else
            {
                declaredType = _g1463._g1478(beforeName);
                modifiers = beforeName.Substring(0, beforeName.Length - declaredType.Length).Trim();

                if (typeParameterUses != null && _g3674._g3499.ElvaLin_g2621(declaredType))
                    typeParameterUses.Add(declaredType);
            }

            // Non-interface members without modifiers get _g610.ElvaLin_g646.
            if (modifiers.Length == 0 && !isInterfaceMember)
                modifiers = _g610.ElvaLin_g646;

            string parameters = "";

            string parameterText = _g472._g478(line, parameterListStart);
            if (parameterText.Length > 0)
            {
                // Drops a leading _g610._g658 and its space from the parameter text.
                if (_g1128._g1134(parameterText, _g610._g658 + " "))
                    parameterText = parameterText.Substring(_g610._g658.Length + 1);

                // Without a context, ref and out parameters are not collected into any list. With
                // one, they go into the two lists cleared at the start.
                if (context == null)
                {
                    int optionalCount;
                    parameters = ConvertParameterList(parameterText, registerParameters, typeParameterUses, null, null, out optionalCount, false, -1, null);
                }
                else
                {
                    int optionalCount;
                    parameters = ConvertParameterList(parameterText, registerParameters, typeParameterUses, context._g3648, context._g3647, out optionalCount, false, -1, context);
                }
            }

            // returnTypeInfo is filled for every non-constructor whose type is not _g610._g667,
            // whether or not annotations are on. The " -> ..." text is added only when
            // Options._g2362._g2368 is set.
            string returnAnnotation = "";
            if (!isConstructor)
            {
                if (declaredType == _g610._g667)
                {
                    if (Options._g2362._g2368)
                        returnAnnotation = " -> None";
                }
                else
                {
                    string returnTypeName, returnTypeArguments, returnArrayRank;
                    _g2753._g2792(declaredType, out returnTypeName, out returnTypeArguments, out returnArrayRank);
                    returnTypeInfo = new _g534(returnTypeName, returnTypeArguments, returnArrayRank);

                    if (Options._g2362._g2368)
                        returnAnnotation = " -> " + _g3810.ElvaLin_g3811(returnTypeName, returnTypeArguments, returnArrayRank, context, false);
                }
            }

            blockType = ElvaLin_g3516.MethodBlock;
            // Rebuilds the header from its indentation, modifiers, name and converted parameters.
            // Everything else on the original line, including the return type, is dropped.
            line = indent + (modifiers.Length > 0 ? modifiers + " " : "") + methodName + "(" + parameters + ")";

            if (Options._g2362._g2368)
                line = line + returnAnnotation;
        }



        // Interface members never had a modifier added, so only other members need it removed.
        if (!isInterfaceMember)
            RemoveAccessModifier(ref line);


        // Adds "def ", drops any trailing ';', and ends the header with ':'.
        line = _g3033._g3055(line) + "def " + line.TrimStart().TrimEnd(';') + ":";

        // All three lines are inserted at lineIndex + 1, so the last one inserted ends up first.
        // The result below the header is "{", then the indented "pass", then "}".
        if (needsPassBody)
        {
            lines.Insert(lineIndex + 1, _g3033._g3055(line) + "}");
            lines.Insert(lineIndex + 1, _g3033._g3055(line) + _g3385._g3397 + "pass");
            lines.Insert(lineIndex + 1, _g3033._g3055(line) + "{");
        }
    }

    /// <summary>
    /// Removes the modifier reported by ElvaLin_g1386._g1418 together with the space after it. A
    /// line without a modifier is unchanged.
    /// </summary>
    public static void RemoveAccessModifier(ref string line)
    {
        string accessModifier = ElvaLin_g1386._g1418(line);
        if (accessModifier.Length > 0)
            line = _g3033.ElvaLin_g3081(line, accessModifier + " ", "", false, true);
    }

    /// <summary>
    /// Converts a using directive and reports what it names. target is the imported name, alias is
    /// the name before '=', isTypeImport is true only when an alias becomes a "from module import
    /// alias" line, and isExcludedNamespace comes from _g562._g574. Plain namespaces become
    /// wildcard imports. Using static, namespace aliases and other type aliases are replaced
    /// through _g325.ElvaLin_g336 and reported.
    /// </summary>
    public static void ConvertUsingDirective(ref string line, out string target, out string alias, out bool isTypeImport, out bool isExcludedNamespace)
    {
        alias = "";
        isTypeImport = false;
        isExcludedNamespace = false;

        // The trailing ';' is removed first so the target is read without it.
        line = line.TrimEnd(';');

        bool isUsingStatic = _g3033._g3063(line, 0, "using static ", true, true, true);

        int equalsIndex = line.IndexOf('=');
        bool isAlias = equalsIndex > -1;
        // Any '=' makes an alias: "using Text = System.Text;" gives alias "Text" and target
        // "System.Text". A target ending with ']' or starting with '(' gets no further processing
        // beyond the ';' removal.
        if (isAlias)
        {
            target = line.Substring(equalsIndex + 1).Trim();
            alias = line.Substring(0, equalsIndex).Trim().Substring("using ".Length).Trim();
            if (_g1128._g1133(target, ']') || _g1128._g1132(target, '('))
                return;
        }
        else if (isUsingStatic)
        {
            target = line.TrimStart().Substring("using static ".Length).TrimEnd();
        }
        else
        {
            target = line.TrimStart().Substring("using ".Length).TrimEnd();
        }

        bool isNamespace;
        bool isType;
        string moduleName;
        // _g562._g574 classifies the target as a namespace or a type and supplies the module name
        // used for type aliases.
        _g562._g574(target, isAlias, out isExcludedNamespace, out isNamespace, out isType, out moduleName);

        if (isUsingStatic)
        {
            line = _g325.ElvaLin_g336(App._g0);
            _g2454._g2477(_g543.UsingStatic);
        }
        else if (isType)
        {
            if (isAlias)
            {
                // An alias equal to the last segment of its target, such as "using List =
                // Foo.List;", becomes a plain import of that name when a module is known. Other
                // type aliases are reported.
                if (alias == _g2298._g2304(target, -1) && moduleName.Length > 0)
                {
                    line = _g3033._g3055(line) + "from " + moduleName + " import " + alias;
                    isTypeImport = true;
                }
                else
                {
                    line = _g325.ElvaLin_g336(App._g0);
                    _g2454._g2477(_g543.TypeAliases);
                }
            }
        }
        else if (!isExcludedNamespace)
        {
            // When _g562._g574 reports neither a type nor an excluded namespace, "using
            // System.Text" without an alias becomes "from System.Text import *". Excluded
            // namespaces and non-alias types keep only the ';' removal.
            if (isAlias)
            {
                line = _g325.ElvaLin_g336(App._g0);
                _g2454._g2477(_g543.NamespaceAliases);
            }
            else
                line = _g3033._g3055(line) + "from " + target + " import *";
        }
    }

    /// <summary>
    /// Rewrites each "x as T" as an isinstance test. When followed by "!= null", it becomes a bare
    /// check: "if (o as Foo != null)" turns into "if (isinstance(o, Foo))". Otherwise it becomes a
    /// conditional value: "var s = o as string;" turns into "var s = o if isinstance(o, string)
    /// else None;". A space is added before the operand unless it follows '(', and after the
    /// expression unless ';', ',' or ')' comes next.
    /// </summary>
    public static void ConvertAsOperator(ref string line)
    {
        int asIndex = -1;
        while ((asIndex = _g3033._g3087(line, "as", asIndex + 1, true)) > -1)
        {
            if (App._g62)
                return;

            string operand = _g2753._g2815(line, asIndex, ElvaLin_g2751.None).Trim();
            string typeName = _g2753.ElvaLin_g2816(line, asIndex + 2, ElvaLin_g2751.None).Trim();
            int operandIndex = _g1128.ElvaLin_g1141(line, operand, asIndex);
            int typeIndex = _g1128._g1139(line, typeName, asIndex + "as".Length);
            // The text before the operand and after the type is kept unchanged around the
            // replacement.
            string before = line.Substring(0, operandIndex).TrimEnd();
            string after = line.Substring(typeIndex + typeName.Length).Trim();

            if (after.Length > 0)
            {
                if (_g1128._g1134(after, "!= null"))
                {
                    string rest = after.Substring("!= null".Length);
                    if (_g1128._g1132(rest, ';') || _g1128._g1132(rest, ',') || _g1128._g1132(rest, ')'))
                        line = before + "isinstance(" + operand + ", " + typeName + ")" + rest;
                    else
                        line = before + "isinstance(" + operand + ", " + typeName + ") " + rest;
                }
                else
                {
                    bool needsSpaceBefore = !_g1128._g1133(before, '(');
                    bool needsSpaceAfter = !(_g1128._g1132(after, ';') || _g1128._g1132(after, ',') || _g1128._g1132(after, ')'));
                    line = before + (needsSpaceBefore ? " " : "") + operand + " if isinstance(" + operand + ", " + typeName + ") else None" + (needsSpaceAfter ? " " : "") + after;
                }
            }
            else
                line = before + " " + operand + " if isinstance(" + operand + ", " + typeName + ") else None";
        }
    }

    /// <summary>
    /// A _g610._g639 hit that does not follow ':' and is not directly followed by '(' is taken as a
    /// modifier, not an object creation. It is reported and removed with its space.
    /// </summary>
    public static void RemoveShadowingModifier(ref string line)
    {
        int newIndex = _g3033._g3087(line, _g610._g639, 0, true);
        if (newIndex > -1 && _g3033._g3104(line, newIndex - 1) != ':' && _g3033._g3102(line, newIndex + _g610._g639.Length) != '(')
        {
            _g2454._g2477(_g543.NoEquivalentToShadows);
            line = _g3033.ElvaLin_g3081(line, _g610._g639 + " ", "", false, true);
        }
    }

    /// <summary>
    /// Turns a property whose accessors are on separate lines into getter and setter headers. The
    /// closing line found by _g595.ElvaLin_g601 is marked "ignore", as is the first lone "{". Each
    /// get or set line is replaced by indentation, access modifier, the modifier words, and the
    /// type (or _g610._g667 for setters), followed by the accessor name, or get(...)/set(...) for
    /// indexers. Body lines are shifted left. If no closing line is found, the loop does not run
    /// and nothing is rewritten.
    /// </summary>
    private static void ConvertPropertyAccessors(List<string> lines, int lineIndex, string propertyName, string propertyType, string indexerParameters, string accessModifier, string indent, bool isVirtual, bool isAbstract, bool isOverride, bool isStatic)
    {
        bool isIndexer = indexerParameters.Length > 0;

        int closingIndex = _g595.ElvaLin_g601(lines, lineIndex);
        if (closingIndex > -1)
            lines[closingIndex] = "ignore";

        int baseIndent = indent.Length;
        int accessorIndent = 0;

        // Built once from the flags. Each word is followed by a space, e.g. _g654 and then
        // ElvaLin_g666 for a static virtual property.
        string modifiers = (isStatic ? _g610._g654 + " " : "") + (isVirtual ? _g610.ElvaLin_g666 + " " : "") + (isAbstract ? _g610._g652 + " " : "") + (isOverride ? _g610._g644 + " " : "");

        bool openBraceRemoved = false;
        bool getterFound = false;
        bool setterFound = false;

        for (int index = lineIndex + 1; index < closingIndex; index++)
        {
            string text = lines[index].TrimEnd();

            // Comment lines, which start with _g325._g327, are only re-indented. After an accessor
            // they shift by the same excess as code; before any accessor they lose 4 spaces if
            // they have more than 4.
            if (_g3033._g3063(text, 0, _g325._g327, true, true, true))
            {
                if (accessorIndent > baseIndent)
                {
                    // For example, a property at 4 spaces and an accessor at 8 give an excess of
                    // 4, so a body line at 12 spaces moves to 8. Lines indented less than the
                    // excess are left alone.
                    int leadingSpaces = text.Length - text.TrimStart().Length;
                    int excess = accessorIndent - baseIndent;
                    if (leadingSpaces >= excess)
                    {
                        int newSpaces = leadingSpaces - excess;
                        lines[index] = new string(' ', newSpaces) + lines[index].TrimStart();
                    }
                }
                else if (!getterFound && !setterFound)
                {
                    string trimmed = text.TrimStart();
                    if (_g1128._g1132(trimmed, '/'))
                    {
                        int leadingSpaces = text.Length - trimmed.Length;

                        if (leadingSpaces > 4)
                        {
                            int newSpaces = leadingSpaces - 4;
                            lines[index] = new string(' ', newSpaces) + trimmed;
                        }
                    }
                }
            }
            else
            {
                string comment;
                // The trailing comment is split off first, so "get; // x" still matches the bare
                // accessor text.
                _g325._g334(ref text, out comment);

                // Only the first lone "{" is removed; later braces belong to accessor bodies.
                if (!openBraceRemoved && text.Trim() == "{")
                {
                    lines[index] = "ignore";
                    openBraceRemoved = true;
                }
                else
                {
                    bool isGetter = false;
                    string getterDeclaration, getterModifier, modifiedGetterDeclaration;

                    // A bare accessor uses the property's access modifier. An accessor with other
                    // text on its line, such as "private get", uses the modifier found on that
                    // line.
                    if (!getterFound && text.Trim() == _g610._g632)
                    {
                        getterDeclaration = indent + accessModifier + " " + modifiers + propertyType + " ";
                        lines[index] = getterDeclaration;
                        isGetter = true;
                    }
                    else if (!getterFound && _g3033._g3087(text, _g610._g632, 0, true) > -1)
                    {
                        getterModifier = ElvaLin_g1386._g1418(text);

                        modifiedGetterDeclaration = indent + getterModifier + " " + modifiers + propertyType + " ";
                        lines[index] = modifiedGetterDeclaration;
                        isGetter = true;
                    }

                    if (isGetter)
                    {
                        getterFound = true;
                        // The accessor's own indentation sets the excess for the lines after it,
                        // until the next accessor resets it.
                        accessorIndent = _g3033._g3055(text).Length;
                        if (isIndexer)
                            lines[index] += "get(" + indexerParameters + ")";
                        else
                            lines[index] += _g390._g407(propertyName) + "()";
                    }
                    else
                    {
                        bool isSetter = false;

                        string setterDeclaration, setterModifier, modifiedSetterDeclaration;

                        if (!setterFound && text.Trim() == _g610._g653)
                        {
                            setterDeclaration = indent + accessModifier + " " + modifiers + _g610._g667 + " ";
                            lines[index] = setterDeclaration;
                            isSetter = true;
                        }
                        else if (!setterFound && _g3033._g3087(text, _g610._g653, 0, true) > -1)
                        {
                            setterModifier = ElvaLin_g1386._g1418(text);

                            modifiedSetterDeclaration = indent + setterModifier + " " + modifiers + _g610._g667 + " ";
                            lines[index] = modifiedSetterDeclaration;
                            isSetter = true;
                        }

                        if (isSetter)
                        {
                            setterFound = true;
                            accessorIndent = _g3033._g3055(text).Length;
                            if (isIndexer)
                                lines[index] += "set(" + indexerParameters + ", " + propertyType + " " + _g610._g664 + ")";
                            else
                                lines[index] += _g390._g410(propertyName) + "(" + propertyType + " " + _g610._g664 + ")";
                        }
                        else if (accessorIndent > baseIndent)
                        {
                            // Lines inside accessor bodies get the same leftward shift. A line
                            // with fewer leading spaces than the excess is left as it is.
                            int leadingSpaces = text.Length - text.TrimStart().Length;
                            int excess = accessorIndent - baseIndent;
                            if (leadingSpaces >= excess)
                            {
                                int newSpaces = leadingSpaces - excess;
                                lines[index] = new string(' ', newSpaces) + lines[index].TrimStart();
                            }
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Does nothing; the line passes through unchanged.
    /// </summary>
    public static void IgnoreLine(ref string line)
    {
    }

    /// <summary>
    /// Converts a local declaration into an assignment to its first name. _g3624._g3627 splits it
    /// into modifiers, type, names and initializers. Extra names become their own declaration
    /// lines, const is removed but recorded, and the variable is registered at the depth of the
    /// context block stack. Without an initializer the value is "= None" for arrays and generic
    /// types, and otherwise the default from _g3624.ElvaLin_g3626. With Options._g2362._g2368 set,
    /// a ": type" annotation follows the name. A line that does not parse is left untouched.
    /// </summary>
    public static void ConvertLocalVariableDeclaration(ref string line, List<string> lines, ref int lineIndex, _g3640._g3642 context)
    {
        string modifiers, typeName, arrayRank;
        List<string> names, initializers;
        string typeArguments;
        bool isVar;


        if (_g3624._g3627(line, false, out modifiers, out typeName, out arrayRank, out names, out initializers, out typeArguments, out isVar))
        {
            string fullType = typeName + typeArguments + arrayRank;

            // For "int a = 1, b;", a separate declaration for b is inserted after the current line
            // and the line keeps only "int a = 1;". lineIndex ends on the last inserted line.
            if (names.Count > 1)
            {
                string[] declarations = _g3033._g3083(line, ',', false);

                for (int declarationIndex = 1; declarationIndex < declarations.Length; declarationIndex++)
                {
                    lineIndex = lineIndex + 1;
                    lines.Insert(lineIndex, _g3033._g3055(line) + modifiers + (modifiers.Length > 0 ? " " : "") + fullType + " " + names[declarationIndex] + initializers[declarationIndex] + ";");
                }

                line = declarations[0].TrimEnd() + ";";
            }

            bool isConst;
            int constIndex = _g3033._g3087(line, _g610._g618 + " ", 0, true);
            if (constIndex > -1)
            {
                isConst = true;
                line = line.Remove(constIndex, (_g610._g618 + " ").Length);
            }
            else
                isConst = false;

            line = _g3033._g3055(line) + modifiers + (modifiers.Length > 0 ? " " : "") + fullType + " " + names[0] + initializers[0] + ";";

            // Registered with context._g3644.Count as the depth, so context must not be null.
            _g3777._g3499._g3789(names[0], typeArguments, arrayRank, false, typeName, isConst, context._g3644.Count, false);

            // Everything from the first '=' onward, including the '=', is the initializer. It is
            // re-attached after the name and any annotation.
            int equalsIndex = line.IndexOf('=');
            string initializer;
            if (equalsIndex > -1)
                initializer = line.Substring(equalsIndex);
            else
                initializer = "";

            // Drops the type, so "int n = 5;" ends as "n = 5;", or "n: <annotation> = 5;" with
            // annotations on.
            line = _g3033._g3055(line) + names[0];

            if (Options._g2362._g2368)
            {
                string annotation = ": " + _g3810.ElvaLin_g3811(typeName, typeArguments, arrayRank, context, false);
                line = line + annotation;
            }

            if (initializer.Length > 0)
            {
                line = line + " " + initializer.TrimStart();

                // The '=' is found again because the line was rebuilt. If _g1347._g1363 rewrites
                // the initializer, the old initializer length is replaced starting at that
                // position.
                equalsIndex = line.IndexOf('=');
                int initializerLength = initializer.Length;
                if (_g1347._g1363(ref initializer, typeName, typeArguments, arrayRank))
                    line = _g1128._g1130(line, equalsIndex, initializerLength, initializer);

                // Array initializers get creation text inserted. A brace form "= { 1, 2 }" gets
                // _g2378._g2414, the type and the rank before the brace; "= new[] {...}" gets the
                // element type after "new".
                if (arrayRank.Length > 0)
                {
                    if (_g3033._g3102(line, equalsIndex + 1) == '{')
                    {
                        int braceIndex = line.IndexOf('{', equalsIndex + 1);
                        line = line.Insert(braceIndex, _g2378._g2414 + " " + typeName + typeArguments + arrayRank + " ");
                    }
                    else if (_g3033._g3063(line, equalsIndex + 1, "new[", true, false, true))
                    {
                        int bracketIndex = line.IndexOf('[', equalsIndex + 1);
                        line = line.Insert(bracketIndex, " " + typeName + typeArguments);
                    }
                }
            }
            else
            {
                // Without an initializer, arrays end as "= None" and return early. Non-generic
                // types get the default value from _g3624.ElvaLin_g3626 and generic types get "=
                // None"; no ';' is added in these cases.
                if (arrayRank.Length > 0)
                {
                    line = line + " = None";
                    return;
                }

                if (typeArguments.Length == 0)
                    line = line + " = " + _g3624.ElvaLin_g3626(typeName, typeArguments, false);
                else
                    line = line + " = None";
            }
        }
    }

    /// <summary>
    /// Converts a field declaration. Extra names become separate lines, as for locals, and const,
    /// readonly and a hiding _g610._g639 modifier are removed. With registerField the field is
    /// recorded for the current type, and static fields are also added to the type info; otherwise
    /// an existing record may have its kind stored again. Static and const fields become "name =
    /// value", with a ClassVar annotation for static fields. Instance fields keep the rebuilt C#
    /// line, and when registered, "this." plus the declaration is passed to _g3477._g3480.
    /// </summary>
    public static void ConvertFieldDeclaration(ref string line, bool registerField, List<string> lines, ref int lineIndex, _g3640._g3642 context, out bool isInstanceField)
    {
        isInstanceField = false;

        // Read before the line changes and used as the owner type when registering.
        string currentTypeName = _g3674._g3499._g2634();

        _g1347._g1360(ref line);

        // A missing modifier counts as _g610.ElvaLin_g646 for registration. EnsureAccessModifier
        // then also adds it to the line.
        string accessModifier = ElvaLin_g1386._g1418(line);
        if (accessModifier.Length == 0)
            accessModifier = _g610.ElvaLin_g646;

        string modifiers, typeName, arrayRank;
        List<string> names, initializers;
        string typeArguments;
        bool isVar;
        if (_g3624._g3627(line, true, out modifiers, out typeName, out arrayRank, out names, out initializers, out typeArguments, out isVar))
        {
            string fullType = typeName + typeArguments + arrayRank;

            if (names.Count > 1)
            {
                string[] declarations = _g3033._g3083(line, ',', false);

                for (int declarationIndex = 1; declarationIndex < declarations.Length; declarationIndex++)
                {
                    lineIndex = lineIndex + 1;
                    lines.Insert(lineIndex, _g3033._g3055(line) + modifiers + (modifiers.Length > 0 ? " " : "") + fullType + " " + names[declarationIndex] + initializers[declarationIndex] + ";");
                }

                line = declarations[0].TrimEnd() + ";";
            }

            EnsureAccessModifier(ref line, false);

            bool isConst = false;
            int constIndex = _g3033._g3087(line, _g610._g618 + " ", 0, true);
            if (constIndex > -1)
            {
                isConst = true;
                line = line.Remove(constIndex, (_g610._g618 + " ").Length);
            }

            // The removal length assumes exactly one space after the readonly word.
            int readOnlyIndex = _g3033._g3087(line, _g610._g649, 0, true);
            if (readOnlyIndex > -1)
                line = line.Remove(readOnlyIndex, (_g610._g649 + " ").Length);

            int newIndex = _g3033._g3087(line, _g610._g639, 0, true);
            if (newIndex > -1)
            {
                // The hiding modifier is removed and reported only when the hit is not right after
                // '=', is not after _g610._g659, and is not inside curly or round brackets
                // according to ElvaLin_g491.
                if (newIndex == 0 || _g3033._g3104(line, newIndex - 1) != '=')
                {
                    if (newIndex <= 0 || !_g3033._g3064(line, newIndex - 1, _g610._g659, true, false, true))
                    {
                        if (!_g472.ElvaLin_g491(line, newIndex, _g470.Curly) && (!_g472.ElvaLin_g491(line, newIndex, _g470.Round)))
                        {
                            _g2454._g2477(_g543.NoEquivalentToShadows);
                            line = _g3033.ElvaLin_g3081(line, _g610._g639 + " ", "", false, true);
                        }
                    }
                }
            }

            bool isStatic = _g3033._g3087(line, _g610._g654, 0, true) > -1;
            // Const fields are not instance fields: only fields that are neither static nor const
            // count.
            isInstanceField = !isStatic && !isConst;

            line = _g3033._g3055(line) + modifiers + (modifiers.Length > 0 ? " " : "") + fullType + " " + names[0] + initializers[0] + ";";

            if (registerField)
            {
                // Protected access is passed as a flag by comparing with the literal "protected".
                _g3777._g3499._g3790(names[0], currentTypeName, accessModifier, typeArguments, isStatic, arrayRank, accessModifier == "protected", typeName, isConst, false);
                if (isStatic)
                {
                    // Static fields are also added to the type info from _g3777._g3499._g2679 when
                    // one exists. The call passes an array flag and whether the access is
                    // _g610.ElvaLin_g646.
                    _g3728 typeInfo = _g3777._g3499._g2679;
                    if (typeInfo != null)
                        typeInfo._g307(names[0], (arrayRank.Length > 0), ElvaLin_g506.UserCode, accessModifier == _g610.ElvaLin_g646);
                }
            }
            else
            {
                string fieldTypeName;
                ElvaLin_g3776 fieldKind;
                // When not registering, an already known field whose kind is not _g377 has that
                // kind stored again through _g3803.
                if (_g3777._g3499._g2713(names[0], out fieldTypeName, out fieldKind))
                {
                    if (fieldKind != ElvaLin_g3776._g377)
                        _g3777._g3499._g3803(names[0], fieldKind);
                }
            }

            // A var field takes its parsed type in place of "var".
            if (isVar)
                line = _g3033.ElvaLin_g3081(line, "var", typeName + typeArguments + arrayRank, true, true);

            int equalsIndex = line.IndexOf('=');
            string initializer;
            if (equalsIndex > -1)
            {
                initializer = line.Substring(equalsIndex);
                int initializerLength = initializer.Length;
                if (_g1347._g1363(ref initializer, typeName, typeArguments, arrayRank))
                    line = _g1128._g1130(line, equalsIndex, initializerLength, initializer);

                // Uses the same array-brace insertion as locals, but the "new[" form is not
                // handled for fields.
                if (arrayRank.Length > 0 && _g3033._g3102(line, equalsIndex + 1) == '{')
                {
                    int braceIndex = line.IndexOf('{', equalsIndex + 1);
                    line = line.Insert(braceIndex, _g2378._g2414 + " " + typeName + typeArguments + arrayRank + " ");
                }
            }
            else
                initializer = "";

            string declaration = names[0];
            if (Options._g2362._g2368)
            {
                string annotation;
                // Static annotations wrap the type, so a static field gets ":
                // ClassVar[<annotation>]".
                if (isStatic)
                    annotation = ": ClassVar[" + _g3810.ElvaLin_g3811(typeName, typeArguments, arrayRank, context, false) + "]";
                else
                    annotation = ": " + _g3810.ElvaLin_g3811(typeName, typeArguments, arrayRank, context, false);
                declaration += annotation;
            }

            // The initializer is kept when present; otherwise arrays get "= None" and other types
            // the default from _g3624.ElvaLin_g3626. For example, "private static int count = 5;"
            // becomes "count = 5;" when annotations are off.
            if (initializer.Length > 0)
                declaration = declaration + " " + initializer.TrimStart();
            else if (arrayRank.Length > 0)
                declaration += " = None";
            else
                declaration = declaration + " = " + _g3624.ElvaLin_g3626(typeName, typeArguments, false);


            // Only static and const fields have the line replaced by the Python assignment.
            if (!isInstanceField)
            {
                line = _g3033._g3055(line) + declaration;
            }
            else
            {
                if (registerField)
                    _g3477._g3480("this." + declaration);
            }
        }
    }

    #endregion

    /// <summary>
    /// Converts a foreach header into "for name in collection:". When ElvaLin_g1386._g1395 accepts
    /// the declaration completed as an assignment (with "=foo;" appended), the parentheses are
    /// removed, ElvaLin_g631 is replaced by _g630, and ':' is appended. Otherwise the loop variable
    /// is parsed. For var, its type is inferred from the collection and written over "var", and the
    /// variable is registered one level deeper than depth.
    /// </summary>
    public static void ConvertForEach(ref string line, int depth)
    {
        int openParen = line.IndexOf('(');

        int closeParen = _g472._g480(line, openParen);
        string declaration;
        int inIndex;

        declaration = ElvaLin_g1386._g1447(line, openParen, out inIndex);

        if (ElvaLin_g1386._g1395(declaration + "=foo;"))
        {
            // The closing parenthesis is removed first so the opening parenthesis index stays
            // correct.
            line = line.Remove(closeParen, 1);
            line = line.Remove(openParen, 1);
            line = _g3033._g3080(line, _g610.ElvaLin_g631, _g610._g630, false, false, true);
            line = line + ":";
            return;
        }



        // Takes everything after "in" and then drops its last character, the closing parenthesis,
        // so "foreach (var x in items)" gives "items".
        string afterIn = line.Substring(inIndex + "in".Length).Trim();

        string collection = afterIn.Substring(0, afterIn.Length - 1);

        string modifiers, typeName, arrayRank;
        List<string> names, initializers;
        string typeArguments;
        bool isVar;
        if (_g3624._g3627(declaration, false, out modifiers, out typeName, out arrayRank, out names, out initializers, out typeArguments, out isVar))
        {
            string collectionType, collectionTypeArguments, collectionArrayRank;

            // var inference tries these in order: arrays give the element type; IEnumerable<T>
            // gives T; types accepted by _g1538.ElvaLin_g1551 give KeyValuePair with the
            // collection's type arguments; a string gives char; otherwise the type of
            // "collection[0]" is used.
            if (isVar && _g3130._g152(collection, out collectionType, out collectionTypeArguments, out collectionArrayRank, false, false))
            {
                if (collectionArrayRank.Length > 0)
                {
                    typeName = collectionType;
                    typeArguments = collectionTypeArguments;
                    line = _g3033.ElvaLin_g3081(line, "var", typeName, false, true);
                }
                else if (collectionTypeArguments.Length > 0 && (collectionType == "IEnumerable" || collectionType == "System.Collections.Generic.IEnumerable"))
                {
                    string elementType, elementTypeArguments, elementArrayRank;
                    _g2753._g2792(_g2270._g2285(collectionTypeArguments), out elementType, out elementTypeArguments, out elementArrayRank);
                    typeName = elementType;
                    typeArguments = elementTypeArguments;
                    arrayRank = elementArrayRank;

                    line = _g3033.ElvaLin_g3081(line, "var", elementType + elementTypeArguments + elementArrayRank, false, true);
                }
                else if (collectionTypeArguments.Length > 0 && _g1538.ElvaLin_g1551(collectionType))
                {
                    typeName = "KeyValuePair";
                    typeArguments = collectionTypeArguments;
                    line = _g3033.ElvaLin_g3081(line, "var", typeName + collectionTypeArguments, false, true);
                }
                else if (collectionTypeArguments.Length == 0 && _g3130._g3205(collectionType) == _g508.String)
                {
                    typeName = "char";
                    line = _g3033.ElvaLin_g3081(line, "var", typeName, false, true);
                }
                else
                {
                    string itemType, itemTypeArguments, itemArrayRank;
                    if (_g3130._g152(collection + "[0]", out itemType, out itemTypeArguments, out itemArrayRank, false, false))
                    {
                        typeName = itemType;
                        typeArguments = itemTypeArguments;
                        arrayRank = itemArrayRank;

                        line = _g3033.ElvaLin_g3081(line, "var", typeName + itemTypeArguments + itemArrayRank, false, true);
                    }
                }
            }

            // Registered at depth + 1, the level of the loop body.
            _g3777._g3499._g3789(names[0], typeArguments, arrayRank, true, typeName, false, depth + 1, false);

            // Only the first name is used, giving "for x in items:" at the original indentation.
            line = _g3033._g3055(line) + "for " + names[0] + " in " + collection + ":";
        }
    }



    /// <summary>
    /// Converts a using statement into "with ... :". Resources are split on commas. A bare name is
    /// kept, an assignment or typed declaration such as "T r = Open()" becomes "Open() as r", and a
    /// resource starting with _g610._g639 is kept. A line without '(' is left unchanged.
    /// </summary>
    public static void ConvertUsingStatement(ref string line)
    {
        int openParen = line.IndexOf('(');
        if (openParen > -1)
        {
            string result = "";
            string[] resources = _g3033._g3083(_g472._g478(line, openParen), ',', false);

            for (int resourceIndex = 0; resourceIndex < resources.Length; resourceIndex++)
            {
                if (resourceIndex > 0)
                    result += ", ";

                string resource = resources[resourceIndex].Trim();
                string firstWord = _g2298._g2308(resource, 0);
                // A resource that is a single word, such as "reader", is kept as it is.
                if (resource == firstWord)
                    result += resource;
                else if (_g1128._g1134(_g1128._g1129(resource), firstWord + "="))
                {
                    // A resource that starts with its first word followed by '=' after
                    // _g1128._g1129 is an assignment without a type.
                    string variableName = firstWord;
                    int equalsIndex = resource.IndexOf('=');
                    string value = resource.Substring(equalsIndex + 1).TrimStart();

                    result = result + value + " as " + variableName;
                }
                else if (_g3033._g3063(resource, 0, _g610._g639, false, false, true))
                    result += resource;
                else
                {
                    string variableName;
                    // For a generic type such as "List<int> r = ...", the name is read after the
                    // closing '>'. If the '>' has no match, the name is empty.
                    if (_g1128._g1134(resource, firstWord + "<"))
                    {
                        int openAngle = resource.IndexOf('<');
                        int closeAngle = _g472._g502(resource, openAngle);
                        if (closeAngle > -1)
                            variableName = _g2298._g2307(resource.Substring(closeAngle + 1), 0);
                        else
                            variableName = "";
                    }
                    else
                        variableName = _g2298._g2307(resource.Substring(firstWord.Length), 0);

                    // A typed resource without '=' is copied unchanged.
                    int equalsIndex = resource.IndexOf('=');
                    if (equalsIndex > -1)
                    {
                        string value = resource.Substring(equalsIndex + 1).TrimStart();
                        result = result + value + " as " + variableName;
                    }
                    else
                        result += resource;
                }
            }

            line = _g3033._g3055(line) + "with " + result + ":";
        }
    }

    /// <summary>
    /// Finds casts written inside another parenthesis, "((". When _g1463._g1494 parses one and the
    /// type name passes _g2298._g2303, a _g3743 converter for that type rewrites the cast span.
    /// Lines without '(' return at once, and the scan stops when the outer parenthesis has no
    /// match.
    /// </summary>
    public static void ConvertCasts(ref string line, List<string> lines, ref int lineIndex)
    {
        if (line.IndexOf('(') == -1)
            return;

        int castStart = -1;
        while ((castStart = _g3033.ElvaLin_g3086(line, "((", castStart + 1, false, true)) > -1)
        {
            if (App._g62)
                return;


            int closeParen = _g472._g480(line, castStart);
            if (closeParen == -1)
                break;

            int castEnd;
            string castType, castedExpression;
            if (_g1463._g1494(ref line, castStart + 1, out castEnd, out castType, out castedExpression))
            {
                // The position just after the parenthesis closing the outer "(". It is passed by
                // ref, so the converter can move it as it rewrites the span.
                int afterCast = closeParen + 1;

                string typeName, typeArguments, arrayRank;
                _g2753._g2792(castType, out typeName, out typeArguments, out arrayRank);


                if (typeName.Length > 0 && _g2298._g2303(typeName))
                {
                    _g3743 converter = new _g3743(typeName, typeArguments, arrayRank, new ElvaLin_g1031(), false);
                    converter._g3773(ref line, false, ref castStart, ref afterCast, "", lines, ref lineIndex);
                }
            }
        }
    }

    /// <summary>
    /// Removes attributes from text through ElvaLin_g461._g462 and returns them joined with no
    /// separator. Text without attributes gives "".
    /// </summary>
    public static void ExtractAttributes(ref string text, out string attributes)
    {
        attributes = "";

        List<string> attributeList;
        ElvaLin_g461._g462(ref text, out attributeList);
        foreach (string attribute in attributeList)
            attributes += attribute;
    }



    /// <summary>
    /// For a struct, readonly and ref modifiers are removed and reported, _g610._g655 is replaced
    /// by _g610._g617, and the shared type conversion runs as for a non-class. The access modifier
    /// is removed last.
    /// </summary>
    public static void ConvertStructDeclaration(ref string line, _g3640._g3642 context, List<string> typeParameters, out bool hasInterfaces, out List<string> baseTypes)
    {
        if (_g3033._g3087(line, _g610._g649, 0, true) > -1)
        {
            line = _g3033.ElvaLin_g3081(line, _g610._g649 + " ", "", false, true);
            _g2454._g2477(_g543.ReadOnlyStruct);
        }

        if (_g3033._g3087(line, _g610._g650, 0, true) > -1)
        {
            line = _g3033.ElvaLin_g3081(line, _g610._g650 + " ", "", false, true);
            _g2454._g2477(_g543.RefStruct);
        }


        line = _g3033.ElvaLin_g3081(line, _g610._g655, _g610._g617, false, true);

        string baseClassName;
        int baseClassArity;
        bool isStaticOrAbstract;
        // With isClass false, every base in the list is treated as an interface.
        ConvertTypeDeclaration(ref line, false, context, typeParameters, out baseClassName, out baseClassArity, out hasInterfaces, out isStaticOrAbstract, out baseTypes);


        RemoveAccessModifier(ref line);
    }



    /// <summary>
    /// For a class, the shared conversion runs first because it reads _g610._g654 and _g610._g652
    /// to set isStaticOrAbstract. Only afterwards are abstract, sealed and static removed.
    /// </summary>
    public static void ConvertClassDeclaration(ref string line, _g3640._g3642 context, List<string> typeParameters, out string baseClassName, out int baseClassArity, out bool hasInterfaces, out bool isStaticOrAbstract, out List<string> baseTypes)
    {
        ConvertTypeDeclaration(ref line, true, context, typeParameters, out baseClassName, out baseClassArity, out hasInterfaces, out isStaticOrAbstract, out baseTypes);


        line = _g3033.ElvaLin_g3081(line, "abstract ", "", false, true);
        line = _g3033.ElvaLin_g3081(line, "sealed ", "", false, true);
        line = _g3033.ElvaLin_g3081(line, "static ", "", false, true);

        RemoveAccessModifier(ref line);
    }

    public static void ConvertInterfaceDeclaration(ref string line, _g3640._g3642 context, List<string> typeParameters, out List<string> baseTypes)
    {
        // "interface" is replaced by "class" before the shared conversion, which then treats every
        // base as an interface.
        line = _g3033.ElvaLin_g3081(line, "interface", "class", false, true);

        string baseClassName;
        int baseClassArity;
        bool hasInterfaces;
        bool isStaticOrAbstract;
        ConvertTypeDeclaration(ref line, false, context, typeParameters, out baseClassName, out baseClassArity, out hasInterfaces, out isStaticOrAbstract, out baseTypes);


        RemoveAccessModifier(ref line);
    }

    /// <summary>
    /// Shared by class, struct and interface declarations. It removes partial, adds an access
    /// modifier (the internal form when _g3674._g3499.ElvaLin_g2646 is set), and removes a hiding
    /// modifier. It then splits the header into declaration, name, base list and constraints, and
    /// rebuilds it as "declaration(bases):" without the constraints. For classes, the first base
    /// decides whether there is a base class. baseTypes receives interface entries with their type
    /// arguments intact, while the Python base list loses them.
    /// </summary>
    private static void ConvertTypeDeclaration(ref string line, bool isClass, _g3640._g3642 context, List<string> typeParameters, out string baseClassName, out int baseClassArity, out bool hasInterfaces, out bool isStaticOrAbstract, out List<string> baseTypes)
    {
        baseClassName = "";
        baseClassArity = 0;
        hasInterfaces = false;
        isStaticOrAbstract = false;
        baseTypes = new List<string>();



        line = _g3033.ElvaLin_g3081(line, "partial ", "", false, true);
        EnsureAccessModifier(ref line, _g3674._g3499.ElvaLin_g2646);
        RemoveShadowingModifier(ref line);

        if (isClass)
        {
            // _g610._g654 marks the class only when ElvaLin_g2646 is set; _g610._g652 always marks
            // it.
            if (_g3674._g3499.ElvaLin_g2646 && _g3033._g3087(line, _g610._g654, 0, true) > -1)
                isStaticOrAbstract = true;

            if (_g3033._g3087(line, _g610._g652, 0, true) > -1)
                isStaticOrAbstract = true;
        }



        string declaration, typeName, baseList, constraints;
        ElvaLin_g1386._g1440(line, out declaration, out typeName, out baseList, out constraints);

        line = declaration;

        string baseText = "";
        if (baseList.Length > 0)
        {
            if (isClass)
            {
                string[] baseNames = _g3033._g3083(baseList, ',', false);

                string firstBase = baseNames[0].Trim();

                string firstBaseName;
                int arity = 0;

                // The arity comes from the trailing type-argument list through _g2270._g2279. The
                // name before '<' is used for the interface check.
                if (_g1128._g1133(firstBase, '>'))
                {
                    int angleIndex = _g472._g485(firstBase, firstBase.Length - 1);
                    if (angleIndex > -1)
                    {
                        arity = _g2270._g2279(firstBase.Substring(angleIndex));
                        firstBaseName = firstBase.Substring(0, angleIndex).TrimEnd();
                    }
                    else
                        firstBaseName = firstBase;
                }
                else
                    firstBaseName = firstBase;



                // If ElvaLin_g1386._g252 accepts the first base with its arity, every base is
                // listed as an interface. IDisposable becomes "Disposable" and its helper is
                // requested, and all bases go into baseTypes.
                if (ElvaLin_g1386._g252(firstBaseName, arity))
                {
                    hasInterfaces = true;

                    for (int baseIndex = 0; baseIndex < baseNames.Length; baseIndex++)
                    {
                        if (baseIndex > 0)
                            baseText += ", ";

                        string baseName = RemoveTypeArguments(baseNames[baseIndex].Trim());

                        if (baseName == "System.IDisposable" || baseName == "IDisposable")
                        {
                            baseName = "Disposable";
                            _g3607._g3617(ElvaLin_g3606.DisposableInterface);
                        }

                        baseText += baseName;
                    }

                    baseTypes.Add(firstBase);

                    for (int baseIndex = 1; baseIndex < baseNames.Length; baseIndex++)
                        baseTypes.Add(baseNames[baseIndex].Trim());
                }
                else
                {
                    // Otherwise the first base is the base class. "class Foo : Bar<int, string>,
                    // IDisposable" gives baseClassName "Bar<int, string>", bases text "Bar,
                    // Disposable" and baseTypes ["IDisposable"]. hasInterfaces is set only when
                    // there is more than one base.
                    hasInterfaces = baseNames.Length > 1;

                    baseClassName = firstBase;
                    baseClassArity = arity;
                    baseText = RemoveTypeArguments(baseClassName);

                    if (hasInterfaces)
                    {
                        for (int baseIndex = 1; baseIndex < baseNames.Length; baseIndex++)
                        {
                            baseText += ", ";

                            string interfaceName = RemoveTypeArguments(baseNames[baseIndex].Trim());

                            if (interfaceName == "System.IDisposable" || interfaceName == "IDisposable")
                            {
                                interfaceName = "Disposable";
                                _g3607._g3617(ElvaLin_g3606.DisposableInterface);
                            }

                            baseText += interfaceName;

                            baseTypes.Add(baseNames[baseIndex].Trim());
                        }

                    }
                }
            }
            else
            {
                // Non-class declarations list every base without type arguments, set
                // hasInterfaces, and do not map IDisposable.
                string[] baseNames = _g3033._g3083(baseList, ',', false);

                for (int baseIndex = 0; baseIndex < baseNames.Length; baseIndex++)
                {
                    if (baseIndex > 0)
                        baseText += ", ";

                    string baseName = RemoveTypeArguments(baseNames[baseIndex].Trim());

                    baseText += baseName;
                }

                hasInterfaces = true;
            }

            // The joined base text is passed through _g355.ElvaLin_g361 before any Generic entry
            // is added.
            _g355.ElvaLin_g361(ref baseText);
        }



        // With annotations on, type parameters become a trailing "Generic[T, U]" base and
        // context.ElvaLin_g3651._g800 is called, so context must not be null in that case.
        if (Options._g2362._g2368 && typeParameters != null && typeParameters.Count > 0)
        {
            if (baseText.Length > 0)
                baseText += ", ";

            baseText += "Generic[";

            for (int parameterIndex = 0; parameterIndex < typeParameters.Count; parameterIndex++)
            {
                if (parameterIndex > 0)
                    baseText += ", ";

                baseText += typeParameters[parameterIndex];
            }

            baseText += "]";

            context.ElvaLin_g3651._g800();
        }



        // Parentheses are added only when there is at least one base; otherwise only ':' is
        // appended.
        if (baseText.Length > 0)
            line = line + "(" + baseText + ")";

        line = line + ":";
        _g3033._g3089(ref line);


    }

    /// <summary>
    /// Cuts a trailing type-argument list, so "List&lt;int&gt;" gives "List". Names that do not end
    /// in '&gt;', or whose '&gt;' has no matching '&lt;', come back unchanged.
    /// </summary>
    private static string RemoveTypeArguments(string typeName)
    {
        if (_g1128._g1133(typeName, '>'))
        {
            int angleIndex = _g472._g503(typeName, typeName.Length - 1);
            if (angleIndex > -1)
                return typeName.Substring(0, angleIndex).TrimEnd();
            else
                return typeName;
        }
        else
            return typeName;
    }

    /// <summary>
    /// Rewrites each use of every ref parameter to its wrapper value field, so "count" becomes
    /// "count." plus RefArgValueFieldName.
    /// </summary>
    public static void ReplaceRefParameterUses(ref string line, List<string> refParameters)
    {
        foreach (string parameter in refParameters)
            line = _g3033.ElvaLin_g3081(line, parameter, parameter + "." + HelperClasses.RefArgValueFieldName, true, true);
    }

    /// <summary>
    /// Same rewrite for out parameters, using OutArgValueFieldName.
    /// </summary>
    public static void ReplaceOutParameterUses(ref string line, List<string> outParameters)
    {
        foreach (string parameter in outParameters)
            line = _g3033.ElvaLin_g3081(line, parameter, parameter + "." + HelperClasses.OutArgValueFieldName, true, true);
    }

    /// <summary>
    /// Builds a temporary name for a ref wrapper. The base is the last dotted segment ("a.b.total"
    /// gives "total"), the whole text when there is no dot or the dot is last, or "Object" when
    /// useVariableName is false. nameCounts counts per base: the first call returns
    /// "temp_ref_total" and the second "temp_ref_total2".
    /// </summary>
    private static string GetTempRefName(string variableName, bool useVariableName, Dictionary<string, int> nameCounts)
    {
        string baseName;
        if (useVariableName)
        {
            int dotIndex = variableName.LastIndexOf('.');

            if (dotIndex > -1 && dotIndex < variableName.Length - 1)
                baseName = variableName.Substring(dotIndex + 1);
            else
                baseName = variableName;
        }
        else
            baseName = "Object";

        if (nameCounts.ContainsKey(baseName))
            nameCounts[baseName]++;
        else
            nameCounts.Add(baseName, 1);

        return TempRefPrefix + baseName + (nameCounts[baseName] != 1 ? nameCounts[baseName].ToString() : "");
    }

    /// <summary>
    /// Same scheme for out wrappers with "temp_out_", counted in the dictionary the caller passes
    /// for out names.
    /// </summary>
    private static string GetTempOutName(string variableName, bool useVariableName, Dictionary<string, int> nameCounts)
    {
        string baseName;
        if (useVariableName)
        {
            int dotIndex = variableName.LastIndexOf('.');

            if (dotIndex > -1 && dotIndex < variableName.Length - 1)
                baseName = variableName.Substring(dotIndex + 1);
            else
                baseName = variableName;
        }
        else
            baseName = "Object";

        if (nameCounts.ContainsKey(baseName))
            nameCounts[baseName]++;
        else
            nameCounts.Add(baseName, 1);

        return TempOutPrefix + baseName + (nameCounts[baseName] != 1 ? nameCounts[baseName].ToString() : "");
    }

    /// <summary>
    /// Replaces one ref or out argument with a temporary wrapper. A wrapper declaration from
    /// RefObjectClassName (holding the argument) or OutObjectClassName is converted and inserted
    /// before the statement, and the argument becomes the temporary name, e.g. "temp_ref_total".
    /// Unless noAssignBack is set, a copy-back "total = temp.&lt;value field&gt;;" is placed after
    /// the statement. Case lines, switch and other blocks, and plain non-identifiers are returned
    /// with only a value-field suffix removed.
    /// </summary>
    public static void ConvertRefOutArgument(ref string argument, string originalArgument, ref string line, StringBuilder output
        , List<string> lines, ref int lineIndex, bool isRef, bool isOut, Dictionary<string, int> refNameCounts, Dictionary<string, int> outNameCounts
        , ref bool linesInserted, ref bool linesAppended, ref List<string> deferredLines)
    {
        _g2752 blockType = _g2753._g2834(line);

        // An argument ending in the ref value field is a wrapped ref parameter. The suffix is
        // removed, and a ref argument then passes the wrapper itself without a temporary.
        if (_g1128.ElvaLin_g1136(argument, "." + HelperClasses.RefArgValueFieldName))
        {
            argument = argument.Substring(0, argument.Length - (".".Length + HelperClasses.RefArgValueFieldName.Length));

            if (isRef)
                return;
        }

        // The same applies for the out value field. A ref argument that is an out value gets a ref
        // wrapper built from that out value field.
        bool isOutValue = _g1128.ElvaLin_g1136(argument, "." + HelperClasses.OutArgValueFieldName);

        if (isOutValue)
        {
            argument = argument.Substring(0, argument.Length - (".".Length + HelperClasses.OutArgValueFieldName.Length));

            if (isOut)
                return;
        }

        // No wrapper is made when App._g0 starts with "case".
        if (_g3033._g3063(App._g0, 0, "case", true, false, true))
            return;

        // When App._g0 starts with "} while", copy-back lines go into deferredLines, created on
        // first use, instead of being appended after the statement.
        bool isDoWhileEnd = _g3033._g3063(App._g0, 0, "} while", true, false, true);

        if (blockType == _g2752.SwitchBlock || blockType == _g2752.OtherBlock)
            return;

        bool noAssignBack, isPropertyAccess, isMemberAccess;
        // _g3782 classifies the original argument text, keyword included, and the three flags
        // decide whether a wrapper is needed and whether it is copied back.
        _g3777._g3499._g3782(originalArgument, out noAssignBack, out isPropertyAccess, out isMemberAccess);

        if (!_g2298._g2303(argument) && !noAssignBack && !isPropertyAccess && !isMemberAccess)
            return;

        string tempName = "";
        string tempDeclaration = "";

        if (isRef)
        {
            tempName = GetTempRefName(argument, _g2298._g2303(argument), refNameCounts);

            if (isOutValue)
                tempDeclaration = tempName + " = " + HelperClasses.RefObjectClassName + "(" + argument + "." + HelperClasses.OutArgValueFieldName + ");";
            else
                tempDeclaration = tempName + " = " + HelperClasses.RefObjectClassName + "(" + argument + ");";
        }
        else if (isOut)
        {
            tempName = GetTempOutName(argument, _g2298._g2303(argument), outNameCounts);

            tempDeclaration = tempName + " = " + HelperClasses.OutObjectClassName + "();";
        }

        // The C# wrapper declaration is converted before it is inserted.
        tempDeclaration = _g3640._g3664(tempDeclaration, true, null, false);

        // Placed according to blockType. linesInserted tells the caller that lines and positions
        // have moved.
        _g2753._g2835(ref line, blockType, output, tempDeclaration, lines, lineIndex, ref linesInserted, "", "");

        string newArgument = tempName;

        // When noAssignBack is set, no copy-back statement is produced.
        if (!noAssignBack)
        {
            string assignBack;
            if (isRef)
                assignBack = argument + " = " + tempName + "." + HelperClasses.RefArgValueFieldName + ";";
            else
                assignBack = argument + " = " + tempName + "." + HelperClasses.OutArgValueFieldName + ";";

            if (isDoWhileEnd)
            {
                if (deferredLines == null)
                    deferredLines = new List<string>();

                deferredLines.Add(_g3033._g3055(line) + assignBack);
            }
            else
                _g2753.ElvaLin_g2836(ref line, blockType, lines, lineIndex, assignBack, ref linesAppended, true);
        }

        argument = newArgument;
    }

    /// <summary>
    /// Handles member access or calls directly on an object creation, such as "new Foo().Bar()".
    /// For each hit of _g2378._g2414 followed by a type name and an argument list, _g2753._g2809
    /// measures the creation. A _g3743 converter for the type then rewrites that span, and is told
    /// whether a method call follows. Lines without '.' return at once.
    /// </summary>
    public static void ConvertObjectCreations(ref string line, List<string> lines, int lineIndex)
    {
        if (line.IndexOf('.') == -1)
            return;

        int newIndex = -1;

        while ((newIndex = _g3033._g3087(line, _g2378._g2414, newIndex + 1, true)) > -1)
        {
            if (App._g62)
                return;

            int afterNew = newIndex + _g2378._g2414.Length;

            // A hit at the very end of the line, or followed by '(' or '=', has no type name to
            // convert.
            if (afterNew == line.Length)
                continue;

            char nextChar = _g3033._g3102(line, afterNew);

            switch (nextChar)
            {
                case '(':
                case '=':
                    continue;
            }

            // The type name is read one character after the keyword, which skips the separator.
            string typeName = _g2298._g2308(line, afterNew + 1);
            if (typeName.Length == 0)
                continue;

            int openParen = line.IndexOf('(', newIndex);
            if (openParen == -1)
                continue;

            int typeEnd = _g1128._g1139(line, typeName, afterNew + 1) + typeName.Length;

            char charAfterType = _g3033._g3102(line, typeEnd);

            string typeArguments;
            int argumentsStart;
            if (charAfterType == '<')
            {
                int openAngle = line.IndexOf('<', typeEnd);
                int closeAngle = _g472._g502(line, openAngle);
                // Type arguments must be followed at once by '('; otherwise the hit is skipped.
                if (_g3033._g3102(line, closeAngle + 1) != '(')
                    continue;

                argumentsStart = line.IndexOf('(', closeAngle + 1);
                typeArguments = line.Substring(openAngle, 1 + closeAngle - openAngle);
            }
            else
            {
                if (charAfterType != '(')
                    continue;

                argumentsStart = openParen;
                typeArguments = "";
            }

            int creationStart, creationEnd;
            if (!_g2753._g2809(ref line, ref newIndex, ref argumentsStart, out creationStart, out creationEnd))
                continue;

            _g3743 converter = new _g3743(typeName, typeArguments, "", new ElvaLin_g1031(), false);

            int afterCreation = creationEnd + 1;

            // The member is read one character past the creation, i.e. past the '.'. "new
            // Foo().Bar(" counts as a method call and "new Foo().Name" does not.
            string memberName = _g2298._g2308(line, afterCreation + 1);
            int afterMember = afterCreation + 1 + memberName.Length;

            bool isMethodCall = afterMember < line.Length && _g3033._g3102(line, afterMember) == '(';

            converter._g3773(ref line, isMethodCall, ref creationStart, ref afterCreation, "", lines, ref lineIndex);
        }




    }

    /// <summary>
    /// Rewrites ++ and -- on a property as plain assignments. A statement that is only "x.P++;" or
    /// "++x.P;" becomes "x.P = x.P + 1;" directly. Otherwise the operator is found after the name
    /// or before the qualifier and removed. The assignment is then inserted before the statement
    /// for prefix forms or appended after it for postfix forms. qualifierStart, nameStart and
    /// nameEnd are updated for the caller. Several such operators on one line, or blocks that
    /// cannot be split, are reported and left unchanged.
    /// </summary>
    public static void ConvertPropertyIncrementDecrement(ref string line, string propertyName, ref int qualifierStart, ref int nameStart, ref int nameEnd, string qualifier, bool checkIncrement, bool checkDecrement, List<string> lines, ref int lineIndex, StringBuilder output)
    {
        if (!checkIncrement && !checkDecrement)
            return;

        string qualifierPrefix;
        if (qualifier.Length > 0)
            qualifierPrefix = qualifier + ".";
        else
            qualifierPrefix = "";

        string indent = _g3033._g3055(line);

        bool isPrefixIncrement;
        if (checkIncrement)
        {
            // Compares _g1128._g1129 of the line with the exact statement texts. "obj.Count++;" or
            // "++obj.Count;" qualifies, but "a = obj.Count++;" does not.
            if (_g1128._g1129(line) == qualifierPrefix + propertyName + "++;" || _g1128._g1129(line) == "++" + qualifierPrefix + propertyName + ";")
            {
                isPrefixIncrement = _g3033._g3063(line, 0, "++", true, true, true);
                line = indent + qualifierPrefix + propertyName + " = " + qualifierPrefix + propertyName + " + 1;";

                // Only the prefix form recomputes the positions in the rebuilt line; the postfix
                // form leaves them unchanged.
                if (isPrefixIncrement)
                {
                    if (qualifierPrefix.Length > 0)
                    {
                        qualifierStart = _g3033._g3087(line, qualifierPrefix, 0, true);
                        nameStart = _g1128._g1139(line, propertyName, qualifierStart + qualifierPrefix.Length);
                    }
                    else
                    {
                        qualifierStart = _g3033._g3087(line, propertyName, 0, true);
                        nameStart = qualifierStart;
                    }

                    nameEnd = nameStart + propertyName.Length;
                }

                return;
            }
        }

        bool isPrefixDecrement;
        if (checkDecrement)
        {
            if (_g1128._g1129(line) == qualifierPrefix + propertyName + "--;" || _g1128._g1129(line) == "--" + qualifierPrefix + propertyName + ";")
            {
                isPrefixDecrement = _g3033._g3063(line, 0, "--", true, true, true);
                line = indent + qualifierPrefix + propertyName + " = " + qualifierPrefix + propertyName + " - 1;";

                if (isPrefixDecrement)
                {
                    if (qualifierPrefix.Length > 0)
                    {
                        qualifierStart = _g3033._g3087(line, qualifierPrefix, 0, true);
                        nameStart = _g1128._g1139(line, propertyName, qualifierStart + qualifierPrefix.Length);
                    }
                    else
                    {
                        qualifierStart = _g3033._g3087(line, propertyName, 0, true);
                        nameStart = qualifierStart;
                    }

                    nameEnd = nameStart + propertyName.Length;
                }

                return;
            }
        }

        bool isPostIncrement = false;
        bool isPreIncrement = false;
        bool isPostDecrement = false;
        bool isPreDecrement = false;

        bool isIncrement = false;

        int operatorIndex = -1;



        // Checked in order: postfix ++, postfix --, prefix ++, prefix --. The first match decides.
        if (checkIncrement && _g3033._g3063(line, nameStart + propertyName.Length, "++", false, true, true))
        {
            operatorIndex = nameStart + propertyName.Length;
            isPostIncrement = true;
            isIncrement = true;
        }
        else if (checkDecrement && _g3033._g3063(line, nameStart + propertyName.Length, "--", false, true, true))
        {
            operatorIndex = nameStart + propertyName.Length;
            isPostDecrement = true;
        }
        else if (checkIncrement && _g3033._g3064(line, qualifierStart - 1, "++", false, true, true))
        {
            operatorIndex = qualifierStart - "++".Length;
            isPreIncrement = true;
            isIncrement = true;
        }
        else if (checkDecrement && _g3033._g3064(line, qualifierStart - 1, "--", false, true, true))
        {
            operatorIndex = qualifierStart - "--".Length;
            isPreDecrement = true;
        }

        if (!(isPostIncrement || isPostDecrement || isPreIncrement || isPreDecrement))
            return;

        // Counts all four operator forms on the line. More than one use is reported and nothing is
        // changed.
        if ((_g3033._g3099(line, qualifierPrefix + propertyName + "++") + _g3033._g3099(line, "++" + qualifierPrefix + propertyName) + _g3033._g3099(line, qualifierPrefix + propertyName + "--") + _g3033._g3099(line, "--" + qualifierPrefix + propertyName)) > 1)
        {
            _g2454._g2477(_g543.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties);
            return;
        }

        _g2752 blockType = _g2753._g2834(line);

        // Postfix forms in do-while or switch blocks, and any form in other blocks, are reported
        // instead of converted.
        if ((blockType == _g2752.DoWhileBlock && (isPostIncrement || isPostDecrement)) || (blockType == _g2752.SwitchBlock && (isPostIncrement || isPostDecrement)) || blockType == _g2752.OtherBlock)
        {
            _g2454._g2477(_g543.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements);
            return;
        }

        // Removes the two operator characters. For example, "a = obj.Count++ * 2;" becomes "a =
        // obj.Count * 2;" and "obj.Count = obj.Count + 1;" is appended after it.
        line = line.Remove(operatorIndex, 2);

        if (isPreIncrement || isPreDecrement)
        {
            // A prefix operator sat before the qualifier, so removing it moves both positions two
            // places left. "++obj.Count" at the start of a line goes from qualifierStart 2 to 0.
            nameStart = nameStart - 2;
            qualifierStart = qualifierStart - 2;
            nameEnd = nameStart + propertyName.Length;
        }

        string assignment = qualifierPrefix + propertyName + " = " + qualifierPrefix + propertyName + " " + (isIncrement ? "+" : "-") + " 1;";

        if (isPreIncrement || isPreDecrement)
        {
            assignment = _g3640._g3664(assignment, true, null, false);

            bool inserted = false;
            _g2753._g2835(ref line, blockType, output, assignment, lines, lineIndex, ref inserted, assignment, "");

            // When lines were inserted, the name is found again in the changed line and the
            // qualifier is moved by the same amount.
            if (inserted)
            {
                int previousNameStart = nameStart;
                nameStart = _g3033.ElvaLin_g3086(line, propertyName, 0, false, true);
                qualifierStart = qualifierStart + (nameStart - previousNameStart);
                nameEnd = nameStart + propertyName.Length;
                return;
            }
        }
        else if (isPostIncrement || isPostDecrement)
        {
            bool appended = false;
            _g2753.ElvaLin_g2836(ref line, blockType, lines, lineIndex, assignment, ref appended, true);

            // After an append, the name is located again. If it is gone, the positions stay as
            // they were.
            if (appended)
            {
                int previousNameStart = nameStart;
                nameStart = _g3033.ElvaLin_g3086(line, propertyName, 0, false, true);

                if (nameStart == -1)
                    return;

                qualifierStart = qualifierStart + (nameStart - previousNameStart);
                nameEnd = nameStart + propertyName.Length;
            }

        }
    }

    /// <summary>
    /// Converts object initializers of the form "new T(...) { A = 1, B = 2 }". For a named type
    /// whose entries are all plain assignments, the creation keeps only its constructor call, and
    /// each entry becomes its own line after the statement. Known members are set through setter
    /// calls and others are assigned directly. Without an assignment target, a temporary from
    /// _g3385._g3410 holds the object and the rest of the statement follows on a new line.
    /// Anonymous "new { ... }" objects get a generated class written to output.
    /// </summary>
    public static void ConvertObjectInitializers(ref string line, List<string> lines, ref int lineIndex, StringBuilder output, _g3640._g3642 context, bool skipAnonymousTypes)
    {
        int newIndex = -1;
        while ((newIndex = _g3033._g3087(line, _g610._g639, newIndex + 1, true)) > -1)
        {
            if (App._g62)
                return;

            string beforeNew = line.Substring(0, newIndex).Trim();
            bool isAssignment;
            string targetName;
            // A target exists only when the text before the keyword ends with '=' and contains no
            // '('. "p = new Point {...}" gives target "p"; "Foo(new Point {...})" gives none.
            if (_g1128._g1133(beforeNew, '=') && beforeNew.IndexOf('(') == -1)
            {
                targetName = _g2298._g2305(beforeNew.TrimEnd('=', ' '), -1);
                isAssignment = targetName.Length > 0;
            }
            else
            {
                targetName = "";
                isAssignment = false;
            }

            string typeName = "";
            string typeArguments = "";
            string initializerText = "";
            string constructorArguments = "";

            // _g2753._g2783 supplies the initializer brace. A creation without one is passed over.
            int openBrace = _g2753._g2783(line, newIndex);
            int closeBrace = -1;
            if (openBrace > -1)
            {
                int typeStart = newIndex + _g610._g639.Length;
                string creation = line.Substring(typeStart, openBrace - typeStart).Trim();

                // The constructor arguments are the trailing "(...)" of the creation. Without one,
                // "()" is assumed, so "new Point { X = 1 }" is handled like "new Point() { X = 1
                // }".
                if (_g1128._g1133(creation, ')'))
                {
                    int argumentsStart = _g472._g485(creation, creation.Length - 1);
                    constructorArguments = creation.Substring(argumentsStart);
                }
                else
                {
                    creation += "()";
                    constructorArguments = "()";
                }

                int parenIndex = _g472._g485(creation, creation.Length - 1);
                // A '>' right before the arguments means type arguments, which are split from the
                // name: "List<int>()" gives "List" and "<int>".
                if (_g3033._g3064(creation, parenIndex - 1, '>', true))
                {
                    int closeAngle = creation.LastIndexOf('>', parenIndex);
                    int openAngle = _g472._g485(creation, closeAngle);
                    if (openAngle > -1)
                    {
                        typeName = creation.Substring(0, openAngle).Trim();
                        typeArguments = creation.Substring(openAngle, 1 + closeAngle - openAngle);
                    }
                }
                else
                    typeName = creation.Substring(0, parenIndex).Trim();

                // An initializer brace with no match ends the conversion of the whole line.
                closeBrace = _g472._g480(line, openBrace);
                if (closeBrace > -1)
                    initializerText = _g472._g478(line, openBrace, closeBrace);
                else
                    return;

                if (initializerText.Length == 0)
                    continue;

                // An empty type name marks an anonymous object. It needs both output and context,
                // and skipAnonymousTypes turns it off.
                if (typeName.Length == 0)
                {
                    if (output == null || context == null || skipAnonymousTypes)
                        continue;

                    List<string> memberNames = new List<string>();
                    List<string> memberValues = new List<string>();
                    List<string> parameterNames = new List<string>();

                    bool isSupported = true;

                    string[] members = _g3033._g3083(initializerText, ',', false);

                    for (int memberIndex = 0; memberIndex < members.Length; memberIndex++)
                    {
                        string member = members[memberIndex].Trim();

                        int equalsIndex = member.IndexOf('=');
                        string memberName, memberValue;
                        // An entry without '=' must pass _g2298._g2303 and uses its last segment
                        // as the member name, so "p.Age" gives member "Age" with value "p.Age".
                        // Any other such entry stops anonymous-object support.
                        if (equalsIndex == -1)
                        {
                            if (_g2298._g2303(member))
                            {
                                memberName = _g2298._g2304(member, -1);
                                memberValue = member;
                            }
                            else
                            {
                                isSupported = false;
                                break;
                            }
                        }
                        else
                        {
                            // A leading '.' is trimmed from member names. Each parameter name is
                            // the member name with '_' in front.
                            memberName = member.Substring(0, equalsIndex).Trim().TrimStart('.', ' ');
                            memberValue = member.Substring(equalsIndex + 1).Trim();
                        }

                        memberNames.Add(memberName);
                        memberValues.Add(memberValue);
                        parameterNames.Add("_" + memberName);
                    }

                    if (!isSupported)
                        continue;

                    // A class name is read from _g1347._g1353 for each anonymous object.
                    string className = _g1347._g1353;

                    string classIndent = _g3033._g3055(line);
                    // Writes "class Name:" at the statement's indentation, with an __init__ that
                    // copies its underscored parameters to self. "new { Name = n, Age = a }"
                    // yields "def __init__(self, _Name, _Age):" followed by two assignments.
                    output.Append("\r\n" + classIndent + "class " + className + ":");
                    string parameterList = "";
                    string argumentList = "";
                    for (int memberIndex = 0; memberIndex < members.Length; memberIndex++)
                    {
                        if (memberIndex > 0)
                        {
                            parameterList += ", ";
                            argumentList += ", ";
                        }

                        argumentList += memberValues[memberIndex];
                        parameterList += parameterNames[memberIndex];
                    }
                    output.Append("\r\n" + classIndent + _g3385._g3397 + "def __init__(self, " + parameterList + "):");
                    for (int memberIndex = 0; memberIndex < members.Length; memberIndex++)
                        output.Append("\r\n" + classIndent + _g3385._g3397 + _g3385._g3397 + "self." + memberNames[memberIndex] + " = " + parameterNames[memberIndex]);
                    output.Append("\r\n");

                    // The assignment target is passed to _g1347._g1352.
                    if (isAssignment && targetName.Length > 0)
                        _g1347._g1352(targetName);

                    // The whole "new { ... }" text becomes a call to the generated class with the
                    // values in order, e.g. "<class>(n, a)".
                    line = _g1128._g1130(line, newIndex, 1 + closeBrace - newIndex, className + "(" + argumentList + ")");
                    continue;
                }
            }

            if (initializerText.Length == 0)
                continue;

            bool allAssignments = true;
            List<string> assignments = new List<string>();

            foreach (string part in _g3033._g3083(initializerText, ',', false))
            {
                string assignment = part.Trim();
                int equalsIndex = assignment.IndexOf('=');

                // Every entry must have an '=' outside curly brackets and no "=>". Otherwise the
                // initializer is left as written.
                if (equalsIndex > -1 && !_g472.ElvaLin_g491(assignment, equalsIndex, _g470.Curly) && !assignment.Contains("=>"))
                    assignments.Add(assignment);
                else
                {
                    allAssignments = false;
                    break;
                }
            }

            if (!allAssignments)
                continue;

            string tempName = "";
            string remainingLine = line;


            int originalNewIndex = newIndex;


            string trailing;
            // Text after the closing brace that starts with ',' outside curly brackets is kept
            // after the rebuilt creation.
            if (closeBrace + 1 < line.Length && _g3033._g3102(line, closeBrace + 1) == ',' && !_g472.ElvaLin_g491(line, closeBrace + 1, _g470.Curly))
                trailing = line.Substring(closeBrace + 1).TrimEnd(';');
            else
                trailing = "";

            // For example, "p = new Point { X = 1, Y = 2 };" becomes "p = new Point();" followed
            // by lines for X and Y such as "p.X = 1;".
            if (isAssignment)
                line = _g3033._g3055(line) + beforeNew + " new " + typeName + typeArguments + constructorArguments + trailing + ";";
            else
            {
                // Without a target, "T temp = new T();" replaces the statement, using the
                // temporary name.
                tempName = _g3385._g3410;

                line = _g3033._g3055(line) + typeName + typeArguments + " " + tempName + " = new " + typeName + typeArguments + constructorArguments + trailing + ";";
            }



            // The search resumes from the keyword in the rebuilt line, so the next hit lies past
            // the creation just handled.
            newIndex = _g3033._g3087(line, _g610._g639, 0, true);

            foreach (string memberAssignment in assignments)
            {
                int assignmentEquals = memberAssignment.IndexOf('=');

                string memberName = memberAssignment.Substring(0, assignmentEquals).Trim();


                // Members known to either registry are assigned through a setter call: _g610._g653
                // plus the member name, with the value as the argument.
                if (_g3777._g3499._g158(memberName, typeName) || _g3498._g3499._g158(memberName, typeName))
                {
                    string value = memberAssignment.Substring(assignmentEquals + 1).Trim();

                    // Each new line goes directly below the previous one, and lineIndex ends on
                    // the last inserted line.
                    lineIndex = lineIndex + 1;
                    if (isAssignment)
                        lines.Insert(lineIndex, _g3033._g3058 + targetName + "." + _g610._g653 + memberName + "(" + value + ");");
                    else
                        lines.Insert(lineIndex, _g3033._g3058 + tempName + "." + _g610._g653 + memberName + "(" + value + ");");
                }
                else
                {
                    lineIndex = lineIndex + 1;
                    if (isAssignment)
                        lines.Insert(lineIndex, _g3033._g3058 + targetName + "." + memberAssignment + ";");
                    else
                        lines.Insert(lineIndex, _g3033._g3058 + tempName + "." + memberAssignment + ";");
                }
            }

            if (!isAssignment)
            {
                // The original statement, with the creation replaced by the temporary name,
                // follows the assignments unless nothing but the temporary remains.
                remainingLine = _g1128._g1130(remainingLine, originalNewIndex, 1 + closeBrace - originalNewIndex, tempName);

                if (remainingLine.Trim().TrimEnd(';', ' ') == tempName)
                    remainingLine = "";
                else
                {
                    lineIndex = lineIndex + 1;
                    lines.Insert(lineIndex, _g3033._g3058 + remainingLine.TrimStart());
                }
            }


        }
    }



    /// <summary>
    /// Turns marked verbatim string literals back into Python strings. For each literal between the
    /// open and close marker tags, the quote, backslash and line-join markers are restored. Quote
    /// runs that reach the end of the content, or are longer than two, are backslash-escaped. The
    /// literal becomes the content in triple quotes only when _g3033._g3055 of the content, with
    /// leading '\r' trimmed, is empty. If any literal was found, "\r\n" + concatenations get a real
    /// line break after the '+'.
    /// </summary>
    public static void ConvertVerbatimStrings(ref string line)
    {
        bool found = false;

        int openTagIndex = -1;
        while ((openTagIndex = _g1128._g1139(line, "\"DorbevoTempVerbatimOpenTag", openTagIndex + 1)) > -1)
        {
            if (App._g62)
                return;

            found = true;

            // A missing close tag or closing quote ends processing of the line.
            int closeTagIndex = _g1128._g1139(line, "DorbevoTempVerbatimCloseTag", openTagIndex + "DorbevoTempVerbatimOpenTag".Length);
            if (closeTagIndex == -1)
                break;

            int closingQuote = _g1128._g1139(line, "\"", closeTagIndex);
            if (closingQuote == -1)
                break;

            // The content starts after the opening quote and open tag and stops at the close tag.
            int contentStart = openTagIndex + "\"".Length + "DorbevoTempVerbatimOpenTag".Length;
            string content = line.Substring(contentStart, closeTagIndex - contentStart);

            content = content.Replace("DorbevoTempVerbatimDoubleQuote", "\"");

            int quoteIndex = -1;
            while (quoteIndex < content.Length && (quoteIndex = content.IndexOf('\"', quoteIndex + 1)) > -1)
            {
                // Counts the run of consecutive quotes that starts at quoteIndex.
                int quoteCount = 1;
                for (int index = quoteIndex + 1; index < content.Length; index++)
                {
                    if (content[index] != '\"')
                        break;
                    else
                        quoteCount++;
                }

                // A run that reaches the end of the content is escaped, and the scan stops there.
                if (quoteIndex + quoteCount == content.Length)
                {
                    content = _g1128._g1130(content, quoteIndex, quoteCount, _g3033._g3110(quoteCount, "\\\""));
                    break;
                }
                else if (quoteCount > 2)
                {
                    // Runs of three or more are escaped, since three quotes would end a
                    // triple-quoted string. The index then moves by twice the run length, the
                    // length of the escaped text.
                    content = _g1128._g1130(content, quoteIndex, quoteCount, _g3033._g3110(quoteCount, "\\\""));
                    quoteIndex = quoteIndex + quoteCount * 2;
                }
                else
                    quoteIndex = quoteIndex + quoteCount;
            }

            // Backslash markers become two backslashes, and line-join markers become a CR LF pair.
            content = content.Replace("DorbevoTempVerbatimBackslash", "\\\\");
            content = content.Replace("DorbevoTempVerbatimStringLiteralLineJoin", "\r\n");

            if (_g3033._g3055(content.TrimStart('\r')).Length == 0)
                line = _g1128._g1130(line, openTagIndex, 1 + closingQuote - openTagIndex, "\"\"\"" + content + "\"\"\"");
        }

        if (found)
            line = line.Replace("\"\\r\\n\" + ", "\"\\r\\n\" + \r\n");
    }

    /// <summary>
    /// Maps TryParse calls on the built-in boolean and numeric types to the TryParse helper class,
    /// covering keyword, short and System.-qualified spellings. bool maps to try_parse_bool, float
    /// and double to try_parse_float, and every integer type to try_parse_int. If the helper name
    /// then appears on the line, both the TryParse helper and the OutObject helper are requested
    /// through _g3607._g3617.
    /// </summary>
    public static void ConvertTryParseCalls(ref string line)
    {
        string helperPrefix = HelperClasses.TryParseHelperClassName + ".";

        line = _g3033.ElvaLin_g3081(line, "bool.TryParse", helperPrefix + "try_parse_bool", true, true);
        line = _g3033.ElvaLin_g3081(line, "Boolean.TryParse", helperPrefix + "try_parse_bool", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.Boolean.TryParse", helperPrefix + "try_parse_bool", true, true);

        // float and double share one helper. uint, byte, sbyte, short, ushort, long and ulong all
        // share the integer helper, with no distinction by range.
        line = _g3033.ElvaLin_g3081(line, "float.TryParse", helperPrefix + "try_parse_float", true, true);
        line = _g3033.ElvaLin_g3081(line, "Single.TryParse", helperPrefix + "try_parse_float", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.Single.TryParse", helperPrefix + "try_parse_float", true, true);
        line = _g3033.ElvaLin_g3081(line, "double.TryParse", helperPrefix + "try_parse_float", true, true);
        line = _g3033.ElvaLin_g3081(line, "Double.TryParse", helperPrefix + "try_parse_float", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.Double.TryParse", helperPrefix + "try_parse_float", true, true);

        line = _g3033.ElvaLin_g3081(line, "int.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "Int32.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.Int32.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "uint.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "UInt32.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.UInt32.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "byte.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "Byte.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.Byte.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "sbyte.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "SByte.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.SByte.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "short.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "Int16.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.Int16.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "ushort.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "UInt16.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.UInt16.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "long.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "Int64.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.Int64.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "ulong.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "UInt64.TryParse", helperPrefix + "try_parse_int", true, true);
        line = _g3033.ElvaLin_g3081(line, "System.UInt64.TryParse", helperPrefix + "try_parse_int", true, true);

        if (_g1128._g1139(line, HelperClasses.TryParseHelperClassName) > -1)
        {
            _g3607._g3617(ElvaLin_g3606.TryParseHelper);
            _g3607._g3617(ElvaLin_g3606.OutObject);
        }
    }

    /// <summary>
    /// Rewrites "is" expressions, finding hits from the end of the line backwards so that rewriting
    /// a later hit keeps earlier positions valid. A " not" after the keyword is noted and removed.
    /// Values accepted by _g3777._g3499._g954 become "==" or "!=", patterns accepted by
    /// ElvaLin_g1386._g1392 are kept, and _g610._g640 becomes "==" or "is not". Type tests become
    /// "isinstance(operand, T)", or "!(isinstance(...))" when negated. A declared pattern variable,
    /// as in "o is Foo f", is split into its own declaration where possible.
    /// </summary>
    public static void ConvertIsOperator(ref string line, StringBuilder output, List<string> lines, int lineIndex, _g3640._g3642 context)
    {
        int isIndex = line.Length;

        // Each search starts one position before the previous hit, and the loop stops once isIndex
        // reaches 0.
        while (isIndex > 0 && (isIndex = _g3033._g3090(line, "is", isIndex - 1, true)) > -1)
        {
            if (App._g62)
                return;

            int afterIs = isIndex + "is".Length;

            bool isNegated;
            if (_g3033._g3063(line, afterIs, " not", false, false, true))
            {
                isNegated = true;
                line = line.Remove(afterIs, " not".Length);
            }
            else
                isNegated = false;

            if (line[afterIs] != ' ')
                line = line.Insert(afterIs, " ");

            string pattern = _g2753.ElvaLin_g2816(line, afterIs, ElvaLin_g2751.None);
            // An empty pattern leaves the text alone, and the " not" taken out earlier is put
            // back.
            if (pattern.Length == 0)
            {
                if (isNegated)
                    line = line.Insert(afterIs, " not");
            }
            else if (_g3777._g3499._g954(pattern))
            {
                if (isNegated)
                    line = _g1128._g1130(line, isIndex, "is".Length, "!=");
                else
                    line = _g1128._g1130(line, isIndex, "is".Length, "==");
            }
            else if (ElvaLin_g1386._g1392(pattern))
            {
                if (isNegated)
                    line = line.Insert(afterIs, " not");
            }
            else if (pattern.Trim() == _g610._g640)
            {
                if (isNegated)
                    line = _g1128._g1130(line, isIndex, "is".Length, "is not");
                else
                    line = _g1128._g1130(line, isIndex, "is".Length, "==");
            }
            else
            {
                string typeName = pattern;
                // When App.ElvaLin_g6 is set, the type name is passed to _g317._g320.
                if (App.ElvaLin_g6)
                    _g317._g320(typeName.Trim());

                int typeIndex = _g1128._g1139(line, typeName, afterIs);
                string operand = _g2753._g2815(line, isIndex, ElvaLin_g2751.None);

                // When the operand is _g610._g640, the test becomes "==" or "is not" instead of
                // isinstance.
                if (operand.Trim() == _g610._g640)
                {
                    if (isNegated)
                        line = _g1128._g1130(line, isIndex, "is".Length, "is not");
                    else
                        line = _g1128._g1130(line, isIndex, "is".Length, "==");
                }
                else
                {
                    int operandIndex;

                    int typeEnd = typeIndex + typeName.Length;

                    if (typeEnd < line.Length)
                    {
                        string patternVariable = _g2298._g2308(line, typeEnd);

                        // A word after the type that _g2378._g2407 does not accept is a pattern
                        // variable. Splitting it off needs lines, a valid index, and a statement
                        // that does not start with _g610._g668.
                        if (patternVariable.Length > 0 && !_g2378._g2407(patternVariable))
                        {
                            bool handled = false;

                            if (lines != null && lineIndex > -1)
                            {
                                string operandText = _g2753._g2815(line, isIndex, ElvaLin_g2751.None).Trim();
                                if (operandText.Length > 0 && !_g3033._g3063(line, 0, _g610._g668, true, true, true))
                                {
                                    _g2752 blockType = _g2753._g2834(line);
                                    int variableIndex = _g1128._g1139(line, patternVariable, typeEnd);
                                    int variableEnd = variableIndex + patternVariable.Length;

                                    // In the simple case, the statement is outside any block, the
                                    // variable is not used again later on the line, and the
                                    // statement is not a return. The variable is then removed from
                                    // the test, and "Foo f = (Foo)o;" is passed to
                                    // _g2753.ElvaLin_g2836.
                                    if (blockType == _g2752.NoBlock && _g3033._g3087(line, patternVariable, variableEnd, true) == -1 && !_g3033._g3063(line, 0, "return", true, false, true))
                                    {
                                        line = line.Remove(variableIndex, patternVariable.Length);

                                        string declaration = typeName + " " + patternVariable + " = (" + typeName + ")" + operandText + ";";
                                        bool inserted = false;
                                        _g2753.ElvaLin_g2836(ref line, blockType, lines, lineIndex, declaration, ref inserted, false);
                                        handled = true;
                                    }
                                    else
                                    {
                                        // Otherwise a flag named by _g3385._g3410 holds the test.
                                        // "bool flag = o is Foo;" (or "!(o is Foo)" when negated)
                                        // is converted and inserted, then "Foo f = flag ? (Foo)o :
                                        // null;" follows, and "o is Foo f" on the line is replaced
                                        // by the flag name.
                                        string flagName = _g3385._g3410;

                                        string flagDeclaration;

                                        if (isNegated)
                                            flagDeclaration = "bool " + flagName + " = !(" + operand.Trim() + " is " + typeName + ");";
                                        else
                                            flagDeclaration = "bool " + flagName + " = " + operand.Trim() + " is " + typeName + ";";

                                        string convertedFlag = _g3640._g3664(flagDeclaration, true, null, false);

                                        bool inserted = false;
                                        _g2753._g2835(ref line, blockType, output, convertedFlag, lines, lineIndex, ref inserted, "", "");

                                        // If the flag line was inserted, _g3523 and _g3522 are
                                        // called on the current block in context._g3644 and an
                                        // IfBlock at the line's indentation is pushed. context
                                        // must therefore not be null here.
                                        if (inserted)
                                        {
                                            context._g3644.Peek()._g3523();
                                            context._g3644.Peek()._g3522();

                                            context._g3644.Push(new _g3517(ElvaLin_g3516.IfBlock, _g3033._g3055(line)));
                                        }

                                        // The variable declaration is inserted as if outside any
                                        // block.
                                        blockType = _g2752.NoBlock;

                                        string variableDeclaration;

                                        if (isNegated)
                                            variableDeclaration = typeName + " " + patternVariable + " = " + flagName + " ? null : (" + typeName.Trim() + ")" + operandText + ";";
                                        else
                                            variableDeclaration = typeName + " " + patternVariable + " = " + flagName + " ? (" + typeName.Trim() + ")" + operandText + " : null;";

                                        variableDeclaration = _g3640._g3664(variableDeclaration, true, null, false);

                                        _g2753._g2835(ref line, blockType, output, variableDeclaration, lines, lineIndex, ref inserted, "", "");

                                        operandIndex = _g1128.ElvaLin_g1141(line, operand.Trim(), isIndex);
                                        variableIndex = _g1128._g1139(line, patternVariable, typeEnd);
                                        variableEnd = variableIndex + patternVariable.Length;
                                        line = _g1128._g1130(line, operandIndex, variableEnd - operandIndex, flagName);

                                        string patternTypeName;
                                        string patternTypeArguments, patternArrayRank;
                                        _g2753._g2792(typeName, out patternTypeName, out patternTypeArguments, out patternArrayRank);

                                        // The pattern variable is registered with its parsed type
                                        // at the current block depth.
                                        _g3777._g3499._g3789(patternVariable, patternTypeArguments, patternArrayRank, false, patternTypeName, false, context._g3644.Count, false);

                                        // The flag has replaced the whole test, so the isinstance
                                        // rewrite below is skipped.
                                        continue;
                                    }
                                }
                            }

                            // Pattern variables that could not be split off are reported. The test
                            // is still converted below, and the variable stays in the text.
                            if (!handled)
                                _g2454._g2477(_g543.IsOperatorPatternVariable);
                        }
                    }

                    operandIndex = _g1128.ElvaLin_g1141(line, operand, isIndex);

                    // Negation wraps the test. "if (o is not Foo)" first becomes "if (o is Foo)",
                    // then gains ")" after the type and "!(" before the operand, and the
                    // replacement gives "if (!(isinstance(o, Foo)))". The positions shift by the
                    // two inserted characters.
                    if (isNegated)
                    {
                        line = line.Insert(typeIndex + typeName.Length, ")");
                        line = line.Insert(operandIndex, "!(");
                        operandIndex = operandIndex + "!(".Length;
                        isIndex = isIndex + "!(".Length;
                        typeEnd = typeEnd + "!(".Length;
                    }

                    line = _g1128._g1130(line, operandIndex, typeEnd - operandIndex, "isinstance(" + operand.Trim() + ", " + typeName + ")");
                }
            }
        }
    }



    /// <summary>
    /// Converts a C# parameter list into Python parameters and returns the joined text. Each
    /// parameter is parsed by _g587._g588. Defaults are converted and counted in optionalCount. out
    /// and ref modifiers are removed and the names added to outParameters or refParameters.
    /// Attributes are dropped and reported, and params becomes "*name". With registerParameters,
    /// each name is registered and may be renamed to the registry's _g3712. Lambda parameters
    /// without a type keep their text and are typed as object.
    /// </summary>
    public static string ConvertParameterList(string parameterText, bool registerParameters, List<string> typeParameterUses, List<string> refParameters, List<string> outParameters, out int optionalCount, bool isLambda, int depth, _g3640._g3642 context)
    {
        optionalCount = 0;

        string[] parameters = _g3033._g3083(parameterText, ',', false);

        string result = "";
        for (int parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
        {
            parameters[parameterIndex] = parameters[parameterIndex].Trim();

            string name, typeArguments, typeName, arrayRank, modifiers;
            bool isNullableType;
            string defaultValue;
            bool isArgList, isThisParameter;
            _g587._g588(parameters[parameterIndex], out name, out typeArguments, out typeName, out arrayRank, out modifiers, out isNullableType, out defaultValue, out isArgList, out isThisParameter);

            // In a lambda, a parameter that parses with no name is untyped. Its whole text becomes
            // the name, typed as object.
            bool isUntyped = isLambda && name.Length == 0;

            if (isUntyped)
            {
                name = parameters[parameterIndex];
                typeName = "object";
            }

            if (typeParameterUses != null)
            {
                if (_g3674._g3499.ElvaLin_g2621(typeName))
                    typeParameterUses.Add(typeName);
            }

            // __arglist replaces the whole result and stops the loop, so any other parameters are
            // dropped.
            if (isArgList)
            {
                result = "__arglist";
                _g2454._g2477(_g543.ArgListKeyword);
                break;
            }

            if (defaultValue.Length > 0)
            {
                // The '=' is found in the original text so the default can be cut off the stored
                // parameter.
                int equalsIndex = parameters[parameterIndex].IndexOf('=');

                optionalCount = optionalCount + 1;

                _g3688 valueConverter = new _g3688(typeName, typeArguments, arrayRank);
                valueConverter._g3695(ref defaultValue, "", false, false);

                // A value that still starts with "default(" after conversion becomes "None".
                if (_g1128._g1134(defaultValue, "default("))
                    defaultValue = "None";

                parameters[parameterIndex] = parameters[parameterIndex].Substring(0, equalsIndex).TrimEnd();
            }

            bool isRef = false;
            bool isOut = false;

            // out is taken as a modifier unless the text starts with an Out attribute form, which
            // is left to the attribute step. ref is checked only when out was not found.
            if (_g3033._g3087(modifiers, _g610._g643, 0, true) > -1 && !_g3033._g3063(modifiers, 0, "[Out", false, false, true) && (!_g3033._g3063(modifiers, 0, "[System.Runtime.InteropServices.Out", false, false, true)))
            {
                isOut = true;
                modifiers = _g3033.ElvaLin_g3081(modifiers, _g610._g643, "", false, true);
                _g3033._g3089(ref modifiers);
            }
            else if (_g3033._g3087(modifiers, _g610._g650, 0, true) > -1)
            {
                isRef = true;
                modifiers = _g3033.ElvaLin_g3081(modifiers, _g610._g650, "", false, true);
                _g3033._g3089(ref modifiers);
            }

            if (_g1128._g1132(modifiers, '['))
            {
                string attributes;
                ExtractAttributes(ref modifiers, out attributes);
                _g2454._g2477(_g543.ElvaLin_g461);
            }

            bool isParams;
            if (_g3033._g3087(modifiers, "params", 0, true) > -1)
            {
                modifiers = _g3033.ElvaLin_g3081(modifiers, "params", "", false, true);
                isParams = true;
            }
            else
                isParams = false;

            string converted = "";

            // params keeps only "*name" and drops other modifiers. Untyped lambda parameters keep
            // just the name.
            if (isParams)
                converted += "*" + name;
            else if (isUntyped)
                converted += name;
            else
            {
                converted += (modifiers.Length > 0 ? modifiers + " " : "") + name;

                // Without annotations the default follows the name. With annotations it is added
                // after the annotation further down, so "int n = 5" gives "n = 5" or "n:
                // <annotation> = 5".
                if (defaultValue.Length > 0 && !Options._g2362._g2368)
                    converted += " = " + defaultValue;

                if (isRef || isOut)
                {
                    string valueName;
                    if (isRef)
                    {
                        if (refParameters != null)
                            refParameters.Add(name);

                        valueName = name + "." + HelperClasses.RefArgValueFieldName;
                    }
                    else
                    {
                        if (outParameters != null)
                            outParameters.Add(name);

                        valueName = name + "." + HelperClasses.OutArgValueFieldName;
                    }

                    // Each ref or out parameter also registers its value field, e.g. "count." plus
                    // the field name, with the parameter's type. The depth is 0 unless the list
                    // belongs to a lambda.
                    _g3777._g3499._g3789(valueName, typeArguments, arrayRank, false, typeName, false, (isLambda ? depth : 0), false);
                }
            }

            if (registerParameters)
            {
                _g3734 variable = _g3777._g3499._g3789(name, typeArguments, arrayRank, false, typeName, false, (isLambda ? depth : 0), false);
                if (variable != null)
                {
                    // A registry entry with a non-empty _g3712 renames the parameter in the
                    // output.
                    if (variable._g3712.Length > 0)
                        converted = _g3033.ElvaLin_g3081(converted, name, variable._g3712, false, true);
                }
            }

            if (parameterIndex == 0)
                result = converted;
            else
                result = result + ", " + converted;

            // The annotation is added after each parameter name, and any default value follows
            // it.
            if (Options._g2362._g2368)
            {
                // Every parameter gets an annotation, including "*name" and untyped lambda
                // parameters, but those two never get a default.
                string annotation = ": " + _g3810.ElvaLin_g3811(typeName, typeArguments, arrayRank, context, false);
                result += annotation;

                if (defaultValue.Length > 0 && !isParams && !isUntyped)
                    result += " = " + defaultValue;
            }
        }

        return result;
    }







    /// <summary>
    /// Rewrites each "new " expression, removing type arguments from the line first. For arrays,
    /// "new int[] { 1, 2 }" becomes "[1, 2]" with nested brace groups turned into brackets, and
    /// sized or empty arrays become text from ElvaLin_g2326._g2353. Among other creations,
    /// string(c, n) becomes "c * n"; list types accepted by _g355._g387 become "[...]", "[]" or
    /// "list"; and dictionary types accepted by _g355._g388 become "{ k: v }", "{}" or "dict".
    /// Anything else just loses "new " and its type arguments.
    /// </summary>
    public static void ConvertNewExpressions(ref string line)
    {
        int newIndex = -1;

        while ((newIndex = _g3033._g3087(line, "new ", newIndex + 1, true)) > -1)
        {
            string afterNew = line.Substring(newIndex + "new ".Length);
            string typeName = _g2298._g2308(afterNew, 0);

            // A hit with no readable type name is skipped.
            if (typeName.Length == 0)
                continue;

            string typeArguments = "";

            if (afterNew.StartsWith(typeName + "<") || afterNew.StartsWith(typeName + " <"))
            {
                int openAngle = _g3033.ElvaLin_g3086(line, '<', newIndex);
                int closeAngle = _g472._g502(line, openAngle);
                if (closeAngle > -1)
                {
                    // The type arguments are kept in typeArguments through _g2270._g2285 and cut
                    // from the line, so "new List<int> { 1 }" continues as "new List{ 1 }".
                    // afterNew is then read again from the shorter line.
                    typeArguments = _g2270._g2285(line.Substring(openAngle, 1 + closeAngle - openAngle));

                    line = line.Substring(0, openAngle).TrimEnd() + line.Substring(closeAngle + 1).TrimStart();

                    afterNew = line.Substring(newIndex + "new ".Length);
                }
            }

            if (afterNew.StartsWith(typeName + "[") || afterNew.StartsWith(typeName + " ["))
            {
                int openBracket = line.IndexOf('[', newIndex);
                int closeBracket = _g472._g500(line, openBracket);

                // A brace right after the brackets is an array initializer.
                if (_g3033._g3102(line, closeBracket + 1) == '{')
                {
                    int openBrace = _g3033.ElvaLin_g3086(line, '{', closeBracket + 1);
                    int closeBrace = _g472._g480(line, openBrace);
                    if (closeBrace > -1)
                    {
                        string elements = _g472._g478(line, openBrace, closeBrace);

                        if (elements.Trim().Length > 0)
                        {
                            int innerBrace = -1;

                            while ((innerBrace = _g3033.ElvaLin_g3086(elements, '{', innerBrace + 1)) > -1)
                            {
                                // A nested brace that is not preceded by ']' or by a character
                                // accepted by _g2298._g2300 is a nested group. Its braces become
                                // brackets, so "{1, 2}, {3, 4}" turns into "[1, 2], [3, 4]".
                                char before = _g3033._g3104(elements, innerBrace - 1);
                                if (before != ']' && !_g2298._g2300(before))
                                {
                                    int innerClose = _g472._g480(elements, innerBrace);
                                    if (innerClose > -1)
                                    {
                                        elements = _g1128.ElvaLin_g1131(elements, innerBrace, '[');
                                        elements = _g1128.ElvaLin_g1131(elements, innerClose, ']');
                                    }
                                }
                            }

                            line = _g1128._g1130(line, openBrace, 1 + closeBrace - openBrace, "[" + elements.Trim() + "]");
                        }
                        else
                        {
                            // Empty braces fall back to the sized-array form. Multi-dimensional
                            // sizes are split first, so "[2, 3]" becomes "[2][3]".
                            string dimensions = line.Substring(openBracket, 1 + closeBracket - openBracket);
                            ConvertMultiDimensionalIndexers(ref dimensions);
                            string arrayCreation = ElvaLin_g2326._g2353(dimensions, _g3624.ElvaLin_g3626(typeName, "", false));

                            line = _g1128._g1130(line, openBrace, 1 + closeBrace - openBrace, arrayCreation);
                        }
                    }

                    // Removes everything from "new" up to the converted literal, e.g. the "new
                    // int[] " in front of "[1, 2]".
                    line = line.Remove(newIndex, openBrace - newIndex);

                    // A list(...) call wrapped directly around the array is unwrapped, leaving
                    // only the literal.
                    if (_g3033._g3064(line, newIndex - 1, "list(", true, false, true))
                    {
                        int listParen = line.LastIndexOf('(', newIndex);
                        int listClose = _g472._g480(line, listParen);

                        if (listClose > -1)
                        {
                            int listIndex = _g1128.ElvaLin_g1141(line, "list", newIndex);

                            line = line.Remove(listClose, 1);
                            line = line.Remove(listIndex, "list(".Length);
                        }
                    }

                    _g3033._g3089(ref line);

                    // Puts back a space after '=' and removes one after '(' that the removals can
                    // leave behind.
                    line = _g3033._g3080(line, "=[", "= [", true, false, true);
                    line = _g3033._g3080(line, "( [", "([", true, false, true);
                }
                else
                {
                    // "new int[5]" becomes the sized-array text from ElvaLin_g2326._g2353, with
                    // the default element value from _g3624.ElvaLin_g3626.
                    string dimensions = line.Substring(openBracket, 1 + closeBracket - openBracket);
                    ConvertMultiDimensionalIndexers(ref dimensions);
                    string arrayCreation = ElvaLin_g2326._g2353(dimensions, _g3624.ElvaLin_g3626(typeName, "", false));

                    line = _g1128._g1130(line, newIndex, 1 + closeBracket - newIndex, arrayCreation);
                }
            }
            else
            {
                int afterNewKeyword = newIndex + "new".Length;
                string creationTypeName;

                // The creation is read after "new" up to the end of the expression. A trailing
                // "{...}" is its initializer.
                string creation = _g2753.ElvaLin_g2816(line, afterNewKeyword, ElvaLin_g2751.None);
                string initializer;

                if (_g1128._g1133(creation, '}'))
                {
                    int initializerStart = _g472._g485(creation, creation.Length - 1);

                    initializer = creation.Substring(initializerStart, creation.Length - initializerStart);
                    creation = creation.Substring(0, initializerStart).TrimEnd();

                    // A creation with an initializer but no argument list gets "()" in both its
                    // text and the line. "new List {" becomes "new List(){", and the space before
                    // the brace is removed.
                    if (!_g1128._g1133(creation, ')'))
                    {
                        creation = creation + "()";

                        int braceIndex = line.IndexOf('{', afterNewKeyword);

                        line = line.Insert(braceIndex, "()");

                        if (line[braceIndex - 1] == ' ')
                            line = line.Remove(braceIndex - 1, 1);
                    }
                }
                else
                    initializer = "";

                bool isCollectionLiteral = false;

                if (_g1128._g1133(creation, ')'))
                {
                    int argumentsStart = _g472._g485(creation, creation.Length - 1);

                    if (argumentsStart > -1)
                    {
                        creationTypeName = creation.Substring(0, argumentsStart).TrimEnd();

                        int argumentsEnd = _g472._g480(creation, argumentsStart);

                        if (argumentsEnd > -1)
                        {
                            int creationIndex = _g1128._g1139(line, creation, afterNewKeyword);
                            int creationEnd = creationIndex + creation.Length;

                            // string(c, n) with two arguments becomes "c * n", e.g. "new
                            // string('-', 3)" becomes "'-' * 3". Other string constructors only
                            // have the type renamed to str.
                            if (creationTypeName == "String" || creationTypeName == "string" || creationTypeName == "System.String")
                            {
                                string[] arguments = _g3033._g3083(_g472._g477(creation, argumentsStart, argumentsEnd), ',', false);
                                if (arguments.Length == 2)
                                    line = _g1128._g1130(line, creationIndex, creation.Length, arguments[0].Trim() + " * " + arguments[1].Trim());
                                else
                                    line = _g1128._g1130(line, creationIndex, creationTypeName.Length, "str");
                            }
                            else if (_g355._g387(creationTypeName))
                            {
                                // Only a parameterless creation becomes a literal. With the type
                                // arguments already removed, "new List<int> { 1, 2 }" turns into
                                // "[1, 2]" and "new List<int>()" into "[]". A creation with
                                // arguments keeps them and is renamed to list.
                                if (creation == creationTypeName + "()")
                                {
                                    isCollectionLiteral = true;

                                    if (initializer.Length > 0)
                                    {
                                        int openBrace = line.IndexOf('{', newIndex);
                                        // The initializer text is measured from the brace, so
                                        // closeBrace is its last character. _g1347._g1382 may
                                        // rewrite the elements and move closeBrace.
                                        int closeBrace = openBrace + initializer.Length - 1;

                                        if (typeArguments.Length > 0)
                                            _g1347._g1382(ref line, typeArguments, _g505.ListType, openBrace, ref closeBrace);

                                        string listLiteral = "[" + line.Substring(openBrace + 1, closeBrace - openBrace - 1).Trim() + "]";

                                        line = _g1128._g1130(line, newIndex, 1 + closeBrace - newIndex, listLiteral);
                                    }
                                    else
                                        line = _g1128._g1130(line, newIndex, creationEnd - newIndex, "[]");
                                }
                                else
                                    line = _g1128._g1130(line, creationIndex, creationTypeName.Length, "list");
                            }
                            else if (_g355._g388(creationTypeName))
                            {
                                if (creation == creationTypeName + "()")
                                {
                                    isCollectionLiteral = true;
                                    if (initializer.Length > 0)
                                    {
                                        int openBrace = line.IndexOf('{', newIndex);
                                        int closeBrace = openBrace + initializer.Length - 1;

                                        _g1347._g1382(ref line, typeArguments, _g505.DictionaryType, openBrace, ref closeBrace);

                                        // Dictionary entries are converted one by one: "{ \"a\", 1
                                        // }" gives "\"a\": 1", "[\"b\"] = 2" gives "\"b\": 2", and
                                        // the whole initializer becomes "{ \"a\": 1, \"b\": 2 }".
                                        string[] entries = _g3033._g3083(line.Substring(openBrace + 1, closeBrace - openBrace - 1).Trim(), ',', false);

                                        string dictionaryLiteral = "{ ";
                                        for (int entryIndex = 0; entryIndex < entries.Length; entryIndex++)
                                        {
                                            if (entryIndex > 0)
                                                dictionaryLiteral += ", ";

                                            string entry = entries[entryIndex].Trim();

                                            // Only "{key, value}" entries with exactly two parts
                                            // and "[key] = value" entries go into the dictionary
                                            // literal. Other entries are dropped.
                                            if (_g1128._g1132(entry, '{') && _g1128._g1133(entry, '}'))
                                            {
                                                entry = entry.Substring(1, entry.Length - 2);

                                                string[] keyAndValue = _g3033._g3083(entry, ',', false);

                                                if (keyAndValue.Length == 2)
                                                    dictionaryLiteral = dictionaryLiteral + keyAndValue[0].Trim() + ": " + keyAndValue[1].Trim();
                                            }
                                            else if (_g1128._g1132(entry, '['))
                                            {
                                                int keyClose = _g472._g500(entry, 0);
                                                if (keyClose > -1)
                                                {
                                                    string afterKey = entry.Substring(keyClose + 1).Trim();
                                                    if (_g1128._g1132(afterKey, '='))
                                                        dictionaryLiteral = dictionaryLiteral + entry.Substring(1, keyClose - 1).Trim() + ": " + afterKey.Substring(1).Trim();
                                                }
                                            }
                                        }
                                        dictionaryLiteral += " }";

                                        line = _g1128._g1130(line, newIndex, 1 + closeBrace - newIndex, dictionaryLiteral);
                                    }
                                    else
                                        line = _g1128._g1130(line, newIndex, creationEnd - newIndex, "{}");
                                }
                                else
                                    line = _g1128._g1130(line, creationIndex, creationTypeName.Length, "dict");
                            }
                        }
                    }
                    else
                        creationTypeName = creation;
                }
                else
                    creationTypeName = creation;

                // For creations that did not become a literal, any generic argument list still on
                // the line is removed, then "new " itself, so "new Foo(1)" becomes "Foo(1)".
                if (!isCollectionLiteral)
                {
                    if (_g1128._g1133(creationTypeName, '>'))
                    {
                        int openAngle = line.IndexOf('<', afterNewKeyword);
                        if (openAngle > -1)
                        {
                            int closeAngle = _g472._g502(line, openAngle);
                            if (closeAngle > -1)
                                line = line.Remove(openAngle, 1 + closeAngle - openAngle);
                        }
                    }

                    line = line.Remove(newIndex, "new ".Length);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites each "a ?? b" as the conditional "a is not null ? a : b". When output is available
    /// and the block allows inserted lines, a left operand ending in a call, but not wholly
    /// parenthesised, is evaluated once into a temporary declared before the statement. When
    /// context.ElvaLin_g3661 is set, "x = a ?? throw ..." outside any block is instead expanded
    /// into an if/else on new lines below, and the method returns with throwCheckAdded set. A
    /// missing operand is reported and ends the method.
    /// </summary>
    public static void ConvertCoalesceOperator(ref string line, StringBuilder output, List<string> lines, int lineIndex, _g3640._g3642 context, out bool linesInserted, out bool throwCheckAdded)
    {
        linesInserted = false;
        throwCheckAdded = false;

        // Starting at -2 makes the first search begin at 0. Each later search starts two
        // characters after the previous hit.
        int operatorIndex = -2;
        while ((operatorIndex = _g3033.ElvaLin_g3086(line, "??", operatorIndex + 2, true, true)) > -1)
        {
            if (App._g62)
                return;

            string leftOperand = _g2753._g2815(line, operatorIndex, ElvaLin_g2751.None).Trim();
            if (leftOperand.Length > 0)
            {
                string rightOperand = _g2753.ElvaLin_g2816(line, operatorIndex + 1, ElvaLin_g2751.None).Trim();
                if (rightOperand.Length > 0)
                {
                    // Spaces around "??" are ensured after the operator first, so the operator
                    // index is still valid for the insertion before it.
                    if (line[operatorIndex + 2] != ' ')
                        line = line.Insert(operatorIndex + 2, " ");

                    if (line[operatorIndex - 1] != ' ')
                        line = line.Insert(operatorIndex, " ");

                    string testedOperand;
                    // Operands flagged by _g2753._g2827 are tested in parentheses.
                    if (_g2753._g2827(leftOperand))
                        testedOperand = "(" + leftOperand + ")";
                    else
                        testedOperand = leftOperand;

                    int leftIndex = _g1128.ElvaLin_g1141(line, leftOperand, operatorIndex);

                    _g2752 blockType = _g2753._g2834(line);

                    if (context.ElvaLin_g3661 && blockType == _g2752.NoBlock && _g1128._g1134(rightOperand, "throw ") && leftIndex > 0 && _g3033._g3104(line, leftIndex - 1) == '=')
                    {
                        // The statement is split only when _g2753._g1417 does not accept the
                        // character just before the '=' that precedes the left operand.
                        int equalsIndex = line.LastIndexOf('=', leftIndex - 1);

                        if (!_g2753._g1417(_g3033._g3104(line, equalsIndex - 1)))
                        {
                            string target = line.Substring(0, equalsIndex).Trim();

                            string indent = _g3033._g3055(line);

                            // "x = Get() ?? throw e;" becomes new lines "var t = Get();", "if (t
                            // != null)", "x = t;", "else", "throw e;" after the current line, so
                            // the call runs once. A simple operand is tested directly. The current
                            // line is left for the caller.
                            if (_g1128._g1133(leftOperand, ')'))
                            {
                                string tempName = _g3385._g3410;

                                lines.Insert(lineIndex + 1, indent + "var " + tempName + " = " + leftOperand + ";");
                                lines.Insert(lineIndex + 2, indent + "if (" + tempName + " != null)");
                                lines.Insert(lineIndex + 3, indent + _g3385._g3397 + target + " = " + tempName + ";");
                                lines.Insert(lineIndex + 4, indent + "else");
                                lines.Insert(lineIndex + 5, indent + _g3385._g3397 + rightOperand + ";");
                            }
                            else
                            {
                                lines.Insert(lineIndex + 1, indent + "if (" + leftOperand + " != null)");
                                lines.Insert(lineIndex + 2, indent + _g3385._g3397 + target + " = " + leftOperand + ";");
                                lines.Insert(lineIndex + 3, indent + "else");
                                lines.Insert(lineIndex + 4, indent + _g3385._g3397 + rightOperand + ";");
                            }

                            throwCheckAdded = true;
                            return;
                        }
                    }

                    string tempVariable = "";

                    bool canInsertLines = blockType != _g2752.SwitchBlock && blockType != _g2752.DoWhileBlock && blockType != _g2752.OtherBlock;

                    // The temporary is used only when the operand ends with ')' and its matching
                    // '(' is not at index 0, i.e. the operand is not one parenthesised group.
                    if (_g1128._g1133(leftOperand, ')') && _g472._g485(leftOperand, leftOperand.Length - 1) != 0 && output != null && canInsertLines)
                    {
                        tempVariable = _g3385._g3410;
                        string assignment = tempVariable + " = " + leftOperand + ";";

                        // The declaration uses the type from _g3777._g3499.ElvaLin_g1461 when it
                        // is known, and var otherwise.
                        string knownType = _g3777._g3499.ElvaLin_g1461(leftOperand);
                        string declaration;
                        if (knownType.Length > 0)
                            declaration = knownType + " " + tempVariable + " = " + leftOperand + ";";
                        else
                            declaration = "var " + tempVariable + " = " + leftOperand + ";";

                        string convertedDeclaration = _g3640._g3664(declaration, context.ElvaLin_g3661, context, false);

                        _g2753._g2835(ref line, blockType, output, convertedDeclaration, lines, lineIndex, ref linesInserted, assignment, "");
                    }

                    // A left operand right after ':' sits in a conditional branch, so the
                    // replacement gets parentheses.
                    bool isInConditional = leftIndex > 0 && _g3033._g3104(line, leftIndex - 1) == ':';

                    string replacement;
                    // For example, "var n = name ?? \"none\";" becomes "var n = name is not null ?
                    // name : \"none\";". With a temporary t, the test and the value both use t.
                    if (tempVariable.Length > 0)
                        replacement = tempVariable + " is not null ? " + tempVariable + " : " + rightOperand;
                    else if (_g2753._g2827(testedOperand))
                        replacement = "(" + testedOperand + ") is not null ? " + leftOperand + " : " + rightOperand;
                    else
                        replacement = testedOperand + " is not null ? " + leftOperand + " : " + rightOperand;

                    if (isInConditional)
                        replacement = "(" + replacement + ")";

                    // Replaced by a text search for "left ?? right", now that the spaces are in
                    // place. The first match on the line is replaced.
                    line = _g3033._g3080(line, leftOperand + " ?? " + rightOperand, replacement, false, false, true);
                }
                else
                {
                    _g2454._g2477(_g543.CoalesceOperator);
                    return;
                }
            }
            else
            {
                _g2454._g2477(_g543.CoalesceOperator);
                return;
            }
        }
    }

    /// <summary>
    /// Splits comma-separated indexes into chained ones, so "grid[x, y]" becomes "grid[x][y]". A
    /// bracket counts only at position 0 or after ')', ']', '&gt;' or a character accepted by
    /// _g2298._g2300. Brackets right after "return" are skipped.
    /// </summary>
    public static void ConvertMultiDimensionalIndexers(ref string text)
    {
        int openBracket = -1;

        while ((openBracket = _g3033.ElvaLin_g3086(text, '[', openBracket + 1)) > -1)
        {
            if (openBracket > 0)
            {
                if (_g3033._g3064(text, openBracket - 1, "return", true, false, true))
                    continue;

                char previousChar = _g3033._g3104(text, openBracket - 1);
                if (previousChar != ')' && previousChar != ']' && previousChar != '>' && !_g2298._g2300(previousChar))
                    continue;
            }

            int closeBracket = _g472._g480(text, openBracket);

            // The first comma after '[' must lie inside the brackets. A comma further on belongs
            // to other text.
            int commaIndex = text.IndexOf(',', openBracket);

            if (commaIndex > openBracket && commaIndex < closeBracket)
            {
                string[] indexes = _g3033._g3083(_g472._g477(text, openBracket, closeBracket), ',', false);

                if (indexes.Length > 1)
                {
                    string newIndexes = "";

                    for (int index = 0; index < indexes.Length; index++)
                    {
                        if (index > 0)
                            newIndexes += "][";

                        newIndexes += indexes[index].Trim();
                    }

                    // Only the text between the brackets is replaced; the outer brackets stay,
                    // giving "[x][y]".
                    text = _g1128._g1130(text, openBracket + 1, closeBracket - openBracket - 1, newIndexes);
                }
            }
        }


    }

    /// <summary>
    /// Processes a whole block of code at once. A lambda whose "=&gt;" ends its line or is followed
    /// by '{', and whose body brace comes on a following line, is inlined when the body is a single
    /// return. For example, "Select(x =&gt;", "{", "return x * 2;", "});" becomes "Select(x =&gt; x
    /// * 2);". Other block lambdas are reported and passed to _g595._g597, and their continuation
    /// lines are commented out. Lines marked "ignore" are dropped. If no lambda was found, the
    /// input is returned unchanged.
    /// </summary>
    public static string ConvertBlockLambdas(string code)
    {
        List<string> lines = new List<string>(_g3033._g3059(code));

        StringBuilder result = new StringBuilder();

        bool converted = false;

        int lineIndex = -1;
        while (lineIndex < lines.Count - 1)
        {
            // Returns "" rather than partial output when App._g62 is set.
            if (App._g62)
                return "";

            _g2454._g2469();

            lineIndex++;
            string line = lines[lineIndex].TrimEnd('\r');

            if (line == "ignore")
                continue;

            string comment = "";
            // Comment-only lines are copied as they are. Other lines have their comment split off,
            // and it is appended again after conversion.
            if (!_g3033._g3063(line, 0, _g325._g327, true, true, true))
            {
                _g325._g334(ref line, out comment);

                int arrowIndex = -1;
                while ((arrowIndex = _g3033.ElvaLin_g3086(line, "=>", arrowIndex + 1, false, true)) > -1)
                {
                    int afterArrow = arrowIndex + "=>".Length;
                    if (afterArrow < line.Length && _g3033._g3102(line, afterArrow) != '{')
                        continue;

                    // The body brace line comes from _g2753._g2804, searching after the current
                    // line. Without one, the arrow is skipped.
                    int braceLine = _g2753._g2804(lines, lineIndex + 1);
                    if (braceLine == -1 || !(_g1128._g1132(lines[braceLine].TrimStart(), '{')))
                        continue;

                    // Set before the closing line is checked, so even an unmatched lambda makes
                    // the method return the rebuilt text.
                    converted = true;

                    int openLine = braceLine;

                    int closeLine = _g595.ElvaLin_g601(lines, openLine);
                    if (closeLine == -1)
                        continue;

                    bool isSingleReturn = false;

                    // A single return means exactly one line between the brace lines.
                    if (closeLine == openLine + 2)
                    {
                        string bodyLine = lines[openLine + 1].Trim();

                        if (_g1128._g1134(bodyLine, "return "))
                        {
                            line = line.Insert(arrowIndex + "=>".Length, " " + bodyLine.Substring("return ".Length).TrimEnd(';', ' '));
                            isSingleReturn = true;

                            string closingText = lines[closeLine].Trim();
                            // Text after the '}' on the closing line, such as ");", is kept on the
                            // lambda line.
                            if (closingText.Length > 1)
                                line += closingText.Substring(1);

                            lines[openLine] = "ignore";
                            lines[openLine + 1] = "ignore";
                            lines[closeLine] = "ignore";

                            if (closeLine + 1 < lines.Count)
                            {
                                string nextLine = lines[closeLine + 1].Trim();

                                // A following line starting with ')' or ',' continues the call and
                                // is also joined onto the lambda line.
                                if (_g1128._g1132(nextLine, ')') || _g1128._g1132(nextLine, ','))
                                {
                                    line += nextLine;
                                    lines[closeLine + 1] = "ignore";
                                }
                            }
                        }
                    }

                    if (!isSingleReturn)
                    {
                        _g2454._g2477(_g543.BlockLambda);

                        _g595._g597(ref line, lines, lineIndex);

                        string previousLine = "";

                        // After a lambda that was not inlined, following lines starting with ')',
                        // ',' or ';' are commented out through _g325.ElvaLin_g336. Blank and
                        // comment lines are passed over, and nested block lambdas are skipped
                        // through _g595._g598. The first other line stops the walk.
                        for (int followingIndex = closeLine + 1; followingIndex < lines.Count; followingIndex++)
                        {
                            string followingLine = lines[followingIndex].TrimStart();

                            if (followingLine.TrimEnd().Length == 0 || _g3033._g3063(followingLine, 0, _g325._g327, true, true, true))
                                continue;

                            if (_g1128._g1132(followingLine, ')') || _g1128._g1132(followingLine, ',') || _g1128._g1132(followingLine, ';'))
                                lines[followingIndex] = _g325.ElvaLin_g336(lines[followingIndex]);
                            else if (_g1128._g1132(followingLine, '{') && _g1128.ElvaLin_g1136(previousLine.TrimEnd(), "=>"))
                            {
                                int nestedClose = _g595.ElvaLin_g601(lines, followingIndex);
                                _g595._g598(lines, followingIndex - 1);
                                previousLine = lines[nestedClose].TrimStart();
                                continue;
                            }
                            else
                                break;

                            previousLine = followingLine;
                        }

                        // Only the first block lambda on a line is handled this way.
                        break;
                    }
                }

                _g2454._g2470(result);
            }

            // Lines are joined with "\r\n", and a split-off comment is re-attached after a space
            // and the comment marker.
            if (result.Length == 0)
                result.Append(line);
            else
                result.Append("\r\n" + line);

            if (comment.Length > 0)
                result.Append(" " + _g325._g327 + comment);
        }

        if (converted)
            return result.ToString();
        else
            return code;
    }
}
