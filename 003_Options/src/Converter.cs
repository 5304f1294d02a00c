/*
 * Rewrites C++ operator overloads into ordinary named methods, both where they are declared and
 * where they are used. getOpRedefType sorts a declaration's text by which "operator" token it
 * contains. convertOperatorDefinition then uses that kind, with getOperatorMethodName or
 * getCastMethodname, to put a method name in place of the operator token. At use sites,
 * convertExpressionToMethodCalls takes a statement string plus the start and end of one object
 * expression inside it, and strips parentheses and dereference stars around that span. It then
 * lets every ExpressionToMethodInvocationConversion in the list rewrite an operator next to the
 * span into a call on the object. The start and end indices are passed by ref, and each rewrite
 * must leave them pointing at the expression again, because later conversions and nested passes
 * search relative to them.
 */
using System.Collections.Generic;

internal static class OperatorOverloadConversion
{
	/// <summary>
	/// Rewrites one operator declaration in place. Only the exact text "operator " followed by the
	/// symbol, with one space, is replaced, so a declaration that still gets a kind but is spelled
	/// differently, such as "operator+=(", is left as it is.
	/// </summary>
	public static void convertOperatorDefinition(ref string text)
	{
		//OPERATOR REDEFINITIONS
		OperatorRedefType OpRedefType = getOpRedefType(text);
		// Comma, new, delete, "<=>", plain "operator =" and conversion operators without the word
		// explicit all come back as not converted and are left untouched.
		if (OpRedefType == OperatorRedefType.OpNotConverted)
			return;

		//explicit cast (ex. operator bool, operator int, operator float, operator Obj, etc.)
		if (OpRedefType == OperatorRedefType.OpExplicitCast)
		{
			if (CodeSearch.IndexOfCode(text, "operator ") < 0)
				return;
			// The explicit keyword is dropped because the result is an ordinary method; the
			// indices below are taken after this removal.
			text = StringUtil.ReplaceAll(text, "explicit ", "", false, true);

			int operatorIndex = CodeSearch.IndexOfCode(text, "operator ");
			// startStr is the first character after "operator ", so in "operator int()" it points
			// at the "i" of the type name.
			int startStr = operatorIndex + "operator".Length + 1;
			int leftParenIndex = text.IndexOf('(', startStr); // will not be -1, unless (invalid cpp code - forgetting params)
			string otherParams = Brackets.GetParenContents(text, leftParenIndex);
			// When the parameter list is not empty, the text is returned with only "explicit "
			// removed.
			if (otherParams.Length == 0) // then 1) in class (not .CPP) 2) is a cast (not a pointer type)
			{
				string castTypeName = text.Substring(startStr, leftParenIndex - startStr);
				string javaMethodName = getCastMethodname(castTypeName);
				// The span from "operator" up to '(' becomes the type followed by the cast method
				// name, so "operator int() const" turns into "int " plus that name plus "()
				// const", with the type now standing where a return type goes.
				text = StringUtil.ReplaceRange(text, operatorIndex, leftParenIndex - operatorIndex, castTypeName + " " + javaMethodName);
			}
			return;
		}

		//regular function converted to [overloaded] methods.
		string name = getOperatorMethodName(OpRedefType);
		// The table name is passed through NameConflicts.Resolve with the current scope's name, so
		// the text written may differ from the table entry.
		name = NameConflicts.Resolve(name, ConversionState.Current.GetScopeName());
		// For OpFunctorMethod the symbol is "()", so the text "operator ()" is what gets replaced.
		text = text.Replace("operator " + getUsedFormat(OpRedefType), name);
	}

