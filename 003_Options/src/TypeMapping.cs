public static partial class TypeMapping
{
	private static void ReplaceWindowsTypes(ref string line)
	{
		
		// Each call rewrites the output of the call before it, so a name's place in this sequence
		// decides whether it sees the source text or text already rewritten by an earlier entry.
		// Keep that in mind before reordering or inserting a mapping. VOID is mapped first and
		// unconditionally.
		line = General.StringExtensions.Replace(line, "VOID", "void", true, true);
		// Handle-like and pointer-sized names become System.IntPtr (UINT_PTR becomes
		// System.UIntPtr) only when App.UseNativeHandleTypes is set. Otherwise this method leaves
		// all of these names untouched.
		if (App.UseNativeHandleTypes)
		{
			line = General.StringExtensions.Replace(line, "HDC", "System.IntPtr", true, true);
			// The HDC replacement also rewrites a reference-prefixed name, so with prefixed names
			// kept this turns "&System.IntPtr" back into "&HDC". It comes before every other
			// handle, so no other handle's output is turned into HDC.
			if (App.KeepPrefixedNames)
			{
				line = General.StringExtensions.Replace(line, "&System.IntPtr", "&HDC", true, true);
			}
			line = General.StringExtensions.Replace(line, "DWORD_PTR", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "PLCID", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "SIZE_T", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "SSIZE_T", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "ULONG_PTR", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "UINT_PTR", "System.UIntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HACCEL", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HANDLE", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HBITMAP", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HBRUSH", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HCOLORSPACE", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HCONV", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HCONVLIST", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HCURSOR", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HDDEDATA", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HDESK", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HDROP", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HDWP", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HENHMETAFILE", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HFONT", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HGDIOBJ", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HGLOBAL", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HHOOK", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HICON", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HINSTANCE", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HKEY", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HKL", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HLOCAL", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HMENU", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HMETAFILE", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HMODULE", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HMONITOR", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HPALETTE", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HPEN", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HRGN", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HRSRC", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HSZ", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HWINSTA", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "HWND", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "INT_PTR", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "LONG_PTR", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "LPARAM", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "SC_HANDLE", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "SC_LOCK", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "SERVICE_STATUS_HANDLE", "System.IntPtr", true, true);
			line = General.StringExtensions.Replace(line, "WPARAM", "System.IntPtr", true, true);
		}
		
		// Everything from here on runs whatever the handle setting is. Names are mapped to C
		// spellings such as "unsigned char" or "long long", not to .NET types.
		line = General.StringExtensions.Replace(line, "INT8", "signed char", true, true);
		line = General.StringExtensions.Replace(line, "CHAR", "char", true, true);
		line = General.StringExtensions.Replace(line, "Char", "char", true, true);
		if (App.KeepPrefixedNames)
		{
			// The "@"-prefixed forms in these guarded blocks are rewritten only when
			// App.KeepPrefixedNames is set. Each one runs after its unprefixed name has already
			// been processed.
			line = General.StringExtensions.Replace(line, "@CHAR", "char", true, true);
		}
		line = General.StringExtensions.Replace(line, "TCHAR", "char", true, true);
		line = General.StringExtensions.Replace(line, "WCHAR", "wchar_t", true, true);
		line = General.StringExtensions.Replace(line, "BYTE", "unsigned char", true, true);
		if (App.KeepPrefixedNames)
		{
			line = General.StringExtensions.Replace(line, "@BYTE", "unsigned char", true, true);
		}
		line = General.StringExtensions.Replace(line, "TBYTE", "unsigned char", true, true);
		line = General.StringExtensions.Replace(line, "UCHAR", "unsigned char", true, true);
		line = General.StringExtensions.Replace(line, "Uchar", "unsigned char", true, true);
		line = General.StringExtensions.Replace(line, "FLOAT", "float", true, true);
		line = General.StringExtensions.Replace(line, "DOUBLE", "double", true, true);
		if (App.KeepPrefixedNames)
		{
			line = General.StringExtensions.Replace(line, "@DOUBLE", "double", true, true);
		}
		line = General.StringExtensions.Replace(line, "Doub", "double", true, true);
		line = General.StringExtensions.Replace(line, "SHORT", "short", true, true);
		if (App.KeepPrefixedNames)
		{
			line = General.StringExtensions.Replace(line, "@SHORT", "short", true, true);
		}	
		line = General.StringExtensions.Replace(line, "INT16", "short", true, true);
		// Options.Current.TreatBoolAsBool chooses the target for BOOL: "bool" when set, "int"
		// otherwise. BOOLEAN and Bool further down map to "bool" regardless of this option.
		if (Options.Current.TreatBoolAsBool)
		{
			line = General.StringExtensions.Replace(line, "BOOL", "bool", true, true);
		}
		else
		{
			line = General.StringExtensions.Replace(line, "BOOL", "int", true, true);
		}
		// HFILE and HRESULT sit outside the handle block, so they become "int" even when
		// App.UseNativeHandleTypes is set.
		line = General.StringExtensions.Replace(line, "HFILE", "int", true, true);
		line = General.StringExtensions.Replace(line, "HRESULT", "int", true, true);
		line = General.StringExtensions.Replace(line, "INT", "int", true, true);
		line = General.StringExtensions.Replace(line, "LONG", "int", true, true);
		if (App.KeepPrefixedNames)
		{
			line = General.StringExtensions.Replace(line, "@LONG", "int", true, true);
		}
		line = General.StringExtensions.Replace(line, "INT32", "int", true, true);
		line = General.StringExtensions.Replace(line, "LONG32", "int", true, true);
		line = General.StringExtensions.Replace(line, "long32", "int", true, true);
		line = General.StringExtensions.Replace(line, "Int", "int", true, true);
		// USN and the 64-bit signed names all map to "long long". The unsigned 64-bit names below
		// map to "unsigned long long".
		line = General.StringExtensions.Replace(line, "USN", "long long", true, true);
		line = General.StringExtensions.Replace(line, "INT64", "long long", true, true);
		line = General.StringExtensions.Replace(line, "LONG64", "long long", true, true);
		line = General.StringExtensions.Replace(line, "LONGLONG", "long long", true, true);
		line = General.StringExtensions.Replace(line, "long64", "long long", true, true);
		line = General.StringExtensions.Replace(line, "Llong", "long long", true, true);
		line = General.StringExtensions.Replace(line, "ATOM", "unsigned short", true, true);
		line = General.StringExtensions.Replace(line, "COLORREF", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "DWORD", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "DWORD32", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "DWORD64", "unsigned long long", true, true);
		line = General.StringExtensions.Replace(line, "DWORDLONG", "unsigned long long", true, true);
		line = General.StringExtensions.Replace(line, "LCID", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "LCTYPE", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "LGRPID", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "QWORD", "unsigned long long", true, true);
		line = General.StringExtensions.Replace(line, "WORD", "unsigned short", true, true);
		line = General.StringExtensions.Replace(line, "UINT", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "UINT8", "unsigned char", true, true);
		line = General.StringExtensions.Replace(line, "UINT16", "unsigned short", true, true);
		line = General.StringExtensions.Replace(line, "UINT32", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "UINT64", "unsigned long long", true, true);
		line = General.StringExtensions.Replace(line, "ULONG", "unsigned int", true, true);
		if (App.KeepPrefixedNames)
		{
			line = General.StringExtensions.Replace(line, "@ULONG", "unsigned int", true, true);
		}
		line = General.StringExtensions.Replace(line, "ULONG32", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "ULONG64", "unsigned long long", true, true);
		line = General.StringExtensions.Replace(line, "ULONGLONG", "unsigned long long", true, true);
		line = General.StringExtensions.Replace(line, "USHORT", "unsigned short", true, true);
		if (App.KeepPrefixedNames)
		{
			line = General.StringExtensions.Replace(line, "@USHORT", "unsigned short", true, true);
		}
		line = General.StringExtensions.Replace(line, "Ullong", "unsigned long long", true, true);
		// The lowercase "uint" and "ulong" both become "unsigned int". The "@uint" form is gated
		// by App.KeepPrefixedUnsignedNames rather than App.KeepPrefixedNames.
		line = General.StringExtensions.Replace(line, "uint", "unsigned int", true, true);
		if (App.KeepPrefixedUnsignedNames)
		{
			line = General.StringExtensions.Replace(line, "@uint", "unsigned int", true, true);
		}
		line = General.StringExtensions.Replace(line, "Uint8", "unsigned char", true, true);
		line = General.StringExtensions.Replace(line, "Uint16", "unsigned short", true, true);
		line = General.StringExtensions.Replace(line, "Uint32", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "Uint64", "unsigned long long", true, true);
		line = General.StringExtensions.Replace(line, "ulong", "unsigned int", true, true);
		// Both branches do the same thing, so "@ulong" is rewritten when either
		// App.KeepPrefixedNames or App.KeepPrefixedUnsignedNames is set. It is left alone only
		// when both are clear.
		if (App.KeepPrefixedNames)
		{
			line = General.StringExtensions.Replace(line, "@ulong", "unsigned int", true, true);
		}
		else if (App.KeepPrefixedUnsignedNames)
		{
			line = General.StringExtensions.Replace(line, "@ulong", "unsigned int", true, true);
		}
		line = General.StringExtensions.Replace(line, "Uint", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "Ulong", "unsigned int", true, true);
		if (App.KeepPrefixedNames)
		{
			line = General.StringExtensions.Replace(line, "@Ulong", "unsigned int", true, true);
		}
		line = General.StringExtensions.Replace(line, "ulong32", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "Ulong32", "unsigned int", true, true);
		line = General.StringExtensions.Replace(line, "ulong64", "unsigned long long", true, true);
		line = General.StringExtensions.Replace(line, "Ulong64", "unsigned long long", true, true);
		
		line = General.StringExtensions.Replace(line, "BOOLEAN", "bool", true, true);
		if (App.KeepPrefixedNames)
		{
			line = General.StringExtensions.Replace(line, "@BOOLEAN", "bool", true, true);
		}
		line = General.StringExtensions.Replace(line, "Bool", "bool", true, true);
		line = General.StringExtensions.Replace(line, "LANGID", "int", true, true);
		line = General.StringExtensions.Replace(line, "LRESULT", "int", true, true);
		// POINTER_32 and POINTER_64 become plain integers of the matching width ("int" and "long
		// long"), not pointer types.
		line = General.StringExtensions.Replace(line, "POINTER_32", "int", true, true);
		line = General.StringExtensions.Replace(line, "POINTER_64", "long long", true, true);
	}
	/// <summary>
	/// Maps Windows string typedefs to C character-pointer spellings. Wide names become wchar_t*,
	/// while the T-forms, BSTR and _bstr_t become char*. The const-qualified name of each pair is
	/// listed before its plain counterpart.
	/// </summary>
	private static void ReplaceWindowsStringTypes(ref string line)
	{
		line = General.StringExtensions.Replace(line, "LPCWSTR", "const wchar_t*", true, true);
		line = General.StringExtensions.Replace(line, "LPWSTR", "wchar_t*", true, true);
		line = General.StringExtensions.Replace(line, "PCWSTR", "const wchar_t*", true, true);
		line = General.StringExtensions.Replace(line, "PWSTR", "wchar_t*", true, true);
		line = General.StringExtensions.Replace(line, "BSTR", "char*", true, true);
		line = General.StringExtensions.Replace(line, "_bstr_t", "char*", true, true);
		line = General.StringExtensions.Replace(line, "LPCSTR", "const char*", true, true);
		line = General.StringExtensions.Replace(line, "LPSTR", "char*", true, true);
		line = General.StringExtensions.Replace(line, "PCSTR", "const char*", true, true);
		line = General.StringExtensions.Replace(line, "PSTR", "char*", true, true);
		line = General.StringExtensions.Replace(line, "LPCTSTR", "const char*", true, true);
		line = General.StringExtensions.Replace(line, "LPTSTR", "char*", true, true);
		line = General.StringExtensions.Replace(line, "PCTSTR", "const char*", true, true);
		line = General.StringExtensions.Replace(line, "PTSTR", "char*", true, true);
	}
	
	/// <summary>
	/// Rewrites every name in _g409 to the friendly string of ConvertedType.String. In C++ code it
	/// also converts bare uses of names that appear there only with a "std::" qualifier.
	/// </summary>
	private static void ReplaceStandardStringTypes(ref string line)
	{
		// Spacing inside basic_string template arguments is first collapsed so a spaced spelling
		// reads like the compact one. For example, "basic_string < char >" becomes "basic_string<
		// char >" at 214, "basic_string<char >" at 215 and "basic_string<char>" at 216. Lines
		// without '<' skip this step.
		if (line.IndexOf('<') > -1)
		{
			line = line.Replace("basic_string <", "basic_string<");
			line = line.Replace("basic_string< ", "basic_string<");
			line = line.Replace("<char >", "<char>");
			line = line.Replace("<wchar_t >", "<wchar_t>");
			line = line.Replace("<unsigned char >", "<unsigned char>");
		}
		foreach (string typeName in _g409)
		{
			line = General.StringExtensions.Replace(line, typeName, General.StringHandling.EnumerationExtensionMethods.ToFriendlyString(ConvertedType.String), true, true);
			// The unqualified pass runs only when CodeAnalysis.IsCPlusPlus reports C++ and the
			// entry starts with "std::". For "std::wstring", for instance, the search text is
			// "wstring".
			if (CodeAnalysis.IsCPlusPlus("") && General.StringChecks.StartsWith(typeName, "std::"))
			{
				string unqualifiedName = typeName.Substring("std::".Length);
				// The search restarts one character past each hit, so every occurrence in the line
				// is visited. The first search starts at index 0 because position begins at -1.
				for (int position = -1; (position = General.StringExtensions.IndexOf(line, unqualifiedName, position + 1, true)) > -1; )
				{
					// Occurrences inside string literals or comments are skipped, as are partial
					// words. For example, "mywstring" fails the whole-word check, so only a
					// standalone "wstring" is rewritten.
					if (!CodeAnalysis.IsInStringOrComment(line, position) && WordMatching.IsWholeWordAt(line, position, unqualifiedName, false))
					{
						line = General.StringExtensions.Remove(line, position, unqualifiedName.Length, General.StringHandling.EnumerationExtensionMethods.ToFriendlyString(ConvertedType.String));
					}
				}
			}
		}
	}
	/// <summary>
	/// Appends the following lines to firstLine until the brace that starts at startPosition in the
	/// joined text is closed. It returns true only when that brace closes. It returns false on
	/// cancellation, on reaching the end of the list, or on meeting a preprocessor directive other
	/// than #define. In the directive case it also sets foundDirective. Every false return leaves
	/// lines unchanged.
	/// </summary>
	private static bool JoinLinesUntilClosingBrace(string firstLine, System.Collections.Generic.List<string> lines, ref int lineIndex, int startPosition, out bool foundDirective)
	{
		foundDirective = false;
		System.Text.StringBuilder joined = new System.Text.StringBuilder(firstLine);
		// #define lines met while joining are held back here and re-inserted as separate lines
		// once joining succeeds. They never become part of the joined text.
		System.Collections.Generic.List<string> defines = new System.Collections.Generic.List<string>();
		for (int index = lineIndex + 1; index < lines.Count; index++)
		{
			if (App.IsCancelled)
			{
				return false;
			}
			string text = lines[index].Trim();
			// Comment-only lines and lines already replaced by the "ignore" marker add nothing to
			// the joined text.
			if (General.StringChecks.StartsWith(text, "//") || text == "ignore")
			{
				continue;
			}
			if (General.StringChecks.StartsWith(text, '#'))
			{
				if (General.StringChecks.StartsWith(text, "#define"))
				{
					defines.Add(text);
				}
				else
				{
					foundDirective = true;
					return false;
				}
			}
			else
			{
				// The trailing comment is cut off before appending, so braces inside it are not
				// counted. The pieces are joined with single spaces.
				CommentHandling.SplitOffComment(ref text, out string _);
				joined.Append(" " + text);
				if (text.IndexOf('}') > -1)
				{
					// Each '}' in the current line is examined in turn.
					for (int bracePosition = -1; (bracePosition = text.IndexOf('}', bracePosition + 1)) > -1; )
					{
						if (App.IsCancelled)
						{
							return false;
						}
						// A '}' not at the start of the line that has its matching '{' in the same
						// line is a self-contained pair and cannot close the outer block. In "{ a;
						// } }", the brace at 5 pairs with the one at 0 and is skipped, and only
						// the one at 7 is tested against the joined text.
						if (bracePosition != 0 && BraceMatching.FindOpeningBrace(text, bracePosition) != -1)
						{
							continue;
						}
						if (BraceMatching.FindClosingBrace(joined.ToString(), startPosition) > -1)
						{
							// On success, every consumed line becomes "ignore" and the joined text
							// replaces the line at lineIndex.
							for (int i = lineIndex + 1; i <= index; i++)
							{
								lines[i] = "ignore";
							}
							lines[lineIndex] = joined.ToString();
							if (defines.Count > 0)
							{
								// Held-back defines are inserted in their original order at
								// lineIndex. This pushes the joined line down by their count, so
								// the defines come before it.
								int insertIndex = lineIndex;
								foreach (string define in defines)
								{
									lines.Insert(insertIndex, define);
									insertIndex++;
								}
							}
							// lineIndex ends one before the first inserted define or, with none,
							// one before the joined line. A loop that advances by one therefore
							// reaches these lines next.
							lineIndex--;
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Matches a name directly in _g409. An unqualified name also matches through its "std::" form.
	/// If _g409 held "std::string", both "std::string" and "string" would match, but "x::string"
	/// would not, because a name containing ':' gets only the direct check.
	/// </summary>
	private static bool IsStringTypeName(string name)
	{
		return _g409.Contains(name) || (name.IndexOf(':') == -1 && _g409.Contains("std::" + name));
	}
	private static void HandleBraceLine(ref string line, BlockTracker tracker, ref int depth, ScopeStack<BlockScope> blockScopes, ScopeStack<StructScope> structScopes, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		// Only a line that is exactly "{" after trimming opens a scope. Braces sharing a line with
		// other text are not counted here.
		string text = line.Trim();
		if (text == "{")
		{
			// depth and both scope stacks rise together on "{". A closing line lowers them in the
			// same step.
			depth++;
			structScopes.PushScope();
			blockScopes.PushScope();
		}
		else if (LineChecks.IsClosingBraceLine(text))
		{
			// depth stops at zero, so an unmatched closing brace cannot drive it negative.
			if (depth > 0)
			{
				depth--;
			}
			// structDepth stays -1 when the struct stack is empty. This tells CloseBlock that no
			// struct scope was popped.
			int structDepth;
			if (structScopes.HasItems)
			{
				StructScope scope;
				structScopes.TryPop(out scope);
				structDepth = scope.Depth;
				// The declarator rewrite runs only for an outermost typedef scope whose closing
				// line has no ';' yet. A line such as "} P;" already ends with ';' and is left as
				// it is.
				if (structDepth == 0 && scope.IsTypedef && !General.StringChecks.EndsWith(line, ';'))
				{
					// With a typedef name the closing line is completed with ';'. Without one it
					// stays open here, and the first declarator supplies the name instead.
					if (scope.TypedefName.Length > 0)
					{
						line += ";";
					}
					string declarators = "";
					// Following lines are trimmed, concatenated and marked "ignore" until the
					// collected text ends with ';'. A declarator list can therefore span several
					// lines.
					for (int index = lineIndex + 1; index < lines.Count; index++)
					{
						declarators += lines[index].Trim();
						lines[index] = "ignore";
						if (General.StringChecks.EndsWith(declarators, ';'))
						{
							declarators = declarators.TrimEnd(';', ' ');
							// A lone ";" yields no names, so nothing is inserted. The line that
							// held it is still marked "ignore".
							if (declarators.Length <= 0)
							{
								break;
							}
							string[] names = General.StringExtensions.Split(declarators, ',', false);
							int inserted = 0;
							string firstName = "";
							// New lines go directly after the closing line, in declarator order.
							// With typedef name "POINT" and declarators "P, *PP", the result is
							// "typedef POINT P;" then "typedef POINT *PP;" (each name as returned
							// by the split). With no typedef name, the same input gives "P;"
							// followed by "typedef P *PP;".
							for (int i = 0; i < names.Length; i++)
							{
								string name = names[i];
								if (scope.TypedefName.Length == 0 && i == 0)
								{
									inserted++;
									lines.Insert(lineIndex + inserted, name + ";");
									firstName = name;
								}
								else
								{
									inserted++;
									if (scope.TypedefName.Length == 0)
									{
										lines.Insert(lineIndex + inserted, "typedef " + firstName + " " + name + ";");
									}
									else
									{
										lines.Insert(lineIndex + inserted, "typedef " + scope.TypedefName + " " + name + ";");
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
				structDepth = -1;
			}
			// blockLevel is PoppedLevel after a successful pop, or -1 when the block stack was
			// empty.
			int blockLevel;
			if (blockScopes.TryPop())
			{
				blockLevel = blockScopes.PoppedLevel;
			}
			else
			{
				blockLevel = -1;
			}
			// CloseBlock receives depth after the decrement above, along with both popped levels.
			// Either level is -1 when its stack had nothing to pop.
			tracker.CloseBlock(depth, blockLevel, structDepth);
		}
	}
}
