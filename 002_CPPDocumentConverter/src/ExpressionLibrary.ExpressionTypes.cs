/*
 * Infers a type name for an expression string during conversion between languages.
 * TryGetExpressionType trims the text and checks PrimitiveTypeCache and then SourceTypeCache or
 * DestinationTypeCache, chosen by permitFalse. It then strips unary operators and enclosing
 * parentheses and tries a fixed sequence of helpers, returning on the first that succeeds and
 * mostly recording the result in the chosen cache. The private classifier at the top maps literals
 * and well-known .NET constants and math calls to a PrimitiveType. TryGetMethodCallType,
 * TryGetTypeObjectType and TryGetArrayInitializerType handle method-call suffixes, type objects
 * and brace initializers. Cached answers for the same text stay fixed until ClearTypeCaches runs.
 */
using System;
using System.Collections.Generic;
using Generic = System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal static partial class ExpressionLibrary
{
	/// <summary>
	/// Classifies an expression as a PrimitiveType by trying checks in a fixed order: boolean,
	/// string, character, _g3545, _g2653._g2655, .NET pointer Zero fields, type-qualified constants
	/// or math calls, then Math and MathF members. None means no check matched. isQueryExpression
	/// reaches only the boolean check and _g3545.
	/// </summary>
	private static PrimitiveType Copyright_LorriVik_g3586(string expression, bool isQueryExpression)
	{
		if (IsBooleanExpression(expression, isQueryExpression))
			return PrimitiveType.Boolean;
		if (IsStringExpression(expression))
			return PrimitiveType.String;
		if (IsCharacterExpression(expression))
			return PrimitiveType.Char;
		PrimitiveType valueType = PrimitiveType.None;
		// valueType starts as None and is passed by ref; when _g3545 returns true its value is
		// returned as it stands, and the second out value is discarded.
		if (_g3545(expression, isQueryExpression, ref valueType, out PrimitiveType _))
			return valueType;
		PrimitiveType literalType;
		// When _g2653._g2655 succeeds but leaves literalType as None, the integer type is worked
		// out from the text by GetIntegerLiteralType instead.
		if (_g2653._g2655(expression, out literalType))
		{
			if (literalType != PrimitiveType.None)
				return literalType;
			return GetIntegerLiteralType(expression);
		}
		// IndexOf('.') > 0 needs a dot after the first character. Only the four exact pointer
		// spellings return here; any other text ending in .Zero falls through, for example to the
		// decimal spellings below.
		if (InvolvesDotNet && expression.IndexOf('.') > 0 && StringUtils.TrimmedEndsWith(expression, ".Zero"))
		{
			if (expression == "IntPtr.Zero" || expression == "System.IntPtr.Zero")
				return PrimitiveType.IntPtr;
			if (expression == "UIntPtr.Zero" || expression == "System.UIntPtr.Zero")
				return PrimitiveType.UIntPtr;
		}
		// Each spelling list is matched as a prefix followed by a dot. A method call only counts
		// when the text also ends with ')' and starts with spelling + "." + method + "(". For a
		// spelling S in DoubleSpellings and a method M in FloatingMathMethods, "S.M(x)" returns
		// Double.
		if (App.SourceIsCSharp || App.SourceIsVB)
		{
			if (expression.IndexOf('.') > -1)
			{
				// The lists are tried in this order, so a prefix that could match more than one
				// list takes the type of the first list that matches.
				foreach (string spelling in DoubleSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + "."))
					{
						if (expression == spelling + ".E" || expression == spelling + ".Pi")
							return PrimitiveType.Double;
						if (expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
						{
							foreach (string method in FloatingMathMethods)
							{
								if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
									return PrimitiveType.Double;
							}
						}
					}
				}
				foreach (string spelling in FloatSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + "."))
					{
						if (expression == spelling + ".E" || expression == spelling + ".Pi")
							return PrimitiveType.Float;
						if (expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
						{
							foreach (string method in FloatingMathMethods)
							{
								if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
									return PrimitiveType.Float;
							}
						}
					}
				}
				// Decimal also accepts the constants One, Zero and MinusOne, and its calls are
				// matched against DecimalMathMethods rather than the floating-point method list.
				foreach (string spelling in DecimalSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + "."))
					{
						if (expression == spelling + ".One" || expression == spelling + ".Zero" || expression == spelling + ".MinusOne")
							return PrimitiveType.Decimal;
						if (expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
						{
							foreach (string method in DecimalMathMethods)
							{
								if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
									return PrimitiveType.Decimal;
							}
						}
					}
				}
				// The integer lists accept only method calls, no constants. Signed types check
				// SignedIntegerMathMethods and the unsigned ones below check
				// UnsignedIntegerMathMethods.
				foreach (string spelling in SByteSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + ".") && expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
					{
						foreach (string method in SignedIntegerMathMethods)
						{
							if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
								return PrimitiveType.SByte;
						}
					}
				}
				foreach (string spelling in ShortSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + ".") && expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
					{
						foreach (string method in SignedIntegerMathMethods)
						{
							if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
								return PrimitiveType.Short;
						}
					}
				}
				foreach (string spelling in IntSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + ".") && expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
					{
						foreach (string method in SignedIntegerMathMethods)
						{
							if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
								return PrimitiveType.Int;
						}
					}
				}
				foreach (string spelling in LongSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + ".") && expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
					{
						foreach (string method in SignedIntegerMathMethods)
						{
							if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
								return PrimitiveType.Long;
						}
					}
				}
				foreach (string spelling in ByteSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + ".") && expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
					{
						foreach (string method in UnsignedIntegerMathMethods)
						{
							if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
								return PrimitiveType.Byte;
						}
					}
				}
				foreach (string spelling in UnsignedShortSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + ".") && expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
					{
						foreach (string method in UnsignedIntegerMathMethods)
						{
							if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
								return PrimitiveType.UnsignedShort;
						}
					}
				}
				foreach (string spelling in UnsignedIntSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + ".") && expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
					{
						foreach (string method in UnsignedIntegerMathMethods)
						{
							if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
								return PrimitiveType.UnsignedInt;
						}
					}
				}
				foreach (string spelling in UnsignedLongSpellings)
				{
					if (StringUtils.StartsWithString(expression, spelling + ".") && expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
					{
						foreach (string method in UnsignedIntegerMathMethods)
						{
							if (StringUtils.StartsWithString(expression, spelling + "." + method + "("))
								return PrimitiveType.UnsignedLong;
						}
					}
				}
			}
		}
		// Math and System.Math are handled only when InvolvesDotNet. E and PI give Double, and a
		// method listed in ArgumentTypedMathMethods takes the type of its first argument.
		if (InvolvesDotNet && expression.IndexOf('.') > -1)
		{
			if (StringUtils.StartsWithString(expression, "Math.") || StringUtils.StartsWithString(expression, "System.Math."))
			{
				if (expression == "Math.E" || expression == "System.Math.E" || expression == "Math.PI" || expression == "System.Math.PI")
					return PrimitiveType.Double;
				if (expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
				{
					foreach (string method in ArgumentTypedMathMethods)
					{
						if (StringUtils.StartsWithString(expression, "Math." + method + "(") || StringUtils.StartsWithString(expression, "System.Math." + method + "("))
						{
							int indexOfOpenParen = expression.IndexOf('(');
							// The call must span the whole expression. For "Math.X(a) + Math.X(b)"
							// the ')' matching the first '(' is at index 8, not the last index, so
							// nothing is returned here.
							int lastCloseParen = Brackets.FindClosingBracket(expression, indexOfOpenParen);
							if (lastCloseParen == expression.Length - 1)
							{
								string parameterList = Brackets.GetBracketContents(expression, indexOfOpenParen, lastCloseParen);
								// Only the first top-level argument is typed, by a recursive call
								// to GetPrimitiveTypeOfExpression; for "Math.X(a, 2.0)" the split
								// at top-level commas gives "a" first. Empty parentheses fall
								// through toward None.
								if (parameterList.Length > 0)
									return GetPrimitiveTypeOfExpression(StringUtils.SplitAtTopLevel(parameterList, ',', false)[0]);
							}
						}
					}
				}
			}
		}
		// MathF is also checked when converting to C#, not only for C# or VB sources. Sign and
		// ILogB give Int, SinCos gives None, and any other call ending in ')' is taken as Float
		// without checking the method name.
		if (App.SourceIsCSharp || App.SourceIsVB || App.ConvertToCSharp)
		{
			if (expression.IndexOf('.') > -1)
			{
				if (StringUtils.StartsWithString(expression, "MathF.") || StringUtils.StartsWithString(expression, "System.MathF."))
				{
					if (expression == "MathF.E" || expression == "System.MathF.E" || expression == "MathF.PI" || expression == "System.MathF.PI")
						return PrimitiveType.Float;
					if (expression.IndexOf('(') > -1 && expression[expression.Length - 1] == ')')
					{
						if ((StringUtils.StartsWithString(expression, "MathF.Sign(") || StringUtils.StartsWithString(expression, "System.MathF.Sign(")) || (StringUtils.StartsWithString(expression, "MathF.ILogB(") || StringUtils.StartsWithString(expression, "System.MathF.ILogB(")))
							return PrimitiveType.Int;
						if (StringUtils.StartsWithString(expression, "MathF.SinCos(") || StringUtils.StartsWithString(expression, "System.MathF.SinCos("))
							return PrimitiveType.None;
						return PrimitiveType.Float;
					}
				}
			}
		}
		return PrimitiveType.None;
	}

	/// <summary>
	/// Empties both per-language type caches. The _g3522 and _g3523 collections are cleared only
	/// for C# or VB sources, and PrimitiveTypeCache is left as it is.
	/// </summary>
	public static void ClearTypeCaches()
	{
		DestinationTypeCache.Clear();
		SourceTypeCache.Clear();
		if (App.SourceIsCSharp || App.SourceIsVB)
		{
			_g3522.Clear();
			_g3523.Clear();
		}
	}

	/// <summary>
	/// Returns a type split into a name, modifiers such as generic arguments, and a suffix such as
	/// array brackets, or false when nothing is found. permitFalse selects SourceTypeCache and,
	/// under ConvertFromJavaOrCSharp, source-language type names; otherwise DestinationTypeCache
	/// and destination names. permitNegation is only passed on to TryGetOperatorExpressionType.
	/// </summary>
	public static bool TryGetExpressionType(string expression, out string Copyright_LorriVik_p1, out string modifiers, out string suffix, bool permitNegation = false, bool permitFalse = false)
	{
		Copyright_LorriVik_p1 = "";
		modifiers = "";
		suffix = "";
		// Trimming before fullExpr is taken makes " x " and "x" share one cache key. Every cache
		// write below uses fullExpr, not the text left after stripping.
		expression = expression.Trim();
		if (expression.Length == 0)
			return false;
		string fullExpr = expression;
		SourceLanguage convertVal;
		if (App.ConvertFromJavaOrCSharp)
		{
			if (permitFalse)
				convertVal = App.SourceProgrammingLanguage;
			else
				convertVal = App.DestinationProgrammingLanguage;
		}
		else
		{
			convertVal = App.DestinationProgrammingLanguage;
			// Without App.ConvertFromJavaOrCSharp the second mapping set is not used, so a request for it fails at
			// once and caches nothing.
			if (permitFalse)
				return false;
		}
		bool foundOnlyInFirstDict_variableType = false;
		// A cached non-None PrimitiveType answers at once in the chosen language. A cached None
		// only sets a flag that skips the classifier later; the other lookups still run.
		if (PrimitiveTypeCache.TryGetValue(fullExpr, out PrimitiveType valueType))
		{
			if (valueType != PrimitiveType.None)
			{
				Copyright_LorriVik_p1 = GetTypeNameInLanguage(valueType, convertVal);
				return true;
			}
			foundOnlyInFirstDict_variableType = true;
		}
		Dictionary<string, _g355> specificLanguageMappingsDict;
		if (permitFalse)
			specificLanguageMappingsDict = SourceTypeCache;
		else
			specificLanguageMappingsDict = DestinationTypeCache;
		// A null entry records an earlier failure, so the same text fails again without repeating
		// the work.
		if (specificLanguageMappingsDict.TryGetValue(fullExpr, out _g355 specificLanguageMappingsData))
		{
			if (specificLanguageMappingsData == null)
				return false;
			Copyright_LorriVik_p1 = specificLanguageMappingsData.Copyright_LorriVik_g146;
			modifiers = specificLanguageMappingsData.Copyright_LorriVik_g356;
			suffix = specificLanguageMappingsData._g147;
			return true;
		}

		RemoveEnclosingParentheses(ref expression);
		if (expression.Length == 0)
			return false;
		// Caching null for the null keyword makes every later lookup of it fail at once.
		if (expression == TargetKeywords.NullKeyword)
		{
			specificLanguageMappingsDict.Add(fullExpr, null);
			return false;
		}

		// For C++ output, scope and arrow operators become dots so the dot-based checks below also
		// match; "a::b->c" becomes "a.b.c".
		if (App.DestinationIsCPlus)
			expression = expression.Replace("::", ".").Replace("->", ".");

		bool foundPrefixUnaryOp = false;
		bool foundSuffixUnaryOp;
		bool found_from = false; // for from clause in LINQ
		bool found_new_parentheses;
		PrimitiveType match_valueType;

		// A leading ! or ~ before one parenthesized group decides the type alone: "!(a && b)"
		// gives Boolean and "~(x)" gives Int. These results are returned without caching, and
		// indexOfOpenParen > 0 requires text before the group.
		if (StringUtils.TrimmedEndsWith(expression, ')'))
		{
			int indexOfOpenParen = Brackets.FindOpeningBracket(expression, expression.Length - 1);
			if (indexOfOpenParen > 0)
			{
				string isMaybeCall = expression.Substring(0, indexOfOpenParen).TrimEnd();
				if (isMaybeCall == "!")
				{
					Copyright_LorriVik_p1 = GetTypeNameInLanguage(PrimitiveType.Boolean, convertVal);
					return true;
				}
				else if (isMaybeCall == "~")
				{
					Copyright_LorriVik_p1 = GetTypeNameInLanguage(PrimitiveType.Int, convertVal);
					return true;
				}
			}
		}

		// ++ and -- are removed without setting foundPrefixUnaryOp, while a single +, - or ~ sets
		// it and drops enclosing parentheses, so "-(a)" is typed as "a". The flag later turns a
		// numeric result into Int unless the destination is VB.
		if (expression[0] == '+')
		{
			if (StringUtils.StartsWithString(expression, "++"))
				expression = expression.Substring(2).TrimStart();
			else
			{
				expression = expression.Substring(1).TrimStart();
				if (expression.Length == 0)
					return false;
				foundPrefixUnaryOp = true;
				RemoveEnclosingParentheses(ref expression);
			}
		}
		else if (expression[0] == '-')
		{
			if (StringUtils.StartsWithString(expression, "--"))
				expression = expression.Substring(2).TrimStart();
			else
			{
				expression = expression.Substring(1).TrimStart();
				if (expression.Length == 0)
					return false;
				foundPrefixUnaryOp = true;
				RemoveEnclosingParentheses(ref expression);
			}
		}
		else if (expression[0] == '~')
		{
			expression = expression.Substring(1).TrimStart();
			if (expression.Length == 0)
				return false;
			foundPrefixUnaryOp = true;
			RemoveEnclosingParentheses(ref expression);
		}
		else if (App.InvolvesVB && StringUtils.RegionMatches(expression, 0, "Not", false, false, true))
		{
			// Stripping Not leaves foundPrefixUnaryOp unset, so "Not x" keeps the type of x.
			expression = expression.Substring("Not".Length).TrimStart();
			RemoveEnclosingParentheses(ref expression);
			if (expression.Length == 0)
				return false;
		}
		else if (App.SourceIsCPlus)
		{
			// For C++ sources a leading * or & is removed and the operand is typed as it stands,
			// with no pointer or reference marker added.
			if (expression[0] == '*' || expression[0] == '&')
			{
				expression = expression.Substring(1).TrimStart();
				RemoveEnclosingParentheses(ref expression);
				if (expression.Length == 0)
					return false;
			}
		}

		// Postfix operators are not stripped when App.SourceIsVB is set. At the end only a prefix
		// operator then yields Int.
		if (App.SourceIsVB)
			foundSuffixUnaryOp = false;
		else if (StringUtils.TrimmedEndsWith(expression, "++"))
		{
			// TrimEnd removes every trailing '+', so "i++" becomes "i". foundSuffixUnaryOp only
			// matters in the Int fallback near the end.
			expression = expression.TrimEnd('+');
			if (expression.Length == 0)
				return false;
			foundSuffixUnaryOp = true;
		}
		else if (StringUtils.TrimmedEndsWith(expression, "--"))
		{
			expression = expression.TrimEnd('-');
			if (expression.Length == 0)
				return false;
			foundSuffixUnaryOp = true;
		}
		else
			foundSuffixUnaryOp = false;

		// default(T) with a non-empty argument is split into name, modifiers and suffix by
		// LineHelper.SplitType and returned without caching; an empty default() falls through.
		if (App.SourceIsCSharp || App.ConvertVBtoCSharp)
		{
			// handle default being used with arg
			if (expression.IndexOf('(') > -1 && StringUtils.StartsWithString(expression, "default("))
			{
				int indexOfOpenParen = expression.IndexOf('(');
				string args = Brackets.GetBracketContents(expression, indexOfOpenParen);
				if (args.Length > 0)
				{
					LineHelper.SplitType(args, out Copyright_LorriVik_p1, out modifiers, out suffix);
					return true;
				}
			}
		}

		// A construction type with no modifiers or suffix becomes Int after a prefix +, - or ~
		// when it is numeric, except for VB output; the adjusted result is what gets cached.
		if (TryGetConstructionType(expression, out Copyright_LorriVik_p1, out modifiers, out suffix))
		{
			if (!App.DestinationIsVB && modifiers.Length == 0 && suffix.Length == 0)
			{
				if (foundPrefixUnaryOp && IsNumericType(Copyright_LorriVik_p1))
					Copyright_LorriVik_p1 = GetTypeNameInLanguage(PrimitiveType.Int, convertVal);
			}
			specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, suffix));
			return true;
		}

		// new or VB New is typed from its declaration unless an object initializer brace follows
		// the keyword directly.
		if ((StringUtils.StartsWithString(expression, "new ") && !StringUtils.StartsWithString(expression, "new {")) || (App.DestinationIsVB && StringUtils.StartsWithString(expression, "New ") && !StringUtils.StartsWithString(expression, "New {")))
		{
			if (TryGetDeclarationType(expression, out Copyright_LorriVik_p1, out modifiers, out suffix))
			{
				specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, suffix));
				return true;
			}
		}

		// A C++ form Name(...) whose parentheses close at the end of the text, with Name a
		// primitive or registered type, is typed as Name itself; modifiers and suffix stay empty.
		if (App.InvolvesCPlus)
		{
			string potentialRegExpr = StringUtils.IdentifierAt(expression, 0);
			if (potentialRegExpr.Length > 0 && expression.Length > potentialRegExpr.Length && StringUtils.NextNonSpaceChar(expression, potentialRegExpr.Length) == '(')
			{
				int indexOfOpenParen = expression.IndexOf('(', potentialRegExpr.Length);
				if (Brackets.FindClosingBracket(expression, indexOfOpenParen) == expression.Length - 1)
				{
					if (IsPrimitiveOrRegisteredType(potentialRegExpr))
					{
						Copyright_LorriVik_p1 = potentialRegExpr;
						specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, suffix));
						return true;
					}
				}
			}
		}

		if (TryGetArrayInitializerType(expression, convertVal, out Copyright_LorriVik_p1, out modifiers, out suffix))
		{
			specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, suffix));
			return true;
		}

		// The VB If-call check runs only when the text contains a '('.
		if (App.InvolvesVB && expression.IndexOf('(') > -1)
		{
			if (TryGetIfCallType(expression, convertVal, out Copyright_LorriVik_p1, out modifiers, out suffix))
			{
				specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, suffix));
				return true;
			}
		}

		// Type objects are cached with no modifiers or suffix.
		if (TryGetTypeObjectType(expression, out Copyright_LorriVik_p1))
		{
			specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, "", ""));
			return true;
		}

		// found_new_parentheses is set when the text before the final parenthesized group, with
		// leading ! and spaces removed, equals what LineHelper.GetPrecedingExpression returns for
		// that '('. When set, the conditional and operator checks below are skipped.
		found_new_parentheses = false;
		if (StringUtils.TrimmedEndsWith(expression, ')'))
		{
			int indexOfOpenParen = Brackets.FindOpeningBracket(expression, expression.Length - 1);
			if (indexOfOpenParen > 0)
			{
				string isMaybeNewPart = expression.Substring(0, indexOfOpenParen).TrimEnd();
				if (isMaybeNewPart.Length > 0 && isMaybeNewPart.TrimStart(new char[] {'!', ' '}) == LineHelper.GetPrecedingExpression(expression, indexOfOpenParen, OperatorPrecedence.None))
					found_new_parentheses = true;
			}
		}

		// Query expressions start with from in C# or VB, or aggregate in VB. They skip the
		// conditional and operator checks, reach the classifier as query expressions, and are
		// later tried by TryGetQueryExpressionType.
		found_from = false;
		if (App.SourceIsVB)
			found_from = StringUtils.RegionMatches(expression, 0, "from ", false, false, false) || StringUtils.RegionMatches(expression, 0, "aggregate ", false, false, false);
		else if (App.SourceIsCSharp)
			found_from = StringUtils.StartsWithString(expression, "from ");

		// Any '?' leads here. Null coalescing is tried first for C# and VB sources, then the
		// conditional operator. If TryGetConditionalType reports lambda parameters, the text is
		// cached as a failure and false is returned without trying later steps.
		if (!found_from && !found_new_parentheses && expression.IndexOf('?') > -1)
		{
			if (App.SourceIsCSharp || App.SourceIsVB)
			{
				if (TryGetNullCoalescingType(expression, out Copyright_LorriVik_p1, out modifiers, out suffix))
				{
					specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, suffix));
					return true;
				}
			}
			if (TryGetConditionalType(expression, out Copyright_LorriVik_p1, out modifiers, out suffix, out bool lambdaParams))
			{
				specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, suffix));
				return true;
			}
			if (lambdaParams)
			{
				specificLanguageMappingsDict.Add(fullExpr, null);
				return false;
			}
		}

		// maybeArrayElementAccess starts true only when StringUtils.Find locates no '='.
		// TryGetOperatorExpressionType may change it by ref, and it gates the Int fallback near
		// the end.
		bool maybeArrayElementAccess = StringUtils.Find(expression, '=', 0) == -1;
		if (!found_from && !found_new_parentheses && TryGetOperatorExpressionType(expression, convertVal, ref maybeArrayElementAccess, out Copyright_LorriVik_p1, out modifiers, out suffix, permitNegation))
		{
			// Only the type name is cached here; the modifiers and suffix set by the operator
			// check go to the caller but are stored empty.
			specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, "", ""));
			return true;
		}

		// Skipped when PrimitiveTypeCache already cached None for this text. The steps after this block still
		// run.
		if (!foundOnlyInFirstDict_variableType)
		{
			// The classifier result goes to PrimitiveTypeCache, not the per-language cache. After
			// a single '-' on text that classifies as Double, both the answer and the cached value
			// are Int unless the destination is VB.
			match_valueType = Copyright_LorriVik_g3586(expression, found_from);
			if (match_valueType != PrimitiveType.None)
			{
				if (App.DestinationIsVB)
					Copyright_LorriVik_p1 = GetTypeNameInLanguage(match_valueType, convertVal);
				else if (foundPrefixUnaryOp && IsNumericType(match_valueType))
					Copyright_LorriVik_p1 = GetTypeNameInLanguage(PrimitiveType.Int, convertVal);
				else
					Copyright_LorriVik_p1 = GetTypeNameInLanguage(match_valueType, convertVal);
				if (!PrimitiveTypeCache.ContainsKey(fullExpr))
					PrimitiveTypeCache.Add(fullExpr, (!App.DestinationIsVB && foundPrefixUnaryOp && IsNumericType(match_valueType)) ? PrimitiveType.Int : match_valueType);
				return true;
			}

			// Caching None makes the next call with this text skip the classifier through
			// foundOnlyInFirstDict_variableType.
			if (!PrimitiveTypeCache.ContainsKey(fullExpr))
				PrimitiveTypeCache.Add(fullExpr, PrimitiveType.None);
		}

		if (App.SourceIsCSharp || App.SourceIsVB)
		{
			if (found_from && TryGetQueryExpressionType(expression, out Copyright_LorriVik_p1, out modifiers, out suffix))
			{
				specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, suffix));
				return true;
			}
		}

		// Method-call suffixes are not checked when converting to Java.
		if (!App.ConvertToJava && expression.IndexOf('.') > -1)
		{
			if (TryGetMethodCallType(expression, convertVal, out Copyright_LorriVik_p1, out modifiers, out suffix))
			{
				specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, suffix));
				return true;
			}
		}

		// Known variables are typed through TypeRegistry.Instance, with the same Int narrowing
		// after a prefix operator as construction types.
		if ((permitFalse && TypeRegistry.Instance.TryGetVariableType(expression, out Copyright_LorriVik_p1, out modifiers, out suffix)) || (!permitFalse && TypeRegistry.Instance.TryGetVariableType(expression, out Copyright_LorriVik_p1, out modifiers, out suffix)))
		{
			if (!App.DestinationIsVB && modifiers.Length == 0 && suffix.Length == 0)
			{
				if (foundPrefixUnaryOp && IsNumericType(Copyright_LorriVik_p1))
					Copyright_LorriVik_p1 = GetTypeNameInLanguage(PrimitiveType.Int, convertVal);
			}
			specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, suffix));
			return true;
		}

		if (CodeAnalysis.TryGetCastType(expression, out Copyright_LorriVik_p1, out modifiers, out suffix))
		{
			// The cast type's name and modifiers are cached with an empty suffix.
			specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, modifiers, ""));
			return true;
		}

		// VB data-table indexer access is typed by TryGetDataTableIndexerType and cached with no
		// modifiers or suffix.
		if (App.SourceIsVB && TryGetDataTableIndexerType(expression, convertVal, out string swiftEnumValue))
		{
			Copyright_LorriVik_p1 = swiftEnumValue;
			specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, "", ""));
			return true;
		}

		// Last guess for text with no '=': an increment, decrement or sign operator implies Int.
		// For VB sources only a prefix operator counts, since postfix operators were not stripped
		// there.
		if (maybeArrayElementAccess)
		{
			if ((App.SourceIsVB & foundPrefixUnaryOp) || (!App.SourceIsVB && (foundPrefixUnaryOp | foundSuffixUnaryOp)))
			{
				Copyright_LorriVik_p1 = GetTypeNameInLanguage(PrimitiveType.Int, convertVal);
				specificLanguageMappingsDict.Add(fullExpr, new _g355(Copyright_LorriVik_p1, "", ""));
				return true;
			}
		}

		// Literal types come last and, like the default(...) case, are returned without caching.
		match_valueType = GetLiteralType(expression);
		if (match_valueType != PrimitiveType.None)
		{
			if (App.DestinationIsVB)
				Copyright_LorriVik_p1 = GetTypeNameInLanguage(match_valueType, convertVal);
			else if (foundPrefixUnaryOp && IsNumericType(match_valueType))
				Copyright_LorriVik_p1 = GetTypeNameInLanguage(PrimitiveType.Int, convertVal);
			else
				Copyright_LorriVik_p1 = GetTypeNameInLanguage(match_valueType, convertVal);
			return true;
		}

		// Nothing matched, so a null entry makes later calls with the same text fail at once.
		specificLanguageMappingsDict.Add(fullExpr, null);
		return false;
	}

	/// <summary>
	/// Types a few calls by their trailing method name. Java toByteArray() and toCharArray() give
	/// byte[] and char[]; ToDictionary, ToList and ToArray give Dictionary, List or an object
	/// array, with object type arguments spelled for the destination.
	/// </summary>
	private static bool TryGetMethodCallType(string expression, SourceLanguage convertTo, out string typeName, out string typeModifier, out string arrayIndices)
	{
		typeName = "";
		typeModifier = "";
		arrayIndices = "";
		if (expression.IndexOf('.') > -1)
		{
			if (expression[expression.Length - 1] == ')')
			{
				if (App.SourceIsJava)
				{
					if (StringUtils.TrimmedEndsWith(expression, ".toByteArray()"))
					{
						typeName = "byte";
						arrayIndices = "[]";
						return true;
					}
					if (StringUtils.TrimmedEndsWith(expression, ".toCharArray()"))
					{
						typeName = "char";
						arrayIndices = "[]";
						return true;
					}
				}
				// indexOfDot is the '(' matching the last ')'. The text before it is the called
				// member, for example "items.ToList" for "items.ToList()", and it must equal the
				// expression preceding that '('.
				int indexOfDot = Brackets.FindOpeningBracket(expression, expression.Length - 1);
				if (indexOfDot > -1)
				{
					string methodCall = expression.Substring(0, indexOfDot).Trim();
					if (StringUtils.IsIdentifier(methodCall) || LineHelper.GetPrecedingExpression(expression, indexOfDot, OperatorPrecedence.None).Trim() == methodCall)
					{
						if (StringUtils.TrimmedEndsWith(methodCall, ".ToDictionary"))
						{
							typeName = "Dictionary";
							if (App.DestinationIsCSharp || App.DestinationIsPython)
								typeModifier = "<object, object>";
							else if (App.DestinationIsVB)
								typeModifier = "(Of Object, Object)";
							else
								typeModifier = "<Object, Object>";
							return true;
						}
						if (StringUtils.TrimmedEndsWith(methodCall, ".ToList"))
						{
							typeName = "List";
							if (App.DestinationIsCSharp || App.DestinationIsPython)
								typeModifier = "<object>";
							else if (App.DestinationIsVB)
								typeModifier = "(Of Object)";
							else
								typeModifier = "<Object>";
							return true;
						}
						if (StringUtils.TrimmedEndsWith(methodCall, ".ToArray"))
						{
							typeName = GetTypeNameInLanguage(PrimitiveType.Object, convertTo);
							if (App.DestinationIsVB)
								arrayIndices = "()";
							else
								arrayIndices = "[]";
							return true;
						}
					}
				}
			}
			else if (App.SourceIsVB) // when no final parentheses pair on the expression
			{
				// VB allows calling without parentheses, so "items.ToList" matches here. Type
				// arguments use C# spelling only when converting VB to C#, and ToArray always gets
				// "[]".
				if (StringUtils.TrimmedEndsWith(expression, ".ToDictionary"))
				{
					typeName = "Dictionary";
					if (App.ConvertVBtoCSharp)
						typeModifier = "<object, object>";
					else
						typeModifier = "<Object, Object>";
					return true;
				}
				if (StringUtils.TrimmedEndsWith(expression, ".ToList"))
				{
					typeName = "List";
					if (App.ConvertVBtoCSharp)
						typeModifier = "<object>";
					else
						typeModifier = "<Object>";
					return true;
				}
				if (StringUtils.TrimmedEndsWith(expression, ".ToArray"))
				{
					typeName = GetTypeNameInLanguage(PrimitiveType.Object, convertTo);
					arrayIndices = "[]";
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Recognizes expressions that yield a type object: VB x.GetType without parentheses, GetType()
	/// with no arguments in C# or VB, VB GetType(T) with one argument, C# typeof(T), Java .class
	/// and C++ typeid(...). Parenthesized forms must close exactly at the last character.
	/// </summary>
	private static bool TryGetTypeObjectType(string expression, out string typeName)
	{
		typeName = "";
		if (App.SourceIsVB && StringUtils.TrimmedEndsWith(expression, ".GetType"))
		{
			typeName = "System.Type";
			return true;
		}
		if (App.SourceIsCSharp || App.SourceIsVB)
		{
			if (StringUtils.TrimmedEndsWith(expression, ')'))
			{
				int indexOfDot = Brackets.FindOpeningBracket(expression, expression.Length - 1);
				// Only an empty argument list counts, so "obj.GetType()" matches but a call
				// passing arguments does not.
				if (indexOfDot > -1 && Brackets.GetBracketContents(expression, indexOfDot, expression.Length - 1).Length == 0)
				{
					string methodCall = expression.Substring(0, indexOfDot).Trim();
					if (StringUtils.TrimmedEndsWith(methodCall, ".GetType") || methodCall == "GetType")
					{
						typeName = "System.Type";
						return true;
					}
				}
			}
		}
		if (App.InvolvesVB && StringUtils.TrimmedEndsWith(expression, ')') && StringUtils.StartsWithString(expression, "GetType("))
		{
			int indexOfOpenParen = expression.IndexOf('(');
			int indexOfCloseParen = Brackets.FindClosingBracket(expression, indexOfOpenParen);
			if (indexOfCloseParen == expression.Length - 1)
			{
				string args = Brackets.GetBracketContents(expression, indexOfOpenParen, indexOfCloseParen);
				if (args.Length > 0 && StringUtils.SplitAtTopLevel(args, ',', false).Length == 1)
				{
					typeName = "System.Type";
					return true;
				}
			}
		}
		if (App.InvolvesCSharp && StringUtils.TrimmedEndsWith(expression, ')') && StringUtils.StartsWithString(expression, "typeof("))
		{
			int indexOfOpenParen = expression.IndexOf('(');
			if (Brackets.FindClosingBracket(expression, indexOfOpenParen) == expression.Length - 1)
			{
				typeName = "System.Type";
				return true;
			}
		}
		if (App.InvolvesJava && StringUtils.TrimmedEndsWith(expression, ".class"))
		{
			typeName = "java.lang.Class";
			return true;
		}
		if (App.DestinationIsCPlus && StringUtils.TrimmedEndsWith(expression, ')') && StringUtils.StartsWithString(expression, "typeid("))
		{
			int indexOfOpenParen = expression.IndexOf('(');
			if (Brackets.FindClosingBracket(expression, indexOfOpenParen) == expression.Length - 1)
			{
				typeName = "std::type_info";
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Types a brace initializer from its first element and appends one rank bracket. For "{{1, 2},
	/// {3, 4}}" two leading braces are counted, the contents "1, 2" of the inner brace are read,
	/// "1" is typed, and the suffix gains "[,]", or "(,)" for VB sources.
	/// </summary>
	private static bool TryGetArrayInitializerType(string expression, SourceLanguage convertTo, out string typeName, out string typeModifier, out string arrayIndices)
	{
		typeName = "";
		typeModifier = "";
		arrayIndices = "";
		if (expression[0] == '{' || (App.SourceIsCSharp && expression.IndexOf('[') > -1 && StringUtils.StartsWithString(StringUtils.Clean(expression), TargetKeywords.NewKeyword + "[")))
		{
			string argsMaybe;
			bool foundArraySearch = false;
			if (App.SourceIsCSharp)
			{
				// For C# new[...] forms the text after the matching ']' must start with '{'. If
				// that text also ends with ']', foundArraySearch keeps the element's suffix and
				// the rank bracket from being added.
				int indexOfOpenBracket = expression.IndexOf('[');
				if (indexOfOpenBracket > -1)
				{
					int indexOfCloseBracket = Brackets.FindClosingBracket(expression, indexOfOpenBracket);
					if (indexOfCloseBracket == -1)
						return false;
					argsMaybe = expression.Substring(indexOfCloseBracket + 1).TrimStart();
					if (!StringUtils.TrimmedStartsWith(argsMaybe, '{'))
						return false;
					foundArraySearch = StringUtils.TrimmedEndsWith(argsMaybe, ']');
				}
				else
					argsMaybe = expression;
			}
			else
				argsMaybe = expression;
			int openCurlyBracketIndex = 0, totalBracketsFound = 1;
			// Counting stops at the first non-space character that is not '{', so only leading
			// braces add rank.
			for (int i = 1; i < argsMaybe.Length; i++)
			{
				if (!char.IsWhiteSpace(argsMaybe[i]))
				{
					if (argsMaybe[i] != '{')
						break;
					openCurlyBracketIndex = i;
					totalBracketsFound++;
				}
			}
			string fullArg = Brackets.GetBracketContents(argsMaybe, openCurlyBracketIndex);
			if (fullArg.Length > 0)
			{
				string firstPart = StringUtils.SplitAtTopLevel(fullArg, ',', false)[0].Trim();
				// A VB anonymous object ("new With") as first element is not typed here, and the
				// method returns false.
				if (!App.SourceIsVB || !StringUtils.StartsWithString(firstPart, "new With"))
				{
					// App.WantsToStop ends the recursion early with false.
					if (App.WantsToStop)
						return false;
					string valueType, valueModifier, array_indices;
					// Element type is looked up recursively. This uses the default (first)
					// dictionary whatever permitFalse was, and falls back to Object when nothing matches.
					if (TryGetExpressionType(firstPart, out valueType, out valueModifier, out array_indices))
					{
						typeName = valueType;
						typeModifier = valueModifier;
						if (!foundArraySearch)
							arrayIndices = array_indices;
					}
					else
					{
						typeName = GetTypeNameInLanguage(PrimitiveType.Object, convertTo);
					}
					if (!foundArraySearch)
					{
						if (App.SourceIsVB)
							arrayIndices = arrayIndices + "(" + StringUtils.Repeat(totalBracketsFound - 1, ",") + ")";
						else
							arrayIndices = arrayIndices + "[" + StringUtils.Repeat(totalBracketsFound - 1, ",") + "]";
					}
					return true;
				}
			}
		}
		return false;
	}
}
