/*
 * Infers type names for source expressions: binary-operator expressions, query expressions, table
 * indexers and declarations, plus a public check of whether one numeric kind converts to another
 * without loss. Each Try method clears its out strings first and then reports the result as a type
 * name, a generic part and an array part. The helpers that look at sub-expressions pass operands,
 * query sources or initializer elements to ElvaLin_g3188 and then fold those results into one
 * answer. Static App flags pick per-target operator sets, keyword matching and output syntax, so
 * the same text can produce different results under different flags. ElvaLin_g3597 stands alone
 * and relies only on the declaration order of ElvaLin_g230.
 */
using System;
using System.Collections.Generic;
using System.Collections;

internal static partial class ElvaLin_g3505
{
	/// <summary>
	/// Infers a type for an expression built from binary operators by splitting it on each operator
	/// in turn and combining operand types. Returns false when no operator yields a type; on
	/// success typeName is already mapped for target via ElvaLin_g3582, except where an operand's
	/// own type is passed through unchanged.
	/// </summary>
	private static bool TryGetOperatorExpressionType(string expression, ElvaLin_g233 target, ref bool bSimple, out string typeName, out string genericPart, out string arrayPart, bool bDeep)
	{
		typeName = "";
		genericPart = "";
		arrayPart = "";

		// Every character of ElvaLin_g3594 found after index 0 is dropped when ElvaLin_g3140
		// reports *, +, - or / for the position before it, so a sign right after an arithmetic
		// operator does not become a split point below.
		foreach (char cOperator in ElvaLin_g3594)
		{
			int i = -1;
			// The loop condition is "> 0", so a match at index 0 ends the search and is never
			// removed. After a Remove, the search resumes from the character after the removal
			// point.
			while ((i = expression.IndexOf(cOperator, i + 1)) > 0)
			{
				switch (ElvaLin_g3076.ElvaLin_g3140(expression, i - 1))
				{
					case '*':
					case '+':
					case '-':
					case '/':
						expression = expression.Remove(i, 1);
						break;
				}
			}
		}

		if (App.ElvaLin_g39 && expression.Length > 2 && ElvaLin_g3044.ElvaLin_g3048(expression, "&H"))
		{
			typeName = ElvaLin_g3582(ElvaLin_g230.Int, target);
			return true;
		}

		// The && and || checks run before the arithmetic split, so an expression such as a + b &&
		// c gives Boolean instead of being split on '+'. A match for which ElvaLin_g200 returns
		// true for the Round kind is ignored.
		int iLogicalAnd = ElvaLin_g3076.ElvaLin_g3122(expression, "&&", 0, false, true);
		if (iLogicalAnd > -1 && !ElvaLin_g181.ElvaLin_g200(expression, iLogicalAnd, ElvaLin_g179.Round))
		{
			typeName = ElvaLin_g3582(ElvaLin_g230.Boolean, target);
			return true;
		}

		int iLogicalOr = ElvaLin_g3076.ElvaLin_g3122(expression, "||", 0, false, true);
		if (iLogicalOr > -1 && !ElvaLin_g181.ElvaLin_g200(expression, iLogicalOr, ElvaLin_g179.Round))
		{
			typeName = ElvaLin_g3582(ElvaLin_g230.Boolean, target);
			return true;
		}

		char[] arrOperators;
		// Operators are tried in array order, and the first one that splits the expression into
		// operands that produce a type decides the result. The flag groups differ only in where
		// '\\' and '&', '|', '^', '%' sit in that order.
		if (App.ElvaLin_g23 || App.ElvaLin_g24 || App.ElvaLin_g26)
			arrOperators = new char[] {'-', '+', '/', '|', '^', '%', '*', '&'};
		else if (App.ElvaLin_g25)
			arrOperators = new char[] {'-', '+', '/', '\\', '|', '^', '%', '*', '&'};
		else if (App.ElvaLin_g22 || App.ElvaLin_g29)
			arrOperators = new char[] {'-', '+', '/', '\\', '*', '&', '|', '^', '%'};
		else
			arrOperators = new char[] {'-', '+', '/', '*', '&', '|', '^', '%'};

		foreach (char cOperator in arrOperators)
		{
			// Requiring an index above 0 means a leading unary minus alone never triggers a split
			// on '-'.
			if (expression.IndexOf(cOperator) > 0)
			{
				string[] arrStrings = ElvaLin_g3076.ElvaLin_g3121(expression, cOperator, false);
				if (arrStrings.Length > 1)
				{
					// When any part after the first begins with '>' (checked by ElvaLin_g3100),
					// the '-' belongs to an arrow, and the next operator is tried instead.
					if (cOperator == '-')
					{
						// Check if - is part of the -> token.
						bool bMinusArrow = false;
						for (int i = 1; i < arrStrings.Length; i++)
						{
							if (ElvaLin_g3076.ElvaLin_g3100(arrStrings[i], 0, '>', true))
							{
								bMinusArrow = true;
								break;
							}
						}
						if (bMinusArrow)
							continue;
					}

					// bSimple is cleared as soon as a real split happens, even if no type is
					// produced later and the method returns false.
					bSimple = false;
					bool bEmptyOperand = false;
					for (int i = 0; i < arrStrings.Length; i++)
						if (arrStrings[i].Trim().Length == 0)
						{
							bEmptyOperand = true;
							break;
						}

					// Under ElvaLin_g39, a two-part '&' split where one side is blank gives Int at
					// once, before any operand is resolved.
					if (bEmptyOperand && App.ElvaLin_g39 && cOperator == '&' && arrStrings.Length == 2)
					{
						typeName = ElvaLin_g3582(ElvaLin_g230.Int, target);
						return true;
					}

					// &, | and ^ are grouped here because they still give Int when some operand
					// cannot be resolved, whereas other operators give up on the whole expression.
					bool bOR = false;
					if (cOperator == '&' || cOperator == '|')
						bOR = true;
					else if (cOperator == '^')
						bOR = true;

					bool bDivision = false;
					if (cOperator == '/')
						bDivision = true;

					bool bUnresolved = false;
					bool bDouble = false;
					bool bFloat = false;
					bool bDecimal = false;
					bool bUnsignedLong = false;
					bool bSmallInteger = false;
					int iChar = 0;
					ElvaLin_g230 IntegerType = ElvaLin_g230.None;
					// Each operand sets flags or counters and continues. An operand that fits no
					// numeric or char case ends the loop, either by returning its own type name or
					// by marking the expression unresolved.
					for (int i = 0; i < arrStrings.Length; i++)
					{
						// ElvaLin_g83 aborts the whole inference between operands, returning
						// false with whatever partial outputs the last operand set.
						if (App.ElvaLin_g83)
							return false;

						// Deep resolution is passed through only when ElvaLin_g48 is set;
						// otherwise each operand is resolved shallowly.
						if ((App.ElvaLin_g48 && ElvaLin_g3188(arrStrings[i].Trim(), out typeName, out genericPart, out arrayPart, bDeep, false)) || (!App.ElvaLin_g48 && ElvaLin_g3188(arrStrings[i].Trim(), out typeName, out genericPart, out arrayPart, false, false)))
						{
							// Operands with a generic or array part skip classification and go
							// straight to unresolved.
							if (genericPart.Length == 0 && arrayPart.Length == 0)
							{
								ElvaLin_g230 operandType = ElvaLin_g3576(typeName);
								if (operandType == ElvaLin_g230.String)
								{
									// String concatenation: the operand's own type name is
									// returned as the result, without mapping through
									// ElvaLin_g3582.
									if (cOperator == '+' || cOperator == '&')
									{
										return true;
									}
								}
								// A Boolean operand returns at once with its own type name,
								// unmapped, whatever the other operands are.
								if (operandType == ElvaLin_g230.Boolean)
									return true;
								else if (operandType == ElvaLin_g230.Double)
								{
									bDouble = true;
									continue;
								}
								else if (operandType == ElvaLin_g230.Float)
								{
									bFloat = true;
									continue;
								}
								else if (operandType == ElvaLin_g230.Decimal)
								{
									bDecimal = true;
									continue;
								}
								else if (ElvaLin_g3562(operandType))
								{
									// An integer operand that follows a Double or Float is skipped
									// without updating IntegerType. One that comes before them is
									// still recorded, but Double and Float win in the final checks
									// anyway.
									if (bDouble || bFloat)
										continue;
									ElvaLin_g3558(operandType, ref IntegerType);
									// This range test relies on the declaration order of
									// ElvaLin_g230, so Byte through Short count as small integers.
									if ((operandType >= ElvaLin_g230.Byte && operandType <= ElvaLin_g230.Short) || operandType == ElvaLin_g230.SByte)
										bSmallInteger = true;
									else if (operandType == ElvaLin_g230.UnsignedLong)
										bUnsignedLong = true;
									continue;
								}
								else if (operandType == ElvaLin_g230.Char)
								{
									// Under ElvaLin_g35 any Char operand turns the expression
									// into String; otherwise chars are only counted, so an
									// all-char expression can become Int below.
									if (App.ElvaLin_g35)
									{
										typeName = ElvaLin_g3582(ElvaLin_g230.String, target);
										return true;
									}
									iChar++;
									continue;
								}

								// A String operand whose operator is neither '+' nor '&' also
								// reaches this point. Its own name is returned only when no
								// floating-point or integer operand came before it, and outside
								// ElvaLin_g35 only when no char came before it either.
								if (App.ElvaLin_g35)
								{
									if (!(bDouble || bFloat || bDecimal) && IntegerType == ElvaLin_g230.None)
									{
										return true;
									}
								}
								else if (iChar == 0 && !(bDouble || bFloat || bDecimal) && IntegerType == ElvaLin_g230.None)
									return true;

								bUnresolved = true;
								break;
							}

							bUnresolved = true;
							break;
						}

						bUnresolved = true;
						break;
					}

					// An unresolved operand still gives Double if Double was seen. Otherwise only
					// the bitwise operators fall back to Int, and any other operator breaks out of
					// the operator loop, so the method returns false.
					if (bUnresolved)
					{
						if (bDouble)
						{
							typeName = ElvaLin_g3582(ElvaLin_g230.Double, target);
							return true;
						}
						if (!bOR)
							break;
						typeName = ElvaLin_g3582(ElvaLin_g230.Int, target);
						return true;
					}

					// Precedence once all operands are classified: Double, then Float, then
					// Decimal, then the two ElvaLin_g35 special cases, then the combined integer
					// kind, then all-char.
					if (bDouble)
					{
						typeName = ElvaLin_g3582(ElvaLin_g230.Double, target);
						return true;
					}
					else if (bFloat)
					{
						typeName = ElvaLin_g3582(ElvaLin_g230.Float, target);
						return true;
					}
					else if (bDecimal)
					{
						typeName = ElvaLin_g3582(ElvaLin_g230.Decimal, target);
						return true;
					}
					else if (App.ElvaLin_g35 && bDivision && IntegerType != ElvaLin_g230.None)
					{
						typeName = ElvaLin_g3582(ElvaLin_g230.Double, target);
						return true;
					}
					else if (App.ElvaLin_g35 && bUnsignedLong && bSmallInteger)
					{
						typeName = ElvaLin_g3582(ElvaLin_g230.Decimal, target);
						return true;
					}
					else if (IntegerType != ElvaLin_g230.None)
					{
						typeName = ElvaLin_g3582(IntegerType, target);
						return true;
					}
					else if (!App.ElvaLin_g35 && iChar == arrStrings.Length)
					{
						typeName = ElvaLin_g3582(ElvaLin_g230.Int, target);
						return true;
					}
				}
			}
		}

		return false;
	}


