/*
 * Rewrites C++ cin input statements into calls on a ConsoleInput helper, tracking stream
 * formatting state across statements. ConvertCoutAndCinStatements normalizes stream names, then
 * tries ConvertCinSetfOrUnsetf for flag calls and ConvertCinStatement for >> extractions. It sets
 * returnTrue when the statement has been fully replaced. Both paths update skipWhiteSpace or
 * record display messages. skipWhiteSpace persists until ResetSkipWhiteSpace, which
 * ConverterBase.BeforeSnippetConversion calls, so a noskipws in one statement affects every later
 * read in the same snippet.
 */
using System.Collections.Generic;
using System.Text;

static partial class StandardOutputIntoTerminal
{
	/// <summary>
	/// Its current value is written as true or false into each ReadToWhiteSpace call at the moment
	/// that call is generated.
	/// </summary>
	private static bool skipWhiteSpace = true;

	public static void ResetSkipWhiteSpace()
	{
		skipWhiteSpace = true;
	}

	public static void ConvertCoutAndCinStatements (ref string data, StringBuilder extraMethods, List<string> codeLines, int statementIndex, 
	bool addBraces, out bool returnTrue)
	{
		returnTrue = false;
		data = StringFunctions.ReplaceWord(data, "wcin", "cin", true, true);
		data = StringFunctions.ReplaceWord(data, "std::wcin", "cin", true, true);
		// The qualified form is replaced before the bare one so std::cin.get is swapped as a
		// whole.
		Preprocessor.Replace(ref data, "std::cin.get", "System.Console.Read", 0);
		Preprocessor.Replace(ref data, "cin.get", "System.Console.Read", 0);
		MiscellaneousOtherLibraryFunctions.GetMiscellaneousOtherLibraryFunctionData(ref data);

		if (ConvertCinSetfOrUnsetf(data))
		{
			LibraryClassDetection.EmulatedStandardIOHeaderFile(extraMethods);
			returnTrue = true;
			return;
		}

		bool isPartOfBigIfElseStatement;
		string convertedExpression;
		// Inside an if or while condition, only the rewritten condition replaces data and the
		// statement continues. Otherwise the reads were already emitted as new lines in codeLines
		// and the statement is finished.
		if (ConvertCinStatement(data, codeLines, statementIndex, out isPartOfBigIfElseStatement, out convertedExpression, addBraces))
		{
			HelperClassLibrary.Add(HelperClass.ConsoleInput);
			if (isPartOfBigIfElseStatement)
			{
				data = convertedExpression;
			}
			else
			{
				LibraryClassDetection.EmulatedStandardIOHeaderFile(extraMethods);
				returnTrue = true;
				return;
			}
		}
	}

	/// <summary>
	/// Splits a flag expression on | outside brackets. skipws sets skipWhiteSpace to value, while
	/// boolalpha, hex and oct only record a display message, and unknown flags are ignored.
	/// Example: "ios::skipws | ios::hex" with value false clears skipWhiteSpace and adds CinHex.
	/// </summary>
	private static void ApplyIosFlags(string flags, bool value)
	{
		foreach (string flag in StringFunctions.SplitOutsideBrackets(flags, '|', false))
		{
			switch (flag.Trim())
			{
				case "ios::boolalpha":
				case "std::ios::boolalpha":
					LibraryClassDetection.AddDisplayMessage(DisplayMessage.CinBoolAlpha);
					break;
				case "ios::hex":
				case "std::ios::hex":
					LibraryClassDetection.AddDisplayMessage(DisplayMessage.CinHex);
					break;
				case "ios::oct":
				case "std::ios::oct":
					LibraryClassDetection.AddDisplayMessage(DisplayMessage.CinOct);
					break;
				case "ios::skipws":
				case "std::ios::skipws":
					skipWhiteSpace = value;
					break;
			}
		}
	}

