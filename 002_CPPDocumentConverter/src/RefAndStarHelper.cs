/*
 * Rewrites C++ pointer and reference syntax in code text held in a string, removing unary '*'
 * dereference and '&' address-of operators. Methods edit the text in place through ref. Several
 * also take currentIndex and searchFrom by ref and, after an edit, search for the name again so
 * the caller's scan resumes just past it. The two IsNonMember checks decide from surrounding
 * characters whether an operator is binary and must stay. HandleStarVariableUsageForAddition
 * tidies the text left around each removed operator. Loops stop early, leaving edits partly done,
 * once App.IsQuitting is set.
 */
using System.Collections.Generic;

internal static class RefAndStarHelper
{
	/// <summary>
	/// Acts on "*name[" only: the '*' must sit just before currentIndex, '[' must follow at
	/// searchFrom, and DeclarationHelper.IsDereferenceOperator must agree. CleanUp may change the
	/// length further, so currentIndex is found again by searching backwards from searchFrom, or
	/// from the end when searchFrom now lies past the text.
	/// </summary>
	public static void HandleStarBeforeElementAccess(ref string result, string pointerMemberAccessString,
		ref int currentIndex, ref int searchFrom)
	{
		if (StringHelper.CharAtOrAfter(result, searchFrom) == '[' && currentIndex - 1 > -1 && StringHelper.CharAt(result, currentIndex - 1) == '*')
		{
			int indexOfStar = result.LastIndexOf('*', currentIndex);
			if (DeclarationHelper.IsDereferenceOperator(result, indexOfStar))
			{
				result = result.Remove(indexOfStar, 1);
				StringHelper.CleanUp(ref result);
				if (searchFrom >= result.Length)
					currentIndex = StringUtility.LastIndexOfMatch(result, pointerMemberAccessString);
				else
					currentIndex = StringUtility.LastIndexOfMatch(result, pointerMemberAccessString, searchFrom);
				searchFrom = currentIndex + pointerMemberAccessString.Length;
			}
		}
	}

	/// <summary>
	/// For each '(' whose argument list contains '&amp;', drops the leading '&amp;' from arguments
	/// that start with one, trims the others and rejoins them with ", ". Each stripped argument's
	/// zero-based position is recorded under the name found before the call, so "f(a, &amp;b)"
	/// becomes "f(a, b)" and records 1. Later searches run on the rewritten text.
	/// </summary>
	public static void HandleAmpersandArguments(ref string result, Dictionary<string, List<int>> declaredVariableNamesAndStarPositions)
	{
		int occurrence = -1;
		while ((occurrence = StringHelper.IndexOfCharacter(result, '(', occurrence + 1)) > -1)
		{
			if (App.IsQuitting)
				return;

			string expressionInParenthesis = CommonFunctions.GetContentWithinParenthesis(result, occurrence);
			if (expressionInParenthesis.Length > 0 && (expressionInParenthesis.IndexOf('&') != -1))
			{
				string[] expressions = StringHelper.Split(expressionInParenthesis, ',', false);
				string modifiedExpressionInParenthesis = "";
				for (int x = 0; x < expressions.Length; x++)
				{
					if (x > 0)
						modifiedExpressionInParenthesis += ", ";
					if (StringHelper.StartsWith(expressions[x], 0, '&', true))
					{
						int indexOfBeginStatement = -1;
						// When '>' precedes the '(', the name is looked up before the bracket
						// matching that '>', not before the '('.
						if (StringHelper.CharAt(result, occurrence - 1) == '>')
						{
							int indexOfCastGreaterThan = result.LastIndexOf('>', occurrence);
							int indexOfOpenParenthesisInCast = CommonFunctions.IndexOfMatchingOpenParenthesisBracketOrBrace(result, indexOfCastGreaterThan);
							if (indexOfOpenParenthesisInCast > -1)
								indexOfBeginStatement = indexOfOpenParenthesisInCast - 1;
						}
						else
							indexOfBeginStatement = occurrence - 1;

						if (indexOfBeginStatement > -1)
						{
							string declaredVariableName = ParsingHelper.GetRightmostDeclaredVariableName(result, indexOfBeginStatement + 1 - 1);
							if (declaredVariableName.Length > 0)
							{
								if (!declaredVariableNamesAndStarPositions.ContainsKey(declaredVariableName))
									declaredVariableNamesAndStarPositions.Add(declaredVariableName, new List<int>());
								declaredVariableNamesAndStarPositions[declaredVariableName].Add(x);
							}
						}
						modifiedExpressionInParenthesis += expressions[x].TrimStart(new char[] { ' ', '&' });
					}
					else
						modifiedExpressionInParenthesis += expressions[x].Trim();
				}
				int indexOfCloseParenthesis = CommonFunctions.IndexOfMatchingParenthesisBracketOrBrace(result, occurrence);
				result = StringUtility.ReplaceAt(result, occurrence + 1, indexOfCloseParenthesis - occurrence - 1, modifiedExpressionInParenthesis);
			}
		}
	}

