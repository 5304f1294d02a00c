/*
 * Decides whether an occurrence of a name at a given index in one source line counts as a
 * reference to a method, type or local, and extracts the surrounding pieces: qualifier, text
 * range, type arguments, assignment operator and assigned value. IsMethodMatch, IsTypeMatch and
 * IsLocalMatch all run IsExcluded, which chains the private predicates in a fixed order, and most
 * rules switch on App flags. GetQualifier and ParseExpression memoise results in two static
 * dictionaries keyed only by input text. These caches are shared by every caller and are emptied
 * only by ClearCaches.
 */
using System.Collections.Generic;

internal static class ReplacementMethods
{
	/// <summary>
	/// Keyed by the expression after trimming and after any trailing element-access call has been
	/// stripped. isElementAccess is therefore not stored and is recomputed on every call.
	/// </summary>
	private static readonly Dictionary<string, ParsedExpression> _parsedExpressionCache = new Dictionary<string, ParsedExpression>();
	/// <summary>
	/// Key is the line with the decimal index appended, e.g. line "a.b" at index 2 gives "a.b2".
	/// </summary>
	private static readonly Dictionary<string, string> _qualifierCache = new Dictionary<string, string>();
	/// <summary>
	/// Immutable snapshot of the three ParseExpression outputs that are cached.
	/// </summary>
	private sealed class ParsedExpression
	{
		public readonly string Qualifier = "";
		public readonly bool IsQualified;
		public readonly string MemberName = "";
		public ParsedExpression(string qualifier, bool isQualified, string memberName)
		{
			Qualifier = qualifier;
			IsQualified = isQualified;
			MemberName = memberName;
		}
	}

	/// <summary>
	/// Cached results depend on App flags that are not part of either key, so entries made under
	/// one flag setting would be returned unchanged after the flags change unless this is called.
	/// </summary>
	public static void ClearCaches()
	{
		_parsedExpressionCache.Clear();
		_qualifierCache.Clear();
	}

	/// <summary>
	/// Returns false with start and end at -1 only when _g2389._g2397 holds for the position but
	/// GetQualifier finds no qualifier. Otherwise start is where _g2979._g2992 places the qualifier
	/// (or index when unqualified), and end is just past the name. Example: unqualified "Count" at
	/// 4 gives start 4, end 9.
	/// </summary>
	public static bool TryGetMemberRange(string line, string name, int index, out string qualifier, out int start, out int end)
	{
		if (_g2389._g2397(line, index))
		{
			qualifier = GetQualifier(line, index);
			if (qualifier.Length > 0)
				start = _g2979._g2992(line, qualifier, index - 1);
			else
			{
				start = -1;
				end = -1;
				return false;
			}
		}
		else
		{
			qualifier = "";
			start = index;
		}
		// The range never includes text after the name such as an argument list; TryGetCallRange
		// is the variant that does.
		end = index + name.Length;
		return true;
	}

