internal static partial class MethodBodyProcessor
{
    /// <summary>
    /// Removes, in place, every line inside a "Dorbevo Process Only" region, including the marker
    /// lines, and keeps the lines outside such regions. Two flags act as a small state machine:
    /// bOnly means lines are being removed, and bSuspend means a suspend block inside a region is
    /// keeping lines until its end marker. For example ["a", "// Dorbevo Process Only Start", "b",
    /// "// Dorbevo Process Only End", "c"] becomes ["a", "c"].
    /// </summary>
    public static void RemoveNonDorbevoProcessLocks(System.Collections.Generic.List<string> lines)
    {
        bool bOnly = false;
        bool bSuspend = false;

        // The index starts at -1 because it is advanced at the top of each pass. The bound is
        // re-read on every pass, so it follows the list as it shrinks.
        int line = -1;
        while (line < lines.Count - 1)
        {
            // A cancelled job returns at once and leaves the list with whatever removals were
            // already made.
            if (App.CancelJob)
                return;

            line++;

            // Only a trailing carriage return is trimmed, so the marker tests below still match
            // lines read with CRLF endings.
            string tempLine = lines[line].TrimEnd('\r');

            bool bRemoveLine;
            // An opening marker counts only while lines are not already being removed, and the
            // marker line is removed with the rest.
            if (!bOnly && tempLine.EndsWithFast("Dorbevo Process Only Start"))
            {
                bRemoveLine = true;
                bOnly = true;
            }
            else if (bSuspend && tempLine.EndsWithFast("Dorbevo Process Only Suspend End"))
            {
                // The suspend end marker is removed too, and removal resumes, so the lines after
                // it are dropped again until the region's end marker. This test comes before the
                // bOnly branch because bOnly is false during a suspend.
                bRemoveLine = true;
                bSuspend = false;
                bOnly = true;
            }
            else if (bOnly)
            {
                // Inside a region every line is dropped by default, marker lines included. The one
                // exception is that under C++ a line that CharsAtFast matches as starting with
                // #define is kept.
                bRemoveLine = true;

                // The end marker closes the region. It was already flagged for removal above, so
                // it goes as well.
                if (tempLine.EndsWithFast("Dorbevo Process Only End"))
                    bOnly = false;
                else if (tempLine.EndsWith("Dorbevo Process Only Suspend Start"))
                {
                    // A suspend start marker is removed but pauses removal, so the lines after it
                    // are kept until the suspend end marker.
                    bOnly = false;
                    bSuspend = true;
                }
                else if (App.IsCPlusPlus && tempLine.CharsAtFast(0, "#define", true, true, true))
                    bRemoveLine = false;
            }
            else
                bRemoveLine = false;

            // After each removal the index steps back, so the next pass re-examines the element
            // that shifted into this slot. Without this, the line after each removed one would be
            // skipped.
            if (bRemoveLine)
            {
                lines.RemoveAt(line);
                line--;
            }
        }
    }

