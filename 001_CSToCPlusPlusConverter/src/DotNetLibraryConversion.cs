using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

/// <summary>
/// Holds shared, process-wide tables and stateless conversion routines; every member is static, so
/// the tables are built once and reused for every line converted.
/// </summary>
internal static class DotNetLibraryConversion
{
	/// <summary>
	/// Keyed by full .NET name such as "System.Collections.Generic.List"; each value holds that
	/// name, its short name and its C++ name. AddTypeMapping overwrites an existing key, so a key
	/// never holds two entries.
	/// </summary>
	private static readonly Dictionary<string, NetTypeToCPlusType> TypeMappings = new Dictionary<string, NetTypeToCPlusType>();
	/// <summary>
	/// Maps a short name such as "List" back to its full key in TypeMappings. The first
	/// registration of a short name wins and is never replaced, so GetCPlusTypeName can always turn
	/// a short name into a TypeMappings key.
	/// </summary>
	private static readonly Dictionary<string, string> FullNamesByShortName = new Dictionary<string, string>();
	/// <summary>
	/// Filled only by AddConvertMethodCast and searched in insertion order by GetConvertMethodCast,
	/// so when two entries accept the same suffix the earlier one is used.
	/// </summary>
	private static readonly List<ConvertTypeMethodCallToCast> ConvertMethodCasts = new List<ConvertTypeMethodCallToCast>();
	/// <summary>
	/// Non-generic collection names that ConvertCollectionsAndTuples prefixes with
	/// "System.Collections." when the line uses that namespace and the name is not followed by
	/// '&lt;'.
	/// </summary>
	private static readonly List<string> NonGenericCollectionNames = new List<string> {"Comparer", "IEnumerable", "IList", "ICollection", "IComparer", "IDictionary", "IEnumerable", "IEnumerator", "IEqualityComparer", "IList", "Queue", "Stack", "SortedList"};
	/// <summary>
	/// Maps each .NET trim method to the function name that ConvertStringMember calls on the string
	/// helper class, for example "TrimStart" to "trimStart".
	/// </summary>
	private static readonly Dictionary<string, string> TrimMethods = new Dictionary<string, string> {{"Trim", "trim"}, {"TrimStart", "trimStart"}, {"TrimEnd", "trimEnd"}};
	/// <summary>
	/// Each numeric list spells a type three ways (C# keyword, fully qualified framework name,
	/// short framework name), because ConvertMathCalls builds "Name.Method" patterns from every
	/// spelling.
	/// </summary>
	private static readonly List<string> DoubleTypeNames = new List<string> {"double", "System.Double", "Double"};
	private static readonly List<string> FloatTypeNames = new List<string> {"float", "System.Single", "Single"};
	/// <summary>
	/// Union of the double and float spellings; ConvertMathCalls uses it for NaN, IsNaN,
	/// IsInfinity, E and Pi, where the float and double forms convert to the same C++ text.
	/// </summary>
	private static readonly List<string> FloatingPointTypeNames = new List<string> {"double", "System.Double", "Double", "float", "System.Single", "Single"};
	/// <summary>
	/// Decimal spellings; ConvertMathCalls only maps the decimal methods that have an obvious std::
	/// counterpart (Abs, Ceiling, Floor, Max, Min, Truncate).
	/// </summary>
	private static readonly List<string> DecimalTypeNames = new List<string> {"decimal", "System.Decimal", "Decimal"};
	/// <summary>
	/// Signed integer spellings; ConvertMathCalls converts Abs, Log2, Max and Min on these.
	/// </summary>
	private static readonly List<string> SignedIntegerTypeNames = new List<string> {"sbyte", "System.SByte", "SByte", "short", "System.Int16", "Int16", "int", "System.Int32", "Int32", "long", "System.Int64", "Int64"};
	/// <summary>
	/// Unsigned integer spellings; unlike the signed list these get no Abs conversion, only Log2,
	/// Max and Min.
	/// </summary>
	private static readonly List<string> UnsignedIntegerTypeNames = new List<string> {"byte", "System.Byte", "Byte", "ushort", "System.UInt16", "UInt16", "uint", "System.UInt32", "UInt32", "ulong", "System.UInt64", "UInt64"};
	/// <summary>
	/// Every spelling whose Round calls ConvertMathCalls routes through the rounding rewrite; the
	/// four float spellings are later picked out by exact name to emit roundf and powf instead of
	/// round and pow.
	/// </summary>
	private static readonly List<string> RoundMethodNames = new List<string> {"Math.Round", "MathF.Round", "double.Round", "System.Double.Round", "Double.Round", "float.Round", "System.Single.Round", "Single.Round", "decimal.Round", "System.Decimal.Round", "Decimal.Round"};
	/// <summary>
	/// ConvertNumericLimits maps MinValue on these floating keywords to
	/// numeric_limits&lt;T&gt;::lowest(), because numeric_limits&lt;T&gt;::min() for a floating
	/// type is the smallest positive normal value rather than the most negative one.
	/// </summary>
	private static readonly List<string> FloatingPointKeywords = new List<string> {"double", "float"};
	/// <summary>
	/// Integral keywords whose MaxValue and MinValue map to numeric_limits&lt;T&gt;::max() and
	/// ::min(); for integer types min() is the most negative value, matching .NET MinValue.
	/// </summary>
	private static readonly List<string> IntegralKeywords = new List<string> {"byte", "sbyte", "char", "int", "long", "short", "uint", "ulong", "ushort"};

	/// <summary>
	/// Runs once, before the first use of the class. The Object entry is registered first and reads
	/// Options.Current.UseStdAny at that moment; several .NET types share one C++ target (both
	/// argument exceptions map to std::invalid_argument, and List, IList and IEnumerable all map to
	/// std::vector).
	/// </summary>
	static DotNetLibraryConversion()
	{
		// The System.Object mapping depends on an option, so it sits in its own public method;
		// calling AddObjectMapping again later overwrites this entry because AddTypeMapping
		// replaces existing keys.
		AddObjectMapping();
		AddTypeMapping("System.Nullable", "std::optional");
		AddTypeMapping("System.DateTime", "DateTime");
		AddTypeMapping("System.Type", "std::type_info");
		AddTypeMapping("System.Text.StringBuilder", "StringBuilder");
		AddTypeMapping("System.Numerics.Complex", "std::complex");
		AddTypeMapping("System.Exception", "std::runtime_error");
		AddTypeMapping("System.ArgumentNullException", "std::invalid_argument");
		AddTypeMapping("System.ArgumentException", "std::invalid_argument");
		AddTypeMapping("System.OverflowException", "std::overflow_error");
		AddTypeMapping("System.IndexOutOfRangeException", "std::out_of_range");
		AddTypeMapping("System.CharEnumerator", "std::wstring::const_iterator");
		// Dictionary and IDictionary map to the hashed std::unordered_map, while SortedDictionary
		// maps to the ordered std::map so key order is kept.
		AddTypeMapping("System.Collections.Generic.Dictionary", "std::unordered_map");
		AddTypeMapping("System.Collections.Generic.IDictionary", "std::unordered_map");
		AddTypeMapping("System.Collections.Generic.SortedDictionary", "std::map");
		AddTypeMapping("System.Collections.Generic.List", "std::vector");
		AddTypeMapping("System.Collections.Generic.IList", "std::vector");
		AddTypeMapping("System.Collections.Generic.IEnumerable", "std::vector");
		AddTypeMapping("System.Collections.Generic.LinkedList", "std::list");
		// Queue maps to std::deque, which is why ConvertQueueMember emits push_back, pop_front and
		// front rather than the std::queue member names.
		AddTypeMapping("System.Collections.Generic.Queue", "std::deque");
		AddTypeMapping("System.Collections.Generic.Stack", "std::stack");
		AddTypeMapping("System.Collections.Generic.SortedSet", "std::set");
		AddTypeMapping("System.Collections.Generic.HashSet", "std::unordered_set");
	}

	/// <summary>
	/// Registers one rule mapping a Convert method suffix to a C++ cast; only the cast, the suffix
	/// and isRValue are set, the other constructor arguments are left empty or null.
	/// </summary>
	public static void AddConvertMethodCast(string dotNetConvertMethodSuffix, string cPlusCast, bool isRValue)
	{
		ConvertMethodCasts.Add(new ConvertTypeMethodCallToCast(cPlusCast, "", "", dotNetConvertMethodSuffix, "", isRValue, null));
	}

	/// <summary>
	/// Linear search over the registered rules: each rule's GetCast reports through the out flag
	/// whether it recognises the suffix, and the cast of the first rule that does is returned.
	/// </summary>
	public static string GetConvertMethodCast(string dotNetConvertMethodSuffix, out bool isKnownConvertMethod)
	{
		foreach (ConvertTypeMethodCallToCast convertTypeMethodCallToCast in ConvertMethodCasts)
		{
			string cPlusCast = convertTypeMethodCallToCast.GetCast(dotNetConvertMethodSuffix, out isKnownConvertMethod);
			if (isKnownConvertMethod)
			{
				return cPlusCast;
			}
		}

		// Reached when no rule matched, including when the list is empty and the loop never ran;
		// the out parameter must still be assigned, so the result is false with an empty cast.
		isKnownConvertMethod = false;
		return "";
	}

	/// <summary>
	/// Turns Marshal.SizeOf(x) into sizeof(x) when x resolves to a value type other than decimal,
	/// or to char. The argument is first tried as a type name; if that gives no type,
	/// TypeAnalysis.GetTypeName is asked for the type of the expression and that name is tried
	/// instead. Calls whose argument resolves to no type, or to decimal or a reference type, are
	/// left as they are.
	/// </summary>
	public static void ConvertMarshalSizeOf(ref string originalLine)
	{
		// A call needs at least one '.' and one '(', so lines without both are skipped cheaply.
		if (originalLine.IndexOf('.') == -1 || originalLine.IndexOf('(') == -1)
		{
			return;
		}

		// The short form is rewritten to the fully qualified name only when "Marshal" is available
		// as that class, so one search pattern then covers both spellings.
		if (originalLine.Contains("Marshal.SizeOf") && TypeAnalysis.KeywordNameIsAvailable("Marshal", "System.Runtime.InteropServices.Marshal"))
		{
			originalLine = LineParser.ReplaceKeyword(originalLine, "Marshal.SizeOf", "System.Runtime.InteropServices.Marshal.SizeOf", true, true);
		}

		// Each pass searches from i + 1; a rewritten call no longer contains the pattern, and an
		// unconverted one is passed over, so the loop ends.
		int i = -1;
		while ((i = LineParser.FindKeyword(originalLine, "System.Runtime.InteropServices.Marshal.SizeOf(", i + 1, true)) > -1)
		{
			// Checked on every occurrence so a long line stops promptly while the application is
			// closing; the line is then left partly converted.
			if (App.ShuttingDown)
			{
				return;
			}

			int openParenthPos = originalLine.IndexOf('(', i);
			int closeParenthPos = Brackets.GetCloseParenthPos(originalLine, openParenthPos);
			// An unbalanced parenthesis makes this occurrence skipped rather than guessing where
			// the argument ends.
			if (closeParenthPos > -1)
			{
				string measuredType = Brackets.GetInside(originalLine, openParenthPos, closeParenthPos);

				ImplementationType returnedNameType = ImplementationType.None;

				ImplementationType measuredTypeType = TypeAnalysis.GetTypeOfTypeName(measuredType);
				if (measuredTypeType != ImplementationType.None)
				{
					returnedNameType = measuredTypeType;
				}
				else
				{
					string getTypeNameResult = TypeAnalysis.GetTypeName(measuredType, false);
					if (getTypeNameResult.Length > 0)
					{
						ImplementationType getTypeNameType = TypeAnalysis.GetTypeOfTypeName(getTypeNameResult);
						if (getTypeNameType != ImplementationType.None)
						{
							returnedNameType = getTypeNameType;
						}
					}
				}

				if (returnedNameType != ImplementationType.None)
				{
					// Because && binds tighter than ||, this reads (value type and not Decimal) or
					// Char: decimal is excluded, and char qualifies even if IsValueType does not
					// report it.
					if (TypeAnalysis.IsValueType(returnedNameType) && returnedNameType != ImplementationType.Decimal || returnedNameType == ImplementationType.Char)
					{
						// Replaces the span from the start of the qualified name through the
						// closing parenthesis; for example with i = 8 and the close at 52, 45
						// characters become "sizeof(" + argument + ")".
						originalLine = TextUtility.ReplaceAt(originalLine, i, 1 + closeParenthPos - i, "sizeof(" + measuredType + ")");
					}
				}
			}
		}
	}

