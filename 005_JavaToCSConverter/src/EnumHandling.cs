/*
 * Converts a Java enum declaration into a C++ `enum class`, line by line, and after the enum
 * closes emits a companion helper class with `pairs`, `values`, `enumName`, `ordinal` and
 * `enumFromString`. `BeginEnum` rewrites the header line, records the type name and clears the
 * value list. `ConvertEnumLine` runs for each body line and hands the work to
 * `ProcessEnumMembers`, which writes the value lines and collects each value's name. `EndEnum`
 * uses the collected names to build the helper and then resets the state. The three private fields
 * carry that state across these calls, so they follow one enum at a time.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class EnumHandling
{
	/// <summary>
	/// Writes the helper class at the indentation of the given line, but only when at least one
	/// value name was collected; otherwise it only resets the fields.
	/// </summary>
	public void EndEnum(string line, ConversionPass.State state, StringBuilder output)
	{
		if (enumValueNames.Count > 0)
		{
			// Helper usage is recorded on the shared state only when a helper class is actually
			// written.
			state.HelperUsage.MarkUsed();
			string firstIndent = StringHelper.GetLeadingWhitespace(line);
			output.Append("\r\n");

			output.Append("\r\n" + firstIndent + "class " + HelperClasses.EnumHelperClassName(enumTypeName));
			output.Append("\r\n" + firstIndent + "{");
			output.Append("\r\n" + firstIndent + "private:");
			// `pairs()` lists the values in declaration order, and all four public members scan it
			// linearly, so `ordinal` matches Java's ordinal: for values A and B, `ordinal(B)`
			// returns 1.
			output.Append("\r\n" + firstIndent + Settings.IndentString + "static std::vector<std::pair<" + enumTypeName + ", std::wstring>> pairs()");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "{");
			// For values A and B of type E this builds: return { {E::A, L"A"}, {E::B, L"B"} };
			string pairsLine = "return { ";
			for (int i = 0; i < enumValueNames.Count; i++)
			{
				// A separator goes before every entry except the first, so no comma trails the
				// list.
				if (i > 0)
				{
					pairsLine += ", ";
				}
				string name = enumValueNames[i];
				// The wide string literal is the name exactly as collected, which is what
				// `enumName` returns and `enumFromString` matches against.
				pairsLine += "{" + enumTypeName + "::" + name + ", L\"" + name + "\"}";
			}
			pairsLine += " };";
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + pairsLine);
			output.Append("\r\n" + firstIndent + Settings.IndentString + "}");
			output.Append("\r\n");
			output.Append("\r\n" + firstIndent + "public:");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "static std::vector<" + enumTypeName + "> values()");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "{");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "std::vector<" + enumTypeName + "> temp;");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "for (auto pair : pairs())");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "{");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + Settings.IndentString + "temp.push_back(pair.first);");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "}");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "return temp;");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "}");
			output.Append("\r\n");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "static std::wstring enumName(" + enumTypeName + " value)");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "{");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "for (auto pair : pairs())");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "{");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + Settings.IndentString + "if (pair.first == value)");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + Settings.IndentString + Settings.IndentString + "return pair.second;");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "}");
			output.Append("\r\n");
			// This is reached only for a value missing from `pairs()`, such as an integer cast to
			// the enum type.
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "throw std::runtime_error(\"Enum not found.\");");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "}");
			output.Append("\r\n");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "static int ordinal(" + enumTypeName + " value)");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "{");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "std::vector<std::pair<" + enumTypeName + ", std::wstring>> temp = pairs();");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "for (std::size_t i = 0; i < temp.size(); i++)");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "{");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + Settings.IndentString + "if (temp[i].first == value)");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + Settings.IndentString + Settings.IndentString + "return i;");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "}");
			output.Append("\r\n");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "throw std::runtime_error(\"Enum not found.\");");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "}");
			output.Append("\r\n");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "static " + enumTypeName + " enumFromString(std::wstring value)");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "{");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "for (auto pair : pairs())");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "{");
			// The match is an exact `std::wstring` comparison, so it is case-sensitive: L"a" does
			// not find A.
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + Settings.IndentString + "if (pair.second == value)");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + Settings.IndentString + Settings.IndentString + "return pair.first;");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "}");
			output.Append("\r\n");
			output.Append("\r\n" + firstIndent + Settings.IndentString + Settings.IndentString + "throw std::runtime_error(\"Enum not found.\");");
			output.Append("\r\n" + firstIndent + Settings.IndentString + "}");
			output.Append("\r\n" + firstIndent + "};");
			output.Append("\r\n");
		}

		// Resetting here lets the next enum start clean; `valueListEnded` matters most, because
		// while it is true `ProcessEnumMembers` skips its class-body and lambda checks.
		enumTypeName = "";
		valueListEnded = false;
		enumValueNames.Clear();
	}

	/// <summary>
	/// Rewrites the header in place, in this order: it removes `public `, converts modifiers, turns
	/// `enum` into `enum class`, drops any implements clause, pushes an EnumBlock, optionally
	/// exports the enum, registers the type and shortens the name.
	/// </summary>
	public void BeginEnum(ref string line, ConversionPass.State state)
	{
		string name = DeclarationParser.GetTypeName(line);
		enumTypeName = name;
		enumValueNames.Clear();

		JavaKeywords.CheckIdentifier(enumTypeName);

		// This is true for a top-level type, or for one nested a single level inside an interface
		// when nested types are written as top level; the flag is passed to `ConvertModifiers`.
		bool isInterface = SourceFile.Current.NestingLevel == 0 || (App.NestedTypesAsTopLevel && SourceFile.Current.NestingLevel == 1 && SourceFile.Current.ContainingTypeKind == MethodHelper.InterfaceType);

		// Remove any access modifier.
		line = StringHelper.ReplaceWholeWord(line, Keywords.Public + " ", "", false, true);
		ModifierHandling.ConvertModifiers(ref line, isInterface);

		// Change "enum " to "enum class " in order to assure the constants are exclusive to each enum.
		line = StringHelper.ReplaceKeyword(line, Keywords.Enum, Keywords.Enum + " " + Keywords.Class, false, false, true);

		// Remove any implemented interface. There are no C++ mappings for the interfaces provided for Java enums.
		int implementsIndex = StringHelper.IndexOfWholeWord(line, Keywords.Implements, 0, true);
		if (implementsIndex > -1)
		{
			// Everything from `implements` onward is cut, so "enum class Color implements Foo"
			// becomes "enum class Color".
			line = line.Substring(0, implementsIndex).TrimEnd();
		}

		// The block stores the enum's leading whitespace, taken before "export " is inserted.
		state.Blocks.Push(new CodeBlock(BlockType.EnumBlock, state, StringHelper.GetLeadingWhitespace(line)));

		if (OutputOptions.UseModules && SourceFile.Current.NestingLevel == 0)
		{
			// `export` is added only for a top-level enum when module output is enabled.
			line = StringHelper.GetLeadingWhitespace(line) + "export " + line.TrimStart();
		}

		// Registers the qualified Java name, for example package "a.b" with Color gives
		// "a.b.Color"; an empty package gives just "Color".
		state.DeclaredTypes.Add((SourceFile.Current.PackageName.Length > 0 ? SourceFile.Current.PackageName + "." : "") + name);

		string shortenedName;
		if (NameShortener.TryShorten(name, out shortenedName)) // If the class name is long
		{
			// Only the emitted line is shortened; `enumTypeName` keeps the original name, and
			// `EndEnum` writes the helper with that name.
			line = StringHelper.ReplaceWholeWord(line, name, shortenedName, false, true);
		}
	}

	/// <summary>
	/// Does nothing inside a lambda. Otherwise `ProcessEnumMembers` classifies and writes the line,
	/// and this method comments out the kinds of member it cannot convert, reporting an issue for
	/// each.
	/// </summary>
	public void ConvertEnumLine(ref string line, ConversionPass.State state, List<string> lines, int lineIndex, ref string unprocessedContent, ref bool lineWritten, ref bool lineConverted)
	{
		if (!state.InLambda) // If not within a lambda (lambdas should be able to be converted without interference)
		{
			bool isDefaultFieldValueSpecificClassBody, isDefaultFieldLambdaInConstructorCall;
			StatementType statementType;
			ProcessEnumMembers(ref line, lines, lineIndex, ref unprocessedContent, state.Output, out lineWritten, out lineConverted, out statementType, out isDefaultFieldValueSpecificClassBody, out isDefaultFieldLambdaInConstructorCall);

			if (statementType == StatementType.FieldDeclaration)
			{
				DebugApp.ReportIssue(ConversionIssue.EnumField);
				line = CommentHelper.CommentOut(line);
				lineConverted = true;
			}
			else if (statementType == StatementType.MethodHeader)
			{
				DebugApp.ReportIssue(ConversionIssue.EnumMethod);
				// A method with a body is commented out as a whole block, using `lines` and
				// `lineIndex`; an abstract header has no body, so only its own line is commented
				// out.
				UnconvertedCode.CommentOutBlock(ref line, lines, lineIndex);
				lineConverted = true;
			}
			else if (statementType == StatementType.AbstractMethodHeader)
			{
				DebugApp.ReportIssue(ConversionIssue.EnumMethod);
				line = CommentHelper.CommentOut(line);
				lineConverted = true;
			}

			if (isDefaultFieldValueSpecificClassBody || isDefaultFieldLambdaInConstructorCall)
			{
				if (isDefaultFieldValueSpecificClassBody)
				{
					DebugApp.ReportIssue(ConversionIssue.EnumMemberValueSpecificClassBody);
					line = CommentHelper.CommentOut(line);
				}
				else if (isDefaultFieldLambdaInConstructorCall)
				{
					DebugApp.ReportIssue(ConversionIssue.EnumMemberLambdaInConstructorCall);
					line = CommentHelper.CommentOut(line);
				}

				lineConverted = true;
			}
			
			// Strips trailing commas, semicolons and spaces; if the line then ends in ')', the
			// text inside the parentheses is tested. "RED(1)" passes silently, while "RED(\"r\")"
			// or "RED(1, 2)" is reported and loses its trailing ';'.
			if (statementType == StatementType.Other)
			{
				// Check if value is a non-ordinal enum value construction
				string noCommaValueStatement = line.TrimEnd(new[] {',', ';', ' '});
				if (TextUtils.EndsWithChar(noCommaValueStatement, ')'))
				{
					int argEndIndex = noCommaValueStatement.Length - 1;
					int argStartIndex = BracketHelper.FindOpeningParen(noCommaValueStatement, argEndIndex);
					int dummyValue;
					if (!int.TryParse(BracketHelper.GetContents(noCommaValueStatement, argStartIndex, argEndIndex), out dummyValue))
					{
						DebugApp.ReportIssue(ConversionIssue.NonOrdinalEnumValueConstruction);
						line = line.TrimEnd(';', ' ');
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Every out value starts at its default, so an early return leaves the line unwritten and
	/// unconverted.
	/// </summary>
	private void ProcessEnumMembers(ref string line, List<string> lines, int lineIndex, ref string unproccessedContent, StringBuilder output, out bool lineWritten, out bool lineConverted, out StatementType statementType, out bool hasValueSpecificClassBody, out bool hasLambdaInConstructorCall)
	{
		lineWritten = false;
		lineConverted = false;
		statementType = StatementType.Other;
		hasValueSpecificClassBody = false;
		hasLambdaInConstructorCall = false;

		// Blank lines and lone braces are left for the caller.
		if (line.Trim().Length > 0 && line.Trim() != "{" && line.Trim() != "}") // If not an empty line or a statement brace
		{
			if (!valueListEnded) // If separating the members
			{
				// A member with '{' or "=>" outside strings is flagged and returns before
				// splitting, so its name is never added to `enumValueNames` and is absent from the
				// helper's `pairs()`.
				if (StringHelper.IndexOfOutsideStrings(line, '{', 0) > -1 || StringHelper.IndexOfOutsideStrings(line, "=>", 0, true, true) > -1) // If definition of a member includes a class body
				{
					if (StringHelper.IndexOfOutsideStrings(line, "=>", 0, true, true) > -1)
					{
						// "=>" on a line ending in ");" or ")," is taken as a lambda argument to
						// the constructor; any other "=>" counts as a class body.
						if (TextUtils.EndsWithText(line, ");") || TextUtils.EndsWithText(line, "),"))
						{
							hasLambdaInConstructorCall = true;
						}
						else
						{
							hasValueSpecificClassBody = true;
						}
					}
					else
					{
						hasValueSpecificClassBody = true;
					}

					// A ';' on a flagged line still closes the value list.
					if (TextUtils.EndsWithChar(line, ';'))
					{
						valueListEnded = true;
					}

					return;
				}
			}

			string[] commaSeparatedValLines;
			bool hasMethodHeader;
			// Splits the line into comma-separated pieces and classifies it; `valueListEnded`
			// tells the parser whether member declarations are now expected.
			StatementParser.SplitStatement(ref line, lines, lineIndex, out commaSeparatedValLines, out hasMethodHeader, out statementType, valueListEnded);
			if (hasMethodHeader)
			{
				lineConverted = true;
			}
			else
			{
				// After the value list has closed, a plain statement is returned unwritten for the
				// caller to handle.
				if (statementType == StatementType.Other && valueListEnded)
				{
					return;
				}

				if (statementType == StatementType.RecordHeader)
				{
					DebugApp.ReportIssue(ConversionIssue.RecordsNotConverted);
					UnconvertedCode.CommentOutBlock(ref line, lines, lineIndex);
					lineConverted = true;
				}
				else
				{
					string blankSpace = StringHelper.GetLeadingWhitespace(line);

					// For each piece this handles the ';' that closes the list, moves leading "@@"
					// annotations onto their own line, collects the name and rewrites the value
					// before writing it.
					for (int i = 0; i < commaSeparatedValLines.Length; i++)
					{
						if (TextUtils.EndsWithChar(commaSeparatedValLines[i], ';'))
						{
							// Each piece is checked, so a ';' in the middle of a split line also
							// closes the list.
							valueListEnded = true;
						}

						string commaSeparatedValLine = commaSeparatedValLines[i].Trim().TrimEnd(';', ' ');

						if (commaSeparatedValLine.Length > 0)
						{
							string annotationsLine;
							if (TextUtils.StartsWithText(commaSeparatedValLine, "@@"))
							{
								bool ignore, ignore2;
								StatementParser.ExtractAnnotations(ref commaSeparatedValLine, out annotationsLine, out ignore, out ignore2);
							}
							else
							{
								annotationsLine = "";
							}

							// The name is the identifier at the start of the trimmed piece,
							// collected in source order for `pairs()`.
							string val = IdentifierHelper.GetIdentifierAt(commaSeparatedValLine, 0);
							enumValueNames.Add(val);

							if (commaSeparatedValLine.IndexOf('=') > -1) // Value instantiation found
							{
								ModifierHandling.ConvertInitializer(ref commaSeparatedValLine);
								JavaKeywords.ConvertKeywords(ref commaSeparatedValLine);
							}
							// Check if value is a non-ordinal enum value construction
							if (TextUtils.EndsWithChar(commaSeparatedValLine, ')'))
							{
								int argEndIndex = commaSeparatedValLine.Length - 1;
								int argStartIndex = BracketHelper.FindOpeningParen(commaSeparatedValLine, argEndIndex);
								if (argStartIndex > -1)
								{
									string arg = BracketHelper.GetContents(commaSeparatedValLine, argStartIndex, argEndIndex);
									// A constructor argument becomes an explicit value: "RED(5)"
									// is written as "RED = 5". If no opening parenthesis is found,
									// the piece stays as it is.
									commaSeparatedValLine = val + " = " + arg;
								}
							}

							if (annotationsLine.Length > 0)
							{
								output.Append("\r\n" + blankSpace + annotationsLine);
							}

							// Commas are written after each piece except the last one from this
							// split.
							if (i < commaSeparatedValLines.Length - 1) // Not last value
							{
								output.Append("\r\n" + blankSpace + commaSeparatedValLine + ",");
							}
							else // Last value
							{
								output.Append("\r\n" + blankSpace + commaSeparatedValLine);
							}
						}
					}

					// Leftover content from the line is appended as a line comment after the
					// values and then cleared so it is written only once.
					if (unproccessedContent.Length > 0)
					{
						output.Append(" " + CommentHelper.LineCommentPrefix + unproccessedContent);
						unproccessedContent = ""; // Given to above statement
					}

					lineWritten = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Becomes true once a ';' closes the value list; after that, lines are treated as fields,
	/// methods and other members.
	/// </summary>
	private bool valueListEnded;
	private string enumTypeName = "";
	/// <summary>
	/// Value names in declaration order; `EndEnum` turns them into the helper's `pairs()` and
	/// clears them.
	/// </summary>
	private readonly List<string> enumValueNames = new List<string>();
}
