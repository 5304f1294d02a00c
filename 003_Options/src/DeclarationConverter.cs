/*
 * Rewrites single lines of C/C++ declarations into the form needed by the current target language,
 * chosen through App flags such as ConvertingToDotNet, ConvertingToJava, ConvertingToPython and
 * ConvertingToVB. Each method gets the current line by ref, and several also get the whole line
 * list and the current index so they can scan or edit later lines: the body of main, the lines
 * after a destructor, the next directive. Results come back through out flags that steer the
 * caller, and problems are recorded in the shared Warnings list rather than thrown. Shared state
 * read here includes ConversionState.Current.ForwardDeclarationCount and ClassRegistry.Current.
 */
using System;
using System.Collections.Generic;

internal static partial class DeclarationConverter
{
	/// <summary>
	/// Works in stages: it resets every out flag, renames a copy-assignment operator, special-cases
	/// a free main, decides isDeclaration, and strips explicit. It then either rewrites a
	/// destructor and returns early, or normalizes the header suffix and decides whether the header
	/// is a constructor.
	/// </summary>
	public static void ConvertMethodHeader(ref string line, HeaderKind kind, bool isSourceFile, List<String> lines, int lineIndex, String className, out bool handled, out string methodName, out bool isDeclaration, out bool isConstructor, bool isPrototype, out bool overridesBaseDestructor, out bool destructorIsDeclaration, out bool isDestructor)
	{
		handled = false;
		overridesBaseDestructor = false;
		isDeclaration = false;
		isConstructor = false;
		destructorIsDeclaration = false;
		isDestructor = false;
		// The name is read from the unmodified line, and the renaming steps below keep methodName
		// in step with the rewritten line.
		methodName = MethodParser.GetMethodName(line);
		// Only copy assignment is renamed; any header containing a && token, such as a
		// move-assignment operator taking T&&, keeps its operator name.
		if (App.ConvertingToDotNet && methodName == Keywords.Operator + " =" && StringHelper.IndexOfCode(line, "&&", 0, false, true) == -1)
		{
			if (isSourceFile)
			{
				Warnings.Add(WarningType.CopyFromMethodConvertedFromCopyAssignmentOperator);
			}
			// The warning is raised only for source files, while header prototypes are renamed
			// silently so both halves still match.
			line = StringHelper.ReplaceFirst(line, Keywords.Operator + " =", MethodParser.CopyFromMethodName, false, false, true);
			methodName = MethodParser.CopyFromMethodName;
		}
		// main is special only as a free function; a member named main in a known class is treated
		// like any other method.
		if (methodName == "main" && className.Length == 0)
		{
			if (App.ConvertingToDotNet)
			{
				line = StringHelper.ReplaceFirst(line, "main", "Main", false, false, true);
				methodName = "Main";
			}
			// Unless main stays a global function it becomes a class member, so static is
			// prepended after the indent, and only if not already present.
			if (!App.MainIsGlobalFunction && StringHelper.IndexOfCode(line, Keywords.Static, 0, false, true) == -1)
			{
			  line = StringHelper.GetIndent(line) + Keywords.Static + " " + line.Trim();
			}
			// FindBlockEnd yields -1 when no body follows, as with a prototype, and then the
			// return type and parameters are left as they are.
			int closeBraceIndex = BlockHelper.FindBlockEnd(lines, lineIndex);
			if (closeBraceIndex > -1)
			{
				String mainType = TypeMapper.GetPrimitiveName(PrimitiveType.Int);
				bool staticMethod;
				// staticMethod is true only when the header starts with the int return type in the
				// expected shape; only then are return statements in the body examined.
				if (App.MainIsGlobalFunction)
				{
					staticMethod = StringHelper.StartsWithAt(line, 0, mainType + " ", true, true, true);
				} else
				{
					staticMethod = StringHelper.StartsWithAt(line, 0, "static " + mainType + " ", true, true, true);
				}
				bool hasReturnStatement = false;
				bool argcUsedInBody = false;
				bool usesArgc = StringHelper.IndexOfWord(line, "argc", 0, true) > -1;
				bool usesArgv = StringHelper.IndexOfWord(line, "argv", 0, true) > -1;
				// If the main() method takes no parameters, then the method declaration
				// may still need "char** args".
				if (App.ConvertingToCpp && !usesArgv)
				{
					// Example: for C++ output, "int main()" becomes "int main(char** args)", so
					// the parameter the converted body relies on exists.
					int parenIndex = line.IndexOf('(');
					char c1 = StringHelper.NextNonBlankChar(line, parenIndex + 1);
					if (c1 == ')')
					{
						line = line.Insert(parenIndex + 1, "char** args");
					}
				}
				if (usesArgv)
				{
					line = StringHelper.ReplaceWord(line, "argv", "args", true, true);
				}
				// Walks the body lines only, between the header and the closing brace, renaming
				// argv, removing "return 0" lines and noting whether argc is used.
				for (int i = lineIndex + 1; i < closeBraceIndex; i++)
				{
					string bodyLine = lines[i];
					if (usesArgv)
					{
						bodyLine = StringHelper.ReplaceWord(bodyLine, "argv", "args", true, true);
						lines[i] = bodyLine;
					}
					if (staticMethod && StringHelper.StartsWithAt(bodyLine, 0, TargetKeywords.Return + " ", true, true, true))
					{
						if (StringHelper.StartsWithAt(bodyLine, 0, TargetKeywords.Return + " 0", true, true, true))
						{
							// A "return 0" line is replaced by the marker text "ignore" rather
							// than removed, so the line count and closeBraceIndex stay valid.
							lines[i] = "ignore";
						}
						else
						{
							hasReturnStatement = true;
							Warnings.Add(WarningType.MainMethodReturnsInteger);
						}
					}
					if (usesArgc && StringHelper.IndexOfWord(bodyLine, "argc", 0, true) > -1)
					{
						argcUsedInBody = true;
					}
				}
				// Example: "static int main(int argc, char** args)" whose body only returns 0 and
				// never uses argc becomes "static void main( char** args)" after these two steps.
				if (!hasReturnStatement)
				{
					line = StringHelper.ReplaceFirst(line, mainType, "void", false, false, true);
				}
				if ((!argcUsedInBody && line.Contains(mainType + " argc,")))
				{
					line = line.Replace(mainType + " argc,", "");
				}
			}
		}
		// Prototypes, abstract headers and API declarations count as declarations, except that API
		// declarations are treated as definitions for VB.
		if (isPrototype)
		{
			isDeclaration = true;
		} else if (kind == HeaderKind.AbstractMethodHeader)
		{
			isDeclaration = true;
		} else if (kind == HeaderKind.APIDeclaration && !App.ConvertingToVB)
		{
			isDeclaration = true;
		} else
		{
			isDeclaration = false;
		}
		// explicit is dropped from constructors but kept on conversion operators, both "explicit
		// operator" and class-qualified "::operator" definitions.
		if (StringHelper.StartsWithAt(line, 0, "explicit", true, false, true) && !StringHelper.StartsWithAt(line, 0, "explicit " + Keywords.Operator, true, false, true) && StringHelper.IndexOfCode(line, "::operator", 0, false, true) == -1)
		{
			line = StringHelper.ReplaceFirst(line, "explicit ", "", false, false, true);
		}
		// Destructors are matched only when the trimmed line starts with '~' or "virtual ~", or,
		// in a source file, holds a class-qualified "::~"; once
		// matched, the header is fully rewritten per target language and the method returns early,
		// skipping the constructor checks below.
		if (StringHelper.StartsWithAt(line, 0, '~', true) || StringHelper.StartsWithAt(line, 0, Keywords.Virtual + " ~", true, true, true) || (isSourceFile && StringHelper.IndexOfCode(line, "::~", 0, false, true) > -1))
		{
			isDestructor = true;
			bool isVirtual = StringHelper.StartsWithAt(line, 0, Keywords.Virtual, true, true, true);
			// Whether the base class has its own destructor decides between override, new or
			// Shadows, and a null base class means there is nothing to override.
			ClassInfo handler = ClassRegistry.Current.BaseClass;
			bool foundBaseDestructor = handler != null && handler.HasDestructor;
			if (foundBaseDestructor)
			{
				overridesBaseDestructor = true;
			}
			if (isSourceFile)
			{
				RemoveClassQualifier(ref line);
			}
			// The destructor flag mirrors isDeclaration as computed above, so the caller can tell
			// a bodiless destructor prototype from a definition.
			destructorIsDeclaration = isDeclaration;
			if (App.ConvertingToCSharp)
			{
				// The declaration form ends with a semicolon, while definitions are left open so
				// the following body lines attach to them.
				if (isDeclaration)
				{
					line = StringHelper.GetIndent(line) + Keywords.Public + " " + Keywords.Void + " Dispose();";
				} else if (foundBaseDestructor)
				{
					// A virtual destructor over a base destructor overrides Dispose; a non-virtual
					// one hides it with new.
					if (isVirtual)
					{
						line = StringHelper.GetIndent(line) + Keywords.Public + " " + Keywords.Override + " " + Keywords.Void + " Dispose()";
					} else
					{
						line = StringHelper.GetIndent(line) + Keywords.Public + " " + TargetKeywords.New + " " + Keywords.Void + " Dispose()";
					}
				} else if (isVirtual)
				{
					line = StringHelper.GetIndent(line) + Keywords.Public + " " + Keywords.Virtual + " " + Keywords.Void + " Dispose()";
				} else
				{
					line = StringHelper.GetIndent(line) + Keywords.Public + " " + Keywords.Void + " Dispose()";
				}
			} else if (App.ConvertingToJava || App.ConvertingToJvmVariant)
			{
				// Java has no destructor, so it maps to close(); a non-virtual destructor is
				// marked final so subclasses cannot override it.
				if (isVirtual)
				{
					line = StringHelper.GetIndent(line) + Keywords.Public + " " + Keywords.Void + " close()";
				} else
				{
					line = StringHelper.GetIndent(line) + Keywords.Public + " " + Keywords.Final + " " + Keywords.Void + " close()";
				}
				if (isDeclaration)
				{
					line = line + ";";
				}
			} else if (App.ConvertingToPython)
			{
				line = StringHelper.GetIndent(line) + "def close(self):";
				if (isDeclaration)
				{
					// A Python declaration has no body, so a "{", "pass", "}" block is added; each
					// insert goes at the same index, so they are written in reverse to end up in
					// order.
					lines.Insert(lineIndex + 1, StringHelper.GetIndent(line) + "}");
					lines.Insert(lineIndex + 1, StringHelper.GetIndent(line) + PythonFormat.Indent + "pass");
					lines.Insert(lineIndex + 1, StringHelper.GetIndent(line) + "{");
				}
			} else if (App.ConvertingToVB)
			{
				if (isDeclaration)
				{
					line = StringHelper.GetIndent(line) + "Public Sub Dispose()";
				} else if (foundBaseDestructor)
				{
					if (isVirtual)
					{
						line = StringHelper.GetIndent(line) + "Public Overrides Sub Dispose()";
					} else
					{
						line = StringHelper.GetIndent(line) + "Public Shadows Sub Dispose()";
					}
				} else if (isVirtual)
				{
					line = StringHelper.GetIndent(line) + "Public Overridable Sub Dispose()";
				} else
				{
					line = StringHelper.GetIndent(line) + "Public Sub Dispose()";
				}
			}
			// handled tells the caller the header is fully rewritten, and the early return keeps
			// the constructor checks from running on a destructor.
			handled = true;
			return;
		}
		// --------------------------------------------
		// Check for constructors
		// --------------------------------------------
		// If we know the enclosing class, then it is easy to determine whether a method is
		// a constructor, because the constructor has the same name as the class.
		int index = line.LastIndexOf(')');
		if (index > -1)
		{
			// The last ')' ends the parameter list, and ConvertMethodSuffix processes whatever
			// follows it, such as qualifiers.
			ConvertMethodSuffix(ref line, index);
		}
		RemoveInlineSpecifiers(ref line);
		if (className.Length > 0)
		{
			// With a known class name the name comparison is final, so the heuristic checks below
			// run only for headers outside a known class.
			isConstructor = className == methodName;
			return;
		}

		// Check for a constructor declaration, such as:
		//         Foo();
		if (StringHelper.StartsWithAt(line, 0, methodName + "(", true, true, true) || StringHelper.StartsWithAt(line, 0, Keywords.Static + " " + methodName + "(", true, true, true))
		{

			// A header such as "operator ==(...)" also starts with its own name plus "(", so
			// operators are ruled out here.
			if (StringHelper.StartsWithAt(methodName, 0, Keywords.Operator, false, false, true))
			{
				isConstructor = false;
				return;
			}

			isConstructor = true;
			if (isSourceFile)
			{
				// A constructor-shaped header with no enclosing class warns only in source files.
				Warnings.Add(WarningType.ConstructorDeclaredOutsideOfClass);
			}
			return;
		} else
		{
			// Check for:
			//     Foo::Foo
			if (StringHelper.StartsWithAt(line, 0, methodName + "::" + methodName, true, true, true) || StringHelper.StartsWithAt(line, 0, Keywords.Static + " " + methodName + "::" + methodName, true, true, true))
			{
				// Example: "Foo::Foo(int x)" or "static Foo::Foo(...)" is taken as an out-of-class
				// constructor definition.
				isConstructor = true;
			} else
			{
				isConstructor = false;
			}
		}
		return;
	}

