/*
 * Classifies lines of C++-style source and records what they declare in shared registries before
 * conversion, and supplies the string-level parsing helpers that this classification and other
 * converters use. AcquireSourceData drives the work: each call walks a line list for one
 * AcquisitionPass, keeps local brace, enum, template and access state, and asks GetDeclarationKind
 * what each line is. Depending on the pass, it then registers types, members, globals or inherited
 * base-class members. Scope and results live in shared statics such as ScopeState.Current,
 * TypeRegistry.Current, NamespaceRegistry and GlobalMembers, and App flags pick target-specific
 * spellings. Most other methods take one line of text and return a name, a kind, an index or a
 * rewritten line.
 */
using System;
using System.Collections.Generic;

internal static class Searching
{
	/// <summary>
	/// Dots are turned into "::" first, so "std.optional" and "std::optional" are treated alike.
	/// IsStdType then accepts the qualified form, or a bare "optional" only when the std namespace
	/// is implied and no user type or member has that name. IsValueTypeName relies on this after it
	/// turns "::" into dots.
	/// </summary>
	public static bool IsStdOptional(string typeName)
	{
		typeName = typeName.Replace(".", "::");
		if (IsStdType(typeName, "optional"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Decides whether a fragment is loose statements rather than declarations. Lines are examined
	/// in order, and the first one that settles the question returns. Blank lines, single
	/// characters, comment lines and lines that match no rule are passed over, and a fragment in
	/// which nothing decides counts as statements. Among preprocessor lines, only #include matters,
	/// and it marks the fragment as declarations.
	/// </summary>
	public static bool IsStatementSnippet(string source)
	{
		List<string> lines = new List<string>(CodeText.SplitLines(source));
		for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
		{
			// Carriage returns left by line splitting are removed before trimming. Lines of one
			// character, such as a lone brace, are not examined.
			string line = lines[lineIndex].TrimEnd('\r').Trim();
			if (line.Length > 1)
			{
				if (line[0] == '#')
				{
					if (StringHelper.StartsWithOrdinal(line, "#include"))
					{
						return false;
					}
				}
				else
				{
					// A leading '[' is an attribute, so the fragment holds declarations.
					if (line[0] == '[')
					{
						return false;
					}
					if (IsTemplateLine(line))
					{
						return false;
					}
					if (!StringHelper.StartsWithOrdinal(line, CommentHandling.LineCommentPrefix))
					{
						// An access label such as "public:" belongs to a type body, so the
						// fragment holds declarations.
						if (ContainsAccessSpecifier(line))
						{
							return false;
						}
						// An if, for, while, switch, catch, do, else or try line settles the
						// answer as statements before any further classification.
						if (IsControlStatement(line))
						{
							return true;
						}
						// The trailing comment is stripped before the block look-ahead and the
						// prefix tests, so only code is checked. The comment text itself is not
						// used here.
						string comment;
						CommentHandling.StripComment(ref line, out comment);
						// The prefix tests below run only when no block opens after this line. A
						// header followed by a body goes straight to classification.
						bool opensBlock = LineScanner.NextLineOpensBlock(line, lines, lineIndex);
						if (!opensBlock)
						{
							// A line starting with "auto ", or with output to cout or std::cout,
							// is taken as a statement. A function pointer declaration or a using
							// line is taken as a declaration.
							if (StringHelper.StartsWithOrdinal(line, Keyword.Auto + " "))
							{
								return true;
							}
							if (IsFunctionPointerDeclaration(line))
							{
								return false;
							}
							if (StringHelper.StartsWithOrdinal(line, "using"))
							{
								return false;
							}
							if (StringHelper.StartsWithOrdinal(line, "std::cout") || StringHelper.StartsWithOrdinal(line, "cout"))
							{
								return true;
							}
						}
						// Classified with no enclosing type name and no attributes, since a
						// fragment has no surrounding type context. followsTypeDefinition is false
						// here.
						DeclarationKind kind = GetDeclarationKind(line, opensBlock, "", lines, lineIndex, false, "");
						// A one-line call such as "print(x, 3);" is classified like a method
						// declaration, so its arguments decide. Each argument is tested as a
						// variable declaration, and any hit means a real prototype. Traced:
						// "print(x, 3);" tests "x;" and "3;", neither declares anything, so the
						// result is true; "void f(int a);" tests "int a;", which declares, so the
						// result is false. An empty argument list falls through and returns false
						// below as a method declaration.
						if (kind == DeclarationKind.MethodHeaderDeclaration && !opensBlock && StringHelper.EndsWithOrdinal(line, ");"))
						{
							int openParen = BracketMatcher.FindOpeningBracket(line, line.LastIndexOf(')'));
							if (openParen > -1)
							{
								string parameterList = BracketMatcher.ContentsBetween(line, openParen);
								if (parameterList.Length > 0)
								{
									string[] parameters = CodeText.SplitOutsideBrackets(parameterList, ',', false);
									for (int parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
									{
										string candidate;
										// VB source has no statement terminators, so ';' is
										// appended only for other source languages before the
										// declaration test.
										if (App.FromVB)
										{
											candidate = parameters[parameterIndex].Trim();
										}
										else
										{
											candidate = parameters[parameterIndex].Trim() + ";";
										}
										bool firstFlag;
										bool secondFlag;
										if (CodeAnalysis.IsVariableDeclaration(candidate, out firstFlag, out secondFlag))
										{
											return false;
										}
									}
									return true;
								}
							}
						}
						// A field-like line is a declaration if it says static, or if it assigns
						// to a "::"-qualified name, as in the static member definition "int
						// A::count = 0;". An unqualified one such as "int x = 5;" does not decide,
						// and the scan moves on.
						if (kind == DeclarationKind.FieldDeclaration)
						{
							if (CodeText.IndexOfWord(line, Keyword.Static, 0, true) > -1)
							{
								return false;
							}
							int equalsIndex = line.IndexOf('=');
							// Checking the character after '=' keeps a comparison "==" from being
							// read as an assignment.
							if (equalsIndex > -1 && line[equalsIndex + 1] != '=')
							{
								string name;
								// For an array target such as "int A::table[4] = {...}", the name
								// is read before the '['. When that bracket has no match, the
								// fragment counts as statements.
								if (CodeText.PreviousNonSpaceChar(line, equalsIndex - 1) == ']')
								{
									int closeSquare = line.LastIndexOf(']', equalsIndex - 1);
									int openSquare = BracketMatcher.FindOpeningSquare(line, closeSquare);
									if (openSquare > -1)
									{
										name = Identifiers.QualifiedNameBefore(line.Substring(0, openSquare), -1);
									}
									else
									{
										return true;
									}
								}
								else
								{
									name = Identifiers.QualifiedNameBefore(line.Substring(0, equalsIndex), -1);
								}
								if (name.Contains("::"))
								{
									return false;
								}
							}
						}
						else if (kind != DeclarationKind.Other)
						{
							// Any other recognised declaration kind (type, enum, namespace, method
							// header and so on) means the fragment holds declarations.
							return false;
						}
					}
				}
			}
		}
		// No line settled the question, so the fragment, including an empty one, is treated as
		// statements.
		return true;
	}

	/// <summary>
	/// True when the line contains an access label written as a word followed by a colon. Lines
	/// with no ':' at all return early. With a VB target, the capitalised "Public:", "Private:" and
	/// "Protected:" forms also count.
	/// </summary>
	private static bool ContainsAccessSpecifier(string line)
	{
		if (line.IndexOf(':') == -1)
		{
			return false;
		}
		if (CodeText.IndexOfWord(line, Keyword.Public + ":", 0, true) > -1 || CodeText.IndexOfWord(line, Keyword.Private + ":", 0, true) > -1 || CodeText.IndexOfWord(line, Keyword.Protected + ":", 0, true) > -1)
		{
			return true;
		}
		if (App.ToVB)
		{
			if (CodeText.IndexOfWord(line, "Public:", 0, true) > -1 || CodeText.IndexOfWord(line, "Private:", 0, true) > -1 || CodeText.IndexOfWord(line, "Protected:", 0, true) > -1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Scans one source text for one AcquisitionPass and registers what it declares. The Types pass
	/// registers types, enums, delegates, forward declarations, friends, operators, indexers and
	/// static methods. The Members pass converts headers and fields and registers members, enum
	/// members, globals and thrown types. The BaseClassMembers pass copies base members into
	/// derived types. startsInsideBody makes the first lines count as body text at depth 1,
	/// registerGlobals lets top-level functions and fields into GlobalMembers, and fileName is used
	/// only for logging.
	/// </summary>
	public static void AcquireSourceData(string source, AcquisitionPass pass, bool startsInsideBody, bool registerGlobals, string fileName)
	{
		// The logging flag and start time are read once; the elapsed ticks are logged in the
		// finally block.
		bool logEnabled = DiagnosticsLog.IsEnabled;
		int startTicks = Environment.TickCount;
		List<string> lines = new List<string>(CodeText.SplitLines(source));
		// processOnly is on between the "Dorbevo Process Only Start" and "Dorbevo Process Only
		// End" marker lines, and off while a suspend pair is open. While it is on, anonymous types
		// and enums are neither numbered nor registered.
		bool processOnly = false;
		bool processSuspended = false;
		// bodyDepth counts braces inside a method or other skipped body. When it returns to 0, the
		// scan leaves the body and classifies declarations again.
		bool insideBody = startsInsideBody;
		int bodyDepth;
		if (startsInsideBody)
		{
			bodyDepth = 1;
		}
		else
		{
			bodyDepth = 0;
		}
		// Separate counters name anonymous types: the first is "AnonymousClass", the second
		// "AnonymousClass2", the third "AnonymousClass3". Unnamed unions use the struct counter,
		// and enums have their own.
		int anonymousStructCount = 0;
		int anonymousClassCount = 0;
		int anonymousEnumCount = 0;
		// typeBraces tracks the brace depth of the type or enum being read. closedTypeName holds
		// the name of a type whose closing brace was not "};", so the next line is classified with
		// followsTypeDefinition set. Any line that is not a field declaration clears it.
		BraceCounter typeBraces = new BraceCounter();
		string closedTypeName = "";
		// A "template<...>" line stores its parameter list and header text here. The next type or
		// method header consumes them, and using lines and later declarations reset them, so they
		// never reach an unrelated declaration.
		List<string> templateParameters = null;
		string templateHeader = "";
		string currentNamespace = "";
		BraceCounter namespaceBraces = new BraceCounter();
		// Holds one entry per open #if: a copy of the scope state when the conditional opens a
		// scope, otherwise null. #else and #elif restore that copy, so each branch starts from the
		// same scope, and #endif pops the entry.
		Stack<ScopeState> conditionalScopes = new Stack<ScopeState>();
		bool insideEnum = false;
		bool isUnscopedEnum = false;
		string enumName = "";
		// The shared scope is reset and the acquisition flag set before any line is read. The flag
		// is cleared in the finally block even on cancellation or an exception, and
		// ToSourceTypeName and IsStdNamespaceImplied read it.
		ScopeState.Current.Reset();
		App.IsAcquiringSourceData = true;
		// accessStack holds one access label per open class, struct or union. Each type pushes its
		// default access and pops it at its closing brace. currentAccess mirrors the top of the
		// stack and is passed to converters and registries.
		InheritanceKind inheritance = InheritanceKind.NotApplicable;
		Stack<string> accessStack = new Stack<string>();
		string currentAccess = "";
		// Iterator member replacements for the standard containers are registered once, at the
		// start of the Types pass.
		if (pass == AcquisitionPass.Types)
		{
			RegisterStlIteratorMembers();
		}
		NamespaceRegistry.Reset();
		try
		{
			if (pass == AcquisitionPass.Members)
			{
				SourceAnalysis.Prepare(lines);
			}
			for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
			{
				// Cancellation is checked once per line; returning here still runs the finally
				// block.
				if (App.IsCancelled)
				{
					return;
				}
				string line = lines[lineIndex].TrimEnd('\r');
				// An exception thrown while handling a line is discarded by the matching catch,
				// and the scan continues with the next line.
				try
				{
					// originalIndex starts equal to lineIndex and is passed by reference to
					// converters that may move it independently of the loop index.
					int originalIndex = lineIndex;
					// Lines holding exactly "ignore" are skipped before logging or any other
					// handling.
					if (line == "ignore")
					{
						continue;
					}
					App.CurrentSourceLine = line;
					if (logEnabled)
					{
						DiagnosticsLog.LogLine(line, "AcquireSourceData(" + pass.ToString() + ")", fileName, false);
					}
					if (line.Trim().Length == 0)
					{
						continue;
					}
					// The marker tests run before comment lines are skipped, so markers written as
					// comments still take effect. Markers are matched at the end of the line:
					// Start turns processOnly on, Suspend Start turns it off and remembers the
					// suspension, Suspend End turns it back on, and End turns it off.
					if (!processOnly && StringHelper.EndsWithOrdinal(line, "Dorbevo Process Only Start"))
					{
						processOnly = true;
					}
					else if (processSuspended && StringHelper.EndsWithOrdinal(line, "Dorbevo Process Only Suspend End"))
					{
						processSuspended = false;
						processOnly = true;
					}
					else if (processOnly && StringHelper.EndsWithOrdinal(line, "Dorbevo Process Only End"))
					{
						processOnly = false;
					}
					else if (processOnly && line.EndsWith("Dorbevo Process Only Suspend Start"))
					{
						processOnly = false;
						processSuspended = true;
					}
					// Whole-line comments end here, after the markers have been checked.
					if (CodeText.StartsWithAt(line, 0, CommentHandling.LineCommentPrefix, true, true, true))
					{
						continue;
					}
					LineState.Reset();
					// Only #if, #else, #elif and #endif change state, using the VB spellings when
					// the source is VB. Every preprocessor line is then skipped.
					if (CodeText.StartsWithAt(line, 0, '#', true))
					{
						if (App.FromVB && StringHelper.StartsWithOrdinal(line.TrimStart(), "#If") || !App.FromVB && StringHelper.StartsWithOrdinal(line.TrimStart(), "#if"))
						{
							// ConditionalOpensScope looks ahead from the next line. A snapshot is
							// pushed only when the conditional opens a scope; otherwise null keeps
							// the stack in step with the matching #endif.
							if (CodeAnalysis.ConditionalOpensScope(lines, lineIndex + 1))
							{
								conditionalScopes.Push(ScopeState.Current.Copy);
							}
							else
							{
								conditionalScopes.Push(null);
							}
						}
						else if (App.FromVB && StringHelper.StartsWithOrdinal(line.TrimStart(), "#Else") || !App.FromVB && (StringHelper.StartsWithOrdinal(line.TrimStart(), "#else") || StringHelper.StartsWithOrdinal(line.TrimStart(), "#elif")))
						{
							// The entry is read with Peek rather than Pop, so a later #elif or
							// #else branch can restore the same snapshot again.
							if (conditionalScopes.Count > 0 && conditionalScopes.Peek() != null)
							{
								ScopeState.Current = conditionalScopes.Peek().Copy;
							}
						}
						else if (App.FromVB && StringHelper.StartsWithOrdinal(line.TrimStart(), "#End If") || !App.FromVB && StringHelper.StartsWithOrdinal(line.TrimStart(), "#endif"))
						{
							// An #endif with no open entry is ignored.
							if (conditionalScopes.Count > 0)
							{
								conditionalScopes.Pop();
							}
						}
						continue;
					}
					string comment;
					// The stripped comment is kept in comment; a __property header later passes it
					// on as the property's comment.
					CommentHandling.StripComment(ref line, out comment);
					App.CurrentLine = line;
					// A using line drops any pending template parameters, and "using namespace X;"
					// records X, for example "std" from "using namespace std;". In the Types pass,
					// ConvertUsingAlias may rewrite a type alias in place. Only such a rewritten
					// alias continues through the checks below; every other using line is skipped.
					if (CodeText.StartsWithAt(line, 0, "using ", true, true, true))
					{
						templateParameters = null;
						if (CodeText.StartsWithAt(line, 0, "using namespace ", true, true, true))
						{
							NamespaceRegistry.AddUsingNamespace(line.Trim().Substring("using namespace".Length).Trim().TrimEnd(';').TrimEnd());
						}
						bool isTypeAlias = false;
						if (pass == AcquisitionPass.Types)
						{
							string usingTarget = line.Trim().Substring("using".Length).Trim().TrimEnd(';').TrimEnd();
							isTypeAlias = DeclarationConverter.ConvertUsingAlias(ref line, usingTarget);
						}
						if (!isTypeAlias)
						{
							continue;
						}
					}
					bool isTypedef = false;
					bool isFunctionPointerTypedef = false;
					// typedef lines that have no '(' and end in ';' are plain aliases and are
					// skipped. The rest are rewritten by ParseTypedef, which reports whether the
					// result is a function pointer typedef.
					if (CodeText.StartsWithAt(line, 0, "typedef ", true, true, true))
					{
						if (line.IndexOf('(') == -1 && StringHelper.EndsWithChar(line, ';'))
						{
							continue;
						}
						isTypedef = true;
						isFunctionPointerTypedef = TypedefParser.ParseTypedef(ref line);
					}
					if (StringHelper.EndsWithChar(line, ';'))
					{
						// Friend lines are either "friend class X;" or "friend X;" with exactly
						// one space. They are recorded in the Types pass and skipped in every
						// pass.
						if (CodeText.StartsWithAt(line, 0, "friend class", true, true, true) || CodeText.StartsWithAt(line, 0, "friend ", true, true, true) && CodeText.CountChar(line.Trim(), ' ') == 1)
						{
							if (pass == AcquisitionPass.Types)
							{
								TypeRegistry.Current.AddFriendDeclaration(line);
							}
							continue;
						}
					}
					// Template headers are consumed here. An explicit specialisation "template<>"
					// (spaces ignored) has no parameters and leaves the pending values untouched.
					// Any other header replaces templateHeader and templateParameters for the
					// declaration that follows.
					if (IsTemplateLine(line))
					{
						if (!StringHelper.StartsWithOrdinal(StringHelper.RemoveWhitespace(line), "template<>"))
						{
							string requiresClause;
							ParseTemplateHeader(line, out templateHeader, out templateParameters, out requiresClause);
						}
						continue;
					}
					// Forward declarations such as "class Foo;" add a type in the Types pass and
					// are skipped in every pass.
					if (IsForwardDeclaration(line))
					{
						if (pass == AcquisitionPass.Types)
						{
							RegisterForwardDeclaration(line);
						}
						continue;
					}
					string trimmed = line.Trim();
					string attributes = "";
					// Leading attributes are moved into attributes, which GetDeclarationKind uses
					// to spot DllImport declarations and which converters receive. A line that
					// held only attributes is skipped.
					if (StringHelper.StartsWithChar(trimmed, '['))
					{
						MemberConverter.ExtractAttributes(ref line, out attributes);
						trimmed = line.Trim();
						if (trimmed.Length == 0)
						{
							continue;
						}
					}
					// The line's indentation is stored where ConvertFieldDeclarator reads it when
					// it inserts split declarators as new lines.
					CodeText.CurrentIndentation = CodeText.GetIndentation(line);
					// A lone '{' deepens both brace counters, and deepens the body depth only
					// while inside a body.
					if (trimmed == "{")
					{
						typeBraces.Open();
						if (insideBody)
						{
							bodyDepth++;
						}
						namespaceBraces.Open();
						continue;
					}
					// Closing brace. When typeBraces returns to zero, a type or enum has ended.
					// "};" leaves no name for a following declarator; otherwise closedTypeName
					// becomes the enum's name or the current type's name. Enums never began a
					// ScopeState type or pushed an access entry, so only types end the scope and
					// pop accessStack. Popping restores the enclosing type's access, or an empty
					// one.
					if (LineScanner.IsClosingBrace(trimmed))
					{
						typeBraces.Close();
						if (typeBraces.Depth == 0)
						{
							if (CodeText.EndsWithAt(line, -1, "};", true, true, true))
							{
								closedTypeName = "";
							}
							else if (insideEnum)
							{
								closedTypeName = enumName;
							}
							else
							{
								closedTypeName = ScopeState.Current.GetCurrentTypeName();
							}
							typeBraces.Deactivate();
							if (!insideEnum)
							{
								ScopeState.Current.EndType();
								if (accessStack.Count > 0)
								{
									accessStack.Pop();
									if (accessStack.Count > 0)
									{
										currentAccess = accessStack.Peek();
									}
									else
									{
										currentAccess = "";
									}
								}
							}
						}
						// Any closing brace ends an enum, because its body has no inner braces.
						if (insideEnum)
						{
							insideEnum = false;
							isUnscopedEnum = false;
							enumName = "";
						}
						// Leaving the last body brace returns the scan to declaration
						// classification.
						if (insideBody)
						{
							bodyDepth--;
							if (bodyDepth == 0)
							{
								insideBody = false;
							}
						}
						// Namespace braces are counted only inside a namespace. When they reach
						// zero, the namespace ends and currentNamespace becomes the enclosing
						// namespace's name.
						if (ScopeState.Current.NamespaceDepth > 0)
						{
							namespaceBraces.Close();
							if (namespaceBraces.Depth == 0)
							{
								namespaceBraces.Deactivate();
								ScopeState.Current.EndNamespace();
								currentNamespace = ScopeState.Current.GetNamespaceName();
							}
						}
						continue;
					}
					// In the Members pass, enum body lines become enum members. In a process-only
					// region an anonymous enum was never registered, so its lines are not added
					// and fall through to the general checks.
					if (insideEnum && pass == AcquisitionPass.Members)
					{
						if (!processOnly || !StringHelper.StartsWithOrdinal(enumName, "AnonymousEnum"))
						{
							AddEnumMembers(line, enumName, isUnscopedEnum);
							continue;
						}
					}
					string accessName;
					// An access label replaces the top of accessStack instead of pushing, which
					// keeps one entry per open type. Inside "class A" the stack is ["private"],
					// and "public:" makes it ["public"]. Outside any type the label is pushed.
					if (IsAccessSpecifier(line, out accessName))
					{
						currentAccess = accessName;
						if (accessStack.Count > 0)
						{
							accessStack.Pop();
						}
						accessStack.Push(currentAccess);
						continue;
					}
					// For VB output, trailing semicolons and spaces are removed first, and a line
					// that was only ';' is skipped.
					if (App.ToVB)
					{
						line = line.TrimEnd(';', ' ');
						if (line.Trim().Length == 0)
						{
							continue;
						}
					}
					DeclarationConverter.NormalizeLine(ref line, insideBody);
					// A line followed by a block is never a function pointer declaration, so the
					// function pointer test runs only when no block opens.
					bool opensBlock = LineScanner.NextLineOpensBlock(line, lines, lineIndex);
					bool isFunctionPointer;
					if (opensBlock)
					{
						isFunctionPointer = false;
					}
					else
					{
						isFunctionPointer = IsFunctionPointerDeclaration(line);
					}
					// A function pointer at type or namespace level becomes a delegate. A typedef
					// names the delegate itself; otherwise "Delegate" is appended to the variable
					// name. The name is qualified by the enclosing type: "void (*onClick)(int);"
					// inside class Widget gives "onClickDelegate", qualified
					// "Widget.onClickDelegate". The Types pass registers that type with its
					// signature, and the Members pass registers the variable as a field with that
					// qualified name.
					if (isFunctionPointer && !insideBody)
					{
						// A function pointer typedef declares only a type, so the Members pass
						// ignores it.
						if (pass == AcquisitionPass.Types || pass == AcquisitionPass.Members && !isTypedef)
						{
							int pointerNameEnd;
							string pointerName = GetFunctionPointerName(line, out pointerNameEnd);
							if (pointerName.Length > 0)
							{
								string delegateName;
								if (isTypedef)
								{
									delegateName = pointerName;
								}
								else
								{
									delegateName = pointerName + "Delegate";
								}
								string containingType = ScopeState.Current.CurrentQualifiedTypeName;
								string qualifiedName;
								if (containingType.Length > 0)
								{
									qualifiedName = containingType + "." + delegateName;
								}
								else
								{
									qualifiedName = delegateName;
								}
								if (pass == AcquisitionPass.Members && !isTypedef)
								{
									bool isPrivate = currentAccess == Keyword.Private;
									bool isProtected = currentAccess == Keyword.Protected;
									bool isStatic = CodeText.IndexOfWord(line, Keyword.Static, 0, true) > -1;
									TypeRegistry.Current.AddField(pointerName, isPrivate, isProtected, ScopeState.Current.GetCurrentTypeName(), qualifiedName, isStatic, false, false, TypeKind.FunctionPointerType, false, "", "", 0, false, false, false, null);
								}
								else if (pass == AcquisitionPass.Types)
								{
									TypeRegistry.Current.AddType(delegateName, qualifiedName, TypeKind.FunctionPointerType, (List<BaseTypeReference>)null);
									TypeInfo delegateType = TypeRegistry.Current.FindTypeByQualifiedName(qualifiedName);
									if (delegateType != null)
									{
										delegateType.SetFunctionPointerSignature(line, isFunctionPointerTypedef);
									}
								}
							}
							// In the Members pass the line also goes through signature conversion.
							// Unless that step asks to skip or stop, it then goes through the
							// function pointer field conversion. In every pass the line is then
							// consumed.
							if (pass == AcquisitionPass.Members)
							{
								DeclarationKind memberKind = DeclarationKind.Other;
								bool skipLine;
								bool stopProcessing;
								string convertedSignature;
								bool firstFlag;
								bool secondFlag;
								bool thirdFlag;
								DeclarationConverter.ConvertMemberSignature(ref line, ref memberKind, false, lines, ref lineIndex, null, ref originalIndex, opensBlock, ScopeState.Current.GetCurrentTypeName(), closedTypeName, attributes, currentNamespace, out skipLine, out stopProcessing, out convertedSignature, out firstFlag, out secondFlag, null, out thirdFlag, null);
								if (!skipLine && !stopProcessing)
								{
									DeclarationConverter.ConvertFunctionPointerField(ref line, lines, ref originalIndex, insideBody, false, false, currentAccess);
								}
							}
							continue;
						}
					}
					// Inside a body only throw statements matter, and only in the Members pass. A
					// function pointer declaration inside a body is not skipped here; it is
					// classified below as FunctionPointer.
					if (insideBody && !isFunctionPointer)
					{
						if (pass == AcquisitionPass.Members)
						{
							RegisterThrownType(line);
						}
						continue;
					}
					string currentTypeName = ScopeState.Current.GetCurrentTypeName();
					DeclarationKind kind;
					// Function pointers and function pointer typedefs take the FunctionPointer
					// kind directly. Other lines are classified, with followsTypeDefinition set
					// when the previous line closed a named type.
					if (isFunctionPointer | isFunctionPointerTypedef)
					{
						kind = DeclarationKind.FunctionPointer;
					}
					else
					{
						kind = GetDeclarationKind(line, opensBlock, currentTypeName, lines, lineIndex, closedTypeName.Length > 0, attributes);
					}
					// closedTypeName only survives into an immediately following field
					// declaration.
					if (kind != DeclarationKind.FieldDeclaration)
					{
						closedTypeName = "";
					}
					// Unrecognised lines are skipped. If a block opens after one, its contents are
					// treated as body text until the matching brace.
					if (kind == DeclarationKind.Other)
					{
						if (!insideBody && LineScanner.NextLineOpensBlock(line, lines, lineIndex))
						{
							insideBody = true;
						}
						continue;
					}
					bool isOutOfClassDefinition = false;
					// First switch, for method-like kinds. In the Types pass, static methods are
					// added to the current type with their parameter counts. In the Members pass
					// the header is prepared, converted and passed to ConvertMethod, except
					// property setters on managed targets and out-of-class definitions. The second
					// switch below does the per-kind bookkeeping.
					switch (kind)
					{
						case DeclarationKind.APIDeclaration:
						case DeclarationKind.DeclspecProperty:
						case DeclarationKind.AbstractMethodHeader:
						case DeclarationKind.MethodHeader:
						case DeclarationKind.MethodHeaderDeclaration:
							if (pass == AcquisitionPass.Types)
							{
								if (CodeText.IndexOfWord(line, Keyword.Static, 0, true) > -1)
								{
									TypeInfo currentType = TypeRegistry.Current.CurrentType;
									if (currentType != null)
									{
										int totalParameters;
										int requiredParameters;
										GetParameterCounts(line, out totalParameters, out requiredParameters);
										// The second argument is true unless the line contains the
										// property keyword as a word.
										currentType.AddMethod(GetMethodName(line), CodeText.IndexOfWord(line, Keyword.Property, 0, true) == -1, totalParameters, totalParameters, false, MemberOrigin.UserCode);
									}
								}
							}
							else if (pass == AcquisitionPass.Members)
							{
								if (!App.ToManagedTarget || CodeText.IndexOfWord(line, Keyword.Property + " set", 0, true) <= -1)
								{
									if (kind == DeclarationKind.DeclspecProperty || kind == DeclarationKind.MethodHeader)
									{
										// A definition such as "void Foo::bar()" at file level
										// belongs to a type declared elsewhere, so it is not
										// converted as a member here. Only body-opening kinds are
										// tested; a prototype ending in ';' is never treated as
										// out of class here.
										isOutOfClassDefinition = IsOutOfClassMemberDefinition(line, ScopeState.Current.TypeDepth);
									}
									if (!isOutOfClassDefinition)
									{
										bool skipLine;
										bool stopProcessing;
										string convertedSignature;
										bool firstHeaderFlag = false;
										bool secondHeaderFlag = false;
										// Any exception from the conversion chain below is
										// discarded, so a header that cannot be converted still
										// reaches the second switch.
										try
										{
											DeclarationConverter.PrepareMethodHeader(ref line, ref kind, lines, lineIndex);
											bool signatureFlag;
											bool unusedFlag;
											bool otherFlag;
											DeclarationConverter.ConvertMemberSignature(ref line, ref kind, false, lines, ref lineIndex, null, ref originalIndex, opensBlock, currentTypeName, closedTypeName, attributes, currentNamespace, out skipLine, out stopProcessing, out convertedSignature, out signatureFlag, out unusedFlag, null, out otherFlag, null);
											bool hasVirtualMethods = false;
											bool virtualStateKnown = false;
											if (!skipLine && !stopProcessing)
											{
												bool headerResult;
												string simplified;
												if (IsFunctionPointerDeclaration(line) && TrySimplifyFunctionPointer(line, out simplified))
												{
													MemberConverter.ConvertFunctionPointerReturn(ref line, ref simplified, null, lines, lineIndex, ref originalIndex, null, currentAccess);
												}
												DeclarationConverter.ConvertMethodHeader(ref line, kind, false, lines, lineIndex, currentTypeName, out stopProcessing, out convertedSignature, out firstHeaderFlag, out secondHeaderFlag, signatureFlag, out headerResult, out hasVirtualMethods, out virtualStateKnown);
											}
											// The virtual-method state reported by the header
											// conversion is stored on the current type, even when
											// the line is then skipped.
											if (virtualStateKnown)
											{
												TypeInfo currentType = TypeRegistry.Current.CurrentType;
												if (currentType != null)
												{
													currentType.SetHasVirtualMethods(hasVirtualMethods);
												}
											}
											if (skipLine)
											{
												continue;
											}
											// stopProcessing leaves this switch; the kind-specific
											// bookkeeping below still runs.
											if (stopProcessing)
											{
												break;
											}
											List<string> convertedLines = new List<string>();
											bool isStaticMember = CodeText.IndexOfOutsideStrings(line, Keyword.Static, 0, false, true) > -1;
											// Pending template parameters are handed to the scope
											// only for the ConvertMethod call and cleared
											// afterwards, so they apply to this method alone.
											ScopeState.Current.SetTemplateParameters(templateParameters);
											templateParameters = null;
											string methodLine = line;
											string propertyComment = "";
											// For a __property header, the comment becomes the
											// property comment and the keyword is removed from
											// line. methodLine was copied before the removal, so
											// ConvertMethod still sees the keyword while the
											// second switch sees the shortened line.
											if (kind == DeclarationKind.DeclspecProperty)
											{
												int propertyIndex = CodeText.IndexOfWord(line, "__property ", 0, true);
												if (propertyIndex > -1 && comment.Length > 0)
												{
													propertyComment = comment;
													comment = "";
													line = line.Remove(propertyIndex, "__property ".Length);
												}
											}
											bool methodFlag;
											bool methodResultFlag;
											MethodSignature methodSignature;
											MemberConverter.ConvertMethod(ref methodLine, null, lines, ref lineIndex, null, convertedSignature, out methodFlag, convertedLines, currentTypeName, null, firstHeaderFlag, isStaticMember, templateHeader, out methodResultFlag, secondHeaderFlag, null, true, kind, currentAccess, false, out methodSignature, propertyComment);
											ScopeState.Current.ClearTemplateParameters();
										}
										catch
										{
										}
									}
								}
							}
							break;
					}
					// Second switch: bookkeeping per kind. The type and method cases clear
					// templateHeader, so a template line applies only to the declaration right
					// after it.
					switch (kind)
					{
						case DeclarationKind.AbstractMethodHeader:
							// Pure virtual methods are recorded on the current type in the Members
							// pass.
							if (pass == AcquisitionPass.Members)
							{
								TypeInfo currentType = TypeRegistry.Current.CurrentType;
								if (currentType != null)
								{
									currentType.AddAbstractMethod(line);
								}
							}
							templateHeader = "";
							break;
						case DeclarationKind.DeclspecProperty:
							// A __property with a body enters body mode, so its accessor lines are
							// skipped.
							insideBody = true;
							templateHeader = "";
							break;
						case DeclarationKind.MethodHeader:
							// Runs for every header that is not a destructor. A '~' counts as a
							// destructor only at the start of the line or after "::", so a '~'
							// inside a default argument does not exclude the header.
							if (line.IndexOf('~') <= -1 || !CodeText.StartsWithAt(line, 0, '~', true) && !line.Contains("::~"))
							{
								// When ShouldReprocessLine or InlineMethods.TryHandle reports a
								// change, lineIndex is decremented before continue. The for loop
								// then revisits the same index, which now holds whatever the
								// helper left there, and body mode is cleared for that re-read.
								if (DeclarationConverter.ShouldReprocessLine(lines, lineIndex))
								{
									insideBody = false;
									lineIndex--;
									continue;
								}
								string methodName = GetMethodName(line);
								bool isStatic = CodeText.IndexOfOutsideStrings(line, Keyword.Static, 0, false, true) > -1;
								if (InlineMethods.TryHandle(lines, lineIndex, isStatic, null, methodName, currentAccess))
								{
									insideBody = false;
									lineIndex--;
									continue;
								}
								ScopeState.Current.SetTemplateParameters(templateParameters);
								templateParameters = null;
								// Enter the body at depth 0: the following '{' line raises the
								// depth to 1, and its matching '}' brings it back to 0, which ends
								// body mode.
								insideBody = true;
								bodyDepth = 0;
								// In the Types pass, "operator []" headers become indexers, and
								// other non-static operators defined inside a class are added as
								// operators.
								if (pass == AcquisitionPass.Types)
								{
									int subscriptIndex = StringHelper.IndexOfOrdinal(line, "operator []");
									if (subscriptIndex > -1)
									{
										TypeRegistry.Current.AddIndexer(line, currentTypeName, subscriptIndex);
									}
									else if (!isOutOfClassDefinition && CodeText.IndexOfWord(line, Keyword.Static, 0, true) == -1 && CodeText.StartsWithAt(methodName, 0, Keyword.Operator, false, false, true))
									{
										TypeInfo currentType = TypeRegistry.Current.CurrentType;
										if (currentType != null)
										{
											currentType.AddOperator(line);
										}
									}
								}
								else if (!isOutOfClassDefinition && pass == AcquisitionPass.Members && methodName != "main")
								{
									// Members pass, excluding main and out-of-class definitions. A
									// header whose name is not "::"-qualified is added to the
									// current type. At top level it is also added to
									// GlobalMembers; for Python output it must also be outside
									// every namespace.
									bool isQualified = false;
									int parenIndex = line.IndexOf('(');
									if (parenIndex > -1 && Identifiers.QualifiedNameBefore(line, parenIndex - 1).Contains("::"))
									{
										isQualified = true;
									}
									if (!isQualified)
									{
										bool registerGlobal;
										if (App.ToPython)
										{
											registerGlobal = registerGlobals && ScopeState.Current.TypeDepth == 0 && ScopeState.Current.NamespaceDepth == 0;
										}
										else
										{
											registerGlobal = registerGlobals && ScopeState.Current.TypeDepth == 0;
										}
										TypeInfo currentType;
										if (registerGlobal && methodName.Length > 0)
										{
											int totalParameters;
											int requiredParameters;
											GetParameterCounts(line, out totalParameters, out requiredParameters);
											// Traced: "int add(int a, int b = 1)" gives total 2
											// and required 1, since the required count stops at
											// the first parameter with a default.
											GlobalMembers.Add(methodName, ScopeState.Current.CurrentNamespace, true, requiredParameters, totalParameters);
										}
										currentType = TypeRegistry.Current.CurrentType;
										if (currentType != null)
										{
											currentType.AddMethodHeader(methodName, line, currentAccess);
										}
									}
								}
								templateHeader = "";
								ScopeState.Current.ClearTemplateParameters();
							}
							break;
						// Prototypes ending in ';' register operators (Types pass) or headers
						// (Members pass) but never enter a body. Destructor prototypes are
						// ignored.
						case DeclarationKind.MethodHeaderDeclaration:
							if (!CodeText.StartsWithAt(line, 0, '~', true))
							{
								ScopeState.Current.SetTemplateParameters(templateParameters);
								templateParameters = null;
								string declaredName = GetMethodName(line);
								if (pass == AcquisitionPass.Types)
								{
									if (CodeText.IndexOfWord(line, Keyword.Static, 0, true) == -1 && CodeText.StartsWithAt(declaredName, 0, Keyword.Operator, false, false, true))
									{
										TypeInfo currentType = TypeRegistry.Current.CurrentType;
										if (currentType != null)
										{
											currentType.AddOperator(line);
										}
									}
								}
								else if (pass == AcquisitionPass.Members)
								{
									TypeInfo currentType = TypeRegistry.Current.CurrentType;
									if (currentType != null)
									{
										currentType.AddMethodHeader(declaredName, line, currentAccess);
									}
								}
								templateHeader = "";
								ScopeState.Current.ClearTemplateParameters();
							}
							break;
						case DeclarationKind.ClassHeader:
						case DeclarationKind.StructureHeader:
						case DeclarationKind.UnionHeader:
						{
							// A new class starts private, and a struct or union starts public,
							// using VB capitalisation for VB output. This becomes the type's own
							// accessStack entry, popped at its closing brace.
							if (App.ToVB)
							{
								if (kind == DeclarationKind.ClassHeader)
								{
									currentAccess = "Private";
								}
								else
								{
									currentAccess = "Public";
								}
							}
							else if (kind == DeclarationKind.ClassHeader)
							{
								currentAccess = "private";
							}
							else
							{
								currentAccess = "public";
							}
							accessStack.Push(currentAccess);
							bool isClass;
							bool isStruct;
							string headerKeyword;
							string typeName;
							GetTypeHeaderInfo(line, kind, out isClass, out isStruct, out headerKeyword, out typeName);
							bool skipRegistration;
							List<BaseTypeReference> baseTypes;
							// Unions skip ProcessTypeHeader.
							if (kind != DeclarationKind.UnionHeader)
							{
								bool headerProcessed;
								DeclarationConverter.ProcessTypeHeader(ref line, headerKeyword, typeName, out headerProcessed);
							}
							skipRegistration = false;
							// Unnamed unions are named "AnonymousStruct", "AnonymousStruct2" and
							// so on; other unnamed types use "AnonymousClass". In a process-only
							// region the bare name is used and registration is skipped, so the
							// counters do not advance.
							if (kind == DeclarationKind.UnionHeader)
							{
								if (typeName.Length == 0)
								{
									typeName = "AnonymousStruct";
									if (processOnly)
									{
										skipRegistration = true;
									}
									else
									{
										anonymousStructCount++;
										if (anonymousStructCount > 1)
										{
											typeName += anonymousStructCount.ToString();
										}
									}
								}
							}
							else if (typeName.Length == 0)
							{
								typeName = "AnonymousClass";
								if (processOnly)
								{
									skipRegistration = true;
								}
								else
								{
									anonymousClassCount++;
									if (anonymousClassCount > 1)
									{
										typeName += anonymousClassCount.ToString();
									}
								}
							}
							// The brace counter and the scope start even when registration is
							// skipped, so the closing brace always has a type to end.
							typeBraces.Activate();
							ScopeState.Current.BeginType(typeName, templateParameters, TypeCategory.ClassType);
							templateParameters = null;
							baseTypes = new List<BaseTypeReference>();
							// Base classes are parsed for classes and structs. Bases reached
							// through private inheritance are not added to the registry, but every
							// parsed base is still kept on the scope.
							if (kind == DeclarationKind.ClassHeader || kind == DeclarationKind.StructureHeader)
							{
								DeclarationConverter.ParseBaseClasses(ref line, kind == DeclarationKind.StructureHeader, baseTypes, out inheritance);
								if (baseTypes.Count > 0 && inheritance != InheritanceKind.PrivateInheritance && pass == AcquisitionPass.Types)
								{
									foreach (BaseTypeReference baseType in baseTypes)
									{
										TypeRegistry.Current.AddBaseType(typeName, baseType.FullName);
									}
								}
								ScopeState.Current.SetBaseTypes(baseTypes);
							}
							if (!skipRegistration)
							{
								if (pass == AcquisitionPass.Types)
								{
									// Folder conversions also collect the type name and its base
									// names in ProjectTypes.
									if (App.IsFolderConversion)
									{
										ProjectTypes.Add(typeName);
										foreach (BaseTypeReference baseType in baseTypes)
										{
											ProjectTypes.Add(baseType.FullName);
										}
									}
									TypeKind typeKind = TypeKind.ClassicUserDefinedType;
									if (kind == DeclarationKind.ClassHeader || kind == DeclarationKind.StructureHeader)
									{
										TypeRegistry.Current.AddType(typeName, ScopeState.Current.CurrentQualifiedTypeName, ScopeState.Current.CurrentNesting, typeKind, baseTypes);
									}
									else
									{
										// Unions are registered without a base list.
										TypeRegistry.Current.AddType(typeName, ScopeState.Current.CurrentQualifiedTypeName, ScopeState.Current.CurrentNesting, typeKind, (List<BaseTypeReference>)null);
									}
									// BeginType above has already counted this type, so a depth
									// above 1 means it is nested, and its parent is marked as
									// having nested types.
									if (ScopeState.Current.TypeDepth > 1)
									{
										string parentName = ScopeState.Current.ParentQualifiedTypeName;
										TypeInfo parentType = TypeRegistry.Current.FindTypeByQualifiedName(parentName);
										if (parentType != null)
										{
											parentType.MarkHasNestedTypes();
										}
									}
									NamespaceRegistry.RegisterType(ScopeState.Current.CurrentNamespace, typeName);
								}
								else if (pass == AcquisitionPass.Members)
								{
									// In the Members pass, classes and structs get a pseudo-field
									// named by Keywords.This, typed as the class itself. They also
									// get one field named by Keywords.Base for each base class.
									if (kind != DeclarationKind.UnionHeader)
									{
										TypeRegistry.Current.AddField(Keywords.This, true, false, typeName, typeName, false, true, false, TypeKind.ClassicUserDefinedType, false, "", "", 0, false, false, false, null);
										foreach (BaseTypeReference baseType in baseTypes)
										{
											TypeRegistry.Current.AddField(Keywords.Base, true, false, typeName, baseType.Name, false, true, false, TypeKind.ClassicUserDefinedType, false, "", "", 0, false, false, false, null);
										}
									}
								}
								else if (pass == AcquisitionPass.BaseClassMembers)
								{
									// In the BaseClassMembers pass, the members of each base are
									// copied into the current type. AddBaseClassMembers does
									// nothing for a base that is not found in the registry.
									if (kind == DeclarationKind.ClassHeader || kind == DeclarationKind.StructureHeader)
									{
										if (baseTypes != null)
										{
											foreach (BaseTypeReference baseType in baseTypes)
											{
												AddBaseClassMembers(TypeRegistry.Current.CurrentType, baseType.Name, baseType.TemplateArity, baseType.TemplateArguments, inheritance);
											}
										}
									}
								}
							}
							templateHeader = "";
							break;
						}
						case DeclarationKind.EnumHeader:
						{
							// The enum's name comes from the header. Unnamed enums become
							// "AnonymousEnum", "AnonymousEnum2" and so on, or stay unregistered
							// inside a process-only region.
							insideEnum = true;
							enumName = GetEnumName(line);
							bool skipEnumRegistration = false;
							if (enumName.Length == 0)
							{
								enumName = "AnonymousEnum";
								if (processOnly)
								{
									skipEnumRegistration = true;
								}
								else
								{
									anonymousEnumCount++;
									if (anonymousEnumCount > 1)
									{
										enumName += anonymousEnumCount.ToString();
									}
								}
							}
							typeBraces.Activate();
							// In the Types pass, the enum is added as an enum, to the namespace
							// registry, and as a type qualified by the enclosing type, for example
							// "Widget.Color". For Java output, the helper methods forValue and
							// valueOf (one argument) and getValue and values (no arguments) are
							// added to it.
							if (pass == AcquisitionPass.Types && !skipEnumRegistration)
							{
								TypeRegistry.Current.AddEnum(enumName);
								if (App.IsFolderConversion)
								{
									ProjectTypes.Add(enumName);
								}
								NamespaceRegistry.RegisterType(ScopeState.Current.CurrentNamespace, enumName);
								string containingType = ScopeState.Current.CurrentQualifiedTypeName;
								string qualifiedEnumName;
								if (containingType.Length > 0)
								{
									qualifiedEnumName = containingType + "." + enumName;
								}
								else
								{
									qualifiedEnumName = enumName;
								}
								TypeRegistry.Current.AddType(enumName, qualifiedEnumName, TypeKind.EnumType, (List<BaseTypeReference>)null);
								if (App.ToJava)
								{
									TypeInfo enumType = TypeRegistry.Current.CurrentType;
									if (enumType != null)
									{
										enumType.AddMethod("forValue", true, 1, 1, false, MemberOrigin.UserCode);
										enumType.AddMethod("getValue", true, 0, 0, false, MemberOrigin.UserCode);
										enumType.AddMethod("values", true, 0, 0, false, MemberOrigin.UserCode);
										enumType.AddMethod("valueOf", true, 1, 1, false, MemberOrigin.UserCode);
									}
								}
								// An enum begins no ScopeState type, so any depth above 0 means it
								// sits inside a type.
								if (ScopeState.Current.TypeDepth > 0)
								{
									string outerName = ScopeState.Current.CurrentQualifiedTypeName;
									TypeInfo outerType = TypeRegistry.Current.FindTypeByQualifiedName(outerName);
									if (outerType != null)
									{
										outerType.MarkHasNestedTypes();
									}
								}
							}
							// If neither "enum class" nor "enum struct" appears, the enum is
							// unscoped, and its members are also recorded in UnscopedEnums.
							if (CodeText.IndexOfOutsideStrings(line, Keyword.Enum + " " + Keyword.Class, 0, false, true) == -1 && CodeText.IndexOfOutsideStrings(line, Keyword.Enum + " " + Keyword.Struct, 0, false, true) == -1)
							{
								isUnscopedEnum = true;
							}
							break;
						}
						case DeclarationKind.NamespaceStatement:
							currentNamespace = GetNamespaceName(line);
							// The new namespace name is entered on the scope and its braces are
							// counted from here; NamespaceTracker receives the scope's full
							// namespace.
							ScopeState.Current.BeginNamespace(currentNamespace);
							namespaceBraces.Activate();
							NamespaceTracker.Enter(ScopeState.Current.CurrentNamespace);
							break;
						case DeclarationKind.FieldDeclaration:
							// In the Members pass, fields other than extern ones are converted by
							// ConvertField, which reports the field name and any namespace it was
							// qualified with. A field becomes global at top level (for Python
							// output, also outside namespaces) or whenever it names a namespace,
							// as in "int ns::count = 0;", which registers it under that namespace.
							// Fields pass false and -1 counts, where functions pass true and their
							// parameter counts.
							if (pass == AcquisitionPass.Members && CodeText.IndexOfOutsideStrings(line, Keyword.Extern, 0, false, true) <= -1)
							{
								string fieldName;
								string fieldNamespace;
								MemberConverter.ConvertField(ref line, lines, lineIndex, ref originalIndex, currentTypeName, closedTypeName, out fieldName, currentAccess, true, out fieldNamespace);
								closedTypeName = "";
								if (pass == AcquisitionPass.Members)
								{
									bool registerGlobal;
									if (App.ToPython)
									{
										registerGlobal = registerGlobals && ScopeState.Current.TypeDepth == 0 && ScopeState.Current.NamespaceDepth == 0;
									}
									else
									{
										registerGlobal = registerGlobals && ScopeState.Current.TypeDepth == 0;
									}
									if (!registerGlobal && fieldNamespace.Length > 0)
									{
										registerGlobal = true;
									}
									if (registerGlobal && fieldName.Length > 0)
									{
										if (fieldNamespace.Length > 0)
										{
											GlobalMembers.Add(fieldName, fieldNamespace, false, -1, -1);
										}
										else
										{
											GlobalMembers.Add(fieldName, ScopeState.Current.CurrentNamespace, false, -1, -1);
										}
									}
								}
							}
							break;
					}
				}
				catch
				{
				}
			}
		}
		finally
		{
			// The acquisition flag is cleared however the loop ends.
			App.IsAcquiringSourceData = false;
			if (logEnabled)
			{
				DiagnosticsLog.LogTiming(fileName, Environment.TickCount - startTicks, "ASD");
			}
		}
	}

	/// <summary>
	/// Registers a forward-declared class or struct as a type qualified by the enclosing type. If
	/// both words appear, class wins. Enum forward declarations, and lines with no name after the
	/// keyword, add nothing.
	/// </summary>
	private static void RegisterForwardDeclaration(string line)
	{
		bool isClass = CodeText.IndexOfWord(line, Keyword.Class, 0, true) > -1;
		bool isStruct = CodeText.IndexOfWord(line, Keyword.Struct, 0, true) > -1;
		if (isClass | isStruct)
		{
			string keyword;
			if (isClass)
			{
				keyword = Keyword.Class;
			}
			else
			{
				keyword = Keyword.Struct;
			}
			string typeName = GetNameAfterKeyword(line, keyword);
			if (typeName.Length == 0)
			{
				return;
			}
			TypeKind typeKind = TypeKind.ClassicUserDefinedType;
			string containingType = ScopeState.Current.CurrentQualifiedTypeName;
			string qualifiedName;
			if (containingType.Length > 0)
			{
				qualifiedName = containingType + "." + typeName;
			}
			else
			{
				qualifiedName = typeName;
			}
			TypeRegistry.Current.AddType(typeName, qualifiedName, typeKind, (List<BaseTypeReference>)null);
		}
	}

	/// <summary>
	/// Adds every member found on one enum body line. The line is split on top-level commas,
	/// attributes are removed, and each name is read from the start, so "Red = 1, Green," gives Red
	/// and Green. Inside class Palette with enum Color, the qualified enum name is "Palette.Color".
	/// Members of unscoped enums are also recorded with their containing type. For VB output a
	/// trailing comma is removed first, and empty parts are skipped.
	/// </summary>
	private static void AddEnumMembers(string line, string enumName, bool isUnscoped)
	{
		if (App.ToVB)
		{
			line = line.TrimEnd(',');
		}
		if (line.Trim().Length > 0)
		{
			string containingType = ScopeState.Current.CurrentQualifiedTypeName;
			foreach (string part in CodeText.SplitOutsideBrackets(line, ',', false))
			{
				string member = part.Trim();
				if (member.Length != 0)
				{
					if (StringHelper.StartsWithChar(member, '['))
					{
						AttributeHandling.RemoveAttributes(ref member);
					}
					string memberName = Identifiers.NameAfter(member, 0);
					if (isUnscoped)
					{
						UnscopedEnums.AddMember(enumName, memberName, containingType);
					}
					string qualifiedEnumName;
					if (ScopeState.Current.CurrentQualifiedTypeName.Length > 0)
					{
						qualifiedEnumName = containingType + "." + enumName;
					}
					else
					{
						qualifiedEnumName = enumName;
					}
					TypeRegistry.Current.AddEnumMember(memberName, enumName, qualifiedEnumName);
				}
			}
		}
	}

	/// <summary>
	/// Marks a registered type as thrown when the line is "throw T..." or "throw new T...".
	/// Template arguments right after the name set the arity, so "throw Error&lt;int,
	/// char&gt;(...)" looks up Error with the count reported by CountTemplateArguments.
	/// Unregistered or invalid names are ignored.
	/// </summary>
	private static void RegisterThrownType(string line)
	{
		if (CodeText.StartsWithAt(line, 0, "throw ", true, true, true))
		{
			string typeName;
			if (CodeText.StartsWithAt(line, 0, "throw " + Keywords.New + " ", true, true, true))
			{
				typeName = Identifiers.TypeNameAfter(line.TrimStart().Substring("throw new ".Length), 0);
			}
			else
			{
				typeName = Identifiers.TypeNameAfter(line.TrimStart().Substring("throw ".Length), 0);
			}
			if (typeName.Length > 0 && Identifiers.IsValidIdentifier(typeName))
			{
				int templateArity = 0;
				// The end of the name is taken from its first whole-word occurrence in the line.
				int afterName = CodeText.IndexOfWord(line, typeName, 0, true) + typeName.Length;
				TypeInfo thrownType;
				if (afterName < line.Length)
				{
					string rest = line.Substring(afterName).Trim();
					if (StringHelper.StartsWithChar(rest, '<'))
					{
						int closeAngle = BracketMatcher.FindClosingAngle(rest, 0);
						if (closeAngle > 0)
						{
							templateArity = TypeNames.CountTemplateArguments(rest.Substring(0, closeAngle + 1));
						}
					}
				}
				thrownType = TypeRegistry.Current.FindType(typeName, templateArity);
				if (thrownType != null)
				{
					thrownType.MarkAsThrown();
				}
			}
		}
	}

	/// <summary>
	/// Copies a base type's members into derivedType, then does the same for each of the base's own
	/// bases, so indirect members arrive too. Template parameters are mapped to arguments only for
	/// a direct base written with explicit arguments; indirect bases get none, and every level
	/// shares the same inheritance kind. A missing derived or base type, or cancellation during the
	/// recursion, stops the copy.
	/// </summary>
	private static void AddBaseClassMembers(TypeInfo derivedType, string baseName, int templateArity, string templateArguments, InheritanceKind inheritance)
	{
		if (derivedType == null)
		{
			return;
		}
		TypeInfo baseType = TypeRegistry.Current.FindTypeByQualifiedName(baseName, templateArity);
		if (baseType == null)
		{
			return;
		}
		// A base whose name without template arguments equals the derived type's name is not
		// merged into it.
		string plainBaseName = CodeAnalysis.RemoveTemplateArguments(baseName);
		if (derivedType.Name == plainBaseName)
		{
			return;
		}
		List<string> arguments;
		List<string> parameters;
		if (templateArguments.Length > 0)
		{
			parameters = baseType.TemplateParameters;
			arguments = TypeNames.SplitTemplateArguments(templateArguments);
		}
		else
		{
			parameters = null;
			arguments = null;
		}
		derivedType.AddBaseTypeInfo(baseType);
		TypeRegistry.Current.AddInheritedMembers(baseType.Members, parameters, arguments, derivedType.Name, derivedType.TemplateArity, ScopeState.Current.CurrentFile, ScopeState.Current.CurrentNamespace, inheritance);
		if (baseType.BaseTypes != null)
		{
			foreach (BaseTypeReference indirectBase in baseType.BaseTypes)
			{
				if (App.IsCancelled)
				{
					return;
				}
				AddBaseClassMembers(derivedType, indirectBase.Name, indirectBase.TemplateArity, "", inheritance);
			}
		}
	}

	/// <summary>
	/// Classifies a line that may stand as a braceless statement. After trailing ';' and spaces are
	/// trimmed, "{" and "}" set their own flags. The exact keywords else, return, try, do, throw,
	/// break and continue keep isBlockStatement true, and else, try, do and break also set their
	/// flag. Anything else, or any line followed by a block, gives false; the braces are tested
	/// before opensBlock.
	/// </summary>
	public static void ClassifyBlockStatement(string line, bool opensBlock, out bool isBlockStatement, out bool isTry, out bool isElse, out bool isDo, out bool isBreak, out bool isOpeningBrace, out bool isClosingBrace)
	{
		string statement = line.TrimEnd(';', ' ').Trim();
		isBlockStatement = true;
		isOpeningBrace = false;
		isClosingBrace = false;
		isTry = false;
		isElse = false;
		isDo = false;
		isBreak = false;
		if (statement == "{")
		{
			isOpeningBrace = true;
			return;
		}
		if (statement == "}")
		{
			isClosingBrace = true;
			return;
		}
		if (opensBlock)
		{
			isBlockStatement = false;
			return;
		}
		if (statement == Keyword.Else)
		{
			isElse = true;
			return;
		}
		if (statement == Keyword.Return)
		{
			return;
		}
		if (statement == Keyword.Try)
		{
			isTry = true;
			return;
		}
		if (statement == Keyword.Do)
		{
			isDo = true;
			return;
		}
		if (statement == Keyword.Throw)
		{
			return;
		}
		if (statement == Keyword.Break)
		{
			isBreak = true;
			return;
		}
		if (statement == Keyword.Continue)
		{
			return;
		}
		isBlockStatement = false;
	}

	/// <summary>
	/// Classifies one line. Lines followed by a block are tested as enum, class, struct, namespace,
	/// union and method headers, in that order; enum goes first because "enum class X" also
	/// contains the class keyword. Lines ending in ';', or any line from VB source, are tested as
	/// prototypes, assignments, access redeclarations, namespace aliases and fields. Everything
	/// else is Other.
	/// </summary>
	public static DeclarationKind GetDeclarationKind(string line, bool opensBlock, string currentTypeName, List<string> lines, int lineIndex, bool followsTypeDefinition, string attributes)
	{
		TypeNames.Normalize(ref line);
		if (App.ToVB)
		{
			TypeNames.NormalizeForVB(ref line);
		}
		if (opensBlock)
		{
			if (IsEnumHeader(line))
			{
				return DeclarationKind.EnumHeader;
			}
			if (IsClassHeader(line))
			{
				return DeclarationKind.ClassHeader;
			}
			if (IsStructHeader(line))
			{
				return DeclarationKind.StructureHeader;
			}
			// A bare namespace with no name is an anonymous namespace.
			if (CodeText.StartsWithAt(line, 0, "namespace ", true, true, true) || line.Trim() == "namespace")
			{
				return DeclarationKind.NamespaceStatement;
			}
			if (IsUnionHeader(line))
			{
				return DeclarationKind.UnionHeader;
			}
			if (IsMethodHeader(line, currentTypeName, true))
			{
				if (IsDeclspecProperty(line))
				{
					return DeclarationKind.DeclspecProperty;
				}
				return DeclarationKind.MethodHeader;
			}
		}
		else if (StringHelper.EndsWithChar(line, ';') || App.FromVB)
		{
			// A prototype is abstract when it ends in "= 0", an API declaration when its
			// attributes contain DllImport, and a plain method declaration otherwise.
			if (IsMethodHeader(line, currentTypeName, false))
			{
				if (IsPureVirtual(line))
				{
					return DeclarationKind.AbstractMethodHeader;
				}
				if (IsApiDeclaration(line, attributes))
				{
					return DeclarationKind.APIDeclaration;
				}
				return DeclarationKind.MethodHeaderDeclaration;
			}
			int equalsIndex = CodeText.IndexOfOutsideStrings(line, '=', 0);
			// When the whole text before '=' is one qualified name, as in "x = 5;" or "A::b = 1;",
			// the line is an assignment statement (Other). Directly after a type definition it is
			// taken as a field instead.
			if (equalsIndex > -1 && Identifiers.QualifiedNameBefore(line.Substring(0, equalsIndex).Trim(), -1) == line.Substring(0, equalsIndex).Trim())
			{
				if (followsTypeDefinition)
				{
					return DeclarationKind.FieldDeclaration;
				}
				return DeclarationKind.Other;
			}
			int parenIndex = CodeText.IndexOfOutsideStrings(line, '(', 0);
			if (parenIndex == -1 || App.FromVB && CodeText.StartsWithAt(line, parenIndex, "(Of ", false, true, true))
			{
				// Without a parameter list, a line that is only a type name, such as
				// "Base::member;", is an access redeclaration, and a line starting with namespace
				// is an alias.
				if (!followsTypeDefinition && line.Trim().TrimEnd(';') == Identifiers.TypeNameAfter(line, 0))
				{
					return DeclarationKind.AccessRedeclaration;
				}
				if (CodeText.StartsWithAt(line, 0, "namespace ", true, true, true))
				{
					return DeclarationKind.NamespaceAlias;
				}
				// For VB output, a comma list of plain identifiers such as "a, b, c", or any list
				// ending in ',', is Other. Any part that is not a bare identifier, as in "int a,
				// b", makes the line a field.
				if (App.ToVB && line.IndexOf(',') > -1 && !followsTypeDefinition)
				{
					if (StringHelper.EndsWithChar(line, ','))
					{
						return DeclarationKind.Other;
					}
					foreach (string part in CodeText.SplitOutsideBrackets(line, ',', false))
					{
						if (!Identifiers.IsValidIdentifier(part.Trim()))
						{
							return DeclarationKind.FieldDeclaration;
						}
					}
					return DeclarationKind.Other;
				}
				// Any other line without a parameter list is a field.
				return DeclarationKind.FieldDeclaration;
			}
			// A '=' before the first '(' means an initialised field, as in "int x = f(1);". A '('
			// followed by '{', as in "std::vector<int> v({1, 2});", is constructor-style
			// initialisation.
			if (equalsIndex > -1 && equalsIndex < parenIndex)
			{
				return DeclarationKind.FieldDeclaration;
			}
			if (CodeText.NextNonSpaceChar(line, parenIndex + 1) == '{')
			{
				return DeclarationKind.FieldDeclaration;
			}
		}
		return DeclarationKind.Other;
	}

	/// <summary>
	/// Returns the name after the first occurrence of word, skipping '*', '&amp;', '[', ']', ','
	/// and spaces. A "::"-qualified name is split at its last separator: with word "class", "class
	/// ns::inner::Foo" returns "Foo" and sets qualifier to "ns::inner".
	/// </summary>
	public static string GetNameAfter(string line, string word, out string qualifier)
	{
		qualifier = "";
		int wordIndex = StringHelper.IndexOfOrdinal(line, word);
		string name = Identifiers.TypeNameAfter(line.Substring(wordIndex + word.Length).TrimStart('*', ' ', '&', '[', ']', ','), 0);
		if (name.Contains("::"))
		{
			int separatorIndex = StringHelper.LastIndexOfOrdinal(name, "::");
			qualifier = name.Substring(0, separatorIndex);
			return name.Substring(separatorIndex + 2);
		}
		return name;
	}

	/// <summary>
	/// True when enum appears as a word and the line has no '('.
	/// </summary>
	public static bool IsEnumHeader(string line)
	{
		if (CodeText.IndexOfWord(line, Keyword.Enum, 0, true) > -1 && line.IndexOf('(') == -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A line is pure virtual when, with spaces removed and ';' trimmed, it ends in "=0", as in
	/// "virtual void draw() = 0;". Lines that contain the class keyword are excluded.
	/// </summary>
	private static bool IsPureVirtual(string line)
	{
		if (StringHelper.EndsWithOrdinal(StringHelper.RemoveWhitespace(line.Trim().TrimEnd(';')), "=0") && CodeText.IndexOfWord(line, Keyword.Class, 0, true) == -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// An imported function: the attributes mention DllImport and the line has a parameter list.
	/// </summary>
	public static bool IsApiDeclaration(string line, string attributes)
	{
		if (CodeText.IndexOfOutsideStrings(attributes, "DllImport", 0, false, true) > -1 && CodeText.IndexOfOutsideStrings(line, '(', 0) > -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the function pointer's name, the qualified identifier just before the ')' that
	/// closes the first parenthesis group, and sets nameEnd just past it. "void (*handler)(int)"
	/// gives "handler". For an array of pointers, "void (*table[4])(int)", the name is read before
	/// the '[', giving "table". Unbalanced parentheses or an unmatched ']' give "" with nameEnd at
	/// -1.
	/// </summary>
	public static string GetFunctionPointerName(string line, out int nameEnd)
	{
		nameEnd = -1;
		int openParen = CodeText.IndexOfOutsideStrings(line, '(', 0);
		int closeParen = BracketMatcher.FindClosingBracket(line, openParen);
		if (closeParen == -1)
		{
			return "";
		}
		int closeSquare;
		int openSquare;
		string name;
		if (CodeText.PreviousNonSpaceChar(line, closeParen - 1) == ']')
		{
			closeSquare = line.LastIndexOf(']', closeParen - 1);
			openSquare = BracketMatcher.FindOpeningSquare(line, closeSquare);
			if (openSquare > -1)
			{
				name = Identifiers.QualifiedNameBefore(line.Substring(0, openSquare), -1);
				nameEnd = StringHelper.LastIndexOfOrdinal(line, name, openSquare) + name.Length;
				return name;
			}
			return "";
		}
		string pointerName = Identifiers.QualifiedNameBefore(line.Substring(0, closeParen), -1);
		nameEnd = StringHelper.LastIndexOfOrdinal(line, pointerName, closeParen) + pointerName.Length;
		return pointerName;
	}

	public static bool IsFunctionPointerDeclaration(string line)
	{
		string converted;
		return IsFunctionPointerDeclaration(line, false, out converted);
	}

	/// <summary>
	/// Recognises the form "R (*name)(params)". A line fails if it starts with '(' or '*', ends
	/// with ']', has no leading type name, starts with return, has operator or '=' before its first
	/// '(', or has no '*' inside the first group. When the first group is followed by a second
	/// group that closes, the line is a function pointer.
	/// </summary>
	public static bool IsFunctionPointerDeclaration(string line, bool convertToPointerSyntax, out string converted)
	{
		converted = "";
		if (CodeText.StartsWithAt(line, 0, '(', true))
		{
			return false;
		}
		if (CodeText.StartsWithAt(line, 0, '*', true))
		{
			return false;
		}
		if (CodeText.EndsWithAt(line, -1, ']', true))
		{
			return false;
		}
		string firstName = Identifiers.TypeNameAfter(line.TrimStart(), 0);
		if (firstName.Length == 0)
		{
			return false;
		}
		if (CodeText.StartsWithAt(line, 0, Keywords.Return, true, false, true))
		{
			return false;
		}
		int openParen = CodeText.IndexOfOutsideStrings(line, '(', 0);
		if (openParen > -1)
		{
			if (CodeText.IndexOfOutsideStrings(line.Substring(0, openParen), Keyword.Operator, 0, false, true) > -1)
			{
				return false;
			}
			int equalsIndex = line.IndexOf('=');
			if (equalsIndex > -1 && equalsIndex < openParen)
			{
				return false;
			}
			int closeParen = BracketMatcher.FindClosingBracket(line, openParen);
			int starIndex = CodeText.IndexOfOutsideStrings(line, '*', openParen);
			if (starIndex == -1 || starIndex > closeParen)
			{
				return false;
			}
			int parameterListStart;
			if (line.Length > closeParen + 1 && CodeText.NextNonSpaceChar(line, closeParen + 1) == '(')
			{
				parameterListStart = line.IndexOf('(', closeParen);
				if (BracketMatcher.FindClosingBracket(line, parameterListStart) == -1)
				{
					return false;
				}
				return true;
			}
			// With convertToPointerSyntax set, a declaration whose type name is not directly
			// followed by '(' or '[' is rewritten into pointer form. The ')' is inserted first, at
			// the higher index, so afterFirstName stays valid: "Foo bar(int* p)" becomes "Foo(*
			// bar)(int* p)".
			int afterFirstName = StringHelper.IndexOfOrdinal(line, firstName) + firstName.Length;
			char nextChar = CodeText.NextNonSpaceChar(line, afterFirstName);
			if (convertToPointerSyntax && nextChar != '(' && nextChar != '[')
			{
				string result = line;
				result = result.Insert(openParen, ")");
				result = result.Insert(afterFirstName, "(*");
				converted = result;
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Renames an operator method whose name already exists on the type with one parameter: "plus"
	/// becomes "op_plus", or "operator_plus" when "op_plus" is also taken. Only one-parameter
	/// methods are checked.
	/// </summary>
	public static string GetOperatorMethodName(string name, string typeName)
	{
		if (TypeRegistry.Current.HasMethod(name, 1, typeName))
		{
			if (TypeRegistry.Current.HasMethod("op_" + name, 1, typeName))
			{
				name = "operator_" + name;
			}
			else
			{
				name = "op_" + name;
			}
		}
		return name;
	}

	/// <summary>
	/// Spaces are removed first, so "template &lt;typename T&gt;" matches too.
	/// </summary>
	public static bool IsTemplateLine(string line)
	{
		if (StringHelper.StartsWithOrdinal(StringHelper.RemoveWhitespace(line), "template<"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the expression that ends just before index, after trailing spaces, '*' and '&amp;'
	/// are dropped; in other words, the type in front of a declarator.
	/// </summary>
	public static string GetTypeBefore(string line, int index)
	{
		string beforeIndex = line.Substring(0, index).TrimEnd(' ', '*', '&');
		return CodeAnalysis.ExpressionBefore(beforeIndex, beforeIndex.Length, ExpressionMode.None).Trim();
	}

	/// <summary>
	/// Whether a header at file level defines a member of some type; inside a type the answer is
	/// always false. True for destructors "X::~X", for constructors "X::X", when "::" sits directly
	/// before the name in front of the last parameter list (as in "int Foo::size()"), and for
	/// conversion operators such as "Foo::operator bool()".
	/// </summary>
	public static bool IsOutOfClassMemberDefinition(string line, int typeDepth)
	{
		if (typeDepth > 0)
		{
			return false;
		}
		if (line.Contains("::~"))
		{
			return true;
		}
		if (line.Contains("::"))
		{
			string firstName = Identifiers.NameAfter(line, 0);
			if (CodeText.StartsWithAt(line, 0, firstName + "::" + firstName, true, true, true))
			{
				return true;
			}
			int closeParen = line.LastIndexOf(')');
			if (closeParen > -1)
			{
				int openParen = BracketMatcher.FindOpeningBracket(line, closeParen);
				if (openParen > -1)
				{
					string name = Identifiers.NameBefore(line.Substring(0, openParen), -1);
					if (name.Length > 0)
					{
						int nameIndex = StringHelper.LastIndexOfOrdinal(line, name, openParen);
						string prefix = line.Substring(0, nameIndex);
						if (StringHelper.EndsWithOrdinal(prefix, "::"))
						{
							return true;
						}
						if (StringHelper.EndsWithOrdinal(prefix.TrimEnd(), "::operator"))
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The text before the first '(' must be exactly if, else if, for, while, switch or catch.
	/// Otherwise, a line of at least two characters counts if it starts with do, else or try.
	/// </summary>
	public static bool IsControlStatement(string line)
	{
		int openParen = line.IndexOf('(');
		string trimmed;
		if (openParen > -1)
		{
			string keyword = line.Substring(0, openParen).Trim();
			if (keyword == "if" || keyword == "else if" || keyword == "for" || keyword == "while" || keyword == "switch" || keyword == "catch")
			{
				return true;
			}
		}
		trimmed = line.Trim();
		if (trimmed.Length < 2)
		{
			return false;
		}
		if (CodeText.StartsWithAt(trimmed, 0, Keyword.Do, false, false, true) || CodeText.StartsWithAt(trimmed, 0, Keyword.Else, false, false, true) || CodeText.StartsWithAt(trimmed, 0, Keyword.Try, false, false, true))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Lines that start with break, throw, continue, return or goto. For VB output, Exit, Throw,
	/// Continue, Return and GoTo are also accepted.
	/// </summary>
	public static bool IsJumpStatement(string line)
	{
		if (CodeText.StartsWithAt(line, 0, Keyword.Break, true, false, true) || CodeText.StartsWithAt(line, 0, Keyword.Throw, true, false, true) || CodeText.StartsWithAt(line, 0, Keyword.Continue, true, false, true) || CodeText.StartsWithAt(line, 0, Keyword.Return, true, false, true) || CodeText.StartsWithAt(line, 0, Keyword.Goto, true, false, true))
		{
			return true;
		}
		if (App.ToVB)
		{
			if (CodeText.StartsWithAt(line, 0, "Exit", true, false, true) || CodeText.StartsWithAt(line, 0, "Throw", true, false, true) || CodeText.StartsWithAt(line, 0, "Continue", true, false, true) || CodeText.StartsWithAt(line, 0, "Return", true, false, true) || CodeText.StartsWithAt(line, 0, "GoTo", true, false, true))
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsSubscriptOperator(string line)
	{
		// Spaces are removed first, so "operator [] (int i)" matches.
		return StringHelper.IndexOfOrdinal(StringHelper.RemoveWhitespace(line), Keyword.Operator + "[](") > -1;
	}

	/// <summary>
	/// Returns the name before the first '=' outside strings, or else the last name before the
	/// trailing ';'. Both "int count = 0;" and "int count;" give "count".
	/// </summary>
	public static string GetVariableName(string line)
	{
		int equalsIndex = CodeText.IndexOfOutsideStrings(line, '=', 0);
		if (equalsIndex > -1)
		{
			return Identifiers.NameBefore(line, equalsIndex - 1);
		}
		return Identifiers.NameBefore(line.TrimEnd(';'), -1);
	}

	/// <summary>
	/// A bare namespace is anonymous and gives "". Otherwise the last qualified name is returned,
	/// so "namespace a::b" gives "a::b".
	/// </summary>
	public static string GetNamespaceName(string line)
	{
		if (line.Trim() == "namespace")
		{
			return "";
		}
		return Identifiers.QualifiedNameBefore(line, -1);
	}

	/// <summary>
	/// Reads the enum's name. With an underlying type, the name sits before the ':': "enum Color :
	/// int" gives "Color" and "enum : int" gives "". Without one, a header ending in enum is
	/// anonymous; otherwise the last name is used, so "enum class Color" gives "Color".
	/// </summary>
	public static string GetEnumName(string line)
	{
		int colonIndex = CodeText.IndexOfOutsideStrings(line, ':', 0);
		if (colonIndex > -1)
		{
			if (Identifiers.NameBefore(line, colonIndex - 1) == Keyword.Enum)
			{
				return "";
			}
			return Identifiers.NameBefore(line, colonIndex - 1);
		}
		if (CodeText.EndsWithAt(line, -1, Keyword.Enum, false, false, true))
		{
			return "";
		}
		return Identifiers.NameBefore(line, -1);
	}

	public static bool IsDeclspecProperty(string line)
	{
		if (CodeText.IndexOfWord(line, "__property ", 0, true) > -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Accessor prefix: the snake-case "get_" for Python output and "get" for every other target.
	/// SetterPrefix follows the same rule.
	/// </summary>
	public static string GetterPrefix
	{
		get
		{
			if (App.ToPython)
			{
				return "get_";
			}
			return "get";
		}
	}

	public static string SetterPrefix
	{
		get
		{
			if (App.ToPython)
			{
				return "set_";
			}
			return "set";
		}
	}

	public static string GetterName(string propertyName)
	{
		return GetterPrefix + propertyName.TrimStart('@');
	}

	public static string SetterName(string propertyName)
	{
		return SetterPrefix + propertyName.TrimStart('@');
	}

	public static bool IsTypeHeader(DeclarationKind kind)
	{
		if (kind == DeclarationKind.ClassHeader || kind == DeclarationKind.StructureHeader || kind == DeclarationKind.EnumHeader || kind == DeclarationKind.UnionHeader)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the index of a dynamic exception specification, such as the throw in "void f()
	/// throw(int)". Only the first throw outside strings is considered, and it must be followed by
	/// '('; "throw x;" gives -1.
	/// </summary>
	public static int IndexOfThrowSpecification(string line)
	{
		int throwIndex = CodeText.IndexOfOutsideStrings(line, Keyword.Throw, 0, false, true);
		if (throwIndex > -1)
		{
			if (CodeText.NextNonSpaceChar(line, throwIndex + Keyword.Throw.Length) == '(')
			{
				return throwIndex;
			}
			return -1;
		}
		return -1;
	}

	/// <summary>
	/// A return type written as decltype(...) is returned verbatim up to its closing ')', with a
	/// warning and isDecltype set, or as "" if unbalanced. Otherwise the leading expression is
	/// returned, with trailing '*' and spaces trimmed.
	/// </summary>
	public static string GetReturnType(string line, out bool isDecltype)
	{
		isDecltype = false;
		if (CodeText.StartsWithAt(line, 0, "decltype(", true, false, true))
		{
			int openParen = line.IndexOf('(');
			int closeParen = BracketMatcher.FindClosingBracket(line, openParen);
			if (closeParen > -1)
			{
				isDecltype = true;
				ConversionWarnings.Add(WarningKind.NoEquivalentToDecltype);
				return line.Substring(0, closeParen + 1).TrimStart();
			}
			return "";
		}
		return CodeAnalysis.ExpressionFrom(line, -1, ExpressionMode.None).TrimEnd('*', ' ').TrimStart();
	}

	/// <summary>
	/// Reduces a type name to its base name. Trailing array brackets are cut first. For VB output,
	/// a trailing parenthesis group that is not "(Of ...)" is cut, and everything from "(Of " on is
	/// dropped. Finally, everything from the first '&lt;' is cut. "Map&lt;K, V&gt;[]" gives "Map",
	/// and VB "List(Of Integer)" gives "List".
	/// </summary>
	public static string StripTypeArguments(string typeName)
	{
		string result = typeName;
		int angleIndex;
		if (StringHelper.EndsWithChar(result, ']'))
		{
			int openSquare = BracketMatcher.FindOpeningSquare(result, result.Length - 1);
			if (openSquare > -1)
			{
				result = result.Substring(0, openSquare).TrimEnd();
			}
		}
		if (App.ToVB)
		{
			int ofIndex;
			if (StringHelper.EndsWithChar(result, ')'))
			{
				int openParen = BracketMatcher.FindOpeningBracket(result, result.Length - 1);
				if (openParen > -1 && !CodeText.StartsWithAt(result, openParen, "(Of ", false, true, true))
				{
					result = result.Substring(0, openParen).TrimEnd();
				}
			}
			ofIndex = StringHelper.IndexOfOrdinal(result, "(Of ");
			if (ofIndex > -1)
			{
				return result.Substring(0, ofIndex).TrimEnd();
			}
		}
		angleIndex = result.IndexOf('<');
		if (angleIndex > -1)
		{
			result = result.Substring(0, angleIndex).TrimEnd();
		}
		return result;
	}

	/// <summary>
	/// A class header has class as a word outside round and angle brackets, which rules out
	/// "template&lt;class T&gt;", and no '(' anywhere on the line.
	/// </summary>
	public static bool IsClassHeader(string line)
	{
		int keywordIndex = CodeText.IndexOfWord(line, Keyword.Class, 0, true);
		if (keywordIndex > -1 && !BracketMatcher.IsInside(line, keywordIndex, BracketKind.Round) && !BracketMatcher.IsInside(line, keywordIndex, BracketKind.Angle) && line.IndexOf('(') == -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A struct header also has no '}'. The words after struct, up to '&lt;' or ':', must be a
	/// single name or a name followed by final or sealed. "struct Point : Base" and a bare "struct"
	/// pass; "struct Point origin" has two words and is a variable.
	/// </summary>
	public static bool IsStructHeader(string line)
	{
		int keywordIndex = CodeText.IndexOfWord(line, Keyword.Struct, 0, true);
		if (keywordIndex > -1 && !BracketMatcher.IsInside(line, keywordIndex, BracketKind.Round) && !BracketMatcher.IsInside(line, keywordIndex, BracketKind.Angle) && line.IndexOf('(') == -1 && line.IndexOf('}') == -1)
		{
			string rest = line.Substring(keywordIndex + Keyword.Struct.Length).Trim();
			int stopIndex = rest.IndexOfAny(new char[] { '<', ':' });
			if (stopIndex > -1)
			{
				rest = rest.Substring(0, stopIndex).TrimEnd();
			}
			string[] words = rest.Split(' ');
			if (words.Length == 1)
			{
				return true;
			}
			if (words.Length == 2)
			{
				if (words[1] == Keyword.Final || words[1] == Keyword.Sealed)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the declared name in a class, struct or union header. "::" is replaced by "xx",
	/// which has the same length, so indices still line up while only a single ':' counts as the
	/// base-list separator. The first ':' or '&lt;' (or "(Of " for VB source) ends the name, and
	/// the keyword itself before the separator means an anonymous type. A trailing final is stepped
	/// over, and so is sealed when no separator follows: "class Derived final : public Base" gives
	/// "Derived".
	/// </summary>
	public static string GetTypeHeaderName(string line, string keyword)
	{
		string masked = line;
		masked = masked.Replace("::", "xx");
		int colonIndex = CodeText.IndexOfOutsideStrings(masked, ':', 0);
		int angleIndex = CodeText.IndexOfOutsideStrings(masked, '<', 0);
		if (angleIndex == -1 && App.FromVB)
		{
			angleIndex = CodeText.IndexOfOutsideStrings(masked, "(Of ", 0, false, true);
		}
		int separatorIndex;
		if (colonIndex > -1 && (angleIndex == -1 || colonIndex < angleIndex))
		{
			separatorIndex = colonIndex;
		}
		else if (angleIndex > -1 && (colonIndex == -1 || angleIndex < colonIndex))
		{
			separatorIndex = angleIndex;
		}
		else
		{
			separatorIndex = -1;
		}
		string lastWord;
		string name;
		if (separatorIndex > -1)
		{
			if (Identifiers.NameBefore(line, separatorIndex - 1) == keyword)
			{
				return "";
			}
			lastWord = Identifiers.NameBefore(line, separatorIndex - 1);
			if (lastWord == Keyword.Final)
			{
				int finalIndex = StringHelper.LastIndexOfOrdinal(line, Keyword.Final, separatorIndex);
				name = Identifiers.NameBefore(line, finalIndex - 1);
			}
			else
			{
				name = lastWord;
			}
		}
		else
		{
			if (CodeText.EndsWithAt(line, -1, keyword, true, false, true))
			{
				return "";
			}
			lastWord = Identifiers.NameBefore(line, -1);
			if (lastWord == Keyword.Final)
			{
				int finalIndex = StringHelper.LastIndexOfOrdinal(line, Keyword.Final);
				name = Identifiers.NameBefore(line, finalIndex - 1);
			}
			else if (lastWord == Keyword.Sealed)
			{
				int sealedIndex = StringHelper.LastIndexOfOrdinal(line, Keyword.Sealed);
				name = Identifiers.NameBefore(line, sealedIndex - 1);
			}
			else
			{
				name = lastWord;
			}
		}
		return name;
	}

	/// <summary>
	/// A forward declaration ends in ';' and starts with class, struct or enum. It is a variable
	/// instead when a third word, '*' or '&amp;' follows the name before any ':'. So "struct
	/// Point;" is true, while "struct Point origin;" and "class Foo *p;" are false.
	/// </summary>
	public static bool IsForwardDeclaration(string line)
	{
		if (StringHelper.EndsWithChar(line, ';'))
		{
			if (StringHelper.IndexOfOrdinal(line, "class ") > -1 || StringHelper.IndexOfOrdinal(line, "struct ") > -1 || StringHelper.IndexOfOrdinal(line, "enum ") > -1)
			{
				if (CodeText.StartsWithAt(line, 0, "class ", true, true, true) || CodeText.StartsWithAt(line, 0, "struct ", true, true, true) || CodeText.StartsWithAt(line, 0, "enum ", true, true, true))
				{
					if (CodeText.StartsWithAt(line, 0, "class ", true, true, true) || CodeText.StartsWithAt(line, 0, "struct ", true, true, true) || CodeText.StartsWithAt(line, 0, "enum ", true, true, true) && !CodeText.StartsWithAt(line, 0, "enum class ", true, true, true))
					{
						string trimmed = line.Trim();
						int firstSpace = trimmed.IndexOf(' ');
						int secondSpace = CodeText.IndexOfOutsideStrings(trimmed, ' ', firstSpace + 1);
						if (secondSpace > 0)
						{
							int colonIndex = trimmed.IndexOf(':');
							if (colonIndex == -1 || colonIndex > secondSpace)
							{
								char nextChar = CodeText.NextNonSpaceChar(trimmed, secondSpace + 1);
								if (Identifiers.IsIdentifierChar(nextChar) || nextChar == '*' || nextChar == '&')
								{
									return false;
								}
							}
						}
					}
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A union header has union outside strings and no '('.
	/// </summary>
	public static bool IsUnionHeader(string line)
	{
		if (CodeText.IndexOfOutsideStrings(line, "union", 0, false, true) > -1 && line.IndexOf('(') == -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Decides whether a line is a function header. There must be text before the first '('.
	/// Rejected are: brace initialisation "(...{", typedef, decltype, unbalanced parentheses, a
	/// group followed by '.', '+', '*', '/', '&lt;' or '&gt;', any literal argument other than
	/// "...", '=' before '(' unless operator appears there, case labels and control keywords. A
	/// line without '(' is a header only when it declares a __property.
	/// </summary>
	public static bool IsMethodHeader(string line, string currentTypeName, bool opensBlock)
	{
		int openParen = CodeText.IndexOfOutsideStrings(line, '(', 0);
		if (openParen > -1 && line.Substring(0, openParen).Trim().Length > 0)
		{
			if (CodeText.NextNonSpaceChar(line, openParen + 1) == '{')
			{
				return false;
			}
			if (StringHelper.StartsWithOrdinal(line, "typedef "))
			{
				return false;
			}
			if (CodeText.EndsWithAt(line, openParen - 1, "decltype", true, false, true))
			{
				return false;
			}
			int closeParen = BracketMatcher.FindClosingBracket(line, openParen);
			if (closeParen == -1)
			{
				return false;
			}
			string parameterList;
			int equalsIndex;
			string beforeParen;
			if (closeParen < line.Length - 1)
			{
				char nextChar = CodeText.NextNonSpaceChar(line, closeParen + 1);
				if (nextChar == '.' || nextChar == '+' || nextChar == '*' || nextChar == '/' || nextChar == '<' || nextChar == '>')
				{
					return false;
				}
			}
			parameterList = BracketMatcher.ContentsBetween(line, openParen, closeParen);
			if (parameterList.Length > 0)
			{
				string[] parameters = CodeText.SplitOutsideBrackets(parameterList, ',', false);
				for (int parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
				{
					if (CodeAnalysis.IsLiteralExpression(parameters[parameterIndex].Trim()) && parameters[parameterIndex].Trim() != "...")
					{
						return false;
					}
				}
			}
			equalsIndex = line.IndexOf('=');
			if (equalsIndex > -1 && equalsIndex < openParen && CodeText.IndexOfOutsideStrings(line.Substring(0, openParen), Keyword.Operator, 0, false, true) == -1)
			{
				return false;
			}
			if (CodeText.StartsWithAt(line, 0, "case ", true, true, true))
			{
				return false;
			}
			beforeParen = line.Substring(0, openParen).Trim();
			if (beforeParen == Keyword.If || beforeParen == Keyword.While || beforeParen == Keyword.For || beforeParen == Keyword.Switch || beforeParen == Keyword.Catch)
			{
				return false;
			}
			// A single token before '(' is a header if it is a constructor "Owner::Owner" (for
			// "Vec<T>::Vec" the owner is read before the '<'), the current type's name, or a
			// destructor. Any other single token, such as a call "init();", counts only when a
			// block follows and it is not a control statement. Several tokens, such as "int main",
			// make a header unless they are else if.
			if (beforeParen.IndexOf(' ') == -1)
			{
				int separatorIndex = CodeText.LastIndexOfWord(beforeParen, "::", -1, true);
				if (separatorIndex > -1)
				{
					string ownerName = "";
					string memberName;
					if (CodeText.PreviousNonSpaceChar(beforeParen, separatorIndex - 1) == '>')
					{
						int closeAngle = beforeParen.LastIndexOf('>', separatorIndex - 1);
						int openAngle = BracketMatcher.FindOpeningBracket(beforeParen, closeAngle);
						if (openAngle > -1)
						{
							ownerName = Identifiers.NameBefore(beforeParen.Substring(0, openAngle), -1);
						}
					}
					if (ownerName.Length == 0)
					{
						ownerName = Identifiers.NameBefore(beforeParen.Substring(0, separatorIndex), -1);
					}
					memberName = beforeParen.Substring(separatorIndex + 2).Trim();
					if (ownerName == memberName)
					{
						return true;
					}
				}
				if (beforeParen == currentTypeName)
				{
					return true;
				}
				if (StringHelper.RemoveWhitespace(beforeParen) == "~" + currentTypeName || StringHelper.IndexOfOrdinal(StringHelper.RemoveWhitespace(beforeParen), "::~") > -1)
				{
					return true;
				}
				if (IsControlStatement(line))
				{
					return false;
				}
				if (opensBlock)
				{
					return true;
				}
			}
			else
			{
				if (beforeParen == Keyword.ElseIf)
				{
					return false;
				}
				return true;
			}
		}
		else
		{
			return IsDeclspecProperty(line);
		}
		return false;
	}

	public static int CountParameters(string line)
	{
		// Counts the top-level comma-separated entries; "f()" gives 0. IndexOfParameterList skips
		// the name parentheses of "operator()".
		int openParen = IndexOfParameterList(line);
		if (openParen > -1)
		{
			string parameterList = BracketMatcher.ContentsBetween(line, openParen);
			if (parameterList.Length > 0)
			{
				return CodeText.SplitOutsideBrackets(parameterList, ',', false).Length;
			}
		}
		return 0;
	}

	/// <summary>
	/// totalParameters counts all entries, and requiredParameters is the index of the first entry
	/// containing '='. So "(int a, int b = 2, int c = 3)" gives 3 and 1. For VB output, leading
	/// "(Of ...)" groups are passed over to reach the real list.
	/// </summary>
	public static void GetParameterCounts(string line, out int totalParameters, out int requiredParameters)
	{
		totalParameters = 0;
		requiredParameters = 0;
		int openParen = IndexOfParameterList(line);
		if (openParen > -1)
		{
			if (App.ToVB)
			{
				for (; CodeText.StartsWithAt(line, openParen, "(Of ", false, true, true); openParen = line.IndexOf('(', openParen + 1))
				{
				}
				if (openParen == -1)
				{
					return;
				}
			}
			string parameterList = BracketMatcher.ContentsBetween(line, openParen);
			if (parameterList.Length > 0)
			{
				string[] parameters = CodeText.SplitOutsideBrackets(parameterList, ',', false);
				totalParameters = parameters.Length;
				requiredParameters = totalParameters;
				for (int parameterIndex = 0; parameterIndex < totalParameters; parameterIndex++)
				{
					if (parameters[parameterIndex].IndexOf('=') > -1)
					{
						requiredParameters = parameterIndex;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Overloads that discard the names, or the names and the defaults.
	/// </summary>
	public static void ParseParameters(string line, out string[] parameterTypes)
	{
		string[] parameterNames;
		string[] defaultValues;
		ParseParameters(line, out parameterTypes, out parameterNames, out defaultValues);
	}

	public static void ParseParameters(string line, out string[] parameterTypes, out string[] defaultValues)
	{
		string[] parameterNames;
		ParseParameters(line, out parameterTypes, out parameterNames, out defaultValues);
	}

	/// <summary>
	/// Splits a parameter list into parallel type, name and default arrays. A leading const stays
	/// on the type, and defaults keep their '=' after a space, so "int count = 0" gives type "int",
	/// name "count" and default " = 0". A parameter that is only a type, compared with '*', '&amp;'
	/// and spaces removed, gets the name "", as in "const char*". No parameters give three empty
	/// arrays.
	/// </summary>
	public static void ParseParameters(string line, out string[] parameterTypes, out string[] parameterNames, out string[] defaultValues)
	{
		if (App.ToVB)
		{
			TypeNames.NormalizeForVB(ref line);
		}
		int openParen = IndexOfParameterList(line);
		if (openParen > -1)
		{
			string parameterList = BracketMatcher.ContentsBetween(line, openParen);
			if (parameterList.Length > 0)
			{
				string[] parameters = CodeText.SplitOutsideBrackets(parameterList, ',', false);
				parameterTypes = new string[parameters.Length];
				parameterNames = new string[parameters.Length];
				defaultValues = new string[parameters.Length];
				for (int parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
				{
					string parameter = parameters[parameterIndex].Trim();
					// Only one annotation prefix is removed. Each "_opt_" form is tested before its
					// shorter form, which would otherwise match it first and leave "opt_" at the front
					// of the text.
					if (StringHelper.StartsWithOrdinal(parameter, "_In_opt_"))
					{
						parameter = parameter.Substring("_In_opt_".Length).TrimStart();
					}
					else if (StringHelper.StartsWithOrdinal(parameter, "_In_"))
					{
						parameter = parameter.Substring("_In_".Length).TrimStart();
					}
					else if (StringHelper.StartsWithOrdinal(parameter, "_Inout_opt_"))
					{
						parameter = parameter.Substring("_Inout_opt_".Length).TrimStart();
					}
					else if (StringHelper.StartsWithOrdinal(parameter, "_Inout_"))
					{
						parameter = parameter.Substring("_Inout_".Length).TrimStart();
					}
					else if (StringHelper.StartsWithOrdinal(parameter, "_Out_opt_"))
					{
						parameter = parameter.Substring("_Out_opt_".Length).TrimStart();
					}
					else if (StringHelper.StartsWithOrdinal(parameter, "_Out_"))
					{
						parameter = parameter.Substring("_Out_".Length).TrimStart();
					}
					else if (StringHelper.StartsWithOrdinal(parameter, "_Outptr_opt_"))
					{
						parameter = parameter.Substring("_Outptr_opt_".Length).TrimStart();
					}
					else if (StringHelper.StartsWithOrdinal(parameter, "_Outptr_"))
					{
						parameter = parameter.Substring("_Outptr_".Length).TrimStart();
					}
					int equalsIndex;
					if (CodeText.StartsWithAt(parameter, 0, Keyword.Const, false, false, true))
					{
						string afterConst = parameter.Substring(Keyword.Const.Length).TrimStart();
						parameterTypes[parameterIndex] = Keyword.Const + " " + Identifiers.TypeNameAfter(afterConst, 0);
					}
					else
					{
						parameterTypes[parameterIndex] = Identifiers.TypeNameAfter(parameter, 0);
					}
					equalsIndex = parameter.IndexOf('=');
					if (equalsIndex > -1)
					{
						defaultValues[parameterIndex] = " " + parameter.Substring(equalsIndex);
						if (StringHelper.RemoveWhitespace(parameter.Substring(0, equalsIndex).Trim().Replace("*", "").Replace("&", "")) == StringHelper.RemoveWhitespace(parameterTypes[parameterIndex]))
						{
							parameterNames[parameterIndex] = "";
						}
						else
						{
							parameterNames[parameterIndex] = Identifiers.NameBefore(parameter.Substring(0, equalsIndex), -1);
						}
					}
					else
					{
						defaultValues[parameterIndex] = "";
						if (StringHelper.RemoveWhitespace(parameter.Trim().Replace("*", "").Replace("&", "")) == StringHelper.RemoveWhitespace(parameterTypes[parameterIndex]))
						{
							parameterNames[parameterIndex] = "";
						}
						else
						{
							parameterNames[parameterIndex] = Identifiers.NameBefore(parameter, -1);
						}
					}
				}
				return;
			}
		}
		parameterTypes = new string[0];
		parameterNames = new string[0];
		defaultValues = new string[0];
	}

	/// <summary>
	/// Returns the names only. An array parameter such as "int values[10]" is cut at its first '[',
	/// and a default is cut at '=', so the name is read before either.
	/// </summary>
	public static string[] GetParameterNames(string line)
	{
		if (App.ToVB)
		{
			TypeNames.NormalizeForVB(ref line);
		}
		int openParen = IndexOfParameterList(line);
		if (openParen > -1)
		{
			string parameterList = BracketMatcher.ContentsBetween(line, openParen);
			if (parameterList.Length > 0)
			{
				string[] parameters = CodeText.SplitOutsideBrackets(parameterList, ',', false);
				string[] names = new string[parameters.Length];
				for (int parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
				{
					string parameter = parameters[parameterIndex].Trim();
					int equalsIndex;
					if (StringHelper.EndsWithChar(parameter, ']'))
					{
						int squareIndex = parameter.IndexOf('[');
						if (squareIndex > -1)
						{
							parameter = parameter.Substring(0, squareIndex);
						}
					}
					equalsIndex = parameter.IndexOf('=');
					if (equalsIndex > -1)
					{
						names[parameterIndex] = Identifiers.NameBefore(parameter.Substring(0, equalsIndex), -1);
					}
					else
					{
						names[parameterIndex] = Identifiers.NameBefore(parameter, -1);
					}
				}
				return names;
			}
		}
		return new string[0];
	}

	/// <summary>
	/// Converts a declarator with two or more leading '*' into array brackets, one pair per extra
	/// level. For "**grid" with type int, the name ends at index 6, "[]" is inserted there and the
	/// two stars are dropped, giving "grid[]". When char pointers are treated as strings and the
	/// type is char, one '*' is kept in front. A declarator of only stars returns just the
	/// brackets, and one whose name is already followed by '[' is returned unchanged.
	/// </summary>
	public static string ConvertMultiplePointer(string declarator, string typeName)
	{
		declarator = declarator.TrimStart();
		if (StringHelper.StartsWithOrdinal(declarator, "**"))
		{
			int insertIndex = 0;
			for (int charIndex = 0; charIndex < declarator.Length; charIndex++)
			{
				if (declarator[charIndex] != '*' && declarator[charIndex] != ' ')
				{
					string name = Identifiers.TypeNameAfter(declarator.Substring(charIndex), 0);
					if (name.Length > 0)
					{
						insertIndex = StringHelper.IndexOfOrdinal(declarator, name, charIndex) + name.Length;
						break;
					}
					insertIndex = charIndex;
					break;
				}
			}
			if (insertIndex == 0)
			{
				bool isCharString = IsCharPointerString(typeName);
				string brackets = ArrayBrackets(CodeText.CountLeading(declarator, '*', 0));
				if (isCharString)
				{
					return "*" + brackets;
				}
				return brackets;
			}
			if (CodeText.NextNonSpaceChar(declarator, insertIndex) != '[')
			{
				bool isCharString = IsCharPointerString(typeName);
				int starCount = CodeText.CountLeading(declarator, '*', 0);
				string brackets = ArrayBrackets(starCount);
				declarator = declarator.Insert(insertIndex, brackets);
				if (isCharString)
				{
					return "*" + declarator.Substring(starCount).TrimStart();
				}
				return declarator.Substring(starCount).TrimStart();
			}
		}
		return declarator;
	}

	/// <summary>
	/// One pair of brackets per pointer level after the first: 3 gives "[][]".
	/// </summary>
	public static string ArrayBrackets(int pointerCount)
	{
		return CodeText.Repeat(pointerCount - 1, "[]");
	}

	public static string CharTypeName
	{
		get
		{
			return PrimitiveTypes.GetTypeName(PrimitiveType.Char);
		}
	}

	/// <summary>
	/// Both this check and IsCharArrayString need the matching option to be on and the type to be
	/// exactly the primitive char type name.
	/// </summary>
	public static bool IsCharPointerString(string typeName)
	{
		if (Options.Current.TreatCharPointerAsString && typeName == CharTypeName)
		{
			return true;
		}
		return false;
	}

	public static bool IsCharArrayString(string typeName)
	{
		if (Options.Current.TreatCharArrayAsString && typeName == CharTypeName)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A member written "= default" or "= delete" (with or without the space) adds its warning and
	/// returns true.
	/// </summary>
	public static bool IsDefaultedOrDeleted(string line)
	{
		if (line.IndexOf('=') > -1)
		{
			if (StringHelper.EndsWithOrdinal(line.TrimEnd(';'), "=default") || StringHelper.EndsWithOrdinal(line.TrimEnd(';'), "= default"))
			{
				ConversionWarnings.Add(WarningKind.NoEquivalentToEqualsDefault);
				return true;
			}
			if (StringHelper.EndsWithOrdinal(line.TrimEnd(';'), "=delete") || StringHelper.EndsWithOrdinal(line.TrimEnd(';'), "= delete"))
			{
				ConversionWarnings.Add(WarningKind.NoEquivalentToEqualsDelete);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// keyword and typeName come from the header. isStruct is set for struct headers, and isClass
	/// for classes and unions alike.
	/// </summary>
	public static void GetTypeHeaderInfo(string line, DeclarationKind kind, out bool isClass, out bool isStruct, out string keyword, out string typeName)
	{
		isClass = false;
		isStruct = false;
		if (kind == DeclarationKind.ClassHeader)
		{
			keyword = Keyword.Class;
		}
		else if (kind == DeclarationKind.UnionHeader)
		{
			keyword = "union";
		}
		else
		{
			keyword = Keyword.Struct;
		}
		if (kind == DeclarationKind.UnionHeader)
		{
			typeName = GetUnionName(line);
		}
		else
		{
			typeName = GetTypeHeaderName(line, keyword);
		}
		if (kind == DeclarationKind.StructureHeader)
		{
			isStruct = true;
			return;
		}
		isClass = true;
	}

	/// <summary>
	/// Looks at the first "return " line after lineIndex. True when it returns a plain identifier
	/// that IsUsedAsArray sees used as an array after lineIndex.
	/// </summary>
	public static bool ReturnsArray(List<string> lines, int lineIndex)
	{
		int returnLineIndex;
		if (LineScanner.FindLine(lines, Keywords.Return + " ", lineIndex + 1, false, true, out returnLineIndex, "", false))
		{
			string returnedName = lines[returnLineIndex].Trim().Substring(Keywords.Return.Length + 1).TrimEnd(';');
			int rank;
			if (Identifiers.IsValidIdentifier(returnedName) && IsUsedAsArray(returnedName, lines, lineIndex, "", "", false, out rank))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Guesses from later lines whether a pointer variable is really an array, and with what rank.
	/// Tests run in order: pointer stepping (p++, p += …, p = p + …) means not an array; then the
	/// declaration's initializer; then "*(p+"; then indexing (skipped for string and collection
	/// types); then a later "p = new T[...]"; then "delete[] p"; and finally the known-array list
	/// when checkKnownArrays is set. A hit on "*(p+" or on the known-array list leaves rank at 0.
	/// </summary>
	public static bool IsUsedAsArray(string variableName, List<string> lines, int lineIndex, string typeName, string declaration, bool checkKnownArrays, out int rank)
	{
		rank = 0;
		string[] pointerUses = new string[] { variableName + "++", "++" + variableName, variableName + "+=", variableName + "--", "--" + variableName, variableName + "-=", variableName + "=" + variableName + "+", variableName + "=" + variableName + "-" };
		int foundIndex;
		if (LineScanner.FindLineContaining(lines, pointerUses, lineIndex + 1, false, false, out foundIndex, checkKnownArrays))
		{
			return false;
		}
		string allocationPattern;
		if (declaration.Length > 0)
		{
			int equalsIndex = declaration.IndexOf('=');
			if (equalsIndex > -1 && equalsIndex + 1 < declaration.Length)
			{
				string initializer;
				// A brace initializer whose first element has array rank makes a nested array one
				// level deeper. A "[]" element gives rank 2, a "[,]" element gives 2 plus 1 comma,
				// which is 3, and a "[][]" element also gives 3.
				if (CodeText.NextNonSpaceChar(declaration, equalsIndex + 1) == '{')
				{
					int openBrace = declaration.IndexOf('{', equalsIndex + 1);
					int closeBrace = BracketMatcher.FindClosingBracket(declaration, openBrace);
					if (closeBrace > -1)
					{
						string contents = BracketMatcher.ContentsBetween(declaration, openBrace, closeBrace);
						string elementType;
						string elementArguments;
						string elementRank;
						if (contents.Length > 0 && PrimitiveTypes.TryParseGenericDeclaration(CodeText.SplitOutsideBrackets(contents, ',', false)[0], out elementType, out elementArguments, out elementRank, false, false) && elementRank.Length > 0)
						{
							if (elementRank.IndexOf(',') > -1)
							{
								rank = 2 + CodeText.CountChar(elementRank, ',');
							}
							else
							{
								rank = 2 + CodeText.CountString(elementRank, "][");
							}
							return true;
						}
					}
				}
				initializer = Identifiers.TypeNameAfter(declaration.Substring(equalsIndex + 1), 0);
				if (initializer.Length > 0)
				{
					// A "new T[...]" initializer of the declared type gives the rank of its
					// brackets. Any other initializer that the registry sees as an array
					// allocation gives rank 1.
					if (initializer == Keywords.New)
					{
						int afterNew = StringHelper.IndexOfOrdinal(declaration, Keywords.New, equalsIndex + 1) + Keywords.New.Length;
						string allocated = declaration.Substring(afterNew).TrimStart();
						if (StringHelper.StartsWithOrdinal(allocated, typeName + "[") || StringHelper.StartsWithOrdinal(allocated, typeName + " ["))
						{
							int squareIndex = allocated.IndexOf('[');
							rank = BracketMatcher.CountArrayRank(allocated, squareIndex);
							if (rank > 0)
							{
								return true;
							}
						}
					}
					else
					{
						string expression = CodeAnalysis.ExpressionFrom(declaration, equalsIndex, ExpressionMode.None).Trim();
						if (TypeRegistry.Current.IsArrayAllocation(expression))
						{
							rank = 1;
							return true;
						}
					}
				}
			}
		}
		if (LineScanner.FindLineContaining(lines, "*(" + variableName + "+", lineIndex + 1, false, false, out foundIndex, "", checkKnownArrays))
		{
			return true;
		}
		if (PrimitiveTypes.GetPrimitiveType(typeName) != PrimitiveType.String)
		{
			if (!App.FromCSharp || !CodeAnalysis.IsCSharpStringType(typeName))
			{
				if (!App.FromJava || !CodeAnalysis.IsJavaStringType(typeName))
				{
					if (!App.FromPython || !CodeAnalysis.IsPythonStringType(typeName))
					{
						if (!App.FromVB && !App.FromVB6 || !CodeAnalysis.IsVBStringType(typeName))
						{
							if (!TypeRegistry.Current.IsCollectionType(typeName))
							{
								string[] indexerUses = new string[] { variableName + "[", variableName + " [" };
								if (LineScanner.FindLine(lines, indexerUses, lineIndex + 1, false, false, out foundIndex, checkKnownArrays))
								{
									string foundLine = lines[foundIndex];
									int useIndex = -1;
									foreach (string indexerUse in indexerUses)
									{
										useIndex = CodeText.IndexOfOutsideStrings(foundLine, indexerUse, 0, false, true);
										if (useIndex > -1)
										{
											break;
										}
									}
									if (useIndex > -1)
									{
										int squareIndex = foundLine.IndexOf('[', useIndex);
										rank = BracketMatcher.CountArrayRank(foundLine, squareIndex);
										if (rank > 0)
										{
											return true;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		allocationPattern = variableName + "=" + Keywords.New;
		if (LineScanner.FindLineContaining(lines, allocationPattern, lineIndex + 1, false, false, out foundIndex, "", checkKnownArrays))
		{
			string allocationLine = lines[foundIndex].Trim();
			int equalsIndex = allocationLine.IndexOf('=');
			int afterNew = StringHelper.IndexOfOrdinal(allocationLine, Keywords.New, equalsIndex + 1) + Keywords.New.Length;
			string allocatedType = Identifiers.TypeNameAfter(allocationLine.Substring(afterNew), 0);
			if (allocatedType.Length > 0)
			{
				int typeIndex = StringHelper.IndexOfOrdinal(allocationLine, allocatedType, afterNew);
				if (CodeText.NextNonSpaceChar(allocationLine, typeIndex + allocatedType.Length) == '[')
				{
					int patternIndex = CodeText.IndexOfOutsideStrings(StringHelper.RemoveWhitespace(allocationLine), allocationPattern, 0, true, true);
					if (patternIndex > -1)
					{
						int squareIndex = allocationLine.IndexOf('[', patternIndex);
						rank = BracketMatcher.CountArrayRank(allocationLine, squareIndex);
						if (rank > 0)
						{
							return true;
						}
					}
				}
			}
		}
		// delete[] applied to the variable marks it as a one-dimensional array.
		if (LineScanner.FindLineContaining(lines, "delete[]" + variableName, lineIndex + 1, false, true, out foundIndex, "", checkKnownArrays))
		{
			rank = 1;
			return true;
		}
		if (checkKnownArrays && SourceAnalysis.IsKnownArray(variableName))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when later lines change the pointer's address. Postfix and compound forms always count.
	/// Prefix "++p" and "--p" count unless followed by '.' or '-&gt;', since "++p.count" changes a
	/// member. "p = p - …" counts unless the next character is '&gt;', because with spaces removed
	/// "p = p-&gt;next" reads as "p=p-&gt;".
	/// </summary>
	public static bool HasPointerArithmetic(string variableName, List<string> lines, int startIndex, bool checkKnownArrays)
	{
		int foundIndex;
		string[] arithmeticUses = new string[] { variableName + "++", variableName + "+=", variableName + "=" + variableName + "+", variableName + "--", variableName + "-=" };
		if (LineScanner.FindLineContaining(lines, arithmeticUses, startIndex, false, false, out foundIndex, false))
		{
			return true;
		}
		string subtractionPattern;
		foreach (string prefixUse in new string[] { "++" + variableName, "--" + variableName })
		{
			List<string> matchingLines = new List<string>();
			LineScanner.CollectLinesContaining(lines, prefixUse, startIndex, false, false, matchingLines);
			foreach (string matchingLine in matchingLines)
			{
				int useIndex = -1;
				while ((useIndex = CodeText.IndexOfOutsideStrings(matchingLine, prefixUse, useIndex + 1, false, true)) > -1)
				{
					int afterUse = useIndex + prefixUse.Length;
					if (afterUse == matchingLine.Length)
					{
						return true;
					}
					char nextChar = CodeText.NextNonSpaceChar(matchingLine, afterUse);
					if (nextChar != '.')
					{
						if (nextChar != '-' || !CodeText.StartsWithAt(matchingLine, afterUse, "->", false, true, true))
						{
							return true;
						}
					}
				}
			}
		}
		subtractionPattern = variableName + "=" + variableName + "-";
		if (LineScanner.FindLineContaining(lines, subtractionPattern, startIndex, false, false, out foundIndex, "", checkKnownArrays))
		{
			string compactLine = StringHelper.RemoveWhitespace(lines[foundIndex]);
			int patternIndex = StringHelper.IndexOfOrdinal(compactLine, subtractionPattern);
			if (compactLine[patternIndex + subtractionPattern.Length] == '>')
			{
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Friend declarations: "friend class X;", "friend struct X;", or "friend X;" with exactly one
	/// space.
	/// </summary>
	public static bool IsFriendDeclaration(string line)
	{
		if (StringHelper.EndsWithChar(line, ';'))
		{
			if (CodeText.StartsWithAt(line, 0, "friend class", true, true, true) || CodeText.StartsWithAt(line, 0, "friend struct", true, true, true))
			{
				return true;
			}
			if (CodeText.StartsWithAt(line, 0, "friend ", true, true, true) && CodeText.CountChar(line.Trim(), ' ') == 1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Keeps only '[', ']' and ',': "[3][n, m]" gives "[][,]". Walking backwards means each removal
	/// leaves the unvisited indices in place.
	/// </summary>
	public static string KeepArrayRankChars(string text)
	{
		string result = text;
		for (int charIndex = result.Length - 1; charIndex > -1; charIndex--)
		{
			if (result[charIndex] != '[' && result[charIndex] != ']' && result[charIndex] != ',')
			{
				result = result.Remove(charIndex, 1);
			}
		}
		return result;
	}

	public static void WarnAboutCasts(string line)
	{
		if (CodeText.IndexOfOutsideStrings(line, "reinterpret_cast", 0, false, true) > -1)
		{
			ConversionWarnings.Add(WarningKind.NoEquivalentToReinterpretCast);
		}
		if (CodeText.IndexOfOutsideStrings(line, "const_cast", 0, false, true) > -1)
		{
			ConversionWarnings.Add(WarningKind.NoEquivalentToConstCast);
		}
	}

	/// <summary>
	/// extern without a parameter list, which is a variable rather than a function.
	/// </summary>
	public static bool IsExternDeclaration(string line)
	{
		if (CodeText.IndexOfOutsideStrings(line, Keyword.Extern, 0, false, true) > -1 && line.IndexOf('(') == -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The split array is reused, with each entry replaced by its leading type name; no list gives
	/// an empty array.
	/// </summary>
	public static string[] GetParameterTypeList(string line)
	{
		if (App.ToVB)
		{
			TypeNames.NormalizeForVB(ref line);
		}
		int openParen = IndexOfParameterList(line);
		if (openParen > -1)
		{
			string parameterList = BracketMatcher.ContentsBetween(line, openParen);
			if (parameterList.Length > 0)
			{
				string[] parameters = CodeText.SplitOutsideBrackets(parameterList, ',', false);
				for (int parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
				{
					parameters[parameterIndex] = Identifiers.TypeNameAfter(parameters[parameterIndex], 0);
				}
				return parameters;
			}
		}
		return new string[0];
	}

	/// <summary>
	/// Returns the name after the first whole-word occurrence of keyword; GetUnionName does the
	/// same for union.
	/// </summary>
	public static string GetNameAfterKeyword(string line, string keyword)
	{
		int keywordIndex = CodeText.IndexOfWord(line, keyword, 0, true);
		return Identifiers.NameAfter(line, keywordIndex + keyword.Length);
	}

	public static string GetUnionName(string line)
	{
		int keywordIndex = CodeText.IndexOfWord(line, "union", 0, true);
		return Identifiers.NameAfter(line, keywordIndex + "union".Length);
	}

	/// <summary>
	/// Extracts a method's name from its header. Scanning backwards, "::" pairs are skipped, and
	/// the last single ':' outside parentheses marks a constructor initializer list, so the name's
	/// list is the last ')' before it. Without an initializer list, a throw specification is
	/// skipped instead. "Foo::Foo(int a) : m_a(a)" gives "Foo".
	/// </summary>
	public static string GetMethodName(string line)
	{
		if (App.ToVB)
		{
			TypeNames.NormalizeForVB(ref line);
		}
		int initializerColon = -1;
		int colonIndex = line.Length;
		while (colonIndex > 0 && (colonIndex = line.LastIndexOf(':', colonIndex - 1)) > -1)
		{
			if (colonIndex > 0 && line[colonIndex - 1] == ':')
			{
				colonIndex--;
			}
			else if (!BracketMatcher.IsInside(line, colonIndex, BracketKind.Round))
			{
				initializerColon = colonIndex;
				break;
			}
		}
		int closeParen;
		int openParen;
		if (initializerColon > -1)
		{
			closeParen = line.LastIndexOf(')', initializerColon);
		}
		else
		{
			int throwIndex = IndexOfThrowSpecification(line);
			if (throwIndex > -1)
			{
				closeParen = line.LastIndexOf(')', throwIndex);
			}
			else
			{
				closeParen = line.LastIndexOf(')');
			}
		}
		openParen = -1;
		if (closeParen > -1)
		{
			openParen = BracketMatcher.FindOpeningBracket(line, closeParen);
		}
		// If the chosen group is itself "throw(...)", the search steps back to the parenthesis
		// group before it.
		if (openParen > -1 && CodeText.EndsWithAt(line, openParen - 1, Keyword.Throw, true, false, true))
		{
			int throwIndex = StringHelper.LastIndexOfOrdinal(line, Keyword.Throw, openParen);
			if (throwIndex > 0 && CodeText.PreviousNonSpaceChar(line, throwIndex - 1) == ')')
			{
				closeParen = line.LastIndexOf(')', throwIndex);
				openParen = BracketMatcher.FindOpeningBracket(line, closeParen);
			}
		}
		// An operator name runs from operator to '(' after NormalizeOperatorName, for example
		// "operator==". Any '~' before the '(' marks a destructor name.
		if (openParen > -1)
		{
			if (DeclarationConverter.NormalizeOperatorName(ref line, openParen))
			{
				openParen = line.IndexOf('(');
			}
			int operatorIndex = CodeText.IndexOfOutsideStrings(line, Keyword.Operator, 0, false, true);
			if (operatorIndex > -1)
			{
				return line.Substring(operatorIndex, openParen - operatorIndex).Trim();
			}
			if (line.LastIndexOf('~', openParen) > -1)
			{
				return "~" + Identifiers.NameBefore(line, openParen - 1);
			}
			return Identifiers.NameBefore(line, openParen - 1);
		}
		// Without parentheses, brace initialisation "x{...}" and arrays "a[3]" read the name
		// before the bracket; otherwise the last name before ';' is used.
		if (StringHelper.EndsWithChar(line, '}'))
		{
			int openBrace = BracketMatcher.FindOpeningBracket(line, line.Length - 1);
			return Identifiers.NameBefore(line, openBrace - 1);
		}
		if (CodeText.EndsWithAt(line, -1, ']', true))
		{
			int closeSquare = line.LastIndexOf(']');
			int openSquare = BracketMatcher.FindOpeningSquare(line, closeSquare);
			if (openSquare > -1)
			{
				return Identifiers.NameBefore(line, openSquare - 1);
			}
			return "";
		}
		return Identifiers.NameBefore(line.TrimEnd(';'), -1);
	}

	/// <summary>
	/// For Java output every standard container counts as an interface; otherwise the registered
	/// type's flag decides.
	/// </summary>
	public static bool IsInterfaceType(string typeName, int templateArity)
	{
		if (App.ToJava && StlTypes.IsStlContainer(typeName))
		{
			return true;
		}
		TypeInfo typeInfo = TypeRegistry.Current.FindType(typeName, templateArity);
		if (typeInfo != null && typeInfo.IsInterface)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Removes an out-of-class destructor "X::~X()" when its next non-blank lines are just '{' and
	/// '}' and type X is marked to ignore empty destructors. The index check requires at least two
	/// lines after the header.
	/// </summary>
	public static bool RemoveEmptyDestructor(string line, List<string> lines, int lineIndex)
	{
		int destructorIndex = StringHelper.IndexOfOrdinal(line, "::~");
		if (destructorIndex > -1 && lineIndex + 2 < lines.Count)
		{
			string typeName = Identifiers.QualifiedNameBefore(line, destructorIndex - 1);
			TypeInfo typeInfo = TypeRegistry.Current.FindType(typeName);
			if (typeInfo != null && typeInfo.IgnoresEmptyDestructor)
			{
				int openLine = CodeAnalysis.NextNonBlankLine(lines, lineIndex + 1);
				if (openLine > -1 && CodeText.StartsWithAt(lines[openLine], 0, '{', true))
				{
					int closeLine = CodeAnalysis.NextNonBlankLine(lines, openLine + 1);
					if (closeLine > -1 && CodeText.StartsWithAt(lines[closeLine], 0, '}', true))
					{
						LineScanner.RemoveMethodAt(lines, lineIndex);
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True only when the line is exactly extern "C" or extern "C++" (with either case of c), which
	/// opens a linkage block; extern "C" void f(); does not count.
	/// </summary>
	public static bool IsExternCBlock(string line)
	{
		return CodeText.StartsWithAt(line, 0, Keyword.Extern + " \"", true, true, true) && (line.Trim() == Keyword.Extern + " \"C\"" || line.Trim() == Keyword.Extern + " \"c\"" || line.Trim() == Keyword.Extern + " \"C++\"" || line.Trim() == Keyword.Extern + " \"c++\"");
	}

	/// <summary>
	/// For "operator()", the first '(' belongs to the name, so the list is found by matching back
	/// from the last ')': "bool operator()(int a)" gives the '(' before "int a". Otherwise the
	/// first '(' is returned.
	/// </summary>
	public static int IndexOfParameterList(string line)
	{
		if (StringHelper.IndexOfOrdinal(StringHelper.RemoveWhitespace(line), Keyword.Operator + "()") > -1)
		{
			int closeParen = line.LastIndexOf(')');
			if (closeParen > -1)
			{
				return BracketMatcher.FindOpeningBracket(line, closeParen);
			}
			return -1;
		}
		return line.IndexOf('(');
	}

	/// <summary>
	/// "::" becomes '.' before the checks. Primitive value types, std::optional and registered
	/// value types count as value types.
	/// </summary>
	public static bool IsValueTypeName(string typeName)
	{
		typeName = typeName.Replace("::", ".");
		if (PrimitiveTypes.IsValueType(typeName))
		{
			return true;
		}
		if (IsStdOptional(typeName))
		{
			return true;
		}
		TypeInfo typeInfo = TypeRegistry.Current.FindType(typeName);
		if (typeInfo != null && typeInfo.IsValueType)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True for std::conditional, for an unqualified conditional&lt;...&gt; when std is implied, or
	/// for a "_Return_type_success_" annotation.
	/// </summary>
	public static bool IsConditionalType(string typeName)
	{
		if (StringHelper.IndexOfOrdinal(typeName, "std::conditional") <= -1)
		{
			if (!IsStdNamespaceImplied("") || StringHelper.IndexOfOrdinal(typeName, "conditional<") <= -1)
			{
				return StringHelper.IndexOfOrdinal(typeName, "_Return_type_success_") > -1;
			}
		}
		return true;
	}

	/// <summary>
	/// A parameter that starts with struct and contains '{' defines a struct inline; a warning is
	/// added.
	/// </summary>
	public static bool IsStructInParameterList(string parameter)
	{
		if (parameter.IndexOf('{') > -1 && StringHelper.StartsWithOrdinal(parameter, Keyword.Struct))
		{
			ConversionWarnings.Add(WarningKind.NoEquivalentToDefiningStructInParameterList);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reduces a function that returns a function pointer to its own signature. For "int
	/// (*getHandler(int id))(char)", the first group is "(*getHandler(int id))", and its inner
	/// "(int id)" is moved behind a new ')', giving "int (*getHandler)(int id)" and true. With no
	/// inner group the result is false, and simplified holds the text up to the first group's ')'.
	/// Unbalanced text gives "".
	/// </summary>
	public static bool TrySimplifyFunctionPointer(string line, out string simplified)
	{
		int openParen = line.IndexOf('(');
		int closeParen = BracketMatcher.FindClosingBracket(line, openParen);
		if (closeParen > -1)
		{
			simplified = line.Substring(0, closeParen + 1).Trim();
			int innerOpen = simplified.IndexOf('(', openParen + 1);
			if (innerOpen > -1 && innerOpen < closeParen)
			{
				int innerClose = BracketMatcher.FindClosingBracket(simplified, innerOpen);
				if (innerClose > -1)
				{
					string innerParameters = simplified.Substring(innerOpen, 1 + innerClose - innerOpen).Trim();
					simplified = simplified.Substring(0, innerOpen) + ")" + innerParameters;
					return true;
				}
			}
		}
		else
		{
			simplified = "";
		}
		return false;
	}

	/// <summary>
	/// Picks a default initializer for a plain field; pointers, arrays, references and statics get
	/// none. Object primitives get "new T&lt;args&gt;()", and strings get an empty string literal.
	/// Other primitive kinds, va_list, std::function for Java, Python or the alternate target,
	/// Action and Func on managed targets, standard containers, value types, enums and function
	/// pointers return false.
	/// </summary>
	public static bool TryGetDefaultInitializer(string typeName, string templateArguments, bool isPointer, bool isReference, bool isArray, bool isStatic, out string initializer)
	{
		initializer = "";
		if (isPointer | isArray | isReference | isStatic)
		{
			return false;
		}
		PrimitiveType primitive = PrimitiveTypes.GetPrimitiveType(typeName);
		if (primitive == PrimitiveType.Object)
		{
			initializer = Keywords.New + " " + typeName + templateArguments + "()";
			return true;
		}
		if (primitive == PrimitiveType.String)
		{
			initializer = "\"\"";
			return true;
		}
		if (primitive == PrimitiveType.None && typeName != "va_list")
		{
			if (!App.ToJava && !App.ToPython && !App.ToAlternateTarget || !(typeName == "std::function"))
			{
				if (!App.ToManagedTarget || !(typeName == "System.Action") && !(typeName == "Action"))
				{
					if (!App.ToManagedTarget || !(typeName == "System.Func") && !(typeName == "Func"))
					{
						if (!StlTypes.IsStlContainer(typeName) && !IsValueTypeName(typeName))
						{
							TypeKind typeKind = TypeRegistry.Current.GetTypeKind(typeName);
							// A template type parameter gets the target's default literal:
							// default(T) for C#, null for Java and the alternate target, Nothing
							// for VB and None for Python. Any other target gets "" but still
							// returns true.
							if (typeKind == TypeKind.TemplateTypeParameter)
							{
								if (App.ToCSharp)
								{
									initializer = "default(" + typeName + ")";
								}
								else if (App.ToJava || App.ToAlternateTarget)
								{
									initializer = "null";
								}
								else if (App.ToVB)
								{
									initializer = "Nothing";
								}
								else if (App.ToPython)
								{
									initializer = "None";
								}
								return true;
							}
							if (typeKind == TypeKind.EnumType || typeKind == TypeKind.FunctionPointerType)
							{
								return false;
							}
							// JavaScript output uses literals for list and dict; every other class
							// type gets "new T<args>()".
							if (App.ToJavaScript)
							{
								if (typeName == "list")
								{
									initializer = "[]";
								}
								else if (typeName == "dict")
								{
									initializer = "{}";
								}
								else
								{
									initializer = "new " + typeName + "()";
								}
							}
							else
							{
								initializer = Keywords.New + " " + typeName + templateArguments + "()";
							}
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Whether a declaration is a lock guard on an object. Spaces are removed, and the guarded type
	/// is spelled per target: object for C# and the alternate target, Object for Java, any type for
	/// Python, and "(OfObject)" or "&lt;Object&gt;" for VB. std::lock_guard and std::scoped_lock
	/// always count; the unqualified names count only when std is implied.
	/// </summary>
	public static bool IsLockGuard(string line)
	{
		string compact = StringHelper.RemoveWhitespace(line);
		if (App.ToCSharp || App.ToAlternateTarget)
		{
			if (!StringHelper.StartsWithOrdinal(compact, "std::lock_guard<object>"))
			{
				if (!IsStdNamespaceImplied("") || !StringHelper.StartsWithOrdinal(compact, "lock_guard<object>"))
				{
					if (!StringHelper.StartsWithOrdinal(compact, "std::scoped_lock<object>"))
					{
						return IsStdNamespaceImplied("") && StringHelper.StartsWithOrdinal(compact, "scoped_lock<object>");
					}
				}
			}
			return true;
		}
		if (App.ToPython)
		{
			if (!StringHelper.StartsWithOrdinal(compact, "std::lock_guard<"))
			{
				if (!IsStdNamespaceImplied("") || !StringHelper.StartsWithOrdinal(compact, "lock_guard<"))
				{
					if (!StringHelper.StartsWithOrdinal(compact, "std::scoped_lock<"))
					{
						return IsStdNamespaceImplied("") && StringHelper.StartsWithOrdinal(compact, "scoped_lock<");
					}
				}
			}
			return true;
		}
		if (App.ToJava)
		{
			if (!StringHelper.StartsWithOrdinal(compact, "std::lock_guard<Object>"))
			{
				if (!IsStdNamespaceImplied("") || !StringHelper.StartsWithOrdinal(compact, "lock_guard<Object>"))
				{
					if (!StringHelper.StartsWithOrdinal(compact, "std::scoped_lock<Object>"))
					{
						return IsStdNamespaceImplied("") && StringHelper.StartsWithOrdinal(compact, "scoped_lock<Object>");
					}
				}
			}
			return true;
		}
		if (App.ToVB)
		{
			if (!StringHelper.StartsWithOrdinal(compact, "std::lock_guard(OfObject)") && !StringHelper.StartsWithOrdinal(compact, "std::lock_guard<Object>"))
			{
				if (!IsStdNamespaceImplied("") || !StringHelper.StartsWithOrdinal(compact, "lock_guard(OfObject)") && !StringHelper.StartsWithOrdinal(compact, "lock_guard<Object>"))
				{
					if (!StringHelper.StartsWithOrdinal(compact, "std::scoped_lock(OfObject)") && !StringHelper.StartsWithOrdinal(compact, "std::scoped_lock<Object>"))
					{
						return IsStdNamespaceImplied("") && (StringHelper.StartsWithOrdinal(compact, "scoped_lock(OfObject)") || StringHelper.StartsWithOrdinal(compact, "scoped_lock<Object>"));
					}
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The whole line, with spaces removed, must be exactly an access label. VB output adds Friend,
	/// and C# or alternate output adds internal. Targets other than VB, C#, the alternate target,
	/// Java and Python recognise no labels.
	/// </summary>
	public static bool IsAccessSpecifier(string line, out string access)
	{
		string compact = StringHelper.RemoveWhitespace(line);
		if (App.ToVB)
		{
			if (compact == "Public:")
			{
				access = "Public";
				return true;
			}
			if (compact == "Private:")
			{
				access = "Private";
				return true;
			}
			if (compact == "Friend:")
			{
				access = "Friend";
				return true;
			}
			if (compact == "Protected:")
			{
				access = "Protected";
				return true;
			}
		}
		else if (App.ToCSharp || App.ToAlternateTarget)
		{
			if (compact == Keyword.Public + ":")
			{
				access = Keyword.Public;
				return true;
			}
			if (compact == Keyword.Private + ":")
			{
				access = Keyword.Private;
				return true;
			}
			if (compact == Keyword.Internal + ":")
			{
				access = Keyword.Internal;
				return true;
			}
			if (compact == Keyword.Protected + ":")
			{
				access = Keyword.Protected;
				return true;
			}
		}
		else if (App.ToJava)
		{
			if (compact == Keyword.Public + ":")
			{
				access = Keyword.Public;
				return true;
			}
			if (compact == Keyword.Private + ":")
			{
				access = Keyword.Private;
				return true;
			}
			if (compact == Keyword.Protected + ":")
			{
				access = Keyword.Protected;
				return true;
			}
		}
		else if (App.ToPython)
		{
			if (compact == Keyword.Public + ":")
			{
				access = Keyword.Public;
				return true;
			}
			if (compact == Keyword.Private + ":")
			{
				access = Keyword.Private;
				return true;
			}
			if (compact == Keyword.Protected + ":")
			{
				access = Keyword.Protected;
				return true;
			}
		}
		access = "";
		return false;
	}

	/// <summary>
	/// Adds at most one warning, when a base class has the same name as a template parameter.
	/// </summary>
	public static void WarnIfInheritsFromTypeParameter(List<BaseTypeReference> baseTypes, List<string> templateParameters)
	{
		if (templateParameters != null && baseTypes != null)
		{
			foreach (string templateParameter in templateParameters)
			{
				foreach (BaseTypeReference baseType in baseTypes)
				{
					if (baseType.Name == templateParameter)
					{
						ConversionWarnings.Add(WarningKind.ClassCannotInheritFromTypeParameter);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves an if initializer out of the condition. "if (auto it = m.find(k); it != m.end())"
	/// becomes "auto it = m.find(k);" inserted above, followed by "if (it != m.end())". Without a
	/// ';', a condition that declares a primitive or known type, such as "if (int n = next())", has
	/// its declaration inserted above and its initializer expression left as the condition. For
	/// else if, SplitElseIf is called, and the statement goes two lines down, one indent deeper. An
	/// insert above moves the if line down by one index.
	/// </summary>
	public static void SplitIfInitializer(string line, List<string> lines, int lineIndex, BlockKind blockKind, out bool split)
	{
		split = false;
		int openParen = line.IndexOf('(');
		if (openParen > -1)
		{
			int closeParen = BracketMatcher.FindClosingBracket(line, openParen);
			string condition = BracketMatcher.ContentsBetween(line, openParen, closeParen);
			string[] parts = CodeText.SplitOutsideBrackets(condition, ';', false);
			bool firstFlag;
			bool secondFlag;
			if (parts.Length == 2)
			{
				string remainingCondition = parts[1].Trim();
				line = CodeText.ReplaceRange(line, openParen + 1, closeParen - openParen - 1, remainingCondition);
				lines[lineIndex] = line;
				string initializerStatement = parts[0].Trim() + ";";
				if (blockKind == BlockKind.ElseIfBlock)
				{
					CodeAnalysis.SplitElseIf(lines, lineIndex, CodeText.GetIndentation(line));
					lines.Insert(lineIndex + 2, CodeText.GetIndentation(line) + Indentation.Unit + initializerStatement);
				}
				else
				{
					lines.Insert(lineIndex, CodeText.GetIndentation(line) + initializerStatement);
				}
				split = true;
				return;
			}
			if (CodeAnalysis.IsVariableDeclaration(condition + (App.ToVB ? "" : ";"), out firstFlag, out secondFlag))
			{
				string declaredType = Identifiers.TypeNameAfter(condition, 0);
				if (declaredType.Length > 0)
				{
					if (PrimitiveTypes.GetPrimitiveType(declaredType) != PrimitiveType.None || TypeRegistry.Current.IsKnownType(declaredType))
					{
						int equalsIndex = condition.IndexOf('=');
						if (equalsIndex > -1 && Identifiers.QualifiedNameBefore(condition.Substring(0, equalsIndex), -1).Length > 0)
						{
							string value = condition.Substring(equalsIndex + 1).TrimStart();
							string declarationStatement = condition.Substring(0, equalsIndex).TrimEnd() + " = " + value + ";";
							line = CodeText.ReplaceRange(line, openParen + 1, closeParen - openParen - 1, value);
							lines[lineIndex] = line;
							if (blockKind == BlockKind.ElseIfBlock)
							{
								CodeAnalysis.SplitElseIf(lines, lineIndex, CodeText.GetIndentation(line));
								lines.Insert(lineIndex + 2, CodeText.GetIndentation(line) + Indentation.Unit + declarationStatement);
							}
							else
							{
								lines.Insert(lineIndex, CodeText.GetIndentation(line) + declarationStatement);
							}
							split = true;
							return;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Tries each "return " line after lineIndex in order. The first one whose expression yields a
	/// type from ParseNewExpression wins; otherwise all outputs stay empty.
	/// </summary>
	public static void FindReturnedNewType(List<string> lines, int lineIndex, out string typeName, out string templateArguments, out string arraySuffix)
	{
		typeName = "";
		templateArguments = "";
		arraySuffix = "";
		List<string> returnLines = new List<string>();
		LineScanner.CollectLinesContaining(lines, Keywords.Return + " ", lineIndex + 1, false, true, returnLines);
		if (returnLines.Count > 0)
		{
			foreach (string returnLine in returnLines)
			{
				int afterReturn = StringHelper.IndexOfOrdinal(returnLine, Keywords.Return) + Keywords.Return.Length;
				ParseNewExpression(returnLine.Substring(afterReturn).Trim().TrimEnd(';', ' '), out typeName, out templateArguments, out arraySuffix);
				if (typeName.Length > 0)
				{
					return;
				}
			}
		}
	}

	/// <summary>
	/// Reads a type from an allocation or a declaration. For "new T&lt;args&gt;*...[n]" it returns
	/// the type, its angle-bracket arguments, and an array suffix made of the brackets' rank plus
	/// one "[]" per star after the first. So "new int[10]" gives "[]", and "new int**[n]" gives
	/// "[][]". Otherwise a generic declaration parse is tried, and an auto type from it is
	/// discarded.
	/// </summary>
	public static void ParseNewExpression(string expression, out string typeName, out string templateArguments, out string arraySuffix)
	{
		typeName = "";
		templateArguments = "";
		arraySuffix = "";
		expression = expression.TrimStart();
		if (expression.Length == 0)
		{
			return;
		}
		if (StringHelper.StartsWithOrdinal(expression, Keywords.New + " "))
		{
			typeName = Identifiers.TypeNameAfter(expression.Substring(Keywords.New.Length + 1), 0);
			if (typeName.Length > 0)
			{
				int afterType = StringHelper.IndexOfOrdinal(expression, typeName, Keywords.New.Length) + typeName.Length;
				if (afterType < expression.Length)
				{
					int position = -1;
					if (CodeText.StartsWithAt(expression, afterType, '<', true))
					{
						int openAngle = expression.IndexOf('<', afterType);
						int closeAngle = BracketMatcher.FindClosingAngle(expression, openAngle);
						if (closeAngle > -1)
						{
							templateArguments = expression.Substring(openAngle, 1 + closeAngle - openAngle);
							position = closeAngle + 1;
						}
					}
					else
					{
						position = afterType;
					}
					if (position > -1 && position < expression.Length)
					{
						int pointerCount = 0;
						for (; expression[position] == '*'; position++)
						{
							pointerCount++;
						}
						if (CodeText.StartsWithAt(expression, position, '[', true))
						{
							int openSquare = expression.IndexOf('[', position);
							int closeSquare = BracketMatcher.FindClosingSquare(expression, openSquare);
							string dimensions = expression.Substring(openSquare, 1 + closeSquare - openSquare);
							arraySuffix = CodeText.KeepOnlyChars(dimensions, "[],");
							if (pointerCount > 1)
							{
								arraySuffix = arraySuffix + CodeText.Repeat(pointerCount - 1, "[]");
							}
						}
					}
				}
				return;
			}
		}
		if (PrimitiveTypes.TryParseGenericDeclaration(expression, out typeName, out templateArguments, out arraySuffix, false, false))
		{
			if (typeName == Keyword.Auto)
			{
				typeName = "";
			}
			else
			{
				return;
			}
		}
		if (typeName.Length == 0 && StringHelper.EndsWithChar(expression, ')'))
		{
			int openParen = BracketMatcher.FindOpeningBracket(expression, expression.Length - 1);
			if (openParen > -1)
			{
				string callee = expression.Substring(0, openParen).Trim();
				if (Identifiers.IsValidIdentifier(callee) && PrimitiveTypes.IsConstructibleType(callee))
				{
					typeName = PrimitiveTypes.GetTypeName(PrimitiveType.Char);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Maps a target-language type name back to a C++ one. Outside acquisition, the first
	/// configured replacement for the context is used and replaced is set. Known containers map to
	/// their C++ names, keeping a "&lt;?&gt;" suffix, and "XIterator" becomes the container's
	/// "&lt;?&gt;::iterator". String types, exceptions and System.Numerics.Complex map to std
	/// equivalents per target; anything else is returned as it is.
	/// </summary>
	public static string ToSourceTypeName(string typeName, string context, out bool replaced)
	{
		replaced = false;
		string result = "";
		string candidate;
		bool hasWildcard;
		string containerName;
		if (App.IsAcquiringSourceData)
		{
			candidate = typeName;
		}
		else
		{
			List<string> replacements = TypeReplacements.FindReplacements(typeName, context);
			if (replacements.Count > 0)
			{
				candidate = replacements[0];
				replaced = true;
			}
			else
			{
				candidate = typeName;
			}
		}
		hasWildcard = StringHelper.EndsWithOrdinal(candidate, "<?>");
		if (hasWildcard)
		{
			int angleIndex = candidate.LastIndexOf('<');
			containerName = StlTypes.ToCppName(candidate.Substring(0, angleIndex));
		}
		else
		{
			containerName = StlTypes.ToCppName(candidate);
		}
		if (containerName.Length > 0)
		{
			if (hasWildcard)
			{
				result = containerName + "<?>";
			}
			else
			{
				result = containerName;
			}
		}
		else if (StringHelper.EndsWithOrdinal(candidate, "Iterator"))
		{
			containerName = StlTypes.ToCppName(candidate.Substring(0, candidate.Length - "Iterator".Length));
			if (containerName.Length > 0)
			{
				result = containerName + "<?>::iterator";
			}
			else
			{
				result = candidate;
			}
		}
		else if ((App.ToCSharp || App.ToAlternateTarget) && candidate == "string")
		{
			result = "std::string";
		}
		else if ((App.ToJava || App.ToVB) && candidate == "String")
		{
			result = "std::string";
		}
		else if (App.ToJava && candidate == "RuntimeException")
		{
			result = "std::runtime_error";
		}
		else if (App.ToManagedTarget && candidate == "System.Exception")
		{
			result = "std::runtime_error";
		}
		else if (App.ToManagedTarget && candidate == "System.Numerics.Complex")
		{
			result = "std::complex";
		}
		else
		{
			result = candidate;
		}
		return result;
	}

	/// <summary>
	/// The reverse mapping. Containers keep a "&lt;?&gt;" suffix. Exceptions become
	/// RuntimeException for Java or System.Exception otherwise, and std::complex becomes
	/// System.Numerics.Complex on managed targets. "C&lt;args&gt;::iterator" becomes the target
	/// container's name plus "Iterator&lt;args&gt;", so "std::vector&lt;int&gt;::iterator" gives
	/// that name followed by "Iterator&lt;int&gt;".
	/// </summary>
	public static string ToTargetTypeName(string typeName)
	{
		bool hasWildcard = StringHelper.EndsWithOrdinal(typeName, "<?>");
		string containerName;
		if (hasWildcard)
		{
			int angleIndex = typeName.LastIndexOf('<');
			containerName = StlTypes.ToTargetName(typeName.Substring(0, angleIndex));
		}
		else
		{
			containerName = StlTypes.ToTargetName(typeName);
		}
		if (containerName.Length > 0)
		{
			if (hasWildcard)
			{
				return containerName + "<?>";
			}
			return containerName;
		}
		if (typeName == "std::exception" || typeName == "exception" || typeName == "std::runtime_error" || typeName == "runtime_error")
		{
			if (App.ToJava)
			{
				return "RuntimeException";
			}
			return "System.Exception";
		}
		if (App.ToManagedTarget)
		{
			if (typeName == "std::complex" || typeName == "complex")
			{
				return "System.Numerics.Complex";
			}
		}
		if (StringHelper.EndsWithOrdinal(typeName, ">::iterator") || StringHelper.EndsWithOrdinal(typeName, ">::const_iterator"))
		{
			int angleIndex = typeName.IndexOf('<');
			string elementTypes = BracketMatcher.ContentsBetween(typeName, angleIndex);
			string targetContainer = StlTypes.ToTargetName(typeName.Substring(0, angleIndex).TrimEnd());
			if (targetContainer.Length > 0)
			{
				return targetContainer + "Iterator<" + elementTypes + ">";
			}
		}
		return typeName;
	}

	/// <summary>
	/// Checks a member operator's declared parameter count. Unary-only symbols take 0; '+', '-' and
	/// '*' take 0 or 1; binary and assignment forms, new and delete take 1. A symbol starting with
	/// a letter, such as the conversion "bool", takes 0, and any other symbol takes 1.
	/// </summary>
	public static bool IsValidOperatorParameterCount(string operatorSymbol, int parameterCount)
	{
		switch (operatorSymbol)
		{
			case "!":
			case "~":
			case "--":
			case "++":
			case "->":
				return parameterCount == 0;
			case "+":
				return parameterCount == 0 || parameterCount == 1;
			case "-":
				return parameterCount == 0 || parameterCount == 1;
			case "*":
				return parameterCount == 0 || parameterCount == 1;
			case "/":
			case "+=":
			case "-=":
			case "*=":
			case "/=":
			case "==":
			case "=":
			case "delete":
			case "delete[]":
			case ",":
				return parameterCount == 1;
			default:
				if (App.ToVB)
				{
					if (operatorSymbol == "New" || operatorSymbol == "New[]")
					{
						return parameterCount == 1;
					}
				}
				else if (operatorSymbol == "new" || operatorSymbol == "new[]")
				{
					return parameterCount == 1;
				}
				if (Identifiers.IsLetter(operatorSymbol[0]))
				{
					return parameterCount == 0;
				}
				return parameterCount == 1;
		}
	}

	/// <summary>
	/// The arrays must have the same length, and each pair must be equal after dropping a leading
	/// "const ", or equal up to a namespace qualifier, so "std::string" matches "string". Two empty
	/// arrays match.
	/// </summary>
	public static bool ParameterTypesMatch(string[] firstTypes, string[] secondTypes)
	{
		if (firstTypes.Length != secondTypes.Length)
		{
			return false;
		}
		for (int typeIndex = 0; typeIndex < firstTypes.Length; typeIndex++)
		{
			string first = firstTypes[typeIndex];
			if (StringHelper.StartsWithOrdinal(first, Keyword.Const + " "))
			{
				first = first.Substring(Keyword.Const.Length).TrimStart();
			}
			string second = secondTypes[typeIndex];
			if (StringHelper.StartsWithOrdinal(second, Keyword.Const + " "))
			{
				second = second.Substring(Keyword.Const.Length).TrimStart();
			}
			bool matches;
			if (first == second)
			{
				matches = true;
			}
			else if (first.Contains("::") && StringHelper.EndsWithOrdinal(first, "::" + second))
			{
				matches = true;
			}
			else if (second.Contains("::") && StringHelper.EndsWithOrdinal(second, "::" + first))
			{
				matches = true;
			}
			else
			{
				matches = false;
			}
			if (!matches)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Whether an operator at index is unary: it is at the start of the line, or it follows an
	/// operator or opening character. In "x = -y" the minus follows '=' and is unary; in "a - b" it
	/// is not. ')' and ']' are absent from the list, so "(a) - b" is binary.
	/// </summary>
	public static bool IsUnaryContext(string line, int index)
	{
		if (index == 0 || line.Substring(0, index).Trim().Length == 0)
		{
			return true;
		}
		switch (CodeText.PreviousNonSpaceChar(line, index - 1))
		{
			case '!':
			case '&':
			case '(':
			case '*':
			case '+':
			case ',':
			case '-':
			case '/':
			case ':':
			case '<':
			case '=':
			case '>':
			case '?':
			case '[':
			case '|':
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Drops the last element of a bracketed list: "[1, 2, 3]" gives "[1, 2]". The first '[' must
	/// match the final character, so "[a][b]" is unchanged. One-element lists and non-list text are
	/// also returned unchanged, apart from trimming.
	/// </summary>
	public static string DropLastListElement(string list)
	{
		list = list.Trim();
		if (list.Length > 0 && StringHelper.StartsWithChar(list, '[') && BracketMatcher.FindClosingBracket(list, 0) == list.Length - 1)
		{
			string contents = BracketMatcher.ContentsBetween(list, 0, list.Length - 1);
			if (contents.Length > 0)
			{
				string[] elements = CodeText.SplitOutsideBrackets(contents, ',', false);
				if (elements.Length > 1)
				{
					string result = "[";
					for (int elementIndex = 0; elementIndex < elements.Length - 1; elementIndex++)
					{
						if (elementIndex > 0)
						{
							result += ", ";
						}
						result += elements[elementIndex].Trim();
					}
					result += "]";
					return result;
				}
			}
		}
		return list;
	}

	public static bool IsUsingStatement(string line)
	{
		return CodeText.StartsWithAt(line, 0, "using ", true, true, true);
	}

	/// <summary>
	/// With copy-initialisation conversion switched on, true when source is a plain identifier
	/// whose declared type, without template arguments, equals typeName.
	/// </summary>
	public static bool IsCopyConstruction(string source, string typeName)
	{
		if (Options.Current.ConvertCopyInitialization && Identifiers.IsValidIdentifier(source) && CodeAnalysis.RemoveTemplateArguments(PrimitiveTypes.GetDeclaredType(source, false)) == typeName)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rewrites the first declarator of a field or variable declaration and returns it; any further
	/// declarators become lines of their own. The steps are: separate template arguments, split
	/// declarators, convert multiple pointers, decide between array, pointer and reference, adjust
	/// nullptr, brace and parenthesis initialisers, add "[]" for arrays, and turn copy
	/// initialisation into a constructor call. The out flags describe the first declarator, and
	/// equalsIndex is its '=' position or -1.
	/// </summary>
	public static string ConvertFieldDeclarator(string line, string variableName, string typeName, bool checkKnownArrays, List<string> lines, int lineIndex, ref int insertIndex, TypeKind typeKind, out string templateArguments, out string pointerPrefix, bool isConst, bool isStatic, bool isVolatile, out bool isPointer, out bool isMultiplePointer, out bool isReference, out int equalsIndex)
	{
		string[] declarators;
		string declarator;
		bool isArray;
		// Template arguments right after the type name are cut from the line, with '*' and '&'
		// removed from them. A "::" name after the closing angle is cut together with them.
		if (App.ToVB && CodeText.StartsWithAt(line.TrimStart(), typeName.Length, "(Of ", true, true, true) || !App.ToVB && CodeText.StartsWithAt(line.TrimStart(), typeName.Length, '<', true))
		{
			int openIndex;
			int closeIndex;
			if (App.ToVB)
			{
				openIndex = StringHelper.IndexOfOrdinal(line, "(Of ");
				closeIndex = BracketMatcher.FindClosingBracket(line, openIndex);
			}
			else
			{
				openIndex = line.IndexOf('<');
				closeIndex = BracketMatcher.FindClosingAngle(line, openIndex);
			}
			if (CodeText.StartsWithAt(line, closeIndex + 1, "::", true, true, true))
			{
				string nestedName = CodeAnalysis.ExpressionFrom(line, closeIndex + "::".Length, ExpressionMode.UnaryOps);
				int endIndex = StringHelper.IndexOfOrdinal(line, nestedName, closeIndex) + nestedName.Length;
				templateArguments = line.Substring(openIndex, endIndex - openIndex);
				line = line.Remove(openIndex, endIndex - openIndex);
			}
			else
			{
				templateArguments = line.Substring(openIndex, 1 + closeIndex - openIndex);
				line = line.Remove(openIndex, 1 + closeIndex - openIndex);
			}
			templateArguments = templateArguments.Replace("*", "");
			templateArguments = templateArguments.Replace("&", "");
		}
		else
		{
			templateArguments = "";
		}
		// Each extra declarator in "int a, *b = 0;" is inserted as its own line after insertIndex,
		// with the same static, const and volatile modifiers and indentation. insertIndex advances
		// once per line, so it ends on the last inserted line. A declarator that repeats const
		// drops the copy added by the prefix.
		declarators = CodeText.SplitOutsideBrackets(line.Trim().TrimEnd(';').Substring(typeName.Length), ',', false);
		if (declarators.Length > 1)
		{
			string modifiers = "";
			if (isStatic)
			{
				modifiers = Keyword.Static + " ";
			}
			if (isConst)
			{
				modifiers = modifiers + Keyword.Const + " ";
			}
			if (isVolatile)
			{
				modifiers += "volatile ";
			}
			for (int declaratorIndex = 1; declaratorIndex < declarators.Length; declaratorIndex++)
			{
				insertIndex = insertIndex + 1;
				string extraDeclarator = declarators[declaratorIndex].Trim();
				string newLine = CodeText.CurrentIndentation + modifiers + typeName + templateArguments + " " + extraDeclarator + ";";
				if (isConst && CodeText.IndexOfWord(extraDeclarator, Keyword.Const, 0, true) > -1)
				{
					newLine = CodeText.ReplaceOutsideStrings(newLine, Keyword.Const + " ", "", false, true);
				}
				lines.Insert(insertIndex, newLine);
			}
		}
		declarator = declarators[0].TrimEnd();
		// A "**" declarator becomes an array through ConvertMultiplePointer, with a warning for
		// value types unless char arrays are treated as strings.
		isMultiplePointer = CodeText.StartsWithAt(declarator, 0, "**", true, true, true);
		if (isMultiplePointer)
		{
			declarator = ConvertMultiplePointer(declarator, typeName);
			if (IsValueTypeName(typeName) && !IsCharArrayString(typeName))
			{
				ConversionWarnings.Add(WarningKind.NoEquivalentToPointersToValueTypes);
			}
		}
		isArray = false;
		// For a single '*' with no brackets and later array-like use, the stars are dropped and
		// "[]" is added below. If the pointer is stepped, a warning is added. Otherwise the stars
		// move into pointerPrefix and isPointer is set; for VB output " = &" becomes " = ".
		if (CodeText.StartsWithAt(declarator, 0, '*', true) && !StringHelper.StartsWithOrdinal(StringHelper.RemoveWhitespace(declarator), "**"))
		{
			bool hasBrackets;
			int declaratorEquals = declarator.IndexOf('=');
			if (declaratorEquals == -1)
			{
				hasBrackets = declarator.IndexOf('[') > -1;
			}
			else
			{
				hasBrackets = declarator.LastIndexOf('[', declaratorEquals) > -1;
			}
			int rank;
			if (!hasBrackets && IsUsedAsArray(variableName, lines, lineIndex, typeName, line, checkKnownArrays, out rank))
			{
				pointerPrefix = "";
				isPointer = false;
				declarator = declarator.TrimStart('*', ' ');
				isArray = true;
			}
			else if (HasPointerArithmetic(variableName, lines, insertIndex, checkKnownArrays))
			{
				pointerPrefix = "";
				isPointer = false;
				ConversionWarnings.Add(WarningKind.PointerArithmeticDetectedOnVariable);
			}
			else
			{
				string withoutStars = declarator.TrimStart('*', ' ');
				pointerPrefix = declarator.Substring(0, declarator.Length - withoutStars.Length);
				isPointer = true;
				declarator = withoutStars;
				if (App.ToVB)
				{
					declarator = CodeText.ReplaceWholeWords(declarator, " = &", " = ", false, false, true);
				}
			}
			isReference = false;
		}
		else if (CodeText.StartsWithAt(declarator, 0, '&', true))
		{
			// A leading '&' marks a reference and is removed.
			string withoutAmpersand = declarator.TrimStart('&', ' ');
			pointerPrefix = "";
			isPointer = false;
			isReference = true;
			declarator = withoutAmpersand;
		}
		else
		{
			pointerPrefix = "";
			isPointer = false;
			isReference = false;
			declarator = declarator.TrimStart();
		}
		// nullptr assigned to a numeric type (integral other than SByte, or double, float or
		// decimal) becomes 0.
		if (StringHelper.EndsWithOrdinal(declarator, "= " + Keywords.NullPtr))
		{
			PrimitiveType primitive = PrimitiveTypes.GetPrimitiveType(typeName);
			if (PrimitiveTypes.IsIntegral(primitive) && primitive != PrimitiveType.SByte || (primitive == PrimitiveType.Double || primitive == PrimitiveType.Float || primitive == PrimitiveType.Decimal))
			{
				declarator = declarator.Substring(0, declarator.Length - ("= ".Length + Keywords.NullPtr.Length)) + "= 0";
			}
		}
		// For char arrays treated as strings, an initialiser of the form name("text") becomes
		// name{"text"}, so the brace handling below applies to it.
		if (!isPointer && StringHelper.EndsWithChar(declarator, ')') && IsCharArrayString(typeName))
		{
			int openParen = BracketMatcher.FindOpeningBracket(declarator, declarator.Length - 1);
			if (openParen > -1 && CodeText.IsLiteral(BracketMatcher.ContentsBetween(declarator, openParen, declarator.Length - 1)))
			{
				declarator = CodeText.ReplaceRange(declarator, openParen, 1, "{");
				declarator = CodeText.ReplaceRange(declarator, declarator.Length - 1, 1, "}");
			}
		}
		// Brace initialisation without '=' gets one: "x{1, 2}" becomes "x = {1, 2}".
		if (StringHelper.EndsWithChar(declarator, '}'))
		{
			int openBrace = BracketMatcher.FindOpeningBracket(declarator, declarator.Length - 1);
			if (openBrace > 0)
			{
				if (declarator.IndexOf('=') == -1)
				{
					if (CodeText.PreviousNonSpaceChar(declarator, openBrace - 1) != '=')
					{
						declarator = declarator.Insert(openBrace, "= ");
					}
				}
				else if (StringHelper.EndsWithOrdinal(declarator, "{}") && CodeText.PreviousNonSpaceChar(declarator, openBrace - 1) == ']')
				{
					int closeSquare = declarator.LastIndexOf(']', openBrace - 1);
					if (CodeText.PreviousNonSpaceChar(declarator, closeSquare - 1) != '[')
					{
						declarator = declarator.Substring(0, openBrace).TrimEnd();
					}
				}
			}
		}
		else if (StringHelper.EndsWithOrdinal(StringHelper.RemoveWhitespace(declarator), "})"))
		{
			// For a trailing "})" on a container with element type arguments, the inner braces are
			// removed, so "v({1, 2})" becomes "v(1, 2)". Otherwise, when there is no '=' before
			// the '(', the parentheses become "= ", so "p({1, 2})" becomes "p = {1, 2}".
			int openParen = BracketMatcher.FindOpeningBracket(declarator, declarator.Length - 1);
			if (openParen > 0)
			{
				int closeBrace = declarator.LastIndexOf('}');
				if (CodeText.PreviousNonSpaceChar(declarator, closeBrace - 1) != '}' && StlTypes.IsContainer(typeName) && StlTypes.HasElementArguments(templateArguments))
				{
					int openBrace = BracketMatcher.FindOpeningBracket(declarator, closeBrace);
					if (openBrace > -1)
					{
						declarator = declarator.Remove(closeBrace, 1);
						declarator = declarator.Remove(openBrace, 1);
					}
				}
				else if (declarator.Substring(0, openParen).IndexOf('=') == -1 && CodeText.PreviousNonSpaceChar(declarator, openParen - 1) != '=')
				{
					declarator = declarator.Remove(declarator.Length - 1, 1);
					declarator = declarator.Remove(openParen, 1);
					declarator = declarator.Insert(openParen, "= ");
					if (declarator[openParen - 1] != ' ')
					{
						declarator = declarator.Insert(openParen, " ");
					}
				}
			}
		}
		equalsIndex = CodeText.IndexOfOutsideStrings(declarator, '=', 0);
		// Arrays get "[] " inserted before '=' (whose index is then recomputed) or "[]" at the
		// end, so "values = ..." becomes "values[] = ...".
		if (isArray)
		{
			if (equalsIndex > -1)
			{
				declarator = declarator.Insert(equalsIndex, "[] ");
				equalsIndex = CodeText.IndexOfOutsideStrings(declarator, '=', 0);
			}
			else
			{
				declarator += "[]";
			}
		}
		// Copy initialisation of a class-type value, such as "Foo b = a;", becomes "b = new
		// Foo(a)", with a warning when Foo has no copy constructor. On managed targets, types for
		// which TorbeLio.HasValueSemantics holds are left alone.
		if (!isPointer && !isReference && equalsIndex > -1 && typeKind == TypeKind.ClassicUserDefinedType)
		{
			if (!App.ToManagedTarget || !TorbeLio.HasValueSemantics(typeName))
			{
				string source = declarator.Substring(equalsIndex + 1).TrimStart().TrimEnd(';', ' ').TrimStart('*');
				if (IsCopyConstruction(source, typeName))
				{
					declarator = declarator.Substring(0, equalsIndex).TrimEnd() + " = " + Keywords.New + " " + typeName + templateArguments + "(" + source + ")";
					TypeInfo typeInfo = TypeRegistry.Current.FindType(typeName);
					if (typeInfo != null && !typeInfo.HasCopyConstructor)
					{
						ConversionWarnings.Add(WarningKind.CopyConstructor);
					}
				}
			}
		}
		return declarator;
	}

	/// <summary>
	/// Whether unqualified names may be std names. This holds only when source analysis reports
	/// that std is used as a namespace, or when a folder conversion is set to assume it. With a
	/// name, any '.' or ':' in it makes the result true, while a user member name, or a user type
	/// name outside acquisition, makes it false.
	/// </summary>
	public static bool IsStdNamespaceImplied(string name = "")
	{
		if (SourceAnalysis.UsesNamespaceStd || App.IsFolderConversion && Options.Current.AssumeStdNamespace)
		{
			if (name.Length > 0)
			{
				if (name.IndexOf('.') > -1 || name.IndexOf(':') > -1)
				{
					return true;
				}
				if (!App.IsAcquiringSourceData && TypeRegistry.Current.IsUserTypeName(name))
				{
					return false;
				}
				if (TypeRegistry.Current.IsUserMemberName(name))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// True for exactly "std::" followed by stdName, or for the bare name when
	/// IsStdNamespaceImplied accepts it.
	/// </summary>
	public static bool IsStdType(string typeName, string stdName)
	{
		if (typeName.IndexOf(':') > -1 && typeName == "std::" + stdName)
		{
			return true;
		}
		if (typeName == stdName && IsStdNamespaceImplied(stdName))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Turns an iterator for loop into a range-based one. forParts must hold three non-empty parts,
	/// and the initializer must be a single declaration. Two shapes are converted. A string
	/// iterator running from s.begin() to s.end() with ++ becomes "for (char it : s)". A vector
	/// iterator initialised from c.begin() or begin(c) becomes "for (T it : c)", provided the loop
	/// never dereferences it as "*it". Targets other than Java, Python, managed and alternate
	/// return false.
	/// </summary>
	public static bool TryConvertIteratorLoop(string line, string[] forParts, int lineIndex, List<string> lines, int scanStart, out bool converted, out string convertedLine, out string loopVariable)
	{
		converted = false;
		convertedLine = "";
		loopVariable = "";
		if (forParts.Length != 3)
		{
			return false;
		}
		string initializer = forParts[0].Trim();
		string condition = forParts[1].Trim();
		string increment = forParts[2].Trim();
		if (initializer.Length == 0 || condition.Length == 0 || increment.Length == 0)
		{
			return false;
		}
		if (CodeText.SplitOutsideBrackets(initializer, ',', false).Length != 1)
		{
			return false;
		}
		bool declaresStringIterator;
		bool usesStringIterator;
		string javaIteratorType = "";
		string pythonIteratorType = "";
		// The string iterator type is spelled differently per target (String::, str::,
		// System.CharEnumerator, FooCharEnumerator). declaresStringIterator means the initializer
		// declares the iterator; usesStringIterator means the variable was already declared with
		// that type.
		if (App.ToJava)
		{
			declaresStringIterator = false;
			usesStringIterator = false;
			line = CodeText.ReplaceWholeWords(line, "std::string::iterator", "String::iterator", false, false, true);
			line = CodeText.ReplaceWholeWords(line, "std::string::const_iterator", "String::const_iterator", false, false, true);
			if (StringHelper.StartsWithOrdinal(initializer, "String::iterator "))
			{
				declaresStringIterator = true;
				javaIteratorType = "String::iterator";
			}
			else if (StringHelper.StartsWithOrdinal(initializer, "String::const_iterator "))
			{
				declaresStringIterator = true;
				javaIteratorType = "String::const_iterator";
			}
			else
			{
				javaIteratorType = TypeRegistry.Current.GetVariableType(Identifiers.TypeNameAfter(initializer, 0));
				usesStringIterator = javaIteratorType == "String::iterator" || javaIteratorType == "String::const_iterator";
			}
		}
		else if (App.ToPython)
		{
			declaresStringIterator = false;
			usesStringIterator = false;
			line = CodeText.ReplaceWholeWords(line, "std::string::iterator", "str::iterator", false, false, true);
			line = CodeText.ReplaceWholeWords(line, "std::string::const_iterator", "str::const_iterator", false, false, true);
			if (StringHelper.StartsWithOrdinal(initializer, "str::iterator "))
			{
				declaresStringIterator = true;
				pythonIteratorType = "str::iterator";
			}
			else if (StringHelper.StartsWithOrdinal(initializer, "str::const_iterator "))
			{
				declaresStringIterator = true;
				pythonIteratorType = "str::const_iterator";
			}
			else
			{
				pythonIteratorType = TypeRegistry.Current.GetVariableType(Identifiers.TypeNameAfter(initializer, 0));
				usesStringIterator = pythonIteratorType == "str::iterator" || pythonIteratorType == "str::const_iterator";
			}
		}
		else if (App.ToManagedTarget)
		{
			declaresStringIterator = StringHelper.StartsWithOrdinal(initializer, "System.CharEnumerator ");
			usesStringIterator = !declaresStringIterator && TypeRegistry.Current.GetVariableType(Identifiers.TypeNameAfter(initializer, 0)) == "System.CharEnumerator";
		}
		else if (App.ToAlternateTarget)
		{
			declaresStringIterator = StringHelper.StartsWithOrdinal(initializer, "FooCharEnumerator ");
			usesStringIterator = !declaresStringIterator && TypeRegistry.Current.GetVariableType(Identifiers.TypeNameAfter(initializer, 0)) == "FooCharEnumerator";
		}
		else
		{
			return false;
		}
		string variableName;
		string declaredType;
		string initialValue;
		bool isConstant;
		bool declarationFlag;
		string containerType;
		string elementType;
		string arraySuffix;
		string container;
		string iteratorName;
		int beginIndex;
		string stringName;
		// The string shape needs begin or cbegin in the initializer, end or cend on the same
		// string in the condition, and ++ on the iterator before or after it, with spaces between
		// them ignored.
		if (declaresStringIterator | usesStringIterator)
		{
			if (StringHelper.EndsWithOrdinal(initializer, ".begin()") || StringHelper.EndsWithOrdinal(initializer, ".cbegin()"))
			{
				if (StringHelper.EndsWithOrdinal(condition, ".end()") || StringHelper.EndsWithOrdinal(condition, ".cend()"))
				{
					if (StringHelper.EndsWithOrdinal(increment, "++") || StringHelper.StartsWithOrdinal(increment, "++"))
					{
						if (declaresStringIterator)
						{
							if (App.ToJava)
							{
								iteratorName = Identifiers.NameAfter(initializer.Substring(javaIteratorType.Length), 0);
							}
							else if (App.ToPython)
							{
								iteratorName = Identifiers.NameAfter(initializer.Substring(pythonIteratorType.Length), 0);
							}
							else if (App.ToManagedTarget)
							{
								iteratorName = Identifiers.NameAfter(initializer.Substring("System.CharEnumerator".Length), 0);
							}
							else if (App.ToAlternateTarget)
							{
								iteratorName = Identifiers.NameAfter(initializer.Substring("FooCharEnumerator".Length), 0);
							}
							else
							{
								return false;
							}
						}
						else
						{
							iteratorName = Identifiers.TypeNameAfter(initializer, 0);
						}
						if (StringHelper.EndsWithOrdinal(initializer, ".begin()"))
						{
							beginIndex = StringHelper.LastIndexOfOrdinal(initializer, ".begin()");
						}
						else
						{
							beginIndex = StringHelper.LastIndexOfOrdinal(initializer, ".cbegin()");
						}
						stringName = Identifiers.QualifiedNameBefore(initializer.Substring(0, beginIndex), -1);
						increment = increment.Replace(iteratorName + " ++", iteratorName + "++").Replace("++ " + iteratorName, "++" + iteratorName);
						if (iteratorName.Length > 0 && stringName.Length > 0)
						{
							if (StringHelper.EndsWithOrdinal(condition, stringName + ".end()") || StringHelper.EndsWithOrdinal(condition, stringName + ".cend()"))
							{
								if (StringHelper.EndsWithOrdinal(increment.TrimEnd(), iteratorName + "++") || CodeText.StartsWithAt(increment, 0, "++" + iteratorName, true, true, true))
								{
									converted = true;
									loopVariable = iteratorName;
									convertedLine = CodeText.GetIndentation(line) + "for (char " + iteratorName + " : " + stringName + ")";
									TypeRegistry.Current.AddLocalVariable(iteratorName, javaIteratorType, lineIndex + 1, false, false, TypeKind.ClassicUserDefinedType, false, "", "", false, false);
									return true;
								}
							}
						}
					}
				}
			}
		}
		// Vector shape: the initializer must declare a named, typed variable. The container text
		// comes from begin(c), std::begin(c), the cbegin forms, or "c.begin()" and "c.cbegin()".
		DeclarationParser.ParseVariableDeclaration(initializer, true, false, out variableName, out declaredType, out initialValue, out isConstant, out declarationFlag);
		if (variableName.Length == 0 || declaredType.Length == 0)
		{
			return false;
		}
		CodeAnalysis.SplitGenericType(declaredType, out containerType, out elementType, out arraySuffix);
		container = "";
		int openParen;
		int closeParen;
		if (StringHelper.StartsWithOrdinal(initialValue, "std::begin(") || StringHelper.StartsWithOrdinal(initialValue, "begin(") || StringHelper.StartsWithOrdinal(initialValue, "std::cbegin(") || StringHelper.StartsWithOrdinal(initialValue, "cbegin("))
		{
			openParen = initialValue.IndexOf('(');
			closeParen = BracketMatcher.FindClosingBracket(initialValue, openParen);
			if (closeParen > -1)
			{
				container = BracketMatcher.ContentsBetween(initialValue, openParen, closeParen);
				line = CodeText.ReplaceOutsideStrings(line, "std::begin(" + container + ")", container + ".begin()", false, true);
				line = CodeText.ReplaceOutsideStrings(line, "std::cbegin(" + container + ")", container + ".begin()", false, true);
				line = CodeText.ReplaceOutsideStrings(line, "std::end(" + container + ")", container + ".end()", false, true);
				line = CodeText.ReplaceOutsideStrings(line, "std::cend(" + container + ")", container + ".end()", false, true);
			}
		}
		else if (StringHelper.EndsWithOrdinal(initialValue, ".begin()"))
		{
			container = initialValue.Substring(0, initialValue.Length - ".begin()".Length);
		}
		else if (StringHelper.EndsWithOrdinal(initialValue, ".cbegin()"))
		{
			container = initialValue.Substring(0, initialValue.Length - ".cbegin()".Length);
		}
		if (container.Length == 0)
		{
			return false;
		}
		string containerDeclaredType;
		string containerElementType;
		string containerArraySuffix;
		// An auto iterator takes its container and element types from parsing the container text,
		// and a C++ vector name maps to the target vector name.
		if (containerType == Keyword.Auto && PrimitiveTypes.TryParseGenericDeclaration(container, out containerDeclaredType, out containerElementType, out containerArraySuffix, false, false))
		{
			if (containerDeclaredType == StlTypes.CppName(StlContainer.STLVector))
			{
				containerType = StlTypes.TargetName(StlContainer.STLVector);
			}
			else
			{
				containerType = containerDeclaredType;
			}
			elementType = containerElementType;
			arraySuffix = containerArraySuffix;
		}
		int dereferenceLine;
		// The loop is converted only if no later "*it" use exists, because the loop variable now
		// holds the element itself.
		if (containerType == StlTypes.TargetName(StlContainer.STLVector) && elementType.Length > 0 && !LineScanner.FindLine(lines, "*" + variableName, scanStart + 1, false, true, out dereferenceLine, "", false))
		{
			converted = true;
			convertedLine = CodeText.GetIndentation(line) + "for (" + TypeNames.ConvertTypeName(elementType) + " " + variableName + " : " + container + ")";
			TypeRegistry.Current.AddLocalVariable(variableName, containerType, lineIndex + 1, isConstant, false, TypeKind.ClassicUserDefinedType, false, elementType, arraySuffix, false, false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Whether the text before index ends with class, struct, union or enum.
	/// </summary>
	public static bool FollowsTypeKeyword(string line, int index)
	{
		if (index > 0)
		{
			string beforeIndex = line.Substring(0, index).TrimEnd();
			if (beforeIndex.Length > 0)
			{
				return CodeText.EndsWithAt(beforeIndex, -1, "class", false, false, true) || CodeText.EndsWithAt(beforeIndex, -1, "struct", false, false, true) || CodeText.EndsWithAt(beforeIndex, -1, "union", false, false, true) || CodeText.EndsWithAt(beforeIndex, -1, "enum", false, false, true);
			}
		}
		return false;
	}

	/// <summary>
	/// Module statements are imports, export imports and module declarations.
	/// </summary>
	public static bool IsModuleStatement(string line)
	{
		if (IsImportStatement(line))
		{
			return true;
		}
		if (IsExportImportStatement(line))
		{
			return true;
		}
		if (IsModuleDeclaration(line))
		{
			return true;
		}
		return false;
	}

	private static bool IsImportStatement(string line)
	{
		string prefix;
		if (App.ToJava || App.ToPython)
		{
			prefix = "@import ";
		}
		else
		{
			prefix = "import ";
		}
		if (CodeText.StartsWithAt(line, 0, prefix, true, true, true) && StringHelper.EndsWithChar(line, ';'))
		{
			int afterPrefix = StringHelper.IndexOfOrdinal(line, prefix) + prefix.Length;
			string imported = line.Substring(afterPrefix).TrimEnd(';').Trim();
			if (StringHelper.StartsWithChar(imported, '<'))
			{
				return true;
			}
			if (StringHelper.StartsWithChar(imported, ':'))
			{
				return true;
			}
			if (Identifiers.IsValidIdentifier(imported))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A module name counts if it is an identifier, or if it passes as one once its ':' characters
	/// are replaced by '.'.
	/// </summary>
	private static bool IsModuleDeclaration(string line)
	{
		string prefix = "module";
		if (CodeText.StartsWithAt(line, 0, prefix, true, true, true) && StringHelper.EndsWithChar(line, ';'))
		{
			int afterPrefix = StringHelper.IndexOfOrdinal(line, prefix) + prefix.Length;
			string moduleName = line.Substring(afterPrefix).TrimEnd(';').Trim();
			if (Identifiers.IsValidIdentifier(moduleName))
			{
				return true;
			}
			if (Identifiers.IsValidIdentifier(moduleName.Replace(':', '.')))
			{
				return true;
			}
		}
		return false;
	}

	private static bool IsExportImportStatement(string line)
	{
		string prefix;
		if (App.ToJava || App.ToPython)
		{
			prefix = "export @import ";
		}
		else
		{
			prefix = "export import ";
		}
		if (CodeText.StartsWithAt(line, 0, prefix, true, true, true) && StringHelper.EndsWithChar(line, ';'))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The name follows each target's convention: copyFrom, copy_from or CopyFrom.
	/// </summary>
	public static string CopyFromMethodName
	{
		get
		{
			if (App.ToJava)
			{
				return "copyFrom";
			}
			if (App.ToPython)
			{
				return "copy_from";
			}
			return "CopyFrom";
		}
	}

	/// <summary>
	/// Parses "template&lt;...&gt;": "template&lt;typename T, class U&gt;" gives templateHeader
	/// "&lt;T, U&gt;" and the parameters T and U. Defaults, variadic packs, nested templates and
	/// other specifiers, including non-type ones such as "int N", are dropped with a warning; the
	/// "replaced" warning fires only when nothing is dropped. No '&lt;', a ':' before the first
	/// '&lt;', or no matching '&gt;' means nothing is parsed. Text after '&gt;' that starts with
	/// requires is returned as requiresClause.
	/// </summary>
	public static void ParseTemplateHeader(string line, out string templateHeader, out List<string> templateParameters, out string requiresClause)
	{
		templateHeader = "";
		requiresClause = "";
		templateParameters = null;
		int openAngle = CodeText.IndexOfOutsideStrings(line, '<', 0);
		if (openAngle == -1)
		{
			return;
		}
		int colonIndex = line.IndexOf(':');
		if (colonIndex > -1 && openAngle > colonIndex)
		{
			return;
		}
		int closeAngle = BracketMatcher.FindClosingAngle(line, openAngle);
		if (closeAngle == -1)
		{
			return;
		}
		bool hasProblem;
		string[] specifiers;
		if (closeAngle < line.Length - 1)
		{
			string rest = line.Substring(closeAngle + 1).TrimStart();
			if (StringHelper.StartsWithOrdinal(rest, "requires"))
			{
				requiresClause = rest;
			}
		}
		string specifierList = BracketMatcher.TemplateArgumentsBetween(line, openAngle, closeAngle);
		hasProblem = false;
		templateParameters = new List<string>();
		specifiers = CodeText.SplitOutsideBrackets(specifierList, ',', false);
		for (int specifierIndex = 0; specifierIndex < specifiers.Length; specifierIndex++)
		{
			string specifier = specifiers[specifierIndex].Trim();
			if (specifier.IndexOf('=') > -1)
			{
				hasProblem = true;
				ConversionWarnings.Add(WarningKind.CPlusTemplateSpecifiersContainingDefaultsCannotBeConverted);
			}
			else if (StringHelper.IndexOfOrdinal(specifier, "typename...") > -1 || StringHelper.IndexOfOrdinal(specifier, "class...") > -1 || StringHelper.IndexOfOrdinal(specifier, "typename ...") > -1 || StringHelper.IndexOfOrdinal(specifier, "class ...") > -1)
			{
				hasProblem = true;
				ConversionWarnings.Add(WarningKind.NoEquivalentToVariadicTemplates);
			}
			else if (StringHelper.StartsWithOrdinal(specifier, "template"))
			{
				hasProblem = true;
				ConversionWarnings.Add(WarningKind.CPlusNestedTemplates);
			}
			else
			{
				if (StringHelper.StartsWithOrdinal(specifier, "typename "))
				{
					specifier = specifier.Replace("typename ", "");
				}
				else if (StringHelper.StartsWithOrdinal(specifier, "class "))
				{
					specifier = specifier.Replace("class ", "");
				}
				else
				{
					hasProblem = true;
					ConversionWarnings.Add(WarningKind.CPlusTemplateSpecifierCannotBeConverted);
					continue;
				}
				if (specifierIndex > 0)
				{
					templateHeader = templateHeader + ", ";
				}
				templateHeader = templateHeader + specifier;
				templateParameters.Add(specifier);
			}
		}
		if (templateHeader.Length > 0)
		{
			templateHeader = "<" + templateHeader + ">";
		}
		if (!hasProblem)
		{
			ConversionWarnings.Add(WarningKind.CPlusTemplateSpecifierWasReplaced);
		}
	}

	/// <summary>
	/// Derives iterator and element types for expressions on vector, set, map and unordered_map.
	/// begin, end, cbegin and cend (member or free), find and erase produce iterators, while
	/// ".first" and ".second" select pair argument 0 or 1. The container text must parse as a
	/// generic type with arguments and no array rank. Iterators get the container name plus
	/// "Iterator"; for maps, first and second give the container type and the selected pair
	/// argument.
	/// </summary>
	public static bool TryGetIteratorType(string expression, out string iteratorType, out string elementType, out string unused)
	{
		iteratorType = "";
		elementType = "";
		unused = "";
		bool isIterator = false;
		string containerName = "";
		int pairIndex = -1;
		if (StringHelper.EndsWithOrdinal(expression, ".begin()") || StringHelper.EndsWithOrdinal(expression, ".end()") || StringHelper.EndsWithOrdinal(expression, ".cbegin()") || StringHelper.EndsWithOrdinal(expression, ".cend()"))
		{
			isIterator = true;
			int dotIndex = expression.LastIndexOf('.');
			string target = CodeAnalysis.ExpressionBefore(expression, dotIndex, ExpressionMode.None);
			if (StringHelper.StartsWithOrdinal(expression, target + "."))
			{
				containerName = target;
			}
		}
		else if (StringHelper.StartsWithOrdinal(expression, "std::begin(") || StringHelper.StartsWithOrdinal(expression, "begin(") || StringHelper.StartsWithOrdinal(expression, "std::cbegin(") || StringHelper.StartsWithOrdinal(expression, "cbegin(") || StringHelper.StartsWithOrdinal(expression, "std::end(") || StringHelper.StartsWithOrdinal(expression, "end(") || StringHelper.StartsWithOrdinal(expression, "std::cend(") || StringHelper.StartsWithOrdinal(expression, "cend("))
		{
			isIterator = true;
			int openParen = expression.IndexOf('(');
			if (BracketMatcher.FindClosingBracket(expression, openParen) == expression.Length - 1)
			{
				containerName = BracketMatcher.ContentsBetween(expression, openParen, expression.Length - 1);
			}
		}
		else if (expression.Contains(".find("))
		{
			isIterator = true;
			int findIndex = StringHelper.IndexOfOrdinal(expression, ".find(");
			string target = CodeAnalysis.ExpressionBefore(expression, findIndex, ExpressionMode.None);
			if (StringHelper.StartsWithOrdinal(expression, target + "."))
			{
				containerName = target;
			}
		}
		else if (expression.Contains(".erase("))
		{
			isIterator = true;
			int eraseIndex = StringHelper.IndexOfOrdinal(expression, ".erase(");
			string target = CodeAnalysis.ExpressionBefore(expression, eraseIndex, ExpressionMode.None);
			if (StringHelper.StartsWithOrdinal(expression, target + "."))
			{
				containerName = target;
			}
		}
		else if (StringHelper.EndsWithOrdinal(expression, ".first"))
		{
			pairIndex = 0;
			int dotIndex = expression.LastIndexOf('.');
			string target = CodeAnalysis.ExpressionBefore(expression, dotIndex, ExpressionMode.None);
			if (StringHelper.StartsWithOrdinal(expression, target + "."))
			{
				containerName = target;
			}
		}
		else if (StringHelper.EndsWithOrdinal(expression, ".second"))
		{
			pairIndex = 1;
			int dotIndex = expression.LastIndexOf('.');
			string target = CodeAnalysis.ExpressionBefore(expression, dotIndex, ExpressionMode.None);
			if (StringHelper.StartsWithOrdinal(expression, target + "."))
			{
				containerName = target;
			}
		}
		string containerType;
		string containerArguments;
		string containerRank;
		if (containerName.Length > 0 && PrimitiveTypes.TryParseGenericDeclaration(containerName, out containerType, out containerArguments, out containerRank, false, false) && containerArguments.Length > 0 && containerRank.Length == 0)
		{
			if (containerType == StlTypes.CppName(StlContainer.STLVector))
			{
				if (isIterator)
				{
					iteratorType = containerType + "Iterator";
				}
				else
				{
					iteratorType = containerType;
				}
				elementType = containerArguments;
				return true;
			}
			if (containerType == StlTypes.CppName(StlContainer.STLSet))
			{
				if (isIterator)
				{
					iteratorType = containerType + "Iterator";
				}
				else
				{
					iteratorType = containerType;
				}
				elementType = containerArguments;
				return true;
			}
			if (containerType == StlTypes.CppName(StlContainer.STLMap) || containerType == StlTypes.CppName(StlContainer.STLUnorderedMap))
			{
				if (isIterator)
				{
					iteratorType = containerType + "Iterator";
					elementType = containerArguments;
				}
				else
				{
					iteratorType = containerType;
					elementType = TypeNames.GetPairTypeArgument(containerArguments, pairIndex);
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Registers replacement members for container iterator calls: begin, end, and erase or find on
	/// vector, set, map and unordered_map, plus first and second (type arguments 0 and 1) on map
	/// iterators.
	/// </summary>
	public static void RegisterStlIteratorMembers()
	{
		RegisterMemberReplacements("std::vector", true, new List<string>() { "begin", "end", "erase" }, StlTypes.CppName(StlContainer.STLVector), StlTypes.TargetName(StlContainer.STLVector), -1, true);
		RegisterMemberReplacements("std::set", true, new List<string>() { "begin", "end", "find" }, StlTypes.CppName(StlContainer.STLSet), StlTypes.TargetName(StlContainer.STLSet), -1, true);
		RegisterMemberReplacements("std::map", true, new List<string>() { "begin", "end", "find" }, StlTypes.CppName(StlContainer.STLMap), StlTypes.TargetName(StlContainer.STLMap), -1, true);
		RegisterMemberReplacements("std::unordered_map", true, new List<string>() { "begin", "end", "find" }, StlTypes.CppName(StlContainer.STLUnorderedMap), StlTypes.TargetName(StlContainer.STLUnorderedMap), -1, true);
		RegisterMemberReplacements("std::map<?>::iterator", true, new List<string>() { "first" }, StlTypes.TargetName(StlContainer.STLMap), "", 0, false);
		RegisterMemberReplacements("std::map<?>::iterator", true, new List<string>() { "second" }, StlTypes.TargetName(StlContainer.STLMap), "", 1, false);
		RegisterMemberReplacements("std::unordered_map<?>::iterator", true, new List<string>() { "first" }, StlTypes.TargetName(StlContainer.STLUnorderedMap), "", 0, false);
		RegisterMemberReplacements("std::unordered_map<?>::iterator", true, new List<string>() { "second" }, StlTypes.TargetName(StlContainer.STLUnorderedMap), "", 1, false);
	}

	/// <summary>
	/// Adds replacement methods or fields for the listed member names. Each name gets
	/// "DorbevoNameManglePostfix" appended. A member that returns an iterator takes iteratorType as
	/// its type; others keep their own return type. typeArgumentIndex goes into the template info
	/// of every member added.
	/// </summary>
	private static void RegisterMemberReplacements(string sourceType, bool isStl, List<string> memberNames, string iteratorType, string ownerType, int typeArgumentIndex, bool isContainer)
	{
		List<MemberReplacement> replacements = MemberReplacements.FindMembers(sourceType, "<?>");
		if (replacements != null)
		{
			MemberTemplateInfo templateInfo = new MemberTemplateInfo(typeArgumentIndex, -1);
			foreach (MemberReplacement replacement in replacements)
			{
				if (memberNames.Contains(replacement.MemberName))
				{
					if (replacement.IsMethod)
					{
						List<ParameterInfo> parameters;
						int parameterCount;
						CreatePlaceholderParameters(replacement.ParameterList, out parameters, out parameterCount);
						if (replacement.ReturnsIterator)
						{
							TypeRegistry.Current.AddMethod(replacement.TargetName + "DorbevoNameManglePostfix", iteratorType, false, false, !replacement.ReturnsIterator, parameterCount, parameterCount, parameters, false, ownerType, "", "", true, false, false, false, TypeKind.ClassicUserDefinedType, isContainer, true, templateInfo, "", false, false, false);
						}
						else
						{
							TypeRegistry.Current.AddMethod(replacement.TargetName + "DorbevoNameManglePostfix", replacement.ReturnType, false, false, !replacement.ReturnsIterator, parameterCount, parameterCount, parameters, false, ownerType, "", "", true, false, false, false, TypeKind.ClassicUserDefinedType, isContainer, true, templateInfo, "", false, false, false);
						}
					}
					else if (replacement.ReturnsIterator)
					{
						TypeRegistry.Current.AddField(replacement.TargetName + "DorbevoNameManglePostfix", false, false, iteratorType, ownerType, !replacement.ReturnsIterator, false, false, TypeKind.ClassicUserDefinedType, false, "", "", 0, false, isContainer, true, templateInfo);
					}
					else
					{
						TypeRegistry.Current.AddField(replacement.TargetName + "DorbevoNameManglePostfix", false, false, replacement.ReturnType, ownerType, !replacement.ReturnsIterator, false, false, TypeKind.ClassicUserDefinedType, false, "", "", 0, false, isContainer, true, templateInfo);
					}
				}
			}
		}
	}

	/// <summary>
	/// Creates one empty ParameterInfo per top-level comma-separated entry, so "a, b" gives two. An
	/// empty list gives count 0 and a null list.
	/// </summary>
	private static void CreatePlaceholderParameters(string parameterList, out List<ParameterInfo> parameters, out int parameterCount)
	{
		if (parameterList.Length == 0)
		{
			parameterCount = 0;
			parameters = null;
			return;
		}
		parameterCount = CodeText.SplitOutsideBrackets(parameterList, ',', false).Length;
		parameters = new List<ParameterInfo>();
		for (int parameterIndex = 0; parameterIndex < parameterCount; parameterIndex++)
		{
			parameters.Add(new ParameterInfo("", "", "", false, false, false, false, "", new MemberTemplateInfo(), ""));
		}
	}
}