	/// <summary>
	/// Sorts a declaration by plain substring tests on the whole text, so the order of the tests
	/// matters: a longer token must be tested before any shorter token that is its prefix. Returns
	/// OpNotConverted when no test matches.
	/// </summary>
	public static OperatorRedefType getOpRedefType(string text)
	{
		if (text.Contains("operator ()"))
		{
			return OperatorRedefType.OpFunctorMethod;
		}
		else if (text.Contains("operator ,") || text.Contains("operator ()") || text.Contains("operator delete") || text.Contains("operator new"))
		{
			return OperatorRedefType.OpNotConverted;
		}

		// The text is expected to contain "operator"; the first '(' after it opens the parameter
		// list.
		int opIndex = CodeSearch.IndexOfCode(text, "operator");
		int leftParenIndex = text.IndexOf('(', opIndex); // will not be -1, unless (invalid cpp code - forgetting params)
		bool skipLogicalOperators = false;
		//assignments
		if (StringUtil.PreviousNonSpaceChar(text, leftParenIndex - 1) == '=')
		{
			int assignmentOpIndex = text.LastIndexOf('=', leftParenIndex - 1);
			switch (text[assignmentOpIndex - 1])
			{
				case '+':
					return OperatorRedefType.OpAdditionAssignment;
				case '-':
					return OperatorRedefType.OpSubtractionAssignment;
				case '*':
					return OperatorRedefType.OpMultiplyAssignment;
				case '/':
					return OperatorRedefType.OpDivisionAssignment;
				case '^':
					return OperatorRedefType.OpExclusiveOrAssignment;
				case '%':
					return OperatorRedefType.OpModulusAssignment;
				case '&':
					return OperatorRedefType.OpBitwiseAndAssignment;
				case '|':
					return OperatorRedefType.OpBitWiseOrAssignment;
				// Reached for "==", "!=", "<=", ">=" and a plain "="; only "<<=" and ">>=" are
				// recognized here, and the others break out to the tests below.
				default:
					if (StringUtil.PrecededBy(text, assignmentOpIndex - 1, "<<", false, true, true))
						return OperatorRedefType.OpLeftShiftAssignment;
					else if (StringUtil.PrecededBy(text, assignmentOpIndex - 1, ">>", false, true, true))
						return OperatorRedefType.OpRightShiftAssignment;
					break;
			}
			// These declarations skip the "&&", "||" and "->" tests. A plain "operator =" then
			// matches nothing below and ends as not converted unless the word explicit appears.
			skipLogicalOperators = true;
		}

		if (!skipLogicalOperators)
		{
			// "&&" and "||" come before "&" and "|". "->" comes before the "operator -" search
			// further down, which would also match it and take the empty parameter list as unary
			// negation.
			if (text.Contains("operator &&"))
			{
				return OperatorRedefType.OpLogicalAnd;
			}
			else if (text.Contains("operator ||"))
			{
				return OperatorRedefType.OpLogicalOr;
			}
			else if (text.Contains("operator ->"))
			{
				return OperatorRedefType.OpDereference;
			}
		}

		//not equals must be checked before NOT.
		if (text.Contains("operator =="))
		{
			return OperatorRedefType.OpEquality;
		}
		else if (text.Contains("operator !="))
		{
			return OperatorRedefType.OpInequality;
		}
		else if (text.Contains("operator !"))
		{
			return OperatorRedefType.OpLogicalNot;
		}
		else if (text.Contains("operator ~"))
		{
			return OperatorRedefType.OpOnesComplement;
		}
		else if (text.Contains("operator ++"))
		{
			return OperatorRedefType.OpIncrement;
		}
		else if (text.Contains("operator --"))
		{
			return OperatorRedefType.OpDecrement;
		}
		else if (text.Contains("operator %"))
		{
			return OperatorRedefType.OpModulus;
		}
		else if (text.Contains("operator &"))
		{
			return OperatorRedefType.OpBitwiseAnd;
		}
		else if (text.Contains("operator |"))
		{
			return OperatorRedefType.OpBitwiseOr;
		}
		else if (text.Contains("operator ^"))
		{
			return OperatorRedefType.OpExclusiveOr;
		}
		else if (text.Contains("operator /"))
		{
			return OperatorRedefType.OpDivision;
		}
		else if (text.Contains("operator <<"))
		{
			return OperatorRedefType.OpLeftShift;
		}
		else if (text.Contains("operator <=>"))
		{
			return OperatorRedefType.OpNotConverted;
		}
		else if (text.Contains("operator <="))
		{
			return OperatorRedefType.OpLessThanOrEqual;
		}
		//less than or equal must be checked before less than
		else if (text.Contains("operator <"))
		{
			return OperatorRedefType.OpLessThan;
		}
		else if (text.Contains("operator >>"))
		{
			return OperatorRedefType.OpRightShift;
		}
		//right shift and greater than or equal must be checked before greater than
		else if (text.Contains("operator >="))
		{
			return OperatorRedefType.OpGreaterThanOrEqual;
		}
		else if (text.Contains("operator >"))
		{
			return OperatorRedefType.OpGreaterThan;
		}

		/* note: operator *, operator + and operator - are written the same way
		     for the unary and the binary form. To tell them apart the parameter
		     list of the overloaded operator method is inspected: if it is empty
		     it is a unary operator, if it holds a single parameter it is binary */
		int operIndex = CodeSearch.IndexOfCode(text, "operator *");
		// For example, "T operator *()" has empty contents and gives OpIndirection, and "T
		// operator *(const T& o)" has one part and gives OpMultiply. A two-parameter form matches
		// neither and falls through to the next search.
		if (operIndex > -1)
		{
			leftParenIndex = text.IndexOf('(', operIndex); // will not be -1, unless (invalid cpp code - forgetting params)
			string otherParams = Brackets.GetParenContents(text, leftParenIndex);
			if (otherParams.Length == 0)
				return OperatorRedefType.OpIndirection;
			else if (StringUtil.SplitTopLevel(otherParams, ',', false).Length == 1)
				return OperatorRedefType.OpMultiply;
		}

		operIndex = CodeSearch.IndexOfCode(text, "operator +");
		if (operIndex > -1)
		{
			leftParenIndex = text.IndexOf('(', operIndex); // will not be -1, unless (invalid cpp code - forgetting params)
			// Same unary or binary test as for '*', but the contents are taken with
			// GetParenArguments.
			string otherParams = Brackets.GetParenArguments(text, leftParenIndex);
			if (otherParams.Length == 0)
				return OperatorRedefType.OpUnaryPlus;
			else if (StringUtil.SplitTopLevel(otherParams, ',', false).Length == 1)
				return OperatorRedefType.OpAddition;
		}

		operIndex = CodeSearch.IndexOfCode(text, "operator -");
		if (operIndex > -1)
		{
			leftParenIndex = text.IndexOf('(', operIndex); // will not be -1, unless (invalid cpp code - forgetting params)
			string otherParams = Brackets.GetParenArguments(text, leftParenIndex);
			if (otherParams.Length == 0)
				return OperatorRedefType.OpUnaryNegation;
			else if (StringUtil.SplitTopLevel(otherParams, ',', false).Length == 1)
				return OperatorRedefType.OpSubtraction;
		}

		//the operator may be a cast
		if (StringUtil.IndexOfWord(text, "explicit", 0, true) > -1)
			return OperatorRedefType.OpExplicitCast;
		return OperatorRedefType.OpNotConverted;
	}

