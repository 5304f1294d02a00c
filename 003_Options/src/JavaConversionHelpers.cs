/*
 * Rewrites single statements and emits member text for converting code into Java, working on plain
 * strings with index arithmetic. Most converters take the statement by ref, scan it with a moving
 * index, splice replacement text in, and many shift the index past what they inserted so the same
 * match is not processed again; scanning loops stop early when App._g83 is set. Some steps depend
 * on others here: ConvertUnsignedTypesToSigned calls ConvertUnsignedParseMethods first,
 * ConvertUnsignedCasts and ApplyUnsignedBitmask share GetUnsignedBitmask, and the wrapper-name,
 * parse-method and default-value lookups map the same _g230 kinds. Mode flags on App and settings
 * under Options select which syntax is recognized and which is written. The Append methods write
 * Java member text into a caller's StringBuilder using CRLF line breaks.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class JavaConversionHelpers
{
	internal const String DocCommentStart = "Dorbevo_doc_comment_start";
	internal const String DocCommentBody = "Dorbevo_doc_comment_body";
	internal const String DocCommentEnd = "Dorbevo_doc_comment_end";

	/// <summary>
	/// ConvertEqualityOperators returns false without changing anything when the character just
	/// before the variable is one of these, so an operand of arithmetic, unary or comparison
	/// operators is not rewritten as an equals call.
	/// </summary>
	private static readonly List<Char> OperatorsBeforeEqualityOperand = new List<Char> { '+', '-', '!', '~', '*', '/', '%', '<', '>'};
	/// <summary>
	/// The relational check uses the same set without '&lt;' and '&gt;'; ConvertRelationalOperators
	/// deals with those itself by testing for "&lt;&lt;" and "&gt;&gt;" and, before a '&gt;', for a
	/// preceding '&lt;' or ','.
	/// </summary>
	private static readonly List<Char> OperatorsBeforeRelationalOperand = new List<Char> { '+', '-', '!', '~', '*', '/', '%'};

	/// <summary>
	/// Names tried one by one by UseWrapperTypesInGenericArguments; each has an entry in
	/// GetWrapperTypeName(String), so a match in a type argument position is always replaced.
	/// </summary>
	private static readonly List<String> PrimitiveTypeNames = new List<String> { "int", "uint", "boolean", "double", "long", "ulong", "short", "ushort", "float", "char", "byte", "sbyte" };

	/// <summary>
	/// Cast text in keyword and System spelling, mapped to the unsigned kind that selects the mask
	/// from GetUnsignedBitmask or the wider signed cast in ConvertUnsignedCasts; both spellings of
	/// a width share one kind.
	/// </summary>
	private static readonly Dictionary<String, _g2429> UnsignedCasts = new Dictionary<String, _g2429> {{ "(byte)", _g2429.UnsignedByte }, { "(ushort)", _g2429.UnsignedShort }, { "(uint)", _g2429.UnsignedInt }, { "(System.Byte)", _g2429.UnsignedByte }, { "(System.UInt16)", _g2429.UnsignedShort }, {"(System.UInt32)", _g2429.UnsignedInt }};

	/// <summary>
	/// Searched in this order by ConvertEnumCastsToValues. After a conversion only the int and long
	/// entries, plain or Nullable, are removed from the statement; the "new Integer(" style entries
	/// end in '(' so the character examined after them is the start of the argument.
	/// </summary>
	private static readonly String[] NumericCasts = new String[] { "(int)", "(long)", "(short)", "(byte)", "(sbyte)", "(uint)", "(ulong)", "(ushort)", "(float)", "(double)", "(System.Nullable<int>)", "(System.Nullable<long>)", "(System.Nullable<short>)", "(System.Nullable<byte>)", "(System.Nullable<sbyte>)", "(System.Nullable<uint>)", "(System.Nullable<ulong>)", "(System.Nullable<ushort>)", "(System.Nullable<float>)", "(System.Nullable<double>)", "new Integer(", "new Long(", "new Short(", "new Byte(", "new Float(", "new Double(" };

	internal const String DefaultCatchVariableName = "e";

	/// <summary>
	/// Reports _g374.KeywordSoChangeName through ElvaLin_g2656._g2679, passing the identifier
	/// along, when _g2549._g2565 accepts it; the identifier itself is not changed here.
	/// </summary>
	public static void NotifyIfKeyword(String identifier)
	{
		if (_g2549._g2565(identifier))
		{
			ElvaLin_g2656._g2679(_g374.KeywordSoChangeName, identifier);
		}
	}

	/// <summary>
	/// Walks every "&gt;&gt;" in the statement and, when the kind _g3505._g3585 gives for the text
	/// _g3245._g3309 reads at the operator is Byte, UnsignedShort, UnsignedInt or UnsignedLong,
	/// inserts a '&gt;' to form "&gt;&gt;&gt;"; every operator that reaches the type test is
	/// reported as replaced or not replaced through ElvaLin_g2656._g2679.
	/// </summary>
	public static void ConvertUnsignedRightShift(ref String statement)
	{
		// Starting at -1 makes the first search begin at position 0; each later search starts one
		// past the previous match.
		int index = -1;
		while ((index = ElvaLin_g3076._g3122(statement, ">>", index + 1, false, true)) > -1)
		{
			if (App._g83)
				return;

			if (ElvaLin_g181._g212(statement, index + 1) > -1)
				continue;

			// In App._g24 mode a single "cin"/"cout" stream pattern anywhere in the statement
			// skips every ">>" in it, since these searches start at 0 rather than at index.
			if (App._g24 && (ElvaLin_g3076._g3122(statement, "cin >>", 0, false, true) > -1 || ElvaLin_g3076._g3122(statement, "cout >>", 0, false, true) > -1 || ElvaLin_g3076._g3122(statement, "cin>>", 0, false, true) > -1 || ElvaLin_g3076._g3122(statement, "cout>>", 0, false, true) > -1))
				continue;

			_g230 dataType = _g3505._g3585(_g3245._g3309(statement, index, _g3243.None).Trim());

			if (dataType == _g230.Byte || dataType == _g230.UnsignedShort || dataType == _g230.UnsignedInt || dataType == _g230.UnsignedLong)
			{
				statement = statement.Insert(index, ">"); // unsigned right shift for unsigned operands
				// Example: with x unsigned, "x >> 2" becomes "x >>> 2". Moving index onto the
				// inserted character makes the next search start at the third '>', which cannot
				// begin ">>" again; without it the same operator would be widened over and over.
				index++;
				ElvaLin_g2656._g2679(_g374.RightShiftReplaced);
			}
			else
			{
				ElvaLin_g2656._g2679(_g374.RightShiftNotReplaced);
			}
		}
	}

	/// <summary>
	/// Returns true when the text from _g3044._g3045 passes one of the keyword tests: "if(",
	/// "for(", "while(", "switch(" and "synchronized(" are given with their parenthesis, while do,
	/// else, try, catch and, only in App.ElvaLin_g51 mode, finally are given as bare words. Any
	/// other statement returns false.
	/// </summary>
	public static Boolean IsBlockStatement(String statement)
	{
		String newStatement = _g3044._g3045(statement);

		if (_g3044._g3048(newStatement, "if(") || _g3044._g3048(newStatement, "for(") || _g3044._g3048(newStatement, "while(") || ElvaLin_g3076._g3100(newStatement, 0, "do", false, false, true) || ElvaLin_g3076._g3100(newStatement, 0, "else", false, false, true) || ElvaLin_g3076._g3100(newStatement, 0, "try", false, false, true) || ElvaLin_g3076._g3100(newStatement, 0, "catch", false, false, true) || (App.ElvaLin_g51 && ElvaLin_g3076._g3100(newStatement, 0, "finally", false, false, true)) || _g3044._g3048(newStatement, "switch(") || _g3044._g3048(newStatement, "synchronized("))
			return true;

		return false;
	}

	public static void RemoveParenthesesFromCaseLabel(ref String statement)
	{
		int index = _g3044._g3053(statement, "case");

		if (index == -1)
			return;

		// Everything after "case" is trimmed and stripped of trailing colons and spaces, so "case
		// (5):" yields "(5)".
		String caseItem = statement.Substring(index + "case".Length).Trim().TrimEnd(':', ' ');
		if (_g3245._g3317(caseItem))
		{
			// When _g3245._g3317 accepts that text, its first and last characters are dropped
			// ("(5)" becomes "5") and the statement is rebuilt as the text ElvaLin_g3076._g3094
			// returns followed by "case 5:".
			caseItem = caseItem.Substring(1, caseItem.Length - 2);
			statement = ElvaLin_g3076._g3094(statement) + "case " + caseItem + ":";
		}
	}

	/// <summary>
	/// For each Arrays.asList( call whose argument text passes the "new " test, the word
	/// ElvaLin_g2356.ElvaLin_g2366 reads after "new " is replaced by its wrapper name when
	/// _g3505._g3579 accepts it; for example an element type int in "Arrays.asList(new int[] {1,
	/// 2})" becomes Integer.
	/// </summary>
	public static void ConvertPrimitiveArrayTypesInAsList(ref String statement)
	{
		int index = -1;
		while ((index = ElvaLin_g3076._g3122(statement, "Arrays.asList(", index + 1, false, true)) > -1)
		{
			if (App._g83)
				return;

			int parenIndex = statement.IndexOf('(', index);
			int rightParenIndex = ElvaLin_g181._g189(statement, parenIndex);
			// When ElvaLin_g181._g189 returns -1 this occurrence is skipped and the search moves
			// on to the next call.
			if (rightParenIndex > -1)
			{
				String arguments = ElvaLin_g181._g187(statement, parenIndex, rightParenIndex);

				if (arguments.Length > 0 && _g3044._g3048(arguments, "new "))
				{
					int newIndex = "new ".Length;
					String type = ElvaLin_g2356.ElvaLin_g2366(arguments.Substring(newIndex), 0);

					if (_g3505._g3579(type))
					{
						String convertedType = GetWrapperTypeName(_g3505.ElvaLin_g3576(type));

						if (convertedType.Length > 0)
						{
							// The type is searched again from parenIndex so the replacement lands
							// inside this call's arguments rather than on an earlier occurrence of
							// the same text.
							int oldTypeIndex = _g3044._g3053(statement, type, parenIndex);
							statement = ElvaLin_g3076._g3117(statement, oldTypeIndex, type.Length, convertedType);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites the text from sizeofIndex through endIndex inclusive, which is endIndex + 1 -
	/// sizeofIndex characters, into a size computed from Java SIZE constants; when no branch
	/// applies the statement is left as it was.
	/// </summary>
	public static void ConvertSizeof(ref String statement, String typeName, _g230 dataType, int sizeofIndex, int endIndex)
	{
		// The condition groups as (_g3505._g3570(dataType) && dataType != Decimal) || dataType ==
		// Char, so Char takes this branch whatever _g3570 returns and Decimal always goes to the
		// else branch.
		if (_g3505._g3570(dataType) && dataType != _g230.Decimal || dataType == _g230.Char)
		{
			String type = GetWrapperTypeName(dataType);
			// A kind without a wrapper name leaves the statement unchanged.
			if (type.Length > 0)
			{
				// Byte collapses to the literal "1"; any other wrapper becomes a division of bit
				// sizes, e.g. Integer gives "(Integer.SIZE / Byte.SIZE)", which Java evaluates as
				// 32 / 8 = 4.
				if (type == "Byte")
				{
					statement = ElvaLin_g3076._g3117(statement, sizeofIndex, endIndex + 1 - sizeofIndex, "1");
					return;
				}
				else
				{
					statement = ElvaLin_g3076._g3117(statement, sizeofIndex, endIndex + 1 - sizeofIndex, "(" + type + ".SIZE / Byte.SIZE)");
					return;
				}
			}
		}
		else
		{
			// Outside that branch only a type name accepted by ElvaLin_g4136._g4015._g3185 is
			// rewritten, with the same division applied to the name as written, e.g. "(Color.SIZE
			// / Byte.SIZE)".
			if (ElvaLin_g4136._g4015._g3185(typeName))
				statement = ElvaLin_g3076._g3117(statement, sizeofIndex, endIndex + 1 - sizeofIndex, "(" + typeName + ".SIZE / Byte.SIZE)");
		}
	}

	/// <summary>
	/// Appends the Java members for an enum: a SIZE constant in some modes, and when
	/// hasExplicitValues a value field, a lazily created lookup map and a private constructor that
	/// registers each constant, then getValue and forValue. Without explicit values getValue
	/// returns ordinal() and forValue indexes values(). Every member is indented by the text
	/// ElvaLin_g3076._g3094 takes from declarationLine plus one _g3764._g3773.
	/// </summary>
	public static void AppendJavaEnumMembers(System.Text.StringBuilder output, String declarationLine, String enumName, String underlyingType, Boolean hasExplicitValues, Boolean synchronizeMappings)
	{
		String tab = _g3764._g3773;
		String indentation = ElvaLin_g3076._g3094(declarationLine) + tab;

		// When _g3044._g3050 matches "\r\n" against the buffer, its last two characters are
		// removed, so the single line break appended below sets the spacing before the new
		// members.
		if (_g3044._g3050(output.ToString(), "\r\n"))
			output.Remove(output.Length - 2, 2);

		_g230 dataType;
		if (underlyingType.Length == 0)
		{
			dataType = _g230.Int;
		}
		else
		{
			dataType = _g3505.ElvaLin_g3576(underlyingType);
		}

		// enumDataType, the name _g3505.ElvaLin_g3581 gives for the kind, types the field, the
		// constructor parameter and the method signatures; javaDataType, the wrapper name, is the
		// map key type and the source of SIZE.
		String enumDataType = _g3505.ElvaLin_g3581(dataType);
		String javaDataType = GetWrapperTypeName(dataType);
		String valueFieldName;
		// The field name is normally the type name plus "Value" (a name "int" gives "intValue");
		// the unsigned kinds and SByte get fixed names instead, so UnsignedInt also uses
		// "intValue".
		switch (dataType)
		{
			case _g230.UnsignedInt:
				valueFieldName = "intValue";
				break;

			case _g230.UnsignedLong:
				valueFieldName = "longValue";
				break;

			case _g230.UnsignedShort:
				valueFieldName = "shortValue";
				break;

			case _g230.SByte:
				valueFieldName = "byteValue";
				break;

			default:
				valueFieldName = enumDataType + "Value";
				break;
		}

		output.Append("\r\n");

		// Only App.ElvaLin_g31 or App._g24 mode writes the constant, e.g. "public static final int
		// SIZE = java.lang.Integer.SIZE;" for the Int kind.
		if (App.ElvaLin_g31 || App._g24)
		{
			output.Append("\r\n" + indentation + "public static final int SIZE = java.lang." + javaDataType + ".SIZE;\r\n");
		}

		if (hasExplicitValues)
		{
			// Create value field

			output.Append("\r\n" + indentation + "private " + enumDataType + " " + valueFieldName + ";");

			// Create enum entries mapping

			output.Append("\r\n" + indentation + "private static java.util.HashMap<" + javaDataType + ", " + enumName + "> mappings;");

			// The generated getMappings builds the map on first use, testing for null both before
			// and inside a block synchronized on the enum class, and returns the shared static
			// map.
			output.Append("\r\n" + indentation + "private static java.util.HashMap<" + javaDataType + ", " + enumName + "> getMappings()");
			output.Append("\r\n" + indentation + "{");
			output.Append("\r\n" + indentation + tab + "if (mappings == null)");
			output.Append("\r\n" + indentation + tab + "{");
			output.Append("\r\n" + indentation + tab + tab + "synchronized (" + enumName + ".class)");
			output.Append("\r\n" + indentation + tab + tab + "{");
			output.Append("\r\n" + indentation + tab + tab + tab + "if (mappings == null)");
			output.Append("\r\n" + indentation + tab + tab + tab + "{");
			output.Append("\r\n" + indentation + tab + tab + tab + tab + "mappings = new java.util.HashMap<" + javaDataType + ", " + enumName + ">();");
			output.Append("\r\n" + indentation + tab + tab + tab + "}");
			output.Append("\r\n" + indentation + tab + tab + "}");
			output.Append("\r\n" + indentation + tab + "}");
			output.Append("\r\n" + indentation + tab + "return mappings;");
			output.Append("\r\n" + indentation + "}");
			output.Append("\r\n");

			// Create private enum constructor

			output.Append("\r\n" + indentation + "private " + enumName + "(" + enumDataType + " value)");
			output.Append("\r\n" + indentation + "{");
			output.Append("\r\n" + indentation + tab + valueFieldName + " = value;");
			// In App.ElvaLin_g31 mode with synchronizeMappings the constructor's put call is
			// wrapped in the same class-level synchronized block; every other combination writes
			// the plain put call.
			if (App.ElvaLin_g31)
			{
				if (synchronizeMappings)
				{
					output.Append("\r\n" + indentation + tab + "synchronized (" + enumName + ".class)");
					output.Append("\r\n" + indentation + tab + "{");
					output.Append("\r\n" + indentation + tab + tab + "getMappings().put(value, this);");
					output.Append("\r\n" + indentation + tab + "}");
				}
				else
				{
					output.Append("\r\n" + indentation + tab + "getMappings().put(value, this);");
				}
			}
			else
			{
				output.Append("\r\n" + indentation + tab + "getMappings().put(value, this);");
			}
			output.Append("\r\n" + indentation + "}");
			output.Append("\r\n");
		}

		// Create getValue method

		output.Append("\r\n" + indentation + "public " + enumDataType + " getValue()");
		output.Append("\r\n" + indentation + "{");

		// Explicit values return the stored field; otherwise ordinal() gives 0, 1, 2 and so on in
		// declaration order.
		if (hasExplicitValues)
			output.Append("\r\n" + indentation + tab + "return " + valueFieldName + ";");
		else
			output.Append("\r\n" + indentation + tab + "return this.ordinal();");

		output.Append("\r\n" + indentation + "}");
		output.Append("\r\n");

		// Create forValue method

		output.Append("\r\n" + indentation + "public static " + enumName + " forValue(" + enumDataType + " value)");
		output.Append("\r\n" + indentation + "{");
		// With App.ElvaLin_g31 and synchronizeMappings, forValue reads the map under the class
		// lock and, for a value with no registered constant, returns a newly constructed instance
		// instead of null.
		if (App.ElvaLin_g31)
		{
			if (synchronizeMappings)
			{
				output.Append("\r\n" + indentation + tab + "synchronized (" + enumName + ".class)");
				output.Append("\r\n" + indentation + tab + "{");
				output.Append("\r\n" + indentation + tab + tab + enumName + " enumObj = getMappings().get(value);");
				output.Append("\r\n" + indentation + tab + tab + "if (enumObj == null)");
				output.Append("\r\n" + indentation + tab + tab + "{");
				output.Append("\r\n" + indentation + tab + tab + tab + "return new " + enumName + "(value);");
				output.Append("\r\n" + indentation + tab + tab + "}");
				output.Append("\r\n" + indentation + tab + tab + "else");
				output.Append("\r\n" + indentation + tab + tab + "{");
				output.Append("\r\n" + indentation + tab + tab + tab + "return enumObj;");
				output.Append("\r\n" + indentation + tab + tab + "}");
				output.Append("\r\n" + indentation + tab + "}");
				output.Append("\r\n" + indentation + "}");
				// This early return skips the closing brace written at the end, because this
				// branch has already closed the method itself.
				return;
			}
		}
		// Otherwise forValue returns the map entry, which a Java HashMap gives as null for an
		// unknown value, or, for implicit values, the constant at that position in values(), so
		// forValue(2) yields the third constant.
		if (hasExplicitValues)
			output.Append("\r\n" + indentation + tab + "return getMappings().get(value);");
		else
			output.Append("\r\n" + indentation + tab + "return values()[value];");
		output.Append("\r\n" + indentation + "}");
	}

	/// <summary>
	/// Scans the lines strictly between startIndex and endIndex, giving each catch handler that
	/// lacks a variable a generated name and appending the innermost handler's name to each bare
	/// rethrow. Generated names are "e" for the first unnamed handler and "e2", "e3" and so on for
	/// later ones in the range. Rewrites happen in place in lines, keeping the text
	/// ElvaLin_g3076._g3094 takes from the original line in front.
	/// </summary>
	public static void AddCatchVariableNames(ref String statement, List<String> lines, int startIndex, int endIndex)
	{
		// An endIndex of -1 leaves every line untouched.
		if (endIndex > -1)
		{
			Stack<CatchHandler> catchHandlers = new Stack<CatchHandler>();
			int unnamedCatchHandlers = 0;

			for (int i = startIndex + 1; i < endIndex; i++)
			{
				String line = lines[i].Trim();

				// Lines passing this test against _g138._g139 are skipped. Other lines go through
				// _g138._g145, which moves part of the line into comment; when a line is rewritten
				// below, a non-empty comment is re-appended after _g138.ElvaLin_g141.
				if (ElvaLin_g3076._g3100(line, 0, _g138._g139, true, true, true))
				{
					// Ignore line comments
					continue;
				}

				String comment;
				_g138._g145(ref line, out comment);

				// Examine the line to look for the start or end of any try or catch block

				Boolean blockLine;
				// TrackBlock runs first, and a line it consumes as a block boundary is not
				// examined further, so a boundary line is never taken for a catch or a throw.
				CatchHandler.TrackBlock(line, catchHandlers, out blockLine);

				if (!blockLine)
				{
					Boolean start = false;

					// The bare handler form depends on the mode: exactly "Catch", exactly "catch",
					// or, in App._g24 mode, "catch(...)" after _g3044._g3045.
					if (App._g34)
						start = line == "Catch";
					else if (App.ElvaLin_g31)
						start = line == "catch";
					else if (App._g24)
						start = _g3044._g3045(line) == "catch(...)";

					if (start)
					{
						unnamedCatchHandlers++;

						String identifierName;
						// One counter serves both unnamed-handler paths, so two bare handlers in
						// the range are named "e" then "e2".
						if (unnamedCatchHandlers == 1)
							identifierName = "e";
						else
							identifierName = "e" + unnamedCatchHandlers.ToString();

						catchHandlers.Push(new CatchHandler("java.lang.Exception", identifierName));

						// App._g35 mode writes "Catch e As java.lang.Exception", every other mode
						// "catch (java.lang.Exception e)"; bare handlers are recorded with
						// java.lang.Exception as their type.
						if (App._g35)
							lines[i] = ElvaLin_g3076._g3094(lines[i]) + "Catch " + identifierName + " As java.lang.Exception";
						else
							lines[i] = ElvaLin_g3076._g3094(lines[i]) + "catch (java.lang.Exception " + identifierName + ")";

						if (comment.Length > 0)
							lines[i] += " " + _g138.ElvaLin_g141 + comment;
					}
					else if (App._g34 && ElvaLin_g3076._g3100(line, 0, "Catch", false, false, true))
					{
						// A named App._g34 handler is recorded but not rewritten. For "Catch ex As
						// IOException" the text after "Catch " splits on spaces into ex, As and
						// IOException, giving the name at item 0 and the type at item 2; without
						// "As" the whole remainder is the name and the type is recorded as Object.
						int index = ElvaLin_g3076._g3123(line, "Catch", 0, true);
						int asIndex = ElvaLin_g3076._g3123(line, "As", index, true);

						String identifierName;
						String exceptionTypeName;

						int catchStart = index + "Catch".Length + 1;
						if (asIndex > -1)
						{
							String[] arguments = ElvaLin_g3076.ElvaLin_g3121(line.Substring(catchStart).Trim(), ' ', false);

							identifierName = arguments[0].Trim();
							exceptionTypeName = arguments[2].Trim();
						}
						else
						{
							identifierName = line.Substring(catchStart).Trim();
							exceptionTypeName = "Object";
						}

						catchHandlers.Push(new CatchHandler(exceptionTypeName, identifierName));
					}
					else
					{
						if ((App.ElvaLin_g31 || App._g24) && ElvaLin_g3076._g3100(line, 0, "catch", false, false, true))
						{
							// Only a catch line passing the ')' test is handled, and
							// ElvaLin_g181._g194 must find the '(' paired with its last character;
							// otherwise the line is skipped.
							if (!_g3044._g3047(line, ')'))
								continue;
							int openParenIndex = ElvaLin_g181._g194(line, line.Length - 1);
							if (openParenIndex <= -1)
								continue;

							String arguments = ElvaLin_g181._g187(line, openParenIndex, line.Length - 1);

							String identifierName;
							String exceptionTypeName;

							// A space in the argument text means a variable is already there, e.g.
							// "IOException ex", so the names are only recorded; a single word such
							// as "IOException" gets a generated name and the line becomes "catch
							// (IOException e)".
							if (arguments.Contains(" "))
							{
								identifierName = ElvaLin_g2356._g2362(arguments, -1);
								exceptionTypeName = ElvaLin_g2356.ElvaLin_g2366(arguments, 0);
							}
							else
							{
								identifierName = "e";
								exceptionTypeName = arguments;
								unnamedCatchHandlers++;
								if (unnamedCatchHandlers > 1)
									identifierName += unnamedCatchHandlers.ToString();

								lines[i] = ElvaLin_g3076._g3094(lines[i]) + "catch (" + exceptionTypeName + " " + identifierName + ")";

								if (comment.Length > 0)
									lines[i] += " " + _g138.ElvaLin_g141 + comment;
							}

							catchHandlers.Push(new CatchHandler(exceptionTypeName, identifierName));
							// The rethrow test below cannot apply to a catch line, so the loop
							// moves on.
							continue;
						}

						// A bare rethrow takes the name of the innermost open handler: inside a
						// handler named e2, "throw;" becomes "throw e2;" and "Throw" becomes
						// "Throw e2"; outside every handler it stays as it is.
						if ((App._g34 && line == "Throw") || ((App.ElvaLin_g31 || App._g24) && line == "throw;"))
						{
							if (catchHandlers.Count > 0)
							{
								String id = catchHandlers.Peek().IdentifierName;
								if (App._g35)
									lines[i] = lines[i].TrimEnd() + " " + id;
								else
									lines[i] = lines[i].TrimEnd().TrimEnd(';') + " " + id + ";";

								if (comment.Length > 0)
									lines[i] += " " + _g138.ElvaLin_g141 + comment;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns a start and length pair into an end index expression equal to start plus length,
	/// simplified where the text allows. A start of "0" returns the length unchanged; two values
	/// that ElvaLin_g2736._g2740 classifies as Int are summed through ElvaLin_g2736._g2763; a
	/// length containing " - start" drops that subtraction, so ("i", "len - i") gives "len";
	/// anything else gives text like "i + n". unchanged is always false.
	/// </summary>
	public static String GetSubstringEndExpression(String startIndex, String length, out Boolean unchanged)
	{
		unchanged = false;

		if (startIndex == "0")
			return length;

		_g230 startType;
		_g230 lengthType;
		if (ElvaLin_g2736._g2740(startIndex, out startType) && startType == _g230.Int && ElvaLin_g2736._g2740(length, out lengthType) && lengthType == _g230.Int)
			return (ElvaLin_g2736._g2763(startIndex) + ElvaLin_g2736._g2763(length)).ToString();

		// These passes bring "-i" and "  - i" to the single spacing " - i" so the search below
		// finds the subtraction however it was written; the first pass can produce a double space,
		// as "n -i" becomes "n  - i", which the second pass collapses.
		length = ElvaLin_g3076._g3118(length, "-" + startIndex, " - " + startIndex, false, false, true);
		length = ElvaLin_g3076._g3118(length, "  - " + startIndex, " - " + startIndex, false, false, true);

		if (ElvaLin_g3076._g3122(length, " - " + startIndex, 0, false, true) > -1)
		{
			length = ElvaLin_g3076._g3118(length, " - " + startIndex, "", false, false, true);

			return length;
		}

		return startIndex + " + " + length;
	}

	/// <summary>
	/// Rewrites each two-argument .substring(start, length) so the second argument becomes an end
	/// index via GetSubstringEndExpression, e.g. "s.substring(i, n)" becomes "s.substring(i, i +
	/// n)" and "s.substring(2, n - 2)" becomes "s.substring(2, n)".
	/// </summary>
	public static void ConvertSubstringLengthToEndIndex(ref String statement)
	{
		// In App.ElvaLin_g36 mode a statement passing the "return activestring.substring" test is
		// returned unchanged.
		if (App.ElvaLin_g36 && ElvaLin_g3076._g3100(statement, 0, "return activestring.substring", true, true, true))
			return;

		int index = -1;
		while ((index = ElvaLin_g3076._g3122(statement, ".substring(", index + 1, false, true)) > -1)
		{
			if (App._g83)
				return;

			int parenIndex = statement.IndexOf('(', index);

			int rightParenIndex = ElvaLin_g181._g189(statement, parenIndex);

			// An unmatched parenthesis ends the method, so later substring calls in the same
			// statement are not visited.
			if (rightParenIndex == -1)
				return;

			String parameterString = ElvaLin_g181._g187(statement, parenIndex, rightParenIndex);
			if (parameterString.Length > 0)
			{
				String[] parameters = ElvaLin_g3076.ElvaLin_g3121(parameterString, ',', false);
				// Calls with any argument count other than two are skipped.
				if (parameters.Length == 2)
				{
					String parameter1 = parameters[0].Trim();
					String parameter2 = parameters[1].Trim();

					Boolean unchanged;
					String newValue = GetSubstringEndExpression(parameter1, parameter2, out unchanged);

					// Since unchanged always comes back false, every two-argument call is
					// rewritten, and its arguments take the "start, end" spacing even when the end
					// text is the same as before.
					if (!unchanged)
						statement = ElvaLin_g3076._g3117(statement, parenIndex + 1, rightParenIndex - parenIndex - 1, parameter1 + ", " + newValue);
				}
			}
		}
	}

	/// <summary>
	/// Replaces primitive names that stand as generic type arguments with wrapper names, e.g.
	/// "List&lt;int&gt;" becomes "List&lt;Integer&gt;" and "Map&lt;String,int&gt;" becomes
	/// "Map&lt;String,Integer&gt;"; primitives elsewhere, such as in "int x", are left alone.
	/// </summary>
	public static void UseWrapperTypesInGenericArguments(ref String statement)
	{
		if (statement.IndexOf('<') > -1)
		{
			foreach (String dataType in PrimitiveTypeNames)
			{
				int dIndex = -1;
				while ((dIndex = ElvaLin_g3076._g3123(statement, dataType, dIndex + 1, true)) > -1)
				{
					if (App._g83)
						return;

					Boolean genericArgument = false;

					char c1 = '\0';
					if (dIndex > 0)
						c1 = ElvaLin_g3076._g3140(statement, dIndex - 1);

					char c2 = '\0';
					if (dIndex + dataType.Length < statement.Length)
						c2 = ElvaLin_g3076._g3138(statement, dIndex + dataType.Length);

					// Accepted neighbours are '<' before with ',' or '>' after; ',' before with
					// '>' after; or ',' on both sides when ElvaLin_g181._g200 reports the position
					// inside angle brackets, as for the middle argument of
					// "Tuple<String,int,Long>". A '\0' at either end of the statement matches none
					// of these.
					if (c1 == '<')
					{
						if (c2 == ',' || c2 == '>')
							genericArgument = true;
					}
					else if (c1 == ',' && c2 == '>')
					{
						genericArgument = true;
					}
					else if (c1 == ',' && c2 == ',' && ElvaLin_g181._g200(statement, dIndex, _g179.Angle))
						genericArgument = true;

					if (genericArgument)
					{
						String newType = GetWrapperTypeName(dataType);
						if (newType.Length > 0)
							statement = ElvaLin_g3076._g3117(statement, dIndex, dataType.Length, newType);
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles each '{' directly preceded by ']': the bracket group before it is replaced by the
	/// result of ElvaLin_g3076.ElvaLin_g3111 applied with "[]". The loop ends at the first '{' not
	/// preceded by ']', so braces after it are not examined.
	/// </summary>
	public static void ConvertArrayInitializerDimensions(ref String statement)
	{
		int braceIndex = -1;

		while ((braceIndex = ElvaLin_g3076._g3122(statement, "{", braceIndex + 1, false, true)) > -1 && ElvaLin_g3076._g3140(statement, braceIndex - 1) == ']')
		{
			if (App._g83)
				return;

			// location is the last ']' at or before the brace and ElvaLin_g181._g199 gives the
			// index paired with it; the text from there through location inclusive is what gets
			// replaced.
			int location = statement.LastIndexOf(']', braceIndex);
			int bracketIndex = ElvaLin_g181._g199(statement, location);

			if (bracketIndex > -1)
			{
				String arrayDimensions = ElvaLin_g3076.ElvaLin_g3111(statement.Substring(bracketIndex, location + 1 - bracketIndex), "[]");

				statement = ElvaLin_g3076._g3117(statement, bracketIndex, location + 1 - bracketIndex, arrayDimensions);
			}
		}
	}

	/// <summary>
	/// Returns true only when the line passes the '#' test and one of the listed directive tests;
	/// any other directive name returns false.
	/// </summary>
	public static bool IsPreprocessorDirective(String line)
	{
		if (_g3044.ElvaLin_g3046(line, '#'))
		{
			if (_g3044._g3048(line, "#if") || _g3044._g3048(line, "#else") || _g3044._g3048(line, "#elif") || _g3044._g3048(line, "#endif") || _g3044._g3048(line, "#define") || _g3044._g3048(line, "#undefine"))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Converts static member access on primitive and wrapper names in two stages applied in array
	/// order: first the lowercase type becomes its wrapper ("int." to "Integer."), then member
	/// names are translated, so "int.MaxValue" ends as "Integer.MAX_VALUE". A statement with no '.'
	/// cannot hold any of the patterns and is skipped.
	/// </summary>
	public static void ConvertPrimitiveStaticMembers(ref String statement)
	{
		if (statement.IndexOf('.') == -1)
			return;

		// Pairs are (search, replacement). Double.MinValue maps to -Double.MAX_VALUE and Epsilon
		// maps to MIN_VALUE because Java's MIN_VALUE is the smallest positive value, not the most
		// negative one; the positive and negative infinity tests map to isInfinite like the
		// general test.
		String[] replacements = new String[]
		{
			"boolean.", "Boolean.",
			"short.", "Short.",
			"ushort.", "UShort.",
			"int.", "Integer.",
			"uint.", "UInteger.",
			"long.", "Long.",
			"ulong.", "ULong.",
			"double.", "Double.",
			"float.", "Float.",
			"char.", "Character.",
			"byte.", "Byte.",
			"sbyte.", "SByte.",
			"Byte.MaxValue", "Byte.MAX_VALUE",
			"SByte.MaxValue", "SByte.MAX_VALUE",
			"Character.MaxValue", "Character.MAX_VALUE",
			"Double.MaxValue", "Double.MAX_VALUE",
			"Float.MaxValue", "Float.MAX_VALUE",
			"Integer.MaxValue", "Integer.MAX_VALUE",
			"UInteger.MaxValue", "UInteger.MAX_VALUE",
			"Long.MaxValue", "Long.MAX_VALUE",
			"ULong.MaxValue", "ULong.MAX_VALUE",
			"Short.MaxValue", "Short.MAX_VALUE",
			"UShort.MaxValue", "UShort.MAX_VALUE",
			"Byte.MinValue", "Byte.MIN_VALUE",
			"SByte.MinValue", "SByte.MIN_VALUE",
			"Character.MinValue", "Character.MIN_VALUE",
			"Integer.MinValue", "Integer.MIN_VALUE",
			"UInteger.MinValue", "UInteger.MIN_VALUE",
			"Long.MinValue", "Long.MIN_VALUE",
			"ULong.MinValue", "ULong.MIN_VALUE",
			"Short.MinValue", "Short.MIN_VALUE",
			"UShort.MinValue", "UShort.MIN_VALUE",
			"Double.MinValue", "-Double.MAX_VALUE",
			"Float.MinValue", "-Float.MAX_VALUE",
			"Double.Epsilon", "Double.MIN_VALUE",
			"Float.Epsilon", "Float.MIN_VALUE",
			"Double.PositiveInfinity", "Double.POSITIVE_INFINITY",
			"Float.PositiveInfinity", "Float.POSITIVE_INFINITY",
			"Double.NegativeInfinity", "Double.NEGATIVE_INFINITY",
			"Float.NegativeInfinity", "Float.NEGATIVE_INFINITY",
			"Double.IsInfinity", "Double.isInfinite",
			"Float.IsInfinity", "Float.isInfinite",
			"Double.IsPositiveInfinity", "Double.isInfinite",
			"Float.IsPositiveInfinity", "Float.isInfinite",
			"Double.IsNegativeInfinity", "Double.isInfinite",
			"Float.IsNegativeInfinity", "Float.isInfinite",
			"Double.IsNaN", "Double.isNaN",
			"Float.IsNaN", "Float.isNaN"
		};

		ReplaceWholeWords(ref statement, replacements);
	}

	/// <summary>
	/// Renames parse calls on unsigned names to the signed method of the same width, e.g.
	/// "UInteger.parseUInt(s)" becomes "Integer.parseInt(s)".
	/// </summary>
	public static void ConvertUnsignedParseMethods(ref String statement)
	{
		statement = ElvaLin_g3076._g3119(statement, "SByte.parseSByte", "Byte.parseByte", true, true);
		statement = ElvaLin_g3076._g3119(statement, "UShort.parseUShort", "Short.parseShort", true, true);
		statement = ElvaLin_g3076._g3119(statement, "UInteger.parseUInt", "Integer.parseInt", true, true);
		statement = ElvaLin_g3076._g3119(statement, "ULong.parseULong", "Long.parseLong", true, true);
	}

	public static void ConvertUnsignedTypesToSigned(ref String statement)
	{
		// The parse calls are renamed before the type-name pass so full patterns such as
		// "UInteger.parseUInt" are still intact when matched.
		ConvertUnsignedParseMethods(ref statement);

		// Convert unsigned aliases to signed equivalents
		if (App._g24)
		{
			// Both tables hold the same sixteen pairs in a different order: this one replaces all
			// lowercase names before the wrapper names, the other groups each width together. In
			// both, a dotted lowercase name comes before its bare form, so "uint.MaxValue" becomes
			// "Integer.MaxValue" rather than "int.MaxValue".
			ReplaceWholeWords(ref statement, new String[]
			{
				"sbyte.", "Byte.",
				"uint.", "Integer.",
				"ulong.", "Long.",
				"ushort.", "Short.",
				"sbyte", "byte",
				"uint", "int",
				"ulong", "long",
				"ushort", "short",
				"SByte", "Byte",
				"java.lang.SByte", "java.lang.Byte",
				"UInteger", "Integer",
				"java.lang.UInteger", "java.lang.Integer",
				"ULong", "Long",
				"java.lang.ULong", "java.lang.Long",
				"UShort", "Short",
				"java.lang.UShort", "java.lang.Short"
			});
		}
		else
		{
			ReplaceWholeWords(ref statement, new String[]
			{
				"sbyte.", "Byte.",
				"sbyte", "byte",
				"SByte", "Byte",
				"java.lang.SByte", "java.lang.Byte",
				"uint.", "Integer.",
				"uint", "int",
				"UInteger", "Integer",
				"java.lang.UInteger", "java.lang.Integer",
				"ulong.", "Long.",
				"ulong", "long",
				"ULong", "Long",
				"java.lang.ULong", "java.lang.Long",
				"ushort.", "Short.",
				"ushort", "short",
				"UShort", "Short",
				"java.lang.UShort", "java.lang.Short"
			});
		}
	}

	/// <summary>
	/// Applies the array as consecutive (search, replacement) pairs in order, each pass working on
	/// the output of the ones before; with an odd length the last unpaired entry is ignored, since
	/// the loop needs i + 1 in range.
	/// </summary>
	private static void ReplaceWholeWords(ref String statement, String[] replacements)
	{
		for (int i = 0; i + 1 < replacements.Length; i += 2)
			statement = ElvaLin_g3076._g3119(statement, replacements[i], replacements[i + 1], true, true);
	}

	/// <summary>
	/// Maps UnsignedInt, UnsignedLong, UnsignedShort and Byte to the matching _g2429 value and
	/// returns true; every other kind, SByte included, gives NotApplicable and false.
	/// </summary>
	public static bool TryGetUnsignedType(_g230 dataType, out _g2429 unsignedType)
	{
		switch (dataType)
		{
			case _g230.UnsignedInt:
				unsignedType = _g2429.UnsignedInt;
				return true;

			case _g230.UnsignedLong:
				unsignedType = _g2429.UnsignedLong;
				return true;

			case _g230.UnsignedShort:
				unsignedType = _g2429.UnsignedShort;
				return true;

			case _g230.Byte:
				unsignedType = _g2429.UnsignedByte;
				return true;
		}

		unsignedType = _g2429.NotApplicable;
		return false;
	}

	/// <summary>
	/// When ElvaLin_g2736._g2738 accepts the literal, prefixes the signed Java cast of the same
	/// width if the value is above the signed maximum, and returns true only then. Decimal text is
	/// parsed as the unsigned .NET type; failing that, text longer than two characters starting
	/// with 0x or 0X is parsed as hex after the prefix. "100" as UnsignedByte stays as is, and text
	/// failing both parses, such as "300", returns false unchanged.
	/// </summary>
	public static Boolean AddCastToLargeUnsignedLiteral(ref String literal, _g2429 unsignedType)
	{
		if (ElvaLin_g2736._g2738(literal))
		{
			switch (unsignedType)
			{
				case _g2429.UnsignedByte:
					byte bTest;

					if (byte.TryParse(literal, out bTest))
					{
						// 127 is the largest signed byte, so "200" as UnsignedByte becomes
						// "(byte)200".
						if (bTest > 127)
						{
							literal = "(byte)" + literal;
							return true;
						}
					}
					else if (literal.Length > 2)
					{
						// Reached only when the decimal parse failed and the text is longer than
						// two characters, so the hex digits after the prefix are never empty;
						// "0xC8" parses as 200 and becomes "(byte)0xC8".
						if (_g3044._g3048(literal, "0x") || _g3044._g3048(literal, "0X"))
						{
							if (byte.TryParse(literal.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out bTest))
							{
								if (bTest > 127)
								{
									literal = "(byte)" + literal;
									return true;
								}
							}
						}
					}
					break;

				case _g2429.UnsignedShort:
					ushort usTest;

					if (ushort.TryParse(literal, out usTest))
					{
						// 32767 is the largest signed short, so values from 32768 to 65535 get
						// "(short)".
						if (usTest > 32767)
						{
							literal = "(short)" + literal;
							return true;
						}
					}
					else if (literal.Length > 2)
					{
						if (_g3044._g3048(literal, "0x") || _g3044._g3048(literal, "0X"))
						{
							if (ushort.TryParse(literal.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out usTest))
							{
								if (usTest > 32767)
								{
									literal = "(short)" + literal;
									return true;
								}
							}
						}
					}
					break;

				case _g2429.UnsignedInt:
					uint uiTest;

					if (uint.TryParse(literal, out uiTest))
					{
						// "3000000000" exceeds Int32.MaxValue, 2147483647, and becomes
						// "(int)3000000000".
						if (uiTest > Int32.MaxValue)
						{
							literal = "(int)" + literal;
							return true;
						}
					}
					else if (literal.Length > 2)
					{
						if (_g3044._g3048(literal, "0x") || _g3044._g3048(literal, "0X"))
						{
							if (uint.TryParse(literal.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out uiTest))
							{
								if (uiTest > Int32.MaxValue)
								{
									literal = "(int)" + literal;
									return true;
								}
							}
						}
					}
					break;

				case _g2429.UnsignedLong:
					ulong ulTest;

					if (ulong.TryParse(literal, out ulTest))
					{
						if (ulTest > Int64.MaxValue)
						{
							literal = "(long)" + literal;
							return true;
						}
					}
					else if (literal.Length > 2)
					{
						if (_g3044._g3048(literal, "0x") || _g3044._g3048(literal, "0X"))
						{
							if (ulong.TryParse(literal.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out ulTest))
							{
								if (ulTest > Int64.MaxValue)
								{
									literal = "(long)" + literal;
									return true;
								}
							}
						}
					}
					break;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns true at the first suffix that passes ElvaLin_g3076.ElvaLin_g3101 at position -1; an
	/// empty suffix list returns false.
	/// </summary>
	private static Boolean EndsWithAny(String text, params String[] suffixes)
	{
		foreach (String suffix in suffixes)
		{
			if (ElvaLin_g3076.ElvaLin_g3101(text, -1, suffix, false, false, true))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Wraps a read of an unsigned variable in a mask so the value lies in the unsigned range, e.g.
	/// with x an unsigned byte "y = x + 1" becomes "y = (x &amp; 0xFF) + 1". Writes to the
	/// variable, declarations, some argument positions and already masked uses are left alone.
	/// varIndex and varEnd mark the name and are shifted so they still point at it after the
	/// insert.
	/// </summary>
	public static void ApplyUnsignedBitmask(ref String statement, _g2429 unsignedType, String varName, ref int varIndex, ref int varEnd)
	{
		Boolean assignmentCast = false;

		// assignmentCast marks a write: the name followed by '=' that does not start "==", by a
		// compound assignment or by ++ or --, or preceded by nothing but "++" or "--"; such uses
		// are never masked.
		if (varEnd < statement.Length)
		{
			char nextChar = ElvaLin_g3076._g3138(statement, varEnd);

			if (nextChar == '=')
			{
				int equalsIndex = statement.IndexOf('=', varEnd);
				if (statement[equalsIndex + 1] != '=')
					assignmentCast = true;
			}
			else if (nextChar == '+')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, "++", true, true, true) || ElvaLin_g3076._g3100(statement, varEnd, "+=", true, true, true))
					assignmentCast = true;
			}
			else if (nextChar == '-')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, "--", true, true, true) || ElvaLin_g3076._g3100(statement, varEnd, "-=", true, true, true))
					assignmentCast = true;
			}
			else if (nextChar == '*')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, "*=", true, true, true))
					assignmentCast = true;
			}
			else if (nextChar == '/')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, "/=", true, true, true))
					assignmentCast = true;
			}
			else if (nextChar == '|')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, "|=", true, true, true))
					assignmentCast = true;
			}
			else if (nextChar == '&')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, "&=", true, true, true))
					assignmentCast = true;
			}
			else if (nextChar == '%')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, "%=", true, true, true))
					assignmentCast = true;
			}
			else if (nextChar == '<')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, "<<=", true, true, true))
					assignmentCast = true;
			}
			else if (nextChar == '>')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, ">>=", true, true, true))
					assignmentCast = true;
			}
			else if (statement.Substring(0, varIndex).Trim() == "--" || statement.Substring(0, varIndex).Trim() == "++")
				assignmentCast = true;
		}

		// Masking needs Options._g2504._g2512, a kind other than UnsignedLong (GetUnsignedBitmask
		// has no mask for it) and varIndex > 0, so a name at the very start of the statement is
		// never masked.
		if (Options._g2504._g2512 && unsignedType != _g2429.UnsignedLong && !assignmentCast && varIndex > 0)
		{
			// A name already followed by '&' is left as is, so "x & 0xFF" is not wrapped a second
			// time.
			if (varEnd < statement.Length && ElvaLin_g3076._g3138(statement, varEnd) == '&')
				return;

			// "return x;" and "return (x);" stay unmasked.
			if (ElvaLin_g3076._g3100(statement, 0, "return", true, false, true))
			{
				String returnValue = statement.TrimStart().Substring("return".Length).Trim().TrimEnd(';');
				if (returnValue == varName || returnValue == "(" + varName + ")")
					return;
			}

			char c = ElvaLin_g3076._g3140(statement, varIndex - 1);

			Boolean checkSystemTypeNames = App.ElvaLin_g51;
			Boolean checkOutObjectTypes = App.ElvaLin_g31;

			String leftOfVariable = statement.Substring(0, varIndex).TrimEnd();

			// A name right after an unsigned type name, as in "uint x = 5", is left alone; in
			// App.ElvaLin_g51 mode the System spellings count as well.
			if (EndsWithAny(leftOfVariable, "byte", "ushort", "uint"))
				return;
			if (checkSystemTypeNames && EndsWithAny(leftOfVariable, "Byte", "System.Byte", "UInt16", "System.UInt16", "UInt32", "System.UInt32"))
				return;
			// A name after ',' gets past these tests only when ElvaLin_g181._g200 reports it
			// inside both round and curly brackets; a '{' before it always returns.
			if (c == ',' && !ElvaLin_g181._g200(statement, varIndex, _g179.Round))
				return;
			if (c == '{')
				return;
			if (c == ',' && !ElvaLin_g181._g200(statement, varIndex, _g179.Curly))
				return;

			// Names passed into OutObject<...>( (App.ElvaLin_g31 mode only) or RefObject<...>( of
			// a matching unsigned type are left unmasked.
			if (checkOutObjectTypes && EndsWithAny(leftOfVariable, "OutObject<byte>(", "OutObject<ushort>(", "OutObject<uint>(", "OutObject<Byte>(", "OutObject<System.Byte>(", "OutObject<UInt16>(", "OutObject<System.UInt16>(", "OutObject<UInt32>(", "OutObject<System.UInt32>("))
				return;
			if (EndsWithAny(leftOfVariable, "RefObject<byte>(", "RefObject<ushort>(", "RefObject<uint>("))
				return;
			if (checkSystemTypeNames && EndsWithAny(leftOfVariable, "RefObject<Byte>(", "RefObject<System.Byte>(", "RefObject<UInt16>(", "RefObject<System.UInt16>(", "RefObject<UInt32>(", "RefObject<System.UInt32>("))
				return;

			Boolean shortCast = false;
			String declaredType;
			// When _g3245._g3325 yields a declared type for this position and _g3505._g3188 shows
			// it has no dimensions or suffix, an unsigned byte against a Short or UnsignedShort
			// type is masked and cast to short, while a name against its own unsigned type is left
			// alone.
			if (_g3245._g3325(statement, varIndex, out declaredType))
			{
				String prefix;
				String dimensions;
				String suffix;
				if (_g3505._g3188(declaredType, out prefix, out dimensions, out suffix, false, false) && dimensions.Length == 0 && suffix.Length == 0)
				{
					_g230 dataType = _g3505.ElvaLin_g3576(prefix);

					if ((dataType == _g230.Short || dataType == _g230.UnsignedShort) && unsignedType == _g2429.UnsignedByte)
					{
						shortCast = true;
					}
					else if (unsignedType == _g2429.UnsignedByte && dataType == _g230.Byte)
						return;
					else if (unsignedType == _g2429.UnsignedShort && dataType == _g230.UnsignedShort)
						return;
					else if (unsignedType == _g2429.UnsignedInt && dataType == _g230.UnsignedInt)
						return;
				}
			}
			else
			{
				if (c == ',')
					return; // exclude likely cast operation

				// A preceding '(' returns when the name is followed by ',', or when the character
				// before the '(' passes ElvaLin_g2356._g2358 and the word there is non-empty and
				// not accepted by _g2549._g2579; other parentheses still get the mask.
				if (c == '(')
				{
					// check if function call or cast

					if (ElvaLin_g3076._g3138(statement, varEnd) == ',')
						return;

					int leftParen = statement.LastIndexOf('(', varIndex - 1);
					if (leftParen > 0 && ElvaLin_g2356._g2358(ElvaLin_g3076._g3140(statement, leftParen - 1)))
					{
						String functionName = ElvaLin_g2356._g2363(statement, leftParen - 1);
						if (functionName.Length > 0 && !_g2549._g2579(functionName))
							return;
					}
				}
			}

			String mask = GetUnsignedBitmask(unsignedType);

			// "(short)(" is 8 characters, so with shortCast the name now starts 8 further on,
			// otherwise 1 further on after the "("; varEnd moves by the same amount, and the added
			// " & mask)" lies past it.
			if (shortCast)
			{
				statement = ElvaLin_g3076._g3117(statement, varIndex, varEnd - varIndex, "(short)(" + varName + " & " + mask + ")");

				varIndex = varIndex + "(short)(".Length;
				varEnd = varEnd + "(short)(".Length;
			}
			else
			{
				statement = ElvaLin_g3076._g3117(statement, varIndex, varEnd - varIndex, "(" + varName + " & " + mask + ")");

				varIndex = varIndex + 1;
				varEnd = varEnd + 1;
			}
		}
	}

	/// <summary>
	/// Returns mask text only when Options._g2504._g2512 is set: 0xFF, 0xFFFF, or 0xFFFFFFFFL,
	/// whose L suffix makes it a Java long rather than the int literal -1. UnsignedLong, any other
	/// kind, or the option off gives an empty string.
	/// </summary>
	public static String GetUnsignedBitmask(_g2429 unsignedType)
	{
		if (Options._g2504._g2512)
		{
			switch (unsignedType)
			{
				case _g2429.UnsignedByte:
					return "0xFF";

				case _g2429.UnsignedShort:
					return "0xFFFF";

				case _g2429.UnsignedInt:
					return "0xFFFFFFFFL";
			}
		}
		return "";
	}

	/// <summary>
	/// Handles every cast to byte, ushort or uint in keyword or System spelling. With
	/// Options._g2504._g2512 the text _g3245._g3310 returns after the cast is masked, e.g.
	/// "(uint)x" becomes "(uint)(x &amp; 0xFFFFFFFFL)"; otherwise, with Options._g2504._g2514, the
	/// cast is widened instead: (byte) to (short), (ushort) to (int), (uint) to (long).
	/// </summary>
	public static void ConvertUnsignedCasts(ref String statement)
	{
		foreach (String op in UnsignedCasts.Keys)
		{
			int castIndex = -1;
			while ((castIndex = ElvaLin_g3076._g3122(statement, op, castIndex + 1, false, true)) > -1)
			{
				if (App._g83)
					return;

				int cIndex = castIndex + op.Length;
				String subject = _g3245._g3310(statement, cIndex - 1, _g3243.UnaryOps);

				if (subject.Length > 0)
				{
					if (Options._g2504._g2512)
					{
						String mask = GetUnsignedBitmask(UnsignedCasts[op]);

						// A subject already ending in the mask and ')', with or without a space,
						// is skipped, so repeated passes do not stack masks.
						if (!ElvaLin_g3076.ElvaLin_g3101(subject, -1, mask + ")", false, false, false) && !ElvaLin_g3076.ElvaLin_g3101(subject, -1, mask + " )", false, false, false))
						{
							int index = _g3044._g3053(statement, subject, cIndex);
							int endIndex = index + subject.Length;
							// The closing text is inserted first because it lies after index,
							// which therefore stays valid for the opening '('.
							statement = statement.Insert(endIndex, " & " + mask + ")");
							statement = statement.Insert(index, "(");
						}
					}
					else if (Options._g2504._g2514)
					{
						switch (UnsignedCasts[op])
						{
							case _g2429.UnsignedByte:
								statement = ElvaLin_g3076._g3117(statement, castIndex, op.Length, "(short)");
								break;

							case _g2429.UnsignedShort:
								statement = ElvaLin_g3076._g3117(statement, castIndex, op.Length, "(int)");
								break;

							case _g2429.UnsignedInt:
								statement = ElvaLin_g3076._g3117(statement, castIndex, op.Length, "(long)");
								break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Where a numeric cast is applied to a variable's
	/// HelperClassesCPlusToJava.RefArgValueFieldName field, drops the cast and calls the matching
	/// unboxing method instead: "(int)x." plus the field name becomes "x." plus the field name plus
	/// ".intValue()". Unsigned casts use the method of the signed type of the same width.
	/// </summary>
	public static void AddValueConversionToRefArgumentCasts(ref String statement)
	{
		if (statement.IndexOf('(') == -1 || statement.IndexOf('.') == -1)
			return;

		String valueFieldName = HelperClassesCPlusToJava.RefArgValueFieldName;

		int vIndex = -1;
		while ((vIndex = ElvaLin_g3076._g3122(statement, "." + valueFieldName, vIndex + 1, false, true)) > -1)
		{
			if (App._g83)
				return;

			String variable = ElvaLin_g2356._g2363(statement, vIndex - 1);

			if (variable.Length > 0)
			{
				int rIndex = _g3044._g3055(statement, variable, vIndex);
				String left = statement.Substring(0, rIndex).TrimEnd();

				// Only text before the variable that passes the ')' test is treated as a cast; a
				// cast not in the list leaves an empty method name and no change.
				if (_g3044._g3047(left, ')'))
				{
					String valueConvertMethodName;

					if (_g3044._g3050(left, "(byte)") || _g3044._g3050(left, "(sbyte)"))
						valueConvertMethodName = "byteValue";
					else if (_g3044._g3050(left, "(short)") || _g3044._g3050(left, "(ushort)"))
						valueConvertMethodName = "shortValue";
					else if (_g3044._g3050(left, "(int)") || _g3044._g3050(left, "(uint)"))
						valueConvertMethodName = "intValue";
					else if (_g3044._g3050(left, "(long)") || _g3044._g3050(left, "(ulong)"))
						valueConvertMethodName = "longValue";
					else if (_g3044._g3050(left, "(double)"))
						valueConvertMethodName = "doubleValue";
					else if (_g3044._g3050(left, "(float)"))
						valueConvertMethodName = "floatValue";
					else
						valueConvertMethodName = "";

					if (valueConvertMethodName.Length > 0)
					{
						int valueConvertMethodIndex = vIndex + 1 + valueFieldName.Length;
						// The unboxing call is added only if not already present, then the cast
						// from its '(' up to the variable is removed; the insert lies after
						// rIndex, so rIndex stays valid for the removal.
						if (!ElvaLin_g3076._g3100(statement, valueConvertMethodIndex, "." + valueConvertMethodName, false, true, true))
							statement = statement.Insert(valueConvertMethodIndex, "." + valueConvertMethodName + "()");

						int leftParenIndex = statement.LastIndexOf('(', rIndex - 1);
						statement = statement.Remove(leftParenIndex, rIndex - leftParenIndex);
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps a primitive keyword to the wrapper name used in generated code; the unsigned and sbyte
	/// keywords get SByte, UShort, UInteger and ULong, which ConvertUnsignedTypesToSigned can
	/// rewrite to signed names. Unknown names return an empty string, which callers test through
	/// Length.
	/// </summary>
	public static String GetWrapperTypeName(String typeName)
	{
		switch (typeName)
		{
			case "float":
				return "Float";
			case "boolean":
				return "Boolean";
			case "double":
				return "Double";
			case "byte":
				return "Byte";
			case "sbyte":
				return "SByte";
			case "char":
				return "Character";
			case "short":
				return "Short";
			case "ushort":
				return "UShort";
			case "int":
				return "Integer";
			case "uint":
				return "UInteger";
			case "long":
				return "Long";
			case "ulong":
				return "ULong";
		}

		return "";
	}

	/// <summary>
	/// Same mapping keyed by kind; kinds outside the twelve listed, such as Decimal or String,
	/// return an empty string.
	/// </summary>
	public static String GetWrapperTypeName(_g230 dataType)
	{
		switch (dataType)
		{
			case _g230.Float:
				return "Float";
			case _g230.Boolean:
				return "Boolean";
			case _g230.Double:
				return "Double";
			case _g230.Byte:
				return "Byte";
			case _g230.SByte:
				return "SByte";
			case _g230.Char:
				return "Character";
			case _g230.Short:
				return "Short";
			case _g230.UnsignedShort:
				return "UShort";
			case _g230.Int:
				return "Integer";
			case _g230.UnsignedInt:
				return "UInteger";
			case _g230.Long:
				return "Long";
			case _g230.UnsignedLong:
				return "ULong";
		}

		return "";
	}

	/// <summary>
	/// True for the same twelve kinds that have wrapper names; ConvertEqualityOperators uses it to
	/// decide whether an optional variable's null test is rewritten.
	/// </summary>
	public static Boolean IsPrimitiveType(_g230 dataType)
	{
		switch (dataType)
		{
			case _g230.Int:
			case _g230.Long:
			case _g230.Short:
			case _g230.Byte:
			case _g230.SByte:
			case _g230.Double:
			case _g230.Float:
			case _g230.Char:
			case _g230.Boolean:
			case _g230.UnsignedInt:
			case _g230.UnsignedLong:
			case _g230.UnsignedShort:
				return true;
		}

		return false;
	}

	/// <summary>
	/// Unsigned kinds and SByte share the signed parse method of their width, matching the renames
	/// made by ConvertUnsignedParseMethods; other kinds return an empty string.
	/// </summary>
	public static String GetParseMethodName(_g230 dataType)
	{
		switch (dataType)
		{
			case _g230.Float:
				return "Float.parseFloat";
			case _g230.Boolean:
				return "Boolean.parseBoolean";
			case _g230.Double:
				return "Double.parseDouble";
			case _g230.Byte:
			case _g230.SByte:
				return "Byte.parseByte";
			case _g230.Short:
			case _g230.UnsignedShort:
				return "Short.parseShort";
			case _g230.Int:
			case _g230.UnsignedInt:
				return "Integer.parseInt";
			case _g230.Long:
			case _g230.UnsignedLong:
				return "Long.parseLong";
		}

		return "";
	}

	/// <summary>
	/// Accepts exactly the twelve names GetWrapperTypeName can return; the switch is
	/// case-sensitive, so "integer" gives false.
	/// </summary>
	public static Boolean IsWrapperTypeName(String typeName)
	{
		switch (typeName)
		{
			case "Float":
			case "Boolean":
			case "Double":
			case "Byte":
			case "SByte":
			case "Character":
			case "Short":
			case "UShort":
			case "Integer":
			case "UInteger":
			case "Long":
			case "ULong":
				return true;
		}

		return false;
	}

	/// <summary>
	/// Unsigned and SByte wrapper names take the default of their signed counterpart from
	/// GetDefaultValue; unknown names give an empty string, not "null".
	/// </summary>
	public static String GetWrapperTypeDefaultValue(String typeName)
	{
		switch (typeName)
		{
			case "Float":
				return GetDefaultValue(_g230.Float);
			case "Boolean":
				return GetDefaultValue(_g230.Boolean);
			case "Double":
				return GetDefaultValue(_g230.Double);
			case "Byte":
			case "SByte":
				return GetDefaultValue(_g230.Byte);
			case "Character":
				return GetDefaultValue(_g230.Char);
			case "Short":
			case "UShort":
				return GetDefaultValue(_g230.Short);
			case "Integer":
			case "UInteger":
				return GetDefaultValue(_g230.Int);
			case "Long":
			case "ULong":
				return GetDefaultValue(_g230.Long);
		}

		return "";
	}

	/// <summary>
	/// Gives the Java unboxing method for a wrapper name, the unsigned ones sharing the signed
	/// method of their width; unknown names give an empty string.
	/// </summary>
	public static String GetUnboxingMethodName(String typeName)
	{
		switch (typeName)
		{
			case "Float":
				return "floatValue";
			case "Boolean":
				return "booleanValue";
			case "Double":
				return "doubleValue";
			case "Byte":
			case "SByte":
				return "byteValue";
			case "Character":
				return "charValue";
			case "Short":
			case "UShort":
				return "shortValue";
			case "Integer":
			case "UInteger":
				return "intValue";
			case "Long":
			case "ULong":
				return "longValue";
		}

		return "";
	}

	/// <summary>
	/// The modifiers are matched with their trailing space, and internal counts only in
	/// App.ElvaLin_g51 mode.
	/// </summary>
	public static Boolean StartsWithAccessModifier(String declaration)
	{
		if (ElvaLin_g3076._g3100(declaration, 0, "private ", true, true, true) || ElvaLin_g3076._g3100(declaration, 0, "public ", true, true, true) || (App.ElvaLin_g51 && ElvaLin_g3076._g3100(declaration, 0, "internal ", true, true, true)) || ElvaLin_g3076._g3100(declaration, 0, "protected ", true, true, true))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// The tests run in order public, private, then in App.ElvaLin_g51 mode "protected internal"
	/// before "internal", then protected, so "protected internal" is reported whole rather than as
	/// one of its parts; the first match wins and no match gives an empty string.
	/// </summary>
	public static String GetAccessModifier(String memberModifier)
	{
		if (ElvaLin_g3076._g3123(memberModifier, "public", 0, true) > -1)
			return "public";
		if (ElvaLin_g3076._g3123(memberModifier, "private", 0, true) > -1)
			return "private";

		if (App.ElvaLin_g51 && ElvaLin_g3076._g3123(memberModifier, "protected internal", 0, true) > -1)
			return "protected internal";
		if (App.ElvaLin_g51 && ElvaLin_g3076._g3123(memberModifier, "internal", 0, true) > -1)
			return "internal";

		if (ElvaLin_g3076._g3123(memberModifier, "protected", 0, true) > -1)
			return "protected";

		return "";
	}

	/// <summary>
	/// Appends the ref argument field to each listed parameter name in turn, e.g. "count" becomes
	/// "count." plus HelperClassesCPlusToJava.RefArgValueFieldName, each pass working on the
	/// already updated statement.
	/// </summary>
	public static void AddValueFieldToParameters(ref String statement, List<String> parameters)
	{
		foreach (String param in parameters)
			statement = ElvaLin_g3076._g3119(statement, param, param + "." + HelperClassesCPlusToJava.RefArgValueFieldName, true, true);
	}

	public static void PadUnicodeEscapes(ref string text)
	{
		char[] escapeLetters = new char[] {'x', 'u'};
		for (int letterIndex = 0; letterIndex < escapeLetters.Length; letterIndex++)
		{
			int backslashIndex = -1;
			// The x pass runs before the u pass, so escapes converted from x are seen again in the
			// u pass and, already four digits long, are left alone. A match at position 0 ends the
			// loop, since the test is > 0.
			while (backslashIndex + 1 < text.Length && (backslashIndex = _g3044._g3053(text, System.IO.Path.DirectorySeparatorChar.ToString() + escapeLetters[letterIndex].ToString(), backslashIndex + 1)) > 0)
			{
				if (App._g83)
					return;

				// Fewer than two characters from the match onward ends the whole method.
				if (text.Length < backslashIndex + 2)
					return;

				// Only positions accepted by ElvaLin_g3076._g3129 or ElvaLin_g3076._g3128 are
				// changed, and only when ElvaLin_g2736.ElvaLin_g2796 reports a positive digit
				// count.
				if (ElvaLin_g3076._g3129(text, backslashIndex) || ElvaLin_g3076._g3128(text, backslashIndex))
				{
					int hexDigitsLength = ElvaLin_g2736.ElvaLin_g2796(text, backslashIndex + 1);

					if (hexDigitsLength > 0)
					{
						// Convert a universal-character-name from \x to \u format

						if (escapeLetters[letterIndex] == 'x' && text.Length > backslashIndex + 2)
							text = ElvaLin_g3076._g3117(text, backslashIndex + 1, 1, "u");

						// Add leading zeroes as necessary to make it 4 hex digits

						if (hexDigitsLength < 4)
							text = text.Insert(backslashIndex + 2, new String('0', 4 - hexDigitsLength));
					}
				}
			}
		}
	}

	/// <summary>
	/// When the method name starts the expression and is followed by '&lt;', or in App._g34 mode by
	/// "(Of ", prefixes it with className for a static method or "this" otherwise, e.g.
	/// "foo&lt;T&gt;(x)" becomes "this.foo&lt;T&gt;(x)". qualifier receives the prefix used, and
	/// expressionStart, methodIndex and methodEnd all move right by its length plus the dot.
	/// </summary>
	public static void QualifyGenericMethodCall(ref String statement, String methodName, Boolean isStatic, String className, ref String qualifier, ref int expressionStart, ref int methodIndex, ref int methodEnd)
	{
		if (methodIndex != expressionStart)
			return;

		int afterNameIndex = expressionStart + methodName.Length;
		if (afterNameIndex < statement.Length)
		{
			char nextChar = ElvaLin_g3076._g3138(statement, afterNameIndex);
			if (nextChar == '<' || (App._g34 && nextChar == '(' && ElvaLin_g3076._g3100(statement, afterNameIndex, "(Of ", true, false, true)))
			{
				if (isStatic)
					qualifier = className;
				else
					qualifier = "this";

				statement = statement.Insert(expressionStart, qualifier + ".");
				int insertedLength = qualifier.Length + 1;
				expressionStart = expressionStart + insertedLength;
				methodIndex = methodIndex + insertedLength;
				methodEnd = methodEnd + insertedLength;
			}
		}
	}

	/// <summary>
	/// Moves type arguments written after a qualified method name to just after its last dot, e.g.
	/// "obj.foo&lt;String&gt;(x)" becomes "obj.&lt;String&gt;foo(x)". Unqualified names and
	/// constructor calls after "new" are skipped.
	/// </summary>
	public static void MoveGenericMethodTypeArguments(ref String statement)
	{
		if (statement.IndexOf('.') == -1)
			return;

		int index = -1;
		while ((index = ElvaLin_g3076._g3122(statement, '>', index + 1)) > -1)
		{
			if (App._g83)
				return;

			if (ElvaLin_g3076._g3138(statement, index + 1) == '(')
			{
				int leftAngleIndex = ElvaLin_g181._g212(statement, index);
				if (leftAngleIndex > -1)
				{
					String qualifiedName = _g3245._g3309(statement, leftAngleIndex, _g3243.UnaryOps);
					if (qualifiedName.Length > 0 && !_g3044._g3048(qualifiedName, "new ") && qualifiedName.LastIndexOf('.') > -1)
					{
						int nameIndex = _g3044._g3055(statement, qualifiedName, leftAngleIndex);
						if (ElvaLin_g2356._g2363(statement, nameIndex - 1) != "new")
						{
							// dotIndex lies before leftAngleIndex, so removing the type arguments
							// first leaves it valid for the insert.
							int dotIndex = statement.LastIndexOf('.', leftAngleIndex);
							String typeArguments = statement.Substring(leftAngleIndex, index + 1 - leftAngleIndex);
							statement = statement.Remove(leftAngleIndex, index + 1 - leftAngleIndex);
							statement = statement.Insert(dotIndex + 1, typeArguments);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites == and != against a string literal into equals calls, e.g. 'name == "x"' becomes
	/// 'name.equals("x")', and != gives the same call with "! " before the left operand. Each
	/// literal is paired with its closing quote by ElvaLin_g3076._g3134 and the scan resumes after
	/// it; a literal followed by '.', '(' or '[', or by 'c' in App._g34 mode, is skipped, and an
	/// unterminated literal ends the scan.
	/// </summary>
	public static void ConvertStringLiteralComparisons(ref String statement)
	{
		int quoteIndex = -1;
		while ((quoteIndex = _g3044._g3053(statement, "\"", quoteIndex + 1)) > -1)
		{
			if (App._g83)
				return;

			Boolean equalsOperator = ElvaLin_g3076.ElvaLin_g3101(statement, quoteIndex - 1, "==", true, true, true);
			Boolean notEqualsOperator;
			if (equalsOperator)
				notEqualsOperator = false;
			else
				notEqualsOperator = ElvaLin_g3076.ElvaLin_g3101(statement, quoteIndex - 1, "!=", true, true, true);

			int closingQuoteIndex = ElvaLin_g3076._g3134(statement, quoteIndex);
			if (closingQuoteIndex <= -1)
				break;

			if (equalsOperator || notEqualsOperator)
			{
				char nextChar;
				if (closingQuoteIndex + 1 == statement.Length)
					nextChar = '\0';
				else
					nextChar = ElvaLin_g3076._g3138(statement, closingQuoteIndex + 1);

				if (App._g34 && nextChar == 'c')
				{
					quoteIndex = closingQuoteIndex;
				}
				else if (nextChar == '.' || nextChar == '(' || nextChar == '[')
				{
					quoteIndex = closingQuoteIndex;
				}
				else
				{
					// The nearest '=' before the quote is the last character of either operator,
					// so reading from it gives the literal and literalEnd.
					int assignIndex = statement.LastIndexOf('=', quoteIndex);
					String literal = _g3245._g3310(statement, assignIndex, _g3243.None);
					int literalEnd = _g3044._g3053(statement, literal, assignIndex) + literal.Length;

					if (equalsOperator)
					{
						int operatorIndex = _g3044._g3055(statement, "==", quoteIndex);
						statement = statement.Substring(0, operatorIndex).TrimEnd() + ".equals(" + literal.Trim() + ")" + statement.Substring(literalEnd);
						// The scan resumes from the operator position, finding the literal's
						// opening quote again and jumping to its closing quote.
						quoteIndex = _g3044._g3053(statement, "\"", operatorIndex);
						quoteIndex = ElvaLin_g3076._g3134(statement, quoteIndex);
					}
					else
					{
						int operatorIndex = _g3044._g3055(statement, "!=", quoteIndex);
						String leftOperand = _g3245._g3309(statement, operatorIndex, _g3243.None).Trim();
						if (leftOperand.Length > 0)
						{
							statement = statement.Substring(0, operatorIndex).TrimEnd() + ".equals(" + literal.Trim() + ")" + statement.Substring(literalEnd);
							int leftOperandIndex = _g3044._g3055(statement, leftOperand, operatorIndex);
							statement = statement.Insert(leftOperandIndex, " ! ");
							// operatorIndex moves by the three inserted characters of " ! ", and a
							// double space before the '!' is then collapsed to one.
							operatorIndex += 3;
							statement = ElvaLin_g3076._g3118(statement, "  ! ", " ! ", false, false, true);
							quoteIndex = _g3044._g3053(statement, "\"", operatorIndex);
							quoteIndex = ElvaLin_g3076._g3134(statement, quoteIndex);
						}
						else
						{
							quoteIndex = closingQuoteIndex;
						}
					}
				}
			}
			else
			{
				quoteIndex = closingQuoteIndex;
			}
		}
	}

	/// <summary>
	/// Emits a Java static initializer calling System.loadLibrary once per library name:
	/// loadedLibraries records names already emitted, so a repeated name writes nothing.
	/// libraryName is inserted as given, so it has to be Java expression text such as a quoted
	/// string.
	/// </summary>
	public static void AppendLoadLibraryBlock(String declarationLine, String libraryName, HashSet<String> loadedLibraries, System.Text.StringBuilder output)
	{
		if (!loadedLibraries.Contains(libraryName))
		{
			loadedLibraries.Add(libraryName);
			String indentation = ElvaLin_g3076._g3094(declarationLine);
			output.Append("\r\n" + indentation + "static");
			output.Append("\r\n" + indentation + "{");
			output.Append("\r\n" + indentation + _g3764._g3773 + "System.loadLibrary(" + libraryName + ");");
			output.Append("\r\n" + indentation + "}");
		}
	}

	/// <summary>
	/// "0" is returned for any kind _g3505._g3562 accepts, before the switch is consulted; Double
	/// gives "0R" only in App._g35 mode and "0D" otherwise, and unlisted kinds give "null".
	/// </summary>
	public static String GetDefaultValue(_g230 dataType)
	{
		if (_g3505._g3562(dataType))
			return "0";

		switch (dataType)
		{
			case _g230.String:
				return "null";
			case _g230.Double:
				if (App._g35)
					return "0R";
				return "0D";
			case _g230.Float:
				return "0F";
			case _g230.Boolean:
				return "false";
			case _g230.Object:
				return "null";
			case _g230.Char:
				return "'\\0'";
			case _g230.Decimal:
				return "new java.math.BigDecimal(0)";
			case _g230.IntPtr:
				return "System.IntPtr.Zero";
			case _g230.UIntPtr:
				return "System.UIntPtr.Zero";
		}

		return "null";
	}

	/// <summary>
	/// With ignorePrimitiveTypes false, a name that _g3505.ElvaLin_g3576 resolves to any kind but
	/// Other uses that kind's default; otherwise a name accepted by ElvaLin_g4136._g4015._g3185
	/// gives "0" and anything else "null".
	/// </summary>
	public static String GetDefaultValue(String typeName, String variableName, Boolean ignorePrimitiveTypes)
	{
		if (!ignorePrimitiveTypes)
		{
			_g230 dataType = _g3505.ElvaLin_g3576(typeName);
			if (dataType != _g230.Other)
				return GetDefaultValue(dataType);
		}

		if (ElvaLin_g4136._g4015._g3185(typeName))
			return "0";

		return "null";
	}

	/// <summary>
	/// Writes an empty public constructor named by _g4014._g4015._g2869(), indented by the text
	/// ElvaLin_g3076._g3094 takes from declarationLine, and ends with a line break.
	/// </summary>
	public static void AppendDefaultConstructor(System.Text.StringBuilder output, String declarationLine)
	{
		String indentation = ElvaLin_g3076._g3094(declarationLine);
		output.Append("\r\n" + indentation + "public " + _g4014._g4015._g2869() + "()");
		output.Append("\r\n" + indentation + "{");
		output.Append("\r\n" + indentation + "}");
		output.Append("\r\n");
	}

	/// <summary>
	/// When the character at index is '[', turns an indexer into charAt, e.g. "s[i]" with index
	/// just after s becomes "s.charAt(i)". Both brackets are replaced one-for-one before the
	/// insert, so their indexes are still right when used.
	/// </summary>
	public static void ConvertIndexerToCharAt(ref String statement, int index)
	{
		if (ElvaLin_g3076._g3138(statement, index) == '[')
		{
			int leftBracketIndex = _g3044._g3053(statement, "[", index);
			int rightBracketIndex = ElvaLin_g181._g189(statement, leftBracketIndex);
			if (rightBracketIndex > -1)
			{
				statement = ElvaLin_g3076._g3117(statement, leftBracketIndex, 1, "(");
				statement = ElvaLin_g3076._g3117(statement, rightBracketIndex, 1, ")");
				statement = statement.Insert(index, ".charAt");
			}
		}
	}

	/// <summary>
	/// When the statement, trimmed of ';' and passed through _g3044._g3045, passes the typeName +
	/// "(0)" test, the last '0' becomes a forValue call, e.g. "Color c = new Color(0);" becomes
	/// "Color c = new Color(Color.forValue(0));"; App._g35 mode adds no ';'.
	/// </summary>
	public static void ConvertEnumZeroConstruction(ref String statement, String typeName, String enumName)
	{
		if (_g3044._g3050(_g3044._g3045(statement.TrimEnd(';')), typeName + "(0)") && enumName.Length > 0)
		{
			int zeroIndex = statement.LastIndexOf('0');
			statement = statement.Substring(0, zeroIndex) + enumName + ".forValue(0))";
			if (!App._g35)
				statement = statement + ";";
		}
	}

	/// <summary>
	/// An assignment of literal 0 becomes forValue(0), e.g. "c = 0;" gives "c =
	/// Color.forValue(0);". Otherwise ".getValue()" is added after the name when '&lt;' or '&gt;'
	/// follows it directly, or, if not already there, when the text before the name passes the
	/// '&gt;', '&lt;', "&gt;=" or "&lt;=" tests.
	/// </summary>
	public static void ConvertEnumZeroUsage(ref String statement, String varName, String enumName, int varIndex, int varEnd)
	{
		if (_g3044._g3050(_g3044._g3045(statement.TrimEnd(';')), varName + "=0") && enumName.Length > 0)
		{
			int equalsIndex = statement.LastIndexOf('=');
			statement = statement.Substring(0, equalsIndex + 1) + " " + enumName + ".forValue(0)";
			if (!App._g35)
				statement = statement + ";";
			return;
		}

		if (varEnd < statement.Length)
		{
			char nextChar = ElvaLin_g3076._g3138(statement, varEnd);
			if (nextChar == '<' || nextChar == '>')
			{
				statement = statement.Insert(varEnd, ".getValue()");
				return;
			}

			if (!ElvaLin_g3076._g3100(statement, varEnd, ".getValue()", true, true, true))
			{
				String leftOfVariable = statement.Substring(0, varIndex).TrimEnd();
				if (_g3044._g3047(leftOfVariable, '>') || _g3044._g3047(leftOfVariable, '<') || _g3044._g3050(leftOfVariable, ">=") || _g3044._g3050(leftOfVariable, "<="))
					statement = statement.Insert(varEnd, ".getValue()");
			}
		}
	}

	/// <summary>
	/// Rewrites casts to enum types into forValue calls. For each parenthesized single name that
	/// ElvaLin_g4136._g4015._g3185 accepts: a nested cast, "(Color)(int)x", becomes
	/// "Color.forValue((int)x)"; a cast compared with == or != against a constant of the same enum,
	/// "(Color)x == Color.Red;", becomes "x == Color.Red.getValue();"; and a plain cast,
	/// "(Color)x", becomes "Color.forValue(x)".
	/// </summary>
	public static void ConvertCastsToEnums(ref String statement)
	{
		int leftParenIndex = -1;
		while ((leftParenIndex = ElvaLin_g3076._g3122(statement, "(", leftParenIndex + 1, false, true)) > -1)
		{
			if (App._g83)
				return;

			int rightParenIndex = ElvaLin_g181._g189(statement, leftParenIndex);
			if (rightParenIndex > -1)
			{
				String potentialEnum = ElvaLin_g181._g187(statement, leftParenIndex, rightParenIndex);
				if (ElvaLin_g2356.ElvaLin_g2361(potentialEnum) && ElvaLin_g4136._g4015._g3185(potentialEnum))
				{
					int ix = rightParenIndex + 1;
					if (ElvaLin_g3076._g3138(statement, ix) == '(')
					{
						int leftParen = statement.IndexOf('(', ix);
						int rightParen = ElvaLin_g181._g189(statement, leftParen);

						if (rightParen > -1)
						{
							String nestedCastName = ElvaLin_g181._g187(statement, leftParen, rightParen);
							// Only int, short and long inner casts take the nested form; others
							// fall through to the tests below.
							if (nestedCastName == "int" || nestedCastName == "short" || nestedCastName == "long")
							{
								String enumValue = _g3245._g3310(statement, rightParen, _g3243.None);
								if (enumValue.Length > 0)
								{
									int enumValueIndex = _g3044._g3053(statement, enumValue, rightParen) + enumValue.Length;
									statement = ElvaLin_g3076._g3117(statement, leftParenIndex, enumValueIndex - leftParenIndex, potentialEnum + ".forValue((" + nestedCastName + ")" + enumValue.Trim() + ")");
									continue;
								}
							}
						}
					}

					String expressionAfterCast = _g3245._g3310(statement, rightParenIndex, _g3243.None);
					String comparedEnum = expressionAfterCast.Trim();
					if (comparedEnum.Length > 0)
					{
						int replaceIndex = _g3044._g3053(statement, expressionAfterCast, rightParenIndex) + expressionAfterCast.Length;

						comparedEnum = _g3245._g3318(comparedEnum);

						// Casts of Enum.Parse or System.Enum.Parse results are left as they are.
						if (!_g3044._g3048(comparedEnum, "Enum.Parse") && !_g3044._g3048(comparedEnum, "System.Enum.Parse"))
						{
							char nextChar2 = ElvaLin_g3076._g3138(statement, replaceIndex);
							if ((nextChar2 == '!' && ElvaLin_g3076._g3100(statement, replaceIndex, "!=", true, true, true)) || (nextChar2 == '=' && ElvaLin_g3076._g3100(statement, replaceIndex, "==", true, true, true)))
							{
								int potentialEnumIndex = ElvaLin_g181._g194(statement, rightParenIndex);
								if (potentialEnumIndex > -1)
								{
									String op;
									if (nextChar2 == '!')
										op = "!=";
									else
										op = "==";

									int replaceIndex2 = _g3044._g3053(statement, op, replaceIndex) + op.Length;
									if (replaceIndex2 < statement.Length && ElvaLin_g3076._g3100(statement, replaceIndex2, potentialEnum, true, true, true))
									{
										int enumEndIndex = _g3044._g3053(statement, potentialEnum, replaceIndex2) + potentialEnum.Length;
										if (enumEndIndex < statement.Length && statement[enumEndIndex] == '.')
										{
											int secondDotIndex = statement.IndexOf('.', enumEndIndex);
											String otherEnum = ElvaLin_g2356.ElvaLin_g2366(statement, secondDotIndex + 1);
											if (otherEnum.Length > 0)
											{
												int afterOtherEnumIndex = _g3044._g3053(statement, otherEnum, secondDotIndex + 1) + otherEnum.Length;
												bool convertEnumComparison = false;
												// The comparison form needs the constant to end the
												// statement, which counts only in App._g35 mode, or
												// to be followed by ';', ')' or ','.
												if (afterOtherEnumIndex == statement.Length && App._g35)
													convertEnumComparison = true;
												else
												{
													char nextChar3 = ElvaLin_g3076._g3138(statement, afterOtherEnumIndex);
													if (nextChar3 == ';' || nextChar3 == ')' || nextChar3 == ',')
														convertEnumComparison = true;
												}

												if (convertEnumComparison)
												{
													statement = ElvaLin_g3076._g3117(statement, potentialEnumIndex, afterOtherEnumIndex - potentialEnumIndex, expressionAfterCast + " " + op + " " + potentialEnum + "." + otherEnum + ".getValue()");
													continue;
												}
											}
										}
									}
								}
							}

							// A plain cast is converted unless _g3505._g3585 classifies its
							// operand as Object.
							if (_g3505._g3585(comparedEnum) != _g230.Object)
								statement = ElvaLin_g3076._g3117(statement, leftParenIndex, replaceIndex - leftParenIndex, potentialEnum + ".forValue(" + comparedEnum + ")");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns numeric casts of enum values into getValue() calls, trying three shapes for each
	/// NumericCasts entry: a cast of an enum cast, "y = (int)(Color)x;" to "y =
	/// ((Color)x).getValue();"; a parenthesized '|' list of enum values, each gaining
	/// ".getValue()"; and a single enum value, "(int)A.X" to "A.X.getValue()". Only int and long
	/// casts are removed afterwards; others stay in front of the result.
	/// </summary>
	public static void ConvertEnumCastsToValues(ref String statement)
	{
		int iIndex;
		for (iIndex = 0; iIndex < NumericCasts.Length; iIndex++)
		{
			String cast = NumericCasts[iIndex];
			int cIndex = -1;
			while ((cIndex = ElvaLin_g3076._g3122(statement, cast, cIndex + 1, false, true)) > -1)
			{
				if (App._g83)
					return;

				int copyStringIndex = cIndex + cast.Length;
				char nextChar = ElvaLin_g3076._g3138(statement, copyStringIndex);

				bool valueConverted;
				if (nextChar == '(')
				{
					int leftParenIndex = statement.IndexOf('(', copyStringIndex);

					Boolean doubleParens;
					// A second '(' right after the cast, as in "(int)((Color)x)", moves
					// leftParenIndex to the inner one and is remembered so the outer pair can be
					// dropped afterwards.
					if (statement[leftParenIndex + 1] == '(')
					{
						leftParenIndex++;
						doubleParens = true;
					}
					else
					{
						doubleParens = false;
					}

					int rightParenIndex = ElvaLin_g181._g189(statement, leftParenIndex);
					if (rightParenIndex > -1)
					{
						String potentialEnum = ElvaLin_g181._g187(statement, leftParenIndex, rightParenIndex);
						if (ElvaLin_g2356.ElvaLin_g2361(potentialEnum) && ElvaLin_g4136._g4015._g3185(potentialEnum))
						{
							String enumValue = _g3245._g3310(statement, rightParenIndex, _g3243.None);
							if (enumValue.Length > 0)
							{
								int enumValueEnd = _g3044._g3053(statement, enumValue, rightParenIndex) + enumValue.Length;

								char previousChar;
								if (cIndex - 1 > 0)
									previousChar = ElvaLin_g3076._g3140(statement, cIndex - 1);
								else
									previousChar = '\0';

								// After '=', '(', ',' or '[' the value is wrapped in one pair of
								// parentheses; anywhere else an extra outer pair is added around
								// the whole result.
								if (previousChar == '=' || previousChar == '(' || previousChar == ',' || previousChar == '[')
								{
									statement = statement.Insert(enumValueEnd, ").getValue()");
									statement = statement.Insert(leftParenIndex, "(");
								}
								else
								{
									statement = statement.Insert(enumValueEnd, ").getValue())");
									statement = statement.Insert(leftParenIndex, "((");
								}

								if (cast == "(int)" || cast == "(long)" || cast == "(System.Nullable<int>)" || cast == "(System.Nullable<long>)")
									statement = statement.Remove(cIndex, cast.Length);

								if (doubleParens && ElvaLin_g3076._g3138(statement, cIndex) == '(')
								{
									int outerParenIndex = statement.IndexOf('(', cIndex);
									int outerParenEnd = ElvaLin_g181._g189(statement, outerParenIndex);
									// The outer pair from the doubled form is removed only when it
									// closes the statement: ending at Length - 2 in App._g38 mode
									// or at Length - 1 in App._g35 mode.
									if ((App._g38 && outerParenEnd == statement.Length - 2) || (App._g35 && outerParenEnd == statement.Length - 1))
									{
										statement = statement.Remove(outerParenEnd, 1);
										statement = statement.Remove(outerParenIndex, 1);
									}
								}
								continue;
							}
						}
					}

					copyStringIndex = leftParenIndex + 1;
				}

				valueConverted = false;
				if (nextChar == '(')
				{
					int parenIndex = statement.IndexOf('(', copyStringIndex - 1); // -1 in case of (( )

					// The parenthesized text is split on '|'; every part must pass
					// ElvaLin_g4136._g4015._g3232, and one failing part leaves the statement
					// unchanged.
					String[] arguments = ElvaLin_g3076.ElvaLin_g3121(ElvaLin_g181._g187(statement, parenIndex), '|', false);

					String newArgument = "";
					bool operandsConverted = true;
					for (int j = 0; j < arguments.Length; j++)
					{
						String argument = arguments[j].Trim();

						if (j > 0)
							newArgument += " | ";

						if (ElvaLin_g4136._g4015._g3232(argument))
							newArgument += argument + ".getValue()";
						else
						{
							operandsConverted = false;
							break;
						}
					}

					if (operandsConverted)
					{
						int parenEndIndex = ElvaLin_g181._g189(statement, parenIndex);
						if (parenEndIndex > -1)
						{
							// For (int) the parentheses are replaced too, so "(int)(A.X | A.Y)"
							// ends as "A.X.getValue() | A.Y.getValue()" once the cast is removed;
							// other casts keep the parentheses around the rewritten list.
							if (cast == "(int)")
								statement = ElvaLin_g3076._g3117(statement, parenIndex, parenEndIndex + 1 - parenIndex, newArgument);
							else
								statement = ElvaLin_g3076._g3117(statement, parenIndex + 1, parenEndIndex - parenIndex - 1, newArgument);

							valueConverted = true;
						}
					}
				}
				else
				{
					String subject = _g3245._g3310(statement, copyStringIndex - 1, _g3243.None).Trim();
					if (subject.Length > 0 && ElvaLin_g4136._g4015._g3232(subject))
					{
						int subjectIndex = _g3044._g3053(statement, subject, copyStringIndex);
						statement = statement.Insert(subjectIndex + subject.Length, ".getValue()");
						valueConverted = true;
					}
				}

				if (valueConverted)
				{
					// Remove int or long cast if used for an enum value
					if (cast == "(int)" || cast == "(long)" || cast == "(System.Nullable<int>)" || cast == "(System.Nullable<long>)")
						statement = statement.Remove(cIndex, cast.Length);
				}
			}
		}
	}

	/// <summary>
	/// When Options._g2504._g2518 is set and the statement assigns a new object whose type
	/// arguments equal typeArguments exactly, empties the angle brackets, e.g. with
	/// "&lt;String&gt;", "a = new ArrayList&lt;String&gt;();" becomes "a = new
	/// ArrayList&lt;&gt;();". Only the first '=' is examined, and any spacing difference in the
	/// arguments prevents the change.
	/// </summary>
	public static void UseDiamondOperator(ref String statement, String typeArguments)
	{
		if (Options._g2504._g2518 && typeArguments.Length > 0)
		{
			int equalsIndex = statement.IndexOf('=');
			if (equalsIndex > -1 && ElvaLin_g3076._g3100(statement, equalsIndex + 1, "new ", true, true, true))
			{
				int typeIndex = _g3044._g3053(statement, "new", equalsIndex + 1) + "new".Length;
				String typeName = ElvaLin_g2356.ElvaLin_g2366(statement, typeIndex);
				if (typeName.Length > 0)
				{
					int afterTypeIndex = _g3044._g3053(statement, typeName, typeIndex) + typeName.Length;
					if (afterTypeIndex < statement.Length && ElvaLin_g3076._g3138(statement, afterTypeIndex) == '<')
					{
						int leftAngleIndex = statement.IndexOf('<', afterTypeIndex);
						int rightAngleIndex = ElvaLin_g181.ElvaLin_g211(statement, leftAngleIndex);
						if (rightAngleIndex > -1 && statement.Substring(leftAngleIndex, rightAngleIndex + 1 - leftAngleIndex) == typeArguments)
							statement = statement.Remove(leftAngleIndex + 1, rightAngleIndex - leftAngleIndex - 1);
					}
				}
			}
		}
	}

	/// <summary>
	/// Prefixes references to the namespaces _g2529.ElvaLin_g2531 lists for _g4014._g4015._g2875
	/// with that name when ElvaLin_g4136._g4015._g3173 accepts the full name, e.g. with R as that
	/// name and N a listed namespace, "N.Foo" becomes "R.N.Foo". In App._g34 mode only "My" and
	/// names starting with "My." are handled.
	/// </summary>
	public static void QualifyNamespaceReferences(ref String statement)
	{
		if (_g4014._g4015._g2875.Length > 0)
		{
			List<String> namespaces = _g2529.ElvaLin_g2531(_g4014._g4015._g2875);
			if (namespaces != null)
			{
				foreach (String namespaceName in namespaces)
				{
					if (App._g34 && namespaceName != "My" && !_g3044._g3048(namespaceName, "My."))
						continue;

					int index = -1;
					while ((index = ElvaLin_g3076._g3123(statement, namespaceName + ".", index + 1, true)) > -1)
					{
						if (App._g83)
							return;

						int dotIndex = statement.IndexOf('.', index + namespaceName.Length);
						String memberName = ElvaLin_g2356.ElvaLin_g2366(statement, dotIndex + 1);
						if (memberName.Length > 0 && ElvaLin_g4136._g4015._g3173(_g4014._g4015._g2875 + "." + namespaceName + "." + memberName))
						{
							statement = ElvaLin_g3076._g3117(statement, index, namespaceName.Length, _g4014._g4015._g2875 + "." + namespaceName);
							// index moves by the inserted prefix plus dot, so it points at the
							// original namespace text and the next search, one character further,
							// cannot prefix the same reference again.
							index += _g4014._g4015._g2875.Length + 1;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites == and != beside the variable into equals or compareTo calls and returns true when
	/// it changed something. With the variable on the left, a null operand gives isPresent tests
	/// for optional variables, Decimal uses compareTo, and other types use equals with "! " added
	/// for !=. With the variable on the right only App._g24 mode rewrites, to varName.equals(left).
	/// varIndex and varEnd follow the name through the '!' inserts.
	/// </summary>
	public static Boolean ConvertEqualityOperators(ref String statement, String varName, _g230 dataType, Boolean isOptional, ref int varIndex, ref int varEnd)
	{
		Boolean equalsOperator;
		Boolean notEqualsOperator;

		if (varEnd < statement.Length)
		{
			// A ')' test on the text before the variable returns false at once, with no change.
			if (_g3044._g3047(statement.Substring(0, varIndex), ')'))
				return false;

			equalsOperator = ElvaLin_g3076._g3100(statement, varEnd, "==", true, true, true);
			if (equalsOperator)
				notEqualsOperator = false;
			else
				notEqualsOperator = ElvaLin_g3076._g3100(statement, varEnd, "!=", true, true, true);

			if (equalsOperator || notEqualsOperator)
			{
				if (varIndex > 0)
				{
					char previousChar = ElvaLin_g3076._g3140(statement, varIndex - 1);
					if (OperatorsBeforeEqualityOperand.Contains(previousChar))
						return false;
				}

				int operatorIndex;
				if (equalsOperator)
					operatorIndex = _g3044._g3053(statement, "==", varEnd);
				else
					operatorIndex = _g3044._g3053(statement, "!=", varEnd);

				String operand = _g3245._g3310(statement, operatorIndex + 1, _g3243.None).Trim();
				int operandEnd = _g3044._g3053(statement, operand, operatorIndex) + operand.Length;

				if (operand == "null")
				{
					// Only optional variables are changed against null, and only when
					// Options._g3883._g3885 is set and either Options._g3883._g3887 is off or the
					// type is not primitive: "x == null" becomes " ! x.isPresent()" and "x !=
					// null" becomes "x.isPresent()".
					if (isOptional && Options._g3883._g3885 && (!Options._g3883._g3887 || !IsPrimitiveType(dataType)))
					{
						if (equalsOperator)
							statement = ElvaLin_g3076._g3117(statement, varIndex, operandEnd - varIndex, " ! " + varName + ".isPresent()");
						else
							statement = ElvaLin_g3076._g3117(statement, varEnd, operandEnd - varEnd, ".isPresent()");
						return true;
					}
					return false;
				}

				String replacement;
				// For Decimal, "d != e" becomes "d.compareTo(e) != 0" and gets no '!' prefix,
				// since the comparison already carries the sense.
				if (dataType == _g230.Decimal)
				{
					if (notEqualsOperator)
						replacement = ".compareTo(" + operand + ") != 0";
					else
						replacement = ".compareTo(" + operand + ") == 0";
					statement = ElvaLin_g3076._g3117(statement, varEnd, operandEnd - varEnd, replacement);
				}
				else
				{
					replacement = ".equals(" + operand + ")";
					statement = ElvaLin_g3076._g3117(statement, varEnd, operandEnd - varEnd, replacement);
				}

				if (notEqualsOperator && dataType != _g230.Decimal)
				{
					// For equals-based !=, "a != b" becomes "! a.equals(b)", and a space goes
					// before the '!' when the character before it is not a space, so "(a != b)"
					// ends as "( ! a.equals(b))".
					statement = statement.Insert(varIndex, "! ");
					varIndex = varIndex + "! ".Length;
					varEnd = varEnd + "! ".Length;
					if (varIndex > 2 && statement[varIndex - 3] != ' ')
					{
						statement = statement.Insert(varIndex - 2, " ");
						varIndex = varIndex + 1;
						varEnd = varEnd + 1;
					}
				}
				return true;
			}
		}

		char nextChar;
		if (varEnd == statement.Length)
			nextChar = '\0';
		else
			nextChar = ElvaLin_g3076._g3138(statement, varEnd);

		if (nextChar == '.' || nextChar == '(' || nextChar == '[' || nextChar == '+')
			return false;

		equalsOperator = false;
		notEqualsOperator = false;
		if (ElvaLin_g3076.ElvaLin_g3101(statement, varIndex - 1, "==", true, true, true))
			equalsOperator = true;
		else if (ElvaLin_g3076.ElvaLin_g3101(statement, varIndex - 1, "!=", true, true, true))
			notEqualsOperator = true;

		if (equalsOperator || notEqualsOperator)
		{
			int operatorIndex;
			if (equalsOperator)
				operatorIndex = _g3044._g3055(statement, "==", varIndex);
			else
				operatorIndex = _g3044._g3055(statement, "!=", varIndex);

			String leftOperand = _g3245._g3309(statement, operatorIndex, _g3243.None).Trim();
			if (leftOperand.Length > 0)
			{
				int leftOperandIndex = _g3044._g3055(statement, leftOperand, operatorIndex);
				// Right-operand form: "b == x" becomes "x.equals(b)", and varIndex is searched
				// again because the name moved to the front; other modes return false.
				if (App._g24)
				{
					String comparison = varName + ".equals(" + leftOperand + ")";
					statement = ElvaLin_g3076._g3117(statement, leftOperandIndex, varEnd - leftOperandIndex, comparison);
					varIndex = ElvaLin_g3076._g3123(statement, varName, leftOperandIndex, true);
					varEnd = varIndex + varName.Length;
				}
				else
					return false;

				if (notEqualsOperator)
				{
					statement = statement.Insert(leftOperandIndex, "! ");
					varIndex = varIndex + "! ".Length;
					varEnd = varEnd + "! ".Length;
					if (leftOperandIndex > 0 && statement[leftOperandIndex - 1] != ' ')
					{
						statement = statement.Insert(leftOperandIndex, " ");
						varIndex = varIndex + 1;
						varEnd = varEnd + 1;
					}
				}
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Rewrites &lt;, &lt;=, &gt; and &gt;= after the variable into compareTo calls, e.g. "a &lt;
	/// b" becomes "a.compareTo(b) &lt; 0". Shifts, a '&gt;' after '&lt;' or ',', and variables
	/// after an arithmetic or unary operator are left alone. It returns true whenever an operator
	/// passed these checks, even if a null operand or the App.ElvaLin_g31 String rule left the text
	/// unchanged apart from spacing.
	/// </summary>
	public static Boolean ConvertRelationalOperators(ref String statement, String varName, _g230 dataType, int varIndex, int varEnd)
	{
		if (varEnd < statement.Length)
		{
			if (_g3044._g3047(statement.Substring(0, varIndex), ')'))
				return false;

			String op = "";
			char nextChar = ElvaLin_g3076._g3138(statement, varEnd);
			if (nextChar == '<')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, "<<", true, true, true))
					return false;

				// A space is put between the name and the operator, so the operator starts at
				// varEnd + 1, which the offsets below rely on.
				statement = ElvaLin_g3076._g3118(statement, varName + "<", varName + " <", false, false, true);
				if (varEnd < statement.Length && ElvaLin_g3076._g3100(statement, varEnd, "<=", true, true, true))
					op = "<=";
				else
					op = "<";
			}
			else if (nextChar == '>')
			{
				if (ElvaLin_g3076._g3100(statement, varEnd, ">>", true, true, true))
					return false;

				char previousChar;
				if (varIndex > 0)
					previousChar = ElvaLin_g3076._g3140(statement, varIndex - 1);
				else
					previousChar = '\0';

				if (previousChar != '<' && previousChar != ',')
				{
					statement = ElvaLin_g3076._g3118(statement, varName + ">", varName + " >", false, false, true);
					if (varEnd < statement.Length && ElvaLin_g3076._g3100(statement, varEnd, ">=", true, true, true))
						op = ">=";
					else
						op = ">";
				}
			}

			if (op.Length > 0)
			{
				if (varIndex > 0)
				{
					char previousChar = ElvaLin_g3076._g3140(statement, varIndex - 1);
					if (OperatorsBeforeRelationalOperand.Contains(previousChar))
						return false;
				}

				// afterOperatorIndex is the first position past the operator given that space; a
				// space is added there if missing, so "a <b" is read like "a < b".
				int afterOperatorIndex = varEnd + 1 + op.Length;
				if (statement[afterOperatorIndex] != ' ')
					statement = statement.Insert(afterOperatorIndex, " ");

				if (dataType == _g230.String)
				{
					if (!App.ElvaLin_g31)
					{
						// For String the operand is located after the operator and replaced the
						// same way; App.ElvaLin_g31 mode leaves String comparisons unchanged.
						int operatorIndex = _g3044._g3053(statement, op, varEnd);
						String operand = _g3245._g3310(statement, operatorIndex + op.Length - 1, _g3243.None);
						if (operand.Trim() != "null")
						{
							int operandEnd = _g3044._g3053(statement, operand, operatorIndex) + operand.Length;
							statement = ElvaLin_g3076._g3117(statement, varEnd, operandEnd - varEnd, ".compareTo(" + operand.Trim() + ") " + op + " 0");
						}
					}
				}
				else
				{
					String operand = _g3245._g3310(statement, varEnd + op.Length + 1, _g3243.None);
					if (operand.Trim() != "null")
						statement = ElvaLin_g3076._g3117(statement, varEnd, op.Length + 2 + operand.Length, ".compareTo(" + operand + ") " + op + " 0");
				}
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Rewrites array creation of a type that _g4014._g4015.ElvaLin_g2856 or _g2854 accepts into a
	/// cast of an Object array, e.g. "new T[n]" becomes "(T[])new Object[n]", and reports
	/// _g374.InstantiationOfArrayOfGenericTypeParamConverted. Each consecutive bracket group adds
	/// "[]", or a group built by ElvaLin_g3076.ElvaLin_g3146 from the comma count when it holds
	/// several sizes; in App._g24 mode a '*' after the type is stepped over and dropped.
	/// </summary>
	public static void ConvertGenericArrayCreation(ref String statement)
	{
		int newIndex = -1;
		while ((newIndex = ElvaLin_g3076._g3123(statement, "new", newIndex + 1, true)) > -1)
		{
			if (App._g83)
				return;

			int typeIndex = newIndex + "new".Length;
			String typeName = ElvaLin_g2356.ElvaLin_g2366(statement, typeIndex);
			int afterTypeIndex = _g3044._g3053(statement, typeName, typeIndex) + typeName.Length;
			if (App._g24 && ElvaLin_g3076._g3138(statement, afterTypeIndex) == '*')
				afterTypeIndex = statement.IndexOf('*', afterTypeIndex) + 1;

			if (ElvaLin_g3076._g3138(statement, afterTypeIndex) == '[')
			{
				if (_g4014._g4015.ElvaLin_g2856(typeName) || _g4014._g4015._g2854(typeName))
				{
					String dimensions = "";
					// Starting rightBracketIndex one before the first '[' makes the first IndexOf
					// land on it; the loop continues while another '[' follows directly.
					int rightBracketIndex = afterTypeIndex - 1;
					do
					{
						int leftBracketIndex = statement.IndexOf('[', rightBracketIndex + 1);
						rightBracketIndex = ElvaLin_g181._g189(statement, leftBracketIndex);
						String[] sizes = ElvaLin_g3076.ElvaLin_g3121(ElvaLin_g181._g187(statement, leftBracketIndex, rightBracketIndex), ',', false);
						if (sizes.Length == 1)
							dimensions += "[]";
						else
							dimensions = dimensions + "[" + ElvaLin_g3076.ElvaLin_g3146(sizes.Length - 1, ",") + "]";

						if (App._g83)
							return;
					} while (rightBracketIndex + 1 < statement.Length && ElvaLin_g3076._g3138(statement, rightBracketIndex + 1) == '[');

					statement = ElvaLin_g3076._g3117(statement, newIndex, afterTypeIndex - newIndex, "(" + typeName + dimensions + ")new Object");
					ElvaLin_g2656._g2679(_g374.InstantiationOfArrayOfGenericTypeParamConverted);
				}
			}
		}
	}

	/// <summary>
	/// Expands trailing parts of the root name _g4014._g4015._g2875 to the full name, trying longer
	/// suffixes in turn: for "A.B.C" it tries "C." then "B.C.", so "C.Foo" becomes "A.B.C.Foo" when
	/// ElvaLin_g4136._g4015._g3173 accepts "C.Foo". A name without a dot changes nothing, and the
	/// leading part alone is never tried.
	/// </summary>
	public static void ExpandPartialNamespaceReferences(ref String statement)
	{
		String rootNamespace = _g4014._g4015._g2875;
		if (rootNamespace.Length > 0)
		{
			// In App._g24 mode "::" separators become dots first, so "A::B" is handled as "A.B".
			if (App._g24)
				rootNamespace = rootNamespace.Replace("::", ".");

			int dotIndex = rootNamespace.Length;
			while ((dotIndex = rootNamespace.LastIndexOf('.', dotIndex - 1)) > 0)
			{
				String lastPart = rootNamespace.Substring(dotIndex + 1);
				int index = -1;
				while ((index = ElvaLin_g3076._g3123(statement, lastPart + ".", index + 1, true)) > -1)
				{
					String memberName = ElvaLin_g2356.ElvaLin_g2366(statement, index + (lastPart + ".").Length);
					if (memberName.Length > 0 && ElvaLin_g4136._g4015._g3173(lastPart + "." + memberName))
					{
						statement = ElvaLin_g3076._g3117(statement, index, lastPart.Length, rootNamespace);
						// index moves past the inserted prefix so it points at the original part
						// again, and the next search, one character further, cannot expand the
						// same reference twice.
						index += rootNamespace.Length - lastPart.Length;
					}
				}
			}
		}
	}
}