	/// <summary>
	/// Removes a unary '*' before the name and returns true, moving the indices as
	/// HandleStarBeforeElementAccess does. It returns false when '[' or '.' follows, when "++" or
	/// "--" follows and checkIncrementAndDecrement is set, or when the star is a multiplication.
	/// </summary>
	public static bool StarMemberOfPointerVariableArgument(ref string result, string beginPart, bool checkIncrementAndDecrement,
		ref int currentIndex, ref int searchFrom)
	{
		if (currentIndex > 0)
		{
			char ch = StringHelper.CharAt(result, currentIndex - 1);
			// Collapses "*(name)" to "*name" only when the ')' at searchFrom matches the '(' just
			// before the name and '*' precedes that '('. The ')' is removed first so the '(' index
			// stays valid.
			if (ch == '(')
			{
				int indexOfColinStar = result.LastIndexOf('(', currentIndex - 1);
				if (indexOfColinStar > 0)
				{
					int openMark = CommonFunctions.IndexOfMatchingParenthesisBracketOrBrace(result, indexOfColinStar);
					if ((openMark > -1) && (searchFrom < result.Length) && (StringHelper.CharAtOrAfter(result, searchFrom) == ')') && (result.IndexOf(')', searchFrom) == openMark))
					{
						ch = StringHelper.CharAt(result, indexOfColinStar - 1);
						if (ch == '*')
						{
							result = result.Remove(openMark, 1);
							result = result.Remove(indexOfColinStar, 1);
							currentIndex--;
							searchFrom--;
						}
					}
				}
			}
			if (ch == '*')
			{
				if (searchFrom < result.Length)
				{
					ch = StringHelper.CharAtOrAfter(result, searchFrom);
					if (ch == '[')
						return false;
					if (ch == '.')
						return false;
					if (checkIncrementAndDecrement)
					{
						if ((ch == '+') && StringHelper.StartsWith(result, searchFrom, "++", false, true, true))
							return false;
						if ((ch == '-') && StringHelper.StartsWith(result, searchFrom, "--", false, true, true))
							return false;
					}
				}

				int indexOfStar = result.LastIndexOf('*', currentIndex - 1);
				if (IsNonMemberPointerToVariable(result, indexOfStar))
					return false;

				result = result.Remove(indexOfStar, 1);
				HandleStarVariableUsageForAddition(ref result, indexOfStar, beginPart);
				if (searchFrom >= result.Length)
					currentIndex = StringUtility.LastIndexOfMatch(result, beginPart);
				else
					currentIndex = StringUtility.LastIndexOfMatch(result, beginPart, searchFrom);
				searchFrom = currentIndex + beginPart.Length;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes a '*' found directly before each match of pointerArgument, with no check for
	/// multiplication, and reports whether any was removed.
	/// </summary>
	public static bool HandleStarPointerArgument(ref string result, string pointerArgument)
	{
		bool matchFound = false;
		int occurrence = -1;
		while ((occurrence = StringHelper.IndexOfMatch(result, pointerArgument, occurrence + 1, true)) > -1)
		{
			if (App.IsQuitting)
				return false;

			if (result.Length > (occurrence - 1) && StringHelper.CharAt(result, occurrence - 1) == '*')
			{
				int indexOfStar = result.LastIndexOf('*', occurrence);
				result = result.Remove(indexOfStar, 1);
				HandleStarVariableUsageForAddition(ref result, indexOfStar, pointerArgument);
				matchFound = true;
			}
		}
		return matchFound;
	}

	/// <summary>
	/// Same scan as HandleStarPointerArgument, but leaves the '*' when '[' or '.' follows the name
	/// or when IsNonMemberPointerToVariable judges it a multiplication.
	/// </summary>
	public static bool StarMemberOfPointerVariableArgument(ref string result, string pointerArgument)
	{
		bool matchFound = false;
		int occurrence = -1;
		while ((occurrence = StringHelper.IndexOfMatch(result, pointerArgument, occurrence + 1, true)) > -1)
		{
			if (App.IsQuitting)
				return false;

			if (result.Length > (occurrence - 1) && StringHelper.CharAt(result, occurrence - 1) == '*')
			{
				if (occurrence + pointerArgument.Length < result.Length)
				{
					char ch = StringHelper.CharAtOrAfter(result, occurrence + pointerArgument.Length);
					if (ch == '[' || ch == '.')
						continue;
				}

				int indexOfStar = result.LastIndexOf('*', occurrence);
				if (IsNonMemberPointerToVariable(result, indexOfStar))
					continue;

				result = result.Remove(indexOfStar, 1);
				HandleStarVariableUsageForAddition(ref result, indexOfStar, pointerArgument);
				matchFound = true;
			}
		}
		return matchFound;
	}

	/// <summary>
	/// Judged by the character before the star: an operator, comma or opening bracket means
	/// dereference (false). A word character, digit, ']', or a ')' closing a group preceded by a
	/// word character means multiplication (true). The one exception is a word character where the
	/// whole preceding text is "return", so "return *p" gives false while "a *p" gives true.
	/// </summary>
	private static bool IsNonMemberPointerToVariable(string result, int indexOfStar)
	{
		if (indexOfStar > 0)
		{
			char ch = StringHelper.CharAt(result, indexOfStar - 1);
			switch (ch)
			{
				case '(':
				case '*':
				case '+':
				case ',':
				case '-':
				case '/':
				case '=':
				case '[':
					return false;
			}
			if (ParsingHelper.IsWordCharacter(ch))
			{
				if (result.Substring(0, indexOfStar).Trim() != "return")
					return true;
			}
			else if (char.IsDigit(ch))
				return true;
			if (ch == ']')
				return true;
			if (ch == ')')
			{
				int index = result.LastIndexOf(')', indexOfStar - 1);
				int openMark = CommonFunctions.IndexOfMatchingOpenParenthesisBracketOrBrace(result, index);
				if (openMark > 0 && ParsingHelper.IsWordCharacter(result[openMark - 1]))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs after an operator was removed at indexOfStar, which now points at what followed it. If
	/// the name sat alone in parentheses that do not form a call, cast or index, those parentheses
	/// are dropped, and a second "((name))" pair is dropped too. The text at the name's start then
	/// goes through StringHelper.InsertFirstElementAccess, except where '.', '(' or '[' precede it
	/// or the text there starts with '[' or '('.
	/// </summary>
	private static void HandleStarVariableUsageForAddition(ref string result, int indexOfStar, string pointerArgument)
	{
		int indexOfElementAccess = indexOfStar - 1;
		if (indexOfElementAccess > -1)
		{
			if (result[indexOfElementAccess] == '(')
			{
				int indexOfClosingParen = CommonFunctions.IndexOfMatchingParenthesisBracketOrBrace(result, indexOfElementAccess);
				if (indexOfClosingParen > -1 && CommonFunctions.GetContentWithinParenthesis(result, indexOfElementAccess, indexOfClosingParen) == pointerArgument)
				{
					bool operatorFound = false;
					if (indexOfElementAccess > 0)
					{
						char ch = StringHelper.CharAt(result, indexOfElementAccess - 1);
						if (!ParsingHelper.IsWordCharacter(ch) && !char.IsDigit(ch) && (ch != '_') && (ch != '>') && (ch != ')') && (ch != ']'))
						{
							if (ch == '(' && indexOfClosingParen + 1 < result.Length && StringHelper.CharAtOrAfter(result, indexOfClosingParen + 1) == ')')
							{
								int indexOfElementAccess2 = result.LastIndexOf(ch, indexOfElementAccess - 1);
								if (indexOfElementAccess2 > 0)
								{
									char ch2 = StringHelper.CharAt(result, indexOfElementAccess2 - 1);
									if (!ParsingHelper.IsWordCharacter(ch2) && !char.IsDigit(ch2) && (ch2 != '_') && (ch2 != '>') && (ch2 != ')') && (ch2 != ']'))
									{
										int openMark2 = CommonFunctions.IndexOfMatchingParenthesisBracketOrBrace(result, indexOfElementAccess2);
										if (result.IndexOf(')', indexOfClosingParen + 1) == openMark2)
										{
											result = result.Remove(openMark2, 1);
											result = result.Remove(indexOfElementAccess2, 1);
											indexOfElementAccess--;
											indexOfStar--;
											indexOfClosingParen--;
										}
									}
								}
							}
							operatorFound = true;
						}
					}
					else
						operatorFound = true;

					// Example: "y = (*p);" becomes "y = (p);" after the star is removed, and
					// dropping the pair gives "y = p;" with indexOfStar on p.
					if (operatorFound)
					{
						result = result.Remove(indexOfClosingParen, 1);
						result = result.Remove(indexOfElementAccess, 1);
						indexOfElementAccess--;
						indexOfStar--;
					}
				}
			}
			if (indexOfElementAccess > -1 && result[indexOfStar] != '[' && result[indexOfStar] != '(' && result[indexOfElementAccess] != '.' && result[indexOfElementAccess] != '(' && result[indexOfElementAccess] != '[')
				StringHelper.InsertFirstElementAccess(ref result, indexOfStar);
			StringHelper.CleanUp(ref result);
		}
	}

	/// <summary>
	/// Visits every '&lt;'. Where the matched bracketed text ends with '*', all trailing '*' and
	/// spaces are stripped, so "&lt;Foo *&gt;" becomes "&lt;Foo&gt;" and "&lt;int**&gt;" becomes
	/// "&lt;int&gt;". This applies to any such pair, cast or not.
	/// </summary>
	public static void ReinterpretPointerCast(ref string result)
	{
		int occurrence = -1;
		while ((occurrence = StringHelper.IndexOfCharacter(result, '<', occurrence + 1)) > -1)
		{
			if (App.IsQuitting)
				return;

			int index = CommonFunctions.IndexOfMatchingGenericConstraintClose(result, occurrence);
			if (index > -1)
			{
				string typeArgument = CommonFunctions.GetContentWithinParenthesis(result, occurrence, index);
				if (typeArgument.Length > 0 && StringUtility.EndsWith(typeArgument, '*'))
				{
					typeArgument = typeArgument.TrimEnd(new char[] { '*', ' ' });
					result = StringUtility.ReplaceAt(result, occurrence + 1, index - occurrence - 1, typeArgument);
				}
			}
		}
	}

	public static void HandleStarMemberOfPointerVariable(ref string result,
		string variableName,
		string typeArgument,
		bool ignoreReinterpretCasts,
		bool ignoreConstCasts,
		bool isPointerDeclaration,
		string typeArgumentMissingSpecifiers,
		List<string> usings,
		int argumentIndentation,
		bool headerCodeExists)
	{
		// The '|' does not short-circuit, so stars before variableName are removed even for a
		// pointer declaration.
		if (!ignoreReinterpretCasts && !ignoreConstCasts && (HandleStarPointerArgument(ref result, variableName) | isPointerDeclaration))
		{
			int arrayRank;
			if (isPointerDeclaration && DeclarationHelper.TryGetArrayRank(variableName, usings, argumentIndentation, typeArgument, result, headerCodeExists, out arrayRank))
			{
				// Dimensions is one plus the count of "][", so "int[]" gives 1. With arrayRank 3,
				// "int[] v" becomes "int[][][] v" and the method returns without the value-type
				// warning.
				int dimensions = 1 + StringHelper.CountOccurrences(typeArgumentMissingSpecifiers, "][");
				if (arrayRank > dimensions)
				{
					result = StringHelper.ReplaceFirstOccurrence(result, typeArgumentMissingSpecifiers + " " + variableName,
						typeArgumentMissingSpecifiers + StringHelper.Repeat(arrayRank - dimensions, "[]") + " " + variableName, /* ignoreCase */ false, /* ignoreComments */ false, true);
					return;
				}
			}

			if (DeclarationHelper.IsValueType(typeArgument))
				Errors.ReportWarning(MessageProvider.NoEquivalentToPointersToValueTypes);
		}
	}

	/// <summary>
	/// Does for '&amp;' what the star handling does: removes an address-of '&amp;' before the name
	/// unless it is judged binary, then finds the name again and moves searchFrom past it.
	/// </summary>
	public static bool HandleReferenceMemberOfReferenceVariable(ref string result, string referenceMemberAccessString,
		ref int currentIndex, ref int searchFrom)
	{
		if (currentIndex > 0 && StringHelper.CharAt(result, currentIndex - 1) == '&')
		{
			int indexOfRef = result.LastIndexOf('&', currentIndex);

			if (IsNonMemberReferenceToVariable(result, indexOfRef))
				return false;

			result = result.Remove(indexOfRef, 1);
			HandleStarVariableUsageForAddition(ref result, indexOfRef, referenceMemberAccessString);
			if (searchFrom >= result.Length)
				currentIndex = StringUtility.LastIndexOfMatch(result, referenceMemberAccessString);
			else
				currentIndex = StringUtility.LastIndexOfMatch(result, referenceMemberAccessString, searchFrom);
			searchFrom = currentIndex + referenceMemberAccessString.Length;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Applies the same rules as IsNonMemberPointerToVariable, and also treats a '&amp;' preceded
	/// by '&amp;' as part of "&amp;&amp;". When no earlier rule decides, a space after the '&amp;'
	/// makes it binary, even at the start of the text.
	/// </summary>
	private static bool IsNonMemberReferenceToVariable(string result, int indexOfReference)
	{
		if (indexOfReference > 0)
		{
			if (result[indexOfReference - 1] == '&')
				return true;

			char ch = StringHelper.CharAt(result, indexOfReference - 1);
			switch (ch)
			{
				case '(':
				case '*':
				case '+':
				case ',':
				case '-':
				case '/':
				case '=':
				case '[':
					return false;
			}
			if (ParsingHelper.IsWordCharacter(ch))
			{
				if (result.Substring(0, indexOfReference).Trim() != "return")
					return true;
			}
			else if (char.IsDigit(ch))
				return true;
			if (ch == ']')
				return true;
			if (ch == ')')
			{
				int index = result.LastIndexOf(')', indexOfReference - 1);
				int openMark = CommonFunctions.IndexOfMatchingOpenParenthesisBracketOrBrace(result, index);
				if (openMark > 0 && ParsingHelper.IsWordCharacter(result[openMark - 1]))
					return true;
			}
		}
		if (result[indexOfReference + 1] == ' ')
			return true;

		return false;
	}

	/// <summary>
	/// Only when some '&amp;' was stripped does this warn: about value types, stopping there, or
	/// otherwise when beginPart without leading stars names a variable.
	/// </summary>
	public static void AmpersandArgumentsOfConversionToPointer(ref string result,
		string referenceArgument, string typeArgument, string beginPart)
	{
		if (HandleAmpersandPointerArgument(ref result, referenceArgument))
		{
			if (DeclarationHelper.IsValueType(typeArgument))
			{
				Errors.ReportWarning(MessageProvider.NoEquivalentToReferencesToValueTypes);
				return;
			}

			if (beginPart.Length > 0 && Program.Converter.NameIsAVariable(beginPart.TrimStart(new char[] { '*' })))
				Errors.ReportWarning(MessageProvider.NoEquivalentToReferencesToVariables);
		}
	}

	private static bool HandleAmpersandPointerArgument(ref string result, string pointerArgument)
	{
		bool matchFound = false;
		int occurrence = -1;
		while ((occurrence = StringHelper.IndexOfMatch(result, pointerArgument, occurrence + 1, true)) > -1)
		{
			if (App.IsQuitting)
				return false;

			if (result.Length > (occurrence - 1) && StringHelper.CharAt(result, occurrence - 1) == '&')
			{
				int indexOfRef = result.LastIndexOf('&', occurrence);
				result = result.Remove(indexOfRef, 1);
				HandleStarVariableUsageForAddition(ref result, indexOfRef, pointerArgument);
				matchFound = true;
			}
		}
		return matchFound;
	}
}