	/// <summary>
	/// Returns the C++ spelling of each operator kind, used to build the search text both in
	/// declarations ("operator " plus symbol) and at call sites. Unary and binary '+' share "+",
	/// unary and binary '-' share "-", and indirection and multiply share "*". OpExplicitCast and
	/// OpNotConverted get "", and convertOperatorDefinition returns before using it for either.
	/// </summary>
	public static string getUsedFormat(OperatorRedefType OpRedefType)
	{
		switch (OpRedefType)
		{
			case OperatorRedefType.OpAddition:
				return "+";
			case OperatorRedefType.OpBitwiseAnd:
				return "&";
			case OperatorRedefType.OpBitwiseOr:
				return "|";
			case OperatorRedefType.OpLogicalAnd:
				return "&&";
			case OperatorRedefType.OpLogicalOr:
				return "||";
			case OperatorRedefType.OpIndirection:
				return "*";
			case OperatorRedefType.OpDereference:
				return "->";
			case OperatorRedefType.OpAdditionAssignment:
				return "+=";
			case OperatorRedefType.OpSubtractionAssignment:
				return "-=";
			case OperatorRedefType.OpMultiplyAssignment:
				return "*=";
			case OperatorRedefType.OpDivisionAssignment:
				return "/=";
			case OperatorRedefType.OpExclusiveOrAssignment: //xor
				return "^=";
			case OperatorRedefType.OpModulusAssignment:
				return "%=";
			case OperatorRedefType.OpBitwiseAndAssignment:
				return "&=";
			case OperatorRedefType.OpBitWiseOrAssignment: //or
				return "|=";
			case OperatorRedefType.OpLeftShiftAssignment:
				return "<<=";
			case OperatorRedefType.OpRightShiftAssignment:
				return ">>=";
			case OperatorRedefType.OpFunctorMethod: // operator()
				return "()";
			case OperatorRedefType.OpDecrement:
				return "--";
			case OperatorRedefType.OpDivision:
				return "/";
			case OperatorRedefType.OpEquality:
				return "==";
			case OperatorRedefType.OpExclusiveOr: // xor
				return "^";
			case OperatorRedefType.OpGreaterThan:
				return ">";
			case OperatorRedefType.OpGreaterThanOrEqual:
				return ">=";
			case OperatorRedefType.OpIncrement:
				return "++";
			case OperatorRedefType.OpInequality:
				return "!=";
			case OperatorRedefType.OpLeftShift:
				return "<<";
			case OperatorRedefType.OpLessThan:
				return "<";
			case OperatorRedefType.OpLessThanOrEqual:
				return "<=";
			case OperatorRedefType.OpLogicalNot:
				return "!";
			case OperatorRedefType.OpModulus:
				return "%";
			case OperatorRedefType.OpMultiply:
				return "*";
			case OperatorRedefType.OpOnesComplement:
				return "~";
			case OperatorRedefType.OpRightShift:
				return ">>";
			case OperatorRedefType.OpSubtraction:
				return "-";
			case OperatorRedefType.OpUnaryNegation:
				return "-";
			case OperatorRedefType.OpUnaryPlus:
				return "+";
			default:
				return "";
		}
	}

	/// <summary>
	/// Builds a cast method name from the target type: "to" plus the capitalized type in camel-case
	/// mode, or "to_" plus the type otherwise, each passed through IdentifierUtil.ToIdentifier.
	/// Declarations and cast call sites both use this method, so the same type name gives the same
	/// method name.
	/// </summary>
	public static string getCastMethodname(string TypeName)
	{
		if (App.UseCamelCase)
			return "to" + IdentifierUtil.ToIdentifier(StringUtil.CapitalizeFirst(TypeName));
		return "to_" + IdentifierUtil.ToIdentifier(TypeName);
	}

	/// <summary>
	/// Declarations and ExpressionToMethodInvocationConversion both take their names from this
	/// table. A few names, such as "add" or "not", do not depend on App.UseCamelCase.
	/// OpExplicitCast and OpNotConverted fall to the default "", since cast names come from
	/// getCastMethodname.
	/// </summary>
	public static string getOperatorMethodName(OperatorRedefType OpRedefType)
	{
		switch (OpRedefType)
		{
			case OperatorRedefType.OpAddition:
				return "add";
			case OperatorRedefType.OpSubtraction:
				return "subtract";
			case OperatorRedefType.OpMultiply:
				return "multiply";
			case OperatorRedefType.OpDivision:
				return "divide";
			case OperatorRedefType.OpBitwiseAnd:
				return App.UseCamelCase ? "bitwiseAnd" : "bitwise_and";
			case OperatorRedefType.OpBitwiseOr:
				return App.UseCamelCase ? "bitwiseOr" : "bitwise_or";
			case OperatorRedefType.OpExclusiveOr:
				return App.UseCamelCase ? "exclusiveOr" : "exclusive_or";
			case OperatorRedefType.OpDecrement:
				return "decrement";
			case OperatorRedefType.OpIncrement:
				return "increment";
			case OperatorRedefType.OpEquality:
				return App.UseCamelCase ? "equalsTo" : "equals_to";
			case OperatorRedefType.OpInequality:
				return App.UseCamelCase ? "notEqualsTo" : "not_equals_to";
			case OperatorRedefType.OpGreaterThan:
				return App.UseCamelCase ? "greaterThan" : "greater_than";
			case OperatorRedefType.OpGreaterThanOrEqual:
				return App.UseCamelCase ? "greaterThanOrEqualTo" : "greater_than_or_equal_to";
			case OperatorRedefType.OpLessThan:
				return App.UseCamelCase ? "lessThan" : "less_than";
			case OperatorRedefType.OpLessThanOrEqual:
				return App.UseCamelCase ? "lessThanOrEqualTo" : "less_than_or_equal_to";
			case OperatorRedefType.OpLeftShift:
				return App.UseCamelCase ? "leftShift" : "left_shift";
			case OperatorRedefType.OpRightShift:
				return App.UseCamelCase ? "rightShift" : "right_shift";
			case OperatorRedefType.OpLogicalAnd:
				return App.UseCamelCase ? "logicalAnd" : "logical_and";
			case OperatorRedefType.OpLogicalOr:
				return App.UseCamelCase ? "logicalOr" : "logical_or";
			case OperatorRedefType.OpLogicalNot:
				return "not";
			case OperatorRedefType.OpModulus:
				return "modulus";
			case OperatorRedefType.OpOnesComplement:
				return App.UseCamelCase ? "onesComplement" : "ones_complement";
			case OperatorRedefType.OpUnaryNegation:
				return App.UseCamelCase ? "unaryNegation" : "unary_negation";
			case OperatorRedefType.OpUnaryPlus:
				return App.UseCamelCase ? "unaryPlus" : "unary_plus";
			case OperatorRedefType.OpAdditionAssignment:
				return App.UseCamelCase ? "addAssignment" : "add_assignment";
			case OperatorRedefType.OpSubtractionAssignment:
				return App.UseCamelCase ? "subtractAssignment" : "subtract_assignment";
			case OperatorRedefType.OpMultiplyAssignment:
				return App.UseCamelCase ? "multiplyAssignment" : "multiply_assignment";
			case OperatorRedefType.OpDivisionAssignment:
				return App.UseCamelCase ? "divideAssignment" : "divide_assignment";
			case OperatorRedefType.OpExclusiveOrAssignment:
				return App.UseCamelCase ? "exclusiveOrAssignment" : "exclusive_or_assignment";
			case OperatorRedefType.OpModulusAssignment:
				return App.UseCamelCase ? "modulusAssignment" : "modulus_assignment";
			case OperatorRedefType.OpBitwiseAndAssignment:
				return App.UseCamelCase ? "bitwiseAndAssignment" : "bitwise_and_assignment";
			case OperatorRedefType.OpBitWiseOrAssignment:
				return App.UseCamelCase ? "bitwiseOrAssignment" : "bitwise_or_assignment";
			case OperatorRedefType.OpLeftShiftAssignment:
				return App.UseCamelCase ? "leftShiftAssignment" : "left_shift_assignment";
			case OperatorRedefType.OpRightShiftAssignment:
				return App.UseCamelCase ? "rightShiftAssignment" : "right_shift_assignment";
			case OperatorRedefType.OpIndirection:
				return "indirection";
			case OperatorRedefType.OpDereference:
				return "dereference";
			case OperatorRedefType.OpFunctorMethod:
				// The name that calls of a functor are given (_g730._g732), so they still match.
				return _g730._g732;
			default:
				return "";
		}
	}

