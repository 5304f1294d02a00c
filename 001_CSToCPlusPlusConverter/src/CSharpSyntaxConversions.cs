/*
 * Rewrites C# source text, one line or a list of lines at a time, into forms that the selected
 * target (C++, VB, Java or C#, chosen through the App flags) can express. Each method either edits
 * a string passed by ref or changes the line list in place. They find constructs with CodeText
 * searches and take operand and argument extents from the Brackets helpers. Many add a
 * ConversionNotes entry when a construct has no direct equivalent. Shared static state links some
 * calls: the anonymous-type counter and name list, which Reset clears, and the indent that
 * ConvertMultilineComment keeps from the line that opens a block comment to the lines that follow
 * it. Most scanning loops stop early when App.IsCancelled is set, leaving the string partly
 * converted.
 */
using System;
namespace CSharpToCPlusPlus;

internal static class CSharpSyntaxConversions
{
	/// <summary>
	/// Stem for generated anonymous type names; only the second and later names get a number after
	/// it.
	/// </summary>
	private const string AnonymousTypePrefix = "AnonymousType";

	/// <summary>
	/// Counts the names handed out by NextAnonymousTypeName since the last Reset.
	/// </summary>
	private static int anonymousTypeCount;
	/// <summary>
	/// Call before converting a new source so numbering restarts at a bare "AnonymousType" and
	/// earlier names stop matching IsAnonymousTypeName.
	/// </summary>
	public static void Reset()
	{
		anonymousTypeCount = 0;
		// The list is declared near the end of the class; static initialization creates it before
		// any member here runs.
		anonymousTypeNames.Clear();
	}

	/// <summary>
	/// Registration is separate from NextAnonymousTypeName, so a generated name is only recognized
	/// once a caller adds it; duplicates are kept, not filtered.
	/// </summary>
	public static void AddAnonymousTypeName(string name)
	{
		anonymousTypeNames.Add(name);
	}

	/// <summary>
	/// Each read has a side effect: the first read after Reset gives "AnonymousType", the second
	/// "AnonymousType2", the third "AnonymousType3". Reading it twice for one type, even in a
	/// debugger watch, uses up a number.
	/// </summary>
	public static string NextAnonymousTypeName
	{
		get
		{
			anonymousTypeCount++;
			return AnonymousTypePrefix + (anonymousTypeCount > 1 ? anonymousTypeCount.ToString() : "");
		}
	}

	/// <summary>
	/// Linear, case-sensitive exact match against every registered name.
	/// </summary>
	public static bool IsAnonymousTypeName(string name)
	{
		return anonymousTypeNames.Contains(name);
	}

	/// <summary>
	/// Splits a declaration with several declarators into one statement per declarator, sharing the
	/// first declarator's type. For "int a = 1, b, c = 3;" the line becomes "int a = 1;" and "int
	/// b;" and "int c = 3;" are inserted right after it. With a single declarator the line is left
	/// unchanged.
	/// </summary>
	public static void SplitDeclarators(ref string line, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		string[] declarators = CodeText.SplitTopLevel(line, ',', false);
		if (declarators.Length > 1) // more than one declarator
		{
			// The first declarator carries the type and the first name; trimming drops any
			// trailing space before the comma.
			line = declarators[0].Trim();
			// The name is read from the text before "=", so an initializer such as "= x + y" is
			// never taken as part of the type or the name.
			int firstEqualsIndex = CodeText.IndexOfCode(line, "=", 0, false, true);
			string firstDeclaratorName = firstEqualsIndex > -1 ? line.Substring(0, firstEqualsIndex).TrimEnd() : line;
			string firstName = Identifiers.GetLastIdentifier(firstDeclaratorName, -1);
			// The type is the first declarator minus its last identifier, e.g. "int a" gives
			// "int"; any modifiers before the type, such as "static", are copied to every
			// generated statement as well.
			string declarationType = firstDeclaratorName.Substring(0, firstDeclaratorName.Length - firstName.Length).Trim();

			// Inserting from the last declarator backwards, always at lineIndex + 1, pushes
			// earlier inserts down so the final order matches the source; the caller's later line
			// indices shift by one per added declarator.
			for (int declaratorIndex = declarators.Length - 1; declaratorIndex > 0; declaratorIndex--)
			{
				string declaration = declarationType + " " + declarators[declaratorIndex].Trim();
				// The last declarator usually still holds the original ';', so it is added only
				// where missing.
				if (!TextUtil.EndsWithChar(declaration, ';'))
				{
					declaration += ";";
				}
				lines.Insert(lineIndex + 1, declaration);
			}

			// The split removed the first declarator's terminator, so it is restored here.
			line = line + ";";
		}
	}

	/// <summary>
	/// Static interface members are handed to LineHelper.ConvertStaticMember and flagged with a
	/// note. All other members lose "public" and "abstract", and, except for a C++ target,
	/// "protected" and "internal" too. isStatic tells the caller which of the two paths ran.
	/// </summary>
	public static void ConvertInterfaceMemberModifiers(ref string line, out bool isStatic)
	{
		if (CodeText.IndexOfWord(line, "static", 0, true) > -1)
		{
			isStatic = true;
			line = LineHelper.ConvertStaticMember(line);
			ConversionNotes.Add(NoteKind.StaticInterfaceMethod);
		}
		else
		{
			isStatic = false;
			line = CodeText.ReplaceWord(line, "public ", "", false, true);
			line = CodeText.ReplaceWord(line, "abstract ", "", false, true);
			if (!App.TargetIsCpp)
			{
				line = CodeText.ReplaceWord(line, "protected ", "", false, true);
				line = CodeText.ReplaceWord(line, "internal ", "", false, true);
				line = CodeText.ReplaceWord(line, "protected internal ", "", false, true);
			}
		}
	}

