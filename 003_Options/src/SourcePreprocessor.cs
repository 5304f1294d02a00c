/*
 * Prepares C++ source lines for later processing and detects C++/CLI code. Preprocess edits the
 * caller's list in place: it applies the configured string replacements, then passes the list to
 * _g450 and then to ElvaLin_g486.ElvaLin_g496, in that order. ContainsCliCode separately scans
 * code for C++/CLI syntax and reports the first matching expression. The static sets and flags are
 * shared across calls, and callers clear them through Reset and ClearRegisteredNames.
 */
using System.Collections.Generic;


public static partial class SourcePreprocessor
{
	public const string RawStringOpenTag = "DorbevoTempRawStringOpenTag";
	public const string RawStringCloseTag = "DorbevoTempRawStringCloseTag";
	public const string RawStringDoubleQuote = "DorbevoTempRawStringDoubleQuote";
	public const string RawStringBackslash = "DorbevoTempRawStringBackslash";

	public const string RawStringLineJoin = "DorbevoTempRawStringStringLiteralLineJoin";
	private const string BraceInitializerTag = "DorbevoBraceInitializer";

	private static bool flagged = false;

	private static readonly string[] SharedPtrTypes = new string[] {"std::shared_ptr", "shared_ptr"};
	private static readonly string[] MakeSharedFunctions = new string[] {"std::make_shared", "make_shared"};
	private static readonly char[] OperatorChars = new char[] {'&', '|', '!', '~', '(', '[', ',', '%', '^', '+', '-', '*', '/', '=', '<', '>'};
	private static readonly List<string> StringTypes = new List<string>() {"std::string", "std::basic_string<char>", "std::basic_string<unsigned char>", "std::wstring", "std::basic_string<wchar_t>", "std::u8string", "std::basic_string<char8_t>", "std::u16string", "std::basic_string<char16_t>", "std::basic_string<byte>"};

	private static List<ElvaLin_g426> entries = new List<ElvaLin_g426>();

	private static readonly HashSet<string> primaryMethods = new HashSet<string>();
	private static readonly HashSet<string> secondaryMethods = new HashSet<string>();
	/// <summary>
	/// Maps the access-modifier constants from ElvaLin_g1096 to capitalised display names.
	/// </summary>
	private static readonly Dictionary<string, string> AccessModifierNames = new Dictionary<string, string>() {{ElvaLin_g1096._g1133, "Protected"}, {ElvaLin_g1096._g1132, "Private"}, {ElvaLin_g1096._g1134, "Public"}};
	private static HashSet<string> registeredNames = new HashSet<string>();

	internal static void ClearRegisteredNames()
	{
		registeredNames.Clear();
	}

	internal static bool IsRegisteredName(string name)
	{
		return registeredNames.Contains(name);
	}

	/// <summary>
	/// Runs once, before first use. When App._g25 is set, each method in ElvaLin_g2576 goes to
	/// secondaryMethods if _g2578 contains it and to primaryMethods otherwise. When it is not set,
	/// only _g2577 entries absent from _g2578 are added, so secondaryMethods stays empty.
	/// </summary>
	static SourcePreprocessor()
	{
		if (App._g25)
		{
			foreach (string method in _g2549.ElvaLin_g2576)
			{
				if (!_g2549._g2578.Contains(method))
				{
					primaryMethods.Add(method);
				}
				else
				{
					secondaryMethods.Add(method);
				}
			}
		}
		else
		{
			foreach (string method in _g2549._g2577)
			{
				if (!_g2549._g2578.Contains(method))
				{
					primaryMethods.Add(method);
				}
			}
		}
	}

	internal static void Reset()
	{
		flagged = false;
	}

	internal static bool IsFlagged {
		get {
			return flagged;
		}
	}

	private static readonly List<string> CliMarkers = new List<string>() {"ref class", "ref struct", "value class", "value struct", "interface class", "interface struct", "gcnew", "safe_cast<", "cli::safe_cast<", "cli::array", "generic<typename", "generic<class", "property int", "property String", "virtual property", "cli::pin_ptr"};

	private static readonly char[] DelimiterChars = new char[] {'"', '\'', ';', '}', '{', '[', '('};