	private static bool TryGetQueryExpressionType(string expression, out string typeName, out string genericPart, out string arrayPart)
	{
		typeName = "";
		genericPart = "";
		arrayPart = "";

		int iKeyword;
		// The only difference between the two "group" searches is the last argument to
		// ElvaLin_g3123, chosen by ElvaLin_g35.
		if (App.ElvaLin_g35)
			iKeyword = ElvaLin_g3076.ElvaLin_g3123(expression, "group", 0, false);
		else
			iKeyword = ElvaLin_g3076.ElvaLin_g3123(expression, "group", 0, true);

		// A trailing '}' (anonymous projection) or a "group" keyword not followed by '.' gives an
		// element type that cannot be named, so a generic IEnumerable of unknown is returned only
		// for the ElvaLin_g39 and ElvaLin_g42 targets; other targets get false.
		if (ElvaLin_g3044.ElvaLin_g3047(expression, '}') || (iKeyword > -1 && iKeyword + "group".Length < expression.Length && expression[iKeyword + "group".Length] != '.'))
		{
			if (App.ElvaLin_g39)
			{
				typeName = "System.Collections.Generic.IEnumerable";
				genericPart = "(Of unknown)";
				return true;
			}
			else if (App.ElvaLin_g42)
			{
				typeName = "System.Collections.Generic.IEnumerable";
				genericPart = "<unknown>";
				return true;
			}
			return false;
		}

		// A parenthesized query is recognized only when the text does not also start with plain
		// "from" and it ends with ')', which suggests a method applied to the parenthesized query.
		bool bFrom = ElvaLin_g3076.ElvaLin_g3100(expression, 0, "from", false, false, !App.ElvaLin_g35);
		bool bParenthesizedFrom = !bFrom && ElvaLin_g3076.ElvaLin_g3100(expression, 0, "(from", false, false, !App.ElvaLin_g35) && ElvaLin_g3044.ElvaLin_g3047(expression, ')');
		bool bAsParallel = false;
		bool bAsQueryable = false;
		bool bReadOnly = false;
		bool bToArray = false;
		bool bToList = false;

		if (bParenthesizedFrom)
		{
			bool bOuterLinq = false;
			int iParen = ElvaLin_g181.ElvaLin_g189(expression, expression.Length - 1);
			if (iParen > -1)
			{
				// The name just before the final opening parenthesis decides the result. Count,
				// LongCount and the Boolean-returning methods return at once through
				// ElvaLin_g3581, which takes no target. Names that keep the sequence shape only
				// break. Any name not listed returns false.
				string sMethod = ElvaLin_g2356.ElvaLin_g2362(expression, iParen - 1);
				if (sMethod.Length > 0)
				{
					switch (sMethod)
					{
						case "Count":
							typeName = ElvaLin_g3581(ElvaLin_g230.Int);
							return true;
						case "LongCount":
							typeName = ElvaLin_g3581(ElvaLin_g230.Long);
							return true;
						case "All":
						case "Any":
						case "Contains":
						case "Equals":
						case "SequenceEqual":
							typeName = ElvaLin_g3581(ElvaLin_g230.Boolean);
							return true;
						case "AsParallel":
							bAsParallel = true;
							break;
						case "AsQueryable":
							bAsQueryable = true;
							break;
						case "Aggregate":
						case "ElementAt":
						case "ElementAtOrDefault":
						case "FirstOrDefault":
						case "Last":
						case "LastOrDefault":
						case "Max":
						case "Min":
						case "Single":
						case "SingleOrDefault":
							bReadOnly = true;
							break;
						case "ToArray":
							bToArray = true;
							break;
						case "ToList":
							bToList = true;
							break;
						case "AsEnumerable":
						case "Concat":
						case "DefaultIfEmpty":
						case "Distinct":
						case "Except":
						case "Intersect":
						case "Reverse":
						case "Skip":
						case "SkipWhile":
						case "Take":
						case "TakeWhile":
						case "Union":
						case "Where":
							break;
						default:
							return false;
					}

					// The expression is replaced by what ElvaLin_g187 returns from index 0. Only a
					// non-empty result lets parsing continue as a query; otherwise
					// bParenthesizedFrom is cleared below.
					expression = ElvaLin_g181.ElvaLin_g187(expression, 0);
					if (expression.Length > 0)
						bOuterLinq = true;
				}
			}
			if (!bOuterLinq)
				bParenthesizedFrom = false;
		}

		if (bFrom || bParenthesizedFrom)
		{
			// iIn is 4, the length of the keyword, so the range variable is read starting right
			// after it.
			int iIn = "From".Length;
			string sVariable = ElvaLin_g2356.ElvaLin_g2366(expression, iIn);
			if (sVariable.Length > 0)
			{
				// The index just past the range variable is where the search for the "in" keyword
				// starts, so a variable name that contains "in" is not matched.
				int iClosingParenIndex = ElvaLin_g3044.ElvaLin_g3053(expression, sVariable, iIn) + sVariable.Length;

				int iInKeywordIndex;
				if (App.ElvaLin_g35)
					iInKeywordIndex = ElvaLin_g3076.ElvaLin_g3123(expression, "In", iClosingParenIndex, true);
				else
					iInKeywordIndex = ElvaLin_g3076.ElvaLin_g3123(expression, "in", iClosingParenIndex, true);

				if (iInKeywordIndex > -1)
				{
					// "In".Length is 2, so the source expression starts right after the keyword.
					int iExpressionStartIndex = iInKeywordIndex + "In".Length;
					string elementType;
					string varType;
					string arraySuffix;
					// The out order maps the source's type name into elementType, its generic part
					// into varType and its array part into arraySuffix.
					if (ElvaLin_g3188(ElvaLin_g3245.ElvaLin_g3310(expression, iExpressionStartIndex, ElvaLin_g3243.None), out elementType, out varType, out arraySuffix, false, false))
					{
						// An array source becomes IEnumerable of its element type, written in the
						// generic syntax chosen by ElvaLin_g39.
						if (arraySuffix.Length > 0) // IEnumerable
						{
							typeName = "System.Collections.Generic.IEnumerable";
							if (App.ElvaLin_g39)
								genericPart = "(Of " + elementType + ")";
							else
								genericPart = "<" + elementType + ">";
							return true;
						}

						// A generic source is shaped by the outer method flags: single-element
						// methods and ToArray take the element from varType through ElvaLin_g2303,
						// and ToList, AsParallel and AsQueryable each pick their own container. A
						// source with neither a generic nor an array part falls through to false.
						if (varType.Length > 0)
						{
							if (bReadOnly)
								typeName = ElvaLin_g2288.ElvaLin_g2303(varType);
							else if (bToArray)
							{
								typeName = ElvaLin_g2288.ElvaLin_g2303(varType);
								if (App.ElvaLin_g39)
									arrayPart = "()";
								else
									arrayPart = "[]";
							}
							else if (bToList)
							{
								typeName = "System.Collections.Generic.List";
								genericPart = varType;
							}
							else if (bAsParallel)
							{
								typeName = "System.Linq.ParallelQuery";
								genericPart = varType;
							}
							else if (bAsQueryable)
							{
								typeName = "System.Linq.IQueryable";
								genericPart = varType;
							}
							else
							{
								typeName = "System.Collections.Generic.IEnumerable";
								genericPart = varType;
							}
							return true;
						}
					}
					else
					{
						// An unresolved source still yields IEnumerable of unknown, but only for
						// these two targets. Here ElvaLin_g42 is checked first, the reverse of the
						// order used at the top.
						if (App.ElvaLin_g42)
						{
							typeName = "System.Collections.Generic.IEnumerable";
							genericPart = "<unknown>";
							return true;
						}
						else if (App.ElvaLin_g39)
						{
							typeName = "System.Collections.Generic.IEnumerable";
							genericPart = "(Of unknown)";
							return true;
						}
					}
				}
			}
		}

		return false;
	}


