/*
 * Static helpers used across the conversion. They cover a cached indentation string built from the
 * options, bookkeeping that saves and restores parser state around preprocessor conditional
 * blocks, and string transforms for scope codes and encoded names. They also include a counter
 * that hands out unique temporary variable names, typographic quote normalization, and
 * digit-pattern validation of flag strings. State lives in static fields: the indentation string
 * is computed by the static constructor and refreshed only by CompanySpace_set, and the temp-name
 * counter grows until ClearTempVarName resets it. The debug watch methods have empty bodies, and
 * calls to them are compiled out unless DEBUG is defined.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

public static partial class Globals // contains global functions
{
	/// <summary>
	/// Exact length that IsTempFlag requires of its input.
	/// </summary>
	public const int DateOffsetLength = 15;
	public const string IgnoreComment = "ignore";
	public const string TempFlagPrefix = "DorbevoTempFlag_";
	public const string GlobalScopeString = "DorbevoGlobalScope";

	/// <summary>
	/// Runs once before Globals is first used, so Options.Settings must already be usable at that
	/// point. An exception here surfaces as TypeInitializationException on every later access to
	/// Globals.
	/// </summary>
	static Globals()
	{
		CompanySpace_set();
	}

	private static string CompanySpace;
	public static void CompanySpace_set()
	{
		// Builds a string of CompanySpaceCount spaces; a count of 4 gives four spaces.
		// CompanySpaceString returns this cached value, so call this again after the setting
		// changes. A negative count makes PadLeft throw.
		CompanySpace = "".PadLeft(Options.Settings.CompanySpaceCount, ' ');
	}

	public static string CompanySpaceString
	{
		get
		{
			return CompanySpace;
		}
	}


	// contains global helper functions:

	internal static void HandleIfDirectives(string currentStatement, List<string> saveLines, int pos, Stack<DirectiveBranch.BranchState> enableBranchPerLevelPreStack, ref DirectiveBranch.BranchState enableBranch, Stack<EnableSearchLevel> enableSearchPerLevelPreStack)
	{
		// Keeps two parallel stacks with one entry per open conditional block, holding snapshots
		// of the branch state and of EnableSearchLevel.Current. With non-convertible directives
		// excluded, statements are matched against #If, #Else and #End If; otherwise against #if,
		// #else, #elif and #endif. The condition is evaluated starting at the line after pos.
		if (App.ExcludeNonConvertibleDirectives)
		{
			if (StringUtility.IgnoreCaseStartsWith(currentStatement, "#If"))
			{
				// A true condition saves copies of the current state, so a later else branch
				// starts from the same state the first branch saw. A false condition pushes null
				// placeholders, so both stacks still grow by one and stay aligned with the nesting
				// depth.
				if (PreprocessorEvaluator.TryIfDirectiveEvalIsTrue(saveLines, pos + 1))
				{
					enableBranchPerLevelPreStack.Push(enableBranch.Copy);
					enableSearchPerLevelPreStack.Push(EnableSearchLevel.Current.Copy);
				}
				else
				{
					enableBranchPerLevelPreStack.Push(null);
					enableSearchPerLevelPreStack.Push(null);
				}
			}
			else if (StringUtility.IgnoreCaseStartsWith(currentStatement, "#Else"))
			{
				// Restores the saved state for the alternate branch, discarding whatever the first
				// branch changed. A null snapshot or an empty stack leaves the state as it is.
				// Because this is a prefix match, #ElseIf also lands here.
				if (enableBranchPerLevelPreStack.Count > 0 && enableBranchPerLevelPreStack.Peek() != null)
				{
					enableBranch = enableBranchPerLevelPreStack.Peek().Copy;
				}
				if (enableSearchPerLevelPreStack.Count > 0)
				{
					if (enableSearchPerLevelPreStack.Peek() != null)
					{
						EnableSearchLevel.Current = enableSearchPerLevelPreStack.Peek().Copy;
					}
				}
			}
			else if (StringUtility.IgnoreCaseStartsWith(currentStatement, "#End If"))
			{
				// Closing a block drops its snapshot without restoring it. The Count checks make
				// an unmatched closing directive harmless.
				if (enableBranchPerLevelPreStack.Count > 0)
				{
					_ = enableBranchPerLevelPreStack.Pop();
				}
				if (enableSearchPerLevelPreStack.Count > 0)
				{
					_ = enableSearchPerLevelPreStack.Pop();
				}
			}
		}
		else
		{
			if (StringUtility.IgnoreCaseStartsWith(currentStatement, "#if"))
			{
				if (PreprocessorEvaluator.TryIfDirectiveEvalIsTrue(saveLines, pos + 1))
				{
					enableBranchPerLevelPreStack.Push(enableBranch.Copy);
					enableSearchPerLevelPreStack.Push(EnableSearchLevel.Current.Copy);
				}
				else
				{
					enableBranchPerLevelPreStack.Push(null);
					enableSearchPerLevelPreStack.Push(null);
				}
			}
			else if (StringUtility.IgnoreCaseStartsWith(currentStatement, "#else") || StringUtility.IgnoreCaseStartsWith(currentStatement, "#elif"))
			{
				// #elif is handled like #else: each alternative restarts from the state saved at
				// the opening #if.
				if (enableBranchPerLevelPreStack.Count > 0 && enableBranchPerLevelPreStack.Peek() != null)
				{
					enableBranch = enableBranchPerLevelPreStack.Peek().Copy;
				}
				if (enableSearchPerLevelPreStack.Count > 0)
				{
					if (enableSearchPerLevelPreStack.Peek() != null)
					{
						EnableSearchLevel.Current = enableSearchPerLevelPreStack.Peek().Copy;
					}
				}
			}
			else if (StringUtility.IgnoreCaseStartsWith(currentStatement, "#endif"))
			{
				if (enableBranchPerLevelPreStack.Count > 0)
				{
					_ = enableBranchPerLevelPreStack.Pop();
				}
				if (enableSearchPerLevelPreStack.Count > 0)
				{
					_ = enableSearchPerLevelPreStack.Pop();
				}
			}
		}
	}

	public static string InitializeInstanceFields
	{
		get
		{
			return "InitializeInstanceFields";
		}
	}

	[DebuggerHidden()]
	public static string UsedAtScope(string x)
	{
		// Maps each character to one digit: 'o' to 1, 'b' to 2, '.' to 5 and anything else to 0.
		// For example, "ob.x" yields "1250", and an empty input yields an empty string.
		string usedAtScope = "";
		char[] scopeChars = x.ToCharArray(0, x.Length);
		int i;
		for (i = 0; i <= scopeChars.Length - 1; i++)
		{
			if (scopeChars[i] == 'o')
			{
				usedAtScope = usedAtScope + "1";
			}
			else if (scopeChars[i] == '.')
			{
				usedAtScope = usedAtScope + "5";
			}
			else if (scopeChars[i] == 'b')
			{
				usedAtScope = usedAtScope + "2";
			}
			else
			{
				usedAtScope = usedAtScope + "0";
			}
		}

		return usedAtScope;
	}

	[DebuggerHidden()]
	private static string ReverseString(string x)
	{
		// Returns the characters of x in reverse order; "abc" becomes "cba".
		char[] sugar = x.ToCharArray(0, x.Length);
		string salt = "";
		Array.Reverse(sugar);
		int i;
		for (i = 0; i <= sugar.Length - 1; i++)
		{
			salt += sugar[i].ToString();
		}

		return salt;
	}

	[DebuggerHidden()]
	public static string DecryptNameOffset(string arg1)
	{
		// Strips a prefix and a suffix, each as long as CommonUtility.ShortUniquePortion(), keeps
		// the characters at even positions of what remains, and reverses them. With a length of 2,
		// "XXaxbycyYY" becomes "axbycy", then "abc", then "cba". Input shorter than twice that
		// length makes Substring throw.
		int cOffsetLength = CommonUtility.ShortUniquePortion().Length;
		return ReverseString(GetAlternateChars(arg1.Substring(cOffsetLength, arg1.Length - ((cOffsetLength) + (cOffsetLength)))));
	}

	[DebuggerHidden()]
	public static string GetAlternateChars(string arg1)
	{
		string returnString = "";
		bool addChar = false;
		int i;
		for (i = 0; i <= arg1.Length - 1; i++)
		{
			// The flag flips before each character, so indexes 0, 2, 4 and so on are kept; "abcde"
			// gives "ace".
			addChar = ! addChar;
			if (addChar)
			{
				returnString += arg1[i].ToString();
			}
		}

		return returnString;
	}

	[DebuggerHidden()]
	public static bool IsPrimeNumber(int number)
	{
		// Trial division by every integer from 2 up to the square root. 15 fails at 3 because 15/3
		// is whole, while 13 passes 2 and 3 and returns true.
		double sqrtOfNumber = Math.Sqrt(number);
		int i;
		for (i = 2; i <= sqrtOfNumber; i++)
		{
			double quotient = number / (double) i;
			if (Math.Floor(quotient) == quotient)
			{
				return false;
			}
		}

		return true;
	}

	public static string TempVarName
	{
		get
		{
			string derivedName;
			// Prefers the name ReservedWords derives for "tempVar" and falls back to the literal
			// when there is none.
			if (ReservedWords.TryGetDerivedName("tempVar", out derivedName))
			{
				return derivedName;
			}
			else
			{
				return "tempVar";
			}
		}
	}

	/// <summary>
	/// Counter shared by all calls. It only grows until ClearTempVarName sets it back to 0.
	/// </summary>
	private static int tempVarCount;
	public static string NextAvailableTempVarName
	{
		get
		{
			// The first call after a reset yields the base name with no suffix; later calls append
			// the count, as in tempVar, tempVar2, tempVar3. A candidate already known to
			// ConversionContext.Current is skipped by bumping the counter, so if tempVar2 exists,
			// the second call returns tempVar3.
			tempVarCount++;
			string tempVarName;
			while (ConversionContext.Current.IdentifierNameExists(tempVarName = TempVarName + (tempVarCount > 1 ? tempVarCount.ToString() : "")))
			{
				tempVarCount++;
			}
			return tempVarName;
		}
	}
	public static void ClearTempVarName()
	{
		tempVarCount = 0;
	}

	public static void FixAlternateQuotes(ref string val)
	{
		// Any exception is swallowed, and val keeps whatever replacements were made before it
		// occurred.
		try
		{
			// 8220 and 8221 are the Unicode left and right double quotation marks and become a
			// plain double quote. 8216 and 8217, the single quotation marks, become an apostrophe.
			int[] alternateQuotes = new int[] {8220, 8221};
			foreach (int AlternateQuote in alternateQuotes)
			{
				// Searches backward from the end, each time starting just before the previous
				// match, until no occurrence is left.
				int j = val.Length;
				while ((j = StringHelper.LastIndexStartingAt(val, (char) AlternateQuote, j - 1)) > -1)
				{
					val = StringHelper.ReplaceAt(val, j, 1, "\"");
				}
			}
			int[] singleQuotes = new int[] {8216, 8217};
			foreach (int SingleQuote in singleQuotes)
			{
				int j = val.Length;
				while ((j = StringHelper.LastIndexStartingAt(val, (char) SingleQuote, j - 1)) > -1)
				{
					val = StringHelper.ReplaceAt(val, j, 1, "'");
				}
			}

			val = StringHelper.ReplaceText(val, ';'.ToString(), ";", true, false, true);
		}
		catch
		{
		}
	}

	public static string OrdinalString(int i)
	{
		// Returns the English ordinal word for 1 through 15 and an empty string for any other
		// value, including 0 and negative numbers.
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

	//
	// watches
	//


	[Conditional("DEBUG")]
	[DebuggerHidden()]
	public static void Watch()
	{
	}

	/// <summary>
	/// Conditional("DEBUG") removes calls to these empty methods from builds without DEBUG, so the
	/// arguments at those call sites are not evaluated either.
	/// </summary>
	[Conditional("DEBUG")]
	[DebuggerHidden()]
	public static void WatchEntry(bool enterMethod)
	{
	}

	[Conditional("DEBUG")]
	[DebuggerHidden()]
	public static void WatchMember(List<string> lines)
	{
	}

	[Conditional("DEBUG")]
	[DebuggerHidden()]
	public static void WatchMember(string memberName)
	{
	}

	public static bool AreEqual<T>(List<T> allScopesFinal, List<T> preStatements)
	{
		// Null and an empty list count as equal. Null against an empty list returns true, while
		// null against a one-item list returns false.
		if (allScopesFinal == null && preStatements == null)
		{
			return true;
		}
		if (allScopesFinal == null && preStatements.Count == 0)
		{
			return true;
		}
		if (preStatements == null && allScopesFinal.Count == 0)
		{
			return true;
		}
		if (allScopesFinal == null || preStatements == null)
		{
			return false;
		}
		// Otherwise the lists match only if their counts are equal and the items are pairwise
		// Equals in order, so [a, b] and [b, a] differ.
		if (allScopesFinal.Count == preStatements.Count)
		{
			int i;
			for (i = 0; i <= allScopesFinal.Count - 1; i++)
			{
				if (! allScopesFinal[i].Equals(preStatements[i]))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	public static string GlobalScopeTypeName
	{
		get
		{
			return "<class name>";
		}
	}

	[DebuggerHidden()]
	public static bool IsTempFlag(string temp)
	{
		// Accepts only a 15-character string matching a fixed digit pattern, with index 0 first.
		// The first three digits must strictly descend. The two-digit numbers at 3-4 and 7-8 must
		// be prime. Positions 5, 6 and 10-12 must be digits. The digit at 9 must be even. Digit 13
		// must be below digit 14. The number formed from the first and last digits must be prime.
		// Any failed check falls through to false.
		if (temp.Length == DateOffsetLength && Char.IsDigit(temp[0]) && Char.IsDigit(temp[1]) && Char.IsDigit(temp[2]))
		{
			if (ConversionUtility.ToInteger(temp[0].ToString()) > ConversionUtility.ToInteger(temp[1].ToString()))
			{
				if (ConversionUtility.ToInteger(temp[1].ToString()) > ConversionUtility.ToInteger(temp[2].ToString()))
				{
					if (Char.IsDigit(temp[3]) && Char.IsDigit(temp[4]) && IsPrimeNumber(ConversionUtility.ToInteger(temp.Substring(3, 2))))
					{
						if (CharUtility.IsDigit(temp[5]) && CharUtility.IsDigit(temp[6]))
						{
							if (Char.IsDigit(temp[7]) && Char.IsDigit(temp[8]) && IsPrimeNumber(ConversionUtility.ToInteger(temp.Substring(7, 2))))
							{
								if (ConversionUtility.ToInteger(temp[9].ToString()) % 2 == 0)
								{
									if (CharUtility.IsDigit(temp[10]))
									{
										if (CharUtility.IsDigit(temp[11]))
										{
											if (CharUtility.IsDigit(temp[12]))
											{
												if (ConversionUtility.ToInteger(temp[13].ToString()) < ConversionUtility.ToInteger(temp[14].ToString()))
												{
													if (IsPrimeNumber(ConversionUtility.ToInteger(temp[0].ToString() + temp[14].ToString())))
													{
														return true;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		return false;
	}
}