    /// <summary>
    /// Appends "()" after the type named by each occurrence of App.ConstructorKeyword followed by a
    /// space. It does this only when the type is not already followed by an argument list, a
    /// pointer, a reference, an index or more identifier text, and the line is edited in place
    /// through ref. For example, with the keyword written as K, "K Foo;" becomes "K Foo();", while
    /// "K Foo(1);" and "K Foo[3];" are left as they are.
    /// </summary>
    private static void AddCallParentheses(ref string line)
    {
        int next = -1;
        // Each search starts one past the previous hit, so a "()" inserted after an earlier type
        // does not stop later occurrences from being found.
        while ((next = line.IndexOfFast(App.ConstructorKeyword + " ", next + 1, true)) > -1)
        {
            // On cancellation the method returns, and any insertions already made stay in line.
            if (App.CancelJob)
                return;

            // constructorEnd is the index just past the keyword, and the class name is read from
            // there.
            int constructorEnd = next + App.ConstructorKeyword.Length;

            string className = CSharpCodeProcessor.GetPotentialWordAt(line, constructorEnd);
            // parenthesePos is the index just past the class name found after the keyword. This is
            // where an argument list or template arguments would start.
            int parenthesePos = line.IndexOfFastIgnoreCase(className, constructorEnd) + className.Length;

            int objectNamePos;
            // A '<' right after the name means template arguments. They are skipped so that the
            // check below looks at what follows the closing bracket.
            if (line.CharAt(parenthesePos) == '<')
            {
                int angleEnd = line.IndexOf('<', parenthesePos);
                // pos is used as the index of the closing bracket, so pos + 1 is the first
                // character after the template arguments. A result of -1 ends the whole method and
                // leaves the rest of the line unprocessed.
                int pos = ConverterUtil.SkipPastBrackets(line, angleEnd);
                if (pos == - 1)
                    return;

                // A "::" after the template arguments names a static member, as in "K
                // Foo<int>::Bar;", and the object position moves past that member name.
                if (pos + 1 < line.Length && line.CharsAtFast(pos + 1, "::", false, true, true))
                {
                    int namePos = pos + 1 + "::".Length;
                    string staticName = ExpressionParser.GetPotentialWordAt(line, namePos - 1, OperatorLists.UnaryOps);
                    // If no member name can be read, the method stops for the whole line.
                    if (staticName.Length == 0)
                        return;

                    // A trailing "()" read as part of the word is left out of the length.
                    // objectNamePos then lands on the '(' of those parentheses, and the '(' case
                    // below keeps them from being doubled.
                    if (staticName.EndsWithFast("()"))
                        staticName = staticName.Substring(0, staticName.Length - "()".Length);

                    objectNamePos = namePos + staticName.Length;
                }
                else
                    objectNamePos = pos + 1;
            }
            else
                objectNamePos = parenthesePos;

            bool addParentheses = false;

            // When the keyword directly follows ')' or ']', the method returns and leaves this
            // occurrence and any later ones on the line untouched.
            if (next > 0 && (line[next - 1] == ')' || line[next - 1] == ']'))
                return;

            // A type name that ends the line always gets "()".
            if (objectNamePos == line.Length)
                addParentheses = true;
            else
            {
                // This character decides the outcome. '&', '(', '*' and '[' mean a reference, an
                // existing call, a pointer or an array, so nothing is added. Characters accepted
                // by isLetterDigitUnderscore or char.IsDigit mean the name runs on, so nothing is
                // added there either. Anything else, such as ';', ',' or ')', gets "()".
                char currentCharTemp = line[objectNamePos];

                switch (currentCharTemp)
                {
                    case '&':
                    case '(':
                    case '*':
                    case '[':
                        break;
                    default:
                        if (!CSharpCodeProcessor.isLetterDigitUnderscore(currentCharTemp) && !char.IsDigit(currentCharTemp))
                            addParentheses = true;
                        break;
                }
            }

            // Insert returns a new string, so the ref parameter is reassigned to let the caller
            // see the change.
            if (addParentheses)
                line = line.Insert(objectNamePos, "()");
        }
    }

