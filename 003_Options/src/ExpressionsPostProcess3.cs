/*
 * Rewrites C++ source text that is being converted into another target language, mostly by editing
 * a string passed by ref. PlacesToIgnore checks whether a name followed by a parameter list and a
 * body is a function-like macro to skip, and can record it in a macro table. Each of the other
 * methods scans the text with index-based loops that restart the search one past the last hit
 * after each edit. Most loops check App.ConversionCanceled, so a cancel returns early and leaves
 * the text partly rewritten. App target-language flags and Options choose between the rewrites.
 */
using System;
using System.Collections.Generic;

public static partial class ExpressionsPostProcess3
{
    /// <summary>
    /// Returns true only when the first code occurrence of the name is followed directly by '(' and
    /// a matching ')' is found. Past that point, one of two cases must hold. If either
    /// ignoreOutsideCreateMacro or the smart-pointer option is set, the body after ')' must be
    /// empty, or must contain one of the parameters, or the list must have no parameters. If
    /// neither flag is set, the definition is ignored without checking the body.
    /// </summary>
    public static bool PlacesToIgnore(
    string sProjectContent,
      string text_to_place_parentheses_around,
    DefineMacroTable byRef_build_log,
      bool bProjectWindows,
      int lineNumber,
      bool ignoreOutsideCreateMacro)
    {
        int Location = MiscFunctions.IndexOfCode(sProjectContent, text_to_place_parentheses_around, 0, false, true);
        bool ignoreTrue = false;
        if ((Location + text_to_place_parentheses_around.Length < sProjectContent.Length) && (MiscFunctions.CharAtIndex(sProjectContent, Location + text_to_place_parentheses_around.Length) == '('))
        {
            // The character at this start index was just checked to be '(', so IndexOf returns
            // that same position.
            int openingBraceLocation = (int) (sProjectContent.IndexOf('(', Location + text_to_place_parentheses_around.Length));
            int closingBraceLocation = (int) (BraceFunctions.GetEndingIndexBrace(sProjectContent, openingBraceLocation));

            // A result of -1 means no matching parenthesis was found, and the method then returns
            // false.
            if (closingBraceLocation > -1)
            {
                if ((openingBraceLocation == (Location + text_to_place_parentheses_around.Length)) || ((closingBraceLocation + 1) < sProjectContent.Length))
                {
                    if (ignoreOutsideCreateMacro || Options.Default.PointerToSmartPointerUpdate)
                    {
                        // Takes the parameter list between the parentheses and, on the next line,
                        // everything after ')' as the macro body.
                        string macroParameters = (string) (BraceFunctions.GetTrimmedTextBetweenIndexes(sProjectContent, openingBraceLocation, closingBraceLocation));
                        string text_contents_within_parentheses = (string) ((sProjectContent.Substring(closingBraceLocation + 1)).Trim());

                        bool ellipsisParameter = false;
                        bool parameterMatch = false;
                        string[] individualMacroParameters;
                        if (macroParameters.Trim().Length > 0)
                        {
                            // Example: for "MAX(a, b) ((a)>(b)?(a):(b))" the list splits into "a"
                            // and "b", and the body contains "a", so parameterMatch becomes true.
                            // Contains is a plain substring test, so a parameter also matches when
                            // it appears inside a longer word.
                            individualMacroParameters = MiscFunctions.SplitString(macroParameters, ',', false);
                            for (int j = 0; j < individualMacroParameters.Length; j++)
                            {
                                individualMacroParameters[j] = individualMacroParameters[j].Trim();
                                // A variadic "..." is not looked for in the body. It is only
                                // passed on through ellipsisParameter.
                                if (individualMacroParameters[j] == "...")
                                {
                                    ellipsisParameter = true;
                                }
                                else if (text_contents_within_parentheses.Contains(individualMacroParameters[j]))
                                {
                                    parameterMatch = true;
                                }
                            }
                        }
                        else
                        {
                            // An empty "()" list leaves this null, which lets the second branch
                            // below accept any non-empty body.
                            individualMacroParameters = null;
                        }

                        if (text_contents_within_parentheses.Length == 0)
                        {
                            // With a null table, only the decision is returned and nothing is
                            // recorded.
                            if (byRef_build_log != null)
                            {
                                byRef_build_log.AddMacro(text_to_place_parentheses_around, individualMacroParameters, text_contents_within_parentheses, ellipsisParameter, bProjectWindows, lineNumber, false);
                            }
                            ignoreTrue = true; // parameter-less macro
                        }
                        else if (parameterMatch || individualMacroParameters == null)
                        {
                            // Appends a fixed suffix to each whole-word use of the macro's own
                            // name, so the stored body no longer contains that name as a whole
                            // word.
                            text_contents_within_parentheses = MiscFunctions.ReplaceWholeWords(text_contents_within_parentheses, text_to_place_parentheses_around, text_to_place_parentheses_around + "DorbevoTempFlag_", true, true);

                            if (byRef_build_log != null)
                            {
                                byRef_build_log.AddMacro(text_to_place_parentheses_around, individualMacroParameters, text_contents_within_parentheses, ellipsisParameter, bProjectWindows, lineNumber, false);
                            }
                            ignoreTrue = true;
                        }
                    }
                    else
                    {
                        // The definition is ignored whether or not the message is logged; only
                        // CreateSmartPointerMacro controls the message.
                        if (Options.Default.CreateSmartPointerMacro)
                        {
                            ConversionMessages.AddMessage(MessageTypes.DefineMacroIgnored);
                        }

                        ignoreTrue = true;
                    }
                }
            }
        }

        // Stays false when the name is missing, is not directly followed by '(', or has parameters
        // that a non-empty body never mentions.
        return ignoreTrue;
    }

