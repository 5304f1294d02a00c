/*
 * Computes the character ranges to color in one source line, as TextRange start and length pairs.
 * GetHighlightRanges runs three passes: one over the shared KnownTypes.Names set, one over the
 * caller's custom types plus contextual keywords that are reserved only in certain phrases, and
 * one over C++ module lines and listed preprocessor directives. Ranges are appended in the order
 * found, not sorted by position. The two repeated-search loops poll App.CancelRequested and return
 * the ranges collected so far when it is set.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

public static class SyntaxHighlighter
{
	/// <summary>
	/// The out names differ from the helper names: typeRanges come from KnownTypes.Names,
	/// keywordRanges from customTypes and contextual keywords, and the last pass fills nameRanges
	/// and directiveRanges and may append to keywordRanges.
	/// </summary>
	public static void GetHighlightRanges(HashSet<string> customTypes, string line, CodeLanguage language, List<string> unwantedStatements, out List<TextRange> keywordRanges, out List<TextRange> typeRanges, out List<TextRange> nameRanges, out List<TextRange> directiveRanges)
	{
		typeRanges = Set_Unsupported_Keywords(line, language);

		keywordRanges = Set_Custom_Type_Keywords(customTypes, line, language);

		nameRanges = new List<TextRange>();
		directiveRanges = new List<TextRange>();

		Remove_Framework_Node(line, language, unwantedStatements, keywordRanges, nameRanges, directiveRanges);
	}

	private static List<TextRange> Set_Unsupported_Keywords(string line, CodeLanguage language)
	{
		List<TextRange> ranges = new List<TextRange>();

		// Import lines under modules, or #include lines otherwise, get no type ranges; under
		// modules an #include line is still scanned.
		if (OutputFileOptions.ModuleInterfaceUnits)
		{
			if (Strings.StartsWith(line, 0, "import ", true, true, true))
			{
				return ranges;
			}
		}
		else if (Strings.StartsWith(line, 0, "#include", true, true, true))
		{
			return ranges;
		}

		foreach (string typeName in KnownTypes.Names)
		{
			if (line.IndexOf(typeName) != -1)
			{
				int searchFromIndex = 0;

				while ((searchFromIndex = Strings.IndexOf(line, typeName, searchFromIndex, false, true)) > -1)
				{
					if (App.CancelRequested)
					{
						return ranges;
					}

					// Matches after -> in C++ and VB bracketed identifiers such as [String] are
					// stepped over without a range.
					if (App.IsCPlusPlus && searchFromIndex - 2 > 0 && line.Substring(searchFromIndex - 2, 2) == "->")
					{
						searchFromIndex = searchFromIndex + typeName.Length;
					}
					else if (language == CodeLanguage.VBCode && searchFromIndex > 0 && line[searchFromIndex - 1] == '[')
					{
						searchFromIndex = searchFromIndex + typeName.Length;
					}
					else
					{
						ranges.Add(new TextRange(searchFromIndex, typeName.Length));
						searchFromIndex = searchFromIndex + typeName.Length;
					}
				}
			}
		}
		return ranges;
	}

	private static List<TextRange> Set_Custom_Type_Keywords(HashSet<string> customTypes, string line, CodeLanguage language)
	{
		List<TextRange> ranges = new List<TextRange>();

		foreach (string customType in customTypes)
		{
			Set_Keywords(ranges, line, customType, language);
		}

		// VB contextual words are marked only in the phrases that make them keywords: Key only
		// with Key ., New With or a leading Key, From only when the line contains In, and Order
		// By, Ascending and Descending only with Order By.
		if (language == CodeLanguage.VBCode)
		{
			Set_Keywords(ranges, line, "Async Function", language);
			Set_Keywords(ranges, line, "Async Sub", language);
			Set_Keywords(ranges, line, "Iterator Function", language);
			Set_Keywords(ranges, line, "Iterator Property", language);
			Set_Keywords(ranges, line, "Custom Event", language);

			if (App.IsVB)
			{
				Set_Keywords(ranges, line, "ReDim Preserve", language);
				Set_Keywords(ranges, line, "Do Until", language);
				Set_Keywords(ranges, line, "Loop Until", language);
			}

			if (line.Contains("Key .") || line.Contains("New With") || Strings.StartsWith(line, 0, "Key ", true, false, true))
			{
				Set_Keywords(ranges, line, "Key", language);
			}

			if (line == "Option Strict Off")
			{
				Set_Keywords(ranges, line, line, language);
			}

			if (line.Contains("In "))
			{
				Set_Keywords(ranges, line, "From", language);
			}

			Set_Keywords(ranges, line, "Where", language);

			if (line.Contains("Order By"))
			{
				Set_Keywords(ranges, line, "Order By", language);
				Set_Keywords(ranges, line, "Ascending", language);
				Set_Keywords(ranges, line, "Descending", language);
			}
			// Join with On marks Join, Group, By, Into and Equals; without it, Group, By and Into
			// need Group with By, Into with = Group, or Into Group.
			if (line.Contains("Join ") && line.Contains("On "))
			{
				Set_Keywords(ranges, line, "Join", language);
				Set_Keywords(ranges, line, "Group", language);
				Set_Keywords(ranges, line, "By", language);
				Set_Keywords(ranges, line, "Into", language);
				Set_Keywords(ranges, line, "Equals", language);
			}
			else if ((line.Contains("Group ") && line.Contains("By ")) || (line.Contains("Into ") && line.Contains(" = Group") || line.Contains("Into Group")))
			{
				Set_Keywords(ranges, line, "Group", language);
				Set_Keywords(ranges, line, "By", language);
				Set_Keywords(ranges, line, "Into", language);
			}

			if (line == "Option Infer On")
			{
				Set_Keywords(ranges, line, line, language);
			}

			if (line.Contains("From {"))
			{
				Set_Keywords(ranges, line, "From", language);
			}
		}

		// C# follows the same idea: async only on lines starting with an access modifier, from
		// only when the line contains " in", join, on and equals only with both join and on, and
		// into also after select.
		if (language == CodeLanguage.CSharpCode)
		{
			if (App.IsCSharp)
			{
				Set_Keywords(ranges, line, "record class", language);
			}

			if (Strings.StartsWith(line, 0, "public", true, false, true) || Strings.StartsWith(line, 0, "private", true, false, true) || Strings.StartsWith(line, 0, "internal", true, false, true) || Strings.StartsWith(line, 0, "protected", true, false, true))
			{
				Set_Keywords(ranges, line, "async", language);
			}

			Set_Keywords(ranges, line, "yield break", language);
			Set_Keywords(ranges, line, "yield return", language);

			if (line.Contains(" in"))
			{
				Set_Keywords(ranges, line, "from", language);
			}

			Set_Keywords(ranges, line, "where", language);
			Set_Keywords(ranges, line, "select", language);
			Set_Keywords(ranges, line, "let", language);

			if (line.Contains("orderby"))
			{
				Set_Keywords(ranges, line, "orderby", language);
				Set_Keywords(ranges, line, "ascending", language);
				Set_Keywords(ranges, line, "descending", language);
			}

			if (line.Contains("join ") && line.Contains("on "))
			{
				Set_Keywords(ranges, line, "join", language);
				Set_Keywords(ranges, line, "on", language);
				Set_Keywords(ranges, line, "group", language);
				Set_Keywords(ranges, line, "by", language);
				Set_Keywords(ranges, line, "into", language);
				Set_Keywords(ranges, line, "equals", language);
			}
			else if (line.Contains("group ") && line.Contains("by "))
			{
				Set_Keywords(ranges, line, "group", language);
				Set_Keywords(ranges, line, "by", language);
				Set_Keywords(ranges, line, "into", language);
			}
			else if (line.Contains("select "))
			{
				Set_Keywords(ranges, line, "into", language);
			}

			if (Strings.StartsWith(line, 0, "catch", true, false, true))
			{
				Set_Keywords(ranges, line, "when", language);
			}

			Set_Keywords(ranges, line, "private get", language);
			Set_Keywords(ranges, line, "public get", language);
			Set_Keywords(ranges, line, "internal get", language);
			Set_Keywords(ranges, line, "protected get", language);

			Set_Keywords(ranges, line, "private set", language);
			Set_Keywords(ranges, line, "public set", language);
			Set_Keywords(ranges, line, "internal set", language);
			Set_Keywords(ranges, line, "protected set", language);

			// Bare get and set count only as the whole trimmed line, and partial only beside
			// class, struct or interface.
			if (line.Trim() == "get")
			{
				Set_Keywords(ranges, line, "get", language);
			}
			else if (line.Trim() == "set")
			{
				Set_Keywords(ranges, line, "set", language);
			}
			else if (line.Contains("partial "))
			{
				if (line.Contains("class ") || line.Contains("struct ") || line.Contains("interface "))
				{
					Set_Keywords(ranges, line, "partial", language);
				}
			}
		}

		return ranges;
	}

	/// <summary>
	/// Records each match Strings.IndexOfWord finds for keyword, except VB matches preceded by '[',
	/// which escapes an identifier; the index advances past every match, recorded or not, so the
	/// loop ends.
	/// </summary>
	private static void Set_Keywords(List<TextRange> ranges, string line, string keyword, CodeLanguage language)
	{
		if (line.IndexOf(keyword) == -1)
		{
			return;
		}

		int searchFromIndex = 0;

		while ((searchFromIndex = Strings.IndexOfWord(line, keyword, searchFromIndex, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}
			if (language != CodeLanguage.VBCode || searchFromIndex <= 0 || line[searchFromIndex - 1] != '[')
			{
				ranges.Add(new TextRange(searchFromIndex, keyword.Length));
			}
			searchFromIndex = searchFromIndex + keyword.Length;
		}
	}

	/// <summary>
	/// An import line returns after its ranges, so directive handling never runs for it; export
	/// lines fall through.
	/// </summary>
	private static void Remove_Framework_Node(string line, CodeLanguage language, List<string> unwantedStatements, List<TextRange> keywordRanges, List<TextRange> nameRanges, List<TextRange> directiveRanges)
	{
		if (language == CodeLanguage.CPlusCode)
		{
			if (Strings.StartsWith(line, 0, "import ", true, false, true))
			{
				int index = CodeLine.IndexOf(line, "import");
				keywordRanges.Add(new TextRange(index, "import".Length));

				int index1 = CodeLine.IndexOf(line, "import") + "import".Length;
				// The name range ends one character early to leave out the semicolon: "import
				// std;" has length 11, so index1 is 6 and count 11 - 1 - 6 = 4, covering " std"
				// with its leading space.
				int count = line.Length - ";".Length - index1;

				nameRanges.Add(new TextRange(index1, count));
				return;
			}
			else if (Strings.StartsWith(line, 0, "export ", true, false, true))
			{
				int index = CodeLine.IndexOf(line, "export");
				keywordRanges.Add(new TextRange(index, "export".Length));

				// module may be found anywhere in an export line, but a name range is added only
				// after a leading export module: "export module foo;" gives start 14 and count 18
				// - 1 - 14 = 3, covering foo.
				int index1 = CodeLine.IndexOf(line, "module");
				if (index1 > -1)
				{
					keywordRanges.Add(new TextRange(index1, "module".Length));
					if (Strings.StartsWith(line, 0, "export module ", true, false, true))
					{
						int index2 = index + "export module ".Length;
						int count = line.Length - ";".Length - index2;
						nameRanges.Add(new TextRange(index2, count));
					}
				}
			}
		}

		// Only lines starting with '#' are checked, and only the first listed statement the line
		// starts with is marked before the loop breaks.
		if (unwantedStatements != null && Strings.StartsWith(line, 0, '#', true))
		{
			foreach (string unwantedStatement in unwantedStatements)
			{
				if (Strings.StartsWith(line, 0, unwantedStatement, true, false, true))
				{
					int index = CodeLine.IndexOf(line, unwantedStatement);
					directiveRanges.Add(new TextRange(index, unwantedStatement.Length));

					if (App.IsCPlusPlus && language != CodeLanguage.VBCode)
					{
						if (unwantedStatement == "#if" || unwantedStatement == "#elif")
						{
							int replaceIndex = -1;
							// Each defined( in a C++ #if or #elif condition gets a directive range
							// over the word defined, without the parenthesis.
							while ((replaceIndex = Strings.IndexOfWord(line, "defined(", replaceIndex + 1, true)) > -1)
							{
								directiveRanges.Add(new TextRange(replaceIndex, "defined".Length));
							}
						}
						else if (unwantedStatement == "#include")
						{
							int index1 = index + "#include".Length;
							int count = line.Length - index1;
							nameRanges.Add(new TextRange(index1, count));
						}
					}

					// A VB directive line ending in Then also gets a range over its last Then.
					if (language != CodeLanguage.VBCode || !CodeLine.EndsWith(line, " Then"))
					{
						break;
					}

					int index2 = CodeLine.LastIndexOf(line, "Then");
					directiveRanges.Add(new TextRange(index2, "Then".Length));
					break;
				}
			}
		}
	}
}