	/// <summary>
	/// Converts member access on string literals such as "abc".Length. A trailing .ToString() is
	/// dropped; otherwise the literal is swapped for the token "uniquetempvar", ConvertStringMember
	/// converts the member as if the token were a string variable, and the literal is then put
	/// back. Where the token is still followed by '.', the literal is wrapped as
	/// (std::wstring("abc")). so the C++ member runs on a string object; elsewhere, for example
	/// inside a helper call, the bare literal returns. Trace: n = "abc".Length; becomes n =
	/// uniquetempvar.length(); and then n = (std::wstring("abc")).length();.
	/// </summary>
	public static void ConvertStringLiteralMembers(ref string originalLine)
	{
		int i = -1;
		// Each pass looks for the next quote character starting one past the previous position.
		while ((i = LineParser.FindOutsideStrings(originalLine, "\"", i + 1, false, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int closingQuotePos = LineParser.FindClosingQuote(originalLine, i);
			// A literal that ends the line has nothing after it to convert, so the loop just moves
			// past its closing quote.
			if (closingQuotePos + 1 < originalLine.Length)
			{
				bool dotFollows = originalLine[closingQuotePos + 1] == '.';
				// ToString() on a literal changes nothing, so it is removed and the search resumes
				// after this literal's closing quote.
				if (dotFollows && LineParser.IsTokenAt(originalLine, closingQuotePos + 1, ".ToString()", false, true, true))
				{
					originalLine = originalLine.Remove(closingQuotePos + 1, ".ToString()".Length);
					i = closingQuotePos;
					continue;
				}

				// The captured text includes both quote characters, so it can be put back
				// unchanged.
				string dnString = originalLine.Substring(i, 1 + closingQuotePos - i);
				originalLine = TextUtility.ReplaceAt(originalLine, i, dnString.Length, "uniquetempvar");

				// tempVarEndPos and singleTypePos play the nextPos and prefixPos roles for
				// ConvertStringMember: just after the token and at its start.
				int tempVarEndPos = i + "uniquetempvar".Length;
				int singleTypePos = i;
				ConvertStringMember(ref originalLine, "uniquetempvar", ref singleTypePos, ref tempVarEndPos);

				// The dotted form is replaced first, because the plain replacement on the next
				// line would also hit the dotted occurrences and leave no string object for the
				// member call.
				originalLine = LineParser.ReplaceKeyword(originalLine, "uniquetempvar.", "(std::wstring(" + dnString + ")).", true, true);
				originalLine = originalLine.Replace("uniquetempvar", dnString);
				// The literal is found again from i, since wrapping it in "(std::wstring(" moved
				// it to the right.
				i = LineParser.FindOutsideStrings(originalLine, "\"", i, false, true);

				// Assumes the restored literal is unchanged in length: with i = 10 and dnString
				// "\"abc\"" of length 5, the closing quote is at 14.
				closingQuotePos = i + dnString.Length - 1;

				// When a member followed the literal, the next search starts right after the
				// re-found opening quote; otherwise i moves to the closing quote below.
				if (dotFollows)
				{
					continue;
				}
			}

			i = closingQuotePos;
		}
	}

	/// <summary>
	/// Adds a dereference to the name at singleTypePos..nextPos when it is used as an operand of
	/// one of the given symbols. A symbol counts when it follows the name, when it ends the text
	/// before the name, or when the name is the argument of static_cast&lt;symbol&gt;(. An operand
	/// becomes (*name), or (*(name)) when LineAnalysis.NeedsParentheses says the name text needs
	/// grouping; a cast argument becomes *name, since the cast's parentheses already delimit it.
	/// singleTypePos and nextPos move right by the number of characters inserted before the name.
	/// </summary>
	public static void AddDereferenceForOperators(ref string editedLine, List<string> allUpperCaseAndMiscellaneousInOrderFromLongestSymbolToShortest, string singleType, ref int singleTypePos, ref int nextPos)
	{
		// A null symbol list means nothing is checked and the line is left unchanged.
		if (allUpperCaseAndMiscellaneousInOrderFromLongestSymbolToShortest != null)
		{
			foreach (string symbol in allUpperCaseAndMiscellaneousInOrderFromLongestSymbolToShortest)
			{
				bool isOperator = false;
				bool addAsterisk = false;

				// Text after the name with leading spaces removed, so "x + 1" and "x+1" are tested
				// alike.
				string endPart = editedLine.Substring(nextPos).TrimStart();
				if (TextUtility.StartsWithOrdinal(endPart, symbol))
				{
					// Rejects a symbol that is only the first character of a longer operator ("="
					// of "==", "<" of "<=" or "<<", ">" of ">=" or ">>"); "!" and "~" are never
					// taken as following the name.
					if (symbol == "=" && TextUtility.StartsWithOrdinal(endPart, "==") || (symbol == "!" || symbol == "~") || symbol == "<" && TextUtility.StartsWithOrdinal(endPart, "<=") || symbol == ">" && TextUtility.StartsWithOrdinal(endPart, ">=") || symbol == "<" && TextUtility.StartsWithOrdinal(endPart, "<<") || symbol == ">" && TextUtility.StartsWithOrdinal(endPart, ">>"))
					{
						continue;
					}

					isOperator = true;
				}
				else
				{
					// A name followed by '.', '[' or '(' is being accessed, indexed or called
					// rather than used as a plain operand, so this symbol is skipped.
					if (nextPos < editedLine.Length)
					{
						char nextChar = LineParser.NextNonSpaceChar(editedLine, nextPos);
						if (nextChar == '.' || nextChar == '[' || nextChar == '(')
						{
							continue;
						}
					}

					// Text before the name with trailing spaces removed, used to see whether the
					// symbol ends just before the name.
					string prefix = editedLine.Substring(0, singleTypePos).TrimEnd();

					if (TextUtility.EndsWithOrdinal(prefix, symbol))
					{
						// An "=" before the name may be the tail of "==", "!=", "<=" or ">=";
						// those are rejected here, so only other operators ending in "=" count.
						if (symbol == "=")
						{
							if (TextUtility.EndsWithOrdinal(prefix, "==") || TextUtility.EndsWithOrdinal(prefix, "!=") || TextUtility.EndsWithOrdinal(prefix, "<="))
							{
								continue;
							}
							if (TextUtility.EndsWithOrdinal(prefix, ">="))
							{
								continue;
							}
						}
						else if (symbol == "<" && TextUtility.EndsWithOrdinal(prefix, "<<") || symbol == ">" && (TextUtility.EndsWithOrdinal(prefix, ">>") || TextUtility.EndsWithOrdinal(prefix, "->")))
						{
							// "<" ending "<<" and ">" ending ">>" are shift operators, and ">"
							// ending "->" is the member arrow; none of them makes the name an
							// operand of the symbol.
							continue;
						}

						isOperator = true;
					}
					else if (TextUtility.EndsWithOrdinal(prefix, "static_cast<" + symbol + ">("))
					{
						// The name is the whole argument of a static_cast to this symbol, so only
						// a "*" is added.
						isOperator = true;
						addAsterisk = true;
					}
				}

				if (isOperator)
				{
					if (addAsterisk)
					{
						// One character is inserted before the name, so both positions move right
						// by 1.
						editedLine = TextUtility.ReplaceAt(editedLine, singleTypePos, singleType.Length, "*" + singleType);
						singleTypePos = singleTypePos + 1;
						nextPos = nextPos + 1;
					}
					else if (LineAnalysis.NeedsParentheses(singleType))
					{
						// "(*(" puts three characters before the name: singleTypePos 4 becomes 7,
						// and nextPos moves by the same 3.
						editedLine = TextUtility.ReplaceAt(editedLine, singleTypePos, singleType.Length, "(*(" + singleType + "))");
						singleTypePos = singleTypePos + 3;
						nextPos = nextPos + 3;
					}
					else
					{
						// "(*" puts two characters before the name, so both positions move right
						// by 2.
						editedLine = TextUtility.ReplaceAt(editedLine, singleTypePos, singleType.Length, "(*" + singleType + ")");
						singleTypePos = singleTypePos + 2;
						nextPos = nextPos + 2;
					}
				}
			}
		}
	}

	/// <summary>
	/// Splits at the last '.' into namespace and short name, so "System.Collections.Generic.List"
	/// gives "System.Collections.Generic" and "List". The name must contain a '.', because
	/// LastIndexOf returns -1 otherwise and Substring(0, -1) throws ArgumentOutOfRangeException; a
	/// name ending in '.' gives an empty short name and is ignored.
	/// </summary>
	private static void AddTypeMapping(string dotNetName, string cPlusName)
	{
		int periodPos = dotNetName.LastIndexOf('.');
		string nmspc = dotNetName.Substring(0, periodPos);
		string typeName = dotNetName.Substring(periodPos + 1);
		if (nmspc.Length > 0 && typeName.Length > 0)
		{
			// An existing key is overwritten rather than duplicated, so re-running
			// AddObjectMapping changes the C++ name for System.Object.
			if (TypeMappings.ContainsKey(dotNetName))
			{
				TypeMappings[dotNetName] = new NetTypeToCPlusType(dotNetName, typeName, cPlusName);
			}
			else
			{
				TypeMappings.Add(dotNetName, new NetTypeToCPlusType(dotNetName, typeName, cPlusName));
			}

			// The short-name index keeps its first entry; on an overwrite the full name is
			// unchanged, so the stored index entry still points to the right key.
			if (!FullNamesByShortName.ContainsKey(typeName))
			{
				FullNamesByShortName.Add(typeName, dotNetName);
			}
		}
	}

	/// <summary>
	/// Chooses std::any or the Object class for System.Object from the current option; it is public
	/// so the mapping can be rebuilt after that option changes.
	/// </summary>
	public static void AddObjectMapping()
	{
		if (Options.Current.UseStdAny)
		{
			AddTypeMapping("System.Object", "std::any");
		}
		else
		{
			AddTypeMapping("System.Object", "Object");
		}
	}

	/// <summary>
	/// Moves Code Contracts preconditions and postconditions from a method body onto the
	/// declaration line as C++ contract attributes. It finds the first line after i containing "{",
	/// then walks the following code lines as long as each begins with Contract.Requires( or
	/// Contract.Ensures(, appending [[expects: ...]] or [[ensures: ...]] to editedLine and
	/// replacing the consumed line with the text "ignore". The first other statement ends the walk,
	/// so contracts are only taken from the top of the body.
	/// </summary>
	public static void ConvertContracts(ref string editedLine, List<string> lines, int i)
	{
		int bodyStartLine;
		int openBraceLine;
		// Without an opening brace after the declaration there is no body to inspect, and the line
		// is returned unchanged.
		if (Blocks.FindLineWithToken(lines, "{", i + 1, true, false, out openBraceLine, "", false))
		{
			bodyStartLine = openBraceLine + 1;
		}
		else
		{
			return;
		}

		bool removedTheseLines = false;
		// j starts one line before the body, so the first NextCodeLine search starts at the body's
		// first line.
		int j = bodyStartLine - 1;
		while ((j = LineAnalysis.NextCodeLine(lines, j + 1, true)) > -1)
		{
			string contractLine = lines[j].Trim();
			// Both the short and the fully qualified Contract spellings are accepted at the start
			// of the trimmed line.
			if (TextUtility.StartsWithOrdinal(contractLine, "Contract.Requires(") || TextUtility.StartsWithOrdinal(contractLine, "System.Diagnostics.Contracts.Contract.Requires("))
			{
				int openParenthPos = contractLine.IndexOf('(');
				int closeParenthPos = Brackets.GetCloseParenthPos(contractLine, openParenthPos);

				// An unbalanced parenthesis ends the walk, leaving this and later lines as they
				// are.
				if (closeParenthPos <= -1)
				{
					break;
				}

				string condition = Brackets.GetInside(contractLine, openParenthPos, closeParenthPos);

				// The condition is wrapped in an assignment so ExpressionConverter gets a complete
				// statement; the converted condition is then whatever follows the first '=', which
				// is the one written here before the condition.
				string ifLine = "x = " + condition + ";";
				ifLine = ExpressionConverter.Convert(ifLine, true, null, false);

				int equalPos = ifLine.IndexOf('=');
				if (equalPos <= -1)
				{
					break;
				}

				// Keeps only the converted condition: if the converter yields "x = a > 0;", the
				// assertion is "a > 0".
				string assertion = ifLine.Substring(equalPos + 1).Trim().TrimEnd(';');

				editedLine = editedLine + " [[expects: " + assertion + "]]";
				// The consumed contract line is replaced by the text "ignore" so it is not
				// processed as an ordinary statement by this walk again.
				lines[j] = "ignore";

				removedTheseLines = true;
			}
			else if (TextUtility.StartsWithOrdinal(contractLine, "Contract.Ensures(") || TextUtility.StartsWithOrdinal(contractLine, "System.Diagnostics.Contracts.Contract.Ensures("))
			{
				int openParenthPos = contractLine.IndexOf('(');
				int closeParenthPos = Brackets.GetCloseParenthPos(contractLine, openParenthPos);

				// Same parsing as for Requires, but the result becomes an [[ensures: ...]]
				// attribute.
				if (closeParenthPos <= -1)
				{
					break;
				}

				string condition = Brackets.GetInside(contractLine, openParenthPos, closeParenthPos);

				string ifLine = "x = " + condition + ";";
				ifLine = ExpressionConverter.Convert(ifLine, true, null, false);

				int equalPos = ifLine.IndexOf('=');
				if (equalPos <= -1)
				{
					break;
				}

				string assertion = ifLine.Substring(equalPos + 1).Trim().TrimEnd(';');

				editedLine = editedLine + " [[ensures: " + assertion + "]]";
				lines[j] = "ignore";

				removedTheseLines = true;
			}
			else
			{
				// Any other line means the contract block is over.
				break;
			}
		}

		if (removedTheseLines)
		{
			// Reported once per method, however many contract lines were moved.
			ConversionIssues.Increment(ConversionNotification.ContractsConverted);
		}
	}

	/// <summary>
	/// Rewrites member uses of a nullable variable for std::optional: "x == nullptr" becomes "!x",
	/// "x != nullptr" becomes "x", .HasValue is dropped because an optional converts to bool in
	/// conditions, .Value becomes .value(), GetValueOrDefault() becomes .value_or(smallDefault),
	/// GetValueOrDefault(d) becomes .value_or(d), and Equals(y) becomes "== y", or "!= y" when a
	/// '!' precedes the name. Only the first form found at nextPos is handled.
	/// </summary>
	public static void ConvertNullableMember(ref string editedLine, string smallName, string smallDefault, ref int prefixPos, ref int nextPos)
	{
		TypeAnalysis.PrepareExpression(editedLine, prefixPos, nextPos);
		if (nextPos < editedLine.Length)
		{
			if (LineParser.IsTokenAt(editedLine, nextPos, "== nullptr", true, true, true))
			{
				// IndexOfOrdinal finds "== nullptr" after any spaces, and the end adds 3 + 7
				// characters. In "if (x == nullptr)" with nextPos 5, the token is at 6, so
				// characters 5 to 15 go and '!' is inserted at 4, giving "if (!x)".
				int endPos = TextUtility.IndexOfOrdinal(editedLine, "== nullptr", nextPos) + "== ".Length + "nullptr".Length;
				editedLine = editedLine.Remove(nextPos, endPos - nextPos);
				editedLine = editedLine.Insert(prefixPos, "!");
				// The '!' went in before the name, so both positions move right by 1.
				prefixPos = prefixPos + 1;
				nextPos = nextPos + 1;
			}
			else if (LineParser.IsTokenAt(editedLine, nextPos, "!= nullptr", true, true, true))
			{
				int endPos = TextUtility.IndexOfOrdinal(editedLine, "!= nullptr", nextPos) + "!= ".Length + "nullptr".Length;
				// Removing the comparison leaves the bare optional, which tests true when it holds
				// a value.
				editedLine = editedLine.Remove(nextPos, endPos - nextPos);
			}
			else if (LineParser.IsTokenAt(editedLine, nextPos, ".HasValue", false, true, true))
			{
				editedLine = editedLine.Remove(nextPos, ".HasValue".Length);
			}
			else if (LineParser.IsTokenAt(editedLine, nextPos, ".Value", false, true, true))
			{
				editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".Value".Length, ".value()");
			}
			else if (LineParser.IsTokenAt(editedLine, nextPos, ".GetValueOrDefault()", false, true, true))
			{
				// value_or needs an explicit fallback, so the caller supplies the type's default
				// value in smallDefault.
				editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".GetValueOrDefault()".Length, ".value_or(" + smallDefault + ")");
			}
			else if (LineParser.IsTokenAt(editedLine, nextPos, ".GetValueOrDefault(", false, true, true))
			{
				// Only the method name and opening parenthesis are replaced; the argument and
				// closing parenthesis stay, so GetValueOrDefault(5) becomes value_or(5).
				editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".GetValueOrDefault(".Length, ".value_or(");
			}
			else if (LineParser.IsTokenAt(editedLine, nextPos, ".Equals(", false, true, true))
			{
				int openParenthPos = editedLine.IndexOf('(', nextPos);
				int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
				if (closeParenthPos > -1)
				{
					// The closing parenthesis is removed before the opening one is replaced; it
					// lies after nextPos, so removing it first leaves nextPos valid. "x.Equals(y)"
					// thereby becomes "x == y".
					editedLine = editedLine.Remove(closeParenthPos, 1);
					if (LineParser.PreviousNonSpaceChar(editedLine, prefixPos - 1) == '!')
					{
						// With a '!' before the name, "!x.Equals(y)" becomes "x != y": the call
						// turns into " != ", then the '!' is deleted and doubled spaces are
						// collapsed.
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".Equals(".Length, " != ");
						int notPos = editedLine.LastIndexOf('!', prefixPos - 1);
						editedLine = editedLine.Remove(notPos, 1);

						LineParser.RemoveDoubleSpaces(ref editedLine);

						// Removing the '!' and collapsing spaces shifts offsets unpredictably, so
						// the name is searched for again from where the '!' was.
						prefixPos = LineParser.FindKeyword(editedLine, smallName, notPos, true);
						nextPos = prefixPos + smallName.Length;
						return;
					}
					else
					{
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".Equals(".Length, " == ");
					}
				}
			}
		}
	}

	/// <summary>
	/// Prepares collection and tuple syntax: the keyword "object" becomes "Object"; when
	/// System.Collections is in use, unqualified non-generic collection names get that namespace;
	/// Tuple.Create( becomes std::make_tuple( and Tuple&lt; becomes std::tuple&lt;.
	/// </summary>
	public static void ConvertCollectionsAndTuples(ref string editedLine, bool usingSystemCollections)
	{
		editedLine = LineParser.ReplaceKeyword(editedLine, "object", "Object", true, true);

		if (usingSystemCollections)
		{
			foreach (string typeName in NonGenericCollectionNames)
			{
				int i = -1;
				while ((i = LineParser.FindKeyword(editedLine, typeName, i + 1, true)) > -1)
				{
					if (App.ShuttingDown)
					{
						return;
					}

					int endPtr = i + typeName.Length;
					// A name followed by '<' is a generic use and is left for the generic type
					// mappings; only the bare non-generic name, such as IList, is prefixed to
					// System.Collections.IList.
					if (endPtr >= editedLine.Length || LineParser.NextNonSpaceChar(editedLine, endPtr) != '<')
					{
						if (!TypeAnalysis.IsQualifiedName(editedLine, i, typeName, false))
						{
							editedLine = editedLine.Insert(i, "System.Collections.");
						}
					}
				}
			}
		}

		// The qualified spelling is shortened first so one search pattern handles both forms.
		editedLine = LineParser.ReplaceKeyword(editedLine, "System.Tuple.Create(", "Tuple.Create(", true, true);
		int createPos = -1;
		while ((createPos = LineParser.FindKeyword(editedLine, "Tuple.Create(", createPos + 1, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int openParenthPos = editedLine.IndexOf('(', createPos);
			// Only calls with balanced parentheses are renamed, and only the "Tuple.Create" part
			// is replaced, so "Tuple.Create(1, 2)" becomes "std::make_tuple(1, 2)".
			if (Brackets.GetCloseParenthPos(editedLine, openParenthPos) > -1)
			{
				editedLine = TextUtility.ReplaceAt(editedLine, createPos, "Tuple.Create".Length, "std::make_tuple");
			}
		}

		// The namespace is stripped so both spellings of the generic tuple type match the "Tuple<"
		// search.
		editedLine = LineParser.ReplaceKeyword(editedLine, "System.Tuple", "Tuple", true, true);

		int openAnglePos = -1;
		while ((openAnglePos = LineParser.FindKeyword(editedLine, "Tuple<", openAnglePos + 1, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int openAngleBracketPos = editedLine.IndexOf('<', openAnglePos);
			// Renamed only when the angle bracket closes, so the type arguments are kept as
			// written.
			if (Brackets.GetCloseAngleBracketPos(editedLine, openAngleBracketPos) > -1)
			{
				editedLine = TextUtility.ReplaceAt(editedLine, openAnglePos, "Tuple".Length, "std::tuple");
			}
		}
	}

	/// <summary>
	/// Looks up the full name first, then the short name through FullNamesByShortName to reach the
	/// same TypeMappings entry; for example "List" resolves to the entry for
	/// "System.Collections.Generic.List" (std::vector). ConvertName receives the name exactly as
	/// passed in. Unknown names return an empty string.
	/// </summary>
	public static string GetCPlusTypeName(string dotNetName)
	{
		if (TypeMappings.ContainsKey(dotNetName))
		{
			return TypeMappings[dotNetName].ConvertName(dotNetName);
		}
		else if (FullNamesByShortName.ContainsKey(dotNetName))
		{
			string nmspc = FullNamesByShortName[dotNetName];
			return TypeMappings[nmspc].ConvertName(dotNetName);
		}
		return "";
	}

	/// <summary>
	/// When the option allows it, maps common System.IO calls to functions of the file-system
	/// helper class, keeping the argument lists. Each pattern first loses its "System.IO." prefix
	/// so the short and long spellings share one search. Directory.Move and File.Move both become
	/// renamePath, and both separator properties become preferredSeparator().
	/// </summary>
	public static void ConvertFileSystemCalls(ref string editedLine)
	{
		if (!Options.Current.EnableFileSystemConversions)
		{
			return;
		}

		// Every pattern here contains a '.', so a line without one cannot match.
		if (editedLine.IndexOf('.') == -1)
		{
			return;
		}

		bool fileSystemOpUsed = false;

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Directory.CreateDirectory", "Directory.CreateDirectory", true, true);
		int i;
		// CreateDirectory is only rewritten when IsTokenAt finds the call at position 0, and only
		// that single occurrence.
		if (LineParser.IsTokenAt(editedLine, 0, "Directory.CreateDirectory(", true, true, true))
		{
			i = LineParser.FindKeyword(editedLine, "Directory.CreateDirectory(", 0, true);
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Directory.CreateDirectory".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".createDirectory");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.File.Exists", "File.Exists", true, true);
		i = -1;
		// The replacement text no longer contains "File.Exists(", so searching again from i + 1
		// moves on to later calls; the loops below follow the same scheme.
		while ((i = LineParser.FindKeyword(editedLine, "File.Exists(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "File.Exists".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".fileExists");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Directory.Exists", "Directory.Exists", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "Directory.Exists(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Directory.Exists".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".directoryExists");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Directory.Move", "Directory.Move", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "Directory.Move(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Directory.Move".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".renamePath");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.File.Move", "File.Move", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "File.Move(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "File.Move".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".renamePath");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Directory.GetCurrentDirectory", "Directory.GetCurrentDirectory", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "Directory.GetCurrentDirectory(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Directory.GetCurrentDirectory".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".getCurrentDirectory");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.File.Copy", "File.Copy", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "File.Copy(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "File.Copy".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".copyFile");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Path.Combine", "Path.Combine", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "Path.Combine(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Path.Combine".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".combine");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Path.IsPathRooted", "Path.IsPathRooted", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "Path.IsPathRooted(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Path.IsPathRooted".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".isPathRooted");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Path.GetFullPath", "Path.GetFullPath", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "Path.GetFullPath(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Path.GetFullPath".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".getFullPath");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Path.GetFileName", "Path.GetFileName", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "Path.GetFileName(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Path.GetFileName".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".getFileName");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Path.GetDirectoryName", "Path.GetDirectoryName", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "Path.GetDirectoryName(", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Path.GetDirectoryName".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".getDirectoryName");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Path.DirectorySeparatorChar", "Path.DirectorySeparatorChar", true, true);
		i = -1;
		// The separator is a property, so the search pattern has no '(' and the replacement adds
		// the call parentheses itself.
		while ((i = LineParser.FindKeyword(editedLine, "Path.DirectorySeparatorChar", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Path.DirectorySeparatorChar".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".preferredSeparator()");
			fileSystemOpUsed = true;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System.IO.Path.AltDirectorySeparatorChar", "Path.AltDirectorySeparatorChar", true, true);
		i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "Path.AltDirectorySeparatorChar", i + 1, true)) > -1)
		{
			editedLine = TextUtility.ReplaceAt(editedLine, i, "Path.AltDirectorySeparatorChar".Length, DotNetToCPlusHelperClasses.FileSystemHelperClassName + ".preferredSeparator()");
			fileSystemOpUsed = true;
		}

		// The file-system helper is requested only when at least one call was rewritten, so lines
		// without such calls add no helper output.
		if (fileSystemOpUsed)
		{
			HelperClassesToOutput.Add(HelperClass.FileSystem);
		}
	}

	/// <summary>
	/// Converts static members of the string class. String. and System.String. are first normalised
	/// to "string." so later searches need one spelling. IsNullOrEmpty becomes a member call to
	/// empty(), IsNullOrWhiteSpace a helper call, Format with a literal format string becomes
	/// std::format, Empty becomes "", Equals(a, b) becomes a == b, and ordinal Compare and
	/// CompareOrdinal become compare calls; other overloads are reported.
	/// </summary>
	public static void ConvertStringStaticMethods(ref string editedLine)
	{
		if (editedLine.IndexOf('.') == -1)
		{
			return;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "String.", "string.", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "System.String.", "string.", true, true);

		// RenameStaticToMemberCall turns the static test into a call of empty() on the argument.
		MethodRenamer.RenameStaticToMemberCall(ref editedLine, "string.IsNullOrEmpty", "empty");

		if (LineParser.FindKeyword(editedLine, "string.IsNullOrWhiteSpace", 0, true) > -1)
		{
			editedLine = LineParser.ReplaceKeyword(editedLine, "string.IsNullOrWhiteSpace", DotNetToCPlusHelperClasses.StringHelperClassName + "::isEmptyOrWhiteSpace", true, true);
			HelperClassesToOutput.Add(HelperClass.StringHelper);
		}

		int formatPos = -1;
		while ((formatPos = LineParser.FindKeyword(editedLine, "string.Format(", formatPos + 1, true)) > 0)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int openParenthPos = editedLine.IndexOf('(', formatPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);

				if (parameters.Length == 0)
				{
					break;
				}

				// Splitting outside brackets keeps commas inside nested calls from breaking the
				// first argument apart.
				string firstParameter = LineParser.SplitOutsideBrackets(parameters, ',', false)[0].Trim();
				// Only a literal format string can be rewritten, so a format held in a variable
				// leaves the call as string.Format.
				if (TypeAnalysis.IsString(firstParameter) && LineParser.IsStringLiteral(firstParameter))
				{
					string convertedFormat = ConvertFormatString(firstParameter);
					// The literal is replaced with its converted form before the call name
					// changes, so the text being searched for is still the original literal.
					editedLine = LineParser.ReplaceText(editedLine, firstParameter, convertedFormat, false, false, true);
					editedLine = TextUtility.ReplaceAt(editedLine, formatPos, "string.Format".Length, "std::format");
				}
			}
		}

		// String.Empty becomes an empty string literal; the wide-string form is handled elsewhere.
		editedLine = LineParser.ReplaceText(editedLine, "string.Empty", "\"\"", true, false, true);

		int equalsPos = -1;
		while ((equalsPos = LineParser.FindKeyword(editedLine, "string.Equals(", equalsPos + 1, true)) > 0)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int openParenthPos = editedLine.IndexOf('(', equalsPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);

				if (parameters.Length == 0)
				{
					break;
				}

				string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);

				// Only the two-argument form is converted; the overload with a comparison type is
				// counted as not converted.
				if (parameterList.Length == 2)
				{
					// A '!' directly before the call is absorbed: "!string.Equals(a, b)" becomes
					// "a != b", replacing from the '!' through the closing parenthesis.
					if (LineParser.PreviousNonSpaceChar(editedLine, equalsPos - 1) == '!')
					{
						int notPos = editedLine.LastIndexOf('!', equalsPos - 1);
						editedLine = TextUtility.ReplaceAt(editedLine, notPos, 1 + closeParenthPos - notPos, parameterList[0].Trim() + " != " + parameterList[1].Trim());
					}
					else
					{
						editedLine = TextUtility.ReplaceAt(editedLine, equalsPos, 1 + closeParenthPos - equalsPos, parameterList[0].Trim() + " == " + parameterList[1].Trim());
					}
				}
				else
				{
					ConversionIssues.Increment(ConversionNotification.StringEqualsNotConverted);
				}
			}
		}

		int comparePos = -1;
		while ((comparePos = LineParser.FindOutsideStrings(editedLine, "string.Compare(", comparePos + 1, false, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int openParenthPos = editedLine.IndexOf('(', comparePos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			// An unbalanced call stops the Compare pass, since the rest of the line cannot be
			// bracketed reliably.
			if (closeParenthPos == -1)
			{
				break;
			}

			string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);

			if (parameters.Length > 0)
			{
				string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);

				if (parameterList.Length == 2)
				{
					// The two-argument Compare is culture-sensitive in .NET, so it is reported
					// instead of being mapped to a byte-wise compare.
					ConversionIssues.Increment(ConversionNotification.StringCompareNotConverted);
				}
				else if (parameterList.Length == 3)
				{
					if (parameterList[2].Trim() == "StringComparison.Ordinal" || parameterList[2].Trim() == "System.StringComparison.Ordinal")
					{
						string parameterOneName = parameterList[0].Trim();
						string parameterTwoName = parameterList[1].Trim();
						// With StringComparison.Ordinal, string.Compare(a, b, ...) becomes
						// a.compare(b).
						editedLine = TextUtility.ReplaceAt(editedLine, comparePos, 1 + closeParenthPos - comparePos, parameterOneName + ".compare(" + parameterTwoName + ")");
					}
					else
					{
						ConversionIssues.Increment(ConversionNotification.StringCompareNotConverted);
					}
				}
				else if (parameterList.Length == 6)
				{
					// The six-argument overload is Compare(strA, indexA, strB, indexB, length,
					// comparison) and maps to basic_string::compare(pos, count, str[, pos2,
					// count2]).
					if (parameterList[5].Trim() == "StringComparison.Ordinal" || parameterList[5].Trim() == "System.StringComparison.Ordinal")
					{
						string parameterOneName = parameterList[0].Trim();
						string parameterTwoName = parameterList[1].Trim();
						string parameterThreeName = parameterList[2].Trim();
						string parameterFourName = parameterList[3].Trim();
						string parameterFiveName = parameterList[4].Trim();
						if (parameterFourName == "0")
						{
							// A zero second index needs no offset: Compare(s, 2, t, 0, 3,
							// StringComparison.Ordinal) becomes s.compare(2, 3, t).
							editedLine = TextUtility.ReplaceAt(editedLine, comparePos, 1 + closeParenthPos - comparePos, parameterOneName + ".compare(" + parameterTwoName + ", " + parameterFiveName + ", " + parameterThreeName + ")");
						}
						else
						{
							// Otherwise both substrings are described: Compare(s, 2, t, 1, 3, ...)
							// becomes s.compare(2, 3, t, 1, 3).
							editedLine = TextUtility.ReplaceAt(editedLine, comparePos, 1 + closeParenthPos - comparePos, parameterOneName + ".compare(" + parameterTwoName + ", " + parameterFiveName + ", " + parameterThreeName + ", " + parameterFourName + ", " + parameterFiveName + ")");
						}
					}
					else
					{
						ConversionIssues.Increment(ConversionNotification.StringCompareNotConverted);
					}
				}
				else
				{
					ConversionIssues.Increment(ConversionNotification.StringCompareNotConverted);
				}
			}
		}

		int compareOrdinalPos = -1;
		// CompareOrdinal(a, b) becomes a.compare(b); other argument counts are left as they are
		// without a notification.
		while ((compareOrdinalPos = LineParser.FindOutsideStrings(editedLine, "string.CompareOrdinal(", compareOrdinalPos + 1, false, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int openParenthPos = editedLine.IndexOf('(', compareOrdinalPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos == -1)
			{
				break;
			}

			string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);

			if (parameters.Length > 0)
			{
				string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);

				if (parameterList.Length == 2)
				{
					editedLine = TextUtility.ReplaceAt(editedLine, compareOrdinalPos, 1 + closeParenthPos - compareOrdinalPos, parameterList[0].Trim() + ".compare(" + parameterList[1].Trim() + ")");
				}
			}
		}
	}

	/// <summary>
	/// Rewrites two-argument ReferenceEquals(a, b) and Equals(a, b) as a == b, or a != b when a '!'
	/// precedes the call. The receiver is taken from an explicit qualifier, or is "this" when there
	/// is none, in which case "this." is inserted first. Both rewrites are skipped when
	/// KnownMembers.Overriders lists the receiver's class as overriding the method; Equals is also
	/// skipped for string receivers and for a StringComparison second argument.
	/// </summary>
	public static void ConvertEqualsCalls(ref string editedLine)
	{
		int i = -1;
		while ((i = LineParser.FindOutsideStrings(editedLine, "ReferenceEquals(", i + 1, false, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int openParenthPos = editedLine.IndexOf('(', i);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);

				if (parameters.Length > 0)
				{
					string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);

					if (parameterList.Length == 2)
					{
						string classNameToTheLeftOfReferenceEquals;

						// With a qualifier before the call, the full qualified text ending just
						// before the method name is the receiver, such as "Object" in
						// Object.ReferenceEquals(a, b).
						if (Scope.IsPrecededByQualifier(editedLine, i))
						{
							classNameToTheLeftOfReferenceEquals = LineAnalysis.GetFullScopeResolutionString(editedLine, i - 1, ScopeResolution.None);
						}
						else
						{
							classNameToTheLeftOfReferenceEquals = "this";
							// In this case, "this." will be added before the "ReferenceEquals" call:
							editedLine = editedLine.Insert(i, "this.");
							// The insertion at i shifts the call and both parentheses right by the
							// five characters of "this.".
							i += "this.".Length;
							openParenthPos += "this.".Length;
							closeParenthPos += "this.".Length;
						}

						// Find returns null when no override of this method is registered for the
						// receiver, so the built-in reference comparison applies.
						if (KnownMembers.Overriders.Find(classNameToTheLeftOfReferenceEquals + ".ReferenceEquals") == null)
						{
							string nameBeforeIndexStuff;
							string className;
							string identifierNameWithIndexStuff;
							// When the first argument splits as a generic name whose base is a
							// known type, the call is reported and left unconverted.
							if (TypeAnalysis.TrySplitGenericName(parameterList[0].Trim(), out nameBeforeIndexStuff, out className, out identifierNameWithIndexStuff, false, false) && TypeNames.IsKnownType(nameBeforeIndexStuff))
							{
								ConversionIssues.Increment(ConversionNotification.ReferenceEqualsNotConverted);
							}
							else
							{
								// prefixPos is where the receiver text starts, found going left
								// from the call, so the whole "Receiver.ReferenceEquals(a, b)"
								// span is replaced; a '!' can only precede a receiver that does
								// not start the line.
								int prefixPos = TextUtility.FindNameGoingLeft(editedLine, classNameToTheLeftOfReferenceEquals, i);
								if (prefixPos > 0 && LineParser.PreviousNonSpaceChar(editedLine, prefixPos - 1) == '!')
								{
									int notPos = editedLine.LastIndexOf('!', prefixPos - 1);
									editedLine = TextUtility.ReplaceAt(editedLine, notPos, 1 + closeParenthPos - notPos, parameterList[0].Trim() + " != " + parameterList[1].Trim());
								}
								else
								{
									editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, parameterList[0].Trim() + " == " + parameterList[1].Trim());
								}
							}
						}
					}
				}
			}
		}

		int equalsPos = -1;
		while ((equalsPos = LineParser.FindOutsideStrings(editedLine, "Equals(", equalsPos + 1, false, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int openParenthPos = editedLine.IndexOf('(', equalsPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);

				if (parameters.Length > 0)
				{
					string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);

					// Equals with a StringComparison argument is a string comparison with case
					// options, which == cannot express, so it is left alone.
					if (parameterList.Length == 2 && !LineParser.IsTokenAt(parameterList[1], 0, "StringComparison.", true, true, true) && !LineParser.IsTokenAt(parameterList[1], 0, "System.StringComparison.", true, true, true))
					{
						string classNameToTheLeftOfEquals;

						if (Scope.IsPrecededByQualifier(editedLine, equalsPos))
						{
							classNameToTheLeftOfEquals = LineAnalysis.GetFullScopeResolutionString(editedLine, equalsPos - 1, ScopeResolution.None);
						}
						else
						{
							classNameToTheLeftOfEquals = "this";
							// In this case, "this." will be added before the "Equals" call:
							editedLine = editedLine.Insert(equalsPos, "this.");
							equalsPos += "this.".Length;
							openParenthPos += "this.".Length;
							closeParenthPos += "this.".Length;
						}

						// A string receiver is skipped here, and so is a receiver registered as
						// overriding Equals, whose own method must still run.
						if (TypeAnalysis.GetExpressionType(classNameToTheLeftOfEquals) != ImplementationType.String && KnownMembers.Overriders.Find(classNameToTheLeftOfEquals + ".Equals") == null)
						{
							int prefixPos = TextUtility.FindNameGoingLeft(editedLine, classNameToTheLeftOfEquals, equalsPos);
							if (prefixPos > 0 && LineParser.PreviousNonSpaceChar(editedLine, prefixPos - 1) == '!')
							{
								int notPos = editedLine.LastIndexOf('!', prefixPos - 1);
								editedLine = TextUtility.ReplaceAt(editedLine, notPos, 1 + closeParenthPos - notPos, parameterList[0].Trim() + " != " + parameterList[1].Trim());
							}
							else
							{
								editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, parameterList[0].Trim() + " == " + parameterList[1].Trim());
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Converts a .NET composite format literal into the replacement-field syntax used by
	/// std::format. An argument without surrounding quotes returns an empty string. Each "{...}" is
	/// analysed by FormatSpecifier.Analyze into index, width, precision, alignment and format
	/// letter, then rebuilt as "{index:" plus optional fill and alignment, width, "." precision,
	/// letter and "}". A placeholder with an unsupported letter is reported and left unchanged.
	/// </summary>
	private static string ConvertFormatString(string singleDotNetParameter)
	{
		string parameterList = singleDotNetParameter;
		if (TextUtility.StartsWithOrdinal(parameterList, "\"") && TextUtility.EndsWithOrdinal(parameterList, "\""))
		{
			// Works on the text between the quotes; the quotes are put back on return.
			parameterList = parameterList.Substring(1, parameterList.Length - 2);
		}
		else
		{
			return "";
		}

		int openBracePos = -1;
		while ((openBracePos = parameterList.IndexOf('{', openBracePos + 1)) > -1)
		{
			if (App.ShuttingDown)
			{
				return "";
			}
			// "{{" is an escaped brace, not a placeholder, so both braces are stepped over.
			if (parameterList[openBracePos + 1] == '{') // This case is an escape sequence
			{
				openBracePos++;
				continue;
			}

			// The brace-matching routine is reused for '{' and '}'.
			int closeBracePos = Brackets.GetCloseParenthPos(parameterList, openBracePos);

			if (closeBracePos == -1)
			{
				// An unclosed brace or an empty "{}" stops the conversion and returns the text
				// converted so far.
				return parameterList;
			}
			string insideBraces = Brackets.GetInside(parameterList, openBracePos, closeBracePos);
			if (insideBraces.Length == 0)
			{
				return parameterList;
			}
			string originalInsideBraces = insideBraces;

			bool unsupportedFound;
			int argumentNumber;
			string firstItem;
			string secondItem;
			bool isLeftJustified;
			char dotNetFormatLetter;

			FormatSpecifier.Analyze(insideBraces, out unsupportedFound, out argumentNumber, out firstItem, out secondItem, out isLeftJustified, out dotNetFormatLetter);
			char formatLetter;
			switch (dotNetFormatLetter)
			{
				// No letter was given, which maps to the 's' presentation type.
				case '\0':
					formatLetter = 's';
					break;
				// D and d both map to the decimal integer type 'd'.
				case 'D':
				case 'd':
					formatLetter = 'd';
					break;
				// These letters are kept as written, in the same case.
				case 'E':
				case 'F':
				case 'G':
				case 'X':
				case 'e':
				case 'f':
				case 'g':
				case 'x':
					formatLetter = dotNetFormatLetter;
					break;
				default:
					formatLetter = '\0';
					unsupportedFound = true;
					break;
			}

			if (unsupportedFound)
			{
				// The original placeholder text is passed with the notification so the report
				// shows exactly what was left.
				ConversionIssues.Increment(ConversionNotification.FormatSpecifierIsNotConverted, originalInsideBraces);
			}
			else
			{
				string insideBracesFormatSpecifier = "{";

				// An argumentNumber of -1 means the placeholder had no explicit index.
				if (argumentNumber > -1)
				{
					insideBracesFormatSpecifier = insideBracesFormatSpecifier + argumentNumber.ToString() + ":";
				}

				if (MemberConversion.UsesPadding(formatLetter))
				{
					// A left-justified field becomes '<' with '0' as the fill character; otherwise
					// '>' with '0'.
					if (isLeftJustified)
					{
						insideBracesFormatSpecifier += "0<";
					}
					else
					{
						insideBracesFormatSpecifier += "0>";
					}
				}
				switch (formatLetter)
				{
					case 'd':
					case 'x':
					case 'X':
						// For integer formats a width of "0" with a precision becomes
						// zero-padding: firstItem "0" and secondItem "4" give "04" with no
						// precision part, and a "0" without precision is dropped.
						if (firstItem == "0")
						{
							if (secondItem.Length > 0)
							{
								firstItem = "0" + secondItem;
								secondItem = "";
							}
							else
							{
								firstItem = "";
							}
						}
						break;
				}
				insideBracesFormatSpecifier += firstItem;
				if (secondItem.Length > 0)
				{
					// The precision follows a '.' as in std::format, for example "8.3".
					insideBracesFormatSpecifier = insideBracesFormatSpecifier + "." + secondItem;
				}

				if (formatLetter != '\0')
				{
					insideBracesFormatSpecifier += formatLetter.ToString();
				}
				insideBracesFormatSpecifier += "}";

				// The rebuilt placeholder replaces the original; the next search starts one past
				// openBracePos, inside the new text, which holds no further '{'.
				parameterList = TextUtility.ReplaceAt(parameterList, openBracePos, 1 + closeBracePos - openBracePos, insideBracesFormatSpecifier);
			}
		}

		return "\"" + parameterList + "\"";
	}

	/// <summary>
	/// Normalises Char. and System.Char. to "char." and maps the one-argument character
	/// classification and case functions to their std:: &lt;cctype&gt; counterparts.
	/// IsLetterOrDigit is renamed before IsLetter, whose name is a prefix of it.
	/// </summary>
	public static void ConvertCharMethods(ref string editedLine)
	{
		if (editedLine.IndexOf('.') == -1)
		{
			return;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "Char.", "char.", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "System.Char.", "char.", true, true);

		// The renames only run when a "char." member is actually present on the line.
		if (LineParser.FindKeyword(editedLine, "char.", 0, true) > -1)
		{
			MethodRenamer.RenameAllCalls(ref editedLine, "char.IsLetterOrDigit", "std::isalnum", 1);
			MethodRenamer.RenameAllCalls(ref editedLine, "char.IsLetter", "std::isalpha", 1);
			MethodRenamer.RenameAllCalls(ref editedLine, "char.IsControl", "std::iscntrl", 1);
			MethodRenamer.RenameAllCalls(ref editedLine, "char.IsDigit", "std::isdigit", 1);
			MethodRenamer.RenameAllCalls(ref editedLine, "char.IsLower", "std::islower", 1);
			MethodRenamer.RenameAllCalls(ref editedLine, "char.IsPunctuation", "std::ispunct", 1);
			MethodRenamer.RenameAllCalls(ref editedLine, "char.IsWhiteSpace", "std::isspace", 1);
			MethodRenamer.RenameAllCalls(ref editedLine, "char.IsUpper", "std::isupper", 1);
			MethodRenamer.RenameAllCalls(ref editedLine, "char.ToLower", "std::tolower", 1);
			MethodRenamer.RenameAllCalls(ref editedLine, "char.ToUpper", "std::toupper", 1);
		}
	}

	/// <summary>
	/// Turns tuple.ItemN into std::get&lt;N - 1&gt;(tuple), since .NET items are numbered from 1
	/// and std::get indexes from 0. Afterwards tokenPos and nextPos point at the tuple name inside
	/// the new call.
	/// </summary>
	public static void ConvertTupleItem(ref string editedLine, string dotNetTypeName, ref int tokenPos, ref int nextPos)
	{
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".Item", false, true, true))
		{
			string itemNumber = Scope.GetNameAt(editedLine, nextPos + 1);
			// The member must be longer than "Item" and end in digits, so "Item2" qualifies while
			// "Items" does not.
			if (itemNumber.Length > "Item".Length)
			{
				string numOnly = itemNumber.Substring("Item".Length);
				if (NumberText.IsAllDigits(numOnly))
				{
					// The end of "ItemN" is found after the dot so the replacement covers the name
					// through the item number.
					int endOfItemPartPos = TextUtility.IndexOfOrdinal(editedLine, itemNumber, nextPos + 1) + itemNumber.Length;
					editedLine = TextUtility.ReplaceAt(editedLine, tokenPos, endOfItemPartPos - tokenPos, "std::get<" + (System.Convert.ToInt32(numOnly) - 1).ToString() + ">(" + dotNetTypeName + ")");
					// The name is found again after "std::get<": for "t.Item2" at position 0 the
					// line becomes "std::get<1>(t)", t is found at 12 and nextPos becomes 13.
					tokenPos = TextUtility.IndexOfOrdinal(editedLine, dotNetTypeName, tokenPos + "std::get<".Length);
					nextPos = tokenPos + dotNetTypeName.Length;
				}
			}
		}
	}

	/// <summary>
	/// Converts dictionary members by trying each form in turn and returning at the first that
	/// applies: emptiness check, Add to emplace, ContainsKey to contains or a find comparison,
	/// Remove to erase, Count == 0 to empty(), Count to size(), Clear, GetEnumerator to begin(),
	/// and TryGetValue to a find with an iterator.
	/// </summary>
	public static void ConvertDictionaryMember(ref string editedLine, string dictionaryName, string typeArguments, List<string> lines, int lineIndex, StringBuilder insertionText, ref int prefixPos, ref int nextPos, ExpressionConverter.State state)
	{
		if (MemberConversion.ConvertEmptyCheck(ref editedLine, ref prefixPos, ref nextPos, "empty"))
		{
			return;
		}
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "Add", "emplace", 2))
		{
			return;
		}
		if (Options.Current.UseMapContains)
		{
			if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "ContainsKey", "contains", 1))
			{
				return;
			}
		}
		else if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".ContainsKey(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string key = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				// "!d.ContainsKey(k)" becomes "d.find(k) == d.end()", replacing from the '!' and
				// moving both positions to the start of the new text.
				if (prefixPos - 1 > 0 && LineParser.PreviousNonSpaceChar(editedLine, prefixPos - 1) == '!')
				{
					int notPos = editedLine.LastIndexOf('!', prefixPos - 1);
					editedLine = TextUtility.ReplaceAt(editedLine, notPos, 1 + closeParenthPos - notPos, dictionaryName + ".find(" + key + ") == " + dictionaryName + ".end()");
					prefixPos = notPos;
					nextPos = prefixPos + dictionaryName.Length;
					return;
				}
				// "d.ContainsKey(k)" becomes "d.find(k) != d.end()".
				editedLine = TextUtility.ReplaceAt(editedLine, nextPos, 1 + closeParenthPos - nextPos, ".find(" + key + ") != " + dictionaryName + ".end()");
				return;
			}
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Remove", "erase"))
		{
			return;
		}
		// "Count == 0" is tried before "Count" so the comparison becomes empty() rather than
		// "size() == 0".
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Count == 0", "empty()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Count", "size()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Clear()", "clear()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "GetEnumerator()", "begin()"))
		{
			return;
		}
		// TryGetValue(key, out v) becomes three parts: a declaration
		// "std::unordered_map<args>::const_iterator d_iterator = d.find(key);", the call replaced
		// by "d_iterator != d.end()" (or "==" after '!'), and "v = d_iterator->second;" inserted
		// after the statement. So "if (d.TryGetValue(k, out v))" becomes "if (d_iterator !=
		// d.end())" with the declaration before it and the assignment after it.
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".TryGetValue(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (parameters.Length > 0)
				{
					string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);
					if (parameterList.Length == 2)
					{
						string key = parameterList[0].Trim();
						string valueName = parameterList[1].Trim();
						if (TextUtility.StartsWithOrdinal(valueName, "out"))
						{
							// Skips "out" and the character after it, so "out v" becomes "v".
							valueName = valueName.Substring("out".Length + 1).Trim();
						}
						string iteratorName = dictionaryName + "_iterator";
						string iteratorDeclaration = "std::unordered_map" + typeArguments + "::const_iterator " + iteratorName + " = " + dictionaryName + ".find(" + key + ");";
						StatementInfo statement = LineAnalysis.GetStatementInfo(editedLine);
						// When the call is the whole statement there is nothing to test, so the
						// line becomes just the iterator declaration.
						if (editedLine.Substring(0, prefixPos).Trim().Length == 0)
						{
							editedLine = LineParser.GetIndentation(editedLine) + iteratorDeclaration;
						}
						else
						{
							bool declarationInserted;
							LineAnalysis.InsertStatementBefore(ref editedLine, statement, insertionText, iteratorDeclaration, lines, lineIndex, out declarationInserted, state, "", "");
							// A '!' before the call is removed, plus one following space, and each
							// removal moves the positions and the closing parenthesis left by 1
							// before the comparison is written with "==".
							if (LineParser.PreviousNonSpaceChar(editedLine, prefixPos - 1) == '!')
							{
								int notPos = editedLine.LastIndexOf('!', prefixPos - 1);
								editedLine = editedLine.Remove(notPos, 1);
								prefixPos = prefixPos - 1;
								nextPos = nextPos - 1;
								closeParenthPos--;
								if (editedLine[notPos] == ' ')
								{
									editedLine = editedLine.Remove(notPos, 1);
									prefixPos = prefixPos - 1;
									nextPos = nextPos - 1;
									closeParenthPos--;
								}
								editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, iteratorName + " == " + dictionaryName + ".end()");
							}
							else
							{
								editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, iteratorName + " != " + dictionaryName + ".end()");
							}
						}
						string valueAssignment = valueName + " = " + iteratorName + "->second;";
						bool assignmentInserted = false;
						// The value is copied out through the iterator after the statement in both
						// branches, matching the out parameter's effect.
						LineAnalysis.InsertStatementAfter(ref editedLine, statement, lines, lineIndex, valueAssignment, ref assignmentInserted, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Converts array members for arrays represented as vectors: emptiness checks, Length to
	/// size(), GetLength and GetUpperBound with a literal dimension, GetLowerBound (reported),
	/// Array.Sort(a) to std::sort and Array.Copy to std::copy_n.
	/// </summary>
	public static void ConvertArrayMember(ref string editedLine, string arrayName, ref int prefixPos, ref int nextPos)
	{
		if (MemberConversion.ConvertEmptyCheck(ref editedLine, ref prefixPos, ref nextPos, "empty"))
		{
			return;
		}
		// "Length == 0" is tried before "Length" so the comparison becomes empty().
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Length == 0", "empty()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "GetEnumerator()", "begin()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Length", "size()"))
		{
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".GetLength(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string dimension = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (dimension.Length > 0 && LineParser.SplitOutsideBrackets(dimension, ',', false).Length == 1)
				{
					// Dimension 0 is the outer vector itself, so GetLength(0) is just size().
					if (dimension == "0")
					{
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, 1 + closeParenthPos - nextPos, ".size()");
						return;
					}
					if (NumberText.IsAllDigits(dimension))
					{
						// A deeper dimension n is the size of the vector reached by n "[0]"
						// indexings, guarded against empty levels. For n = 2 the call becomes
						// "((a.size() == 0 || a[0].size() == 0) ? 0 : a[0][0].size())". A
						// non-literal dimension is left unconverted.
						int dimensionNumber = NumberText.ToInt(dimension);
						if (dimensionNumber > 0)
						{
							string emptyCheck = arrayName + ".size() == 0";
							// Adds one emptiness test per level from 1 to n - 1, after the test on
							// the outer vector.
							for (int level = 1; level < dimensionNumber; level++)
							{
								emptyCheck = emptyCheck + " || " + arrayName + LineParser.Repeat(level, "[0]") + ".size() == 0";
							}
							// The tests are grouped only when there is more than one, so the
							// conditional operator applies to the whole or-chain.
							if (dimensionNumber > 1)
							{
								emptyCheck = "(" + emptyCheck + ")";
							}
							editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, "(" + emptyCheck + " ? 0 : " + arrayName + LineParser.Repeat(dimensionNumber, "[0]") + ".size())");
							// The first occurrence of the name at or after prefixPos is the one
							// inside the emptiness test, where the positions now point.
							prefixPos = TextUtility.IndexOfOrdinal(editedLine, arrayName, prefixPos);
							nextPos = prefixPos + arrayName.Length;
						}
					}
				}
			}
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".GetUpperBound(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string dimension = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (dimension.Length > 0 && LineParser.SplitOutsideBrackets(dimension, ',', false).Length == 1)
				{
					if (dimension == "0")
					{
						// The upper bound of dimension 0 is size() - 1, which is -1 for an empty
						// vector.
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, 1 + closeParenthPos - nextPos, ".size() - 1");
						return;
					}
					if (NumberText.IsAllDigits(dimension))
					{
						int dimensionNumber = NumberText.ToInt(dimension);
						if (dimensionNumber > 0)
						{
							string emptyCheck = arrayName + ".size() == 0";
							for (int level = 1; level < dimensionNumber; level++)
							{
								emptyCheck = emptyCheck + " || " + arrayName + LineParser.Repeat(level, "[0]") + ".size() == 0";
							}
							if (dimensionNumber > 1)
							{
								emptyCheck = "(" + emptyCheck + ")";
							}
							// Same shape as GetLength but subtracting 1, with -1 when any level is
							// empty: for n = 1, "(a.size() == 0 ? -1 : a[0].size() - 1)".
							editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, "(" + emptyCheck + " ? -1 : " + arrayName + LineParser.Repeat(dimensionNumber, "[0]") + ".size() - 1)");
							prefixPos = TextUtility.IndexOfOrdinal(editedLine, arrayName, prefixPos);
							nextPos = prefixPos + arrayName.Length;
						}
					}
				}
			}
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".GetLowerBound", false, true, true))
		{
			ConversionIssues.Increment(ConversionNotification.NoEquivalentToGetLowerBoundForVector);
			return;
		}
		// Here the array is the argument of Array.Sort(...), so the call text lies to the left of
		// prefixPos and is only converted when the array is the whole argument list.
		if (prefixPos > 0 && LineParser.IsTokenBefore(editedLine, prefixPos - 1, "Array.Sort(", false, true, true))
		{
			// The nearest '(' before the name opens the Sort call.
			int openParenthPos = editedLine.LastIndexOf('(', prefixPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1 && Brackets.GetInside(editedLine, openParenthPos, closeParenthPos) == arrayName)
			{
				int callPos;
				if (LineParser.IsTokenBefore(editedLine, prefixPos - 1, "System.Array.Sort(", false, true, true))
				{
					// The replacement starts at "System" for the qualified spelling so no stray
					// prefix is left.
					callPos = TextUtility.FindNameGoingLeft(editedLine, "System", prefixPos);
				}
				else
				{
					callPos = TextUtility.FindNameGoingLeft(editedLine, "Array", prefixPos);
				}
				editedLine = TextUtility.ReplaceAt(editedLine, callPos, 1 + closeParenthPos - callPos, "std::sort(" + arrayName + ".begin(), " + arrayName + ".end())");
			}
		}
		if (prefixPos > 0 && LineParser.IsTokenBefore(editedLine, prefixPos - 1, "Array.Copy(", false, true, true))
		{
			int openParenthPos = editedLine.LastIndexOf('(', prefixPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				int callPos;
				if (LineParser.IsTokenBefore(editedLine, prefixPos - 1, "System.Array.Copy(", false, true, true))
				{
					callPos = TextUtility.FindNameGoingLeft(editedLine, "System", prefixPos);
				}
				else
				{
					callPos = TextUtility.FindNameGoingLeft(editedLine, "Array", prefixPos);
				}
				string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (parameters.Length > 0)
				{
					string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);
					// Array.Copy(src, dst, len) becomes std::copy_n(src.begin(), len,
					// dst.begin()); it is only converted when this array is the source.
					if (parameterList.Length == 3 && parameterList[0].Trim() == arrayName)
					{
						editedLine = TextUtility.ReplaceAt(editedLine, callPos, 1 + closeParenthPos - callPos, "std::copy_n(" + parameterList[0].Trim() + ".begin(), " + parameterList[2].Trim() + ", " + parameterList[1].Trim() + ".begin())");
						return;
					}
					if (parameterList.Length == 5 && parameterList[0].Trim() == arrayName)
					{
						// The five-argument form Copy(src, srcIndex, dst, dstIndex, len) adds the
						// indexes as iterator offsets, omitting "+ 0": Copy(a, 2, b, 0, 5) becomes
						// "std::copy_n(a.begin() + 2, 5, b.begin())".
						editedLine = TextUtility.ReplaceAt(editedLine, callPos, 1 + closeParenthPos - callPos, "std::copy_n(" + parameterList[0].Trim() + ".begin()" + (parameterList[1].Trim() == "0" ? "" : " + " + parameterList[1].Trim()) + ", " + parameterList[4].Trim() + ", " + parameterList[2].Trim() + ".begin()" + (parameterList[3].Trim() == "0" ? "" : " + " + parameterList[3].Trim()) + ")");
					}
				}
			}
		}
	}

	/// <summary>
	/// Qualifies bare Action and Func as System.Action and System.Func so later stages see one
	/// spelling; FinishLineConversion later turns the "System::" forms into std::function.
	/// </summary>
	public static void QualifyDelegateTypes(ref string editedLine)
	{
		int actionPos = -1;
		while ((actionPos = LineParser.FindKeyword(editedLine, "Action", actionPos + 1, true)) > -1)
		{
			if (!TypeAnalysis.IsQualifiedName(editedLine, actionPos, "Action", false))
			{
				editedLine = TextUtility.ReplaceAt(editedLine, actionPos, "Action".Length, "System.Action");
			}
		}
		int funcPos = -1;
		while ((funcPos = LineParser.FindKeyword(editedLine, "Func", funcPos + 1, true)) > -1)
		{
			if (!TypeAnalysis.IsQualifiedName(editedLine, funcPos, "Func", false))
			{
				editedLine = TextUtility.ReplaceAt(editedLine, funcPos, "Func".Length, "System.Func");
			}
		}
	}

	/// <summary>
	/// Reports whether the line still holds a delegate type that FinishLineConversion rewrites: any
	/// System::Action, with or without type arguments, or a generic System::Func.
	/// </summary>
	public static bool ContainsDelegateType(string editedLine)
	{
		return LineParser.FindKeyword(editedLine, "System::Action", 0, true) > -1 || LineParser.FindKeyword(editedLine, "System::Func<", 0, true) > -1;
	}

	/// <summary>
	/// Sets use insert instead of Add; all other members go to the shared collection conversions.
	/// </summary>
	public static void ConvertSetMember(ref string editedLine, string setName, ref int prefixPos, ref int nextPos)
	{
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Add", "insert"))
		{
			return;
		}
		ConvertCommonCollectionMember(ref editedLine, setName, ref prefixPos, ref nextPos);
	}

	/// <summary>
	/// Same handling as ConvertSetMember for hashed sets.
	/// </summary>
	public static void ConvertHashSetMember(ref string editedLine, string setName, ref int prefixPos, ref int nextPos)
	{
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Add", "insert"))
		{
			return;
		}
		ConvertCommonCollectionMember(ref editedLine, setName, ref prefixPos, ref nextPos);
	}

	/// <summary>
	/// Conversions shared by all collection kinds; returns true when the member was recognised,
	/// even if its arguments prevented a rewrite. Reverse, Contains, Sort, ForEach, Exists and
	/// TrueForAll become &lt;algorithm&gt; calls over begin() and end(); afterwards both positions
	/// move to the end of the line, because the name now appears several times inside the generated
	/// call.
	/// </summary>
	private static bool ConvertCommonCollectionMember(ref string editedLine, string collectionName, ref int prefixPos, ref int nextPos)
	{
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "GetEnumerator()", "begin()"))
		{
			return true;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Clear()", "clear()"))
		{
			return true;
		}
		// "ToList().Count" is shortened to "Count" without returning, so the following checks turn
		// it into empty() or size().
		MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "ToList().Count", "Count");
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Count == 0", "empty()"))
		{
			return true;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Count", "size()"))
		{
			return true;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".Reverse()", false, true, true))
		{
			int closeParenthPos = editedLine.IndexOf(')', nextPos);
			// Reverse() becomes std::reverse over the whole range.
			editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, "std::reverse(" + collectionName + ".begin(), " + collectionName + ".end())");
			prefixPos = editedLine.Length - 1;
			nextPos = editedLine.Length;
			return true;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".Contains(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string item = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (item.Length > 0 && LineParser.SplitOutsideBrackets(item, ',', false).Length == 1)
				{
					// Contains(item) becomes "std::find(c.begin(), c.end(), item) != c.end()".
					editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, "std::find(" + collectionName + ".begin(), " + collectionName + ".end(), " + item + ") != " + collectionName + ".end()");
					prefixPos = editedLine.Length - 1;
					nextPos = editedLine.Length;
				}
			}
			// Returns true even when the argument could not be used, leaving the call unchanged.
			return true;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".Sort(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string comparer = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (comparer.Length == 0)
				{
					// Sort() without a comparer becomes std::sort over the whole range.
					editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, "std::sort(" + collectionName + ".begin(), " + collectionName + ".end())");
					prefixPos = editedLine.Length - 1;
					nextPos = editedLine.Length;
				}
				else if (LineParser.SplitOutsideBrackets(comparer, ',', false).Length == 1)
				{
					// A single comparer is passed to std::sort as written, and a notification is
					// raised for it.
					ConversionIssues.Increment(ConversionNotification.NoEquivalentToCompareParameterOfSort);
					string comparerName = comparer;
					editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, "std::sort(" + collectionName + ".begin(), " + collectionName + ".end(), " + comparerName + ")");
					prefixPos = editedLine.Length - 1;
					nextPos = editedLine.Length;
				}
				// An unmatched parenthesis on Sort( skips this return, so the remaining checks
				// run.
				return true;
			}
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".ForEach(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string action = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (action.Length > 0 && LineParser.SplitOutsideBrackets(action, ',', false).Length == 1)
				{
					// ForEach(action) becomes std::for_each over the range with the action as the
					// function object.
					editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, "std::for_each(" + collectionName + ".begin(), " + collectionName + ".end(), " + action + ")");
					prefixPos = editedLine.Length - 1;
					nextPos = editedLine.Length;
				}
			}
			return true;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".Exists(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = editedLine.IndexOf(')', nextPos);
			if (closeParenthPos > -1)
			{
				string predicate = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (predicate.Length > 0 && LineParser.SplitOutsideBrackets(predicate, ',', false).Length == 1)
				{
					// Exists(p) becomes "std::find_if(c.begin(), c.end(), p) != c.end()".
					editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, "std::find_if(" + collectionName + ".begin(), " + collectionName + ".end(), " + predicate + ") != " + collectionName + ".end()");
					prefixPos = editedLine.Length - 1;
					nextPos = editedLine.Length;
				}
			}
			return true;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".TrueForAll(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = editedLine.IndexOf(')', nextPos);
			if (closeParenthPos > -1)
			{
				string predicate = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (predicate.Length > 0 && LineParser.SplitOutsideBrackets(predicate, ',', false).Length == 1)
				{
					// TrueForAll(p) becomes a count of matches compared with size(); for an empty
					// collection that is 0 == 0, which is true, as TrueForAll returns for an empty
					// list.
					editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, "std::count_if(" + collectionName + ".begin(), " + collectionName + ".end(), " + predicate + ") == " + collectionName + ".size()");
					prefixPos = editedLine.Length - 1;
					nextPos = editedLine.Length;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Converts list members. When lists and arrays are both vectors the array conversions run
	/// first, then the list-specific forms: Add to push_back, AddRange to insert, IndexOf and
	/// LastIndexOf to helper calls, RemoveAt to pop_back or erase, First and Last to front and
	/// back, Capacity to reserve and capacity, then the shared collection conversions.
	/// </summary>
	public static void ConvertListMember(ref string editedLine, string listName, ref int prefixPos, ref int nextPos)
	{
		if (Options.Current.UseVectorsForArrays)
		{
			ConvertArrayMember(ref editedLine, listName, ref prefixPos, ref nextPos);
		}
		if (MemberConversion.ConvertEmptyCheck(ref editedLine, ref prefixPos, ref nextPos, "empty"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Add", "push_back"))
		{
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".AddRange(", false, true, true))
		{
			// AddRange is only rewritten when neither the list text nor the range contains ')'.
			if (listName.IndexOf(')') == -1)
			{
				int openParenthPos = editedLine.IndexOf('(', nextPos);
				int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
				if (closeParenthPos > -1)
				{
					string range = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
					if (range.Length > 0 && LineParser.SplitOutsideBrackets(range, ',', false).Length == 1 && range.IndexOf(')') == -1)
					{
						bool listNeedsParentheses = LineAnalysis.NeedsParentheses(listName);
						bool rangeNeedsParentheses = LineAnalysis.NeedsParentheses(range);
						// Each side is parenthesised only when LineAnalysis.NeedsParentheses says
						// so; "a.AddRange(b)" becomes "a.insert(a.end(), b.begin(), b.end())".
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, 1 + closeParenthPos - nextPos, ".insert(" + (listNeedsParentheses ? "(" : "") + listName + (listNeedsParentheses ? ")" : "") + ".end(), " + (rangeNeedsParentheses ? "(" : "") + range + (rangeNeedsParentheses ? ")" : "") + ".begin(), " + (rangeNeedsParentheses ? "(" : "") + range + (rangeNeedsParentheses ? ")" : "") + ".end())");
					}
				}
			}
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".IndexOf(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (parameters.Length > 0)
				{
					string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);
					// The one- and two-argument forms map to the vector helper's indexOf(list,
					// item[, start]); other argument counts are left unchanged.
					if (parameterList.Length == 1 || parameterList.Length == 2)
					{
						HelperClassesToOutput.Add(HelperClass.VectorHelper);
						if (parameterList.Length == 1)
						{
							editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.VectorHelperClassName + "::indexOf(" + listName + ", " + parameterList[0].Trim() + ")");
							return;
						}
						if (parameterList.Length == 2)
						{
							editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.VectorHelperClassName + "::indexOf(" + listName + ", " + parameterList[0].Trim() + ", " + parameterList[1].Trim() + ")");
						}
					}
				}
			}
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".LastIndexOf(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (parameters.Length > 0)
				{
					string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);
					// Same mapping for LastIndexOf using the helper's lastIndexOf.
					if (parameterList.Length == 1 || parameterList.Length == 2)
					{
						HelperClassesToOutput.Add(HelperClass.VectorHelper);
						if (parameterList.Length == 1)
						{
							editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.VectorHelperClassName + "::lastIndexOf(" + listName + ", " + parameterList[0].Trim() + ")");
							return;
						}
						if (parameterList.Length == 2)
						{
							editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.VectorHelperClassName + "::lastIndexOf(" + listName + ", " + parameterList[0].Trim() + ", " + parameterList[1].Trim() + ")");
						}
					}
				}
			}
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".RemoveAt(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string index = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (index.Length > 0 && LineParser.SplitOutsideBrackets(index, ',', false).Length == 1)
				{
					// Whitespace is removed before the comparison so "a.Count - 1" matches
					// "a.Count-1"; removing the last element becomes pop_back().
					if (TextUtility.RemoveWhitespace(index) == listName + ".Count-1")
					{
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, 1 + closeParenthPos - nextPos, ".pop_back()");
						return;
					}
					// Index 0 becomes erase(list.begin()); any other index becomes
					// erase(list.begin() + index).
					if (index == "0")
					{
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, 1 + closeParenthPos - nextPos, ".erase(" + listName + ".begin())");
						return;
					}
					editedLine = TextUtility.ReplaceAt(editedLine, nextPos, 1 + closeParenthPos - nextPos, ".erase(" + listName + ".begin() + " + index + ")");
				}
			}
			return;
		}
		// First() and Last() with no arguments become front() and back().
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "First", "front", 0))
		{
			return;
		}
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "Last", "back", 0))
		{
			return;
		}
		// A space between the list name and '[' is removed, so the indexer follows the name
		// directly.
		editedLine = LineParser.ReplaceText(editedLine, listName + " [", listName + "[", true, false, true);
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".Capacity", false, true, true))
		{
			// Capacity is a property: PropertyToSetterGetter receives "reserve" as the setter and
			// "capacity" as the getter.
			MethodRenamer.PropertyToSetterGetter(ref editedLine, "Capacity", "reserve", "capacity", nextPos + 1);
			return;
		}
		ConvertCommonCollectionMember(ref editedLine, listName, ref prefixPos, ref nextPos);
	}

	/// <summary>
	/// Converts linked list members to std::list names: AddLast and AddFirst to push_back and
	/// push_front, RemoveLast() and RemoveFirst() to the pop functions, Last.Value and First.Value
	/// to back() and front(), and Remove to remove, then the shared collection conversions.
	/// </summary>
	public static void ConvertLinkedListMember(ref string editedLine, string listName, ref int prefixPos, ref int nextPos)
	{
		if (MemberConversion.ConvertEmptyCheck(ref editedLine, ref prefixPos, ref nextPos, "empty"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "AddLast", "push_back"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "AddFirst", "push_front"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "RemoveLast()", "pop_back()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "RemoveFirst()", "pop_front()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Last.Value", "back()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "First.Value", "front()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Remove", "remove"))
		{
			return;
		}
		ConvertCommonCollectionMember(ref editedLine, listName, ref prefixPos, ref nextPos);
	}

	/// <summary>
	/// Queues map to std::deque, so Enqueue, Dequeue() and Peek() become push_back, pop_front() and
	/// front().
	/// </summary>
	public static void ConvertQueueMember(ref string editedLine, string queueName, ref int prefixPos, ref int nextPos)
	{
		if (MemberConversion.ConvertEmptyCheck(ref editedLine, ref prefixPos, ref nextPos, "empty"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Enqueue", "push_back"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Dequeue()", "pop_front()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Peek()", "front()"))
		{
			return;
		}
		ConvertCommonCollectionMember(ref editedLine, queueName, ref prefixPos, ref nextPos);
	}

	/// <summary>
	/// Stacks map to std::stack, so Push, Pop() and Peek() become push, pop() and top().
	/// </summary>
	public static void ConvertStackMember(ref string editedLine, string stackName, ref int prefixPos, ref int nextPos)
	{
		if (MemberConversion.ConvertEmptyCheck(ref editedLine, ref prefixPos, ref nextPos, "empty"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Push", "push"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Pop()", "pop()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Peek()", "top()"))
		{
			return;
		}
		ConvertCommonCollectionMember(ref editedLine, stackName, ref prefixPos, ref nextPos);
	}

	/// <summary>
	/// Converts uses of an enumerator variable, which becomes a C++ iterator. Current becomes a
	/// dereference; Current followed by a member gets a marker token that FinishLineConversion
	/// later removes or turns into "-&gt;first" or "-&gt;second". MoveNext() becomes an increment
	/// or an end-of-range test against collectionName. When "e = coll.GetEnumerator" or "e =
	/// coll.begin" is assigned, the collection name is stored in collectionName so later MoveNext
	/// conversions know which end() to compare with.
	/// </summary>
	public static void ConvertEnumeratorMember(ref string editedLine, string enumeratorName, EnumeratorKind enumeratorKind, ref string collectionName, ref int prefixPos, ref int nextPos, bool isElementVariable)
	{
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".Current", false, true, true))
		{
			if (LineParser.IsTokenAt(editedLine, nextPos, ".Current.", false, true, true) || LineParser.IsTokenAt(editedLine, nextPos, ".Current->", false, true, true))
			{
				// For "e.Current.Key" the ".Current" is removed and ".Key" replaced by the key
				// marker, so the final text is "e->first"; a list enumerator just gets the list
				// marker, which FinishLineConversion deletes.
				editedLine = editedLine.Remove(nextPos, ".Current".Length);
				if (enumeratorKind == EnumeratorKind.ListType)
				{
					editedLine = editedLine.Insert(nextPos, "DorbevoEnumeratorListItem");
					return;
				}
				if (enumeratorKind == EnumeratorKind.DictionaryType)
				{
					if (LineParser.IsTokenAt(editedLine, nextPos, ".Key", false, false, true))
					{
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".Key".Length, "DorbevoEnumeratorKey");
						return;
					}
					if (LineParser.IsTokenAt(editedLine, nextPos, ".Value", false, false, true))
					{
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".Value".Length, "DorbevoEnumeratorValue");
						return;
					}
				}
			}
			else if (!isElementVariable)
			{
				// A bare e.Current becomes *e unless the name is an element variable; the '*' goes
				// before the name, so both positions move right by 1.
				editedLine = editedLine.Remove(nextPos, ".Current".Length);
				editedLine = editedLine.Insert(prefixPos, "*");
				prefixPos = prefixPos + 1;
				nextPos = nextPos + 1;
			}
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".MoveNext()", false, true, true))
		{
			// A statement that only advances the enumerator becomes "e++;".
			if (editedLine.Trim().TrimEnd(';') == enumeratorName + ".MoveNext()")
			{
				editedLine = LineParser.GetIndentation(editedLine) + enumeratorName + "++;";
				return;
			}
			// In a for header ending in the MoveNext call, "for (; e.MoveNext();)" first becomes
			// "for (; e != c.end(); ++e;)" and then loses its last ';', giving "for (; e !=
			// c.end(); ++e)".
			if (LineParser.IsTokenAt(editedLine, 0, "for", true, false, true) && TextUtility.EndsWithOrdinal(TextUtility.RemoveWhitespace(editedLine), TextUtility.RemoveWhitespace(enumeratorName) + ".MoveNext();)"))
			{
				editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, enumeratorName.Length + ".MoveNext()".Length, enumeratorName + " != " + collectionName + ".end(); ++" + enumeratorName);
				int lastSemicolonPos = editedLine.LastIndexOf(';');
				editedLine = editedLine.Remove(lastSemicolonPos, 1);
				return;
			}
			if (LineParser.IsTokenAt(editedLine, 0, "while", true, false, true))
			{
				// A while condition only tests for the end; no increment is added here.
				editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, enumeratorName.Length + ".MoveNext()".Length, enumeratorName + " != " + collectionName + ".end()");
				return;
			}
			// Elsewhere the call both advances and tests, as "e++ != c.end()".
			editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, enumeratorName.Length + ".MoveNext()".Length, enumeratorName + "++ != " + collectionName + ".end()");
			return;
		}
		// The remaining conversions do not apply on for and while header lines.
		if (!LineParser.IsTokenAt(editedLine, 0, "for", true, false, true) && !LineParser.IsTokenAt(editedLine, 0, "while", true, false, true))
		{
			if (enumeratorKind == EnumeratorKind.DictionaryType && LineParser.IsTokenAt(editedLine, nextPos, ".Key", false, false, true))
			{
				editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".Key".Length, "->first");
			}
			else if (enumeratorKind == EnumeratorKind.DictionaryType && LineParser.IsTokenAt(editedLine, nextPos, ".Value", false, false, true))
			{
				editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".Value".Length, "->second");
			}
			else if (enumeratorKind == EnumeratorKind.DictionaryKeyCollectionType)
			{
				editedLine = editedLine.Insert(nextPos, "->first");
			}
			else if (enumeratorKind == EnumeratorKind.DictionaryValueCollectionType)
			{
				editedLine = editedLine.Insert(nextPos, "->second");
			}
			else if (!isElementVariable)
			{
				bool needsDereference = false;
				bool memberAccessFollows = false;
				// A following '.', '-', ':', '(' or '[' means the element is used through the
				// iterator, so it needs a dereference.
				if (nextPos < editedLine.Length)
				{
					char nextChar = LineParser.NextNonSpaceChar(editedLine, nextPos);
					if (nextChar == '.')
					{
						needsDereference = true;
						memberAccessFollows = true;
					}
					else if (nextChar == '-' || nextChar == ':' || nextChar == '(' || nextChar == '[')
					{
						needsDereference = true;
					}
				}
				if (prefixPos > 0 && !needsDereference)
				{
					char previousChar = LineParser.PreviousNonSpaceChar(editedLine, prefixPos - 1);
					// A preceding '>' needs a dereference when more text follows the name; when
					// the name ends the statement, only when that '>' has no matching '<', meaning
					// it is a comparison rather than the end of a template argument list.
					if (previousChar == '>')
					{
						if (nextPos < editedLine.TrimEnd(';').Length)
						{
							needsDereference = true;
						}
						else
						{
							int closeAnglePos = editedLine.LastIndexOf('>', prefixPos - 1);
							if (Brackets.GetOpenAngleBracketPos(editedLine, closeAnglePos) == -1)
							{
								needsDereference = true;
							}
						}
					}
					else if (previousChar == '=' || previousChar == '(' || previousChar == '[' || previousChar == ',' || previousChar == '+' || previousChar == '-' || previousChar == '*' || previousChar == '\\' || previousChar == '<')
					{
						// After an assignment, an opening bracket, a comma or an arithmetic sign
						// the name is a value, so it is dereferenced.
						needsDereference = true;
					}
				}
				if (needsDereference)
				{
					// With member access following, "e.x" becomes "(*e).x": the '.' is replaced by
					// ")." and "(*" goes before the name, so both positions move right by 2.
					if (memberAccessFollows && editedLine[nextPos] == '.')
					{
						editedLine = editedLine.Remove(nextPos, 1);
						editedLine = editedLine.Insert(nextPos, ").");
						editedLine = editedLine.Insert(prefixPos, "(*");
						prefixPos = prefixPos + 2;
						nextPos = nextPos + 2;
					}
					else
					{
						editedLine = editedLine.Insert(prefixPos, "*");
						prefixPos = prefixPos + 1;
						nextPos = nextPos + 1;
					}
				}
			}
			if (isElementVariable)
			{
				// An element variable already holds the pair itself, so arrow access becomes dot
				// access.
				editedLine = LineParser.ReplaceKeyword(editedLine, enumeratorName + "->first", enumeratorName + ".first", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, enumeratorName + "->second", enumeratorName + ".second", true, true);
			}
		}
		LineAnalysis.ConvertElementAccess(ref editedLine, enumeratorName);
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, " = ", false, true, true))
		{
			int valuePos = nextPos + " = ".Length;
			// A '*' directly after " = " is skipped so the collection name can still be read.
			if (LineParser.NextNonSpaceChar(editedLine, valuePos) == '*')
			{
				valuePos = editedLine.IndexOf('*', valuePos) + 1;
			}
			string assignedValue = Scope.GetNameAt(editedLine, valuePos);
			if (assignedValue.Length > 0)
			{
				if (TextUtility.EndsWithOrdinal(assignedValue, ".GetEnumerator") || TextUtility.EndsWithOrdinal(assignedValue, ".begin"))
				{
					int periodPos = assignedValue.LastIndexOf('.');
					// Everything before the last '.' is the collection: "list.GetEnumerator" gives
					// "list".
					collectionName = assignedValue.Substring(0, periodPos);
				}
			}
		}
	}

	/// <summary>
	/// Converts complex number members: the Imaginary, Real and Phase properties become std::imag,
	/// std::real and std::arg calls, and when the name is the sole argument of a static Complex
	/// method, that method's name becomes the matching std:: function.
	/// </summary>
	public static void ConvertComplexMember(ref string editedLine, string complexName, ref int prefixPos, ref int nextPos)
	{
		if (nextPos >= editedLine.Length)
		{
			return;
		}
		MethodRenamer.PropertyToFunction(ref editedLine, complexName, "Imaginary", "std::imag", ref prefixPos, ref nextPos);
		MethodRenamer.PropertyToFunction(ref editedLine, complexName, "Real", "std::real", ref prefixPos, ref nextPos);
		MethodRenamer.PropertyToFunction(ref editedLine, complexName, "Phase", "std::arg", ref prefixPos, ref nextPos);
		// Applies only when parentheses directly surround the name, which makes it the only
		// argument of the call before them.
		if (prefixPos > 0 && LineParser.PreviousNonSpaceChar(editedLine, prefixPos - 1) == '(' && nextPos < editedLine.Length && LineParser.NextNonSpaceChar(editedLine, nextPos) == ')')
		{
			int openParenthPos = editedLine.LastIndexOf('(', prefixPos);
			string methodName = Scope.GetQualifiedNameEndingAt(editedLine, openParenthPos - 1);
			if (methodName.Length > 0)
			{
				int methodPos = TextUtility.FindNameGoingLeft(editedLine, methodName, openParenthPos - 1);
				string cPlusFunction;
				switch (methodName)
				{
					case "System.Numerics.Complex.Abs":
					case "Complex.Abs":
					// The "std::complex." spellings cover lines where the type name has already
					// been mapped but the separator is still '.'.
					case "std::complex.Abs":
						cPlusFunction = "std::abs";
						break;
					case "System.Numerics.Complex.Conjugate":
					case "Complex.Conjugate":
					case "std::complex.Conjugate":
						cPlusFunction = "std::conj";
						break;
					case "System.Numerics.Complex.Cos":
					case "Complex.Cos":
					case "std::complex.Cos":
						cPlusFunction = "std::cos";
						break;
					case "std::complex.Cosh":
					case "System.Numerics.Complex.Cosh":
					case "Complex.Cosh":
						cPlusFunction = "std::cosh";
						break;
					case "System.Numerics.Complex.Exp":
					case "Complex.Exp":
					case "std::complex.Exp":
						cPlusFunction = "std::exp";
						break;
					case "System.Numerics.Complex.Log":
					case "Complex.Log":
					case "std::complex.Log":
						cPlusFunction = "std::log";
						break;
					case "System.Numerics.Complex.Log10":
					case "Complex.Log10":
					case "std::complex.Log10":
						cPlusFunction = "std::log10";
						break;
					case "System.Numerics.Complex.Pow":
					case "Complex.Pow":
					case "std::complex.Pow":
						cPlusFunction = "std::pow";
						break;
					case "System.Numerics.Complex.Sin":
					case "Complex.Sin":
					case "std::complex.Sin":
						cPlusFunction = "std::sin";
						break;
					case "std::complex.Sinh":
					case "System.Numerics.Complex.Sinh":
					case "Complex.Sinh":
						cPlusFunction = "std::sinh";
						break;
					case "std::complex.Sqrt":
					case "System.Numerics.Complex.Sqrt":
					case "Complex.Sqrt":
						cPlusFunction = "std::sqrt";
						break;
					case "System.Numerics.Complex.Tan":
					case "Complex.Tan":
					case "std::complex.Tan":
						cPlusFunction = "std::tan";
						break;
					case "std::complex.Tanh":
					case "System.Numerics.Complex.Tanh":
					case "Complex.Tanh":
						cPlusFunction = "std::tanh";
						break;
					default:
						cPlusFunction = "";
						break;
				}
				if (cPlusFunction.Length > 0)
				{
					// The positions move by the length change: "Complex.Abs" (11) to "std::abs"
					// (8) moves both left by 3.
					editedLine = TextUtility.ReplaceAt(editedLine, methodPos, methodName.Length, cPlusFunction);
					int lengthChange = cPlusFunction.Length - methodName.Length;
					prefixPos = prefixPos + lengthChange;
					nextPos = nextPos + lengthChange;
				}
			}
		}
	}

	/// <summary>
	/// Converts members of object values: GetType() becomes type(). With std::any in use,
	/// comparisons go through MemberConversion.ConvertAnyComparison, and
	/// "static_cast&lt;T&gt;(obj)" becomes "std::any_cast&lt;T&gt;(obj)", since a value can only be
	/// taken out of std::any with any_cast.
	/// </summary>
	public static void ConvertObjectMember(ref string editedLine, string objectName, ref int prefixPos, ref int nextPos)
	{
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "GetType", "type", 0))
		{
			return;
		}
		if (Options.Current.UseStdAny)
		{
			if (MemberConversion.ConvertAnyComparison(ref editedLine, ref prefixPos, ref nextPos))
			{
				return;
			}
			if (prefixPos > 0 && LineParser.PreviousNonSpaceChar(editedLine, prefixPos - 1) == '(' && nextPos < editedLine.Length && LineParser.NextNonSpaceChar(editedLine, nextPos) == ')')
			{
				int openParenthPos = editedLine.LastIndexOf('(', prefixPos - 1);
				// The cast pattern requires the '(' around the name to be preceded by a '>'
				// closing the template argument of static_cast.
				if (openParenthPos > 0 && LineParser.PreviousNonSpaceChar(editedLine, openParenthPos - 1) == '>')
				{
					int closeAnglePos = editedLine.LastIndexOf('>', openParenthPos - 1);
					int openAnglePos = Brackets.GetOpenAngleBracketPos(editedLine, closeAnglePos);
					if (openAnglePos > 0 && LineParser.IsTokenBefore(editedLine, openAnglePos - 1, "static_cast", true, true, true))
					{
						string castType = Brackets.GetInside(editedLine, openAnglePos, closeAnglePos);
						if (castType.Length > 0)
						{
							int castPos = TextUtility.FindNameGoingLeft(editedLine, "static_cast", openAnglePos - 1);
							// The name is the cast's only argument, so the first ')' after it
							// closes the cast.
							int closeParenthPos = editedLine.IndexOf(')', nextPos);
							editedLine = TextUtility.ReplaceAt(editedLine, castPos, 1 + closeParenthPos - castPos, "std::any_cast<" + castType + ">(" + objectName + ")");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Converts Type members to std::type_info: GetHashCode() becomes hash_code() and Name becomes
	/// name().
	/// </summary>
	public static void ConvertTypeMember(ref string editedLine, ref int prefixPos, ref int nextPos)
	{
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "GetHashCode", "hash_code", 0))
		{
			return;
		}
		MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Name", "name()");
	}

	public static void ConvertDisposableMember(ref string editedLine, string objectName, ref int prefixPos, ref int nextPos)
	{
		// Dispose is only turned into delete when the option is set and the statement is exactly
		// "obj.Dispose();".
		if (Options.Code.ConvertDisposeToDelete && editedLine.Trim() == objectName + ".Dispose();")
		{
			editedLine = LineParser.GetIndentation(editedLine) + "delete " + objectName + ";";
			prefixPos = TextUtility.IndexOfOrdinal(editedLine, objectName);
			nextPos = prefixPos + objectName.Length;
		}
	}

	/// <summary>
	/// Exception messages map to what(), for both Message and ToString().
	/// </summary>
	public static void ConvertExceptionMember(ref string editedLine, string exceptionName, ref int prefixPos, ref int nextPos)
	{
		if (nextPos >= editedLine.Length)
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Message", "what()"))
		{
			return;
		}
		MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "ToString()", "what()");
	}

	/// <summary>
	/// Converts StringBuilder members to the C++ StringBuilder class names, trying each in turn and
	/// returning at the first match. Length and Capacity are properties with separate setter and
	/// getter names. After methods that return the builder (Append, AppendLine, Remove, Replace,
	/// Insert), ConvertChainedCall converts a further call chained on the result, as in
	/// sb.Append(a).Append(b).
	/// </summary>
	public static void ConvertStringBuilderMember(ref string editedLine, string builderName, ref int prefixPos, ref int nextPos)
	{
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".Length", false, true, true))
		{
			MethodRenamer.PropertyToSetterGetter(ref editedLine, "Length", "setLength", "length", nextPos + 1);
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "MaxCapacity", "maxCapacity()"))
		{
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".EnsureCapacity", false, true, true) && MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "EnsureCapacity", "ensureCapacity", 1))
		{
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".Capacity", false, true, true))
		{
			MethodRenamer.PropertyToSetterGetter(ref editedLine, "Capacity", "ensureCapacity", "capacity", nextPos + 1);
			return;
		}
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "Clear", "clear", 0))
		{
			return;
		}
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "ToString", "toString", 0))
		{
			return;
		}
		// ToString is tried with no arguments and with two arguments.
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "ToString", "toString", 2))
		{
			return;
		}
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "Append", "append", 1))
		{
			ConvertChainedCall(ref editedLine, "System.Text.StringBuilder", ref prefixPos, ref nextPos);
			return;
		}
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "AppendLine", "appendLine", 0))
		{
			ConvertChainedCall(ref editedLine, "System.Text.StringBuilder", ref prefixPos, ref nextPos);
			return;
		}
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "AppendLine", "appendLine", 1))
		{
			ConvertChainedCall(ref editedLine, "System.Text.StringBuilder", ref prefixPos, ref nextPos);
			return;
		}
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "Remove", "remove", 2))
		{
			ConvertChainedCall(ref editedLine, "System.Text.StringBuilder", ref prefixPos, ref nextPos);
			return;
		}
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "Replace", "replace", 2))
		{
			ConvertChainedCall(ref editedLine, "System.Text.StringBuilder", ref prefixPos, ref nextPos);
			return;
		}
		if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "Insert", "insert", 2))
		{
			ConvertChainedCall(ref editedLine, "System.Text.StringBuilder", ref prefixPos, ref nextPos);
			return;
		}
	}

	/// <summary>
	/// Converts members of string values. The shared member conversions and element access run
	/// first; then the forms are tried in order and the method returns at the first that applies.
	/// ToLower, ToUpper, Replace, the trim methods, Split and, unless the option selects the member
	/// functions, StartsWith and EndsWith become string helper calls with the string as first
	/// argument. IndexOf and its relatives become find functions, Equals becomes ==, Remove and
	/// Insert become in-place erase and insert, Length becomes length(), and Contains becomes
	/// contains or a find test.
	/// </summary>
	public static void ConvertStringMember(ref string editedLine, string stringName, ref int prefixPos, ref int nextPos)
	{
		MemberConversion.ConvertCommonMembers(ref editedLine, stringName, ref prefixPos, ref nextPos);
		// Nothing follows the name, so there is no member to convert.
		if (nextPos >= editedLine.Length)
		{
			return;
		}
		LineAnalysis.ConvertElementAccess(ref editedLine, stringName);
		if (Options.Current.UseVectorsForArrays && LineParser.IsTokenAt(editedLine, nextPos, ".ToCharArray()", false, true, true))
		{
			int closeParenthPos = editedLine.IndexOf(')', nextPos);
			// ToCharArray becomes a vector of wchar_t built from the string's iterator range, only
			// when arrays are vectors.
			editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, "std::vector<wchar_t>(" + stringName + ".begin(), " + stringName + ".end())");
			return;
		}
		if (LineParser.IsTokenAt(editedLine, nextPos, ".ToLower()", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				// "s.ToLower()" becomes a helper toLower(s) call; helperEndPos marks the end of
				// the helper class name so ConvertChainedCall finds the call's parentheses after
				// it, and the positions then move to s inside the call.
				editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.StringHelperClassName + "::toLower(" + stringName + ")");
				int helperEndPos = prefixPos + DotNetToCPlusHelperClasses.StringHelperClassName.Length;
				ConvertChainedCall(ref editedLine, "System.String", ref prefixPos, ref helperEndPos);
				prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName, prefixPos);
				nextPos = prefixPos + stringName.Length;
				HelperClassesToOutput.Add(HelperClass.StringHelper);
			}
			return;
		}
		if (LineParser.IsTokenAt(editedLine, nextPos, ".ToUpper()", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.StringHelperClassName + "::toUpper(" + stringName + ")");
				int helperEndPos = prefixPos + DotNetToCPlusHelperClasses.StringHelperClassName.Length;
				ConvertChainedCall(ref editedLine, "System.String", ref prefixPos, ref helperEndPos);
				prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName, prefixPos);
				nextPos = prefixPos + stringName.Length;
				HelperClassesToOutput.Add(HelperClass.StringHelper);
			}
			return;
		}
		if (LineParser.IsTokenAt(editedLine, nextPos, ".Replace(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (parameters.Length > 0 && LineParser.SplitOutsideBrackets(parameters, ',', false).Length == 2)
				{
					// Replace with exactly two arguments becomes the helper replace(s, old, new);
					// the arguments are copied unchanged.
					editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.StringHelperClassName + "::replace(" + stringName + ", " + parameters + ")");
					int helperEndPos = prefixPos + DotNetToCPlusHelperClasses.StringHelperClassName.Length;
					ConvertChainedCall(ref editedLine, "System.String", ref prefixPos, ref helperEndPos);
					prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName, prefixPos);
					nextPos = prefixPos + stringName.Length;
					HelperClassesToOutput.Add(HelperClass.StringHelper);
				}
			}
			return;
		}
		// With the option set, StartsWith with one argument is renamed starts_with; if that rename
		// does not apply, the later checks still run.
		if (Options.Current.UseStartsWithEndsWith)
		{
			if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "StartsWith", "starts_with", 1))
			{
				return;
			}
		}
		else if (LineParser.IsTokenAt(editedLine, nextPos, ".StartsWith(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string start = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (start.Length > 0 && LineParser.SplitOutsideBrackets(start, ',', false).Length == 1)
				{
					// Without the option, a one-argument StartsWith becomes the helper
					// startsWith(s, x).
					editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.StringHelperClassName + "::startsWith(" + stringName + ", " + start + ")");
					prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName, prefixPos);
					nextPos = prefixPos + stringName.Length;
					HelperClassesToOutput.Add(HelperClass.StringHelper);
				}
			}
			return;
		}
		if (Options.Current.UseStartsWithEndsWith)
		{
			if (MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "EndsWith", "ends_with", 1))
			{
				return;
			}
		}
		else if (LineParser.IsTokenAt(editedLine, nextPos, ".EndsWith(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string end = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (end.Length > 0 && LineParser.SplitOutsideBrackets(end, ',', false).Length == 1)
				{
					editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.StringHelperClassName + "::endsWith(" + stringName + ", " + end + ")");
					prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName, prefixPos);
					nextPos = prefixPos + stringName.Length;
					HelperClassesToOutput.Add(HelperClass.StringHelper);
				}
			}
			return;
		}
		// Trim, TrimStart and TrimEnd become helper calls. No arguments gives trim(s); one char
		// expression gives trim(s, chars), where a literal 'x' becomes "x" and any other char is
		// passed through the helper's toString; several char literals are joined into one string,
		// so Trim(' ', '\t') becomes trim(s, " \t"). A single argument that is not a char
		// expression leaves the call unchanged.
		foreach (string trimMethod in TrimMethods.Keys)
		{
			if (LineParser.IsTokenAt(editedLine, nextPos, "." + trimMethod + "(", false, true, true))
			{
				int openParenthPos = editedLine.IndexOf('(', nextPos);
				int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
				if (closeParenthPos > -1)
				{
					string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
					if (parameters.Length == 0)
					{
						editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.StringHelperClassName + "::" + TrimMethods[trimMethod] + "(" + stringName + ")");
						int helperEndPos = prefixPos + DotNetToCPlusHelperClasses.StringHelperClassName.Length;
						ConvertChainedCall(ref editedLine, "System.String", ref prefixPos, ref helperEndPos);
						prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName, prefixPos);
						nextPos = prefixPos + stringName.Length;
						HelperClassesToOutput.Add(HelperClass.StringHelper);
						return;
					}
					string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);
					if (parameterList.Length == 1)
					{
						if (TypeAnalysis.IsCharExpression(parameters))
						{
							string trimChars;
							if (LineParser.IsCharLiteral(parameters))
							{
								// Only the quotes change, so an escape such as '\t' becomes "\t"
								// with the same meaning.
								trimChars = "\"" + parameters.Substring(1, parameters.Length - 2) + "\"";
							}
							else
							{
								trimChars = DotNetToCPlusHelperClasses.StringHelperClassName + "::toString(" + parameters + ")";
							}
							editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.StringHelperClassName + "::" + TrimMethods[trimMethod] + "(" + stringName + ", " + trimChars + ")");
							int helperEndPos = prefixPos + DotNetToCPlusHelperClasses.StringHelperClassName.Length;
							ConvertChainedCall(ref editedLine, "System.String", ref prefixPos, ref helperEndPos);
							prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName, prefixPos);
							nextPos = prefixPos + stringName.Length;
							HelperClassesToOutput.Add(HelperClass.StringHelper);
							return;
						}
					}
					else
					{
						bool allCharLiterals = true;
						string trimChars = "\"";
						foreach (string parameter in parameterList)
						{
							string trimmedParameter = parameter.Trim();
							if (LineParser.IsCharLiteral(trimmedParameter))
							{
								trimChars += trimmedParameter.Substring(1, trimmedParameter.Length - 2);
							}
							else
							{
								allCharLiterals = false;
								break;
							}
						}
						if (allCharLiterals)
						{
							trimChars += "\"";
							editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.StringHelperClassName + "::" + TrimMethods[trimMethod] + "(" + stringName + ", " + trimChars + ")");
							int helperEndPos = prefixPos + DotNetToCPlusHelperClasses.StringHelperClassName.Length;
							ConvertChainedCall(ref editedLine, "System.String", ref prefixPos, ref helperEndPos);
							prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName, prefixPos);
							nextPos = prefixPos + stringName.Length;
							HelperClassesToOutput.Add(HelperClass.StringHelper);
						}
					}
				}
				// Once a trim method matched, the method returns whether or not it was converted.
				return;
			}
		}
		if (LineParser.IsTokenAt(editedLine, nextPos, ".Split(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string separator = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				// Split is only converted for a single char separator.
				if (separator.Length > 0 && LineParser.SplitOutsideBrackets(separator, ',', false).Length == 1 && TypeAnalysis.IsCharExpression(separator))
				{
					editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, DotNetToCPlusHelperClasses.StringHelperClassName + "::split(" + stringName + ", " + separator + ")");
					prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName, prefixPos);
					nextPos = prefixPos + stringName.Length;
					HelperClassesToOutput.Add(HelperClass.StringHelper);
				}
			}
			return;
		}
		if (LineParser.IsTokenAt(editedLine, nextPos, ".Equals(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			string parameters = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
			if (parameters.Length > 0)
			{
				if (LineParser.SplitOutsideBrackets(parameters, ',', false).Length == 1)
				{
					if (LineParser.PreviousNonSpaceChar(editedLine, prefixPos - 1) == '!')
					{
						// "!s.Equals(t)" becomes "s != t": the call becomes " != t", then the '!'
						// and a space after it are removed and the name is found again.
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, 1 + closeParenthPos - nextPos, " != " + parameters);
						int notPos = editedLine.LastIndexOf('!', prefixPos - 1);
						if (editedLine[notPos + 1] == ' ')
						{
							editedLine = editedLine.Remove(notPos, 2);
						}
						else
						{
							editedLine = editedLine.Remove(notPos, 1);
						}
						prefixPos = LineParser.FindKeyword(editedLine, stringName, notPos, true);
						nextPos = prefixPos + stringName.Length;
						return;
					}
					editedLine = TextUtility.ReplaceAt(editedLine, nextPos, 1 + closeParenthPos - nextPos, " == " + parameters);
					return;
				}
				// Equals with more than one argument, such as a comparison type, is reported.
				ConversionIssues.Increment(ConversionNotification.StringEqualsNotConverted);
			}
			return;
		}
		if (LineParser.IsTokenAt(editedLine, nextPos, ".CompareTo", false, false, true))
		{
			ConversionIssues.Increment(ConversionNotification.StringCompareNotConverted);
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "IndexOf", "find") || MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "LastIndexOf", "rfind") || MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "IndexOfAny", "find_first_of") || MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "LastIndexOfAny", "find_last_of"))
		{
			// After renaming to a find function, MemberConversion.ConvertNotFoundComparison
			// handles a comparison that follows the call.
			MemberConversion.ConvertNotFoundComparison(ref editedLine, ref prefixPos, ref nextPos);
			return;
		}
		if (LineParser.IsTokenAt(editedLine, nextPos, ".Remove(", false, true, true))
		{
			// .NET Remove returns a new string while std::wstring::erase changes the string
			// itself, so it is only converted when the call is the whole statement or is assigned
			// back to the same string.
			if (prefixPos == 0 || editedLine.Substring(0, prefixPos).Trim().Length == 0 || editedLine.Substring(0, prefixPos).Trim() == stringName + " =")
			{
				int openParenthPos = editedLine.IndexOf('(', nextPos);
				int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
				// The call must also end the statement, or the returned value would be used
				// elsewhere.
				if (LineAnalysis.IsEndOfStatement(editedLine, closeParenthPos + 1))
				{
					if (editedLine.Substring(0, prefixPos).Trim() == stringName + " =")
					{
						// "s = s.Remove(2, 3);" is rebuilt as indentation + "s.erase" + "(2, 3);",
						// dropping the assignment.
						editedLine = LineParser.GetIndentation(editedLine) + stringName + ".erase" + editedLine.Substring(openParenthPos);
						prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName);
						nextPos = prefixPos + stringName.Length;
					}
					else
					{
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".Remove".Length, ".erase");
					}
					ConvertChainedCall(ref editedLine, "System.String", ref prefixPos, ref nextPos);
				}
				else if (Scope.IsSimpleName(stringName) && !TextUtility.StartsWithOrdinal(editedLine.TrimStart(), stringName + " ="))
				{
					// Reported when the result is used in an expression, for a simple name on a
					// line that does not assign to it.
					ConversionIssues.Increment(ConversionNotification.NoEquivalentForStringRemoveUnlessAssigningToString);
				}
			}
			else if (Scope.IsSimpleName(stringName) && !TextUtility.StartsWithOrdinal(editedLine.TrimStart(), stringName + " ="))
			{
				ConversionIssues.Increment(ConversionNotification.NoEquivalentForStringRemoveUnlessAssigningToString);
			}
		}
		// Insert follows the same rule as Remove: "s = s.Insert(0, t);" becomes "s.insert(0, t);".
		if (LineParser.IsTokenAt(editedLine, nextPos, ".Insert(", false, true, true))
		{
			if (prefixPos == 0 || editedLine.Substring(0, prefixPos).Trim().Length == 0 || editedLine.Substring(0, prefixPos).Trim() == stringName + " =")
			{
				int openParenthPos = editedLine.IndexOf('(', nextPos);
				int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
				if (LineAnalysis.IsEndOfStatement(editedLine, closeParenthPos + 1))
				{
					if (editedLine.Substring(0, prefixPos).Trim() == stringName + " =")
					{
						editedLine = LineParser.GetIndentation(editedLine) + stringName + ".insert" + editedLine.Substring(openParenthPos);
						prefixPos = TextUtility.IndexOfOrdinal(editedLine, stringName);
						nextPos = prefixPos + stringName.Length;
					}
					else
					{
						editedLine = TextUtility.ReplaceAt(editedLine, nextPos, ".Insert".Length, ".insert");
					}
					ConvertChainedCall(ref editedLine, "System.String", ref prefixPos, ref nextPos);
				}
				else if (Scope.IsSimpleName(stringName) && !TextUtility.StartsWithOrdinal(editedLine.TrimStart(), stringName + " ="))
				{
					ConversionIssues.Increment(ConversionNotification.NoEquivalentForStringInsertUnlessAssigningToString);
				}
			}
			else if (Scope.IsSimpleName(stringName) && !TextUtility.StartsWithOrdinal(editedLine.TrimStart(), stringName + " ="))
			{
				ConversionIssues.Increment(ConversionNotification.NoEquivalentForStringInsertUnlessAssigningToString);
			}
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "Length", "length()"))
		{
			return;
		}
		if (MethodRenamer.RenameMemberAt(ref editedLine, nextPos, "GetEnumerator()", "begin()"))
		{
			return;
		}
		// With the option set, Contains is renamed to contains and the method returns whether or
		// not the rename applied.
		if (Options.Current.UseStringContains)
		{
			MethodRenamer.RenameMethodAt(ref editedLine, nextPos, "Contains", "contains", 1);
			return;
		}
		if (nextPos < editedLine.Length && LineParser.IsTokenAt(editedLine, nextPos, ".Contains(", false, true, true))
		{
			int openParenthPos = editedLine.IndexOf('(', nextPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string searchText = Brackets.GetInside(editedLine, openParenthPos, closeParenthPos);
				if (prefixPos > 0 && LineParser.PreviousNonSpaceChar(editedLine, prefixPos - 1) == '!')
				{
					int notPos = editedLine.LastIndexOf('!', prefixPos);
					// "!s.Contains(t)" becomes "s.find(t) == std::wstring::npos", replacing from
					// the '!'.
					editedLine = TextUtility.ReplaceAt(editedLine, notPos, 1 + closeParenthPos - notPos, stringName + ".find(" + searchText + ") == std::wstring::npos");
					return;
				}
				editedLine = TextUtility.ReplaceAt(editedLine, prefixPos, 1 + closeParenthPos - prefixPos, stringName + ".find(" + searchText + ") != std::wstring::npos");
			}
		}
	}

	/// <summary>
	/// Rewrites .NET type names in C++-separated text: nested ::Enumerator types become
	/// ::const_iterator, IntPtr and UIntPtr (bare or System::-qualified) become std::intptr_t and
	/// std::uintptr_t, and every TypeMappings entry then applies its own conversion to the line.
	/// </summary>
	public static void ConvertTypeNames(ref string editedLine)
	{
		editedLine = LineParser.ReplaceText(editedLine, "::Enumerator", "::const_iterator", true, false, true);
		int intPtrPos = -1;
		while ((intPtrPos = LineParser.FindKeyword(editedLine, "IntPtr", intPtrPos + 1, true)) > -1)
		{
			int endPos = intPtrPos + "IntPtr".Length;
			// A name followed by ':' is a qualifier such as IntPtr::Zero and is left for
			// FinishLineConversion, which turns that into 0.
			if (endPos == editedLine.Length || editedLine[endPos] != ':')
			{
				editedLine = TextUtility.ReplaceAt(editedLine, intPtrPos, "IntPtr".Length, "std::intptr_t");
			}
		}
		int qualifiedIntPtrPos = -1;
		while ((qualifiedIntPtrPos = LineParser.FindKeyword(editedLine, "System::IntPtr", qualifiedIntPtrPos + 1, true)) > -1)
		{
			int endPos = qualifiedIntPtrPos + "System::IntPtr".Length;
			if (endPos == editedLine.Length || editedLine[endPos] != ':')
			{
				editedLine = TextUtility.ReplaceAt(editedLine, qualifiedIntPtrPos, "System::IntPtr".Length, "std::intptr_t");
			}
		}
		int uintPtrPos = -1;
		while ((uintPtrPos = LineParser.FindKeyword(editedLine, "UIntPtr", uintPtrPos + 1, true)) > -1)
		{
			int endPos = uintPtrPos + "UIntPtr".Length;
			if (endPos == editedLine.Length || editedLine[endPos] != ':')
			{
				editedLine = TextUtility.ReplaceAt(editedLine, uintPtrPos, "UIntPtr".Length, "std::uintptr_t");
			}
		}
		int qualifiedUIntPtrPos = -1;
		while ((qualifiedUIntPtrPos = LineParser.FindKeyword(editedLine, "System::UIntPtr", qualifiedUIntPtrPos + 1, true)) > -1)
		{
			int endPos = qualifiedUIntPtrPos + "System::UIntPtr".Length;
			if (endPos == editedLine.Length || editedLine[endPos] != ':')
			{
				editedLine = TextUtility.ReplaceAt(editedLine, qualifiedUIntPtrPos, "System::UIntPtr".Length, "std::uintptr_t");
			}
		}
		foreach (string dotNetName in TypeMappings.Keys)
		{
			TypeMappings[dotNetName].ConvertTypeNames(ref editedLine);
		}
	}

	/// <summary>
	/// Maps numeric limit fields to &lt;limits&gt; and &lt;cfloat&gt; forms. double.Epsilon and
	/// float.Epsilon are the smallest positive subnormal values, which DBL_TRUE_MIN and
	/// FLT_TRUE_MIN name. MaxValue, MinValue and the infinities become numeric_limits&lt;T&gt;
	/// calls for each keyword, for the framework name TypeAnalysis gives for it, and for that name
	/// with the System prefix.
	/// </summary>
	public static void ConvertNumericLimits(ref string editedLine)
	{
		if (editedLine.IndexOf('.') == -1)
		{
			return;
		}
		editedLine = LineParser.ReplaceKeyword(editedLine, "double.Epsilon", "DBL_TRUE_MIN", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "float.Epsilon", "FLT_TRUE_MIN", true, true);
		// The floating loop runs only when one of the four field names appears, sparing many
		// replacements on most lines.
		if (TextUtility.IndexOfOrdinal(editedLine, ".MaxValue") > -1 || TextUtility.IndexOfOrdinal(editedLine, ".MinValue") > -1 || TextUtility.IndexOfOrdinal(editedLine, ".PositiveInfinity") > -1 || TextUtility.IndexOfOrdinal(editedLine, ".NegativeInfinity") > -1)
		{
			foreach (string keyword in FloatingPointKeywords)
			{
				editedLine = LineParser.ReplaceKeyword(editedLine, keyword + ".MaxValue", "std::numeric_limits<" + keyword + ">::max()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, keyword + ".MinValue", "std::numeric_limits<" + keyword + ">::lowest()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, keyword + ".PositiveInfinity", "std::numeric_limits<" + keyword + ">::infinity()", true, true);
				// numeric_limits has no negative infinity, so NegativeInfinity is the negated
				// infinity().
				editedLine = LineParser.ReplaceKeyword(editedLine, keyword + ".NegativeInfinity", "-std::numeric_limits<" + keyword + ">::infinity()", true, true);
				string frameworkName = TypeAnalysis.GetFrameworkTypeName(keyword);
				editedLine = LineParser.ReplaceKeyword(editedLine, frameworkName + ".MaxValue", "std::numeric_limits<" + keyword + ">::max()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, frameworkName + ".MinValue", "std::numeric_limits<" + keyword + ">::lowest()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, frameworkName + ".PositiveInfinity", "std::numeric_limits<" + keyword + ">::infinity()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, frameworkName + ".NegativeInfinity", "-std::numeric_limits<" + keyword + ">::infinity()", true, true);
				string qualifiedName = LineAnalysis.AddSystemPrefix(frameworkName);
				editedLine = LineParser.ReplaceKeyword(editedLine, qualifiedName + ".MaxValue", "std::numeric_limits<" + keyword + ">::max()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, qualifiedName + ".MinValue", "std::numeric_limits<" + keyword + ">::lowest()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, qualifiedName + ".PositiveInfinity", "std::numeric_limits<" + keyword + ">::infinity()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, qualifiedName + ".NegativeInfinity", "-std::numeric_limits<" + keyword + ">::infinity()", true, true);
			}
		}
		// Checked again after the floating pass, so names it already converted do not trigger the
		// integral loop.
		if (TextUtility.IndexOfOrdinal(editedLine, ".MaxValue") > -1 || TextUtility.IndexOfOrdinal(editedLine, ".MinValue") > -1)
		{
			foreach (string keyword in IntegralKeywords)
			{
				editedLine = LineParser.ReplaceKeyword(editedLine, keyword + ".MaxValue", "std::numeric_limits<" + keyword + ">::max()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, keyword + ".MinValue", "std::numeric_limits<" + keyword + ">::min()", true, true);
				string frameworkName = TypeAnalysis.GetFrameworkTypeName(keyword);
				editedLine = LineParser.ReplaceKeyword(editedLine, frameworkName + ".MaxValue", "std::numeric_limits<" + keyword + ">::max()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, frameworkName + ".MinValue", "std::numeric_limits<" + keyword + ">::min()", true, true);
				string qualifiedName = LineAnalysis.AddSystemPrefix(frameworkName);
				editedLine = LineParser.ReplaceKeyword(editedLine, qualifiedName + ".MaxValue", "std::numeric_limits<" + keyword + ">::max()", true, true);
				editedLine = LineParser.ReplaceKeyword(editedLine, qualifiedName + ".MinValue", "std::numeric_limits<" + keyword + ">::min()", true, true);
			}
		}
	}

	/// <summary>
	/// Converts Math, MathF and static numeric methods. The System prefixes are removed first,
	/// FromPolarCoordinates becomes std::polar, NaN, IsNaN and IsInfinity become NAN, std::isnan
	/// and std::isinf, and E and PI become std::numbers constants or the M_E and M_PI macros,
	/// setting usingMathConstantNotation when the macros are used. Round gets its own rewrite, then
	/// each numeric type's functions are renamed to std:: functions, with float spellings getting
	/// the "f" variants. Most successful rewrites increment the count in nameConverter.
	/// </summary>
	public static void ConvertMathCalls(ref string originalLine, NameConverter nameConverter, ref bool usingMathConstantNotation)
	{
		if (originalLine.IndexOf('.') == -1)
		{
			return;
		}

		originalLine = LineParser.ReplaceKeyword(originalLine, "System.Math.", "Math.", true, true);
		originalLine = LineParser.ReplaceKeyword(originalLine, "System.MathF.", "MathF.", true, true);

		MethodRenamer.RenameAllCalls(ref originalLine, "System.Numerics.Complex.FromPolarCoordinates", "std::polar", 2);
		MethodRenamer.RenameAllCalls(ref originalLine, "Complex.FromPolarCoordinates", "std::polar", 2);

		foreach (string doubleType in FloatingPointTypeNames)
		{
			if (LineParser.FindKeyword(originalLine, doubleType + ".NaN", 0, true) > -1)
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, doubleType + ".NaN", "NAN", true, true);
				nameConverter.IncrementConversionCount();
			}
			if (LineParser.FindKeyword(originalLine, doubleType + ".IsNaN", 0, true) > -1)
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, doubleType + ".IsNaN", "std::isnan", true, true);
				nameConverter.IncrementConversionCount();
			}
			if (LineParser.FindKeyword(originalLine, doubleType + ".IsInfinity", 0, true) > -1)
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, doubleType + ".IsInfinity", "std::isinf", true, true);
				nameConverter.IncrementConversionCount();
			}
		}

		if (LineParser.FindKeyword(originalLine, "Math.E", 0, true) > -1)
		{
			// With std::numbers the constants need no flag; the macro form sets
			// usingMathConstantNotation so the caller knows the macros are used.
			if (Options.Current.UseStdNumbers)
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, "Math.E", "std::numbers::e", true, true);
			}
			else
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, "Math.E", "M_E", true, true);
				usingMathConstantNotation = true;
			}
		}

		if (LineParser.FindKeyword(originalLine, "MathF.E", 0, true) > -1)
		{
			if (Options.Current.UseStdNumbers)
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, "MathF.E", "std::numbers::e", true, true);
			}
			else
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, "MathF.E", "M_E", true, true);
				usingMathConstantNotation = true;
			}
		}

		foreach (string doubleType in FloatingPointTypeNames)
		{
			if (LineParser.FindKeyword(originalLine, doubleType + ".E", 0, true) > -1)
			{
				if (Options.Current.UseStdNumbers)
				{
					originalLine = LineParser.ReplaceKeyword(originalLine, doubleType + ".E", "std::numbers::e", true, true);
				}
				else
				{
					originalLine = LineParser.ReplaceKeyword(originalLine, doubleType + ".E", "M_E", true, true);
					usingMathConstantNotation = true;
				}
			}
		}

		if (LineParser.FindKeyword(originalLine, "Math.PI", 0, true) > -1)
		{
			if (Options.Current.UseStdNumbers)
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, "Math.PI", "std::numbers::pi", true, true);
			}
			else
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, "Math.PI", "M_PI", true, true);
				usingMathConstantNotation = true;
			}
		}

		if (LineParser.FindKeyword(originalLine, "MathF.PI", 0, true) > -1)
		{
			if (Options.Current.UseStdNumbers)
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, "MathF.PI", "std::numbers::pi", true, true);
			}
			else
			{
				originalLine = LineParser.ReplaceKeyword(originalLine, "MathF.PI", "M_PI", true, true);
				usingMathConstantNotation = true;
			}
		}

		foreach (string doubleType in FloatingPointTypeNames)
		{
			if (LineParser.FindKeyword(originalLine, doubleType + ".Pi", 0, true) > -1)
			{
				if (Options.Current.UseStdNumbers)
				{
					originalLine = LineParser.ReplaceKeyword(originalLine, doubleType + ".Pi", "std::numbers::pi", true, true);
				}
				else
				{
					originalLine = LineParser.ReplaceKeyword(originalLine, doubleType + ".Pi", "M_PI", true, true);
					usingMathConstantNotation = true;
				}
			}
		}

		// Math.Round defaults to rounding halves to even, while std::round rounds them away from
		// zero, so the one-argument form and an explicit ToEven go to the banker's rounding
		// helper.
		if (originalLine.Contains(".Round("))
		{
			foreach (string roundMethod in RoundMethodNames)
			{
				int i = -1;
				while ((i = LineParser.FindKeyword(originalLine, roundMethod + "(", i + 1, true)) > -1)
				{
					if (App.ShuttingDown)
					{
						return;
					}

					int openParenthPos = originalLine.IndexOf('(', i);
					int closeParenthPos = Brackets.GetCloseParenthPos(originalLine, openParenthPos);
					if (closeParenthPos > -1)
					{
						string parameters = Brackets.GetInside(originalLine, openParenthPos, closeParenthPos);

						if (parameters.Length > 0)
						{
							string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);

							if (parameterList.Length == 1 || (parameterList.Length == 2 && parameterList[1].Contains("MidpointRounding.ToEven")))
							{
								originalLine = TextUtility.ReplaceAt(originalLine, i, 1 + closeParenthPos - i, DotNetToCPlusHelperClasses.BankersRoundingHelperClassName + "::round(" + parameterList[0].Trim() + ")");
								HelperClassesToOutput.Add(HelperClass.BankersRounding);
							}
							else if (parameterList.Length == 2)
							{
								// The float spellings get std::roundf and std::powf.
								if (roundMethod == "MathF.Round" || roundMethod == "float.Round" || roundMethod == "System.Single.Round" || roundMethod == "Single.Round")
								{
									// An explicit AwayFromZero matches std::round exactly.
									if (parameterList[1].Contains("MidpointRounding.AwayFromZero"))
									{
										originalLine = TextUtility.ReplaceAt(originalLine, i, 1 + closeParenthPos - i, "std::roundf(" + parameterList[0].Trim() + ")");
									}
									else
									{
										// Otherwise the second argument is a digit count: Round(x,
										// 2) becomes "std::roundf(x * std::powf(10, 2)) /
										// std::powf(10, 2)".
										string numValue = parameterList[0].Trim();
										string decimalsValue = parameterList[1].Trim();
										originalLine = TextUtility.ReplaceAt(originalLine, i, 1 + closeParenthPos - i, "std::roundf(" + numValue + " * std::powf(10, " + decimalsValue + ")) / std::powf(10, " + decimalsValue + ")");
									}
								}
								else
								{
									if (parameterList[1].Contains("MidpointRounding.AwayFromZero"))
									{
										originalLine = TextUtility.ReplaceAt(originalLine, i, 1 + closeParenthPos - i, "std::round(" + parameterList[0].Trim() + ")");
									}
									else
									{
										string numValue = parameterList[0].Trim();
										string decimalsValue = parameterList[1].Trim();
										// Double and decimal spellings use the same scaling with
										// std::round and std::pow.
										originalLine = TextUtility.ReplaceAt(originalLine, i, 1 + closeParenthPos - i, "std::round(" + numValue + " * std::pow(10, " + decimalsValue + ")) / std::pow(10, " + decimalsValue + ")");
									}
								}
								nameConverter.IncrementConversionCount();
							}
						}
					}
				}
			}
		}

		// Each block is guarded by a search for its prefix, so lines without such calls skip the
		// renames; "MathF." does not contain "Math.", so it has its own guard below.
		if (TextUtility.IndexOfOrdinal(originalLine, "Math.") > -1)
		{
			// The last argument of each RenameAllCalls is the argument count the call takes.
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Abs", "std::abs", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Acos", "std::acos", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Asin", "std::asin", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Atan", "std::atan", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Atan2", "std::atan2", 2)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Ceiling", "std::ceil", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Cos", "std::cos", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Cosh", "std::cosh", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Exp", "std::exp", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Floor", "std::floor", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.IEEERemainder", "std::remainder", 2)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Log", "std::log", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Log2", "std::log2", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Log10", "std::log10", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Max", "std::max", 2)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Min", "std::min", 2)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Pow", "std::pow", 2)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Sin", "std::sin", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Sinh", "std::sinh", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Sqrt", "std::sqrt", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Tan", "std::tan", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Tanh", "std::tanh", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "Math.Truncate", "std::trunc", 1)) nameConverter.IncrementConversionCount();
		}

		if (TextUtility.IndexOfOrdinal(originalLine, "MathF.") > -1)
		{
			// MathF functions map to the float variants, except Abs, Max and Min, whose std::
			// versions are overloaded for float.
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Abs", "std::abs", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Acos", "std::acosf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Asin", "std::asinf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Atan", "std::atanf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Atan2", "std::atan2f", 2)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Ceiling", "std::ceilf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Cos", "std::cosf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Cosh", "std::coshf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Exp", "std::expf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Floor", "std::floorf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.IEEERemainder", "std::remainderf", 2)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Log", "std::logf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Log2", "std::log2f", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Log10", "std::log10f", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Max", "std::max", 2)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Min", "std::min", 2)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Pow", "std::powf", 2)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Sin", "std::sinf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Sinh", "std::sinhf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Sqrt", "std::sqrtf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Tan", "std::tanf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Tanh", "std::tanhf", 1)) nameConverter.IncrementConversionCount();
			if (MethodRenamer.RenameAllCalls(ref originalLine, "MathF.Truncate", "std::truncf", 1)) nameConverter.IncrementConversionCount();
		}

		foreach (string floatType in FloatTypeNames)
		{
			if (TextUtility.IndexOfOrdinal(originalLine, floatType + ".") > -1)
			{
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Abs", "std::abs", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Acos", "std::acosf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Asin", "std::asinf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Atan", "std::atanf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Atan2", "std::atan2f", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Ceiling", "std::ceilf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Cos", "std::cosf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Cosh", "std::coshf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Exp", "std::expf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Floor", "std::floorf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".IEEERemainder", "std::remainderf", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Log", "std::logf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Log2", "std::log2f", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Log10", "std::log10f", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Max", "std::max", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Min", "std::min", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Pow", "std::powf", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Sin", "std::sinf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Sinh", "std::sinhf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Sqrt", "std::sqrtf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Tan", "std::tanf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Tanh", "std::tanhf", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, floatType + ".Truncate", "std::truncf", 1)) nameConverter.IncrementConversionCount();
			}
		}

		foreach (string doubleType in DoubleTypeNames)
		{
			if (TextUtility.IndexOfOrdinal(originalLine, doubleType + ".") > -1)
			{
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Abs", "std::abs", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Acos", "std::acos", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Asin", "std::asin", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Atan", "std::atan", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Atan2", "std::atan2", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Ceiling", "std::ceil", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Cos", "std::cos", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Cosh", "std::cosh", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Exp", "std::exp", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Floor", "std::floor", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".IEEERemainder", "std::remainder", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Log", "std::log", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Log2", "std::log2", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Log10", "std::log10", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Max", "std::max", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Min", "std::min", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Pow", "std::pow", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Sin", "std::sin", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Sinh", "std::sinh", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Sqrt", "std::sqrt", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Tan", "std::tan", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Tanh", "std::tanh", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, doubleType + ".Truncate", "std::trunc", 1)) nameConverter.IncrementConversionCount();
			}
		}

		foreach (string decimalType in DecimalTypeNames)
		{
			if (TextUtility.IndexOfOrdinal(originalLine, decimalType + ".") > -1)
			{
				if (MethodRenamer.RenameAllCalls(ref originalLine, decimalType + ".Abs", "std::abs", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, decimalType + ".Ceiling", "std::ceil", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, decimalType + ".Floor", "std::floor", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, decimalType + ".Max", "std::max", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, decimalType + ".Min", "std::min", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, decimalType + ".Truncate", "std::trunc", 1)) nameConverter.IncrementConversionCount();
			}
		}

		foreach (string signedType in SignedIntegerTypeNames)
		{
			if (TextUtility.IndexOfOrdinal(originalLine, signedType + ".") > -1)
			{
				if (MethodRenamer.RenameAllCalls(ref originalLine, signedType + ".Abs", "std::abs", 1)) nameConverter.IncrementConversionCount();
				// Integer Log2 becomes the cast of std::log2, which truncates: 10 gives about 3.32
				// and then 3.
				if (MethodRenamer.RenameAllCalls(ref originalLine, signedType + ".Log2", "(int)std::log2", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, signedType + ".Max", "std::max", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, signedType + ".Min", "std::min", 2)) nameConverter.IncrementConversionCount();
			}
		}

		// Unsigned types get no Abs rewrite, only Log2, Max and Min.
		foreach (string unsignedType in UnsignedIntegerTypeNames)
		{
			if (TextUtility.IndexOfOrdinal(originalLine, unsignedType + ".") > -1)
			{
				if (MethodRenamer.RenameAllCalls(ref originalLine, unsignedType + ".Log2", "(int)std::log2", 1)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, unsignedType + ".Max", "std::max", 2)) nameConverter.IncrementConversionCount();
				if (MethodRenamer.RenameAllCalls(ref originalLine, unsignedType + ".Min", "std::min", 2)) nameConverter.IncrementConversionCount();
			}
		}
	}

	/// <summary>
	/// Converts assorted calls: DateTimeOffset.Now.ToUnixTimeSeconds() becomes time(NULL),
	/// typeof(T).IsEnum becomes std::is_enum&lt;T&gt;::value, Thread.Sleep becomes delay, a
	/// Contract.Assert statement becomes an [[assert: ...]] attribute when contract attributes are
	/// enabled, and GetRange on a std::vector receiver becomes a vector built from an iterator
	/// range.
	/// </summary>
	public static void ConvertMiscellaneousCalls(ref string originalLine, NameConverter nameConverter)
	{
		if (originalLine.IndexOf('.') == -1)
		{
			return;
		}

		originalLine = LineParser.ReplaceKeyword(originalLine, "System.DateTimeOffset.Now.ToUnixTimeSeconds()", "time(NULL)", true, true);
		originalLine = LineParser.ReplaceKeyword(originalLine, "DateTimeOffset.Now.ToUnixTimeSeconds()", "time(NULL)", true, true);

		int i = -1;
		while ((i = LineParser.FindOutsideStrings(originalLine, ").IsEnum", i + 1, false, true)) > -1)
		{
			// The search finds the ')' that closes typeof(...); the matching '(' is found going
			// back from it.
			int openParenthPosReversed = Brackets.GetOpenParenthPos(originalLine, i);
			if (openParenthPosReversed > -1 && LineParser.IsTokenBefore(originalLine, openParenthPosReversed - 1, "typeof", false, false, true))
			{
				string parameters = Brackets.GetInside(originalLine, openParenthPosReversed, i);
				int posOfTypeName = TextUtility.FindNameGoingLeft(originalLine, "typeof", openParenthPosReversed);
				// The span ends after ").IsEnum", which is 8 characters long, so the whole
				// "typeof(T).IsEnum" is replaced.
				int posOfEndingParenth = i + ").IsEnum".Length;
				originalLine = TextUtility.ReplaceAt(originalLine, posOfTypeName, posOfEndingParenth - posOfTypeName, "std::is_enum<" + parameters + ">::value");
				nameConverter.IncrementOtherConversionCount();
			}
		}

		MethodRenamer.RenameAllCalls(ref originalLine, "System.Threading.Thread.Sleep", "delay", 1);
		MethodRenamer.RenameAllCalls(ref originalLine, "Thread.Sleep", "delay", 1);

		if (Options.Code.UseContractAttributes)
		{
			if (LineParser.IsTokenAt(originalLine, 0, "Contract.Assert(", true, true, true) || LineParser.IsTokenAt(originalLine, 0, "System.Diagnostics.Contracts.Contract.Assert(", true, true, true))
			{
				int openParenthPos = originalLine.IndexOf('(');
				int closeParenthPos = Brackets.GetCloseParenthPos(originalLine, openParenthPos);
				if (closeParenthPos > -1)
				{
					string condition = Brackets.GetInside(originalLine, openParenthPos, closeParenthPos);
					// The whole line becomes indentation plus the attribute holding the
					// unconverted condition.
					originalLine = LineParser.GetIndentation(originalLine) + "[[assert: " + condition + "]]";
				}
			}
		}

		originalLine = LineParser.ReplaceKeyword(originalLine, "java.util.Arrays.copyOfRange", "Arrays.copyOfRange", true, true);

		int getRangePos = -1;
		while ((getRangePos = LineParser.FindKeyword(originalLine, ".GetRange(", getRangePos + 1, true)) > -1)
		{
			int openParenthPos = originalLine.IndexOf('(', getRangePos);
			int closeParenthPos = Brackets.GetCloseParenthPos(originalLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				string parameters = Brackets.GetInside(originalLine, openParenthPos, closeParenthPos);

				if (parameters.Length > 0)
				{
					string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);
					if (parameterList.Length == 2)
					{
						string invokingType = Invocation.GetInvokingName(originalLine, getRangePos + 1);
						string typeNameStart;
						string typeNameEnd;
						string typeNameRest;
						// Only converted when the receiver text splits as a generic name whose
						// base is std::vector; typeNameEnd holds the type argument part, such as
						// "<int>", reused in the constructed vector.
						if (TypeAnalysis.TrySplitGenericName(invokingType, out typeNameStart, out typeNameEnd, out typeNameRest, false, false) && typeNameStart == "std::vector")
						{
							int invokingTypeStartPos = TextUtility.FindNameGoingLeft(originalLine, invokingType, getRangePos);

							string startIndex = parameterList[0].Trim();
							string numToCopy = parameterList[1].Trim();

							// Start 0 with count "v.Count" copies everything, and start 0 with any
							// other count copies the first count elements.
							if (startIndex == "0")
							{
								if (numToCopy == invokingType + ".Count")
								{
									originalLine = TextUtility.ReplaceAt(originalLine, invokingTypeStartPos, 1 + closeParenthPos - invokingTypeStartPos, "std::vector" + typeNameEnd + "(" + invokingType + ".cbegin(), " + invokingType + ".cend())");
								}
								else
								{
									originalLine = TextUtility.ReplaceAt(originalLine, invokingTypeStartPos, 1 + closeParenthPos - invokingTypeStartPos, "std::vector" + typeNameEnd + "(" + invokingType + ".cbegin(), " + invokingType + ".cbegin() + " + numToCopy + ")");
								}
							}
							else if (TextUtility.StartsWithOrdinal(numToCopy, invokingType + ".Count - " + startIndex))
							{
								// A count of the form "v.Count - start" means "to the end", so the
								// range runs from cbegin() + start to cend().
								originalLine = TextUtility.ReplaceAt(originalLine, invokingTypeStartPos, 1 + closeParenthPos - invokingTypeStartPos, "std::vector" + typeNameEnd + "(" + invokingType + ".cbegin() + " + startIndex + ", " + invokingType + ".cend())");
							}
							else if (NumberText.IsInteger(startIndex) && NumberText.IsInteger(numToCopy))
							{
								// With two integer literals the end offset is precomputed:
								// GetRange(2, 3) gives the range cbegin() + 2 to cbegin() + 5.
								int endIndex = NumberText.ToInt(startIndex) + NumberText.ToInt(numToCopy);
								originalLine = TextUtility.ReplaceAt(originalLine, invokingTypeStartPos, 1 + closeParenthPos - invokingTypeStartPos, "std::vector" + typeNameEnd + "(" + invokingType + ".cbegin() + " + startIndex + ", " + invokingType + ".cbegin() + " + endIndex.ToString() + ")");
							}
							else
							{
								// Otherwise the end offset is written as the expression "start +
								// count".
								originalLine = TextUtility.ReplaceAt(originalLine, invokingTypeStartPos, 1 + closeParenthPos - invokingTypeStartPos, "std::vector" + typeNameEnd + "(" + invokingType + ".cbegin() + " + startIndex + ", " + invokingType + ".cbegin() + " + startIndex + " + " + numToCopy + ")");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Converts Console I/O to wide streams. Out and In forms are shortened first; Read() becomes
	/// std::getwchar(); ReadLine() becomes std::getline into a variable, declared through
	/// insertionText when needed; Write and WriteLine at the start of the line become std::wcout
	/// chains ending with std::endl for WriteLine. With one argument, '+' concatenation becomes
	/// "&lt;&lt;"; with a composite format, each placeholder becomes stream manipulators followed
	/// by the matching argument.
	/// </summary>
	public static void ConvertConsoleCalls(ref string originalLine, bool usingSystemNamespace, StringBuilder insertionText)
	{
		if (originalLine.IndexOf('.') == -1)
		{
			return;
		}

		originalLine = LineParser.ReplaceKeyword(originalLine, "System.Console", "Console", true, true);
		originalLine = LineParser.ReplaceKeyword(originalLine, "Console.Out.Write", "Console.Write", true, true);
		originalLine = LineParser.ReplaceKeyword(originalLine, "Console.Out.WriteLine", "Console.WriteLine", true, true);
		originalLine = LineParser.ReplaceKeyword(originalLine, "Console.In.Read", "Console.Read", true, true);
		originalLine = LineParser.ReplaceKeyword(originalLine, "Console.In.ReadLine", "Console.ReadLine", true, true);

		originalLine = LineParser.ReplaceKeyword(originalLine, "Console.Read()", "std::getwchar()", true, true);
		int pos = LineParser.FindKeyword(originalLine, "Console.ReadLine()", 0, true);
		if (pos > -1)
		{
			// A standalone ReadLine() discards the text, but std::getline needs a target, so a
			// temporary std::wstring is declared in insertionText.
			if (originalLine.Trim().TrimEnd(';') == "Console.ReadLine()")
			{
				string tempVarName = UniqueNames.TempVariableName;
				string indentPart = LineParser.GetIndentation(originalLine);
				insertionText.Append("\r\n" + indentPart + "std::wstring " + tempVarName + ";");
				originalLine = LineParser.GetIndentation(originalLine) + "std::getline(std::wcin, " + tempVarName + ");";
			}
			else if (LineParser.PreviousNonSpaceChar(originalLine, pos - 1) == '=')
			{
				int equalPos = originalLine.LastIndexOf('=', pos);
				// Everything left of '=' is the target, such as "auto s" or "s".
				string assignedTo = originalLine.Substring(0, equalPos).Trim();
				string simpleName;
				if (usingSystemNamespace)
				{
					simpleName = Scope.GetSimpleName(assignedTo, -1);
				}
				else
				{
					simpleName = assignedTo;
				}

				if (simpleName.Length > 0)
				{
					int namePos = TextUtility.FindNameGoingLeft(originalLine, assignedTo, equalPos);
					// The first ')' after the call closes ReadLine()'s empty argument list.
					int closeParenthPos = originalLine.IndexOf(')', pos);

					if (usingSystemNamespace)
					{
						// The declaration part is emitted as its own statement, with auto replaced
						// by std::wstring since auto cannot declare without an initialiser; if the
						// simple name is s, "auto s = Console.ReadLine();" yields "std::wstring
						// s;" and "std::getline(std::wcin, s);".
						string duplicatedLineBeforeExistingPart = originalLine.Substring(0, equalPos).TrimEnd() + ";";
						if (LineParser.IsTokenAt(duplicatedLineBeforeExistingPart, 0, "auto ", true, true, true))
						{
							duplicatedLineBeforeExistingPart = LineParser.ReplaceKeyword(duplicatedLineBeforeExistingPart, "auto ", "std::wstring ", false, true);
						}
						insertionText.Append("\r\n" + duplicatedLineBeforeExistingPart);
					}

					originalLine = TextUtility.ReplaceAt(originalLine, namePos, 1 + closeParenthPos - namePos, "std::getline(std::wcin, " + simpleName + ")");
				}
			}
		}

		bool is_System_Console_Write = LineParser.IsTokenAt(originalLine, 0, "Console.Write(", true, false, true);
		bool is_System_Console_WriteLine = LineParser.IsTokenAt(originalLine, 0, "Console.WriteLine(", true, false, true);

		if (is_System_Console_Write || is_System_Console_WriteLine)
		{
			int consoleTokenPos = TextUtility.IndexOfOrdinal(originalLine, "Console.Write");
			int openParenthPos = originalLine.IndexOf('(', consoleTokenPos);
			int closeParenthPos = Brackets.GetCloseParenthPos(originalLine, openParenthPos);

			if (closeParenthPos == -1)
			{
				return;
			}

			string parameters = Brackets.GetInside(originalLine, openParenthPos, closeParenthPos);

			// WriteLine() with no arguments only ends the line; Write() with none is left
			// unchanged.
			if (parameters.Length == 0)
			{
				if (is_System_Console_WriteLine)
				{
					originalLine = LineParser.GetIndentation(originalLine) + "std::wcout << std::endl;";
				}
				return;
			}

			string[] parameterList = LineParser.SplitOutsideBrackets(parameters, ',', false);

			if (parameterList.Length == 1)
			{
				string consoleObjectText2 = parameterList[0].Trim();

				// Update explicit string concatenation (using "+"):
				int plusPos = -1;
				// Each '+' outside strings, square brackets and parentheses becomes "<<", so
				// "\"a\" + x" prints as "\"a\" << x"; "++" is skipped as a pair.
				while ((plusPos = LineParser.FindOutsideStrings(consoleObjectText2, '+', plusPos + 1)) > -1)
				{
					if (plusPos + 1 < consoleObjectText2.Length && consoleObjectText2[plusPos + 1] == '+')
					{
						++plusPos;
					}
					else if (!Brackets.IsInside(consoleObjectText2, plusPos, BracketType.Square) && !Brackets.IsInside(consoleObjectText2, plusPos, BracketType.Round))
					{
						consoleObjectText2 = TextUtility.ReplaceCharAt(consoleObjectText2, plusPos, "<<");
					}
				}

				string replacement2 = "std::wcout << " + consoleObjectText2;
				if (is_System_Console_WriteLine)
				{
					replacement2 += " << std::endl";
				}
				originalLine = TextUtility.ReplaceAt(originalLine, consoleTokenPos, 1 + closeParenthPos - consoleTokenPos, replacement2);
			}
			else if (parameterList.Length >= 2)
			{
				string replacement = "std::wcout";
				int currentPlaceholderNum = 0;
				// The surrounding quotes are stripped; the text between placeholders is emitted as
				// literal pieces.
				string formatString = parameterList[0].Trim().TrimStart('"').TrimEnd('"');

				int placeholderPos = -1;
				// Each pass consumes one placeholder and the literal text before it from
				// formatString, then restarts the search at its start, since the string was
				// shortened.
				while ((placeholderPos = LineParser.FindOutsideStrings(formatString, "{", placeholderPos + 1, false, true)) > -1)
				{
					if (App.ShuttingDown)
					{
						return;
					}
					// An escaped "{{" is not treated as a placeholder.
					if (formatString[placeholderPos + 1] == '{') // This case is an escape sequence
					{
						placeholderPos++;
						continue;
					}

					int closePlaceholderPos = Brackets.GetCloseParenthPos(formatString, placeholderPos);
					// An unclosed or empty placeholder abandons the conversion and leaves the call
					// unchanged.
					if (closePlaceholderPos == -1)
					{
						return;
					}
					string insideBraces = Brackets.GetInside(formatString, placeholderPos);
					if (insideBraces.Length == 0)
					{
						return;
					}
					if (formatString.Substring(0, placeholderPos).Length > 0)
					{
						replacement = replacement + " << \"" + formatString.Substring(0, placeholderPos) + "\"";
					}
					formatString = formatString.Substring(closePlaceholderPos + 1);
					placeholderPos = -1;

					int placeholderNum = currentPlaceholderNum;
					bool numberFound = false;
					int insideBracesNumPos = -1;
					// Reads the argument index: digits up to a ',' or to the end. "{1,5}" gives
					// index 1 and leaves "5"; "{0}" gives 0 and leaves nothing. Any other
					// character before that ends the scan and the running placeholder count is
					// used.
					for (int j = 0; j < insideBraces.Length; j++)
					{
						if (!char.IsWhiteSpace(insideBraces[j]))
						{
							if (char.IsDigit(insideBraces[j]))
							{
								if (j != insideBraces.Length - 1)
								{
									continue;
								}
								numberFound = true;
								insideBracesNumPos = j;
							}
							else
							{
								if (insideBraces[j] != ',')
								{
									break;
								}
								numberFound = true;
								insideBracesNumPos = j - 1;
							}
							if (numberFound)
							{
								placeholderNum = NumberText.ToInt(insideBraces.Substring(0, insideBracesNumPos + 1));
								insideBraces = insideBraces.Remove(0, j + 1);
								break;
							}
						}
					}

					// Parses what remains: an optional '-' for left alignment and width digits,
					// then after ':' a format letter or digits giving the precision.
					bool nextIsPaddingForNumber = true;
					string paddingString = "";
					bool nextIsFormatForNumber = false;
					string prefixString = "";
					bool precisionFound = false;
					string precisionString = "";
					bool alignDigits = false;
					bool upperCaseX = false;
					for (int k = 0; k < insideBraces.Length; k++)
					{
						if (char.IsWhiteSpace(insideBraces[k]))
						{
							continue;
						}

						if (nextIsPaddingForNumber)
						{
							if (insideBraces[k] == '-')
							{
								alignDigits = true;
								continue;
							}
							if (char.IsDigit(insideBraces[k]))
							{
								paddingString += insideBraces[k].ToString();
								continue;
							}
							nextIsPaddingForNumber = false;
						}
						if (precisionFound)
						{
							if (char.IsDigit(insideBraces[k]))
							{
								precisionString += insideBraces[k].ToString();
								continue;
							}
							precisionFound = false;
						}

						if (nextIsFormatForNumber)
						{
							// A digit right after ':' is treated as decimal output with that digit
							// starting the precision.
							if (char.IsDigit(insideBraces[k]))
							{
								nextIsFormatForNumber = false;
								prefixString = "std::dec";
								precisionFound = true;
								precisionString = insideBraces[k].ToString();
								continue;
							}
							nextIsFormatForNumber = false;
							precisionFound = true;
							// The letter selects the stream manipulator; digits after it extend
							// the precision.
							switch (insideBraces[k])
							{
								case 'D':
								case 'd':
									prefixString = "std::dec";
									continue;
								case 'X':
								case 'x':
									prefixString = "std::hex";
									if (insideBraces[k] == 'X')
									{
										upperCaseX = true;
									}
									continue;
								case 'E':
								case 'e':
									prefixString = "std::scientific";
									continue;
								case 'F':
								case 'f':
									prefixString = "std::fixed";
									continue;
								default:
									// An unknown letter is reported and the rest of the
									// placeholder is still parsed.
									ConversionIssues.Increment(ConversionIssueKind.Task, "The '" + insideBraces[k].ToString() + "' format specifier is not converted to C++:");
									ConversionIssues.UpdateReportedCounts();
									continue;
							}
						}

						if (insideBraces[k] == ':')
						{
							nextIsFormatForNumber = true;
						}
					}

					if (prefixString.Length > 0)
					{
						replacement = replacement + " << " + prefixString;
					}
					if (paddingString.Length > 0)
					{
						replacement = replacement + " << std::setw(" + paddingString + ")";
					}
					if (precisionString.Length > 0)
					{
						replacement = replacement + " << std::setprecision(" + precisionString + ")";
					}
					if (alignDigits)
					{
						replacement += " << std::left";
					}
					if (upperCaseX)
					{
						replacement += " << std::uppercase";
					}
					// The index must name an argument after the format string: with two arguments
					// only 0 and 1 are valid, so index 2 reports the call and leaves the line
					// unchanged.
					if (placeholderNum == -1 || placeholderNum >= parameterList.Length - 1)
					{
						ConversionIssues.Increment(ConversionIssueKind.Task, "The following Console." + (is_System_Console_WriteLine ? "WriteLine" : "Write") + " method could not be converted to C++:");
						return;
					}
					replacement = replacement + " << " + parameterList[placeholderNum + 1].Trim();
					// Manipulators that persist on the stream are reset after the argument
					// (std::dec, std::right, std::nouppercase); std::setw only applies to the next
					// output anyway.
					if (prefixString.Length > 0 && prefixString != "std::dec")
					{
						replacement += " << std::dec";
					}
					if (alignDigits)
					{
						replacement += " << std::right";
					}
					if (upperCaseX)
					{
						replacement += " << std::nouppercase";
					}
					currentPlaceholderNum++;
				}
				// Literal text after the last placeholder is emitted as a final piece.
				if (formatString.Length > 0)
				{
					replacement = replacement + " << \"" + formatString + "\"";
				}
				if (is_System_Console_WriteLine)
				{
					replacement += " << std::endl";
				}
				originalLine = TextUtility.ReplaceAt(originalLine, consoleTokenPos, 1 + closeParenthPos - consoleTokenPos, replacement);
			}
		}
	}

	/// <summary>
	/// Converts Parse calls on "::" spellings: short and several internal type names become
	/// static_cast, and double, float, int and the remaining internal integer names become
	/// std::stod, stof, stoi, stoll, stoul and stoull.
	/// </summary>
	public static void ConvertParseCalls(ref string editedLine)
	{
		if (!editedLine.Contains("::Parse("))
		{
			return;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "short::Parse(", "static_cast<short>(", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "DorbevoCoreTempSignedChar::Parse(", "static_cast<DorbevoCoreTempSignedChar>(", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "DorbevoCoreTempUnsignedChar::Parse(", "static_cast<DorbevoCoreTempUnsignedChar>(", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "DorbevoCoreTempUnsignedShort::Parse(", "static_cast<DorbevoCoreTempUnsignedShort>(", true, true);

		editedLine = LineParser.ReplaceKeyword(editedLine, "double::Parse(", "std::stod(", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "float::Parse(", "std::stof(", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "int::Parse(", "std::stoi(", true, true);

		editedLine = LineParser.ReplaceKeyword(editedLine, "DorbevoCoreTempLong::Parse(", "std::stoll(", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "DorbevoCoreTempUnsignedInt::Parse(", "std::stoul(", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "DorbevoCoreTempUnsignedLong::Parse(", "std::stoull(", true, true);
	}

	/// <summary>
	/// Converts single-argument Convert::ToX(arg) calls by method name and argument type: value
	/// types to std::to_wstring for ToString, string arguments to std::sto* functions or the
	/// helper's fromString&lt;T&gt;, floating arguments to integer targets through the
	/// floating-point helper, and everything else to static_cast&lt;T&gt;. ToDecimal and unknown
	/// methods are reported.
	/// </summary>
	public static void ConvertConvertClassCalls(ref string editedLine)
	{
		if (!editedLine.Contains("Convert::To"))
		{
			return;
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "System::Convert", "Convert", true, true);

		int i = -1;
		while ((i = LineParser.FindOutsideStrings(editedLine, "Convert::To", i + 1, true, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			// Only the bare Convert class is handled; a qualifier in front means some other class
			// of that name.
			if (!Scope.IsPrecededByQualifier(editedLine, i))
			{
				string convertTypeMethod = Scope.GetNameAt(editedLine, i + "Convert::".Length);
				if (convertTypeMethod.Length > 0)
				{
					string cPlusCast;
					switch (convertTypeMethod)
					{
						case "ToBoolean":
							cPlusCast = "bool";
							break;
						case "ToChar":
							cPlusCast = "wchar_t";
							break;
						case "ToDecimal":
							// ToDecimal gets no cast, so it falls into the not-converted report
							// below.
							cPlusCast = "";
							break;
						case "ToDouble":
							cPlusCast = "double";
							break;
						case "ToByte":
							cPlusCast = "DorbevoCoreTempUnsignedChar";
							break;
						case "ToSByte":
							cPlusCast = "DorbevoCoreTempSignedChar";
							break;
						case "ToInt16":
							cPlusCast = "short";
							break;
						case "ToInt32":
							cPlusCast = "int";
							break;
						case "ToInt64":
							cPlusCast = "DorbevoCoreTempLong";
							break;
						case "ToSingle":
							cPlusCast = "float";
							break;
						case "ToString":
							cPlusCast = "std::wstring";
							break;
						case "ToUInt16":
							cPlusCast = "DorbevoCoreTempUnsignedShort";
							break;
						case "ToUInt32":
							cPlusCast = "DorbevoCoreTempUnsignedInt";
							break;
						case "ToUInt64":
							cPlusCast = "DorbevoCoreTempUnsignedLong";
							break;
						default:
							cPlusCast = "";
							break;
					}

					if (cPlusCast.Length > 0)
					{
						int openParenthPos = editedLine.IndexOf('(', i);
						// Only the method part, from i up to '(', is replaced; the argument stays
						// as it is.
						if (openParenthPos > -1 && Brackets.GetCloseParenthPos(editedLine, openParenthPos) > -1)
						{
							string parameters = Brackets.GetInside(editedLine, openParenthPos);
							if (parameters.Length > 0 && LineParser.SplitOutsideBrackets(parameters, ',', false).Length == 1)
							{
								ImplementationType parameterType = TypeAnalysis.GetExpressionType(parameters);
								bool isToStringConversion = false;

								if (convertTypeMethod == "ToString")
								{
									// std::to_wstring produces std::wstring, so it is used only
									// when the wide-string option is not one of the UTF-8, UTF-16
									// or UTF-32 string types.
									if (TypeAnalysis.IsValueType(parameterType) && Options.Current.WideString != WideStringOption.StdU8String && Options.Current.WideString != WideStringOption.StdU16String && Options.Current.WideString != WideStringOption.StdU32String)
									{
										editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, "std::to_wstring");
										// continue restarts the search from i + 1 in the rewritten
										// line.
										continue;
									}
									else if (MemberConversion.CanBeConvertedToString(parameters))
									{
										isToStringConversion = true;
										editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, DotNetToCPlusHelperClasses.StringHelperClassName + "::toString");
										HelperClassesToOutput.Add(HelperClass.StringHelper);
									}
								}
								else if (parameterType == ImplementationType.String)
								{
									switch (convertTypeMethod)
									{
										case "ToInt32":
											// "Convert::ToInt32(s)" with a string s becomes
											// "std::stoi(s)".
											editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, "std::stoi");
											continue;
										case "ToUInt32":
											editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, "std::stoul");
											continue;
										case "ToInt64":
											editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, "std::stoll");
											continue;
										case "ToUInt64":
											editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, "std::stoull");
											continue;
										case "ToSingle":
											editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, "std::stof");
											continue;
										case "ToDouble":
											editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, "std::stod");
											continue;
										default:
											isToStringConversion = true;
											editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, DotNetToCPlusHelperClasses.StringHelperClassName + "::fromString<" + cPlusCast + ">");
											HelperClassesToOutput.Add(HelperClass.StringHelper);
											break;
									}
								}
								else if (parameterType == ImplementationType.Double || parameterType == ImplementationType.Float || parameterType == ImplementationType.Decimal)
								{
									switch (convertTypeMethod)
									{
										case "ToSByte":
										case "ToInt16":
										case "ToInt32":
										case "ToInt64":
										case "ToByte":
										case "ToUInt16":
										case "ToUInt32":
										case "ToUInt64":
											// The flag marks that the call name has already been
											// replaced, so the static_cast fallback below is
											// skipped.
											isToStringConversion = true;
											editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassName + "::" + convertTypeMethod);
											HelperClassesToOutput.Add(HelperClass.FloatingPointToIntegerHelper);
											break;
										default:
											break;
									}
								}

								if (!isToStringConversion)
								{
									// The fallback cast: "Convert::ToInt32(c)" with a char c
									// becomes "static_cast<int>(c)".
									editedLine = TextUtility.ReplaceAt(editedLine, i, openParenthPos - i, "static_cast<" + cPlusCast + ">");
								}
							}
						}
					}
					else
					{
						ConversionIssues.Increment(ConversionNotification.NoEquivalentToConvertClassMethod);
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites parameterless x.ToString() and x-&gt;ToString() as std::to_wstring(x) for value
	/// types, under the same wide-string condition as Convert::ToString, or as the string helper's
	/// toString(x) when MemberConversion.CanBeConvertedToString allows. Afterwards it reports
	/// ToString calls that remain with arguments, or qualified "::ToString(" calls not on the
	/// helper class.
	/// </summary>
	public static void ConvertToStringCalls(ref string editedLine)
	{
		int i = -1;
		bool unsupportedToStringConversionFound;
		while ((i = LineParser.FindOutsideStrings(editedLine, "ToString()", i + 1, false, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int endPos;
			// endPos is the last character before the member operator: one back for '.', two back
			// for "->".
			if (i > 0 && editedLine[i - 1] == '.')
			{
				endPos = i - 1;
			}
			else if (LineParser.IsTokenBefore(editedLine, i - 1, "->", false, true, true))
			{
				endPos = i - 2;
			}
			else
			{
				endPos = -1;
			}

			if (endPos > -1)
			{
				string invokingType = LineAnalysis.GetFullScopeResolutionString(editedLine, endPos, ScopeResolution.None).Trim();

				if (invokingType.Length > 0)
				{
					// The receiver text can begin with "return"; "return n.ToString();" gives
					// "return n" and then "n".
					if (LineParser.IsTokenAt(invokingType, 0, "return", false, false, true))
					{
						invokingType = invokingType.Substring("return".Length).TrimStart();
					}

					int typePos = TextUtility.FindNameGoingLeft(editedLine, invokingType, endPos);
					// The first ')' after the receiver closes the empty argument list of
					// ToString().
					int closeParenthPos = editedLine.IndexOf(')', endPos);
					// Outer parentheses are removed, so "(a + b).ToString()" becomes
					// "std::to_wstring(a + b)".
					invokingType = LineAnalysis.StripOuterParentheses(invokingType);

					if (TypeAnalysis.IsValueType(TypeAnalysis.GetExpressionType(invokingType)) && Options.Current.WideString != WideStringOption.StdU8String && Options.Current.WideString != WideStringOption.StdU16String && Options.Current.WideString != WideStringOption.StdU32String)
					{
						editedLine = TextUtility.ReplaceAt(editedLine, typePos, 1 + closeParenthPos - typePos, "std::to_wstring(" + invokingType + ")");
					}
					else if (MemberConversion.CanBeConvertedToString(invokingType))
					{
						editedLine = TextUtility.ReplaceAt(editedLine, typePos, 1 + closeParenthPos - typePos, DotNetToCPlusHelperClasses.StringHelperClassName + "::toString(" + invokingType + ")");
						HelperClassesToOutput.Add(HelperClass.StringHelper);
					}
				}
			}
		}

		unsupportedToStringConversionFound = false;
		if (LineParser.FindOutsideStrings(editedLine, ".ToString(", 0, false, true) > -1 || LineParser.FindOutsideStrings(editedLine, "->ToString(", 0, false, true) > -1)
		{
			unsupportedToStringConversionFound = true;
		}
		else
		{
			int i2 = -1;
			while ((i2 = LineParser.FindOutsideStrings(editedLine, "::ToString(", i2 + 1, false, true)) > -1)
			{
				if (Scope.GetQualifiedNameEndingAt(editedLine, i2 - 1) != DotNetToCPlusHelperClasses.StringHelperClassName)
				{
					unsupportedToStringConversionFound = true;
					break;
				}
			}
		}

		if (unsupportedToStringConversionFound)
		{
			ConversionIssues.Increment(ConversionNotification.NoEquivalentToToString);
		}
	}

	/// <summary>
	/// Maps Debug::Assert to the C assert macro. assert takes a single macro argument, so when the
	/// argument list has a comma outside strings, such as a message, an extra pair of parentheses
	/// is added: "assert(x &gt; 0, msg)" becomes "assert((x &gt; 0, msg))", a comma expression.
	/// </summary>
	public static void ConvertDebugAssert(ref string editedLine)
	{
		editedLine = LineParser.ReplaceKeyword(editedLine, "System::Diagnostics::Debug::Assert(", "assert(", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "Debug::Assert(", "assert(", true, true);

		int i = -1;
		while ((i = LineParser.FindKeyword(editedLine, "assert(", i + 1, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int openParenthPos = editedLine.IndexOf('(', i);
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1 && LineParser.FindOutsideStrings(Brackets.GetContents(editedLine, openParenthPos, closeParenthPos), ',', 0) > -1)
			{
				// The closing parenthesis is inserted first so openParenthPos still points at the
				// right place.
				editedLine = editedLine.Insert(closeParenthPos, ")").Insert(openParenthPos, "(");
			}
		}
	}

	/// <summary>
	/// Last step for a converted line: resolves the enumerator marker tokens, maps
	/// Environment::Exit to exit and Environment::NewLine to a CRLF literal, turns System::Action
	/// and System::Func into std::function types, renames leftover Substring and IndexOf-family
	/// members to std::wstring names, reports invariant-culture case conversions, replaces
	/// bool::FalseString and bool::TrueString with literals and IntPtr::Zero with 0, and blanks
	/// GC::SuppressFinalize statements.
	/// </summary>
	public static void FinishLineConversion(ref string editedLine, List<string> lines, int lineIndex)
	{
		// The list-item marker is simply deleted, and the key and value markers become arrow
		// access on the iterator.
		editedLine = editedLine.Replace("DorbevoEnumeratorListItem", "");
		editedLine = editedLine.Replace("DorbevoEnumeratorKey", "->first");
		editedLine = editedLine.Replace("DorbevoEnumeratorValue", "->second");

		MethodRenamer.RenameAllCalls(ref editedLine, "System::Environment::Exit", "exit", 1);
		MethodRenamer.RenameAllCalls(ref editedLine, "Environment::Exit", "exit", 1);

		editedLine = LineParser.ReplaceKeyword(editedLine, "System::Environment::NewLine", "\"\\r\\n\"", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "Environment::NewLine", "\"\\r\\n\"", true, true);

		int typeNamePos = -1;
		while ((typeNamePos = LineParser.FindKeyword(editedLine, "System::Action", typeNamePos + 1, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			// Each type argument of a generic Action goes through ToCPlusParameterType, and the
			// result is a void function type with those parameters.
			if (LineParser.NextNonSpaceChar(editedLine, typeNamePos + "System::Action".Length) == '<') // The fully-qualified type is a generic
			{
				int openAnglePos = editedLine.IndexOf('<', typeNamePos + "System::Action".Length);
				int closeAnglePos = Brackets.GetCloseAngleBracketPos(editedLine, openAnglePos);
				if (closeAnglePos > -1)
				{
					string parametersString = Brackets.GetInside(editedLine, openAnglePos, closeAnglePos);
					if (parametersString.Length > 0)
					{
						string[] parameterList = LineParser.SplitOutsideBrackets(parametersString, ',', false);
						string cParams = "";
						for (int m = 0; m < parameterList.Length; m++)
						{
							if (m > 0)
							{
								cParams += ", ";
							}
							cParams += MemberConversion.ToCPlusParameterType(parameterList[m].Trim());
						}
						editedLine = TextUtility.ReplaceAt(editedLine, typeNamePos, 1 + closeAnglePos - typeNamePos, "std::function<void(" + cParams + ")>");
					}
				}
			}
			else // The delegate has no parameters
			{
				// A bare System::Action takes no parameters.
				editedLine = TextUtility.ReplaceAt(editedLine, typeNamePos, "System::Action".Length, "std::function<void()>");
			}
		}

		int funcPos = -1;
		while ((funcPos = LineParser.FindKeyword(editedLine, "System::Func<", funcPos + 1, true)) > -1)
		{
			if (App.ShuttingDown)
			{
				return;
			}

			int openAnglePos = editedLine.IndexOf('<', funcPos + "System::Func".Length);
			int closeAnglePos = Brackets.GetCloseAngleBracketPos(editedLine, openAnglePos);
			if (closeAnglePos > -1)
			{
				string parametersString = Brackets.GetInside(editedLine, openAnglePos, closeAnglePos);
				if (parametersString.Length > 0)
				{
					string[] parameterList = LineParser.SplitOutsideBrackets(parametersString, ',', false);
					// With one type argument, Func<T> becomes std::function<T()>; trailing '*' and
					// spaces are trimmed and one '*' is put back when the type had one and is not
					// itself a delegate, so "Foo *" becomes "Foo*".
					if (parameterList.Length == 1)
					{
						string returnType = parameterList[0].Trim();
						bool isPtrConversion = TextUtility.ContainsChar(returnType, '*') && !TextUtility.StartsWithOrdinal(returnType, "System::Func") && !TextUtility.StartsWithOrdinal(returnType, "System::Action");
						returnType = returnType.TrimEnd('*', ' ');
						editedLine = TextUtility.ReplaceAt(editedLine, funcPos, 1 + closeAnglePos - funcPos, "std::function<" + returnType + (isPtrConversion ? "*" : "") + "()>");
					}
					else
					{
						string parameters = "";
						for (int i2 = 0; i2 < parameterList.Length - 1; i2++)
						{
							if (i2 > 0)
							{
								parameters += ", ";
							}
							parameters += MemberConversion.ToCPlusParameterType(parameterList[i2].Trim());
						}
						// The last type argument is the return type: Func<A, B, R> becomes
						// std::function<R(A', B')> with each parameter passed through
						// ToCPlusParameterType.
						string returnType = parameterList[parameterList.Length - 1].Trim();
						bool isPtrConversion = TextUtility.ContainsChar(returnType, '*') && !TextUtility.StartsWithOrdinal(returnType, "System::Func") && !TextUtility.StartsWithOrdinal(returnType, "System::Action");
						returnType = returnType.TrimEnd('*', ' ');
						editedLine = TextUtility.ReplaceAt(editedLine, funcPos, 1 + closeAnglePos - funcPos, "std::function<" + returnType + (isPtrConversion ? "*" : "") + "(" + parameters + ")>");
					}
				}
			}
		}

		// Any Substring and IndexOf-family members still present are renamed to the std::wstring
		// members substr, find, rfind, find_first_of and find_last_of.
		editedLine = LineParser.ReplaceText(editedLine, ".Substring", ".substr", true, false, true);
		editedLine = LineParser.ReplaceText(editedLine, "->Substring", "->substr", true, false, true);
		editedLine = LineParser.ReplaceText(editedLine, ".IndexOf", ".find", true, false, true);
		editedLine = LineParser.ReplaceText(editedLine, "->IndexOf", "->find", true, false, true);
		editedLine = LineParser.ReplaceText(editedLine, ".LastIndexOf", ".rfind", true, false, true);
		editedLine = LineParser.ReplaceText(editedLine, "->LastIndexOf", "->rfind", true, false, true);
		editedLine = LineParser.ReplaceText(editedLine, ".IndexOfAny", ".find_first_of", true, false, true);
		editedLine = LineParser.ReplaceText(editedLine, "->IndexOfAny", "->find_first_of", true, false, true);
		editedLine = LineParser.ReplaceText(editedLine, ".LastIndexOfAny", ".find_last_of", true, false, true);
		editedLine = LineParser.ReplaceText(editedLine, "->LastIndexOfAny", "->find_last_of", true, false, true);

		// The invariant and culture-specific case conversions have no direct std::wstring
		// equivalent, so they are only reported.
		if (LineParser.FindOutsideStrings(editedLine, ".ToUpperInvariant()", 0, false, true) > -1 || LineParser.FindOutsideStrings(editedLine, "->ToUpperInvariant()", 0, false, true) > -1)
		{
			ConversionIssues.Increment(ConversionNotification.NoEquivalentToDotNetStringMethod);
		}

		if (LineParser.FindOutsideStrings(editedLine, ".ToLowerInvariant()", 0, false, true) > -1 || LineParser.FindOutsideStrings(editedLine, "->ToLowerInvariant()", 0, false, true) > -1)
		{
			ConversionIssues.Increment(ConversionNotification.NoEquivalentToDotNetStringMethod);
		}

		if (LineParser.FindOutsideStrings(editedLine, "ToUpper(System.Globalization.CultureInfo.InvariantCulture)", 0, false, true) > -1 || LineParser.FindOutsideStrings(editedLine, "ToUpper(CultureInfo.InvariantCulture)", 0, false, true) > -1)
		{
			ConversionIssues.Increment(ConversionNotification.NoEquivalentToDotNetStringMethod);
		}

		if (LineParser.FindOutsideStrings(editedLine, "ToLower(System.Globalization.CultureInfo.InvariantCulture)", 0, false, true) > -1 || LineParser.FindOutsideStrings(editedLine, "ToLower(CultureInfo.InvariantCulture)", 0, false, true) > -1)
		{
			ConversionIssues.Increment(ConversionNotification.NoEquivalentToDotNetStringMethod);
		}

		editedLine = LineParser.ReplaceKeyword(editedLine, "bool::FalseString", "\"False\"", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "bool::TrueString", "\"True\"", true, true);

		editedLine = LineParser.ReplaceKeyword(editedLine, "System::IntPtr::Zero", "0", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "IntPtr::Zero", "0", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "System::UIntPtr::Zero", "0", true, true);
		editedLine = LineParser.ReplaceKeyword(editedLine, "UIntPtr::Zero", "0", true, true);

		// C++ has no finalizer queue to suppress, so the statement is blanked and a notification
		// recorded.
		if (LineParser.IsTokenAt(editedLine, 0, "GC::SuppressFinalize", true, true, true))
		{
			editedLine = LineText.Blank(editedLine);
			ConversionIssues.Increment(ConversionNotification.NoGarbageCollector);
		}
	}

	/// <summary>
	/// Converts a call chained onto a call just rewritten, as in sb.Append(a).Append(b). If the
	/// closing parenthesis ends the line or is followed by ';' or ')', nothing is chained.
	/// Otherwise MethodCallContext.ConvertCall converts the rest with typeName as the type returned
	/// by the first call, and nextPos moves by as much as prefixPos moved.
	/// </summary>
	private static void ConvertChainedCall(ref string editedLine, string typeName, ref int prefixPos, ref int nextPos)
	{
		int openParenthPos = editedLine.IndexOf('(', nextPos);
		if (openParenthPos > -1)
		{
			int closeParenthPos = Brackets.GetCloseParenthPos(editedLine, openParenthPos);
			if (closeParenthPos > -1)
			{
				// The position just after the call is where a chained ".Method(" would begin.
				int afterCloseParenthPos = closeParenthPos + 1;
				if (afterCloseParenthPos == editedLine.Length || editedLine[afterCloseParenthPos] == ';' || editedLine[afterCloseParenthPos] == ')')
				{
					return;
				}
				int prevPos = prefixPos;
				MethodCallContext callContext = new MethodCallContext(typeName, TypeNames.GetShortName(typeName), "", "", false, false, false, false, new ParameterList(), false, false);
				int unusedPos = -1;
				MethodCallContext.ConvertCall(callContext, ref editedLine, ref prefixPos, ref afterCloseParenthPos, null, -1, ref unusedPos, null, null);
				// ConvertCall may insert or remove text before the call, so nextPos is shifted by
				// the same amount as prefixPos.
				nextPos = nextPos + (prefixPos - prevPos);
			}
		}
	}
}