    /// <summary>
    /// Two passes. The first handles each _g404 occurrence outside quotes that is directly followed
    /// by '{': it wraps the braced block in parentheses and deletes the _g404 text. The second
    /// wraps qualifying brace blocks found anywhere in code.
    /// </summary>
    private static void InsertBraceInitializerParentheses(ref string sProjectContent)
    {
        int index = -1;
        while ((index = StringExtensions.IndexOfOutsideQuotes(sProjectContent, _g404, index + 1)) > -1)
        {
            if (App.ConversionCanceled)
            {
                return;
            }

            int afterKeyword = index + _g404.Length;
            if (afterKeyword < sProjectContent.Length && MiscFunctions.CharAtIndex(sProjectContent, afterKeyword) == '{')
            {
                int openingBrace = sProjectContent.IndexOf('{', afterKeyword);
                int closingBrace = BraceFunctions.GetEndingIndexBrace(sProjectContent, openingBrace);
                if (closingBrace > -1)
                {
                    // Edits run right to left so earlier indexes stay valid. ')' goes after the
                    // closing brace, then '(' at the opening brace, then the text before it is
                    // removed. Example: _g404 at 5 with length 3, '{' at 8 and '}' at 12 gives ')'
                    // at 13, '(' at 8, and then removal of 5..7.
                    sProjectContent = sProjectContent.Insert(closingBrace + 1, ")");
                    sProjectContent = sProjectContent.Insert(openingBrace, "(");
                    sProjectContent = sProjectContent.Remove(index, _g404.Length);
                }
            }
        }

        // Considers every '{' in code. Each one must follow a '>', or follow an identifier or
        // digit character while sitting inside round brackets.
        int braceIndex = -1;
        while ((braceIndex = MiscFunctions.IndexOfCode(sProjectContent, '{', braceIndex + 1)) > -1)
        {
            if (App.ConversionCanceled)
            {
                return;
            }

            char previous = MiscFunctions.SafeCharAt(sProjectContent, braceIndex - 1);
            bool afterTemplate = previous == '>';
            bool afterIdentifier = (!afterTemplate && Utilities.IsIdentifierCharacter(previous)) || char.IsDigit(previous) || previous == '_';
            if (afterTemplate || (afterIdentifier && BraceFunctions.IsWithinBrackets(sProjectContent, braceIndex, LambdaBracket.Round)))
            {
                // Any whole word "struct" anywhere in the text ends this pass at the first
                // candidate brace, but changes already made stay in place.
                if (MiscFunctions.IndexOfWord(sProjectContent, "struct", 0, true) > -1)
                {
                    break;
                }

                int closingBrace = BraceFunctions.GetEndingIndexBrace(sProjectContent, braceIndex);
                if (closingBrace > -1)
                {
                    // After a template whose text, with whitespace removed, ends in ">>", and when
                    // the block does not start with "{{", the braces themselves are turned into
                    // parentheses. Each swap replaces one character with one, so closingBrace
                    // stays valid.
                    if (afterTemplate && MiscFunctions.CharAtIndex(sProjectContent, braceIndex + 1) != '{' && StringExtensions.EndsWithText(StringExtensions.RemoveWhitespace(sProjectContent.Substring(0, braceIndex).TrimEnd()), ">>"))
                    {
                        sProjectContent = MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, braceIndex, 1, "(");
                        sProjectContent = MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, closingBrace, 1, ")");
                    }
                    else
                    {
                        string wordBefore = CodeParser.GetWordBeforeIndex(sProjectContent, braceIndex, ParseOptions.None);
                        // Skipped when the word before the brace is qualified with '.'. Otherwise
                        // "{...}" becomes "({...})". On the next search the same '{' is found
                        // again, but its previous character is now '(', so it is not wrapped
                        // twice.
                        if (wordBefore.Length <= 0 || !StringExtensions.ContainsCharacter(wordBefore, '.'))
                        {
                            sProjectContent = sProjectContent.Insert(closingBrace + 1, ")");
                            sProjectContent = sProjectContent.Insert(braceIndex, "(");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the access word for the target language and returns unchanged for any other target.
    /// </summary>
    private static void ReplaceAccessModifier(ref string sProjectContent)
    {
        string accessModifier;
        if (App.TargetIsVB)
        {
            accessModifier = "Friend";
        }
        else if (App.TargetIsCSharp || App.TargetIsCppCli)
        {
            accessModifier = "internal";
        }
        else if (App.TargetIsJava)
        {
            accessModifier = "public";
        }
        else
        {
            return;
        }

        // Only the first whole-word occurrence is considered.
        int keywordIndex = MiscFunctions.IndexOfWord(sProjectContent, CPlusPlusKeywords.AccessModifierKeyword, 0, true);
        if (keywordIndex > -1)
        {
            int afterKeyword = keywordIndex + CPlusPlusKeywords.AccessModifierKeyword.Length;
            // A ':' right after the keyword, as in a label-style access section, blocks the
            // replacement. So does a keyword that ends the text.
            if (afterKeyword < sProjectContent.Length && MiscFunctions.CharAtIndex(sProjectContent, afterKeyword) != ':')
            {
                bool replace;
                if (keywordIndex == 0)
                {
                    replace = true;
                }
                else
                {
                    char previous = MiscFunctions.SafeCharAt(sProjectContent, keywordIndex - 1);
                    // A keyword preceded by ':' or ',' is also left alone.
                    replace = previous != ':' && previous != ',';
                }

                if (replace)
                {
                    sProjectContent = MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, keywordIndex, CPlusPlusKeywords.AccessModifierKeyword.Length, accessModifier);
                }
            }
        }

        // VB only. For each key of _g434, its first whole-word occurrence is replaced by the
        // mapped value under the same preceding-character rule, with no check of the character
        // after it.
        if (App.TargetIsVB)
        {
            foreach (string keyword in _g434.Keys)
            {
                int wordIndex = MiscFunctions.IndexOfWord(sProjectContent, keyword, 0, true);
                if (wordIndex > -1)
                {
                    bool replace;
                    if (wordIndex == 0)
                    {
                        replace = true;
                    }
                    else
                    {
                        char previous = MiscFunctions.SafeCharAt(sProjectContent, wordIndex - 1);
                        replace = previous != ':' && previous != ',';
                    }

                    if (replace)
                    {
                        sProjectContent = MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, wordIndex, keyword.Length, _g434[keyword]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Merges lines that end in a backslash into the line where the run starts. Each consumed line
    /// is overwritten with "ignore", so the list keeps its count and indexes.
    /// </summary>
    private static void JoinContinuationLines(List<string> lines)
    {
        int lineIndex = -1;
        while (lineIndex < lines.Count - 1)
        {
            if (App.ConversionCanceled)
            {
                return;
            }

            lineIndex++;
            if (MiscFunctions.EndsWithCharacter(lines[lineIndex], -1, '\\', true))
            {
                int nextIndex = lineIndex;
                // The test uses the merged line, so the chain goes on while each appended line
                // still ends in a backslash. nextIndex then moves to the following line.
                while (nextIndex < lines.Count - 1 && MiscFunctions.EndsWithCharacter(lines[lineIndex], -1, '\\', true))
                {
                    int backslashIndex = lines[lineIndex].LastIndexOf('\\');
                    nextIndex++;
                    // A backslash right after a closing quote joins two string pieces with " + ".
                    // Example: "\"abc\"\\" followed by "\"def\";" becomes "\"abc\" + \"def\";".
                    // Otherwise the backslash is simply dropped.
                    if (MiscFunctions.SafeCharAt(lines[lineIndex], backslashIndex - 1) == '"')
                    {
                        lines[lineIndex] = lines[lineIndex].Substring(0, backslashIndex) + " + " + lines[nextIndex];
                    }
                    else
                    {
                        lines[lineIndex] = lines[lineIndex].Substring(0, backslashIndex) + lines[nextIndex];
                    }
                    lines[nextIndex] = "ignore";
                }
            }
        }
    }

	/// <summary>
	/// Three stages. First "__identifier(x)" is unwrapped to x, with '@' added when x is reserved.
	/// Then words from _g432 are escaped with '@'. For VB, words from _g433 are escaped as well.
	/// </summary>
	private static void NonNewArrayPostProcess(ref string sProjectContent)
	{
		int index;
		// A cheap check for '_' before scanning for "__identifier".
		if (sProjectContent.IndexOf('_') > -1)
		{
			index = -1;
			while ((index = MiscFunctions.IndexOfCode(sProjectContent, "__identifier", index + 1, false, true)) > -1)
			{
				if (App.ConversionCanceled)
				{
					return;
				}

				if (MiscFunctions.CharAtIndex(sProjectContent, index + "__identifier".Length) == '(')
				{
					int count = sProjectContent.IndexOf('(', index);
					int end_index_paren = (int) (BraceFunctions.GetEndingIndexBrace(sProjectContent, count));

					if (end_index_paren > -1)
					{
						var templateKeyList = (string) (BraceFunctions.GetTextBetweenIndexes(sProjectContent, count, end_index_paren));
						// Only a single, non-empty argument is unwrapped.
						if (templateKeyList.Length > 0 && MiscFunctions.SplitString(templateKeyList, ',', false).Length == 1)
						{
							// Deletes ')' first, then '(', then the keyword, working right to left
							// so the earlier indexes stay valid. "__identifier(class)" becomes
							// "class".
							sProjectContent = sProjectContent.Remove(end_index_paren, 1);
							sProjectContent = sProjectContent.Remove(count, 1);
							sProjectContent = sProjectContent.Remove(index, "__identifier".Length);

							if (LanguageKeywords.CheckForReservedWord(templateKeyList) || LanguageKeywords.CheckForReservedWordStart(templateKeyList))
							{
								// TrimStart removes whitespace left between the old keyword
								// position and the word before '@' is added.
								sProjectContent = (string) (sProjectContent.Substring(0, index) + "@" + ((string) (sProjectContent.Substring(index).TrimStart())));
							}
						}
					}
				}
			}
		}

		foreach (string keyword in _g432)
		{
			// For C# and C++/CLI targets the "string" entry is skipped.
			if ((!App.TargetIsCSharp && !App.TargetIsCppCli) || !(keyword == "string"))
			{
				if (App.TargetIsVB)
				{
					index = -1;
					while ((index = MiscFunctions.IndexOfCode(sProjectContent, keyword, index + 1, false, false)) > -1)
					{
						if (App.ConversionCanceled)
						{
							return;
						}
						// Reads back the matched text itself and checks it against a fixed
						// exclusion list before escaping it.
						string wordMatch = sProjectContent.Substring(index, keyword.Length);
						if (!(wordMatch == "get") && !(wordMatch == "set") && !(wordMatch == "optional") && !(wordMatch == "Object") && !(wordMatch == "Boolean") && !(wordMatch == "Single") && !(wordMatch == "String") && !(wordMatch == "Byte") && !(wordMatch == "SByte") && !(wordMatch == "Decimal") && !(wordMatch == "ParamArray") && !(wordMatch == "Module") && !(wordMatch == "GetType") && !(wordMatch == "string") && !(wordMatch == "iterator") && !(wordMatch == "end") && !(wordMatch == "erase"))
						{
							sProjectContent = (string) (MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, index, keyword.Length, "@" + wordMatch));
							// Moves past the inserted '@'. The next search then starts after the
							// word's first character instead of finding the same word again and
							// prefixing it again and again.
							index++;
						}
					}
				}
				else
				{
					// Other targets get one ReplaceOnce call per keyword instead of the scanning
					// loop.
					sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, keyword, "@" + keyword, true, false, true));
				}
			}
		}

		if (App.TargetIsVB)
		{
			foreach (string keyword in _g433)
			{
				index = -1;
				while ((index = MiscFunctions.IndexOfCode(sProjectContent, keyword, index + 1, false, false)) > -1)
				{
					if (App.ConversionCanceled)
					{
						return;
					}

					string wordMatch = sProjectContent.Substring(index, keyword.Length);
					// Only hits whose text differs from the list entry, and that are not one of
					// the listed type names, are escaped. Index handling is the same as in the
					// loop above.
					if (!(wordMatch == keyword) && !(wordMatch == "Double") && !(wordMatch == "Char") && !(wordMatch == "Delegate") && !(wordMatch == "Enum"))
					{
						sProjectContent = (string) (MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, index, keyword.Length, "@" + wordMatch));
						index++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Normalises comparison spacing and replaces shared_from_this. It unwraps template wrapper
	/// words, removes string casts on literals, drops new qualifiers and nothrow, and reports
	/// predefined macros. It also converts nullptr, turns "null == x" round, and strips void
	/// parameters and template arguments.
	/// </summary>
	private static void AssignmentComparisonsPostProcess(ref string sProjectContent, ref string build_log)
	{
		if (sProjectContent.IndexOf("=") > -1)
		{
		// Order matters. "x ==true" first matches "==true" and becomes "x  == true", and the next
		// line then collapses the double space into "x == true".
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "==true", " == true", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "  == true", " == true", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, " ==true", " == true", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "!=true", " != true", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "  != true", " != true", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, " !=true", " != true", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "==false", " == false", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "  == false", " == false", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, " ==false", " == false", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "!=false", " != false", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "  != false", " != false", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, " !=false", " != false", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "==nullptr", " == nullptr", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "  == nullptr", " == nullptr", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, " ==nullptr", " == nullptr", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "!=nullptr", " != nullptr", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "  != nullptr", " != nullptr", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, " !=nullptr", " != nullptr", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "size()==0", "size() == 0", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "size() ==0", "size() == 0", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "size()== 0", "size() == 0", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "size()!=0", "size() != 0", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "size() !=0", "size() != 0", true, true, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "size()!= 0", "size() != 0", true, true, true));
		}

		if ((sProjectContent.IndexOf(">") > -1))
		{
			sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "size()>0", "size() > 0", true, true, true));
			sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "size() >0", "size() > 0", true, true, true));
			sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "size()> 0", "size() > 0", true, true, true));
		}

		// The dotted form is removed first. If the bare form were replaced first,
		// "obj.shared_from_this()" would turn into "obj." followed by the this keyword.
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, ".shared_from_this()", "", true, false, true));
		sProjectContent = (string) (MiscFunctions.ReplaceOnce(sProjectContent, "shared_from_this()", CPlusPlusKeywords.ThisKeyword, true, false, true));

