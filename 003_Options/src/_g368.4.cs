/*
 * Analyzes and rewrites single lines of C++ source. _g424 reads one line and reports, through its
 * out parameters, whether the statement runs past this line, where the line splits into two
 * statements, and where an unmatched '{' begins; it also pushes and pops indent strings on a stack
 * shared across calls. _g424 asks _g425 whether the text before a '{' ends a header whose brace
 * opens a body. _g427 and _g428 scan forward through the line list for a declaration that mentions
 * a name. The remaining methods rewrite a line through a ref parameter: Windows pointer typedefs,
 * operator words, COM and exception macros, and string and character literal prefixes.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Converts the C++ statement into the equivalent for Java.
/// </summary>
internal static partial class _g368
{
	/// <summary>
	/// Results come back only through the ref line and the out values. splitIndex is the last
	/// character kept in the first statement, so the remainder starts at splitIndex + 1.
	/// isIncomplete means the statement continues on a later line. unclosedBraceIndex is the
	/// position of a '{' with no match on this line. context is a neighbouring line whose leading
	/// or trailing character steers the initializer and final checks, and lines[contextLineIndex]
	/// is that line's slot in the list.
	/// </summary>
	private static void _g424(ref string line, string context, List<string> lines, int lineIndex, ref int contextLineIndex, Stack<string> indentStack, bool inBraceInitializer, out bool isIncomplete, out int splitIndex, out int unclosedBraceIndex)
	{
		// These defaults describe a complete single statement with no split, and every early
		// return below relies on them.
		isIncomplete = false;
		splitIndex = -1;
		unclosedBraceIndex = -1;

		// x has no leading whitespace, so an index found in x is smaller than the same index in
		// line by the indent length; the keyword split further down adds that indent back.
		string x = line.TrimStart();
		if (x == "{")
		{
			// A lone '{' records the indent of its line so the matching '}' can pop it later;
			// nothing on the line needs splitting.
			indentStack.Push(_g3055._g3073(line));
			return;
		}
		else if (x == "}" || x == "};")
		{
			// The count check keeps a stray closing brace from throwing on an empty stack.
			if (indentStack.Count > 0)
				indentStack.Pop();
			return;
		}

		// A line that opens with '{' and has more text after it splits right after the brace, so
		// '{' becomes its own statement.
		if (_g3023._g3025(x, '{'))
		{
			indentStack.Push(_g3055._g3073(line));
			splitIndex = line.IndexOf('{');
			return;
		}
		else if (_g3023._g3025(x, '}'))
		{
			if (indentStack.Count > 0)
				indentStack.Pop();
			// After a leading '}' followed by more text, the line splits so the brace stands
			// alone. A following ';' stays with it ("};"). A following "while" ends a do loop, so
			// that line is not split here and falls through to the checks below.
			int indexClose = line.IndexOf('}');
			if (indexClose < line.Length - 1)
			{
				if (_g3055.Copyright_LorriVik_g3116(x, 1) == ';')
				{
					splitIndex = indexClose + 1;
					return;
				}
				else if (!_g3055._g3078(line.Substring(indexClose + 1).TrimStart(), 0, "while", false, false, true))
				{
					splitIndex = indexClose;
					return;
				}
			}
		}

		if (inBraceInitializer)
		{
			// Inside a brace initializer, a '}' ends the current values, so the split lands just
			// before it and the closing brace starts the next statement.
			int indexLastValue = _g3055._g3100(line, '}', 0);
			if (indexLastValue > -1)
			{
				splitIndex = indexLastValue - 1;
				return;
			}
			else if (_g3023.Copyright_LorriVik_g3026(x, ','))
			{
				if (!_g3023._g3025(x, '[') || !Copyright_LorriVik_g151._g170(x, x.Length - 1, _g149.Square))
				{
					if (_g3023._g3025(context, '}'))
						line = line.TrimEnd(',');
					return;
				}
			}
			else if (_g3023._g3025(context, '}'))
				return;
			else if (_g3023._g3025(context, ','))
			{ // beginning of a ClassName[] instancenName = { { ... } }; statement
				// The separating comma moves between the two lines. This line gains a trailing
				// comma, and the context line loses its leading one while keeping its indent. For
				// example, ", {1, 2}" becomes the indent followed by "{1, 2}".
				line = line + ",";
				lines[contextLineIndex] = _g3055._g3073(lines[contextLineIndex]) + lines[contextLineIndex].TrimStart().TrimStart(',');
				return;
			}
		}

		// braceDepthIncrease counts the characters, measured on the trimmed text, of a leading
		// keyword or label that forms a statement by itself. isBraceInitializer marks a line whose
		// header is a parenthesized group.
		int braceDepthIncrease = 0;
		bool isBraceInitializer = false;

		String firstWord = _g2320._g2330(x, 0);
		if (firstWord == _g1070.Copyright_LorriVik_g1081)
			braceDepthIncrease = _g1070.Copyright_LorriVik_g1081.Length;
		else if (firstWord == _g1070._g1122)
			braceDepthIncrease = _g1070._g1122.Length;
		else if (firstWord == _g1070._g1082)
		{
			// When the keyword in _g1070._g1082 is followed by the keyword in _g1070._g1094, the
			// line is handled like the header forms below instead of splitting after the first
			// word.
			if (_g3055._g3078(x, _g1070._g1082.Length, _g1070._g1094, true, false, true))
				isBraceInitializer = true;
			else
				braceDepthIncrease = _g1070._g1082.Length;
		}
		else if (firstWord == _g1070._g1094 || firstWord == _g1070._g1090 ||
			firstWord == _g1070._g1128 || firstWord == _g1070._g1117 ||
			firstWord == _g1070.Copyright_LorriVik_g1076)
			isBraceInitializer = true;
		else if (_g588._g600(line))
		{
			int indexLastTemplateArg = line.IndexOf('<');
			int indexTypeNameLast = Copyright_LorriVik_g151.Copyright_LorriVik_g181(line, indexLastTemplateArg);
			if (indexTypeNameLast == -1)
			{
				isIncomplete = true;
				return;
			}

			if (indexTypeNameLast == line.Length - 1)
				return;
			else if (_g3055._g3078(line, indexTypeNameLast + 1, "requires ", true, true, true) || _g3055._g3078(line, indexTypeNameLast + 1, "requires(", true, true, true))
			{
				// indexRequires points just past the word "requires". A parenthesized constraint
				// ends at its matching ')'. A named constraint ends after the next word, or after
				// that word's own '<' list when one follows.
				int indexRequires = _g3023._g3032(line, "requires", indexTypeNameLast + 1) + "requires".Length;
				if (_g3055.Copyright_LorriVik_g3116(line, indexRequires) == '(')
				{
					int indexOpen = line.IndexOf('(', indexRequires);
					int indexConstraintClose = Copyright_LorriVik_g151._g159(line, indexOpen);
					if (indexConstraintClose > -1)
					{
						splitIndex = indexConstraintClose;
						return;
					}
				}
				else
				{
					string nextWord = _g2320._g2330(line, indexRequires);
					if (nextWord.Length > -1)
					{
						int indexAfterConstraint = _g3023._g3032(line, nextWord, indexRequires) + nextWord.Length;
						if (_g3055.Copyright_LorriVik_g3116(line, indexAfterConstraint) == '<')
						{
							int indexOpenLastTemplateArg = line.IndexOf('<', indexAfterConstraint);
							int indexTypeNameLast2 = Copyright_LorriVik_g151.Copyright_LorriVik_g181(line, indexOpenLastTemplateArg);
							if (indexTypeNameLast2 > -1)
							{
								splitIndex = indexTypeNameLast2;
								return;
							}
						}
						else
						{
							splitIndex = indexAfterConstraint;
							return;
						}
					}
				}
			}
			else
			{
				splitIndex = indexTypeNameLast;
				return;
			}
		}
		else if (_g3055._g3078(x, 0, _g1070._g1075, false, false, true))
		{
			// The search starts at indexColon + 2 so that each "::" pair is stepped over as a
			// scope operator. A colon that is the last character leaves the line whole. Otherwise
			// the trimmed prefix up to and including the colon becomes the split length. For
			// example, a colon at index 6 of an unindented line gives 7, and the split keeps
			// characters 0 to 6.
			int indexColon = -1;
			while ((indexColon = _g3055._g3100(line, ':', indexColon + 2)) > -1)
			{
				if (indexColon == line.Length - 1)
					return;

				if (line[indexColon + 1] != ':')
					break;
			}
			if (indexColon > -1)
				braceDepthIncrease = line.Substring(0, indexColon + 1).Trim().Length;
		}
		else if (line.IndexOf(':') > -1)
		{
			// Check for ternary statement. 
			int index = _g3055._g3100(x, ':', 0);
			// A '?' before the colon means a ternary, and a following ':' means a scope operator;
			// either leaves braceDepthIncrease at zero. Otherwise the text before the colon is
			// tested as a single label, or as a phrase that both starts and ends with one of the
			// three _g1070 words, and the split falls just after the colon.
			if (index > -1)
			{
				int indexQuestion = x.IndexOf('?');
				if (indexQuestion == -1 || indexQuestion > index)
				{
					if (index == x.Length - 1 || x[index + 1] != ':')
					{
						string labelTest = x.Substring(0, index).TrimEnd();
						if (labelTest != "import") // avoid labeling Java import statement
						{
							if (_g2320._g2325(labelTest)) // label
								braceDepthIncrease = index + 1;
							else if (_g3023._g3027(labelTest, _g1070._g1108 + " ") || _g3023._g3027(labelTest, _g1070.Copyright_LorriVik_g1106 + " ") || _g3023._g3027(labelTest, _g1070._g1107 + " "))
							{
								if (_g3023._g3029(labelTest, " " + _g1070._g1108) || _g3023._g3029(labelTest, " " + _g1070.Copyright_LorriVik_g1106) || _g3023._g3029(labelTest, " " + _g1070._g1107)) // access modifier
									braceDepthIncrease = index + 1;
							}
						}
					}
				}
			}
		}

		if (isBraceInitializer)
		{
			// For a header form, the first parenthesized group ends the statement header, and the
			// split falls after its ')'. With no '(' and no trailing ';', the header continues on
			// the next line.
			int index = line.IndexOf('(');
			if (index > -1)
			{
				int indexClose = Copyright_LorriVik_g151._g159(line, index);
				if (indexClose > -1 && indexClose < line.Length)
					splitIndex = indexClose;
				else // incomplete external
					isIncomplete = true;

				return;
			}
			else if (!_g3023.Copyright_LorriVik_g3026(line, ';'))
			{ // incomplete external
				isIncomplete = true;
				return;
			}
		}
		else if (braceDepthIncrease > 0)
		{
			// A split happens only when text follows the keyword or label. The indent is added
			// back because braceDepthIncrease was measured on trimmed text. For example, with a
			// four-space indent, "done: x = 1;" gives 4 + 5 - 1 = 8, which is the colon's position
			// in line.
			if (x.Length > braceDepthIncrease)
				splitIndex = _g3055._g3073(line).Length + braceDepthIncrease - 1;
			return;
		}

		// The loop jumps between characters from the set _g423. Literals and bracketed groups are
		// skipped whole by moving index2 to their closing character, so separators inside them are
		// never examined. The bound check keeps IndexOfAny from starting past the end of the line.
		int index2 = -1; // position of the specific characters we need to check for
		while (index2 < line.Length - 1 && (index2 = line.IndexOfAny(_g423, index2 + 1)) > -1)
		{
			// When App._g84 is set, the method returns at once and the out values stay as they
			// currently are.
			if (App._g84)
				return;

			if (line[index2] == '"')
			{
				// A string with no closing quote means the literal, and so the statement,
				// continues on a later line.
				index2 = _g3055._g3112(line, index2);
				if (index2 == -1) // incomplete external
				{
					isIncomplete = true;
					return;
				}
			}
			else if (line[index2] == '\'')
			{
				// An unclosed character literal is not treated as incomplete; scanning simply
				// resumes after the quote.
				int indexClose = _g3055.Copyright_LorriVik_g3111(line, index2);
				if (indexClose > -1)
					index2 = indexClose;
			}
			else
			{
				// Text after a ';' splits off as the next statement. A ';' at the end of the line
				// means the statement is complete.
				if (line[index2] == ';') // end of a text block
				{
					if (index2 < line.Length - 1)
						splitIndex = index2;
					return;
				}
				else if (line[index2] == '}')
				{
					// A '}' followed by text splits just before the brace, unless the text begins
					// with the keyword in _g1070._g1128.
					if (index2 < line.Length - 1 && !_g3055._g3078(line, index2 + 1, _g1070._g1128, true, false, true))
					{
						splitIndex = index2 - 1;
						return;
					}
				}
				else if (line[index2] == '{')
				{
					bool isLambdaFirst;
					// When _g425 judges the text before '{' to be a header, the body starts a new
					// statement. If instead it raises its flag, _g374 is inserted before the brace
					// once, and index2 is advanced by the inserted length so it still points at
					// the brace.
					if (_g425(line, line.Substring(0, index2).TrimEnd(), lines, lineIndex, out isLambdaFirst))
					{
						splitIndex = index2 - 1;
						return;
					}
					else if (isLambdaFirst && !_g3055._g3079(line, index2 - 1, _g374, true, true, true))
					{
						line = line.Insert(index2, _g374);
						index2 += _g374.Length;
					}

					// The scan jumps to the matching '}'. Without one, the brace position is
					// reported and the statement is marked as continuing.
					int indexOpen = index2;
					index2 = Copyright_LorriVik_g151._g159(line, index2);
					if (index2 == -1)
					{
						unclosedBraceIndex = indexOpen;
						isIncomplete = true;
						return;
					}
				}
				else if (line[index2] == '[')
				{ // This index could be for a std::array declaration or an indexed array value, or a lambda
					// "[[" is noted before the skip. If the matching ']' ends the line, nothing
					// remains to examine.
					bool isStdArrayInit = index2 + 1 < line.Length && line[index2 + 1] == '[';
					index2 = Copyright_LorriVik_g151._g179(line, index2);
					if (index2 == -1)
					{
						isIncomplete = true;
						return;
					}

					if (isStdArrayInit && index2 == line.Length - 1)
						return;
				}
				else if (line[index2] == '(')
				{
					int indexOpen = index2;
					int indexClose = Copyright_LorriVik_g151._g159(line, index2);
					index2 = indexClose;
					if (index2 == -1)
					{
						isIncomplete = true;
						return;
					}

					// Check for a lambda preceeded by a function call
					int indexFunctionClose = indexOpen;
					do
					{
						bool isLambda;
						int indexLambdaClose = _g693._g694(line, indexFunctionClose + 1, lines, lineIndex, out isLambda);
						indexFunctionClose = indexLambdaClose;
						if (indexLambdaClose <= -1 || indexFunctionClose >= indexClose)
							break;
						if (App._g84)
							return;

						int indexNamedDelimiterClose = Copyright_LorriVik_g151._g159(line, indexFunctionClose);
						int indexTypeDelClose;
						int indexLambdaOpen;
						if (_g3055._g3078(line, indexNamedDelimiterClose + 1, '(', true))
						{ // SwigExternalException::~SwigExternalException(){}
							int indexTypeDelOpen = line.IndexOf('(', indexNamedDelimiterClose + 1);
							indexTypeDelClose = Copyright_LorriVik_g151._g159(line, indexTypeDelOpen);
							if (indexTypeDelClose <= -1)
								break;

							indexLambdaOpen = indexTypeDelClose + 1;
						}
						else
							indexLambdaOpen = indexNamedDelimiterClose + 1;

						char charAfterClose = _g3055.Copyright_LorriVik_g3116(line, indexLambdaOpen);
						if (charAfterClose == '{')
						{
							int indexLambdaBrace = line.IndexOf('{', indexLambdaOpen);
							splitIndex = indexLambdaBrace - 1;
							return;
						}
						else if (charAfterClose == '-' && _g3055._g3078(line, indexLambdaOpen, "->", true, false, true))
						{
							int indexLambdaBrace = line.IndexOf('{', indexLambdaOpen);
							splitIndex = indexLambdaBrace - 1;
							return;
						}
					}
					while (true);
				}
			}
		}

		// Reaching this point means no split was chosen. With a context that starts with '{', the
		// whole text is tested by _g425. Text that is not a header marks the statement as
		// continuing, appending _g374 once if the flag asks for it.
		if (_g3023._g3025(context, '{')) // if previous Statements loop Iteration had confirmed declaration
		{
			bool isLambdaFirst;
			if (!_g425(line, x, lines, lineIndex, out isLambdaFirst))
			{
				if (isLambdaFirst && !_g3023._g3029(line, _g374))
					line += _g374;

				isIncomplete = true;
			}
		}
		else if (_g3023._g3025(context, '}'))
		{ // if this is not the first function statement and it is not a declaration, do not consider the brace as a lambda
			// After a context that starts with '}', only a brace on this line keeps the statement
			// open.
			if (line.IndexOf('{') > -1)
				isIncomplete = true;
		}
		else
			isIncomplete = true;
	}

	/// <summary>
	/// Returns true when the text before a '{' looks like a header whose brace opens a body, and
	/// false when the brace begins a value, such as an initializer or an array index.
	/// restoreBraceDepth is set only on two false results: a parenthesized list followed by ':',
	/// and a trailing identifier that none of the keyword tests accepts. text must have at least
	/// one character, because its last character is read directly.
	/// </summary>
	private static bool _g425(string line, string text, List<string> lines, int lineIndex, out bool restoreBraceDepth)
	{
		restoreBraceDepth = false;

		char lastChar = text[text.Length - 1];
		// A trailing '=' means "= {", which starts an initializer value.
		if (lastChar == '=')
			return false;

		// Text that starts with the keyword in _g1070 counts as a body header only when '['
		// directly follows that keyword.
		if (_g3055._g3078(text, 0, _g1070.Copyright_LorriVik_g1111, true, true, true))
		{
			int indexKeyword = _g3023._g3032(text, _g1070.Copyright_LorriVik_g1111);
			if (_g3055.Copyright_LorriVik_g3116(text, indexKeyword + _g1070.Copyright_LorriVik_g1111.Length) != '[')
				return false;
		}

		// A trailing '>' with an '=' earlier, as in "x = std::vector<int>", is a typed
		// initializer.
		if (lastChar == '>' && text.IndexOf('=') > -1)
			return false;

		if (lastChar == ']') // this is a statement that ends with a value in brackets
		{
			int indexOpenBracket = Copyright_LorriVik_g151._g169(text, text.Length - 1);
			if (indexOpenBracket > 0)
			{
				// Check for a lambda first; a named lambda decl is also handled here.
				// cout<<[](int x, int y){ return x + y;}<<endl;
				// auto add1b = [] (int x, int y){return x+y;};
				// auto area = [](double r) -> double { return 3.14 * r * r; }; 
				if (_g3055._g3118(text, indexOpenBracket - 1) == ')')
					return true;

				bool isLambda;
				int indexLambdaClose = _g693._g694(line, indexOpenBracket, lines, lineIndex, out isLambda);
				// When the lambda scan reports the bracket's own position, the brackets begin a
				// lambda.
				if (indexLambdaClose == indexOpenBracket)
					return true;

				// This statement is a index of an array.
				return false;
			}
		}
		else if (_g2320._g2323(lastChar) || Char.IsDigit(lastChar) || lastChar == '_')
		{ // statement with a function or name after trimming semi colon
			// When the text holds a closed parenthesized list, as in "int f(int a) const", it is a
			// header. The exception is a ':' right after the ')', which returns false with the
			// flag raised.
			int index = text.IndexOf('(', 0);
			if (index > -1)
			{
				int indexClose = Copyright_LorriVik_g151._g159(text, index);
				if (indexClose > -1)
				{
					if (_g3055.Copyright_LorriVik_g3116(text, indexClose + 1) == ':') // ensures that this is not an access modifier
					{
						restoreBraceDepth = true;
						return false;
					}
					return true;
				}
			}

			if (index == -1)
			{
				string lastParsedIdentifier = _g2320._g2327(text, -1);
				if (lastParsedIdentifier.Length > 0)
				{
					if (lastParsedIdentifier.Length == text.Trim().Length)
						return true;
					else if (lastParsedIdentifier == "asm" || lastParsedIdentifier == "const" || lastParsedIdentifier == "volatile" || lastParsedIdentifier == "override" || lastParsedIdentifier == "final" || lastParsedIdentifier == "sealed")
						return true;
					else if (lastParsedIdentifier == App.Copyright_LorriVik_g66)
						return true;
					else if (_g3055.Copyright_LorriVik_g3101(text, "class", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(text, "struct", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(text, "enum", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(text, "union", 0, true) > -1 || _g3055.Copyright_LorriVik_g3101(text, "namespace", 0, true) > -1)
						return true;
					else
					{ // restore brace depth increase after the line was changed
						restoreBraceDepth = true;
						return false;
					}
				}
			}
		} 

		// Anything else, such as text ending in ')', is treated as a header whose brace opens a
		// body.
		return true;
	}

	public static void Copyright_LorriVik_g426(List<string> lines)
	{
		// Every entry in _g400 runs over the same list in order, so each one sees the list as the
		// earlier entries left it.
		foreach (var statement in _g400)
			statement._g399(lines);
	}

	/// <summary>
	/// Scans forward from startIndex and returns the first line that names the identifier and
	/// passes the tests. Lines shorter than two characters and lines starting with App's prefix
	/// constant are skipped. foundIndex is -1 when nothing matches, and isNonDeclaration tells
	/// which of the two tests accepted the line.
	/// </summary>
	private static bool _g427(List<string> lines, string name, int startIndex, out int foundIndex, out bool isNonDeclaration)
	{
		isNonDeclaration = false;
		for (int i = startIndex; i < lines.Count; ++i)
		{
			string line = lines[i].Trim();
			if (line.Length >= 2 && !_g3023._g3027(line, App.Copyright_LorriVik_g1) && _g3055.Copyright_LorriVik_g3101(line, name, 0, true) > -1)
			{
				if (_g1019._g1024(line, lines, i))
				{
					if (_g588._g623(line, "", true))
					{
						foundIndex = i;
						return true;
					}
				}
				else
				{
					string dummy;
					// Only the local trimmed copy is rewritten here, and the second output is
					// discarded; the list itself is not changed.
					_g3223._g3280(ref line, out dummy);
					// A non-declaration with a multiline initialization requires semicolon:
					if (_g3023.Copyright_LorriVik_g3026(line, ';') && _g588._g623(line, "", false))
					{
						foundIndex = i;
						isNonDeclaration = true;
						return true;
					}
				}
			}
		}
		foundIndex = -1;
		return false;
	}

	/// <summary>
	/// Works like _g427 but finds the name with _g3055._g3100 and _g2320._g2328, and accepts only
	/// lines that pass the declaration test.
	/// </summary>
	private static bool _g428(List<string> lines, string name, int startIndex, out int foundIndex)
	{
		for (int i = startIndex; i < lines.Count; ++i)
		{
			string line = lines[i].Trim();
			if (line.Length >= 2 && !_g3023._g3027(line, App.Copyright_LorriVik_g1))
			{
				int indexName = _g3055._g3100(line, name, 0, false, true);
				if (indexName > -1 && _g2320._g2328(line, indexName) && _g1019._g1024(line, lines, i) && _g588._g623(line, "", true))
				{
					foundIndex = i;
					return true;
				}
			}
		}
		foundIndex = -1;
		return false;
	}

	private static void _g429(ref string line, char symbol)
	{
		int index = -1;
		// After a space is inserted, the symbol moves one place right. The next search finds it
		// again at index + 1, but the character before it is now the space, so the loop moves on.
		// For example, "12*3" with '*' becomes "12 *3". The index - 1 > 0 test leaves a symbol at
		// position 0 or 1 untouched.
		while ((index = _g3055._g3100(line, symbol, index + 1)) > -1)
		{
			if (App._g84)
				return;

			if (index - 1 > 0 && index + 1 < line.Length)
			{
				if (_g2320._g2323(line[index - 1]) || Char.IsDigit(line[index - 1]) || line[index - 1] == '_')
				{
					if (_g2320.Copyright_LorriVik_g2321(line[index + 1]) || Char.IsDigit(line[index + 1]))
						line = line.Insert(index, " ");
				}
			}
		}
	}

	private static void _g430(ref string line)
	{
		// Each call works on the line returned by the previous call, so the replacements apply in
		// the order listed.
		line = _g3055._g3097(line, "LPBOOL", "BOOL *", true, true);
		line = _g3055._g3097(line, "LPBYTE", "BYTE *", true, true);
		line = _g3055._g3097(line, "LPCOLORREF", "DWORD *", true, true);
		line = _g3055._g3097(line, "LPDWORD", "DWORD *", true, true);
		line = _g3055._g3097(line, "LPINT", "int *", true, true);
		line = _g3055._g3097(line, "LPLONG", "long *", true, true);
		line = _g3055._g3097(line, "LPVOID", "void *", true, true);
		line = _g3055._g3097(line, "LPWORD", "WORD *", true, true);

		// Names without the LP prefix are mapped here in the same way, each to its base type
		// followed by " *".
		line = _g3055._g3097(line, "PBOOL", "BOOL *", true, true);
		line = _g3055._g3097(line, "PBOOLEAN", "BOOLEAN *", true, true);
		line = _g3055._g3097(line, "PBYTE", "BYTE *", true, true);
		line = _g3055._g3097(line, "PCHAR", "CHAR *", true, true);
		line = _g3055._g3097(line, "PDWORD", "DWORD *", true, true);
		line = _g3055._g3097(line, "PDWORDLONG", "DWORDLONG *", true, true);
		line = _g3055._g3097(line, "PDWORD_PTR", "DWORD_PTR *", true, true);
		line = _g3055._g3097(line, "PDWORD32", "DWORD32 *", true, true);
		line = _g3055._g3097(line, "PDWORD64", "DWORD64 *", true, true);
		line = _g3055._g3097(line, "PFLOAT", "FLOAT *", true, true);
		line = _g3055._g3097(line, "PHANDLE", "HANDLE *", true, true);
		line = _g3055._g3097(line, "PHKEY", "HKEY *", true, true);
		line = _g3055._g3097(line, "PINT", "int *", true, true);
		line = _g3055._g3097(line, "PINT_PTR", "INT_PTR *", true, true);
		line = _g3055._g3097(line, "PINT32", "INT32 *", true, true);
		line = _g3055._g3097(line, "PINT64", "INT64 *", true, true);
		line = _g3055._g3097(line, "PLONG", "LONG *", true, true);
		line = _g3055._g3097(line, "PLONGLONG", "LONGLONG *", true, true);
		line = _g3055._g3097(line, "PLONG_PTR", "LONG_PTR *", true, true);
		line = _g3055._g3097(line, "PLONG32", "LONG32 *", true, true);
		line = _g3055._g3097(line, "PLONG64", "LONG64 *", true, true);
		line = _g3055._g3097(line, "PSHORT", "SHORT *", true, true);
		line = _g3055._g3097(line, "PSIZE_T", "SIZE_T *", true, true);
		line = _g3055._g3097(line, "PSSIZE_T", "SSIZE_T *", true, true);
		line = _g3055._g3097(line, "PSTR", "CHAR *", true, true);
		line = _g3055._g3097(line, "PTBYTE", "TBYTE *", true, true);
		line = _g3055._g3097(line, "PTCHAR", "TCHAR *", true, true);
		line = _g3055._g3097(line, "PUCHAR", "UCHAR *", true, true);
		line = _g3055._g3097(line, "PUINT", "UINT *", true, true);
		line = _g3055._g3097(line, "PUINT_PTR", "UINT_PTR *", true, true);
		line = _g3055._g3097(line, "PUINT32", "UINT32 *", true, true);
		line = _g3055._g3097(line, "PUINT64", "UINT64 *", true, true);
		line = _g3055._g3097(line, "PULONG", "ULONG *", true, true);
		line = _g3055._g3097(line, "PULONGLONG", "ULONGLONG *", true, true);
		line = _g3055._g3097(line, "PULONG_PTR", "ULONG_PTR *", true, true);
		line = _g3055._g3097(line, "PULONG32", "ULONG32 *", true, true);
		line = _g3055._g3097(line, "PULONG64", "ULONG64 *", true, true);
		line = _g3055._g3097(line, "PUSHORT", "USHORT *", true, true);
		line = _g3055._g3097(line, "PVOID", "void *", true, true);
		line = _g3055._g3097(line, "PWCHAR", "WCHAR *", true, true);
		line = _g3055._g3097(line, "PWORD", "WORD *", true, true);
	}

	private static void _g432(ref string line)
	{
		// A table entry is replaced only where it stands as an operator. An occurrence followed by
		// a call parenthesis, punctuation or an operator character is skipped. So is one preceded
		// by an opening bracket or an operator character; "not" and "compl" are still replaced
		// after '?', ':', '=', '|', '&' or '^'. In "x = not y", neither neighbour matches, so
		// "not" is replaced by its paired value.
		foreach (var pair in Copyright_LorriVik_g431)
		{
			int index = -1;
			while ((index = _g3055.Copyright_LorriVik_g3101(line, pair.Key, index + 1, true)) > -1)
			{
				if (App._g84)
					return;

				int indexAfter = index + pair.Key.Length;
				if (indexAfter < line.Length)
				{
					char charAfter = _g3055.Copyright_LorriVik_g3116(line, indexAfter);
					if (charAfter == '(' || charAfter == '?' || charAfter == ':' || charAfter == ')' || charAfter == ',' || charAfter == ';' || charAfter == ']' || charAfter == '=' || charAfter == '!' || charAfter == '+' || charAfter == '-' || charAfter == '*' || charAfter == '/' || charAfter == '<' || charAfter == '>' || charAfter == '~' || charAfter == '|' || charAfter == '&' || charAfter == '^')
						continue;
				}

				if (index > 0)
				{
					char charBefore = _g3055._g3118(line, index - 1);
					if (charBefore == '(' || charBefore == ',' || charBefore == '[' || charBefore == '+' || charBefore == '-' || charBefore == '*' || charBefore == '/' || charBefore == '<' || charBefore == '>' || charBefore == '!' || charBefore == '~' || (pair.Key != "not" && pair.Key != "compl" && (charBefore == '?' || charBefore == ':' || charBefore == '=' || charBefore == '|' || charBefore == '&' || charBefore == '^')))
						continue;
				}

				// An occurrence at the start of the line, or after only whitespace, stays as
				// written.
				if (index != 0 && line.Substring(0, index).Trim().Length != 0)
					line = _g3055._g3095(line, index, pair.Key.Length, pair.Value);
			}
		}
	}

	private static void _g433(ref string line)
	{
		if (line.IndexOf('(') == -1)
			return;

		// The macro text from its start through its ')' is replaced, and any parameter list after
		// it stays. STDMETHOD(name) gives "virtual HRESULT STDMETHODCALLTYPE name".
		if (_g3055._g3078(line, 0, "STDMETHOD(", true, true, true))
		{ // STDMETHOD
			int index = _g3023._g3032(line, "STDMETHOD(");
			int indexOpen = line.IndexOf('(');
			int indexClose = Copyright_LorriVik_g151._g159(line, indexOpen);
			if (indexClose > -1)
			{
				string methodName = Copyright_LorriVik_g151.Copyright_LorriVik_g156(line, indexOpen, indexClose);
				if (methodName.Length > 0)
				{
					line = _g3055._g3095(line, index, 1 + indexClose - index, "virtual HRESULT STDMETHODCALLTYPE " + methodName);
					return;
				}
			}
		}
		else if (line.IndexOf('_') > -1 && _g3055._g3078(line, 0, "STDMETHOD_(", true, true, true))
		{ // STDMETHOD_(no param list)
			int index = _g3023._g3032(line, "STDMETHOD_(");
			int indexOpen = line.IndexOf('(');
			int indexClose = Copyright_LorriVik_g151._g159(line, indexOpen);
			if (indexClose > -1)
			{
				string typeAndName = Copyright_LorriVik_g151._g157(line, indexOpen, indexClose);
				if (typeAndName.Length > 0)
				{
					string[] parameters = _g3055._g3099(typeAndName, ',', false);
					if (parameters.Length == 2)
					{
						string returnType = parameters[0].Trim();
						string methodName = parameters[1].Trim();
						line = _g3055._g3095(line, index, 1 + indexClose - index, "virtual " + returnType + " STDMETHODCALLTYPE " + methodName);
						return;
					}
				}
			}
		}
		else if (line.IndexOf('_') > -1 && _g3055._g3078(line, 0, "STDMETHODIMP_(", true, true, true))
		{ // STDMETHODIMP_(no parm list)
			int index = _g3023._g3032(line, "STDMETHODIMP_(");
			int indexOpen = line.IndexOf('(');
			int indexClose = Copyright_LorriVik_g151._g159(line, indexOpen);
			if (indexClose > -1)
			{
				string typeAndName = Copyright_LorriVik_g151._g157(line, indexOpen, indexClose);
				if (typeAndName.Length > 0)
				{
					string[] parameters = _g3055._g3099(typeAndName, ',', false);
					if (parameters.Length == 1)
					{
						string returnType = parameters[0].Trim();
						line = _g3055._g3095(line, index, 1 + indexClose - index, returnType + " STDMETHODCALLTYPE");
					}
				}
			}
		}
	}

	private static void _g434(ref string line)
	{
		string upper = line.Trim();
		// TRY becomes the _g1122 keyword at the same indent. The END_CATCH forms become the
		// literal line "ignore" with no indent.
		if (upper == "TRY")
		{
			line = _g3055._g3073(line) + _g1070._g1122;
			return;
		}
		else if (upper == "END_CATCH" || upper == "END_CATCH_ALL")
		{
			line = "ignore";
			return;
		}

		// CATCH(type, name) and AND_CATCH(type, name) become the catch keyword followed by "(type
		// name)". Any other number of parts leaves the line unchanged.
		if (_g3023._g3027(upper, "CATCH(") || _g3023._g3027(upper, "AND_CATCH("))
		{ // CATCH(SwigExternalException&, svalue)
			int indexOpen = line.IndexOf('(');
			int indexClose = Copyright_LorriVik_g151._g159(line, indexOpen);
			if (indexClose > -1)
			{
				string typeAndName = Copyright_LorriVik_g151._g157(line, indexOpen, indexClose);
				if (typeAndName.Length > 0)
				{
					string[] parameters = _g3055._g3099(typeAndName, ',', false);
					if (parameters.Length == 2)
					{
						string returnType = parameters[0].Trim();
						string methodName = parameters[1].Trim();
						line = _g3055._g3073(line) + _g1070.Copyright_LorriVik_g1076 + " (" + returnType + " " + methodName + ")";
						return;
					}
				}
			}
		}
		else if (_g3023._g3027(upper, "CATCH_ALL(") || _g3023._g3027(upper, "AND_CATCH_ALL("))
		{ // CATCH_ALL(e)
			int indexOpen = line.IndexOf('(');
			string typeAndName = Copyright_LorriVik_g151._g157(line, indexOpen);
			if (typeAndName.Length > 0)
			{
				string[] parameters = _g3055._g3099(typeAndName, ',', false);
				if (parameters.Length == 1)
				{
					// For CATCH_ALL(e), the exception type depends on the App target flags:
					// "Exception" for three of them and "System.Exception" for _g38. Under any
					// other flag the line is left unchanged.
					if (App._g30 || App._g32 || App.Copyright_LorriVik_g36)
					{
						line = _g3055._g3073(line) + _g1070.Copyright_LorriVik_g1076 + " (Exception " + typeAndName + ")";
						return;
					}
					else if (App._g38)
					{
						line = _g3055._g3073(line) + _g1070.Copyright_LorriVik_g1076 + " (System.Exception " + typeAndName + ")";
						return;
					}
				}
			}
		}
		else
		{
			// THROW_LAST(); becomes the bare throw keyword followed by ';'. THROW(e) becomes the
			// throw keyword, then e, then ';'.
			if (_g3023._g3024(upper) == "THROW_LAST();")
			{
				line = _g3055._g3073(line) + _g1070._g1119 + ";";
				return;
			}
			else if (_g3023._g3027(upper, "THROW("))
			{ // THROW(e)
				int indexOpen = line.IndexOf('(');
				string typeAndName = Copyright_LorriVik_g151._g157(line, indexOpen);
				if (typeAndName.Length > 0)
				{
					string[] parameters = _g3055._g3099(typeAndName, ',', false);
					if (parameters.Length == 1)
						line = _g3055._g3073(line) + _g1070._g1119 + " " + typeAndName + ";";
				}
			}
		}
	}

	private static void _g435(ref string line)
	{
		int index = -1;
		// Each string literal is handled in turn: its L, u or u8 prefix and a trailing 's' suffix
		// are removed, then the scan continues from the closing quote.
		while ((index = _g3055._g3100(line, "\"", index + 1, false, true)) > -1)
		{
			if (App._g84)
				return;

			if (index > 0)
			{
				// "u8" ends in '8', so only the third branch can match it. index moves back with
				// the removed prefix, so it still points at the opening quote.
				if (line[index - 1] == 'L')
					line = line.Remove(--index, 1);
				else if (line[index - 1] == 'u') // u""
					line = line.Remove(--index, 1);
				else if (_g3055._g3079(line, index - 1, "u8", false, false, true))
					line = line.Remove(index -= 2, 2);
			}

			int indexClose = _g3055._g3112(line, index);
			// An unterminated literal stops the prefix scan, and the rest of the line is left as
			// it is.
			if (indexClose == -1)
				break;
			if (indexClose + 1 < line.Length && line[indexClose + 1] == 's') // remove the std::string literal suffix
				line = line.Remove(indexClose + 1, 1);
			index = indexClose;
		}
		int index2 = -1;
		// _T("...") and TEXT("...") are unwrapped to the quoted literal alone, so _T("abc")
		// becomes "abc". A wrapped value that is not a quoted string keeps its macro.
		while ((index2 = _g3055.Copyright_LorriVik_g3101(line, "_T(", index2 + 1, true)) > -1)
		{
			if (App._g84)
				return;

			int indexOpen = line.IndexOf('(', index2);
			int indexClose = Copyright_LorriVik_g151._g159(line, indexOpen);
			if (indexClose > -1)
			{
				string constant = Copyright_LorriVik_g151._g157(line, indexOpen, indexClose);
				if (_g3023._g3027(constant, "\"") && _g3023._g3029(constant, "\""))
					line = _g3055._g3095(line, index2, 1 + indexClose - index2, constant);
			}
		}
		int index3 = -1;
		while ((index3 = _g3055.Copyright_LorriVik_g3101(line, "TEXT(", index3 + 1, true)) > -1)
		{
			if (App._g84)
				return;

			int indexOpen = line.IndexOf('(', index3);
			int indexClose = Copyright_LorriVik_g151._g159(line, indexOpen);
			if (indexClose > -1)
			{
				string constant = Copyright_LorriVik_g151._g157(line, indexOpen, indexClose);
				if (_g3023._g3027(constant, "\"") && _g3023._g3029(constant, "\""))
					line = _g3055._g3095(line, index3, 1 + indexClose - index3, constant);
			}
		}
	}

	private static void Copyright_LorriVik_g436(ref string line)
	{
		int index = -1;
		// A prefix is removed only when _g3055 finds the character literal's closing quote. After
		// the removal, index points at the quote, and the next search starts just past it.
		while ((index = _g3055._g3100(line, "L\'", index + 1, false, true)) > -1)
		{
			if (App._g84)
				return;

			if (_g3055.Copyright_LorriVik_g3111(line, index + 1) > -1)
				line = line.Remove(index, 1);
		}
		int index2 = -1;
		while ((index2 = _g3055._g3100(line, "u\'", index2 + 1, false, true)) > -1)
		{
			if (App._g84)
				return;

			if (_g3055.Copyright_LorriVik_g3111(line, index2 + 1) > -1)
				line = line.Remove(index2, 1);
		}
		int index3 = -1;
		// The u8 prefix is two characters long, so the closing quote is checked at index3 + 2 and
		// both characters are removed.
		while ((index3 = _g3055._g3100(line, "u8\'", index3 + 1, false, true)) > -1)
		{
			if (App._g84)
				return;

			if (_g3055.Copyright_LorriVik_g3111(line, index3 + 2) > -1)
				line = line.Remove(index3, 2);
		}
	}
}
