/*
 * Rewrites single lines and whole blocks of Java source during conversion, switching on
 * App.TargetIsCSharp, App.TargetIsCpp and App.TargetIsPython to choose the output form. Line-level
 * helpers take the current line by ref and edit it in place. Block-level helpers work on the
 * shared lines list instead: they mark consumed lines with the text "ignore" and insert new lines
 * next to them, so callers must re-read indexes after a call. Shared state is read from
 * ClassContext.Current, TypeRegistry.Current and Options, and problems are recorded through
 * ConversionNotes. Loops over a line stop early when App.Cancelled is set.
 */
using System.Collections.Generic;
using System.Text;

internal static class MiscellaneousConversions
{
    /// <summary>
    /// Only inspects a case label and records notes; the line itself is never changed, even though
    /// it is passed by ref.
    /// </summary>
    public static void CheckCasePattern(ref string line)
    {
        int caseIndex = StringUtility.IndexOfOrdinal(line, SourceKeywords.Case, 0);
        // Keeps the text after the case keyword with leading spaces and any trailing colon or
        // spaces removed, so "case String s:" gives the label "String s".
        string label = line.Substring(caseIndex + SourceKeywords.Case.Length).TrimStart().TrimEnd(':', ' ');
        // A label with no space is a plain constant such as "case 3:" and needs no note.
        if (label.IndexOf(' ') == -1)
            return;

        // A "&&" anywhere in the code part of the line is treated as a guarded pattern, which is
        // flagged the same way as a pattern variable.
        if (CodeText.IndexOfCode(line, "&&", 0, false, true) > -1)
        {
            ConversionNotes.Add(NoteKind.CasePatternVariable);
            return;
        }

        // Appending ";" lets the label be tested as if it were a variable declaration; "String s"
        // passes while a single constant does not.
        if (Expressions.IsDeclaration(label + ";"))
        {
            string typeText = Expressions.GetOperandAfter(label, -1, OperandOptions.None);
            // The note is added only when text remains after the type part, meaning a variable
            // name follows the type.
            if (typeText.Length > 0 && label.Substring(typeText.Length).TrimStart().Length > 0)
                ConversionNotes.Add(NoteKind.CasePatternVariable);
        }
    }

    /// <summary>
    /// Rewrites two-argument substring and subSequence calls from the (begin, end) form into a
    /// (start, length) form. When the start expression cannot safely be used twice, it is first
    /// stored in a temporary declared on a statement inserted before this line.
    /// </summary>
    public static void ConvertSubstringCalls(ref string line, StringBuilder output, List<string> lines, int index, StatementConverter.Settings settings)
    {
        foreach (string method in SubstringMethods)
        {
            int position = -1;
            // The next search starts one past the last match; text before the match is never
            // changed by the edits below, so earlier offsets stay valid.
            while ((position = CodeText.IndexOfCode(line, "." + method + "(", position + 1, false, true)) > -1)
            {
                if (App.Cancelled)
                    return;

                int open = line.IndexOf('(', position);
                int close = Brackets.FindClosing(line, open);
                if (close == -1)
                    return;

                string arguments = Brackets.Inner(line, open, close);
                // Empty and one-argument calls are left as they are, because a one-argument call
                // only has a start.
                if (arguments.Length == 0)
                    continue;

                string[] parts = CodeText.SplitOutsideBrackets(arguments, ',', false);
                if (parts.Length != 2)
                    continue;

                string start = parts[0].Trim();
                string end = parts[1].Trim();
                bool needsTemporary;
                // ComputeLength builds the length from the two bounds; needsTemporary tells
                // whether start must be evaluated only once.
                string length = Declarations.ComputeLength(start, end, out needsTemporary);

                if (needsTemporary)
                {
                    // The temporary receives the start value, and the declaration is passed
                    // through ConvertStatement so it gets the same conversion as any other
                    // statement.
                    string temporary = CodeFormatting.NewTemporaryName;
                    StatementContext context = Expressions.GetStatementContext(line);
                    string declaration = CodeText.LeadingWhitespace(line) + "var " + temporary + " = " + start + ";";
                    declaration = StatementConverter.ConvertStatement(declaration, true, null, false);

                    // A compound start is wrapped so that end minus it subtracts the whole value;
                    // with start "a + 1" and end "b", the length becomes "b - (tmp)" rather than
                    // "b - a + 1".
                    if (Expressions.NeedsParentheses(start))
                        length = end + " - (" + temporary + ")";
                    else
                        length = end + " - " + temporary;

                    // The argument list becomes "tmp, end - tmp". This replacement lies after the
                    // method name, so position still points at the name for the rename that
                    // follows.
                    line = StringUtility.ReplaceAt(line, open + 1, close - open - 1, temporary + ", " + length);
                    if (method == "subSequence")
                        line = StringUtility.ReplaceAt(line, position + 1, "subSequence".Length, "substring");

                    bool inserted;
                    // The temporary's declaration is placed before the statement that uses it,
                    // using the context captured before the line was edited.
                    Expressions.InsertPrecedingStatement(ref line, context, output, declaration, lines, index, out inserted, settings, "", "");
                }
                else
                {
                    // For example, "s.substring(2, 5)" becomes "s.substring(2, " followed by the
                    // length that ComputeLength gives for those bounds.
                    line = StringUtility.ReplaceAt(line, open + 1, close - open - 1, start + ", " + length);
                    if (method == "subSequence")
                        line = StringUtility.ReplaceAt(line, position + 1, "subSequence".Length, "substring");
                }
            }
        }
    }

    /// <summary>
    /// Turns Java method references "A::m" into member access and reports through unsupported the
    /// forms it cannot express. Constructor references and calls on an arbitrary object of a known
    /// type set unsupported and leave the "::" in place.
    /// </summary>
    public static void ConvertMethodReferences(ref string line, out bool unsupported)
    {
        unsupported = false;
        int position = -1;
        while ((position = CodeText.IndexOfCode(line, "::", position + 1, true, true)) > -1)
        {
            if (App.Cancelled)
                return;

            int memberStart = position + "::".Length;
            string member = Identifiers.ReadAt(line, memberStart);
            if (member.Length == 0)
                continue;

            // "Type::new" has no direct equivalent here, so it is only flagged.
            if (member == TargetKeywords.New)
            {
                ConversionNotes.Add(NoteKind.MethodReferenceConstructorSyntax);
                unsupported = true;
                continue;
            }

            // In C++ output a "::" right after ">" follows a template type and is already valid
            // scope syntax.
            if (App.TargetIsCpp && position > 0 && CodeText.PreviousNonSpaceChar(line, position - 1) == '>')
                continue;

            string qualifier = Identifiers.ReadBefore(line, position - 1);
            // An empty qualifier, or one equal to TargetKeywords.Scope, takes the else branch
            // below, which deletes the "::" outright.
            if (qualifier.Length > 0 && qualifier != TargetKeywords.Scope)
            {
                if (App.TargetIsCpp)
                {
                    // Scope operators in C++ on std and in C# on global are real target syntax, so
                    // they are kept.
                    if (qualifier == "std")
                        continue;
                }
                else if (App.TargetIsCSharp && qualifier == "global")
                {
                    continue;
                }

                TypeInfo type;
                if (TypeRegistry.Current.TryGetType(qualifier, out type))
                {
                    // When the qualifier is a registered type that declares the member, the
                    // reference is an instance method used through the type, which cannot be
                    // rewritten as simple member access.
                    List<string> members = TypeRegistry.Current.GetMemberNames(type.FullName);
                    if (members != null && members.Contains(member))
                    {
                        ConversionNotes.Add(NoteKind.MethodReferenceArbitraryObjectSyntax);
                        unsupported = true;
                        continue;
                    }
                }

                // Any other qualifier gets member access, so "Helper::run" becomes "Helper.run".
                line = StringUtility.ReplaceAt(line, position, "::".Length, ".");
            }
            else
            {
                // With nothing usable before it, the operator is dropped and only the member name
                // remains.
                line = line.Remove(position, "::".Length);
            }
        }
    }

    /// <summary>
    /// Converts "assert cond;" and "assert cond : message;". With no message, the Python line is
    /// returned as it was. In C++ the message and then the condition are joined with the comma
    /// operator inside double parentheses, so the macro still receives a single argument.
    /// </summary>
    public static void ConvertAssert(ref string line)
    {
        // A colon found outside strings separates the condition from the message.
        int colon = CodeText.IndexOfCode(line, ':', 0);
        if (colon == -1)
        {
            if (App.TargetIsPython)
                return;

            // The condition is the text after "assert" with the trailing semicolon removed; for
            // example, "assert x > 0;" gives "x > 0".
            string condition = line.TrimStart().Substring("assert".Length).Trim().TrimEnd(';');
            if (App.TargetIsCpp)
                line = CodeText.LeadingWhitespace(line) + "assert(" + condition + ");";
            else if (App.TargetIsCSharp)
                line = CodeText.LeadingWhitespace(line) + "System.Diagnostics.Debug.Assert(" + condition + ");";
        }
        else
        {
            // With a message, the condition runs from just after "assert" up to the colon. For
            // example, "assert x > 0 : msg;" in C# becomes "System.Diagnostics.Debug.Assert(x > 0,
            // msg);".
            int conditionStart = StringUtility.IndexOfOrdinal(line, "assert") + "assert".Length;
            string condition = line.Substring(conditionStart, colon - conditionStart).Trim();
            string message = line.Substring(colon + 1).Trim().TrimEnd(';');

            if (App.TargetIsCpp)
                line = CodeText.LeadingWhitespace(line) + "assert((" + message + ", " + condition + "));";
            else if (App.TargetIsPython)
                line = CodeText.LeadingWhitespace(line) + "assert " + condition + ", " + message;
            else if (App.TargetIsCSharp)
                line = CodeText.LeadingWhitespace(line) + "System.Diagnostics.Debug.Assert(" + condition + ", " + message + ");";
        }
    }

