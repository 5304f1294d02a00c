/*
 * Static helpers that inspect and rewrite single C++ typedef statements held as strings.
 * GetTypedefName extracts the declared name, and ConvertFunctionObjectTypedef uses it to rebuild
 * std::function typedefs as function pointer typedefs. MoveAttachedTypeDefinition edits both the
 * passed line and the shared lines list in place: it strips "typedef" and pulls the declared name
 * up from the line after the closing brace.
 */
using System.Collections.Generic;

internal static class TypedefHelper
{
	public static bool IsFunctionTypedef(string line)
	{
		// A line counts as a function typedef when it has a '(' and a ';', contains no "];" (an
		// array), and does not start with "typedef decltype(".
		return line.IndexOf('(') > -1 && StringSearch.ContainsChar(line, ';') && !StringSearch.Contains(line, "];") && !StringUtil.StartsWithAt(line, 0, "typedef decltype(", true, true, true);
	}

	public static string GetTypedefName(string line)
	{
		// Trailing ';' and spaces are removed so the name or its brackets end the string, e.g.
		// "typedef int arr[5];" becomes "typedef int arr[5]".
		line = line.TrimEnd(';').TrimEnd();
		if (StringSearch.ContainsChar(line, ']'))
		{
			int leftBracketIndex = BracketMatcher.FindOpeningBracketBackward(line, line.Length - 1);
			if (leftBracketIndex > -1)
			{
				string brackets = line.Substring(leftBracketIndex, line.Length - leftBracketIndex); //e.g. "[1][2]"
				string codeBeforeBrackets = line.Substring(0, leftBracketIndex).TrimEnd();
				// A ')' before the brackets means a parenthesised declarator such as "(*fp)[3]",
				// so everything from its matching '(' is kept along with the brackets.
				if (StringSearch.ContainsChar(codeBeforeBrackets, ')'))
				{
					int openParenIndex = BracketMatcher.FindOpeningParenBackward(codeBeforeBrackets, codeBeforeBrackets.Length - 1);
					if (openParenIndex > -1)
					{
						return codeBeforeBrackets.Substring(openParenIndex) + brackets;
					}
					else
					{
						return WordUtil.GetWordAtIndex(codeBeforeBrackets, -1) + brackets;
					}
				}
				else
				{
					//In this case the typedef defines an array only, e.g. typedef int arr[5];
					return WordUtil.GetWordAtIndex(codeBeforeBrackets, -1) + brackets;
				}
			}
			else
			{
				return WordUtil.GetWordAtIndex(line, -1);
			}
		}
		else
		{
			// Without brackets the last word is the name, e.g. "func" from "typedef int func".
			return WordUtil.GetWordAtIndex(line, -1);
		}
	}

	//----------------------------------------
	//This function is used to move a c++ type definition that is attached to a typedef keyword to the end of the typedef.
	//----------------------------------------
	public static void MoveAttachedTypeDefinition(ref string line, List<string> lines, int lineIndex, string typeName)
	{
		// Lines that do not start with typedef are returned unchanged and the list is not touched.
		if (StringUtil.StartsWithAt(line, 0, "typedef", true, false, true))
		{
			line = StringUtil.ReplaceFirst(line, "typedef ", "", false, false, true);
		}
		else
		{
			return;
		}

		// The next non-empty line is treated as the closing brace of the attached definition.
		int index = LineUtil.GetNextNonEmptyIndex(lines, lineIndex + 1);
		if (index > -1)
		{
			string closingLine = lines[index].Trim();
			string comment;
			CommentUtil.SeparateComment(ref closingLine, out comment);

			// A line must follow the brace, because that line holds the declared names.
			if (closingLine.Trim() == "}" && index + 1 < lines.Count)
			{
				closingLine = StringUtil.ReplaceFirst(closingLine, "}", "};", false, false, true);
				if (comment.Length > 0)
				{
					closingLine = closingLine + " " + CommentUtil.CommentDelimiter + comment;
				}
				lines[index] = StringUtil.GetLeadingWhitespace(lines[index]) + closingLine;

				string nextLine = lines[index + 1].Trim();
				if (!StringUtil.StartsWithAt(nextLine, 0, CommentUtil.CommentStart, true, true, true))
				{
					string nextComment;
					CommentUtil.SeparateComment(ref nextLine, out nextComment);
					nextLine = nextLine.TrimEnd(';');
					if (nextLine.Length > 0)
					{
						// The names line is overwritten with the marker "ignore", since its first
						// name moves onto the opening line.
						lines[index + 1] = "ignore";
						string[] names = StringUtil.Split(nextLine, ',', false);
						int typeNameIndex = StringUtil.IndexOfWord(line, typeName, 0, true);
						char nextChar = StringUtil.CharAt(line, typeNameIndex + typeName.Length);
						// The name is inserted only where typeName stands as a whole word; only
						// the first of the comma-separated names is used.
						if (StringUtil.EndsWithAt(line, -1, typeName, true, false, true) || !WordUtil.IsIdentifierChar(nextChar))
						{
							string nameHere = names[0].Trim();
							line = line.Insert(typeNameIndex + typeName.Length, " " + nameHere);
						}
					}
				}
			}
		}
	}

	//This function converts a typedef of a std::function type to a function pointer typedef.
	//Requires line to be the full typedef statement.
	//Returns true if a conversion was made.
	public static bool ConvertFunctionObjectTypedef(ref string line)
	{
		int typedefIndex = StringSearch.IndexOf(line, "typedef");
		string statementAfterTypedef = line.Substring(typedefIndex + "typedef".Length).TrimStart();

		string functionFollows = "function";
		// Rewriting "std::function" to "function" lets one prefix check handle both spellings.
		statementAfterTypedef = StringUtil.ReplaceAll(statementAfterTypedef, "std::function", "function", true, true);

		if (StringSearch.StartsWith(statementAfterTypedef, functionFollows))
		{
			int openingBracketIndex = functionFollows.Length;
			if (StringUtil.CharAt(statementAfterTypedef, openingBracketIndex) == '<')
			{
				int openingSmallerThanIndex = statementAfterTypedef.IndexOf('<', openingBracketIndex);
				int closingGreaterThanIndex = BracketMatcher.FindClosingAngleBracket(statementAfterTypedef, openingSmallerThanIndex);
				if (closingGreaterThanIndex > -1)
				{
					string bracketedCode = BracketMatcher.SubstringBetween(statementAfterTypedef, openingSmallerThanIndex, closingGreaterThanIndex);
					int openingParenIndex = bracketedCode.IndexOf('(');
					if (openingParenIndex > -1)
					{
						string typedefName = GetTypedefName(line); //e.g. "func" for "typedef std::function<int(int)> func;"
						// For "typedef std::function<int(int)> func;" the bracketed code
						// "int(int)" becomes "int(*func)(int)", giving "typedef int(*func)(int);".
						bracketedCode = bracketedCode.Insert(openingParenIndex, "(*" + typedefName + ")");
						line = StringUtil.GetLeadingWhitespace(line) + "typedef " + bracketedCode + ";";
						return true;
					}
				}
			}
		}
		// When false is returned, line has not been modified.
		return false;
	}
}