	/// <summary>
	/// In every branch the current line is cleared; result is assigned only when a case below
	/// matches, and otherwise keeps the value the caller passed in.
	/// </summary>
	public static void JoinLineBeforeDirective(ref string result, ref string line, List<String> lines, int lineIndex)
	{
		string trimmedCode = TextHelper.TrimCode(line);
		if (TextHelper.StartsWithText(trimmedCode, "[assembly:") || TextHelper.StartsWithText(trimmedCode, "[module:"))
		{
			// Assembly and module attributes lose all trailing semicolons, since they are
			// attributes rather than statements.
			result = line.TrimEnd(new char[] {';'});
		} else
		{
			// Check whether the next code line is a preprocessor directive.
			int next = CodeHelper.NextCodeLine(lines, lineIndex + 1);
			// next is -1 when no later code line exists, and then nothing is joined.
			if (next > -1 && StringHelper.StartsWithAt(lines[next], 0, '#', true))
			{
				if (App.ConvertingToVB)
				{
					// VB needs the " _" continuation to carry the line over a directive, except
					// before #Region.
					if (!StringHelper.StartsWithAt(lines[next], 0, "#Region", true, true, true))
					{
						result = line + " _";
					}
				}
			else if (!StringHelper.StartsWithAt(lines[next], 0, "#pragma region", true, true, true))
				{
					result = line;
				}
			}
		}
		// Set line to the empty string, so the current line is not included again.
		line = "";
	}

