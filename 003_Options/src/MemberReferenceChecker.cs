/*
 * Decides whether an occurrence of a member name at a given position in one line of source text
 * really refers to a specific method, property, field or constructor, and splits member-access
 * expressions into a member name and the expression before it. IsIntendedMethodInvocation and
 * IsIntendedPropertyAccess read the qualifier before the name and run the long rejection filter
 * IsExcludedUsage (or IsExcludedGetterUsage). They then check that qualifier against the member's
 * declaring type through IsExcludedByQualifier or IsExcludedUnqualifiedMember, and report the text
 * span the reference covers. Nearly every check branches on global App flags for the source and
 * target language. ParseMemberAccess stores its results in a static dictionary shared across all
 * calls, which Reset empties. IsCompatibleUsage separately tests whether the trailing brackets and
 * argument count of an expression fit a member kind.
 */
using System;
using System.Collections.Generic;


static class MemberReferenceChecker
{
	/// <summary>
	/// The static constructor creates the shared parse cache once, before any member of the class
	/// is used.
	/// </summary>
	static MemberReferenceChecker()
	{
		accessCache = new Dictionary<string, MemberReferenceChecker.CachedAccessInfo>();
	}


	/// <summary>
	/// Entries are keyed only by expression text, so results computed under earlier App settings
	/// stay in the cache until this runs.
	/// </summary>
	public static void Reset()
	{
		accessCache.Clear();
	}

	/// <summary>
	/// Sets every out value to empty or -1 and returns true for every input, without reading any of
	/// its other arguments.
	/// </summary>
	public static bool IsMethodInvocationCandidate(string line, string memberName, int position, MemberScope scope, bool isStatic, string typeName, int typeParameterCount, List<string> superTypes, out string qualifier, out string arguments, string fullTypeName, out int startPosition, out int endPosition, MemberInfo member, bool checkAssignmentSide, bool allowGetterCall, CodeOrigin origin, List<ParameterDescriptor> parameters, bool checkArgumentTypes, bool checkUnqualified)
	{
		arguments = "";
		startPosition = -1;
		endPosition = -1;
		qualifier = "";
		return true;
	}

	/// <summary>
	/// Returns true when the occurrence is accepted as a use of the member. On success,
	/// startPosition is where the qualifier (or the bare name) begins, and endPosition is one past
	/// the closing parenthesis, or one past the name for field-like members. The out values are set
	/// first, so every early false return leaves them as "" and -1.
	/// </summary>
	public static bool IsIntendedMethodInvocation(string line, string memberName, int position, MemberScope scope, bool isStatic, string typeName, int typeParameterCount, List<string> superTypes, out string qualifier, out string arguments, string fullTypeName, out int startPosition, out int endPosition, MemberInfo member, bool checkAssignmentSide, CodeOrigin origin, List<ParameterDescriptor> parameters, bool checkArgumentTypes, bool checkUnqualified)
	{
		arguments = "";
		startPosition = -1;
		endPosition = -1;
		qualifier = "";


		// With a dot before the name, the qualifier is the expression to the left of that dot.
		bool hasPrecedingDot = IdentifierHelper.HasPrecedingDot(line, position);
		if (hasPrecedingDot)
			qualifier = ExpressionParser.GetQualifier(line, position);
		else
		{
			if (scope == MemberScope.Global) // It can't be a Global method if there's no dot before it.
			{
				return false;
			}
		}



		// The generic rejection filter runs before any span is computed, so a rejected occurrence
		// never reaches the paren search below.
		if (IsExcludedUsage(line, position, memberName, qualifier, false, checkAssignmentSide, origin, scope, member, isStatic, parameters, checkArgumentTypes, checkUnqualified))
		{
			return false;
		}
		// Field-like members are matched without an argument list, so the span ends right after
		// the name.
		if (member != null && member.IsFieldLike)
		{
			endPosition = position + memberName.Length;
		}
		else
		{
			// FindInvocationOpenParen also fills arguments. For "x.Foo(a)" with the name at 2, the
			// open paren is at 5 and the close at 7, so endPosition is 8.
			int posOpenParen = ExpressionParser.FindInvocationOpenParen(line, position, memberName, out arguments);
			if (posOpenParen > -1)
				endPosition = 1 + BracketHelper.FindClosingParen(line, posOpenParen);
			else
			{
				return false;
			}
			// If no closing paren is found, FindClosingParen gives -1 and endPosition becomes 0,
			// which is never greater than position, so the occurrence is rejected here.
			if (endPosition <= position) // This is not an invocation expression
			{
				return false;
			}
		}



		if (hasPrecedingDot)
		{
			// Constructors skip the qualifier-type checks; only other members must have a
			// qualifier that fits their declaring type.
			if (member == null || !member.IsConstructor)
			{
				if (scope == MemberScope.ClassLevel || scope == MemberScope.Global)
				{
					// A dot with no readable qualifier before it cannot be matched to a declaring
					// type.
					if (qualifier.Length == 0)
					{
						return false;
					}
					else if (typeName.Length == 0)
					{
						if (IsExcludedUnqualifiedMember(line, qualifier, memberName, position))
						{
							return false;
						}
					}
					else
					{
						// Check that the qualifier can refer to the type of the member:
						if (IsExcludedByQualifier(scope, typeName, typeParameterCount, superTypes, isStatic, qualifier, fullTypeName, origin, member))
						{
							return false;
						}
					}
				}
			}

			// The span starts at the last copy of the qualifier text before the dot. For
			// "obj.Run()" with the name at 4 and qualifier "obj", startPosition is 0.
			startPosition = StringHelper.LastIndexOfBefore(line, qualifier, position - 1);
		}
		else
		{
			startPosition = position;
		}

		return true;
	}

