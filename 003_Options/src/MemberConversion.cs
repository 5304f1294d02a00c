/*
 * Rewrites single lines of source text while converting code between languages. IsTypeUsage
 * decides whether an identifier at a given position names a type. The other methods turn
 * properties into getter and setter calls, indexers into methods and back, free functions into
 * methods, casts or constructed objects, and setter calls into assignments. Each rewrite edits the
 * line in place through a ref string, so any index found before an edit is stale afterwards; the
 * scanning loops restart their search just past the last hit and stop early when
 * App.CancelRequested is set. Assignments are handled in a fixed order: TryGetAssignment or
 * TryGetIndexerAssignment finds the operator and value, then ConvertAssignmentToSetter builds the
 * setter call.
 */
using System;

static class MemberConversion
{
	/// <summary>
	/// Sentinel qualifier for ReplacePropertyWithAccessors: it means match ".member" after any
	/// expression, except where that expression is a known type or the qualified name is a static
	/// member.
	/// </summary>
	public const string AnyQualifier = "<any>";
	public static bool IsSpecialTypeContext(string text, int position, int endPosition)
	{
		return false;
	}
	/// <summary>
	/// Decides from the surrounding line whether name at position is a type reference. It applies
	/// ordered tests: keywords just before the name (new, as, is, instanceof), then the next
	/// non-space character after it, then code model lookups, then the word or character before it.
	/// The first decisive test returns, and a name nothing rules out counts as a type. Example: in
	/// "x = new Foo()" with Foo at 8, the prefix "x = new " ends with "new " and the result is
	/// true.
	/// </summary>
	public static bool IsTypeUsage(string text, int position, string name, bool strict = false)
	{
		int end = position + name.Length;
		if (App.IsVBSource && IsSpecialTypeContext(text, position, end))
		{
			return true;
		}
		// Prefix holds everything before the name; several later tests check only how it ends.
		string prefix = text.Substring(0, position);
		if (CodeText.EndsWithAt(prefix, -1, LanguageKeywords.NewKeyword + " ", false, false, true))
		{
			return true;
		}
		// For C++, a name that stands alone at the start of the line and equals the current type's
		// name is taken as that type. With no current type, a name followed by "::" is taken as a
		// scope qualifier.
		if (App.IsCppContext)
		{
			string currentTypeName = CodeModelBase.Current.GetCurrentTypeName();
			if (prefix.Trim().Length == 0)
			{
				if (currentTypeName == name)
				{
					return true;
				}
			}
			else if (currentTypeName.Length == 0 && CodeText.StartsWithAt(text, end, "::", false, true, true))
			{
				return true;
			}
		}
		if (position > 0)
		{
			if (App.IsCSharpSource)
			{
				if (CodeText.EndsWithAt(text, position - 1, "as", true, false, true))
				{
					return true;
				}
				if (CodeText.EndsWithAt(text, position - 1, "is", true, false, true))
				{
					return true;
				}
				// A name right after += or -= is treated as a value being added or removed. A
				// following dot, as in "x += Foo.Bar", lets the tests go on, because Foo may then
				// be a type qualifier.
				if ((CodeText.EndsWithAt(text, position - 1, "+=", true, false, true) || CodeText.EndsWithAt(text, position - 1, "-=", true, false, true)) && (end >= text.Length || text[end] != '.'))
				{
					return false;
				}
			}
			else if (App.IsJavaSource && CodeText.EndsWithAt(text, position - 1, "instanceof", true, false, true))
			{
				return true;
			}
		}
		// nextChar stays '\0' when the name runs to the end of the text, so the later '.' member
		// test cannot match.
		char nextChar = default(char);
		if (end < text.Length)
		{
			nextChar = CodeText.NextNonSpaceChar(text, end);
			// An arithmetic or bitwise operator after the name makes it an operand. A logical "||"
			// is let through, since it cannot follow a type anyway.
			if (nextChar == '-')
			{
				return false;
			}
			if (nextChar == '+' || nextChar == '/' || (nextChar == '|' && !CodeText.StartsWithAt(text, end, "||", true, true, true)))
			{
				return false;
			}
			// In C++, "Foo* p" and "Foo& r" are declarations, so '*' or a single '&' only rules
			// out a type in other languages.
			if (nextChar == '*' || (nextChar == '&' && !CodeText.StartsWithAt(text, end, "&&", true, true, true)))
			{
				if (!App.IsCppSource)
				{
					return false;
				}
			}
			else if (nextChar == ',')
			{
				if (!Brackets.IsInsideBrackets(text, position, BracketType.Angle))
				{
					if (App.IsJavaSource)
					{
						if (CodeText.IndexOfWord(text, Keywords.ImplementsKeyword, 0, true) > -1 && (CodeText.IndexOfWord(text, Keywords.ClassKeyword, 0, true) > -1 || CodeText.IndexOfWord(text, Keywords.InterfaceKeyword, 0, true) > -1))
						{
							return true;
						}
					}
					else if (App.IsCSharpSource)
					{
						if (text.IndexOf(':') > -1 && (CodeText.IndexOfWord(text, Keywords.ClassKeyword, 0, true) > -1 || CodeText.IndexOfWord(text, Keywords.StructKeyword, 0, true) > -1 || CodeText.IndexOfWord(text, Keywords.InterfaceKeyword, 0, true) > -1))
						{
							return true;
						}
					}
					else if (App.IsVBTarget)
					{
						if (CodeText.IndexOfWord(text, "Inherits", 0, true) > -1 || CodeText.IndexOfWord(text, "Implements", 0, true) > -1)
						{
							return true;
						}
					}
					return false;
				}
			}
			else
			{
				// With ')' next, the name is a type only as a cast target or as the argument of
				// sizeof, typeof, default or nameof. Any other closing paren makes it an
				// expression.
				if (nextChar == ')')
				{
					if (CastDetection.IsCastType(text, name, position))
					{
						return true;
					}
					// Because nextChar is ')', this IndexOf finds the paren right after the name,
					// and FindOpeningBracket pairs it with its '('. openParen must be above zero
					// so that a keyword can sit before it.
					int closeParen = text.IndexOf(')', end);
					int openParen = Brackets.FindOpeningBracket(text, closeParen);
					if (openParen > 0)
					{
						if (App.IsCppSource || App.IsCSharpSource)
						{
							if (CodeText.EndsWithAt(text, openParen - 1, "sizeof", true, false, true))
							{
								return true;
							}
						}
						if (App.IsCSharpSource)
						{
							if (CodeText.EndsWithAt(text, openParen - 1, "typeof", true, false, true))
							{
								return true;
							}
							if (CodeText.EndsWithAt(text, openParen - 1, Keywords.DefaultKeyword, true, false, true))
							{
								return true;
							}
							// nameof counts only when the parentheses hold exactly this name, so
							// "nameof(Foo)" qualifies.
							if (Brackets.GetTextBetween(text, openParen, closeParen).Trim() == name && CodeText.EndsWithAt(text, openParen - 1, Keywords.NameofKeyword, true, false, true))
							{
								return true;
							}
						}
					}
					return false;
				}
				else if (nextChar == '(')
				{
					if (App.IsCppSource)
					{
						if (StringUtility.EndsWithString(prefix, "std::function<"))
						{
							return true;
						}
						if (!CodeText.EndsWithAt(prefix, -1, LanguageKeywords.NewKeyword + " ", false, false, true) && (position <= 0 || CodeText.PreviousNonSpaceChar(text, position - 1) != '='))
						{
							// The three branches differ only in the spelling of return and throw
							// they accept, which the App casing flags select.
							if (App.UsesVBKeywordCasing)
							{
								if (!CodeText.EndsWithAt(prefix, -1, "Return ", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "Return (", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "Return(", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "Throw ", false, false, false) && !CodeText.EndsWithAt(prefix, -1, "Throw (", false, false, false) && !CodeText.EndsWithAt(prefix, -1, "Throw(", false, false, false))
								{
									return false;
								}
							}
							else if (App.UsesVBThrowCasing)
							{
								if (!CodeText.EndsWithAt(prefix, -1, "return ", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "return (", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "return(", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "Throw ", false, false, false) && !CodeText.EndsWithAt(prefix, -1, "Throw (", false, false, false) && !CodeText.EndsWithAt(prefix, -1, "Throw(", false, false, false))
								{
									return false;
								}
							}
							else if (!CodeText.EndsWithAt(prefix, -1, "return ", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "return (", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "return(", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "throw ", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "throw (", false, false, true) && !CodeText.EndsWithAt(prefix, -1, "throw(", false, false, true))
							{
								return false;
							}
						}
					}
					else if (!CodeText.EndsWithAt(prefix, -1, LanguageKeywords.NewKeyword + " ", false, false, true))
					{
						return false;
					}
				}
				else if (nextChar == '<')
				{
					int openAngle = text.IndexOf('<', end);
					int closeAngle = Brackets.FindClosingAngle(text, openAngle);
					if (closeAngle > -1 && closeAngle + 1 < text.Length && CodeText.NextNonSpaceChar(text, closeAngle + 1) == '(' && !CodeText.EndsWithAt(prefix, -1, LanguageKeywords.NewKeyword + " ", false, false, true))
					{
						return false;
					}
				}
				else if (nextChar == '>')
				{
					if (CodeText.PreviousNonSpaceChar(text, position - 1) == '<')
					{
						return true;
					}
				}
				else if (nextChar == '=')
				{
					if (App.IsVBSource)
					{
						if (position > 0 && !CodeText.EndsWithAt(prefix, -1, " As ", false, false, true))
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
				else
				{
					if (nextChar == '!')
					{
						return false;
					}
					else if (nextChar == '[' && position > 0 && !CodeText.EndsWithAt(prefix, prefix.Length - 1, LanguageKeywords.NewKeyword, true, true, true))
					{
						char charBefore = CodeText.PreviousNonSpaceChar(text, position - 1);
						switch (charBefore)
						{
							case '\0':
							case '<':
								break;
							default:
								if (charBefore != ',' && charBefore != '(' && charBefore != '.' && !IdentifierHelper.IsIdentifierLetter(charBefore) && !char.IsDigit(charBefore) && charBefore != '_')
								{
									return false;
								}
								break;
						}
					}
				}
			}
			// In VB, "name As Type" declares name as a variable.
			if (App.IsVBSource && CodeText.StartsWithAt(text, end, " As ", false, false, true))
			{
				return false;
			}
		}
		// Only simple names without a dot are checked against the code model.
		if (name.IndexOf('.') == -1)
		{
			TypeInfo typeInfo = default(TypeInfo);
			string memberName = null;
			// "Foo.Bar" counts as a type use when Foo is a known type with a member Bar. This
			// check runs before the variable lookup, so a known type's member access wins.
			if (nextChar == '.')
			{
				memberName = IdentifierHelper.GetIdentifierAt(text, end + 1);
				if (memberName.Length > 0 && CodeModel.Current.TryGetType(name, out typeInfo) && typeInfo.HasMember(memberName))
				{
					return true;
				}
			}
			if (CodeModel.Current.IsVariable(name))
			{
				return false;
			}
			TypeAliasInfo aliasInfo = default(TypeAliasInfo);
			// A type alias counts as a type only when the alias or its target name follows again,
			// or when a non-keyword identifier follows as a declared name. At the end of the text,
			// or before anything else, the result is false.
			if (CodeModel.Current.TryGetTypeAlias(name, out aliasInfo))
			{
				if (end < text.Length)
				{
					// TrimStart with an empty array trims leading white space.
					string rest = text.Substring(end).TrimStart(new char[]{});
					if (CodeText.StartsWithAt(rest, 0, name, false, false, true) || (aliasInfo.AliasName.Length > 0 && CodeText.StartsWithAt(rest, 0, aliasInfo.AliasName, false, false, true)))
					{
						return true;
					}
					if (IdentifierHelper.IsIdentifierStart(nextChar) && !LanguageKeywords.IsKeyword(IdentifierHelper.GetWordAt(text, end)))
					{
						return true;
					}
				}
				return false;
			}
		}
		if (position > 0)
		{
			char precedingChar = CodeText.PreviousNonSpaceChar(text, position - 1);
			if (App.IsCppSource)
			{
				// In C++, "*x" or "&x" dereferences or takes an address, so the name is an
				// operand. "&&" is excluded from this test.
				if (precedingChar == '*')
				{
					return false;
				}
				else if (precedingChar == '&' && !CodeText.EndsWithAt(text, position - 1, "&&", true, true, true))
				{
					return false;
				}
			}
			// When the generic argument list just before the name is attached to this same name,
			// the result is false.
			if (precedingChar == '>')
			{
				int closingAngle = text.LastIndexOf('>', position - 1);
				int openingAngle = Brackets.FindOpeningAngle(text, closingAngle);
				if (openingAngle > -1 && name.Length > 0 && CodeText.EndsWithAt(text, openingAngle - 1, name, true, true, true))
				{
					return false;
				}
			}
			else if (precedingChar == '(')
			{
				if (App.SupportsDefaultExpressions && CodeText.EndsWithAt(prefix, -1, "default(", false, false, true))
				{
					return true;
				}
				else if (App.IsCSharpSource && CodeText.EndsWithAt(prefix, -1, "foreach (", false, false, true))
				{
					return true;
				}
				else if (App.IsJavaSource || App.IsCppSource)
				{
					CodeText.EndsWithAt(prefix, -1, "for (", false, false, true);
					return true;
				}
			}
			else if (precedingChar == ']')
			{
				return false;
			}
			else if (IdentifierHelper.IsIdentifierChar(precedingChar))
			{
				string word = IdentifierHelper.GetWordEndingAt(text, position - 1);
				if (word.Length == 0)
				{
					return true;
				}
				else if (word == "class" || word == "struct" || word == "interface" || word == "enum" || word == "delegate")
				{
					return true;
				}
				if (App.IsVBSource)
				{
					switch (word)
					{
						case "Class":
						case "Structure":
						case "Interface":
						case "Enum":
						case "Delegate":
							return true;
						case "Public":
						case "Private":
						case "Friend":
						case "Protected":
						case "Shadows":
							return false;
						default:
							break;
					}
				}
				// Modifiers and other keywords leave the name as a type, as in "static Foo x",
				// unless the keyword starts a statement and is followed by an expression.
				if (LanguageKeywords.IsTypeModifier(word))
				{
					if (ReservedWords.IsStatementKeyword(word))
					{
						return false;
					}
					return true;
				}
				else if (LanguageKeywords.IsKeyword(word))
				{
					if (ReservedWords.IsStatementKeyword(word))
					{
						return false;
					}
					return true;
				}
				// A plain identifier before the name, such as Foo in "Foo x", makes the name the
				// declared variable.
				return false;
			}
		}
		// Nothing ruled the name out, for example a bare name at the start of the line.
		return true;
	}
	/// <summary>
	/// Position must point at the dot. Only the member name after the dot is replaced, so "a.Count"
	/// with position 1 and the replacement Length becomes "a.Length".
	/// </summary>
	public static bool ReplaceMemberName(ref string text, int position, string memberName, string replacement)
	{
		if (position < text.Length && CodeText.StartsWithAt(text, position, "." + memberName, false, false, true))
		{
			text = CodeText.ReplaceAt(text, position + 1, memberName.Length, replacement);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Renames ".method(" at position only when the argument count matches. Empty parentheses match
	/// only a count of zero; otherwise the arguments are split on commas outside nested brackets.
	/// For example, ".Substring(a, f(b, c))" counts 2.
	/// </summary>
	public static bool ReplaceMethodName(ref string text, int position, string methodName, string replacement, int argumentCount)
	{
		if (text.IndexOf('(') > -1 && position < text.Length && CodeText.StartsWithAt(text, position, "." + methodName + "(", false, false, true))
		{
			int openParen = text.IndexOf('(', position);
			string arguments = Brackets.GetBracketContents(text, openParen);
			if (arguments.Length == 0 && argumentCount > 0)
			{
				return false;
			}
			if (arguments.Length > 0 && argumentCount == 0)
			{
				return false;
			}
			if ((arguments.Length == 0 && argumentCount == 0) || (arguments.Length > 0 && CodeText.SplitOutsideBrackets(arguments, ',', false).Length == argumentCount))
			{
				text = CodeText.ReplaceAt(text, position + 1, methodName.Length, replacement);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Turns "obj[i]" (or "obj(i)" in case-insensitive languages) at position into a getter call,
	/// or into a setter call when the element is assigned. Example: "list[i] = v;" with setter Set
	/// becomes "list.Set(i) = v;", and ConvertAssignmentToSetter then makes it "list.Set(i, v);".
	/// </summary>
	public static bool ReplaceIndexerWithMethod(ref string text, int position, int argumentCount, string getterName, string setterName)
	{
		int openBracket = -1;
		if (App.IsCaseInsensitive)
		{
			if (position < text.Length && CodeText.NextNonSpaceChar(text, position) == '(')
			{
				openBracket = text.IndexOf('(', position);
				// A single space before the bracket is removed so that the inserted ".name" joins
				// the object directly; openBracket moves back with it.
				if (openBracket != position && text[openBracket - 1] == ' ')
				{
					text = text.Remove(openBracket - 1, 1);
					openBracket--;
				}
			}
			else
			{
				return false;
			}
		}
		else if (position < text.Length && CodeText.NextNonSpaceChar(text, position) == '[')
		{
			openBracket = text.IndexOf('[', position);
			if (openBracket != position && text[openBracket - 1] == ' ')
			{
				text = text.Remove(openBracket - 1, 1);
				openBracket--;
			}
		}
		else
		{
			return false;
		}
		int closeBracket = Brackets.FindClosingBracket(text, openBracket);
		if (closeBracket == -1)
		{
			return false;
		}
		string arguments = Brackets.GetBracketContents(text, openBracket, closeBracket);
		// The rewrite happens only when there are arguments and their top-level count matches
		// argumentCount.
		if (arguments.Length > 0 && argumentCount == CodeText.SplitOutsideBrackets(arguments, ',', false).Length)
		{
			string assignedValue = null, assignmentOperator = null;
			// The assignment is read before the brackets change, because it searches from the
			// matching closing bracket.
			bool isAssignment = TryGetIndexerAssignment(text, openBracket, out assignedValue, out assignmentOperator);
			// Both brackets are swapped before the name is inserted. Each swap keeps the length,
			// so closeBracket stays valid; inserting first would shift it.
			text = CodeText.ReplaceAt(text, openBracket, 1, "(");
			text = CodeText.ReplaceAt(text, closeBracket, 1, ")");
			if (isAssignment)
			{
				text = text.Insert(openBracket, "." + setterName);
				// Position openBracket + 1 skips the inserted dot, so the setter name itself is
				// treated as the member being assigned.
				ConvertAssignmentToSetter(ref text, setterName, openBracket + 1, assignmentOperator, assignedValue, setterName);
			}
			else
			{
				text = text.Insert(openBracket, "." + getterName);
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// At position, ".member" not already followed by '(' is replaced, together with everything
	/// from startPosition, by "method(argument)". Example: "s.Length" with startPosition 0,
	/// position 1, method len and argument s gives "len(s)". startPosition then moves to 4, just
	/// inside the new parenthesis.
	/// </summary>
	public static void ReplaceMemberWithMethodCall(ref string text, string argument, string memberName, string methodName, ref int startPosition, ref int position)
	{
		if (position >= text.Length)
		{
			return;
		}
		if (CodeText.StartsWithAt(text, position, "." + memberName, false, true, true))
		{
			int end = position + 1 + memberName.Length;
			if (end < text.Length && CodeText.NextNonSpaceChar(text, end) == '(')
			{
				return;
			}
			text = CodeText.ReplaceAt(text, startPosition, end - startPosition, methodName + "(" + argument + ")");
			startPosition = startPosition + (methodName.Length + 1);
		}
	}
	/// <summary>
	/// Scans the whole line for the property and rewrites each use. An assignment becomes a setter
	/// call when a setter name is given. A read becomes "getter()" unless a call already follows.
	/// The search text depends on qualifier: ".member" for AnyQualifier, the bare name for an empty
	/// qualifier, or "qualifier.member".
	/// </summary>
	public static void ReplacePropertyWithAccessors(ref string text, string qualifier, string memberName, string setterName, string getterName, bool caseSensitive)
	{
		string searchText = null;
		if (qualifier == AnyQualifier)
		{
			searchText = "." + memberName;
		}
		else if (qualifier.Length == 0)
		{
			searchText = memberName;
		}
		else
		{
			searchText = qualifier + "." + memberName;
		}
		int found = -1;
		while ((found = CodeText.IndexOfText(text, searchText, found + 1, false, caseSensitive)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}
			int memberPosition;
			if (qualifier == AnyQualifier)
			{
				// Occurrences whose dot follows a space are skipped.
				if (found > 0 && text[found - 1] == ' ')
				{
					continue;
				}
				string qualifierName = ExpressionParser.GetQualifierAt(text, found + 1);
				if (qualifierName.Length > 0 && (CodeModel.Current.IsType(qualifierName) || CodeModel.Current.IsStaticMember(qualifierName + "." + memberName)))
				{
					continue;
				}
				memberPosition = found + 1;
			}
			else if (qualifier.Length > 0)
			{
				memberPosition = found + qualifier.Length + 1;
			}
			else
			{
				// A bare name preceded by an identifier character is part of a longer word. This
				// also stops a later pass from matching the name inside an inserted "GetName".
				if (IdentifierHelper.IsPrecededByIdentifier(text, found))
				{
					continue;
				}
				memberPosition = found;
			}
			string value = null;
			string assignmentOperator = null;
			if (TryGetAssignment(text, memberName, memberPosition, out value, out assignmentOperator))
			{
				if (setterName.Length > 0)
				{
					// The trailing semicolon is stripped here and put back afterwards, so the
					// value and the rebuilt call do not carry it. Example: "Name = x;" becomes
					// "SetName(x);".
					bool hadSemicolon;
					if (StringUtility.EndsWithChar(text, ';'))
					{
						text = text.TrimEnd(new char[]{';'});
						value = value.TrimEnd(new char[]{';'});
						hadSemicolon = true;
					}
					else
					{
						hadSemicolon = false;
					}
					ConvertAssignmentToSetter(ref text, memberName, memberPosition, assignmentOperator, value, setterName);
					if (hadSemicolon)
					{
						text = text + ";";
					}
				}
			}
			else if (getterName.Length > 0)
			{
				// Example: "y = Name;" becomes "y = GetName();". Later passes of the loop also
				// reach copies of the member inside an earlier setter argument. So "obj.Count +=
				// 2" becomes "obj.SetCount(obj.Count + 2)", then "obj.SetCount(obj.GetCount() +
				// 2)".
				int afterMember = memberPosition + memberName.Length;
				if (afterMember == text.Length || CodeText.NextNonSpaceChar(text, afterMember) != '(')
				{
					text = CodeText.ReplaceAt(text, memberPosition, memberName.Length, getterName + "()");
				}
			}
		}
	}
	/// <summary>
	/// Single-site version of ReplacePropertyWithAccessors, with the member name already known to
	/// start at position.
	/// </summary>
	public static void ReplacePropertyAtPosition(ref string text, string memberName, string setterName, string getterName, int position)
	{
		bool hasGetter = getterName.Length > 0;
		bool hasSetter = setterName.Length > 0;
		string value = null;
		string assignmentOperator = null;
		if (TryGetAssignment(text, memberName, position, out value, out assignmentOperator))
		{
			if (hasSetter)
			{
				// Assignments inside curly braces are left alone when the App flag is set, which
				// covers object initializer members.
				if (App.SkipsBraceInitializedProperties && Brackets.IsInsideBrackets(text, position, BracketType.Curly))
				{
					return;
				}
				bool hadSemicolon;
				if (StringUtility.EndsWithChar(text, ';'))
				{
					text = text.TrimEnd(new char[]{';'});
					value = value.TrimEnd(new char[]{';'});
					hadSemicolon = true;
				}
				else
				{
					hadSemicolon = false;
				}
				ConvertAssignmentToSetter(ref text, memberName, position, assignmentOperator, value, setterName);
				if (hadSemicolon)
				{
					text = text + ";";
					return;
				}
			}
		}
		else if (hasGetter)
		{
			int afterMember = position + memberName.Length;
			if (afterMember == text.Length || CodeText.NextNonSpaceChar(text, afterMember) != '(')
			{
				text = CodeText.ReplaceAt(text, position, memberName.Length, getterName + "()");
			}
		}
	}
	/// <summary>
	/// Rebuilds "member = value" at position as "setter(value)". A compound operator becomes
	/// "setter(expr op value)", where expr is the line's text before the operator. Parentheses
	/// right after the member, as in an indexed property, supply leading arguments. Example:
	/// "obj.Count += 2" becomes "obj.SetCount(obj.Count + 2)".
	/// </summary>
	public static void ConvertAssignmentToSetter(ref string text, string memberName, int position, string assignmentOperator, string value, string setterName)
	{
		bool hadSemicolon = false;
		if (StringUtility.EndsWithChar(text, ';'))
		{
			text = text.TrimEnd(new char[]{';'});
			value = value.TrimEnd(new char[]{';'});
			hadSemicolon = true;
		}
		int operatorPosition;
		int afterMember = position + memberName.Length;
		// When the member has its own argument list, the operator is searched for after the
		// matching ')', so an '=' inside the arguments is not taken.
		if (CodeText.NextNonSpaceChar(text, afterMember) == '(')
		{
			int openParen = text.IndexOf('(', afterMember);
			int closeParen = Brackets.FindClosingBracket(text, openParen);
			if (closeParen > -1)
			{
				operatorPosition = CodeText.IndexOfText(text, assignmentOperator, closeParen, false, true);
			}
			else
			{
				operatorPosition = CodeText.IndexOfText(text, assignmentOperator, afterMember, false, true);
			}
		}
		else
		{
			operatorPosition = CodeText.IndexOfText(text, assignmentOperator, afterMember, false, true);
		}
		// The text is cut at the operator. From here on it holds only the assignment target.
		text = text.Substring(0, operatorPosition).TrimEnd(new char[]{});
		string getterExpression = text;
		// When the member name starts with "set", the expression used to read the current value
		// swaps it for "get".
		if (StringUtility.StartsWithString(getterExpression.Substring(position).TrimStart(new char[]{}), "set"))
		{
			getterExpression = CodeText.ReplaceAt(getterExpression, position, "set".Length, "get");
		}
		getterExpression = getterExpression.TrimStart(new char[]{});
		string leadingArguments;
		// A trailing argument group moves into the setter call ahead of the value. "Item(i) = v"
		// becomes "SetItem(i, v)", and "Item() = v" becomes "SetItem(v)".
		if (text[text.Length - 1] == ')')
		{
			int lastParen = text.Length - 1;
			int matchingParen = Brackets.FindOpeningBracket(text, lastParen);
			string arguments = Brackets.GetBracketContents(text, matchingParen, lastParen);
			if (arguments.Length > 0)
			{
				leadingArguments = arguments + ", ";
			}
			else
			{
				leadingArguments = "";
			}
			text = text.Remove(matchingParen, 1 + lastParen - matchingParen);
		}
		else
		{
			leadingArguments = "";
		}
		string call;
		char compoundOperator = default(char);
		switch (assignmentOperator)
		{
			case "=":
				call = setterName + "(" + leadingArguments + value + ")";
				break;
			case "+=":
			case "-=":
			case "*=":
			case "/=":
			case "&=":
			case "|=":
			case "^=":
				// The first character of the compound operator is the binary operator, so "*="
				// expands to "expr * value".
				compoundOperator = assignmentOperator[0];
				call = setterName + "(" + leadingArguments + getterExpression + " " + compoundOperator + " " + value + ")";
				break;
			default:
				return;
		}
		text = CodeText.ReplaceAt(text, position, memberName.Length, call);
		if (hadSemicolon)
		{
			text = text + ";";
		}
	}
	/// <summary>
	/// Reports whether the member at position is assigned, and gives the operator and the trimmed
	/// right-hand side, which may still end in ';'. '=' is taken only when it is not "==". The
	/// compound forms never clash with it because they start with another character.
	/// </summary>
	public static bool TryGetAssignment(string text, string memberName, int position, out string value, out string assignmentOperator)
	{
		value = "";
		assignmentOperator = "";
		string expression = ExpressionParser.GetExpressionBefore(text, position + memberName.Length, ExpressionOptions.None);
		// Example: in "a.b = 1" with b at 2, the expression "a.b" gives a start of 2 - (3 - 1) =
		// 0. The text before it is empty, so the member starts the line.
		if (App.IsCaseInsensitive && text.Substring(0, position - (expression.Length - memberName.Length)).Trim().Length != 0)
		{
			return false;
		}
		string rest = text.Substring(position + memberName.Length).TrimStart(new char[]{});
		if (StringUtility.StartsWithChar(rest, '=') && !StringUtility.StartsWithString(rest, "=="))
		{
			assignmentOperator = "=";
		}
		else if (StringUtility.StartsWithString(rest, "+="))
		{
			assignmentOperator = "+=";
		}
		else if (StringUtility.StartsWithString(rest, "-="))
		{
			assignmentOperator = "-=";
		}
		else if (StringUtility.StartsWithString(rest, "*="))
		{
			assignmentOperator = "*=";
		}
		else if (StringUtility.StartsWithString(rest, "/="))
		{
			assignmentOperator = "/=";
		}
		else if (StringUtility.StartsWithString(rest, "&="))
		{
			assignmentOperator = "&=";
		}
		else if (StringUtility.StartsWithString(rest, "|="))
		{
			assignmentOperator = "|=";
		}
		else if (StringUtility.StartsWithString(rest, "^="))
		{
			assignmentOperator = "^=";
		}
		if (assignmentOperator.Length > 0)
		{
			int operatorPosition = StringUtility.IndexOfString(text, assignmentOperator, position + memberName.Length);
			if (App.UsesBraceInitializers)
			{
				// An '=' inside curly braces still counts as an assignment but gives an empty
				// value, as for members in an initializer list.
				if (assignmentOperator == "=" && Brackets.IsInsideBrackets(text, operatorPosition, BracketType.Curly))
				{
					value = "";
				}
				else
				{
					value = text.Substring(operatorPosition + assignmentOperator.Length).Trim();
				}
			}
			else
			{
				value = text.Substring(operatorPosition + assignmentOperator.Length).Trim();
			}
			return true;
		}
		return false;
	}
	public static bool TryGetIndexerAssignment(string text, int openBracket, out string value, out string assignmentOperator)
	{
		value = "";
		assignmentOperator = "";
		int closeBracket;
		if (App.IsCaseInsensitive)
		{
			string expression = ExpressionParser.GetExpressionBefore(text, openBracket, ExpressionOptions.None);
			// In case-insensitive languages, only an indexed expression at the start of the line
			// can be an assignment target. Anywhere else, '=' is a comparison.
			if (text.Substring(0, openBracket).Trim() != expression)
			{
				return false;
			}
		}
		// The operator is looked for directly after the bracket that matches openBracket, so the
		// whole index expression is skipped first.
		closeBracket = Brackets.FindClosingBracket(text, openBracket);
		if (closeBracket > -1)
		{
			string rest = text.Substring(closeBracket + 1).TrimStart(new char[]{});
			if (StringUtility.StartsWithChar(rest, '=') && !StringUtility.StartsWithString(rest, "=="))
			{
				assignmentOperator = "=";
			}
			else if (StringUtility.StartsWithString(rest, "+="))
			{
				assignmentOperator = "+=";
			}
			else if (StringUtility.StartsWithString(rest, "-="))
			{
				assignmentOperator = "-=";
			}
			else if (StringUtility.StartsWithString(rest, "*="))
			{
				assignmentOperator = "*=";
			}
			else if (StringUtility.StartsWithString(rest, "/="))
			{
				assignmentOperator = "/=";
			}
			else if (StringUtility.StartsWithString(rest, "&="))
			{
				assignmentOperator = "&=";
			}
			else if (StringUtility.StartsWithString(rest, "|="))
			{
				assignmentOperator = "|=";
			}
			else if (StringUtility.StartsWithString(rest, "^="))
			{
				assignmentOperator = "^=";
			}
			if (assignmentOperator.Length > 0)
			{
				int operatorPosition = StringUtility.IndexOfString(text, assignmentOperator, closeBracket + 1);
				value = text.Substring(operatorPosition + assignmentOperator.Length).Trim();
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Turns a one-argument call into a method call on its argument. For example, with method
	/// ToUpper, "UCase(s)" becomes "s.ToUpper()". An argument that is not a simple expression is
	/// wrapped first, so "UCase(a + b)" becomes "(a + b).ToUpper()". Calls with zero or several
	/// arguments are left as they are.
	/// </summary>
	public static void ReplaceFunctionWithMethod(ref string text, string functionName, string methodName)
	{
		int found = -1;
		while ((found = CodeText.IndexOfWord(text, functionName, found + 1, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}
			int openParen;
			string qualifier = null;
			openParen = ExpressionParser.FindArgumentListStart(text, found, functionName, out qualifier);
			if (openParen > -1)
			{
				int closeParen = Brackets.FindClosingBracket(text, openParen);
				if (closeParen > -1)
				{
					string argument = Brackets.GetBracketContents(text, openParen, closeParen);
					if (argument.Length > 0 && CodeText.SplitOutsideBrackets(argument, ',', false).Length == 1)
					{
						if (IdentifierHelper.IsSimpleExpression(argument))
						{
							text = CodeText.ReplaceAt(text, found, 1 + closeParen - found, argument + "." + methodName + "()");
						}
						else
						{
							text = CodeText.ReplaceAt(text, found, 1 + closeParen - found, "(" + argument + ")." + methodName + "()");
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Renames calls of functionName whose argument count matches. In case-insensitive languages a
	/// call without arguments may have no parentheses, so '(' is required only when arguments are
	/// expected. An unqualified name that the code model knows as a user function makes the method
	/// return false without renaming it there.
	/// </summary>
	public static bool ReplaceFunctionName(ref string text, string functionName, string replacement, int argumentCount)
	{
		if (App.IsCaseInsensitive)
		{
			if (argumentCount > 0 && text.IndexOf('(') == -1)
			{
				return false;
			}
		}
		else if (text.IndexOf('(') == -1)
		{
			return false;
		}
		bool replaced = false;
		int found = -1;
		while ((found = CodeText.IndexOfWord(text, functionName, found + 1, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return false;
			}
			int openParen;
			string qualifier = null;
			openParen = ExpressionParser.FindArgumentListStart(text, found, functionName, out qualifier);
			if (openParen > -1)
			{
				string arguments = Brackets.GetBracketContents(text, openParen);
				if (arguments.Length == 0 && argumentCount > 0)
				{
					continue;
				}
				if (arguments.Length > 0 && argumentCount == 0)
				{
					continue;
				}
				if ((arguments.Length == 0 && argumentCount == 0) || (arguments.Length > 0 && CodeText.SplitOutsideBrackets(arguments, ',', false).Length == argumentCount))
				{
					if (functionName.IndexOf('.') == -1)
					{
						if (!App.IsCppContext || functionName.IndexOf(':') <= -1)
						{
							if (CodeModel.Current.IsUserFunction(functionName))
							{
								return false;
							}
						}
					}
					text = CodeText.ReplaceAt(text, found, functionName.Length, replacement);
					replaced = true;
				}
			}
		}
		return replaced;
	}
	/// <summary>
	/// Turns a parameterless call on an object into a free function taking that object. Example
	/// with method Count and function len: in "a.Count()" the target is "a", callEnd points at ')',
	/// and the span 0..8 becomes "len(a)". C++ targets also rewrite the "-&gt;" form.
	/// </summary>
	public static bool ReplaceMethodWithFunction(ref string text, string methodName, string functionName)
	{
		if (text.IndexOf('.') == -1)
		{
			return false;
		}
		bool replaced = false;
		int found = -1;
		while ((found = CodeText.IndexOfText(text, "." + methodName + "()", found + 1, false, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return false;
			}
			string target = ExpressionParser.GetExpressionBefore(text, found, ExpressionOptions.None).Trim();
			if (target.Length > 0)
			{
				int targetStart = StringUtility.LastIndexOfString(text, target, found);
				int callEnd = StringUtility.IndexOfString(text, "()", found) + 1;
				text = CodeText.ReplaceAt(text, targetStart, 1 + callEnd - targetStart, functionName + "(" + target.Trim() + ")");
				replaced = true;
			}
		}
		if (App.IsCppTarget)
		{
			found = -1;
			while ((found = CodeText.IndexOfText(text, "->" + methodName + "()", found + 1, false, true)) > -1)
			{
				if (App.CancelRequested)
				{
					return false;
				}
				string pointerTarget = ExpressionParser.GetExpressionBefore(text, found, ExpressionOptions.None).Trim();
				if (pointerTarget.Length > 0)
				{
					int pointerTargetStart = StringUtility.LastIndexOfString(text, pointerTarget, found);
					int pointerCallEnd = StringUtility.IndexOfString(text, "()", found) + 1;
					text = CodeText.ReplaceAt(text, pointerTargetStart, 1 + pointerCallEnd - pointerTargetStart, functionName + "(" + pointerTarget.Trim() + ")");
					replaced = true;
				}
			}
		}
		return replaced;
	}
	/// <summary>
	/// Drops the empty parentheses and renames the call, so "Now()" can become a plain name. The
	/// parentheses come after the name and are removed first, so renaming afterwards does not shift
	/// openParen.
	/// </summary>
	public static bool ReplaceParameterlessCall(ref string text, string methodName, string replacement)
	{
		bool replaced = false;
		int found = -1;
		while ((found = CodeText.IndexOfWord(text, methodName, found + 1, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return false;
			}
			int openParen;
			string qualifier = null;
			openParen = ExpressionParser.FindArgumentListStart(text, found, methodName, out qualifier);
			if (openParen > -1)
			{
				int closeParen = Brackets.FindClosingBracket(text, openParen);
				if (closeParen > -1 && Brackets.GetBracketContents(text, openParen, closeParen).Length == 0)
				{
					text = text.Remove(openParen, 1 + closeParen - openParen);
					text = CodeText.ReplaceAt(text, found, methodName.Length, replacement);
					replaced = true;
				}
			}
		}
		return replaced;
	}
	/// <summary>
	/// Turns "obj.method(x)" at position into "obj[x]", or "obj(x)" for VB targets, when there is
	/// exactly one argument. The result reports that the prefix matched, even when the text was
	/// left as it was.
	/// </summary>
	public static bool ReplaceMethodWithIndexer(ref string text, string objectName, int position, string methodName)
	{
		if (CodeText.StartsWithAt(text, position, objectName + "." + methodName + "(", false, true, true))
		{
			int openParen = text.IndexOf('(', position + objectName.Length + 1 + methodName.Length);
			int closeParen = Brackets.FindClosingBracket(text, openParen);
			if (closeParen > -1)
			{
				string arguments = Brackets.GetBracketContents(text, openParen, closeParen);
				if (arguments.Length > 0)
				{
					string[] parts = CodeText.SplitOutsideBrackets(arguments, ',', false);
					if (parts.Length == 1)
					{
						if (App.IsVBTarget)
						{
							text = CodeText.ReplaceAt(text, position, 1 + closeParen - position, objectName + "(" + parts[0].Trim() + ")");
						}
						else
						{
							text = CodeText.ReplaceAt(text, position, 1 + closeParen - position, objectName + "[" + parts[0].Trim() + "]");
						}
					}
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Turns a setter call that makes up the whole statement into an assignment. For example,
	/// "obj.setX(v);" becomes "obj.X = v;". The call must start the line and close on its last
	/// character, or on the character before it.
	/// </summary>
	public static bool ReplaceSetterWithAssignment(ref string text, string objectName, string methodName, string propertyName)
	{
		int found = CodeText.IndexOfText(text, objectName + "." + methodName + "(", 0, false, true);
		bool isQualified = default(bool);
		// With no object name and no ".method(" found, the line must begin with "method(" itself;
		// this is the unqualified form.
		if (found == -1 && objectName.Length == 0)
		{
			if (!CodeText.StartsWithAt(text, 0, methodName + "(", true, false, false))
			{
				return false;
			}
			found = CodeText.IndexOfText(text, methodName + "(", 0, false, true);
			isQualified = false;
		}
		else
		{
			if (objectName.Length > 0)
			{
				if (!CodeText.StartsWithAt(text, 0, objectName + "." + methodName + "(", true, false, false))
				{
					return false;
				}
			}
			else
			{
				// With an empty object name, the expression before the dot must start the line.
				// The dot is kept in the replacement, so "a.b.setX(v);" becomes "a.b.X = v;".
				string target = ExpressionParser.GetExpressionBefore(text, found, ExpressionOptions.None);
				if (target.Length > 0 && !CodeText.StartsWithAt(text, 0, target + "." + methodName + "(", true, false, false))
				{
					return false;
				}
			}
			isQualified = true;
		}
		if (found > -1)
		{
			int openParen;
			if (isQualified)
			{
				openParen = text.IndexOf('(', found + objectName.Length + 1 + methodName.Length);
			}
			else
			{
				openParen = text.IndexOf('(', found + methodName.Length);
			}
			int closeParen = Brackets.FindClosingBracket(text, openParen);
			if (closeParen > -1)
			{
				string argument = Brackets.GetBracketContents(text, openParen, closeParen);
				if (argument.Length > 0 && CodeText.SplitOutsideBrackets(argument, ',', false).Length == 1)
				{
					bool atStatementEnd = false;
					// VB targets may end right at ')' or one character later. Other targets need
					// exactly one character after it, normally the semicolon.
					if (App.IsVBTarget)
					{
						if (closeParen == text.Length - 1)
						{
							atStatementEnd = true;
						}
						else if (closeParen == text.Length - 2)
						{
							atStatementEnd = true;
						}
					}
					else if (closeParen == text.Length - 2)
					{
						atStatementEnd = true;
					}
					if (atStatementEnd)
					{
						if (isQualified)
						{
							text = CodeText.ReplaceAt(text, found, 1 + closeParen - found, objectName + "." + propertyName + " = " + argument);
						}
						else
						{
							text = CodeText.ReplaceAt(text, found, 1 + closeParen - found, propertyName + " = " + argument);
						}
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Turns "obj.SetItem(i, v);" into "obj[i] = v;", or "obj(i) = v" for VB targets, when the call
	/// takes exactly two arguments and ends the statement. Unlike ReplaceSetterWithAssignment, the
	/// call need not start the line. True is returned once the pattern is found.
	/// </summary>
	public static bool ReplaceSetItemWithIndexer(ref string text, string objectName, string methodName)
	{
		if (text.IndexOf('.') == -1)
		{
			return false;
		}
		int found = CodeText.IndexOfText(text, objectName + "." + methodName + "(", 0, false, true);
		if (found > -1)
		{
			int openParen = text.IndexOf('(', found + objectName.Length + 1 + methodName.Length);
			int closeParen = Brackets.FindClosingBracket(text, openParen);
			if (closeParen > -1)
			{
				string arguments = Brackets.GetBracketContents(text, openParen, closeParen);
				if (arguments.Length > 0)
				{
					string[] parts = CodeText.SplitOutsideBrackets(arguments, ',', false);
					if (parts.Length == 2)
					{
						bool atStatementEnd = false;
						if (App.IsVBTarget)
						{
							if (closeParen == text.Length - 1)
							{
								atStatementEnd = true;
							}
							else if (closeParen == text.Length - 2)
							{
								atStatementEnd = true;
							}
						}
						else if (closeParen == text.Length - 2)
						{
							atStatementEnd = true;
						}
						if (atStatementEnd)
						{
							if (App.IsVBTarget)
							{
								text = CodeText.ReplaceAt(text, found, 1 + closeParen - found, objectName + "(" + parts[0].Trim() + ") = " + parts[1].Trim());
							}
							else
							{
								text = CodeText.ReplaceAt(text, found, 1 + closeParen - found, objectName + "[" + parts[0].Trim() + "] = " + parts[1].Trim());
							}
						}
					}
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Replaces each matching call with its bare argument text, so "CStr(x)" becomes "x", when the
	/// top-level argument count equals argumentCount.
	/// </summary>
	public static void RemoveFunctionCall(ref string text, string functionName, int argumentCount, bool wholeWord)
	{
		if (text.IndexOf('(') > -1)
		{
			int found = -1;
			while ((found = CodeText.IndexOfWord(text, functionName, found + 1, wholeWord)) > -1)
			{
				if (App.CancelRequested)
				{
					return;
				}
				int afterName = found + functionName.Length;
				if (afterName < text.Length && CodeText.NextNonSpaceChar(text, afterName) == '(')
				{
					int openParen = text.IndexOf('(', found);
					int closeParen = Brackets.FindClosingBracket(text, openParen);
					if (closeParen > -1)
					{
						string arguments = Brackets.GetBracketContents(text, openParen, closeParen);
						if ((arguments.Length == 0 && argumentCount == 0) || (arguments.Length > 0 && CodeText.SplitOutsideBrackets(arguments, ',', false).Length == argumentCount))
						{
							text = CodeText.ReplaceAt(text, found, 1 + closeParen - found, arguments);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Turns calls into casts, scanning backwards from the end of the line so that each edit
	/// happens to the right of occurrences not yet visited. Example for a C# target: "CInt(x)"
	/// loses its parentheses when the argument does not need them, giving "(int)x". For C++ it
	/// becomes "static_cast&lt;int&gt;(x)".
	/// </summary>
	public static void ReplaceFunctionWithCast(ref string text, string functionName, string typeName, bool wholeWord = true)
	{
		if (text.IndexOf('(') > -1)
		{
			int found = text.Length;
			while (found > 0 && (found = CodeText.LastIndexOfWord(text, functionName, found - 1, wholeWord)) > -1)
			{
				if (App.CancelRequested)
				{
					return;
				}
				if (CodeText.NextNonSpaceChar(text, found + functionName.Length) == '(')
				{
					int openParen = text.IndexOf('(', found);
					int closeParen = Brackets.FindClosingBracket(text, openParen);
					// When a member access follows, the whole call is wrapped first, so
					// "CInt(x).ToString()" ends as "((int)(x)).ToString()". found moves past the
					// inserted '(' to keep pointing at the name.
					if (closeParen > -1 && text.Length > closeParen + 1 && text[closeParen + 1] == '.')
					{
						text = text.Insert(closeParen, ")");
						text = text.Insert(found, "(");
						found++;
					}
					else if (closeParen > -1 && (App.IsJavaTarget || App.IsCSharpTarget || App.IsVBTarget))
					{
						if (!ExpressionParser.RequiresParentheses(Brackets.GetBracketContents(text, openParen, closeParen)))
						{
							text = text.Remove(closeParen, 1);
							text = text.Remove(openParen, 1);
						}
					}
					if (App.IsCppTarget)
					{
						text = CodeText.ReplaceAt(text, found, functionName.Length, "static_cast<" + typeName + ">");
					}
					else
					{
						text = CodeText.ReplaceAt(text, found, functionName.Length, "(" + typeName + ")");
					}
				}
			}
		}
	}
	/// <summary>
	/// Rewrites a function call with the expected argument count as a member of a new object. For
	/// example, "F(a)" becomes "(new T(a)).Member". Empty parentheses match only an argument count
	/// of zero.
	/// </summary>
	public static void ReplaceFunctionWithNewObject(ref string text, string functionName, string memberName, string typeName, int argumentCount)
	{
		if (text.IndexOf('(') > -1)
		{
			int found = -1;
			while ((found = CodeText.IndexOfWord(text, functionName, found + 1, true)) > -1)
			{
				if (App.CancelRequested)
				{
					return;
				}
				if (CodeText.NextNonSpaceChar(text, found + functionName.Length) == '(')
				{
					int openParen = text.IndexOf('(', found);
					int closeParen = Brackets.FindClosingBracket(text, openParen);
					if (closeParen != -1)
					{
						string arguments = Brackets.GetBracketContents(text, openParen, closeParen);
						if (arguments.Length == 0)
						{
							if (argumentCount > 0)
							{
								continue;
							}
						}
						else if (CodeText.SplitOutsideBrackets(arguments, ',', false).Length != argumentCount)
						{
							continue;
						}
						text = CodeText.ReplaceAt(text, found, 1 + closeParen - found, "(new " + typeName + "(" + arguments + "))." + memberName);
					}
				}
			}
		}
	}
	/// <summary>
	/// Turns "new T(args).Member", or "(new T(args)).Member", into "method(args)" when the argument
	/// count matches. Example: in "(new Foo(x)).Bar" the '(' before new sets start to 0, and end is
	/// 16 after Bar, so the whole span becomes "Baz(x)".
	/// </summary>
	public static void ReplaceConstructedMember(ref string text, string memberName, string methodName, string typeName, int argumentCount)
	{
		if (text.IndexOf('(') > -1)
		{
			int found = -1;
			while ((found = CodeText.IndexOfWord(text, LanguageKeywords.NewKeyword + " " + typeName + "(", found + 1, !App.IsCaseInsensitive)) > -1)
			{
				if (App.CancelRequested)
				{
					return;
				}
				int openParen = text.IndexOf('(', found);
				int closeParen = Brackets.FindClosingBracket(text, openParen);
				if (closeParen != -1 && closeParen + 1 < text.Length)
				{
					int start;
					if (CodeText.StartsWithAt(text, closeParen + 1, "." + memberName, false, true, true))
					{
						start = found;
					}
					else
					{
						// The wrapped form needs ")." right after the constructor's ')' and a '('
						// just before new. That outer '(' becomes the start of the replaced span.
						if (!CodeText.StartsWithAt(text, closeParen + 1, ")." + memberName, false, true, true) || CodeText.PreviousNonSpaceChar(text, found - 1) != '(')
						{
							continue;
						}
						start = text.LastIndexOf('(', found);
					}
					int end = StringUtility.IndexOfString(text, memberName, closeParen) + memberName.Length;
					string arguments = Brackets.GetBracketContents(text, openParen, closeParen);
					if (arguments.Length == 0)
					{
						if (argumentCount > 0)
						{
							continue;
						}
					}
					else if (CodeText.SplitOutsideBrackets(arguments, ',', false).Length != argumentCount)
					{
						continue;
					}
					text = CodeText.ReplaceAt(text, start, end - start, methodName + "(" + arguments + ")");
				}
			}
		}
	}
}