	/// <summary>
	/// Converts the operators applied to one object expression inside a statement. methodName holds
	/// the whole statement text, expressionName the object's text, and the span runs from
	/// oldStartOfExpression up to, but not including, oldEndOfExpression. When fromOpPtr is set the
	/// object is reached through a pointer: its dereference star is removed, and
	/// possiblePointerAssignment reports that. Each removal of a character before the span moves
	/// both indices left by one, so they keep covering the expression.
	/// </summary>
	public static void convertExpressionToMethodCalls(ref string methodName, string expressionName, string expressionNameEx, List<ExpressionToMethodInvocationConversion> convList, List<string> postStatements, bool fromOpPtr, out bool possiblePointerAssignment, ref int endOfPrecedingStatement, ref int oldStartOfExpression, ref int oldEndOfExpression)
	{
		possiblePointerAssignment = false;
		if (fromOpPtr)
		{
			// Handles "*(p)": when the span is wrapped in parentheses with a '*' right before the
			// '(', the parentheses are dropped to give "*p", so the star test below sees the star.
			if ((oldStartOfExpression - 1 > -1) && (StringUtil.PreviousNonSpaceChar(methodName, oldStartOfExpression - 1) == '(') && (oldEndOfExpression < methodName.Length) && (StringUtil.NextNonSpaceChar(methodName, oldEndOfExpression) == ')'))
			{
				int leftParenIndex = methodName.LastIndexOf('(', oldStartOfExpression - 1);
				if (leftParenIndex - 1 > -1)
				{
					if (methodName[leftParenIndex - 1] == '*')
					{
						int rightParenIndex = methodName.IndexOf(')', oldEndOfExpression);

						// The right parenthesis is removed first, because removing the left one
						// first would shift the right one's index.
						methodName = methodName.Remove(rightParenIndex, 1); // right paren

						methodName = methodName.Remove(leftParenIndex, 1); // left paren

						// Only the left parenthesis lay before the span, so both indices move by
						// one.
						oldStartOfExpression = oldStartOfExpression - 1;
						oldEndOfExpression = oldEndOfExpression - 1;
					}
				}
			}
			// A '*' before the span is the dereference; removing it turns "*p" into "p" and marks
			// a possible pointer assignment.
			if ((oldStartOfExpression - 1 < methodName.Length) && (StringUtil.PreviousNonSpaceChar(methodName, oldStartOfExpression - 1) == '*')) // pointer method call (optimization)
			{
				int starIndex = methodName.LastIndexOf('*', oldStartOfExpression - 1);
				methodName = methodName.Remove(starIndex, 1); // star
				oldStartOfExpression = oldStartOfExpression - 1;
				oldEndOfExpression = oldEndOfExpression - 1;
				possiblePointerAssignment = true;

				// For example, with span p in "(*p) + q", removing the star gives "(p) + q", and
				// this step then gives "p + q" with the span at 0 to 1.
				if ((StringUtil.PreviousNonSpaceChar(methodName, oldStartOfExpression - 1) == '(') && (StringUtil.NextNonSpaceChar(methodName, oldEndOfExpression) == ')')) // remove unnecessary left parentheses
				{
					int leftParenIndex = methodName.LastIndexOf('(', oldStartOfExpression - 1);
					bool isGettingArrayValuePtr = false;
					if (leftParenIndex - 1 > -1)
					{
						// A '(' after an identifier, digit, '_', '>', ')' or ']' belongs to a call
						// or similar construct, so in "f(*p)" only the star goes and "f(p)" keeps
						// its parentheses.
						char c = StringUtil.PreviousNonSpaceChar(methodName, leftParenIndex - 1);
						if (IdentifierUtil.IsIdentifierLetter(c) || (c == '_') || char.IsDigit(c) || (c == '>') || (c == ')') || (c == ']'))
							isGettingArrayValuePtr = true;
					}
					if (!isGettingArrayValuePtr)
					{
						int rightParenIndex = methodName.IndexOf(')', oldEndOfExpression);
						// The parentheses are removed only when the ')' found after the span is
						// the partner of the '(' before it, as Brackets.MatchingBracket reports.
						if (rightParenIndex == Brackets.MatchingBracket(methodName, leftParenIndex))
						{
							methodName = methodName.Remove(rightParenIndex, 1);
							methodName = methodName.Remove(leftParenIndex, 1);
							oldStartOfExpression = oldStartOfExpression - 1;
							oldEndOfExpression = oldEndOfExpression - 1;
						}
					}
				}
			}
			else
			{
				// A pointer expression with no star before it returns here with the text
				// unchanged, unless it is one of the two this keywords.
				if ((expressionName != App.ThisKeyword)
					&& (expressionName != App.ThisPointerKeyword))
				{
					return;
				}
			}
		}
		else
		{
			// Outside pointer mode, parentheses right around the expression are removed, so "x =
			// (a) + b" becomes "x = a + b" and the operator then directly follows the span; "f(a)"
			// keeps its parentheses because its '(' follows an identifier.
			if ((StringUtil.PreviousNonSpaceChar(methodName, oldStartOfExpression - 1) == '(') && (StringUtil.NextNonSpaceChar(methodName, oldEndOfExpression) == ')'))
			{
				int leftParenIndex = methodName.LastIndexOf('(', oldStartOfExpression - 1);
				bool surroundingParentheses = false;
				if (leftParenIndex - 1 > -1)
				{
					char c = StringUtil.PreviousNonSpaceChar(methodName, leftParenIndex - 1);
					if (IdentifierUtil.IsIdentifierLetter(c) || (c == '_') || char.IsDigit(c) || (c == '>') || (c == ')') || (c == ']'))
						surroundingParentheses = true;
				}
				if (!surroundingParentheses)
				{
					int rightParenIndex = methodName.IndexOf(')', oldEndOfExpression);
					if (rightParenIndex == Brackets.MatchingBracket(methodName, leftParenIndex))
					{
						methodName = methodName.Remove(rightParenIndex, 1);
						methodName = methodName.Remove(leftParenIndex, 1);
						oldStartOfExpression = oldStartOfExpression - 1;
						oldEndOfExpression = oldEndOfExpression - 1;
					}
				}
			}
		}

		// Compound assignments are rewritten for all conversions before any other conversion runs;
		// convert itself returns at once for those kinds.
		foreach (ExpressionToMethodInvocationConversion conversion in convList)
		{
			replaceAssignmentOp(conversion, ref methodName, expressionNameEx, expressionName, ref oldStartOfExpression, ref oldEndOfExpression);
		}

			// Each conversion works on the text and span left by the previous one.
			// possiblePointerAssignment ends true if the star removal above or any conversion
			// reported it.
			foreach (ExpressionToMethodInvocationConversion conversion in convList)
			{
				bool conversionPointerAssignment;
				conversion.convert(ref methodName, expressionNameEx, expressionName, fromOpPtr, out conversionPointerAssignment, convList, postStatements, ref endOfPrecedingStatement, ref oldStartOfExpression, ref oldEndOfExpression);
				possiblePointerAssignment = possiblePointerAssignment || conversionPointerAssignment;
			}


	}

