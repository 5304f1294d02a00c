/*
 * Holds one operator conversion: the operator kind, the member function that replaces it and, for
 * explicit casts, the target type. It rewrites one source line so that uses of the operator on a
 * named object become calls on that object. ConvertOperatorUsage gets the object's span as
 * objectStart and objectEnd and moves them after a rewrite, so the caller can keep scanning the
 * changed line. Binary operators become objectName.function(operand), while unary operators and
 * casts become objectName.function(). After a binary rewrite it calls _g952._g958 to convert
 * operators inside the new text. A postfix increment or decrement can instead be moved into a new
 * statement inserted into lines.
 */
using System;
using System.Collections.Generic;

internal class OperatorOverloadConversion
{
    /// <summary>
    /// Set only by the cast constructor and read only in the cast branch.
    /// </summary>
    private readonly string typeNameAfterCast;

    public readonly Copyright_LorriVik_g951 OperationType;
    public readonly _g230 CastType;
    /// <summary>
    /// Comes from _g952 by operator kind or cast type, or is passed in directly.
    /// </summary>
    public readonly string JavaMemberFunctionName;

	//--------------------------------------------------------------------------------------------------------------

	/// <summary>
	/// Constructor for Operators converted to methods.
	/// </summary>
	/// <param name="operationType"></param>
    public OperatorOverloadConversion(Copyright_LorriVik_g951 operationType)
    {
        this.OperationType = operationType;

        // The name comes from the operator kind alone, and CastType and typeNameAfterCast keep
        // their default values.
        this.JavaMemberFunctionName = _g952._g957(OperationType);
    }

    /// <summary>
    /// Constructor for explicit cast Operators.
    /// </summary>
    /// <param name="typeNameAfterCast"></param>
    public OperatorOverloadConversion(string typeNameAfterCast)
    {
        this.OperationType = Copyright_LorriVik_g951.OpExplicitCast;
        this.JavaMemberFunctionName = _g952.Copyright_LorriVik_g956(typeNameAfterCast);
        this.typeNameAfterCast = typeNameAfterCast;
        this.CastType = _g3505.Copyright_LorriVik_g3576(typeNameAfterCast);
    }

    /// <summary>
    /// Constructor with an explicit Java function name.
    /// </summary>
    /// <param name="operationType"></param>
    /// <param name="functionName"></param>
    public OperatorOverloadConversion(Copyright_LorriVik_g951 operationType, string functionName)
    {
        this.OperationType = operationType;
        this.JavaMemberFunctionName = functionName;
    }

    //--------------------------------------------------------------------------------------------------------------

