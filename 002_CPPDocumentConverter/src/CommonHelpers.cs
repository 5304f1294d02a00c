/*
 * Shared static helpers for the converter. They extract tagged text, normalize names, cache
 * indentation, track preprocessor directives, choose target-dependent generated names, issue
 * temporary-variable names, replace typographic characters, compare lists and check license-key
 * shape. Most members stand alone. The state kept between calls is the cached indentation string
 * and the temp-variable counter, which ResetTempVariableCounter sets back to zero.
 * ProcessConditionalDirective is meant to be called once per directive line, and it keeps two
 * caller-owned stacks in step with each other.
 */
using System.Collections.Generic;
using System.Diagnostics;

public static class CommonHelpers
{
	/// <summary>
	/// IsValidLicenseKey reads characters up to index 14, so it depends on this length check
	/// passing first.
	/// </summary>
	public const int LicenseKeyLength = 15;

	public const string IgnoreKeyword = "ignore";
	public const string TempFlagPrefix = "DorbevoTempFlag_";
	public const string GlobalScopeName = "DorbevoGlobalScope";

	internal const string DefaultIndentation = "  ";

	/// <summary>
	/// Returns the text between "&lt;tag&gt;" and the next "&lt;/tag&gt;". The opening tag must
	/// start at or after startIndex and before limitIndex, but the closing tag may lie past
	/// limitIndex. It returns "" if there is no opening tag in range or no closing tag. Example:
	/// text "a&lt;x&gt;bc&lt;/x&gt;", tag "x", start 0, limit 10 gives i=1, j=6, length=4, result
	/// "bc".
	/// </summary>
	internal static string GetTagContents(string text, string tagName, int startIndex, int limitIndex)
	{
		int i = StringHelper.IndexOfOrdinal(text, "<" + tagName + ">", startIndex);
		if (i > - 1 && i < limitIndex)
		{
			int j = StringHelper.IndexOfOrdinal(text, "</" + tagName + ">", i);
			if (j == - 1)
			{
				return "";
			}
			int length = i + ("<" + tagName + ">").Length;
			return text.Substring(length, j - length);
		}
		return "";
	}

	internal static string NormalizeName(string name)
	{
		// Replacements run in this order after lowercasing. Example: "My C++::Type-A" becomes
		// "my_c++::type-a", then "my_c++::type_a", then "my_cplusplus::type_a", and finally
		// "my_cplusplus.type_a".
		return name.ToLower().Replace(' ', '_').Replace('-', '_').Replace("+", "plus").Replace("#", "sharp").Replace("'", "").Replace("::", ".");
	}

	/// <summary>
	/// Stays null until the first read or a SetIndentation call. The first read builds it from
	/// Options.Current.IndentWidth, and after SetIndentation later reads ignore that option.
	/// </summary>
	private static string indentation;
	internal static string Indentation
	{
		get
		{
			if (indentation == null)
				indentation = CreateIndentation(Options.Current.IndentWidth);
			return indentation;
		}
		private set
		{
			indentation = value;
		}
	}

	internal static void SetIndentation(int width)
	{
		Indentation = CreateIndentation(width);
	}

	private static string CreateIndentation(int width)
	{
		// Produces width spaces, so 4 gives "    " and 0 gives "".
		return "".PadLeft(width, ' ');
	}