	/// <summary>
	/// Rewrites "expr op= operand" into "expr.name(operand)". For example, "a += b;" becomes
	/// "a.add_assignment(b);" in snake_case mode, when NameConflicts.Resolve keeps the name.
	/// </summary>
	private static void replaceAssignmentOp(ExpressionToMethodInvocationConversion conversion, ref string methodName, string expressionNameEx, string expressionName, ref int oldStartOfExpression, ref int oldEndOfExpression)
	{
		OperatorRedefType opType = conversion.OperatorType;
		// Relies on the compound-assignment kinds lying together in OperatorRedefType, from
		// OpAdditionAssignment to OpRightShiftAssignment; reordering the enum changes which kinds
		// pass this check.
		if ((opType < OperatorRedefType.OpAdditionAssignment) || (opType > OperatorRedefType.OpRightShiftAssignment))
			return;

		string optorSymbol = getUsedFormat(conversion.OperatorType);
		if (StringUtil.FollowedBy(methodName, oldEndOfExpression, optorSymbol, true, true, true))
		{
			// Index just past the operator symbol; the operand is read starting from the symbol's
			// last character.
			int startOfOptor = CodeSearch.IndexOfCode(methodName, optorSymbol, oldEndOfExpression) + optorSymbol.Length;
			string otherExpr = ExpressionParser.GetOperandAfter(methodName, startOfOptor - 1, ParseOptions.None);
			if (otherExpr.Length > 0)
			{
				string modName = conversion.MethodName;
				modName = NameConflicts.Resolve(modName, expressionNameEx);
				// end2nd is the operand's last character, so the replaced range runs from the
				// expression's start through the operand.
				int end2nd = CodeSearch.IndexOfCode(methodName, otherExpr, startOfOptor) + otherExpr.Length - 1;
				methodName = StringUtil.ReplaceRange(methodName, oldStartOfExpression, 1 + end2nd - oldStartOfExpression, expressionName + "." + modName + "(" + otherExpr.Trim() + ")");
				// The replacement begins with expressionName, so the span is found again as a
				// whole word at or after its old start.
				oldStartOfExpression = StringUtil.IndexOfWord(methodName, expressionName, oldStartOfExpression, true);
				oldEndOfExpression = oldStartOfExpression + expressionName.Length;
			}
		}
	}
}

