/*
 * Rewrites conditional-compilation blocks whose conditions test symbols listed in the options,
 * working in place on a list of lines. Each public check first recognises an if or elseif
 * directive in the spelling chosen by App.MarkedPartialClassesAsFinal. It then asks
 * CheckForDefinedPlatformsCondition whether the condition names a listed symbol, and whether it
 * names only listed symbols. CheckForDefinedPlatforms overwrites the matching branch's lines with
 * "ignore". CheckForWithoutDefinedPlatforms instead ignores the other branches and tags the
 * matching branch's lines with a marker prefix. CheckForOneOfManyPlatforms later strips that
 * prefix from a line and rebuilds its output.
 */
using System;
using System.Collections.Generic;

public static class IfDefOrIfNotDef
{
	/// <summary>
	/// Marker that, placed after StandardCharacters.OneOfEachRarelyOccurringCharacters, tags lines
	/// kept by CheckForWithoutDefinedPlatforms until CheckForOneOfManyPlatforms removes it.
	/// </summary>
	private const string MarkAsIgnoredBeginning = "ZalmeTia";
	/// <summary>
	/// rejected reports whether the directive line itself should be dropped. It stays false when
	/// the option list is empty and for lines that are not if or elseif directives.
	/// </summary>
	public static void CheckForDefinedPlatforms(string inputValue, List<string> wordList, int wordListIndex, out bool rejected)
	{
		rejected = false;

		if (Options.Current.ConditionalCompilationSymbolsForDefinedPlatforms.Length == 0)
		{
			return;
		}

		string strIn = inputValue.Trim();

		bool hasElseOrElIf;
		// The capitalised #If/#ElseIf forms are checked when App.MarkedPartialClassesAsFinal is
		// set, and the lowercase #if/#elif forms otherwise; any other line returns with rejected
		// false.
		if (App.MarkedPartialClassesAsFinal)
		{
			if (StringUtilities.StartsWithAtIndex(strIn, 0, "#ElseIf", false, false, false))
			{
				hasElseOrElIf = true;
			}
			else if (StringUtilities.StartsWithAtIndex(strIn, 0, "#If", false, false, false))
			{
				hasElseOrElIf = false;
			}
			else
			{
				return;
			}
		}
		else
		{
			if (StringHelper.StartsWith(strIn, "#elif"))
			{
				hasElseOrElIf = true;
			}
			else if (StringHelper.StartsWith(strIn, "#if"))
			{
				hasElseOrElIf = false;
			}
			else
			{
				return;
			}
		}

		string[] strDefinedPlatforms = Options.Current.ConditionalCompilationSymbolsForDefinedPlatforms.Split(';');

		bool foundOneOfOurPlatforms;
		bool onlyOurPlatforms;
		CheckForDefinedPlatformsCondition(strIn, strDefinedPlatforms, out foundOneOfOurPlatforms, out onlyOurPlatforms);

		// The directive is rejected only when every symbol it tests is listed, for example "#if A
		// || B" with both A and B listed. For "#if A || C" with only A listed, a platform is found
		// but the directive is not rejected, so the directive line stays and only its body is
		// ignored.
		rejected = onlyOurPlatforms && foundOneOfOurPlatforms;
		if (foundOneOfOurPlatforms)
		{
			int intEnd = CollectionHelper.IndexOfEndIf(wordList, wordListIndex);
			// Without a matching end directive no line is changed, though rejected may already be
			// true.
			if (intEnd == -1)
			{
				return;
			}

			int intElse, intElseIf;
			if (CollectionHelper.TryGetIndexesOfElseAndElseIf(wordList, wordListIndex + 1, out intElse, out intElseIf))
			{
				if (intElseIf > -1)
				{
					// When a rejected #if is followed by an elseif, that elseif is rewritten into
					// an if, so the remaining chain still opens with a valid directive.
					if (!hasElseOrElIf && rejected)
					{
						if (App.MarkedPartialClassesAsFinal)
						{
							string line = wordList[intElseIf];
							line = StringUtilities.ReplaceText(line, "#ElseIf", "#If", false, false, false);
							wordList[intElseIf] = line;
						}
						else
						{
							wordList[intElseIf] = wordList[intElseIf].Replace("#elif", "#if");
						}
					}
					for (int loopVariable = wordListIndex + 1; loopVariable < intElseIf; loopVariable++)
					{
						wordList[loopVariable] = "ignore";
					}
				}
				else
				{
					// For a rejected #if with an else and no elseif, both the else and the end
					// directive are ignored, which leaves the else body unconditional.
					if (!hasElseOrElIf && rejected)
					{
						wordList[intEnd] = "ignore";
						wordList[intElse] = "ignore";
					}
					for (int loopVariable = wordListIndex + 1; loopVariable < intElse; loopVariable++)
					{
						wordList[loopVariable] = "ignore";
					}
				}
			}
			else
			{
				// An elseif with no later else or elseif is rejected here and its body ignored.
				// The end directive is kept because it still closes the earlier if.
				if (hasElseOrElIf)
				{
					rejected = true;
				}
				else if (rejected)
				{
					// A rejected #if with no other branch loses its end directive too, so the
					// whole block disappears.
					wordList[intEnd] = "ignore";
				}
				for (int loopVariable = wordListIndex + 1; loopVariable < intEnd; loopVariable++)
				{
					wordList[loopVariable] = "ignore";
				}
			}
		}
	}
	/// <summary>
	/// Uses the list of symbols that may also be left undefined. Unlike CheckForDefinedPlatforms,
	/// an elseif line is never rejected, and the matching branch's body is kept but tagged with the
	/// marker prefix instead of being ignored.
	/// </summary>
	public static void CheckForWithoutDefinedPlatforms(string inputValue, List<string> wordList, int wordListIndex, out bool rejected)
	{
		rejected = false;

		if (Options.Current.ConditionalCompilationSymbolsForPlatformsThatCanAlsoNotBeDefined.Length == 0)
		{
			return;
		}

		string strIn = inputValue.Trim();

		bool hasElseOrElIf;
		if (App.MarkedPartialClassesAsFinal)
		{
			if (StringUtilities.StartsWithAtIndex(strIn, 0, "#ElseIf", false, false, false))
			{
				hasElseOrElIf = true;
			}
			else if (StringUtilities.StartsWithAtIndex(strIn, 0, "#If", false, false, false))
			{
				hasElseOrElIf = false;
			}
			else
			{
				return;
			}
		}
		else
		{
			if (StringHelper.StartsWith(strIn, "#elif"))
			{
				hasElseOrElIf = true;
			}
			else if (StringHelper.StartsWith(strIn, "#if"))
			{
				hasElseOrElIf = false;
			}
			else
			{
				return;
			}
		}

		string[] strWithoutDefinedPlatforms = Options.Current.ConditionalCompilationSymbolsForPlatformsThatCanAlsoNotBeDefined.Split(';');

		bool foundOneOfOurPlatforms;
		bool onlyOurPlatforms;
		CheckForDefinedPlatformsCondition(strIn, strWithoutDefinedPlatforms, out foundOneOfOurPlatforms, out onlyOurPlatforms);

		rejected = !hasElseOrElIf && onlyOurPlatforms && foundOneOfOurPlatforms;
		if (foundOneOfOurPlatforms)
		{
			int intEnd = CollectionHelper.IndexOfEndIf(wordList, wordListIndex);
			if (intEnd == -1)
			{
				return;
			}

			int intElse, intElseIf;
			if (CollectionHelper.TryGetIndexesOfElseAndElseIf(wordList, wordListIndex + 1, out intElse, out intElseIf))
			{
				if (intElseIf > -1)
				{
					// The other branches are ignored from the elseif up to the line before the end
					// directive. A rejected #if also ignores the end directive, since its own
					// directive line is dropped. Example: for a rejected #if at index 10, an
					// elseif at 14 and the end at 18, indexes 14 to 18 become "ignore" and indexes
					// 11 to 13 are tagged.
					int intEndRange;
					if (hasElseOrElIf)
					{
						intEndRange = intEnd - 1;
					}
					else
					{
						intEndRange = rejected ? intEnd : intEnd - 1;
					}
					for (int loopVariable = intElseIf; loopVariable <= intEndRange; loopVariable++)
					{
						wordList[loopVariable] = "ignore";
					}
					for (int loopVariable = wordListIndex + 1; loopVariable < intElseIf; loopVariable++)
					{
						// Each body line is passed through RemoveLeadingIgnoreIfNeeded and then
						// gets the rare characters and the marker put in front, so
						// CheckForOneOfManyPlatforms can recognise it.
						wordList[loopVariable] = StandardCharacters.OneOfEachRarelyOccurringCharacters + MarkAsIgnoredBeginning + StringUtilities.RemoveLeadingIgnoreIfNeeded(wordList[loopVariable]);
					}
				}
				else
				{
					int intEndRange;
					if (hasElseOrElIf)
					{
						intEndRange = intEnd - 1;
					}
					else
					{
						intEndRange = rejected ? intEnd : intEnd - 1;
					}
					for (int loopVariable = intElse; loopVariable <= intEndRange; loopVariable++)
					{
						wordList[loopVariable] = "ignore";
					}
					for (int loopVariable = wordListIndex + 1; loopVariable < intElse; loopVariable++)
					{
						wordList[loopVariable] = StandardCharacters.OneOfEachRarelyOccurringCharacters + MarkAsIgnoredBeginning + StringUtilities.RemoveLeadingIgnoreIfNeeded(wordList[loopVariable]);
					}
				}
			}
			else
			{
				// Without an else or elseif, only a rejected #if drops its end directive; the body
				// is tagged in either case.
				if (!hasElseOrElIf && rejected)
				{
					wordList[intEnd] = "ignore";
				}
				for (int loopVariable = wordListIndex + 1; loopVariable < intEnd; loopVariable++)
				{
					wordList[loopVariable] = StandardCharacters.OneOfEachRarelyOccurringCharacters + MarkAsIgnoredBeginning + StringUtilities.RemoveLeadingIgnoreIfNeeded(wordList[loopVariable]);
				}
			}
		}
	}
	/// <summary>
	/// Sets foundOneOfOurPlatforms when the condition names at least one listed symbol, and keeps
	/// onlyOurPlatforms when it names nothing else. A condition containing '=' never counts as only
	/// listed symbols. A condition joined with And/AndAlso or '&amp;' returns at once with nothing
	/// found, so both callers leave such blocks untouched.
	/// </summary>
	private static void CheckForDefinedPlatformsCondition(string inputValue, string[] definedPlatforms, out bool foundOneOfOurPlatforms, out bool onlyOurPlatforms)
	{
		foundOneOfOurPlatforms = false;
		onlyOurPlatforms = inputValue.IndexOf('=') == -1;

		if (App.MarkedPartialClassesAsFinal)
		{
			if (StringUtilities.IndexOf(inputValue, "And", 0, true) > -1 || StringUtilities.IndexOf(inputValue, "AndAlso", 0, true) > -1)
			{
				return;
			}
		}
		else
		{
			if (inputValue.IndexOf('&') > -1)
			{
				return;
			}
		}

		// This path splits the condition into alternatives joined by ||. First a trailing Then is
		// dropped and Or/OrElse become ||; then each trimmed part is compared exactly against the
		// list. Once one part has matched and another has not, the scan stops, because neither
		// flag can change any further.
		if (App.MarkedPartialClassesAsFinal || App.UseOperatorSimplification)
		{
			string strCondition = "";
			if (App.MarkedPartialClassesAsFinal)
			{
				if (StringUtilities.EndsWithAtIndex(inputValue, -1, "Then", false, false, true))
				{
					inputValue = inputValue.Substring(0, inputValue.Length - "Then".Length).TrimEnd();
				}
				inputValue = StringUtilities.ReplaceWord(inputValue, "Or", "||", true, true);
				inputValue = StringUtilities.ReplaceWord(inputValue, "OrElse", "||", true, true);

				if (StringUtilities.StartsWithAtIndex(inputValue, 0, "#If", false, false, false))
				{
					strCondition = inputValue.Substring("#If".Length).Trim();
				}
				else if (StringUtilities.StartsWithAtIndex(inputValue, 0, "#ElseIf", false, false, false))
				{
					strCondition = inputValue.Substring("#ElseIf".Length).Trim();
				}
				else
				{
					return;
				}
			}
			else if (App.UseOperatorSimplification)
			{
				if (StringHelper.StartsWith(inputValue, "#if"))
				{
					strCondition = inputValue.Substring("#if".Length).Trim();
				}
				else if (StringHelper.StartsWith(inputValue, "#elif"))
				{
					strCondition = inputValue.Substring("#elif".Length).Trim();
				}
				else
				{
					return;
				}
			}

			foreach (string strPart in StringUtilities.Split(strCondition, '|', false))
			{
				string strDefined = strPart.Trim().Trim('|').Trim();
				if (strDefined.Length > 0)
				{
					bool foundInList = false;
					for (int i = 0; i < definedPlatforms.Length; i++)
					{
						if (strDefined == definedPlatforms[i])
						{
							foundOneOfOurPlatforms = true;
							foundInList = true;
							break;
						}
					}
					if (!foundInList)
					{
						onlyOurPlatforms = false;
						if (foundOneOfOurPlatforms)
						{
							break;
						}
					}
				}
			}
		}
		// The C-preprocessor path treats #ifdef and #elifdef as tests of a single name and returns
		// right after comparing it, without changing onlyOurPlatforms. Otherwise each defined
		// occurrence is read, with the name taken either from parentheses or from the following
		// word. A negated occurrence, an unlisted name or an empty name clears onlyOurPlatforms.
		if (App.UseCPPMacros)
		{
			string strDefined;
			int i;
			if (StringHelper.StartsWith(inputValue, "#ifdef"))
			{
				strDefined = inputValue.Substring("#ifdef ".Length).Trim();
				for (i = 0; i < definedPlatforms.Length; i++)
				{
					if (strDefined == definedPlatforms[i])
					{
						foundOneOfOurPlatforms = true;
						return;
					}
				}
				return;
			}
			else if (StringHelper.StartsWith(inputValue, "#elifdef"))
			{
				strDefined = inputValue.Substring("#elifdef ".Length).Trim();
				for (i = 0; i < definedPlatforms.Length; i++)
				{
					if (strDefined == definedPlatforms[i])
					{
						foundOneOfOurPlatforms = true;
						return;
					}
				}
				return;
			}

			int intIndex = -1;
			while ((intIndex = StringUtilities.IndexOf(inputValue, "defined", intIndex + 1, true)) > -1)
			{
				// When App.SuppressExtraneousThrowNewExpressions is set, the first defined
				// occurrence ends the scan with the flags as they stand.
				if (App.SuppressExtraneousThrowNewExpressions)
				{
					return;
				}
				if (StringUtilities.GetCharAtBackward(inputValue, intIndex - 1) == '!')
				{
					onlyOurPlatforms = false;
					if (foundOneOfOurPlatforms)
					{
						return;
					}
					continue;
				}
				string strDefinedName = "";
				if (StringUtilities.GetCharAt(inputValue, intIndex + "defined".Length) == '(')
				{
					int intLeftIndex = inputValue.IndexOf('(', intIndex + "defined".Length);
					strDefinedName = ParenthesesHelper.SafelyGetTextInParenthesesAtIndex(inputValue, intLeftIndex);
				}
				else
				{
					strDefinedName = WordHelpers.GetWordAtIndex(inputValue, intIndex + "defined".Length);
				}
				if (strDefinedName.Length > 0)
				{
					bool foundInList = false;
					for (int j = 0; j < definedPlatforms.Length; j++)
					{
						if (strDefinedName == definedPlatforms[j])
						{
							foundOneOfOurPlatforms = true;
							foundInList = true;
							break;
						}
					}
					if (!foundInList)
					{
						onlyOurPlatforms = false;
						if (foundOneOfOurPlatforms)
						{
							return;
						}
					}
				}
				else
				{
					onlyOurPlatforms = false;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Acts only when the list of symbols that may also be undefined is set. A line carrying the
	/// marker prefix has every copy of the prefix removed and its output rebuilt by
	/// StandardCharacters.UpdateOutput; other lines and outputValue are left unchanged.
	/// </summary>
	public static void CheckForOneOfManyPlatforms(ref string inputValue, ref string outputValue)
	{
		if (Options.Current.ConditionalCompilationSymbolsForPlatformsThatCanAlsoNotBeDefined.Length == 0)
		{
			return;
		}
		if (StringUtilities.StartsWithAtIndex(inputValue, 0, StandardCharacters.OneOfEachRarelyOccurringCharacters + MarkAsIgnoredBeginning, true, true, true))
		{
			inputValue = inputValue.Replace(StandardCharacters.OneOfEachRarelyOccurringCharacters + MarkAsIgnoredBeginning, "");
			StandardCharacters.UpdateOutput(ref inputValue, out outputValue);
		}
	}
}
