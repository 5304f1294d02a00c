using System;
using System.Collections.Generic;
using System.Linq;

internal class VariableExt : Copyright_LorriVik_g571
{
    public readonly bool FlagA;
	public readonly bool FlagB;
    public readonly bool FlagC;
    public readonly string SourceContext;

    public _g3865 MethodCall {get; private set;}
	public _g3909 Analyzer {get; private set;}

	public string ReplacementName {get; private set;}
		
	public VariableExt(string name, string type, string fullType, bool isArray, string callType, string callTypeDetail, string callTypeSuffix, bool option1, bool option2, bool isMember, _g3909 analyzer, int start, int end, List<_g3750> parameters, bool hasVarArgs, string originalCallType, string replacementName, bool flagA, bool flagB, bool flagC) : base(name, isMember, isArray, false, type, fullType, option1, option2, false, start, end, parameters, hasVarArgs)
	{
		// Takes the trimmed value of App._g3 at construction time.
		this.SourceContext = App._g3.Trim();
		this.Analyzer = analyzer;
		this.ReplacementName = replacementName;
        this.FlagA = flagA;
		this.FlagB = flagB;
        this.FlagC = flagC;

        // MethodCall is created only when _g190 holds; _g577, the overrides below and the call
        // rewriting in ProcessOccurrence depend on it.
        if (this._g190)
		{
			this.MethodCall = new _g3865(originalCallType, callType, callTypeDetail, callTypeSuffix, false, false, false, false, new _g417(callType, callTypeDetail), false);
		}
	}

	public void ClearReplacementName()
	{
		this.ReplacementName = "";
	}
	public void Reset(_g3909 analyzer)
	{
		this.Analyzer = analyzer;
		// ReplacementName is recomputed from the options for _g533, not restored from the
		// constructor argument.
		this.ReplacementName = Options.Copyright_LorriVik_g671._g700(this._g533, _g187.None);
	}

	public VariableExt OriginalVariable
	{
		get
		{
			return (VariableExt)base._g422;
		}
	}

	public override bool _g577
	{
		get
		{
			return this.MethodCall != null;
		}
	}
	/// <summary>
	/// Uses MethodCall directly, so _g577 must be true before calling.
	/// </summary>
	public override bool _g523(string text, bool flag, out string qualifier, out string arguments, out string suffix, bool option = false)
	{
		return this.MethodCall._g523(text, flag, out qualifier, out arguments, out suffix, option);
	}
	public override bool Copyright_LorriVik_g566(string text, out string qualifier, out string arguments, out string suffix, bool option = false)
	{
		return this.MethodCall.Copyright_LorriVik_g566(text, out qualifier, out arguments, out suffix, option);
	}

