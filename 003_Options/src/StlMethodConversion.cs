internal static partial class StlMethodConversion
{
	/// <summary>
	/// Rewrites a "variable.compare(...)" call on the line. For Java, only the one-argument form is
	/// renamed to compareTo. For .NET, the span from the variable through the closing parenthesis
	/// is replaced by a static Compare or CompareOrdinal call on the target's string type, and the
	/// variable is then found again in the new text.
	/// </summary>
	private static void ConvertStringCompare(ref string line, int methodPosition, string variableName, ref int variableStart, ref int variableEnd)
	{
		// Goes on only when "compare" is followed by '(' after any whitespace, so a bare member
		// reference without a call is left alone.
		if (StringFunctions.NextNonWhitespaceChar(line, methodPosition + "compare".Length) == '(')
		{
			// Takes the first '(' at or after the method name, which the check above showed is the
			// call's own parenthesis.
			int paren = line.IndexOf('(', methodPosition);

			string allParameters = Parentheses.GetContents(line, paren);
			// If the parentheses don't contain parameters they can't be converted, so nothing should be done.
			if (allParameters.Length == 0)
			{
				return;
			}

			// The closing parenthesis fixes the end of the text to replace. A result of -1 means
			// it is not on this line, so the line is left unchanged.
			int closeParenPosition = Parentheses.FindClosing(line, paren);
			if (closeParenPosition == -1)
			{
				return;
			}

			// Splits only on commas outside brackets, so a nested argument such as f(a, b) stays
			// one parameter.
			string[] parameters = StringFunctions.SplitOutsideBrackets(allParameters, ',', false);

			if (App.ConvertingToJava)
			{
				if (parameters.Length == 1)
				{
					// Only a single-argument compare maps straight to compareTo; other argument
					// counts are left as written for Java.
					MethodRenaming.RenameWithArgumentCount(ref line, variableEnd, "compare", "compareTo", 1);
				}
			}
			else if (App.ConvertingToDotNet)
			{
				string argument1 = "";
				string argument2 = "";
				string argument3 = "";
				// These three are filled only when there is more than one parameter. The
				// one-parameter case below reads parameters[0] directly instead.
				if (parameters.Length > 1)
				{
					argument1 = parameters[0].Trim();
					argument2 = parameters[1].Trim();
					argument3 = parameters[2].Trim();
				}
				// argument4 is the start offset in the compared string for the 3- and 4-parameter
				// forms. argument5 makes every generated Compare ordinal.
				string argument4 = "0";
				string argument5 = "System.StringComparison.Ordinal";

				string newText;
				string systemQualifier = TypeMapping.GetQualifiedSystemType(SystemType.String);

				// When set, the variable's positions are recomputed after the switch, because the
				// replacement moved the variable name inside the new call.
				bool conversionMade = false;

				switch (parameters.Length)
				{
					case 1:
						// Example: "s.compare(t)" becomes "<qualifier>.CompareOrdinal(s, t)".
						newText = systemQualifier + ".CompareOrdinal(" + variableName + ", " + parameters[0].Trim() + ")";
						// Length is (1 + closeParenPosition) - variableStart, so the replaced span
						// runs from the variable's first character up to and including ')'.
						line = StringFunctions.ReplaceSubstring(line, variableStart, (1 + closeParenPosition) - variableStart, newText);
						break;
					case 3:
						// Example: "s.compare(2, 4, t)" becomes "<qualifier>.Compare(s, 2, t, 0,
						// 4, System.StringComparison.Ordinal)". The position and length are
						// reordered around the other string.
						newText = systemQualifier + ".Compare(" + variableName + ", " + argument1 + ", " + argument3 + ", " + argument4 + ", " + argument2 + ", " + argument5 + ")";
						line = StringFunctions.ReplaceSubstring(line, variableStart, (1 + closeParenPosition) - variableStart, newText);
						conversionMade = true;
						break;
					case 4:
						string argument6 = parameters[3].Trim();

						// If both length arguments are the same text, it is passed once. Otherwise
						// a System.Math.Min of the two is emitted, so the smaller length is
						// compared.
						if (argument2 == argument6)
						{
							newText = systemQualifier + ".Compare(" + variableName + ", " + argument1 + ", " + argument3 + ", " + argument4 + ", " + argument2 + ", " + argument5 + ")";
						}
						else
						{
							// Example: "s.compare(0, n, t, m)" gives a Compare with length
							// "System.Math.Min(n, m)" and start offset 0 in t.
							newText = systemQualifier + ".Compare(" + variableName + ", " + argument1 + ", " + argument3 + ", " + argument4 + ", System.Math.Min(" + argument2 + ", " + argument6 + "), " + argument5 + ")";
						}

						line = StringFunctions.ReplaceSubstring(line, variableStart, (1 + closeParenPosition) - variableStart, newText);
						conversionMade = true;
						break;
					case 5:
						// In the five-parameter form, the fourth argument replaces the fixed 0 as
						// the start in the other string. The fifth is that string's length, and it
						// takes part in the same equal-or-Min choice.
						string argument7 = parameters[3].Trim();
						string argument8 = parameters[4].Trim();

						if (argument2 == argument8)
						{
							newText = systemQualifier + ".Compare(" + variableName + ", " + argument1 + ", " + argument3 + ", " + argument7 + ", " + argument2 + ", " + argument5 + ")";
						}
						else
						{
							newText = systemQualifier + ".Compare(" + variableName + ", " + argument1 + ", " + argument3 + ", " + argument7 + ", System.Math.Min(" + argument2 + ", " + argument8 + "), " + argument5 + ")";
						}

						line = StringFunctions.ReplaceSubstring(line, variableStart, (1 + closeParenPosition) - variableStart, newText);
						conversionMade = true;
						break;
				}

				if (conversionMade)
				{
					// The variable now follows "Compare(", so it is searched for as a whole word
					// from its old start. variableEnd is derived from the name's length.
					variableStart = StringFunctions.IndexOfWord(line, variableName, variableStart, true);
					variableEnd = variableStart + variableName.Length;
				}
			}
		}
	}
	/// <summary>
	/// Replaces "variable.empty()" with an emptiness test for the target language, but only when
	/// the parentheses are empty. Example for Java: "s.empty()" becomes "s.length() == 0". Targets
	/// other than Java, VB, C# and Python leave the line unchanged.
	/// </summary>
	private static void ConvertStringEmpty(ref string line, int methodPosition, string variableName, ref int variableStart, ref int variableEnd)
	{
		if (StringFunctions.NextNonWhitespaceChar(line, methodPosition + "empty".Length) == '(')
		{
			int paren = line.IndexOf('(', methodPosition);

			string allParameters = Parentheses.GetContents(line, paren);
			// If the parentheses contain parameters they can't be converted, so nothing should be done.
			if (allParameters.Length != 0)
			{
				return;
			}

			int closeParenPosition = Parentheses.FindClosing(line, paren);
			if (closeParenPosition == -1)
			{
				return;
			}

			string newText;
			if (App.ConvertingToJava)
			{
				newText = variableName + ".length() == 0";
			}
			else if (App.ConvertingToVB)
			{
				newText = "String.IsNullOrEmpty(" + variableName + ")";
			}
			else if (App.ConvertingToCSharp)
			{
				newText = "string.IsNullOrEmpty(" + variableName + ")";
			}
			else if (App.ConvertingToPython)
			{
				newText = "len(" + variableName + ") == 0";
			}
			else
			{
				// No form exists for any other target, so the line is returned untouched.
				return;
			}

			// Replaces everything from the variable through the closing parenthesis, including
			// ".empty()".
			line = StringFunctions.ReplaceSubstring(line, variableStart, (1 + closeParenPosition) - variableStart, newText);

			// In every emitted form the variable keeps a whole-word occurrence, so it is searched
			// for again from its old start.
			variableStart = StringFunctions.IndexOfWord(line, variableName, variableStart, true);
			variableEnd = variableStart + variableName.Length;

			// Only the Java and Python forms end in "== 0". Those go through
			// NegationAdjuster.AdjustNegatedEmptyCheck with the freshly updated variable
			// positions.
			if (App.ConvertingToJava || App.ConvertingToPython)
			{
				NegationAdjuster.AdjustNegatedEmptyCheck(ref line, ref variableStart, ref variableEnd);
			}
		}
	}
	/// <summary>
	/// Tries each queue member in a fixed order and returns true on the first one handled. It
	/// returns false when nothing matched, so the caller can try other conversions.
	/// </summary>
	public static bool ConvertQueueMethods(ref string line, string elementType, ref int variableStart, ref int variableEnd)
	{
		//--------------------------------------------------------------------------------------------------
		// Convert STL queue methods/properties:

		if (variableEnd < line.Length && StringFunctions.TextMatchesAt(line, variableEnd, ".back", false, true, true))
		{
			// The queue's 'back' method has no equivalent in the other languages.
			ConversionNotes.AddNote(NoteType.NoEquivalentToSTLQueueBackMethod);
			// ".back" only records a note. The text is left as written, and true still ends queue
			// handling for this occurrence.
			return true;
		}

		// The target check runs before Rename, so Java never attempts the Enqueue rename. After a
		// push rename, ConvertPushedValue processes the pushed argument using elementType.
		if ((App.ConvertingToJava && MethodRenaming.Rename(ref line, variableEnd, "push", "offer")) || (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "push", "Enqueue")))
		{
			ConvertPushedValue(ref line, variableEnd, elementType);
			return true;
		}

		if (App.ConvertingToJava)
		{
			// Matches only "pop()" written with empty parentheses, right after the variable.
			if (MethodRenaming.Rename(ref line, variableEnd, "pop()", "poll()"))
			{
				return true;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "pop()", "Dequeue()"))
		{
			return true;
		}

		if (App.ConvertingToJava)
		{
			if (MethodRenaming.Rename(ref line, variableEnd, "front()", "peek()"))
			{
				return true;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "front()", "Peek()"))
		{
			return true;
		}

		// size() becomes the Count property for .NET. Java has no rename here, so a Java line
		// falls through to the later checks.
		if (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "size()", "Count"))
		{
			return true;
		}

		if (App.ConvertingToJava)
		{
			if (MethodRenaming.Rename(ref line, variableEnd, "empty()", "isEmpty()"))
			{
				return true;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "empty()", "Count == 0"))
		{
			// The emitted "Count == 0" is a comparison. The updated positions then go through
			// NegationAdjuster.AdjustNegatedEmptyCheck.
			NegationAdjuster.AdjustNegatedEmptyCheck(ref line, ref variableStart, ref variableEnd);
			return true;
		}

		return false;
	}
	/// <summary>
	/// Works like the queue conversion, but with no result. For Java, top() is renamed to peek(),
	/// and the push argument is converted without renaming push. For .NET, top, pop, size and empty
	/// are renamed, and push is renamed only with exactly one argument.
	/// </summary>
	public static void ConvertStackMethods(ref string line, string elementType, ref int variableStart, ref int variableEnd)
	{
		//--------------------------------------------------------------------------------------------------
		// Convert STL stack methods/properties:

		if (App.ConvertingToJava)
		{
			// A successful rename ends processing for this occurrence, so at most one member is
			// converted per call.
			if (MethodRenaming.Rename(ref line, variableEnd, "top()", "peek()"))
			{
				return;
			}
		}
		else if (App.ConvertingToDotNet)
		{
			if (MethodRenaming.Rename(ref line, variableEnd, "top()", "Peek()"))
			{
				return;
			}
			if (MethodRenaming.Rename(ref line, variableEnd, "pop()", "Pop()"))
			{
				return;
			}
			if (MethodRenaming.Rename(ref line, variableEnd, "size()", "Count"))
			{
				return;
			}
			if (MethodRenaming.Rename(ref line, variableEnd, "empty()", "Count == 0"))
			{
				NegationAdjuster.AdjustNegatedEmptyCheck(ref line, ref variableStart, ref variableEnd);
				return;
			}
		}

		if (App.ConvertingToJava)
		{
			// For Java, push keeps its name. Only the pushed value goes through
			// ConvertPushedValue.
			if (StringFunctions.TextMatchesAt(line, variableEnd, ".push(", false, false, true))
			{
				ConvertPushedValue(ref line, variableEnd, elementType);
				return;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.RenameWithArgumentCount(ref line, variableEnd, "push", "Push", 1))
		{
			ConvertPushedValue(ref line, variableEnd, elementType);
			return;
		}
	}
	/// <summary>
	/// Maps an exception's what() to getMessage() for Java or the Message property for .NET.
	/// "position" is where the rename looks for the member. Other targets are left unchanged.
	/// </summary>
	public static void ConvertExceptionWhat(ref string line, int position)
	{
		if (App.ConvertingToJava)
		{
			MethodRenaming.Rename(ref line, position, "what()", "getMessage()");
			return;
		}
		else if (App.ConvertingToDotNet)
		{
			MethodRenaming.Rename(ref line, position, "what()", "Message");
			return;
		}
	}
	/// <summary>
	/// Handles size, empty, front, back and at by direct text replacement and returns true. It then
	/// rewrites whole-line sort or reverse statements. The positions are passed by value, so
	/// updates made by the helpers stay local. A false result can still come with a line changed by
	/// the sort helpers.
	/// </summary>
	public static bool ConvertArrayMethods(ref string line, string variableName, int variableStart, int variableEnd)
	{
		//--------------------------------------------------------------------------------------------------
		// Vector and String methods:

		if (variableEnd < line.Length && StringFunctions.TextMatchesAt(line, variableEnd, ".size()", false, true, true))
		{
			if (App.ConvertingToJava)
			{
				// Example: "v.size()" becomes "v.length".
				line = StringFunctions.ReplaceSubstring(line, variableEnd, ".size()".Length, ".length");
			}
			else if (App.ConvertingToDotNet)
			{
				line = StringFunctions.ReplaceSubstring(line, variableEnd, ".size()".Length, ".Length");
			}
			else if (App.ConvertingToPython)
			{
				// Python has no member form, so the whole "v.size()" span becomes "len(v)".
				line = StringFunctions.ReplaceSubstring(line, variableStart, (variableEnd + ".size()".Length) - variableStart, "len(" + variableName + ")");
			}

			// Returns true even for a target not listed above, in which case the line is
			// unchanged.
			return true;
		}

		if (variableEnd < line.Length && StringFunctions.TextMatchesAt(line, variableEnd, ".empty()", false, true, true))
		{
			if (App.ConvertingToJava)
			{
				line = StringFunctions.ReplaceSubstring(line, variableEnd, ".empty()".Length, ".length == 0");
			}
			else if (App.ConvertingToDotNet)
			{
				line = StringFunctions.ReplaceSubstring(line, variableEnd, ".empty()".Length, ".Length == 0");
			}
			else if (App.ConvertingToPython)
			{
				// In Python, emptiness is tested by truthiness. "!v.empty()" becomes "v", and
				// "v.empty()" becomes "not v". Example: "if (!v.empty())" becomes "if (v)".
				if (variableStart > 0 && StringFunctions.PreviousNonWhitespaceChar(line, variableStart - 1) == '!')
				{
					// Searching backward from the variable finds the '!'. The replaced span starts
					// there, so the '!' is removed together with ".empty()".
					int prevPos = line.LastIndexOf('!', variableStart);
					line = StringFunctions.ReplaceSubstring(line, prevPos, (variableEnd + ".empty()".Length) - prevPos, variableName);
				}
				else
				{
					line = StringFunctions.ReplaceSubstring(line, variableStart, (variableEnd + ".empty()".Length) - variableStart, "not " + variableName);
				}
			}

			return true;
		}

		if (variableEnd < line.Length && StringFunctions.TextMatchesAt(line, variableEnd, ".front()", false, true, true))
		{
			// The same index form works in every target, so ".front()" becomes "[0]" with no
			// language check.
			line = StringFunctions.ReplaceSubstring(line, variableEnd, ".front()".Length, "[0]");

			return true;
		}

		if (variableEnd < line.Length && StringFunctions.TextMatchesAt(line, variableEnd, ".back()", false, true, true))
		{
			if (App.ConvertingToJava)
			{
				// Example: "v.back()" becomes "v[v.length - 1]".
				line = StringFunctions.ReplaceSubstring(line, variableEnd, ".back()".Length, "[" + variableName + ".length - 1]");
			}
			else if (App.ConvertingToDotNet)
			{
				line = StringFunctions.ReplaceSubstring(line, variableEnd, ".back()".Length, "[" + variableName + ".Length - 1]");
			}
			else if (App.ConvertingToPython)
			{
				line = StringFunctions.ReplaceSubstring(line, variableEnd, ".back()".Length, "[len(" + variableName + ") - 1]");
			}

			return true;
		}

		if (variableEnd < line.Length && StringFunctions.TextMatchesAt(line, variableEnd, ".at(", false, true, true))
		{
			// The ')' is replaced before ".at(". The prefix shrinks from 4 characters to 1, so
			// replacing it first would shift closePos. Example: "v.at(i + 1)" becomes "v[i + 1]".
			int openPos = line.IndexOf('(', variableEnd);
			int closePos = Parentheses.FindClosing(line, openPos);
			// If no matching ')' is found, the line stays as is but true is still returned.
			if (closePos > -1)
			{
				line = StringFunctions.ReplaceSubstring(line, closePos, 1, "]");
				line = StringFunctions.ReplaceSubstring(line, variableEnd, ".at(".Length, "[");
			}

			return true;
		}

		//--------------------------------------------------------------------------------------------------
		// Convert sorting:

		if (App.ConvertingToDotNet)
		{
			// Turns a sort over rbegin()/rend() into begin()/end() form with a greater comparator,
			// which the steps below can then recognize.
			ConvertReverseIteratorSort(ref line, variableName, variableStart, variableEnd);
		}



		ConvertSortCalls(ref line, variableName, ref variableStart, ref variableEnd);


		if (variableEnd < line.Length)
		{
			if (StringFunctions.TextMatchesAt(line, variableEnd, ".begin()", false, true, true) || StringFunctions.TextMatchesAt(line, variableEnd, ".cbegin()", false, true, true))
			{
				// The variable must be the first argument of a call, which means the character
				// before it, ignoring whitespace, is '('.
				if ((((variableStart - 1) > 0) && StringFunctions.PreviousNonWhitespaceChar(line, variableStart - 1) == '(')) // If the variable directly follows an opening parenthesis:
				{
					// The last '(' at or before the variable's start is the call's opening
					// parenthesis.
					int openParen = line.LastIndexOf('(', variableStart);
					int closeParen = Parentheses.FindClosing(line, openParen);
					if (closeParen > -1)
					{
						int commaSearchStart;
						if (StringFunctions.TextMatchesAt(line, variableEnd, ".begin()", false, true, true))
						{
							commaSearchStart = variableEnd + ".begin()".Length;
						}
						else
						{
							commaSearchStart = variableEnd + ".cbegin()".Length;
						}

						if (StringFunctions.NextNonWhitespaceChar(line, commaSearchStart) == ',')
						{
							// A comma after begin() marks a second argument, the end iterator,
							// which is checked below.
							int comma = line.IndexOf(',', commaSearchStart); // If the sort function has a comma after the '.begin()':

							// The call name is all the text before '(' trimmed. It therefore
							// matches only when the call starts the line, as in "    std::sort(".
							// Text like "x = sort(" does not match.
							string sortMethod = line.Substring(0, openParen).Trim();
							bool sortIsStdSort = (sortMethod == "std::sort" || sortMethod == "sort") && (StringFunctions.TextMatchesAt(line, 0, "std::sort", true, true, true) || StringFunctions.TextMatchesAt(line, 0, "sort", true, true, true));

							bool sortIsStdReverse;
							// Java has no reverse conversion here, so std::reverse is never
							// rewritten for Java.
							if (App.ConvertingToJava)
							{
								sortIsStdReverse = false;
							}
							else
							{
								sortIsStdReverse = (sortMethod == "std::reverse" || sortMethod == "reverse") && (StringFunctions.TextMatchesAt(line, 0, "std::reverse", true, true, true) || StringFunctions.TextMatchesAt(line, 0, "reverse", true, true, true));
							}

							// There could be a space between the end of the parameters and the semi colon.
							if ((sortIsStdSort || sortIsStdReverse) && closeParen == line.TrimEnd(new char[] {';', ' '}).Length - 1)
							{
								// Everything between the comma and ')' is the end iterator plus
								// any comparator.
								string secondParameter = line.Substring(comma + 1, closeParen - comma - 1).Trim();
								if (sortIsStdSort)
								{
									// Removing the std:: prefixes lets one comparison cover both
									// spellings of less and greater.
									secondParameter = StringFunctions.ReplaceWholeWord(secondParameter, "std::less", "less", false, true);
									secondParameter = StringFunctions.ReplaceWholeWord(secondParameter, "std::greater", "greater", false, true);

									// Example: "std::sort(v.begin(), v.end());" becomes
									// "System.Array.Sort(v);" in C#. The original indentation is
									// kept.
									if (secondParameter == variableName + ".end()" || TextComparison.EqualsIgnoringWhitespace(secondParameter, variableName + ".end(), less") || secondParameter == variableName + ".cend()" || TextComparison.EqualsIgnoringWhitespace(secondParameter, variableName + ".cend(), less"))
									{
										if (App.ConvertingToVB)
										{
											line = StringFunctions.GetIndentation(line) + "System.Array.Sort(" + variableName + ")";
										}
										else if (App.ConvertingToCSharp)
										{
											line = StringFunctions.GetIndentation(line) + "System.Array.Sort(" + variableName + ");";
										}
										else if (App.ConvertingToJava)
										{
											line = StringFunctions.GetIndentation(line) + "Arrays.sort(" + variableName + ");";
										}
										else if (App.ConvertingToPython)
										{
											line = StringFunctions.GetIndentation(line) + variableName + ".sort()";
										}

										// The line was rebuilt from scratch, so the variable is
										// found again from index 0.
										variableStart = StringFunctions.IndexOfWord(line, variableName, 0, true);
										variableEnd = variableStart + variableName.Length;
										return true;
									}
									else if (App.ConvertingToDotNet)
									{
										// Only the .end() spelling is accepted with greater. The
										// lambda negates CompareTo, so larger elements come first.
										if (TextComparison.EqualsIgnoringWhitespace(secondParameter, variableName + ".end(), greater"))
										{
											if (App.ConvertingToVB)
											{
												line = StringFunctions.GetIndentation(line) + "System.Array.Sort(" + variableName + ", Function(a, b) -1 * a.CompareTo(b))";
											}
											else if (App.ConvertingToCSharp)
											{
												line = StringFunctions.GetIndentation(line) + "System.Array.Sort(" + variableName + ", (a, b) => -1 * a.CompareTo(b));";
											}

											variableStart = StringFunctions.IndexOfWord(line, variableName, 0, true);
											variableEnd = variableStart + variableName.Length;
											return true;
										}
										else
										{
											// Any other two-part argument is taken as end iterator
											// plus comparer. Example: "sort(v.begin(), v.end(),
											// cmp);" becomes "v.Sort(cmp);".
											string[] comparisonParameters = StringFunctions.SplitOutsideBrackets(secondParameter, ',', false);
											if (comparisonParameters.Length == 2)
											{
												string comparisonParameter2 = comparisonParameters[1].Trim();
												line = StringFunctions.GetIndentation(line) + variableName + ".Sort(" + comparisonParameter2 + ");";
												variableStart = StringFunctions.IndexOfWord(line, variableName, 0, true);
												variableEnd = variableStart + variableName.Length;
												return true;
											}
										}
									}
								}
								else if (sortIsStdReverse && secondParameter == variableName + ".end()")
								{
									// Example: "std::reverse(v.begin(), v.end());" becomes
									// "System.Array.Reverse(v);" in C# or "v.reverse()" in Python.
									if (App.ConvertingToVB)
									{
										line = StringFunctions.GetIndentation(line) + "System.Array.Reverse(" + variableName + ")";
									}
									else if (App.ConvertingToCSharp)
									{
										line = StringFunctions.GetIndentation(line) + "System.Array.Reverse(" + variableName + ");";
									}
									else if (App.ConvertingToPython)
									{
										line = StringFunctions.GetIndentation(line) + variableName + ".reverse()";
									}

									variableStart = StringFunctions.IndexOfWord(line, variableName, 0, true);
									variableEnd = variableStart + variableName.Length;
									return true;
								}
							}
						}
					}
				}
			}
		}

		// No accessor matched and no whole-line sort or reverse was produced.
		return false;
	}
	/// <summary>
	/// Replaces the arguments of "sort(v.rbegin(), v.rend())" with "v.begin(), v.end(),
	/// std::greater&lt;int&gt;()" and keeps the rest of the line. This is for the sort handling
	/// that runs afterward.
	/// </summary>
	private static void ConvertReverseIteratorSort(ref string line, string variableName, int variableStart, int variableEnd)
	{
		if (variableEnd < line.Length && StringFunctions.TextMatchesAt(line, variableEnd, ".rbegin()", false, true, true) && (((variableStart - 1) > 0) && StringFunctions.PreviousNonWhitespaceChar(line, variableStart - 1) == '('))
		{
			int openParen = line.LastIndexOf('(', variableStart);
			int closeParen = Parentheses.FindClosing(line, openParen);
			if (closeParen > -1)
			{
				string sortMethod = line.Substring(0, openParen).Trim();

				if (sortMethod == "std::sort" || sortMethod == "sort")
				{
					if (StringFunctions.TextMatchesAt(line, 0, "std::sort", true, true, true) || StringFunctions.TextMatchesAt(line, 0, "sort", true, true, true))
					{
						string allParameters = Parentheses.GetContents(line, openParen, closeParen);
						if (allParameters.Length > 0)
						{
							string[] parameters = StringFunctions.SplitOutsideBrackets(allParameters, ',', false);
							// Both arguments must match exactly after trimming, and there must be
							// exactly two of them.
							if (parameters.Length == 2 && parameters[0].Trim() == variableName + ".rbegin()" && parameters[1].Trim() == variableName + ".rend()")
							{
								// The comparator is always written with int, whatever the
								// container's element type.
								line = StringFunctions.ReplaceSubstring(line, openParen + 1, closeParen - openParen - 1, variableName + ".begin(), " + variableName + ".end(), std::greater<int>()"); // std::greater<int>
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Maps linked-list members in a fixed order. The first rename that succeeds ends the call.
	/// erase and insert only add a note. For .NET, back() and front() become Last.Value and
	/// First.Value. Sort calls and begin/cbegin iterators are handled last.
	/// </summary>
	public static void ConvertListMethods(ref string line, string variableName, string elementType, ref int variableStart, ref int variableEnd)
	{
		//--------------------------------------------------------------------------------------------------
		// Convert STL list methods/properties:

		if (variableEnd < line.Length && StringFunctions.TextMatchesAt(line, variableEnd, ".erase", false, true, true))
		{
			// The list's 'erase' method has no equivalent in the other languages.
			ConversionNotes.AddNote(NoteType.NoEquivalentToSTLListEraseMethod);
			// The text is left as written, and further list handling stops for this occurrence.
			return;
		}

		if (variableEnd < line.Length && StringFunctions.TextMatchesAt(line, variableEnd, ".insert", false, true, true))
		{
			// The list's 'insert' method has no equivalent in the other languages.
			ConversionNotes.AddNote(NoteType.NoEquivalentToSTLListInsertMethod);
			return;
		}

		// Java is checked first, so the AddLast rename is tried only for .NET. After either
		// rename, the pushed value is converted.
		if ((App.ConvertingToJava && MethodRenaming.Rename(ref line, variableEnd, "push_back", "addLast")) || (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "push_back", "AddLast")))
		{
			ConvertPushedValue(ref line, variableEnd, elementType);
			return;
		}

		if ((App.ConvertingToJava && MethodRenaming.Rename(ref line, variableEnd, "push_front", "addFirst")) || (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "push_front", "AddFirst")))
		{
			ConvertPushedValue(ref line, variableEnd, elementType);
			return;
		}

		if (App.ConvertingToJava)
		{
			if (MethodRenaming.Rename(ref line, variableEnd, "pop_back()", "removeLast()"))
			{
				return;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "pop_back()", "RemoveLast()"))
		{
			return;
		}

		if (App.ConvertingToJava)
		{
			if (MethodRenaming.Rename(ref line, variableEnd, "pop_front()", "removeFirst()"))
			{
				return;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "pop_front()", "RemoveFirst()"))
		{
			return;
		}

		if (App.ConvertingToJava)
		{
			if (MethodRenaming.Rename(ref line, variableEnd, "back()", "getLast()"))
			{
				return;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "back()", "Last.Value"))
		{
			return;
		}

		if (App.ConvertingToJava)
		{
			if (MethodRenaming.Rename(ref line, variableEnd, "front()", "getFirst()"))
			{
				return;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "front()", "First.Value"))
		{
			return;
		}

		if (App.ConvertingToDotNet)
		{
			// "remove" is matched without parentheses, so its arguments are carried over
			// unchanged.
			if (MethodRenaming.Rename(ref line, variableEnd, "remove", "Remove"))
			{
				return;
			}
			if (MethodRenaming.Rename(ref line, variableEnd, "size()", "Count"))
			{
				return;
			}
			if (MethodRenaming.Rename(ref line, variableEnd, "clear()", "Clear()"))
			{
				return;
			}
		}

		if (App.ConvertingToJava)
		{
			if (MethodRenaming.Rename(ref line, variableEnd, "empty()", "isEmpty()"))
			{
				return;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "empty()", "Count == 0"))
		{
			NegationAdjuster.AdjustNegatedEmptyCheck(ref line, ref variableStart, ref variableEnd);
			return;
		}

		//--------------------------------------------------------------------------------------------------
		// Convert sorting:

		ConvertReverseIteratorSort(ref line, variableName, variableStart, variableEnd);


		ConvertSortCalls(ref line, variableName, ref variableStart, ref variableEnd);


		if (variableEnd < line.Length)
		{
			if (StringFunctions.TextMatchesAt(line, variableEnd, ".begin()", false, true, true) || StringFunctions.TextMatchesAt(line, variableEnd, ".cbegin()", false, true, true))
			{
				// ConvertIteratorCalls gets the first chance and may update the line and
				// positions. After that, begin() is renamed, or cbegin() if begin() did not match.
				ConvertIteratorCalls(ref line, variableName, ref variableStart, ref variableEnd);

				if (App.ConvertingToJava)
				{
					if (MethodRenaming.Rename(ref line, variableEnd, "begin()", "iterator()"))
					{
						return;
					}
					// The result is ignored because processing ends either way.
					MethodRenaming.Rename(ref line, variableEnd, "cbegin()", "iterator()");
					return;
				}
				else if (App.ConvertingToDotNet)
				{
					if (MethodRenaming.Rename(ref line, variableEnd, "begin()", "GetEnumerator()"))
					{
						return;
					}
					MethodRenaming.Rename(ref line, variableEnd, "cbegin()", "GetEnumerator()");
					return;
				}
			}
		}
	}
	/// <summary>
	/// Applies the same pattern to sets: empty, clear and size first, then insert. insert is
	/// renamed to add or Add only when it has exactly one argument. Sorting and begin/cbegin
	/// iterators are handled the same way as for lists.
	/// </summary>
	public static void ConvertSetMethods(ref string line, string variableName, string elementType, ref int variableStart, ref int variableEnd)
	{
		if (App.ConvertingToJava)
		{
			if (MethodRenaming.Rename(ref line, variableEnd, "empty()", "isEmpty()"))
			{
				return;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.Rename(ref line, variableEnd, "empty()", "Count == 0"))
		{
			NegationAdjuster.AdjustNegatedEmptyCheck(ref line, ref variableStart, ref variableEnd);
			return;
		}

		if (App.ConvertingToDotNet)
		{
			if (MethodRenaming.Rename(ref line, variableEnd, "clear()", "Clear()"))
			{
				return;
			}
			if (MethodRenaming.Rename(ref line, variableEnd, "size()", "Count"))
			{
				return;
			}
		}

		if (App.ConvertingToJava)
		{
			// insert with any other argument count has no rename and falls through to the sort and
			// iterator handling.
			if (MethodRenaming.RenameWithArgumentCount(ref line, variableEnd, "insert", "add", 1))
			{
				return;
			}
		}
		else if (App.ConvertingToDotNet && MethodRenaming.RenameWithArgumentCount(ref line, variableEnd, "insert", "Add", 1))
		{
			return;
		}

		//--------------------------------------------------------------------------------------------------
		// Convert sorting:

		ConvertReverseIteratorSort(ref line, variableName, variableStart, variableEnd);


		ConvertSortCalls(ref line, variableName, ref variableStart, ref variableEnd);


		if (variableEnd < line.Length)
		{
			if (StringFunctions.TextMatchesAt(line, variableEnd, ".begin()", false, true, true) || StringFunctions.TextMatchesAt(line, variableEnd, ".cbegin()", false, true, true))
			{
				// As with lists, iterator calls are converted before begin()/cbegin() is renamed.
				ConvertIteratorCalls(ref line, variableName, ref variableStart, ref variableEnd);

				if (App.ConvertingToJava)
				{
					if (MethodRenaming.Rename(ref line, variableEnd, "begin()", "iterator()"))
					{
						return;
					}
					MethodRenaming.Rename(ref line, variableEnd, "cbegin()", "iterator()");
					return;
				}
				else if (App.ConvertingToDotNet)
				{
					if (MethodRenaming.Rename(ref line, variableEnd, "begin()", "GetEnumerator()"))
					{
						return;
					}
					MethodRenaming.Rename(ref line, variableEnd, "cbegin()", "GetEnumerator()");
					return;
				}
			}
		}
	}
}
