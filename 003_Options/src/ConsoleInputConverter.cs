/// <summary>
/// Rewrites C++ console input into calls on a ConsoleInput helper for a VB, C#-style or Java
/// target. This covers cin extractions, setf/unsetf/flags calls, and cin used as a condition.
/// Convert first normalises wide and std-qualified forms, then tries a flag call, then an
/// extraction or condition. A consumed line goes to ConversionNotes.RemoveLine, and a rewritten
/// condition is returned through line. Reads from a plain statement are inserted into lines just
/// after lineIndex. The static skipWhitespace flag carries skipws/noskipws state between lines and
/// files until ResetSkipWhitespace restores it; ConversionLifecycle.PrepareFile calls that reset.
/// </summary>
internal static class ConsoleInputConverter
{
    public static void ResetSkipWhitespace()
	{
		skipWhitespace = true;
	}
	/// <summary>
	/// True matches a C++ stream's default of skipping leading whitespace. The value becomes the
	/// boolean argument of every generated ReadToWhiteSpace call.
	/// </summary>
	private static bool skipWhitespace = true;

	/// <summary>
	/// line is ref so a rewritten condition can be handed back in place. lineHandled tells the
	/// caller that the original line has been consumed.
	/// </summary>
	public static void Convert(ref string line, System.Text.StringBuilder lineBuilder, System.Collections.Generic.List<string> lines, int lineIndex, bool wrapInBraces, out bool lineHandled)
	{
		lineHandled = false;

		line = StringHelper.ReplaceWholeWord(line, "wcin", "cin", true, true); // C++ wide character cin, which isn't supported here.
		line = StringHelper.ReplaceWholeWord(line, "std::wcin", "cin", true, true);
		MethodCallReplacer.ReplaceCall(ref line, "std::cin.get", "System.in.read", 0);
		MethodCallReplacer.ReplaceCall(ref line, "cin.get", "System.in.read", 0);
		StreamVariables.ReplaceCinAliases(ref line);

		// A lone setf/unsetf/flags call emits no code. Its effect lives only in skipWhitespace or
		// a conversion note, so the line itself is removed.
		if (TryConvertFlagCall(line))
		{
			ConversionNotes.RemoveLine(lineBuilder);
			lineHandled = true;
			return;
		}

		bool bIfWhileStatement;
		string sIfWhileStatement;
		if (TryConvertCinStatement(line, lines, lineIndex, out bIfWhileStatement, out sIfWhileStatement, wrapInBraces))
		{
			HelperClasses.Require(HelperClass.ConsoleInput);
			// A condition keeps its line, rewritten in place. A plain extraction is replaced by
			// the read lines already inserted after it, so its own line is removed.
			if (bIfWhileStatement)
			{
				line = sIfWhileStatement;
			}
			else
			{
				ConversionNotes.RemoveLine(lineBuilder);
				lineHandled = true;
			}
		}
	}

	/// <summary>
	/// Splits a flag expression on '|' outside brackets, so "ios::skipws | ios::hex" gives skipws
	/// and hex. Only skipws follows set; the format flags add a note whether set is true or false.
	/// Flags not listed, such as ios::dec, are ignored.
	/// </summary>
	private static void ApplyFlags(string flags, bool set)
	{
		foreach (string flag in StringHelper.SplitOutsideBrackets(flags, '|', false))
		{
			switch (flag.Trim())
			{
				case "ios::boolalpha":
				case "std::ios::boolalpha":
					ConversionNotes.Add(MessageId.CinBoolAlpha);
					break;
				case "ios::hex":
				case "std::ios::hex":
					ConversionNotes.Add(MessageId.CinHex);
					break;
				case "ios::oct":
				case "std::ios::oct":
					ConversionNotes.Add(MessageId.CinOct);
					break;
				case "ios::skipws":
				case "std::ios::skipws":
					skipWhitespace = set;
					break;
			}
		}
	}

