/*
 * These methods rewrite one line of C++ source text, passed by ref, into the syntax picked by the
 * App.ConvertToCSharp, App.ConvertToJava and App.ConvertToPython flags. Each finds its construct
 * by scanning for a word or bracket outside quotes, pairs brackets with BracketFunctions, and
 * splices text with Remove, Insert or ReplaceSegment, shifting saved indices whenever an edit
 * moves the text. Some steps have effects outside the line: warnings through CSharpSupportedRefs,
 * helper-class requests through HelperFunctionsTable, statements appended to a caller's
 * StringBuilder, or new lines inserted into a list. The scanning loops check App.CancelRequested
 * and return at once, keeping any edits already made to the line.
 */
using System.Collections.Generic;
using System.Text;

internal static partial class GeneralFunctions
{
	/// <summary>
	/// Rewrites a class header: prefixes abstract types, adds a default access modifier at top
	/// level or hands nested types to ConvertNestedTypeDeclaration, strips a template
	/// specialization after the class name, and removes an enable_shared_from_this base whose
	/// argument is the class itself.
	/// </summary>
	public static void ConvertClassDeclarationHeader(ref string lineText, string label, int lineIndex, string keyword, bool hasModifier, string enclosingInfo, bool enclosingFlag)
	{
		string type;
		// The label is qualified with the current namespace so the registry lookup uses the full
		// name, e.g. namespace "geo" and label "Point" look up "geo.Point".
		string currentNamespace = ConversionState.Current.CurrentNamespaceName;
		if (currentNamespace.Length > 0)
		{
			type = currentNamespace + "." + label;
		}
		else
		{
			type = label;
		}
		ClassTypeInfo typeInfo = TypeRegistry.Current.FindType(type, lineIndex);
		// The abstract prefix goes only to C# and Java output; a type that FindType does not
		// return leaves the line unchanged here.
		if (!App.ConvertToPython && typeInfo != null && typeInfo.IsAbstract)
		{
			if (App.ConvertToCSharp || App.ConvertToJava)
			{
				lineText = CSharpHelperFunctions.GetTabs(lineText) + "abstract " + lineText.TrimStart(new char[0]);
			}
		}
		if (!App.ConvertToPython)
		{
			// A nesting level of 0 means a top-level type; there the default modifier is added
			// only when the header has none of its own.
			if (ConversionState.Current.TypeNestingLevel == 0)
			{
				if (!hasModifier)
				{
					lineText = CSharpHelperFunctions.GetTabs(lineText) + AccessModifiers.Default + " " + lineText.Trim();
				}
			}
			else
			{
				ConvertNestedTypeDeclaration(ref lineText, enclosingInfo, enclosingFlag, false);
			}
		}
		// The index just past the class name, assuming one space after the keyword: for "class
		// Foo<int>" with the keyword at 0 it is 0 + 5 + 1 + 3 = 9, the '<'. The keyword is
		// searched in the already edited line, so a prefix added above is counted.
		int labelIndex = CSharpHelperFunctions.LocationOfWordInCodeLine(lineText, keyword, 0, true) + keyword.Length + 1 + label.Length;
		int labelLocation;
		if (labelIndex < lineText.Length && CSharpHelperFunctions.CharAt(lineText, labelIndex) == '<')
		{
			// The span from '<' through its matching '>' is removed (length 1 + close - open);
			// with no matching '>' the line and warnings stay as they are.
			int templateEndParenth = lineText.IndexOf('<', labelIndex);
			int closeTempIndex = BracketFunctions.GetCloseTemplateIndex(lineText, templateEndParenth);
			if (closeTempIndex > -1)
			{
				lineText = lineText.Remove(templateEndParenth, 1 + closeTempIndex - templateEndParenth);
				CSharpSupportedRefs.AddWarningComment(ConversionErrorMessages.CPlusTemplateSpecializationIsRemoved);
			}
		}
		// Both spellings are reduced to the bare word so one search finds the base. The std:: form
		// goes first, so "public std::enable_shared_from_this" becomes "public
		// enable_shared_from_this" and then the bare word.
		lineText = CSharpHelperFunctions.ReplaceStringWordWithString(lineText, "std::enable_shared_from_this", "enable_shared_from_this", false, true);
		lineText = CSharpHelperFunctions.ReplaceStringWordWithString(lineText, "public enable_shared_from_this", "enable_shared_from_this", false, true);
		labelLocation = CSharpHelperFunctions.LocationOfWordInCodeLine(lineText, "enable_shared_from_this", 0, true);
		if (labelLocation > -1)
		{
			int afterLabelLocation = labelLocation + "enable_shared_from_this".Length;
			if (afterLabelLocation < lineText.Length && CSharpHelperFunctions.CharAt(lineText, afterLabelLocation) == '<')
			{
				int templateEndParenth = lineText.IndexOf('<', afterLabelLocation);
				int closeTempIndex = BracketFunctions.GetCloseTemplateIndex(lineText, templateEndParenth);
				// The base is removed only when its template argument is exactly the class label,
				// as in "class Node : enable_shared_from_this<Node>".
				if (closeTempIndex > -1 && BracketFunctions.GetCodeStringInBrackets(lineText, templateEndParenth, closeTempIndex) == label)
				{
					// Removes from the start of the word through the closing '>', leaving whatever
					// separator stood before or after it.
					lineText = lineText.Remove(labelLocation, 1 + closeTempIndex - labelLocation);
					// If a ':' is left dangling, the removed base was the only one, so the colon
					// and spaces are trimmed and the method ends.
					if (CSharpHelperFunctions.IsPrecededBy(lineText, -1, ':', true))
					{
						lineText = lineText.TrimEnd(new char[] {':', ' '});
						return;
					}
					// A dangling ',' means the removed base was the last of several; that comma
					// and trailing spaces are trimmed.
					if (CSharpHelperFunctions.IsPrecededBy(lineText, -1, ',', true))
					{
						lineText = lineText.TrimEnd(new char[] {',', ' '});
						return;
					}
					// When a comma follows at the old position, the removed base was first in the
					// list, so that comma goes too.
					if (labelLocation < lineText.Length && CSharpHelperFunctions.CharAt(lineText, labelLocation) == ',')
					{
						int commaLocation = lineText.IndexOf(',', labelLocation);
						lineText = lineText.Remove(commaLocation, 1);
						CSharpHelperFunctions.TrimStart(ref lineText);
					}
				}
			}
		}
	}
	/// <summary>
	/// An element assignment such as "s[2] = 'x';" is turned into reassigning the whole string
	/// through the ChangeCharacter helper, with the right side stripped of its ';'.
	/// </summary>
	public static void ConvertStringIndexAssignment(ref string lineText, string label, int labelIndex, int posAfterLabel)
	{
		if (CSharpHelperFunctions.StartsWith(lineText, 0, label + "[", true, true, true))
		{
			// The first '=' after the label marks where the assigned value starts.
			int equalsLocation = lineText.IndexOf('=', posAfterLabel);
			string val = lineText.Substring(equalsLocation + 1).Trim().TrimEnd(new char[] {';'});
			string fixedVal = BracketFunctions.GetCodeStringInParenth(lineText, labelIndex);
			string method = "ChangeCharacter";
			lineText = CSharpHelperFunctions.GetTabs(lineText) + label + " = " + HelperClasses.StringFunctionsClassName + "." + method + "(" + label + ", " + fixedVal + ", " + val + ");";
			// Requesting the helper class makes the StringFunctions helper part of the output,
			// since the rewritten line calls it.
			HelperFunctionsTable.RequestHelperClass(HelperClassType.StringFunctionsHelper);
		}
	}
	/// <summary>
	/// Handles C variadic macros. va_list declarations and va_start and va_end calls are commented
	/// out and convertedLine is set; va_arg calls are rewritten to read
	/// LegacyParamArray[ParamCount]. ParamCount statements go into functionDefinition, and
	/// vaStartsHappened, kept by the caller across lines, makes only the first va_start declare it.
	/// </summary>
	public static void ConvertVaArgsCode(ref string lineText, StringBuilder functionDefinition, ref bool vaStartsHappened, out bool convertedLine)
	{
		convertedLine = false;
		if (CSharpHelperFunctions.StartsWith(lineText, 0, "va_list ", true, true, true))
		{
			lineText = CommentFunctions.CommentOutLine(lineText);
			convertedLine = true;
			return;
		}
		else if (CSharpHelperFunctions.StartsWith(lineText, 0, "va_start(", true, true, true) || CSharpHelperFunctions.StartsWith(lineText, 0, "va_start (", true, true, true))
		{
			if (!vaStartsHappened)
			{
				vaStartsHappened = true;
				// Python has no declaration, so both branches emit the same assignment for it; C#
				// and Java declare "int ParamCount = -1;" once and later only reset it.
				if (App.ConvertToPython)
				{
					functionDefinition.Append("\r\n" + CSharpHelperFunctions.GetTabs(lineText) + "ParamCount = -1");
				}
				else if (App.ConvertToCSharp || App.ConvertToJava)
				{
					functionDefinition.Append("\r\n" + CSharpHelperFunctions.GetTabs(lineText) + "int ParamCount = -1;");
				}
			}
			else
			{
				if (App.ConvertToPython)
				{
					functionDefinition.Append("\r\n" + CSharpHelperFunctions.GetTabs(lineText) + "ParamCount = -1");
				}
				else if (App.ConvertToCSharp || App.ConvertToJava)
				{
					functionDefinition.Append("\r\n" + CSharpHelperFunctions.GetTabs(lineText) + "ParamCount = -1;");
				}
			}
			lineText = CommentFunctions.CommentOutLine(lineText);
			convertedLine = true;
			return;
		}
		else if (CSharpHelperFunctions.StartsWith(lineText, 0, "va_end(", true, true, true) || CSharpHelperFunctions.StartsWith(lineText, 0, "va_end (", true, true, true))
		{
			lineText = CommentFunctions.CommentOutLine(lineText);
			convertedLine = true;
			return;
		}
		int argIndex = -1;
		// Each search starts one past the previous hit; replaced text never contains "va_arg", so
		// the loop ends.
		while ((argIndex = CSharpHelperFunctions.LocationInCodeLineWithoutQuotes(lineText, "va_arg", argIndex + 1, false, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}
			int openBracketLocation = CSharpHelperFunctions.LocationInCodeLineWithoutQuotes(lineText, '(', argIndex);
			// The '(' must directly follow "va_arg" or follow it after one space; any other match
			// is skipped.
			if (openBracketLocation != argIndex + "va_arg".Length && openBracketLocation != argIndex + "va_arg".Length + 1)
			{
				continue;
			}
			int closeBracketLocation = BracketFunctions.IndexOfClosingBracket(lineText, openBracketLocation);
			if (closeBracketLocation <= -1)
			{
				continue;
			}
			string[] va_args = CSharpHelperFunctions.GetSplitTerms(BracketFunctions.GetCodeStringInBrackets(lineText, openBracketLocation, closeBracketLocation), ',', false);
			// Only the two-argument form (list, type) is converted, e.g. "x = va_arg(ap, int);"
			// becomes "x = (int)LegacyParamArray[ParamCount];" in C# or Java, and each conversion
			// appends one ParamCount increment.
			if (va_args.Length == 2)
			{
				string type = va_args[1].Trim();
				if (App.ConvertToPython)
				{
					// Replaces from the start of "va_arg" through its closing bracket, 1 + close -
					// start characters.
					lineText = HelperFunctions.ReplaceSegment(lineText, argIndex, 1 + closeBracketLocation - argIndex, "LegacyParamArray[ParamCount]");
					functionDefinition.Append("\r\n" + CSharpHelperFunctions.GetTabs(lineText) + "ParamCount += 1");
				}
				else if (App.ConvertToCSharp || App.ConvertToJava)
				{
					lineText = HelperFunctions.ReplaceSegment(lineText, argIndex, 1 + closeBracketLocation - argIndex, "(" + type + ")LegacyParamArray[ParamCount]");
					functionDefinition.Append("\r\n" + CSharpHelperFunctions.GetTabs(lineText) + "ParamCount++;");
				}
			}
		}
	}
	/// <summary>
	/// Turns a call through a function pointer, "(*f)(x)", into "f(x)", or "f.invoke(x)" for Java
	/// and Python.
	/// </summary>
	public static void ConvertFunctionPointerMemberReference(ref string lineText)
	{
		// Normalizes "( *" to "(*" so one search string finds both spellings.
		lineText = CSharpHelperFunctions.ReplaceCodeString(lineText, "( *", "(*", true, false, true);
		int functionPointerMemberReferenceIndex = -1;
		while ((functionPointerMemberReferenceIndex = CSharpHelperFunctions.LocationInCodeLineWithoutQuotes(lineText, "(*", functionPointerMemberReferenceIndex + 1, false, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}
			int endFunctionPointerDeclarationParenth = BracketFunctions.IndexOfClosingBracket(lineText, functionPointerMemberReferenceIndex);
			// Requires a matching ')', contents other than a bare "*" as in "(*)", and a '(' right
			// after, i.e. a call.
			if (endFunctionPointerDeclarationParenth != -1 && BracketFunctions.GetCodeStringInBrackets(lineText, functionPointerMemberReferenceIndex, endFunctionPointerDeclarationParenth) != "*" && lineText.Length > endFunctionPointerDeclarationParenth + 1 && CSharpHelperFunctions.CharAt(lineText, endFunctionPointerDeclarationParenth + 1) == '(')
			{
				// Edits run from right to left: inserting after ')' and then removing ')' leave
				// the earlier "(*" index valid for the last removal.
				if (App.ConvertToJava || App.ConvertToPython)
				{
					lineText = lineText.Insert(endFunctionPointerDeclarationParenth + 1, ".invoke");
				}
				lineText = lineText.Remove(endFunctionPointerDeclarationParenth, 1);
				lineText = lineText.Remove(functionPointerMemberReferenceIndex, 2);
				// Clears any "this.*" left on the line after the stars are gone.
				lineText = lineText.Replace("this.*", "this.");
			}
		}
	}
	/// <summary>
	/// Turns pointer-to-member calls "(obj-&gt;*pm)(x)" and "(obj.*pm)(x)" into "pm(x)", or
	/// "pm.invoke(x)" for Java and Python, dropping the object, the operator and the enclosing
	/// parentheses.
	/// </summary>
	public static void ConvertMemberDefinitionFunctionPointerMemberReference(ref string lineText)
	{
		lineText = CSharpHelperFunctions.ReplaceCodeString(lineText, "-> *", "->*", true, false, true);
		int functionPointerMemberReferenceIndex = -1;
		while ((functionPointerMemberReferenceIndex = CSharpHelperFunctions.LocationInCodeLineWithoutQuotes(lineText, "->*", functionPointerMemberReferenceIndex + 1, false, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}
			// Only operators inside round parentheses are handled; others stay as written.
			if (BracketFunctions.IsWithinParenthesis(lineText, functionPointerMemberReferenceIndex, ParenDir.Round))
			{
				int openParenthLocation = BracketFunctions.LocationOfOpenParenthWhenCursorWithinParenth(lineText, functionPointerMemberReferenceIndex, ParenDir.Round);
				int endMemberDefinitionParenth = BracketFunctions.IndexOfClosingBracket(lineText, openParenthLocation);
				if (endMemberDefinitionParenth != -1 && lineText.Length > endMemberDefinitionParenth + 1 && CSharpHelperFunctions.CharAt(lineText, endMemberDefinitionParenth + 1) == '(')
				{
					if (App.ConvertToJava || App.ConvertToPython)
					{
						lineText = lineText.Insert(endMemberDefinitionParenth + 1, ".invoke");
					}
					lineText = lineText.Remove(endMemberDefinitionParenth, 1);
					// Worked example "(obj->*pm)(x)": open paren 0, operator at 4, close 9. After
					// ".invoke" goes in and ')' is removed, 4 + 2 - 0 = 6 characters from index 1
					// ("obj->*") are removed, then the '(' at 0, giving "pm.invoke(x)".
					lineText = lineText.Remove(openParenthLocation + 1, functionPointerMemberReferenceIndex + 2 - openParenthLocation);
					lineText = lineText.Remove(openParenthLocation, 1);
				}
			}
		}
		// Second pass for the ".*" form, normalized the same way; its operator is one character
		// shorter, hence the +1 below.
		lineText = CSharpHelperFunctions.ReplaceCodeString(lineText, ". *", ".*", true, false, true);
		functionPointerMemberReferenceIndex = -1;
		while ((functionPointerMemberReferenceIndex = CSharpHelperFunctions.LocationInCodeLineWithoutQuotes(lineText, ".*", functionPointerMemberReferenceIndex + 1, false, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}
			if (BracketFunctions.IsWithinParenthesis(lineText, functionPointerMemberReferenceIndex, ParenDir.Round))
			{
				int openParenthLocation = BracketFunctions.LocationOfOpenParenthWhenCursorWithinParenth(lineText, functionPointerMemberReferenceIndex, ParenDir.Round);
				int endMemberDefinitionParenth = BracketFunctions.IndexOfClosingBracket(lineText, openParenthLocation);
				if (endMemberDefinitionParenth != -1 && lineText.Length > endMemberDefinitionParenth + 1 && CSharpHelperFunctions.CharAt(lineText, endMemberDefinitionParenth + 1) == '(')
				{
					if (App.ConvertToJava || App.ConvertToPython)
					{
						lineText = lineText.Insert(endMemberDefinitionParenth + 1, ".invoke");
					}
					lineText = lineText.Remove(endMemberDefinitionParenth, 1);
					lineText = lineText.Remove(openParenthLocation + 1, functionPointerMemberReferenceIndex + 1 - openParenthLocation);
					lineText = lineText.Remove(openParenthLocation, 1);
				}
			}
		}
	}
	/// <summary>
	/// Turns explicit calls of operator methods, e.g. "Vec.op_Addition(a, b)", into the operator
	/// expression: the arguments become "a + b" and "Vec.op_Addition" is then removed, leaving "(a
	/// + b)".
	/// </summary>
	public static void ConvertOperatorOverloadImplementation(ref string lineText)
	{
		int opMethodLocation = -1;
		// The length check stops the scan once the position passes the end of a line that
		// replacements have shortened.
		while (lineText.Length > opMethodLocation && (opMethodLocation = CSharpHelperFunctions.LocationInCodeLineWithoutQuotes(lineText, "op_", opMethodLocation + 1, true, false)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}
			if (opMethodLocation <= 0 || !CodeWords.IsCharOperator(lineText[opMethodLocation - 1]))
			{
				int openParenthLocation = lineText.IndexOf('(', opMethodLocation);
				// With no '(' after the name there is no call to convert, and the rest of the line
				// is not scanned.
				if (openParenthLocation == -1)
				{
					return;
				}
				string origStr = lineText.Substring(opMethodLocation, openParenthLocation - opMethodLocation).Trim();
				if (origStr == "op_Explicit")
				{
					// op_Explicit is only flagged with a warning; the call is left in place.
					CSharpSupportedRefs.AddWarningComment(ConversionErrorMessages.OpExplicitMustBeConvertedManually);
					continue;
				}
				// Starting two characters before the name skips the '.', so for "Vec.op_Addition"
				// the keyword is "Vec"; with no such word the match is skipped.
				string keyword = CodeWords.GetLastWordInCode(lineText, opMethodLocation - 1 - 1);
				if (keyword.Length == 0)
				{
					continue;
				}
				if (origStr == "op_Implicit")
				{
					// An implicit conversion call becomes a cast, "Vec.op_Implicit(a)" to
					// "(Vec)(a)".
					lineText = CSharpHelperFunctions.ReplaceCodeString(lineText, keyword + "." + origStr, "(" + keyword + ")", true, false, true);
					continue;
				}
				string codeInParenth = BracketFunctions.GetCodeStringInParenth(lineText, openParenthLocation);
				if (codeInParenth.Trim().Length == 0)
				{
					continue;
				}
				string[] terms = CSharpHelperFunctions.GetSplitTerms(codeInParenth, ',', false);
				string replacement = "";
				// Binary operators need exactly two comma-separated terms and the unary ones
				// (Increment, Decrement, Negation, OnesComplement, UnaryNegation, UnaryPlus)
				// exactly one; any other count or unlisted name leaves replacement empty and the
				// call unchanged. Increment and Decrement come out as postfix operators.
				switch (origStr)
				{
				case "op_Addition":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " + " + terms[1].Trim();
					break;
				case "op_BitwiseAnd":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " & " + terms[1].Trim();
					break;
				case "op_BitwiseOr":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " | " + terms[1].Trim();
					break;
				case "op_Decrement":
					if (terms.Length != 1)
					{
						break;
					}
					replacement = terms[0].Trim() + "--";
					break;
				case "op_Division":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " / " + terms[1].Trim();
					break;
				case "op_Equality":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " == " + terms[1].Trim();
					break;
				case "op_ExclusiveOr":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " ^ " + terms[1].Trim();
					break;
				case "op_GreaterThan":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " > " + terms[1].Trim();
					break;
				case "op_GreaterThanOrEqual":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " >= " + terms[1].Trim();
					break;
				case "op_Increment":
					if (terms.Length != 1)
					{
						break;
					}
					replacement = terms[0].Trim() + "++";
					break;
				case "op_Inequality":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " != " + terms[1].Trim();
					break;
				case "op_LeftShift":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " << " + terms[1].Trim();
					break;
				case "op_LessThan":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " < " + terms[1].Trim();
					break;
				case "op_LessThanOrEqual":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " <= " + terms[1].Trim();
					break;
				case "op_Modulus":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " % " + terms[1].Trim();
					break;
				case "op_Multiply":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " * " + terms[1].Trim();
					break;
				case "op_Negation":
					if (terms.Length != 1)
					{
						break;
					}
					replacement = "!" + terms[0].Trim();
					break;
				case "op_OnesComplement":
					if (terms.Length != 1)
					{
						break;
					}
					replacement = "~" + terms[0].Trim();
					break;
				case "op_RightShift":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " >> " + terms[1].Trim();
					break;
				case "op_Subtraction":
					if (terms.Length != 2)
					{
						break;
					}
					replacement = terms[0].Trim() + " - " + terms[1].Trim();
					break;
				case "op_UnaryNegation":
					if (terms.Length != 1)
					{
						break;
					}
					replacement = "-" + terms[0].Trim();
					break;
				case "op_UnaryPlus":
					if (terms.Length == 1)
					{
						replacement = "+" + terms[0].Trim();
					}
					break;
				}
				if (replacement.Length > 0)
				{
					// The argument text is replaced first, then the qualified name removed, so the
					// original parentheses stay around the expression.
					lineText = HelperFunctions.ReplaceSegment(lineText, openParenthLocation + 1, codeInParenth.Length, replacement);
					lineText = CSharpHelperFunctions.ReplaceCodeString(lineText, keyword + "." + origStr, "", false, false, true);
				}
			}
		}
	}
	/// <summary>
	/// Rewrites array brackets after pointer stars and in new expressions: stars before the first
	/// bracket become extra "[]" ranks, and a sized new of a non-pointer type becomes a call to an
	/// ArrayHelper initializer.
	/// </summary>
	public static void ConvertPointerDeclarationsToArray(ref string lineText)
	{
		int openBracketLocation = -1;
		// The loop runs while the hit is past index 0, so a '[' at the very start of the line is
		// never treated.
		while ((openBracketLocation = CSharpHelperFunctions.LocationInCodeLineWithoutQuotes(lineText, '[', openBracketLocation + 1)) > 0)
		{
			if (App.CancelRequested)
			{
				return;
			}
			int closeBracketLocation = BracketFunctions.IndexOfClosingBracket(lineText, openBracketLocation);
			if (closeBracketLocation == -1)
			{
				return;
			}
			// Only the first bracket of a chain such as "[a][b]" is handled; later ones are
			// skipped.
			if (CSharpHelperFunctions.CharBeforeIgnoringSpaces(lineText, openBracketLocation - 1) != ']')
			{
				int stacedPointerCount = 0;
				// Each '*' right before the bracket (ignoring spaces) is removed and counted, and
				// both bracket indices shift left by one, e.g. "new int**[n]" gives "new int[n]"
				// with a count of 2.
				while (CSharpHelperFunctions.CharBeforeIgnoringSpaces(lineText, openBracketLocation - 1) == '*')
				{
					stacedPointerCount++;
					int starLocation = lineText.LastIndexOf('*', openBracketLocation - 1);
					lineText = lineText.Remove(starLocation, 1);
					openBracketLocation--;
					closeBracketLocation--;
				}
				string varName;
				string templateAddition;
				// For a template type such as "new List<int>[n]", the name is the word before '<'
				// ("List") and "<int>" is kept to append to the type.
				if (CSharpHelperFunctions.CharBeforeIgnoringSpaces(lineText, openBracketLocation - 1) == '>')
				{
					int startTypeParenth = lineText.LastIndexOf('>', openBracketLocation - 1);
					int startTemplate = BracketFunctions.GetOpenTemplateIndex(lineText, startTypeParenth);
					if (startTemplate == -1)
					{
						return;
					}
					varName = CodeWords.GetLastWordInCode(lineText, startTemplate - 1);
					templateAddition = lineText.Substring(startTemplate, 1 + startTypeParenth - startTemplate);
				}
				else
				{
					varName = CodeWords.GetLastWordInCode(lineText, openBracketLocation - 1);
					templateAddition = "";
				}
				if (varName.Length == 0)
				{
					return;
				}
				int startVarLocation = HelperFunctions.LastIndexOfWord(lineText, varName, openBracketLocation);
				// Only array creations, where the name follows the new keyword, are rewritten.
				if (CSharpHelperFunctions.IsPrecededBy(lineText, startVarLocation - 1, TargetKeywords.NewKeyword + " ", false, false, true))
				{
					int endLocation = HelperFunctions.LastIndexOfWord(lineText, TargetKeywords.NewKeyword, startVarLocation);
					// A "DorbevoTempNullArray(" wrapper right before the new keyword is removed
					// with its closing ')'.
					if (CSharpHelperFunctions.IsPrecededBy(lineText, endLocation - 1, "DorbevoTempNullArray(", false, false, true))
					{
						int bracket = endLocation - 1;
						int closeParenth = BracketFunctions.IndexOfClosingBracket(lineText, bracket);
						lineText = lineText.Remove(closeParenth, 1);
						int templateStart = HelperFunctions.LastIndexOfWord(lineText, _g478, endLocation - 1);
						lineText = lineText.Remove(templateStart, "DorbevoTempNullArray(".Length);
					}
					else if (stacedPointerCount == 0)
					{
						// Proceeds only when this closing bracket is the one
						// IndexOfFinalClosingBracket returns from the opening one.
						if (closeBracketLocation == BracketFunctions.IndexOfFinalClosingBracket(lineText, openBracketLocation))
						{
							GlobalTypesAndDefaults.TypeOf(varName);
							if (!ConversionSpecificValues.IsStringClassReference(varName))
							{
								int beforeOpenParenth = lineText.IndexOf('[', endLocation);
								int closeParenthLocation = BracketFunctions.IndexOfClosingBracket(lineText, beforeOpenParenth);
								string codeInParenth = BracketFunctions.GetCodeStringInBrackets(lineText, beforeOpenParenth, closeParenthLocation);
								// An empty size, as in "new Foo[]", is left unchanged.
								if (codeInParenth.Length != 0)
								{
									HelperFunctionsTable.RequestHelperClass(HelperClassType.ArrayHelper);
									// String element types use the string initializer; others use
									// the generic one with the converted type name plus any
									// template text, e.g. "new Foo[n]" to
									// "ArrayHelper.InitializeWithDefaultInstances<Foo>(n)" with
									// the helper's configured names.
									if (GlobalTypesAndDefaults.TypeOf(varName) == VariableType.String)
									{
										lineText = HelperFunctions.ReplaceSegment(lineText, endLocation, 1 + closeParenthLocation - endLocation, HelperClasses.ArrayHelperClassName + "." + HelperClasses.InitializeStringArrayWithDefaultInstancesMethodName + "(" + codeInParenth + ")");
									}
									else
									{
										lineText = HelperFunctions.ReplaceSegment(lineText, endLocation, 1 + closeParenthLocation - endLocation, HelperClasses.ArrayHelperClassName + "." + HelperClasses.InitializeWithDefaultInstancesMethodName + "<" + TypeConversion.TypeStr(varName) + templateAddition + ">(" + codeInParenth + ")");
									}
								}
							}
						}
					}
					else
					{
						// A space before the bracket is dropped first so the added ranks sit right
						// after the size.
						if (lineText[openBracketLocation - 1] == ' ')
						{
							lineText = lineText.Remove(openBracketLocation - 1, 1);
							openBracketLocation--;
							closeBracketLocation--;
						}
						// Extra ranks are added only for a single-size bracket: 2 stars give "new
						// int[n][]", one "[]" per star beyond the first.
						if (BracketFunctions.GetCodeStringInParenth(lineText, openBracketLocation, closeBracketLocation).IndexOf(',') <= -1)
						{
							lineText = lineText.Insert(closeBracketLocation + 1, CSharpHelperFunctions.Repeat(stacedPointerCount - 1, "[]"));
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// When ConvertCharArraysToStrings is set and '=' follows the label, a "new char[...]" value
	/// becomes a string: a brace initializer becomes a literal, a bare size becomes an empty buffer
	/// one shorter than the C size.
	/// </summary>
	public static void ConvertCharArrayDeclaration(ref string lineText, ref int labelIndex, ref int posAfterLabel)
	{
		if (posAfterLabel < lineText.Length && CSharpHelperFunctions.CharAt(lineText, posAfterLabel) == '=' && Options.Current.ConvertCharArraysToStrings)
		{
			// Normalizes "char [" to "char[" so the StartsWith check below matches both.
			lineText = CSharpHelperFunctions.ReplaceCodeString(lineText, ConversionSpecificValues.CharKeyword + " [", ConversionSpecificValues.CharKeyword + "[", true, false, true);
			int equalsLocation = lineText.IndexOf('=', posAfterLabel);
			if (CSharpHelperFunctions.StartsWith(lineText, equalsLocation + 1, TargetKeywords.NewKeyword + " " + ConversionSpecificValues.CharKeyword + "[", true, true, true))
			{
				int openBracketLocation = lineText.IndexOf('[', equalsLocation);
				int closeBracketLocation = BracketFunctions.IndexOfClosingBracket(lineText, openBracketLocation);
				if (closeBracketLocation > -1)
				{
					if (closeBracketLocation < lineText.Length && CSharpHelperFunctions.CharAt(lineText, closeBracketLocation + 1) == '{')
					{
						int openBraceLocation = lineText.IndexOf('{', closeBracketLocation + 1);
						int closeBraceLocation = BracketFunctions.IndexOfClosingBracket(lineText, openBraceLocation);
						if (closeBraceLocation > -1)
						{
							string[] chars = CSharpHelperFunctions.GetSplitTerms(BracketFunctions.GetCodeStringInBrackets(lineText, openBraceLocation, closeBraceLocation), ',', false);
							string literal = "\"";
							for (int i = 0; i < chars.Length; i++)
							{
								if (chars[i].Trim() == "'\\0'" || chars[i].Trim() == "0")
								{
									break;
								}
								if (NumberFunctions.IsNumeric(chars[i].Trim()))
								{
									literal += "\\u" + NumberFunctions.ToInt(chars[i].Trim()).ToString("x4");
									continue;
								}
								literal += chars[i].Trim().Substring(1, chars[i].Trim().Length - 2);
							}
							literal += "\"";
							lineText = HelperFunctions.ReplaceSegment(lineText, equalsLocation, 1 + closeBraceLocation - equalsLocation, "= " + literal);
							return;
						}
					}
					else
					{
						string size = BracketFunctions.GetCodeStringInBrackets(lineText, openBracketLocation, closeBracketLocation);
						string length;
						// The length drops the slot a C buffer keeps for its terminator: "10"
						// gives 9, "n + 1" gives "n", and "n" gives "n - 1".
						if (NumberFunctions.IsNumeric(size))
						{
							length = (NumberFunctions.ToInt(size) - 1).ToString();
						}
						else if (HelperFunctions.EndsWith(size, "+ 1") || HelperFunctions.EndsWith(size, "+1"))
						{
							int plusLocation = size.LastIndexOf('+');
							length = size.Substring(0, plusLocation).TrimEnd(new char[0]);
						}
						else
						{
							length = size + " - 1";
						}
						// The buffer form depends on the target: "new string(new char[9])" in C#,
						// "new String(...)" in Java, "'\0' * (9)" in Python.
						if (App.ConvertToCSharp)
						{
							lineText = HelperFunctions.ReplaceSegment(lineText, equalsLocation, 1 + closeBracketLocation - equalsLocation, "= new string(new char[" + length + "])");
							return;
						}
						if (App.ConvertToJava)
						{
							lineText = HelperFunctions.ReplaceSegment(lineText, equalsLocation, 1 + closeBracketLocation - equalsLocation, "= new String(new char[" + length + "])");
							return;
						}
						if (App.ConvertToPython)
						{
							lineText = HelperFunctions.ReplaceSegment(lineText, equalsLocation, 1 + closeBracketLocation - equalsLocation, "= '\\0' * (" + length + ")");
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Treats a char pointer as a string: "s[0] = 0" empties it, "s[len] = 0" truncates it,
	/// increments become additions, and "s + n" with an integral offset becomes a substring or
	/// slice.
	/// </summary>
	public static void ConvertCharPointerOperations(ref string lineText, string label, int labelIndex, int posAfterLabel)
	{
		// Whitespace is removed so pattern checks do not depend on spacing.
		string compactLine = HelperFunctions.RemoveWhitespace(lineText);
		if (HelperFunctions.EndsWith(compactLine.TrimEnd(new char[] {';'}), "]=0"))
		{
			// Clearing the first character empties the string; the ';' is added for every target
			// except Python.
			if (compactLine.TrimEnd(new char[] {';'}) == label + "[0]=0")
			{
				lineText = CSharpHelperFunctions.GetTabs(lineText) + label + " = " + TargetKeywords.EmptyStringLiteral;
				if (!App.ConvertToPython)
				{
					lineText = lineText + ";";
				}
				return;
			}
			int closeBracketLocation = lineText.LastIndexOf(']');
			int openBracketLocation = BracketFunctions.IndexOfOpeningBracket(lineText, closeBracketLocation);
			// The compacted line must be exactly the label followed by its last bracket and "=0",
			// e.g. "s[len] = 0;" becomes "s = s.Substring(0, len);" in C# or "s = s[0:len]" in
			// Python.
			if (openBracketLocation > -1 && compactLine == label + HelperFunctions.RemoveWhitespace(lineText.Substring(openBracketLocation)))
			{
				string length = BracketFunctions.GetCodeStringInBrackets(lineText, openBracketLocation, closeBracketLocation);
				if (App.ConvertToJava)
				{
					lineText = CSharpHelperFunctions.GetTabs(lineText) + label + " = " + label + ".substring(0, " + length + ")";
				}
				else if (App.ConvertToCSharp)
				{
					lineText = CSharpHelperFunctions.GetTabs(lineText) + label + " = " + label + ".Substring(0, " + length + ")";
				}
				else if (App.ConvertToPython)
				{
					lineText = CSharpHelperFunctions.GetTabs(lineText) + label + " = " + label + "[0:" + length + "]";
				}
				if (!App.ConvertToPython)
				{
					lineText = lineText + ";";
				}
				return;
			}
		}
		// Spacing is added after the label; the increment checks remove whitespace again, so they
		// are unaffected.
		lineText = CSharpHelperFunctions.ReplaceStringWordWithString(lineText, label + "+", label + " +", true, true);
		if (HelperFunctions.RemoveWhitespace(lineText) == label + "++;")
		{
			lineText = CSharpHelperFunctions.GetTabs(lineText) + label + " = " + label + " + 1;";
		}
		else if (HelperFunctions.RemoveWhitespace(lineText) == "++" + label + ";")
		{
			lineText = CSharpHelperFunctions.GetTabs(lineText) + label + " = " + label + " + 1;";
		}
		// "s += n" becomes "s = s + n" so the offset is handled in assignment form.
		if (HelperFunctions.StartsWith(HelperFunctions.RemoveWhitespace(lineText), label + "+="))
		{
			lineText = CSharpHelperFunctions.ReplaceCodeString(lineText, "+=", "= " + label + " +", false, false, true);
		}
		if (posAfterLabel < lineText.Length && CSharpHelperFunctions.CharAt(lineText, posAfterLabel) == '+')
		{
			int afterPlusLocation = lineText.IndexOf('+', posAfterLabel) + 1;
			// "++" or "+=" right after the label is left as it stands.
			if (lineText[afterPlusLocation] == '+' || lineText[afterPlusLocation] == '=')
			{
				return;
			}
			// A space after '+' is ensured before GetExpressionAt reads the offset from that
			// position.
			if (lineText[afterPlusLocation] != ' ')
			{
				lineText = lineText.Insert(afterPlusLocation, " ");
			}
			string offset = TypeConversion.GetExpressionAt(lineText, afterPlusLocation, ExpressionScope.None);
			// The offset must be numeric or an identifier whose base type is integral, e.g. "p = s
			// + 3;" becomes "p = s.Substring(3);".
			if (NumberFunctions.IsNumeric(offset) || CodeWords.IsIdentifier(offset) && GlobalTypesAndDefaults.IsIntegralType(GlobalTypesAndDefaults.GetBaseType(offset, false)))
			{
				// The replaced span runs from the label start to the end of the offset's first
				// occurrence after the '+'.
				int endLocation = HelperFunctions.IndexOfOutsideQuotes(lineText, offset, afterPlusLocation) + offset.Length;
				if (App.ConvertToJava)
				{
					string substringCall = label + ".substring(" + offset.Trim() + ")";
					lineText = HelperFunctions.ReplaceSegment(lineText, labelIndex, endLocation - labelIndex, substringCall);
					// A string conversion wrapped around the new call is dropped, since the call
					// already yields a string.
					lineText = CSharpHelperFunctions.ReplaceStringWordWithString(lineText, "String.valueOf(" + substringCall + ")", substringCall, true, true);
					return;
				}
				if (App.ConvertToCSharp)
				{
					string substringCall = label + ".Substring(" + offset.Trim() + ")";
					lineText = HelperFunctions.ReplaceSegment(lineText, labelIndex, endLocation - labelIndex, substringCall);
					lineText = CSharpHelperFunctions.ReplaceStringWordWithString(lineText, "Convert.ToString(" + substringCall + ")", substringCall, true, true);
					lineText = CSharpHelperFunctions.ReplaceStringWordWithString(lineText, "System.Convert.ToString(" + substringCall + ")", substringCall, true, true);
					return;
				}
				if (App.ConvertToPython)
				{
					string sliceCall = label + "[" + offset.Trim() + ":]";
					lineText = HelperFunctions.ReplaceSegment(lineText, labelIndex, endLocation - labelIndex, sliceCall);
					lineText = CSharpHelperFunctions.ReplaceStringWordWithString(lineText, "str(" + sliceCall + ")", sliceCall, true, true);
				}
			}
		}
	}
	/// <summary>
	/// Splits a comma expression in an assignment, "x = (a++, b);", into "a++;" and "x = b;",
	/// inserted after lineIndex in lines with the current indent. Returns false and inserts nothing
	/// when the form does not match; the line at lineIndex itself is not modified here.
	/// </summary>
	public static bool SplitCommaExpressionAssignment(string lineText, List<string> lines, int lineIndex)
	{
		// A quick check on the whitespace-free text before any index work.
		if (HelperFunctions.IndexOfOutsideQuotes(HelperFunctions.RemoveWhitespace(lineText), "=(") == -1)
		{
			return false;
		}
		string varName = CodeWords.GetFirstWordInCode(lineText, 0);
		if (varName.Length == 0)
		{
			return false;
		}
		int equalsLocation = CSharpHelperFunctions.LocationInCodeLineWithoutQuotes(lineText, '=', varName.Length);
		if (CSharpHelperFunctions.CharAt(lineText, equalsLocation + 1) != '(')
		{
			return false;
		}
		int openParenthLocation = CSharpHelperFunctions.LocationInCodeLineWithoutQuotes(lineText, '(', equalsLocation);
		int closeParenthLocation = BracketFunctions.IndexOfClosingBracket(lineText, openParenthLocation);
		// The closing parenthesis must end the statement, so "x = (a, b) + c;" is rejected.
		if (CSharpHelperFunctions.CharAt(lineText, closeParenthLocation + 1) != ';')
		{
			return false;
		}
		string[] terms = CSharpHelperFunctions.GetSplitTerms(BracketFunctions.GetCodeStringInParenth(lineText, openParenthLocation, closeParenthLocation), ',', false);
		// A single term is just a parenthesized value, not a comma expression.
		if (terms.Length <= 1)
		{
			return false;
		}
		string indent = CSharpHelperFunctions.CurrentTabs;
		int insertedCount = 0;
		// All terms but the last become statements in their original order, and the last is
		// assigned, matching the comma operator's value being its final operand.
		for (int i = 0; i < terms.Length - 1; i++)
		{
			lines.Insert(lineIndex + 1 + insertedCount, indent + terms[i].Trim() + ";");
			insertedCount++;
		}
		lines.Insert(lineIndex + 1 + insertedCount, indent + varName + " = " + terms[terms.Length - 1].Trim() + ";");
		return true;
	}
}
