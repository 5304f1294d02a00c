/*
 * Holds static state and helpers used while processing C++ source: placeholder tag strings,
 * keyword sets filled once by the static constructor, a name set and a flag. PreprocessLines
 * applies the configured string replacements to non-blank lines and then passes the same list to
 * _g419 and _g452._g463, in that order. ContainsCppCliCode scans source line by line and stops at
 * the first line that shows C++/CLI syntax, returning that line.
 */
using System.Collections.Generic;

internal static partial class _g368
{
	public const string RawStringOpenTag = "DorbevoTempRawStringOpenTag";
	public const string RawStringCloseTag = "DorbevoTempRawStringCloseTag";
	public const string RawStringDoubleQuote = "DorbevoTempRawStringDoubleQuote";
	public const string RawStringBackslash = "DorbevoTempRawStringBackslash";
	public const string RawStringLineJoin = "DorbevoTempRawStringStringLiteralLineJoin";
	private const string BraceInitializer = "DorbevoBraceInitializer";

	private static bool _flag;
	private static readonly string[] SharedPtrNames = ["std::shared_ptr", "shared_ptr"];
	private static readonly string[] MakeSharedNames = ["std::make_shared", "make_shared"];
	private static readonly List<string> StdStringTypes = ["std::string", "std::basic_string<char>", "std::basic_string<unsigned char>", "std::wstring", "std::basic_string<wchar_t>", "std::u8string", "std::basic_string<char8_t>", "std::u16string", "std::basic_string<char16_t>", "std::basic_string<byte>"];

	private static List<_g368._g395> _entries;

	private static readonly HashSet<string> _keywords = [], _sharedKeywords = [];

	private static readonly Dictionary<string, string> AccessNames = new Dictionary<string, string>() { { _g1070._g1107, "Protected" }, { _g1070._g1106, "Private" }, { _g1070._g1108, "Public" } };

	private static HashSet<string> _names = [];

	private static readonly char[] QuoteAndBracketChars = ['"', '\'', ';', '}', '{', '[', '('];

	private static readonly Dictionary<string, string> AlternativeOperators = new Dictionary<string, string>() { { "and", "&&" }, { "and_eq", "&=" }, { "bitand", "&" }, { "bitor", "|" }, { "compl", "~" }, { "not", "!" }, { "not_eq", "!=" }, { "or", "||" }, { "or_eq", "|=" }, { "xor", "^" }, { "xor_eq", "^=" } };

	/// <summary>
	/// If App._g14 is set, each word of _g2549 goes to _sharedKeywords when _g2551 also holds it
	/// and to _keywords otherwise. If it is not set, only words of _g2550 missing from _g2551 are
	/// kept, and _sharedKeywords stays empty.
	/// </summary>
	static _g368()
	{
		if (App._g14)
		{
			foreach (string word in _g2522._g2549)
			{
				if (!_g2522._g2551.Contains(word))
				{
					_keywords.Add(word);
				}
				else
				{
					_sharedKeywords.Add(word);
				}
			}
		}
		else
		{
			foreach (string word in _g2522._g2550)
			{
				if (!_g2522._g2551.Contains(word))
				{
					_keywords.Add(word);
				}
			}
		}
	}


	public static void ClearNames() =>
		_names.Clear();


	public static bool ContainsName(string name) =>
		_names.Contains(name);


	public static void ResetFlag() =>
		_flag = false;

	public static bool Flag =>
		_flag;

	/// <summary>
	/// Adds a dot only when both _g394 values are non-empty. For example, "A" and "B" give "A.B",
	/// "" and "B" give "B", and "A" and "" give "A".
	/// </summary>
	private static string JoinNames(_g387<_g384> first, _g387<_g385> second)
	{
		string str;

		string p = first._g394;
		string m = second._g394;
		if (p.Length > 0)
		{
			str = p;
			if (m.Length > 0)
			{
				str = str + "." + m;
			}
		}
		else
		{
			str = m;
		}
		return str;
	}

	private static readonly List<string> CppCliMarkers = ["ref class", "ref struct", "value class", "value struct", "interface class", "interface struct", "gcnew", "safe_cast<", "cli::safe_cast<", "cli::array", "generic<typename", "generic<class", "property int", "property String", "virtual property", "cli::pin_ptr"];

	public static void PreprocessLines(List<string> lines)
	{
		if (StringReplacements._g3045.Count > 0)
		{
			for (int i = 0; i < lines.Count; i++)
			{
				// The replacement is not tried on lines that are empty or hold only carriage
				// returns.
				if (lines[i].TrimEnd(new char[] { '\r' }).Length > 0)
				{
					string str = lines[i];
					// The line is written back only when the call reports a change made through
					// the ref argument.
					if (StringReplacements._g3048(ref str))
					{
						lines[i] = str;
					}
				}
			}
		}
		_g419(lines);
		_g452._g463(lines);
	}


	private static readonly char[] OperatorChars = ['&', '|', '!', '~', '(', '[', ',', '%', '^', '+', '-', '*', '/', '=', '<', '>'];

	public static bool ContainsCppCliCode(string source, out string offendingLine)
	{
		var inputFileLines = new List<string>(_g3055._g3075(source));
		// The counter starts at -1 and is raised before use, so each index from 0 to Count-1 is
		// read exactly once.
		int lineCounter = -1;
		while (lineCounter < inputFileLines.Count - 1)
		{
			lineCounter++;
			string text = inputFileLines[lineCounter].TrimEnd(new char[] { '\r' });
			// Lines for which _g3078 returns true are not scanned at all.
			if (!_g3055._g3078(text, 0, App._g7, true, true, true))
			{
				_g3223._g3280(ref text, out _);
				foreach (string marker in CppCliMarkers)
				{
					// Any marker found anywhere in the processed line is enough, and the first
					// such line ends the whole scan.
					if (_g3055._g3101(text, marker, 0, true) > -1)
					{
						offendingLine = text;
						return true;
					}
				}

				int bSubtype1StartInd = -1;
				// Each search restarts one character past the previous hit, so every "System::" on
				// the line is examined.
				while ((bSubtype1StartInd = _g3055._g3101(text, "System::", bSubtype1StartInd + 1, true)) > -1)
				{
					string text2 = _g2320._g2330(text, bSubtype1StartInd);
					switch (text2)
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
						offendingLine = text;
						return true;
					default:
					{
						// For other System:: names, the line counts only when the character _g3116
						// gives at the end of the name is '^' or '<'. For example, if the name is
						// System::String and that character is '^', the line is reported. A name
						// that reaches the end of the line is skipped.
						int bSubtype1EndInd = bSubtype1StartInd + text2.Length;
						if (bSubtype1EndInd >= text.Length)
						{
							continue;
						}
						char nextChar = _g3055._g3116(text, bSubtype1EndInd);
						if (nextChar != '^' && nextChar != '<')
						{
							continue;
						}
						offendingLine = text;
						return true;
					}
					}
				}
			}
		}
		// When no line matches, the out value is an empty string.
		offendingLine = "";
		return false;
	}
}