	private static bool ConvertCinSetfOrUnsetf(string data)
	{
		// Works on a local copy, so the std:: removal does not reach the caller's data.
		data = StringFunctions.ReplaceWord(data, "std::cin", "cin", true, true);
		int cinIndex = StringFunctions.IndexOfToken(data, "cin.", 0, true);
		if (cinIndex == -1)
		{
			return false;
		}

		string methodName = Identifiers.GetIdentifierAt(data, cinIndex + "cin.".Length);
		int openParenIndex = StringFunctions.Find(data, '(', cinIndex);
		if (openParenIndex == -1)
		{
			return false;
		}

		string[] arguments = StringFunctions.SplitOutsideBrackets(Brackets.GetInnerText(data, openParenIndex), ',', false);
		// A two-argument setf, or any other argument count but one, returns false here. Example:
		// cin.unsetf(ios::skipws) has one argument, so skipWhiteSpace becomes false and true is
		// returned.
		if (arguments.Length == 2 && methodName == "setf")
		{
			return false;
		}
		if (arguments.Length != 1)
		{
			return false;
		}

		switch (methodName)
		{
			case "setf":
				ApplyIosFlags(arguments[0].Trim(), true);
				break;
			case "unsetf":
				ApplyIosFlags(arguments[0].Trim(), false);
				break;
			case "flags":
				ApplyIosFlags(arguments[0].Trim(), true);
				break;
			default:
				return false;
		}
		return true;
	}

