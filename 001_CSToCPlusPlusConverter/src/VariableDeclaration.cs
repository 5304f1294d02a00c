/*
 * Static helpers that rewrite single statement strings while C# text is turned into C++. They
 * cover several areas. Assembly attributes become constants of an AssemblyInfo class.
 * Comma-indexed brackets, template argument lists and delegate parameter lists are rewritten.
 * Conditions are wrapped in #if/#endif. Type names in front of braced initializers are removed.
 * Properties and indexers become getter/setter methods and operator [], and where clauses become
 * requires clauses or static_assert lines. Many methods take the current line by ref together with
 * the class's line list and the line's index; they edit the lines that follow and overwrite
 * consumed ones with the text "ignore". Behaviour depends on the shared Options and
 * ClassDeclarationData singletons. HandleAssemblyAttribute fills the list that
 * AddAssemblyInfoClass later writes out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace CSharpToCPlusPlus;

	internal static class VariableDeclaration
	{
		/// <summary>
		/// Middle part of the markers "::Indexer::get(" and "::Indexer::set(" that
		/// FixIndexerDeclarations looks for in out-of-class indexer accessor definitions.
		/// </summary>
		public const string _IN_INDEXER_GET = "Indexer";
		/// <summary>
		/// Word searched for in a compilation condition; when it is present, a "#define _TRUE_"
		/// line is written just before the #if that uses it.
		/// </summary>
		public const string _TRUE_MACRO = "_TRUE_";

		/// <summary>
		/// Writes the collected lines as public members of a class named AssemblyInfo, each on its
		/// own line after one indent, with CRLF breaks. Nothing is written when the mass-assembler
		/// option is off or the list is empty.
		/// </summary>
		public static void AddAssemblyInfoClass(List<string> assemblyData, StringBuilder outputBuilder)
		{
			if (Options.Instance.UseMassAssembler && assemblyData.Count > 0)
			{
				outputBuilder.Append("\r\n\r\nclass AssemblyInfo");
				outputBuilder.Append("\r\n{");
				outputBuilder.Append("\r\npublic:");
				foreach (string data in assemblyData)
				{
					outputBuilder.Append("\r\n" + CodeStyle.Indent + data);
				}
				outputBuilder.Append("\r\n};");
				outputBuilder.Append("\r\n");
			}
		}

		/// <summary>
		/// Turns one "[assembly: Name(literal)]" statement into a C++ static member line added to
		/// assemblyData, and returns true when a line was added. Anything else returns false and
		/// leaves the list unchanged.
		/// </summary>
		public static bool HandleAssemblyAttribute(string statement, string newFileName, List<string> assemblyData)
		{
			// Attributes are collected only after the first translation pass, or while the output
			// file is AssemblyInfo.h.
			if (App.TransOnePassed || newFileName == "AssemblyInfo.h")
			{
				if (Options.Instance.UseMassAssembler)
				{
					string statementTrimmed = statement.TrimStart();
					if (MiscStringFunctions.StartsWith(statementTrimmed, "[assembly:"))
					{
						// The first colon is the one in "[assembly:", so the attribute name is the
						// qualified identifier that follows it.
						int assemblyCount = statementTrimmed.IndexOf(':');
						if (assemblyCount + 1 < statementTrimmed.Length)
						{
							string customAttributeName = IdentifierHelper.GetQualifiedIdStringAt(statementTrimmed.Substring(assemblyCount + 1).TrimStart(), 0);
							if (customAttributeName.Length > 0)
							{
								// The first '(' of the statement opens the argument list. The
								// whole inner text is treated as one literal, so empty parentheses
								// add no entry.
								int beginArg = statementTrimmed.IndexOf('(');
								if (beginArg > -1)
								{
									int endArg = ParanChecker.FindCloseParan(statementTrimmed, beginArg);
									if (endArg > -1)
									{
										string arg = ParanChecker.GetInnerParanText(statementTrimmed, beginArg, endArg);
										if (arg.Length > 0)
										{
											bool constChar = false;
											// get C++ type
											string cppType;
											// A string literal must be longer than its two quotes.
											// An empty "" falls through to the boolean and number
											// checks.
											if (StringHelper.IsStringLiteral(arg) == true && arg.Length > 2)
											{
												constChar = true;
												cppType = ConvertDataTypes.GetCPlusPlusType(PrimitiveDataType.String);
											}
											else if (StringHelper.IsBooleanLiteral(arg) == true)
											{
												cppType = ConvertDataTypes.GetCPlusPlusType(PrimitiveDataType.Boolean);
											}
											else if (NumericLiterals.IsInteger(arg) == true)
											{
												cppType = ConvertDataTypes.GetCPlusPlusType(PrimitiveDataType.Int);
											}
											else if (NumericLiterals.IsDouble(arg) == true)
											{
												cppType = ConvertDataTypes.GetCPlusPlusType(PrimitiveDataType.Double);
											}
											else
											{
												cppType = "";
											}

											// An argument matching none of the four literal kinds
											// leaves cppType empty, so the method returns false.
											if (cppType.Length > 0)
											{
												if (constChar)
												{
													// constexpr needs a literal type, while static
													// inline const still allows an in-class initializer
													// for a string type.
													assemblyData.Add("static inline const " + cppType + " " + customAttributeName + " = " + arg + ";");
												}
												else
												{
													// For example, [assembly: ComVisible(false)] gives
													// "static constexpr <bool type> ComVisible =
													// false;", where the type comes from
													// ConvertDataTypes.
													assemblyData.Add("static constexpr " + cppType + " " + customAttributeName + " = " + arg + ";");
												}
												return true;
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Rewrites comma-separated bracket contents as chained brackets, so "grid[i, j]" becomes
		/// "grid[i][j]". The scan runs left to right outside string and char literals. A cancel
		/// returns with the statement partly rewritten.
		/// </summary>
		public static void FixRectangularInitialization(ref string statement)
		{
			int p = -1;
			while ((p = StringHelper.IndexOfOutOfStringAndCharLiterals(statement, "[", p + 1, false, true)) > -1)
			{
				if (App.IsCanceled)
				{
					 return;
				}
				if (p > 0)
				{
					// Both words end in identifier characters and would pass the check below, so
					// brackets after them are skipped explicitly.
					if (StringHelper.WordEndsAt(statement, p - 1, "auto", true, false, true) == true || StringHelper.WordEndsAt(statement, p - 1, "return", true, false, true) == true)
					{
						continue;
					}
					// Only a bracket right after ')', ']', '>' or an identifier character counts
					// as indexing. A '[' at index 0 has no predecessor and is always examined.
					char prevChar = StringHelper.GetCharAt(statement, p - 1);
					if (prevChar != ')' && prevChar != ']' && prevChar != '>' && IdentifierHelper.IsIdChar(prevChar) == false)
					{
						continue;
					}
				}

				// Only brackets whose inner text holds a comma are rewritten. The pieces are split
				// outside literals, and each piece is trimmed into its own pair of brackets.
				string innerText = ParanChecker.GetInnerParanText(statement, p);
				if (innerText.IndexOf(',') > -1)
				{
					string newString = "";
					string[] innerArgs = StringHelper.SplitOutOfStringAndCharLiterals(innerText, ',', false);
					for (int i = 0; i < innerArgs.Length; i++)
					{
						newString += "[" + innerArgs[i].Trim() + "]";
					}

					int endBracket = ParanChecker.FindCloseParan(statement, p);
					statement = MiscStringFunctions.ReplaceRangeInString(statement, p, 1 + endBracket - p, newString);
					// Moves p to the last character of the replacement, so the next search
					// starting at p + 1 begins just after it. For example, "[i][j]" placed at p =
					// 4 has length 6, so p becomes 9 and the search resumes at 10.
					p += newString.Length - 1;
				}
			}
		}

		/// <summary>
		/// Translates each type argument in the leading &lt;...&gt; and keeps any text after the
		/// closing '&gt;'. The close is searched from index 0, so the input is expected to start
		/// with '&lt;'. Text without '&lt;', and "&lt;&gt;" itself, are returned unchanged.
		/// </summary>
		public static string FixSimpleMultipleTemplateArguments(string templateStatement)
		{
			if (MiscStringFunctions.Contains(templateStatement, '<') == false)
			{
				return templateStatement;
			}
			if (templateStatement == "<>")
			{
				return templateStatement;
			}
			int endTemplate = ParanChecker.FindCloseAngledParan(templateStatement, 0);
			string[] templateArguments = StringHelper.SplitOutOfStringAndCharLiterals(ParanChecker.GetInnerParanText(templateStatement, 0, endTemplate), ',', false);
			string newTemplateArguments = "";
			for (int i = 0; i < templateArguments.Length; i++)
			{
				if (i > 0)
				{
					newTemplateArguments += ", ";
				}
				if (templateArguments[i].Length > 0)
				{
					// Trailing '*' and spaces are stripped before translation. An empty argument
					// adds nothing, but its ", " separator is still written.
					newTemplateArguments += DataTypeConversion.TranslateDataType(templateArguments[i].TrimEnd(new char[] {'*', ' '}));
				}
			}
			string tempNewTemplateArguments = "<" + newTemplateArguments + ">";
			// For example, "<K, V>.Enumerator" becomes "<k, v>::const_iterator", where k and v are
			// the translated arguments. Any other trailing text is appended unchanged.
			if (endTemplate < templateStatement.Length - 1)
			{
				if (MiscStringFunctions.EndsWith(templateStatement, ">.Enumerator") == true)
				{
					templateStatement = templateStatement.Replace(">.Enumerator", ">::const_iterator");
				}
				tempNewTemplateArguments += templateStatement.Substring(endTemplate + 1);
			}
			templateStatement = tempNewTemplateArguments;
			return templateStatement;
		}

		/// <summary>
		/// Builds two comma-separated lists for a delegate. paramDec holds "type rank modifier
		/// name" for each parameter; parSpecNames holds only the names. Null parameters leave both
		/// lists empty.
		/// </summary>
		public static void AppendDelegateType(string tempName, List<ParameterData> parameters, string delegateGenericTypeParSpecified, out string paramDec, out string parSpecNames)
		{
			paramDec = "";
			parSpecNames = "";

			if (parameters != null)
			{
				string[] specifiedParameterList = null;
				string[] formalParameterList = null;
				// Both strings are bracketed lists whose first and last characters are dropped,
				// for example "<T, U>" and "<int, double>". If either string is empty, no
				// substitution happens.
				if (tempName.Length > 0 && delegateGenericTypeParSpecified.Length > 0)
				{
					string formalParTempNames = ParanChecker.GetInnerParanText(tempName, 0, tempName.Length - 1);
					specifiedParameterList = StringHelper.SplitOutOfStringAndCharLiterals(ParanChecker.GetInnerParanText(delegateGenericTypeParSpecified, 0, delegateGenericTypeParSpecified.Length - 1), ',', false);
					formalParameterList = StringHelper.SplitOutOfStringAndCharLiterals(formalParTempNames, ',', false);
				}
				for (int i = 0; i < parameters.Count; i++)
				{
					if (i > 0)
					{
						paramDec += ", ";
						parSpecNames += ", ";
					}

					string parameterDataTypeCondensed;
					// Without a resolved data type, the raw type text is used; otherwise the
					// primitive type name is used.
					if (parameters[i].ParameterDataType == null)
					{
						parameterDataTypeCondensed = parameters[i].ParameterDataTypeText;
					}
					else
					{
						parameterDataTypeCondensed = parameters[i].ParameterDataType.PrimitiveDataTypeName;
					}
					string arrayRankSpecifier = parameters[i].ArrayRankSpecifier;

					if (specifiedParameterList != null)
					{
						// Substitution is positional and runs only when both lists have the same
						// count. Formal name j is replaced by specified type j in both the type
						// text and the rank specifier, so with "<T>" and "<int>" a parameter T
						// named x yields "int x".
						if (formalParameterList != null && specifiedParameterList.Length == formalParameterList.Length)
						{
							for (int j = 0; j < formalParameterList.Length; j++)
							{
								parameterDataTypeCondensed = StringHelper.ReplaceOutOfStringAndCharLiterals(parameterDataTypeCondensed, formalParameterList[j].Trim(), specifiedParameterList[j].Trim(), false, true);
								if (arrayRankSpecifier.Length > 0)
								{
									arrayRankSpecifier = StringHelper.ReplaceOutOfStringAndCharLiterals(arrayRankSpecifier, formalParameterList[j].Trim(), specifiedParameterList[j].Trim(), false, true);
								}
							}
						}
					}
					paramDec += parameterDataTypeCondensed + arrayRankSpecifier + parameters[i].ParameterModifier + " " + parameters[i].ParameterName;
					parSpecNames += parameters[i].ParameterName;
				}
			}
		}

		/// <summary>
		/// Opens a conditional block for a non-empty condition. AppendEndIf(name, currentCcs) with
		/// the same statement writes the matching #endif under the same emptiness test.
		/// </summary>
		public static void AppendIfDefines(StringBuilder name, ConditionalCompilationStatement currentCcs)
		{
			string cc = currentCcs.CompilationCondition;
			if (cc.Length > 0)
			{
				if (StringHelper.IndexOfWord(cc, _TRUE_MACRO, 0, true) > -1)
				{
					name.Append("\r\n#define _TRUE_");
				}
				name.Append("\r\n#if " + cc);
			}
		}

		public static void AppendEndIf(StringBuilder name, ConditionalCompilationStatement currentCcs)
		{
			if (currentCcs.CompilationCondition.Length > 0)
			{
				name.Append("\r\n#endif");
			}
		}

		/// <summary>
		/// Tracks a condition across consecutive members. It closes the block that
		/// tempCurrentCondition records as open, then opens one for currentCcs and records that
		/// condition. The block is closed and reopened even when the condition is unchanged. With
		/// the tracker at "DEBUG" and an empty current condition, only "#endif" is written and the
		/// tracker becomes "".
		/// </summary>
		public static void AppendEndIf(ref string tempCurrentCondition, StringBuilder name, ConditionalCompilationStatement currentCcs)
		{
			if (tempCurrentCondition.Length > 0)
			{
				name.Append("\r\n#endif");
			}
			tempCurrentCondition = currentCcs.CompilationCondition;
			if (tempCurrentCondition.Length > 0)
			{
				if (StringHelper.IndexOfWord(tempCurrentCondition, _TRUE_MACRO, 0, true) > -1)
				{
					name.Append("\r\n#define _TRUE_");
				}

				name.Append("\r\n#if " + tempCurrentCondition);
			}
		}

		/// <summary>
		/// Called after a loop. If a block is open and the current condition differs, it closes
		/// that block and opens one for currentCcs; if the condition is the same, the block stays
		/// open. The tracker is cleared in every case, so any block still open belongs to
		/// currentCcs and matches what AppendEndIf(name, currentCcs) closes.
		/// </summary>
		public static void AppendEndIfOutOfLoop(ref string tempCurrentCondition, StringBuilder name, ConditionalCompilationStatement currentCcs)
		{
			if (tempCurrentCondition.Length > 0)
			{
				string temp = currentCcs.CompilationCondition;
				if (temp != tempCurrentCondition)
				{
					name.Append("\r\n#endif");
					if (temp.Length > 0)
					{
						name.Append("\r\n#if " + temp);
					}
				}
				tempCurrentCondition = "";
			}
		}

		/// <summary>
		/// Given the index of an opening bracket, cuts each comma-separated item inside at its
		/// first '=', so defaults are dropped and names kept. For example, "&lt;class T = int,
		/// class U&gt;" becomes "&lt;class T, class U&gt;". If no closing bracket is found or the
		/// inner text is empty, nothing changes.
		/// </summary>
		public static void RemoveParameterNamesIfNecessary(ref string returnStatement, int index)
		{
			int end = ParanChecker.FindCloseParan(returnStatement, index);
			if (end > -1)
			{
				string tempString = ParanChecker.GetInnerParanText(returnStatement, index, end);
				if (tempString.Length > 0)
				{
					string newTemplateArgumentString = "";
					string[] templateStringList = StringHelper.SplitOutOfStringAndCharLiterals(tempString, ',', false);
					for (int i = 0; i < templateStringList.Length; i++)
					{
						string templateString = templateStringList[i].Trim();
						if (i > 0)
						{
							newTemplateArgumentString += ", ";
						}
						int equalSignIndex = templateString.IndexOf('=');
						if (equalSignIndex > -1)
						{
							templateString = templateString.Substring(0, equalSignIndex).TrimEnd();
						}
						newTemplateArgumentString += templateString;
					}
					// Items are rejoined with ", ", so input such as "a,b" also counts as changed
					// and is rewritten as "a, b".
					if (newTemplateArgumentString != tempString)
					{
						// The range starting at index + 1 with length end - index - 1 is exactly
						// the text between the brackets.
						returnStatement = MiscStringFunctions.ReplaceRangeInString(returnStatement, index + 1, end - index - 1, newTemplateArgumentString);
					}
				}
			}
		}

		/// <summary>
		/// Pads the current class's type arguments with void up to the arity recorded for its full
		/// name, and appends the result to name. With arity 3 and arguments ["T"] it appends
		/// "&lt;T, void, void&gt;". With arity 2 and no arguments it appends "&lt;void, void&gt;"
		/// and sets varianceAllowed. Nothing is appended when the arity does not exceed the
		/// argument count.
		/// </summary>
		public static void AppendTemplateArguments(ref string name, out bool varianceAllowed)
		{
			varianceAllowed = false;
			int arity = TypeArityTable.Instance.GetArity(ClassDeclarationData.Instance.FullName);
			if (arity > ClassDeclarationData.Instance.TypeArgumentCount)
			{
				string otherData = "";
				if (ClassDeclarationData.Instance.TypeArgumentCount == 0)
				{
					varianceAllowed = true;
				}
				else
				{
					List<string> typeArguments = ClassDeclarationData.Instance.TypeArguments;
					if (typeArguments != null)
					{
						foreach (string typeArgument in typeArguments)
						{
							if (otherData.Length > 0)
							{
								otherData += ", ";
							}
							otherData += typeArgument;
						}
					}
				}
				if (otherData.Length > 0)
				{
					otherData += ", ";
				}
				// Repeat(2, "void, ") gives "void, void, ", and trimming the trailing comma and
				// space leaves "void, void".
				otherData += StringHelper.Repeat(arity - ClassDeclarationData.Instance.TypeArgumentCount, "void, ").TrimEnd(new char[] {',', ' '});
				name += "<" + otherData + ">";
			}
		}

		/// <summary>
		/// Reads the shared ClassDeclarationData on every access and passes its class name through
		/// StringHelper.GetConstantString.
		/// </summary>
		public static string _ClassNameString
		{
			get
			{
				return StringHelper.GetConstantString(ClassDeclarationData.Instance.ClassName);
			}
		}

		/// <summary>
		/// Removes the type written in front of a braced initializer, working from the last '}'
		/// toward the start. For each brace pair it picks the point just before the type and
		/// deletes from the type (or its new) up to the '{'. Early returns leave the statement as
		/// edited so far.
		/// </summary>
		public static void FixIndexing(ref string statement, List<string> lines, int index)
		{
			bool isAutoProperty = StringHelper.StartsWithAt(statement, 0, "auto ", true, true, true);

			// Reads lines[index + 2]; the bounds check covers index + 2.
			if (MiscStringFunctions.EndsWith(statement, ">()") == true && index + 2 < lines.Count && StringHelper.StartsWithAt(lines[index + 1], 0, '{', true) == true && StringHelper.StartsWithAt(lines[index + 2], 0, '{', true))
			{
				// remove extraneous ()
				statement = statement.Substring(0, statement.Length - "()".Length);
			}

			int end = statement.Length;

			// Every search starts at end - 1, and a '}' found at index 0 ends the loop because the
			// result must be greater than 0.
			while ((end = StringHelper.LastIndexOfOutOfStringAndCharLiterals(statement, '}', end - 1)) > 0)
			{
				if (App.IsCanceled)
				{
					 return;
				}
				int begin = ParanChecker.FindMatchingOppositeParenthesis(statement, end);
				if (begin > 0)
				{
					int insertPoint = -1;
					char prevChar = StringHelper.GetCharAt(statement, begin - 1);
					bool removeCloseBracketOnIndexer = false;
					int closeBracketOnIndexer = -1;
					// This handles "T<int>(){...}": find the '(' that matches the last ')' before
					// '{'. If the parentheses are empty and follow '>', they are deleted, end and
					// begin are searched again in the shorter text, and prevChar becomes '>' so
					// the template path below applies.
					if (prevChar == ')')
					{
						int beginningParanIndexer = statement.LastIndexOf(')', begin - 1);
						int beginIndexerBracket = ParanChecker.FindMatchingOppositeParenthesis(statement, beginningParanIndexer);
						if (beginIndexerBracket == -1)
						{
							// error
							return;
						}
						insertPoint = beginIndexerBracket - 1;
						char prevCharBegin = StringHelper.GetCharAt(statement, beginIndexerBracket - 1);
						if (prevCharBegin == '>' && ParanChecker.GetInnerParanText(statement, beginIndexerBracket, beginningParanIndexer).Length == 0)
						{
							prevChar = prevCharBegin;
							// remove extra brackets
							statement = statement.Remove(beginIndexerBracket, 1 + beginningParanIndexer - beginIndexerBracket);
							if (end - 1 > statement.Length - 1)
							{
								end = StringHelper.LastIndexOfOutOfStringAndCharLiterals(statement, '}', -1);
							}
							else
							{
								end = StringHelper.LastIndexOfOutOfStringAndCharLiterals(statement, '}', end - 1);
							}
							begin = ParanChecker.FindMatchingOppositeParenthesis(statement, end);
						}
					}
					// When ')' directly follows '}', the initializer is the argument of an
					// enclosing call. In the hat form a real template must precede '{'; otherwise
					// the bracket before '{' must be "[]". The deletion then reaches back to that
					// call's '(', and the ')' is removed too.
					if (Options.Current.UseHatDeclarations == true && prevChar == '>' && end + 1 < statement.Length && statement[end + 1] == ')')
					{
						int attributesBracket = statement.LastIndexOf('>', begin - 1);
						if (ParanChecker.FindOpenAngledParan(statement, attributesBracket) <= -1)
						{
							continue;
						}
						int parameterParen = ParanChecker.FindMatchingOppositeParenthesis(statement, end + 1);
						if (parameterParen == -1)
						{ // error
							return;
						}
						insertPoint = parameterParen - 1;
						removeCloseBracketOnIndexer = true;
						closeBracketOnIndexer = parameterParen;
					}
					else if (Options.Current.UseHatDeclarations == false && prevChar == ']' && end + 1 < statement.Length && statement[end + 1] == ')')
					{
						int lastBracket = statement.LastIndexOf(']', begin - 1);
						if (statement[lastBracket - 1] != '[')
						{
							continue;
						}
						int parameterParen = ParanChecker.FindMatchingOppositeParenthesis(statement, end + 1);
						if (parameterParen == -1)
						{ // error
							return;
						}
						insertPoint = parameterParen - 1;
						removeCloseBracketOnIndexer = true;
						closeBracketOnIndexer = parameterParen;
					}
					else if (insertPoint == -1)
					{
						insertPoint = begin - 1;
					}

					// Nothing is removed unless the character at insertPoint is '>'.
					// attributesBracket is that same '>', and notEmptyCheck is its '<'. In an auto
					// statement only the text between '>' and '{' goes, keeping the type, since
					// "auto x = {...}" alone would deduce an initializer list.
					if (StringHelper.GetCharAt(statement, insertPoint) == '>')
					{
						int attributesBracket = statement.LastIndexOf('>', insertPoint);
						int notEmptyCheck = ParanChecker.FindMatchingOppositeParenthesis(statement, attributesBracket);
						if (notEmptyCheck == -1)
						{ // error
							return;
						}
						int removeLoc;
						if (isAutoProperty == true)
						{
							removeLoc = attributesBracket + 1;
						}
						else
						{
							string before = IdentifierHelper.GetQualifiedIdStringBefore(statement, notEmptyCheck - 1);
							int index2 = MiscStringFunctions.LastIndexOf(statement, before, notEmptyCheck);
							if (index2 > 0)
							{
								// "return T<...>{...}" and "return new T<...>{...}" are left
								// unchanged, and the scan moves to the next '}' on the left.
								if (statement.Substring(0, index2).Trim() == "return" || statement.Substring(0, index2).Trim() == "return new")
								{
									continue;
								}
							}
							// When the word new ends just before the type name, deletion starts at
							// new, so "x = new T<int>{1, 2}" keeps only "x = " and the braced
							// list.
							if (StringHelper.WordEndsAt(statement, index2 - 1, "new", true, false, true) == true)
							{
								removeLoc = MiscStringFunctions.LastIndexOf(statement, "new", index2);
							}
							else
							{
								removeLoc = index2;
							}
						}
						// The call form is edited only when the deleted text directly follows '='.
						// The ')' after '}' is removed first because it lies past removeLoc, so
						// the earlier indices stay valid; then everything from removeLoc through
						// the call's '(' is removed.
						if (removeCloseBracketOnIndexer == true && closeBracketOnIndexer > -1)
						{
							if (StringHelper.GetCharAt(statement, removeLoc - 1) != '=')
							{
								continue;
							}
							statement = statement.Remove(end + 1, 1);
							statement = statement.Remove(removeLoc, 1 + closeBracketOnIndexer - removeLoc);
						}
						else
						{
							statement = statement.Remove(removeLoc, begin - removeLoc);
						}
						// A space keeps a remaining '>' apart from the next character. This always
						// happens in the auto form, where removeLoc sits just after '>'.
						if (removeLoc > 0 && statement[removeLoc - 1] == '>')
						{
							statement = statement.Insert(removeLoc, " ");
						}
						// The scan continues with any '}' to the left of the edited point.
						end = removeLoc;
					}
				}
			}
		}

		/// <summary>
		/// Strips every trailing '*', '&amp;' and space, so "std::wstring *&amp;" becomes
		/// "std::wstring".
		/// </summary>
		private static String RemoveAllButLastPointer(String s)
		{
			return s.TrimEnd(new char[] {'*', '&', ' '});
		}

		/// <summary>
		/// Decides from a property declaration or setter signature whether the setter parameter
		/// should be a const reference. Checks run in order and the first match wins: wstring
		/// follows AdditionalStdString; shared_ptr with smart pointers is false; any other std:: is
		/// true; array&lt; with hat declarations is true; under the legacy option, any text without
		/// '*' or '[' is true.
		/// </summary>
		private static bool PropertyContainsStandardLibraryClass(string s)
		{
			if (s.Contains("property std::wstring") || s.Contains("(std::wstring"))
			{
				return Options.Current.AdditionalStdString;
			}
			if (Options.Current.UseSmartPointers == true)
			{
				if (s.Contains("property std::shared_ptr") || s.Contains("(std::shared_ptr"))
				{
					return false;
				}
			}
			if (s.Contains("property std::") || s.Contains("(std::"))
			{
				return true;
			}
			if (Options.Current.UseHatDeclarations == true)
			{
				if (s.Contains("property array<") || s.Contains("(array<"))
				{
					return true;
				}
			}
			if (Options.Current.LegacyAdditionalStdStringHandling == true)
			{
				if (s.IndexOf('*') == -1 && s.IndexOf('[') == -1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Rewrites property text in one of three forms: an out-of-class getter definition, an
		/// out-of-class setter definition, or an in-class "property" declaration. For the
		/// declaration, lines after index may be rewritten, inserted or set to "ignore", and s
		/// itself may become "ignore".
		/// </summary>
		public static void ConvertGetAndSetBlocksIntoPropertyDeclarations(ref string s, List<string> classContents, int index)
		{
			bool staticMethod = StringHelper.IndexOfWord(s, "static", 0, true) > -1;

			int point = StringHelper.IndexOfOutOfStringAndCharLiterals(s, "::get(", 0, false, true);
			int beginOfClassName;
			int point2;
			if (point > -1)
			{ // you are in the getter
				beginOfClassName = MiscStringFunctions.LastIndexOf(s, "::", point - 1);

				if (beginOfClassName > -1)
				{
					s = s.Remove(point, "::get".Length);
					int nameStart = beginOfClassName + "::".Length;
					if (s[nameStart] == '@')
					{
						// this shouldn't ever appear but it sometimes does 
						s = s.Remove(nameStart, 1);
					}
					string classAfter = IdentifierHelper.GetIdStringAt(s, nameStart);
					s = MiscStringFunctions.ReplaceRangeInString(s, nameStart, classAfter.Length, PropertyNaming.GetterName(classAfter));
					if (staticMethod == true)
					{
						int staticPoint = StringHelper.IndexOfWord(s, "static ", 0, true);
						// Removes the word static together with its trailing space.
						s = s.Remove(staticPoint, "static".Length + 1);
					}
					else
					{
						if (Options.Instance.UseConstKeyword == true)
						{
							s += " const";
						}
					}
				}
				return;
			}
			point2 = StringHelper.IndexOfOutOfStringAndCharLiterals(s, "::set(", 0, false, true);
			if (point2 > -1)
			{ // you are in the setter
				int beginOfCN = MiscStringFunctions.LastIndexOf(s, "::", point2 - 1);
				if (beginOfCN > -1)
				{
					s = s.Remove(point2, "::set".Length);
					int nameStart = beginOfCN + "::".Length;
					if (s[nameStart] == '@')
					{
						// this shouldn't ever appear but it sometimes does 
						s = s.Remove(nameStart, 1);
					}
					string cnAfter = IdentifierHelper.GetIdStringAt(s, nameStart);
					s = MiscStringFunctions.ReplaceRangeInString(s, nameStart, cnAfter.Length, PropertyNaming.SetterName(cnAfter));

					// Makes the first parameter a const reference for standard-library types. For
					// example, "(std::wstring value)" becomes "(const std::wstring&value)", with
					// '&' written through EncodeIDString.
					if (PropertyContainsStandardLibraryClass(s) == true)
					{
						// Make sure the parameter is a const reference
						int paren = s.IndexOf('(');
						if (paren > -1)
						{
							// Only look in the first parameter type.  Any pointers or references past that would be illegal.
							char sep = StringHelper.NextNonWhiteSpaceChar(s, paren + 1);
							int space = s.IndexOf(sep, paren + 1);
							int space2 = s.IndexOf(' ', space);
							if (space2 > -1 && StringHelper.IndexOfWord(s, "const ", paren + 1, true) == -1)
							{
								char sib = s[space2 + 1];
								if (sib == '*' || sib == '&')
								{
									s = s.Remove(space2 + 1, 1);
								}
								else
								{
									char sib2 = s[space2 - 1];
									if (sib2 == '*' || sib2 == '&')
									{
										s = s.Remove(space2 - 1, 1);
									}
								}
								s = MiscStringFunctions.ReplaceRangeInString(s, space2, 1, DataTypeConversion.EncodeIDString("&"));
								s = s.Insert(paren + 1, "const ");
							}
						}
					}
					if (staticMethod == true)
					{
						int staticPoint = StringHelper.IndexOfWord(s, "static ", 0, true);
						s = s.Remove(staticPoint, "static".Length + 1);
					}
				}
				return;
			}
			// The remaining form is an in-class declaration. Without the word property, s is
			// returned unchanged.
			int boneOfTheComplexStatement = StringHelper.IndexOfWord(s, "property", 0, true);
			if (boneOfTheComplexStatement == -1)
			{
				// error
				return;
			}
			bool overrideMethod;
			// A trailing override is removed here and added again to the generated getter and
			// setter.
			if (MiscStringFunctions.EndsWith(s, " override") == true)
			{
				overrideMethod = true;
				s = s.Substring(0, s.Length - " override".Length);
			}
			else
			{
				overrideMethod = false;
			}
			// Accessors written on the same line, ending in '}'. Pure virtual getter and setter
			// lines are inserted after index, then s is replaced. "property int Count { int get();
			// void set(int value); }" gives "int __declspec(property(get=G, put=S)) Count;", where
			// G and S come from PropertyNaming.
			if (MiscStringFunctions.EndsWith(s, '}'))
			{
				int index3 = ParanChecker.FindMatchingOppositeParenthesis(s, s.Length - 1);
				if (index3 > -1)
				{
					string s2 = s.Substring(0, index3).TrimEnd();
					string propertyName = IdentifierHelper.GetIdStringBefore(s2, -1);
					int nameIndex = MiscStringFunctions.LastIndexOf(s2, propertyName);
					string type = s.Substring(0, nameIndex).Substring(boneOfTheComplexStatement + "property".Length).Trim();
					string tempTypeSimplified = RemoveAllButLastPointer(type);
					// startAfter moves forward before each insertion, so the setter line lands
					// after the getter line. paramList stays empty here, so no extra parameters
					// are prefixed.
					int startAfter = index;
					string paramList = "";
					bool getterFound = StringHelper.IndexOfWord(s, "get(", 0, true) > -1;
					if (getterFound)
					{
						startAfter++;
						classContents.Insert(startAfter, StringHelper.GetLeadingWhiteSpace(s) + "virtual " + (MiscStringFunctions.EndsWith(type, '*') ? type : type + " ") + PropertyNaming.GetterName(propertyName) + "(" + paramList + ")" + (Options.Instance.UseConstKeyword ? " const" : "") + " = 0;");
					}
					bool setterFound = s.Contains("void set(");
					if (setterFound)
					{
						startAfter++;
						if (PropertyContainsStandardLibraryClass(s) == true)
						{
							if (Options.Current.NameSetterParameters == true)
							{
								classContents.Insert(startAfter, StringHelper.GetLeadingWhiteSpace(s) + "virtual void " + PropertyNaming.SetterName(propertyName) + "(" + (paramList.Length > 0 ? paramList + ", " : "") + "const " + tempTypeSimplified + DataTypeConversion.EncodeIDString("&") + "value) = 0;");
							}
							else
							{
								classContents.Insert(startAfter, StringHelper.GetLeadingWhiteSpace(s) + "virtual void " + PropertyNaming.SetterName(propertyName) + "(" + (paramList.Length > 0 ? paramList + ", " : "") + "const " + tempTypeSimplified + "&) = 0;");
							}
						}
						else
						{
							bool wstring = tempTypeSimplified == "std::wstring";
							string tempNamespace;
							string tempName;
							string tempGenericArgs;
							ParsingHelper.SplitAfterLastPeriod(tempTypeSimplified, out tempNamespace, out tempName, out tempGenericArgs);
							bool hiddenString = !wstring && DataTypeConversion.IsStandardLibraryString(tempNamespace, tempName);
							bool type1IsConst;
							bool type1IsRef;
							// For other types, FixRValue reports through its out flags whether the
							// setter parameter is const and passed by reference; type itself is
							// not reassigned here.
							DataTypeConversion.FixRValue(type, wstring, hiddenString, false, false, true, false, out type1IsConst, out type1IsRef);

							if (Options.Current.NameSetterParameters == true)
							{
								string nptr;
								if (MiscStringFunctions.EndsWith(type, '*') == true)
								{
									nptr = type;
								}
								else
								{
									nptr = type + " ";
								}
								classContents.Insert(startAfter, StringHelper.GetLeadingWhiteSpace(s) + "virtual void " + PropertyNaming.SetterName(propertyName) + "(" + (paramList.Length > 0 ? paramList + ", " : "") + (type1IsConst ? "const " : "") + (type1IsRef ? tempTypeSimplified + DataTypeConversion.EncodeIDString("&") : nptr) + "value) = 0;");
							}
							else
							{
								classContents.Insert(startAfter, StringHelper.GetLeadingWhiteSpace(s) + "virtual void " + PropertyNaming.SetterName(propertyName) + "(" + (paramList.Length > 0 ? paramList + ", " : "") + (type1IsConst ? "const " : "") + (type1IsRef ? tempTypeSimplified + "&" : type) + ") = 0;");
							}
						}
					}
					if (Options.Instance.ConvertPropertyDeclarationsToVC == true)
					{
						s = StringHelper.GetLeadingWhiteSpace(s) + type + " __declspec(property(" + (getterFound ? "get=" + PropertyNaming.GetterName(propertyName) + (setterFound ? ", " : "") : "") + (setterFound ? "put=" + PropertyNaming.SetterName(propertyName) : "") + ")) " + propertyName + ";";
					}
					else
					{
						s = "ignore";
					}
				}
				return;
			}

			// Multi-line form: the property name is the identifier at the end of s, and type2 is
			// the text between "property" and that name. The accessors are found on the lines that
			// follow.
			string typeAndName2 = IdentifierHelper.GetIdStringBefore(s, -1);
			int varNameBegin = MiscStringFunctions.LastIndexOf(s, typeAndName2);
			int startBorder = boneOfTheComplexStatement + "property".Length;
			string type2 = s.Substring(0, varNameBegin).Substring(startBorder).Trim();
			string tempTransType = RemoveAllButLastPointer(type2);

			bool getterIsFirst = false;
			int getAfter;
			// Searching for "*get(" as well catches pointer-returning getters written without a
			// space. getterIsFirst records only that a getter line was found.
			if (LineSearch.FindLine(classContents, " get(", index + 1, false, false, out getAfter, "", false) || LineSearch.FindLine(classContents, "*get(", index + 1, false, false, out getAfter, "", false))
			{
				getterIsFirst = true;
				string otherTempTest;
				if (staticMethod == true)
				{
					// static is put back because the accessor becomes an in-class member
					// declaration.
					otherTempTest = StringHelper.GetLeadingWhiteSpace(classContents[getAfter]) + "static " + classContents[getAfter].Trim();
				}
				else
				{
					otherTempTest = classContents[getAfter].TrimEnd();
				}
				DataTypeConversion.FindAndReplaceGuidToUuidAndCStringToStdStringRef(ref otherTempTest);
				// The semicolon is taken off so that const and override come before it, then it is
				// restored.
				bool endSemiColon = MiscStringFunctions.EndsWith(otherTempTest, ';');
				if (endSemiColon == true)
				{
					otherTempTest = otherTempTest.TrimEnd(new char[] {';', ' '});
				}

				if (staticMethod == false && Options.Instance.UseConstKeyword == true)
				{
					otherTempTest += " const";
				}
				if (overrideMethod == true)
				{
					otherTempTest += " override";
				}
				if (endSemiColon == true)
				{
					otherTempTest += ";";
				}

				// 4/26/13: VC++ doesn't like this ordering.
				otherTempTest = StringHelper.ReplaceOutOfStringAndCharLiterals(otherTempTest, "override const", "const override", false, true);
				otherTempTest = StringHelper.ReplaceOutOfStringAndCharLiterals(otherTempTest, "final const", "const final", false, true);
				otherTempTest = StringHelper.ReplaceOutOfStringAndCharLiterals(otherTempTest, "const virtual", "virtual const", false, true);

				if (typeAndName2.Length > 0)
				{
					int getOffset = MiscStringFunctions.IndexOf(otherTempTest, "get(");
					otherTempTest = MiscStringFunctions.ReplaceRangeInString(otherTempTest, getOffset, "get".Length, PropertyNaming.GetterName(typeAndName2));
				}
				// Shift amount: the getter's extra indentation over the property line, or the
				// getter's whole indentation when it is not deeper. A property at 4 with a getter
				// at 8 gives 4, and a getter at 4 also gives 4.
				int newLength2 = StringHelper.GetLeadingWhiteSpace(otherTempTest).Length;
				int oldLength = StringHelper.GetLeadingWhiteSpace(s).Length;
				int changeInLength;
				if (newLength2 > oldLength)
				{
					changeInLength = newLength2 - oldLength;
				}
				else
				{
					changeInLength = newLength2;
				}
				otherTempTest = StringHelper.AdjustIndentation(otherTempTest, changeInLength);
				classContents[getAfter] = otherTempTest;
				int tildeAfter;
				// A getter that has a body gets the same indentation shift on every line from its
				// '{' to the matching '}'.
				if (MiscStringFunctions.EndsWith(otherTempTest, ';') == false && LineSearch.FindLine(classContents, "{", getAfter + 1, true, false, out tildeAfter, "", false) == true)
				{
					int closeTildeAfter = LineSearch.FindClosingBrace(classContents, tildeAfter);
					for (int i = tildeAfter; i <= closeTildeAfter; i++)
					{
						string temp5 = classContents[i];
						temp5 = StringHelper.AdjustIndentation(temp5, changeInLength);
						classContents[i] = temp5;
					}
				}
			}

			bool setterIsFirst = false;
			int setAfter;
			if (LineSearch.FindLine(classContents, "void set(", index + 1, false, false, out setAfter, "", false))
			{
				setterIsFirst = true;
				string otherTempTest;
				if (staticMethod == true)
				{
					otherTempTest = StringHelper.GetLeadingWhiteSpace(classContents[setAfter]) + "static " + classContents[setAfter].Trim();
				}
				else
				{
					otherTempTest = classContents[setAfter].TrimEnd();
				}
				// For standard-library types the setter parameter becomes a const reference unless
				// const is already present. With hat arrays, "(array<" gains const and the encoded
				// "*value" becomes the encoded "&value". Otherwise each occurrence of the property
				// type becomes "const T&", where T is the type stripped of trailing '*', '&' and
				// spaces.
				if (PropertyContainsStandardLibraryClass(s) == true && StringHelper.IndexOfWord(otherTempTest, "const ", 0, true) == -1)
				{
					// 4/26/13: Now const is needed if parameter is Hat declared, as the type is a pointer.
					if (Options.Current.UseHatDeclarations == true && StringHelper.IndexOfWord(otherTempTest, "(array<", 0, true) > -1)
					{
						otherTempTest = StringHelper.ReplaceOutOfStringAndCharLiterals(otherTempTest, "(array<", "(const array<", false, true);
						otherTempTest = otherTempTest.Replace(DataTypeConversion.EncodeIDString("*") + "value", DataTypeConversion.EncodeIDString("&") + "value");
					}
					else
					{
						otherTempTest = StringHelper.ReplaceOutOfStringAndCharLiterals(otherTempTest, type2, "const " + tempTransType + DataTypeConversion.EncodeIDString("&"), false, true);
					}
					otherTempTest = otherTempTest.Replace(" & ", " &");
				}
				if (typeAndName2.Length > 0)
				{
					// Adding 1 skips the leading space of " set(", so only "set" is renamed.
					int setOffset = MiscStringFunctions.IndexOf(otherTempTest, " set(") + 1;
					otherTempTest = MiscStringFunctions.ReplaceRangeInString(otherTempTest, setOffset, "set".Length, PropertyNaming.SetterName(typeAndName2));
				}
				int newLength2 = StringHelper.GetLeadingWhiteSpace(otherTempTest).Length;
				int newLength = StringHelper.GetLeadingWhiteSpace(s).Length;
				int changeInLength;
				if (newLength2 > newLength)
				{
					changeInLength = newLength2 - newLength;
				}
				else
				{
					changeInLength = newLength2;
				}
				otherTempTest = StringHelper.AdjustIndentation(otherTempTest, changeInLength);

				// The semicolon is handled as for the getter, but only override is appended; no
				// const.
				bool endSemiColon = MiscStringFunctions.EndsWith(otherTempTest, ';');
				if (endSemiColon == true)
				{
					otherTempTest = otherTempTest.TrimEnd(new char[] {';', ' '});
				}

				if (overrideMethod == true)
				{
					otherTempTest += " override";
				}
				if (endSemiColon == true)
				{
					otherTempTest += ";";
				}
				classContents[setAfter] = otherTempTest;
				int newIndex;
				if (MiscStringFunctions.EndsWith(otherTempTest, ';') == false && LineSearch.FindLine(classContents, "{", setAfter + 1, true, false, out newIndex, "", false) == true)
				{
					int closureIndex = LineSearch.FindClosingBrace(classContents, newIndex);
					for (int i = newIndex; i <= closureIndex; i++)
					{
						string tempTemp = classContents[i];
						tempTemp = StringHelper.AdjustIndentation(tempTemp, changeInLength);
						classContents[i] = tempTemp;
					}
				}
			}
			// Builds the same declaration as the single-line branch from the accessors that were
			// found; with only a getter it holds "get=G" and no put.
			if (Options.Instance.ConvertPropertyDeclarationsToVC == true)
			{
				s = StringHelper.GetLeadingWhiteSpace(s) + type2 + " __declspec(property(" + (getterIsFirst ? "get=" + PropertyNaming.GetterName(typeAndName2) + (setterIsFirst ? ", " : "") : "") + (setterIsFirst ? "put=" + PropertyNaming.SetterName(typeAndName2) : "") + ")) " + typeAndName2 + ";";
			}
			else
			{
				s = "ignore";
			}

			// The property's own brace pair, the first '{' after index and its match, becomes
			// "ignore". The rewritten accessor lines between them keep their text.
			int tilde;
			if (LineSearch.FindLine(classContents, "{", index + 1, false, false, out tilde, "", true) == true)
			{
				int close = LineSearch.FindClosingBrace(classContents, tilde);
				if (close > -1)
				{
					classContents[tilde] = "ignore";
					classContents[close] = "ignore";
				}
			}
		}

		/// <summary>
		/// Turns indexer accessors into operator []. It handles out-of-class getter definitions,
		/// stray setter definitions, single-line abstract declarations and multi-line declarations
		/// whose accessor lines follow index.
		/// </summary>
		public static void FixIndexerDeclarations(ref string s, List<string> classContents, int index)
		{
			int getIndex = StringHelper.IndexOfOutOfStringAndCharLiterals(s, "::" + _IN_INDEXER_GET + "::get(", 0, false, true);
			if (getIndex > -1)
			{
				string beforeMethodName = IdentifierHelper.GetQualifiedIdStringBefore(s, getIndex - 1);
				int setBeginningCall;
				// When a matching setter definition exists, the return type becomes a reference so
				// that assigning through operator [] can replace it. "T* " and "T *" first become
				// "T ", then "T " becomes T followed by the encoded '&'.
				if (LineSearch.FindLine(classContents, beforeMethodName + "::" + _IN_INDEXER_GET + "::set(", index + 1, false, false, out setBeginningCall, "", true) == true)
				{
					string tempName = IdentifierHelper.GetQualifiedIdStringAt(s, 0);
					if (tempName.Length > 0)
					{
						s = StringHelper.ReplaceText(s, tempName + "* ", tempName + " ", false, false, true);
						s = StringHelper.ReplaceText(s, tempName + " *", tempName + " ", false, false, true);
						s = StringHelper.ReplaceText(s, tempName + " ", tempName + DataTypeConversion.EncodeIDString("&"), false, false, true);
					}
					string getReturnExpression = "";
					int afterLineBracket;
					if (LineSearch.FindLine(classContents, "{", index + 1, true, false, out afterLineBracket, "", false) == true)
					{
						int closeAfterLineBracket = LineSearch.FindClosingBrace(classContents, afterLineBracket);
						// The last line that starts with return inside the getter body supplies
						// the expression.
						for (int i = afterLineBracket + 1; i < closeAfterLineBracket; i++)
						{
							string tempAfterLine = classContents[i].Trim();
							if (MiscStringFunctions.StartsWith(tempAfterLine, "return") == true)
							{
								getReturnExpression = tempAfterLine.Substring("return".Length).Trim().TrimEnd(new char[] {';', ' '});
							}
						}
					}
					int setAfterLineBracket;
					if (getReturnExpression.Length > 0 && LineSearch.FindLine(classContents, "{", setBeginningCall + 1, true, false, out setAfterLineBracket, "", false) == true)
					{
						int setCloseAfterLineBracket = LineSearch.FindClosingBrace(classContents, setAfterLineBracket);
						if (setCloseAfterLineBracket > -1)
						{
							bool firstMatch = false;
							int lineCount1 = 0;
							// The setter is dropped only if its body has exactly one non-blank,
							// non-comment line equal, ignoring whitespace, to the getter's
							// expression followed by "=value;". Getter "return items[i];" with
							// setter "items[i] = value;" matches, and every line from the setter's
							// signature through its closing brace becomes "ignore".
							for (int i = setAfterLineBracket + 1; i < setCloseAfterLineBracket; i++)
							{
								string s2 = classContents[i].Trim();
								if (s2.Length > 0 && MiscStringFunctions.StartsWith(s2, "//") == false)
								{
									lineCount1++;
									if (lineCount1 > 1)
									{
										firstMatch = false;
										break;
									}
									if (MiscStringFunctions.RemoveWhiteSpace(s2.Trim()) == MiscStringFunctions.RemoveWhiteSpace(getReturnExpression) + "=value;")
									{
										firstMatch = true;
									}
								}
							}
							if (firstMatch == true)
							{
								for (int i = setBeginningCall; i <= setCloseAfterLineBracket; i++)
								{
									classContents[i] = "ignore";
								}
							}
						}
					}
				}
				// The rename to operator [] happens whether or not a setter was merged.
				s = StringHelper.ReplaceText(s, "::" + _IN_INDEXER_GET + "::get(", "::operator [](", false, false, true);
				return;
			}

			// A setter definition reaching this point could not be merged into the getter, so it
			// gets a conversion note and is commented out.
			if (StringHelper.IndexOfOutOfStringAndCharLiterals(s, "::" + _IN_INDEXER_GET + "::set(", 0, false, true) > -1)
			{
				ConversionNotes.Add(ConversionNote.CannotSpecifySeparateIndexerSetLogic);
				LineSearch.CommentOutBlock(ref s, classContents, index);
				return;
			}
			if (StringHelper.IndexOfWord(s, "property", 0, true) == -1)
			{
				return;
			}

			// A '[' must exist outside round and angle brackets, as in "property T Indexer[int]".
			// Otherwise s is returned unchanged.
			int firstOpenBracket = s.IndexOf('[');
			if (firstOpenBracket == -1 || ParanChecker.IsInsideParans(s, firstOpenBracket, ParanType.Round) || ParanChecker.IsInsideParans(s, firstOpenBracket, ParanType.Angle))
			{
				return;
			}

			// The name's position is either the word "Indexer[" or the identifier right before the
			// first '['.
			int cnFind = StringHelper.IndexOfWord(s, "Indexer[", 0, true);
			if (cnFind == -1)
			{
				string nameBefore = IdentifierHelper.GetIdStringBefore(s, firstOpenBracket - 1);
				if (nameBefore.Length == 0)
				{
					return;
				}
				cnFind = MiscStringFunctions.LastIndexOf(s, nameBefore, firstOpenBracket);
			}
			// Single-line abstract form. "virtual property int Indexer[int] { int get(int); void
			// set(int, int); }" becomes "virtual int&operator [](int) = 0;" with '&' encoded.
			// Without a setter, a space takes the place of the '&'.
			if (MiscStringFunctions.EndsWith(s, '}') == true)
			{
				bool setterFound = s.Contains("void set(");
				string nptr;
				if (setterFound)
				{
					nptr = DataTypeConversion.EncodeIDString("&");
				}
				else
				{
					nptr = " ";
				}
				string s1 = s.Substring(0, cnFind).TrimEnd(new char[] {'*', ' '});
				s1 = StringHelper.ReplaceText(s1, "property ", "", false, false, true);
				string s2 = ParanChecker.GetInnerParanText(s, firstOpenBracket);
				s = s1 + nptr + "operator [](" + s2 + ") = 0;";
				return;
			}

			string afterLine = "";
			bool setterFound2 = false;

			string getMethodReturnType = "";
			bool getTwoTypes = false;

			string paramByItself = "";
			bool sizeForSetCheap = false;

			string typeForOperator;

			int getAfter2;
			// Without a getter line after index, s is left unchanged.
			if (LineSearch.FindLine(classContents, " get(", index + 1, false, false, out getAfter2, "", false) || LineSearch.FindLine(classContents, "*get(", index + 1, false, false, out getAfter2, "", false))
			{
				string otherTempTest = classContents[getAfter2].Trim();
				DataTypeConversion.FindAndReplaceGuidToUuidAndCStringToStdStringRef(ref otherTempTest);
				int getOffset = MiscStringFunctions.IndexOf(otherTempTest, "get(");
				int methodNameEnd = getOffset + "get".Length;
				// The getter's parameter list becomes the operator's. A trailing '*' on the return
				// type is removed and remembered in getTwoTypes.
				paramByItself = ParanChecker.GetInnerParanText(otherTempTest, methodNameEnd);
				getMethodReturnType = otherTempTest.Substring(0, getOffset).Trim();
				if (MiscStringFunctions.EndsWith(getMethodReturnType, '*') == true)
				{
					getMethodReturnType = getMethodReturnType.TrimEnd(new char[] {'*', ' '});
					getTwoTypes = true;
				}
				classContents[getAfter2] = "ignore";
				// A declaration-only getter sets sizeForSetCheap. Otherwise the signature and its
				// braces become "ignore", while the inner lines stay, are shifted by 4, and sit
				// between the property's own braces, which are kept unless a declaration-only
				// accessor is found.
				if (MiscStringFunctions.EndsWith(otherTempTest, ';') == true)
				{
					sizeForSetCheap = true;
				}
				else
				{
					int getAfter3;
					if (LineSearch.FindLine(classContents, "{", getAfter2 + 1, true, false, out getAfter3, "", false) == true)
					{
						int closeGetAfter = LineSearch.FindClosingBrace(classContents, getAfter3);
						classContents[getAfter2] = "ignore";
						classContents[getAfter3] = "ignore";
						classContents[closeGetAfter] = "ignore";
						for (int i = getAfter3 + 1; i < closeGetAfter; i++)
						{
							string returnLine = classContents[i];
							returnLine = StringHelper.AdjustIndentation(returnLine, 4);
							classContents[i] = returnLine;
							if (StringHelper.StartsWithAt(returnLine, 0, "return", true, true, true) == true)
							{
								afterLine = returnLine.TrimStart().Substring("return".Length).Trim().TrimEnd(new char[] {';', ' '});
							}
						}
					}
				}
			}
			else
			{
				return;
			}

			int setAfter2;
			if (LineSearch.FindLine(classContents, "void set(", index + 1, false, false, out setAfter2, "", false))
			{
				setterFound2 = true;
				string otherTempTest = classContents[setAfter2].TrimEnd();
				if (MiscStringFunctions.EndsWith(otherTempTest, ';') == true)
				{
					sizeForSetCheap = true;
					classContents[setAfter2] = "ignore";
				}
				else
				{
					// A setter with a body is dropped only when it is a single assignment of value
					// to the getter's return expression, the same test as for definitions.
					// Otherwise it is commented out, its first line is replaced by a marked "set",
					// and a note about separate set logic is added.
					bool changeable = false;
					int setAfter3;
					if (afterLine.Length > 0 && LineSearch.FindLine(classContents, "{", setAfter2 + 1, true, false, out setAfter3, "", false) == true)
					{
						int closeSetAfter = LineSearch.FindClosingBrace(classContents, setAfter3);
						if (closeSetAfter > -1)
						{
							bool firstMatch = false;
							int lineCount = 0;
							for (int i = setAfter3 + 1; i < closeSetAfter; i++)
							{
								string s2 = classContents[i].Trim();
								if (s2.Length > 0 && MiscStringFunctions.StartsWith(s2, "//") == false)
								{
									lineCount++;
									if (lineCount > 1)
									{
										firstMatch = false;
										break;
									}
									if (MiscStringFunctions.RemoveWhiteSpace(s2.Trim()) == MiscStringFunctions.RemoveWhiteSpace(afterLine) + "=value;")
									{
										firstMatch = true;
									}
								}
							}
							if (firstMatch == true)
							{
								changeable = true;
								for (int i = setAfter2; i <= closeSetAfter; i++)
								{
									classContents[i] = "ignore";
								}
							}
						}
					}
					if (changeable == false)
					{
						LineSearch.CommentOutBlock(ref otherTempTest, classContents, setAfter2);
						classContents[setAfter2] = ConversionComments.MarkUnconverted(StringHelper.GetLeadingWhiteSpace(classContents[setAfter2]) + "set");
						ConversionNotes.Add(ConversionNote.CannotSpecifySeparateIndexerSetLogic);
					}
				}
			}

			// Suffix before operator: '&' when there is a setter, '*' for a pointer getter, and a
			// space otherwise. "int* get(int i)" without a setter gives "int*operator [](int i)"
			// with '*' encoded.
			if (setterFound2 == true)
			{
				typeForOperator = DataTypeConversion.EncodeIDString("&");
			}
			else if (getTwoTypes == true)
			{
				typeForOperator = DataTypeConversion.EncodeIDString("*");
			}
			else
			{
				typeForOperator = " ";
			}
			s = StringHelper.GetLeadingWhiteSpace(s) + getMethodReturnType + typeForOperator + "operator [](" + paramByItself + ")";
			// If either accessor was declaration-only, the operator is only declared: it ends with
			// ';' and the property's brace pair becomes "ignore".
			if (sizeForSetCheap == true)
			{
				s += ";";
				int randomBegin;
				if (LineSearch.FindLine(classContents, "{", index + 1, false, false, out randomBegin, "", true) == true)
				{
					int randomEnd = LineSearch.FindClosingBrace(classContents, randomBegin);
					if (randomEnd > -1)
					{
						classContents[randomBegin] = "ignore";
						classContents[randomEnd] = "ignore";
					}
				}
			}
		}

		/// <summary>
		/// True when s starts with "using namespace System" or "using System".
		/// </summary>
		public static bool SupportIsJava(string s)
		{
			return StringHelper.StartsWithAt(s, 0, "using namespace System", true, true, true) || StringHelper.StartsWithAt(s, 0, "using System", true, true, true);
		}

		/// <summary>
		/// Moves C# where clauses off a template line. Under the concept option they become a
		/// requires clause on s; otherwise each becomes a commented-out static_assert line placed
		/// after the class's opening brace.
		/// </summary>
		public static void AddGenericWhereClauses(ref string s, List<string> classContents, int index)
		{
			if (StringHelper.StartsWithAt(s, 0, "template<", true, true, true) && StringHelper.IndexOfWord(s, "where ", 0, true) > -1)
			{
				int open;
				int testPoint;
				// The brace is first searched within a few lines and otherwise expected on its own
				// line. testPoint later decides the extra indent and the blank line. Nothing
				// happens when no brace is found.
				if (ParsingHelper.ClassWithOpenCurlyBraceExists(classContents, "{", index + 1, 3, true, false, out testPoint))
				{
					open = testPoint;
				}
				else
				{
					open = ParsingHelper.OpenCurlyBraceOnItsOwnLine(classContents, index + 1, true);
				}
				if (open > -1)
				{
					List<string> otherWheres = new List<string>();
					int pa = s.Length;
					// Clauses are taken from the right: each "where " cuts s and is stored, so the
					// list holds the last clause first and s keeps only the template text.
					while ((pa = StringHelper.LastIndexOfWord(s, "where ", pa - 1, true)) > -1)
					{
						otherWheres.Add(s.Substring(pa));
						s = s.Substring(0, pa).TrimEnd();
					}
					string openStr = "";
					bool firstSlash = false;
					foreach (string ow in otherWheres)
					{
						// "T : Base, new()" splits at the first colon into the name and the
						// constraint list. Unsupported constraints are removed, and Class and
						// Structure are mapped before type conversion.
						string temp = ow.Substring("where ".Length).TrimStart();
						int colon = temp.IndexOf(':');
						if (colon > -1)
						{
							string name = temp.Substring(0, colon).TrimEnd();
							string restraints = temp.Substring(colon + 1).TrimStart();
							GenericConstraints.RemoveUnsupportedConstraints(ref restraints);
							restraints = StringHelper.ReplaceOutOfStringAndCharLiterals(restraints, "Class", "class", true, true);
							restraints = StringHelper.ReplaceOutOfStringAndCharLiterals(restraints, "Structure", "struct", true, true);
							if (Options.Current.UseSmartPointers == true)
							{
								DataTypeConversion.ApplySmartPointers(ref restraints, null);
							}
							DataTypeConversion.ConvertTypeNames(ref restraints);
							string[] restraintList = StringHelper.SplitOutOfStringAndCharLiterals(restraints, ',', false);
							// Concept form: class is skipped, struct adds a note, new() becomes
							// default_constructible and any other constraint becomes derived_from.
							// All clauses join into one string, so "where T : Base, new()" gives
							// "std::derived_from<T, Base> && std::default_constructible<T>".
							if (Options.Current.UseConceptConstraints == true)
							{
								for (int i = 0; i < restraintList.Length; i++)
								{
									string rl = restraintList[i].Trim();
									if (rl == "class")
									{
										continue;
									}
									if (rl == "struct")
									{
										ConversionNotes.Add(ConversionNote.NoEquivalentToTheGenericStructConstraint);
										continue;
									}
									if (openStr.Length > 0)
									{
										openStr += " && ";
									}
									if (rl == "new()")
									{
										openStr += "std::default_constructible<" + name + ">";
									}
									else
									{
										string rl2 = rl;
										openStr += "std::derived_from<" + name + ", " + rl2 + ">";
									}
								}
							}
							else
							{
								string userDefinitionName = StringHelper.GetLeadingWhiteSpace(classContents[open]) + (testPoint > -1 ? CodeStyle.Indent : "") + "//static_assert(";
								bool restraintNew = false;
								bool restraintClass = false;
								int inheritanceCount = 0;
								int actualRestraintsCount = 0;
								string restrictionNames = "";
								for (int i = 0; i < restraintList.Length; i++)
								{
									string rl = restraintList[i].Trim();
									if (rl == "struct")
									{
										ConversionNotes.Add(ConversionNote.NoEquivalentToTheGenericStructConstraint);
										continue;
									}

									actualRestraintsCount++;
									// Message wording: "where T : Base, new()" has two items, so
									// there is no comma and " and" goes before the last, giving "T
									// must inherit from Base and requires default-constructible
									// elements".
									if (actualRestraintsCount > 1)
									{
										userDefinitionName += " && ";
										if (restraintList.Length > 2)
										{
											restrictionNames += ",";
										}
										if (i == restraintList.Length - 1 || (i == restraintList.Length - 2 && restraintList[i + 1].Trim() == "struct"))
										{
											restrictionNames += " and";
										}
									}

									if (rl == "new()")
									{
										restraintNew = true;
										userDefinitionName += "std::is_default_constructible<" + name + ">::value";
										restrictionNames += " requires default-constructible elements";
									}
									else if (rl == "class")
									{
										restraintClass = true;
										userDefinitionName += "std::is_class<" + name + ">::value";
										restrictionNames += " must be a class";
									}
									else
									{
										inheritanceCount++;
										string rl2 = rl;
										userDefinitionName += "std::is_base_of<" + rl2 + ", " + name + ">::value";
										restrictionNames += " must inherit from " + rl2;
									}
								}

								// True when at least one constraint other than struct remains.
								if ((restraintNew || restraintClass) || inheritanceCount > 0)
								{
									userDefinitionName += ", \"" + name + restrictionNames + "\");";
									// Each line is inserted at open + 1. Clauses arrive last
									// first, so later inserts push earlier ones down and the final
									// order follows the source. The blank line, inserted once
									// first, ends up below all the asserts.
									if (testPoint > -1 && firstSlash == false)
									{
										firstSlash = true;
										classContents.Insert(open + 1, "");
									}
									classContents.Insert(open + 1, userDefinitionName);
								}
							}
						}
					}
					if (openStr.Length > 0)
					{
						// Parentheses are added around the requires expression only when it joins
						// several constraints with &&.
						if (openStr.Contains("&&"))
						{
							s = s + " requires (" + openStr + ")";
						}
						else
						{
							s = s + " requires " + openStr;
						}
					}
				}
			}
		}
	}