	/// <summary>
	/// Follows the same pipeline as the method variant, but looks for no argument list: endPosition
	/// is always the end of the name. It passes null for the member and parameters, so the
	/// member-specific and argument checks inside the filters are skipped.
	/// </summary>
	public static bool IsIntendedPropertyAccess(string line, string memberName, int position, MemberScope scope, bool isStatic, string typeName, int typeParameterCount, List<string> superTypes, out string qualifier, string fullTypeName, out int startPosition, out int endPosition, bool checkAssignmentSide, CodeOrigin origin, bool allowGetterCall = false)
	{
		startPosition = -1;
		endPosition = -1;

		bool hasPrecedingDot = IdentifierHelper.HasPrecedingDot(line, position);
		if (hasPrecedingDot)
		{
			qualifier = ExpressionParser.GetQualifier(line, position);
		}
		else
		{
			qualifier = "";
			if (scope == MemberScope.Global) // It can't be a Global Property if there's no dot before it.
			{
				return false;
			}
		}



		// In getter-method mode, the getter filter replaces the generic filter;
		// IsExcludedGetterUsage returns false for every input, so in that mode nothing is rejected
		// at this stage.
		if (App.UsesGetterMethods)
		{
			if (IsExcludedGetterUsage(line, position, memberName, qualifier, true, allowGetterCall, checkAssignmentSide, origin, scope, null, isStatic, null, false, false))
			{
				return false;
			}
		}
		else if (IsExcludedUsage(line, position, memberName, qualifier, true, checkAssignmentSide, origin, scope, null, isStatic, null, false, false))
		{
			return false;
		}



		if (hasPrecedingDot)
		{
			if (scope == MemberScope.ClassLevel || scope == MemberScope.Global)
			{
				if (qualifier.Length == 0)
				{
					return false;
				}
				else if (typeName.Length == 0)
				{
					if (IsExcludedUnqualifiedMember(line, qualifier, memberName, position))
					{
						return false;
					}
				}
				else
				{
					// Check that the qualifier can refer to the type of the member:
					if (IsExcludedByQualifier(scope, typeName, typeParameterCount, superTypes, isStatic, qualifier, fullTypeName, origin, null))
					{
						return false;
					}
				}
			}

			startPosition = StringHelper.LastIndexOfBefore(line, qualifier, position - 1);
		}
		else
		{
			startPosition = position;
		}
		// The span of a property access always ends right after the name, whatever follows it.
		endPosition = position + memberName.Length;
		return true;
	}

	/// <summary>
	/// Returns false unconditionally; none of its arguments are read.
	/// </summary>
	public static bool IsExcludedGetterUsage(string line, int position, string memberName, string qualifier, bool isProperty, bool allowGetterCall, bool checkAssignmentSide, CodeOrigin origin, MemberScope scope, MemberInfo member, bool isStatic, List<ParameterDescriptor> parameters, bool checkArgumentTypes, bool checkUnqualified = false)
	{

		return false;
	}