    /// <summary>
    /// Returns true when the line is a bare "static" that opens a block. It turns that block into a
    /// static constructor and merges every later static block of the file into it. Returns false
    /// and leaves everything unchanged for any other line.
    /// </summary>
    public static bool ConvertStaticInitializer(ref string line, List<string> lines, int index)
    {
        // Only a line that is exactly the static keyword counts. A static block whose brace is on
        // the same line does not match.
        if (line.Trim() != SourceKeywords.Static || !Blocks.OpensBlock(line, lines, index))
            return false;

        string className = ClassContext.Current.ClassName();
        if (className.Length > 0)
        {
            // The bare static becomes a constructor header named after the current class, for
            // example "static Foo()".
            line = CodeText.ReplaceCode(line, SourceKeywords.Static, SourceKeywords.Static + " " + className + "()", false, true);
        }
        else
        {
            ConversionNotes.Add(NoteKind.StaticInitializerButNoClass);
            // Outside any class, a placeholder class name is used and a note records the problem.
            line = CodeText.ReplaceCode(line, SourceKeywords.Static, SourceKeywords.Static + " ImpliedClass()", false, true);
        }

        int blockEnd = Blocks.FindBlockEnd(lines, index);
        if (blockEnd > -1)
        {
            List<int> laterInitializers = new List<int>();
            // Collects the line indexes of later static block headers, searching from the line
            // after this block.
            Blocks.FindLines(lines, SourceKeywords.Static, blockEnd + 1, true, false, laterInitializers);
            if (laterInitializers.Count > 0)
            {
                List<string> movedLines = new List<string>();
                foreach (int position in laterInitializers)
                {
                    // Each later header is marked ignore before ExtractLines collects lines from
                    // it into movedLines.
                    lines[position] = "ignore";
                    Blocks.ExtractLines(lines, position, movedLines);
                }
                // Inserting at blockEnd + i keeps the moved lines in order, placed before the line
                // at blockEnd, which is the first block's closing line.
                for (int i = 0; i < movedLines.Count; i++)
                    lines.Insert(blockEnd + i, movedLines[i]);
            }
        }
        return true;
    }

    /// <summary>
    /// Moves explicit type arguments from before a method name to after it, so
    /// "x.&lt;String&gt;foo(a)" becomes "x.foo&lt;String&gt;(a)".
    /// </summary>
    public static void MoveExplicitTypeArguments(ref string line)
    {
        int position = -1;
        while ((position = CodeText.IndexOfCode(line, ".<", position + 1, false, true)) > -1)
        {
            if (App.Cancelled)
                return;

            // A closing angle bracket that is missing, or that is the last character, leaves no
            // room for a method name.
            int angleClose = Brackets.FindClosingAngle(line, position + 1);
            if (angleClose == -1 || angleClose >= line.Length - 1)
                continue;

            string methodName = Identifiers.ReadQualifiedAt(line, angleClose + 1);
            if (methodName.Length == 0)
                continue;

            // The name is located again from the closing angle bracket so its exact offset is
            // known even when spaces follow the ">".
            int methodStart = StringUtility.IndexOfOrdinal(line, methodName, angleClose);
            if (CodeText.NextNonSpaceChar(line, methodStart + methodName.Length) == '(')
            {
                // The name is removed first, because it lies after the insertion point; the
                // insertion at position + 1 then lands directly after the dot, with the type
                // arguments following the name.
                line = line.Remove(methodStart, methodName.Length);
                line = line.Insert(position + 1, methodName);
            }
        }
    }

    /// <summary>
    /// Name of the field that holds the enclosing instance. It is used both for the declared field
    /// and for chains of access through several levels.
    /// </summary>
    public static string OuterInstanceName
    {
        get { return "outerInstance"; }
    }

    /// <summary>
    /// Adds to an inner class a field for its enclosing instance and registers that field. If the
    /// class has no constructor yet, it also adds a parameterless one that passes the right outer
    /// instance to an inner base class.
    /// </summary>
    public static void AddOuterInstanceField(string line, string className, List<string> lines, int index, string baseClassName)
    {
        int braceIndex;
        // Nothing is added if no "{" line is found from index onward.
        if (!Blocks.FindLine(lines, "{", index, true, false, out braceIndex, "", false))
            return;

        string indent = CodeText.LeadingWhitespace(line);
        // Inside a nested class the header indent is reduced by one unit, provided it is deeper
        // than one unit.
        if (ClassContext.Current.NestingLevel > 0 && indent.Length > CodeFormatting.IndentUnit.Length)
            indent = indent.Substring(CodeFormatting.IndentUnit.Length);

        string outerType = ClassContext.Current.QualifiedName;
        string typeParameters = ClassContext.Current.TypeParameters;
        // The field is registered in the type registry so that later lookups of OuterInstanceName
        // resolve to the outer type.
        TypeRegistry.Current.RegisterField(OuterInstanceName, true, className, outerType, false, false, true, typeParameters, "", false, outerType);

        int insertAt = braceIndex + 1;
        // Lines are inserted directly after the opening brace, with one extra indent unit, so the
        // field becomes the first member.
        if (App.TargetIsCpp)
            lines.Insert(insertAt, indent + CodeFormatting.IndentUnit + "private " + outerType + typeParameters + " " + OuterInstanceName + ";");
        else if (App.TargetIsCSharp || App.TargetIsPython)
            lines.Insert(insertAt, indent + CodeFormatting.IndentUnit + "private final " + outerType + typeParameters + " " + OuterInstanceName + ";");

        // insertAt is advanced before every insert so the generated lines keep their written
        // order.
        insertAt++;
        lines.Insert(insertAt, "");

        TypeInfo currentType = TypeRegistry.Current.CurrentType;
        // An existing constructor is left alone; only the field and a blank line are added.
        if (currentType != null && currentType.HasConstructor)
            return;

        // Marking the type means a later call for the same type sees a constructor and does not
        // add a second one.
        if (currentType != null)
            currentType.MarkConstructorAdded();

        insertAt++;
        lines.Insert(insertAt, indent + CodeFormatting.IndentUnit + "public " + className + "()");
        insertAt++;
        lines.Insert(insertAt, indent + CodeFormatting.IndentUnit + "{");

        // A base class call is emitted only when the base is itself a registered inner class,
        // since only then does its constructor need an outer instance.
        if (baseClassName.Length > 0)
        {
            TypeInfo baseType = TypeRegistry.Current.FindType(baseClassName);
            if (baseType != null && baseType.IsInnerClass)
            {
                string outerArgument = GetOuterInstanceArgument(baseClassName, outerType);
                insertAt++;
                if (App.TargetIsPython)
                    lines.Insert(insertAt, indent + CodeFormatting.IndentUnit + CodeFormatting.IndentUnit + "super(" + outerArgument + ");");
                else if (App.TargetIsCSharp || App.TargetIsCpp)
                    lines.Insert(insertAt, indent + CodeFormatting.IndentUnit + CodeFormatting.IndentUnit + "base(" + outerArgument + ");");
            }
        }

        insertAt++;
        lines.Insert(insertAt, indent + CodeFormatting.IndentUnit + "}");
        insertAt++;
        lines.Insert(insertAt, "");
    }

    /// <summary>
    /// Builds the expression that reaches, from inside className, the outer instance needed by
    /// baseClassName. The result is a dotted chain of OuterInstanceName, one link per enclosing
    /// level.
    /// </summary>
    public static string GetOuterInstanceArgument(string baseClassName, string className)
    {
        // The base name appears inside the class path when the base is the current class itself or
        // one of its enclosing classes.
        int found = CodeText.IndexOfCode(className, baseClassName, 0, false, true);
        if (found > -1)
        {
            string tail = className.Substring(found);
            // For className "A.B" and base "A", the tail "A.B" has one dot, so 1 + 2 = 3 links are
            // produced, giving outerInstance.outerInstance.outerInstance.
            if (tail.IndexOf('.') > -1)
                return CodeText.Repeat(CodeText.CountChar(tail, '.') + 2, OuterInstanceName + ".").TrimEnd('.');
            // The base matches the last segment, for example base "B" in "A.B", so two links are
            // produced.
            return OuterInstanceName + "." + OuterInstanceName;
        }

        string resolved = TypeAnalysis.ResolveTypeName(baseClassName, 0);
        // A base declared directly inside this class resolves to "className.base" and needs only
        // this class's own outer instance.
        if (StringUtility.EndsWithOrdinal(resolved, className + "." + baseClassName))
            return OuterInstanceName;

        // Otherwise the type that contains the base is looked for by walking outward from
        // className. Each step up adds one link to the chain.
        int lastDot = resolved.LastIndexOf('.');
        if (lastDot > -1)
        {
            string container = resolved.Substring(0, lastDot);
            string scope = className;
            int depth = 0;
            while (true)
            {
                if (App.Cancelled)
                    return "";

                depth++;
                if (TypeRegistry.Current.ContainsType(scope, 0, container, 0))
                    return CodeText.Repeat(depth, OuterInstanceName + ".").TrimEnd('.');

                int dot = scope.LastIndexOf('.');
                if (dot == -1)
                    break;
                scope = scope.Substring(0, dot);
            }
        }

        // If no container matched, the chain gets one link per dot in className plus one; for
        // "A.B.C" that is three.
        if (className.IndexOf('.') > -1)
            return CodeText.Repeat(CodeText.CountChar(className, '.') + 1, OuterInstanceName + ".").TrimEnd('.');
        return OuterInstanceName;
    }

