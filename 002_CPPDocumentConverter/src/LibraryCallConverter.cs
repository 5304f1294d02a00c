/*
 * Rewrites one line of C++ source at a time, passed by ref, so that library calls become text for
 * another target. scanf-style reads become read calls inserted into the caller's line list. gets
 * becomes a whole-line input assignment. C string copy and concatenation calls become assignments.
 * Constructor calls of registered types gain a keyword, and vector range constructors become list
 * or slice expressions. std::format literals get a new placeholder syntax. Flags on App choose the
 * emitted text: Java-like (Scanner, subList), .NET-like (Console.ReadLine, GetRange) or
 * Python-like (input(), slices). Two static lists built at startup decide which type names get
 * constructor handling and which method calls are rewritten, and most scanning loops return early
 * once App._g73 is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public static class LibraryCallConverter
{
	/// <summary>
	/// Type names handled by ConvertConstructorCalls when followed by '(' or '&lt;'. The static
	/// constructor fills it once, with extra entries depending on which App flag is set, and
	/// nothing else in this class changes it.
	/// </summary>
	private static readonly List<string> ConstructorTypeNames = new List<string>();
	/// <summary>
	/// Converters run in list order by ConvertStringMethodCalls. A converter built with
	/// lookupDefinition true can append more converters to this list from its own constructor, so
	/// the list can grow while it is being filled.
	/// </summary>
	private static readonly List<MethodCallConverter> MethodCallConverters = new List<MethodCallConverter>();
	/// <summary>
	/// Names reported as memory-management functions by ConvertMemoryFunctions when a call to them
	/// is still on the line after its std:: prefix is dropped. malloc and calloc are listed here as
	/// well, so a call the sizeof rewrite did not convert is still reported.
	/// </summary>
	private static readonly List<string> MemoryFunctionNames = new List<string>() {"alloca", "brk", "calloc", "farcalloc", "farmalloc", "halloc", "heapcheck", "heapcheckfree", "heapchecknode", "heapfillfree", "heapwalk", "malloc", "memccpy", "memchr", "memcmp", "memcpy", "memcpy_s", "memicmp", "memmove", "memset", "peek", "peekb", "poke", "pokeb", "realloc", "swab", "wmemchr", "wmemcmp", "wmemcpy", "wmemmove", "wmemset"};
	/// <summary>
	/// Only these two calls get the sizeof rewrite in ConvertMemoryFunctions; realloc and the
	/// others are only reported.
	/// </summary>
	private static readonly List<string> AllocationFunctionNames = new List<string>() {"malloc", "calloc"};
	/// <summary>
	/// Seeds both static lists. The order is: the string method converters, then names added by an
	/// outside helper, then the target string type name, then flag-dependent exception and
	/// framework names. With neither flag set no exception names are added.
	/// </summary>
	static LibraryCallConverter()
	{
		AddStringMethodConverters();

		// The helper receives the list itself and may add type names before the string type name
		// is appended.
		Copyright_LorriVik_g2956._g2967(ConstructorTypeNames);

		// The string type name is looked up rather than written literally, so it follows whatever
		// mapping the lookup gives for the String kind.
		string stringTypeName = _g3489._g3569(_g212.String);
		ConstructorTypeNames.Add(stringTypeName);

		// Java exception names are added under one flag and System-qualified .NET names under the
		// other. Only those names count as constructors in the later scan.
		if (App._g35)
		{
			ConstructorTypeNames.Add("RuntimeException");
			ConstructorTypeNames.Add("IllegalArgumentException");
			ConstructorTypeNames.Add("ArrayIndexOutOfBoundsException");
		}
		else if (App._g34)
		{
			ConstructorTypeNames.Add("System.Exception");
			ConstructorTypeNames.Add("System.ArgumentException");
			ConstructorTypeNames.Add("System.OverflowException");
			ConstructorTypeNames.Add("System.IndexOutOfRangeException");
			ConstructorTypeNames.Add("System.Numerics.Complex");
			ConstructorTypeNames.Add("System.Tuple");
			ConstructorTypeNames.Add("System.CharEnumerator");
		}
	}

	/// <summary>
	/// Clears every converter added since startup, including any appended by converter
	/// constructors, then rebuilds the four string converters. The string type name is looked up
	/// again, so a changed mapping takes effect here.
	/// </summary>
	public static void ResetMethodConverters()
	{
		MethodCallConverters.Clear();
		AddStringMethodConverters();
	}

	/// <summary>
	/// Registers erase and insert with two arguments and substr with one and with two, each tied to
	/// std::string. lookupDefinition is false for all four, so none of them appends further
	/// converters.
	/// </summary>
	private static void AddStringMethodConverters()
	{
		string stringTypeName = _g3489._g3569(_g212.String);
		MethodCallConverters.Add(new MethodCallConverter("erase", "std::string", false, 2, stringTypeName));
		MethodCallConverters.Add(new MethodCallConverter("insert", "std::string", false, 2, stringTypeName));
		MethodCallConverters.Add(new MethodCallConverter("substr", "std::string", false, 1, stringTypeName));
		MethodCallConverters.Add(new MethodCallConverter("substr", "std::string", false, 2, stringTypeName));
	}

	/// <summary>
	/// Runs each registered converter over the line in list order, so a later converter sees text
	/// already changed by earlier ones. The context name is fetched once and shared by all of them.
	/// </summary>
	public static void ConvertStringMethodCalls(ref string line, bool option)
	{
		string contextName = _g3983._g3984._g2788();
		foreach (MethodCallConverter converter in MethodCallConverters)
		{
			converter.Apply(ref line, contextName, option);
		}
	}

	/// <summary>
	/// Expands one scanf-style statement into lines inserted after lineIndex: one read call per
	/// conversion and, for stored values, a guard plus an assignment. The line itself is never
	/// reassigned; results reach the caller only through lines and lineIndex, which ends on the
	/// last inserted line. It returns false when the call shape or any conversion letter is
	/// unsupported. Lines already inserted for earlier conversions stay in the list in that case.
	/// </summary>
	public static bool ConvertScanfCall(ref string line, string functionName, List<string> lines, ref int lineIndex)
	{
		// The first check looks for the name followed by '(' starting at position 0; if it fails,
		// nothing is done.
		if (!Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, functionName + "(", true, true, true))
		{
			return false;
		}

		int openParen = line.IndexOf('(');
		// If the helper reports a further match of the call text searching from the first '('
		// (result above -1), the line is left alone.
		if (Copyright_LorriVik_g3001._g3055(line, functionName + "(", openParen, true) > -1)
		{
			return false;
		}

		// Text between the first '(' and its partner. Empty text means there is nothing to
		// convert.
		string argumentText = _g165.Copyright_LorriVik_g171(line, openParen);
		if (argumentText.Length == 0)
		{
			return false;
		}

		// A single piece after splitting on ',' means a format with no targets, which gives
		// nothing to assign.
		string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false);
		if (arguments.Length == 1)
		{
			return false;
		}

		// The format argument must pass the check for a leading double quote; a format held in a
		// variable cannot be parsed here.
		if (!Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(arguments[0], 0, "\"", true, true, true))
		{
			return false;
		}

		// Scan sets such as %[a-z] are not handled, so any '[' in the format rejects the whole
		// call.
		if (arguments[0].IndexOf('[') > -1)
		{
			return false;
		}

		// %n and %p have no read equivalent in the generated code, so either one rejects the call.
		if (_g2979._g2990(arguments[0], "%n") > -1 || _g2979._g2990(arguments[0], "%p") > -1)
		{
			return false;
		}

		string quotedFormat = arguments[0].Trim();
		// Drops the outer quotes: the argument "\"%d %d\"" gives %d %d. This relies on the trimmed
		// argument starting and ending with a quote character.
		string format = quotedFormat.Substring(1, quotedFormat.Length - 2);
		// Counts targets consumed. It is incremented before use, so the first stored conversion
		// reads arguments[1] and the format at index 0 is skipped.
		int argumentIndex = 0;
		string indent = Copyright_LorriVik_g3001._g3023(line);

		const char PercentSign = '%';
		if (format.IndexOf(PercentSign) == -1)
		{
			return false;
		}

		int position = 0;
		int percentIndex = -1;
		// Each pass handles one conversion in this order: literal text since position, width
		// digits, '*', a length modifier, then the conversion letter. position ends just past the
		// letter. Example: for x=%3d the literal is "x=", the width is 3 and the conversion is
		// 'd'.
		while ((percentIndex = format.IndexOf(PercentSign, position)) > -1)
		{
			if (App._g73)
			{
				return false;
			}

			// A %% pair is skipped by jumping to the next '%'. If none follows, the call is
			// rejected. The skipped text stays in the literal and is reduced to a single % below.
			if (format[percentIndex + 1] == PercentSign)
			{
				percentIndex = format.IndexOf(PercentSign, percentIndex + 2);
				if (percentIndex == -1)
				{
					return false;
				}
			}

			string literalText;
			// When the conversion starts right at position there is no literal, so the shared
			// marker value is used. Later branches compare against it to pick the read call form
			// with no literal argument.
			if (percentIndex == position)
			{
				literalText = Copyright_LorriVik_g2461._g2503;
			}
			else
			{
				// The literal is passed to the read call as a quoted string. Example: format
				// "a%%b%d" yields literal "a%b" for the %d.
				literalText = "\"" + format.Substring(position, percentIndex - position) + "\"";
				literalText = literalText.Replace("%%", "%");
			}
			position = percentIndex;

			string width = "";
			// Collects the digits after '%' as the width and leaves position on the last digit.
			// For %12s the width is "12" and position sits on '2'. With no digits the width
			// becomes "-1", meaning no width argument is passed.
			for (int i = position + 1; i < format.Length; i++)
			{
				if (!char.IsDigit(format[i]))
				{
					break;
				}
				width += format[i];
				position = i;
			}
			if (width.Length == 0)
			{
				width = "-1";
			}

			bool isSuppressed;
			string target;
			// '*' is checked after the width digits. It marks a read whose value is discarded: no
			// argument is consumed and target stays empty.
			if (format[position + 1] == '*')
			{
				isSuppressed = true;
				position++;
				target = "";
			}
			else
			{
				isSuppressed = false;
				argumentIndex++;
				target = arguments[argumentIndex].Trim().TrimStart(new char[] {'&', ' '});
			}

			// Length modifiers hh, h, ll, l, j, z, t and L are stepped over with no effect. The
			// target's declared type decides the conversion instead.
			if (format[position + 1] == 'h')
			{
				position++;
				if (format[position + 1] == 'h')
				{
					position++;
				}
			}
			else if (format[position + 1] == 'l')
			{
				position++;
				if (format[position + 1] == 'l')
				{
					position++;
				}
			}
			else if (format[position + 1] == 'j')
			{
				position++;
			}
			else if (format[position + 1] == 'z')
			{
				position++;
			}
			else if (format[position + 1] == 't')
			{
				position++;
			}
			else if (format[position + 1] == 'L')
			{
				position++;
			}
			// Moves position onto the conversion letter.
			position++;

			char conversion = format[position];
			// %c with no width reads exactly one character, so the width becomes "1".
			if (conversion == 'c' && width == "-1")
			{
				width = "1";
			}

			// All supported letters share one code path. Any letter not listed here returns false
			// from the whole method.
			switch (conversion)
			{
				case 'c':
				case 'A':
				case 'E':
				case 'F':
				case 'G':
				case 'O':
				case 'X':
				case 'a':
				case 'd':
				case 'e':
				case 'f':
				case 'g':
				case 'i':
				case 'o':
				case 's':
				case 'u':
				case 'x':
				{
					string readMethodName;
					// The read method name depends on the App flag. With neither flag set it is
					// empty.
					if (App._g35)
					{
						readMethodName = "scanfRead";
					}
					else if (App._g34)
					{
						readMethodName = "ScanfRead";
					}
					else
					{
						readMethodName = "";
					}

					// A suppressed conversion inserts a single bare read call, so input is still
					// consumed but nothing is assigned.
					if (isSuppressed)
					{
						lineIndex = lineIndex + 1;
						if (width != "-1")
						{
							lines.Insert(lineIndex, indent + HelperClasses.ConsoleInputClassName + "." + readMethodName + "(" + literalText + ", " + width + ");");
						}
						else
						{
							if (literalText != Copyright_LorriVik_g2461._g2503)
							{
								lines.Insert(lineIndex, indent + HelperClasses.ConsoleInputClassName + "." + readMethodName + "(" + literalText + ");");
							}
							else
							{
								lines.Insert(lineIndex, indent + HelperClasses.ConsoleInputClassName + "." + readMethodName + "();");
							}
						}
					}
					else
					{
						// A stored conversion inserts three lines. The first reads into a string
						// variable named by _g3767._g3792. The second is an if comparing that
						// variable with the marker value. The third assigns the target. The same
						// variable name is used for every conversion in the call.
						string resultVariable = _g3767._g3792;
						string stringTypeName = _g3489._g3569(_g212.String);
						lineIndex = lineIndex + 1;
						if (width != "-1")
						{
							lines.Insert(lineIndex, indent + stringTypeName + " " + resultVariable + " = " + HelperClasses.ConsoleInputClassName + "." + readMethodName + "(" + literalText + ", " + width + ");");
						}
						else
						{
							if (literalText != Copyright_LorriVik_g2461._g2503)
							{
								lines.Insert(lineIndex, indent + stringTypeName + " " + resultVariable + " = " + HelperClasses.ConsoleInputClassName + "." + readMethodName + "(" + literalText + ");");
							}
							else
							{
								lines.Insert(lineIndex, indent + stringTypeName + " " + resultVariable + " = " + HelperClasses.ConsoleInputClassName + "." + readMethodName + "();");
							}
						}
						lineIndex = lineIndex + 1;
						// The assignment inserted next carries no braces, so it is the single
						// statement this if guards.
						lines.Insert(lineIndex, indent + "if (" + resultVariable + " != " + Copyright_LorriVik_g2461._g2503 + ")");

						// The target is looked up by its name after '&' and spaces were trimmed,
						// and its type kind selects how the string becomes a value.
						_g212 targetType = _g3489._g3573(target);
						lineIndex = lineIndex + 1;
						// Char targets take the first character of the read string: charAt(0) in
						// the Java-like branch, [0] in the .NET-like one.
						if (targetType == _g212.Char)
						{
							if (App._g35)
							{
								lines.Insert(lineIndex, indent + _g3767._g3779 + target + " = " + resultVariable + ".charAt(0);");
							}
							else if (App._g34)
							{
								lines.Insert(lineIndex, indent + _g3767._g3779 + target + " = " + resultVariable + "[0];");
							}
						}
						else
						{
							string parseMethod = "";
							// String and None kinds are assigned directly. Other kinds ask a
							// helper for a parse method name. An empty answer also falls back to
							// direct assignment. Example: an int target n gets n = parse(result),
							// where parse is whatever the helper returns.
							switch (targetType)
							{
								case _g212.None:
								case _g212.String:
								{
									break;
								}
								default:
								{
									parseMethod = Copyright_LorriVik_g1011._g1014(targetType);
									break;
								}
							}

							if (parseMethod.Length > 0)
							{
								lines.Insert(lineIndex, indent + _g3767._g3779 + target + " = " + parseMethod + "(" + resultVariable + ");");
							}
							else
							{
								lines.Insert(lineIndex, indent + _g3767._g3779 + target + " = " + resultVariable + ";");
							}
						}
					}
					// Steps past the conversion letter, so the next '%' search and the next
					// literal start after it.
					position++;
					break;
				}
				default:
				{
					return false;
				}
			}
		}
		// Reached only when every conversion in the format was supported.
		return true;
	}

	/// <summary>
	/// Replaces gets(buffer), from the name through its ')', with an assignment of one whole input
	/// line to buffer in the active target's syntax. It returns true once a single-argument call is
	/// found, even when no App flag matched and the text was left as it was. Only the first
	/// occurrence is considered.
	/// </summary>
	public static bool ConvertGetsCall(ref string line, string functionName)
	{
		bool converted = false;

		if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, functionName, true, false, true))
		{
			// The rewritten span runs from index through closeParen, length 1 + closeParen -
			// index. For "  gets(s);" with index 2 and closeParen 8 the length is 7, covering
			// gets(s) and keeping the ';'.
			int index = Copyright_LorriVik_g3001._g3055(line, functionName, 0, true);
			int openParen = Copyright_LorriVik_g3001._g3054(line, '(', index);
			int closeParen = _g165._g173(line, openParen);
			if (closeParen > -1)
			{
				string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
				if (argumentText.Length > 0)
				{
					string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false);
					// Only the one-argument form is converted. Any other count leaves the line
					// unchanged and returns false.
					if (arguments.Length == 1)
					{
						if (App._g35)
						{
							line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " = new Scanner(System.in).nextLine()");
						}
						else if (App._g34)
						{
							line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " = Console.ReadLine()");
						}
						else if (App.Copyright_LorriVik_g36)
						{
							line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " = input()");
						}
						converted = true;
					}
				}
			}
		}

		return converted;
	}

	/// <summary>
	/// Applies the same single-argument rewrite as ConvertGetsCall, with the same output texts and
	/// the same rule for the return value.
	/// </summary>
	public static bool ConvertWideGetsCall(ref string line, string functionName)
	{
		bool converted = false;

		if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, functionName, true, false, true))
		{
			int index = Copyright_LorriVik_g3001._g3055(line, functionName, 0, true);
			int openParen = Copyright_LorriVik_g3001._g3054(line, '(', index);
			int closeParen = _g165._g173(line, openParen);
			if (closeParen > -1)
			{
				string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
				if (argumentText.Length > 0)
				{
					string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false);
					if (arguments.Length == 1)
					{
						if (App._g35)
						{
							line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " = new Scanner(System.in).nextLine()");
						}
						else if (App._g34)
						{
							line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " = Console.ReadLine()");
						}
						else if (App.Copyright_LorriVik_g36)
						{
							line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " = input()");
						}
						converted = true;
					}
				}
			}
		}

		return converted;
	}

	/// <summary>
	/// For each call of functionName directly followed by '(' that has exactly three arguments,
	/// rebuilds the argument list from the first two, trimmed and joined with ", ". Example: f(a,
	/// b, c) becomes f(a, b). Calls with other argument counts are left alone. The search resumes
	/// one past each hit.
	/// </summary>
	public static void TruncateToTwoArguments(ref string line, string functionName)
	{
		int index = -1;
		while ((index = Copyright_LorriVik_g3001._g3055(line, functionName, index + 1, true)) > -1)
		{
			if (App._g73)
			{
				return;
			}
			// Only occurrences whose next character, as read by the helper, is '(' are treated as
			// calls.
			if (Copyright_LorriVik_g3001._g3070(line, index + functionName.Length) == '(')
			{
				int openParen = line.IndexOf('(', index);
				int closeParen = _g165._g173(line, openParen);
				if (closeParen > -1)
				{
					string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
					if (argumentText.Length > 0)
					{
						string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false);
						if (arguments.Length == 3)
						{
							string newArguments = "(";
							for (int i = 0; i < 2; i++)
							{
								if (i > 0)
								{
									newArguments += ", ";
								}
								newArguments += arguments[i].Trim();
							}
							newArguments += ")";
							line = _g2979.Copyright_LorriVik_g2981(line, openParen, 1 + closeParen - openParen, newArguments);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites C string copy, counted copy, duplicate and concatenation calls on one line, one
	/// name at a time. Bare names are tried only when _g607._g695("") returns true; the std::
	/// spellings are always tried. Each helper call sees the line as left by the previous one.
	/// </summary>
	public static void ConvertStringFunctions(ref string line)
	{
		bool usingStd = _g607._g695("");
		if (usingStd)
		{
			ConvertCopyCall(ref line, "strcpy");
			ConvertCopyCall(ref line, "strcpy_s");
			ConvertCopyCall(ref line, "wcscpy");
			ConvertCopyCall(ref line, "wcscpy_s");
			ConvertCopyCall(ref line, "_tcscpy");
			ConvertCopyCall(ref line, "_tcscpy_s");
			ConvertCopyCall(ref line, "_mbscpy");
			ConvertCopyCall(ref line, "_mbscpy_s");
		}

		ConvertCopyCall(ref line, "std::strcpy");
		ConvertCopyCall(ref line, "std::strcpy_s");
		ConvertCopyCall(ref line, "std::wcscpy");
		ConvertCopyCall(ref line, "std::wcscpy_s");
		ConvertCopyCall(ref line, "std::_tcscpy");
		ConvertCopyCall(ref line, "std::_tcscpy_s");
		ConvertCopyCall(ref line, "std::_mbscpy");
		ConvertCopyCall(ref line, "std::_mbscpy_s");

		// For strncpy, strncpy_s and strdup, a check with the name, "std" and an argument count
		// (3, or 1 for strdup) runs first. If it returns true, both spellings of that name are
		// left untouched.
		if (!Copyright_LorriVik_g601._g602("strncpy", "std", 3))
		{
			if (usingStd)
			{
				ConvertCountedCopyCall(ref line, "strncpy");
			}

			ConvertCountedCopyCall(ref line, "std::strncpy");
		}
		if (!Copyright_LorriVik_g601._g602("strncpy_s", "std", 3))
		{
			if (usingStd)
			{
				ConvertCountedCopyCall(ref line, "strncpy_s");
			}

			ConvertCountedCopyCall(ref line, "std::strncpy_s");
		}
		// strdup(x) becomes x: the call wrapper is removed and the argument kept.
		if (!Copyright_LorriVik_g601._g602("strdup", "std", 1))
		{
			if (usingStd)
			{
				UnwrapSingleArgumentCall(ref line, "strdup");
			}

			UnwrapSingleArgumentCall(ref line, "std::strdup");
		}

		if (usingStd)
		{
			ConvertConcatenationCall(ref line, "strcat");
			ConvertConcatenationCall(ref line, "wcscat");
			ConvertConcatenationCall(ref line, "strcat_s");
			ConvertConcatenationCall(ref line, "wcsncat_s");
		}

		ConvertConcatenationCall(ref line, "std::strcat");
		ConvertConcatenationCall(ref line, "std::wcscat");
		ConvertConcatenationCall(ref line, "std::strcat_s");
		ConvertConcatenationCall(ref line, "std::wcsncat_s");

		// Runs last, so it sees the line after all copy and concatenation rewrites above.
		_g959.Copyright_LorriVik_g731(ref line, usingStd);
	}

	/// <summary>
	/// For each registered type name on the line, decides whether an occurrence is a construction
	/// (the name followed by '(' or by a template and '('). It rewrites special vector and string
	/// constructor forms. Otherwise it inserts the shared keyword constant before the name.
	/// Occurrences whose preceding character, as read by a helper, is '&lt;' are skipped as
	/// template arguments.
	/// </summary>
	public static void ConvertConstructorCalls(ref string line)
	{
		// Quick exit: a construction needs a '(' or '<' somewhere on the line.
		if (line.IndexOf('(') == -1 && line.IndexOf('<') == -1)
		{
			return;
		}

		bool usingStd = _g607._g695("");
		foreach (string typeName in ConstructorTypeNames)
		{
			int index = -1;
			// The search resumes one past the last hit. When text is inserted before the name,
			// index is moved forward by the inserted length, so the same occurrence is not found
			// again.
			while ((index = Copyright_LorriVik_g3001._g3054(line, typeName, index + 1, false, true)) > -1)
			{
				if (App._g73)
				{
					return;
				}
				int nameStart;
				int qualifierEnd;
				// If the helper reports text qualifying the name, nameStart is taken from where
				// that text starts, so inserted text goes before the whole qualified name.
				// Otherwise nameStart is the name's own index.
				if (_g2389._g2397(line, index, out qualifierEnd))
				{
					string qualifier = _g2389.Copyright_LorriVik_g2396(line, qualifierEnd - 1);
					nameStart = _g2979._g2992(line, qualifier, qualifierEnd);
				}
				else
				{
					nameStart = index;
				}

				int afterName = index + typeName.Length;
				// A name ending at the very end of the line cannot be followed by '(' or '<', so
				// the scan for this type stops.
				if (afterName == line.Length)
				{
					break;
				}
				if (nameStart <= 0 || Copyright_LorriVik_g3001._g3072(line, nameStart - 1) != '<')
				{
					char nextChar = Copyright_LorriVik_g3001._g3070(line, afterName);
					if (nextChar == '(' || nextChar == '<')
					{
						bool isTemplate = nextChar == '<';
						// Every branch that replaces the whole expression clears this flag. Its
						// results (slices, list comprehensions, helper calls) must not get the
						// keyword prefix.
						bool insertNew = true;
						if (isTemplate)
						{
							int templateStart = line.IndexOf('<', afterName);
							int templateEnd = _g165._g195(line, templateStart);
							// A template that is unterminated, or not followed directly by '(', is
							// a type use rather than a construction, so the scan moves to the next
							// occurrence.
							if (templateEnd == -1 || templateEnd + 1 == line.Length || Copyright_LorriVik_g3001._g3070(line, templateEnd + 1) != '(')
							{
								continue;
							}
							string templateText = line.Substring(templateStart, 1 + templateEnd - templateStart);
							if (Copyright_LorriVik_g3001._g3070(line, templateEnd + 1) == '(')
							{
								int openParen = line.IndexOf('(', templateEnd + 1);
								int closeParen = _g165._g173(line, openParen);
								// Only the type name returned for the STL vector kind gets the
								// special argument forms below.
								if (closeParen > -1 && typeName == Copyright_LorriVik_g2956._g2972(_g2955.STLVector))
								{
									string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
									if (argumentText.Length > 0)
									{
										string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false);
										// A single argument is used as a size when the parser
										// splits it with empty modifiers and rest and its parsed
										// part passes the _g3558 check. The .NET-like branch
										// passes new T[n], the Java-like branch Arrays.asList(new
										// T[n]), and the Python-like branch replaces the whole
										// call with a list comprehension.
										if (arguments.Length == 1)
										{
											string parsedType;
											string parsedModifiers;
											string parsedRest;
											if (_g3489._g3120(arguments[0].Trim(), out parsedType, out parsedModifiers, out parsedRest, false, false) && parsedModifiers.Length == 0 && parsedRest.Length == 0 && _g3489._g3558(parsedType))
											{
												string elementType = _g2319._g2334(templateText);
												string size = arguments[0].Trim();
												if (App._g34)
												{
													string csharpExpression = "new " + elementType + "[" + size + "]";
													line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, csharpExpression);
												}
												else if (App._g35)
												{
													string javaExpression = "Arrays.asList(new " + elementType + "[" + size + "])";
													line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, javaExpression);
												}
												else if (App.Copyright_LorriVik_g36)
												{
													insertNew = false;
													_g212 elementKind = _g3489._g3564(elementType);
													string defaultValue;
													// Default element by kind: 0 for kinds passing
													// _g3558, False for Boolean, '\0' for Char, None
													// otherwise. Example: for such a kind, vector<T>(5)
													// becomes [0 for _ in range(5)].
													if (_g3489._g3558(elementKind))
													{
														defaultValue = "0";
													}
													else if (elementKind == _g212.Boolean)
													{
														defaultValue = "False";
													}
													else if (elementKind == _g212.Char)
													{
														defaultValue = "'\\0'";
													}
													else
													{
														defaultValue = "None";
													}

													line = _g2979.Copyright_LorriVik_g2981(line, nameStart, 1 + closeParen - nameStart, "[" + defaultValue + " for _ in range(" + size + ")]");

													// A preceding "new " is removed too, since the
													// result is a list expression rather than a
													// construction.
													if (Copyright_LorriVik_g3001._g3032(line, nameStart - 1, "new ", false, false, true))
													{
														int newIndex = _g2979._g2992(line, "new ", nameStart);
														line = line.Remove(newIndex, "new ".Length);
													}
												}
											}
										}
										else if (arguments.Length == 2)
										{
											string first = arguments[0].Trim();
											string second = arguments[1].Trim();
											// (c.begin(), c.end()) on the same container copies
											// it. The Python-like branch gives c[:]; the others
											// keep the constructor with c as its only argument.
											// cbegin and cend are accepted the same way.
											if (_g2979._g2987(first, ".begin()") || _g2979._g2987(first, ".cbegin()"))
											{
												int firstDot = first.LastIndexOf('.');
												string firstContainer = first.Substring(0, firstDot);
												if (_g2979._g2987(second, ".end()") || _g2979._g2987(second, ".cend()"))
												{
													int secondDot = second.LastIndexOf('.');
													string secondContainer = second.Substring(0, secondDot);
													if (firstContainer == secondContainer)
													{
														if (App.Copyright_LorriVik_g36)
														{
															insertNew = false;
															line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, firstContainer + "[:]");
														}
														else
														{
															line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, firstContainer);
														}
													}
												}
												else if (_g2979._g2985(second, firstContainer + ".begin()") || _g2979._g2985(second, firstContainer + ".cbegin()"))
												{
													// Finds the ')' of the second begin() call. Text
													// after it must start with '+', otherwise nothing is
													// rewritten.
													int secondCallEnd = second.IndexOf(')', firstContainer.Length);
													if (secondCallEnd < second.Length - 1)
													{
														string secondRemainder = second.Substring(secondCallEnd + 1).TrimStart();
														if (_g2979._g2983(secondRemainder, '+'))
														{
															string count = secondRemainder.TrimStart(new char[] {'+', ' '});
															if (App._g35)
															{
																line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, firstContainer + ".subList(0, " + count + ")");
															}
															else if (App._g34)
															{
																line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, firstContainer + ".GetRange(0, " + count + ")");
															}
															else if (App.Copyright_LorriVik_g36)
															{
																insertNew = false;
																line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, firstContainer + "[:" + count + "]");
															}
														}
													}
												}
											}
											else if (Copyright_LorriVik_g3001._g3054(first, ".begin() + ", 0, false, true) > -1 || Copyright_LorriVik_g3001._g3054(first, ".cbegin() + ", 0, false, true) > -1)
											{
												// begin is tried before cbegin to find where the
												// container name ends. Everything after the '+' is
												// the start offset.
												int beginIndex = Copyright_LorriVik_g3001._g3054(first, ".begin() + ", 0, false, true);
												if (beginIndex == -1)
												{
													beginIndex = Copyright_LorriVik_g3001._g3054(first, ".cbegin() + ", 0, false, true);
												}
												string container = first.Substring(0, beginIndex);
												int plusIndex = first.IndexOf('+', beginIndex);
												string startOffset = first.Substring(plusIndex + 1).TrimStart();
												// With c.end() as the second iterator, the copy runs
												// from k to the end: subList(k, c.size()),
												// GetRange(k, c.Count - k) or c[k:].
												if (second == container + ".end()" || second == container + ".cend()")
												{
													if (App._g35)
													{
														line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, container + ".subList(" + startOffset + ", " + container + ".size())");
													}
													else if (App._g34)
													{
														line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, container + ".GetRange(" + startOffset + ", " + container + ".Count - " + startOffset + ")");
													}
													else if (App.Copyright_LorriVik_g36)
													{
														insertNew = false;
														line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, container + "[" + startOffset + ":]");
													}
												}
												else if (_g2979._g2985(second, container + ".begin() + ") || _g2979._g2985(second, container + ".cbegin() + "))
												{
													// With c.begin() + m as the second iterator, the
													// copy covers k to m. GetRange takes a count, not an
													// end index. When both offsets pass the numeric
													// check they are subtracted here, so begin() + 2,
													// begin() + 5 gives GetRange(2, 3). Otherwise the
													// text "m - k" is emitted.
													int secondBeginIndex = Copyright_LorriVik_g3001._g3054(second, ".begin() + ", 0, false, true);
													if (secondBeginIndex == -1)
													{
														secondBeginIndex = Copyright_LorriVik_g3001._g3054(second, ".cbegin() + ", 0, false, true);
													}
													int secondPlusIndex = second.IndexOf('+', secondBeginIndex);
													string endOffset = second.Substring(secondPlusIndex + 1).TrimStart();
													if (App._g35)
													{
														line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, container + ".subList(" + startOffset + ", " + endOffset + ")");
													}
													else if (App._g34)
													{
														if (_g2653._g2657(startOffset) && _g2653._g2657(endOffset))
														{
															int rangeLength = _g2653._g2680(endOffset) - _g2653._g2680(startOffset);
															line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, container + ".GetRange(" + startOffset + ", " + rangeLength + ")");
														}
														else
														{
															line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, container + ".GetRange(" + startOffset + ", " + endOffset + " - " + startOffset + ")");
														}
													}
													else if (App.Copyright_LorriVik_g36)
													{
														insertNew = false;
														line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, container + "[" + startOffset + ":" + endOffset + "]");
													}
												}
											}
											else if (_g2979._g2985(first, "std::begin(") || _g2979._g2985(first, "std::cbegin(") || (usingStd && _g2979._g2985(first, "begin(")) || (usingStd && _g2979._g2985(first, "cbegin(")))
											{
												int firstOpen = first.IndexOf('(');
												int firstClose = _g165._g173(first, firstOpen);
												if (firstClose > -1)
												{
													string arrayName = _g165.Copyright_LorriVik_g171(first, firstOpen, firstClose);
													if (_g2979._g2985(second, "std::end(") || _g2979._g2985(second, "std::cend(") || (usingStd && _g2979._g2985(second, "end(")) || (usingStd && _g2979._g2985(second, "cend(")))
													{
														int endOpen = second.IndexOf('(');
														int endClose = _g165._g173(second, endOpen);
														// The end call must close the second argument. So
														// std::end(a) with anything after it is not matched
														// here.
														if (endClose == second.Length - 1)
														{
															string endArrayName = _g165.Copyright_LorriVik_g171(second, endOpen, endClose);
															if (arrayName == endArrayName)
															{
																// If the begin call closes the first argument there
																// is no start offset, so this is a plain copy of the
																// whole array.
																if (firstClose == first.Length - 1)
																{
																	if (App.Copyright_LorriVik_g36)
																	{
																		insertNew = false;
																		line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arrayName + "[:]");
																	}
																	else
																	{
																		line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, arrayName);
																	}
																}
																else
																{
																	string firstRemainder = first.Substring(firstClose + 1).TrimStart();
																	if (_g2979._g2983(firstRemainder, '+'))
																	{
																		string firstOffset = firstRemainder.TrimStart(new char[] {'+', ' '});
																		if (App._g35)
																		{
																			line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, arrayName + ".subList(" + firstOffset + ", " + arrayName + ".size())");
																		}
																		else if (App._g34)
																		{
																			line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, arrayName + ".GetRange(" + firstOffset + ", " + arrayName + ".Count - " + firstOffset + ")");
																		}
																		else if (App.Copyright_LorriVik_g36)
																		{
																			insertNew = false;
																			line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arrayName + "[" + firstOffset + ":]");
																		}
																	}
																}
															}
														}
													}
													else if (_g2979._g2985(second, "std::begin(") || _g2979._g2985(second, "std::cbegin(") || (usingStd && _g2979._g2985(second, "begin(")) || (usingStd && _g2979._g2985(second, "cbegin(")))
													{
														int secondOpen = second.IndexOf('(');
														int secondClose = _g165._g173(second, secondOpen);
														// Second argument begin(a) + m. The first argument
														// may have no offset, giving range 0 to m, or its
														// own + k, giving k to m. The count arithmetic for
														// GetRange is the same as in the container form.
														if (secondClose < second.Length - 1)
														{
															string secondArrayName = _g165.Copyright_LorriVik_g171(second, secondOpen, secondClose);
															if (arrayName == secondArrayName)
															{
																string secondArrayRemainder = second.Substring(secondClose + 1).TrimStart();
																if (_g2979._g2983(secondArrayRemainder, '+'))
																{
																	string secondOffset = secondArrayRemainder.TrimStart(new char[] {'+', ' '});
																	if (firstClose == first.Length - 1)
																	{
																		if (App._g35)
																		{
																			line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, arrayName + ".subList(0, " + secondOffset + ")");
																		}
																		else if (App._g34)
																		{
																			line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, arrayName + ".GetRange(0, " + secondOffset + ")");
																		}
																		else if (App.Copyright_LorriVik_g36)
																		{
																			insertNew = false;
																			line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arrayName + "[:" + secondOffset + "]");
																		}
																	}
																	else
																	{
																		string firstArrayRemainder = first.Substring(firstClose + 1).TrimStart();
																		if (_g2979._g2983(firstArrayRemainder, '+'))
																		{
																			string firstArrayOffset = firstArrayRemainder.TrimStart(new char[] {'+', ' '});
																			if (App._g35)
																			{
																				line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, arrayName + ".subList(" + firstArrayOffset + ", " + secondOffset + ")");
																			}
																			else if (App._g34)
																			{
																				if (_g2653._g2657(firstArrayOffset) && _g2653._g2657(secondOffset))
																				{
																					int arrayRangeLength = _g2653._g2680(secondOffset) - _g2653._g2680(firstArrayOffset);
																					line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, arrayName + ".GetRange(" + firstArrayOffset + ", " + arrayRangeLength + ")");
																				}
																				else
																				{
																					line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, arrayName + ".GetRange(" + firstArrayOffset + ", " + secondOffset + " - " + firstArrayOffset + ")");
																				}
																			}
																			else if (App.Copyright_LorriVik_g36)
																			{
																				insertNew = false;
																				line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arrayName + "[" + firstArrayOffset + ":" + secondOffset + "]");
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
											else
											{
												// Any other two-argument vector construction is
												// treated as (count, value) when the first argument
												// passes _g3544. It is rewritten into a call on the
												// vector helper class, which is then registered
												// through _g3902.
												string rowCount = arguments[0].Trim();
												if (_g3489._g3544(rowCount))
												{
													string vectorType = _g2319._g2334(templateText);
													if (vectorType.Length > 0)
													{
														bool isNested = false;
														string vectorName = Copyright_LorriVik_g2956._g2972(_g2955.STLVector);
														// vector<vector<T>>(rows, vector<T>(cols[, init]))
														// becomes NestedList(rows, cols[, init]). Without an
														// init value, the inner element type is passed as a
														// generic argument instead. An inner type that still
														// contains the vector name is not handled.
														if (_g2979._g2985(vectorType, vectorName))
														{
															isNested = Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(vectorType, vectorName.Length, '<', true);
															if (isNested)
															{
																int innerStart = vectorType.IndexOf('<');
																int innerEnd = _g165._g195(vectorType, innerStart);
																if (innerEnd == vectorType.Length - 1)
																{
																	string innerType = _g2319._g2334(vectorType.Substring(innerStart, 1 + innerEnd - innerStart));
																	// The second argument must end with ')'. Its partner
																	// is searched backwards to get the inner
																	// constructor's arguments.
																	if (_g2979._g2990(innerType, vectorName) == -1 && _g2979._g2984(second, ')'))
																	{
																		int innerClose = second.Length - 1;
																		int innerOpen = _g165._g178(second, innerClose);
																		if (innerOpen > -1)
																		{
																			string innerArgumentText = _g165.Copyright_LorriVik_g171(second, innerOpen, innerClose);
																			if (innerArgumentText.Length > 0)
																			{
																				string[] innerArguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(innerArgumentText, ',', false);
																				if (innerArguments.Length == 1 || innerArguments.Length == 2)
																				{
																					string columnCount = innerArguments[0].Trim();
																					string initialValue;
																					if (innerArguments.Length == 2)
																					{
																						initialValue = innerArguments[1].Trim();
																					}
																					else
																					{
																						initialValue = "";
																					}

																					int nestedReplaceStart;
																					// If the text before nameStart is the keyword this
																					// method inserts at the end, the replacement starts
																					// at that keyword so it is replaced as well.
																					if (_g2389.Copyright_LorriVik_g2396(line, nameStart - 1) == Copyright_LorriVik_g2461._g2497)
																					{
																						nestedReplaceStart = _g2979._g2992(line, Copyright_LorriVik_g2461._g2497, nameStart);
																					}
																					else
																					{
																						nestedReplaceStart = nameStart;
																					}
																					line = _g2979.Copyright_LorriVik_g2981(line, nestedReplaceStart, 1 + closeParen - nestedReplaceStart, HelperClasses.VectorHelperClassName + ".NestedList" + (initialValue.Length == 0 ? "<" + innerType + ">" : "") + "(" + rowCount + ", " + columnCount + (initialValue.Length > 0 ? ", " + initialValue : "") + ")");
																					_g3902.Copyright_LorriVik_g3911(Copyright_LorriVik_g3901.VectorHelper);
																					insertNew = false;
																				}
																			}
																		}
																	}
																}
															}
														}

														// A non-nested (count, value) pair becomes
														// InitializedList(count, value): vector<int>(3, 7)
														// gives the helper call with (3, 7). A nested type
														// whose inner constructor did not match is not
														// rewritten, and the keyword is still inserted for
														// it.
														if (!isNested)
														{
															string fillValue = arguments[1].Trim();
															int replaceStart;
															if (_g2389.Copyright_LorriVik_g2396(line, nameStart - 1) == Copyright_LorriVik_g2461._g2497)
															{
																replaceStart = _g2979._g2992(line, Copyright_LorriVik_g2461._g2497, nameStart);
															}
															else
															{
																replaceStart = nameStart;
															}
															line = _g2979.Copyright_LorriVik_g2981(line, replaceStart, 1 + closeParen - replaceStart, HelperClasses.VectorHelperClassName + ".InitializedList(" + rowCount + ", " + fillValue + ")");
															_g3902.Copyright_LorriVik_g3911(Copyright_LorriVik_g3901.VectorHelper);
															insertNew = false;
														}
													}
												}
											}
										}
									}
								}
							}
						}
						else if (typeName == _g3489._g3569(_g212.String))
						{
							// string(n, c) has its arguments swapped to (c, n) when the first
							// argument's type passes _g3550. Example: string(3, 'x') becomes
							// string('x', 3). The continue skips keyword insertion for this
							// occurrence.
							int stringOpenParen = line.IndexOf('(', index);
							int stringCloseParen = _g165._g173(line, stringOpenParen);
							if (stringCloseParen > -1)
							{
								string stringArgumentText = _g165.Copyright_LorriVik_g171(line, stringOpenParen, stringCloseParen);
								if (stringArgumentText.Length > 0)
								{
									string[] stringArguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(stringArgumentText, ',', false);
									if (stringArguments.Length == 2)
									{
										string repeatCount = stringArguments[0].Trim();
										if (_g3489._g3550(_g3489._g3573(repeatCount)))
										{
											string repeatedChar = stringArguments[1].Trim();
											line = _g2979.Copyright_LorriVik_g2981(line, stringOpenParen + 1, stringCloseParen - stringOpenParen - 1, repeatedChar + ", " + repeatCount);
											continue;
										}
									}
								}
							}
						}
						if (insertNew)
						{
							// The keyword goes in only when the name is not at the start of the
							// trimmed line and is not already preceded by it. For "    Foo(1)" the
							// indent and nameStart are both 4, so nothing is inserted.
							if (nameStart > line.Length - line.TrimStart().Length && _g2389.Copyright_LorriVik_g2396(line, nameStart - 1) != Copyright_LorriVik_g2461._g2497)
							{
								line = line.Insert(nameStart, Copyright_LorriVik_g2461._g2497 + " ");
								index = index + (Copyright_LorriVik_g2461._g2497.Length + 1);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites sort(c.rbegin(), c.rend()) as sort(c.begin(), c.end(), std::greater&lt;int&gt;())
	/// and stays in C++ syntax. start and end delimit the container name found by the caller. The
	/// text at end must be .rbegin() and the character before start must be '('. The comparator is
	/// always written with int.
	/// </summary>
	public static void ConvertReverseSort(ref string line, string containerName, int start, int end)
	{
		if (end < line.Length && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, end, ".rbegin()", false, true, true) && start - 1 > 0 && Copyright_LorriVik_g3001._g3072(line, start - 1) == '(')
		{
			int openParen = line.LastIndexOf('(', start);
			int closeParen = _g165._g173(line, openParen);
			if (closeParen > -1)
			{
				// The text before '(' must be exactly sort or std::sort, so a sort call inside a
				// larger expression is not matched.
				string functionName = line.Substring(0, openParen).Trim();
				if (functionName == "std::sort" || functionName == "sort")
				{
					if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, "std::sort", true, true, true) || Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, "sort", true, true, true))
					{
						string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
						if (argumentText.Length > 0)
						{
							string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false);
							// Both arguments must name the same container as the caller gave,
							// reversed at both ends; any other pair is left alone.
							if (arguments.Length == 2 && arguments[0].Trim() == containerName + ".rbegin()" && arguments[1].Trim() == containerName + ".rend()")
							{
								line = _g2979.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, containerName + ".begin(), " + containerName + ".end(), std::greater<int>()");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns free-function iterator calls around the container name at start..end into member
	/// calls. The begin variants become c.begin() and the end variants c.end(); the c-prefixed
	/// forms lose their c. start and end are moved onto the container name in the new text, so the
	/// caller can keep scanning. Only the first branch whose prefix check succeeds is applied.
	/// </summary>
	public static void ConvertBeginEndFunctions(ref string line, string containerName, ref int start, ref int end)
	{
		// Applies only when the name is not at position 0 and the helper reads ')' right after it.
		if (start > 0 && end < line.Length && Copyright_LorriVik_g3001._g3070(line, end) == ')')
		{
			if (Copyright_LorriVik_g3001._g3032(line, start - 1, "std::begin(", false, false, true))
			{
				int callStart = _g2979._g2992(line, "std::begin", start);
				int callEnd = line.IndexOf(')', end);
				line = _g2979.Copyright_LorriVik_g2981(line, callStart, callEnd + 1 - callStart, containerName + ".begin()");
				// Example: in "x = std::begin(v);" with v at 15 and end 16, when the call is found
				// at 4 the span 4..16 becomes v.begin(), giving "x = v.begin();" with start 4 and
				// end 5.
				start = callStart;
				end = start + containerName.Length;
			}
			else if (Copyright_LorriVik_g3001._g3032(line, start - 1, "std::cbegin(", false, false, true))
			{
				int callStart = _g2979._g2992(line, "std::cbegin", start);
				int callEnd = line.IndexOf(')', end);
				line = _g2979.Copyright_LorriVik_g2981(line, callStart, callEnd + 1 - callStart, containerName + ".begin()");
				start = callStart;
				end = start + containerName.Length;
			}
			else if (Copyright_LorriVik_g3001._g3032(line, start - 1, "begin(", false, false, true))
			{
				int callStart = _g2979._g2992(line, "begin", start);
				int callEnd = line.IndexOf(')', end);
				line = _g2979.Copyright_LorriVik_g2981(line, callStart, callEnd + 1 - callStart, containerName + ".begin()");
				start = callStart;
				end = start + containerName.Length;
			}
			else if (Copyright_LorriVik_g3001._g3032(line, start - 1, "cbegin(", false, false, true))
			{
				int callStart = _g2979._g2992(line, "cbegin", start);
				int callEnd = line.IndexOf(')', end);
				line = _g2979.Copyright_LorriVik_g2981(line, callStart, callEnd + 1 - callStart, containerName + ".begin()");
				start = callStart;
				end = start + containerName.Length;
			}
			else if (Copyright_LorriVik_g3001._g3032(line, start - 1, "std::end(", false, false, true))
			{
				int callStart = _g2979._g2992(line, "std::end", start);
				int callEnd = line.IndexOf(')', end);
				line = _g2979.Copyright_LorriVik_g2981(line, callStart, callEnd + 1 - callStart, containerName + ".end()");
				start = callStart;
				end = start + containerName.Length;
			}
			else if (Copyright_LorriVik_g3001._g3032(line, start - 1, "std::cend(", false, false, true))
			{
				int callStart = _g2979._g2992(line, "std::cend", start);
				int callEnd = line.IndexOf(')', end);
				line = _g2979.Copyright_LorriVik_g2981(line, callStart, callEnd + 1 - callStart, containerName + ".end()");
				start = callStart;
				end = start + containerName.Length;
			}
			else if (Copyright_LorriVik_g3001._g3032(line, start - 1, "end(", false, false, true))
			{
				int callStart = _g2979._g2992(line, "end", start);
				int callEnd = line.IndexOf(')', end);
				line = _g2979.Copyright_LorriVik_g2981(line, callStart, callEnd + 1 - callStart, containerName + ".end()");
				start = callStart;
				end = start + containerName.Length;
			}
			else if (Copyright_LorriVik_g3001._g3032(line, start - 1, "cend(", false, false, true))
			{
				int callStart = _g2979._g2992(line, "cend", start);
				int callEnd = line.IndexOf(')', end);
				line = _g2979.Copyright_LorriVik_g2981(line, callStart, callEnd + 1 - callStart, containerName + ".end()");
				start = callStart;
				end = start + containerName.Length;
			}
		}
	}

	/// <summary>
	/// Removes the name and both parentheses of each single-argument call and keeps the argument:
	/// strdup(s) becomes s. Removal runs right to left (')' first, then '(', then the name), so the
	/// earlier indices stay valid.
	/// </summary>
	private static void UnwrapSingleArgumentCall(ref string line, string functionName)
	{
		int index = -1;
		while ((index = Copyright_LorriVik_g3001._g3055(line, functionName, index + 1, true)) > -1)
		{
			if (App._g73)
			{
				return;
			}
			if (Copyright_LorriVik_g3001._g3070(line, index + functionName.Length) == '(')
			{
				int openParen = line.IndexOf('(', index);
				int closeParen = _g165._g173(line, openParen);
				if (closeParen > -1)
				{
					string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
					if (argumentText.Length > 0 && Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false).Length == 1)
					{
						line = line.Remove(closeParen, 1);
						line = line.Remove(openParen, 1);
						line = line.Remove(index, functionName.Length);
					}
				}
			}
		}
	}

	/// <summary>
	/// strcat(dst, src) becomes dst += src. A three-argument name ending in _s keeps the first and
	/// third arguments and drops the middle one. Leading '&amp;' and spaces are trimmed from the
	/// source. The check with the name and argument count must return false. Only the first
	/// occurrence on the line is handled.
	/// </summary>
	private static void ConvertConcatenationCall(ref string line, string functionName)
	{
		if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, functionName, true, false, true))
		{
			int index = Copyright_LorriVik_g3001._g3055(line, functionName, 0, true);
			int openParen = Copyright_LorriVik_g3001._g3054(line, '(', index);
			int closeParen = _g165._g173(line, openParen);
			if (closeParen > -1)
			{
				string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
				if (argumentText.Length > 0)
				{
					string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false);
					if (arguments.Length == 2)
					{
						if (!Copyright_LorriVik_g601._g602(functionName, 2))
						{
							line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " += " + arguments[1].Trim().TrimStart(new char[] {'&', ' '}));
							return;
						}
					}
					else if (arguments.Length == 3 && _g2979._g2987(functionName, "_s") && !Copyright_LorriVik_g601._g602(functionName, 3))
					{
						line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " += " + arguments[2].Trim().TrimStart(new char[] {'&', ' '}));
					}
				}
			}
		}
	}

	/// <summary>
	/// Same shape as ConvertConcatenationCall but with '=': strcpy(a, b) becomes a = b, and
	/// strcpy_s(a, n, b) also becomes a = b.
	/// </summary>
	private static void ConvertCopyCall(ref string line, string functionName)
	{
		if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, functionName, true, false, true))
		{
			int index = Copyright_LorriVik_g3001._g3055(line, functionName, 0, true);
			int openParen = Copyright_LorriVik_g3001._g3054(line, '(', index);
			int closeParen = _g165._g173(line, openParen);
			if (closeParen > -1)
			{
				string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
				if (argumentText.Length > 0)
				{
					string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false);
					if (arguments.Length == 2)
					{
						if (!Copyright_LorriVik_g601._g602(functionName, 2))
						{
							line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " = " + arguments[1].Trim().TrimStart(new char[] {'&', ' '}));
							return;
						}
					}
					else if (arguments.Length == 3 && _g2979._g2987(functionName, "_s") && !Copyright_LorriVik_g601._g602(functionName, 3))
					{
						line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " = " + arguments[2].Trim().TrimStart(new char[] {'&', ' '}));
					}
				}
			}
		}
	}

	/// <summary>
	/// strncpy(dst, src, n) becomes a substring assignment. The source is trimmed of '&amp;',
	/// normalized by a helper, and split at its first '+' into base and offset, with offset 0 when
	/// there is none. It is wrapped in a to-string call when both checks on it fail. Example:
	/// strncpy(d, s + 2, 4) gives d = s.Substring(2, 4) in the .NET-like branch. The Python-like
	/// branch leaves the line unchanged.
	/// </summary>
	private static void ConvertCountedCopyCall(ref string line, string functionName)
	{
		if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, functionName, true, false, true))
		{
			int index = Copyright_LorriVik_g3001._g3055(line, functionName, 0, true);
			int openParen = Copyright_LorriVik_g3001._g3054(line, '(', index);
			int closeParen = _g165._g173(line, openParen);
			if (closeParen > -1)
			{
				string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
				if (argumentText.Length > 0)
				{
					string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false);
					if (arguments.Length == 3)
					{
						arguments[1] = arguments[1].Trim().TrimStart(new char[] {'&', ' '});
						arguments[1] = _g3179._g3253(arguments[1].Trim());
						string source;
						string offset;
						if (!TrySplitAddition(arguments[1], out source, out offset))
						{
							source = arguments[1];
							offset = "0";
						}
						if (!_g2389._g2394(source) && !Copyright_LorriVik_g3001._g3037(source))
						{
							if (App._g35)
							{
								source = "String.valueOf(" + source + ")";
							}
							else if (App._g34)
							{
								source = "System.Convert.ToString(" + source + ")";
							}
							else if (App.Copyright_LorriVik_g36)
							{
								source = "str(" + source + ")";
							}
						}
						if (closeParen > -1)
						{
							if (App._g35)
							{
								// Java's substring takes an end index, so the end is written as
								// offset + (n). The .NET-like form below passes n as a length.
								line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " = " + source + ".substring(" + offset + ", " + offset + " + (" + arguments[2].Trim() + "))");
							}
							else if (App._g34)
							{
								line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, arguments[0].Trim() + " = " + source + ".Substring(" + offset + ", " + arguments[2].Trim() + ")");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Splits at the first '+' only: "p + 2 + k" gives base p and offset "2 + k". With no '+', both
	/// outs are empty and the result is false, so callers supply their own defaults.
	/// </summary>
	public static bool TrySplitAddition(string expression, out string baseExpression, out string offset)
	{
		int plusIndex = expression.IndexOf('+');
		if (plusIndex > -1)
		{
			string rightSide = expression.Substring(plusIndex + 1).Trim();
			offset = rightSide;
			baseExpression = expression.Substring(0, plusIndex).Trim();
			return true;
		}

		offset = "";
		baseExpression = "";
		return false;
	}

	/// <summary>
	/// malloc or calloc whose whole argument is sizeof(T), with T passing the name check, becomes
	/// the keyword followed by T(). Then a free(x) line is handled or reported, an hfree line is
	/// reported, and any remaining call to a listed memory function is reported once per name.
	/// </summary>
	public static void ConvertMemoryFunctions(ref string line)
	{
		foreach (string functionName in AllocationFunctionNames)
		{
			int index = -1;
			while ((index = Copyright_LorriVik_g3001._g3055(line, functionName + "(", index + 1, true)) > -1)
			{
				if (App._g73)
				{
					return;
				}
				int openParen = line.IndexOf('(', index);
				int closeParen = _g165._g173(line, openParen);
				if (closeParen > -1)
				{
					string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
					if (_g2979._g2985(argumentText, "sizeof("))
					{
						int sizeofOpen = argumentText.IndexOf('(');
						int sizeofClose = _g165._g173(argumentText, sizeofOpen);
						// sizeof(...) must make up the entire argument, so n * sizeof(T) and
						// sizeof(T) * n are not converted.
						if (sizeofClose == argumentText.Length - 1)
						{
							string typeName = _g165.Copyright_LorriVik_g171(argumentText, sizeofOpen, sizeofClose);
							if (typeName.Length > 0 && _g2389._g2394(typeName))
							{
								line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, Copyright_LorriVik_g2461._g2497 + " " + typeName + "()");
								string castText = "(" + typeName + ")";
								// Only a cast spelled exactly (T) just before the new expression
								// is removed; (T*) is left as it is.
								if (Copyright_LorriVik_g3001._g3032(line, index - 1, castText, true, true, true))
								{
									int castIndex = _g2979._g2992(line, castText, index);
									line = line.Remove(castIndex, castText.Length);
								}
							}
						}
					}
				}
			}
		}
		// std:: is dropped from free first, so one check covers both spellings.
		line = Copyright_LorriVik_g3001._g3049(line, "std::free", "free", true, true);
		if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, "free(", true, false, true))
		{
			bool converted = false;
			int freeOpen = line.IndexOf('(');
			int freeClose = _g165._g173(line, freeOpen);
			if (freeClose > -1)
			{
				string variable = _g165.Copyright_LorriVik_g171(line, freeOpen, freeClose);
				// Only a single name whose type lookup gives None becomes x = marker;. The line is
				// rebuilt from its indent, so any other text on it is dropped.
				if (variable.Length > 0 && _g2389._g2394(variable) && _g3489._g3573(variable) == _g212.None)
				{
					converted = true;
					line = Copyright_LorriVik_g3001._g3023(line) + variable + " = " + Copyright_LorriVik_g2461._g2503;
					line = line + ";";
				}
			}

			if (!converted)
			{
				_g2578.Copyright_LorriVik_g2601(_g365.MemoryMgtFunction, "free");
			}
			// A free or hfree line ends processing here; the memory function scan below does not
			// run for it.
			return;
		}
		else if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, "hfree(", true, false, true))
		{
			_g2578.Copyright_LorriVik_g2601(_g365.MemoryMgtFunction, "hfree");
			return;
		}
		// Every listed name has its std:: prefix removed, even when no report follows.
		foreach (string memoryFunction in MemoryFunctionNames)
		{
			line = Copyright_LorriVik_g3001._g3049(line, "std::" + memoryFunction, memoryFunction, true, true);
			if (Copyright_LorriVik_g3001._g3055(line, memoryFunction + "(", 0, true) > -1)
			{
				_g2578.Copyright_LorriVik_g2601(_g365.MemoryMgtFunction, memoryFunction);
			}
		}
	}

	/// <summary>
	/// When the bare-name flag is set, format is first rewritten as std::format so one loop handles
	/// both spellings. A call whose first argument is a quoted literal containing both braces is
	/// converted. The Python-like branch emits "literal".format(args). The others translate the
	/// literal and rename the call to the string type's Format. An empty translation leaves the
	/// call unchanged.
	/// </summary>
	public static void ConvertStdFormat(ref string line)
	{
		if (_g607._g695(""))
		{
			line = Copyright_LorriVik_g3001._g3049(line, "format", "std::format", true, true);
		}

		int index = -1;
		while ((index = Copyright_LorriVik_g3001._g3055(line, "std::format", index + 1, true)) > -1)
		{
			if (App._g73)
			{
				return;
			}
			if (Copyright_LorriVik_g3001._g3070(line, index + "std::format".Length) == '(')
			{
				int openParen = line.IndexOf('(', index);
				int closeParen = _g165._g173(line, openParen);
				if (closeParen == -1)
				{
					// An unbalanced call stops processing of the rest of the line.
					return;
				}
				string argumentText = _g165.Copyright_LorriVik_g171(line, openParen, closeParen);
				if (argumentText.Length != 0)
				{
					string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentText, ',', false);
					if (arguments.Length >= 2 && arguments[0].Trim() is string formatString && _g2979._g2985(formatString, "\"") && _g2979._g2987(formatString, "\"") && formatString.IndexOf('{') != -1 && formatString.IndexOf('}') != -1)
					{
						if (App.Copyright_LorriVik_g36)
						{
							string argumentList = "";
							for (int i = 1; i < arguments.Length; i++)
							{
								if (i > 1)
								{
									argumentList += ", ";
								}
								argumentList += arguments[i].Trim();
							}
							line = _g2979.Copyright_LorriVik_g2981(line, index, 1 + closeParen - index, formatString + ".format(" + argumentList + ")");
						}
						else
						{
							string convertedFormat = ConvertFormatString(formatString);
							if (convertedFormat.Length > 0)
							{
								// The literal is replaced first and the name second. The name
								// comes before the literal, so its index is not shifted by the
								// first replacement.
								line = Copyright_LorriVik_g3001._g3048(line, formatString, convertedFormat, false, false, true);
								line = _g2979.Copyright_LorriVik_g2981(line, index, "std::format".Length, _g3489._g3569(_g212.String) + ".Format");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Translates each placeholder of a quoted std::format literal into a .NET-style {n,w:tp} item
	/// or a Java-style %n$ specifier. It returns "" whenever a placeholder cannot be expressed,
	/// reporting the reason in several cases. The first placeholder fixes the numbering mode: an
	/// empty index, with or without a colon, means automatic numbering from 0.
	/// </summary>
	private static string ConvertFormatString(string formatLiteral)
	{
		string format = formatLiteral;
		if (_g2979._g2985(format, "\"") && _g2979._g2987(format, "\""))
		{
			format = format.Substring(1, format.Length - 2);
		}
		else
		{
			return "";
		}

		bool autoNumbering = false;
		bool isFirst = true;
		int argumentNumber = -1;
		int openBrace = -1;
		while ((openBrace = format.IndexOf('{', openBrace + 1)) > -1)
		{
			if (App._g73)
			{
				return "";
			}
			// {{ is an escaped brace. The extra step moves the next search past both characters.
			if (format[openBrace + 1] == '{')
			{
				openBrace++;
				continue;
			}
			int closeBrace = _g165._g173(format, openBrace);
			if (closeBrace == -1)
			{
				return "";
			}
			string placeholder = format.Substring(openBrace, 1 + closeBrace - openBrace);
			string spec = _g165._g170(format, openBrace, closeBrace);
			int colonIndex = spec.IndexOf(':');
			if (isFirst)
			{
				if (colonIndex == -1 && spec.Trim().Length == 0)
				{
					autoNumbering = true;
				}
				else if (colonIndex > -1 && spec.Substring(0, colonIndex).Trim().Length == 0)
				{
					autoNumbering = true;
				}

				isFirst = false;
			}
			// Automatic mode gives each placeholder the next number. With a colon, any text before
			// it rejects the placeholder.
			if (autoNumbering)
			{
				argumentNumber++;
				if (colonIndex > -1)
				{
					if (spec.Substring(0, colonIndex).Trim().Length > 0)
					{
						return "";
					}
					spec = spec.Substring(colonIndex + 1);
				}
			}
			else
			{
				// In indexed mode the index is the text before a colon, or the whole text of a
				// bare "{1}"; an empty placeholder is rejected.
				if (colonIndex > -1)
				{
					string explicitIndex = spec.Substring(0, colonIndex).Trim();
					if (explicitIndex.Length > 0)
					{
						// The explicit index text is converted by a helper and used as the
						// argument number. An empty index before the colon takes the next number.
						argumentNumber = _g2653._g2680(explicitIndex);
					}
					else
					{
						argumentNumber++;
					}
					spec = spec.Substring(colonIndex + 1);
				}
				else if (spec.Trim().Length > 0)
				{
					argumentNumber = _g2653._g2680(spec.Trim());
					spec = "";
				}
				else
				{
					return "";
				}
			}

			char fillChar = '\0';
			Alignment alignment = Alignment.DefaultAligned;
			// Fill and align: only ' ' or '0' fill is accepted before '<' or '>'. '^' in second
			// place is reported and rejected. A leading '<' or '>' alone sets alignment without
			// fill. Example: spec "0>8" gives fill '0', right alignment and remaining spec "8".
			if (spec.Length > 1)
			{
				if (spec[1] == '<' || spec[1] == '>')
				{
					if (spec[0] == ' ' || spec[0] == '0')
					{
						fillChar = spec[0];
					}
					else
					{
						_g2578.Copyright_LorriVik_g2601(_g365.NoEquivalentToStdFormatFillChar);
						return "";
					}

					if (spec[1] == '<')
					{
						alignment = Alignment.LeftAligned;
					}
					else if (spec[1] == '>')
					{
						alignment = Alignment.RightAligned;
					}
					spec = spec.Substring(2);
				}
				else if (spec[1] == '^')
				{
					_g2578.Copyright_LorriVik_g2601(_g365.NoEquivalentToStdFormatCenterAlignment);
					return "";
				}
				else if (spec[0] == '<' || spec[0] == '>')
				{
					alignment = spec[0] == '<' ? Alignment.LeftAligned : Alignment.RightAligned;
					spec = spec.Substring(1);
				}
			}

			// '-' is the default sign and is just removed. '+' and ' ' are reported and rejected.
			if (_g2979._g2983(spec, '-'))
			{
				spec = spec.Substring(1).Trim();
			}
			else if (_g2979._g2983(spec, '+') || _g2979._g2983(spec, ' '))
			{
				_g2578.Copyright_LorriVik_g2601(_g365.NoEquivalentToStdFormatSignOption);
				return "";
			}

			// The '#' alternate form is reported and rejected.
			if (_g2979._g2983(spec, '#'))
			{
				_g2578.Copyright_LorriVik_g2601(_g365.NoEquivalentToStdFormatAlternateForm);
				return "";
			}
			// A leading '0' flag turns into zero fill only if no alignment was given.
			// Otherwise it is just removed.
			if (_g2979._g2983(spec, '0'))
			{
				if (alignment == Alignment.DefaultAligned)
				{
					fillChar = '0';
				}

				spec = spec.Substring(1).Trim();
			}

			// With a '.', the text before it is the width and the digits after it are the
			// precision. Without one, the leading digits are the width. Any rest stays in spec as
			// the type. Example: "8.3f" gives width 8, precision 3 and spec "f".
			string width = "";
			string precision = "";
			int dotIndex = spec.IndexOf('.');
			if (dotIndex > -1)
			{
				width = spec.Substring(0, dotIndex);

				spec = spec.Substring(dotIndex + 1);
				for (int i = 0; i < spec.Length; i++)
				{
					if (char.IsDigit(spec[i]))
					{
						precision += spec[i].ToString();
						if (i == spec.Length - 1)
						{
							spec = "";
							break;
						}
					}
					else
					{
						spec = spec.Substring(i).Trim();
						break;
					}
				}
			}
			else
			{
				for (int i = 0; i < spec.Length; i++)
				{
					if (char.IsDigit(spec[i]))
					{
						width += spec[i].ToString();
						if (i == spec.Length - 1)
						{
							spec = "";
							break;
						}
					}
					else
					{
						spec = spec.Substring(i).Trim();
						break;
					}
				}
			}

			string type;
			// A single leftover character is the type and must pass the _g2389._g2392 check. b and
			// B are reported and rejected. In the .NET-like branch o, a and A are rejected, while
			// s and c are dropped. With no type, the Java-like branch uses "s" and the others "".
			// Two or more leftover characters reject the placeholder.
			if (spec.Trim().Length == 1)
			{
				type = spec.Trim();
				if (!_g2389._g2392(type[0]))
				{
					return "";
				}

				if (type == "b" || type == "B")
				{
					_g2578.Copyright_LorriVik_g2601(_g365.NoEquivalentToStdFormatType);
					return "";
				}

				if (App._g34)
				{
					switch (type)
					{
						case "o":
						case "a":
						case "A":
						{
							_g2578.Copyright_LorriVik_g2601(_g365.NoEquivalentToStdFormatType);
							return "";
						}
						case "s":
						case "c":
						{
							type = "";
							break;
						}
					}
				}
			}
			else if (spec.Trim().Length > 1)
			{
				return "";
			}
			else if (App._g35)
			{
				type = "s";
			}
			else
			{
				type = "";
			}

			// For integer types, zero fill with a width is written as a precision equal to that
			// width. Example: "{:05d}" becomes "{0:d5}" in C#, which pads 42 to 00042. Java uses
			// the '0' flag instead.
			if (fillChar != '\0')
			{
				if (IsIntegerFormatType(type))
				{
					if (fillChar == '0')
					{
						if (precision.Length == 0 && App._g34)
						{
							precision = width;
						}
					}
					else if (fillChar == ' ')
					{
						// A space fill on an integer type is rejected.
						return "";
					}
				}
				else
				{
					// For other types, zero fill is rejected for s and c in the Java-like branch
					// and for an empty type in the .NET-like branch. Other fills pass, but
					// fillChar reaches the output only through the integer rules.
					if (App._g35)
					{
						if (type == "s" || type == "c")
						{
							if (fillChar == '0')
							{
								return "";
							}
						}
					}
					if (App._g34)
					{
						if (type.Length == 0 && fillChar == '0')
						{
							return "";
						}
					}
				}
			}

			// Builds {n[,[-]w][:tp]}. Example: argument 1 with spec "<6.2f" gives {1,-6:f2}.
			if (App._g34)
			{
				string csharpPlaceholder = "{";
				csharpPlaceholder += argumentNumber.ToString();
				if (width.Length > 0)
				{
					csharpPlaceholder += ",";
					if (alignment == Alignment.LeftAligned)
					{
						csharpPlaceholder += "-";
					}
					csharpPlaceholder += width;
				}
				if (type.Length > 0 || precision.Length > 0)
				{
					csharpPlaceholder += ":";
					csharpPlaceholder += type;
					csharpPlaceholder += precision;
				}
				csharpPlaceholder += "}";
				// Replacing in place changes format's length, but the next search starts at
				// openBrace + 1. That position lies inside the new item, which has no '{' after
				// its first character, so nothing is rescanned.
				format = _g2979.Copyright_LorriVik_g2981(format, openBrace, placeholder.Length, csharpPlaceholder);
			}
			else if (App._g35)
			{
				// Java positions count from 1, hence argumentNumber + 1. Example: {:08d} gives
				// fill '0', width 8 and type d, which becomes %1$08d.
				string javaPlaceholder = "%";
				javaPlaceholder += (argumentNumber + 1).ToString();
				javaPlaceholder += "$";
				if (width.Length > 0)
				{
					if (alignment == Alignment.LeftAligned)
					{
						javaPlaceholder += "-";
					}
					else if (fillChar == '0' && IsIntegerFormatType(type))
					{
						javaPlaceholder += "0";
					}
					javaPlaceholder += width;
				}
				if (precision.Length > 0)
				{
					javaPlaceholder = javaPlaceholder + "." + precision;
				}
				javaPlaceholder += type;
				format = _g2979.Copyright_LorriVik_g2981(format, openBrace, placeholder.Length, javaPlaceholder);
			}
		}
		return "\"" + format + "\"";
	}

	/// <summary>
	/// Only the single letters o, x, X, d and D count as integer types. An empty type does not.
	/// </summary>
	private static bool IsIntegerFormatType(string type)
	{
		if (type.Length == 1)
		{
			if (type == "o" || type == "x" || type == "X" || type == "d" || type == "D")
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// One method-call rule: a method name, an owning class, an argument count and a replacement
	/// type. The constructor builds the matching pattern and the replacement object. Apply scans a
	/// line for the name and passes each accepted call's parenthesis positions to the replacement
	/// type.
	/// </summary>
	private sealed class MethodCallConverter
	{
		private readonly string _methodName;
		private readonly string _className;
		private readonly string _replacementTypeName;
		private readonly int _argumentCount;
		private readonly bool _lookupDefinition;
		private readonly _g339 _callPattern;
		private readonly _g4033 _replacementType;

		public MethodCallConverter(string methodName, string className, bool lookupDefinition, int argumentCount, string replacementTypeName)
		{
			_methodName = methodName;
			_className = className;
			_lookupDefinition = lookupDefinition;
			_argumentCount = argumentCount;
			_replacementTypeName = replacementTypeName;
			// The argument count is passed as both count bounds, and the flag before them is set
			// only for a nonzero count.
			_callPattern = new _g339(true, false, false, (_argumentCount > 0), _argumentCount, _argumentCount, false, _lookupDefinition, false);
			_replacementType = new _g4033(_replacementTypeName, false, false, _g605.ClassicUserDefinedType, false, "", "", new _g2347(), false);

			// With lookupDefinition set, a definition found for the class, count and method adds
			// one more converter for a suffixed name with the definition's own parameter count.
			// When the definition's flag is unset, the new converter also looks up its own
			// definition, so one rule can chain several entries. Appending to MethodCallConverters
			// here means these constructors must not run during a foreach over that list, since
			// List<T> throws on modification during enumeration.
			if (lookupDefinition && _className.Length > 0)
			{
				Copyright_LorriVik_g2536 definition = _g2562._g2567(_className, _argumentCount, _methodName);
				if (definition != null)
				{
					int parameterCount;
					if (definition._g2547.Length == 0)
					{
						parameterCount = 0;
					}
					else
					{
						// The parameter count is the number of comma-separated pieces of the
						// parameter text; empty text counts as zero.
						parameterCount = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(definition._g2547, ',', false).Length;
					}

					if (definition._g2542)
					{
						MethodCallConverters.Add(new MethodCallConverter(definition._g880 + "DorbevoNameManglePostfix", _className, false, parameterCount, _replacementTypeName));
					}
					else
					{
						MethodCallConverters.Add(new MethodCallConverter(definition._g880 + "DorbevoNameManglePostfix", definition._g2545, true, parameterCount, _replacementTypeName));
					}
				}
			}
		}

		/// <summary>
		/// Searches one past each previous hit. Parenthesis positions updated by the replacement
		/// are not used to move the search.
		/// </summary>
		public void Apply(ref string line, string contextName, bool option)
		{
			int index = -1;
			while ((index = Copyright_LorriVik_g3001._g3054(line, _methodName, index + 1, false, true)) > -1)
			{
				if (App._g73)
				{
					return;
				}
				string callTarget;
				int openParen;
				int closeParen;
				string argumentText;
				// Both helpers must accept the occurrence. The first supplies the call target,
				// parenthesis positions and argument text. The second decides using scope, class,
				// context name and option.
				if (_g2504._g2512(line, _methodName, index, _callPattern, out callTarget, out openParen, out closeParen, out argumentText) && _g2504.Copyright_LorriVik_g2516(line, _methodName, index, Scope.Global, _lookupDefinition, _className, 0, null, callTarget, contextName, _callPattern, option, _g210.UserCode, null, false, false, false, false))
				{
					_g4033.Copyright_LorriVik_g4076(_replacementType, ref line, ref openParen, ref closeParen, true, false);
				}
			}
		}
	}

	/// <summary>
	/// Alignment read from a std::format spec. DefaultAligned means none was given, which is the
	/// only case where a '0' flag becomes zero fill.
	/// </summary>
	private enum Alignment
	{
		LeftAligned,
		RightAligned,
		DefaultAligned
	}

}