/// <summary>
/// Describes one overloaded operator, or one cast to a named type, together with the method name
/// that uses of it are rewritten to; convert applies it next to a given expression span.
/// </summary>
internal class ExpressionToMethodInvocationConversion
{
	/// <summary>
	/// Set only by the type-name constructor; convert builds the "(Type)" search text from it.
	/// </summary>
	private readonly string castTypeName;
	public readonly OperatorRedefType OperatorType;
	/// <summary>
	/// Set only by the type-name constructor, from TypeHelper.GetMethodDeclContext.
	/// </summary>
	public readonly ExpressionToMethodInvocationConversion_MethodDeclContext MethodDeclContext;
	public readonly string MethodName;

	/// <summary>
	/// The method name comes from getOperatorMethodName for the given kind.
	/// </summary>
	public ExpressionToMethodInvocationConversion(OperatorRedefType OpRedefType)
	{
		OperatorType = OpRedefType;
		MethodName = OperatorOverloadConversion.getOperatorMethodName(OperatorType);
	}
	public ExpressionToMethodInvocationConversion(string TypeName)
	{
		OperatorType = OperatorRedefType.OpExplicitCast;
		MethodName = OperatorOverloadConversion.getCastMethodname(TypeName);
		castTypeName = TypeName;
		MethodDeclContext = TypeHelper.GetMethodDeclContext(TypeName);
	}
	/// <summary>
	/// Takes the method name as given instead of from the name table.
	/// </summary>
	public ExpressionToMethodInvocationConversion(OperatorRedefType OpRedefType, string methodName)
	{
		OperatorType = OpRedefType;
		MethodName = methodName;
	}

