/*
 * Rewrites one source statement, held in a string passed by ref, to remove C/C++ pointer syntax
 * around a given identifier: dereference asterisks, address-of ampersands and asterisks that end
 * template type arguments. The public fix methods find the operator next to the identifier and use
 * yieldsFalsePositive or yieldsFalsePositiveForAddressOf to tell a unary use from multiplication
 * or a binary and. They then remove the operator and call removeDoublyQualifyingCasts to drop
 * parentheses left around just the identifier and to tidy spacing. Methods taking ref
 * index/endIndex search for the identifier again after editing, so the caller's span stays on it.
 * Loops stop early when App.isForm is set, App.Java and App.VisualBasic select language-specific
 * cases, and constructs that cannot be converted are reported through ConversionWarnings.
 */
using System;
using System.Collections.Generic;
using Extensions;
using dramerel;

namespace Extensions
{
    internal static class FindReplaceHelper
    {
        /// <summary>
        /// Handles an identifier preceded by an asterisk and followed by OPEN_BRACKET. When
        /// CommonFunctions.ensureNonRedundantThisQualifier accepts the asterisk's position, the
        /// asterisk is removed, whitespace is tidied and index/endIndex are moved to the identifier
        /// found again in the edited text. Nothing happens unless index is at least 1.
        /// </summary>
        public static void FixCastOfAddressViaDerefParentheses(ref string containingStatement, string preDerefFind, ref int index, ref int endIndex)
        {
            if (ExtensionMethods.nextNonWhitespaceChar(containingStatement, endIndex) == StringConstants.OPEN_BRACKET && index - 1 > -1 && ExtensionMethods.previousNonWhitespaceChar(containingStatement, index - 1) == StringConstants.ASTERISK)
            {
                // LastIndexOf searches backwards starting at index itself, so it finds the
                // asterisk nearest the identifier, which previousNonWhitespaceChar has just
                // confirmed is there.
                int openParenIndex = containingStatement.LastIndexOf(StringConstants.ASTERISK, index);
                if (CommonFunctions.ensureNonRedundantThisQualifier(containingStatement, openParenIndex))
                {
                    containingStatement = containingStatement.Remove(openParenIndex, 1); // remove asterisk
                    ExtensionMethods.tidyWhitespace(ref containingStatement);
                    // The text has shrunk, so the old endIndex may now lie past its end; in that
                    // case the search restarts from the start of the statement instead of from
                    // endIndex.
                    if (endIndex >= containingStatement.Length)
                        index = StringFunctions.indexOfIdentifier(containingStatement, preDerefFind);
                    else
                        index = StringFunctions.indexOfIdentifier(containingStatement, preDerefFind, endIndex);
                    // endIndex always ends up one past the identifier that was found again.
                    endIndex = index + preDerefFind.Length;
                }
            }
        }