	/// <summary>
	/// Returns true when the occurrence must not be treated as a reference. It applies ordered
	/// heuristics: explicit generic arguments, assignment side, preceding keywords, type-like
	/// contexts (declarations, casts, typeof, generic arguments), call shape against the member,
	/// and argument counts. Removals made to line only change this local copy, for the checks that
	/// follow. A null member means a property or untyped check.
	/// </summary>
	public static bool IsExcludedUsage(string line, int position, string memberName, string qualifier, bool isProperty, bool checkAssignmentSide, CodeOrigin origin, MemberScope scope, MemberInfo member, bool isStatic, List<ParameterDescriptor> parameters, bool checkArgumentTypes, bool checkUnqualified)
	{

		// afterName is the index just past the name. nextChar is the first non-space character
		// from there, or '\0' when the name ends the line.
		int afterName = position + memberName.Length;
		char nextChar;
		if (afterName < line.Length)
		{
			nextChar = TextScanner.NextNonSpaceChar(line, afterName);
			// An explicit generic argument list rejects field-like or unknown members. For other
			// members the "<...>" is removed, so "Foo<int>(x)" is read as "Foo(x)" and nextChar
			// becomes '('. If no closing '>' is found, nothing is removed and nextChar stays '<'.
			if (nextChar == '<')
			{
				// In case user has already converted things to Java explicitly specifying the generic type:
				int openPos = line.IndexOf('<', afterName);
				int closePos = BracketHelper.FindClosingAngle(line, openPos);
				if (closePos > -1)
				{
					if (member == null || member.IsFieldLike)
						return true;
					line = line.Remove(openPos, 1 + closePos - openPos);
					nextChar = TextScanner.NextNonSpaceChar(line, afterName);
				}
			}
			else if (App.IsVbSource && nextChar == '(' && TextScanner.MatchesAt(line, afterName, "(Of ", true, false, true))
			{
				// VB "(Of ...)" clause: rejection of field-like or unknown members happens before
				// any bracket search, then the clause is removed like the angle-bracket form.
				if (member == null || member.IsFieldLike)
					return true;
				int openPos = line.IndexOf('(', afterName);
				int closePos = BracketHelper.FindClosingParen(line, openPos);
				if (closePos > -1)
				{
					line = line.Remove(openPos, 1 + closePos - openPos);
					nextChar = TextScanner.NextNonSpaceChar(line, afterName);
				}
			}
		}
		else
		{
			nextChar = '\0';
		}



		if (App.IsCppSource)
		{
			// For properties in C++ source, the first '*' after the name is dropped so nextChar
			// reads past it.
			if (isProperty && nextChar == '*')
			{
				int starPos = line.IndexOf('*', afterName);
				line = line.Remove(starPos, 1);
				nextChar = TextScanner.NextNonSpaceChar(line, afterName);
			}
		}

		// With checkAssignmentSide, the first '=' outside brackets decides. Outside VB, a property
		// is kept when it lies right of '=', or is directly followed by '=' or ','; with no '=',
		// it is kept only at line end or before ';' or ','. Any other member is kept only when it
		// lies after '='. For "x = Foo();" with Foo at 4 and '=' at 2, a method is kept, while
		// "Foo();" rejects it.
		if (checkAssignmentSide)
		{
			int equalsPos = TextScanner.IndexOfOutsideBrackets(line, '=', 0);
			if (isProperty)
			{
				if (!App.IsVbSource)
				{
					if (equalsPos > -1)
					{
						// The empty branch keeps the occurrence; every other property position
						// left of the '=' is rejected.
						if (position >= equalsPos || nextChar == '=' || nextChar == ',')
						{
						
						}																						
						else
							return true;
					}
					else if (nextChar != '\0' && nextChar != ';' && nextChar != ',')
						return true;
				}
			}
			else if (equalsPos == -1 || position < equalsPos)
				return true;
		}


		// These three values drive the later checks: the word before the expression, whether a
		// qualifier exists, and where the whole expression (qualifier included) starts.
		string precedingWord;
		bool hasQualifier;
		int expressionStart;
		// Positions 0 and 1 are treated as having neither qualifier nor preceding word.
		if (position > 1)
		{
			hasQualifier = qualifier.Length > 0;
			if (hasQualifier)
			{
				expressionStart = StringHelper.LastIndexOfBefore(line, qualifier, position - 1);
				// With a qualifier, the preceding word is read only for constructors, and it is
				// read from before the qualifier.
				if (!hasQualifier || (member != null && member.IsConstructor))
					precedingWord = IdentifierHelper.GetPrecedingWord(line, expressionStart - 1);
				else
					precedingWord = "";

				// The qualifier "System" is always rejected in this mode. Qualifiers starting with
				// "System." (or "System::" on a C++/CLI target) are rejected unless the code
				// origin is SystemAssemblyCode.
				if (App.ExcludesSystemMembers)
				{
					if (qualifier == "System")
					{
						return true;
					}
					if (origin != CodeOrigin.SystemAssemblyCode)
					{
						if (qualifier.IndexOf('.') > -1 && StringHelper.StartsWith(qualifier, "System."))
						{
							return true;
						}
						if (App.IsCppCliTarget && qualifier.IndexOf(':') > -1 && StringHelper.StartsWith(qualifier, "System::"))
						{
							return true;
						}
					}
				}
			}
			else
			{
				precedingWord = IdentifierHelper.GetPrecedingWord(line, position - 1);
				expressionStart = position;
			}
		}
		else
		{
			hasQualifier = false;
			precedingWord = "";
			expressionStart = position;
		}

		// A constructor needs the new keyword right before it. Without a preceding word, VB
		// accepts only "Me.New" and "MyBase.New", and other languages accept only the this or base
		// keyword when it matches at the start of the line.
		if (member != null && member.IsConstructor)
		{
			if (precedingWord.Length == 0)
			{
				if (App.IsVbSource)
				{
					if (memberName != "Me.New" && memberName != "MyBase.New")
					{
						return true;
					}
				}
				else if (memberName == Keywords.ThisKeyword || memberName == Keywords.BaseKeyword)
				{
					if (!TextScanner.MatchesAt(line, 0, memberName, true, false, true))
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}
			else if (precedingWord != Keywords.NewKeyword)
			{
				return true;
			}
		}


		// An unqualified name right after a keyword is usually a declaration or type position.
		// 'new' rejects non-constructors; access and declaration modifiers, and the per-language
		// type-test and cast keywords, reject any member. In VB, override modifiers reject only
		// when member is null, and Dim or Const only when it is set.
		if (precedingWord.Length > 0 && !hasQualifier && Keywords.IsKeyword(precedingWord))
		{
			if (member == null || !member.IsConstructor)
			{
				if (precedingWord == Keywords.NewKeyword)
					return true;
			}


				if (App.IsVbSource)
				{
					if (precedingWord == "As")
					{
						return true;
					}
					if (precedingWord == "Of")
					{
						return true;
					}

					if (member == null)
					{
						if (precedingWord == "MustOverride" || precedingWord == "Overrides" || precedingWord == "Overridable" || precedingWord == "NotOverridable" || precedingWord == "Overloads")
						{
							return true;
						}
					}
					else
					{
						if (precedingWord == "Dim" || precedingWord == "Const")
						{
							return true;
						}
					}

				}
				else if (precedingWord == "private" || precedingWord == "public" || precedingWord == "protected" || precedingWord == "internal" || precedingWord == "static" || precedingWord == "const" || precedingWord == "abstract")
				{
					return true;
				}


				if (App.IsCSharpSource)
				{
					if (precedingWord == "readonly" || precedingWord == "as" || precedingWord == "is" || precedingWord == "sealed" || precedingWord == "override")
						return true;
				}
				else if (App.IsJavaSource)
				{
					if (precedingWord == "instanceof")
						return true;
					if (precedingWord == "final")
						return true;
				}

		}


		// Checks below look for unqualified names that are really type names.
		if (!hasQualifier)
		{
			TypeNode typeNode;
			// A registered type name followed by '.' and one of its nested members, as in
			// "Outer.Inner", is a type path, not a member use.
			if (nextChar == '.' && TypeRegistry.Current.TryGetType(memberName, out typeNode))
			{
				string nestedName = IdentifierHelper.GetIdentifierAt(line, afterName + 1);
				if (nestedName.Length > 0 && typeNode.HasNestedMember(nestedName))
					return true;
			}

			// Only properties and field-like members get the declaration, generic, cast and
			// type-operator checks.
			if (isProperty || (member != null && member.IsFieldLike))
			{
				if (position > 1 && DeclarationHelper.IsDeclaration(line, memberName, position))
				{
					return true;
				}

				if (afterName < line.Length)
				{
					// A name preceded by '<' or ',' inside angle brackets, and followed by '<',
					// '>' or ',', is a type argument; for example, Foo in "List<Foo>" is rejected.
					if (nextChar == '>' || nextChar == ',' || nextChar == '<') // It's a nested generic usage.
					{
						if (line.IndexOf('<') > -1)
						{
							if (position > 0)
							{
								if (BracketHelper.IsInsideBrackets(line, position, BracketKind.Angle))
								{
									char previousChar = TextScanner.PreviousNonSpaceChar(line, position - 1);
									// We are inside a generic type clause because previous included character is a '<' or ','.
									if (previousChar == '<' || previousChar == ',')
										return true;
								}
							}
						}
					}
					else if (!App.IsVbSource && nextChar == ')' && position > 0 && TextScanner.PreviousNonSpaceChar(line, position - 1) == '(')
					{
						// Outside VB, a name alone in parentheses followed by an identifier is
						// read as a cast, as in "(Foo)bar". On the listed targets, a following
						// literal keyword also prevents the cast verdict; on other targets only
						// ordinary keywords do.
						int closePos = line.IndexOf(')', afterName);
						if (closePos + 1 < line.Length)
						{
							if (IdentifierHelper.IsIdentifierStart(TextScanner.NextNonSpaceChar(line, closePos + 1)))
							{
								string followingWord = IdentifierHelper.GetFollowingWord(line, closePos + 1);
								if (App.IsDotNetTarget || App.IsCppCliTarget || App.IsScriptTarget || App.IsPythonTarget)
								{
									if (!Keywords.IsKeyword(followingWord) && !Keywords.IsLiteralKeyword(followingWord))
									{
										// It must be a cast, since it's followed by another expression (which isn't a keyword).
										return true;
									}
								}
								else
								{
									if (!Keywords.IsKeyword(followingWord))
									{
										// It must be a cast, since it's followed by another expression (which isn't a keyword).
										return true;
									}
								}
							}
						}
					}
				}




				// Operands of typeof(, GetType(, typeid( and a following ".class" are type names.
				// The ".typeof(" and ".GetType(" exclusions keep member calls with those names
				// from matching.
				if (position > 1)
				{
					if (App.UsesTypeofOperator && TextScanner.PreviousNonSpaceChar(line, position - 1) == '(' && TextScanner.MatchesBefore(line, position - 1, "typeof(", false, true, true) && !TextScanner.MatchesBefore(line, position - 1, ".typeof(", false, true, true))
					{
						return true;
					}
					else if (App.IsVbSource && TextScanner.PreviousNonSpaceChar(line, position - 1) == '(' && TextScanner.MatchesBefore(line, position - 1, "GetType(", false, true, true) && !TextScanner.MatchesBefore(line, position - 1, ".GetType(", false, true, true))
					{
						return true;
					}
					else if (App.IsCppSource && TextScanner.PreviousNonSpaceChar(line, position - 1) == '(' && TextScanner.MatchesBefore(line, position - 1, "typeid(", false, true, true))
					{
						return true;
					}
					else if (App.IsJavaTarget && afterName < line.Length && line[afterName] == '.' && TextScanner.MatchesAt(line, afterName, ".class", false, true, true))
					{
						return true;
					}

					// A bare name followed by whitespace is kept only when the next word is one of
					// the source language's operator-like keywords. For C#, "Foo is Bar" is kept,
					// "Foo bar" (a declaration shape) is rejected, and trailing whitespace with no
					// word is rejected.
					if (precedingWord.Length == 0 && IdentifierHelper.IsWhitespace(nextChar))
					{
						string followingWord = IdentifierHelper.GetFollowingWord(line, afterName);
						if (followingWord.Length == 0)
						{
							return true;
						}
						bool isOperatorWord = false;
						if (App.IsCSharpSource)
						{
							if (followingWord == "is" || followingWord == "as" || followingWord == "in" || followingWord == "switch")
							{
								isOperatorWord = true;
							}
						}
						else if (App.IsAlternateSource)
						{
							if (followingWord == "is")
							{
								isOperatorWord = true;
							}
						}
						else if (App.IsVbSource)
						{
							if (followingWord == "Is" || followingWord == "IsNot" || followingWord == "Or" || followingWord == "OrElse" || followingWord == "And" || followingWord == "AndAlso" || followingWord == "Then" || followingWord == "In" || followingWord == "As")
							{
								isOperatorWord = true;
							}
						}
						else if (App.IsJavaSource)
						{
							if (followingWord == "instanceof" || followingWord == "is")
							{
								isOperatorWord = true;
							}
						}
						if (!isOperatorWord)
						{
							return true;
						}
					}
				}
			}
		}


		// A property followed by '(' is a call shape, not a property read.
		if (isProperty && nextChar == '(')
		{
			return true;
		}

		// At class level, an unqualified property name that is also a namespace or type name is
		// taken as the type.
		if (!hasQualifier && scope == MemberScope.ClassLevel)
		{
			if (isProperty && TypeRegistry.Current.IsNamespaceOrType(memberName))
				return true;
		}



		// The checks below need the member's metadata, so they run only when a member is supplied.
		if (member != null)
		{
			if (expressionStart > 0)
			{
				// An ordinary method (not field-like, indexer or constructor) must start its
				// statement. Any other text before expressionStart rejects it, except a VB lambda
				// header "Sub(...)" or "Function(...)", text containing "->" or "=>", or exactly
				// "for(" once whitespace is removed. For example, "x = Foo()" is rejected.
				if (member.IsFieldLike == false && member.IsIndexer == false && member.IsConstructor == false)
				{
					string precedingText = line.Substring(0, expressionStart).Trim();
					if (precedingText.Length > 0)
					{
						if (App.IsVbSource)
						{
							bool isLambda = false;
							if (StringHelper.EndsWith(precedingText, ')'))
							{
								int openPos = BracketHelper.FindOpeningParen(precedingText, precedingText.Length - 1);
								if (openPos > 0)
								{
									// If it's a lambda expression, couldn't be the receiver referring to the invoking object:
									string lambdaHeader = precedingText.Substring(0, openPos).TrimEnd();
									if (TextScanner.MatchesBefore(lambdaHeader, -1, "Sub", false, false, true) || TextScanner.MatchesBefore(lambdaHeader, -1, "Function", false, false, true))
									{
										isLambda = true;
									}
								}
							}


							if (!isLambda)
							{
								return true;
							}
						}
						else if (StringHelper.Contains(precedingText, "->") == false && StringHelper.Contains(precedingText, "=>") == false)
						{
							if (precedingText.IndexOf('(') > -1 &&  StringHelper.StripWhitespace(precedingText) == "for(")
							{
								// The usage is inside a for-loop header.
							}
							else
							{
								return true;
							}
						}
					}
				}

				// The new keyword directly before the expression means object creation, so only
				// constructors may follow it.
				if (member.IsConstructor == false && TextScanner.MatchesBefore(line, expressionStart - 1, Keywords.NewKeyword, true, true, true))
				{
					return true;
				}
			}


			// The call shape must fit the member. A field-like member cannot be called with '('. A
			// method cannot appear without parentheses. A method without parameters must have an
			// empty argument list.
			if (member.SkipInvocationCheck == false)
			{
				// With '(' next, field-like members are rejected, and so is a zero-parameter
				// member given a non-empty argument list.
				if (nextChar == '(')
				{
					if (member.IsFieldLike)
					{
						return true;
					}

					int openPos = line.IndexOf('(', position);
					if (member.MaxParameterCount == 0 && BracketHelper.GetParenContents(line, openPos).Length > 0)
					{
						return true;
					}
				}
				else
				{
					// Without '(', only field-like members survive. They are still rejected when
					// the qualified text (with C++ "::" and "->" turned into '.') is a known
					// qualified name, or when an unqualified name is a namespace, type or global
					// member.
					if (member.IsFieldLike == false)
					{
						return true;
					}

					if (hasQualifier)
					{
						string qualifiedName = line.Substring(expressionStart, afterName - expressionStart);
						if (App.IsCppSource)
						{
							qualifiedName = qualifiedName.Replace("::", ".").Replace("->", ".");
						}
						if (TypeRegistry.Current.IsKnownQualifiedName(qualifiedName))
						{
							return true;
						}
					}
					else
					{
						if (TypeRegistry.Current.IsNamespaceOrType(memberName))
							return true;
						bool isGlobal;
						if (TypeRegistry.Current.IsGlobalMember(memberName, out isGlobal))
							return true;

					}
				}
			}


			// Counts top-level arguments, so "Foo(a, g(b, c))" gives 2. With a param array only
			// the minimum is enforced; otherwise the count must lie between MinParameterCount and
			// MaxParameterCount. Argument types are compared when checkArgumentTypes is set, or
			// when checkUnqualified is set and there is no qualifier. A member with no invocation
			// paren found, or with nothing after its name, is rejected.
			if (member.IsFieldLike == false)
			{
				if (line.Length > afterName)
				{
					int openParenPos;
					string invocationArguments;
					openParenPos = ExpressionParser.FindInvocationOpenParen(line, position, memberName, out invocationArguments);
					if (openParenPos > -1)
					{

						if (member.MaxParameterCount > 0)
						{
							string argumentText = BracketHelper.GetParenContents(line, openParenPos);
							int argumentCount;
							if (argumentText.Length == 0)
							{
								argumentCount = 0;
							}
							else
							{
								argumentCount = TextScanner.SplitOutsideBrackets(argumentText, ',', false).Length;

							}
							if (member.HasParamArray)
							{
								if (argumentCount < member.MinParameterCount)
								{
									return true;
								}
							}
							else
							{
								if (argumentCount > member.MaxParameterCount || argumentCount < member.MinParameterCount)
								{
									return true;
								}
								if (parameters != null)
								{
									if (checkArgumentTypes || (checkUnqualified && qualifier.Length == 0))
									{
										if (argumentText.Length > 0)
										{
											if (ArgumentMatcher.HasMismatchedArguments(TextScanner.SplitOutsideBrackets(argumentText, ',', false), member.MaxParameterCount, member, parameters))
											{
												return true;
											}
										}
									}
								}
							}
						}

						// For non-indexers, a member access right after the closing paren, as in
						// "Foo().Bar" (or "->" and "::" in C++), is rejected.
						if (member.IsIndexer == false)
						{
							// A member access directly after the invocation cannot be intended:
							int closeParenPos = BracketHelper.FindClosingParen(line, openParenPos);
							if (closeParenPos > -1 && closeParenPos + 1 < line.Length)
							{
								if (App.IsCppSource)
								{
									if (line[closeParenPos + 1] == '.' || TextScanner.MatchesAt(line, closeParenPos + 1, "->", false, true, true) || TextScanner.MatchesAt(line, closeParenPos + 1, "::", false, true, true))
									{
										return true;
									}
								}
								else
								{
									if (line[closeParenPos + 1] == '.')
									{
										return true;
									}
								}
							}
						}
					}
					else
					{
						// It can't be of a type that could be intended:
						return true;
					}
				}
				else
				{
					// It can't be of a type that could be intended:
					return true;
				}
			}


		}

		// Reaching the end means no heuristic rejected the occurrence.
		return false;
	}

	/// <summary>
	/// Splits an expression into the member it names and the expression before the final dot. The
	/// expression is trimmed in place, and a trailing accessor call for the target is cut off;
	/// hadAccessorCall reports that, and it is recomputed on every call because stripping happens
	/// before the cache lookup. An empty memberName means no member was recognized.
	/// </summary>
	public static void ParseMemberAccess(ref string expression, out string memberName, out string precedingExpression, out bool isQualified, out bool hadAccessorCall)
	{
		memberName = "";
		precedingExpression = "";
		isQualified = false;
		hadAccessorCall = false;

		expression = expression.Trim();
		if (expression.Length == 0)
			return;


		// The Java target strips ".get(...)" and the C# target strips ".ElementAt(...)" or
		// ".ElementAtOrDefault(...)". The C++ target strips ".at(...)" only when no earlier strip
		// applied.
		if (App.IsJavaTarget)
		{
			hadAccessorCall = StripGetCall(ref expression);
		}
		else if (App.IsCSharpTarget)
		{
			hadAccessorCall = StripElementAtCall(ref expression);
		}
		else
		{
			hadAccessorCall = false;
		}

		if (App.IsCppTarget && !hadAccessorCall)
		{
			hadAccessorCall = StripAtCall(ref expression);
		}

		// Only an identifier or a parenthesized prefix can start a member access; anything else
		// returns empty results without caching.
		char firstChar = expression[0];
		if (!IdentifierHelper.IsIdentifierStart(firstChar) && firstChar != '(')
			return;



		// A parenthesized prefix followed by an identifier, as in "(Foo)bar", is a cast, so no
		// member is reported.
		if (firstChar == '(')
		{
			int closePos = BracketHelper.FindClosingParen(expression, 0);
			if (closePos > -1 && closePos < expression.Length - 1)
			{
				// It can only be a cast
				if (IdentifierHelper.IsIdentifierStart(TextScanner.NextNonSpaceChar(expression, closePos + 1)))
				{
					return;
				}
			}
		}



		// Scope operators are normalized to '.' in a working copy; the unmodified expression stays
		// the cache key.
		string work = expression;
		if (App.UsesScopeOperators)
		{
			work = work.Replace("::", ".").Replace("->", ".");
		}

		int position;
		MemberReferenceChecker.CachedAccessInfo cached;
		// If we've already cached this expression, just update the return parameters and exit:
		if (accessCache.TryGetValue(expression, out cached))
		{
			precedingExpression = cached.PrecedingExpression;
			isQualified = cached.IsQualified;
			memberName = cached.MemberName;
			return;
		}



		// Trailing indexers and argument lists are peeled off to reach the name: "a.b.Items[0]"
		// becomes "a.b.Items" and "a.Get(x)" becomes "a.Get". A bracket opening at index 0 ends
		// the parse without caching.
		if (work[work.Length - 1] == ']')
		{
			int openPos = BracketHelper.FindOpeningBracket(work, work.Length - 1);
			if (openPos > 0)
				work = work.Substring(0, openPos).TrimEnd(System.Array.Empty<char>());
			else
				return; // The field name can't be enclosed in [].
		}

		if (work[work.Length - 1] == ')')
		{
			int openPos = BracketHelper.FindOpeningParen(work, work.Length - 1);
			if (openPos > 0)
				work = work.Substring(0, openPos).TrimEnd(System.Array.Empty<char>());
			else
				return; // The field name can't be enclosed in ().
		}

		// Explicit generic arguments are removed too, so "x.Map<int>" becomes "x.Map", and in
		// Of-clause languages "x.Map(Of T)" becomes "x.Map".
		if (work.Length > 0)
		{
			if (work[work.Length - 1] == '>')
			{
				position = BracketHelper.FindOpeningAngle(work, work.Length - 1);
				if (position > -1) // Definitely a generic type specified.
				{
					work = work.Substring(0, position).TrimEnd(System.Array.Empty<char>());
				}
			}
			else if (App.UsesOfClauseGenerics && work[work.Length - 1] == ')')
			{
				position = BracketHelper.FindOpeningParen(work, work.Length - 1);
				if (position > -1 && TextScanner.MatchesAt(work, position, "(Of ", false, true, true))
				{
					work = work.Substring(0, position).TrimEnd(System.Array.Empty<char>());
				}
			}
		}



		// The last dot outside brackets separates the member from the expression before it.
		position = TextScanner.LastIndexOfOutsideBrackets(work, '.', -1);
		if (position > -1)
		{
			// When the whole text is a namespace or type name, it becomes the member name with no
			// preceding expression and isQualified false.
			if (App.AllowsNamespaceAccess)
			{
				// First we need to see if the left-hand side is a namespace or type name:
				if (TypeRegistry.Current.IsNamespaceOrType(work)) // namespace or static class member (nested class name)
				{
					memberName = work;
					g_CacheResult(expression, precedingExpression, isQualified, memberName);
					return;
				}
			}


			// For simple member access expressions like a.b
			string lastSegment = work.Substring(position + 1);
			// The member name is taken only when the parser's last segment is exactly the text
			// after the dot.
			if (ExpressionParser.GetLastSegment(work, position, ParseOptions.None) == lastSegment)
			{
				memberName = IdentifierHelper.GetIdentifierAt(lastSegment, 0);

				// Now we need to get the preceding expression:
				precedingExpression = ExpressionParser.GetPrecedingExpression(work, position, ParseOptions.None);


				if (precedingExpression.Length > 0)
				{
					// A preceding expression that does not reach back to the start means the dot
					// belongs to a larger expression, so the member name is cleared and that
					// result is cached.
					if (precedingExpression.Length < work.Substring(0, position).Length)
					{
						// If the preceding expression doesn't cover everything before the dot, it couldn't be a member of the containing type:
						memberName = "";
						g_CacheResult(expression, precedingExpression, isQualified, memberName);
						return;
					}

					isQualified = true;

					// A cast on the receiver is unwrapped: for "(Foo)x.Bar", the preceding
					// "(Foo)x" becomes "x".
					if (precedingExpression[0] == '(' && TextScanner.NextNonSpaceChar(precedingExpression, 1) != '(') // It was a preceding cast
					{
						// Get the preceding expression that was cast:
						int closePos = BracketHelper.FindClosingParen(precedingExpression, 0);
						if (closePos > -1 && closePos != precedingExpression.Length - 1 && closePos + 1 < precedingExpression.Length)
							precedingExpression = precedingExpression.Substring(closePos + 1).Trim();
					}
				}
			}
		}
		else
		{
			// Without a dot, the whole text must be a single segment, and its identifier is the
			// member name.
			if (ExpressionParser.GetLastSegment(work, -1, ParseOptions.None) == work)
			{
				// It's just a field access with the invoking object implied.
				memberName = IdentifierHelper.GetIdentifierAt(work, 0);
			}
		}

		// Add the result to the cache:
		g_CacheResult(expression, precedingExpression, isQualified, memberName);
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key. Each path in ParseMemberAccess calls this at most
	/// once, and only after a cache miss for the same key.
	/// </summary>
	private static void g_CacheResult(string expression, string precedingExpression, bool isQualified, string memberName)
	{
		accessCache.Add(expression, new MemberReferenceChecker.CachedAccessInfo(precedingExpression, isQualified, memberName));
	}

	/// <summary>
	/// For "x.at(i)" this leaves "x" and returns true; if the text does not end in ')' or the call
	/// is not ".at", nothing changes.
	/// </summary>
	private static bool StripAtCall(ref string expression)
	{
		if (expression.Length > 0 && expression[expression.Length - 1] == ')')
		{
			int openPos = BracketHelper.FindOpeningParen(expression, expression.Length - 1);
			if (openPos > -1)
			{
				if (TextScanner.MatchesBefore(expression, openPos - 1, ".at", false, true, true))
				{
					int callPos = StringHelper.LastIndexOfBefore(expression, ".at", openPos);
					expression = expression.Substring(0, callPos);
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Same shape as StripAtCall for ".get": "list.get(i)" becomes "list".
	/// </summary>
	private static bool StripGetCall(ref string expression)
	{

		if (expression.Length > 0 && expression[expression.Length - 1] == ')')
		{
			int openPos = BracketHelper.FindOpeningParen(expression, expression.Length - 1);
			if (openPos > -1)
			{
				if (TextScanner.MatchesBefore(expression, openPos - 1, ".get", false, true, true))
				{
					int callPos = StringHelper.LastIndexOfBefore(expression, ".get", openPos);
					expression = expression.Substring(0, callPos);
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Either suffix ending right before the final '(' is cut off together with its argument list:
	/// "xs.ElementAt(2)" becomes "xs".
	/// </summary>
	private static bool StripElementAtCall(ref string expression)
	{

		if (expression.Length > 0 && expression[expression.Length - 1] == ')')
		{
			int openPos = BracketHelper.FindOpeningParen(expression, expression.Length - 1);
			if (openPos > -1)
			{
				if (TextScanner.MatchesBefore(expression, openPos - 1, ".ElementAt", false, true, true))
				{
					int callPos = StringHelper.LastIndexOfBefore(expression, ".ElementAt", openPos);
					expression = expression.Substring(0, callPos);
					return true;
				}
				else if (TextScanner.MatchesBefore(expression, openPos - 1, ".ElementAtOrDefault", false, true, true))
				{
					int callPos = StringHelper.LastIndexOfBefore(expression, ".ElementAtOrDefault", openPos);
					expression = expression.Substring(0, callPos);
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Checks whether the trailing brackets of an expression suit the member kind and parameter
	/// bounds. A language-mode shape check comes first, then an argument-count check.
	/// isIndexedAccess is set when a trailing "[...]" is removed or when parentheses are taken as
	/// indexing.
	/// </summary>
	public static bool IsCompatibleUsage(string expression, MemberKind kind, string memberName, int maxParameters, int minParameters, bool hasExplicitGetter, bool hasOptionalParameters, out bool isIndexedAccess)
	{
		isIndexedAccess = false;
		if (expression.Length == 0)
			return false;

		// isIndexedAccess is set even when the opening '[' is at index 0 and nothing is removed.
		if (expression[expression.Length - 1] == ']')
		{
			int openPos = BracketHelper.FindOpeningBracket(expression, expression.Length - 1);
			if (openPos > 0)
				expression = expression.Substring(0, openPos).TrimEnd(System.Array.Empty<char>());
			isIndexedAccess = true;
		}


		bool endsWithParen = expression[expression.Length - 1] == ')';
		// In getter-method mode, parentheses after fields and properties can mean indexing, and
		// getter calls.
		if (App.UsesGetterMethods)
		{
			if (endsWithParen)
			{
				int openPos = BracketHelper.FindOpeningParen(expression, expression.Length - 1);
				if (openPos == -1)
					return false;
				if (kind == MemberKind.Methods)
				{
					// For chained calls such as "m(a)(b)", the second group counts as indexing and
					// is stripped, unless the earlier group is an "(Of ...)" clause.
					if (TextScanner.PreviousNonSpaceChar(expression, openPos - 1) == ')' && BracketHelper.GetParenContents(expression, openPos, expression.Length - 1).Length > 0)
					{
						// It could be a call on the result of another call - e.g., methodName(first)(second)
						int previousClose = expression.LastIndexOf(')', openPos - 1);
						int previousOpen = BracketHelper.FindOpeningParen(expression, previousClose);
						if (!TextScanner.MatchesAt(expression, previousOpen, "(Of ", false, true, true))
						{
							isIndexedAccess = true;
							expression = expression.Substring(0, openPos).TrimEnd(System.Array.Empty<char>()); // Strip the invocation arguments
						}
					}
				}
				else if (kind == MemberKind.Fields || kind == MemberKind.Properties)
				{
					// A property with no explicit getter whose name starts with get or Get is
					// accepted at once.
					if (App.UsesGetterMethods && kind == MemberKind.Properties && hasExplicitGetter == false)
					{
						if (StringHelper.StartsWith(memberName, "get") || StringHelper.StartsWith(memberName, "Get"))
						{
							return true;
						}
					}

					// Non-empty parentheses after a field or property are indexing and are
					// accepted; empty ones after a field are rejected.
					if (BracketHelper.GetParenContents(expression, openPos, expression.Length - 1).Length > 0)
					{
						isIndexedAccess = true;
						return true;
					}
					else
					{
						if (kind == MemberKind.Fields)
							return false;
					}
				}
			}
		}
		else
		{
			if (endsWithParen)
			{
				// Outside getter mode, a field with parentheses is always rejected.
				if (kind == MemberKind.Fields)
					return false;



				// Under these flags, a property with no explicit getter cannot take parentheses,
				// except a get/Get-prefixed name on the listed targets.
				if ((App.ExcludesSystemMembers || App.IsCppTarget) && (kind == MemberKind.Properties && hasExplicitGetter == false))
				{
					if (App.IsDotNetTarget || App.IsVbTarget || App.IsCppCliTarget || App.IsScriptTarget || App.IsPythonTarget)
					{
						if (!StringHelper.StartsWith(memberName, "get") && !StringHelper.StartsWith(memberName, "Get"))
							return false;
					}
					else
					{
						return false;
					}
				}
			}
			else
			{
				// Outside getter mode, a method must end with an argument list.
				if (kind == MemberKind.Methods)
				{
					return false;
				}
			}
		}

		// Since && binds tighter than ||, methods are always count-checked, and properties too
		// unless App.MatchesMethodsOnly is set.
		if (App.MatchesMethodsOnly && kind == MemberKind.Methods || !App.MatchesMethodsOnly && (kind == MemberKind.Methods || kind == MemberKind.Properties))
		{
			if (endsWithParen)
			{
				int openPos = BracketHelper.FindOpeningParen(expression, expression.Length - 1);

				if (openPos == -1)
				{
					return false;
				}

				if (App.UsesOfClauseGenerics)
				{
					int firstOpenPos = BracketHelper.FindOpeningBracket(expression, expression.Length - 1);

					// When FindOpeningBracket finds a different bracket than the paren matched
					// above, the text is cut after the argument list that follows that bracket
					// (past an "(Of ...)" group if present), and openPos is found again on the
					// shorter text.
					if (openPos != firstOpenPos)
					{
						// It could be a method with generic parameters explicitly specified
						if (TextScanner.MatchesAt(expression, firstOpenPos, "(Of ", false, true, true))
						{
							int ofClosePos = BracketHelper.FindClosingParen(expression, firstOpenPos);
							if (ofClosePos > -1)
							{
								if (TextScanner.NextNonSpaceChar(expression, ofClosePos + 1) == '(')
								{
									firstOpenPos = expression.IndexOf('(', ofClosePos + 1);
								}
							}
						}
						int closePos = BracketHelper.FindClosingParen(expression, firstOpenPos);
						if (closePos > -1)
						{
							expression = expression.Substring(0, closePos + 1).TrimEnd(System.Array.Empty<char>());
							openPos = BracketHelper.FindOpeningParen(expression, expression.Length - 1);
						}
						else
						{
							return false;
						}
					}
				}

				// Empty parentheses fail when minParameters is above 0. Arguments given to a
				// member with maxParameters 0 fail, except on an indexed property when not in
				// methods-only mode. Fewer than minParameters fail, and more than maxParameters
				// fail unless hasOptionalParameters is set; for example, "Foo(a, b)" with min 1,
				// max 1 and no optionals fails.
				string argumentText = BracketHelper.GetParenContents(expression, openPos);

				if (argumentText.Length == 0) // no arguments passed
				{
					if (minParameters > 0)
					{
						return false;
					}
				}
				else
				{
					if (maxParameters == 0)
					{
						// It can't be a member with no overload that takes any parameters
						if (App.MatchesMethodsOnly)
						{
							return false;
						}
						else if (kind == MemberKind.Properties)
						{
							if (!isIndexedAccess)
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
						string[] arguments = TextScanner.SplitOutsideBrackets(argumentText, ',', false);
						if (arguments.Length < minParameters)
						{
							return false;
						}
						if (arguments.Length > maxParameters)
						{
						// unless the remaining parameters have default values:
						if (hasOptionalParameters == false)
							return false;
						}
					}
				}
			}
			else
			{
				// A method without parentheses is accepted only in getter mode, and only when it
				// needs no parameters.
				if (kind == MemberKind.Methods)
				{
					if (App.UsesGetterMethods)
					{
						if (minParameters > 0) // The expected method requires parameters
						{
							return false;
						}
					}
					else
					{
						return false;
					}

				}
			}
		}



		return true;
	}

	/// <summary>
	/// Used when the declaring type name is unknown. The occurrence is rejected when it is not
	/// followed by '(' or '=', the qualifier is a known type, the character two before the name is
	/// not ')', and the name is neither ToString nor GetEnumerator. For example, "Color.Red" is
	/// rejected when Color is a registered type.
	/// </summary>
	private static bool IsExcludedUnqualifiedMember(string line, string qualifier, string memberName, int position)
	{


		char nextChar;
		if (position + memberName.Length < line.Length)
		{
			nextChar = TextScanner.NextNonSpaceChar(line, position + memberName.Length);
		}
		else
		{
			nextChar = '\0';
		}
		switch (nextChar)
		{
			case '(':
				break;
			case '=':
				break;
			default:
				if (position > 1 && line[position - 2] != ')' && memberName != "ToString" && memberName != "GetEnumerator" && TypeRegistry.Current.IsKnownType(qualifier))
				{
					return true;
				}
				break;
		}


		return false;
	}

	/// <summary>
	/// Returns true when the qualifier cannot denote the declaring type or one of its instances. An
	/// empty qualifier is always rejected.
	/// </summary>
	public static bool IsExcludedByQualifier(MemberScope scope, string typeName, int typeParameterCount, List<string> superTypes, bool isStatic, string qualifier, string fullTypeName, CodeOrigin origin, MemberInfo member)
	{
		// Check that the preceding expression can reasonably express the type that the member belongs to:
		if (qualifier.Length == 0)
		{
			return true;
		}

		bool membership;
		// A static member reached through a qualifier ending in ')' is accepted only when the
		// whole qualifier is a creation in parentheses, such as "(new Foo())" for type Foo: the
		// paren at 0 closes at the last character.
		if (isStatic && StringHelper.EndsWith(qualifier, ')'))
		{
			if (StringHelper.StartsWith(qualifier, "(" + Keywords.NewKeyword + " " + typeName + "("))
			{
				int openPos = qualifier.IndexOf('(');
				if (BracketHelper.FindClosingParen(qualifier, openPos) == qualifier.Length - 1)
				{
					return false;
				}
			}
			return true; // It's a cast to something else, which couldn't have a member matching this name.
		}
		membership = false;


		// At class level, a static member needs a qualifier naming its own type or one of
		// superTypes.
		if (scope == MemberScope.ClassLevel)
		{
			if (isStatic)
			{
				if (TypeNameHelper.NamesMatch(qualifier, typeName))
				{
					return false;
				}
				if (membership)
				{
					if (qualifier == Keywords.ThisKeyword || qualifier == Keywords.BaseKeyword)
					{
						return false;
					}
					string baseName;
					string typeArguments;
					string staticQualifier;
					if (TypeNameHelper.TrySplitTypeName(qualifier, out baseName, out typeArguments, out staticQualifier, App.AllowsNamespaceAccess, false))
					{
						if (TypeNameHelper.NamesMatch(baseName, typeName)) // Fully qualified type name
						{
							return false;
						}
					}
				}

				if (superTypes != null) // It can be a member of a superclass:
				{
					// superTypes is scanned from its last entry to its first; any name match
					// accepts.
					for (int index = superTypes.Count - 1; index >= 0; index--)
					{
						if (TypeNameHelper.NamesMatch(qualifier, superTypes[index]))
						{
							return false;
						}
					}
				}



				return true;
			}
			else
			{
				// At class level, an instance member accepts this, or base when superTypes has any
				// entry (superTypes must be non-null here). Otherwise the qualifier must parse as
				// the root type name or a type equal to or derived from fullTypeName; anything
				// that does not parse is rejected.
				if (qualifier == Keywords.ThisKeyword)
				{
					return false;
				}
				if (qualifier == Keywords.BaseKeyword && superTypes.Count > 0)
				{
					return false;
				}
				// Maybe it's a namespace or type name:
				string baseName;
				string typeArguments;
				string staticQualifier;

				if (TypeNameHelper.TrySplitTypeName(qualifier, out baseName, out typeArguments, out staticQualifier, App.AllowsNamespaceAccess, false))
				{
					if (TypeNameHelper.NamesMatch(baseName, LanguageInfo.Current.RootTypeName))
					{
						return false;
					}

					// The number of type arguments in the qualifier selects the overload of the
					// generic type to look up.
					int argumentCount = typeArguments.Length > 0 ? GenericHelper.CountTypeArguments(typeArguments) : 0;
					TypeNode typeNode = TypeRegistry.Current.FindType(baseName, argumentCount);
					if (TypeRegistry.Current.IsSameOrDerivedType(typeNode, fullTypeName, typeParameterCount))
					{
						return false;
					}
					return true;
				}
				else
				{
					return true;
				}
			}
		}
		else
		{
			if (isStatic)
			{
				// Maybe the qualifier is a type name with generic arguments:
				string baseName;
				TypeNode typeNode;

				// The generic shape of the qualifier must match the member's type: "List<int>"
				// with typeParameterCount 0 is rejected, and "Foo" with typeParameterCount 1 is
				// rejected.
				if (StringHelper.EndsWith(qualifier, '>'))
				{
					if (typeParameterCount == 0)
					{
						return true;
					}
					else
					{
						int anglePos = qualifier.IndexOf('<');
						if (anglePos > -1)
							baseName = qualifier.Substring(0, anglePos).TrimEnd(System.Array.Empty<char>());
						else
							return true;
					}
				}
				else
				{
					if (typeParameterCount > 0) // It can't be a non-generic type name:
					{
						return true;
					}
					else
					{
						baseName = qualifier;
					}
				}


				// A static match needs the same name, or a registered type derived from typeName;
				// the lookup uses 0 type arguments.
				if (TypeNameHelper.NamesMatch(baseName, typeName))
				{
					return false;
				}
				typeNode = TypeRegistry.Current.FindType(baseName, 0);
				if (TypeRegistry.Current.IsSameOrDerivedType(typeNode, typeName, typeParameterCount))
				{
					return false;
				}
				if (membership == false)
				{
					return true;
				}
			}


			if (isStatic == false || membership)
			{
				string baseName, typeArguments, staticQualifier;
				if (StringHelper.StartsWith(qualifier, "(" + Keywords.NewKeyword + " " + typeName + "("))
				{
					int openPos = qualifier.IndexOf('(');
					if (BracketHelper.FindClosingParen(qualifier, openPos) == qualifier.Length - 1)
					{
						return false;
					}
				}

				if (TypeNameHelper.TrySplitTypeName(qualifier, out baseName, out typeArguments, out staticQualifier, false, false))
				{
					int argumentCount = typeArguments.Length > 0 ? GenericHelper.CountTypeArguments(typeArguments) : 0;
					// With namespace access and a known member, static-qualifier parts must agree.
					// One side having one while the other lacks it rejects, except that the type
					// "System.Array" accepts a qualifier with one. Context flags on the member
					// then decide some cases early.
					if (App.AllowsNamespaceAccess && member != null)
					{
						if (staticQualifier.Length > 0 && member.StaticQualifier.Length == 0)
						{
							if (typeName == "System.Array")
							{
								return false;
							}
							return true;
						}
						else if (staticQualifier.Length == 0 && member.StaticQualifier.Length > 0)
						{
							return true;
						}

						if (member.InParameterizedContext)
						{
							if (staticQualifier.Length == 0 && member.StaticQualifier.Length == 0)
							{
								return false;
							}
							else if (staticQualifier.Length > 0 && member.StaticQualifier.Length > 0)
							{
								return false;
							}
						}
						else if (member.InParameterlessContext)
						{
							if (TypeNameHelper.NamesMatch(baseName, typeName))
							{
								return false;
							}

							TypeNode contextType = TypeRegistry.Current.FindType(baseName, argumentCount);
							if (TypeRegistry.Current.IsSameOrDerivedType(contextType, fullTypeName, typeParameterCount))
							{
								return false;
							}
						}
					}
					else if (staticQualifier.Length > 0)
					{
						return true;
					}


					// Type arguments on the qualifier must exist exactly when the member's type is
					// generic.
					if (typeParameterCount == 0 && typeArguments.Length > 0)
					{
						return true;
					}
					if (typeParameterCount > 0 && typeArguments.Length == 0)
					{
						return true;
					}
					if (TypeNameHelper.NamesMatch(baseName, typeName))
					{
						return false;
					}
					TypeNode qualifierType = TypeRegistry.Current.FindType(baseName, argumentCount);
					if (TypeRegistry.Current.IsSameOrDerivedType(qualifierType, fullTypeName, typeParameterCount))
					{
						return false;
					}

				}
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Shared, static cache of ParseMemberAccess results, keyed by the trimmed expression after
	/// accessor stripping.
	/// </summary>
	static readonly Dictionary<string, MemberReferenceChecker.CachedAccessInfo> accessCache;

	/// <summary>
	/// Holds one parse result as read-only fields; hadAccessorCall is not stored.
	/// </summary>
	private class CachedAccessInfo
	{
		public readonly string PrecedingExpression = "";
		public readonly bool IsQualified;
		public readonly string MemberName = "";
		public CachedAccessInfo(string precedingExpression, bool isQualified, string memberName)
		{
			PrecedingExpression = precedingExpression;
			IsQualified = isQualified;
			MemberName = memberName;
		}
	}
}
