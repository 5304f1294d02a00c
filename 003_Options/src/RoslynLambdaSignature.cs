/*
 * Finds a C++ lambda inside a statement string and strips its pieces so the rest can be converted.
 * GetLambdaStartingPosition locates the opening square bracket of a capture clause. The other
 * methods take a position near that clause and rewrite the statement through ref parameters,
 * removing the capture clause, trailing return type, constexpr or template parameters. Unsupported
 * forms are reported through ErrorLogger and never thrown, and the scan returns -1 once
 * App.ConversionCancelled is set.
 */
using System.Collections.Generic;

internal static class RoslynLambdaSignature
{
	public static int GetLambdaStartingPosition(string statement, int stopPosition, List<string> firstLevelStatements, int statement_index, out bool shouldStillVisitChildren)
	{
		shouldStillVisitChildren = false;

		// Starting one before stopPosition makes the first IndexOf search begin at stopPosition
		// itself.
		int posOfLeftSquareBracket = stopPosition - 1;

		while ((posOfLeftSquareBracket = CstyleString.IndexOf(statement, '[', posOfLeftSquareBracket + 1)) > 0)
		{
			if (App.ConversionCancelled)
				return -1;

			bool isLambda = false;

			// A '[' right after '=', '(' or ',' sits where an operand starts, so it is taken as a
			// capture clause and not as indexing.
			char charBeforeLeftSquareBracket = CstyleString.GetCharAtOrBefore(statement, posOfLeftSquareBracket - 1);
			if (charBeforeLeftSquareBracket == '=' || charBeforeLeftSquareBracket == '(' || charBeforeLeftSquareBracket == ',')
				isLambda = true;
			else if (statement.Substring(0, posOfLeftSquareBracket).Trim() == TypeCppToJava.ConvertedOperatorKeyword)
				isLambda = true;

			if (isLambda)
			{
				int posOfRightSquareBracket = RoslynStatementSupport.GetMatching(statement, posOfLeftSquareBracket);
				if (posOfRightSquareBracket == -1)
					return -1;

				// Trailing semicolons are dropped so a closing bracket that ends the statement
				// counts as its last character.
				statement = statement.TrimEnd(';');

				if (posOfRightSquareBracket >= statement.Length - 1)
				{
					// When the capture clause ends the statement, the body must be the next
					// non-blank first-level statement, and it only counts if that statement starts
					// with '{'.
					if (firstLevelStatements != null && statement_index < firstLevelStatements.Count - 1)
					{
						int nextStatementIndex = StatementListHelper.IndexOfNextNonBlankStatement(firstLevelStatements, statement_index + 1, true);
						if (nextStatementIndex > -1 && CstyleString.StartsWith(firstLevelStatements[nextStatementIndex], 0, '{', true))
							return posOfLeftSquareBracket;
					}
					else
						return -1;
				}
				char charAfterRightSquareBracket = CstyleString.GetCharAt(statement, posOfRightSquareBracket + 1);
				// The template list is skipped so the character after it is tested; for example
				// "[]<typename T>(T x)" yields '('.
				if (charAfterRightSquareBracket == '<') //templated generic lambda (1 or more template parameters)
				{
					int posOfLeftAngleBracket = statement.IndexOf('<', posOfRightSquareBracket + 1);
					int posOfMatchingRightAngleBracket = RoslynStatementSupport.GetMatchingAngleBracket(statement, posOfLeftAngleBracket);
					if (posOfMatchingRightAngleBracket > -1)
						charAfterRightSquareBracket = CstyleString.GetCharAt(statement, posOfMatchingRightAngleBracket + 1);
				}
				if (charAfterRightSquareBracket == '(') //an actual lambda
					return posOfLeftSquareBracket;

				if (charAfterRightSquareBracket == '{') //a REAL lambda, but doesn't take any parameters
				{
					// Only the parameterless form with a brace body asks the caller to keep
					// visiting children.
					shouldStillVisitChildren = true;
					return posOfLeftSquareBracket;
				}

				// Covers forms such as "[]-> int { ... }".
				if (charAfterRightSquareBracket == '-' && CstyleString.StartsWith(statement, posOfRightSquareBracket + 1, "->", true, true, true)) //a REAL lambda, but doesn't take any parameters and has a return type
					return posOfLeftSquareBracket;
			}
		}
		return -1;
	}

