/*
 * Rewrites one source line at a time, in place, turning .NET member accesses into C++
 * standard-library forms. The line is passed by ref to each method and edited through repeated
 * find-and-replace and bracket matching. ConvertMathMembers covers Math, Complex, NaN and infinity
 * members. ConvertTypeAndCollectionMembers covers IsEnum checks, Thread.Sleep, Contract.Assert and
 * vector GetRange, and ConvertConsoleMembers covers console reads and formatted writes. Side
 * results reach the caller through the StatementContext, the usesMathDefines flag and the
 * precedingLines builder, which collects declarations that must come before the rewritten
 * statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace CSharpToCPlusPlus;

internal static partial class PreProcessor
{
	/// <summary>
	/// usesMathDefines is only ever set to true here and never cleared, so a caller can pass the
	/// same flag across many lines and learn whether any of them produced M_E or M_PI.
	/// </summary>
	public static void ConvertMathMembers(ref string line, StatementContext context, ref bool usesMathDefines)
	{
		// Every pattern this method looks for contains a dot, so a line without one cannot match
		// anything.
		if (line.IndexOf('.') == -1)
		{
			return;
		}

		// After this step only the short "Math." form has to be searched for below.
		line = StringHelper.ReplaceWord(line, "System.Math.", "Math.", true, true);

		// The trailing number is 2 for two-argument functions such as this one, Atan2, Pow, Min
		// and Max, and 1 for the single-argument ones. The namespace-qualified form goes first, in
		// the same way as the NaN names below.
		MemberAccessConverter.ReplaceMemberAccess(ref line, "System.Numerics.Complex.FromPolarCoordinates", "std::polar", 2);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Complex.FromPolarCoordinates", "std::polar", 2);

		// The lowercase keyword form is checked only when App.IsCSharpSource is set, since double
		// is the C# alias for System.Double.
		if (StringHelper.FindWord(line, "Double.NaN", 0, true) > -1 || StringHelper.FindWord(line, "System.Double.NaN", 0, true) > -1 || (App.IsCSharpSource && StringHelper.FindWord(line, "double.NaN", 0, true) > -1))
		{
			// "System.Double.NaN" ends with the word "Double.NaN", so the longer form is replaced
			// first and no namespace is left in front of NAN.
			line = StringHelper.ReplaceWord(line, "System.Double.NaN", "NAN", true, true);
			line = StringHelper.ReplaceWord(line, "Double.NaN", "NAN", true, true);
			if (App.IsCSharpSource)
			{
				line = StringHelper.ReplaceWord(line, "double.NaN", "NAN", true, true);
			}
			context.EnableColonStatementConversion();
		}

		// Same pattern as the Double block, for Single and its C# alias float.
		if (StringHelper.FindWord(line, "Single.NaN", 0, true) > -1 || StringHelper.FindWord(line, "System.Single.NaN", 0, true) > -1 || (App.IsCSharpSource && StringHelper.FindWord(line, "float.NaN", 0, true) > -1))
		{
			line = StringHelper.ReplaceWord(line, "System.Single.NaN", "NAN", true, true);
			line = StringHelper.ReplaceWord(line, "Single.NaN", "NAN", true, true);
			if (App.IsCSharpSource)
			{
				line = StringHelper.ReplaceWord(line, "float.NaN", "NAN", true, true);
			}
			context.EnableColonStatementConversion();
		}

		// IsNaN calls become std::isnan calls, with the same qualified-first order and the same
		// C#-only check of the keyword alias.
		if (StringHelper.FindWord(line, "Double.IsNaN", 0, true) > -1 || StringHelper.FindWord(line, "System.Double.IsNaN", 0, true) > -1 || (App.IsCSharpSource && StringHelper.FindWord(line, "double.IsNaN", 0, true) > -1))
		{
			line = StringHelper.ReplaceWord(line, "System.Double.IsNaN", "std::isnan", true, true);
			line = StringHelper.ReplaceWord(line, "Double.IsNaN", "std::isnan", true, true);
			if (App.IsCSharpSource)
			{
				line = StringHelper.ReplaceWord(line, "double.IsNaN", "std::isnan", true, true);
			}
			context.EnableColonStatementConversion();
		}

		if (StringHelper.FindWord(line, "Single.IsNaN", 0, true) > -1 || StringHelper.FindWord(line, "System.Single.IsNaN", 0, true) > -1 || (App.IsCSharpSource && StringHelper.FindWord(line, "float.IsNaN", 0, true) > -1))
		{
			line = StringHelper.ReplaceWord(line, "System.Single.IsNaN", "std::isnan", true, true);
			line = StringHelper.ReplaceWord(line, "Single.IsNaN", "std::isnan", true, true);
			if (App.IsCSharpSource)
			{
				line = StringHelper.ReplaceWord(line, "float.IsNaN", "std::isnan", true, true);
			}
			context.EnableColonStatementConversion();
		}

		// std::isinf is true for both positive and negative infinity, matching IsInfinity.
		if (StringHelper.FindWord(line, "Double.IsInfinity", 0, true) > -1 || StringHelper.FindWord(line, "System.Double.IsInfinity", 0, true) > -1 || (App.IsCSharpSource && StringHelper.FindWord(line, "double.IsInfinity", 0, true) > -1))
		{
			line = StringHelper.ReplaceWord(line, "System.Double.IsInfinity", "std::isinf", true, true);
			line = StringHelper.ReplaceWord(line, "Double.IsInfinity", "std::isinf", true, true);
			if (App.IsCSharpSource)
			{
				line = StringHelper.ReplaceWord(line, "double.IsInfinity", "std::isinf", true, true);
			}
			context.EnableColonStatementConversion();
		}

		if (StringHelper.FindWord(line, "Single.IsInfinity", 0, true) > -1 || StringHelper.FindWord(line, "System.Single.IsInfinity", 0, true) > -1 || (App.IsCSharpSource && StringHelper.FindWord(line, "float.IsInfinity", 0, true) > -1))
		{
			line = StringHelper.ReplaceWord(line, "System.Single.IsInfinity", "std::isinf", true, true);
			line = StringHelper.ReplaceWord(line, "Single.IsInfinity", "std::isinf", true, true);
			if (App.IsCSharpSource)
			{
				line = StringHelper.ReplaceWord(line, "float.IsInfinity", "std::isinf", true, true);
			}
			context.EnableColonStatementConversion();
		}

		// The option picks between the C++20 std::numbers constant and the M_E macro. Only the
		// macro path sets usesMathDefines. For example, "y = Math.E * x" becomes "y = M_E * x"
		// with the flag set, or "y = std::numbers::e * x" with the flag unchanged.
		if (StringHelper.FindWord(line, "Math.E", 0, true) > -1)
		{
			if (Options.CPlusPlusOptions.MathConstantsToCPlusPlus20)
			{
				line = StringHelper.ReplaceWord(line, "Math.E", "std::numbers::e", true, true);
			}
			else
			{
				line = StringHelper.ReplaceWord(line, "Math.E", "M_E", true, true);
				usesMathDefines = true;
			}
		}

		// Math.PI follows the same option. For example, "a = Math.PI * r * r" becomes "a = M_PI *
		// r * r" or "a = std::numbers::pi * r * r".
		if (StringHelper.FindWord(line, "Math.PI", 0, true) > -1)
		{
			if (Options.CPlusPlusOptions.MathConstantsToCPlusPlus20)
			{
				line = StringHelper.ReplaceWord(line, "Math.PI", "std::numbers::pi", true, true);
			}
			else
			{
				line = StringHelper.ReplaceWord(line, "Math.PI", "M_PI", true, true);
				usesMathDefines = true;
			}
		}

		// Scans each remaining "Math." occurrence. mathIndex starts at -1 so the first search
		// begins at 0, and each later search starts one past the previous hit. The first hit that
		// is not Min or Max enables colon conversion and ends the scan. A line holding only Min or
		// Max still sets foundMath, so the mappings below run for it.
		bool foundMath = false;
		int mathIndex = -1;
		while ((mathIndex = StringHelper.FindWord(line, "Math.", mathIndex + 1, true)) > -1)
		{
			// A cancelled run returns with the line only partly converted.
			if (App.Cancelled)
			{
				return;
			}

			foundMath = true;

			// Math.Min/Max are not included in <cmath>, but are included in <algorithm> and <utility> for C++17:

			if (!StringHelper.IsWordAt(line, mathIndex, "Math.Min", false, true, true) && !StringHelper.IsWordAt(line, mathIndex, "Math.Max", false, true, true))
			{
				context.EnableColonStatementConversion();
				break;
			}
		}

		// With no "Math." left, neither the rounding rewrite nor the function mappings can match.
		if (!foundMath)
		{
			return;
		}

		// Rewrites each Math.Round call according to its arguments. One argument, or a ToEven
		// mode, goes to the banker's rounding helper, which is also registered. AwayFromZero goes
		// to std::round, which rounds halves away from zero. Any other second argument is taken as
		// a digit count, so Math.Round(x, 2) becomes "std::round(x * std::pow(10, 2)) /
		// std::pow(10, 2)". Calls with three arguments, no arguments or an unmatched bracket are
		// left unchanged.
		int index = -1;
		while ((index = StringHelper.FindWord(line, "Math.Round(", index + 1, true)) > -1)
		{
			if (App.Cancelled)
			{
				return;
			}

			// index points at the start of "Math.Round(", so the first '(' at or after it is the
			// call's own opening bracket.
			int openingBracketIndex = line.IndexOf('(', index);
			int closingBracketIndex = BracketHelper.FindClosingBracket(line, openingBracketIndex);
			if (closingBracketIndex > -1)
			{
				string arguments = BracketHelper.GetExpressionInBrackets(line, openingBracketIndex, closingBracketIndex);
				if (arguments.Length > 0)
				{
					string[] args = StringHelper.SplitArguments(arguments, ',', false);
					// Contains is used, so a qualified mode such as
					// "System.MidpointRounding.ToEven" also matches.
					if (args.Length == 1 || (args.Length == 2 && args[1].Contains("MidpointRounding.ToEven")))
					{
						// The text is replaced from the start of "Math." through the closing
						// bracket, so anything after the call, such as a ';', stays.
						line = line.Remove(index, closingBracketIndex + 1 - index).Insert(index, DotNetToCPlusHelperClasses.BankersRoundingHelperClassName + "::round(" + args[0].Trim() + ")");
						HelperClassRegistry.AddHelperClass(HelperClasses.BankersRounding);
					}
					else if (args.Length == 2)
					{
						if (args[1].Contains("MidpointRounding.AwayFromZero"))
						{
							line = line.Remove(index, closingBracketIndex + 1 - index).Insert(index, "std::round(" + args[0].Trim() + ")");
						}
						else
						{
							string unroundedValue = args[0].Trim();
							string digitsOfPrecision = args[1].Trim();
							line = line.Remove(index, closingBracketIndex + 1 - index).Insert(index, "std::round(" + unroundedValue + " * std::pow(10, " + digitsOfPrecision + ")) / std::pow(10, " + digitsOfPrecision + ")");
						}
					}
				}
			}
		}

		// Each remaining Math method is mapped to its C++ counterpart, with some names changed:
		// Ceiling becomes ceil, Truncate becomes trunc, and IEEERemainder becomes remainder.
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Abs", "std::abs", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Acos", "std::acos", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Asin", "std::asin", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Atan", "std::atan", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Atan2", "std::atan2", 2);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Ceiling", "std::ceil", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Cos", "std::cos", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Cosh", "std::cosh", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Exp", "std::exp", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Floor", "std::floor", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.IEEERemainder", "std::remainder", 2);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Log", "std::log", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Log10", "std::log10", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Max", "std::max", 2);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Min", "std::min", 2);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Pow", "std::pow", 2);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Sin", "std::sin", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Sinh", "std::sinh", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Sqrt", "std::sqrt", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Tan", "std::tan", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Tanh", "std::tanh", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Math.Truncate", "std::trunc", 1);
	}


	/// <summary>
	/// Rewrites IsEnum checks as std::is_enum, Thread.Sleep as delay, and Contract.Assert as a C++
	/// contract attribute when that option is on. It also shortens the Java Arrays.copyOfRange name
	/// and turns GetRange on a std::vector into a range construction.
	/// </summary>
	public static void ConvertTypeAndCollectionMembers(ref string line, StatementContext context)
	{
		if (line.IndexOf('.') == -1)
		{
			return;
		}

		int isEnumIndex = -1;
		// Searching for ").IsEnum" and then walking back to the matching '(' yields both the type
		// argument and the word in front of the bracket. For example, "bool b =
		// typeof(Color).IsEnum;" becomes "bool b = std::is_enum<Color>::value;". If the mode or
		// the preceding word does not fit, the match is skipped and the search moves on.
		while ((isEnumIndex = StringHelper.FindText(line, ").IsEnum", isEnumIndex + 1, false, true)) > -1)
		{
			int openingBracketIndex = BracketHelper.FindOpeningBracket(line, isEnumIndex);
			if (openingBracketIndex > -1)
			{
				if (App.CSharpToCPlusPlusFunctionalMode)
				{
					if (StringHelper.IsWordEndingAt(line, openingBracketIndex - 1, "typeof", false, false, true))
					{
						// isEnumIndex is the position of the ')' that starts ").IsEnum", so it
						// serves as the closing bracket here.
						string typeArgument = BracketHelper.GetExpressionInBrackets(line, openingBracketIndex, isEnumIndex);

						int typeStart = ExpressionHelper.FindArgumentStart(line, "typeof", openingBracketIndex);

						// ").IsEnum" is 8 characters long, so typeEnd lands just past "IsEnum".
						// The replaced span runs from the start of "typeof" to that point.
						int typeEnd = isEnumIndex + ").IsEnum".Length;

						line = line.Remove(typeStart, typeEnd - typeStart).Insert(typeStart, "std::is_enum<" + typeArgument + ">::value");
						context.EnableColonAndStarStatementConversion();
					}
				}
				else if (App.CSharpToCPlusPlusDynamicMode && StringHelper.IsWordEndingAt(line, openingBracketIndex - 1, "GetType", false, false, true))
				{
					// In dynamic mode the word before the bracket must be GetType instead. The
					// bracketed expression becomes the template argument in the same way.
					string typeArgument = BracketHelper.GetExpressionInBrackets(line, openingBracketIndex, isEnumIndex);

					int typeStart = ExpressionHelper.FindArgumentStart(line, "GetType", openingBracketIndex);

					int typeEnd = isEnumIndex + ").IsEnum".Length;

					line = line.Remove(typeStart, typeEnd - typeStart).Insert(typeStart, "std::is_enum<" + typeArgument + ">::value");
					context.EnableColonAndStarStatementConversion();
				}
			}
		}

		// The qualified name is replaced before the short one so that no namespace is left in
		// front of delay.
		MemberAccessConverter.ReplaceMemberAccess(ref line, "System.Threading.Thread.Sleep", "delay", 1);
		MemberAccessConverter.ReplaceMemberAccess(ref line, "Thread.Sleep", "delay", 1);

		if (Options.ContractOptions.UseMicrosoftAssertions)
		{
			// Only an assertion at the start of the statement is matched. The whole line is
			// rebuilt as leading whitespace plus the attribute, so text after the closing bracket,
			// including ';', is dropped. For example, "    Contract.Assert(n > 0);" becomes "
			// [[assert: n > 0]]".
			if (StringHelper.IsWordAt(line, 0, "Contract.Assert(", true, true, true) || StringHelper.IsWordAt(line, 0, "System.Diagnostics.Contracts.Contract.Assert(", true, true, true))
			{
				// Because the call starts the line, the first '(' belongs to Assert.
				int parameterOpenBracket = line.IndexOf('(');
				int parameterClosingBracket = BracketHelper.FindClosingBracket(line, parameterOpenBracket);
				if (parameterClosingBracket > -1)
				{
					string assertExpression = BracketHelper.GetExpressionInBrackets(line, parameterOpenBracket, parameterClosingBracket);
					line = StringHelper.GetLeadingWhitespace(line) + "[[assert: " + assertExpression + "]]";
				}
			}
		}

		line = StringHelper.ReplaceWord(line, "java.util.Arrays.copyOfRange", "Arrays.copyOfRange", true, true);

		// Converts list.GetRange(index, count) only when collection info reports std::vector and
		// there are exactly two arguments. The span from the start of the variable through the
		// closing bracket is replaced by a std::vector built from two iterators. The cases below
		// cover a whole copy, a prefix, a suffix, literal numbers and the general form.
		int getRangeIndex = -1;
		while ((getRangeIndex = StringHelper.FindWord(line, ".GetRange(", getRangeIndex + 1, true)) > -1)
		{
			int openingBracketIndex = line.IndexOf('(', getRangeIndex);
			int closingBracketIndex = BracketHelper.FindClosingBracket(line, openingBracketIndex);
			if (closingBracketIndex > -1)
			{
				string arguments = BracketHelper.GetExpressionInBrackets(line, openingBracketIndex, closingBracketIndex);
				if (arguments.Length > 0)
				{
					string[] args = StringHelper.SplitArguments(arguments, ',', false);
					if (args.Length == 2)
					{
						string variableName = MemberChainHelper.GetFullMembersAccessChain(line, getRangeIndex + 1);

						string collectionType;
						string templateArguments;
						string typeArguments;
						if (CollectionTypes.TryGetTemplateCollectionInfo(variableName, out collectionType, out templateArguments, out typeArguments, false, false) && collectionType == "std::vector")
						{
							// The span starts at the variable, not at the dot, so
							// "list.GetRange(...)" is replaced as a whole.
							int variableStart = ExpressionHelper.FindArgumentStart(line, variableName, getRangeIndex);

							string index = args[0].Trim();
							string count = args[1].Trim();

							if (index == "0")
							{
								// count is compared to name + ".Count" by exact text, so only that
								// spelling produces the cbegin()..cend() form.
								if (count == variableName + ".Count")
								{
									line = line.Remove(variableStart, closingBracketIndex + 1 - variableStart).Insert(variableStart, "std::vector" + templateArguments + "(" + variableName + ".cbegin(), " + variableName + ".cend())");
								}
								else
								{
									line = line.Remove(variableStart, closingBracketIndex + 1 - variableStart).Insert(variableStart, "std::vector" + templateArguments + "(" + variableName + ".cbegin(), " + variableName + ".cbegin() + " + count + ")");
								}
							}
							else if (ExpressionHelper.AreEquivalent(count, variableName + ".Count - " + index))
							{
								// When count is equivalent to the remaining length, the copy runs
								// from cbegin() + index to cend().
								line = line.Remove(variableStart, closingBracketIndex + 1 - variableStart).Insert(variableStart, "std::vector" + templateArguments + "(" + variableName + ".cbegin() + " + index + ", " + variableName + ".cend())");
							}
							else if (NumberHelper.IsAllDigits(index) && NumberHelper.IsAllDigits(count))
							{
								// When both arguments are plain digits, the end offset is computed
								// here. For example, GetRange(2, 3) gives "cbegin() + 2, "
								// followed by "cbegin() + 5".
								int end = NumberHelper.ConvertDigitsSequenceToInt(index) + NumberHelper.ConvertDigitsSequenceToInt(count);
								line = line.Remove(variableStart, closingBracketIndex + 1 - variableStart).Insert(variableStart, "std::vector" + templateArguments + "(" + variableName + ".cbegin() + " + index + ", " + variableName + ".cbegin() + " + end.ToString() + ")");
							}
							else
							{
								// Otherwise the end is written as an expression, as in "cbegin() +
								// i, " followed by "cbegin() + i + n".
								line = line.Remove(variableStart, closingBracketIndex + 1 - variableStart).Insert(variableStart, "std::vector" + templateArguments + "(" + variableName + ".cbegin() + " + index + ", " + variableName + ".cbegin() + " + index + " + " + count + ")");
							}
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// First normalizes the Console, Out and In names. It then maps Read to std::getwchar and
	/// ReadLine to std::getline into a std::wstring, placing any declaration that must come first
	/// in precedingLines. Finally it turns Write and WriteLine calls that start the line into
	/// std::wcout chains, parsing composite format strings into stream manipulators.
	/// </summary>
	public static void ConvertConsoleMembers(ref string line, bool isDeclaration, StringBuilder precedingLines)
	{
		if (line.IndexOf('.') == -1)
		{
			return;
		}

		line = StringHelper.ReplaceWord(line, "System.Console", "Console", true, true);

		line = StringHelper.ReplaceWord(line, "Console.Out.Write", "Console.Write", true, true);
		line = StringHelper.ReplaceWord(line, "Console.Out.WriteLine", "Console.WriteLine", true, true);
		line = StringHelper.ReplaceWord(line, "Console.In.Read", "Console.Read", true, true);
		line = StringHelper.ReplaceWord(line, "Console.In.ReadLine", "Console.ReadLine", true, true);

		// The pattern includes "()", so it cannot match inside "Console.ReadLine()".
		line = StringHelper.ReplaceWord(line, "Console.Read()", "std::getwchar()", true, true);

		int readIndex = StringHelper.FindWord(line, "Console.ReadLine()", 0, true);

		if (readIndex > -1)
		{
			// if only line with statement, store in temp var:
			if (line.Trim().TrimEnd(new[] {';'}) == "Console.ReadLine()")
			{
				// For example, a bare "Console.ReadLine();" adds "std::wstring <temp>;" to
				// precedingLines and becomes "std::getline(std::wcin, <temp>);".
				string tempAssignVarName = TempNames.UniqueIdentifier;
				string lineBeginning = StringHelper.GetLeadingWhitespace(line);
				precedingLines.Append("\r\n" + lineBeginning + "std::wstring " + tempAssignVarName + ";");
				line = StringHelper.GetLeadingWhitespace(line) + "std::getline(std::wcin, " + tempAssignVarName + ");";
			}
			else if (StringHelper.CharAt(line, readIndex - 1) == '=')
			{
				// The last '=' before the call separates the assigned target from the read.
				int equalsIndex = line.LastIndexOf('=', readIndex);
				string assignVarTemp = line.Substring(0, equalsIndex).Trim();
				string assignVar;
				if (isDeclaration)
				{
					assignVar = VariableNames.GetSimpleVariableName(assignVarTemp, -1);
				}
				else
				{
					assignVar = assignVarTemp;
				}
				if (assignVar.Length > 0)
				{
					int start = ExpressionHelper.FindArgumentStart(line, assignVarTemp, equalsIndex);
					// The call has no arguments, so the first ')' after readIndex closes ReadLine
					// itself.
					int rightBracketIndex = line.IndexOf(')', readIndex);
					// For a declaration, the left-hand side becomes its own statement in
					// precedingLines, with auto replaced by std::wstring. For example, "auto s"
					// becomes "std::wstring s;".
					if (isDeclaration)
					{
						string declaration = line.Substring(0, equalsIndex).TrimEnd() + ";";
						if (StringHelper.IsWordAt(declaration, 0, "auto ", true, true, true))
						{
							declaration = StringHelper.ReplaceWord(declaration, "auto ", "std::wstring ", false, true);
						}
						precedingLines.Append("\r\n" + declaration);
					}

					line = line.Remove(start, rightBracketIndex + 1 - start).Insert(start, "std::getline(std::wcin, " + assignVar + ")");
				}
			}
		}

		// Handle Write and WriteLine:

		bool isWrite = StringHelper.IsWordAt(line, 0, "Console.Write(", true, false, true);
		// Write and WriteLine are converted only when the call starts the line. A single
		// FindMemberAccess on "Console.Write" locates the call for both.
		bool isWriteLine = StringHelper.IsWordAt(line, 0, "Console.WriteLine(", true, false, true);

		if (isWrite || isWriteLine)
		{
			int index = ExpressionHelper.FindMemberAccess(line, "Console.Write");

			int openingBracketIndex = line.IndexOf('(', index);
			int closingBracketIndex = BracketHelper.FindClosingBracket(line, openingBracketIndex);
			if (closingBracketIndex == -1)
			{
				return;
			}

			string arguments = BracketHelper.GetExpressionInBrackets(line, openingBracketIndex, closingBracketIndex);
			// WriteLine() becomes a bare std::endl line. Write() with no arguments is left
			// unchanged.
			if (arguments.Length == 0)
			{
				if (isWriteLine)
				{
					line = StringHelper.GetLeadingWhitespace(line) + "std::wcout << std::endl;";
				}
				return;
			}

			string[] args = StringHelper.SplitArguments(arguments, ',', false);

			// With a single argument, each '+' outside round and square brackets becomes '<<'. For
			// example, Console.WriteLine("n = " + n) becomes "std::wcout << \"n = \" << n <<
			// std::endl", and the trailing ';' is kept.
			if (args.Length == 1)
			{
				string isolatedArg = args[0].Trim();

				int k = -1;
				while ((k = StringHelper.FindText(isolatedArg, '+', k + 1)) > -1)
				{
					if (k + 1 < isolatedArg.Length && isolatedArg[k + 1] == '+')
					{
						// This skips the second '+' of "++", so an increment is not split.
						k++;
					}
					else if (!BracketHelper.IsInsideBrackets(isolatedArg, k, BracketType.Square))
					{
						if (!BracketHelper.IsInsideBrackets(isolatedArg, k, BracketType.Round))
						{
							isolatedArg = isolatedArg.Remove(k, 1).Insert(k, "<<");
						}
					}
				}

				string newString = "std::wcout << " + isolatedArg;
				if (isWriteLine)
				{
					newString += " << std::endl";
				}
				line = line.Remove(index, closingBracketIndex + 1 - index).Insert(index, newString);
			}
			else if (args.Length >= 2)
			{
				// With two or more arguments, args[0] is read as a composite format string. Each
				// placeholder emits the literal text before it, then manipulators, then the
				// selected argument, then resets. For example, ("x={0,5} y={1:F2}", a, b) gives:
				// std::wcout << "x=" << std::setw(5) << a << " y=" << std::fixed <<
				// std::setprecision(2) << b << std::dec, with std::endl added for WriteLine.
				string newString = "std::wcout";

				int argPlaceHolderNumber = 0;

				// get format string without quotes:
				string workingString = args[0].Trim().TrimStart('"').TrimEnd('"');
				int k = -1;
				while ((k = StringHelper.FindText(workingString, "{", k + 1, false, true)) > -1)
				{
					if (App.Cancelled)
					{
						return;
					}

					if (workingString[k + 1] == '{')
					{
						k++; // escape sequence for literal '{'
						continue;
					}

					int placeholderClosingIndex = BracketHelper.FindClosingBracket(workingString, k);
					if (placeholderClosingIndex == -1)
					{
						return;
					}

					string arg = BracketHelper.GetExpressionInBrackets(workingString, k);
					if (arg.Length == 0)
					{
						return; // No expression between '{' and '}'
					}

					// Text before the placeholder is emitted as a literal. The remainder after '}'
					// then becomes the new working string, and k is reset so the search restarts
					// on it.
					if (workingString.Substring(0, k).Length > 0)
					{
						newString += " << \"" + workingString.Substring(0, k) + "\"";
					}
					workingString = workingString.Substring(placeholderClosingIndex + 1);
					k = -1;

					// Placeholders without an explicit leading index take the running count.
					int placeholderNumber = argPlaceHolderNumber;

					// check for leading digit sequence to determine which object (placeholder) to use

					bool foundIndex = false;
					int indexEnd = -1;
					// Reads the leading digits as the explicit index. A match ends at the end of
					// arg, as in "{0}", or at ',' or ':'. For ':' the colon is kept so the format
					// parsing below still sees it. For ',' the comma is dropped so only the width
					// remains.
					for (int h = 0; h < arg.Length; h++)
					{
						if (char.IsWhiteSpace(arg[h]))
						{
							continue;
						}

						if (char.IsDigit(arg[h]))
						{
							if (h != arg.Length - 1)
							{
								continue;
							}
							foundIndex = true;
							indexEnd = h;
						}
						else if (arg[h] == ',' || arg[h] == ':')
						{
							foundIndex = true;
							indexEnd = h - 1;
						}
						else
						{
							break; // placeholders must have leading index
						}

						if (foundIndex)
						{
							placeholderNumber = NumberHelper.ConvertDigitsSequenceToInt(arg.Substring(0, indexEnd + 1));
							arg = arg.Remove(0, arg[h] == ':' ? h : h + 1);
							break;
						}
					}

					// hasAlignment starts true, so a '-' or digits at the front set the width and
					// left alignment, and the first other character ends that state. A ':' then
					// enables the format letter, and digits after the letter become the precision.
					// A digit straight after ':' selects std::dec and starts the precision.
					bool hasAlignment = true;
					string alignmentStr = "";
					bool hasFormatString = false;
					string formatStr = "";
					bool hasPrecision = false;
					string precisionStr = "";
					bool isLeftAligned = false;
					bool isUppercaseHex = false;

					for (int h = 0; h < arg.Length; h++)
					{
						if (char.IsWhiteSpace(arg[h]))
						{
							continue;
						}

						if (hasAlignment)
						{
							if (arg[h] == '-')
							{
								isLeftAligned = true;
								continue;
							}
							else if (char.IsDigit(arg[h]))
							{
								alignmentStr += arg[h];
								continue;
							}
							else
							{
								hasAlignment = false;
							}
						}

						if (hasPrecision)
						{
							if (char.IsDigit(arg[h]))
							{
								precisionStr += arg[h];
								continue;
							}
							hasPrecision = false;
						}

						if (hasFormatString)
						{
							if (char.IsDigit(arg[h]))
							{
								hasFormatString = false;
								formatStr = "std::dec";
								hasPrecision = true;
								precisionStr = arg[h].ToString();
								continue;
							}
							else
							{
								hasFormatString = false;
								hasPrecision = true;
								switch (arg[h])
								{
									case 'D':
									case 'd':
										formatStr = "std::dec";
										break;

									case 'X':
									case 'x':
										formatStr = "std::hex";
										if (arg[h] == 'X')
										{
											isUppercaseHex = true;
										}
										break;

									case 'E':
									case 'e':
										formatStr = "std::scientific";
										break;

									case 'F':
									case 'f':
										formatStr = "std::fixed";
										break;

									default:
										ConversionComments.Add(CommentKind.ToDo, "The '" + arg[h].ToString() + "' format specifier is not converted to C++:");
										ConversionComments.AddCurrentStatement();
										break;
								}
								continue;
							}
						}

						if (arg[h] == ':')
						{
							hasFormatString = true;
						}
					}

					if (formatStr.Length > 0)
					{
						newString += " << " + formatStr;
					}
					if (alignmentStr.Length > 0)
					{
						newString += " << std::setw(" + alignmentStr + ")";
					}
					if (precisionStr.Length > 0)
					{
						newString += " << std::setprecision(" + precisionStr + ")";
					}
					if (isLeftAligned)
					{
						newString += " << std::left";
					}
					if (isUppercaseHex)
					{
						newString += " << std::uppercase";
					}

					if (placeholderNumber == -1 || placeholderNumber >= args.Length - 1)
					{
						ConversionComments.Add(CommentKind.ToDo, "The following Console." + (isWriteLine ? "WriteLine" : "Write") + " method could not be converted to C++:");
						return;
					}
					newString += " << " + args[placeholderNumber + 1].Trim();

					// reset:
					if (formatStr.Length > 0 && formatStr != "std::dec")
					{
						newString += " << std::dec";
					}
					// std::hex, std::left and std::uppercase persist on the stream, so they are
					// switched back after each value. std::setw affects only the next output and
					// needs no reset.
					if (isLeftAligned)
					{
						newString += " << std::right";
					}
					if (isUppercaseHex)
					{
						newString += " << std::nouppercase";
					}

					// The running count advances for every placeholder, including those with an
					// explicit index.
					argPlaceHolderNumber++;
				}

				// Literal text after the last placeholder is appended here.
				if (workingString.Length > 0)
				{
					newString += " << \"" + workingString + "\"";
				}

				if (isWriteLine)
				{
					newString += " << std::endl";
				}
				line = line.Remove(index, closingBracketIndex + 1 - index).Insert(index, newString);
			}
		}
	}


	/// <summary>
	/// Handles only lines whose Parse calls are already written with '::'. Each known type's
	/// "Parse(" is swapped for a cast or a std::sto* function, and the argument and closing bracket
	/// are left as they were. For example, "int::Parse(s)" becomes "std::stoi(s)".
	/// </summary>
	public static void ConvertParseMethods(ref string line)
	{
		// A line without "::Parse(" cannot match any of the replacements below.
		if (!line.Contains("::Parse("))
		{
			return;
		}

		line = StringHelper.ReplaceWord(line, "short::Parse(", "static_cast<short>(", true, true);
		line = StringHelper.ReplaceWord(line, "DorbevoCoreTempSignedChar::Parse(", "static_cast<DorbevoCoreTempSignedChar>(", true, true);
		line = StringHelper.ReplaceWord(line, "DorbevoCoreTempUnsignedChar::Parse(", "static_cast<DorbevoCoreTempUnsignedChar>(", true, true);
		line = StringHelper.ReplaceWord(line, "DorbevoCoreTempUnsignedShort::Parse(", "static_cast<DorbevoCoreTempUnsignedShort>(", true, true);

		line = StringHelper.ReplaceWord(line, "double::Parse(", "std::stod(", true, true);
		line = StringHelper.ReplaceWord(line, "float::Parse(", "std::stof(", true, true);
		line = StringHelper.ReplaceWord(line, "int::Parse(", "std::stoi(", true, true);
		line = StringHelper.ReplaceWord(line, "DorbevoCoreTempLong::Parse(", "std::stoll(", true, true);
		line = StringHelper.ReplaceWord(line, "DorbevoCoreTempUnsignedInt::Parse(", "std::stoul(", true, true);
		line = StringHelper.ReplaceWord(line, "DorbevoCoreTempUnsignedLong::Parse(", "std::stoull(", true, true);
	}
}
