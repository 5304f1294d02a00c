/*
 * Rewrites single lines of C-style source in place for the chosen target language (C#, Java, VB or
 * Python), passing each line by ref and branching on App's source and target flags. The
 * conversions cover old-style parameter lists, sizeof expressions, brace initializers, const
 * qualifiers, shift operands, thrown strings and lock guards. Methods that look ahead take the
 * whole line list plus an index, and may overwrite later lines with "ignore", "{" or re-indented
 * text. ConvertSizeOf's second pass depends on its first pass having put operands in parentheses.
 */
using System;
using System.Collections.Generic;

internal static partial class DeclarationConverter
{
	/// <summary>
	/// Turns a header whose parentheses hold bare names, with the types declared after it, into a
	/// header with typed parameters. Example: line "f(a, b) int a;" followed by line "char *b;"
	/// collects a → "int " and b → "char *". It rebuilds line as "f(int a, char *b)", sets the
	/// declaration lines to "ignore" and sets context to MethodHeader. When the number of
	/// declarations differs from the number of names, line, lines and context are all left
	/// unchanged.
	/// </summary>
	public static void ConvertOldStyleParameters(ref string line, ref CodeContext context, List<string> lines, int lineIndex)
	{
		// Only method header and API declaration contexts are considered.
		if (context != CodeContext.MethodHeaderDeclaration && context != CodeContext.APIDeclaration)
			return;

		// Rejects headers that already end normally: for VB those ending with ')' or '}',
		// otherwise those without a final ';' or with ')' or '}' just before it. So only headers
		// with declaration text after the parameter list go on.
		if (App.TargetIsVB)
		{
			if (TSCodeTools.HasEndingChar(line, ')') || TSCodeTools.HasEndingChar(line, '}'))
				return;
		}
		else
		{
			if (!TSCodeTools.HasEndingChar(line, ';'))
				return;

			// Length - 2 addresses the character in front of a final ';'.
			char beforeSemicolon = TSTextTools.CharAt(line, line.Length - 2);

			if (beforeSemicolon == ')' || beforeSemicolon == '}')
				return;
		}

		// The last ')' on the line is taken as the end of the parameter list; without one there is
		// nothing to rewrite.
		int closeIndex = line.LastIndexOf(')');

		if (closeIndex == -1)
			return;

		// A header whose trimmed text ends with an inline body start is a body, not a list of
		// declarations, and is left alone.
		string trimmed = line.TrimEnd().TrimEnd(';', ' ');

		if (TSCodeTools.EndsWith(trimmed, Keywords.InlineBodyStart))
			return;

		if (TSCodeTools.EndsWith(trimmed, Keywords.InlineStringBodyStart))
			return;

		int openIndex = TSParameterTools.FindOpeningBracket(line, closeIndex);

		if (openIndex == -1)
			return;

		string parameterText = TSParameterTools.GetInnerText(line, openIndex, closeIndex);

		if (parameterText.Length == 0)
			return;

		// Each entry must be a single token; an entry such as "int a" means the list is already
		// typed, and the method returns.
		string[] parameterNames = TSTextTools.Split(parameterText, ',', false);

		foreach (string name in parameterNames)
			if (TSTokenTools.TokenFrom(name, 0) != name.Trim()) //no method params declared on the same line
				return;

		List<int> linesToRemove = new List<int>();

		Dictionary<string, string> declarations = new Dictionary<string, string>();

		// Text after ')' on the header line is the first declaration, e.g. "int a;" in "f(a, b)
		// int a;".
		AddParameterDeclarations(declarations, line.Substring(closeIndex + 1).TrimStart());

		// Becomes false when a #elif/#else sits between the header and a closing #endif;
		// declarations still feed the parameter list, but no line is blanked.
		bool removeLines = true;

		// Walks forward one code line per iteration until no line remains or a line lacks a final
		// ';'.
		for (int declarationIndex = lineIndex; ; )
		{
			declarationIndex = TSStatementTools.NextCodeLine(lines, declarationIndex + 1, true);

			if (declarationIndex == -1)
				break;

			if (App.Canceled)
				return;

			if (declarationIndex > lineIndex + 1) //meaning if there are 1 or more lines between the method header and the declarations
			{
				// The candidate starts at the line just above the declaration and moves one line
				// further up past an #if found there.
				int candidateIndex = declarationIndex - 1;

				if (!App.TargetIsVB && TSTextTools.StartsWith(lines[declarationIndex - 1], 0, "#if", true, true, true) || App.TargetIsVB && TSTextTools.StartsWith(lines[declarationIndex - 1], 0, "#If", true, true, true))//if the statement preceding the declaration is #if
				{
					linesToRemove.Add(declarationIndex - 1); //remove the #if line

					candidateIndex--; //now assign to the candidate line, the line before the #if
				}

				// If the candidate is an #endif, any #elif or #else between the header and it sets
				// removeLines to false, which stops every marked line from being blanked.
				if (!App.TargetIsVB && lines[candidateIndex].Trim() == "#endif" || App.TargetIsVB && lines[candidateIndex].Trim() == "#End If")//if the ending of the #if
				{
					for (int i = lineIndex + 1; i < candidateIndex; i++)//look through the declarations between the method header and the ending of #if, if there are any #elif/#else statements remove the associated code block.
					{
						if (!App.TargetIsVB && (TSTextTools.StartsWith(lines[i], 0, "#elif", true, true, true) || TSTextTools.StartsWith(lines[i], 0, "#else", true, true, true)) || App.TargetIsVB && TSTextTools.StartsWith(lines[i], 0, "#Else", true, true, true))
						{
							removeLines = false;
							break;
						}
					}
				}
			}

			string declarationLine = lines[declarationIndex].TrimEnd();

			if (!App.TargetIsVB && (TSTextTools.StartsWith(declarationLine, 0, "#elif", true, true, true) || TSTextTools.StartsWith(declarationLine, 0, "#else", true, true, true)) || App.TargetIsVB && TSTextTools.StartsWith(declarationLine, 0, "#Else", true, true, true))//if there's #elif/#else
			{
				linesToRemove.Add(declarationIndex); //mark it for deletion, so later I'll know I went through it and I can remove it.

				int nestedIfCount = 0;//found if/ifdef/ifndef/endif but without compatible count (I mean, for each if/#if+, I need one #endif, not more)

				for (int i = declarationIndex + 1; i < lines.Count; i++) //jump to next code just after the #(if/ifdef/ifndef/endif/else)
				{
					if (!App.TargetIsVB && TSTextTools.StartsWith(lines[i], 0, "#if", true, true, true) || App.TargetIsVB && TSTextTools.StartsWith(lines[i], 0, "#If", true, true, true))//as we may as well have unbalanced command blocks (#if, #if, #else and just one #endif)
						nestedIfCount++;
					else if (!App.TargetIsVB && TSTextTools.StartsWith(lines[i], 0, "#endif", true, true, true) || App.TargetIsVB && TSTextTools.StartsWith(lines[i], 0, "#End If", true, true, true))
					{
						// An #endif at depth zero closes this branch: the line after it becomes
						// the declaration to test.
						if (nestedIfCount == 0)
						{
							declarationIndex = i + 1;
							declarationLine = lines[declarationIndex].TrimEnd();

							linesToRemove.Add(i); //mark the #endif for remove

							break;
						}
						else
							nestedIfCount--;
					}

					// Every line of the skipped branch, nested directives included, is marked; the
					// closing #endif is marked above, and the loop exits before reaching here.
					linesToRemove.Add(i); //mark the lines for deletion
				}
			}

			// The first code line without a final ';' ends the declarations, for example a body's
			// opening brace.
			if (!TSCodeTools.HasEndingChar(declarationLine, ';'))
				break;

			AddParameterDeclarations(declarations, declarationLine);

			if (removeLines)
				linesToRemove.Add(declarationIndex);
		}

		// Counts must match exactly. A name with no declaration, or an extra declared name, leaves
		// everything unchanged. A repeated declaration adds no second entry, because
		// AddParameterDeclarations keeps only the first.
		if (declarations.Count == parameterNames.Length)
		{
			string parameters = "";

			for (int i = 0; i < parameterNames.Length; i++)
			{
				if (i > 0)
					parameters += ", ";

				string parameterName = parameterNames[i].Trim();

				if (declarations.ContainsKey(parameterName))
				{
					string parameterType = declarations[parameterName];

					// The stored type keeps its trailing space or pointer marks, so "int " + "a"
					// gives "int a" with no separator added.
					parameters = parameters + parameterType + parameterName;
				}
				else
					return;
			}

			// Cutting everything after ')' drops the declaration text that sat on the header line,
			// before the names inside the list are replaced.
			line = line.Substring(0, closeIndex + 1);

			line = TSTextTools.ReplaceRange(line, openIndex + 1, closeIndex - openIndex - 1, parameters);

			// Lines are overwritten with "ignore" rather than removed, so the list keeps its
			// length and every index into it still points at the same line.
			if (removeLines)
				foreach (int removeIndex in linesToRemove)
					lines[removeIndex] = "ignore";

			context = CodeContext.MethodHeader;
		}
	}

