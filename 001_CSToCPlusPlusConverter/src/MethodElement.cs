/*
 * Holds per-method data used while rewriting source text: a type descriptor built in the
 * constructor, an optional helper element for invoke-style calls, and an optional recursion
 * tracker. QualifyClassLevelReferences, QualifyReferences and QualifyLocalReferences first check
 * that the token occurs in the code and then hand off to QualifyReferencesInScope, which walks
 * every occurrence and calls QualifyReference to rewrite it. QualifyReference inserts a type
 * prefix, may substitute ReplacementName, and may insert a static prefix joined by :: or ->. All
 * edits go through ref string code and ref positions, so callers must keep using the updated
 * indexes after each call.
 */
namespace CSharpToCPlusPlus;
internal sealed class MethodElement : _g1079
{
	private readonly _g4579 _invokableElement;

	public readonly bool IsOptionSet;
	public readonly bool IsMarked;
	/// <summary>
	/// Set only when every condition in the constructor holds; otherwise null, and QualifyReference
	/// then records nothing.
	/// </summary>
	public readonly _g540 RecursionTracker;
	public readonly bool SkipsRecursionCheck;

	public _g4619 TypeInfo {get; private set;}

	public _g4669 Kind {get; private set;}

	public string ReplacementName {get; private set;}

	public MethodElement(string name, string ownerName, string containerName, string finalPrefix, int count, bool flag5, bool flag6, bool isOptionSet, string typeName, string parameters, bool flag10, bool flag11, bool flag12, bool flag13, bool flag14, bool flag15, bool flag16, string prefix, bool isMarked, _g4669 kind, string replacementName, bool skipsRecursionCheck, bool flag22, bool flag23)
		: base(name, flag22, flag5, flag6, flag14, flag15, ownerName, containerName, count)
	{
		IsOptionSet = isOptionSet;
		SkipsRecursionCheck = skipsRecursionCheck;
		IsMarked = isMarked;
		Kind = kind;
		ReplacementName = replacementName;
		// TypeInfo must exist before the invoke check below, because that check is made on it.
		TypeInfo = new _g4619(prefix, finalPrefix, typeName, parameters, flag13, flag10, flag11, flag12, new Copyright_LorriVik_g971(finalPrefix, typeName), flag16, flag23);

		bool HasInvokableElement;
		_g4288 InvokeInfo;
		// When TypeInfo yields invoke information, a second element is built from it with most
		// flags false and kind None; its last argument is true only when a count in that info is
		// above zero.
		if (TypeInfo._g4650(out InvokeInfo))
		{
			HasInvokableElement = true;
			_invokableElement = new _g4579(Copyright_LorriVik_g861, ownerName, containerName, flag14, flag15, finalPrefix, typeName, parameters, InvokeInfo._g169, false, false, false, false, false, false, InvokeInfo.Copyright_LorriVik_g171, InvokeInfo._g172, InvokeInfo._g173, false, flag16, prefix, _g4669.None, ReplacementName, false, false, false, false, (InvokeInfo.Copyright_LorriVik_g296 > 0));
		}
		else
			HasInvokableElement = false;

		// A tracker needs count above zero, no skipped recursion check, no invokable element, and
		// the listed option and TypeInfo flags; with count 0 it is always null.
		if (!_g1082 && count > 0 && !SkipsRecursionCheck && !HasInvokableElement && Options._g1402._g1437 && !Options._g1402._g1463 && !TypeInfo._g4648 && TypeInfo._g4647)
			RecursionTracker = new _g540();
		else
			RecursionTracker = null;
	}

	public MethodElement LinkedElement
	{
		get
		{
			// The cast throws InvalidCastException if the base link holds a non-null object of
			// another type; a null link gives null.
			return (MethodElement)base._g975;
		}
	}

	public void ClearReplacementName()
	{
		// An empty string makes QualifyReference skip renaming, since it tests
		// ReplacementName.Length.
		ReplacementName = "";
	}

	public void SetKind(_g4669 kind, bool flag)
	{
		Kind = kind;
		// Kind is set first; the new ReplacementName is whatever the options lookup returns for
		// this element's token and flag, replacing any earlier value.
		ReplacementName = Options.Copyright_LorriVik_g1191._g1220(Copyright_LorriVik_g861, flag, _g448.None);
	}