        /// <summary>
        /// Visits every open parenthesis found in code. Argument lists holding an ampersand are
        /// rebuilt: each argument that starts with '&amp;' loses it, and the argument's zero-based
        /// position is added to addressedArguments under the callee's name. Example: 'f(&amp;a, b)'
        /// becomes 'f(a, b)' and addressedArguments["f"] gains 0. The caller's dictionary is only
        /// added to, so repeated calls to the same callee can record the same position again.
        /// </summary>
        public static void FixDerefParenthesesOfCastOfAddressViaOpenParen(ref string containingStatement, Dictionary<string, List<int>> addressedArguments)
        {
            int openParenIndex = -1;
            // The statement is rewritten in place, and the next search starts just after the
            // current '(' in the new text, so parentheses nested inside a rewritten list are still
            // visited.
            while ((openParenIndex = ExtensionMethods.indexOfCode(containingStatement, StringConstants.OPEN_PARENTHESIS, openParenIndex + 1)) > -1)
            {
                // Checked for each parenthesis found; when App.isForm is set, the method returns
                // with the statement as edited so far.
                if (App.isForm)
                    return;
                // Lists without any ampersand are left exactly as they are.
                string parens = ParenthesisFunctions.getStringWithinParentheses(containingStatement, openParenIndex);
                if (parens.Length > 0 && parens.IndexOf(StringConstants.AMPERSAND) != -1) // ensure there's at least one ampersand in the parentheses
                {
                    // The rebuilt list joins the pieces with ', ', and arguments without a leading
                    // ampersand are trimmed.
                    string[] argsArray = ExtensionMethods.split(parens, StringConstants.COMMA, false);
                    string parensProcessed = "";
                    for (int i = 0; i < argsArray.Length; i++)
                    {
                        if (i > 0)
                            parensProcessed += ", ";
                        if (ExtensionMethods.startsWith(argsArray[i], 0, StringConstants.AMPERSAND, true))
                        {
                            // determine if we have a literal or a function-call:
                            bool isLiteral = false, isFunctionCall = false;
                            // Only in Java mode is the argument tested, after
                            // removeIrrelevantCasting, for being a literal or a function call;
                            // such arguments keep their ampersand and are not recorded. In other
                            // modes both flags stay false, so every '&' argument is stripped and
                            // recorded.
                            if (App.Java)
                            {
                                string arg = Helper.removeIrrelevantCasting(argsArray[i].Trim(), -1, Helper.TernaryRemovalMode.None);
                                if (arg.Length > 0)
                                {
                                    if (ExpressionAnalysis.isLiteral(arg))
                                        isLiteral = true;
                                    else if (ExpressionAnalysis.isFunctionCall(arg))
                                        isFunctionCall = true;
                                }
                            }
                            if (isLiteral || isFunctionCall)
                                parensProcessed += argsArray[i].Trim();
                            else
                            {
                                // remember which argument of which callee was passed by address
                                int calleeEndIndex = -1;
                                // Finds where the callee name ends. In Java, a ')' right before
                                // the list means a parenthesised cast precedes it, so the name is
                                // looked for before that cast's '('. Outside Java, a '>' means
                                // type arguments, so the name is looked for before the position
                                // getIndexOfOpeningParenthesis gives for that '>'. Otherwise the
                                // name ends just before the '('.
                                if (App.Java && ExtensionMethods.previousNonWhitespaceChar(containingStatement, openParenIndex - 1) == StringConstants.CLOSE_PARENTHESIS)
                                {
                                    int closeCastParenIndex = containingStatement.LastIndexOf(StringConstants.CLOSE_PARENTHESIS, openParenIndex);
                                    int openCastParenIndex = ParenthesisFunctions.getIndexOfOpeningParenthesis(containingStatement, closeCastParenIndex);
                                    if (openCastParenIndex > -1)
                                        calleeEndIndex = openCastParenIndex - 1;
                                }
                                else if (!App.Java && ExtensionMethods.previousNonWhitespaceChar(containingStatement, openParenIndex - 1) == '>')
                                {
                                    int closeAngleIndex = containingStatement.LastIndexOf('>', openParenIndex);
                                    int openAngleIndex = ParenthesisFunctions.getIndexOfOpeningParenthesis(containingStatement, closeAngleIndex);
                                    if (openAngleIndex > -1)
                                        calleeEndIndex = openAngleIndex - 1;
                                }
                                else
                                    calleeEndIndex = openParenIndex - 1;

                                // When no opening position was found, calleeEndIndex stays -1;
                                // then, and also when no identifier precedes it, the argument is
                                // still stripped but is not recorded.
                                if (calleeEndIndex > -1)
                                {
                                    string calleeName = IdentifierFunctions.getPrecedingIdentifier(containingStatement, calleeEndIndex);
                                    if (calleeName.Length > 0)
                                    {
                                        if (!addressedArguments.ContainsKey(calleeName))
                                            addressedArguments.Add(calleeName, new List<int>());
                                        addressedArguments[calleeName].Add(i);
                                    }
                                }
                                // Only leading spaces and ampersands are trimmed here, so any
                                // trailing whitespace of this argument is kept.
                                parensProcessed += argsArray[i].TrimStart(new char[] { ' ', '&' });
                            }
                        }
                        else
                            parensProcessed += argsArray[i].Trim();
                    }
                    // The text between the '(' and its closing ')' is replaced by the rebuilt
                    // list, which may be shorter, so openParenIndex stays valid while later
                    // positions shift.
                    int closeParenIndex = ParenthesisFunctions.getIndexOfClosingParenthesis(containingStatement, openParenIndex);
                    containingStatement = ExtensionMethods.remove(containingStatement, openParenIndex + 1, closeParenIndex - openParenIndex - 1, parensProcessed);
                }
            }
        }