	/// <summary>
	/// Turns extension-method calls into static calls. extensionMethods is keyed by method name,
	/// and each dot in the code is checked for a known name after it. If StaticCallName is
	/// "Helpers", "items.Total(2)" becomes "Helpers.Total(items, 2)". With an empty dictionary
	/// nothing is scanned.
	/// </summary>
	public static void ConvertExtensionMethodCalls(ref string code, bool isStaticContext, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ExtensionMethodInfo>> extensionMethods)
	{
		if (extensionMethods.Count == 0)
		{
			return;
		}

		int dotIndex = -1;
		while ((dotIndex = CodeText.IndexOfCode(code, '.', dotIndex + 1)) > -1)
		{
			if (App.IsCancelled)
			{
				return;
			}

			// The identifier right after the dot is the candidate method name; an empty result, as
			// after a number or '(', skips the dot.
			int nameIndex = dotIndex + 1;
			string name = Identifiers.GetIdentifierAt(code, nameIndex);
			System.Collections.Generic.List<ExtensionMethodInfo> candidates;
			if (name.Length != 0 && extensionMethods.TryGetValue(name, out candidates))
			{
				// Candidates are overloads tried in order; the first whose call target and
				// arguments both match wins, and the rest are not tried.
				foreach (ExtensionMethodInfo candidate in candidates)
				{
					bool converted = false;
					string target;
					int targetIndex;
					int targetEnd;
					string targetType;
					if (CallMatcher.TryGetCallTarget(code, candidate.Name, nameIndex, candidate.TypeParameters, out target, out targetIndex, out targetEnd, out targetType))
					{
						if (CallMatcher.ArgumentsMatch(code, candidate.Name, nameIndex, Scope.Global, false, candidate.MinArguments, candidate.MaxArguments, candidate.Parameters, target, TypeContext.Current.GetTypeArguments(), candidate.TypeParameters, isStaticContext, CodeOrigin.UserCode, candidate.ParameterTypes, candidate.ParameterModifiers, candidate.DefaultArguments, false, false))
						{
							converted = true;

							// The receiver is inserted into the argument list before the receiver
							// text is replaced, because the insertion lies after targetIndex and
							// so leaves that index valid.
							int openParenIndex = code.IndexOf('(', nameIndex);
							if (openParenIndex > -1)
							{
								// An empty argument list takes the receiver without a trailing
								// comma, e.g. "x.F()" becomes "C.F(x)".
								if (Brackets.GetContents(code, openParenIndex).Length > 0)
								{
									code = code.Insert(openParenIndex + 1, target + ", ");
								}
								else
								{
									code = code.Insert(openParenIndex + 1, target);
								}
								code = TextUtil.ReplaceRange(code, targetIndex, target.Length, candidate.StaticCallName);
								// Moves the search position by the length change of the receiver
								// replacement, so the next dot search starts past the rewritten
								// call name.
								dotIndex += candidate.StaticCallName.Length - target.Length + 1;
							}
						}
						if (converted)
						{
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Drops attributes placed on a lambda's parameter list: in "[A] (x) =&gt; x" the "[A]" is
	/// removed and a note is added. Only arrows directly after ')' are examined, and the arrow
	/// search is code-aware.
	/// </summary>
	public static void RemoveLambdaAttributes(ref string code)
	{
		int arrowIndex = -1;
		// The "> 0" test means an arrow at position 0 is never processed; no parameter list could
		// come before it anyway.
		while ((arrowIndex = CodeText.IndexOfCode(code, "=>", arrowIndex + 1, false, true)) > 0) // arrow operator or lambda expression
		{
			if (App.IsCancelled)
			{
				return;
			}

			if (CodeText.PreviousNonSpaceChar(code, arrowIndex - 1) == ')')
			{
				int closeParenIndex = code.LastIndexOf(')', arrowIndex - 1);
				// The opening paren of the parameter list is found by bracket matching, so nested
				// parentheses inside parameter defaults do not confuse it.
				int openParenIndex = Brackets.FindOpening(code, closeParenIndex);
				if (openParenIndex > -1)
				{
					if (CodeText.PreviousNonSpaceChar(code, openParenIndex - 1) == ']')
					{
						int closeBracketIndex = code.LastIndexOf(']', openParenIndex - 1);
						int openBracketIndex = Brackets.FindOpeningSquare(code, closeBracketIndex);
						if (openBracketIndex > -1)
						{
							int attributeLength = (closeBracketIndex - openBracketIndex) + 1;
							code = code.Remove(openBracketIndex, attributeLength);
							ConversionNotes.Add(NoteKind.ExpressionLambdaAttributes);
							// The removed text lay before the arrow, so the arrow index is moved
							// back by the same length to keep the search just past this arrow.
							arrowIndex -= attributeLength;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Splits a constructor header from its chained call. "public A(int x) : this(x, 0)" leaves
	/// code "public A(int x)" and initializer "this(x, 0)", without the colon, and returns true. ":
	/// this" is checked before ": base", and the base spacing is only normalized when no "this"
	/// call was found.
	/// </summary>
	public static bool ExtractConstructorInitializer(ref string code, out string initializer)
	{
		initializer = "";

		// The spacing forms ": this" and ":this (" are first collapsed to ":this(", so a single
		// search string covers all of them.
		code = CodeText.ReplaceCode(code, ": this", ":this", false, false, true);
		code = CodeText.ReplaceCode(code, ":this (", ":this(", false, false, true);
		int thisIndex = CodeText.IndexOfCode(code, ":this(", 0, false, true);
		if (thisIndex > -1)
		{
			// TrimStart and TrimEnd with an empty array trim white space; +1 skips the colon so
			// the initializer starts at the keyword.
			initializer = code.Substring(thisIndex + 1).TrimStart(System.Array.Empty<char>());
			code = code.Substring(0, thisIndex).TrimEnd(System.Array.Empty<char>());
			return true;
		}

		code = CodeText.ReplaceCode(code, ": base", ":base", false, false, true);
		code = CodeText.ReplaceCode(code, ":base (", ":base(", false, false, true);
		int baseIndex = CodeText.IndexOfCode(code, ":base(", 0, false, true);
		if (baseIndex > -1)
		{
			initializer = code.Substring(baseIndex + 1).TrimStart(System.Array.Empty<char>());
			code = code.Substring(0, baseIndex).TrimEnd(System.Array.Empty<char>());
			return true;
		}

		return false;
	}

	/// <summary>
	/// Removes "required " only when it appears before the first '=', so a use inside the
	/// initializer expression is left alone. "public required string Name;" becomes "public string
	/// Name;" and a note is added.
	/// </summary>
	public static void RemoveRequiredModifier(ref string code)
	{
		int requiredIndex = CodeText.IndexOfWord(code, "required ", 0, true);
		if (requiredIndex > -1)
		{
			int equalsIndex = CodeText.IndexOfCode(code, "=", 0, false, true);
			if (equalsIndex == -1 || requiredIndex < equalsIndex)
			{
				ConversionNotes.Add(NoteKind.RequiredOperator);
				code = code.Remove(requiredIndex, "required ".Length);
			}
		}
	}

	/// <summary>
	/// Rewrites "a &gt;&gt;&gt; b" as a right shift applied to the left operand cast to its
	/// unsigned type and cast back, e.g. for C++
	/// "static_cast&lt;int&gt;(static_cast&lt;DorbevoCoreTempUnsignedInt&gt;(a) &gt;&gt; b)".
	/// </summary>
	public static void ConvertUnsignedRightShift(ref string code)
	{
		// Each ">>>" is rewritten in place. Once it is reduced to ">>", that spot no longer
		// matches, so the search moves on to the next one.
		int shiftIndex = -1;
		while ((shiftIndex = CodeText.IndexOfCode(code, ">>>", shiftIndex + 1, false, true)) > -1)
		{
			if (App.IsCancelled)
			{
				return;
			}

			if (Brackets.FindConditionalBefore(code, shiftIndex + 2) <= -1)
			{
				// conditional can't precede >>
				string leftOperand = Expressions.GetOperandBefore(code, shiftIndex, OperandOptions.None).Trim();
				TextUtil.StartsWithChar(leftOperand, '-');
				// The inferred type of the left operand chooses the width of the unsigned cast and
				// of the cast back.
				string leftType = TypeInference.GetExpressionType(leftOperand, false);
				// The operand's position is taken as its last occurrence before the operator,
				// which is where GetOperandBefore read it from.
				int leftIndex = TextUtil.LastIndexOfText(code, leftOperand, shiftIndex);

				string unsignedOperand = leftOperand;
				string resultCast = "";

				// When the target is neither VB nor C++, no casts are added: the left operand is
				// kept inside a "(", the extra ">" is removed, and a ")" is added after the right
				// operand.
				if (App.TargetIsVb)
				{
					// VB matches VB type names: Short uses CUShort and CShort, Long uses CULng and
					// CLng, and every other type falls back to the Integer pair.
					switch (leftType)
					{
						case "Short":
							resultCast = "CShort";
							unsignedOperand = "CUShort(" + leftOperand + ")";
							break;
						case "Long":
							resultCast = "CLng";
							unsignedOperand = "CULng(" + leftOperand + ")";
							break;
						default:
							resultCast = "CInt";
							unsignedOperand = "CUInt(" + leftOperand + ")";
							break;
					}
				}
				else if (App.TargetIsCpp)
				{
					// C++ has the same three-way choice; any type other than short or the long
					// type name is treated as int.
					switch (leftType)
					{
						case "short":
							resultCast = "static_cast<short>";
							unsignedOperand = "static_cast<DorbevoCoreTempUnsignedShort>(" + leftOperand + ")";
							break;
						case "DorbevoCoreTempLong":
							resultCast = "static_cast<DorbevoCoreTempLong>";
							unsignedOperand = "static_cast<DorbevoCoreTempUnsignedLong>(" + leftOperand + ")";
							break;
						default:
							resultCast = "static_cast<int>";
							unsignedOperand = "static_cast<DorbevoCoreTempUnsignedInt>(" + leftOperand + ")";
							break;
					}
				}

				string rightOperand = Expressions.GetOperandAfter(code, shiftIndex + 2, OperandOptions.None);
				// Without a right operand nothing is edited and the ">>>" stays as it is.
				if (rightOperand.Length > 0)
				{
					// The edits go from right to left: the closing ")" after the right operand,
					// then one '>' removed, then the left operand replaced. Each edit lies before
					// the one made earlier, so leftIndex is still correct when it is used.
					int rightEnd = TextUtil.IndexOfText(code, rightOperand, shiftIndex + 2) + rightOperand.Length;
					code = code.Insert(rightEnd, ")");
					code = code.Remove(shiftIndex, 1);

					// The left operand becomes cast + "(" + unsigned operand; the ")" inserted
					// above closes it after the shift, so "a >>> b" ends up as cast(unsigned(a) >>
					// b).
					code = TextUtil.ReplaceRange(code, leftIndex, leftOperand.Length, resultCast + "(" + unsignedOperand);
				}
			}
		}
	}

	public static void ConvertNameof(ref string code)
	{
		if (code.IndexOf('(') == -1)
		{
			return; // if not a method call
		}

		if (App.TargetIsVb)
		{
			int vbIndex = -1;
			while ((vbIndex = CodeText.IndexOfWord(code, "@nameof(", vbIndex + 1, true)) > -1)
			{
				if (App.IsCancelled)
				{
					return;
				}

				int vbOpenParenIndex = code.IndexOf('(', vbIndex);
				int vbCloseParenIndex = Brackets.FindClosing(code, vbOpenParenIndex);
				if (vbCloseParenIndex > -1)
				{
					string vbArgument = Brackets.GetContents(code, vbOpenParenIndex, vbCloseParenIndex);
					if (vbArgument.Length > 0 && CodeText.SplitTopLevel(vbArgument, ',', false).Length == 1)
					{
						if (!SymbolContext.Current.IsDeclared("nameof"))
						{
							// Only the keyword range is replaced, so the bracket indices found
							// earlier keep their meaning for the argument.
							code = TextUtil.ReplaceRange(code, vbIndex, "@nameof".Length, "NameOf");
						}
					}
				}
			}
			return;
		}

		int index = -1;
		while ((index = CodeText.IndexOfWord(code, "nameof(", index + 1, true)) > -1)
		{
			if (App.IsCancelled)
			{
				return;
			}

			int openParenIndex = code.IndexOf('(', index);
			int closeParenIndex = Brackets.FindClosing(code, openParenIndex);
			if (closeParenIndex > -1)
			{
				string argument = Brackets.GetContents(code, openParenIndex, closeParenIndex);
				if (argument.Length > 0 && CodeText.SplitTopLevel(argument, ',', false).Length == 1)
				{
					if (!SymbolContext.Current.IsDeclared("nameof"))
					{
						string fullName = Expressions.GetFullName(argument);
						if (fullName.Length > 0)
						{
							// The span from "nameof" through its ')' is replaced by the quoted
							// name. If GetFullName returns nothing, the call is left as written.
							code = TextUtil.ReplaceRange(code, index, (closeParenIndex - index) + 1, "\"" + fullName + "\"");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fills in the type of target-typed "new(". When the statement ends with a '}' initializer
	/// block, every "new(" is handled. One before that block gets prefix + typeName. One inside the
	/// block gets the same text when memberName is given, otherwise the qualifying name of
	/// typeName. Without such a block, only the first "new(" that is not inside round brackets is
	/// handled, and only when memberName is empty.
	/// </summary>
	public static bool ConvertTargetTypedNew(ref string code, string prefix, string typeName, string memberName)
	{
		bool converted = false;
		// Trailing ';' and spaces are trimmed so that "... { ... };" still counts as ending in a
		// block.
		if (TextUtil.EndsWithChar(code.TrimEnd(';', ' '), '}'))
		{
			int closeBraceIndex = code.LastIndexOf('}');
			int openBraceIndex = Brackets.FindOpening(code, closeBraceIndex);

			int newIndex = -1;
			while ((newIndex = CodeText.IndexOfWord(code, TargetSyntax.New + "(", newIndex + 1, true)) > -1)
			{
				// The result is true as soon as a "new(" is found here, even if both name lengths
				// are zero and nothing is inserted.
				converted = true;

				if (newIndex < openBraceIndex)
				{
					// The type goes between the keyword and '(', e.g. "new()" becomes "new
					// List<int>()" for typeName "List<int>", so this spot no longer matches "new("
					// when the search resumes.
					code = code.Insert(newIndex + TargetSyntax.New.Length, " " + prefix + typeName);
				}
				else
				{
					if (memberName.Length > 0)
					{
						code = code.Insert(newIndex + TargetSyntax.New.Length, " " + prefix + typeName);
					}
					else if (typeName.Length > 0)
					{
						// Inside the initializer, GetQualifyingName(typeName, 1) supplies the name
						// instead of the full declared type.
						string qualifyingName = TypeNames.GetQualifyingName(typeName, 1);
						code = code.Insert(newIndex + TargetSyntax.New.Length, " " + qualifyingName);
					}
				}
			}
		}
		else if (memberName.Length == 0)
		{
			int newIndex = CodeText.IndexOfWord(code, TargetSyntax.New + "(", 0, true);
			if (newIndex > -1 && !Brackets.IsInside(code, newIndex, BracketType.Round))
			{
				converted = true;
				code = code.Insert(newIndex + TargetSyntax.New.Length, " " + prefix + typeName);
			}
		}
		return converted;
	}

	/// <summary>
	/// Adds one note for the first real use of the await keyword in an ordinary method and then
	/// stops; other method kinds are ignored, and the code text is not changed.
	/// </summary>
	public static void FlagAwait(ref string code, MethodKind kind)
	{
		if (kind != MethodKind.Method)
		{
			return;
		}

		int awaitIndex = -1;
		while ((awaitIndex = CodeText.IndexOfWord(code, "await", awaitIndex + 1, true)) > -1)
		{
			if (Statements.IsKeywordUse(code, awaitIndex))
			{
				ConversionNotes.Add(NoteKind.NoEquivalentToAwait);
				return;
			}
		}
	}

	/// <summary>
	/// Makes a field static readonly. When no access modifier is present, Keywords.DefaultAccess is
	/// put after the indent. Then "static" becomes "static readonly", or, if there is no "static",
	/// "const" does; e.g. "const int X = 5;" becomes "&lt;default access&gt; static readonly int X
	/// = 5;". A line already holding "static readonly" keeps it.
	/// </summary>
	public static void ConvertToStaticReadonly(ref string code)
	{
		if (Statements.GetAccessModifier(code).Length == 0)
		{
			code = CodeText.GetIndent(code) + Keywords.DefaultAccess + " " + code.TrimStart(System.Array.Empty<char>());
		}

		if (CodeText.IndexOfWord(code, "static readonly", 0, true) == -1)
		{
			int staticIndex = CodeText.IndexOfWord(code, "static", 0, true);
			if (staticIndex > -1)
			{
				code = TextUtil.ReplaceRange(code, staticIndex, "static".Length, "static readonly");
			}
			else
			{
				int constIndex = CodeText.IndexOfWord(code, "const", 0, true);
				if (constIndex > -1)
				{
					code = TextUtil.ReplaceRange(code, constIndex, "const".Length, "static readonly");
				}
			}
		}
	}

	/// <summary>
	/// Replaces explicit Nullable construction with its value: "new System.Nullable&lt;int&gt;(5)"
	/// becomes "5", and an empty argument list becomes TargetSyntax.NullLiteral. A match at
	/// position 0 is not processed, because the loop needs an index above 0.
	/// </summary>
	public static void ConvertNullableConstruction(ref string code)
	{
		int newIndex = -1;
		while ((newIndex = CodeText.IndexOfWord(code, "new System.Nullable", newIndex + 1, true)) > 0)
		{
			if (CodeText.NextNonSpaceChar(code, newIndex + "new System.Nullable".Length) == '<')
			{
				int openAngleIndex = code.IndexOf('<', newIndex);
				int closeAngleIndex = Brackets.FindClosingAngle(code, openAngleIndex);
				// The "+ 1 <" test makes sure text follows the closing '>' before the next
				// character is read.
				if (closeAngleIndex > -1 && closeAngleIndex + 1 < code.Length)
				{
					if (CodeText.NextNonSpaceChar(code, closeAngleIndex + 1) == '(')
					{
						int openParenIndex = code.IndexOf('(', closeAngleIndex + 1);
						int closeParenIndex = Brackets.FindClosing(code, openParenIndex);
						if (closeParenIndex > -1)
						{
							// The type argument is kept with its angle brackets, e.g. "<int>", so
							// it can be appended straight to "System.Nullable".
							string typeArgument = code.Substring(openAngleIndex, (closeAngleIndex - openAngleIndex) + 1);
							string argument = Brackets.GetContents(code, openParenIndex, closeParenIndex);
							if (argument.Length == 0)
							{
								code = TextUtil.ReplaceRange(code, newIndex, (closeParenIndex - newIndex) + 1, TargetSyntax.NullLiteral);
							}
							else
							{
								code = TextUtil.ReplaceRange(code, newIndex, (closeParenIndex - newIndex) + 1, argument);
							}
							// A "var" declaration directly assigned this construction, with '=' at
							// bracket depth 0, would lose the Nullable type once the value stands
							// alone. So "var n = new System.Nullable<int>();" becomes
							// "System.Nullable<int> n = <null literal>;".
							if (CodeText.StartsWithAt(code, 0, "var ", true, true, true) && (CodeText.PreviousNonSpaceChar(code, newIndex - 1) == '=' && Brackets.GetDepth(code, code.LastIndexOf('=', newIndex - 1)) == 0))
							{
								// The first "var" in the text is the leading keyword, since the
								// line was just checked to start with "var ".
								int varIndex = TextUtil.IndexOfText(code, "var");
								code = TextUtil.ReplaceRange(code, varIndex, "var".Length, "System.Nullable" + typeArgument);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes "async " from a method declaration and adds a note. It is kept when it appears after
	/// the first '(' or is followed by '(', as in "Func&lt;Task&gt; f = async () =&gt; ...". A line
	/// with no '(' at all always loses it.
	/// </summary>
	public static void RemoveAsyncModifier(ref string code)
	{
		int asyncIndex = CodeText.IndexOfWord(code, "async ", 0, true);
		if (asyncIndex > -1)
		{
			int openParenIndex = code.IndexOf('(');
			if (openParenIndex > -1)
			{
				if (asyncIndex > openParenIndex)
				{
					return; // async lambda expression
				}
				if (CodeText.NextNonSpaceChar(code, asyncIndex + "async".Length) == '(')
				{
					return; // async lambda expression
				}
			}
			code = code.Remove(asyncIndex, "async ".Length);
			ConversionNotes.Add(NoteKind.NoEquivalentToAsync);
		}
	}

	public static void ConvertMultilineComments(System.Collections.Generic.List<string> lines)
	{
		LineNormalizer.Normalize(lines);

		bool inComment = false;
		bool isDocComment = false;
		int lineIndex = -1;
		while (lineIndex < lines.Count - 1)
		{
			if (App.IsCancelled)
			{
				return;
			}

			// Notes raised while converting this line are collected and inserted at the end of the
			// pass.
			ConversionNotes.StartLine();
			lineIndex++;

			int currentIndex = lineIndex;

			string line = lines[lineIndex].TrimEnd('\r');

			if (!inComment)
			{
				// Outside a block comment, a line already starting with the line-comment marker
				// needs no work.
				if (CodeText.StartsWithAt(line, 0, LineHelper.CommentMarker, true, true, true))
				{
					continue;
				}

				if (line.Trim() == "/**/")
				{
					lines[lineIndex] = "ignore";
					continue;
				}
			}

			// Convert multi-line comments into single line comments.
			bool converted;
			ConvertMultilineComment(ref line, lines, ref currentIndex, ref inComment, ref isDocComment, out converted);

			int insertedCount;
			// Note lines go in at lineIndex and push the current line down, so lineIndex is moved
			// by the inserted count before the converted text is written back to the line's new
			// position.
			ConversionNotes.InsertLineNotes(lines, lineIndex, out insertedCount);
			lineIndex += insertedCount;

			lines[lineIndex] = line;
		}
	}
	private static void ConvertMultilineComment(ref string line, System.Collections.Generic.List<string> lines, ref int lineIndex, ref bool inComment, ref bool isDocComment, out bool converted)
	{
		converted = false;

		if (inComment == true)
		{
			int endIndex = TextUtil.IndexOfText(line, "*/");
			if (endIndex > -1)
			{
				if (App.TargetIsVb)
				{
					line = line.Remove(endIndex, 2);
					if (isDocComment)
					{
						line = "///" + line;
					}
					else
					{
						line = "//" + line;
					}
				}
				else if (App.TargetIsCSharp)
				{
					line = line.Remove(endIndex, 2);
					line = "//" + line;
				}
				else
				{
					if (TextUtil.StartsWithText(line, multilineCommentIndent))
					{
						line = multilineCommentIndent + "//Dorbevo multiline preserve" + line.Substring(multilineCommentIndent.Length);
					}
					else
					{
						line = CodeText.GetIndent(line) + "//Dorbevo multiline preserve" + line.TrimStart(System.Array.Empty<char>());
					}

				}
				converted = true;

				// Closing the comment resets both flags, so the next line is treated as code
				// again.
				inComment = false;
				isDocComment = false;
			}
			else
			{
				if (App.TargetIsVb)
				{
					if (isDocComment)
					{
						line = "///" + line;
					}
					else
					{
						line = "//" + line;
					}
				}
				else if (App.TargetIsCSharp)
				{
					line = "//" + line;
				}
				else
				{
					if (TextUtil.StartsWithText(line, multilineCommentIndent))
					{
						line = multilineCommentIndent + "//Dorbevo multiline preserve" + line.Substring(multilineCommentIndent.Length);
					}
					else
					{
						line = CodeText.GetIndent(line) + "//Dorbevo multiline preserve" + line.TrimStart(System.Array.Empty<char>());
					}
				}
				converted = true;
			}
		}
		else
		{
			if (CodeText.IndexOfCode(line, "/*", 0, false, true) > -1)
			{
				multilineCommentIndent = "";
				int lineCommentIndex;
				if (App.TargetIsVb)
				{
					lineCommentIndex = LineHelper.IndexOfVbComment(line);
				}
				else
				{
					lineCommentIndex = LineHelper.IndexOfComment(line);
				}

				int startIndex = -1;
				while ((startIndex = CodeText.IndexOfCode(line, "/*", startIndex + 1, false, true)) > -1)
				{
					if (App.IsCancelled)
					{
						return;
					}

					if (lineCommentIndex > -1 && lineCommentIndex < startIndex)
					{
						continue; // leaving for now
					}

					bool atLineStart;
					if (CodeText.StartsWithAt(line, 0, "/*", true, true, true))
					{
						atLineStart = true;
					}
					else
					{
						if (line[startIndex - 1] == '/')
						{
							return; // leaving for now
						}

						atLineStart = false;
					}

					if (CodeText.StartsWithAt(line, startIndex, "/**", false, true, true))
					{
						isDocComment = true;
					}

					int endIndex = TextUtil.IndexOfText(line, "*/", startIndex + 2);
					if (endIndex > -1)
					{
						if ((endIndex + 2) < line.Length)
						{
							if (CodeText.StartsWithAt(line, endIndex + 2, "/*", false, true, true))
							{
								endIndex = TextUtil.IndexOfText(line, "*/", endIndex + 2);
							}
						}
					}

					if (endIndex == -1)
					{
						inComment = true;
						if (atLineStart)
						{
							if (App.TargetIsVb)
							{
								if (isDocComment)
								{
									line = "///" + line.Remove(startIndex, 3);
								}
								else
								{
									line = "//" + line.Remove(startIndex, 2);
								}
							}
							else if (App.TargetIsCSharp)
							{
								line = "//" + line.Remove(startIndex, 2);
							}
							else
							{
								// remember prepending end of line marker
								multilineCommentIndent = CodeText.GetIndent(line);
								line = CodeText.GetIndent(line) + "//Dorbevo multiline preserve" + line.TrimStart(System.Array.Empty<char>());
								startIndex += "//Dorbevo multiline preserve".Length;
							}
							converted = true;
						}
						else
						{
							if (CodeText.PreviousNonSpaceChar(line, startIndex - 1) == '{')
							{
								int openBraceIndex = line.LastIndexOf('{', startIndex);
								string commentText = line.Substring(startIndex);
								lineIndex++;
								lines.Insert(lineIndex, CodeText.GetIndent(line) + "{");
								lineIndex++;
								lines.Insert(lineIndex, CodeText.GetIndent(line) + commentText);
								line = line.Substring(0, openBraceIndex).TrimEnd(System.Array.Empty<char>());

								// The flags are reset because the inserted comment line will set
								// them again when it is processed.
								inComment = false;
								isDocComment = false;
								return;
							}
							else
							{
								if (App.TargetIsVb)
								{
									if (isDocComment)
									{
										// A comment opening mid-line becomes a line comment from
										// that point on, so the rest of the line is comment text
										// and the later lines go through the inComment branch.
										line = TextUtil.ReplaceRange(line, startIndex, 3, "//''");
									}
									else
									{
										line = TextUtil.ReplaceRange(line, startIndex, 2, "//");
									}
								}
								else if (App.TargetIsCSharp)
								{
									line = TextUtil.ReplaceRange(line, startIndex, 2, "//");
								}
								else
								{
									line = line.Insert(startIndex, "//Dorbevo multiline preserve");
									startIndex += "//Dorbevo multiline preserve".Length;
								}
							}
						}
					}
					else // close comment found
					{
						if (line.Length > endIndex + 2 && line.Substring(endIndex + 2).Trim().Length > 0)
						{
							if (atLineStart)
							{
								line = CodeText.GetIndent(line) + line.Substring(endIndex + 2).Trim();
							}
							else
							{
								line = line.Substring(0, startIndex) + line.Substring(endIndex + 2);
								CodeText.NormalizeSpaces(ref line);
							}

							isDocComment = false;
						}
						else
						{
							if (atLineStart)
							{
								if (App.TargetIsVb)
								{
									line = line.Remove(endIndex, 2);
									if (isDocComment)
									{
										line = TextUtil.ReplaceRange(line, startIndex, 3, "///");
									}
									else
									{
										line = TextUtil.ReplaceRange(line, startIndex, 2, "//");
									}
								}
								else if (App.TargetIsCSharp)
								{
									line = line.Remove(endIndex, 2);
									line = TextUtil.ReplaceRange(line, startIndex, 2, "//");
								}
								else
								{
									line = CodeText.GetIndent(line) + "//Dorbevo multiline preserve" + line.TrimStart(System.Array.Empty<char>());
									startIndex += "//Dorbevo multiline preserve".Length;
								}
								converted = true;
							}
							else
							{
								line = line.Remove(endIndex, 2);
								if (isDocComment && App.TargetIsVb)
								{
									line = TextUtil.ReplaceRange(line, startIndex, 3, "//''");
								}
								else
								{
									line = TextUtil.ReplaceRange(line, startIndex, 2, "//");
								}
							}

							isDocComment = false;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// For VB and C++ targets, rewrites "goto case X;" and "goto default;" lines as gotos to plain
	/// labels. A label "CaseLabelN:" is inserted after the matching "case X:" or "default:" line,
	/// or reused if the next line already starts with one. caseLabelCount is by ref so numbers stay
	/// unique across calls. Searches start after startIndex.
	/// </summary>
	public static void ConvertGotoCase(System.Collections.Generic.List<string> lines, int startIndex, ref int caseLabelCount)
	{
		if (App.TargetIsVb || App.TargetIsCpp)
		{
			System.Collections.Generic.List<string> gotoLines = new System.Collections.Generic.List<string>();
			LineSearch.CollectLines(lines, Keywords.Goto, startIndex + 1, false, true, gotoLines);

			for (int gotoIndex = 0; gotoIndex < gotoLines.Count; gotoIndex++)
			{
				string gotoLine = gotoLines[gotoIndex];

				string comment;
				// The trailing comment is split off so the goto can be rebuilt and the comment
				// added back at the end.
				LineHelper.SplitComment(ref gotoLine, out comment);

				if (CodeText.StartsWithAt(gotoLine, 0, Keywords.Goto + " " + Keywords.Case + " ", true, true, true))
				{
					// "goto case 2;" yields "case 2", which is then searched for as "case 2:".
					string caseLabel = gotoLine.Trim().Substring(Keywords.Goto.Length).Trim().TrimEnd(';');

					int caseIndex;
					if (LineSearch.TryFindLine(lines, caseLabel + ":", startIndex + 1, true, false, out caseIndex, "", false))
					{
						string labelName;
						if (CodeText.StartsWithAt(lines[caseIndex + 1], 0, "CaseLabel", true, true, true))
						{
							labelName = Identifiers.GetIdentifierAt(lines[caseIndex + 1], 0);
						}
						else
						{
							caseLabelCount++;
							labelName = "CaseLabel" + caseLabelCount;
							// With caseLabelCount at 0, a "case 2:" line gets "CaseLabel1:"
							// inserted after it, at the case line's indent.
							lines.Insert(caseIndex + 1, CodeText.GetIndent(lines[caseIndex]) + labelName + ":");
						}

						int gotoLineIndex;
						// Each search returns the first line with matching text. Once that goto
						// has been rewritten it no longer matches, so identical goto lines are
						// handled one by one.
						if (LineSearch.TryFindLine(lines, gotoLine.Trim(), startIndex + 1, true, false, out gotoLineIndex, "", false))
						{
							lines[gotoLineIndex] = CodeText.GetIndent(gotoLine) + Keywords.Goto + " " + labelName + ";";
							if (comment.Length > 0)
							{
								lines[gotoLineIndex] += " " + LineHelper.LineCommentPrefix + comment;
							}
						}
					}
				}
				else
				{
					if (gotoLine.Trim() == Keywords.Goto + " " + Keywords.Default + ";")
					{
						if (LineSearch.TryFindLine(lines, Keywords.Default + ":", startIndex + 1, true, false, out int defaultIndex, "", false))
						{
							string labelName;
							if (CodeText.StartsWithAt(lines[defaultIndex + 1], 0, "CaseLabel", true, true, true))
							{
								labelName = Identifiers.GetIdentifierAt(lines[defaultIndex + 1], 0);
							}
							else
							{
								caseLabelCount++;
								labelName = "CaseLabel" + caseLabelCount;
								lines.Insert(defaultIndex + 1, CodeText.GetIndent(lines[defaultIndex]) + labelName + ":");
							}

							if (LineSearch.TryFindLine(lines, gotoLine.Trim(), startIndex + 1, true, false, out int gotoLineIndex, "", false))
							{
								lines[gotoLineIndex] = CodeText.GetIndent(gotoLine) + Keywords.Goto + " " + labelName + ";";
								if (comment.Length > 0)
								{
									lines[gotoLineIndex] += " " + LineHelper.LineCommentPrefix + comment;
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Gives "new[] { ... }" an element type. For most targets the type of the first initializer
	/// item is used, so "new[] { 1, 2 }" can become "new int[] { 1, 2 }". Without a literal type,
	/// the type argument of a recognized cast call just before it is used, else "Object". For VB,
	/// the type is left out outside curly braces or inside a With block, and there "new[]" is
	/// removed entirely.
	/// </summary>
	public static void ConvertImplicitlyTypedArrays(ref string code)
	{
		code = CodeText.ReplaceWord(code, TargetSyntax.New + " [", TargetSyntax.New + "[", true, true); // new without type preceded by space

		int newIndex = -1;
		while ((newIndex = CodeText.IndexOfWord(code, TargetSyntax.New + "[", newIndex + 1, true)) > -1)
		{
			if (App.IsCancelled)
			{
				return;
			}

			// The matching ']' is searched from the '[' right after the keyword; only a '{'
			// directly after it makes this an implicitly typed array.
			int closeBracketIndex = Brackets.FindClosingSquare(code, newIndex + Keywords.New.Length);
			if (closeBracketIndex != -1 && CodeText.NextNonSpaceChar(code, closeBracketIndex + 1) == '{')
			{
				bool needsType;
				if (App.TargetIsVb)
				{
					// see if within a 'With' statement
					if (Brackets.IsInside(code, newIndex, BracketType.Curly))
					{
						int enclosingIndex = Brackets.FindEnclosingOpen(code, newIndex, BracketType.Curly);
						if (enclosingIndex > -1 && CodeText.EndsWithAt(code, enclosingIndex - 1, "With", true, false, true))
						{
							needsType = false; // no type needed
						}
						else
						{
							needsType = true;
						}
					}
					else
					{
						needsType = false; // no type needed
					}
				}
				else
				{
					needsType = true;
				}

				if (needsType)
				{
					int innerBraceIndex;
					int openBraceIndex = innerBraceIndex = CodeText.IndexOfCode(code, '{', closeBracketIndex);

					// The search steps through any run of '{' so that, for nested initializers
					// such as "{ { 1, 2 } }", the innermost first element supplies the type.
					for (int charIndex = openBraceIndex + 1; charIndex < code.Length; charIndex++)
					{
						if (!char.IsWhiteSpace(code[charIndex]))
						{
							if (code[charIndex] != '{')
							{
								break;
							}
							innerBraceIndex = charIndex;
						}
					}

					string items = Brackets.GetContents(code, innerBraceIndex);
					if (items.Length > 0)
					{
						string typeName;
						string typeArguments;
						string arraySuffix;
						if (!TypeInference.TryGetLiteralType(CodeText.SplitTopLevel(items, ',', false)[0].Trim(), out typeName, out typeArguments, out arraySuffix, false, false))
						{
							// analyze if preceded with conversion operator
							if (TextUtil.EndsWithText(TextUtil.RemoveSpaces(code.Substring(0, newIndex)), ">("))
							{
								int closeAngleIndex = code.LastIndexOf('>', newIndex);
								int openAngleIndex = Brackets.FindOpening(code, closeAngleIndex);
								if (openAngleIndex > -1)
								{
									string castName = Identifiers.GetIdentifierBefore(code, openAngleIndex - 1);
									if (App.TargetIsVb)
									{
										if (Expressions.IsCastFunction(castName))
										{
											typeName = Brackets.GetContents(code, openAngleIndex, closeAngleIndex);
										}
									}
									else if (App.TargetIsJava)
									{
										if (Expressions.IsCastFunction(castName) || Expressions.IsJavaCastFunction(castName))
										{
											typeName = Brackets.GetContents(code, openAngleIndex, closeAngleIndex);
										}
									}
									else if (App.TargetIsCpp)
									{
										if (Expressions.IsCastFunction(castName) || Expressions.IsCppCastFunction(castName))
										{
											typeName = Brackets.GetContents(code, openAngleIndex, closeAngleIndex);
										}
									}
									else if (App.TargetIsCSharp)
									{
										if (Expressions.IsCastFunction(castName) || Expressions.IsCSharpCastFunction(castName))
										{
											typeName = Brackets.GetContents(code, openAngleIndex, closeAngleIndex);
										}
									}
								}
							}

							if (typeName.Length == 0)
							{
								typeName = "Object";
							}
						}

						if (typeName.Length > 0)
						{
							// The type goes right after the keyword, before the existing "[]",
							// e.g. "new int[] {".
							code = code.Insert(newIndex + Keywords.New.Length, " " + typeName + typeArguments + arraySuffix);
						}
					}
				}
				else
				{
					// Removes everything from "new" through ']', leaving just the brace
					// initializer.
					code = code.Remove(newIndex, 1 + closeBracketIndex - newIndex);
					CodeText.NormalizeSpaces(ref code);
				}
			}
		}
	}


	/// <summary>
	/// Turns a C# using declaration into a using block. "using var r = Open();" becomes "using (var
	/// r = Open())", a "{" line follows, and the lines after it through blockEndIndex get one more
	/// indent unit, followed by a "}" line. It is skipped when the line already has "using(", when
	/// the statement continues on the next line, or when no block end is found.
	/// </summary>
	public static void ConvertUsingDeclaration(ref string line, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		int statementIndex;
		if (!TextUtil.StartsWithText(TextUtil.RemoveSpaces(line), Keywords.Using + "("))
		{
			if (!LineSearch.IsStatementContinued(line, lines, lineIndex, out statementIndex))
			{
				int blockEndIndex = Statements.FindBlockEnd(lines, lineIndex);
				if (blockEndIndex > -1)
				{
					int declarationIndex = TextUtil.IndexOfText(line, "using ") + "using ".Length;
					string indent = CodeText.GetIndent(line);
					line = indent + "using (" + line.Substring(declarationIndex).TrimEnd(';', ' ') + ")";

					for (int blockLineIndex = lineIndex + 1; blockLineIndex <= blockEndIndex; blockLineIndex++)
					{
						lines[blockLineIndex] = Indentation.Unit + lines[blockLineIndex];
					}
					// The closing brace is inserted first, below, so the opening-brace insert at
					// lineIndex + 1 does not shift its position.
					lines.Insert(blockEndIndex + 1, indent + "}");
					lines.Insert(lineIndex + 1, indent + "{");
				}
			}
		}
	}

	/// <summary>
	/// Removes Nullable wrapping around reference types: "System.Nullable&lt;string&gt;" becomes
	/// "string" when IsReferenceType accepts the base type. Value types are left wrapped.
	/// </summary>
	public static void ConvertNullableReferenceTypes(ref string code)
	{
		int nullableIndex = -1;
		while ((nullableIndex = CodeText.IndexOfWord(code, "System.Nullable<", nullableIndex + 1, true)) > -1)
		{
			if (App.IsCancelled)
			{
				return;
			}

			int openAngleIndex = code.IndexOf('<', nullableIndex);
			int closeAngleIndex = Brackets.FindClosingAngle(code, openAngleIndex);
			if (closeAngleIndex > -1)
			{
				string typeArgument = Brackets.GetContents(code, openAngleIndex, closeAngleIndex);

				string baseType;
				string typeArguments;
				string arraySuffix;
				Expressions.SplitTypeName(typeArgument, out baseType, out typeArguments, out arraySuffix);
				if (ReferenceTypes.IsReferenceType(baseType))
				{
					code = TextUtil.ReplaceRange(code, nullableIndex, (closeAngleIndex - nullableIndex) + 1, typeArgument);
					if (!App.IsReconverting)
					{
						// Outside reconversion, this also rewrites the stored source so the same
						// text appears there as "string?", and it adds a note. This changes
						// program-wide state, not just this line.
						App.SetSourceCode(App.SourceCode.Replace("System.Nullable<" + typeArgument + ">", typeArgument + "?"));
						ConversionNotes.Add(NoteKind.NullableReferenceType);
					}
				}
			}
		}
	}

	/// <summary>
	/// Joins an auto-property written over several lines into one line. "public int X", "{",
	/// "get;", "set;", "}" become "public int X {get;set;}", and a closing "} = 5;" is appended as
	/// "...set;} = 5;". The consumed lines are set to "ignore". If an accessor carries an
	/// attribute, the lines are not joined: each accessor gets an empty body instead, and the
	/// auto-property modifier is removed from the declaration line.
	/// </summary>
	public static void CombineAutoProperty(ref string line, System.Collections.Generic.List<string> lines, int lineIndex, ref string comment)
	{
		// At least three lines must follow, and the line must have no '{' or ';', since a
		// declaration that already has them is not split over lines.
		if (lineIndex + 3 < lines.Count && line.Trim().Length > 1 && CodeText.IndexOfCode(line, '{', 0) == -1 && CodeText.IndexOfCode(line, ';', 0) == -1)
		{
			if (CodeText.StartsWithAt(line, 0, '[', true))
			{
				int openBracketIndex = line.IndexOf('[');
				int closeBracketIndex = Brackets.FindClosingSquare(line, openBracketIndex);
				// A '(' after the attributes, or anywhere on a line without attributes, means a
				// method or similar rather than a property.
				if ((closeBracketIndex == -1) || (line.IndexOf('(', closeBracketIndex) > -1))
				{
					return; // not a Field, Property, or Event or is interface event
				}
			}
			else if (line.IndexOf('(') > -1)
			{
				return; // not a Field, Property, or Event or is interface event
			}

			// make sure next line has either a getter or setter implemented
			int nextIndex = Expressions.NextCodeLine(lines, lineIndex + 1);
			if (nextIndex == -1)
			{
				return;
			}

			string nextLine = lines[nextIndex].Trim();
			string nextComment;
			LineHelper.SplitComment(ref nextLine, out nextComment);

			if ((nextLine == "{") && (nextIndex + 1 < lines.Count))
			{
				string combined = line + " {";
				nextIndex = Expressions.NextCodeLine(lines, nextIndex + 1);
				if (nextIndex == -1)
				{
					return;
				}
				nextLine = lines[nextIndex].Trim();
				LineHelper.SplitComment(ref nextLine, out nextComment);

				// "get ;" is normalized to "get;" so a single suffix test detects an auto
				// accessor.
				nextLine = CodeText.ReplaceCode(nextLine, Keywords.Get + " ;", Keywords.Get + ";", false, false, true);
				bool hasGetter = CodeText.EndsWithAt(nextLine, -1, Keywords.Get + ";", false, false, true);
				bool hasSetter;
				if (hasGetter)
				{
					hasSetter = false;
				}
				else
				{
					nextLine = CodeText.ReplaceCode(nextLine, Keywords.Set + " ;", Keywords.Set + ";", false, false, true);
					hasSetter = CodeText.EndsWithAt(nextLine, -1, Keywords.Set + ";", false, false, true);
				}
				// One auto accessor must be found, and more lines must follow it, before the
				// second accessor and closing brace are looked for.
				if ((hasGetter | hasSetter) && (nextIndex + 1 < lines.Count))
				{
					bool needsAccessorBodies = false;
					int firstAccessorIndex = nextIndex;

					if (TextUtil.StartsWithChar(nextLine, '['))
					{
						needsAccessorBodies = true;
					}

					combined += nextLine;
					nextIndex = Expressions.NextCodeLine(lines, nextIndex + 1);
					if (nextIndex == -1)
					{
						return;
					}
					nextLine = lines[nextIndex].Trim();
					LineHelper.SplitComment(ref nextLine, out nextComment);

					int secondAccessorIndex = -1;
					if (hasGetter) // will be a getter
					{
						nextLine = CodeText.ReplaceCode(nextLine, Keywords.Set + " ;", Keywords.Set + ";", false, false, true);
						hasSetter = CodeText.EndsWithAt(nextLine, -1, Keywords.Set + ";", false, false, true);
						if (hasSetter) // setter found on next line
						{
							secondAccessorIndex = nextIndex;
							if (TextUtil.StartsWithChar(nextLine, '['))
							{
								needsAccessorBodies = true;
							}
						}
					}
					else if (hasSetter) // will be a setter
					{
						nextLine = CodeText.ReplaceCode(nextLine, Keywords.Get + " ;", Keywords.Get + ";", false, false, true);
						hasGetter = CodeText.EndsWithAt(nextLine, -1, Keywords.Get + ";", false, false, true);
						if (hasGetter) // getter found on next line
						{
							secondAccessorIndex = nextIndex;
							if (TextUtil.StartsWithChar(nextLine, '['))
							{
								needsAccessorBodies = true;
							}
						}
					}

					if (needsAccessorBodies)
					{
						string indent = CodeText.GetIndent(lines[firstAccessorIndex]);
						if (secondAccessorIndex > -1)
						{
							// The second accessor is given its body first; it lies below the
							// first, so firstAccessorIndex stays valid during these inserts.
							lines[secondAccessorIndex] = lines[secondAccessorIndex].TrimEnd(';');
							lines.Insert(secondAccessorIndex + 1, indent + "{");
							lines.Insert(secondAccessorIndex + 2, indent + "}");
						}

						lines[firstAccessorIndex] = lines[firstAccessorIndex].TrimEnd(';');
						lines.Insert(firstAccessorIndex + 1, indent + "{");
						lines.Insert(firstAccessorIndex + 2, indent + "}");

						line = CodeText.ReplaceWord(line, Keywords.AutoPropertyModifier + " ", "", false, true);
						return;
					}
					else if (hasGetter && hasSetter)
					{
						// auto setter found after getter with no code block between
						combined += nextLine;

						nextIndex = Expressions.NextCodeLine(lines, nextIndex + 1);
						if (nextIndex == -1)
						{
							return;
						}
						nextLine = lines[nextIndex].Trim();
						LineHelper.SplitComment(ref nextLine, out nextComment); // inline comment
					}

					// Only a closing "}" or "};", or "}" followed by "=", finishes the join;
					// anything else leaves the lines untouched.
					bool closesBlock = nextLine == "}" || nextLine == "};";
					bool hasInitializer = !closesBlock && TextUtil.StartsWithText(TextUtil.RemoveSpaces(nextLine), "}=");
					if (closesBlock || hasInitializer)
					{
						if (closesBlock)
						{
							line = combined + "}";
						}
						else
						{
							line = combined + nextLine;
						}

						if (nextComment.Length > 0) // inline comment
						{
							// The trailing comment on the closing line is added to the
							// declaration's comment, joined by " - " when both exist.
							if (comment.Length > 0)
							{
								comment += " - " + nextComment;
							}
							else
							{
								comment = nextComment;
							}
						}

						// remove lines just incorporated into delcaration
						for (int removedIndex = lineIndex + 1; removedIndex <= nextIndex; removedIndex++)
						{
							lines[removedIndex] = "ignore";
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Removes checked and unchecked wrappers while keeping the expression inside: "checked(a + b)"
	/// becomes "a + b". Each kind adds one note, and hasUnchecked reports whether any "unchecked("
	/// was found.
	/// </summary>
	public static void RemoveCheckedUnchecked(ref string code, out bool hasUnchecked)
	{
		hasUnchecked = false;
		if (CodeText.IndexOfWord(code, "checked(", 0, true) > -1)
		{
			ConversionNotes.Add(NoteKind.NoEquivalentToChecked);
			int checkedIndex = -1;
			while ((checkedIndex = CodeText.IndexOfWord(code, "checked(", checkedIndex + 1, true)) > -1)
			{
				int openParenIndex = code.IndexOf('(', checkedIndex);
				int closeParenIndex = Brackets.FindClosing(code, openParenIndex);
				if (closeParenIndex > -1)
				{
					// The closing paren goes first; it lies after the keyword, so removing it
					// leaves checkedIndex valid for the second removal.
					code = code.Remove(closeParenIndex, 1);
					code = code.Remove(checkedIndex, "checked(".Length);
				}
			}
		}
		if (CodeText.IndexOfWord(code, "unchecked(", 0, true) > -1)
		{
			ConversionNotes.Add(NoteKind.NoEquivalentToUnchecked);
			hasUnchecked = true;
			int uncheckedIndex = -1;
			while ((uncheckedIndex = CodeText.IndexOfWord(code, "unchecked(", uncheckedIndex + 1, true)) > -1)
			{
				int openParenIndex = code.IndexOf('(', uncheckedIndex);
				int closeParenIndex = Brackets.FindClosing(code, openParenIndex);
				if (closeParenIndex > -1)
				{
					code = code.Remove(closeParenIndex, 1);
					code = code.Remove(uncheckedIndex, "unchecked(".Length);
				}
			}
		}
	}

	/// <summary>
	/// Removes "readonly " from a field or similar declaration and returns true. It is kept,
	/// returning false, when it appears after the first '(' or is followed by '(', so uses inside a
	/// parameter list or expression are left alone.
	/// </summary>
	public static bool RemoveReadonlyModifier(ref string code)
	{
		int readonlyIndex = CodeText.IndexOfWord(code, "readonly ", 0, true);
		if (readonlyIndex > -1)
		{
			int openParenIndex = code.IndexOf('(');
			if (openParenIndex > -1)
			{
				if (readonlyIndex > openParenIndex)
				{
					return false;
				}
				if (CodeText.NextNonSpaceChar(code, readonlyIndex + "readonly".Length) == '(')
				{
					return false;
				}
			}
			code = code.Remove(readonlyIndex, "readonly ".Length);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rewrites named arguments into positional order using the first parameterCount parameters.
	/// With parameters (a, b = 2, c = 3), "1, c: 5" becomes "1, 2, 5" and argumentOrder becomes
	/// [-1, 2]. An unknown name restores the text and sets nameMismatch. If nothing was named, the
	/// text is also restored; both cases return false.
	/// </summary>
	public static bool ReorderNamedArguments(ref string arguments, int parameterCount, System.Collections.Generic.List<MethodParameter> parameters, out System.Collections.Generic.List<int> argumentOrder, out bool nameMismatch)
	{
		argumentOrder = null;
		nameMismatch = false;

		string originalArguments = arguments;

		if (CodeText.IndexOfCode(arguments, ':', 0) > -1)
		{ // named parameters
			// " :" is collapsed to ":" so the later "name:" prefix test matches either spacing.
			arguments = CodeText.ReplaceCode(arguments, " :", ":", true, false, true); // formatting

			string[] argumentList = CodeText.SplitTopLevel(arguments, ',', false);
			string reordered = "";
			int namedCount = 0;

			argumentOrder = new System.Collections.Generic.List<int>();
			for (int argumentIndex = 0; argumentIndex < argumentList.Length; argumentIndex++)
			{
				argumentList[argumentIndex] = argumentList[argumentIndex].Trim();
				int colonIndex = CodeText.IndexOfCode(argumentList[argumentIndex], ':', 0);
				if (colonIndex > -1)
				{
					// For C++, a colon followed by another colon is a scope operator, not a name;
					// the argument gets no argumentOrder entry.
					if (App.TargetIsCpp && argumentList[argumentIndex][colonIndex + 1] == ':')
					{
						continue;
					}
					string parameterName = argumentList[argumentIndex].Substring(0, colonIndex).Trim(); // parameter name

					// A '?' before the colon marks a conditional expression, so the argument is
					// not treated as named and adds no order entry.
					if (parameterName.IndexOf('?') <= -1) // handle nullable or conditional expression
					{
						bool found = false;
						for (int parameterIndex = 0; parameterIndex < parameterCount; parameterIndex++)
						{
							if (parameters[parameterIndex].Name == parameterName)
							{
								found = true;

								// index refers to converted parameter order
								argumentOrder.Add(parameterIndex);
								break;
							}
						}

						// parameter name doesn't match any parameter name, so exit
						if (!found)
						{
							nameMismatch = true;
							arguments = originalArguments;
							return false;
						}

						namedCount++;
					}
				}
				else
				{
					// -1 marks a positional argument in argumentOrder.
					argumentOrder.Add(-1);
				}
			}

			if (namedCount == 0)
			{
				arguments = originalArguments;
				return false;
			}

			for (int parameterIndex = 0; parameterIndex < parameterCount; parameterIndex++)
			{
				string name = parameters[parameterIndex].Name;
				bool found = false;
				for (int argumentIndex = 0; argumentIndex < argumentList.Length; argumentIndex++)
				{
					if (CodeText.StartsWithAt(argumentList[argumentIndex], 0, name + ":", false, true, true))
					{
						// The value after "name:" is trimmed, so "c: 5" gives "5".
						reordered += argumentList[argumentIndex].Substring((name + ":").Length).Trim();
						found = true;
						break;
					}
				}

				if (!found)
				{
					// both unnamed or out of order
					if (argumentList.Length > parameterIndex && CodeText.IndexOfCode(argumentList[parameterIndex], ":", 0, false, true) == -1)
					{
						reordered += argumentList[parameterIndex];
					}
					else
					{
						if (parameters[parameterIndex].DefaultValue.Length <= 0)
						{
							// At the first parameter with neither an argument nor a default, the
							// list ends; the ", " left behind is trimmed below.
							break;
						}

						reordered += parameters[parameterIndex].DefaultValue; // assume all remaining optional
					}
				}
				reordered += ", ";
			}

			arguments = reordered.TrimEnd(',', ' ');
			return true;
		}

		return false;
	}

	/// <summary>
	/// Moves inline out-variable declarations out of calls. In "F(out int x)" the call becomes
	/// "F(out x)", and "int x;" is converted and inserted before the statement through
	/// Expressions.InsertDeclaration. x is also registered as a variable in the current scope. Only
	/// arguments of exactly three parts, "out Type name", are rewritten.
	/// </summary>
	public static void ConvertOutVariables(ref string code, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineIndex, BlockConverter.ConversionState state)
	{
		int openParenIndex = -1;
		while ((openParenIndex = CodeText.IndexOfCode(code, '(', openParenIndex + 1)) > -1)
		{
			if (App.IsCancelled)
			{
				return;
			}

			int closeParenIndex = Brackets.FindClosing(code, openParenIndex);
			// An unmatched '(' ends the whole scan, not just this pair.
			if (closeParenIndex == -1)
			{
				return;
			}

			// exclude lambda expression parameter lists
			if (App.TargetIsJava || App.TargetIsCpp)
			{
				// For Java and C++, a parenthesized list followed by "=>" is a lambda parameter
				// list, and the scan ends here.
				if (closeParenIndex + 1 < code.Length)
				{
					if (CodeText.StartsWithAt(code, closeParenIndex + 1, "=>", true, true, true))
					{
						return;
					}
				}
			}

			string argumentText = Brackets.GetContents(code, openParenIndex, closeParenIndex);
			if (argumentText.Length > 0)
			{
				bool converted = false;
				string newArguments = "";
				string[] argumentList = CodeText.SplitTopLevel(argumentText, ',', false);
				for (int argumentIndex = 0; argumentIndex < argumentList.Length; argumentIndex++)
				{
					if (argumentIndex > 0)
					{
						newArguments += ", ";
					}

					string argument = argumentList[argumentIndex].Trim();
					if (TextUtil.StartsWithText(argument, Keywords.Out + " "))
					{
						string[] parts = CodeText.SplitTopLevel(argument, ' ', false);
						if (parts.Length == 3)
						{
							converted = true;
							string variableType = parts[1].Trim();
							string variableName = parts[2].Trim();
							string outArgument = Keywords.Out + " " + variableName;
							newArguments += outArgument;
							int scopeIndex;
							// If the statement opens a scope itself, as in "if (Try(out int v))
							// {", the variable is placed one scope level lower.
							if (Statements.OpensScope(code))
							{
								scopeIndex = state.Scopes.Count - 1;
							}
							else
							{
								scopeIndex = state.Scopes.Count;
							}
							string declaration = variableType + " " + variableName + ";";

							declaration = BlockConverter.ConvertDeclaration(declaration, true, null, false);

							SymbolContext.Current.AddVariable(variableName, variableType, false, scopeIndex, false, "", "", false, false, false, false, false, variableType, false, false);

							StatementInfo statement = Expressions.GetStatement(code);
							bool declarationInserted;
							Expressions.InsertDeclaration(ref code, statement, output, declaration, lines, lineIndex, out declarationInserted, state, "", "");

							// search for parenthesis again since recursion may have changed length of string
							openParenIndex = code.LastIndexOf('(', openParenIndex);
							closeParenIndex = Brackets.FindClosing(code, openParenIndex);
						}
						else
						{
							newArguments += argument;
						}
					}
					else
					{
						newArguments += argument;
					}
				}
				// All rewritten arguments are written back in one replacement, using the paren
				// indices found again after the last insertion.
				if (converted)
				{
					code = TextUtil.ReplaceRange(code, openParenIndex + 1, closeParenIndex - openParenIndex - 1, newArguments);
				}
			}
		}
	}

	/// <summary>
	/// Removes ref-local modifiers. A leading "ref readonly", "readonly ref" or "ref" is dropped
	/// along with "= ref " in the initializer, so "ref int r = ref a[0];" becomes "int r = a[0];".
	/// Otherwise only the first code-level "= ref " is reduced to "= ". Each rewrite adds a note.
	/// </summary>
	public static void RemoveRefLocals(ref string code)
	{
		if (CodeText.StartsWithAt(code, 0, Keywords.Ref + " " + Keywords.Readonly, true, true, true))
		{
			// The indent is kept and the modifier text is cut off the trimmed line, so only the
			// leading keywords are removed.
			code = CodeText.GetIndent(code) + code.TrimStart(System.Array.Empty<char>()).Substring((Keywords.Ref + " " + Keywords.Readonly + " ").Length);
			code = CodeText.ReplaceCode(code, "= ref ", "= ", false, false, true);
			code = CodeText.ReplaceCode(code, "=ref ", "= ", false, false, true);
			ConversionNotes.Add(NoteKind.RefReturnLocalOrMethodCall);
		}
		else if (CodeText.StartsWithAt(code, 0, Keywords.Readonly + " " + Keywords.Ref, true, true, true))
		{
			code = CodeText.GetIndent(code) + code.TrimStart(System.Array.Empty<char>()).Substring((Keywords.Readonly + " " + Keywords.Ref + " ").Length);
			code = CodeText.ReplaceCode(code, "= ref ", "= ", false, false, true);
			code = CodeText.ReplaceCode(code, "=ref ", "= ", false, false, true);
			ConversionNotes.Add(NoteKind.RefReturnLocalOrMethodCall);
		}
		else if (CodeText.StartsWithAt(code, 0, Keywords.Ref + " ", true, true, true))
		{
			code = CodeText.GetIndent(code) + code.TrimStart(System.Array.Empty<char>()).Substring((Keywords.Ref + " ").Length);
			code = CodeText.ReplaceCode(code, "= ref ", "= ", false, false, true);
			code = CodeText.ReplaceCode(code, "=ref ", "= ", false, false, true);
			ConversionNotes.Add(NoteKind.RefReturnLocalOrMethodCall);
		}
		else
		{
			int refIndex = CodeText.IndexOfCode(code, "= " + Keywords.Ref + " ", 0, false, true);
			if (refIndex > -1)
			{
				code = TextUtil.ReplaceRange(code, refIndex, ("= " + Keywords.Ref + " ").Length, "= ");
				ConversionNotes.Add(NoteKind.RefReturnLocalOrMethodCall);
			}
		}
	}

	/// <summary>
	/// Converts the items of typed array initializers such as "new int[] { 1, 2 }", using the
	/// identifier before '[' as the element type. The scan ends at the first '{' that does not
	/// directly follow ']', so later initializers after such a brace are not visited.
	/// </summary>
	public static void ConvertArrayInitializers(ref string code)
	{
		int openBraceIndex = -1;
		while ((openBraceIndex = CodeText.IndexOfCode(code, "{", openBraceIndex + 1, false, true)) > -1 && CodeText.PreviousNonSpaceChar(code, openBraceIndex - 1) == ']') // proceed to next array type ending
		{
			if (App.IsCancelled)
			{
				return;
			}

			int closeBracketIndex = code.LastIndexOf(']', openBraceIndex - 1);
			int openBracketIndex = Brackets.FindOpeningSquare(code, closeBracketIndex);
			if (openBracketIndex > -1)
			{
				// back up starting position of array type
				string elementType = Identifiers.GetIdentifierBefore(code, openBracketIndex - 1).TrimEnd(System.Array.Empty<char>());
				if (elementType.Length > 0)
				{
					int closeBraceIndex = Brackets.FindClosing(code, openBraceIndex);
					ConvertInitializerItems(ref code, elementType, InitializerKind.ArrayType, openBraceIndex, ref closeBraceIndex);
				}
			}
		}
	}
	/// <summary>
	/// Converts each initializer item with an ExpressionConverter for elementType and writes the
	/// result back between openIndex and closeIndex. Nested array items are converted recursively.
	/// Dictionary items must each be "{key, value}": only the value is converted and the key is
	/// kept as it is. Any item that fails these shape rules leaves the whole initializer unchanged.
	/// An empty elementType does nothing.
	/// </summary>
	public static void ConvertInitializerItems(ref string code, string elementType, InitializerKind kind, int openIndex, ref int closeIndex)
	{
		if (elementType.Length == 0)
		{
			return;
		}

		string contents = Brackets.GetContents(code, openIndex);
		if (contents.Length > 0)
		{
			ExpressionConverter converter = new ExpressionConverter(elementType, "", "");
			string[] items = CodeText.SplitTopLevel(contents, ',', false); // split at top level
			string convertedItems = "";
			bool failed = false; // failed conversion of an item flag
			for (int itemIndex = 0; itemIndex < items.Length; itemIndex++)
			{
				if (itemIndex > 0)
				{
					convertedItems += ", ";
				}

				string item = items[itemIndex].Trim();

				// An item ending in '}' is a nested array; it is converted by recursing on the
				// item's own text and then appended whole.
				if (kind == InitializerKind.ArrayType && TextUtil.EndsWithChar(item, '}')) // nested array
				{
					int nestedCloseIndex = item.Length - 1;
					int nestedOpenIndex = Brackets.FindOpening(item, nestedCloseIndex);
					if (App.IsCancelled)
					{
						return;
					}
					ConvertInitializerItems(ref item, elementType, kind, nestedOpenIndex, ref nestedCloseIndex);
					convertedItems += item; // append converted nested array
					continue;
				}

				// In a plain initializer an item starting with '{' means a multidimensional
				// layout, so the conversion gives up.
				if (kind == InitializerKind.Plain && TextUtil.StartsWithChar(item, '{')) // skip items within items (a 2d array init.)
				{
					failed = true;
					break;
				}
				else if (kind == InitializerKind.DictionaryType)
				{
					if (!TextUtil.StartsWithChar(item, '{') || !TextUtil.EndsWithChar(item, '}'))
					{
						failed = true;
						break;
					}
				}

				string[] pair = null;
				string value;
				if (kind == InitializerKind.Plain || kind == InitializerKind.ArrayType)
				{
					value = item;
				}
				else
				{
					string pairContents = Brackets.GetContents(item, 0, item.Length - 1);
					if (pairContents.Length > 0)
					{
						pair = CodeText.SplitTopLevel(pairContents, ',', false);
						// A dictionary pair must split into exactly two top-level parts; "{1}" or
						// "{1, 2, 3}" makes the conversion give up.
						if (pair.Length == 2)
						{
							value = pair[1].Trim();
						}
						else
						{
							failed = true;
							break;
						}
					}
					else
					{
						failed = true;
						break;
					}
				}

				converter.Convert(ref value, false);

				if (kind == InitializerKind.Plain || kind == InitializerKind.ArrayType)
				{
					convertedItems += value;
				}
				else
				{
					// The pair is rebuilt as "{key, value}" with the key trimmed and the converted
					// value, e.g. {"a", 1} keeps "a" and gets the converted 1.
					convertedItems = convertedItems + "{" + pair[0].Trim() + ", " + value + "}";
				}
			}

			if (!failed)
			{
				// The text is replaced only when conversion changed it, and closeIndex is then
				// found again so the caller sees where the initializer now ends.
				if (convertedItems != contents)
				{
					if (convertedItems.Length > 0)
					{
						code = TextUtil.ReplaceRange(code, openIndex + 1, closeIndex - openIndex - 1, convertedItems);
					}
					else
					{
						code = code.Remove(openIndex + 1, closeIndex - openIndex - 1);
					}
					closeIndex = Brackets.FindClosing(code, openIndex);
				}
			}
		}
	}

	/// <summary>
	/// Names registered by AddAnonymousTypeName; Reset empties the list.
	/// </summary>
	private static readonly System.Collections.Generic.List<string> anonymousTypeNames = new System.Collections.Generic.List<string>();

	private static string multilineCommentIndent = "";
}