    /// <summary>
    /// Rewrites Java's unsigned right shift "&gt;&gt;&gt;" as a cast of the left operand to an
    /// unsigned type, a signed shift, and a cast of the result back. In C#, "x &gt;&gt;&gt; 3" with
    /// an int x becomes "(int)((uint)x &gt;&gt; 3)".
    /// </summary>
    public static void ConvertUnsignedShift(ref string line)
    {
        int position = -1;
        while ((position = CodeText.IndexOfCode(line, ">>>", position + 1, false, true)) > -1)
        {
            if (App.Cancelled)
                return;

            // A ">>>" that closes nested generic brackets, as in "List<List<List<X>>>", has a
            // matching opening angle bracket and is not an operator.
            if (Brackets.FindOpeningAngle(line, position + 2) > -1)
                continue;

            // The left operand's inferred type picks the unsigned type; any type other than short
            // or long is handled as int.
            string left = Expressions.GetOperandBefore(line, position, OperandOptions.None).Trim();
            bool negative = StringUtility.StartsWithChar(left, '-');
            string leftType = TypeAnalysis.InferType(left, false);
            // The left operand is located by searching backward from the operator, which gives its
            // start offset for the final replacement.
            int leftStart = StringUtility.LastIndexOfOrdinal(line, left, position);
            string unsignedOperand = "";
            string signedCast = "";

            if (App.TargetIsCSharp)
            {
                string unsignedType;
                switch (leftType)
                {
                    case "short":
                        signedCast = "(short)";
                        unsignedType = "ushort";
                        break;
                    case "long":
                        signedCast = "(long)";
                        unsignedType = "ulong";
                        break;
                    default:
                        signedCast = "(int)";
                        unsignedType = "uint";
                        break;
                }
                // A left operand that starts with "-" is a negative constant, and its cast is
                // wrapped in unchecked so that converting it to an unsigned type compiles.
                if (negative)
                    unsignedOperand = "unchecked((" + unsignedType + ")" + left + ")";
                else
                    unsignedOperand = "(" + unsignedType + ")" + left;
            }
            else if (App.TargetIsCpp)
            {
                // The C++ casts use the same three-way choice with static_cast. The long case here
                // matches on the type name CyroLixTempLong.
                switch (leftType)
                {
                    case "short":
                        signedCast = "static_cast<short>";
                        unsignedOperand = "static_cast<CyroLixTempUnsignedShort>(" + left + ")";
                        break;
                    case "CyroLixTempLong":
                        signedCast = "static_cast<CyroLixTempLong>";
                        unsignedOperand = "static_cast<CyroLixTempUnsignedLong>(" + left + ")";
                        break;
                    default:
                        signedCast = "static_cast<int>";
                        unsignedOperand = "static_cast<CyroLixTempUnsignedInt>(" + left + ")";
                        break;
                }
            }

            string right = Expressions.GetOperandAfter(line, position + 2, OperandOptions.None);
            if (right.Length > 0)
            {
                // Edits go from right to left: first ")" after the right operand, then one ">"
                // removed at the operator. Both are after leftStart, so the left operand's offset
                // is still correct for the last replacement.
                int rightEnd = StringUtility.IndexOfOrdinal(line, right, position + 2) + right.Length;
                line = line.Insert(rightEnd, ")");
                line = line.Remove(position, 1);
                line = StringUtility.ReplaceAt(line, leftStart, left.Length, signedCast + "(" + unsignedOperand);
            }
        }
    }

    /// <summary>
    /// Turns a synchronized method into one whose body runs under a lock. With the mutex option it
    /// adds a scoped lock line; otherwise it wraps the body in a synchronized block. The method's
    /// opening brace is expected on the next code line after index.
    /// </summary>
    public static void ConvertSynchronizedMethod(string line, bool isStatic, List<string> lines, int index, string methodName)
    {
        string lockTarget;
        // Static methods lock on the class object, written as the class name followed by ".class".
        if (isStatic)
        {
            string className = ClassContext.Current.ClassName();
            if (className.Length == 0)
                lockTarget = "<missing class>.class";
            else
                lockTarget = className + ".class";
        }
        else if (Options.Threading.UseMutex)
        {
            string lockName = LockObjects.CurrentName;
            if (lockName.Length > 0)
                lockTarget = lockName;
            else
                lockTarget = "lock_object";
        }
        else
        {
            lockTarget = "this";
        }

        // The opening brace is taken to be the first code line after the header.
        int braceIndex = Expressions.NextCodeLineIndex(lines, index + 1);
        if (braceIndex == -1)
            return;

        if (Options.Threading.UseMutex)
        {
            // A scoped lock placed as the first statement of the body holds the mutex until the
            // method returns.
            lines.Insert(braceIndex + 1, CodeText.CurrentIndent + CodeFormatting.IndentUnit + "std::scoped_lock<std::mutex> lock(" + lockTarget + ");");
            return;
        }

        int blockEnd = Blocks.FindBlockEnd(lines, braceIndex);
        if (blockEnd > -1)
        {
            // Every body line between the braces gains one indent unit, because it is about to sit
            // inside the new block.
            for (int i = braceIndex + 1; i < blockEnd; i++)
                lines[i] = CodeFormatting.IndentUnit + lines[i];

            string indent = CodeText.CurrentIndent + CodeFormatting.IndentUnit;
            // The closing brace is inserted first, at blockEnd, so braceIndex is not yet shifted.
            // The two inserts at braceIndex + 1 then place the synchronized header above its own
            // opening brace.
            lines.Insert(blockEnd, indent + "}");
            lines.Insert(braceIndex + 1, indent + "{");
            lines.Insert(braceIndex + 1, indent + "synchronized(" + lockTarget + ")");
        }
    }

    /// <summary>
    /// Normalizes the qualifier of a static member access on the class itself. It updates the line
    /// and every ref offset so the caller's positions still point at the member afterwards.
    /// </summary>
    public static void ConvertStaticAccessQualifier(ref string line, string className, ref string qualifier, ref int qualifierStart, ref int memberStart, ref int memberEnd)
    {
        if (qualifier.Length == 0)
            return;

        // this or base before a static member is not valid access to a static member.
        if (qualifier == TargetKeywords.This || qualifier == TargetKeywords.Base)
        {
            if (App.TargetIsPython)
            {
                // Python needs the class name as the qualifier; for "this" replaced by "Foo", the
                // shift is 3 - 4 = -1.
                line = StringUtility.ReplaceAt(line, qualifierStart, qualifier.Length, className);
                int shift = className.Length - qualifier.Length;
                memberStart = memberStart + shift;
                memberEnd = memberEnd + shift;
                qualifier = className;
                return;
            }

            // Other targets drop the qualifier and its dot, so memberStart moves to where the
            // qualifier began.
            line = line.Remove(qualifierStart, qualifier.Length + 1);
            memberStart = qualifierStart;
            memberEnd = memberEnd - (qualifier.Length + 1);
            qualifier = "";
            return;
        }

        string baseType, typeArguments, arraySuffix;
        // A generic form of the current class, such as "Foo<int>" inside Foo, is replaced by the
        // bare name "Foo". Here the shift is 3 - 8 = -5.
        if (!TypeAnalysis.IsSameType(qualifier, className)
            && TypeAnalysis.TrySplitExpressionType(qualifier, out baseType, out typeArguments, out arraySuffix, false, false)
            && TypeAnalysis.IsSameType(baseType, className))
        {
            line = StringUtility.ReplaceAt(line, qualifierStart, qualifier.Length, className);
            int shift = className.Length - qualifier.Length;
            memberStart = memberStart + shift;
            memberEnd = memberEnd + shift;
            qualifier = className;
        }
    }

