/*
 * Translates C++ cout statements into console output calls for the chosen target language, one
 * source line at a time. ConvertLine first rewrites wcout to cout and renames cout.put for each
 * target. It then tries ConvertCoutMemberCall for stream member calls such as setf or width, and
 * otherwise ConvertCoutInsertion for "<<" chains. Both record formatting state in the static
 * fields below, and that state persists from line to line until Reset, so a setw or hex seen
 * earlier shapes later output. Insertion chains become one output line per operand, inserted into
 * the caller's line list after the current line, while features with no direct counterpart are
 * reported through NoteCollector.
 */
using System;
using System.Text;
using System.Collections.Generic;

internal static partial class CoutConversion {
	/// <summary>
	/// Once a formatting manipulator or member call sets this, each later value that is not a
	/// manipulator is written through a format item built from the fields below, until Reset clears
	/// it.
	/// </summary>
	private static bool formattingActive = false;
	/// <summary>
	/// Zero means no width or precision is given to the format item; width goes back to zero after
	/// each formatted value, while precision stays until it is changed.
	/// </summary>
	private static int width = 0;
	private static int precision = 0;
	/// <summary>
	/// Base and notation flags; ConvertCoutInsertion picks the format letter by testing them in the
	/// order decimal, fixed, hex, scientific, so with these defaults decimal wins and no letter is
	/// used.
	/// </summary>
	private static bool decimalFlag = true;
	private static bool fixedFlag = true;
	private static bool hexFlag = false;
	private static bool leftAlign = false;
	private static bool scientificFlag = false;
	private static bool uppercaseFlag = false;
	private static bool reservedFlag1 = false;
	private static bool reservedFlag2 = false;

	/// <summary>
	/// Restores the defaults; all state is static, so settings from earlier lines carry over until
	/// this runs.
	/// </summary>
	public static void Reset() {
		formattingActive = false;
		width = 0;
		precision = 0;

		decimalFlag = true;
		fixedFlag = true;
		hexFlag = false;
		leftAlign = false;
		scientificFlag = false;
		uppercaseFlag = false;
		reservedFlag1 = false;
		reservedFlag2 = false;
	}

	/// <summary>
	/// Sets handled to true only when the line was taken as a member call or an insertion chain,
	/// after the collected notes are written to lineBuffer; line is passed by ref so the wcout and
	/// put rewrites reach the caller even when handled stays false.
	/// </summary>
	public static void ConvertLine(ref string line, StringBuilder lineBuffer, List<string> lines, int lineIndex, bool addClosingBrace, out bool handled) {
		handled = false;

		// The wide-stream spellings are rewritten to cout so that later matching only has to deal
		// with cout forms.
		line = StringUtils.ReplaceWholeWords(line, "wcout", "cout", true, true);
		line = StringUtils.ReplaceWholeWords(line, "std::wcout", "cout", true, true);

		if (App.ConvertToCSharp) {
			FunctionRenamer.RenameCall(ref line, "cout.put", "System.Console.Write", 1);
			FunctionRenamer.RenameCall(ref line, "std::cout.put", "System.Console.Write", 1);
		}
		else if (App.ConvertToJava) {
			FunctionRenamer.RenameCall(ref line, "cout.put", "System.out.print", 1);
			FunctionRenamer.RenameCall(ref line, "std::cout.put", "System.out.print", 1);
		}
		else if (App.ConvertToPython) {
			if (CodeAnalysis.CanUseUnqualified(""))
				line = StringUtils.ReplaceWholeWords(line, "cout.put", "std::cout.put", true, true);

			// Adds end = "" before the closing parenthesis of a single-argument put, so
			// std::cout.put(c); becomes std::cout.put(c, end = "");, which stops Python's print
			// from adding its default newline; calls with an empty or multi-part argument list are
			// left alone.
			if (StringUtils.StartsWithString(line.TrimStart(), "std::cout.put(")) {
				// The trimmed line starts with the put call, so the first '(' on the line is that
				// call's own parenthesis.
				int openParen = line.IndexOf('(');
				int closeParen = Brackets.FindClosingBracket(line, openParen);
				if (closeParen > -1) {
					string argumentText = Brackets.GetBracketContents(line, openParen, closeParen);
					if (argumentText.Length > 0 && StringUtils.SplitAtTopLevel(argumentText, ',', false).Length == 1) {
						StringUtils.IndexOfString(line, "std::cout.put");
						line = line.Insert(closeParen, ", end = \"\"");
					}
				}
			}
		}

		// Member calls are tried first, so a line whose member call is recognised is never also
		// treated as an insertion chain.
		if (ConvertCoutMemberCall(line)) {
			NoteCollector.WriteNotes(lineBuffer);
			handled = true;
		}
		else if (ConvertCoutInsertion(line, lines, lineIndex, addClosingBrace)) {
			NoteCollector.WriteNotes(lineBuffer);
			handled = true;
		}
	}

