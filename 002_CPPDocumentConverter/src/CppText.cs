/*
 * Rewrites converted C++ text in place: whole-word substitutions map Windows and fixed-width type
 * aliases and string pointer aliases onto plain C++ types (or onto System.IntPtr and
 * System.UIntPtr when App.TargetIsCSharp), and map each string class name in _g400 onto the name
 * TSCFunctionNames returns for TSCFunction.String. HandleBraceLine follows brace depth with two
 * scope stacks, closes scopes on the CppScope, and splits the declarator names that follow a
 * typedef'd body into separate lines. ReplaceGenericArgs rewrites a template header so that
 * concept-constrained parameters and any requires clause end up as one requires clause right after
 * the closing '>', and logs constraints IsSupportedConstraint rejects. ReplaceConstants swaps
 * TRUE, FALSE, OR, AND and NULL for literals or operators. HandleBraceLine and ReplaceGenericArgs
 * also edit the shared lines list, marking consumed lines as "ignore".
 */
using System;
using System.Collections.Generic;

public static partial class CppText
{
	/// <summary>
	/// Applies a fixed chain of whole-word replacements, each call working on the previous result.
	/// The outputs are lowercase C++ keywords or System.* names, so the uppercase and mixed-case
	/// aliases handled later do not match text produced earlier. For example, "DWORD x" becomes
	/// "unsigned int x".
	/// </summary>
	static void ReplaceRelatedTypes(ref string text)
	{
		text = WordHelper.ReplaceWholeWord(text, "VOID", "void", true, true);

		// Handle and pointer-sized aliases become System.IntPtr (UINT_PTR becomes System.UIntPtr)
		// only for a C# target. For other targets this method leaves these names as written.
		if (App.TargetIsCSharp)
		{
			text = WordHelper.ReplaceWholeWord(text, "DWORD_PTR", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "PLCID", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "SIZE_T", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "SSIZE_T", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "ULONG_PTR", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "UINT_PTR", "System.UIntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HACCEL", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HANDLE", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HBITMAP", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HBRUSH", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HCOLORSPACE", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HCONV", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HCONVLIST", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HCURSOR", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HDC", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HDDEDATA", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HDESK", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HDROP", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HDWP", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HENHMETAFILE", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HFONT", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HGDIOBJ", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HGLOBAL", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HHOOK", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HICON", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HINSTANCE", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HKEY", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HKL", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HLOCAL", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HMENU", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HMETAFILE", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HMODULE", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HMONITOR", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HPALETTE", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HPEN", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HRGN", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HRSRC", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HSZ", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HWINSTA", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "HWND", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "INT_PTR", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "LONG_PTR", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "LPARAM", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "SC_HANDLE", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "SC_LOCK", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "SERVICE_STATUS_HANDLE", "System.IntPtr", true, true);
			text = WordHelper.ReplaceWholeWord(text, "WPARAM", "System.IntPtr", true, true);
		}

		// Character aliases: the wide alias WCHAR maps to wchar_t, and BYTE and the unsigned
		// variants map to unsigned char.
		text = WordHelper.ReplaceWholeWord(text, "INT8", "signed char", true, true);
		text = WordHelper.ReplaceWholeWord(text, "CHAR", "char", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Char", "char", true, true);
		text = WordHelper.ReplaceWholeWord(text, "TCHAR", "char", true, true);
		text = WordHelper.ReplaceWholeWord(text, "WCHAR", "wchar_t", true, true);
		text = WordHelper.ReplaceWholeWord(text, "BYTE", "unsigned char", true, true);
		text = WordHelper.ReplaceWholeWord(text, "TBYTE", "unsigned char", true, true);
		text = WordHelper.ReplaceWholeWord(text, "UCHAR", "unsigned char", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Uchar", "unsigned char", true, true);

		text = WordHelper.ReplaceWholeWord(text, "FLOAT", "float", true, true);

		text = WordHelper.ReplaceWholeWord(text, "DOUBLE", "double", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Doub", "double", true, true);

		text = WordHelper.ReplaceWholeWord(text, "SHORT", "short", true, true);
		text = WordHelper.ReplaceWholeWord(text, "INT16", "short", true, true);
		{
			// Options.Current.bool_bool decides whether BOOL keeps a boolean type or becomes an
			// int. BOOLEAN and Bool further down always become bool.
			if (Options.Current.bool_bool)
			{
				text = WordHelper.ReplaceWholeWord(text, "BOOL", "bool", true, true);
			}
			else
			{
				text = WordHelper.ReplaceWholeWord(text, "BOOL", "int", true, true);
			}
		}
		// 32-bit signed aliases, including HRESULT and HFILE, all collapse to int, and so does
		// LONG.
		text = WordHelper.ReplaceWholeWord(text, "HFILE", "int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "HRESULT", "int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "INT", "int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LONG", "int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "INT32", "int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LONG32", "int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "long32", "int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Int", "int", true, true);

		// 64-bit signed aliases become the two-word type "long long".
		text = WordHelper.ReplaceWholeWord(text, "USN", "long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "INT64", "long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LONG64", "long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LONGLONG", "long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "long64", "long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Llong", "long long", true, true);

		// Unsigned aliases map by width: 16-bit ones to unsigned short, 32-bit ones to unsigned
		// int, 64-bit ones to unsigned long long.
		text = WordHelper.ReplaceWholeWord(text, "ATOM", "unsigned short", true, true);
		text = WordHelper.ReplaceWholeWord(text, "COLORREF", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "DWORD", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "DWORD32", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "DWORD64", "unsigned long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "DWORDLONG", "unsigned long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LCID", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LCTYPE", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LGRPID", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "QWORD", "unsigned long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "WORD", "unsigned short", true, true);
		text = WordHelper.ReplaceWholeWord(text, "UINT", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "UINT8", "unsigned char", true, true);
		text = WordHelper.ReplaceWholeWord(text, "UINT16", "unsigned short", true, true);
		text = WordHelper.ReplaceWholeWord(text, "UINT32", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "UINT64", "unsigned long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "ULONG", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "ULONG32", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "ULONG64", "unsigned long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "ULONGLONG", "unsigned long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "USHORT", "unsigned short", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Ullong", "unsigned long long", true, true);

		// Lowercase uint and ulong are mapped too, and both end up as "unsigned int". The "@"
		// forms are handled only for a C# target.
		text = WordHelper.ReplaceWholeWord(text, "uint", "unsigned int", true, true);
		if (App.TargetIsCSharp)
		{
			text = WordHelper.ReplaceWholeWord(text, "@uint", "unsigned int", true, true);
		}
		text = WordHelper.ReplaceWholeWord(text, "Uint8", "unsigned char", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Uint16", "unsigned short", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Uint32", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Uint64", "unsigned long long", true, true);

		text = WordHelper.ReplaceWholeWord(text, "ulong", "unsigned int", true, true);
		if (App.TargetIsCSharp)
		{
			text = WordHelper.ReplaceWholeWord(text, "@ulong", "unsigned int", true, true);
		}
		text = WordHelper.ReplaceWholeWord(text, "Uint", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Ulong", "unsigned int", true, true);

		text = WordHelper.ReplaceWholeWord(text, "ulong32", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Ulong32", "unsigned int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "ulong64", "unsigned long long", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Ulong64", "unsigned long long", true, true);

		text = WordHelper.ReplaceWholeWord(text, "BOOLEAN", "bool", true, true);
		text = WordHelper.ReplaceWholeWord(text, "Bool", "bool", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LANGID", "int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LRESULT", "int", true, true);

		// POINTER_32 maps to int and POINTER_64 maps to long long.
		text = WordHelper.ReplaceWholeWord(text, "POINTER_32", "int", true, true);
		text = WordHelper.ReplaceWholeWord(text, "POINTER_64", "long long", true, true);
	}
	/// <summary>
	/// Maps Windows string pointer aliases to raw pointers. The W forms become wchar_t pointers.
	/// The A, T and BSTR forms all become char pointers. The C forms get const, so "LPCWSTR s"
	/// becomes "const wchar_t* s".
	/// </summary>
	static void ReplaceCommonStrings(ref string text)
	{
		text = WordHelper.ReplaceWholeWord(text, "LPCWSTR", "const wchar_t*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LPWSTR", "wchar_t*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "PCWSTR", "const wchar_t*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "PWSTR", "wchar_t*", true, true);

		text = WordHelper.ReplaceWholeWord(text, "BSTR", "char*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "_bstr_t", "char*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LPCSTR", "const char*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LPSTR", "char*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "PCSTR", "const char*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "PSTR", "char*", true, true);

		text = WordHelper.ReplaceWholeWord(text, "LPCTSTR", "const char*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "LPTSTR", "char*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "PCTSTR", "const char*", true, true);
		text = WordHelper.ReplaceWholeWord(text, "PTSTR", "char*", true, true);
	}
	/// <summary>
	/// Replaces every string type listed in _g400 with the converter's string name. When
	/// SourceInfo.UsesNamespace("") holds, bare names of std:: entries are replaced too.
	/// </summary>
	static void ReplaceRelatedStrings(ref string text)
	{
		// Collapses stray spaces inside template brackets, so "basic_string <char >" becomes
		// "basic_string<char>" before the per-name replacements run. When the text has no '<',
		// this step is skipped.
		if (text.IndexOf('<') > -1)
		{
			text = text.Replace("basic_string <", "basic_string<");
			text = text.Replace("basic_string< ", "basic_string<");
			text = text.Replace("<char >", "<char>");
			text = text.Replace("<wchar_t >", "<wchar_t>");
			text = text.Replace("<unsigned char >", "<unsigned char>");
		}
		foreach (string typeName in _g400)
		{
			text = WordHelper.ReplaceWholeWord(text, typeName, TSCFunctionNames.GetName(TSCFunction.String), true, true);

			// For an entry such as "std::string", the short name "string" is also searched for,
			// since a using directive lets the source write it unqualified.
			if (SourceInfo.UsesNamespace("") && TextUtil.StartsWithText(typeName, "std::"))
			{
				string shortName = typeName.Substring("std::".Length); // remove std::
				int index = -1;
				// The search restarts one character past the previous hit. The replacement is
				// applied in place, so later indexes refer to the updated text.
				while ((index = WordHelper.IndexOfWholeWord(text, shortName, index + 1, true)) > -1)
				{
					// Occurrences inside string literals or comments are kept. Already-qualified
					// uses such as "other::string" are kept as well, because they name a different
					// type.
					if (!SourceInfo.IsInsideStringOrComment(text, index) &&
						!TSCFunctionNames.IsQualifiedAt(text, index, shortName, false))
					{
						text = TextUtil.ReplaceAt(text, index, shortName.Length, TSCFunctionNames.GetName(TSCFunction.String));
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns true when the name is listed in _g400 as given, or when it has no ':' and its
	/// "std::" form is listed. For example, "string" is checked as "std::string".
	/// </summary>
	static bool IsRelatedStringType(string typeName)
	{
		return _g400.Contains(typeName) ||
				(typeName.IndexOf(':') == -1 && _g400.Contains("std::" + typeName));
	}

	/// <summary>
	/// Processes a single line for brace bookkeeping. Only a line that is exactly "{" after
	/// trimming opens a level. A line that BraceHelper treats as closing pops both stacks and calls
	/// scope.CloseScope. Lines that are neither are left alone. The method may rewrite the line and
	/// insert lines after lineIndex.
	/// </summary>
	static void HandleBraceLine(ref string line, CppScope scope, ref int braceDepth, ScopeStack<BraceMarker> braceStack, ScopeStack<StringStackValue> typedefStack, List<string> lines, int lineIndex)
	{
		string trimmedLine = line.Trim();
		// An opening brace pushes one level onto both stacks together, so the two stay in step
		// with braceDepth.
		if (trimmedLine == "{")
		{
			braceDepth++;
			typedefStack.Push();
			braceStack.Push();

			return;
		}

		if (BraceHelper.IsClosingBrace(trimmedLine))
		{
			// Depth is clamped at zero, so an unmatched closing brace cannot make it negative.
			if (braceDepth > 0)
			{
				braceDepth--;
			}
			int tabsCount;
			if (typedefStack.HasItems)
			{
				StringStackValue typedefValue;
				typedefStack.Pop(out typedefValue);
				tabsCount = typedefValue.TabsCount;

				// This handles a typedef body closed at zero indentation whose declarator names
				// did not end on the brace line. The names that follow are gathered and re-emitted
				// as separate statements.
				if (tabsCount == 0 && typedefValue.IsTypedef && !TextUtil.EndsWithChar(line, ';'))
				{
					if (typedefValue.Prefix.Length > 0)
					{
						line += ";";
					}

					string declaredNames = "";

					// Following lines are concatenated trimmed until the gathered text ends with
					// ';'. Each consumed line is replaced by "ignore" so later passes skip it.
					for (int followingIndex = lineIndex + 1; followingIndex < lines.Count; followingIndex++)
					{
						declaredNames += lines[followingIndex].Trim();
						lines[followingIndex] = "ignore";
						if (TextUtil.EndsWithChar(declaredNames, ';'))
						{
							declaredNames = declaredNames.TrimEnd(';', ' ');
							// A bare ";" after the brace leaves no names, so nothing is inserted.
							if (declaredNames.Length <= 0)
							{
								break;
							}
							// Names are split only at top-level commas, so commas inside brackets
							// stay inside one name.
							string[] names = WordHelper.SplitOutsideBrackets(declaredNames, ',', false);

							int insertCount = 0;
							string firstName = "";
							for (int nameIndex = 0; nameIndex < names.Length; nameIndex++)
							{
								string name = names[nameIndex];
								// Without a prefix, the first name becomes a statement of its own
								// and the others are typedef'd to it. For example, "Foo, *PFoo;"
								// yields "Foo;" and then "typedef Foo *PFoo;". With a prefix, each
								// name is typedef'd to that prefix.
								if (typedefValue.Prefix.Length == 0 && nameIndex == 0)
								{
									insertCount++;
									// The insert position advances with insertCount, so the new
									// lines keep the declarators' order right after the brace line
									// and ahead of the "ignore" lines.
									lines.Insert(lineIndex + insertCount, name + ";");
									firstName = name;
								}
								else
								{
									insertCount++;
									if (typedefValue.Prefix.Length == 0)
									{
										lines.Insert(lineIndex + insertCount, "typedef " + firstName + " " + name + ";");
									}
									else
									{
										lines.Insert(lineIndex + insertCount, "typedef " + typedefValue.Prefix + " " + name + ";");
									}
								}
							}

							break;
						}
					}
				}
			}
			else
			{
				// A value of -1 tells CloseScope that no typedef level existed to give an
				// indentation.
				tabsCount = -1;
			}

			int braceValue;
			// When Pop succeeds, the value now on top (LastValue) is passed on. Otherwise -1 is
			// passed.
			if (braceStack.Pop())
			{
				braceValue = braceStack.LastValue;
			}
			else
			{
				braceValue = -1;
			}

			scope.CloseScope(braceDepth, braceValue, tabsCount);
		}
	}

	/// <summary>
	/// Normalizes the template parameter list between the first '&lt;' and the first '&gt;' on the
	/// line. It runs in three steps: turn concept-typed parameters into a requires clause;
	/// otherwise move a requires clause found later on this line, or on the next one or two code
	/// lines, to just after '&gt;'; finally check whether the resulting clause can be converted.
	/// </summary>
	static void ReplaceGenericArgs(ref string line, List<string> lines, int QualifiedTypeBracketIndex, ref string nextLine, ref int nextLineIndex, ref string nextLineAfterWhitespace)
	{
		int startBracketIndex = line.IndexOf('<');
		int endBracketIndex = line.IndexOf('>');
		// The first '>' on the line is taken as the end of the parameter list.
		if (endBracketIndex > -1) // if found generics
		{
			bool found = false;

			string genericArgs = BracketHelper.GetContents(line,
				startBracketIndex, endBracketIndex);
			if (genericArgs.Length > 0)
			{
				// Parameters are split at top-level commas so nested template arguments stay
				// whole.
				string[] args = WordHelper.SplitOutsideBrackets(genericArgs, ',', false);
				string newArgs = "";

				List<string> constraints = new List<string>();
				for (int argIndex = 0; argIndex < args.Length; argIndex++)
				{
					if (argIndex > 0)
					{
						newArgs += ", ";
					}

					string arg = args[argIndex].Trim();
					// Variadic packs are copied unchanged and never treated as concepts.
					if (TextUtil.StartsWithText(arg, "typename...") || TextUtil.StartsWithText(arg, "typename ...") ||
						TextUtil.StartsWithText(arg, "class...") || TextUtil.StartsWithText(arg, "class ..."))
					{
						newArgs += arg;
						continue;
					}

					string conceptName = IdentifierReader.ReadQualifiedName(arg, 0);
					if (conceptName.Length > 0)
					{
						// A leading name other than typename, class or a built-in type is read as
						// a concept. "std::integral T" becomes "typename T" and records the
						// constraint "std::integral<T>". Non-type parameters such as "int N" pass
						// through unchanged.
						if (conceptName != "typename" && conceptName != "class" &&
							!CppTypes.IsBuiltInType(conceptName))
						{
							string paramName = IdentifierReader.ReadIdentifier(arg.Substring(conceptName.Length), 0);
							constraints.Add(conceptName + "<" + paramName + ">");
							newArgs += "typename " + paramName;
							continue;
						}
					}

					newArgs += arg;
				}

				if (constraints.Count > 0)
				{
					found = true;

					line = TextUtil.ReplaceAt(line, startBracketIndex + 1, endBracketIndex - startBracketIndex - 1, newArgs);

					// The rewritten parameter list has a different length, so the '>' position is
					// found again before the clause is inserted after it.
					endBracketIndex = line.IndexOf('>');
					string requiresClause = " requires ";
					// Two or more constraints are joined with && and wrapped in parentheses. For
					// example, "template<A T, B U>" becomes "template<typename T, typename U>
					// requires (A<T> && B<U>)".
					if (constraints.Count > 1)
					{
						requiresClause += "(";
					}
					for (int constraintIndex = 0; constraintIndex < constraints.Count; constraintIndex++)
					{
						if (constraintIndex > 0)
						{
							requiresClause += " && ";
						}
						requiresClause += constraints[constraintIndex];
					}
					if (constraints.Count > 1)
					{
						requiresClause += ")";
					}
					line = line.Insert(endBracketIndex + 1, requiresClause);
				}
			}

			// If the text right after '>' does not start with requires but requires appears
			// elsewhere on the line, for instance after a function declarator, the constraint
			// expression is cut from there and re-inserted after '>'. Reading stops at the first
			// '{', so a function body on the same line is not taken as part of the constraint.
			if (!found && endBracketIndex < line.Length - 1 &&
				!WordHelper.WordFollows(line, endBracketIndex + 1, "requires", true, true, true))
			{
				int requiresIndex = WordHelper.IndexOfWholeWord(line, "requires", 0, true);
				if (requiresIndex > -1)
				{
					int afterRequiresIndex = requiresIndex + "requires".Length;
					string requiresText;
					int funcAfterRequiresIndex = line.IndexOf('{', afterRequiresIndex);
					if (funcAfterRequiresIndex > -1)
					{
						requiresText = line.Substring(0, funcAfterRequiresIndex);
					}
					else
					{
						requiresText = line;
					}
					string constraint = LineScanner.ReadExpression(requiresText, afterRequiresIndex, ExpressionEnd.None);

					int constraintEndIndex = TextUtil.IndexOfOutsideQuotes(line, constraint, afterRequiresIndex) + constraint.Length;

					line = line.Remove(requiresIndex, constraintEndIndex - requiresIndex);
					line = line.Insert(endBracketIndex + 1, " requires " + constraint);
					found = true;
				}
			}

			// With no requires on this line after '>', the next code line is checked. The clause
			// found there, up to any '{', is moved onto this line, and what remains stays on the
			// following line.
			if (!found && WordHelper.IndexOfWholeWord(line, "requires", endBracketIndex + 1, true) == -1 && nextLineIndex > -1)
			{
				string followingLine = lines[nextLineIndex].TrimEnd();
				int followingRequiresIndex = WordHelper.IndexOfWholeWord(followingLine, "requires", 0, true);
				if (followingRequiresIndex > -1)
				{
					found = true;

					int openBraceIndex = WordHelper.IndexOfOutsideQuotes(followingLine, '{', 0);
					if (openBraceIndex > -1)
					{
						string requiresText = followingLine.Substring(followingRequiresIndex, openBraceIndex - followingRequiresIndex).TrimEnd();
						if (endBracketIndex == line.Length - 1)
						{
							line = line + " " + requiresText;
						}
						else
						{
							line = line.Insert(endBracketIndex + 1, " " + requiresText);
						}
						followingLine = followingLine.Substring(0, followingRequiresIndex).TrimEnd() + followingLine.Substring(openBraceIndex);
					}
					else
					{
						string requiresText = followingLine.Substring(followingRequiresIndex);
						if (endBracketIndex == line.Length - 1)
						{
							line = line + " " + requiresText;
						}
						else
						{
							line = line.Insert(endBracketIndex + 1, " " + requiresText);
						}
						followingLine = followingLine.Substring(0, followingRequiresIndex).TrimEnd();
					}
					App.RecordLine(line);
					// If the following line is emptied, it becomes "ignore", and the caller's
					// nextLineIndex and nextLine are moved on to the next code line after
					// QualifiedTypeBracketIndex.
					if (followingLine.Length == 0)
					{
						lines[nextLineIndex] = "ignore";
						nextLineIndex = LineScanner.FindNextCodeLine(lines, QualifiedTypeBracketIndex + 1, true);
						if (nextLineIndex > -1)
						{
							nextLine = lines[nextLineIndex].Trim();

							string afterWhitespace;
							WhitespaceSplitter.Split(ref nextLine, out afterWhitespace);
						}
					}
					else
					{
						lines[nextLineIndex] = followingLine;
						nextLine = followingLine.TrimStart();
					}
				}
				else
				{
					// Looks one code line further, as in "template<typename T>" / "void f(T)" /
					// "requires C<T> {". Here the clause is appended to the end of this line, and
					// the later line is reduced to "{".
					int laterLineIndex = LineScanner.FindNextCodeLine(lines, nextLineIndex + 1, true);
					if (laterLineIndex > -1)
					{
						string laterLine = lines[laterLineIndex].TrimEnd();

						int laterRequiresIndex = WordHelper.IndexOfWholeWord(laterLine, "requires", 0, true);
						if (laterRequiresIndex > -1)
						{
							found = true;

							int laterBraceIndex = WordHelper.IndexOfOutsideQuotes(laterLine, '{', 0);
							if (laterBraceIndex > -1)
							{
								string requiresText = laterLine.Substring(laterRequiresIndex, laterBraceIndex - laterRequiresIndex).TrimEnd();
								line = line + " " + requiresText;
								laterLine = laterLine.Substring(0, laterRequiresIndex).TrimEnd() + laterLine.Substring(laterBraceIndex);
							}
							else
							{
								line = line + " " + laterLine.Substring(laterRequiresIndex);
								laterLine = laterLine.Substring(0, laterRequiresIndex).TrimEnd();
							}
							App.RecordLine(line);
							if (laterLine.Length == 0)
							{
								lines[laterLineIndex] = "ignore";
							}
							else
							{
								lines[laterLineIndex] = laterLine;
							}
						}
					}
				}
			}

			// Checks any requires clause now following '>'. The constraint text runs from after
			// the keyword to the end of the line.
			if (endBracketIndex < line.Length - 1)
			{
				int requiresIndex = WordHelper.IndexOfWholeWord(line, "requires", endBracketIndex + 1, true);
				if (requiresIndex > -1)
				{
					bool unSupportedFeature = false;
					string constraintText = line.Substring(requiresIndex + "requires".Length).Trim();

					if (constraintText.Contains("&&") || constraintText.Contains("||"))
					{
						// An unparenthesized conjunction or disjunction is wrapped in parentheses
						// both in the line and in the copy being checked. For example, "A<T> &&
						// B<T>" becomes "(A<T> && B<T>)".
						if (!TextUtil.StartsWithChar(constraintText, '(') && !TextUtil.EndsWithChar(constraintText, ')'))
						{
							line = line.Replace(constraintText, "(" + constraintText + ")");
							constraintText = "(" + constraintText + ")";
						}
					}

					// Any top-level || makes the clause unconvertible. Otherwise && is reduced to
					// a single '&' so the parenthesized list can be split into parts and each part
					// checked.
					if (TextUtil.IndexOfOutsideQuotes(constraintText, "||") > -1)
					{
						unSupportedFeature = true;
					}
					else
					{
						constraintText = constraintText.Replace("&&", "&");
						if (TextUtil.StartsWithChar(constraintText, '(') && TextUtil.EndsWithChar(constraintText, ')'))
						{
							foreach (string constraintPart in WordHelper.SplitOutsideBrackets(constraintText.Substring(1, constraintText.Length - 2), '&', false))
							{
								if (!IsSupportedConstraint(constraintPart.Trim()))
								{
									unSupportedFeature = true;
								}
							}
						}
						else if (!IsSupportedConstraint(constraintText))
						{
							unSupportedFeature = true;
						}
					}

					// One ConstraintsNotConverted entry is logged per line, however many parts
					// failed.
					if (unSupportedFeature)
					{
						ErrorLogger.Add(ConversionIssue.ConstraintsNotConverted);
					}
				}
			}
		}
	}

	/// <summary>
	/// Accepts derived_from in every case, default_initializable in every case, and
	/// default_constructible only for a C# target. Each may carry the std:: prefix, and matching is
	/// by prefix, so any template arguments are ignored.
	/// </summary>
	static bool IsSupportedConstraint(string constraint)
	{
		// When App.IgnoreConstraints is set, every constraint counts as unsupported.
		if (App.IgnoreConstraints)
		{
			return false;
		}

		// if figured out type constraints, check the ones C# supports
		if (TextUtil.StartsWithText(constraint, "derived_from<") || TextUtil.StartsWithText(constraint, "std::derived_from<"))
		{
			return true;
		}
		else if ((App.TargetIsCSharp && (TextUtil.StartsWithText(constraint, "default_constructible") || TextUtil.StartsWithText(constraint, "std::default_constructible"))) ||
			TextUtil.StartsWithText(constraint, "default_initializable") || TextUtil.StartsWithText(constraint, "std::default_initializable"))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Options.Current.true_true selects between boolean literals and 1/0 for TRUE and FALSE. OR
	/// and AND become the bitwise operators | and &amp;, and NULL becomes null.
	/// </summary>
	internal static void ReplaceConstants(ref string text, bool allowTypeNames)
	{
		if (Options.Current.true_true)
		{
			ReplaceConstant(ref text, "TRUE", "true", allowTypeNames);
			ReplaceConstant(ref text, "FALSE", "false", allowTypeNames);
		}
		else
		{
			ReplaceConstant(ref text, "TRUE", "1", allowTypeNames);
			ReplaceConstant(ref text, "FALSE", "0", allowTypeNames);
		}
		ReplaceConstant(ref text, "OR", "|", allowTypeNames);
		ReplaceConstant(ref text, "AND", "&", allowTypeNames);
		ReplaceConstant(ref text, "NULL", "null", allowTypeNames);
	}

	/// <summary>
	/// Replaces each whole-word occurrence of word, except where it is followed by '(' or '['.
	/// </summary>
	static void ReplaceConstant(ref string text, string word, string replacement, bool allowTypeNames)
	{
		// A word defined as a macro is left alone entirely. So is a word known as a type name,
		// unless allowTypeNames is true.
		if (Conversion.Symbols.IsMacro(word) || (!allowTypeNames && Conversion.Symbols.IsTypeName(word)))
		{
			return;
		}
		int index = -1;
		while ((index = WordHelper.IndexOfWholeWord(text, word, index + 1, true)) > -1)
		{
			// Skips call-like and indexed uses, so "NULL(x)" and "TRUE[i]" are kept, while "p =
			// NULL;" becomes "p = null;".
			switch (WordHelper.NextNonSpaceChar(text, index + word.Length))
			{
				case '(':
					break;
				case '[':
					break;
				default:
					text = TextUtil.ReplaceAt(text, index, word.Length, replacement);
					break;
			}
		}
	}
}
