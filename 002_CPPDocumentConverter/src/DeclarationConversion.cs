internal static partial class DeclarationConversion
{
	/// <summary>
	/// Rewrites one method header in place for the target language and reports what it found
	/// through the out flags. It renames a C# copy-assignment operator and adjusts a free main, and
	/// its body lines, for an entry point. It turns a destructor into Dispose or close and returns
	/// early with handled set to true, which only that path does. Otherwise it strips specifiers
	/// and an explicit object parameter, then decides whether the header is a constructor.
	/// </summary>
	public static void ProcessMethodHeader(ref string line, LineKind lineKind, bool addNotes, System.Collections.Generic.List<string> lines, int lineIndex, string className, out bool handled, out string methodName, out bool isDeclarationOnly, out bool isConstructor, bool forceDeclarationOnly, out bool hidesBaseDispose, out bool isDisposeDeclaration, out bool isDestructor)
	{
		handled = false;
		hidesBaseDispose = false;
		isDeclarationOnly = false;
		isConstructor = false;
		isDisposeDeclaration = false;
		isDestructor = false;
		// The name is taken before any rewriting, and the later checks compare the header text
		// against it, so each rename below also updates methodName.
		methodName = NameHelper.GetFunctionName(line);
		// A header containing "&&", as in a move-assignment parameter, keeps its operator name;
		// only the copy form becomes the copy-from method.
		if (App.IsCSharp && methodName == Keywords.Operator + " =" && TextScanner.IndexOfCode(line, "&&", 0, false, true) == -1)
		{
			if (addNotes)
			{
				ConversionNotes.Add(NoteKind.CopyFromMethodConvertedFromCopyAssignmentOperator);
			}
			line = TextScanner.ReplaceFirst(line, Keywords.Operator + " =", NameHelper.CopyFromMethodName, false, false, true);
			methodName = NameHelper.CopyFromMethodName;
		}
		int closeParen, thisIndex;
		// Only a free main is treated as the entry point; a member called main inside a class is
		// left alone.
		if (methodName == "main" && className.Length == 0)
		{
			if (App.IsCSharp)
			{
				line = TextScanner.ReplaceFirst(line, "main", "Main", false, false, true);
				methodName = "Main";
			}
			if (!App.IsPython && TextScanner.IndexOfCode(line, Keywords.Static, 0, false, true) == -1)
			{
				line = TextScanner.GetIndent(line) + Keywords.Static + " " + line.Trim();
			}

			// When the block end is not found, the return type, argc and argv are left exactly as
			// written.
			int blockEnd = BlockUtil.FindBlockEnd(lines, lineIndex);
			if (blockEnd > -1)
			{
				string intType = TypeMapper.GetTargetTypeName(BuiltInType.Int);
				bool returnsInt;
				if (App.IsPython)
				{
					returnsInt = TextScanner.MatchesAt(line, 0, intType + " ", true, true, true);
				}
				else
				{
					// The check expects "static" to come first, which the step above arranges when
					// static was missing.
					returnsInt = TextScanner.MatchesAt(line, 0, "static " + intType + " ", true, true, true);
				}

				bool returnsValue = false;
				bool usesArgc = false;
				bool hasArgc = TextScanner.IndexOfWord(line, "argc", 0, true) > -1;
				bool hasArgv = TextScanner.IndexOfWord(line, "argv", 0, true) > -1;
				// A Java main with an empty parameter list gets a parameter inserted, so the
				// header always ends up taking arguments.
				if (App.IsJava && !hasArgv)
				{
					int openParen = line.IndexOf('(');
					if (TextScanner.NextNonSpaceChar(line, openParen + 1) == ')')
					{
						line = line.Insert(openParen + 1, "char** args");
					}
				}
				if (hasArgv)
				{
					line = TextScanner.ReplaceAll(line, "argv", "args", true, true);
				}
				// Only lines strictly between the header and the block end are scanned, and each
				// renamed argv line is written back into lines.
				for (int j = lineIndex + 1; j < blockEnd; j++)
				{
					string bodyLine = lines[j];
					if (hasArgv)
					{
						bodyLine = TextScanner.ReplaceAll(bodyLine, "argv", "args", true, true);
						lines[j] = bodyLine;
					}
					if (returnsInt && TextScanner.MatchesAt(bodyLine, 0, TargetKeywords.Return + " ", true, true, true))
					{
						// A body line starting with "return 0" is replaced by the marker text
						// "ignore"; any other return sets returnsValue and keeps the int type.
						if (TextScanner.MatchesAt(bodyLine, 0, TargetKeywords.Return + " 0", true, true, true))
						{
							lines[j] = "ignore";
						}
						else
						{
							returnsValue = true;
						}
					}
					if (hasArgc && TextScanner.IndexOfWord(bodyLine, "argc", 0, true) > -1)
					{
						usesArgc = true;
					}
				}
				// Example: "static int main(int argc, char** argv)" whose body only returns 0 and
				// never uses argc becomes "static void main( char** args)"; argv was renamed
				// first, then int became void, then "int argc," was removed.
				if (!returnsValue && returnsInt)
				{
					line = TextScanner.ReplaceFirst(line, intType, "void", false, false, true);
				}
				// The argc parameter is removed only when written exactly as the int type, a
				// space, "argc" and a comma; any other spacing, or argc as the last parameter,
				// keeps it.
				if (!usesArgc && line.Contains(intType + " argc,"))
				{
					line = line.Replace(intType + " argc,", "");
				}
			}
		}
		// A header counts as declaration-only when the caller forces it or the line kind is an
		// abstract method header or an API declaration.
		if (forceDeclarationOnly)
		{
			isDeclarationOnly = true;
		}
		else if (lineKind == LineKind.AbstractMethodHeader)
		{
			isDeclarationOnly = true;
		}
		else if (lineKind == LineKind.APIDeclaration)
		{
			isDeclarationOnly = true;
		}
		else
		{
			isDeclarationOnly = false;
		}
		// A leading explicit is dropped from constructors, but kept on conversion operators,
		// written either as "explicit operator" or with a qualified "::operator".
		if (TextScanner.MatchesAt(line, 0, "explicit", true, false, true) && !TextScanner.MatchesAt(line, 0, "explicit " + Keywords.Operator, true, false, true) && TextScanner.IndexOfCode(line, "::operator", 0, false, true) == -1)
		{
			line = TextScanner.ReplaceFirst(line, "explicit ", "", false, false, true);
		}
		// A destructor is recognised only by a leading "~" or "virtual ~". This path skips the
		// specifier removal and constructor checks that follow it.
		if (TextScanner.MatchesAt(line, 0, '~', true) || TextScanner.MatchesAt(line, 0, Keywords.Virtual + " ~", true, true, true))
		{
			isDestructor = true;
			bool isVirtual = TextScanner.MatchesAt(line, 0, Keywords.Virtual, true, true, true);
			TypeInfo currentType = TypeCatalog.Current.CurrentType;
			// hidesBaseDispose is reported for every target language, although only the C# branch
			// uses the base check to pick its modifiers.
			bool baseHasDispose = currentType != null && currentType.HasDisposableBase;
			if (baseHasDispose)
			{
				hidesBaseDispose = true;
			}
			if (addNotes)
			{
				AddDestructorNotes(ref line);
			}
			isDisposeDeclaration = isDeclarationOnly;
			if (App.IsCSharp)
			{
				// For C#, a declaration-only destructor always becomes a plain "public void
				// Dispose();". A definition whose base has Dispose gets override when virtual and
				// new otherwise; without such a base it gets virtual or nothing.
				if (isDeclarationOnly)
				{
					line = TextScanner.GetIndent(line) + Keywords.Public + " " + Keywords.Void + " Dispose();";
				}
				else if (baseHasDispose)
				{
					if (isVirtual)
					{
						line = TextScanner.GetIndent(line) + Keywords.Public + " " + Keywords.Override + " " + Keywords.Void + " Dispose()";
					}
					else
					{
						line = TextScanner.GetIndent(line) + Keywords.Public + " " + TargetKeywords.New + " " + Keywords.Void + " Dispose()";
					}
				}
				else if (isVirtual)
				{
					line = TextScanner.GetIndent(line) + Keywords.Public + " " + Keywords.Virtual + " " + Keywords.Void + " Dispose()";
				}
				else
				{
					line = TextScanner.GetIndent(line) + Keywords.Public + " " + Keywords.Void + " Dispose()";
				}
			}
			else if (App.IsJava)
			{
				// For Java, a virtual destructor becomes an overridable close(), while a
				// non-virtual one becomes a final close().
				if (isVirtual)
				{
					line = TextScanner.GetIndent(line) + Keywords.Public + " " + Keywords.Void + " close()";
				}
				else
				{
					line = TextScanner.GetIndent(line) + Keywords.Public + " " + Keywords.Final + " " + Keywords.Void + " close()";
				}
				if (isDeclarationOnly)
				{
					line = line + ";";
				}
			}
			else if (App.IsPython)
			{
				line = TextScanner.GetIndent(line) + "def close(self):";
				if (isDeclarationOnly)
				{
					// The three inserts all go to lineIndex + 1, so they end up in reverse order
					// as "{", an indented "pass" and "}". Every later index in lines shifts by
					// three for the caller.
					lines.Insert(lineIndex + 1, TextScanner.GetIndent(line) + "}");
					lines.Insert(lineIndex + 1, TextScanner.GetIndent(line) + PythonFormat.Indent + "pass");
					lines.Insert(lineIndex + 1, TextScanner.GetIndent(line) + "{");
				}
			}
			handled = true;
			return;
		}
		// Anything RemoveTrailingSpecifiers recognises after the last close parenthesis is
		// stripped; a header without a parenthesis skips this step.
		closeParen = line.LastIndexOf(')');
		if (closeParen > -1)
		{
			RemoveTrailingSpecifiers(ref line, closeParen);
		}
		RemoveFunctionSpecifiers(ref line);
		// A "this " word marks an explicit object parameter; it is cut out of the header and a
		// note is added.
		thisIndex = TextScanner.IndexOfWord(line, Keywords.This + " ", 0, true);
		if (thisIndex > -1)
		{
			line = line.Remove(thisIndex, Keywords.This.Length + 1);
			ConversionNotes.Add(NoteKind.ExplicitObjectParameter);
		}
		// Inside a class, a header is a constructor exactly when its name equals the class name,
		// and nothing else is checked.
		if (className.Length > 0)
		{
			isConstructor = className == methodName;
			return;
		}
		// Outside a class, a header that starts with the bare name and "(", with no return type,
		// is taken as a constructor unless the name is an operator.
		if (TextScanner.MatchesAt(line, 0, methodName + "(", true, true, true) || TextScanner.MatchesAt(line, 0, Keywords.Static + " " + methodName + "(", true, true, true))
		{
			if (TextScanner.MatchesAt(methodName, 0, Keywords.Operator, false, false, true))
			{
				isConstructor = false;
				return;
			}
			isConstructor = true;
			if (addNotes)
			{
				ConversionNotes.Add(NoteKind.ConstructorDeclaredOutsideOfClass);
				return;
			}
		}
		else
		{
			// The qualified form "X::X" at the start also marks a constructor defined outside its
			// class.
			if (TextScanner.MatchesAt(line, 0, methodName + "::" + methodName, true, true, true) || TextScanner.MatchesAt(line, 0, Keywords.Static + " " + methodName + "::" + methodName, true, true, true))
			{
				isConstructor = true;
				return;
			}
			isConstructor = false;
		}
	}

	public static void ProcessPendingAttribute(ref string line, ref string pendingAttribute, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		string compact = StringUtil.RemoveSpaces(pendingAttribute);
		// Spaces are removed before the prefix test, so "[ assembly : X]" matches as well;
		// trailing semicolons are trimmed from the attribute text.
		if (StringUtil.StartsWithOrdinal(compact, "[assembly:") || StringUtil.StartsWithOrdinal(compact, "[module:"))
		{
			line = pendingAttribute.TrimEnd(new char[] {';'});
		}
		else
		{
			int nextLine = DeclarationParser.NextNonBlankLine(lines, lineIndex + 1);
			if (nextLine > -1 && TextScanner.MatchesAt(lines[nextLine], 0, '#', true) && !TextScanner.MatchesAt(lines[nextLine], 0, "#pragma region", true, true, true))
			{
				line = pendingAttribute;
			}
		}
		pendingAttribute = "";
	}

	/// <summary>
	/// At top level the forward declaration is only commented out with a note. Inside a class the
	/// code first tries to move it, and moved is true only when MoveForwardDeclaration succeeds;
	/// otherwise it is commented out with a different note.
	/// </summary>
	public static void ProcessForwardDeclaration(ref string line, System.Collections.Generic.List<string> lines, int lineIndex, string className, out bool moved)
	{
		moved = false;
		if (ParseState.Current.ClassDepth == 0)
		{
			ConversionNotes.Add(NoteKind.NoNeedOfForwardClassDeclarations);
			line = Comments.CommentOut(line);
			return;
		}
		if (MoveForwardDeclaration(ref line, lines, lineIndex, className))
		{
			moved = true;
			return;
		}
		ConversionNotes.Add(NoteKind.ImplementationOfTypeNotFound);
		line = Comments.CommentOut(line);
	}

	/// <summary>
	/// Returns true when the line was consumed, and always returns false when removeAsm is false.
	/// </summary>
	public static bool ProcessAsm(ref string line, bool removeAsm, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		// A line holding only "asm" opens a block, so the whole block is commented out and not
		// just this line.
		if (removeAsm && line.Trim() == "asm")
		{
			ConversionNotes.Add(NoteKind.TargetLanguageDoesNotAllowEmbeddedAssemblyInstructions);
			BlockUtil.CommentOutBlock(ref line, lines, lineIndex);
			return true;
		}
		if (removeAsm)
		{
			// Single-line forms, "asm " followed by text or asm(" once spaces are removed, are
			// commented out alone.
			if (TextScanner.MatchesAt(line, 0, "asm ", true, true, true) || StringUtil.StartsWithOrdinal(StringUtil.RemoveSpaces(line), "asm(\""))
			{
				ConversionNotes.Add(NoteKind.TargetLanguageDoesNotAllowEmbeddedAssemblyInstructions);
				line = Comments.CommentOut(line);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The two flags tell the caller what to do with the line. handled means nothing more is
	/// needed, and deferred means a blank or comment line inside a type, class, function or block
	/// is left to the caller. A line that is neither blank nor a comment returns with both false.
	/// </summary>
	public static void ProcessBlankOrComment(string line, bool inType, bool inFunction, bool inBlock, int outputCount, System.Collections.Generic.List<string> output, out bool handled, out bool deferred)
	{
		handled = false;
		deferred = false;
		if (line.Trim().Length == 0)
		{
			if ((inType || ParseState.Current.ClassDepth > 0) | inFunction | inBlock)
			{
				deferred = true;
				return;
			}
			// Top-level blank lines are written only after something has been output, so blank
			// lines before any output are swallowed.
			if (outputCount > 0)
			{
				output.Add("");
				handled = true;
				return;
			}
			handled = true;
			return;
		}
		// Outside Java, a line exactly equal to the comment prefix plus that fixed constant is
		// dropped without output.
		if (!App.IsJava && line == Comments.Prefix + Copyright_LorriVik_g476)
		{
			handled = true;
			return;
		}
		if (TextScanner.MatchesAt(line, 0, Comments.Prefix, true, true, true))
		{
			if ((inType || ParseState.Current.ClassDepth > 0) | inFunction | inBlock)
			{
				deferred = true;
				return;
			}
			output.Add(line);
			handled = true;
			return;
		}
	}

	/// <summary>
	/// The stack tracks nested option regions: a start marker pushes the text after its first
	/// colon, leading space included. An end marker pops only when the stack is not empty. When
	/// options is null, no marker is handled.
	/// </summary>
	public static void ProcessFileOptionMarker(string line, System.Collections.Generic.Stack<string> options, out bool handled)
	{
		handled = false;
		if (TextScanner.MatchesAt(line, 0, Comments.Prefix, true, true, true) && options != null)
		{
			if (line.Contains("Dorbevo Original File Option Start"))
			{
				int colon = line.IndexOf(':');
				if (colon > -1)
				{
					string option = line.Substring(colon + 1);
					options.Push(option);
				}
				handled = true;
				return;
			}
			if (line.Contains("Dorbevo Original File Option End"))
			{
				if (options.Count > 0)
				{
					options.Pop();
				}
				handled = true;
				return;
			}
		}
	}

	/// <summary>
	/// Splits the base list off a class or struct header, trimming the header to the part before
	/// the colon. It appends one BaseTypeInfo per base to baseTypes, which is not cleared first.
	/// The inheritance value reports the access of the last base processed, because each base
	/// overwrites it.
	/// </summary>
	public static void ProcessBaseList(ref string header, bool isStruct, System.Collections.Generic.List<BaseTypeInfo> baseTypes, out InheritanceKind inheritance)
	{
		inheritance = InheritanceKind.NotApplicable;
		int colon = TextScanner.IndexOfCode(header, ':', 0);
		// The first colon found must not start a "::", so a header whose first colon belongs to a
		// qualified name gets no base list.
		if (colon > -1 && header.Length > colon + 1 && header[colon + 1] != ':')
		{
			string baseList = TextScanner.ReplaceAll(header.Substring(colon + 1), "::template ", "::", true, true);
			header = header.Substring(0, colon).TrimEnd(System.Array.Empty<char>());
			bool firstIsInterface = false;
			// Splitting is done at top level only, so commas inside template arguments do not
			// separate bases.
			string[] bases = TextScanner.SplitTopLevel(baseList, ',', false);
			for (int index = 0; index < bases.Length; index++)
			{
				string baseText = bases[index].Trim();
				baseText = TextScanner.ReplaceFirst(baseText, Keywords.Virtual + " ", "", false, false, true);

				string access = "";
				if (StringUtil.StartsWithOrdinal(baseText, Keywords.Private + " "))
				{
					ConversionNotes.Add(NoteKind.NoConceptOfPrivateInheritance);
					inheritance = InheritanceKind.PrivateInheritance;
					access = Keywords.Private;
				}
				else if (StringUtil.StartsWithOrdinal(baseText, Keywords.Protected + " "))
				{
					ConversionNotes.Add(NoteKind.NoConceptOfProtectedInheritance);
					inheritance = InheritanceKind.ProtectedInheritance;
					access = Keywords.Protected;
				}
				else if (StringUtil.StartsWithOrdinal(baseText, Keywords.Public + " "))
				{
					inheritance = InheritanceKind.PublicInheritance;
					access = Keywords.Public;
				}
				else if (isStruct)
				{
					inheritance = InheritanceKind.PublicInheritance;
				}
				else
				{
					inheritance = InheritanceKind.PrivateInheritance;
				}

				if (access.Length > 0)
				{
					baseText = baseText.Substring(access.Length).TrimStart(System.Array.Empty<char>());
				}
				string typeName, templateArgs;
				DeclarationParser.SplitTemplate(baseText, out typeName, out templateArgs);
				string simpleName = DeclarationParser.GetSimpleName(typeName);
				// The template argument count is used both to map the name and to look up the
				// type, so names with different arity are told apart.
				int argCount = TemplateArguments.Count(templateArgs);
				string mappedName = TypeMapper.MapTypeName(typeName, argCount);
				TypeInfo typeInfo = TypeCatalog.Current.FindType(typeName, argCount);
				bool isInterface = typeInfo != null && typeInfo.IsInterface;

				BaseTypeInfo baseType = new BaseTypeInfo(simpleName, typeName, mappedName, templateArgs);
				baseType.SetIsInterface(isInterface);
				// When the first of several bases is an interface, the first later non-interface
				// base is moved to the front. Example: "public IFoo, public Bar" with IFoo an
				// interface gives [Bar, IFoo].
				if (index > 0 & firstIsInterface && !baseType.IsInterface)
				{
					firstIsInterface = false;
					baseTypes.Insert(0, baseType);
				}
				else
				{
					if (index == 0 && bases.Length > 1)
					{
						firstIsInterface = baseType.IsInterface;
					}
					baseTypes.Add(baseType);
				}
			}
		}
	}

	/// <summary>
	/// Classifies a declaration as compile-time constant, read-only or neither, stripping constexpr
	/// and const from it. Both flags stay false for volatile-free, non-const declarations.
	/// </summary>
	private static void AnalyzeConst(ref string declaration, bool isLocal, bool isStatic, bool isThreadLocal, out bool isConstant, out bool isReadOnly)
	{
		isConstant = false;
		isReadOnly = false;
		bool isConstexpr = TextScanner.IndexOfWord(declaration, "constexpr", 0, true) > -1;
		bool isConst, isPointerConst, isTargetConst;
		isConst = RemoveConst(ref declaration, out isPointerConst, out isTargetConst);
		if (isConstexpr)
		{
			declaration = TextScanner.ReplaceAll(declaration, "constexpr ", "", false, true);
			int equals = TextScanner.IndexOfCode(declaration, '=', 0);
			if (equals > -1)
			{
				// A constexpr initializer ending in ")" looks like a call, so the result is not
				// constant; a constexpr without any initializer also ends with both flags false.
				if (StringUtil.EndsWithChar(declaration.Substring(equals + 1).Trim().TrimEnd(new char[] {';', ' '}), ')'))
				{
					isConstant = false;
					return;
				}
				else
				{
					isConstant = true;
				}
			}
			return;
		}
		else if (isConst)
		{
			// Plain const means RemoveConst reported neither a pointer const nor a target const;
			// const on the pointed-to data alone sets no flag.
			bool isPlainConst = !isPointerConst && !isTargetConst;
			int equals = TextScanner.IndexOfCode(declaration, '=', 0);
			if (equals > -1)
			{
				if (App.IsJava)
				{
					if (isPointerConst | isPlainConst)
					{
						// An instance field, one that is not local, not static and not
						// thread-local, becomes read-only whatever its initializer.
						if (!isLocal && !(isStatic | isThreadLocal))
						{
							isReadOnly = true;
							return;
						}
						isConstant = true;
						return;
					}
				}
				else
				{
					if (isPointerConst | isPlainConst)
					{
						if (!isLocal && !(isStatic | isThreadLocal))
						{
							isReadOnly = true;
							return;
						}
						// Outside Java, a static or local const is constant only when the first
						// top-level comma piece of its initializer is a constant expression.
						// Example: "const int N = 4;" qualifies, but a call does not.
						if (DeclarationParser.IsConstantExpression(TextScanner.SplitTopLevel(declaration.Substring(equals + 1).Trim().TrimEnd(new char[] {';', ' '}), ',', false)[0].Trim()))
						{
							isConstant = true;
							return;
						}
						return;
					}
					else
					{
						return;
					}
				}
			}
			else
			{
				// A const without an initializer sets nothing for a local. It makes a thread-local
				// constant and anything else read-only.
				if (isLocal)
				{
					return;
				}
				if (isThreadLocal)
				{
					isConstant = true;
					return;
				}
				isReadOnly = true;
				return;
			}
		}
	}

	/// <summary>
	/// Strips inline, storage class, calling convention, thread_local and register before const
	/// analysis, so those words cannot confuse it. Locals are passed as local, which keeps them
	/// from being read-only.
	/// </summary>
	public static void ProcessLocalDeclaration(ref string line, out bool isConstant, out bool isVolatile)
	{
		RemoveInline(ref line);
		RemoveStorageClass(ref line, true);
		RemoveCallingConvention(ref line, true, false);
		RemoveThreadLocal(ref line);
		RemoveRegister(ref line);
		bool isReadOnly;
		AnalyzeConst(ref line, true, false, false, out isConstant, out isReadOnly);
		// volatile is looked for after const analysis and every occurrence is removed.
		isVolatile = TextScanner.IndexOfWord(line, "volatile ", 0, true) > -1;
		if (isVolatile)
		{
			line = TextScanner.ReplaceAll(line, "volatile ", "", false, true);
		}
	}

	/// <summary>
	/// Normalises one field line and extracts its name, type and qualifier together with static,
	/// const, bit-field and volatile flags. Static and thread-local class fields also get an
	/// initializer taken from an out-of-class definition spliced into the line.
	/// </summary>
	public static void ProcessFieldDeclaration(ref string line, string className, string modifiers, System.Collections.Generic.List<string> lines, int lineIndex, out string fieldName, out string typeName, out string qualifier, out bool isStatic, out bool isConstant, out bool isReadOnly, out bool isBitField, out bool isVolatile)
	{
		fieldName = "";
		typeName = "";
		qualifier = "";
		isStatic = false;
		isConstant = false;
		isReadOnly = false;
		isBitField = false;
		isVolatile = false;
		if (TextScanner.MatchesAt(line, 0, "export ", true, true, true))
		{
			line = TextScanner.ReplaceAll(line, "export ", "", false, true);
		}
		RemoveInline(ref line);
		RemoveStorageClass(ref line, true);
		line = TextScanner.ReplaceAll(line, "mutable ", "", false, true);
		// A single colon marks a bit field: a note is added and the method returns with the width
		// still in the line, leaving name and type empty.
		int colon = TextScanner.IndexOfCode(line, ':', 0);
		if (colon > -1 && line.Length > colon + 1 && line[colon + 1] != ':')
		{
			ConversionNotes.Add(NoteKind.TargetLanguageDoesNotAllowBitFields);
			isBitField = true;
			return;
		}
		// static is recorded before it is removed, and the recorded value is still passed to const
		// analysis, so "static const int N = 4;" can become constant.
		isStatic = TextScanner.IndexOfWord(line, Keywords.Static, 0, true) > -1;
		bool isThreadLocal = RemoveThreadLocal(ref line);
		RemoveRegister(ref line);
		if (isStatic)
		{
			line = TextScanner.ReplaceAll(line, Keywords.Static + " ", "", false, true);
		}
		if (modifiers.Length > 0)
		{
			line = TextScanner.GetIndent(line) + modifiers + " " + line.TrimStart(System.Array.Empty<char>());
		}
		if (App.IsCSharp)
		{
			if (!isReadOnly)
			{
				AnalyzeConst(ref line, false, isStatic, isThreadLocal, out isConstant, out isReadOnly);
			}
		}
		else
		{
			AnalyzeConst(ref line, false, isStatic, isThreadLocal, out isConstant, out isReadOnly);
		}
		isVolatile = TextScanner.IndexOfWord(line, "volatile ", 0, true) > -1;
		if (isVolatile)
		{
			line = TextScanner.ReplaceAll(line, "volatile ", "", false, true);
		}
		// Pointer stars and spaces are trimmed from the declared type before the field name and
		// base type name are derived.
		string declaredType = DeclarationParser.GetDeclaredType(line, -1, TypeParseOptions.None).TrimEnd(new char[] {'*', ' '}).TrimStart(System.Array.Empty<char>());
		fieldName = NameHelper.GetFieldName(line, declaredType, out qualifier);
		if (qualifier.Length > 0)
		{
			// A qualified "Q::name" in the line is collapsed to the bare field name.
			line = TextScanner.ReplaceAll(line, qualifier + "::" + fieldName, fieldName, false, true);
		}
		typeName = NameHelper.GetBaseTypeName(declaredType);
		// The "|" binds tighter than "&&", so this requires a type name, a field name and a class
		// name, plus either static or thread-local.
		if (typeName.Length > 0 && fieldName.Length > 0 && className.Length > 0 && isStatic | isThreadLocal)
		{
			int typeIndex = StringUtil.IndexOfOrdinal(line, declaredType);
			string pointerSuffix = "";
			char nextChar = TextScanner.NextNonSpaceChar(line, typeIndex + declaredType.Length);
			if (nextChar == '*' || nextChar == '&')
			{
				// The pointer suffix, "**", "*" or "&", is passed along so that
				// FindOutOfClassInitializer can match the definition's declarator.
				if (TextScanner.MatchesAt(line, typeIndex + declaredType.Length, "**", true, true, true))
				{
					pointerSuffix = "**";
				}
				else
				{
					pointerSuffix = nextChar.ToString();
				}
			}
			string initializer;
			FindOutOfClassInitializer(lines, lineIndex, className, fieldName, typeName, pointerSuffix, out initializer);
			if (initializer.Length > 0)
			{
				// For an array the initializer goes right after the closing bracket. Otherwise it
				// goes before the "," or ";" after the name, unless the line already assigns the
				// field.
				int arrayIndex = TextScanner.IndexOfWord(line, fieldName + "[", 0, true);
				if (arrayIndex > -1)
				{
					int openBracket = line.IndexOf('[', arrayIndex);
					int closeBracket = Brackets.FindClosingSquareBracket(line, openBracket);
					if (closeBracket > -1)
					{
						line = line.Insert(closeBracket + 1, initializer);
						return;
					}
				}
				else if (!line.Contains(fieldName + " =") && !line.Contains(fieldName + "="))
				{
					line = TextScanner.ReplaceAll(line, fieldName + ",", fieldName + initializer + ",", false, true);
					line = TextScanner.ReplaceAll(line, fieldName + ";", fieldName + initializer + ";", false, true);
				}
			}
		}
	}

	/// <summary>
	/// Rewrites a dereference of a variable, "*p" or "*(expr)", into an accessor call. start and
	/// end mark the variable's occurrence on entry and are reset to its new position, so the caller
	/// can keep scanning.
	/// </summary>
	public static void ConvertDereference(ref string line, string variable, string className, string accessor, bool isStatic, ref int start, ref int end)
	{
		accessor = NameHelper.GetAccessorName(accessor, className);
		// At position zero there is no room for a preceding "*", so nothing is done.
		if (start == 0)
		{
			return;
		}
		bool isCall = TextScanner.MatchesBefore(line, start - 1, "*(", true, true, true) || TextScanner.MatchesBefore(line, start - 1, "* (", true, true, true);
		if (isCall || TextScanner.MatchesBefore(line, start - 1, "*", true, true, true))
		{
			char nextChar = TextScanner.NextNonSpaceChar(line, end);
			// A following "." or "[" leaves the expression unchanged.
			if (nextChar == '.' || nextChar == '[')
			{
				return;
			}
			int starIndex = StringUtil.LastIndexOfOrdinal(line, "*", start);
			if (starIndex > 0)
			{
				char before = TextScanner.PreviousNonSpaceChar(line, starIndex - 1);
				// A "*" after an identifier character, ")" or "]" is a multiplication, not a
				// dereference, so it is left alone.
				if (CharUtil.IsLetter(before) || char.IsDigit(before) || before == '_')
				{
					return;
				}
				if (before == ')')
				{
					return;
				}
				if (before == ']')
				{
					return;
				}
			}
			if (isCall)
			{
				// The call form replaces everything from the "*" through the matching ")", and an
				// unmatched parenthesis aborts the rewrite.
				int openParen = line.LastIndexOf('(', start);
				int closeParen = Brackets.FindClosingParenthesis(line, openParen);
				if (closeParen == -1)
				{
					return;
				}
				string call = line.Substring(openParen, 1 + closeParen - openParen);
				if (isStatic)
				{
					line = StringUtil.ReplaceRange(line, starIndex, closeParen + 1 - starIndex, className + "." + accessor + call);
				}
				else
				{
					line = StringUtil.ReplaceRange(line, starIndex, closeParen + 1 - starIndex, call + "." + accessor + "()");
				}
			}
			else if (isStatic)
			{
				// With accessor A, a static access becomes "Class.A(p)", while an instance access
				// "y = *p + 1" becomes "y = p.A() + 1".
				line = StringUtil.ReplaceRange(line, starIndex, end - starIndex, className + "." + accessor + "(" + variable + ")");
			}
			else
			{
				line = StringUtil.ReplaceRange(line, starIndex, end - starIndex, variable + "." + accessor + "()");
			}
			start = TextScanner.IndexOfWord(line, variable, starIndex, true);
			end = start + variable.Length;
		}
	}

	/// <summary>
	/// Rewrites a "-&gt;" only when it sits exactly at position. With accessor A, "p-&gt;x" becomes
	/// "p.A().x".
	/// </summary>
	public static void ConvertArrow(ref string line, string className, string accessor, int position)
	{
		accessor = NameHelper.GetAccessorName(accessor, className);
		if (position < line.Length && TextScanner.MatchesAt(line, position, "->", false, true, true))
		{
			int arrowIndex = StringUtil.IndexOfOrdinal(line, "->", position);
			line = StringUtil.ReplaceRange(line, arrowIndex, "->".Length, "." + accessor + "().");
		}
	}

	public static bool ConvertInitializerList(ref string line, out bool isInitializerList, out string elementType, ref string typeName, string declaredType)
	{
		isInitializerList = false;
		elementType = "";

		// When initializer_list can be used unqualified, the type name is qualified first so the
		// comparison below also catches that form.
		if (NameHelper.IsStdNameInScope("initializer_list"))
		{
			typeName = TextScanner.ReplaceAll(typeName, "initializer_list", "std::initializer_list", true, true);
		}

		// Returns true only for exactly std::initializer_list, taking the element type from
		// declaredType's first template argument. Both the qualified and bare names in the line
		// become the vector target name.
		if (typeName == "std::initializer_list")
		{
			isInitializerList = true;
			elementType = Brackets.GetTemplateArgument(declaredType, 0);
			string vectorName = CollectionMapping.GetTargetName(CollectionKind.STLVector);
			line = line.Replace("std::initializer_list", vectorName);
			line = TextScanner.ReplaceAll(line, "initializer_list", vectorName, true, true);
			typeName = vectorName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// A "try" right after ")" is taken as a function-try-block. The whole body is commented out,
	/// and so is a catch only when it begins the next code line after the body. It returns true
	/// only when the body's end was found.
	/// </summary>
	public static bool ProcessFunctionTryBlock(ref string line, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		int tryIndex = TextScanner.IndexOfWord(line, Keywords.Try, 0, true);
		if (tryIndex > -1 && tryIndex > 0 && TextScanner.PreviousNonSpaceChar(line, tryIndex - 1) == ')')
		{
			int blockEnd = BlockUtil.FindBlockEnd(lines, lineIndex);
			if (blockEnd > -1)
			{
				ConversionNotes.Add(NoteKind.FunctionTryBlock);
				BlockUtil.CommentOutBlock(ref line, lines, lineIndex);
				int catchLine = DeclarationParser.NextCodeLine(lines, blockEnd + 1, true);
				if (catchLine > -1 && TextScanner.MatchesAt(lines[catchLine], 0, Keywords.Catch, true, true, true))
				{
					lines[catchLine] = Comments.CommentOut(lines[catchLine]);
					BlockUtil.CommentOutBlockAt(lines, catchLine);
				}
				return true;
			}
		}
		return false;
	}
}