    /// <summary>
    /// True only when the line starts with one of the wrapper value calls, such as ".intValue()". A
    /// call later in the line does not count.
    /// </summary>
    public static bool ContainsValueMethodCall(string line)
    {
        foreach (string method in ValueMethods.Keys)
        {
            if (StringUtility.StartsWithOrdinal(line, "." + method))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Replaces a wrapper value call with ".value()" when the qualifier's type is of the primitive
    /// kind that the call belongs to. The whole rewrite depends on an option.
    /// </summary>
    public static void ConvertValueMethodCalls(ref string line)
    {
        if (!Options.Boxing.ConvertValueMethods)
            return;

        foreach (string method in ValueMethods.Keys)
        {
            int position = -1;
            while ((position = CodeText.IndexOfCode(line, "." + method, position + 1, false, true)) > -1)
            {
                if (App.Cancelled)
                    return;

                // The qualifier is the expression before the dot; its type decides whether the
                // call is replaced.
                string qualifier = Qualifiers.GetQualifier(line, position + 1);
                string baseType, typeArguments, arraySuffix;
                if (qualifier.Length > 0 && TypeAnalysis.TrySplitExpressionType(qualifier, out baseType, out typeArguments, out arraySuffix, false, false))
                {
                    // The keys include "()", so the replaced span covers the dot, the name and the
                    // empty parentheses.
                    if (TypeAnalysis.GetPrimitiveKind(baseType) == ValueMethods[method])
                        line = StringUtility.ReplaceAt(line, position, ("." + method).Length, ".value()");
                }
            }
        }
    }

    /// <summary>
    /// Classifies a line inside an enum body. If it holds only constants, they come back in
    /// constants and kind stays Other. If it is a member, isMemberLine is set and kind tells which
    /// member. Type declarations nested in the enum are commented out.
    /// </summary>
    public static void AnalyzeEnumConstantLine(ref string line, List<string> lines, int index, out string[] constants, out bool isMemberLine, out LineKind kind, bool forceDeclaration)
    {
        constants = null;
        isMemberLine = false;
        kind = LineKind.Other;
        bool opensBlock = Blocks.OpensBlock(line, lines, index);
        bool onlyConstants;

        // A line that opens a block, or one the caller forces, is never read as a list of
        // constants.
        if (opensBlock || forceDeclaration)
        {
            onlyConstants = false;
        }
        else
        {
            onlyConstants = true;
            // For example, "RED, GREEN, BLUE;" splits into three parts; each is a plain identifier
            // once the ';' is trimmed, so the line counts as constants only.
            constants = CodeText.SplitOutsideBrackets(line, ',', false);
            for (int i = 0; i < constants.Length; i++)
            {
                string constant = constants[i].Trim().TrimEnd(';', ' ');
                if (constant.Length == 0)
                    continue;

                string name = Identifiers.ReadAt(constant, 0);
                string renamed;
                // A renamed constant is changed in the line, and the parts are split again so that
                // the returned constants use the new name.
                if (name.Length > 0 && Renames.TryGetRenamed(name, out renamed))
                {
                    line = CodeText.ReplaceCode(line, name, renamed, false, true);
                    constants = CodeText.SplitOutsideBrackets(line, ',', false);
                }

                // A constant with arguments, as in "RED(1)", must have a single argument that does
                // not start with a quote to stay in the constants check.
                if (StringUtility.EndsWithChar(constant, ')'))
                {
                    int open = Brackets.FindOpening(constant, constant.Length - 1);
                    if (open == -1)
                    {
                        onlyConstants = false;
                    }
                    else if (constant.Substring(0, open).Trim().Contains(" "))
                    {
                        onlyConstants = false;
                    }
                    else
                    {
                        string arguments = Brackets.Inner(constant, open, constant.Length - 1);
                        if (arguments.Length == 0)
                        {
                            onlyConstants = false;
                        }
                        else
                        {
                            string[] argumentList = CodeText.SplitOutsideBrackets(arguments, ',', false);
                            // Several arguments, or a string first argument, end the analysis at
                            // once with the line treated as a member.
                            if (argumentList.Length != 1 || CodeText.StartsWithAt(argumentList[0], 0, "\"", true, true, true))
                            {
                                isMemberLine = true;
                                return;
                            }
                        }
                    }
                }
                else if (!Identifiers.IsIdentifier(constant))
                {
                    onlyConstants = false;
                }

                // The first part that fails the check ends the scan; the line then goes on to full
                // classification.
                if (!onlyConstants)
                    break;
            }
        }

        if (onlyConstants)
            return;

        // Method headers, abstract method headers and field declarations are enum members that are
        // kept.
        kind = Declarations.ClassifyLine(line, opensBlock, "");
        if (kind == LineKind.MethodHeader || kind == LineKind.AbstractMethodHeader || kind == LineKind.FieldDeclaration)
        {
            isMemberLine = true;
            return;
        }

        // Type declarations nested in an enum are commented out along with their block, and a note
        // records it.
        if (Declarations.IsTypeDeclaration(kind))
        {
            ConversionNotes.Add(NoteKind.TypesWithinEnumsAreNotConverted);
            Blocks.CommentOutDeclaration(ref line, lines, index);
            isMemberLine = true;
        }
    }

    /// <summary>
    /// Removes the wrapper of an anonymous block that starts on the next code line and passes back
    /// the arguments of its header. It succeeds only if the block ends right before
    /// expectedNextIndex and the header is a single call ending at its closing parenthesis.
    /// </summary>
    public static bool TryUnwrapAnonymousBlock(List<string> lines, int index, int expectedNextIndex, out string arguments)
    {
        arguments = "";
        int headerIndex = Expressions.NextCodeLineIndex(lines, index + 1);
        int braceIndex;
        if (headerIndex == -1 || !Blocks.OpensBlock(lines[headerIndex], lines, headerIndex, out braceIndex))
            return false;

        int blockEnd = Blocks.FindBlockEnd(lines, braceIndex);
        // The code line after the block must be exactly expectedNextIndex; anything else between
        // them means this is not the expected shape.
        if (blockEnd == -1 || Expressions.NextCodeLineIndex(lines, blockEnd + 1) != expectedNextIndex)
            return false;

        // The this check runs before the header check below, so the note can be added even when
        // the block is then rejected.
        for (int i = braceIndex + 1; i <= blockEnd; i++)
        {
            if (CodeText.IndexOfWord(lines[i], TargetKeywords.This, 0, true) > -1)
                ConversionNotes.Add(NoteKind.ThisUsedInAnonymousInnerClass);
        }

        string header = lines[headerIndex].Trim();
        int open = header.IndexOf('(');
        int close = Brackets.FindClosing(header, open);
        // The header must end exactly at the bracket that closes its first "(" (after trimming);
        // trailing text rejects it.
        if (close == -1 || close != header.Length - 1)
            return false;

        arguments = Brackets.Inner(header, open, close);
        // Header, opening brace and closing brace are dropped, and the body is outdented by one
        // unit to match the surrounding code.
        lines[headerIndex] = "ignore";
        lines[braceIndex] = "ignore";
        lines[blockEnd] = "ignore";
        for (int i = braceIndex + 1; i < blockEnd; i++)
        {
            if (StringUtility.StartsWithOrdinal(lines[i], CodeFormatting.IndentUnit))
                lines[i] = lines[i].Substring(CodeFormatting.IndentUnit.Length);
        }
        return true;
    }

    /// <summary>
    /// Handles the "@@" annotation markers on a line. It converts annotation type declarations,
    /// turns leading annotations into attributes and flags, and removes any annotations left over.
    /// attributes, isOverride and isFunctionalInterface come from the leading annotations.
    /// </summary>
    public static void ConvertAnnotations(ref string line, bool skipLeadingAnnotations, bool ignoreOverride, out string attributes, out bool isOverride, out bool isAnnotationType, out bool isFunctionalInterface)
    {
        attributes = "";
        isOverride = false;
        isAnnotationType = false;
        isFunctionalInterface = false;

        // An annotation type becomes, in C#, a class that inherits System.Attribute. Other targets
        // only turn "@@" into "@", and do so everywhere on the line.
        if (CodeText.IndexOfCode(line, "@@interface", 0, false, true) > -1)
        {
            isAnnotationType = true;
            if (App.TargetIsCSharp)
            {
                line = CodeText.ReplaceWord(line, "@@interface", SourceKeywords.Class, false, false, true);
                line = line + " " + SourceKeywords.Inherits + " System.Attribute";
            }
            else
            {
                line = line.Replace("@@", "@");
            }
        }

        // Leading annotations go to ConvertLeadingAnnotations unless the caller asks to skip them.
        // Only a mid-line Override is handled here.
        if (CodeText.StartsWithAt(line, 0, "@@", true, true, true))
        {
            if (!skipLeadingAnnotations)
                ConvertLeadingAnnotations(ref line, out attributes, out isOverride, out isFunctionalInterface);
        }
        else if (CodeText.IndexOfCode(line, "@@Override", 0, false, true) > -1 && !ignoreOverride)
        {
            isOverride = true;
            line = CodeText.ReplaceCode(line, "@@Override ", "", false, true);
        }

        bool removedAnnotation = false;
        int position = -1;
        // Each remaining "@@Name" is removed, together with its parenthesized arguments when
        // present, and spacing is collapsed after each removal.
        while ((position = CodeText.IndexOfCode(line, "@@", position + 1, true, true)) > -1)
        {
            if (App.Cancelled)
                return;

            int nameStart = position + 2;
            string name = Identifiers.ReadAt(line, nameStart);
            if (name.Length == 0)
                continue;

            removedAnnotation = true;
            int nameEnd = StringUtility.IndexOfOrdinal(line, name, nameStart) + name.Length;
            // For "@@Size(max = 3) int n", the removal covers everything from the "@@" marker
            // through the matching ")".
            if (nameEnd < line.Length && CodeText.NextNonSpaceChar(line, nameEnd) == '(')
            {
                int open = line.IndexOf('(', nameEnd);
                int close = Brackets.FindClosing(line, open);
                if (close > -1)
                    line = line.Remove(position, 1 + close - position);
            }
            else
            {
                line = line.Remove(position, "@@".Length + name.Length);
            }
            CodeText.CollapseSpaces(ref line);
        }

        // One note per line is enough, however many annotations were removed.
        if (removedAnnotation)
            ConversionNotes.Add(NoteKind.MostJavaAnnotationsWillNotHaveDirectEquivalents);
    }

    public static void ConvertLeadingAnnotations(ref string line, out string attributes, out bool isOverride, out bool isFunctionalInterface)
    {
        attributes = "";
        isOverride = false;
        isFunctionalInterface = false;

        if (App.TargetIsCSharp)
        {
            // Fully qualified annotation names are shortened so that later matches work on the
            // short form.
            if (line.IndexOf('.') > -1 && StringUtility.IndexOfOrdinal(line, "java.lang.") > -1)
            {
                line = CodeText.ReplaceWord(line, "java.lang.annotation.Retention", "Retention", true, true, true);
                line = CodeText.ReplaceWord(line, "java.lang.annotation.RetentionPolicy", "RetentionPolicy", true, true, true);
                line = CodeText.ReplaceWord(line, "java.lang.annotation.Target", "Target", true, true, true);
                line = CodeText.ReplaceWord(line, "java.lang.annotation.Inherited", "Inherited", true, true, true);
            }
            // Inherited has no mapped attribute and is removed before scanning; when it leads the
            // line, the indentation is kept.
            if (line.Contains("@@Inherited"))
            {
                if (CodeText.StartsWithAt(line, 0, "@@Inherited", true, true, true))
                    line = CodeText.LeadingWhitespace(line) + line.Replace("@@Inherited", "").TrimStart();
                else
                    line = line.Replace("@@Inherited", "");
            }
        }

        bool removedAnnotation = false;
        int annotationStart;
        int next = 0;
        while (next < line.Length && (annotationStart = StringUtility.IndexOfOrdinal(line, "@@", next)) > -1)
        {
            if (App.Cancelled)
                return;

            // An annotation inside round brackets belongs to a parameter, so scanning stops there.
            if (Brackets.IsInside(line, annotationStart, BracketKind.Round))
                break;

            string name = Identifiers.ReadAt(line, annotationStart + "@@".Length);
            int nameStart = StringUtility.IndexOfOrdinal(line, name, annotationStart);
            string attribute = "";

            // An annotation with arguments is skipped as a whole and always counts as removed.
            if (CodeText.NextNonSpaceChar(line, nameStart + name.Length) == '(')
            {
                int open = CodeText.IndexOfCode(line, '(', nameStart);
                int close = Brackets.FindClosing(line, open);
                if (close == -1)
                    break;
                removedAnnotation = true;
                next = close + 1;
            }
            else
            {
                next = nameStart + name.Length;
                // Override and FunctionalInterface set flags instead of producing attributes;
                // every scanned annotation is removed from the line either way.
                if (name == "Override" || name == "java.lang.Override")
                {
                    isOverride = true;
                }
                else if (name == "FunctionalInterface" || name == "java.lang.FunctionalInterface")
                {
                    isFunctionalInterface = true;
                    if (App.TargetIsPython)
                        removedAnnotation = true;
                }
                else if (App.TargetIsCpp || App.TargetIsPython)
                {
                    removedAnnotation = true;
                }
                else if (App.TargetIsCSharp)
                {
                    // Only these names have C# attribute equivalents; any other name is dropped
                    // with a note.
                    if (name == "Deprecated" || name == "java.lang.Deprecated")
                        attribute = "System.Obsolete";
                    else if (name == "WebService" || name == "javax.jws.WebService")
                        attribute = "System.Web.Services.WebService";
                    else if (name == "WebMethod" || name == "javax.jws.WebMethod")
                        attribute = "System.Web.Services.WebMethod";
                    else
                        removedAnnotation = true;
                }
            }

            if (attribute.Length > 0)
            {
                if (attributes.Length > 0)
                    attributes = attributes + ", ";
                attributes = attributes + attribute;
            }
        }

        // Everything from the start of the line up to next is discarded, leaving the declaration
        // with its original indentation.
        line = CodeText.LeadingWhitespace(line) + line.Substring(next).TrimStart();

        if (removedAnnotation)
            ConversionNotes.Add(NoteKind.MostJavaAnnotationsWillNotHaveDirectEquivalents);

        if (attributes.Length == 0)
            return;

        // C# and C++ wrap the attribute list in square brackets; Python keeps the bare
        // comma-separated names.
        if (App.TargetIsCSharp || App.TargetIsCpp)
            attributes = "[" + attributes + "]";

        Attributes.Normalize(ref attributes, null, -1, null);
    }

    /// <summary>
    /// Marks lines as "ignore" from start through the brace that closes the first block. The
    /// original lines are copied into removedLines when it is given. Only lines that are exactly
    /// "{" or "}" after trimming (and after any trailing comment is split off) change the depth.
    /// </summary>
    public static void RemoveBlock(List<string> lines, int start, List<string> removedLines)
    {
        int depth = 0;
        int blockEnd = -1;
        for (int i = start; i < lines.Count; i++)
        {
            string current = lines[i].Trim();
            // Comment-only and blank lines do not affect the depth but are removed along with the
            // block.
            if (current.Length > 0 && !StringUtility.StartsWithOrdinal(current, Comments.Prefix))
            {
                string comment;
                Comments.SplitTrailingComment(ref current, out comment);
                if (current == "{")
                {
                    depth++;
                }
                else if (current == "}")
                {
                    depth--;
                    if (depth == 0)
                    {
                        if (removedLines != null)
                            removedLines.Add(lines[i]);
                        lines[i] = "ignore";
                        blockEnd = i;
                        break;
                    }
                }
            }

            if (removedLines != null)
                removedLines.Add(lines[i]);
            lines[i] = "ignore";
        }

        // When the block had a blank line both before and after it, the blank line after is
        // dropped so that the removal does not leave two blank lines in a row.
        if (blockEnd > -1 && blockEnd + 1 < lines.Count && start - 1 > -1
            && lines[start - 1].Trim().Length == 0 && lines[blockEnd + 1].Trim().Length == 0)
        {
            lines[blockEnd + 1] = "ignore";
        }
    }

    /// <summary>
    /// Comments out lines from start through the line that closes the first block, counting braces
    /// the same way as RemoveBlock: only lines that are exactly "{" or "}" change the depth.
    /// </summary>
    public static void CommentOutBlock(List<string> lines, int start)
    {
        int depth = 0;
        for (int i = start; i < lines.Count; i++)
        {
            string current = lines[i].Trim();
            if (current.Length > 0 && !StringUtility.StartsWithOrdinal(current, Comments.Prefix))
            {
                string comment;
                Comments.SplitTrailingComment(ref current, out comment);
                if (current == "{")
                {
                    depth++;
                }
                else if (current == "}")
                {
                    depth--;
                    if (depth == 0)
                    {
                        lines[i] = Comments.CommentOut(lines[i]);
                        return;
                    }
                }
            }
            lines[i] = Comments.CommentOut(lines[i]);
        }
    }

    /// <summary>
    /// Finds array creations with an initializer, such as "new int[][] {{1, 2}, {3}}", and passes
    /// the element list to ConvertInitializerElements, together with the element type and the
    /// array's rank.
    /// </summary>
    public static void ConvertArrayInitializers(ref string line)
    {
        if (line.IndexOf('{') == -1)
            return;

        int position = -1;
        while ((position = CodeText.IndexOfWord(line, TargetKeywords.New, position + 1, true)) > -1)
        {
            if (App.Cancelled)
                return;

            // The type name right after the new keyword is read; its end offset is found by
            // searching for it from there.
            int typeStart = position + TargetKeywords.New.Length;
            string typeName = Identifiers.ReadAt(line, typeStart);
            if (typeName.Length == 0)
                continue;

            int typeEnd = StringUtility.IndexOfOrdinal(line, typeName, typeStart) + typeName.Length;
            if (typeEnd == line.Length)
                return;

            string typeArguments = "";
            int squareOpen = -1;
            // Generic type arguments are kept so that they can be passed on with the element type.
            if (CodeText.NextNonSpaceChar(line, typeEnd) == '<')
            {
                int angleOpen = line.IndexOf('<', typeEnd);
                int angleClose = Brackets.FindClosingAngle(line, angleOpen);
                if (angleClose == -1)
                    return;

                typeArguments = line.Substring(angleOpen, 1 + angleClose - angleOpen);
                if (CodeText.NextNonSpaceChar(line, angleClose + 1) == '[')
                    squareOpen = line.IndexOf('[', angleClose + 1);
            }
            else if (CodeText.NextNonSpaceChar(line, typeEnd) == '[')
            {
                squareOpen = line.IndexOf('[', typeEnd);
            }

            if (squareOpen == -1)
                continue;

            int squareClose = Brackets.FindClosingSquare(line, squareOpen);
            if (squareClose == -1)
                continue;
            if (squareClose == line.Length)
                return;

            string dimensions = line.Substring(squareOpen, 1 + squareClose - squareOpen);
            // The rank is one more than the number of "][" pairs, so "[][]" gives 2 and "[]" gives
            // 1.
            int rank = 1 + CodeText.CountOccurrences(dimensions, "][");
            if (CodeText.NextNonSpaceChar(line, squareClose + 1) != '{')
                continue;

            int braceOpen = CodeText.IndexOfCode(line, '{', squareClose + 1);
            if (braceOpen == -1)
                continue;

            // Conversion may change the braced text; close is passed by ref so that it still marks
            // the closing brace afterwards.
            int braceClose = Brackets.FindClosing(line, braceOpen);
            if (braceClose > -1)
                ConvertInitializerElements(ref line, typeName, typeArguments, CollectionKind.ArrayType, rank, braceOpen, ref braceClose);
        }
    }

    /// <summary>
    /// Rewrites Java list factory calls (Arrays.asList, List.of, their short forms, or a new
    /// collection wrapping one of them) into a target collection initializer. Returns false, with
    /// the initializer left in its prefix-normalized form, when the shape is not recognized.
    /// </summary>
    public static bool ConvertListFactory(ref string initializer, string collectionType, string typeArguments)
    {
        initializer = CodeText.ReplaceCode(initializer, "java.util.List.of", "List.of", true, true);
        initializer = CodeText.ReplaceCode(initializer, "java.util.Arrays.asList", "Arrays.asList", true, true);
        // Outer parentheses are removed so the prefix checks below see the call itself.
        if (Expressions.IsParenthesized(initializer))
            initializer = Expressions.RemoveParentheses(initializer);

        string factoryCall = "";
        if (StringUtility.StartsWithOrdinal(initializer, "Arrays.asList(") || StringUtility.StartsWithOrdinal(initializer, "asList("))
        {
            factoryCall = initializer;
        }
        else if (StringUtility.StartsWithOrdinal(initializer, "List.of(") || StringUtility.StartsWithOrdinal(initializer, "of("))
        {
            factoryCall = initializer;
        }
        else if (StringUtility.StartsWithOrdinal(initializer, TargetKeywords.New + " ") && StringUtility.EndsWithChar(initializer, ')'))
        {
            int open = Brackets.FindOpening(initializer, initializer.Length - 1);
            if (open > -1)
            {
                if (CodeText.StartsWithAt(initializer, open + 1, "Arrays.asList(", true, true, true)
                    || CodeText.StartsWithAt(initializer, open + 1, "asList(", true, true, true)
                    || CodeText.StartsWithAt(initializer, open + 1, "List.of(", true, true, true)
                    || CodeText.StartsWithAt(initializer, open + 1, "of(", true, true, true))
                {
                    factoryCall = Brackets.Inner(initializer, open, initializer.Length - 1);
                }
            }
        }

        if (factoryCall.Length == 0)
            return false;

        int callOpen = factoryCall.IndexOf('(');
        int callClose = Brackets.FindClosing(factoryCall, callOpen);
        if (callClose == -1)
            return false;

        string elements = Brackets.Inner(factoryCall, callOpen, callClose);
        string elementBase, elementArguments, elementArray;
        // The element type comes from the collection's type arguments. It is split into base,
        // arguments and array suffix so the base alone can be mapped.
        Expressions.SplitType(Generics.GetElementType(typeArguments), out elementBase, out elementArguments, out elementArray);

        string elementType;
        if (Options.Conversion.MapTypeNames)
            elementType = TypeMapping.MapTypeName(elementBase) + elementArguments + elementArray;
        else
            elementType = elementBase + elementArguments + elementArray;

        string newKeyword = TargetKeywords.New;
        int prefixLength = -1;
        // prefixLength marks the end of a leading "new ElementType" or "new ArrayList..." form
        // inside the arguments; it stays -1 when the arguments do not begin with an array
        // creation.
        if (StringUtility.StartsWithOrdinal(elements, newKeyword + " " + elementType))
            prefixLength = (newKeyword + " " + elementType).Length;
        else if (StringUtility.StartsWithOrdinal(elements, newKeyword + " ArrayList" + elementArguments + elementArray))
            prefixLength = (newKeyword + " ArrayList" + elementArguments + elementArray).Length;
        else if (StringUtility.StartsWithOrdinal(elements, newKeyword + " java.util.ArrayList" + elementArguments + elementArray))
            prefixLength = (newKeyword + " java.util.ArrayList" + elementArguments + elementArray).Length;
        else if (StringUtility.StartsWithOrdinal(elements, "new std::optional<" + elementType + ">"))
            prefixLength = (newKeyword + " std::optional<" + elementType + ">").Length;
        else if (StringUtility.StartsWithOrdinal(elements, "new std::optional<ArrayList" + elementArguments + elementArray + ">"))
            prefixLength = (newKeyword + " std::optional<ArrayList" + elementArguments + elementArray + ">").Length;
        else if (StringUtility.StartsWithOrdinal(elements, "new std::optional<java.util.ArrayList" + elementArguments + elementArray + ">"))
            prefixLength = (newKeyword + " std::optional<java.util.ArrayList" + elementArguments + elementArray + ">").Length;

        // An interface type cannot be constructed, so for C# the concrete List is used instead.
        if (App.TargetIsCSharp && collectionType == "System.Collections.Generic.IList")
            collectionType = "System.Collections.Generic.List";

        // Handles an argument that is an array creation: either a bare size such as "new int[5]"
        // or a braced initializer after the brackets.
        if (prefixLength > -1 && prefixLength < elements.Length && CodeText.NextNonSpaceChar(elements, prefixLength) == '[')
        {
            int squareOpen = elements.IndexOf('[', prefixLength);
            int squareClose = Brackets.FindClosingSquare(elements, squareOpen);
            if (squareClose == -1)
                return false;

            // A bare size creates a list of that length. C# passes the whole expression to the
            // constructor, while C++ passes only the size.
            if (squareClose + 1 == elements.Length)
            {
                if (App.TargetIsCSharp)
                {
                    initializer = newKeyword + " " + collectionType + typeArguments + "(" + elements + ")";
                }
                else if (App.TargetIsCpp)
                {
                    string size = elements.Substring(squareOpen + 1, squareClose - squareOpen - 1);
                    initializer = newKeyword + " " + collectionType + typeArguments + "(" + size + ")";
                }
                else if (App.TargetIsPython)
                {
                    // Python builds a list of default values; for "new int[5]" the result is "[0
                    // for _ in range(5)]".
                    string size = elements.Substring(squareOpen + 1, squareClose - squareOpen - 1);
                    PrimitiveKind primitive = TypeAnalysis.GetPrimitiveKind(elementBase);
                    string defaultValue;
                    if (TypeAnalysis.IsNumeric(primitive))
                        defaultValue = "0";
                    else if (primitive == PrimitiveKind.Boolean)
                        defaultValue = "False";
                    else if (primitive == PrimitiveKind.Char)
                        defaultValue = "'\\0'";
                    else
                        defaultValue = "None";
                    initializer = "[" + defaultValue + " for _ in range(" + size + ")]";
                }
                return true;
            }

            // An array creation with braces only has its values converted and moved into the
            // collection's own initializer.
            if (squareClose + 1 < elements.Length && CodeText.NextNonSpaceChar(elements, squareClose + 1) == '{')
            {
                int braceOpen = elements.IndexOf('{', squareClose + 1);
                if (Brackets.FindClosing(elements, braceOpen) == elements.Length - 1)
                {
                    string values = Brackets.Inner(elements, braceOpen, elements.Length - 1);
                    string braced = "{" + values + "}";
                    int bracedClose = braced.Length - 1;
                    ConvertInitializerElements(ref braced, Generics.GetFirstArgument(typeArguments), "", CollectionKind.ListType, 1, 0, ref bracedClose);
                    values = braced.Substring(1, braced.Length - 2);

                    if (App.TargetIsCSharp || App.TargetIsCpp)
                        initializer = newKeyword + " " + collectionType + typeArguments + " {" + values + "}";
                    else if (App.TargetIsPython)
                        initializer = "[" + values + "]";
                    return true;
                }
            }
            return false;
        }

        // When the element type is itself a list type, each element is converted as a list factory
        // call on its own, recursively.
        if (StringUtility.StartsWithChar(typeArguments, '<'))
        {
            string innerArgument = Brackets.Inner(typeArguments, 0);
            bool nestedLists = (App.TargetIsCSharp && StringUtility.StartsWithOrdinal(innerArgument, "System.Collections.Generic.List<"))
                || (App.TargetIsCpp && StringUtility.StartsWithOrdinal(innerArgument, "std::vector<"))
                || (App.TargetIsPython && (StringUtility.StartsWithOrdinal(innerArgument, "ArrayList<") || StringUtility.StartsWithOrdinal(innerArgument, "java.util.ArrayList<")));
            if (nestedLists)
            {
                string nestedCollection, nestedArguments, nestedArray;
                Expressions.SplitType(innerArgument, out nestedCollection, out nestedArguments, out nestedArray);
                string[] items = CodeText.SplitOutsideBrackets(elements, ',', false);
                string convertedItems = "";
                for (int i = 0; i < items.Length; i++)
                {
                    if (i > 0)
                        convertedItems += ", ";
                    string item = items[i].Trim();
                    ConvertListFactory(ref item, nestedCollection, nestedArguments);
                    convertedItems += item;
                }
                elements = convertedItems;
            }
        }

        // The elements are wrapped in braces so that ConvertInitializerElements can work on them
        // as a list, and the braces are removed again afterwards.
        string list = "{" + elements + "}";
        int listClose = list.Length - 1;
        ConvertInitializerElements(ref list, Generics.GetFirstArgument(typeArguments), "", CollectionKind.ListType, 1, 0, ref listClose);
        elements = list.Substring(1, list.Length - 2);

        if (App.TargetIsCSharp || App.TargetIsCpp)
            initializer = newKeyword + " " + collectionType + typeArguments + " {" + elements + "}";
        else if (App.TargetIsPython)
            initializer = "[" + elements + "]";
        return true;
    }

    /// <summary>
    /// Rewrites Map.ofEntries and Map.of calls into a collection initializer of key/value pairs,
    /// converting each value with the map's value type. For example, "Map.of(\"a\", 1, \"b\", 2)"
    /// gives the pairs "{\"a\", 1}, {\"b\", 2}". Returns false when neither form matches.
    /// </summary>
    public static bool ConvertMapFactory(ref string initializer, string collectionType, string typeArguments)
    {
        initializer = CodeText.ReplaceCode(initializer, "java.util.Map.ofEntries", "Map.ofEntries", true, true);
        initializer = CodeText.ReplaceCode(initializer, "java.util.Map.entry", "Map.entry", true, true);

        string factoryCall = "";
        // The ofEntries form is tried first. If it is not found, or its argument list is empty,
        // the Map.of form is tried next.
        if (StringUtility.StartsWithOrdinal(initializer, "Map.ofEntries(") || StringUtility.StartsWithOrdinal(initializer, "ofEntries("))
        {
            factoryCall = initializer;
        }
        else if (StringUtility.StartsWithOrdinal(initializer, TargetKeywords.New + " ") && StringUtility.EndsWithChar(initializer, ')'))
        {
            int open = Brackets.FindOpening(initializer, initializer.Length - 1);
            if (open > -1
                && (CodeText.StartsWithAt(initializer, open + 1, "Map.ofEntries(", true, true, true)
                    || CodeText.StartsWithAt(initializer, open + 1, "ofEntries(", true, true, true)))
            {
                factoryCall = Brackets.Inner(initializer, open, initializer.Length - 1);
            }
        }

        if (factoryCall.Length > 0)
        {
            int callOpen = factoryCall.IndexOf('(');
            int callClose = Brackets.FindClosing(factoryCall, callOpen);
            if (callClose > -1)
            {
                string entries = Brackets.Inner(factoryCall, callOpen, callClose);
                if (entries.Length > 0)
                {
                    // Values are converted to the second type argument, the value type of the map.
                    // Keys are copied as they are.
                    ElementConverter valueConverter = new ElementConverter(Generics.GetArguments(typeArguments)[1], "", "");
                    string[] entryCalls = CodeText.SplitOutsideBrackets(entries, ',', false);
                    string pairs = "";
                    for (int i = 0; i < entryCalls.Length; i++)
                    {
                        string entry = entryCalls[i].Trim();
                        if (!StringUtility.StartsWithOrdinal(entry, "Map.entry(") && !StringUtility.StartsWithOrdinal(entry, "entry("))
                            return false;

                        int entryOpen = entry.IndexOf('(');
                        int entryClose = Brackets.FindClosing(entry, entryOpen);
                        if (entryClose == -1)
                            return false;

                        string entryArguments = Brackets.Inner(entry, entryOpen, entryClose);
                        string[] keyAndValue = CodeText.SplitOutsideBrackets(entryArguments, ',', false);
                        // Every argument must be a two-argument entry call; one bad entry rejects
                        // the whole initializer.
                        if (entryArguments.Length == 0 || keyAndValue.Length != 2)
                            return false;

                        if (i > 0)
                            pairs += ", ";
                        string value = keyAndValue[1].Trim();
                        valueConverter.Convert(ref value, false);
                        pairs = pairs + "{" + keyAndValue[0].Trim() + ", " + value + "}";
                    }

                    if (App.TargetIsCSharp && collectionType == "System.Collections.Generic.IDictionary")
                        collectionType = "System.Collections.Generic.Dictionary";

                    if (App.TargetIsCSharp || App.TargetIsCpp)
                        initializer = TargetKeywords.New + " " + collectionType + typeArguments + " { " + pairs + " }";
                    else if (App.TargetIsPython)
                        initializer = "{ " + pairs + " }";
                    return true;
                }
            }
        }

        // The "of" prefix is normalized only now, because replacing it earlier would also cut into
        // "ofEntries".
        initializer = CodeText.ReplaceCode(initializer, "java.util.Map.of", "Map.of", true, true);
        factoryCall = "";
        if (StringUtility.StartsWithOrdinal(initializer, "Map.of(") || StringUtility.StartsWithOrdinal(initializer, "of("))
        {
            factoryCall = initializer;
        }
        else if (StringUtility.StartsWithOrdinal(initializer, TargetKeywords.New + " ") && StringUtility.EndsWithChar(initializer, ')'))
        {
            int open = Brackets.FindOpening(initializer, initializer.Length - 1);
            if (open > -1
                && (CodeText.StartsWithAt(initializer, open + 1, "Map.of(", true, true, true)
                    || CodeText.StartsWithAt(initializer, open + 1, "of(", true, true, true)))
            {
                factoryCall = Brackets.Inner(initializer, open, initializer.Length - 1);
            }
        }

        if (factoryCall.Length == 0)
            return false;

        int ofOpen = factoryCall.IndexOf('(');
        int ofClose = Brackets.FindClosing(factoryCall, ofOpen);
        if (ofClose == -1)
            return false;

        string keysAndValues = Brackets.Inner(factoryCall, ofOpen, ofClose);
        if (keysAndValues.Length == 0)
            return false;

        string[] items = CodeText.SplitOutsideBrackets(keysAndValues, ',', false);
        // Map.of takes alternating keys and values, so an odd count cannot be paired.
        if (items.Length % 2 != 0)
            return false;

        ElementConverter converter = new ElementConverter(Generics.GetArguments(typeArguments)[1], "", "");
        string convertedPairs = "";
        for (int i = 0; i < items.Length; i += 2)
        {
            string key = items[i].Trim();
            string value = items[i + 1].Trim();
            if (i > 0)
                convertedPairs += ", ";
            converter.Convert(ref value, false);
            convertedPairs = convertedPairs + "{" + key + ", " + value + "}";
        }

        if (App.TargetIsCSharp || App.TargetIsCpp)
            initializer = TargetKeywords.New + " " + collectionType + typeArguments + " { " + convertedPairs + " }";
        else if (App.TargetIsPython)
            initializer = "{ " + convertedPairs + " }";
        return true;
    }

    /// <summary>
    /// Handles a tag pair, named by an option, that marks commented-out code to be uncommented.
    /// insideTag carries the state from one line to the next, and insertIndex tracks where extra
    /// comment lines are inserted.
    /// </summary>
    public static void ProcessUncommentTag(string line, List<string> lines, int index, ref int insertIndex, ref bool insideTag)
    {
        string tag = Options.Conversion.UncommentTag;
        if (tag.Length == 0)
            return;

        string openTag = "<" + tag + ">";
        int openIndex = CodeText.IndexOfCode(line, openTag, 0, false, true);
        if (openIndex > -1)
        {
            int commentStart = StringUtility.IndexOfOrdinal(line, Comments.TagCommentPrefix);
            // The open tag counts only when it directly follows the tag comment prefix; the tag
            // line itself is dropped.
            if (CodeText.StartsWithAt(line, commentStart + Comments.TagCommentPrefix.Length, openTag, true, true, true))
            {
                insideTag = true;
                int afterTag = openIndex + openTag.Length;
                // Text after the open tag is kept on a new comment line, so it is not lost when
                // the tag line is dropped.
                if (afterTag < line.Length && line.Substring(afterTag).Trim().Length > 0)
                {
                    insertIndex = insertIndex + 1;
                    lines.Insert(insertIndex, Comments.TagCommentPrefix + line.Substring(afterTag));
                }
                lines[index] = "ignore";
                return;
            }
        }

        // Outside a tagged region, lines are left unchanged.
        if (!insideTag)
            return;

        string closeTag = "</" + tag + ">";
        int closeIndex = CodeText.IndexOfCode(line, closeTag, 0, false, true);
        if (closeIndex > -1)
        {
            int commentStart = StringUtility.IndexOfOrdinal(line, Comments.TagCommentPrefix);
            // A closing tag right after the prefix ends the region, and its line is dropped.
            if (CodeText.StartsWithAt(line, commentStart + Comments.TagCommentPrefix.Length, closeTag, true, true, true))
            {
                insideTag = false;
                lines[index] = "ignore";
                return;
            }

            // A closing tag after some code splits the line: the text before the tag is
            // uncommented, and the rest, from the tag on, is inserted after it as a comment line.
            insertIndex = insertIndex + 1;
            lines.Insert(insertIndex, CodeText.LeadingWhitespace(line) + Comments.TagCommentPrefix + line.Substring(closeIndex));
            line = line.Substring(0, closeIndex).TrimEnd();
            line = line.Substring(commentStart + Comments.TagCommentPrefix.Length);
            lines[index] = line;
            return;
        }

        // Lines inside the region lose their comment prefix but keep their leading whitespace.
        if (openIndex == -1)
        {
            int commentStart = StringUtility.IndexOfOrdinal(line, Comments.TagCommentPrefix);
            line = CodeText.LeadingWhitespace(line) + line.Substring(commentStart + Comments.TagCommentPrefix.Length);
            lines[index] = line;
        }
    }

    /// <summary>
    /// Copies the commented lines between verbatim tags straight into the output without their
    /// comment prefix, marking each consumed line "ignore". handled is true whenever the open tag
    /// was found on this line.
    /// </summary>
    public static void ProcessVerbatimTag(string line, StringBuilder output, List<string> lines, int index, out bool handled)
    {
        handled = false;
        string tag = Options.Conversion.VerbatimTag;
        if (tag.Length == 0)
            return;

        string openTag = "<" + tag + ">";
        int openIndex = CodeText.IndexOfCode(line, openTag, 0, false, true);
        if (openIndex == -1)
            return;

        int afterTag = openIndex + openTag.Length;
        // Text after the open tag on the same line is written out without its comment prefix.
        if (afterTag < line.Length && line.Substring(afterTag).Trim().Length > 0)
        {
            int commentStart = StringUtility.IndexOfOrdinal(line, Comments.LinePrefix);
            output.Append("\r\n" + line.Substring(0, commentStart) + line.Substring(afterTag));
        }

        string closeTag = "</" + tag + ">";
        for (int i = index + 1; i < lines.Count; i++)
        {
            string current = lines[i].TrimEnd('\r');
            // A line without the comment prefix inside the region produces an empty output line
            // and is consumed.
            if (!CodeText.StartsWithAt(current, 0, Comments.LinePrefix, true, true, true))
            {
                output.Append("\r\n");
                lines[i] = "ignore";
                continue;
            }

            current = CodeText.TrimLine(current);
            // Text after the closing tag is cut off, and a closing line is written only if text
            // remains before the tag.
            int closeIndex = CodeText.IndexOfCode(current, closeTag, 0, false, true);
            if (closeIndex > -1)
                current = current.Substring(0, closeIndex);

            int commentStart = StringUtility.IndexOfOrdinal(current, Comments.LinePrefix);
            int textStart = commentStart + Comments.LinePrefix.Length;
            if (closeIndex > -1)
            {
                if (textStart < current.Length && current.Substring(textStart).Trim().Length > 0)
                    output.Append("\r\n" + current.Substring(0, commentStart) + current.Substring(textStart));
            }
            else
            {
                output.Append("\r\n" + current.Substring(0, commentStart) + current.Substring(textStart));
            }

            lines[i] = "ignore";
            if (closeIndex > -1)
                break;
        }
        handled = true;
    }

    /// <summary>
    /// Converts a Java switch expression, as in "int x = switch (d) { case 1, 2 -&gt; 10; default
    /// -&gt; 0; };", into a temporary declaration, a switch statement that assigns the temporary,
    /// and the original line using the temporary. If that is not possible, the line and its block
    /// are commented out and notConverted is set.
    /// </summary>
    public static bool ConvertSwitchExpression(ref string line, List<string> lines, ref int index, out bool notConverted)
    {
        notConverted = false;
        int switchIndex;
        if (!Declarations.IsSwitchExpression(line, lines, index, out switchIndex))
            return false;

        // Only a switch followed by a parenthesized selector is handled.
        if (CodeText.NextNonSpaceChar(line, switchIndex + SourceKeywords.Switch.Length) != '(')
            return false;

        int blockEnd = Blocks.FindBlockEnd(lines, index);
        if (blockEnd == -1)
            return false;

        string indent = CodeText.LeadingWhitespace(line);
        string doubleIndent = indent + CodeFormatting.IndentUnit + CodeFormatting.IndentUnit;
        List<string> statement = new List<string>();
        string result = CodeFormatting.NewTemporaryName;
        // The statement starts with the switch part of the line, from the switch keyword on, at
        // the line's indentation.
        statement.Add(indent + line.Substring(switchIndex));
        bool convertible = true;
        string declaration = "";

        for (int i = index + 1; i < blockEnd; i++)
        {
            string current = lines[i].TrimEnd();
            // Comment and blank lines are copied into the statement as they are.
            if (CodeText.StartsWithAt(current, 0, Comments.LinePrefix, true, true, true) || current.TrimStart().Length == 0)
            {
                statement.Add(current);
                continue;
            }

            string comment;
            Comments.SplitTrailingComment(ref current, out comment);
            bool addBreak = false;

            // A yield becomes an assignment to the temporary. The first yielded value whose type
            // can be inferred also supplies the declaration.
            if (CodeText.StartsWithAt(current, 0, "yield", true, false, true))
            {
                if (declaration.Length == 0)
                {
                    int yieldIndex = StringUtility.IndexOfOrdinal(current, "yield");
                    string yieldedValue = current.Substring(yieldIndex + "yield".Length).TrimStart().TrimEnd(';', ' ');
                    string baseType, typeArguments, arraySuffix;
                    if (TypeAnalysis.TrySplitExpressionType(yieldedValue, out baseType, out typeArguments, out arraySuffix, false, true))
                        declaration = indent + baseType + typeArguments + arraySuffix + " " + result + ";";
                }
                current = CodeText.ReplaceCode(current, "yield", result + " = ", false, true);
                int next = Expressions.NextCodeLineIndex(lines, i + 1);
                // A break is added unless the next code line is already one, so the case does not
                // fall through.
                if (next > -1 && !CodeText.StartsWithAt(lines[next], 0, SourceKeywords.Break + ";", true, true, true))
                    addBreak = true;
            }

            bool isCase = CodeText.StartsWithAt(current, 0, SourceKeywords.Case, true, false, true);
            bool isDefault = !isCase && CodeText.StartsWithAt(current, 0, SourceKeywords.Default, true, false, true);
            if (isCase || isDefault)
            {
                int arrow = StringUtility.IndexOfOrdinal(current, "->");
                if (arrow > -1)
                {
                    if (isCase)
                    {
                        int labelStart = StringUtility.IndexOfOrdinal(current, SourceKeywords.Case) + SourceKeywords.Case.Length;
                        // "case 1, 2 ->" becomes two separate labels, "case 1:" and "case 2:", one
                        // per line.
                        string[] labels = CodeText.SplitOutsideBrackets(current.Substring(labelStart, arrow - labelStart).Trim(), ',', false);
                        foreach (string label in labels)
                            statement.Add(indent + CodeFormatting.IndentUnit + SourceKeywords.Case + " " + label.Trim() + ":");
                    }
                    else
                    {
                        statement.Add(indent + CodeFormatting.IndentUnit + SourceKeywords.Default + ":");
                    }

                    // An arrow case with a single value assigns it to the temporary and breaks. An
                    // arrow followed by a block on the same line cannot be converted.
                    if (StringUtility.EndsWithChar(current, ';'))
                    {
                        string value = current.Substring(arrow + "->".Length).TrimStart();
                        string baseType, typeArguments, arraySuffix;
                        if (declaration.Length == 0 && TypeAnalysis.TrySplitExpressionType(value.TrimEnd(';', ' '), out baseType, out typeArguments, out arraySuffix, false, true))
                            declaration = indent + baseType + typeArguments + arraySuffix + " " + result + ";";
                        current = doubleIndent + result + " = " + value;
                        addBreak = true;
                    }
                    else
                    {
                        // A line ending in "->" contributes only its labels; the body is taken
                        // from the following lines.
                        if (StringUtility.EndsWithOrdinal(current, "->"))
                            continue;
                        convertible = false;
                        break;
                    }
                }
            }

            if (comment.Length > 0)
                current = current + " " + Comments.LinePrefix + comment;
            statement.Add(current);
            if (addBreak)
                statement.Add(doubleIndent + SourceKeywords.Break + ";");
        }

        // Conversion also needs a declaration, which exists only if some value's type could be
        // inferred.
        if (convertible && declaration.Length > 0)
        {
            line = line.Substring(0, switchIndex) + result;
            string closingLine = lines[blockEnd].TrimEnd();
            int closingBrace = closingLine.IndexOf('}');
            // Text after the closing brace, such as ";", stays on the rewritten line. Otherwise a
            // following line that starts with ")" is pulled up onto it.
            if (closingBrace < closingLine.Length - 1)
            {
                line = line + closingLine.Substring(closingBrace + 1);
            }
            else
            {
                int next = Expressions.NextCodeLineIndex(lines, blockEnd + 1);
                if (next > -1)
                {
                    string nextLine = lines[next].Trim();
                    if (StringUtility.StartsWithChar(nextLine, ')'))
                    {
                        lines[next] = "ignore";
                        line = line + nextLine;
                    }
                }
            }
            statement.Add(closingLine.Substring(0, closingBrace + 1));

            // The original body lines are dropped, and the rewritten statement is inserted in
            // their place before the original line.
            for (int i = index + 1; i <= blockEnd; i++)
                lines[i] = "ignore";
            lines[index] = line;

            // After the decrement, index points one line before the inserted declaration. The
            // declaration and the statement lines are inserted from the original index, which
            // pushes the rewritten line below them.
            index--;
            int insertAt = index + 1;
            lines.Insert(insertAt, declaration);
            foreach (string statementLine in statement)
            {
                insertAt++;
                lines.Insert(insertAt, statementLine);
            }
            return true;
        }

        line = Comments.CommentOut(line);
        Blocks.CommentOutBlock(lines, index);
        ConversionNotes.Add(NoteKind.SwitchExpressionNotConverted);
        // When the commented-out switch leaves its statement without a terminator, a ";" line is
        // added after the block's last line.
        if (Statements.NeedsTerminator(lines, index) && StringUtility.StartsWithOrdinal(lines[blockEnd], Comments.LinePrefix))
            lines.Insert(blockEnd + 1, CodeText.LeadingWhitespace(lines[blockEnd].Substring(Comments.LinePrefix.Length)) + ";");
        notConverted = true;
        return false;
    }

    /// <summary>
    /// Converts the elements between the braces at open and close in text with an ElementConverter
    /// for elementType. It updates close when the text changes. Lists and arrays convert each
    /// element; dictionaries need "{key, value}" entries and convert only the value. Any element
    /// that does not fit its kind leaves the text unchanged.
    /// </summary>
    public static void ConvertInitializerElements(ref string text, string elementType, string typeArguments, CollectionKind kind, int rank, int open, ref int close)
    {
        if (elementType.Length == 0)
            return;

        // An empty element type or empty braces leave the text unchanged.
        string content = Brackets.Inner(text, open);
        if (content.Length == 0)
            return;

        ElementConverter converter = new ElementConverter(elementType, typeArguments, "");
        string[] elements = CodeText.SplitOutsideBrackets(content, ',', false);
        string converted = "";
        bool failed = false;

        for (int i = 0; i < elements.Length; i++)
        {
            if (i > 0)
                converted += ", ";

            string element = elements[i].Trim();
            // Inner rows of an array with rank above 1 are handled recursively with rank one
            // lower.
            if (kind == CollectionKind.ArrayType && rank > 1 && StringUtility.EndsWithChar(element, '}'))
            {
                int innerClose = element.Length - 1;
                int innerOpen = Brackets.FindOpening(element, innerClose);
                if (App.TargetIsPython)
                {
                    // Python keeps only the braces of an inner row and drops a leading "new T[]".
                    if (StringUtility.StartsWithOrdinal(element, "new "))
                    {
                        element = element.Substring(innerOpen);
                        innerClose = element.Length - 1;
                        innerOpen = Brackets.FindOpening(element, innerClose);
                    }
                }
                else if (App.TargetIsCSharp || App.TargetIsCpp)
                {
                    // C# and C++ need a typed creation for each inner row; with rank 2 and int,
                    // "{1, 2}" becomes "new int[] {1, 2}".
                    if (!StringUtility.StartsWithOrdinal(element, "new "))
                    {
                        element = "new " + elementType + CodeText.Repeat(rank - 1, "[]") + " " + element;
                        innerClose = element.Length - 1;
                        innerOpen = Brackets.FindOpening(element, innerClose);
                    }
                }

                if (App.Cancelled)
                    return;

                ConvertInitializerElements(ref element, elementType, typeArguments, kind, rank - 1, innerOpen, ref innerClose);
                converted += element;
                continue;
            }

            // A braced element in a list means nested initializers, which this method does not
            // convert.
            if (kind == CollectionKind.ListType && StringUtility.StartsWithChar(element, '{'))
            {
                failed = true;
                break;
            }

            if (kind == CollectionKind.DictionaryType
                && (!StringUtility.StartsWithChar(element, '{') || !StringUtility.EndsWithChar(element, '}')))
            {
                failed = true;
                break;
            }

            string[] keyAndValue = null;
            string value;
            if (kind == CollectionKind.ListType || kind == CollectionKind.ArrayType)
            {
                value = element;
            }
            else
            {
                string pairText = Brackets.Inner(element, 0, element.Length - 1);
                if (pairText.Length == 0)
                {
                    failed = true;
                    break;
                }
                keyAndValue = CodeText.SplitOutsideBrackets(pairText, ',', false);
                if (keyAndValue.Length != 2)
                {
                    failed = true;
                    break;
                }
                value = keyAndValue[1].Trim();
            }

            converter.Convert(ref value, false);
            if (kind == CollectionKind.ListType || kind == CollectionKind.ArrayType)
                converted += value;
            else
                converted = converted + "{" + keyAndValue[0].Trim() + ", " + value + "}";
        }

        // The text is rewritten only if something changed, and close is found again because the
        // converted text may have a different length.
        if (!failed && converted != content)
        {
            if (converted.Length > 0)
                text = StringUtility.ReplaceAt(text, open + 1, close - open - 1, converted);
            else
                text = text.Remove(open + 1, close - open - 1);
            close = Brackets.FindClosing(text, open);
        }
    }

    /// <summary>
    /// Maps each wrapper value call, written with its parentheses, to the primitive kind its
    /// qualifier must have for the call to become ".value()".
    /// </summary>
    private static readonly Dictionary<string, PrimitiveKind> ValueMethods = new Dictionary<string, PrimitiveKind>()
    {
        { "booleanValue()", PrimitiveKind.Boolean },
        { "byteValue()", PrimitiveKind.SByte },
        { "charValue()", PrimitiveKind.Char },
        { "longValue()", PrimitiveKind.Long },
        { "intValue()", PrimitiveKind.Int },
        { "shortValue()", PrimitiveKind.Short },
        { "floatValue()", PrimitiveKind.Float },
        { "doubleValue()", PrimitiveKind.Double }
    };

    /// <summary>
    /// Method names whose calls ConvertSubstringCalls rewrites; subSequence calls are also renamed
    /// to substring.
    /// </summary>
    private static readonly List<string> SubstringMethods = new List<string>() { "substring", "subSequence" };
}