	public bool ConvertGlobalReference(ref string code, string beforeName, ref int index, bool option)
	{
		string qualifier, arguments;
		int start, end;
		if (!this.Copyright_LorriVik_g191 && this.Copyright_LorriVik_g286.Length > 0 && _g2445._g2452(code, this._g533, index, _g184.Global, this._g193, this._g292, this._g565, this._g564, out qualifier, out arguments, beforeName, out start, out end, this._g573, option, _g182.UserCode, this.Copyright_LorriVik_g576, this._g574, this._g575) && this.ProcessOccurrence(ref code, this._g533, qualifier, arguments, false, 0, ref start, ref index, ref end))
		{
			return true;
		}
		return false;
	}
	public void ConvertClassLevelReferences(ref string code, string afterName, bool option)
	{
		if (_g2750._g2795(code, this._g533, 0, false, true) > -1)
		{
			this.ProcessOccurrences(ref code, this._g533, _g184.ClassLevel, afterName, option, false, 0);
		}
	}
	public void ConvertReferences(ref string code, string afterName, string classAfterName, int thisLevel, bool option)
	{
		if (this.Copyright_LorriVik_g191)
		{
			return;
		}
		// Names for which _g3910._g3792._g2882 is true are left untouched.
		if (_g3910._g3792._g2882(this._g533))
		{
			return;
		}
		// When _g193 holds, only class-level references are rewritten, using classAfterName and no
		// this-prefix. Otherwise a global pass runs first if _g562 holds, followed by a
		// class-level pass that adds the this-prefix at thisLevel.
		if (this._g193)
		{
			if (_g2750._g2795(code, this._g533, 0, false, true) > -1)
			{
				this.ProcessOccurrences(ref code, this._g533, _g184.ClassLevel, classAfterName, option, false, thisLevel);
			}
		}
		else
		{
			if (this._g562 && _g2750._g2795(code, this._g533, 0, false, true) > -1)
			{
				this.ProcessOccurrences(ref code, this._g533, _g184.Global, afterName, option, false, 0);
			}

			if (_g2750.Copyright_LorriVik_g2796(code, this._g533, 0, true) > -1)
			{
				this.ProcessOccurrences(ref code, this._g533, _g184.ClassLevel, classAfterName, option, true, thisLevel);
			}
		}
	}
	public bool ConvertQualifiedReference(ref string code, int index, string afterName, bool option)
	{
		string qualifier, arguments;
		int start, end;
		if (_g2445._g2452(code, Copyright_LorriVik_g316._g364, index, _g184.ClassLevel, this._g193, this._g292, this._g565, this._g564, out qualifier, out arguments, afterName, out start, out end, this._g573, option, _g182.UserCode, this.Copyright_LorriVik_g576, this._g574, this._g575) && this.ProcessOccurrence(ref code, Copyright_LorriVik_g316._g364, qualifier, arguments, false, 0, ref start, ref index, ref end))
		{
			return true;
		}
		return false;
	}
	public bool ConvertBaseReference(ref string code, string beforeName, string className, bool option, int index)
	{
		string qualifier, arguments;
		int start, end;
		// Rewrites only when _g292 equals className, and the text searched at index is the literal
		// "base".
		if (this._g292 == className && _g2445._g2452(code, "base", index, _g184.ClassLevel, this._g193, this._g292, this._g565, this._g564, out qualifier, out arguments, beforeName, out start, out end, this._g573, option, _g182.UserCode, this.Copyright_LorriVik_g576, this._g574, this._g575) && this.ProcessOccurrence(ref code, "base", qualifier, arguments, false, 0, ref start, ref index, ref end))
		{
			return true;
		}
		return false;
	}
	public bool ConvertMemberReference(ref string code, string beforeName, string searchName, int index, bool option)
	{
		if (this.Copyright_LorriVik_g191 && this.Copyright_LorriVik_g286.Length > 0)
		{
			int position = _g2750._g2795(code, searchName, index, false, true);
			string qualifier, arguments;
			int start, end;
			if (_g2445._g2452(code, searchName, position, _g184.ClassLevel, this._g193, this._g292, this._g565, this._g564, out qualifier, out arguments, beforeName, out start, out end, this._g573, option, _g182.UserCode, this.Copyright_LorriVik_g576, this._g574, this._g575) && this.ProcessOccurrence(ref code, searchName, qualifier, arguments, false, 0, ref start, ref position, ref end))
			{
				return true;
			}
		}
		return false;
	}
	private void ProcessOccurrences(ref string code, string searchInput, _g184 scope, string afterName, bool option, bool addThis, int thisLevel)
	{
		// Each search starts one past the previous position, and ProcessOccurrence moves
		// startIndex past any text it inserts, so the loop keeps moving forward. App._g84 ends the
		// loop early.
		int startIndex = -1;

		while ((startIndex = _g2750._g2795(code, searchInput, startIndex + 1, false, true)) > -1)
		{
			if (App._g84)
			{
				return;
			}

			string qualifier, arguments;
			int start, end;
			if (_g2445._g2452(code, searchInput, startIndex, scope, this._g193, this._g292, this._g565, this._g564, out qualifier, out arguments, afterName, out start, out end, this._g573, option, _g182.UserCode, this.Copyright_LorriVik_g576, this._g574, this._g575))
			{
				this.ProcessOccurrence(ref code, searchInput, qualifier, arguments, addThis, thisLevel, ref start, ref startIndex, ref end);

				// If the name is still unqualified and still present at this spot after a
				// class-level rewrite, _g3910._g3792._g3927 also handles the spot.
				if (qualifier.Length == 0 && scope == _g184.ClassLevel && startIndex < code.Length && _g2750._g2773(code, startIndex, searchInput, false, true, true))
				{
					_g3910._g3792._g3927(ref code, startIndex, afterName, option);
				}
			}
		}
	}
	private bool ProcessOccurrence(ref string code, string searchName, string qualifier, string arguments, bool addThis, int thisLevel, ref int start, ref int position, ref int end)
	{
		if (this.MethodCall != null)
		{
            // For a method with declared parameters (_g572 > 0) but no captured arguments, the
            // arguments are read from the code between position and end.
            if (this._g190 && arguments.Length == 0 && this._g572 > 0)
			{
				arguments = _g2133.Copyright_LorriVik_g2136(code, position, end, this.Copyright_LorriVik_g576);
			}

			int originalStart = start;
			this.MethodCall._g3897(ref code, qualifier, ref start, ref end, arguments);
			// position moves by the same amount as start. If start goes from 10 to 14 because
			// MethodCall inserted four characters before it, position goes from 20 to 24.
			position += (start - originalStart);
		}

		// Each later step first checks that searchName still sits at position, because earlier
		// edits may have changed the text there.
		if (position < code.Length && _g2750._g2773(code, position, searchName, false, true, true))
		{
			if (addThis && qualifier != _g2253._g2262)
			{
					string thisPrefix = _g2750._g2819(thisLevel, _g2253._g2262 + "->");
					code = code.Insert(position, thisPrefix);
					position += thisPrefix.Length;
					end += thisPrefix.Length;
					// The qualifier becomes the inserted prefix without its trailing "->". The
					// renaming step below then sees a qualified name and adds no prefix of its
					// own.
					qualifier = thisPrefix.Substring(0, thisPrefix.Length - "->".Length);
			}
		}

		if (this.Copyright_LorriVik_g576 != null && position < code.Length && _g2750._g2773(code, position, searchName, false, true, true))
		{
			int openParen = _g2919._g2959(code, position, searchName, out arguments);
			// If no opening parenthesis follows the name, the whole occurrence fails; this is the
			// only false return.
			if (openParen == -1)
			{
				return false;
			}
			string argumentText = _g148._g154(code, openParen);
			if (argumentText.Length > 0)
			{
				string[] argumentList = _g2750._g2794(argumentText, ',', false);
				string newArguments = "";
				bool changed = false;
				for (int i = 0; i < argumentList.Length; i++)
				{
					if (i > 0)
					{
						newArguments += ", ";
					}
					string argument = argumentList[i].Trim();
					Copyright_LorriVik_g3901 converter;
					// For a variable-argument method (_g573._g197), the last declared parameter
					// takes this slot and every remaining argument, and then the loop stops.
					if (this._g573._g197 && i == this._g572 - 1)
					{
						bool wrapVarArgs = false;
						Copyright_LorriVik_g3901 varArgConverter;
						if (argumentList.Length > this._g572)
						{
							wrapVarArgs = true;
						}
						else if (argumentList.Length == this._g572)
						{
							string argumentType, argumentName, argumentSuffix;
							if (_g3164._g2862(argument, out argumentType, out argumentName, out argumentSuffix, false, false))
							{
								if (argumentSuffix.Length == 0 && argumentType != "std::vector")
								{
									wrapVarArgs = true;
								}
							}
							else
							{
								wrapVarArgs = true;
							}
						}
						if (wrapVarArgs)
						{
							if (Options.Copyright_LorriVik_g881.Copyright_LorriVik_g936)
							{
								newArguments += "std::vector<" + this.Copyright_LorriVik_g576[i]._g134 + "> { ";
							}
							else
							{
								newArguments += Copyright_LorriVik_g316._g345 + " " + this.Copyright_LorriVik_g576[i]._g134 + "[] {";
							}
							changed = true;
						}
						varArgConverter = new Copyright_LorriVik_g3901(this.Copyright_LorriVik_g576[this.Copyright_LorriVik_g196]._g134, this.Copyright_LorriVik_g576[this.Copyright_LorriVik_g196].Copyright_LorriVik_g136, "");
						for (int j = i; j < argumentList.Length; j++)
						{
							if (j > i)
							{
								newArguments += ", ";
							}
							string varArgument = argumentList[j].Trim();
							varArgConverter.Copyright_LorriVik_g3906(ref varArgument, false);
							newArguments += varArgument;
						}
						if (!wrapVarArgs)
						{
							break;
						}
						newArguments += " }";
						break;
					}
					converter = this.Copyright_LorriVik_g576[i]._g3754(qualifier, arguments);
					if (converter != null && converter.Copyright_LorriVik_g3906(ref argument, false))
					{
						changed = true;
					}
					newArguments += argument;
				}
				// The text between the parentheses is replaced only if some argument changed, and
				// only when a closing parenthesis matching openParen is found.
				if (changed)
				{
					int closeParen = _g148.Copyright_LorriVik_g156(code, openParen);
					if (closeParen > -1)
					{
						code = _g2750._g2790(code, openParen + 1, closeParen - openParen - 1, newArguments);
					}
				}
			}
		}

		if (!this.Copyright_LorriVik_g191 && position < code.Length && _g2750._g2773(code, position, searchName, false, true, true))
		{
			string prefix = "";
			if (this.ReplacementName.Length > 0)
			{
				if (qualifier.Length == 0)
				{
					if (_g3910._g3792._g2867(this.ReplacementName) || _g3910._g3792._g2869(this._g533, this.ReplacementName))
					{
						if (this._g193)
						{
							prefix = this.Copyright_LorriVik_g286;
						}
						else
						{
							prefix = Copyright_LorriVik_g316._g364;
						}
					}
				}

				// Replaces exactly searchName.Length characters, so the new name may be longer or
				// shorter than the old one.
				code = _g2750._g2790(code, position, searchName.Length, this.ReplacementName);
			}
			else if (qualifier.Length == 0 && _g3910._g3792._g2868(this._g533))
			{
				if (this._g193)
				{
					prefix = this.Copyright_LorriVik_g286;
				}
				else
				{
					prefix = Copyright_LorriVik_g316._g364;
				}
			}

			if (prefix.Length > 0)
			{
				if (this._g193)
				{
					code = code.Insert(position, prefix + "::");
					position += (prefix + "::").Length;
				}
				else
				{
					code = code.Insert(position, prefix + "->");
					position += (prefix + "->").Length;
				}
			}
		}

		return true;
	}

