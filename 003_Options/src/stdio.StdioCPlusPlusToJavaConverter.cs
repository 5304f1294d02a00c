/*
 * Rewrites C stdio usage in a single source line for the selected output language (Java, .NET
 * languages or Python). For scanf-style calls, it inserts new statements into the shared line
 * list. Convert runs a fixed pipeline: three delegated converters, any of which can claim the line
 * through skipLine and end processing, then four in-place rewrites of the line. ConvertScanf
 * expands one call into a read-check-assign group of lines per format specifier, inserting each
 * after the current line and advancing lineIndex by ref so the caller resumes past them. It asks
 * GetMethodConversion for the parse call matching each target variable's type. ConvertGets and
 * ConvertGetchar turn a one-argument call into an assignment from a console line read.
 */
using System;
using System.Collections.Generic;
using System.Text;

/*
This class is used to convert <cstdio> occurrences from C++ to Java.
*/
internal static partial class StdioCPlusPlusToJavaConverter
{
	public static void Convert(ref string line, StringBuilder output, List<string> lines, int lineIndex, bool considerComments, bool isConversionOfTextFile, ref int stringLineIndex, out bool skipLine)
	{
		skipLine = false;

		// When CConverter sets skipLine, every later stage is bypassed, so a line it handled is
		// never also rewritten by the string, format or call stages.
		CConverter.Convert(ref line, output, lines, lineIndex, isConversionOfTextFile, out skipLine);
		if (skipLine)
		{
			return;
		}

		CCharacterConverter.Convert(ref line, output, lines, lineIndex, isConversionOfTextFile, out skipLine);
		if (skipLine)
		{
			return;
		}

		// Unlike the first two stages, the string converter receives stringLineIndex by ref and
		// the considerComments flag.
		CStringConverter.Convert(ref line, lines, ref stringLineIndex, considerComments, out skipLine);
		if (skipLine)
		{
			return;
		}

		// These four rewrites run whenever no earlier stage claimed the line, each changing line
		// in place in this order.
		ConvertFormatSpecifiers(ref line);

		ConvertRemainingCalls(ref line);

		RemoveFromRemainingCalls(ref line);

		ConvertRemainingConstants(ref line);
	}