	/// <summary>
	/// Returns false when converting sourceType to targetType may lose data or sign, true
	/// otherwise. The range checks rely on the declaration order of ElvaLin_g230 members;
	/// reordering that enum changes these results.
	/// </summary>
	public static bool ElvaLin_g3597(ElvaLin_g230 sourceType, ElvaLin_g230 targetType)
	{
		// When the ElvaLin_g3572/ElvaLin_g3571 pair matches, the result is false before any
		// per-target rule is checked.
		if (ElvaLin_g3572(sourceType) && ElvaLin_g3571(targetType))
		{
			return false;
		}
		else if (targetType == ElvaLin_g230.SByte)
		{
			if ((sourceType >= ElvaLin_g230.Byte && sourceType <= ElvaLin_g230.Int) || (sourceType >= ElvaLin_g230.UnsignedChar && sourceType <= ElvaLin_g230.UnsignedShort))
				return false;
		}
		else if (targetType == ElvaLin_g230.Byte)
		{
			if (sourceType >= ElvaLin_g230.UnsignedChar && sourceType <= ElvaLin_g230.UnsignedShort)
				return false;
		}
		else if (targetType == ElvaLin_g230.Short)
		{
			if ((sourceType >= ElvaLin_g230.Byte && sourceType <= ElvaLin_g230.SignedChar) || (sourceType >= ElvaLin_g230.UnsignedChar && sourceType <= ElvaLin_g230.UnsignedShort))
				return false;
		}
		else if (targetType == ElvaLin_g230.UnsignedShort)
		{
			if (sourceType >= ElvaLin_g230.UnsignedChar && sourceType <= ElvaLin_g230.Char16)
				return false;
		}
		else if (targetType == ElvaLin_g230.Int)
		{
			// For example, Long to Int returns false, while Short to Int reaches the final return
			// and gives true. Any target without its own branch is always true unless the first
			// check matched.
			if (sourceType == ElvaLin_g230.Long || (sourceType >= ElvaLin_g230.UnsignedChar && sourceType <= ElvaLin_g230.Char16))
				return false;
		}
		else if (targetType == ElvaLin_g230.UnsignedInt)
		{
			if (sourceType == ElvaLin_g230.UnsignedLong)
				return false;
		}
		else if (targetType == ElvaLin_g230.Long)
		{
			if (sourceType == ElvaLin_g230.UnsignedLong)
				return false;
		}

		return true;
	}


