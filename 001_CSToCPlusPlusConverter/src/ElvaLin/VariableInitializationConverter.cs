/*
 * Rewrites C# variable initializer expressions into C++ forms for a single declared variable. The
 * constructor classifies the declared type once: vector, unordered map, span, plain string, array
 * rank, or a custom or standard type mapping. TryConvertInitializer then uses those flags to
 * rewrite collection expressions, `new()`, `null` and `default`, and falls back to the mapping's
 * own initializer conversion. TryConvertOperands and TryConvertInitializer call each other, so the
 * parts of a compound expression are converted too. ConvertAdjacentInitializer finds the
 * expression next to a position pair in a source line and splices the converted text back in.
 */
using ElvaLin.NodeConverters;

namespace ElvaLin;

internal sealed class VariableInitializationConverter : MemberInitializationConverter
{
	private readonly bool isVector;
	private readonly bool isUnorderedMap;
	private readonly bool isSpan;
	/// <summary>
	/// Counts only '[' characters in the rank specifier, so "[]" gives 1 and a jagged "[][]" gives
	/// 2.
	/// </summary>
	private readonly int arrayDimensions;

	/// <summary>
	/// The custom mapping is looked up first and the standard one only when it is missing, so at
	/// most one of these two is non-null.
	/// </summary>
	private readonly TypeMapping customTypeMapping;
	private readonly TypeMapping standardTypeMapping;
	private readonly bool isStringType;

	/// <summary>
	/// Holds TypeName unchanged for built-in types, and stays null for arrays because only the
	/// non-array branch assigns it.
	/// </summary>
	public readonly string ConvertedTypeName;
	public readonly bool HasTypeMapping;

	public VariableInitializationConverter(string type, string id, string expression) : base(type, id, expression)
	{
		if (ArrayRankSpecifier.Length == 0)
		{
			if (BuiltInType == BuiltInTypeKind.None)
			{
				if (TypeArguments.Length > 0 && TypeName == "std::vector")
				{
					isVector = true;
				}
				else if (TypeArguments.Length > 0 && TypeName == "std::unordered_map")
				{
					isUnorderedMap = true;
				}
				else if (TypeArguments.Length > 0)
				{
					if (TypeName == "System.Span" || TypeName == "Span")
					{
						isSpan = true;
					}
				}

				// Uses the number of type arguments, so the same generic name with one or two
				// arguments maps separately.
				int dimensions = TypeArguments.Length > 0 ? TypeArgumentHelper.GetTypeArgumentCount(TypeArguments) : 0;
				customTypeMapping = CustomTypeMappings.Instance.FindMapping(TypeName, dimensions);
				if (customTypeMapping != null)
				{
					this.HasTypeMapping = true;
					ConvertedTypeName = customTypeMapping.ConvertedName;
				}
				else
				{
					standardTypeMapping = StandardTypeMappings.Instance.Find(TypeName, dimensions);
					if (standardTypeMapping != null)
					{
						HasTypeMapping = true;
						ConvertedTypeName = standardTypeMapping.ConvertedName;
					}
					else
					{
						ConvertedTypeName = TypeNameConverter.ConvertTypeName(TypeName, dimensions);
					}
				}
			}
			else
			{
				ConvertedTypeName = TypeName;

				if (BuiltInType == BuiltInTypeKind.String && TypeArguments.Length == 0)
				{
					isStringType = true;
				}
			}
		}
		else
		{
			// The variable is an array
			arrayDimensions = StringUtilities.CountOccurrences(ArrayRankSpecifier, '[');
		}
	}