	public static bool ConsumeLambdaReturnType(ref string statement, int stopPosition)
	{
		// Given ") -> int { return x; }" with stopPosition at ')', the text between ')' and '{' is
		// removed. Without a brace the expression is cut just after stopPosition. The result says
		// whether an arrow was found.
		if (stopPosition < statement.Length - 1 && CstyleString.StartsWith(statement, stopPosition + 1, "->", true, true, true))
		{
			int iBrace = statement.IndexOf('{', stopPosition + 1);
			if (iBrace > -1)
				statement = statement.Remove(stopPosition + 1, iBrace - stopPosition - 1);
			else //a lambda expression
				statement = statement.Substring(0, stopPosition + 1);
			return true;
		}
		return false;
	}

	public static void CheckCaptureClausesForPointers(string statement, int stopPosition)
	{
		// An empty list or a lone "&" is accepted. Otherwise each entry must start with '&' and
		// contain no "..." outside delimited regions, and only the first failure is reported.
		string captures = RoslynStatementSupport.GetParametersOrArguments(statement, stopPosition);

		if (captures.Length == 0)
			return;
		if (captures == "&")
			return; //capturing by reference
		string[] itsCaptures = CstyleString.Split(captures, ',', false);
		for (int i = 0; i < itsCaptures.Length; i++)
		{
			if (StringHelper.IndexOfOutsideOfRegionsDelimitedByTheseCharacters(itsCaptures[i], "...") > -1)
			{
				ErrorLogger.ReportError(ErrorLogCheckerMinimal.LambdasCapturingParameterPacksCannotBeConverted);
				return;
			}
			if (!CstyleString.StartsWith(itsCaptures[i], 0, '&', true))
			{
				ErrorLogger.ReportError(ErrorLogCheckerMinimal.OnlyLambdasHavingAllLocalsPassedByReferenceCanBeConverted);
				return;
			}
		}
	}

	public static void ConsumeLambdaCaptureClauseAndKeyword(ref string statement, int stopPosition)
	{
		int posOfRightSquareBracket = RoslynStatementSupport.GetMatching(statement, stopPosition);
		// Removes from stopPosition through the matching bracket, so "[&](int x)" at 0 becomes
		// "(int x)".
		statement = statement.Remove(stopPosition, 1 + posOfRightSquareBracket - stopPosition); //remove square brackets
	}

	public static void RemoveTrailingReturnType(ref string statement, int stopPosition)
	{
		int posOfArrow = StringHelper.IndexOfOutsideOfRegionsDelimitedByTheseCharacters(statement, "->", stopPosition);
		if (posOfArrow > -1)
		{
			string returnType = statement.Substring(posOfArrow + "->".Length).Trim();
			// The arrow is removed only when the type read after it is all of the remaining text.
			if (StatementListHelper.GetTypeFollowing(statement, posOfArrow + "->".Length - 1, TypeScanOptions.None).Trim() == returnType)
				statement = statement.Remove(posOfArrow).TrimEnd();
		}
	}

	public static void ConsumeConstexprLambda(ref string statement, ref int stopPosition)
	{
		if (StringHelper.EndsWithIgnoreCase(statement, "constexpr"))
		{
			ErrorLogger.ReportError(ErrorLogCheckerMinimal.ConstexprLambda);
			statement = statement.Substring(0, statement.Length - "constexpr".Length).TrimEnd();
		}
		else if (CstyleString.StartsWith(statement, 0, "constexpr ", true, false, true))
		{
			ErrorLogger.ReportError(ErrorLogCheckerMinimal.ConstexprLambda);
			int iConstexpr = StringHelper.IndexOfOutsideOfRegionsDelimitedByTheseCharacters(statement, "constexpr ");
			statement = statement.Remove(iConstexpr, "constexpr ".Length);
			// Only the leading removal shifts stopPosition, keeping it on the same character.
			stopPosition -= "constexpr ".Length;
		}
	}

	public static void ConsumeTemplatedGenericLambdaTemplateParameters(ref string statement, int stopPosition)
	{
		// If '<' directly follows the bracket matched from stopPosition, the whole template list
		// is removed. When no matching '>' is found, the statement is left unchanged and nothing
		// is reported.
		int posOfLeftSquareBracket = RoslynStatementSupport.GetMatching(statement, stopPosition);
		if (CstyleString.GetCharAt(statement, posOfLeftSquareBracket + 1) == '<')
		{
			int posOfLeftAngleBracket = statement.IndexOf('<', posOfLeftSquareBracket + 1);
			int posOfMatchingRightAngleBracket = RoslynStatementSupport.GetMatchingAngleBracket(statement, posOfLeftAngleBracket);
			if (posOfMatchingRightAngleBracket > -1)
			{
				statement = statement.Remove(posOfLeftAngleBracket, 1 + posOfMatchingRightAngleBracket - posOfLeftAngleBracket); //remove template parameters
				ErrorLogger.ReportError(ErrorLogCheckerMinimal.TemplatedLambda);
			}
		}
	}
}
