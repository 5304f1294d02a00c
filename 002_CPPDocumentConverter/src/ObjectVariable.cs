/*
 * Describes a C++ object variable and rewrites source lines where it appears. Each entry point
 * (global, class-level, scoped, base, this and template) finds a declaration or member access
 * through DeclarationMatcher, then funnels declarations into ConvertDeclaration.
 * ConvertDeclaration converts constructor argument lists, applies the class type's own declaration
 * conversion and prefixes base-class qualifiers. Every edit is made to the line passed by ref, and
 * the position arguments are shifted by the same amount so scanning continues at the right
 * offsets. When pointerSyntax is set, work is limited to classes whose type declares unary * or ->
 * operators.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal class ObjectVariable : Variable
{
	public readonly bool IsConstObject, IsStaticObject, IsExternObject;
	public readonly string SourceFile;
	public ClassTypeInfo ClassType {get; private set;}
	public TypeMapping Mapping {get; private set;}
	public string ReplacementTypeName {get; private set;}


	public ObjectVariable(string name, string typeName, string scopeName, bool isConst, bool isStatic, bool isGlobal, int line, int column, List<Parameter> parameters, bool isAbstract, bool isClass, bool isArray, string classTypeName, string classTypeRef, string classTypeDeclarator, TypeKind typeKind, bool isStruct, bool isTemplate, TypeArguments typeArguments, bool isInterface, TypeMapping mapping, string replacementTypeName, bool isConstObject, bool isStaticObject, bool isExternObject) : base(name, isGlobal, isConst, isStatic, typeName, scopeName, isClass, name == typeName, isArray, line, column, parameters, false)
	{
		// Captures the file being processed when this object is constructed, not when it is later
		// converted.
		SourceFile = App.CurrentFile.Trim();

		Mapping = mapping;
		ReplacementTypeName = replacementTypeName;
		IsConstObject = isConstObject;
		IsStaticObject = isStaticObject;
		IsExternObject = isExternObject;

		// ClassType stays null for non-class, non-pointer objects and for pointers with an empty
		// class name. TryResolveMember and TryResolveElement dereference it unchecked, so
		// HasClassType is their precondition.
		if (isClass || (IsPointer && classTypeName.Length > 0))
		{
			ClassType = new ClassTypeInfo(classTypeName, isStruct, isTemplate, typeKind, isAbstract, classTypeRef, classTypeDeclarator, typeArguments, isInterface);
		}
	}


	public ObjectVariable Original => (ObjectVariable)base.Original;


	public void ClearReplacementTypeName()
	{
		ReplacementTypeName = "";
	}

	public void SetMapping(TypeMapping mapping)
	{
		Mapping = mapping;
		// Overwrites any replacement name given to the constructor with the options lookup for
		// this variable's Name.
		ReplacementTypeName = Options.TypeReplacements.GetReplacement(Name, ReplacementOptions.None);
	}

	public override bool HasClassType => (ClassType != null);

	public override bool TryResolveMember(string memberName, bool isCall, out string typeName, out string typeRef, out string typeDeclarator)
	{
		return ClassType.TryResolveMember(memberName, isCall, out typeName, out typeRef, out typeDeclarator);
	}

	public override bool TryResolveElement(string expression, out string typeName, out string typeRef, out string typeDeclarator)
	{
		return ClassType.TryResolveElement(expression, out typeName, out typeRef, out typeDeclarator, false);
	}

	/// <summary>
	/// True only when the class type declares a unary * or -&gt;. This is what gates all
	/// pointerSyntax conversions.
	/// </summary>
	bool UsesPointerOperators => (!IsTemplateParameter && ClassType != null && (ClassType.HasDereferenceOperator || ClassType.HasArrowOperator));

	/// <summary>
	/// Tries a single declaration at position first, then a single member access, and returns on
	/// the first success. Template parameters and objects with an empty ConvertedClassName are
	/// never converted here.
	/// </summary>
	public bool ConvertGlobalObject(ref string line, ref int position, string functionName, bool strict, Dictionary<string, List<int>> excludedCopies, bool pointerSyntax)
	{
		if (!IsTemplateParameter && ConvertedClassName.Length > 0)
		{
			if (pointerSyntax && !UsesPointerOperators)
			{
				return false;
			}

			string className, objectName;
			int endOfClass, objectNamePos;
			if (DeclarationMatcher.FindObjectDeclaration(line, Name, position, ScopeLevel.Global, IsClassMember, DeclaringClass, DeclaringNamespace, DeclaringFunction, out className, out objectName, functionName, out endOfClass, out objectNamePos, DeclarationScope, strict, CodeKind.UserCode, Parameters, AllowCasts, AllowArrays))
			{
				// Qualifying a class member can change the line, the class name and all three
				// positions, so this runs before ConvertDeclaration uses them.
				if (IsClassMember)
				{
					MemberQualifier.Qualify(ref line, ref className, Name, DeclaringClass, ref endOfClass, ref objectNamePos, ref position);
				}

				if (ConvertDeclaration(ref line, Name, pointerSyntax, className, objectName, excludedCopies, ref endOfClass, ref position, ref objectNamePos))
				{
					return true;
				}
			}
			// This is reached when no declaration matched or its conversion returned false.
			if (!IsTemplateParameter && ConvertMemberAccess(ref line, functionName, ScopeLevel.Global, strict, ref position))
			{
				return true;
			}
		}
		return false;
	}

	public void ConvertClassLevelObjects(ref string line, string functionName, bool strict, Dictionary<string, List<int>> excludedCopies, bool pointerSyntax)
	{
		if (!IsTemplateParameter)
		{
			// A cheap whole-word check that skips the full scan when the name is absent from the
			// line.
			if (TextUtil.FindWord(line, Name, 0, false, true) > -1)
			{
				ConvertAllDeclarations(ref line, Name, ScopeLevel.ClassLevel, functionName, strict, excludedCopies, pointerSyntax);
			}
		}
	}

	public void ConvertObjects(ref string line, string classFunctionName, string globalFunctionName, bool strict, Dictionary<string, List<int>> excludedCopies, bool pointerSyntax)
	{
		if (!IsTemplateParameter)
		{
			// Class members are matched at class level using classFunctionName, while globals and
			// namespace members are matched at global level using globalFunctionName. Other
			// variables leave the line unchanged.
			if (IsClassMember)
			{
				if (TextUtil.FindWord(line, Name, 0, false, true) > -1)
				{
					ConvertAllDeclarations(ref line, Name, ScopeLevel.ClassLevel, classFunctionName, strict, excludedCopies, pointerSyntax);
				}
			}
			else if (IsGlobal || IsNamespaceMember)
			{
				if (TextUtil.FindWord(line, Name, 0, false, true) > -1)
				{
					ConvertAllDeclarations(ref line, Name, ScopeLevel.Global, globalFunctionName, strict, excludedCopies, pointerSyntax);
				}
			}
		}
	}

	public bool ConvertBaseReference(ref string line, int position, string functionName, bool strict, Dictionary<string, List<int>> excludedCopies, bool pointerSyntax)
	{
		string className, objectName;
		int endOfClass, objectNamePos;
		// Matches the base keyword at the given position instead of this variable's name.
		// Conversion runs only if the match succeeds.
		if (DeclarationMatcher.FindObjectDeclaration(line, Keywords.Base, position, ScopeLevel.ClassLevel, IsClassMember, DeclaringClass, DeclaringNamespace, DeclaringFunction, out className, out objectName, functionName, out endOfClass, out objectNamePos, DeclarationScope, strict, CodeKind.UserCode, Parameters, AllowCasts, AllowArrays) && ConvertDeclaration(ref line, Keywords.Base, pointerSyntax, className, objectName, excludedCopies, ref endOfClass, ref position, ref objectNamePos))
		{
			return true;
		}
		return false;
	}

	public bool ConvertThisReference(ref string line, int position, string functionName, string className, bool strict, Dictionary<string, List<int>> excludedCopies, bool pointerSyntax)
	{
		string foundClassName, objectName;
		int endOfClass, objectNamePos;
		// Only applies when this variable belongs to className, so a this reference from another
		// class is left alone.
		if (DeclaringClass == className && DeclarationMatcher.FindObjectDeclaration(line, Keywords.This, position, ScopeLevel.ClassLevel, IsClassMember, DeclaringClass, DeclaringNamespace, DeclaringFunction, out foundClassName, out objectName, functionName, out endOfClass, out objectNamePos, DeclarationScope, strict, CodeKind.UserCode, Parameters, AllowCasts, AllowArrays) && ConvertDeclaration(ref line, Keywords.This, pointerSyntax, foundClassName, objectName, excludedCopies, ref endOfClass, ref position, ref objectNamePos))
		{
			return true;
		}
		return false;
	}

	public bool ConvertTemplateObject(ref string line, string word, int start, string functionName, bool strict, Dictionary<string, List<int>> excludedCopies, bool pointerSyntax)
	{
		if (IsTemplateParameter && ConvertedClassName.Length > 0)
		{
			// The template word is located from start. A result of -1 is handed to the matcher
			// unchanged.
			int pos = TextUtil.FindWord(line, word, start, false, true);

			string className, objectName;
			int endOfClass, objectNamePos;
			if (DeclarationMatcher.FindObjectDeclaration(line, word, pos, ScopeLevel.ClassLevel, IsClassMember, DeclaringClass, DeclaringNamespace, DeclaringFunction, out className, out objectName, functionName, out endOfClass, out objectNamePos, DeclarationScope, strict, CodeKind.UserCode, Parameters, AllowCasts, AllowArrays) && ConvertDeclaration(ref line, word, pointerSyntax, className, objectName, excludedCopies, ref endOfClass, ref pos, ref objectNamePos))
			{
				return true;
			}
		}
		return false;
	}

	bool ConvertMemberAccess(ref string line, string functionName, ScopeLevel level, bool strict, ref int position)
	{
		if (!IsTemplateParameter && !IsPointer)
		{
			// Drops the address-of before a qualified member, e.g. "p = &Foo.bar" becomes "p =
			// Foo.bar".
			int addrOfMemberPos = TextUtil.FindWord(line, "= &" + DeclaringClass + "." + Name, 0, false, true);
			if (addrOfMemberPos > -1)
			{
				line = TextUtil.Replace(line, addrOfMemberPos, "= &".Length, "= ");
			}

			string objectName;
			int objectNamePos, endOfClass;
			if (DeclarationMatcher.FindMemberAccess(line, Name, position, level, IsClassMember, DeclaringClass, DeclaringNamespace, DeclaringFunction, out objectName, functionName, out objectNamePos, out endOfClass, strict, CodeKind.UserCode, false))
			{
				// If a ')' precedes the object name and the last ')' before the member is itself
				// preceded by ')', the parenthesised group ending at that last ')' is removed. For
				// example, with the group spanning indexes 10 to 14, five characters are removed
				// and position moves left by 5.
				if (objectNamePos - 1 > 0 && TextUtil.PreviousChar(line, objectNamePos - 1) == ')' && line.LastIndexOf(')', position - 1) is int c && c - 1 > 0 && TextUtil.PreviousChar(line, c - 1) == ')' && Parens.FindOpening(line, c) is int lastCharPos && lastCharPos > -1)
				{
					int length = 1 + c - lastCharPos;
					line = line.Remove(lastCharPos, length);
					position -= length;
				}
				return true;
			}
		}
		return false;
	}

	void ConvertAllDeclarations(ref string line, string word, ScopeLevel level, string functionName, bool strict, Dictionary<string, List<int>> excludedCopies, bool pointerSyntax)
	{
		if (pointerSyntax && !UsesPointerOperators)
		{
			return;
		}

		int pos = -1;
		// Scanning resumes one past the last hit on the possibly edited line. A cancel request
		// returns at once, leaving earlier edits in place.
		while ((pos = TextUtil.FindWord(line, word, pos + 1, false, true)) > -1)
		{
			if (App.CancelRequested)
			{
				return;
			}

			string className, objectName;
			int endOfClass, objectNamePos;
			if (DeclarationMatcher.FindObjectDeclaration(line, word, pos, level, IsClassMember, DeclaringClass, DeclaringNamespace, DeclaringFunction, out className, out objectName, functionName, out endOfClass, out objectNamePos, DeclarationScope, strict, CodeKind.UserCode, Parameters, AllowCasts, AllowArrays))
			{
				ConvertDeclaration(ref line, word, pointerSyntax, className, objectName, excludedCopies, ref endOfClass, ref pos, ref objectNamePos);
			}
		}

		// Member accesses are converted after all declarations in the line.
		if (!IsTemplateParameter)
		{
			ConvertMemberAccesses(ref line, functionName, level, strict);
		}
	}

	public void ConvertMemberAccesses(ref string line, string functionName, ScopeLevel level, bool strict)
	{
		if (!IsTemplateParameter)
		{
			if (!IsPointer)
			{
				int addrOfMemberPos = TextUtil.FindWord(line, "= &" + DeclaringClass + "." + Name, 0, false, true);
				if (addrOfMemberPos > -1)
				{
					line = TextUtil.Replace(line, addrOfMemberPos, "= &".Length, "= ");
				}

				// Same cast-group removal as ConvertMemberAccess, but applied to every whole-word
				// occurrence. pos is pulled back by the removed length so the next search does not
				// skip text.
				int pos = -1;
				while ((pos = TextUtil.FindWord(line, Name, pos + 1, false, true)) > -1)
				{
					if (App.CancelRequested)
					{
						return;
					}

					string objectName;
					int objectNamePos, endOfClass;
					if (DeclarationMatcher.FindMemberAccess(line, Name, pos, level, IsClassMember, DeclaringClass, DeclaringNamespace, DeclaringFunction, out objectName, functionName, out objectNamePos, out endOfClass, strict, CodeKind.UserCode, false) && objectNamePos - 1 > 0 && TextUtil.PreviousChar(line, objectNamePos - 1) == ')' && line.LastIndexOf(')', pos - 1) is int c && c - 1 > 0 && TextUtil.PreviousChar(line, c - 1) == ')' && Parens.FindOpening(line, c) is int lastCharPos && lastCharPos > -1)
					{
						int length = 1 + c - lastCharPos;
						line = line.Remove(lastCharPos, length);
						pos -= length;
						objectNamePos -= length;
					}
				}
			}
		}
	}

	bool ConvertDeclaration(ref string line, string word, bool pointerSyntax, string className, string templateArguments, Dictionary<string, List<int>> excludedCopies, ref int declarationStart, ref int wordPosition, ref int endPosition)
	{
		// Object slicing constructor.
		if (pointerSyntax)
		{
			if (ClassType != null)
			{
				// Template arguments are inferred from the line only when the type needs them,
				// none were supplied and the type has template parameters.
				if (NeedsTemplateArguments && templateArguments.Length == 0 && TemplateParameterCount > 0)
				{
					templateArguments = TemplateArgumentInference.Infer(line, wordPosition, endPosition, Parameters);
				}

				int originalObjectDeclarationStart = declarationStart;
				ClassType.ConvertDeclaration(ref line, className, ref declarationStart, ref endPosition, templateArguments, true, true);
				// The class conversion may insert text before the word; wordPosition is moved by
				// the same amount declarationStart moved.
				wordPosition += (declarationStart - originalObjectDeclarationStart);
			}
			return true;
		}
		else if (!IsPointer)
		{
			// Check for the multiple declaration pattern:
			int startOfList = DeclarationParser.FindArgumentList(line, wordPosition, word, out templateArguments);
			if (startOfList == -1)
			{
				return false;
			}

			int endOfList = Parens.FindClosing(line, startOfList);
			if (endOfList == -1)
			{
				return false;
			}
			else
			{
				string inputList = Parens.Inner(line, startOfList, endOfList);
				if (inputList.Length > 0)
				{
					// Commas inside brackets do not split, so "f(a, b), c" yields two arguments.
					string[] argList = TextUtil.SplitOutsideBrackets(inputList, ',', false);

					string newList = "";
					for (int p = 0; p < argList.Length; p++)
					{
						if (p > 0)
						{
							newList += ", ";
						}
						string inputArg = argList[p].Trim();
						// Parameters is indexed by argument position; arguments past the declared
						// parameters are kept as they are.
						if (p >= Parameters.Count)
						{
							newList += inputArg;
							continue;
						}
						ArgumentConverter currentVar = Parameters[p].FindConverter(className, templateArguments);
						if (currentVar != null)
						{
							currentVar.Convert(ref inputArg, false);
						}
						// An initializer-list parameter with element type int turns "{1, 2}" into
						// Keywords.New followed by " List<int>() {1, 2}".
						if (Parameters[p].IsInitializerList && StringUtil.StartsWith(inputArg, '{'))
						{
							inputArg = Keywords.New + " List<" + Parameters[p].ElementType + ">() " + inputArg;
						}
						else if (Parameters[p].IsReference)
						{
							// Arguments already starting with the ref keyword are untouched.
							// Otherwise "&x" becomes "ref x", while a literal only loses its
							// leading '&' and spaces.
							if (!TextUtil.IsAt(inputArg, 0, Keywords.Ref, false, false, true))
							{
								inputArg = inputArg.TrimStart(' ', '&');
								if (!DeclarationParser.IsLiteral(inputArg))
								{
									inputArg = Keywords.Ref + " " + inputArg;
								}
							}
						}
						else
						{
							ConvertCopyArgument(p, ref inputArg, excludedCopies);
						}

						newList += inputArg;
					}

					line = TextUtil.Replace(line, startOfList + 1, endOfList - startOfList - 1, newList);
					int originalEndOfList = endOfList;
					// Rescans for the matching ')' because the replaced list may be longer or
					// shorter. For example, an inner text growing from 3 to 7 characters moves
					// endPosition right by 4.
					endOfList = Parens.FindClosing(line, startOfList); // Find the newly inserted ending ')'.
					if (endOfList < originalEndOfList)
					{
						endPosition -= (originalEndOfList - endOfList);
					}
					else if (endOfList > originalEndOfList)
					{
						endPosition += (endOfList - originalEndOfList);
					}
				}
			}
		}

		// Check for double open parentheses around a converted expression list.
		if (declarationStart > 0 && endPosition < line.Length && TextUtil.IsBefore(line, declarationStart - 1, "((", true, true, true) && TextUtil.IsAt(line, endPosition, "))", true, true, true))
		{
			int endOfParens = line.IndexOf(')', endPosition);
			line = line.Remove(endOfParens, 1);

			int startOfParens = line.LastIndexOf('(', declarationStart - 1);
			line = line.Remove(startOfParens, 1);

			declarationStart = declarationStart - 1;
			wordPosition = wordPosition - 1;
			endPosition = endPosition - 1;
		}

		// Object declarations, copy constructors and the ctor initializers for derived classes do not detect the object name.
		if (ClassType != null && wordPosition < line.Length && TextUtil.IsAt(line, wordPosition, word, false, true, true))
		{
			if (NeedsTemplateArguments && templateArguments.Length == 0 && TemplateParameterCount > 0)
			{
				templateArguments = TemplateArgumentInference.Infer(line, wordPosition, endPosition, Parameters);
			}

			int originalObjectDeclarationStart = declarationStart;
			ClassType.ConvertDeclaration(ref line, className, ref declarationStart, ref endPosition, templateArguments, true, false);
			wordPosition += (declarationStart - originalObjectDeclarationStart);
		}

		// Convert object declarations, but not template function return values.
		if (!IsTemplateParameter && wordPosition < line.Length && TextUtil.IsAt(line, wordPosition, word, false, true, true))
		{
			string csharpClassName = "";
			// When the matcher found no class name and the replacement is a base type, or a base
			// of this variable, a qualifier is chosen: ConvertedClassName for class members, the
			// base keyword otherwise. The word itself is replaced by ReplacementTypeName either
			// way.
			if (ReplacementTypeName.Length > 0)
			{
				if (className.Length == 0)
				{
					if (Project.Current.IsBaseTypeName(ReplacementTypeName) || Project.Current.IsBaseOf(Name, ReplacementTypeName))
					{
						if (IsClassMember)
						{
							csharpClassName = ConvertedClassName;
						}
						else
						{
							csharpClassName = Keywords.Base;
						}
					}
				}

				line = TextUtil.Replace(line, wordPosition, word.Length, ReplacementTypeName); // e.g. derived/generic to base
			}
			else if (className.Length == 0 && Project.Current.HasBaseClass(Name))
			{
				if (IsClassMember)
				{
					csharpClassName = ConvertedClassName;
				}
				else
				{
					csharpClassName = Keywords.Base;
				}
			}

			if (csharpClassName.Length > 0)
			{
				line = line.Insert(wordPosition, csharpClassName + "."); // e.g. x.BaseRef becomes x.Base.BaseRef
				wordPosition += (csharpClassName + ".").Length; // This needs to be updated.
			}
		}

		return true;
	}

	/// <summary>
	/// Wraps a by-value argument in a copy expression. Object "a" of class Foo with an empty
	/// type-argument suffix becomes CopySyntax.Prefix + " Foo(a)". Copies are skipped for template
	/// parameters, const-reference parameters, non-objects, objects of this variable's own name,
	/// the this pointer, names ending in that postfix, and types that TorbeLio does not report as
	/// user-defined.
	/// </summary>
	void ConvertCopyArgument(int index, ref string argument, Dictionary<string, List<int>> excludedCopies)
	{
		// Class copies must use a copy constructor for deep copies.
		if (Options.Conversion.DeepCopyClasses && !IsTemplateParameter && !Parameters[index].IsConstReference && Project.Current.TryGetObject(argument, out KnownObject tempCS) && tempCS.ClassType.Name != Name && Name != CppNames.ThisPointer && !StringUtil.EndsWith(Name, "DorbevoNameManglePostfix"))
		{
			// excludedCopies maps a variable name to the argument indexes that must not be copied.
			// A null map excludes nothing.
			if (excludedCopies == null || (!excludedCopies.ContainsKey(Name) || !excludedCopies[Name].Contains(index)))
			{
				if (!TorbeLio.IsUserDefined(tempCS.ClassType.Name)) // only user-defined classes get a copy
				{
					return;
				}

				argument = CopySyntax.Prefix + " " + tempCS.ClassType.Name + tempCS.ClassType.TypeArgumentSuffix + "(" + argument + ")";
				FunctionInfo tempFunc = Project.Current.FindCopyConstructor(tempCS.ClassType.Name);
				// A note is recorded when the copy constructor is declared but not defined. No
				// note is added when none is found.
				if (tempFunc != null && !tempFunc.IsDefined)
				{
					Notes.Add(NoteKind.CopyConstructor);
				}
			}
		}
	}

	/// <summary>
	/// Pairs old and new names by index and rebuilds ClassType from the first new name whose old
	/// name matches. Struct, template and interface flags are reset to false and type arguments to
	/// empty. Null or unequal-length lists change nothing, and a non-empty list requires ClassType
	/// to be non-null.
	/// </summary>
	public void ResetClassType(List<string> oldNames, List<string> newNames)
	{
		// Reset the class type if it was given a new alias placeholder.
		if (oldNames != null && newNames != null && oldNames.Count == newNames.Count)
		{
			for (int i = 0; i < oldNames.Count; ++i)
			{
				if (ClassType.Name == oldNames[i])
				{
					string newType, newRef, newDec;
					DeclarationParser.SplitType(newNames[i], out newType, out newRef, out newDec);
					ClassType = new ClassTypeInfo(newType, false, false, Project.Current.GetTypeKind(newType), false, newRef, newDec, new TypeArguments(), false);
					break;
				}
			}
		}
	}
}