	/// <summary>
	/// Rewrites one use of this operator next to the expression span, or leaves the text unchanged
	/// when the surrounding text does not fit. Indirection and dereference do nothing, and compound
	/// assignments are left to replaceAssignmentOp. A cast replaces a "(Type)" prefix, binary kinds
	/// look after the span and unary kinds before it. Postfix "++" and "--" may move the call into
	/// postStatements.
	/// </summary>
	public void convert(ref string methodName, string expressionNameEx, string expressionName, bool fromOpPtr, out bool possiblePointerAssignment, List<ExpressionToMethodInvocationConversion> convList, List<string> postStatements, ref int endOfPrecedingStatement, ref int oldStartOfExpression, ref int oldEndOfExpression)
	{
		possiblePointerAssignment = false;

		switch (OperatorType)
		{
			case OperatorRedefType.OpIndirection:
			case OperatorRedefType.OpDereference:
				// Nothing
				return;

			default:
				// Compound assignments were already handled by replaceAssignmentOp, which
				// convertExpressionToMethodCalls runs before calling convert.
				if ((OperatorType >= OperatorRedefType.OpAdditionAssignment) && (OperatorType <= OperatorRedefType.OpRightShiftAssignment))
					return;
				break;
		}

		if (OperatorType == OperatorRedefType.OpExplicitCast)
		{
			// A cast needs at least one character before the expression.
			if (oldStartOfExpression > 0)
			{ // find and remove cast
				string javaCast = "(" + castTypeName + ")";
				if (StringUtil.PrecededBy(methodName, oldStartOfExpression - 1, javaCast, true, true, true))
				{
					int castIndex = CodeSearch.LastIndexOfCode(methodName, javaCast, oldStartOfExpression - 1);
					// With castTypeName "int", the text "(int)a" becomes "a." plus the cast method
					// name plus "()". The span indices are not updated here.
					methodName = StringUtil.ReplaceRange(methodName, castIndex, oldEndOfExpression - castIndex, expressionName + "." + MethodName + "()");
				}
			}

			return;
		}

		string optorSymbol = OperatorOverloadConversion.getUsedFormat(OperatorType);
		string modName = MethodName;

		modName = NameConflicts.Resolve(modName, expressionNameEx);

		switch (OperatorType)
		{
			case OperatorRedefType.OpAddition: // '+'
			case OperatorRedefType.OpBitwiseAnd:
			case OperatorRedefType.OpBitwiseOr:
			case OperatorRedefType.OpLogicalAnd:
			case OperatorRedefType.OpLogicalOr:
			case OperatorRedefType.OpDivision:
			case OperatorRedefType.OpEquality:
			case OperatorRedefType.OpExclusiveOr:
			case OperatorRedefType.OpGreaterThan:
			case OperatorRedefType.OpGreaterThanOrEqual:
			case OperatorRedefType.OpInequality:
			case OperatorRedefType.OpLeftShift:
			case OperatorRedefType.OpLessThan:
			case OperatorRedefType.OpLessThanOrEqual:
			case OperatorRedefType.OpModulus:
			case OperatorRedefType.OpMultiply:
			case OperatorRedefType.OpRightShift:
			case OperatorRedefType.OpSubtraction:
			{
				// The binary form needs the operator symbol after the span; otherwise the text is
				// left unchanged.
				if (StringUtil.FollowedBy(methodName, oldEndOfExpression, optorSymbol, true, true, true))
				{
					bool found = true;
					switch (OperatorType)
					{
						case OperatorRedefType.OpAddition:
						case OperatorRedefType.OpBitwiseAnd:
						case OperatorRedefType.OpBitwiseOr:
						case OperatorRedefType.OpLogicalAnd:
						case OperatorRedefType.OpLogicalOr:
						case OperatorRedefType.OpDivision:
						case OperatorRedefType.OpExclusiveOr:
						case OperatorRedefType.OpLeftShift:
						case OperatorRedefType.OpModulus:
						case OperatorRedefType.OpMultiply:
						case OperatorRedefType.OpRightShift:
						case OperatorRedefType.OpSubtraction:
							// Arithmetic, bitwise and logical kinds give
							// ExpressionParser.HandleCompoundOperator the first chance, and
							// nothing more is done when it reports success; comparisons skip this
							// step.
							if (ExpressionParser.HandleCompoundOperator(ref methodName, expressionName, optorSymbol, oldEndOfExpression))
								return;
							break;
					}

					// A shorter symbol can be the start of a longer operator, so "a >> b", "a >=
					// b", "a << b", "a <= b", "a <> b", "a++" and "a--" are not taken as '>', '<',
					// '+' or '-'.
					if (found && (OperatorType == OperatorRedefType.OpGreaterThan))
					{
						if (StringUtil.FollowedBy(methodName, oldEndOfExpression, ">>", true, true, true) || StringUtil.FollowedBy(methodName, oldEndOfExpression, ">=", true, true, true))
							found = false;
					}
					else if (found && (OperatorType == OperatorRedefType.OpLessThan))
					{
						if (StringUtil.FollowedBy(methodName, oldEndOfExpression, "<<", true, true, true) || StringUtil.FollowedBy(methodName, oldEndOfExpression, "<=", true, true, true) || StringUtil.FollowedBy(methodName, oldEndOfExpression, "<>", true, true, true))
							found = false;
					}
					else if (found && (OperatorType == OperatorRedefType.OpAddition)) //Plus Plus
					{
						if (StringUtil.FollowedBy(methodName, oldEndOfExpression, "++", true, true, true))
							found = false;
					}
					else if (found && (OperatorType == OperatorRedefType.OpSubtraction)) //Minus Minus
					{
						if (StringUtil.FollowedBy(methodName, oldEndOfExpression, "--", true, true, true))
							found = false;
					}


					if (found)
					{
						int startOfOptor = CodeSearch.IndexOfCode(methodName, optorSymbol, oldEndOfExpression) + optorSymbol.Length;

						bool skippedStar = false;
						// A '*' right after the operator dereferences the operand and is removed
						// from the text, so "a + *p" gives the operand "p".
						if ((startOfOptor < methodName.Length) && (StringUtil.NextNonSpaceChar(methodName, startOfOptor) == '*'))
						{
							int starIndex = methodName.IndexOf('*', startOfOptor);
							methodName = methodName.Remove(starIndex, 1);
							skippedStar = true;
						}

						string otherExpr = ExpressionParser.GetOperandAfter(methodName, startOfOptor - 1, ParseOptions.None);
						// Adding a numeric literal, as in "a + 1", is left as a plain addition.
						if ((OperatorType == OperatorRedefType.OpAddition) && TypeHelper.IsNumericLiteral(otherExpr.Trim()))
							return;

						if (otherExpr.Length > 0)
						{
							// After such a star, parentheses that wrap exactly the operand are
							// removed from both the operand and the text, so "a + *(p)" ends up as
							// "a.add(p)" when the name is not changed by NameConflicts.Resolve.
							if (skippedStar && StringUtil.FollowedBy(otherExpr, 0, '(', true) && StringUtil.PrecededBy(otherExpr, -1, ')', true))
							{
								int leftParenIndex = methodName.IndexOf('(', startOfOptor - 1);
								int rightParenIndex = Brackets.MatchingBracket(methodName, leftParenIndex);
								if (1 + rightParenIndex - leftParenIndex == otherExpr.Trim().Length) // Only one operand parenthesized
								{
									int start = otherExpr.IndexOf('(');
									int end = otherExpr.LastIndexOf(')');

									otherExpr = otherExpr.Remove(end, 1);
									otherExpr = otherExpr.Remove(start, 1);

									methodName = methodName.Remove(rightParenIndex, 1);
									methodName = methodName.Remove(leftParenIndex, 1);
								}
							}

							// A comparison with null stays a plain comparison.
							if (((OperatorType == OperatorRedefType.OpEquality) || (OperatorType == OperatorRedefType.OpInequality)) && (otherExpr.Trim() == "null"))
								return;

							int end2nd = CodeSearch.IndexOfCode(methodName, otherExpr, startOfOptor) + otherExpr.Length - 1;

							string @new = expressionName + "." + modName + "(" + otherExpr.Trim() + ")";

							// The text from the span's start through the operand's last character
							// is replaced by the call on expressionName.
							methodName = StringUtil.ReplaceRange(methodName, oldStartOfExpression, 1 + end2nd - oldStartOfExpression, @new);

							// With App.SkipNestedOperatorCalls set, the method returns here and
							// the span indices keep their values from before the rewrite.
							if (App.SkipNestedOperatorCalls)
								return;

							int oldEnd = oldStartOfExpression;
							int newEnd = oldStartOfExpression + @new.Length;
							// FIX THE NESTED OPERATOR METHOD CALLS.
							int oldStart = oldEnd;
							// The new call text is treated as the expression for another pass over
							// the same list, so operators that follow it are converted against the
							// result. This overwrites possiblePointerAssignment with the nested
							// pass's value, and when fromOpPtr is set the nested pass returns
							// early unless a '*' precedes the call text.
							OperatorOverloadConversion.convertExpressionToMethodCalls(ref methodName, @new, expressionNameEx, convList, postStatements, fromOpPtr, out possiblePointerAssignment, ref endOfPrecedingStatement, ref oldEnd, ref newEnd);
							// If the nested pass removed a character before its span, its start
							// index moved, and the outer start is moved by the same amount.
							if (oldStart != oldEnd)
							{
								oldStartOfExpression = oldStartOfExpression + (oldEnd - oldStart);
							}
							// END OF NESTED...
							int startPos = oldStartOfExpression;
							// The span is found again by searching for expressionName as a whole
							// word forward from the start, and backward if the start has moved
							// past it.
							oldStartOfExpression = StringUtil.IndexOfWord(methodName, expressionName, oldStartOfExpression, true);
							if (oldStartOfExpression == -1)
								oldStartOfExpression = StringUtil.LastIndexOfWord(methodName, expressionName, startPos, true);

							oldEndOfExpression = oldStartOfExpression + expressionName.Length;
							return;
						}
					} // info not found return string unchanged
				} // info not found return string unchanged
				break;
			} // info not found return string unchanged

			case OperatorRedefType.OpDecrement:
			case OperatorRedefType.OpIncrement:
			case OperatorRedefType.OpLogicalNot:
			case OperatorRedefType.OpOnesComplement:
			case OperatorRedefType.OpUnaryNegation:
			case OperatorRedefType.OpUnaryPlus:
			{
				// Prefix form: the symbol comes right before the span, as in "!a" or "++a".
				if (StringUtil.PrecededBy(methodName, oldStartOfExpression - 1, optorSymbol, true, true, true))
				{
					char chr = StringUtil.NextNonSpaceChar(methodName, oldEndOfExpression);
					// In "-a.x" or "!a[i]" the operator applies to a member or element rather than
					// to the object, so the text is left unchanged.
					switch (chr)
					{
						case '.':
							return;
						case '[':
							return;
					}

					if (OperatorType == OperatorRedefType.OpUnaryPlus)
					{
						// "++a" also ends in '+' and "--a" in '-'; those belong to the increment
						// and decrement kinds.
						if (StringUtil.PrecededBy(methodName, oldStartOfExpression - 1, "++", true, true, true))
							return;
					}
					else if (OperatorType == OperatorRedefType.OpUnaryNegation)
					{
						if (StringUtil.PrecededBy(methodName, oldStartOfExpression - 1, "--", true, true, true))
							return;
					}

					int startOfOptor = CodeSearch.LastIndexOfCode(methodName, optorSymbol, oldStartOfExpression);

					// A '+' or '-' after an identifier, digit, '_', ')' or ']' is binary, as in "b
					// - a", and is not converted here.
					if ((OperatorType == OperatorRedefType.OpUnaryNegation) || (OperatorType == OperatorRedefType.OpUnaryPlus)) // a binary '-' or '+' is not a unary operator
					{
						if (startOfOptor > 0)
						{
							char otherChar = StringUtil.PreviousNonSpaceChar(methodName, startOfOptor - 1);
							if (IdentifierUtil.IsIdentifierLetter(otherChar) || char.IsDigit(otherChar) || (otherChar == '_') || (otherChar == ')') || (otherChar == ']'))
								return;
						}
					}

					// The text from the symbol through the span becomes a call, so "-a" becomes
					// "a.unary_negation()" in snake_case mode when resolution keeps the name, and
					// "++a" becomes "a.increment()".
					methodName = StringUtil.ReplaceRange(methodName, startOfOptor, oldEndOfExpression - startOfOptor, expressionName + "." + modName + "()");

					oldStartOfExpression = StringUtil.IndexOfWord(methodName, expressionName, startOfOptor, true);
					oldEndOfExpression = oldStartOfExpression + expressionName.Length;
				}
				else if ((OperatorType == OperatorRedefType.OpDecrement) || (OperatorType == OperatorRedefType.OpIncrement))
				{
					// The postfix form needs postStatements; when the list is null, postfix "++"
					// and "--" are left unchanged.
					if (StringUtil.FollowedBy(methodName, oldEndOfExpression, optorSymbol, true, true, true) && (postStatements != null)) // '++'
					{
						int startOfOptor = CodeSearch.IndexOfCode(methodName, optorSymbol, oldEndOfExpression);

						string exprTest = methodName.Remove(startOfOptor, optorSymbol.Length);
						// A statement that holds only "i++" or "i++;", apart from whitespace, is
						// rewritten whole as "i.increment();", keeping its leading whitespace.
						if (exprTest.Trim().TrimEnd(';') == expressionName) // expression "i++;"
						{
							methodName = StringUtil.LeadingWhitespace(methodName) + expressionName + "." + modName + "();";
							return;
						}
						else if (StringUtil.FollowedBy(methodName, 0, "for", true, false, true) && (StringUtil.PreviousNonSpaceChar(methodName, oldStartOfExpression - 1) == ';')) // for-incr "{...; ...; i++)"
						{
							int end = startOfOptor + optorSymbol.Length;
							methodName = StringUtil.ReplaceRange(methodName, oldStartOfExpression, end - oldStartOfExpression, expressionName + "." + modName + "()");

							return;
						}
						else // and expression "i++ - j;" or "i.y++;"
						{
							string test = methodName.TrimStart();
							// A postfix operator inside an if, else if, while or for header cannot
							// be moved out, so a conversion note is recorded and the text is kept.
							if ((StringUtil.FollowedBy(test, 0, "if", false, false, true)) || (StringUtil.FollowedBy(test, 0, "else if", false, false, true)) || (StringUtil.FollowedBy(test, 0, "while", false, false, true)) || (StringUtil.FollowedBy(test, 0, "for", false, false, true)))
							{
								ConversionNotes.Add(ConversionLoss.CallsToPostIncrementAndPostIncrementInControlStatements);
								return;
							}

							// Otherwise the operator is dropped from the statement and the call
							// goes into postStatements as its own statement, so "x = i++ - j;"
							// becomes "x = i - j;" plus "i.increment();". The counter is advanced
							// before the insert, so a later insert in the same run lands after
							// this one.
							endOfPrecedingStatement++;
							int index = endOfPrecedingStatement;

							methodName = methodName.Remove(startOfOptor, optorSymbol.Length); // "++"
							string strNew = StringUtil.DefaultIndent + expressionName + "." + modName + "();";
							postStatements.Insert(index, strNew);
						}
					}
				}
				break;
			}
		}
	}

}
