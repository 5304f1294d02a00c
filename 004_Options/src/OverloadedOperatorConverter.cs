/*
 * Rewrites C# or VB operator-overload declaration text into ordinary method declarations for the
 * Python, JavaScript, Java or default target. GetOperatorType classifies a declaration by
 * searching for "operator " followed by a symbol. ConvertDeclaration then either rewrites an
 * explicit cast into a method named by GetNameFromType, or replaces the operator text found by
 * GetSymbol with the name from GetOperatorName. GetSymbol must give back the text GetOperatorType
 * matched, or the Replace finds nothing. ConvertCalls is separate: it strips one redundant pair of
 * parentheses around a call site and passes the updated source and positions to every contained
 * block.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class OverloadedOperatorConverter
{

    // parameter is passed by reference
	public static void ConvertDeclaration(ref string source)
	{
		// Nothing changes for OpNotConverted. For an explicit cast, nothing changes unless the
		// operator keyword is still present.
		Cs2VbOperatorType operatorType = GetOperatorType(source);

		if (operatorType == Cs2VbOperatorType.OpNotConverted)
		{
			return;
		}
		else if (operatorType == Cs2VbOperatorType.OpExplicitCast)
		{
			if (source.IndexOf(App.VBasic == true ? "Operator " : "operator ") < 0)
				return;
			// change return type and name from inside the parentheses to the outside
			source = source.Replace((App.VBasic == true ? "Narrowing" : "explicit") + " ", "", false, true);

			int opIndex = source.IndexOf(App.VBasic == true ? "Operator " : "operator ");
			// Adding 1 skips the space after the keyword, so nameStart is 9 past opIndex in either
			// spelling. For "operator int(Foo f)", typeName is "int".
			int nameStart = opIndex + "operator".Length + 1;
			int leftParenthesisIndex = source.IndexOf('(', nameStart);
			string cast_source = source.ParenthesesContents(leftParenthesisIndex);

			if (cast_source.Length > 0)
			{
				// Only a single-parameter cast is rewritten. Two or more comma-separated parts
				// leave the text as it is.
				if (cast_source.SplitByDelimiter(',', false).Length == 1)
				{
					string typeName = source.Substring(nameStart, leftParenthesisIndex - nameStart);
					string name = GetNameFromType(typeName);

					source = source.Remove(opIndex, leftParenthesisIndex - opIndex); // remove returned type and name
					source = source.Insert(opIndex, typeName + " " + name); // insert returned type pressed against "to name"
				}
			}
		}
		else
		{
			// For example, with a non-Python, non-JavaScript target, "operator *" becomes
			// "op_multiply", and the parameter list stays in place.
			string name = GetOperatorName(operatorType);
			if (App.VBasic == true)
				source = source.Replace("Operator " + GetSymbol(operatorType), name);
			else
				source = source.Replace("operator " + GetSymbol(operatorType), name);
		}
	}

	/// <summary>
	/// Checks are ordered so that a longer symbol is tested before any shorter symbol it starts
	/// with. The first match wins, and the explicit-cast keyword is tested only after every symbol
	/// check has failed.
	/// </summary>
	public static Cs2VbOperatorType GetOperatorType(string source)
	{
		if (App.VBasic == true)
		{
			// Normalising the keyword lets the Contains checks below use one lowercase spelling.
			source = source.Replace("Operator", "operator", false, true);

			if (source.Contains("operator Not"))
				return Cs2VbOperatorType.OpLogicalNot;
			else if (source.Contains("operator And"))
				return Cs2VbOperatorType.OpBitwiseAnd;
			else if (source.Contains("operator Or"))
				return Cs2VbOperatorType.OpBitwiseOr;
			else if (source.Contains("operator Xor"))
				return Cs2VbOperatorType.OpExclusiveOr;
			else if (source.Contains("operator <>"))
				return Cs2VbOperatorType.OpInequality;
			else if (source.Contains("operator =") || source.Contains("operator ==")) // '=' or '=='
				return Cs2VbOperatorType.OpEquality;
			else if (source.Contains("operator Mod") || source.Contains("operator %"))
				return Cs2VbOperatorType.OpModulus;
		}
		else
		{
			if (source.Contains("operator =="))
				return Cs2VbOperatorType.OpEquality;
			else if (source.Contains("operator !="))
				return Cs2VbOperatorType.OpInequality;
			else if (source.Contains("operator !"))
				return Cs2VbOperatorType.OpLogicalNot;
			else if (source.Contains("operator ~"))
				return Cs2VbOperatorType.OpOnesComplement;
			else if (source.Contains("operator ++"))
				return Cs2VbOperatorType.OpIncrement;
			else if (source.Contains("operator --"))
				return Cs2VbOperatorType.OpDecrement;
			else if (source.Contains("operator %"))
				return Cs2VbOperatorType.OpModulus;
			else if (source.Contains("operator &"))
				return Cs2VbOperatorType.OpBitwiseAnd;
			else if (source.Contains("operator |"))
				return Cs2VbOperatorType.OpBitwiseOr;
			else if (source.Contains("operator ^"))
				return Cs2VbOperatorType.OpExclusiveOr;
		}

		// need to find these separately since both the binary and unary "+" and "-" operators have these symbols in their names and must also do a final check on the parameters

		// these can be checked before parameters
		if (source.Contains("operator *"))
			return Cs2VbOperatorType.OpMultiply;
		else if (source.Contains("operator /"))
			return Cs2VbOperatorType.OpDivision;
		else if (source.Contains("operator <<"))
			return Cs2VbOperatorType.OpLeftShift;
		else if (source.Contains("operator <="))
			return Cs2VbOperatorType.OpLessThanOrEqual;
		else if (source.Contains("operator <"))
			return Cs2VbOperatorType.OpLessThan;
		else if (source.Contains("operator >>"))
			return Cs2VbOperatorType.OpRightShift;
		else if (source.Contains("operator >="))
			return Cs2VbOperatorType.OpGreaterThanOrEqual;
		else if (source.Contains("operator >"))
			return Cs2VbOperatorType.OpGreaterThan;


		// "+" is ambiguous, so the parameter count decides. "operator +(Vec a)" has one part and
		// is OpUnaryPlus, while "operator +(Vec a, Vec b)" has two and is OpAddition. Any other
		// count falls through to the "-" check.
		int startIndex = source.IndexOf("operator +");
		if (startIndex > -1)
		{
			int leftParenthesisIndex = source.IndexOf('(', startIndex);
			string parameters = source.ParenthesesArea(leftParenthesisIndex);
			if (parameters.Length > 0)
			{
				string[] parts = parameters.SplitByDelimiter(',', false);
				if (parts.Length == 1)
					return Cs2VbOperatorType.OpUnaryPlus;
				else if (parts.Length == 2)
					return Cs2VbOperatorType.OpAddition;
			}
		}

		// Same count rule: one parameter is OpUnaryNegation, two is OpSubtraction.
		startIndex = source.IndexOf("operator -");
		if (startIndex > -1)
		{
			int leftParenthesisIndex = source.IndexOf('(', startIndex);
			string parameters = source.ParenthesesArea(leftParenthesisIndex);
			if (parameters.Length > 0)
			{
				string[] parts = parameters.SplitByDelimiter(',', false);
				if (parts.Length == 1)
					return Cs2VbOperatorType.OpUnaryNegation;
				else if (parts.Length == 2)
					return Cs2VbOperatorType.OpSubtraction;
			}
		}

		// The cast keyword is checked only after every symbol test has failed.
		if (source.IndexOf(App.VBasic == true ? "Narrowing" : "explicit", 0, App.VBasic == false) > -1)
			return Cs2VbOperatorType.OpExplicitCast;

		return Cs2VbOperatorType.OpNotConverted;
	}

	/// <summary>
	/// Returns the symbol as it is spelled in the current source language, so ConvertDeclaration
	/// can rebuild the exact "operator X" text it replaces. For types that have no symbol it
	/// returns an empty string.
	/// </summary>
	public static string GetSymbol(Cs2VbOperatorType operatorType)
	{
		switch (operatorType)
		{
			case Cs2VbOperatorType.OpAddition:
				return "+";
			case Cs2VbOperatorType.OpBitwiseAnd:
				return App.VBasic == true ? "And" : "&";
			case Cs2VbOperatorType.OpBitwiseOr:
				return App.VBasic == true ? "Or" : "|";
			case Cs2VbOperatorType.OpDecrement:
				return "--";
			case Cs2VbOperatorType.OpDivision:
				return "/";
			case Cs2VbOperatorType.OpEquality:
				return App.VBasic == true ? "=" : "==";
			case Cs2VbOperatorType.OpExclusiveOr:
				return App.VBasic == true ? "Xor" : "^";
			case Cs2VbOperatorType.OpGreaterThan:
				return ">";
			case Cs2VbOperatorType.OpGreaterThanOrEqual:
				return ">=";
			case Cs2VbOperatorType.OpIncrement:
				return "++";
			case Cs2VbOperatorType.OpInequality:
				return App.VBasic == true ? "<>" : "!=";
			case Cs2VbOperatorType.OpLeftShift:
				return "<<";
			case Cs2VbOperatorType.OpLessThan:
				return "<";
			case Cs2VbOperatorType.OpLessThanOrEqual:
				return "<=";
			case Cs2VbOperatorType.OpLogicalNot:
				return App.VBasic == true ? "Not" : "!";
			case Cs2VbOperatorType.OpModulus:
				return "%";
			case Cs2VbOperatorType.OpMultiply:
				return "*";
			case Cs2VbOperatorType.OpOnesComplement:
				return "~";
			case Cs2VbOperatorType.OpRightShift:
				return ">>";
			case Cs2VbOperatorType.OpSubtraction:
				return "-";
			case Cs2VbOperatorType.OpUnaryNegation:
				return "-";
			case Cs2VbOperatorType.OpUnaryPlus:
				return "+";
			default:
				// This is reached for OpExplicitCast and OpNotConverted.
				return "";
		}
	}

	/// <summary>
	/// Builds a cast method name from the target type. For Python or JavaScript, whitespace is
	/// removed and the result is upper-camel-cased after "to". For Java, "Boolean" and "Integer"
	/// map to "to_bool" and "to_int", and any other type is lowercased after "to_". Any other
	/// target uses "to_" plus the upper-camel form.
	/// </summary>
	public static string GetNameFromType(string typeName)
	{
		if (App.CSharpToPython || App.JavaScript)
			return "to" + CaseUtility.NameToUpperCamelCase(typeName.RemoveWhitespace());
		else if (App.Java)
		{
			string cleanName = CaseUtility.NameToUpperCamelCase(typeName);
			if (cleanName == "Boolean")
				return "to_bool";
			else if (cleanName == "Integer")
				return "to_int";
			else
				return "to_" + cleanName.ToLower();
		}
		else
			return "to_" + CaseUtility.NameToUpperCamelCase(typeName);
	}

	/// <summary>
	/// Python and JavaScript get camelCase names, and other targets get snake_case names. Increment
	/// and decrement return an empty string for JavaScript.
	/// </summary>
	public static string GetOperatorName(Cs2VbOperatorType operatorType)
	{
		switch (operatorType)
		{
			case Cs2VbOperatorType.OpAddition:
				return (App.CSharpToPython || App.JavaScript) ? "opAdd" : "op_add";
			case Cs2VbOperatorType.OpBitwiseAnd:
				return (App.CSharpToPython || App.JavaScript) ? "opBitwiseAnd" : "op_bitwise_and";
			case Cs2VbOperatorType.OpBitwiseOr:
				return (App.CSharpToPython || App.JavaScript) ? "opBitwiseOr" : "op_bitwise_or";
			case Cs2VbOperatorType.OpDecrement:
				if (App.CSharpToPython)
					return "opDecrement";
				else if (App.JavaScript)
					return "";
				else
					return "op_decrement";
			case Cs2VbOperatorType.OpDivision:
				return (App.CSharpToPython || App.JavaScript) ? "opDivide" : "op_divide";
			case Cs2VbOperatorType.OpEquality:
				return (App.CSharpToPython || App.JavaScript) ? "opEquals" : "op_equals";
			case Cs2VbOperatorType.OpExclusiveOr:
				return (App.CSharpToPython || App.JavaScript) ? "opXOr" : "op_xor";
			case Cs2VbOperatorType.OpExplicitCast:
				return "";
			case Cs2VbOperatorType.OpGreaterThan:
				return (App.CSharpToPython || App.JavaScript) ? "opGreaterThan" : "op_greater_than";
			case Cs2VbOperatorType.OpGreaterThanOrEqual:
				return (App.CSharpToPython || App.JavaScript) ? "opGreaterThanOrEquals" : "op_greater_than_or_equals";
			case Cs2VbOperatorType.OpIncrement:
				if (App.CSharpToPython)
					return "opIncrement";
				else if (App.JavaScript)
					return "";
				else
					return "op_increment";
			case Cs2VbOperatorType.OpInequality:
				return (App.CSharpToPython || App.JavaScript) ? "opNotEquals" : "op_not_equals";
			case Cs2VbOperatorType.OpLeftShift:
				return (App.CSharpToPython || App.JavaScript) ? "opLeftShift" : "op_left_shift";
			case Cs2VbOperatorType.OpLessThan:
				return (App.CSharpToPython || App.JavaScript) ? "opLessThan" : "op_less_than";
			case Cs2VbOperatorType.OpLessThanOrEqual:
				return (App.CSharpToPython || App.JavaScript) ? "opLessThanOrEquals" : "op_less_than_or_equals";
			case Cs2VbOperatorType.OpLogicalNot:
				return (App.CSharpToPython || App.JavaScript) ? "opLogicalNot" : "op_logical_not";
			case Cs2VbOperatorType.OpModulus:
				return (App.CSharpToPython || App.JavaScript) ? "opMod" : "op_mod";
			case Cs2VbOperatorType.OpMultiply:
				return (App.CSharpToPython || App.JavaScript) ? "opMultiply" : "op_multiply";
			case Cs2VbOperatorType.OpOnesComplement:
				return (App.CSharpToPython || App.JavaScript) ? "opOnesComplement" : "op_ones_complement";
			case Cs2VbOperatorType.OpRightShift:
				return (App.CSharpToPython || App.JavaScript) ? "opRightShift" : "op_right_shift";
			case Cs2VbOperatorType.OpSubtraction:
				return (App.CSharpToPython || App.JavaScript) ? "opSubtract" : "op_subtract";
			case Cs2VbOperatorType.OpUnaryNegation:
				return (App.CSharpToPython || App.JavaScript) ? "opUnaryNegation" : "op_unary_negation";
			case Cs2VbOperatorType.OpUnaryPlus:
				return (App.CSharpToPython || App.JavaScript) ? "opUnaryPlus" : "op_unary_plus";
			default:
				return "";
        }
	}

	// 'leftParenthesis' parameter is passed by reference
	public static void ConvertCalls(ref string source, string targetPackageName, string className, List<CodeBlock> containedBlocks, List<string> containedStatements, ref int code_block_count, ref int leftParenthesis, ref int rightParenthesis)
	{
		// remove unnecessary parentheses (around "cast")
		if (source.CharAt(leftParenthesis - 1) == '(' && source.CharAtOrDefault(rightParenthesis) == ')')
		{
			// Because the character before leftParenthesis is '(', this search finds the outer
			// parenthesis directly in front of it.
			int parenthesesStart = source.LastIndexOf('(', leftParenthesis - 1);

			bool castOperator = false;
			if (parenthesesStart - 1 > -1)
			{
				char ch = source.CharAt(parenthesesStart - 1);
				// An identifier character, '>', ')' or ']' before the outer '(' means it belongs
				// to a call, indexer or generic, so the pair is kept.
				if (CaseUtility.IsLetter(ch) || ch == '_' || char.IsDigit(ch) || ch == '>' || ch == ')' || ch == ']') // if this is a method call with no parameters
					castOperator = true;
			}

			if (castOperator == false)
			{
				int parenthesesEnd = source.IndexOf(')', rightParenthesis);
				// The pair is removed only when this ')' is the true closing partner of the outer
				// '('.
				if (parenthesesEnd == source.ClosingParenthesis(parenthesesStart))
				{
					// The later ')' is removed first so parenthesesStart still points at the right
					// character.
					source = source.Remove(parenthesesEnd, 1);
					source = source.Remove(parenthesesStart, 1);
					// The removed '(' lay before both positions, so each shifts left by one to
					// keep pointing at the same characters.
					leftParenthesis = leftParenthesis - 1;
					rightParenthesis = rightParenthesis - 1;
				}
			}
		}

		// Every block receives the same ref source and indices, so each one sees the edits made by
		// the blocks before it.
		foreach (CodeBlock currentTypeBlock in containedBlocks)
			currentTypeBlock.ConvertOperatorCalls(ref source, className, targetPackageName, containedBlocks, containedStatements, ref code_block_count, ref leftParenthesis, ref rightParenthesis);
	}

}
