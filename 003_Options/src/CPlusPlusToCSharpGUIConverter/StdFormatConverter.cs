/*
 * Finds std::format calls in a line and rewrites those whose first argument is a string literal
 * containing braces. With one App flag set, the call becomes literal.format(rest). Otherwise
 * ConvertFormatString turns each replacement field into a {n,w:tp} placeholder (App._g49) or a %n$
 * specifier (App._g24), and the call name becomes string.Format, String.Format or String.format.
 * ConvertFormatString returns empty whenever a field uses a feature with no equivalent, and the
 * call is then left untouched; several of those cases also report a message naming the feature.
 */
using System;

namespace CPlusPlusToCSharpGUIConverter
{
	// This class converts std::format calls.
	static partial class StdFormatConverter
	{
		public static void ConvertStdFormatCalls(ref string line)
		{
			// When _g620._g708 accepts the given option, bare format calls first get the std::
			// prefix, so the loop below finds them too.
			if (_g620._g708(Copyright_LorriVik_p3.Copyright_LorriVik_g4072))
			{
				line = Copyright_LorriVik_g3076._g3119(line, "format", "std::format", true,
					true);
			}

			int index = -1;

			// The search resumes one character after the previous hit, so a call already rewritten
			// at index is not matched again.
			while ((index = Copyright_LorriVik_g3076._g3123(line, "std::format", index + 1, true)) > -1)
			{
				// App._g83 is checked on every round; returning keeps any rewrites already made.
				if (App._g83)
				{
					return;
				}

				if (Copyright_LorriVik_g3076._g3138(line, index + "std::format".Length) == '(')
				{
					int openParen = line.IndexOf('(', index);

					string arguments = Copyright_LorriVik_g181._g187(line, openParen);

					if (arguments.Length == 0)
					{
						continue;
					}

					string[] argumentList = Copyright_LorriVik_g3076.Copyright_LorriVik_g3121(arguments, ',', false);

					// A call with only a format string has nothing to substitute and is skipped.
					if (argumentList.Length < 2)
					{
						continue;
					}

					string formatString = argumentList[0].Trim();

					if (_g3044._g3048(formatString, "\"") && _g3044._g3050(formatString, "\"") && formatString.IndexOf('{') != -1 && formatString.IndexOf('}') != -1)
					{
						int closeParen = Copyright_LorriVik_g181._g189(line, openParen);
						if (closeParen == -1)
						{
							// An unbalanced call stops work on the whole line, not just on this
							// call.
							return;
						}

						if (App.Copyright_LorriVik_g26)
						{
							string remainingArguments = "";
							for (int argumentIndex = 1; argumentIndex < argumentList.Length; ++argumentIndex)
							{
								if (argumentIndex > 1)
								{
									remainingArguments += ", ";
								}
								remainingArguments += argumentList[argumentIndex].Trim();
							}

							// The text from the call name through its closing parenthesis is
							// replaced, so std::format("{} {}", a, b) becomes "{} {}".format(a, b)
							// with its fields untouched.
							line = Copyright_LorriVik_g3076._g3117(line, index, 1 + closeParen - index, formatString + ".format(" + remainingArguments + ")");
						}
						else
						{
							string convertedFormat = ConvertFormatString(formatString);

							if (convertedFormat.Length > 0)
							{
								// Only the literal and the call name change, and the other
								// arguments stay in place. The name is replaced at index, which
								// still marks std::format because the literal follows it.
								line = Copyright_LorriVik_g3076._g3118(line, formatString, convertedFormat, false, false, true);
								if (App._g23)
								{
									line = Copyright_LorriVik_g3076._g3117(line, index, "std::format".Length, "string.Format");
								}
								else if (App._g25)
								{
									line = Copyright_LorriVik_g3076._g3117(line, index, "std::format".Length, "String.Format");
								}
								else if (App._g24)
								{
									line = Copyright_LorriVik_g3076._g3117(line, index, "std::format".Length, "String.format");
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the converted literal in quotes, or empty if any field cannot be expressed. Each
		/// field is rewritten in format as it is reached, and the scan continues from that field's
		/// start.
		/// </summary>
		private static string ConvertFormatString(string formatLiteral)
		{
			string format = formatLiteral;

			if (_g3044._g3048(format, "\"") && _g3044._g3050(format, "\""))
			{
				format = format.Substring(1, format.Length - 2);
			}
			else
			{
				return "";
			}

			bool automaticNumbering = false;
			bool firstField = true;
			int argumentNumber = -1;

			int position = -1;
			while ((position = format.IndexOf('{', position + 1)) > -1)
			{
				if (App._g83)
				{
					return "";
				}

				// "{{" is an escaped brace, so both characters are skipped.
				if (format[position + 1] == '{')
				{
					++position;
					continue;
				}

				int closeBrace = Copyright_LorriVik_g181._g189(format, position);
				if (closeBrace == -1)
				{
					return "";
				}
				string field = format.Substring(position, 1 + closeBrace - position);
				string spec = Copyright_LorriVik_g181.Copyright_LorriVik_g186(format, position, closeBrace);

				int colon = spec.IndexOf(':');

				// The first field decides the numbering mode for the whole string: an empty id,
				// before a colon or with no colon, means automatic numbering.
				if (firstField)
				{
					if (colon == -1 && spec.Trim().Length == 0)
					{
						automaticNumbering = true;
					}
					else if (colon > -1 && spec.Substring(0, colon).Trim().Length == 0)
					{
						automaticNumbering = true;
					}

					firstField = false;
				}

				// In automatic mode, numbers count from 0 in field order, and a later field with
				// an explicit id before a colon makes the whole conversion fail.
				if (automaticNumbering)
				{
					++argumentNumber;
					if (colon > -1)
					{
						if (spec.Substring(0, colon).Trim().Length > 0)
						{
							return "";
						}
						spec = spec.Substring(colon + 1);
					}
				}
				else if (colon > -1)
				{
					// In manual mode, the id before the colon sets argumentNumber, and an empty id
					// continues from the previous number.
					string argumentId = spec.Substring(0, colon).Trim();
					if (argumentId.Length > 0)
					{
						argumentNumber = Copyright_LorriVik_g2736._g2763(argumentId);
					}
					else
					{
						++argumentNumber;
					}
					spec = spec.Substring(colon + 1);
				}
				else if (spec.Trim().Length > 0)
				{
					argumentNumber = Copyright_LorriVik_g2736._g2763(spec.Trim());
					spec = "";
				}
				else
				{
					return "";
				}

				char fillChar = '\0';
				Alignment alignment = Alignment.DefaultAligned;
				// Alignment is recognised only as a fill character followed by '<' or '>', and
				// only ' ' and '0' are accepted as fill. A spec like "<5" with no fill is not
				// matched here and is rejected later as an unknown type.
				if (spec.Length > 1)
				{
					if (spec[1] == '<' || spec[1] == '>')
					{
						if (spec[0] == ' ' || spec[0] == '0')
						{
							fillChar = spec[0];
						}
						else
						{
							Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStdFormatFillChar);
							return "";
						}

						if (spec[1] == '<')
						{
							alignment = Alignment.LeftAligned;
						}
						else if (spec[1] == '>')
						{
							alignment = Alignment.RightAligned;
						}

						spec = spec.Substring(2);
					}
					else if (spec[1] == '^')
					{
						Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStdFormatCenterAlignment);
						return "";
					}
				}

				// A '-' sign is dropped because it matches the default behaviour, while '+' and '
				// ' have no equivalent.
				if (_g3044.Copyright_LorriVik_g3046(spec, '-'))
				{
					spec = spec.Substring(1).Trim();
				}
				else if (_g3044.Copyright_LorriVik_g3046(spec, '+') || _g3044.Copyright_LorriVik_g3046(spec, ' '))
				{
					Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStdFormatSignOption);
					return "";
				}

				if (_g3044.Copyright_LorriVik_g3046(spec, '#'))
				{
					Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStdFormatAlternateForm);
					return "";
				}

				// A leading '0' means zero padding; it only becomes the fill character when no
				// explicit alignment was given, otherwise it is just stripped.
				if (_g3044.Copyright_LorriVik_g3046(spec, '0'))
				{
					if (alignment == Alignment.DefaultAligned)
					{
						fillChar = '0';
					}
					spec = spec.Substring(1).Trim();
				}

				string width = "";
				string precision = "";
				// With a dot, the text before it is the width, the digits after it are the
				// precision, and what follows is the type; "10.2f" gives width "10", precision "2"
				// and spec "f". Without a dot, the leading digits form the width.
				int dot = spec.IndexOf('.');
				if (dot > -1)
				{
					width = spec.Substring(0, dot);

					spec = spec.Substring(dot + 1);

					for (int charIndex = 0; charIndex < spec.Length; ++charIndex)
					{
						if (char.IsDigit(spec[charIndex]))
						{
							precision += spec[charIndex];
							if (charIndex == spec.Length - 1)
							{
								spec = "";
								break;
							}
							continue;
						}
						spec = spec.Substring(charIndex).Trim();
						break;
					}
				}
				else
				{
					for (int charIndex = 0; charIndex < spec.Length; ++charIndex)
					{
						if (char.IsDigit(spec[charIndex]))
						{
							width += spec[charIndex];
							if (charIndex == spec.Length - 1)
							{
								spec = "";
								break;
							}
							continue;
						}
						spec = spec.Substring(charIndex).Trim();
						break;
					}
				}

				string type;
				// A one-character type must pass a character check, and binary types are refused.
				// For _g49, 'o', 'a' and 'A' fail, while 's' and 'c' are dropped because no type
				// letter is needed there.
				if (spec.Trim().Length == 1)
				{
					type = spec.Trim();
					if (!Copyright_LorriVik_g2356._g2359(type[0]))
					{
						return "";
					}

					if (type == "b" || type == "B")
					{
						Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStdFormatType);
						return "";
					}

					if (App._g49)
					{
						switch (type)
						{
							case "o":
							case "a":
							case "A":
								{
									Copyright_LorriVik_g2656._g2679(_g374.NoEquivalentToStdFormatType);
									return "";
								}
							case "s":
							case "c":
								{
									type = "";
									break;
								}
						}
					}
				}
				else if (spec.Trim().Length > 1)
				{
					return "";
				}
				else
				{
					// When no type is given, the % form defaults to s and the placeholder form
					// leaves the type empty.
					if (App._g24)
					{
						type = "s";
					}
					else
					{
						type = "";
					}
				}

				if (fillChar != '\0')
				{
					if (IsIntegralFormatType(type))
					{
						// For integral types zero padding is produced through the precision, so
						// "{:08d}" with no precision becomes precision "8", giving "{0:d8}". Java
						// uses the '0' flag instead.
						if (fillChar == '0')
						{
							if (precision.Length == 0 && App._g49)
							{
								precision = width;
							}
						}
						else if (fillChar == ' ')
						{
							// Space padding for an integral type cannot be expressed.
							return "";
						}
					}
					else
					{
						if (App._g24 && (type == "s" || type == "c"))
						{
							if (fillChar == '0')
							{
								return "";
							}
						}
						else if (App._g49 && type.Length == 0 && fillChar == '0')
						{
							return "";
						}
					}
				}

				if (App._g49)
				{
					// For the first automatic field " <10.2f", this builds "{0,-10:f2}"; a '-'
					// after the comma means left alignment.
					string placeholder = "{" + argumentNumber;

					if (width.Length > 0)
					{
						placeholder += ",";
						if (alignment == Alignment.LeftAligned)
						{
							placeholder += "-";
						}

						placeholder += width;
					}

					if (type.Length > 0 || precision.Length > 0)
					{
						placeholder += ":";
						placeholder += type;
						placeholder += precision;
					}

					placeholder += "}";

					format = Copyright_LorriVik_g3076._g3117(format, position, field.Length, placeholder);
				}
				else if (App._g24)
				{
					string specifier = "%";

					// Positional % arguments count from 1, so the same field gives "%1$-10.2f".
					specifier += (argumentNumber + 1);
					specifier += "$";

					if (width.Length > 0)
					{
						if (alignment == Alignment.LeftAligned)
						{
							specifier += "-";
						}
						else if (fillChar == '0' && IsIntegralFormatType(type))
						{
							specifier += "0";
						}
						specifier += width;
					}

					if (precision.Length > 0)
					{
						specifier = specifier + "." + precision;
					}

					specifier += type;

					format = Copyright_LorriVik_g3076._g3117(format, position, field.Length, specifier);
				}
			}

			return "\"" + format + "\"";
		}

		/// <summary>
		/// True only for o, x, X, d and D.
		/// </summary>
		private static bool IsIntegralFormatType(string type)
		{
			if (type.Length == 1)
			{
				if (type == "o" || type == "x" || type == "X" || type == "d" || type == "D")
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Passes the text inside the first parenthesis at or after startIndex through a _g4004
		/// converter built from targetType via _g2288._g2303. The text is written back between the
		/// parentheses only when the converter reports success, and an empty targetType does
		/// nothing.
		/// </summary>
		private static void ConvertParenthesizedArgument(ref string line, int startIndex, string targetType)
		{
			if (targetType.Length > 0)
			{
				int openParen = line.IndexOf('(', startIndex);
				if (openParen > -1)
				{
					int closeParen = Copyright_LorriVik_g181._g189(line, openParen);
					if (closeParen > -1)
					{
						string argument = Copyright_LorriVik_g181.Copyright_LorriVik_g186(line, openParen, closeParen).Trim();
						_g4004 castConverter = new _g4004(_g2288._g2303(targetType), "", "", false);
						if (castConverter.Copyright_LorriVik_g4011(ref argument, false))
						{
							line = Copyright_LorriVik_g3076._g3117(line, openParen + 1, closeParen - openParen - 1, argument);
						}
					}
				}
			}
		}

		/// <summary>
		/// DefaultAligned means no alignment was given, which lets a leading '0' become the fill
		/// character.
		/// </summary>
		private enum Alignment
		{
			LeftAligned,
			RightAligned,
			DefaultAligned
		}
	}
}
