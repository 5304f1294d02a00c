/*
 * Strips C++ qualifiers, linkage words, calling conventions and storage or declaration modifiers
 * from a single source line that is passed by ref, and records through ConversionNotes.Add each
 * construct with no target equivalent. Each method reads and rewrites only the line it is given,
 * except ExtractStaticMemberInitializer, which scans the lines after a start index for an
 * out-of-class static member definition, returns its initializer, and edits or deletes that line.
 * How prototypes are matched depends on App.DeclarationsLackSemicolon, and the output form depends
 * on App.TargetIsVB and App.TargetOmitsSemicolons. ConvertCopyAssignment turns assignments of
 * user-defined types into construction or copy-method calls, checked against TypeRegistry.Current.
 */
using System;
using System.Collections.Generic;



static partial class CPlusFullWordsAndPhrasesCleanup
{
	
	/// <summary>
	/// Runs three passes in order: the combined "const volatile" suffix, then a trailing const or
	/// constexpr, then a trailing volatile. Each pass removes the word from the end of the line, or
	/// from before "=0" on pure virtual prototypes, and adds its own note unless suppressNotes is
	/// set. Only the const pass sets isConstMethod.
	/// </summary>
	static void RemoveConstVolatileQualifiers(ref string line, bool isPrototype, bool suppressNotes, out bool isConstMethod)
	{
		isConstMethod = false;
		// Normalises the word order so the combined check below catches both "volatile const" and
		// "const volatile".
		line = StringUtility.ReplaceWord(line, "volatile const", "const volatile", false, true);

		bool constVolatile = false;

		if (isPrototype)
		{
			// Without semicolons a prototype ends in the bare word, but TrimEnd(';', ' ') still
			// runs to drop any stray terminator before the word length is cut off.
			if (App.DeclarationsLackSemicolon)
			{
				if (StringUtility.EndsWithWord(line, -1, "const volatile", false, false, true))
				{
					constVolatile = true;
					// Example: "int f() const volatile" loses its last 14 characters and becomes
					// "int f()".
					line = line.TrimEnd(';', ' ');
					line = line.Substring(0, line.Length - "const volatile".Length).TrimEnd();
				}
				else if (TextHelper.EndsWithText(TextHelper.RemoveWhitespace(line), TextHelper.RemoveWhitespace("const volatile=0")))
				{
					constVolatile = true;
					int j = StringUtility.LastIndexOfWord(line, "const volatile", -1, true);
					line = line.Remove(j, "const volatile".Length);
					StringUtility.TidySpaces(ref line);
				}
			}
			else if (StringUtility.EndsWithWord(line, -1, "const volatile;", false, false, true))
			{
				constVolatile = true;
				line = line.TrimEnd(';', ' ');
				// Example: "int f() const volatile;" is trimmed to "int f() const volatile", cut
				// to "int f()", and the ";" is added back.
				line = line.Substring(0, line.Length - "const volatile".Length).TrimEnd() + ";";
			}
			else if (TextHelper.EndsWithText(TextHelper.RemoveWhitespace(line), TextHelper.RemoveWhitespace("const volatile=0;")))
			{
				constVolatile = true;
				int j = StringUtility.LastIndexOfWord(line, "const volatile", -1, true);
				line = line.Remove(j, "const volatile".Length);
				StringUtility.TidySpaces(ref line);
			}
		}
		else
		{
			if (StringUtility.EndsWithWord(line, -1, "const volatile", false, false, true))
			{
				constVolatile = true;
				line = line.Substring(0, line.Length - "const volatile".Length).TrimEnd();
			}
		}

		// When the combined form was found, the method adds its note and returns at once.
		// isConstMethod stays false and the separate const and volatile passes do not run.
		if (constVolatile)
		{
			if (!suppressNotes)
			{
				ConversionNotes.Add(NoteKind.ConstVolatileMethodsNotAvailable);
			}
			return;
		}

		if (isPrototype)
		{
			if (App.DeclarationsLackSemicolon)
			{
				// constexpr in the trailing position is handled exactly like const and also marks
				// the method as const.
				if (StringUtility.EndsWithWord(line, -1, Keywords.Const, false, false, true))
				{
					isConstMethod = true;
					line = line.TrimEnd(';', ' ');
					line = line.Substring(0, line.Length - Keywords.Const.Length).TrimEnd();
				}
				else if (StringUtility.EndsWithWord(line, -1, "constexpr", false, false, true))
				{
					isConstMethod = true;
					line = line.TrimEnd(';', ' ');
					line = line.Substring(0, line.Length - "constexpr".Length).TrimEnd();
				}
				else if (TextHelper.EndsWithText(TextHelper.RemoveWhitespace(line), Keywords.Const + "=0"))
				{
					isConstMethod = true;
					int k = StringUtility.LastIndexOfWord(line, Keywords.Const, -1, true);
					line = line.Remove(k, Keywords.Const.Length);
					StringUtility.TidySpaces(ref line);
				}
			}
			else if (StringUtility.EndsWithWord(line, -1, Keywords.Const + ";", false, false, true))
			{
				isConstMethod = true;
				line = line.TrimEnd(';', ' ');
				line = line.Substring(0, line.Length - Keywords.Const.Length).TrimEnd() + ";";
			}
			else if (StringUtility.EndsWithWord(line, -1, "constexpr;", false, false, true))
			{
				isConstMethod = true;
				line = line.TrimEnd(';', ' ');
				line = line.Substring(0, line.Length - "constexpr".Length).TrimEnd() + ";";
			}
			else if (TextHelper.EndsWithText(TextHelper.RemoveWhitespace(line), Keywords.Const + "=0;"))
			{
				isConstMethod = true;
				int k = StringUtility.LastIndexOfWord(line, Keywords.Const, -1, true);
				line = line.Remove(k, Keywords.Const.Length);
				StringUtility.TidySpaces(ref line);
			}
		}
		else
		{
			if (StringUtility.EndsWithWord(line, -1, Keywords.Const, false, false, true))
			{
				isConstMethod = true;
				line = line.Substring(0, line.Length - Keywords.Const.Length).TrimEnd();
			}
			else if (StringUtility.EndsWithWord(line, -1, "constexpr", false, false, true))
			{
				isConstMethod = true;
				line = line.Substring(0, line.Length - "constexpr".Length).TrimEnd();
			}
		}
		if (isConstMethod)
		{
			if (!suppressNotes)
			{
				ConversionNotes.Add(NoteKind.ConstMethodsNotAvailable);
			}
		}

		// The volatile pass runs even when the const pass matched, so a line ending in "volatile
		// const" after an earlier rewrite is not handled here. Only the forms reached in order are
		// stripped.
		bool volatilev = false;

		if (isPrototype)
		{
			if (App.DeclarationsLackSemicolon)
			{
				if (StringUtility.EndsWithWord(line, -1, "volatile", false, false, true))
				{
					volatilev = true;
					line = line.TrimEnd(';', ' ');
					line = line.Substring(0, line.Length - "volatile".Length).TrimEnd();
				}
				else if (TextHelper.EndsWithText(TextHelper.RemoveWhitespace(line), "volatile=0"))
				{
					volatilev = true;
					int j = StringUtility.LastIndexOfWord(line, "volatile", -1, true);
					line = line.Remove(j, "volatile".Length);
					StringUtility.TidySpaces(ref line);
				}
			}
			else if (StringUtility.EndsWithWord(line, -1, "volatile;", false, false, true))
			{
				volatilev = true;
				line = line.TrimEnd(';', ' ');
				line = line.Substring(0, line.Length - "volatile".Length).TrimEnd() + ";";
			}
			else if (TextHelper.EndsWithText(TextHelper.RemoveWhitespace(line), "volatile=0;"))
			{
				volatilev = true;
				int j = StringUtility.LastIndexOfWord(line, "volatile", -1, true);
				line = line.Remove(j, "volatile".Length);
				StringUtility.TidySpaces(ref line);
			}
		}
		else
		{
			if (StringUtility.EndsWithWord(line, -1, "volatile", false, false, true))
			{
				volatilev = true;
				line = line.Substring(0, line.Length - "volatile".Length).TrimEnd();
			}
		}

		if (volatilev)
		{
			if (!suppressNotes)
			{
				ConversionNotes.Add(NoteKind.VolatileMethodsNotAvailable);
			}
		}
	}
	
