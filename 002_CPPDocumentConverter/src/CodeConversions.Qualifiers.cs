/*
 * Rewrites single C++ source lines, passed by reference, toward the C#, Java or Python output
 * chosen by the App flags. CastExpressionToType wraps an expression in a target-language cast or
 * conversion when its inferred primitive type does not fit the wanted one. It reports through its
 * return value whether it acted. RemoveMethodHeaderQualifiers runs a fixed chain over a method
 * header: noexcept, then trailing const/volatile qualifiers, then extern linkage, then consteval.
 * The other helpers strip calling conventions, access specifiers, template specializations and
 * modifiers, rewrite copy assignments of user-defined types, and lift a static member's
 * out-of-class initializer from later lines. Each dropped construct records a ConversionNote in
 * the shared NoteCollector.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal static partial class CodeConversions
{
	/// <summary>
	/// A false result always means expression was left untouched. A true result usually means it
	/// was rewritten, but in the floating-point branch it also comes back when none of the three
	/// App target flags is set.
	/// </summary>
	public static bool CastExpressionToType(ref string expression, string castTypeName, PrimitiveType targetType, bool inExpression)
	{
		PrimitiveType literalType;
		bool literalFlag;
		// Literals are never cast, whatever their type, so the caller keeps the literal text
		// exactly as written.
		if (_g2653.IsLiteral(expression, out literalType, out literalFlag))
		{
			return false;
		}
		PrimitiveType expressionType = ExpressionLibrary.GetPrimitiveTypeOfExpression(expression);
		// A floating-point source is cast only outside an expression, and then regardless of
		// targetType. For example, "a / b" typed Double with castTypeName "int" becomes "(int)(a /
		// b)" for C# or Java if it counts as compound, or "int(a / b)" for Python. Inside an
		// expression it falls through to false.
		if (expressionType == PrimitiveType.Double || expressionType == PrimitiveType.Float)
		{
			if (!inExpression)
			{
					if (App.ConvertToCSharp || App.ConvertToJava)
					{

							// Compound expressions are parenthesized so the cast covers all of
							// them; a simple "x" becomes "(int)x".
							if (LineHelper.IsCompoundExpression(expression))
							{
								expression = "(" + castTypeName + ")(" + expression + ")";
							}
							else
							{
								expression = "(" + castTypeName + ")" + expression;
							}

					}
					else if (App.ConvertToPython)
					{
						expression = castTypeName + "(" + expression + ")";
					}

				return true;
			}
		}
		else if (ExpressionLibrary.IsNumericType(expressionType))
		{
			// With no target type there is nothing to compare against, so an integral source is
			// left alone.
			if (targetType == PrimitiveType.None)
			{
				return false;
			}
			bool needsCast = false;
			if (inExpression)
			{
				// Inside an expression only mixes of UnsignedLong with signed Short, Int or Long
				// are cast, in either direction. An Int used where UnsignedLong is wanted is cast,
				// while Int to Long is not.
				if (targetType == PrimitiveType.UnsignedLong && (expressionType == PrimitiveType.Short || expressionType == PrimitiveType.Int || expressionType == PrimitiveType.Long))
				{
					needsCast = true;
				}
				else if (expressionType == PrimitiveType.UnsignedLong && (targetType == PrimitiveType.Short || targetType == PrimitiveType.Int || targetType == PrimitiveType.Long))
				{
					needsCast = true;
				}
			}
			else
			{
				// Outside an expression, a cast is needed whenever the pair fails the ExpressionLibrary
				// compatibility test.
				needsCast = !ExpressionLibrary.AreCompatibleTypes(expressionType, targetType);
			}
			if (needsCast)
			{
				if (App.ConvertToJava)
				{
					// When App.ConvertToJava is set, a signed and unsigned type of the same width need no
					// cast in either direction. The two switches return false before anything is
					// emitted.
					switch (expressionType)
					{
						case PrimitiveType.Byte:
							if (targetType == PrimitiveType.SByte)
							{
								return false;
							}
							break;
						case PrimitiveType.UnsignedShort:
							if (targetType == PrimitiveType.Short)
							{
								return false;
							}
							break;
						case PrimitiveType.UnsignedInt:
							if (targetType == PrimitiveType.Int)
							{
								return false;
							}
							break;
						case PrimitiveType.UnsignedLong:
							if (targetType == PrimitiveType.Long)
							{
								return false;
							}
							break;
					}
					switch (targetType)
					{
						case PrimitiveType.Byte:
							if (expressionType == PrimitiveType.SByte)
							{
								return false;
							}
							break;
						case PrimitiveType.UnsignedShort:
							if (expressionType == PrimitiveType.Short)
							{
								return false;
							}
							break;
						case PrimitiveType.UnsignedInt:
							if (expressionType == PrimitiveType.Int)
							{
								return false;
							}
							break;
						case PrimitiveType.UnsignedLong:
							if (expressionType == PrimitiveType.Long)
							{
								return false;
							}
							break;
					}
					// With App.ConvertToJava, unsigned targets are cast using the signed type name of the
					// same width. This replaces the caller's castTypeName.
					switch (targetType)
					{
						case PrimitiveType.Byte:
							castTypeName = "byte";
							break;
						case PrimitiveType.UnsignedShort:
							castTypeName = "short";
							break;
						case PrimitiveType.UnsignedInt:
							castTypeName = "int";
							break;
						case PrimitiveType.UnsignedLong:
							castTypeName = "long";
							break;
					}
				}
					// This uses castTypeName after any Java replacement. For example, an Int
					// source with an UnsignedInt target outside an expression is not compatible;
					// under Java the pair check lets it through and "x" becomes "(int)x".
					if (App.ConvertToCSharp || App.ConvertToJava)
					{

							if (LineHelper.IsCompoundExpression(expression))
							{
								expression = "(" + castTypeName + ")(" + expression + ")";
							}
							else
							{
								expression = "(" + castTypeName + ")" + expression;
							}

					}
					else if (App.ConvertToPython)
					{
						expression = castTypeName + "(" + expression + ")";
					}

				return true;
			}
		}
		else
		{
			// Booleans become a 1/0 conditional, ignoring castTypeName, targetType and the App
			// flags. For example, "a < b" becomes "(a < b ? 1 : 0)" inside an expression and "a <
			// b ? 1 : 0" outside one.
			if (expressionType == PrimitiveType.Boolean)
			{
				if (inExpression)
				{
					expression = "(" + expression + " ? 1 : 0)";
				}
				else
				{
					expression = expression + " ? 1 : 0";
				}

					return true;
			}
				// The remaining named-constant handling applies only to C# and Java. A Python
				// target reaches the final return false unchanged.
				if (App.ConvertToCSharp || App.ConvertToJava)
				{

						// A whole expression that TypeRegistry knows as a named constant is cast
						// for C#, for example "RED" becomes "(int)RED". For Java it is unwrapped
						// with getValue(), giving "RED.getValue()".
						if (TypeRegistry.Instance.IsNamedConstant(expression))
						{
							if (App.ConvertToCSharp)
							{
									if (LineHelper.IsCompoundExpression(expression))
									{
										expression = "(" + castTypeName + ")(" + expression + ")";
									}
									else
									{
										expression = "(" + castTypeName + ")" + expression;
									}

							}
							else if (App.ConvertToJava)
							{
									if (LineHelper.IsCompoundExpression(expression))
									{
										expression = "(" + expression + ").getValue()";
									}
									else
									{
										expression = expression + ".getValue()";
									}

							}

							return true;
						}
						else if (StringUtils.TrimmedStartsWith(expression, '-') && TypeRegistry.Instance.IsNamedConstant(expression.Substring(1)))
						{
							if (App.ConvertToCSharp)
							{
									if (LineHelper.IsCompoundExpression(expression))
									{
										expression = "-(" + castTypeName + ")(" + expression.Substring(1) + ")";
									}
									else
									{
										expression = "-(" + castTypeName + ")" + expression.Substring(1);
									}

							}
							else if (App.ConvertToJava)
							{
									if (LineHelper.IsCompoundExpression(expression))
									{
										expression = "(" + expression + ").getValue()";
									}
									else
									{
										expression = expression + ".getValue()";
									}

							}

							return true;
						}
					// Tries each operator in ArithmeticOperators in turn. The first operator whose split
					// converts at least one operand wins, and later operators are not tried.
					foreach (char operatorChar in ArithmeticOperators)
					{
						// Only operators that actually occur in the text are tried. Splitting at
						// top level keeps operators inside brackets from acting as split points.
						if (expression.IndexOf(operatorChar) > -1)
						{
							string[] operands = StringUtils.SplitAtTopLevel(expression, operatorChar, false);
							string rebuilt = "";
							bool anyConverted = false;
							for (int index = 0; index < operands.Length; index++)
							{
								if (index > 0)
								{
									// Operands are trimmed and rejoined with single spaces around
									// the operator, so original spacing is not kept. For example,
									// "A+1" with A a named constant becomes "(int)A + 1" for C#.
									rebuilt += " " + operatorChar + " ";
								}
								string operand = operands[index].Trim();
								if (TypeRegistry.Instance.IsNamedConstant(operand))
								{
									anyConverted = true;
									if (App.ConvertToCSharp)
									{
											if (LineHelper.IsCompoundExpression(operand))
											{
												rebuilt += "(" + castTypeName + ")(" + operand + ")";
											}
											else
											{
												rebuilt += "(" + castTypeName + ")" + operand;
											}

									}
									else if (App.ConvertToJava)
									{
											if (LineHelper.IsCompoundExpression(operand))
											{
												rebuilt += "(" + operand + ").getValue()";
											}
											else
											{
												rebuilt += operand + ".getValue()";
											}

									}

								}
								else
								{
									rebuilt += operand;
								}
							}
							// If no operand was a named constant, the rebuilt text is discarded
							// and the next operator is tried on the original expression.
							if (anyConverted)
							{
								expression = rebuilt;
								return true;
							}
						}
					}
				}
		}
		return false;
	}
	public static void RemoveMethodHeaderQualifiers(ref string line, string functionName, bool isPrototype, bool suppressNotes, out bool isConst)
	{
		// noexcept goes first so that a const written before it becomes the tail of the line,
		// where RemoveTrailingQualifiers looks for it.
		RemoveNoExcept(ref line);
		// isConst comes only from this step; consteval removal below never sets it.
		RemoveTrailingQualifiers(ref line, isPrototype, suppressNotes, out isConst);
		RemoveLinkageSpecification(ref line, functionName);
		// consteval is removed together with its trailing space, and a note is always recorded,
		// regardless of suppressNotes.
		int constevalIndex = StringUtils.IndexOfWholeWord(line, "consteval ", 0, true);
		if (constevalIndex > -1)
		{
			line = line.Remove(constevalIndex, "consteval ".Length);
			NoteCollector.AddNote(ConversionNote.ConstEvalMethod);
		}
	}
	private static void RemoveNoExcept(ref string line)
	{
		// Only the first occurrence is considered. It is removed only when it ends the line, is
		// followed by ';', or is followed by a balanced parenthesized argument that itself ends
		// the line or precedes ';'. Anything else, such as "noexcept {", leaves the line unchanged
		// with no note.
		int noexceptIndex = StringUtils.IndexOfString(line, "noexcept");
		bool found = false;
		int endIndex = -1;
		if (noexceptIndex > -1)
		{
			if (noexceptIndex + "noexcept".Length == line.Length)
			{
				found = true;
				endIndex = line.Length - 1;
			}
			else
			{
				char nextChar = StringUtils.NextNonSpaceChar(line, noexceptIndex + "noexcept".Length);
				if (nextChar == ';')
				{
					found = true;
					// endIndex stops just before the semicolon, so it survives. For example, "void
					// f() noexcept ;" becomes "void f() ;".
					endIndex = line.IndexOf(';', noexceptIndex) - 1;
				}
				else if (nextChar == '(')
				{
					int openIndex = line.IndexOf('(', noexceptIndex);
					int closeIndex = Brackets.FindClosingBracket(line, openIndex);
					if (closeIndex > -1)
					{
						if (closeIndex == line.Length - 1)
						{
							found = true;
							endIndex = line.Length - 1;
						}
						else if (StringUtils.NextNonSpaceChar(line, closeIndex + 1) == ';')
						{
							found = true;
							// For "void f() noexcept(true);", closeIndex is the ')' and endIndex
							// equals closeIndex, so "noexcept(true)" is cut and "void f() ;"
							// remains.
							endIndex = line.IndexOf(';', closeIndex + 1) - 1;
						}
					}
				}
			}
			if (found)
			{
				// The removed span is inclusive of endIndex, hence the added 1.
				line = line.Remove(noexceptIndex, 1 + endIndex - noexceptIndex);
				NoteCollector.AddNote(ConversionNote.NoEquivalentToNoExcept);
			}
		}
	}
	private static void RemoveTrailingQualifiers(ref string line, bool isPrototype, bool suppressNotes, out bool isConst)
	{
		isConst = false;
		// Rewriting "volatile const" to "const volatile" lets one pattern cover both orders.
		line = StringUtils.ReplaceWholeWords(line, "volatile const", "const volatile", false, true);
		bool isConstVolatile = false;
		// A prototype ends in ';' or in a pure specifier "=0;", while a definition header ends
		// directly at the qualifier.
		if (isPrototype)
		{
			if (StringUtils.MatchesEndingAt(line, -1, "const volatile;", false, false, true))
			{
				isConstVolatile = true;
				line = line.TrimEnd(new char[]{ ';', ' ' });
				// For example, "int f() const volatile;" is trimmed to "int f() const volatile",
				// cut to "int f()", and gets back its ";".
				line = line.Substring(0, line.Length - "const volatile".Length).TrimEnd() + ";";
			}
			else if (StringUtils.TrimmedEndsWith(StringUtils.Clean(line), StringUtils.Clean("const volatile=0;")))
			{
				isConstVolatile = true;
				// In the pure-specifier form the last whole-word "const volatile" is removed in
				// place and _g3057 is then applied to the line.
				int qualifierIndex = StringUtils.LastIndexOfWord(line, "const volatile", -1, true);
				line = line.Remove(qualifierIndex, "const volatile".Length);
				StringUtils._g3057(ref line);
			}
		}
		else if (StringUtils.MatchesEndingAt(line, -1, "const volatile", false, false, true))
		{
			isConstVolatile = true;
			line = line.Substring(0, line.Length - "const volatile".Length).TrimEnd();
		}
		// The combined qualifier returns early, so isConst stays false and the separate const and
		// volatile checks do not run.
		if (isConstVolatile)
		{
			if (!suppressNotes)
			{
				NoteCollector.AddNote(ConversionNote.ConstVolatileMethodsNotAvailable);
			}
			return;
		}
		if (isPrototype)
		{
			// Both const and constexpr set isConst; only the first matching ending in this chain
			// is stripped.
			if (StringUtils.MatchesEndingAt(line, -1, Keywords.Const + ";", false, false, true))
			{
				isConst = true;
				line = line.TrimEnd(new char[]{ ';', ' ' });
				line = line.Substring(0, line.Length - Keywords.Const.Length).TrimEnd() + ";";
			}
			else if (StringUtils.MatchesEndingAt(line, -1, "constexpr;", false, false, true))
			{
				isConst = true;
				line = line.TrimEnd(new char[]{ ';', ' ' });
				line = line.Substring(0, line.Length - "constexpr".Length).TrimEnd() + ";";
			}
			else if (StringUtils.TrimmedEndsWith(StringUtils.Clean(line), Keywords.Const + "=0;"))
			{
				isConst = true;
				int qualifierIndex = StringUtils.LastIndexOfWord(line, Keywords.Const, -1, true);
				line = line.Remove(qualifierIndex, Keywords.Const.Length);
				StringUtils._g3057(ref line);
			}
		}
		else if (StringUtils.MatchesEndingAt(line, -1, Keywords.Const, false, false, true))
		{
			isConst = true;
			line = line.Substring(0, line.Length - Keywords.Const.Length).TrimEnd();
		}
		else if (StringUtils.MatchesEndingAt(line, -1, "constexpr", false, false, true))
		{
			isConst = true;
			line = line.Substring(0, line.Length - "constexpr".Length).TrimEnd();
		}
		// suppressNotes only silences the note; stripping and isConst still happen.
		if (isConst && !suppressNotes)
		{
			NoteCollector.AddNote(ConversionNote.ConstMethodsNotAvailable);
		}
		// The volatile check sees the line as the const step left it. So "int f() volatile
		// constexpr" loses constexpr first and then volatile, recording two notes.
		bool isVolatile = false;
		if (isPrototype)
		{
			if (StringUtils.MatchesEndingAt(line, -1, "volatile;", false, false, true))
			{
				isVolatile = true;
				line = line.TrimEnd(new char[]{ ';', ' ' });
				line = line.Substring(0, line.Length - "volatile".Length).TrimEnd() + ";";
			}
			else if (StringUtils.TrimmedEndsWith(StringUtils.Clean(line), "volatile=0;"))
			{
				isVolatile = true;
				int qualifierIndex = StringUtils.LastIndexOfWord(line, "volatile", -1, true);
				line = line.Remove(qualifierIndex, "volatile".Length);
				StringUtils._g3057(ref line);
			}
		}
		else if (StringUtils.MatchesEndingAt(line, -1, "volatile", false, false, true))
		{
			isVolatile = true;
			line = line.Substring(0, line.Length - "volatile".Length).TrimEnd();
		}
		if (isVolatile && !suppressNotes)
		{
			NoteCollector.AddNote(ConversionNote.VolatileMethodsNotAvailable);
		}
	}
	private static void RemoveLinkageSpecification(ref string line, string functionName)
	{
		// Each of the four quoted linkage spellings is removed together with its trailing space,
		// wherever it occurs.
		line = StringUtils.ReplaceWholeWords(line, Keywords.Extern + " \"C\" ", "", false, true);
		line = StringUtils.ReplaceWholeWords(line, Keywords.Extern + " \"c\" ", "", false, true);
		line = StringUtils.ReplaceWholeWords(line, Keywords.Extern + " \"C++\" ", "", false, true);
		line = StringUtils.ReplaceWholeWords(line, Keywords.Extern + " \"c++\" ", "", false, true);
		// A bare extern is removed, with the one character after it, only when it appears before
		// the function name. If the name is not found as a whole word, the bare extern stays.
		int nameIndex = StringUtils.IndexOfWholeWord(line, functionName, 0, true);
		if (nameIndex > -1)
		{
			int externIndex = StringUtils.IndexOfWholeWord(line, Keywords.Extern, 0, true);
			if (externIndex > -1 && externIndex < nameIndex)
			{
				line = line.Remove(externIndex, Keywords.Extern.Length + 1);
			}
		}
	}
	public static void ConvertCopyAssignment(ref string line, string variableName, TypeClassification typeKind, bool isDeclaration, string typeName, string typeSuffix, bool convertDeclarations)
	{
		// Only classic user-defined types are rewritten; any other kind returns with the line
		// unchanged.
		if (typeKind == TypeClassification.ClassicUserDefinedType)
		{
			int equalsIndex = line.IndexOf('=');
			if (isDeclaration && !convertDeclarations)
			{
				return;
			}
			// The semicolon is trimmed off the right side here and added back only for non-Python
			// targets once the line is rebuilt.
			string rightSide = line.Substring(equalsIndex + 1).TrimStart().TrimEnd(';', ' ');
			// A right side that already starts with the NewKeyword keyword is left unchanged.
			if (StringUtils.StartsWithString(rightSide, TargetKeywords.NewKeyword + " "))
			{
				return;
			}
			bool isPointerExpression = false;
			bool isArithmeticExpression = false;
			// A dereferenced right side such as "*p" is assumed to already have the target type,
			// and its leading '*' and spaces are dropped.
			if (StringUtils.TrimmedStartsWith(rightSide, '*') || StringUtils.StartsWithString(rightSide, "(*"))
			{
				isPointerExpression = true;
				rightSide = rightSide.TrimStart('*', ' ');
			}
			else if (rightSide.Length > variableName.Length && StringUtils.RegionMatches(rightSide, 0, variableName, false, false, true))
			{
				string afterName = rightSide.Substring(variableName.Length).TrimStart();
				if (StringUtils.TrimmedStartsWith(afterName, '*') || StringUtils.TrimmedStartsWith(afterName, '+') || StringUtils.TrimmedStartsWith(afterName, '-') || StringUtils.TrimmedStartsWith(afterName, '/') || StringUtils.TrimmedStartsWith(afterName, '&') || StringUtils.TrimmedStartsWith(afterName, '|'))
				{
					isArithmeticExpression = true;
				}
			}
			string rightType;
			string rightSuffix;
			string rightRemainder;
			if (isPointerExpression || isArithmeticExpression)
			{
				rightType = typeName;
				rightSuffix = "";
				rightRemainder = "";
			}
			else
			{
				ExpressionLibrary.TryGetExpressionType(rightSide, out rightType, out rightSuffix, out rightRemainder, false, false);
			}
			// An empty suffix counts as zero; otherwise _g2319._g2328 supplies the count used for
			// the registry lookup.
			int rightSuffixCount = rightSuffix.Length > 0 ? _g2319._g2328(rightSuffix) : 0;
			TypeInfo rightTypeInfo = TypeRegistry.Instance.FindType(rightType, rightSuffixCount);
			// If the right type neither equals typeName nor passes the registry compatibility
			// check, the line is left unchanged.
			if (rightType == typeName || TypeRegistry.Instance.IsCompatible(rightTypeInfo, typeName, _g2319._g2328(typeSuffix)))
			{
				// When this type test passes, the copy becomes a construction. For example, "Foo a
				// = b;" becomes "Foo a = " plus NewKeyword plus " Foo(b);", with the semicolon
				// omitted for Python.
				if (Copyright_LorriVik_g2956.Copyright_LorriVik_g2966(typeName))
				{
					line = line.Substring(0, equalsIndex).TrimEnd() + " = " + TargetKeywords.NewKeyword + " " + typeName + typeSuffix + "(" + rightSide + ")";
					if (!App.ConvertToPython)
					{
						line = line + ";";
					}
				}
				else
				{
					// For types accepted by ConvertsToStruct the line is left untouched.
					if (Copyright_LorriVik_g1011.ConvertsToStruct(typeName))
					{
						return;
					}
					// A non-matching type is assigned through a member call instead of "=". A note
					// is recorded unless the type info has HasCopyMethod set.
					line = line.Substring(0, equalsIndex).TrimEnd() + "." + CodeAnalysis.CopyMethodName + "(" + rightSide + ")";
					if (!App.ConvertToPython)
					{
						line = line + ";";
					}
					TypeInfo typeInfo = TypeRegistry.Instance.FindType(typeName);
					if (typeInfo == null || !typeInfo.HasCopyMethod)
					{
						NoteCollector.AddNote(ConversionNote.CopyAssignment);
					}
				}
			}
		}
	}
	public static void RemoveCallingConventions(ref string line)
	{
		// A leading "typename " triggers removal of every whole-word "typename " in the line, not
		// only the first one.
		if (StringUtils.RegionMatches(line, 0, "typename ", true, true, true))
		{
			line = StringUtils.ReplaceWholeWords(line, "typename ", "", false, true);
		}
		foreach (string keyword in CallingConventions)
		{
			int keywordIndex = StringUtils.IndexOfWholeWord(line, keyword + " ", 0, true);
			// Only the first occurrence of each calling convention is checked, and it is removed
			// only outside round brackets. A convention inside a parenthesized function-pointer
			// declarator is therefore kept.
			if (keywordIndex > -1 && !Brackets.IsInsideBrackets(line, keywordIndex, BracketType.Round))
			{
				line = line.Remove(keywordIndex, keyword.Length + 1);
			}
		}
		// far and near are dropped only when spaces surround them, and each is replaced by a
		// single space. No note is recorded, unlike in RemoveFunctionModifiers.
		line = StringUtils.Replace(line, " far ", " ", false, false, true);
		line = StringUtils.Replace(line, " FAR ", " ", false, false, true);
		line = StringUtils.Replace(line, " near ", " ", false, false, true);
		line = StringUtils.Replace(line, " NEAR ", " ", false, false, true);
	}
	public static void RemoveAccessSpecifiers(ref string line, int startIndex)
	{
		foreach (string keyword in BaseAccessSpecifiers)
		{
			// A keyword is removed only if it starts right after startIndex and the line does not
			// end with it. Only the keyword's own characters go, not the following space, and each
			// later keyword is tested against the already shortened line.
			if (StringUtils.RegionMatches(line, startIndex + 1, keyword, true, true, true) && !StringUtils.MatchesEndingAt(line, -1, keyword, true, true, true))
			{
				int keywordIndex = StringUtils.IndexOfString(line, keyword, startIndex + 1);
				line = line.Remove(keywordIndex, keyword.Length);
			}
		}
	}
	private static void ExtractStaticMemberDefinition(List<string> lines, int lineIndex, string className, string memberName, string typeName, string typeSuffix, out string initializer)
	{
		initializer = "";
		string qualifiedName = className + "::" + memberName;
		// The scan runs from the line after lineIndex to the end of the list and stops at the
		// first line that declares the qualified member. If none does, initializer stays empty and
		// lines is unchanged.
		for (int index = lineIndex + 1; index < lines.Count; index++)
		{
			string line = lines[index].Trim();
			// Lines that start with CommentPrefix are skipped.
			if (!StringUtils.RegionMatches(line, 0, LineComments.CommentPrefix, true, true, true))
			{
				string comment;
				LineComments.SplitOffComment(ref line, out comment);
				// Dropping const and inline lets such a definition start with typeName for the
				// test below.
				line = StringUtils.ReplaceWholeWords(line, "const " + typeName, typeName, false, true);
				line = StringUtils.ReplaceWholeWords(line, typeName + " const", typeName, false, true);
				line = StringUtils.ReplaceWholeWords(line, "inline ", "", false, true);
				if (StringUtils.RegionMatches(line, 0, typeName, false, false, true))
				{
					// declaratorsStart lands after the type name and, when present, after
					// typeSuffix such as "*", so the declarator list can be cut from there.
					int declaratorsStart = StringUtils.IndexOfString(line, typeName) + typeName.Length;
					if (typeSuffix.Length > 0 && StringUtils.RegionMatches(line, declaratorsStart, typeSuffix, true, true, true))
					{
						declaratorsStart = StringUtils.IndexOfString(line, typeSuffix, declaratorsStart) + typeSuffix.Length;
					}
					if (StringUtils.IndexOfWholeWord(line, qualifiedName, 0, true) > -1)
					{
						string declarators = line.Substring(declaratorsStart).TrimEnd(';', ' ');
						string[] parts = StringUtils.SplitAtTopLevel(declarators, ',', false);
						for (int partIndex = 0; partIndex < parts.Length; partIndex++)
						{
							string part = parts[partIndex].Trim();
							if (StringUtils.RegionMatches(part, 0, qualifiedName, false, false, true))
							{
								if (part.Length >= qualifiedName.Length)
								{
									if (part.Length > qualifiedName.Length)
									{
										int nameEnd = qualifiedName.Length;
										char nextChar = StringUtils.NextNonSpaceChar(part, nameEnd);
										if (nextChar == '[')
										{
											int bracketIndex = part.IndexOf('[', nameEnd);
											int bracketEnd = Brackets.FindClosing(part, bracketIndex);
											if (bracketEnd > -1 && StringUtils.NextNonSpaceChar(part, bracketEnd + 1) == '=')
											{
												// For an array, initializer is the text after the
												// closing ']' including the '='. So "int Foo::arr[2]
												// = {1, 2};" yields " = {1, 2}".
												initializer = part.Substring(bracketEnd + 1);
											}
										}
										else if (nextChar == '=')
										{
											// For "int Foo::x = 5;", part is "Foo::x = 5" and
											// initializer becomes " = 5".
											initializer = part.Substring(nameEnd);
										}
										else if (nextChar == '(')
										{
											int parenIndex = part.IndexOf('(', nameEnd);
											string arguments = Brackets.GetBracketContents(part, parenIndex);
											// Empty parentheses, as in "Foo::x()", yield no
											// initializer.
											if (arguments.Length > 0)
											{
												// A single argument to a type accepted by _g3561
												// becomes plain assignment. Anything else becomes a
												// constructor call using the NewKeyword keyword.
												if (StringUtils.SplitAtTopLevel(arguments, ',', false).Length == 1 && ExpressionLibrary.IsPrimitiveType(typeName))
												{
													initializer = " = " + arguments;
												}
												else
												{
													initializer = " = " + TargetKeywords.NewKeyword + " " + typeName + "(" + arguments + ")";
												}
											}
										}
									}
									string remaining = "";
									bool first = true;
									for (int otherIndex = 0; otherIndex < parts.Length; otherIndex++)
									{
										if (otherIndex != partIndex)
										{
											if (first)
											{
												first = false;
											}
											else
											{
												remaining += ",";
											}
											remaining += parts[otherIndex].Trim();
										}
									}
									// The declarators text still holds its leading space, so its
									// length reaches from just after the type to just before ';'.
									// For example, "int Foo::x = 5, Foo::y;" becomes "int
									// Foo::y;".
									line = StringUtils.ReplaceAt(line, declaratorsStart, declarators.Length, " " + remaining);
								}
								// When no other declarator is left, the line reduces to the type
								// and ';' and is removed from lines, which shifts the indices of
								// later entries for the caller.
								if (StringUtils.Clean(line) == StringUtils.Clean(typeName) + typeSuffix + ";")
								{
									lines.RemoveAt(index);
									return;
								}
								lines[index] = line;
								return;
							}
						}
					}
				}
			}
		}
	}
	public static bool RemoveTemplateSpecialization(ref string line, int position)
	{
		// The character before position must be '>' and not the end of a "<=>" operator. For
		// example, "Foo<int>::bar" with position at "::" becomes "Foo::bar".
		if (StringUtils.SafeCharAt(line, position - 1) == '>' && !StringUtils.MatchesEndingAt(line, position - 1, "<=>", true, true, true))
		{
			int closeIndex = line.LastIndexOf('>', position);
			int openIndex = Brackets.FindOpeningBracket(line, closeIndex);
			if (openIndex > -1)
			{
				line = line.Remove(openIndex, 1 + closeIndex - openIndex);
				NoteCollector.AddNote(ConversionNote.CPlusTemplateSpecializationIsRemoved);
				return true;
			}
		}
		// A '>' with no matching opening bracket leaves the line unchanged and returns false.
		return false;
	}
	public static bool RemoveStaticFromConstant(ref string line)
	{
		// Both words may appear anywhere in the line. When they do, every "static " is removed, so
		// "static const int N = 3;" becomes "const int N = 3;".
		if (StringUtils.IndexOfWholeWord(line, Keywords.Static, 0, true) > -1 && StringUtils.IndexOfWholeWord(line, Keywords.Const, 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, Keywords.Static + " ", "", false, true);
			return true;
		}
		return false;
	}
	private static void InsertImplicitInt(ref string line)
	{
		// For a line starting with const that passes this test, " int" is inserted right after the
		// first const, so "const N = 3;" becomes "const int N = 3;".
		if (StringUtils.RegionMatches(line, 0, Keywords.Const, true, false, true))
		{
			string name = StringUtils.IdentifierAt(line.TrimStart().Substring(Keywords.Const.Length), 0);
			if (StringUtils.StartsWithString(StringUtils.Clean(line), Keywords.Const + name + "="))
			{
				int keywordIndex = StringUtils.IndexOfString(line, Keywords.Const);
				line = line.Insert(keywordIndex + Keywords.Const.Length, " int");
			}
		}
	}
	public static void RemoveFunctionModifiers(ref string line)
	{
		// inline and forceinline exclude each other: forceinline is checked only when no inline
		// was found, and neither records a note.
		if (StringUtils.IndexOfWholeWord(line, "inline ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "inline ", "", false, true);
		}
		else if (StringUtils.IndexOfWholeWord(line, "forceinline ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "forceinline ", "", false, true);
		}
		// Each of these macros is removed wherever it appears as a whole word followed by a space,
		// and each records its own note.
		if (StringUtils.IndexOfWholeWord(line, "CALLBACK ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "CALLBACK ", "", false, true);
			NoteCollector.AddNote(ConversionNote.CallbackNotAvailable);
		}
		if (StringUtils.IndexOfWholeWord(line, "WINAPI ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "WINAPI ", "", false, true);
			NoteCollector.AddNote(ConversionNote.WINAPINotAvailable);
		}
		if (StringUtils.IndexOfWholeWord(line, "APIENTRY ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "APIENTRY ", "", false, true);
			NoteCollector.AddNote(ConversionNote.APIENTRYNotAvailable);
		}
		if (StringUtils.IndexOfWholeWord(line, "EXPORT ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "EXPORT ", "", false, true);
			NoteCollector.AddNote(ConversionNote.EXPORTNotAvailable);
		}
		if (StringUtils.IndexOfWholeWord(line, "EXAPI ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "EXAPI ", "", false, true);
			NoteCollector.AddNote(ConversionNote.EXAPINotAvailable);
		}
		if (StringUtils.IndexOfWholeWord(line, "_fastcall ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "_fastcall ", "", false, true);
			NoteCollector.AddNote(ConversionNote.FastcallNotAvailable);
		}
		if (StringUtils.IndexOfWholeWord(line, "__fastcall ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "__fastcall ", "", false, true);
			NoteCollector.AddNote(ConversionNote.FastcallNotAvailable);
		}
		if (StringUtils.IndexOfWholeWord(line, "_saveregs ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "_saveregs ", "", false, true);
			NoteCollector.AddNote(ConversionNote.SaveregsNotAvailable);
		}
		if (StringUtils.IndexOfWholeWord(line, "__stdcall ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "__stdcall ", "", false, true);
			NoteCollector.AddNote(ConversionNote.StdcallNotAvailable);
		}
		if (StringUtils.IndexOfWholeWord(line, "__checkReturn ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "__checkReturn ", "", false, true);
			NoteCollector.AddNote(ConversionNote.CheckReturnNotAvailable);
		}
		if (StringUtils.IndexOfWholeWord(line, "__cdecl ", 0, true) > -1)
		{
			line = StringUtils.ReplaceWholeWords(line, "__cdecl ", "", false, true);
			NoteCollector.AddNote(ConversionNote.CDeclNotAvailable);
		}
		// interrupt and far are only noted here; the line keeps them.
		if (StringUtils.IndexOfWholeWord(line, "interrupt ", 0, true) > -1)
		{
			NoteCollector.AddNote(ConversionNote.InterruptModifer);
		}
		if (StringUtils.IndexOfWholeWord(line, "far ", 0, true) > -1)
		{
			NoteCollector.AddNote(ConversionNote.FarModifier);
		}
	}
}