	/// <summary>
	/// Handles one directive line: VB-style directives when App.IsVbSource is set, C-style ones
	/// otherwise. An opening if pushes copies of the current visibility and of
	/// ConditionalBranch.Instance when the condition after the directive is evaluable, and pushes
	/// null to both stacks when it is not, so each stack holds one entry per open directive. Else
	/// (and C-style elif) restores visibility from the top entry and moves the branch into its else
	/// state. End-if pops both stacks. Any other line changes nothing.
	/// </summary>
	internal static void ProcessConditionalDirective(string line, List<string> tokens, int tokenIndex, Stack<FinalConversion.BlockVisibility> visibilityStack, ref FinalConversion.BlockVisibility visibility, Stack<ConditionalBranch> branchStack)
	{
		if (App.IsVbSource)
		{
			if (StringHelper.StartsWithOrdinal(line, "#If"))
			{
				if (Tokenizer.IsEvaluableCondition(tokens, tokenIndex + 1))
				{
					visibilityStack.Push(visibility.Clone);
					branchStack.Push(ConditionalBranch.Instance.Clone);
				}
				else
				{
					visibilityStack.Push(null);
					branchStack.Push(null);
				}
				return;
			}
			else if (StringHelper.StartsWithOrdinal(line, "#Else"))
			{
				// A null top entry marks a non-evaluable condition, so visibility is left as it
				// is.
				if (visibilityStack.Count > 0 && visibilityStack.Peek() != null)
				{
					visibility = visibilityStack.Peek().Clone;
				}
				if (branchStack.Count > 0 && branchStack.Peek() != null)
				{
					ConditionalBranch.EnterElseBranch(branchStack);
				}
			}
			else if (StringHelper.StartsWithOrdinal(line, "#End If"))
			{
				// The Count guards make an unmatched end directive a no-op instead of an exception
				// on an empty stack.
				if (visibilityStack.Count > 0)
				{
					visibilityStack.Pop();
				}
				if (branchStack.Count > 0)
				{
					branchStack.Pop();
				}
			}
		}
		else
		{
			if (StringHelper.StartsWithOrdinal(line, "#if"))
			{
				if (Tokenizer.IsEvaluableCondition(tokens, tokenIndex + 1))
				{
					visibilityStack.Push(visibility.Clone);
					branchStack.Push(ConditionalBranch.Instance.Clone);
				}
				else
				{
					visibilityStack.Push(null);
					branchStack.Push(null);
				}
				return;
			}
			else if (StringHelper.StartsWithOrdinal(line, "#else") || StringHelper.StartsWithOrdinal(line, "#elif"))
			{
				if (visibilityStack.Count > 0 && visibilityStack.Peek() != null)
				{
					visibility = visibilityStack.Peek().Clone;
				}
				if (branchStack.Count > 0 && branchStack.Peek() != null)
				{
					ConditionalBranch.EnterElseBranch(branchStack);
				}
			}
			else if (StringHelper.StartsWithOrdinal(line, "#endif"))
			{
				if (visibilityStack.Count > 0)
				{
					visibilityStack.Pop();
				}
				if (branchStack.Count > 0)
				{
					branchStack.Pop();
				}
			}
		}
	}

	/// <summary>
	/// The Python target is tested before InstantCSharp, so it wins if both flags are set.
	/// </summary>
	public static string InitializeMethodName
	{
		get
		{
			if (App.IsPythonTarget)
			{
				return "_initialize_instance_fields";
			}
			else if (App.IsInstantCSharp)
			{
				return "InitializeInstanceData";
			}
			return "InitializeInstanceFields";
		}
	}

	[DebuggerHidden]
	public static string EncodeToDigits(string text)
	{
		string result = "";
		char[] characters = text.ToCharArray(0, text.Length);
		for (int y = 0; y < characters.Length; y++)
		{
			if (characters[y] == 'o')
			{
				result += "1";
			}
			else if (characters[y] == '.')
			{
				result += "5";
			}
			else if (characters[y] == 'b')
			{
				result += "2";
			}
			else
			{
				result += "0";
			}
		}
		return result;
	}

	[DebuggerHidden]
	private static string Reverse(string text)
	{
		char[] characters = text.ToCharArray(0, text.Length);
		string result = "";
		System.Array.Reverse((System.Array) characters);
		for (int y = 0; y < characters.Length; y++)
		{
			result += characters[y].ToString();
		}
		return result;
	}