	// Forward class declaration
	public static void ConvertForwardDeclaration(ref string line, System.Collections.Generic.List<string> lines, int lineIndex, string typeName, out bool found)
	{
		// With no forward declarations counted, a forward declaration is needless and is commented
		// out; otherwise FindTypeImplementation may rewrite the line and sets found.
		found = false;
		if (ConversionState.Current.ForwardDeclarationCount == 0)
		{
			Warnings.Add(WarningType.NoNeedOfForwardClassDeclarations);
			line = CommentHelper.CommentOut(line);
			return;
		}
		if (FindTypeImplementation(ref line, lines, lineIndex, typeName))
		{
			found = true;
			return;
		}
		Warnings.Add(WarningType.ImplementationOfTypeNotFound);
		line = CommentHelper.CommentOut(line);
	}

	/// <summary>
	/// Returns true when the line was consumed. A bare "asm" line opens a block whose lines are all
	/// commented out, and a one-line "asm ..." or asm("...") form is commented out alone.
	/// </summary>
	public static bool ConvertAssemblyBlock(ref string line, bool inCodeBlock, List<String> lines, int lineIndex)
	{
		if (inCodeBlock && line.Trim() == "asm")
		{
			Warnings.Add(WarningType.TargetLanguageDoesNotAllowEmbeddedAssemblyInstructions);
			BlockHelper.CommentOutBlock(ref line, lines, lineIndex);
			return true;
		}
        if (inCodeBlock)
		{
			if (StringHelper.StartsWithAt(line, 0, "asm ", true, true, true) || TextHelper.StartsWithText(TextHelper.TrimCode(line), "asm(\""))
			{
				Warnings.Add(WarningType.TargetLanguageDoesNotAllowEmbeddedAssemblyInstructions);
				line = CommentHelper.CommentOut(line);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// There are three outcomes: skip means the line is held back for deferred declarations,
	/// handled means it was dealt with here, and both false means the line is neither blank nor a
	/// comment.
	/// </summary>
	public static void HandleBlankOrCommentLine(string line, bool isHeaderFile, bool isGlobalDeclaration, bool hasPendingDeclarations, int lineCount, List<String> output, out bool handled, out bool skip)
	{
		handled = false;
		skip = false;
		// Save blank lines for Forward Declarations and other Global Declarations
		if (line.Trim().Length == 0)
		{
			// Blank lines are held back while forward or global declarations are being gathered,
			// so they travel with those declarations.
			if ((isHeaderFile || ConversionState.Current.ForwardDeclarationCount > 0) | isGlobalDeclaration | hasPendingDeclarations)
			{
				skip = true;
				return;
			} else if (lineCount > 0)
			{
				// A blank line is written only after some output exists, so blank lines at the
				// start of the output are dropped.
				output.Add("");
				handled = true;
				return;
			} else
			{
				handled = true;
				return;
			}
		}
		// One fixed comment line, the comment prefix followed by the constant _g487, is swallowed
		// for every target except Java.
		if (!App.ConvertingToJava && line == CommentHelper.Prefix + _g487)
		{
			handled = true;
			return;
		}
		// Save comments for Forward Declarations and other Global Declarations
		if (StringHelper.StartsWithAt(line, 0, CommentHelper.Prefix, true, true, true))
		{
			if ((isHeaderFile || ConversionState.Current.ForwardDeclarationCount > 0) | isGlobalDeclaration | hasPendingDeclarations)
			{
				skip = true;
				return;
			}
			output.Add(line);
			handled = true;
			return;
		}
	}

	/// <summary>
	/// Keeps a stack of options scoped between start and end marker comments, so nested markers
	/// restore the outer option. A null stack disables marker handling, and a marker line is
	/// handled rather than copied.
	/// </summary>
	public static void HandleFileOptionMarker(string line, System.Collections.Generic.Stack<string> options, out bool handled)
	{
		handled = false;
		if (StringHelper.StartsWithAt(line, 0, CommentHelper.Prefix, true, true, true) && options != null)
		{
			if (line.Contains("Dorbevo Original File Option Start"))
			{
				int colon = line.IndexOf(':');
				if (colon > -1)
				{
					// The text after the first colon is pushed untrimmed, and a start marker
					// without a colon is still consumed without pushing.
					String option = line.Substring(colon + 1);
					options.Push(option);
				}
				handled = true;
				return;
			} else if (line.Contains("Dorbevo Original File Option End"))
			{
				// An end marker with nothing on the stack is consumed without error.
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
	/// Splits the header at its first single colon, leaving the class head in line, and appends one
	/// BaseClassEntry per top-level comma-separated base. The inheritance out reflects the last
	/// base processed.
	/// </summary>
	public static void ConvertBaseClassList(ref string line, bool isStruct, List<BaseClassEntry> baseClasses, out InheritanceKind inheritance)
	{
		inheritance = InheritanceKind.NotApplicable;
		int colon2Index = StringHelper.IndexOfCode(line, ':', 0);
		// If the first code colon begins a "::", as in "class a::B : Base", the line is left
		// unchanged.
		if (colon2Index > -1 && line.Length > colon2Index + 1 && line[colon2Index + 1] != ':')
		{
			string inheritsList = StringHelper.ReplaceWord(line.Substring(colon2Index + 1), "::template ", "::", true, true); // Remove "template" from dependent base class names.
			line = line.Substring(0, colon2Index).TrimEnd();
			bool delight = false;
			string[] inherit = StringHelper.SplitTopLevel(inheritsList, ',', false);
			for (int i = 0; i < inherit.Length; i++)
			{
				string superClassList = inherit[i].Trim();
				// Only the first "virtual " is removed from each entry, so "virtual public A"
				// becomes "public A" before the access check.
				superClassList = StringHelper.ReplaceFirst(superClassList, Keywords.Virtual + " ", "", false, false, true);
				// Inheritance attribute
				string inheritanceAttribute = "";
				if (TextHelper.StartsWithText(superClassList, Keywords.Private + " "))
				{
					Warnings.Add(WarningType.NoConceptOfPrivateInheritance);
					inheritance = InheritanceKind.PrivateInheritance;
					inheritanceAttribute = Keywords.Private;
				} else if (TextHelper.StartsWithText(superClassList, Keywords.Protected + " "))
				{
					Warnings.Add(WarningType.NoConceptOfProtectedInheritance);
					inheritance = InheritanceKind.ProtectedInheritance;
					inheritanceAttribute = Keywords.Protected;
				} else if (TextHelper.StartsWithText(superClassList, Keywords.Public + " "))
				{
					inheritance = InheritanceKind.PublicInheritance;
					inheritanceAttribute = Keywords.Public;
				} else
				// If there is no access specifier, then
				// C++ defaults to public for a struct
				// and to private for a class.
				if (isStruct)
				{
					// Example: "struct S : A" yields PublicInheritance, and "class C : A" yields
					// PrivateInheritance.
					inheritance = InheritanceKind.PublicInheritance;
				} else
				{
					inheritance = InheritanceKind.PrivateInheritance;
				}
				if (inheritanceAttribute.Length > 0)
				{
					// The access keyword is stripped only when it was explicit, leaving the bare
					// type name, possibly with template arguments.
					superClassList = superClassList.Substring(inheritanceAttribute.Length).TrimStart();
				}
				string superClass;
				string templateParams;
				CodeHelper.SplitTemplateArguments(superClassList, out superClass, out templateParams);
				string superClassName = CodeHelper.GetSimpleName(superClass);
				int tParamsIndex = TemplateHelper.CountParameters(templateParams);
				string javaSuperClass = TypeMapper.MapClassName(superClass, tParamsIndex);
				// A base counts as a class only when the registry finds it under that name and
				// template-parameter count and marks it known.
				ClassInfo hanlder = ClassRegistry.Current.FindClass(superClass, tParamsIndex);
				bool foundSuperClass = hanlder != null && hanlder.IsKnown;
				BaseClassEntry cd = new BaseClassEntry(superClassName, superClass, javaSuperClass, templateParams);
				cd.SetIsClass(foundSuperClass);
				// delight is set when the first of several bases is a known class; the first later
				// base that is not a class is then inserted at index 0. Example: "public A, public
				// I" with only A known gives [I, A].
				if (i > 0 & delight && !cd.IsClass)
				{
					delight = false;
					baseClasses.Insert(0, cd);
				} else
				{
					if (i == 0 && inherit.Length > 1)
					{
						delight = cd.IsClass;
					}
					baseClasses.Add(cd);
				}
			}
		}
	}

	/// <summary>
	/// Reports two findings: needsWarning for an initialized constant the caller should flag, and
	/// keepNonConstant for a local const that should be kept as an ordinary variable.
	/// </summary>
	private static void CheckConstantDeclaration(ref string line, bool isGlobal, bool staticDeclaration, bool isExtern, out bool needsWarning, out bool keepNonConstant)
	{
		needsWarning = false;
		keepNonConstant = false;
		// constexpr is detected before the const qualifiers are removed, since
		// RemoveConstQualifiers also rewrites the line.
		bool constVar = StringHelper.IndexOfWord(line, "constexpr", 0, true) > -1;
		bool isConstant;
		bool constant, isStatic;
		isConstant = RemoveConstQualifiers(ref line, out constant, out isStatic);
		if (constVar)
		{
			line = StringHelper.ReplaceWord(line, "constexpr ", "", false, true);
			// Only flag the constant if it is initialized.
			int equalIndex = StringHelper.IndexOfCode(line, '=', 0);
			if (equalIndex > -1)
			{
				// Example: "constexpr int N = 4;" warns, while "constexpr int N = f(2);" does not,
				// because its initializer ends with ')'.
				if (TextHelper.EndsWithChar(line.Substring(equalIndex + 1).Trim().TrimEnd(new char[] {';', ' '}), ')'))
				{
					needsWarning = false;
					return;
				}
				needsWarning = true;
			}
			return;
		}
		// --------------------------
		// Check for const variables
		// --------------------------
		if (isConstant)
		{
			// isVariable is true when the qualifiers were found but neither the constant flag nor
			// the static flag was set.
			bool isVariable = !constant && !isStatic;
			int equalIndex = StringHelper.IndexOfCode(line, '=', 0);
			// Equal sign is found.
			if (equalIndex > -1)
			{
				if (App.ConvertingToCpp)
				{
					if (constant || isVariable)
					{
						// A local, non-static, non-extern const with an initializer is kept as a
						// plain variable; any other such const warns.
						if (!isGlobal && !(staticDeclaration | isExtern))
						{
							keepNonConstant = true;
							return;
						}
						needsWarning = true;
						return;
					}
				} else
				{
					// If the right-hand side contains a comma, then only check the first value.
					if (constant || isVariable)
					{
						if (!isGlobal && !(staticDeclaration | isExtern))
						{
							keepNonConstant = true;
							return;
						}
						// Example: in "const int a = 1, b = 2;" only "1" is tested; a numeric
						// literal, or a VB octal literal starting with "&O", warns.
						string value = StringHelper.SplitTopLevel(line.Substring(equalIndex + 1).Trim().TrimEnd(new char[] {';', ' '}), ',', false)[0].Trim();
						if (CodeHelper.IsNumericLiteral(value) || App.ConvertingToVB && TextHelper.StartsWithText(value, "&O"))
						{
							needsWarning = true;
						}
						return;
					}
					return;
				}
			}
			else
			{
				// Without an initializer, a global const is left alone, an extern const warns, and
				// a local one is kept non-constant.
				if (isGlobal)
				{
					return;
				}

				if (isExtern)
				{
					needsWarning = true;
					return;
				}
				keepNonConstant = true;
				return;
			}
		}
	}

	/// <summary>
	/// Strips attributes, type modifiers, calling convention, extern and register, then runs the
	/// constant check as a global; the keepNonConstant result is discarded.
	/// </summary>
	public static void ConvertGlobalVariable(ref string line, out bool needsWarning, out bool isVolatile)
	{
		RemoveAttributes(ref line);
		RemoveTypeModifiers(ref line, true);
		RemoveCallingConvention(ref line, true, false);
		RemoveExternSpecifier(ref line);
		RemoveRegisterSpecifier(ref line);
		bool c;
		CheckConstantDeclaration(ref line, true, false, false, out needsWarning, out c);
		// The word searched includes its trailing space, so "volatile" is matched only when
		// followed by a space.
		isVolatile = StringHelper.IndexOfWord(line, "volatile ", 0, true) > -1;
		if (isVolatile)
		{
			line = StringHelper.ReplaceWord(line, "volatile ", "", false, true);
		}
	}

    /// <summary>
    /// Normalizes one field line: it strips specifiers, rejects bit fields, runs the constant
    /// check, finds the variable name and its scope, and for templated static or extern fields
    /// appends array dimensions from GetArrayDimensionSuffix.
    /// </summary>
    public static void ConvertFieldDeclaration(ref string line, string className, string prefix, List<String> lines, int lineIndex, out string variableName, out string typeArguments, out string scope, out bool isStatic, out bool needsWarning, out bool keepNonConstant, out bool isBitField, out bool isVolatile)
	{
		variableName = "";
		typeArguments = "";
		scope = "";
		isStatic = false;
		needsWarning = false;
		keepNonConstant = false;
		isBitField = false;
		isVolatile = false;

		if (StringHelper.StartsWithAt(line, 0, "export ", true, true, true))
		{
			line = StringHelper.ReplaceWord(line, "export ", "", false, true);
		}
		RemoveAttributes(ref line);
		RemoveTypeModifiers(ref line, true);
		line = StringHelper.ReplaceWord(line, "mutable ", "", false, true);
		// Remove bit field declarations.
		int colonIndex = StringHelper.IndexOfCode(line, ':', 0);
		if (colonIndex > -1 && line.Length > colonIndex + 1 && line[colonIndex + 1] != ':')
		{
			Warnings.Add(WarningType.TargetLanguageDoesNotAllowBitFields);
			isBitField = true;
			return;
		}

		isStatic = StringHelper.IndexOfWord(line, Keywords.Static, 0, true) > -1;
		// The result of RemoveExternSpecifier, named op, is passed as isExtern to the constant
		// check and also enables the array-dimension step.
		bool op = RemoveExternSpecifier(ref line);
		RemoveRegisterSpecifier(ref line);
		if (isStatic)
		{
			line = StringHelper.ReplaceWord(line, Keywords.Static + " ", "", false, true);
		}
		if (prefix.Length > 0)
		{
			// The prefix goes after the existing indent, so the line keeps its indentation.
			line = StringHelper.GetIndent(line) + prefix + " " + line.TrimStart();
		}
		if (App.ConvertingToDotNet)
		{
			if (!keepNonConstant)
			{
				CheckConstantDeclaration(ref line, false, isStatic, op, out needsWarning, out keepNonConstant);
			}
		} else
		{
			CheckConstantDeclaration(ref line, false, isStatic, op, out needsWarning, out keepNonConstant);
		}
		isVolatile = StringHelper.IndexOfWord(line, "volatile ", 0, true) > -1;
		if (isVolatile)
		{
			line = StringHelper.ReplaceWord(line, "volatile ", "", false, true);
		}
		// Trailing '*' and spaces are trimmed so the type holds only its base name and template
		// arguments.
		String type = CodeHelper.GetDataType(line, -1, DataTypeOptions.None).TrimEnd(new char[] {'*', ' '}).TrimStart();
		variableName = MethodParser.GetVariableName(line, type, out scope);
		// Remove any class scope preceding the variable name,
		// while preserving the class scope preceding the data type.
		if (scope.Length > 0)
		{
			// Example: "int Foo::count;" becomes "int count;", while a scope on the type itself is
			// left in place.
			line = StringHelper.ReplaceWord(line, scope + "::" + variableName, variableName, false, true);
		}
		typeArguments = MethodParser.GetTypeArguments(type);
		if (typeArguments.Length > 0 && variableName.Length > 0 && className.Length > 0 && (isStatic | op))
		{
			int typeIndex = TextHelper.IndexOfText(line, type);
			string pointerInType = "";
			// The pointer or reference right after the type is passed on as "**", "*" or "&" for
			// the dimension lookup.
			char c1 = StringHelper.NextNonBlankChar(line, typeIndex + type.Length);
			if (c1 == '*' || c1 == '&')
			{
				if (StringHelper.StartsWithAt(line, typeIndex + type.Length, "**", true, true, true))
				{
					pointerInType = "**";
				} else
				{
					pointerInType = c1.ToString();
				}
			}
			String dataType;
			GetArrayDimensionSuffix(lines, lineIndex, className, variableName, typeArguments, pointerInType, out dataType);
			if (dataType.Length > 0)
			{
				// If the variable already has "[...]", the suffix goes after its closing bracket;
				// otherwise it follows the name, but only when the field is not initialized.
				int varIndex = StringHelper.IndexOfWord(line, variableName + "[", 0, true);
				if (varIndex > -1)
				{
					int braceIndex = line.IndexOf('[', varIndex);
					int rndBraceIndex = BracketHelper.FindClosingBracket(line, braceIndex);
					if (rndBraceIndex > -1)
					{
						line = line.Insert(rndBraceIndex + 1, dataType);
					}
				} else if (!line.Contains(variableName + " =") && !line.Contains(variableName + "="))
				{
					line = StringHelper.ReplaceWord(line, variableName + ",", variableName + dataType + ",", false, true);
					// When dimensions are appended, a line ending in the bare name gets the suffix
					// at its end; otherwise "name;" becomes name plus suffix plus ";".
					if (App.AppendsArrayDimensions)
					{
						if (TextHelper.EndsWithName(line, variableName))
						{
							line = line + dataType;
							return;
						}
					} else
					{
						line = StringHelper.ReplaceWord(line, variableName + ";", variableName + dataType + ";", false, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites a dereference "*var" or "*(expr)", where start and end bound var in the line, into
	/// an accessor call. Example: "x = *p;" becomes "x = p.M();" for an instance accessor M, or "x
	/// = T.M(p);" when static.
	/// </summary>
	public static void ConvertDereference(ref string line, string variable, string typeName, string member, bool isStatic, ref int start, ref int end)
	{
		member = MethodParser.GetAccessorName(member, typeName);
		// A variable at position 0 cannot have a '*' before it.
		if (start == 0)
		{
			return;
		}
		bool parentheses = StringHelper.EndsWithAt(line, start - 1, "*(", true, true, true) || StringHelper.EndsWithAt(line, start - 1, "* (", true, true, true);
		if (parentheses || StringHelper.EndsWithAt(line, start - 1, "*", true, true, true))
		{
			char c1 = StringHelper.NextNonBlankChar(line, end);
			// A following '.' or '[' leaves the expression to the code that handles member or
			// index access.
			if (c1 == '.' || c1 == '[')
			{
				return;
			}
			int starIndex = TextHelper.LastIndexOfText(line, "*", start);
			if (starIndex > 0)
			{
				char c2 = StringHelper.PreviousNonBlankChar(line, starIndex - 1);
				// An identifier character, ')' or ']' before the star means the star is
				// multiplication, not a dereference.
				if (CharHelper.IsLetter(c2) || char.IsDigit(c2) || c2 == '_')
				{
					return;
				}
				if (c2 == ')')
				{
					return;
				}
				if (c2 == ']')
				{
					return;
				}
			}
			if (parentheses)
			{
				int parenIndex = line.LastIndexOf('(', start);
				int closeParenIndex = BracketHelper.FindClosingParen(line, parenIndex);
				if (closeParenIndex == -1)
				{
					return;
				}
				// parens includes both brackets, so "*(p)" becomes "(p).M()", or "T.M(p)" when
				// static.
				string parens = line.Substring(parenIndex, 1 + closeParenIndex - parenIndex);
				if (isStatic)
				{
					line = StringHelper.ReplaceRange(line, starIndex, closeParenIndex + 1 - starIndex, typeName + '.' + member + parens);
				} else
				{
					line = StringHelper.ReplaceRange(line, starIndex, closeParenIndex + 1 - starIndex, parens + '.' + member + "()");
				}
			} else
			{
				if (isStatic)
				{
					line = StringHelper.ReplaceRange(line, starIndex, end - starIndex, typeName + "." + member + "(" + variable + ")");
				} else
				{
					line = StringHelper.ReplaceRange(line, starIndex, end - starIndex, variable + "." + member + "()");
				}
			}
			// start and end are moved onto the variable's new position so the caller can continue
			// scanning after the rewritten text.
			start = StringHelper.IndexOfWord(line, variable, starIndex, true);
			end = start + variable.Length;
		}
	}

	/// <summary>
	/// When "-&gt;" stands at index, it becomes ".M()." for accessor M, so "p-&gt;x" turns into
	/// "p.M().x"; at any other position the line is left unchanged.
	/// </summary>
	public static void ConvertArrowAccess(ref string line, string typeName, string member, int index)
	{
		member = MethodParser.GetAccessorName(member, typeName);
		if (index < line.Length && StringHelper.StartsWithAt(line, index, "->", false, true, true))
		{
			int arrow = TextHelper.IndexOfText(line, "->", index);
			line = StringHelper.ReplaceRange(line, arrow, "->".Length, "." + member + "().");
		}
	}
}