	/// <summary>
	/// Returns true after the first successful rewrite at position, trying a direct qualified match
	/// before the invoke form; nothing is tried when _g554 is empty.
	/// </summary>
	public bool QualifyGlobalReference(ref string code, ref int position, string ownerName, bool flag, System.Collections.Generic.List<string> lines, int lineIndex, ref int offset, _g4504.Copyright_LorriVik_g4506 context)
	{
		if (_g554.Length > 0)
		{
			string MethodOrClassOrStructToUse;
			int TokenStart, TokenEnd;
			if (_g3162._g3169(code, Copyright_LorriVik_g861, position, out MethodOrClassOrStructToUse, out TokenStart, out TokenEnd))
			{
				if (_g3162._g3175(code, Copyright_LorriVik_g861, position, Scope.Global, _g463, _g164, _g165, Copyright_LorriVik_g1061, MethodOrClassOrStructToUse, ownerName, flag, _g444.UserCode, false))
				{
					QualifyReference(ref code, MethodOrClassOrStructToUse, context, lines, lineIndex, ref offset, ref TokenStart, ref position, ref TokenEnd, flag);
					return true;
				}
			}
			// Reached when the direct match fails either check, so an invoke-style call at the
			// same position still gets a chance.
			if (_invokableElement != null)
			{
				if (QualifyInvokeReference(ref code, context, Scope.Global, ownerName, flag, ref position))
					return true;
			}
		}

		return false;
	}

	public void QualifyClassLevelReferences(ref string code, string ownerName, bool flag, System.Collections.Generic.List<string> lines, int lineIndex, ref int offset, _g4504.Copyright_LorriVik_g4506 context)
	{
		// The search from index 0 only gates the call; the scoped pass does its own scan from the
		// start.
		if (Copyright_LorriVik_g3466._g3519(code, Copyright_LorriVik_g861, 0, false, true) > -1)
			QualifyReferencesInScope(ref code, Scope.ClassLevel, ownerName, flag, lines, lineIndex, ref offset, context);
	}

	public void QualifyReferences(ref string code, string className, string namespaceName, bool flag, System.Collections.Generic.List<string> lines, int lineIndex, ref int offset, _g4504.Copyright_LorriVik_g4506 context)
	{
		// With _g463 set the class name is the owner at class level; otherwise, if either of the
		// other two flags is set, the namespace name is used at global scope, and if none is set
		// the code is left unchanged.
		if (_g463)
		{
			if (Copyright_LorriVik_g3466._g3519(code, Copyright_LorriVik_g861, 0, false, true) > -1)
				QualifyReferencesInScope(ref code, Scope.ClassLevel, className, flag, lines, lineIndex, ref offset, context);
		}
		else if (_g1059 || _g1060)
		{
			if (Copyright_LorriVik_g3466._g3519(code, Copyright_LorriVik_g861, 0, false, true) > -1)
				QualifyReferencesInScope(ref code, Scope.Global, namespaceName, flag, lines, lineIndex, ref offset, context);
		}
	}

	public void QualifyLocalReferences(ref string code, string ownerName, bool flag, string text, System.Collections.Generic.List<string> lines, int lineIndex, ref int offset, _g4504.Copyright_LorriVik_g4506 context)
	{
		// Returning early keeps the scan below to code that contains the token at all.
		if (Copyright_LorriVik_g3466._g3520(code, Copyright_LorriVik_g861, 0, true) == -1)
			return;

		QualifyReferencesInScope(ref code, Scope.Local, ownerName, flag, lines, lineIndex, ref offset, context);
	}

	/// <summary>
	/// The .Invoke form is tried first because the bare token is the start of that longer text; the
	/// else branch runs only when the first form's checks fail.
	/// </summary>
	private bool QualifyInvokeReference(ref string code, _g4504.Copyright_LorriVik_g4506 context, Scope scope, string ownerName, bool flag, ref int position)
	{
		if (_invokableElement != null)
		{
			int TokenStart, TokenEnd;
			string FoundObject, MethodObjectType;
			if (_g3162._g3170(code, Copyright_LorriVik_g861 + ".Invoke", position, _invokableElement._g170, out MethodObjectType, out TokenStart, out TokenEnd, out FoundObject) && _g3162._g3174(code, Copyright_LorriVik_g861 + ".Invoke", position, scope, _g463, _g164, _g165, Copyright_LorriVik_g1061, MethodObjectType, ownerName, _invokableElement._g170, flag, _g444.UserCode, null, false, false, false, false))
			{
				// The search index is passed by reference, but its updated value is not used
				// afterwards.
				int SearchIndex = -1;

				if (_invokableElement._g4599(ref code, Copyright_LorriVik_g861 + ".Invoke", MethodObjectType, FoundObject, context, null, -1, ref SearchIndex, ref TokenStart, ref position, ref TokenEnd))
					return true;
			}
			else if (_g3162._g3170(code, Copyright_LorriVik_g861, position, _invokableElement._g170, out MethodObjectType, out TokenStart, out TokenEnd, out FoundObject) && _g3162._g3174(code, Copyright_LorriVik_g861, position, scope, _g463, _g164, _g165, Copyright_LorriVik_g1061, MethodObjectType, ownerName, _invokableElement._g170, flag, _g444.UserCode, null, false, false, false, false))
			{
				int o = -1;
				if (_invokableElement._g4599(ref code, Copyright_LorriVik_g861, MethodObjectType, FoundObject, context, null, -1, ref o, ref TokenStart, ref position, ref TokenEnd))
					return true;
			}
		}

		return false;
	}