	[DebuggerHidden]
	public static string Decode(string text)
	{
		int paddingLength = ProductKeys.GetPadding().Length;
		return Reverse(TakeEveryOtherCharacter(text.Substring(paddingLength, text.Length - (paddingLength + paddingLength))));
	}

	[DebuggerHidden]
	public static string TakeEveryOtherCharacter(string text)
	{
		string result = "";
		bool copying = false;
		for (int y = 0; y < text.Length; y++)
		{
			copying = !copying;
			if (copying)
			{
				result += text[y].ToString();
			}
		}
		return result;
	}

	[DebuggerHidden]
	public static bool IsPrime(int number)
	{
		double limit = System.Math.Sqrt((double) number);
		for (int divisor = 2; divisor <= limit; divisor++)
		{
			double result = ((double) number / (double) divisor);
			if (System.Math.Floor(result) == result)
			{
				return false;
			}
		}
		return true;
	}

	public static string TempVariableBaseName
	{
		get
		{
			string candidate_temp_var;
			if (App.IsCplusTarget || App.IsPythonTarget)
			{
				candidate_temp_var = "temp_var";
			}
			else
			{
				candidate_temp_var = "tempVar";
			}
			string replacement;
			if (NameReplacements.TryGetReplacement(candidate_temp_var, out replacement))
			{
				return replacement;
			}
			return candidate_temp_var;
		}
	}

	/// <summary>
	/// Shared by every NextTempVariableName read until ResetTempVariableCounter sets it back to 0.
	/// </summary>
	private static int tempVariableCounter = 0;
	public static string NextTempVariableName
	{
		// Each read advances the counter at least once, and counter value 1 gets no suffix. After
		// a reset, the first read gives "tempVar" if unused and the next gives "tempVar2". If
		// IdentifierRegistry reports "tempVar2" used, the counter moves to 3 and "tempVar3" is
		// returned.
		get
		{
			tempVariableCounter++;
			string candidate;
			while (IdentifierRegistry.Instance.IsUsed(candidate = TempVariableBaseName + (tempVariableCounter > 1 ? tempVariableCounter.ToString() : "")))
			{
				tempVariableCounter++;
			}
			return candidate;
		}
	}

	public static void ResetTempVariableCounter()
	{
		tempVariableCounter = 0;
	}

	/// <summary>
	/// Replaces U+2002 and U+2003 with a plain space, U+201C and U+201D with '"', and U+2018 and
	/// U+2019 with '\''. Any exception is swallowed, leaving code with whatever replacements were
	/// already made.
	/// </summary>
	public static void NormalizeTypographicCharacters(ref string code)
	{
		try
		{
			int[] spaceCharacters = new int[] {8194, 8195};
			for (int indexI = 0; indexI < spaceCharacters.Length; indexI++)
			{
				int i = (int) spaceCharacters[indexI];

				int x = -1;
				while ((x = TextHelper.IndexOfChar(code, (char) i, x + 1)) > - 1)
				{
					code = StringHelper.ReplaceCharAt(code, x, ' ');
				}
			}
			int[] doubleQuoteCharacters = new int[] {8220, 8221};
			for (int indexI = 0; indexI < doubleQuoteCharacters.Length; indexI++)
			{
				int i = (int) doubleQuoteCharacters[indexI];

				// Starting at code.Length makes the first backward search begin at the last index,
				// and each hit moves the next search one position left.
				int x = code.Length;
				while ((x = TextHelper.LastIndexOfChar(code, (char) i, x - 1)) > - 1)
				{
					code = StringHelper.ReplaceRange(code, x, 1, "\"");
				}
			}
			int[] singleQuoteCharacters = new int[] {8216, 8217};

			for (int indexI = 0; indexI < singleQuoteCharacters.Length; indexI++)
			{
				int i = (int) singleQuoteCharacters[indexI];

				int x = code.Length;
				while ((x = TextHelper.LastIndexOfChar(code, (char) i, x - 1)) > - 1)
				{
					code = StringHelper.ReplaceCharAt(code, x, "'");
				}
			}
			code = TextHelper.ReplaceAll(code, ';'.ToString(), ";", true, false, true);
		}
		catch
		{
		}
	}

