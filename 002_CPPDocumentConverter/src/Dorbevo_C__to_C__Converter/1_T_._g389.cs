/*
 * Runs a line-by-line cleanup pass over C++ source text and returns the rewritten text as one
 * string joined with CRLF. _g434 loads the code into a mutable list and walks it with an index.
 * Steps may insert lines after the current one or overwrite later entries with the literal
 * "ignore", which the loop then skips, so the list also serves as a work queue. Each kept line
 * goes through a fixed order of text rewrites, and later steps depend on spacing set by earlier
 * ones. _g433 retires the rest of a list up to an end marker, and _g435 moves array brackets out
 * of a parenthesised declarator.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Dorbevo_C__to_C__Converter
{
	public static partial class _g389
	{
		/// <summary>
		/// Overwrites each entry after startIndex with "ignore" until a line matches the end-marker
		/// text, then inserts warning lines below that marker line, which itself is kept; if no
		/// marker is found, every remaining entry becomes "ignore" and no warning is added.
		/// </summary>
		private static void _g433(string statement, List<string> lines, int startIndex)
		{
			for (int i = startIndex + 1; i < lines.Count; i++)
			{
				// Trailing '\r' and zero-width spaces are trimmed first so a marker line taken
				// from CRLF text can still match.
				if (_g2979._g2987(lines[i].TrimEnd('\r', '\u200B'), "Dorbevo Process Only End"))
				{
					_g2578._g2603(lines, i + 1, _g2577.Warning, "Statement interrupted by a preprocessor statement:");
					// The four notes go at consecutive positions after i + 1, so they stay in
					// order beneath the warning.
					lines.Insert(i + 2, _g127._g129 + "The original statement from the file starts with:");
					lines.Insert(i + 3, _g127._g129 + _g3767._g3779 + statement.TrimStart());
					lines.Insert(i + 4, _g127._g129 + "Preprocessor-interrupted statements cannot be handled by this converter.");
					lines.Insert(i + 5, _g127._g129 + "The remainder of the header file is ignored.");

					return;
				}

				lines[i] = "ignore";
			}
		}

		/// <summary>
		/// Returns the converted text, or an empty string as soon as App._g73 is set; that flag is
		/// checked before each line and inside every inner scanning loop. A line that throws does
		/// not stop the pass: the catch appends a task note and App._g15, and the loop moves on to
		/// the next index. fileName is used only for debug logging.
		/// </summary>
		internal static string _g434(string code, string fileName)
		{
			int startTicks = Environment.TickCount;

			// A List is used because later steps insert lines past the current index and mark
			// entries as "ignore".
			var input = new List<string>(ElvaLin_g3001._g3027(code));
			// Set when a block-opening enum header is kept rather than flattened. It is cleared at
			// the next line that is only "}" or "};". While it is set, enum flattening and the
			// operator [] rewrite are skipped.
			bool insideEnum = false;
			StringBuilder result = new StringBuilder();
			string line = "";
			// Holds the comment split off the current line; it is appended after the line at the
			// end of the iteration and then reset.
			string trailingComment = "";
			// Starts at -1 because the loop increments before reading. The while test reads
			// input.Count on every pass, so lines inserted during the pass are still visited.
			int lineIndex = -1;
			bool debugging = _g1189._g1205;

			while (lineIndex < input.Count - 1)
			{
				if (App._g73)
					return "";

				_g2578._g2593();

				try
				{
					lineIndex++;
					// A copy is passed by ref to _g1040._g1067, so that call can move its own
					// cursor without changing lineIndex.
					int currentIndex = lineIndex;
					line = input[lineIndex].TrimEnd('\r');
					// Entries retired by earlier steps are dropped entirely, not emitted as blank
					// lines.
					if (line == "ignore")
						continue;

					if (debugging)
						_g1189._g1207(line, "CleanupPassTwo", fileName, false);

					// Blank lines, and lines matched by ElvaLin_g3031 against _g127._g129 from
					// position 0, bypass every rewrite and go straight to the append step.
					if (line.Trim().Length != 0 && !ElvaLin_g3001.ElvaLin_g3031(line, 0, _g127._g129, true, true, true))
					{
						trailingComment = "";
						// Splits off the trailing comment so the rewrites see only code; the
						// comment is re-attached after the line.
						_g127.ElvaLin_g136(ref line, out trailingComment);

						// A line holding only "{" is appended unchanged, as is a closing "}" or
						// "};".
						if (line.Trim() != "{")
						{
							if (line.Trim() == "}" || line.Trim() == "};")
							{
								if (insideEnum)
									insideEnum = false;
							}
							else
							{
								App.ElvaLin_g16(line);

								// Indexing [0] depends on the earlier Trim().Length check having
								// excluded blank lines.
								if (line.TrimStart()[0] == '#')
								{
									// A lone "#" is dropped, but any comment it carried is first
									// emitted on its own line. Other lines starting with '#' are
									// appended unchanged.
									if (line.Trim() == "#")
									{
										if (trailingComment.Length > 0)
										{
											result.Append("\r\n" + _g127._g129 + trailingComment);
											trailingComment = "";
										}

										continue; // just remove these from C++
									}
								}
								else
								{
									line = ElvaLin_g3001._g3048(line, "##", "", true, true, true);

									// Each newer-language construct found is reported through
									// _g2578.ElvaLin_g2601 with a _g365 value; some are also
									// rewritten, as "if constexpr(" becomes "if (" here.
									if (ElvaLin_g3001._g3055(line, "if constexpr", 0, true) > -1)
									{
										_g2578.ElvaLin_g2601(_g365.IfConstexpr);
										line = ElvaLin_g3001._g3049(line, "if constexpr(", "if (", false, true);
									}

									if (ElvaLin_g3001._g3054(line, "<=>", 0, false, true) > -1)
										_g2578.ElvaLin_g2601(_g365.SpaceshipOperator);

									// Module declarations, exported using lines and a lone
									// "export" line are dropped. Exported class declarations
									// ending in ';' and exported namespaces keep their content
									// without the export word.
									if (ElvaLin_g3001.ElvaLin_g3031(line, 0, "export module ", true, true, true))
										continue;

									if (ElvaLin_g3001.ElvaLin_g3031(line, 0, "export using ", true, true, true))
										continue;

									if (ElvaLin_g3001.ElvaLin_g3031(line, 0, "export class ", true, true, true) && _g2979._g2984(line, ';'))
										line = ElvaLin_g3001._g3049(line, "export class ", "class ", false, true);

									if (ElvaLin_g3001.ElvaLin_g3031(line, 0, "export namespace ", true, true, true))
										line = ElvaLin_g3001._g3049(line, "export ", "", false, true);

									if (line.TrimStart() == "export")
										continue;

									// A line using co_await, co_return or co_yield goes only
									// through _g127._g138 and is reported. The else branch holds
									// every remaining rewrite, so none of those apply to such a
									// line.
									if (ElvaLin_g3001._g3055(line, "co_await", 0, true) > -1 || ElvaLin_g3001._g3055(line, "co_return", 0, true) > -1 || ElvaLin_g3001._g3055(line, "co_yield", 0, true) > -1)
									{
										line = _g127._g138(line);
										_g2578.ElvaLin_g2601(_g365.CPlus20Coroutines);
									}
									else
									{
										if (ElvaLin_g3001.ElvaLin_g3031(line, 0, "(void)", true, true, true))
											line = ElvaLin_g3001._g3023(line) + line.TrimStart().Substring("(void)".Length);

										if (ElvaLin_g3001.ElvaLin_g3031(line, 0, "using namespace ", true, true, true))
										{
											// Strips trailing ';' and spaces from the name, so
											// "using namespace std;" gives "std", which sets
											// ElvaLin_g396.
											string ns = line.TrimStart().Substring("using namespace ".Length).TrimEnd(new[] {';', ' '});

											if (ns == "std")
												ElvaLin_g396 = true;

											// using directives for Platform and for the five
											// listed qualified namespaces are dropped; any other
											// using line continues through the rewrites.
											if (ns == "Platform")
												continue;

											if (ns.IndexOf(':') > -1)
											{
												if (ns == "Windows::Foundation" || ns == "Windows::Foundation::Collections" || ns == "Windows::Foundation::Metadata" || ns == "Windows::UI::Xaml::Data" || ns == "Windows::UI::Xaml::Interop")
													continue;
											}
										}

										// Computed once and reused by the declaration checks
										// below; blockStartIndex is the index reported by
										// ElvaLin_g1081.
										bool opensBlock = ElvaLin_g1076.ElvaLin_g1081(line, input, lineIndex, out int blockStartIndex);

										// For a block-opening line accepted by _g607.ElvaLin_g666:
										// if it contains _g1127._g1134 or _g1127._g1172, only the
										// _g1127._g1143 word and its space are removed. Otherwise
										// the block's opening and closing lines are retired and
										// this line is dropped, leaving only the body. If no block
										// end is found, nothing is retired and the line falls
										// through.
										if (opensBlock && _g607.ElvaLin_g666(line))
										{
											if (ElvaLin_g3001._g3055(line, _g1127._g1134, 0, true) > -1 || ElvaLin_g3001._g3055(line, _g1127._g1172, 0, true) > -1)
											{
												line = ElvaLin_g3001._g3049(line, _g1127._g1143 + " ", "", false, true);
											}
											else
											{
												int blockEndIndex = ElvaLin_g1076._g1082(input, blockStartIndex);

												if (blockEndIndex > -1)
												{
													input[blockStartIndex] = "ignore";
													input[blockEndIndex] = "ignore";
													continue;
												}
											}
										}

										if (!insideEnum)
										{
											if (opensBlock && _g607._g619(line))
											{
												// Flattening requires Options._g807._g809 to be set,
												// the _g2389._g2399 result from position 0 to match
												// the trimmed line's length, and a closing line
												// ending in ';'. Each enumerator then becomes a
												// constexpr int line inserted after the closing
												// line, and the header, body and closing lines are
												// all retired.
												if (Options._g807._g809 && _g2389._g2399(line.Trim(), 0).Length == line.Trim().Length && ElvaLin_g1076.ElvaLin_g1081(line, input, lineIndex, out int enumStartIndex))
												{
													int enumEndIndex = ElvaLin_g1076._g1082(input, enumStartIndex);

													if (enumEndIndex > -1 && _g2979._g2984(input[enumEndIndex].TrimEnd(), ';'))
													{
														// An explicit "= x" resets lastValue to x. Each
														// enumerator without an initializer gets
														// _g2653._g2692 applied to the previous value,
														// starting from "-1".
														string lastValue = "-1";
														// Every insertion lands below enumEndIndex, so
														// indexes j up to enumEndIndex stay valid.
														// insertedCount places each new line after the
														// previous one, which keeps source order.
														int insertedCount = 0;

														for (int j = enumStartIndex + 1; j < enumEndIndex; j++)
														{
															string element = input[j].Trim();

															if (element.Length != 0)
															{
																// Lines matched against _g127._g130 are moved
																// unchanged below the constants, with the header's
																// _g3023 prefix.
																if (ElvaLin_g3001.ElvaLin_g3031(element, 0, _g127._g130, true, true, true))
																{
																	insertedCount++;
																	input.Insert(enumEndIndex + insertedCount, ElvaLin_g3001._g3023(line) + element);
																	input[j] = "ignore";
																}
																else
																{
																	_g127.ElvaLin_g136(ref element, out string elementComment);
																	// Several enumerators on one line are split on ','.
																	// The line's comment is attached only to the first
																	// declaration made from it.
																	string[] elements = ElvaLin_g3001.ElvaLin_g3051(element, ',', false);

																	for (int k = 0; k < elements.Length; k++)
																	{
																		if (elements[k].Trim().Length != 0)
																		{
																			string value = elements[k].Trim().TrimEnd(',');

																			insertedCount++;

																			string declaration;
																			int equalsPos = value.IndexOf('=');

																			// For example, "A = 5, B" gives "constexpr int A =
																			// 5;" and then "constexpr int B = " followed by
																			// _g2653._g2692("5") and ";".
																			if (equalsPos > -1)
																			{
																				lastValue = value.Substring(equalsPos + 1).Trim();
																				declaration = ElvaLin_g3001._g3023(line) + "constexpr int " + value + ";";
																			}
																			else
																			{
																				lastValue = _g2653._g2692(lastValue);
																				declaration = ElvaLin_g3001._g3023(line) + "constexpr int " + value + " = " + lastValue + ";";
																			}

																			if (elementComment.Length > 0)
																			{
																				declaration = declaration + " //" + elementComment;
																				elementComment = "";
																			}

																			input.Insert(enumEndIndex + insertedCount, declaration);
																		}
																	}

																	input[j] = "ignore";
																}
															}
														}

														input[enumEndIndex] = "ignore";
														input[enumStartIndex] = "ignore";
														continue;
													}
												}

												// Reached when flattening is off or does not apply;
												// the enum is kept, and the flag holds until its
												// closing brace.
												insideEnum = true;
											}
										}

										_g453(ref line);
										ElvaLin_g441(ref line);

										// The '_' test skips these replacement calls for lines
										// that cannot contain the double-underscore keywords.
										if (line.IndexOf('_') > -1)
										{
											line = ElvaLin_g3001._g3049(line, "__try", "try", true, true);
											line = ElvaLin_g3001._g3049(line, "__finally", "finally", true, true);
											line = ElvaLin_g3001._g3049(line, "__typeof", "typeof", true, true);
											line = ElvaLin_g3001._g3049(line, "__inline", "inline", true, true);
											line = ElvaLin_g3001._g3049(line, "__forceinline", "forceinline", true, true);
										}

										_g475.ElvaLin_g506(ref line);
										_g450(ref line, '*');
										_g450(ref line, '&');
										_g457(ref line);
										ElvaLin_g456(ref line);

										if (line.IndexOf(':') > -1)
										{
											// npos constants become -1; each std:: form is
											// replaced before its bare form.
											line = ElvaLin_g3001._g3049(line, "std::string::npos", "-1", true, true);
											line = ElvaLin_g3001._g3049(line, "string::npos", "-1", true, true);
											line = ElvaLin_g3001._g3049(line, "std::wstring::npos", "-1", true, true);
											line = ElvaLin_g3001._g3049(line, "wstring::npos", "-1", true, true);
											line = ElvaLin_g3001._g3049(line, "std::u16string::npos", "-1", true, true);
											line = ElvaLin_g3001._g3049(line, "u16string::npos", "-1", true, true);
										}

										_g455(ref line);

										// Any helper above may have set the line to "ignore",
										// which drops it.
										if (line == "ignore")
											continue;

										// BEGIN_INTERFACE and END_INTERFACE lines go only through
										// _g127._g138; the else branch holds all later rewrites.
										if (line.IndexOf('_') > -1 && (line.Trim() == "BEGIN_INTERFACE" || line.Trim() == "END_INTERFACE"))
										{
											line = _g127._g138(line);
										}
										else
										{
											// Sized type names map to built-in types, for example
											// int64 to long long and uint16 to unsigned short.
											line = ElvaLin_g3001._g3049(line, "int8", "signed char", true, true);
											line = ElvaLin_g3001._g3049(line, "int16", "short", true, true);
											line = ElvaLin_g3001._g3049(line, "int32", "int", true, true);
											line = ElvaLin_g3001._g3049(line, "int64", "long long", true, true);
											line = ElvaLin_g3001._g3049(line, "char16", "wchar_t", true, true);
											line = ElvaLin_g3001._g3049(line, "float32", "float", true, true);
											line = ElvaLin_g3001._g3049(line, "float64", "double", true, true);
											line = ElvaLin_g3001._g3049(line, "uint8", "unsigned char", true, true);
											line = ElvaLin_g3001._g3049(line, "uint16", "unsigned short", true, true);
											line = ElvaLin_g3001._g3049(line, "uint32", "unsigned int", true, true);
											line = ElvaLin_g3001._g3049(line, "uint64", "unsigned long long", true, true);
											line = ElvaLin_g3001._g3049(line, "std::float16_t", "float", true, true);
											line = ElvaLin_g3001._g3049(line, "std::float32_t", "float", true, true);
											line = ElvaLin_g3001._g3049(line, "std::float64_t", "double", true, true);
											line = ElvaLin_g3001._g3049(line, "std::float128_t", "float", true, true);
											line = ElvaLin_g3001._g3049(line, "std::bfloat16_t", "float", true, true);
											// Closes the gap in "optional <" so later matching
											// sees "optional<".
											line = line.Replace("optional <", "optional<");

											_g454(ref line);
											_g435(ref line);
											ElvaLin_g451(ref line);
											_g462(ref line);
											_g463(ref line);
											ElvaLin_g461(ref line);
											ElvaLin_g436(ref line);
											_g464(ref line);

											if (line.IndexOf(':') > -1)
												line = ElvaLin_g3001._g3049(line, "System::Void", "void", true, true);

											if (line.Trim() == "main()")
												line = ElvaLin_g3001._g3023(line) + "int main()";

											if (line.IndexOf('(') > -1)
											{
												// The compact form is compared with spaceless texts
												// such as "elseif(1)"; a match is rebuilt with the
												// line's _g3023 prefix, so "while(1)" becomes "while
												// (true)".
												string compactLine = _g2979._g2980(line);

												if (compactLine == "if(1)")
												{
													line = ElvaLin_g3001._g3023(line) + "if (true)";
												}
												else if (compactLine == "if(0)")
												{
													line = ElvaLin_g3001._g3023(line) + "if (false)";
												}
												else if (compactLine == "elseif(1)")
												{
													line = ElvaLin_g3001._g3023(line) + "else if (true)";
												}
												else if (compactLine == "elseif(0)")
												{
													line = ElvaLin_g3001._g3023(line) + "else if (false)";
												}
												else if (compactLine == "while(1)")
												{
													line = ElvaLin_g3001._g3023(line) + "while (true)";
												}
												else if (compactLine == "while(0)")
												{
													line = ElvaLin_g3001._g3023(line) + "while (false)";
												}
											}

											_g1040._g1067(ref line, input, ref currentIndex);
											_g442(ref line, ref trailingComment);
											// _g442 may change trailingComment and _g443 writes to
											// result directly; the "ignore" check then drops a
											// line that either call has retired.
											_g443(ref line, result);

											if (line == "ignore")
												continue;

											if (ElvaLin_g3001._g3055(line, "typedef", 0, true) > -1)
											{
												line = ElvaLin_g3001._g3049(line, "_CRT_ALIGN(16) ", "", false, true);
												line = ElvaLin_g3001._g3049(line, "_CRT_ALIGN(8) ", "", false, true);
											}

											// _g439 runs only while App.ElvaLin_g36 is false.
											if (!App.ElvaLin_g36)
												_g439(ref line);

											if (ElvaLin_g3001._g3055(line, "static_assert(", 0, true) > -1 || ElvaLin_g3001._g3055(line, "static_assert (", 0, true) > -1)
											{
												line = _g127._g138(line);
												_g2578.ElvaLin_g2601(_g365.StaticAssert);
											}

											int constexprVirtual = ElvaLin_g3001._g3055(line, "constexpr virtual", 0, true);

											if (constexprVirtual > -1)
											{
												// Deletes "constexpr " at the match and leaves
												// "virtual".
												line = line.Remove(constexprVirtual, "constexpr ".Length);
												_g2578.ElvaLin_g2601(_g365.ConstexprVirtual);
											}

											if (ElvaLin_g3001._g3055(line, "inline namespace ", 0, true) > -1)
											{
												_g1040.ElvaLin_g1056(ref line, input, lineIndex);
												_g2578.ElvaLin_g2601(_g365.InlineNamespaces);
											}

											if (line.Trim() == "if consteval")
											{
												line = _g127._g138(line);
												_g2578.ElvaLin_g2601(_g365.IfConsteval);
											}

											int alignasPos = ElvaLin_g3001._g3055(line, "alignas(", 0, true);

											if (alignasPos > -1)
											{
												// For "alignas(16) int x;": alignasPos 0, argsPos 7,
												// and lastParen 10 from _g165._g173. Removing 11
												// characters leaves " int x;". Nothing is removed if
												// no closing parenthesis is found.
												int argsPos = line.IndexOf('(', alignasPos);
												int lastParen = _g165._g173(line, argsPos);

												if (lastParen > -1)
												{
													line = line.Remove(alignasPos, 1 + lastParen - alignasPos);
													_g2578.ElvaLin_g2601(_g365.AlignAs);
												}
											}

											int alignofPos = ElvaLin_g3001._g3055(line, "alignof(", 0, true);

											if (alignofPos > -1)
											{
												// alignof is only reported, not rewritten, and only
												// when its closing parenthesis is found.
												int argsPos = line.IndexOf('(', alignofPos);
												int lastParen = _g165._g173(line, argsPos);

												if (lastParen > -1)
													_g2578.ElvaLin_g2601(_g365.AlignOf);
											}

											// Normalises spacing around "=&", "->" and "::" before
											// the scope scan below.
											line = ElvaLin_g3001._g3048(line, " =& ", " = &", true, false, true);
											line = ElvaLin_g3001._g3048(line, " =&", " = &", true, false, true);
											line = ElvaLin_g3001._g3048(line, "-> ", "->", true, false, true);
											line = ElvaLin_g3001._g3048(line, " ->", "->", true, false, true);
											line = ElvaLin_g3001._g3048(line, ":: ", "::", true, false, true);

											// Each "::" is judged by what precedes it. It is
											// marked as global when it sits at position 0, follows
											// a match of ElvaLin_g2461._g2498 or ._g2497, follows
											// a ')' whose matching '(' is not after a _g2392
											// character, digit or '>', or follows another
											// character failing _g2392 and not a digit, '_', '>'
											// or ']'.
											int scopePos = -1;

											while ((scopePos = ElvaLin_g3001._g3054(line, "::", scopePos + 1, false, true)) > -1)
											{
												if (App._g73)
													return "";

												bool flagLacking = false;
												bool flagSpaced = false;

												if (scopePos == 0)
												{
													flagLacking = true;
												}
												else if (ElvaLin_g3001._g3032(line, scopePos - 1, ElvaLin_g2461._g2498, true, false, true))
												{
													flagLacking = true;
												}
												else if (ElvaLin_g3001._g3032(line, scopePos - 1, ElvaLin_g2461._g2497, true, false, true))
												{
													flagLacking = true;
												}
												else
												{
													char previous = ElvaLin_g3001._g3072(line, scopePos - 1);

													if (!_g2389._g2392(previous) && !char.IsDigit(previous))
													{
														if (previous == ')')
														{
															int closeParen = line.LastIndexOf(')', scopePos - 1);
															int parenBack = _g165._g178(line, closeParen);

															if (parenBack > -1)
															{
																if (parenBack > 0)
																{
																	char c = ElvaLin_g3001._g3072(line, parenBack - 1);

																	if (!_g2389._g2392(c) && !char.IsDigit(c) && c != '>')
																		flagLacking = true;
																}
															}
														}
														else if (previous != '_' && previous != '>' && previous != ']')
														{
															flagLacking = true;
														}
													}
													else if (char.IsWhiteSpace(line[scopePos - 1]))
													{
														flagSpaced = true;
													}
												}

												if (flagLacking)
												{
													// The two characters at scopePos are replaced by the
													// global-scope prefix text.
													line = _g2979.ElvaLin_g2981(line, scopePos, 2, "DorbevoGlobalScope.");
												}
												else if (flagSpaced)
												{
													line = line.Remove(scopePos - 1, 1);
												}
											}

											if (line.IndexOf(':') > -1)
											{
												line = ElvaLin_g3001._g3048(line, ":: ~", "::~", true, false, true);
												line = ElvaLin_g3001._g3048(line, "::~ ", "::~", true, false, true);
											}

											_g459(ref line);

											line = ElvaLin_g3001._g3048(line, "!!", "", true, true, true);
											line = ElvaLin_g3001._g3049(line, _g1127._g1183 + "~", _g1127._g1183 + " ~", false, true);

											if (ElvaLin_g3001._g3055(line, "using enum", 0, true) > -1)
											{
												_g2578.ElvaLin_g2601(_g365.UsingEnum);
												line = _g127._g138(line);
											}
											else
											{
												// A block-opening typedef that _g607._g648 does not
												// count as a type definition is tested by four
												// predicates in order, and only the first match
												// counts. flag1 picks _g1127._g1134, flag2 picks
												// _g1127._g1172, flag4 picks ElvaLin_g1141 and flag3
												// picks "union"; _g3455._g3458 then rewrites the
												// typedef using the following lines.
												bool isTypeDefinition = opensBlock && _g607._g648(line, "", true);

												if (opensBlock && !isTypeDefinition && ElvaLin_g3001.ElvaLin_g3031(line, 0, "typedef", true, false, true))
												{
													bool flag1 = _g607._g643(line);
													bool flag2 = !flag1 && _g607._g644(line);
													bool flag3 = !flag1 && !flag2 && _g607._g647(line);
													bool flag4 = !flag1 && !flag2 && !flag3 && _g607._g619(line);

													if (flag1 || flag2 || flag3 || flag4)
													{
														string type = flag1 ? _g1127._g1134
															: (flag2 ? _g1127._g1172
															   : (flag4 ? _g1127.ElvaLin_g1141
															   : "union"));

														_g3455._g3458(ref line, input, lineIndex, type);
													}
												}

												if (_g2979._g2990(line, _g1127._g1159) > -1)
												{
													// A space is inserted between _g1127._g1159 and each
													// character in _g399; the scan below searches only
													// for the spaced "operator []".
													foreach (char ch in _g399)
														line = ElvaLin_g3001._g3048(line, _g1127._g1159 + ch, _g1127._g1159 + " " + ch, true, false, true);

													if (!isTypeDefinition && !insideEnum)
													{
														int operatorPos = -1;

														// Explicit calls "operator [](args)" become
														// indexing: with '\0' before the match, the call
														// becomes "this[args]". After "->", "." or "::", the
														// text from that token through the closing ')'
														// becomes "[args]", so "p->operator [](i)" becomes
														// "p[i]". Any other preceding character leaves the
														// text alone.
														while ((operatorPos = ElvaLin_g3001._g3054(line, "operator []", operatorPos + 1, false, true)) > 0)
														{
															if (App._g73)
																return "";

															char before = ElvaLin_g3001._g3072(line, operatorPos - 1);

															if (before != '\0' && before != '.' && before != '>' && before != ':')
																continue;

															int pos2 = line.IndexOf(']', operatorPos);

															// Only a '(' directly after the ']' counts.
															if (pos2 < line.Length - 1 && ElvaLin_g3001._g3070(line, pos2 + 1) == '(')
															{
																int pos3 = line.IndexOf('(', pos2 + 1);
																int pos4 = _g165._g173(line, pos3);

																if (pos4 > -1)
																{
																	string arguments = _g165.ElvaLin_g171(line, pos3, pos4);

																	if (before == '\0')
																	{
																		line = _g2979.ElvaLin_g2981(line, operatorPos, 1 + pos4 - operatorPos, "this[" + arguments + "]");
																	}
																	else if (before == '>')
																	{
																		int startp2 = _g2979._g2992(line, "->", operatorPos);

																		if (startp2 > -1)
																		{
																			line = _g2979.ElvaLin_g2981(line, startp2, 1 + pos4 - startp2, "[" + arguments + "]");
																		}
																	}
																	else if (before == '.')
																	{
																		int startp2 = line.LastIndexOf('.', operatorPos);
																		line = _g2979.ElvaLin_g2981(line, startp2, 1 + pos4 - startp2, "[" + arguments + "]");
																	}
																	else if (before == ':')
																	{
																		int startp2 = _g2979._g2992(line, "::", operatorPos);

																		if (startp2 > -1)
																		{
																			line = _g2979.ElvaLin_g2981(line, startp2, 1 + pos4 - startp2, "[" + arguments + "]");
																		}
																	}
																}
															}
														}
													}
												}

												if (line.IndexOf(']') > -1)
												{
													line = ElvaLin_g3001._g3048(line, "] ()", "]()", true, false, true);
													int bracketPos = -1;

													// The "()" after a ']' is removed when the character
													// before the ']' is not ']' and the next character
													// exists and is not '-', so "x[i]()" becomes "x[i]".
													// "]()->" is kept, and so is "]()" at the end of the
													// line.
													while ((bracketPos = ElvaLin_g3001._g3054(line, "]()", bracketPos + 1, false, true)) > -1)
													{
														if (App._g73)
															return "";

														int afterPos = bracketPos + "]()".Length;

														if (ElvaLin_g3001._g3072(line, bracketPos - 1) != ']' && afterPos < line.Length && ElvaLin_g3001._g3070(line, afterPos) != '-')
															line = line.Remove(bracketPos + 1, "()".Length);
													}
												}

												// Inside each <...> pair found by _g165._g195 that
												// contains " const", arguments ending in " const"
												// lose it and are rejoined with ", ". For example,
												// "map<int const, T>" becomes "map<int, T>". A '<'
												// without a matching '>' ends the scan.
												int anglePos = -1;

												while ((anglePos = ElvaLin_g3001._g3054(line, '<', anglePos + 1)) > -1)
												{
													if (App._g73)
														return "";

													int closeAngle = _g165._g195(line, anglePos);

													if (closeAngle == -1)
														break;

													int constPos = _g2979._g2990(line, " const", anglePos);

													if (constPos > -1 && constPos < closeAngle)
													{
														string[] items = ElvaLin_g3001.ElvaLin_g3051(_g165._g170(line, anglePos, closeAngle), ',', false);
														string str = "";

														for (int n = 0; n < items.Length; n++)
														{
															if (n > 0)
																str += ", ";

															string item = items[n].Trim();

															if (_g2979._g2987(item, " const"))
																item = item.Substring(0, item.Length - " const".Length);

															str += item;
														}

														line = _g2979.ElvaLin_g2981(line, anglePos + 1, closeAngle - anglePos - 1, str);
													}
												}
											}
										}
									}
								}
							}
						}
					}

					// Every line that reaches here, rewritten or not, is joined with CRLF, and the
					// first line gets no leading separator.
					_g2578._g2594(result);

					if (result.Length == 0)
						result.Append(line);
					else
						result.Append("\r\n" + line);

					if (trailingComment.Length > 0)
					{
						// The comment split off at the start is re-attached after a space, with
						// the _g127._g129 prefix.
						result.Append(" " + _g127._g129 + trailingComment);
						trailingComment = "";
					}
				}
				catch
				{
					// A failing line gets a task note followed by App._g15; the partial text in
					// line is not appended.
					_g2578._g2602(result, _g2577.Task, "The following line could not be converted:");
					result.Append("\r\n" + App._g15);
				}
			}

			if (debugging)
				_g1189.ElvaLin_g1206(fileName, Environment.TickCount - startTicks, "CP2");

			return result.ToString();
		}

		/// <summary>
		/// Handles a declarator written as "(name)[dims]" or "(*name)[dims]" and removes its
		/// parentheses and any '*' or '&amp;' after the '('. It acts only when ']' is followed by
		/// ';', '=', ',', ')' or the end of the line, and _g2389._g2394 accepts the type before the
		/// '('. For example, "(&amp;a)[4]" in a parameter becomes "a[4]".
		/// </summary>
		private static void _g435(ref string line)
		{
			line = ElvaLin_g3001._g3048(line, ") [", ")[", true, false, true);
			int pos = -1;

			while ((pos = ElvaLin_g3001._g3054(line, ")[", pos + 1, false, true)) > -1)
			{
				if (App._g73)
					return;

				int openParen = _g165._g178(line, pos);

				if (openParen > -1)
				{
					char afterParen = ElvaLin_g3001._g3070(line, openParen + 1);

					int bracketStart = line.IndexOf('[', pos);
					int bracketEnd = _g165._g193(line, bracketStart);

					if (bracketEnd > -1)
					{
						// Anything else after the brackets, such as a further '[' or '(', makes
						// the loop skip this match.
						char next = bracketEnd == line.Length - 1 ? '\0' : ElvaLin_g3001._g3070(line, bracketEnd + 1);

						if (next != ';' && next != '=' && next != ',' && next != ')' && next != '\0')
							continue;

						string typeName = line.Substring(0, openParen).Trim();

						// For a parameter, only the text after the last '(' or a later ',' is the
						// type; "void f(int, char" gives "char".
						int lastOpenParen = typeName.LastIndexOf('(');

						if (lastOpenParen > -1)
						{
							int lastComma = typeName.LastIndexOf(',');

							if (lastComma > lastOpenParen)
								typeName = typeName.Substring(lastComma + 1).TrimStart();
							else
								typeName = typeName.Substring(lastOpenParen + 1).TrimStart();
						}

						typeName = typeName.TrimEnd('*', ' ');

						// A leading _g1127._g1135 word is removed before the type test.
						if (_g2979._g2985(typeName, _g1127._g1135 + " "))
							typeName = typeName.Substring((_g1127._g1135 + " ").Length);

						if (_g2389._g2394(typeName))
						{
							// If ')' precedes the ")[", or the compact text ends with ")" plus
							// _g1135, the dimensions are cut out, passed through _g3042, and
							// placed before the name. Otherwise they stay after it.
							if (ElvaLin_g3001._g3072(line, pos - 1) == ')' || _g2979._g2987(_g2979._g2980(line.Substring(0, pos)), ")" + _g1127._g1135))
							{
								string dimensions = line.Substring(bracketStart, 1 + bracketEnd - bracketStart);
								line = line.Remove(bracketStart, dimensions.Length);
								dimensions = ElvaLin_g3001._g3042(dimensions, "[,]");

								line = line.Remove(pos, 1);

								if (afterParen == '&' || afterParen == '*')
								{
									int markerPos = line.IndexOf(afterParen, openParen + 1);
									line = line.Remove(markerPos, 1);
								}

								line = line.Remove(openParen, 1);
								line = line.Insert(openParen, dimensions + " ");
							}
							else
							{
								line = line.Remove(pos, 1);

								if (afterParen == '&' || afterParen == '*')
								{
									int markerPos = line.IndexOf(afterParen, openParen + 1);
									line = line.Remove(markerPos, 1);
								}

								line = line.Remove(openParen, 1);

								// A space is put back if removing the '(' joined the name to the
								// type.
								if (line[openParen] != ' ')
									line = line.Insert(openParen, " ");
							}

							ElvaLin_g3001._g3057(ref line);
						}
					}
				}
			}
		}
	}
}