	private static bool TryGetDataTableIndexerType(string expression, ElvaLin_g233 target, out string typeName)
	{
		typeName = "";
		// Square brackets are rewritten as parentheses so that t[0] and t(0) are parsed the same
		// way.
		expression = expression.Replace('[', '(').Replace(']', ')');
		if (expression[expression.Length - 1] == ')')
		{
			int iParen = ElvaLin_g181.ElvaLin_g194(expression, expression.Length - 1);
			if (iParen == -1)
				return false;
			// sIndexed is everything before the final index group. For t[0], sIndexed is t. For
			// t.Rows[0][1], it is t.Rows(0), which ends with ')' and takes the two-level branch.
			string sIndexed = expression.Substring(0, iParen);
			if (sIndexed.Length > 0)
			{
				// The two-level branch strips the inner index group and then a trailing .Rows or
				// .AsEnumerable().ElementAtOrDefault, so t.Rows(0)(1) is checked with varValue t.
				if (ElvaLin_g3044.ElvaLin_g3047(sIndexed, ')') || ElvaLin_g3044.ElvaLin_g3050(sIndexed, ").Item"))
				{
					int iParen2 = sIndexed.LastIndexOf(')');
					int iParen3 = ElvaLin_g181.ElvaLin_g194(sIndexed, iParen2);
					if (iParen3 == -1)
						return false;

					string sCollection = sIndexed.Substring(0, iParen3);
					string varValue;
					if (ElvaLin_g3044.ElvaLin_g3050(sCollection, ".Rows"))
						varValue = sCollection.Substring(0, sCollection.Length - ".Rows".Length);
					else if (ElvaLin_g3044.ElvaLin_g3050(sCollection, ".AsEnumerable().ElementAtOrDefault"))
						varValue = sCollection.Substring(0, sCollection.Length - ".AsEnumerable().ElementAtOrDefault".Length);
					else
						varValue = sCollection;

					string varType = ElvaLin_g3186(varValue, true);
					// ElvaLin_g3186 may return either the short or the qualified table name, so
					// both are accepted. A cell of a table maps to Object for target.
					if (varType == "DataTable" || varType == "System.Data.DataTable")
					{
						typeName = ElvaLin_g3582(ElvaLin_g230.Object, target);
						return true;
					}
				}
				else
				{
					// Primitive Indexer.
					string varType = ElvaLin_g3186(sIndexed, true);
					if (varType == "DataTable" || varType == "System.Data.DataTable")
					{
						// Indexing a table directly gives a row, returned as a fixed qualified
						// name without target mapping.
						typeName = "System.Data.DataRow";
						return true;
					}
				}
			}
		}
		return false;
	}


