/*
 * Finds, measures and rewrites expressions in single lines of converted source, and edits lists of
 * lines in place, for several source and target languages chosen by the App flags. The static
 * constructor fills nine operator lists once. Each list holds the operators that bind at least as
 * tightly as its level, and the set depends on App's language flags at that moment, so those flags
 * must be set before the class is first used. GetOperators maps an OperatorPrecedence to one of
 * these lists. TryExtendLeft and TryExtendRight use the lists so that GetLeftOperand and
 * GetRightOperand can walk outward from an operator, stepping over tighter operators until a
 * looser one ends the operand. The ternary, assignment-target, last-operand and declaration checks
 * are built on those two scanners. The line-list methods insert, remove and reindent entries of a
 * caller's List<string> and move caller indexes forward through ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Text;
using System.Text.RegularExpressions;
internal static class ExpressionHelper
{
	/// <summary>
	/// Tightest level of the cumulative chain; every list below starts as a copy of an earlier
	/// list, so each answers "operators binding at least this tightly".
	/// </summary>
	private static readonly List<string> unaryOperators = new List<string>();

	/// <summary>
	/// Unary operators plus the language's multiplicative operators; the additive list is built
	/// from this one.
	/// </summary>
	private static readonly List<string> multiplicativeOperators = new List<string>();

	/// <summary>
	/// Side branch for VB integer division: multiplicative plus backslash. The additive list does
	/// not build on it, so it is used only when GetOperators is asked for
	/// VBIntegerDivisionOrHigher.
	/// </summary>
	private static readonly List<string> vbIntegerDivisionOperators = new List<string>();

	/// <summary>
	/// Second VB side branch: integer division level plus Mod and %, used for VBModulusOrHigher.
	/// </summary>
	private static readonly List<string> vbModulusOperators = new List<string>();

	private static readonly List<string> additiveOperators = new List<string>();

	private static readonly List<string> shiftOperators = new List<string>();

	private static readonly List<string> relationalOperators = new List<string>();

	private static readonly List<string> equalityOperators = new List<string>();

	/// <summary>
	/// Widest list, returned for BitwiseAndLogicalOrHigher; assignment '=' and ternary scans use it
	/// to take in almost a whole expression.
	/// </summary>
	private static readonly List<string> logicalOperators = new List<string>();

	/// <summary>
	/// A known collection type name that matches either its full qualified form or its last
	/// segment, unless the entry asks for the full form only.
	/// </summary>
	private sealed class CollectionTypeName
	{
		private readonly string fullName;

		private readonly string shortName;

		private readonly bool fullNameOnly;

		public CollectionTypeName(string name, bool requiresFullName)
		{
			fullName = name;
			// The short form comes from GetShortTypeName, so it depends on App.IsCpp when the
			// entry is built: "System.Collections.Generic.List" gives "List", and under C++
			// "std::map" gives "map".
			shortName = GetShortTypeName(fullName);
			fullNameOnly = requiresFullName;
		}

		/// <summary>
		/// Compares exactly, with no generic arguments stripped. For the IList entry (full name
		/// required), "System.Collections.Generic.IList" matches but "IList" does not; for the List
		/// entry both "System.Collections.Generic.List" and "List" match.
		/// </summary>
		public bool Matches(string typeName)
		{
			if (fullName == typeName)
			{
				return true;
			}
			
			if (shortName == typeName)
			{
				if (fullNameOnly)
				{
					return false;
				}
				
				return true;
			}
			
			return false;
		}
	}

	/// <summary>
	/// The interface entries IList and IDictionary need the full name; the concrete types also
	/// match by short name.
	/// </summary>
	private static readonly List<CollectionTypeName> dotNetCollectionTypes = new List<CollectionTypeName>() { new CollectionTypeName("System.Collections.Generic.List", false), new CollectionTypeName("System.Collections.Generic.IList", true), new CollectionTypeName("System.Collections.Generic.Dictionary", false), new CollectionTypeName("System.Collections.Generic.IDictionary", true), new CollectionTypeName("System.Collections.Generic.SortedDictionary", false), new CollectionTypeName("System.Collections.ObjectModel.Collection", false), new CollectionTypeName("System.Collections.Concurrent.ConcurrentDictionary", false) };

	private static readonly List<CollectionTypeName> javaCollectionTypes = new List<CollectionTypeName>() { new CollectionTypeName("java.util.AbstractList", false), new CollectionTypeName("java.util.ArrayList", false), new CollectionTypeName("java.util.List", false), new CollectionTypeName("java.util.Vector", false), new CollectionTypeName("java.util.Collection", false), new CollectionTypeName("java.util.Map", false), new CollectionTypeName("java.util.HashMap", false), new CollectionTypeName("java.util.Hashtable", false), new CollectionTypeName("java.util.EnumMap", false), new CollectionTypeName("java.util.TreeMap", false) };

	private static readonly List<CollectionTypeName> pythonCollectionTypes = new List<CollectionTypeName>() { new CollectionTypeName("list", false), new CollectionTypeName("dict", false) };

	/// <summary>
	/// The full-name test compares against the unchanged "std::..." text, while the short form
	/// loses the "std::" prefix only when App.IsCpp was true during construction.
	/// </summary>
	private static readonly List<CollectionTypeName> cppCollectionTypes = new List<CollectionTypeName>() { new CollectionTypeName("std::map", false), new CollectionTypeName("std::unordered_map", false), new CollectionTypeName("std::vector", false) };

	/// <summary>
	/// Runs once, before the first use of the class. The list fields are created by their
	/// initializers before this body runs, so they exist when they are filled.
	/// </summary>
	static ExpressionHelper()
	{
		InitializeOperatorLists();
	}

	/// <summary>
	/// ContainsOperator treats the presence of any of these characters in normalized text as an
	/// operator.
	/// </summary>
	private static readonly char[] operatorChars = new char[] { '=', '/', '<', '>', '+', '*', '-', '^', '~', '&', '|', '\\', '?', '!' };

	/// <summary>
	/// Builds each level by copying the previous level and then appending its own operators, so the
	/// lists grow from unary outward to logical. The language flags read here are fixed for the
	/// life of the process.
	/// </summary>
	private static void InitializeOperatorLists()
	{
		unaryOperators.AddRange(new List<string>() { "!", "~", "++", "--" });
		
		multiplicativeOperators.AddRange(unaryOperators);
		// VB source keeps only * and / at this level because backslash and Mod have their own
		// looser VB levels. A VB target merges backslash and % in here, and other languages use *
		// / %.
		if (App.IsVBSource)
		{
			multiplicativeOperators.AddRange(new List<string>() { "*", "/" });
		}
		else if (App.IsVBTarget)
		{
			multiplicativeOperators.AddRange(new List<string>() { "*", "/", "\\", "%" });
		}
		else
		{
			multiplicativeOperators.AddRange(new List<string>() { "*", "/", "%" });
		}
		// The VB levels take a copy of the multiplicative list as it stands at this point, after
		// the language-specific operators are added.
		vbIntegerDivisionOperators.AddRange(multiplicativeOperators);
		vbIntegerDivisionOperators.Add("\\");
		vbModulusOperators.AddRange(vbIntegerDivisionOperators);
		vbModulusOperators.AddRange(new List<string>() { "Mod", "%" });
		
		// Additive starts from multiplicative, not from the VB side lists, so for VB source the
		// additive level lacks backslash and Mod.
		additiveOperators.AddRange(multiplicativeOperators);
		additiveOperators.AddRange(new List<string>() { "+", "-" });
		
		shiftOperators.AddRange(additiveOperators);
		shiftOperators.AddRange(new List<string>() { "<<", ">>" });
		// The unsigned right shift exists only for Java and C# sources.
		if (App.IsJavaSource || App.IsCSharpSource)
		{
			shiftOperators.Add(">>>");
		}
		
		relationalOperators.AddRange(shiftOperators);
		relationalOperators.AddRange(new List<string>() { "<", "<=", ">", ">=" });
		// Python target adds multi-word operators. TryExtendRight and TryExtendLeft reject the
		// shorter "not" or "is" when they are only the start of "not in" or "is not".
		if (App.IsPythonTarget)
		{
			relationalOperators.AddRange(new List<string>() { "in", "not in", "is not" });
		}
		// Type-test and cast words are treated as relational so that operand scans step over them,
		// e.g. "x is Foo".
		if (App.IsCSharp || App.IsPythonTarget)
		{
			relationalOperators.Add("is");
		}
		if (App.IsCSharp)
		{
			relationalOperators.Add("as");
		}
		if (App.IsJava)
		{
			relationalOperators.Add("instanceof");
		}
		
		equalityOperators.AddRange(relationalOperators);
		equalityOperators.AddRange(new List<string>() { "==", "!=" });
		// VB adds its inequality and reference-comparison forms at the equality level.
		if (App.IsVB)
		{
			equalityOperators.AddRange(new List<string>() { "<>", "Is", "IsNot" });
		}
		
		// The widest level adds bitwise and short-circuit operators, plus VB and Python keyword
		// forms.
		logicalOperators.AddRange(equalityOperators);
		logicalOperators.AddRange(new List<string>() { "&", "^", "|", "&&", "||" });
		if (App.IsVB)
		{
			logicalOperators.AddRange(new List<string>() { "Not", "And", "AndAlso", "Or", "OrElse", "Xor" });
		}
		if (App.IsPythonTarget)
		{
			logicalOperators.AddRange(new List<string>() { "not", "and", "or" });
		}
	}

	/// <summary>
	/// Removes parentheses that wrap nothing but a string literal, e.g. `x = ("abc");` becomes `x =
	/// "abc";`. A literal is left wrapped when the character before '(' is an identifier character,
	/// ']', '&gt;' or ')', as in `Foo("abc")`, since there the parentheses are a call or an index.
	/// </summary>
	public static void RemoveParenthesesAroundStrings(ref string line)
	{
		// Starting at -1 makes the first search begin at index 0.
		int start = -1;
		int end;
		while ((start = StringHelper.IndexOfOutsideStrings(line, "\"", start + 1, false, true)) > -1)
		{
			// Long-running conversions can be cancelled; the line is left as it is at that point.
			if (App.AbortRequested)
			{
				return;
			}
			
			// An unterminated literal returns -1 and ends the scan, because nothing after it can
			// be reliably split.
			end = StringHelper.FindStringLiteralEnd(line, start);
			if (end == -1)
			{
				return;
			}
			
			// Trace for `x = ("a")`: the quote is at 5, '(' at 4, the closing quote at 7 and ')'
			// at 8; the non-space character before index 3 is '=', so both parentheses go.
			if (start > 2 && end + 1 < line.Length && line[start - 1] == '(' && line[end + 1] == ')')
			{
				char before = StringHelper.PreviousNonSpaceChar(line, start - 2);
				if (!IdentifierHelper.IsIdentifierChar(before) && before != ']' && before != '>' && before != ')')
				{
					// The later ')' is removed first so that the index of the earlier '(' is still
					// valid for the second removal.
					line = line.Remove(end + 1, 1).Remove(start - 1, 1);
					// One character before the literal's end was removed, so its closing quote
					// moved left by one.
					end--;
				}
			}
			// Resumes after the literal so quote characters inside it are not taken as new
			// literals.
			start = end;
		}
	}

	public static bool IsDotNetCollectionType(string typeName)
	{
		// C++ targets spell the namespaces with "::"; converting them to dots lets
		// "System::Collections::Generic::List" match the dotted entries.
		if (App.IsCppTarget)
		{
			typeName = typeName.Replace("::", ".");
		}
		
		foreach (CollectionTypeName item in dotNetCollectionTypes)
		{
			if (item.Matches(typeName))
			{
				return true;
			}
		}
		
		return false;
	}

	public static bool IsJavaCollectionType(string typeName)
	{
		// Only the Java-to-C# direction rewrites "::" before matching.
		if (App.IsJavaToCSharp)
		{
			typeName = typeName.Replace("::", ".");
		}
		
		foreach (CollectionTypeName item in javaCollectionTypes)
		{
			if (item.Matches(typeName))
			{
				return true;
			}
		}
		
		return false;
	}

	public static bool IsPythonCollectionType(string typeName)
	{
		foreach (CollectionTypeName item in pythonCollectionTypes)
		{
			if (item.Matches(typeName))
			{
				return true;
			}
		}
		
		return false;
	}

	public static bool IsCppCollectionType(string typeName)
	{
		foreach (CollectionTypeName item in cppCollectionTypes)
		{
			if (item.Matches(typeName))
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Treats text as constant if any test below passes, checked in order and returning at the
	/// first match; the final tests need every |-joined part to be a symbol known as a constant.
	/// </summary>
	public static bool IsConstantExpression(string expression)
	{
		expression = expression.Trim();
		if (StringHelper.IsLiteralKeyword(expression))
		{
			return true;
		}
		
		if (expression == Keywords.Null)
		{
			return true;
		}
		
		// Text made only of digits, dots, spaces, + - * / parentheses, | and & counts as constant
		// arithmetic, e.g. "(1 + 2) * 3".
		if (!StringHelper.ContainsCharOtherThan(expression, ".0123456789 +-*/()|&"))
		{
			return true;
		}
		if (StringHelper.IsBooleanLiteral(expression))
		{
			return true;
		}
		
		if (StringHelper.IsStringLiteral(expression))
		{
			return true;
		}
        
		if (App.IsVB && StringHelper.IsDateLiteral(expression))
		{
			return true;
		}
		
		if (NumberHelper.IsNumber(expression))
		{
			return true;
		}
		
		if (NumberHelper.IsHexNumber(expression))
		{
			return true;
		}
		
		if (NumberHelper.IsOctalNumber(expression))
		{
			return true;
		}
		
		if (NumberHelper.IsBinaryNumber(expression))
		{
			return true;
		}
		
		// Member accesses ending in these well-known static fields count as constants for non-VB
		// sources.
		if (!App.IsVBSource && expression.IndexOf('.') > -1)
		{
			if (TextHelper.EndsWithOrdinal(expression, "Missing.Value") || TextHelper.EndsWithOrdinal(expression, "Type.Missing") || TextHelper.EndsWithOrdinal(expression, "IntPtr.Zero"))
			{
				return true;
			}
		}
		// VB writes flag combinations with Or; rewriting that word to '|' lets the same split
		// below handle "A Or B".
		if (App.IsVBSource)
		{
			expression = StringHelper.ReplaceWord(expression, "Or", "|", true, true);
		}
		// Every part of a |-combination must be a constant name, e.g. "Flags.A | Flags.B"; one
		// unknown part makes the whole expression non-constant.
		if (expression.IndexOf('|') > -1)
		{
			foreach (string item in StringHelper.SplitOutsideBrackets(expression, '|', false))
			{
				if (!IsConstantName(item.Trim()))
				{
					return false;
				}
			}
			
			return true;
		}
		
		if (IsConstantName(expression))
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Asks the shared symbol table in ConversionContext whether the name was recorded as a
	/// constant.
	/// </summary>
	private static bool IsConstantName(string name)
	{
		if (ConversionContext.Symbols.IsConstant(name))
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Scans backward from index to find where the enclosing expression begins and writes that
	/// position to start. It jumps over complete bracket groups and stops just after an opening
	/// bracket, a comma, '?', ':' or a brace. If no delimiter is found, it falls back to the line
	/// start after a leading statement keyword. start stays -1 only when an abort is requested.
	/// </summary>
	public static void GetExpressionStart(string text, int index, bool stopAtAssignment, out int start)
	{
		start = -1;
		int pos = index;
		char[] delimiters;
		// With stopAtAssignment the search also stops at a plain '=', so the result is the
		// right-hand side of an assignment.
		if (stopAtAssignment)
		{
			delimiters = new char[] { ']', ')', '[', '(', ',', '?', ':', '{', '}', '=' };
		}
		else
		{
			delimiters = new char[] { ']', ')', '[', '(', ',', '?', ':', '{', '}' };
		}
		// Each search ends just before limit; after a bracket group is skipped, limit moves to its
		// opening bracket so the group's contents are never examined.
		int limit = pos;
		while (limit > 0 && (pos = text.LastIndexOfAny(delimiters, limit - 1)) > -1)
		{
			if (App.AbortRequested)
			{
				return;
			}
			
			// Stops when LastIndexOfAny returns a position at or past limit, so the loop cannot
			// run forever.
			if (pos >= limit)
			{
				break;
			}
			// For VB-to-C# queries, a Select word between pos and limit makes the expression start
			// right after it, skipping one space. "select".Length equals "Select".Length, so the
			// casing of the literal does not matter.
			if (App.IsVBToCSharp)
			{
				int selectIndex = StringHelper.IndexOfWord(text, "Select", pos, true);
				if (selectIndex > -1 && selectIndex < limit)
				{
					int afterSelect = selectIndex + "select".Length;
					if (text[afterSelect] == ' ')
					{
						start = afterSelect + 1;
						return;
					}
					
					start = afterSelect;
					return;
				}
			}
			char ch = text[pos];
			// An '=' preceded by '!', '=', '<' or '>' is part of a comparison, not an assignment,
			// so the scan moves before that two-character operator and keeps going.
			if (stopAtAssignment && ch == '=')
			{
				if (pos > 0)
				{
					if (text[pos - 1] == '!' || text[pos - 1] == '=' || text[pos - 1] == '<' || text[pos - 1] == '>')
					{
						pos--;
						limit = pos;
						continue;
					}
				}
				
				// Skips one space after '=': in "a = b + c" the '=' is at 2 and text[3] is a
				// space, so start is 4, pointing at 'b'.
				if (text[pos + 1] == ' ')
				{
					start = pos + 2;
					return;
				}
				
				start = pos + 1;
				return;
			}
			else if (ch == ')' || ch == ']')
			{
				if (ch == ')')
				{
					int openIndex = BracketHelper.FindOpening(text, pos);
					// For VB targets, a parenthesis group right after Function or Sub is a lambda
					// parameter list, so the expression begins just after its ')'.
					if (App.IsVBTarget)
					{
						string word = IdentifierHelper.GetWordEndingAt(text, openIndex - 1);
						if (word == "Function" || word == "Sub")
						{
							start = pos + 1;
							return;
						}
					}
					
					pos = openIndex;
				}
				else if (ch == ']')
				{
					pos = BracketHelper.FindOpening(text, pos);
				}
				// If the group starts at index 0, nothing can lie before it; the loop ends and the
				// keyword fallback below decides.
				if (pos == 0)
				{
					break;
				}
				
				limit = pos;
				continue;
			}
			else
			{
				start = pos + 1;
				return;
			}
		}
		
		// No delimiter was found, so any leading statement keyword is skipped. For "    return a +
		// b", start is 4 spaces + 6 + 1 = 11, the 'a'.
		if (App.IsVBToCSharp && StringHelper.StartsWithAt(text, 0, "yield return", true, false, false))
		{
			start = text.Length - text.TrimStart().Length + "yield return".Length + 1;
			return;
		}
		else if (StringHelper.StartsWithAt(text, 0, "if", true, false, true))
		{
			start = text.Length - text.TrimStart().Length + "if".Length + 1;
			return;
		}
		
		else if (StringHelper.StartsWithAt(text, 0, "else if", true, false, true))
		{
			start = text.Length - text.TrimStart().Length + "else if".Length + 1;
			return;
		}
		
		else if (StringHelper.StartsWithAt(text, 0, "return", true, false, true))
		{
			start = text.Length - text.TrimStart().Length + "return".Length + 1;
			return;
		}
		
		else if (StringHelper.StartsWithAt(text, 0, "throw", true, false, true))
		{
			start = text.Length - text.TrimStart().Length + "throw".Length + 1;
			return;
		}
		
		else
		{
			// Otherwise the expression starts at the first non-whitespace character of the line.
			start = text.Length - text.TrimStart().Length;
		}
	}

	/// <summary>
	/// Finds the first ':' outside strings. For C++ it passes over "::" scope operators, so in
	/// "std::x ? a : b" it returns the colon of the ternary. Note the C++ path starts searching at
	/// start + 1 while the other path starts at start. It returns a negative value when there is no
	/// such colon.
	/// </summary>
	public static int FindColon(string text, int start)
	{
		if (App.IsCpp)
		{
			int pos = start;
			while ((pos = StringHelper.IndexOfOutsideStrings(text, ':', pos + 1)) > -1)
			{
				if (pos + 1 >= text.Length || text[pos + 1] != ':')
				{
					break;
				}
				
				// Advances onto the second colon of "::" so the next search begins after the pair.
				pos++;
			}
			
			return pos;
		}
		else
		{
			return StringHelper.IndexOfOutsideStrings(text, ':', start);
		}
	}

	/// <summary>
	/// Forward mirror of GetExpressionStart: writes to end the index of the last character of the
	/// expression that follows index. It stops just before the first unbalanced closing bracket,
	/// comma, brace or ':', and jumps over bracket groups and string literals on the way. Spaces
	/// before the delimiter stay inside the result.
	/// </summary>
	public static void GetExpressionEnd(string text, int index, out int end)
	{
		end = -1;
		int pos = index;
		char[] delimiters = new char[] { '[', '(', ']', ')', ',', '"', '{', '}', ':' };
		int limit = pos;
		// The '> limit' test makes sure each pass moves forward; the loop ends when no delimiter
		// remains.
		while (text.Length > limit + 1 && (pos = text.IndexOfAny(delimiters, limit + 1)) > limit)
		{
			if (App.AbortRequested)
			{
				return;
			}
			
			char ch = text[pos];
			// The C++ scope operator "::" is part of a name; limit moves past both colons so the
			// scan continues after it.
			if (App.IsCpp && ch == ':' && pos + 1 < text.Length && text[pos + 1] == ':')
			{
				limit = pos + 1;
			}
			else if (ch == '(' || ch == '[' || ch == '"' || (ch == '{' && App.IsCSharpSource))
			{
				if (ch == '(')
				{
					pos = BracketHelper.FindClosing(text, pos);
				}
				else if (ch == '[')
				{
					pos = BracketHelper.FindClosing(text, pos);
				}
				else if (ch == '"')
				{
					// Jumps to the closing quote: the literal length minus one, added to its
					// start.
					pos += StringHelper.GetStringLiteral(text.Substring(pos)).Length - 1;
				}
				else if (ch == '{')
				{
					pos = BracketHelper.FindClosing(text, pos);
				}
				// An unbalanced group leaves no reliable end, so the end-of-line fallback is used.
				if (pos < 0 || pos >= text.Length)
				{
					break;
				}
				
				limit = pos;
				continue;
			}
			else
			{
				// The delimiter itself is excluded; the expression ends one character before it.
				end = pos - 1;
				return;
			}
		}
		// No delimiter was found. For VB targets a trailing " Then" is not part of the condition:
		// in "If x > 1 Then" (length 13), end is 13 - 5 - 1 = 7, the '1'.
		if (App.IsVBTarget)
		{
			if (StringHelper.EndsWithAt(text, text.Length - 1, " Then", true, true, true))
			{
				end = text.Length - " Then".Length - 1;
				return;
			}
			
			end = text.Length - 1;
			return;
		}
		else
		{
			end = text.Length - 1;
		}
	}

	/// <summary>
	/// Collapses a null test that is compared against a boolean literal into the plain test, e.g.
	/// "a != null == false" becomes "a == null". VB targets get the same rewrite for Is Nothing and
	/// IsNot Nothing.
	/// </summary>
	public static void SimplifyNullComparisons(ref string line)
	{
		if (App.IsVBTarget)
		{
			if (TextHelper.IndexOfOrdinal(line, "Nothing") > -1)
			{
				line = StringHelper.ReplaceOutsideStrings(line, "IsNot Nothing = True", "IsNot Nothing", true, false, true);
				line = StringHelper.ReplaceOutsideStrings(line, "Is Nothing = True", "Is Nothing", true, false, true);
				line = StringHelper.ReplaceOutsideStrings(line, "IsNot Nothing = False", "Is Nothing", true, false, true);
				line = StringHelper.ReplaceOutsideStrings(line, "Is Nothing = False", "IsNot Nothing", true, false, true);
            }
		}
		else
		{
			// A cheap test before the four replacements; a line without both '=' and "null" cannot
			// contain any of the patterns.
			if (line.IndexOf('=') > -1 && TextHelper.IndexOfOrdinal(line, "null") > -1)
			{
				line = StringHelper.ReplaceOutsideStrings(line, "!= null == true", "!= null", true, false, true);
				line = StringHelper.ReplaceOutsideStrings(line, "== null == true", "== null", true, false, true);
				line = StringHelper.ReplaceOutsideStrings(line, "!= null == false", "== null", true, false, true);
				line = StringHelper.ReplaceOutsideStrings(line, "== null == false", "!= null", true, false, true);
			}
		}
	}

	/// <summary>
	/// Returns the first '{' after start at the same brace depth as start. It returns -1 when a
	/// `new` keyword at that depth lies between start and the brace, since that brace belongs to
	/// the object creation. If no brace is found, the negative search result is returned.
	/// </summary>
	public static int FindInitializerBrace(string text, int start)
	{
		int pos = start;
		int depth = BracketHelper.GetBraceDepth(text, start);
		while ((pos = StringHelper.IndexOfOutsideStrings(text, '{', pos + 1)) > -1)
		{
			if (depth == BracketHelper.GetBraceDepth(text, pos))
			{
				int newIndex = StringHelper.IndexOfWord(text, Keywords.New, start + 1, true);
				// The brace is accepted when there is no new after start, the new comes after the
				// brace, or the new sits at a different depth.
				if (newIndex <= -1 || newIndex >= pos || BracketHelper.GetBraceDepth(text, newIndex) != BracketHelper.GetBraceDepth(text, pos))
				{
					break;
				}
				
				pos = -1;
				break;
			}
		}
		return pos;
	}

	/// <summary>
	/// Each removal shifts the later lines down, so removing at start end - start + 1 times deletes
	/// the original range. For start 2 and end 4, the lines first at 2, 3 and 4 go. When end is
	/// below start, nothing is removed.
	/// </summary>
	public static void RemoveRange(List<string> lines, int start, int end)
	{
		for (int i = start; i <= end; i++)
		{
			lines.RemoveAt(start);
		}
	}

	/// <summary>
	/// True when the widest-level operand to the right of index is followed, after spaces, by ':',
	/// i.e. the '?' at index has a complete true branch.
	/// </summary>
	public static bool IsFollowedByTernaryColon(string text, int index)
	{
		string operand = GetRightOperand(text, index, OperatorPrecedence.BitwiseAndLogicalOrHigher);
		if (operand.Length > 0)
		{
			// Finds the operand again with an ordinal search after index, so the first copy of
			// that text is the one measured.
			int afterOperand = TextHelper.IndexOfOrdinal(text, operand, index + 1) + operand.Length;
			if (afterOperand < text.Length && StringHelper.NextNonSpaceChar(text, afterOperand) == ':')
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Splits text of the form "condition ? whenTrue : whenFalse", using the first '?' outside
	/// strings. The condition must begin at the start of text. For "a &gt; b ? x : y" the '?' is at
	/// 6, the condition is "a &gt; b", whenTrue is "x" at 8, the ':' is found at 10 and whenFalse
	/// is "y" at 12.
	/// </summary>
	public static bool TryParseTernary(string text, out int trueIndex, out string trueExpression, out int falseIndex, out string falseExpression)
	{
		int questionIndex = StringHelper.IndexOfOutsideStrings(text, '?', 0);
		// Uses the widest precedence so that comparisons and logical operators all stay inside the
		// condition.
		string condition = GetLeftOperand(text, questionIndex, OperatorPrecedence.BitwiseAndLogicalOrHigher).Trim();
		if (condition.Length > 0 && StringHelper.StartsWithAt(text, 0, condition, true, true, true))
		{
			string whenTrue = GetRightOperand(text, questionIndex, OperatorPrecedence.BitwiseAndLogicalOrHigher).Trim();
			if (whenTrue.Length > 0)
			{
				int whenTrueIndex = TextHelper.IndexOfOrdinal(text, whenTrue, questionIndex + 1);
				int afterTrue = whenTrueIndex + whenTrue.Length;
				// The true branch must be followed directly by ':', otherwise this '?' is not a
				// ternary that can be parsed here.
				if (afterTrue < text.Length && StringHelper.NextNonSpaceChar(text, afterTrue) == ':')
				{
					int colonIndex = text.IndexOf(':', afterTrue);
					string whenFalse = GetRightOperand(text, colonIndex, OperatorPrecedence.BitwiseAndLogicalOrHigher).Trim();
					if (whenFalse.Length > 0)
					{
						trueIndex = whenTrueIndex;
						trueExpression = whenTrue;
						falseIndex = TextHelper.IndexOfOrdinal(text, whenFalse, colonIndex + 1);
						falseExpression = whenFalse;
						return true;
					}
				}
			}
		}
		// Every failure path resets all the outputs to -1 or empty.
		trueIndex = -1;
		trueExpression = "";
		falseIndex = -1;
		falseExpression = "";
		return false;
	}

	/// <summary>
	/// True when the span from start to end is enclosed by '(' at start - 1 and ')' at end, and the
	/// character before '(' shows it is grouping, not a call or a generic or cast result. end
	/// points at the closing ')'.
	/// </summary>
	public static bool IsParenthesized(string text, int start, int end)
	{
		if (start - 1 > 0 && text[start - 1] == '(' && end < text.Length && text[end] == ')')
		{
			if (start - 1 == 0)
			{
				return true;
			}
			
			char before = StringHelper.PreviousNonSpaceChar(text, start - 2);
			if (!IdentifierHelper.IsIdentifierChar(before) && before != ')' && before != '>')
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// True when the span is a whole argument or index: preceded by '(', '[' or ',' and followed by
	/// ',', ')' or ']'. If end is at or past the text end, it is true instead when the span is the
	/// right side of a plain '='.
	/// </summary>
	public static bool IsStandaloneArgument(string text, int start, int end)
	{
		if (start == 0)
		{
			return false;
		}
		
		char before = StringHelper.PreviousNonSpaceChar(text, start - 1);
		if (end < text.Length)
		{
			if (before == '(' || before == '[' || before == ',')
			{
				char after = StringHelper.NextNonSpaceChar(text, end);
				if (after == ',' || after == ')' || after == ']')
				{
					return true;
				}
			}
		}
		else if (before == '=')
		{
			int equalsIndex = text.LastIndexOf('=', start - 1);
			// Rejects "==" and "!=" by checking the character before the '=' found.
			if (equalsIndex - 1 > 0 && text[equalsIndex - 1] != '=' && text[equalsIndex - 1] != '!')
			{
				return true;
			}
		}
		
		return false;
	}
	/// <summary>
	/// True when the operator at index is the last one of the statement: either index is past the
	/// trimmed text, or the operator's right operand covers everything after it. For "x = a + b;"
	/// with '+' at 6, the operand " b" trims to "b", matching the 1-character rest "b".
	/// </summary>
	public static bool IsLastOperand(string text, int index)
	{
		if (index == -1)
		{
			return false;
		}
		
		// index equals the length of the text without trailing ';' and spaces, so nothing follows
		// it.
		if (index == text.TrimEnd(';', ' ').Length)
		{
			return true;
		}
		
		if (GetRightOperand(text, index, OperatorPrecedence.None).Trim().Length == text.Substring(index + 1).TrimStart().TrimEnd(';', ' ').Length)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Convenience overload that discards the type-argument text.
	/// </summary>
	public static int FindOpeningParenthesis(string text, int index, string keyword)
	{
		string typeArguments;
		return FindOpeningParenthesis(text, index, keyword, out typeArguments);
	}

	/// <summary>
	/// Finds the '(' of the argument list that follows keyword at index, skipping optional
	/// "&lt;...&gt;" type arguments or a VB "(Of ...)" clause and returning their text. For "new
	/// List&lt;int&gt;(5)" with keyword "List" at 4, the type arguments are "&lt;int&gt;" (8 to 12)
	/// and the result is 13. Returns -1 when no '(' follows.
	/// </summary>
	public static int FindOpeningParenthesis(string text, int index, string keyword, out string typeArguments)
	{
		typeArguments = "";
		int pos = index + keyword.Length;
		if (pos < text.Length)
		{
			bool hasTypeArguments = false;
			char next = StringHelper.NextNonSpaceChar(text, pos);
			if (next == '<')
			{
				int openAngle = text.IndexOf('<', pos);
				int closeAngle = BracketHelper.FindClosingAngle(text, openAngle);
				if (closeAngle == -1)
				{
					return -1;
				}
				// A closing angle at the very end leaves no room for an argument list.
				if (closeAngle == text.Length - 1)
				{
					return -1;
				}
				hasTypeArguments = true;
				typeArguments = text.Substring(openAngle, 1 + closeAngle - openAngle);
				next = StringHelper.NextNonSpaceChar(text, closeAngle + 1);
			}
			if (next == '(')
			{
				int openParen = text.IndexOf('(', pos);
				// In VB the first parenthesis group after a name may be "(Of T)". In "Foo(Of
				// T)(x)" that group becomes typeArguments and the '(' after it is returned; with
				// no second group there is no call, so -1.
				if (App.IsVB && !hasTypeArguments)
				{
					if (StringHelper.StartsWithAt(text, openParen, "(Of ", false, false, true))
					{
						int closeOf = BracketHelper.FindClosing(text, openParen);
						if (closeOf == -1)
						{
							return -1;
						}
						if (closeOf + 1 < text.Length && StringHelper.NextNonSpaceChar(text, closeOf + 1) == '(')
						{
							typeArguments = text.Substring(openParen, 1 + closeOf - openParen);
							return text.IndexOf('(', closeOf + 1);
						}
						
						return -1;
					}
					
					return openParen;
				}
				return openParen;
			}
			return -1;
		}
		return -1;
	}

	/// <summary>
	/// Splits a generic type name at its first '&lt;', or in VB at its first '(' when the name ends
	/// with ')'. "Dictionary&lt;string, List&lt;int&gt;&gt;" gives "Dictionary" and "&lt;string,
	/// List&lt;int&gt;&gt;"; VB "List(Of Integer)" gives "List" and "(Of Integer)".
	/// </summary>
	public static void SplitGenericType(string typeName, out string name, out string typeArguments)
	{
		if (App.IsCpp)
		{
			// C++ pointer stars are removed first so that "vector<int>*" still ends with '>'.
			typeName = typeName.TrimEnd(new char[] { '*', ' ' });
		}
		
		if (TextHelper.EndsWithChar(typeName, '>'))
		{
			int openAngle = typeName.IndexOf('<');
			// A trailing '>' with no '<' (e.g. from an operator) leaves the whole text as the
			// name.
			if (openAngle == -1)
			{
				name = typeName;
				
				typeArguments = "";
				return;
			}
			
			name = typeName.Substring(0, openAngle).TrimEnd();
			
			typeArguments = typeName.Substring(openAngle);
			return;
		}
		
		else if (App.IsVB && TextHelper.EndsWithChar(typeName, ')'))
		{
			int openParen = typeName.IndexOf('(');
			if (openParen == -1)
			{
				name = typeName;
				
				typeArguments = "";
				return;
			}
			
			name = typeName.Substring(0, openParen).TrimEnd();
			
			typeArguments = typeName.Substring(openParen);
			return;
		}
		name = typeName;
		
		typeArguments = "";
	}

	/// <summary>
	/// Splits a type into name, type arguments and a trailing suffix such as array brackets or VB
	/// parentheses. "List&lt;int&gt;[]" gives "List", "&lt;int&gt;" and "[]"; VB "List(Of Integer)"
	/// gives "List" and "(Of Integer)"; VB "Integer()" gives "Integer" with suffix "()". Empty or
	/// blank text gives empty outputs.
	/// </summary>
	public static void SplitTypeName(string text, out string name, out string typeArguments, out string suffix)
	{
		typeArguments = "";
		
		suffix = "";
		
		text = text.Trim();
		if (text.Length == 0)
		{
			name = "";
			return;
		}
		string baseText;
		int closeAngle;
		if (App.IsVB && text[text.Length - 1] == ')')
		{
			// Works backward from the last ')', so the group found is the one ending the text.
			int openParen = BracketHelper.FindOpeningBackward(text, text.Length - 1);
			
			if (openParen > -1)
			{
				// Text that is one parenthesized group from its first character, e.g. a tuple, is
				// returned whole as the name.
				if (openParen == 0)
				{
					name = text;
					return;
				}
				
				if (StringHelper.StartsWithAt(text, openParen, "(Of ", true, true, true))
				{
					name = text.Substring(0, openParen).TrimEnd();
					
					int closeParen = BracketHelper.FindClosing(text, openParen);
					
					typeArguments = text.Substring(openParen, 1 + closeParen - openParen);
					
					// Parentheses after the Of clause are kept as the suffix. Because the group
					// was found backward from the end, this needs an Of clause that is not the
					// last group.
					if (closeParen < text.Length - 1 && StringHelper.NextNonSpaceChar(text, closeParen + 1) == '(')
					{
						suffix = text.Substring(closeParen + 1).TrimStart();
                    }
				}
				else
				{
					// A trailing parenthesis group that is not an Of clause is the suffix; the
					// text before it may still end in C-style angle arguments.
					string beforeParen = text.Substring(0, openParen).TrimEnd();
					if (TextHelper.EndsWithChar(beforeParen, '>'))
					{
						int openAngle = BracketHelper.FindOpeningAngle(beforeParen, beforeParen.Length - 1);
						if (openAngle > -1)
						{
							typeArguments = beforeParen.Substring(openAngle);
							
							name = beforeParen.Substring(0, openAngle).TrimEnd();
						}
						else
						{
							name = beforeParen;
						}
					}
					else
					{
						name = beforeParen;
					}
					
					suffix = text.Substring(openParen);
                }
            }
			else
			{
				name = text;
				return;
			}
			return;
		}
		else if (text[text.Length - 1] == ']')
		{
			// A trailing bracket group is the array suffix; the part before it is split further
			// below.
			int openBracket = BracketHelper.FindOpeningBackward(text, text.Length - 1);
			
			if (openBracket > -1)
			{
				suffix = text.Substring(openBracket);
				
				baseText = text.Substring(0, openBracket).TrimEnd();
			}
			else
			{
				baseText = text;
			}
		}
		else
		{
			baseText = text;
		}
		// The last '>' is taken, and FindOpeningAngle pairs it with its '<', so nested arguments
		// stay together as one typeArguments string.
		closeAngle = baseText.LastIndexOf('>');
		
		if (closeAngle > 0)
		{
			// In C++ a '>' preceded by '-' is the "->" operator, not a closing angle, so no split
			// happens.
			if (!App.IsCpp || baseText[closeAngle - 1] != '-')
			{
				int openAngle = BracketHelper.FindOpeningAngle(baseText, closeAngle);
				
				if (openAngle > -1)
				{
					string baseName = baseText.Substring(0, openAngle).TrimEnd();
					
					string arguments = baseText.Substring(openAngle);
					
					typeArguments = arguments;
					
					name = baseName;
                }
				else
				{
					name = baseText;
				}
				return;
			}
		}
		
		name = baseText;
	}

	/// <summary>
	/// Deletes a single space between a name and '(', e.g. "Foo (x)" becomes "Foo(x)". The space
	/// stays after statement keywords and operator words, where it separates a keyword from a
	/// parenthesized expression. VB sources also get a space inserted between Of and a directly
	/// following '('.
	/// </summary>
	public static void RemoveSpaceBeforeParentheses(ref string line)
	{
		int pos = -1;
		// The loop needs pos > 1 so that pos - 2 is a valid index; a '(' at 0 or 1 ends the scan.
		while ((pos = StringHelper.IndexOfOutsideStrings(line, '(', pos + 1)) > 1)
		{
			if (line[pos - 1] != ' ')
			{
				// In VB, "Of(" becomes "Of (", and pos moves forward one so it stays on the '('.
				if (App.IsVBSource && StringHelper.EndsWithAt(line.Substring(0, pos), -1, "Of", false, false, true))
				{
					line = line.Insert(pos, " ");
					pos++;
				}
			}
			else if (IdentifierHelper.IsLetter(line[pos - 2]) || char.IsDigit(line[pos - 2]) || line[pos - 2] == '_')
			{
				// The text before the space, trimmed, decides; whole-text matches catch statement
				// heads and the EndsWithAt checks catch operator words at the end.
				string before = line.Substring(0, pos).Trim();
				bool keepSpace;
				if (App.IsVBSource)
				{
					if (line[pos - 2] == '$')
					{
						keepSpace = false;
					}
					else
					{
						// VB keywords after which a space before '(' must stay, e.g. "If (a) Then"
						// or "x And (y)".
						keepSpace = before == "If" || before == "ElseIf" || before == "Select" || before == "Return" || before == "Do While" || before == "Do Until" || before == "For Each" || before == "While" || before == "Using" || before == "Throw" || before == "Yield" || before == "Loop Until" || before == "Loop While" || before == "For" || before == "Select Case" || before == "Case" || StringHelper.EndsWithAt(before, -1, "In", false, false, true) || StringHelper.EndsWithAt(before, -1, "To", false, false, true) || StringHelper.EndsWithAt(before, -1, "Step", false, false, true) || StringHelper.EndsWithAt(before, -1, "Not", false, false, true) || StringHelper.EndsWithAt(before, -1, "Is", false, false, true) || StringHelper.EndsWithAt(before, -1, "IsNot", false, false, true) || StringHelper.EndsWithAt(before, -1, "TypeOf", false, false, true) || StringHelper.EndsWithAt(before, -1, "As", false, false, true) || StringHelper.EndsWithAt(before, -1, "And", false, false, true) || StringHelper.EndsWithAt(before, -1, "AndAlso", false, false, true) || StringHelper.EndsWithAt(before, -1, "Or", false, false, true) || StringHelper.EndsWithAt(before, -1, "OrElse", false, false, true) || StringHelper.EndsWithAt(before, -1, "Xor", false, false, true) || StringHelper.EndsWithAt(before, -1, "Mod", false, false, true) || StringHelper.EndsWithAt(before, -1, "Of", false, false, true) || StringHelper.EndsWithAt(before, -1, "Where", false, false, false) || StringHelper.EndsWithAt(before, -1, "Select", false, false, true) || StringHelper.EndsWithAt(before, -1, "Group", false, false, false) || StringHelper.EndsWithAt(before, -1, "By", false, false, false) || StringHelper.EndsWithAt(before, -1, "On", false, false, true) || StringHelper.EndsWithAt(before, -1, "Equals", false, false, false);
					}
				}
				else if (before == "if" || before == "else if" || before == "while" || before == "catch" || before == "throw" || before == "for" || before == "switch" || before == "return" || before == "case" || TextHelper.EndsWithOrdinal(before, "while"))
				{
					keepSpace = true;
				}
				else if (App.IsCSharpSource)
				{
					// C# heads, query words and modifiers; with a modifier last, e.g. "public
					// static (int a, int b) F()", the space before the tuple stays.
					keepSpace = before == "using" || before == "fixed" || before == "yield" || before == "foreach" || before == "await foreach" || before == "lock" || before == "when" || before == "yield return" || TextHelper.EndsWithOrdinal(before, "public") || TextHelper.EndsWithOrdinal(before, "private") || TextHelper.EndsWithOrdinal(before, "protected") || TextHelper.EndsWithOrdinal(before, "internal") || TextHelper.EndsWithOrdinal(before, "static") || TextHelper.EndsWithOrdinal(before, "readonly") || TextHelper.EndsWithOrdinal(before, "virtual") || TextHelper.EndsWithOrdinal(before, "override") || TextHelper.EndsWithOrdinal(before, "abstract") || TextHelper.EndsWithOrdinal(before, "sealed") || TextHelper.EndsWithOrdinal(before, " in") || StringHelper.EndsWithAt(before, -1, " as", false, false, true) || StringHelper.EndsWithAt(before, -1, " is", false, false, true) || StringHelper.EndsWithAt(before, -1, " where", false, false, true) || StringHelper.EndsWithAt(before, -1, " select", false, false, true) || StringHelper.EndsWithAt(before, -1, " group", false, false, true) || StringHelper.EndsWithAt(before, -1, " by", false, false, true) || StringHelper.EndsWithAt(before, -1, " on", false, false, true) || StringHelper.EndsWithAt(before, -1, " equals", false, false, true);
				}
				else
				{
					// Java adds try-with-resources, assert and instanceof.
					keepSpace = App.IsJavaSource && (before == "try" || before == "assert" || StringHelper.EndsWithAt(before, -1, " instanceof", false, false, true));
				}
				if (!keepSpace)
				{
					// Removes the single space; pos moves back so it still points at '('.
					line = line.Remove(pos - 1, 1);
					
					pos--;
				}
			}
		}
	}

	/// <summary>
	/// When the text at index starts with variable followed directly by '=', replaces "variable="
	/// with "= op variable " and then collapses a doubled space after the variable. For "total=5"
	/// with "+" at index 0, the result is "= + total 5". Returns false and leaves the line as it is
	/// otherwise.
	/// </summary>
	public static bool ConvertCompoundAssignment(ref string line, string operatorText, string variable, int index)
	{
		if (StringHelper.StartsWithAt(line, index, variable + "=", true, true, true))
		{
			int variableIndex = TextHelper.IndexOfOrdinal(line, variable, index);
			line = TextHelper.ReplaceAt(line, variableIndex, variable.Length + 1, "= " + operatorText + " " + variable + " ");
			line = StringHelper.ReplaceOutsideStrings(line, " " + variable + "  ", " " + variable + " ", false, false, true);
			return true;
        }
		return false;
	}

	/// <summary>
	/// Reflows a one-line initializer with nested braces (found through "}}" or "} }") into several
	/// lines, one indent step per brace level, and inserts them after index. The last new line gets
	/// the trailing comment. Returns false for lines containing empty braces or for lines the
	/// reflow leaves the same length.
	/// </summary>
	private static bool SplitNestedInitializer(string line, List<string> lines, ref int index, string comment)
	{
		// Any "{}" or "{ }" makes the line ineligible.
		if (StringHelper.IndexOfOutsideStrings(line, "{}", 0, false, true) > -1 || StringHelper.IndexOfOutsideStrings(line, "{ }", 0, false, true) > -1)
		{
			return false;
		}
		
		if (StringHelper.IndexOfOutsideStrings(line, '{', 0) > -1 && (StringHelper.IndexOfOutsideStrings(line, "}}", 0, false, true) > -1 || StringHelper.IndexOfOutsideStrings(line, "} }", 0, false, true) > -1))
		{
			// The untouched line is kept so that the length comparison below can tell whether
			// anything was reflowed.
			string original = line;
			// Records each inserted position so the catch block can remove those lines if a step
			// throws.
			List<int> insertedIndexes = new List<int>();
			try
			{
				string indentation = StringHelper.GetIndentation(line);
				int pos = -1;
				int depth = 0;
				int lastIndex = -1;
				while ((pos = line.IndexOfAny(new char[] { '{', '}' }, pos + 1)) > -1)
				{
					// Braces at the very start of the line and braces inside literals are left
					// where they are.
					if (line.Substring(0, pos).TrimStart().Length != 0 && !StringHelper.IsInsideLiteral(line, pos))
					{
						
						if (line[pos] == '{')
						{
							// Looks ahead to the next brace outside literals. If it is '}', this
							// group holds no nested braces and stays on one line.
							bool closesImmediately = false;
							int next = pos;
							while ((next = line.IndexOfAny(new char[] { '{', '}' }, next + 1)) > -1)
							{
								if (!StringHelper.IsInsideLiteral(line, next))
								{
									if (line[next] != '}')
									{
										break;
									}
									
									closesImmediately = true;
									break;
								}
							}
							
							string currentIndent = StringHelper.GetIndent(depth);
							if (closesImmediately)
							{
								// For such an innermost group the scan jumps to its '}'; if a
								// comma and more text follow, a line break is put after the comma
								// at the current depth.
								pos = next;
								
								lastIndex = next;
								
								if (next + 1 >= line.Length || StringHelper.NextNonSpaceChar(line, next + 1) != ',')
								{
									continue;
								}
								
								int commaIndex = line.IndexOf(',', next + 1);
								if (commaIndex + 1 >= line.Length)
								{
									continue;
								}
								
								line = line.Substring(0, commaIndex + 1) + "\r\n" + indentation + currentIndent + line.Substring(commaIndex + 1).TrimStart();
								continue;
							}
							
							// A group with nested braces opens a new indent level.
							depth++;
							
							string innerIndent = StringHelper.GetIndent(depth);
							// VB targets keep '{' at the end of the current line (as in "From {");
							// other targets move it onto its own line at the current indent.
							if (App.IsVBTarget)
							{
								line = line.Substring(0, pos + 1) + "\r\n" + indentation + innerIndent + line.Substring(pos + 1).TrimStart();
							}
							else
							{
								line = line.Substring(0, pos).TrimEnd() + "\r\n" + indentation + currentIndent + "{\r\n" + indentation + innerIndent + line.Substring(pos + 1).TrimStart();
							}
							
							// The line text changed, so the scan position is found again from the
							// last handled brace.
							pos = StringHelper.IndexOfOutsideStrings(line, '{', lastIndex + 1);
						}
						else
						{
							depth--;
							
							string closingIndent;
							char following;
							if (pos + 1 < line.Length)
							{
								following = StringHelper.NextNonSpaceChar(line, pos + 1);
							}
							else
							{
								following = '\0';
							}
							// A '}' followed by ';', ')' or nothing is the outermost closer: it
							// goes on its own line at depth - 1 and the reflow ends.
							if (following == ';' || following == ')' || following == 0)
							{
								closingIndent = StringHelper.GetIndent(depth - 1);
								
								line = line.Substring(0, pos).TrimEnd() + "\r\n" + indentation + closingIndent + line.Substring(pos);
								
								break;
								
							}
							else
							{
								closingIndent = StringHelper.GetIndent(depth);
								
								// "}," goes on its own line; any text after the comma continues on
								// a further line at the same indent.
								if (following == ',')
								{
									
									int commaIndex = line.IndexOf(',', pos + 1);
									if (commaIndex == line.Length - 1)
									{
										line = line.Substring(0, pos).TrimEnd() + "\r\n" + indentation + closingIndent + "},";
									}
									else
									{
										line = line.Substring(0, pos).TrimEnd() + "\r\n" + indentation + closingIndent + "},\r\n" + indentation + closingIndent + line.Substring(commaIndex + 1).TrimStart();
                                    }
								}
								else if (pos == line.Length - 1)
								{
									line = line.Substring(0, pos).TrimEnd() + "\r\n" + indentation + closingIndent + "}";
								}
								else
								{
									string rest = line.Substring(pos + 1).TrimStart();
									// A member access after the brace, e.g. "}.ToList()", stays
									// attached to it.
									if (TextHelper.StartsWithChar(rest, '.'))
									{
										line = line.Substring(0, pos).TrimEnd() + "\r\n" + indentation + closingIndent + "}" + rest;
									}
									else
									{
										line = line.Substring(0, pos).TrimEnd() + "\r\n" + indentation + closingIndent + "}" + "\r\n" + indentation + closingIndent + rest;
									}
                                }
								// Resynchronizes after the rewrite, as on the opening side.
								pos = StringHelper.IndexOfOutsideStrings(line, '}', lastIndex + 1);
							}
						}
						
						lastIndex = pos;
					}
				}
				
				
				if (line.Length != original.Length)
				{
					// Inserts after index and moves index onto each new line, so it finishes on
					// the last inserted line; the original line at the old index is not removed
					// here.
					string[] newLines = StringHelper.SplitLines(line);
					for (int j = 0; j < newLines.Length; j++)
					{
						index++;
						if (j == newLines.Length - 1)
						{
							if (comment.Length > 0)
							{
								// Only the final fragment carries the comment, joined through
								// Comments.Marker.
								lines.Insert(index, newLines[j] + " " + Comments.Marker + comment);
							}
							else
							{
								lines.Insert(index, newLines[j]);
							}
						}
						else
						{
							lines.Insert(index, newLines[j]);
						}
						insertedIndexes.Add(index);
					}
					
					return true;
				}
			}
			catch
			{
				if (insertedIndexes.Count > 0)
				{
					foreach (int insertedIndex in insertedIndexes)
					{
						lines.RemoveAt(insertedIndex);
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Splits a single-level initializer "head { a, b, c } rest" into separate lines: the head,
	/// "{", each item indented with a comma after all but the last, then the rest starting at '}'.
	/// For C# to VB, `var p = new Point { X = 1, Y = 2 };` gives "var p = new Point", "{", "X =
	/// 1,", "Y = 2", "};". Other cases go to SplitNestedInitializer.
	/// </summary>
	public static bool SplitInitializer(string line, List<string> lines, ref int index, string comment)
	{
		int openBrace = StringHelper.IndexOfOutsideStrings(line, '{', 0);
		if (openBrace > -1)
		{
			int closeBrace = BracketHelper.FindClosing(line, openBrace);
			if (closeBrace > -1)
			{
				// A C# property pattern "is { ... }" is not an initializer.
				if (App.IsCSharpSource && StringHelper.EndsWithAt(line, openBrace - 1, "is", true, false, true))
				{
					return false;
				}
				
				// Anonymous objects in join clauses ("on new {", "equals new {") and groups
				// followed by " into " stay on one line.
				if (App.IsCSharpToVB)
				{
					string beforeBrace = line.Substring(0, openBrace).TrimEnd();
					if (TextHelper.EndsWithOrdinal(beforeBrace, "on new") || TextHelper.EndsWithOrdinal(beforeBrace, "equals new"))
					{
						return false;
					}
					
					if (StringHelper.StartsWithAt(line, closeBrace + 1, " into ", false, true, true))
					{
						return false;
					}
				}
				
				string contents = BracketHelper.GetEnclosedText(line, openBrace);
				
				if (contents.Length > 0)
				{
					string[] items = StringHelper.SplitOutsideBrackets(contents, ',', false);
					
					// A single item gives nothing to split.
					if (items.Length > 1)
					{
						// Splitting needs the first item to start with "new ", or an assignment in
						// the first item (VB to C# also accepts a With head), so a plain value
						// list is not split here.
						if (StringHelper.StartsWithAt(items[0], 0, Keywords.New + " ", true, true, true) || App.IsVBToCSharp && (StringHelper.EndsWithAt(line, openBrace - 1, "With", true, false, true) || StringHelper.IndexOfOutsideStrings(items[0], '=', 0) > -1) || App.IsCSharpToVB && StringHelper.IndexOfOutsideStrings(items[0], '=', 0) > -1)
						{
							string rest = line.Substring(closeBrace).TrimStart();
							
							string indentation = StringHelper.GetIndentation(line);
							
							// Each line goes in after the previous one; index ends on the inserted
							// rest line, and the original line is not removed.
							index++;
							lines.Insert(index, line.Substring(0, openBrace).TrimEnd());
							
							index++;
							lines.Insert(index, indentation + "{");
							for (int j = 0; j < items.Length; j++)
							{
								index++;
								if (j < items.Length - 1)
								{
									lines.Insert(index, indentation + Formatting.IndentUnit + items[j].Trim() + ",");
								}
								else
								{
									lines.Insert(index, indentation + Formatting.IndentUnit + items[j].Trim());
								}
							}
							
							index++;
							lines.Insert(index, indentation + rest);
							return true;
                        }
                    }
                }
            }
		}
		return SplitNestedInitializer(line, lines, ref index, comment);
    }

	/// <summary>
	/// Looks at up to maxLines lines from start for text. Blank and comment lines count toward the
	/// limit but are never matched. Matching is by exact line, by prefix, or by occurrence outside
	/// strings, depending on the flags. foundIndex is -1 when nothing matches.
	/// </summary>
	public static bool FindLine(List<string> lines, string text, int start, int maxLines, bool exactMatch, bool startsWith, out int foundIndex)
	{
		int count = 0;
		for (int i = start; i < lines.Count; i++)
		{
			
			string line = lines[i].Trim();
			// Counting happens before the blank test, so blank lines use up the maxLines budget.
			count++;
			if (count > maxLines)
			{
				break;
			}
			
			if (line.Length != 0 && !TextHelper.StartsWithOrdinal(line, Comments.LineStart))
			{
				// Trailing comments are stripped for exact and contains matching but not for
				// prefix matching.
				if (!startsWith)
				{
					string comment;
					Comments.SplitTrailingComment(ref line, out comment);
				}
				
				if (App.IsCSharpSource || App.IsCppSource)
				{
					// `|` binds tighter than `&&`, so this is (exactMatch or startsWith) and the
					// line starts with '['. A leading attribute is removed before comparing,
					// unless the sought text itself starts with '['. An attribute-only line is
					// skipped.
					if (exactMatch | startsWith && TextHelper.StartsWithChar(line, '[') && !TextHelper.StartsWithChar(text, '['))
					{
						int openBracket = line.IndexOf('[');
						int closeBracket = BracketHelper.FindClosing(line, openBracket);
						if (closeBracket > -1)
						{
							if (closeBracket == line.Length - 1)
							{
								line = "";
								continue;
							}
							
							line = line.Substring(closeBracket + 1);
						}
					}
				}
				
				if (exactMatch)
				{
					// VB comparison ignores case; the other languages compare exactly.
					if (App.IsVBSource)
					{
						if (StringHelper.EqualsIgnoringCase(line, text))
						{
							foundIndex = i;
							return true;
                        }
					}
					else if (line.Length == text.Length && line == text)
					{
						foundIndex = i;
						return true;
					}
				}
				else if (startsWith)
				{
					if (StringHelper.StartsWithAt(line, 0, text, false, false, !App.IsVBSource))
					{
						foundIndex = i;
						return true;
					}
				}
				else if (StringHelper.IndexOfOutsideStrings(line, text, 0, false, !App.IsVBSource) > -1)
				{
					foundIndex = i;
					return true;
				}
			}
		}
		
		foundIndex = -1;
		return false;
	}

	/// <summary>
	/// Normalizes the spacing of '=' after variable: "x=1" becomes "x = 1". The first steps may
	/// produce "= =" or "= &gt;", and later steps join them back into "==" and "=&gt;". Trace for
	/// "x==1": "x = =1", then "x ==1", then "x == 1".
	/// </summary>
	public static void AddSpacesAroundAssignment(ref string line, string variable)
	{
		if (line.IndexOf('=') > -1 && TextHelper.IndexOfOrdinal(line, variable) > -1)
		{
			
			line = StringHelper.ReplaceOutsideStrings(line, variable + " =", variable + " = ", true, false, true);
			
			line = StringHelper.ReplaceOutsideStrings(line, variable + "=", variable + " = ", true, false, true);
			
			line = StringHelper.ReplaceOutsideStrings(line, variable + " =  ", variable + " = ", true, false, true);
			
			line = StringHelper.ReplaceOutsideStrings(line, variable + " = =", variable + " ==", true, false, true);
			
			line = StringHelper.ReplaceOutsideStrings(line, variable + " = >", variable + " =>", true, false, true);
			
			line = StringHelper.ReplaceOutsideStrings(line, variable + " ==", variable + " == ", true, false, true);
			
			line = StringHelper.ReplaceOutsideStrings(line, variable + " ==  ", variable + " == ", true, false, true);
		}
	}

	/// <summary>
	/// Reverse of AddSpacesAroundAssignment: "x = 1", "x =1" and "x= 1" all become "x=1".
	/// </summary>
	public static void RemoveSpacesAroundAssignment(ref string line, string variable)
	{
		if (line.IndexOf('=') > -1 && TextHelper.IndexOfOrdinal(line, variable) > -1)
		{
			line = StringHelper.ReplaceOutsideStrings(line, variable + " = ", variable + "=", true, false, true);
			
			line = StringHelper.ReplaceOutsideStrings(line, variable + " =", variable + "=", true, false, true);
			
			line = StringHelper.ReplaceOutsideStrings(line, variable + "= ", variable + "=", true, false, true);
		}
	}

	/// <summary>
	/// Strips type arguments and any namespace qualifier:
	/// "System.Collections.Generic.List&lt;int&gt;" gives "List", C++ "std::vector&lt;int&gt;"
	/// gives "vector", VB "List(Of Integer)" gives "List".
	/// </summary>
	public static string GetShortTypeName(string typeName)
	{
		if (App.IsCpp)
		{
			// C++ "::" becomes '.' so the last-dot split below works for both notations.
			typeName = typeName.Replace("::", ".");
		}
		
		int dotIndex;
		if (TextHelper.EndsWithChar(typeName, '>'))
		{
			int openAngle = BracketHelper.FindOpeningAngle(typeName, typeName.Length - 1);
			if (openAngle > -1)
			{
				typeName = typeName.Substring(0, openAngle).TrimEnd();
			}
		}
		else if (App.IsVB && TextHelper.EndsWithChar(typeName, ')'))
		{
			int openParen = BracketHelper.FindOpening(typeName, typeName.Length - 1);
			if (openParen > -1)
			{
				typeName = typeName.Substring(0, openParen).TrimEnd();
			}
		}
		dotIndex = typeName.LastIndexOf('.');
		if (dotIndex > -1)
		{
			return typeName.Substring(dotIndex + 1);
		}
		return typeName;
	}

	/// <summary>
	/// True when text, after at most one leading '(', begins with a qualified identifier followed
	/// by a single '=': "a.b = c" is true, "a == b" is false.
	/// </summary>
	public static bool IsSimpleAssignment(string text)
	{
		if (text.Length > 0 && text[0] == '(')
		{
			text = text.Substring(1).TrimStart();
		}
		
		string name = IdentifierHelper.GetQualifiedIdentifierAt(text, 0);
		if (IdentifierHelper.IsIdentifier(name))
		{
			int afterName = TextHelper.IndexOfOrdinal(text, name) + name.Length;
			if (StringHelper.StartsWithAt(text, afterName, '=', true))
			{
				int equalsIndex = text.IndexOf('=', afterName);
				if (text[equalsIndex + 1] != '=')
				{
					return true;
				}
			}
		}
		
		return false;
	}

	public static bool FindElseDirective(List<string> lines, int start)
	{
		int elseIndex, elseIfIndex;
		return FindElseDirective(lines, start, out elseIndex, out elseIfIndex);
	}

	/// <summary>
	/// Scans from start for an #else or #elif at nesting depth 0, stepping over nested #if blocks;
	/// an unmatched #endif ends the search with false. start must be the line after the opening
	/// #if, because starting on the #if itself raises the depth to 1 and hides its own branches.
	/// </summary>
	public static bool FindElseDirective(List<string> lines, int start, out int elseIndex, out int elseIfIndex)
	{
		elseIndex = -1;
		elseIfIndex = -1;
		int depth = 0;
		for (int i = start; i < lines.Count; i++)
		{
			if (App.IsVB)
			{
				string line = lines[i].Trim();
				if (TextHelper.StartsWithChar(line, '#'))
				{
					if (TextHelper.StartsWithOrdinal(line, "#If") || TextHelper.StartsWithOrdinal(line, "#if"))
					{
						depth++;
					}
					else if (TextHelper.StartsWithOrdinal(line, "#End If") || TextHelper.StartsWithOrdinal(line, "#endif"))
					{
						if (depth == 0)
						{
							return false;
						}
						
						depth--;
					}
					else if (depth == 0)
					{
						// "#ElseIf" is tested before "#Else" because "#Else" is a prefix of it.
						if (TextHelper.StartsWithOrdinal(line, "#ElseIf") || TextHelper.StartsWithOrdinal(line, "#elif"))
						{
							elseIfIndex = i;
							return true;
						}
						else if (TextHelper.StartsWithOrdinal(line, "#Else") || TextHelper.StartsWithOrdinal(line, "#else"))
						{
							elseIndex = i;
							return true;
						}
					}
				}
			}
			else
			{
				// Removing all whitespace lets "#  else" and "# if" match the compact spellings.
				string compact = TextHelper.RemoveWhitespace(lines[i]);
				if (TextHelper.StartsWithChar(compact, '#'))
				{
					if (TextHelper.StartsWithOrdinal(compact, "#if"))
					{
						depth++;
					}
					else if (TextHelper.StartsWithOrdinal(compact, "#endif"))
					{
						if (depth == 0)
						{
							return false;
						}
						
						depth--;
					}
					else if (depth == 0)
					{
						if (TextHelper.StartsWithOrdinal(compact, "#else"))
						{
							elseIndex = i;
							return true;
						}
						else if (TextHelper.StartsWithOrdinal(compact, "#elif"))
						{
							elseIfIndex = i;
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Returns the index of the #endif matching the #if at start, or -1. The depth starts at 1 for
	/// the line at start, and the scan begins on the next line.
	/// </summary>
	public static int FindEndIfDirective(List<string> lines, int start)
	{
		int depth = 1;
		for (int i = start + 1; i < lines.Count; i++)
		{
			string line = lines[i].Trim();
			if (App.IsVBSource)
			{
				if (StringHelper.StartsWithAt(line, 0, "#If", false, false, false))
				{
					depth++;
				}
				else if (StringHelper.StartsWithAt(line, 0, "#End If", false, false, false))
				{
					depth--;
					if (depth == 0)
					{
						return i;
					}
				}
			}
			else if (App.IsVBToCSharp)
			{
				if (TextHelper.StartsWithOrdinal(line, "#If") || TextHelper.StartsWithOrdinal(line, "#if"))
				{
					depth++;
				}
				else if (TextHelper.StartsWithOrdinal(line, "#End If") || TextHelper.StartsWithOrdinal(line, "#endif"))
				{
					depth--;
					if (depth == 0)
					{
						return i;
					}
				}
			}
			else if (TextHelper.StartsWithOrdinal(line, "#if"))
			{
				depth++;
			}
			else if (TextHelper.StartsWithOrdinal(line, "#endif"))
			{
				depth--;
				if (depth == 0)
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns the first index at or after start whose line is not blank, not a comment and not
	/// exactly "ignore", or -1.
	/// </summary>
	public static int NextCodeLine(List<string> lines, int start)
	{
		for (int i = start; i < lines.Count; i++)
		{
			if (lines[i].Trim().Length > 0 && !StringHelper.StartsWithAt(lines[i], 0, Comments.LineStart, true, true, true) && lines[i] != "ignore")
			{
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Like NextCodeLine, but comment lines count as found.
	/// </summary>
	public static int NextNonEmptyLine(List<string> lines, int start)
	{
		for (int i = start; i < lines.Count; i++)
		{
			
			if (lines[i].Trim().Length > 0 && lines[i] != "ignore")
			{
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Like NextCodeLine, but also skips lines starting with '#'. With skipElseDirectives, reaching
	/// #else or #elif skips that whole branch up to its matching #endif, so the line returned comes
	/// from the branch before it or from after the directive block.
	/// </summary>
	public static int NextStatementLine(List<string> lines, int start, bool skipElseDirectives = true)
	{
		for (int i = start; i < lines.Count; i++)
		{
			string line = lines[i].Trim();
			if (line.Length > 0 && !TextHelper.StartsWithOrdinal(line, Comments.LineStart) && lines[i] != "ignore")
			{
				if (line[0] != '#')
				{
					return i;
				}
				else if (skipElseDirectives)
				{
					if (App.IsVB)
					{
						if (TextHelper.StartsWithOrdinal(line, "#Else") || TextHelper.StartsWithOrdinal(line, "#else") || TextHelper.StartsWithOrdinal(line, "#elif"))
						{
							int depth = 0;
							// The inner scan leaves i on the matching #endif (or the last line);
							// the for loop's increment then moves past it.
							while (i + 1 < lines.Count)
							{
								i++;
								
								if (StringHelper.StartsWithAt(lines[i], 0, "#If", true, true, true) || StringHelper.StartsWithAt(lines[i], 0, "#if", true, true, true))
								{
									depth++;
								}
								else if (StringHelper.StartsWithAt(lines[i], 0, "#End If", true, true, true) || StringHelper.StartsWithAt(lines[i], 0, "#endif", true, true, true))
								{
									if (depth == 0)
									{
										break;
									}
									
									depth--;
								}
							}
						}
					}
					else if (TextHelper.StartsWithOrdinal(TextHelper.RemoveWhitespace(line), "#else") || TextHelper.StartsWithOrdinal(TextHelper.RemoveWhitespace(line), "#elif"))
					{
						int depth = 0;
						while (i + 1 < lines.Count)
						{
							i++;
							if (TextHelper.StartsWithOrdinal(TextHelper.RemoveWhitespace(lines[i]), "#if"))
							{
								depth++;
							}
							else if (TextHelper.StartsWithOrdinal(TextHelper.RemoveWhitespace(lines[i]), "#endif"))
							{
								if (depth == 0)
								{
									break;
								}
								
								depth--;
							}
						}
					}
				}
			}
		}
		
		return -1;
	}

	public static int PreviousCodeLine(List<string> lines, int start)
	{
		for (int i = start; i > -1; i--)
		{
			
			string line = lines[i].Trim();
			if (line.Length > 0 && !TextHelper.StartsWithOrdinal(line, Comments.LineStart) && lines[i] != "ignore")
			{
				if (App.IsVBSource)
				{
					return i;
				}
				
				if (TextHelper.EndsWithOrdinal(line, "*/"))
				{
					return -1;
				}
				
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Like PreviousCodeLine, but also passes over lines starting with '#'.
	/// </summary>
	public static int PreviousStatementLine(List<string> lines, int start)
	{
		for (int i = start; i > -1; i--)
		{
			
			string line = lines[i].Trim();
			if (line.Length > 0 && !TextHelper.StartsWithOrdinal(line, Comments.LineStart) && lines[i] != "ignore")
			{
				if (App.IsVBSource)
				{
					if (line[0] != '#')
					{
						return i;
					}
				}
				else
				{
					if (TextHelper.EndsWithOrdinal(line, "*/"))
					{
						return -1;
					}
					if (line[0] != '#')
					{
						return i;
					}
				}
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Makes sure a call or construction running from start, with '(' at openIndex, is wrapped in
	/// parentheses when a member access follows it. Existing wrapping parentheses are reported
	/// through wrapStart and wrapEnd. Otherwise parentheses are inserted, and the ref indexes move
	/// to follow the changed text.
	/// </summary>
	public static bool TryParenthesizeForMemberAccess(ref string text, ref int start, ref int openIndex, out int wrapStart, out int wrapEnd)
	{
		wrapStart = -1;
		wrapEnd = -1;
		int closeIndex = BracketHelper.FindClosing(text, openIndex);
		// Without a matching ')' that has something after it, there is no member access to guard.
		if (closeIndex == -1 || closeIndex == text.Length - 1)
		{
			return false;
		}
		if (start > 0 && StringHelper.PreviousNonSpaceChar(text, start - 1) == '(' && StringHelper.NextNonSpaceChar(text, closeIndex + 1) == ')')
		{
			int outerClose = text.IndexOf(')', closeIndex + 1);
			
			// Already wrapped, e.g. "(new Foo()).Bar": report the outer pair without changing
			// text.
			if (outerClose < text.Length - 1 && text[outerClose + 1] == '.')
			{
				wrapStart = text.LastIndexOf('(', start - 1);
				
				wrapEnd = outerClose;
				return true;
            }
		}
		else if (text[closeIndex + 1] == '.')
		{
			
			// Trace for "new Foo().Bar" (start 0, openIndex 7, closeIndex 8): inserting ')' before
			// the existing ')' gives the same text as inserting after it, and then '(' goes at 0:
			// "(new Foo()).Bar", wrapStart 0, wrapEnd 10, start 1, openIndex 8.
			text = text.Insert(closeIndex, ")");
			
			text = text.Insert(start, "(");
			
			wrapStart = start;
			
			wrapEnd = closeIndex + 2;
			
			start = start + 1;
			
			openIndex = openIndex + 1;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Turns a trailing empty "{}" (optionally followed by ';') into count nested pairs: count 3
	/// makes "x = { };" into "x = {{{}}};". Counts of 1 or less leave the line as it is. Any spaces
	/// between the braces are dropped.
	/// </summary>
	public static void ExpandEmptyBraces(ref string line, int count)
	{
		if (count > 1)
		{
			bool hasSemicolon = StringHelper.EndsWithAt(line, -1, ';', true);
			if (TextHelper.EndsWithOrdinal(TextHelper.RemoveWhitespace(line), "{}" + (hasSemicolon ? ";" : "")))
			{
				int braceIndex = line.LastIndexOf('{');
				line = line.Substring(0, braceIndex) + StringHelper.Repeat(count, "{") + StringHelper.Repeat(count, "}") + (hasSemicolon ? ";" : "");
			}
		}
	}

	/// <summary>
	/// True when the normalized text contains any character from operatorChars.
	/// </summary>
	public static bool ContainsOperator(string text)
	{
		DeclarationHelper.Normalize(ref text);
		if (text.Trim().IndexOfAny(operatorChars) > -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the comparison operator that ends just before index, ignoring spaces, or "".
	/// Two-character forms are tested before their one-character prefixes. A '&gt;' that closes a
	/// generic angle group is not counted.
	/// </summary>
	public static string GetComparisonBefore(string text, int index)
	{
		string before = text.Substring(0, index).TrimEnd();
		if (before.Length > 0)
		{
			if (TextHelper.EndsWithOrdinal(before, "=="))
			{
				return "==";
			}
			else if (TextHelper.EndsWithOrdinal(before, "<="))
			{
				return "<=";
			}
			else if (TextHelper.EndsWithChar(before, '<'))
			{
				return "<";
			}
			else if (TextHelper.EndsWithOrdinal(before, ">="))
			{
				return ">=";
			}
			else if (TextHelper.EndsWithChar(before, '>'))
			{
				if (BracketHelper.FindOpeningAngle(text, text.LastIndexOf('>', index - 1)) == -1)
				{
					
					return ">";
				}
			}
			else if (TextHelper.EndsWithOrdinal(before, "!="))
			{
				return "!=";
			}
		}
		return "";
	}

	/// <summary>
	/// Reads the operator starting at the first non-space character at or after index, and sets
	/// isComparison for ==, !=, &lt;, &lt;=, &gt; and &gt;=. Spaces inside "= =" are tolerated.
	/// Shift operators and other characters return "", and compound assignments return their
	/// operator text without the comparison flag.
	/// </summary>
	public static string GetOperatorAt(string text, int index, out bool isComparison)
	{
		isComparison = false;
		if (index < text.Length)
		{
			char ch = StringHelper.NextNonSpaceChar(text, index);
			
			string rest = text.Substring(index).TrimStart();
			
			if (ch == '=')
			{
				int afterEquals = text.IndexOf('=', index) + 1;
				if (StringHelper.NextNonSpaceChar(text, afterEquals) == '=')
				{
					isComparison = true;
					return "==";
				}
				return "=";
			}
			else if (ch == '!' && TextHelper.StartsWithOrdinal(rest, "!="))
			{
				isComparison = true;
				return "!=";
			}
			else if (ch == '<')
			{
				int afterLess = text.IndexOf('<', index) + 1;
				char following = StringHelper.NextNonSpaceChar(text, afterLess);
				if (following == '=')
				{
					isComparison = true;
					return "<=";
				}
				else if (following != '<')
				{
					isComparison = true;
					return "<";
				}
			}
			else if (ch == '>')
			{
				int afterGreater = text.IndexOf('>', index) + 1;
				char following = StringHelper.NextNonSpaceChar(text, afterGreater);
				if (following == '=')
				{
					isComparison = true;
					return ">=";
				}
				else if (following != '>')
				{
					isComparison = true;
					return ">";
				}
			}
			else
			{
				if (ch == '+' && TextHelper.StartsWithOrdinal(rest, "+="))
				{
					return "+=";
				}
				else if (ch == '-' && TextHelper.StartsWithOrdinal(rest, "-="))
				{
					return "-=";
				}
				else if (ch == '*' && TextHelper.StartsWithOrdinal(rest, "*="))
				{
					return "*=";
				}
				else if (ch == '/' && TextHelper.StartsWithOrdinal(rest, "/="))
				{
					return "/=";
				}
				else if (ch == '|' && TextHelper.StartsWithOrdinal(rest, "|="))
				{
					return "|=";
				}
				else if (ch == '&' && TextHelper.StartsWithOrdinal(rest, "&="))
				{
					return "&=";
				}
			}
		}
		return "";
	}

	public static string RemoveSpaceAfterHash(string line)
	{
		// Each pass removes one space after '#', so "#   if" needs three passes.
		// ReplaceOutsideStrings changes every "# " in the line, not only the leading one.
		while (StringHelper.StartsWithAt(line, 0, "# ", true, true, true))
		{
			line = StringHelper.ReplaceOutsideStrings(line, "# ", "#", false, false, true);
		}
		return line;
	}

	/// <summary>
	/// Returns the operand just left of the operator at operatorIndex, from its first character up
	/// to, but not including, the operator. Spaces before the operator are kept, so callers trim.
	/// With precedence None, the level is inferred from the operator character. The operand then
	/// extends left over operators at that level or tighter through TryExtendLeft. For "x = a * b +
	/// c" with '+' at 10, the result is "a * b ".
	/// </summary>
	public static string GetLeftOperand(string text, int operatorIndex, OperatorPrecedence precedence = OperatorPrecedence.None)
	{
		// An operator at index 0 or before has nothing to its left.
		if (operatorIndex <= 0)
		{
			return "";
		}
		bool caretOperator = false;
		bool pipeOperator = false;
		char previous;
		string rest;
		if (precedence == OperatorPrecedence.None)
		{
			// An index past the end is treated as a postfix position, where only unary operators
			// extend the operand.
			if (operatorIndex >= text.Length)
			{
				precedence = OperatorPrecedence.UnaryOps;
			}
			else if (text[operatorIndex] == '*' || text[operatorIndex] == '/')
			{
				precedence = OperatorPrecedence.MultiplicativeOrHigher;
			}
			else if (text[operatorIndex] == '%')
			{
				if (App.IsVBSource)
				{
					precedence = OperatorPrecedence.VBModulusOrHigher;
				}
				else
				{
					precedence = OperatorPrecedence.MultiplicativeOrHigher;
				}
			}
			else if (App.IsVBSource && text[operatorIndex] == '\\')
			{
				precedence = OperatorPrecedence.VBIntegerDivisionOrHigher;
			}
			else if (App.IsVBTarget && text[operatorIndex] == '\\')
			{
				precedence = OperatorPrecedence.MultiplicativeOrHigher;
			}
			else if (text[operatorIndex] == '+' && (operatorIndex + 1 >= text.Length || text[operatorIndex + 1] != '+'))
			{
				precedence = OperatorPrecedence.AdditiveOrHigher;
			}
			else if (App.IsCpp && text[operatorIndex] == '-' && operatorIndex + 1 < text.Length && text[operatorIndex + 1] == '>')
			{
				// C++ "->" is member access, not subtraction; precedence stays None.
				precedence = OperatorPrecedence.None;
			}
			else if (text[operatorIndex] == '-' && (operatorIndex + 1 >= text.Length || text[operatorIndex + 1] != '-'))
			{
				precedence = OperatorPrecedence.AdditiveOrHigher;
			}
			else if (text[operatorIndex] == '&' && operatorIndex + 1 < text.Length)
			{
				precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
			}
			else if (text[operatorIndex] == '|' && operatorIndex + 1 < text.Length)
			{
				precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				if (App.IsVBTarget && (operatorIndex + 1 >= text.Length || text[operatorIndex + 1] != '|'))
				{
					// For a VB target a single '|' sets pipeOperator, which makes TryExtendLeft
					// refuse to cross "AndAlso".
					pipeOperator = true;
				}
			}
			else if (text[operatorIndex] == '^' && (operatorIndex + 1 >= text.Length || text[operatorIndex + 1] != '^'))
			{
				precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				// For a VB target a single '^' sets caretOperator, which makes TryExtendLeft
				// refuse to cross '|', "&&" and "||".
				caretOperator = App.IsVBTarget;
			}
			else if (text[operatorIndex] == '=' && operatorIndex + 1 < text.Length)
			{
				if (text[operatorIndex + 1] == '=')
				{
					precedence = OperatorPrecedence.EqualityOrHigher;
				}
				else
				{
					// A plain '=' uses the widest level, so the whole assignment target is taken.
					precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				}
			}
			else if (text[operatorIndex] == '!' && operatorIndex + 1 < text.Length && text[operatorIndex + 1] == '=')
			{
				precedence = OperatorPrecedence.EqualityOrHigher;
			}
			else if (text[operatorIndex] == '<' && operatorIndex + 1 < text.Length)
			{
				if (text[operatorIndex + 1] == '<')
				{
					precedence = OperatorPrecedence.BitShiftsOrHigher;
				}
				
				else if (App.IsVB && text[operatorIndex + 1] == '>')
				{
					precedence = OperatorPrecedence.EqualityOrHigher;
				}
				else
				{
					precedence = OperatorPrecedence.RelationalOrHigher;
				}
			}
			
			else if (text[operatorIndex] == '>' && operatorIndex + 1 < text.Length)
			{
				if (text[operatorIndex + 1] == '>')
				{
					precedence = OperatorPrecedence.BitShiftsOrHigher;
				}
				else
				{
					precedence = OperatorPrecedence.RelationalOrHigher;
				}
			}
			else if (App.IsVB)
			{
				// VB logical keywords: operatorIndex is expected at the start of the word, as
				// "And" or "Or".
				rest = text.Substring(operatorIndex);
				if (StringHelper.StartsWithAt(rest, 0, "And", false, false, true) || StringHelper.StartsWithAt(rest, 0, "Or", false, false, true))
				{
					precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				}
				else if (StringHelper.StartsWithAt(rest, 0, "AndAlso", false, false, true) || StringHelper.StartsWithAt(rest, 0, "OrElse", false, false, true))
				{
					precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				}
				else if (StringHelper.StartsWithAt(rest, 0, "Xor", false, false, true))
				{
					precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				}
			}
		}
		else if (App.IsVBTarget)
		{
			// With an explicit precedence only the VB caret and pipe flags still need to be worked
			// out.
			caretOperator = text[operatorIndex] == '^' && (operatorIndex + 1 >= text.Length || !(text[operatorIndex + 1] == '^'));
			pipeOperator = text[operatorIndex] == '|' && (operatorIndex + 1 >= text.Length || !(text[operatorIndex + 1] == '|'));
		}
		previous = StringHelper.PreviousNonSpaceChar(text, operatorIndex - 1);
		// The operand must end with a closing bracket, a digit, a quote, a letter, an underscore
		// or '>'; otherwise there is no left operand and "" is returned.
		if (previous == ')' || previous == ']' || previous == '}' || char.IsDigit(previous) || previous == '"' || previous == '\'' || IdentifierHelper.IsLetter(previous) || previous == '_' || previous == '>')
		{
			// Set when an identifier was read and no operator followed it to the left; another
			// word directly before it then ends the operand (e.g. the type in "int x").
			bool afterIdentifier = false;
			int pos = operatorIndex;
			int start = -1;
			char last = '\0';
			// Each pass consumes one token ending at the character `previous`, then looks at the
			// non-space character before it.
			while (true)
			{
				pos = text.LastIndexOf(previous, pos - 1);
				if (previous == ')')
				{
					pos = BracketHelper.FindOpening(text, pos);
					if (pos == -1)
					{
						return "";
					}
					// After a parenthesis group, an operator at the allowed level to its left
					// keeps the operand growing; otherwise last = '(' marks the group, so a name
					// before it is read as the called function.
					if (TryExtendLeft(text, precedence, caretOperator, pipeOperator, ref pos))
					{
						if (pos < 0)
						{
							start = 0;
							break;
						}
						last = text[pos];
					}
					else
					{
						last = '(';
					}
				}
				else if (previous == ']')
				{
					pos = BracketHelper.FindOpeningBackward(text, pos);
					if (pos == -1)
					{
						return "";
					}
					last = '[';
				}
				else if (previous == '}')
				{
					pos = BracketHelper.FindOpening(text, pos);
					if (pos == -1)
					{
						return "";
					}
					last = '{';
				}
				else if (previous == '.')
				{
					// A dot joins member-access parts, so the identifier before it is still part
					// of the operand.
					last = previous;
				}
				else if (App.IsCpp && previous == ':')
				{
					// C++ "::" is also a name joiner; a lone ':' ends the operand.
					if (pos - 1 > -1 && text[pos - 1] == ':')
					{
						last = ':';
						
						pos--;
					}
					else
					{
						start = pos + 1;
						break;
					}
				}
				else if (previous == '>')
				{
					// VB "<>" ends the operand. Arrows ("->", "=>") are walked through as joiners.
					// Otherwise a '>' that closes a generic group jumps to its '<', and a stray
					// '>' ends the operand.
					if (App.IsVB && pos - 1 > -1 && text[pos - 1] == '<')
					{
						start = pos + 1;
						break;
					}
					else if (App.IsCpp && pos - 1 > 0 && text[pos - 1] == '-')
					{
						last = '-';
						pos--;
					}
					else if (UsesThinArrow && pos - 1 > 0 && text[pos - 1] == '-')
					{
						last = '-';
						pos--;
					}
					else if (UsesFatArrow && pos - 1 > 0 && text[pos - 1] == '=')
					{
						last = '=';
						pos--;
					}
					else
					{
						int openAngle;
						if ((openAngle = BracketHelper.FindOpeningAngle(text, pos)) > -1)
						{
							pos = openAngle;
							last = '<';
						}
						else
						{
							start = pos + 1;
							break;
						}
					}
				}
				else if (IdentifierHelper.IsLetter(previous) || previous == '_' || char.IsDigit(previous))
				{
					string word = IdentifierHelper.GetIdentifierEndingAt(text, pos);
					if (char.IsDigit(previous) && word.Length > 0 && char.IsDigit(word[0]))
					{
						// Digits are read as a whole number literal, not as an identifier
						// fragment.
						word = NumberHelper.GetNumberEndingAt(text.Substring(0, pos + 1));
					}
					else if (last != '.' && last != 0 && last != '[')
					{
						if (!App.IsCpp || (last != ':' && last != '-'))
						{
							if (!App.IsCpp || last != '<' || (!(word == "static_cast") && !(word == "dynamic_cast")))
							{
								// A keyword reached through '(' or another joiner ends the
								// operand, unless it is a literal word, this, base or a type
								// keyword. start = pos + 2 skips the keyword's last character and
								// one space. For "return (a) + b" with '+' at 11, start is 7 and
								// the result is "(a) ".
								if (Keywords.IsKeyword(word) && word != Keywords.True && word != Keywords.False && word != Keywords.Null && word != Keywords.This && word != Keywords.Base && !Keywords.IsTypeKeyword(word))
								{
									start = pos + 2;
									break;
								}
							}
						}
					}
					// Moves pos back to the first character of the word.
					pos -= word.Length - 1;
					if (TryExtendLeft(text, precedence, caretOperator, pipeOperator, ref pos))
					{
						if (pos < 0)
						{
							start = 0;
							break;
						}
						last = text[pos];
					}
					else
					{
						afterIdentifier = true;
						last = text[pos];
					}
					// A word that begins with '.' or C++ "::" continues a qualified name, so a
					// word before it does not end the operand.
					if (word.Length > 0 && word[0] == '.')
					{
						afterIdentifier = false;
					}
					else if (App.IsCpp && word.Length > 2 && word.Substring(0, 2) == "::")
					{
						afterIdentifier = false;
					}
				}
				else if (previous == '"')
				{
					// A string literal becomes the operand's start unless an operator to its left
					// lets the operand extend.
					string literal = StringHelper.GetStringLiteralBackward(text.Substring(0, pos + 1));
					pos -= literal.Length - 1;
					if (TryExtendLeft(text, precedence, caretOperator, pipeOperator, ref pos))
					{
						if (pos > text.Length - 1)
						{
							start = text.Length - 1;
							break;
						}
						last = text[pos];
					}
					else
					{
						start = pos;
						break;
					}
				}
				else if (previous == '\'')
				{
					int charStart = StringHelper.FindCharLiteralStart(text, pos);
					if (charStart > -1)
					{
						pos = charStart;
						if (TryExtendLeft(text, precedence, caretOperator, pipeOperator, ref pos))
						{
							if (pos > text.Length - 1)
							{
								start = text.Length - 1;
								break;
							}
							last = text[pos];
						}
						else
						{
							start = charStart;
							break;
						}
					}
				}
				else
				{
					// Any other character ends the operand just after it, skipping at most one
					// space.
					start = pos + 1;
					if (text[start] != ' ')
					{
						break;
					}
					
					start++;
					break;
				}
				if (pos == 0)
				{
					start = pos;
					break;
				}
				previous = StringHelper.PreviousNonSpaceChar(text, pos - 1);
				// A zero character means nothing is left to the left, so the operand begins at
				// pos.
				if (previous == 0)
				{
					start = pos;
					break;
				}
				if (afterIdentifier)
				{
					if (IdentifierHelper.IsLetter(previous) || previous == '_')
					{
						// A `new` before a type name stays with it: for "x = new Foo() + y", start
						// moves from 8 back to 4, giving "new Foo() ".
						if (previous == 'w' && StringHelper.EndsWithAt(text, pos - 1, Keywords.New, true, true, true))
						{
							start = pos - 1 - Keywords.New.Length;
							break;
						}
						start = pos;
						break;
					}
					else if (previous == ')')
					{
						// Outside VB targets, a ')' before an identifier is taken as a cast and
						// kept: for "(int)x + 1" the result is "(int)x ". In VB targets only a
						// Function or Sub parameter list ends the operand here.
						if (!App.IsVBTarget)
						{
							afterIdentifier = false;
							continue;
						}
						int closeParen = text.LastIndexOf(')', pos - 1);
						if (closeParen <= -1)
						{
							afterIdentifier = false;
							continue;
						}
						int openParen = BracketHelper.FindOpening(text, closeParen);
						if (openParen <= -1 || (!StringHelper.EndsWithAt(text, openParen - 1, "Function", true, true, true) && !StringHelper.EndsWithAt(text, openParen - 1, "Sub", true, true, true)))
						{
							afterIdentifier = false;
							continue;
						}
						start = pos;
						break;
					}
					else if (previous == ']' || previous == '}' || previous == '>')
					{
						start = pos;
						break;
					}
					else
					{
						afterIdentifier = false;
					}
				}
			}
			if (start > -1)
			{
				// With no precedence, a leading parenthesis group followed by more than a member
				// access, an index or a call is dropped. For '?' in "(T) y ? a : b" on a non-VB
				// target, the result is " y ".
				if (text[start] == '(' && precedence == OperatorPrecedence.None)
				{
					string operand = text.Substring(start, operatorIndex - start);
					int closeParen = BracketHelper.FindClosing(operand, 0);
					
					if (closeParen > -1 && closeParen < operand.TrimEnd().Length - 1 && operand[closeParen + 1] != '.' && operand[closeParen + 1] != '[' && operand[closeParen + 1] != '(')
					{
						if (!App.IsCpp || operand[closeParen + 1] != ':')
						{
							if (!App.IsCpp || operand[closeParen + 1] != '-')
							{
								return operand.Substring(closeParen + 1);
							}
						}
					}
				}
				return text.Substring(start, operatorIndex - start);
			}
		}
		return "";
	}

	/// <summary>
	/// Returns the operand right of the operator at operatorIndex: the text from operatorIndex + 1
	/// through the operand's last character, so leading spaces are kept. An operatorIndex of -1
	/// reads from the start of the text. For "x = a * b + c", '*' at 6 gives " b", and the '=' at 2
	/// gives " a * b + c".
	/// </summary>
	public static string GetRightOperand(string text, int operatorIndex, OperatorPrecedence precedence = OperatorPrecedence.None)
	{
		if (operatorIndex == text.Length - 1)
		{
			return "";
		}
		bool caretOperator = false;
		bool pipeOperator = false;
		char next;
		int ternaryDepth;
		string preceding;
		if (precedence == OperatorPrecedence.None)
		{
			// Scanning from the start of the text (operatorIndex -1) reads one unary-level
			// operand, e.g. a whole call "foo(1)".
			if (operatorIndex < 0)
			{
				precedence = OperatorPrecedence.UnaryOps;
			}
			else if (text[operatorIndex] == '!' || text[operatorIndex] == '~')
			{
				precedence = OperatorPrecedence.UnaryOps;
			}
			else if (text[operatorIndex] == '*' || text[operatorIndex] == '/')
			{
				precedence = OperatorPrecedence.MultiplicativeOrHigher;
			}
			else if (text[operatorIndex] == '%')
			{
				if (App.IsVBSource)
				{
					precedence = OperatorPrecedence.VBModulusOrHigher;
				}
				else
				{
					precedence = OperatorPrecedence.MultiplicativeOrHigher;
				}
			}
			else if (App.IsVBSource && text[operatorIndex] == '\\')
			{
				precedence = OperatorPrecedence.VBIntegerDivisionOrHigher;
			}
			else if (App.IsVBTarget && text[operatorIndex] == '\\')
			{
				precedence = OperatorPrecedence.MultiplicativeOrHigher;
			}
			else if (text[operatorIndex] == '+' && (operatorIndex <= 0 || text[operatorIndex - 1] != '+'))
			{
				precedence = OperatorPrecedence.AdditiveOrHigher;
			}
			else if (text[operatorIndex] == '-' && (operatorIndex <= 0 || text[operatorIndex - 1] != '-'))
			{
				precedence = OperatorPrecedence.AdditiveOrHigher;
            }
			else if (text[operatorIndex] == '&' && operatorIndex > 0)
			{
				precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
			}
			else if (text[operatorIndex] == '|' && operatorIndex > 0)
			{
				precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				if (App.IsVBTarget && (operatorIndex <= 0 || text[operatorIndex - 1] != '|'))
				{
					pipeOperator = true;
				}
			}
			else if (text[operatorIndex] == '^' && (operatorIndex <= 0 || text[operatorIndex - 1] != '^'))
			{
				precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				caretOperator = App.IsVBTarget;
			}
			else if (text[operatorIndex] == '=' && operatorIndex > 0)
			{
				// An '=' is classified by the character before it: "<=" and ">=" are relational,
				// "==" and "!=" are equality, and a plain '=' is the widest level.
				if (text[operatorIndex - 1] == '<' || text[operatorIndex - 1] == '>')
				{
					precedence = OperatorPrecedence.RelationalOrHigher;
				}
				else if (text[operatorIndex - 1] == '=' || text[operatorIndex - 1] == '!')
				{
					precedence = OperatorPrecedence.EqualityOrHigher;
				}
				else
				{
					precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				}
			}
			else if (text[operatorIndex] == '<' && operatorIndex > 0)
			{
				if (text[operatorIndex - 1] == '<')
				{
					precedence = OperatorPrecedence.BitShiftsOrHigher;
				}
				else
				{
					precedence = OperatorPrecedence.RelationalOrHigher;
				}
			}
			else if (text[operatorIndex] == '>')
			{
				if (operatorIndex > 0 && text[operatorIndex - 1] == '>')
				{
					precedence = OperatorPrecedence.BitShiftsOrHigher;
				}
				
				else if (App.IsVB && operatorIndex > 0 && text[operatorIndex - 1] == '<')
				{
					precedence = OperatorPrecedence.EqualityOrHigher;
				}
				
				else if (App.IsCpp && operatorIndex > 0 && text[operatorIndex - 1] == '-')
				{
					precedence = OperatorPrecedence.None;
				}
				else
				{
					precedence = OperatorPrecedence.RelationalOrHigher;
				}
			}
			else if (App.IsVB)
			{
				// Unlike GetLeftOperand, the VB logical words here must end just before
				// operatorIndex.
				preceding = text.Substring(0, operatorIndex).TrimEnd();
				
				if (StringHelper.EndsWithAt(preceding, -1, "And", false, false, true) || StringHelper.EndsWithAt(preceding, -1, "Or", false, false, true))
				{
					precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				}
				
				else if (StringHelper.EndsWithAt(preceding, -1, "AndAlso", false, false, true) || StringHelper.EndsWithAt(preceding, -1, "OrElse", false, false, true))
				{
					precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				}
				else if (StringHelper.EndsWithAt(preceding, -1, "Xor", false, false, true))
				{
					precedence = OperatorPrecedence.BitwiseAndLogicalOrHigher;
				}
			}
		}
		else if (App.IsVBTarget)
		{
			caretOperator = text[operatorIndex] == '^' && (operatorIndex <= 0 || !(text[operatorIndex - 1] == '^'));
			pipeOperator = text[operatorIndex] == '|' && (operatorIndex <= 0 || !(text[operatorIndex - 1] == '|'));
		}
		
		next = StringHelper.NextNonSpaceChar(text, operatorIndex + 1);
		
		ternaryDepth = 0;
		// The operand must start with one of these characters, or "" is returned. '&' is allowed
		// in VB for &H, &O and &B literals and in C++ for address-of.
		if (next == '(' || next == '[' || next == '{' || char.IsDigit(next) || next == '.' || next == '-' || next == '!' || next == '~' || (App.IsVB && next == '&') || (App.IsCpp && next == '&') || next == '"' || next == '\'' || IdentifierHelper.IsLetter(next) || next == '@' || next == '_')
		{
			// inOfClause and afterGeneric stay true for one step after a VB Of group or a generic
			// angle group, so an identifier directly after the group ends the operand.
			bool inOfClause = false;
			bool afterGeneric = false;
			int pos = operatorIndex;
			int end = -1;
			char last = '\0';
			// Each pass consumes one token starting at `next`, may hop over an operator at the
			// allowed level through TryExtendRight, then reads the next non-space character.
			while (true)
			{
				bool ofClauseThisStep = false;
				bool genericThisStep = false;
				
				pos = text.IndexOf(next, pos + 1);
				
				int closeIndex;
				if (next == '(')
				{
					if (App.IsVB && StringHelper.StartsWithAt(text, pos, "(Of ", true, true, true))
					{
						inOfClause = true;
						ofClauseThisStep = true;
					}
					pos = BracketHelper.FindClosing(text, pos);
					if (pos == -1)
					{
						return "";
					}
					// For C# to VB, a query clause keyword after a ')' ends the operand at that
					// parenthesis.
					if (App.IsCSharpToVB && pos + 1 < text.Length)
					{
						string after = text.Substring(pos + 1).TrimStart();
						if (StringHelper.StartsWithAt(after, 0, "where", false, false, false) || StringHelper.StartsWithAt(after, 0, "select", false, false, false) || StringHelper.StartsWithAt(after, 0, "join", false, false, false) || StringHelper.StartsWithAt(after, 0, "group", false, false, false) || StringHelper.StartsWithAt(after, 0, "order by", false, false, false) || StringHelper.StartsWithAt(after, 0, "let", false, false, false))
						{
							end = pos;
							break;
						}
						else if (StringHelper.StartsWithAt(after, 0, "from", false, false, false))
						{
							// "from" ends the operand unless it opens a collection initializer
							// "from {".
							if (after.Length <= "from".Length || StringHelper.NextNonSpaceChar(after, "from".Length) != '{')
							{
								end = pos;
								break;
							}
						}
					}
					// After a group, TryExtendRight moves pos onto the last character of a
					// following allowed operator; last then holds that character for the checks of
					// the next token.
					if (TryExtendRight(text, precedence, caretOperator, pipeOperator, ref pos))
					{
						if (pos < text.Length)
						{
							last = text[pos];
						}
					}
					else
					{
						last = ')';
					}
				}
				else if (next == '[')
				{
					pos = BracketHelper.FindClosingSquare(text, pos);
					if (pos == -1)
					{
						return "";
					}
					if (TryExtendRight(text, precedence, caretOperator, pipeOperator, ref pos))
					{
						if (pos < text.Length)
						{
							last = text[pos];
						}
					}
					else
					{
						last = ']';
					}
				}
				else if (next == '{')
				{
					pos = BracketHelper.FindClosing(text, pos);
					if (pos == -1)
					{
						return "";
					}
					if (TryExtendRight(text, precedence, caretOperator, pipeOperator, ref pos))
					{
						if (pos < text.Length)
						{
							last = text[pos];
						}
					}
					else
					{
						last = '}';
					}
				}
				else if (next == '<' && (closeIndex = BracketHelper.FindClosingAngle(text, pos)) > -1)
				{
					last = '>';
					pos = closeIndex;
					afterGeneric = true;
					genericThisStep = true;
				}
				else if (last != 0 && next == '.')
				{
					last = next;
				}
				else if (last == 0 && (next == '-' || next == '+'))
				{
					last = next;
				}
				else if (last == 0 && (next == '!' || next == '~'))
				{
					last = next;
				}
				else if (IdentifierHelper.IsLetter(next) || next == '_' || (next == '@' && (last == 0 || last == '.')))
				{
					string rest = text.Substring(pos);
					// Leading new, await, throw new, AddressOf and TypeOf are stepped over so the
					// name after them is read as part of the same operand.
					if (TextHelper.StartsWithOrdinal(rest, Keywords.New + " "))
					{
						pos += (Keywords.New + " ").Length;
					}
					else if (App.IsVBSource && TextHelper.StartsWithIgnoreCase(rest, "Await "))
					{
						pos += "Await ".Length;
					}
					else if (App.IsVBToCSharp && TextHelper.StartsWithOrdinal(rest, "Await "))
					{
						pos += "Await ".Length;
					}
					else if ((App.IsCSharpToVB || App.IsCSharpSource) && TextHelper.StartsWithOrdinal(rest, "await "))
					{
						pos += "await ".Length;
					}
					else if (App.IsCSharpSource && TextHelper.StartsWithOrdinal(rest, "throw " + Keywords.New + " "))
					{
						pos += ("throw " + Keywords.New + " ").Length;
					}
					else if (App.IsVB && (TextHelper.StartsWithOrdinal(rest, "From {") || TextHelper.StartsWithOrdinal(rest, "From{")))
					{
						// A VB "From {...}" or "With {...}" initializer ends the operand at its
						// closing brace.
						int openBrace = text.IndexOf('{', pos);
						
						int closeBrace = BracketHelper.FindClosing(text, openBrace);
						if (closeBrace > -1)
						{
							end = closeBrace;
							break;
						}
					}
					else if (App.IsVB && (TextHelper.StartsWithOrdinal(rest, "With {") || TextHelper.StartsWithOrdinal(rest, "With{")))
					{
						int openBrace = text.IndexOf('{', pos);
						
						int closeBrace = BracketHelper.FindClosing(text, openBrace);
						if (closeBrace > -1)
						{
							end = closeBrace;
							break;
						}
					}
					else if (App.IsVB && TextHelper.StartsWithOrdinal(rest, "AddressOf "))
					{
						pos += "AddressOf ".Length;
					}
					else if (App.IsVB && TextHelper.StartsWithOrdinal(rest, "TypeOf "))
					{
						pos += "TypeOf ".Length;
					}
					else if (last == ']' || (afterGeneric && last == '>') || (inOfClause && last == ')'))
					{
						end = pos - 1;
						if (text[end] == ' ')
						{
							end--;
						}
						break;
                    }
					string name = IdentifierHelper.GetQualifiedIdentifierAt(text, pos);
					if (last == ')')
					{
						// A keyword after ')' (other than literals, this or base) starts a new
						// clause, so the operand ends at the ')'.
						if (Keywords.IsKeyword(name) && name != Keywords.True && name != Keywords.False && name != Keywords.Null && name != Keywords.This && name != Keywords.Base)
						{
							end = pos - 1;
							if (text[end] == ' ')
							{
								end--;
							}
							break;
						}
						else if (App.IsCSharpToVB || App.IsVBToCSharp)
						{
							int fromIndex = StringHelper.IndexOfWord(text, "from", 0, true);
							if (fromIndex == -1)
							{
								fromIndex = StringHelper.IndexOfWord(text, "From", 0, true);
							}
							// Inside a from-query, query keywords and operators after ')' also end
							// the operand.
							if (fromIndex > -1 && fromIndex < pos)
							{
								if (StringHelper.StartsWithAt(text, pos, "orderby", true, false, true) || StringHelper.StartsWithAt(text, pos, "Order By", true, false, true) || Keywords.IsQueryKeyword(name) || Keywords.IsQueryOperator(name))
								{
									end = pos - 1;
									if (text[end] == ' ')
									{
										end--;
									}
									break;
								}
							}
						}
					}
					
					// Moves pos onto the last character of the name just read.
					pos += name.Length - 1;
					
					if (pos + 1 < text.Length)
					{
						// Generic arguments after a name, as in "List<int>", are taken into the
						// operand. In VB an immediately closed "<>" is the inequality operator and
						// is not taken.
						if (StringHelper.NextNonSpaceChar(text, pos + 1) == '<')
						{
							int openAngle = text.IndexOf('<', pos + 1);
							
							if (App.IsVB)
							{
								if (openAngle + 1 >= text.Length || StringHelper.NextNonSpaceChar(text, openAngle + 1) != '>')
								{
									closeIndex = BracketHelper.FindClosingAngle(text, openAngle);
									
									if (closeIndex > -1)
									{
										pos = closeIndex;
										
										last = '>';
									}
								}
							}
							else
							{
								closeIndex = BracketHelper.FindClosingAngle(text, openAngle);
								
								if (closeIndex > -1)
								{
									pos = closeIndex;
									
									last = '>';
								}
							}
						}
						else
						{
							rest = text.Substring(pos + 1).TrimStart();
							// A VB object initializer "Foo With {...}" ends the operand at its
							// closing brace.
							if (App.IsVB)
							{
								if (TextHelper.StartsWithOrdinal(rest, "With {") || TextHelper.StartsWithOrdinal(rest, "With{"))
								{
									int openBrace = text.IndexOf('{', pos);
									
									int closeBrace = BracketHelper.FindClosing(text, openBrace);
									if (closeBrace > -1)
									{
										end = closeBrace;
										break;
                                    }
								}
							}
						}
					}
					if (TryExtendRight(text, precedence, caretOperator, pipeOperator, ref pos))
					{
						if (pos < text.Length)
						{
							last = text[pos];
						}
					}
					else if (pos + 1 < text.Length)
					{
						char following = StringHelper.NextNonSpaceChar(text, pos + 1);
						// When no precedence applies (as after C++ "->"), a '&' or '*' after a
						// name ends the operand.
						if (App.IsCpp && precedence == OperatorPrecedence.None)
						{
							if (following == '&' || following == '*')
							{
								end = pos;
								break;
							}
						}
						// Two identifiers in a row with no operator between them end the operand
						// at the first.
						if (IdentifierHelper.IsIdentifierStart(following))
						{
							end = pos;
							break;
						}
						
						last = text[pos];
					}
				}
				else if (next == '0' && pos < text.Length - 1 && char.ToUpper(text[pos + 1]) == 'X')
				{
					// Hex literals such as "0x1F" are consumed whole.
					pos += NumberHelper.GetHexLiteralLength(text.Substring(pos)) - 1;
					
					if (pos + 1 < text.Length && text[pos + 1] == '.')
					{
						last = text[pos];
						
						next = '.';
						continue;
					}
					
					// When a '?' follows at the widest level, or a ternary is open, the loop goes
					// on to the '?' and ':' handling instead of stopping here.
					bool pendingTernary = pos + 1 < text.Length && (ternaryDepth > 0 || (precedence == OperatorPrecedence.BitwiseAndLogicalOrHigher && StringHelper.NextNonSpaceChar(text, pos + 1) == '?'));
					if (!pendingTernary)
					{
						if (TryExtendRight(text, precedence, caretOperator, pipeOperator, ref pos))
						{
							if (pos < text.Length)
							{
								last = text[pos];
							}
						}
						else
						{
							end = pos;
							break;
						}
					}
				}
				
				else if ((App.IsVB || App.IsCpp) && next == '&' && pos + 1 < text.Length && text[pos + 1] != '&')
				{
					// VB '&' either starts a numeric literal or is string concatenation;
					// concatenation ends the operand before it.
					bool isVbNumber = false;
					if (App.IsVB)
					{
						int length;
						if (char.ToUpper(text[pos + 1]) == 'H')
						{
							length = NumberHelper.GetVBHexLiteralLength(text.Substring(pos));
						}
						else if (char.ToUpper(text[pos + 1]) == 'O')
						{
							length = NumberHelper.GetVBOctalLiteralLength(text.Substring(pos));
						}
						else if (char.ToUpper(text[pos + 1]) == 'B')
						{
							length = NumberHelper.GetVBBinaryLiteralLength(text.Substring(pos));
						}
						else
						{
							length = -1;
						}
						if (length <= 0)
						{
							if (!App.IsCpp)
							{
								end = pos - 1;
								if (text[end] == ' ')
								{
									end--;
								}
								break;
							}
						}
						else
						{
							isVbNumber = true;
							
							pos += length - 1;
							
							if (pos + 1 < text.Length && text[pos + 1] == '.')
							{
								last = text[pos];
								
								next = '.';
								continue;
							}
							
							if (pos + 1 >= text.Length || (ternaryDepth <= 0 && (precedence != OperatorPrecedence.BitwiseAndLogicalOrHigher || StringHelper.NextNonSpaceChar(text, pos + 1) != '?')))
							{
								if (TryExtendRight(text, precedence, caretOperator, pipeOperator, ref pos))
								{
									if (pos < text.Length)
									{
										last = text[pos];
									}
								}
								else
								{
									end = pos;
									break;
								}
							}
						}
					}
					if (App.IsCpp && !isVbNumber)
					{
						string name = IdentifierHelper.GetQualifiedIdentifierAt(text, pos + 1);
						// A C++ '&' is taken as address-of when it directly follows the operator,
						// is separated from it by one space, or the following name is a known
						// variable.
						if (name.Length > 0 && (pos == operatorIndex + 1 || text.Substring(operatorIndex + 1, pos - operatorIndex - 1) == " " || ConversionContext.Symbols.IsVariable(name)))
						{
							if (pos < text.Length)
							{
								last = text[pos];
							}
							
							pos++;
						}
						else
						{
							if (pos == 0)
							{
								return "";
							}
							
							end = pos - 1;
							if (text[end] == ' ')
							{
								end--;
							}
							break;
						}
					}
				}
				else if (char.IsDigit(next) || (last == 0 && next == '.') || ((next == '-' || next == '+') && (last == 0 || last == '=' || last == '<' || last == '>')))
				{
					// A '.' that does not begin a number is member access with nothing before it;
					// the operand ends before it.
					if (next == '.' && !NumberHelper.IsNumber(GetRightOperand(text, pos)))
					{
						end = pos - 1;
						break;
					}
					pos += NumberHelper.GetNumberAt(text.Substring(pos)).Length - 1;
					// A number followed by '.' continues as a member access on the literal.
					if (pos + 1 < text.Length && text[pos + 1] == '.')
					{
						next = '.';
						last = text[pos];
						continue;
					}
					
					bool pendingTernary = pos + 1 < text.Length && (ternaryDepth > 0 || (precedence == OperatorPrecedence.BitwiseAndLogicalOrHigher && StringHelper.NextNonSpaceChar(text, pos + 1) == '?'));
					if (!pendingTernary)
					{
						if (TryExtendRight(text, precedence, caretOperator, pipeOperator, ref pos))
						{
							if (pos < text.Length)
							{
								last = text[pos];
							}
						}
						else
						{
							end = pos;
							break;
						}
					}
				}
				else if (next == '"')
				{
					pos += StringHelper.GetStringLiteral(text.Substring(pos)).Length - 1;
					bool continues = false;
					if (pos + 1 < text.Length)
					{
						// A VB character literal has a 'c' suffix after its closing quote, which
						// is consumed with the literal.
						if (App.IsVB && char.ToUpper(text[pos + 1]) == 'C')
						{
							pos++;
						}
						
						if (pos + 1 < text.Length)
						{
							// A literal continues through a following member access, index or VB
							// call, an open ternary, or an allowed operator; otherwise the operand
							// ends at its closing quote.
							if (text[pos + 1] == '.')
							{
								continues = true;
							}
							
							else if (App.IsVB && text[pos + 1] == '(')
							{
								continues = true;
							}
							else if (text[pos + 1] == '[')
							{
								continues = true;
							}
							
							else if (ternaryDepth > 0)
							{
								continues = true;
							}
							
							else if (precedence == OperatorPrecedence.BitwiseAndLogicalOrHigher && StringHelper.NextNonSpaceChar(text, pos + 1) == '?')
							{
								continues = true;
							}
							
							else if (TryExtendRight(text, precedence, caretOperator, pipeOperator, ref pos))
							{
								continues = true;
							}
						}
					}
					if (continues)
					{
						if (pos < text.Length)
						{
							last = text[pos];
						}
					}
					else
					{
						end = pos;
						break;
					}
				}
				else if (next == '\'')
				{
					int charEnd = StringHelper.FindCharLiteralEnd(text, pos);
					if (charEnd > -1)
					{
						pos = charEnd;
						if (pos + 1 < text.Length && text[pos + 1] == '.')
						{
							next = '.';
							
							last = text[pos];
							continue;
						}
						
						bool pendingTernary = pos + 1 < text.Length && (ternaryDepth > 0 || (precedence == OperatorPrecedence.BitwiseAndLogicalOrHigher && StringHelper.NextNonSpaceChar(text, pos + 1) == '?'));
						if (!pendingTernary)
						{
							if (TryExtendRight(text, precedence, caretOperator, pipeOperator, ref pos))
							{
								if (pos < text.Length)
								{
									last = text[pos];
								}
							}
							else
							{
								end = pos;
								break;
							}
						}
					}
				}
				else if (next == '?' && precedence == OperatorPrecedence.BitwiseAndLogicalOrHigher)
				{
					ternaryDepth++;
					pos = text.IndexOf('?', pos);
					if (pos < text.Length)
					{
						last = text[pos];
					}
				}
				else if (next == ':' && ternaryDepth > 0)
				{
					ternaryDepth--;
					pos = text.IndexOf(':', pos);
					if (pos < text.Length)
					{
						last = text[pos];
					}
				}
				else if (App.IsCpp && next == ':' && pos + 1 < text.Length && text[pos + 1] == ':')
				{
					last = ':';
					
					pos++;
				}
				else if (App.IsCpp && next == '-' && pos + 1 < text.Length && text[pos + 1] == '>')
				{
					last = '>';
					
					pos++;
				}
				else if (UsesThinArrow && next == '-' && pos + 1 < text.Length && text[pos + 1] == '>')
				{
					last = '>';
					
					pos++;
				}
				else if (UsesFatArrow && next == '=' && pos + 1 < text.Length && text[pos + 1] == '>')
				{
					last = '>';
					
					pos++;
				}
				else
				{
					// Any other character ends the operand before it, trimming one space.
					end = pos - 1;
					if (text[end] == ' ')
					{
						end--;
					}
					break;
				}
				// Reaching the last character makes it the operand's end.
				if (pos >= text.Length - 1)
				{
					end = text.Length - 1;
					break;
				}
				// The Of-group and generic flags last only for the step right after their group.
				if (!ofClauseThisStep)
				{
					inOfClause = false;
				}
				
				if (!genericThisStep)
				{
					afterGeneric = false;
				}
				next = StringHelper.NextNonSpaceChar(text, pos + 1);
				
				// A zero character means nothing but spaces remains, so the operand ends at pos.
				if (next == 0)
				{
					end = pos;
					break;
				}
			}
			if (end > -1)
			{
				return text.Substring(operatorIndex + 1, end - operatorIndex);
			}
		}
		return "";
	}

	/// <summary>
	/// Language pairs in which "=&gt;" must be treated as one token, not '=' followed by '&gt;'.
	/// </summary>
	private static bool UsesFatArrow
	{
		get
		{
			return App.IsCSharp || App.IsJavaToCSharp || App.IsCppToCSharp || App.IsCSharpToPython;
		}
	}

	/// <summary>
	/// Language pairs in which "-&gt;" must be treated as one token, not '-' followed by '&gt;'.
	/// </summary>
	private static bool UsesThinArrow
	{
		get
		{
			return App.IsCSharpToJava || App.IsCppToJava;
		}
	}

	/// <summary>
	/// If the text after index, once spaces are skipped, starts with an operator at or tighter than
	/// precedence, moves index onto that operator's last character and returns true. For "a * b +
	/// c" with index 0 and the additive level, index becomes 2. Returns false for None or unknown
	/// levels and at the end of text.
	/// </summary>
	private static bool TryExtendRight(string text, OperatorPrecedence precedence, bool caretOperator, bool pipeOperator, ref int index)
	{
		if (precedence == OperatorPrecedence.None)
		{
			return false;
		}
		if (index + 1 < text.Length)
		{
			List<string> operators = GetOperators(precedence);
			if (operators != null)
			{
				string rest = text.Substring(index + 1).TrimStart();
				foreach (string op in operators)
				{
					if (StringHelper.StartsWithAt(rest, 0, op, false, false, true))
					{
						// The VB caret and pipe flags stop the operand from crossing looser
						// logical operators that are listed at the same level.
						if (caretOperator)
						{
							if (op == "|" || op == "&&")
							{
								continue;
							}
							
							else if (op == "||")
							{
								continue;
							}
						}
						
						else if (pipeOperator && op == "AndAlso")
						{
							continue;
						}
						
						
						// These empty branches reject a listed operator that is only the start of
						// a longer token, such as "*=", "<=", "->", "=>", "&&" or "not in". The
						// foreach then tries the remaining operators.
						if (op == "!" && TextHelper.StartsWithOrdinal(rest, "!="))
						{
						}
						else if (op == "*" && TextHelper.StartsWithOrdinal(rest, "*="))
						{
						}
						else if (op == "/" && TextHelper.StartsWithOrdinal(rest, "/="))
						{
						}
						else if (op == "\\" && App.IsVB && TextHelper.StartsWithOrdinal(rest, "\\="))
						{
						}
						else if (op == "%" && TextHelper.StartsWithOrdinal(rest, "%="))
						{
						}
						else if (op == "+" && (TextHelper.StartsWithOrdinal(rest, "++") || TextHelper.StartsWithOrdinal(rest, "+=")))
						{
						}
						else if (op == "=" && UsesFatArrow && TextHelper.StartsWithOrdinal(rest, "=>"))
						{
						}
						else if (op == "-" && UsesThinArrow && TextHelper.StartsWithOrdinal(rest, "->"))
						{
						}
						else if (op == "-" && (TextHelper.StartsWithOrdinal(rest, "--") || TextHelper.StartsWithOrdinal(rest, "-=")))
						{
						}
						else if (op == "<" && (TextHelper.StartsWithOrdinal(rest, "<<") || TextHelper.StartsWithOrdinal(rest, "<=")))
						{
						}
						else if (op == "<" && App.IsVBSource && TextHelper.StartsWithOrdinal(rest, "<>"))
						{
						}
						else if (op == ">" && (TextHelper.StartsWithOrdinal(rest, ">>") || TextHelper.StartsWithOrdinal(rest, ">=")))
						{
						}
						else if (op == "&" && (TextHelper.StartsWithOrdinal(rest, "&=") || TextHelper.StartsWithOrdinal(rest, "&&")))
						{
						}
						else if (op == "|" && (TextHelper.StartsWithOrdinal(rest, "|=") || TextHelper.StartsWithOrdinal(rest, "||")))
						{
						}
						else if (op == "^" && TextHelper.StartsWithOrdinal(rest, "^="))
						{
						}
						else if (op == "=" && TextHelper.StartsWithOrdinal(rest, "=="))
						{
						}
						else if (op == "not" && App.IsPythonTarget && TextHelper.StartsWithOrdinal(rest, "not in"))
						{
						}
						else if (op == "is" && App.IsPythonTarget && TextHelper.StartsWithOrdinal(rest, "is not"))
						{
						}
						else
						{
							// Finds the operator again in the original text after index and points
							// index at its last character.
							int operatorStart = TextHelper.IndexOfOrdinal(text, op, index + 1);
							index = operatorStart + op.Length - 1;
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Mirror of TryExtendRight: if the text before index, trimmed, ends with an allowed operator,
	/// moves index onto the operator's first character and returns true.
	/// </summary>
	private static bool TryExtendLeft(string text, OperatorPrecedence precedence, bool caretOperator, bool pipeOperator, ref int index)
	{
		if (precedence == OperatorPrecedence.None)
		{
			return false;
		}
		
		if (index > 0)
		{
			List<string> operators = GetOperators(precedence);
			if (operators != null)
			{
				string before = text.Substring(0, index).TrimEnd();
				foreach (string op in operators)
				{
					if (StringHelper.EndsWithAt(before, -1, op, false, false, true))
					{
						if (caretOperator)
						{
							if (op == "|" || op == "&&")
							{
								continue;
							}
							if (op == "||")
							{
								continue;
							}
						}
						else if (pipeOperator && op == "AndAlso")
						{
							continue;
						}
						// A trailing '=' that belongs to a compound assignment or a comparison is
						// not a plain '='.
						if (op == "=")
						{
							if (TextHelper.EndsWithOrdinal(before, "!=") || TextHelper.EndsWithOrdinal(before, "+=") || TextHelper.EndsWithOrdinal(before, "-=") || TextHelper.EndsWithOrdinal(before, "*=") || TextHelper.EndsWithOrdinal(before, "/=") || App.IsVB && TextHelper.EndsWithOrdinal(before, "\\=") || TextHelper.EndsWithOrdinal(before, "&=") || TextHelper.EndsWithOrdinal(before, "|=") || TextHelper.EndsWithOrdinal(before, "^=") || TextHelper.EndsWithOrdinal(before, "<=") || TextHelper.EndsWithOrdinal(before, ">=") || TextHelper.EndsWithOrdinal(before, "%="))
							{
								continue;
							}
						}
						
						else if (op == "+" && TextHelper.EndsWithOrdinal(before, "++") || op == "-" && TextHelper.EndsWithOrdinal(before, "--") || op == "<" && TextHelper.EndsWithOrdinal(before, "<<") || op == ">" && TextHelper.EndsWithOrdinal(before, ">>") || op == ">" && UsesFatArrow && TextHelper.EndsWithOrdinal(before, "=>") || op == ">" && UsesThinArrow && TextHelper.EndsWithOrdinal(before, "->") || op == ">" && App.IsVBSource && TextHelper.EndsWithOrdinal(before, "<>") || op == ">" && BracketHelper.FindOpeningAngle(before, before.Length - 1) > -1 || op == "&" && TextHelper.EndsWithOrdinal(before, "&&") || op == "|" && TextHelper.EndsWithOrdinal(before, "||") || op == "not" && App.IsPythonTarget && TextHelper.EndsWithOrdinal(before, "is not") || op == "in" && App.IsPythonTarget && TextHelper.EndsWithOrdinal(before, "not in"))
						{
							continue;
						}
						else if (op == "Not" && App.IsVB)
						{
							if (TextHelper.EndsWithOrdinal(before, "OrElse Not"))
							{
								index = TextHelper.LastIndexOfOrdinal(text, "OrElse Not", index);
								
								return true;
                            }
							else if (TextHelper.EndsWithOrdinal(before, "Or Not"))
							{
								index = TextHelper.LastIndexOfOrdinal(text, "Or Not", index);
								
								return true;
                            }
							else if (TextHelper.EndsWithOrdinal(before, "AndAlso Not"))
							{
								index = TextHelper.LastIndexOfOrdinal(text, "AndAlso Not", index);
								
								return true;
							}
							else if (TextHelper.EndsWithOrdinal(before, "And Not"))
							{
								index = TextHelper.LastIndexOfOrdinal(text, "And Not", index);
								
								return true;
							}
						}
						int operatorStart = TextHelper.LastIndexOfOrdinal(text, op, index);
						// For C++ targets, a '*' after a template type such as "vector<int>*" is a
						// pointer declarator, not multiplication, so it is not crossed.
						if (App.IsCppTarget && op == "*")
						{
							string beforeOperator = text.Substring(0, operatorStart).TrimEnd();
							if (TextHelper.EndsWithChar(beforeOperator, '>'))
							{
								int openAngle = BracketHelper.FindOpeningAngle(beforeOperator, beforeOperator.Length - 1);
								if (openAngle > -1 && openAngle > 0 && IdentifierHelper.IsIdentifier(beforeOperator.Substring(0, openAngle).TrimEnd()))
								{
									continue;
								}
							}
						}
						index = operatorStart;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	/// <summary>
	/// Maps a precedence level to its cumulative operator list. None and unknown levels give null,
	/// which the extenders treat as "cannot extend".
	/// </summary>
	private static List<string> GetOperators(OperatorPrecedence precedence)
	{
		switch (precedence)
		{
			case OperatorPrecedence.UnaryOps:
			return unaryOperators;
			case OperatorPrecedence.MultiplicativeOrHigher:
			return multiplicativeOperators;
			case OperatorPrecedence.VBIntegerDivisionOrHigher:
			return vbIntegerDivisionOperators;
			case OperatorPrecedence.VBModulusOrHigher:
			return vbModulusOperators;
			case OperatorPrecedence.AdditiveOrHigher:
			return additiveOperators;
			case OperatorPrecedence.BitShiftsOrHigher:
			return shiftOperators;
			case OperatorPrecedence.RelationalOrHigher:
			return relationalOperators;
			case OperatorPrecedence.EqualityOrHigher:
			return equalityOperators;
			case OperatorPrecedence.BitwiseAndLogicalOrHigher:
			return logicalOperators;
			default:
			return null;
		}
	}

	/// <summary>
	/// True for simple declarations "Type name", "Type name = ..." and "Type name, ...", including
	/// array brackets on the type or on the name. For "int count = 0;" the initializer is cut,
	/// leaving "int count", where the type "int" ends exactly at the first space.
	/// </summary>
	public static bool IsSimpleDeclaration(string line)
	{
		line = line.Trim().TrimEnd(';', ' ');
		if (StringHelper.StartsWithAt(line, 0, "return", false, false, true) || StringHelper.StartsWithAt(line, 0, "throw", false, false, true))
		{
			return false;
		}
		if (TextHelper.StartsWithOrdinal(line, "break ") || TextHelper.StartsWithOrdinal(line, "continue ") || TextHelper.StartsWithOrdinal(line, "case ") || App.IsCppTarget && StringHelper.StartsWithAt(line, 0, "delete", true, false, true))
		{
			return false;
		}
		DeclarationHelper.Normalize(ref line);
		// Java transient and final modifiers are removed from the front before the type is read.
		if (StringHelper.IndexOfWord(line, "transient", 0, true) == 0)
		{
			line = line.Substring("transient".Length + 1);
		}
		if (StringHelper.IndexOfWord(line, "final", 0, true) == 0)
		{
			line = line.Substring("final".Length + 1);
		}
		int equalsIndex = StringHelper.IndexOfOutsideStrings(line, '=', 0);
		if (equalsIndex > -1 && !BracketHelper.IsInside(line, equalsIndex, BracketType.Round))
		{
			// Only an '=' outside round brackets starts an initializer, so defaults inside a call
			// are kept.
			line = line.Substring(0, equalsIndex).TrimEnd();
		}
		bool hasArraySuffix;
		string arraySuffix;
		// Brackets after the name move onto the type: Java "int values[]" becomes "int[] values".
		if (TextHelper.EndsWithChar(line, ']'))
		{
			int openBracket = BracketHelper.FindOpeningBackward(line, line.Length - 1);
			hasArraySuffix = true;
			arraySuffix = line.Substring(openBracket).Trim();
			line = line.Substring(0, openBracket).TrimEnd();
		}
		else
		{
			hasArraySuffix = false;
			arraySuffix = "";
		}
		string identifier = IdentifierHelper.GetQualifiedIdentifierAt(line, 0);
		if (identifier.Length == 0)
		{
			return false;
		}
		string typeName;
		int spaceIndex;
		if (hasArraySuffix)
		{
			typeName = identifier + arraySuffix;
			
			line = StringHelper.ReplaceOutsideStrings(line, identifier, typeName, false, false, true);
			
			spaceIndex = StringHelper.IndexOfOutsideStrings(line, ' ', 0);
		}
		else if (StringHelper.NextNonSpaceChar(line, identifier.Length) == '[')
		{
			int openBracket = line.IndexOf('[');
			
			int closeBracket = BracketHelper.FindClosingSquare(line, openBracket);
			
			if (closeBracket > -1)
			{
				typeName = line.Substring(0, 1 + closeBracket);
				
				spaceIndex = StringHelper.IndexOfOutsideStrings(line, ' ', closeBracket);
			}
			else
			{
				return false;
			}
		}
		else
		{
			typeName = identifier;
			spaceIndex = StringHelper.IndexOfOutsideStrings(line, ' ', 0);
		}
		// The first space must come right after the type, so types containing spaces do not
		// qualify.
		if (spaceIndex != typeName.Length)
		{
			return false;
		}
		string variable = IdentifierHelper.GetIdentifierAt(line, spaceIndex + 1);
		if (StringHelper.IndexOfOutsideStrings(line, ' ', spaceIndex + 1) == -1)
		{
			if (line == typeName + " " + variable)
			{
				return true;
			}
			if (TextHelper.StartsWithOrdinal(line, typeName + " " + variable + ","))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		if (TextHelper.StartsWithOrdinal(line, typeName + " " + variable + " ="))
		{
			return true;
		}
		else if (TextHelper.StartsWithOrdinal(line, typeName + " " + variable + ",") || TextHelper.StartsWithOrdinal(line, typeName + " " + variable + " ,"))
		{
			return true;
		}
		else
		{
			return false;
        }
	}
	/// <summary>
	/// Decides whether a C++ line declares a variable, and reports rvalue-reference and
	/// member-pointer declarators through the out flags. A line without ';' counts only as a lambda
	/// bound with "=[" whose header ends in ')', ']', ")mutable" or ")-&gt;".
	/// </summary>
	public static bool IsCppDeclaration(string line, out bool isMemberPointer, out bool isRvalueReference)
	{
		isMemberPointer = false;
		
		isRvalueReference = false;
		
		line = line.Trim();
		if (!TextHelper.EndsWithChar(line, ';'))
		{
			string compact = TextHelper.RemoveWhitespace(line);
			if (StringHelper.IndexOfOutsideStrings(compact, "=[", 0, false, true) > -1)
			{
				if (TextHelper.EndsWithChar(line, ')') || TextHelper.EndsWithChar(line, ']') || TextHelper.EndsWithOrdinal(compact, ")mutable") || TextHelper.IndexOfOrdinal(compact, ")->") > -1)
				{
					return true;
				}
			}
			return false;
		}
		
		if (TextHelper.StartsWithOrdinal(line, "return "))
		{
			return false;
		}
		else if (line == "return" || line == "return;")
		{
			return false;
		}
		else if (TextHelper.StartsWithOrdinal(line, "goto ") || TextHelper.StartsWithOrdinal(line, "throw ") || TextHelper.StartsWithOrdinal(line, "else "))
		{
			return false;
		}
		else if (App.IsCppToCSharp && TextHelper.StartsWithOrdinal(line, "assert "))
		{
			return false;
		}
		else if (StringHelper.StartsWithAt(line, 0, "for", false, false, true))
		{
			return false;
		}
		else if (StringHelper.StartsWithAt(line, 0, "delete", false, false, true))
		{
			return false;
		}
		
		
		DeclarationHelper.Normalize(ref line);
		if (StringHelper.StartsWithAt(line, 0, "decltype(", true, true, true))
		{
			return true;
		}
		// A line that is one operand read from the start, such as "foo(1);", is a plain expression
		// statement. For "int x;" the operand is only "int", so the checks go on.
		if (line.TrimEnd(new char[] { ';' }) == GetRightOperand(line, -1, OperatorPrecedence.None))
		{
			return false;
		}
		CppTypeHelper.RemoveTemplateDeclaration(ref line);
		if (!App.IsVBTarget && StringHelper.StartsWithAt(line, 0, "static ", true, true, true))
		{
			line = line.Substring("static".Length).TrimStart();
		}
		// "const name = ..." with no separate type counts as a declaration.
		if (StringHelper.StartsWithAt(line, 0, "const", false, false, true))
		{
			string constName = IdentifierHelper.GetQualifiedIdentifierAt(line, "const".Length);
			if (TextHelper.StartsWithOrdinal(TextHelper.RemoveWhitespace(line), "const" + constName + "="))
			{
				return true;
			}
		}
		if (TextHelper.StartsWithChar(line, '*') || TextHelper.StartsWithChar(line, '&'))
		{
			return false;
		}
		if (StringHelper.StartsWithAt(line, 0, "void", false, false, true))
		{
			return false;
		}
		// Calling conventions, const, qualifiers, volatile, macros, extern and constexpr are
		// removed so that only "Type declarator" is left.
		CppTypeHelper.RemoveCallingConvention(ref line);
		CppTypeHelper.RemoveConst(ref line, false);
		CppTypeHelper.RemoveQualifiers(ref line, false, false);
		line = StringHelper.ReplaceWord(line, "volatile ", "", false, true);
		CppTypeHelper.RemoveMacros(ref line);
		line = StringHelper.ReplaceWord(line, "extern ", "", false, true);
		line = StringHelper.ReplaceWord(line, "constexpr ", "", false, true);
		if (App.IsVBTarget)
		{
			line = StringHelper.ReplaceWord(line, "static ", "", false, true);
		}
		
		string typeName = IdentifierHelper.GetQualifiedIdentifierAt(line, 0);
		if (typeName == "decltype" && StringHelper.NextNonSpaceChar(line, typeName.Length) == '(')
		{
			return true;
		}
		
		string declaredType;
		int spaceIndex;
		// An array type written before the name, as in "int[] x" or "int*[] x", needs an
		// identifier after the closing bracket.
		if (StringHelper.NextNonSpaceChar(line, typeName.Length) == '[' || TextHelper.StartsWithOrdinal(TextHelper.RemoveWhitespace(line.Substring(typeName.Length)), "*["))
		{
			int openBracket = line.IndexOf('[');
			int closeBracket = BracketHelper.FindClosingSquare(line, openBracket);
			if (closeBracket > -1)
			{
				if (!IdentifierHelper.IsIdentifierStart(StringHelper.NextNonSpaceChar(line, closeBracket + 1)))
				{
					return false;
				}
				spaceIndex = StringHelper.IndexOfOutsideStrings(line, ' ', closeBracket);
				declaredType = typeName;
			}
			else
			{
				return false;
			}
		}
		else
		{
			if (typeName.Length + 1 < line.Length)
			{
				// "int* p" becomes "int * p" so that the first space falls directly after the type
				// name.
				if (line[typeName.Length] == '&' || line[typeName.Length] == '*')
				{
					line = line.Insert(typeName.Length, " ");
				}
			}
			spaceIndex = StringHelper.IndexOfOutsideStrings(line, ' ', 0);
			declaredType = typeName;
			if (spaceIndex != declaredType.Length)
			{
				return false;
			}
		}
		string declarator = line.Substring(spaceIndex + 1).Trim();
		if (TextHelper.StartsWithOrdinal(declarator, "&&"))
		{
			isRvalueReference = true;
			return true;
		}
		if (TextHelper.IndexOfOrdinal(declarator, "::*") > -1)
		{
			isMemberPointer = true;
			return true;
		}
		declarator = declarator.TrimStart(new char[] { '*', '&', ' ' });
		string variable = IdentifierHelper.GetIdentifierAt(declarator, 0);
		if (variable.Length == 0)
		{
			return false;
		}
		char following = StringHelper.NextNonSpaceChar(declarator, variable.Length);
		// A name followed by '=', ',', '(', '[' or ';' (or the end of the line for VB targets)
		// completes a declaration; "int x(5);" counts.
		if (following == '=' || (App.IsVBTarget && following == 0) || (!App.IsVBTarget && following == ';') || following == ',' || following == '(' || following == '[')
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Decides whether a line declares a local. Leading ref or readonly ref modifiers and const are
	/// removed first. Tuple-typed declarations such as "(int, int) pair = (1, 2);" set
	/// isTupleDeclaration. Statement keywords such as return, throw, await and yield give false.
	/// </summary>
	public static bool IsDeclaration(string line, out bool isTupleDeclaration)
	{
		isTupleDeclaration = false;
		
		line = line.Trim();
		if (StringHelper.StartsWithAt(line, 0, "goto", false, false, true) || StringHelper.StartsWithAt(line, 0, "throw", false, false, true) || StringHelper.StartsWithAt(line, 0, "await", false, false, true) || StringHelper.StartsWithAt(line, 0, "return", false, false, true) || (App.IsVBTarget && StringHelper.StartsWithAt(line, 0, "Return", false, false, true)) || (StringHelper.StartsWithAt(line, 0, "yield", false, false, true)) || (App.IsCppTarget && StringHelper.StartsWithAt(line, 0, "delete", false, false, true)))
		{
			return false;
		}
		else if (TextHelper.StartsWithOrdinal(line, "ref readonly "))
		{
			line = line.Substring("ref readonly ".Length);
		}
		else if (TextHelper.StartsWithOrdinal(line, "readonly ref "))
		{
			line = line.Substring("readonly ref ".Length);
		}
		else if (TextHelper.StartsWithOrdinal(line, "ref "))
		{
			line = line.Substring("ref ".Length);
		}
		if (App.IsVBToCSharp)
		{
			DeclarationHelper.NormalizeVB(ref line);
		}
		else
		{
			DeclarationHelper.Normalize(ref line);
		}
		if (StringHelper.IndexOfWord(line, "const", 0, true) == 0)
		{
			line = line.Substring("const".Length + 1);
		}
		string typeName;
		int spaceIndex;
		if (TextHelper.StartsWithChar(line, '('))
		{
			int openParen = line.IndexOf('(');
			int closeParen = BracketHelper.FindClosing(line, openParen);
			if (closeParen > -1 && closeParen + 1 < line.Length)
			{
				char following = StringHelper.NextNonSpaceChar(line, closeParen + 1);
				// "(a, b) = ..." is a deconstruction assignment, not a declaration.
				if (following == '=')
				{
					return false;
				}
				int nameStart;
				if (following == '[')
				{
					int openBracket = line.IndexOf('[', closeParen + 1);
					int closeBracket = BracketHelper.FindClosingSquare(line, openBracket);
					if (closeBracket == -1)
					{
						return false;
					}
					nameStart = closeBracket + 1;
				}
				else
				{
					nameStart = closeParen + 1;
				}
				string name = IdentifierHelper.GetQualifiedIdentifierAt(line, nameStart);
				if (name.Length > 0)
				{
					int afterName = TextHelper.IndexOfOrdinal(line, name, nameStart) + name.Length;
					if (afterName == line.TrimEnd(new char[] { ';' }).Length || StringHelper.NextNonSpaceChar(line, afterName) == '=')
					{
						isTupleDeclaration = true;
						return true;
					}
				}
				return false;
			}
		}
		string identifier = IdentifierHelper.GetQualifiedIdentifierAt(line, 0);
		int equalsIndex;
		if (StringHelper.NextNonSpaceChar(line, identifier.Length) == '[')
		{
			int openBracket = line.IndexOf('[');
			int closeBracket = BracketHelper.FindClosingSquare(line, openBracket);
			if (closeBracket > -1)
			{
				typeName = line.Substring(0, 1 + closeBracket);
				
				spaceIndex = StringHelper.IndexOfOutsideStrings(line, ' ', closeBracket);
			}
			else
			{
				return false;
			}
		}
		else
		{
			typeName = identifier;
			
			spaceIndex = StringHelper.IndexOfOutsideStrings(line, ' ', 0);
		}
		if (spaceIndex != typeName.Length)
		{
			return false;
		}
		
		equalsIndex = StringHelper.IndexOfOutsideStrings(line, '=', spaceIndex);
		// Putting a space before '=' lets "int x= 1" pass the "Type name =" test below.
		if (equalsIndex > -1 && line[equalsIndex - 1] != ' ')
		{
			line = line.Insert(equalsIndex, " ");
		}
		string variable = IdentifierHelper.GetIdentifierAt(line, spaceIndex + 1);
		if (StringHelper.IndexOfOutsideStrings(line, ' ', spaceIndex + 1) == -1)
		{
			if (line.TrimEnd(new char[] { ';' }) == typeName + " " + variable)
			{
				return true;
			}
			if (TextHelper.StartsWithOrdinal(line, typeName + " " + variable + ","))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		if (TextHelper.StartsWithOrdinal(line, typeName + " " + variable + " ="))
		{
			return true;
		}
		else if (TextHelper.StartsWithOrdinal(line, typeName + " " + variable + ",") || TextHelper.StartsWithOrdinal(line, typeName + " " + variable + " ,"))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// True only when the first '(' closes at the very end: "(a + b)" is true, "(a) + (b)" is
	/// false.
	/// </summary>
	public static bool IsWrappedInParentheses(string text)
	{
		if (text.Length > 1 && text[0] == '(' && BracketHelper.FindClosing(text, 0) == text.Length - 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Removes one layer of wrapping parentheses only: "((a))" becomes "(a)".
	/// </summary>
	public static string RemoveOuterParentheses(string text)
	{
		if (IsWrappedInParentheses(text))
		{
			return text.Substring(1, text.Length - 2);
		}
		return text;
	}

	/// <summary>
	/// False for a single identifier, number, literal, fully parenthesized group, call "Foo(x)" or
	/// "Foo&lt;T&gt;(x)", or index "a[i]"; anything else, such as "a + b", is complex.
	/// </summary>
	public static bool IsComplexExpression(string text)
	{
		text = text.Trim();
		if (IdentifierHelper.IsIdentifier(text) || NumberHelper.IsNumber(text) || (App.IsVB && StringHelper.IsDateLiteral(text)) || StringHelper.IsStringLiteral(text) || StringHelper.IsCharLiteral(text))
		{
			return false;
		}
		if (IsWrappedInParentheses(text.Trim()))
		{
			return false;
		}
		if (TextHelper.EndsWithChar(text, ')'))
		{
			int openParen = BracketHelper.FindOpeningBackward(text, text.Length - 1);
			if (openParen > 0)
			{
				string beforeParen = text.Substring(0, openParen).Trim();
				if (TextHelper.EndsWithChar(beforeParen, '>'))
				{
					int openAngle = BracketHelper.FindOpeningAngle(beforeParen, beforeParen.Length - 1);
					if (openAngle > -1 && IdentifierHelper.IsIdentifier(beforeParen.Substring(0, openAngle).TrimEnd()))
					{
						return false;
					}
				}
				else if (IdentifierHelper.IsIdentifier(beforeParen))
				{
					return false;
				}
			}
		}
		else if (TextHelper.EndsWithChar(text, ']'))
		{
			int openBracket = BracketHelper.FindOpeningBackward(text, text.Length - 1);
			if (openBracket > 0 && IdentifierHelper.IsIdentifier(text.Substring(0, openBracket).Trim()))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Replaces every square bracket with a round one, including inside string literals: "a[i]"
	/// becomes "a(i)".
	/// </summary>
	public static string SquareToRoundBrackets(string text)
	{
		if (text.Length > 0)
		{
			return text.Replace('[', '(').Replace(']', ')');
		}
		return text;
	}

	public static string RoundToSquareBrackets(string text)
	{
		if (text.Length > 0)
		{
			return text.Replace('(', '[').Replace(')', ']');
		}
		return text;
	}

	/// <summary>
	/// Removes spaces around member-access dots: "obj . Name" becomes "obj.Name". The first pass
	/// removes spaces before a dot that follows an identifier, ')' or ']'. The second removes
	/// spaces after a dot when an identifier follows and the dot is not preceded by another dot.
	/// </summary>
	public static void RemoveSpacesAroundDots(ref string line)
	{
		int pos = -1;
		int dotPos;
		while ((pos = StringHelper.IndexOfOutsideStrings(line, " .", pos + 1, false, true)) > 0)
		{
			char before = StringHelper.PreviousNonSpaceChar(line, pos - 1);
			if (IdentifierHelper.IsIdentifierChar(before) || before == ')' || before == ']')
			{
				// Cuts from just after the last non-space character before the dot to the dot,
				// dropping every space between them.
				int beforeIndex = line.LastIndexOf(before, pos - 1);
				line = line.Substring(0, beforeIndex + 1) + line.Substring(pos + 1);
			}
		}
		dotPos = -1;
		while ((dotPos = StringHelper.IndexOfOutsideStrings(line, ". ", dotPos + 1, false, true)) > 0)
		{
			if (dotPos + 2 < line.Length && StringHelper.PreviousNonSpaceChar(line, dotPos - 1) != '.')
			{
				char after = StringHelper.NextNonSpaceChar(line, dotPos + 2);
				if (IdentifierHelper.IsIdentifierStart(after))
				{
					int afterIndex = line.IndexOf(after, dotPos + 2);
					
					line = line.Substring(0, dotPos + 1) + line.Substring(afterIndex);
				}
			}
		}
	}

	/// <summary>
	/// Turns a line that starts with ".." or holds only dots and spaces into a comment that keeps
	/// its indentation, e.g. "    ..." becomes indentation + Comments.Marker + "...".
	/// </summary>
	public static bool CommentOutDotLine(ref string line)
	{
		if (line.Length > 0)
		{
			if (StringHelper.StartsWithAt(line, 0, "..", true, true, true) || !StringHelper.ContainsCharOtherThan(line.Trim(), ". "))
			{
				line = StringHelper.GetIndentation(line) + Comments.Marker + line.TrimStart();
				return true;
			}
        }
		return false;
	}

	/// <summary>
	/// Prepares an else-if for rewriting as a nested if: appends an else header for the target
	/// language to builder, indents the block from index to its end by one unit, and inserts a
	/// closer after it. The else-if line itself is rewritten by the caller (see BeginBlock).
	/// </summary>
	public static void ConvertElseIfToNestedIf(StringBuilder builder, List<string> lines, int index, string indentation)
	{
		BlockHelper.AddBraces(lines, index);
		int blockEnd = BlockHelper.FindIfBlockEnd(lines, index);
		if (blockEnd == -1)
		{
			return;
		}
		
		if (App.IsVBTarget)
		{
			builder.Append("\r\n" + indentation + "Else");
		}
		else if (App.IsPythonTarget)
		{
			builder.Append("\r\n" + indentation + "else:");
		}
		else
		{
			builder.Append("\r\n" + indentation + "else");
			builder.Append("\r\n" + indentation + "{");
		}
		for (int i = index; i <= blockEnd; i++)
		{
			// Lines starting with '#' keep their position and are not indented.
			if (!TextHelper.StartsWithChar(lines[i], '#'))
			{
				lines[i] = Formatting.IndentUnit + lines[i];
			}
		}
		
		// The closer is chosen by the source language, while the header above is chosen by the
		// target.
		if (App.IsVBSource)
		{
			lines.Insert(blockEnd + 1, indentation + "End If");
		}
		else
		{
			lines.Insert(blockEnd + 1, indentation + "}");
		}
	}

	/// <summary>
	/// Rewrites an else-if in place into "else" plus a nested if. For C-family sources "else if (a)
	/// { ... }" becomes "else", "{", an indented "if (a) { ... }", and "}".
	/// </summary>
	public static void ConvertElseIfToNestedIf(List<string> lines, int index, string indentation)
	{
		BlockHelper.AddBraces(lines, index);
		int blockEnd = BlockHelper.FindIfBlockEnd(lines, index);
		if (blockEnd == -1)
		{
			return;
		}
		
		if (App.IsVBSource)
		{
			lines[index] = indentation + "If " + lines[index].TrimStart().Substring("ElseIf".Length).TrimStart();
		}
		else
		{
			lines[index] = indentation + "if " + lines[index].TrimStart().Substring("else if".Length).TrimStart();
		}
		
		// Inserting "else" at index moves the rewritten if down one line, so blockEnd moves with
		// it, and again when "{" is added.
		if (App.IsVBSource)
		{
			lines.Insert(index, indentation + "Else");
		}
		else
		{
			lines.Insert(index, indentation + "else");
		}
		
		blockEnd++;
		if (!App.IsVBSource)
		{
			lines.Insert(index + 1, indentation + "{");
			blockEnd++;
		}
		for (int i = index + 1; i <= blockEnd; i++)
		{
			if (!TextHelper.StartsWithChar(lines[i], '#'))
			{
				lines[i] = Formatting.IndentUnit + lines[i];
			}
		}
		if (App.IsVBSource)
		{
			lines.Insert(blockEnd + 1, indentation + "End If");
		}
		else
		{
			lines.Insert(blockEnd + 1, indentation + "}");
		}
	}

	/// <summary>
	/// Finds the variable that the expression at index is assigned to: directly in "x = expr",
	/// through the condition in "x = cond ? expr : ...", or through the true branch in "x = cond ?
	/// a : expr". For "y = c ? a : b" with index 12 on 'b', the chain ':' to "a", '?' to "c", '='
	/// to "y" gives target "y".
	/// </summary>
	public static bool TryGetAssignmentTarget(string text, int index, out string target)
	{
		target = "";
		if (index == 0)
		{
			return false;
		}
		char before = StringHelper.PreviousNonSpaceChar(text, index - 1);
		if (before == '=')
		{
			int equalsIndex = text.LastIndexOf('=', index - 1);
			// Rejects '=' that ends "==", "!=", "<=" or ">=".
			if (equalsIndex > 0 && text[equalsIndex - 1] != '=' && text[equalsIndex - 1] != '!' && text[equalsIndex - 1] != '<' && text[equalsIndex - 1] != '>')
			{
				string left = GetLeftOperand(text, equalsIndex, OperatorPrecedence.None).Trim();
				if (left.Length > 0)
				{
					target = left;
					return true;
				}
			}
		}
		else if (before == '?')
		{
			int questionIndex = text.LastIndexOf('?', index - 1);
			string condition = GetLeftOperand(text, questionIndex, OperatorPrecedence.None);
			if (condition.Length > 0)
			{
				int conditionIndex = TextHelper.LastIndexOfOrdinal(text, condition, questionIndex - 1);
				if (StringHelper.PreviousNonSpaceChar(text, conditionIndex - 1) == '=')
				{
					int equalsIndex = text.LastIndexOf('=', conditionIndex - 1);
					if (equalsIndex > 0 && text[equalsIndex - 1] != '=' && text[equalsIndex - 1] != '!' && text[equalsIndex - 1] != '<' && text[equalsIndex - 1] != '>')
					{
						string left = GetLeftOperand(text, equalsIndex, OperatorPrecedence.None).Trim();
						if (left.Length > 0)
						{
							target = left;
							return true;
						}
					}
				}
			}
		}
		else if (before == ':')
		{
			int colonIndex = text.LastIndexOf(':', index - 1);
			string whenTrue = GetLeftOperand(text, colonIndex, OperatorPrecedence.None);
			if (whenTrue.Length > 0)
			{
				int whenTrueIndex = TextHelper.LastIndexOfOrdinal(text, whenTrue, colonIndex - 1);
				if (StringHelper.PreviousNonSpaceChar(text, whenTrueIndex - 1) == '?')
				{
					int questionIndex = text.LastIndexOf('?', whenTrueIndex - 1);
					string condition = GetLeftOperand(text, questionIndex, OperatorPrecedence.None);
					if (condition.Length > 0)
					{
						int conditionIndex = TextHelper.LastIndexOfOrdinal(text, condition, questionIndex - 1);
						if (StringHelper.PreviousNonSpaceChar(text, conditionIndex - 1) == '=')
						{
							int equalsIndex = text.LastIndexOf('=', conditionIndex - 1);
							if (equalsIndex > 0 && text[equalsIndex - 1] != '=' && text[equalsIndex - 1] != '!' && text[equalsIndex - 1] != '<' && text[equalsIndex - 1] != '>')
							{
								string left = GetLeftOperand(text, equalsIndex, OperatorPrecedence.None).Trim();
								if (left.Length > 0)
								{
									target = left;
									return true;
								}
							}
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Classifies a line by its leading keyword; lines ending in ';' (or, for Python targets, not
	/// ending in ':') are NoBlock, and any other line is OtherBlock.
	/// </summary>
	public static BlockType GetBlockType(string line)
	{
		string trimmed = line.TrimStart();
		if (StringHelper.StartsWithAt(trimmed, 0, "if", false, false, true))
		{
			return BlockType.IfBlock;
		}
		if (StringHelper.StartsWithAt(trimmed, 0, "else if", false, false, true))
		{
			return BlockType.ElseIfBlock;
		}
		if (StringHelper.StartsWithAt(trimmed, 0, "for", false, false, true))
		{
			return BlockType.ForBlock;
		}
		if (App.IsCSharpTarget && StringHelper.StartsWithAt(trimmed, 0, "foreach", false, false, true))
		{
			return BlockType.ForBlock;
		}
		bool isWhile;
		bool isDoWhile;
		if (BlockHelper.IsWhileStatement(line, out isWhile, out isDoWhile))
		{
			if (isWhile)
			{
				return BlockType.WhileBlock;
			}
			else
			{
				return BlockType.DoWhileBlock;
			}
		}
		if (StringHelper.StartsWithAt(trimmed, 0, SwitchHelper.SwitchKeyword, false, false, true))
		{
			return BlockType.SwitchBlock;
		}
		if (TextHelper.EndsWithChar(line, ';'))
		{
			return BlockType.NoBlock;
		}
		if (App.IsPythonTarget && !TextHelper.EndsWithChar(line, ':'))
		{
			return BlockType.NoBlock;
		}
		return BlockType.OtherBlock;
	}
	/// <summary>
	/// Appends text to builder as the head of a new block. For an else-if it rewrites the chain as
	/// a nested if and updates the tracker. For while and for loops with a loopStatement, that
	/// statement is inserted before the loop's end.
	/// </summary>
	public static void BeginBlock(ref string line, BlockType blockType, StringBuilder builder, string text, List<string> lines, int index, out bool convertedElseIf, BlockTracker.State tracker, string loopStatement = "", string prefix = "")
	{
		convertedElseIf = false;
		string indentation = StringHelper.GetIndentation(line);
		if (blockType == BlockType.ElseIfBlock && lines != null)
		{
			// The builder gets the else header from ConvertElseIfToNestedIf; line is then
			// rewritten as an if indented one unit under it.
			ConvertElseIfToNestedIf(builder, lines, index, indentation);
			
			if (App.IsPythonTarget && TextHelper.StartsWithOrdinal(line.TrimStart(), "elif"))
			{
				line = indentation + Formatting.IndentUnit + "if " + line.TrimStart().Substring("elif".Length).TrimStart();
			}
			
			else if (App.IsVBTarget && TextHelper.StartsWithOrdinal(line.TrimStart(), "ElseIf"))
			{
				line = indentation + Formatting.IndentUnit + "If " + line.TrimStart().Substring("ElseIf".Length).TrimStart();
			}
			else if (TextHelper.StartsWithOrdinal(line.TrimStart(), "else if"))
			{
				line = indentation + Formatting.IndentUnit + "if " + line.TrimStart().Substring("else if".Length).TrimStart();
			}
			
			convertedElseIf = true;
			// If the innermost tracked block is an ElseIfBlock, it is closed and completed and a
			// fresh IfBlock is pushed for the nested if; OpenBlocks must not be empty here.
			if (tracker.OpenBlocks.Peek().Kind == TrackedBlockKind.ElseIfBlock)
			{
				tracker.OpenBlocks.Peek().Close();
				
				tracker.OpenBlocks.Peek().Complete();
				
				tracker.OpenBlocks.Push(new TrackedBlock(TrackedBlockKind.IfBlock));
			}
		}
		else if (blockType == BlockType.WhileBlock && loopStatement.Length > 0 && lines != null)
		{
			BlockHelper.AddBraces(lines, index);
			int loopEnd = BlockHelper.FindLoopEnd(lines, index);
			if (loopEnd > -1)
			{
				lines.Insert(loopEnd, indentation + Formatting.IndentUnit + loopStatement);
			}
		}
		else if (blockType == BlockType.ForBlock && loopStatement.Length > 0 && lines != null)
		{
			BlockHelper.AddBraces(lines, index);
			int loopEnd = BlockHelper.FindForLoopEnd(lines, index);
			if (loopEnd > -1)
			{
				lines.Insert(loopEnd, indentation + Formatting.IndentUnit + loopStatement);
			}
		}
		
		// Else-if and do-while heads get an extra indent unit, because they sit one level inside
		// the block built above.
		builder.Append(string.Concat(new string[] { "\r\n", indentation, prefix, ((blockType == BlockType.ElseIfBlock || blockType == BlockType.DoWhileBlock) ? Formatting.IndentUnit : ""), text }));
	}

	/// <summary>
	/// Inserts statement so it runs alongside the block or statement at index. A return line is
	/// split into a temporary assignment, the statement, and a return of the temporary;
	/// returnRewritten reports this. Loops and if chains also get the statement after or in each
	/// branch.
	/// </summary>
	public static void InsertIntoBlock(ref string line, BlockType blockType, List<string> lines, int index, string statement, ref bool returnRewritten, bool includeElseBranches = true)
	{
		string trimmed = line.TrimStart();
		bool isReturn;
		if (blockType == BlockType.NoBlock)
		{
			isReturn = StringHelper.StartsWithAt(trimmed, 0, Keywords.Return, false, false, true);
		}
		else
		{
			isReturn = false;
		}
		
		string indentation;
		if (App.IsCppTarget)
		{
			// C++ targets use the base indentation, not the line's own.
			indentation = StringHelper.BaseIndentation;
		}
		else
		{
			indentation = StringHelper.GetIndentation(line);
		}
		
		// Block heads get one extra indent unit, so the statement lands inside the block.
		statement = indentation + ((blockType == BlockType.IfBlock || blockType == BlockType.ElseIfBlock || blockType == BlockType.WhileBlock || blockType == BlockType.ForBlock) ? Formatting.IndentUnit : "") + statement;
		
		int insertIndex = index + 1;
		int nextLine = NextStatementLine(lines, insertIndex);
		// If the next statement line is a '{', the insert goes after it, inside the braces.
		if (nextLine > -1 && StringHelper.StartsWithAt(lines[nextLine], 0, '{', true))
		{
			insertIndex = nextLine + 1;
		}
		
		lines.Insert(insertIndex, statement);
		if (isReturn)
		{
			string tempName = Formatting.TempVariableName;
			
			if (App.IsCSharpTarget)
			{
				// "return Compute();" becomes "var <temp> = Compute();", followed by the statement
				// and then "return <temp>;"; the ';' carries over because the trimmed text after
				// the keyword keeps it.
				line = StringHelper.GetIndentation(line) + "var " + tempName + " = " + trimmed.Substring("return".Length).TrimStart();
			}
			else if (App.IsJavaTarget)
			{
				line = StringHelper.GetIndentation(line) + "var " + tempName + " = " + trimmed.Substring("return".Length).TrimStart();
			}
			else if (App.IsCppTarget)
			{
				line = StringHelper.GetIndentation(line) + "auto " + tempName + " = " + trimmed.Substring("return".Length).TrimStart();
			}
			else if (App.IsVBTarget)
			{
				line = StringHelper.GetIndentation(line) + "Dim " + tempName + " = " + trimmed.Substring("Return".Length).TrimStart();
			}
			else if (App.IsPythonTarget)
			{
				line = StringHelper.GetIndentation(line) + tempName + " = " + trimmed.Substring("return".Length).TrimStart();
			}
			
			string returnLine = indentation + Keywords.Return + " " + tempName + ";";
			
			insertIndex++;
			lines.Insert(insertIndex, returnLine);
			
			returnRewritten = true;
			return;
		}
		else if (blockType == BlockType.WhileBlock)
		{
			// The statement was already inserted at the top of the loop body; a copy one level
			// less indented is added after the loop end as well.
			BlockHelper.AddBraces(lines, index);
			int loopEnd = BlockHelper.FindLoopEnd(lines, index);
			if (loopEnd > -1)
			{
				statement = StringHelper.Unindent(statement, Formatting.IndentUnit.Length);
				lines.Insert(loopEnd + 1, statement);
				return;
			}
		}
		else if (blockType == BlockType.ForBlock)
		{
			BlockHelper.AddBraces(lines, index);
			int loopEnd = BlockHelper.FindForLoopEnd(lines, index);
			if (loopEnd > -1)
			{
				statement = StringHelper.Unindent(statement, Formatting.IndentUnit.Length);
				lines.Insert(loopEnd + 1, statement);
				return;
			}
		}
		else if (blockType == BlockType.IfBlock || blockType == BlockType.ElseIfBlock)
		{
			BlockHelper.AddBraces(lines, index);
			int blockEnd = BlockHelper.FindIfBlockEnd(lines, index);
			if (blockEnd > -1)
			{
				bool inserted = false;
				// Scans the if block, jumping over nested ifs, to find an else-if or else at this
				// level that also needs the statement.
				for (int i = index + 1; i < blockEnd; i++)
				{
					string current = lines[i].Trim();
					string comment;
					Comments.SplitTrailingComment(ref current, out comment);
					if (BlockHelper.IsIfStatement(current))
					{
						int nestedEnd = BlockHelper.FindIfBlockEnd(lines, i);
						if (nestedEnd <= -1)
						{
							break;
						}
						i = nestedEnd;
					}
					else
					{
						if (includeElseBranches && BlockHelper.IsElseIfStatement(current))
						{
							ConvertElseIfToNestedIf(lines, i, StringHelper.GetIndentation(lines[i]));
							// After the conversion, i + 2 is the line right after the inserted
							// else and its opening brace, the start of the new else body.
							lines.Insert(i + 2, statement);
							inserted = true;
							break;
						}
						else if (includeElseBranches && current == "else")
						{
							BlockHelper.AddBraces(lines, i);
							int elseStart = NextStatementLine(lines, i + 1);
							if (elseStart > -1)
							{
								if (StringHelper.StartsWithAt(lines[elseStart], 0, '{', true))
								{
									lines.Insert(elseStart + 1, statement);
								}
								
								inserted = true;
								break;
							}
						}
					}
				}
				// With no else branch found, an else branch holding only the statement is added
				// after the block.
				if (includeElseBranches && !inserted)
				{
					lines.Insert(blockEnd + 1, indentation + "else");
					lines.Insert(blockEnd + 2, indentation + "{");
					lines.Insert(blockEnd + 3, statement);
					lines.Insert(blockEnd + 4, indentation + "}");
				}
			}
		}
	}
	/// <summary>
	/// Stack.CopyTo copies from the top down, so walking the array backward joins outermost first:
	/// pushes "A" then "B" give "A.B". Empty segments after the first are skipped; null or empty
	/// stacks give "".
	/// </summary>
	public static string JoinNamespaces(Stack<string> namespaces)
	{
		if (namespaces != null && namespaces.Count > 0)
		{
			string[] parts = new string[namespaces.Count];
			namespaces.CopyTo(parts, 0);
			string result = "";
			for (int i = parts.Length - 1; i > -1; i--)
			{
				if (result.Length == 0)
				{
					result = parts[i];
				}
				else if (parts[i].Length > 0)
				{
					result = result + "." + parts[i];
				}
			}
			return result;
		}
		return "";
	}

	/// <summary>
	/// Returns the text before the last '.' that is not inside round or square brackets:
	/// "a.b(c.d).e" gives "a.b(c.d)". Text with no such dot, or with the dot at index 0, gives "".
	/// </summary>
	public static string GetQualifier(string text)
	{
		int dotIndex = text.Length;
		do
		{
			dotIndex = text.LastIndexOf('.', dotIndex - 1);
			if (dotIndex == -1)
			{
				return "";
			}
		}
		while (BracketHelper.IsInside(text, dotIndex, BracketType.Round) || BracketHelper.IsInside(text, dotIndex, BracketType.Square));
		if (dotIndex > 0)
		{
			return text.Substring(0, dotIndex).TrimStart();
		}
		return "";
	}

	/// <summary>
	/// Removes or replaces digit-group separators inside numeric literals, e.g. '_' with
	/// replacement '\0' turns "1_000_000" into "1000000", and "0xFF_FF" into "0xFFFF". A separator
	/// is changed only when the characters before it form a number (decimal, "0x" hex or "0b"
	/// binary) and a digit or valid suffix follows.
	/// </summary>
	public static void RemoveDigitSeparators(ref string text, char separator, char replacement)
	{
		int pos = -1;
		while ((pos = StringHelper.IndexOfOutsideStrings(text, separator, pos + 1)) > -1)
		{
			// A separator needs at least two characters before it; one at the end of the text ends
			// the scan.
			if (pos > 1)
			{
				if (pos == text.Length - 1)
				{
					return;
				}
				bool isNumber = true;
				bool hasLetters = false;
				bool isHex = false;
				bool followingValid;
				for (int i = pos - 1; i > 0; i--)
				{
					char ch = text[i];
					if (ch != replacement)
					{
						// With '\'' as separator, a backslash before it means the quote belongs to
						// an escape in a character literal.
						if (separator == '\'' && ch == '\\')
						{
							isNumber = false;
							break;
						}
						if (!char.IsDigit(ch))
						{
							// The character directly before the separator must be a digit, a hex
							// digit or the x of "0x".
							if (i == pos - 1)
							{
								if (!char.IsDigit(ch) && ch != replacement && NumberHelper.HexDigits.IndexOf(ch) == -1 && ((ch != 'x' && ch != 'X') || (i <= 0 || text[i - 1] != '0')))
								{
									isNumber = false;
									break;
								}
							}
							// A non-letter, non-digit character marks the start of the literal, so
							// the backward scan stops.
							if (!IdentifierHelper.IsLetter(ch))
							{
								break;
							}
							char beforePrefix;
							// A letter that is not a hex digit is accepted only as the x of a "0x"
							// prefix at the start of a word; otherwise the text is an identifier.
							if (NumberHelper.HexDigits.IndexOf(ch) == -1)
							{
								if (ch == 'X' || ch == 'x')
								{
									if (i > 0 && text[i - 1] == '0')
									{
										if (i - 1 == 0)
										{
											isHex = true;
										}
										else
										{
											beforePrefix = text[i - 2];
											if (!IdentifierHelper.IsLetter(beforePrefix) && beforePrefix != '_' && !char.IsDigit(beforePrefix))
											{
												isHex = true;
											}
										}
									}
								}
								if (isHex)
								{
									break;
								}
								isNumber = false;
								break;
							}
							bool isBinary = false;
							// 'b' is a hex digit, so a "0b" binary prefix is detected here, only
							// when the 0 starts a word.
							if ((ch == 'B' || ch == 'b') && i > 0 && text[i - 1] == '0')
							{
								if (i - 1 == 0)
								{
									isBinary = true;
								}
								else
								{
									char beforeBinaryPrefix = text[i - 2];
									if (!IdentifierHelper.IsLetter(beforeBinaryPrefix) && beforeBinaryPrefix != '_' && !char.IsDigit(beforeBinaryPrefix))
									{
										isBinary = true;
									}
								}
							}
							if (isBinary)
							{
								break;
							}
							// Hex letters without a "0x" prefix mark hasLetters, which later
							// rejects identifiers such as "AB_12".
							hasLetters = true;
						}
					}
				}
				
				if (hasLetters && !isHex)
				{
					isNumber = false;
				}
				followingValid = isNumber;
				if (isNumber)
				{
					for (int j = pos + 1; j < text.Length; j++)
					{
						char ch = text[j];
						if (ch != separator)
						{
							if (IdentifierHelper.IsLetter(ch))
							{
								// Type suffixes after the digits end the forward check with the
								// number still valid: f/F (not in hex), d/D in C++ source,
								// l/L/u/U, and m/M for C# to C++.
								if (((!isHex && (ch == 'f' || ch == 'F' || ((App.IsCppSource) && (ch == 'd' || ch == 'D')))) || (ch == 'l' || ch == 'L' || ch == 'u' || ch == 'U')) || (App.IsCSharpToCpp && (!isHex && (ch == 'm' || ch == 'M'))))
								{
									break;
								}
								if (isHex && NumberHelper.HexDigits.IndexOf(ch) > -1)
								{
									continue;
								}
								
								followingValid = false;
								break;
							}
							if (!char.IsDigit(ch))
							{
								// A non-digit directly after the separator makes it invalid; later
								// it just marks the end of the literal.
								if (j != pos + 1)
								{
									break;
								}
								
								followingValid = false;
								break;
							}
						}
					}
					if (followingValid)
					{
						if (replacement == 0)
						{
							text = text.Remove(pos, 1);
							
							// After a removal, pos moves back so the next search starts at the
							// character now in the separator's place.
							pos--;
						}
						else
						{
							text = TextHelper.ReplaceAt(text, pos, 1, replacement.ToString());
						}
					}
				}
				
				if (!isNumber || !followingValid)
				{
					// For a non-number, the rest of the identifier-like run is skipped so that its
					// later separators are not examined.
					do
					{
						pos++;
					}
					while (pos != text.Length && (IdentifierHelper.IsLetter(text[pos]) || (char.IsDigit(text[pos]) || (text[pos] == '.' || text[pos] == '_'))));
				}
			}
		}
	}

	/// <summary>
	/// True for the single characters that can form an operator, including '%'; '?' and backslash
	/// are not in this set.
	/// </summary>
	public static bool IsOperatorChar(char ch)
	{
		switch (ch)
		{
			case '!':
			case '%':
			case '&':
			case '*':
			case '+':
			case '-':
			case '/':
			case '<':
			case '=':
			case '>':
			case '^':
			case '|':
			case '~':
			return true;
			default:
			return false;
		}
	}
}
