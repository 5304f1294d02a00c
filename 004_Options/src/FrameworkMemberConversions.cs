/*
 * Rewrites fragments of C# source text into Python by mapping .NET framework members onto Python
 * builtins, the math module and str, list and dict methods. Each rewrite works on the raw string:
 * it finds a token, locates the matching bracket with Brackets, splits the arguments at top-level
 * commas and splices in replacement text with TextEdit.ReplaceRange. The methods taking name,
 * nameStart and nameEnd handle one occurrence of a variable name and move those ref indices so
 * they still mark the name after the text shifts. Some rewrites hand a span back to
 * TokenConverter, record notes or add the math import, and the longer loops stop once App.Aborted
 * is set.
 */
using System;
using System.Collections.Generic;

internal static class FrameworkMemberConversions
{
	/// <summary>
	/// Maps .NET Math member names to Python math function names; ConvertMathMethods prefixes each
	/// value with "math.", so Math.Ceiling becomes math.ceil. Abs, Max, Min, Round, PI and E are
	/// handled separately because they map to builtins or constants.
	/// </summary>
	private static readonly Dictionary<string, string> MathMembers = new Dictionary<string, string>()
	{
		{ "Acos", "acos" },
		{ "Asin", "asin" },
		{ "Atan", "atan" },
		{ "Atan2", "atan2" },
		{ "Ceiling", "ceil" },
		{ "CopySign", "copysign" },
		{ "Cos", "cos" },
		{ "Cosh", "cosh" },
		{ "Exp", "exp" },
		{ "Floor", "floor" },
		{ "Log", "log" },
		{ "Log2", "log2" },
		{ "Log10", "log10" },
		{ "Sin", "sin" },
		{ "Sinh", "sinh" },
		{ "Sqrt", "sqrt" },
		{ "Tan", "tan" },
		{ "Tanh", "tanh" }
	};
	/// <summary>
	/// Maps char static method names to the str method each becomes; ConvertCharMethods passes each
	/// pair to StaticToInstance with the "char." prefix. ToLower maps to casefold rather than
	/// lower.
	/// </summary>
	private static readonly Dictionary<string, string> CharMembers = new Dictionary<string, string>()
	{
		{ "IsDigit", "isdigit" },
		{ "IsLower", "islower" },
		{ "IsUpper", "isupper" },
		{ "IsWhiteSpace", "isspace" },
		{ "ToLower", "casefold" },
		{ "ToUpper", "upper" },
		{ "IsLetter", "isalpha" },
		{ "IsLetterOrDigit", "isalnum" }
	};

	/// <summary>
	/// Reports whether any of six LINQ calls (Where, Distinct, OrderBy, OrderByDescending, ThenBy,
	/// ThenByDescending) occurs as a token; it only detects them and rewrites nothing.
	/// </summary>
	public static bool HasLinqMethodCall(string code)
	{
		return TextSearch.IndexOfToken(code, ".Where(", 0, false, true) > -1 || TextSearch.IndexOfToken(code, ".Distinct(", 0, false, true) > -1 || TextSearch.IndexOfToken(code, ".OrderBy(", 0, false, true) > -1 || TextSearch.IndexOfToken(code, ".OrderByDescending(", 0, false, true) > -1 || TextSearch.IndexOfToken(code, ".ThenBy(", 0, false, true) > -1 || TextSearch.IndexOfToken(code, ".ThenByDescending(", 0, false, true) > -1;
	}

