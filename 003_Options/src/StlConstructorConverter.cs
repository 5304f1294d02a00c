/*
 * Rewrites one line of code in place so that standard-library constructor calls and C limit macros
 * take forms the selected target (C#, VB, Java or Python, read from App flags) accepts.
 * ConvertStlConstructorCalls searches the line for each name in _g733 and decides whether a hit is
 * a constructor call. If it is, the method rewrites vector size, fill and iterator-range arguments
 * into array, subList, GetRange, slice or helper-class calls, swaps string(count, char) arguments,
 * or inserts the target's new keyword. ConvertNumericLimitMacros maps limit macros to
 * Epsilon/MIN_VALUE constants or to std::numeric_limits expressions in the target's generic
 * syntax. Both methods reassign the ref line after every edit, so each later search reads the
 * already rewritten text.
 */
using System;
using System.Collections.Generic;

internal static partial class StlConstructorConverter
{
    /// <summary>
    /// Runs a nested scan: the outer loop takes each type name, and the inner loop finds each
    /// whole-word occurrence of it. After an edit the line is reassigned but position usually stays
    /// where it was, so the next search resumes just past the old hit in the new text. Branches
    /// that cannot match fall through to the new-keyword step at the end. A continue skips that
    /// step.
    /// </summary>
    public static void ConvertStlConstructorCalls(ref string line)
    {
        // A constructor call needs '(' or '<' after the type name, so a line with neither cannot
        // hold one and is returned unchanged.
        if (line.IndexOf('(') == -1 && line.IndexOf('<') == -1)
            return;

        // Read once per call. When it is true, the begin/end range branches also accept the
        // unqualified begin(, cbegin(, end( and cend( forms as well as the std:: ones.
        var stdImported = UsingDirectives.IsStdImported("");

        // Names are processed in collection order, and each later name sees the edits already made
        // for earlier names.
        foreach (var typeName in _g733)
        {
            // Starting at -1 makes the first search begin at index 0, because each search starts
            // at position + 1.
            var position = -1;

            // The loop ends when IndexOfWord returns -1. Each pass works on the current, possibly
            // already edited, line.
            while ((position = StringUtil.IndexOfWord(line, typeName, position + 1, false, true)) > -1)
            {
                // Cancellation is checked once per hit. On return the ref line keeps every rewrite
                // made so far, so the caller may see a partly converted line.
                if (App.IsCancelled)
                    return;

                // start is where the whole type expression begins, including any qualifier. New
                // keywords are inserted there, and Python and helper rewrites replace text from
                // there.
                int start;

                // When a qualifier is reported, the word just before qualifierStart is found and
                // start moves back to its first character, so later edits cover the qualified name
                // and not just the bare name at position.
                if (WordUtil.TryGetQualifierStart(line, position, out var qualifierStart))
                {
                    var qualifier = WordUtil.WordBefore(line, qualifierStart - 1);
                    start = TextUtil.LastIndexOfBefore(line, qualifier, qualifierStart);
                }
                else
                    start = position;

                // afterName is the index of the first character after the type name. It is where
                // the search for type arguments or the argument list begins.
                var afterName = position + typeName.Length;

                // A name that ends the line can have no type arguments or call after it. No later
                // hit of this name is possible either, so the inner loop stops instead of
                // continuing.
                if (afterName == line.Length)
                    break;

                if ((start > 0 ? StringUtil.PreviousNonSpaceChar(line, start - 1) : '\0') != '<')
                {
                    // The next non-space character decides the case: '(' starts a call (or VB type
                    // arguments), and '<' starts C-style type arguments. Anything else, such as a
                    // name or ';', leaves the hit untouched.
                    char nextChar = StringUtil.NextNonSpaceChar(line, afterName);

                    if (nextChar == '(' || nextChar == '<')
                    {
                        bool hasTypeArguments;

                        // In VB both type arguments and calls open with '(', so type arguments are
                        // recognised only when the first '(' after the name is followed by "(Of ".
                        // Other targets use '<' alone.
                        if (App.IsVB)
                            hasTypeArguments = nextChar == '(' && StringUtil.IsFollowedBy(line, line.IndexOf(nextChar, afterName), "(Of ", true, true, true);
                        else
                            hasTypeArguments = nextChar == '<';

                        // Stays true unless a branch replaces the whole construction with
                        // something that must not get a new keyword, such as a Python slice or
                        // list comprehension, or a helper-class call.
                        var insertNew = true;

                        if (hasTypeArguments)
                        {
                            int typeArgsOpen, typeArgsClose;

                            // Locate the type-argument brackets: a parenthesised (Of ...) list in
                            // VB, and an angle-bracket list elsewhere.
                            if (App.IsVB)
                            {
                                typeArgsOpen = line.IndexOf('(', afterName);
                                typeArgsClose = BracketUtil.MatchingCloseParen(line, typeArgsOpen);
                            }
                            else
                            {
                                typeArgsOpen = line.IndexOf('<', afterName);
                                typeArgsClose = BracketUtil.MatchingCloseAngle(line, typeArgsOpen);
                            }

                            // Type arguments must close and be followed by '(' to form a
                            // construction. A declaration such as "vector<int> v;" fails this
                            // test, and continue skips both rewriting and new insertion for that
                            // hit.
                            if (typeArgsClose == -1 || typeArgsClose + 1 == line.Length || StringUtil.NextNonSpaceChar(line, typeArgsClose + 1) != '(')
                                continue;

                            // typeArguments keeps both brackets, for example "<int>" or "(Of
                            // Integer)". GetInnerType later reads the element type from this text.
                            var typeArguments = line.Substring(typeArgsOpen, 1 + typeArgsClose - typeArgsOpen);

                            if (StringUtil.NextNonSpaceChar(line, typeArgsClose + 1) == '(')
                            {
                                // argsOpen and argsClose bound the constructor's own argument
                                // list, which follows the type arguments.
                                var argsOpen = line.IndexOf('(', typeArgsClose + 1);
                                var argsClose = BracketUtil.MatchingCloseParen(line, argsOpen);

                                // Only the vector name gets argument rewrites. Other generic types
                                // with type arguments go straight to the new-keyword step.
                                if (argsClose > -1 && typeName == StlNames.GetName(StlType.STLVector))
                                {
                                    // The text strictly between the parentheses. Most non-Python
                                    // rewrites below replace exactly this span, leaving the type
                                    // and parentheses in place.
                                    var arguments = BracketUtil.Between(line, argsOpen, argsClose);

                                    // An empty argument list, as in vector<int>(), is not
                                    // rewritten, so only the new keyword may be added.
                                    if (arguments.Length > 0)
                                    {
                                        // Commas inside nested brackets do not split, so "f(a, b),
                                        // 3" gives two arguments, not three.
                                        var argumentList = StringUtil.SplitOutsideBrackets(arguments, ',', false);

                                        // A single numeric argument is read as an element count,
                                        // as in vector<int>(5).
                                        if (argumentList.Length == 1)
                                        {
                                            // The single argument must resolve through
                                            // TryGetDeclaredType to a numeric type, with an empty
                                            // prefix and suffix. Otherwise the line is left as it
                                            // is, apart from a possible new keyword.
                                            if (TypeUtil.TryGetDeclaredType(argumentList[0].Trim(), out var argType, out var argPrefix, out var argSuffix, false, false) && argPrefix.Length == 0 && argSuffix.Length == 0 && TypeUtil.IsNumericType(argType))
                                            {
                                                var elementType = GenericUtil.GetInnerType(typeArguments);
                                                var count = argumentList[0].Trim();
                                                // For C#, or targets with array-new syntax, the
                                                // count becomes an array argument: "vector<int>(5)"
                                                // becomes "vector<int>(new T[5])", with T the inner
                                                // type of the type arguments. The new-keyword step
                                                // can then prefix the whole expression.
                                                if (App.IsCSharp || App.UsesArrayNewSyntax)
                                                {
                                                    var replacement = "new " + elementType + "[" + count + "]";
                                                    line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, replacement);
                                                }
                                                else if (App.IsVB)
                                                {
                                                    // VB array bounds name the last index rather than
                                                    // the length, so the count goes through
                                                    // NumberUtil.ToUpperBound before it is placed in
                                                    // "New T(...) {}".
                                                    var replacement = "New " + elementType + "(" + NumberUtil.ToUpperBound(count) + ") {}";
                                                    line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, replacement);
                                                }
                                                else if (App.IsJava)
                                                {
                                                    // Java gets a list argument: a new array of count
                                                    // elements wrapped in Arrays.asList.
                                                    var replacement = "Arrays.asList(new " + elementType + "[" + count + "])";
                                                    line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, replacement);
                                                }
                                                else if (App.IsPython)
                                                {
                                                    // Python has no constructor form here, so the whole
                                                    // expression from start through the closing ')'
                                                    // becomes a list comprehension, and insertNew is
                                                    // cleared.
                                                    insertNew = false;
                                                    var elementKind = TypeUtil.GetBuiltInType(elementType);
                                                    string defaultValue;

                                                    // The fill value follows the element kind: numeric
                                                    // gives "0", Boolean gives "False", Char gives
                                                    // "'\0'", and anything else gives "None". For
                                                    // example, a bool vector of 3 becomes "[False for _
                                                    // in range(3)]".
                                                    if (TypeUtil.IsNumericType(elementKind))
                                                        defaultValue = "0";
                                                    else if (elementKind == BuiltInType.Boolean)
                                                        defaultValue = "False";
                                                    else if (elementKind == BuiltInType.Char)
                                                        defaultValue = "'\\0'";
                                                    else
                                                        defaultValue = "None";
                                                    // The replaced length 1 + argsClose - start covers
                                                    // the qualifier, name, type arguments and argument
                                                    // list, including the closing ')'.
                                                    line = StringUtil.ReplaceRange(line, start, 1 + argsClose - start, "[" + defaultValue + " for _ in range(" + count + ")]");
                                                    // A "new " left before the expression, from the
                                                    // source or an earlier pass, is removed because
                                                    // Python has no new. Since the replacement began at
                                                    // start, start - 1 still points just before the
                                                    // comprehension.
                                                    if (StringUtil.IsPrecededBy(line, start - 1, "new ", false, false, true))
                                                    {
                                                        var newIndex = TextUtil.LastIndexOfBefore(line, "new ", start);
                                                        line = line.Remove(newIndex, "new ".Length);
                                                    }
                                                }
                                            }
                                        }
                                        else if (argumentList.Length == 2)
                                        {
                                            // Two arguments are either an iterator range
                                            // (begin/end pairs, member or free-function form) or a
                                            // (size, value) fill pair, which is handled by the
                                            // final else.
                                            var first = argumentList[0].Trim();
                                            var second = argumentList[1].Trim();

                                            // First argument is c.begin() or c.cbegin(). The
                                            // container is the text before the last dot, so
                                            // "v.begin()" gives "v".
                                            if (TextUtil.EndsWithText(first, ".begin()") || TextUtil.EndsWithText(first, ".cbegin()"))
                                            {
                                                var dotIndex = first.LastIndexOf('.');
                                                var container = first.Substring(0, dotIndex);

                                                // A matching c.end() or c.cend() means a full copy:
                                                // the arguments become the container itself, or
                                                // "v[:]" in Python. For Python the replacement
                                                // starts at position, the bare name.
                                                if (TextUtil.EndsWithText(second, ".end()") || TextUtil.EndsWithText(second, ".cend()"))
                                                {
                                                    var endDot = second.LastIndexOf('.');
                                                    var endContainer = second.Substring(0, endDot);

                                                    // The two container texts must be identical.
                                                    // "a.begin(), b.end()" leaves the line unchanged.
                                                    if (container == endContainer)
                                                    {
                                                        if (App.IsPython)
                                                        {
                                                            insertNew = false;
                                                            line = StringUtil.ReplaceRange(line, position, 1 + argsClose - position, container + "[:]");
                                                        }
                                                        else
                                                            line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, container);
                                                    }
                                                }
                                                else if (TextUtil.StartsWithText(second, container + ".begin()") || TextUtil.StartsWithText(second, container + ".cbegin()"))
                                                {
                                                    // The second argument is c.begin() + k, which copies
                                                    // the first k elements. closeIndex is the ')' of
                                                    // that begin call, searched from just past the
                                                    // container text.
                                                    var closeIndex = second.IndexOf(')', container.Length);

                                                    // Something must follow that ')' for an offset to
                                                    // exist, so "v.begin(), v.begin()" is not rewritten.
                                                    if (closeIndex < second.Length - 1)
                                                    {
                                                        // TrimStart with an empty char array trims
                                                        // whitespace, so the '+' test sees the first real
                                                        // character.
                                                        var offsetText = second.Substring(closeIndex + 1).TrimStart(Array.Empty<char>());

                                                        if (TextUtil.StartsWithChar(offsetText, '+'))
                                                        {
                                                            // Removing leading '+' and spaces leaves the offset.
                                                            // For "v.begin() + 3" the results are Java
                                                            // v.subList(0, 3), .NET v.GetRange(0, 3) and Python
                                                            // v[:3].
                                                            var offset = offsetText.TrimStart('+', ' ');
                                                            if (App.IsJava)
                                                                line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, container + ".subList(0, " + offset + ")");
                                                            else if (App.IsDotNet)
                                                                line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, container + ".GetRange(0, " + offset + ")");
                                                            else if (App.IsPython)
                                                            {
                                                                insertNew = false;
                                                                line = StringUtil.ReplaceRange(line, position, 1 + argsClose - position, container + "[:" + offset + "]");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (StringUtil.IndexOfWord(first, ".begin() + ", 0, false, true) > -1 || StringUtil.IndexOfWord(first, ".cbegin() + ", 0, false, true) > -1)
                                            {
                                                // First argument has the form c.begin() + k (or
                                                // cbegin), so the copy starts k elements in. The
                                                // plain begin form is searched first and cbegin is
                                                // tried only if it is absent.
                                                int
                                                    beginIndex = StringUtil.IndexOfWord(first, ".begin() + ", 0, false, true);

                                                if (beginIndex == -1)
                                                    beginIndex = StringUtil.IndexOfWord(first, ".cbegin() + ", 0, false, true);

                                                // For "v.begin() + 2", rangeContainer is "v" and
                                                // startOffset is "2", the trimmed text after the
                                                // '+'.
                                                var rangeContainer = first.Substring(0, beginIndex);
                                                var plusIndex = first.IndexOf('+', beginIndex);
                                                var startOffset = first.Substring(plusIndex + 1).TrimStart();
                                                // The end argument must equal the container plus
                                                // ".end()" or ".cend()" exactly, with no inner
                                                // spaces. A tail copy "v.begin() + 2, v.end()"
                                                // becomes v.subList(2, v.size()), v.GetRange(2,
                                                // v.Count - 2), or v[2:].
                                                if (second == rangeContainer + ".end()" || second == rangeContainer + ".cend()")
                                                {
                                                    if (App.IsJava)
                                                        line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, rangeContainer + ".subList(" + startOffset + ", " + rangeContainer + ".size())");
                                                    else if (App.IsDotNet)
                                                        line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, rangeContainer + ".GetRange(" + startOffset + ", " + rangeContainer + ".Count - " + startOffset + ")");
                                                    else if (App.IsPython)
                                                    {
                                                        insertNew = false;
                                                        line = StringUtil.ReplaceRange(line, position, 1 + argsClose - position, rangeContainer + "[" + startOffset + ":]");
                                                    }
                                                }
                                                else if (TextUtil.StartsWithText(second, rangeContainer + ".begin() + ") || TextUtil.StartsWithText(second, rangeContainer + ".cbegin() + "))
                                                {
                                                    // Both arguments are offsets into the same
                                                    // container, which describes a middle range. The end
                                                    // offset is read the same way as the start offset.
                                                    int
                                                        endBeginIndex = StringUtil.IndexOfWord(second, ".begin() + ", 0, false, true);

                                                    if (endBeginIndex == -1)
                                                        endBeginIndex = StringUtil.IndexOfWord(second, ".cbegin() + ", 0, false, true);

                                                    var endPlusIndex = second.IndexOf('+', endBeginIndex);
                                                    var endOffset = second.Substring(endPlusIndex + 1).TrimStart();
                                                    // Java subList takes a start and an end index, so
                                                    // both offsets pass through unchanged.
                                                    if (App.IsJava)
                                                        line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, rangeContainer + ".subList(" + startOffset + ", " + endOffset + ")");
                                                    else if (App.IsDotNet)
                                                    {
                                                        // .NET GetRange takes a start and a count. With
                                                        // literal offsets the count is computed now: start 2
                                                        // and end 5 give GetRange(2, 3). Otherwise the text
                                                        // "end - start" is emitted.
                                                        if (NumberUtil.IsIntegerLiteral(startOffset) && NumberUtil.IsIntegerLiteral(endOffset))
                                                        {
                                                            var rangeLength = NumberUtil.ParseInt(endOffset) - NumberUtil.ParseInt(startOffset);
                                                            line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, rangeContainer + ".GetRange(" + startOffset + ", " + rangeLength + ")");
                                                        }
                                                        else
                                                            line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, rangeContainer + ".GetRange(" + startOffset + ", " + endOffset + " - " + startOffset + ")");
                                                    }
                                                    else if (App.IsPython)
                                                    {
                                                        insertNew = false;
                                                        // Python slices use start and end indices directly,
                                                        // replacing the whole expression from position:
                                                        // v[2:5].
                                                        line = StringUtil.ReplaceRange(line, position, 1 + argsClose - position, rangeContainer + "[" + startOffset + ":" + endOffset + "]");
                                                    }
                                                }
                                            }
                                            else if (TextUtil.StartsWithText(first, "std::begin(") || TextUtil.StartsWithText(first, "std::cbegin(") || (stdImported && (TextUtil.StartsWithText(first, "begin(") || TextUtil.StartsWithText(first, "cbegin("))))
                                            {
                                                // Free-function form: std::begin(a) or
                                                // std::cbegin(a), or the unqualified names when
                                                // stdImported is set. beginOpen is the first '(' in
                                                // the argument.
                                                var beginOpen = first.IndexOf('(');
                                                var beginClose = BracketUtil.MatchingCloseParen(first, beginOpen);

                                                // An unmatched parenthesis (-1) in the begin call
                                                // stops this branch, and the line is left without a
                                                // range rewrite.
                                                if (beginClose > -1)
                                                {
                                                    // array is the text inside the begin call's
                                                    // parentheses, which is compared against the one
                                                    // inside the end or second begin call.
                                                    var array = BracketUtil.Between(first, beginOpen, beginClose);
                                                    if (TextUtil.StartsWithText(second, "std::end(") || TextUtil.StartsWithText(second, "std::cend(") || (stdImported && (TextUtil.StartsWithText(second, "end(") || TextUtil.StartsWithText(second, "cend("))))
                                                    {
                                                        var endOpen = second.IndexOf('(');
                                                        var endClose = BracketUtil.MatchingCloseParen(second, endOpen);

                                                        // The end call must close exactly at the end of the
                                                        // second argument, so "std::end(a) - 1" does not
                                                        // match.
                                                        if (endClose == second.Length - 1)
                                                        {
                                                            var endArray = BracketUtil.Between(second, endOpen, endClose);
                                                            if (array == endArray)
                                                            {
                                                                // A begin call that ends the first argument means a
                                                                // full copy, giving the array itself or "a[:]".
                                                                // Anything after the call must be a "+ k" offset for
                                                                // a tail copy.
                                                                if (beginClose == first.Length - 1)
                                                                {
                                                                    if (App.IsPython)
                                                                    {
                                                                        insertNew = false;
                                                                        line = StringUtil.ReplaceRange(line, position, 1 + argsClose - position, array + "[:]");
                                                                    }
                                                                    else
                                                                        line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, array);
                                                                }
                                                                else
                                                                {
                                                                    var startText = first.Substring(beginClose + 1).TrimStart();

                                                                    // For "std::begin(a) + 1, std::end(a)", arrayStart
                                                                    // is "1", giving a.subList(1, a.size()),
                                                                    // a.GetRange(1, a.Count - 1), or a[1:].
                                                                    if (TextUtil.StartsWithChar(startText, '+'))
                                                                    {
                                                                        var arrayStart = startText.TrimStart('+', ' ');
                                                                        if (App.IsJava)
                                                                            line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, array + ".subList(" + arrayStart + ", " + array + ".size())");
                                                                        else if (App.IsDotNet)
                                                                            line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, array + ".GetRange(" + arrayStart + ", " + array + ".Count - " + arrayStart + ")");
                                                                        else if (App.IsPython)
                                                                        {
                                                                            insertNew = false;
                                                                            line = StringUtil.ReplaceRange(line, position, 1 + argsClose - position, array + "[" + arrayStart + ":]");
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (TextUtil.StartsWithText(second, "std::begin(") || TextUtil.StartsWithText(second, "std::cbegin(") || (stdImported && (TextUtil.StartsWithText(second, "begin(") || TextUtil.StartsWithText(second, "cbegin("))))
                                                    {
                                                        // The second argument is another begin call on the
                                                        // same array with an offset, which describes a
                                                        // prefix or middle range by element positions.
                                                        var secondOpen = second.IndexOf('(');
                                                        var secondClose = BracketUtil.MatchingCloseParen(second, secondOpen);
                                                        // Text must follow the second begin call's ')',
                                                        // because that is where the end offset comes from.
                                                        if (secondClose < second.Length - 1)
                                                        {
                                                            var secondArray = BracketUtil.Between(second, secondOpen, secondClose);
                                                            if (array == secondArray)
                                                            {
                                                                var endOffsetText = second.Substring(secondClose + 1).TrimStart();
                                                                if (TextUtil.StartsWithChar(endOffsetText, '+'))
                                                                {
                                                                    // arrayEnd is the end offset, for example "4" from
                                                                    // "std::begin(a) + 4".
                                                                    var arrayEnd = endOffsetText.TrimStart('+', ' ');
                                                                    // With no offset on the first argument the range
                                                                    // starts at 0: a.subList(0, 4), a.GetRange(0, 4), or
                                                                    // a[:4].
                                                                    if (beginClose == first.Length - 1)
                                                                    {
                                                                        if (App.IsJava)
                                                                            line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, array + ".subList(0, " + arrayEnd + ")");
                                                                        else if (App.IsDotNet)
                                                                            line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, array + ".GetRange(0, " + arrayEnd + ")");
                                                                        else if (App.IsPython)
                                                                        {
                                                                            insertNew = false;
                                                                            line = StringUtil.ReplaceRange(line, position, 1 + argsClose - position, array + "[:" + arrayEnd + "]");
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // The first argument carries its own "+ k" start
                                                                        // offset, so this is a middle range, handled like
                                                                        // the member-function form above.
                                                                        var startOffsetText = first.Substring(beginClose + 1).TrimStart();

                                                                        if (TextUtil.StartsWithChar(startOffsetText, '+'))
                                                                        {
                                                                            var arrayFrom = startOffsetText.TrimStart('+', ' ');
                                                                            if (App.IsJava)
                                                                                line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, array + ".subList(" + arrayFrom + ", " + arrayEnd + ")");
                                                                            else if (App.IsDotNet)
                                                                            {
                                                                                // Literal bounds let the count be computed here:
                                                                                // from 1 to 4 gives GetRange(1, 3). Non-literal
                                                                                // bounds emit "end - from" as text.
                                                                                if (NumberUtil.IsIntegerLiteral(arrayFrom) && NumberUtil.IsIntegerLiteral(arrayEnd))
                                                                                {
                                                                                    var arrayLength = NumberUtil.ParseInt(arrayEnd) - NumberUtil.ParseInt(arrayFrom);
                                                                                    line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, array + ".GetRange(" + arrayFrom + ", " + arrayLength + ")");
                                                                                }
                                                                                else
                                                                                    line = StringUtil.ReplaceRange(line, argsOpen + 1, argsClose - argsOpen - 1, array + ".GetRange(" + arrayFrom + ", " + arrayEnd + " - " + arrayFrom + ")");
                                                                            }
                                                                            else if (App.IsPython)
                                                                            {
                                                                                insertNew = false;
                                                                                line = StringUtil.ReplaceRange(line, position, 1 + argsClose - position, array + "[" + arrayFrom + ":" + arrayEnd + "]");
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Fallback for (size, value) pairs such as
                                                // vector<int>(n, 0). The first argument must be
                                                // integral, or nothing is rewritten.
                                                var size = argumentList[0].Trim();
                                                if (TypeUtil.IsIntegralExpression(size))
                                                {
                                                    // An empty inner type means the element type could
                                                    // not be read from the type arguments, and the line
                                                    // is left as it is.
                                                    var innerType = GenericUtil.GetInnerType(typeArguments);

                                                    if (innerType.Length > 0)
                                                    {
                                                        // isNested is true when the element type is itself a
                                                        // vector with type arguments, as in a vector of
                                                        // vectors built with vector<vector<int>>(3,
                                                        // vector<int>(4, 7)).
                                                        var isNested = false;
                                                        var vectorName = StlNames.GetName(StlType.STLVector);
                                                        if (TextUtil.StartsWithText(innerType, vectorName))
                                                        {
                                                            if (App.IsVB)
                                                                isNested = StringUtil.IsFollowedBy(innerType, vectorName.Length, "(Of ", true, true, true);
                                                            else
                                                                isNested = StringUtil.IsFollowedBy(innerType, vectorName.Length, '<', true);

                                                            if (isNested)
                                                            {
                                                                // Locate the brackets of the inner vector's own type
                                                                // arguments: parentheses in VB, angle brackets
                                                                // elsewhere.
                                                                int innerOpen, innerClose;

                                                                if (App.IsVB)
                                                                {
                                                                    innerOpen = innerType.IndexOf('(');
                                                                    innerClose = BracketUtil.MatchingCloseParen(innerType, innerOpen);
                                                                }
                                                                else
                                                                {
                                                                    innerOpen = innerType.IndexOf('<');
                                                                    innerClose = BracketUtil.MatchingCloseAngle(innerType, innerOpen);
                                                                }

                                                                // The inner type arguments must close at the end of
                                                                // the element type text. If any check on this path
                                                                // fails, isNested stays true, so the plain fill
                                                                // rewrite below is skipped as well.
                                                                if (innerClose == innerType.Length - 1)
                                                                {
                                                                    var nestedElementType = GenericUtil.GetInnerType(innerType.Substring(innerOpen, 1 + innerClose - innerOpen));
                                                                    // Only one level of nesting is rewritten: the inner
                                                                    // element type must not mention the vector name
                                                                    // again, and the value argument must end with ')' so
                                                                    // its last parenthesised group can be read as the
                                                                    // inner constructor's arguments.
                                                                    if (TextUtil.IndexOfText(nestedElementType, vectorName) == -1 && TextUtil.EndsWithChar(second, ')'))
                                                                    {
                                                                        var lastClose = second.Length - 1;
                                                                        // lastOpen is the '(' matching the final ')' of the
                                                                        // value argument, so the text between them is the
                                                                        // inner constructor's argument list.
                                                                        var lastOpen = BracketUtil.MatchingOpenParen(second, lastClose);
                                                                        if (lastOpen > -1)
                                                                        {
                                                                            var innerArguments = BracketUtil.Between(second, lastOpen, lastClose);
                                                                            if (innerArguments.Length > 0)
                                                                            {
                                                                                var innerArgumentList = StringUtil.SplitOutsideBrackets(innerArguments, ',', false);

                                                                                // The inner constructor may give a size only, or a
                                                                                // size and a fill value. Other arities are not
                                                                                // rewritten.
                                                                                if (innerArgumentList.Length == 1 || innerArgumentList.Length == 2)
                                                                                {
                                                                                    var innerSize = innerArgumentList[0].Trim();
                                                                                    string innerValue;

                                                                                    // An empty innerValue marks the size-only form. It
                                                                                    // later decides both the explicit type argument and
                                                                                    // whether a third argument is passed.
                                                                                    if (innerArgumentList.Length == 2)
                                                                                        innerValue = innerArgumentList[1].Trim();
                                                                                    else
                                                                                        innerValue = "";

                                                                                    int replaceStart;

                                                                                    // When the target's new keyword already precedes the
                                                                                    // type, the replacement starts at that keyword so
                                                                                    // that it is removed together with the construction.
                                                                                    if (WordUtil.WordBefore(line, start - 1) == TargetKeywords.NewKeyword)
                                                                                        replaceStart = TextUtil.LastIndexOfBefore(line, TargetKeywords.NewKeyword, start);
                                                                                    else
                                                                                        replaceStart = start;
                                                                                    // The construction becomes a call to nestedArrayList
                                                                                    // on the vector helper class: (3, vector<int>(4, 7))
                                                                                    // gives arguments 3, 4, 7. With no inner value, the
                                                                                    // nested element type is passed as an explicit
                                                                                    // generic argument ahead of the method name, since
                                                                                    // no value carries the type.
                                                                                    line = StringUtil.ReplaceRange(line, replaceStart, 1 + argsClose - replaceStart, HelperClassesCPlusToJava.VectorHelperClassNamePackageQualified + "." +
                                                                                        (innerValue.Length == 0 ? "<" + nestedElementType + ">" : "") + "nestedArrayList(" + size + ", " + innerSize + (innerValue.Length > 0 ? ", " + innerValue : "") + ")");
                                                                                    // The helper call only resolves if the helper class
                                                                                    // exists, so the need is recorded with
                                                                                    // HelperClassTracker before insertNew is cleared.
                                                                                    HelperClassTracker.Require(HelperClass.VectorHelper);
                                                                                    insertNew = false;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // Plain fill: vector<int>(5, 1) becomes the helper's
                                                        // initializedArrayList(5, 1). No App flag is checked
                                                        // on this path, so every target that reaches it gets
                                                        // the helper call.
                                                        if (!isNested)
                                                        {
                                                            var value = argumentList[1].Trim();
                                                            int
                                                                replaceFrom;

                                                            // As in the nested case, a new keyword right before
                                                            // the type is included in the replaced range so that
                                                            // it disappears with the construction.
                                                            if (WordUtil.WordBefore(line, start - 1) == TargetKeywords.NewKeyword)
                                                                replaceFrom = TextUtil.LastIndexOfBefore(line, TargetKeywords.NewKeyword, start);
                                                            else
                                                                replaceFrom = start;
                                                            line = StringUtil.ReplaceRange(line, replaceFrom, 1 + argsClose - replaceFrom, HelperClassesCPlusToJava.VectorHelperClassNamePackageQualified + ".initializedArrayList(" + size + ", " + value + ")");
                                                            HelperClassTracker.Require(HelperClass.VectorHelper);
                                                            insertNew = false;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (typeName == TypeUtil.GetTypeName(BuiltInType.String))
                        {
                            //string(count, char) -> string(char, count)

                            var stringOpen = line.IndexOf('(', position);
                            // stringOpen is the first '(' after the name, which here is the call's
                            // own argument list because string has no type arguments on this path.
                            var stringClose = BracketUtil.MatchingCloseParen(line, stringOpen);

                            if (stringClose > -1)
                            {
                                var stringArguments = BracketUtil.Between(line, stringOpen, stringClose);

                                if (stringArguments.Length > 0)
                                {
                                    var stringArgumentList = StringUtil.SplitOutsideBrackets(stringArguments, ',', false);

                                    if (stringArgumentList.Length == 2)
                                    {
                                        var countArgument = stringArgumentList[0].Trim();

                                        // The swap happens only when the first argument's
                                        // expression type is integral, so two-argument calls whose
                                        // first argument is not a count stay as they are.
                                        if (TypeUtil.IsIntegralType(TypeUtil.GetExpressionType(countArgument)))
                                        {
                                            var charArgument = stringArgumentList[1].Trim();
                                            line = StringUtil.ReplaceRange(line, stringOpen + 1, stringClose - stringOpen - 1, charArgument + ", " + countArgument);
                                            // continue returns to the search loop, skipping the
                                            // new-keyword step, so a swapped string construction
                                            // gets no new keyword from this method.
                                            continue;
                                        }
                                    }
                                }
                            }
                        }

                        // The new keyword is inserted only when no branch cleared insertNew and
                        // the expression is not the first non-space text on the line. With four
                        // spaces of indentation and the name at index 4, 4 > 4 fails, and nothing
                        // is inserted.
                        if (insertNew && start > line.Length - line.TrimStart(Array.Empty<char>()).Length)
                        {
                            if (App.IsVB)
                            {
                                // VB skips insertion when the previous word is already the new
                                // keyword, or is As or Of, where the name is a type in a
                                // declaration or type-argument list rather than a construction.
                                var previousWord = WordUtil.WordBefore(line, start - 1);
                                if (previousWord != TargetKeywords.NewKeyword && previousWord != "As" && previousWord != "Of")
                                {
                                    line = line.Insert(start, TargetKeywords.NewKeyword + " ");
                                    // The inserted keyword and its space shift the hit to the
                                    // right, so position moves by the same amount: a three-letter
                                    // keyword adds 4. Without this shift, the next search would
                                    // find the same occurrence again.
                                    position += TargetKeywords.NewKeyword.Length + 1;
                                }
                            }
                            else if (WordUtil.WordBefore(line, start - 1) != TargetKeywords.NewKeyword)
                            {
                                // Other targets only check for an existing new keyword before the
                                // expression. Position is shifted in the same way after the
                                // insert.
                                line = line.Insert(start, TargetKeywords.NewKeyword + " ");
                                position += TargetKeywords.NewKeyword.Length + 1;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works in two passes: first the true-minimum macros are mapped for Java, C# and VB (Python
    /// gets none here), then every target's MAX and MIN macros are replaced. Each replacement is a
    /// whole-word call on the current line, so INT_MAX does not match inside UINT_MAX.
    /// </summary>
    static void ConvertNumericLimitMacros(ref string line)
    {
        if (App.IsJava)
        {
            // Java's Float.MIN_VALUE and Double.MIN_VALUE are the smallest positive values of
            // their types, which is what the true-minimum macros denote. They are not the most
            // negative values.
            line = StringUtil.ReplaceWholeWord(line, "FLT_TRUE_MIN", "Float.MIN_VALUE", true, true);
            line = StringUtil.ReplaceWholeWord(line, "DBL_TRUE_MIN", "Double.MIN_VALUE", true, true);
        }
        else if (App.IsCSharp)
        {
            // In .NET, float.Epsilon and double.Epsilon are likewise the smallest positive values,
            // not a machine epsilon.
            line = StringUtil.ReplaceWholeWord(line, "FLT_TRUE_MIN", "float.Epsilon", true, true);
            line = StringUtil.ReplaceWholeWord(line, "DBL_TRUE_MIN", "double.Epsilon", true, true);
        }
        else if (App.IsVB)
        {
            line = StringUtil.ReplaceWholeWord(line, "FLT_TRUE_MIN", "Single.Epsilon", true, true);
            line = StringUtil.ReplaceWholeWord(line, "DBL_TRUE_MIN", "Double.Epsilon", true, true);
        }

        // VB spells type arguments as (Of T). The LONG macros map to the 32-bit Integer and
        // UInteger, while LLONG, ULLONG and the 64-bit macros map to Long and ULong.
        if (App.IsVB)
        {
            line = StringUtil.ReplaceWholeWord(line, "DBL_MAX", "std::numeric_limits(Of Double)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "FLT_MAX", "std::numeric_limits(Of Single)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "SHRT_MAX", "std::numeric_limits(Of Short)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT16_MAX", "std::numeric_limits(Of Short)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "USHRT_MAX", "std::numeric_limits(Of UShort)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "UINT16_MAX", "std::numeric_limits(Of UShort)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT_MAX", "std::numeric_limits(Of Integer)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "LONG_MAX", "std::numeric_limits(Of Integer)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT32_MAX", "std::numeric_limits(Of Integer)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "UINT_MAX", "std::numeric_limits(Of UInteger)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "ULONG_MAX", "std::numeric_limits(Of UInteger)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "UINT32_MAX", "std::numeric_limits(Of UInteger)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "LLONG_MAX", "std::numeric_limits(Of Long)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT64_MAX", "std::numeric_limits(Of Long)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "ULLONG_MAX", "std::numeric_limits(Of ULong)::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "UINT64_MAX", "std::numeric_limits(Of ULong)::max()", true, true);

            // Minimums use lowest() so that signed types get their most negative value. No
            // unsigned MIN macros are replaced in this pass.
            line = StringUtil.ReplaceWholeWord(line, "SHRT_MIN", "std::numeric_limits(Of Short)::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT16_MIN", "std::numeric_limits(Of Short)::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT_MIN", "std::numeric_limits(Of Integer)::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "LONG_MIN", "std::numeric_limits(Of Integer)::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT32_MIN", "std::numeric_limits(Of Integer)::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "LLONG_MIN", "std::numeric_limits(Of Long)::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT64_MIN", "std::numeric_limits(Of Long)::lowest()", true, true);
        }
        else
        {
            // Every target other than VB gets angle-bracket type arguments with the C#-style names
            // short, ushort, int, uint, long and ulong. The LONG macros map to the 32-bit types
            // here as well.
            line = StringUtil.ReplaceWholeWord(line, "DBL_MAX", "std::numeric_limits<double>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "FLT_MAX", "std::numeric_limits<float>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "SHRT_MAX", "std::numeric_limits<short>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT16_MAX", "std::numeric_limits<short>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "USHRT_MAX", "std::numeric_limits<ushort>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "UINT16_MAX", "std::numeric_limits<ushort>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT_MAX", "std::numeric_limits<int>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "LONG_MAX", "std::numeric_limits<int>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT32_MAX", "std::numeric_limits<int>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "UINT_MAX", "std::numeric_limits<uint>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "ULONG_MAX", "std::numeric_limits<uint>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "UINT32_MAX", "std::numeric_limits<uint>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "LLONG_MAX", "std::numeric_limits<long>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT64_MAX", "std::numeric_limits<long>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "ULLONG_MAX", "std::numeric_limits<ulong>::max()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "UINT64_MAX", "std::numeric_limits<ulong>::max()", true, true);

            // Signed minimums again use lowest(), mirroring the VB list above with angle-bracket
            // syntax.
            line = StringUtil.ReplaceWholeWord(line, "SHRT_MIN", "std::numeric_limits<short>::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT16_MIN", "std::numeric_limits<short>::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT_MIN", "std::numeric_limits<int>::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "LONG_MIN", "std::numeric_limits<int>::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT32_MIN", "std::numeric_limits<int>::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "LLONG_MIN", "std::numeric_limits<long>::lowest()", true, true);
            line = StringUtil.ReplaceWholeWord(line, "INT64_MIN", "std::numeric_limits<long>::lowest()", true, true);
        }
    }
}
