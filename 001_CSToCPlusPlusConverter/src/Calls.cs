/*
 * Rewrites one line of already partly converted text at a time, replacing .NET library usage with
 * C++ equivalents or helper-class calls. It handles Convert.ToX calls, ToString calls,
 * Debug.Assert, Environment members, Action and Func delegates, string member names and generic
 * constraints. Each method takes the line by ref and edits it in place. Loops check
 * App.CancelRequested and return early, which can leave a line partly rewritten. Work with no C++
 * equivalent is reported through IssuesAndSuggestions.Report, and any helper class a rewrite calls
 * is recorded with HelperClassUsage.MarkUsed. ConvertLibraryReferences hands template lines to
 * ConvertGenericConstraints, which may insert new lines into the shared list after lineIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace CSharpToCPlusPlus;

static class Calls
{
	/// <summary>
	/// Only the callee text between the match and its '(' is replaced. The argument list stays
	/// untouched, so nested calls inside it are kept as written.
	/// </summary>
	public static void ConvertConvertClassCalls(ref string line)
	{
		if (!line.Contains("Convert::To"))
			return;
		// Normalises the qualified form first, so a single search text covers both spellings.
		line = StringUtilities.ReplaceWhole(line, "System::Convert", "Convert", true, true);
		// i starts at -1 so the first search begins at 0. Each rewrite removes the "Convert::To"
		// text at i, so searching from i + 1 never finds the same call twice.
		var i = -1;
		while ((i = StringUtilities.FindText(line, "Convert::To", i + 1, true, true)) > -1)
		{
			if (App.CancelRequested)
				return;
			// Matches that Identifiers.IsQualifiedReference flags are skipped without any change
			// or report.
			if (!Identifiers.IsQualifiedReference(line, i))
			{
				// The name is read just past "Convert::", so "Convert::ToInt32(x)" gives
				// "ToInt32".
				var methodName = Identifiers.GetMemberNameAt(line, i + "Convert::".Length);
				if (methodName.Length > 0)
				{
					// Maps each method to the C++ type used as a cast or template argument.
					// ToDecimal and unrecognised names map to an empty string.
					var dotNetCastText = methodName switch
					{
						"ToBoolean" => "bool",
						"ToChar" => "wchar_t",
						"ToDecimal" => "",
						"ToDouble" => "double",
						"ToByte" => "DorbevoCoreTempUnsignedChar",
						"ToSByte" => "DorbevoCoreTempSignedChar",
						"ToInt16" => "short",
						"ToInt32" => "int",
						"ToInt64" => "DorbevoCoreTempLong",
						"ToSingle" => "float",
						"ToString" => "std::wstring",
						"ToUInt16" => "DorbevoCoreTempUnsignedShort",
						"ToUInt32" => "DorbevoCoreTempUnsignedInt",
						"ToUInt64" => "DorbevoCoreTempUnsignedLong",
						_ => ""
					};
					// An empty mapping leads to the else branch, which reports
					// NoEquivalentToConvertClassMethod and leaves the call as written.
					if (dotNetCastText.Length > 0)
					{
						var openBracketPos = line.IndexOf('(', i);
						// Calls whose closing parenthesis is not on this line are left unchanged
						// and are not reported.
						if (openBracketPos > -1 && Brackets.FindClosingParenthesis(line, openBracketPos) > -1)
						{
							var convertOperandText = Brackets.GetEnclosedText(line, openBracketPos);
							// Only single-argument calls are converted. "Convert::ToInt32(s, 16)"
							// splits into two top-level parts and is left as is.
							if (convertOperandText.Length > 0 && StringUtilities.SplitTopLevel(convertOperandText, ',', false).Length == 1)
							{
								var convertOperandDataType = TypeInference.InferDataType(convertOperandText);
								var ok = false;
								if (methodName == "ToString")
								{
									// The numeric shortcut is skipped when the string option is
									// the u16 or u32 string type.
									if (TypeInference.IsNumeric(convertOperandDataType) && Options.Current.StringType != GenericStringMethodOption.StdU16String && Options.Current.StringType != GenericStringMethodOption.StdU32String)
									{
										// continue skips the static_cast fallback:
										// "Convert::ToString(n)" with an int n becomes
										// "std::to_wstring(n)".
										line = line.Substring(0, i) + "std::to_wstring" + line.Substring(openBracketPos);
										continue;
									}
									// If neither branch applies, ok stays false and the call
									// becomes static_cast<std::wstring>(...).
									if (TypeConversion.CanUseToStringHelper(convertOperandText))
									{
										ok = true;
										line = line.Substring(0, i) + DotNetToCPlusHelperClasses.StringHelperClassName + "::toString" + line.Substring(openBracketPos);
										HelperClassUsage.MarkUsed(HelperClass.StringHelper);
									}
								}
								else if (convertOperandDataType == DataType.String)
								{
									// String operands use the standard parsing functions. For
									// example, "Convert::ToInt32(s)" becomes "std::stoi(s)".
									if (methodName == "ToInt32")
									{
										line = line.Substring(0, i) + "std::stoi" + line.Substring(openBracketPos);
										continue;
									}
									if (methodName == "ToUInt32")
									{
										line = line.Substring(0, i) + "std::stoul" + line.Substring(openBracketPos);
										continue;
									}
									if (methodName == "ToInt64")
									{
										line = line.Substring(0, i) + "std::stoll" + line.Substring(openBracketPos);
										continue;
									}
									if (methodName == "ToUInt64")
									{
										line = line.Substring(0, i) + "std::stoull" + line.Substring(openBracketPos);
										continue;
									}
									if (methodName == "ToSingle")
									{
										line = line.Substring(0, i) + "std::stof" + line.Substring(openBracketPos);
										continue;
									}
									if (methodName == "ToDouble")
									{
										line = line.Substring(0, i) + "std::stod" + line.Substring(openBracketPos);
										continue;
									}
									// Remaining string targets go through the helper template:
									// "Convert::ToInt16(s)" becomes
									// "<helper>::fromString<short>(s)".
									ok = true;
									line = line.Substring(0, i) + DotNetToCPlusHelperClasses.StringHelperClassName + "::fromString<" + dotNetCastText + ">" + line.Substring(openBracketPos);
									HelperClassUsage.MarkUsed(HelperClass.StringHelper);
								}
								else if (convertOperandDataType == DataType.Double || convertOperandDataType == DataType.Float || convertOperandDataType == DataType.Decimal)
								{
									// Floating-point operands converted to integer types call a
									// helper member named after the .NET method, such as
									// "<helper>::ToInt32(d)". Other targets fall through to
									// static_cast.
									switch (methodName)
									{
										case "ToSByte":
										case "ToByte":
										case "ToInt16":
										case "ToUInt16":
										case "ToInt32":
										case "ToUInt32":
										case "ToInt64":
										case "ToUInt64":
										{
											ok = true;
											line = line.Substring(0, i) + DotNetToCPlusHelperClasses.FloatingPointToIntegerHelperClassName + "::" + methodName + line.Substring(openBracketPos);
											HelperClassUsage.MarkUsed(HelperClass.FloatingPointToIntegerHelper);
											break;
										}
									}
								}
								if (!ok)
									line = line.Substring(0, i) + "static_cast<" + dotNetCastText + ">" + line.Substring(openBracketPos);
							}
						}
					}
					else
						IssuesAndSuggestions.Report(ConversionProblem.NoEquivalentToConvertClassMethod);
				}
			}
		}
	}

	/// <summary>
	/// First rewrites "x.ToString()" or "x-&gt;ToString()" when the operand's type allows it. Then
	/// it reports NoEquivalentToToString if any ToString( call is still present, except calls
	/// qualified by the string helper class.
	/// </summary>
	public static void ConvertToStringCalls(ref string line)
	{
		var i = -1;
		while ((i = StringUtilities.FindText(line, "ToString()", i + 1, false, true)) > -1)
		{
			if (App.CancelRequested)
				return;
			int memberAccessPos;

			// memberAccessPos holds the index of the '.' or of the '-' in "->". A ToString() with
			// neither in front is not rewritten here.
			if (i > 0 && line[i - 1] == '.')
				memberAccessPos = i - 1;
			else if (i > 0 && StringUtilities.EndsAt(line, i - 1, "->", false, true, true))
				memberAccessPos = i - 2;
			else
				memberAccessPos = -1;

			if (memberAccessPos > -1)
			{
				var operand = StatementLines.GetOperandBefore(line, memberAccessPos, OperandOptions.None).Trim();
				if (operand.Length > 0)
				{
					// For Visual Basic and Java sources, a leading return keyword is removed from
					// the operand text so it is not wrapped in the call.
					if (App.IsVisualBasicSource && StringUtilities.MatchesAt(operand, 0, "return", false, false, true))
						operand = operand.Substring("return".Length).TrimStart();
					else if (App.IsJavaSource && StringUtilities.MatchesAt(operand, 0, "return", false, false, true))
						operand = operand.Substring("return".Length).TrimStart();

					// The start is found before NormalizeOperand runs, so the replaced span covers
					// the operand as it appears in the line.
					var operandStartPos = TextSearch.FindOperandStart(line, operand, memberAccessPos);
					// Because "ToString()" contains no nested parentheses, the first ')' after the
					// member access closes it. "s = n.ToString();" becomes "s =
					// std::to_wstring(n);".
					var closeBracketPos = line.IndexOf(')', memberAccessPos);
					operand = StatementLines.NormalizeOperand(operand);
					if (TypeInference.IsNumeric(TypeInference.InferDataType(operand)) && Options.Current.StringType != GenericStringMethodOption.StdU16String && Options.Current.StringType != GenericStringMethodOption.StdU32String)
						line = line.Substring(0, operandStartPos) + "std::to_wstring(" + operand + ")" + line.Substring(closeBracketPos + 1);
					else if (TypeConversion.CanUseToStringHelper(operand))
					{
						line = line.Substring(0, operandStartPos) + DotNetToCPlusHelperClasses.StringHelperClassName + "::toString(" + operand + ")" + line.Substring(closeBracketPos + 1);
						HelperClassUsage.MarkUsed(HelperClass.StringHelper);
					}
				}
			}
		}

		// Operands that were neither numeric nor helper-eligible are still in the line, so this
		// pass reports them.
		var found = false;
		if (StringUtilities.FindText(line, ".ToString(", 0, false, true) > -1 || StringUtilities.FindText(line, "->ToString(", 0, false, true) > -1)
			found = true;
		else
		{
			var qualifiedPos = -1;
			// "::ToString(" only counts when its qualifier is not the string helper class, so the
			// helper calls written above do not trigger a report.
			while ((qualifiedPos = StringUtilities.FindText(line, "::ToString(", qualifiedPos + 1, false, true)) > -1)
			{
				if (Identifiers.GetQualifierBefore(line, qualifiedPos - 1) != DotNetToCPlusHelperClasses.StringHelperClassName)
				{
					found = true;
					break;
				}
			}
		}

		if (found)
			IssuesAndSuggestions.Report(ConversionProblem.NoEquivalentToToString);
	}

	/// <summary>
	/// Recognises a using directive for System in either the C++ form or the .NET form, matched
	/// from the first character.
	/// </summary>
	public static bool IsUsingSystem(string line)
	{
		return StringUtilities.MatchesAt(line, 0, "using namespace System", true, true, true) || StringUtilities.MatchesAt(line, 0, "using System", true, true, true);
	}

	/// <summary>
	/// After renaming, any assert whose argument text contains a comma gets an extra pair of
	/// parentheses: "assert(c, m)" becomes "assert((c, m))". assert is a macro, and a bare comma
	/// would otherwise split its argument.
	/// </summary>
	public static void ConvertDebugAssert(ref string line)
	{
		line = StringUtilities.ReplaceWhole(line, "System::Diagnostics::Debug::Assert(", "assert(", true, true);
		line = StringUtilities.ReplaceWhole(line, "Debug::Assert(", "assert(", true, true);

		var i = -1;
		while ((i = StringUtilities.FindWord(line, "assert(", i + 1, true)) > -1)
		{
			if (App.CancelRequested)
				return;
			var openBracketPos = line.IndexOf('(', i);
			var closeBracketPos = Brackets.FindClosingParenthesis(line, openBracketPos);
			// The closing parenthesis is inserted first, so openBracketPos is still correct when
			// the opening one is inserted.
			if (closeBracketPos > -1 && StringUtilities.FindText(Brackets.GetTextBetween(line, openBracketPos, closeBracketPos), ',', 0) > -1)
				line = line.Insert(closeBracketPos, ")").Insert(openBracketPos, "(");
		}
	}

	/// <summary>
	/// Applies a fixed series of renames and reports to one line. Template lines are passed on for
	/// constraint conversion, which may add lines after lineIndex.
	/// </summary>
	public static void ConvertLibraryReferences(ref string line, List<string> lines, int lineIndex)
	{
		line = line.Replace("DorbevoEnumeratorListItem", "");
		// These placeholder names are turned into the first and second members of a key/value
		// pair.
		line = line.Replace("DorbevoEnumeratorKey", "->first");
		line = line.Replace("DorbevoEnumeratorValue", "->second");

		// Runs before the other replacements, while the where clauses are still intact on the
		// line.
		if (StringUtilities.MatchesAt(line, 0, "template<", true, true, true))
			ConvertGenericConstraints(ref line, lines, lineIndex);

		if (App.IsVisualBasicSource)
		{
			// For Visual Basic sources, the escaped @Exit spelling is also renamed.
			MethodCalls.RenameCall(ref line, "System::Environment::@Exit", "exit", 1);
			MethodCalls.RenameCall(ref line, "Environment::@Exit", "exit", 1);
		}
		MethodCalls.RenameCall(ref line, "System::Environment::Exit", "exit", 1);
		MethodCalls.RenameCall(ref line, "Environment::Exit", "exit", 1);
		// NewLine becomes the literal string "\r\n", written with escape sequences.
		line = StringUtilities.ReplaceWhole(line, "System::Environment::NewLine", "\"\\r\\n\"", true, true);
		line = StringUtilities.ReplaceWhole(line, "Environment::NewLine", "\"\\r\\n\"", true, true);

		// "System::Action<int, T>" becomes "std::function<void(int, T')>", with each type passed
		// through ConvertTypeName. A bare "System::Action" becomes "std::function<void()>". With
		// '<' but no matching '>', the line is unchanged and the search moves on.
		var actionPos = -1;
		while ((actionPos = StringUtilities.FindWord(line, "System::Action", actionPos + 1, true)) > -1)
		{
			if (App.CancelRequested)
				return;
			if (StringUtilities.CharAt(line, actionPos + "System::Action".Length) == '<')
			{
				var startTemplatePos = line.IndexOf('<', actionPos + "System::Action".Length);
				var endTemplatePos = Brackets.FindClosingAngleBracket(line, startTemplatePos);
				if (endTemplatePos > -1)
				{
					var genericTypeParamsText = Brackets.GetEnclosedText(line, startTemplatePos, endTemplatePos);
					if (genericTypeParamsText.Length > 0)
					{
						var genericTypes = StringUtilities.SplitTopLevel(genericTypeParamsText, ',', false);
						var types = "";
						for (var typeIndex = 0; typeIndex < genericTypes.Length; typeIndex++)
						{
							if (typeIndex > 0)
								types += ", ";
							types += TypeConversion.ConvertTypeName(genericTypes[typeIndex].Trim());
						}
						line = line.Substring(0, actionPos) + "std::function<void(" + types + ")>" + line.Substring(endTemplatePos + 1);
					}
				}
			}
			else
				line = line.Substring(0, actionPos) + "std::function<void()>" + line.Substring(actionPos + "System::Action".Length);
		}

		// The last generic argument is the return type and the rest are parameters.
		// "System::Func<int, bool>" becomes "std::function<bool(int)>". Only the parameter types
		// go through ConvertTypeName.
		var funcPos = -1;
		while ((funcPos = StringUtilities.FindWord(line, "System::Func<", funcPos + 1, true)) > -1)
		{
			if (App.CancelRequested)
				return;
			var startTemplatePos = line.IndexOf('<', funcPos + "System::Func".Length);
			var endTemplatePos = Brackets.FindClosingAngleBracket(line, startTemplatePos);
			if (endTemplatePos > -1)
			{
				var genericTypeParamsText = Brackets.GetEnclosedText(line, startTemplatePos, endTemplatePos);
				if (genericTypeParamsText.Length > 0)
				{
					var genericTypes = StringUtilities.SplitTopLevel(genericTypeParamsText, ',', false);
					if (genericTypes.Length == 1)
					{
						var returnType = genericTypes[0].Trim();
						// Trailing '*' and spaces are trimmed, and one '*' is put back when the
						// type held any. This normalises "Foo *" to "Foo*". Types that themselves
						// contain Func or Action are not treated as pointers.
						var returnTypeIsPointer = TextSearch.ContainsCharacter(returnType, '*') && !TextSearch.ContainsText(returnType, "System::Func") && !TextSearch.ContainsText(returnType, "System::Action");
						returnType = returnType.TrimEnd('*', ' ');
						line = line.Substring(0, funcPos) + "std::function<" + returnType + (returnTypeIsPointer ? "*" : "") + "()>" + line.Substring(endTemplatePos + 1);
					}
					else
					{
						var paramTypes = "";
						for (var typeIndex = 0; typeIndex < genericTypes.Length - 1; typeIndex++)
						{
							if (typeIndex > 0)
								paramTypes += ", ";
							paramTypes += TypeConversion.ConvertTypeName(genericTypes[typeIndex].Trim());
						}
						var returnType = genericTypes[genericTypes.Length - 1].Trim();
						var returnTypeIsPointer = TextSearch.ContainsCharacter(returnType, '*') && !TextSearch.ContainsText(returnType, "System::Func") && !TextSearch.ContainsText(returnType, "System::Action");
						returnType = returnType.TrimEnd('*', ' ');
						line = line.Substring(0, funcPos) + "std::function<" + returnType + (returnTypeIsPointer ? "*" : "") + "(" + paramTypes + ")>" + line.Substring(endTemplatePos + 1);
					}
				}
			}
		}

		// Renames .NET string members to std::wstring member names, keeping the '.' or '->'
		// access.
		line = StringUtilities.ReplaceAll(line, ".Substring", ".substr", true, false, true);
		line = StringUtilities.ReplaceAll(line, "->Substring", "->substr", true, false, true);
		line = StringUtilities.ReplaceAll(line, ".IndexOf", ".find", true, false, true);
		line = StringUtilities.ReplaceAll(line, "->IndexOf", "->find", true, false, true);
		line = StringUtilities.ReplaceAll(line, ".LastIndexOf", ".rfind", true, false, true);
		line = StringUtilities.ReplaceAll(line, "->LastIndexOf", "->rfind", true, false, true);
		line = StringUtilities.ReplaceAll(line, ".IndexOfAny", ".find_first_of", true, false, true);
		line = StringUtilities.ReplaceAll(line, "->IndexOfAny", "->find_first_of", true, false, true);
		line = StringUtilities.ReplaceAll(line, ".LastIndexOfAny", ".find_last_of", true, false, true);
		line = StringUtilities.ReplaceAll(line, "->LastIndexOfAny", "->find_last_of", true, false, true);
		// The invariant-culture and culture-specified case methods are only reported; the call
		// text is left in place.
		if (StringUtilities.FindText(line, ".ToUpperInvariant()", 0, false, true) > -1 || StringUtilities.FindText(line, "->ToUpperInvariant()", 0, false, true) > -1)
			IssuesAndSuggestions.Report(ConversionProblem.NoEquivalentToDotNetStringMethod);
		if (StringUtilities.FindText(line, ".ToLowerInvariant()", 0, false, true) > -1 || StringUtilities.FindText(line, "->ToLowerInvariant()", 0, false, true) > -1)
			IssuesAndSuggestions.Report(ConversionProblem.NoEquivalentToDotNetStringMethod);
		if (StringUtilities.FindText(line, "ToUpper(System.Globalization.CultureInfo.InvariantCulture)", 0, false, true) > -1 || StringUtilities.FindText(line, "ToUpper(CultureInfo.InvariantCulture)", 0, false, true) > -1)
			IssuesAndSuggestions.Report(ConversionProblem.NoEquivalentToDotNetStringMethod);
		if (StringUtilities.FindText(line, "ToLower(System.Globalization.CultureInfo.InvariantCulture)", 0, false, true) > -1 || StringUtilities.FindText(line, "ToLower(CultureInfo.InvariantCulture)", 0, false, true) > -1)
			IssuesAndSuggestions.Report(ConversionProblem.NoEquivalentToDotNetStringMethod);

		// Boolean constant strings become literal text.
		line = StringUtilities.ReplaceWhole(line, "bool::FalseString", "\"False\"", true, true);
		line = StringUtilities.ReplaceWhole(line, "bool::TrueString", "\"True\"", true, true);

		// Zero pointer constants become the literal 0.
		line = StringUtilities.ReplaceWhole(line, "System::IntPtr::Zero", "0", true, true);
		line = StringUtilities.ReplaceWhole(line, "IntPtr::Zero", "0", true, true);
		line = StringUtilities.ReplaceWhole(line, "System::UIntPtr::Zero", "0", true, true);
		line = StringUtilities.ReplaceWhole(line, "UIntPtr::Zero", "0", true, true);

		// A statement that starts with GC::SuppressFinalize is commented out as a whole and
		// reported.
		if (StringUtilities.MatchesAt(line, 0, "GC::SuppressFinalize", true, true, true))
		{
			line = Comments.CommentOut(line);
			IssuesAndSuggestions.Report(ConversionProblem.NoGarbageCollector);
		}
	}

	/// <summary>
	/// Removes each "where" clause from a template line. With UseConcepts on, it appends a requires
	/// clause to the line. Otherwise it inserts commented-out static_assert lines after the
	/// declaration's opening brace, or after the statement end.
	/// </summary>
	public static void ConvertGenericConstraints(ref string line, List<string> lines, int lineIndex)
	{
		if (StringUtilities.MatchesAt(line, 0, "template<", true, true, true) && StringUtilities.FindWord(line, "where ", 0, true) > -1)
		{
			int statementEndPos;

			// openBracePos is used again later. When a brace is found, the asserts are indented
			// one unit deeper and a blank line follows them.
			if (StatementLines.FindLine(lines, "{", lineIndex + 1, 3, true, false, out var openBracePos))
				statementEndPos = openBracePos;
			else
				statementEndPos = StatementLines.FindStatementEnd(lines, lineIndex + 1, true);
			if (statementEndPos > -1)
			{
				var constraints = new List<string>();

				// Clauses are cut from the end backwards, so the list is in reverse source order.
				// "template<class T> where T : Base" becomes "template<class T>" plus one
				// collected clause.
				var nextClausePos = line.Length;
				while ((nextClausePos = StringUtilities.FindLastWord(line, "where ", nextClausePos - 1, true)) > -1)
				{
					constraints.Add(line.Substring(nextClausePos));
					line = line.Substring(0, nextClausePos).TrimEnd();
				}

				var constraintText = "";
				var assertsInserted = false;

				foreach (var constraintClause in constraints)
				{
					// The text before the first colon is the type parameter. A clause with no
					// colon is dropped, because it has already been cut from the line.
					var clauseBody = constraintClause.Substring("where ".Length).TrimStart();
					var colonPos = clauseBody.IndexOf(':');
					if (colonPos > -1)
					{
						var typeName = clauseBody.Substring(0, colonPos).TrimEnd();
						var restOfClause = clauseBody.Substring(colonPos + 1).TrimStart();

						// Operators and data types in the constraint list are converted before
						// splitting on top-level commas.
						ExpressionConversion.ConvertOperators(ref restOfClause);
						TypeConversion.ConvertDataTypes(ref restOfClause);
						var clauseConstraints = StringUtilities.SplitTopLevel(restOfClause, ',', false);
						// "class" has no concept here and is skipped, and "struct" is reported.
						// "where T : Base, new()" gives "requires (std::derived_from<T, Base> &&
						// std::default_constructible<T>)". Terms from every clause are joined into
						// one expression.
						if (Options.Current.UseConcepts)
						{
							for (var constraintIndex = 0; constraintIndex < clauseConstraints.Length; constraintIndex++)
							{
								var constraint = clauseConstraints[constraintIndex].Trim();
								if (constraint == "class")
									continue;
								if (constraint == "struct")
								{
									IssuesAndSuggestions.Report(ConversionProblem.NoEquivalentToTheGenericStructConstraint);
									continue;
								}
								if (constraintText.Length > 0)
									constraintText += " && ";
								if (constraint == "new()" || (App.IsVisualBasicSource && constraint == "new"))
									constraintText += "std::default_constructible<" + typeName + ">";
								else
								{
									var baseType = constraint;
									constraintText += "std::derived_from<" + typeName + ", " + baseType + ">";
								}
							}
						}
						else
						{
							// The assert text is built commented out, indented to match the anchor
							// line.
							var assertText = StringUtilities.LeadingWhitespace(lines[statementEndPos]) + (openBracePos > -1 ? Formatting.IndentUnit : "") + "//static_assert(";
							var haveNew = false;
							var haveClass = false;
							var baseTypeCount = 0;
							var convertedConstraintCount = 0;
							var messageText = "";
							for (var constraintIndex = 0; constraintIndex < clauseConstraints.Length; constraintIndex++)
							{
								var constraint = clauseConstraints[constraintIndex].Trim();
								if (constraint == "struct")
								{
									IssuesAndSuggestions.Report(ConversionProblem.NoEquivalentToTheGenericStructConstraint);
									continue;
								}
								convertedConstraintCount++;
								// Commas go in only when there are more than two constraints, with
								// "and" before the last one. "class, Base, new()" reads "T must be
								// a class, must inherit from Base, and requires
								// default-constructible elements".
								if (convertedConstraintCount > 1)
								{
									assertText += " && ";
									if (clauseConstraints.Length > 2)
										messageText += ",";
									// "and" is also added when the only constraint left is struct,
									// which is skipped and adds no text.
									if (constraintIndex == clauseConstraints.Length - 1 || (constraintIndex == clauseConstraints.Length - 2 && clauseConstraints[constraintIndex + 1].Trim() == "struct"))
										messageText += " and";
								}
								if (constraint == "new()" || (App.IsVisualBasicSource && constraint == "new"))
								{
									haveNew = true;
									assertText += "std::is_default_constructible<" + typeName + ">::value";
									messageText += " requires default-constructible elements";
								}
								else if (constraint == "class")
								{
									haveClass = true;
									assertText += "std::is_class<" + typeName + ">::value";
									messageText += " must be a class";
								}
								else
								{
									baseTypeCount++;
									var baseType = constraint;
									assertText += "std::is_base_of<" + baseType + ", " + typeName + ">::value";
									messageText += " must inherit from " + baseType;
								}
							}
							// A clause made up only of struct produces no assert.
							if (haveNew || haveClass || baseTypeCount > 0)
							{
								assertText += ", \"" + typeName + messageText + "\");";
								// The blank line goes in once. Every assert is inserted at the
								// same index, above the previous ones. Because clauses run in
								// reverse source order, the asserts come out in source order,
								// followed by the blank line.
								if (openBracePos > -1 && !assertsInserted)
								{
									assertsInserted = true;
									lines.Insert(statementEndPos + 1, "");
								}
								lines.Insert(statementEndPos + 1, assertText);
							}
						}
					}
				}
				if (constraintText.Length > 0)
				{
					// Parentheses are added only when more than one term was joined.
					if (constraintText.Contains("&&"))
						line += " requires (" + constraintText + ")";
					else
						line += " requires " + constraintText;
				}
			}
		}
	}
}
