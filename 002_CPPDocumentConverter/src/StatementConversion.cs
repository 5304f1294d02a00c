/*
 * Rewrites single lines of C++ source text into C# text, covering casts, variable and parameter
 * declarations, method headers with constructor initializer lists, indexers, property accessors,
 * preprocessor directives, range-based and classic for loops, enum members, lambdas and raw string
 * literals. Each public method takes the current line by ref and edits it in place. Several also
 * take the whole line list and an index, and may insert, indent or blank out the lines that
 * follow, such as constructor bodies, accessor bodies and multi-line raw strings. Declarations,
 * parameters, members and methods are recorded in the shared static object _g4017.ElvaLin_g3911,
 * and conversion notes are reported through _g2594._g2617. MarkRawStringLiterals must run before
 * RestoreRawStringLiterals, because the second method only undoes the placeholder tags that the
 * first inserts.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Holds no state of its own; every piece of state it reads or changes lives in other static
/// members such as _g4017.ElvaLin_g3911, _g3910.ElvaLin_g3911, Options and App.
/// </summary>
internal static class StatementConversion
{
	/// <summary>
	/// Works in two passes over the line. The first pass wraps a static_cast or dynamic_cast that
	/// is followed by member access in parentheses. The second pass turns '-&gt;' after an
	/// already-wrapped cast into '.' and passes the cast type to ElvaLin_g3966._g4009.
	/// </summary>
	public static void ParenthesizeCastMemberAccess(ref string line)
	{
		// Neither cast pattern can match without '(' and '<', so such lines return unchanged at
		// once.
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		if (line.IndexOf('<') == -1)
		{
			return;
		}

		// pos holds the start of the last cast found, and each search resumes at pos + 1.
		int pos = -1;
		int staticCastIdx = -1;
		int dynamicCastIdx = -1;

		// The || short-circuits, so dynamic_cast is searched only when no static_cast remains
		// after pos. Static casts are therefore consumed first, and a stale dynamicCastIdx is
		// never read while staticCastIdx is set.
		while ((staticCastIdx = ElvaLin_g3026._g3072(line, "static_cast<", pos + 1, false, true)) > -1 || (dynamicCastIdx = ElvaLin_g3026._g3072(line, "dynamic_cast<", pos + 1, false, true)) > -1)
		{
			// App._g83 is polled on every iteration; when it is set, the method returns with the
			// line only partly converted.
			if (App._g83)
			{
				return;
			}

			if (staticCastIdx > -1)
			{
				pos = staticCastIdx;
			}
			else if (dynamicCastIdx > -1)
			{
				pos = dynamicCastIdx;
			}
			else
			{
				break;
			}

			// The pos == 0 test comes first, so pos - 1 is never negative when the preceding
			// character is read.
			if (pos == 0 || ElvaLin_g3026._g3090(line, pos - 1) != '(')
			{ // don't convert already-paren'ed casts; ex: ((static_cast<Dog&>(animal))).Eat();
				int openAngleIdx = line.IndexOf('<', pos);
				// closeAngleIdx is the partner that _g172._g202 returns for the '<' of the cast;
				// -1 means no partner and the cast is left alone.
				int closeAngleIdx = _g172._g202(line, openAngleIdx);
				// The character check right after the closing '>' must yield '(', the start of the
				// cast operand; otherwise the text is not a complete cast expression.
				if (closeAngleIdx > -1 && ElvaLin_g3026._g3088(line, closeAngleIdx + 1) == '(')
				{
					int openParenIdx = line.IndexOf('(', closeAngleIdx + 1);
					int closeParenIdx = _g172._g180(line, openParenIdx);
					if (closeParenIdx > -1)
					{
						int afterIdx = closeParenIdx + 1;
						// A cast that ends the line has nothing after it to access, so no wrapping
						// is done.
						if (afterIdx < line.Length)
						{
							if (ElvaLin_g3026._g3088(line, afterIdx) == '.' || ElvaLin_g3026._g3050(line, afterIdx, "->", false, true, true))
							{
								// The ')' is inserted before the '(' so that afterIdx still points
								// at the right place. Example: "static_cast<Dog&>(a).Eat();" has
								// pos 0 and afterIdx 20, and becomes
								// "(static_cast<Dog&>(a)).Eat();".
								line = line.Insert(afterIdx, ")");
								line = line.Insert(pos, "(");
								// After the '(' is inserted the cast starts at pos + 1; pos++
								// points at it, so the next search skips past this cast.
								pos++;
							}
						}
					}
				}
			}
		}

		// The second pass restarts from the beginning and looks for casts already preceded by '(',
		// including those wrapped by the first pass.
		pos = -1;
		while ((staticCastIdx = ElvaLin_g3026._g3072(line, "(static_cast<", pos + 1, false, true)) > -1 || (dynamicCastIdx = ElvaLin_g3026._g3072(line, "(dynamic_cast<", pos + 1, false, true)) > -1)
		{
			if (App._g83)
			{
				return;
			}

			if (staticCastIdx > -1)
			{
				pos = staticCastIdx;
			}
			else if (dynamicCastIdx > -1)
			{
				pos = dynamicCastIdx;
			}
			else
			{
				break;
			}

			// pos is at the wrapping '(', so this index closes the whole parenthesized cast. An
			// unmatched parenthesis ends the pass.
			int closeParenIdx = _g172._g180(line, pos);
			if (closeParenIdx == -1)
			{
				break;
			}

			int afterIdx = closeParenIdx + 1;
			// Only text that comes directly after the wrapping parenthesis counts as member
			// access.
			bool isMemberAccess = ElvaLin_g3026._g3088(line, afterIdx) == '.';
			if (!isMemberAccess && ElvaLin_g3026._g3050(line, afterIdx, "->", false, true, true))
			{ // requires parentheses to access member: (static_cast<Dog&>(animal))->Eat();
				// The two-character '->' is replaced by a single '.'.
				line = ElvaLin_g3026._g3067(line, afterIdx, "->".Length, ".");
				isMemberAccess = true;
			}

			if (isMemberAccess)
			{
				int openAngleIdx = line.IndexOf('<', pos);
				// castType is the text between the cast's angle brackets. The pointer and
				// reference flags are read before the trailing '*', '&' and spaces are trimmed.
				string castType = _g172._g178(line, openAngleIdx);
				bool isPointer = _g2994._g2997(castType, '*');
				bool isReference = _g2994._g2997(castType, '&');

				castType = castType.TrimEnd(new char[] { '*', '&', ' ' });

				// A cast with an empty type stops the whole second pass.
				if (castType.Length == 0)
				{
					break;
				}

				string typeOnly;
				string templateArguments;
				string arraySize;
				// Splits the type into its bare name, template arguments and array size, which the
				// ElvaLin_g3966 constructor takes separately.
				_g3195.ElvaLin_g3236(castType, out typeOnly, out templateArguments, out arraySize);

				// When _g2939 or _g2940 is set, _g4009 runs twice, first with its last flag true
				// and then with it false; otherwise it runs once with false. Both calls may move
				// pos and afterIdx through ref.
				ElvaLin_g3966 qualifier = new ElvaLin_g3966(typeOnly, isPointer, isReference, _g609.ClassicUserDefinedType, false, templateArguments, arraySize, new _g2374(), false);
				if (qualifier._g2939 || qualifier._g2940)
				{
					qualifier._g4009(ref line, "", ref pos, ref afterIdx, "", false, true);
				}
				qualifier._g4009(ref line, "", ref pos, ref afterIdx, "", false, false);
			}
		}
	}

	/// <summary>
	/// Converts a declaration at class or namespace level. _g477.ElvaLin_g571 parses the modifiers,
	/// name and type, and ConvertDeclarator rewrites the declarator. Keyword prefixes follow, then
	/// pointer, reference or default-value handling. A non-static member initializer can be moved
	/// into a constructor, the variable is registered, and a public field can optionally become an
	/// auto-property.
	/// </summary>
	public static void ConvertVariableDeclaration(ref string line, List<string> lines, int lineIndex, ref int scanIndex, string containerName, string scopeName, out string variableName, string access, _g608 nodeKind, out string extractedText)
	{
		// Recorded before the line is rewritten, so a trailing ';' lost while the initializer is
		// split off can be put back.
		bool hadSemicolon = _g2994._g2997(line, ';');

		string dataType;
		bool isStatic;
		bool isConst;
		bool isConstExpr;
		bool skipDeclaration;
		bool isVolatile;
		// When skipDeclaration comes back true, the line is left as ElvaLin_g571 produced it and
		// nothing is registered.
		_g477.ElvaLin_g571(ref line, containerName, scopeName, lines, lineIndex, out variableName, out dataType, out extractedText, out isStatic, out isConst, out isConstExpr, out skipDeclaration, out isVolatile);
		if (skipDeclaration)
		{
			return;
		}

		// Looked up once from dataType and passed down; dataType is passed by value and stays the
		// same for the rest of the method.
		_g609 baseType = _g4017.ElvaLin_g3911._g989(dataType);

		bool isPointer;
		bool isRefType;
		bool isReference;
		bool isArray;
		bool isString;
		bool isCharPointerString;
		bool isStringArray;
		string templateArguments;
		string arraySize;
		int arrayLength;
		// The final true marks a field declaration. const and constexpr are merged into one
		// isConstant flag for the declarator conversion.
		ConvertDeclarator(ref line, variableName, dataType, lines, lineIndex, ref scanIndex, out isPointer, out isRefType, out isReference, out isArray, out isString, out isCharPointerString, out isStringArray, baseType, out templateArguments, isConst | isConstExpr, isStatic, isVolatile, out arraySize, out arrayLength, true);

		// The volatile modifier is reported as a note; the converted text carries no replacement
		// for it.
		if (isVolatile)
		{
			_g2594._g2617(_g365.NoEquivalentToVolatileVariables);
		}

		// A string initialized from a literal is treated like a constant, and isConstExpr is
		// cleared so that two constant keywords are not stacked.
		bool initializedFromLiteral = isString && (_g2994._g3003(line, "= \"") > -1 || _g2994._g3003(line, "=\"") > -1);
		if (initializedFromLiteral)
		{
			isConstExpr = false;
		}

		if (isConst | initializedFromLiteral)
		{
			line = ElvaLin_g3026._g3044(line) + _g1138.ElvaLin_g1146 + " " + line.Trim();
		}

		// The static keyword is added only when no constant keyword was added, so the two never
		// appear together.
		if (isStatic && !(isConst | initializedFromLiteral))
		{
			line = ElvaLin_g3026._g3044(line) + _g1138._g1182 + " " + line.Trim();
		}

		if (isConstExpr)
		{
			line = ElvaLin_g3026._g3044(line) + _g1138._g1177 + " " + line.Trim();
		}

		// Every later step needs both a name and a type; a declaration that lacks either keeps
		// only the changes made so far.
		if (variableName.Length != 0 && dataType.Length != 0)
		{
			// Reference declarations get an empty initializer here. Pointer declarations pass true
			// as the last argument, which the local-declaration path in ConvertSimpleDeclaration
			// sets to false.
			if (isReference)
			{
				ElvaLin_g926._g937(ref line, variableName, dataType, "");
			}
			else if (isPointer)
			{
				ElvaLin_g926._g934(ref line, variableName, dataType, isString | isCharPointerString, isStringArray, isArray, arraySize, lines, lineIndex, true);
			}
			else
			{
				string defaultValue;
				// A leaf declaration with no '=' gets a default value only when ElvaLin_g611._g683
				// supplies one. The trailing ';' and spaces are trimmed first, so the result ends
				// in exactly one ';'. Example: "int count;" becomes "int count = " + default +
				// ";".
				if (nodeKind == _g608.Leaf && ElvaLin_g3026._g3072(line, '=', 0) == -1 && ElvaLin_g611._g683(dataType, templateArguments, isArray, isReference, isPointer, false, out defaultValue))
				{
					line = line.TrimEnd(new char[] { ';', ' ' }) + " = " + defaultValue + ";";
				}
			}

			// Non-static members that have an initializer are split into "type name" and "=
			// value", so the value can be moved into a constructor when a field initializer cannot
			// hold it.
			if (!isStatic && containerName.Length > 0)
			{
				if (nodeKind == _g608.FieldInitializers || nodeKind == _g608.Leaf)
				{
					int equalsIdx = line.IndexOf('=');
					if (equalsIdx > -1)
					{
						string rightOfEquals = line.Substring(equalsIdx).TrimEnd(new char[] { ';', ' ' });
						line = line.Substring(0, equalsIdx).TrimEnd();

						// Stays false unless the assignment is really handed off. If it stays
						// false, the original initializer is reattached.
						bool movedToConstructor = false;

						string initialValue = rightOfEquals.Substring(1).Trim();
						// An initializer that mentions the _g1138.ElvaLin_g1186 or
						// _g1138.ElvaLin_g1141 keyword always goes to a constructor.
						bool needsConstructor = ElvaLin_g3026._g3073(rightOfEquals, _g1138.ElvaLin_g1186, 0, true) > -1 || ElvaLin_g3026._g3073(rightOfEquals, _g1138.ElvaLin_g1141, 0, true) > -1;
						if (!needsConstructor)
						{
							// Next, any variable from this statement's list or from later
							// statements that appears in the value forces the move, unless it
							// appears directly after the _g1138._g1167 keyword. Either list may be
							// null and is then skipped.
							List<string> varsInThisStmt = _g4017.ElvaLin_g3911._g4038();
							if (varsInThisStmt != null)
							{
								foreach (string var3 in varsInThisStmt)
								{
									if (ElvaLin_g3026._g3073(initialValue, var3, 0, true) > -1 && ElvaLin_g3026._g3073(initialValue, _g1138._g1167 + " " + var3, 0, true) == -1)
									{
										needsConstructor = true;
										break;
									}
								}
							}

							if (!needsConstructor)
							{
								List<string> varsInLaterStmts = _g4017.ElvaLin_g3911._g4037();
								if (varsInLaterStmts != null)
								{
									foreach (string var3 in varsInLaterStmts)
									{
										if (ElvaLin_g3026._g3073(initialValue, var3, 0, true) > -1 && ElvaLin_g3026._g3073(initialValue, _g1138._g1167 + " " + var3, 0, true) == -1)
										{
											needsConstructor = true;
											break;
										}
									}
								}
							}
						}

						// The moved statement has the form "name = value;". Example: "int b = a +
						// 1;" with a listed yields the statement "b = a + 1;" and leaves the line
						// as "int b;".
						if (needsConstructor)
						{
							string stmtToFind = variableName + " = " + initialValue + ";";
							// At FieldInitializers the statement is always taken by ElvaLin_g4021;
							// at Leaf it moves only when _g4023 reports success.
							if (nodeKind == _g608.FieldInitializers)
							{
								_g4017.ElvaLin_g3911.ElvaLin_g4021(stmtToFind);
								movedToConstructor = true;
							}
							else if (nodeKind == _g608.Leaf && _g4017.ElvaLin_g3911._g4023(stmtToFind))
							{
								movedToConstructor = true;
							}
						}

						if (!movedToConstructor)
						{
							line = line + " " + rightOfEquals;
						}

						// The ';' is restored only if the input had one.
						if (hadSemicolon && !_g2994._g2997(line, ';'))
						{
							line = line + ";";
						}
					}
				}
			}

			// Members are registered with their full shape. A string passes 0 as the array length
			// because its brackets were folded into the string type.
			if (nodeKind == _g608.Members)
			{
				// isPublic can only be true when access is not the private keyword.
				bool isPrivate = access == _g1138._g1174;
				bool isPublic = !isPrivate && access == _g1138._g1175;

				_g4017.ElvaLin_g3911._g4028(variableName, isPrivate, isPublic, containerName, dataType, isStatic, isPointer, isReference, baseType, isString | isCharPointerString, arraySize, isString ? 0 : arrayLength, templateArguments, isConst, false, false, null);

				// Static members are also passed to the current type record _g3120, when one
				// exists.
				if (isStatic)
				{
					_g3954 typeInfo = _g4017.ElvaLin_g3911._g3120;
					if (typeInfo != null)
					{
						typeInfo._g2925(variableName, false, _g218.UserCode);
					}
				}
			}
			else
			{
				// Outside member lists, a name already known with any visibility other than No has
				// that visibility passed to _g4035.
				string unusedName;
				ElvaLin_g4016 visibility;
				if (_g4017.ElvaLin_g3911._g3155(variableName, out unusedName, out visibility) && visibility != ElvaLin_g4016.No)
				{
					_g4017.ElvaLin_g3911._g4035(variableName, visibility);
				}

				// Array initializers written as "= {…}", or "= new …{…}", go to _g477._g484 along
				// with the brace range.
				if (arraySize.Length > 0)
				{
					int eqIdx = line.IndexOf('=');
					if (eqIdx > -1)
					{
						if (ElvaLin_g3026._g3088(line, eqIdx + 1) == '{' || ElvaLin_g3026._g3050(line, eqIdx + 1, "new ", true, true, true) && ElvaLin_g3026._g3072(line, '{', eqIdx + 1) > -1)
						{
							int openBracketIdx = line.IndexOf('{', eqIdx + 1);
							int closeBracketIdx = _g172._g180(line, openBracketIdx);
							if (closeBracketIdx > -1)
							{
								// The dimension count is one more than the number of "][" in
								// arraySize. Example: "[3][4]" gives 2.
								int dim = 1 + ElvaLin_g3026._g3085(arraySize, "][");
								_g477._g484(ref line, dataType, _g217.ArrayType, dim, isPointer | isRefType, openBracketIdx, ref closeBracketIdx);
							}
						}
					}
				}
			}

			// With option _g1037 on, a public, non-constant leaf field becomes an auto-property.
			// The access text is compared with the literal "public" here.
			if (nodeKind == _g608.Leaf && Options._g1033._g1037 && !isConst && !isConstExpr && access == "public")
			{
				// Without an initializer the ';' is dropped and the method returns, so "int x;"
				// becomes "int x { get; set; }".
				int idx = line.IndexOf('=');
				if (idx == -1)
				{
					line = line.TrimEnd(new char[] { ';', ' ' }) + " { get; set; }";
					return;
				}

				// With an initializer the property syntax goes before the '=', so "int x = 5;"
				// becomes "int x { get; set; } = 5;".
				string rest = line.Substring(idx);
				line = line.Substring(0, idx).TrimEnd() + " { get; set; } " + rest;
			}
		}
	}

	/// <summary>
	/// Rewrites the declarator for both field and local declarations. ElvaLin_g611._g698 splits off
	/// the declarator and reports pointer, reference and template facts. The line is then rebuilt
	/// from the indentation, type and template arguments, and the declarator is appended back in
	/// one of three shapes: direct initialization "T x(args)", other text containing ')', or plain,
	/// array and string declarators.
	/// </summary>
	private static void ConvertDeclarator(ref string line, string variableName, string dataType, List<string> lines, int lineIndex, ref int scanIndex, out bool isPointer, out bool isRefType, out bool isReference, out bool isArray, out bool isString, out bool isCharPointerString, out bool isStringArray, _g609 baseType, out string templateArguments, bool isConstant, bool isStatic, bool isVolatile, out string arraySize, out int arrayLength, bool isFieldDeclaration)
	{
		// These outs are set here because several branches below never assign them.
		isString = false;
		isCharPointerString = false;
		isStringArray = false;
		arrayLength = 0;

		bool hadSemicolon = _g2994._g2997(line, ';');
		string indent = ElvaLin_g3026._g3044(line);

		string pointerText;
		int equalsIdx;
		string declarator = ElvaLin_g611._g698(line, variableName, dataType, isFieldDeclaration, lines, lineIndex, ref scanIndex, baseType, out templateArguments, out pointerText, isConstant, isStatic, isVolatile, out isPointer, out isRefType, out isReference, out equalsIdx);
		// From here on the declarator text exists only in declarator, and line holds just the
		// indentation and the type.
		line = indent + dataType + templateArguments;

		// True when the first token after '=' is the declared type itself, as in "w = Widget(1,
		// 2)" with dataType Widget.
		bool isConstructorCall = equalsIdx > -1 && _g2414._g2424(declarator.Substring(equalsIdx + 1), 0).Trim() == dataType;
		string arrayDims;

		// A template constructor call without parentheses, such as "b = Box<int>" with dataType
		// Box, gets "()" appended so that it takes the direct-initialization path below.
		if (isConstructorCall && _g2994._g2997(declarator, '>'))
		{
			int openAngleIdx = _g172._g185(declarator, declarator.Length - 1);
			if (openAngleIdx > -1 && declarator.Substring(equalsIdx + 1, openAngleIdx - equalsIdx - 1).Trim() == dataType)
			{
				declarator += "()";
			}
		}

		// Text that _g2994._g2997 finds with ')' is checked for the direct-initialization form.
		if (_g2994._g2997(declarator, ')'))
		{
			int openParenIdx = declarator.IndexOf('(');
			// Direct initialization needs the first '(' to be matched by the declarator's last
			// character, and either no '=' or a constructor call. Example: "n(5)" qualifies; "x =
			// f(y)" does not.
			if (openParenIdx > -1 && _g172._g180(declarator, openParenIdx) == declarator.Length - 1 && (equalsIdx == -1 || isConstructorCall))
			{
				// Array dimensions and array size are split off first, so '(' is looked up again
				// afterwards.
				_g477._g555(ref declarator, out arrayDims, out arraySize);
				openParenIdx = declarator.IndexOf('(');
				if (openParenIdx > -1)
				{
					string arguments = _g172._g178(declarator, openParenIdx);
					// Only the pointer, reference or array markers are appended here; the variable
					// name is added by whichever branch below produces the assignment.
					line = AppendDeclarator(line, pointerText, arraySize, isPointer, isReference, "");

					string[] argumentList;
					// argumentList is null when the parentheses are empty. The later checks test
					// arguments.Length first or compare with null, so the null is never indexed.
					if (arguments.Length > 0)
					{
						argumentList = ElvaLin_g3026.ElvaLin_g3071(arguments, ',', false);
					}
					else
					{
						argumentList = null;
					}

					bool converted = false;
					// Types accepted by _g3455._g3523, or by _g3135 on the shared object, turn a
					// zero- or one-argument construction into a plain assignment. Example: "int
					// n(5)" becomes "int n = 5"; "int n()" becomes "int n = 0".
					if (arrayDims.Length == 0 && (_g3455._g3523(dataType) || _g4017.ElvaLin_g3911._g3135(dataType)))
					{
						if (arguments.Length == 0 || argumentList.Length == 1)
						{
							if (arguments.Length == 0)
							{
								line = line + variableName + " = 0";
							}
							else
							{
								line = line + variableName + " = " + arguments;
							}
							converted = true;
						}
					}

					if (!converted && argumentList != null)
					{
						// A string built from three arguments whose first argument has no known
						// type, a string type or the _g659 type becomes a construction over
						// ToCharArray. Example: "string s(buf, 0, 3)" becomes "s = " + _g1167 + "
						// string(buf.ToCharArray(), 0, 3)".
						if (dataType == "string" && argumentList.Length == 3)
						{
							string firstArgType = _g3455.ElvaLin_g3136(argumentList[0].Trim(), false);
							if (firstArgType.Length == 0 || firstArgType == "string" || firstArgType == ElvaLin_g611._g659)
							{
								converted = true;
								string charArrayArguments = argumentList[0].Trim() + ".ToCharArray(), " + argumentList[1].Trim() + ", " + argumentList[2].Trim();
								line = line + variableName + " = " + _g1138._g1167 + " " + dataType + arrayDims + "(" + charArrayArguments + ")";
							}
						}
						else if (dataType == _g1138._g1193 && argumentList.Length == 1)
						{
							converted = true;
							line = line + variableName + " = " + arguments;
						}
					}

					if (!converted)
					{
						// The comparison uses the compacted forms from _g2994._g2995 on both
						// sides. The inner '(' search starts past the length of the type text, so
						// it skips the type name.
						if (_g2994._g2998(_g2994._g2995(arguments), _g2994._g2995(dataType + templateArguments + arrayDims) + "("))
						{
							int innerParenIdx = arguments.IndexOf('(', dataType.Length + templateArguments.Length + arrayDims.Length);
							if (ElvaLin_g3026._g3088(arguments, innerParenIdx + 1) == '{')
							{
								int innerCloseIdx = _g172._g180(arguments, innerParenIdx);
								if (innerCloseIdx > -1 && innerCloseIdx == arguments.Length - 1)
								{
									arguments = _g172._g178(arguments, innerParenIdx, innerCloseIdx);
								}
							}
						}
						line = line + variableName + " = " + _g1138._g1167 + " " + dataType + templateArguments + arrayDims + "(" + arguments + ")";
					}
				}
				else
				{
					// The '(' disappeared with the array dimensions, so the declarator is appended
					// as it stands.
					line = AppendDeclarator(line, pointerText, arraySize, isPointer, isReference, declarator.Trim());
				}
			}
			else
			{
				// Contains ')' but is not direct initialization, for example "x = f(y)", so it is
				// appended after the array parts are split off.
				_g477._g555(ref declarator, out arrayDims, out arraySize);
				line = AppendDeclarator(line, pointerText, arraySize, isPointer, isReference, declarator.Trim());
			}
		}
		else
		{
			// Declarators without ')': plain variables, arrays, char buffers and their initializer
			// lists.
			_g477._g555(ref declarator, out arrayDims, out arraySize);
			// Only a one-dimensional array records a length, taken from the text between its
			// brackets. Example: "[10]" gives "10". Multi-dimensional arrays leave arrayLength at
			// 0.
			if (arrayDims.Length > 0 && !arrayDims.Contains("]["))
			{
				arrayLength = _g2674.ElvaLin_g2701(_g172._g178(arrayDims, 0, arrayDims.Length - 1));
			}

			// A pointer array that has a size but no dimensions loses its separate pointer text.
			// Each spaced form of "Type *[" is normalized to "Type*[", and "_g1167 Type*[" becomes
			// "_g1167 Type[".
			if (isPointer && arrayDims.Length == 0 && arraySize.Length > 0)
			{
				pointerText = "";
				if (equalsIdx > -1)
				{
					declarator = ElvaLin_g3026._g3068(declarator, dataType + " *[", dataType + "*[", false, false, true);
					declarator = ElvaLin_g3026._g3068(declarator, dataType + " * [", dataType + "*[", false, false, true);
					declarator = ElvaLin_g3026._g3068(declarator, dataType + "* [", dataType + "*[", false, false, true);
					declarator = ElvaLin_g3026._g3068(declarator, _g1138._g1167 + " " + dataType + "*[", _g1138._g1167 + " " + dataType + "[", false, false, true);
				}
			}

			bool hasInitializer = equalsIdx > -1;
			string stringArrayBrackets = "";
			string charArrayDims = "";

			// A non-array pointer to a type accepted by ElvaLin_g611._g660 is treated as a string.
			if (arraySize.Length == 0)
			{
				if (ElvaLin_g611._g660(dataType))
				{
					if (isPointer)
					{
						isCharPointerString = true;
					}
				}
			}
			else if (isPointer && ElvaLin_g611._g660(dataType) || !isPointer && ElvaLin_g611.ElvaLin_g661(dataType))
			{
				// A brace list of double-quoted items makes a one-dimensional string array, unless
				// the array is a non-pointer declared with empty brackets.
				if ((isPointer || arraySize != "[]") && _g2994._g3003(_g2994._g2995(declarator), "={\"") > -1)
				{
					isStringArray = true;
					stringArrayBrackets = "[]";
				}
				else if (_g2994._g3003(_g2994._g2995(declarator), "={'") > -1)
				{
					int assignIdx = ElvaLin_g3026._g3072(declarator, '=', 0);
					int openBraceIdx = declarator.IndexOf('{', assignIdx);
					int closeBraceIdx = _g172._g180(declarator, openBraceIdx);
					if (closeBraceIdx > -1)
					{
						string initializerList = _g172._g177(declarator, openBraceIdx, closeBraceIdx);
						if (_g2994._g3000(initializerList.TrimEnd(), "'\\0'"))
						{
							// The loop walks each "','" and uses the running quote count to decide
							// whether a space goes after the comma before the list is split on
							// commas.
							int commaIdx = -1;
							int quoteCount = 0;
							int previousIdx = 0;
							while ((commaIdx = _g2994._g3003(initializerList, "','", commaIdx + 1)) > -1)
							{
								quoteCount += ElvaLin_g3026.ElvaLin_g3086(initializerList.Substring(previousIdx, commaIdx - previousIdx), '\'');
								if (quoteCount % 2 != 0)
								{
									initializerList = initializerList.Insert(commaIdx + 2, " ");
								}
								previousIdx = commaIdx;
							}

							string[] characters = ElvaLin_g3026.ElvaLin_g3071(initializerList, ',', false);
							string stringLiteral = "\"";
							for (int n = 0; n < characters.Length; n++)
							{
								if (characters[n].Trim() == "'\\0'" || characters[n].Trim() == "0")
								{
									break;
								}
								if (int.TryParse(characters[n].Trim(), out int code))
								{
									stringLiteral += "\\u" + code.ToString("x4");
									continue;
								}
								stringLiteral += characters[n].Trim().Substring(1, characters[n].Trim().Length - 2);
							}
							stringLiteral += "\"";
							// The whole brace range, including both braces, is replaced by the
							// built literal.
							declarator = ElvaLin_g3026._g3067(declarator, openBraceIdx, 1 + closeBraceIdx - openBraceIdx, stringLiteral);
							isString = true;
						}
					}
				}
				else if (_g2994._g3003(_g2994._g2995(declarator), "=\"") > -1)
				{
					isString = true;
				}
				else if (_g2994._g3003(_g2994._g2995(declarator), "={") > -1)
				{
					int openBraceIdx = declarator.IndexOf('{', 0);
					int closeBraceIdx = _g172._g180(declarator, openBraceIdx);
					if (closeBraceIdx > -1 && closeBraceIdx == declarator.Length - 1)
					{
						string contents = _g172._g178(declarator, openBraceIdx, closeBraceIdx);
						if (contents.Length == 0)
						{
							isString = true;
							declarator = ElvaLin_g3026._g3068(declarator, "{}", "\"\"", false, false, true);
						}
						else if (ElvaLin_g3026._g3055(contents))
						{
							isString = true;
							declarator = declarator.Substring(0, openBraceIdx) + contents;
						}
						else
						{
							string compactContents = _g2994._g2995(contents);
							// Rows of string lists become a jagged string array. Each row that
							// starts with '{' gets "new string[] " in front, and the first row
							// that does not start with '{' ends the loop.
							if (_g2994._g2998(compactContents, "{\""))
							{
								isStringArray = true;
								stringArrayBrackets = "[][]";
								string[] rows = ElvaLin_g3026.ElvaLin_g3071(contents, ',', false);
								if (rows.Length != 0)
								{
									string jaggedInitializer = "{ ";
									for (int n = 0; n < rows.Length; n++)
									{
										if (n > 0)
										{
											jaggedInitializer += ", ";
										}
										string row = rows[n].Trim();
										if (!_g2994.ElvaLin_g2996(row, '{'))
										{
											break;
										}
										jaggedInitializer = jaggedInitializer + "new string[] " + row;
									}
									jaggedInitializer += " }";
									declarator = ElvaLin_g3026._g3067(declarator, openBraceIdx, 1 + closeBraceIdx - openBraceIdx, jaggedInitializer);
								}
							}
							else if (_g2994._g2998(compactContents, "{{\""))
							{
								isStringArray = true;
								stringArrayBrackets = "[][][]";
							}
						}
					}
				}
				else if (isPointer)
				{
					isStringArray = true;
					int dimensions = 1 + ElvaLin_g3026._g3085(arraySize, "][");
					if (dimensions == 1)
					{
						stringArrayBrackets = "[]";
					}
					else
					{
						stringArrayBrackets = "[" + ElvaLin_g3026.ElvaLin_g3096(dimensions - 1, "][") + "]";
					}
				}
				else if (1 + ElvaLin_g3026._g3085(arraySize, "][") <= 1)
				{
					bool isNullTerminated = true;
					if (_g2994._g2997(declarator, '}'))
					{
						int openBraceIdx = _g172._g185(declarator, declarator.Length - 1);
						if (openBraceIdx > -1 && !_g2994._g3000(_g172._g178(declarator, openBraceIdx, declarator.Length - 1).TrimEnd(), "'\\0'"))
						{
							isNullTerminated = false;
						}
					}

					if (isNullTerminated)
					{
						isString = true;
						if (declarator.IndexOf('=') == -1 && arrayDims.Length > 0)
						{
							charArrayDims = arrayDims;
						}
					}
				}

				if (isString)
				{
					arraySize = "";
					arrayDims = "";
				}
			}

			// The _g659 type word becomes "string" and the declarator is passed to _g477._g520
			// before it is appended.
			if (isString | isCharPointerString)
			{
				line = ElvaLin_g3026._g3069(line, ElvaLin_g611._g659, "string", false, true);
				_g477._g520(ref declarator);
				line = line + " " + declarator.Trim();
			}
			else if (isStringArray)
			{
				line = ElvaLin_g3026._g3069(line, ElvaLin_g611._g659, "string" + stringArrayBrackets, false, true);
				line = line + " " + declarator.Trim();
			}
			else if (arraySize.Length > 0)
			{
				// An empty brace list keeps everything before the last '=' and appends " = new " +
				// dataType + arrayDims. Example: dataType int with "[5]" ends in " = new int[5]".
				if (_g2994._g3003(_g2994._g2995(declarator), "={") > -1)
				{
					if (_g2994._g3000(_g2994._g2995(declarator), "={}"))
					{
						int lastEqualsIdx = declarator.LastIndexOf('=');
						declarator = declarator.Substring(0, lastEqualsIdx).TrimEnd() + " = new " + dataType + arrayDims;
					}
					else
					{
						_g477._g553(ref declarator, arrayDims, dataType, templateArguments, isPointer);
					}
				}
				else if (isPointer && declarator.IndexOf('=') == -1 && ElvaLin_g3026._g3085(arraySize, "][") == 0)
				{
					declarator += " = { null }";
					hasInitializer = true;
					_g477._g553(ref declarator, arrayDims, dataType, templateArguments, isPointer);
				}

				// For the _g1193 type the array size is not written between type and declarator.
				if (dataType == _g1138._g1193)
				{
					line = line + " " + declarator.Trim();
				}
				else
				{
					line = line + arraySize + " " + declarator.Trim();
				}
			}
			else
			{
				line = AppendDeclarator(line, pointerText, arraySize, isPointer, isReference, declarator.Trim());
			}

			// Declarations still lacking an initializer get one that creates storage of the
			// declared shape.
			if (!hasInitializer)
			{
				// A char buffer becomes a string over a new char array of the saved size.
				if (charArrayDims.Length > 0)
				{
					line = line + " = new string(new char" + charArrayDims + ")";
				}
				else if (arrayDims.Length > 0)
				{
					if (isString | isCharPointerString | isStringArray)
					{
						line = line + " = " + _g1138._g1167 + " string" + arrayDims;
					}
					else if (_g2994.ElvaLin_g2996(arrayDims, '[') && arrayDims.Contains("][") && _g172._g200(arrayDims, 0) > -1)
					{
						List<string> dimensionList = _g1050._g1054(arrayDims);
						// Other multi-dimensional arrays become a call to the helper named by
						// _g939, with one argument per dimension, for example "(4, 5)". _g945 is
						// given the type and dimensions.
						if (dimensionList.Count == 2 && _g2674._g2678(dimensionList[0]) && _g2674.ElvaLin_g2701(dimensionList[0]) <= 3)
						{
							string jaggedInitializer = "{ ";
							int rowCount = _g2674.ElvaLin_g2701(dimensionList[0]);
							for (int row = 1; row <= rowCount; row++)
							{
								if (row > 1)
								{
									jaggedInitializer += ", ";
								}
								jaggedInitializer = jaggedInitializer + "new " + dataType + templateArguments + "[" + dimensionList[1] + "]";
							}
							jaggedInitializer += " }";
							line = line + " = " + jaggedInitializer;
						}
						else
						{
							string rectangularCall = _g939.ElvaLin_g946 + "." + _g939._g948(dataType) + templateArguments + "(";
							for (int n = 1; n <= dimensionList.Count; n++)
							{
								if (n > 1)
								{
									rectangularCall += ", ";
								}
								rectangularCall += dimensionList[n - 1];
							}
							rectangularCall += ")";
							_g939._g945(dataType, templateArguments, dimensionList);
							line = line + " = " + rectangularCall;
						}
					}
					else
					{
						// Remaining arrays get "_g1167 Type<args>dims".
						line = line + " = " + _g1138._g1167 + " " + dataType + templateArguments + arrayDims;
					}
				}
			}
		}

		// Derived from the final arraySize, so string-converted buffers report false.
		isArray = arraySize.Length > 0;
		if (hadSemicolon && !_g2994._g2997(line, ';'))
		{
			line = line + ";";
		}
	}

	/// <summary>
	/// Joins the line with the declarator text. An array size takes precedence, then the pointer
	/// text, then " &amp;" for references, then a single space. Example: pointerText "*" with "p"
	/// gives line + "* p"; pointer text that already contains a space is joined with no extra
	/// space.
	/// </summary>
	private static string AppendDeclarator(string line, string pointerText, string arraySize, bool isPointer, bool isReference, string declaratorText)
	{
		if (arraySize.Length > 0)
		{
			return line + pointerText + arraySize + " " + declaratorText;
		}

		if (isPointer)
		{
			if (pointerText.IndexOf(' ') > -1)
			{
				return line + pointerText + declaratorText;
			}
			return line + pointerText + " " + declaratorText;
		}

		if (isReference)
		{
			return line + " &" + declaratorText;
		}

		return line + " " + declaratorText;
	}

	/// <summary>
	/// Converts a local declaration. Modifiers are stripped, auto is replaced, the type and name
	/// are found, ConvertDeclarator rewrites the rest, and the variable is registered at
	/// scopeDepth. For auto, the registered type is inferred from the initializer.
	/// </summary>
	public static void ConvertSimpleDeclaration(ref string line, List<string> lines, int lineIndex, ref int scanIndex, bool addDefaultValue, int scopeDepth, out string variableName)
	{
		bool isConst;
		bool isVolatile;
		// _g477._g570 reports const and volatile through its outs and edits the line.
		_g477._g570(ref line, out isConst, out isVolatile);

		bool isAuto = ElvaLin_g3026._g3050(line, 0, _g1138._g1140 + " ", true, true, true);
		if (isAuto)
		{
			line = ElvaLin_g3026._g3069(line, _g1138._g1140, _g1138._g1193, false, true);
		}

		bool isExactType;
		// When no type is found, the name is empty and the line keeps the edits made so far.
		string declaredType = ElvaLin_g611._g645(line, out isExactType);
		if (declaredType.Length == 0)
		{
			variableName = "";
			return;
		}

		variableName = ElvaLin_g611._g622(line, declaredType, out _);

		string dataType;
		// isExactType means the declared type is used as written; otherwise
		// ElvaLin_g611.ElvaLin_g646 maps it.
		if (isExactType)
		{
			dataType = declaredType;
		}
		else
		{
			dataType = ElvaLin_g611.ElvaLin_g646(declaredType);
		}

		_g609 baseType = _g4017.ElvaLin_g3911._g989(dataType);

		bool isPointer;
		bool isRefType;
		bool isReference;
		bool isArray;
		bool isString;
		bool isCharPointerString;
		bool isStringArray;
		string templateArguments;
		string arraySize;
		int arrayLength;
		// isStatic is false and isFieldDeclaration is false here, unlike the field path in
		// ConvertVariableDeclaration.
		ConvertDeclarator(ref line, variableName, dataType, lines, lineIndex, ref scanIndex, out isPointer, out isRefType, out isReference, out isArray, out isString, out isCharPointerString, out isStringArray, baseType, out templateArguments, isConst, false, isVolatile, out arraySize, out arrayLength, false);

		if (variableName.Length != 0 && dataType.Length != 0)
		{
			// A reference passes its initializer text, without '=' and the trailing ';', to _g937.
			// The field path passes an empty initializer.
			if (isReference)
			{
				int eqIdx = line.IndexOf('=');
				string initializer;
				if (eqIdx > -1)
				{
					initializer = line.Substring(eqIdx + 1).Trim().TrimEnd(new char[] { ';', ' ' });
				}
				else
				{
					initializer = "";
				}
				ElvaLin_g926._g937(ref line, variableName, dataType, initializer);
			}
			else if (isPointer)
			{
				ElvaLin_g926._g934(ref line, variableName, dataType, isString | isCharPointerString, isStringArray, isArray, arraySize, lines, lineIndex, false);
			}
			else
			{
				string defaultValue;
				// A default value is added only when the caller asks for it and the line has no
				// '='.
				if (addDefaultValue && ElvaLin_g3026._g3072(line, '=', 0) == -1 && ElvaLin_g611._g683(dataType, templateArguments, isArray, isReference, isPointer, false, out defaultValue))
				{
					line = line.TrimEnd(new char[] { ';', ' ' }) + " = " + defaultValue + ";";
				}
			}

			// For auto, the type is inferred from the text after '='; without an initializer, or
			// when inference fails, nothing is registered. On success arraySize takes the inferred
			// size, which drives the array step below.
			if (isAuto)
			{
				int eqIdx = line.IndexOf('=');
				string inferredType;
				string inferredTemplateArguments;
				string inferredArraySize;
				if (eqIdx > -1 && _g3455._g3138(line.Substring(eqIdx + 1).Trim().TrimEnd(new char[] { ';', ' ' }), out inferredType, out inferredTemplateArguments, out inferredArraySize, false, false))
				{
					baseType = _g4017.ElvaLin_g3911._g989(inferredType);
					_g4017.ElvaLin_g3911._g4027(variableName, inferredType, scopeDepth, isPointer, isReference, baseType, isString | isCharPointerString, inferredArraySize, inferredTemplateArguments, isConst, false);
					arraySize = inferredArraySize;
				}
			}
			else
			{
				// Explicitly typed locals are registered under the converted type and scopeDepth.
				_g4017.ElvaLin_g3911._g4027(variableName, dataType, scopeDepth, isPointer, isReference, baseType, isString | isCharPointerString, arraySize, templateArguments, isConst, false);
			}

			// Brace or "new …{…}" array initializers are handled as in ConvertVariableDeclaration,
			// with the dimension count taken from "][".
			if (arraySize.Length > 0)
			{
				int eqIdx = line.IndexOf('=');
				if (eqIdx > -1)
				{
					if (ElvaLin_g3026._g3088(line, eqIdx + 1) == '{' || ElvaLin_g3026._g3050(line, eqIdx + 1, "new ", true, true, true) && ElvaLin_g3026._g3072(line, '{', eqIdx + 1) > -1)
					{
						int openBracketIdx = line.IndexOf('{', eqIdx + 1);
						int closeBracketIdx = _g172._g180(line, openBracketIdx);
						if (closeBracketIdx > -1)
						{
							int dim = 1 + ElvaLin_g3026._g3085(arraySize, "][");
							_g477._g484(ref line, dataType, _g217.ArrayType, dim, isPointer | isRefType, openBracketIdx, ref closeBracketIdx);
						}
					}
				}
			}
		}

		if (isVolatile)
		{
			_g2594._g2617(_g365.NoEquivalentToVolatileVariables);
		}

		// Only the constant keyword is prefixed here; locals get no static or constexpr prefix.
		bool initializedFromLiteral = isString && (_g2994._g3003(line, "= \"") > -1 || _g2994._g3003(line, "=\"") > -1);
		if (isConst | initializedFromLiteral)
		{
			line = ElvaLin_g3026._g3044(line) + _g1138.ElvaLin_g1146 + " " + line.Trim();
		}
	}

	/// <summary>
	/// Converts a function header and reports facts about it to the caller. It strips modifiers and
	/// the throw clause and converts the parameter list through ScanParameters. For constructors it
	/// moves the initializer list into the body and an optional base or this call. It then works
	/// out the return type from '*', '&amp;', templates or auto, registers the method during the
	/// prescan, and adds the delegate or API keywords.
	/// </summary>
	public static void ConvertMethodHeader(ref string line, List<string> lines, ref int lineIndex, ref int scanIndex, StringBuilder output, string methodName, out bool hasParamArray, List<string> defaultValues, string className, List<ElvaLin_g356> baseClasses, bool isDeclarationOnly, bool omitThisQualifier, string trailingText, out bool returnTypeWasPointer, bool isConstructor, Dictionary<string, _g908> functionPointers, string access, bool isPrescan, _g610 functionType, _g3864.ElvaLin_g3866 context, out _g354 returnTypeInfo, out bool hasRefDefaultValue, string scopeQualifier)
	{
		hasParamArray = false;
		returnTypeWasPointer = false;
		returnTypeInfo = null;
		hasRefDefaultValue = false;

		bool returnsReference = false;

		// _g477._g540 runs on the header before anything else reads it.
		_g477._g540(ref line);

		if (functionType == _g610.FunctionPointer && functionPointers != null && !functionPointers.ContainsKey(methodName))
		{
			functionPointers.Add(methodName, new _g908());
		}

		bool isInline;
		_g477._g534(ref line, methodName, isDeclarationOnly, isPrescan, out isInline);

		// A throw clause is cut out from its keyword through its closing parenthesis; it is
		// reported only outside the prescan.
		int throwIdx = ElvaLin_g611._g644(line);
		if (throwIdx > -1)
		{
			int throwOpenIdx = line.IndexOf('(', throwIdx);
			int throwCloseIdx = _g172._g180(line, throwOpenIdx);
			if (throwCloseIdx > -1)
			{
				line = ElvaLin_g3026._g3067(line, throwIdx, throwCloseIdx - throwIdx + 1, "");
				if (!isPrescan)
				{
					_g2594._g2617(_g365.MethodThrowClause);
				}
			}
		}

		// parenIdx is the parameter list's '(' as found by ElvaLin_g611._g678; later steps read
		// and move it.
		int parenIdx = ElvaLin_g611._g678(line);

		string parameters = "";
		// A compact line containing _g1138._g1170 followed by "()" is read only if a ')' exists;
		// otherwise parenIdx is set to -1 and parameter and constructor handling are skipped.
		if (_g2994._g3003(_g2994._g2995(line), _g1138._g1170 + "()") > -1)
		{
			if (line.LastIndexOf(')') > -1)
			{
				parameters = _g172._g177(line, parenIdx);
			}
			else
			{
				parenIdx = -1;
			}
		}
		else if (parenIdx > -1)
		{
			parameters = _g172._g177(line, parenIdx);

			// When _g477._g544 changes the line, positions have shifted, so the '(' is located
			// again.
			if (_g477._g544(ref line, parenIdx))
			{
				parenIdx = ElvaLin_g611._g678(line);
			}
		}

		string[] parameterList = null;
		List<_g3860> parameterInfos = null;

		if (parameters.Length > 0)
		{
			string originalParameters = parameters;
			// A trailing "..." that is not the only parameter gets a comma in front, so it splits
			// off as its own parameter. Example: "int n..." becomes "int n,...", giving "int n"
			// and "...".
			if (_g2994._g3000(parameters.TrimEnd(), "...") && parameters.Trim() != "...")
			{
				int ellipsisIdx = _g2994._g3005(parameters, "...");
				if (ElvaLin_g3026._g3090(parameters, ellipsisIdx - 1) != ',')
				{
					parameters = parameters.Insert(ellipsisIdx, ",");
				}
			}

			// parameterList and parameterInfos are kept for the prescan registration, which
			// compares their counts.
			parameterList = ElvaLin_g3026.ElvaLin_g3071(parameters, ',', false);
			parameterInfos = new List<_g3860>();

			string convertedParameters = ScanParameters(line, parameterList, parameterInfos, methodName, output, lines, lineIndex, ref scanIndex, defaultValues, className, baseClasses, access, isPrescan, isDeclarationOnly, functionType, ref hasParamArray, functionPointers, false, -1, context, out hasRefDefaultValue);

			// The length of the original text is used because the comma insertion may have
			// lengthened parameters.
			line = ElvaLin_g3026._g3067(line, parenIdx + 1, originalParameters.Length, convertedParameters);
		}

		if (parenIdx > -1)
		{
			// _g477._g560 may move the '(' and updates parenIdx through ref.
			_g477._g560(ref line, ref parenIdx);

			if (Options._g1033._g1035)
			{
				_g1002._g1025(ref line, lines, lineIndex);
			}

			// Initializer lists are processed only for constructor definitions, not for header
			// declarations.
			if (isConstructor && functionType != _g610.MethodHeaderDeclaration)
			{
				int closeIdx = -1;
				// The ':' is searched only after the bracket that closes the list. A ':' followed
				// by another ':' is a scope separator and is ignored.
				if (line[parenIdx] == '(' || line[parenIdx] == '[')
				{
					closeIdx = _g172._g180(line, parenIdx);
				}

				int colonIdx;
				if (closeIdx > -1)
				{
					colonIdx = ElvaLin_g3026._g3072(line, ':', closeIdx);
					if (colonIdx > -1 && line.Length > colonIdx + 1 && line[colonIdx + 1] == ':')
					{
						colonIdx = -1;
					}
				}
				else
				{
					colonIdx = -1;
				}

				// From here the initializer text is turned into a chained constructor call on the
				// header, plus assignments inserted right after the body's opening brace.
				if (colonIdx > -1)
				{
					int openBraceLineIdx;
					// openBraceLineIdx is the first line after the header that holds '{'; the
					// inserted assignments are placed relative to it.
					_g1087._g1094(lines, "{", lineIndex + 1, true, false, out openBraceLineIdx, "", false);

					int endifLineIdx;
					// When an #endif lies between the header and the brace, the brace line is
					// blanked to "ignore" and copied in before the #endif. The backward walk then
					// puts a copy before each #elif and #else at the same nesting. An #if without
					// #else gets an added #else branch holding a brace, so every branch opens the
					// body.
					if (openBraceLineIdx > lineIndex + 1 && _g3195.ElvaLin_g3241(lines, "#endif", lineIndex + 1, openBraceLineIdx - lineIndex, true, false, out endifLineIdx))
					{ // opening brace of the body follows conditional initializer lines
						string braceLine = lines[openBraceLineIdx];
						lines[openBraceLineIdx] = "ignore";
						lines.Insert(endifLineIdx, braceLine);

						// nesting goes up at each #endif met while walking backward and down at
						// each #if, so directives inside inner conditionals are skipped.
						int nesting = 0;
						bool hasElse = false;
						for (int k = endifLineIdx - 1; k >= 0; k--)
						{
							if (ElvaLin_g3026._g3050(lines[k], 0, "#endif", true, true, true))
							{
								nesting++;
							}
							else if (ElvaLin_g3026._g3050(lines[k], 0, "#elif", true, true, true) && nesting == 0)
							{
								// Each insertion shifts later lines. endifLineIdx moves with them,
								// and lineIndex is bumped when the insertion is at or before it,
								// so the caller's index still points at the header.
								lines.Insert(k, braceLine);
								endifLineIdx++;
								if (lineIndex >= k)
								{
									lineIndex = lineIndex + 1;
								}
							}
							else if (ElvaLin_g3026._g3050(lines[k], 0, "#else", true, true, true) && nesting == 0)
							{
								hasElse = true;
								lines.Insert(k, braceLine);
								endifLineIdx++;
								if (lineIndex >= k)
								{
									lineIndex = lineIndex + 1;
								}
							}
							else if (ElvaLin_g3026._g3050(lines[k], 0, "#if", true, true, true))
							{
								if (nesting == 0)
								{
									if (hasElse)
									{
										break;
									}
									// Both inserts use the same index, so the result reads: brace
									// copy, "#else", brace copy, then "#endif".
									lines.Insert(endifLineIdx, "#else");
									lines.Insert(endifLineIdx, braceLine);
									break;
								}
								nesting--;
							}
						}

						// The brace line moved, so it is located again before assignments are
						// inserted.
						_g1087._g1094(lines, "{", lineIndex + 1, true, false, out openBraceLineIdx, "", false);
					}

					// The initializer text is cut from the header here; only a chained call may be
					// appended back.
					string initializerText = line.Substring(colonIdx + 1);
					line = line.Substring(0, colonIdx);

					string bodyIndent = ElvaLin_g3026._g3045 + _g3714._g3723;
					// Each comma-separated entry of the form "target(args)" is either a this call,
					// a base call or a member assignment. Entries without '(' are skipped.
					string[] initializers = ElvaLin_g3026.ElvaLin_g3071(initializerText, ',', false);
					int baseCallCount = 0;
					int baseCallIdx = -1;
					bool[] isBaseCall = new bool[initializers.Length];
					int thisCallIdx = -1;

					// The body is edited only in the real pass, so the prescan never inserts
					// lines.
					if (!isPrescan)
					{
						if (className.Length > 0 || baseClasses != null && baseClasses.Count > 0)
						{
							for (int i = 0; i < initializers.Length; i++)
							{
								int openIdx = initializers[i].IndexOf('(');
								if (openIdx > -1)
								{
									// A target equal to the class name is a delegating call; a
									// qualified target, or one matching any of the three names of
									// a base entry, is a base call.
									string target = initializers[i].Substring(0, openIdx).Trim();
									if (target == className)
									{
										thisCallIdx = i;
									}
									else if (baseClasses != null)
									{
										if (target.Contains("::"))
										{
											baseCallCount++;
											isBaseCall[i] = true;
											baseCallIdx = i;
										}
										else
										{
											for (int b = 0; b < baseClasses.Count; b++)
											{
												if (target == baseClasses[b]._g357 || target == baseClasses[b]._g358 || target == baseClasses[b]._g359)
												{
													baseCallCount++;
													isBaseCall[i] = true;
													baseCallIdx = i;
													break;
												}
											}
										}

										// A second base call is reported, and no base call is
										// emitted. The entries stay marked in isBaseCall, so none
										// of them becomes an assignment either.
										if (baseCallCount > 1)
										{
											_g2594._g2617(_g365.ConstructorHasCallsToMultipleBaseClassConstructors);
											baseCallIdx = -1;
											break;
										}
									}
								}
							}
						}

						// insertedCount keeps the generated assignments in source order directly
						// after the brace line.
						int insertedCount = 0;
						for (int i = 0; i < initializers.Length; i++)
						{
							int openIdx = initializers[i].IndexOf('(');
							if (openIdx > -1)
							{
								if (thisCallIdx == i)
								{
									// The arguments follow the _g1138.ElvaLin_g1186 keyword, pass
									// through _g3864._g3889 as a statement, and are appended after
									// " : " with the ';' removed.
									string constructorCall = _g1138.ElvaLin_g1186 + initializers[i].Substring(openIdx).Trim();
									string convertedCall = _g3864._g3889(constructorCall + ";", true, context, false);
									line = line.TrimEnd() + " : " + convertedCall.Trim().TrimEnd(new char[] { ';' });
								}
								else if (baseCallIdx == i)
								{
									string baseCall = _g1138.ElvaLin_g1141 + initializers[i].Substring(openIdx).Trim();
									string convertedCall = _g3864._g3889(baseCall + ";", true, context, false);
									line = line.TrimEnd() + " : " + convertedCall.Trim().TrimEnd(new char[] { ';' });
								}
								else if (!isBaseCall[i])
								{
									// The member name is the text before '('. The initial value is
									// the text inside the parentheses, split into values when it
									// is a brace list or when it contains commas.
									string memberName = initializers[i].Substring(0, openIdx).Trim();
									string initialValue = _g172._g178(initializers[i], openIdx);
									bool isBraceList = _g2994.ElvaLin_g2996(initialValue, '{');

									string[] values;
									if (isBraceList)
									{
										string inner = _g172._g178(initialValue, 0);
										if (inner.Length > 0)
										{
											values = ElvaLin_g3026.ElvaLin_g3071(inner, ',', false);
										}
										else
										{
											values = new string[0];
										}
									}
									else if (initialValue.Length == 0)
									{
										values = new string[0];
									}
									else
									{
										values = ElvaLin_g3026.ElvaLin_g3071(initialValue, ',', false);
									}

									string memberType;
									string memberTemplateArguments;
									string memberArraySize;
									_g4017.ElvaLin_g3911.ElvaLin_g4036(memberName, out memberType, out memberTemplateArguments, out memberArraySize);

									// An array member initialized with a brace list gets one
									// indexed assignment per value. Example: "arr({1, 2})" inserts
									// "arr[0] = 1;" and "arr[1] = 2;".
									if (isBraceList && memberArraySize.Length > 0)
									{
										for (int v = 0; v < values.Length; v++)
										{
											lines.Insert(openBraceLineIdx + 1 + insertedCount, bodyIndent + memberName + "[" + v.ToString() + "] = " + values[v] + ";");
											insertedCount++;
										}
									}
									else
									{
										// Non-array members are qualified with "this." unless the
										// caller turns that off.
										if (!omitThisQualifier)
										{
											memberName = "this." + memberName;
										}

										// A single pair of braces spanning the whole value is
										// removed.
										if (initialValue.Length > 0 && initialValue[0] == '{' && _g172._g180(initialValue, 0) == initialValue.Length - 1)
										{
											initialValue = initialValue.Substring(1, initialValue.Length - 2);
										}

										string plainAssignment = memberName + " = " + initialValue + ";";
										string assignment;
										// A single value is assigned directly when _g992 accepts
										// the member, or when the member's type is unknown or a
										// function pointer type. Otherwise the value is wrapped in
										// a construction of the member's type.
										if (values.Length == 1 && initialValue.Length > 0)
										{
											if (_g4017.ElvaLin_g3911._g992(memberName))
											{
												assignment = plainAssignment;
											}
											else if (memberType.Length > 0)
											{
												_g3954 typeInfo = _g4017.ElvaLin_g3911.ElvaLin_g3121(memberType, ElvaLin_g2346._g2355(memberTemplateArguments));
												if (typeInfo != null && typeInfo._g2929 != _g609.FunctionPointerType)
												{
													assignment = memberName + " = " + _g1138._g1167 + " " + memberType + memberTemplateArguments + "(" + initialValue + ");";
												}
												else
												{
													assignment = plainAssignment;
												}
											}
											else
											{
												assignment = plainAssignment;
											}
										}
										else if (memberType.Length > 0)
										{
											// Zero or several values are always wrapped in a
											// construction. Example: "pos(1, 2)" with member type
											// Point gives "this.pos = " + _g1167 + " Point(1,
											// 2);".
											assignment = memberName + " = " + _g1138._g1167 + " " + memberType + memberTemplateArguments + "(" + initialValue + ");";
										}
										else
										{
											// When the member's type cannot be found, a visible
											// "<type missing>" placeholder is written in place of
											// the type name.
											assignment = memberName + " = " + _g1138._g1167 + " <type missing>(" + initialValue + ");";
										}

										lines.Insert(openBraceLineIdx + 1 + insertedCount, bodyIndent + assignment);
										insertedCount++;
									}
								}
							}
						}
					}
				}
			}
		}

		if (trailingText.Length > 0)
		{
			// The trailing text goes just before the '(', and parenIdx is advanced past it so it
			// still marks the '('.
			if (parenIdx > -1)
			{
				line = line.Insert(parenIdx, trailingText);
				parenIdx += trailingText.Length;
			}
			else
			{
				line = line + trailingText;
			}
		}

		string returnType = "";
		string templateArguments = "";
		string arrayDimension = "";
		bool returnsString = false;

		// Constructors and nameless headers have no return type to analyze.
		if (methodName.Length > 0 && !isConstructor)
		{
			int nameIdx;
			// The name is looked for before the '(' first. If that fails, a plain search is used
			// and the index is moved back to the start of the word that contains the match.
			if (parenIdx > -1)
			{
				nameIdx = ElvaLin_g3026._g3077(line, methodName, parenIdx, true);
			}
			else
			{
				nameIdx = ElvaLin_g3026._g3077(line, methodName, -1, true);
			}

			if (nameIdx == -1)
			{
				nameIdx = ElvaLin_g3026._g3072(line, methodName, 0, false, true);
				if (nameIdx > -1)
				{
					int spaceIdx = line.LastIndexOf(' ', nameIdx);
					if (spaceIdx > -1)
					{
						nameIdx = spaceIdx + 1;
					}
				}
			}

			if (nameIdx > -1 && line.Length > nameIdx - 1)
			{
				// The character just before the name decides the return kind: '*' for pointers,
				// '&' for references, anything else for a plain type.
				char charBeforeName = ElvaLin_g3026._g3090(line, nameIdx - 1);
				if (charBeforeName == '*')
				{
					// Stars are counted backward from the name. Example: "int** f(" gives
					// starCount 2, with firstStarIdx at the first star.
					int starCount = 1;
					int firstStarIdx = line.LastIndexOf('*', nameIdx);
					while (ElvaLin_g3026._g3090(line, firstStarIdx - 1) == '*')
					{
						starCount++;
						firstStarIdx = line.LastIndexOf('*', firstStarIdx - 1);
					}

					// The return type is the text before the first star, read by _g3195._g3259;
					// the stars are then removed and the spacing repaired.
					returnType = _g3195._g3259(line, firstStarIdx, _g3193.None).Trim();
					if (returnType.Length > 0)
					{
						line = line.Remove(firstStarIdx, starCount);
						ElvaLin_g3026._g3103(ref line, firstStarIdx);
						ElvaLin_g3026._g3075(ref line);

						returnTypeWasPointer = true;

						bool isValueType = ElvaLin_g611._g679(returnType);
						bool isCharType = ElvaLin_g611._g660(returnType);
						// One star on a non-char type becomes "[]" only when ElvaLin_g611._g664
						// accepts the lines; several stars take the dimension text from _g658.
						if (starCount == 1)
						{
							if (!isCharType && ElvaLin_g611._g664(lines, lineIndex))
							{
								arrayDimension = "[]";
								int insertIdx = line.IndexOf(' ', firstStarIdx - 2);
								line = line.Insert(insertIdx, arrayDimension);
							}
						}
						else if (starCount > 1)
						{
							// The dimension text is inserted at the first space found from two
							// characters before where the stars were.
							arrayDimension = ElvaLin_g611._g658(starCount);
							int insertIdx = line.IndexOf(' ', firstStarIdx - 2);
							line = line.Insert(insertIdx, arrayDimension);
						}

						// Char-typed pointer returns become string. A value type with one star
						// gets a note instead.
						if (isCharType)
						{
							line = ElvaLin_g3026._g3069(line, ElvaLin_g611._g659, "string", false, true);
							returnsString = true;
						}
						else if (isValueType && starCount == 1)
						{
							_g2594._g2617(_g365.MethodReturningPointerToValueType);
						}
					}
				}
				else if (charBeforeName == '&')
				{
					// Only the '&' closest to the name is removed, and the method is marked as
					// returning a reference.
					int refIdx = line.LastIndexOf('&', nameIdx);

					returnType = _g3195._g3259(line, refIdx, _g3193.None).Trim();

					line = line.Remove(refIdx, 1);
					ElvaLin_g3026._g3103(ref line, refIdx);
					ElvaLin_g3026._g3075(ref line);

					returnsReference = true;
				}
				else
				{
					returnType = _g3195._g3259(line, nameIdx, _g3193.None).Trim();
				}

				// A return type that ends in a template has its arguments split off and stripped
				// of '*'. Example: "vector<int*>" gives returnType "vector" and templateArguments
				// "<int>", and the header text is updated to match.
				if (_g2994._g2997(returnType, '>'))
				{
					int openAngleIdx = _g172._g185(returnType, returnType.Length - 1);
					if (openAngleIdx > -1)
					{
						templateArguments = returnType.Substring(openAngleIdx);
						if (templateArguments.IndexOf('*') > -1)
						{
							string stringToReplace = templateArguments;
							templateArguments = templateArguments.Replace("*", "");
							ElvaLin_g3026._g3075(ref templateArguments);
							line = line.Replace(stringToReplace, templateArguments);
						}

						returnType = returnType.Substring(0, openAngleIdx).TrimEnd();
					}
				}
				else if (returnType.IndexOf('>') > -1)
				{
					// When '>' occurs elsewhere in the type, only the stars are removed.
					string stringToReplace = returnType;
					returnType = returnType.Replace("*", "");
					line = line.Replace(stringToReplace, returnType);
				}
				else if (returnType == _g1138._g1140)
				{
					string inferredType;
					string inferredTemplateArguments;
					string inferredArrayDimension;
					// For an auto return type, the type is inferred by _g688 from the lines, and
					// the header text is replaced. If inference fails, a note is reported.
					ElvaLin_g611._g688(lines, lineIndex, out inferredType, out inferredTemplateArguments, out inferredArrayDimension);
					if (inferredType.Length > 0)
					{
						line = ElvaLin_g3026._g3069(line, _g1138._g1140, inferredType + inferredTemplateArguments + inferredArrayDimension, false, true);
						returnType = inferredType;
						templateArguments = inferredTemplateArguments;
						arrayDimension = inferredArrayDimension;
					}
					else
					{
						_g2594._g2617(_g365.AutoFunctionTypeNotDetermined);
					}
				}
			}
		}

		if (functionType == _g610.FunctionPointer && functionPointers != null && functionPointers.ContainsKey(methodName))
		{
			functionPointers[methodName].ElvaLin_g911(returnType);
		}

		// A return type equal to _g1138._g1195 is recorded as empty.
		if (returnType == _g1138._g1195)
		{
			returnType = "";
		}
		returnTypeInfo = new _g354(returnType, templateArguments, arrayDimension);

		if (methodName.Length > 0)
		{
			if (isPrescan)
			{
				// Registration happens only during the prescan, and only when every parameter
				// produced a record.
				int parameterCount = parameterList == null ? 0 : parameterList.Length;
				if (parameterInfos == null || parameterCount == parameterInfos.Count)
				{
					// requiredCount counts the parameters without defaults. Example: 3 parameters
					// with 1 default give 2.
					int requiredCount = parameterCount - defaultValues.Count;
					bool isProperty = functionType == _g610.DeclspecProperty;
					bool hasReturnType = returnType.Length > 0 && !isProperty;

					_g609 returnBaseType;
					if (returnType.Length > 0)
					{
						returnBaseType = _g4017.ElvaLin_g3911._g989(returnType);
					}
					else
					{
						returnBaseType = _g609.None;
					}

					bool isPrivate = access == _g1138._g1174;
					bool isPublic = !isPrivate && access == _g1138._g1175;
					// Static and read-only status is found by whether the keywords occur anywhere
					// in the converted header.
					bool isStatic = ElvaLin_g3026._g3073(line, _g1138._g1194, 0, true) > -1;
					bool isReadOnly = ElvaLin_g3026._g3073(line, _g1138._g1172, 0, true) > -1;

					_g4017.ElvaLin_g3911._g4030(methodName, className, isPrivate, isPublic, omitThisQualifier, parameterCount, requiredCount, parameterInfos, returnsString, hasReturnType, isProperty, returnType, templateArguments, arrayDimension, returnBaseType, returnTypeWasPointer, returnsReference, false, false, null, scopeQualifier, isStatic, isDeclarationOnly, isReadOnly);
				}
			}
		}

		// Function pointer headers become delegate declarations; API declarations get _g1154 after
		// the _g1182 keyword.
		if (functionType == _g610.FunctionPointer)
		{
			line = ElvaLin_g3026._g3044(line) + "delegate " + line.TrimStart();
		}

		if (functionType == _g610.APIDeclaration)
		{
			line = ElvaLin_g3026._g3069(line, _g1138._g1182, _g1138._g1182 + " " + _g1138._g1154, false, true);
		}
	}

	/// <summary>
	/// Converts each parameter in place and returns the joined list. Each parameter adds exactly
	/// one _g3860 record to parameterInfos, so record k matches parameter k when the ref modifier
	/// is applied at the end. Default values are appended to the caller's shared defaultValues
	/// list.
	/// </summary>
	private static string ScanParameters(string line, string[] parameters, List<_g3860> parameterInfos, string methodName, StringBuilder output, List<string> lines, int lineIndex, ref int scanIndex, List<string> defaultValues, string className, List<ElvaLin_g356> baseClasses, string access, bool isPrescan, bool isDeclarationOnly, _g610 functionType, ref bool hasParamArray, Dictionary<string, _g908> functionPointers, bool isLambda, int scopeDepth, _g3864.ElvaLin_g3866 context, out bool hasRefDefaultValue)
	{
		hasRefDefaultValue = false;

		string[] attributes = new string[parameters.Length];
		// Generated names are "UnnamedParameter", then "UnnamedParameter2", "UnnamedParameter3"
		// and so on, counted across the whole list.
		int unnamedCount = 0;

		for (int k = 0; k < parameters.Length; k++)
		{
			bool isRefParameter = false;
			bool hasAmpersand = false;
			bool isTemplate = false;
			string templateText = "";

			parameters[k] = parameters[k].Trim();
			if (ElvaLin_g611.ElvaLin_g681(parameters[k]))
			{ // only "void"
				// The record carries the type text "struct" with every flag false.
				parameterInfos.Add(new _g3860("struct", "", "", false, false, false, false, "", new _g2374(), ""));
			}
			else
			{
				_g477._g549(ref parameters[k], !isPrescan, true);

				bool isString = false;
				bool isArray = false;

				// A function pointer parameter is converted by calling ConvertMethodHeader on the
				// parameter text itself. A delegate type named after the pointer is declared and
				// registered, and the parameter is rewritten to use it. Example: pointer name cb
				// gives "cbDelegate cb".
				if (ElvaLin_g611._g627(parameters[k], true, out string convertedParameter))
				{
					if (convertedParameter.Length > 0)
					{
						parameters[k] = convertedParameter;
					}

					_g477.ElvaLin_g556(ref parameters[k], lines, ref scanIndex, false, true, false, _g1138._g1174);

					string pointerName = ElvaLin_g611._g674(parameters[k]);

					ConvertMethodHeader(ref parameters[k], lines, ref lineIndex, ref scanIndex, output, pointerName, out _, defaultValues, className, baseClasses, false, false, "", out _, false, null, access, isPrescan, _g610.FunctionPointer, context, out _, out _, "");

					int openParenIdx = parameters[k].IndexOf('(');
					if (openParenIdx > -1)
					{
						if (output != null)
						{
							// The private delegate declaration is written to output only if it has
							// not been recorded yet through _g3922, then recorded through _g3923.
							string delegateDeclaration = _g1138._g1174 + " " + parameters[k].Insert(openParenIdx, "Delegate") + ";";
							if (context != null)
							{
								if (_g3910.ElvaLin_g3911._g2799 == 0 || !_g3910.ElvaLin_g3911._g3922(delegateDeclaration))
								{
									_g3910.ElvaLin_g3911._g3923(delegateDeclaration);
									output.Append("\r\n" + ElvaLin_g3026._g3044(line) + delegateDeclaration + "\r\n");
								}
							}
						}

						string delegateName = pointerName + "Delegate";

						string currentClassName = _g3910.ElvaLin_g3911.ElvaLin_g2816;
						string qualifiedDelegateName;
						if (currentClassName.Length > 0)
						{
							qualifiedDelegateName = currentClassName + "." + delegateName;
						}
						else
						{
							qualifiedDelegateName = delegateName;
						}

						// The delegate type is registered under its bare name and, inside a class,
						// under a class-qualified name.
						_g4017.ElvaLin_g3911._g985(delegateName, qualifiedDelegateName, _g609.FunctionPointerType, (List<ElvaLin_g356>)null);

						parameters[k] = delegateName + " " + pointerName;
					}
				}

				// An attribute group in brackets at the start of the parameter is moved into
				// attributes[k].
				if (_g2994.ElvaLin_g2996(parameters[k], '['))
				{
					int closeBracketIdx = _g172._g180(parameters[k], 0);
					if (closeBracketIdx > -1)
					{
						attributes[k] = parameters[k].Substring(0, closeBracketIdx + 1);
						parameters[k] = parameters[k].Substring(closeBracketIdx + 1).TrimStart();
					}
				}

				parameters[k] = ElvaLin_g3026._g3069(parameters[k], "volatile ", "", false, true);

				bool hasConst = ElvaLin_g3026._g3073(parameters[k], _g1138.ElvaLin_g1146, 0, true) > -1;
				// A const pointer needs "*const" in the compact text and exactly one "const" in
				// the parameter.
				bool isConstPointer = hasConst && _g2994._g2995(parameters[k]).IndexOf("*const") > -1 && ElvaLin_g3026._g3085(parameters[k], "const") == 1;

				if (hasConst)
				{
					_g477._g528(ref parameters[k]);
				}

				bool isReferenceToNonConst = false;
				// An rvalue reference is reported and recorded with its first token as the type;
				// the rest of the conversion is skipped for it.
				if (_g2994._g3003(parameters[k], "&&") > -1)
				{
					if (!isPrescan)
					{
						_g2594._g2617(_g365.RValueReference);
					}
					parameterInfos.Add(new _g3860(_g2414._g2424(parameters[k], 0), "", "", isRefParameter, hasAmpersand, isString, isTemplate, templateText, new _g2374(), ""));
				}
				else
				{
					int ampersandIdx = parameters[k].IndexOf('&');
					hasAmpersand = ampersandIdx > -1;
					if (hasAmpersand)
					{
						if (!hasConst)
						{
							isReferenceToNonConst = true;
							isRefParameter = true;
						}
						parameters[k] = ElvaLin_g3026._g3068(parameters[k], " & ", " ", false, false, true);
						parameters[k] = ElvaLin_g3026._g3068(parameters[k], "&", "", false, false, true);
						// Removing the '&' can glue two words together; a space is put back.
						// Example: "int&x" gives "intx" and then "int x".
						if (ampersandIdx < parameters[k].Length && parameters[k][ampersandIdx] != ' ' && parameters[k][ampersandIdx - 1] != ' ' && parameters[k][ampersandIdx - 1] != '*')
						{
							parameters[k] = parameters[k].Insert(ampersandIdx, " ");
						}
						ElvaLin_g3026._g3075(ref parameters[k]);
					}

					string withoutModifiers = parameters[k];
					_g477._g540(ref withoutModifiers);
					if (withoutModifiers != parameters[k])
					{
						parameters[k] = withoutModifiers;
					}

					// In declarations and function pointer types, a parameter with only a type
					// gets a generated name.
					if (isDeclarationOnly || functionType == _g610.FunctionPointer)
					{
						string typeOnly = parameters[k].TrimStart().TrimEnd(new char[] { '*', '&', ' ' });
						if (typeOnly.IndexOf(' ') == -1 || _g2994._g2997(typeOnly, '>'))
						{
							if (typeOnly != "...")
							{
								unnamedCount++;
								parameters[k] = parameters[k].TrimEnd() + " UnnamedParameter" + (unnamedCount == 1 ? "" : unnamedCount.ToString());
							}
						}
					}

					// The default value is moved out of the parameter text into defaultValues.
					int equalsIdx = ElvaLin_g3026._g3072(parameters[k], '=', 0);
					bool hasDefaultValue;
					string initializer;
					if (equalsIdx > -1)
					{
						string defaultValue = parameters[k].Substring(equalsIdx + 1).Trim();
						defaultValues.Add(defaultValue);
						parameters[k] = parameters[k].Substring(0, equalsIdx).Trim();

						hasDefaultValue = true;
						initializer = defaultValue;
					}
					else if (parameters[k].Trim() == "..." && defaultValues.Count > 0)
					{
						// A "..." after defaulted parameters adds an empty default, so
						// defaultValues stays aligned with the trailing parameters.
						defaultValues.Add("");
						hasDefaultValue = true;
						initializer = "";
					}
					else
					{
						hasDefaultValue = false;
						initializer = "";
					}

					string arrayBrackets = "";

					// The variadic marker becomes a params object array. hasParamArray is a ref
					// flag, and once set it also skips the pointer and array step for every later
					// parameter.
					if (parameters[k] == "...")
					{
						hasParamArray = true;
						parameters[k] = "params object[] LegacyParamArray";
					}

					// With a star present, the type name is the parameter text with trailing '*',
					// '&' and spaces trimmed; otherwise it is the first token.
					string typeName;
					if (_g2994._g2997(parameters[k], '*'))
					{
						typeName = parameters[k].TrimEnd(new char[] { '*', '&', ' ' });
					}
					else
					{
						typeName = _g2414._g2424(parameters[k], 0);
					}

					bool isValueType = ElvaLin_g611._g679(typeName);

					if (!hasParamArray)
					{
						// A double pointer's pointer part is rewritten by _g657. Value types other
						// than ElvaLin_g661 types get a note.
						int doubleStarIdx = _g2994._g3003(parameters[k], "**");
						if (doubleStarIdx > -1)
						{
							string pointerPart = parameters[k].Substring(doubleStarIdx);
							pointerPart = ElvaLin_g611._g657(pointerPart, typeName);
							parameters[k] = parameters[k].Substring(0, doubleStarIdx).TrimEnd() + " " + pointerPart;

							if (isValueType && !ElvaLin_g611.ElvaLin_g661(typeName))
							{
								_g2594._g2617(_g365.NoEquivalentToPointersToValueTypes);
							}
						}

						if (_g2994._g2997(parameters[k], ']'))
						{
							int openBracketIdx = parameters[k].IndexOf('[');
							if (openBracketIdx > -1)
							{
								string left = parameters[k].Substring(0, openBracketIdx).TrimEnd();
								// Example: "int[10]" becomes "int UnnamedParameter[10]".
								if (left.TrimEnd(new char[] { '*', ' ' }) == _g2414._g2424(parameters[k], 0))
								{ // unnamed array parameter: int[]
									int closeIdx = parameters[k].LastIndexOf(']');
									string brackets = parameters[k].Substring(openBracketIdx, 1 + closeIdx - openBracketIdx);
									unnamedCount++;
									parameters[k] = left + " UnnamedParameter" + (unnamedCount == 1 ? "" : unnamedCount.ToString()) + brackets;
								}
							}
						}

						// Array parameters have their brackets split into arrayBrackets, and the
						// star spacing is normalized before the star count is read.
						if (_g2994._g2997(parameters[k], ']'))
						{
							isArray = true;
							_g477._g555(ref parameters[k], out _, out arrayBrackets);

							parameters[k] = parameters[k].Replace(" *", " * ");
							parameters[k] = parameters[k].Replace(" * *", " **");

							// With option _g852, _g659 arrays become string types. One dimension
							// without a pointer gives a plain string, and each further "][" adds
							// one dimension.
							if (Options.ElvaLin_g841._g852 && ElvaLin_g3026._g3073(parameters[k], ElvaLin_g611._g659, 0, true) > -1)
							{
								if (parameters[k].IndexOf('*') > -1)
								{
									parameters[k] = ElvaLin_g3026._g3069(parameters[k], ElvaLin_g611._g659, "string" + arrayBrackets, false, true);
								}
								else if (_g2994._g3003(arrayBrackets, "][") > -1)
								{
									int dim = 1 + ElvaLin_g3026._g3085(arrayBrackets, "][");
									if (dim == 2)
									{
										parameters[k] = ElvaLin_g3026._g3069(parameters[k], ElvaLin_g611._g659, "string[]", false, true);
									}
									else
									{
										parameters[k] = ElvaLin_g3026._g3069(parameters[k], ElvaLin_g611._g659, "string[" + ElvaLin_g3026.ElvaLin_g3096(dim - 2, "][") + "]", false, true);
									}
								}
								else
								{
									parameters[k] = ElvaLin_g3026._g3069(parameters[k], ElvaLin_g611._g659, "string", false, true);
									isString = true;
								}
								typeName = "string";
							}
							else
							{
								// A ')' at the end marks a pointer to a function with array
								// brackets. A "(*" form adds one more "[]", and the wrapping
								// parentheses are removed.
								if (_g2994._g2997(parameters[k], ')'))
								{
									int openIdx = _g172._g185(parameters[k], parameters[k].Length - 1);
									if (openIdx > -1)
									{ // pointer to delegate
										isRefParameter = false;

										if (parameters[k].Contains("(*"))
										{
											arrayBrackets = "[]" + arrayBrackets;
										}

										parameters[k] = parameters[k].Replace("(*", "(* ");
										parameters[k] = parameters[k].Replace("(&", "(& ");
										parameters[k] = parameters[k].Remove(parameters[k].Length - 1, 1);
										parameters[k] = parameters[k].Remove(openIdx, 1);
									}
								}
								else if (_g2994._g3003(arrayBrackets, "][") == -1)
								{ // single dimensional
									// In a one-dimensional array, each star beyond the first adds
									// a "[]". Example: "int** a[]" gives "[][]".
									int starCount = ElvaLin_g3026.ElvaLin_g3086(parameters[k], '*');
									if (starCount > 1)
									{
										arrayBrackets += ElvaLin_g3026.ElvaLin_g3096(starCount - 1, "[]");
									}
									if (starCount > 0 & isValueType)
									{
										_g2594._g2617(_g365.NoEquivalentToPointersToValueTypes);
									}
								}

								// The brackets go before the trailing name, then stars are removed
								// and spacing collapsed. Example: "int a[]" becomes "int[] a".
								string trailingName = _g2414._g2420(parameters[k], -1);
								if (trailingName.Length == 0)
								{
									parameters[k] += arrayBrackets;
								}
								else
								{
									parameters[k] = parameters[k].Insert(parameters[k].Length - trailingName.Length, arrayBrackets + " ");
								}
								parameters[k] = parameters[k].Replace("*", "");
								parameters[k] = parameters[k].Replace("  [", "[");
								parameters[k] = parameters[k].Replace(" [", "[");
								ElvaLin_g3026._g3075(ref parameters[k]);
							}
						}
					}

					string templateArguments = "";

					// Stars and ampersands are removed from template arguments. Example:
					// "vector<int*> v" becomes "vector<int> v".
					int openAngleIdx = parameters[k].IndexOf('<');
					if (openAngleIdx > -1)
					{
						int closeAngleIdx = _g172._g202(parameters[k], openAngleIdx);
						if (closeAngleIdx > -1)
						{
							string originalArguments = parameters[k].Substring(openAngleIdx, 1 + closeAngleIdx - openAngleIdx);

							templateArguments = originalArguments;
							templateArguments = templateArguments.Replace("*", "");
							templateArguments = templateArguments.Replace("&", "");

							parameters[k] = parameters[k].Replace(originalArguments, templateArguments);
							_g477._g574(ref parameters[k], out isTemplate, out templateText, ref typeName, templateArguments);
						}
					}

					string parameterName;

					if (parameters[k].TrimEnd(new char[] { '*', '&', ' ' }) == typeName + templateArguments)
					{ // no parameter name
						if (isDeclarationOnly)
						{
							parameterName = "";
						}
						else
						{
							unnamedCount++;
							parameterName = "UnnamedParameter" + (unnamedCount == 1 ? "" : unnamedCount.ToString());
							parameters[k] = parameters[k] + " " + parameterName;
						}
					}
					else
					{
						// Otherwise the name is the last token of the parameter text.
						parameterName = _g2414._g2420(parameters[k], -1);
					}

					if (parameterName.Length != 0 || isDeclarationOnly)
					{
						if (typeName.Length != 0)
						{
							_g609 baseType = _g4017.ElvaLin_g3911._g989(typeName);
							bool isContainer = _g3455._g3529(typeName);

							int starIdx = parameters[k].IndexOf('*');
							// A star inside template brackets does not make the parameter a
							// pointer.
							bool isPointerToValue = starIdx > -1 && !_g172.ElvaLin_g191(parameters[k], starIdx, _g170.Angle);

							if (isPointerToValue)
							{
								_g477._g542(ref parameters[k], starIdx);
							}

							// The check searches the lines after lineIndex for "name =" or
							// "name=". It does not apply to containers, pointers or types accepted
							// by TorbeLio._g3412.
							if (isReferenceToNonConst & isRefParameter && !isContainer && !isPointerToValue && !TorbeLio._g3412(typeName) && !_g1087._g1094(lines, new string[] { parameterName + " =", parameterName + "=" }, lineIndex + 1, false, true, out int unusedLineIdx, false))
							{ // never assigned in the body, so no 'ref' needed
								isRefParameter = false;
							}

							if (isPointerToValue)
							{
								// A nameless pointer in a declaration loses its stars. A non-const
								// container pointer is then passed by ref.
								if (isDeclarationOnly && parameterName.Length == 0)
								{
									parameters[k] = parameters[k].TrimEnd(new char[] { '*', ' ' });

									if (!hasConst & isContainer)
									{
										isRefParameter = true;
									}
								}
								else
								{
									string originalParameter = parameters[k];
									// When _g930 rewrites the pointer, the parameter may become a
									// string, an array, or a ref. Detected pointer arithmetic
									// restores the original text and reports a note.
									if (ElvaLin_g926._g930(ref parameters[k], parameterName))
									{
										if (Options.ElvaLin_g841._g854 && ElvaLin_g3026._g3073(parameters[k], ElvaLin_g611._g659, 0, true) > -1)
										{
											parameters[k] = ElvaLin_g3026._g3069(parameters[k], ElvaLin_g611._g659, "string", false, true);
											isString = true;
										}

										// ElvaLin_g611._g665 decides from the body whether the
										// pointer is used as an array; "[] " is then inserted
										// before the name.
										if (!isString && parameters[k].IndexOf('[') == -1 && ElvaLin_g611._g665(parameterName, lines, lineIndex, typeName, "", false, out int unusedArgumentCount))
										{
											isPointerToValue = false;
											isArray = true;
											string nameText = _g2414._g2420(parameters[k], -1);
											parameters[k] = parameters[k].Insert(parameters[k].Length - nameText.Length - 1, "[] ");
											parameters[k] = parameters[k].Replace("  [", "[");
											parameters[k] = parameters[k].Replace(" [", "[");
											arrayBrackets = "[]";
											ElvaLin_g3026._g3075(ref parameters[k]);
										}
										else if (ElvaLin_g611.ElvaLin_g666(parameterName, lines, lineIndex + 1, false))
										{ // variable gets pointer arithmetic done to it
											isPointerToValue = false;
											isString = false;
											parameters[k] = originalParameter;
											_g2594._g2617(_g365.PointerArithmeticDetectedOnParameter, parameterName);
										}
										else if (!hasConst)
										{
											if (isContainer || TorbeLio._g3412(typeName))
											{
												isRefParameter = true;
											}
										}
									}
								}
							}

							// The latest default value belongs to this parameter. Outside the
							// prescan, and when the parameter is not an array, it is converted for
							// the parameter's type.
							if (hasDefaultValue && defaultValues != null)
							{
								string defaultText = defaultValues[defaultValues.Count - 1];
								if (!isPrescan && arrayBrackets.Length == 0)
								{
									_g379._g387(ref defaultText, false, context._g3884, "");

									_g477._g522(ref defaultText, true);

									ElvaLin_g3901 valueConverter = new ElvaLin_g3901(typeName, templateArguments, arrayBrackets, isPointerToValue);
									valueConverter._g3907(ref defaultText, false);

									defaultValues[defaultValues.Count - 1] = defaultText;
								}

								// C# does not allow default values on ref parameters, so
								// hasRefDefaultValue is raised instead of writing " = value".
								if (isRefParameter)
								{
									hasRefDefaultValue = true;
								}
								else
								{
									parameters[k] = parameters[k] + " = " + defaultText;
								}

								// A null default on a type accepted by _g3455._g3520 turns that
								// type into System.Nullable<T>. Example: int with NULL gives
								// "System.Nullable<int>".
								if (templateArguments.Length == 0 && arrayBrackets.Length == 0)
								{
									if (defaultText == _g1138._g1168 || defaultText == "NULL")
									{
										if (_g3455._g3520(typeName))
										{
											templateArguments = "<" + typeName + ">";
											string nullableType = "System.Nullable";

											parameters[k] = ElvaLin_g3026._g3069(parameters[k], typeName, nullableType + templateArguments, false, true);
											typeName = nullableType;
										}
									}
								}
							}

							// With option _g3810, const parameters, including const pointers but
							// not other pointers, get the "in" modifier.
							if (Options._g3808._g3810 && !isPrescan && !isArray && !isString)
							{
								if (isConstPointer)
								{
									parameters[k] = "in " + parameters[k];
								}
								else if (hasConst && !isPointerToValue)
								{
									parameters[k] = "in " + parameters[k];
								}
							}

							// Real parameters are registered as variables, at scope 0, or at the
							// lambda's depth for lambdas. A non-empty _g3938 on the returned
							// record replaces the parameter's name.
							if (!isDeclarationOnly && !isPrescan && functionType != _g610.FunctionPointer)
							{
								_g3958 typeInfo = _g4017.ElvaLin_g3911._g4027(parameterName, typeName, isLambda ? scopeDepth : 0, isPointerToValue, hasAmpersand, baseType, isString, isArray ? arrayBrackets : "", templateArguments, false, false);
								if (typeInfo != null && typeInfo._g3938.Length > 0)
								{
									parameters[k] = ElvaLin_g3026._g3069(parameters[k], parameterName, typeInfo._g3938, false, true);
								}
							}
						}
					}

					_g2374 qualifier = new _g2374(typeName, templateArguments);

					parameterInfos.Add(new _g3860(typeName, templateArguments, arrayBrackets, isRefParameter, hasAmpersand, isString, isTemplate, templateText, qualifier, initializer));
				}
			}
		}

		// Read before joining, because the joined text is stored on the function pointer entry.
		bool hasFunctionPointerEntry = functionType == _g610.FunctionPointer && functionPointers != null && functionPointers.ContainsKey(methodName);
		string result = "";

		for (int k = 0; k < parameters.Length; k++)
		{
			if (k > 0)
			{
				result += ", ";
			}

			// Lambda parameters drop a leading _g1140 keyword.
			if (isLambda && _g2994._g2998(parameters[k], _g1138._g1140 + " "))
			{
				parameters[k] = parameters[k].Substring(_g1138._g1140.Length + " ".Length);
			}

			// The _g1178 modifier comes from record k, which is why there must be exactly one
			// record per parameter.
			result = result + attributes[k] + (parameterInfos[k]._g2765 ? _g1138._g1178 + " " : "") + parameters[k];
		}

		if (hasFunctionPointerEntry)
		{
			functionPointers[methodName]._g912(result);
		}
		return result;
	}

	/// <summary>
	/// Rewrites an indexer operator declaration into C# indexer syntax and wraps the body that
	/// follows in accessor blocks. Interfaces get an accessor stub instead.
	/// </summary>
	public static void ConvertIndexer(ref string line, List<string> lines, int lineIndex, bool isInterface, bool addSetter)
	{
		string indent = ElvaLin_g3026._g3045;

		// Spacing around the _g1170 keyword is normalized first, so the "[]" forms below match.
		line = line.Replace("& " + _g1138._g1170, "&" + _g1138._g1170);
		line = line.Replace(_g1138._g1170 + " [", _g1138._g1170 + "[");
		line = line.Replace(_g1138._g1170 + "[ ", _g1138._g1170 + "[");

		line = ElvaLin_g3026._g3068(line, "&" + _g1138._g1170 + "[]", _g1138.ElvaLin_g1186, false, false, true);
		line = ElvaLin_g3026._g3068(line, _g1138._g1170 + "[]", _g1138.ElvaLin_g1186, false, false, true);

		// The last parenthesis pair becomes square brackets. Example: "(int i)" becomes "[int i]".
		int closeParenIdx = line.LastIndexOf(')');
		int openParenIdx = _g172._g185(line, closeParenIdx);
		if (closeParenIdx > -1 && openParenIdx > -1)
		{
			line = ElvaLin_g3026._g3067(line, openParenIdx, 1, "[");
			line = ElvaLin_g3026._g3067(line, closeParenIdx, 1, "]");
		}

		if (isInterface)
		{
			line = line.TrimEnd(new char[] { ';' }) + "{get; set;}";
			return;
		}

		// Lines after the header are walked with a brace tracker. Lines that begin with
		// _g138._g139 are only indented.
		_g164 braceTracker = new _g164();
		string setterValueTarget = "";

		for (int k = lineIndex + 1; k < lines.Count; k++)
		{
			string text = lines[k];
			if (ElvaLin_g3026._g3050(text, 0, _g138._g139, true, true, true))
			{
				lines[k] = _g3714._g3723 + lines[k];
			}
			else
			{
				_g138._g145(ref text, out string comment);

				// Lines that _g168 treats as braces are handled by depth. The first opening brace
				// at depth 1 gets the _g1160 accessor and its own '{' inserted after it.
				if (braceTracker._g168(text.Trim(), out bool unused))
				{
					if (text.Trim() == "{")
					{
						if (braceTracker._g167 == 1)
						{
							lines.Insert(k + 1, indent + _g1138._g1160);
							lines.Insert(k + 2, indent + "{");
						}
						else
						{
							lines[k] = _g3714._g3723 + lines[k];
						}
					}
					else if (_g1087._g1088(text.Trim()))
					{
						// The closing brace at depth 1 first closes the getter. If addSetter is
						// false the walk stops there; otherwise a setter block follows.
						if (braceTracker._g167 == 1)
						{
							lines.Insert(k, _g3714._g3723 + indent + "}");

							if (!addSetter)
							{
								return;
							}

							lines.Insert(k + 1, _g3714._g3723 + indent + _g1138.ElvaLin_g1181);
							lines.Insert(k + 2, _g3714._g3723 + indent + "{");
							// The setter assigns value to the target of the last body line that
							// starts with _g1138._g1179. Example: "data[i];" as that target gives
							// "data[i] = value;". If no such line exists, an explanatory comment
							// line is inserted.
							if (setterValueTarget.Length > 0)
							{
								lines.Insert(k + 3, _g3714._g3723 + _g3714._g3723 + indent + setterValueTarget + " = value;");
							}
							else
							{
								lines.Insert(k + 3, _g138.ElvaLin_g141 + Options._g242.ElvaLin_g261 + App.ProductName + " cannot determine the 'set' logic for this indexer:");
							}
							lines.Insert(k + 4, _g3714._g3723 + indent + "}");
							return;
						}

						lines[k] = _g3714._g3723 + lines[k];
					}
					else
					{
						lines[k] = _g3714._g3723 + lines[k];
					}
				}
				else
				{
					lines[k] = _g3714._g3723 + lines[k];

					// Body lines are indented one level. The last line starting with _g1179 sets
					// the setter target.
					if (ElvaLin_g3026._g3050(lines[k], 0, _g1138._g1179, true, false, true))
					{
						setterValueTarget = lines[k].TrimStart().Substring(_g1138._g1179.Length).Trim().TrimEnd(new char[] { ';', ' ' });
					}
				}
			}
		}
	}

	/// <summary>
	/// Converts a getter with no arguments or a setter with exactly one argument. The body is
	/// wrapped through ConvertAccessorBody, the header is truncated after the accessor keyword, and
	/// _g1002 receives the property name, type and body end.
	/// </summary>
	public static void ConvertPropertyAccessor(ref string line, string accessorKeyword, string propertyName, List<string> lines, int lineIndex, string ownerName, string modifiers, StringBuilder output)
	{
		if (_g2994._g2998(accessorKeyword, ElvaLin_g611._g639))
		{
			if (ElvaLin_g611.ElvaLin_g671(line).Length == 0)
			{ // no arguments
				int bodyStartIdx = lineIndex + 1;
				ConvertAccessorBody(lines, false, "", bodyStartIdx, out int bodyEndIdx);

				int keywordIdx = _g2994._g3003(line, accessorKeyword);
				// The property type is the text before the accessor keyword, without array
				// brackets.
				string declaredType = _g3195._g3259(line, keywordIdx, _g3193.None).Trim();

				string typeOnly;
				int bracketIdx = declaredType.IndexOf('[');
				if (bracketIdx > -1)
				{ // exclude array brackets
					typeOnly = declaredType.Substring(0, bracketIdx);
				}
				else
				{
					typeOnly = declaredType;
				}

				line = line.Substring(0, keywordIdx + accessorKeyword.Length);
				_g1002.ElvaLin_g1006(lines, propertyName, typeOnly, bodyEndIdx, ownerName, modifiers, output);
			}
		}
		else if (_g2994._g2998(accessorKeyword, ElvaLin_g611._g640))
		{
			string[] arguments = ElvaLin_g611.ElvaLin_g671(line);
			// The setter's single argument replaces _g1138._g1195 in the header. Its name is used
			// for the value rewrite only when ElvaLin_g656 yields exactly one entry.
			if (arguments.Length == 1)
			{
				int bodyStartIdx = lineIndex + 1;
				string[] typeAndName = ElvaLin_g611.ElvaLin_g656(line);
				string valueName = "";
				if (typeAndName.Length == 1)
				{
					valueName = typeAndName[0];
				}

				ConvertAccessorBody(lines, true, valueName, bodyStartIdx, out int bodyEndIdx);

				line = ElvaLin_g3026._g3068(line, _g1138._g1195, arguments[0], false, false, true);
				int keywordIdx = _g2994._g3003(line, accessorKeyword);
				line = line.Substring(0, keywordIdx + accessorKeyword.Length);
				_g1002._g1007(lines, propertyName, arguments[0], bodyEndIdx, ownerName, modifiers, output);
			}
		}
	}

	/// <summary>
	/// Wraps an accessor body in an inner accessor block and stores the index of the body's closing
	/// brace in endIdx. endIdx stays -1 if the body never closes.
	/// </summary>
	private static void ConvertAccessorBody(List<string> lines, bool isSetter, string valueName, int startIdx, out int endIdx)
	{
		// depth counts braces from the start line. The '{' inserted at k + 2 is itself counted on
		// the next iteration, so the body runs at depth 2 or more, and the body's own closing
		// brace brings depth back to 1.
		int depth = 0;
		endIdx = -1;
		for (int k = startIdx; k < lines.Count; k++)
		{
			string text = lines[k];
			if (ElvaLin_g3026._g3050(text, 0, _g138._g139, true, true, true))
			{
				lines[k] = _g3714._g3723 + lines[k];
			}
			else
			{
				_g138._g145(ref text, out string comment);

				string indent = ElvaLin_g3026._g3045;

				if (text.Trim() == "{")
				{
					depth++;
					// Only the outer body brace gets the accessor keyword line and the inner '{'
					// after it.
					if (depth == 1)
					{
						if (isSetter)
						{
							lines.Insert(k + 1, indent + _g1138.ElvaLin_g1181);
						}
						else
						{
							lines.Insert(k + 1, indent + _g1138._g1160);
						}
						lines.Insert(k + 2, indent + "{");
					}
					else
					{
						lines[k] = _g3714._g3723 + lines[k];
					}
				}
				else if (_g1087._g1088(text.Trim()))
				{
					// Reaching depth 1 means the outer body is closing; the inner block's '}' is
					// inserted before it and the method returns.
					depth--;
					if (depth == 1)
					{
						endIdx = k;
						lines.Insert(k, _g3714._g3723 + indent + "}");
						return;
					}
					lines[k] = _g3714._g3723 + lines[k];
				}
				else
				{
					lines[k] = _g3714._g3723 + lines[k];

					// In a setter, the value parameter's name is replaced by _g1138._g1192 on each
					// plain body line.
					if (isSetter)
					{
						string left = lines[k];
						left = ElvaLin_g3026._g3068(left, valueName, _g1138._g1192, true, false, true);
						lines[k] = left;
					}
				}
			}
		}
	}

	public static void ConvertPreprocessorDirective(ref string line)
	{
		if (ElvaLin_g3026._g3050(line, 0, "#pragma ", true, true, true))
		{
			if (ElvaLin_g3026._g3050(line, 0, "#pragma region", true, true, true))
			{
				line = ElvaLin_g3026._g3068(line, "#pragma region", "#region", false, false, true);
				return;
			}

			if (ElvaLin_g3026._g3050(line, 0, "#pragma endregion", true, true, true))
			{
				line = ElvaLin_g3026._g3068(line, "#pragma endregion", "#endregion", false, false, true);
				return;
			}

			_g2594._g2617(_g365.PragmaDirective);
			line = _g138.ElvaLin_g141 + line;
			return;
		}

		if (ElvaLin_g3026._g3050(line, 0, "#using ", true, true, true))
		{
			_g2594._g2617(_g365.UsingDirective);
			line = _g138.ElvaLin_g141 + line;
			return;
		}

		// "#else if" is treated as "#elif" before the directive checks below.
		line = ElvaLin_g3026._g3068(line, "#else if", "#elif", true, false, true);

		int definedIdx;
		// Each defined keyword is removed along with its parentheses. The ')' is removed before
		// the '(' so that openParenIdx stays valid. Example: "#if defined(X)" becomes "#if X".
		while ((definedIdx = ElvaLin_g3026._g3073(line, "defined", 0, true)) > -1)
		{
			if (App._g83)
			{
				return;
			}

			if (ElvaLin_g3026._g3088(line, definedIdx + "defined".Length) == '(')
			{
				int openParenIdx = line.IndexOf('(', definedIdx);
				if (openParenIdx > -1)
				{
					int closeParenIdx = _g172._g180(line, openParenIdx);
					if (closeParenIdx > -1)
					{
						line = line.Remove(closeParenIdx, 1);
						line = line.Remove(openParenIdx, 1);
					}
				}
			}
			line = line.Remove(definedIdx, "defined".Length);
		}

		ElvaLin_g3026._g3075(ref line);

		// "#ifndef X" becomes "#if ! X", and "#elifndef" works the same way.
		line = ElvaLin_g3026._g3068(line, "#ifdef ", "#if ", true, false, true);
		line = ElvaLin_g3026._g3068(line, "#ifndef", "#if !", true, false, true);
		line = ElvaLin_g3026._g3068(line, "#elifdef ", "#elif ", true, false, true);
		line = ElvaLin_g3026._g3068(line, "#elifndef", "#elif !", true, false, true);

		// The whole condition "0" becomes "false" for #if and #elif.
		if (ElvaLin_g3026._g3050(line, 0, "#if", true, true, true) || ElvaLin_g3026._g3050(line, 0, "#elif", true, true, true))
		{
			if (line.Trim() == "#if 0")
			{
				line = ElvaLin_g3026._g3068(line, "#if 0", "#if false", false, false, true);
			}
			else if (line.Trim() == "#elif 0")
			{
				line = ElvaLin_g3026._g3068(line, "#elif 0", "#elif false", false, false, true);
			}

			// Any ==, !=, '<' or '>' in the condition is only reported; the text is kept.
			if (_g2994._g3003(line, "==") > -1 || _g2994._g3003(line, "!=") > -1 || line.IndexOf('>') > -1 || line.IndexOf('<') > -1)
			{
				_g2594._g2617(_g365.SettingOrComparingDefineConstants);
			}
		}
	}

	/// <summary>
	/// Turns each dynamic_cast&lt;T&gt;(x) into "x as T". A comparison of that result with _g1168
	/// or 0 then becomes a type test. Example: "dynamic_cast&lt;Dog*&gt;(a) != 0" becomes "a is
	/// Dog", and "== 0" becomes "!(a is Dog)".
	/// </summary>
	public static void ConvertDynamicCasts(ref string line)
	{
		int castIdx = -1;
		// The search resumes one past the last cast; that cast's text has already been replaced,
		// so it is not found again.
		while ((castIdx = ElvaLin_g3026._g3072(line, "dynamic_cast", castIdx + 1, false, true)) > -1)
		{
			if (App._g83)
			{
				return;
			}

			int openAngleIdx = line.IndexOf('<', castIdx);
			if (openAngleIdx != -1)
			{
				int closeAngleIdx = _g172._g202(line, openAngleIdx);
				if (closeAngleIdx != -1)
				{
					// The target type is the text between the angle brackets; a '*' marks a
					// pointer cast, and trailing stars and spaces are trimmed.
					string targetType = _g172._g178(line, openAngleIdx, closeAngleIdx);
					bool isPointerCast = _g2994._g2997(targetType, '*');
					targetType = targetType.TrimEnd(new char[] { ' ', '*' });

					int openParenIdx = line.IndexOf('(', closeAngleIdx);
					if (openParenIdx != -1)
					{
						int closeParenIdx = _g172._g180(line, openParenIdx);
						if (closeParenIdx != -1)
						{
							// When App._g17 is set, the target type is passed to _g130._g133.
							if (App._g17)
							{
								_g130._g133(targetType);
							}

							string operand = _g172._g178(line, openParenIdx, closeParenIdx);
							// For pointer casts, a leading address-of '&' and spaces on the
							// operand are dropped. Example: "&obj" becomes "obj".
							if (isPointerCast)
							{
								operand = operand.TrimStart(new char[] { '&', ' ' });
							}

							// Everything from "dynamic_cast" through the operand's closing
							// parenthesis is replaced.
							line = ElvaLin_g3026._g3067(line, castIdx, closeParenIdx - castIdx + 1, operand + " as " + targetType);
							line = ElvaLin_g3026._g3068(line, " !=" + _g1138._g1168, " != " + _g1138._g1168, true, false, true);
							line = ElvaLin_g3026._g3068(line, "!=" + _g1138._g1168, " != " + _g1138._g1168, true, false, true);
							// The spacing around "!=" and "==" before _g1168 is normalized first,
							// so the exact-text comparison patterns that follow can match.
							line = ElvaLin_g3026._g3068(line, operand + " as " + targetType + " != " + _g1138._g1168, operand + " is " + targetType, false, false, true);
							line = ElvaLin_g3026._g3068(line, operand + " as " + targetType + " != 0", operand + " is " + targetType, false, false, true);
							line = ElvaLin_g3026._g3068(line, " ==" + _g1138._g1168, " == " + _g1138._g1168, true, false, true);
							line = ElvaLin_g3026._g3068(line, "==" + _g1138._g1168, " == " + _g1138._g1168, true, false, true);
							line = ElvaLin_g3026._g3068(line, operand + " as " + targetType + " == " + _g1138._g1168, "!(" + operand + " is " + targetType + ")", false, false, true);
							line = ElvaLin_g3026._g3068(line, operand + " as " + targetType + " == 0", "!(" + operand + " is " + targetType + ")", false, false, true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Two conversions in fixed order: _g477._g492 for static_cast text, then _g477.ElvaLin_g491.
	/// </summary>
	public static void ConvertStaticCasts(ref string line)
	{
		_g477._g492(ref line, "static_cast");
		_g477.ElvaLin_g491(ref line);
	}

	/// <summary>
	/// Converts a for-loop header. A range-based loop, optionally with an init statement, becomes
	/// foreach. Loops that ElvaLin_g611.ElvaLin_g701 handles are returned through its outs. A
	/// classic loop has its declarations registered and is rebuilt when auto or another rewrite is
	/// needed.
	/// </summary>
	public static void ConvertForLoopHeader(ref string line, List<string> lines, int lineIndex, ref int scanIndex, StringBuilder output, _g3864.ElvaLin_g3866 context, out string loopVariable, out bool handledByLibrary, out string libraryResult)
	{
		loopVariable = "";
		handledByLibrary = false;
		libraryResult = "";

		// The header is the text inside the first parenthesis pair; an empty header leaves the
		// line unchanged.
		int openParenIdx = line.IndexOf('(');
		string header = _g172._g178(line, openParenIdx);
		if (header.Length == 0)
		{
			return;
		}

		if (_g2994._g2998(header, "const "))
		{
			header = header.Substring("const ".Length);
		}

		string[] clauses = ElvaLin_g3026.ElvaLin_g3071(header, ';', false);

		// A C++ range-for with an init statement: the statement is converted and written to output
		// on its own line before the loop.
		if (clauses.Length == 2)
		{ // range-based for with an init statement
			string initStatement = clauses[0].Trim() + ";";
			header = clauses[1].Trim();
			clauses = ElvaLin_g3026.ElvaLin_g3071(header, ';', false);
			initStatement = _g3864._g3889(initStatement, true, context, false);
			output.Append("\r\n" + ElvaLin_g3026._g3044(line) + initStatement);
		}

		if (clauses.Length == 1)
		{
			int colonIdx = -1;
			// Finds the range ':' and skips each "::" pair. Example: "std::string s : v" skips the
			// colon pair at 3 and 4 and stops at the separator.
			while (true)
			{
				colonIdx = header.IndexOf(':', colonIdx + 1);
				if (colonIdx == header.Length || header[colonIdx + 1] != ':')
				{
					break;
				}
				colonIdx++;
			}

			if (colonIdx > -1)
			{
				string declaration = header.Substring(0, colonIdx).Trim();
				// '&' becomes a space, so "auto& x" and "const T& x" declare plain loop variables.
				declaration = declaration.Replace("&", " ");
				ElvaLin_g3026._g3075(ref declaration);

				bool isAuto = ElvaLin_g3026._g3050(declaration, 0, "auto", false, false, true);
				string range = header.Substring(colonIdx + 1).Trim();
				string firstElement = "";
				string loopDeclaration;

				// With auto, a brace list range is typed from its first element and wrapped as a
				// list. Example: "{1, 2}" with element type int becomes "new List<int>() {1, 2}".
				if (_g2994.ElvaLin_g2996(range, '{'))
				{
					if (isAuto)
					{
						string elements = _g172._g178(range, 0);
						if (elements.Length > 0)
						{
							firstElement = ElvaLin_g3026.ElvaLin_g3071(elements, ',', false)[0].Trim();

							string elementType;
							string elementTemplateArguments;
							string elementArraySize;
							ElvaLin_g611._g689(firstElement, out elementType, out elementTemplateArguments, out elementArraySize);
							if (elementType.Length > 0)
							{
								string fullElementType = elementType + elementTemplateArguments + elementArraySize;
								range = "new List<" + fullElementType + ">() " + range;
							}
						}
					}
				}

				if (isAuto)
				{
					if (firstElement.Length > 0)
					{
						loopDeclaration = declaration + " = " + firstElement + ";";
					}
					else
					{
						loopDeclaration = declaration + " = " + range + "[0];";
					}
				}
				else
				{
					loopDeclaration = declaration + ";";
				}

				// Structured bindings starting with "auto[" or "auto [" are not converted as
				// declarations.
				if (!isAuto || !_g2994._g2998(loopDeclaration, "auto[") && !_g2994._g2998(loopDeclaration, "auto ["))
				{
					ConvertSimpleDeclaration(ref loopDeclaration, lines, lineIndex, ref scanIndex, false, context._g3868.Count, out loopVariable);
				}

				if (isAuto)
				{
					int eqIdx = loopDeclaration.LastIndexOf('=');
					loopDeclaration = loopDeclaration.Substring(0, eqIdx).TrimEnd();
				}
				else
				{
					loopDeclaration = loopDeclaration.TrimEnd(new char[] { ';' });
				}

				// The result replaces the whole line: "foreach (T x in range)".
				line = ElvaLin_g3026._g3044(line) + "foreach (" + loopDeclaration + " in " + range + ")";
				return;
			}
		}

		// When ElvaLin_g701 reports handling, the line and outs are left as it set them.
		if (ElvaLin_g611.ElvaLin_g701(line, clauses, context._g3868.Count, lines, lineIndex, out handledByLibrary, out libraryResult, out string unusedText))
		{
			return;
		}

		bool needsRewrite = false;
		string initializers = "";
		bool isIncomplete = false;
		bool hasAuto = false;

		// Each comma-separated declarator of the init clause is parsed by _g1064. Later
		// declarators inherit the first declarator's type when one was given.
		if (clauses[0].Trim().Length > 0)
		{
			string[] declarators = ElvaLin_g3026.ElvaLin_g3071(clauses[0], ',', false);
			string firstType = "";
			for (int d = 0; d < declarators.Length; d++)
			{
				string name;
				string type;
				string value;
				bool isPointer;
				bool requiresRewrite;
				_g1050._g1064(declarators[d].Trim(), d == 0, d > 0 && firstType.Length > 0, out name, out type, out value, out isPointer, out requiresRewrite);
				if (name.Length != 0)
				{
					if (requiresRewrite)
					{
						needsRewrite = true;
					}

					// Initializers are rebuilt as "type name = value" joined by ", ". An auto type
					// becomes _g1193. The first declarator lacking a name or value marks the list
					// incomplete and stops the rebuild.
					if (!isIncomplete)
					{
						if (name.Length > 0 && value.Length > 0)
						{
							if (initializers.Length > 0)
							{
								initializers += ", ";
							}

							if (type.Length > 0)
							{
								if (type == _g1138._g1140)
								{
									hasAuto = true;
									initializers = initializers + _g1138._g1193 + " ";
								}
								else
								{
									initializers = initializers + type + " ";
								}
							}

							if (isPointer && declarators[d].IndexOf('*') > -1)
							{
								initializers += "*";
							}

							initializers = initializers + name + " = " + value;
						}
						else
						{
							isIncomplete = true;
						}
					}

					// Stars are removed from a template type's arguments, both in the type and in
					// the line.
					if (_g2994._g2997(type, '>'))
					{
						int openAngleIdx = _g172._g185(type, type.Length - 1);
						if (openAngleIdx > -1)
						{
							string templateContent = _g172._g178(type, openAngleIdx, type.Length - 1);
							templateContent = templateContent.Replace("*", "");
							ElvaLin_g3026._g3075(ref templateContent);
							string cleanedType = type.Substring(0, openAngleIdx) + "<" + templateContent + ">";
							if (cleanedType != type)
							{
								line = line.Replace(type, cleanedType);
								type = cleanedType;
							}
						}
					}

					if (d == 0 && type.Length > 0)
					{
						firstType = type;
					}

					// The loop variable is registered one scope deeper than the current one.
					// begin() forms are normalized, and for auto iterators the element type is
					// inferred from the container.
					if (firstType.Length > 0)
					{
						string typeOnly;
						string templateArguments;
						string arraySize;
						_g3195.ElvaLin_g3236(firstType, out typeOnly, out templateArguments, out arraySize);

						string container = "";
						// Free-function begin or cbegin calls take the container from their
						// argument, and every begin and end call on it becomes a member call in
						// the line, header and initializers. ".begin()" and ".cbegin()" suffixes
						// give the container directly.
						if (_g2994._g2998(value, "std::begin(") || _g2994._g2998(value, "std::cbegin(") || ElvaLin_g611._g699("begin") && (_g2994._g2998(value, "begin(") || _g2994._g2998(value, "cbegin(")))
						{
							int argOpenIdx = value.IndexOf('(');
							int argCloseIdx = _g172._g180(value, argOpenIdx);
							if (argCloseIdx > -1)
							{
								container = _g172._g178(value, argOpenIdx, argCloseIdx);
								line = ReplaceBeginEndCalls(line, container);
								header = ReplaceBeginEndCalls(header, container);
								if (initializers.Length > 0)
								{
									initializers = ReplaceBeginEndCalls(initializers, container);
								}
							}
						}
						else if (_g2994._g3000(value, ".begin()"))
						{
							container = value.Substring(0, value.Length - ".begin()".Length);
						}
						else if (_g2994._g3000(value, ".cbegin()"))
						{
							container = value.Substring(0, value.Length - ".cbegin()".Length);
						}

						string elementType;
						string elementTemplateArguments;
						string elementArraySize;
						// An auto iterator over a container takes the container's inferred element
						// type; the STLVector element type maps to its own replacement via _g2988.
						if (container.Length > 0 && typeOnly == _g1138._g1140 && _g3455._g3138(container, out elementType, out elementTemplateArguments, out elementArraySize, false, false))
						{
							if (elementType == ElvaLin_g2971._g2987(_g2970.STLVector))
							{
								typeOnly = ElvaLin_g2971._g2988(_g2970.STLVector);
							}
							else
							{
								typeOnly = elementType;
							}
							templateArguments = elementTemplateArguments;
							arraySize = elementArraySize;
						}

						_g4017.ElvaLin_g3911._g4027(name, typeOnly, context._g3868.Count + 1, isPointer, false, _g4017.ElvaLin_g3911._g989(typeOnly), false, arraySize, templateArguments, false, false);
					}
				}
			}
		}

		// The header is rebuilt from the initializers when auto was used, or when a rewrite is
		// needed and the list is complete. Example: "auto i = 0" becomes _g1193 + " i = 0",
		// followed by the original condition and step clauses.
		if (hasAuto || needsRewrite && !isIncomplete)
		{
			if (initializers.Length > 0)
			{
				string[] parts = ElvaLin_g3026.ElvaLin_g3071(header, ';', false);
				line = ElvaLin_g3026._g3044(line) + _g1138._g1158 + " (" + initializers + "; " + parts[1].Trim() + "; " + parts[2].Trim() + ")";
			}
		}
	}

	/// <summary>
	/// Maps begin, cbegin, end and cend calls on the given container, with or without "std::", to
	/// member calls. cbegin maps to ".begin()" and cend to ".end()". Example: "std::end(v)" becomes
	/// "v.end()".
	/// </summary>
	private static string ReplaceBeginEndCalls(string text, string container)
	{
		text = ElvaLin_g3026._g3069(text, "std::begin(" + container + ")", container + ".begin()", false, true);
		text = ElvaLin_g3026._g3069(text, "std::cbegin(" + container + ")", container + ".begin()", false, true);
		text = ElvaLin_g3026._g3069(text, "std::end(" + container + ")", container + ".end()", false, true);
		text = ElvaLin_g3026._g3069(text, "std::cend(" + container + ")", container + ".end()", false, true);
		text = ElvaLin_g3026._g3069(text, "begin(" + container + ")", container + ".begin()", false, true);
		text = ElvaLin_g3026._g3069(text, "cbegin(" + container + ")", container + ".begin()", false, true);
		text = ElvaLin_g3026._g3069(text, "end(" + container + ")", container + ".end()", false, true);
		text = ElvaLin_g3026._g3069(text, "cend(" + container + ")", container + ".end()", false, true);
		return text;
	}

	/// <summary>
	/// Writes one output line per enum member, with a comma after every member except the last on
	/// this line. Attributes go on their own line, values are converted, and names may be renamed.
	/// Empty, "{" and "};" lines leave handled false and write nothing.
	/// </summary>
	public static void ConvertEnumMembers(string line, _g3864.ElvaLin_g3866 context, StringBuilder output, bool appendPrefix, string prefixText, ref string trailingComment, out bool handled)
	{
		handled = false;

		if (line.Trim().Length > 0 && line.Trim() != "{" && line.Trim() != "};")
		{ // not an empty line
			string indent = ElvaLin_g3026._g3044(line);

			if (appendPrefix)
			{
				output.Append("\r\n" + indent + prefixText);
			}

			// An empty entry from a trailing comma is skipped, but the "last member" test still
			// counts it, so the member before it keeps its comma.
			string[] members = ElvaLin_g3026.ElvaLin_g3071(line, ',', false);
			for (int k = 0; k < members.Length; k++)
			{
				string member = members[k].Trim();
				if (member.Length == 0)
				{ // ignore, such as: { Red, Green, Blue, }
					continue;
				}

				string memberAttributes;
				// Leading bracket attributes are split off and written on their own line before
				// the member.
				if (_g2994.ElvaLin_g2996(member, '['))
				{
					ExtractLeadingAttributes(ref member, out memberAttributes);
				}
				else
				{
					memberAttributes = "";
				}

				// A member value first has its static casts converted, then goes through
				// _g379._g387. The member is rewritten only if that changed the value.
				int equalsIdx = member.IndexOf('=');
				if (equalsIdx > -1)
				{
					ConvertStaticCasts(ref member);

					string value = member.Substring(equalsIdx + 1);
					string convertedValue = value;
					_g379._g387(ref convertedValue, false, context._g3884, context._g382);
					if (convertedValue != value)
					{
						member = member.Substring(0, equalsIdx).TrimEnd() + " = " + convertedValue.TrimStart();
					}
				}

				// When _g2427._g2479 supplies a replacement for the member name, it is substituted
				// as a whole word.
				string memberName = _g2414._g2423(member, 0);
				string replacement;
				if (_g2427._g2479(memberName, out replacement))
				{
					member = ElvaLin_g3026._g3069(member, memberName, replacement, false, true);
				}

				if (_g2427._g2462 != ElvaLin_g2426.None)
				{
					_g4017.ElvaLin_g3911._g4034(ref member, "", false, false);
					_g4017.ElvaLin_g3911._g4033(ref member, context._g382);
				}

				if (memberAttributes.Length > 0)
				{
					output.Append("\r\n" + indent + memberAttributes);
				}

				if (k < members.Length - 1)
				{
					output.Append("\r\n" + indent + member + ",");
				}
				else
				{
					output.Append("\r\n" + indent + member);
				}
			}

			// The trailing comment is appended once after the last member and cleared through ref,
			// so the caller does not write it again.
			if (trailingComment.Length > 0)
			{
				output.Append(" " + _g138.ElvaLin_g141 + trailingComment);
				trailingComment = "";
			}

			handled = true;
		}
	}

	/// <summary>
	/// Removes the bracket groups that ElvaLin_g161._g162 finds in the text. Each group's outer
	/// brackets are stripped, the inner text is trimmed and passed to _g477._g510, and the groups
	/// are rewrapped and joined in order.
	/// </summary>
	public static void ExtractLeadingAttributes(ref string text, out string attributes)
	{
		attributes = "";
		List<string> bracketGroups;
		ElvaLin_g161._g162(ref text, out bracketGroups);
		foreach (string group in bracketGroups)
		{
			string inner = group.Substring(1, group.Length - 2).Trim();
			_g477._g510(ref inner);
			attributes = attributes + "[" + inner + "]";
		}
	}

	/// <summary>
	/// Converts a function pointer declaration into a delegate. The declaration is converted as a
	/// header, a delegate type named after the pointer is emitted once and registered, and the
	/// start of the line through the first parenthesis group is replaced with "NameDelegate Name".
	/// </summary>
	public static void ConvertFunctionPointerDeclaration(ref string line, ref string declaration, _g3864.ElvaLin_g3866 context, List<string> lines, int lineIndex, ref int scanIndex, StringBuilder output, string access)
	{
		_g477.ElvaLin_g556(ref declaration, lines, ref scanIndex, false, false, true, access);
		string pointerName = ElvaLin_g611._g674(declaration);

		ConvertMethodHeader(ref declaration, lines, ref lineIndex, ref scanIndex, output, pointerName, out _, new List<string>(), "", null, false, false, "", out _, false, null, access, false, _g610.FunctionPointer, context, out _, out _, "");

		int openParenIdx = declaration.IndexOf('(');
		if (openParenIdx > -1)
		{
			// A space before the '(' is removed, so "Delegate" attaches directly to the pointer
			// name.
			if (declaration[openParenIdx - 1] == ' ')
			{
				declaration = declaration.Remove(openParenIdx - 1, 1);
				openParenIdx--;
			}

			if (output != null)
			{
				// The delegate is written to output only when _g3922 does not already have it
				// recorded.
				string delegateDeclaration = _g1138._g1174 + " " + declaration.Insert(openParenIdx, "Delegate") + ";";
				if (context != null)
				{
					if (_g3910.ElvaLin_g3911._g2799 == 0 || !_g3910.ElvaLin_g3911._g3922(delegateDeclaration))
					{
						_g3910.ElvaLin_g3911._g3923(delegateDeclaration);
						output.Append("\r\n" + ElvaLin_g3026._g3044(line) + delegateDeclaration + "\r\n");
					}
				}
			}

			string delegateName = pointerName + "Delegate";
			string currentClassName = _g3910.ElvaLin_g3911.ElvaLin_g2816;
			string qualifiedDelegateName;
			if (currentClassName.Length > 0)
			{
				qualifiedDelegateName = currentClassName + "." + delegateName;
			}
			else
			{
				qualifiedDelegateName = delegateName;
			}

			_g4017.ElvaLin_g3911._g985(delegateName, qualifiedDelegateName, _g609.FunctionPointerType, (List<ElvaLin_g356>)null);

			// The first parenthesis group in the line, the "(*name)" part, and everything before
			// it are replaced.
			int lineOpenIdx = line.IndexOf('(');
			int lineCloseIdx = _g172._g180(line, lineOpenIdx);
			if (lineCloseIdx > -1)
			{
				line = ElvaLin_g3026._g3067(line, 0, lineCloseIdx + 1, ElvaLin_g3026._g3044(line) + delegateName + " " + pointerName);
			}
		}
	}

	/// <summary>
	/// Converts each lambda that _g713._g714 finds in the line. The _g713 helpers rewrite it, and
	/// the parameter list is converted through ScanParameters at the current scope depth. " =&gt; "
	/// goes after the parameters, or "() =&gt; " replaces a missing list.
	/// </summary>
	public static void ConvertLambdas(ref string line, List<string> lines, int lineIndex, _g3864.ElvaLin_g3866 context, StringBuilder output, ref int scanIndex)
	{
		int lambdaIdx = -1;
		while ((lambdaIdx = _g713._g714(line, lambdaIdx + 1, lines, lineIndex, out bool unused)) > -1)
		{
			if (App._g83)
			{
				return;
			}

			// A line starting with "auto " holding a lambda gets a note.
			if (ElvaLin_g3026._g3050(line, 0, "auto ", true, true, true))
			{
				_g2594._g2617(_g365.CannotAssignLambdaToVar);
			}

			// The helpers run in this order, and _g719 may move lambdaIdx, which the later calls
			// use.
			_g713._g720(ref line, lambdaIdx);
			_g713._g719(ref line, ref lambdaIdx);
			_g713._g718(ref line, lambdaIdx);
			_g713.ElvaLin_g716(line, lambdaIdx);
			_g713._g717(ref line, lambdaIdx);

			if (ElvaLin_g3026._g3050(line, lambdaIdx, '(', true))
			{
				int openParenIdx = line.IndexOf('(', lambdaIdx);
				string parameterText = _g172._g178(line, openParenIdx);
				if (parameterText.Length > 0)
				{
					string[] parameterList = ElvaLin_g3026.ElvaLin_g3071(parameterText, ',', false);
					List<_g3860> parameterInfos = new List<_g3860>();
					bool hasParamArray = false;
					// Lambda parameters use an empty method name, no defaults and isLambda true,
					// so they are registered at the current scope depth.
					string convertedParameters = ScanParameters(line, parameterList, parameterInfos, "", output, lines, lineIndex, ref scanIndex, new List<string>(), "", null, "", false, false, _g610.Other, ref hasParamArray, null, true, context._g3868.Count, context, out bool unusedRefDefault);
					line = ElvaLin_g3026._g3067(line, openParenIdx + 1, _g172._g177(line, openParenIdx).Length, convertedParameters);
				}

				int closeParenIdx = _g172._g180(line, openParenIdx);
				_g713._g715(ref line, closeParenIdx);
				// A parameter list that ends the line gets " => " appended; a lone ';' after it is
				// dropped before " => " is inserted.
				if (closeParenIdx == line.Length - 1)
				{
					line = line + " => ";
				}
				else
				{
					if (line.Substring(closeParenIdx + 1).Trim() == ";")
					{
						line = line.TrimEnd(new char[] { ';', ' ' });
					}
					line = line.Insert(closeParenIdx + 1, " => ");
				}
			}
			else
			{
				_g713._g715(ref line, lambdaIdx);
				line = line.Insert(lambdaIdx, "() => ");
			}

			ElvaLin_g3026._g3075(ref line);
		}
	}

	/// <summary>
	/// For each trailing default, writes an overload that omits that many parameters and forwards
	/// to the full method with the default values. Example: f(a, b = 1, c = 2) gives f(a, b)
	/// calling f(a, b, 2), and f(a) calling f(a, 1, 2).
	/// </summary>
	public static void AddDefaultArgumentOverloads(string methodName, string header, List<string> defaultValues, StringBuilder output, bool isConstructor, bool returnsValue)
	{
		int openParenIdx = header.IndexOf('(');
		if (openParenIdx > -1)
		{
			string indent = ElvaLin_g3026._g3044(header);
			string headerStart = header.Substring(0, openParenIdx).TrimEnd();
			string[] parameters = ElvaLin_g3026.ElvaLin_g3071(_g172._g177(header, openParenIdx), ',', false);

			// Fewer parameters than defaults would give negative indexes, so no overloads are
			// written.
			if (parameters.Length < defaultValues.Count)
			{
				return;
			}

			for (int omitted = 1; omitted <= defaultValues.Count; omitted++)
			{
				int keptCount = parameters.Length - omitted;

				string keptParameters = "";
				string call;

				// Constructors chain through the _g1138.ElvaLin_g1186 keyword and get an empty
				// body. Methods that return a value prefix the call with _g1138._g1179.
				if (isConstructor)
				{
					call = _g1138.ElvaLin_g1186 + "(";
				}
				else if (returnsValue)
				{
					call = _g1138._g1179 + " " + methodName + "(";
				}
				else
				{
					call = methodName + "(";
				}

				for (int p = 0; p < keptCount; p++)
				{
					if (p > 0)
					{
						keptParameters += ", ";
						call += ", ";
					}
					string parameter = parameters[p];
					// The name is the last token after ']' and '[' are trimmed. Example: "int a[]"
					// gives "a". Kept ref parameters are passed with the ref keyword.
					string parameterName = _g2414._g2420(parameter.TrimEnd(new char[] { ']', '[' }), -1);
					keptParameters += parameter.Trim();
					bool isRef = ElvaLin_g3026._g3050(parameter, 0, _g1138._g1178 + " ", true, true, true);

					call = call + (isRef ? _g1138._g1178 + " " : "") + parameterName;
				}

				ElvaLin_g721._g754(ref keptParameters);
				ElvaLin_g2971._g2993(ref keptParameters);

				string temporaryDeclaration = "";
				for (int p = keptCount; p < parameters.Length; p++)
				{
					// Maps parameter p onto defaultValues, which holds only the trailing
					// parameters. Example: 3 parameters with 2 defaults gives p = 2 and index 1.
					int defaultIdx = p - (parameters.Length - defaultValues.Count);
					string defaultValue = defaultValues[defaultIdx];
					_g389.ElvaLin_g471(ref defaultValue, false);
					// An empty converted default is skipped entirely, including its comma.
					if (defaultValue.Length > 0)
					{
						bool isRef = _g2994._g2998(parameters[p], _g1138._g1178);
						if (p > 0)
						{
							call += ", ";
						}

						if (isRef)
						{ // a ref argument needs a local to refer to
							// The local is typed from the parameter when the default is _g1168,
							// and with _g1193 otherwise.
							string temporaryName = _g3714._g3734;
							if (defaultValue == _g1138._g1168)
							{
								string parameterType = _g3195._g3260(parameters[p].Substring(_g1138._g1178.Length).TrimStart(), -1, _g3193.None);
								temporaryDeclaration = parameterType + " " + temporaryName + " = " + defaultValue + ";";
							}
							else
							{
								temporaryDeclaration = _g1138._g1193 + " " + temporaryName + " = " + defaultValue + ";";
							}

							call = call + _g1138._g1178 + " " + temporaryName;
						}
						else
						{
							call += defaultValue;
						}
					}
				}

				string overload;

				if (isConstructor)
				{
					call += ")";
					overload = headerStart + "(" + keptParameters + ") : " + call + "\r\n" + indent + "{\r\n" + indent + "}";
				}
				else
				{
					call += ");";
					overload = headerStart + "(" + keptParameters + ")\r\n" + indent + "{" + (temporaryDeclaration.Length > 0 ? "\r\n" + indent + _g3714._g3723 + temporaryDeclaration : "") + "\r\n" + indent + _g3714._g3723 + call + "\r\n" + indent + "}";
				}

				output.Append("\r\n" + overload);
			}
		}
	}

	/// <summary>
	/// Turns each C++ raw string R"delim(…)delim" into an ordinary quoted literal whose content is
	/// guarded by placeholder tags. The tags mark the start, the end, line joins, backslashes and
	/// inner quotes, so later passes leave the content alone. Continuation lines are pulled into
	/// this line.
	/// </summary>
	public static void MarkRawStringLiterals(ref string line, List<string> lines, int lineIndex)
	{
		// Continuation lines already consumed are not searched again for later raw strings on the
		// same line.
		int nextLineIdx = lineIndex + 1;
		// Starts at -2 so that the first search begins at 0; later searches start two characters
		// past the previous literal.
		int prefixIdx = -2;

		while ((prefixIdx = ElvaLin_g3026._g3072(line, "R\"", prefixIdx + 2, true, true)) > -1)
		{
			if (App._g83)
			{
				return;
			}

			// The 'R' is removed, so prefixIdx now points at the opening quote.
			line = line.Remove(prefixIdx, 1);
			int openParenIdx = line.IndexOf('(', prefixIdx);
			if (openParenIdx == -1)
			{
				return;
			}

			string delimiter;
			// An empty delimiter leaves only the '(' to remove; otherwise the delimiter and '('
			// are removed together. Example: R"x(a)x" gives delimiter "x" and closing text ")x"
			// followed by a quote.
			if (openParenIdx == prefixIdx + 1)
			{
				delimiter = "";
				line = line.Remove(openParenIdx, 1);
			}
			else
			{
				delimiter = line.Substring(prefixIdx + 1, openParenIdx - prefixIdx - 1);
				line = line.Remove(prefixIdx + 1, openParenIdx - prefixIdx);
			}

			string closingDelimiter = ")" + delimiter + "\"";

			// The open tag goes right after the opening quote, which RestoreRawStringLiterals
			// relies on when it searches for a quote followed by the open tag.
			line = line.Insert(prefixIdx + 1, "DorbevoTempRawStringOpenTag");

			int closeIdx;
			if (prefixIdx + 1 < line.Length)
			{
				closeIdx = _g2994._g3003(line, closingDelimiter, prefixIdx);
			}
			else
			{
				closeIdx = -1;
			}

			if (closeIdx == -1)
			{ // spans several lines
				for (int k = nextLineIdx; k < lines.Count; k++)
				{
					// Each following line is appended after a join tag and blanked to "ignore"
					// rather than removed, so the other line indexes do not shift. The search for
					// the closing text starts past the newly added tag.
					int joinIdx = line.Length - 1;
					line = line + "DorbevoTempRawStringStringLiteralLineJoin" + lines[k].TrimEnd(new char[] { '\r' });
					lines[k] = "ignore";
					closeIdx = _g2994._g3003(line, closingDelimiter, 1 + joinIdx + "DorbevoTempRawStringStringLiteralLineJoin".Length);
					if (closeIdx > -1)
					{
						nextLineIdx = k + 1;
						break;
					}
				}
			}

			if (closeIdx > -1)
			{
				line = line.Remove(closeIdx, closingDelimiter.Length - 1); // keep the closing double quote
				// The ")delim" text is replaced by the close tag, and closeIdx is moved past the
				// tag to the closing quote.
				line = line.Insert(closeIdx, "DorbevoTempRawStringCloseTag");
				closeIdx += "DorbevoTempRawStringCloseTag".Length;

				// Each "+ "" +" is collapsed to "+", and closeIdx is moved back by the five
				// characters removed.
				int concatIdx = -1;
				while ((concatIdx = ElvaLin_g3026._g3072(line, "+ \"\" +", concatIdx + 1, false, true)) > -1)
				{
					if (App._g83)
					{
						return;
					}

					line = ElvaLin_g3026._g3067(line, concatIdx, "+ \"\" +".Length, "+");
					closeIdx -= "+ \"\" +".Length - "+".Length;
				}

				// Backslashes and quotes between the opening quote and closeIdx are replaced by
				// tags, and closeIdx grows by each tag's extra length. The quote searches start
				// past the opening quote and stop at the closing one.
				int backslashIdx = prefixIdx - 1;
				while (backslashIdx + 2 < line.Length && (backslashIdx = _g2994._g3003(line, "\\", backslashIdx + 2)) > -1)
				{
					if (App._g83)
					{
						return;
					}
					if (backslashIdx > closeIdx)
					{
						break;
					}
					line = ElvaLin_g3026._g3067(line, backslashIdx, 1, "DorbevoTempRawStringBackslash");
					closeIdx += "DorbevoTempRawStringBackslash".Length - 1;
				}

				int quoteIdx = prefixIdx;
				while (quoteIdx + 1 < line.Length && (quoteIdx = _g2994._g3003(line, "\"", quoteIdx + 1)) > -1)
				{
					if (App._g83)
					{
						return;
					}
					if (quoteIdx >= closeIdx)
					{
						break;
					}
					line = ElvaLin_g3026._g3067(line, quoteIdx, 1, "DorbevoTempRawStringDoubleQuote");
					closeIdx += "DorbevoTempRawStringDoubleQuote".Length - 1;
				}
			}
		}
	}

	/// <summary>
	/// Replaces each tagged literal from MarkRawStringLiterals with C# text. Join tags become line
	/// breaks and backslash tags become backslashes. Depending on option _g960, the result is a raw
	/// string literal or a verbatim string.
	/// </summary>
	public static void RestoreRawStringLiterals(ref string line)
	{
		int openTagIdx = -1;
		// The search includes the opening quote, so the replacement range starts at that quote.
		while ((openTagIdx = _g2994._g3003(line, "\"DorbevoTempRawStringOpenTag", openTagIdx + 1)) > -1)
		{
			if (App._g83)
			{
				return;
			}

			// Without a close tag, or a quote after it, the loop stops and the remaining tags stay
			// in the line.
			int closeTagIdx = _g2994._g3003(line, "DorbevoTempRawStringCloseTag", openTagIdx + "DorbevoTempRawStringOpenTag".Length);
			if (closeTagIdx == -1)
			{
				break;
			}

			int closingQuoteIdx = _g2994._g3003(line, "\"", closeTagIdx);
			if (closingQuoteIdx == -1)
			{
				break;
			}

			// content is the text between the open tag and the close tag.
			int contentStart = openTagIdx + "\"".Length + "DorbevoTempRawStringOpenTag".Length;
			string content = line.Substring(contentStart, closeTagIdx - contentStart);
			content = content.Replace("DorbevoTempRawStringStringLiteralLineJoin", "\r\n");
			content = content.Replace("DorbevoTempRawStringBackslash", "\\");

			// A C# raw literal needs a quote fence longer than any run of quotes inside it. With a
			// count from _g1043._g1044 above 2, the fence is built from quoteCount + 1 quotes;
			// otherwise it is three quotes. The content goes on its own lines between the fences.
			if (Options._g955._g960 == _g954.RawStringLiteral)
			{
				content = content.Replace("DorbevoTempRawStringDoubleQuote", "\"");
				int quoteCount = _g1043._g1044(content);
				string fence;
				if (quoteCount > 2)
				{
					fence = ElvaLin_g3026.ElvaLin_g3096(quoteCount + 1, "\"");
				}
				else
				{
					fence = "\"\"\"";
				}
				line = ElvaLin_g3026._g3067(line, openTagIdx, 1 + closingQuoteIdx - openTagIdx, fence + "\r\n" + content + "\r\n" + fence);
			}
			else
			{ // verbatim string: quotes inside are doubled
				// Example: content a"b becomes @"a""b".
				content = content.Replace("DorbevoTempRawStringDoubleQuote", "\"\"");
				line = ElvaLin_g3026._g3067(line, openTagIdx, 1 + closingQuoteIdx - openTagIdx, "@\"" + content + "\"");
			}
		}
	}
}