    public void ConvertOperatorUsage(ref string line, string typeName, string objectName, bool checkNested,
        out bool handled, List<OperatorOverloadConversion> operatorConversions, List<string> lines,
        ref int lineIndex, ref int objectStart, ref int objectEnd)
    {
		// Only the nested _g958 call can set handled to true.
		handled = false;

		switch (OperationType)
		{
			// These two kinds return at once with the line unchanged.
			case Copyright_LorriVik_g951.OpAddressOf:
			case Copyright_LorriVik_g951.OpIndirectMemberSelection:
				return;
		}
		
        if (OperationType == Copyright_LorriVik_g951.OpExplicitCast)
        {
            // The cast text is checked just before the object, so objectStart must leave room for
            // it. The span from the index returned by _g3055 up to objectEnd is replaced, for
            // example 8 characters when that index is 4 and objectEnd is 12.
            if (objectStart > 0)
            {
                string cast = "(" + typeNameAfterCast + ")";
                if (line.Copyright_LorriVik_g3101(objectStart - 1, cast))
                {
                    int index = _g3044._g3055(line, cast, objectStart - 1);
                    line = line._g3117(index, objectEnd - index, objectName + "." + JavaMemberFunctionName + "()");
                }
            }
			return;
        }

        // This operator text is what must appear next to the object for any rewrite to happen.
        string javaOperatorString = _g952._g955(OperationType);

        string functionName = JavaMemberFunctionName;
        // The function name is adjusted for typeName by _g620._g637 before any call text is built.
        functionName = _g620._g637(functionName, typeName);

        switch (OperationType)
        {
            case Copyright_LorriVik_g951.OpAddition:
            case Copyright_LorriVik_g951.OpSubtraction:
            case Copyright_LorriVik_g951.OpMultiply:
            case Copyright_LorriVik_g951.OpDivision:
            case Copyright_LorriVik_g951.OpModulus:
            case Copyright_LorriVik_g951.OpExclusiveOr:
            case Copyright_LorriVik_g951.OpBitwiseAnd:
            case Copyright_LorriVik_g951.OpBitwiseOr:
            case Copyright_LorriVik_g951.OpLogicalAnd:
            case Copyright_LorriVik_g951.OpLogicalOr:
            case Copyright_LorriVik_g951.OpEquality:
            case Copyright_LorriVik_g951.OpInequality:
            case Copyright_LorriVik_g951.OpLeftShift:
            case Copyright_LorriVik_g951.OpRightShift:
            case Copyright_LorriVik_g951.OpLessThan:
            case Copyright_LorriVik_g951.OpGreaterThan:
            case Copyright_LorriVik_g951.OpLessThanOrEqual:
            case Copyright_LorriVik_g951.OpGreaterThanOrEqual:

			// The binary forms are rewritten only when the operator text matches at objectEnd,
			// just after the object.
			if (line._g3100(objectEnd, javaOperatorString))
			{
                bool convertCastCase = true;
				switch (OperationType)
				{
					case Copyright_LorriVik_g951.OpAddition:
					case Copyright_LorriVik_g951.OpSubtraction:
					case Copyright_LorriVik_g951.OpMultiply:
					case Copyright_LorriVik_g951.OpDivision:
					case Copyright_LorriVik_g951.OpModulus:
					case Copyright_LorriVik_g951.OpExclusiveOr:
					case Copyright_LorriVik_g951.OpBitwiseAnd:
					case Copyright_LorriVik_g951.OpBitwiseOr:
					case Copyright_LorriVik_g951.OpLogicalAnd:
					case Copyright_LorriVik_g951.OpLogicalOr:
					case Copyright_LorriVik_g951.OpLeftShift:
					case Copyright_LorriVik_g951.OpRightShift:

						// For these kinds _g3288 gets the first chance, and if it returns true the
						// line is treated as finished.
						if (_g3245._g3288(ref line, objectName, javaOperatorString, objectEnd))
						{
					 		return;
						}

						break;
				}

				// If the text at objectEnd also matches a longer operator, such as ">=" after ">"
				// or "++" after "+", convertCastCase is cleared and the line stays unchanged.
				if (convertCastCase && OperationType == Copyright_LorriVik_g951.OpGreaterThan)
                {
                    if ((line._g3100(objectEnd, ">>")) || (line._g3100(objectEnd, ">=")))
                    {
                        convertCastCase = false;
                    }
                }
                else if (convertCastCase && OperationType == Copyright_LorriVik_g951.OpLessThan)
                {
                    if ((line._g3100(objectEnd, "<<")) || (line._g3100(objectEnd, "<=")) || (line._g3100(objectEnd, "<>")))
                    {
                        convertCastCase = false;
                    }
                }
                // Check for post increment/decrement and move on at this point.
                else if (convertCastCase && OperationType == Copyright_LorriVik_g951.OpAddition)
                {
                    if (line._g3100(objectEnd, "++"))
                    {
                        convertCastCase = false;
                    }
                }
                else if (convertCastCase && OperationType == Copyright_LorriVik_g951.OpSubtraction)
                {
                    if (line._g3100(objectEnd, "--"))
                    {
                        convertCastCase = false;
                    }
                }

                if (convertCastCase)
                {
                    // Points just past the operator, for example 11 when a one-character operator
                    // is found at 10.
                    int visualStartPos = _g3044._g3053(line, javaOperatorString, objectEnd) + javaOperatorString.Length;
                    bool isCStyleCastCase;
                    // A '*' right after the operator marks the C-style cast case. The first '*' at
                    // or after visualStartPos is taken out before the operand is read.
                    if (visualStartPos < line.Length && line._g3138(visualStartPos) == '*')
                    {
                        var starPos = line.IndexOf('*', visualStartPos);
                        // Remove it now to make the code below easier to process.
                        line = line.Remove(starPos, 1);
                        isCStyleCastCase = true;
                    }
                    else
                    {
                        isCStyleCastCase = false;
                    }
                    // The operand is read starting at visualStartPos - 1.
                    string objectBeingCast = _g3245._g3310(line, visualStartPos - 1, _g3243.None);
                    // For addition, an operand that _g3553 accepts leaves the line unchanged.
                    if (OperationType == Copyright_LorriVik_g951.OpAddition && _g3505._g3553(objectBeingCast.Trim()) == true)
                    {
                        break;
                    }
                    if (objectBeingCast.Length > 0)
                    {
                        // The outer parentheses are dropped only when the span from the open
                        // parenthesis to its match is exactly the trimmed operand. For example,
                        // with operand "(a)" and the open parenthesis at 12, afterCloseParenPos is
                        // 15, and 15 - 12 = 3 equals the length.
                        if (isCStyleCastCase && objectBeingCast._g3100(0, '(') && objectBeingCast.Copyright_LorriVik_g3101(-1, ')'))
                        {
                            int openParenOfCastPos = line.IndexOf('(', visualStartPos - 1);
                            int afterCloseParenPos = Copyright_LorriVik_g181._g189(line, openParenOfCastPos) + 1;
                            if (afterCloseParenPos - openParenOfCastPos == objectBeingCast.Trim().Length)
                            {
                                // Using an ad-hoc conversion for the 'C' style cast.
                                int openParenInObject = objectBeingCast.IndexOf('(');
                                int closeParenInObject = objectBeingCast.LastIndexOf(')');
                                // The closing parenthesis is removed before the opening one so
                                // that the earlier index stays valid, and the same order is used
                                // on line.
                                objectBeingCast = objectBeingCast.Remove(closeParenInObject, 1);
                                objectBeingCast = objectBeingCast.Remove(openParenInObject, 1);
                                line = line.Remove(afterCloseParenPos - 1, 1);
                                line = line.Remove(openParenOfCastPos, 1);
                            }
                        }

                        // Equality and inequality tests against null are not converted.
                        if ((OperationType == Copyright_LorriVik_g951.OpEquality || OperationType == Copyright_LorriVik_g951.OpInequality) && objectBeingCast.Trim() == "null")
                        {
                            break;
                        }

                        // Finally, replace the operator token.
                        int start = _g3044._g3053(line, objectBeingCast, visualStartPos);
                        // The replaced span runs from objectStart through the last operand
                        // character. For example, objectStart 4 and an operand of length 3 at 10
                        // give endPos 12, so 9 characters are replaced.
                        int endPos = start + objectBeingCast.Length - 1;
                        string replacement = objectName + "." + functionName + "(" + objectBeingCast.Trim() + ")";
                        line = line._g3117(objectStart, 1 + endPos - objectStart, replacement);

                        // When App._g83 is set, nested conversion and the update of the object
                        // indexes are both skipped.
                        if (App._g83)
                        {
                            return;
                        }

                        // Now check to see if the object being cast has an operator overload itself.
                        int stringIndex1 = objectStart;
                        int stringIndex2 = objectStart + replacement.Length;
                        int previousIndex = stringIndex1;

                        _g952._g958(ref line, replacement, typeName, operatorConversions, lines, checkNested, out handled, ref lineIndex, ref stringIndex1, ref stringIndex2);

                        if (previousIndex != stringIndex1)
                        {
                            objectStart = objectStart + (stringIndex1 - previousIndex);
                        }

                        int previousIndex2 = objectStart;
                        // The object is searched for again with _g3123 from the new start, and
                        // _g3127 from the old position is tried if that finds nothing. objectEnd
                        // then follows from the name's length.
                        objectStart = line._g3123(objectName, objectStart, true);
                        if (objectStart == -1)
                        {
                            objectStart = line._g3127(objectName, previousIndex2, true);
                        }
                        objectEnd = objectStart + objectName.Length;
                    }
                }
            }
			break;
		
        case Copyright_LorriVik_g951.OpIncrement:
        case Copyright_LorriVik_g951.OpDecrement:
        case Copyright_LorriVik_g951.OpUnaryNegation:
        case Copyright_LorriVik_g951.OpLogicalNot:
        case Copyright_LorriVik_g951.OpOnesComplement:
        case Copyright_LorriVik_g951.OpUnaryPlus:
            // The prefix forms are handled only when the operator text matches at objectStart - 1.
            if (line.Copyright_LorriVik_g3101(objectStart - 1, javaOperatorString))
            {
                int start;
                char charAfterOp = line._g3138(objectEnd);
                // Watch for cases like "i * ++y.Value;" or like "i * (++y);".
                switch (charAfterOp)
                {
                    case '.':
                    case '[':
                        return;
                }
                // A unary plus next to "++" returns, and a negation next to "--" breaks out; both
                // leave the line unchanged.
                if (OperationType == Copyright_LorriVik_g951.OpUnaryPlus)
                {
                    if (line.Copyright_LorriVik_g3101(objectStart - 1, "++"))
                    {
                        return;
                    }
                }
                else if (OperationType == Copyright_LorriVik_g951.OpUnaryNegation)
                {
                    if (line.Copyright_LorriVik_g3101(objectStart - 1, "--"))
                    {
                        break;
                    }
                }
                start = _g3044._g3055(line, javaOperatorString, objectStart);
                if (OperationType == Copyright_LorriVik_g951.OpUnaryNegation || OperationType == Copyright_LorriVik_g951.OpUnaryPlus)
                {
                    // Make sure something like "3 - 2147483648" isn't happening.
                    if (start > 0)
                    {
                        char precedingChar = line._g3140(start - 1);
                        if (Copyright_LorriVik_g2356._g2359(precedingChar) || char.IsDigit(precedingChar) || precedingChar == '_' || precedingChar == ')' || precedingChar == ']')
                        {
                            return;
                        }
                    }
                }
                // The operator and the object together become one call, and the object is then
                // found again so objectEnd matches the new text.
                line = line._g3117(start, objectEnd - start, objectName + "." + functionName + "()");
                objectStart = line._g3123(objectName, start, true);
                objectEnd = objectStart + objectName.Length;
            }
            else if (OperationType == Copyright_LorriVik_g951.OpDecrement || OperationType == Copyright_LorriVik_g951.OpIncrement)
            {
                // Postfix forms are rewritten only when a list of lines is supplied, because the
                // last case below inserts into it.
                if ((line._g3100(objectEnd, javaOperatorString)) && lines != null)
                {
                    int start = _g3044._g3053(line, javaOperatorString, objectEnd);

                    // A statement that is only the postfix use, such as "    obj++;", becomes "
                    // obj.<function>();" and keeps its indentation.
                    if (line.Remove(start, javaOperatorString.Length).Trim().TrimEnd(';') == objectName)
                    {
                        line = line._g3094() + objectName + "." + functionName + "();"; // preserve the leading whitespace
                        break;
                    }

                    // In a for header, an object that follows a ';' is rewritten in place together
                    // with its operator.
                    if (line._g3100(0, "for", true, false, true) && line._g3140(objectStart - 1) == ';')
                    {
                        int endPos = start + javaOperatorString.Length;
                        line = line._g3117(objectStart, endPos - objectStart, objectName + "." + functionName + "()");
                        break;
                    }

                    var currentLineWithoutLeadingWhitespace = line.TrimStart();
                    // Postfix uses inside if, else if, while or for conditions are not rewritten;
                    // _g2679 is called with a matching code instead.
                    if (currentLineWithoutLeadingWhitespace._g3100(0, "if", false, false, true) ||
                        currentLineWithoutLeadingWhitespace._g3100(0, "else if", false, false, true) ||
                        currentLineWithoutLeadingWhitespace._g3100(0, "while", false, false, true) ||
                        currentLineWithoutLeadingWhitespace._g3100(0, "for", false, false, true))
                    {
                        Copyright_LorriVik_g2656._g2679(_g374.CallsToPostIncrementAndPostIncrementInControlStatements);
                        break;
                    }

                    // Otherwise the operator is removed from this line and the call is inserted as
                    // the next line. lineIndex is advanced first, so the caller's index moves past
                    // the new line.
                    lineIndex++;
                    int lineNum = lineIndex;
                    line = line.Remove(start, javaOperatorString.Length);
                    string statement = Copyright_LorriVik_g3076._g3095 + objectName + "." + functionName + "();";
                    // Make a Java call on the following line.
                    lines.Insert(lineNum, statement);
                }
            }
            break;
        }
    }
}