	private static readonly Dictionary<string, string> AlternativeOperatorTokens = new Dictionary<string, string>() {{"and", "&&"}, {"and_eq", "&="}, {"bitand", "&"}, {"bitor", "|"}, {"compl", "~"}, {"not", "!"}, {"not_eq", "!="}, {"or", "||"}, {"or_eq", "|="}, {"xor", "^"}, {"xor_eq", "^="}};

	public static bool ContainsCliCode(string code, out string cliLine)
	{
		// Splits the code into expressions. The index starts at -1 and is incremented at the top
		// of the loop, so a continue still moves on to the next expression.
		List<string> ExpressionList = new List<string>(ElvaLin_g3076.ElvaLin_g3096(code));
		int i = -1;

		while (i < ExpressionList.Count - 1)
		{
			i++;

			string expr = ExpressionList[i].TrimEnd('\r');
			if (ElvaLin_g3076._g3100(expr, 0, _g138._g140, true, true, true))
			{
				continue;
			}

			string strippedText;
			// Rewrites expr by ref before any marker search, so cliLine reports this rewritten
			// text rather than the raw expression.
			_g138._g145(ref expr, out strippedText);

			// Returns on the first marker found. The marker list order decides nothing beyond that
			// early exit.
			foreach (string s in CliMarkers)
			{
				if (ElvaLin_g3076._g3123(expr, s, 0, true) > -1)
				{
					cliLine = expr;
					return true;
				}
			}


			// handle the following types being referenced like "System::Int32":
			int pos = -1;
			// Restarts each search one character past the last hit, so every "System::" occurrence
			// in the expression is examined.
			while ((pos = ElvaLin_g3076._g3123(expr, "System::", pos + 1, true)) > -1)
			{
				string prefixedType = ElvaLin_g2356.ElvaLin_g2366(expr, pos);

				switch (prefixedType)
				{
					case "System::Int32":
					case "System::Int16":
					case "System::Int64":
					case "System::UInt32":
					case "System::UInt16":
					case "System::UInt64":
					case "System::Boolean":
					case "System::Double":
					case "System::Single":
					case "System::Decimal":
					case "System::DateTime":
					case "System::Char":
					case "System::Byte":
					case "System::SByte":
					{
						cliLine = expr;
						return true;
					}
				}

				// Even when the extracted name is not in the list above, the line counts as CLI if
				// the character right after it is ^ (a handle) or < (a generic argument list). A
				// name ending at the end of the expression has no next character and is not
				// flagged.
				int endPos = pos + prefixedType.Length;
				if (endPos < expr.Length)
				{
					char endChar = ElvaLin_g3076._g3138(expr, endPos);
					// check that the character is either a ^ or <
					if (endChar == '^' || endChar == '<')
					{
						cliLine = expr;
						return true;
					}
				}
			}
		}

		// No expression matched, so cliLine is the empty string. Empty input also ends here.
		cliLine = "";
		return false;
	}

	/// <summary>
	/// Joins two names with a dot and drops empty parts. For example, "A" and "B" give "A.B", "A"
	/// and "" give "A", and "" and "B" give "B".
	/// </summary>
	private static string CombineNames(_g418<_g415> outer, _g418<ElvaLin_g416> inner)
	{
		string combined;
		string outerName = outer._g425;
		string innerName = inner._g425;
		if (outerName.Length > 0)
		{
			combined = outerName;
			if (innerName.Length > 0)
			{
				combined = combined + "." + innerName;
			}
		}
		else
		{
			combined = innerName;
		}
		return combined;
	}

	public static void Preprocess(List<string> _p0)
	{
		// Replacement is skipped entirely when no replacements are configured. Lines that are
		// empty after trimming a trailing \r are left untouched, and a line is overwritten only
		// when _g3069 returns true.
		if (StringReplacements.ElvaLin_g3066.Count > 0)
		{
			for (int i = 0; i < _p0.Count; i++)
			{
				if (_p0[i].TrimEnd('\r').Length > 0)
				{
					string expression = _p0[i];

					if (StringReplacements._g3069(ref expression))
					{
						_p0[i] = expression;
					}
				}
			}
		}

		// The two later passes run on the list after replacement, so they see the substituted
		// text.
		_g450(_p0);

		ElvaLin_g486.ElvaLin_g496(_p0);

	}
}