	private static bool TryConvertFlagCall(string line)
	{
        // This handles some simple cases where setf or unsetf are the only things in the cin code.

        line = StringHelper.ReplaceWholeWord(line, "std::cin", "cin", true, true);
		// Only the first cin. occurrence is examined, and only the first '(' after it.
		int iPos = StringHelper.IndexOfWholeWord(line, "cin.", 0, true);
		if (iPos == -1)
		{
			return false;
		}

		string sFunctionName = Identifiers.GetWordAfter(line, iPos + "cin.".Length);
		int iFirstParen = StringHelper.IndexOfOutsideStrings(line, '(', iPos);
		if (iFirstParen == -1)
		{
			return false;
		}

		string[] arguments = StringHelper.SplitOutsideBrackets(Brackets.GetContents(line, iFirstParen), ',', false);
		if (arguments.Length == 2)
		{
			// This is cases like cin.setf (ios::boolalpha, ios::boolalpha).
			if (sFunctionName == "setf")
			{
				return false;
			}
		}
		// Only single-argument calls are converted here. A masked form such as
		// cin.setf(ios::boolalpha, ios::boolalpha) returns false, and Convert moves on to
		// TryConvertCinStatement.
		if (arguments.Length != 1)
		{
			return false;
		}

		switch (sFunctionName)
		{
			case "setf":
				ApplyFlags(arguments[0].Trim(), true);
				break;
			case "unsetf":
				ApplyFlags(arguments[0].Trim(), false);
				break;
			// flags(x) is handled like setf(x). Flags that are not named are not cleared.
			case "flags":
				ApplyFlags(arguments[0].Trim(), true);
				break;
			default:
				return false;
		}
		return true;
	}