	/// <summary>
	/// Returns true once every specifier in the format string has produced inserted lines. Any
	/// false returned by the guards before the loop leaves both line and lines unchanged.
	/// </summary>
	public static bool ConvertScanf(ref string line, string functionName, List<string> lines, ref int lineIndex)
	{
		// The statement must begin with the call itself, as in "scanf(".
		if (!CSharpStrings.StartsWith(line, 0, functionName + "(", true, true, true))
		{
			return false;
		}

		int parenIndex = line.IndexOf('(');
		// A second occurrence of the call after the first parenthesis means more than one call on
		// the line, which is not expanded.
		if (CSharpStrings.IndexOf(line, functionName + "(", parenIndex, true) > -1)
		{
			return false;
		}

		string argument = RegionStatus.GetFunctionCallRegion(line, parenIndex);
		if (argument.Length == 0)
		{
			return false;
		}

		// A lone argument is just the format, with no variables to read into.
		string[] arguments = CSharpStrings.Split(argument, ',', false);
		if (arguments.Length == 1)
		{
			return false;
		}

		// The format must be a string literal, since its specifiers are parsed here.
		if (!CSharpStrings.StartsWith(arguments[0], 0, "\"", true, true, true))
		{
			return false;
		}

		// A '[' inside the literal is a C scanset such as %[a-z], which has no mapping here.
		if (arguments[0].IndexOf('[') > -1)
		{
			return false;
		}

		if (SBuilder.IndexOf(arguments[0], "%n") > -1 || SBuilder.IndexOf(arguments[0], "%p") > -1)
		{
			return false;
		}

		string namedArgument = arguments[0].Trim();
		// Strips the surrounding quotes, so "\"%d %d\"" becomes "%d %d".
		string formatSpecifiers = namedArgument.Substring(1, namedArgument.Length - 2);

		int argumentIndex = 0;

		string indent = CSharpStrings.GetIndent(line);

		if (formatSpecifiers.IndexOf('%') == -1)
		{
			return false;
		}

		int pdex = 0;
		int sdex;
		// pdex marks the first character not yet consumed and sdex the next '%'. Each pass handles
		// one specifier.
		while ((sdex = formatSpecifiers.IndexOf('%', pdex)) > -1)
		{
			if (App.KeepScanfCalls)
			{
				return false;
			}

			// "%%" is a literal percent, so the search skips to the following '%' and the pair
			// stays inside the label text.
			if (formatSpecifiers[sdex + 1] == '%')
			{
				sdex = formatSpecifiers.IndexOf('%', sdex + 2);
				if (sdex == -1)
				{
					return false;
				}
			}

			string labelString;

			// The label is the literal text between the previous specifier and this one, passed to
			// the read helper. For "x=%d" on the first pass, pdex is 0 and sdex is 2, giving
			// "\"x=\"".
			if (sdex == pdex)
			{
				// found % at the beginning
				labelString = Keywords.NullLiteral;
			}
			else
			{
				labelString = "\"" + formatSpecifiers.Substring(pdex, sdex - pdex) + "\"";
				labelString = labelString.Replace("%%", "%"); // %% stands for a literal %
			}

			pdex = sdex;

			string fieldWidth = "";
			// Digits right after '%' form the field width, and pdex ends on the last digit. For
			// "%3d", fieldWidth becomes "3".
			for (int widthIndex = pdex + 1; widthIndex < formatSpecifiers.Length; widthIndex++) // This is for a field width
			{
				char digit = formatSpecifiers[widthIndex];
				if (!char.IsDigit(digit))
				{
					break;
				}
				fieldWidth += digit;
				pdex = widthIndex;
			}

			if (fieldWidth.Length == 0)
			{
				// "-1" means no width was given and later selects the overload without a width
				// argument.
				fieldWidth = "-1";
			}

			bool asterisk;
			string backReference;
			// '*' suppresses assignment: the value is read and discarded, and no variable argument
			// is consumed.
			if (formatSpecifiers[pdex + 1] == '*')
			{
				asterisk = true;
				pdex++;
				backReference = ""; // use this value just to avoid warning
			}
			else
			{
				asterisk = false;

				argumentIndex++;
				// Only non-suppressed specifiers advance to the next argument. A leading & is
				// trimmed, so "&x" yields the variable name "x".
				backReference = arguments[argumentIndex].Trim().TrimStart('&', ' ');
			}

			// ignore any modifiers
			if (formatSpecifiers[pdex + 1] == 'h')
			{
				pdex++;
				if (formatSpecifiers[pdex + 1] == 'h') // char
				{
					pdex++;
				}
			}
			else if (formatSpecifiers[pdex + 1] == 'l')
			{
				pdex++;
				if (formatSpecifiers[pdex + 1] == 'l') // long long int
				{
					pdex++;
				}
			}
			else if (formatSpecifiers[pdex + 1] == 'j')
			{
				pdex++;
			}
			else if (formatSpecifiers[pdex + 1] == 'z')
			{
				pdex++;
			}
			else if (formatSpecifiers[pdex + 1] == 't')
			{
				pdex++;
			}
			else if (formatSpecifiers[pdex + 1] == 'L')
			{
				pdex++;
			}

			// pdex now points at the conversion character, past any length modifier.
			pdex++;
			char conversionSpecifier = formatSpecifiers[pdex];

			switch (conversionSpecifier)
			{
				case 'c':
					// As in C, %c with no width reads exactly one character.
					if (fieldWidth == "-1")
					{
						fieldWidth = "1";
					}
					goto case 'A';
				case 'A':
				case 'E':
				case 'F':
				case 'G':
				case 'O':
				case 'X':
				case 'a':
				case 'd':
				case 'e':
				case 'f':
				case 'g':
				case 'i':
				case 'o':
				case 's':
				case 'u':
				case 'x':
					string methodName;
					// The helper name follows the casing convention of the target language.
					if (App.WriteOutputInJava)
					{
						methodName = "scanfRead";
					}
					else if (App.WriteOutputInDotNet)
					{
						methodName = "ScanfRead";
					}
					else
					{
						methodName = ""; // just to avoid compile error
					}
					if (asterisk)
					{
						// Incrementing before Insert puts the new line after the current one and
						// leaves lineIndex on the last inserted line.
						lineIndex++; // in order to insert after the current line

						if (fieldWidth != "-1")
						{
							lines.Insert(lineIndex, indent + HelperClassesCPlusToJava.ConsoleInputClassName + "." + methodName + "(" + labelString + ", " + fieldWidth + ");");
						}
						else if (labelString != Keywords.NullLiteral)
						{
							lines.Insert(lineIndex, indent + HelperClassesCPlusToJava.ConsoleInputClassName + "." + methodName + "(" + labelString + ");");
						}
						else
						{
							lines.Insert(lineIndex, indent + HelperClassesCPlusToJava.ConsoleInputClassName + "." + methodName + "();");
						}
					}
					else
					{
						// A non-suppressed read goes into a fresh temporary string, and the
						// variable is assigned only when that string is not null. A %d into n thus
						// yields three lines: the read, the null check, and an indented n =
						// parse(temp).
						string tempVariableName = ConversionHelpers.GenerateTemporaryVariableName;

						string dataTypeName;
						if (App.WriteOutputInCSharp)
						{
							dataTypeName = "string";
						}
						else
						{
							dataTypeName = "String";
						}

						lineIndex++; // in order to insert after the current line

						if (fieldWidth != "-1")
						{
							lines.Insert(lineIndex, indent + dataTypeName + " " + tempVariableName + " = " + HelperClassesCPlusToJava.ConsoleInputClassName + "." + methodName + "(" + labelString + ", " + fieldWidth + ");");
						}
						else if (labelString != Keywords.NullLiteral)
						{
							lines.Insert(lineIndex, indent + dataTypeName + " " + tempVariableName + " = " + HelperClassesCPlusToJava.ConsoleInputClassName + "." + methodName + "(" + labelString + ");");
						}
						else
						{
							lines.Insert(lineIndex, indent + dataTypeName + " " + tempVariableName + " = " + HelperClassesCPlusToJava.ConsoleInputClassName + "." + methodName + "();");
						}

						lineIndex++; // in order to insert after the previous line

						lines.Insert(lineIndex, indent + "if (" + tempVariableName + " != " + Keywords.NullLiteral + ")");

						// The variable's type is looked up from its name and picks how the
						// temporary string is turned into a value.
						DataType dataType = DataTypes.GetDataType(backReference);

						lineIndex++; // in order to insert after the previous line

						// A char takes the first character of the text read.
						if (dataType == DataType.Char)
						{
							if (App.WriteOutputInJava)
							{
								lines.Insert(lineIndex, indent + ConversionHelpers.Tab + backReference + " = " + tempVariableName + ".charAt(0);");
							}
							else if (App.WriteOutputInCSharp)
							{
								lines.Insert(lineIndex, indent + ConversionHelpers.Tab + backReference + " = " + tempVariableName + "[0];");
							}
							else if (App.WriteOutputInVB)
							{
								lines.Insert(lineIndex, indent + ConversionHelpers.Tab + backReference + " = " + tempVariableName + ".Chars(0);");
							}
						}
						else
						{
							string methodBasedConversion;
							// Strings and unknown types take the text directly. For other types,
							// an empty result from GetMethodConversion also falls back to direct
							// assignment.
							switch (dataType)
							{
								case DataType.None:
								case DataType.String:
									methodBasedConversion = "";
									break;
								default:
									methodBasedConversion = GetMethodConversion(dataType);
									break;
							}

							if (methodBasedConversion.Length > 0)
							{
								lines.Insert(lineIndex, indent + ConversionHelpers.Tab + backReference + " = " + methodBasedConversion + "(" + tempVariableName + ");");
							}
							else
							{
								lines.Insert(lineIndex, indent + ConversionHelpers.Tab + backReference + " = " + tempVariableName + ";");
							}
						}
					}
					// Steps past the conversion character, so the next search starts after it.
					// Literal text following the last specifier produces no line.
					pdex++;

					break;
				default:
					return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Returns the parse method for the current output language, or an empty string when none
	/// applies. VB gets framework type names, while C# gets keyword aliases such as int.Parse. Java
	/// has no unsigned primitives, so each unsigned type maps to the signed parser of the same
	/// width, and SByte shares Byte.parseByte. Java has no entry for Char, so it returns an empty
	/// string. Any language outside .NET and Java also gets an empty string.
	/// </summary>
	public static string GetMethodConversion(DataType dataType)
	{
		if (App.WriteOutputInDotNet)
		{
			switch (dataType)
			{
				case DataType.Boolean:
					if (App.WriteOutputInVB)
					{
						return "Boolean.Parse";
					}
					return "bool.Parse";
				case DataType.Byte:
					if (App.WriteOutputInVB)
					{
						return "Byte.Parse";
					}
					return "byte.Parse";
				case DataType.Char:
					if (App.WriteOutputInVB)
					{
						return "Char.Parse";
					}
					return "char.Parse";
				case DataType.Double:
					if (App.WriteOutputInVB)
					{
						return "Double.Parse";
					}
					return "double.Parse";
				case DataType.Float:
					if (App.WriteOutputInVB)
					{
						return "Single.Parse";
					}
					return "float.Parse";
				case DataType.Int:
					if (App.WriteOutputInVB)
					{
						return "Integer.Parse";
					}
					return "int.Parse";
				case DataType.Long:
					if (App.WriteOutputInVB)
					{
						return "Long.Parse";
					}
					return "long.Parse";
				case DataType.SByte:
					if (App.WriteOutputInVB)
					{
						return "SByte.Parse";
					}
					return "sbyte.Parse";
				case DataType.Short:
					if (App.WriteOutputInVB)
					{
						return "Short.Parse";
					}
					return "short.Parse";
				case DataType.UnsignedInt:
					if (App.WriteOutputInVB)
					{
						return "UInteger.Parse";
					}
					return "uint.Parse";
				case DataType.UnsignedLong:
					if (App.WriteOutputInVB)
					{
						return "ULong.Parse";
					}
					return "ulong.Parse";
				case DataType.UnsignedShort:
					if (App.WriteOutputInVB)
					{
						return "UShort.Parse";
					}
					return "ushort.Parse";
				default:
					return "";
			}
		}
		else if (App.WriteOutputInJava)
		{
			switch (dataType)
			{
				case DataType.Boolean:
					return "Boolean.parseBoolean";
				case DataType.Byte:
					return "Byte.parseByte";
				case DataType.Double:
					return "Double.parseDouble";
				case DataType.Float:
					return "Float.parseFloat";
				case DataType.Int:
					return "Integer.parseInt";
				case DataType.Long:
					return "Long.parseLong";
				case DataType.SByte:
					return "Byte.parseByte";
				case DataType.Short:
					return "Short.parseShort";
				case DataType.UnsignedInt:
					return "Integer.parseInt";
				case DataType.UnsignedLong:
					return "Long.parseLong";
				case DataType.UnsignedShort:
					return "Short.parseShort";
				default:
					return "";
			}
		}

		return "";
	}

	/// <summary>
	/// Replaces everything from the call name through its closing parenthesis, keeping any trailing
	/// text such as the semicolon. For example, "gets(buf);" becomes "buf = Console.ReadLine();"
	/// for .NET. Only a call with exactly one argument is rewritten.
	/// </summary>
	public static bool ConvertGets(ref string line, string functionName)
	{
		bool success = false;

		if (CSharpStrings.StartsWith(line, 0, functionName, true, false, true))
		{
			int gdex = CSharpStrings.IndexOf(line, functionName, 0, true);

			int paren = CSharpStrings.IndexOfCharacter(line, '(', gdex);

			string region = RegionStatus.GetFunctionCallRegion(line, paren);

			if (region.Length > 0)
			{
				string[] arguments = CSharpStrings.Split(region, ',', false);
				if (arguments.Length == 1)
				{
					// parene is the index of the parenthesis that closes this call, so the
					// replaced length runs from gdex up to and including it.
					int parene = RegionStatus.LastIndexOfCloseParen(line, paren);

					if (App.WriteOutputInJava)
					{
						line = CSharpStrings.ReplaceSubstring(line, gdex, parene + 1 - gdex, arguments[0].Trim() + " = new Scanner(System.in).nextLine()");
					}
					else if (App.WriteOutputInDotNet)
					{
						line = CSharpStrings.ReplaceSubstring(line, gdex, parene + 1 - gdex, arguments[0].Trim() + " = Console.ReadLine()");
					}
					else if (App.WriteOutputInPython)
					{
						line = CSharpStrings.ReplaceSubstring(line, gdex, parene + 1 - gdex, arguments[0].Trim() + " = input()");
					}

					// success becomes true for any single-argument call, even when no language
					// branch changed the line.
					success = true;
				}
			}
		}

		return success;
	}

	/// <summary>
	/// Performs the same single-argument rewrite as ConvertGets, turning the call into an
	/// assignment from a full console line read.
	/// </summary>
	public static bool ConvertGetchar(ref string line, string functionName)
	{
		bool success = false;

		if (CSharpStrings.StartsWith(line, 0, functionName, true, false, true))
		{
			int gdex = CSharpStrings.IndexOf(line, functionName, 0, true);
			int paren = CSharpStrings.IndexOfCharacter(line, '(', gdex);
			string region = RegionStatus.GetFunctionCallRegion(line, paren);
			if (region.Length > 0)
			{
				string[] arguments = CSharpStrings.Split(region, ',', false);
				if (arguments.Length == 1)
				{
					int parene = RegionStatus.LastIndexOfCloseParen(line, paren);

					if (App.WriteOutputInJava)
					{
						line = CSharpStrings.ReplaceSubstring(line, gdex, parene + 1 - gdex, arguments[0].Trim() + " = new Scanner(System.in).nextLine()");
					}
					else if (App.WriteOutputInDotNet)
					{
						line = CSharpStrings.ReplaceSubstring(line, gdex, parene + 1 - gdex, arguments[0].Trim() + " = Console.ReadLine()");
					}
					else if (App.WriteOutputInPython)
					{
						line = CSharpStrings.ReplaceSubstring(line, gdex, parene + 1 - gdex, arguments[0].Trim() + " = input()");
					}

					success = true;
				}
			}
		}

		return success;
	}
}