	/// <summary>
	/// Rewrites the member access that directly follows one array variable. The branches are tried
	/// in order and at most one applies. After a rewrite, nameStart and nameEnd are moved so they
	/// again mark the name inside the new text, which lets the caller resume scanning from there.
	/// Text that matches no branch, or a call whose arguments don't fit, is left unchanged.
	/// </summary>
	public static void ConvertArrayMember(ref string code, string name, ref int nameStart, ref int nameEnd)
	{
		// Only CopyTo with destination index 0 is rewritten, as an assignment of a copy:
		// "a.CopyTo(b, 0)" becomes "b = a.copy()". A non-zero index or a different argument count
		// leaves the call as it is.
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".CopyTo(", false, true, true))
		{
			int openParen = code.IndexOf('(', nameEnd);
			int closeParen = Brackets.FindClose(code, openParen);
			string arguments = Brackets.GetInner(code, openParen, closeParen);
			if (arguments.Length > 0)
			{
				string[] parts = TextSearch.SplitOutsideBrackets(arguments, ',', false);
				if (parts.Length == 2 && parts[1].Trim() == "0")
				{
					string copyStatement = parts[0].Trim() + " = " + name + ".copy()";
					// The replaced span runs from the start of the name through the closing
					// parenthesis, which is 1 + closeParen - nameStart characters. Since the
					// destination now comes first, the name is found again by searching forward
					// from the old start.
					code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParen - nameStart, copyStatement);
					nameStart = TextEdit.IndexOfFrom(code, name, nameStart);
					nameEnd = nameStart + name.Length;
				}
			}
		}
		else if (TextSearch.IsAt(code, nameEnd, ".Length", false, false, true))
		{
			// "a.Length" becomes "len(a)"; the name moves right by the four characters of "len(",
			// so both indices are shifted from nameStart rather than searched for.
			code = TextEdit.ReplaceRange(code, nameStart, name.Length + ".Length".Length, "len(" + name + ")");
			nameStart = nameStart + "len(".Length;
			nameEnd = nameStart + name.Length;
		}
		else if (TextSearch.IsAt(code, nameEnd, ".Count()", false, false, true))
		{
			code = TextEdit.ReplaceRange(code, nameStart, name.Length + ".Count()".Length, "len(" + name + ")");
			nameStart = nameStart + "len(".Length;
			nameEnd = nameStart + name.Length;
		}
		else if (TextSearch.IsAt(code, nameEnd, ".Count", false, false, true))
		{
			code = TextEdit.ReplaceRange(code, nameStart, name.Length + ".Count".Length, "len(" + name + ")");
			nameStart = nameStart + "len(".Length;
			nameEnd = nameStart + name.Length;
		}
		else if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Clone", "copy", 0))
		{
			return;
		}
		else if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".GetLength(", false, true, true))
		{
			int openParen = code.IndexOf('(', nameEnd);
			int closeParen = Brackets.FindClose(code, openParen);
			if (closeParen > -1)
			{
				string arguments = Brackets.GetInner(code, openParen, closeParen);
				if (arguments.Length > 0)
				{
					string[] parts = TextSearch.SplitOutsideBrackets(arguments, ',', false);
					if (parts.Length == 1)
					{
						// The raw argument text is compared, so only an argument written exactly
						// as "0" takes this branch.
						if (arguments == "0")
						{
							// len(ArrayGetLengthSource)
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParen - nameStart, "len(" + name + ")");
							nameStart = nameStart + "len(".Length;
							nameEnd = nameStart + name.Length;
						}
						else if (NumericLiterals.IsInteger(arguments))
						{
							int dimension = NumericLiterals.ToInt(arguments);
							if (dimension > 0)
							{
								// Builds the emptiness test level by level: level 1 adds the check
								// on name[0], level 2 the one on name[0][0], stopping one short of
								// the dimension. Dimension 1 therefore gets only "len(a) == 0" and
								// no parentheses.
								string emptyCheck = "len(" + name + ") == 0";
								for (int level = 1; level < dimension; ++level)
								{
									emptyCheck = emptyCheck + " || len(" + name + TextSearch.Repeat(level, "[0]") + ") == 0";
								}
								if (dimension > 1)
								{
									emptyCheck = "(" + emptyCheck + ")";
								}
								// 0 if len(ArrayGetLengthSource) == 0 else len(ArrayGetLengthSource[0])
								code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParen - nameStart, "0 if " + emptyCheck + " else len(" + name + TextSearch.Repeat(dimension, "[0]") + ")");
								// The emitted text begins with "0 if ", so the name has moved; the
								// forward search lands on its first occurrence, inside the first
								// len call of the guard.
								nameStart = TextEdit.IndexOfFrom(code, name, nameStart);
								nameEnd = nameStart + name.Length;
							}
						}
					}
				}
			}
		}
		else if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".GetUpperBound(", false, true, true))
		{
			int openParen = code.IndexOf('(', nameEnd);
			int closeParen = Brackets.FindClose(code, openParen);
			if (closeParen > -1)
			{
				string arguments = Brackets.GetInner(code, openParen, closeParen);
				if (arguments.Length > 0)
				{
					string[] parts = TextSearch.SplitOutsideBrackets(arguments, ',', false);
					if (parts.Length == 1)
					{
						if (arguments == "0")
						{
							// len(ArrayGetUpperBoundSource) - 1
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParen - nameStart, "len(" + name + ") - 1");
							// These two replacements scan the whole code, not only the new text,
							// and fold a following "+ 1" or "+ 2": "n = a.GetUpperBound(0) + 1"
							// ends as "n = len(a)", and a trailing "+ 2" leaves "len(a) + 1".
							code = TextSearch.ReplaceText(code, " - 1 + 1", "", true, false, true);
							code = TextSearch.ReplaceText(code, " - 1 + 2", " + 1", true, false, true);
							// The call text was replaced from nameStart on, so after both
							// clean-ups the name still sits right after "len(".
							nameStart = nameStart + "len(".Length;
							nameEnd = nameStart + name.Length;
						}
						else if (NumericLiterals.IsInteger(arguments))
						{
							int dimension = NumericLiterals.ToInt(arguments);
							if (dimension > 0)
							{
								string emptyCheck = "len(" + name + ") == 0";
								for (int level = 1; level < dimension; ++level)
								{
									emptyCheck = emptyCheck + " || len(" + name + TextSearch.Repeat(level, "[0]") + ") == 0";
								}
								if (dimension > 1)
								{
									emptyCheck = "(" + emptyCheck + ")";
								}
								// -1 if len(ArrayGetUpperBoundSource) == 0 else len(ArrayGetUpperBoundSource[0]) - 1
								code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParen - nameStart, "-1 if " + emptyCheck + " else len(" + name + TextSearch.Repeat(dimension, "[0]") + ") - 1");
								nameStart = TextEdit.IndexOfFrom(code, name, nameStart);
								nameEnd = nameStart + name.Length;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites String static calls in four passes: IsNullOrEmpty, CompareOrdinal, Compare and
	/// Format. Each pass first folds the System.String and string spellings into one form, so its
	/// search loop needs only one pattern. Each loop restarts one character past the last hit, so a
	/// rewritten call, which no longer starts with the pattern, is not found again.
	/// </summary>
	public static void ConvertStringStaticMethods(ref string code)
	{
		code = TextSearch.ReplaceWord(code, "System.String.IsNullOrEmpty", "String.IsNullOrEmpty", true, true);
		code = TextSearch.ReplaceWord(code, "string.IsNullOrEmpty", "String.IsNullOrEmpty", true, true);

		int nullOrEmptySearch = -1;
		while ((nullOrEmptySearch = TextSearch.IndexOfWord(code, "String.IsNullOrEmpty(", nullOrEmptySearch + 1, true)) > -1)
		{
			int nullEmptyParen = code.IndexOf('(', nullOrEmptySearch);
			int nullEmptyParenClose = Brackets.FindClose(code, nullEmptyParen);
			if (nullEmptyParenClose > -1)
			{
				string operand = Brackets.GetInner(code, nullEmptyParen);
				// Calls with zero or several arguments are skipped and left unchanged.
				if (operand.Length > 0 && TextSearch.SplitOutsideBrackets(operand, ',', false).Length == 1)
				{
					// A '!' before the call is folded into the result: "!String.IsNullOrEmpty(s)"
					// becomes "s is not None and len(s) > 0". The search for '!' starts just
					// before the call, so it finds the character PreviousNonSpace reported, and
					// any spaces between are replaced too.
					if (TextSearch.PreviousNonSpace(code, nullOrEmptySearch - 1) == '!')
					{
						int StartOfNotOperatorUsingOperand = code.LastIndexOf('!', nullOrEmptySearch - 1);
						code = TextEdit.ReplaceRange(code, StartOfNotOperatorUsingOperand, 1 + nullEmptyParenClose - StartOfNotOperatorUsingOperand, operand + " is not None and len(" + operand + ") > 0");
					}
					else
					{
						// "String.IsNullOrEmpty(s)" becomes "s is None or len(s) == 0"; the
						// operand text appears twice in the result.
						code = TextEdit.ReplaceRange(code, nullOrEmptySearch, 1 + nullEmptyParenClose - nullOrEmptySearch, operand + " is None or len(" + operand + ") == 0");
					}
				}
			}
		}

		code = TextSearch.ReplaceWord(code, "System.String.CompareOrdinal", "String.CompareOrdinal", true, true);
		code = TextSearch.ReplaceWord(code, "string.CompareOrdinal", "String.CompareOrdinal", true, true);

		// CompareOrdinal is rewritten only when its result is compared with a literal 0. The call
		// and the comparison then become a direct comparison of the two operands:
		// "String.CompareOrdinal(x, y) >= 0" becomes "x >= y".
		int compareOrdinalSearch = -1;
		while ((compareOrdinalSearch = TextSearch.IndexOfWord(code, "String.CompareOrdinal(", compareOrdinalSearch + 1, true)) > -1)
		{
			int compareOrdinalParen = code.IndexOf('(', compareOrdinalSearch);
			int compareOrdinalParenClose = Brackets.FindClose(code, compareOrdinalParen);
			if (compareOrdinalParenClose > -1)
			{
				string operands = Brackets.GetInner(code, compareOrdinalParen);
				if (operands.Length > 0)
				{
					string[] parts = TextSearch.SplitOutsideBrackets(operands, ',', false);
					if (parts.Length == 2)
					{
						string comparison;
						// The six operators are tested with and without a space before the 0. None
						// of the patterns is a prefix of another, so the order of the tests
						// doesn't change which one matches.
						if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, "== 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, "==0", true, false, true))
						{
							comparison = "==";
						}
						else if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, "!= 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, "!=0", true, false, true))
						{
							comparison = "!=";
						}
						else if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, "> 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, ">0", true, false, true))
						{
							comparison = ">";
						}
						else if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, ">= 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, ">=0", true, false, true))
						{
							comparison = ">=";
						}
						else if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, "< 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, "<0", true, false, true))
						{
							comparison = "<";
						}
						else if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, "<= 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, "<=0", true, false, true))
						{
							comparison = "<=";
						}
						else
						{
							// A call compared with anything else ends the whole method here, so
							// the Compare and Format passes below do not run for this code.
							return;
						}
						// The first '0' after the closing parenthesis is the literal of the
						// matched comparison, so the replaced span covers the call, the operator
						// and the zero.
						int comparedTo0Index = code.IndexOf('0', compareOrdinalParenClose + 1);
						code = TextEdit.ReplaceRange(code, compareOrdinalSearch, 1 + comparedTo0Index - compareOrdinalSearch, parts[0].Trim() + " " + comparison + " " + parts[1].Trim());
					}
				}
			}
		}

		code = TextSearch.ReplaceWord(code, "System.String.Compare", "String.Compare", true, true);
		code = TextSearch.ReplaceWord(code, "string.Compare", "String.Compare", true, true);

		// Only the three-argument form is handled, and the third argument decides the result.
		// Ordinal gives a plain comparison, while OrdinalIgnoreCase or the literal true compares
		// upper-cased operands: "String.Compare(a, b, true) == 0" becomes "a.upper() ==
		// b.upper()". Any other comparison value is matched but left unchanged.
		int compareSearch = -1;
		while ((compareSearch = TextSearch.IndexOfWord(code, "String.Compare(", compareSearch + 1, true)) > -1)
		{
			int compareOrdinalParen = code.IndexOf('(', compareSearch);
			int compareOrdinalParenClose = Brackets.FindClose(code, compareOrdinalParen);
			if (compareOrdinalParenClose > -1)
			{
				string operands = Brackets.GetInner(code, compareOrdinalParen);
				if (operands.Length > 0)
				{
					string[] parts = TextSearch.SplitOutsideBrackets(operands, ',', false);
					if (parts.Length == 3)
					{
						string niceStringComparison = parts[2].Trim();
						bool isOrdinal = niceStringComparison == "System.StringComparison.Ordinal" || niceStringComparison == "StringComparison.Ordinal";
						bool isOrdinalIgnoreCase = niceStringComparison == "true" || niceStringComparison == "System.StringComparison.OrdinalIgnoreCase" || niceStringComparison == "StringComparison.OrdinalIgnoreCase";

						string comparison;
						if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, "== 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, "==0", true, false, true))
						{
							comparison = "==";
						}
						else if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, "!= 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, "!=0", true, false, true))
						{
							comparison = "!=";
						}
						else if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, "> 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, ">0", true, false, true))
						{
							comparison = ">";
						}
						else if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, ">= 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, ">=0", true, false, true))
						{
							comparison = ">=";
						}
						else if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, "< 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, "<0", true, false, true))
						{
							comparison = "<";
						}
						else if (TextSearch.IsAt(code, compareOrdinalParenClose + 1, "<= 0", true, false, true) || TextSearch.IsAt(code, compareOrdinalParenClose + 1, "<=0", true, false, true))
						{
							comparison = "<=";
						}
						else
						{
							// As in the CompareOrdinal pass, a result not compared with zero
							// leaves the method, which skips the Format pass.
							return;
						}
						int comparedTo0Index = code.IndexOf('0', compareOrdinalParenClose + 1);
						if (isOrdinal)
						{
							code = TextEdit.ReplaceRange(code, compareSearch, 1 + comparedTo0Index - compareSearch, parts[0].Trim() + " " + comparison + " " + parts[1].Trim());
						}
						else if (isOrdinalIgnoreCase)
						{
							code = TextEdit.ReplaceRange(code, compareSearch, 1 + comparedTo0Index - compareSearch, parts[0].Trim() + ".upper() " + comparison + " " + parts[1].Trim() + ".upper()");
						}
					}
				}
			}
		}

		// Format is folded to the lower-case string.Format spelling, unlike the passes above.
		code = TextSearch.ReplaceWord(code, "System.String.Format", "string.Format", true, true);
		code = TextSearch.ReplaceWord(code, "String.Format", "string.Format", true, true);

		int formatSearch = -1;
		while ((formatSearch = TextSearch.IndexOfWord(code, "string.Format", formatSearch + 1, true)) > -1)
		{
			if (App.Aborted)
			{
				return;
			}
			// A reference to string.Format that isn't followed by an opening parenthesis is
			// skipped.
			if (TextSearch.NextNonSpace(code, formatSearch + "string.Format".Length) == '(')
			{
				int parenStringFormat = code.IndexOf('(', formatSearch);
				int closeParenStringFormat = Brackets.FindClose(code, parenStringFormat);
				if (closeParenStringFormat == -1)
				{
					// An unbalanced parenthesis ends the method and leaves the rest of the code as
					// it is.
					return;
				}
				string operands = Brackets.GetInner(code, parenStringFormat, closeParenStringFormat);
				// with formatStringExpression.format(variableExpression)
				if (operands.Length > 0)
				{
					string[] parts = TextSearch.SplitOutsideBrackets(operands, ',', false);
					if (parts.Length >= 2)
					{
						string formatStringExpression = parts[0].Trim();
						// Only a quoted literal that contains both braces is converted. Its
						// placeholders are translated by ConvertFormatString, and the remaining
						// arguments are rejoined with ", " inside a .format call, so
						// string.Format("{0}-{1}", a, b) becomes the converted literal followed by
						// ".format(a, b)".
						if (TextEdit.StartsWithText(formatStringExpression, "\"") && TextEdit.EndsWithText(formatStringExpression, "\"") && formatStringExpression.IndexOf('{') != -1 && formatStringExpression.IndexOf('}') != -1)
						{
							string pythonFormatStringExpression = ConvertFormatString(formatStringExpression);
							string arguments = "";
							for (int x = 1; x < parts.Length; ++x)
							{
								if (x > 1)
								{
									arguments = arguments + ", ";
								}
								arguments = arguments + parts[x].Trim();
							}
							code = TextEdit.ReplaceRange(code, formatSearch, 1 + closeParenStringFormat - formatSearch, pythonFormatStringExpression + ".format(" + arguments + ")");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Renames list-like and dictionary-like .NET type names, short and namespace-qualified, to
	/// Python's list and dict. These are the same names that IsListType and IsDictionaryType test
	/// for.
	/// </summary>
	public static void ConvertCollectionTypeNames(ref string code)
	{
		code = TextSearch.ReplaceWord(code, "List", "list", false, true);
		code = TextSearch.ReplaceWord(code, "System.Collections.Generic.List", "list", false, true);
		code = TextSearch.ReplaceWord(code, "IList", "list", false, true);
		code = TextSearch.ReplaceWord(code, "System.Collections.Generic.IList", "list", false, true);
		code = TextSearch.ReplaceWord(code, "ArrayList", "list", false, true);
		code = TextSearch.ReplaceWord(code, "System.Collections.ArrayList", "list", false, true);

		code = TextSearch.ReplaceWord(code, "Dictionary", "dict", false, true);
		code = TextSearch.ReplaceWord(code, "System.Collections.Generic.Dictionary", "dict", false, true);
		code = TextSearch.ReplaceWord(code, "Hashtable", "dict", false, true);
		code = TextSearch.ReplaceWord(code, "System.Collections.Hashtable", "dict", false, true);
		code = TextSearch.ReplaceWord(code, "IDictionary", "dict", false, true);
		code = TextSearch.ReplaceWord(code, "System.Collections.Generic.IDictionary", "dict", false, true);
		code = TextSearch.ReplaceWord(code, "ConcurrentDictionary", "dict", false, true);
		code = TextSearch.ReplaceWord(code, "System.Collections.Concurrent.ConcurrentDictionary", "dict", false, true);
		code = TextSearch.ReplaceWord(code, "SortedDictionary", "dict", false, true);
		code = TextSearch.ReplaceWord(code, "System.Collections.Generic.SortedDictionary", "dict", false, true);
	}

	/// <summary>
	/// Prefixes under which ConvertMathMethods maps constants, Abs, Max, Min, Round and the
	/// MathMembers functions for double and float, in keyword, short and qualified spellings.
	/// </summary>
	private static readonly List<string> FloatingPointTypes = new List<string>()
		{ "double", "System.Double", "Double", "float", "System.Single", "Single" };
	/// <summary>
	/// Decimal spellings; for these only Abs, Max, Min, Round, Ceiling, CopySign and Floor are
	/// mapped.
	/// </summary>
	private static readonly List<string> DecimalTypes = new List<string>()
		{ "decimal", "System.Decimal", "Decimal" };
	/// <summary>
	/// Signed integer spellings, used with Abs, Max, Min, CopySign and Log2.
	/// </summary>
	private static readonly List<string> SignedIntegerTypes = new List<string>()
		{ "sbyte", "System.SByte", "SByte", "short", "System.Int16", "Int16", "int", "System.Int32", "Int32", "long", "System.Int64", "Int64" };
	/// <summary>
	/// Unsigned integer spellings, used with Max, Min and Log2 only.
	/// </summary>
	private static readonly List<string> UnsignedIntegerTypes = new List<string>()
		{ "byte", "System.Byte", "Byte", "ushort", "System.UInt16", "UInt16", "uint", "System.UInt32", "UInt32", "ulong", "System.UInt64", "UInt64" };
	/// <summary>
	/// Spellings of Pow whose two-argument calls become the ** operator.
	/// </summary>
	private static readonly List<string> PowMethods = new List<string>()
		{ "Math.Pow", "MathF.Pow", "double.Pow", "System.Double.Pow", "Double.Pow", "float.Pow", "System.Single.Pow", "Single.Pow" };
	/// <summary>
	/// Spellings of Sign whose one-argument calls become a difference of two comparisons.
	/// </summary>
	private static readonly List<string> SignMethods = new List<string>()
		{ "Math.Sign", "MathF.Sign", "double.Sign", "System.Double.Sign", "Double.Sign", "float.Sign", "System.Single.Sign", "Single.Sign", "decimal.Sign", "System.Decimal.Sign", "Decimal.Sign", "byte.Sign", "System.Byte.Sign", "Byte.Sign", "sbyte.Sign", "System.SByte.Sign", "SByte.Sign", "short.Sign", "System.Int16.Sign", "Int16.Sign", "ushort.Sign", "System.UInt16.Sign", "UInt16.Sign", "int.Sign", "System.Int32.Sign", "Int32.Sign", "uint.Sign", "System.UInt32.Sign", "UInt32.Sign", "long.Sign", "System.Int64.Sign", "Int64.Sign", "ulong.Sign", "System.UInt64.Sign", "UInt64.Sign" };

	/// <summary>
	/// Maps numeric static members to Python. Abs, Max, Min and Round go to builtins and the rest
	/// to math-module names; then Pow becomes ** and Sign a comparison expression. Code without a
	/// dot holds no qualified member and is returned unchanged. When ManageImports is on and
	/// "math." appears in the result, the math import is added.
	/// </summary>
	public static void ConvertMathMethods(ref string code)
	{
		if (code.IndexOf('.') == -1)
		{
			return;
		}

		// System.Math and System.MathF are folded to their short forms first, so each later
		// pattern needs only one spelling.
		code = TextSearch.ReplaceWord(code, "System.Math.", "Math.", true, true);
		code = TextSearch.ReplaceWord(code, "System.MathF.", "MathF.", true, true);

		foreach (string currentSingleIntegerType in SignedIntegerTypes)
		{
			code = TextSearch.ReplaceWord(code, currentSingleIntegerType + ".Abs", "abs", true, true);
			code = TextSearch.ReplaceWord(code, currentSingleIntegerType + ".Max", "max", true, true);
			code = TextSearch.ReplaceWord(code, currentSingleIntegerType + ".Min", "min", true, true);
			code = TextSearch.ReplaceWord(code, currentSingleIntegerType + ".CopySign", "math.copysign", true, true);
			code = TextSearch.ReplaceWord(code, currentSingleIntegerType + ".Log2", "math.log2", true, true);
		}
		foreach (string currentSingleIntegerType in UnsignedIntegerTypes)
		{
			code = TextSearch.ReplaceWord(code, currentSingleIntegerType + ".Max", "max", true, true);
			code = TextSearch.ReplaceWord(code, currentSingleIntegerType + ".Min", "min", true, true);
			code = TextSearch.ReplaceWord(code, currentSingleIntegerType + ".Log2", "math.log2", true, true);
		}
		foreach (string floatingPointType in DecimalTypes)
		{
			code = TextSearch.ReplaceWord(code, floatingPointType + ".Abs", "abs", true, true);
			code = TextSearch.ReplaceWord(code, floatingPointType + ".Max", "max", true, true);
			code = TextSearch.ReplaceWord(code, floatingPointType + ".Min", "min", true, true);
			code = TextSearch.ReplaceWord(code, floatingPointType + ".Round", "round", true, true);
			code = TextSearch.ReplaceWord(code, floatingPointType + ".Ceiling", "math.ceil", true, true);
			code = TextSearch.ReplaceWord(code, floatingPointType + ".CopySign", "math.copysign", true, true);
			code = TextSearch.ReplaceWord(code, floatingPointType + ".Floor", "math.floor", true, true);
		}

		foreach (string currentFloatingPointType in FloatingPointTypes)
		{
			code = TextSearch.ReplaceWord(code, currentFloatingPointType + ".E", "math.e", true, true);
			code = TextSearch.ReplaceWord(code, currentFloatingPointType + ".Pi", "math.pi", true, true);
			code = TextSearch.ReplaceWord(code, currentFloatingPointType + ".NaN", "math.nan", true, true);
			code = TextSearch.ReplaceWord(code, currentFloatingPointType + ".IsNaN", "math.isnan", true, true);
			code = TextSearch.ReplaceWord(code, currentFloatingPointType + ".IsInfinity", "math.isinf", true, true);
			code = TextSearch.ReplaceWord(code, currentFloatingPointType + ".Abs", "abs", true, true);
			code = TextSearch.ReplaceWord(code, currentFloatingPointType + ".Max", "max", true, true);
			code = TextSearch.ReplaceWord(code, currentFloatingPointType + ".Min", "min", true, true);
			code = TextSearch.ReplaceWord(code, currentFloatingPointType + ".Round", "round", true, true);

			// The eighteen MathMembers replacements run only while the type prefix still occurs
			// somewhere in the code.
			if (TextSearch.IndexOfWord(code, currentFloatingPointType + ".", 0, true) > -1)
			{
				foreach (string currentMember in MathMembers.Keys)
				{
					code = TextSearch.ReplaceWord(code, currentFloatingPointType + "." + currentMember, "math." + MathMembers[currentMember], true, true);
				}
			}
		}

		// Math and MathF get the same mapping; each presence check skips that prefix's
		// replacements when the prefix is absent.
		if (TextSearch.IndexOfWord(code, "Math.", 0, true) > -1)
		{
			code = TextSearch.ReplaceWord(code, "Math.PI", "math.pi", true, true);
			code = TextSearch.ReplaceWord(code, "Math.E", "math.e", true, true);
			code = TextSearch.ReplaceWord(code, "Math.Abs", "abs", true, true);
			code = TextSearch.ReplaceWord(code, "Math.Max", "max", true, true);
			code = TextSearch.ReplaceWord(code, "Math.Min", "min", true, true);
			code = TextSearch.ReplaceWord(code, "Math.Round", "round", true, true);

			foreach (string currentMember in MathMembers.Keys)
			{
				code = TextSearch.ReplaceWord(code, "Math." + currentMember, "math." + MathMembers[currentMember], true, true);
			}
		}
		if (TextSearch.IndexOfWord(code, "MathF.", 0, true) > -1)
		{
			code = TextSearch.ReplaceWord(code, "MathF.PI", "math.pi", true, true);
			code = TextSearch.ReplaceWord(code, "MathF.E", "math.e", true, true);
			code = TextSearch.ReplaceWord(code, "MathF.Abs", "abs", true, true);
			code = TextSearch.ReplaceWord(code, "MathF.Max", "max", true, true);
			code = TextSearch.ReplaceWord(code, "MathF.Min", "min", true, true);
			code = TextSearch.ReplaceWord(code, "MathF.Round", "round", true, true);

			foreach (string currentMember in MathMembers.Keys)
			{
				code = TextSearch.ReplaceWord(code, "MathF." + currentMember, "math." + MathMembers[currentMember], true, true);
			}
		}

		// Each two-argument Pow call becomes "a ** b", and an operand is parenthesised when
		// Operands.NeedsParentheses says so: "Math.Pow(x + 1, 2)" becomes "(x + 1) ** 2" if that
		// check holds for "x + 1".
		if (code.Contains(".Pow("))
		{
			foreach (string element in PowMethods)
			{
				int searchIndex = -1;
				// Restarting at the same index after a rewrite lets a nested call that now begins
				// there be found: in Math.Pow(Math.Pow(a, 2), 3) the outer call is rewritten first
				// and the inner one on the next search.
				while ((searchIndex = TextSearch.IndexOfWord(code, element + "(", searchIndex + 1, true)) > -1)
				{
					int powParen = code.IndexOf('(', searchIndex);
					int powParenClose = Brackets.FindClose(code, powParen);
					if (powParenClose > -1)
					{
						string operands = Brackets.GetInner(code, powParen, powParenClose);
						if (operands.Length > 0)
						{
							string[] operandParts = TextSearch.SplitOutsideBrackets(operands, ',', false);
							if (operandParts.Length == 2)
							{
								bool encloseA = Operands.NeedsParentheses(operandParts[0].Trim());
								bool encloseB = Operands.NeedsParentheses(operandParts[1].Trim());

								code = TextEdit.ReplaceRange(code, searchIndex, 1 + powParenClose - searchIndex, (encloseA ? "(" + operandParts[0].Trim() + ")" : operandParts[0].Trim()) + " ** " + (encloseB ? "(" + operandParts[1].Trim() + ")" : operandParts[1].Trim()));
								--searchIndex; // move the search focus back since we just modified the expression and want to check the parent expression for pow
							}
						}
					}
				}
			}
		}

		// "Math.Sign(x - 3)" becomes "(((x - 3) > 0) - ((x - 3) < 0))". For x = 1 that is False -
		// True, which Python evaluates as -1. The operand text appears once per comparison.
		if (code.Contains(".Sign("))
		{
			foreach (string element in SignMethods)
			{
				int searchIndex = -1;
				while ((searchIndex = TextSearch.IndexOfWord(code, element + "(", searchIndex + 1, true)) > -1)
				{
					int signParen = code.IndexOf('(', searchIndex);
					int signParenClose = Brackets.FindClose(code, signParen);
					if (signParenClose > -1)
					{
						string operand = Brackets.GetInner(code, signParen, signParenClose);
						if (operand.Length > 0)
						{
							if (TextSearch.SplitOutsideBrackets(operand, ',', false).Length == 1)
							{
								// Sign gives -1, 0 or 1. The difference of the two comparisons
								// gives the same values, including 0 for 0.
								code = TextEdit.ReplaceRange(code, searchIndex, 1 + signParenClose - searchIndex, "(((" + operand + ") > 0) - ((" + operand + ") < 0))");
							}
						}
					}
				}
			}
		}

		// The import is recorded only when "math." is still present after all rewrites, so code
		// mapped only to builtins such as abs or max adds nothing.
		if (App.ManageImports && TextSearch.IndexOfWord(code, "math.", 0, true) > -1)
		{
			Imports.Add("math");
		}
	}

	/// <summary>
	/// Rewrites char static calls into str method calls and handles char.ToString through
	/// UnwrapMethodCall. Char and System.Char are first folded to the char keyword, and this
	/// replacement covers every whole-word Char, not only ones before a dot. When isalpha or
	/// isalnum calls are present afterwards, a note of the matching kind is recorded.
	/// </summary>
	public static void ConvertCharMethods(ref string code)
	{
		if (code.IndexOf('.') == -1)
		{
			return;
		}

		code = TextSearch.ReplaceWord(code, "System.Char", "char", true, true);
		code = TextSearch.ReplaceWord(code, "Char", "char", true, true);

		if (TextSearch.IndexOfWord(code, "char.", 0, true) > -1)
		{
			// Runs before the member loop, which covers only the CharMembers names and has no
			// entry for ToString.
			MethodCallRewriter.UnwrapMethodCall(ref code, "char.ToString", 1, true);

			foreach (string currentMember in CharMembers.Keys)
			{
				MethodCallRewriter.StaticToInstance(ref code, "char." + currentMember, CharMembers[currentMember]);
			}

			// The check scans the whole code, so an isalpha call already present before this
			// method ran also records the note.
			if (TextSearch.IndexOfWord(code, ".isalpha()", 0, true) > -1)
			{
				Notes.Add(NoteKind.DotNetIsLetterVsPythonIsAlpha);
			}
			if (TextSearch.IndexOfWord(code, ".isalnum()", 0, true) > -1)
			{
				Notes.Add(NoteKind.DotNetIsLetterOrDigitVsPythonIsAlnum);
			}
		}
	}

	/// <summary>
	/// Rewrites console I/O: ReadLine() becomes input(), WriteLine becomes python_print, and a
	/// Console.Write statement becomes python_print with end = "". Write is handled only when the
	/// code, after leading whitespace, starts with the call, so a Write inside a larger statement
	/// is left unchanged.
	/// </summary>
	public static void ConvertConsoleMethods(ref string code)
	{
		code = TextSearch.ReplaceWord(code, "System.Console.ReadLine()", "input()", true, true);
		code = TextSearch.ReplaceWord(code, "Console.ReadLine()", "input()", true, true);

		code = TextSearch.ReplaceWord(code, "System.Console.WriteLine", "python_print", true, true);
		code = TextSearch.ReplaceWord(code, "Console.WriteLine", "python_print", true, true);

		code = TextSearch.ReplaceWord(code, "System.Console.Write", "Console.Write", true, true);
		if (TextEdit.StartsWithText(code.TrimStart(), "Console.Write("))
		{
			// Because the code starts with the call, the first '(' in it is the call's own
			// parenthesis.
			int writeParen = code.IndexOf('(');
			int writeParenClose = Brackets.FindClose(code, writeParen);
			if (writeParenClose > -1)
			{
				string operands = Brackets.GetInner(code, writeParen, writeParenClose);
				if (operands.Length == 0)
				{
					return; // error
				}
				string[] operandParts = TextSearch.SplitOutsideBrackets(operands, ',', false);
				int concoleIndex = TextEdit.IndexOfFrom(code, "Console");
				if (operandParts.Length == 1)
				{
					// A single argument is passed through untouched: "Console.Write(x)" becomes
					// python_print(x, end = "").
					code = TextEdit.ReplaceRange(code, concoleIndex, 1 + writeParenClose - concoleIndex, "python_print(" + operands + ", end = \"\")");
				}
				else
				{
					// With more than one argument, the first must be a string literal. It is
					// converted as a composite format string and the rest become .format
					// arguments, so Console.Write("{0} ", n) turns into python_print of the
					// converted literal with .format(n) and end = "".
					string formatArg = operandParts[0].Trim();
					if (formatArg.Length == 0)
					{
						return; // error
					}
					if (!TextEdit.StartsWithText(formatArg, "\""))
					{
						return; // not supported: Console.Write(NonLiteralString)
					}
					string pythonFormatArg = ConvertFormatString(formatArg);
					string formatMethodCall = "python_print(" + pythonFormatArg + ".format(";
					for (int x = 1; x < operandParts.Length; ++x)
					{
						if (x > 1)
						{
							formatMethodCall = formatMethodCall + ", ";
						}
						formatMethodCall = formatMethodCall + operandParts[x].Trim();
					}

					formatMethodCall = formatMethodCall + "), end = \"\")";
					code = TextEdit.ReplaceRange(code, concoleIndex, 1 + writeParenClose - concoleIndex, formatMethodCall);
				}
			}
		}
	}

	/// <summary>
	/// Rewrites object members to Python operators and builtins in six passes: instance Equals,
	/// ToString, GetHashCode, GetType, two-argument ReferenceEquals and two-argument Equals. Most
	/// passes first ask Conversion.Symbols.FindSpecial about the expression and apply the generic
	/// rewrite only when it returns null. The context is passed to TokenConverter for the span
	/// built by the ToString pass.
	/// </summary>
	public static void ConvertObjectMethods(ref string code, TypeAnalysis.Context context)
	{
		int equalsSearch = -1;
		while ((equalsSearch = TextSearch.IndexOfToken(code, ".Equals(", equalsSearch + 1, false, true)) > -1)
		{
			// The receiver expression is taken from the text before the call; an empty result
			// skips this match.
			string expression = Expressions.GetExpressionBefore(code, equalsSearch + 1);
			if (expression.Length > 0)
			{
				// A literal receiver is compared by value: "abc".Equals(s) becomes "abc" == s, and
				// with "not" in front it becomes "abc" != s.
				if (TypeInfo.IsLiteral(expression))
				{
					int equalsParen = code.IndexOf('(', equalsSearch);
					int equalsParenClose = Brackets.FindClose(code, equalsParen);
					if (equalsParenClose > -1)
					{
						string argument = Brackets.GetInner(code, equalsParen, equalsParenClose);
						if (argument.Length > 0)
						{
							if (TextSearch.SplitOutsideBrackets(argument, ',', false).Length == 1)
							{
								int expressionStart = TextEdit.LastIndexOfBefore(code, expression, equalsSearch);
								if (expressionStart > 0 && TextSearch.IsBefore(code, expressionStart - 1, "not", true, false, true))
								{
									code = TextEdit.ReplaceRange(code, expressionStart, 1 + equalsParenClose - expressionStart, expression + " != " + argument);
									// The "not" still sits before the rewritten text; removing it
									// leaves a doubled space, which CollapseSpaces folds.
									int notStart = TextEdit.LastIndexOfBefore(code, "not", expressionStart); // not expression != argument
									code = code.Remove(notStart, "not".Length); // expression != argument
									TextSearch.CollapseSpaces(ref code);
								}
								else
								{
									code = TextEdit.ReplaceRange(code, expressionStart, 1 + equalsParenClose - expressionStart, expression + " == " + argument);
								}
							}
						}
					}
				}
				else
				{
					// When TrySplitMember yields a class name with no field or property and
					// IsValueType accepts it, == and != are used. In every other case, including a
					// failed split, the result uses is and is not, so "obj.Equals(other)" becomes
					// "obj is other".
					if (Conversion.Symbols.FindSpecial(expression + ".Equals", false) == null)
					{
						int equalsParen = code.IndexOf('(', equalsSearch);
						int equalsParenClose = Brackets.FindClose(code, equalsParen);
						if (equalsParenClose > -1)
						{
							string argument = Brackets.GetInner(code, equalsParen, equalsParenClose);
							if (argument.Length > 0)
							{
								if (TextSearch.SplitOutsideBrackets(argument, ',', false).Length == 1)
								{
									int expressionStart = TextEdit.LastIndexOfBefore(code, expression, equalsSearch);
									string className;
									string fieldName, propertyName;
									if (TypeInfo.TrySplitMember(expression, out className, out fieldName, out propertyName, false, false))
									{
										if (fieldName.Length == 0 && propertyName.Length == 0 && TypeInfo.IsValueType(className))
										{
											if (expressionStart > 0 && TextSearch.IsBefore(code, expressionStart - 1, "not", true, false, true))
											{
												// Here the "not" is dropped by starting the replaced
												// span at the keyword itself rather than removing it
												// afterwards.
												int notStart = TextEdit.LastIndexOfBefore(code, "not", expressionStart - 1);
												code = TextEdit.ReplaceRange(code, notStart, 1 + equalsParenClose - notStart, expression + " != " + argument);
											}
											else
											{
												code = TextEdit.ReplaceRange(code, expressionStart, 1 + equalsParenClose - expressionStart, expression + " == " + argument);
											}
										}
										else
										{
											if (expressionStart > 0 && TextSearch.IsBefore(code, expressionStart - 1, "not", true, false, true))
											{
												int notStart = TextEdit.LastIndexOfBefore(code, "not", expressionStart - 1);
												code = TextEdit.ReplaceRange(code, notStart, 1 + equalsParenClose - notStart, expression + " is not " + argument);
											}
											else
											{
												code = TextEdit.ReplaceRange(code, expressionStart, 1 + equalsParenClose - expressionStart, expression + " is " + argument);
											}
										}
									}
									else
									{
										if (expressionStart > 0 && TextSearch.IsBefore(code, expressionStart - 1, "not", true, false, true))
										{
											int notStart = TextEdit.LastIndexOfBefore(code, "not", expressionStart - 1);
											code = TextEdit.ReplaceRange(code, notStart, 1 + equalsParenClose - notStart, expression + " is not " + argument);
										}
										else
										{
											code = TextEdit.ReplaceRange(code, expressionStart, 1 + equalsParenClose - expressionStart, expression + " is " + argument);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		// "x.ToString()" becomes "str(x)", with one set of outer parentheses removed, so "(a +
		// b).ToString()" gives "str(a + b)". The new str(...) span is then passed to
		// TokenConverter with the string type and the caller's context.
		int searchIndex_ToString = -1;
		while ((searchIndex_ToString = TextSearch.IndexOfToken(code, ".ToString()", searchIndex_ToString + 1, false, true)) > -1)
		{
			string expression = Expressions.GetExpressionBefore(code, searchIndex_ToString + 1);
			if (expression.Length > 0)
			{
				if (Conversion.Symbols.FindSpecial(expression + ".ToString()", true) == null)
				{
					int expressionStart = TextEdit.LastIndexOfBefore(code, expression, searchIndex_ToString);

					expression = Operands.RemoveOuterParentheses(expression);

					int endTranslateRange = searchIndex_ToString + ".ToString()".Length;
					code = TextEdit.ReplaceRange(code, expressionStart, endTranslateRange - expressionStart, "str(" + expression + ")");

					int actionStart = expressionStart;
					int actionStop = expressionStart + ("str(" + expression + ")").Length;
					TokenConverter newTokenConversion = new TokenConverter("string", "", "", new ConversionSettings(), false);
					int offset = 0;
					TokenConverter.Convert(newTokenConversion, ref code, false, ref actionStart, ref actionStop, "", null, ref offset, context);
				}
			}
		}

		// "x.GetHashCode()" becomes "hash(x)" unless FindSpecial has an entry for that expression.
		int searchIndex_HashCode = -1;
		while ((searchIndex_HashCode = TextSearch.IndexOfToken(code, ".GetHashCode()", searchIndex_HashCode + 1, false, true)) > -1)
		{
			string expression = Expressions.GetExpressionBefore(code, searchIndex_HashCode + 1);
			if (expression.Length > 0)
			{
				if (Conversion.Symbols.FindSpecial(expression + ".GetHashCode()", true) == null)
				{
					int expressionStart = TextEdit.LastIndexOfBefore(code, expression, searchIndex_HashCode);

					int endTranslateRange = searchIndex_HashCode + ".GetHashCode()".Length;
					code = TextEdit.ReplaceRange(code, expressionStart, endTranslateRange - expressionStart, "hash(" + expression + ")");
				}
			}
		}

		// The token has no leading dot. The expression before it, if there is one, is wrapped in
		// type(...) together with everything up to the closing parenthesis, and a bare GetType()
		// becomes type(self).
		int searchIndex_GetType = -1;
		while ((searchIndex_GetType = TextSearch.IndexOfToken(code, "GetType()", searchIndex_GetType + 1, false, true)) > -1)
		{
			int getTypeEnd = searchIndex_GetType + "GetType()".Length;
			string expression = Expressions.GetExpressionBefore(code, searchIndex_GetType);
			if (expression.Length > 0)
			{
				int expressionStart = TextEdit.LastIndexOfBefore(code, expression, searchIndex_GetType);
				code = TextEdit.ReplaceRange(code, expressionStart, getTypeEnd - expressionStart, "type(" + expression + ")");
			}
			else
			{
				code = TextEdit.ReplaceRange(code, searchIndex_GetType, getTypeEnd - searchIndex_GetType, "type(self)");
			}
		}

		// Two-argument ReferenceEquals becomes an identity test: "ReferenceEquals(a, b)" gives "a
		// is b", and a '!' or "not" before the call gives "a is not b".
		int referenceEqualsParen = -1;
		while ((referenceEqualsParen = TextSearch.IndexOfToken(code, "ReferenceEquals(", referenceEqualsParen + 1, false, true)) > -1)
		{
			if (App.Aborted)
			{
				return;
			}
			int openParen = code.IndexOf('(', referenceEqualsParen);
			int openParenClose = Brackets.FindClose(code, openParen);
			if (openParenClose > -1)
			{
				string operands = Brackets.GetInner(code, openParen, openParenClose);
				if (operands.Length > 0)
				{
					string[] parts = TextSearch.SplitOutsideBrackets(operands, ',', false);
					if (parts.Length == 2)
					{
						string thisQualifier;
						// An unqualified call gets "this." inserted, so the qualifier can be
						// looked up and the replaced span can start at it. The three indices move
						// by the five inserted characters so they still mark the same text.
						if (Identifiers.IsQualified(code, referenceEqualsParen))
						{
							thisQualifier = Operands.GetOperandBefore(code, referenceEqualsParen - 1, Precedence.None);
						}
						else
						{
							thisQualifier = "this";
							code = code.Insert(referenceEqualsParen, "this.");
							referenceEqualsParen += "this.".Length;
							openParen += "this.".Length;
							openParenClose += "this.".Length;
						}

						if (Conversion.Symbols.FindSpecial(thisQualifier + ".ReferenceEquals") == null)
						{
							// The qualifier is found backwards from the call, so the replacement
							// covers "this.ReferenceEquals(a, b)" or "obj.ReferenceEquals(a, b)"
							// whole.
							int referenceEqualsMethodCallStart = TextEdit.LastIndexOfBefore(code, thisQualifier, referenceEqualsParen);
							// negated 'ReferenceEquals(X, Y)', so: X is not Y
							if (referenceEqualsMethodCallStart > 0 && TextSearch.PreviousNonSpace(code, referenceEqualsMethodCallStart - 1) == '!')
							{
								int notStart = code.LastIndexOf('!', referenceEqualsMethodCallStart - 1);
								code = TextEdit.ReplaceRange(code, notStart, 1 + openParenClose - notStart, parts[0].Trim() + " is not " + parts[1].Trim());
							}
							else if (referenceEqualsMethodCallStart > 0 && TextSearch.IsBefore(code, referenceEqualsMethodCallStart - 1, "not", true, false, true))
							{
								int notStart = TextEdit.LastIndexOfBefore(code, "not", referenceEqualsMethodCallStart - 1);
								code = TextEdit.ReplaceRange(code, notStart, 1 + openParenClose - notStart, parts[0].Trim() + " is not " + parts[1].Trim());
							}
							else
							{
								code = TextEdit.ReplaceRange(code, referenceEqualsMethodCallStart, 1 + openParenClose - referenceEqualsMethodCallStart, parts[0].Trim() + " is " + parts[1].Trim());
							}
						}
					}
				}
			}
		}

		// Two-argument Equals calls become == or !=. A second argument that starts with
		// StringComparison marks the string-comparison form and is skipped, as is a qualifier
		// whose kind is string. ReferenceEquals calls rewritten by the previous pass no longer
		// contain this token.
		int equalsParenSearch = -1;
		while ((equalsParenSearch = TextSearch.IndexOfToken(code, "Equals(", equalsParenSearch + 1, false, true)) > -1)
		{
			if (App.Aborted)
			{
				return;
			}
			int openParen = code.IndexOf('(', equalsParenSearch);
			int openParenClose = Brackets.FindClose(code, openParen);
			if (openParenClose > -1)
			{
				string operands = Brackets.GetInner(code, openParen, openParenClose);
				if (operands.Length > 0)
				{
					string[] parts = TextSearch.SplitOutsideBrackets(operands, ',', false);
					if (parts.Length == 2 && !TextSearch.IsAt(parts[1], 0, "StringComparison.", true, true, true) && !TextSearch.IsAt(parts[1], 0, "System.StringComparison.", true, true, true))
					{
						string thisQualifier;
						if (Identifiers.IsQualified(code, equalsParenSearch))
						{
							thisQualifier = Operands.GetOperandBefore(code, equalsParenSearch - 1, Precedence.None);
						}
						else
						{
							thisQualifier = "this";
							code = code.Insert(equalsParenSearch, "this.");
							equalsParenSearch += "this.".Length;
							openParen += "this.".Length;
							openParenClose += "this.".Length;
						}

						if (TypeInfo.GetKind(thisQualifier) != ValueKind.String && Conversion.Symbols.FindSpecial(thisQualifier + ".Equals") == null)
						{
							int equalsMethodCallStart = TextEdit.LastIndexOfBefore(code, thisQualifier, equalsParenSearch);
							// negated 'Equals(X, Y)', so: X != Y
							if (equalsMethodCallStart > 0 && TextSearch.PreviousNonSpace(code, equalsMethodCallStart - 1) == '!')
							{
								int notStart = code.LastIndexOf('!', equalsMethodCallStart - 1);
								code = TextEdit.ReplaceRange(code, notStart, 1 + openParenClose - notStart, parts[0].Trim() + " != " + parts[1].Trim());
							}
							else if (equalsMethodCallStart > 0 && TextSearch.IsBefore(code, equalsMethodCallStart - 1, "not", true, false, true))
							{
								int notStart = TextEdit.LastIndexOfBefore(code, "not", equalsMethodCallStart - 1);
								code = TextEdit.ReplaceRange(code, notStart, 1 + openParenClose - notStart, parts[0].Trim() + " != " + parts[1].Trim());
							}
							else
							{
								code = TextEdit.ReplaceRange(code, equalsMethodCallStart, 1 + openParenClose - equalsMethodCallStart, parts[0].Trim() + " == " + parts[1].Trim());
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Integer Parse spellings, including BigInteger, whose calls with a NumberStyles.HexNumber
	/// second argument become int(text, 16).
	/// </summary>
	private static readonly string[] IntegerParseMethods = new string[]
	{
		"BigInteger.Parse",
		"System.Numerics.BigInteger.Parse",

		"Byte.Parse",
		"System.Byte.Parse",
		"byte.Parse",
		"SByte.Parse",
		"System.SByte.Parse",
		"sbyte.Parse",
		"Int16.Parse",
		"System.Int16.Parse",
		"short.Parse",
		"UInt16.Parse",
		"System.UInt16.Parse",
		"ushort.Parse",
		"Int32.Parse",
		"System.Int32.Parse",
		"int.Parse",
		"UInt32.Parse",
		"System.UInt32.Parse",
		"uint.Parse",
		"Int64.Parse",
		"System.Int64.Parse",
		"long.Parse",
		"UInt64.Parse",
		"System.UInt64.Parse",
		"ulong.Parse",
	};

	/// <summary>
	/// Parse calls are handed to MethodToFunction, each with the count 1: Boolean maps to bool,
	/// every integer type and BigInteger to int, and Single and Double to float. Code without a dot
	/// holds no qualified call and is returned unchanged. The loop at the end handles the
	/// hexadecimal form.
	/// </summary>
	public static void ConvertParseMethods(ref string code)
	{
		if (code.IndexOf('.') == -1)
		{
			return;
		}

		MethodCallRewriter.MethodToFunction(ref code, "Boolean.Parse", "bool", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Boolean.Parse", "bool", 1);
		MethodCallRewriter.MethodToFunction(ref code, "bool.Parse", "bool", 1);

		MethodCallRewriter.MethodToFunction(ref code, "BigInteger.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Numerics.BigInteger.Parse", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "byte.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Byte.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Byte.Parse", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "sbyte.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "SByte.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.SByte.Parse", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "Int16.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Int16.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "short.Parse", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "Int32.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Int32.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "int.Parse", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "Int64.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Int64.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "long.Parse", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "UInt16.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.UInt16.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "ushort.Parse", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "UInt32.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.UInt32.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "uint.Parse", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "UInt64.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.UInt64.Parse", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "ulong.Parse", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "Single.Parse", "float", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Single.Parse", "float", 1);
		MethodCallRewriter.MethodToFunction(ref code, "float.Parse", "float", 1);

		MethodCallRewriter.MethodToFunction(ref code, "double.Parse", "float", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Double.Parse", "float", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Double.Parse", "float", 1);

		// Byte.Parse(expression, NumberStyles.HexNumber) -> int(expression, 16)
		foreach (string currentElement in IntegerParseMethods)
		{
			int searchIndex = -1;
			while ((searchIndex = TextSearch.IndexOfWord(code, currentElement + "(", searchIndex + 1, true)) > -1)
			{
				if (App.Aborted)
				{
					return;
				}
				int hexParen = code.IndexOf('(', searchIndex);
				int hexParenClose = Brackets.FindClose(code, hexParen);
				if (hexParenClose > -1)
				{
					string operands = Brackets.GetInner(code, hexParen, hexParenClose);
					if (operands.Length > 0)
					{
						string[] operandParts = TextSearch.SplitOutsideBrackets(operands, ',', false);
						// The Contains test is a quick filter. Only the two exact HexNumber
						// spellings are rewritten, so "int.Parse(s, NumberStyles.HexNumber)"
						// becomes "int(s, 16)" while other styles are left unchanged.
						if (operandParts.Length == 2 && operandParts[1].Contains("NumberStyles"))
						{
							string stringStyle = operandParts[1].Trim();
							if (stringStyle == "System.Globalization.NumberStyles.HexNumber" || stringStyle == "NumberStyles.HexNumber")
							{
								code = TextEdit.ReplaceRange(code, searchIndex, 1 + hexParenClose - searchIndex, "int(" + operandParts[0].Trim() + ", 16)");
							}
						}
					}
				}
			}
		}
	}

	public static void ConvertConvertMethods(ref string code)
	{
		if (code.IndexOf('.') == -1)
		{
			return;
		}

		MethodCallRewriter.UnwrapMethodCall(ref code, "System.Convert.ToDecimal", 1, true);
		MethodCallRewriter.UnwrapMethodCall(ref code, "Convert.ToDecimal", 1, true);

		MethodCallRewriter.UnwrapMethodCall(ref code, "System.Convert.ToChar", 1, true);
		MethodCallRewriter.UnwrapMethodCall(ref code, "Convert.ToChar", 1, true);

		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToString", "str", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToString", "str", 1);

		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToBoolean", "bool", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToBoolean", "bool", 1);

		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToInt32", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToInt32", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToInt64", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToInt64", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToInt16", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToInt16", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToUInt32", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToUInt32", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToUInt64", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToUInt64", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToUInt16", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToUInt16", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToByte", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToByte", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToSByte", "int", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToSByte", "int", 1);

		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToSingle", "float", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToSingle", "float", 1);

		MethodCallRewriter.MethodToFunction(ref code, "System.Convert.ToDouble", "float", 1);
		MethodCallRewriter.MethodToFunction(ref code, "Convert.ToDouble", "float", 1);
	}

	/// <summary>
	/// Only the current Unix-seconds call is mapped, to int(time.time()), in its qualified and
	/// short spellings.
	/// </summary>
	public static void ConvertDateTimeMethods(ref string code)
	{
		code = TextSearch.ReplaceWord(code, "System.DateTimeOffset.Now.ToUnixTimeSeconds()", "int(time.time())", true, true);
		code = TextSearch.ReplaceWord(code, "DateTimeOffset.Now.ToUnixTimeSeconds()", "int(time.time())", true, true);
	}

	/// <summary>
	/// Rewrites Array.Copy and Array.Sort. Copy is handled only when the code, after leading
	/// whitespace, starts with the call and the length equals the whole source: "Array.Copy(a, b,
	/// a.Length)" and "Array.Copy(a, 0, b, 0, len(a))" both become "b = a.copy()". Sort with one
	/// argument becomes an in-place sort: "Array.Sort(a)" gives "a.sort()".
	/// </summary>
	public static void ConvertArrayStaticMethods(ref string code)
	{
		code = TextSearch.ReplaceWord(code, "System.Array.Copy", "Array.Copy", true, true);

		// Array.Copy(sourceArrayExpression, destinationArrayExpression, lengthExpression); // Copy whole array
		// ->
		// destinationArrayVariable = sourceArrayExpression.copy(); // skip lengthExpression
		if (TextEdit.StartsWithText(code.TrimStart(), "Array.Copy("))
		{
			int methodCallStart = TextEdit.IndexOfFrom(code, "Array.Copy(");
			int arrayCopyParen = code.IndexOf('(', methodCallStart);
			int arrayCopyParenClose = Brackets.FindClose(code, arrayCopyParen);
			if (arrayCopyParenClose > -1)
			{
				string operands = Brackets.GetInner(code, arrayCopyParen, arrayCopyParenClose);
				if (operands.Length > 0)
				{
					string[] parts = TextSearch.SplitOutsideBrackets(operands, ',', false);
					if (parts.Length == 3)
					{
						string sourceArray = parts[0].Trim();
						string destinationArray = parts[1].Trim();
						// The length may be written as source.Length or as len(source); any other
						// length, such as a partial copy, leaves the call unchanged.
						if (parts[2].Trim() == sourceArray + ".Length" || parts[2].Trim() == "len(" + sourceArray + ")")
						{
							code = TextEdit.ReplaceRange(code, methodCallStart, 1 + arrayCopyParenClose - methodCallStart, destinationArray + " = " + sourceArray + ".copy()");
						}
					}
					else if (parts.Length == 5)
					{
						// 5 argument version, only with zero indexes
						if (parts[1].Trim() == "0" && parts[3].Trim() == "0")
						{
							string sourceArray = parts[0].Trim();
							string destinationArray = parts[2].Trim();
							if (parts[4].Trim() == sourceArray + ".Length" || parts[4].Trim() == "len(" + sourceArray + ")")
							{
								code = TextEdit.ReplaceRange(code, methodCallStart, 1 + arrayCopyParenClose - methodCallStart, destinationArray + " = " + sourceArray + ".copy()");
							}
						}
					}
				}
			}
		}

		code = TextSearch.ReplaceWord(code, "System.Array.Sort", "Array.Sort", true, true);

		int sortSearch = -1;
		// Sort calls with a comparer or a range have more than one argument and are left
		// unchanged.
		while ((sortSearch = TextSearch.IndexOfWord(code, "Array.Sort(", sortSearch + 1, true)) > -1)
		{
			int methodCallOpenParen2 = code.IndexOf('(', sortSearch);
			int methodCallCloseParen2 = Brackets.FindClose(code, methodCallOpenParen2);
			if (methodCallCloseParen2 > -1)
			{
				string newOperands2 = Brackets.GetInner(code, methodCallOpenParen2, methodCallCloseParen2);
				if (newOperands2.Length > 0)
				{
					string[] newArgumentExpressions = TextSearch.SplitOutsideBrackets(newOperands2, ',', false);
					if (newArgumentExpressions.Length == 1)
					{
						code = TextEdit.ReplaceRange(code, sortSearch, 1 + methodCallCloseParen2 - sortSearch, newArgumentExpressions[0].Trim() + ".sort()");
					}
				}
			}
		}
	}

	/// <summary>
	/// Converts members used on string literals. A literal followed directly by a dot, or standing
	/// next to a '+', is swapped for the placeholder identifier uniquetempvar. That span is run
	/// through TokenConverter with the string type, and the literal text then goes back in place of
	/// the placeholder. Inside parentheses not preceded by an identifier, the whole parenthesised
	/// group is swapped instead, as in ("x" + y).Length.
	/// </summary>
	public static void ConvertStringLiteralMembers(ref string code)
	{
		int quoteIndex = -1;
		while ((quoteIndex = TextSearch.IndexOfToken(code, "\"", quoteIndex + 1, false, true)) > -1)
		{
			if (App.Aborted)
			{
				return;
			}
			// FindClosingQuote gives the index of the matching quote; without one the code is
			// malformed and the method stops.
			int endQuoteIndex = TextSearch.FindClosingQuote(code, quoteIndex);
			if (endQuoteIndex == -1)
			{
				return; // error in code, such as: string s = "Test;
			}
			string concatenatedLiteralString = "";
			int literalStart = -1;
			if (endQuoteIndex + 1 < code.Length)
			{
				// A dot right after the closing quote means a member is used on the literal
				// itself, as in "a,b".Split(','), so only the literal is swapped out.
				if (code[endQuoteIndex + 1] == '.')
				{
					concatenatedLiteralString = code.Substring(quoteIndex, 1 + endQuoteIndex - quoteIndex);
					literalStart = quoteIndex;
				}
				else if (TextSearch.NextNonSpace(code, endQuoteIndex + 1) == '+' || quoteIndex > 0 && TextSearch.PreviousNonSpace(code, quoteIndex - 1) == '+')
				{
					// For a literal inside parentheses, the character before the '(' decides the
					// span. After an identifier the parentheses are an argument list, so only the
					// literal is taken; otherwise the group from its '(' to its matching ')' is
					// taken.
					if (Brackets.IsEnclosed(code, quoteIndex, BracketKind.Round))
					{
						int expressionStart = Brackets.FindOpen(code, quoteIndex, BracketKind.Round);

						// Guard against a method call before the parentheses such as in: a = Calculator.Add(1, 2) + " sec";
						if (expressionStart > 0 && Identifiers.IsIdentifierChar(TextSearch.PreviousNonSpace(code, expressionStart - 1)))
						{
							concatenatedLiteralString = code.Substring(quoteIndex, 1 + endQuoteIndex - quoteIndex);
							literalStart = quoteIndex;
						}
						else
						{
							int firstClose = Brackets.FindClose(code, expressionStart);
							// The group is taken only when its ')' is not the last character of
							// the code.
							if (firstClose > -1 && firstClose + 1 < code.Length)
							{
								concatenatedLiteralString = code.Substring(expressionStart, 1 + firstClose - expressionStart);
								literalStart = expressionStart;
							}
						}
					}
					else
					{
						concatenatedLiteralString = code.Substring(quoteIndex, 1 + endQuoteIndex - quoteIndex);
						literalStart = quoteIndex;
					}
				}
			}

			if (concatenatedLiteralString.Length > 0 && literalStart > -1)
			{
				code = TextEdit.ReplaceRange(code, literalStart, concatenatedLiteralString.Length, "uniquetempvar");
				int actionStart = literalStart;
				int actionStop = literalStart + "uniquetempvar".Length;
				TokenConverter newTokenConversion = new TokenConverter("string", "", "", new ConversionSettings(), false);
				int offset = 0;
				TokenConverter.Convert(newTokenConversion, ref code, false, ref actionStart, ref actionStop, "", null, ref offset, null);
				// ReplaceWord puts the literal back, which relies on uniquetempvar appearing
				// nowhere else in the code.
				code = TextSearch.ReplaceWord(code, "uniquetempvar", concatenatedLiteralString, true, true);
			}

			// Searching resumes at the closing quote, so a quote inside the literal is not taken
			// as the start of another literal.
			quoteIndex = endQuoteIndex;
		}
	}

	/// <summary>
	/// After a string method has been renamed, converts what is chained after that call. If the
	/// call is followed by nothing, ';' or ')', nothing happens; otherwise TokenConverter runs for
	/// typeName from nameStart to the index just past the closing parenthesis, as for
	/// "s.strip().Length". Text inserted before the name moves nameStart, and nameEnd is moved by
	/// the same amount.
	/// </summary>
	private static void ConvertChainedMethodCall(ref string code, string typeName, ref int nameStart, ref int nameEnd)
	{
		// The first '(' after the name is taken as the renamed call's parenthesis.
		int parenMethodCall = code.IndexOf('(', nameEnd);
		if (parenMethodCall > -1)
		{
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			if (closeParenMethodCall > -1)
			{
				int argumentStart = closeParenMethodCall + 1;
				// Only these three cases end a call without a chain; a space or an operator after
				// the call still leads to the conversion below.
				if (argumentStart == code.Length || code[argumentStart] == ';' || code[argumentStart] == ')')
				{
					return;
				}

				string typeKind, typeArguments, typeNameForSeparateClass;
				// SplitTypeName divides typeName into the three parts the TokenConverter
				// constructor takes.
				Operands.SplitTypeName(typeName, out typeKind, out typeArguments, out typeNameForSeparateClass);

				int nameStartBeforeConversion = nameStart;
				TokenConverter tokenAfterMemberAccessToken = new TokenConverter(typeKind, typeArguments, typeNameForSeparateClass, new ConversionSettings(), false);
				int dummy_ObjectAny = -1;
				TokenConverter.Convert(tokenAfterMemberAccessToken, ref code, true, ref nameStart, ref argumentStart, "", null, ref dummy_ObjectAny, null);

				// account for the amount of text that was inserted before the member access
				nameEnd = nameEnd + (nameStart - nameStartBeforeConversion);
			}
		}
	}

	/// <summary>
	/// Works like ConvertChainedMethodCall but for a bracketed indexer; it is used after Substring
	/// becomes a slice, as in "s[2:5].Length".
	/// </summary>
	private static void ConvertChainedIndexer(ref string code, string typeName, ref int nameStart, ref int nameEnd)
	{
		int parenMethodCall = code.IndexOf('[', nameEnd);
		if (parenMethodCall > -1)
		{
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			if (closeParenMethodCall > -1)
			{
				int argumentStart = closeParenMethodCall + 1;
				if (argumentStart == code.Length || code[argumentStart] == ';' || code[argumentStart] == ')')
				{
					return;
				}

				string typeKind, typeArguments, typeNameForSeparateClass;
				Operands.SplitTypeName(typeName, out typeKind, out typeArguments, out typeNameForSeparateClass);

				int nameStartBeforeConversion = nameStart;
				TokenConverter tokenAfterMemberAccessToken = new TokenConverter(typeKind, typeArguments, typeNameForSeparateClass, new ConversionSettings(), false);
				int dummy_ObjectAny = -1;
				TokenConverter.Convert(tokenAfterMemberAccessToken, ref code, true, ref nameStart, ref argumentStart, "", null, ref dummy_ObjectAny, null);

				// account for the amount of text that was inserted before the member access
				nameEnd = nameEnd + (nameStart - nameStartBeforeConversion);
			}
		}
	}

	/// <summary>
	/// Rewrites members used on a string variable into str methods, slices, len and the in
	/// operator. First, '+' neighbours that need it are wrapped in str(). The branches are then
	/// tried in order and the first match returns; methods whose results can be chained hand off to
	/// ConvertChainedMethodCall or ConvertChainedIndexer.
	/// </summary>
	public static void ConvertStringMember(ref string code, string name, ref int nameStart, ref int nameEnd)
	{
		WrapConcatenatedOperandsInStr(ref code, name, ref nameStart, ref nameEnd);

		// Split, EndsWith and StartsWith are only renamed; nothing chained after them is converted
		// here.
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Split", "split", 1))
		{
			return;
		}
		// ToLower maps to casefold and ToUpper to upper; their results are strings, so whatever is
		// chained after them is converted with the string type.
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "ToLower", "casefold", 0))
		{
			ConvertChainedMethodCall(ref code, "System.String", ref nameStart, ref nameEnd);
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "ToUpper", "upper", 0))
		{
			ConvertChainedMethodCall(ref code, "System.String", ref nameStart, ref nameEnd);
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "EndsWith", "endswith", 1))
		{
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "StartsWith", "startswith", 1))
		{
			return;
		}
		// IndexOf becomes find. One argument, or two where the second is not a comparison, only
		// renames the method, since find(sub, start) takes the same order. A comparison argument
		// is dropped: OrdinalIgnoreCase upper-cases both sides, as in "s.upper().find(t.upper())",
		// and Ordinal keeps a plain find.
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".IndexOf(", false, true, true))
		{
			int parenMethodCall = code.IndexOf('(', nameEnd);
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			if (closeParenMethodCall > -1)
			{
				string operandsMethodCall = Brackets.GetInner(code, parenMethodCall, closeParenMethodCall);
				if (operandsMethodCall.Length > 0)
				{
					string[] args = TextSearch.SplitOutsideBrackets(operandsMethodCall, ',', false);
					if (args.Length == 1)
					{
						code = TextEdit.ReplaceRange(code, nameEnd, ".IndexOf".Length, ".find");
						return;
					}
					else if (args.Length == 2)
					{
						// OrdinalIgnoreCase is tested before Ordinal because the text
						// "StringComparison.Ordinal" is contained in it; the Ordinal test alone
						// would also match the ignore-case form.
						if (args[1].Contains("StringComparison.OrdinalIgnoreCase"))
						{
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, name + ".upper().find(" + args[0].Trim() + ".upper())");
							return;
						}
						else if (args[1].Contains("StringComparison.Ordinal"))
						{
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, name + ".find(" + args[0].Trim() + ")");
							return;
						}
						else
						{
							code = TextEdit.ReplaceRange(code, nameEnd, ".IndexOf".Length, ".find");
							return;
						}
					}
					else if (args.Length == 3)
					{
						if (args[2].Contains("StringComparison.OrdinalIgnoreCase"))
						{
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, name + ".upper().find(" + args[0].Trim() + ".upper(), " + args[1].Trim() + ")");
							return;
						}
						else if (args[2].Contains("StringComparison.Ordinal"))
						{
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, name + ".find(" + args[0].Trim() + ", " + args[1].Trim() + ")");
						}
					}
				}
			}

			return;
		}
		// LastIndexOf becomes rfind. In .NET a start index searches backwards from that position,
		// and rfind gets it as the end of its window: "s.LastIndexOf("a", 5)" becomes
		// "s.rfind("a", 0, (5) + 1)", which searches positions 0 to 5.
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".LastIndexOf(", false, true, true))
		{
			int parenMethodCall = code.IndexOf('(', nameEnd);
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			if (closeParenMethodCall > -1)
			{
				string operandsMethodCall = Brackets.GetInner(code, parenMethodCall, closeParenMethodCall);
				if (operandsMethodCall.Length > 0)
				{
					string[] args = TextSearch.SplitOutsideBrackets(operandsMethodCall, ',', false);
					if (args.Length == 1)
					{
						code = TextEdit.ReplaceRange(code, nameEnd, ".LastIndexOf".Length, ".rfind");
						return;
					}
					else if (args.Length == 2)
					{
						if (args[1].Contains("StringComparison.OrdinalIgnoreCase"))
						{
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, name + ".upper().rfind(" + args[0].Trim() + ".upper())");
							return;
						}
						else if (args[1].Contains("StringComparison.Ordinal"))
						{
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, name + ".rfind(" + args[0].Trim() + ")");
							return;
						}
						else
						{
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, name + ".rfind(" + args[0].Trim() + ", 0, (" + args[1].Trim() + ") + 1)");
							return;
						}
					}
					else if (args.Length == 3)
					{
						if (args[2].Contains("StringComparison.OrdinalIgnoreCase"))
						{
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, name + ".upper().rfind(" + args[0].Trim() + ".upper(), 0, (" + args[1].Trim() + ") + 1)");
							return;
						}
						else if (args[2].Contains("StringComparison.Ordinal"))
						{
							code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, name + ".rfind(" + args[0].Trim() + ", 0, (" + args[1].Trim() + ") + 1)");
						}
					}
				}
			}

			return;
		}
		// "s.Contains(t)" becomes "t in s"; other argument counts are left unchanged, but the
		// method still returns.
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".Contains(", false, true, true))
		{
			int parenMethodCall = code.IndexOf('(', nameEnd);
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			if (closeParenMethodCall > -1)
			{
				string operandsMethodCall = Brackets.GetInner(code, parenMethodCall, closeParenMethodCall);
				if (operandsMethodCall.Length > 0)
				{
					if (TextSearch.SplitOutsideBrackets(operandsMethodCall, ',', false).Length == 1)
					{
						code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, operandsMethodCall + " in " + name);
					}
				}
			}

			return;
		}
		// Replace, Trim, TrimStart and TrimEnd return strings, so after each rename any member
		// chained on the result is converted as a string too.
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Replace", "replace", 2))
		{
			ConvertChainedMethodCall(ref code, "System.String", ref nameStart, ref nameEnd);
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Trim", "strip", 0))
		{
			ConvertChainedMethodCall(ref code, "System.String", ref nameStart, ref nameEnd);
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "TrimStart", "lstrip", 0))
		{
			ConvertChainedMethodCall(ref code, "System.String", ref nameStart, ref nameEnd);
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "TrimEnd", "rstrip", 0))
		{
			ConvertChainedMethodCall(ref code, "System.String", ref nameStart, ref nameEnd);
			return;
		}
		// "s.Length" becomes "len(s)", with the name moved four characters right.
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".Length", false, false, true))
		{
			code = TextEdit.ReplaceRange(code, nameStart, name.Length + ".Length".Length, "len(" + name + ")");
			nameStart = nameStart + "len(".Length; // len(StringLengthSource)
			nameEnd = nameStart + name.Length;
			return;
		}
		// Substring becomes a slice: one argument gives "s[start:]", and two give "s[start:end]"
		// with the end from GetSubstringEndIndex, so "s.Substring(2, 3)" becomes "s[2:5]". The
		// slice replaces only the text after the name, so nameStart and nameEnd stay valid for
		// ConvertChainedIndexer.
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".Substring(", false, true, true))
		{
			int parenMethodCall = code.IndexOf('(', nameEnd);
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			if (closeParenMethodCall > -1)
			{
				string operandsMethodCall = Brackets.GetInner(code, parenMethodCall);
				if (operandsMethodCall.Length > 0)
				{
					string[] args = TextSearch.SplitOutsideBrackets(operandsMethodCall, ',', false);
					if (args.Length == 1)
					{
						code = TextEdit.ReplaceRange(code, nameEnd, 1 + closeParenMethodCall - nameEnd, "[" + operandsMethodCall + ":]");
					}
					else if (args.Length == 2)
					{
						string endIndex = GetSubstringEndIndex(args[0].Trim(), args[1].Trim());

						code = TextEdit.ReplaceRange(code, nameEnd, 1 + closeParenMethodCall - nameEnd, "[" + args[0].Trim() + ":" + endIndex + "]");
					}
					ConvertChainedIndexer(ref code, "System.String", ref nameStart, ref nameEnd);
				}
			}
			return;
		}
	}

	/// <summary>
	/// Turns a Substring start and length into a slice end. Worked cases: start "0" returns the
	/// length unchanged; "4" and "3" give "7"; start "i" with length "n - i" gives "n"; start "i"
	/// with length "3" gives "i + 3".
	/// </summary>
	private static string GetSubstringEndIndex(string startIndex, string length)
	{
		// example values: startIndex = "4", length = "3 + a + 1"
		if (startIndex == "0")
		{
			return length;
		}

		ValueKind startKind, lengthKind;
		if (NumericLiterals.TryGetType(startIndex, out startKind) && startKind == ValueKind.Int && NumericLiterals.TryGetType(length, out lengthKind) && lengthKind == ValueKind.Int)
		{
			return (NumericLiterals.ToInt(startIndex) + NumericLiterals.ToInt(length)).ToString();
		}

		// These two steps normalise the spacing around "- start": "n-i" becomes "n - i", and "n
		// -i" first becomes "n  - i" and then "n - i", so the removal below sees one spelling.
		length = TextSearch.ReplaceText(length, "-" + startIndex, " - " + startIndex, false, false, true);
		length = TextSearch.ReplaceText(length, "  - " + startIndex, " - " + startIndex, false, false, true);

		// Removing " - start" reduces start + (x - start) to x; only a subtraction of exactly the
		// start text counts.
		if (TextSearch.IndexOfToken(length, " - " + startIndex, 0, false, true) > -1)
		{
			length = TextSearch.ReplaceText(length, " - " + startIndex, "", false, false, true);
			return length;
		}

		return startIndex + " + " + length;
	}

	/// <summary>
	/// Wraps operands of a '+' chain around a string variable in str() when TypeInfo says their
	/// kind needs conversion: "n + s" with n an int becomes "str(n) + s". It walks left one '+' at
	/// a time, then right, and stops at the first operand that is empty or needs no conversion.
	/// nameStart and nameEnd are kept on the name after each insertion. A name followed by '.' is a
	/// member access and is left alone.
	/// </summary>
	private static void WrapConcatenatedOperandsInStr(ref string code, string name, ref int nameStart, ref int nameEnd)
	{
		char operatorAfter;
		if (nameEnd < code.Length)
		{
			operatorAfter = TextSearch.NextNonSpace(code, nameEnd);

			if (operatorAfter == '.')
			{
				return;
			}
		}
		else
		{
			operatorAfter = '\0';
		}

		if (nameStart > 0 && TextSearch.PreviousNonSpace(code, nameStart - 1) == '+')
		{
			char operatorBefore = '+';
			int searchPosition = nameStart - 1;
			while (operatorBefore == '+')
			{
				if (App.Aborted)
				{
					return;
				}
				// The walk ends at a '+' at index 0, which has no operand before it, and at an
				// operand that itself contains '+'.
				int actionStart = code.LastIndexOf('+', searchPosition);
				// no more '+' operators exist to the left
				if (actionStart == 0)
				{
					break;
				}
				string operand = Operands.GetOperandBefore(code, actionStart, Precedence.MultiplicativeOrHigher).Trim();
				if (operand.Length == 0 || TextEdit.ContainsChar(operand, '+'))
				{
					break;
				}

				int operandStart = TextEdit.LastIndexOfBefore(code, operand, actionStart);

				if (!TypeInfo.NeedsStrConversion(TypeInfo.GetKind(operand)))
				{
					break;
				}

				int operandLength = operand.Length;
				operand = Operands.RemoveOuterParentheses(operand);
				code = TextEdit.ReplaceRange(code, operandStart, operandLength, "str(" + operand + ")");
				// Text before the name grew by the str( wrapper, so the name is searched for again
				// after the wrapped operand.
				nameStart = TextEdit.IndexOfFrom(code, name, operandStart + ("str(" + operand + ")").Length);
				nameEnd = nameStart + name.Length;

				// An operand at index 0 has nothing before it, so there is no further operator to
				// check.
				if (operandStart == 0)
				{
					break;
				}
				searchPosition = operandStart - 1;
				operatorBefore = TextSearch.PreviousNonSpace(code, searchPosition);
			}
		}

		// A compound "+=" after the name is left alone. When the name ends the code, operatorAfter
		// is '\0' and the right-hand walk never starts.
		if (nameEnd < code.Length && !TextSearch.IsAt(code, nameEnd, "+=", true, true, true))
		{
			int searchPosition = nameEnd;
			while (operatorAfter == '+')
			{
				if (App.Aborted)
				{
					return;
				}
				// A '+' in the last position has no operand after it, so the walk ends there.
				int actionStart = code.IndexOf('+', searchPosition);
				// no more '+' operators exist to the right
				if (actionStart == code.Length - 1)
				{
					break;
				}
				string operand = Operands.GetOperandAfter(code, actionStart, Precedence.MultiplicativeOrHigher).Trim();
				if (operand.Length == 0)
				{
					break;
				}

				int operandStart = TextEdit.IndexOfFrom(code, operand, searchPosition);
				int operandEnd = operandStart + operand.Length;

				if (!TypeInfo.NeedsStrConversion(TypeInfo.GetKind(operand)))
				{
					break;
				}

				int operandLength = operand.Length;
				operand = Operands.RemoveOuterParentheses(operand);
				code = TextEdit.ReplaceRange(code, operandStart, operandLength, "str(" + operand + ")");
				// The wrapper adds five characters, "str(" and ")", so the search continues after
				// the wrapped operand.
				searchPosition = operandEnd + "str()".Length;

				if (searchPosition == code.Length)
				{
					break;
				}
				operatorAfter = TextSearch.NextNonSpace(code, searchPosition);
			}
		}
	}

	/// <summary>
	/// Converts a quoted .NET composite format string into Python format syntax, item by item.
	/// FormatItems.Parse splits each item, and the item is rebuilt from its index, an alignment
	/// mark, integerString, "." plus floatString, and a type letter. An unquoted input returns an
	/// empty string, and an unmatched or empty brace returns the text converted so far without its
	/// quotes. Unsupported specifiers stay unchanged and are recorded in Notes.
	/// </summary>
	private static string ConvertFormatString(string formatString)
	{
		string newFormatString = formatString;
		if (TextEdit.StartsWithText(newFormatString, "\"") && TextEdit.EndsWithText(newFormatString, "\""))
		{
			newFormatString = newFormatString.Substring(1, newFormatString.Length - 2);
		}
		else
		{
			return "";
		}

		int searchIndex = -1;
		while ((searchIndex = newFormatString.IndexOf('{', searchIndex + 1)) > -1)
		{
			if (App.Aborted)
			{
				return "";
			}
			// "{{" is an escaped brace in both .NET and Python, so both characters are skipped and
			// kept as they are.
			if (newFormatString[searchIndex + 1] == '{') // escaped brace
			{
				searchIndex++;
				continue;
			}

			int closeBrace = Brackets.FindClose(newFormatString, searchIndex);
			if (closeBrace == -1)
			{
				return newFormatString;
			}
			string operands = Brackets.GetInner(newFormatString, searchIndex, closeBrace);
			if (operands.Length == 0)
			{
				return newFormatString;
			}

			string operandsOriginal = operands;

			bool isUnsupportedFormatSpecifier;
			int expressionIndex;
			string integerString, floatString;
			bool isLeftAlign;
			char translatedSpecifier;
			FormatItems.Parse(operands, out isUnsupportedFormatSpecifier, out expressionIndex, out integerString, out floatString, out isLeftAlign, out translatedSpecifier);

			char translatedFormatSpecifierToLetter = ' ';
			// Maps the parsed specifier to a Python type letter: no specifier gives 's', D gives
			// 'd' and P gives '%', while E, F, G and X in either case pass through. Any other
			// specifier marks the item unsupported.
			switch (translatedSpecifier)
			{
				case '\0':
					translatedFormatSpecifierToLetter = 's';
					break;
				case 'D':
				case 'd':
					translatedFormatSpecifierToLetter = 'd';
					break;
				case 'P':
				case 'p':
					translatedFormatSpecifierToLetter = '%';
					break;

				case 'E':
				case 'F':
				case 'G':
				case 'X':
				case 'e':
				case 'f':
				case 'g':
				case 'x':
					translatedFormatSpecifierToLetter = translatedSpecifier;
					break;

				default:
					translatedFormatSpecifierToLetter = '\0';
					isUnsupportedFormatSpecifier = true;
					break;
			}

			if (isUnsupportedFormatSpecifier)
			{
				Notes.Add(NoteKind.FormatSpecifierIsNotConverted, operandsOriginal);
			}
			else
			{
				string newSpecifier = "{";
				if (expressionIndex > -1)
				{
					newSpecifier = newSpecifier + expressionIndex + ":";
				}
				// For d, x and X, a width of "0" is merged with floatString: "0" with "5" gives
				// integerString "05" and no precision, and a "0" on its own is dropped.
				if (translatedFormatSpecifierToLetter == 'd' || translatedFormatSpecifierToLetter == 'x' || translatedFormatSpecifierToLetter == 'X')
				{
					if (integerString == "0")
					{
						if (floatString.Length > 0)
						{
							integerString = "0" + floatString;
							floatString = "";
						}
						else
						{
							integerString = "";
						}
					}
				}

				// An alignment mark is written only when a width follows it: index 0,
				// integerString "5", left alignment and letter 'd' give "{0:<5d}", and without
				// isLeftAlign the result is "{0:>5d}".
				if (integerString.Length > 0)
				{
					if (isLeftAlign)
					{
						newSpecifier = newSpecifier + "<";
					}
					else
					{
						newSpecifier = newSpecifier + ">";
					}
				}

				newSpecifier = newSpecifier + integerString;

				if (floatString.Length > 0)
				{
					newSpecifier = newSpecifier + "." + floatString;
				}

				if (translatedFormatSpecifierToLetter != '\0')
				{
					newSpecifier = newSpecifier + translatedFormatSpecifierToLetter.ToString();
				}

				newSpecifier = newSpecifier + "}";

				// The search resumes just after the '{' of the new item, which holds no other
				// opening brace, so it is not converted again.
				newFormatString = TextEdit.ReplaceRange(newFormatString, searchIndex, 1 + closeBrace - searchIndex, newSpecifier);
			}
		}

		return "\"" + newFormatString + "\"";
	}

	/// <summary>
	/// Rewrites "c.Count()" to "len(c)" and reports whether it did, so callers can stop after a
	/// match; the name ends up four characters further right.
	/// </summary>
	public static bool ConvertCountMethod(ref string code, string name, ref int nameStart, ref int nameEnd)
	{
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".Count()", false, false, true))
		{
			code = TextEdit.ReplaceRange(code, nameStart, name.Length + ".Count()".Length, "len(" + name + ")");
			nameStart = nameStart + "len(".Length; // len(CollectionCountSource)
			nameEnd = nameStart + name.Length;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rewrites the members shared by lists and dictionaries and returns true once one of its
	/// patterns is recognised, even when a Contains call's arguments don't fit and the text is left
	/// unchanged. Count() is tried before the property Count, whose text is a prefix of it.
	/// </summary>
	public static bool ConvertCollectionMember(ref string code, string name, ref int nameStart, ref int nameEnd)
	{
		if (ConvertCountMethod(ref code, name, ref nameStart, ref nameEnd))
		{
			return true;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Clear", "clear", 0))
		{
			return true;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Remove", "remove", 1))
		{
			return true;
		}
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".Count", false, false, true))
		{
			code = TextEdit.ReplaceRange(code, nameStart, name.Length + ".Count".Length, "len(" + name + ")");
			nameStart = nameStart + "len(".Length; // len(CollectionCountSource)
			nameEnd = nameStart + name.Length;
			return true;
		}
		// List Add becomes append. When its result is assigned with a plain '=' outside round
		// brackets, the statement is split in two: "x = list.Add(v)" becomes the append call on
		// its own line followed by "x = len(list) - 1", the index of the new item, which
		// ArrayList.Add returns.
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Add", "append", 1))
		{
			if (nameStart > 2 && TextSearch.PreviousNonSpace(code, nameStart - 1) == '=')
			{
				// The search for '=' finds the character PreviousNonSpace reported, and the checks
				// on the character before it exclude == and !=.
				int equalsOperand = code.LastIndexOf('=', nameStart);
				if (code[equalsOperand - 1] != '=' && code[equalsOperand - 1] != '!' && !Brackets.IsEnclosed(code, equalsOperand, BracketKind.Round))
				{
					// The text up to the name already holds the indentation and the assignment
					// target, so the second line keeps the original indentation; the append line
					// gets it from LeadingWhitespace.
					string expressionAsStatement = code.Substring(0, nameStart) + "len(" + name + ") - 1";
					code = TextSearch.LeadingWhitespace(code) + code.Substring(nameStart) + "\r\n" + expressionAsStatement;
				}
			}
			return true;
		}
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".Contains(", false, true, true))
		{
			int parenMethodCall = code.IndexOf('(', nameEnd);
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			if (closeParenMethodCall > -1)
			{
				string operandsMethodCall = Brackets.GetInner(code, parenMethodCall, closeParenMethodCall);
				if (operandsMethodCall.Length > 0 && TextSearch.SplitOutsideBrackets(operandsMethodCall, ',', false).Length == 1)
				{
					code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, operandsMethodCall + " in " + name);
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rewrites members used on a list variable. The last-element index "list[list.Count-1]",
	/// matched with spaces removed, becomes "list[-1]", and "base[...]" becomes "self[...]". The
	/// members shared with dictionaries are tried next, then the list-only renames, and IndexOf
	/// last.
	/// </summary>
	public static void ConvertListMember(ref string code, string name, ref int nameStart, ref int nameEnd)
	{
		char nextChar = TextSearch.NextNonSpace(code, nameEnd);
		if (nextChar == '[')
		{
			int parenMethodCall = code.IndexOf('[', nameEnd);
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			// The index text must read exactly name.Count-1 once spaces are removed, so a Count
			// already turned into len(...) does not match.
			if (closeParenMethodCall > -1 && TextEdit.RemoveSpaces(Brackets.GetInner(code, parenMethodCall, closeParenMethodCall)) == name + ".Count-1")
			{
				code = TextEdit.ReplaceRange(code, parenMethodCall + 1, closeParenMethodCall - parenMethodCall - 1, "-1");
				return;
			}
		}

		if (nextChar == '[' && name == "base")
		{
			code = TextEdit.ReplaceRange(code, nameStart, "base".Length, "self");
			return;
		}

		if (ConvertCollectionMember(ref code, name, ref nameStart, ref nameEnd))
		{
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "AddRange", "extend", 1))
		{
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Insert", "insert", 2))
		{
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "RemoveAt", "pop", 1))
		{
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Sort", "sort", 0))
		{
			return;
		}
		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Reverse", "reverse", 0))
		{
			return;
		}
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".IndexOf(", false, true, true))
		{
			int parenMethodCall = code.IndexOf('(', nameEnd);
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			if (closeParenMethodCall > -1)
			{
				string operandsMethodCall = Brackets.GetInner(code, parenMethodCall, closeParenMethodCall);
				if (operandsMethodCall.Length > 0 && TextSearch.SplitOutsideBrackets(operandsMethodCall, ',', false).Length == 1)
				{
					// IndexOf becomes a conditional that yields -1 when the item is absent:
					// "a.IndexOf(x)" gives "(a.index(x) if x in a else -1)". The indices then
					// point at the last occurrence of the name, the one before " else -1)".
					code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, "(" + name + ".index(" + operandsMethodCall + ") if " + operandsMethodCall + " in " + name + " else -1)");
					nameStart = TextEdit.IndexOfFrom(code, name + " else -1)", nameStart);
					nameEnd = nameStart + name.Length;
				}
			}
			return;
		}
	}

	/// <summary>
	/// Rewrites members used on a dictionary variable. Add calls are left as they are, apart from
	/// turning base into self. ContainsKey, or Contains when useContains is set, becomes "k in
	/// d.keys()", and ContainsValue becomes "v in d.values()". Remove is tested before
	/// ConvertCollectionMember, which would otherwise rename it to remove instead of pop.
	/// </summary>
	public static void ConvertDictionaryMember(ref string code, string name, ref int nameStart, ref int nameEnd, bool allowIsEmpty, bool useContains)
	{
		if (MethodCallRewriter.IsMethodCall(ref code, name, "Add"))
		{
			if (name == "base")
			{
				code = TextEdit.ReplaceRange(code, nameStart, "base".Length, "self");
			}
			return;
		}

		string keyMethodName;
		if (useContains)
		{
			keyMethodName = "Contains";
		}
		else
		{
			keyMethodName = "ContainsKey";
		}

		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, "." + keyMethodName + "(", false, false, true))
		{
			int parenMethodCall = code.IndexOf('(', nameEnd);
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			if (closeParenMethodCall > -1)
			{
				string operandsMethodCall = Brackets.GetInner(code, parenMethodCall, closeParenMethodCall);
				if (operandsMethodCall.Length > 0 && TextSearch.SplitOutsideBrackets(operandsMethodCall, ',', false).Length == 1)
				{
					// A '!' before the name is removed after the replacement. It lies before
					// nameStart, so its index is unaffected: "!d.ContainsKey(k)" becomes "k not in
					// d.keys()".
					if (nameStart > 0 && TextSearch.PreviousNonSpace(code, nameStart - 1) == '!')
					{
						int notPosition = code.LastIndexOf('!', nameStart);
						code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, operandsMethodCall + " not in " + name + ".keys()");
						code = code.Remove(notPosition, 1);
					}
					else
					{
						code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, operandsMethodCall + " in " + name + ".keys()");
					}
					// The name now follows " in ", so it is found again by searching for the name
					// followed by ".keys()".
					nameStart = TextEdit.IndexOfFrom(code, name + ".keys()", nameStart);
					nameEnd = nameStart + name.Length;
				}
			}
			return;
		}
		if (nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".ContainsValue(", false, false, true))
		{
			int parenMethodCall = code.IndexOf('(', nameEnd);
			int closeParenMethodCall = Brackets.FindClose(code, parenMethodCall);
			if (closeParenMethodCall > -1)
			{
				string operandsMethodCall = Brackets.GetInner(code, parenMethodCall, closeParenMethodCall);
				if (operandsMethodCall.Length > 0 && TextSearch.SplitOutsideBrackets(operandsMethodCall, ',', false).Length == 1)
				{
					code = TextEdit.ReplaceRange(code, nameStart, 1 + closeParenMethodCall - nameStart, operandsMethodCall + " in " + name + ".values()");
					nameStart = TextEdit.IndexOfFrom(code, name + ".values()", nameStart);
					nameEnd = nameStart + name.Length;
				}
			}
			return;
		}

		if (MethodCallRewriter.RenameMethod(ref code, nameEnd, "Remove", "pop", 1))
		{
			return;
		}

		if (ConvertCollectionMember(ref code, name, ref nameStart, ref nameEnd))
		{
			return;
		}

		// Keys and Values are properties in .NET and methods in Python, so the renamed members
		// gain parentheses.
		if (MethodCallRewriter.RenameProperty(ref code, nameEnd, "Values", "values()"))
		{
			return;
		}
		if (MethodCallRewriter.RenameProperty(ref code, nameEnd, "Keys", "keys()"))
		{
			return;
		}

		// Only when allowIsEmpty is set: "!d.IsEmpty" becomes "len(d) > 0", with the span starting
		// at the '!', and "d.IsEmpty" becomes "len(d) == 0".
		if (allowIsEmpty && nameEnd < code.Length && code[nameEnd] == '.' && nameEnd < code.Length && TextSearch.IsAt(code, nameEnd, ".IsEmpty", false, true, true))
		{
			if (nameStart > 0 && TextSearch.PreviousNonSpace(code, nameStart - 1) == '!')
			{
				int notPosition = code.LastIndexOf('!', nameStart);
				code = TextEdit.ReplaceRange(code, notPosition, nameEnd + ".IsEmpty".Length - notPosition, "len(" + name + ") > 0");
				nameStart = TextEdit.IndexOfFrom(code, name, nameStart);
				nameEnd = nameStart + name.Length;
			}
			else
			{
				code = TextEdit.ReplaceRange(code, nameStart, nameEnd + ".IsEmpty".Length - nameStart, "len(" + name + ") == 0");
				nameStart = TextEdit.IndexOfFrom(code, name, nameStart);
				nameEnd = nameStart + name.Length;
			}
			return;
		}
	}

	/// <summary>
	/// Matches the six list-like names exactly, so a name with type arguments such as
	/// List&lt;int&gt; is not recognised.
	/// </summary>
	public static bool IsListType(string typeName)
	{
		if (typeName == "ArrayList" || typeName == "System.Collections.ArrayList" || typeName == "List" || typeName == "System.Collections.Generic.List" || typeName == "IList" || typeName == "System.Collections.Generic.IList")
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Matches the ten dictionary-like names exactly, the same set that ConvertCollectionTypeNames
	/// renames to dict.
	/// </summary>
	public static bool IsDictionaryType(string typeName)
	{
		if (typeName == "Dictionary" || typeName == "System.Collections.Generic.Dictionary" || typeName == "IDictionary" || typeName == "System.Collections.Generic.IDictionary" || typeName == "Hashtable" || typeName == "System.Collections.Hashtable" || typeName == "SortedDictionary" || typeName == "System.Collections.Generic.SortedDictionary" || typeName == "ConcurrentDictionary" || typeName == "System.Collections.Concurrent.ConcurrentDictionary")
		{
			return true;
		}
		return false;
	}
}
