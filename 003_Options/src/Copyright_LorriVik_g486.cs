internal static partial class Copyright_LorriVik_g486
{
	/// <summary>
	/// Rewrites a class header in place: it may prepend an abstract modifier, then adds or rewrites
	/// the access modifier, strips a bracketed suffix right after the class name, and removes an
	/// enable_shared_from_this base that names this same class. It returns early once the removed
	/// base leaves a trailing ':' or ',' behind.
	/// </summary>
	public static void _g502(ref string line, string className, int lineNumber, string typeKeyword, bool isPrivate, string accessSpecifier, bool accessFlag)
	{
		string qualifiedName;
		// An empty namespace gives the bare class name; otherwise the names are joined with a dot,
		// so namespace "Geo" and class "Shape" give "Geo.Shape" for the lookup below.
		var namespaceName = _g4014._g4015._g2878;
		if (namespaceName.Length > 0)
		{
			qualifiedName = namespaceName + "." + className;
		}
		else
		{
			qualifiedName = className;
		}
		// The lookup may give null, so the flag on the result is only read after the null check in
		// the next condition.
		var classInfo = Copyright_LorriVik_g4136._g4015._g3172(qualifiedName, lineNumber);
		if (!App.Copyright_LorriVik_g26 && classInfo != null && classInfo.Copyright_LorriVik_g2996)
		{
			if (App._g39)
			{
				// The keyword goes after the prefix from _g3094, and the rest of the line is
				// trimmed at the start, so it sits directly before the existing declaration text.
				line = Copyright_LorriVik_g3076._g3094(line) + "MustInherit " + line.TrimStart();
			}
			else if (App._g42 || App.Copyright_LorriVik_g41 || App._g47)
			{
				line = Copyright_LorriVik_g3076._g3094(line) + "abstract " + line.TrimStart();
			}
		}
		if (!App.Copyright_LorriVik_g26)
		{
			// A class with no recorded access level gets a public modifier only when it is not
			// private; a private one is left with none. A recorded level is passed to _g499
			// instead.
			if (_g4014._g4015.Copyright_LorriVik_g2861 == CSharpAccessLevel.None) // there is not an access level
			{
				if (!isPrivate) // is not private
				{
					if (App._g39)
					{
						line = Copyright_LorriVik_g3076._g3094(line) + "Public " + line.Trim();
					}
					else
					{
						line = Copyright_LorriVik_g3076._g3094(line) + Copyright_LorriVik_g1096._g1134 + " " + line.Trim();
					}
				}
			}
			else
			{
				_g499(ref line, accessSpecifier, accessFlag, false);
			}
		}

		// Remove C++ remnant left over from unsupported base class template spcialization
		int afterName = Copyright_LorriVik_g3076._g3123(line, typeKeyword, 0, true) + typeKeyword.Length + 1 + className.Length;
		int sharedIndex;
		// afterName is the position just past the class name, assuming one character between the
		// keyword and the name. For "class Foo<int>" with the keyword at 0, it is 0+5+1+3 = 9,
		// which is the '<'.
		if (afterName < line.Length)
		{
			var nextChar = Copyright_LorriVik_g3076._g3138(line, afterName);
			if (App._g39)
			{
				// Under App._g39 the suffix is looked for in round brackets; every other target
				// looks for angle brackets.
				if (nextChar == '(')
				{
					int openParen = line.IndexOf('(', afterName);
					int closeParen = Copyright_LorriVik_g181._g189(line, openParen);
					if (closeParen > -1)
					{
						// The removal spans the opening bracket through its match inclusive. With
						// the bracket at 9 and its match at 13, 1+13-9 = 5 characters ("<int>")
						// go. A -1 from the matching search leaves the line untouched.
						line = line.Remove(openParen, (1 + closeParen) - openParen);
						Copyright_LorriVik_g2656._g2679(_g374.CPlusTemplateSpecializationIsRemoved);
					}
				}
			}
			else if (nextChar == '<')
			{
				int openAngle = line.IndexOf('<', afterName);
				int closeAngle = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, openAngle);
				if (closeAngle > -1)
				{
					line = line.Remove(openAngle, (1 + closeAngle) - openAngle);
					Copyright_LorriVik_g2656._g2679(_g374.CPlusTemplateSpecializationIsRemoved);
				}
			}
		}

		// Remove C++ remnant from ": public std::enable_shared_from_this< Classname >"
		// or ": std::enable_shared_from_this< Classname >"
		line = Copyright_LorriVik_g3076._g3119(line, "std::enable_shared_from_this", "enable_shared_from_this", false, true);
		// Both the qualified spelling and the public-prefixed spelling are rewritten to the bare
		// name, so the single search that follows finds either one.
		line = Copyright_LorriVik_g3076._g3119(line, "public enable_shared_from_this", "enable_shared_from_this", false, true);
		sharedIndex = Copyright_LorriVik_g3076._g3123(line, "enable_shared_from_this", 0, true);
		if (sharedIndex > -1)
		{
			int afterShared = sharedIndex + "enable_shared_from_this".Length;
			char openChar;
			// The bracket style here depends on App._g25, not on the App._g39 flag used for the
			// class-name suffix above.
			if (App._g25)
			{
				openChar = '(';
			}
			else
			{
				openChar = '<';
			}
			if (afterShared < line.Length && Copyright_LorriVik_g3076._g3138(line, afterShared) == openChar)
			{
				int openIndex = line.IndexOf(openChar, afterShared);
				int closeIndex;
				if (App._g25)
				{
					closeIndex = Copyright_LorriVik_g181._g189(line, openIndex);
				}
				else
				{
					closeIndex = Copyright_LorriVik_g181.Copyright_LorriVik_g211(line, openIndex);
				}
				if (closeIndex > -1)
				{
					// The base is removed only when its argument is exactly this class's name,
					// prefixed by "Of " under App._g25. For example,
					// "enable_shared_from_this<Node>" in class Node matches, but "<Other>" does
					// not.
					if ((App._g25 && Copyright_LorriVik_g181._g187(line, openIndex, closeIndex) == "Of " + className) || (!App._g25 && Copyright_LorriVik_g181._g187(line, openIndex, closeIndex) == className))
					{
						// Removes from the start of the base name through its closing bracket, so
						// only the separators around it remain.
						line = line.Remove(sharedIndex, (1 + closeIndex) - sharedIndex);
						// If the removal leaves a ':' or ',' at the end of the line, the base was
						// last in the list, and that dangling separator and any spaces are
						// trimmed.
						if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(line, -1, ':', true)) // if it's first in an inheritance list
						{
							line = line.TrimEnd(':', ' ');
							return;
						}
						else if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(line, -1, ',', true))
						{
							line = line.TrimEnd(',', ' ');
							return;
						}
						else
						{
							// Otherwise, a comma now standing at the base's former position
							// belongs to the next base and is dropped, after which _g3125 is
							// applied to the line.
							if (sharedIndex < line.Length && Copyright_LorriVik_g3076._g3138(line, sharedIndex) == ',')
							{
								int commaIndex = line.IndexOf(',', sharedIndex);
								line = line.Remove(commaIndex, 1);
								Copyright_LorriVik_g3076._g3125(ref line);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Turns an assignment to an element of a string variable, such as "s[2] = 'a';", into "s =
	/// &lt;helper&gt;.changeCharacter(s, 2, 'a');". It also registers the string helper through
	/// _g3937 so the helper class gets emitted.
	/// </summary>
	public static void _g503(ref string line, string variableName, int bracketIndex, int startIndex)
	{
		if (Copyright_LorriVik_g3076._g3100(line, 0, variableName + "[", true, true, true)) // if it's an array element
		{
			int equalsIndex = line.IndexOf('=', startIndex);
			// The new value is everything after the first '=' found from startIndex, trimmed and
			// with trailing semicolons removed.
			string newValue = line.Substring(equalsIndex + 1).Trim().TrimEnd(';');
			var index = Copyright_LorriVik_g181.Copyright_LorriVik_g186(line, bracketIndex);
			string methodName = "changeCharacter";
			line = Copyright_LorriVik_g3076._g3094(line) + variableName + " = " + HelperClassesCPlusToJava.StringFunctionsClassNamePackageQualified + "." + methodName + "(" + variableName + ", " + index + ", " + newValue + ");";
			_g3928._g3937(_g3927.StringFunctionsHelper);
		}
	}
	/// <summary>
	/// Handles variable-argument macros line by line. Declaration, start and end lines are passed
	/// to _g138._g147 and flagged as handled. Each "va_arg(list, T)" is replaced with a read from
	/// LegacyParamArray[ParamCount], and the follow-up statements go into appendedLines, each
	/// prefixed with "\r\n", for the caller to place after the line.
	/// </summary>
	public static void _g504(ref string line, System.Text.StringBuilder appendedLines, ref bool paramCountDeclared, out bool handled)
	{
		handled = false;
		// Remove lines that are library variable initializations for variable numbers of arguments
		if ((App._g39 && Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(line, -1, "As va_list", true, true, true)) || Copyright_LorriVik_g3076._g3100(line, 0, "va_list ", true, true, true))
		{
			line = _g138._g147(line);
			handled = true;
			return;
		}
		// Convert library setup functions to code that is intended to emulate them
		if (Copyright_LorriVik_g3076._g3100(line, 0, "va_start(", true, true, true) || Copyright_LorriVik_g3076._g3100(line, 0, "va_start (", true, true, true))
		{
			// paramCountDeclared is owned by the caller and carries over between calls. The first
			// start macro appends a declaration of ParamCount, and later ones only reset it to -1.
			// Under App._g43, both cases append the same plain assignment.
			if (paramCountDeclared) // if it is after the first time
			{
				if (App._g39)
				{
					appendedLines.Append("\r\n" + Copyright_LorriVik_g3076._g3094(line) + "ParamCount = -1");
				}
				else if (App._g43)
				{
					appendedLines.Append("\r\n" + Copyright_LorriVik_g3076._g3094(line) + "ParamCount = -1");
				}
				else if (App._g42 || App.Copyright_LorriVik_g41 || App._g47)
				{
					appendedLines.Append("\r\n" + Copyright_LorriVik_g3076._g3094(line) + "ParamCount = -1;");
				}
			}
			else
			{
				paramCountDeclared = true;
				if (App._g39)
				{
					appendedLines.Append("\r\n" + Copyright_LorriVik_g3076._g3094(line) + "Dim ParamCount As Integer = -1");
				}
				else if (App._g43)
				{
					appendedLines.Append("\r\n" + Copyright_LorriVik_g3076._g3094(line) + "ParamCount = -1");
				}
				else if (App._g42 || App.Copyright_LorriVik_g41 || App._g47)
				{
					appendedLines.Append("\r\n" + Copyright_LorriVik_g3076._g3094(line) + "int ParamCount = -1;");
				}
			}
			line = _g138._g147(line);
			handled = true;
			return;
		}
		if (Copyright_LorriVik_g3076._g3100(line, 0, "va_end(", true, true, true) || Copyright_LorriVik_g3076._g3100(line, 0, "va_end (", true, true, true))
		{
			line = _g138._g147(line);
			handled = true;
			return;
		}
		int vaArgIndex = -1;
		// Each search resumes one past the previous hit. App._g83 is checked on every pass and
		// ends the method at once.
		while ((vaArgIndex = Copyright_LorriVik_g3076._g3122(line, "va_arg", vaArgIndex + 1, false, true)) > -1)
		{
			if (App._g83)
			{
				return;
			}
			int openParen = Copyright_LorriVik_g3076._g3122(line, '(', vaArgIndex);
			// The '(' must follow "va_arg" directly or after one character, so both "va_arg(" and
			// "va_arg (" are accepted.
			if (openParen == vaArgIndex + "va_arg".Length || openParen == vaArgIndex + "va_arg".Length + 1)
			{
				int closeParen = Copyright_LorriVik_g181._g189(line, openParen);
				if (closeParen > -1)
				{
					string[] arguments = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181._g187(line, openParen, closeParen), ',', false);
					// Only the two-argument form is rewritten, and the second argument is taken as
					// the type. For example, "int x = va_arg(ap, int);" becomes "int x =
					// (int)LegacyParamArray[ParamCount];" on the last branch, with "ParamCount++;"
					// appended.
					if (arguments.Length == 2)
					{
						string typeName = arguments[1].Trim();
						if (App._g39)
						{
							line = Copyright_LorriVik_g3076._g3117(line, vaArgIndex, 1 + closeParen - vaArgIndex, "CType(LegacyParamArray(ParamCount), " + typeName + ")");
							appendedLines.Append("\r\n" + Copyright_LorriVik_g3076._g3094(line) + "ParamCount += 1");
						}
						else if (App._g43)
						{
							line = Copyright_LorriVik_g3076._g3117(line, vaArgIndex, 1 + closeParen - vaArgIndex, "LegacyParamArray[ParamCount]");
							appendedLines.Append("\r\n" + Copyright_LorriVik_g3076._g3094(line) + "ParamCount += 1");
						}
						else if (App._g42 || App.Copyright_LorriVik_g41 || App._g47)
						{
							line = Copyright_LorriVik_g3076._g3117(line, vaArgIndex, 1 + closeParen - vaArgIndex, "(" + typeName + ")LegacyParamArray[ParamCount]");
							appendedLines.Append("\r\n" + Copyright_LorriVik_g3076._g3094(line) + "ParamCount++;");
						}
					}
				}
			}
		}
	}
	public static void _g505(ref string line)
	{
		line = Copyright_LorriVik_g3076._g3118(line, "( *", "(*", true, false, true);
		int index = -1;
		while ((index = Copyright_LorriVik_g3076._g3122(line, "(*", index + 1, false, true)) > -1)
		{
			if (App._g83)
			{
				return;
			}
			int closeParen = Copyright_LorriVik_g181._g189(line, index);
			// A rewrite needs a matching ')', contents other than a lone "*", and a '('
			// immediately after the closing paren, which marks a call.
			if (closeParen != -1 && (Copyright_LorriVik_g181._g187(line, index, closeParen) != "*") && line.Length > closeParen + 1 && Copyright_LorriVik_g3076._g3138(line, closeParen + 1) == '(')
			{
				if (App._g24 || App.Copyright_LorriVik_g26)
				{
					// Edits go from right to left so that earlier indices stay valid. For
					// "(*fp)(x)" with the paren at 0 and its match at 4, the steps give
					// "(*fp).invoke(x)", then "(*fp.invoke(x)", then "fp.invoke(x)".
					line = line.Insert(closeParen + 1, ".invoke");
				}
				line = line.Remove(closeParen, 1);
				line = line.Remove(index, 2);
				if (App._g25)
				{
					// The replacement runs over the whole line and turns any member-pointer
					// remnant after Me or this into a plain member access.
					line = line.Replace("Me.*", "Me.");
				}
				else
				{
					line = line.Replace("this.*", "this.");
				}
			}
		}
	}
	public static void Copyright_LorriVik_g506(ref string line)
	{
		line = Copyright_LorriVik_g3076._g3118(line, "-> *", "->*", true, false, true);
		int index = -1;
		while ((index = Copyright_LorriVik_g3076._g3122(line, "->*", index + 1, false, true)) > -1)
		{
			if (App._g83)
			{
				return;
			}
			if (Copyright_LorriVik_g181._g200(line, index, _g179.Round))
			{
				int openParen = Copyright_LorriVik_g181._g188(line, index, _g179.Round);
				int closeParen = Copyright_LorriVik_g181._g189(line, openParen);
				if (closeParen != -1 && line.Length > closeParen + 1 && Copyright_LorriVik_g3076._g3138(line, closeParen + 1) == '(')
				{
					if (App._g24 || App.Copyright_LorriVik_g26)
					{
						line = line.Insert(closeParen + 1, ".invoke");
					}
					line = line.Remove(closeParen, 1);
					// The enclosing ')' is removed first, then everything from just after '('
					// through the '*' of "->*", then the '('. For "(o->*pm)(x)" with '(' at 0 and
					// "->*" at 2, this gives "(o->*pm(x)", then "(pm(x)", then "pm(x)".
					line = line.Remove(openParen + 1, (index + 2) - openParen);
					line = line.Remove(openParen, 1);
				}
			}
		}

		line = Copyright_LorriVik_g3076._g3118(line, ". *", ".*", true, false, true);
		index = -1;
		while ((index = Copyright_LorriVik_g3076._g3122(line, ".*", index + 1, false, true)) > -1)
		{
			if (App._g83)
			{
				return;
			}
			if (Copyright_LorriVik_g181._g200(line, index, _g179.Round))
			{
				int dotOpenParen = Copyright_LorriVik_g181._g188(line, index, _g179.Round);
				int dotCloseParen = Copyright_LorriVik_g181._g189(line, dotOpenParen);
				if (dotCloseParen != -1 && line.Length > dotCloseParen + 1 && Copyright_LorriVik_g3076._g3138(line, dotCloseParen + 1) == '(')
				{
					if (App._g24 || App.Copyright_LorriVik_g26)
					{
						line = line.Insert(dotCloseParen + 1, ".invoke");
					}
					line = line.Remove(dotCloseParen, 1);
					// The operator here is two characters long, so the length ends at index+1.
					// "(o.*pm)(x)" becomes "pm(x)" the same way.
					line = line.Remove(dotOpenParen + 1, (index + 1) - dotOpenParen);
					line = line.Remove(dotOpenParen, 1);
				}
			}
		}
	}
	/// <summary>
	/// Replaces explicit calls to operator methods, such as "Vec.op_Addition(a, b)", with the
	/// matching infix or prefix expression, giving "(a + b)". It leaves the call untouched when the
	/// operand count does not fit the operator.
	/// </summary>
	public static void _g507(ref string line)
	{
		int index = -1;
		while (line.Length > index && (index = Copyright_LorriVik_g3076._g3122(line, "op_", index + 1, true, false)) > -1)
		{
			if (App._g83)
			{
				return;
			}
			// An occurrence is skipped when _g2358 accepts the character just before "op_", so
			// "op_" inside a longer name is not treated as an operator call.
			if (index > 0 && Copyright_LorriVik_g2356._g2358(line[index - 1]))
			{
				continue;
			}
			int openParen = line.IndexOf('(', index);
			// With no '(' after a match, no later match on the line can be a call either, so the
			// method stops.
			if (openParen == -1)
			{
				return;
			}
			string operatorName = line.Substring(index, openParen - index).Trim();
			if (operatorName == "op_Explicit") // explicit conversions
			{
				Copyright_LorriVik_g2656._g2679(_g374.OpExplicitMustBeConvertedManually);
				continue; // go to next item
			}
			// The type is read from index-2, skipping the '.' that joins it to the operator name.
			string typeName = Copyright_LorriVik_g2356._g2363(line, index - 1 - 1);
			if (typeName.Length != 0)
			{
				if (operatorName == "op_Implicit")
				{
					// An implicit conversion becomes a cast: "T.op_Implicit(x)" turns into
					// "(T)(x)".
					line = Copyright_LorriVik_g3076._g3118(line, typeName + "." + operatorName, "(" + typeName + ")", true, false, true);
				}
				else
				{
					string arguments = Copyright_LorriVik_g181.Copyright_LorriVik_g186(line, openParen);
					if (arguments.Trim().Length != 0)
					{
						string[] operands = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(arguments, ',', false);
						string expression = "";
						switch (operatorName)
						{
							case "op_Addition":
							{
								// Every case checks the operand count first. A mismatch leaves the
								// expression empty, and the line is not changed for that call.
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " + " + operands[1].Trim();
								break;
							}
							case "op_BitwiseAnd":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " & " + operands[1].Trim();
								break;
							}
							case "op_BitwiseOr":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " | " + operands[1].Trim();
								break;
							}
							case "op_Decrement":
							{
								if (operands.Length != 1)
								{
									break;
								}
								expression = operands[0].Trim() + "--";
								break;
							}
							case "op_Division":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " / " + operands[1].Trim();
								break;
							}
							case "op_Equality":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " == " + operands[1].Trim();
								break;
							}
							case "op_ExclusiveOr":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " ^ " + operands[1].Trim();
								break;
							}
							case "op_GreaterThan":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " > " + operands[1].Trim();
								break;
							}
							case "op_GreaterThanOrEqual":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " >= " + operands[1].Trim();
								break;
							}
							case "op_Increment":
							{
								if (operands.Length != 1)
								{
									break;
								}
								expression = operands[0].Trim() + "++";
								break;
							}
							case "op_Inequality":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " != " + operands[1].Trim();
								break;
							}
							case "op_LeftShift":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " << " + operands[1].Trim();
								break;
							}
							case "op_LessThan":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " < " + operands[1].Trim();
								break;
							}
							case "op_LessThanOrEqual":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " <= " + operands[1].Trim();
								break;
							}
							case "op_Modulus":
							{
								if (operands.Length != 2)
								{
									break;
								}
								// Under App._g39 the modulus operator is written as the keyword
								// Mod rather than '%'.
								if (App._g39) // VB.NET
								{
									expression = operands[0].Trim() + " Mod " + operands[1].Trim();
								}
								else
								{
									expression = operands[0].Trim() + " % " + operands[1].Trim();
								}
								break;
							}
							case "op_Multiply":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " * " + operands[1].Trim();
								break;
							}
							case "op_Negation":
							{
								if (operands.Length != 1)
								{
									break;
								}
								expression = "!" + operands[0].Trim();
								break;
							}
							case "op_OnesComplement":
							{
								if (operands.Length != 1)
								{
									break;
								}
								expression = "~" + operands[0].Trim();
								break;
							}
							case "op_RightShift":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " >> " + operands[1].Trim();
								break;
							}
							case "op_Subtraction":
							{
								if (operands.Length != 2)
								{
									break;
								}
								expression = operands[0].Trim() + " - " + operands[1].Trim();
								break;
							}
							case "op_UnaryNegation":
							{
								if (operands.Length != 1)
								{
									break;
								}
								expression = "-" + operands[0].Trim();
								break;
							}
							case "op_UnaryPlus":
							{
								if (operands.Length == 1)
								{
									expression = "+" + operands[0].Trim();
								}
								break;
							}
						}
						if (expression.Length > 0)
						{
							// The argument text inside the parentheses is replaced before the
							// "T.op_X" prefix is removed, because removing the prefix first would
							// shift openParen. The parentheses are kept, so the result stays
							// grouped.
							line = Copyright_LorriVik_g3076._g3117(line, openParen + 1, arguments.Length, expression);
							line = Copyright_LorriVik_g3076._g3118(line, typeName + "." + operatorName, "", false, false, true);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Each "qualifier::destructorName" not directly followed by '(' or '[' is replaced with
	/// "replacementMethod(qualifier)". For example, "obj::D" with replacement "Free" becomes
	/// "Free(obj)".
	/// </summary>
	public static void _g508(ref string line, string destructorName, string replacementMethod)
	{
		// This is how C++ specifies the destructor for a local variable, calling it seemingly like
		// a normal function. Since these destructors will not generally be written in Java and C#,
		// especially at our initial conversion target levels, we convert them to be used as if they
		// were a method for an object pointer, which will have to be replaced with something with
		// that name
		int index = -1;
		while ((index = Copyright_LorriVik_g3076._g3122(line, "::" + destructorName, index + 1, false, true)) > -1)
		{
			if (App._g83)
			{
				return;
			}
			char nextChar = Copyright_LorriVik_g3076._g3138(line, index + "::".Length + destructorName.Length);
			switch (nextChar)
			{
				case '(':
				case '[':
					break;
				default:
				{
					string qualifier = _g3245._g3309(line, index, _g3243.None).Trim();
					if (qualifier.Length > 0)
					{
						// The start is found by counting back the trimmed qualifier's length from
						// the "::". This assumes the qualifier sits directly against the "::".
						int start = index - qualifier.Length;
						line = Copyright_LorriVik_g3076._g3117(line, start, qualifier.Length + "::".Length + destructorName.Length, replacementMethod + "(" + qualifier + ")");
					}
					break;
				}
			}
		}
	}
	/// <summary>
	/// Scans each '[' on the line to rewrite array allocations. Stars just before a bracket are
	/// removed and counted as pointer levels. After the "new" keyword, a temporary null-array
	/// wrapper is removed, a single fixed-size allocation may be turned into a helper-type
	/// construction, or extra "[]" pairs are added for pointer levels.
	/// </summary>
	public static void _g509(ref string line)
	{
		// find array elements
		int openBracket = -1;
		// The loop continues only while the '[' found is past position 0, so a bracket at the very
		// start of the line ends the scan.
		while ((openBracket = Copyright_LorriVik_g3076._g3122(line, '[', openBracket + 1)) > 0)
		{
			if (App._g83)
			{
				return;
			}
			int closeBracket = Copyright_LorriVik_g181._g189(line, openBracket);
			if (closeBracket == -1)
			{
				return;
			}
			// check to make sure this isn't a numerical bracket, but is given by itself like we can see in
			// Cryptlib "cert.c" where pkiUserType is not an array but instead is delcared an array (so we can get
			// a reference to it) as "pkiUserType *[]":
			if (Copyright_LorriVik_g3076._g3140(line, openBracket - 1) != ']')
			{
				// support more than one level of pointers: group
				int pointerLevel = 0;
				// Each star removed shifts the brackets left by one, so both indices are
				// decremented to keep pointing at the same characters. The next search then
				// resumes just past the shifted bracket.
				while (Copyright_LorriVik_g3076._g3140(line, openBracket - 1) == '*')
				{
					pointerLevel++;
					int starIndex = line.LastIndexOf('*', openBracket - 1);
					line = line.Remove(starIndex, 1);
					openBracket--;
					closeBracket--;
				}
				// first, find the variable name:
				string typeName;
				string typeArguments;
				char previousChar = Copyright_LorriVik_g3076._g3140(line, openBracket - 1);
				// Under App._g25, generic arguments sit in round brackets before the '[', and
				// elsewhere in angle brackets. These arguments are captured whole, with their
				// brackets, in typeArguments.
				if (App._g25) // VB.NET, we're in the array dimension
				{
					if (previousChar == ')')
					{
						int closeParen = line.LastIndexOf(')', openBracket - 1);
						int openParen = Copyright_LorriVik_g181._g194(line, closeParen);
						if (openParen == -1)
						{
							return;
						}
						typeName = Copyright_LorriVik_g2356._g2363(line, openParen - 1);
						typeArguments = line.Substring(openParen, (1 + closeParen) - openParen);
					}
					else
					{
						typeName = Copyright_LorriVik_g2356._g2363(line, openBracket - 1);
						typeArguments = "";
					}
				}
				else // other
				{
					if (previousChar == '>')
					{
						int closeAngle = line.LastIndexOf('>', openBracket - 1);
						int openAngle = Copyright_LorriVik_g181._g212(line, closeAngle);
						if (openAngle == -1)
						{
							return;
						}
						typeName = Copyright_LorriVik_g2356._g2363(line, openAngle - 1);
						typeArguments = line.Substring(openAngle, (1 + closeAngle) - openAngle);
					}
					else
					{
						typeName = Copyright_LorriVik_g2356._g2363(line, openBracket - 1);
						typeArguments = "";
					}
				}
				if (typeName.Length == 0)
				{
					return;
				}
				// see if it has the word "new" before it
				int typeIndex = _g3044._g3055(line, typeName, openBracket);
				if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(line, typeIndex - 1, _g2549.Copyright_LorriVik_g2586 + " ", false, false, true))
				{
					int newIndex = _g3044._g3055(line, _g2549.Copyright_LorriVik_g2586, typeIndex);
					if (Copyright_LorriVik_g3076.Copyright_LorriVik_g3101(line, newIndex - 1, "DorbevoTempNullArray(", false, false, true))
					{
						int nullArrayParen = newIndex - 1;
						int nullArrayClose = Copyright_LorriVik_g181._g189(line, nullArrayParen);
						// The wrapper's closing paren is removed before the wrapper's opening
						// text, so the earlier removal does not shift the index already found.
						line = line.Remove(nullArrayClose, 1);
						int nullArrayIndex = _g3044._g3055(line, _g489, newIndex - 1);
						line = line.Remove(nullArrayIndex, "DorbevoTempNullArray(".Length);
					}
					else
					{
						// handle single fixed sized arrays which may be setup like
						// "int[] a = new int[1]"
						if (pointerLevel == 0) // arrays don't have pointer levels
						{
							// The rewrite applies only when _g209 reports that the first bracket
							// pair closes at closeBracket, and only for types that _g620._g688
							// rejects.
							if (closeBracket == Copyright_LorriVik_g181._g209(line, openBracket))
							{
								_g3505.Copyright_LorriVik_g3576(typeName);
								if (!_g620._g688(typeName))
								{
									// get the size of the array dimension
									int sizeOpen = line.IndexOf('[', newIndex);
									int sizeClose = Copyright_LorriVik_g181._g189(line, sizeOpen);
									string size = Copyright_LorriVik_g181._g187(line, sizeOpen, sizeClose);
									// we can't generally retain it if the array size is not explictly declared, e.g: "int[] a = new int[]{1, 2, 3};"
									if (size.Length != 0 && Options._g3883._g3889)
									{
										// add the using statement for std::array or std.array
										_g3928._g3937(_g3927._g3822);
										Copyright_LorriVik_g3021._g3043(ref typeName);
										if (typeArguments.Length > 0)
										{
											Copyright_LorriVik_g3021._g3043(ref typeArguments);
										}
										_g3822._g3830(typeName + typeArguments);
										line = Copyright_LorriVik_g3076._g3117(line, newIndex, 1 + sizeClose - newIndex, _g3822._g3827 + "." + _g3822._g3833(typeName + typeArguments) + "(" + size + ")");
									}
								}
							}
						}
						else
						{
							if (line[openBracket - 1] == ' ')
							{
								// A space between the type and '[' is dropped first, and both
								// indices move left with it.
								line = line.Remove(openBracket - 1, 1);
								openBracket--;
								closeBracket--;
							}
							if ((Copyright_LorriVik_g181.Copyright_LorriVik_g186(line, openBracket, closeBracket).IndexOf(',') <= -1))
							{
								// Pointer levels are folded into extra bracket pairs only for
								// one-dimensional brackets, where there is no comma inside. The
								// count passed is one less than the number of stars, so "**"
								// passes 1.
								line = line.Insert(closeBracket + 1, Copyright_LorriVik_g3076.Copyright_LorriVik_g3146(pointerLevel - 1, "[]"));
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// When the string option is on and an initializer follows position, it rewrites "= new T[...]"
	/// for the _g620._g668 type. A brace list of characters becomes a string literal, and a bare
	/// size becomes an empty string built from a character array one shorter than that size.
	/// </summary>
	public static void _g510(ref string line, ref int lineIndex, ref int position)
	{
		if (position < line.Length)
		{
			// Under App._g25, any '=' after position counts. Other targets need the character that
			// _g3138 reads at position to be '='.
			if ((App._g25 && (line.IndexOf('=', position) > -1)) || (!App._g25 && Copyright_LorriVik_g3076._g3138(line, position) == '='))
			{
				// strings are handled differently than arrays
				if (Options._g850._g863)
				{
					line = Copyright_LorriVik_g3076._g3118(line, _g620._g668 + " [", _g620._g668 + "[", true, false, true);
					int equalsIndex = line.IndexOf('=', position);
					if (Copyright_LorriVik_g3076._g3100(line, equalsIndex + 1, _g2549.Copyright_LorriVik_g2586 + " " + _g620._g668 + "[", true, true, true))
					{
						int openBracket = line.IndexOf('[', equalsIndex);
						int closeBracket = Copyright_LorriVik_g181._g189(line, openBracket);
						if (closeBracket > -1)
						{
							// is it followed by "{num}"?
							if (closeBracket < line.Length && Copyright_LorriVik_g3076._g3138(line, closeBracket + 1) == '{')
							{
								int openBrace = line.IndexOf('{', closeBracket + 1); // follows the open array bracket "["
								int closeBrace = Copyright_LorriVik_g181._g189(line, openBrace);
								if (closeBrace > -1)
								{
									string[] elements = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(Copyright_LorriVik_g181._g187(line, openBrace, closeBrace), ',', false);
									string literal = "\"";
									// Elements are joined in order until a terminating zero is
									// met, so {'h','i','\0'} gives "hi". Anything after the
									// terminator is dropped.
									for (int index = 0; index < elements.Length; index++)
									{
										if (App._g39)
										{
											if (elements[index].Trim() == "ControlChars.NullChar" || elements[index].Trim() == "0") // we've reached the terminating zero
											{
												break;
											}
											else
											{
												literal += elements[index].Trim().Substring(1, elements[index].Trim().Length - 3); // knock off quotes and decimal character values
											}
										}
										else
										{
											if (elements[index].Trim() == "'\\0'" || elements[index].Trim() == "0") // we've reached the terminating zero
											{
												break;
											}
											else
											{
												literal += elements[index].Trim().Substring(1, elements[index].Trim().Length - 2); // knock off quotes
											}
										}
									}
									literal += "\"";
									// The span from '=' through the closing brace is replaced,
									// which removes the whole "new T[...]{...}" initializer.
									line = Copyright_LorriVik_g3076._g3117(line, equalsIndex, 1 + closeBrace - equalsIndex, "= " + literal);
								}
							}
							else
							{
								// or, it's just the character count, which can be replaced with a string of the same size
								string size = Copyright_LorriVik_g181._g187(line, openBracket, closeBracket);
								string length;
								// A numeric size is reduced by one, so 10 becomes "9". A size
								// ending in "+ 1" or "+1" loses that suffix, so "N + 1" becomes
								// "N". Any other size gets " - 1" appended.
								if (Copyright_LorriVik_g2736._g2738(size))
								{
									length = (Copyright_LorriVik_g2736._g2763(size) - 1).ToString();
								}
								else if (_g3044._g3050(size, "+ 1") || _g3044._g3050(size, "+1"))
								{
									int plusIndex = size.LastIndexOf('+');
									length = size.Substring(0, plusIndex).TrimEnd();
								}
								else
								{
									length = size + " - 1";
								}
								if (App._g42 || App._g47)
								{
									line = Copyright_LorriVik_g3076._g3117(line, equalsIndex, 1 + closeBracket - equalsIndex, "= new string(new char[" + length + "])");
								}
								else if (App._g39)
								{
									line = Copyright_LorriVik_g3076._g3117(line, equalsIndex, 1 + closeBracket - equalsIndex, "= New String(New Char[" + length + "])");
								}
								else if (App.Copyright_LorriVik_g41)
								{
									line = Copyright_LorriVik_g3076._g3117(line, equalsIndex, 1 + closeBracket - equalsIndex, "= new String(new char[" + length + "])");
								}
								else if (App._g43)
								{
									// Under App._g43, the result is a repeated null character
									// instead of a constructed string.
									line = Copyright_LorriVik_g3076._g3117(line, equalsIndex, 1 + closeBracket - equalsIndex, "= '\\0' * (" + length + ")");
								}
							}
						}
					}
				}
			}
		}
	}
}