	/// <summary>
	/// Qualifier and start are resolved as in TryGetMemberRange. end is then pushed past any
	/// type-argument group and argument list, with rules chosen by App._g40 and the method's flags.
	/// typeArguments keeps the raw group text including its delimiters, or "" when there is none.
	/// </summary>
	public static bool TryGetCallRange(string line, string name, int index, _g339 method, out string qualifier, out int start, out int end, out string typeArguments)
	{
		if (_g2389._g2397(line, index))
		{
			qualifier = GetQualifier(line, index);
			if (qualifier.Length > 0)
				start = _g2979._g2992(line, qualifier, index - 1);
			else
			{
				start = -1;
				end = -1;
				typeArguments = "";
				return false;
			}
		}
		else
		{
			qualifier = "";
			start = index;
		}
		// Every App._g40 path first sets typeArguments to "", so a later branch only has to
		// overwrite it when a group is actually found.
		if (App._g40)
		{
			typeArguments = "";
			// For these methods a following parenthesis is included only when _g345 is 0 and the
			// group is the empty "()". Otherwise the group is included whole, using the position
			// _g165._g173 gives for its opening parenthesis.
			if (method is { _g342 : true, _g344 : false })
			{
				if (index + name.Length < line.Length && Copyright_LorriVik_g3001._g3070(line, index + name.Length) == '(')
				{
					// The character test above only checks what sits after the name; IndexOf then
					// fetches the real position of '(' so the matching search starts from it.
					int openParen = line.IndexOf('(', index + name.Length);
					if (method is { _g345 : 0 })
					{
						if (Copyright_LorriVik_g3001._g3070(line, openParen + 1) == ')')
							end = 1 + line.IndexOf(')', openParen + 1);
						else
							end = index + name.Length;
					}
					else
						end = 1 + _g165._g173(line, openParen);
				}
				else
					end = index + name.Length;
			}
			else
			{
				// All other methods may carry a "(Of ...)" or "<...>" group, which is copied to
				// typeArguments. An argument list that follows that group is then included in the
				// range.
				int afterName = index + name.Length;
				if (afterName < line.Length)
				{
					char nextChar = Copyright_LorriVik_g3001._g3070(line, afterName);
					if (nextChar == '(')
					{
						int openParen = line.IndexOf('(', afterName);
						int closeParen = _g165._g173(line, openParen);
						// Example: "Foo(Of T)(x)" with Foo at 0 gives afterName 3, openParen 3 and
						// the group closing at 8. typeArguments is "(Of T)"; '(' sits at 9, so end
						// is 1 plus the match of 9, which is 12 (the whole line).
						if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, openParen, "(Of ", false, false, true))
						{
							// An unmatched group leaves end at afterName with no type arguments.
							if (closeParen == -1)
								end = afterName;
							else
							{
								typeArguments = line.Substring(openParen, 1 + closeParen - openParen);
								if (closeParen + 1 < line.Length && Copyright_LorriVik_g3001._g3070(line, closeParen + 1) == '(')
								{
									openParen = line.IndexOf('(', closeParen + 1);
									end = 1 + _g165._g173(line, openParen);
								}
								else
									end = closeParen + 1;
							}
						}
						else
							end = closeParen + 1;
					}
					else if (nextChar == '<')
					{
						// Example: "List<int>(n)" with List at 0 gives openAngle 4, closeAngle 8
						// and typeArguments "<int>". The '(' at 9 then makes end 12.
						int openAngle = line.IndexOf('<', afterName);
						int closeAngle = _g165._g195(line, openAngle);
						if (closeAngle == -1)
							end = afterName;
						else
						{
							typeArguments = line.Substring(openAngle, 1 + closeAngle - openAngle);
							if (closeAngle + 1 < line.Length && Copyright_LorriVik_g3001._g3070(line, closeAngle + 1) == '(')
							{
								int openParen = line.IndexOf('(', closeAngle + 1);
								end = 1 + _g165._g173(line, openParen);
							}
							else
								end = closeAngle + 1;
						}
					}
					else
						end = afterName;
				}
				else
					end = afterName;
			}
		}
		else if (method is { _g342 : true })
		{
			// Outside App._g40 a _g342 method's range stops at the name, even if parentheses
			// follow.
			end = index + name.Length;
			typeArguments = "";
		}
		else
		{
			// _g3179._g3217 supplies the argument list position and the type arguments; -1 yields
			// end -1, which the check below turns into false.
			int argumentsStart = _g3179._g3217(line, index, name, out typeArguments);
			if (argumentsStart > -1)
				end = 1 + _g165._g173(line, argumentsStart);
			else
				end = -1;
		}
		// Catches the -1 results as well as a zero-width range.
		if (end <= index)
			return false;
		return true;
	}

	/// <summary>
	/// The value and operator are filled only when the first non-blank text after the name is an
	/// assignment operator. A lone '=' counts only when it is not "==", and compound forms are
	/// tested in the order shown.
	/// </summary>
	public static bool TryGetAssignment(string line, string name, int index, out string value, out string assignmentOperator)
	{
		value = "";
		assignmentOperator = "";
		string qualifiedName = _g3179._g3242(line, index + name.Length, _g3177.None);
		// Under App._g40 only the qualified name may stand before the assignment. The prefix up to
		// the start of the qualifier, index minus the extra qualifier length, must be blank.
		// Example: if _g3179._g3242 yields "a.b" for name "b" at index 4, characters 0 to 1 must
		// be whitespace.
		if (App._g40 && line.Substring(0, index - (qualifiedName.Length - name.Length)).Trim().Length != 0)
			return false;
		string remainder = line.Substring(index + name.Length).TrimStart();
		if (_g2979._g2983(remainder, '=') && !_g2979._g2985(remainder, "=="))
			assignmentOperator = "=";
		else if (_g2979._g2985(remainder, "+="))
			assignmentOperator = "+=";
		else if (_g2979._g2985(remainder, "-="))
			assignmentOperator = "-=";
		else if (_g2979._g2985(remainder, "*="))
			assignmentOperator = "*=";
		else if (_g2979._g2985(remainder, "/="))
			assignmentOperator = "/=";
		else if (_g2979._g2985(remainder, "&="))
			assignmentOperator = "&=";
		else if (_g2979._g2985(remainder, "|="))
			assignmentOperator = "|=";
		else if (_g2979._g2985(remainder, "^="))
			assignmentOperator = "^=";
		if (assignmentOperator.Length > 0)
		{
			// The operator is searched again in the full line from just after the name, so the
			// value is everything after that occurrence, trimmed.
			int operatorIndex = _g2979._g2990(line, assignmentOperator, index + name.Length);
			// Under App._g43 a plain "=" for which _g165._g184 holds with _g163.Curly yields an
			// empty value, though the method still returns true.
			if (App._g43)
				value = assignmentOperator == "=" && _g165._g184(line, operatorIndex, _g163.Curly) ? "" : line.Substring(operatorIndex + assignmentOperator.Length).Trim();
			else
				value = line.Substring(operatorIndex + assignmentOperator.Length).Trim();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same operator detection as TryGetAssignment, but it starts after the group that opens at
	/// openParen, e.g. "arr(i) += 1" gives "+=" and "1".
	/// </summary>
	public static bool TryGetIndexerAssignment(string line, int openParen, out string value, out string assignmentOperator)
	{
		value = "";
		assignmentOperator = "";
		// Under App._g40, when the text before the parenthesis is exactly the name that precedes
		// it, the statement is not treated as an element assignment.
		if (App._g40)
		{
			string precedingName = _g3179._g3242(line, openParen, _g3177.None);
			if (line.Substring(0, openParen).Trim() == precedingName)
				return false;
		}
		// No matching close for the group means no assignment can be found, and both outputs stay
		// empty.
		int closeParen = _g165._g173(line, openParen);
		if (closeParen > -1)
		{
			string remainder = line.Substring(closeParen + 1).TrimStart();
			if (_g2979._g2983(remainder, '=') && !_g2979._g2985(remainder, "=="))
				assignmentOperator = "=";
			else if (_g2979._g2985(remainder, "+="))
				assignmentOperator = "+=";
			else if (_g2979._g2985(remainder, "-="))
				assignmentOperator = "-=";
			else if (_g2979._g2985(remainder, "*="))
				assignmentOperator = "*=";
			else if (_g2979._g2985(remainder, "/="))
				assignmentOperator = "/=";
			else if (_g2979._g2985(remainder, "&="))
				assignmentOperator = "&=";
			else if (_g2979._g2985(remainder, "|="))
				assignmentOperator = "|=";
			else if (_g2979._g2985(remainder, "^="))
				assignmentOperator = "^=";
			if (assignmentOperator.Length > 0)
			{
				int operatorIndex = _g2979._g2990(line, assignmentOperator, closeParen + 1);
				value = line.Substring(operatorIndex + assignmentOperator.Length).Trim();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reads backwards over the separator before index: two characters for "::" or "-&gt;" when
	/// App._g50 is set, two for a '?' before the separator under the listed flags, otherwise one.
	/// The text ending there comes from _g3179._g3242. Callers must pass index of at least 1, and
	/// line[index - 2] is also read in those cases.
	/// </summary>
	public static string GetQualifier(string line, int index)
	{
		// The cache is consulted before any flag is checked, so a line and index pair seen once
		// keeps its first answer until ClearCaches.
		if (_qualifierCache.TryGetValue(line + index.ToString(), out string cached))
			return cached;
		string qualifier;
		if (App._g50)
		{
			if (line[index - 1] == ':' && line[index - 2] == ':')
				qualifier = _g3179._g3242(line, index - 2, _g3177.None).Trim();
			else if (line[index - 1] == '>' && line[index - 2] == '-')
				qualifier = _g3179._g3242(line, index - 2, _g3177.None).Trim();
			else if (App._g37)
			{
				// index - 2 > 0 requires index of at least 3, so a '?' at position 0 is never
				// treated as part of the separator.
				if (index - 2 > 0 && line[index - 2] == '?')
					qualifier = _g3179._g3242(line, index - 2, _g3177.None).Trim();
				else
					qualifier = _g3179._g3242(line, index - 1, _g3177.None).Trim();
			}
			else
				qualifier = _g3179._g3242(line, index - 1, _g3177.None).Trim();
		}
		else if (App._g38 || App._g30 || App._g39)
		{
			if (index - 2 > 0 && line[index - 2] == '?')
				qualifier = _g3179._g3242(line, index - 2, _g3177.None).Trim();
			else
				qualifier = _g3179._g3242(line, index - 1, _g3177.None).Trim();
		}
		else
			qualifier = _g3179._g3242(line, index - 1, _g3177.None).Trim();
		// A qualifier that passes the '(' test is matched from position 0. It is kept whole when
		// the group spans it all, e.g. "(a+b)", or when a '.' follows the group, e.g. "(x).y".
		// Otherwise only the text after the group is kept and cached, e.g. "(Foo)bar" gives "bar".
		if (_g2979._g2983(qualifier, '('))
		{
			int closeParen = _g165._g173(qualifier, 0);
			if (closeParen == qualifier.Length - 1)
			{
				_qualifierCache.Add(line + index.ToString(), qualifier);
				return qualifier;
			}
			if (qualifier[closeParen + 1] == '.')
			{
				_qualifierCache.Add(line + index.ToString(), qualifier);
				return qualifier;
			}
			string castOperand = qualifier.Substring(closeParen + 1).TrimStart();
			_qualifierCache.Add(line + index.ToString(), castOperand);
			return castOperand;
		}
		// A leading _g2497 word plus a space is dropped, so only the following text is cached and
		// returned.
		if (_g2979._g2985(qualifier, Copyright_LorriVik_g2461._g2497 + " "))
			qualifier = qualifier.Substring(Copyright_LorriVik_g2461._g2497.Length + 1);
		_qualifierCache.Add(line + index.ToString(), qualifier);
		return qualifier;
	}

	/// <summary>
	/// Unqualified names at global scope never match. Everything else must pass IsExcluded. A
	/// qualified match at class or global scope must also pass the qualifier checks, unless the
	/// method's flag routes it through IsExcludedConstructorCall.
	/// </summary>
	public static bool IsMethodMatch(string line, string name, int index, Scope scope, bool isStaticMember, string declaringType, int typeParameterCount, List<string> baseTypes, string qualifier, string memberName, _g339 method, bool checkAssignment, _g210 codeOrigin, List<_g3928> arguments, bool checkArgumentTypes, bool checkUnqualifiedArgumentTypes, bool excludeCallsWithArguments = false, bool checkStandaloneCall = false)
	{
		if (qualifier.Length == 0 && scope == Scope.Global)
			return false;
		if (IsExcluded(line, index, name, qualifier, false, checkAssignment, codeOrigin, scope, method, arguments, checkArgumentTypes, checkUnqualifiedArgumentTypes, excludeCallsWithArguments, checkStandaloneCall))
			return false;
		if (qualifier.Length > 0)
		{
			if (method is not { Copyright_LorriVik_g341 : true })
			{
				if (scope == Scope.ClassLevel || scope == Scope.Global)
				{
					// Without a declaring type only the character after the name can rule the
					// match out; with one, the full qualifier comparison applies.
					if (declaringType.Length == 0)
					{
						if (IsExcludedByFollowingChar(line, qualifier, name, index))
							return false;
					}
					else if (IsQualifierMismatch(scope, declaringType, typeParameterCount, baseTypes, isStaticMember, qualifier, memberName, codeOrigin, method))
						return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Same flow as IsMethodMatch with isType set and no method. Here the qualifier checks apply in
	/// every scope, not only class and global.
	/// </summary>
	public static bool IsTypeMatch(string line, string name, int index, Scope scope, bool isStaticMember, string declaringType, int typeParameterCount, List<string> baseTypes, string qualifier, string memberName, bool checkAssignment, _g210 codeOrigin, bool checkStandaloneCall = false)
	{
		if (qualifier.Length == 0 && scope == Scope.Global)
			return false;
		if (IsExcluded(line, index, name, qualifier, true, checkAssignment, codeOrigin, scope, null!, null!, false, false, false, checkStandaloneCall))
			return false;
		if (qualifier.Length > 0)
		{
			if (declaringType.Length == 0)
			{
				if (IsExcludedByFollowingChar(line, qualifier, name, index))
					return false;
			}
			else if (IsQualifierMismatch(scope, declaringType, typeParameterCount, baseTypes, isStaticMember, qualifier, memberName, codeOrigin, null!))
				return false;
		}
		return true;
	}

	/// <summary>
	/// A local is only ever unqualified, user code and local scope, so only the exclusion rules are
	/// needed.
	/// </summary>
	public static bool IsLocalMatch(string line, string name, int index, bool checkAssignment, bool checkStandaloneCall = false)
	{
		if (IsExcluded(line, index, name, "", true, checkAssignment, _g210.UserCode, Scope.Local, null!, null!, false, false, false, checkStandaloneCall))
			return false;
		return true;
	}

	/// <summary>
	/// equalsIndex is the first '=' in the line as found by the helper. Non-types are excluded
	/// unless they sit after that '=': in "x = y" with '=' at 2, y at 4 stays and x at 0 is
	/// excluded. With App._g44 set, types are never excluded here.
	/// </summary>
	private static bool IsExcludedByAssignment(string line, bool isType, int index, char nextChar)
	{
		int equalsIndex = Copyright_LorriVik_g3001._g3054(line, '=', 0);
		if (isType)
		{
			if (!App._g44)
			{
				// A type before the '=' survives only when directly followed by '=' or ','. With
				// no '=' at all it must end the line or be followed by ';' or ','.
				if (equalsIndex > -1)
				{
					if (index < equalsIndex && nextChar != '=' && nextChar != ',')
						return true;
				}
				else
				{
					switch (nextChar)
					{
						case '\0':
						case ';':
						case ',':
							break;
						default:
							return true;
					}
				}
			}
		}
		else if (equalsIndex == -1 || index < equalsIndex)
			return true;
		return false;
	}

	/// <summary>
	/// Returns true when the word just before an unqualified name shows it is being declared,
	/// modified or used in a way that should not be replaced. The word lists depend on App flags,
	/// and the App._g40 checks run even when _g2490 rejects the word.
	/// </summary>
	private static bool IsExcludedByPrecedingWord(string line, string precedingWord, _g339 method, string name, int index)
	{
		if (Copyright_LorriVik_g2461._g2490(precedingWord))
		{
			// The _g2497 word excludes every candidate except a method whose flag routes it
			// through IsExcludedConstructorCall.
			if (method is not { Copyright_LorriVik_g341 : true })
			{
				if (precedingWord == Copyright_LorriVik_g2461._g2497)
					return true;
			}
			if (App._g44)
			{
				if (precedingWord == "As")
					return true;
				if (precedingWord == "Of")
					return true;
				// A null method means a type or local. Those are excluded after the override-style
				// modifiers, while real methods are excluded after "Dim" or "Const".
				if (method == null)
				{
					if (precedingWord == "MustOverride" || precedingWord == "Overrides" || precedingWord == "Overridable" || precedingWord == "NotOverridable" || precedingWord == "Overloads")
						return true;
				}
				else
				{
					if (precedingWord == "Dim" || precedingWord == "Const")
						return true;
				}
			}
			else
			{
				switch (precedingWord)
				{
					case "private":
					case "public":
					case "static":
					case "protected":
					case "internal":
					case "abstract":
					case "const":
						return true;
				}
			}
			if (App._g47)
			{
				if (precedingWord == "readonly" || precedingWord == "as" || precedingWord == "is" || precedingWord == "sealed" || precedingWord == "override")
					return true;
			}
			else if (App.Copyright_LorriVik_g46)
			{
				if (precedingWord == "instanceof" || precedingWord == "final")
					return true;
			}
		}
		if (App._g40)
		{
			if (precedingWord == "AddressOf")
				return true;
			if (precedingWord == "Of")
				return true;
			// After "Is" or "IsNot" the name is excluded only when the line text at index differs
			// from name and a "TypeOf" occurs earlier in the line.
			if (precedingWord == "Is" || precedingWord == "IsNot")
			{
				if (line.Substring(index, name.Length) != name)
				{
					int typeOfIndex = Copyright_LorriVik_g3001._g3055(line, "TypeOf", 0, true);
					if (typeOfIndex > -1 && typeOfIndex < index)
						return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Runs only with a non-null method (IsExcluded guarantees it). Checks in order: the text
	/// before the call; what follows the name when _g344 is false; the argument count and types
	/// against the method's bounds; and member access chained onto the call result. Any failing
	/// check returns true at once.
	/// </summary>
	private static bool IsExcludedByMethodShape(string line, _g339 method, int index, int start, string name, string qualifier, char nextChar, int end, List<_g3928> arguments, bool checkStandaloneCall, bool excludeCallsWithArguments, bool checkArgumentTypes, bool checkUnqualifiedArgumentTypes, Scope scope)
	{
		// Under App._g40, unqualified class-level names that _g4084._g3984._g3125 accepts are
		// excluded before anything else.
		if (qualifier.Length == 0 && scope == Scope.ClassLevel && App._g40 && method is not null && _g4084._g3984._g3125(name))
			return true;
		bool isIndexedProperty;
		if (start > 0)
		{
			// Methods without any of the three flags must start the statement. Text before them is
			// allowed only as a "Sub"/"Function" header ending in a parenthesised group (under
			// App._g44), after a trailing "->" or "=>", or when it contains '(' and _g2979._g2980
			// of it equals "for(".
			if (!method._g342 && !method._g340 && !method.Copyright_LorriVik_g341)
			{
				string preceding = line.Substring(0, start).Trim();
				if (preceding.Length > 0)
				{
					if (App._g44)
					{
						bool isLambdaHeader = false;
						if (_g2979._g2984(preceding, ')'))
						{
							int openParen = _g165._g178(preceding, preceding.Length - 1);
							if (openParen > 0)
							{
								string beforeParen = preceding.Substring(0, openParen).TrimEnd();
								if (Copyright_LorriVik_g3001._g3032(beforeParen, -1, "Sub", false, false, true) || Copyright_LorriVik_g3001._g3032(beforeParen, -1, "Function", false, false, true))
									isLambdaHeader = true;
							}
						}
						if (!isLambdaHeader)
							return true;
					}
					else if (!_g2979._g2987(preceding, "->") && !_g2979._g2987(preceding, "=>"))
						if (preceding.IndexOf('(') <= -1 || _g2979._g2980(preceding) != "for(")
							return true;
				}
			}
			// The _g2497 word directly before the qualified start excludes every method whose flag
			// does not route it through IsExcludedConstructorCall.
			if (!method.Copyright_LorriVik_g341)
				if (Copyright_LorriVik_g3001._g3032(line, start - 1, Copyright_LorriVik_g2461._g2497, true, true, true))
					return true;
		}
		if (!method._g344)
		{
			// With checkStandaloneCall under App._g40, a call whose group text is non-empty is
			// excluded outright when excludeCallsWithArguments is set. Otherwise it is excluded
			// only when it forms the whole statement.
			if (nextChar == '(' && App._g40 && checkStandaloneCall)
			{
				int openParen = line.IndexOf('(', index);
				int closeParen = _g165._g173(line, openParen);
				if (closeParen > -1 && _g165.Copyright_LorriVik_g171(line, openParen, closeParen).Length > 0)
				{
					if (excludeCallsWithArguments)
					{
						return true;
					}
					else
					{
						// Example: in "Foo(1)" start is 0 and the statement end is 5, so the span
						// length 6 equals the trimmed line length and the call is excluded.
						int statementEnd = _g165._g193(line, openParen);
						if (line.Substring(start, 1 + statementEnd - start).Length == line.Trim().Length)
							return true;
					}
				}
			}
			else if (nextChar == '(' && App._g40 && !checkStandaloneCall)
			{
				// Without checkStandaloneCall, any non-empty group text after the name excludes
				// the match under App._g40.
				int openParen = line.IndexOf('(', index);
				if (_g165.Copyright_LorriVik_g171(line, openParen).Length > 0)
				{
					return true;
				}
			}
			else if (nextChar == '(' && !App._g40)
			{
				// Outside App._g40, a following '(' always excludes _g342 methods, and excludes
				// the rest when their group text is non-empty.
				if (method._g342)
				{
					return true;
				}
				int openParen = line.IndexOf('(', index);
				if (_g165.Copyright_LorriVik_g171(line, openParen).Length > 0)
				{
					return true;
				}
			}
			else
			{
				// No '(' follows. Outside App._g40 that excludes any method lacking _g342.
				// Otherwise a qualified name is checked as text, with "::" and "->" normalised to
				// '.' under App._g45, and an unqualified one is checked against two lookups.
				if (!App._g40 && !method._g342)
				{
					return true;
				}
				else if (qualifier.Length > 0)
				{
					string qualifiedText = line.Substring(start, end - start);
					if (App._g45)
						qualifiedText = qualifiedText.Replace("::", ".").Replace("->", ".");
					if (_g4084._g3984._g3149(qualifiedText))
					{
						return true;
					}
				}
				else
				{
					if (_g4084._g3984._g3124(name))
					{
						return true;
					}
					else if (_g4084._g3984._g3130(name, out bool ignored))
					{
						return true;
					}
				}
			}
		}
		// A _g342 method with _g344 under App._g40 is handled like an ordinary method for the
		// argument checks below.
		isIndexedProperty = App._g40 && method._g342 && method._g344;
		if (!method._g342 || isIndexedProperty)
		{
			if (line.Length > end)
			{
				string typeArguments;
				if (App._g40)
				{
					// Two-character comparisons ("==", "!=", "<=", ">=") after the name exclude
					// only methods without _g340 that are not indexed properties. Any other pair
					// ending in '=' (e.g. "+=") excludes all, as does '=' followed by another
					// character. A lone trailing "=" is never examined, because at least two
					// characters are required.
					string following = line.Substring(end).Trim();
					if (following.Length >= 2)
					{
						if (following[1] == '=')
						{
							if (following[0] == '=' || following[0] == '!' || following[0] == '<' || following[0] == '>')
							{
								if (!method._g340 && !isIndexedProperty)
									return true;
							}
							else
								return true;
						}
						else if (following[0] == '=')
							return true;
					}
				}
				// Here _g345 serves as the upper bound on arguments and the other count as the
				// lower bound. An empty list counts as zero arguments; otherwise the comma split
				// decides the count.
				int argumentsStart = _g3179._g3217(line, index, name, out typeArguments);
				if (argumentsStart > -1)
				{
					if (method._g345 > 0)
					{
						string argumentList = _g165.Copyright_LorriVik_g171(line, argumentsStart);
						int argumentCount;
						if (argumentList.Length == 0)
							argumentCount = 0;
						else
							argumentCount = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentList, ',', false).Length;
						if (argumentCount < method.Copyright_LorriVik_g346)
							return true;
						// Extra arguments are tolerated only when _g347 is set, and argument types
						// are compared only when the count fits within the upper bound.
						if (argumentCount > method._g345)
						{
							if (!method._g347)
								return true;
						}
						else if (arguments is not null)
						{
							// Unqualified argument-type checks can be enabled on their own, so
							// qualified calls skip the type comparison unless checkArgumentTypes
							// is set.
							if (checkArgumentTypes || (checkUnqualifiedArgumentTypes && qualifier.Length == 0))
							{
								if (argumentList.Length > 0 && _g2724.Copyright_LorriVik_g2731(Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentList, ',', false), method._g345, method, arguments))
									return true;
							}
						}
					}
					// A member access chained directly onto the call result, e.g. "f(x).y",
					// excludes plain methods. Under App._g45 "->" and "::" count as access too.
					if (!method._g340 && !isIndexedProperty)
					{
						int closeParen = _g165._g173(line, argumentsStart);
						if (closeParen > -1 && closeParen + 1 < line.Length)
						{
							if (App._g45)
							{
								if (line[closeParen + 1] == '.' || Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, closeParen + 1, "->", false, true, true) || Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, closeParen + 1, "::", false, true, true))
									return true;
							}
							else
							{
								if (line[closeParen + 1] == '.')
									return true;
							}
						}
					}
				}
				else if (App._g40)
				{
					if (method.Copyright_LorriVik_g346 > 0)
						return true;
					else if (!method._g340 && !method._g342)
						return true;
				}
				else
					return true;
			}
			else if (App._g40)
			{
				if (method.Copyright_LorriVik_g346 > 0)
					return true;
			}
			else
				return true;
		}
		return false;
	}

	/// <summary>
	/// A type name followed by '(' is excluded unless checkStandaloneCall is set. In that case it
	/// is excluded only when the call has group text and covers the whole statement, the same span
	/// test used for methods.
	/// </summary>
	private static bool IsExcludedTypeCall(string line, char nextChar, bool checkStandaloneCall, int index, int start, string qualifier, string name, Scope scope)
	{
		if (nextChar == '(')
		{
			if (checkStandaloneCall)
			{
				int openParen = line.IndexOf('(', index);
				int closeParen = _g165._g173(line, openParen);
				if (closeParen > -1 && _g165.Copyright_LorriVik_g171(line, openParen, closeParen).Length > 0)
				{
					int statementEnd = _g165._g193(line, openParen);
					if (line.Substring(start, 1 + statementEnd - start).Length == line.Trim().Length)
						return true;
				}
			}
			else
				return true;
		}
		// Unqualified class-level names that _g4084._g3984._g3124 accepts are excluded as types
		// too.
		if (qualifier.Length == 0 && scope == Scope.ClassLevel && _g4084._g3984._g3124(name))
			return true;
		return false;
	}

	/// <summary>
	/// Detects positions where a name is used as a type in an expression context, such as a cast,
	/// typeof-like operator, generic argument or a following operator keyword. Under App._g40 it
	/// applies to types and to methods that have _g342 set or a lower bound of 0. Elsewhere it
	/// applies to types and _g342 methods only.
	/// </summary>
	private static bool IsExcludedTypeContext(string line, _g339 method, bool isType, char nextChar, int index, string name, int end, string precedingWord)
	{
		if (App._g40)
		{
			if (!isType && (method == null || (!method._g342 && method.Copyright_LorriVik_g346 != 0)))
				return false;
		}
		else if (!isType)
		{
			if (method is not { _g342 : true })
				return false;
		}
		// A name followed by '.' is excluded when _g3105 finds it as a type and that type's _g2908
		// accepts the member name read after the dot.
		if (!App._g40 && nextChar == '.' && _g4084._g3984._g3105(name, out _g4022 typeInfo))
		{
			string memberName = _g2389._g2398(line, end + 1);
			if (memberName.Length > 0 && typeInfo._g2908(memberName))
				return true;
		}
		if (index > 1)
			if (_g1040._g1057(line, name, index))
				return true;
		string before;
		char previousChar;
		if (index > 0)
		{
			before = line.Substring(0, index).TrimEnd();
			previousChar = Copyright_LorriVik_g3001._g3072(line, index - 1);
		}
		else
		{
			before = "";
			previousChar = '\0';
		}
		// Under App._g49, a name right after "==" or "!=" is excluded when "TypeOf" appears
		// earlier in the line and _g2389._g2394 accepts the text between "TypeOf" and the
		// comparison.
		if (App._g49)
		{
			if (previousChar == '=')
			{
				if (_g2979._g2987(before, "==") || _g2979._g2987(before, "!="))
				{
					int typeOfIndex = Copyright_LorriVik_g3001._g3055(before, "TypeOf", 0, true);
					if (typeOfIndex > -1)
					{
						int comparisonIndex = before.LastIndexOf('=') - 1;
						if (_g2389._g2394(before.Substring(0, comparisonIndex).TrimEnd().Substring(typeOfIndex + "TypeOf".Length).Trim()))
							return true;
					}
				}
			}
			else if (App._g29 && isType && previousChar == '(' && Copyright_LorriVik_g3001._g3032(before, -1, "default(", false, false, true))
				return true;
		}
		// A type right after "foreach (" is excluded under App._g52.
		if (isType && App._g52 && previousChar == '(' && Copyright_LorriVik_g3001._g3032(before, -1, "foreach (", false, false, true))
			return true;
		if (end < line.Length)
		{
			// Inside an angle-bracket region, a name that follows '<' or ',' and precedes '>', ','
			// or '<' is taken as a type argument and excluded.
			if (nextChar == '>' || nextChar == ',' || nextChar == '<')
			{
				if (index > 0 && _g165._g184(line, index, _g163.Angle) && (previousChar == '<' || previousChar == ','))
					return true;
			}
			else if (!App._g44 && nextChar == ')' && index > 0 && previousChar == '(')
			{
				int closeParen = line.IndexOf(')', end);
				if (closeParen + 1 < line.Length && _g2389._g2390(Copyright_LorriVik_g3001._g3070(line, closeParen + 1)))
				{
					string followingWord = _g2389._g2399(line, closeParen + 1);
					if (App._g29 || App._g37 || App._g38 || App._g39)
					{
						if (!Copyright_LorriVik_g2461._g2490(followingWord) && !Copyright_LorriVik_g2461._g2484(followingWord))
							return true;
					}
					else if (App._g30)
					{
						if (!Copyright_LorriVik_g2461._g2490(followingWord) && !Copyright_LorriVik_g2461.Copyright_LorriVik_g2481(followingWord))
							return true;
					}
					else
					{
						if (!Copyright_LorriVik_g2461._g2490(followingWord))
							return true;
					}
				}
			}
		}
		if (index > 1)
		{
			// Names directly inside "typeof(", "GetType(" or "typeid(" are excluded, unless those
			// words are themselves preceded by '.'. A name followed by ".class" is also excluded,
			// each under its own flag.
			if (App._g52 && Copyright_LorriVik_g3001._g3072(line, index - 1) == '(' && Copyright_LorriVik_g3001._g3032(line, index - 1, "typeof(", false, true, true) && !Copyright_LorriVik_g3001._g3032(line, index - 1, ".typeof(", false, true, true))
				return true;
			if (App._g49 && Copyright_LorriVik_g3001._g3072(line, index - 1) == '(' && Copyright_LorriVik_g3001._g3032(line, index - 1, "GetType(", false, true, true) && !Copyright_LorriVik_g3001._g3032(line, index - 1, ".GetType(", false, true, true))
				return true;
			if (App._g50 && Copyright_LorriVik_g3001._g3072(line, index - 1) == '(' && Copyright_LorriVik_g3001._g3032(line, index - 1, "typeid(", false, true, true))
				return true;
			if (App.Copyright_LorriVik_g51 && end < line.Length && line[end] == '.' && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, end, ".class", false, true, true))
				return true;
			// With no preceding word, a name followed by the character class _g2392 accepts must
			// be followed by an operator-like keyword. Any other word, or no word, excludes it.
			if (precedingWord.Length == 0 && _g2389._g2392(nextChar))
			{
				string followingWord = _g2389._g2399(line, end);
				if (followingWord.Length == 0)
					return true;
				else
				{
					bool isOperatorKeyword = false;
					if (App._g48 && followingWord == "is")
						isOperatorKeyword = true;
					if (!isOperatorKeyword && App.Copyright_LorriVik_g51)
					{
						if (followingWord == "instanceof" || followingWord == "is")
							isOperatorKeyword = true;
					}
					if (!isOperatorKeyword && App._g52)
					{
						if (followingWord == "is" || followingWord == "as" || followingWord == "in" || followingWord == "switch")
							isOperatorKeyword = true;
					}
					if (!isOperatorKeyword && App._g49)
					{
						switch (followingWord)
						{
							case "Is":
							case "In":
							case "Or":
							case "As":
							case "IsNot":
							case "OrElse":
							case "And":
							case "AndAlso":
							case "Then":
								isOperatorKeyword = true;
								break;
						}
					}
					if (!isOperatorKeyword)
						return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// For methods whose flag selects this check: with no preceding word, under App._g44 only
	/// "Me.New" and "MyBase.New" pass. Elsewhere only names equal to _g2499 or _g2500 that the
	/// position-0 check matches pass. With a preceding word, only _g2497 lets the call through.
	/// </summary>
	private static bool IsExcludedConstructorCall(string line, string precedingWord, string name)
	{
		if (precedingWord.Length == 0)
		{
			if (App._g44)
			{
				if (name != "Me.New" && name != "MyBase.New")
					return true;
			}
			else
			{
				if (name == Copyright_LorriVik_g2461._g2499 || name == Copyright_LorriVik_g2461._g2500)
				{
					if (!Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, 0, name, true, false, true))
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}
		}
		else if (precedingWord != Copyright_LorriVik_g2461._g2497)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Removes a "&lt;...&gt;" or, under App._g49, a "(Of ...)" group that starts right at
	/// afterName. It returns true only when a matching end was found. Example: "List&lt;int&gt; x"
	/// with afterName 4 becomes "List x".
	/// </summary>
	private static bool RemoveTypeArguments(ref string line, int afterName, char nextChar)
	{
		if (afterName < line.Length)
		{
			if (nextChar == '<')
			{
				int openAngle = line.IndexOf('<', afterName);
				int closeAngle = _g165._g195(line, openAngle);
				if (closeAngle > -1)
				{
					line = line.Remove(openAngle, 1 + closeAngle - openAngle);
					return true;
				}
			}
			else if (App._g49 && nextChar == '(' && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, afterName, "(Of ", true, false, true))
			{
				int openParen = line.IndexOf('(', afterName);
				int closeParen = _g165._g173(line, openParen);
				if (closeParen > -1)
				{
					line = line.Remove(openParen, 1 + closeParen - openParen);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Removal works on IsExcluded's own parameter; strings are immutable, so the caller's line is
	/// unchanged. The checks then run in order, and the first that fires returns true.
	/// </summary>
	public static bool IsExcluded(string line, int index, string name, string qualifier, bool isType, bool checkAssignment, _g210 codeOrigin, Scope scope, _g339 method, List<_g3928> arguments, bool checkArgumentTypes, bool checkUnqualifiedArgumentTypes, bool excludeCallsWithArguments = false, bool checkStandaloneCall = false)
	{
		int afterName = index + name.Length;
		char nextChar = Copyright_LorriVik_g3001._g3070(line, afterName);
		// Type arguments are removed first so nextChar reflects what follows the generic group.
		// This means every type or local candidate followed by type arguments is excluded, because
		// method is null for them.
		if (RemoveTypeArguments(ref line, afterName, nextChar))
		{
			if (method is null || method._g342)
				return true;
			else if (!method._g348 && !method.Copyright_LorriVik_g341)
				return true;
			else nextChar = Copyright_LorriVik_g3001._g3070(line, afterName);
		}
		// Under App._g40 a name directly followed by ":=" is excluded.
		if (App._g40 && nextChar == ':' && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(line, afterName, ":=", true, true, true))
			return true;
		// Under App._g45 one '*' after a type name is removed from the local copy so nextChar
		// looks past it.
		if (App._g45)
		{
			if (isType && nextChar == '*')
			{
				int pointerIndex = line.IndexOf('*', afterName);
				line = line.Remove(pointerIndex, 1);
				nextChar = Copyright_LorriVik_g3001._g3070(line, afterName);
			}
		}
		if (checkAssignment && IsExcludedByAssignment(line, isType, index, nextChar))
			return true;
		// Under App._g43 or App._g40, a qualifier of exactly "System" always excludes. "System."
		// or "System::" prefixes exclude only when the code does not come from
		// _g210.SystemAssemblyCode.
		if (qualifier.Length > 0)
		{
			if (App._g43 || App._g40)
			{
				if (qualifier == "System")
					return true;
				if (codeOrigin != _g210.SystemAssemblyCode)
				{
					if (qualifier.IndexOf('.') > -1 && _g2979._g2985(qualifier, "System."))
						return true;
					if (App._g45 && qualifier.IndexOf(':') > -1 && _g2979._g2985(qualifier, "System::"))
						return true;
				}
			}
		}
		string precedingWord;
		int start;
		// index of 0 or 1 leaves no room for a preceding word. For qualified names start moves
		// back to the qualifier. A preceding word is then read only for methods flagged for
		// IsExcludedConstructorCall, and it stays empty for all others.
		if (index > 1)
		{
			if (qualifier.Length > 0)
			{
				start = _g2979._g2992(line, qualifier, index - 1);
				if (qualifier.Length == 0 || (method is not null && method.Copyright_LorriVik_g341))
					precedingWord = _g2389.Copyright_LorriVik_g2396(line, start - 1);
				else
					precedingWord = "";
			}
			else
			{
				precedingWord = _g2389.Copyright_LorriVik_g2396(line, index - 1);
				start = index;
			}
		}
		else
		{
			precedingWord = "";
			start = index;
		}
		if (method is { Copyright_LorriVik_g341: true } && IsExcludedConstructorCall(line, precedingWord, name))
			return true;
		// Preceding-word and type-context rules are skipped for qualified names, where the
		// qualifier checks in the callers take their place.
		if (precedingWord.Length > 0 && qualifier.Length == 0 && IsExcludedByPrecedingWord(line, precedingWord, method, name, index))
			return true;
		if (qualifier.Length == 0 && IsExcludedTypeContext(line, method, isType, nextChar, index, name, afterName, precedingWord))
			return true;
		if (isType && IsExcludedTypeCall(line, nextChar, checkStandaloneCall, index, start, qualifier, name, scope))
			return true;
		if (method is not null && IsExcludedByMethodShape(line, method, index, start, name, qualifier, nextChar, afterName, arguments, checkStandaloneCall, excludeCallsWithArguments, checkArgumentTypes, checkUnqualifiedArgumentTypes, scope))
			return true;
		return false;
	}

	/// <summary>
	/// Splits an expression into qualifier and member name after removing trailing element-access
	/// calls, index groups, call groups and type arguments. Early exits leave all outputs at their
	/// defaults and are not cached. Results reached after the cache lookup are cached under the
	/// stripped expression.
	/// </summary>
	public static void ParseExpression(ref string expression, out string memberName, out string qualifier, out bool isQualified, out bool isElementAccess)
	{
		memberName = "";
		qualifier = "";
		isQualified = false;
		isElementAccess = false;
		expression = expression.Trim();
		if (expression.Length == 0)
			return;
		// Which element-access call is stripped depends on the flags; StripAtCall runs only if no
		// earlier strip succeeded.
		if (App.Copyright_LorriVik_g51)
		{
			isElementAccess = StripGetCall(ref expression);
		}
		else if (App._g29)
		{
			isElementAccess = StripElementAtCall(ref expression);
		}
		else
			isElementAccess = false;
		if (App.Copyright_LorriVik_g41 && !isElementAccess)
			isElementAccess = StripAtCall(ref expression);
		char firstChar = expression[0];
		// Only expressions that start with an identifier character or '(' are parsed.
		if (!_g2389._g2390(firstChar) && firstChar != '(')
			return;
		// A leading group directly followed by an identifier character, e.g. "(T)x", is treated
		// like a cast and left unparsed.
		if (firstChar == '(')
		{
			int closeParen = _g165._g173(expression, 0);
			if (closeParen > -1 && closeParen < expression.Length - 1 && _g2389._g2390(Copyright_LorriVik_g3001._g3070(expression, closeParen + 1)))
				return;
		}
		string text = expression;
		// Under App._g50, "::" and "->" are normalised to '.' in the working copy only; the cache
		// key keeps the original text.
		if (App._g50)
			text = text.Replace("::", ".").Replace("->", ".");
		if (_parsedExpressionCache.TryGetValue(expression, out ParsedExpression cached))
		{
			qualifier = cached.Qualifier;
			isQualified = cached.IsQualified;
			memberName = cached.MemberName;
			return;
		}
		// One trailing index group and then one call group are cut. A group that opens at position
		// 0 ends parsing without output.
		if (text[text.Length - 1] == ']')
		{
			int openBracket = _g165._g183(text, text.Length - 1);
			if (openBracket > 0)
				text = text.Substring(0, openBracket).TrimEnd();
			else
				return;
		}
		if (text[text.Length - 1] == ')')
		{
			int openParen = _g165._g178(text, text.Length - 1);
			if (openParen > 0)
				text = text.Substring(0, openParen).TrimEnd();
			else
				return;
		}
		if (text.Length > 0)
		{
			// Trailing type arguments are cut last, "<...>" in general or "(Of ...)" under
			// App._g49, leaving a plain dotted name.
			if (text[text.Length - 1] == '>')
			{
				int openAngle = _g165.Copyright_LorriVik_g196(text, text.Length - 1);
				if (openAngle > -1)
					text = text.Substring(0, openAngle).TrimEnd();
			}
			else if (App._g49 && text[text.Length - 1] == ')')
			{
				int openParen = _g165._g178(text, text.Length - 1);
				if (openParen > -1 && Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(text, openParen, "(Of ", false, true, true))
					text = text.Substring(0, openParen).TrimEnd();
			}
		}
		int lastDot;
		if ((lastDot = Copyright_LorriVik_g3001._g3058(text, '.', -1)) > -1)
		{
			// Under App._g43 or App._g40, a whole dotted name that _g4084._g3984._g3124 accepts
			// becomes the member name with no qualifier.
			if (App._g43 || App._g40)
			{
				if (_g4084._g3984._g3124(text))
				{
					memberName = text;
					_parsedExpressionCache.Add(expression, new ParsedExpression(qualifier, isQualified, memberName));
					return;
				}
			}
			string lastPart = text.Substring(lastDot + 1);
			// The split applies only when _g3179._g3243 agrees that the segment after the last dot
			// is the final part. Then the member name comes from _g2389._g2398 and the qualifier
			// from _g3179._g3242.
			if (_g3179._g3243(text, lastDot, _g3177.None) == lastPart)
			{
				memberName = _g2389._g2398(lastPart, 0);
				qualifier = _g3179._g3242(text, lastDot, _g3177.None);
				if (qualifier.Length > 0)
				{
					// A qualifier shorter than the text before the dot covers only part of it.
					// That case is cached with an empty member name and isQualified false.
					if (qualifier.Length < text.Substring(0, lastDot).Length)
					{
						memberName = "";
						_parsedExpressionCache.Add(expression, new ParsedExpression(qualifier, isQualified, memberName));
						return;
					}
					isQualified = true;
					// When the qualifier's leading character is '(' and the position-0 character
					// test disagrees, the text after the matching group is used as the qualifier,
					// provided that group does not reach the end.
					if (qualifier[0] == '(' && Copyright_LorriVik_g3001._g3070(qualifier, 0) != '(')
					{
						int closeParen = _g165._g173(qualifier, 0);
						if (closeParen > -1 && closeParen != qualifier.Length - 1 && closeParen + 1 < qualifier.Length)
							qualifier = qualifier.Substring(closeParen + 1).Trim();
					}
				}
			}
		}
		else if (_g3179._g3243(text, -1, _g3177.None) == text)
			memberName = _g2389._g2398(text, 0);
		_parsedExpressionCache.Add(expression, new ParsedExpression(qualifier, isQualified, memberName));
	}

	/// <summary>
	/// Cuts a trailing ".at(...)" call, returning true when done. Example: "v.at(3)" becomes "v"
	/// when _g2979._g2992 places ".at" at 1.
	/// </summary>
	private static bool StripAtCall(ref string expression)
	{
		if (expression.Length > 0 && expression[expression.Length - 1] == ')')
		{
			int openParen = _g165._g178(expression, expression.Length - 1);
			if (openParen > -1)
			{
				if (Copyright_LorriVik_g3001._g3032(expression, openParen - 1, ".at", false, true, true))
				{
					int callIndex = _g2979._g2992(expression, ".at", openParen);
					expression = expression.Substring(0, callIndex);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same as StripAtCall for a trailing ".get(...)", e.g. "list.get(i)" becomes "list".
	/// </summary>
	private static bool StripGetCall(ref string expression)
	{
		if (expression.Length > 0 && expression[expression.Length - 1] == ')')
		{
			int openParen = _g165._g178(expression, expression.Length - 1);
			if (openParen > -1)
			{
				if (Copyright_LorriVik_g3001._g3032(expression, openParen - 1, ".get", false, true, true))
				{
					int callIndex = _g2979._g2992(expression, ".get", openParen);
					expression = expression.Substring(0, callIndex);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same pattern for ".ElementAt(...)", with ".ElementAtOrDefault(...)" tried only when the
	/// first check fails.
	/// </summary>
	private static bool StripElementAtCall(ref string expression)
	{
		if (expression.Length > 0 && expression[expression.Length - 1] == ')')
		{
			int openParen = _g165._g178(expression, expression.Length - 1);
			if (openParen > -1)
			{
				if (Copyright_LorriVik_g3001._g3032(expression, openParen - 1, ".ElementAt", false, true, true))
				{
					int callIndex = _g2979._g2992(expression, ".ElementAt", openParen);
					expression = expression.Substring(0, callIndex);
					return true;
				}
				else if (Copyright_LorriVik_g3001._g3032(expression, openParen - 1, ".ElementAtOrDefault", false, true, true))
				{
					int callIndex = _g2979._g2992(expression, ".ElementAtOrDefault", openParen);
					expression = expression.Substring(0, callIndex);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks the final argument group of an expression against the bounds. Example: "f(a, b)" with
	/// max 1 and min 0 fails when the split gives two pieces, and passes if hasParamArray is set.
	/// isIndexed reports a trailing "[...]" or, under App._g49, a second group.
	/// </summary>
	public static bool IsArgumentCountMatch(string expression, int maxArguments, int minArguments, bool hasParamArray, out bool isIndexed)
	{
		isIndexed = false;
		if (expression.Length == 0)
			return false;
		if (expression[expression.Length - 1] == ']')
		{
			int openBracket = _g165._g183(expression, expression.Length - 1);
			if (openBracket > 0)
				expression = expression.Substring(0, openBracket).TrimEnd();
			isIndexed = true;
		}
		// Under App._g49 a trailing "(Of ...)" group is removed first, so the count applies to the
		// real argument list. An unmatched group returns false.
		if (App._g49 && expression[expression.Length - 1] == ')')
		{
			int groupStart = _g165._g183(expression, expression.Length - 1);
			if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(expression, groupStart, "(Of ", false, true, true))
			{
				int groupEnd = _g165._g173(expression, groupStart);
				if (groupEnd > -1)
					expression = expression.Remove(groupStart, 1 + groupEnd - groupStart);
				else
					return false;
			}
		}
		if (expression[expression.Length - 1] == ')')
		{
			int openParen = _g165._g178(expression, expression.Length - 1);
			if (openParen == -1)
				return false;
			else if (App._g49)
			{
				int groupStart = _g165._g183(expression, expression.Length - 1);
				if (openParen != groupStart)
				{
					int groupEnd = _g165._g173(expression, groupStart);
					if (groupEnd > -1)
					{
						isIndexed = true;
						expression = expression.Substring(0, groupEnd + 1).TrimEnd();
						openParen = _g165._g178(expression, expression.Length - 1);
					}
					else
						return false;
				}
			}
			string argumentList = _g165.Copyright_LorriVik_g171(expression, openParen);
			// An empty list fails only a non-zero minimum; a non-empty list fails when the maximum
			// is 0.
			if (argumentList.Length == 0)
			{
				if (minArguments > 0)
					return false;
			}
			else
			{
				if (maxArguments == 0)
					return false;
				else
				{
					string[] arguments = Copyright_LorriVik_g3001.Copyright_LorriVik_g3051(argumentList, ',', false);
					if (arguments.Length < minArguments)
						return false;
					if (arguments.Length > maxArguments && !hasParamArray)
						return false;
				}
			}
		}
		else if (App._g40)
		{
			if (minArguments > 0)
				return false;
			else
				return true;
		}
		else
			return false;
		return true;
	}

	/// <summary>
	/// True when the expression reads like a property access. A trailing "[...]" sets hasArguments.
	/// A trailing ')' passes for names starting with "get" or "Get", and under App._g40 for any
	/// group that is not "(Of ...)". Non-empty group text sets hasArguments.
	/// </summary>
	public static bool IsPropertyAccess(string expression, string name, out bool hasArguments)
	{
		hasArguments = false;
		if (expression.Length == 0)
			return false;
		if (expression[expression.Length - 1] == ']')
		{
			int openBracket = _g165._g183(expression, expression.Length - 1);
			if (openBracket > 0)
				expression = expression.Substring(0, openBracket).TrimEnd();
			hasArguments = true;
		}
		if (expression[expression.Length - 1] == ')')
		{
			if (_g2979._g2985(name, "get") || _g2979._g2985(name, "Get"))
				return true;
			if (App._g40)
			{
				int openParen = _g165._g178(expression, expression.Length - 1);
				if (openParen == -1)
					return false;
				else if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(expression, openParen, "(Of ", false, true, true))
					return false;
				else if (_g165.Copyright_LorriVik_g171(expression, openParen, expression.Length - 1).Length > 0)
				{
					hasArguments = true;
					return true;
				}
				else
					return true;
			}
			else
				return false;
		}
		else
			return true;
	}

	/// <summary>
	/// Like IsPropertyAccess without the "get" shortcut. Under App._g40, an empty trailing "()"
	/// returns false instead of true; a trailing ')' never passes elsewhere.
	/// </summary>
	public static bool IsIndexedAccess(string expression, out bool hasArguments)
	{
		hasArguments = false;
		if (expression.Length == 0)
			return false;
		if (expression[expression.Length - 1] == ']')
		{
			int openBracket = _g165._g183(expression, expression.Length - 1);
			if (openBracket > 0)
				expression = expression.Substring(0, openBracket).TrimEnd();
			hasArguments = true;
		}
		if (expression[expression.Length - 1] == ')')
		{
			if (App._g40)
			{
				int openParen = _g165._g178(expression, expression.Length - 1);
				if (openParen == -1)
					return false;
				else if (Copyright_LorriVik_g3001.Copyright_LorriVik_g3031(expression, openParen, "(Of ", false, true, true))
					return false;
				else if (_g165.Copyright_LorriVik_g171(expression, openParen, expression.Length - 1).Length > 0)
				{
					hasArguments = true;
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}
		else
			return true;
	}

	/// <summary>
	/// Unless the name is followed by '(' or '=', it is excluded when _g4084._g3984._g3117 accepts
	/// the qualifier. This is skipped when the character two before the name is ')' and for
	/// ToString and GetEnumerator. Example: in "x.Foo" with Foo at 2, line[0] is 'x', so the
	/// qualifier test runs.
	/// </summary>
	private static bool IsExcludedByFollowingChar(string line, string qualifier, string name, int index)
	{
		char nextChar;
		if (index + name.Length < line.Length)
			nextChar = Copyright_LorriVik_g3001._g3070(line, index + name.Length);
		else
			nextChar = '\0';
		switch (nextChar)
		{
			case '(':
			case '=':
				break;
			default:
				if (index > 1 && line[index - 2] != ')' && name != "ToString" && name != "GetEnumerator")
				{
					if (_g4084._g3984._g3117(qualifier))
					{
						return true;
					}
				}
				break;
		}
		return false;
	}

	/// <summary>
	/// Returns true when the qualifier cannot refer to the declaring type (or a related type), so
	/// the reference is not a match. An empty qualifier is always a mismatch.
	/// </summary>
	public static bool IsQualifierMismatch(Scope scope, string declaringType, int typeParameterCount, List<string> baseTypes, bool isStaticMember, string qualifier, string memberName, _g210 codeOrigin, _g339 method)
	{
		if (qualifier.Length == 0)
			return true;
		bool checkInstanceQualifier;
		// A static member reached through a qualifier ending in ')' is a mismatch. The exception,
		// under App._g41, is a qualifier that is one whole group starting with "(", the _g2497
		// word, the declaring type and "(".
		if (isStaticMember && _g2979._g2984(qualifier, ')'))
		{
			if (App.Copyright_LorriVik_g41 && _g2979._g2985(qualifier, "(" + Copyright_LorriVik_g2461._g2497 + " " + declaringType + "("))
			{
				int openParen = qualifier.IndexOf('(');
				if (_g165._g173(qualifier, openParen) == qualifier.Length - 1)
					return false;
			}
			return true;
		}
		checkInstanceQualifier = App._g40 || App._g42;
		if (scope == Scope.ClassLevel)
		{
			// At class level a static member matches through the declaring type, through the
			// _g2499 or _g2500 words or the parsed base name when checkInstanceQualifier holds, or
			// through any entry of baseTypes.
			if (isStaticMember)
			{
				if (_g3489._g3605(qualifier, declaringType))
					return false;
				if (checkInstanceQualifier)
				{
					if (qualifier == Copyright_LorriVik_g2461._g2499 || qualifier == Copyright_LorriVik_g2461._g2500)
						return false;
					else if (_g3489._g3120(qualifier, out string baseName, out string baseTypeArguments, out string baseArraySuffix, App._g43 || App._g40, false))
					{
						if (_g3489._g3605(baseName, declaringType))
							return false;
					}
				}
				if (baseTypes is not null)
				{
					for (int i = baseTypes.Count - 1; i >= 0; i--)
					{
						if (_g3489._g3605(qualifier, baseTypes[i]))
							return false;
					}
				}
				return true;
			}
			else
			{
				// An instance member at class level matches through _g2499, through _g2500 when
				// baseTypes is non-empty (baseTypes must not be null here), or through a parsed
				// type that is _g3983._g3984._g2797 or whose type info has memberName.
				if (qualifier == Copyright_LorriVik_g2461._g2499)
					return false;
				else if (qualifier == Copyright_LorriVik_g2461._g2500 && baseTypes.Count > 0)
					return false;
				else if (_g3489._g3120(qualifier, out string typeName, out string typeArguments, out string arraySuffix, App._g43 || App._g40, false))
				{
					if (_g3489._g3605(typeName, _g3983._g3984._g2797))
						return false;
					int arity;
					if (typeArguments.Length > 0)
						arity = _g2319._g2328(typeArguments);
					else
						arity = 0;
					_g4022 typeInfo = _g4084._g3984._g3103(typeName, arity);
					if (_g4084._g3984._g944(typeInfo, memberName, typeParameterCount))
						return false;
					return true;
				}
			}
			// Qualifiers that _g3489._g3120 cannot parse never match at class level.
			return true;
		}
		// Outside class level, a static qualifier must agree with typeParameterCount: a trailing
		// '>' only when the count is above 0, e.g. "Foo<T>" with count 1 compares "Foo" against
		// the declaring type.
		if (isStaticMember)
		{
			string typeName;
			if (_g2979._g2984(qualifier, '>'))
			{
				if (typeParameterCount == 0)
					return true;
				else
				{
					int openAngle = qualifier.IndexOf('<');
					if (openAngle > -1)
						typeName = qualifier.Substring(0, openAngle).TrimEnd();
					else
						return true;
				}
			}
			else
			{
				if (typeParameterCount > 0)
					return true;
				else
					typeName = qualifier;
			}
			if (_g3489._g3605(typeName, declaringType))
				return false;
			_g4022 typeInfo = _g4084._g3984._g3103(typeName, 0);
			if (_g4084._g3984._g944(typeInfo, declaringType, typeParameterCount))
				return false;
			// When checkInstanceQualifier holds, a static member that fails here still gets the
			// instance checks below.
			if (!checkInstanceQualifier)
				return true;
		}
		if (!isStaticMember || checkInstanceQualifier)
		{
			if (App.Copyright_LorriVik_g41 && _g2979._g2985(qualifier, "(" + Copyright_LorriVik_g2461._g2497 + " " + declaringType + "("))
			{
				int openParen = qualifier.IndexOf('(');
				if (_g165._g173(qualifier, openParen) == qualifier.Length - 1)
					return false;
			}
			if (_g3489._g3120(qualifier, out string typeName, out string typeArguments, out string arraySuffix, false, false))
			{
				int arity;
				if (typeArguments.Length > 0)
					arity = _g2319._g2328(typeArguments);
				else
					arity = 0;
				bool comparedWithMethod = false;
				if (App._g43 || App._g40)
				{
					// Under App._g43 or App._g40, the qualifier's array suffix is compared with
					// method._g350. An array qualifier with no _g350 matches only for
					// "System.Array", the reverse is a mismatch, and _g349 lets equal shapes match
					// immediately.
					if (method is not null)
					{
						if (arraySuffix.Length > 0 && method._g350.Length == 0)
						{
							if (declaringType == "System.Array")
								return false;
							return true;
						}
						else if (arraySuffix.Length == 0 && method._g350.Length > 0)
							return true;
						else if (method._g349)
						{
							if (arraySuffix.Length == 0 && method._g350.Length == 0)
								return false;
							else if (arraySuffix.Length > 0 && method._g350.Length > 0)
								return false;
						}
						comparedWithMethod = true;
					}
				}
				// Without that comparison, any array suffix is a mismatch. The type-argument count
				// must also agree with typeParameterCount before the names are compared.
				if (!comparedWithMethod && arraySuffix.Length > 0)
					return true;
				if (typeParameterCount == 0 && typeArguments.Length > 0)
					return true;
				if (typeParameterCount > 0 && typeArguments.Length == 0)
					return true;
				if (_g3489._g3605(typeName, declaringType))
					return false;
				_g4022 typeInfo = _g4084._g3984._g3103(typeName, arity);
				if (_g4084._g3984._g944(typeInfo, memberName, typeParameterCount))
					return false;
			}
			return true;
		}
		return false;
	}
}