	private void QualifyReferencesInScope(ref string code, Scope scope, string ownerName, bool flag, System.Collections.Generic.List<string> lines, int lineIndex, ref int offset, _g4504.Copyright_LorriVik_g4506 context)
	{
		// Starting at -1 makes the first search begin at index 0; QualifyReference moves i by ref
		// past inserted text, so each next search resumes after the rewritten token.
		int i = -1;

		if (scope == Scope.Local)
		{
			while ((i = Copyright_LorriVik_g3466._g3520(code, Copyright_LorriVik_g861, i + 1, true)) > -1)
			{
				// Returning here leaves code partly rewritten and skips the invoke pass at the
				// end.
				if (App._g58)
					return;

				// Bounds come straight from the match: a match at 10 for a six-character token
				// gives start 10 and end 16.
				int TokenStart = i;
				int MethodTokenEnd = i + Copyright_LorriVik_g861.Length;

				// check for simple usage with no prefix
				if (_g3162.Copyright_LorriVik_g3176(code, Copyright_LorriVik_g861, i, flag, false))
					QualifyReference(ref code, "", context, lines, lineIndex, ref offset, ref TokenStart, ref i, ref MethodTokenEnd, flag);
			}
		}
		else
		{
			while ((i = Copyright_LorriVik_g3466._g3519(code, Copyright_LorriVik_g861, i + 1, false, true)) > -1)
			{
				if (App._g58)
					return;

				string MethodOrClassOrStructToUse;
				int TokenStart, TokenEnd;
				// The helper supplies the qualifier found before the token, which may be empty,
				// together with its span, replacing the bare match bounds.
				if (_g3162._g3169(code, Copyright_LorriVik_g861, i, out MethodOrClassOrStructToUse, out TokenStart, out TokenEnd))
				{
					if (_g3162._g3175(code, Copyright_LorriVik_g861, i, scope, _g463, _g164, _g165, Copyright_LorriVik_g1061, MethodOrClassOrStructToUse, ownerName, flag, _g444.UserCode, false))
					{
						QualifyReference(ref code, MethodOrClassOrStructToUse, context, lines, lineIndex, ref offset, ref TokenStart, ref i, ref TokenEnd, flag);

						// Only an unqualified class-level match, for a token other than two
						// special values of _g3119, and with the token text still found at i, gets
						// the extra rewrite by _g4670._g4317._g4699.
						if (MethodOrClassOrStructToUse.Length == 0 && scope == Scope.ClassLevel && Copyright_LorriVik_g861 != _g3119._g3157 && Copyright_LorriVik_g861 != _g3119._g3158 && i < code.Length && Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(code, i, Copyright_LorriVik_g861, false, true, true))
						{
							_g4670._g4317._g4699(ref code, i, ownerName, lines, lineIndex, ref offset, flag, context);
						}
					}
				} // end of if (_g3162._g3169(..
			} // end of while ((i = Copyright_LorriVik_g3466._g3519(..
		}

		// Both invoke passes share k by reference, so the second pass starts from where the first
		// left it.
		if (_invokableElement != null)
		{
			// we must do 'Invoke' first:
			int k = -1;
			_invokableElement._g4598(ref code, Copyright_LorriVik_g861 + ".Invoke", scope, ownerName, flag, null, -1, ref k, context);

			_invokableElement._g4598(ref code, Copyright_LorriVik_g861, scope, ownerName, flag, null, -1, ref k, context);
		}
	}