	/// <summary>
	/// Tries each rule in order and stops at the first match; on false the expression is left
	/// untouched. When isReference is true, null never becomes std::nullopt or a
	/// default-constructed std:: value.
	/// </summary>
	public bool TryConvertInitializer(ref string expression, bool isReference)
	{
		// Runs first, so the parts of a compound expression are converted before any rule tests
		// the whole text.
		if (TryConvertOperands(ref expression))
		{
			return true;
		}

		if (expression == ExpressionKeywords.New + "()")
		{
			expression = ExpressionKeywords.New + " " + TypeName + TypeArguments + ArrayRankSpecifier + "()";
			return true;
		}

		if (TextHelper.StartsWithChar(expression, '[') && TextHelper.EndsWithChar(expression, ']'))
		{
			if (isVector)
			{
				string itemDataType = TypeArgumentHelper.GetFirstTypeArgument(TypeArguments);
				if (expression == "[]")
				{
					expression = "{}";
				}
				else
				{
					// Replaces every bracket outside literals, so nested lists become nested
					// braces. For example, with an int item type, "[1, 2]" becomes "{1, 2}" and
					// then "std::vector<int>() { 1, 2 }".
					expression = StringUtilities.ReplaceOutsideLiterals(expression, "[", "{", true, false, true);
					expression = StringUtilities.ReplaceOutsideLiterals(expression, "]", "}", true, false, true);
					expression = "std::vector<" + itemDataType + ">() { " + BracketHelper.GetInnerContents(expression, 0) + " }";
				}
				return true;
			}
			else if (isUnorderedMap)
			{
				// A non-empty map literal matches nothing here and falls through to the later
				// rules.
				if (expression == "[]")
				{
					expression = "std::unordered_map" + TypeArguments + "()";
					return true;
				}
			}
			else if (isSpan)
			{
				string itemDataType = TypeArgumentHelper.GetFirstTypeArgument(TypeArguments);
				// Only the contents of the outer pair are reused, and inner brackets are left as
				// they are.
				expression = "new " + itemDataType + "[] { " + BracketHelper.GetInnerContents(expression, 0) + " }";
				return true;
			}
			else if (ArrayRankSpecifier.Length > 0 && arrayDimensions == 1) // 1-dimensional
			{
				expression = StringUtilities.ReplaceOutsideLiterals(expression, "[", "{", true, false, true);
				expression = StringUtilities.ReplaceOutsideLiterals(expression, "]", "}", true, false, true);
				return true;
			}
		}

		if (expression == CSharpKeywords.Null)
		{
			// The nullable check comes before the string and std:: checks, so a nullable
			// non-reference variable always gets std::nullopt.
			if (IsNullable && !isReference)
			{
				expression = "std::nullopt";
				return true;
			}
			else if (isStringType)
			{
				expression = DefaultValues.GetDefaultValue(BuiltInTypeKind.String);
				return true;
			}
			else if (!isReference && TextHelper.StartsWithOrdinal(TypeName, "std::"))
			{
				expression = TypeName + TypeArguments + "()";
				return true;
			}
		}

		if (TextHelper.StartsWithOrdinal(expression, CSharpKeywords.Default + "("))
		{
			int expressionPosition = expression.IndexOf('(');

			// The parenthesis after "default" must close at the last character, so "default(int) +
			// 1" does not match here.
			if (BracketHelper.FindMatchingBracket(expression, expressionPosition) == expression.Length - 1)
			{
				if (IsNullable && !isReference)
				{
					expression = "std::nullopt";
				}
				else if (BuiltInType != BuiltInTypeKind.None)
				{
					expression = DefaultValues.GetDefaultValue(BuiltInType);
				}
				else
				{
					expression = DefaultValues.GetDefaultValue(ConvertedTypeName, TypeArguments, true);
				}
				return true;
			}
		}
		else if (expression == CSharpKeywords.Default)
		{
			if (IsNullable && !isReference)
			{
				expression = "std::nullopt";
			}
			else if (BuiltInType != BuiltInTypeKind.None)
			{
				expression = DefaultValues.GetDefaultValue(BuiltInType);
			}
			else
			{
				expression = DefaultValues.GetDefaultValue(ConvertedTypeName, TypeArguments, true);
			}
			return true;
		}

		if (HasTypeMapping)
		{
			string result;
			if (customTypeMapping != null)
			{
				// Passes the mapping's include name, value-type flag and type parameters along
				// with the declared type arguments.
				result = TypeConversion.ConvertInitializer(expression, true, ConvertedTypeName, customTypeMapping.IncludeName, customTypeMapping.IsValueType, customTypeMapping.TypeParameters, TypeArguments);
			}
			else if (standardTypeMapping != null)
			{
				result = TypeConversion.ConvertInitializer(expression, true, ConvertedTypeName, standardTypeMapping.IncludeName, standardTypeMapping.IsValueType, standardTypeMapping.TypeParameters, TypeArguments);
			}
			else
			{
				result = TypeConversion.ConvertInitializer(expression, false, ConvertedTypeName, "", false, null, TypeArguments);
			}

			// A result that is empty or unchanged counts as no conversion, so the method returns
			// false.
			if (result.Length > 0 && result != expression)
			{
				expression = result;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Splits the expression into a base part and an operand. Each part that is not simple is
	/// converted recursively as a non-reference and spliced back using its original length.
	/// </summary>
	private bool TryConvertOperands(ref string expression)
	{
		int startSimplePosition;
		string baseTypeSpecifier;
		int endSimplePosition;
		string operand;
		if (ExpressionParser.TrySplitExpression(expression, out startSimplePosition, out baseTypeSpecifier, out endSimplePosition, out operand))
		{
			bool operandChanged = false;
			if (!ExpressionParser.IsSimpleExpression(operand))
			{
				int originalLength = operand.Length;
				if (TryConvertInitializer(ref operand, false))
				{
					operandChanged = true;
					// The operand is spliced first. The base splice then uses startSimplePosition
					// unadjusted, which holds as long as the operand lies after the base.
					expression = TextHelper.ReplaceAt(expression, endSimplePosition, originalLength, operand);
				}
			}

			bool baseExpressionChanged = false;
			if (!ExpressionParser.IsSimpleExpression(baseTypeSpecifier))
			{
				int originalLength = baseTypeSpecifier.Length;
				if (TryConvertInitializer(ref baseTypeSpecifier, false))
				{
					baseExpressionChanged = true;
					expression = TextHelper.ReplaceAt(expression, startSimplePosition, originalLength, baseTypeSpecifier);
				}
			}

			if (baseExpressionChanged || operandChanged)
			{
				return true;
			}
		}
		return false;
	}

	public void ConvertAdjacentInitializer(ref string line, ref int leftPosition, ref int rightPosition)
	{
		// Nothing is converted when the last non-whitespace character before leftPosition is ')'.
		if (leftPosition > 0 && StringUtilities.PreviousNonWhitespaceChar(line, leftPosition - 1) == ')')
		{
			return;
		}

		if (rightPosition < line.Length)
		{
			// The expression on the right side takes precedence. An '&' before the identifier
			// makes the conversion treat it as a reference.
			string id1 = ExpressionParser.GetIdentifierAfter(line, rightPosition, out bool isPrecededByAmpersand);
			if (id1.Length > 0)
			{
				int idEnd = TextHelper.IndexOfOrdinal(line, id1, rightPosition) + id1.Length;
				string expr1 = ExpressionParser.ReadExpressionForward(line, idEnd - 1, ExpressionBoundary.None).Trim();
				int originalLength = expr1.Length;

				if (originalLength == 0)
				{
					return;
				}

				// Searching from idEnd keeps an identical text earlier in the line from being
				// matched.
				int originalStart = TextHelper.IndexOfOrdinal(line, expr1, idEnd);

				if (TryConvertInitializer(ref expr1, isPrecededByAmpersand))
				{
					line = TextHelper.ReplaceAt(line, originalStart, originalLength, expr1);
				}

				// Returns whether or not anything changed. Any splice here starts at or after
				// rightPosition, so both positions stay valid without adjustment.
				return;
			}
		}

		if (leftPosition > 0)
		{
			if (rightPosition < line.Length && StringUtilities.NextNonWhitespaceChar(line, rightPosition) == '.')
			{
				return;
			}

			string memberName = ExpressionParser.GetIdentifierBefore(line, leftPosition);
			if (memberName.Length > 0)
			{
				int memberStart = TextHelper.LastIndexOfOrdinal(line, memberName, leftPosition - 1);
				string memberExpression = ExpressionParser.ReadExpressionBackward(line, memberStart, ExpressionBoundary.None).Trim();
				int originalLength = memberExpression.Length;

				if (originalLength == 0)
				{
					return;
				}

				int originalStart = TextHelper.LastIndexOfOrdinal(line, memberExpression, memberStart);
				// The left side is always converted as a reference.
				if (TryConvertInitializer(ref memberExpression, true))
				{
					line = TextHelper.ReplaceAt(line, originalStart, originalLength, memberExpression);
					// The splice lies before both positions, so each shifts by the change in
					// length. For example, replacing 4 characters with 13 moves both positions 9
					// places right.
					leftPosition += memberExpression.Length - originalLength;
					rightPosition += memberExpression.Length - originalLength;
				}
			}
		}
	}
}