        /// <summary>
        /// Removes a dereference asterisk in front of Find at index..endIndex, first unwrapping one
        /// pair of parentheses around it, so '*(p)' is handled like '*p'. Returns false without
        /// removing an asterisk when none precedes it, when Find is followed by OPEN_BRACKET or a
        /// dot, when performStrictCast is set and '++' or '--' follows, or when yieldsFalsePositive
        /// reads the asterisk as multiplication. Otherwise it removes the asterisk, lets
        /// removeDoublyQualifyingCasts clean up and moves index/endIndex onto the identifier found
        /// again.
        /// </summary>
        public static bool fixDerefOfCastOfAddressViaCastParentheses(ref string containingStatement, string Find, bool performStrictCast, ref int index, ref int endIndex)
        {
            if (index > 0)
            {
                char charBeforeDereference = ExtensionMethods.previousNonWhitespaceChar(containingStatement, index - 1);
                if (charBeforeDereference == StringConstants.OPEN_PARENTHESIS)
                {
                    // determine if there's a lone open parenthesis, which would indicate a C++ cast that we'll need to remove
                    int loneOpenParenIndex = containingStatement.LastIndexOf(StringConstants.OPEN_PARENTHESIS, index - 1);
                    // A lone '(' at position 0 is not considered, because the check below needs a
                    // character before it.
                    if (loneOpenParenIndex > 0)
                    {
                        // The pair counts as wrapping only the identifier when the first ')' at or
                        // after endIndex matches the lone '('. Example: in '*(p)', p spans 2..3
                        // and the ')' at 3 matches the '(' at 1, so both go, leaving '*p' with
                        // index 1 and endIndex 2.
                        int closingParenIndex = ParenthesisFunctions.getIndexOfClosingParenthesis(containingStatement, loneOpenParenIndex);
                        // is there also a lone close parenthesis, as there would be with a C++ cast?
                        if (closingParenIndex > -1 && endIndex < containingStatement.Length && ExtensionMethods.nextNonWhitespaceChar(containingStatement, endIndex) == StringConstants.CLOSE_PARENTHESIS && containingStatement.IndexOf(StringConstants.CLOSE_PARENTHESIS, endIndex) == closingParenIndex)
                        {
                            // charBeforeDereference is reassigned so that the asterisk test below
                            // looks past the parentheses; if no asterisk precedes the '(', that
                            // test fails and nothing is removed.
                            charBeforeDereference = ExtensionMethods.previousNonWhitespaceChar(containingStatement, loneOpenParenIndex - 1);
                            if (charBeforeDereference == StringConstants.ASTERISK)
                            {
                                // remove close parenthesis first, since the close paren isn't before the open paren
                                containingStatement = containingStatement.Remove(closingParenIndex, 1);
                                // then remove open parenthesis, which is followed by the asterisk we're looking for:
                                containingStatement = containingStatement.Remove(loneOpenParenIndex, 1);
                                index--; endIndex--; // decrement the indices, since we just removed characters that occurred before our starting point
                            }
                        }
                    }
                }
                if (charBeforeDereference == StringConstants.ASTERISK)
                {
                    if (endIndex < containingStatement.Length)
                    {
                        char firstCharPastStatement = ExtensionMethods.nextNonWhitespaceChar(containingStatement, endIndex);
                        if (firstCharPastStatement == StringConstants.OPEN_BRACKET)
                            return false; // this indicates that we're processing an array, as opposed to encountering a deref, so get out of here
                        if (firstCharPastStatement == StringConstants.DOT)
                            return false;
                        if (performStrictCast) // only verify plus-plus or minus-minus if our parent asks us to
                        {
                            if (firstCharPastStatement == StringConstants.PLUS && ExtensionMethods.startsWith(containingStatement, endIndex, StringConstants.PLUS_PLUS, false, true, true))
                                return false; // this would be postfix or prefix pointer arithmetic, not a simple cast, so get out of here
                            if (firstCharPastStatement == StringConstants.MINUS && ExtensionMethods.startsWith(containingStatement, endIndex, StringConstants.MINUS_MINUS, false, true, true))
                                return false; // this would be postfix or prefix pointer arithmetic, not a simple cast, so get out of here
                        }
                    }
                    // Searching backwards from the character before the identifier finds the
                    // asterisk confirmed above, even when whitespace separates them.
                    int indexOfAsteriskBeforeCast = containingStatement.LastIndexOf(StringConstants.ASTERISK, index - 1);
                    if (yieldsFalsePositive(containingStatement, indexOfAsteriskBeforeCast))
                        return false;
                    containingStatement = containingStatement.Remove(indexOfAsteriskBeforeCast, 1); // get rid of C++ asterisk, which indicates a deref
                    // removeDoublyQualifyingCasts receives the asterisk's former position, which
                    // now holds the character that followed it.
                    removeDoublyQualifyingCasts(ref containingStatement, indexOfAsteriskBeforeCast, Find);
                    // As in the other fixers, the search restarts from the start when the old
                    // endIndex is beyond the shortened text.
                    if (endIndex >= containingStatement.Length)
                        index = StringFunctions.indexOfIdentifier(containingStatement, Find);
                    else
                        index = StringFunctions.indexOfIdentifier(containingStatement, Find, endIndex);
                    endIndex = index + Find.Length;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For every whole-word occurrence of Find, removes an asterisk before it (whitespace
        /// allowed) and then any parentheses left around just the identifier. Unlike
        /// fixDerefOfCastOfAddressViaCastParentheses, it makes no false-positive check, so the
        /// asterisk is removed whatever precedes it. Returns true if at least one was removed.
        /// </summary>
        public static bool fixDoubleQualifyingAsterisks(ref string containingStatement, string Find)
        {
            bool removedAny = false;
            int findIndex = -1;
            // Each removal moves the identifier left, so resuming at findIndex + 1 goes past the
            // occurrence just handled.
            while ((findIndex = ExtensionMethods.indexOfWholeWord(containingStatement, Find, findIndex + 1, true)) > -1)
            {
                // Checked for each match; when App.isForm is set, the method returns false even if
                // earlier matches were already changed.
                if (App.isForm)
                    return false;
                // previousNonWhitespaceChar lets whitespace sit between the asterisk and the
                // identifier, as in '* p'.
                if (containingStatement.Length > findIndex - 1 && ExtensionMethods.previousNonWhitespaceChar(containingStatement, findIndex - 1) == StringConstants.ASTERISK)
                {
                    int asteriskIndex = containingStatement.LastIndexOf(StringConstants.ASTERISK, findIndex);
                    containingStatement = containingStatement.Remove(asteriskIndex, 1);
                    removeDoublyQualifyingCasts(ref containingStatement, asteriskIndex, Find);
                    removedAny = true;
                }
            }
            return removedAny;
        }

        /// <summary>
        /// Whole-statement form of the dereference fix. For each whole-word Find preceded by an
        /// asterisk, it skips occurrences followed by OPEN_BRACKET or a dot and removes the
        /// asterisk unless yieldsFalsePositive flags it. A flagged asterisk ends the whole scan
        /// with false, even if earlier occurrences were already rewritten.
        /// </summary>
        public static bool fixDerefOfCastOfAddressViaCastParentheses(ref string containingStatement, string Find)
        {
            bool removedAny = false;
            int findIndex = -1;
            while ((findIndex = ExtensionMethods.indexOfWholeWord(containingStatement, Find, findIndex + 1, true)) > -1)
            {
                if (App.isForm)
                    return false;
                if (containingStatement.Length > findIndex - 1 && ExtensionMethods.previousNonWhitespaceChar(containingStatement, findIndex - 1) == StringConstants.ASTERISK)
                {
                    // When the identifier ends the statement there is no following character, and
                    // the skip test is bypassed.
                    if (findIndex + Find.Length < containingStatement.Length)
                    {
                        char firstCharPastStatement = ExtensionMethods.nextNonWhitespaceChar(containingStatement, findIndex + Find.Length);
                        if (firstCharPastStatement == StringConstants.OPEN_BRACKET || firstCharPastStatement == StringConstants.DOT)
                            continue;
                    }
                    int asteriskIndex = containingStatement.LastIndexOf(StringConstants.ASTERISK, findIndex);
                    if (yieldsFalsePositive(containingStatement, asteriskIndex))
                        return false;
                    containingStatement = containingStatement.Remove(asteriskIndex, 1);
                    removeDoublyQualifyingCasts(ref containingStatement, asteriskIndex, Find);
                    removedAny = true;
                }
            }
            return removedAny;
        }

        /// <summary>
        /// Judges whether the asterisk at priorLocation is binary rather than a dereference, from
        /// the nearest non-whitespace character before it. Characters in the switch mean a unary
        /// use, so false. An identifier character means true unless the whole text before the
        /// asterisk is exactly 'return' (or one of the listed Visual Basic keywords). A digit, a
        /// close bracket, or a ')' ending a call also give true. Example: 'a * b' gives true, and
        /// 'return *p' gives false.
        /// </summary>
        private static bool yieldsFalsePositive(string containingStatement, int priorLocation)
        {
            // An asterisk at position 0 has nothing before it and is always treated as a
            // dereference.
            if (priorLocation > 0)
            {
                char charAtCheckPoint = ExtensionMethods.previousNonWhitespaceChar(containingStatement, priorLocation - 1);
                switch (charAtCheckPoint)
                {
                    case StringConstants.OPEN_PARENTHESIS:
                        return false;
                    case StringConstants.ASTERISK:
                        return false;
                    case StringConstants.PLUS:
                        return false;
                    case StringConstants.COMMA:
                        return false;
                    case StringConstants.MINUS:
                        return false;
                    case StringConstants.SLASH:
                        return false;
                    case StringConstants.EQUAL:
                        return false;
                    case StringConstants.OPEN_BRACKET:
                        return false;
                }
                if (IdentifierFunctions.isValidVariableOrMethodCharacter(charAtCheckPoint))
                {
                    // The entire prefix is compared, so 'return *p' passes, but 'x = y *p' gives
                    // true because 'x = y' is not a keyword.
                    string leftHandVariable = containingStatement.Substring(0, priorLocation).Trim();
                    if (App.VisualBasic)
                    {
                        if (leftHandVariable != "Do While" && leftHandVariable != "Loop While" && leftHandVariable != "If" && leftHandVariable != "ElseIf" && leftHandVariable != "Return")
                            return true;
                    }
                    else if (leftHandVariable != "return")
                        return true;
                }
                else if (char.IsDigit(charAtCheckPoint))
                {
                    return true;
                }
                if (charAtCheckPoint == StringConstants.CLOSE_BRACKET)
                {
                    return true;
                }
                if (charAtCheckPoint == StringConstants.CLOSE_PARENTHESIS)
                {
                    // Finds the ')' nearest before the asterisk and then its opening parenthesis.
                    // The character directly before that '(' decides, without skipping spaces:
                    // 'f(x) * y' gives true, while a cast such as '(int)*p' does not.
                    int indexOfPrecedingOpenParen = containingStatement.LastIndexOf(StringConstants.CLOSE_PARENTHESIS, priorLocation - 1);
                    int startOfFunctName = ParenthesisFunctions.getIndexOfOpeningParenthesis(containingStatement, indexOfPrecedingOpenParen);
                    if (startOfFunctName > 0 && IdentifierFunctions.isValidVariableOrMethodCharacter(containingStatement[startOfFunctName - 1]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Cleans up after an operator was removed at priorLocation, which now holds the character
        /// that followed it. If a '(' sits directly before that spot and its parentheses hold
        /// exactly stringBeingConverted, the pair is removed, unless the character before the '('
        /// marks a call, index, generic or cast. Example: 'x = (*p);' without the asterisk is 'x =
        /// (p);', which becomes 'x = p;'. Spacing at priorLocation is then adjusted and whitespace
        /// tidied.
        /// </summary>
        private static void removeDoublyQualifyingCasts(ref string containingStatement, int priorLocation, string stringBeingConverted)
        {
            int precedingOpenParen = priorLocation - 1;
            if (precedingOpenParen > -1)
            {
                // Only a '(' immediately before priorLocation counts; whitespace between them
                // leaves the parentheses alone.
                if (containingStatement[precedingOpenParen] == '(')
                {
                    int followingClosedParen = ParenthesisFunctions.getIndexOfClosingParenthesis(containingStatement, precedingOpenParen);
                    // The inner text must equal stringBeingConverted, so parentheses holding more
                    // than the identifier, such as '(p + 1)', are kept.
                    if (followingClosedParen > -1 && ParenthesisFunctions.getStringWithinParentheses(containingStatement, precedingOpenParen, followingClosedParen) == stringBeingConverted)
                    {
                        bool successfullyRemovedDoubleQualifyingCast = false;
                        if (precedingOpenParen > 0)
                        {
                            char charPriorToDoubleQualifyingCast = ExtensionMethods.previousNonWhitespaceChar(containingStatement, precedingOpenParen - 1);
                            if (!IdentifierFunctions.isValidVariableOrMethodCharacter(charPriorToDoubleQualifyingCast) &&
                                    !char.IsDigit(charPriorToDoubleQualifyingCast) && charPriorToDoubleQualifyingCast != '_' &&
                                    charPriorToDoubleQualifyingCast != '>' && charPriorToDoubleQualifyingCast != ')' && charPriorToDoubleQualifyingCast != ']')
                            {
                                // When the pair is itself directly wrapped in another, as in 'y =
                                // ((p));', the outer pair is removed too. This requires that the
                                // outer pair does not start the statement and is not preceded by a
                                // call, index, generic or cast character.
                                if (charPriorToDoubleQualifyingCast == '(' && followingClosedParen + 1 < containingStatement.Length && ExtensionMethods.nextNonWhitespaceChar(containingStatement, followingClosedParen + 1) == ')')
                                {
                                    int indexOfPrecedingOpenParenSequence = containingStatement.LastIndexOf(charPriorToDoubleQualifyingCast, precedingOpenParen - 1);
                                    if (indexOfPrecedingOpenParenSequence > 0)
                                    {
                                        char charLeftOfParenSequence = ExtensionMethods.previousNonWhitespaceChar(containingStatement, indexOfPrecedingOpenParenSequence - 1);
                                        if (!IdentifierFunctions.isValidVariableOrMethodCharacter(charLeftOfParenSequence) &&
                                            !char.IsDigit(charLeftOfParenSequence) && charLeftOfParenSequence != '_' && charLeftOfParenSequence != '>'
                                            && charLeftOfParenSequence != ')' && charLeftOfParenSequence != ']')
                                        {
                                            int indexOfTrailingCloseParenSequence = ParenthesisFunctions.getIndexOfClosingParenthesis(containingStatement, indexOfPrecedingOpenParenSequence);
                                            if (containingStatement.IndexOf(StringConstants.CLOSE_PARENTHESIS, followingClosedParen + 1) == indexOfTrailingCloseParenSequence)
                                            {
                                                // the qualifying parens are themselves wrapped in another pair of parens, so remove the outer pair
                                                containingStatement = containingStatement.Remove(indexOfTrailingCloseParenSequence, 1); // should consume a matching close paren 
                                                containingStatement = containingStatement.Remove(indexOfPrecedingOpenParenSequence, 1); // should consume a matching open paren 
                                                // Removing the outer '(' shifts every later position
                                                // left by one. The outer ')' lies after the inner
                                                // one, so its removal moves nothing tracked here.
                                                precedingOpenParen--;
                                                priorLocation--;
                                                followingClosedParen--;
                                            }
                                        }
                                    }
                                }
                                // Set whether or not an outer pair was found, so the inner pair is
                                // removed in either case.
                                successfullyRemovedDoubleQualifyingCast = true;
                            }
                        }
                        else
                        {
                            // A '(' at position 0 has nothing before it that could make it a call,
                            // so the pair is always removed.
                            successfullyRemovedDoubleQualifyingCast = true;
                        }
                        if (successfullyRemovedDoubleQualifyingCast)
                        {
                            // the operator was already removed, so here we remove qualifying parens:
                            containingStatement = containingStatement.Remove(followingClosedParen, 1);
                            // The ')' is removed first so that the '(' position is still valid;
                            // afterwards both indices move left by one to stay on the same
                            // characters.
                            containingStatement = containingStatement.Remove(precedingOpenParen, 1);
                            precedingOpenParen--;
                            priorLocation--;
                        }
                    }
                }
                // Spacing is adjusted only when the identifier is not followed by '[' or '(' and
                // the character before it is not '.', '(' or '['. Example: in 'x = p;' the 'p' at
                // 4 follows a space at 3, so adjustSpacingAt(4) runs.
                if (precedingOpenParen > -1 && containingStatement[priorLocation] != '[' && containingStatement[priorLocation] != '(' && containingStatement[precedingOpenParen] != '.' && containingStatement[precedingOpenParen] != '(' && containingStatement[precedingOpenParen] != '[')
                {
                    ExtensionMethods.adjustSpacingAt(ref containingStatement, priorLocation);
                }
                // Whitespace is tidied whenever priorLocation is at least 1, even when no
                // parentheses were removed.
                ExtensionMethods.tidyWhitespace(ref containingStatement);
            }
        }

        /// <summary>
        /// For each '&lt;' found in code that has a closing angle bracket, removes asterisks and
        /// spaces that end the type-argument text, so 'vector&lt;int *&gt;' becomes
        /// 'vector&lt;int&gt;'. Only the end of the whole list is trimmed: in 'map&lt;int*,
        /// char*&gt;', only the last asterisk goes. The scan resumes after the current '&lt;' in
        /// the rewritten text, so nested lists are reached too, and App.isForm stops it.
        /// </summary>
        public static void removeTrailingAsterisksFromTypeArguments(ref string containingStatement)
        {
            int openAngleIndex = -1;
            while ((openAngleIndex = ExtensionMethods.indexOfCode(containingStatement, '<', openAngleIndex + 1)) > -1)
            {
                if (App.isForm)
                    return;
                int closeAngleIndex = ParenthesisFunctions.getIndexOfClosingAngleBracket(containingStatement, openAngleIndex);
                if (closeAngleIndex > -1)
                {
                    string typeArguments = ParenthesisFunctions.getStringWithinParentheses(containingStatement, openAngleIndex, closeAngleIndex);
                    if (typeArguments.Length > 0 && StringFunctions.endsWith(typeArguments, StringConstants.ASTERISK))
                    {
                        // TrimEnd removes a whole trailing run of '*' and ' ' characters, so 'int
                        // **' becomes 'int'.
                        typeArguments = typeArguments.TrimEnd(new char[] { '*', ' ' });
                        containingStatement = ExtensionMethods.remove(containingStatement, openAngleIndex + 1, closeAngleIndex - openAngleIndex - 1, typeArguments);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when both isAutoClose and isAtCorrectLocation are false.
        /// fixDoubleQualifyingAsterisks always runs first and strips asterisks before Find. If any
        /// were removed, or isAfterVariableDeclaration is set, a method-signature parameter may get
        /// extra array brackets. If that path does not return, a type that needs
        /// reference-to-pointer conversion is reported as an error.
        /// </summary>
        public static void FixAutoVariable(ref string containingStatement, string Find, string variableType, bool isAutoClose, bool isAtCorrectLocation, bool isAfterVariableDeclaration, string Replace, List<string> listOfParameters, int index, bool containingStatementIsMethodSignature)
        {
            if (!isAutoClose && !isAtCorrectLocation)
            {
                if (fixDoubleQualifyingAsterisks(ref containingStatement, Find) || isAfterVariableDeclaration)
                {
                    int parameterLocation;
                    if (isAfterVariableDeclaration && CommonFunctions.isMethodParameterList(Find, listOfParameters, index, variableType, containingStatement, containingStatementIsMethodSignature, out parameterLocation))
                    {
                        // parameterIndexFrom is one plus each '][' in Replace, so 'int[][]' gives
                        // 2. With parameterLocation 3, OPEN_AND_CLOSED_SQUARE_BRACKETS is repeated
                        // 3 - 2 = 1 time after Replace, before the space and Find.
                        int parameterIndexFrom = 1 + ExtensionMethods.countOccurrences(Replace, "][");
                        if (parameterLocation > parameterIndexFrom)
                        {
                            containingStatement = ExtensionMethods.replace(containingStatement, Replace + " " + Find, Replace + ExtensionMethods.repeat(parameterLocation - parameterIndexFrom, StringConstants.OPEN_AND_CLOSED_SQUARE_BRACKETS) + " " + Find, false, false, true);
                            return; // we just finished changing the method's argument syntax, so there is no need to continue past this point
                        }
                    }
                    // Reached when no brackets were added, including when isMethodParameterList
                    // fails or parameterLocation does not exceed parameterIndexFrom.
                    if (CommonFunctions.requiresReferenceToPointerConversion(variableType))
                    {
                        ConversionWarnings.flagErrorOnFailedCast(ErrorConstants.NoEquivalentToPointersToValueTypes);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the '&amp;' before Find at index (whitespace allowed) unless
        /// yieldsFalsePositiveForAddressOf reads it as a binary operator. It then drops parentheses
        /// left around just Find and moves index/endIndex onto the identifier found again. Returns
        /// false with the statement unchanged when there is no such ampersand or it is judged
        /// binary.
        /// </summary>
        public static bool fixAddressOf(ref string containingStatement, string Find, ref int index, ref int endIndex)
        {
            if (index > 0 && ExtensionMethods.previousNonWhitespaceChar(containingStatement, index - 1) == StringConstants.AMPERSAND)
            {
                // Searching backwards from index finds the nearest ampersand, which is the one
                // previousNonWhitespaceChar just saw.
                int ampersandIndex = containingStatement.LastIndexOf(StringConstants.AMPERSAND, index);
                if (yieldsFalsePositiveForAddressOf(containingStatement, ampersandIndex))
                    return false;
                containingStatement = containingStatement.Remove(ampersandIndex, 1); // get rid of C++ address-of operator
                removeDoublyQualifyingCasts(ref containingStatement, ampersandIndex, Find);
                // The search restarts from the start of the statement when the old endIndex is
                // beyond the shortened text.
                if (endIndex >= containingStatement.Length)
                    index = StringFunctions.indexOfIdentifier(containingStatement, Find);
                else
                    index = StringFunctions.indexOfIdentifier(containingStatement, Find, endIndex);
                endIndex = index + Find.Length;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as yieldsFalsePositive, applied to the ampersand at priorLocation, with two
        /// extra cases. An ampersand directly after another is part of '&amp;&amp;' and gives true.
        /// When no earlier rule decided, a space right after the ampersand marks a binary operator.
        /// Example: 'f(&amp;x)' gives false at the '(' case, while 'return &amp; x' reaches the
        /// space rule and gives true.
        /// </summary>
        private static bool yieldsFalsePositiveForAddressOf(string containingStatement, int priorLocation)
        {
            if (priorLocation > 0)
            {
                if (containingStatement[priorLocation - 1] == StringConstants.AMPERSAND)
                    return true; // logical 'and' rather than an address-of
                char charAtCheckPoint = ExtensionMethods.previousNonWhitespaceChar(containingStatement, priorLocation - 1);
                switch (charAtCheckPoint)
                {
                    case StringConstants.OPEN_PARENTHESIS:
                        return false;
                    case StringConstants.ASTERISK:
                        return false;
                    case StringConstants.PLUS:
                        return false;
                    case StringConstants.COMMA:
                        return false;
                    case StringConstants.MINUS:
                        return false;
                    case StringConstants.SLASH:
                        return false;
                    case StringConstants.EQUAL:
                        return false;
                    case StringConstants.OPEN_BRACKET:
                        return false;
                }
                if (IdentifierFunctions.isValidVariableOrMethodCharacter(charAtCheckPoint))
                {
                    string leftHandVariable = containingStatement.Substring(0, priorLocation).Trim();
                    if (App.VisualBasic)
                    {
                        if (leftHandVariable != "Do While" && leftHandVariable != "Loop While" && leftHandVariable != "If" && leftHandVariable != "ElseIf" && leftHandVariable != "Return")
                            return true;
                    }
                    else if (leftHandVariable != "return")
                        return true;
                }
                else if (char.IsDigit(charAtCheckPoint))
                {
                    return true;
                }
                if (charAtCheckPoint == StringConstants.CLOSE_BRACKET)
                {
                    return true;
                }
                if (charAtCheckPoint == StringConstants.CLOSE_PARENTHESIS)
                {
                    int indexOfPrecedingOpenParen = containingStatement.LastIndexOf(StringConstants.CLOSE_PARENTHESIS, priorLocation - 1);
                    int startOfFunctName = ParenthesisFunctions.getIndexOfOpeningParenthesis(containingStatement, indexOfPrecedingOpenParen);
                    if (startOfFunctName > 0 && IdentifierFunctions.isValidVariableOrMethodCharacter(containingStatement[startOfFunctName - 1]))
                    {
                        return true;
                    }
                }
            }
            // Also reached when the ampersand is at position 0, so '& x' gives true.
            if (containingStatement[priorLocation + 1] == ' ')
                return true; // a space after the ampersand indicates a binary operator
            return false;
        }

        /// <summary>
        /// Strips the ampersand before each whole-word Find through fixDoubleQualifyingAmpersands.
        /// Only if one was removed does it report unsupported cases: a type needing
        /// reference-to-pointer conversion is reported as a reference to a value type; otherwise a
        /// keyword type (typeText with leading asterisks trimmed) is reported as a reference to a
        /// variable.
        /// </summary>
        public static void FixReference(ref string containingStatement, string Find, string variableType, string typeText)
        {
            if (fixDoubleQualifyingAmpersands(ref containingStatement, Find))
            {
                if (CommonFunctions.requiresReferenceToPointerConversion(variableType))
                {
                    ConversionWarnings.flagErrorOnFailedCast(ErrorConstants.NoEquivalentToReferencesToValueTypes);
                }
                else if (typeText.Length > 0 && LanguageDefinitions.Source.isKeywordExcludingQualifierOrPointer(typeText.TrimStart(new char[] { '*' })))
                {
                    ConversionWarnings.flagErrorOnFailedCast(ErrorConstants.NoEquivalentToReferencesToVariables);
                }
            }
        }

        /// <summary>
        /// Ampersand counterpart of fixDoubleQualifyingAsterisks. It removes an '&amp;' before each
        /// whole-word Find, with no false-positive check, and returns true if any was removed;
        /// App.isForm makes it return false.
        /// </summary>
        private static bool fixDoubleQualifyingAmpersands(ref string containingStatement, string Find)
        {
            bool removedAny = false;
            int findIndex = -1;
            while ((findIndex = ExtensionMethods.indexOfWholeWord(containingStatement, Find, findIndex + 1, true)) > -1)
            {
                if (App.isForm)
                    return false;
                if (containingStatement.Length > findIndex - 1 && ExtensionMethods.previousNonWhitespaceChar(containingStatement, findIndex - 1) == StringConstants.AMPERSAND)
                {
                    int ampersandIndex = containingStatement.LastIndexOf(StringConstants.AMPERSAND, findIndex);
                    containingStatement = containingStatement.Remove(ampersandIndex, 1);
                    removeDoublyQualifyingCasts(ref containingStatement, ampersandIndex, Find);
                    removedAny = true;
                }
            }
            return removedAny;
        }
    }
}