		int index;
		// Each keyword in this list is a wrapper. "K<T>(args)" becomes args. "K<T> p(new U(a))"
		// becomes "T p = new U(a)". "K<T> a, b;" becomes "T *a, *b;". "K<T>" with no declarator
		// becomes "T*".
		foreach (string keyword in Copyright_LorriVik_g406)
		{
			index = -1;
			while ((index = MiscFunctions.IndexOfWord(sProjectContent, keyword, index + 1, true)) > -1)
			{
				if (App.ConversionCanceled)
				{
					return;
				}

				int afterKeyword = index + keyword.Length;

				if (MiscFunctions.CharAtIndex(sProjectContent, afterKeyword) == '<')
				{
					int location = (int) (sProjectContent.IndexOf('<', afterKeyword));
					int indexOfEndingBrace = (int) (BraceFunctions.GetEndingIndexBracket(sProjectContent, location));

					if (indexOfEndingBrace > -1)
					{
						var lastTemplateArgument = (string) (BraceFunctions.GetTextBetweenIndexes(sProjectContent, location, indexOfEndingBrace));

						// A '>' that is the last character is left unchanged.
						if (indexOfEndingBrace < sProjectContent.Length - 1)
						{
							if (MiscFunctions.CharAtIndex(sProjectContent, indexOfEndingBrace + 1) == '(')
							{
								int parenLocation = (int) (sProjectContent.IndexOf('(', indexOfEndingBrace + 1));
								int indexOfEndingBrace_2 = (int) (BraceFunctions.GetEndingIndexBrace(sProjectContent, parenLocation));

								if (indexOfEndingBrace_2 > -1)
								{
									var parenContents = (string) (BraceFunctions.GetTextBetweenIndexes(sProjectContent, parenLocation, indexOfEndingBrace_2));
									// Example: "K<Foo>(make())" becomes "make()".
									sProjectContent = (string) (MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, index, 1 + indexOfEndingBrace_2 - index, parenContents));
								}
							}
							else
							{
								var lastTemplateArgumentTypeName = (string) (Utilities.GetTypeNameAtIndex(sProjectContent, indexOfEndingBrace + 1));

								if (lastTemplateArgumentTypeName.Length > 0)
								{
									int lastTemplateArgumentTypeNameIndex = (int) (MiscFunctions.IndexOfCode(sProjectContent, lastTemplateArgumentTypeName, indexOfEndingBrace + 1, false, true));
									int lastTemplateArgumentTypeNameIndexEnd = lastTemplateArgumentTypeNameIndex + lastTemplateArgumentTypeName.Length;
									if (lastTemplateArgumentTypeNameIndexEnd < (sProjectContent.Length - 1) && MiscFunctions.CharAtIndex(sProjectContent, lastTemplateArgumentTypeNameIndexEnd) == '(')
									{
										int startParenListIndex = (int) (sProjectContent.IndexOf('(', lastTemplateArgumentTypeNameIndexEnd));
										int endParenListIndex = (int) (BraceFunctions.GetEndingIndexBrace(sProjectContent, startParenListIndex));
										if (endParenListIndex > -1)
										{
											string parenListContents = (string) (BraceFunctions.GetTextBetweenIndexes(sProjectContent, startParenListIndex, endParenListIndex));
											// Rewritten only when the contents start with "new "
											// and the first '(' in them closes at the last
											// character, which gives "p(new Foo(1, 2))" becoming
											// "p = new Foo(1, 2)".
											if (MiscFunctions.StringStartsAtIndex(parenListContents, 0, "new ", false, false, true) && (parenListContents[parenListContents.Length - 1] == ')'))
											{
												int indexOfLastOpeningBrace = (int) (parenListContents.IndexOf('('));
												int indexOfLastClosingBrace = (int) (BraceFunctions.GetEndingIndexBrace(parenListContents, indexOfLastOpeningBrace));
												if (indexOfLastClosingBrace == (parenListContents.Length - 1))
												{
													int startIndex = "new ".Length;
													var lastTemplateArgumentType_Constructor = (string) (parenListContents.Substring(startIndex, indexOfLastOpeningBrace - startIndex));
													var lastTemplateArgumentType_Constructor_ArgumentsList = (string) (BraceFunctions.GetTextBetweenIndexes(parenListContents, indexOfLastOpeningBrace, indexOfLastClosingBrace));

													sProjectContent = (string) (MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, startParenListIndex, (endParenListIndex - startParenListIndex) + 1, " = new " + lastTemplateArgumentType_Constructor + "(" + lastTemplateArgumentType_Constructor_ArgumentsList + ")"));
												}
											}
										}

										// Runs whether or not the initialiser was rewritten. That
										// edit only touches text after '>', so the wrapper range
										// from index to the '>' is still valid.
										sProjectContent = (string) (MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, index, 1 + indexOfEndingBrace - index, lastTemplateArgument));
									}
									else
									{
										// Stars the declarator name. Example: "K<Foo> a, b;" gives
										// "*a", then the loop finds "b" after the comma, sees ';'
										// and stars it too.
										sProjectContent = sProjectContent.Insert(lastTemplateArgumentTypeNameIndex, "*");
										lastTemplateArgumentTypeNameIndexEnd++;
										if (lastTemplateArgumentTypeNameIndexEnd < sProjectContent.Length && MiscFunctions.CharAtIndex(sProjectContent, lastTemplateArgumentTypeNameIndexEnd) == ',')
										{
											char c;
											do
											{
												if (App.ConversionCanceled)
												{
													return;
												}
												int comma = (int) (sProjectContent.IndexOf(',', lastTemplateArgumentTypeNameIndexEnd));
												string buildingBlockTerm = (string) (Utilities.GetFullTypeNameInclusiveOfQualifiers(sProjectContent.Substring(comma + 1).TrimStart(), 0));
												if (buildingBlockTerm.Length == 0)
												{
													break;
												}
												lastTemplateArgumentTypeNameIndex = (int) (StringExtensions.IndexOfOutsideQuotes(sProjectContent, buildingBlockTerm, comma + 1));
												lastTemplateArgumentTypeNameIndexEnd = lastTemplateArgumentTypeNameIndex + buildingBlockTerm.Length;
												if (lastTemplateArgumentTypeNameIndexEnd == sProjectContent.Length)
												{
													break;
												}
												c = MiscFunctions.CharAtIndex(sProjectContent, lastTemplateArgumentTypeNameIndexEnd);
												// Here continue jumps to the while test. Since c is
												// not ',', the loop ends without starring this name.
												if (c != ',' && c != ';' && c != '=')
												{
													continue;
												}
												sProjectContent = sProjectContent.Insert(lastTemplateArgumentTypeNameIndex, "*");
												lastTemplateArgumentTypeNameIndexEnd++;
											} while (c == ',');
										}

										sProjectContent = (string) (MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, index, 1 + indexOfEndingBrace - index, lastTemplateArgument));
									}
								}
								else
								{
									// With no type name after the '>', the wrapper becomes the
									// argument followed by '*'.
									sProjectContent = (string) (MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, index, 1 + indexOfEndingBrace - index, lastTemplateArgument + "*"));
								}
							}
						}
					}
				}
			} // end while
		}

		// Each keyword in _g407 turns "K<T>" into "new T".
		foreach (string keyword in _g407)
		{
			index = -1;
			while ((index = MiscFunctions.IndexOfWord(sProjectContent, keyword, index + 1, true)) > -1)
			{
				if (App.ConversionCanceled)
				{
					return;
				}

				int afterKeyword = index + keyword.Length;
				if (MiscFunctions.CharAtIndex(sProjectContent, afterKeyword) == '<')
				{
					int location = sProjectContent.IndexOf('<', afterKeyword);
					int indexOfEndingBracket = BraceFunctions.GetEndingIndexBracket(sProjectContent, location);
					if (indexOfEndingBracket > -1)
					{
						string templateArgument = BraceFunctions.GetTextBetweenIndexes(sProjectContent, location, indexOfEndingBracket);
						sProjectContent = MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, index, 1 + indexOfEndingBracket - index, "new " + templateArgument);
					}
				}
			}
		}

		int castIndex = -1;
		// Drops a "(string)" cast that sits right before a string literal, then moves past that
		// literal. A -1 from SkipStringLiteral ends the scan.
		while ((castIndex = MiscFunctions.IndexOfCode(sProjectContent, "(string)\"", castIndex + 1, false, false)) > -1)
		{
			if (App.ConversionCanceled)
			{
				return;
			}

			sProjectContent = sProjectContent.Remove(castIndex, "(string)".Length);
			castIndex = MiscFunctions.SkipStringLiteral(sProjectContent, castIndex);
			if (castIndex == -1)
			{
				break;
			}
		}

		sProjectContent = MiscFunctions.ReplaceOnce(sProjectContent, "* *", "**", true, false, true);
		sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, "new struct ", "new ", true, true);
		sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, "new class ", "new ", true, true);

		if (sProjectContent.IndexOf('_') > -1)
		{
			// One message is added per group, however many of its macros appear.
			if (MiscFunctions.IndexOfWord(sProjectContent, "__LINE__", 0, true) > -1 || MiscFunctions.IndexOfWord(sProjectContent, "__FILE__", 0, true) > -1 || MiscFunctions.IndexOfWord(sProjectContent, "__DATE__", 0, true) > -1 || MiscFunctions.IndexOfWord(sProjectContent, "__TIME__", 0, true) > -1 || MiscFunctions.IndexOfWord(sProjectContent, "__TIMESTAMP__", 0, true) > -1 || MiscFunctions.IndexOfWord(sProjectContent, "__STDC__", 0, true) > -1)
			{
				ConversionMessages.AddMessage(MessageTypes.NoEquivalentToTheFollowingMacro);
			}
			else if (MiscFunctions.IndexOfWord(sProjectContent, "__cplusplus", 0, true) > -1 || MiscFunctions.IndexOfWord(sProjectContent, "__AVX__", 0, true) > -1 || MiscFunctions.IndexOfWord(sProjectContent, "__COUNTER__", 0, true) > -1 || MiscFunctions.IndexOfWord(sProjectContent, "__FUNCSIG__", 0, true) > -1 || MiscFunctions.IndexOfWord(sProjectContent, "__FUNCDNAME__", 0, true) > -1)
			{
				ConversionMessages.AddMessage(MessageTypes.NoEquivalentToTheFollowingMacro);
			}

			if (MiscFunctions.IndexOfWord(sProjectContent, "__FUNCTION__", 0, true) > -1)
			{
				if (App.ConvertFunctionMacro)
				{
					// Replaced only when App.ConvertFunctionMacro is set; otherwise it is only
					// reported.
					sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, "__FUNCTION__", "System.Reflection.MethodBase.GetCurrentMethod().Name", true, true);
				}
				else
				{
					ConversionMessages.AddMessage(MessageTypes.NoEquivalentToTheFollowingMacro);
				}
			}
		}

		sProjectContent = MiscFunctions.ReplaceOnce(sProjectContent, CPlusPlusKeywords.NewKeyword + " far ", CPlusPlusKeywords.NewKeyword + " ", true, false, true);
		sProjectContent = MiscFunctions.ReplaceOnce(sProjectContent, CPlusPlusKeywords.NewKeyword + " FAR ", CPlusPlusKeywords.NewKeyword + " ", true, false, true);
		sProjectContent = MiscFunctions.ReplaceOnce(sProjectContent, CPlusPlusKeywords.NewKeyword + " near ", CPlusPlusKeywords.NewKeyword + " ", true, false, true);
		sProjectContent = MiscFunctions.ReplaceOnce(sProjectContent, CPlusPlusKeywords.NewKeyword + " NEAR ", CPlusPlusKeywords.NewKeyword + " ", true, false, true);

		if (StringExtensions.ContainsText(sProjectContent, "typename "))
		{
			sProjectContent = MiscFunctions.ReplaceOnce(sProjectContent, "typename ", "", false, false, true);
		}

		if (sProjectContent.IndexOf('_') > -1)
		{
			sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, "__super", LanguageKeywords.BaseKeyword, true, true);
		}

		sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, "S\"", "\"", true, true);

		if (sProjectContent.IndexOf('(') > -1)
		{
			// "( void )" is first normalised to "(void)".
			string voidParameterList = "(" + CPlusPlusKeywords.VoidKeyword + ")";
			sProjectContent = MiscFunctions.ReplaceOnce(sProjectContent, "( " + CPlusPlusKeywords.VoidKeyword + " )", voidParameterList, true, false, true);
			int voidIndex = -1;
			while ((voidIndex = MiscFunctions.IndexOfCode(sProjectContent, voidParameterList, voidIndex + 1, false, true)) > -1)
			{
				if (App.ConversionCanceled)
				{
					return;
				}

				if (voidIndex > 0)
				{
					char previous = MiscFunctions.SafeCharAt(sProjectContent, voidIndex - 1);
					// After '=', '(' or ',' the whole "(void)" is deleted, so "x =(void)y" gives
					// "x =y". Otherwise only the keyword goes, so "f(void)" gives "f()". A match
					// at index 0 is left.
					if (previous == '=' || previous == '(' || previous == ',')
					{
						sProjectContent = sProjectContent.Remove(voidIndex, voidParameterList.Length);
					}
					else
					{
						sProjectContent = sProjectContent.Remove(voidIndex + 1, voidParameterList.Length - 2);
					}
				}
			}
		}

		if (App.UseVBLiterals)
		{
			sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, "endl", "ControlChars.Lf", true, true);
		}
		else
		{
			sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, "endl", "\"\\n\"", true, true);
		}

		if (App.UseVBLiterals)
		{
			sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, "null", "Nothing", true, true);
		}

		// Both nullptr forms become the target's null keyword. The swap below then works on that
		// keyword.
		sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, "nullptr", LanguageKeywords.NullKeyword, true, true);
		sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, "__nullptr", LanguageKeywords.NullKeyword, true, true);

		if (sProjectContent.Contains("=="))
		{
			int index2 = -1;
			while ((index2 = MiscFunctions.IndexOfWord(sProjectContent, LanguageKeywords.NullKeyword, index2 + 1, true)) > -1)
		    {
			    if (App.ConversionCanceled)
			    {
				    return;
			    }
			    int afterNull = index2 + LanguageKeywords.NullKeyword.Length;
			    // Turns a null-first comparison around. For "if (null == p)", the text from after
			    // null through "p" is removed and "p == " is put in front, giving "if (p ==
			    // null)". A later search finds null again, but now followed by ')', so it is not
			    // swapped a second time.
			    if ((afterNull < sProjectContent.Length) && MiscFunctions.StringStartsAtIndex(sProjectContent, afterNull, "==", true, true, true))
			    {
				    int index2_start = StringExtensions.IndexOfOutsideQuotes(sProjectContent, "==", afterNull);
				    string word = CodeParser.GetWordAfterIndex(sProjectContent, index2_start + 1, ParseOptions.None).Trim();
				    int term_end = StringExtensions.IndexOfOutsideQuotes(sProjectContent, word, index2_start + 1) + word.Length;
				    sProjectContent = sProjectContent.Remove(afterNull, term_end - afterNull); //remove == [String]
				    sProjectContent = sProjectContent.Insert(index2, word + " == "); // add back [String] == null
			    }
		    }
		}

		    if (sProjectContent.IndexOf("(") > -1 && MiscFunctions.IndexOfWord(sProjectContent, "nothrow", 0, true) > -1)
		    {
			    sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, CPlusPlusKeywords.NewKeyword + " ( nothrow )", CPlusPlusKeywords.NewKeyword + " ", true, true);
			    sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, CPlusPlusKeywords.NewKeyword + " (nothrow)", CPlusPlusKeywords.NewKeyword + " ", true, true);
			    sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, CPlusPlusKeywords.NewKeyword + "( nothrow )", CPlusPlusKeywords.NewKeyword + " ", true, true);
			    sProjectContent = MiscFunctions.ReplaceWholeWords(sProjectContent, CPlusPlusKeywords.NewKeyword + "(nothrow)", CPlusPlusKeywords.NewKeyword + " ", true, true);
			    // Collapses the extra whitespace left where "new " is followed by the next word.
			    MiscFunctions.RemoveContiguousWhitespace(ref sProjectContent);
		    }

		    if (sProjectContent.IndexOf("<") > -1)
		    {
			    int voidArgumentIndex = -1;
			    // Drops void template arguments. "K<int, void>" becomes "K<int>" and "K<void>"
			    // becomes "K". "K<void, int>" is left alone, because an argument follows void.
			    while ((voidArgumentIndex = MiscFunctions.IndexOfWord(sProjectContent, CPlusPlusKeywords.VoidKeyword, voidArgumentIndex + 1, true)) > -1)
			    {
                    if (App.ConversionCanceled)
                    {
                        return;
                    }

                    if (BraceFunctions.IsWithinBrackets(sProjectContent, voidArgumentIndex, LambdaBracket.Angle))
				    {
					    int openingBracket = BraceFunctions.GetOpeningIndexBrace(sProjectContent, voidArgumentIndex, LambdaBracket.Angle);
					    if (openingBracket > -1)
					    {
						    int closingBracket = BraceFunctions.GetEndingIndexBracket(sProjectContent, openingBracket);
						    if (closingBracket > -1)
						    {
							    // When the closing '>' ends the text and a template or typedef
							    // keyword is present, the whole scan stops instead of moving to
							    // the next void.
							    if (closingBracket == sProjectContent.Length - 1 && (MiscFunctions.IndexOfWord(sProjectContent, CPlusPlusKeywords.TemplateKeyword, 0, true) > -1 || MiscFunctions.IndexOfWord(sProjectContent, CPlusPlusKeywords.TypedefKeyword, 0, true) > -1))
							    {
								    break;
							    }

							    string templateArguments = BraceFunctions.GetTextBetweenIndexes(sProjectContent, openingBracket, closingBracket);
							    string remainingArguments = "";
							    bool voidFound = false;
							    bool voidIsFirst = false;
							    bool argumentAfterVoid = false;
							    string[] arguments = MiscFunctions.SplitString(templateArguments, ',', false);
							    for (int argumentIndex = 0; argumentIndex < arguments.Length; argumentIndex++)
							    {
								    string argument = arguments[argumentIndex].Trim();
								    if (argument == CPlusPlusKeywords.VoidKeyword)
								    {
									    voidFound = true;
									    if (argumentIndex == 0)
									    {
										    voidIsFirst = true;
									    }
								    }
								    else
								    {
									    if (voidFound)
									    {
										    argumentAfterVoid = true;
										    break;
									    }
									    if (remainingArguments.Length > 0)
									    {
										    remainingArguments += ", ";
									    }
									    remainingArguments += argument;
								    }
							    }

							    if (!argumentAfterVoid)
							    {
								    if (voidIsFirst)
								    {
									    sProjectContent = sProjectContent.Remove(openingBracket, 1 + closingBracket - openingBracket);
								    }
								    else
								    {
									    sProjectContent = MiscFunctions.RemoveBetweenIndexesAndInsert(sProjectContent, openingBracket + 1, closingBracket - openingBracket - 1, remainingArguments);
								    }
							    }
						    }
					    }
				    }
			    }
		    }
	    }
}
