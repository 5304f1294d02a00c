/*
 * Holds converter settings and the line-breaking logic that uses them. The properties read and
 * write values under the private key constants through TorbeLio members, and the two list-valued
 * setters normalize semicolon-separated text before storing it. The renaming helpers prefer an
 * existing name over the original, add RenamingToken in ApplyRenaming, and then let _g2369 adjust
 * the result by member kind. BreakLongLine rewrites one entry of a line list in place. It runs
 * control-structure, method-declaration, method-call and string-concatenation passes in that
 * order, and each pass sees the line as the earlier passes left it. IsParameterDeclaration decides
 * whether a parenthesized list is treated as a declaration or a call.
 */
using System;
using System.Collections.Generic;

namespace Options
{
	public static partial class ConverterOptions
	{
		/// <summary>
		/// Each key is used by both the getter and the setter of its property, so the two always
		/// address the same stored value.
		/// </summary>
		private const string OmitFromConversionTagKey = "omit_from_conversion_tag";
		private const string CopyUnconvertedKey = "copy_unconverted";
		private const string TabSizeKey = "tab_size";
		private const string LeadingWhiteSpaceTabsKey = "leading_white_space_tabs";
		
		public static string OmitFromConversionTag
		{
			get
			{
				// An empty string is passed as the default when nothing is stored under the key.
				return TorbeLio.ElvaLin_g3371(OmitFromConversionTagKey, "");
			}
			set
			{
				string result = value;
				// The value is passed through _g3044._g3045 before splitting, so the loop below
				// works on that result rather than on the raw input.
				result = _g3044._g3045(result);
				if (result.Length > 0)
				{
					string[] parts = result.Split(new char[] {';'});
					result = "";
					// Parts are trimmed, and empty or "." entries are dropped while the order of
					// the rest is kept. For example, if _g3045 yields "a;.;b;", the parts are "a",
					// ".", "b" and "". The loop builds "a;b;" and the TrimEnd below gives "a;b".
					for (int i = 0;i < parts.Length;i++)
					{
						parts[i] = parts[i].Trim();
						if (parts[i].Length > 0 && parts[i] != ".")
						{
							result += parts[i];
							// A separator is added after every kept part except at the last index,
							// so a skipped part at the end leaves a trailing ';' behind.
							if (i < parts.Length - 1)
								result += ";";
						}
					}
					// Removes the separator left when the final parts were skipped, as in the
					// "a;b;" case above.
					result = result.TrimEnd(new char[] {';'});
				}
				TorbeLio._g3375(OmitFromConversionTagKey, result);
			}
		}
		public static string CopyUnconverted
		{
			get
			{
				return TorbeLio.ElvaLin_g3371(CopyUnconvertedKey, "");
			}
			set
			{
				string result = value;
				// Same normalization as OmitFromConversionTag: trim parts, drop empty and "."
				// entries, and strip any trailing ';'.
				result = _g3044._g3045(result);
				if (result.Length > 0)
				{
					string[] parts = result.Split(new char[] {';'});
					result = "";
					for (int i = 0;i < parts.Length;i++)
					{
						parts[i] = parts[i].Trim();
						if (parts[i].Length > 0 && parts[i] != ".")
						{
							result += parts[i];
							if (i < parts.Length - 1)
								result += ";";
						}
					}
					result = result.TrimEnd(new char[] {';'});
				}
				TorbeLio._g3375(CopyUnconvertedKey, result);
			}
		}
		public static int TabSize
		{
			get
			{
				// The size defaults to 4 when nothing is stored.
				return TorbeLio._g3373(TabSizeKey, 4);
			}
			set
			{
				TorbeLio._g3377(TabSizeKey, value);
				// _g3764._g3772 runs only after the new size has been stored, so it sees the
				// updated value.
				_g3764._g3772();
			}
		}
		public static bool LeadingWhiteSpaceTabs
		{
			get
			{
				// The default depends on App._g43: false when it is set, true otherwise. A stored
				// value overrides either default.
				if (App._g43)
					return TorbeLio._g3372(LeadingWhiteSpaceTabsKey, false);
				else
					return TorbeLio._g3372(LeadingWhiteSpaceTabsKey, true);
			}
			set
			{
				TorbeLio.ElvaLin_g3376(LeadingWhiteSpaceTabsKey, value);
			}
		}
		/// <summary>
		/// Adds RenamingToken as a suffix or prefix depending on RenamingSuffix, then lets the
		/// matching _g2369 call replace the result for the given kind. With kind None, or any kind
		/// other than the four tested, the token-adjusted name is returned unchanged.
		/// </summary>
		internal static string ApplyRenaming(string name, _g232 kind = _g232.None)
		{
			string renamed;
			if (RenamingSuffix)
			{
				renamed = name + RenamingToken;
				// When ElvaLin_g3046 reports true for '@', the first character of the combined
				// name is dropped.
				if (_g3044.ElvaLin_g3046(renamed, '@'))
					renamed = renamed.Substring(1);
			}
			else
			{
				// In prefix mode the first character is removed before the token is prepended when
				// the '@' check passes.
				if (_g3044.ElvaLin_g3046(name, '@'))
					renamed = RenamingToken + name.Substring(1);
				else
					renamed = RenamingToken + name;
			}
			if (kind != _g232.None)
			{
				if (kind == _g232.PrivateField)
				{
					string privateFieldName;
					// The replacement applies only when _g2414 returns true; otherwise the
					// token-adjusted name stands.
					if (_g2369._g2414(renamed, out privateFieldName))
						renamed = privateFieldName;
				}
				else if (kind == _g232.NonPrivateField)
				{
					string fieldName;
					if (_g2369._g2413(renamed, out fieldName))
						renamed = fieldName;
				}
				else if (kind == _g232.Method)
				{
					string methodName;
					if (_g2369._g2418(renamed, out methodName))
						renamed = methodName;
				}
				else if (kind == _g232.Local)
				{
					string localName;
					if (_g2369._g2422(renamed, out localName))
						renamed = localName;
				}
			}
			return renamed;
		}
		/// <summary>
		/// existingName takes precedence over originalName. When rename is false, the result is
		/// existingName, or "" if it is empty, and originalName is ignored. existingName must not
		/// be null, because its Length is read.
		/// </summary>
		public static string RenamedMethodName(string originalName, string existingName, bool rename)
		{
			if (rename)
			{
				if (existingName.Length > 0)
					return ApplyRenaming(existingName, _g232.Method);
				else
					return ApplyRenaming(originalName, _g232.Method);
			}
			else
			{
				if (existingName.Length > 0)
					return existingName;
				else
					return "";
			}
		}
		/// <summary>
		/// Same selection as RenamedMethodName, but ApplyRenaming receives the Local kind.
		/// </summary>
		public static string RenamedLocalName(string originalName, string existingName, bool rename)
		{
			if (rename)
			{
				if (existingName.Length > 0)
					return ApplyRenaming(existingName, _g232.Local);
				else
					return ApplyRenaming(originalName, _g232.Local);
			}
			else
			{
				if (existingName.Length > 0)
					return existingName;
				else
					return "";
			}
		}
		/// <summary>
		/// Same selection as the other helpers. isPrivate only chooses between the PrivateField and
		/// NonPrivateField kinds given to ApplyRenaming.
		/// </summary>
		public static string RenamedFieldName(string originalName, string existingName, bool isPrivate, bool rename)
		{
			if (rename)
			{
				if (existingName.Length > 0)
				{
					if (isPrivate)
						return ApplyRenaming(existingName, _g232.PrivateField);
					else
						return ApplyRenaming(existingName, _g232.NonPrivateField);
				}
				else
				{
					if (isPrivate)
						return ApplyRenaming(originalName, _g232.PrivateField);
					else
						return ApplyRenaming(originalName, _g232.NonPrivateField);
				}
			}
			else
			{
				if (existingName.Length > 0)
					return existingName;
				else
					return "";
			}
		}
		/// <summary>
		/// New lines go into lines right after lineIndex, and line itself is shortened to what
		/// stays on the original row. The concatenation pass embeds "\r\n" inside line instead of
		/// inserting list entries. Whenever App._g83 is seen set, the method returns at once and
		/// keeps any inserts already made.
		/// </summary>
		internal static void BreakLongLine(ref string line, List<string> lines, int lineIndex)
		{
			int insertIndex = lineIndex;
			
			if (BreakControlStructures)
			{
				// With RequireBothConditions off, the length test is not a gate here; it only
				// feeds the final threshold check.
				bool isLongEnough = line.Length >= BreakControlStructuresMinimumLineLength;
				if (BreakControlStructuresRequireBothConditions == false || isLongEnough)
				{
					if (line.Contains("&&") || line.Contains("||"))
					{
						string compact = _g3044._g3045(line);
						// compact comes from _g3044._g3045 and is tested against the four
						// statement openings. The }while( form also sets isDoWhile.
						if (_g3044._g3048(compact, "if(") || _g3044._g3048(compact, "elseif(") || _g3044._g3048(compact, "while(") || _g3044._g3048(compact, "}while("))
						{
							int openIndex = line.IndexOf('(');
							// If _g189 returns -1 for the first '(', the whole method returns, so
							// no declaration, call or concatenation breaking happens for this
							// line.
							if (ElvaLin_g181._g189(line, openIndex) != -1)
							{
								bool isDoWhile = _g3044._g3048(compact, "}while(");
								List<string> conditionLines = new List<string>();
								int previousOperatorIndex = 0;
								// conditionCount starts at 1 and grows by one per counted
								// operator, so it equals the number of operands.
								int conditionCount = 1;
								string firstLine = "";
								string indent = ElvaLin_g3076._g3094(line);
								int operatorIndex = 0;
								// The first search starts at index 2, and each later search starts
								// two past the last hit, which skips the second character of a
								// matched pair.
								while ((operatorIndex = line.IndexOfAny(new char[] {'&', '|'}, operatorIndex + 2)) > -1)
								{
									if (App._g83)
										return;
									if (operatorIndex + 1 >= line.Length)
										break;
									char operatorChar = line[operatorIndex];
									if (operatorChar == '&' && line[operatorIndex + 1] == '&' || operatorChar == '|' && line[operatorIndex + 1] == '|')
									{
										// Only operators for which ElvaLin_g181._g204 returns 1
										// are counted. For do-while lines, _g204 is given the
										// trimmed line without its first character.
										if ((isDoWhile == false && ElvaLin_g181._g204(line, operatorIndex) == 1) || (isDoWhile && ElvaLin_g181._g204(line.Trim().Substring(1), operatorIndex) == 1))
										{
											conditionCount++;
											// The first counted operator decides what stays on the
											// original row. Example with ops at end, first
											// condition not on a new line, and both operators
											// counted: "if (a && b || c)" keeps "if (a &&", then
											// "b ||" becomes a condition line.
											if (conditionCount == 2)
											{
												if (BreakControlStructuresFirstConditionOnNewLine)
												{
													firstLine = line.Substring(0, openIndex + 1);
													if (BreakControlStructuresLogicalOpsAtStart)
														conditionLines.Add(indent + _g3764._g3773 + line.Substring(openIndex + 1, operatorIndex - openIndex - 1).TrimEnd(new char[] {}));
													else
														conditionLines.Add(indent + _g3764._g3773 + line.Substring(openIndex + 1, operatorIndex + 2 - openIndex - 1).TrimStart(new char[] {}).TrimEnd(new char[] {}));
												}
												else if (BreakControlStructuresLogicalOpsAtStart)
													firstLine = line.Substring(0, operatorIndex).TrimEnd(new char[] {});
												else
													firstLine = line.Substring(0, operatorIndex + 2);
											}
											else
											{
												// Each later operator emits the text between the
												// previous operator and this one. Ops-at-start keeps
												// the previous operator at the segment's head, and
												// ops-at-end keeps the current one at its tail.
												if (BreakControlStructuresLogicalOpsAtStart)
													conditionLines.Add(indent + _g3764._g3773 + line.Substring(previousOperatorIndex, operatorIndex - previousOperatorIndex - 1).TrimEnd(new char[] {}));
												else
													conditionLines.Add(indent + _g3764._g3773 + line.Substring(previousOperatorIndex + 2, (1 + operatorIndex + 2) - (previousOperatorIndex + 2)).TrimStart(new char[] {}).TrimEnd(new char[] {}));
											}
											previousOperatorIndex = operatorIndex;
										}
									}
								}
								// Example with RequireBothConditions off and MinimumConditions 3:
								// two operands break only a long line, while three operands break
								// the line at any length. If the check fails, firstLine and
								// conditionLines are discarded and line is left as it was.
								if ((BreakControlStructuresRequireBothConditions && isLongEnough && conditionCount >= BreakControlStructuresMinimumConditions) || (BreakControlStructuresRequireBothConditions == false && ((isLongEnough && conditionCount > 1) || conditionCount >= BreakControlStructuresMinimumConditions)))
								{
									foreach (string conditionLine in conditionLines)
									{
										insertIndex++;
										lines.Insert(insertIndex, conditionLine);
									}
									// The tail after the last counted operator is built
									// separately, because its closing ')' and any following "{" or
									// ";" must be split off and written back after it.
									string lastCondition;
									if (BreakControlStructuresLogicalOpsAtStart)
										lastCondition = indent + _g3764._g3773 + line.Substring(previousOperatorIndex);
									else
										lastCondition = indent + _g3764._g3773 + line.Substring(previousOperatorIndex + 2).TrimStart(new char[] {}).TrimEnd(new char[] {});
									bool hadOpeningBrace = false;
									bool hadSemicolon = false;
									// Only one of these cases applies. The cut text is restored
									// below as ")" followed by ";" or " {" as flagged.
									if (_g3044._g3047(lastCondition, ')'))
										lastCondition = lastCondition.Substring(0, lastCondition.Length - 1);
									else if (_g3044._g3047(lastCondition, '{') && _g3044._g3050(_g3044._g3045(lastCondition), "){"))
									{
										int braceCloseIndex = lastCondition.LastIndexOf(')');
										lastCondition = lastCondition.Substring(0, braceCloseIndex);
										hadOpeningBrace = true;
									}
									else if (isDoWhile && _g3044._g3047(lastCondition, ';'))
									{
										int semicolonCloseIndex = lastCondition.LastIndexOf(')');
										lastCondition = lastCondition.Substring(0, semicolonCloseIndex);
										hadSemicolon = true;
									}
									// The original row keeps only the head. Everything else has
									// already been inserted below it.
									line = firstLine;
									if (BreakControlStructuresClosingParenthesisOnNewLine)
									{
										insertIndex++;
										lines.Insert(insertIndex, lastCondition);
										insertIndex++;
										lines.Insert(insertIndex, indent + (BreakControlStructuresIndentClosingParenthesis ? _g3764._g3773 : "") + ")" + (hadSemicolon ? ";" : "") + (hadOpeningBrace ? " {" : ""));
									}
									else
									{
										insertIndex++;
										lines.Insert(insertIndex, lastCondition + ")" + (hadSemicolon ? ";" : "") + (hadOpeningBrace ? " {" : ""));
									}
								}
							}
							else
								return;
						}
					}
				}
			}
			// This pass and the call pass measure line after the earlier passes have possibly
			// shortened it.
			if (BreakMethodDeclarations)
			{
				bool declarationLongEnough = line.Length >= BreakMethodDeclarationsMinimumLineLength;
				if (BreakMethodDeclarationsRequireBothConditions == false || declarationLongEnough)
				{
					int parenIndex = -1;
					while ((parenIndex = ElvaLin_g3076._g3122(line, '(', parenIndex + 1)) > -1)
					{
						if (App._g83)
							return;
						// insertIndex restarts for each '(' so that the lines for this list start
						// directly below the current row.
						insertIndex = lineIndex;
						int closeParenIndex = ElvaLin_g181._g189(line, parenIndex);
						if (closeParenIndex > -1)
						{
							string parameterText = ElvaLin_g181._g187(line, parenIndex, closeParenIndex);
							if (parameterText.Length > 0)
							{
								string[] parameters = ElvaLin_g3076.ElvaLin_g3121(parameterText, ',', false);
								// Only the first item is tested, and that alone decides whether
								// the list is broken here or left for the call pass.
								if (IsParameterDeclaration(parameters[0]))
								{
									// With RequireBothConditions off, at least two items are
									// needed. Then either the length or MinimumItems is enough.
									// Example with MinimumItems 3: two parameters break only a
									// long line.
									if ((BreakMethodDeclarationsRequireBothConditions && declarationLongEnough && parameters.Length >= BreakMethodDeclarationsMinimumItems) || (BreakMethodDeclarationsRequireBothConditions == false && parameters.Length > 1 && (declarationLongEnough || parameters.Length >= BreakMethodDeclarationsMinimumItems)))
									{
										string parameterIndent = ElvaLin_g3076._g3094(line);
										// Text after the matching ')' is reattached to the last
										// item, or to the lone ')' row when the parenthesis goes
										// on its own line.
										string declarationTrailing = line.Substring(closeParenIndex + 1);
										if (BreakMethodDeclarationsFirstItemOnNewLine)
										{
											line = line.Substring(0, parenIndex + 1);
											for (int i = 0;i < parameters.Length;i++)
											{
												insertIndex++;
												if (i == parameters.Length - 1)
												{
													if (BreakMethodDeclarationsClosingParenthesisOnNewLine)
													{
														lines.Insert(insertIndex, parameterIndent + _g3764._g3773 + parameters[i].Trim());
														insertIndex++;
														if (BreakMethodDeclarationsIndentClosingParenthesis)
															lines.Insert(insertIndex, parameterIndent + _g3764._g3773 + ")" + declarationTrailing);
														else
															lines.Insert(insertIndex, parameterIndent + ")" + declarationTrailing);
													}
													else
														lines.Insert(insertIndex, parameterIndent + _g3764._g3773 + parameters[i].Trim() + ")" + declarationTrailing);
												}
												else
													lines.Insert(insertIndex, parameterIndent + _g3764._g3773 + parameters[i].Trim() + ",");
											}
										}
										else
										{
											// The first parameter and its comma stay on the
											// original row, and the loop starts at the second
											// item.
											line = line.Substring(0, parenIndex + 1) + parameters[0].Trim() + ",";
											for (int i = 1;i < parameters.Length;i++)
											{
												insertIndex++;
												if (i == parameters.Length - 1)
												{
													if (BreakMethodDeclarationsClosingParenthesisOnNewLine)
													{
														lines.Insert(insertIndex, parameterIndent + _g3764._g3773 + parameters[i].Trim());
														insertIndex++;
														if (BreakMethodDeclarationsIndentClosingParenthesis)
															lines.Insert(insertIndex, parameterIndent + _g3764._g3773 + ")" + declarationTrailing);
														else
															lines.Insert(insertIndex, parameterIndent + ")" + declarationTrailing);
													}
													else
														lines.Insert(insertIndex, parameterIndent + _g3764._g3773 + parameters[i].Trim() + ")" + declarationTrailing);
												}
												else
													lines.Insert(insertIndex, parameterIndent + _g3764._g3773 + parameters[i].Trim() + ",");
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if (BreakMethodCalls)
			{
				bool callLongEnough = line.Length >= BreakMethodCallsMinimumLineLength;
				if (BreakMethodCallsRequireBothConditions == false || callLongEnough)
				{
					int callParenIndex = -1;
					while ((callParenIndex = ElvaLin_g3076._g3122(line, '(', callParenIndex + 1)) > -1)
					{
						if (App._g83)
							return;
						insertIndex = lineIndex;
						int callCloseIndex = ElvaLin_g181._g189(line, callParenIndex);
						if (callCloseIndex > -1)
						{
							string argumentText = ElvaLin_g181._g187(line, callParenIndex, callCloseIndex);
							if (argumentText.Length > 0)
							{
								// The same splitting as the declaration pass, but it proceeds only
								// when the first item is not judged a parameter declaration.
								string[] arguments = ElvaLin_g3076.ElvaLin_g3121(argumentText, ',', false);
								if (IsParameterDeclaration(arguments[0]) == false)
								{
									// The thresholds work as in the declaration pass, using the
									// MethodCalls settings.
									if ((BreakMethodCallsRequireBothConditions && callLongEnough && arguments.Length >= BreakMethodCallsMinimumItems) || (BreakMethodCallsRequireBothConditions == false && arguments.Length > 1 && (callLongEnough || arguments.Length >= BreakMethodCallsMinimumItems)))
									{
										string argumentIndent = ElvaLin_g3076._g3094(line);
										string callTrailing = line.Substring(callCloseIndex + 1);
										if (BreakMethodCallsFirstItemOnNewLine)
										{
											line = line.Substring(0, callParenIndex + 1);
											for (int i = 0;i < arguments.Length;i++)
											{
												insertIndex++;
												if (i == arguments.Length - 1)
												{
													if (BreakMethodCallsClosingParenthesisOnNewLine)
													{
														lines.Insert(insertIndex, argumentIndent + _g3764._g3773 + arguments[i].Trim());
														insertIndex++;
														if (BreakMethodCallsIndentClosingParenthesis)
															lines.Insert(insertIndex, argumentIndent + _g3764._g3773 + ")" + callTrailing);
														else
															lines.Insert(insertIndex, argumentIndent + ")" + callTrailing);
													}
													else
														lines.Insert(insertIndex, argumentIndent + _g3764._g3773 + arguments[i].Trim() + ")" + callTrailing);
												}
												else
													lines.Insert(insertIndex, argumentIndent + _g3764._g3773 + arguments[i].Trim() + ",");
											}
										}
										else
										{
											// The first argument stays on the original row, and
											// each later argument gets its own indented row.
											line = line.Substring(0, callParenIndex + 1) + arguments[0].Trim() + ",";
											for (int i = 1;i < arguments.Length;i++)
											{
												insertIndex++;
												if (i == arguments.Length - 1)
												{
													if (BreakMethodCallsClosingParenthesisOnNewLine)
													{
														lines.Insert(insertIndex, argumentIndent + _g3764._g3773 + arguments[i].Trim());
														insertIndex++;
														if (BreakMethodCallsIndentClosingParenthesis)
															lines.Insert(insertIndex, argumentIndent + _g3764._g3773 + ")" + callTrailing);
														else
															lines.Insert(insertIndex, argumentIndent + ")" + callTrailing);
													}
													else
														lines.Insert(insertIndex, argumentIndent + _g3764._g3773 + arguments[i].Trim() + ")" + callTrailing);
												}
												else
													lines.Insert(insertIndex, argumentIndent + _g3764._g3773 + arguments[i].Trim() + ",");
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			// The length is checked once, before any split, so later splits are not re-tested
			// against the minimum.
			if (BreakStringConcatenation && line.Length >= BreakStringConcatenationMinimumLineLength)
			{
				char concatOperator;
				// App._g39 selects '&' as the concatenation operator; otherwise '+' is used.
				if (App._g39)
					concatOperator = '&';
				else
					concatOperator = '+';
				int concatIndex = 0;
				// The loop condition is > 0, so an operator at index 0 stops the scan.
				while ((concatIndex = ElvaLin_g3076._g3122(line, concatOperator, concatIndex + 1)) > 0)
				{
					if (App._g83)
						return;
					if (concatIndex + 1 >= line.Length)
						break;
					// A split happens only when ElvaLin_g3076._g3138 at the position after the
					// operator yields a double quote.
					if (ElvaLin_g3076._g3138(line, concatIndex + 1) == '\"')
					{
						string remainder;
						if (BreakStringConcatenationWithOperatorAtStart)
						{
							remainder = line.Substring(concatIndex);
							line = line.Substring(0, concatIndex).TrimEnd(new char[] {});
							// In this mode, App._g39 also appends " _" to the row ending before
							// the moved operator.
							if (App._g39)
								line = line + " _";
						}
						else
						{
							remainder = line.Substring(concatIndex + 1).TrimStart(new char[] {});
							line = line.Substring(0, concatIndex + 1);
						}
						string concatIndent = ElvaLin_g3076._g3094(line);
						// The continuation is joined into line with "\r\n" rather than inserted
						// into lines, so it stays in the same list entry.
						line = line + "\r\n" + ElvaLin_g3076._g3149(concatIndent + _g3764._g3773 + remainder);
						// This moves the scan to the operator just handled, which is shifted past
						// the "\r\n" in operator-at-start mode, so the next search resumes after
						// it.
						concatIndex = line.IndexOf(concatOperator, concatIndex);
					}
				}
			}
		}
		/// <summary>
		/// With App._g39, the test is only whether _g3053 finds " As ". Otherwise the name found by
		/// _g2363 must be non-empty, shorter than the item and equal to the _g2362 result. The text
		/// before it, trimmed of any array and generic suffix, must then satisfy ElvaLin_g2361.
		/// </summary>
		private static bool IsParameterDeclaration(string item)
		{
			if (App._g39)
				return _g3044._g3053(item, " As ") > -1;
			else
			{
				string name = ElvaLin_g2356._g2363(item, -1);
				if (name.Length > 0 && name.Length < item.Length && name == ElvaLin_g2356._g2362(item, -1))
				{
					int nameIndex = _g3044._g3055(item, name);
					string typePart = item.Substring(0, nameIndex).TrimEnd(new char[] {});
					// With App._g40, trailing '*', '&' and spaces are also trimmed from the type
					// text.
					if (App._g40)
						typePart = typePart.TrimEnd(new char[] {'*', '&', ' '});
					// The ']' cut runs before the '>' cut, so once an array suffix is removed, a
					// generic argument list left at the new end can still be removed.
					if (_g3044._g3047(typePart, ']'))
					{
						int bracketStart = ElvaLin_g181._g199(typePart, typePart.Length - 1);
						// A start position of 0 or less leaves the type text unchanged.
						if (bracketStart > 0)
							typePart = typePart.Substring(0, bracketStart).TrimEnd(new char[] {});
					}
					if (_g3044._g3047(typePart, '>'))
					{
						int genericStart = ElvaLin_g181._g212(typePart, typePart.Length - 1);
						if (genericStart > 0)
							typePart = typePart.Substring(0, genericStart).TrimEnd(new char[] {});
					}
					return ElvaLin_g2356.ElvaLin_g2361(typePart);
				}
				else
					return false;
			}
		}
	}
}
