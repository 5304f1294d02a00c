internal static partial class CodeConversions
{
	/// <summary>
	/// Rewrites an old-style header such as "int f(a, b) int a;" followed by the line "char *b;"
	/// into "int f(int a, char *b)". The names in the parentheses are matched with the declarations
	/// after ')' and on the following statement lines. The consumed declaration lines are
	/// overwritten with "ignore" and lineType becomes MethodHeader. Any check that fails returns
	/// with line, lineType and lines unchanged.
	/// </summary>
	public static void ConvertOldStyleParameters(ref string line, ref DeclarationKind lineType, System.Collections.Generic.List<string> lines, int index)
	{

	if (lineType != DeclarationKind.MethodHeaderDeclaration && lineType != DeclarationKind.APIDeclaration)
		return;

	// Old-style headers still carry their first declaration after ')', so they end in ';'. A line
	// ending ");" is an ordinary prototype, and one ending "};" has a body, so both are rejected.
	if (!StringUtils.TrimmedEndsWith(line, ';'))
		return;

	char secondLast = StringUtils.SafeCharAt(line, line.Length - 2);
	if (secondLast == ')' || secondLast == '}')
		return;

	int closeParen = line.LastIndexOf(')');
	if (closeParen == -1)
		return;

	// A trailing sealed or override specifier means the text after ')' is not a parameter
	// declaration.
	string trimmed = line.TrimEnd().TrimEnd(';', ' ');
	if (StringUtils.TrimmedEndsWith(trimmed, Keywords.Sealed))
		return;
	if (StringUtils.TrimmedEndsWith(trimmed, Keywords.Override))
		return;

	int openParen = Brackets.FindOpeningBracket(line, closeParen);
	if (openParen == -1)
		return;
	string paramText = Brackets.GetBracketContents(line, openParen, closeParen);
	// Empty parentheses have no names to match.
	if (paramText.Length == 0)
		return;

	string[] paramNames = StringUtils.SplitAtTopLevel(paramText, ',', false);
	// Every entry must be one bare identifier, so a list that already has types, such as "int a",
	// stops the conversion here.
	foreach (string param in paramNames) // quick check first
	{
		if (StringUtils.NextIdentifier(param, 0) != param.Trim())
			return;
	}

	System.Collections.Generic.List<int> linesToIgnore = new System.Collections.Generic.List<int>();

	System.Collections.Generic.Dictionary<string, string> paramTypes = new System.Collections.Generic.Dictionary<string, string>();
	// Declarations can start on the header line itself, after ')'.
	AddParameterDeclarations(paramTypes, line.Substring(closeParen + 1).TrimStart());
	// Cleared when an #elif or #else sits between the header and a later declaration. The rewrite
	// still happens, but no line is marked "ignore", so the conditional branches stay intact.
	bool canIgnore = true;

	int next = index;
	// Each following statement line that ends in ';' is taken as a declaration. The first line
	// that does not, usually '{', ends the scan.
	while ((next = LineHelper.NextStatementLine(lines, next + 1, true)) > -1)
	{
		// Cancellation leaves everything unchanged, because nothing has been written yet.
		if (App.WantsToStop)
			return;

		if (next > index + 1)
		{
			int prev = next - 1;
			// When lines were skipped, a preceding "#if" is dropped, and the line before it is
			// then checked for "#endif".
			if (StringUtils.RegionMatches(lines[next - 1], 0, "#if", true, true, true))
			{
				linesToIgnore.Add(next - 1);
				prev--;
			}

			if (lines[prev].Trim() == "#endif")
			{
				for (int k = index + 1; k < prev; k++)
				{
					if (StringUtils.RegionMatches(lines[k], 0, "#elif", true, true, true) || StringUtils.RegionMatches(lines[k], 0, "#else", true, true, true))
					{
						canIgnore = false;
						break;
					}
				}
			}
		}

		string nextLine = lines[next].TrimEnd();
		// Jumps over an #elif/#else branch to its matching #endif, counting nested #if so that
		// inner #endif lines do not end the branch early. Every skipped line is marked, and the
		// scan resumes on the line after the #endif.
		if (StringUtils.RegionMatches(nextLine, 0, "#elif", true, true, true) || StringUtils.RegionMatches(nextLine, 0, "#else", true, true, true))
		{
			linesToIgnore.Add(next);
			int depth = 0;
			for (int m = next + 1; m < lines.Count; m++)
			{
				if (StringUtils.RegionMatches(lines[m], 0, "#if", true, true, true))
					depth++;
				else if (StringUtils.RegionMatches(lines[m], 0, "#endif", true, true, true))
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
			linesToIgnore.Add(m);
			}
		}

		if (!StringUtils.TrimmedEndsWith(nextLine, ';'))
			break;

		AddParameterDeclarations(paramTypes, nextLine);
		if (canIgnore)
			linesToIgnore.Add(next);
	}

	// A rewrite needs exactly one collected type per parameter name. A name with no declaration
	// makes the loop below return without changes.
	if (paramTypes.Count == paramNames.Length)
	{
		string newParams = "";
		for (int n = 0; n < paramNames.Length; n++)
		{
			if (n > 0)
				newParams += ", ";

			string name = paramNames[n].Trim();
			if (paramTypes.ContainsKey(name))
			{
				string type = paramTypes[name];
				newParams += (type + name);
			}
			else
				return;
		}

		// Everything after ')' is cut first. openParen and closeParen lie before the cut, so they
		// are still valid for the replacement that follows.
		line = line.Substring(0, closeParen + 1);
		line = StringUtils.ReplaceAt(line, openParen + 1, closeParen - openParen - 1, newParams);

		if (canIgnore)
		{
			foreach (int ignored in linesToIgnore)
				lines[ignored] = "ignore";
		}

		lineType = DeclarationKind.MethodHeader;
	}
	return;
	}

	/// <summary>
	/// Fills types with name-to-type text, where the type keeps its pointer/reference markers and
	/// spacing, so that type + name rebuilds the declaration. If a name is already present, the
	/// method returns, so the first declaration wins and any later names in the same statement are
	/// dropped.
	/// </summary>
	private static void AddParameterDeclarations(System.Collections.Generic.Dictionary<string, string> types, string declaration)
	{
	string decl = declaration.Trim().TrimEnd(';', ' ');
	int comma = decl.IndexOf(',');
	// Several declarators share one base type, as in "char *a, **b".
	if (comma > -1) // handle multiples
	{
		string first = decl.Substring(0, comma).TrimEnd();

		string name = StringUtils.IdentifierEndingAt(first, -1);
		string type = first.Substring(0, first.Length - name.Length);

		string suffix = "";
		// Peels trailing '*', '&' and spaces off the first declarator's type, so the later
		// declarators receive only the base type. For "char *a" the type is "char *", the suffix
		// is " *", the base is "char", and a maps to "char *".
		for (int k = type.Length - 1; k > 0; k--)
		{
			if (type[k] != '*' && type[k] != '&' && type[k] != ' ')
				break;

			char ch = type[k];
			suffix = ch.ToString() + suffix;
		}
		type = type.Substring(0, type.Length - suffix.Length);

		if (types.ContainsKey(name))
			return;
		types.Add(name, type + suffix);

		foreach (string part in StringUtils.SplitAtTopLevel(decl.Substring(comma + 1), ',', false))
		{
			string prefix = "";
			// Leading markers are collected by prepending each one. For " **b" the prefix grows "
			// ", "* ", "** ", so b maps to "char** " and the parameter becomes "char** b".
			for (int m = 0; m < part.Length; m++)
			{
				if (part[m] != '*' && part[m] != '&' && part[m] != ' ')
					break;

				char ch = part[m];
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
		// A single declarator: the trailing identifier is the name, and all the text before it,
		// trailing space included, is the type.
		string singleName = StringUtils.IdentifierEndingAt(decl, -1);
		string singleType = decl.Substring(0, decl.Length - singleName.Length);

		if (types.ContainsKey(singleName))
			return;
		types.Add(singleName, singleType);
	}
	}

	public static void ReplaceEmptyBraceInitializer(ref string line)
	{
	// The test runs on the StringUtils.Clean form of the line. The rewrite keeps the text before
	// the last '=' and drops the braces along with anything after them, so "s={0}" becomes "s=
	// \"\"".
	if (StringUtils.TrimmedEndsWith(StringUtils.Clean(line), "={0}"))
	{
		int equals = line.LastIndexOf('=');
		line = line.Substring(0, equals) + "= \"\"";
	}
	}

	/// <summary>
	/// Two passes over each whole-word sizeof. The first pass makes every operand parenthesised:
	/// calling conventions are removed inside parentheses, and a bare operand is wrapped. The
	/// second pass rewrites "sizeof(a)/sizeof(...)" as a length expression for the target. Other
	/// sizeof(...) forms have their type mapped, except in Python.
	/// </summary>
	public static void ConvertSizeOf(ref string line)
	{
	int pos = -1;
	// Searching from pos + 1 is correct because the edits only change text after pos.
	while ((pos = StringUtils.IndexOfWholeWord(line, "sizeof", pos + 1, true)) > -1)
	{
		if (App.WantsToStop)
			return;

		int afterKeyword = pos + "sizeof".Length;
		if (StringUtils.NextNonSpaceChar(line, afterKeyword) == '(')
		{
			int open = line.IndexOf('(', pos);
			int close = Brackets.FindClosingBracket(line, open);
			if (close > -1)
			{
				string inner = Brackets.GetBracketContents(line, open, close);
				string original = inner;
				RemoveCallingConventions(ref inner);
				if (inner != original)
					line = StringUtils.ReplaceAt(line, open + 1, close - open - 1, inner);
			}
		}
		else if (StringUtils.NextNonSpaceChar(line, afterKeyword) != '*')
		{
			string operand = LineHelper.GetExpressionAt(line, afterKeyword, OperatorPrecedence.None);
			if (operand.Length > 0 && operand[0] != '.')
			{
				int operandPos = StringUtils.Find(line, operand, afterKeyword, false, true);
				line = StringUtils.ReplaceAt(line, operandPos, operand.Length, "(" + operand + ")");
			}
		}
	}

	pos = -1;
	while ((pos = StringUtils.IndexOfWholeWord(line, "sizeof", pos + 1, true)) > -1)
	{
		if (App.WantsToStop)
			return;

		if (StringUtils.NextNonSpaceChar(line, pos + "sizeof".Length) != '(')
			continue;
		int firstOpen = line.IndexOf('(', pos);
		int firstClose = Brackets.FindClosingBracket(line, firstOpen);
		// Detects the array-size idiom. For "n = sizeof(arr)/sizeof(arr[0]);" with Java as the
		// target, the span from the first sizeof through the second ')' is replaced, giving "n =
		// arr.length;".
		if (StringUtils.NextNonSpaceChar(line, firstClose + 1) == '/')
		{
			int slash = line.IndexOf('/', firstClose);
			if (StringUtils.RegionMatches(line, slash + 1, "sizeof", true, true, true))
			{
				int secondPos = StringUtils.IndexOfString(line, "sizeof", slash);
				if (StringUtils.NextNonSpaceChar(line, secondPos + "sizeof".Length) == '(')
				{
					int secondOpen = line.IndexOf('(', secondPos);
					int secondClose = Brackets.FindClosingBracket(line, secondOpen);
					if (secondClose > -1)
					{
						string arrayName = Brackets.GetBracketContents(line, firstOpen, firstClose);
						string replacement;
						// A compound expression is parenthesised so that .length or .Length
						// applies to the whole expression. A target other than Java, Python or C#
						// leaves the ratio untouched.
						if (LineHelper.IsCompoundExpression(arrayName))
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

						line = StringUtils.ReplaceAt(line, pos, 1 + secondClose - pos, replacement);
						NoteCollector.AddNote(ConversionNote.SizeOfRatioWasReplaced);
					}
				}
			}
		}
		else if (!App.ConvertToPython)
		{
			int open = line.IndexOf('(', pos);
			int close = Brackets.FindClosingBracket(line, open);
			string typeName = Brackets.GetBracketContents(line, open, close);
			// sizeof(this) becomes sizeof(ClassName) in C#, provided a current class name is
			// known.
			if (typeName == Keywords.This)
			{
				if (App.ConvertToCSharp && ClassAndNamespace.Current.CurrentClassName().Length > 0)
					line = StringUtils.ReplaceAt(line, open + 1, close - open - 1, ClassAndNamespace.Current.CurrentClassName());
			}
			else if (ExpressionLibrary.GetPrimitiveType(typeName) == 0 && !TypeRegistry.Instance.IsCustomType(typeName))
			{
				string size = ExpressionLibrary.GetDeclaredType(typeName, false);
				if (size.Length > 0)
					line = StringUtils.ReplaceAt(line, open + 1, close - open - 1, size);
			}
		}
	}
	}

	public static void ConvertDeclarationTypes(ref string line, bool isDeclaration)
	{
	StatementConversions._g732(ref line);
	TypeRegistry.Instance._g953(ref line, isDeclaration);
	}

	public static void RemoveQualifiers(ref string line)
	{
	// Only "const " and "static " followed by a space are removed, so a qualifier directly
	// followed by another character stays.
	line = StringUtils.ReplaceWholeWords(line, Keywords.Const + " ", "", false, true);
	line = StringUtils.ReplaceWholeWords(line, Keywords.Static + " ", "", false, true);
	}

	/// <summary>
	/// Replaces the text from equalsPos through the matching '}' of the first '{' with a
	/// target-language initializer. The form depends on the type and on whether the declaration is
	/// an array (a '[' before '=' or a non-empty arraySpec). Any text after the '}', such as ';',
	/// is kept.
	/// </summary>
	public static void ConvertBraceInitializer(ref string line, int equalsPos, string typeName, string suffix, string arraySpec)
	{
	if (Copyright_LorriVik_g2956.Copyright_LorriVik_g2966(typeName))
		return;

	int open = line.IndexOf('{');
	int close = Brackets.FindClosingBracket(line, open);
	if (close > -1)
	{
		string values = line.Substring(open + 1, close - open - 1).Trim();
		// Empty braces are treated as "{0}", so both forms take the same branches below.
		if (values.Length == 0)
			values = "0";

		if (line.IndexOf('[', 0, equalsPos) == -1 && arraySpec.Length == 0)
		{
			if (TypeRegistry.Instance._g947(StringUtils.IdentifierEndingAt(typeName, -1)))
			{
				// Python passes the values as a list in brackets; the other targets keep them in
				// braces inside the constructor call.
				if (App.ConvertToPython)
					line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= " + TargetKeywords.NewKeyword + " " + typeName + suffix + "( [" + values + "] )");
				else
					line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= " + TargetKeywords.NewKeyword + " " + typeName + suffix + "( {" + values + "} )");
			}
			else if ((App.ConvertToCSharp && typeName == "var") || (!App.ConvertToCSharp && typeName == "auto"))
				line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= " + values);
			else if ((StringUtils.SplitAtTopLevel(values, ',', false).Length == 1 && ExpressionLibrary.IsPrimitiveOrRegisteredType(typeName)) || TypeRegistry.Instance.IsCustomType(typeName))
				line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= " + values);
			else if (StringUtils.SplitAtTopLevel(values, ',', false).Length == 1 && ExpressionLibrary.GetPrimitiveType(typeName) == PrimitiveType.String)
			{
				// A string initialised with "{}" or "{0}" becomes an empty string literal.
				if (values == "0")
					line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= \"\"");
				else
					line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= " + values);
			}
			else if (values == "0")
				line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= " + TargetKeywords.NewKeyword + " " + typeName + suffix + "()");
			else
			{
				string[] items = StringUtils.SplitAtTopLevel(values, ',', false);
				// Designated initializers like "{ .x = 1, .p = {3} }" become "new T() { x = 1, p =
				// 3 }". Nested braces are flattened, with or without the '=' before them. Only C#
				// output is produced; for other targets the line stays unchanged.
				if (items.Length != 0 && StringUtils.RegionMatches(items[0], 0, '.', true))
				{
					string assignments = "";
					for (int k = 0; k < items.Length; k++)
					{
						if (k > 0)
							assignments += ", ";
						string item = items[k].Trim().TrimStart(new char[] {'.'});
						if (StringUtils.TrimmedEndsWith(item, '}'))
						{
							int last = item.Length - 1;
							int first = Brackets.FindOpeningBracket(item, last);
							if (first > -1)
							{
								string inner = Brackets.GetBracketContents(item, first, last);
								if (StringUtils.TrimmedEndsWith(item.Substring(0, first).TrimEnd(), '='))
									item = item.Substring(0, first).TrimEnd().TrimEnd(new char[] {'=', ' '}) + " = " + inner;
								else
									item = item.Substring(0, first).TrimEnd() + " = " + inner;
							}
						}
						if (App.ConvertToCSharp)
							assignments += item;
					}
					if (App.ConvertToCSharp)
						line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= " + TargetKeywords.NewKeyword + " " + typeName + suffix + "() { " + assignments + " }");
				}
				else
				{
					// A type with a constructor gets the values as constructor arguments.
					TypeInfo typeInfo = TypeRegistry.Instance.FindType(typeName, _g2319._g2328(suffix));
					if (typeInfo != null && typeInfo.HasConstructor)
					{
						line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= " + TargetKeywords.NewKeyword + " " + typeName + suffix + "(" + values + ")");
						return;
					}

					System.Collections.Generic.List<MemberField> fields;
					int fieldCount;
					if (TryGetStructFields(typeName, values, suffix, out fields, out fieldCount))
					{
						// More values than the struct's field slots leaves the line unchanged.
						if (items.Length <= fieldCount)
						{
							int cursor = -1;
							string construction = BuildObjectInitializer(typeName, fields, items, ref cursor);
							line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= " + construction);
						}
					}
					else
						line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= " + TargetKeywords.NewKeyword + " " + typeName + suffix + "(" + values + ")");
				}
			}
		}
		else
		{
			System.Collections.Generic.List<MemberField> elementFields;
			int elementFieldCount;
			if (TryGetStructFields(typeName, values, suffix, out elementFields, out elementFieldCount))
			{
				// Values that start with '{' are already grouped per element and are not split
				// flat.
				if (StringUtils.RegionMatches(values, 0, '{', true))
					return;

				string[] elementValues = StringUtils.SplitAtTopLevel(values, ',', false);
				// A flat list must split evenly into whole elements. For fields x and y[2] (3
				// slots), 6 values give 2 elements, while 5 values leave a remainder of 2 and the
				// line is unchanged.
				if (elementValues.Length >= elementFieldCount && elementFieldCount != 0)
				{
					int elementCount;
					int remainder;
					elementCount = System.Math.DivRem(elementValues.Length, elementFieldCount, out remainder);
					if (elementCount >= 1 && remainder == 0)
					{
						string elements = "";
						int elementCursor = -1;
						for (int n = 1; n <= elementCount; n++)
						{
							if (n > 1)
								elements += ", ";
							// The cursor is shared across calls, so each element takes the next
							// run of values.
							elements += BuildObjectInitializer(typeName, elementFields, elementValues, ref elementCursor);
						}

						if (App.ConvertToPython)
							line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= [ " + elements + " ]");
						else
							line = StringUtils.ReplaceAt(line, equalsPos, 1 + close - equalsPos, "= { " + elements + " }");
					}
				}
			}
		}
	}
	}

	/// <summary>
	/// Succeeds only for a non-primitive, non-enum custom type whose registry entry has fields, and
	/// only when the values do not mention the type name as a whole word. fieldCount counts value
	/// slots, not fields. On failure, fields is null.
	/// </summary>
	private static bool TryGetStructFields(string typeName, string values, string suffix, out System.Collections.Generic.List<MemberField> fields, out int fieldCount)
	{
	fieldCount = 0;
	if (!ExpressionLibrary.IsPrimitiveType(typeName) && TypeRegistry.Instance.IsCustomType(typeName) && TypeRegistry.Instance.GetTypeKind(typeName) != TypeClassification.EnumType && StringUtils.IndexOfWholeWord(values, typeName, 0, true) == -1)
	{
		TypeInfo typeInfo = TypeRegistry.Instance.FindType(typeName, _g2319._g2328(suffix));
		if (typeInfo != null)
		{
			fields = typeInfo.Fields;
			if (fields != null && fields.Count != 0)
			{
				fieldCount = CountFieldValues(fields);
				return true;
			}
		}
	}

	fields = null;
	return false;
	}

	private static int CountFieldValues(System.Collections.Generic.List<MemberField> fields)
	{
	int count = 0;
	for (int k = 0; k < fields.Count; k++)
	{
		// Array fields take ArrayLength slots each: fields a, b[3] and c need 1 + 3 + 1 = 5
		// values.
		if (fields[k].ArrayLength > 0)
			count += fields[k].ArrayLength;
		else
			count++;
	}
	return count;
	}

	/// <summary>
	/// Builds one construction from the values after cursor, leaving cursor on the last value used.
	/// In C#, fields x and y[2] with values 1, 2, 3 give "(new keyword) P() { x = 1, y = new[] { 2,
	/// 3 } }". Java and Python get positional arguments instead. Other targets get an empty string.
	/// </summary>
	private static string BuildObjectInitializer(string typeName, System.Collections.Generic.List<MemberField> fields, string[] values, ref int cursor)
	{
	string result = "";

	if (App.ConvertToJava || App.ConvertToPython)
	{
		result = TargetKeywords.NewKeyword + " " + typeName + "(";

		for (int k = 0; k < fields.Count; k++)
		{
			if (fields[k].ArrayLength > 0)
			{
				if (k > 0)
					result += ", ";
				result += "new[" + fields[k].TypeName + "] { ";
				for (int m = 0; m < fields[k].ArrayLength; m++)
				{
					// When the values run out, the array or the field list is closed early instead
					// of indexing past the end.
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
				result += values[cursor].Trim();
			}
		}

		result += ")";
	}
	else if (App.ConvertToCSharp)
	{
		result = TargetKeywords.NewKeyword + " " + typeName + "() { ";

		for (int k = 0; k < fields.Count; k++)
		{
			if (fields[k].ArrayLength > 0)
			{
				if (k > 0)
					result += ", ";
				result += fields[k].Name + " = new[] { ";
				for (int m = 0; m < fields[k].ArrayLength; m++)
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
				result += fields[k].Name + " = " + values[cursor].Trim();
			}
		}

		result += " }";
	}

	return result;
	}

	/// <summary>
	/// Returns false and clears both flags unless a whole-word const appears outside round
	/// brackets. Otherwise const is removed in stages, and each stage is detected by a change in
	/// length. isPointer is set when "const *" was present, and constPointer when "* const" was
	/// present.
	/// </summary>
	public static bool RemoveConstQualifiers(ref string line, out bool constPointer, out bool isPointer)
	{
	int pos = StringUtils.IndexOfWholeWord(line, Keywords.Const, 0, true);
	if (pos == -1 || Brackets.IsInsideBrackets(line, pos, BracketType.Round))
	{
		constPointer = false;
		isPointer = false;
		return false;
	}

	string original = line;

	line = StringUtils.ReplaceWholeWords(line, Keywords.Const + " & ", "& ", false, true);
	line = StringUtils.ReplaceWholeWords(line, Keywords.Const + "& ", "& ", false, true);
	line = StringUtils.ReplaceWholeWords(line, Keywords.Const + " &", "&", false, true);
	line = StringUtils.ReplaceWholeWords(line, Keywords.Const + "&", "&", false, true);
	string afterReferences = line;

	line = StringUtils.ReplaceWholeWords(line, Keywords.Const + " * ", "* ", false, true);
	line = StringUtils.ReplaceWholeWords(line, Keywords.Const + "* ", "* ", false, true);
	line = StringUtils.ReplaceWholeWords(line, Keywords.Const + " *", "*", false, true);
	line = StringUtils.ReplaceWholeWords(line, Keywords.Const + "*", "*", false, true);
	isPointer = line.Length != afterReferences.Length;
	string afterPointers = line;

	// For "const char * const p = s;" this stage gives "const char * p = s;" and sets
	// constPointer. The last stage then leaves "char * p = s;".
	line = StringUtils.ReplaceWholeWords(line, " * " + Keywords.Const, " *", false, true);
	line = StringUtils.ReplaceWholeWords(line, "* " + Keywords.Const, "*", false, true);
	line = StringUtils.ReplaceWholeWords(line, " *" + Keywords.Const, " *", false, true);
	line = StringUtils.ReplaceWholeWords(line, "*" + Keywords.Const, "*", false, true);

	constPointer = line.Length != afterPointers.Length;

	line = StringUtils.ReplaceWholeWords(line, Keywords.Const + " ", "", false, true);

	bool changed = original.Length != line.Length;
	// When no "const *" was found, isPointer is recomputed from any '*' before the first '=', or
	// anywhere in the line if there is no '='. That makes isPointer true in the example above.
	if (changed && !isPointer)
	{
		int equals = StringUtils.Find(line, '=', 0);
		if (equals == -1)
		{
			isPointer = line.IndexOf('*') > -1;
			return changed;
		}

		isPointer = line.Substring(0, equals).IndexOf('*') > -1;
	}

	return changed;
	}

	public static bool RemoveConstQualifiers(ref string line)
	{
	bool constPointer;
	bool isPointer;
	return RemoveConstQualifiers(ref line, out constPointer, out isPointer);
	}

	/// <summary>
	/// When the text before pos ends in &lt;&lt; or &gt;&gt;, "(int)" is inserted at pos. pos and
	/// end are moved by its length so the caller's span still covers the same operand. Positions
	/// below 3 are left alone.
	/// </summary>
	public static void CastShiftOperand(ref string line, ref int pos, ref int end)
	{
	if (pos < 3)
		return;

	string before = line.Substring(0, pos).TrimEnd();
	if (StringUtils.TrimmedEndsWith(before, "<<") || StringUtils.TrimmedEndsWith(before, ">>"))
	{
		line = line.Insert(pos, "(int)");
		pos += "(int)".Length;
		end += "(int)".Length;
	}
	}

	public static void ConvertThrowString(ref string line)
	{
	string keyword;

	if (App.ConvertToPython)
		keyword = "raise";
	else if (App.ConvertToCSharp || App.ConvertToJava)
		keyword = Keywords.Throw;
	else
		return;

	// Only a throw whose whole operand is a string literal is rewritten. For Java, "throw
	// \"bad\";" becomes "throw (new keyword) RuntimeException(\"bad\");". The Python form has no
	// ';'.
	if (StringUtils.RegionMatches(line, 0, keyword, true, false, true))
	{
		int start = StringUtils.IndexOfString(line, keyword) + keyword.Length;
		string message = line.Substring(start).Trim().TrimEnd(';', ' ');
		if (StringUtils.IsStringLiteral(message))
		{
			if (App.ConvertToJava)
				line = StringUtils.GetIndent(line) + keyword + " " + TargetKeywords.NewKeyword + " RuntimeException(" + message + ");";
			else if (App.ConvertToCSharp)
				line = StringUtils.GetIndent(line) + keyword + " " + TargetKeywords.NewKeyword + " System.Exception(" + message + ");";
			else if (App.ConvertToPython)
				line = StringUtils.GetIndent(line) + keyword + " Exception(" + message + ")";
		}
	}
	}

	/// <summary>
	/// Replaces the current line's content with the following lock guard statement, keeping the
	/// current indent. The guard's line becomes "{", so the guard heads the block that follows it.
	/// </summary>
	public static bool MergeFollowingLockLine(ref string line, System.Collections.Generic.List<string> lines, int index)
	{
	int next = LineHelper.NextStatementLine(lines, index + 1, true);
	if (next > -1 && CodeAnalysis.IsLockGuard(lines[next]))
	{
		string indent = StringUtils.GetIndent(line);
		line = indent + lines[next].Trim();
		lines[next] = indent + "{";
		return true;
	}
	return false;
	}

	/// <summary>
	/// For a guard line ending ");", the whole bracket content becomes the lock object, giving
	/// "lock (m)" in C# or "synchronized (m)" in Java. Other targets keep the line text but still
	/// get braces and indentation, and the method still returns true.
	/// </summary>
	public static bool ConvertLockGuard(ref string line, System.Collections.Generic.List<string> lines, int index)
	{
	if (CodeAnalysis.IsLockGuard(line) && StringUtils.TrimmedEndsWith(line, ");"))
	{
		int close = line.LastIndexOf(')');
		int open = Brackets.FindOpeningBracket(line, close);
		if (open > -1)
		{
			int next = LineHelper.NextStatementLine(lines, index + 1, true);
			// This is computed before EnsureBraces, which may insert the brace this test checks
			// for.
			bool needsIndent = (next > -1 && !StringUtils.RegionMatches(lines[next], 0, '{', true));
			StatementTests.EnsureBraces(lines, index);

			string lockObject = Brackets.GetBracketContents(line, open, close);
			if (App.ConvertToCSharp)
				line = StringUtils.GetIndent(line) + "lock (" + lockObject + ")";
			else if (App.ConvertToJava)
				line = StringUtils.GetIndent(line) + "synchronized (" + lockObject + ")";

			int blockEnd = BlockSearch.FindClosingBraceLine(lines, index);
			if (needsIndent)
			{
				// When the block had no brace of its own, its lines from index + 2 up to the
				// closing brace get one extra indent level.
				for (int k = index + 2; k < blockEnd; k++)
					lines[k] = Indentation.Indent + lines[k];
			}
			return true;
		}
	}

	return false;
	}
}
