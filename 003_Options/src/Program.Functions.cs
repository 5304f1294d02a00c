/*
 * Rewrites C++ math constants and math library calls in a code string into the math API of the
 * selected target language, which is chosen through the App target flags. Constants come first and
 * are handled by plain text replacement. After that, each function has its own block, skipped
 * while UnitTesting reports a conversion test in progress for that name and argument count. Most
 * calls go to MethodConversion.ConvertMathMethod with a target name. isfinite, pow for Python and
 * the round family are rewritten in place instead, by scanning for each call and finding its
 * closing parenthesis. The string is passed by ref and replaced step by step, so each block sees
 * the output of the blocks before it.
 */
using System;

internal static partial class Program
{
	/// <summary>
	/// Works on _code in place. A scanning loop that finds App.HasErrors set returns at once, which
	/// keeps the rewrites done so far and skips every later block.
	/// </summary>
	private static void ConvertMathMethods(ref string _code)
	{
		// Gates the replacement of the bare numbers:: forms below. When it is false, only the
		// std:: qualified constants are rewritten.
		bool convertIntegerMathMethods = SymbolTable.IsSymbolDefined("");

		if (App.IsCppToJava)
		{
			// The std:: qualified form is replaced before the bare numbers:: form. Replacing
			// numbers::e first would leave a stray prefix, turning std::numbers::e into
			// std::Math.E.
			_code = StringUtilities.Replace(_code, "std::numbers::e", "Math.E", true, true);
			_code = StringUtilities.Replace(_code, "std::numbers::pi", "Math.PI", true, true);
			if (convertIntegerMathMethods)
			{
				_code = StringUtilities.Replace(_code, "numbers::e", "Math.E", true, true);
				_code = StringUtilities.Replace(_code, "numbers::pi", "Math.PI", true, true);
			}
		}
		else if (App.IsDotNetTarget)
		{
			// .NET targets get fully qualified System.Math names, which resolve in C# and VB
			// without a namespace import.
			_code = StringUtilities.Replace(_code, "std::numbers::e", "System.Math.E", true, true);
			_code = StringUtilities.Replace(_code, "std::numbers::pi", "System.Math.PI", true, true);
			if (convertIntegerMathMethods)
			{
				_code = StringUtilities.Replace(_code, "numbers::e", "System.Math.E", true, true);
				_code = StringUtilities.Replace(_code, "numbers::pi", "System.Math.PI", true, true);
			}
		}
		else if (App.IsCppToPython)
		{
			_code = StringUtilities.Replace(_code, "std::numbers::e", "math.e", true, true);
			_code = StringUtilities.Replace(_code, "std::numbers::pi", "math.pi", true, true);
			if (convertIntegerMathMethods)
			{
				_code = StringUtilities.Replace(_code, "numbers::e", "math.e", true, true);
				_code = StringUtilities.Replace(_code, "numbers::pi", "math.pi", true, true);
			}
		}

		// The replacement runs only when M_E occurs in the text. Targets other than Java, .NET and
		// Python keep the macro as written, and the same holds for M_PI below.
		if (StringUtilities.OccurrenceAt(_code, "M_E", 0, true) > -1)
		{
			if (App.IsCppToJava)
				_code = StringUtilities.Replace(_code, "M_E", "Math.E", true, true);
			else if (App.IsDotNetTarget)
				_code = StringUtilities.Replace(_code, "M_E", "System.Math.E", true, true);
			else if (App.IsCppToPython)
				_code = StringUtilities.Replace(_code, "M_E", "math.e", true, true);
		}

		if (StringUtilities.OccurrenceAt(_code, "M_PI", 0, true) > -1)
		{
			if (App.IsCppToJava)
				_code = StringUtilities.Replace(_code, "M_PI", "Math.PI", true, true);
			else if (App.IsDotNetTarget)
				_code = StringUtilities.Replace(_code, "M_PI", "System.Math.PI", true, true);
			else if (App.IsCppToPython)
				_code = StringUtilities.Replace(_code, "M_PI", "math.pi", true, true);
		}

		// NAN is spelled differently in the two .NET languages, so C# and VB are tested separately
		// here rather than through IsDotNetTarget. Targets not listed keep NAN unchanged.
		if (App.IsCppToCSharp)
			_code = StringUtilities.Replace(_code, "NAN", "double.NaN", true, true);
		else if (App.IsCppToVB)
			_code = StringUtilities.Replace(_code, "NAN", "Double.NaN", true, true);
		else if (App.IsCppToJava)
			_code = StringUtilities.Replace(_code, "NAN", "Double.NaN", true, true);
		else if (App.IsCppToPython)
			_code = StringUtilities.Replace(_code, "NAN", "math.nan", true, true);

		// Every block below reuses this variable and assigns it before use. It is empty for any
		// target that the block's conditional does not list.
		string mathClass = "";

		// When UnitTesting reports a conversion test in progress for this name and argument count,
		// the whole block is skipped and the call stays unconverted by this pass.
		if (!UnitTesting.IsConversionTestInProgress("abs", 1))
		{
			// abs maps to Python's builtin abs rather than a math module function. The last number
			// passed to ConvertMathMethod is the argument count, 1 here.
			mathClass = App.IsCppToJava ? "Math.abs" : App.IsDotNetTarget ? "System.Math.Abs" : App.IsCppToPython ? "abs" : App.IsCppToGo ? "math.abs" : "";

			// The bare name and the std:: qualified name are converted in two calls that share the
			// same target.
			MethodConversion.ConvertMathMethod(ref _code, "abs", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::abs", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("acos", 1))
		{
			mathClass = App.IsCppToJava ? "Math.acos" : App.IsDotNetTarget ? "System.Math.Acos" : App.IsCppToPython ? "math.acos" : App.IsCppToGo ? "math.acos" : "";

			MethodConversion.ConvertMathMethod(ref _code, "acos", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::acos", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("asin", 1))
		{
			mathClass = App.IsCppToJava ? "Math.asin" : App.IsDotNetTarget ? "System.Math.Asin" : App.IsCppToPython ? "math.asin" : App.IsCppToGo ? "math.asin" : "";

			MethodConversion.ConvertMathMethod(ref _code, "asin", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::asin", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("atan", 1))
		{
			mathClass = App.IsCppToJava ? "Math.atan" : App.IsDotNetTarget ? "System.Math.Atan" : App.IsCppToPython ? "math.atan" : App.IsCppToGo ? "math.atan" : "";

			MethodConversion.ConvertMathMethod(ref _code, "atan", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::atan", mathClass, 1);
		}

		// atan2 takes two arguments, so both the test check and the conversion pass 2.
		if (!UnitTesting.IsConversionTestInProgress("atan2", 2))
		{
			mathClass = App.IsCppToJava ? "Math.atan2" : App.IsDotNetTarget ? "System.Math.Atan2" : App.IsCppToPython ? "math.atan2" : App.IsCppToGo ? "math.atan2" : "";

			MethodConversion.ConvertMathMethod(ref _code, "atan2", mathClass, 2);
			MethodConversion.ConvertMathMethod(ref _code, "std::atan2", mathClass, 2);
		}

		// cbrt is converted for Java only; other targets leave it as written by this method.
		if (App.IsCppToJava && !UnitTesting.IsConversionTestInProgress("cbrt", 1))
		{
			mathClass = "Math.cbrt";
			MethodConversion.ConvertMathMethod(ref _code, "cbrt", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::cbrt", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("ceil", 1))
		{
			// .NET spells this method Ceiling, not Ceil.
			mathClass = App.IsCppToJava ? "Math.ceil" : App.IsDotNetTarget ? "System.Math.Ceiling" : App.IsCppToPython ? "math.ceil" : App.IsCppToGo ? "math.ceil" : "";

			MethodConversion.ConvertMathMethod(ref _code, "ceil", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::ceil", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("cos", 1))
		{
			mathClass = App.IsCppToJava ? "Math.cos" : App.IsDotNetTarget ? "System.Math.Cos" : App.IsCppToPython ? "math.cos" : App.IsCppToGo ? "math.cos" : "";

			MethodConversion.ConvertMathMethod(ref _code, "cos", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::cos", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("cosh", 1))
		{
			mathClass = App.IsCppToJava ? "Math.cosh" : App.IsDotNetTarget ? "System.Math.Cosh" : App.IsCppToPython ? "math.cosh" : App.IsCppToGo ? "math.cosh" : "";

			MethodConversion.ConvertMathMethod(ref _code, "cosh", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::cosh", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("exp", 1))
		{
			mathClass = App.IsCppToJava ? "Math.exp" : App.IsDotNetTarget ? "System.Math.Exp" : App.IsCppToPython ? "math.exp" : App.IsCppToGo ? "math.exp" : "";

			MethodConversion.ConvertMathMethod(ref _code, "exp", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::exp", mathClass, 1);
		}

		// expm1 is converted only for Java and Python, as are fmod, hypot and log1p below.
		if ((App.IsCppToJava || App.IsCppToPython) && !UnitTesting.IsConversionTestInProgress("expm1", 1))
		{
			mathClass = App.IsCppToJava ? "Math.expm1" : App.IsCppToPython ? "math.expm1" : "";

			MethodConversion.ConvertMathMethod(ref _code, "expm1", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::expm1", mathClass, 1);
		}

		// fabs, and labs further down, map to the same absolute value targets as abs.
		if (!UnitTesting.IsConversionTestInProgress("fabs", 1))
		{
			mathClass = App.IsCppToJava ? "Math.abs" : App.IsDotNetTarget ? "System.Math.Abs" : App.IsCppToPython ? "abs" : App.IsCppToGo ? "math.abs" : "";

			MethodConversion.ConvertMathMethod(ref _code, "fabs", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::fabs", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("floor", 1))
		{
			mathClass = App.IsCppToJava ? "Math.floor" : App.IsDotNetTarget ? "System.Math.Floor" : App.IsCppToPython ? "math.floor" : App.IsCppToGo ? "math.floor" : "";

			MethodConversion.ConvertMathMethod(ref _code, "floor", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::floor", mathClass, 1);
		}

		if ((App.IsCppToJava || App.IsCppToPython) && !UnitTesting.IsConversionTestInProgress("fmod", 1))
		{
			mathClass = App.IsCppToJava ? "Math.floorMod" : App.IsCppToPython ? "math.fmod" : "";

			MethodConversion.ConvertMathMethod(ref _code, "fmod", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::fmod", mathClass, 1);
		}

		if ((App.IsCppToJava || App.IsCppToPython) && !UnitTesting.IsConversionTestInProgress("hypot", 1))
		{
			mathClass = App.IsCppToJava ? "Math.hypot" : App.IsCppToPython ? "math.hypot" : "";

			MethodConversion.ConvertMathMethod(ref _code, "hypot", mathClass, 2);
			MethodConversion.ConvertMathMethod(ref _code, "std::hypot", mathClass, 2);
		}

		if (!UnitTesting.IsConversionTestInProgress("isfinite", 1))
		{
			// Qualified calls are first reduced to the bare name, so the scan below only has to
			// look for one spelling.
			_code = StringUtilities.Replace(_code, "std::isfinite", "isfinite", true, true);
			int i = -1;
			// Each search starts one character past the previous match, so a call that is not
			// rewritten is stepped over rather than found again.
			while ((i = StringUtilities.OccurrenceAt(_code, "isfinite(", i + 1, true)) > -1)
			{
				// Stops the whole method once an error has been recorded, leaving all later blocks
				// unapplied.
				if (App.HasErrors)
					return;

				int openParen = _code.IndexOf('(', i);
				// An unmatched parenthesis yields -1, and the call is then left as it is.
				int closeParen = ParenthesisUtilities.FindClosingParen(_code, openParen);
				if (closeParen > -1)
				{
					string arg = ParenthesisUtilities.GetInnerText(_code, openParen, closeParen);
					// Only a non-empty, single argument is rewritten. SplitOutsideNesting ignores
					// commas inside nesting, so isfinite(f(a, b)) counts as one argument.
					if (arg.Length > 0 && StringUtilities.SplitOutsideNesting(arg, ',', false).Length == 1)
					{
						// For Java and .NET, the whole call from its name through the closing
						// parenthesis is overwritten with two negated checks, and the argument
						// text is written twice. In Java, isfinite(x) becomes " !
						// Double.isInfinite(x) && ! Double.isNaN(x)". Python only renames the
						// function.
						if (App.IsCppToJava)
							_code = StringUtilities.Overwrite(_code, i, closeParen + 1 - i, " ! Double.isInfinite(" + arg + ") && ! Double.isNaN(" + arg + ")");
						else if (App.IsDotNetTarget)
							_code = StringUtilities.Overwrite(_code, i, closeParen + 1 - i, " ! Double.IsInfinity(" + arg + ") && ! Double.IsNaN(" + arg + ")");
						else if (App.IsCppToPython)
							_code = StringUtilities.Overwrite(_code, i, "isfinite".Length, "math.isfinite");
					}
				}
			}
		}

		if (!UnitTesting.IsConversionTestInProgress("isinf", 1))
		{
			mathClass = App.IsCppToJava ? "Math.isInfinite" : App.IsDotNetTarget ? "System.Math.IsInfinity" : App.IsCppToPython ? "math.isinf" : App.IsCppToGo ? "math.isinf" : "";

			MethodConversion.ConvertMathMethod(ref _code, "isinf", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::isinf", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("isnan", 1))
		{
			mathClass = App.IsCppToJava ? "Math.isNaN" : App.IsDotNetTarget ? "System.Math.IsNaN" : App.IsCppToPython ? "math.isnan" : App.IsCppToGo ? "math.isnan" : "";

			MethodConversion.ConvertMathMethod(ref _code, "isnan", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::isnan", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("labs", 1))
		{
			mathClass = App.IsCppToJava ? "Math.abs" : App.IsDotNetTarget ? "System.Math.Abs" : App.IsCppToPython ? "abs" : App.IsCppToGo ? "math.abs" : "";

			MethodConversion.ConvertMathMethod(ref _code, "labs", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::labs", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("log", 1))
		{
			mathClass = App.IsCppToJava ? "Math.log" : App.IsDotNetTarget ? "System.Math.Log" : App.IsCppToPython ? "math.log" : App.IsCppToGo ? "math.log" : "";

			MethodConversion.ConvertMathMethod(ref _code, "log", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::log", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("log10", 1))
		{
			mathClass = App.IsCppToJava ? "Math.log10" : App.IsDotNetTarget ? "System.Math.Log10" : App.IsCppToPython ? "math.log10" : App.IsCppToGo ? "math.log10" : "";

			MethodConversion.ConvertMathMethod(ref _code, "log10", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::log10", mathClass, 1);
		}

		if ((App.IsCppToJava || App.IsCppToPython) && !UnitTesting.IsConversionTestInProgress("log1p", 1))
		{
			mathClass = App.IsCppToJava ? "Math.log1p" : App.IsCppToPython ? "math.log1p" : "";

			MethodConversion.ConvertMathMethod(ref _code, "log1p", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::log1p", mathClass, 1);
		}

		// __max has no std:: form, so it is converted with a single call, ahead of the max block.
		if (!UnitTesting.IsConversionTestInProgress("__max", 2))
		{
			mathClass = App.IsCppToJava ? "Math.max" : App.IsDotNetTarget ? "System.Math.Max" : App.IsCppToPython ? "max" : App.IsCppToGo ? "math.max" : "";

			MethodConversion.ConvertMathMethod(ref _code, "__max", mathClass, 2);
		}

		if (!UnitTesting.IsConversionTestInProgress("max", 2))
		{
			mathClass = App.IsCppToJava ? "Math.max" : App.IsDotNetTarget ? "System.Math.Max" : App.IsCppToPython ? "max" : App.IsCppToGo ? "math.max" : "";

			MethodConversion.ConvertMathMethod(ref _code, "max", mathClass, 2);
			MethodConversion.ConvertMathMethod(ref _code, "std::max", mathClass, 2);
		}

		if (!UnitTesting.IsConversionTestInProgress("__min", 2))
		{
			mathClass = App.IsCppToJava ? "Math.min" : App.IsDotNetTarget ? "System.Math.Min" : App.IsCppToPython ? "min" : App.IsCppToGo ? "math.min" : "";

			MethodConversion.ConvertMathMethod(ref _code, "__min", mathClass, 2);
		}

		if (!UnitTesting.IsConversionTestInProgress("min", 2))
		{
			mathClass = App.IsCppToJava ? "Math.min" : App.IsDotNetTarget ? "System.Math.Min" : App.IsCppToPython ? "min" : App.IsCppToGo ? "math.min" : "";

			MethodConversion.ConvertMathMethod(ref _code, "min", mathClass, 2);
			MethodConversion.ConvertMathMethod(ref _code, "std::min", mathClass, 2);
		}

		if (!UnitTesting.IsConversionTestInProgress("pow", 2))
		{
			// Python gets the ** operator rather than a function call, so pow is rewritten in
			// place instead of through ConvertMathMethod.
			if (App.IsCppToPython)
			{
				_code = StringUtilities.Replace(_code, "std::pow", "pow", true, true);
				int i = -1;
				while ((i = StringUtilities.OccurrenceAt(_code, "pow(", i + 1, true)) > -1)
				{
					int openParen = _code.IndexOf('(', i);
					int closeParen = ParenthesisUtilities.FindClosingParen(_code, openParen);
					if (closeParen > -1)
					{
						string arg = ParenthesisUtilities.GetInnerText(_code, openParen, closeParen);
						if (arg.Length > 0)
						{
							string[] args = StringUtilities.SplitOutsideNesting(arg, ',', false);
							// Calls without exactly two top-level arguments are left unchanged.
							if (args.Length == 2)
							{
								// Each trimmed argument is wrapped in parentheses when
								// NeedsParentheses says so, so that ** applies to the whole
								// operand. For example, pow(a + b, 2) becomes (a + b) ** 2 when a
								// + b is reported as needing them.
								bool argNeedsParentheses1 = ExpressionUtilities.NeedsParentheses(args[0].Trim());
								bool argNeedsParentheses2 = ExpressionUtilities.NeedsParentheses(args[1].Trim());

								// Overwrite replaces closeParen + 1 - i characters, which spans
								// from the start of the name through the closing parenthesis.
								_code = StringUtilities.Overwrite(_code, i, closeParen + 1 - i, (argNeedsParentheses1 ? "(" + args[0].Trim() + ")" : args[0].Trim()) + " ** " + (argNeedsParentheses2 ? "(" + args[1].Trim() + ")" : args[1].Trim()));
							}
						}
					}
				}
			}
			else
			{
				mathClass = App.IsCppToJava ? "Math.pow" : App.IsDotNetTarget ? "System.Math.Pow" : App.IsCppToGo ? "math.pow" : "";

				MethodConversion.ConvertMathMethod(ref _code, "pow", mathClass, 2);
				MethodConversion.ConvertMathMethod(ref _code, "std::pow", mathClass, 2);
			}
		}

		if (!UnitTesting.IsConversionTestInProgress("remainder", 2))
		{
			// Java and .NET map remainder to their IEEE remainder methods.
			mathClass = App.IsCppToJava ? "Math.IEEEremainder" : App.IsDotNetTarget ? "System.Math.IEEERemainder" : App.IsCppToPython ? "math.remainder" : App.IsCppToGo ? "math.remainder" : "";

			MethodConversion.ConvertMathMethod(ref _code, "remainder", mathClass, 2);
			MethodConversion.ConvertMathMethod(ref _code, "std::remainder", mathClass, 2);
		}

		if (!UnitTesting.IsConversionTestInProgress("round", 1))
		{
			// round is rewritten in place because .NET needs an extra midpoint argument, plus a
			// cast back for float arguments.
			_code = StringUtilities.Replace(_code, "std::round", "round", true, true);
			int i = -1;
			while ((i = StringUtilities.OccurrenceAt(_code, "round(", i + 1, true)) > -1)
			{
				if (App.HasErrors)
					return;

				int openParen = _code.IndexOf('(', i);
				int closeParen = ParenthesisUtilities.FindClosingParen(_code, openParen);
				if (closeParen > -1)
				{
					// Java and Python only swap the name; the Python text is unchanged.
					if (App.IsCppToJava)
						_code = StringUtilities.Overwrite(_code, i, "round".Length, "Math.round");
					else if (App.IsCppToPython)
						_code = StringUtilities.Overwrite(_code, i, "round".Length, "round");
					else if (App.IsDotNetTarget)
					{
						// The .NET Math.Round overloads return double or decimal. So when the
						// argument is inferred as float, the result is converted back to float.
						if (TypeInference.GetNumericType(ParenthesisUtilities.GetInnerText(_code, openParen, closeParen)) == DataType.Float)
						{
							if (App.IsCppToVB)
							{
								// The insert at closeParen runs before the overwrite at i.
								// Position i lies before closeParen and stays valid, while
								// overwriting first would lengthen the text and shift closeParen.
								// The VB text brings its own ")" to close CSng(, so round(f)
								// becomes CSng(System.Math.Round(f,
								// System.MidpointRounding.AwayFromZero)).
								_code = _code.Insert(closeParen, ", System.MidpointRounding.AwayFromZero)");
								_code = StringUtilities.Overwrite(_code, i, "round".Length, "CSng(System.Math.Round");
							}
							else
							{
								// C# casts with a prefix instead, so no extra parenthesis is
								// inserted. round(f) becomes (float)System.Math.Round(f,
								// System.MidpointRounding.AwayFromZero).
								_code = _code.Insert(closeParen, ", System.MidpointRounding.AwayFromZero");
								_code = StringUtilities.Overwrite(_code, i, "round".Length, "(float)System.Math.Round");
							}
						}
						else
							_code = StringUtilities.Overwrite(_code, i, "round".Length, "System.Math.Round");
					}
				}
			}
		}

		if (!UnitTesting.IsConversionTestInProgress("lround", 1))
		{
			// lround follows the round pattern, but on .NET it always converts the result to int,
			// with no type check of the argument.
			_code = StringUtilities.Replace(_code, "std::lround", "lround", true, true);
			int i = -1;
			while ((i = StringUtilities.OccurrenceAt(_code, "lround(", i + 1, true)) > -1)
			{
				if (App.HasErrors)
					return;

				int openParen = _code.IndexOf('(', i);
				int closeParen = ParenthesisUtilities.FindClosingParen(_code, openParen);
				if (closeParen > -1)
				{
					if (App.IsCppToJava)
						_code = StringUtilities.Overwrite(_code, i, "lround".Length, "Math.round");
					else if (App.IsCppToPython)
						_code = StringUtilities.Overwrite(_code, i, "lround".Length, "round");
					else if (App.IsDotNetTarget)
					{
						if (App.IsCppToVB)
						{
							// For example, lround(x) becomes CInt(System.Math.Round(x,
							// System.MidpointRounding.AwayFromZero)) in VB. In C# it becomes
							// (int)System.Math.Round(x, System.MidpointRounding.AwayFromZero), and
							// in Java, Math.round(x).
							_code = _code.Insert(closeParen, ", System.MidpointRounding.AwayFromZero)");
							_code = StringUtilities.Overwrite(_code, i, "lround".Length, "CInt(System.Math.Round");
						}
						else
						{
							_code = _code.Insert(closeParen, ", System.MidpointRounding.AwayFromZero");
							_code = StringUtilities.Overwrite(_code, i, "lround".Length, "(int)System.Math.Round");
						}
					}
				}
			}
		}

		if (!UnitTesting.IsConversionTestInProgress("llround", 1))
		{
			// llround matches lround, except that the .NET result is converted to long, through
			// CLng in VB.
			_code = StringUtilities.Replace(_code, "std::llround", "llround", true, true);
			int i = -1;
			while ((i = StringUtilities.OccurrenceAt(_code, "llround(", i + 1, true)) > -1)
			{
				if (App.HasErrors)
					return;

				int openParen = _code.IndexOf('(', i);
				int closeParen = ParenthesisUtilities.FindClosingParen(_code, openParen);
				if (closeParen > -1)
				{
					if (App.IsCppToJava)
						_code = StringUtilities.Overwrite(_code, i, "llround".Length, "Math.round");
					else if (App.IsCppToPython)
						_code = StringUtilities.Overwrite(_code, i, "llround".Length, "round");
					else if (App.IsDotNetTarget)
					{
						if (App.IsCppToVB)
						{
							_code = _code.Insert(closeParen, ", System.MidpointRounding.AwayFromZero)");
							_code = StringUtilities.Overwrite(_code, i, "llround".Length, "CLng(System.Math.Round");
						}
						else
						{
							_code = _code.Insert(closeParen, ", System.MidpointRounding.AwayFromZero");
							_code = StringUtilities.Overwrite(_code, i, "llround".Length, "(long)System.Math.Round");
						}
					}
				}
			}
		}

		if (!UnitTesting.IsConversionTestInProgress("sin", 1))
		{
			mathClass = App.IsCppToJava ? "Math.sin" : App.IsDotNetTarget ? "System.Math.Sin" : App.IsCppToPython ? "math.sin" : App.IsCppToGo ? "math.sin" : "";

			MethodConversion.ConvertMathMethod(ref _code, "sin", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::sin", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("sinh", 1))
		{
			mathClass = App.IsCppToJava ? "Math.sinh" : App.IsDotNetTarget ? "System.Math.Sinh" : App.IsCppToPython ? "math.sinh" : App.IsCppToGo ? "math.sinh" : "";

			MethodConversion.ConvertMathMethod(ref _code, "sinh", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::sinh", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("sqrt", 1))
		{
			mathClass = App.IsCppToJava ? "Math.sqrt" : App.IsDotNetTarget ? "System.Math.Sqrt" : App.IsCppToPython ? "math.sqrt" : App.IsCppToGo ? "math.sqrt" : "";

			MethodConversion.ConvertMathMethod(ref _code, "sqrt", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::sqrt", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("tan", 1))
		{
			mathClass = App.IsCppToJava ? "Math.tan" : App.IsDotNetTarget ? "System.Math.Tan" : App.IsCppToPython ? "math.tan" : App.IsCppToGo ? "math.tan" : "";

			MethodConversion.ConvertMathMethod(ref _code, "tan", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::tan", mathClass, 1);
		}

		if (!UnitTesting.IsConversionTestInProgress("tanh", 1))
		{
			mathClass = App.IsCppToJava ? "Math.tanh" : App.IsDotNetTarget ? "System.Math.Tanh" : App.IsCppToPython ? "math.tanh" : App.IsCppToGo ? "math.tanh" : "";

			MethodConversion.ConvertMathMethod(ref _code, "tanh", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::tanh", mathClass, 1);
		}

		// trunc is converted only for .NET and Python, and .NET spells it Truncate.
		if ((App.IsDotNetTarget || App.IsCppToPython) && !UnitTesting.IsConversionTestInProgress("trunc", 1))
		{
			mathClass = App.IsDotNetTarget ? "System.Math.Truncate" : App.IsCppToPython ? "math.trunc" : "";

			MethodConversion.ConvertMathMethod(ref _code, "trunc", mathClass, 1);
			MethodConversion.ConvertMathMethod(ref _code, "std::trunc", mathClass, 1);
		}
	}
}