	/// <summary>
	/// Adds name → type entries from one declaration such as "int *a, b;". The first declarator's
	/// type is the text before its last token. Trailing '*', '&amp;' and spaces are split off, so
	/// later declarators get only the base type plus their own leading marks. A name already
	/// present stops processing of the rest of the line, so the first declaration of a name wins.
	/// </summary>
	static void AddParameterDeclarations(Dictionary<string, string> declarations, string declarationLine)
	{
		string declaration = declarationLine.Trim().TrimEnd(';', ' ');

		int commaIndex = declaration.IndexOf(',');

		if (commaIndex > -1)
		{
			string firstDeclaration = declaration.Substring(0, commaIndex).TrimEnd();

			string firstName = TSTokenTools.TokenAt(firstDeclaration, -1);

			string typeName = firstDeclaration.Substring(0, firstDeclaration.Length - firstName.Length);

			string typeSuffix = "";

			// Scans backward from the end of the type text, and index 0 is never examined. For
			// "int *" the loop collects " *" and stops at 't'.
			for (int i = typeName.Length - 1; i > 0; i--)
			{
				if (typeName[i] != '*' && typeName[i] != '&' && typeName[i] != ' ')
					break;

				char symbol = typeName[i];

				typeSuffix = symbol + typeSuffix;
			}

			typeName = typeName.Substring(0, typeName.Length - typeSuffix.Length);

			if (declarations.ContainsKey(firstName))
				return;

			// The first declarator keeps its own marks: "int" + " *" restores "int *".
			declarations.Add(firstName, typeName + typeSuffix);

			foreach (string otherDeclaration in TSTextTools.Split(declaration.Substring(commaIndex + 1), ',', false))
			{
				// Leading marks of a later declarator become its own pointer part. For an entry
				// "*b" the prefix is "*", so b maps to "int*".
				string pointerPrefix = "";

				for (int i = 0; i < otherDeclaration.Length; i++)
				{
					if (otherDeclaration[i] != '*' && otherDeclaration[i] != '&' && otherDeclaration[i] != ' ')
						break;

					char symbol = otherDeclaration[i];

					pointerPrefix = symbol + pointerPrefix;
				}

				string otherName = otherDeclaration.TrimStart('*', '&', ' ');

				if (declarations.ContainsKey(otherName))
					return;

				declarations.Add(otherName, typeName + pointerPrefix);
			}
		}
		else
		{
			// Without a comma, all text before the last token is the type, e.g. "char *" for "char
			// *s".
			string name = TSTokenTools.TokenAt(declaration, -1);
			string typeName = declaration.Substring(0, declaration.Length - name.Length);

			if (declarations.ContainsKey(name))
				return;

			declarations.Add(name, typeName);
		}
	}