	/// <summary>
	/// tokenStart, tokenEnd and position are updated in place; position is shifted by however far
	/// tokenStart moved, so text inserted ahead of the token is stepped over.
	/// </summary>
	private void QualifyReference(ref string code, string qualifier, _g4504.Copyright_LorriVik_g4506 context, System.Collections.Generic.List<string> lines, int lineIndex, ref int offset, ref int tokenStart, ref int position, ref int tokenEnd, bool flag)
	{
		// Recorded before any edit, so the tracker sees the span as it was found.
		if (RecursionTracker != null)
			RecursionTracker._g550(code, Copyright_LorriVik_g861, tokenStart, tokenEnd, Copyright_LorriVik_g1081, flag);

		string Prefix = TypeInfo.Copyright_LorriVik_g3926;
		string TypeWithNoGenericsOrArrayDecorations = TypeInfo._g3928;
		string Parameters = TypeInfo._g392;

		_g4619 CodeElementToAddPrefixTypeToWithNoPrefix;
		// When _g3019._g3023 rewrites prefix, type and parameters for the given qualifier, a fresh
		// descriptor with all flags false is used for the insertion; otherwise TypeInfo itself is.
		if (_g3019._g3023("", TypeInfo._g1017, qualifier, ref Prefix, ref TypeWithNoGenericsOrArrayDecorations, ref Parameters, true))
		{
			string PrefixToUseFinal = Copyright_LorriVik_g4721._g4727(Prefix);
			CodeElementToAddPrefixTypeToWithNoPrefix = new _g4619(Prefix, PrefixToUseFinal, TypeWithNoGenericsOrArrayDecorations, Parameters, false, false, false, false, new Copyright_LorriVik_g971(), false, false);
		}
		else
			CodeElementToAddPrefixTypeToWithNoPrefix = TypeInfo;


		// Worked case: if tokenStart is 20 and the insertion moves it to 28, position also gains
		// 8.
		int NumInsertChars = tokenStart;
		_g4619._g4658(CodeElementToAddPrefixTypeToWithNoPrefix, ref code, ref tokenStart, ref tokenEnd, lines, lineIndex, ref offset, context._g4507, context);
		position += (tokenStart - NumInsertChars);

		// Renaming and static prefixing apply only when the token still sits at position after the
		// insertion.
		if (position < code.Length && Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(code, position, Copyright_LorriVik_g861, false, true, true))
		{
			string StaticPrefixToAdd = "";

			if (ReplacementName.Length > 0)
			{
				// A static prefix is only considered for unqualified uses when _g1082 is set.
				if (_g1082 && qualifier.Length == 0)
				{
					if (_g4670._g4317._g3589(ReplacementName) || _g4670._g4317.Copyright_LorriVik_g3591(Copyright_LorriVik_g861, ReplacementName))
					{
						// _g463 picks both the prefix source and the separator: _g554 with :: when
						// set, otherwise a value from _g628 with ->.
						if (_g463)
							StaticPrefixToAdd = _g554;
						else
							StaticPrefixToAdd = _g628.Copyright_LorriVik_g676;
					}
				} // end of if (_g1082 && qualifier.Length == 0)

				code = _g1083._g1085(code, position, Copyright_LorriVik_g861.Length, ReplacementName);
			}
			else if (_g1082 && qualifier.Length == 0 && _g4670._g4317._g3590(Copyright_LorriVik_g861))
			{
				if (_g463)
					StaticPrefixToAdd = _g554;
				else
					StaticPrefixToAdd = _g628.Copyright_LorriVik_g676;
			}

			// The prefix goes in at position, ahead of the token or its replacement, and position
			// moves past it: a prefix "Foo" inserts "Foo::" and shifts position by 5.
			if (StaticPrefixToAdd.Length > 0)
			{
				if (_g463)
				{
					code = code.Insert(position, StaticPrefixToAdd + "::");

					position += (StaticPrefixToAdd + "::").Length;
				}
				else
				{
					code = code.Insert(position, StaticPrefixToAdd + "->");

					position += (StaticPrefixToAdd + "->").Length;
				}
			} // end of if (StaticPrefixToAdd.Length > 0)

		} // end of if (position < code.Length ...
	}

	public void RestoreTypeInfo()
	{
		// A negative index means no stored type, and an empty lookup result also leaves TypeInfo
		// unchanged.
		if (TypeInfo._g1017._g862 > -1)
		{
			string EnumType = _g4548._g4317._g1050(TypeInfo._g1017._g862);
			if (EnumType.Length > 0)
			{
				string Prefix;
				string TypeName;
				string Parameters;
				// The looked-up string is split into prefix, type name and parameters, and the new
				// descriptor drops every flag the constructor had set.
				Copyright_LorriVik_g3641._g3680(EnumType, out Prefix, out TypeName, out Parameters);
				string PrefixToUseFinal = Copyright_LorriVik_g4721._g4727(Prefix);
				TypeInfo = new _g4619(Prefix, PrefixToUseFinal, TypeName, Parameters, false, false, false, false, new Copyright_LorriVik_g971(), false, false);
			} // end of if (EnumType.Length > 0)
		}
	}

} // end of MethodElement : _g1079