	private static bool TryGetDeclarationType(string declaration, out string typeName, out string genericPart, out string arrayPart)
	{
		genericPart = "";
		arrayPart = "";
		// If the declaration contains no space, IndexOf returns -1 and the type name is read from
		// index 0.
		int iDeclareDecodeOrLoop = declaration.IndexOf(' ');

		typeName = ElvaLin_g2356.ElvaLin_g2366(declaration, iDeclareDecodeOrLoop + 1);

		// An empty type name is only accepted when ElvaLin_g38 is set, where the type may be
		// inferred from an array initializer below.
		if (typeName.Length == 0 && !App.ElvaLin_g38)
			return false;

		// i starts just past the type name, and the loop reads the generic part, then the array
		// part or constructor parentheses, in that order.
		int iClosingParen = ElvaLin_g3044.ElvaLin_g3053(declaration, typeName, iDeclareDecodeOrLoop) + typeName.Length;
		int i = iClosingParen;
		if (i < declaration.Length)
		{
			char cFirst = ElvaLin_g3076.ElvaLin_g3138(declaration, i);
			if (cFirst == '<')
			{
				int iOpeningGenericParen = declaration.IndexOf('<', i);
				int iClosingGenericParen = ElvaLin_g181.ElvaLin_g211(declaration, iOpeningGenericParen);
				if (iClosingGenericParen == -1)
					return false;
				genericPart = declaration.Substring(iOpeningGenericParen, 1 + iClosingGenericParen - iOpeningGenericParen);
				// A generic part that ends the declaration returns at once, with no array part.
				if (iClosingGenericParen + 1 == declaration.Length)
					return true;
				i = iClosingGenericParen + 1;
				cFirst = ElvaLin_g3076.ElvaLin_g3138(declaration, i);
			}
			else if (App.ElvaLin_g54 && cFirst == '(')
			{
				// Under ElvaLin_g54, a parenthesized "(Of " list is taken as the generic part and
				// follows the same end-of-text rule as the angle-bracket form.
				if (ElvaLin_g3076.ElvaLin_g3100(declaration, iClosingParen, "(Of ", true, true, true))
				{
					int iOpeningGenericParen = declaration.IndexOf('(', iClosingParen);
					int iClosingGenericParen = ElvaLin_g181.ElvaLin_g189(declaration, iOpeningGenericParen);
					if (iClosingGenericParen == -1)
						return false;
					genericPart = declaration.Substring(iOpeningGenericParen, 1 + iClosingGenericParen - iOpeningGenericParen);
					if (iClosingGenericParen + 1 == declaration.Length)
						return true;
					i = iClosingGenericParen + 1;
					cFirst = ElvaLin_g3076.ElvaLin_g3138(declaration, i);
				}
			}

			if (cFirst == '[')
			{
				int iArrayOpenSquare = declaration.IndexOf('[', i);
				int iArrayClosingSquare = ElvaLin_g181.ElvaLin_g209(declaration, iArrayOpenSquare);
				if (iArrayClosingSquare > -1)
				{
					// An initialized array followed by another '[' is element access rather than a
					// declaration, so false is returned.
					if (iArrayClosingSquare + 1 < declaration.Length && ElvaLin_g3076.ElvaLin_g3138(declaration, iArrayClosingSquare + 1) == '{')
					{
						int iArray2ndOpenCurly = declaration.IndexOf('{', iArrayClosingSquare + 1);
						int iArray2ndClosingCurly = ElvaLin_g181.ElvaLin_g189(declaration, iArray2ndOpenCurly);
						if (iArray2ndClosingCurly == -1)
							return false;
						if (ElvaLin_g3076.ElvaLin_g3138(declaration, iArray2ndClosingCurly + 1) == '[')
							return false;
					}

					string sBrackets = declaration.Substring(iArrayOpenSquare, 1 + iArrayClosingSquare - iArrayOpenSquare);
					arrayPart = ElvaLin_g3076.ElvaLin_g3111(sBrackets, "[],");
					// With no type name under ElvaLin_g38, the type comes from the first element
					// of the initializer, split on commas. The Boolean result of ElvaLin_g3188 is
					// not checked, and true is returned.
					if (App.ElvaLin_g38 && typeName.Length == 0)
					{
						if (iArrayClosingSquare + 1 < declaration.Length && ElvaLin_g3076.ElvaLin_g3138(declaration, iArrayClosingSquare + 1) == '{')
						{
							int iArray2Start = declaration.IndexOf('{', iArrayClosingSquare + 1);
							string sInitializerList = ElvaLin_g181.ElvaLin_g187(declaration, iArray2Start);
							if (sInitializerList.Length > 0)
							{
								string sElementGeneric;
								string sElementArray;
								ElvaLin_g3188(ElvaLin_g3076.ElvaLin_g3121(sInitializerList, ',', false)[0].Trim(), out typeName, out sElementGeneric, out sElementArray, false, false);
								return true;
							}
							return false;
						}
						else
							return false;
					}
				}
			}
			else if (cFirst == '(')
			{
				int iParenOpenParen = declaration.IndexOf('(', i);
				int iParenClosingParen = ElvaLin_g181.ElvaLin_g209(declaration, iParenOpenParen);
				if (iParenClosingParen > -1)
				{
					if (iParenClosingParen == declaration.Length - 1)
					{
						return true; // int(x);
					}

					if (ElvaLin_g3076.ElvaLin_g3138(declaration, iParenClosingParen + 1) == '.')
					{
						return false; // time_t(NULL).tm_sec;
					}

					// Under ElvaLin_g54, parentheses followed by a brace initializer that runs to
					// the end are kept as the array part, but only when the initializer is empty
					// or has no '=' split.
					if (App.ElvaLin_g54 && ElvaLin_g3044.ElvaLin_g3047(declaration, '}') && iParenClosingParen + 1 < declaration.Length && ElvaLin_g3076.ElvaLin_g3138(declaration, iParenClosingParen + 1) == '{')
					{
						int iParen2OpenCurly = declaration.IndexOf('{', iParenClosingParen + 1);
						int i2ndClosingParen = declaration.Length - 1;
						string sInitializer = ElvaLin_g181.ElvaLin_g186(declaration, iParen2OpenCurly, i2ndClosingParen);
						if (sInitializer.Length == 0 || ElvaLin_g3076.ElvaLin_g3121(sInitializer, '=', false).Length == 1)
						{
							string sParens = declaration.Substring(iParenOpenParen, 1 + iParenClosingParen - iParenOpenParen);
							arrayPart = ElvaLin_g3076.ElvaLin_g3111(sParens, "(),");
						}
					}
				}
			}
		}

		// Any text remaining after the parsed parts does not cause a failure: the type name found
		// so far is accepted.
		return true;
	}
}
