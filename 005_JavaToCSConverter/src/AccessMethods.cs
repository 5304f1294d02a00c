/*
 * Keeps one shared registry of members found during conversion. It holds field and method entries,
 * method signatures, package name lists and per-type "applied and excluded" entries, most indexed
 * both by the containing type's fully qualified name and by member name. Add, AddField,
 * AddSignature and AddToListOfAccessMethods fill these indexes, reading the current type from
 * CurrentTypeInfo.Instance, so they must run while it describes the type being parsed. The Adjust
 * methods later rewrite a code string passed by ref, handing each `new`, dot access, this( or
 * base( call, or enclosing-type use to the matching MethodSignature or MethodContents. Reset
 * clears all of it between runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Sealed with a private constructor, so the static _accessMethods field is the single instance the
/// rest of the converter shares.
/// </summary>
internal sealed class AccessMethods : MemberRegistry
{
	/// <summary>
	/// Keyed by a type name with braces removed. One key can hold several entries, which lookups
	/// tell apart by _methodName and _typeParameterCount.
	/// </summary>
	private readonly Dictionary<string, List<AppliedAndExcludedMethodNames>> _appliedAndExcludedMethodNames = new Dictionary<string, List<AppliedAndExcludedMethodNames>>();

	/// <summary>
	/// Maps a package name to the dictionary values that AddPackageToAccessList found in a class
	/// name. IsPackageMethod reads it.
	/// </summary>
	private readonly Dictionary<string, List<string>> _namespacesWithMethodsToIgnore = new Dictionary<string, List<string>>();

	private AccessMethods()
	{
	}

	/// <summary>
	/// Registers one member under calleeTypeAdj in the per-type index and under its own text in the
	/// per-name index. Nothing is deduplicated, so registering the same text twice leaves two
	/// entries in both lists.
	/// </summary>
	public void AddToListOfAccessMethods(string methodContents, string accessCondition, string calleeTypeAdj)
	{
		// Empty input adds nothing to either index and touches no exclusion.
		if (methodContents.Length == 0)
		{
			return;
		}

		string overrideAdj;
		// The override adjustment is only used as an argument to the MethodContents built below.
		Method_Non_Static_vs10.GetOverrideAdjustment(methodContents, out overrideAdj);

		// When the type has a utility-class exclusion, the member is also recorded there as an
		// included identifier of user-code origin.
		ExcludedIdentifier utilityClassMethodExclusions = UtilityClassMethodExclude(calleeTypeAdj, 0);

		if (utilityClassMethodExclusions != null)
		{
			utilityClassMethodExclusions.AddNewIncludedIdentifierAndItsExclusion(methodContents, false, IdentifierOrigin.UserCode);
		}

		// The same calleeTypeAdj fills three constructor arguments here, whereas AddField passes
		// the real containing type and field type.
		MethodContents mtd = new MethodContents(methodContents, false, accessCondition, calleeTypeAdj, calleeTypeAdj, VariableNameAndMethodNameConflictsInValueMemberRelatedTypes.None, 0, true, true, false, "", "", false, calleeTypeAdj, false, false, false, overrideAdj, false, true, false);

		List<MethodContents> methods;
		// The list for a type is created on its first member, so every key present has at least
		// one entry.
		if (this._methodsPerContainingFullyQualifiedName.TryGetValue(calleeTypeAdj, out methods))
		{
			methods.Add(mtd);
		}
		else
		{
			this._methodsPerContainingFullyQualifiedName.Add(calleeTypeAdj, new List<MethodContents>() { mtd });
		}

		List<MethodContents> namesakeMethods;
		if (this._methodsPerName.TryGetValue(methodContents, out namesakeMethods))
		{
			namesakeMethods.Add(mtd);
		}
		else
		{
			this._methodsPerName.Add(methodContents, new List<MethodContents>() { mtd });
		}
	}

	/// <summary>
	/// Builds a MethodContents for a method and appends it to _methodContents, the pending list
	/// that WritePendingMethods and WriteAndClearMethods emit. Unlike AddField, it does not enter
	/// the per-type or per-name indexes. It returns null and records nothing when the name is empty
	/// or HasStringMethodNamesOnly accepts it.
	/// </summary>
	public MethodContents Add(string methodName, string calleeTypeAdj, int modifierIndex, bool hasNonEmptyBody, string rootType, string definitionText, bool sameTypeNamedParameters, string type, bool header, bool isExplicitInterfaceMethod, bool isConstructorWithNamedParameters, bool isTemplate, bool addNewArgumentsToHash)
	{
		if (HasStringMethodNamesOnly(methodName))
		{
			return null;
		}

		if (methodName.Length == 0)
		{
			return null;
		}

		// Only callers that ask for it register the raw name with MethodListHelper. The same flag
		// is also passed as the last MethodContents argument.
		if (addNewArgumentsToHash)
		{
			MethodListHelper.RegisterMethodName(methodName);
		}

		string extractedMethodName = Method_Non_Static_vs10.ExtractMethodName(methodName, hasNonEmptyBody);

		VariableNameAndMethodNameConflictsInValueMemberRelatedTypes variableAndMethodNameConflicts;
		bool extractedMethodNameAccessMethodLookups;
		// The helper reports a conflict kind and whether the extracted name counts as an
		// access-method lookup. In the latter case the name is blanked, so the override adjustment
		// and later rewrites see no extracted name.
		Program.GetVariableAndMethodNameConflicts(methodName, extractedMethodName, out variableAndMethodNameConflicts, out extractedMethodNameAccessMethodLookups);

		if (extractedMethodNameAccessMethodLookups)
		{
			extractedMethodName = "";
		}

		// Any conflict value other than zero (None) is passed to the options as true.
		string overrideAdj = Options.MethodsToChange.GetOverrideAdjustment(methodName, extractedMethodName, variableAndMethodNameConflicts != 0);

		// A conflict is reported to the user, but the method is still built and registered.
		if (variableAndMethodNameConflicts != 0)
		{
			this.HandleErrorMessage(methodName, variableAndMethodNameConflicts);
		}

		MethodContents methodContents = new MethodContents(methodName, false, "", "", calleeTypeAdj, variableAndMethodNameConflicts, modifierIndex, hasNonEmptyBody, false, false, rootType, definitionText, sameTypeNamedParameters, type, header, isExplicitInterfaceMethod, isConstructorWithNamedParameters, overrideAdj, isTemplate, false, addNewArgumentsToHash);

		if (HasStringMethodNamesOnly(methodName))
		{
			Queue_Of_Non_Static_vs10.Enqueue(methodName, this._methodContents);
		}

		this._methodContents.Add(methodContents);
		return methodContents;
	}

	/// <summary>
	/// Registers a field of the type CurrentTypeInfo currently describes. It is always indexed by
	/// containing type, but only non-static fields go into the per-name index. Static fields are
	/// therefore never candidates in AdjustQualifiedReferences.
	/// </summary>
	public MethodContents AddField(string fieldName, bool isStatic, string accessModifier, string fieldType, bool isConstant, bool isReadOnly, bool isVolatile, string initialValue, string definitionText, bool isArray, string arraySuffix)
	{
		if (fieldName.Length == 0)
		{
			return null;
		}

		string containingTypeName = CurrentTypeInfo.Instance.FullyQualifiedName;

		// The extracted name depends on the constant and static flags as well as the raw name.
		string extractedFieldName = Method_Non_Static_vs10.ExtractFieldName(fieldName, isConstant, isStatic);

		VariableNameAndMethodNameConflictsInValueMemberRelatedTypes variableAndMethodNameConflicts;
		bool extractedFieldNameAccessMethodLookups;
		Program.GetVariableAndFieldNameConflicts(fieldName, extractedFieldName, isStatic, out variableAndMethodNameConflicts, out extractedFieldNameAccessMethodLookups);

		// As in Add, an access-method lookup blanks the extracted name before the options compute
		// the adjustment.
		if (extractedFieldNameAccessMethodLookups)
		{
			extractedFieldName = "";
		}

		// Here calleeTypeAdj comes from the options rather than from a caller, and the constructor
		// receives it as its override-adjustment slot.
		string calleeTypeAdj = Options.MethodsToChange.GetCalleeTypeAdjustment(fieldName, extractedFieldName, isStatic, variableAndMethodNameConflicts != 0);

		MethodContents methodContents = new MethodContents(fieldName, isStatic, accessModifier, CurrentTypeInfo.Instance.FullyQualifiedName, fieldType, variableAndMethodNameConflicts, 0, isConstant, isReadOnly, isVolatile, initialValue, definitionText, isArray, arraySuffix, false, false, false, calleeTypeAdj, false, true, false);

		// The containing type's list is created on demand, so fields of a new type start a fresh
		// entry.
		if (!this._methodsPerContainingFullyQualifiedName.ContainsKey(containingTypeName))
		{
			this._methodsPerContainingFullyQualifiedName.Add(containingTypeName, new List<MethodContents>());
		}
		this._methodsPerContainingFullyQualifiedName[containingTypeName].Add(methodContents);

		if (!isStatic)
		{
			List<MethodContents> namesakeFields;
			if (this._methodsPerName.TryGetValue(fieldName, out namesakeFields))
			{
				namesakeFields.Add(methodContents);
			}
			else
			{
				this._methodsPerName.Add(fieldName, new List<MethodContents>() { methodContents });
			}
		}

		return methodContents;
	}

	/// <summary>
	/// Turns a declaration string into a MethodSignature. It decides constructor, operator or
	/// ordinary method, parses the parameters, derives the virtual, abstract and override flags,
	/// resolves name conflicts, and splits the return type into base name, type arguments and array
	/// suffix. It then records the signature on the current excluded identifier, checks overloads,
	/// and indexes it.
	/// </summary>
	public void AddSignature(string declaration, string className, bool isPrivate, bool isStatic, bool isInInterface)
	{
		// A declaration ending in ']' is dropped before any parsing, so no signature or index
		// entry exists for it.
		if (StringExtensions.EndsWithChar(declaration, ']'))
		{
			return;
		}

		// This is a whole-word search anywhere in the declaration, so the keyword counts wherever
		// it appears.
		bool isExplicit = StringHelper.IndexOfWholeWord(declaration, Keywords.Explicit, 0, true) > -1;
		string methodName = MethodDeclaration.GetMethodName(declaration);
		bool isOperator = StringHelper.IndexOfWholeWord(declaration, Keywords.Operator, 0, true) > -1;
		bool isConstructor = false;

		// Operators are never treated as constructors, whatever their name.
		if (!isOperator)
		{
			// With a class name, a constructor is a method named like the class. Without one, the
			// declaration must start with the access modifier or the explicit keyword, a space,
			// the name and '('. For example, "public Foo(int x)" passes when GetAccessModifier
			// yields "public".
			if (className.Length > 0)
			{
				isConstructor = methodName == className;
			}
			else
			{
				string accessModifier = MethodDeclaration.GetAccessModifier(declaration);
				if (StringHelper.StartsWithAt(declaration, 0, accessModifier + " " + methodName + "(", true, true, true) || StringHelper.StartsWithAt(declaration, 0, Keywords.Explicit + " " + methodName + "(", true, true, true))
				{
					isConstructor = true;
				}
			}
		}

		bool hasReturnType = !isConstructor && !isOperator;
		string containingTypeName = CurrentTypeInfo.Instance.FullyQualifiedName;

		int parameterCount;
		int requiredParameterCount;
		bool hasDefaultArguments;
		List<MethodParameter> parameters;
		this.ParseParameters(declaration, out parameterCount, out requiredParameterCount, out hasDefaultArguments, out parameters);

		// Any non-private, non-static method without the virtual word counts as non-virtual.
		// Because isAbstract also requires !isNonVirtual, it is set only when both the virtual and
		// abstract words appear. Override detection runs only for non-private, non-constructor
		// methods that are not non-virtual.
		bool isNonVirtual = !isPrivate && !isStatic && StringHelper.IndexOfWholeWord(declaration, Keywords.Virtual, 0, true) == -1;
		bool isAbstract = !isPrivate && !isStatic && !isNonVirtual && StringHelper.IndexOfWholeWord(declaration, Keywords.Abstract, 0, true) > -1;
		bool isOverride = !isPrivate && !isConstructor && !isNonVirtual && Program.IsOverridingMethod(methodName, parameters, isStatic);

		VariableNameAndMethodNameConflictsInValueMemberRelatedTypes variableAndMethodNameConflicts;
		string extractedMethodName;
		// Constructors skip name extraction and conflict checks entirely, so they always carry
		// None.
		if (isConstructor)
		{
			extractedMethodName = "";
			variableAndMethodNameConflicts = VariableNameAndMethodNameConflictsInValueMemberRelatedTypes.None;
		}
		else
		{
			extractedMethodName = Method_Non_Static_vs10.ExtractMemberName(methodName);
			bool extractedMethodNameAccessMethodLookups;
			Program.GetConstructorOrMethodNameConflicts(methodName, extractedMethodName, isPrivate, isOverride, isNonVirtual, isAbstract, isInInterface, parameters, out variableAndMethodNameConflicts, out extractedMethodNameAccessMethodLookups);
			if (extractedMethodNameAccessMethodLookups)
			{
				extractedMethodName = "";
			}
		}

		// The adjusted name the options return is stored on the signature for the rewrite steps.
		string adjustedName = Options.MethodsToChange.GetMethodAdjustment(methodName, extractedMethodName, variableAndMethodNameConflicts != 0);

		ExcludedIdentifier currentExcludedIdentifier = _accessMethods.CurrentExcludedIdentifier;
		// Only implicit constructors are noted on the exclusion. Explicit ones are registered
		// through the signature alone.
		if (isConstructor && !isExplicit && currentExcludedIdentifier != null)
		{
			currentExcludedIdentifier.AddImplicitConstructor();
		}

		string returnType = "";
		string returnTypeName = "";
		string typeArguments = "";
		string arraySuffix = "";
		// The return type is peeled from the end. For "List<String>[]", the matching '[' gives
		// suffix "[]" and leaves "List<String>". The matching '<' then gives type arguments
		// "<String>" and base "List", which TypeNameMapper maps. If no matching bracket is found,
		// the text is kept whole.
		if (hasReturnType)
		{
			string remainder;
			string fullReturnType = MethodDeclaration.GetReturnType(declaration, out remainder);
			if (StringExtensions.EndsWithChar(fullReturnType, ']'))
			{
				int squareBracketIndex = BracketHelper.FindMatchingOpenSquareBracket(fullReturnType, fullReturnType.Length - 1);
				if (squareBracketIndex > -1)
				{
					arraySuffix = fullReturnType.Substring(squareBracketIndex);
					returnType = fullReturnType.Substring(0, squareBracketIndex).TrimEnd();
				}
				else
				{
					returnType = fullReturnType;
				}
			}
			else
			{
				returnType = fullReturnType;
			}

			if (StringExtensions.EndsWithChar(returnType, '>'))
			{
				int angleBracketIndex = BracketHelper.FindMatchingOpenAngleBracket(returnType, returnType.Length - 1);
				if (angleBracketIndex > -1)
				{
					typeArguments = returnType.Substring(angleBracketIndex);
					returnType = returnType.Substring(0, angleBracketIndex).TrimEnd();
				}
			}

			returnTypeName = TypeNameMapper.Map(returnType);
		}

		// Both the raw base return type and its mapped name are stored, together with the
		// parameter counts ParseParameters produced.
		MethodSignature signature = new MethodSignature(methodName, className, CurrentTypeInfo.Instance.FullyQualifiedName, isPrivate, returnTypeName, typeArguments, arraySuffix, hasReturnType, isConstructor, isExplicit, variableAndMethodNameConflicts, parameterCount, requiredParameterCount, parameters, hasDefaultArguments, returnType, adjustedName, isOverride, isNonVirtual, isAbstract);

		if (currentExcludedIdentifier != null)
		{
			currentExcludedIdentifier.AddSignature(signature);
		}

		// The overload check runs before this signature is added, so it compares against earlier
		// signatures only.
		OverloadChecker.Check(signature, this._signaturesPerContainingFullyQualifiedName);

		// Like the member index, the signature list for a type is created on its first signature.
		if (!this._signaturesPerContainingFullyQualifiedName.ContainsKey(containingTypeName))
		{
			this._signaturesPerContainingFullyQualifiedName.Add(containingTypeName, new List<MethodSignature>());
		}
		this._signaturesPerContainingFullyQualifiedName[containingTypeName].Add(signature);

		// Private signatures stay out of the per-name index, so qualified-call and
		// base-constructor rewriting never consider them.
		if (!isPrivate)
		{
			List<MethodSignature> namesakeSignatures;
			if (this._signaturesPerName.TryGetValue(signature._name, out namesakeSignatures))
			{
				namesakeSignatures.Add(signature);
			}
			else
			{
				this._signaturesPerName.Add(signature._name, new List<MethodSignature>() { signature });
			}
		}
	}

	/// <summary>
	/// Parses the text inside the first '(' of the declaration. With no '(' or an empty list, both
	/// counts stay 0, hasDefaultArguments stays false and parameters stays null rather than empty.
	/// </summary>
	public void ParseParameters(string declaration, out int parameterCount, out int requiredParameterCount, out bool hasDefaultArguments, out List<MethodParameter> parameters)
	{
		parameterCount = 0;
		requiredParameterCount = 0;
		parameters = null;
		hasDefaultArguments = false;

		int openParenthesisIndex = declaration.IndexOf('(');
		if (openParenthesisIndex > -1)
		{
			string parameterList = BracketHelper.GetParenthesesContents(declaration, openParenthesisIndex);
			if (parameterList.Length > 0)
			{
				string[] parameterDeclarations = StringHelper.Split(parameterList, ',', false);
				parameterCount = parameterDeclarations.Length;
				// The required count starts at the full count and can only shrink when a defaulted
				// parameter is seen.
				requiredParameterCount = parameterCount;
				parameters = new List<MethodParameter>();

				for (int i = 0; i < parameterDeclarations.Length; i++)
				{
					string parameterDeclaration = parameterDeclarations[i].Trim();
					string modifiers;
					string fullType;
					string typeName;
					string parameterName;
					string parameterTypeArguments;
					string typePrefix;
					bool hasDefaultValue;
					bool isVariadic;
					ParameterParser.Parse(ref parameterDeclaration, out modifiers, out fullType, out typeName, out parameterName, out parameterTypeArguments, out typePrefix, out hasDefaultValue, out isVariadic);

					// One defaulted parameter anywhere is enough to flag the whole signature.
					if (hasDefaultValue)
					{
						hasDefaultArguments = true;
						// The count becomes the index of the first defaulted parameter. For (int a, int
						// b = 1) there are 2 parameters and the required count is 1.
						requiredParameterCount = Math.Min(requiredParameterCount, i);
					}

					ParameterType parameterType = new ParameterType(fullType, parameterTypeArguments);
					// Each parameter keeps its modifiers, full and short type, type arguments and
					// default flag. The parsed parameter name is not stored.
					parameters.Add(new MethodParameter(modifiers, fullType, typeName, parameterTypeArguments, parameterType, hasDefaultValue));
				}
			}
		}
	}

	/// <summary>
	/// Clears the per-type entries, the package lists and the member indexes. Needed so a new
	/// conversion does not match members from a previous one.
	/// </summary>
	public void Reset()
	{
		this._appliedAndExcludedMethodNames.Clear();
		this._namespacesWithMethodsToIgnore.Clear();
		this.ClearMembers();
	}

	/// <summary>
	/// Appends the pending methods but leaves the list intact, handing it to
	/// Queue_Of_Non_Static_vs10 for further writing. WriteAndClearMethods clears the list instead,
	/// so the next type starts empty.
	/// </summary>
	public void WritePendingMethods(int indentLevel, StringBuilder output)
	{
		this.AppendMethods(indentLevel, output, false, "", false);
		Queue_Of_Non_Static_vs10.WritePendingMethods(indentLevel, this._methodContents);
	}

	public void WriteAndClearMethods(int indentLevel, StringBuilder output)
	{
		this.AppendMethods(indentLevel, output, false, "", false);
		this._methodContents.Clear();
	}

	/// <summary>
	/// For each dictionary value that appears as a whole word in className, that value is appended
	/// to packageName's list. Keys serve only to reach the values, and repeated calls append
	/// duplicates.
	/// </summary>
	public void AddPackageToAccessList(string className, Dictionary<string, string> dictionary, string packageName)
	{
		foreach (string key in dictionary.Keys)
		{
			if (StringHelper.IndexOfWholeWord(className, dictionary[key], 0, true) > -1)
			{
				if (!this._namespacesWithMethodsToIgnore.ContainsKey(packageName))
				{
					this._namespacesWithMethodsToIgnore.Add(packageName, new List<string>());
				}
				this._namespacesWithMethodsToIgnore[packageName].Add(dictionary[key]);
			}
		}
	}

	/// <summary>
	/// True only when the package has a list and that list holds the exact method name.
	/// </summary>
	public bool IsPackageMethod(string methodName, string methodNamespace)
	{
		return this._namespacesWithMethodsToIgnore.ContainsKey(methodNamespace) && this._namespacesWithMethodsToIgnore[methodNamespace].Contains(methodName);
	}

	/// <summary>
	/// Adds one entry for a type, listing what follows a top-level extends word. For "T extends A,
	/// B" the replacement values are "A" and "B", with braces removed. An extends inside angle
	/// brackets, as in "&lt;T extends X&gt;", is ignored.
	/// </summary>
	public void AddNameSpaceLevelMethodsToAccessList(string paramsLines, string fullyQualifiedName, string definitionText, int typeParameterCount)
	{
		// Braces are removed for the key only. The entry keeps the full name, which later lookups
		// compare exactly.
		string keyName = DataType_String.RemoveBraces(fullyQualifiedName);
		if (!this._appliedAndExcludedMethodNames.ContainsKey(keyName))
		{
			this._appliedAndExcludedMethodNames.Add(keyName, new List<AppliedAndExcludedMethodNames>());
		}

		List<string> replacementValues = new List<string>();

		int extendsIndex = StringHelper.IndexOfWholeWord(paramsLines, Keywords.Extends, 0, true);
		if (extendsIndex > -1 && !BracketHelper.IsInsideBrackets(paramsLines, extendsIndex, BracketType.Angle))
		{
			string[] extendedReplacementValues = StringHelper.Split(paramsLines.Substring(extendsIndex + Keywords.Extends.Length).Trim(), ',', false);
			for (int i = 0; i < extendedReplacementValues.Length; i++)
			{
				replacementValues.Add(DataType_String.RemoveBraces(extendedReplacementValues[i].Trim()));
			}
		}

		AppliedAndExcludedMethodNames extendedAppliedAndExcludedMethodNames = new AppliedAndExcludedMethodNames(fullyQualifiedName, definitionText, replacementValues, typeParameterCount);
		this._appliedAndExcludedMethodNames[keyName].Add(extendedAppliedAndExcludedMethodNames);
	}

	/// <summary>
	/// Adds a method to every entry under typeName whose type parameter count matches and whose
	/// _methodName equals typeName exactly. Nothing happens when the key is unknown.
	/// </summary>
	public void WriteSignatureOfAccessMethod(string methodName, string typeName, int typeParameterCount)
	{
		string keyName = DataType_String.RemoveBraces(typeName);
		if (this._appliedAndExcludedMethodNames.ContainsKey(keyName))
		{
			int parameterCount;
			string parameterSignature;
			this.GetParameterSignature(methodName, out parameterCount, out parameterSignature);

			string extractedMethodName;
			string returnType;
			bool isGenericReturnType;
			MethodDeclaration.GetNameAndReturnType(methodName, out extractedMethodName, out returnType, out isGenericReturnType);
			// A backtick marks a generic return type, matching the marker GetParameterSignature
			// uses for generic parameters.
			if (isGenericReturnType)
			{
				returnType += "`";
			}

			foreach (AppliedAndExcludedMethodNames extendedMethod in this._appliedAndExcludedMethodNames[keyName])
			{
				if (typeParameterCount == extendedMethod._typeParameterCount && extendedMethod._methodName == typeName)
				{
					extendedMethod.AddMethod(extractedMethodName, parameterCount, parameterSignature, returnType);
				}
			}
		}
	}

	/// <summary>
	/// Builds a compact parameter key from the text inside the first '('. Each parameter
	/// contributes its type prefix and type name, plus a backtick when it has type arguments.
	/// Entries are joined with no separator, and the count is returned separately.
	/// </summary>
	private void GetParameterSignature(string methodName, out int parameterCount, out string parameterSignature)
	{
		parameterCount = 0;
		parameterSignature = "";

		int openParenthesisIndex = methodName.IndexOf('(');
		if (openParenthesisIndex > -1)
		{
			string parameterList = BracketHelper.GetParenthesesContents(methodName, openParenthesisIndex);
			if (parameterList.Length > 0)
			{
				string[] parameterDeclarations = StringHelper.Split(parameterList, ',', false);
				parameterCount = parameterDeclarations.Length;

				for (int i = 0; i < parameterCount; i++)
				{
					string parameterDeclaration = parameterDeclarations[i].Trim();
					string modifiers;
					string fullType;
					string typeName;
					string parameterName;
					string parameterTypeArguments;
					string typePrefix;
					bool hasDefaultValue;
					bool isVariadic;
					ParameterParser.Parse(ref parameterDeclaration, out modifiers, out fullType, out typeName, out parameterName, out parameterTypeArguments, out typePrefix, out hasDefaultValue, out isVariadic);

					string parameterEntry = typePrefix + typeName;
					if (parameterTypeArguments.Length > 0)
					{
						parameterEntry += "`";
					}
					parameterSignature = parameterSignature + parameterEntry;
				}
			}
		}
	}

	/// <summary>
	/// True when some entry under the brace-free key has the same _methodName or is the same
	/// generic type per TypeComparison.
	/// </summary>
	public bool IsTheNameOfAnAccessMethod(string methodName)
	{
		string keyName = DataType_String.RemoveBraces(methodName);
		if (this._appliedAndExcludedMethodNames.ContainsKey(keyName))
		{
			foreach (AppliedAndExcludedMethodNames extendedMethod in this._appliedAndExcludedMethodNames[keyName])
			{
				if (methodName == extendedMethod._methodName || TypeComparison.IsSameGenericType(methodName, extendedMethod._methodName))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Matches entries by type parameter count and name. It then looks up an exact call-site key,
	/// and otherwise recurses into each including type. Recursive calls pass true for the last
	/// flag, so an including type equal to the current name is skipped there.
	/// </summary>
	public bool IsANonStaticTypeMethodConstructorName(string name, int lengthChanged, string fileName, int lineCount, string typeMethodName, string arguments, bool classContainsNonStaticMethodOverride)
	{
		string keyName = DataType_String.RemoveBraces(name);
		if (this._appliedAndExcludedMethodNames.ContainsKey(keyName))
		{
			foreach (AppliedAndExcludedMethodNames extendedMethod in this._appliedAndExcludedMethodNames[keyName])
			{
				if (lengthChanged == extendedMethod._typeParameterCount)
				{
					if (name == extendedMethod._methodName || TypeComparison.IsSameGenericType(name, extendedMethod._methodName))
					{
						if (extendedMethod._methodSignatures.Contains(fileName + lineCount.ToString() + typeMethodName + arguments))
						{
							return true;
						}
						foreach (string including in extendedMethod._includingTypesFullyQualifiedNames)
						{
							if (!classContainsNonStaticMethodOverride || name != including)
							{
								if (this.IsANonStaticTypeMethodConstructorName(including, lengthChanged, fileName, lineCount, typeMethodName, arguments, true))
								{
									return true;
								}
							}
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Rebuilt from the per-type index on every read. The same holds for StaticMemberNames and
	/// ConstantNames.
	/// </summary>
	public List<string> MemberNames
	{
		get
		{
			return MethodListHelper.MemberNames(this._methodsPerContainingFullyQualifiedName);
		}
	}

	public List<string> StaticMemberNames
	{
		get
		{
			return MethodListHelper.StaticMemberNames(this._methodsPerContainingFullyQualifiedName);
		}
	}

	/// <summary>
	/// Writes _methodContents, the list Add fills, not the per-type index.
	/// </summary>
	public void AppendMethods(int indentLevel, StringBuilder output, bool isHeaderFile, string typeName, bool isInline)
	{
		MethodListHelper.AppendMethods(this._methodContents, indentLevel, output, isHeaderFile, typeName, isInline);
	}

	public List<string> ConstantNames
	{
		get
		{
			return MethodListHelper.ConstantNames(this._methodsPerContainingFullyQualifiedName);
		}
	}

	/// <summary>
	/// Only signatures of the current type are tried, constructors excluded, and each signature
	/// rewrites the code itself.
	/// </summary>
	public void AdjustUnqualifiedCalls(ref string code, string fileName, bool isHeaderFile)
	{
		if (this._signaturesPerContainingFullyQualifiedName.Count == 0)
		{
			return;
		}

		List<MethodSignature> signatures;
		if (this._signaturesPerContainingFullyQualifiedName.TryGetValue(CurrentTypeInfo.Instance.FullyQualifiedName, out signatures))
		{
			foreach (MethodSignature signature in signatures)
			{
				if (!signature._isConstructor)
				{
					signature.AdjustUnqualifiedCalls(ref code, fileName, isHeaderFile);
				}
			}
		}
	}

	public void AdjustOuterTypeCalls(ref string code, string fileName, bool isHeaderFile)
	{
		if (this._signaturesPerContainingFullyQualifiedName.Count == 0)
		{
			return;
		}

		// Only a type whose name contains a dot has enclosing types. Level is 1 for the first
		// enclosing name yielded, 2 for the next, and so on, so the order of EnclosingTypeNames
		// decides each level.
		if (CurrentTypeInfo.Instance.TypeName.IndexOf('.') > -1)
		{
			int level = 0;
			foreach (string enclosingTypeName in CurrentTypeInfo.Instance.EnclosingTypeNames)
			{
				level++;
				List<MethodSignature> signatures;
				if (this._signaturesPerContainingFullyQualifiedName.TryGetValue(enclosingTypeName, out signatures))
				{
					foreach (MethodSignature signature in signatures)
					{
						signature.AdjustOuterTypeCalls(ref code, fileName, enclosingTypeName, level, isHeaderFile);
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs three passes: the first this( call against the current type's constructors, the first
	/// base( call against the base type's constructors found by name, then every `new` expression.
	/// Each pass stops at the first signature that reports a rewrite.
	/// </summary>
	public void AdjustConstructorCalls(ref string code, string fileName, bool isHeaderFile)
	{
		int newIndex;

		if (this._signaturesPerContainingFullyQualifiedName.Count > 0)
		{
			int thisCallIndex = StringHelper.IndexOfWholeWord(code, Keywords.This + "(", 0, true);
			List<MethodSignature> signatures;
			if (thisCallIndex > -1 && this._signaturesPerContainingFullyQualifiedName.TryGetValue(CurrentTypeInfo.Instance.FullyQualifiedName, out signatures))
			{
				foreach (MethodSignature signature in signatures)
				{
					if (signature._isConstructor && signature.AdjustThisConstructorCall(ref code, thisCallIndex, fileName, isHeaderFile))
					{
						break;
					}
				}
			}
		}

		if (this._signaturesPerName.Count > 0)
		{
			string baseTypeName = CurrentTypeInfo.Instance.BaseTypeName;
			if (baseTypeName.Length > 0)
			{
				int baseCallIndex = StringHelper.IndexOfWholeWord(code, "base(", 0, true);
				List<MethodSignature> baseSignatures;
				// The lookup uses the base type's simple name in the per-name index, so private
				// base constructors are never candidates.
				if (baseCallIndex > -1 && this._signaturesPerName.TryGetValue(baseTypeName, out baseSignatures))
				{
					foreach (MethodSignature signature in baseSignatures)
					{
						if (signature._isConstructor && signature.AdjustBaseConstructorCall(ref code, fileName, CurrentTypeInfo.Instance.BaseTypeFullyQualifiedName, isHeaderFile, baseCallIndex))
						{
							break;
						}
					}
				}
			}
		}

		// Starting at -1 makes the first search begin at index 0. Each later search resumes one
		// past the previous match in the possibly rewritten code.
		newIndex = -1;
		while ((newIndex = StringHelper.IndexOfWholeWord(code, Keywords.New, newIndex + 1, true)) > -1)
		{
			if (App.ConversionCanceled)
			{
				return;
			}

			int typeNameIndex = newIndex + Keywords.New.Length;
			string createdTypeName = IdentifierReader.ReadTypeName(code, typeNameIndex);
			if (createdTypeName.Length > 0)
			{
				// The brace-free created type name is computed once per `new`. isSameType is
				// cached per containing type, so the generic comparison runs at most once per
				// type.
				string createdTypeKey = null;
				foreach (string containingTypeName in this._signaturesPerContainingFullyQualifiedName.Keys)
				{
					bool? isSameType = null;
					bool adjusted = false;
					foreach (MethodSignature signature in this._signaturesPerContainingFullyQualifiedName[containingTypeName])
					{
						if (signature._isConstructor)
						{
							// A private constructor only matches a `new` written inside its own
							// type.
							if (!signature._isPrivate || containingTypeName == CurrentTypeInfo.Instance.FullyQualifiedName)
							{
								if (createdTypeKey == null)
								{
									createdTypeKey = DataType_String.RemoveBraces(createdTypeName);
								}
								if (createdTypeKey == signature._name)
								{
									if (!isSameType.HasValue)
									{
										isSameType = TypeComparison.IsSameGenericType(createdTypeName, containingTypeName);
									}
									if (isSameType.Value && signature.AdjustNewExpression(ref code, fileName, createdTypeKey, typeNameIndex, isHeaderFile))
									{
										adjusted = true;
										break;
									}
								}
							}
						}
					}
					// The first successful rewrite ends the search for this `new` across all
					// types.
					if (adjusted)
					{
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Scans every '.' outside strings, reads the identifier after it, and skips this. and base.
	/// receivers. It tries same-named public signatures in turn, and after a rewrite resumes from
	/// the index the signature moved memberIndex to.
	/// </summary>
	public void AdjustQualifiedCalls(ref string code, string fileName, bool isHeaderFile)
	{
		if (this._signaturesPerName.Count == 0)
		{
			return;
		}

		int dotIndex = -1;
		while ((dotIndex = StringHelper.IndexOfCharOutsideStrings(code, '.', dotIndex + 1)) > -1)
		{
			if (App.ConversionCanceled)
			{
				return;
			}

			int memberIndex = dotIndex + 1;
			string memberName = IdentifierReader.ReadIdentifier(code, memberIndex);
			List<MethodSignature> signatures;
			if (memberName.Length != 0 && !StringHelper.EndsWithWordAt(code, dotIndex - 1, Keywords.This, false, false, true) && !StringHelper.EndsWithWordAt(code, dotIndex - 1, "base", false, false, true) && this._signaturesPerName.TryGetValue(memberName, out signatures))
			{
				foreach (MethodSignature signature in signatures)
				{
					if (signature.AdjustQualifiedCall(ref code, fileName, ref memberIndex, isHeaderFile))
					{
						dotIndex = memberIndex;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Only members of the current type are asked to rewrite references.
	/// </summary>
	public void AdjustReferences(ref string code, string fileName, bool isHeaderFile)
	{
		if (this._methodsPerContainingFullyQualifiedName.Count == 0)
		{
			return;
		}

		List<MethodContents> methods;
		if (this._methodsPerContainingFullyQualifiedName.TryGetValue(CurrentTypeInfo.Instance.FullyQualifiedName, out methods))
		{
			foreach (MethodContents method in methods)
			{
				method.AdjustReferences(ref code, fileName, isHeaderFile);
			}
		}
	}

	/// <summary>
	/// Handles a member literally named "this". It inserts "this." at index and lets the member
	/// rewrite. If "this." is still at index afterwards, the prefix is removed and the method
	/// returns; otherwise the rewrite is kept and the loop stops.
	/// </summary>
	public void AdjustThisReferenceAt(ref string code, int index, string fileName, bool isHeaderFile)
	{
		if (this._methodsPerContainingFullyQualifiedName.Count == 0)
		{
			return;
		}

		List<MethodContents> methods;
		if (this._methodsPerContainingFullyQualifiedName.TryGetValue(CurrentTypeInfo.Instance.FullyQualifiedName, out methods))
		{
			foreach (MethodContents method in methods)
			{
				if (method._name == "this")
				{
					code = code.Insert(index, "this.");
					method.AdjustReferences(ref code, fileName, isHeaderFile);
					if (index >= code.Length || !StringHelper.StartsWithAt(code, index, "this.", false, true, true))
					{
						break;
					}
					code = code.Remove(index, "this.".Length);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Mirrors AdjustOuterTypeCalls for fields and methods, passing each enclosing type's level.
	/// </summary>
	public void AdjustOuterTypeReferences(ref string code, string fileName, bool isHeaderFile)
	{
		if (this._methodsPerContainingFullyQualifiedName.Count == 0)
		{
			return;
		}

		if (CurrentTypeInfo.Instance.TypeName.IndexOf('.') > -1)
		{
			int level = 0;
			foreach (string enclosingTypeName in CurrentTypeInfo.Instance.EnclosingTypeNames)
			{
				level++;
				List<MethodContents> methods;
				if (this._methodsPerContainingFullyQualifiedName.TryGetValue(enclosingTypeName, out methods))
				{
					foreach (MethodContents method in methods)
					{
						method.AdjustOuterTypeReferences(ref code, fileName, enclosingTypeName, level, isHeaderFile);
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks the pending _methodContents list. A whole-word search over the current code skips
	/// members whose name does not appear, and earlier rewrites may change what later searches
	/// find.
	/// </summary>
	public void AdjustMethodReferences(ref string code, string fileName, bool isHeaderFile)
	{
		foreach (MethodContents method in this._methodContents)
		{
			if (StringHelper.IndexOfWholeWord(code, method._name, 0, true) > -1)
			{
				method.AdjustMethodReferences(ref code, fileName, isHeaderFile);
			}
		}
	}

	/// <summary>
	/// Mirrors AdjustQualifiedCalls using the per-name member index, so static fields, absent from
	/// that index, are never rewritten here.
	/// </summary>
	public void AdjustQualifiedReferences(ref string code, string fileName, bool isHeaderFile)
	{
		if (this._methodsPerName.Count == 0)
		{
			return;
		}

		int dotIndex = -1;
		while ((dotIndex = StringHelper.IndexOfCharOutsideStrings(code, '.', dotIndex + 1)) > -1)
		{
			if (App.ConversionCanceled)
			{
				return;
			}

			int memberIndex = dotIndex + 1;
			string memberName = IdentifierReader.ReadIdentifier(code, memberIndex);
			List<MethodContents> methods;
			if (memberName.Length != 0 && !StringHelper.EndsWithWordAt(code, dotIndex - 1, Keywords.This, false, false, true) && !StringHelper.EndsWithWordAt(code, dotIndex - 1, "base", false, false, true) && this._methodsPerName.TryGetValue(memberName, out methods))
			{
				foreach (MethodContents method in methods)
				{
					if (method.AdjustQualifiedReference(ref code, fileName, ref memberIndex, isHeaderFile))
					{
						dotIndex = memberIndex;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps three conflict kinds to error codes. Any other value, including None, writes nothing.
	/// </summary>
	public void HandleErrorMessage(string methodName, VariableNameAndMethodNameConflictsInValueMemberRelatedTypes variableAndMethodNameConflicts)
	{
		switch (variableAndMethodNameConflicts)
		{
			case VariableNameAndMethodNameConflictsInValueMemberRelatedTypes.MemberSameNameAsEnclosingType:
				MessageBox.Write(ErrorCodes.MembersCannotBeNamedSameAsEnclosingType);
				break;
			case VariableNameAndMethodNameConflictsInValueMemberRelatedTypes.FieldSameNameAsClassMethod:
				MessageBox.Write(ErrorCodes.FieldCannotBeNamedSameAsMethod);
				break;
			case VariableNameAndMethodNameConflictsInValueMemberRelatedTypes.MethodSameNameAsChangedMethodName:
				MessageBox.Write(ErrorCodes.MethodNameConflictsWithOtherMethodName);
				break;
		}
	}

	/// <summary>
	/// AddSignature reads CurrentExcludedIdentifier through this field, which is the same object
	/// the private constructor allows.
	/// </summary>
	public static readonly AccessMethods _accessMethods = new AccessMethods();
}
