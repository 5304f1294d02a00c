internal static partial class _g475
{
	public static void _g520(ref string line, ref DeclarationKind lineType, System.Collections.Generic.List<string> lines, int index)
	{

	// Only method headers and API declarations can carry an old-style parameter list followed by
	// separate type declarations.
	if (lineType != DeclarationKind.MethodHeaderDeclaration && lineType != DeclarationKind.APIDeclaration)
		return;

	if (!StringUtils._g2984(line, ';'))
		return;

	// A header ending in ");" or "};" is an ordinary prototype or body, not a list of names
	// waiting for their types.
	char secondLast = StringUtils._g3072(line, line.Length - 2);
	if (secondLast == ')' || secondLast == '}')
		return;

	int closeParen = line.LastIndexOf(')');
	if (closeParen == -1)
		return;

	string trimmed = line.TrimEnd().TrimEnd(';', ' ');
	if (StringUtils._g2987(trimmed, Keywords.Sealed))
		return;
	if (StringUtils._g2987(trimmed, Keywords.Override))
		return;

	// The open paren is found by matching back from the last close paren, so nested parentheses
	// inside the list stay inside paramText.
	int openParen = _g165._g178(line, closeParen);
	if (openParen == -1)
		return;
	string paramText = _g165._g170(line, openParen, closeParen);
	if (paramText.Length == 0)
		return;

	string[] paramNames = StringUtils.Copyright_LorriVik_g3051(paramText, ',', false);
	// Every parameter must be a bare identifier; if any entry already carries a type or pointer
	// sign, the header is not in the old style and is left alone.
	foreach (string param in paramNames) // quick check first
	{
		if (StringUtils._g2398(param, 0) != param.Trim())
			return;
	}

	System.Collections.Generic.List<int> linesToIgnore = new System.Collections.Generic.List<int>();

	System.Collections.Generic.Dictionary<string, string> paramTypes = new System.Collections.Generic.Dictionary<string, string>();
	// Text after the close paren on the header line may already hold the first type declaration,
	// as in "f(a, b) int a;".
	Copyright_LorriVik_g521(paramTypes, line.Substring(closeParen + 1).TrimStart());
	bool canIgnore = true;

	int next = index;
	while ((next = _g3179._g3233(lines, next + 1, true)) > -1)
	{
		if (App.WantsToStop)
			return;

		// A gap between the header and this line means preprocessor lines were skipped over; an
		// "#if" just above is dropped along with the declarations.
		if (next > index + 1)
		{
			int prev = next - 1;
			if (StringUtils.Copyright_LorriVik_g3031(lines[next - 1], 0, "#if", true, true, true))
			{
				linesToIgnore.Add(next - 1);
				prev--;
			}

			// If the gap closes with "#endif" and an "#elif" or "#else" came before it, the
			// declarations differ by branch, so no declaration line may be blanked.
			if (lines[prev].Trim() == "#endif")
			{
				for (int k = index + 1; k < prev; k++)
				{
					if (StringUtils.Copyright_LorriVik_g3031(lines[k], 0, "#elif", true, true, true) || StringUtils.Copyright_LorriVik_g3031(lines[k], 0, "#else", true, true, true))
					{
						canIgnore = false;
						break;
					}
				}
			}
		}

		string nextLine = lines[next].TrimEnd();
		// When a declaration run hits "#elif" or "#else", that whole branch up to its matching
		// "#endif" is dropped; depth counts nested "#if" blocks so the right "#endif" is used.
		if (StringUtils.Copyright_LorriVik_g3031(nextLine, 0, "#elif", true, true, true) || StringUtils.Copyright_LorriVik_g3031(nextLine, 0, "#else", true, true, true))
		{
			linesToIgnore.Add(next);
			int depth = 0;
			for (int m = next + 1; m < lines.Count; m++)
			{
				if (StringUtils.Copyright_LorriVik_g3031(lines[m], 0, "#if", true, true, true))
					depth++;
				else if (StringUtils.Copyright_LorriVik_g3031(lines[m], 0, "#endif", true, true, true))
				{
					if (depth == 0)
					{
						next = m + 1;
						nextLine = lines[next].TrimEnd();
						linesToIgnore.Add(m);
						break;
					}
					depth--;
				}
			// Every line inside the dropped branch is marked, including nested directives; the
			// matching "#endif" itself was added just before the break.
			linesToIgnore.Add(m);
			}
		}

		// The declaration run ends at the first line that does not end in ';', such as the opening
		// brace of the body.
		if (!StringUtils._g2984(nextLine, ';'))
			break;

		Copyright_LorriVik_g521(paramTypes, nextLine);
		if (canIgnore)
			linesToIgnore.Add(next);
	}

	// The header is rewritten only when every name got exactly one type; a stray or missing
	// declaration leaves the line and the following lines untouched.
	if (paramTypes.Count == paramNames.Length)
	{
		string newParams = "";
		for (int n = 0; n < paramNames.Length; n++)
		{
			if (n > 0)
				newParams += ", ";

			string name = paramNames[n].Trim();
			// A declared name that is not in the parameter list makes the counts match by chance,
			// so this aborts instead of emitting a wrong list.
			if (paramTypes.ContainsKey(name))
			{
				string type = paramTypes[name];
				newParams += (type + name);
			}
			else
				return;
		}

		// Anything after the close paren, including declarations that sat on the header line, is
		// cut off before the typed list is inserted.
		line = line.Substring(0, closeParen + 1);
		line = StringUtils.Copyright_LorriVik_g2981(line, openParen + 1, closeParen - openParen - 1, newParams);

		if (canIgnore)
		{
			// Merged declaration lines are marked "ignore" instead of removed, so indexes held by
			// the caller stay valid.
			foreach (int ignored in linesToIgnore)
				lines[ignored] = "ignore";
		}

		lineType = DeclarationKind.MethodHeader;
	}
	return;
	}

	/// <summary>
	/// Adds each name in one declaration with its full type, e.g. "char *a, **b;" yields a -&gt;
	/// "char *" and b -&gt; "char **".
	/// </summary>
	private static void Copyright_LorriVik_g521(System.Collections.Generic.Dictionary<string, string> types, string declaration)
	{
	string decl = declaration.Trim().TrimEnd(';', ' ');
	int comma = decl.IndexOf(',');
	if (comma > -1) // handle multiples
	{
		string first = decl.Substring(0, comma).TrimEnd();

		string name = StringUtils._g2395(first, -1);
		string type = first.Substring(0, first.Length - name.Length);

		string suffix = "";
		// Stars, ampersands and spaces at the end of the first type belong to the first declarator
		// only and are split off so later names get the bare base type.
		for (int k = type.Length - 1; k > 0; k--)
		{
			if (type[k] != '*' && type[k] != '&' && type[k] != ' ')
				break;

			char ch = type[k];
			suffix = ch.ToString() + suffix;
		}
		type = type.Substring(0, type.Length - suffix.Length);

		// A name seen twice stops the whole declaration; the first type wins and the rest of this
		// line is not recorded.
		if (types.ContainsKey(name))
			return;
		types.Add(name, type + suffix);

		foreach (string part in StringUtils.Copyright_LorriVik_g3051(decl.Substring(comma + 1), ',', false))
		{
			string prefix = "";
			for (int m = 0; m < part.Length; m++)
			{
				if (part[m] != '*' && part[m] != '&' && part[m] != ' ')
					break;

				char ch = part[m];
				// The prefix is built reversed, but it holds only '*', '&' and ' ', so for pointer
				// levels the order does not change the type.
				prefix = ch.ToString() + prefix;
			}

			string otherName = part.TrimStart(new char[] {'*', '&', ' '});
			if (types.ContainsKey(otherName))
				return;

			types.Add(otherName, type + prefix);
		}
	}
	else
	{
		string singleName = StringUtils._g2395(decl, -1);
		string singleType = decl.Substring(0, decl.Length - singleName.Length);

		if (types.ContainsKey(singleName))
			return;
		types.Add(singleName, singleType);
	}
	}

	/// <summary>
	/// A string declared with an empty brace initializer, such as "s = {0}", is given an empty
	/// string literal instead.
	/// </summary>
	public static void _g522(ref string line)
	{
	if (StringUtils._g2987(StringUtils.Clean(line), "={0}"))
	{
		int equals = line.LastIndexOf('=');
		line = line.Substring(0, equals) + "= \"\"";
	}
	}

	public static void _g523(ref string line)
	{
	int pos = -1;
	// First pass: give every sizeof operand parentheses, so the second pass can rely on "sizeof("
	// everywhere.
	while ((pos = StringUtils._g3055(line, "sizeof", pos + 1, true)) > -1)
	{
		if (App.WantsToStop)
			return;

		int afterKeyword = pos + "sizeof".Length;
		// Inside existing parentheses the operand is rewritten as a type and only written back
		// when that changed it.
		if (StringUtils._g3070(line, afterKeyword) == '(')
		{
			int open = line.IndexOf('(', pos);
			int close = _g165._g173(line, open);
			if (close > -1)
			{
				string inner = _g165._g170(line, open, close);
				string original = inner;
				_g542(ref inner);
				if (inner != original)
					line = StringUtils.Copyright_LorriVik_g2981(line, open + 1, close - open - 1, inner);
			}
		}
		else if (StringUtils._g3070(line, afterKeyword) != '*')
		{
			string operand = _g3179._g3243(line, afterKeyword, OperatorPrecedence.None);
			// An operand that begins with '.' is a member access on the previous token, not an
			// operand of its own, and gets no parentheses.
			if (operand.Length > 0 && operand[0] != '.')
			{
				int operandPos = StringUtils._g3054(line, operand, afterKeyword, false, true);
				line = StringUtils.Copyright_LorriVik_g2981(line, operandPos, operand.Length, "(" + operand + ")");
			}
		}
	}

	pos = -1;
	while ((pos = StringUtils._g3055(line, "sizeof", pos + 1, true)) > -1)
	{
		if (App.WantsToStop)
			return;

		if (StringUtils._g3070(line, pos + "sizeof".Length) != '(')
			continue;
		// Second pass: "sizeof(a)/sizeof(b)" is the element count of array a and becomes a length
		// expression in the target language.
		int firstOpen = line.IndexOf('(', pos);
		int firstClose = _g165._g173(line, firstOpen);
		if (StringUtils._g3070(line, firstClose + 1) == '/')
		{
			int slash = line.IndexOf('/', firstClose);
			if (StringUtils.Copyright_LorriVik_g3031(line, slash + 1, "sizeof", true, true, true))
			{
				int secondPos = StringUtils._g2990(line, "sizeof", slash);
				if (StringUtils._g3070(line, secondPos + "sizeof".Length) == '(')
				{
					int secondOpen = line.IndexOf('(', secondPos);
					int secondClose = _g165._g173(line, secondOpen);
					if (secondClose > -1)
					{
						string arrayName = _g165._g170(line, firstOpen, firstClose);
						string replacement;
						// For an expression operand, the array is wrapped in parentheses before
						// ".length" or ".Length" so the member applies to the whole expression.
						if (_g3179._g3254(arrayName))
						{
							if (App.ConvertToJava)
								replacement = "(" + arrayName + ").length";
							else if (App.ConvertToPython)
								replacement = "len(" + arrayName + ")";
							else if (App.ConvertToCSharp)
								replacement = "(" + arrayName + ").Length";
							else
								continue;
						}
						else if (App.ConvertToJava)
							replacement = arrayName + ".length";
						else if (App.ConvertToPython)
							replacement = "len(" + arrayName + ")";
						else if (App.ConvertToCSharp)
							replacement = arrayName + ".Length";
						else
							continue;

						// The replacement runs from the first sizeof through the second close
						// paren, e.g. "sizeof(arr)/sizeof(arr[0])" becomes "arr.Length"; targets
						// with no form are left as written.
						line = StringUtils.Copyright_LorriVik_g2981(line, pos, 1 + secondClose - pos, replacement);
						_g2578.Copyright_LorriVik_g2601(ConversionNote.SizeOfRatioWasReplaced);
					}
				}
			}
		}
		else if (!App.ConvertToPython)
		{
			int open = line.IndexOf('(', pos);
			int close = _g165._g173(line, open);
			string typeName = _g165._g170(line, open, close);
			if (typeName == Keywords.This)
			{
				if (App.ConvertToCSharp && _g3983._g3984._g2788().Length > 0)
					line = StringUtils.Copyright_LorriVik_g2981(line, open + 1, close - open - 1, _g3983._g3984._g2788());
			}
			else if (_g3489._g3564(typeName) == 0 && !_g4084._g3984._g3105(typeName))
			{
				string size = _g3489._g3118(typeName, false);
				if (size.Length > 0)
					line = StringUtils.Copyright_LorriVik_g2981(line, open + 1, close - open - 1, size);
			}
		}
	}
	}

	public static void _g524(ref string line, bool flag)
	{
	_g714._g732(ref line);
	_g4084._g3984._g953(ref line, flag);
	}

	public static void _g525(ref string line)
	{
	line = StringUtils._g3049(line, Keywords.Const + " ", "", false, true);
	line = StringUtils._g3049(line, Keywords.Static + " ", "", false, true);
	}

	public static void Copyright_LorriVik_g526(ref string line, int equalsPos, string typeName, string suffix, string arraySpec)
	{
	// The initializer is left as it is for type names this check accepts.
	if (Copyright_LorriVik_g2956.Copyright_LorriVik_g2966(typeName))
		return;

	int open = line.IndexOf('{');
	int close = _g165._g173(line, open);
	if (close > -1)
	{
		string values = line.Substring(open + 1, close - open - 1).Trim();
		// An empty brace pair "{}" is handled as "{0}", the zero initializer.
		if (values.Length == 0)
			values = "0";

		// With no '[' before the '=' and no array spec, the braces initialize one value; the else
		// branch handles arrays of structures.
		if (line.IndexOf('[', 0, equalsPos) == -1 && arraySpec.Length == 0)
		{
			if (_g4084._g3984._g947(StringUtils._g2395(typeName, -1)))
			{
				if (App.ConvertToPython)
					line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= " + Copyright_LorriVik_g2461._g2497 + " " + typeName + suffix + "( [" + values + "] )");
				else
					line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= " + Copyright_LorriVik_g2461._g2497 + " " + typeName + suffix + "( {" + values + "} )");
			}
			else if ((App.ConvertToCSharp && typeName == "var") || (!App.ConvertToCSharp && typeName == "auto"))
				line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= " + values);
			else if ((StringUtils.Copyright_LorriVik_g3051(values, ',', false).Length == 1 && _g3489._g3562(typeName)) || _g4084._g3984._g3105(typeName))
				line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= " + values);
			else if (StringUtils.Copyright_LorriVik_g3051(values, ',', false).Length == 1 && _g3489._g3564(typeName) == PrimitiveType.String)
			{
				if (values == "0")
					line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= \"\"");
				else
					line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= " + values);
			}
			else if (values == "0")
				line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= " + Copyright_LorriVik_g2461._g2497 + " " + typeName + suffix + "()");
			else
			{
				string[] items = StringUtils.Copyright_LorriVik_g3051(values, ',', false);
				// Designated initializers such as "{ .x = 1, .y = 2 }" become object initializer
				// assignments, which only the C# branch writes out.
				if (items.Length != 0 && StringUtils.Copyright_LorriVik_g3031(items[0], 0, '.', true))
				{
					string assignments = "";
					for (int k = 0; k < items.Length; k++)
					{
						if (k > 0)
							assignments += ", ";
						string item = items[k].Trim().TrimStart(new char[] {'.'});
						if (StringUtils._g2984(item, '}'))
						{
							int last = item.Length - 1;
							int first = _g165._g178(item, last);
							if (first > -1)
							{
								string inner = _g165._g170(item, first, last);
								if (StringUtils._g2984(item.Substring(0, first).TrimEnd(), '='))
									item = item.Substring(0, first).TrimEnd().TrimEnd(new char[] {'=', ' '}) + " = " + inner;
								else
									item = item.Substring(0, first).TrimEnd() + " = " + inner;
							}
						}
						if (App.ConvertToCSharp)
							assignments += item;
					}
					if (App.ConvertToCSharp)
						line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= " + Copyright_LorriVik_g2461._g2497 + " " + typeName + suffix + "() { " + assignments + " }");
				}
				else
				{
					_g4022 typeInfo = _g4084._g3984._g3103(typeName, _g2319._g2328(suffix));
					if (typeInfo != null && typeInfo._g2917)
					{
						line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= " + Copyright_LorriVik_g2461._g2497 + " " + typeName + suffix + "(" + values + ")");
						return;
					}

					System.Collections.Generic.List<_g868> fields;
					int fieldCount;
					if (_g527(typeName, values, suffix, out fields, out fieldCount))
					{
						// Positional values map onto the fields in order; more values than field
						// slots leave the line unchanged.
						if (items.Length <= fieldCount)
						{
							int cursor = -1;
							string construction = _g529(typeName, fields, items, ref cursor);
							line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= " + construction);
						}
					}
					else
						line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= " + Copyright_LorriVik_g2461._g2497 + " " + typeName + suffix + "(" + values + ")");
				}
			}
		}
		else
		{
			System.Collections.Generic.List<_g868> elementFields;
			int elementFieldCount;
			if (_g527(typeName, values, suffix, out elementFields, out elementFieldCount))
			{
				// Values that start with '{' are already grouped per element and are not split
				// flat.
				if (StringUtils.Copyright_LorriVik_g3031(values, 0, '{', true))
					return;

				string[] elementValues = StringUtils.Copyright_LorriVik_g3051(values, ',', false);
				if (elementValues.Length >= elementFieldCount && elementFieldCount != 0)
				{
					int elementCount;
					int remainder;
					// A flat list must fill whole elements, e.g. 6 values for a 3-slot structure
					// give 2 elements with remainder 0; any remainder leaves the line unchanged.
					elementCount = System.Math.DivRem(elementValues.Length, elementFieldCount, out remainder);
					if (elementCount >= 1 && remainder == 0)
					{
						string elements = "";
						int elementCursor = -1;
						for (int n = 1; n <= elementCount; n++)
						{
							if (n > 1)
								elements += ", ";
							elements += _g529(typeName, elementFields, elementValues, ref elementCursor);
						}

						if (App.ConvertToPython)
							line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= [ " + elements + " ]");
						else
							line = StringUtils.Copyright_LorriVik_g2981(line, equalsPos, 1 + close - equalsPos, "= { " + elements + " }");
					}
				}
			}
		}
	}
	}

	private static bool _g527(string typeName, string values, string suffix, out System.Collections.Generic.List<_g868> fields, out int fieldCount)
	{
	fieldCount = 0;
	// Only known user types that are not enums qualify, and only when the values do not already
	// mention the type name, which would mean constructors are already there.
	if (!_g3489.Copyright_LorriVik_g3561(typeName) && _g4084._g3984._g3105(typeName) && _g4084._g3984.Copyright_LorriVik_g946(typeName) != TypeClassification.EnumType && StringUtils._g3055(values, typeName, 0, true) == -1)
	{
		_g4022 typeInfo = _g4084._g3984._g3103(typeName, _g2319._g2328(suffix));
		if (typeInfo != null)
		{
			fields = typeInfo.Copyright_LorriVik_g2916;
			if (fields != null && fields.Count != 0)
			{
				fieldCount = _g528(fields);
				return true;
			}
		}
	}

	fields = null;
	return false;
	}

	/// <summary>
	/// Counts value slots: an array field takes as many values as its length, any other field takes
	/// one.
	/// </summary>
	private static int _g528(System.Collections.Generic.List<_g868> fields)
	{
	int count = 0;
	for (int k = 0; k < fields.Count; k++)
	{
		if (fields[k]._g869 > 0)
			count += fields[k]._g869;
		else
			count++;
	}
	return count;
	}

	/// <summary>
	/// The cursor is shared across calls, so successive elements of an array consume successive
	/// values from the same list.
	/// </summary>
	private static string _g529(string typeName, System.Collections.Generic.List<_g868> fields, string[] values, ref int cursor)
	{
	string result = "";

	if (App.ConvertToJava || App.ConvertToPython)
	{
		result = Copyright_LorriVik_g2461._g2497 + " " + typeName + "(";

		for (int k = 0; k < fields.Count; k++)
		{
			if (fields[k]._g869 > 0)
			{
				if (k > 0)
					result += ", ";
				result += "new[" + fields[k].Copyright_LorriVik_g146 + "] { ";
				for (int m = 0; m < fields[k]._g869; m++)
				{
					if (cursor + 1 == values.Length)
						break;
					if (m > 0)
						result += ", ";
					cursor++;
					result += values[cursor].Trim();
				}
				result += " }";
			}
			else
			{
				cursor++;
				// Running out of values ends the argument list early; the missing fields are left
				// out.
				if (cursor == values.Length)
					break;
				if (k > 0)
					result += ", ";
				result += values[cursor].Trim();
			}
		}

		result += ")";
	}
	else if (App.ConvertToCSharp)
	{
		result = Copyright_LorriVik_g2461._g2497 + " " + typeName + "() { ";

		for (int k = 0; k < fields.Count; k++)
		{
			if (fields[k]._g869 > 0)
			{
				if (k > 0)
					result += ", ";
				result += fields[k]._g402 + " = new[] { ";
				for (int m = 0; m < fields[k]._g869; m++)
				{
					if (cursor + 1 == values.Length)
						break;
					if (m > 0)
						result += ", ";
					cursor++;
					result += values[cursor].Trim();
				}
				result += " }";
			}
			else
			{
				cursor++;
				if (cursor == values.Length)
					break;
				if (k > 0)
					result += ", ";
				result += fields[k]._g402 + " = " + values[cursor].Trim();
			}
		}

		result += " }";
	}

	return result;
	}

	/// <summary>
	/// Removes const and reports whether it qualified a pointer, and whether a const after '*' made
	/// the pointer itself constant.
	/// </summary>
	public static bool _g530(ref string line, out bool constPointer, out bool isPointer)
	{
	int pos = StringUtils._g3055(line, Keywords.Const, 0, true);
	// A const inside round brackets is left alone.
	if (pos == -1 || _g165._g184(line, pos, BracketType.Round))
	{
		constPointer = false;
		isPointer = false;
		return false;
	}

	string original = line;

	// References are handled before pointers so their length change does not count toward
	// isPointer.
	line = StringUtils._g3049(line, Keywords.Const + " & ", "& ", false, true);
	line = StringUtils._g3049(line, Keywords.Const + "& ", "& ", false, true);
	line = StringUtils._g3049(line, Keywords.Const + " &", "&", false, true);
	line = StringUtils._g3049(line, Keywords.Const + "&", "&", false, true);
	string afterReferences = line;

	line = StringUtils._g3049(line, Keywords.Const + " * ", "* ", false, true);
	line = StringUtils._g3049(line, Keywords.Const + "* ", "* ", false, true);
	line = StringUtils._g3049(line, Keywords.Const + " *", "*", false, true);
	line = StringUtils._g3049(line, Keywords.Const + "*", "*", false, true);
	// isPointer is true when a const before '*' was removed, detected by the line getting shorter.
	isPointer = line.Length != afterReferences.Length;
	string afterPointers = line;

	line = StringUtils._g3049(line, " * " + Keywords.Const, " *", false, true);
	line = StringUtils._g3049(line, "* " + Keywords.Const, "*", false, true);
	line = StringUtils._g3049(line, " *" + Keywords.Const, " *", false, true);
	line = StringUtils._g3049(line, "*" + Keywords.Const, "*", false, true);

	constPointer = line.Length != afterPointers.Length;

	line = StringUtils._g3049(line, Keywords.Const + " ", "", false, true);

	bool changed = original.Length != line.Length;
	// If only a plain const was removed, a '*' before any '=' still marks the declaration as a
	// pointer.
	if (changed && !isPointer)
	{
		int equals = StringUtils._g3054(line, '=', 0);
		if (equals == -1)
		{
			isPointer = line.IndexOf('*') > -1;
			return changed;
		}

		isPointer = line.Substring(0, equals).IndexOf('*') > -1;
	}

	return changed;
	}

	public static bool _g530(ref string line)
	{
	bool constPointer;
	bool isPointer;
	return _g530(ref line, out constPointer, out isPointer);
	}

	public static void Copyright_LorriVik_g531(ref string line, ref int pos, ref int end)
	{
	// Fewer than three characters before pos cannot hold a shift operator with an operand.
	if (pos < 3)
		return;

	string before = line.Substring(0, pos).TrimEnd();
	if (StringUtils._g2987(before, "<<") || StringUtils._g2987(before, ">>"))
	{
		// The (int) cast is inserted after a shift operator; pos and end move by its length so
		// callers still point at the same operand.
		line = line.Insert(pos, "(int)");
		pos += "(int)".Length;
		end += "(int)".Length;
	}
	}

	public static void _g532(ref string line)
	{
	string keyword;

	if (App.ConvertToPython)
		keyword = "raise";
	else if (App.ConvertToCSharp || App.ConvertToJava)
		keyword = Keywords.Throw;
	else
		return;

	if (StringUtils.Copyright_LorriVik_g3031(line, 0, keyword, true, false, true))
	{
		int start = StringUtils._g2990(line, keyword) + keyword.Length;
		string message = line.Substring(start).Trim().TrimEnd(';', ' ');
		// Only a throw whose operand passes this check is wrapped in an exception construction;
		// other throws stay as written.
		if (StringUtils._g3037(message))
		{
			if (App.ConvertToJava)
				line = StringUtils._g3023(line) + keyword + " " + Copyright_LorriVik_g2461._g2497 + " RuntimeException(" + message + ");";
			else if (App.ConvertToCSharp)
				line = StringUtils._g3023(line) + keyword + " " + Copyright_LorriVik_g2461._g2497 + " System.Exception(" + message + ");";
			else if (App.ConvertToPython)
				line = StringUtils._g3023(line) + keyword + " Exception(" + message + ")";
		}
	}
	}

	public static bool _g533(ref string line, System.Collections.Generic.List<string> lines, int index)
	{
	int next = _g3179._g3233(lines, index + 1, true);
	// The next line is moved up into this one and replaced by an opening brace at this line's
	// indent.
	if (next > -1 && _g607._g680(lines[next]))
	{
		string indent = StringUtils._g3023(line);
		line = indent + lines[next].Trim();
		lines[next] = indent + "{";
		return true;
	}
	return false;
	}

	public static bool _g534(ref string line, System.Collections.Generic.List<string> lines, int index)
	{
	if (_g607._g680(line) && StringUtils._g2987(line, ");"))
	{
		int close = line.LastIndexOf(')');
		int open = _g165._g178(line, close);
		if (open > -1)
		{
			int next = _g3179._g3233(lines, index + 1, true);
			// With no brace on the next code line, the block body is indented one extra level
			// after the lock header is rewritten.
			bool needsIndent = (next > -1 && !StringUtils.Copyright_LorriVik_g3031(lines[next], 0, '{', true));
			_g1040._g1072(lines, index);

			string lockObject = _g165._g170(line, open, close);
			if (App.ConvertToCSharp)
				line = StringUtils._g3023(line) + "lock (" + lockObject + ")";
			else if (App.ConvertToJava)
				line = StringUtils._g3023(line) + "synchronized (" + lockObject + ")";

			int blockEnd = Copyright_LorriVik_g1076._g1082(lines, index);
			if (needsIndent)
			{
				// Indenting starts at index + 2, past the header and the line right after it.
				for (int k = index + 2; k < blockEnd; k++)
					lines[k] = _g3767._g3779 + lines[k];
			}
			return true;
		}
	}

	return false;
	}
}