    /// <summary>
    /// Collapses a type written as a prefix followed by a parenthesised data type down to that
    /// inner type, and returns true only when it does so. For example, "X(int)" becomes "int" if
    /// IsValidTypePrefix accepts "X". In every other case the ref string is left unchanged and
    /// false is returned.
    /// </summary>
    private static bool CheckAndOptimizeVarType(ref string varType)
    {
        if (varType.EndsWith(')'))
        {
            // The search runs back from the final ')' to the '(' that may open its group, and -1
            // means none was found.
            int lastOpenParenthese = ConverterUtil.GetLastPossibleOpenBracketPos(varType, varType.Length - 1);
            if (lastOpenParenthese > -1)
            {
                string typeInParentheses = ConverterUtil.SubstringBetweenParentheses(varType, lastOpenParenthese);

                // Both tests must pass. The text between the parentheses must be a data type, and
                // the text before the '', with trailing spaces removed, must be an accepted
                // prefix.
                if (typeInParentheses.IsDataType() && IsValidTypePrefix(varType.Substring(0, lastOpenParenthese).TrimEnd()))
                {
                    varType = typeInParentheses;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Rewrites a C or C++ type spelling into the target language's data type names through a fixed
    /// chain of string replacements on the ref parameter. Order matters throughout: longer and
    /// qualified spellings are rewritten before the shorter words they contain. Long types travel
    /// as the temporary names templong and tempunsignedlong until the very end. For example
    /// "unsigned __int64" becomes "unsigned templong", then "tempunsignedlong", and finally the
    /// UnsignedLong type.
    /// </summary>
    private static void ConvertPointerType(ref string varType)
    {
        // This flag is computed once. It gates every rewrite of unqualified C standard names
        // below, while the std:: forms are rewritten regardless of it.
        bool bIgnoreComments = SourceAnalyzer.UsesCStandardTypes("");

        // Pointers to UntypedPointerBase become pointers to the object type chosen below.
        if (varType.IndexOf('*') > -1)
        {
            string clrName;
            // Only the C++/CLI and C# targets get "Object", and every other target gets "object".
            if (App.IsCPlusPlus || App.IsCPlusPlusWinRT || App.IsCPlusPlusCX)
                clrName = "object";
            else if (App.IsCPlusPlusClr || App.IsCSharp)
                clrName = "Object";
            else
                clrName = "object";

            // The forms with a space after the star run before the bare "X*" form, so that
            // spellings such as "X* y" are matched in full instead of leaving a doubled space
            // after the star.
            varType = varType.ReplaceFast(TypeNames.UntypedPointerBase + "* ", clrName + "* ", true, true);
            varType = varType.ReplaceFast(TypeNames.UntypedPointerBase + " * ", clrName + "* ", true, true);
            varType = varType.ReplaceFast(TypeNames.UntypedPointerBase + " *", clrName + "* ", true, true);
            varType = varType.ReplaceFast(TypeNames.UntypedPointerBase + "*", clrName + "* ", true, true);
        }

        // "long double" and its reversed form are mapped to Double before any pass rewrites a bare
        // "long". Otherwise the first word would become the Int type.
        varType = varType.ReplaceFast("long double", LanguageConverter.WriteDataType(CSharpVarType.Double), true, true);
        varType = varType.ReplaceFast("double long", LanguageConverter.WriteDataType(CSharpVarType.Double), true, true);
        // _Bool becomes bool here, which lets the bool pass near the end map it further.
        varType = varType.ReplaceFast("_Bool", "bool", true, true);

        // The qualified form goes first, so the loop below only ever sees unqualified @byte.
        varType = varType.ReplaceFast("std::@byte", "unsigned char", true, true);
        if (bIgnoreComments)
        {
            int pos = -1;
            // This hand-rolled loop skips occurrences inside comments and matches that are not a
            // whole word, and each search starts one past the previous hit. The inserted "unsigned
            // char" is turned into the Byte type further down.
            while ((pos = varType.IndexOfFast("@byte", pos + 1, true)) > -1)
            {
                if (SourceAnalyzer.IsInComment(varType, pos) || !varType.ContainsWholeWordAt(pos, "@byte", false))
                    continue;

                varType = varType.Remove(pos, "@byte".Length).Insert(pos, "unsigned char");
            }
        }

        // Every name in this block contains an underscore, so types without one skip the whole
        // block.
        if (varType.IndexOf('_') > -1)
        {
            varType = varType.ReplaceFast("__int8", "signed char", true, true);
            varType = varType.ReplaceFast("__int16", "short", true, true);
            varType = varType.ReplaceFast("__int32", "int", true, true);
            // The 64-bit forms map to templong rather than to a final type, which keeps them out
            // of the later "long" passes until the end.
            varType = varType.ReplaceFast("__int64", "templong", true, true);

            // The ':' test skips all std:: lookups for unqualified types. Qualified names are
            // replaced before unqualified ones, so "std::int8_t" becomes "signed char" as a whole
            // instead of leaving "std::" in front.
            if (varType.IndexOf(':') > -1)
            {
                varType = varType.ReplaceFast("std::int8_t", "signed char", true, true);
                varType = varType.ReplaceFast("std::int16_t", "short", true, true);
                varType = varType.ReplaceFast("std::int32_t", "int", true, true);
                varType = varType.ReplaceFast("std::int64_t", "templong", true, true);
                varType = varType.ReplaceFast("std::uint8_t", "unsigned char", true, true);
                varType = varType.ReplaceFast("std::uint16_t", "unsigned short", true, true);
                varType = varType.ReplaceFast("std::uint32_t", "unsigned int", true, true);
                varType = varType.ReplaceFast("std::uint64_t", "unsigned long long", true, true);
            }

            if (bIgnoreComments)
            {
                varType = varType.ReplaceFast("int8_t", "signed char", true, true);
                varType = varType.ReplaceFast("int16_t", "short", true, true);
                varType = varType.ReplaceFast("int32_t", "int", true, true);
                varType = varType.ReplaceFast("int64_t", "templong", true, true);
                varType = varType.ReplaceFast("uint8_t", "unsigned char", true, true);
                varType = varType.ReplaceFast("uint16_t", "unsigned short", true, true);
                varType = varType.ReplaceFast("uint32_t", "unsigned int", true, true);
                varType = varType.ReplaceFast("uint64_t", "unsigned long long", true, true);
            }

            // Pointer-sized integers follow App.Is64Bit: they become System.IntPtr and
            // System.UIntPtr when it is set, and int and unsigned int otherwise.
            if (App.Is64Bit)
            {
                if (varType.IndexOf(':') > -1)
                {
                    varType = varType.ReplaceFast("std::intptr_t", "System.IntPtr", true, true);
                    varType = varType.ReplaceFast("std::uintptr_t", "System.UIntPtr", true, true);
                }

                if (bIgnoreComments)
                {
                    varType = varType.ReplaceFast("intptr_t", "System.IntPtr", true, true);
                    varType = varType.ReplaceFast("uintptr_t", "System.UIntPtr", true, true);
                }
            }
            else
            {
                if (varType.IndexOf(':') > -1)
                {
                    varType = varType.ReplaceFast("std::intptr_t", "int", true, true);
                    varType = varType.ReplaceFast("std::uintptr_t", "unsigned int", true, true);
                }

                if (bIgnoreComments)
                {
                    varType = varType.ReplaceFast("intptr_t", "int", true, true);
                    varType = varType.ReplaceFast("uintptr_t", "unsigned int", true, true);
                }
            }

            // The intmax_t forms are treated as 64-bit: signed ones become templong and unsigned
            // ones become "unsigned long long", which later passes resolve.
            if (varType.IndexOf(':') > -1)
            {
                varType = varType.ReplaceFast("std::intmax_t", "templong", true, true);
                varType = varType.ReplaceFast("std::uintmax_t", "unsigned long long", true, true);
            }

            if (bIgnoreComments)
            {
                varType = varType.ReplaceFast("intmax_t", "templong", true, true);
                varType = varType.ReplaceFast("uintmax_t", "unsigned long long", true, true);
            }

            // The fast integer types take the same widths as the exact-width ones above, for
            // example int_fast16_t becomes short.
            if (varType.IndexOf(':') > -1)
            {
                varType = varType.ReplaceFast("std::int_fast8_t", "signed char", true, true);
                varType = varType.ReplaceFast("std::int_fast16_t", "short", true, true);
                varType = varType.ReplaceFast("std::int_fast32_t", "int", true, true);
                varType = varType.ReplaceFast("std::int_fast64_t", "templong", true, true);
                varType = varType.ReplaceFast("std::uint_fast8_t", "unsigned char", true, true);
                varType = varType.ReplaceFast("std::uint_fast16_t", "unsigned short", true, true);
                varType = varType.ReplaceFast("std::uint_fast32_t", "unsigned int", true, true);
                varType = varType.ReplaceFast("std::uint_fast64_t", "unsigned long long", true, true);
            }

            if (bIgnoreComments)
            {
                varType = varType.ReplaceFast("int_fast8_t", "signed char", true, true);
                varType = varType.ReplaceFast("int_fast16_t", "short", true, true);
                varType = varType.ReplaceFast("int_fast32_t", "int", true, true);
                varType = varType.ReplaceFast("int_fast64_t", "templong", true, true);
                varType = varType.ReplaceFast("uint_fast8_t", "unsigned char", true, true);
                varType = varType.ReplaceFast("uint_fast16_t", "unsigned short", true, true);
                varType = varType.ReplaceFast("uint_fast32_t", "unsigned int", true, true);
                varType = varType.ReplaceFast("uint_fast64_t", "unsigned long long", true, true);
            }
        }

        // size_t maps to the signed Int type for C# and C++/WinRT targets, and to UnsignedInt on
        // the else path below. ssize_t maps to Int on both paths.
        if (App.IsCSharp || App.IsCPlusPlusWinRT)
        {
            if (varType.IndexOf('_') > -1)
            {
                varType = varType.ReplaceFast("std::size_t", LanguageConverter.WriteDataType(CSharpVarType.Int), true, true);

                if (bIgnoreComments)
                {
                    // This is the same comment-aware, whole-word loop used for @byte, so a size_t
                    // inside a comment stays as written.
                    int pos = -1;
                    while ((pos = varType.IndexOfFast("size_t", pos + 1, true)) > -1)
                    {
                        if (SourceAnalyzer.IsInComment(varType, pos) || !varType.ContainsWholeWordAt(pos, "size_t", false))
                            continue;

                        varType = varType.Remove(pos, "size_t".Length).Insert(pos, LanguageConverter.WriteDataType(CSharpVarType.Int));
                    }
                }

                varType = varType.ReplaceFast("ssize_t", LanguageConverter.WriteDataType(CSharpVarType.Int), true, true);
            }
        }
        else
        {
            if (varType.IndexOf('_') > -1)
            {
                varType = varType.ReplaceFast("std::size_t", LanguageConverter.WriteDataType(CSharpVarType.UnsignedInt), true, true);

                if (bIgnoreComments)
                {
                    int pos = -1;
                    while ((pos = varType.IndexOfFast("size_t", pos + 1, true)) > -1)
                    {
                        if (SourceAnalyzer.IsInComment(varType, pos) || !varType.ContainsWholeWordAt(pos, "size_t", false))
                            continue;

                        varType = varType.Remove(pos, "size_t".Length).Insert(pos, LanguageConverter.WriteDataType(CSharpVarType.UnsignedInt));
                    }
                }

                varType = varType.ReplaceFast("ssize_t", LanguageConverter.WriteDataType(CSharpVarType.Int), true, true);
            }
        }

        // Character types get their final names here. The two-word forms run before the bare
        // "char" pass, so that pass cannot consume the char of "unsigned char" first.
        varType = varType.ReplaceFast("u_char", LanguageConverter.WriteDataType(CSharpVarType.Byte), true, true);
        varType = varType.ReplaceFast("unsigned char", LanguageConverter.WriteDataType(CSharpVarType.Byte), true, true);
        varType = varType.ReplaceFast("char unsigned", LanguageConverter.WriteDataType(CSharpVarType.Byte), true, true);
        varType = varType.ReplaceFast("signed char", LanguageConverter.WriteDataType(CSharpVarType.SByte), true, true);
        varType = varType.ReplaceFast("char signed", LanguageConverter.WriteDataType(CSharpVarType.SByte), true, true);
        varType = varType.ReplaceFast("char", LanguageConverter.WriteDataType(CSharpVarType.Char), true, true);
        varType = varType.ReplaceFast("__wchar_t", LanguageConverter.WriteDataType(CSharpVarType.Char), true, true);
        varType = varType.ReplaceFast("wchar_t", LanguageConverter.WriteDataType(CSharpVarType.Char), true, true);
        varType = varType.ReplaceFast("char16_t", LanguageConverter.WriteDataType(CSharpVarType.Char), true, true);
        varType = varType.ReplaceFast("char8_t", LanguageConverter.WriteDataType(CSharpVarType.Byte), true, true);

        // Mixed word orders are moved into one canonical order, for example "int long unsigned"
        // becomes "unsigned long int", so the fixed phrases below can match them.
        varType = varType.ReplaceFast("int long long", "long long int", true, true);
        varType = varType.ReplaceFast("long long int signed", "signed long long int", true, true);
        varType = varType.ReplaceFast("long long int unsigned", "unsigned long long int", true, true);
        varType = varType.ReplaceFast("long long unsigned", "unsigned long long", true, true);
        varType = varType.ReplaceFast("int long unsigned", "unsigned long int", true, true);
        varType = varType.ReplaceFast("long int unsigned", "unsigned long int", true, true);
        varType = varType.ReplaceFast("long long signed", "signed long long", true, true);
        varType = varType.ReplaceFast("int long signed", "signed long int", true, true);
        varType = varType.ReplaceFast("long int signed", "signed long int", true, true);
        varType = varType.ReplaceFast("int signed", "signed int", true, true);
        varType = varType.ReplaceFast("long signed", "signed long", true, true);
        varType = varType.ReplaceFast("short signed", "signed short", true, true);
        varType = varType.ReplaceFast("int unsigned", "unsigned int", true, true);
        varType = varType.ReplaceFast("long unsigned", "unsigned long", true, true);
        varType = varType.ReplaceFast("short unsigned", "unsigned short", true, true);
        varType = varType.ReplaceFast("int long", "long int", true, true);
        varType = varType.ReplaceFast("int short", "short int", true, true);
        // Longest phrases come first. "signed long long int" is rewritten before "long long int",
        // which in turn runs before "long long" at the end of the chain, so each phrase is
        // consumed whole. For example, "int long long" became "long long int" above and becomes
        // templong here.
        varType = varType.ReplaceFast("signed long long int", "templong", true, true);
        // When DeferUnsignedLong is set, the unsigned 64-bit spelling becomes the placeholder and
        // is resolved only at the end. Otherwise it is written as UnsignedLong straight away.
        if (App.DeferUnsignedLong)
            varType = varType.ReplaceFast("unsigned long long int", "tempunsignedlong", true, true);
        else
            varType = varType.ReplaceFast("unsigned long long int", LanguageConverter.WriteDataType(CSharpVarType.UnsignedLong), true, true);
        varType = varType.ReplaceFast("long long int", "templong", true, true);
        varType = varType.ReplaceFast("signed long long", "templong", true, true);
        // "long int" forms map to the same Int type as int, just as "signed int" does.
        varType = varType.ReplaceFast("signed long int", LanguageConverter.WriteDataType(CSharpVarType.Int), true, true);
        varType = varType.ReplaceFast("signed short int", LanguageConverter.WriteDataType(CSharpVarType.Short), true, true);
        if (App.DeferUnsignedLong)
            varType = varType.ReplaceFast("unsigned long long", "tempunsignedlong", true, true);
        else
            varType = varType.ReplaceFast("unsigned long long", LanguageConverter.WriteDataType(CSharpVarType.UnsignedLong), true, true);
        // MapUnsignedToLong sends unsigned long int, unsigned long, unsigned int and a bare
        // unsigned to templong, and so to the Long type, instead of UnsignedInt.
        if (Options.DataTypes.MapUnsignedToLong)
            varType = varType.ReplaceFast("unsigned long int", "templong", true, true);
        else
            varType = varType.ReplaceFast("unsigned long int", LanguageConverter.WriteDataType(CSharpVarType.UnsignedInt), true, true);
        varType = varType.ReplaceFast("unsigned short int", LanguageConverter.WriteDataType(CSharpVarType.UnsignedShort), true, true);
        varType = varType.ReplaceFast("signed long", LanguageConverter.WriteDataType(CSharpVarType.Int), true, true);
        varType = varType.ReplaceFast("signed int", LanguageConverter.WriteDataType(CSharpVarType.Int), true, true);
        varType = varType.ReplaceFast("signed short", LanguageConverter.WriteDataType(CSharpVarType.Short), true, true);
        if (Options.DataTypes.MapUnsignedToLong)
            varType = varType.ReplaceFast("unsigned long", "templong", true, true);
        else
            varType = varType.ReplaceFast("unsigned long", LanguageConverter.WriteDataType(CSharpVarType.UnsignedInt), true, true);
        if (Options.DataTypes.MapUnsignedToLong)
            varType = varType.ReplaceFast("unsigned int", "templong", true, true);
        else
            varType = varType.ReplaceFast("unsigned int", LanguageConverter.WriteDataType(CSharpVarType.UnsignedInt), true, true);
        varType = varType.ReplaceFast("unsigned short", LanguageConverter.WriteDataType(CSharpVarType.UnsignedShort), true, true);
        varType = varType.ReplaceFast("long long", "templong", true, true);
        varType = varType.ReplaceFast("long int", LanguageConverter.WriteDataType(CSharpVarType.Int), true, true);
        varType = varType.ReplaceFast("short int", LanguageConverter.WriteDataType(CSharpVarType.Short), true, true);
        // An "unsigned" left in front of a placeholder, as produced from "unsigned __int64", is
        // folded into the unsigned placeholder.
        varType = varType.ReplaceFast("unsigned templong", "tempunsignedlong", true, true);
        // The bare words "long", "signed" and "unsigned" run last among the integer passes, once
        // every longer phrase containing them has been consumed.
        varType = varType.ReplaceFast("long", LanguageConverter.WriteDataType(CSharpVarType.Int), true, true);
        varType = varType.ReplaceFast("signed", LanguageConverter.WriteDataType(CSharpVarType.Int), true, true);
        if (Options.DataTypes.MapUnsignedToLong)
            varType = varType.ReplaceFast("unsigned", "templong", true, true);
        else
            varType = varType.ReplaceFast("unsigned", LanguageConverter.WriteDataType(CSharpVarType.UnsignedInt), true, true);

        // Java targets use the boxed names for int and short.
        if (App.UseJavaDataTypes)
        {
            varType = varType.ReplaceFast("int", "Integer", true, true);
            varType = varType.ReplaceFast("short", "Short", true, true);
        }

        // When CPlusPlusConstPrimitives is set, float, double and bool keep the spelling they have
        // at this point.
        if (!App.CPlusPlusConstPrimitives)
        {
            varType = varType.ReplaceFast("float", LanguageConverter.WriteDataType(CSharpVarType.Float), true, true);
            varType = varType.ReplaceFast("double", LanguageConverter.WriteDataType(CSharpVarType.Double), true, true);
            varType = varType.ReplaceFast("bool", LanguageConverter.WriteDataType(CSharpVarType.Boolean), true, true);
        }

        // The placeholders are resolved last, after every pass that could otherwise rewrite words
        // inside the final long type names.
        varType = varType.ReplaceFast("templong", LanguageConverter.WriteDataType(CSharpVarType.Long), true, true);
        varType = varType.ReplaceFast("tempunsignedlong", LanguageConverter.WriteDataType(CSharpVarType.UnsignedLong), true, true);
    }

    /// <summary>
    /// Replaces Windows API type names with C and C++ spellings such as "unsigned int", "long long"
    /// and "unsigned char", which are the phrases ConvertPointerType matches. Apart from
    /// System.IntPtr and System.UIntPtr for handles, it writes no target data type names itself.
    /// </summary>
    private static void ConvertWinAPIDataTypes(ref string varType)
    {
        varType = varType.ReplaceFast("VOID", "void", true, true);

        // Handle and pointer-sized names become System.IntPtr, or System.UIntPtr for UINT_PTR,
        // only when App.Is64Bit is set. When it is not set, this block maps none of them.
        if (App.Is64Bit)
        {
            varType = varType.ReplaceFast("HDC", "System.IntPtr", true, true);
            // For C++/CLI, an HDC preceded by '&' is put back, so references to HDC keep their
            // original name.
            if (App.IsCPlusPlusClr)
                varType = varType.ReplaceFast("&System.IntPtr", "&HDC", true, true);
            varType = varType.ReplaceFast("DWORD_PTR", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("PLCID", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("SIZE_T", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("SSIZE_T", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("ULONG_PTR", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("UINT_PTR", "System.UIntPtr", true, true);
            varType = varType.ReplaceFast("HACCEL", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HANDLE", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HBITMAP", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HBRUSH", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HCOLORSPACE", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HCONV", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HCONVLIST", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HCURSOR", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HDDEDATA", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HDESK", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HDROP", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HDWP", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HENHMETAFILE", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HFONT", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HGDIOBJ", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HGLOBAL", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HHOOK", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HICON", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HINSTANCE", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HKEY", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HKL", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HLOCAL", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HMENU", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HMETAFILE", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HMODULE", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HMONITOR", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HPALETTE", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HPEN", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HRGN", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HRSRC", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HSZ", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HWINSTA", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("HWND", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("INT_PTR", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("LONG_PTR", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("LPARAM", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("SC_HANDLE", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("SC_LOCK", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("SERVICE_STATUS_HANDLE", "System.IntPtr", true, true);
            varType = varType.ReplaceFast("WPARAM", "System.IntPtr", true, true);
        }

        // Character names become char, except WCHAR, which becomes wchar_t. The '@' forms are
        // mapped only on the C++/CLI target.
        varType = varType.ReplaceFast("INT8", "signed char", true, true);

        varType = varType.ReplaceFast("CHAR", "char", true, true);
        varType = varType.ReplaceFast("Char", "char", true, true);
        if (App.IsCPlusPlusClr)
            varType = varType.ReplaceFast("@CHAR", "char", true, true);
        varType = varType.ReplaceFast("TCHAR", "char", true, true);
        varType = varType.ReplaceFast("WCHAR", "wchar_t", true, true);

        varType = varType.ReplaceFast("BYTE", "unsigned char", true, true);
        if (App.IsCPlusPlusClr)
            varType = varType.ReplaceFast("@BYTE", "unsigned char", true, true);
        varType = varType.ReplaceFast("TBYTE", "unsigned char", true, true);
        varType = varType.ReplaceFast("UCHAR", "unsigned char", true, true);
        varType = varType.ReplaceFast("Uchar", "unsigned char", true, true);

        varType = varType.ReplaceFast("FLOAT", "float", true, true);

        varType = varType.ReplaceFast("DOUBLE", "double", true, true);
        if (App.IsCPlusPlusClr)
            varType = varType.ReplaceFast("@DOUBLE", "double", true, true);
        varType = varType.ReplaceFast("Doub", "double", true, true);

        varType = varType.ReplaceFast("SHORT", "short", true, true);
        if (App.IsCPlusPlusClr)
            varType = varType.ReplaceFast("@SHORT", "short", true, true);
        varType = varType.ReplaceFast("INT16", "short", true, true);

        // BOOL becomes bool when PreferBooleanOverInteger is set and int otherwise.
        if (Options.WinApiTypes.PreferBooleanOverInteger)
            varType = varType.ReplaceFast("BOOL", "bool", true, true);
        else
            varType = varType.ReplaceFast("BOOL", "int", true, true);

        // HFILE, HRESULT and the 32-bit signed names all map to int.
        varType = varType.ReplaceFast("HFILE", "int", true, true);
        varType = varType.ReplaceFast("HRESULT", "int", true, true);
        varType = varType.ReplaceFast("INT", "int", true, true);
        varType = varType.ReplaceFast("LONG", "int", true, true);
        if (App.IsCPlusPlusClr)
            varType = varType.ReplaceFast("@LONG", "int", true, true);
        varType = varType.ReplaceFast("INT32", "int", true, true);
        varType = varType.ReplaceFast("LONG32", "int", true, true);
        varType = varType.ReplaceFast("long32", "int", true, true);
        varType = varType.ReplaceFast("Int", "int", true, true);

        // The 64-bit signed names, USN included, become "long long".
        varType = varType.ReplaceFast("USN", "long long", true, true);
        varType = varType.ReplaceFast("INT64", "long long", true, true);
        varType = varType.ReplaceFast("LONG64", "long long", true, true);
        varType = varType.ReplaceFast("LONGLONG", "long long", true, true);
        varType = varType.ReplaceFast("long64", "long long", true, true);
        varType = varType.ReplaceFast("Llong", "long long", true, true);

        // Unsigned Windows integer names are mapped by width: 16-bit ones to "unsigned short",
        // 32-bit ones to "unsigned int" and 64-bit ones to "unsigned long long".
        varType = varType.ReplaceFast("ATOM", "unsigned short", true, true);
        varType = varType.ReplaceFast("COLORREF", "unsigned int", true, true);
        varType = varType.ReplaceFast("DWORD", "unsigned int", true, true);
        varType = varType.ReplaceFast("DWORD32", "unsigned int", true, true);
        varType = varType.ReplaceFast("DWORD64", "unsigned long long", true, true);
        varType = varType.ReplaceFast("DWORDLONG", "unsigned long long", true, true);
        varType = varType.ReplaceFast("LCID", "unsigned int", true, true);
        varType = varType.ReplaceFast("LCTYPE", "unsigned int", true, true);
        varType = varType.ReplaceFast("LGRPID", "unsigned int", true, true);
        varType = varType.ReplaceFast("QWORD", "unsigned long long", true, true);

        varType = varType.ReplaceFast("WORD", "unsigned short", true, true);

        varType = varType.ReplaceFast("UINT", "unsigned int", true, true);
        varType = varType.ReplaceFast("UINT8", "unsigned char", true, true);
        varType = varType.ReplaceFast("UINT16", "unsigned short", true, true);
        varType = varType.ReplaceFast("UINT32", "unsigned int", true, true);
        varType = varType.ReplaceFast("UINT64", "unsigned long long", true, true);

        // ULONG and the lowercase ulong forms map to the 32-bit "unsigned int", while only the
        // names marked 64 map to "unsigned long long".
        varType = varType.ReplaceFast("ULONG", "unsigned int", true, true);
        if (App.IsCPlusPlusClr)
            varType = varType.ReplaceFast("@ULONG", "unsigned int", true, true);
        varType = varType.ReplaceFast("ULONG32", "unsigned int", true, true);
        varType = varType.ReplaceFast("ULONG64", "unsigned long long", true, true);
        varType = varType.ReplaceFast("ULONGLONG", "unsigned long long", true, true);
        varType = varType.ReplaceFast("USHORT", "unsigned short", true, true);
        if (App.IsCPlusPlusClr)
            varType = varType.ReplaceFast("@USHORT", "unsigned short", true, true);
        varType = varType.ReplaceFast("Ullong", "unsigned long long", true, true);
        varType = varType.ReplaceFast("uint", "unsigned int", true, true);
        // The '@'-prefixed uint form is mapped only when App.IsCPlusPlus is set.
        if (App.IsCPlusPlus)
            varType = varType.ReplaceFast("@uint", "unsigned int", true, true);
        varType = varType.ReplaceFast("Uint8", "unsigned char", true, true);
        varType = varType.ReplaceFast("Uint16", "unsigned short", true, true);
        varType = varType.ReplaceFast("Uint32", "unsigned int", true, true);
        varType = varType.ReplaceFast("Uint64", "unsigned long long", true, true);
        varType = varType.ReplaceFast("ulong", "unsigned int", true, true);
        if (App.IsCPlusPlusClr)
            varType = varType.ReplaceFast("@ulong", "unsigned int", true, true);
        else if (App.IsCPlusPlus)
            varType = varType.ReplaceFast("@ulong", "unsigned int", true, true);
        varType = varType.ReplaceFast("Uint", "unsigned int", true, true);
        varType = varType.ReplaceFast("Ulong", "unsigned int", true, true);
        if (App.IsCPlusPlusClr)
            varType = varType.ReplaceFast("@Ulong", "unsigned int", true, true);
        varType = varType.ReplaceFast("ulong32", "unsigned int", true, true);
        varType = varType.ReplaceFast("Ulong32", "unsigned int", true, true);
        varType = varType.ReplaceFast("ulong64", "unsigned long long", true, true);
        varType = varType.ReplaceFast("Ulong64", "unsigned long long", true, true);

        // BOOLEAN always becomes bool, whatever the PreferBooleanOverInteger setting.
        varType = varType.ReplaceFast("BOOLEAN", "bool", true, true);
        if (App.IsCPlusPlusClr)
            varType = varType.ReplaceFast("@BOOLEAN", "bool", true, true);
        varType = varType.ReplaceFast("Bool", "bool", true, true);

        varType = varType.ReplaceFast("LANGID", "int", true, true);
        varType = varType.ReplaceFast("LRESULT", "int", true, true);

        // POINTER_32 and POINTER_64 map to a 32-bit and a 64-bit integer spelling respectively.
        varType = varType.ReplaceFast("POINTER_32", "int", true, true);
        varType = varType.ReplaceFast("POINTER_64", "long long", true, true);
    }
}