	/// <summary>
	/// Returns true when the line is a bare cin test or contains a cin &gt;&gt; extraction. For a
	/// condition, the new text is in condition; for a statement, read lines have been inserted into
	/// lines.
	/// </summary>
	private static bool TryConvertCinStatement(string line, System.Collections.Generic.List<string> lines, int lineIndex, out bool isCondition, out string condition, bool wrapInBraces)
	{
		isCondition = false;
		condition = "";
		// Quick exit when cin appears nowhere outside string literals.
		if (StringHelper.IndexOfOutsideStrings(line, "cin", 0, false, true) == -1)
		{
			return false;
		}
		// if (cin)
		// if (cin==0)
		// if (cin==true)
		// while (cin)
		// while (cin==0)
		// while (cin==true)
		string sIndent = StringHelper.GetIndent(line);
		// VB conditions are recognised by a leading If, ElseIf or Do While. Other targets defer to
		// ControlStatements.IsConditional.
		if (App.TargetIsVB)
		{
			isCondition = StringHelper.StartsWithWord(line, 0, "If ", true, false, false) ||
				StringHelper.StartsWithWord(line, 0, "ElseIf ", true, false, false) ||
				StringHelper.StartsWithWord(line, 0, "Do While ", true, false, false);
		}
		else
		{
			isCondition = ControlStatements.IsConditional(line);
		}
		if (isCondition)
		{
			if (App.TargetIsVB)
			{
				// The whole trimmed text must match exactly. "If cin Then" is rewritten here; any
				// other condition falls through to the extraction search.
				switch (line.Trim())
				{
					case "If cin Then":
						condition = sIndent + "If ConsoleInput.LastReadWasGood Then";
						return true;
					case "ElseIf cin Then":
						condition = sIndent + "ElseIf ConsoleInput.LastReadWasGood Then";
						return true;
					case "Do While cin":
						condition = sIndent + "Do While ConsoleInput.LastReadWasGood";
						return true;
				}
			}
			else
			{
				// Whitespace is stripped from both sides, so "if( cin )" also matches. The
				// stream's truth test becomes LastReadWasGood, written as a method call under Java
				// syntax.
				if (TextCompare.RemoveWhitespace(line) == TextCompare.RemoveWhitespace("if (cin)"))
				{
					if (App.UsesJavaSyntax)
					{
						condition = sIndent + "if (ConsoleInput.lastReadWasGood())";
					}
					else
					{
						condition = sIndent + "if (ConsoleInput.LastReadWasGood)";
					}
					return true;
				}
				if (TextCompare.RemoveWhitespace(line) == TextCompare.RemoveWhitespace("else if (cin)"))
				{
					if (App.UsesJavaSyntax)
					{
						condition = sIndent + "else if (ConsoleInput.lastReadWasGood())";
					}
					else
					{
						condition = sIndent + "else if (ConsoleInput.LastReadWasGood)";
					}
					return true;
				}
				if (TextCompare.RemoveWhitespace(line) == TextCompare.RemoveWhitespace("while (cin)"))
				{
					if (App.UsesJavaSyntax)
					{
						condition = sIndent + "while (ConsoleInput.lastReadWasGood())";
					}
					else
					{
						condition = sIndent + "while (ConsoleInput.LastReadWasGood)";
					}
					return true;
				}
			}
		}

		string sParens = "";
		// Normalising "cin>>" to "cin >>" lets the one search below find both spellings.
		line = StringHelper.ReplaceWholeWord(line, "cin>>", "cin >>", true, true);
		line = StringHelper.ReplaceWholeWord(line, "std::cin>>", "std::cin >>", true, true);
		if (StringHelper.IndexOfWholeWord(line, "cin >>", 0, true) > -1 || StringHelper.IndexOfWholeWord(line, "std::cin >>", 0, true) > -1)
		{
			int iPos = -1;
			string sName;

			// insertOffset counts lines already inserted after lineIndex, so each new line lands
			// below the last. With braces, "{" goes at lineIndex+1, the first read at +2, and "}"
			// after the last read.
			int insertOffset = 1;
			if (wrapInBraces)
			{
				if (App.TargetIsVB)
				{
					lines.Insert(lineIndex + insertOffset, sIndent + "{");
				}
				else
				{
					// Outside VB, braces sit one indent unit left of the statement. With 8 spaces
					// and a 4-space unit this gives 4 spaces. An indent no longer than the unit is
					// kept unchanged.
					string tabbedIndent = sIndent.Length > Indentation.Unit.Length ? sIndent.Substring(0,
						sIndent.Length - Indentation.Unit.Length) : sIndent;
					lines.Insert(lineIndex + insertOffset, tabbedIndent + "{");
				}
				insertOffset++;
			}

			// iPos+1 restarts the search just past the previous >>, so every operand is visited in
			// source order.
			while ((iPos = StringHelper.IndexOfOutsideStrings(line, ">>", iPos + 1, false, true)) > -1)
			{
				if (App.CancelRequested)
				{
					return false;
				}
				// In a statement, a >> inside round brackets is a shift, not an extraction, and is
				// skipped. In a condition, every >> is taken.
				if (isCondition || !Brackets.IsInside(line, iPos, BracketKind.Round))
				{
					int iEnd = iPos;
					if (isCondition)
					{
						iEnd = StringHelper.IndexOfOutsideStrings(line, ">>", iEnd + 1, false, true);
					}
					else
					{
						// The operand ends at the next >> that is not inside round brackets. For
						// example, "cin >> a[(x>>1)] >> b" yields "a[(x>>1)]" first, then "b".
						while (true)
						{
							if (App.CancelRequested)
							{
								return false;
							}
							int iLeftShiftEquals = StringHelper.IndexOfOutsideStrings(line, ">>", iEnd + 1, false, true);
							iEnd = iLeftShiftEquals;
							if (iLeftShiftEquals > -1 && Brackets.IsInside(line, iEnd, BracketKind.Round))
							{
								continue;
							}
							break;
						}
					}

					// -1 means this is the last operand. It runs to the end of the line, minus a
					// trailing ' Then', ')' or ';'.
					if (iEnd > -1)
					{
						sName = line.Substring(iPos + 2, iEnd - iPos - 2).Trim();
					}
					else
					{
						if (App.TargetIsVB)
						{
							if (StringHelper.StartsWithWord(line, 0, "If", true, false, false) ||
								StringHelper.StartsWithWord(line, 0, "ElseIf", true, false, false))
							{
								string sTemp = line;
								if (TextCompare.EndsWith(sTemp, " Then"))
								{
									sTemp = sTemp.Substring(0, sTemp.Length - " Then".Length);
								}
								sName = sTemp.Substring(iPos + 2).Trim();
							}
							else
							{
								sName = line.Substring(iPos + 2).Trim();
							}
						}
						else
						{
							if (isCondition)
							{
								// TrimEnd removes every trailing ')', so "if (cin >> x)" gives
								// "x".
								sName = line.Substring(iPos + 2).Trim().TrimEnd(')');
							}
							else
							{
								sName = line.Substring(iPos + 2).Trim().TrimEnd(';');
							}
						}
					}

					// bSetting stays true for a manipulator. A manipulator changes skipWhitespace
					// or adds a note but emits no read.
					bool bSetting = true;
					switch (sName)
					{
						case "boolalpha":
						case "cin.boolalpha":
						case "std::cin.boolalpha":
						case "std::boolalpha":
							ConversionNotes.Add(MessageId.CinBoolAlpha);
							break;
						case "hex":
						case "cin.hex":
						case "std::cin.hex":
						case "std::hex":
							ConversionNotes.Add(MessageId.CinHex);
							break;
						case "noboolalpha":
						case "cin.noboolalpha":
						case "std::cin.noboolalpha":
						case "std::noboolalpha":
							ConversionNotes.Add(MessageId.CinNoBoolAlpha);
							break;
						case "noskipws":
						case "cin.noskipws":
						case "std::cin.noskipws":
						case "std::noskipws":
							skipWhitespace = false;
							break;
						case "oct":
						case "cin.oct":
						case "std::cin.oct":
						case "std::oct":
							ConversionNotes.Add(MessageId.CinOct);
							break;
						case "skipws":
						case "cin.skipws":
						case "std::cin.skipws":
						case "std::skipws":
							skipWhitespace = true;
							break;
						// ws is treated the same as skipws: later reads skip whitespace.
						case "ws":
						case "cin.ws":
						case "std::cin.ws":
						case "std::ws":
							skipWhitespace = true;
							break;
						case "dec":
						case "cin.dec":
						case "std::cin.dec":
						case "std::dec":
							break;
						default:
							// setiosflags and resetiosflags with exactly one argument hand it to
							// ApplyFlags. With any other argument count, break leaves the switch
							// with bSetting still true, so no read is emitted.
							if (Identifiers.GetIdentifier(sName, 0) == "setiosflags" ||
								Identifiers.GetIdentifier(sName, 0) == "std::setiosflags" ||
								Identifiers.GetIdentifier(sName, 0) == "resetiosflags" ||
								Identifiers.GetIdentifier(sName, 0) == "std::resetiosflags" ||
								Identifiers.GetIdentifier(sName, 0) == "setbase" ||
								Identifiers.GetIdentifier(sName, 0) == "std::setbase")
							{
								string sNumeric = "";
								int iFirstParen = StringHelper.IndexOfOutsideStrings(sName, '(', 0);
								if (iFirstParen > -1)
								{
									string[] arguments = StringHelper.SplitOutsideBrackets(Brackets.GetContents(sName, iFirstParen), ',', false);
									if (arguments.Length != 1)
									{
										break;
									}
									sNumeric = arguments[0].Trim();
								}

								if (TextCompare.StartsWith(sName, "setiosflags") || TextCompare.StartsWith(sName, "std::setiosflags"))
								{
									ApplyFlags(sNumeric, true);
								}
								else if (TextCompare.StartsWith(sName, "resetiosflags") || TextCompare.StartsWith(sName, "std::resetiosflags"))
								{
									ApplyFlags(sNumeric, false);
								}
								else
								{
									bSetting = false;
								}
							}
							else
							{
								bSetting = false;
							}
							break;
					}
					if (!bSetting)
					{
						// The operand's declared type chooses the form of the read. A char takes
						// the first character of the token; a type with a parse method wraps the
						// token in it; any other type takes the raw string.
						VariableType eType = Variables.GetVariableType(sName);

						string sReadObject = "";
						string sBoolean;
						if (App.TargetIsVB)
						{
							// bool.ToString gives "True"/"False", which VB keeps. Other targets
							// lowercase it to "true"/"false".
							sBoolean = skipWhitespace.ToString();
						}
						else
						{
							sBoolean = skipWhitespace.ToString().ToLower();
						}

						if (App.TargetIsJava)
						{
							if (eType == VariableType.Char)
							{
								sReadObject = sName + " = ConsoleInput.readToWhiteSpace(" + sBoolean + ").charAt(0)";
							}
							else
							{
								string sBoxingMethod = ParseMethods.GetParseMethod(eType);
								if (sBoxingMethod.Length > 0)
								{
									sReadObject = sName + " = " + sBoxingMethod + "(ConsoleInput.readToWhiteSpace(" + sBoolean + "))";
								}
								else
								{
									sReadObject = sName + " = ConsoleInput.readToWhiteSpace(" + sBoolean + ")";
								}
							}
						}
						else if (App.TargetIsDotNet)
						{
							if (eType == VariableType.Char)
							{
								if (App.TargetIsCSharp)
								{
									sReadObject = sName + " = ConsoleInput.ReadToWhiteSpace(" + sBoolean + ")[0]";
								}
								else
								{
									sReadObject = sName + " = ConsoleInput.ReadToWhiteSpace(" + sBoolean + ").Chars(0)";
								}
							}
							else
							{
								string sBoxingMethod = ParseMethods.GetParseMethod(eType);
								if (sBoxingMethod.Length > 0)
								{
									sReadObject = sName + " = " + sBoxingMethod + "(ConsoleInput.ReadToWhiteSpace(" + sBoolean + "))";
								}
								else
								{
									sReadObject = sName + " = ConsoleInput.ReadToWhiteSpace(" + sBoolean + ")";
								}
							}
						}
						// In a condition, each read becomes a non-empty test, joined with && or
						// AndAlso. "cin >> a >> b" gives two tests. Parsed and char values are
						// turned back to text before their length is checked.
						if (isCondition)
						{
							if (sParens.Length > 0)
							{
								if (App.TargetIsVB)
								{
									sParens += " AndAlso ";
								}
								else
								{
									sParens += " && ";
								}
							}
							bool bTextRead = eType != VariableType.Char && ParseMethods.GetParseMethod(eType).Length == 0;
							if (App.UsesJavaSyntax)
							{
								sParens += bTextRead ? "(" + sReadObject + ").length() > 0" : "String.valueOf(" + sReadObject + ").length() > 0";
							}
							else
							{
								sParens += bTextRead ? "(" + sReadObject + ").Length > 0" : "(" + sReadObject + ").ToString().Length > 0";
							}
						}
						else
						{
							// Reads from a statement become separate lines, inserted in the order
							// the operands appear.
							lines.Insert(lineIndex + insertOffset, sIndent + sReadObject + ";");
							insertOffset++;
						}
					}
				}
			}

			if (wrapInBraces)
			{
				if (App.TargetIsVB)
				{
					lines.Insert(lineIndex + insertOffset, sIndent + "}");
				}
				else
				{
					string tabbedIndent = sIndent.Length > Indentation.Unit.Length ? sIndent.Substring(0,
						sIndent.Length - Indentation.Unit.Length) : sIndent;
					lines.Insert(lineIndex + insertOffset, tabbedIndent + "}");
				}
				insertOffset++;
			}

			if (isCondition)
			{
				if (App.TargetIsVB)
				{
					if (StringHelper.StartsWithWord(line, 0, "If", true, false, false))
					{
						condition = sIndent + "If " + sParens + " Then";
					}
					else if (StringHelper.StartsWithWord(line, 0, "ElseIf", true, false, false))
					{
						condition = sIndent + "ElseIf " + sParens + " Then";
					}
					else if (StringHelper.StartsWithWord(line, 0, "Do While", true, false, false))
					{
						condition = sIndent + "Do While " + sParens;
					}
				}
				else
				{
					// The first '(' and its matching ')' delimit the condition, and everything
					// between them is replaced by the joined tests. "while (cin >> n)" becomes
					// "while (" + test for n + ")".
					int iStart = line.IndexOf('(');
					int iEnd = Brackets.FindClosing(line, iStart);
					if (iEnd > -1)
					{
						condition = line;
						condition = StringHelper.ReplaceRange(condition, iStart + 1, iEnd - iStart - 1, sParens);
					}
				}
			}

			return true;
		}
		return false;
	}
}
