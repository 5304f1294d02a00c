/*
 * Holds shared static state and helpers for converting C++ source lines. A static constructor
 * builds a keyword set, and a global-variable set and a redefined-functions flag persist across
 * calls until clearGlobalVariableList or resetRedefinedFunctionsFound resets them.
 * recoverQuotedExtraGlobalVariables scans a line's segments for C++/CLI markers or System:: types
 * and returns the first matching segment. postConversionPreprocessForGlobalVariables edits a list
 * of lines in place: it substitutes project symbols, then runs constructorSplitNeeded and
 * ParameterNameExtractor.FillObjectNames in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.Serialization.Json;

public static partial class crossplatform
{
	public const string TAG_OPEN_OUTPUT_RAW_STRING = "DorbevoTempRawStringOpenTag";
	public const string TAG_CLOSE_OUTPUT_RAW_STRING = "DorbevoTempRawStringCloseTag";
	public const string DOUBLE_QUOTE_TEMP_OUTPUT = "DorbevoTempRawStringDoubleQuote";
	public const string BACKSLASH_TEMP_OUTPUT = "DorbevoTempRawStringBackslash";
	public const string STRING_LITERAL_LINE_JOIN = "DorbevoTempRawStringStringLiteralLineJoin";
	private const string DORBEVO_BRACE_INITIALIZER = "DorbevoBraceInitializer";

	private static bool _redefinedFunctionsFound = false;

	private static readonly string[] _shareFormats = {"std::shared_ptr", "shared_ptr", "std::unique_ptr", "unique_ptr"};
	private static readonly string[] _makeShareFormats = {"std::make_shared", "make_shared"};

	private static readonly char[] _dealCallMethod = {'&', '|', '!', '~', '(', '[', ',', '%', '^', '+', '-', '*', '/', '=', '<', '>'};
	private static readonly List<string> _strTypeList = new List<string>() {"std::string", "std::basic_string<char>", "std::basic_string<unsigned char>", "std::wstring", "std::basic_string<wchar_t>", "std::u8string", "std::basic_string<char8_t>", "std::u16string", "std::basic_string<char16_t>", "std::basic_string<byte>"};

	private static System.Collections.Generic.List<LocalBlock> _preprocessingScopes;
	private static readonly HashSet<string> _keywordIdentifiers = new HashSet<string>();
	private static HashSet<string> _globalVariables = new HashSet<string>();

	private static readonly List<string> _cliMarkers = new List<string>() {"ref class", "ref struct", "value class", "value struct", "interface class", "interface struct", "gcnew", "safe_cast<", "cli::safe_cast<", "cli::array", "generic<typename", "generic<class", "property int", "property String", "virtual property", "cli::pin_ptr"};
	private static readonly char[] _quoteAndBracketChars = {'"', '\'', ';', '}', '{', '[', '('};
	private static readonly Dictionary<string, string> _alternativeOperators = new Dictionary<string, string>() {{"and", "&&"}, {"and_eq", "&="}, {"bitand", "&"}, {"bitor", "|"}, {"compl", "~"}, {"not", "!"}, {"not_eq", "!="}, {"or", "||"}, {"or_eq", "|="}, {"xor", "^"}, {"xor_eq", "^="}};

	/// <summary>
	/// Runs once, before the class is first used, and fills _keywordIdentifiers with every entry of
	/// CppKeywords.keywords that is not also in CppKeywords.contextualKeywords.
	/// </summary>
	static crossplatform()
	{
		foreach (string keyword in CppKeywords.keywords)
		{
			if (!CppKeywords.contextualKeywords.Contains(keyword))
				_keywordIdentifiers.Add(keyword);
		}
	}

	/// <summary>
	/// Clear the global variable list.
	/// </summary>
	internal static void clearGlobalVariableList()
	{
		_globalVariables.Clear();
	}

	internal static bool isGlobalVariable(string name)
	{
		return _globalVariables.Contains(name);
	}

	internal static void resetRedefinedFunctionsFound()
	{
		_redefinedFunctionsFound = false;
	}

	internal static bool redefinedFunctionsFound
	{
		get
		{
			return _redefinedFunctionsFound;
		}
	}

	/// <summary>
	/// Returns true on the first segment that holds a C++/CLI marker, a listed System:: value type,
	/// or a System:: name directly followed by '^' or '&lt;'. adjustedLine is then that segment
	/// with quoted items removed, not the whole line; otherwise it is empty and the result is
	/// false.
	/// </summary>
	public static bool recoverQuotedExtraGlobalVariables(string line, out string adjustedLine)
	{
		List<string> lineWithoutQuotesCommentsAndLiterals = new List<string>(StringHelper.splitIntoSegments(line));
		// The index starts at -1 and is incremented at the top of the loop, so segments 0 through
		// Count-1 are visited and an empty segment list returns false at once.
		int i = -1;
		while (i < lineWithoutQuotesCommentsAndLiterals.Count - 1)
		{
			i++;
			string currentLineSegment = lineWithoutQuotesCommentsAndLiterals[i].TrimEnd('\r');
			// Segments that start with the include directive are not examined at all.
			if (!StringHelper.matchesAt(currentLineSegment, 0, CommonFunctions.preprocessorInclude, true, true, true))
			{
				// Quoted text is cut out first, so a marker that appears only inside a literal
				// does not cause a match; the removed text is not used.
				CommonFunctions.removeQuotedItems(ref currentLineSegment, out string quotedText);

				foreach (string formatterMarkup in _cliMarkers)
				{
					if (StringHelper.indexOfToken(currentLineSegment, formatterMarkup, 0, true) > -1)
					{
						adjustedLine = currentLineSegment;
						return true;
					}
				}

				int indexOfListAndList;
				indexOfListAndList = -1;
				// Each search resumes one character past the previous hit, so repeated System::
				// occurrences in one segment are each checked.
				while ((indexOfListAndList = StringHelper.indexOfToken(currentLineSegment, "System::", indexOfListAndList + 1, true)) > -1)
				{
					string word = ParsingFunctions.getWordAtIndex(currentLineSegment, indexOfListAndList);
					switch (word)
					{
						case "System::Int32":
						case "System::Int16":
						case "System::Int64":
						case "System::SByte":
						case "System::UInt32":
						case "System::UInt16":
						case "System::UInt64":
						case "System::Double":
						case "System::Single":
						case "System::Boolean":
						case "System::Decimal":
						case "System::DateTime":
						case "System::Char":
						case "System::Byte":
							adjustedLine = currentLineSegment;
							return true;
						default:
							int indexAfterWord = indexOfListAndList + word.Length;
							// Guards the character read when the word ends the segment; for
							// example, a segment ending in "System::Object" has no following
							// character and is skipped.
							if (indexAfterWord < currentLineSegment.Length)
							{
								char charAfterWord = StringHelper.charAt(currentLineSegment, indexAfterWord);
								if (charAfterWord == '^' || charAfterWord == '<')
								{
									adjustedLine = currentLineSegment;
									return true;
								}
							}
							break;
					}
				}
			}
		}
		adjustedLine = "";
		return false;
	}

	/// <summary>
	/// Joins the two namespace texts with a dot, so "A" and "B" give "A.B". An empty first text
	/// yields the second text alone, and an empty second text leaves the first unchanged.
	/// </summary>
	private static string namespaceIfNeeded(CodeElementWithScope<NamespaceBlock> current, CodeElementWithScope<ClassBlock> others)
	{
		string result;
		string first = current.namespaceStatementText;
		string second = others.namespaceStatementText;
		if (first.Length > 0)
		{
			result = first;
			if (second.Length > 0)
				result += "." + second;
		}
		else
			result = second;
		return result;
	}

	public static void postConversionPreprocessForGlobalVariables(List<string> lines)
	{
		// Symbol replacement runs only when the project defines symbols. Lines that are empty
		// after trimming '\r' are skipped, and a line is overwritten only when replaceSymbols
		// reports a change.
		if (ProjectSettings.symbols.Count > 0)
		{
			for (int i = 0; i < lines.Count; i++)
			{
				if (lines[i].TrimEnd('\r').Length > 0)
				{
					string originalLine = lines[i];
					if (SymbolSearcher.replaceSymbols(ref originalLine))
						lines[i] = originalLine;
				}
			}
		}

		// These two passes run on every call, even without symbols, and see the lines after any
		// replacement.
		constructorSplitNeeded(lines);
		ParameterNameExtractor.FillObjectNames(lines);
	}
}
