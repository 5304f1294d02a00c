using System;

using System.Collections.Generic;

using System.Text;



static partial class Copyright_LorriVik_g486
{
	/// <summary>
	/// Returns true when the line was consumed as a using directive or was flagged as unsupported,
	/// and false when it is not a using line. With App._g24 set, importLines must be non-null
	/// because Add is called on it.
	/// </summary>
	public static bool _g523(ref string line, List<string> pendingLines, StringBuilder importBlock, string trailingComment, out bool unsupported, out bool aliasHandled, ref int lineIndex, ref string templateHeader, List<string> importLines = null)
	{
		unsupported = false;
		aliasHandled = false;
		if (_g620._g689(line))
		{
			unsupported = true;
			Copyright_LorriVik_g2656._g2679(_g374.ConditionalTypeDef);
			line = _g138.Copyright_LorriVik_g141 + line;
			return true;
		}
		if (Copyright_LorriVik_g3076._g3100(line, 0, "using ", true, true, true))
		{
			bool isDeclaration;
			// "using namespace X" is reduced to "using X" so that both forms share the parsing
			// below. isDeclaration is false for namespace directives and true for member
			// declarations such as "using A::b".
			if (Copyright_LorriVik_g3076._g3100(line, 0, "using namespace ", true, true, true))
			{
				line = Copyright_LorriVik_g3076._g3118(line, "using namespace", "using", true, false, true);
				isDeclaration = false;
			}
			else
				isDeclaration = true;
			// Example: "using namespace Foo::Bar;" becomes "using Foo::Bar;", so target is
			// "Foo::Bar".
			string target = line.Trim().Substring("using".Length).Trim().TrimEnd(';').TrimEnd();
			// A pending template header combined with an alias that has no '(' cannot be
			// expressed. The header is cleared here so it does not carry over to later lines.
			if (templateHeader.Length > 0 && target.IndexOf('(') == -1)
			{
				unsupported = true;
				templateHeader = "";
				Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToCPlus11TemplatesAliases);
				return true;
			}
			// An alias of the form "using X = Y" without a parenthesis is reported as handled with
			// no import produced and the line left unchanged.
			if (target.IndexOf('=') > -1 && target.IndexOf('(') == -1)
				return true;
			if (_g522(ref line, target))
			{
				aliasHandled = true;
				return true;
			}
			// Namespace targets are registered through _g830._g844. Declarations are not
			// registered.
			if (!isDeclaration)
				_g830._g844(target);
			// A declaration whose target starts with either name of any _g365 in
			// _g4014._g4015._g4027, optionally followed by its _g369 text and then "::", is
			// rejected with a note and produces no import.
			if (isDeclaration && _g4014._g4015._g4027 != null)
			{
				foreach (_g365 baseClass in _g4014._g4015._g4027)
				{
					if (_g3044._g3048(target, baseClass._g368 + "::") || _g3044._g3048(target, baseClass.Copyright_LorriVik_g366 + "::") || baseClass._g369.Length > 0 && (_g3044._g3048(target, baseClass._g368 + baseClass._g369 + "::") || _g3044._g3048(target, baseClass.Copyright_LorriVik_g366 + baseClass._g369 + "::")))
					{
						Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToUsingDeclarationsWhichOperateOnBaseClassMembers);
						unsupported = true;
						return true;
					}
				}
			}
			// Targets in std produce no import line, but the method still returns true, so the
			// using line counts as consumed.
			if (target != "std" && !_g3044._g3048(target, "std::"))
			{
				// Pending lines are written out through _g568 before the import is added to the
				// block.
				if (pendingLines.Count > 0)
					_g568(pendingLines, importBlock, false, ref lineIndex);
				string importLine = "";
				if (isDeclaration)
				{
					if (App._g24)
					{
						importLine = "import " + target + ";";
						importLines.Add(importLine);
					}
					else if (App.Copyright_LorriVik_g26)
						importLine = "import " + target;
					else if (App._g49 || App._g45)
					{
						int separatorIndex = _g3044._g3055(target, "::");
						if (separatorIndex > -1)
						{
							string memberName = target.Substring(separatorIndex + 2);
							if (App._g42 || App._g45)
								importLine = "using " + memberName + " = " + target + ";";
							else if (App._g39)
								importLine = "Imports " + memberName + " = " + target;
						}
						else
							return true;
					}
				}
				else if (App._g23 || App._g45)
					importLine = "using " + target + ";";
				else if (App._g25)
					importLine = "Imports " + target;
				else if (App._g24)
				{
					// Namespace imports under _g24 use the wildcard form and are also added to
					// importLines.
					importLine = "import " + target + ".*;";
					importLines.Add(importLine);
				}
				else if (App.Copyright_LorriVik_g26)
					importLine = "from " + target + " import *";
				// Scope separators become dots for every output form, so "from Foo::Bar import *"
				// becomes "from Foo.Bar import *".
				importLine = importLine.Replace("::", ".");
				// An import line is appended only when _g3122 does not find it already in the
				// block, so a repeated using directive adds nothing. Entries are separated by
				// CRLF, and a trailing comment follows its own entry after the _g138._g139 marker.
				if (Copyright_LorriVik_g3076._g3122(importBlock.ToString(), importLine, 0, false, true) == -1)
				{
					if (importBlock.Length == 0)
						importBlock.Append(importLine);
					else
						importBlock.Append("\r\n" + importLine);
					if (trailingComment.Length > 0)
						importBlock.Append(" " + _g138._g139 + trailingComment);
				}
			}
			return true;
		}
		return false;
	}

	public static void _g524(ref string line)
	{
		if (App._g25)
		{
			string condition;
			int conditionIndex;
			if (Copyright_LorriVik_g3076._g3100(line, 0, "If ", true, true, true) || Copyright_LorriVik_g3076._g3100(line, 0, "ElseIf ", true, true, true))
			{
				if (_g3044._g3050(line, " Then"))
				{
					// Example: in "If x Then", start is just past "If" and end is at "Then", so
					// condition is "x". conditionIndex is searched from start so the keyword text
					// itself is not matched.
					int start = _g3044._g3053(line, "If") + "If".Length;
					int end = _g3044._g3055(line, "Then");
					condition = line.Substring(start, end - start).Trim();
					conditionIndex = _g3044._g3053(line, condition, start);
				}
				else
					return;
			}
			else if (Copyright_LorriVik_g3076._g3100(line, 0, "Do While ", true, true, true) || Copyright_LorriVik_g3076._g3100(line, 0, "Loop While ", true, true, true))
			{
				// Loop forms have no closing keyword, so everything after "While" is taken as the
				// condition.
				int start = _g3044._g3053(line, "While") + "While".Length;
				condition = line.Substring(start).Trim();
				conditionIndex = _g3044._g3053(line, condition, start);
			}
			else
				return;
			if (condition.Length > 0)
			{
				string original = condition;
				if (Copyright_LorriVik_g526(ref condition, false))
				{
					line = Copyright_LorriVik_g3076._g3117(line, conditionIndex, original.Length, condition);
					return;
				}
			}
		}
		else if (App.Copyright_LorriVik_g26)
		{
			string trimmed = line.TrimStart();
			if (_g3044._g3048(trimmed, "if ") || _g3044._g3048(trimmed, "elif ") || _g3044._g3048(trimmed, "while "))
			{
				int spaceIndex = trimmed.IndexOf(' ');
				// The colon and trailing spaces are stripped. In "while n > 0:", the condition
				// becomes "n > 0".
				string condition = trimmed.Substring(spaceIndex).TrimStart().TrimEnd(':', ' ');
				string original = condition;
				// A rewrite that only appends " is not None" is rejected, so string or object
				// conditions on these lines stay as written.
				if (Copyright_LorriVik_g526(ref condition, false) && condition != original + " is not None")
				{
					int conditionIndex = Copyright_LorriVik_g3076._g3123(line, original, 0, true);
					line = Copyright_LorriVik_g3076._g3117(line, conditionIndex, original.Length, condition);
					return;
				}
			}
		}
		else
		{
			int openParen = line.IndexOf('(');
			if (openParen == -1)
				return;
			string compact = _g3044._g3045(line);
			if (_g3044._g3048(compact, "if(") || _g3044._g3048(compact, "elseif(") || _g3044._g3048(compact, "while(") || _g3044._g3048(compact, "}while("))
			{
				// _g189 finds the parenthesis matching the first '(', and only the text between
				// the two is replaced. Lines without '(' were already skipped above.
				int closeParen = Copyright_LorriVik_g181._g189(line, openParen);
				string condition = Copyright_LorriVik_g181._g187(line, openParen, closeParen);
				if (Copyright_LorriVik_g526(ref condition, false))
				{
					line = Copyright_LorriVik_g3076._g3117(line, openParen + 1, closeParen - openParen - 1, condition);
					return;
				}
			}
		}
	}

	public static bool Copyright_LorriVik_g526(ref string expression, bool keepNumeric)
	{
		// The literals 0 and 1 become false and true, capitalised when App._g25 is set.
		if (expression == "0")
		{
			if (App._g25)
				expression = "False";
			else
				expression = "false";
			return true;
		}
		if (expression == "1")
		{
			if (App._g25)
				expression = "True";
			else
				expression = "true";
			return true;
		}
		string original = expression;
		string typeName;
		string typeArguments;
		string modifiers;
		// Expressions whose type carries modifiers, or whose type _g3188 cannot determine, are
		// returned unchanged.
		if (_g3505._g3188(expression, out typeName, out typeArguments, out modifiers, false, false) && modifiers.Length == 0)
		{
			_g230 category = _g3505.Copyright_LorriVik_g3576(typeName);
			if (category == _g230.Boolean)
			{
				bool wasParenthesized;
				// Outer parentheses are removed for the analysis and put back on each path that
				// returns true.
				if (_g3245._g3317(expression))
				{
					expression = expression.Substring(1, expression.Length - 2);
					wasParenthesized = true;
				}
				else
					wasParenthesized = false;
				bool changed = false;
				int operatorIndex;
				string logicalOperator;
				// The expression is split only at the first logical operator from _g525, and only
				// where _g204 reports 0 at that index; the operator is taken to be two characters
				// long. Each side is rewritten recursively, so the right side splits again.
				// Example: with a an int and b a char, "a && b" becomes "a != 0 && b != '\0'".
				operatorIndex = _g3044._g3054(expression, 0, _g525, out logicalOperator);
				if (operatorIndex > 0 && Copyright_LorriVik_g181._g204(expression, operatorIndex) == 0)
				{
					string left = expression.Substring(0, operatorIndex).TrimEnd();
					if (Copyright_LorriVik_g526(ref left, keepNumeric))
						changed = true;
					string right = expression.Substring(operatorIndex + 2).TrimStart();
					if (Copyright_LorriVik_g526(ref right, keepNumeric))
						changed = true;
					if (changed)
						expression = left + " " + logicalOperator + " " + right;
				}
				if (changed)
				{
					if (wasParenthesized)
						expression = "(" + expression + ")";
					return true;
				}
				// Negation case. The operand after '!' is rewritten, and the resulting comparison
				// is inverted rather than prefixed. Example: for an int, "!count" gives "count !=
				// 0", which becomes "count == 0". Operands whose symbol has _g2988 set are left
				// alone.
				if (Copyright_LorriVik_g3076._g3100(expression, 0, '!', true))
				{
					string operand = expression.Substring(1);
					bool isExcluded = false;
					string operandType;
					string operandArguments;
					string operandModifiers;
					if (_g3505._g3188(operand, out operandType, out operandArguments, out operandModifiers, false, false))
					{
						_g4062 symbol = Copyright_LorriVik_g4136._g4015.Copyright_LorriVik_g3171(operandType, _g2288._g2297(operandArguments));
						isExcluded = symbol != null && symbol._g2988;
					}
					if (!isExcluded)
					{
						int bangIndex = expression.IndexOf('!');
						string negated = expression.Substring(bangIndex + 1).TrimStart();
						if (Copyright_LorriVik_g526(ref negated, keepNumeric))
						{
							if (_g3044._g3050(negated, "!= 0"))
							{
								// LastIndexOf('!') finds the "!=" that was appended, so only that
								// operator is flipped to "==".
								int index = negated.LastIndexOf('!');
								expression = negated.Substring(0, index) + "== 0";
							}
							else if (App._g25 && _g3044._g3050(negated, " IsNot " + _g2549._g2592))
							{
								int index = negated.LastIndexOf(" IsNot ");
								expression = negated.Substring(0, index) + " Is " + _g2549._g2592;
							}
							else if (App.Copyright_LorriVik_g26 && _g3044._g3050(negated, " is not None"))
							{
								int index = negated.LastIndexOf(" is not ");
								expression = negated.Substring(0, index) + " is None";
							}
							else if (!App._g25 && _g3044._g3050(negated, "!= " + _g2549._g2592))
							{
								int index = negated.LastIndexOf('!');
								expression = negated.Substring(0, index) + "== " + _g2549._g2592;
							}
							else
								expression = "!" + negated;
							if (wasParenthesized)
								expression = "(" + expression + ")";
							return true;
						}
					}
				}
			}
			else
			{
				// Numeric categories (per _g3570) get "!= 0". The value is wrapped in parentheses
				// when _g3319 says it needs them, so an operator inside it is not split by the
				// comparison.
				if (!keepNumeric && _g3505._g3570(category))
				{
					if (_g3245._g3319(expression))
						expression = "(" + expression + ") != 0";
					else
						expression = expression + " != 0";
					return true;
				}
				if (category == _g230.Char)
				{
					if (App._g25)
						expression = expression + " <> ControlChars.NullChar";
					else
						expression = expression + " != '\\0'";
					return true;
				}
				if (category == _g230.String)
				{
					if (App._g25)
						expression = expression + " IsNot " + _g2549._g2592;
					else if (App.Copyright_LorriVik_g26)
						expression = expression + " is not None";
					else
						expression = expression + " != " + _g2549._g2592;
					return true;
				}
				if (category == _g230.Copyright_LorriVik_g223)
				{
					// When _g3185 accepts the type, the value is converted to int before being
					// compared with zero. Under _g24 the conversion uses getValue() instead.
					if (Copyright_LorriVik_g4136._g4015._g3185(typeName))
					{
						if (App._g23 || App._g45)
						{
							if (_g3245._g3319(expression))
								expression = "(int)(" + expression + ") != 0";
							else
								expression = "(int)" + expression + " != 0";
						}
						else if (App._g25)
							expression = "CInt(" + expression + ") != 0";
						else if (App._g24)
						{
							if (_g3245._g3319(expression))
								expression = "(" + expression + ").getValue() != 0";
							else
								expression = expression + ".getValue() != 0";
						}
						return true;
					}
					// For std::optional whose type argument passes _g3579, the test becomes
					// HasValue, a null check, or a Java-style check chosen by Options._g3883.
					// Other output forms leave the expression unchanged and return false.
					if (typeName == "optional" || typeName == "std::optional")
					{
						if (_g3505._g3579(_g2288._g2303(typeArguments)))
						{
							if (App._g49)
							{
								expression = expression + ".HasValue";
								return true;
							}
							else if (App._g45)
							{
								expression = expression + " != null";
								return true;
							}
							else
							{
								if (!App._g24)
								{
									expression = original;
									return false;
								}
								if (Options._g3883._g3887)
									expression = expression + " != null";
								else if (Options._g3883._g3885)
									expression = expression +  ".isPresent()";
								return true;
							}
						}
					}
					_g4062 typeInfo = Copyright_LorriVik_g4136._g4015.Copyright_LorriVik_g3171(typeName);
					if (typeInfo == null || !typeInfo._g688)
					{
						if (App._g25)
							expression = expression + " IsNot " + _g2549._g2592;
						else if (App.Copyright_LorriVik_g26)
							expression = expression + " is not None";
						else
							expression = expression + " != " + _g2549._g2592;
						return true;
					}
				}
			}
		}
		expression = original;
		return false;
	}

	/// <summary>
	/// Turns a header that lists bare parameter names, followed by lines that declare their types,
	/// into a typed parameter list. Only the two declaration kinds are handled, and lineKind
	/// becomes MethodHeader on success. Example: "int f(a, b) int a;" followed by "char *b;"
	/// becomes "int f(int a, char *b)", provided _g2362 yields "a" and "b" as the names.
	/// </summary>
	public static void _g527(ref string line, ref _g619 lineKind, List<string> lines, int lineIndex)
	{
		if (lineKind != _g619.MethodHeaderDeclaration && lineKind != _g619.APIDeclaration)
			return;
		if (App._g39)
		{
			if (_g3044._g3047(line, ')') || _g3044._g3047(line, '}'))
				return;
		}
		else
		{
			// Outside _g39 the header line must end in ';' with a character other than ')' or '}'
			// before it. This means the first type declaration sits on the header line itself,
			// after the ')'.
			if (!_g3044._g3047(line, ';'))
				return;
			char lastChar = Copyright_LorriVik_g3076._g3140(line, line.Length - 2);
			if (lastChar == ')' || lastChar == '}')
				return;
		}
		int closeParen = line.LastIndexOf(')');
		if (closeParen == -1)
			return;
		string trimmed = line.TrimEnd().TrimEnd(';', ' ');
		if (_g3044._g3050(trimmed, Copyright_LorriVik_g1096._g1138))
			return;
		if (_g3044._g3050(trimmed, Copyright_LorriVik_g1096._g1130))
			return;
		int openParen = Copyright_LorriVik_g181._g194(line, closeParen);
		if (openParen == -1)
			return;
		string parameterList = Copyright_LorriVik_g181._g187(line, openParen, closeParen);
		if (parameterList.Length == 0)
			return;
		string[] parameterNames = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(parameterList, ',', false);
		foreach (string parameter in parameterNames)
		{
			// Any parameter that is more than a bare name (as judged by _g2365) means the list is
			// already typed, and nothing changes.
			if (Copyright_LorriVik_g2356._g2365(parameter, 0) != parameter.Trim())
				return;
		}
		List<int> consumedLines = new List<int>();
		Dictionary<string, string> parameterTypes = new Dictionary<string, string>();
		// Declarations on the header line after the ')' are collected first.
		_g528(parameterTypes, line.Substring(closeParen + 1).TrimStart());
		bool canRemove = true;
		int current = lineIndex;
		// App._g83 aborts the scan at once, leaving line and lines untouched.
		while ((current = _g3245._g3300(lines, current + 1, true)) > -1)
		{
			if (App._g83)
				return;
			string text;
			// When the declaration is preceded by an #if or #endif line, an #elif or #else between
			// the header and here means the branches differ. Consumed lines are then not blanked,
			// although their types are still used.
			if (current > lineIndex + 1)
			{
				int previous = current - 1;
				if (!App._g39 && Copyright_LorriVik_g3076._g3100(lines[current - 1], 0, "#if", true, true, true) || App._g39 && Copyright_LorriVik_g3076._g3100(lines[current - 1], 0, "#If", true, true, true))
				{
					consumedLines.Add(current - 1);
					previous--;
				}
				if (!App._g39 && lines[previous].Trim() == "#endif" || App._g39 && lines[previous].Trim() == "#End If")
				{
					for (int k = lineIndex + 1; k < previous; k++)
					{
						if (!App._g39 && (Copyright_LorriVik_g3076._g3100(lines[k], 0, "#elif", true, true, true) || Copyright_LorriVik_g3076._g3100(lines[k], 0, "#else", true, true, true)) || App._g39 && Copyright_LorriVik_g3076._g3100(lines[k], 0, "#Else", true, true, true))
						{
							canRemove = false;
							break;
						}
					}
				}
			}
			text = lines[current].TrimEnd();
			// An #elif or #else branch is skipped through its matching #endif, with depth counting
			// nested #if blocks. The scan resumes on the line after that #endif, and every skipped
			// line is recorded as consumed.
			if (!App._g39 && (Copyright_LorriVik_g3076._g3100(text, 0, "#elif", true, true, true) || Copyright_LorriVik_g3076._g3100(text, 0, "#else", true, true, true)) || App._g39 && Copyright_LorriVik_g3076._g3100(text, 0, "#Else", true, true, true))
			{
				consumedLines.Add(current);
				int depth = 0;
				for (int k = current + 1; k < lines.Count; k++)
				{
					if (!App._g39 && Copyright_LorriVik_g3076._g3100(lines[k], 0, "#if", true, true, true) || App._g39 && Copyright_LorriVik_g3076._g3100(lines[k], 0, "#If", true, true, true))
						depth++;
					else if (!App._g39 && Copyright_LorriVik_g3076._g3100(lines[k], 0, "#endif", true, true, true) || App._g39 && Copyright_LorriVik_g3076._g3100(lines[k], 0, "#End If", true, true, true))
					{
						if (depth == 0)
						{
							current = k + 1;
							text = lines[current].TrimEnd();
							consumedLines.Add(k);
							break;
						}
						depth--;
					}
					consumedLines.Add(k);
				}
			}
			// The first line that does not end in ';' (such as the opening brace) ends the
			// declaration block.
			if (!_g3044._g3047(text, ';'))
				break;
			_g528(parameterTypes, text);
			if (canRemove)
				consumedLines.Add(current);
		}
		// The list is rebuilt only when every parameter name received exactly one type. Any
		// missing name abandons the change.
		if (parameterTypes.Count == parameterNames.Length)
		{
			string parameters = "";
			for (int n = 0; n < parameterNames.Length; n++)
			{
				if (n > 0)
					parameters += ", ";
				string name = parameterNames[n].Trim();
				if (parameterTypes.ContainsKey(name))
				{
					string type = parameterTypes[name];
					parameters = parameters + type + name;
				}
				else
					return;
			}
			// The declarations that followed the ')' on the header line are dropped before the
			// names are replaced with typed parameters.
			line = line.Substring(0, closeParen + 1);
			line = Copyright_LorriVik_g3076._g3117(line, openParen + 1, closeParen - openParen - 1, parameters);
			if (canRemove)
			{
				// Consumed lines are overwritten with "ignore" rather than removed, so the number
				// of lines in the list stays the same.
				foreach (int index in consumedLines)
					lines[index] = "ignore";
			}
			lineKind = _g619.MethodHeader;
		}
	}

	/// <summary>
	/// Adds name-to-type entries from one declaration statement, in which several declarators may
	/// share a base type. An existing name is never overwritten; a duplicate stops processing of
	/// the rest of the statement.
	/// </summary>
	private static void _g528(Dictionary<string, string> parameterTypes, string declaration)
	{
		string text = declaration.Trim().TrimEnd(';', ' ');
		int commaIndex = text.IndexOf(',');
		if (commaIndex > -1)
		{
			string first = text.Substring(0, commaIndex).TrimEnd();
			string name = Copyright_LorriVik_g2356._g2362(first, -1);
			string baseType = first.Substring(0, first.Length - name.Length);
			string modifiers = "";
			// Trailing '*', '&' and space characters are peeled off the base type so that they
			// belong only to the first declarator. Example: "char *p, **q" gives p the type "char
			// *", and q gets "char" plus its own "**".
			for (int k = baseType.Length - 1; k > 0; k--)
			{
				if (baseType[k] != '*' && baseType[k] != '&' && baseType[k] != ' ')
					break;
				char symbol = baseType[k];
				modifiers = Convert.ToString(symbol) + modifiers;
			}
			baseType = baseType.Substring(0, baseType.Length - modifiers.Length);
			if (parameterTypes.ContainsKey(name))
				return;
			parameterTypes.Add(name, baseType + modifiers);
			foreach (string declarator in Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(text.Substring(commaIndex + 1), ',', false))
			{
				string declaratorModifiers = "";
				// Leading pointer and reference marks of each later declarator form that
				// declarator's own modifiers.
				for (int k = 0; k < declarator.Length; k++)
				{
					if (declarator[k] != '*' && declarator[k] != '&' && declarator[k] != ' ')
						break;
					char symbol = declarator[k];
					declaratorModifiers = Convert.ToString(symbol) + declaratorModifiers;
				}
				string declaratorName = declarator.TrimStart(new char[] {'*', '&', ' '});
				if (parameterTypes.ContainsKey(declaratorName))
					return;
				parameterTypes.Add(declaratorName, baseType + declaratorModifiers);
			}
		}
		else
		{
			string name = Copyright_LorriVik_g2356._g2362(text, -1);
			string type = text.Substring(0, text.Length - name.Length);
			if (parameterTypes.ContainsKey(name))
				return;
			parameterTypes.Add(name, type);
		}
	}

	/// <summary>
	/// A line ending in "={0}" after compaction by _g3045 gets everything after its last '='
	/// replaced. Example: "s = {0}" becomes s = "".
	/// </summary>
	public static void _g529(ref string line)
	{
		if (_g3044._g3050(_g3044._g3045(line), "={0}"))
		{
			int index = line.LastIndexOf('=');
			line = line.Substring(0, index) + "= \"\"";
		}
	}

	/// <summary>
	/// Works in two passes. The first pass gives every sizeof a parenthesised operand and
	/// normalises that operand with _g549; for example, "sizeof x" becomes "sizeof (x)". The second
	/// pass rewrites "sizeof(a)/sizeof(...)" as a length expression and sends other parenthesised
	/// operands to _g2430._g2447. App._g83 stops either pass early.
	/// </summary>
	public static void _g530(ref string line)
	{
		int position = -1;
		while ((position = Copyright_LorriVik_g3076._g3123(line, "sizeof", position + 1, true)) > -1)
		{
			if (App._g83)
				return;
			int afterKeyword = position + "sizeof".Length;
			if (Copyright_LorriVik_g3076._g3138(line, afterKeyword) == '(')
			{
				int openParen = line.IndexOf('(', position);
				int closeParen = Copyright_LorriVik_g181._g189(line, openParen);
				if (closeParen > -1)
				{
					string operand = Copyright_LorriVik_g181._g187(line, openParen, closeParen);
					string original = operand;
					_g549(ref operand);
					if (operand != original)
						line = Copyright_LorriVik_g3076._g3117(line, openParen + 1, closeParen - openParen - 1, operand);
				}
			}
			else if (Copyright_LorriVik_g3076._g3138(line, afterKeyword) != '*')
			{
				// A sizeof followed by neither '(' nor '*' has its next word wrapped in
				// parentheses, which the second pass requires.
				string word = _g3245._g3310(line, afterKeyword, _g3243.None);
				if (word.Length > 0)
				{
					int index = Copyright_LorriVik_g3076._g3122(line, word, afterKeyword, false, true);
					line = Copyright_LorriVik_g3076._g3117(line, index, word.Length, "(" + word + ")");
				}
			}
		}
		position = -1;
		while ((position = Copyright_LorriVik_g3076._g3123(line, "sizeof", position + 1, true)) > -1)
		{
			if (App._g83)
				return;
			if (Copyright_LorriVik_g3076._g3138(line, position + "sizeof".Length) != '(')
				continue;
			int openParen = line.IndexOf('(', position);
			int closeParen = Copyright_LorriVik_g181._g189(line, openParen);
			// Element-count pattern. Everything from the first sizeof through the second one's ')'
			// is replaced by a length of the first operand, such as "a.length", "len(a)" or
			// "a.Length". The second operand is not inspected. Output forms outside these three
			// keep the division.
			if (Copyright_LorriVik_g3076._g3138(line, closeParen + 1) == '/')
			{
				int slashIndex = line.IndexOf('/', closeParen);
				if (Copyright_LorriVik_g3076._g3100(line, slashIndex + 1, "sizeof", true, true, true))
				{
					int secondSizeof = _g3044._g3053(line, "sizeof", slashIndex);
					if (Copyright_LorriVik_g3076._g3138(line, secondSizeof + "sizeof".Length) == '(')
					{
						int secondOpen = line.IndexOf('(', secondSizeof);
						int secondClose = Copyright_LorriVik_g181._g189(line, secondOpen);
						if (secondClose > -1)
						{
							string operand = Copyright_LorriVik_g181._g187(line, openParen, closeParen);
							string replacement;
							if (_g3245._g3319(operand))
							{
								if (App.Copyright_LorriVik_g41)
									replacement = "(" + operand + ").length";
								else if (App._g43)
									replacement = "len(" + operand + ")";
								else if (App._g53)
									replacement = "(" + operand + ").Length";
								else
									continue;
							}
							else if (App.Copyright_LorriVik_g41)
								replacement = operand + ".length";
							else if (App._g43)
								replacement = "len(" + operand + ")";
							else if (App._g53)
								replacement = operand + ".Length";
							else
								continue;
							line = Copyright_LorriVik_g3076._g3117(line, position, 1 + secondClose - position, replacement);
							Copyright_LorriVik_g2656._g2679(_g374.SizeOfRatioWasReplaced);
						}
					}
				}
			}
			else if (!App._g43)
			{
				int parenIndex = line.IndexOf('(', position);
				int parenEnd = Copyright_LorriVik_g181._g189(line, parenIndex);
				string typeName = Copyright_LorriVik_g181._g187(line, parenIndex, parenEnd);
				// Operands equal to _g1144 are replaced with _g2869()'s text only under _g42, and
				// only when that text is non-empty.
				if (typeName == Copyright_LorriVik_g1096._g1144)
				{
					if (App._g42 && _g4014._g4015._g2869().Length > 0)
						line = Copyright_LorriVik_g3076._g3117(line, parenIndex + 1, parenEnd - parenIndex - 1, _g4014._g4015._g2869());
				}
				else
				{
					_g230 category = _g3505.Copyright_LorriVik_g3576(typeName);
					if (category != _g230.Copyright_LorriVik_g223 || Copyright_LorriVik_g4136._g4015._g3173(typeName))
						_g2430._g2447(ref line, typeName, category, position, parenEnd);
					else
					{
						string resolved = _g3505.Copyright_LorriVik_g3186(typeName, false);
						if (resolved.Length > 0)
						{
							_g230 resolvedCategory = _g3505.Copyright_LorriVik_g3576(resolved);
							_g2430._g2447(ref line, typeName, resolvedCategory, position, parenEnd);
						}
					}
				}
			}
		}
	}

	public static void Copyright_LorriVik_g531(ref string line, bool flag)
	{
		_g730._g739(ref line);
		Copyright_LorriVik_g4136._g4015.Copyright_LorriVik_g1001(ref line, flag);
	}

	/// <summary>
	/// Deletes occurrences of the _g1104 and _g1140 tokens only where each is followed by a space;
	/// the space is deleted with it.
	/// </summary>
	public static void _g532(ref string line)
	{
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1104 + " ", "", false, true);
		line = Copyright_LorriVik_g3076._g3119(line, Copyright_LorriVik_g1096._g1140 + " ", "", false, true);
	}


}