	/// <summary>
	/// Turns "char s[8] = {0}" into "char s[8] = \"\"". Whitespace is removed only for the test;
	/// the rewrite keeps the original text up to the last '=' and drops everything after it.
	/// </summary>
	public static void ReplaceEmptyBraceInitializer(ref string line)
	{
		if (TSCodeTools.EndsWith(TSCodeTools.RemoveWhitespace(line), "={0}"))
		{
			int equalsIndex = line.LastIndexOf('=');

			line = line.Substring(0, equalsIndex) + "= \"\"";
		}
	}

	/// <summary>
	/// Makes two passes over every sizeof word. The first normalizes operands: a parenthesized
	/// operand goes through ConvertSizeOfType and is written back only if it changed, "sizeof x"
	/// becomes "sizeof(x)", and "sizeof*" is left alone. The second pass then handles only the
	/// parenthesized form.
	/// </summary>
	public static void ConvertSizeOf(ref string line)
	{
		int sizeOfIndex = -1;

		for (; ; )
		{
			// Each search starts one past the previous match, so every sizeof is visited once even
			// after the line is rewritten.
			sizeOfIndex = TSTextTools.IndexOfWord(line, "sizeof", sizeOfIndex + 1, true);

			if (sizeOfIndex == -1)
				break;

			if (App.Canceled)
				return;

			int afterKeyword = sizeOfIndex + "sizeof".Length;

			if (TSTextTools.NextNonSpaceChar(line, afterKeyword) == '(')
			{
				int openIndex = line.IndexOf('(', sizeOfIndex);

				int closeIndex = TSParameterTools.FindClosingBracket(line, openIndex);

				if (closeIndex > -1)
				{
					string operand = TSParameterTools.GetInnerText(line, openIndex, closeIndex);

					string originalOperand = operand;

					ConvertSizeOfType(ref operand);

					if (operand != originalOperand)
						line = TSTextTools.ReplaceRange(line, openIndex + 1, closeIndex - openIndex - 1, operand);
				}
			}
			else if (TSTextTools.NextNonSpaceChar(line, afterKeyword) != '*')//meaning if not: sizeof*
			{
				///have to determine how much content to take as sizeof param
				string operand = TSStatementTools.ExpressionAt(line, afterKeyword, ExpressionOptions.None);

				if (operand.Length > 0)
				{
					// The operand is located again outside quotes, starting from the keyword's
					// end, so the wrap hits this operand and not an earlier copy of the same text.
					int operandIndex = TSTextTools.IndexOfOutsideQuotes(line, operand, afterKeyword, false, true);

					line = TSTextTools.ReplaceRange(line, operandIndex, operand.Length, '(' + operand + ')');
				}
			}
		}

		sizeOfIndex = -1;

		for (; ; )
		{
			sizeOfIndex = TSTextTools.IndexOfWord(line, "sizeof", sizeOfIndex + 1, true);

			if (sizeOfIndex == -1)
				break;

			if (App.Canceled)
				return;

			// These searches rely on the first pass; a sizeof that it left without '(' is skipped.
			if (TSTextTools.NextNonSpaceChar(line, sizeOfIndex + "sizeof".Length) != '(')
				continue;

			int openIndex = line.IndexOf('(', sizeOfIndex);
			int closeIndex = TSParameterTools.FindClosingBracket(line, openIndex);

			// A sizeof(...) followed by '/' and another sizeof is an element-count ratio, e.g.
			// "sizeof(buf)/sizeof(buf[0])". The whole span up to the divisor's ')' becomes the
			// target's length of the first operand: buf.Length for .NET, buf.length for Java,
			// len(buf) for Python. Only the divisor's brackets are checked, not its contents.
			if (TSTextTools.NextNonSpaceChar(line, closeIndex + 1) == '/') {
				int slashIndex = line.IndexOf('/', closeIndex);
				if (TSTextTools.StartsWith(line, slashIndex + 1, "sizeof", true, true, true))
				{
					int divisorIndex = TSCodeTools.IndexOfToken(line, "sizeof", slashIndex);


					if (TSTextTools.NextNonSpaceChar(line, divisorIndex + "sizeof".Length) == '(')
					{
						int divisorOpen = line.IndexOf('(', divisorIndex);
						int divisorClose = TSParameterTools.FindClosingBracket(line, divisorOpen);

						if (divisorClose > -1)
						{
							string arrayName = TSParameterTools.GetInnerText(line, openIndex, closeIndex);

							string lengthExpression;

							// A string literal is put in parentheses before .length or .Length so
							// the member applies to the whole literal. Targets other than Java,
							// Python and .NET leave the ratio untouched.
							if (TSStatementTools.IsStringLiteral(arrayName)) {
								if (App.TargetIsJava) lengthExpression = "(" + arrayName + ").length";
								else if (App.TargetIsPython) lengthExpression = "len(" + arrayName + ")";
								else if (App.TargetIsDotNet) lengthExpression = "(" + arrayName + ").Length";
								else continue;
							}
							else {
								if (App.TargetIsJava) lengthExpression = arrayName + ".length";
								else if (App.TargetIsPython) lengthExpression = "len(" + arrayName + ")";
								else if (App.TargetIsDotNet) lengthExpression = arrayName + ".Length";
								else continue;
							}

							line = TSTextTools.ReplaceRange(line, sizeOfIndex, 1 + divisorClose - sizeOfIndex, lengthExpression);

							Warnings.Add(Messages.SizeOfRatioWasReplaced);
						}
					}
				}
			}
			else if (!App.TargetIsPython)
			{
				// For targets other than Python, other parenthesized operands are resolved to a
				// size. For C#, size_t maps to the configured size type name when one is set.
				// Primitive and custom types go to ReplaceSizeOf, and any other name is tried as a
				// typedef.
				int typeOpen = line.IndexOf('(', sizeOfIndex);
				int typeClose = TSParameterTools.FindClosingBracket(line, typeOpen);

				string typeName = TSParameterTools.GetInnerText(line, typeOpen, typeClose);

				if (typeName == Keywords.SizeT)
				{
					if (App.TargetIsCSharp && TypeMappings.Instance.SizeTypeName().Length > 0)
						line = TSTextTools.ReplaceRange(line, typeOpen + 1, typeClose - typeOpen - 1, TypeMappings.Instance.SizeTypeName());
				}
				else
				{
					PrimitiveType primitiveType = TSTypeTools.GetPrimitiveType(typeName);

					if (primitiveType != PrimitiveType.NA || CustomTypes.Instance.IsCustomType(typeName))
						TSSizeOfTools.ReplaceSizeOf(ref line, typeName, primitiveType, sizeOfIndex, typeClose);
					else // check >typedef
					{
						// A name that resolves to no typedef leaves this sizeof unchanged.
						string typedefType = TSTypeTools.ResolveTypedef(typeName, false);

						if (typedefType.Length > 0)
						{
							PrimitiveType typedefPrimitive = TSTypeTools.GetPrimitiveType(typedefType);

							TSSizeOfTools.ReplaceSizeOf(ref line, typeName, typedefPrimitive, sizeOfIndex, typeClose);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Normalization runs first, so the custom type-name replacement sees the normalized
	/// declaration.
	/// </summary>
	public static void ConvertDeclarationTypes(ref string line, bool inDeclaration)
	{
		TSDeclarationTools.NormalizeDeclaration(ref line);

		CustomTypes.Instance.ReplaceTypeNames(ref line, inDeclaration);
	}

	/// <summary>
	/// Deletes every const and volatile keyword that is followed by a space.
	/// </summary>
	public static void RemoveQualifiers(ref string line)
	{
		line = TSTextTools.ReplaceAll(line, Keywords.Const + " ", "", false, true);
		line = TSTextTools.ReplaceAll(line, Keywords.Volatile + " ", "", false, true);
	}

	/// <summary>
	/// Replaces everything from the '=' at assignmentIndex through the matching '}' with a target
	/// expression. Scalars (no '[' before the '=' and an empty arraySize) are tried case by case,
	/// from integral types through struct field initializers. For arrays, only groups of struct
	/// initializers are rewritten; every other case leaves the line unchanged.
	/// </summary>
	public static void ConvertBraceInitializer(ref string line, int assignmentIndex, string typeName, string dimensions, string arraySize)
	{
		if (TSAssignmentTools.IsUnsupportedType(typeName))
			return;

		// Only the first '{' on the line is used; with no matching bracket the line is left
		// unchanged.
		int openBrace = line.IndexOf('{');

		int closeBrace = TSParameterTools.FindClosingBracket(line, openBrace);

		if (closeBrace > -1)
		{
			string values = line.Substring(openBrace + 1, closeBrace - openBrace - 1).Trim();

			// An empty "{}" is treated like "{0}" by the checks below.
			if (values.Length == 0)
				values = "0";

			if (line.IndexOf('[', 0, assignmentIndex) == -1 && arraySize.Length == 0)
			{
				// Integral types become a construction holding the list: "= {1, 2}" on int gives
				// "= <NewKeyword> int( {1, 2} )", with square brackets in place of braces for
				// Python.
				if (CustomTypes.Instance.IsIntegralType(TSTokenTools.TokenAt(typeName, -1)))//if the token is an int or char
				{
					if (App.IsPython)
					{
						line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= " + App.NewKeyword + " " + typeName + dimensions + "( [" + values + "] )");
						return;
					}
					else
					{
						line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= " + App.NewKeyword + " " + typeName + dimensions + "( {" + values + "} )");
						return;
					}
				}
				else if ((App.IsCSharp && typeName == "var") ||
					(!App.IsCSharp && typeName == "auto") ||
					(App.IsCSharpVariant && typeName == "var"))
				{
					line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= " + values);
					return;
				}
				else if (
					(TSTextTools.Split(values, ',', false).Length == 1 && TSTypeTools.IsPrimitiveType(typeName)) ||
					CustomTypes.Instance.IsPrimitiveArrayType(typeName)
				)//primitives, any dimension
				{
					line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= " + values);
					return;
				}
				else if (TSTextTools.Split(values, ',', false).Length == 1 && TSTypeTools.GetPrimitiveType(typeName) == PrimitiveType.String)
				{
					// "{0}" on a string type becomes the empty string literal.
					if (values == "0")
						line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= \"\"");
					else
						line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= " + values);

					return;
				}
				else if (values == "0")
				{
					// A zero or empty initializer on any other type becomes a default construction
					// "<NewKeyword> T()".
					line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= " + App.NewKeyword + " " + typeName + dimensions + "()");
					return;
				}

				string[] valueList = TSTextTools.Split(values, ',', false);

				if (valueList.Length > 0 && TSTextTools.StartsWith(valueList[0], 0, '.', true))//C designated initializers case
				{
					// No translation is made; a warning is recorded and the line stays as it was.
					Warnings.Add(Messages.NoEquivalentToDesignatedInitializers);
					return;
				}

				CustomTypeInfo typeInfo = CustomTypes.Instance.FindType(typeName, TSArrayTools.GetRank(dimensions));

				if (typeInfo != null && typeInfo.HasConstructor)//constructor is used solely as initialization for object and array types (not primitives).
				{
					line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= " + App.NewKeyword + " " + typeName + dimensions + "(" + values + ")");
					return;
				}

				List<MemberField> fields;
				int valueCount;


				// For a struct with known fields, the values fill the fields in order; with more
				// values than field slots nothing is written.
				if (TryGetStructFields(typeName, values, dimensions, out fields, out valueCount))
				{
					if (valueList.Length <= valueCount)
					{
						int valueIndex = -1;

						string initializer = BuildObjectInitializer(typeName, fields, valueList, ref valueIndex);

						line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= " + initializer);
						return;
					}
				}
				else
				{
					// Custom types without usable field info fall back to passing the values to a
					// construction.
					line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= " + App.NewKeyword + " " + typeName + dimensions + "(" + values + ")");
					return;
				}
			}
			else//for (size) and [size] (with or without any embedded elements inside the initializer braces)
			{
				List<MemberField> fields;
				int valueCount;

				// Each group of valueCount values becomes one object initializer; values that
				// already start with a brace are left as they are.
				if (TryGetStructFields(typeName, values, dimensions, out fields, out valueCount))
				{
					if (TSTextTools.StartsWith(values, 0, '{', true) || TSTextTools.StartsWith(values, 0, "{{", true, true, true))
						return;

					string[] valueList = TSTextTools.Split(values, ',', false);

					// Values must fill whole groups. With fields x and y (valueCount 2), "1, 2, 3,
					// 4" gives two groups with remainder 0, and for C# yields "= { <NewKeyword>
					// P() { x = 1, y = 2 }, <NewKeyword> P() { x = 3, y = 4 } }". Five values
					// leave remainder 1, and the line stays unchanged.
					if (valueList.Length >= valueCount && valueCount != 0)
					{
						int groupCount;

						groupCount = Math.DivRem(valueList.Length, valueCount, out int remainder);

						if (groupCount >= 1 && remainder == 0)
						{
							string initializers = "";
							// valueIndex is shared across groups, so each call resumes where the
							// previous one stopped.
							int valueIndex = -1;

							for (int group = 1; group <= groupCount; group++)
							{
								if (group > 1)
									initializers += ", ";

								initializers += BuildObjectInitializer(typeName, fields, valueList, ref valueIndex);
							}


							if (App.IsPython)
							{
								line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= [ " + initializers + " ]");
								return;
							}
							else
							{
								line = TSTextTools.ReplaceRange(line, assignmentIndex, 1 + closeBrace - assignmentIndex, "= { " + initializers + " }");
							}
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Succeeds only for a non-built-in, non-enum custom type whose name does not appear as a word
	/// in values, and whose type info has at least one field. On success valueCount is the number
	/// of values the fields take; on failure fields is null and valueCount is 0.
	/// </summary>
	static bool TryGetStructFields(string typeName, string values, string dimensions, out List<MemberField> fields, out int valueCount)
	{
		valueCount = 0;

		if (!TSTypeTools.IsBuiltInType(typeName) && CustomTypes.Instance.IsCustomType(typeName) && CustomTypes.Instance.GetTypeKind(typeName) != CustomTypeKind.EnumType && TSTextTools.IndexOfWord(values, typeName, 0, true) == -1)
		{
			CustomTypeInfo typeInfo = CustomTypes.Instance.FindType(typeName, TSArrayTools.GetRank(dimensions));

			if (typeInfo != null)
			{
				fields = typeInfo.Fields;

				if (fields != null && fields.Count != 0)
				{
					valueCount = CountFieldValues(fields);

					return true;
				}
			}
		}

		fields = null;

		return false;
	}

	/// <summary>
	/// An array field counts as ArrayLength values and every other field as one, so a plain field
	/// plus one with ArrayLength 3 give 4.
	/// </summary>
	static int CountFieldValues(List<MemberField> fields)
	{
		int count = 0;

		for (int i = 0; i < fields.Count; i++)
			count += fields[i].ArrayLength > 0 ? fields[i].ArrayLength : 1;

		return count;
	}

	/// <summary>
	/// Consumes values from valueIndex + 1 onward and leaves valueIndex on the last value used;
	/// callers start it at -1. Each array field takes up to ArrayLength values as a nested list.
	/// When values run out, a plain field stops the build before adding its separator, while an
	/// array field still closes its nested list. Targets other than Java, Python, C# and VB get an
	/// empty string.
	/// </summary>
	static string BuildObjectInitializer(string typeName, List<MemberField> fields, string[] values, ref int valueIndex)
	{
		string initializer = "";

		if (App.IsJava || App.IsPython)
		{
			// Java and Python use positional constructor arguments, with array fields written as
			// "new[type] { ... }".
			initializer = App.NewKeyword + " " + typeName + "(";

			for (int i = 0; i < fields.Count; i++)
			{
				if (fields[i].ArrayLength > 0)
				{
					if (i > 0)
						initializer += ", ";

					initializer += "new[" + fields[i].TypeName + "] { ";

					for (int j = 0; j < fields[i].ArrayLength; j++)
					{
						// Stops filling this array when no values remain.
						if (valueIndex + 1 == values.Length)
							break;

						if (j > 0)
							initializer += ", ";

						valueIndex++;

						initializer += values[valueIndex].Trim();
					}

					initializer += " }";
				}
				else
				{
					valueIndex++;

					if (valueIndex == values.Length)
						break;

					if (i > 0)
						initializer += ", ";

					initializer += values[valueIndex].Trim();
				}
			}

			initializer += ")";
		}

		else
			if (App.IsCSharp || App.IsCSharpVariant)
		{
			// C# names each field in an object initializer, with arrays written as "name = new[] {
			// ... }".
			initializer = App.NewKeyword + " " + typeName + "() { ";

			for (int i = 0; i < fields.Count; i++)
			{
				if (fields[i].ArrayLength > 0)//if array or list
				{
					if (i > 0)
						initializer += ", ";

					initializer += fields[i].Name + " = new[] { ";

					for (int j = 0; j < fields[i].ArrayLength; j++)
					{
						if (valueIndex + 1 == values.Length)
							break;

						if (j > 0)
							initializer += ", ";

						valueIndex++;

						initializer += values[valueIndex].Trim();
					}

					initializer += " }";
				}
				else
				{
					valueIndex++;

					if (valueIndex == values.Length)
						break;

					if (i > 0)
						initializer += ", ";

					initializer += fields[i].Name + " = " + values[valueIndex].Trim();
				}
			}

			initializer += " }";
		}

		else
				if (App.IsVB)
		{
			// VB uses a With initializer, writing ".name = value" for plain fields and ".name = {
			// ... }" for arrays.
			initializer = App.NewKeyword + " " + typeName + "() With { ";

			for (int i = 0; i < fields.Count; i++)
			{
				if (fields[i].ArrayLength > 0)
				{
					if (i > 0)
						initializer += ", ";

					initializer += "." + fields[i].Name + " = { ";

					for (int j = 0; j < fields[i].ArrayLength; j++)
					{
						if (valueIndex + 1 == values.Length)
							break;

						if (j > 0)
							initializer += ", ";

						valueIndex++;

						initializer += values[valueIndex].Trim();
					}

					initializer += " }";
				}
				else
				{
					valueIndex++;

					if (valueIndex == values.Length)
						break;

					if (i > 0)
						initializer += ", ";

					initializer += "." + fields[i].Name + " = " + values[valueIndex].Trim();
				}
			}

			initializer += " }";
		}

		return initializer;
	}


	/// <summary>
	/// Strips const and reports where it sat relative to a '*'. Returns false with both flags false
	/// when there is no const word, or the first one is inside round brackets. Forms before '&amp;'
	/// are removed first, then forms before '*' (setting constBeforePointer), then forms after '*'
	/// (setting constAfterPointer), then any remaining "const ". Each flag compares lengths around
	/// its own group of replacements only.
	/// </summary>
	public static bool RemoveConstQualifiers(ref string line, out bool constAfterPointer, out bool constBeforePointer)
	{
		int constIndex = TSTextTools.IndexOfWord(line, Keywords.Const, 0, true);

		if (constIndex == -1 || TSParameterTools.IsInsideBrackets(line, constIndex, BracketType.Round))
		{
			constAfterPointer = constBeforePointer = false;
			return false;
		}

		string copy = line;
		line = TSTextTools.ReplaceAll(line, Keywords.Const + " & ", "& ", false, true);
		line = TSTextTools.ReplaceAll(line, Keywords.Const + "& ", "& ", false, true);
		line = TSTextTools.ReplaceAll(line, Keywords.Const + " &", "&", false, true);
		line = TSTextTools.ReplaceAll(line, Keywords.Const + "&", "&", false, true);
		string afterReferences = line;

		line = TSTextTools.ReplaceAll(line, Keywords.Const + " * ", "* ", false, true);
		line = TSTextTools.ReplaceAll(line, Keywords.Const + "* ", "* ", false, true);
		line = TSTextTools.ReplaceAll(line, Keywords.Const + " *", "*", false, true);
		line = TSTextTools.ReplaceAll(line, Keywords.Const + "*", "*", false, true);

		constBeforePointer = line.Length != afterReferences.Length;

		string afterPointers = line;

		line = TSTextTools.ReplaceAll(line, " * " + Keywords.Const, " *", false, true);
		line = TSTextTools.ReplaceAll(line, "* " + Keywords.Const, "*", false, true);
		line = TSTextTools.ReplaceAll(line, " *" + Keywords.Const, " *", false, true);
		line = TSTextTools.ReplaceAll(line, "*" + Keywords.Const, "*", false, true);

		constAfterPointer = line.Length != afterPointers.Length;

		// Remaining forms are removed here, e.g. "const char *p = s;" becomes "char *p = s;".
		line = TSTextTools.ReplaceAll(line, Keywords.Const + " ", "", false, true);

		bool changed = copy.Length != line.Length;

		// When const was removed but no const-before-star form matched, constBeforePointer is set
		// if a '*' appears before the first '=' outside quotes, or anywhere on the line when there
		// is no '='. For "char *p = s;" the part "char *p " holds '*', so the flag becomes true.
		if (changed && !constBeforePointer)
		{
			int equalsIndex = TSTextTools.IndexOfOutsideQuotes(line, '=', 0);

			if (equalsIndex == -1)
			{
				constBeforePointer = line.IndexOf('*') > -1;

				return changed;
			}

			constBeforePointer = line.Substring(0, equalsIndex).IndexOf('*') > -1;
		}


		return changed;
	}

	/// <summary>
	/// Performs the same removal for callers that need only whether the line changed.
	/// </summary>
	public static bool RemoveConstQualifiers(ref string line)
	{
        bool constAfterPointer, constBeforePointer;
		return RemoveConstQualifiers(ref line, out constAfterPointer, out constBeforePointer);
    }

	/// <summary>
	/// When the operand between start and end follows &lt;&lt; or &gt;&gt;, it gets an int cast:
	/// "(int)" in front, or CInt( ... ) around it for VB. start and end move by the inserted
	/// prefix, so they still bound the operand. VB example: "x &lt;&lt; n" with start 5 and end 6
	/// becomes "x &lt;&lt; CInt(n)" with start 10 and end 11.
	/// </summary>
	public static void CastShiftOperand(ref string line, ref int start, ref int end)
	{
		// Fewer than three characters cannot hold a left operand plus a shift operator, as in
		// "x<<".
		if (start < 3)
			return;

		string before = line.Substring(0, start).TrimEnd();

		if (TSCodeTools.EndsWith(before, "<<") || TSCodeTools.EndsWith(before, ">>"))
		{
            if (App.IsVB)
            {  //c type cast attempt to `integer`
                // The ')' goes in at end before "CInt(" goes in at start, so end still points at
                // the right place when it is used.
                line = line.Insert(end, ")");
                line = line.Insert(start, "CInt(");

                start += "CInt(".Length;
                end += "CInt(".Length;

            }
            else
            { //c type cast attempt to `int`
                line = line.Insert(start, "(int)");

                start += "(int)".Length;
                end += "(int)".Length;

            }
		}
	}

	/// <summary>
	/// Rewrites a statement that throws a bare string so that it throws an exception carrying it,
	/// keeping the indentation. The keyword is chosen from the source flags (App.IsVB, App.IsPython
	/// and so on), while the output form follows the target flags. Example for a C# target: throw
	/// "bad"; becomes throw &lt;NewKeyword&gt; System.Exception("bad");.
	/// </summary>
	public static void ConvertThrowString(ref string line)
	{
		string throwKeyword;

		if (App.IsVB)
			throwKeyword = "Throw";
		else
			if (App.IsPython)//Python
			throwKeyword = "raise";
		else if (App.IsCSharp
			|| App.IsJava
			|| App.IsCSharpVariant)
			throwKeyword = Keywords.Throw;
		else
			return;

		if (TSTextTools.StartsWith(line, 0, throwKeyword, true, false, true))
		{
			int expressionStart = TSCodeTools.IndexOfToken(line, throwKeyword) + throwKeyword.Length;

			// The thrown text runs from after the keyword to the end, with trailing ';' and spaces
			// removed.
			string thrown = line.Substring(expressionStart).Trim().TrimEnd(';', ' ');

			if (TSTextTools.IsStringExpression(thrown))
			{
				// If no target flag matches, the line is left unchanged.
				if (App.TargetIsJava)
					line = TSTextTools.GetIndentation(line) + throwKeyword + " " + App.NewKeyword + " RuntimeException(" + thrown + ");";
				else if (App.TargetIsCSharp || App.TargetIsCSharpVariant)
					line = TSTextTools.GetIndentation(line) + throwKeyword + " " + App.NewKeyword + " System.Exception(" + thrown + ");";
				else if (App.TargetIsVB)
					line = TSTextTools.GetIndentation(line) + throwKeyword + " " + App.NewKeyword + " System.Exception(" + thrown + ")";
				else if (App.TargetIsPython)
					line = TSTextTools.GetIndentation(line) + throwKeyword + " Exception(" + thrown + ")";
			}
		}
	}

	/// <summary>
	/// If the next code line is a lock guard, line is replaced by that guard's trimmed text at
	/// line's own indentation, and its old content is discarded. The next line's slot becomes "{"
	/// at the same indentation. Returns whether the merge happened.
	/// </summary>
	public static bool MergeFollowingLockLine(ref string line, List<string> lines, int lineIndex)
	{
		int nextIndex = TSStatementTools.NextCodeLine(lines, lineIndex + 1, true);

		if (nextIndex > -1 && TSStatementDetection.IsLockGuard(lines[nextIndex]))
		{
			string indentation = TSTextTools.GetIndentation(line);

			line = indentation + lines[nextIndex].Trim();

			lines[nextIndex] = indentation + "{";

			return true;
		}

		return false;
	}

	/// <summary>
	/// Replaces a lock guard whose call ends the line (")" for VB, ");" otherwise) with the
	/// target's lock statement on the text inside its last parentheses: lock (x), synchronized (x)
	/// or SyncLock x. Returns true once the guard and its '(' are found, even if no target matches
	/// and the text stays the same.
	/// </summary>
	public static bool ConvertLockGuard(ref string line, List<string> lines, int lineIndex)
	{
		if (TSStatementDetection.IsLockGuard(line))
		{
			if (App.IsVB && TSCodeTools.HasEndingChar(line, ')') || !App.IsVB && TSCodeTools.EndsWith(line, ");"))
			{
				int closeIndex = line.LastIndexOf(')');

				int openIndex = TSParameterTools.FindOpeningBracket(line, closeIndex); 

				if (openIndex > -1)
				{
					int nextIndex = TSStatementTools.NextCodeLine(lines, lineIndex + 1, true);

					// Decided before RemoveReplaced edits lines: when the next code line does not
					// start with '{', the lines that follow get an extra indent.
					bool indentBlock = nextIndex > -1 && !TSTextTools.StartsWith(lines[nextIndex], 0, '{', true);

					TSBlockTools.RemoveReplaced(lines, lineIndex);

					string lockObject = TSParameterTools.GetInnerText(line, openIndex, closeIndex);

					if (App.TargetIsCSharp || App.TargetIsCSharpVariant)
						line = TSTextTools.GetIndentation(line) + "lock (" + lockObject + ")";
					else if (App.TargetIsJava)
						line = TSTextTools.GetIndentation(line) + "synchronized (" + lockObject + ")";
					else if (App.TargetIsVB)
						line = TSTextTools.GetIndentation(line) + "SyncLock " + lockObject;
																		  
					// Lines from lineIndex + 2 up to, but not including, the scope end each get
					// one Indentation.Unit added in front.
					int scopeEnd = TSScopeTools.FindScopeEnd(lines, lineIndex);

					if (indentBlock)
					{
						for (int i = lineIndex + 2; i < scopeEnd; i++)
							lines[i] = Indentation.Unit + lines[i];
					}

					return true;
				}
			}
		}

		return false;
	}
}