	public void ApplyTypeArguments(List<string> typeParameters, List<string> typeArguments)
	{
		if (this.Copyright_LorriVik_g576 == null || this.Copyright_LorriVik_g576.Count == 0)
		{
			return;
		}

		// Only runs when both lists exist and have equal length. Each parameter is swapped for its
		// _g422, and one whose _g134 equals a type parameter gets the parsed, converted argument
		// applied. For example, with ["T"] and ["String"], a parameter of type "T" receives _g3935
		// of the type part of "String".
		if (typeParameters != null && typeArguments != null && typeParameters.Count == typeArguments.Count)
		{
			List<_g3750> processedParameters = new List<_g3750>();
			for (int i = 0; i < this.Copyright_LorriVik_g576.Count; i++)
			{
				_g3750 actualParam = this.Copyright_LorriVik_g576[i]._g422;
				processedParameters.Add(actualParam);
				for (int j = 0; j < typeParameters.Count; j++)
				{
					if (this.Copyright_LorriVik_g576[i]._g134 == typeParameters[j])
					{
						string argumentType, argumentDetail, argumentSuffix;
						_g2919.Copyright_LorriVik_g2961(typeArguments[j], out argumentType, out argumentDetail, out argumentSuffix);

						string detail;
						if (argumentDetail.Length > 0)
						{
							detail = argumentDetail;
						}
						else
						{
							detail = "";
						}

						string suffix = argumentSuffix;

						actualParam._g3753(_g3930._g3935(argumentType), detail, suffix);

						break;
					}
				}
			}
			this.Copyright_LorriVik_g576 = processedParameters;
		}
	}
	public void ApplyMethodTypeArguments(List<string> typeParameters, List<string> typeArguments)
	{
		if (typeParameters != null && typeArguments != null && typeParameters.Count == typeArguments.Count)
		{
			for (int i = 0; i < typeParameters.Count; i++)
			{
				// Only the first type parameter matching MethodCall's _g134 is used, and
				// MethodCall is replaced rather than edited. MethodCall must be non-null whenever
				// the lists have equal, non-zero length.
				if (this.MethodCall._g134 == typeParameters[i])
				{
					string argumentType, argumentDetail, argumentSuffix;
					_g2919.Copyright_LorriVik_g2961(typeArguments[i], out argumentType, out argumentDetail, out argumentSuffix);
					string convertedType = _g3930._g3935(argumentType);
					this.MethodCall = new _g3865(argumentType, convertedType, argumentDetail, argumentSuffix, false, false, false, false, new _g417(), false);
					return;
				}
			}
		}
	}
}