	/// <summary>
	/// First removes the extern "C" and extern "C++" linkage prefixes in either letter case. It
	/// then removes a bare extern only when it appears before the member name. If memberName is not
	/// found, only the linkage prefixes are removed.
	/// </summary>
	static void RemoveExternLinkage(ref string line, string memberName)
	{
		line = StringUtility.ReplaceWord(line, Keywords.Extern + " \"C\" ", "", false, true);
		line = StringUtility.ReplaceWord(line, Keywords.Extern + " \"c\" ", "", false, true);
		line = StringUtility.ReplaceWord(line, Keywords.Extern + " \"C++\" ", "", false, true);
		line = StringUtility.ReplaceWord(line, Keywords.Extern + " \"c++\" ", "", false, true);

		int memberIdx = StringUtility.IndexOfWord(line, memberName, 0, true);
		if (memberIdx > -1)
		{
			int externIdx = StringUtility.IndexOfWord(line, Keywords.Extern, 0, true);
			if (externIdx > -1 && externIdx < memberIdx)
			{
				// The extra character removes the space that follows the keyword.
				line = line.Remove(externIdx, Keywords.Extern.Length + 1);
			}
		}
	}
	
	/// <summary>
	/// Acts only on ClassicUserDefinedType assignments. A value is rewritten when its type equals
	/// declaredType or TypeRegistry reports it as compatible for the same number of array
	/// dimensions. It becomes either "= new T(value)" or ".CopyMethod(value)", depending on
	/// TypeRules.UsesConstructorCopy.
	/// </summary>
	public static void ConvertCopyAssignment(ref string line, string typeName, TypeCategory category, bool isPointer, string declaredType, string arraySuffix, bool convertPointers)
	{
		if (category == TypeCategory.ClassicUserDefinedType)
		{
			int equalsIdx = line.IndexOf('=');
			if (isPointer && !convertPointers)
			{
				return;
			}
			// The assigned value, with the terminator removed. Leading dereference stars and
			// spaces are removed once a pointer value has been detected.
			string assignValue = line.Substring(equalsIdx + 1).TrimStart().TrimEnd(';', ' ');
			// A value that already starts with the target new keyword is left unchanged.
			if (TextHelper.StartsWithText(assignValue, TargetKeywords.New + " "))
			{
				return;
			}
			bool pointer = false;
			bool operatorSpace = false;
			if (TextHelper.StartsWithChar(assignValue, '*') || TextHelper.StartsWithText(assignValue, "(*"))
			{
				pointer = true;
				assignValue = assignValue.TrimStart('*', ' ');
			}
			else if (assignValue.Length > typeName.Length && StringUtility.HasWordAt(assignValue, 0, typeName, false, false, true))
			{
				string temp = assignValue.Substring(typeName.Length).TrimStart();
				if (TextHelper.StartsWithChar(temp, '*') || TextHelper.StartsWithChar(temp, '+') || TextHelper.StartsWithChar(temp, '-') || TextHelper.StartsWithChar(temp, '/') || TextHelper.StartsWithChar(temp, '&') || TextHelper.StartsWithChar(temp, '|'))
				{
					operatorSpace = true;
				}
			}
			string typeToCheck;
			string arrayInitializer;
			string arraySize;
			// For dereferenced or operator values, the declared type is the type checked, with no
			// array initializer. Otherwise SplitTypeAndInitializer derives the type and any array
			// initializer from the value text.
			if (pointer || operatorSpace)
			{
				typeToCheck = declaredType;
				arrayInitializer = "";
				arraySize = "";
			}
			else
			{
				TypeParser.SplitTypeAndInitializer(assignValue, out typeToCheck, out arrayInitializer, out arraySize, false, false);
			}
			int numDimensions = arrayInitializer.Length > 0 ? ArrayHelper.CountDimensions(arrayInitializer) : 0;
			TypeInfo info = TypeRegistry.Current.FindType(typeToCheck, numDimensions);
			if (typeToCheck == declaredType || TypeRegistry.Current.IsCompatible(info, declaredType, ArrayHelper.CountDimensions(arraySuffix)))
			{
				if (TypeRules.UsesConstructorCopy(declaredType))
				{
					// Example: "a = b;" with declaredType "Point" and an empty arraySuffix becomes
					// "a = new Point(b)". A ";" is appended unless the target is VB or omits
					// semicolons.
					line = line.Substring(0, equalsIdx).TrimEnd() + " = " + TargetKeywords.New + " " + declaredType + arraySuffix + "(" + assignValue + ")";
					if (!App.TargetIsVB && !App.TargetOmitsSemicolons)
					{
						line = line + ";";
					}
				}
				else
				{
					// Mapped types are left as plain assignments when type mappings are enabled.
					if (App.UsesTypeMappings && TorbeLio.IsMappedType(declaredType))
					{
						return;
					}
					line = line.Substring(0, equalsIdx).TrimEnd() + "." + ConversionNames.CopyMethodName + "(" + assignValue + ")";
					if (!App.TargetIsVB && !App.TargetOmitsSemicolons)
					{
						line = line + ";";
					}
					TypeInfo info2 = TypeRegistry.Current.FindType(declaredType);
					// The note is added when the type is unknown to the registry or has no copy
					// method recorded, because the emitted call may then have no target.
					if (info2 == null || !info2.HasCopyMethod)
					{
						ConversionNotes.Add(NoteKind.CopyAssignment);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Removes a leading "typename", then the first whole-word occurrence of each entry in _g548
	/// that lies outside round brackets. Finally it removes far and near in both cases, but only
	/// where a space sits on each side, so these words at the very start or end of the line stay.
	/// </summary>
	public static void RemoveCallingConventions(ref string line)
	{
		if (StringUtility.HasWordAt(line, 0, "typename ", true, true, true))
		{
			line = StringUtility.ReplaceWord(line, "typename ", "", false, true);
		}
		// IndexOfWord is called once per entry from index 0, so only one occurrence of each entry
		// is removed per call.
		foreach (string item in _g548)
		{
			int j = StringUtility.IndexOfWord(line, item + " ", 0, true);
			if (j > -1 && !BracketHelper.IsInsideBrackets(line, j, BracketType.Round))
			{
				line = line.Remove(j, item.Length + 1);
			}
		}

		line = StringUtility.ReplaceAll(line, " far ", " ", false, false, true);
		line = StringUtility.ReplaceAll(line, " FAR ", " ", false, false, true);
		line = StringUtility.ReplaceAll(line, " near ", " ", false, false, true);
		line = StringUtility.ReplaceAll(line, " NEAR ", " ", false, false, true);
	}
	
	/// <summary>
	/// For each entry of _g550 that sits as a word right after startIdx, removes its first text
	/// occurrence from startIdx + 1 on. An entry that is also the last word of the line is kept.
	/// Only the word's own length is removed, so the space after it remains.
	/// </summary>
	public static void RemoveAccessSpecifiers(ref string line, int startIdx)
	{
		foreach (string item in _g550)
		{
			if (StringUtility.HasWordAt(line, startIdx + 1, item, true, true, true))
			{
				if (!StringUtility.EndsWithWord(line, -1, item, true, true, true))
				{
					int access = TextHelper.IndexOfText(line, item, startIdx + 1);
					line = line.Remove(access, item.Length);
				}
			}
		}
	}
	
	/// <summary>
	/// Searches the lines after startLine for the first definition of className::memberName that
	/// begins with typeName, optionally followed by typeSuffix. It returns the text after the
	/// member name as the initializer, for example " = 5", and removes that declarator from the
	/// line. If no line matches, initializer stays "" and lines is unchanged.
	/// </summary>
	static void ExtractStaticMemberInitializer(List<string> lines, int startLine, string className, string memberName, string typeName, string typeSuffix, out string initializer)
	{
		initializer = "";
		string staticMember = className + "::" + memberName;
		for (int i = startLine + 1; i < lines.Count; ++i)
		{
			string s = lines[i].Trim();
			// Lines that start with a line comment are skipped, and trailing comments are split
			// off before matching.
			if (StringUtility.HasWordAt(s, 0, CommentHelper.LineCommentMarker, true, true, true))
			{
				continue;
			}
			CommentHelper.SplitOffComment(ref s, out _);
			// const and inline are dropped so that "const int A::n = 1;" still starts with the
			// bare type name.
			s = StringUtility.ReplaceWord(s, "const " + typeName, typeName, false, true);
			s = StringUtility.ReplaceWord(s, typeName + " const", typeName, false, true);
			s = StringUtility.ReplaceWord(s, "inline ", "", false, true);
			if (StringUtility.HasWordAt(s, 0, typeName, false, false, true))
			{
				// idx marks the end of the type and optional suffix, which is where the declarator
				// list begins.
				int idx = TextHelper.IndexOfText(s, typeName) + typeName.Length;
				if (typeSuffix.Length > 0 && StringUtility.HasWordAt(s, idx, typeSuffix, true, true, true))
				{
					idx = TextHelper.IndexOfText(s, typeSuffix, idx) + typeSuffix.Length;
				}
				if (StringUtility.IndexOfWord(s, staticMember, 0, true) > -1)
				{
					string remainder = s.Substring(idx).TrimEnd(';', ' ');
					// Splitting on top-level commas lets one line hold several declarators, such
					// as "int A::n = 1, B::m = 2". Only the matching one is extracted.
					string[] remainderSplit = StringUtility.SplitTopLevel(remainder, ',', false);
					for (int j = 0; j < remainderSplit.Length; ++j)
					{
						string temp = remainderSplit[j].Trim();
						if (StringUtility.HasWordAt(temp, 0, staticMember, false, false, true))
						{
							if (temp.Length >= staticMember.Length)
							{
								if (temp.Length > staticMember.Length)
								{
									int staticMemberLength = staticMember.Length;
									char ch = StringUtility.NextNonSpaceChar(temp, staticMemberLength);
									// For an array member, the initializer is whatever follows the
									// closing ']' when an '=' comes next. For example, "A::t[3] =
									// {1,2,3}" gives " = {1,2,3}".
									if (ch == '[')
									{
										int bracketStart = temp.IndexOf('[', staticMemberLength);
										int bracketEnd = BracketHelper.FindClosingBracket(temp, bracketStart);
										if (bracketEnd > -1 && StringUtility.NextNonSpaceChar(temp, bracketEnd + 1) == '=')
										{
											initializer = temp.Substring(bracketEnd + 1);
										}
									}
									else if (ch == '=')
									{
										initializer = temp.Substring(staticMemberLength);
									}
									else if (ch == '(')
									{
										int parenStart = temp.IndexOf('(', staticMemberLength);
										string parenthesesValue = BracketHelper.GetParenthesesContent(temp, parenStart);
										if (parenthesesValue.Length > 0)
										{
											if (StringUtility.SplitTopLevel(parenthesesValue, ',', false).Length == 1 && TypeParser.IsSimpleType(typeName))
											{
												initializer = " = " + parenthesesValue;
											}
											else
											{
												initializer = " = " + TargetKeywords.New + " " + typeName + "(" + parenthesesValue + ")";
											}
										}
									}
								}
								// Rebuilds the declarator list without the extracted entry, joined
								// by "," with each part trimmed. A member with no initializer text
								// is still removed.
								string newRemainder = "";
								bool first = true;
								for (int k = 0; k < remainderSplit.Length; ++k)
								{
									if (k != j)
									{
										if (first)
										{
											first = false;
										}
										else
										{
											newRemainder += ",";
										}
										newRemainder += remainderSplit[k].Trim();
									}
								}
								s = StringUtility.ReplaceRange(s, idx, remainder.Length, " " + newRemainder);
							}
							// If only the type, the suffix and ";" are left once whitespace is
							// ignored, the whole line is deleted. Otherwise the rewritten line
							// replaces the original. Either way the search stops after the first
							// match.
							if (TextHelper.RemoveWhitespace(s) == TextHelper.RemoveWhitespace(typeName) + typeSuffix + ";")
							{
								lines.RemoveAt(i);
								return;
							}
							lines[i] = s;
							return;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// If the last non-space character before idx is '&gt;' and is not part of "&lt;=&gt;", the
	/// angle-bracket group ending there is removed and noted. For example, "foo&lt;int&gt;(" with
	/// idx at '(' becomes "foo(". Returns false and leaves the line as it was when no opening
	/// '&lt;' is found.
	/// </summary>
	public static bool RemoveTemplateSpecialization(ref string line, int idx)
	{
		if (StringUtility.PreviousNonSpaceChar(line, idx - 1) == '>' && !StringUtility.EndsWithWord(line, idx - 1, "<=>", true, true, true))
		{
			int lastRightAngleIdx = line.LastIndexOf('>', idx);
			int leftAngleIdx = BracketHelper.FindOpeningAngle(line, lastRightAngleIdx);
			if (leftAngleIdx > -1)
			{
				line = line.Remove(leftAngleIdx, 1 + lastRightAngleIdx - leftAngleIdx);
				ConversionNotes.Add(NoteKind.CPlusTemplateSpecializationIsRemoved);
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The static keyword is removed only when const also appears on the line. The return value
	/// tells the caller whether the line changed.
	/// </summary>
	public static bool RemoveStaticFromConstant(ref string line)
	{
		if (StringUtility.IndexOfWord(line, Keywords.Static, 0, true) > -1 && StringUtility.IndexOfWord(line, Keywords.Const, 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, Keywords.Static + " ", "", false, true);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Handles "const name = value", which has no type, by inserting the default integer type after
	/// const. For example, "const x = 5;" becomes "const int x = 5;", or "const Integer x = 5;" for
	/// VB. "const int x = 5" does not match, because the word after const is followed by a name and
	/// not by '='.
	/// </summary>
	static void AddImplicitIntType(ref string line)
	{
		if (StringUtility.HasWordAt(line, 0, Keywords.Const, true, false, true))
		{
			string suffix = CharUtility.WordAt(line.TrimStart().Substring(Keywords.Const.Length), 0);
			if (TextHelper.StartsWithText(TextHelper.RemoveWhitespace(line), Keywords.Const + suffix + "="))
			{
				int idx = TextHelper.IndexOfText(line, Keywords.Const);
				if (App.TargetIsVB)
				{
					line = line.Insert(idx + Keywords.Const.Length, " Integer");
				}
				else
				{
					line = line.Insert(idx + Keywords.Const.Length, " int");
				}
			}
		}
	}
	
	public static void RemoveFunctionModifiers(ref string line)
	{
		// Only one of inline and forceinline is removed per call, because of the else-if.
		if (StringUtility.IndexOfWord(line, "inline ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "inline ", "", false, true);
		}
		else if (StringUtility.IndexOfWord(line, "forceinline ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "forceinline ", "", false, true);
		}

		// Each of the following calling-convention and export words is removed when found, and
		// each removal adds its own note.
		if (StringUtility.IndexOfWord(line, "CALLBACK ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "CALLBACK ", "", false, true);
			ConversionNotes.Add(NoteKind.CallbackNotAvailable);
		}
		if (StringUtility.IndexOfWord(line, "WINAPI ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "WINAPI ", "", false, true);
			ConversionNotes.Add(NoteKind.WINAPINotAvailable);
		}
		if (StringUtility.IndexOfWord(line, "APIENTRY ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "APIENTRY ", "", false, true);
			ConversionNotes.Add(NoteKind.APIENTRYNotAvailable);
		}
		if (StringUtility.IndexOfWord(line, "EXPORT ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "EXPORT ", "", false, true);
			ConversionNotes.Add(NoteKind.EXPORTNotAvailable);
		}
		if (StringUtility.IndexOfWord(line, "EXAPI ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "EXAPI ", "", false, true);
			ConversionNotes.Add(NoteKind.EXAPINotAvailable);
		}
		if (StringUtility.IndexOfWord(line, "_fastcall ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "_fastcall ", "", false, true);
			ConversionNotes.Add(NoteKind.FastcallNotAvailable);
		}
		if (StringUtility.IndexOfWord(line, "__fastcall ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "__fastcall ", "", false, true);
			ConversionNotes.Add(NoteKind.FastcallNotAvailable);
		}
		if (StringUtility.IndexOfWord(line, "_saveregs ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "_saveregs ", "", false, true);
			ConversionNotes.Add(NoteKind.SaveregsNotAvailable);
		}
		if (StringUtility.IndexOfWord(line, "__stdcall ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "__stdcall ", "", false, true);
			ConversionNotes.Add(NoteKind.StdcallNotAvailable);
		}
		if (StringUtility.IndexOfWord(line, "__checkReturn ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "__checkReturn ", "", false, true);
			ConversionNotes.Add(NoteKind.CheckReturnNotAvailable);
		}
		if (StringUtility.IndexOfWord(line, "__cdecl ", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "__cdecl ", "", false, true);
			ConversionNotes.Add(NoteKind.CDeclNotAvailable);
		}

		// interrupt and far are only noted here and stay in the line.
		if (StringUtility.IndexOfWord(line, "interrupt ", 0, true) > -1)
		{
			ConversionNotes.Add(NoteKind.InterruptModifer);
		}

		if (StringUtility.IndexOfWord(line, "far ", 0, true) > -1)
		{
			ConversionNotes.Add(NoteKind.FarModifier);
		}
	}
	
	/// <summary>
	/// inline is removed silently, and constinit is removed with a note whatever addNotes is. A
	/// trailing mutable after ')' is dropped by cutting the line just after its last ')'.
	/// </summary>
	public static void RemoveDeclarationModifiers(ref string line, bool addNotes)
	{
		line = StringUtility.ReplaceWord(line, "inline ", "", false, true);

		int constinitIdx = StringUtility.IndexOfWord(line, "constinit ", 0, true);
		if (constinitIdx > -1)
		{
			line = line.Remove(constinitIdx, "constinit ".Length);
			ConversionNotes.Add(NoteKind.ConstInitField);
		}
		if (TextHelper.EndsWithText(TextHelper.RemoveWhitespace(line), ")mutable"))
		{
			int idx = line.LastIndexOf(')') + 1;
			line = line.Substring(0, idx).TrimEnd();
		}

		// The detection checks the bare words, but the removal matches only the words followed by
		// a space. A segment word at the end of the line is therefore noted but kept.
		if (StringUtility.IndexOfWord(line, "_cs", 0, true) > -1 || StringUtility.IndexOfWord(line, "_ds", 0, true) > -1 || StringUtility.IndexOfWord(line, "_es", 0, true) > -1 || StringUtility.IndexOfWord(line, "_ss", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "_cs ", "", false, true);
			line = StringUtility.ReplaceWord(line, "_ds ", "", false, true);
			line = StringUtility.ReplaceWord(line, "_es ", "", false, true);
			line = StringUtility.ReplaceWord(line, "_ss ", "", false, true);
			if (addNotes)
			{
				ConversionNotes.Add(NoteKind.SegmentRegisterKeywordsNotSupported);
			}
		}
	}
	
	/// <summary>
	/// auto is removed only when the word after it is not followed by '=' or '('. For example,
	/// "auto int x;" becomes "int x;", while "auto x = 1;" keeps auto because its type comes from
	/// the initializer. When keepAuto is set, auto is never touched.
	/// </summary>
	public static void RemoveStorageClassModifiers(ref string line, bool addNotes, bool keepAuto)
	{
		if (!keepAuto && StringUtility.IndexOfWord(line, Keywords.Auto, 0, true) > -1)
		{
			int idx = TextHelper.IndexOfText(line, Keywords.Auto) + Keywords.Auto.Length;
			string temp = line.Substring(idx).TrimStart(' ', '*', '&');
			string word = CharUtility.WordAt(temp, 0);
			int endIdx = TextHelper.IndexOfText(temp, word) + word.Length;
			char ch = StringUtility.NextNonSpaceChar(temp, endIdx);
			if (ch != '=' && ch != '(')
			{
				line = StringUtility.ReplaceWord(line, Keywords.Auto + " ", "", false, true);
				if (addNotes)
				{
					ConversionNotes.Add(NoteKind.AutoVariables);
				}
			}
		}

		// huge and register are detected as bare words but removed only when a space follows them.
		// Their notes depend on addNotes.
		if (StringUtility.IndexOfWord(line, "huge", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "huge ", "", false, true);
			if (addNotes)
			{
				ConversionNotes.Add(NoteKind.HugeVariables);
			}
		}

		if (StringUtility.IndexOfWord(line, "register", 0, true) > -1)
		{
			line = StringUtility.ReplaceWord(line, "register ", "", false, true);
			if (addNotes)
			{
				ConversionNotes.Add(NoteKind.RegisterVariables);
			}
		}
	}
	
	/// <summary>
	/// For VB, every "=0" and "= 0" is removed wherever it occurs. For other targets, they are
	/// removed only just before ";", and the resulting " ;" is collapsed. For example, "virtual
	/// void f() = 0;" becomes "virtual void f();".
	/// </summary>
	public static void RemovePureVirtualMarker(ref string line)
	{
		if (App.TargetIsVB)
		{
			line = StringUtility.ReplaceAll(line, "=0", "", false, false, true);
			line = StringUtility.ReplaceAll(line, "= 0", "", false, false, true);
		}
		else
		{
			line = StringUtility.ReplaceAll(line, "=0;", ";", false, false, true);
			line = StringUtility.ReplaceAll(line, "= 0;", ";", false, false, true);

			line = StringUtility.ReplaceAll(line, " ;", ";", false, false, true);
		}
	}
}
