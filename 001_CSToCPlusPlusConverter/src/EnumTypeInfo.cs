/*
 * Holds the conversion data for one C# enum and rewrites source text where that enum is used,
 * adding qualifiers or moving names for the C++ output. The constructor records the qualification,
 * container-class and outer-type settings. When a nested name is given it also builds a nested
 * declaration, which later calls forward to. Each public Convert entry point picks a scope and
 * origin, calls the shared locator _g3067._g3074 to find a usage, and passes what it found into
 * ConvertUsage. ConvertUsage edits the code string in place and moves the index and paren
 * positions by reference. A second class collects underlying-type attributes and lock(this) usage
 * for one type declaration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace CSharpToCPlusPlus;

class EnumTypeInfo : _g990
{
	public readonly bool ConstructorFlagA;
	public readonly bool ConstructorFlagB;
	public readonly bool ConstructorFlagC;
	public readonly bool QualifyTypeNames;
	public readonly bool QualifyValueNames;
	public readonly bool DescriptionFlag;
	public _g4482 NestedDeclaration {get; private set;} // The declaration if the enum is a nested enum
	public Copyright_LorriVik_g4531 OuterType {get; private set;} // The outer class or struct if this is a nested enum
	public string ContainerClassName {get; private set;} // The name for the container class when changing inner test to global test
	// need this extra variable to find the specific instance of the enum
	public string PreviousClassName {get; private set;} = "";
	public readonly string SourceTag;

	public EnumTypeInfo(string name, string qualifier, string templateParams,
		bool baseFlag1, bool baseFlag2, string nestedName,
		string nestedQualifier, string nestedParams,
		bool baseFlag3, bool canQualify, bool qualifyTypes, bool qualifyValues, bool baseFlag0, bool descriptionFlag, bool baseFlag4,
		int count1, int count2, List<Copyright_LorriVik_g4361> fields, bool baseFlag5, bool nestedFlag, 
		string nestedFullName, Copyright_LorriVik_g4531 outerType, string containerClassName, 
		bool flagA, bool flagB, bool flagC, bool omitSourceTag) :
	base(name, baseFlag0, baseFlag1, baseFlag2, qualifier, templateParams, baseFlag3, baseFlag4, canQualify, count1, count2, fields, baseFlag5)
	{
		// Captured once at construction, so a later change to App._g2 does not affect enums
		// already created; it is empty when omitSourceTag is set.
		SourceTag = omitSourceTag ? "" : App._g2.Trim();
		// When canQualify is false both qualify flags keep their default false whatever
		// qualifyTypes and qualifyValues say, so ConvertUsage adds no type or value prefixes.
		if (canQualify)
		{
			QualifyValueNames = qualifyValues;
			QualifyTypeNames = qualifyTypes;
		}
		DescriptionFlag = descriptionFlag;
		OuterType = outerType;
		ContainerClassName = containerClassName;
		ConstructorFlagA = flagA;
		ConstructorFlagB = flagB;
		ConstructorFlagC = flagC;

		// A nested declaration is built only for a non-empty nested name. Otherwise
		// NestedDeclaration stays null, _g995 reports false and ConvertUsage skips the nested
		// rewrite.
		if (nestedName.Length > 0)
			NestedDeclaration = new _g4482(nestedFullName, nestedName, nestedQualifier, nestedParams, false, false, false, false, new _g897(nestedName, nestedQualifier), nestedFlag, false);
	}

	/// <summary>
	/// Hides the base property and casts its result back to EnumTypeInfo; the explicit cast throws
	/// if the base returns any other type.
	/// </summary>
	public new EnumTypeInfo Copyright_LorriVik_g901
	{ get { return (EnumTypeInfo)base.Copyright_LorriVik_g901; } }

	/// <summary>
	/// An empty name switches off the container-class replacement at the end of ConvertUsage, which
	/// needs a non-empty ContainerClassName.
	/// </summary>
	public void ClearContainerClassName()
	{
		ContainerClassName = "";
	}
	/// <summary>
	/// The container name is recomputed from _g784 through Options._g1095._g1124 each time the
	/// outer type is set, so the two stay in step until ClearContainerClassName empties it.
	/// </summary>
	public void SetOuterType(Copyright_LorriVik_g4531 outerType)
	{
		OuterType = outerType;
		ContainerClassName = Options._g1095._g1124(_g784, Copyright_LorriVik_g391.None);
	}
	public override bool _g995
	{
		get
		{
			return (NestedDeclaration != null);
		}
	}

	/// <summary>
	/// Both overrides forward to the nested declaration, so they rely on NestedDeclaration being
	/// non-null, which holds only when _g995 is true.
	/// </summary>
	public override bool _g938(string name, bool flag, out string qualifier, out string typeName, out string typeParams, bool option = false)
	{
		return NestedDeclaration._g938(name, flag, out qualifier, out typeName, out typeParams, option);
	}

	public override bool _g985(string name, out string qualifier, out string typeName, out string typeParams, bool option = false)
	{
		return NestedDeclaration._g985(name, out qualifier, out typeName, out typeParams, option);
	}

	public void MoveToClass(string newClassName, string descriptionArgument, string qualifierSource)
	{
		// Order matters: the current _g495 is saved before it is overwritten, so after a move
		// PreviousClassName holds the class the enum came from.
		PreviousClassName = _g495;
		_g495 = newClassName;
		_g984 = _g2922.Copyright_LorriVik_g2931(qualifierSource);

		Copyright_LorriVik_g991.Copyright_LorriVik_g406(descriptionArgument);

		// The _g405 call runs only when the new class name passes the _g4407._g4133._g3300 check,
		// and always after the description argument has been applied.
		if (_g4407._g4133._g3300(newClassName))
			Copyright_LorriVik_g991._g405();
	}

	/// <summary>
	/// Returns true only when the locator finds a usage at index and ConvertUsage then succeeds.
	/// When _g395 is set or _g489 is empty it returns false without touching code.
	/// </summary>
	public bool ConvertGlobalUsage(ref string code, ref int index, string context, bool flag, List<string> lines, int lineIndex, ref int lineOffset, Copyright_LorriVik_g4366._g4368 state)
	{
		if (!_g395 && _g489.Length > 0)
		{
			Copyright_LorriVik_g386 _FileOrigin;
			// The origin passed to the locator depends on the _g1010._g1014 test of _g495 against
			// "System.". ConvertAllUsages makes the same choice.
			if (_g1010._g1014(_g495, "System."))
				_FileOrigin = Copyright_LorriVik_g386.SystemAssemblyCode;
			else
				_FileOrigin = Copyright_LorriVik_g386.UserCode;

			string _VariableName, _ChangeTo;
			int _EndParameterParen, _EqualsAfterParen;
			if (_g3067._g3074(code, _g784, index, _g388.Global, _g397,
				_g495, _g984, _g983, out _VariableName, out _ChangeTo, context, out _EndParameterParen, out _EqualsAfterParen,
				Copyright_LorriVik_g991, flag, 
				_FileOrigin, 
				_g994, _g992, _g993))
				if (ConvertUsage(ref code, _g784, _VariableName, _ChangeTo, state, lines, lineIndex, ref lineOffset, ref _EndParameterParen, ref index, ref _EqualsAfterParen))
					return true;
		}
		return false;
	}

	/// <summary>
	/// Does nothing unless _g784 is found somewhere in code from position 0. When it is found,
	/// every occurrence is rewritten at class-level scope.
	/// </summary>
	public void ConvertNestedClassUsages(ref string code, string context, bool flag, List<string> lines, int lineIndex, ref int lineOffset, Copyright_LorriVik_g4366._g4368 state)
	{
		// Handles usages within a nested class in the user's code
		if (!_g395 && Copyright_LorriVik_g3376._g3422(code, _g784, 0, false, true) > -1)
			ConvertAllUsages(ref code, _g784, _g388.ClassLevel, context, flag, lines, lineIndex, ref lineOffset, state);
	}

	public void ConvertUsages(ref string code, string classContext, string globalContext, bool flag, List<string> lines, int lineIndex, ref int lineOffset, Copyright_LorriVik_g4366._g4368 state)
	{
		// ConvertNestedUsage, by contrast, acts only when _g395 is set.
		if(_g395) return;

		// The scope follows _g397: class level with classContext when set. Otherwise global scope
		// with globalContext, and then only when the base flag or _g982 is set.
		if (_g397)
		{
			if(Copyright_LorriVik_g3376._g3422(code, _g784, 0, false, true) > -1)
				ConvertAllUsages(ref code, _g784, _g388.ClassLevel, classContext, flag, lines, lineIndex, ref lineOffset, state);
		}
		else
		{
			if(Copyright_LorriVik_g981 || _g982)
			{
				if(Copyright_LorriVik_g3376._g3422(code, _g784, 0, false, true) > -1)
					ConvertAllUsages(ref code, _g784, _g388.Global, globalContext, flag, lines, lineIndex, ref lineOffset, state);
			}
		}
	}
	public bool ConvertThisUsage(ref string code, int index, string context, bool flag, List<string> lines, int lineIndex, ref int lineOffset, Copyright_LorriVik_g4366._g4368 state)
	{
		string _VariableName, _ChangeTo;
		int _EndParameterParen, _EqualsAfterParen;
		// The search text here is the _g564._g612 token rather than the enum's own name, with
		// class-level scope and user-code origin.
		if (_g3067._g3074(code, _g564._g612, index, _g388.ClassLevel, _g397,
			_g495, _g984, _g983, out _VariableName, out _ChangeTo, context, out _EndParameterParen, out _EqualsAfterParen,
			Copyright_LorriVik_g991, flag, 
			Copyright_LorriVik_g386.UserCode, 
			_g994, _g992, _g993))
			if (ConvertUsage(ref code, _g564._g612, _VariableName, _ChangeTo, state, lines, lineIndex, ref lineOffset, ref _EndParameterParen, ref index, ref _EqualsAfterParen))
				return true;

		return false;
	}

	public bool ConvertSameClassUsage(ref string code, int index, string className, string context, bool flag, List<string> lines, int lineIndex, ref int lineOffset, Copyright_LorriVik_g4366._g4368 state)
	{
		// This finds class names being used directly within the main class where the enum exists, which
		// doesn't use the container class in C#.
		if (_g495 == className) // if same class in which the enum is nested
		{
			string _VariableName, _ChangeTo;
			int _EndParameterParen, _EqualsAfterParen;
			// The search text here is _g564._g567, not the enum name.
			if (_g3067._g3074(code, _g564._g567, index, _g388.ClassLevel, _g397,
				_g495, _g984, _g983, out _VariableName, out _ChangeTo, context, out _EndParameterParen, out _EqualsAfterParen,
				Copyright_LorriVik_g991, flag, 
				Copyright_LorriVik_g386.UserCode, 
				_g994, _g992, _g993))
				if (ConvertUsage(ref code, _g564._g567, _VariableName, _ChangeTo, state, lines, lineIndex, ref lineOffset, ref _EndParameterParen, ref index, ref _EqualsAfterParen))
					return true;
		}
		return false;
	}

	public bool ConvertNestedUsage(ref string code, string typeName, int startIndex, string context, bool flag, List<string> lines, int lineIndex, ref int lineOffset, Copyright_LorriVik_g4366._g4368 state)
	{
		// Only convert enums that are nested inside a class
		if (_g395 && _g489.Length > 0)
		{
			// The search starts at startIndex. If typeName is absent _NextIndex is -1, and that
			// value reaches the locator unchanged.
			int _NextIndex = Copyright_LorriVik_g3376._g3422(code, typeName, startIndex, false, true);
			string _VariableName, _ChangeTo;
			int _EndParameterParen, _EqualsAfterParen;
			if (_g3067._g3074(code, typeName, _NextIndex, _g388.ClassLevel, _g397,
				_g495, _g984, _g983, out _VariableName, out _ChangeTo, context, out _EndParameterParen, out _EqualsAfterParen,
				Copyright_LorriVik_g991, flag, 
				Copyright_LorriVik_g386.UserCode, 
				_g994, _g992, _g993))
				if (ConvertUsage(ref code, typeName, _VariableName, _ChangeTo, state, lines, lineIndex, ref lineOffset, ref _EndParameterParen, ref _NextIndex, ref _EqualsAfterParen))
					return true;
		}

		return false;
	}

	/// <summary>
	/// Finds each occurrence of typeName in turn. Each search resumes one past the index that
	/// ConvertUsage may have moved, so text it inserted before that index is not searched again.
	/// </summary>
	public void ConvertAllUsages(ref string code, string typeName, _g388 scope, string context, bool flag, List<string> lines, int lineIndex, ref int lineOffset, Copyright_LorriVik_g4366._g4368 state)
	{
		Copyright_LorriVik_g386 _FileOrigin;
		if (_g1010._g1014(_g495, "System."))
			_FileOrigin = Copyright_LorriVik_g386.SystemAssemblyCode;
		else
			_FileOrigin = Copyright_LorriVik_g386.UserCode;

		// Starting at -1 makes the first search begin at position 0.
		int _NextIndex = -1;
		while ((_NextIndex = Copyright_LorriVik_g3376._g3422(code, typeName,
			_NextIndex + 1, false, true)) > -1)
		{
			// Checked once per occurrence, so a cancel stops part-way and leaves code partly
			// rewritten.
			if (App._g69) // cancelled
				return;

			string _VariableName, _ChangeTo;
			int _EndParameterParen, _EqualsAfterParen;
			if (_g3067._g3074(code, typeName, _NextIndex, scope, _g397,
				_g495, _g984, _g983, out _VariableName, out _ChangeTo, context, out _EndParameterParen, out _EqualsAfterParen,
				Copyright_LorriVik_g991, flag, _FileOrigin,
				_g994, _g992, _g993))
			{
				// The result is ignored; the loop goes on to the next occurrence whether or not
				// this one converted.
				ConvertUsage(ref code, typeName, _VariableName, _ChangeTo, state, lines, lineIndex, ref lineOffset, ref _EndParameterParen, ref _NextIndex, ref _EqualsAfterParen);

				// Need to guard against infinite loop for usages such as "Outer.Enum.enumMember.tryParse"
				if (_VariableName.Length == 0 && scope == _g388.ClassLevel && _NextIndex < code.Length
					&& Copyright_LorriVik_g3376._g3400(code, _NextIndex, typeName, false, true, true))
				{
					// This runs when no variable name was found at class-level scope and typeName
					// still sits at the adjusted index. The text at that position is then handed
					// to _g4532._g4133 for a further conversion.
					_g4532._g4133.Copyright_LorriVik_g4561(ref code, _NextIndex, context, lines, lineIndex, ref lineOffset, flag, state);
				}
			}
		}
	}

	// This method deals with converting variable names and in an in-place foreach statement.
	public bool ConvertUsage(ref string code, string typeName, string variableName,
		string changeTo, Copyright_LorriVik_g4366._g4368 state, 
		List<string> lines, int lineIndex, ref int lineOffset, ref int endParameterParen, ref int index, ref int equalsAfterParen)
	{
		// Returns false when a method's opening paren or a moved type name can't be found, when
		// the argument-list helper reports an error, or when the enum stayed in its own class.
		// Every other path returns true, even if nothing changed.
		if(NestedDeclaration != null)
		{ 
			if (!Copyright_LorriVik_g396 || QualifyTypeNames)  // don't need to qualify nested names for converted enums
			{
				// A change-to text is taken from the code only when none was supplied, _g394 is
				// set and _g787 is positive.
				if (_g394 && changeTo.Length == 0 && _g787 > 0)
					changeTo = _g2922._g2925(code, index, equalsAfterParen, _g994);

				// The nested rewrite can grow or shrink the text, so index moves by the same
				// amount endParameterParen moved. For example, an end paren moving from 40 to 46
				// shifts index by 6.
				int _PrevEndIndex = endParameterParen;
				NestedDeclaration._g4522(ref code, variableName, ref endParameterParen, ref equalsAfterParen, changeTo, lines, lineIndex, ref lineOffset, state._g4373);
				index = index + (endParameterParen - _PrevEndIndex);
			}
		}
		// handle converting the method parameters.
		if (_g994 != null && index < code.Length && Copyright_LorriVik_g3376._g3400(code, index, typeName, false, true, true))
		{
			// The out value overwrites changeTo, so the argument converters below use the text
			// found here, not the caller's.
			int _ParenStart = _g3543._g3582(code, index, typeName, out changeTo);
			if(_ParenStart == -1)
				return false;

			string _MethodParameterList = _g352._g358(code, _ParenStart);
			if (_MethodParameterList.Length > 0)
			{
				bool _Changed = false;
				List<int> _CommaIndices;
				bool _Error;
				// True means the helper already changed the list text. False with the error flag
				// set abandons the conversion and returns false, keeping the edits made so far.
				if (_g1462._g1487(ref _MethodParameterList, _g787, _g994, out _CommaIndices, out _Error))
				{
					_Changed = true;
				}
				else if(_Error)
				{
					return false;
				}
				// Arguments are handled one by one and rejoined with ", ", so the spacing around
				// commas is normalised.
				string[] _MethodParams = Copyright_LorriVik_g3376.Copyright_LorriVik_g3421(_MethodParameterList, ',', false);

				string _NewMethodParamList = "";
				for (int _i = 0; _i < _MethodParams.Length; _i++)
				{
					if (_i > 0)
						_NewMethodParamList += ", ";

					string _MethodParam = _MethodParams[_i].Trim();

					// An argument counts as a declaration inside the call when it starts with the
					// _g564._g597 keyword and splits into exactly three space-separated parts:
					// keyword, type and name.
					if (state._g4373 != null && _g1010._g1014(_MethodParam, _g564._g597 + " "))
					{
						string[] _MethodParamSplit = Copyright_LorriVik_g3376.Copyright_LorriVik_g3421(_MethodParam, ' ', false);
						if (_MethodParamSplit.Length == 3)
						{
							_Changed = true;
							string _ParamType = _MethodParamSplit[1].Trim();
							string _ParamTypeQualifier, _ParamTypeName, _ParamTypeParams;
							// A var type takes its qualifier, name and template parameters from
							// the field at the same position.
							if (_ParamType == "var")
							{
								_ParamType = _g994[_i]._g335 + _g994[_i]._g337 + _g994[_i].Copyright_LorriVik_g336;
								_ParamTypeQualifier = _g994[_i]._g335;
								_ParamTypeName = _g994[_i]._g337;
								_ParamTypeParams = _g994[_i].Copyright_LorriVik_g336;
							}
							else
								_g3543._g3584(_ParamType, out _ParamTypeQualifier, out _ParamTypeName, out _ParamTypeParams);
							string _ParamName = _MethodParamSplit[2].Trim();
							int _NestingLevel;
							// The nesting level is one less than the stack depth when the
							// _g1495._g1535 test on code succeeds.
							if (_g1495._g1535(code))
								_NestingLevel = state._g4369.Count - 1;
							else
								_NestingLevel = state._g4369.Count;
							Copyright_LorriVik_g4471 _Enum = _g4532._g4133._g4542(_ParamName, _ParamTypeQualifier, false, _NestingLevel,
								false, _ParamTypeName, _ParamTypeParams, false, false, false, false, false, _ParamTypeQualifier, false, false);
							// The name registered for the enum replaces the parameter name when it
							// is non-empty.
							string _NewParameterName = _Enum._g4450.Length > 0 ? _Enum._g4450 : _ParamName;
							_MethodParam = _g564._g597 + " " + _NewParameterName;

							//Start: Deal with foreach statement
							_MethodParams[_i] = _MethodParam;
							_g3542 _Foreach = _g3543.Copyright_LorriVik_g3626(code);
							bool _IsBlock = false;
							string _NewDeclaration = _ParamType + " " + _NewParameterName + ";";
							_NewDeclaration = Copyright_LorriVik_g4366.Copyright_LorriVik_g4396(_NewDeclaration, true);
							// The new declaration is placed by _g3543._g3628 relative to the
							// foreach found in code, and the helper reports whether it created a
							// block.
							_g3543._g3628(ref code, _Foreach, state._g4373, _NewDeclaration,
								lines, lineIndex, ref _IsBlock);

							// A new block shifts the text. The current scope is updated, an
							// if-block scope is pushed, and the type name and paren positions are
							// found again. If the name is not found after index plus its length,
							// the method returns false.
							if (_IsBlock)
							{
								state._g4369.Peek()._g4223();
								state._g4369.Peek()._g4222();
								state._g4369.Push(new _g4214(_g4213.IfBlock, Copyright_LorriVik_g3376._g3394(code)));
								index = Copyright_LorriVik_g3376.Copyright_LorriVik_g3426(code, typeName, index + typeName.Length, true); // moved by new lines
								if(index == -1)
									return false;

								_ParenStart = _g3543._g3582(code, index, typeName);
								equalsAfterParen = _g352._g360(code, _ParenStart) + 1;
							}
						}
					}

					// This method parameter is variable length
					if (Copyright_LorriVik_g991.Copyright_LorriVik_g401 && _i == _g787 - 1)
					{
						// Change params to var length, by keeping ParamList[i] the same (which is the array)
						// and appending each of the remaining params into a coma separate list.
						bool _IsVarLength = false;
						// More arguments than declared parameters always means expanded arguments.
						// With an exact count the last argument also counts as expanded, unless it
						// parses to a type with template parameters or an array or std::vector
						// qualifier. For example, with _g787 of 2 and three arguments, the second
						// and third are wrapped into one list.
						if(_MethodParams.Length > _g787)
						{
							_IsVarLength = true;
						}
						else if(_MethodParams.Length == _g787)
						{
							if(_g3775.Copyright_LorriVik_g156(_MethodParam, out string _TypeQualifier, out string _TypeName, out string _TypeParams, false, false))
							{
								if(_TypeParams.Length == 0 && _TypeQualifier != "array" && _TypeQualifier != "std::vector")
								{
									_IsVarLength = true;
								}
							}
							else
							{
								_IsVarLength = true;
							}
						}
						if(_IsVarLength)
						{
							// The list becomes a std::vector brace initializer when the option is
							// set, otherwise a _g564._g593 array of the field's qualifier type.
							if(Options.Copyright_LorriVik_g1306.Copyright_LorriVik_g1361)
								_NewMethodParamList += "std::vector<" + _g994[_i]._g335 + "> { ";
							else
								_NewMethodParamList += _g564._g593 + " " + _g994[_i]._g335 + "[] {";
							_Changed = true;
						}
						// Every trailing argument is converted with the element type built from
						// the _g400 field.
						_g4525 _ElementType = new _g4525(_g994[_g400]._g335, _g994[_g400]._g337, "");
						for (int _j = _i; _j < _MethodParams.Length; _j++)
						{
							if (_j > _i)
								_NewMethodParamList += ", ";
							string _MethodParamPart = _MethodParams[_j].Trim();
							_ElementType._g4528(ref _MethodParamPart, false);
							_NewMethodParamList += _MethodParamPart;
						}
						// Both branches break, so the outer loop handles no argument after this
						// position; only the expanded form gets a closing brace.
						if(!_IsVarLength)
							break;
						_NewMethodParamList += " }";
						break;
					}

					// We remove the word "in" here because C++ doesn't have an "in" keyword.  Later test uncover
					// that the word "in" isn't a problem when assigned from a non-const value.
					if (_g1010._g1014(_MethodParam, "in "))
					{
						_MethodParam = _MethodParam.Substring("in ".Length);
						_Changed = true;
					}

					// The field at the same position supplies the converter, and a null converter
					// leaves the argument as it is.
					_g4525 _TypeConverter = _g994[_i]._g4365(variableName, changeTo);
					if (_TypeConverter != null && _TypeConverter._g4528(ref _MethodParam, false))
						_Changed = true;

					_NewMethodParamList += _MethodParam;
				}
				// The text between the parens is replaced only when some argument changed and the
				// matching close paren is found.
				if (_Changed)
				{
					int _EndParenLoc = _g352._g360(code, _ParenStart);
					if (_EndParenLoc > -1)
					{
						code = Copyright_LorriVik_g3376._g3417(code, _ParenStart + 1, _EndParenLoc - _ParenStart - 1, 
							_NewMethodParamList);
					}
				}
			}
		}

		// Qualification needs the base flag set, Options._g828._g845 off, and typeName still at
		// index.
		if (Copyright_LorriVik_g396 && !Options._g828._g845 && index < code.Length && Copyright_LorriVik_g3376._g3400(code, index, 
			typeName, false, true, true))
		{
			if (state._g4387 && variableName.Length == 0 && typeName == state._g4378)
			{ // We kept the enum function in the same class, so names do not need to be qualified.
				return false;
			}
			// Nested items inside an if need the if changed to an if constexpr, so that an unused if type will be discarded
			// and no erros will occur when templates are created for other possible types.
			if (QualifyValueNames)
			{
				_g4235._g4272(ref code, typeName, ref endParameterParen, ref index, ref equalsAfterParen, 
					variableName, lines, ref lineOffset, 
					state._g4373, _g397);
			}
			// An enum without a nested declaration has its type name qualified with no further
			// checks.
			if(NestedDeclaration == null || !NestedDeclaration._g4509 || Options._g828._g838)
			{
				// Prefixes are added only if there is no nested declaration, its _g3769 is false,
				// or _g719._g724 accepts this usage. Each prefix is empty when its qualify flag is
				// off.
				if (NestedDeclaration == null || !NestedDeclaration._g3769 || _g719._g724(code, typeName, index))
				{
					string _TypePrefix;
					if (QualifyTypeNames)
						_TypePrefix = _g2963._g2980(typeName);
					else
						_TypePrefix = "";
					string _ValuePrefix;
					if (QualifyValueNames)
						_ValuePrefix = _g2963._g2983(typeName);
					else
						_ValuePrefix = "";
					_g3187.Copyright_LorriVik_g3196(ref code, typeName, _ValuePrefix, _TypePrefix, index);
				}
			}
		}

		// Container replacement needs a non-empty ContainerClassName, neither _g395 nor the base
		// flag set, and typeName at index.
		if (!_g395 && ContainerClassName.Length > 0 && !Copyright_LorriVik_g396 && index < code.Length && 
			Copyright_LorriVik_g3376._g3400(code, index, typeName, false, true, true))
		{
			// Move enums inside class that don't contain any methods.
			string _PreferredPrefix = "";
			if(ContainerClassName.Length > 0)
			{
				if (variableName.Length == 0)
				{
					// A bare usage with no variable gets a prefix only when _g4532._g4133 matches
					// the container name, alone or with _g784. The prefix is _g489 when _g397 is
					// set, otherwise _g564._g612.
					if (_g4532._g4133.Copyright_LorriVik_g3491(ContainerClassName) || _g4532._g4133._g3493(_g784, ContainerClassName))
					{
						if(_g397)
							_PreferredPrefix = _g489;
						else
							_PreferredPrefix = _g564._g612;
					}
				}
				// The type name at index is replaced by the container name without moving index,
				// so any prefix below goes in front of the container name.
				code = Copyright_LorriVik_g3376._g3417(code, index, typeName.Length, ContainerClassName);
			}
			else if (variableName.Length == 0 && _g4532._g4133._g3492(_g784))
			{
				if (_g397)
					_PreferredPrefix = _g489;
				else
					_PreferredPrefix = _g564._g612;
			}

			// Prefixes join with "::" when _g397 is set and "->" otherwise, and index moves past
			// the inserted text. For example, a five-character prefix plus "::" moves index by 7.
			if (_PreferredPrefix.Length > 0)
			{
				if (_g397)
				{
					code = code.Insert(index, _PreferredPrefix + "::");
					index = index + (_PreferredPrefix + "::").Length;
				}
				else
				{
					code = code.Insert(index, _PreferredPrefix + "->");
					index = index + (_PreferredPrefix + "->").Length;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Each field whose _g335 equals an entry in fromTypes is updated from the toTypes entry at the
	/// same position. Only the first matching entry is applied.
	/// </summary>
	public void ReplaceFieldTypes(List<string> fromTypes, List<string> toTypes)
	{
		// Nothing is done when there are no fields, or when the lists are null or differ in
		// length.
		if (_g994 == null || _g994.Count == 0)
			return;

		if (fromTypes != null && toTypes != null && fromTypes.Count == toTypes.Count)
		{
			List<Copyright_LorriVik_g4361> _FieldList = new List<Copyright_LorriVik_g4361>();
			for (int _i = 0; _i < _g994.Count; _i++)
			{
				// The list is rebuilt from each field's _g901 value, so _g994 points to a new list
				// afterwards, even when no field matched.
				Copyright_LorriVik_g4361 _Field = _g994[_i].Copyright_LorriVik_g901;
				_FieldList.Add(_Field);
				for (int _j = 0; _j < fromTypes.Count; _j++)
				{
					if (_g994[_i]._g335 == fromTypes[_j])
					{
						_g3543._g3584(toTypes[_j], out string _NewQualifier,
							out string _NewName, out string _NewParams);
						
						string _NamespaceQualifier;
						if (_NewName.Length > 0)
							_NamespaceQualifier = _NewName;
						else
							_NamespaceQualifier = "";
						string _OldParams = _NewParams;
						string _NewQualifiedItem = _g4583._g4589(_NewQualifier);
						_Field._g4364(_NewQualifiedItem, _NamespaceQualifier, _OldParams);
						break;
					}
				}
			}
			_g994 = _FieldList;
		}
	}

	/// <summary>
	/// Only the first fromTypes entry equal to the nested declaration's _g335 is used. The
	/// declaration is replaced by one built from the split target type, and later entries are
	/// ignored.
	/// </summary>
	public void ReplaceNestedDeclaration(List<string> fromTypes, List<string> toTypes)
	{
		if (fromTypes != null && toTypes != null && fromTypes.Count == toTypes.Count)
		{
			for (int _i = 0; _i < fromTypes.Count; _i++)
			{
				if(NestedDeclaration._g335 == fromTypes[_i])
				{
					_g3543._g3584(toTypes[_i], out string _FromQualifier,
						out string _FromNamespaceQualifier, out string _FromClassQualifier);
					string _FromQualified = _g4583._g4589(_FromQualifier);
					NestedDeclaration = new _g4482(_FromQualifier, _FromQualified, _FromNamespaceQualifier, _FromClassQualifier, false, false, false, false, new _g897(), false, false);
					return;
				}
			}
		}
	}
}

/// <summary>
/// Records extra details for one declared type: underlying types read from attribute lines, and
/// whether its text locks on this.
/// </summary>
class TypeDeclarationInfo : Copyright_LorriVik_g1001
{
	private readonly bool _option;
	private List<string> _underlyingTypes = null;
	public bool LocksOnThis {get; private set;} = false;
	public TypeDeclarationInfo(string name, string qualifier, _g390 kind, bool option, List<string> lines) :
	base(name, qualifier, kind, lines)
	{
		_option = option;
	}

	/// <summary>
	/// Underlying types are returned only for the PlainEnum and DotNetStructType kinds; any other
	/// kind gets null even if types were added.
	/// </summary>
	public List<string> UnderlyingTypes
	{ get { return (Copyright_LorriVik_g246 == _g390.PlainEnum || Copyright_LorriVik_g246 == _g390.DotNetStructType) ? _underlyingTypes : null; } }

	public void AddUnderlyingType(string line)
	{
		// [UnderlyingType(typeof(int))]
		int _UnderlyingIndex = _g1495._g1537(line);
		// The type text runs from just after the opening token to the index from _g1495._g1537 and
		// is trimmed. It is mapped through _g4583._g4589 when _g2950._g2955 accepts it.
		if (_UnderlyingIndex > -1)
		{
			int _OpenParen = Copyright_LorriVik_g3376._g3423(line, _g564.Copyright_LorriVik_g596, 0);
			if (_OpenParen > -1)
			{
				int _Start = _OpenParen + _g564.Copyright_LorriVik_g596.Length;
				string _UnderlyingEnum = line.Substring(_Start, _UnderlyingIndex - _Start).Trim();
				if(_g2950._g2955(_UnderlyingEnum))
					_UnderlyingEnum = _g4583._g4589(_UnderlyingEnum);
				// The list is created on the first type found, so it stays null when no line
				// matched.
				if (_underlyingTypes == null)
					_underlyingTypes = new List<string>();
				_underlyingTypes.Add(_UnderlyingEnum);
			}
		}
	}
	public void CheckForLockOnThis(List<string> lines, int startLine)
	{
		// Either spelling sets LocksOnThis. Nothing here sets it back to false.
		if (_g549.Copyright_LorriVik_g556(lines, new string[] { "lock(this)", "lock (this)" }, startLine, true, false, out int _NotUsed1))
			LocksOnThis = true;
	}
}
