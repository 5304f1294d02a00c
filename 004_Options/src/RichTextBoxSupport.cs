/*
 * Rewrites single lines of C#, Java or C++ source into Python, with the App flags choosing the
 * source language where the rules differ. It converts casts, null and this comparisons, integer
 * division and modulo, logical and ternary operators, increments, print calls,
 * switch/case/default, and for loops. Most methods take the line by ref and edit it in place,
 * using StringSearch, Parens and ConversionHelper to find operators and the expression boundaries
 * around them. Some methods also edit the surrounding list of lines: they insert pass, move case
 * labels, or overwrite lines with "ignore". Switch handling shares state through the SwitchBlock
 * on top of the stack: ConvertCaseStatement fills caseConditions and pendingConditions, and
 * ConvertDefaultStatement later reads them, so the cases of a switch must be converted before its
 * default. Long scanning loops return early when App.STOP_SEARCH is set.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class RichTextBoxSupport
{
	/// <summary>
	/// Marker name for print calls. ConvertPrintCalls renames it to print, and
	/// ExtractAssignmentsWithinExpressions looks for it followed by "(" so that an end = keyword
	/// argument is not treated as an assignment.
	/// </summary>
	public const string PYTHON_PRINT = "python_print";

	public const string UNKNOWN_TYPE_HINT = "Dorbevo type hint: ";

	public const string PART_OF_KEY = "_";

	public const string STATIC_INITIALIZER = "_static_initializer";

	// Allow variables to have the same name as a package
	public static void AddRestrictedVarsToReserved(HashSet<string> reserved)
	{
		// Adds nothing unless the option is on and the settings list exists; HashSet.Add ignores
		// duplicates, so calling this more than once leaves the set unchanged.
		if (Options.Instance.RESTRICTED_VARS_AS_NEW_VAR_NAMES && AppSettings.Instance.ReservedKeywords != null)
		{
			foreach (string lk in AppSettings.Instance.ReservedKeywords)
			{
				reserved.Add(lk);
			}
		}
	}

	/// <summary>
	/// Same rule as the overload above, but with a caller-supplied list; a null list adds nothing.
	/// </summary>
	public static void AddRestrictedVarsToReserved(HashSet<string> reserved, List<string> extraReserved)
	{
		if (Options.Instance.RESTRICTED_VARS_AS_NEW_VAR_NAMES && extraReserved != null)
		{
			foreach (string lk in extraReserved)
			{
				reserved.Add(lk);
			}
		}
	}

	/// <summary>
	/// Prepends one TypeVar assignment for each name in restrictedUsedAsTypeArg, then calls Reset
	/// on restrictedTypeArgs. Each Insert(0) places the newest line on top, so the names come out
	/// in reverse order of iteration. For T1 then T2 the builder starts with T2 = TypeVar("T2"),
	/// then T1 = TypeVar("T1"), then a blank line, then the earlier text.
	/// </summary>
	public static void AddTypeVarDeclarations(CodeConverter.ClassContext cdc, StringBuilder typeVarDeclarations)
	{
		if (Options.Instance.RESTRICTED_VARS_AS_NEW_VAR_NAMES && cdc.restrictedUsedAsTypeArg.Count > 0)
		{
			// The line break is inserted first so that every later Insert(0) pushes it down; it
			// ends up as the blank line separating the declarations from the existing content.
			typeVarDeclarations.Insert(0, "\r\n");

			foreach (string lk in cdc.restrictedUsedAsTypeArg)
			{
				typeVarDeclarations.Insert(0, lk + " = TypeVar(\"" + lk + "\")\r\n");
			}
			cdc.restrictedTypeArgs.Reset();
		}
	}

	/// <summary>
	/// Turns a switch header into a match header: the keyword is replaced, the parentheses around
	/// the subject are dropped and a colon is appended. The line must contain a "(" that is not at
	/// index 0. Trace: "switch(x)" becomes "match(x)", then a space is inserted, giving "match (x)"
	/// with the paren at 6. The ")" at 8 is removed, then the "(" is removed because a space
	/// precedes it, giving "match x:".
	/// </summary>
	public static void ConvertSwitchStatement(ref string code)
	{
		code = StringSearch.Replace(code, Keyword.SWITCH, "match", false, false, true);
		//Add parentheses:
		int parenOpen = code.IndexOf('(');
		//check for no space before paren:
		if (code[parenOpen - 1] != ' ')
		{
			code = code.Insert(parenOpen, " ");
			// Keeps parenOpen on the "(" after the inserted space shifted it right by one.
			parenOpen++;
		}
		// The closing paren is found before anything is removed, so both indices still refer to
		// the same text.
		int parenClose = Parens.FindClosing(code, parenOpen);
		//Remove )
		code = code.Remove(parenClose, 1);
		//remove or replace ( char:
		if (code[parenOpen - 1] == ' ')
		{
			code = code.Remove(parenOpen, 1);
		}
		else
		{
			code = StringExtensions.ReplaceCharAt(code, parenOpen, ' ');
		}
		code = code + ":";
	}

	/// <summary>
	/// Computes the indent for a converted line from the count of enclosing blocks, adjusted for
	/// switches. In match mode every switch on the stack that became a match adds one level,
	/// because a match needs a level for its case lines and another for their bodies. With 3 blocks
	/// and one match switch, a case or default line gets 3 levels. A body line gets 4, or 3 while
	/// inCaseLabel is set, or 2 when outdentBody is set.
	/// </summary>
	public static string GetIndentation(string line, CodeConverter.ClassContext cdc)
	{
		if (Options.Instance.USE_MATCH_STATEMENTS)
		{
			if (cdc.switchBlocks.Count > 0)
			{
				int matchCount = 0;
				// Counts every match-style switch on the stack, not only the innermost one,
				// because each nested match adds its own extra level.
				foreach (SwitchBlock block in cdc.switchBlocks.ToArray())
				{
					if (block.isMatch)
					{
						matchCount++;
					}
				}
				// A case or default label sits one level above the case body.
				if (StringSearch.MatchesAt(line, 0, Keyword.CASE, true, false, true) || StringExtensions.RemoveSpaces(line) == Keyword.DEFAULT + ":")
				{
					return StringSearch.IndentString(cdc.blocks.Count + matchCount - 1);
				}

				SwitchBlock current = cdc.switchBlocks.Peek();
				if (current.isMatch)
				{
					if (current.outdentBody)
					{
						return StringSearch.IndentString(cdc.blocks.Count + matchCount - 2);
					}
					if (current.inCaseLabel)
					{
						return StringSearch.IndentString(cdc.blocks.Count + matchCount - 1);
					}
					return StringSearch.IndentString(cdc.blocks.Count + matchCount);
				}
				// A non-match switch on top of the stack whose body is flagged outdentBody loses
				// one level, as in the non-match-mode path below.
				if (cdc.switchBlocks.Count > 0 && current.outdentBody)
				{
					return StringSearch.IndentString(cdc.blocks.Count - 1);
				}
				return StringSearch.IndentString(cdc.blocks.Count);
			}
			return StringSearch.IndentString(cdc.blocks.Count);
		}
		// Outside match mode only the innermost switch matters: its outdentBody flag removes one
		// level from the block depth.
		if (cdc.switchBlocks.Count > 0 && cdc.switchBlocks.Peek().outdentBody)
		{
			return StringSearch.IndentString(cdc.blocks.Count - 1);
		}
		return StringSearch.IndentString(cdc.blocks.Count);
	}

	/// <summary>
	/// Removes generic type argument lists whose closing "&gt;" is on the same line and is directly
	/// followed by "(", ".", ")" or "[", so "new List&lt;int&gt;()" becomes "new List()". A "&lt;"
	/// with no match on the line, or whose match ends the line, is left alone, which keeps
	/// comparisons untouched.
	/// </summary>
	public static void ConvertGenericContainers(ref string line)
	{
		int containerIndex = -1;

		while ((containerIndex = StringSearch.FindIndex(line, '<', containerIndex + 1)) > -1)
		{
			//Check if closing bracket is on same line:
			int containerEnd = Parens.FindClosingAngle(line, containerIndex);
			// containerEnd < Length - 1 guarantees there is a character after the ">" to inspect.
			if (containerEnd > -1 && containerEnd < line.Length - 1)
			{
				char nextChar = StringSearch.CharAt(line, containerEnd + 1);
				if (nextChar == '(')
				{
					// For C++ input, the angle brackets after const_cast and reinterpret_cast are
					// kept, because they carry the target type of the cast rather than a generic
					// argument list.
					if (!App.CPLUSPLUS_TO_PYTHON_CONVERTER || !StringSearch.MatchesBefore(line, containerIndex - 1, "const_cast", true, false, true) && !StringSearch.MatchesBefore(line, containerIndex - 1, "reinterpret_cast", true, false, true))
					{
						// The removed range runs from the "<" through the matching ">" inclusive,
						// hence the length 1 + containerEnd - containerIndex.
						line = line.Remove(containerIndex, 1 + containerEnd - containerIndex);
					}
				}
				else if (nextChar == '.' || nextChar == ')' || nextChar == '[')
				{
					line = line.Remove(containerIndex, 1 + containerEnd - containerIndex);
				}
			}
		}
	}

	/// <summary>
	/// Turns &amp;&amp; and || into and and or, then the "!" operator into not. The follow-up
	/// replacements collapse the doubled spaces left when the operator already had spaces around
	/// it, so "a &amp;&amp; b" first becomes "a  and  b" and ends as "a and b".
	/// </summary>
	public static void ConvertLogicalOperators(ref string line)
	{
		line = StringSearch.Replace(line, "&&", " and ", true, false, true);
		line = StringSearch.Replace(line, "  and", " and", true, false, true);
		line = StringSearch.Replace(line, "and  ", "and ", true, false, true);
		line = StringSearch.Replace(line, "||", " or ", true, false, true);
		line = StringSearch.Replace(line, "  or", " or", true, false, true);
		line = StringSearch.Replace(line, "or  ", "or ", true, false, true);

		// Joining "! x" into "!x" makes the operand start right after the "!", so the "(" check
		// and the ExpressionAfter lengths below line up.
		line = StringSearch.Replace(line, "! ", "!", true, false, true);

		int idx = -1;
		while ((idx = StringSearch.FindIndex(line, '!', idx + 1)) > -1)
		{
			// A "!" directly before "(" only needs the word swapped, since the parenthesized
			// operand already delimits it: "!(a)" becomes "not(a)".
			if (line[idx + 1] == '(')
			{
				line = StringExtensions.ReplaceCharAt(line, idx, "not");
				continue;
			}

			// The operand's extent decides how the not is wrapped. expressionEnd is the index of
			// the operand's last character, assuming ExpressionAfter returns the operand without
			// leading text.
			string negatedExpression = ConversionHelper.ExpressionAfter(line, idx, PrecedenceLevel.None);
			if (negatedExpression.Length > 0)
			{
				int expressionEnd = idx + negatedExpression.Length;

				//If the expression is at the end...
				if (expressionEnd == line.Length - 1 || (expressionEnd == line.Length - 2 && line[line.Length - 1] == ';' || expressionEnd == line.Length - 2 && line[line.Length - 1] == ':'))
				{
					line = StringExtensions.ReplaceCharAt(line, idx, "not ");
				}
				//if directly within parentheses:
				else if (idx > 0 && line[idx - 1] == '(' && Parens.FindClosing(line, idx - 1) == expressionEnd + 1)
				{
					line = StringExtensions.ReplaceRange(line, idx, 1 + expressionEnd - idx, "not " + negatedExpression.Trim());
				}
				//if followed by and/or:
				else if (expressionEnd < line.Length - 1 && (StringSearch.MatchesAt(line, expressionEnd + 1, "and", true, false, true) || StringSearch.MatchesAt(line, expressionEnd + 1, "or", true, false, true)))
				{
					line = StringExtensions.ReplaceRange(line, idx, 1 + expressionEnd - idx, "not " + negatedExpression.Trim());
				}
				else
				{
					// Everywhere else the negation is wrapped as "(not expr)", because Python's
					// not has lower precedence than comparisons and arithmetic, unlike "!".
					line = StringExtensions.ReplaceRange(line, idx, 1 + expressionEnd - idx, "(not " + negatedExpression.Trim() + ")");
				}
			}
		}
	}

	/// <summary>
	/// Finds assignments used inside expressions and turns them into assignment expressions (":=")
	/// when the option allows it; otherwise it records a warning and stops. The "=" signs are
	/// scanned right to left, so an edit at one "=" only changes text at or after it and never
	/// moves the "=" signs still to be examined on its left. Example: "while ((n += 2) &lt; 10)"
	/// becomes "while ((n := n + 2) &lt; 10)".
	/// </summary>
	public static void ExtractAssignmentsWithinExpressions(ref string line, bool isPythonWhileHeader)
	{
		bool foundAssignment = false;
		bool foundAssignmentWithPrecedenceCaution = false;
		int equalsIndex = line.Length;
		// FindLastIndex searches backward from equalsIndex - 1, so each pass starts just left of
		// the previous "=".
		while ((equalsIndex = StringSearch.FindLastIndex(line, '=', equalsIndex - 1)) > -1)
		{
			bool isEmbedded = false;
			string possibleOperatorEqualSign = "";

			if (equalsIndex > 0)
			{
				//first check for == and !=
				if (line.Substring(equalsIndex - 1, 2) == "==" || line.Substring(equalsIndex - 1, 2) == "!=")
				{
					// Stepping back one more makes the next search start before the first
					// character of the pair, so the other "=" of "==" is never visited on its own.
					equalsIndex--;
					continue;
				}
				//Next check for =>
				if (StringSearch.CharAt(line, equalsIndex + 1) == '>')
				{
					continue;
				}

				// The two characters ending at the "=", such as "+=" or "a=", are what
				// IsCompoundAssignmentOperator tests later.
				possibleOperatorEqualSign = line.Substring(equalsIndex - 1, 2);

				int equalsParen;
				// Skips ":=", "<=" and ">=". For C#, any "=>" earlier on the line skips the "=".
				// For C# and C++, an "=" inside a round paren that IsInside reports as followed by
				// "=>" is skipped too.
				if (possibleOperatorEqualSign == ":=" || possibleOperatorEqualSign == "<=" || possibleOperatorEqualSign == ">=" || App.CSHARP_TO_PYTHON_CONVERTER && StringSearch.FindLastIndex(line, "=>", equalsIndex - 1, true) > -1 || (App.CPLUSPLUS_TO_PYTHON_CONVERTER || App.CSHARP_TO_PYTHON_CONVERTER) && (Parens.IsInside(line, equalsIndex, ParenType.Round, out equalsParen) && StringSearch.MatchesAt(line, equalsParen + 1, "=>", true, false, true)))
				{
					continue;
				}
			}

			// On a while or do line, every remaining "=" is part of the loop condition.
			if (StringSearch.MatchesAt(line, 0, "while", true, false, true) || StringSearch.MatchesAt(line, 0, "do", true, false, true))
			{
				isEmbedded = true;
			}
			else if (Parens.IsInside(line, equalsIndex, ParenType.Round))
			{
				// An "=" after a lambda keyword belongs to the lambda and is skipped.
				int anonymousMethodStart = StringSearch.FindWord(line, "lambda", 0, true);
				if (anonymousMethodStart > -1 && anonymousMethodStart < equalsIndex)
				{
					continue;
				}
				// Inside parentheses the "=" is embedded unless it follows "end" on a line that
				// has a PYTHON_PRINT call, which is the keyword argument of print.
				if (!StringSearch.MatchesBefore(line, equalsIndex - 1, "end", true, false, true) || StringExtensions.IndexOfOrdinal(line, PYTHON_PRINT + "(") <= -1)
				{
					isEmbedded = true;
				}
			}
			else if (StringSearch.MatchesAt(line, 0, "if", true, false, true))
			{
				isEmbedded = true;
			}
			else if (Parens.IsInside(line, equalsIndex, ParenType.Square))
			{
				//if within an array accessor, this is still embedded
				isEmbedded = true;
			}
			else if (foundAssignment)
			{
				if (!isPythonWhileHeader)
				{
					if (foundAssignmentWithPrecedenceCaution)
					{
						isEmbedded = true;
					}
					else if (IsCompoundAssignmentOperator(possibleOperatorEqualSign))
					{
						isEmbedded = true;
					}
				}
			}
			else
			{
				//found the first = for an assignment
				foundAssignment = true;
				if (IsCompoundAssignmentOperator(possibleOperatorEqualSign))
				{
					foundAssignmentWithPrecedenceCaution = true;
				}
			}

			if (isEmbedded)
			{
				if (Options.Instance.USE_ASSIGNMENT_EXPRESSIONS)
				{
					if (IsCompoundAssignmentOperator(possibleOperatorEqualSign))
					{
						// For a compound operator the target is read back and repeated: with "n +=
						// 2" the two characters "+=" are replaced by ":= n +", giving "n := n +
						// 2".
						string leftSide = ConversionHelper.ExpressionBefore(line, equalsIndex - 1, PrecedenceLevel.None).Trim();
						if (leftSide.Length > 0)
						{
							char extractedAssignToken = line[equalsIndex - 1];
							line = StringExtensions.ReplaceRange(line, equalsIndex - 1, 2, ":= " + leftSide + " " + extractedAssignToken);
						}
					}
					else
					{
						// A plain "=" becomes ":=" in place.
						line = StringExtensions.ReplaceCharAt(line, equalsIndex, ":=");
					}
				}
				else
				{
					// Returns on the first embedded assignment, so anything to its left is left
					// unconverted.
					Warnings.Add(WarningType.AssignmentsWithinExpressionsNotConverted);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Only these seven two-character operators count as compound; "^=", "&lt;&lt;=" and
	/// "&gt;&gt;=" are not in the set.
	/// </summary>
	private static bool IsCompoundAssignmentOperator(string op)
	{
		return op == "+=" || op == "-=" || op == "*=" || op == "/=" || op == "%=" || op == "&=" || op == "|=";
	}

	/// <summary>
	/// Converts C-style casts "(type)expr" into Python conversion calls or removes them. After a
	/// rewrite the loop continues at the same osta, so text that now starts there is scanned again,
	/// as with stacked casts. Examples: "(double)x" becomes "float(x)", and "(Foo) obj" becomes
	/// "obj".
	/// </summary>
	public static void ConvertParensStatement(ref string line)
	{
		int osta = 0;
		while ((osta = StringSearch.FindIndex(line, '(', osta)) > -1)
		{
			if (App.STOP_SEARCH)
			{
				return;
			}
			int close;
			string type, inner;
			if (StatementParser.TryExtractCast(ref line, osta, out close, out type, out inner))
			{
				// The end of the operand is searched for after the closing paren, so the replaced
				// range covers exactly "(type)" plus its operand.
				int longerEnd = StringExtensions.IndexOfOrdinal(line, inner, close) + inner.Length;

				switch (type)
				{
					case "bool":
					case "System.Boolean":
					case "Boolean":
						line = StringExtensions.ReplaceRange(line, osta, longerEnd - osta, "bool(" + inner.Trim() + ")");
						continue;
					case "float":
					case "double":
					case "Single":
					case "Double":
					case "System.Single":
					case "System.Double":
						line = StringExtensions.ReplaceRange(line, osta, longerEnd - osta, "float(" + inner.Trim() + ")");
						continue;
					case "String":
					case "string":
					case "System.String":
					case "str":
						line = StringExtensions.ReplaceRange(line, osta, longerEnd - osta, "str(" + inner.Trim() + ")");
						continue;
					case "byte":
					case "long":
					case "Byte":
					case "short":
					case "Int32":
					case "Int64":
					case "Int16":
					case "sbyte":
					case "SByte":
					case "int":
					case "System.Int32":
					case "System.Int64":
					case "System.Int16":
					case "System.SByte":
					case "System.Byte":
						// When the cast already sits directly inside an int( call, only the cast
						// text is removed: "int((long)x)" becomes "int(x)".
						if (StringSearch.MatchesBefore(line, osta - 1, "int(", true, false, true))
						{
							//just delete the cast
							line = line.Remove(osta, 1 + close - osta);
							continue;
						}
						// A char-typed operand cast to an integer type needs its code point, so
						// ord is used instead of int.
						if (TypeHelper.IsCharExpression(inner))
						{
							line = StringExtensions.ReplaceRange(line, osta, longerEnd - osta, "ord(" + inner.Trim() + ")");
							continue;
						}
						line = StringExtensions.ReplaceRange(line, osta, longerEnd - osta, "int(" + inner.Trim() + ")");
						continue;
					case "char":
					case "Char":
					case "System.Char":
					{
						string innerType, innerArray, innerRemainder;
						// For a char cast: an operand of a known integer type with nothing left
						// over becomes chr(...). An operand that parses as some other type keeps
						// its value and only loses the cast. An operand that does not parse
						// becomes chr(...) as well.
						if (TypeHelper.ProcessRawWords(inner, out innerType, out innerArray, out innerRemainder, false, false))
						{
							if (TypeHelper.IsIntegerType(innerType) && innerRemainder.Length == 0)
							{
								line = StringExtensions.ReplaceRange(line, osta, longerEnd - osta, "chr(" + inner.Trim() + ")");
								continue;
							}
							//just delete the cast
							line = line.Remove(osta, 1 + close - osta);
							continue;
						}
						line = StringExtensions.ReplaceRange(line, osta, longerEnd - osta, "chr(" + inner.Trim() + ")");
						continue;
					}
					default:
						// Unknown cast types are dropped together with one space after the ")", so
						// "(Foo) obj" leaves "obj" without a leading blank.
						if (close + 1 < line.Length && line[close + 1] == ' ')
						{
							line = line.Remove(close + 1, 1);
						}
						line = line.Remove(osta, 1 + close - osta);
						continue;
				}
			}
			// Moves on only when no cast starts at this "(".
			osta++;
		}
	}

	/// <summary>
	/// Turns == and != comparisons against the words null and then this into is and is not. Each
	/// token is found as a whole word; ReplaceObjectsWithComparisons updates the indices through
	/// ref, so the next search starts after the token's new position.
	/// </summary>
	public static void ConvertNullToPythonStandard(ref string line)
	{
		int firstInstance = -1;
		while ((firstInstance = StringSearch.FindWord(line, "null", firstInstance + 1, true)) > -1)
		{
			if (App.STOP_SEARCH)
			{
				return;
			}
			int finalNull = firstInstance + "null".Length;

			ReplaceObjectsWithComparisons(ref line, "null", ref firstInstance, ref finalNull);
		}
		int firstThisIndex = -1;
		while ((firstThisIndex = StringSearch.FindWord(line, "this", firstThisIndex + 1, true)) > -1)
		{
			if (App.STOP_SEARCH)
			{
				return;
			}
			int finalThis = firstThisIndex + "this".Length;

			ReplaceObjectsWithComparisons(ref line, "this", ref firstThisIndex, ref finalThis);
		}
	}

	/// <summary>
	/// Tries one operator in both orientations, "null == x" and "x == null". The line and indices
	/// are saved first, and the finally block restores them unless a replacement was committed.
	/// Early returns therefore also discard any spaces already inserted around the operator.
	/// </summary>
	private static void FindOrDo(ref string line, string token, string op, string replace, ref int firstInstance, ref int finalNull)
	{
		int opLength = op.Length;
		string linefail = line;
		bool successful = false;
		int firstIndexFail = firstInstance;
		int finalIndexFail = finalNull;

		try
		{
			//token followed by the operator: "null == x"
			if (finalNull < line.Length && StringSearch.MatchesAt(line, finalNull, op, true, true, true))
			{
				int opWCheck = StringExtensions.IndexOfOrdinal(line, op, finalNull);
				// Ensures a space on each side of the operator; opWCheck is moved past a space
				// inserted before it.
				if (line[opWCheck - 1] != ' ')
				{
					line = line.Insert(opWCheck, " ");
					opWCheck++;
				}
				if (opWCheck < line.Length - opLength && line[opWCheck + opLength] != ' ')
				{
					line = line.Insert(opWCheck + opLength, " ");
				}

				string theAssign = ConversionHelper.ExpressionAfter(line, opWCheck + opLength - 1, PrecedenceLevel.None).Trim();
				if (theAssign.Length == 0)
				{
					return;
				}
				string theAssignType, arrayPart, remainder;
				// If the other side is a value of a primitive type, the comparison is kept as a
				// value comparison.
				if (TypeHelper.ProcessRawWords(theAssign, out theAssignType, out arrayPart, out remainder, false, false) && arrayPart.Length == 0 && remainder.Length == 0 && TypeHelper.IsPrimitiveType(theAssignType))
				{
					return;
				}

				if (firstInstance > 0)
				{
					char prevChar = StringSearch.PreviousNonBlankChar(line, firstInstance - 1);
					// A preceding operator character means the token belongs to a larger
					// expression, so the == does not compare the token alone.
					if (PRECEDING_OPERATOR_CHARS.Contains(prevChar))
					{
						return;
					}
				}

				string identifier = ConversionHelper.GetIdentifier(theAssign);
				// A type with its own equality overload must keep ==, because is would bypass that
				// overload.
				if (identifier.Length > 0 && SymbolTable.Instance.HasEqualityOverload(identifier))
				{
					return;
				}

				successful = true;
				if (replace.Length > 0)
				{
					line = StringExtensions.ReplaceRange(line, opWCheck, opLength, replace);
				}

				// Prepends not before the token. This branch only runs when the replacement is not
				// "is not"; ReplaceObjectsWithComparisons always passes "is not" for !=.
				if (op == "!=" && replace != "is not")
				{
					string replaceNot = "not " + token;
					int lengthDiff = "not ".Length;
					line = StringExtensions.ReplaceRange(line, firstInstance, token.Length, replaceNot);
					firstInstance = firstInstance + lengthDiff;
					finalNull = finalNull + lengthDiff;
				}
			}

			//operator followed by the token: "x == null"
			if (StringSearch.MatchesBefore(line, firstInstance - 1, op, true, true, true))
			{
				int theEnd = StringExtensions.LastIndexOfOrdinal(line, op, firstInstance);
				//bail out if the token is followed by a . or an array accessor:
				char nullToken;
				if (finalNull < line.Length)
				{
					nullToken = StringSearch.CharAt(line, finalNull);
					// A token followed by "." or "[" is only the start of an operand, as in
					// this.field, so no change is made.
					if (nullToken == '.' || nullToken == '[')
					{
						return;
					}
				}

				//add space before operator
				if (theEnd > 0 && line[theEnd - 1] != ' ')
				{
					line = line.Insert(theEnd, " ");
					theEnd++;
					firstInstance = firstInstance + 1;
					finalNull = finalNull + 1;
				}

				string theAssign = ConversionHelper.ExpressionBefore(line, theEnd - 1, PrecedenceLevel.None).Trim();
				string theAssignType, arrayPart, remainder;
				if (TypeHelper.ProcessRawWords(theAssign, out theAssignType, out arrayPart, out remainder, false, false) && arrayPart.Length == 0 && remainder.Length == 0 && TypeHelper.IsPrimitiveType(theAssignType))
				{
					return;
				}
				int castClose;
				string castType, castInner;
				// A left side that is a cast to a primitive type is also a value comparison and is
				// left as is.
				if (StringExtensions.ContainsChar(theAssign, '(') && StatementParser.TryExtractCast(ref theAssign, 0, out castClose, out castType, out castInner) && TypeHelper.IsPrimitiveType(castType))
				{
					return;
				}
				//check that there is a space after the operator
				if (line[theEnd + opLength] != ' ')
				{
					line = line.Insert(theEnd + opLength, " ");
					firstInstance = firstInstance + 1;
					finalNull = finalNull + 1;
				}

				if (token != "null")
				{
					string identifier = ConversionHelper.GetIdentifier(theAssign);
					if (identifier.Length > 0 && SymbolTable.Instance.HasEqualityOverload(identifier))
					{
						return;
					}
				}

				successful = true;
				if (replace.Length > 0)
				{
					line = StringExtensions.ReplaceRange(line, theEnd, opLength, replace);
					// Shifts the token indices by the change in length. "==" to "is" changes
					// nothing, while "!=" to "is not" moves them by 4, so "x != null" becomes "x
					// is not null" with null 4 places further right.
					int diffSp;
					if (replace.Length > opLength)
					{
						diffSp = replace.Length - opLength;
					}
					else
					{
						diffSp = opLength - replace.Length;
					}
					firstInstance = firstInstance + diffSp;
					finalNull = finalNull + diffSp;
				}

				if (op == "!=")
				{
					if (replace != "is not")
					{
						// Negates the left operand instead of the operator; like the branch above,
						// this is only reached when the replacement is not "is not".
						int replaceNot = StringSearch.FindLastIndex(line, theAssign, theEnd, true);
						line = StringExtensions.ReplaceRange(line, replaceNot, theAssign.Length, "not " + theAssign);
						int lengthDiff = "not ".Length;
						firstInstance = firstInstance + lengthDiff;
						finalNull = finalNull + lengthDiff;
					}
				}
			}
		}
		finally
		{
			// Rolling back on failure keeps each attempt all-or-nothing.
			if (!successful)
			{
				line = linefail;
				firstInstance = firstIndexFail;
				finalNull = finalIndexFail;
			}
		}
	}

	public static void ReplaceObjectsWithComparisons(ref string line, string token, ref int firstInstance, ref int finalNull)
	{
		// Returns before either attempt when the line has no == or != at all.
		if (StringExtensions.IndexOfOrdinal(line, "==") == -1 && StringExtensions.IndexOfOrdinal(line, "!=") == -1)
		{
			return;
		}
		// == is tried before !=; both calls share the same ref indices, so the second sees the
		// positions left by the first.
		FindOrDo(ref line, token, "==", "is", ref firstInstance, ref finalNull);
		FindOrDo(ref line, token, "!=", "is not", ref firstInstance, ref finalNull);
	}

	/// <summary>
	/// Keeps the integer division of the source language. A "/" whose operands are both known
	/// integral types becomes math.trunc(a / float(b)), which truncates toward zero: -7 / 2 gives
	/// math.trunc(-3.5) = -3, while Python's -7 // 2 is -4. Explicit float or double operands
	/// become float(...) and true division remains. If either type is unknown, only a warning is
	/// added.
	/// </summary>
	public static void ConvertDivisions(ref string line)
	{
		int currentIndexOfOperator = -1;
		while ((currentIndexOfOperator = StringSearch.FindIndex(line, '/', currentIndexOfOperator + 1)) > -1)
		{
			if (App.STOP_SEARCH)
			{
				return;
			}

			// For "/=" the whole line is rebuilt as an assignment further down.
			bool divideAssignOperation = currentIndexOfOperator + 1 < line.Length && line[currentIndexOfOperator + 1] == '=';

			// The numerator is the expression just left of the "/"; with none, as for a leading
			// "/", the operator is skipped.
			string precedingIntExpr = ConversionHelper.ExpressionBefore(line, currentIndexOfOperator, PrecedenceLevel.None).Trim();
			if (precedingIntExpr.Length == 0)
			{
				continue;
			}

			int startIntExpr = StringExtensions.LastIndexOfOrdinal(line, precedingIntExpr, currentIndexOfOperator);

			// A "(float)" or "(double)" cast on the numerator already makes the division real, so
			// only the cast is rewritten.
			if (StringExtensions.StartsWithOrdinal(precedingIntExpr, "(float)"))
			{
				string exprMath = precedingIntExpr.Substring("(float)".Length).TrimStart();
				string convertExpr = "float(" + exprMath + ")";
				line = StringExtensions.ReplaceRange(line, startIntExpr, precedingIntExpr.Length, convertExpr);
				continue;
			}
			else if (StringExtensions.StartsWithOrdinal(precedingIntExpr, "(double)"))
			{
				string exprMath = precedingIntExpr.Substring("(double)".Length).TrimStart();
				string convertExpr = "float(" + exprMath + ")";
				line = StringExtensions.ReplaceRange(line, startIntExpr, precedingIntExpr.Length, convertExpr);
				continue;
			}
			else if (StringExtensions.StartsWithOrdinal(precedingIntExpr, "Float.parseFloat(") || StringExtensions.StartsWithOrdinal(precedingIntExpr, "Double.parseDouble(") || StringExtensions.StartsWithOrdinal(precedingIntExpr, "Float.valueOf(") || StringExtensions.StartsWithOrdinal(precedingIntExpr, "Double.valueOf("))
			{
				// Only when the parse call's closing paren ends the expression is the method name
				// swapped: "Float.parseFloat(s)" becomes "float(s)".
				if (Parens.FindClosing(precedingIntExpr, precedingIntExpr.IndexOf('(')) == precedingIntExpr.Length - 1)
				{
					int methodParenStart = line.IndexOf('(', startIntExpr);
					line = StringExtensions.ReplaceRange(line, startIntExpr, methodParenStart - startIntExpr, "float");
					continue;
				}
			}

			//numerator: only integral or unknown types are of interest
			bool numeratorUnknown;
			string numeratorType, numeratorArray, numeratorRemainder;
			if (TypeHelper.ProcessRawWords(precedingIntExpr, out numeratorType, out numeratorArray, out numeratorRemainder, false, false))
			{
				numeratorUnknown = false;
				// A known numerator type that is not integral cannot cause integer division.
				if (!TypeHelper.IsIntegralType(numeratorType))
				{
					continue;
				}
			}
			else
			{
				numeratorUnknown = true;
			}

			string followingIntExpr;
			// For "/=", the denominator starts after the "=".
			if (line[currentIndexOfOperator + 1] == '=')
			{
				followingIntExpr = ConversionHelper.ExpressionAfter(line, currentIndexOfOperator + 1, PrecedenceLevel.None).Trim();
			}
			else
			{
				followingIntExpr = ConversionHelper.ExpressionAfter(line, currentIndexOfOperator, PrecedenceLevel.None).Trim();
			}
			if (followingIntExpr.Length == 0)
			{
				continue;
			}

			// Outer parentheses are stripped only for the type checks; the replacement still spans
			// the original operand text.
			string denominator = ConversionHelper.StripOuterParens(followingIntExpr);
			int startDenominator = StringExtensions.IndexOfOrdinal(line, followingIntExpr, currentIndexOfOperator);

			if (StringExtensions.StartsWithOrdinal(denominator, "(float)"))
			{
				string exprMath = denominator.Substring("(float)".Length).TrimStart();
				string convertExpr = "float(" + exprMath + ")";
				line = StringExtensions.ReplaceRange(line, startDenominator, followingIntExpr.Length, convertExpr);
				continue;
			}
			else if (StringExtensions.StartsWithOrdinal(denominator, "(double)"))
			{
				string exprMath = denominator.Substring("(double)".Length).TrimStart();
				string convertExpr = "float(" + exprMath + ")";
				line = StringExtensions.ReplaceRange(line, startDenominator, followingIntExpr.Length, convertExpr);
				continue;
			}
			else if (StringExtensions.StartsWithOrdinal(denominator, "Float.parseFloat(") || StringExtensions.StartsWithOrdinal(denominator, "Double.parseDouble(") || StringExtensions.StartsWithOrdinal(denominator, "Float.valueOf(") || StringExtensions.StartsWithOrdinal(denominator, "Double.valueOf("))
			{
				if (Parens.FindClosing(denominator, denominator.IndexOf('(')) == denominator.Length - 1)
				{
					int methodParenStart = line.IndexOf('(', startDenominator);
					line = StringExtensions.ReplaceRange(line, startDenominator, methodParenStart - startDenominator, "float");
					continue;
				}
			}

			//denominator: only integral or unknown types are of interest
			bool denominatorUnknown;
			string denominatorType, denominatorArray, denominatorRemainder;
			if (TypeHelper.ProcessRawWords(denominator, out denominatorType, out denominatorArray, out denominatorRemainder, false, false))
			{
				denominatorUnknown = false;
				if (!TypeHelper.IsIntegralType(denominatorType))
				{
					continue;
				}
			}
			else
			{
				denominatorUnknown = true;
			}

			// The non-short-circuit | evaluates both flags; either one being unknown leaves the
			// line unchanged.
			if (numeratorUnknown | denominatorUnknown)
			{
				Warnings.Add(WarningType.PossibleIntegerDivision);
			}
			else
			{
				int endDenominator = startDenominator + followingIntExpr.Length;

				if (divideAssignOperation)
				{
					// "x /= y" becomes the indent plus "x = math.trunc(x / float(y))", discarding
					// anything after the denominator.
					line = StringSearch.GetIndent(line) + precedingIntExpr + " = math.trunc(" + precedingIntExpr + " / float(" + denominator + "))";
					// Moves the scan position to just after the "/" written into the new line, so
					// that "/" is not converted again.
					currentIndexOfOperator = (StringSearch.GetIndent(line) + precedingIntExpr + " = math.trunc(" + precedingIntExpr + " / float(").Length;
				}
				else
				{
					line = StringExtensions.ReplaceRange(line, startIntExpr, endDenominator - startIntExpr, "math.trunc(" + precedingIntExpr + " / float(" + denominator + "))");
					// Skipping "math.trunc(" plus one character moves the scan past the "/" just
					// written.
					currentIndexOfOperator += "math.trunc(".Length + 1;
				}
			}
		}
	}

	/// <summary>
	/// Turns modulo into math.fmod calls. A top-level "%=" is first expanded over the whole line,
	/// so "a %= 3" becomes "a = a % 3". The loop then converts that "%" along with any other in the
	/// line. The inserted text contains no "%", so a converted operator is not found again.
	/// </summary>
	public static void ConvertModuloOperation(ref string line)
	{
		//Modulo assign operation
		int moduloAssign = StringSearch.FindIndex(line, "%=", 0, false, true);
		if (moduloAssign > -1)
		{
			// Everything before "%=" is taken as the target, and GetIndent restores the
			// indentation lost by Trim.
			string precedingIntExpr = line.Substring(0, moduloAssign).Trim();
			string followingIntExpr = line.Substring(moduloAssign + "%=".Length);

			line = StringSearch.GetIndent(line) + precedingIntExpr + " = " + precedingIntExpr + " % " + followingIntExpr;
		}

		//Other modulos
		int currentIndexOfOperator = -1;
		while ((currentIndexOfOperator = StringSearch.FindIndex(line, '%', currentIndexOfOperator + 1)) > -1)
		{
			string precedingIntExpr = ConversionHelper.ExpressionBefore(line, currentIndexOfOperator, PrecedenceLevel.None);
			string followingIntExpr = ConversionHelper.ExpressionAfter(line, currentIndexOfOperator, PrecedenceLevel.None);

			if (precedingIntExpr.Length > 0 && followingIntExpr.Length > 0)
			{
				int startIntExpr = StringExtensions.LastIndexOfOrdinal(line, precedingIntExpr, currentIndexOfOperator);
				int endIntExpr = StringExtensions.IndexOfOrdinal(line, followingIntExpr, currentIndexOfOperator) + followingIntExpr.Length;

				// fmod keeps the sign of the dividend as the source remainder does, unlike the
				// target's %, which follows the divisor: -7 % 3 gives -1 here, not 2. The int()
				// keeps the result integral unless an operand has a known non-integral type.
				string fmodCall = "math.fmod(" + precedingIntExpr.Trim() + ", " + followingIntExpr.Trim() + ")";
				string leftType, leftArray, leftRemainder, rightType, rightArray, rightRemainder;
				bool isReal = TypeHelper.ProcessRawWords(precedingIntExpr.Trim(), out leftType, out leftArray, out leftRemainder, false, false) && !TypeHelper.IsIntegralType(leftType) || TypeHelper.ProcessRawWords(followingIntExpr.Trim(), out rightType, out rightArray, out rightRemainder, false, false) && !TypeHelper.IsIntegralType(rightType);
				line = StringExtensions.ReplaceRange(line, startIntExpr, endIntExpr - startIntExpr, isReal ? fmodCall : "int(" + fmodCall + ")");
			}
		}
	}

	/// <summary>
	/// Decides whether a for header can become a range loop and returns its pieces. cannotConvert
	/// is set for the first failed check: an empty initializer, or a condition with no &lt; or
	/// &gt;, or one with a bitwise operator. It is also set for a bound that is modified in the
	/// body or is not a variable, size member or literal. The remaining failures are more than one
	/// declarator, a loop variable changed in the body, and an iterator that is not a plain step.
	/// Example: "int i = 0", "i &lt; n", "i++" gives loopVariable i, initialValue 0, rangeEnd n,
	/// step +1.
	/// </summary>
	public static void AnalyzeForLoopHeader(string initializer, string condition, string iterator, List<string> lines, int thisLineIndex, out bool cannotConvert, out string rangeEnd, out string step, out string loopVariable, out string initialValue, out string variableType, out string sizeMember)
	{
		cannotConvert = false;
		rangeEnd = "";
		step = "";
		loopVariable = "";
		initialValue = "";
		variableType = "";
		sizeMember = "";
		if (initializer.Length == 0)
		{
			cannotConvert = true;
			return;
		}

		// The body is scanned from two lines after the header up to, but not including, blockEnd;
		// when blockEnd is -1 both modification checks are skipped.
		int blockEnd = StatementParser.FindBlockEnd(lines, thisLineIndex);

		char[] relationalChars = new char[] {'<', '>'};
		char[] bitwiseChars = new char[] {'&', '|', '^'};
		if (condition.Length == 0 || condition.IndexOfAny(bitwiseChars) > -1 || condition.IndexOfAny(relationalChars) == -1)
		{
			cannotConvert = true;
			return;
		}

		//Extract the bound of the condition
		string bound = "";
		// "<=" is tried before "<" and ">=" before ">", so "i <= n" yields the bound "n" and not
		// "= n".
		int firstIndex = StringSearch.FindIndex(condition, "<=", 0, false, true);
		if (firstIndex > -1)
		{
			bound = condition.Substring(firstIndex + 2).Trim();
		}
		else
		{
			firstIndex = StringSearch.FindIndex(condition, "<", 0, false, true);
			if (firstIndex > -1)
			{
				bound = condition.Substring(firstIndex + 1).Trim();
			}
			else
			{
				firstIndex = StringSearch.FindIndex(condition, ">=", 0, false, true);
				if (firstIndex > -1)
				{
					bound = condition.Substring(firstIndex + 2).Trim();
				}
				else
				{
					firstIndex = StringSearch.FindIndex(condition, ">", 0, false, true);
					if (firstIndex > -1)
					{
						bound = condition.Substring(firstIndex + 1).Trim();
					}
				}
			}
		}

		// A complex bound skips these checks; the rangeEnd code below still accepts it.
		if (bound.Length > 0 && !ConversionHelper.IsComplexExpression(bound))
		{
			if (SymbolTable.Instance.IsKnownVariable(bound))
			{
				//the bound must not be modified within the loop body
				if (blockEnd > -1)
				{
					bool boundIsModified = false;
					// Any write to the bound inside the body would change the loop count, which
					// range fixes up front.
					for (int growing = thisLineIndex + 2; growing < blockEnd; growing++)
					{
						string growingLine = lines[growing].Trim();
						if (growingLine.Length > 0 && !StringExtensions.StartsWithOrdinal(growingLine, CommentHelper.LINE_COMMENT))
						{
							string comment;
							CommentHelper.SeparateLineComment(ref growingLine, out comment);
							int matchIndex = -1;
							while ((matchIndex = StringSearch.FindWord(growingLine, bound, matchIndex + 1, true)) > -1)
							{
								// In C#, passing the bound as a ref argument counts as a write.
								if (App.CSHARP_TO_PYTHON_CONVERTER && StringSearch.MatchesBefore(growingLine, matchIndex - 1, "ref", true, false, true))
								{
									boundIsModified = true;
								}
								else
								{
									int inspection = matchIndex + bound.Length;
									if (inspection < growingLine.Length)
									{
										if (StringSearch.CharAt(growingLine, inspection) == '=')
										{
											int equalityToken = growingLine.IndexOf('=', inspection);
											char oneMore = StringSearch.CharAt(growingLine, equalityToken + 1);
											if (oneMore == '!' || oneMore == '=')
											{
												// A following "=" or "!" after the "=" marks a
												// comparison, not an assignment, so the search moves
												// to the next occurrence.
												continue;
											}
											boundIsModified = true;
											break;
										}
										string postMatch = growingLine.Substring(inspection).TrimStart();
										if (StringExtensions.StartsWithOrdinal(postMatch, "++") || StringExtensions.StartsWithOrdinal(postMatch, "--"))
										{
											boundIsModified = true;
											break;
										}
										// Covers compound assignments such as "n += 2" or "n %=
										// 3".
										if (postMatch.Length > 1 && postMatch[1] == '=')
										{
											if (postMatch[0] == '+' || postMatch[0] == '-' || postMatch[0] == '*' || postMatch[0] == '/' || postMatch[0] == '|' || postMatch[0] == '&' || postMatch[0] == '^' || postMatch[0] == '%')
											{
												boundIsModified = true;
												break;
											}
										}
									}
								}
							}
							if (boundIsModified)
							{
								break;
							}
						}
					}
					if (boundIsModified)
					{
						cannotConvert = true;
						return;
					}
				}
			}
			else if (App.CSHARP_TO_PYTHON_CONVERTER && StringExtensions.EndsWithOrdinal(bound, ".Count"))
			{
				// Keeps the text after the last "." of the condition: "i < list.Count" gives
				// "Count", and for Java or C++ "i < v.size()" gives "size()".
				sizeMember = StringUtil.SafeSubstring(condition, condition.LastIndexOf('.') + 1);
			}
			else if ((App.JAVA_TO_PYTHON_CONVERTER || App.CPLUSPLUS_TO_PYTHON_CONVERTER) && StringExtensions.EndsWithOrdinal(bound, ".size()"))
			{
				sizeMember = StringUtil.SafeSubstring(condition, condition.LastIndexOf('.') + 1);
			}
			// A numeric literal bound, as in "i < 10", never changes, so it is accepted.
			else if (!char.IsDigit(bound[0]))
			{
				cannotConvert = true;
				return;
			}
		}

		//Extract the loop variable, its type and initial value
		string[] byCommas = StringSearch.SplitTopLevel(initializer, ',', false);
		// More than one declarator, as in "int i = 0, j = 0", cannot map to a single range
		// variable.
		if (byCommas.Length > 1)
		{
			cannotConvert = true;
			return;
		}

		if (byCommas[0].Trim().IndexOf("=") == -1)
		{
			cannotConvert = true;
			return;
		}

		StatementParser.ExtractVarDeclarationParts(byCommas[0].Trim(), true, out loopVariable, out variableType, out initialValue);

		//the loop variable must not be modified within the loop body
		if (blockEnd > -1)
		{
			bool decCounterIsModified = false;
			// Same write detection as for the bound, applied to the loop variable.
			for (int growing = thisLineIndex + 2; growing < blockEnd; growing++)
			{
				string growingLine = lines[growing].Trim();
				if (growingLine.Length > 0 && !StringExtensions.StartsWithOrdinal(growingLine, CommentHelper.LINE_COMMENT))
				{
					string comment;
					CommentHelper.SeparateLineComment(ref growingLine, out comment);
					int matchIndex = -1;
					while ((matchIndex = StringSearch.FindWord(growingLine, loopVariable, matchIndex + 1, true)) > -1)
					{
						if (App.CSHARP_TO_PYTHON_CONVERTER && StringSearch.MatchesBefore(growingLine, matchIndex - 1, "ref", true, false, true))
						{
							decCounterIsModified = true;
						}
						else
						{
							int inspection = matchIndex + loopVariable.Length;
							if (inspection < growingLine.Length)
							{
								if (StringSearch.CharAt(growingLine, inspection) == '=')
								{
									int equalityToken = growingLine.IndexOf('=', inspection);
									char oneMore = StringSearch.CharAt(growingLine, equalityToken + 1);
									if (oneMore == '!' || oneMore == '=')
									{
										continue;
									}
									decCounterIsModified = true;
									break;
								}
								string postMatch = growingLine.Substring(inspection).TrimStart();
								if (StringExtensions.StartsWithOrdinal(postMatch, "++") || StringExtensions.StartsWithOrdinal(postMatch, "--"))
								{
									decCounterIsModified = true;
									break;
								}
								if (postMatch.Length > 1 && postMatch[1] == '=')
								{
									if (postMatch[0] == '+' || postMatch[0] == '-' || postMatch[0] == '*' || postMatch[0] == '/' || postMatch[0] == '|' || postMatch[0] == '&' || postMatch[0] == '^' || postMatch[0] == '%')
									{
										decCounterIsModified = true;
										break;
									}
								}
							}
						}
					}
					if (decCounterIsModified)
					{
						break;
					}
				}
			}
			if (decCounterIsModified)
			{
				cannotConvert = true;
				return;
			}
		}

		bool isLessThan;
		// The condition must start with the loop variable followed by "<" or ">"; "n > i" is
		// rejected.
		if (StringSearch.MatchesAt(condition, 0, loopVariable + " <", true, false, true) || StringSearch.MatchesAt(condition, 0, loopVariable + "<", true, false, true))
		{
			isLessThan = true;
			int tokenIndex = condition.IndexOf("<");
			// An inclusive bound is shifted to fit range's exclusive end: "i <= n" uses
			// IncrementBound("n"), and "i >= 0" uses DecrementBound("0").
			if (condition[tokenIndex + 1] == '=')
			{
				string inclusiveBound = condition.Substring(tokenIndex + 2).Trim();
				rangeEnd = RangeHelper.IncrementBound(inclusiveBound);
			}
			else
			{
				rangeEnd = condition.Substring(tokenIndex + 1).Trim();
			}
		}
		else if (StringSearch.MatchesAt(condition, 0, loopVariable + " >", true, false, true) || StringSearch.MatchesAt(condition, 0, loopVariable + ">", true, false, true))
		{
			isLessThan = false;
			int tokenIndex = condition.IndexOf(">");
			if (condition[tokenIndex + 1] == '=')
			{
				string inclusiveBound = condition.Substring(tokenIndex + 2).Trim();
				rangeEnd = RangeHelper.DecrementBound(inclusiveBound);
			}
			else
			{
				rangeEnd = condition.Substring(tokenIndex + 1).Trim();
			}
		}
		else
		{
			cannotConvert = true;
			return;
		}

		// Spaces are removed so that "i += 1" and "i+=1" compare equal.
		string unifiedExpression = iterator.Replace(" ", "");

		if (iterator.Length == 0)
		{
			cannotConvert = true;
			return;
		}
		if (StringSearch.SplitTopLevel(iterator, ',', false).Length > 1)
		{
			cannotConvert = true;
			return;
		}

		//Simple increments or decrements
		if (isLessThan)
		{
			// A unit step must match the direction of the comparison: increments for "<" and
			// decrements for ">".
			if (unifiedExpression == loopVariable + "++" || unifiedExpression == "++" + loopVariable || unifiedExpression == loopVariable + "=" + loopVariable + "+1" || unifiedExpression == loopVariable + "+=1")
			{
				step = "+1";
				return;
			}
		}
		if (!isLessThan)
		{
			if (unifiedExpression == loopVariable + "--" || unifiedExpression == "--" + loopVariable || unifiedExpression == loopVariable + "=" + loopVariable + "-1" || unifiedExpression == loopVariable + "-=1")
			{
				step = "-1";
				return;
			}
		}

		//Steps other than 1
		if (isLessThan && StringSearch.MatchesAt(unifiedExpression, 0, loopVariable + "+=", true, false, true))
		{
			// The step is read from the original iterator text, so "i += 2" gives "2".
			int tokenIndex = iterator.IndexOf("+=");
			step = iterator.Substring(tokenIndex + 2).Trim();
			return;
		}
		if (isLessThan && StringSearch.MatchesAt(unifiedExpression, 0, loopVariable + "=" + loopVariable + "+", true, false, true))
		{
			// The first "+" in "i = i + k" is the one after the repeated variable, so the step is
			// "k".
			int tokenIndex = iterator.IndexOf("+");
			step = iterator.Substring(tokenIndex + 1).Trim();
			return;
		}
		if (isLessThan && StringSearch.MatchesAt(unifiedExpression, 0, loopVariable + "-=", true, false, true))
		{
			int tokenIndex = iterator.IndexOf("-=");
			// Subtraction steps get a leading minus: "i -= 3" gives "-3", even with "<".
			step = "-" + iterator.Substring(tokenIndex + 2).Trim();
			return;
		}
		if (isLessThan && StringSearch.MatchesAt(unifiedExpression, 0, loopVariable + "=" + loopVariable + "-", true, false, true))
		{
			int tokenIndex = iterator.IndexOf("-");
			step = "-" + iterator.Substring(tokenIndex + 1).Trim();
			return;
		}
		if (!isLessThan && StringSearch.MatchesAt(unifiedExpression, 0, loopVariable + "-=", true, false, true))
		{
			int tokenIndex = iterator.IndexOf("-=");
			step = "-" + iterator.Substring(tokenIndex + 2).Trim();
			return;
		}
		if (!isLessThan && StringSearch.MatchesAt(unifiedExpression, 0, loopVariable + "=" + loopVariable + "-", true, false, true))
		{
			int tokenIndex = iterator.IndexOf("-");
			step = "-" + iterator.Substring(tokenIndex + 1).Trim();
			return;
		}
		if (!isLessThan && StringSearch.MatchesAt(unifiedExpression, 0, loopVariable + "+=", true, false, true))
		{
			int tokenIndex = iterator.IndexOf("+=");
			step = iterator.Substring(tokenIndex + 2).Trim();
			return;
		}
		if (!isLessThan && StringSearch.MatchesAt(unifiedExpression, 0, loopVariable + "=" + loopVariable + "+", true, false, true))
		{
			int tokenIndex = iterator.IndexOf("+");
			step = iterator.Substring(tokenIndex + 1).Trim();
			return;
		}
		// Any other iterator shape, such as "i *= 2", cannot be expressed as a range step.
		cannotConvert = true;
	}

	/// <summary>
	/// Renames the marker to print and writes an empty end argument with single quotes.
	/// </summary>
	public static void ConvertPrintCalls(ref string line)
	{
		if (StringExtensions.IndexOfOrdinal(line, PYTHON_PRINT) > -1)
		{
			line = StringSearch.ReplaceAll(line, PYTHON_PRINT, "print", true, true);
			line = StringSearch.ReplaceAll(line, "end = \"\"", "end = ''", true, true);
		}
	}

	/// <summary>
	/// Wraps equality operands that contain "&lt;" or "&gt;" in parentheses, and right operands
	/// that contain the words in or is. Python chains comparisons: "a &lt; b == c" means "a &lt; b
	/// and b == c", while "(a &lt; b) == c" keeps the source meaning.
	/// </summary>
	public static void ParenthesizeEqualityOperands(ref string line)
	{
		foreach (string op in EQUALITY_OPERATORS)
		{
			int opIndex = -1;
			while ((opIndex = StringSearch.FindIndex(line, op, opIndex + 1, false, true)) > -1)
			{
				string leftOperand = ConversionHelper.ExpressionBefore(line, opIndex, PrecedenceLevel.RelationalOrHigher);
				if (StringSearch.FindIndex(leftOperand, '>', 0) > -1 || StringSearch.FindIndex(leftOperand, '<', 0) > -1)
				{
					if (!ConversionHelper.IsSimpleOperand(leftOperand.Trim()))
					{
						int leftStart = StringExtensions.LastIndexOfOrdinal(line, leftOperand, opIndex);
						line = StringExtensions.ReplaceRange(line, leftStart, leftOperand.Length, "(" + leftOperand.Trim() + ") ");
						// The inserted parentheses shift the operator, so its index is searched
						// for again from the old position.
						opIndex = StringExtensions.IndexOfOrdinal(line, op, opIndex);
					}
				}

				string rightOperand = ConversionHelper.ExpressionAfter(line, opIndex + op.Length - 1, PrecedenceLevel.RelationalOrHigher);
				if (!ConversionHelper.IsSimpleOperand(rightOperand.Trim()))
				{
					if (StringSearch.FindIndex(rightOperand, '>', 0) > -1 || StringSearch.FindIndex(rightOperand, '<', 0) > -1)
					{
						// For C#, right operands containing "(<" or "(>" are left unwrapped.
						if (!App.CSHARP_TO_PYTHON_CONVERTER || !rightOperand.Contains("(<") && !rightOperand.Contains("(>"))
						{
							int rightStart = StringExtensions.IndexOfOrdinal(line, rightOperand, opIndex + op.Length);
							line = StringExtensions.ReplaceRange(line, rightStart, rightOperand.Length, " (" + rightOperand.Trim() + ")");
						}
					}
					else if (StringSearch.FindWord(rightOperand, "in", 0, true) > -1 || StringSearch.FindWord(rightOperand, "is", 0, true) > -1)
					{
						int rightStart = StringExtensions.IndexOfOrdinal(line, rightOperand, opIndex + op.Length);
						line = StringExtensions.ReplaceRange(line, rightStart, rightOperand.Length, " (" + rightOperand.Trim() + ")");
					}
				}
			}
		}
	}

	/// <summary>
	/// Drops a pair of parentheses that encloses the whole rest of the line and keeps a space after
	/// the keyword. Trace: "if(a)" loses the ")" and then the "(" to become "ifa", then a space is
	/// inserted at 2, giving "if a". The first "(" must not be at index 0.
	/// </summary>
	public static void RemoveConditionParens(ref string line)
	{
		int parenOpen = line.IndexOf('(');
		if (parenOpen > -1)
		{
			int parenClose = Parens.FindClosing(line, parenOpen);
			// Only a "(" whose match is the last character qualifies, so "if (a) && (b)" is left
			// unchanged.
			if (parenClose == line.Length - 1)
			{
				line = line.Remove(parenClose, 1);
				line = line.Remove(parenOpen, 1);
				if (line[parenOpen - 1] != ' ')
				{
					line = line.Insert(parenOpen, " ");
				}
			}
		}
	}

	/// <summary>
	/// Turns "c ? t : f" into "t if c else f". The "?" signs are processed right to left, so "a ? b
	/// : c ? d : e" first becomes "a ? b : d if c else e" and then "b if a else d if c else e". A
	/// "?" with no ":" at the same paren depth is left unchanged.
	/// </summary>
	public static void ConvertTernaryOperators(ref string line)
	{
		if (StringSearch.FindIndex(line, '?', 0) == -1)
		{
			return;
		}
		int questionIndex = line.Length;
		while ((questionIndex = StringSearch.FindLastIndex(line, '?', questionIndex - 1)) > -1)
		{
			int depth = Parens.DepthAt(line, questionIndex);
			int colonIndex = questionIndex;
			// The first ":" after the "?" at the same paren depth is its partner, which skips
			// colons inside nested calls or indexers.
			while ((colonIndex = StringSearch.FindIndex(line, ':', colonIndex + 1)) > -1)
			{
				if (Parens.DepthAt(line, colonIndex) == depth)
				{
					break;
				}
			}
			if (colonIndex > -1)
			{
				// The colon is replaced first, so the range replaced next ends on the leading
				// space of " else ".
				line = StringExtensions.ReplaceCharAt(line, colonIndex, " else ");
				string trueValue = line.Substring(questionIndex + 1, colonIndex - questionIndex - 1);
				int conditionStart;
				ConversionHelper.FindExpressionStart(line, questionIndex, true, out conditionStart);
				string condition = line.Substring(conditionStart, questionIndex - conditionStart).Trim();
				// The range from the condition start through that space is replaced with "t if c
				// ". Example: "x = a > 0 ? 1 : 2;" becomes "x = 1 if a > 0 else 2;", with
				// NormalizeSpacing cleaning up the spaces.
				line = StringExtensions.ReplaceRange(line, conditionStart, 1 + colonIndex - conditionStart, trueValue.Trim() + " if " + condition + " ");
				StringSearch.NormalizeSpacing(ref line);
			}
		}
	}

	/// <summary>
	/// Inserts pass before a closing brace when the next code line after the header is "{" and the
	/// one after that is "}". The pass is indented one unit deeper than the brace line.
	/// </summary>
	public static void AddPassToEmptyBlock(List<string> listOfLines, int thisLineIndex, bool onlyInfiniteDoWhile = false)
	{
		int openIndex = ConversionHelper.NextCodeLineIndex(listOfLines, thisLineIndex + 1);
		if (openIndex > -1 && StringSearch.MatchesAt(listOfLines[openIndex], 0, '{', true))
		{
			int closeIndex = ConversionHelper.NextCodeLineIndex(listOfLines, openIndex + 1);
			if (closeIndex > -1 && StringSearch.MatchesAt(listOfLines[closeIndex], 0, '}', true))
			{
				if (onlyInfiniteDoWhile)
				{
					// With onlyInfiniteDoWhile set, pass is added only when the closing line is
					// "}while(true);", ignoring spaces.
					if (StringExtensions.RemoveSpaces(listOfLines[closeIndex]) == "}while(true);")
					{
						listOfLines.Insert(closeIndex, StringSearch.GetIndent(listOfLines[closeIndex]) + Indentation.UNIT + "pass");
						return;
					}
				}
				else
				{
					listOfLines.Insert(closeIndex, StringSearch.GetIndent(listOfLines[closeIndex]) + Indentation.UNIT + "pass");
				}
			}
		}
	}

	/// <summary>
	/// Builds a nested list from array dimensions, innermost dimension first. Example: "[3][4]"
	/// with varKeyword "0" becomes "[[0 for _ in range(4)] for _ in range(3)]". A last dimension
	/// that is empty or "0" gives "[]". An earlier dimension that is empty or "0" wraps its inner
	/// list once without a loop. The result is "" when there is no "[" or no closing bracket for
	/// the bracket at index 0.
	/// </summary>
	public static string InitializeArray(string expression, string varKeyword)
	{
		if (StringExtensions.ContainsChar(expression, '['))
		{
			int bracketCloseIndex = Parens.FindClosing(expression, 0);
			if (bracketCloseIndex > -1)
			{
				string expressionInside = expression.Substring(1, bracketCloseIndex - 1);
				if (bracketCloseIndex == expression.Length - 1)
				{
					if (expressionInside.Length == 0 || expressionInside == "0")
					{
						return "[]";
					}
					return "[" + varKeyword + " for _ in range(" + expressionInside + ")]";
				}
				if (expressionInside.Length == 0 || expressionInside == "0")
				{
					return "[" + InitializeArray(expression.Substring(bracketCloseIndex + 1).TrimStart(), varKeyword) + "]";
				}
				return "[" + InitializeArray(expression.Substring(bracketCloseIndex + 1).TrimStart(), varKeyword) + " for _ in range(" + expressionInside + ")]";
			}
			return "";
		}
		return "";
	}

	/// <summary>
	/// Classifies "++" or "--" by what follows it. An identifier that is not a Python keyword makes
	/// the operator a prefix, as in "++i". Anything else, including the end of the line, ";" or a
	/// keyword like and, makes it a postfix.
	/// </summary>
	private static void GetIncrementKind(string line, int operatorIndex, out bool isPrefix, out bool isPostfix)
	{
		if (operatorIndex + 2 >= line.Length)
		{
			isPostfix = true;
			isPrefix = false;
			return;
		}
		string following = line.Substring(operatorIndex + 2).Trim();
		if (following.Length > 0 && CharHelper.IsIdentifierStart(following[0]))
		{
			if (PythonKeywords.IsKeyword(CharHelper.GetWordAt(following, 0)))
			{
				isPrefix = false;
				isPostfix = true;
				return;
			}
			isPrefix = true;
			isPostfix = false;
			return;
		}
		isPostfix = true;
		isPrefix = false;
	}

	/// <summary>
	/// Converts ++ and -- inside a line. First "(x += 1)" and "(x -= 1)" are turned into "++x" and
	/// "--x", so they go through the prefix path. Then each "++" and each "--" is handed to the
	/// prefix or postfix converter. A postfix increment can be returned in deferredStatement
	/// instead of being inserted, when deferPostfixStatement is set.
	/// </summary>
	public static void ConvertIncrementDecrement(ref string line, List<string> lines, int thisLineIndex, StringBuilder precedingStatements, bool deferPostfixStatement, out string deferredStatement, CodeConverter.ClassContext cdc, string extra = "")
	{
		deferredStatement = "";

		//"(x += 1)" and "(x -= 1)" within expressions become "++x" and "--x":
		foreach (string sign in new string[] {"+", "-"})
		{
			int opIndex = -1;
			while ((opIndex = StringSearch.FindIndex(line, sign + "=", opIndex + 1, false, true)) > -1)
			{
				if (App.STOP_SEARCH)
				{
					return;
				}
				int valueIndex = opIndex + (sign + "=").Length;
				if (valueIndex < line.Length && StringSearch.CharAt(line, valueIndex) == '1')
				{
					int oneIndex = line.IndexOf('1', opIndex);
					// Only the exact value 1 directly followed by ")" qualifies; "(x += 10)" does
					// not.
					if (oneIndex + 1 < line.Length && StringSearch.CharAt(line, oneIndex + 1) == ')')
					{
						int parenClose = line.IndexOf(')', opIndex);
						int parenOpen = Parens.FindOpening(line, parenClose);
						if (parenOpen > -1)
						{
							string target = line.Substring(parenOpen + 1, opIndex - parenOpen - 1).Trim();
							if (CharHelper.IsIdentifier(target))
							{
								// When an identifier character precedes the paren, it is a call's
								// parentheses and is kept: "f(x += 1)" becomes "f(++x)", while "(x
								// += 1)" alone becomes "++x".
								if (parenOpen > 0 && CharHelper.IsIdentifierChar(line[parenOpen - 1]))
								{
									line = StringExtensions.ReplaceRange(line, parenOpen + 1, parenClose - parenOpen - 1, sign + sign + target);
								}
								else
								{
									line = StringExtensions.ReplaceRange(line, parenOpen, 1 + parenClose - parenOpen, sign + sign + target);
								}
							}
						}
					}
				}
			}
		}

		int incrementIndex = -1;
		while ((incrementIndex = StringSearch.FindIndex(line, "++", incrementIndex + 1, false, true)) > -1)
		{
			if (App.STOP_SEARCH)
			{
				return;
			}
			bool isPrefix, isPostfix;
			GetIncrementKind(line, incrementIndex, out isPrefix, out isPostfix);
			if (isPrefix)
			{
				ConvertPrefixOperator(ref line, incrementIndex, '+', lines, thisLineIndex, precedingStatements, cdc, extra);
			}
			else if (isPostfix)
			{
				ConvertPostfixOperator(ref line, incrementIndex, '+', lines, thisLineIndex, deferPostfixStatement, ref deferredStatement);
			}
		}
		// Collapses the double space left when a postfix operator followed a space.
		line = StringSearch.Replace(line, "  += 1", " += 1", true, false, true);

		int decrementIndex = -1;
		while ((decrementIndex = StringSearch.FindIndex(line, "--", decrementIndex + 1, false, true)) > -1)
		{
			if (App.STOP_SEARCH)
			{
				return;
			}
			bool isPrefix, isPostfix;
			GetIncrementKind(line, decrementIndex, out isPrefix, out isPostfix);
			if (isPrefix)
			{
				ConvertPrefixOperator(ref line, decrementIndex, '-', lines, thisLineIndex, precedingStatements, cdc, extra);
			}
			else if (isPostfix)
			{
				ConvertPostfixOperator(ref line, decrementIndex, '-', lines, thisLineIndex, deferPostfixStatement, ref deferredStatement);
			}
		}
		line = StringSearch.Replace(line, "  -= 1", " -= 1", true, false, true);
	}

	/// <summary>
	/// Rewrites "++x" or "--x". Before and, or, &amp;&amp; or || it only adds a warning, because
	/// hoisting the increment out of the statement would run it even when short-circuiting skips
	/// it.
	/// </summary>
	private static void ConvertPrefixOperator(ref string line, int operatorIndex, char sign, List<string> lines, int thisLineIndex, StringBuilder precedingStatements, CodeConverter.ClassContext cdc, string extra = "")
	{
		if (operatorIndex > 0)
		{
			string beforeOperator = line.Substring(0, operatorIndex).TrimEnd();
			if (beforeOperator.Contains("&&") || beforeOperator.Contains("||"))
			{
				Warnings.Add(WarningType.AssignmentsWithinExpressionsNotConverted);
				return;
			}
			if (StringSearch.FindWord(beforeOperator, "and", 0, true) > -1 || StringSearch.FindWord(beforeOperator, "or", 0, true) > -1)
			{
				Warnings.Add(WarningType.AssignmentsWithinExpressionsNotConverted);
				return;
			}
		}

		string operand = ConversionHelper.ExpressionAfter(line, operatorIndex + 1, PrecedenceLevel.None).Trim();
		if (operand.Length > 0)
		{
			string trimmedLine = line.TrimStart();
			string doubledSign = new string(sign, 2);
			//stand-alone statement:
			if (doubledSign + StringExtensions.RemoveSpaces(operand) + ";" == StringExtensions.RemoveSpaces(trimmedLine))
			{
				line = StringSearch.GetIndent(line) + operand + " " + sign + "= 1";
				return;
			}
			// Inside a for header the operator is dropped in place and " += 1" or " -= 1" is
			// appended after the operand.
			if (StringSearch.MatchesAt(trimmedLine, 0, "for", false, false, true))
			{
				int operandIndex = StringExtensions.IndexOfOrdinal(line, operand, operatorIndex);
				if (operandIndex > -1)
				{
					line = line.Insert(operandIndex + operand.Length, " " + sign + "= 1");
					line = line.Remove(operatorIndex, 2);
				}
			}
			else
			{
				bool canExtract = false;
				if (StringExtensions.EndsWithOrdinal(StringExtensions.RemoveSpaces(trimmedLine), doubledSign + operand) && StringSearch.PreviousNonBlankChar(line, operatorIndex - 1) == '=')
				{
					canExtract = true;
				}
				else
				{
					int operandIndex = StringExtensions.IndexOfOrdinal(line, operand, operatorIndex);
					if (operandIndex > -1)
					{
						// Otherwise hoisting is allowed only if this is the operand's first
						// whole-word use on the line; an earlier read would see the new value too
						// early.
						if (StringSearch.FindWord(line, operand, 0, true) == operandIndex)
						{
							canExtract = true;
						}
						else
						{
							Warnings.Add(WarningType.AssignmentsWithinExpressionsNotConverted);
						}
					}
				}
				if (canExtract)
				{
					line = line.Remove(operatorIndex, 2);
					string statement = operand + " " + sign + "= 1";
					StatementContext statementContext = ConversionHelper.GetStatementContext(line);
					bool inserted;
					// After the operator is removed, the "x += 1" statement is inserted before the
					// current statement through InsertStatementBefore.
					ConversionHelper.InsertStatementBefore(ref line, statementContext, precedingStatements, statement, lines, thisLineIndex, out inserted, cdc, statement, extra);
					Warnings.Add(WarningType.ExtractedAssignmentWithinExpression);
				}
			}
		}
	}

	/// <summary>
	/// Rewrites "x++" or "x--", with the same warning before boolean operators as the prefix form.
	/// The increment is moved after the statement, or deferred, so reads in the statement see the
	/// old value.
	/// </summary>
	private static void ConvertPostfixOperator(ref string line, int operatorIndex, char sign, List<string> lines, int thisLineIndex, bool deferStatement, ref string deferredStatement)
	{
		if (operatorIndex > 0)
		{
			string beforeOperator = line.Substring(0, operatorIndex).TrimEnd();
			if (beforeOperator.Contains("&&") || beforeOperator.Contains("||"))
			{
				Warnings.Add(WarningType.AssignmentsWithinExpressionsNotConverted);
				return;
			}
			if (StringSearch.FindWord(beforeOperator, "and", 0, true) > -1 || StringSearch.FindWord(beforeOperator, "or", 0, true) > -1)
			{
				Warnings.Add(WarningType.AssignmentsWithinExpressionsNotConverted);
				return;
			}
		}

		string operand = ConversionHelper.ExpressionBefore(line, operatorIndex, PrecedenceLevel.None).Trim();
		if (operand.Length > 0)
		{
			string trimmedLine = line.TrimStart();
			string doubledSign = new string(sign, 2);
			//stand-alone statement:
			if (StringExtensions.RemoveSpaces(operand) + doubledSign + ";" == StringExtensions.RemoveSpaces(trimmedLine))
			{
				// "i++;" becomes "i += 1;", since the replacement covers only the operator.
				line = StringExtensions.ReplaceRange(line, operatorIndex, 2, " " + sign + "= 1");
				return;
			}
			if (StringSearch.MatchesAt(trimmedLine, 0, "for", false, false, true))
			{
				line = StringExtensions.ReplaceRange(line, operatorIndex, 2, " " + sign + "= 1");
				return;
			}
			// Extracting into a separate statement needs the line list; without it the operator is
			// left as is.
			if (lines != null)
			{
				bool canExtract = false;
				int operandIndex = StringSearch.FindLastIndex(line, operand, operatorIndex, true);
				if (operandIndex > 0 && StringExtensions.EndsWithOrdinal(StringExtensions.RemoveSpaces(trimmedLine), operand + doubledSign) && StringSearch.PreviousNonBlankChar(line, operandIndex - 1) == '=')
				{
					canExtract = true;
				}
				else if (operandIndex > -1)
				{
					// Extraction is allowed when the operand does not appear again later in the
					// line; such a later read in the source would already see the incremented
					// value.
					if (StringSearch.FindWord(line, operand, operandIndex + operand.Length, true) == -1)
					{
						canExtract = true;
					}
					else
					{
						Warnings.Add(WarningType.AssignmentsWithinExpressionsNotConverted);
					}
				}
				if (canExtract)
				{
					line = line.Remove(operatorIndex, 2);
					string statement = operand + " " + sign + "= 1;";
					if (deferStatement)
					{
						// Deferred statements are handed back through deferredStatement instead of
						// being inserted.
						deferredStatement = statement;
					}
					else
					{
						bool inserted = false;
						StatementContext statementContext = ConversionHelper.GetStatementContext(line);
						ConversionHelper.InsertStatementAfter(ref line, statementContext, lines, thisLineIndex, statement, ref inserted, true);
					}
					Warnings.Add(WarningType.ExtractedAssignmentWithinExpression);
				}
			}
		}
	}

	/// <summary>
	/// Converts a case label into an if/elif branch, or into a match case pattern. It then looks
	/// ahead through the case body to learn how the case ends. A case with no statements that falls
	/// into the next case is removed, and its condition is merged into the next emitted branch.
	/// Example with comparator x: "case 1:" followed by "case 2: foo(); break;" drops the first
	/// line and emits "if x == 1 or x == 2:".
	/// </summary>
	public static void ConvertCaseStatement(ref string line, Stack<SwitchBlock> switchStack, List<string> thisClassLines, int thisLineIndex, out bool removeLine)
	{
		removeLine = false;
		// The colon is stripped here and added back at the end, only for lines that stay.
		line = line.TrimEnd(':');
		if (switchStack.Count == 0)
		{
			return;
		}

		SwitchBlock currentSwitchStatement = switchStack.Peek();

		int startCase = line.IndexOf("case");
		string caseValue = line.Substring(startCase + "case".Length).Trim();

		//unqualified enum constants in Java case labels are qualified with the enum type
		if (App.JAVA_TO_PYTHON_CONVERTER && currentSwitchStatement.name.Length > 0 && caseValue.Length > 0 && caseValue.IndexOf('.') == -1)
		{
			// For Java, an unqualified label is prefixed with the switch's name when that name is
			// set, so RED becomes Color.RED for a switch named Color.
			caseValue = currentSwitchStatement.name + "." + caseValue;
		}

		string caseCondition;
		if (App.JAVA_TO_PYTHON_CONVERTER && (currentSwitchStatement.isEnumeration || TypeHelper.IsEnumMember(caseValue)))
		{
			caseCondition = currentSwitchStatement.comparator + ".equals(" + caseValue + ")";
		}
		else if (StringExtensions.ContainsChar(caseValue, '<') || StringExtensions.ContainsChar(caseValue, '>'))
		{
			// A value containing "<" or ">" already carries its own operator, so "> 5" becomes "x
			// > 5".
			caseCondition = currentSwitchStatement.comparator + " " + caseValue;
		}
		else
		{
			caseCondition = currentSwitchStatement.comparator + " == " + caseValue;
		}

		if (Options.Instance.USE_MATCH_STATEMENTS && currentSwitchStatement.isMatch)
		{
			line = StringSearch.GetIndent(line) + "case ";
			if (currentSwitchStatement.pendingConditions.Count > 0)
			{
				foreach (string pending in currentSwitchStatement.pendingConditions)
				{
					string pendingValue;
					// Pending conditions are stored as "comparator == value"; a match pattern
					// needs only the value, so the part after "==" is used and alternatives are
					// joined with "|".
					int equalsIndex = pending.IndexOf("==");
					if (equalsIndex > -1)
					{
						pendingValue = pending.Substring(equalsIndex + "==".Length).TrimStart();
					}
					else
					{
						pendingValue = pending;
					}
					if (ConversionHelper.NeedsParens(pendingValue))
					{
						line = line + "(" + pendingValue + ") |";
					}
					else
					{
						line = line + pendingValue + " | ";
					}
				}
			}
			line = line + caseValue;
		}
		else
		{
			if (!currentSwitchStatement.hasCondition)
			{
				line = currentSwitchStatement.indent + "if ";
			}
			else if (currentSwitchStatement.pendingConditions.Count > 0 && currentSwitchStatement.pendingConditions.Count == currentSwitchStatement.caseConditions.Count)
			{
				//all previous cases fall through to this one
				line = currentSwitchStatement.indent + "if ";
			}
			else
			{
				line = currentSwitchStatement.indent + "elif ";
			}
			if (currentSwitchStatement.pendingConditions.Count > 0)
			{
				foreach (string condit in currentSwitchStatement.pendingConditions)
				{
					if (ConversionHelper.NeedsParens(condit))
					{
						line = line + "(" + condit + ") or ";
					}
					else
					{
						line = line + condit + " or ";
					}
				}

				if (ConversionHelper.NeedsParens(caseCondition))
				{
					line = line + "(" + caseCondition + ")";
				}
				else
				{
					line = line + caseCondition;
				}
			}
			else
			{
				line = line + caseCondition;
			}
		}

		//look ahead through the case body
		bool reachedNextCase = false;
		bool reachedDefault = false;
		bool hasBreak = false;
		bool isThereReturn = false;
		bool isThereThrow = false;
		bool isThereGoto = false;
		bool hasStatements = false;

		for (int lookAheadIndex = thisLineIndex + 1; lookAheadIndex < thisClassLines.Count; lookAheadIndex++)
		{
			string lookAhead = thisClassLines[lookAheadIndex].Trim();

			if (lookAhead.Length != 0 && !lookAhead.StartsWith(CommentHelper.LINE_COMMENT))
			{
				// Outside Java conversion, the look-ahead skips any line containing "#".
				if (App.JAVA_TO_PYTHON_CONVERTER || !StringExtensions.ContainsChar(lookAhead, '#'))
				{
					string lineComment;
					CommentHelper.SeparateLineComment(ref lookAhead, out lineComment);
					if (StringSearch.MatchesAt(lookAhead, 0, Keyword.SWITCH, false, false, true))
					{
						//skip nested switch statements
						hasStatements = true;
						// A nested switch is jumped over to its end, so its own case and break
						// lines do not end this case's scan.
						int nestedSwitchEnd = SwitchScanner.FindSwitchEnd(thisClassLines, lookAheadIndex + 1);
						if (nestedSwitchEnd > -1)
						{
							lookAheadIndex = nestedSwitchEnd;
						}
					}
					else
					{
						if (StringSearch.MatchesAt(lookAhead, 0, Keyword.CASE, false, false, true))
						{
							reachedNextCase = true;
							break;
						}
						if (StringExtensions.RemoveSpaces(lookAhead) == Keyword.DEFAULT + ":")
						{
							reachedDefault = true;
							break;
						}
						// Only an exact "break;" line counts as the end of the case.
						if (lookAhead == "break;")
						{
							hasBreak = true;
							break;
						}
						hasStatements = true;
						if (StringSearch.MatchesAt(lookAhead, 0, "return", false, false, true))
						{
							isThereReturn = true;
						}
						else if (StringSearch.MatchesAt(lookAhead, 0, "throw", false, false, true))
						{
							isThereThrow = true;
						}
						else if (!App.JAVA_TO_PYTHON_CONVERTER && StringSearch.MatchesAt(lookAhead, 0, "goto", false, false, true))
						{
							isThereGoto = true;
						}
					}
				}
			}
		}

		// A case that leads straight into default with no statements is removed, because default
		// covers it.
		if (reachedDefault && !hasStatements)
		{
			removeLine = true;
			return;
		}

		currentSwitchStatement.caseConditions.Add(caseCondition);
		if (hasBreak)
		{
			// After a break or an exit statement, later cases start fresh with no pending
			// conditions.
			currentSwitchStatement.pendingConditions.Clear();
			int nextIndex = ConversionHelper.NextCodeLineIndex(thisClassLines, thisLineIndex + 1);
			if (nextIndex > -1 && !hasStatements)
			{
				// A case whose only content is break gets that line replaced with pass, so the
				// branch is not empty.
				thisClassLines[nextIndex] = "pass";
			}
		}
		else if (isThereReturn | isThereThrow | isThereGoto)
		{
			currentSwitchStatement.pendingConditions.Clear();
		}
		else
		{
			//fall-through case
			currentSwitchStatement.pendingConditions.Add(caseCondition);
			// A fall-through case with no statements is removed; its condition stays in
			// pendingConditions for the next case.
			if (reachedNextCase && !hasStatements)
			{
				removeLine = true;
				return;
			}
		}

		currentSwitchStatement.OnCaseConverted();
		line = line + ":";
	}

	/// <summary>
	/// Converts a default label. Case labels stacked directly after it are blanked, and "default:
	/// break;" is removed. A default whose body is shared with fall-through cases becomes an if
	/// with the other cases negated. Otherwise it becomes else:, or "case other:" in match mode. A
	/// default in a switch without condition is removed and the switch is closed.
	/// </summary>
	public static void ConvertDefaultStatement(ref string line, List<string> thisClassLines, ref int thisLineIndex, StringBuilder precedingStatements, Stack<SwitchBlock> switchStack, out bool removeLine)
	{
		removeLine = false;
		int nextIndex = ConversionHelper.NextCodeLineIndex(thisClassLines, thisLineIndex + 1);
		if (nextIndex > -1)
		{
			bool foundCase = false;
			// Every case line directly after default is overwritten with "ignore", so stacked
			// labels share the default body.
			for (int caseIndex = nextIndex; StringSearch.MatchesAt(thisClassLines[caseIndex], 0, Keyword.CASE, true, false, true); caseIndex++)
			{
				foundCase = true;
				thisClassLines[caseIndex] = "ignore";
			}
			// When no case follows directly, cases further down at the same level are moved above
			// the default. thisLineIndex is then lowered by one and removal of this line is
			// requested.
			if (!foundCase && MoveCasesBeforeDefault(thisClassLines, thisLineIndex))
			{
				thisLineIndex = thisLineIndex - 1;
				removeLine = true;
				return;
			}
		}

		if (nextIndex > -1 && thisClassLines[nextIndex].Trim() == "break;")
		{
			removeLine = true;
			return;
		}

		if (switchStack.Count > 0)
		{
			SwitchBlock currentSwitchStatement = switchStack.Peek();
			if (currentSwitchStatement.hasCondition)
			{
				// Pending conditions mean earlier cases fall into default, so else would be wrong.
				// Instead the cases that are not pending are negated and joined with and: with ["x
				// == 1", "x == 2"] and x == 2 pending, the line becomes "if x != 1:".
				if (currentSwitchStatement.pendingConditions.Count > 0)
				{
					string condition = "";
					for (int i = 0; i < currentSwitchStatement.caseConditions.Count; i++)
					{
						string caseCondition = currentSwitchStatement.caseConditions[i];
						if (!currentSwitchStatement.pendingConditions.Contains(caseCondition))
						{
							if (i > 0)
							{
								condition += " and ";
							}
							condition += caseCondition.Replace("==", "!=");
						}
					}
					precedingStatements.Append("\r\n");
					if (condition.Length == 0)
					{
						// When all cases fall into default the condition is empty; the label is
						// removed and the switch is closed.
						removeLine = true;
						currentSwitchStatement.Close();
						return;
					}
					line = currentSwitchStatement.indent + "if " + condition + ":";
					currentSwitchStatement.OnDefaultConverted();
					return;
				}
				if (Options.Instance.USE_MATCH_STATEMENTS && currentSwitchStatement.isMatch)
				{
					// In a match statement "case other:" is a capture pattern, so it matches any
					// subject.
					line = StringSearch.GetIndent(line) + "case other:";
					return;
				}
				line = currentSwitchStatement.indent + "else:";
				return;
			}
			if (Options.Instance.USE_MATCH_STATEMENTS && currentSwitchStatement.isMatch)
			{
				line = StringSearch.Replace(line, "default", "case other", false, false, true);
				return;
			}
			removeLine = true;
			currentSwitchStatement.Close();
		}
	}

	/// <summary>
	/// Moves case labels that follow a default label, with everything after them up to the end of
	/// the switch, to just before the default. The original lines become "ignore". It returns true
	/// only when something was moved.
	/// </summary>
	private static bool MoveCasesBeforeDefault(List<string> thisClassLines, int defaultIndex)
	{
		// Depth starts at 1 for the switch body, so depth 1 means a label of this switch and not
		// of a nested one.
		BraceCounter braceCounter = new BraceCounter(1);
		List<string> movedLines = new List<string>();
		bool moving = false;
		for (int lineIndex = defaultIndex + 1; lineIndex < thisClassLines.Count; lineIndex++)
		{
			string trimmedLine = thisClassLines[lineIndex].Trim();
			if (trimmedLine.Length != 0 && !StringExtensions.StartsWithOrdinal(trimmedLine, CommentHelper.COMMENT_START))
			{
				string lineComment;
				CommentHelper.SeparateLineComment(ref trimmedLine, out lineComment);
				bool blockEnded;
				// Processing stops at the brace that closes the switch.
				if (braceCounter.Process(trimmedLine, out blockEnded))
				{
					if (blockEnded)
					{
						break;
					}
				}
				if (braceCounter.Depth == 1 && StringSearch.MatchesAt(trimmedLine, 0, Keyword.CASE, false, false, true))
				{
					moving = true;
				}
				if (moving)
				{
					movedLines.Add(thisClassLines[lineIndex]);
					thisClassLines[lineIndex] = "ignore";
				}
			}
		}
		if (movedLines.Count > 0)
		{
			// Starting one below defaultIndex and incrementing before each insert puts the first
			// moved line at defaultIndex; the order is kept and the default line is pushed below
			// them.
			int insertIndex = defaultIndex - 1;
			for (int i = 0; i < movedLines.Count; i++)
			{
				insertIndex++;
				thisClassLines.Insert(insertIndex, movedLines[i]);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// General fallback for a for loop, converted to a while loop. The initializer becomes
	/// assignments appended to precedingStatements at the loop's indent. The iterator becomes
	/// converted statements returned in iteratorStatements, one indent unit deeper. Example: "for
	/// (int i = 0; i &lt; n; i++)" gives the preceding line "i = 0" and the header "while i &lt;
	/// n:". An empty condition gives "while True:".
	/// </summary>
	public static void ConvertForToWhile(ref string line, StringBuilder precedingStatements, int thisLineIndex, out string iteratorStatements)
	{
		string initializer, condition, iterator;
		StatementParser.SplitForHeader(line, out initializer, out condition, out iterator);
		string indent = StringSearch.GetIndent(line);
		if (initializer.Length > 0)
		{
			string declarations = "";
			string declaredType = "";
			string[] parts = StringSearch.SplitTopLevel(initializer, ',', false);
			for (int i = 0; i < parts.Length; i++)
			{
				string varName, varType, varValue;
				StatementParser.ExtractVarDeclarationParts(parts[i], true, out varName, out varType, out varValue);
				// The type from the first declarator applies to all, as in "int i = 0, j = 1".
				if (i == 0 && varType.Length > 0)
				{
					declaredType = varType;
				}
				// An already known variable is only reassigned and not registered again.
				if (declaredType.Length > 0 && SymbolTable.Instance.IsKnownVariable(varName))
				{
					declarations = declarations + "\r\n" + indent + varName + " = " + varValue;
				}
				else
				{
					if (declaredType.Length > 0)
					{
						string typeModifier, baseType, typeArguments;
						ConversionHelper.ParseTypeName(declaredType, out typeModifier, out baseType, out typeArguments);
						// New typed loop variables are added to the symbol table with the header's
						// line index.
						SymbolTable.Instance.AddVariable(varName, baseType, typeArguments, false, typeModifier, false, thisLineIndex, false);
					}
					if (varName.Length > 0)
					{
						declarations = declarations + "\r\n" + indent + varName + " = " + varValue;
					}
					else
					{
						// A part without a variable name, such as a plain expression, is emitted
						// as written.
						declarations = declarations + "\r\n" + indent + varValue;
					}
				}
			}
			precedingStatements.Append(declarations);
		}

		iteratorStatements = "";
		if (iterator.Length > 0)
		{
			foreach (string part in StringSearch.SplitTopLevel(iterator, ',', false))
			{
				string statement = part.Trim();
				// Each iterator part gets a ";" so that ConvertStatement receives a complete
				// statement.
				statement += ";";
				iteratorStatements = iteratorStatements + "\r\n" + indent + Indentation.UNIT + CodeConverter.ConvertStatement(statement, true, null, false);
			}
		}

		if (condition.Length == 0)
		{
			line = indent + "while True";
		}
		else
		{
			line = indent + "while " + condition;
		}
		line = line + ":";
	}

	/// <summary>
	/// Characters that, when they directly precede a null or this token, stop FindOrDo from
	/// rewriting the comparison.
	/// </summary>
	private static readonly HashSet<char> PRECEDING_OPERATOR_CHARS = new HashSet<char>() {'+', '-', '!', '~', '*', '/', '%', '<', '>'};
	/// <summary>
	/// Operators whose operands ParenthesizeEqualityOperands checks, == first.
	/// </summary>
	private static readonly List<string> EQUALITY_OPERATORS = new List<string>() {"==", "!="};
}
