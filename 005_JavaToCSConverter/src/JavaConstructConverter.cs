/// <summary>
/// Rewrites individual Java constructs in a line, or in the list of lines around it, into the form
/// of the selected target language, choosing syntax through the App.TargetIs flags. Most methods
/// locate a token, splice replacement text into the `ref` line and resume scanning just past the
/// match, checking App.Cancelled on every pass so a long line can be abandoned. Methods that
/// restructure code insert into the shared `lines` list or overwrite entries with the text "ignore"
/// instead of removing them, so indexes held by callers stay valid except where insertions happen.
/// Constructs without a clean equivalent are reported through Warnings.Add and left as they are or
/// commented out. The array, list and map converters all hand their brace-enclosed item lists to
/// ConvertInitializerValues for per-element conversion.
/// </summary>
internal static class JavaConstructConverter
{
    /// <summary>
    /// Only reports; `line` is never changed even though it is passed by reference. The text after
    /// the `case` keyword is examined with any trailing colon and spaces removed. A label without a
    /// space, such as `case 5:` or `case RED:`, is ignored. One with a space is flagged with
    /// CasePatternVariable when `&amp;&amp;` is found on the line, or when the pattern reads as a
    /// declaration whose type is followed by a name, as in `case Integer i:`.
    /// </summary>
    public static void CheckCasePattern(ref string line)
    {
        int caseIndex = TextSearch.IndexOfText(line, Keywords.Case);
        // TrimStart with an empty array trims whitespace, so for `    case Integer i:` the pattern
        // is `Integer i`; the trailing `:` and spaces are removed by TrimEnd.
        string pattern = line.Substring(caseIndex + Keywords.Case.Length).TrimStart(System.Array.Empty<char>()).TrimEnd(':', ' ');
        if (pattern.IndexOf(' ') > -1)
        {
            if (TextUtil.FindToken(line, "&&", 0, false, true) > -1)
            {
                Warnings.Add(ConversionWarning.CasePatternVariable);
            }
            else if (ExpressionHelper.IsDeclarationStatement(pattern + ";"))
            {
                // The semicolon appended in the test above lets the pattern be checked as a
                // declaration statement; the type operand is then read from the start of the
                // pattern.
                string typeName = ExpressionHelper.GetOperandAfter(pattern, -1, OperandOptions.None);
                // Anything left after the type, like the `i` of `Integer i`, is a binding name and
                // triggers the warning; a declaration with nothing after the type gives none.
                if (typeName.Length > 0 && pattern.Substring(typeName.Length).TrimStart(System.Array.Empty<char>()).Length > 0)
                {
                    Warnings.Add(ConversionWarning.CasePatternVariable);
                }
            }
        }
    }
    /// <summary>
    /// Converts the two-argument `substring(begin, end)` and `subSequence(begin, end)` calls so
    /// their second argument becomes a length, the end minus the begin, either as
    /// AdjustSubstringEnd returns it or as built below from a temporary. Calls with any argument
    /// count other than two are left unchanged. When AdjustSubstringEnd reports needsTemp, the
    /// begin value is hoisted into a temporary declared before the statement through
    /// InsertPrecedingStatement, which is the only step that can set `handled`. A call whose
    /// parenthesis has no match stops the whole method.
    /// </summary>
    public static void ConvertSubstringCalls(ref string line, System.Text.StringBuilder precedingLines, System.Collections.Generic.List<string> lines, int lineIndex, out bool handled)
    {
        handled = false;
        foreach (string methodName in SubstringMethodNames)
        {
            int position = -1;
            // Scanning resumes at position + 1, so a call already rewritten, which still starts at
            // the same dot, is not matched again.
            while ((position = TextUtil.FindToken(line, "." + methodName + "(", position + 1, false, true)) > -1)
            {
                if (App.Cancelled)
                {
                    return;
                }
                // openIndex is the `(` of the matched call text, since the search text ends with
                // it; closeIndex is its matching parenthesis, and -1 there means the call is not
                // closed on this line.
                int openIndex = line.IndexOf('(', position);
                int closeIndex = Brackets.FindClose(line, openIndex);
                if (closeIndex == -1)
                {
                    return;
                }
                string arguments = Brackets.GetInner(line, openIndex, closeIndex);
                if (arguments.Length > 0)
                {
                    // Splitting only at top-level commas keeps `s.substring(f(a, b), c)` as two
                    // arguments, `f(a, b)` and `c`.
                    string[] parts = TextUtil.SplitTopLevel(arguments, ',', false);
                    if (parts.Length == 2)
                    {
                        string startText = parts[0].Trim();
                        string endText = parts[1].Trim();
                        string adjustedEnd;
                        bool needsTemp;
                        // AdjustSubstringEnd returns the length argument for the simple case; when
                        // it sets needsTemp, its result is replaced below by one built from the
                        // temporary.
                        adjustedEnd = LineAnalyzer.AdjustSubstringEnd(startText, endText, out needsTemp);
                        if (needsTemp)
                        {
                            // Example: `s.substring(next(), 7)` becomes `s.substring(tmp, 7 -
                            // tmp)` with a declaration of `tmp` holding `next()` placed before the
                            // statement, so the begin expression appears only once.
                            string tempName = Formatting.NextTempName;
                            InsertionPoint insertionPoint;
                            // VB and the other targets use different helpers to find where a
                            // preceding statement may be inserted.
                            if (App.TargetIsVB)
                            {
                                insertionPoint = ExpressionHelper.FindVBInsertionPoint(line);
                            }
                            else
                            {
                                insertionPoint = ExpressionHelper.FindInsertionPoint(line);
                            }
                            // The declaration is written in Java form with the line's indentation
                            // and `var`, then run through LineConverter.Convert so it comes out in
                            // target syntax like any other converted line.
                            string tempDeclaration = TextUtil.GetIndentation(line) + "var " + tempName + " = " + startText + ";";
                            tempDeclaration = LineConverter.Convert(tempDeclaration, true, null, false);
                            if (ExpressionHelper.NeedsParentheses(startText))
                            {
                                adjustedEnd = endText + " - (" + tempName + ")";
                            }
                            else
                            {
                                adjustedEnd = endText + " - " + tempName;
                            }
                            // Only the text between the parentheses is replaced: it starts at
                            // openIndex + 1 and spans closeIndex - openIndex - 1 characters, so
                            // the call name and parentheses keep their positions.
                            line = TextUtil.ReplaceAt(line, openIndex + 1, closeIndex - openIndex - 1, tempName + ", " + adjustedEnd);
                            if (methodName == "subSequence")
                            {
                                // position is the dot, so the name begins at position + 1. The
                                // rename comes after the argument rewrite because it shortens the
                                // line by two characters, "subSequence" having 11 and "substring"
                                // 9, which would have shifted openIndex and closeIndex.
                                line = TextUtil.ReplaceAt(line, position + 1, "subSequence".Length, "substring");
                            }
                            // Places the declaration before the statement at insertionPoint; this
                            // may change `line`, precedingLines and `lines`, and sets `handled`.
                            ExpressionHelper.InsertPrecedingStatement(ref line, insertionPoint, precedingLines, tempDeclaration, lines, lineIndex, ref handled, "", "");
                        }
                        else
                        {
                            // Without a temporary, the begin text stays as written and the end is
                            // replaced by AdjustSubstringEnd's result.
                            line = TextUtil.ReplaceAt(line, openIndex + 1, closeIndex - openIndex - 1, startText + ", " + adjustedEnd);
                            if (methodName == "subSequence")
                            {
                                line = TextUtil.ReplaceAt(line, position + 1, "subSequence".Length, "substring");
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turns Java method references `Qualifier::name` into member access in the target. `X::new`
    /// only adds MethodReferenceConstructorSyntax. A qualifier naming the target's root namespace
    /// (`std`, `global`, `Global`) keeps its `::`, and so does a qualifier resolving to a known
    /// type with a member of that name, which adds MethodReferenceArbitraryObjectSyntax. Otherwise
    /// a qualified `Foo::bar` becomes `Foo.bar` and an unqualified `::bar` becomes `bar`. For
    /// VB-family targets `AddressOf` is then inserted before the whole reference.
    /// </summary>
    public static void ConvertMethodReferences(ref string line)
    {
        int position = -1;
        // After a replacement the `::` at position is gone or is a single `.`, so resuming at
        // position + 1 never sees it again; a kept `::` is skipped past the same way.
        while ((position = TextUtil.FindToken(line, "::", position + 1, true, true)) > -1)
        {
            if (App.Cancelled)
            {
                return;
            }
            int nameStart = position + "::".Length;
            string memberName = Identifiers.GetWordAt(line, nameStart);
            if (memberName.Length > 0)
            {
                if (memberName == JavaKeywords.New)
                {
                    Warnings.Add(ConversionWarning.MethodReferenceConstructorSyntax);
                }
                else if (!App.TargetIsCpp || position <= 0 || TextUtil.PreviousNonSpaceChar(line, position - 1) != '>')
                {
                    // The word before `::` is the qualifier; an empty result or
                    // JavaKeywords.Unqualified means there is no usable qualifier and the `::` is
                    // simply removed below.
                    string qualifier = Identifiers.GetWordBefore(line, position - 1);
                    if (qualifier.Length > 0 && qualifier != JavaKeywords.Unqualified)
                    {
                        bool isRootQualifier;
                        // In converted text `std::`, `global::` and `Global::` already denote the
                        // namespace root for C++, C# and VB, so such a `::` stays; `continue` also
                        // skips the AddressOf step.
                        if (App.TargetIsCpp)
                        {
                            isRootQualifier = qualifier == "std";
                        }
                        else if (App.TargetIsCSharp || App.TargetIsAlternate)
                        {
                            isRootQualifier = qualifier == "global";
                        }
                        else
                        {
                            isRootQualifier = App.TargetIsVB && qualifier == "Global";
                        }
                        if (isRootQualifier)
                        {
                            continue;
                        }
                        TypeInfo typeInfo;
                        // When the qualifier resolves to a type whose member list contains the
                        // name, the reference is reported and its text kept as is, again without
                        // AddressOf.
                        if (TypeTable.Current.TryGetType(qualifier, out typeInfo))
                        {
                            System.Collections.Generic.List<string> memberNames = TypeTable.Current.GetMemberNames(typeInfo.FullName);
                            if (memberNames != null && memberNames.Contains(memberName))
                            {
                                Warnings.Add(ConversionWarning.MethodReferenceArbitraryObjectSyntax);
                                continue;
                            }
                        }
                        // `Foo::bar` becomes `Foo.bar`; the `.` now occupies position.
                        line = TextUtil.ReplaceAt(line, position, "::".Length, ".");
                    }
                    else
                    {
                        // `::bar` becomes `bar`, and the name now starts at position.
                        line = line.Remove(position, "::".Length);
                    }
                    if (App.TargetIsVBFamily)
                    {
                        if (qualifier.Length > 0 && qualifier != JavaKeywords.Unqualified)
                        {
                            // The search runs backwards from position, where the `.` now is, so
                            // AddressOf lands before the qualifier: `Foo::bar` ends as `AddressOf
                            // Foo.bar`.
                            int qualifierIndex = TextSearch.LastIndexOfText(line, qualifier, position);
                            line = line.Insert(qualifierIndex, "AddressOf ");
                        }
                        else
                        {
                            // With no qualifier the name begins at position, giving `AddressOf
                            // bar`.
                            line = line.Insert(position, "AddressOf ");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Converts a Java `assert` statement. The first colon found decides between `assert cond;` and
    /// `assert cond : message;`. C++ gets `assert(cond)` or `assert((message, cond))`, where the
    /// comma expression evaluates to cond while carrying the message; .NET targets get
    /// System.Diagnostics.Debug.Assert with one or two arguments; Python keeps `assert cond,
    /// message` and leaves a message-less assert untouched. A `;` is appended except for VB-family
    /// targets and the Python paths, which return early.
    /// </summary>
    public static void ConvertAssert(ref string line)
    {
        int colonIndex = TextUtil.FindToken(line, ':', 0);
        if (colonIndex == -1)
        {
            if (App.TargetIsPython)
            {
                return;
            }
            // Leading whitespace, the `assert` keyword and the trailing `;` are stripped: `
            // assert x > 0;` gives `x > 0`, and the indentation is re-added from the original
            // line.
            string condition = line.TrimStart(System.Array.Empty<char>()).Substring("assert".Length).Trim().TrimEnd(';');
            if (App.TargetIsCpp)
            {
                line = TextUtil.GetIndentation(line) + "assert(" + condition + ")";
            }
            else if (App.TargetIsDotNet)
            {
                line = TextUtil.GetIndentation(line) + "System.Diagnostics.Debug.Assert(" + condition + ")";
            }
            if (!App.TargetIsVBFamily)
            {
                line = line + ";";
            }
        }
        else
        {
            // The condition runs from just after the first `assert` text to the colon: `assert n
            // != 0 : "zero";` gives condition `n != 0` and message `"zero"`.
            int conditionStart = TextSearch.IndexOfText(line, "assert") + "assert".Length;
            string condition = line.Substring(conditionStart, colonIndex - conditionStart).Trim();
            string message = line.Substring(colonIndex + 1).Trim().TrimEnd(';');
            if (App.TargetIsCpp)
            {
                line = TextUtil.GetIndentation(line) + "assert((" + message + ", " + condition + "))";
            }
            else if (!App.TargetIsPython)
            {
                if (App.TargetIsDotNet)
                {
                    line = TextUtil.GetIndentation(line) + "System.Diagnostics.Debug.Assert(" + condition + ", " + message + ")";
                }
            }
            else
            {
                // Python's own assert accepts `condition, message` and needs no `;`, hence the
                // early return.
                line = TextUtil.GetIndentation(line) + "assert " + condition + ", " + message;
                return;
            }
            if (!App.TargetIsVBFamily)
            {
                line = line + ";";
            }
        }
    }
    /// <summary>
    /// Turns a line that is only `static` and opens a block into a static constructor header,
    /// `static Name()` for the current class or `static ImpliedClass()` with a warning when no
    /// class name is known, and returns true; any other line returns false untouched. Blocks of
    /// later lines that Blocks.FindLines matches for the static keyword after this block's end are
    /// moved in just before its closing line, so their bodies end up in this one constructor.
    /// </summary>
    public static bool ConvertStaticInitializer(ref string line, System.Collections.Generic.List<string> lines, int lineIndex)
    {
        if (line.Trim() == Keywords.Static && Blocks.OpensBlock(line, lines, lineIndex))
        {
            if (ClassScope.Current.GetClassName().Length > 0)
            {
                line = TextUtil.ReplaceToken(line, Keywords.Static, Keywords.Static + " " + ClassScope.Current.GetClassName() + "()", false, true);
            }
            else
            {
                Warnings.Add(ConversionWarning.StaticInitializerButNoClass);
                line = TextUtil.ReplaceToken(line, Keywords.Static, Keywords.Static + " ImpliedClass()", false, true);
            }
            // blockEnd is the index of the line closing the block opened at lineIndex; when it is
            // not found no merging happens, but the header has already been rewritten.
            int blockEnd = Blocks.FindBlockEnd(lines, lineIndex);
            if (blockEnd > -1)
            {
                System.Collections.Generic.List<int> laterInitializers = new System.Collections.Generic.List<int>();
                // Searching from blockEnd + 1 keeps the current initializer from being found
                // again.
                Blocks.FindLines(lines, Keywords.Static, blockEnd + 1, true, false, laterInitializers);
                if (laterInitializers.Count > 0)
                {
                    System.Collections.Generic.List<string> movedLines = new System.Collections.Generic.List<string>();
                    for (int index = 0; index < laterInitializers.Count; index++)
                    {
                        // Each later header is overwritten with "ignore" before MoveBlock collects
                        // its lines into movedLines.
                        lines[laterInitializers[index]] = "ignore";
                        Blocks.MoveBlock(lines, laterInitializers[index], movedLines);
                    }
                    for (int offset = 0; offset < movedLines.Count; offset++)
                    {
                        // Inserting at blockEnd + offset keeps the collected lines in order and
                        // pushes the first block's closing line down by movedLines.Count, so the
                        // moved lines sit inside that block.
                        lines.Insert(blockEnd + offset, movedLines[offset]);
                    }
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Moves Java explicit type arguments from before a method name to after it:
    /// `Collections.&lt;String&gt;emptyList()` becomes `Collections.emptyList&lt;String&gt;()`.
    /// Only a `.&lt;...&gt;` followed by a name and then `(` is changed; anything else is left as
    /// found.
    /// </summary>
    public static void MoveExplicitTypeArguments(ref string line)
    {
        int position = -1;
        while ((position = TextUtil.FindToken(line, ".<", position + 1, false, true)) > -1)
        {
            if (App.Cancelled)
            {
                return;
            }
            int angleClose = Brackets.FindAngleClose(line, position + 1);
            // The closing `>` must exist and must not be the last character, otherwise there is no
            // name to move.
            if (angleClose > -1 && angleClose < line.Length - 1)
            {
                string methodName = Identifiers.GetQualifiedWordAt(line, angleClose + 1);
                if (methodName.Length > 0)
                {
                    // The name is searched from angleClose so spaces between `>` and the name are
                    // skipped and nameIndex is its real start.
                    int nameIndex = TextSearch.IndexOfText(line, methodName, angleClose);
                    if (TextUtil.NextNonSpaceChar(line, nameIndex + methodName.Length) == '(')
                    {
                        // The name is removed first; the insertion point position + 1, just after
                        // the dot, lies before the removed span, so its index is unaffected.
                        line = line.Remove(nameIndex, methodName.Length);
                        line = line.Insert(position + 1, methodName);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Fixed name of the field holding the enclosing instance; AddOuterInstanceField declares it
    /// and GetOuterInstancePath chains it.
    /// </summary>
    public static string OuterInstanceName
    {
        get
        {
            return "outerInstance";
        }
    }
    /// <summary>
    /// Makes the enclosing-instance reference of an inner class explicit. After the first `{` line
    /// found from lineIndex it inserts a private field named by OuterInstanceName, typed as the
    /// outer class with its type parameters, records it with TypeTable.Current.AddField, and adds a
    /// blank line. When the current type has no constructor yet, a public parameterless one is
    /// added and, if the base class is itself an inner type, it passes the outer-instance path to
    /// the base constructor. Nothing is inserted when no `{` line is found.
    /// </summary>
    public static void AddOuterInstanceField(string line, string className, System.Collections.Generic.List<string> lines, int lineIndex, string baseClassName)
    {
        int braceIndex;
        if (Blocks.FindLine(lines, "{", lineIndex, true, false, out braceIndex, "", false))
        {
            string indentation = TextUtil.GetIndentation(line);
            // When the class scope depth is above zero, the header indentation loses one Indent
            // before one is added back for members; with a four-space Indent, a header at eight
            // spaces gives members at eight.
            if (ClassScope.Current.Depth > 0 && indentation.Length > Formatting.Indent.Length)
            {
                indentation = indentation.Substring(Formatting.Indent.Length);
            }
            string outerClass = ClassScope.Current.OuterClassName;
            string outerTypeParameters = ClassScope.Current.OuterTypeParameters;
            TypeTable.Current.AddField(OuterInstanceName, true, className, outerClass, false, false, true, outerTypeParameters, "", false, outerClass);
            // Every insertion goes just below the previous one, so insertIndex grows by one per
            // line and the field, blank line and constructor stay in order.
            int insertIndex = braceIndex + 1;
            if (App.TargetIsCpp)
            {
                lines.Insert(insertIndex, indentation + Formatting.Indent + "private " + outerClass + outerTypeParameters + " " + OuterInstanceName + ";");
            }
            else if (App.TargetIsDotNet || App.TargetIsAlternate)
            {
                lines.Insert(insertIndex, indentation + Formatting.Indent + "private final " + outerClass + outerTypeParameters + " " + OuterInstanceName + ";");
            }
            else if (App.TargetIsPython)
            {
                lines.Insert(insertIndex, indentation + Formatting.Indent + "private final " + outerClass + outerTypeParameters + " " + OuterInstanceName + ";");
            }
            insertIndex++;
            lines.Insert(insertIndex, "");
            TypeInfo currentType = TypeTable.Current.CurrentType;
            // A constructor is added only when none is recorded; MarkHasConstructor keeps a later
            // call from adding another. With no current type the constructor is added but nothing
            // is recorded.
            if (currentType == null || !currentType.HasConstructor)
            {
                if (currentType != null)
                {
                    currentType.MarkHasConstructor();
                }
                insertIndex++;
                lines.Insert(insertIndex, indentation + Formatting.Indent + "public " + className + "()");
                insertIndex++;
                lines.Insert(insertIndex, indentation + Formatting.Indent + "{");
                if (baseClassName.Length > 0)
                {
                    // Only a base type marked IsInner needs an enclosing instance passed on;
                    // GetOuterInstancePath works out the chain of outerInstance steps that reaches
                    // it.
                    TypeInfo baseType = TypeTable.Current.FindType(baseClassName);
                    if (baseType != null && baseType.IsInner)
                    {
                        string outerPath = GetOuterInstancePath(baseClassName, outerClass);
                        insertIndex++;
                        if (App.TargetIsVB)
                        {
                            // Each target gets its own base-constructor keyword: MyBase for VB,
                            // super for Python, base for C#, C++ and the alternate target; other
                            // targets get no call line.
                            lines.Insert(insertIndex, indentation + Formatting.Indent + Formatting.Indent + "MyBase(" + outerPath + ");");
                        }
                        else if (App.TargetIsPython)
                        {
                            lines.Insert(insertIndex, indentation + Formatting.Indent + Formatting.Indent + "super(" + outerPath + ");");
                        }
                        else if (App.TargetIsCSharp || App.TargetIsCpp || App.TargetIsAlternate)
                        {
                            lines.Insert(insertIndex, indentation + Formatting.Indent + Formatting.Indent + "base(" + outerPath + ");");
                        }
                    }
                }
                insertIndex++;
                lines.Insert(insertIndex, indentation + Formatting.Indent + "}");
                insertIndex++;
                lines.Insert(insertIndex, "");
            }
        }
    }
    /// <summary>
    /// Returns one or more outerInstance references joined by dots, one per enclosing level to
    /// climb from the current class to the instance that contains typeName. Four cases are tried in
    /// order: typeName appears within outerClassName; its qualified name ends with outerClassName
    /// plus typeName; a prefix of outerClassName matches typeName's container; and finally a count
    /// of the dots in outerClassName. An empty string is returned on cancellation.
    /// </summary>
    public static string GetOuterInstancePath(string typeName, string outerClassName)
    {
        int index = TextUtil.FindToken(outerClassName, typeName, 0, false, true);
        string remainder;
        if (index > -1)
        {
            // For `A.B.C` and `B` the remainder `B.C` has one dot, so three references
            // `outerInstance.outerInstance.outerInstance` are joined and the trailing dot trimmed.
            remainder = outerClassName.Substring(index);
            if (remainder.IndexOf('.') > -1)
            {
                return TextUtil.Repeat(TextUtil.CountChar(remainder, '.') + 2, OuterInstanceName + ".").TrimEnd('.');
            }
            // typeName is the last segment, as `B` in `A.B`, giving two references.
            return OuterInstanceName + "." + OuterInstanceName;
        }
        string qualifiedName = TypeResolver.GetQualifiedName(typeName, 0);
        // typeName is a direct member of the outer class, e.g. qualified name `pkg.Outer.Inner`
        // with outer class `Outer`, so one reference reaches it.
        if (TextSearch.EndsWithText(qualifiedName, outerClassName + "." + typeName))
        {
            return OuterInstanceName;
        }
        int lastDot = qualifiedName.LastIndexOf('.');
        if (lastDot > -1)
        {
            // The container of typeName is compared with outerClassName and then each shorter
            // prefix; depth counts the prefixes tried. For outer `A.B.C` and container `A.B`,
            // `A.B.C` fails at depth 1 and `A.B` matches at depth 2, giving two references.
            string containerName = qualifiedName.Substring(0, lastDot);
            string scope = outerClassName;
            int depth = 0;
            while (true)
            {
                if (App.Cancelled)
                {
                    return "";
                }
                depth++;
                if (TypeTable.Current.NamesMatch(scope, 0, containerName, 0))
                {
                    return TextUtil.Repeat(depth, OuterInstanceName + ".").TrimEnd('.');
                }
                int scopeDot = scope.LastIndexOf('.');
                if (scopeDot == -1)
                {
                    break;
                }
                scope = scope.Substring(0, scopeDot);
            }
        }
        if (outerClassName.IndexOf('.') > -1)
        {
            // Fallback: one reference per dot plus one, so `A.B` gives two, and a name without
            // dots gives the single reference below.
            return TextUtil.Repeat(TextUtil.CountChar(outerClassName, '.') + 1, OuterInstanceName + ".").TrimEnd('.');
        }
        return OuterInstanceName;
    }
    /// <summary>
    /// Rewrites Java's unsigned right shift `a &gt;&gt;&gt; b` as a shift on an unsigned conversion
    /// of the left operand, cast back to the signed type. The left operand's resolved type picks
    /// short, long or int widths; in C# a left operand beginning with `-` is wrapped in
    /// `unchecked`, since converting a negative constant to an unsigned type is otherwise a compile
    /// error. Targets with no branch get empty casts, so `x &gt;&gt;&gt; 3` becomes `(x &gt;&gt;
    /// 3)`.
    /// </summary>
    public static void ConvertUnsignedShift(ref string line)
    {
        int position = -1;
        while ((position = TextUtil.FindToken(line, ">>>", position + 1, false, true)) > -1)
        {
            if (App.Cancelled)
            {
                return;
            }
            // A `>>>` can also close three nested type argument lists, as in
            // `List<List<List<T>>>`; when a matching `<` is found the match is skipped.
            if (Brackets.FindAngleOpen(line, position + 2) > -1)
            {
                continue;
            }
            string leftOperand = ExpressionHelper.GetOperandBefore(line, position, OperandOptions.None).Trim();
            bool isNegative = TextSearch.StartsWithChar(leftOperand, '-');
            string typeName = TypeResolver.GetTypeName(leftOperand, false);
            // leftIndex is where the left operand text starts, searched backwards from the
            // operator.
            int leftIndex = TextSearch.LastIndexOfText(line, leftOperand, position);
            string unsignedOperand = leftOperand;
            string signedCast = "";
            if (App.TargetIsCSharp)
            {
                switch (typeName)
                {
                    case "short":
                        signedCast = "(short)";
                        if (isNegative)
                        {
                            unsignedOperand = "unchecked((ushort)" + leftOperand + ")";
                        }
                        else
                        {
                            unsignedOperand = "(ushort)" + leftOperand;
                        }
                        break;
                    case "long":
                        signedCast = "(long)";
                        if (isNegative)
                        {
                            unsignedOperand = "unchecked((ulong)" + leftOperand + ")";
                        }
                        else
                        {
                            unsignedOperand = "(ulong)" + leftOperand;
                        }
                        break;
                    default:
                        signedCast = "(int)";
                        if (isNegative)
                        {
                            unsignedOperand = "unchecked((uint)" + leftOperand + ")";
                        }
                        else
                        {
                            unsignedOperand = "(uint)" + leftOperand;
                        }
                        break;
                }
            }
            else if (App.TargetIsVB)
            {
                switch (typeName)
                {
                    case "Short":
                        signedCast = "CShort";
                        unsignedOperand = "CUShort(" + leftOperand + ")";
                        break;
                    case "Long":
                        signedCast = "CLng";
                        unsignedOperand = "CULng(" + leftOperand + ")";
                        break;
                    default:
                        signedCast = "CInt";
                        unsignedOperand = "CUInt(" + leftOperand + ")";
                        break;
                }
            }
            else if (App.TargetIsCpp)
            {
                switch (typeName)
                {
                    case "short":
                        signedCast = "static_cast<short>";
                        unsignedOperand = "static_cast<DorbevoCoreTempUnsignedShort>(" + leftOperand + ")";
                        break;
                    case "DorbevoCoreTempLong":
                        signedCast = "static_cast<DorbevoCoreTempLong>";
                        unsignedOperand = "static_cast<DorbevoCoreTempUnsignedLong>(" + leftOperand + ")";
                        break;
                    default:
                        signedCast = "static_cast<int>";
                        unsignedOperand = "static_cast<DorbevoCoreTempUnsignedInt>(" + leftOperand + ")";
                        break;
                }
            }
            string rightOperand = ExpressionHelper.GetOperandAfter(line, position + 2, OperandOptions.None);
            if (rightOperand.Length > 0)
            {
                // The edits run right to left so earlier indexes stay valid: for `x >>> 3` with an
                // int `x` in C#, `)` goes after `3`, one `>` is removed at position, then `x` is
                // replaced, giving `(int)((uint)x >> 3)`. With an empty right operand nothing
                // changes and the scan moves on.
                int rightEnd = TextSearch.IndexOfText(line, rightOperand, position + 2) + rightOperand.Length;
                line = line.Insert(rightEnd, ")");
                line = line.Remove(position, 1);
                line = TextUtil.ReplaceAt(line, leftIndex, leftOperand.Length, signedCast + "(" + unsignedOperand);
            }
        }
    }
    /// <summary>
    /// Converts a Java `synchronized` method by locking its body. The lock target is `Name.class`
    /// for a static method (`&lt;missing class&gt;.class` when no class name is known); for an
    /// instance method it is the configured mutex name or `lock_object` when
    /// Options.Cpp.UseScopedLock is set, and `this` otherwise. With the scoped-lock option one
    /// `std::scoped_lock` line becomes the first body line; otherwise the body is indented one
    /// level and wrapped in a `synchronized(target)` block. The first non-blank line after the
    /// header is taken as the opening brace.
    /// </summary>
    public static void ConvertSynchronizedMethod(string line, bool isStatic, System.Collections.Generic.List<string> lines, int lineIndex, string methodName)
    {
        string lockTarget = "";
        if (isStatic)
        {
            string className = ClassScope.Current.GetClassName();
            if (className.Length == 0)
            {
                lockTarget = "<missing class>.class";
            }
            else
            {
                lockTarget = className + ".class";
            }
        }
        else if (Options.Cpp.UseScopedLock)
        {
            string lockName = MutexSettings.LockName;
            if (lockName.Length > 0)
            {
                lockTarget = lockName;
            }
            else
            {
                lockTarget = "lock_object";
            }
        }
        else
        {
            lockTarget = "this";
        }
        int braceIndex = ExpressionHelper.NextNonBlankLine(lines, lineIndex + 1);
        if (braceIndex > -1)
        {
            if (Options.Cpp.UseScopedLock)
            {
                lines.Insert(braceIndex + 1, TextUtil.CurrentIndentation + Formatting.Indent + "std::scoped_lock<std::mutex> lock(" + lockTarget + ");");
                return;
            }
            int blockEnd = Blocks.FindBlockEnd(lines, braceIndex);
            if (blockEnd > -1)
            {
                // Every line strictly between the braces gains one Indent, so the body sits one
                // level deeper inside the new block.
                for (int index = braceIndex + 1; index < blockEnd; index++)
                {
                    lines[index] = Formatting.Indent + lines[index];
                }
                string indentation = TextUtil.CurrentIndentation + Formatting.Indent;
                // The closing `}` is inserted at blockEnd, before the method's own closing brace,
                // first, so blockEnd is still correct; the two header lines then go in above the
                // body.
                lines.Insert(blockEnd, indentation + "}");
                lines.Insert(braceIndex + 1, indentation + "{");
                // Inserted at the same index as the `{`, so it ends up above it, giving
                // `synchronized(target)`, `{`, body, `}`.
                lines.Insert(braceIndex + 1, indentation + "synchronized(" + lockTarget + ")");
            }
        }
    }
    /// <summary>
    /// Normalizes the qualifier of a member access the caller has located. `this.` and `super.` are
    /// removed with their dot; a qualifier spelled differently from typeName but resolving to it is
    /// replaced by typeName. The ref indexes are moved by the change in length so they still point
    /// into the edited line; an empty qualifier returns at once.
    /// </summary>
    public static void RemoveRedundantQualifier(ref string line, string typeName, ref string qualifier, ref int qualifierIndex, ref int memberIndex, ref int endIndex)
    {
        if (qualifier.Length == 0)
        {
            return;
        }
        if (qualifier == JavaKeywords.This || qualifier == JavaKeywords.Super)
        {
            // Removing qualifier.Length + 1 characters takes the dot too: for `this.count` with
            // qualifierIndex 4, five characters go, memberIndex becomes 4 and endIndex drops by 5.
            line = line.Remove(qualifierIndex, qualifier.Length + 1);
            memberIndex = qualifierIndex;
            endIndex = endIndex - (qualifier.Length + 1);
            qualifier = "";
            return;
        }
        string baseType, genericArguments, arraySuffix;
        // The first test excludes a qualifier already equal to typeName, so replacement happens
        // only when the spelling differs.
        if (!TypeResolver.IsSameType(qualifier, typeName) && TypeResolver.TryResolveType(qualifier, out baseType, out genericArguments, out arraySuffix, false, false) && TypeResolver.IsSameType(baseType, typeName))
        {
            line = TextUtil.ReplaceAt(line, qualifierIndex, qualifier.Length, typeName);
            // lengthChange is negative when typeName is shorter; positions after the qualifier
            // move by it.
            int lengthChange = typeName.Length - qualifier.Length;
            memberIndex = memberIndex + lengthChange;
            endIndex = endIndex + lengthChange;
            qualifier = typeName;
        }
    }
    /// <summary>
    /// True when the line begins with a dot and one of the UnboxingMethods keys, e.g.
    /// `.intValue()`. The keys include `()`, so `.intValue` without parentheses does not match.
    /// </summary>
    public static bool HasUnboxingCall(string line)
    {
        foreach (string methodName in UnboxingMethods.Keys)
        {
            if (TextSearch.StartsWithText(line, "." + methodName))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// When Options.Nullable.UseValueCalls is set, replaces calls such as `.intValue()` with
    /// `.value()`, but only where the type of the expression before the dot resolves to the same
    /// primitive kind as the type the method maps to in UnboxingMethods. A call on an expression
    /// whose type is unknown or of another kind, such as `longValue()` on an int-kind value, is
    /// left alone.
    /// </summary>
    public static void ConvertUnboxingCalls(ref string line)
    {
        if (!Options.Nullable.UseValueCalls)
        {
            return;
        }
        foreach (string methodName in UnboxingMethods.Keys)
        {
            int position = -1;
            while ((position = TextUtil.FindToken(line, "." + methodName, position + 1, false, true)) > -1)
            {
                if (App.Cancelled)
                {
                    return;
                }
                // position is the dot, so position + 1 marks where the method name begins and the
                // expression type is taken from what precedes it.
                string expressionType = ExpressionHelper.GetExpressionTypeBefore(line, position + 1);
                string baseType, genericArguments, arraySuffix;
                if (expressionType.Length > 0 && TypeResolver.TryResolveType(expressionType, out baseType, out genericArguments, out arraySuffix, false, false) && TypeResolver.GetPrimitiveKind(baseType) == TypeResolver.GetPrimitiveKind(UnboxingMethods[methodName]))
                {
                    // The replacement changes the length, but scanning resumes at position + 1,
                    // inside the new `.value()` and past its dot.
                    line = TextUtil.ReplaceAt(line, position, ("." + methodName).Length, ".value()");
                }
            }
        }
    }
    /// <summary>
    /// Decides what a line inside a Java enum body is. A line that opens a block, or one the caller
    /// marks with notConstantList, is classified directly. Otherwise it is split into
    /// comma-separated constants: each name may be renamed; a constant whose argument list has
    /// several arguments or one string argument ends processing at once with `handled` set and
    /// `constants` filled; any entry that is neither an identifier nor a simple call makes the line
    /// a non-constant. Non-constant lines classifying as method headers, abstract method headers or
    /// field declarations set `handled`; nested type declarations are disabled with a warning.
    /// </summary>
    public static void ProcessEnumConstants(ref string line, System.Collections.Generic.List<string> lines, int lineIndex, out string[] constants, out bool handled, out LineKind kind, bool notConstantList)
    {
        constants = null;
        handled = false;
        kind = LineKind.Other;
        bool opensBlock = Blocks.OpensBlock(line, lines, lineIndex);
        bool isConstantList;
        if (opensBlock || notConstantList)
        {
            isConstantList = false;
        }
        else
        {
            isConstantList = true;
            // Split at top-level commas, so `A(1, 2), B` gives two entries.
            constants = TextUtil.SplitTopLevel(line, ',', false);
            for (int index = 0; index < constants.Length; index++)
            {
                // The trailing `;` and spaces come off, so the last constant `B;` reads as `B`.
                string constant = constants[index].Trim().TrimEnd(';', ' ');
                if (constant.Length > 0)
                {
                    string name = Identifiers.GetWordAt(constant, 0);
                    // A renamed constant replaces its array entry and every whole-token occurrence
                    // of the old name in `line`.
                    if (name.Length > 0 && Renamer.TryRename(name, out string newName))
                    {
                        string replacement = newName;
                        constants[index] = replacement;
                        line = TextUtil.ReplaceToken(line, name, replacement, false, true);
                    }
                    if (TextSearch.EndsWithChar(constant, ')'))
                    {
                        int openIndex = Brackets.FindOpen(constant, constant.Length - 1);
                        if (openIndex > -1)
                        {
                            // A space before the `(` means the text is not a constant: `RED("r")`
                            // passes while `void paint()` ends the constant list.
                            if (constant.Substring(0, openIndex).Trim().Contains(" "))
                            {
                                isConstantList = false;
                            }
                            else
                            {
                                string arguments = Brackets.GetInner(constant, openIndex, constant.Length - 1);
                                if (arguments.Length > 0)
                                {
                                    string[] argumentParts = TextUtil.SplitTopLevel(arguments, ',', false);
                                    if (argumentParts.Length == 1)
                                    {
                                        // A single argument counts when it starts with a `"`; for
                                        // VB-family targets a char literal is excluded, since VB
                                        // writes those as a quoted character with a `c` suffix.
                                        if (TextUtil.IsTokenAt(argumentParts[0], 0, "\"", true, true, true) && (!App.TargetIsVBFamily || !TextUtil.IsCharLiteral(argumentParts[0].Trim())))
                                        {
                                            handled = true;
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        // Two or more arguments also end the method as handled.
                                        handled = true;
                                        return;
                                    }
                                }
                                else
                                {
                                    // Empty parentheses, as in `A()`, and an unmatched `)`, below,
                                    // both mean the line is not a constant list.
                                    isConstantList = false;
                                }
                            }
                        }
                        else
                        {
                            isConstantList = false;
                        }
                    }
                    else if (!Identifiers.IsIdentifier(constant))
                    {
                        isConstantList = false;
                    }
                    // The first entry that is not a constant ends the loop; the remaining entries
                    // are not inspected.
                    if (!isConstantList)
                    {
                        break;
                    }
                }
            }
        }
        if (!isConstantList)
        {
            // kind is reported for every non-constant line, including those that leave `handled`
            // false.
            kind = LineAnalyzer.Classify(line, opensBlock, "");
            if (kind == LineKind.MethodHeader)
            {
                handled = true;
                return;
            }
            if (kind == LineKind.AbstractMethodHeader)
            {
                handled = true;
                return;
            }
            if (kind == LineKind.FieldDeclaration)
            {
                handled = true;
                return;
            }
            if (LineAnalyzer.IsTypeDeclaration(kind))
            {
                Warnings.Add(ConversionWarning.TypesWithinEnumsAreNotConverted);
                // Types nested in an enum are not converted; DisableBlock deals with the whole
                // block starting at this line.
                Blocks.DisableBlock(ref line, lines, lineIndex);
                handled = true;
            }
        }
    }
    /// <summary>
    /// Checks whether the first non-blank line after startIndex opens a block that closes right
    /// before endIndex, with only blank lines between. If so, and the header ends in its first
    /// parenthesised argument list, it returns those arguments, overwrites the header, opening and
    /// closing lines with "ignore" and removes one Indent from each body line. Every body line
    /// containing `this` adds ThisUsedInAnonymousInnerClass, since there `this` means the anonymous
    /// instance; these warnings are added before the header check and stay even when false is
    /// returned.
    /// </summary>
    public static bool TryUnwrapAnonymousClass(System.Collections.Generic.List<string> lines, int startIndex, int endIndex, out string arguments)
    {
        arguments = "";
        int headerIndex = ExpressionHelper.NextNonBlankLine(lines, startIndex + 1);
        int openIndex;
        // openIndex is the line holding the `{`, which may differ from headerIndex.
        if (headerIndex > -1 && Blocks.OpensBlock(lines[headerIndex], lines, headerIndex, out openIndex))
        {
            int closeIndex = Blocks.FindBlockEnd(lines, openIndex);
            if (closeIndex > -1 && ExpressionHelper.NextNonBlankLine(lines, closeIndex + 1) == endIndex)
            {
                for (int index = openIndex + 1; index <= closeIndex; index++)
                {
                    if (TextUtil.FindWord(lines[index], JavaKeywords.This, 0, true) > -1)
                    {
                        Warnings.Add(ConversionWarning.ThisUsedInAnonymousInnerClass);
                    }
                }
                string header = lines[headerIndex].Trim();
                int parenOpen = header.IndexOf('(');
                int parenClose = Brackets.FindClose(header, parenOpen);
                // The header's first `(` must match a `)` that is its last character: `Base(1, 2)`
                // yields `1, 2`, while a header with text after the parentheses is rejected.
                if (parenClose > -1 && parenClose == header.Length - 1)
                {
                    arguments = Brackets.GetInner(header, parenOpen, parenClose);
                    lines[headerIndex] = "ignore";
                    lines[openIndex] = "ignore";
                    lines[closeIndex] = "ignore";
                    for (int index = openIndex + 1; index < closeIndex; index++)
                    {
                        // Only lines starting with a full Indent are shifted; lines indented less
                        // keep their text.
                        if (TextSearch.StartsWithText(lines[index], Formatting.Indent))
                        {
                            lines[index] = lines[index].Substring(Formatting.Indent.Length);
                        }
                    }
                    return true;
                }
            }
        }
        return false;
    }
    public static void ProcessAnnotations(ref string line, bool skipLeading, bool keepOverride, out string attributes, out bool isOverride, out bool isAnnotationType, out bool isFunctionalInterface)
    {
        attributes = "";
        isOverride = false;
        isAnnotationType = false;
        isFunctionalInterface = false;
        if (TextUtil.FindToken(line, "@@interface", 0, false, true) > -1)
        {
            isAnnotationType = true;
            if (App.TargetIsCSharp)
            {
                line = TextUtil.ReplaceWord(line, "@@interface", Keywords.Class, false, false, true);
                // `public @@interface Tag` becomes `public class Tag` followed by
                // Keywords.BaseTypeSeparator and `System.Attribute`.
                line = line + " " + Keywords.BaseTypeSeparator + " System.Attribute";
            }
            else
            {
                line = line.Replace("@@", "@");
            }
        }
        if (TextUtil.IsTokenAt(line, 0, "@@", true, true, true))
        {
            if (!skipLeading)
            {
                ConvertLeadingAnnotations(ref line, out attributes, out isOverride, out isFunctionalInterface);
            }
        }
        else if (TextUtil.FindToken(line, "@@Override", 0, false, true) > -1 && !keepOverride)
        {
            isOverride = true;
            // The token includes the trailing space, so an `@@Override` ending the line is removed
            // by the loop below instead, which also counts it for the warning.
            line = TextUtil.ReplaceToken(line, "@@Override ", "", false, true);
        }
        bool removedAny = false;
        int position = -1;
        while ((position = TextUtil.FindToken(line, "@@", position + 1, true, true)) > -1)
        {
            if (App.Cancelled)
            {
                return;
            }
            int nameStart = position + 2;
            string annotationName = Identifiers.GetWordAt(line, nameStart);
            if (annotationName.Length > 0)
            {
                removedAny = true;
                int nameEnd = TextSearch.IndexOfText(line, annotationName, nameStart) + annotationName.Length;
                // An annotation followed by `(` is removed with its arguments: the span runs from
                // position through parenClose, 1 + parenClose - position characters; an unmatched
                // `(` leaves it in place.
                if (nameEnd < line.Length && TextUtil.NextNonSpaceChar(line, nameEnd) == '(')
                {
                    int parenOpen = line.IndexOf('(', nameEnd);
                    int parenClose = Brackets.FindClose(line, parenOpen);
                    if (parenClose > -1)
                    {
                        line = line.Remove(position, 1 + parenClose - position);
                    }
                }
                else
                {
                    // `@@Nullable String s` loses `@@Nullable`, two characters plus the name
                    // length, and NormalizeSpacing tidies the gap left behind.
                    line = line.Remove(position, "@@".Length + annotationName.Length);
                }
                TextUtil.NormalizeSpacing(ref line);
            }
        }
        if (removedAny)
        {
            Warnings.Add(ConversionWarning.MostJavaAnnotationsWillNotHaveDirectEquivalents);
        }
    }
    /// <summary>
    /// Consumes the annotations at the start of the line, leaving the indentation and the
    /// declaration that follows, and returns in `attributes` the target attributes for the few with
    /// equivalents. Override and FunctionalInterface only set their flags and never produce an
    /// attribute; for .NET targets Deprecated, WebService and WebMethod become System.Obsolete and
    /// the System.Web.Services attributes. Annotations with an argument list, and other names on
    /// C++, Python, alternate and .NET targets, produce nothing and count toward the warning.
    /// Collected attributes are wrapped as `[...]` for C# and C++ or `&lt;...&gt;` for VB, then
    /// passed through OutputFixer.Apply.
    /// </summary>
    public static void ConvertLeadingAnnotations(ref string line, out string attributes, out bool isOverride, out bool isFunctionalInterface)
    {
        attributes = "";
        isOverride = false;
        isFunctionalInterface = false;
        if (App.TargetIsCSharp)
        {
            // For C#, fully qualified java.lang.annotation names Retention, RetentionPolicy,
            // Target and Inherited are shortened to their simple names.
            if (line.IndexOf('.') > -1 && TextSearch.IndexOfText(line, "java.lang.") > -1)
            {
                line = TextUtil.ReplaceWord(line, "java.lang.annotation.Retention", "Retention", true, true, true);
                line = TextUtil.ReplaceWord(line, "java.lang.annotation.RetentionPolicy", "RetentionPolicy", true, true, true);
                line = TextUtil.ReplaceWord(line, "java.lang.annotation.Target", "Target", true, true, true);
                line = TextUtil.ReplaceWord(line, "java.lang.annotation.Inherited", "Inherited", true, true, true);
            }
            if (line.Contains("@@Inherited"))
            {
                // `@@Inherited` is deleted; when it starts the line the indentation is kept and
                // the gap it leaves is trimmed.
                if (TextUtil.IsTokenAt(line, 0, "@@Inherited", true, true, true))
                {
                    line = TextUtil.GetIndentation(line) + line.Replace("@@Inherited", "").TrimStart(System.Array.Empty<char>());
                }
                else
                {
                    line = line.Replace("@@Inherited", "");
                }
            }
        }
        bool droppedAny = false;
        int annotationIndex = -1;
        int position = 0;
        // position marks the end of what has been consumed so far; each pass looks for the next
        // `@@` from there.
        while (position < line.Length && (annotationIndex = TextSearch.IndexOfText(line, "@@", position)) > -1)
        {
            if (App.Cancelled)
            {
                return;
            }
            // An `@@` inside round brackets belongs to a parameter, so the leading run ends there.
            if (Brackets.IsInside(line, annotationIndex, BracketType.Round))
            {
                break;
            }
            string annotationName = Identifiers.GetWordAt(line, annotationIndex + "@@".Length);
            int nameIndex = TextSearch.IndexOfText(line, annotationName, annotationIndex);
            string attribute = "";
            if (TextUtil.NextNonSpaceChar(line, nameIndex + annotationName.Length) == '(')
            {
                int parenOpen = TextUtil.FindToken(line, '(', nameIndex);
                int parenClose = Brackets.FindClose(line, parenOpen);
                // An unclosed argument list stops the scan, leaving it and the rest of the line in
                // place.
                if (parenClose == -1)
                {
                    break;
                }
                // Annotations with arguments, such as `@@SuppressWarnings("x")`, never become
                // attributes; they are counted as dropped and consumed up to their `)`.
                attribute = line.Substring(nameIndex, 1 + parenClose - nameIndex).Trim();
                droppedAny = true;
                attribute = "";
                position = parenClose + 1;
            }
            else
            {
                position = nameIndex + annotationName.Length;
                if (annotationName == "Override" || annotationName == "java.lang.Override")
                {
                    isOverride = true;
                    if (App.TargetIsPython || App.TargetIsAlternate)
                    {
                        attribute = "";
                    }
                }
                else if (annotationName == "FunctionalInterface" || annotationName == "java.lang.FunctionalInterface")
                {
                    isFunctionalInterface = true;
                    if (App.TargetIsPython)
                    {
                        droppedAny = true;
                        attribute = "";
                    }
                }
                else if (App.TargetIsCpp || App.TargetIsPython || App.TargetIsAlternate)
                {
                    droppedAny = true;
                    attribute = "";
                }
                else if (App.TargetIsDotNet)
                {
                    if (annotationName == "Deprecated" || annotationName == "java.lang.Deprecated")
                    {
                        attribute = "System.Obsolete";
                    }
                    else if (annotationName == "WebService" || annotationName == "javax.jws.WebService")
                    {
                        attribute = "System.Web.Services.WebService";
                    }
                    else if (annotationName == "WebMethod" || annotationName == "javax.jws.WebMethod")
                    {
                        attribute = "System.Web.Services.WebMethod";
                    }
                    else
                    {
                        droppedAny = true;
                        attribute = "";
                    }
                }
            }
            if (attribute.Length > 0)
            {
                if (attributes.Length > 0)
                {
                    attributes = attributes + ", ";
                }
                attributes = attributes + attribute;
            }
        }
        // Everything before position, the consumed annotations, is cut off. Example for C#: `
        // @@Deprecated @@Override void f()` yields line `    void f()`, isOverride true and
        // attributes `[System.Obsolete]`.
        line = TextUtil.GetIndentation(line) + line.Substring(position).TrimStart(System.Array.Empty<char>());
        if (droppedAny)
        {
            Warnings.Add(ConversionWarning.MostJavaAnnotationsWillNotHaveDirectEquivalents);
        }
        // Without attributes there is nothing to wrap, so OutputFixer is not run.
        if (attributes.Length == 0)
        {
            return;
        }
        if (attributes.Length > 0)
        {
            if (App.TargetIsCSharp || App.TargetIsCpp)
            {
                attributes = "[" + attributes + "]";
            }
            else if (App.TargetIsVB)
            {
                attributes = "<" + attributes + ">";
            }
        }
        OutputFixer.Apply(ref attributes, null, -1, null);
    }
    /// <summary>
    /// Blanks out a brace-delimited block from startIndex by overwriting every line up to the
    /// matching closing line with "ignore", copying each original into removedLines first when that
    /// list is given. Depth changes only for lines that are exactly `{` or `}` once a trailing
    /// comment is split off; braces sharing a line with other text do not count, and lines starting
    /// a block comment are removed without being examined. If no matching `}` is found, every line
    /// to the end of the list is blanked.
    /// </summary>
    public static void RemoveBlock(System.Collections.Generic.List<string> lines, int startIndex, System.Collections.Generic.List<string> removedLines)
    {
        int depth = 0;
        int endIndex = -1;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length > 0 && !TextSearch.StartsWithText(trimmed, Comments.BlockStart))
            {
                // The comment text is discarded and only the remaining code is tested, so `} //
                // end` counts as a closing brace.
                Comments.SplitTrailing(ref trimmed, out string _);
                if (trimmed == "{")
                {
                    depth++;
                }
                else if (trimmed == "}")
                {
                    depth--;
                    // Depth back at zero means the outermost block has closed; that line is
                    // removed too and the loop ends.
                    if (depth == 0)
                    {
                        if (removedLines != null)
                        {
                            removedLines.Add(lines[index]);
                        }
                        lines[index] = "ignore";
                        endIndex = index;
                        break;
                    }
                }
            }
            if (removedLines != null)
            {
                removedLines.Add(lines[index]);
            }
            lines[index] = "ignore";
        }
        // When the block had a blank line both before and after it, the one after is also ignored
        // so a single blank line remains; this needs the block to have closed with lines on both
        // sides.
        if (endIndex > -1 && endIndex + 1 < lines.Count && startIndex - 1 > -1 && lines[startIndex - 1].Trim().Length == 0 && lines[endIndex + 1].Trim().Length == 0)
        {
            lines[endIndex + 1] = "ignore";
        }
    }
    /// <summary>
    /// Comments out a brace-delimited block from startIndex with Comments.CommentOut, tracking
    /// depth exactly as RemoveBlock does, and stops after the line that brings depth back to zero.
    /// Without a matching `}` every remaining line is commented out.
    /// </summary>
    public static void CommentOutBlock(System.Collections.Generic.List<string> lines, int startIndex)
    {
        int depth = 0;
        for (int index = startIndex; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();
            if (trimmed.Length > 0 && !TextSearch.StartsWithText(trimmed, Comments.BlockStart))
            {
                Comments.SplitTrailing(ref trimmed, out string _);
                if (trimmed == "{")
                {
                    depth++;
                }
                else if (trimmed == "}")
                {
                    depth--;
                    if (depth == 0)
                    {
                        lines[index] = Comments.CommentOut(lines[index]);
                        return;
                    }
                }
            }
            lines[index] = Comments.CommentOut(lines[index]);
        }
    }
    /// <summary>
    /// Finds each `new Type[...] {...}` array creation, optionally with `&lt;...&gt;` type
    /// arguments or, for VB, `(Of ...)`, and hands its brace list to ConvertInitializerValues with
    /// the type name as element type and the rank taken from the dimension brackets. Lines without
    /// `{` return at once, and a type name at the very end of the line or an unmatched type
    /// argument list stops the whole scan.
    /// </summary>
    public static void ConvertArrayInitializers(ref string line)
    {
        if (line.IndexOf('{') == -1)
        {
            return;
        }
        int position = -1;
        while ((position = TextUtil.FindWord(line, JavaKeywords.New, position + 1, true)) > -1)
        {
            if (App.Cancelled)
            {
                return;
            }
            int typeStart = position + JavaKeywords.New.Length;
            string typeName = Identifiers.GetWordAt(line, typeStart);
            if (typeName.Length > 0)
            {
                // typeEnd is the index just past the type name, found from typeStart so spaces
                // after `new` are skipped.
                int typeEnd = TextSearch.IndexOfText(line, typeName, typeStart) + typeName.Length;
                if (typeEnd == line.Length)
                {
                    return;
                }
                string typeArguments = "";
                int bracketIndex = -1;
                if (TextUtil.NextNonSpaceChar(line, typeEnd) == '<')
                {
                    int angleOpen = line.IndexOf('<', typeEnd);
                    int angleClose = Brackets.FindAngleClose(line, angleOpen);
                    if (angleClose > -1)
                    {
                        typeArguments = line.Substring(angleOpen, 1 + angleClose - angleOpen);
                        if (TextUtil.NextNonSpaceChar(line, angleClose + 1) == '[')
                        {
                            bracketIndex = line.IndexOf('[', angleClose + 1);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else if (App.TargetIsVB && TextUtil.IsTokenAt(line, typeEnd, "(Of ", true, true, true))
                {
                    int parenOpen = line.IndexOf('(', typeEnd);
                    int parenClose = Brackets.FindClose(line, parenOpen);
                    if (parenClose > -1)
                    {
                        typeArguments = line.Substring(parenOpen, 1 + parenClose - parenOpen);
                        if (TextUtil.NextNonSpaceChar(line, parenClose + 1) == '[')
                        {
                            bracketIndex = line.IndexOf('[', parenClose + 1);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else if (TextUtil.NextNonSpaceChar(line, typeEnd) == '[')
                {
                    bracketIndex = line.IndexOf('[', typeEnd);
                }
                if (bracketIndex > -1)
                {
                    int bracketClose = Brackets.FindSquareClose(line, bracketIndex);
                    if (bracketClose > -1)
                    {
                        if (bracketClose == line.Length)
                        {
                            return;
                        }
                        string dimensions = line.Substring(bracketIndex, 1 + bracketClose - bracketIndex);
                        // Rank is one plus the number of `][` pairs: `[]` gives 1, `[][]` 2 and
                        // `[][][]` 3.
                        int rank = 1 + TextUtil.CountOccurrences(dimensions, "][");
                        // Only an initializer following the dimensions, with just spaces between,
                        // is converted; `new int[5]` is left alone.
                        if (TextUtil.NextNonSpaceChar(line, bracketClose + 1) == '{')
                        {
                            int braceOpen = TextUtil.FindToken(line, '{', bracketClose + 1);
                            if (braceOpen > -1)
                            {
                                int braceClose = Brackets.FindClose(line, braceOpen);
                                if (braceClose > -1)
                                {
                                    // braceClose is passed by reference and updated if the
                                    // initializer text changes length.
                                    ConvertInitializerValues(ref line, typeName, typeArguments, CollectionKind.ArrayType, rank, braceOpen, ref braceClose);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Rewrites a list built by `Arrays.asList(...)` or `List.of(...)`, alone or as the single
    /// argument of `new X(...)`, into a target collection of listType with typeArguments, returning
    /// true when it did. Three shapes are handled: one sized array argument such as `new int[5]`,
    /// one array initializer such as `new int[] {1, 2}`, and a plain argument list, where nested
    /// list arguments are converted recursively. C# and C++ use a brace initializer, VB `From
    /// {...}`, Python a list literal. Other shapes return false, but the name shortening and
    /// outer-parenthesis removal stay in `line`.
    /// </summary>
    public static bool ConvertListFactory(ref string line, string listType, string typeArguments)
    {
        if (App.TargetIsVBFamily)
        {
            line = TextUtil.ReplaceToken(line, "java.util.List.@of", "List.of", true, true);
            line = TextUtil.ReplaceToken(line, "List.@of", "List.of", true, true);
            line = TextUtil.ReplaceToken(line, "@of", "of", true, true);
        }
        else
        {
            line = TextUtil.ReplaceToken(line, "java.util.List.of", "List.of", true, true);
        }
        line = TextUtil.ReplaceToken(line, "java.util.Arrays.asList", "Arrays.asList", true, true);
        // Surrounding parentheses are dropped so `(Arrays.asList(a, b))` is recognized.
        if (ExpressionHelper.HasOuterParentheses(line))
        {
            line = ExpressionHelper.RemoveOuterParentheses(line);
        }
        string factoryCall = "";
        if (TextSearch.StartsWithText(line, "Arrays.asList(") || TextSearch.StartsWithText(line, "asList("))
        {
            factoryCall = line;
        }
        else if (TextSearch.StartsWithText(line, "List.of(") || TextSearch.StartsWithText(line, "of("))
        {
            factoryCall = line;
        }
        else if (TextSearch.StartsWithText(line, JavaKeywords.New + " ") && TextSearch.EndsWithChar(line, ')'))
        {
            // For `new ArrayList<>(Arrays.asList(1, 2))`, openIndex is the `(` matching the final
            // `)`, and the factory call becomes `Arrays.asList(1, 2)`.
            int openIndex = Brackets.FindOpen(line, line.Length - 1);
            if (openIndex > -1)
            {
                if (TextUtil.IsTokenAt(line, openIndex + 1, "Arrays.asList(", true, true, true) || TextUtil.IsTokenAt(line, openIndex + 1, "asList(", true, true, true))
                {
                    factoryCall = Brackets.GetInner(line, openIndex, line.Length - 1);
                }
                else if (TextUtil.IsTokenAt(line, openIndex + 1, "List.of(", true, true, true) || TextUtil.IsTokenAt(line, openIndex + 1, "of(", true, true, true))
                {
                    factoryCall = Brackets.GetInner(line, openIndex, line.Length - 1);
                }
            }
        }
        if (factoryCall.Length > 0)
        {
            int argumentsOpen = factoryCall.IndexOf('(');
            int argumentsClose = Brackets.FindClose(factoryCall, argumentsOpen);
            if (argumentsClose > -1)
            {
                string arguments = Brackets.GetInner(factoryCall, argumentsOpen, argumentsClose);
                // The element type comes from the first type argument, split into base, generic
                // part and array suffix; with Options.General.MapTypes the base goes through
                // TypeMapper.Map.
                ExpressionHelper.SplitTypeName(GenericArgs.First(typeArguments), out string elementBase, out string elementGenerics, out string elementArrays);
                int arrayTypeLength = -1;
                string elementType;
                if (Options.General.MapTypes)
                {
                    elementType = TypeMapper.Map(elementBase) + elementGenerics + elementArrays;
                }
                else
                {
                    elementType = elementBase + elementGenerics + elementArrays;
                }
                // arrayTypeLength marks the end of a `new T` prefix when the argument is an array
                // creation; several spellings are accepted, including ArrayList and, with
                // UseOptional, std::optional wrappers. It stays -1 for ordinary arguments.
                if (TextSearch.StartsWithText(arguments, JavaKeywords.New + " " + elementType))
                {
                    arrayTypeLength = (JavaKeywords.New + " " + elementType).Length;
                }
                else if (TextSearch.StartsWithText(arguments, JavaKeywords.New + " ArrayList" + elementGenerics + elementArrays))
                {
                    arrayTypeLength = (JavaKeywords.New + " ArrayList" + elementGenerics + elementArrays).Length;
                }
                else if (TextSearch.StartsWithText(arguments, JavaKeywords.New + " java.util.ArrayList" + elementGenerics + elementArrays))
                {
                    arrayTypeLength = (JavaKeywords.New + " java.util.ArrayList" + elementGenerics + elementArrays).Length;
                }
                else if (Options.Nullable.UseOptional && TextSearch.StartsWithText(arguments, "new std::optional<" + elementType + ">"))
                {
                    arrayTypeLength = (JavaKeywords.New + " std::optional<" + elementType + ">").Length;
                }
                else if (Options.Nullable.UseOptional && TextSearch.StartsWithText(arguments, "new std::optional<ArrayList" + elementGenerics + elementArrays + ">"))
                {
                    arrayTypeLength = (JavaKeywords.New + " std::optional<ArrayList" + elementGenerics + elementArrays + ">").Length;
                }
                else if (Options.Nullable.UseOptional && TextSearch.StartsWithText(arguments, "new std::optional<java.util.ArrayList" + elementGenerics + elementArrays + ">"))
                {
                    arrayTypeLength = (JavaKeywords.New + " std::optional<java.util.ArrayList" + elementGenerics + elementArrays + ">").Length;
                }
                // An interface type cannot be instantiated, so IList becomes List for .NET
                // targets.
                if (App.TargetIsDotNet && listType == "System.Collections.Generic.IList")
                {
                    listType = "System.Collections.Generic.List";
                }
                if (arrayTypeLength > -1 && arrayTypeLength < arguments.Length && TextUtil.NextNonSpaceChar(arguments, arrayTypeLength) == '[')
                {
                    int bracketOpen = arguments.IndexOf('[', arrayTypeLength);
                    int bracketClose = Brackets.FindSquareClose(arguments, bracketOpen);
                    if (bracketClose > -1)
                    {
                        // The `[n]` ends the arguments, so the array only has a size. .NET passes
                        // the array to the list constructor, C++ and the alternate target pass the
                        // size, and Python builds a list of default values: `Arrays.asList(new
                        // int[5])` gives `[0 for _ in range(5)]`.
                        if (bracketClose + 1 == arguments.Length)
                        {
                            if (App.TargetIsDotNet)
                            {
                                line = JavaKeywords.New + " " + listType + typeArguments + "(" + arguments + ")";
                            }
                            else if (App.TargetIsCpp)
                            {
                                string size = arguments.Substring(bracketOpen + 1, bracketClose - bracketOpen - 1);
                                line = JavaKeywords.New + " " + listType + typeArguments + "(" + size + ")";
                            }
                            else if (App.TargetIsPython)
                            {
                                string size = arguments.Substring(bracketOpen + 1, bracketClose - bracketOpen - 1);
                                PrimitiveKind elementKind = TypeResolver.GetPrimitiveKind(elementBase);
                                string defaultValue;
                                if (TypeResolver.IsNumeric(elementKind))
                                {
                                    defaultValue = "0";
                                }
                                else if (elementKind == PrimitiveKind.Boolean)
                                {
                                    defaultValue = "False";
                                }
                                else if (elementKind == PrimitiveKind.Char)
                                {
                                    defaultValue = "'\\0'";
                                }
                                else
                                {
                                    defaultValue = "None";
                                }
                                line = "[" + defaultValue + " for _ in range(" + size + ")]";
                            }
                            else if (App.TargetIsAlternate)
                            {
                                string size = arguments.Substring(bracketOpen + 1, bracketClose - bracketOpen - 1);
                                line = JavaKeywords.New + " " + listType + typeArguments + "(" + size + ")";
                            }
                            return true;
                        }
                        // An initializer `{...}` right after the brackets must close exactly at
                        // the end of the arguments.
                        if (bracketClose + 1 < arguments.Length && TextUtil.NextNonSpaceChar(arguments, bracketClose + 1) == '{')
                        {
                            int braceOpen = arguments.IndexOf('{', bracketClose + 1);
                            if (Brackets.FindClose(arguments, braceOpen) == arguments.Length - 1)
                            {
                                string items = Brackets.GetInner(arguments, braceOpen, arguments.Length - 1);
                                // The items are wrapped in braces so ConvertInitializerValues can
                                // work from index 0, and the braces are stripped off afterwards.
                                string initializer = "{" + items + "}";
                                int initializerClose = initializer.Length - 1;
                                ConvertInitializerValues(ref initializer, GenericArgs.Element(typeArguments), "", CollectionKind.ListType, 1, 0, ref initializerClose);
                                items = initializer.Substring(1, initializer.Length - 2);
                                if (App.TargetIsCSharp)
                                {
                                    line = JavaKeywords.New + " " + listType + typeArguments + " {" + items + "}";
                                }
                                else if (App.TargetIsVB)
                                {
                                    line = JavaKeywords.New + " " + listType + typeArguments + " From {" + items + "}";
                                }
                                else if (App.TargetIsCpp)
                                {
                                    line = JavaKeywords.New + " " + listType + typeArguments + " {" + items + "}";
                                }
                                else if (App.TargetIsPython)
                                {
                                    line = "[" + initializer.Substring(1, initializer.Length - 2) + "]";
                                }
                                else if (App.TargetIsAlternate)
                                {
                                    line = JavaKeywords.New + " " + listType + typeArguments + " {" + items + "}";
                                }
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // When the element type is itself the target's list type, each top-level
                    // argument is converted by a recursive call with that inner type, so
                    // `List.of(List.of(1), List.of(2))` becomes a list of list initializers.
                    if ((!App.TargetIsVBFamily && TextSearch.StartsWithChar(typeArguments, '<')) || (App.TargetIsVBFamily && TextSearch.StartsWithText(typeArguments, "(Of ")))
                    {
                        string innerType = Brackets.GetInner(typeArguments, 0);
                        if ((App.TargetIsCSharp && TextSearch.StartsWithText(innerType, "System.Collections.Generic.List<")) || (App.TargetIsVB && TextSearch.StartsWithText(innerType, "Of System.Collections.Generic.List(Of ")) || (App.TargetIsCpp && TextSearch.StartsWithText(innerType, "std::vector<")) || ((App.TargetIsPython || App.TargetIsAlternate) && (TextSearch.StartsWithText(innerType, "ArrayList<") || TextSearch.StartsWithText(innerType, "java.util.ArrayList<"))))
                        {
                            if (App.TargetIsVBFamily)
                            {
                                // For VB the inner text begins with `Of `, which is removed before
                                // the type is split.
                                innerType = innerType.Substring("Of ".Length);
                            }
                            ExpressionHelper.SplitTypeName(innerType, out string innerBase, out string innerGenerics, out string innerArrays);
                            string[] nestedItems = TextUtil.SplitTopLevel(arguments, ',', false);
                            string convertedItems = "";
                            for (int itemIndex = 0; itemIndex < nestedItems.Length; itemIndex++)
                            {
                                if (itemIndex > 0)
                                {
                                    convertedItems += ", ";
                                }
                                string nestedItem = nestedItems[itemIndex].Trim();
                                ConvertListFactory(ref nestedItem, innerBase, innerGenerics);
                                convertedItems += nestedItem;
                            }
                            arguments = convertedItems;
                        }
                    }
                    // As above, the arguments are wrapped in braces for ConvertInitializerValues
                    // and unwrapped afterwards; with no arguments this yields an empty
                    // initializer.
                    string listInitializer = "{" + arguments + "}";
                    int listInitializerClose = listInitializer.Length - 1;
                    ConvertInitializerValues(ref listInitializer, GenericArgs.Element(typeArguments), "", CollectionKind.ListType, 1, 0, ref listInitializerClose);
                    arguments = listInitializer.Substring(1, listInitializer.Length - 2);
                    if (App.TargetIsCSharp)
                    {
                        line = JavaKeywords.New + " " + listType + typeArguments + " {" + arguments + "}";
                    }
                    else if (App.TargetIsVB)
                    {
                        line = JavaKeywords.New + " " + listType + typeArguments + " From {" + arguments + "}";
                    }
                    else if (App.TargetIsCpp)
                    {
                        line = JavaKeywords.New + " " + listType + typeArguments + " {" + arguments + "}";
                    }
                    else if (App.TargetIsPython)
                    {
                        line = "[" + arguments + "]";
                    }
                    else if (App.TargetIsAlternate)
                    {
                        line = JavaKeywords.New + " " + listType + typeArguments + " {" + arguments + "}";
                    }
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Rewrites `Map.ofEntries(Map.entry(k, v), ...)` and, failing that, `Map.of(k1, v1, k2, v2,
    /// ...)`, alone or as the single argument of `new X(...)`, into a target dictionary initializer
    /// of `{key, value}` pairs, returning true when it did. Only values pass through a
    /// ValueConverter; keys are kept as written. An ofEntries argument that is not a two-argument
    /// entry call returns false without trying Map.of, and an odd Map.of argument count returns
    /// false. Name shortening done before a false return stays in `line`.
    /// </summary>
    public static bool ConvertMapFactory(ref string line, string mapType, string typeArguments)
    {
        line = TextUtil.ReplaceToken(line, "java.util.Map.ofEntries", "Map.ofEntries", true, true);
        line = TextUtil.ReplaceToken(line, "java.util.Map.entry", "Map.entry", true, true);
        string factoryCall = "";
        if (TextSearch.StartsWithText(line, "Map.ofEntries(") || TextSearch.StartsWithText(line, "ofEntries("))
        {
            factoryCall = line;
        }
        else if (TextSearch.StartsWithText(line, JavaKeywords.New + " ") && TextSearch.EndsWithChar(line, ')'))
        {
            int openIndex = Brackets.FindOpen(line, line.Length - 1);
            if (openIndex > -1)
            {
                if (TextUtil.IsTokenAt(line, openIndex + 1, "Map.ofEntries(", true, true, true) || TextUtil.IsTokenAt(line, openIndex + 1, "ofEntries(", true, true, true))
                {
                    factoryCall = Brackets.GetInner(line, openIndex, line.Length - 1);
                }
            }
        }
        if (factoryCall.Length > 0)
        {
            int argumentsOpen = factoryCall.IndexOf('(');
            int argumentsClose = Brackets.FindClose(factoryCall, argumentsOpen);
            if (argumentsClose > -1)
            {
                string arguments = Brackets.GetInner(factoryCall, argumentsOpen, argumentsClose);
                if (arguments.Length > 0)
                {
                    // The element at index 1 of the split type arguments is the value type, so for
                    // `<String, Integer>` values are converted as Integer.
                    ValueConverter valueConverter = new ValueConverter(GenericArgs.Split(typeArguments)[1], "", "");
                    string[] entries = TextUtil.SplitTopLevel(arguments, ',', false);
                    string initializer = "";
                    for (int entryIndex = 0; entryIndex < entries.Length; entryIndex++)
                    {
                        string entry = entries[entryIndex].Trim();
                        if (TextSearch.StartsWithText(entry, "Map.entry(") || TextSearch.StartsWithText(entry, "entry("))
                        {
                            int entryOpen = entry.IndexOf('(');
                            int entryClose = Brackets.FindClose(entry, entryOpen);
                            if (entryClose == -1)
                            {
                                return false;
                            }
                            string entryArguments = Brackets.GetInner(entry, entryOpen, entryClose);
                            string[] keyAndValue = TextUtil.SplitTopLevel(entryArguments, ',', false);
                            if (entryArguments.Length == 0 || keyAndValue.Length != 2)
                            {
                                return false;
                            }
                            if (entryIndex > 0)
                            {
                                initializer += ", ";
                            }
                            string value = keyAndValue[1].Trim();
                            valueConverter.Convert(ref value, false);
                            // Each entry becomes `{key, value}`; `Map.entry("a", 1)` gives `{"a",
                            // 1}` once the value is converted.
                            initializer = initializer + "{" + keyAndValue[0].Trim() + ", " + value + "}";
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // IDictionary is an interface, so .NET targets instantiate Dictionary instead.
                    if (App.TargetIsDotNet && mapType == "System.Collections.Generic.IDictionary")
                    {
                        mapType = "System.Collections.Generic.Dictionary";
                    }
                    if (App.TargetIsCSharp)
                    {
                        // C# gets `new Dictionary<...> { {k, v}, ... }`, VB adds `From`, and
                        // Python gets only the braced pair list.
                        line = JavaKeywords.New + " " + mapType + typeArguments + " { " + initializer + " }";
                    }
                    else if (App.TargetIsVB)
                    {
                        line = JavaKeywords.New + " " + mapType + typeArguments + " From { " + initializer + " }";
                    }
                    else if (App.TargetIsCpp)
                    {
                        line = JavaKeywords.New + " " + mapType + typeArguments + " { " + initializer + " }";
                    }
                    else if (App.TargetIsPython)
                    {
                        line = "{ " + initializer + " }";
                    }
                    else if (App.TargetIsAlternate)
                    {
                        line = JavaKeywords.New + " " + mapType + typeArguments + " { " + initializer + " }";
                    }
                    return true;
                }
            }
        }
        if (App.TargetIsVBFamily)
        {
            line = TextUtil.ReplaceToken(line, "java.util.Map.@of", "Map.of", true, true);
            line = TextUtil.ReplaceToken(line, "Map.@of", "Map.of", true, true);
            line = TextUtil.ReplaceToken(line, "@of", "of", true, true);
        }
        else
        {
            line = TextUtil.ReplaceToken(line, "java.util.Map.of", "Map.of", true, true);
        }
        factoryCall = "";
        if (TextSearch.StartsWithText(line, "Map.of(") || TextSearch.StartsWithText(line, "of("))
        {
            factoryCall = line;
        }
        else if (TextSearch.StartsWithText(line, JavaKeywords.New + " ") && TextSearch.EndsWithChar(line, ')'))
        {
            int openIndex = Brackets.FindOpen(line, line.Length - 1);
            if (openIndex > -1)
            {
                if (TextUtil.IsTokenAt(line, openIndex + 1, "Map.of(", true, true, true) || TextUtil.IsTokenAt(line, openIndex + 1, "of(", true, true, true))
                {
                    factoryCall = Brackets.GetInner(line, openIndex, line.Length - 1);
                }
            }
        }
        if (factoryCall.Length > 0)
        {
            int argumentsOpen = factoryCall.IndexOf('(');
            int argumentsClose = Brackets.FindClose(factoryCall, argumentsOpen);
            if (argumentsClose > -1)
            {
                string arguments = Brackets.GetInner(factoryCall, argumentsOpen, argumentsClose);
                if (arguments.Length > 0)
                {
                    string[] keysAndValues = TextUtil.SplitTopLevel(arguments, ',', false);
                    // Map.of takes keys and values alternately, so an odd count, such as three
                    // arguments, cannot form pairs.
                    if (keysAndValues.Length % 2 != 0)
                    {
                        return false;
                    }
                    ValueConverter valueConverter = new ValueConverter(GenericArgs.Split(typeArguments)[1], "", "");
                    string initializer = "";
                    // Steps by two: entries pairIndex and pairIndex + 1 form one pair, so `"a", 1,
                    // "b", 2` gives `{"a", 1}, {"b", 2}`.
                    for (int pairIndex = 0; pairIndex < keysAndValues.Length; pairIndex += 2)
                    {
                        string key = keysAndValues[pairIndex].Trim();
                        string value = keysAndValues[pairIndex + 1].Trim();
                        if (pairIndex > 0)
                        {
                            initializer += ", ";
                        }
                        valueConverter.Convert(ref value, false);
                        initializer = initializer + "{" + key + ", " + value + "}";
                    }
                    if (App.TargetIsCSharp)
                    {
                        line = JavaKeywords.New + " " + mapType + typeArguments + " { " + initializer + " }";
                    }
                    else if (App.TargetIsVB)
                    {
                        line = JavaKeywords.New + " " + mapType + typeArguments + " From { " + initializer + " }";
                    }
                    else if (App.TargetIsCpp)
                    {
                        line = JavaKeywords.New + " " + mapType + typeArguments + " { " + initializer + " }";
                    }
                    else if (App.TargetIsPython)
                    {
                        line = "{ " + initializer + " }";
                    }
                    else if (App.TargetIsAlternate)
                    {
                        line = JavaKeywords.New + " " + mapType + typeArguments + " { " + initializer + " }";
                    }
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Processes doc-comment lines around a section marked with Options.General.SkipTag, using
    /// insideSkipBlock, held by the caller, to remember across calls whether the section is open.
    /// An opening tag directly after the doc prefix opens the section and blanks the line, moving
    /// any text after the tag to a new doc line at insertIndex + 1. Inside the section, a closing
    /// tag directly after the prefix closes it, a closing tag later in the line splits it, and
    /// other lines lose their doc prefix while keeping their indentation. With no tag configured
    /// nothing happens.
    /// </summary>
    public static void ProcessSkippedDocComment(string line, System.Collections.Generic.List<string> lines, int lineIndex, ref int insertIndex, ref bool insideSkipBlock)
    {
        if (Options.General.SkipTag.Length > 0)
        {
            string openTag = "<" + Options.General.SkipTag + ">";
            int openTagIndex = TextUtil.FindToken(line, openTag, 0, false, true);
            if (openTagIndex > -1)
            {
                int prefixIndex = TextSearch.IndexOfText(line, Comments.DocPrefix);
                // The tag counts only at the start of the comment text, right after the doc
                // prefix; a tag elsewhere falls through to the checks below.
                if (TextUtil.IsTokenAt(line, prefixIndex + Comments.DocPrefix.Length, openTag, true, true, true))
                {
                    insideSkipBlock = true;
                    int afterTag = openTagIndex + openTag.Length;
                    if (afterTag < line.Length && line.Substring(afterTag).Trim().Length > 0)
                    {
                        // insertIndex is advanced before inserting, and the caller sees the new
                        // value, so later insertions follow this one.
                        insertIndex = insertIndex + 1;
                        lines.Insert(insertIndex, Comments.DocPrefix + line.Substring(afterTag));
                    }
                    lines[lineIndex] = "ignore";
                    return;
                }
            }
            if (insideSkipBlock)
            {
                string closeTag = "</" + Options.General.SkipTag + ">";
                int closeTagIndex = TextUtil.FindToken(line, closeTag, 0, false, true);
                if (closeTagIndex > -1)
                {
                    int prefixIndex = TextSearch.IndexOfText(line, Comments.DocPrefix);
                    if (TextUtil.IsTokenAt(line, prefixIndex + Comments.DocPrefix.Length, closeTag, true, true, true))
                    {
                        insideSkipBlock = false;
                        lines[lineIndex] = "ignore";
                        return;
                    }
                    insertIndex = insertIndex + 1;
                    // The closing tag and everything after it go to a new doc line below with the
                    // original indentation, while the text before the tag stays on this line with
                    // the prefix and the indentation removed.
                    lines.Insert(insertIndex, TextUtil.GetIndentation(line) + Comments.DocPrefix + line.Substring(closeTagIndex));
                    line = line.Substring(0, closeTagIndex).TrimEnd(System.Array.Empty<char>());
                    line = line.Substring(prefixIndex + Comments.DocPrefix.Length);
                    lines[lineIndex] = line;
                    return;
                }
                // A line inside the section that contains the opening tag somewhere other than
                // after the prefix is left unchanged.
                if (openTagIndex == -1)
                {
                    int prefixIndex = TextSearch.IndexOfText(line, Comments.DocPrefix);
                    line = TextUtil.GetIndentation(line) + line.Substring(prefixIndex + Comments.DocPrefix.Length);
                    lines[lineIndex] = line;
                }
            }
        }
    }
    /// <summary>
    /// When a line contains the opening tag for Options.General.CodeTag, collects the commented
    /// code that follows into `code`, each piece prefixed with "\r\n", and sets `handled`. Text
    /// after the opening tag on the same line is taken too. Following comment lines are cleaned,
    /// stripped of the comment prefix and appended until the line with the closing tag, whose text
    /// before the tag is kept only if non-empty; non-comment lines add an empty line. Every
    /// consumed line is overwritten with "ignore"; without a closing tag every remaining line is
    /// consumed.
    /// </summary>
    public static void ExtractCodeBlock(string line, System.Text.StringBuilder code, System.Collections.Generic.List<string> lines, int lineIndex, out bool handled)
    {
        handled = false;
        if (Options.General.CodeTag.Length > 0)
        {
            string openTag = "<" + Options.General.CodeTag + ">";
            int openTagIndex = TextUtil.FindToken(line, openTag, 0, false, true);
            if (openTagIndex > -1)
            {
                int afterTag = openTagIndex + openTag.Length;
                if (afterTag < line.Length && line.Substring(afterTag).Trim().Length > 0)
                {
                    int commentIndex = TextSearch.IndexOfText(line, Comments.LinePrefix);
                    // The part before the comment prefix, the indentation, is joined to the text
                    // after the tag, dropping both prefix and tag.
                    code.Append("\r\n" + line.Substring(0, commentIndex) + line.Substring(afterTag));
                }
                for (int index = lineIndex + 1; index < lines.Count; index++)
                {
                    // A trailing carriage return is removed before testing for the comment prefix.
                    string current = lines[index].TrimEnd('\r');
                    if (TextUtil.IsTokenAt(current, 0, Comments.LinePrefix, true, true, true))
                    {
                        current = TextUtil.CleanCommentLine(current);
                        string closeTag = "</" + Options.General.CodeTag + ">";
                        int closeTagIndex = TextUtil.FindToken(current, closeTag, 0, false, true);
                        if (closeTagIndex > -1)
                        {
                            // Everything from the closing tag on is dropped.
                            current = current.Substring(0, closeTagIndex);
                        }
                        int commentIndex = TextSearch.IndexOfText(current, Comments.LinePrefix);
                        if (closeTagIndex > -1)
                        {
                            if (commentIndex + Comments.LinePrefix.Length < current.Length && current.Substring(commentIndex + Comments.LinePrefix.Length).Trim().Length > 0)
                            {
                                code.Append("\r\n" + current.Substring(0, commentIndex) + current.Substring(commentIndex + Comments.LinePrefix.Length));
                            }
                        }
                        else
                        {
                            code.Append("\r\n" + current.Substring(0, commentIndex) + current.Substring(commentIndex + Comments.LinePrefix.Length));
                        }
                        lines[index] = "ignore";
                        if (closeTagIndex > -1)
                        {
                            break;
                        }
                        continue;
                    }
                    // Non-comment lines inside the block keep the line count with an empty line,
                    // but their text is not copied.
                    code.Append("\r\n");
                    lines[index] = "ignore";
                }
                handled = true;
            }
        }
    }
    /// <summary>
    /// Turns a Java switch expression used as a value into a switch statement assigning a
    /// temporary, declared before it with the type of the first `yield` or single-line `-&gt;`
    /// value TypeResolver can resolve. Each `case a, b -&gt; v;` becomes `case a:`, `case b:`, `tmp
    /// = v;` and `break;`. The line keeps the text before `switch`, the temporary and whatever
    /// followed the closing brace. If an arm cannot be converted or no type resolves, the
    /// expression is commented out with a warning and `commentedOut` set. Returns true only on
    /// conversion.
    /// </summary>
    public static bool ConvertSwitchExpression(ref string line, System.Collections.Generic.List<string> lines, ref int lineIndex, out bool commentedOut)
    {
        commentedOut = false;
        int switchIndex;
        if (!LineAnalyzer.IsSwitchExpression(line, lines, lineIndex, out switchIndex))
        {
            return false;
        }
        if (TextUtil.NextNonSpaceChar(line, switchIndex + Keywords.Switch.Length) == '(')
        {
            // closeIndex is the line closing the block this line opens.
            int closeIndex = Blocks.FindBlockEnd(lines, lineIndex);
            if (closeIndex > -1)
            {
                string indentation = TextUtil.GetIndentation(line);
                System.Collections.Generic.List<string> statementLines = new System.Collections.Generic.List<string>();
                string tempName = Formatting.NextTempName;
                // The statement starts from `switch` on, at the line's indentation: `    String s
                // = switch (k) {` gives `    switch (k) {`.
                statementLines.Add(indentation + line.Substring(switchIndex));
                bool convertible = true;
                string declaration = "";
                for (int index = lineIndex + 1; index < closeIndex; index++)
                {
                    string current = lines[index].TrimEnd();
                    if (TextUtil.IsTokenAt(current, 0, Comments.LinePrefix, true, true, true))
                    {
                        statementLines.Add(current);
                    }
                    else if (current.TrimStart(System.Array.Empty<char>()).Length == 0)
                    {
                        statementLines.Add(current);
                    }
                    else
                    {
                        Comments.SplitTrailing(ref current, out string trailingComment);
                        bool addBreak = false;
                        // A `yield v;` becomes `tmp = v;`; the first resolvable yield value
                        // supplies the declaration type, and a `break;` follows unless the next
                        // non-blank line already is one.
                        if (TextUtil.IsTokenAt(current, 0, "yield", true, false, true))
                        {
                            if (declaration.Length == 0)
                            {
                                int yieldIndex = TextSearch.IndexOfText(current, "yield");
                                if (TypeResolver.TryResolveType(current.Substring(yieldIndex + "yield".Length).TrimStart(System.Array.Empty<char>()).TrimEnd(';', ' '), out string yieldBase, out string yieldGenerics, out string yieldArrays, false, true))
                                {
                                    declaration = indentation + yieldBase + yieldGenerics + yieldArrays + " " + tempName + ";";
                                }
                            }
                            current = TextUtil.ReplaceToken(current, "yield", tempName + " = ", false, true);
                            int nextIndex = ExpressionHelper.NextNonBlankLine(lines, index + 1);
                            if (nextIndex > -1 && !TextUtil.IsTokenAt(lines[nextIndex], 0, Keywords.Break + ";", true, true, true))
                            {
                                addBreak = true;
                            }
                        }
                        bool isCase = TextUtil.IsTokenAt(current, 0, Keywords.Case, true, false, true);
                        bool isDefault = !isCase && TextUtil.IsTokenAt(current, 0, Keywords.Default, true, false, true);
                        if (isCase || isDefault)
                        {
                            int arrowIndex = TextSearch.IndexOfText(current, "->");
                            if (arrowIndex > -1)
                            {
                                if (isCase)
                                {
                                    int labelsStart = TextSearch.IndexOfText(current, Keywords.Case) + Keywords.Case.Length;
                                    // Labels before the arrow are split at commas, one `case` line
                                    // each: `case 1, 2 ->` gives `case 1:` and `case 2:`.
                                    string[] labels = TextUtil.SplitTopLevel(current.Substring(labelsStart, arrowIndex - labelsStart).Trim(), ',', false);
                                    for (int labelIndex = 0; labelIndex < labels.Length; labelIndex++)
                                    {
                                        statementLines.Add(indentation + Formatting.Indent + Keywords.Case + " " + labels[labelIndex].Trim() + ":");
                                    }
                                }
                                else
                                {
                                    statementLines.Add(indentation + Formatting.Indent + Keywords.Default + ":");
                                }
                                // A single-line arm ends with `;`; its value becomes an assignment
                                // two levels deeper, followed by a `break;`.
                                if (TextSearch.EndsWithChar(current, ';'))
                                {
                                    string value = current.Substring(arrowIndex + "->".Length).TrimStart(System.Array.Empty<char>());
                                    if (declaration.Length == 0 && TypeResolver.TryResolveType(value.TrimEnd(';', ' '), out string valueBase, out string valueGenerics, out string valueArrays, false, true))
                                    {
                                        declaration = indentation + valueBase + valueGenerics + valueArrays + " " + tempName + ";";
                                    }
                                    current = indentation + Formatting.Indent + Formatting.Indent + tempName + " = " + value;
                                    addBreak = true;
                                }
                                else
                                {
                                    if (TextSearch.EndsWithText(current, "->"))
                                    {
                                        // An arm ending with `->` keeps the labels already added,
                                        // but the arm line itself is not copied; the lines after
                                        // it are processed one by one.
                                        continue;
                                    }
                                    // Any other multi-line arm cannot be turned into an
                                    // assignment, so conversion is abandoned.
                                    convertible = false;
                                    break;
                                }
                            }
                        }
                        if (trailingComment.Length > 0)
                        {
                            current = current + " " + Comments.LinePrefix + trailingComment;
                        }
                        statementLines.Add(current);
                        if (addBreak)
                        {
                            statementLines.Add(indentation + Formatting.Indent + Formatting.Indent + Keywords.Break + ";");
                        }
                    }
                }
                if (convertible && declaration.Length > 0)
                {
                    line = line.Substring(0, switchIndex) + tempName;
                    string closingLine = lines[closeIndex].TrimEnd();
                    int braceIndex = closingLine.IndexOf('}');
                    // Text after the closing brace, like `;` or `);`, moves onto the rewritten
                    // line; when the brace ends its line, a following line starting with `)` is
                    // pulled up and blanked.
                    if (braceIndex < closingLine.Length - 1)
                    {
                        string rest = closingLine.Substring(braceIndex + 1);
                        line = line + rest;
                    }
                    else
                    {
                        int nextIndex = ExpressionHelper.NextNonBlankLine(lines, closeIndex + 1);
                        if (nextIndex > -1)
                        {
                            string nextLine = lines[nextIndex].Trim();
                            if (TextSearch.StartsWithChar(nextLine, ')'))
                            {
                                lines[nextIndex] = "ignore";
                                line = line + nextLine;
                            }
                        }
                    }
                    statementLines.Add(closingLine.Substring(0, braceIndex + 1));
                    // The original body through the closing line is blanked, since statementLines
                    // already holds its converted copy.
                    for (int index = lineIndex + 1; index <= closeIndex; index++)
                    {
                        lines[index] = "ignore";
                    }
                    lines[lineIndex] = line;
                    // lineIndex moves back one; the declaration is inserted at the old index, then
                    // the statement lines, pushing the rewritten line below them. The result
                    // reads: declaration, switch statement, then for example `    String s =
                    // tmp;`.
                    lineIndex = lineIndex - 1;
                    int insertIndex = lineIndex;
                    insertIndex++;
                    lines.Insert(insertIndex, declaration);
                    foreach (string statementLine in statementLines)
                    {
                        insertIndex++;
                        lines.Insert(insertIndex, statementLine);
                    }
                    return true;
                }
                // Fallback: the switch line and its block are commented out.
                line = Comments.CommentOut(line);
                Blocks.CommentOutBlockLines(lines, lineIndex);
                Warnings.Add(ConversionWarning.SwitchExpressionNotConverted);
                // In statement context, when the closing line is now a comment, a `;` line with
                // that line's indentation is inserted after it.
                if (SwitchContext.IsStatementContext(lines, lineIndex) && TextSearch.StartsWithText(lines[closeIndex], Comments.LinePrefix))
                {
                    lines.Insert(closeIndex + 1, TextUtil.GetIndentation(lines[closeIndex].Substring(Comments.LinePrefix.Length)) + ";");
                }
                commentedOut = true;
            }
        }
        return false;
    }
    /// <summary>
    /// Converts the items of the brace list opened at openIndex one by one with a ValueConverter
    /// for elementType. Arrays of rank above one handle nested `{...}` items recursively with rank
    /// - 1, prefixing each with the target's array creation: `{{1, 2}, {3}}` of int in C# becomes
    /// `{new int[] {1, 2}, new int[] {3}}`, VB uses `New int() {...}`, and Python strips any `new
    /// ...` prefix. Dictionary items must be `{key, value}`, and only the value is converted. A
    /// nested brace item in a list, or a malformed dictionary item, leaves the whole list
    /// unchanged, as do an empty elementType and an empty list.
    /// </summary>
    public static void ConvertInitializerValues(ref string text, string elementType, string typeArguments, CollectionKind kind, int rank, int openIndex, ref int closeIndex)
    {
        if (elementType.Length == 0)
        {
            return;
        }
        string contents = Brackets.GetInner(text, openIndex);
        if (contents.Length > 0)
        {
            ValueConverter valueConverter = new ValueConverter(elementType, typeArguments, "");
            string[] items = TextUtil.SplitTopLevel(contents, ',', false);
            string result = "";
            bool abandon = false;
            for (int itemIndex = 0; itemIndex < items.Length; itemIndex++)
            {
                if (itemIndex > 0)
                {
                    result += ", ";
                }
                string item = items[itemIndex].Trim();
                // Only arrays of rank two or more treat an item ending in `}` as a nested
                // initializer.
                if (kind == CollectionKind.ArrayType && rank > 1 && TextSearch.EndsWithChar(item, '}'))
                {
                    int itemClose = item.Length - 1;
                    int itemOpen = Brackets.FindOpen(item, itemClose);
                    if (App.TargetIsVB)
                    {
                        if (!TextSearch.StartsWithText(item, "New "))
                        {
                            item = "New " + elementType + TextUtil.Repeat(rank - 1, "()") + " " + item;
                            itemClose = item.Length - 1;
                            itemOpen = Brackets.FindOpen(item, itemClose);
                        }
                    }
                    else if (App.TargetIsPython)
                    {
                        if (TextSearch.StartsWithText(item, "new "))
                        {
                            // Python keeps only the braces: `new int[] {1, 2}` becomes `{1, 2}`,
                            // and the indexes are recomputed for the shorter item.
                            item = item.Substring(itemOpen);
                            itemClose = item.Length - 1;
                            itemOpen = Brackets.FindOpen(item, itemClose);
                        }
                    }
                    else if (App.TargetIsCSharp || App.TargetIsCpp || App.TargetIsAlternate)
                    {
                        if (!TextSearch.StartsWithText(item, "new "))
                        {
                            // Items without their own `new` get one, so each nested list is its
                            // own array creation in C#, C++ and the alternate target.
                            item = "new " + elementType + TextUtil.Repeat(rank - 1, "[]") + " " + item;
                            itemClose = item.Length - 1;
                            itemOpen = Brackets.FindOpen(item, itemClose);
                        }
                    }
                    if (App.Cancelled)
                    {
                        return;
                    }
                    // The recursive call rewrites the nested item's inner values; itemClose
                    // follows any length change.
                    ConvertInitializerValues(ref item, elementType, typeArguments, kind, rank - 1, itemOpen, ref itemClose);
                    result += item;
                }
                else
                {
                    if (kind == CollectionKind.ListType && TextSearch.StartsWithChar(item, '{'))
                    {
                        // A list element that is itself a brace list has no single value to
                        // convert, so the list is left as written.
                        abandon = true;
                        break;
                    }
                    if (kind == CollectionKind.DictionaryType)
                    {
                        if (!TextSearch.StartsWithChar(item, '{') || !TextSearch.EndsWithChar(item, '}'))
                        {
                            abandon = true;
                            break;
                        }
                    }
                    string[] pair = null;
                    string value;
                    if (kind == CollectionKind.ListType || kind == CollectionKind.ArrayType)
                    {
                        value = item;
                    }
                    else
                    {
                        // The pair is read from between the item's outer braces; an empty pair, or
                        // one without exactly two parts, abandons the list.
                        string pairText = Brackets.GetInner(item, 0, item.Length - 1);
                        if (pairText.Length <= 0)
                        {
                            abandon = true;
                            break;
                        }
                        pair = TextUtil.SplitTopLevel(pairText, ',', false);
                        if (pair.Length != 2)
                        {
                            abandon = true;
                            break;
                        }
                        value = pair[1].Trim();
                    }
                    valueConverter.Convert(ref value, false);
                    if (kind == CollectionKind.ListType || kind == CollectionKind.ArrayType)
                    {
                        result += value;
                    }
                    else
                    {
                        result = result + "{" + pair[0].Trim() + ", " + value + "}";
                    }
                }
            }
            // Items are trimmed and rejoined with `, `, so `{1,2}` is rewritten as `{1, 2}` even
            // when no value changes; an identical result skips the replacement.
            if (!abandon && result != contents)
            {
                text = TextUtil.ReplaceAt(text, openIndex + 1, closeIndex - openIndex - 1, result);
                // closeIndex is recomputed from openIndex after the edit, so the caller gets the
                // new end of the list.
                closeIndex = Brackets.FindClose(text, openIndex);
            }
        }
    }
    /// <summary>
    /// Keys are the unboxing method calls with their parentheses, values the primitive type each
    /// must match; byteValue maps to sbyte because a Java byte is signed.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, string> UnboxingMethods = new System.Collections.Generic.Dictionary<string, string>() { { "booleanValue()", "bool" }, { "byteValue()", "sbyte" }, { "charValue()", "char" }, { "longValue()", "long" }, { "intValue()", "int" }, { "shortValue()", "short" }, { "floatValue()", "float" }, { "doubleValue()", "double" } };
    /// <summary>
    /// "substring" comes first, so subSequence calls renamed to substring during the second pass
    /// are not visited by the first pass again and are converted once.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> SubstringMethodNames = new System.Collections.Generic.List<string>() { "substring", "subSequence" };
}