	/// <summary>
	/// Returns false when the text has no cin word or no &gt;&gt; extraction. Otherwise it either
	/// inserts one assignment line per operand after statementIndex in codeLines, or, for an if or
	/// while condition, builds convertedCondition with the reads joined by &amp;&amp;.
	/// </summary>
	private static bool ConvertCinStatement(string data, List<string> codeLines, int statementIndex, out bool isCondition, out string convertedCondition, bool addBraces)
	{
		isCondition = false;
		convertedCondition = "";
		if (StringFunctions.Find(data, "cin", 0, false, true) == -1)
		{
			return false;
		}

		string indentation = StringFunctions.GetIndentation(data);
		isCondition = ConditionalStatements.IsIfOrWhileCondition(data);
		if (isCondition)
		{
			// The comparison ignores whitespace, so if(cin) also matches, and the bare stream test
			// becomes a check of the last read.
			if (TextUtil.RemoveWhiteSpace(data) == TextUtil.RemoveWhiteSpace("if (cin)"))
			{
				if (App.TargetIsJava)
					convertedCondition = indentation + "if (ConsoleInput.lastReadWasGood())";
				else
					convertedCondition = indentation + "if (ConsoleInput.LastReadWasGood)";
				return true;
			}
			if (TextUtil.RemoveWhiteSpace(data) == TextUtil.RemoveWhiteSpace("else if (cin)"))
			{
				if (App.TargetIsJava)
					convertedCondition = indentation + "else if (ConsoleInput.lastReadWasGood())";
				else
					convertedCondition = indentation + "else if (ConsoleInput.LastReadWasGood)";
				return true;
			}
			if (TextUtil.RemoveWhiteSpace(data) == TextUtil.RemoveWhiteSpace("while (cin)"))
			{
				if (App.TargetIsJava)
					convertedCondition = indentation + "while (ConsoleInput.lastReadWasGood())";
				else
					convertedCondition = indentation + "while (ConsoleInput.LastReadWasGood)";
				return true;
			}
		}

		string conditions = "";
		// Spacing is normalized so the token search below finds cin >> however it was written.
		data = StringFunctions.ReplaceWord(data, "cin>>", "cin >>", true, true);
		data = StringFunctions.ReplaceWord(data, "std::cin>>", "std::cin >>", true, true);
		if (StringFunctions.IndexOfToken(data, "cin >>", 0, true) == -1 && StringFunctions.IndexOfToken(data, "std::cin >>", 0, true) == -1)
		{
			return false;
		}

		int operatorIndex = -1;
		int lineOffset = 1;
		if (addBraces)
		{
			// Braces go one indent level out from the statement: 8 spaces with a 4-space
			// IndentString gives 4. Indentation no longer than one level is used unchanged.
			string outerIndentation = indentation.Length > Indentation.IndentString.Length ? indentation.Substring(0, indentation.Length - Indentation.IndentString.Length) : indentation;
			codeLines.Insert(statementIndex + lineOffset, outerIndentation + "{");
			lineOffset++;
		}

		// Each >> starts one operand, taken up to the next >> or the end of the text. Outside
		// conditions, a >> inside round brackets is skipped. Example: cin >> a >> b; yields
		// operands a and b with the trailing ; trimmed, and cin >> a[(i>>1)] yields the single
		// operand a[(i>>1)].
		while ((operatorIndex = StringFunctions.Find(data, ">>", operatorIndex + 1, false, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return false;
			}
			if (!isCondition && Brackets.IsInside(data, operatorIndex, BracketType.Round))
			{
				continue;
			}

			int nextOperatorIndex = operatorIndex;
			if (isCondition)
			{
				nextOperatorIndex = StringFunctions.Find(data, ">>", nextOperatorIndex + 1, false, true);
			}
			else
			{
				nextOperatorIndex = StringFunctions.Find(data, ">>", nextOperatorIndex + 1, false, true);
				while (nextOperatorIndex > -1 && Brackets.IsInside(data, nextOperatorIndex, BracketType.Round))
				{
					if (App.CancelRequested)
					{
						return false;
					}
					nextOperatorIndex = StringFunctions.Find(data, ">>", nextOperatorIndex + 1, false, true);
				}
			}

			string operand;
			if (nextOperatorIndex > -1)
				operand = data.Substring(operatorIndex + 2, nextOperatorIndex - operatorIndex - 2).Trim();
			else if (isCondition)
				operand = data.Substring(operatorIndex + 2).Trim().TrimEnd(')');
			else
				operand = data.Substring(operatorIndex + 2).Trim().TrimEnd(';');

			// Manipulators and flag functions only change state or add a message and generate no
			// read; dec is accepted and does nothing.
			bool isManipulator = true;
			switch (operand)
			{
				case "boolalpha":
				case "cin.boolalpha":
				case "std::cin.boolalpha":
				case "std::boolalpha":
					LibraryClassDetection.AddDisplayMessage(DisplayMessage.CinBoolAlpha);
					break;
				case "hex":
				case "cin.hex":
				case "std::cin.hex":
				case "std::hex":
					LibraryClassDetection.AddDisplayMessage(DisplayMessage.CinHex);
					break;
				case "noboolalpha":
				case "cin.noboolalpha":
				case "std::cin.noboolalpha":
				case "std::noboolalpha":
					LibraryClassDetection.AddDisplayMessage(DisplayMessage.CinNoBoolAlpha);
					break;
				case "std::noskipws":
				case "cin.noskipws":
				case "noskipws":
				case "std::cin.noskipws":
					skipWhiteSpace = false;
					break;
				case "oct":
				case "cin.oct":
				case "std::cin.oct":
				case "std::oct":
					LibraryClassDetection.AddDisplayMessage(DisplayMessage.CinOct);
					break;
				case "std::skipws":
				case "std::cin.skipws":
				case "skipws":
				case "cin.skipws":
					skipWhiteSpace = true;
					break;
				case "std::ws":
				case "std::cin.ws":
				case "cin.ws":
				case "ws":
					skipWhiteSpace = true;
					break;
				case "dec":
				case "cin.dec":
				case "std::cin.dec":
				case "std::dec":
					break;
				default:
					bool isFlagFunction;
					switch (Identifiers.GetQualifiedIdentifierAt(operand, 0))
					{
						case "setiosflags":
						case "std::setiosflags":
						case "resetiosflags":
						case "std::resetiosflags":
						case "setbase":
						case "std::setbase":
							isFlagFunction = true;
							break;
						default:
							isFlagFunction = false;
							break;
					}
					if (isFlagFunction)
					{
						string flags = "";
						int parenIndex = StringFunctions.Find(operand, '(', 0);
						if (parenIndex > -1)
						{
							string[] arguments = StringFunctions.SplitOutsideBrackets(Brackets.GetInnerText(operand, parenIndex), ',', false);
							if (arguments.Length != 1)
							{
								// Breaks out of the operand switch with isManipulator still true,
								// so this operand produces no read.
								break;
							}
							flags = arguments[0].Trim();
						}
						if (TextUtil.StartsWithOrdinal(operand, "setiosflags") || TextUtil.StartsWithOrdinal(operand, "std::setiosflags"))
							ApplyIosFlags(flags, true);
						else if (TextUtil.StartsWithOrdinal(operand, "resetiosflags") || TextUtil.StartsWithOrdinal(operand, "std::resetiosflags"))
							ApplyIosFlags(flags, false);
						else
							isManipulator = false;
					}
					else
					{
						isManipulator = false;
					}
					break;
			}

			// The token read is parsed to the operand's type. char takes the token's first
			// character, and a type with no parse method receives the raw string.
			if (!isManipulator)
			{
				PrimitiveType type = ExpressionLibrary.GetExpressionType(operand);
				string assignment = "";
				string skipWhiteSpaceText = skipWhiteSpace.ToString().ToLower();
				if (type == PrimitiveType.Char)
				{
					if (App.TargetIsCSharp)
						assignment = operand + " = ConsoleInput.ReadToWhiteSpace(" + skipWhiteSpaceText + ")[0]";
					else if (App.TargetIsJava)
						assignment = operand + " = ConsoleInput.ReadToWhiteSpace(" + skipWhiteSpaceText + ").charAt(0)";
					else
						assignment = operand + " = ConsoleInput.ReadToWhiteSpace(" + skipWhiteSpaceText + ").Chars(0)";
				}
				else
				{
					string parseMethod = PrimitiveLibrary.GetParseMethod(type);
					if (parseMethod.Length > 0)
						assignment = operand + " = " + parseMethod + "(ConsoleInput.ReadToWhiteSpace(" + skipWhiteSpaceText + "))";
					else
						assignment = operand + " = ConsoleInput.ReadToWhiteSpace(" + skipWhiteSpaceText + ")";
				}

				if (isCondition)
				{
					// A char or a parsed number has no length, so its text is tested instead.
					bool textRead = type != PrimitiveType.Char && PrimitiveLibrary.GetParseMethod(type).Length == 0;
					if (conditions.Length > 0)
						conditions += " && ";
					if (App.TargetIsJava)
						conditions = conditions + (textRead ? "(" + assignment + ").length() > 0" : "String.valueOf(" + assignment + ").length() > 0");
					else
						conditions = conditions + (textRead ? "(" + assignment + ").Length > 0" : "(" + assignment + ").ToString().Length > 0");
				}
				else
				{
					// lineOffset grows with each insert, so the new lines keep source order after
					// the statement and any opening brace.
					codeLines.Insert(statementIndex + lineOffset, indentation + assignment + ";");
					lineOffset++;
				}
			}
		}

		if (addBraces)
		{
			string outerIndentation = indentation.Length > Indentation.IndentString.Length ? indentation.Substring(0, indentation.Length - Indentation.IndentString.Length) : indentation;
			codeLines.Insert(statementIndex + lineOffset, outerIndentation + "}");
			lineOffset++;
		}

		// Replaces the text inside the first parentheses with the joined tests. Example: for a C#
		// target, while (cin >> n), where n has parse method P, becomes while ((n =
		// P(ConsoleInput.ReadToWhiteSpace(true))).ToString().Length > 0).
		if (isCondition)
		{
			int openParenIndex = data.IndexOf('(');
			int closeParenIndex = Brackets.FindMatchingClose(data, openParenIndex);
			if (closeParenIndex > -1)
			{
				convertedCondition = data;
				convertedCondition = TextUtil.ReplaceRange(convertedCondition, openParenIndex + 1, closeParenIndex - openParenIndex - 1, conditions);
			}
		}
		return true;
	}
}