	/// <summary>
	/// Only 1 to 15 have words; every other value gives "".
	/// </summary>
	public static string OrdinalWord(int i)
	{
		switch (i)
		{
			case 1:
				return "First";
			case 2:
				return "Second";
			case 3:
				return "Third";
			case 4:
				return "Fourth";
			case 5:
				return "Fifth";
			case 6:
				return "Sixth";
			case 7:
				return "Seventh";
			case 8:
				return "Eighth";
			case 9:
				return "Ninth";
			case 10:
				return "Tenth";
			case 11:
				return "Eleventh";
			case 12:
				return "Twelfth";
			case 13:
				return "Thirteenth";
			case 14:
				return "Fourteenth";
			case 15:
				return "Fifteenth";
			default:
				return "";
		}
	}

	/// <summary>
	/// With Conditional("DEBUG"), calls to these empty methods, including evaluation of their
	/// arguments, are left out of builds that do not define DEBUG.
	/// </summary>
	[System.Diagnostics.Conditional("DEBUG")]
	[DebuggerHidden]
	public static void DebugBreak() {}

	[System.Diagnostics.Conditional("DEBUG")]
	[DebuggerHidden]
	public static void Assert(bool condition) {}

	[System.Diagnostics.Conditional("DEBUG")]
	[DebuggerHidden]
	public static void DebugWrite(List<string> lines) {}

	[System.Diagnostics.Conditional("DEBUG")]
	[DebuggerHidden]
	public static void DebugWrite(string text) {}

	/// <summary>
	/// Null and empty lists count as equal to each other. Otherwise the lists must have equal
	/// counts and elements that are Equals position by position. Examples: null and [] give true,
	/// [1,2] and [2,1] give false.
	/// </summary>
	public static bool ListsAreEqual<T>(List<T> first, List<T> second)
	{
		if (first == null && second == null)
		{
			return true;
		}
		else if (first == null && second.Count == 0)
		{
			return true;
		}
		else if (second == null && first.Count == 0)
		{
			return true;
		}
		else if (first == null || second == null)
		{
			return false;
		}

		if (first.Count == second.Count)
		{
			for (int i = 0; i < first.Count; i++)
			{
				if (! first[i].Equals(second[i]))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	public static string ClassNamePlaceholder
	{
		get
		{
			return "<class name>";
		}
	}

	[DebuggerHidden]
	public static bool IsValidLicenseKey(string key)
	{
		if (key.Length == LicenseKeyLength && char.IsDigit(key[0]) && char.IsDigit(key[1]) && char.IsDigit(key[2]))
		{
			if (NumberHelper.ParseInt(key[0].ToString()) > NumberHelper.ParseInt(key[1].ToString()))
			{
				if (NumberHelper.ParseInt(key[1].ToString()) > NumberHelper.ParseInt(key[2].ToString()) && char.IsDigit(key[3]) && char.IsDigit(key[4]) && IsPrime(NumberHelper.ParseInt(key.Substring(3, 2))) && CharHelper.IsLetterChar(key[5]) && CharHelper.IsLetterChar(key[6]) && char.IsDigit(key[7]) && char.IsDigit(key[8]) && IsPrime(NumberHelper.ParseInt(key.Substring(7, 2))))
				{
					if (NumberHelper.ParseInt(key[9].ToString()) % 2 == 0 && CharHelper.IsLetterChar(key[10]) && CharHelper.IsLetterChar(key[11]) && CharHelper.IsLetterChar(key[12]))
					{
						if (NumberHelper.ParseInt(key[13].ToString()) < NumberHelper.ParseInt(key[14].ToString()))
						{
							if (IsPrime(NumberHelper.ParseInt(key[0].ToString() + key[14].ToString())))
							{
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}
}