	/// <summary>
	/// Applies each top-level '|'-separated flag name, setting it when set is true and clearing it
	/// otherwise. Setting a base or notation flag first clears all of them, so ios::hex |
	/// ios::uppercase leaves hexFlag as the only base flag, plus uppercaseFlag; clearing affects
	/// only the named flag. Flags with no state here only add a note, and unknown names are
	/// ignored.
	/// </summary>
	private static void ApplyIosFlags(string flags, bool set) {
		string[] flagList = StringUtils.SplitAtTopLevel(flags, '|', false);
		foreach (string flag in flagList) {
			switch(flag.Trim()) {
				case "ios::boolalpha":
				case "std::ios::boolalpha":
					if (set)
						ClearBaseFlags();

					NoteCollector.AddNote(ConversionNote.CoutBoolAlpha);
					break;
				case "ios::dec":
				case "std::ios::dec":
					if (set)
						ClearBaseFlags();

					decimalFlag = set;
					break;
				case "ios::fixed":
				case "std::ios::fixed":
					if (set)
						ClearBaseFlags();

					fixedFlag = set;
					break;
				case "ios::hex":
				case "std::ios::hex":
					if (set)
						ClearBaseFlags();

					hexFlag = set;
					break;
				case "ios::internal":
				case "std::ios::internal":
					NoteCollector.AddNote(ConversionNote.CoutInternal);
					break;
				case "std::ios::left":
				case "ios::left":
					leftAlign = set;
					break;
				case "ios::oct":
				case "std::ios::oct":
					if (set)
						ClearBaseFlags();

					NoteCollector.AddNote(ConversionNote.CoutOct);
					break;
				case "ios::right":
				case "std::ios::right":
					// right is the inverse of left, so unsetting right sets leftAlign.
					leftAlign = !set;
					break;
				case "ios::scientific":
				case "std::ios::scientific":
					if (set)
						ClearBaseFlags();

					scientificFlag = set;
					break;
				case "ios::showbase":
				case "std::ios::showbase":
					NoteCollector.AddNote(ConversionNote.CoutShowBase);
					break;
				case "ios::showpoint":
				case "std::ios::showpoint":
					NoteCollector.AddNote(ConversionNote.CoutShowPoint);
					break;
				case "ios::showpos":
				case "std::ios::showpos":
					NoteCollector.AddNote(ConversionNote.CoutShowPos);
					break;
				case "ios::unitbuf":
				case "std::ios::unitbuf":
					NoteCollector.AddNote(ConversionNote.CoutUnitBuf);
					break;
				case "ios::uppercase":
				case "std::ios::uppercase":
					NoteCollector.AddNote(ConversionNote.CoutUppercase);
					uppercaseFlag = set;
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Returns true only for a one-argument setf, unsetf, flags, width, precision or fill call on
	/// cout; the std::cout rewrite here stays local. Any other member, a missing or empty argument
	/// list, or more than one argument returns false, and the line falls through to
	/// ConvertCoutInsertion.
	/// </summary>
	private static bool ConvertCoutMemberCall(string line) {
		line = StringUtils.ReplaceWholeWords(line, "std::cout", "cout", true, true);

		int memberStart = StringUtils.IndexOfWholeWord(line, "cout.", 0, true);
		if (memberStart == -1)
			return false;

		string memberName = StringUtils.NextIdentifier(line, memberStart + "cout.".Length);

		// The search starts at memberStart, so for cout.width(5) this finds the parenthesis after
		// width.
		int openParen = StringUtils.Find(line, '(', memberStart);
		if (openParen == -1)
			return false;

		string argumentText = Brackets.GetBracketContents(line, openParen);
		if (argumentText.Length == 0)
			return false;

		string[] arguments = StringUtils.SplitAtTopLevel(argumentText, ',', false);
		// A two-argument setf (value plus mask) only gets a note and is not applied.
		if (arguments.Length == 2 && memberName == "setf") {
			NoteCollector.AddNote(ConversionNote.CallsToSetfUsingTwoArgs);
			return false;
		}
		if (arguments.Length != 1)
			return false;

		switch(memberName) {
			case "setf":
				ApplyIosFlags(arguments[0].Trim(), true);
				formattingActive = true;
				break;
			case "unsetf":
				ApplyIosFlags(arguments[0].Trim(), false);
				formattingActive = true;
				break;
			case "flags":
				// flags replaces the whole flag set, so base, alignment and case flags are cleared
				// before the new ones are applied; cout.flags(ios::hex) leaves hexFlag true and
				// leftAlign false.
				ClearBaseFlags();

				leftAlign = false;
				uppercaseFlag = false;

				ApplyIosFlags(arguments[0].Trim(), true);
				formattingActive = true;
				break;
			case "width":
			{
				int widthValue;
				// A non-numeric argument such as a variable keeps the previous width, yet
				// formattingActive is still set.
				if (int.TryParse(arguments[0].Trim(), out widthValue))
					width = widthValue;
				formattingActive = true;
				break;
			}
			case "precision":
			{
				int precisionValue;
				if (int.TryParse(arguments[0].Trim(), out precisionValue))
					precision = precisionValue;
				formattingActive = true;
				break;
			}
			case "fill":
				NoteCollector.AddNote(ConversionNote.CoutFillFunction);
				break;
			default:
				return false;
		}

		return true;
	}

	/// <summary>
	/// Clears every base and notation flag so that the flag set next stands alone; leftAlign and
	/// uppercaseFlag are untouched.
	/// </summary>
	private static void ClearBaseFlags() {
		decimalFlag = false;
		fixedFlag = false;
		hexFlag = false;
		scientificFlag = false;
		reservedFlag1 = false;
		reservedFlag2 = false;
	}

	/// <summary>
	/// Expands a line that starts with cout&lt;&lt; or std::cout&lt;&lt; (in the form
	/// StringUtils.Clean gives) into one output statement per non-manipulator operand, inserted in
	/// order after lineIndex, and applies manipulators to the static state along the way. Returns
	/// true for any such line, and false otherwise or when App.WantsToStop interrupts. With
	/// addClosingBrace, a closing brace follows the inserted lines.
	/// </summary>
	private static bool ConvertCoutInsertion(string line, List<string> lines, int lineIndex, bool addClosingBrace) {
		if (StringUtils.StartsWithString(StringUtils.Clean(line), "cout<<") || StringUtils.StartsWithString(StringUtils.Clean(line), "std::cout<<")) {
			string indent = StringUtils.CurrentIndent;
			int position = -1;
			string operand;
			// Starts at 1 so the first output line goes right after the source line, and grows by
			// one for each inserted line to keep them in order.
			int insertOffset = 1;
			bool widthSet = false;
			bool widthApplied = false;

			// Only "<<" outside parentheses starts an operand, so shifts inside call arguments
			// stay part of their operand.
			while ((position = StringUtils.Find(line, "<<", position + 1, false, true)) > -1) {
				if (App.WantsToStop)
					return false;

				// After a setw, these two flags count the next two "<<" so the width covers one
				// operand. For cout << setw(5) << x << y: setw sets width 5, the pass for x marks
				// it applied and writes x with width 5, and the pass for y clears it.
				if (widthSet) {
					if (widthApplied) {
						widthApplied = false;
						widthSet = false;
						width = 0;
					} else {
						widthApplied = true;
					}
				}

				if (!Brackets.IsInsideBrackets(line, position, BracketType.Round)) {
					int nextPosition = position;
					// Skips past any "<<" nested in parentheses so the operand reaches the next
					// top-level insert, or the end of the line.
					while ((nextPosition = StringUtils.Find(line, "<<", nextPosition + 1, false, true)) > -1 && Brackets.IsInsideBrackets(line, nextPosition, BracketType.Round)) {
						if (App.WantsToStop)
							return false;
					}

					// The operand is the text between this "<<" and the next top-level one; the
					// last operand runs to the end of the line with its ';' removed, so cout << a
					// << b; gives a and then b.
					if (nextPosition > -1)
						operand = line.Substring(position + 2, nextPosition - position - 2).Trim();
					else
						operand = line.Substring(position + 2).Trim().TrimEnd(';');

					// Manipulator cases change state or add a note and write nothing; endl and
					// ends become string literals and are then written as values.
					bool isManipulator = true;
					switch(operand) {
						case "boolalpha":
						case "cout.boolalpha":
						case "std::boolalpha":
						case "std::cout.boolalpha":
							ClearBaseFlags();
							NoteCollector.AddNote(ConversionNote.CoutBoolAlpha);
							break;
						case "dec":
						case "cout.dec":
						case "std::dec":
						case "std::cout.dec":
							ClearBaseFlags();
							decimalFlag = true;
							formattingActive = true;
							break;
						case "cout.endl":
						case "std::endl":
						case "std::cout.endl":
						case "endl":
							// The "\n" literal is turned into a line-ending call below, unless
							// formatting is active, in which case it is written through the format
							// item.
							operand = "\"\\n\"";
							isManipulator = false;
							break;
						case "cout.ends":
						case "std::ends":
						case "std::cout.ends":
						case "ends":
							operand = "\"\\0\"";
							isManipulator = false;
							break;
						case "fixed":
						case "cout.fixed":
						case "std::fixed":
						case "std::cout.fixed":
							ClearBaseFlags();
							fixedFlag = true;
							formattingActive = true;
							break;
						case "flush":
						case "cout.flush":
						case "std::flush":
						case "std::cout.flush":
							NoteCollector.AddNote(ConversionNote.CoutFlush);
							break;
						case "hex":
						case "cout.hex":
						case "std::hex":
						case "std::cout.hex":
							ClearBaseFlags();
							hexFlag = true;
							formattingActive = true;
							break;
						case "internal":
						case "cout.internal":
						case "std::internal":
						case "std::cout.internal":
							NoteCollector.AddNote(ConversionNote.CoutInternal);
							break;
						case "cout.left":
						case "std::left":
						case "std::cout.left":
						case "left":
							leftAlign = true;
							formattingActive = true;
							break;
						case "noboolalpha":
						case "cout.noboolalpha":
						case "std::noboolalpha":
						case "std::cout.noboolalpha":
							NoteCollector.AddNote(ConversionNote.CoutNoBoolAlpha);
							break;
						case "noshowbase":
						case "cout.noshowbase":
						case "std::noshowbase":
						case "std::cout.noshowbase":
							NoteCollector.AddNote(ConversionNote.CoutNoShowBase);
							break;
						case "noshowpoint":
						case "cout.noshowpoint":
						case "std::noshowpoint":
						case "std::cout.noshowpoint":
							NoteCollector.AddNote(ConversionNote.CoutNoShowPoint);
							break;
						case "noshowpos":
						case "cout.noshowpos":
						case "std::noshowpos":
						case "std::cout.noshowpos":
							NoteCollector.AddNote(ConversionNote.CoutNoShowPos);
							break;
						case "nounitbuf":
						case "cout.nounitbuf":
						case "std::nounitbuf":
						case "std::cout.nounitbuf":
							NoteCollector.AddNote(ConversionNote.CoutNoUnitBuf);
							break;
						case "nouppercase":
						case "cout.nouppercase":
						case "std::nouppercase":
						case "std::cout.nouppercase":
							NoteCollector.AddNote(ConversionNote.CoutNoUppercase);
							uppercaseFlag = false;
							break;
						case "oct":
						case "cout.oct":
						case "std::oct":
						case "std::cout.oct":
							ClearBaseFlags();
							NoteCollector.AddNote(ConversionNote.CoutOct);
							break;
						case "right":
						case "cout.right":
						case "std::right":
						case "std::cout.right":
							leftAlign = false;
							formattingActive = true;
							break;
						case "scientific":
						case "cout.scientific":
						case "std::scientific":
						case "std::cout.scientific":
							ClearBaseFlags();
							scientificFlag = true;
							formattingActive = true;
							break;
						case "showbase":
						case "cout.showbase":
						case "std::showbase":
						case "std::cout.showbase":
							NoteCollector.AddNote(ConversionNote.CoutShowBase);
							break;
						case "showpoint":
						case "cout.showpoint":
						case "std::showpoint":
						case "std::cout.showpoint":
							NoteCollector.AddNote(ConversionNote.CoutShowPoint);
							break;
						case "showpos":
						case "cout.showpos":
						case "std::showpos":
						case "std::cout.showpos":
							NoteCollector.AddNote(ConversionNote.CoutShowPos);
							break;
						case "unitbuf":
						case "cout.unitbuf":
						case "std::unitbuf":
						case "std::cout.unitbuf":
							NoteCollector.AddNote(ConversionNote.CoutUnitBuf);
							break;
						case "uppercase":
						case "cout.uppercase":
						case "std::uppercase":
						case "std::cout.uppercase":
							NoteCollector.AddNote(ConversionNote.CoutUppercase);
							uppercaseFlag = true;
							break;
						default:
						{
							bool isFormatManipulator;
							bool isSetBase = false;
							bool isSetFill = false;
							// Manipulators that take an argument are matched by the identifier at
							// the start of the operand, with or without std::.
							switch(StringUtils.IdentifierAt(operand, 0)) {
								case "setiosflags":
								case "std::setiosflags":
								case "resetiosflags":
								case "std::resetiosflags":
								case "setprecision":
								case "std::setprecision":
								case "setw":
								case "std::setw":
									isFormatManipulator = true;
									break;
								case "setbase":
								case "std::setbase":
									isFormatManipulator = true;
									isSetBase = true;
									break;
								case "setfill":
								case "std::setfill":
									isFormatManipulator = true;
									isSetFill = true;
									break;
								default:
									isFormatManipulator = false;
									break;
							}

							// setbase and setfill only add a note; the others mark formatting
							// active and take their single argument from the parentheses.
							if (isSetBase) {
								NoteCollector.AddNote(ConversionNote.CoutSetBase);
							} else if (isSetFill) {
								NoteCollector.AddNote(ConversionNote.CoutSetFill);
							} else if (isFormatManipulator) {
								formattingActive = true;

								string argument = "";
								int parenIndex = StringUtils.Find(operand, '(', 0);
								if (parenIndex > -1) {
									string[] arguments = StringUtils.SplitAtTopLevel(Brackets.GetBracketContents(operand, parenIndex), ',', false);
									// With other than one argument, this break leaves the switch
									// with isManipulator still true, so nothing is written for the
									// operand.
									if (arguments.Length != 1)
										break;

									argument = arguments[0].Trim();
								}

								if (StringUtils.StartsWithString(operand, "setiosflags") || StringUtils.StartsWithString(operand, "std::setiosflags"))
									ApplyIosFlags(argument, true);
								else if (StringUtils.StartsWithString(operand, "resetiosflags") || StringUtils.StartsWithString(operand, "std::resetiosflags"))
									ApplyIosFlags(argument, false);
								else if (StringUtils.StartsWithString(operand, "setprecision") || StringUtils.StartsWithString(operand, "std::setprecision")) {
									int precisionValue;
									if (int.TryParse(argument, out precisionValue))
										precision = precisionValue;
								} else if (StringUtils.StartsWithString(operand, "setw") || StringUtils.StartsWithString(operand, "std::setw")) {
									int widthValue;
									// Only a numeric setw argument starts the width countdown;
									// setw(n) with a variable leaves width and widthSet unchanged.
									if (int.TryParse(argument, out widthValue)) {
										width = widthValue;
										widthSet = true;
									}
								} else {
									formattingActive = false;
									isManipulator = false;
								}
							} else {
								isManipulator = false;
							}

							break;
						}
					}

					// Each non-manipulator operand is written in one of three ways: through a
					// format item when formatting is active, as a bare line-ending call for a lone
					// newline literal, or as a plain print call.
					if (!isManipulator) {
						if (formattingActive) {
							char formatChar;
							// The first true flag picks the letter: none for decimal, F for fixed,
							// x or X for hex by uppercaseFlag, E for scientific; after <<
							// uppercase << hex a value gets X.
							if (decimalFlag)
								formatChar = '\0';
							else if (fixedFlag)
								formatChar = 'F';
							else if (hexFlag) {
								if (uppercaseFlag)
									formatChar = 'X';
								else
									formatChar = 'x';
							} else if (scientificFlag)
								formatChar = 'E';
							else
								formatChar = '\0';

							// Zero width or precision is passed as empty text; with setw(8),
							// setprecision(2) and fixed, this passes "8", 'F' and "2".
							string format = MiscConversions.BuildFormatItem(0, width > 0 ? width.ToString() : "", formatChar, precision > 0 ? precision.ToString() : "", false, leftAlign, false);
							format = "\"" + format + "\"";

							// Leading '*' and spaces are trimmed from the operand, so *p is
							// written as p.
							lines.Insert(lineIndex + insertOffset, indent + "System.Console.Write(" + format + ", " + operand.TrimStart(new char[] { '*', ' ' }) + ");");
							// A width covers only the next value written.
							width = 0;
						}
						else if (operand.TrimStart(new char[] { '*', ' ' }) == "\"\\n\"" || operand.TrimStart(new char[] { '*', ' ' }) == "'\\n'") {
							lines.Insert(lineIndex + insertOffset, indent + (App.ConvertToJava ? "System.out.println();" : App.ConvertToPython ? "print()" : "System.Console.WriteLine();"));
						}
						else {
							// Each target gets its own console call, as cout.put does above.
							string value = operand.TrimStart(new char[] { '*', ' ' });
							lines.Insert(lineIndex + insertOffset, indent + (App.ConvertToJava ? "System.out.print(" + value + ");" : App.ConvertToPython ? "print(" + value + ", end = \"\")" : "System.Console.Write(" + value + ");"));
						}

						insertOffset = insertOffset + 1;
					}
				}
			}

			if (addClosingBrace) {
				// The brace sits one indent level outside the output lines when indent is deeper
				// than one level, so two levels give a brace at one level; otherwise it keeps
				// indent unchanged.
				string braceIndent = indent.Length > Indentation.Indent.Length ? indent.Substring(0, indent.Length - Indentation.Indent.Length) : indent;
				lines.Insert(lineIndex + insertOffset, braceIndent + "}");

				insertOffset = insertOffset + 1;
			}

			return true;
		}

		return false;
	}
}
