/*
 * Rewrites single lines of C++ source text into the syntax of the current target language, chosen
 * by the App flags (Java, C#-like, Python, VB, Java-like or other). Most methods take the line by
 * ref, locate patterns with the string helpers and the bracket matching in Common, and ask
 * Project.Current about classes, methods, fields and variables before editing. The scanning loops
 * re-search the line after each edit and check App.Conversion_Needs_To_Cease, so a conversion can
 * stop part-way through a line. Separate_Into_Multiple_Simple_Lines instead inserts new lines into
 * a caller's list. Convert_Destructors_Into_Function_Calls always runs Handle_Ternary_Destructors
 * before it rewrites '::' and '->'.
 */
using System;
using System.Collections.Generic;

static partial class Copyright_LorriVik_g486
{
    /// <summary>
    /// Treats variable as a string reached through a pointer. Writes of 0 through an index become
    /// truncation, increments and compound additions are spelled out, and 'variable + n' with an
    /// integral n becomes a substring from n. variableStartIndex marks where the variable begins in
    /// line, and startIndex is where a '+' after it is expected.
    /// </summary>
    public static void Convert_Double_Pointers_To_Single_Dimension_Arrays(ref string line, string variable,
        int variableStartIndex, int startIndex)
    {
        // The comparisons below match forms with no spaces around '=', such as 's[0]=0'.
        string trimmedLine = line.GetStringTrimmed();
        if (trimmedLine.TrimEnd(';').EndsWithOrdinal("]=0"))
        {
            // For variable "s", "s[0]=0;" becomes "s = " followed by the target's empty string
            // literal. VB and Python get no ';'.
            if (trimmedLine.TrimEnd(';') == variable + "[0]=0")
            {
                line = line.GetSingleTab() + variable + " = " + Target_Syntax.Empty_String_Literal;

                if (!App.Conversion_Is_From_Cpp_To_VB && !App.Conversion_Is_From_Cpp_To_Python)
                    line += ';';

                return;
            }
            // The index is taken from the last ']', so for "s[n]=0" the brackets around n are
            // found.
            int lastIndex = line.LastIndexOf(']');
            int openBracketIndex = Common.Get_Opening_Bracket_Index(line, lastIndex);
            // The trimmed line must be exactly the variable followed by the bracket tail, so a
            // line with anything before the variable falls through to the later rewrites.
            if (openBracketIndex > -1 && trimmedLine == variable + line.Substring(openBracketIndex).GetStringTrimmed())
            {
                // For "s[n]=0;" the length spec is "n". This gives "s = s.substring(0, n);" for
                // Java and "s = s[0:n]" for Python.
                string lengthSpec = Common.Get_Text_Between_Brackets(line, openBracketIndex, lastIndex);

                // Java is tested before C#-like and Python before Java-like, so the more specific
                // flag wins. Any other Java-like target returns with the line unchanged.
                if (App.Conversion_Is_From_Cpp_To_Java)
                    line = line.GetSingleTab() + variable + " = " + variable + ".substring(0, " + lengthSpec + ")";
                else if (App.Target_Is_CSharp_Like)
                    line = line.GetSingleTab() + variable + " = " + variable + ".Substring(0, " + lengthSpec + ")";
                else if (App.Conversion_Is_From_Cpp_To_Python)
                    line = line.GetSingleTab() + variable + " = " + variable + "[0:" + lengthSpec + "]";
                else if (App.Target_Is_Java_Like)
                    return;

                // Python and VB statements take no terminator.
                if (!App.Conversion_Is_From_Cpp_To_VB && !App.Conversion_Is_From_Cpp_To_Python)
                    line += ';';

                return;
            }
        }

        // Puts a space after "variable+" so the concatenation check below can see the '+' as a
        // separate symbol.
        line = line.Replace_Word(variable + "+", variable + " +", true, true);

        // Both "x++;" and "++x;" become "x = x + 1;". VB lines are left to the compound-assignment
        // step only.
        if (!App.Target_Is_VB)
        {
            // Increment.
            if (line.GetStringTrimmed() == variable + "++;")
                line = line.GetSingleTab() + variable + " = " + variable + " + 1;";
            else if (line.GetStringTrimmed() == "++" + variable + ";")
                line = line.GetSingleTab() + variable + " = " + variable + " + 1;";
        }

        // Compound assignment.
        if (line.GetStringTrimmed().StartsWithOrdinal(variable + "+="))
            line = line.Replace_Text("+=", "= " + variable + " +", false, false, true);

        // Concatenation.
        if (startIndex < line.Length && line.GetCharAtIndex(startIndex) == '+')
        {
            // The character at startIndex is already known to be '+', so this is the index just
            // past that '+'.
            int concatenationSymbolIndex = line.IndexOf('+', startIndex) + 1;
            // "++" and "+=" are increments or assignments, not concatenation, so nothing more is
            // done.
            if (line[concatenationSymbolIndex] == '+' || line[concatenationSymbolIndex] == '=')
                return;

            if (line[concatenationSymbolIndex] != ' ')
                line = line.Insert(concatenationSymbolIndex, " ");

            // remaining is the operand that follows the '+'.
            string remaining = line.GetSuffix(concatenationSymbolIndex, LeftOrRight.None);

            // Only a numeric operand, or a member-access identifier whose looked-up type is
            // integral, counts as pointer arithmetic. Adding a string operand is left as real
            // concatenation.
            if (Character.CanBeNumeric(remaining) || (CPP_Line_Syntax.Is_Identifier_With_Member_Access(remaining) && Data_Types.Is_Integral_Type(Data_Types.Get_Variable_Type(remaining, false))))
            {
                // The replacement covers the text from the variable's start through the end of the
                // operand.
                int variableEndIndex = line.GetIndex(remaining, concatenationSymbolIndex) + remaining.Length;

                if (App.Conversion_Is_From_Cpp_To_Java)
                {
                    // With "s" and remaining "3" this produces "s.substring(3)". The next line
                    // unwraps String.valueOf(...) around it, because the result is already a
                    // string.
                    string substringLiteral = variable + ".substring(" + remaining.Trim() + ")";
                    line = line.Replace(variableStartIndex, variableEndIndex - variableStartIndex, substringLiteral);
                    line = line.Replace_Word("String.valueOf(" + substringLiteral + ")", substringLiteral, true, true);
                }
                else if (App.Target_Is_CSharp_Like)
                {
                    // Same as Java but with .NET casing. Both the short and the fully qualified
                    // Convert.ToString wrappers are removed.
                    string substringLiteral = variable + ".Substring(" + remaining.Trim() + ")";
                    line = line.Replace(variableStartIndex, variableEndIndex - variableStartIndex, substringLiteral);
                    line = line.Replace_Word("Convert.ToString(" + substringLiteral + ")", substringLiteral, true, true);
                    line = line.Replace_Word("System.Convert.ToString(" + substringLiteral + ")", substringLiteral, true, true);
                }
                else if (App.Conversion_Is_From_Cpp_To_Python)
                {
                    // Python uses slicing, so "s + 3" becomes "s[3:]", and any str(...) wrapper
                    // around it is removed.
                    string substringLiteral = variable + "[" + remaining.Trim() + ":]";
                    line = line.Replace(variableStartIndex, variableEndIndex - variableStartIndex, substringLiteral);
                    line = line.Replace_Word("str(" + substringLiteral + ")", substringLiteral, true, true);
                }
            }
        }
    }
    /// <summary>
    /// Expands a comma expression in a parenthesized assignment. With index 4, 'x=(a, b, c);'
    /// inserts "a;" at 5, "b;" at 6 and "x = c;" at 7. The entry at index is not changed here.
    /// Returns true only when lines were inserted.
    /// </summary>
    public static bool Separate_Into_Multiple_Simple_Lines(string line, List<string> simpleLines, int index)
    {
        // A cheap rejection comes first: without "=(" in the trimmed text there is nothing to
        // split.
        if (line.GetStringTrimmed().GetIndex("=(") == -1)
            return false;

        string leftSide = CPP_Line_Syntax.Get_Left_Side(line, 0);
        if (leftSide.Length == 0)
            return false;

        // The search starts after the left side, so an '=' inside it is not taken.
        int equalsSignIndex = line.Find_Index('=', leftSide.Length);
        // 'equalsSignIndex + 1' is the index of the character after the equals sign.  Because there
        // isn't white-space between the equals sign and open parenthesis in this situation, the index
        // must be used instead of referencing a non-white-space character.
        if (line.GetCharAtIndex(equalsSignIndex + 1) != '(')
            return false;

        // 'x=(a, b, c);'.
        int openParenthesisIndex = line.Find_Index('(', equalsSignIndex);
        // VB lines carry no ';', so the ')' must be the last character. Other targets need ';'
        // right after it, which rejects trailing text such as 'x=(a, b) + 1;'.
        int closeParenthesisIndex = Common.Get_Closing_Bracket_Index(line, openParenthesisIndex);
        if (App.Target_Is_VB)
        {
            if (closeParenthesisIndex != line.Length - 1)
                return false;
        }
        else
        {
            if (line.GetCharAtIndex(closeParenthesisIndex + 1) != ';')
                return false;
        }

        // 'x=(a);' gives a single element and is not a comma expression, so it returns false
        // below.
        string[] rightSideSplit =
            Common.Get_Bracket_Contents(line, openParenthesisIndex, closeParenthesisIndex).Split_Arguments(',', false);
        if (rightSideSplit.Length > 1)
        {
            // New lines use the fixed Line_Functions.Tab rather than the original line's
            // indentation.
            string tab = Line_Functions.Tab;
            int simpleLinesCount = 0;
            // Every element but the last becomes its own statement. simpleLinesCount keeps them in
            // source order directly after index.
            for (int i = 0; i < rightSideSplit.Length - 1; ++i)
            {
                if (App.Target_Is_VB)
                    simpleLines.Insert(index + 1 + simpleLinesCount, tab + rightSideSplit[i].Trim());
                else
                    simpleLines.Insert(index + 1 + simpleLinesCount, tab + rightSideSplit[i].Trim() + ';');

                ++simpleLinesCount;
            }
            // Only the last element is assigned, which matches the value of a C++ comma
            // expression.
            if (App.Target_Is_VB)
                simpleLines.Insert(index + 1 + simpleLinesCount, tab + leftSide + " = " + rightSideSplit[rightSideSplit.Length - 1].Trim());
            else
                simpleLines.Insert(index + 1 + simpleLinesCount, tab + leftSide + " = " + rightSideSplit[rightSideSplit.Length - 1].Trim() + ';');

            return true;
        }

        return false;
    }
    /// <summary>
    /// Turns a one-argument 'assert(expr);' or 'ASSERT(expr);' into the target's assertion
    /// statement. Returns false and leaves the line alone for any other shape.
    /// </summary>
    public static bool TryConvertAssertInHeader(ref string line)
    {
        if (App.Conversion_Is_From_Cpp_To_Java || App.Conversion_Is_From_Cpp_To_Python)
        {
            // '(' must come directly after the keyword once leading space is trimmed, so 'assert
            // (x);' is not converted.
            if ((line.Word_Is_At(0, "assert", true, true, true) ||
                 line.Word_Is_At(0, "assert".ToUpper(), true, true, true)) &&
                 line.TrimStart().GetCharAtIndex("assert".Length) == '(')
            {
                // The keyword starts the line, so the first '(' is the one that opens the
                // assertion's arguments.
                int openParenthesisIndex = line.IndexOf('(');
                int closeParenthesisIndex = Common.Get_Closing_Bracket_Index(line, openParenthesisIndex);
                // Exactly one character may follow the matching ')', as in 'assert(x);'. A longer
                // tail is rejected.
                if (closeParenthesisIndex > -1 &&
                    closeParenthesisIndex == line.Length - 2)
                {
                    string expression = Common.Get_Text_Between_Brackets(
                        line, openParenthesisIndex, closeParenthesisIndex);
                    // An empty argument or a second argument, such as a message, leaves the line
                    // unconverted.
                    if (expression.Length > 0 && expression.Split_Arguments(',', false).Length == 1)
                    {
                        // Both Java and Python get the statement form "assert expr;".
                        line = line.GetSingleTab() + "assert " + expression + ';';
                        return true;
                    }
                }
            }
        }
        else
        {
            if (line.Word_Is_At(0, "assert", true, true, true) ||
                line.Word_Is_At(0, "assert".ToUpper(), true, true, true))
            {
                if (line.TrimStart().GetCharAtIndex("assert".Length) == '(')
                {
                    int openParenthesisIndex = line.IndexOf('(');
                    int closeParenthesisIndex = Common.Get_Closing_Bracket_Index(line, openParenthesisIndex);
                    if (closeParenthesisIndex > -1 &&
                        closeParenthesisIndex == line.Length - 2)
                    {
                        string expression = Common.Get_Text_Between_Brackets(
                            line, openParenthesisIndex, closeParenthesisIndex);
                        if (expression.Length > 0 && expression.Split_Arguments(',', false).Length == 1)
                        {
                            // Every other target gets a Debug.Assert call with the same single
                            // expression.
                            line = line.GetSingleTab() + "System.Diagnostics.Debug.Assert(" + expression + ");";
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }
    /// <summary>
    /// For each member variable's class other than memberClassName, qualified references are turned
    /// into uses of Target_Syntax.Class_Reference. These include '&amp;Cls.x', 'Cls.x', 'Cls::x',
    /// 'this-&gt;Cls::x', 'Cls[' and 'Cls.operator op(args)'. The method then recurses into that
    /// class's own member variables. It does nothing when takeReferenceToClassItself is true or
    /// classMembers is null.
    /// </summary>
    public static void ExplicitlyRefernceThisOrClass(ref string line, List<_CPP_Class_Member_Variable_Declaration> classMembers,
        bool takeReferenceToClassItself, string memberClassName, bool isAtDeclarationInitialization)
    {
        if (classMembers == null)
            return;

        if (takeReferenceToClassItself)
            return;

        // memberClassName is overwritten on each iteration, so the caller's class name is kept
        // here for the skip test.
        string enteredClassName = memberClassName;
        for (int i = 0; i < classMembers.Count; i++)
        {
            string classMemberVarClassName = classMembers[i].className;
            string classMemberVarClassNameSubclasses = classMembers[i].classNameSubclasses;
            if (classMemberVarClassName == enteredClassName)
                continue;

            memberClassName = classMemberVarClassName;

            // The 'this->' form is replaced first; otherwise the plain 'Cls::' replacement would
            // leave "this->Cls." behind.
            line = line.Replace_Text("this->" + memberClassName + "::", memberClassName + ".", true, false, true);
            line = line.Replace_Text(memberClassName + "::", memberClassName + ".", true, false, true);
            // Names qualified with their nested-class path collapse to the same 'Cls.' prefix as
            // the plain name.
            if (classMemberVarClassNameSubclasses.Length > 0)
            {
                line = line.Replace_Text("this->" + memberClassName + classMemberVarClassNameSubclasses + "::",
                    memberClassName + ".", true, false, true);
                line = line.Replace_Text(memberClassName + classMemberVarClassNameSubclasses + "::",
                    memberClassName + ".", true, false, true);
            }

            // A local variable with the same name is left alone. Only a class name gets its
            // indexing redirected to the class reference.
            if (!Project.Current.Is_Local_Variable(memberClassName))
            {
                // In a declaration, only the text after the first '=' is rewritten, so the
                // declared name on the left keeps its form.
                if (isAtDeclarationInitialization)
                {
                    int equalsSignIndex = line.IndexOf('=');
                    if (equalsSignIndex > -1)
                    {
                        string initializer = line.Substring(equalsSignIndex + 1);
                        initializer = initializer.Replace_Text(memberClassName + "[", Target_Syntax.Class_Reference + "[", true, false, true);
                        line = line.Substring(0, equalsSignIndex + 1) + initializer;
                    }
                }
                else
                    line = line.Replace_Text(memberClassName + "[", Target_Syntax.Class_Reference + "[", true, false, true);
            }

            // Pass 1 handles the address-of form '&Cls.' before pass 2 handles plain 'Cls.'. The
            // pass-2 search would also match inside '&Cls.', and on its own it would leave the '&'
            // behind.
            for (int pass = 1; pass <= 2; pass++)
            {
                string prefix;

                if (pass == 1)
                    prefix = "&" + memberClassName + ".";
                else
                    prefix = memberClassName + ".";

                int index = -1;
                // Each edit replaces text that starts at index, so searching again from index + 1
                // moves past the edit.
                while ((index = line.Find_Text(prefix, index + 1, true)) > -1)
                {
                    if (App.Conversion_Needs_To_Cease)
                        return;

                    string variableOrFunctionName = CPP_Line_Syntax.Get_Token(line, index + prefix.Length);
                    int tokenEndIndex = line.GetIndex(variableOrFunctionName, index + prefix.Length) + variableOrFunctionName.Length;

                    // For 'Cls.operator+(b)' the symbol is "+". The whole span from index through
                    // the closing ')' becomes Class_Reference + " + b", dropping any '&' on pass
                    // 1.
                    if (variableOrFunctionName == Cpp_Keywords.Operator)
                    {
                        if (tokenEndIndex < line.Length)
                        {
                            int argumentsOpenIndex;
                            if (line.GetCharAtIndex(tokenEndIndex) == '(')
                            {
                                // When '(' follows "operator", only the call operator "()" is
                                // handled; its arguments start at the next '('. Other shapes are
                                // skipped.
                                if (!line.Word_Is_At(tokenEndIndex, "()", true, true, true))
                                    continue;

                                int callOperatorIndex = line.GetIndex("()", tokenEndIndex);
                                argumentsOpenIndex = line.IndexOf('(', callOperatorIndex + 1);
                            }
                            else
                                argumentsOpenIndex = line.IndexOf('(', tokenEndIndex);

                            // For 'operator()(x)' this yields the symbol "()" and the arguments
                            // "x".
                            string operatorSymbol = line.Substring(tokenEndIndex, argumentsOpenIndex - tokenEndIndex).Trim();
                            int argumentsCloseIndex = Common.Get_Closing_Bracket_Index(line, argumentsOpenIndex);
                            string arguments = Common.Get_Text_Between_Brackets(line, argumentsOpenIndex, argumentsCloseIndex);
                            line = line.Replace(index, 1 + argumentsCloseIndex - index,
                                Target_Syntax.Class_Reference + " " + operatorSymbol + " " + arguments);
                        }
                    }
                    else if (tokenEndIndex < line.Length && line.GetCharAtIndex(tokenEndIndex) == '(')
                    {
                        int openParenthesisIndex = line.IndexOf('(', tokenEndIndex);
                        string args = Common.Get_Text_Between_Brackets(line, openParenthesisIndex);
                        int argCount;
                        // The argument count is passed to Is_Method, so the lookup can tell
                        // overloads apart. An empty list counts as 0, not 1.
                        if (args.Length == 0)
                            argCount = 0;
                        else
                            argCount = args.Split_Arguments(',', false).Length;

                        if (Project.Current.Is_Method(variableOrFunctionName, argCount, memberClassName))
                            line = line.Replace(index, prefix.Length, Target_Syntax.Class_Reference + ".");
                    }
                    else if (Project.Current.Is_Method(variableOrFunctionName, memberClassName) || Project.Current.Is_Field(variableOrFunctionName, memberClassName))
                    {
                        line = line.Replace(index, prefix.Length, Target_Syntax.Class_Reference + ".");
                    }
                    else if (pass == 1)
                    {
                        line = line.Replace(index, prefix.Length, prefix.TrimStart('&'));
                    }
                }
            }

            // When the member's class is known, its own member variables are processed in the same
            // way. memberClassName is passed down, so declarations of that same class are skipped
            // at the next level.
            _CPP_Class memberClass = Project.Current.Find_Class(memberClassName,
                Names.Remove_Leading_Separator(classMemberVarClassNameSubclasses));
            if (memberClass != null)
            {
                List<_CPP_Class_Member_Variable_Declaration> mbrVarDeclarations =
                    memberClass.memberVariables;
                if (mbrVarDeclarations != null)
                {
                    if (App.Conversion_Needs_To_Cease)
                        return;

                    ExplicitlyRefernceThisOrClass(ref line, mbrVarDeclarations, takeReferenceToClassItself, memberClassName, isAtDeclarationInitialization);
                }
            }
        }
    }
    /// <summary>
    /// Works like ExplicitlyRefernceThisOrClass, but for the class being converted (taken from
    /// Conversion_State). It uses Target_Syntax.This_Reference and has no operator or indexing
    /// handling. An empty current class name means nothing is done.
    /// </summary>
    public static void ExplicitlyRefernceThisOrClass_STATIC(ref string line, bool takeReferenceToClassItself)
    {
        string className = Conversion_State.Current.Get_Current_Class_Name();
        if (className.Length == 0)
            return;

        if (takeReferenceToClassItself)
            return;

        // 'Cls::' becomes 'Cls.' first, so the two prefix passes below also catch scope-qualified
        // uses.
        line = line.Replace_Text(className + "::", className + ".", true, false, true);

        // Pass 1 handles '&Cls.' before pass 2 handles 'Cls.', for the same reason as in
        // ExplicitlyRefernceThisOrClass.
        for (int i = 1; i <= 2; ++i)
        {
            string prefix;

            if (i == 1)
                prefix = "&" + className + ".";
            else
                prefix = className + ".";

            int index = -1;
            while ((index = line.Find_Text(prefix, index + 1, true)) > -1)
            {
                if (App.Conversion_Needs_To_Cease)
                    return;

                string variableOrFunctionName = CPP_Line_Syntax.Get_Token(line, index + prefix.Length);
                int tokenEndIndex = line.GetIndex(variableOrFunctionName, index + prefix.Length) + variableOrFunctionName.Length;

                if (tokenEndIndex < line.Length && line.GetCharAtIndex(tokenEndIndex) == '(')
                {
                    int openParenthesisIndex = line.IndexOf('(', tokenEndIndex);
                    string args = Common.Get_Text_Between_Brackets(line, openParenthesisIndex);
                    int argCount;
                    // An empty argument list counts as 0 arguments for the overload-aware
                    // Is_Method lookup.
                    if (args.Length == 0)
                        argCount = 0;
                    else
                        argCount = args.Split_Arguments(',', false).Length;

                    if (Project.Current.Is_Method(variableOrFunctionName, argCount, className))
                        line = line.Replace(index, prefix.Length, Target_Syntax.This_Reference + ".");
                }
                else if (Project.Current.Is_Method(variableOrFunctionName, className) || Project.Current.Is_Field(variableOrFunctionName, className))
                {
                    line = line.Replace(index, prefix.Length, Target_Syntax.This_Reference + ".");

                    // VB needs "AddressOf" when a method is used as a value at the end of
                    // the line rather than called. The check runs on the already rewritten text.
                    if (App.Conversion_Is_From_Cpp_To_VB && Project.Current.Is_Method(variableOrFunctionName, className) && line.EndsWithOrdinal(Target_Syntax.This_Reference + "." + variableOrFunctionName))
                        line = line.Insert(index, "AddressOf ");
                }
                else if (i == 1)
                {
                    // After the '&' is removed the class name starts at index. Inserting there
                    // puts "AddressOf " in front of a trailing 'Cls.name'.
                    line = line.Replace(index, prefix.Length, prefix.TrimStart('&'));

                    if (App.Conversion_Is_From_Cpp_To_VB && line.EndsWithOrdinal(className + "." + variableOrFunctionName))
                        line = line.Insert(index, "AddressOf ");
                }
            }
        }
    }
    /// <summary>
    /// Each parenthesized single argument that Project knows as a global variable is examined. When
    /// its class qualifier also stands directly before the '(', the whole 'Cls(...)' becomes the
    /// scope-qualified name. For example, 'Foo(Foo.bar)' becomes 'Foo::bar'.
    /// </summary>
    public static void Convert_Array_Initializations_To_Parenthetical_Initializations(ref string line)
    {
        int openingBracketIndex = -1;
        while ((openingBracketIndex = line.Find_Index('(', openingBracketIndex + 1)) > 0)
        {
            if (App.Conversion_Needs_To_Cease)
                return;

            int closingBracketIndex = Common.Get_Closing_Bracket_Index(line, openingBracketIndex);
            if (closingBracketIndex > -1)
            {
                string bracketedText = Common.Get_Text_Between_Brackets(line, openingBracketIndex, closingBracketIndex);
                if (bracketedText.Length > 0 &&
                    bracketedText.Split_Arguments(',', false).Length == 1 && Project.Current.Is_Global_Variable_Name(bracketedText))
                {
                    // Normalising '.' to '::' lets both 'Foo.bar' and 'Foo::bar' be split at the
                    // last separator.
                    bracketedText = bracketedText.Replace(".", "::");
                    int scopeResolutionIndex = bracketedText.GetLastIndex("::");
                    if (scopeResolutionIndex > -1)
                    {
                        string className = bracketedText.Substring(0, scopeResolutionIndex);
                        // The class-name prefix must end right before the '(', as a whole word.
                        // Otherwise the parentheses belong to some other call and are kept.
                        if (line.Word_Ends_At(openingBracketIndex - 1, className, true, true, true))
                        {
                            int classNameIndex = line.GetLastIndex(className, openingBracketIndex);
                            line = line.Replace(classNameIndex, 1 + closingBracketIndex - classNameIndex, bracketedText);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Each listed class name written as 'Cls()' is replaced by the target's empty value. C# gets
    /// default(Cls), Java and other targets get null, VB gets Nothing and Python gets None. A null
    /// list changes nothing.
    /// </summary>
    public static void Set_Java_Null_Assignment_If_Default_Constructor(ref string line, List<string> defaultConstructorClassNames)
    {
        if (defaultConstructorClassNames != null)
        {
            foreach (string cl in defaultConstructorClassNames)
            {
                if (App.Target_Is_CSharp)
                    line = line.Replace_Word(cl + "()", "default(" + cl + ')', true, true);
                else if (App.Target_Is_Java)
                    line = line.Replace_Word(cl + "()", "null", true, true);
                else if (App.Target_Is_VB)
                    line = line.Replace_Word(cl + "()", "Nothing", true, true);
                else if (App.Target_Is_Python)
                    line = line.Replace_Word(cl + "()", "None", true, true);
                else if (App.Target_Is_Other)
                    line = line.Replace_Word(cl + "()", "null", true, true);
            }
        }
    }
    public static void Convert_Data_Types(ref string line)
    {
        for (int i = 0; i < Copyright_LorriVik_g131.Length; i++)
        {
            // Closing the gap first lets a single search for 'T(' also find 'T (x)'.
            line = line.Replace_Text(Copyright_LorriVik_g131[i] + " (", Copyright_LorriVik_g131[i] + '(', true, false, true);
            int index = -1;
            while ((index = line.Find_Text(Copyright_LorriVik_g131[i] + '(', index + 1, true)) > -1)
            {
                if (App.Conversion_Needs_To_Cease)
                    return;

                string before = line.Substring(0, index).TrimEnd();
                // Inside a std::function signature, 'T(' is a parameter list, not a cast.
                if (before.EndsWithOrdinal("std::function<") || before.EndsWithOrdinal("function<"))
                    continue;

                int openingBracketIndex = index + Copyright_LorriVik_g131[i].Length;
                int closingBracketIndex = Common.Get_Closing_Bracket_Index(line, openingBracketIndex);
                if (closingBracketIndex > -1)
                {
                    string number = Common.Get_Text_Between_Brackets(line, openingBracketIndex, closingBracketIndex);
                    // 'T()' and 'T(*)' are left unchanged. Nothing was edited, so the search just
                    // moves on.
                    if (number.Length == 0 || number == "*")
                        continue;

                    // isArray is true when the token before the type is the target's opening
                    // bracket.
                    bool isArray = CPP_Line_Syntax.Get_Previous_Token(line, index - 1) == Target_Syntax.Open_Bracket;
                    if (Data_Types.GetData_Type(Copyright_LorriVik_g131[i]) == PrimitiveDataType.String
                        && number.Is_String_Literal())
                    {
                        // A string type applied to a string literal keeps only the literal. In the
                        // array case, the opening bracket found before index is removed together
                        // with one more character.
                        line = line.Replace(index, 1 + closingBracketIndex - index, number);

                        if (isArray)
                        {
                            int idx = line.GetLastIndex(Target_Syntax.Open_Bracket, index);
                            line = line.Remove(idx, Target_Syntax.Open_Bracket.Length + 1);
                        }
                        continue;
                    }

                    // Other casts inside that bracketed form are left unchanged.
                    if (isArray)
                        continue;

                    // VB keeps 'T(x)' unless the content has a comma.
                    if (!App.Target_Is_VB || number.Contains_Text(","))
                    {
                        // Tracing 'int(x)': removing ')' then '(' gives "intx". Inserting ')' at 3
                        // and '(' at 0 gives "(int)x". Removing the later index first keeps the
                        // earlier one valid. When Is_Enclosed reports true, the content's
                        // parentheses are kept.
                        if (!number.Is_Enclosed())
                        {
                            line = line.Remove(closingBracketIndex, 1);
                            line = line.Remove(openingBracketIndex, 1);
                        }

                        line = line.Insert(openingBracketIndex, ")");
                        line = line.Insert(index, "(");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Rewrites the C++ member and scope operators into the target's '.' form. Dereferenced '(*p).'
    /// groups are handled first. Then a '::' after a name character, digit, '_', '&gt;', ']' or ')'
    /// becomes '.', a leading '::' is dropped, and every '-&gt;' becomes '.'.
    /// </summary>
    public static void Convert_Destructors_Into_Function_Calls(ref string line)
    {
        Handle_Ternary_Destructors(ref line);

        int index = -1;
        while ((index = line.Find_Index("::", index + 1, false, true)) > -1)
        {
            if (App.Conversion_Needs_To_Cease)
                return;

            if (index > 0)
            {
                // After one of these characters '::' joins two names, as in 'A::b' or 'v<T>::x',
                // so it becomes '.'.
                if (CPP_Line_Syntax.Is_Valid_Name_Symbol(line[index - 1]) || char.IsDigit(line[index - 1]) ||
                    line[index - 1] == '_' || line[index - 1] == '>' || line[index - 1] == ']' || line[index - 1] == ')')
                {
                    // Exceptions.
                    string before = line.Substring(0, index);
                    // A '::' after Java's "java.io.File" or after the word "std" is kept, so std
                    // names stay recognisable for later steps.
                    if ((!App.Conversion_Is_From_Cpp_To_Java || !before.EndsWithOrdinal("java.io.File"))
                        && !before.Word_Ends_At(-1, "std", false, false, true))
                        line = line.Replace(index, 2, ".");
                }
                else
                    line = line.Remove(index, 2);
            }
            else
                line = line.Remove(index, 2);
        }

        // This rewrite also turns 'operator ->' into 'operator .', so the lines below restore the
        // operator's own name.
        line = line.Replace_Text("->", ".", true, false, true);

        if (App.Conversion_Is_From_Cpp_To_VB)
            line = line.Replace_Word("Operator .", "Operator ->", false, true);
        else
            line = line.Replace_Word(Cpp_Keywords.Operator + " .", Cpp_Keywords.Operator + " ->", false, true);
    }
    /// <summary>
    /// Replaces '(*p).' with 'p.' when the operand is a plain identifier with member access. For
    /// example, '(*node).next' becomes 'node.next'.
    /// </summary>
    static void Handle_Ternary_Destructors(ref string line)
    {
        // Normalising the spacing lets the search below match only '(*' and ').'.
        line = line.Replace_Text("( *", "(*", true, false, true);
        line = line.Replace_Text(") .", ").", true, false, true);
        int index = -1;
        while ((index = line.Find_Index("(*", index + 1, false, true)) > -1)
        {
            if (App.Conversion_Needs_To_Cease)
                return;

            int closingBracketIndex = Common.Get_Closing_Bracket_Index(line, index);
            if (closingBracketIndex > -1 && line.Length > closingBracketIndex + 1 &&
                line[closingBracketIndex + 1] == '.')
            {
                int startIndex = index + "(*".Length;
                string operand = line.Substring(startIndex, closingBracketIndex - startIndex).Trim();

                // A parenthesized operand that ends with ')' is passed over; later "(*" groups on
                // the same line are still examined.
                if (operand.EndsWithCharacter(')'))
                    continue;

                if (CPP_Line_Syntax.Is_Identifier_With_Member_Access(operand))
                {
                    // The ')' is removed before the '(*', so index still points at the '(*'.
                    line = line.Remove(closingBracketIndex, 1);
                    line = line.Remove(index, "(*".Length);
                }
            }
        }
    }
    /// <summary>
    /// Turns a 'delete x;' or 'delete[] x;' statement into target code. Objects that are disposable
    /// or have a C++ destructor get a cleanup call. All others are simply set to the target's null
    /// value. 'delete(' statements are left unchanged.
    /// </summary>
    public static void Convert_Delete_Statement(ref string line, bool isDisposable)
    {
        if (line.Word_Is_At(0, "delete", true, false, true))
        {
            string deletedObject;
            bool isArrayDelete = false;

            if (line.GetStringTrimmed().StartsWithOrdinal("delete[]"))
            {
                isArrayDelete = true;
                // The first ']' is the one in "delete[]", so everything after it is the deleted
                // expression.
                int closingBracketIndex = line.IndexOf(']');
                deletedObject = line.Substring(closingBracketIndex + 1).Trim().TrimEnd(';');
            }
            else
            {
                if (line.GetStringTrimmed().StartsWithOrdinal("delete("))
                    return;

                int deleteIndex = line.GetIndex("delete");
                deletedObject = line.Substring(deleteIndex + "delete".Length).Trim().TrimEnd(';');
            }

            bool classHasDestructor = false;
            string typeName, variableName, remainder;
            // The class is looked up only when isDisposable is false; it is true when the declared
            // class has a destructor.
            if (!isDisposable && Data_Types.Try_Get_Declaration(deletedObject, out typeName, out variableName, out remainder, false, false))
            {
                _CPP_Class deletedClass = Project.Current.Find_Class(typeName);
                if (deletedClass != null && deletedClass.hasDestructor)
                    classHasDestructor = true;
            }

            if (isDisposable || classHasDestructor)
            {
                string tab = line.GetSingleTab();

                if (isArrayDelete)
                {
                    // Array deletes call the helper's deleter method, and Require registers that
                    // helper class with the output.
                    Helper_Classes.Require(Helper_Class.Array_Deleter);
                    line = tab + Array_Deleter.Class_Name + "::" + Array_Deleter.Method_Name + "(" + deletedObject + ");";
                    return;
                }

                // Deleting the current object calls close() directly. Any other object is checked
                // for null first, and the result is several lines joined with "\r\n" inside one
                // string.
                if (App.Conversion_Is_From_Cpp_To_Java || App.Target_Is_Java_Like)
                {
                    if (deletedObject == "this")
                    {
                        line = tab + deletedObject + ".close();";
                        return;
                    }
                    line = tab + "if (" + deletedObject + " != null)\r\n" + tab + "{\r\n" + tab + Indentation.One_Level + deletedObject + ".close();\r\n" + tab + "}";
                    return;
                }

                if (App.Conversion_Is_From_Cpp_To_Python)
                {
                    if (deletedObject == "this")
                    {
                        line = tab + deletedObject + ".close()";
                        return;
                    }
                    line = tab + "if " + deletedObject + " is not None:\r\n" + tab + Indentation.One_Level + deletedObject + ".close()";
                    return;
                }

                // VB compares against "Me" rather than "this", because the object text is already
                // in VB form.
                if (App.Conversion_Is_From_Cpp_To_VB)
                {
                    if (deletedObject == "Me")
                    {
                        line = tab + deletedObject + ".Dispose()";
                        return;
                    }
                    line = tab + "If " + deletedObject + " IsNot Nothing Then\r\n" + tab + Indentation.One_Level + deletedObject + ".Dispose()\r\n" + tab + "End If";
                    return;
                }

                // Targets matching none of these branches keep the original delete line.
                if (App.Conversion_Is_From_Cpp_To_CSharp)
                {
                    if (deletedObject == "this")
                    {
                        line = tab + deletedObject + ".Dispose();";
                        return;
                    }
                    line = tab + "if (" + deletedObject + " != null)\r\n" + tab + "{\r\n" + tab + Indentation.One_Level + deletedObject + ".Dispose();\r\n" + tab + "}";
                    return;
                }
            }
            else
            {
                if (App.Conversion_Is_From_Cpp_To_VB)
                {
                    line = line.GetSingleTab() + deletedObject + " = Nothing";
                    return;
                }

                if (App.Conversion_Is_From_Cpp_To_Python)
                {
                    line = line.GetSingleTab() + deletedObject + " = None";
                    return;
                }

                // Other targets keep the original delete line.
                if (App.Conversion_Is_From_Cpp_To_Java || App.Conversion_Is_From_Cpp_To_CSharp || App.Target_Is_Java_Like)
                    line = line.GetSingleTab() + deletedObject + " = null;";
            }
        }
    }
    /// <summary>
    /// Rewrites a 'Name = type' alias declaration as a typedef and returns true. Without a '(' or
    /// '=' in the declaration it returns false, and the line is unchanged.
    /// </summary>
    public static bool Convert_Alias_To_Typedef(ref string line, string aliasDeclaration)
    {
        int openParenthesisIndex = aliasDeclaration.IndexOf('(');
        if (openParenthesisIndex == -1)
            return false;

        int equalsSignIndex = aliasDeclaration.IndexOf('=');
        if (equalsSignIndex > -1)
        {
            string aliasName = aliasDeclaration.Substring(0, equalsSignIndex).Trim();
            string aliasedType = aliasDeclaration.Substring(equalsSignIndex + 1).TrimStart();

            if (App.Conversion_Is_From_Cpp_To_VB)
                aliasedType = aliasedType.Replace_Word("@function", "std::@function", true, true);
            else
                aliasedType = aliasedType.Replace_Word("function", "std::function", true, true);

            // std::function aliases become 'typedef std::function<...> Name;'. VB uses the
            // "@function" spelling throughout.
            if (App.Conversion_Is_From_Cpp_To_VB && aliasedType.StartsWithOrdinal("std::@function") ||
                !App.Conversion_Is_From_Cpp_To_VB && aliasedType.StartsWithOrdinal("std::function"))
            {
                line = line.GetSingleTab() + "typedef " + aliasedType + " " + aliasName + ";";
                return true;
            }

            // For "F = void(*)(int)" the first '(' closes just after the '*'. Inserting "F" there
            // gives "void(*F)(int)", and the line becomes "typedef void(*F)(int);".
            int closeParenthesisIndex = Common.Get_Closing_Bracket_Index(aliasDeclaration, openParenthesisIndex);
            if (closeParenthesisIndex > -1)
            {
                aliasDeclaration = aliasDeclaration.Insert(closeParenthesisIndex, aliasName);
                string typedefBody = aliasDeclaration.Substring(equalsSignIndex + 1).TrimStart();
                line = line.GetSingleTab() + "typedef " + typedefBody + ";";
                return true;
            }
        }

        return false;
    }
}
