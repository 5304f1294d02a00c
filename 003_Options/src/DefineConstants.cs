/*
 * Collects constant declarations keyed by constant name and rewrites source lines that use those
 * names. AddDefinedConstant records each distinct declaration text in two dictionaries. One holds
 * the current pass and is emptied by ClearProcessedWords; the other accumulates for output until
 * Clear. The line rewriters read only the current-pass dictionary: names with a single declaration
 * can be inlined as their value, while CheckForDefinedPlatforms prefixes any recorded name with
 * the DefineConstants class name. Output then emits every accumulated declaration inside a
 * generated final class.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static class DefineConstants
{
	public const string ClassName = "DefineConstants";

	internal static void Clear()
	{
		alDefinedConstants.Clear();
	}
	internal static void ClearProcessedWords()
	{
		alDefinedConstantsUnderCreation.Clear();
	}
	/// <summary>
	/// The second argument is stored whole as the declaration statement, and duplicates are judged
	/// by that text alone. A declaration already in the current-pass dictionary returns before the
	/// accumulated one is touched. Otherwise it is added there, and then to the accumulated
	/// dictionary unless that list already holds identical text, so one name can collect several
	/// differing declarations.
	/// </summary>
	internal static void AddDefinedConstant(string strConstantName, string strConstantValue, string strFilePath = "")
	{
		DefineConstantItem item = new DefineConstantItem(strConstantName, strConstantValue, "");

		if (alDefinedConstantsUnderCreation.ContainsKey(strConstantName))
		{
			foreach (DefineConstantItem di in alDefinedConstantsUnderCreation[strConstantName])
			{
				if (di.DeclarationStatement == item.DeclarationStatement)
				{
					return;
				}
			}
		}
		else
		{
			alDefinedConstantsUnderCreation.Add(strConstantName, new List<DefineConstantItem>());
		}

		alDefinedConstantsUnderCreation[strConstantName].Add(item);

		if (alDefinedConstants.ContainsKey(strConstantName))
		{
			foreach (DefineConstantItem di in alDefinedConstants[strConstantName])
			{
				if (di.DeclarationStatement == item.DeclarationStatement)
				{
					return;
				}
			}
		}
		else
		{
			alDefinedConstants.Add(strConstantName, new List<DefineConstantItem>());
		}

		alDefinedConstants[strConstantName].Add(item);
	}
	/// <summary>
	/// Lines that start with #define are left as they are. In every other line, each whole-word
	/// occurrence of a current-pass name becomes DefineConstants. followed by the translated name
	/// when TryGetTranslationOfCraftType supplies one, or by the name itself.
	/// </summary>
	internal static void CheckForDefinedPlatforms(ref string inputValue)
	{
		if (StringUtilities.StartsWithAtIndex(inputValue, 0, "#define ", true, true, true))
		{
			return;
		}

		foreach (string definedPlatform in alDefinedConstantsUnderCreation.Keys)
		{
			if (StringUtilities.IndexOfWord(inputValue, definedPlatform, 0, false, true) > -1)
			{
				string strPlatformName;
				if (AccessAndNameInfo.TryGetTranslationOfCraftType(definedPlatform, out strPlatformName))
				{
					inputValue = StringUtilities.ReplaceWord(inputValue, definedPlatform, "DefineConstants." + strPlatformName, true, true);
				}
				else
				{
					inputValue = StringUtilities.ReplaceWord(inputValue, definedPlatform, "DefineConstants." + definedPlatform, true, true);
				}
			}
		}
	}
	internal static void ReplaceWithConstantValues(ref string inputValue)
	{
		foreach (string strDefinedPlatform in alDefinedConstantsUnderCreation.Keys)
		{
			// Names with two or more declarations are skipped, because no single value can be
			// chosen for them.
			if (alDefinedConstantsUnderCreation[strDefinedPlatform].Count == 1)
			{
				int intIndex = -1;
				// The search resumes just after the end of the replaced text, so a value that
				// contains the name itself is not searched again.
				while ((intIndex = StringUtilities.IndexOfWord(inputValue, strDefinedPlatform, intIndex + 1, false, true)) > -1)
				{
					string strConstantValue = alDefinedConstantsUnderCreation[strDefinedPlatform][0].DeclarationStatement;
					int intEqIndex = strConstantValue.IndexOf('=');
					// Example: the declaration "static final int N = 5;" yields "5", the text
					// after the first '=' with leading spaces and trailing semicolons and spaces
					// removed. With no '=' the whole declaration is used.
					string strOutputValueTrimmed = strConstantValue.Substring(intEqIndex + 1).TrimStart().TrimEnd(';', ' ');
					inputValue = StringUtilities.OverwriteAtIndex(inputValue, intIndex, strDefinedPlatform.Length, strOutputValueTrimmed);
					intIndex += strOutputValueTrimmed.Length - 1;
				}
			}
		}
	}
	public static string Output
	{
		get
		{
			if (alDefinedConstants.Count > 0)
			{
				StringBuilder strOut = new StringBuilder();

				strOut.Append("\r\n\r\nfinal class DefineConstants");
				strOut.Append("\r\n{");

				foreach (string strPlatformName in alDefinedConstants.Keys)
				{
					// A name with more than one differing declaration gets a comment line ahead of
					// its declarations; all of them are still written.
					if (alDefinedConstants[strPlatformName].Count > 1)
					{
						Comments.AppendCommentLine(strOut, OUTPUT_COMMENTS.DefineConstantDefinedInDifferentWays);
					}

					foreach (DefineConstantItem item in alDefinedConstants[strPlatformName])
					{
						strOut.Append("\r\n" + AccessModifiersHelper.Indent + item.DeclarationStatement);
					}
				}

				strOut.Append("\r\n}");

				return strOut.ToString();
			}
			// An empty string is returned when nothing was recorded, so no class is emitted.
			return "";
		}
	}

	/// <summary>
	/// Accumulated declarations per constant name, kept until Clear and written by Output.
	/// </summary>
	private static readonly Dictionary<string, List<DefineConstantItem>> alDefinedConstants = new Dictionary<string, List<DefineConstantItem>>();
	/// <summary>
	/// Declarations per constant name for the current pass, emptied by ClearProcessedWords and read
	/// by the line rewriters.
	/// </summary>
	private static readonly Dictionary<string, List<DefineConstantItem>> alDefinedConstantsUnderCreation = new Dictionary<string, List<DefineConstantItem>>();

	private class DefineConstantItem
	{
		public readonly string ConstantName;
		public readonly string DeclarationStatement;
		public readonly string AccessModifier;
		public DefineConstantItem(string strConstantName, string strDeclarationStatement, string strAccessModifier = "")
		{
			this.ConstantName = strConstantName;
			this.DeclarationStatement = strDeclarationStatement;
			this.AccessModifier = strAccessModifier;
		}
	}
}
