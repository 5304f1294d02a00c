using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

///<summary>
///<para>Abstract base class for derived classes containing lists of converted types collected
///by project or by file.</para>
///</summary>
internal abstract class ConvertedTypeLists
{
///<summary>List of global fields collected by converted project.</summary>
	protected readonly Dictionary<string, List<Field>> GlobalVariables;
///<summary>Additional list of global fields collected by converted project.</summary>
	protected readonly Dictionary<string, List<Field>> GlobalFields;
///<summary>List of globals functions collected by converted project.</summary>
	protected readonly Dictionary<string, List<Method>> GlobalFunctions;
///<summary>List of namespaces in converted project that use operators for overload resolution.</summary>
	protected readonly Dictionary<string, List<Method>> OperatorFunctions;
///<summary>List of nested namespaces in converted project.</summary>
	private readonly Dictionary<string, HashSet<string>> overloadNames = new Dictionary<string, HashSet<string>>();
///<summary>List of types (classes, structs, unions, or enums) collected by converted project or by the converted file.</summary>
	protected readonly Dictionary<string, List<ConvertedType>> TypesByNamespace = new Dictionary<string, List<ConvertedType>>();
///<summary>Dictionary list of types (classes, structs, unions, or enums) collected by converted project or by the converted file.</summary>
	private readonly Dictionary<string, ConvertedType> typesByKey = new Dictionary<string, ConvertedType>();
///<summary>List of globals variables (fields) collected by converted project.</summary>
	protected readonly List<Field> DataMembers = new List<Field>();
///<summary>HashSet of found qualified java.lang. and java.util. types.</summary>
	private readonly HashSet<string> qualifiedJavaTypes = new HashSet<string>();
///<summary>Private dictionary of seen variables names (and whether they are data members/fields).</summary>
	private readonly Dictionary<string, Field> variableCache = new Dictionary<string, Field>();
///<summary>Private dictionary of seen methods names (and whether they are class properties).</summary>
	private readonly Dictionary<string, Method> methodCache = new Dictionary<string, Method>();
///<summary>Dictionary of variables located to track which ones are already output as a declaration list.</summary>
	private readonly Dictionary<string, FoundVariable> foundVariables = new Dictionary<string, FoundVariable>();

///<summary>
///<para>Protected constructor.</para>
///</summary>
	protected ConvertedTypeLists()
	{
		// Visual Basic identifiers are case-insensitive, so the global tables compare scope names
		// without case there. The type tables and caches always compare with case.
		if (App.IsVisualBasic)
		{
			GlobalVariables = new Dictionary<string, List<Field>>(StringComparer.OrdinalIgnoreCase);
			GlobalFields = new Dictionary<string, List<Field>>(StringComparer.OrdinalIgnoreCase);
			GlobalFunctions = new Dictionary<string, List<Method>>(StringComparer.OrdinalIgnoreCase);
			OperatorFunctions = new Dictionary<string, List<Method>>(StringComparer.OrdinalIgnoreCase);
		}
		else
		{
			GlobalVariables = new Dictionary<string, List<Field>>();
			GlobalFields = new Dictionary<string, List<Field>>();
			GlobalFunctions = new Dictionary<string, List<Method>>();
			OperatorFunctions = new Dictionary<string, List<Method>>();
		}
	}

///<summary>
///<para>Protected routine to clear the lists that depend on the converted file contents and names.</para>
///</summary>
	protected void ClearFileLists()
	{
		// Data members and the three caches are not cleared here. Callers that need them emptied
		// must also call ClearLookupCache and ClearFoundVariables.
		overloadNames.Clear();
		TypesByNamespace.Clear();
		typesByKey.Clear();

		GlobalVariables.Clear();
		GlobalFields.Clear();
		GlobalFunctions.Clear();
		OperatorFunctions.Clear();
	}

///<summary>
///<para>Public routine to clear the caching of variables and methods that are looked up in the dictionary lists.</para>
///</summary>
	public void ClearLookupCache()
	{
		variableCache.Clear();
		methodCache.Clear();
	}

///<summary>
///<para>Public routine to clear the caching of prior found variables used to track which ones
///are already output as a declaration list.</para>
///</summary>
	public void ClearFoundVariables()
	{
		foundVariables.Clear();
	}

///<summary>
///<para>Returns the types in all namespaces as a list.</para>
///</summary>
	public List<ConvertedType> Types
	{
		get
		{
			// This builds a new list each time, grouped by namespace in dictionary order, so
			// changing it does not change the tables.
			List<ConvertedType> types = new List<ConvertedType>();

			foreach (string key in TypesByNamespace.Keys)
				foreach (ConvertedType t in TypesByNamespace[key])
					types.Add(t);

			return types;
		}
	}

///<summary>
///<para>Provides a way to search for the type based on the namespace and line number of the search
///in the C# source file.  For convenience of testing, noting this property requires different early
///stages of processing where the current line number needs to be correct for the point of the
///search.  So this property might fail if a type is being searched for MUCH earlier than where the
///current line number (inside the C++ file) needs to relate.  In this program it is an if statement
///condition, or the derived type from a base class that is all processed on the same line as the
///declaration.  It should work fine as is, and make the tests much less cumbersome.  Really, this
///is a special case need to determine whether to alter the type's name adding "::" to the front.</para>
///</summary>
	public ConvertedType TypeAtCurrentLine
	{
		get
		{
			// Quick return check.
			if (TypesByNamespace.Count == 0)
				return null;

			// The namespace must be in the list.
			string namespaceName = ConversionContext.Current.EnclosingScope;
			// An empty enclosing scope never matches, so types outside any scope are not found by
			// line here.
			if (namespaceName.Length == 0)
				return null;

			// First look for type declared in passed-in file and namespace.
			ConvertedType type;
			// The key is the scope name followed by the line number, joined with no separator, the
			// same way AddType builds its keys from the type name. For example, "Shape" on line 12
			// gives "Shape12". That value can also equal "Shape1" on line 2.
			if (typesByKey.TryGetValue(namespaceName +
			 ConversionContext.Current.LineNumber, out type))
				return type;

			return null;
		}
	}

///<summary>
///<para>Type-addition function for namespaces.</para>
///</summary>
	public void AddType(string namespaceName, ConvertedType newType)
	{
		List<ConvertedType> types;
		if (TypesByNamespace.TryGetValue(namespaceName, out types))
		{
			types.Add(newType);
		}
		else
		{
			TypesByNamespace.Add(namespaceName, new List<ConvertedType>() { newType });
		}

		// Also add in the dictionary list.  This is in pieces because of the Nested portion
		// that if this project is being used in a bigger project the full name is gotten
		// from NestedName, but here with one project and one file at a time the resulting
		// type name is just the nested name (same as the full name for file scoped only).
		string indexKey = newType.Name +
		 newType.LineNumber.ToString();
		if (!typesByKey.ContainsKey(indexKey))
			typesByKey.Add(indexKey,
			 newType);
	}

///<summary>
///<para>Exists function for searching the types list by type name only, or name and line number.</para>
///</summary>
	public ConvertedType FindType(string typeName)
	{
		return FindType(typeName, -1);
	}

	public ConvertedType FindType(string typeName, int lineNumber)
	{
		string namespaceName;
		return FindType(typeName, lineNumber, out namespaceName);
	}

	public ConvertedType FindType(string typeName, int lineNumber, out string foundName)
	{
		// Quick return check.
		if (TypesByNamespace.Count == 0)
		{
			foundName = "";
			return null;
		}

		// A namespace must be prepended to the type's name in order for this to work.
		// Pass "" as the namespace if the type is not in a specific namespace.  The
		// former name and version is retained because it is used by nested classes to
		// get a reference to the parent class.

		string key = TypeNames.GetNamespaceKey(typeName);

		List<ConvertedType> types;
		if (TypesByNamespace.TryGetValue(key, out types))
		{
			ConvertedType td = TypeConversion.FindType(typeName,
			 lineNumber, types);
			if (td != null)
			{
				foundName = td.Name;
				return td;
			}
		}

		foundName = "";
		return null;
	}

///<summary>
///<para>Exists functions for searching the types list by type name only, or name and line number.</para>
///</summary>
	public ConvertedType FindTypeExact(string typeName)
	{
		return FindTypeExact(typeName, -1);
	}

	public ConvertedType FindTypeExact(string typeName, int lineNumber)
	{
		if (lineNumber == -1)
		{
			// Quick return check.
			if (TypesByNamespace.Count == 0)
				return null;

			// A namespace must be prepended to the type's name in order for this to work.
			// Pass "" as the namespace if the type is not in a specific namespace.  The
			// former name and version is retained because it is used by nested classes to
			// get a reference to the parent class.
		
			string key = TypeNames.GetNamespaceKey(typeName);

			List<ConvertedType> types;
			if (TypesByNamespace.TryGetValue(key, out types))
			{
				foreach (ConvertedType t in types)
				{
					// lineNumber is always -1 in this branch, so only the name is compared.
					if ((lineNumber == -1 || t.LineNumber
					 == lineNumber) && t.Name == typeName)
						return t;
				}
			}
		}
		else
		{
			ConvertedType td;
			// With a line number, the exact search uses only the name-plus-line key and ignores
			// the namespace lists. Without one (-1), the first type with that name in the
			// namespace list wins.
			if (typesByKey.TryGetValue(typeName +
			 lineNumber.ToString(), out td))
				return td;
		}

		return null;
	}

///<summary>
///<para>Exists overloads that search for a type by name.</para>
///</summary>
	public bool TypeExists(string typeName)
	{
		return FindType(typeName, -1) != null;
	}

	public bool TypeExists(string typeName, out ConvertedType type)
	{
		type = FindType(typeName, -1);
		return type != null;
	}

	public bool TypeExists(string typeName, int lineNumber)
	{
		return FindType(typeName, lineNumber) != null;
	}

	public bool TypeExists(string typeName, int lineNumber, out ConvertedType type)
	{
		type = FindType(typeName, lineNumber);
		return type != null;
	}

	public bool TypeExistsExact(string typeName, int lineNumber)
	{
		return FindTypeExact(typeName, lineNumber) != null;
	}

///<summary>
///<para>Routine to locate a list of types that derive from a base type for purpose of class scope access
///chain and interdependencies.</para>
///</summary>
	public List<ClassDeclaration> GetDerivedClasses(string baseTypeName, int lineNumber)
	{
		return null;
	}

///<summary>
///<para>Routine to add to baseClassNames all the subclasses of the classes in baseClassNames that are also in
///classesInProject.</para>
///</summary>
	public void AddSubclasses(List<ClassDeclaration> classesInProject, List<string> baseClassNames)
	{
	}

///<summary>
///<para>Type (class or struct) scoping and declaring lookup routines:</para>
///</summary>
	public bool IsClassInScope(string className, int lineNumber, string scopeName)
	{
		return false;
	}

	public void AddBaseClasses(string className, int lineNumber, HashSet<ClassDeclaration> classes)
	{
	}

	public void AddDerivedClasses(string className, int lineNumber, HashSet<ClassDeclaration> classes)
	{
	}

	public void AddClassDependency(string className, string dependentName)
	{
	}

///<summary>
///<para>Public type transfer lookup routines:</para>
///</summary>
	public bool CanTransferType(string sourceType, int sourceLine, string targetType, int targetLine)
	{
		return false;
	}

	public bool CanTransferTypeBack(string sourceType, int sourceLine, string targetType, int targetLine)
	{
		return false;
	}

///<summary>
///<para>Routine to compare the declarators of two typedef variables in the types lists
///because when there are template types the typedef variables can have the same name.
///Returns true if the declarators are the same.</para>
///</summary>
	public bool DeclaratorsMatch(List<VariableDeclarator> first, List<VariableDeclarator> second)
	{
		if (first == null && second == null)
			return true;
		if (first == null || second == null)
			return false;

		if (first.Count == second.Count)
		{
			if (first.Count > 0)
			{
				for (int i = 0; i < first.Count; i++)
				{
					// Declarators are compared position by position, so the same declarators in a
					// different order do not match.
					if (first[i].TypeKey != second[i].TypeKey)
						return false;

					// Template parameters must match.
					if (first[i].TemplateArguments
					 != second[i].TemplateArguments)
					{
						if (first[i].TemplateArguments.Length == 0
						 || second[i].TemplateArguments.Length == 0)
							return false;
						string trimmed = DeclaratorText.GetTemplateArguments(first[i].TemplateArguments);
						string trimmed2 = DeclaratorText.GetTemplateArguments(second[i].TemplateArguments);
						string[] items = StringParsing.SplitTopLevel(trimmed, ',', false);
						string[] items2 = StringParsing.SplitTopLevel(trimmed2, ',', false);
						if (items.Length != items2.Length)
							return false;
						for (int j = 0; j < items.Length; j++)
						{
							if (!TypeNamesMatch(items[j].Trim(), items2[j].Trim()))
								return false;
						}
					}

					// A null value is possible when the previous declarator and type is passed in
					// for a missing variable name as found in the derivation of base types.
					if (first[i].TypeName != second[i].TypeName)
					{
						// The lengths must be different (not seen as actually ever different),
						// and the non-blank one must be a reference type (pointer or reference).
						if (first[i].TypeName.Length > second[i].TypeName.Length)
						{
							if (!TypeConversion.IsCompatibleType(
							 second[i].TypeName, first[i].TypeName))
								return false;
						}
						else if (second[i].TypeName.Length > first[i].TypeName.Length)
						{
							if (!TypeConversion.IsCompatibleType(
							 first[i].TypeName, second[i].TypeName))
								return false;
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
		else
		{	// if the counts were different it would be a mistake
			return false;
		}
	}

///<summary>
///<para>Private routine to compare one pair of type names that are known to have been different
///before previous modifications were removed.</para>
///</summary>
	private bool TypeNamesMatch(string first, string second)
	{
		string dclSpecs, dclrType, dclSpecsKey;
		TypeNames.SplitDeclaration(first, out dclSpecs,
		 out dclrType, out dclSpecsKey);
		string dclSpecs2, dclrType2, dclSpecsKey2;
		TypeNames.SplitDeclaration(second, out dclSpecs2,
		 out dclrType2, out dclSpecsKey2);
		// The declaration specifier key includes the namespace, so the same type name in different
		// namespaces never matches.
		if (dclSpecsKey != dclSpecsKey2)		// key includes type's namespace
			return false;

		if (dclrType != dclrType2)
		{
			if (dclrType.Length == 0 || dclrType2.Length == 0)
				return false;

			// Template parameters must match.
			string trimmed = DeclaratorText.GetTemplateArguments(dclrType);
			string trimmed2 = DeclaratorText.GetTemplateArguments(dclrType2);
			string[] items = StringParsing.SplitTopLevel(trimmed, ',', false);
			string[] items2 = StringParsing.SplitTopLevel(trimmed2, ',', false);
			if (items.Length != items2.Length)
				return false;
			for (int i = 0; i < items.Length; i++)
			{
				if (!TypeNamesMatch(items[i].Trim(), items2[i].Trim()))
					return false;
			}
		}

		// Specifiers that differ but have equal length are rejected, as in DeclaratorsMatch.
		if (dclSpecs != dclSpecs2)
		{
			// The non-blank one must be a reference type (pointer or reference).
			if (dclSpecs.Length > dclSpecs2.Length)
			{
				if (!TypeConversion.IsCompatibleType(dclSpecs2, dclSpecs))
					return false;
			}
			else if (dclSpecs2.Length > dclSpecs.Length)
			{
				if (!TypeConversion.IsCompatibleType(dclSpecs, dclSpecs2))
					return false;
			}
			else
				return false;
		}

		return true;
	}

///<summary>
///<para>Routine to return the class entry with a case insensitive search of the class name.</para>
///</summary>
	public ClassDeclaration FindClassIgnoreCase(string className, int lineNumber)
	{
		return null;
	}

///<summary>
///<para>Routine to return whether the passed in string words are a defined enum type.</para>
///</summary>
	public bool IsEnumType(string typeName)
	{
		ConvertedType type;
		// type is read only when TypeExists returns true, and the && operator guarantees that
		// order.
		return TypeExists(typeName, out type) && type.Kind == TypeKind.EnumType;
	}

///<summary>
///<para>Routine to remove all but the last qualification before the Type's method or property being accessed,
///that can be removed.  Note: In this stage of conversion, the qualifiers have not been removed,
///but will be when leaving this routine.</para>
///</summary>
	public string GetTypeOf(string expression)
	{
		// Quick return check:
		if (IsQualifiedJavaType(expression))
			return "";

		string type;

		// First try to look up by type.
		if (!IsNonGetterCall(expression))
		{
			type = GetVariableType(expression);
			if (type.Length > 0)
				return type;
		}

		// Now try to look up by variable.  Note: this may lookup when the variable is really
		// a member object of a list of objects, so the subscript might be attached.
		// Unfortunately the common declaration of {} initialized structs falls in with this.
		type = GetMethodType(expression);
		if (type.Length > 0)
			return type;

		return "";
	}

///<summary>
///<para>Internal functions used for the previous public functions:</para>
///</summary>
	public bool IsQualifiedJavaType(string typeName)
	{
		// A false positive may reside in the cached list.
		if (qualifiedJavaTypes.Contains(typeName))
			return true;

		// Look for qualified java.lang. or java.util. type.
		if (typeName.IndexOf('.') > -1)
		{
			// The length test requires at least one character after the prefix, so "java.lang." by
			// itself is not taken as a type. Matches are cached and checked first on later calls.
			if (typeName.Length > "java.lang.".Length)
			{
				if (StringMatching.StartsWith(typeName,
				 "java.lang."))
				{
					qualifiedJavaTypes.Add(typeName);
					return true;
				}
			}

			if (typeName.Length > "java.util.".Length)
			{
				if (StringMatching.StartsWith(typeName,
				 "java.util."))
				{
					qualifiedJavaTypes.Add(typeName);
					return true;
				}
			}
		}

		return false;
	}

	public bool TryGetDeclaration(string expression, out string typeName, out string declarator,
	 out string typeKey)
	{
		// Quick return check:
		if (IsQualifiedJavaType(expression))
		{
			typeName = "";
			declarator = "";
			typeKey = "";
			return false;
		}

		// First try to look up by type.
		if (!IsNonGetterCall(expression)
		 && TryGetVariableDeclaration(expression, out typeName, out declarator, out typeKey))
		{
			return true;
		}

		// Now try to look up by variable.  Note: this may lookup when the variable is really a
		// member object of a list of objects, so the subscript might be attached.
		// Unfortunately the common declaration of {} initialized structs falls in with this.
		if (TryGetMethodDeclaration(expression, out typeName, out declarator, out typeKey))
		{
			return true;
		}

		typeName = "";
		declarator = "";
		typeKey = "";
		return false;
	}

	public bool TryGetAccessorDeclaration(string expression, out string typeName, out string declarator,
	 out string typeKey)
	{
		typeName = "";
		declarator = "";
		typeKey = "";

		return false;
	}
///<summary>
///<para>Internal and private functions used for the previous routines:</para>
///</summary>
	private bool IsNonGetterCall(string expression)
	{
		// An expression ending in a call other than ".get(...)" is treated as a method call, so
		// the variable lookup is skipped. The expression must not be empty, because its last
		// character is read.
		if (expression[expression.Length - 1] == ')')
		{
			// If no opening parenthesis is found, the expression is not treated as a call.
			int parenPos = Parentheses.FindOpening(expression, expression.Length - 1);
			if (parenPos > -1)
			{
				if (!StringParsing.MatchesBefore(expression, parenPos - 1,
				 ".get", false, true, true))
					return true;
			}
		}

		return false;
	}

	public Field FindField(string name)
	{
		// Quick return check.
		if (DataMembers.Count > 0 && Identifiers.IsIdentifier(name))
		{
			for (int i = 0; i < DataMembers.Count; i++)
			{
				// A leading '@' (the C# verbatim identifier prefix) is ignored on both sides, so
				// "@base" matches "base". A match on either the field name or its property name
				// counts.
				if (DataMembers[i].Name.TrimStart('@') ==
				 name.TrimStart('@')
				 || DataMembers[i].PropertyName.TrimStart('@') == name.TrimStart('@'))
				{
					return DataMembers[i];
				}
			}
		}

		return null;
	}

	public bool FieldExists(string name)
	{
		if (FindField(name) != null)
			return true;

		return false;
	}

	public bool FieldWithoutPropertyExists(string name)
	{
		// Quick return check.
		if (DataMembers.Count > 0 && Identifiers.IsIdentifier(name))
		{
			for (int i = 0; i < DataMembers.Count; i++)
			{
				if (DataMembers[i].PropertyName.Length == 0
				 && DataMembers[i].Name.TrimStart('@') == name.TrimStart('@'))
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool FieldPropertyExists(string propertyName)
	{
		// Quick return check.
		if (DataMembers.Count > 0 && Identifiers.IsIdentifier(propertyName))
		{
			for (int i = 0; i < DataMembers.Count; i++)
			{
				if (DataMembers[i].PropertyName.TrimStart('@') == propertyName.TrimStart('@'))
					return true;
			}
		}

		return false;
	}

	public bool OtherFieldHasProperty(string fieldName, string propertyName)
	{
		// Quick return check.
		if (DataMembers.Count > 0 && Identifiers.IsIdentifier(propertyName))
		{
			// Go look for this name in the file scope and beyond.  The
			// variable is not the same one as found by the other routine above.
			for (int i = 0; i < DataMembers.Count; i++)
			{
				if (DataMembers[i].PropertyName.TrimStart('@') == propertyName.TrimStart('@') &&
				 DataMembers[i].Name.TrimStart('@') != fieldName.TrimStart('@'))
				{
					return true;
				}
			}
		}

		return false;
	}

	public Field FindGlobalVariable(string name)
	{
		// Look for this data member in the cached dictionary if not enlarging the project scope after conversion.
		Field field;
		// While the project scope is being enlarged, the cache is neither read nor written,
		// because the lists are still growing and a cached miss could hide a later addition.
		if (!App.IsEnlargingProjectScope && variableCache.TryGetValue(name, out field))
			return field;

		// Quick return check.
		if (GlobalVariables.Count > 0 && Identifiers.IsIdentifier(name))
		{
			// Use globals if listed by namespace.
			string namespaceName = ConversionContext.Current.EnclosingScope;
			// An empty enclosing scope maps to the "Globals" list. The property and
			// without-property lookups below use the scope name as it is and do no such mapping.
			if (namespaceName.Length == 0)
				namespaceName = "Globals";

			// Look for globals variable in the global variables list file scope ("", which is the default).
			List<Field> globals;
			if (GlobalVariables.TryGetValue(namespaceName, out globals))
			{
				// Lookup by just the name.
				string globalName;
				// A name prefixed by the globals class or alias is compared without that prefix,
				// but it is cached under the full name.
				if (StringMatching.StartsWith(name, GlobalNames.GlobalsClass + "."))
					globalName = name.Substring(GlobalNames.GlobalsClass.Length + 1);
				else if (StringMatching.StartsWith(name, GlobalNames.GlobalsAlias + "."))
					globalName = name.Substring(GlobalNames.GlobalsAlias.Length + 1);
				else
					globalName = name;
				for (int i = 0; i < globals.Count; i++)
				{
					if (globals[i].Name.TrimStart('@') == globalName.TrimStart('@') ||
					 globals[i].PropertyName.TrimStart('@') == globalName.TrimStart('@'))
					{
						if (!App.IsEnlargingProjectScope)
							variableCache.Add(name, globals[i]);
						return globals[i];
					}
				}
			}
		}

		// A miss is cached as null so that a repeated failed lookup skips the scan.
		// ClearLookupCache must run when the global lists change.
		if (!App.IsEnlargingProjectScope)
			variableCache.Add(name, null);	// add the fail result to the cache

		return null;
	}

	public bool GlobalVariableExists(string name, out bool isProperty)
	{
		Field field = FindGlobalVariable(name);
		if (field != null)
		{
			isProperty = field.IsProperty;
			return true;
		}

		isProperty = false;
		return false;
	}

	public bool GlobalVariableExists(string name)
	{
		if (FindGlobalVariable(name) != null)
			return true;

		return false;
	}

	public bool GlobalVariableExists(string name, out Field field)
	{
		field = FindGlobalVariable(name);
		if (field != null)
			return true;

		return false;
	}

	public bool GlobalPropertyExists(string propertyName)
	{
		// Quick return check.
		if (GlobalVariables.Count > 0 && Identifiers.IsIdentifier(propertyName))
		{
			// Use globals if listed by namespace.
			string namespaceName = ConversionContext.Current.EnclosingScope;

			// Look for globals variable in the global variables list
			// file scope ("", which is the default).
			List<Field> globals;
			if (GlobalVariables.TryGetValue(namespaceName, out globals))
			{
				for (int i = 0; i < globals.Count; i++)
				{
					if (globals[i].PropertyName.TrimStart('@') == propertyName.TrimStart('@'))
						return true;
				}
			}
		}

		return false;
	}

	public bool GlobalPropertyExists(string propertyName, out Field field)
	{
		// Quick return check.
		if (GlobalVariables.Count > 0 && Identifiers.IsIdentifier(propertyName))
		{
			// Use globals if listed by namespace.
			string namespaceName = ConversionContext.Current.EnclosingScope;
			// Look for globals variable in the global variables list file scope ("", which is the default).
			List<Field> globals;
			if (GlobalVariables.TryGetValue(namespaceName, out globals))
			{
				for (int i = 0; i < globals.Count; i++)
				{
					if (globals[i].PropertyName.TrimStart('@') == propertyName.TrimStart('@'))
					{
						field = globals[i];
						return true;
					}
				}
			}
		}

		field = null;
		return false;
	}

	public bool GlobalVariableWithoutPropertyExists(string name)
	{
		// Quick return check.
		if (GlobalVariables.Count > 0 && Identifiers.IsIdentifier(name))
		{
			// Use globals if listed by namespace.
			string namespaceName = ConversionContext.Current.EnclosingScope;
			// Look for globals variable in the global variables list file scope ("", which is the default).
			List<Field> globals;
			if (GlobalVariables.TryGetValue(namespaceName, out globals))
			{
				for (int i = 0; i < globals.Count; i++)
				{
					if (globals[i].PropertyName.Length == 0
					 && globals[i].Name.TrimStart('@') == name.TrimStart('@'))
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	public bool GlobalVariableWithoutPropertyExists(string name, out Field field)
	{
		// Quick return check.
		if (GlobalVariables.Count > 0 && Identifiers.IsIdentifier(name))
		{
			// Use globals if listed by namespace.
			string namespaceName = ConversionContext.Current.EnclosingScope;
			// Look for globals variable in the global variables list file scope ("", which is the default).
			List<Field> globals;
			if (GlobalVariables.TryGetValue(namespaceName, out globals))
			{
				for (int i = 0; i < globals.Count; i++)
				{
					if (globals[i].PropertyName.Length == 0
					 && globals[i].Name.TrimStart('@') == name.TrimStart('@'))
					{
						field = globals[i];
						return true;
					}
				}
			}
		}

		field = null;
		return false;
	}

	public bool IsGlobalProperty(string namespaceName, string propertyName)
	{
		// Quick return check.
		// Look for globals variable in the global variables list file scope ("", which is the default)
		// that is of an interface type.
		List<Field> globals;
		if (GlobalVariables.Count > 0 && Identifiers.IsIdentifier(propertyName) &&
		 GlobalVariables.TryGetValue(namespaceName, out globals))
		{
			for (int i = 0; i < globals.Count; i++)
			{
				if (globals[i].IsProperty && globals[i].PropertyName.TrimStart('@') == propertyName.TrimStart('@'))
					return true;
			}
		}

		return false;
	}

	public bool UsedGlobalVariableExists(string name)
	{
		if (FindUsedGlobalVariable(name) != null)
			return true;

		return false;
	}
///<summary>
///<para>Private routine used by two overloaded routines.</para>
///</summary>
	private Field FindUsedGlobalVariable(string name)
	{
		// Quick return check.
		if (GlobalVariables.Count > 0 && Identifiers.IsIdentifier(name))
		{
			// Use globals if listed by namespace.
			// Look for globals variable in the global variables lists of the used namespaces.
			foreach (string enclosing in ConversionContext.Current.UsedNamespaces)
			{
				string namespaceName;
				// An empty used namespace stands for the global scope. That is the project
				// namespace when globals live there, otherwise the project namespace plus
				// ".Globals", or plain "Globals" when there is no project namespace.
				if (enclosing.Length == 0)
				{
					if (ConversionContext.Current.ProjectNamespace.Length > 0)
					{
						if (App.GlobalsInProjectNamespace)
							namespaceName = ConversionContext.Current.ProjectNamespace;
						else
							namespaceName = ConversionContext.Current.ProjectNamespace + ".Globals";
					}
					else
						namespaceName = "Globals";
				}
				else
					namespaceName = enclosing;

				List<Field> globals;
				if (GlobalVariables.TryGetValue(namespaceName, out globals))
				{
					for (int i = 0; i < globals.Count; i++)
					{
						if (globals[i].Name.TrimStart('@') ==
						 name.TrimStart('@') ||
						 globals[i].PropertyName.TrimStart('@') == name.TrimStart('@'))
						{
							return globals[i];
						}
					}
				}
			}
		}

		return null;
	}

///<summary>
///<para>Provides a way to find a typedef method in the namespace List.  The Method provides
///more information than the bool, in the event of an overloaded base class member, and
///it's the only way to know whether a match was found if the method does indeed return bool.</para>
///</summary>
	public Method TypedefMethodAtCurrentLine
	{
		get
		{
			// Quick return checks.
			if (GlobalFunctions.Count > 0)
			{
				// Use globals if listed by namespace.
				string namespaceName = ConversionContext.Current.EnclosingScope;
				if (namespaceName.Length == 0)
					namespaceName = "Globals";

				// Look for globals function in the global functions lists and
				// the typedef method should only be located in file scope.
				List<Method> functions;
				if (GlobalFunctions.TryGetValue(namespaceName, out functions))
				{
					for (int i = 0; i < functions.Count; i++)
					{
						// A function is matched by comparing its recorded source line with the
						// trimmed current line. Functions without a recorded source line never
						// match.
						if (functions[i].SourceLine.Length > 0 && functions[i].SourceLine == App.CurrentLine.Trim())
							return functions[i];
					}
				}
			}

			return null;
		}
	}

///<summary>
///<para>Routine to find a declared function in the current file and gets the identifier declarator name.</para>
///</summary>
	public bool TryGetTypedefPropertyName(out string propertyName)
	{
		Method function = TypedefMethodAtCurrentLine;
		if (function != null)
		{
			propertyName = function.PropertyName;
			return propertyName.Length > 0;
		}

		propertyName = "";
		return false;
	}

	public bool TryGetTypedefPropertyName(out string propertyName, out DataMemberAccessType accessType)
	{
		Method function = TypedefMethodAtCurrentLine;
		if (function != null && function.PropertyName.Length > 0)
		{
			propertyName = function.PropertyName;
			accessType = function.AccessType;
			return true;
		}

		propertyName = "";
		accessType = DataMemberAccessType.None;
		return false;
	}

///<summary>
///<para>Routine to find out if the passed-in C++ variable should be changed to a getter or setter method call.
///The C++ identifier may have been qualified and/or subscripted.</para>
///</summary>
	public bool TryGetVariablePropertyName(string name, out string propertyName,
	 out DataMemberAccessType accessType)
	{
		Field variable = FindGlobalVariable(name);
		if (variable != null)
		{
			accessType = variable.AccessType;
			propertyName = variable.PropertyName;
			// A global that is found but has no property name still sets accessType and then
			// returns false.
			return propertyName.Length > 0;
		}

		accessType = DataMemberAccessType.None;
		propertyName = "";
		return false;
	}

///<summary>
///<para>Routine to see if a seen typedef property access method appears in the same line of code when used.</para>
///</summary>
	public bool IsGlobalPropertyMethod(string namespaceName, string propertyName)
	{
		// Quick return check.
		List<Method> functions;
		if (GlobalFunctions.Count > 0 && Identifiers.IsIdentifier(propertyName) &&
		 GlobalFunctions.TryGetValue(namespaceName, out functions))
		{
			for (int i = 0; i < functions.Count; i++)
			{
				if (functions[i].IsProperty && functions[i].PropertyName.TrimStart('@') == propertyName.TrimStart('@'))
					return true;
			}
		}

		return false;
	}

///<summary>
///<para>Provides a way to find a Method in the namespace List by name.  The Method provides
///more information than the bool, in the event of an overloaded base class member, and
///it's the only way to know whether a match was found if the method does indeed return bool.</para>
///</summary>
	public Method FindGlobalFunction(string name)
	{
		// Look for method in the cached dictionary if not enlarging the project scope after conversion.
		Method function;
		// This works the same way as the variable cache: it is skipped while enlarging the project
		// scope, and misses are cached as null.
		if (!App.IsEnlargingProjectScope && methodCache.TryGetValue(name, out function))
			return function;

		// Quick return check.
		if (GlobalFunctions.Count > 0 && Identifiers.IsIdentifier(name))
		{
			// Use globals if listed by namespace.
			string namespaceName = ConversionContext.Current.EnclosingScope;
			if (namespaceName.Length == 0)
				namespaceName = "Globals";

			// Look for globals function in the global functions list file scope ("", which is the default).
			List<Method> functions;
			if (GlobalFunctions.TryGetValue(namespaceName, out functions))
			{
				string functionName;
				if (StringMatching.StartsWith(name, GlobalNames.GlobalsClass + "."))
					functionName = name.Substring(GlobalNames.GlobalsClass.Length + 1);
				else if (StringMatching.StartsWith(name, GlobalNames.GlobalsAlias + "."))
					functionName = name.Substring(GlobalNames.GlobalsAlias.Length + 1);
				else
					functionName = name;
				for (int i = 0; i < functions.Count; i++)
				{
					// Get and set implementation methods are never returned by name, so a property
					// resolves to its declaring function and not to its accessors.
					if (functions[i].IsAccessorImplementation)
						continue;		// typedef implementation method like get and set
					if (functions[i].Name.TrimStart('@') == functionName.TrimStart('@') ||
					 functions[i].PropertyName.TrimStart('@') == functionName.TrimStart('@'))
					{
						if (!App.IsEnlargingProjectScope)
							methodCache.Add(name, functions[i]);
						return functions[i];
					}
				}
			}
		}

		if (!App.IsEnlargingProjectScope)
			methodCache.Add(name, null);	// add the fail result to the cache

		return null;
	}

	public bool GlobalFunctionExists(string name)
	{
		if (FindGlobalFunction(name) != null)
			return true;

		return false;
	}

	public bool GlobalFunctionWithoutPropertyExists(string name)
	{
		// Quick return check.
		if (GlobalFunctions.Count > 0 && Identifiers.IsIdentifier(name))
		{
			// Use globals if listed by namespace.
			string namespaceName = ConversionContext.Current.EnclosingScope;
			// Look for globals function in the global functions list file scope ("", which is the default).
			List<Method> functions;
			if (GlobalFunctions.TryGetValue(namespaceName, out functions))
			{
				for (int i = 0; i < functions.Count; i++)
				{
					if (functions[i].PropertyName.Length == 0
					 && functions[i].Name.TrimStart('@') == name.TrimStart('@'))
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	public bool GlobalFunctionWithoutPropertyExists(string name, out Method function)
	{
		// Quick return check.
		if (GlobalFunctions.Count > 0 && Identifiers.IsIdentifier(name))
		{
			// Use globals if listed by namespace.
			string namespaceName = ConversionContext.Current.EnclosingScope;
			// Look for globals function in the global functions list file scope ("", which is the default).
			List<Method> functions;
			if (GlobalFunctions.TryGetValue(namespaceName, out functions))
			{
				for (int i = 0; i < functions.Count; i++)
				{
					if (functions[i].PropertyName.Length == 0
					 && functions[i].Name.TrimStart('@') == name.TrimStart('@'))
					{
						function = functions[i];
						return true;
					}
				}
			}
		}

		function = null;
		return false;
	}

	public bool GlobalFunctionPropertyExists(string propertyName)
	{
		// Quick return check.
		if (GlobalFunctions.Count > 0 && Identifiers.IsIdentifier(propertyName))
		{
			// Use globals if listed by namespace.
			string namespaceName = ConversionContext.Current.EnclosingScope;
			// Look for globals function in the global functions list file scope ("", which is the default).
			List<Method> functions;
			if (GlobalFunctions.TryGetValue(namespaceName, out functions))
			{
				for (int i = 0; i < functions.Count; i++)
				{
					if (functions[i].PropertyName.TrimStart('@') == propertyName.TrimStart('@'))
						return true;
				}
			}
		}

		return false;
	}

	public bool GlobalFunctionPropertyExists(string propertyName, out Method function)
	{
		// Quick return check.
		if (GlobalFunctions.Count > 0 && Identifiers.IsIdentifier(propertyName))
		{
			// Use globals if listed by namespace.
			string namespaceName = ConversionContext.Current.EnclosingScope;
			// Look for globals function in the global functions list file scope ("", which is the default).
			List<Method> functions;
			if (GlobalFunctions.TryGetValue(namespaceName, out functions))
			{
				for (int i = 0; i < functions.Count; i++)
				{
					if (functions[i].PropertyName.TrimStart('@') == propertyName.TrimStart('@'))
					{
						function = functions[i];
						return true;
					}
				}
			}
		}

		function = null;
		return false;
	}

	public bool UsedGlobalFunctionExists(string name)
	{
		if (FindUsedGlobalFunction(name) != null)
			return true;

		return false;
	}
///<summary>
///<para>Private routine used by two overloaded routines.</para>
///</summary>
	private Method FindUsedGlobalFunction(string name)
	{
		// Quick return check.
		if (GlobalFunctions.Count > 0 && Identifiers.IsIdentifier(name))
		{
			// Use globals if listed by namespace.
			// Look for globals function in the global functions lists of the used namespaces.
			foreach (string enclosing in ConversionContext.Current.UsedNamespaces)
			{
				string namespaceName;
				if (enclosing.Length == 0)
				{
					if (ConversionContext.Current.ProjectNamespace.Length > 0)
					{
						if (App.GlobalsInProjectNamespace)
							namespaceName = ConversionContext.Current.ProjectNamespace;
						else
							namespaceName = ConversionContext.Current.ProjectNamespace + ".Globals";
					}
					else
						namespaceName = "Globals";
				}
				else
					namespaceName = enclosing;

				List<Method> functions;
				if (GlobalFunctions.TryGetValue(namespaceName, out functions))
				{
					// The used namespaces are searched in order and the first match wins.
					for (int i = 0; i < functions.Count; i++)
					{
						// Skip the typedef implementation methods like get and set.
						if (functions[i].IsAccessorImplementation)
							continue;
						if (functions[i].Name.TrimStart('@') ==
						 name.TrimStart('@') ||
						 functions[i].PropertyName.TrimStart('@') == name.TrimStart('@'))
						{
							return functions[i];
						}
					}
				}
			}
		}

		return null;
	}

///<summary>
///<para>Provides a way to find the global C++ variable names by looking them up in the global variables list.
///This is for a variable initialization context that includes declarations with no spaces.</para>
///</summary>
	public List<string> GetGlobalVariableNames(string namespaceName)
	{
		List<Field> globals;
		if (GlobalVariables.Count > 0 && GlobalVariables.TryGetValue(namespaceName,
		 out globals))
		{
			List<string> namesList = null;
			for (int i = 0; i < globals.Count; i++)
			{
				// Globals turned into properties or given accessors are left out, because they are
				// not referenced by their plain names. The result is null when none are left.
				if (globals[i].IsProperty || globals[i].HasAccessor)
					continue;
				if (namesList == null)
					namesList = new List<string>();
				namesList.Add(globals[i].Name);
			}

			return namesList;
		}

		return null;
	}

///<summary>
///<para>Provides a way to find the global method names by looking them up in the global functions file
///scope list.  This is for a variable initialization context that includes declarations with no spaces.</para>
///</summary>
	public List<string> GetGlobalFunctionNames(string namespaceName)
	{
		List<Method> functions;
		if (GlobalFunctions.Count > 0 && GlobalFunctions.TryGetValue(namespaceName, out functions))
		{
			List<string> namesList = null;
			for (int i = 0; i < functions.Count; i++)
			{
				// Only static functions that are neither properties nor accessor implementations
				// are listed. The result is null when there is no list for the namespace or no
				// function qualifies, never an empty list.
				if (!functions[i].IsStatic || functions[i].IsProperty || functions[i].IsAccessorImplementation)
					continue;
				if (namesList == null)
					namesList = new List<string>();
				namesList.Add(functions[i].Name);
			}

			return namesList;
		}

		return null;
	}

///<summary>
///<para>Routine to see if an identifier word has a global var name on it's declarator.  Doesn't matter if qualified.</para>
///</summary>
	public bool IsUnqualifiedVariable(string expression)
	{
		Field field;
		bool qualified, foundByKey;
		field = FindVariable(expression, out qualified, out foundByKey);
		// A qualified or key-found match is not counted as unqualified, even when a field was
		// found.
		if (qualified || foundByKey)
			return false;
		if (field != null)
			return true;

		return false;
	}

///<summary>
///<para>Routine to see if an identifier word has a global typedef property name on it's declarator.
///Doesn't matter if qualified.</para>
///</summary>
	public bool IsUnqualifiedStaticMethod(string expression)
	{
		Method function;
		bool qualified, foundByKey;
		function = FindMethod(expression, true, out qualified, out foundByKey);
		if (qualified || foundByKey)
			return false;
		// Only static functions count here, and parameters are checked.
		if (function != null && function.IsStatic)
			return true;

		return false;
	}

///<summary>
///<para>Addendum to lookup the declarator in data member and global variable lists: second public routine
///that will return the C++ type name for the passed in line.  Likewise, if not found will
///return a blank.</para>
///</summary>
	public string GetTypeName(string expression, int lineNumber)
	{
		// Quick return check.
		if (expression.Length == 0)
			return "";

		string name, declarator;
		string declSpecsKey;

		if (TryGetVariableDeclaration(expression, out name, out declarator, out declSpecsKey)
		 || TryGetMethodDeclaration(expression, out name, out declarator, out declSpecsKey))
		{
			return DeclaratorText.GetTypeName(declarator, lineNumber);
		}

		return "";
	}

	public string GetMethodTypeName(string expression, int lineNumber)
	{
		return "";
	}

	public string GetDeclarator(string expression)
	{
		// Quick return check.
		if (expression.Length == 0)
			return "";

		string identifier, declarator;
		string declSpecsKey;

		if (TryGetVariableDeclaration(expression, out identifier, out declarator, out declSpecsKey)
		 || TryGetMethodDeclaration(expression, out identifier, out declarator, out declSpecsKey))
		{
			return declarator;
		}

		return "";
	}

	public bool TryGetMethodDeclaration(string expression, out string typeName, out string declarator, out string typeKey)
	{
		typeName = "";
		declarator = "";
		typeKey = "";

		Method function;
		bool qualified, foundViaKey;

		function = FindMethod(expression, true, out qualified, out foundViaKey);
		// A Method without a declarator counts as not found here, so plain functions give no
		// declaration.
		if (function != null && function.HasDeclarator)	// not just Method
		{
			// Store the location found.  This routine is called far and often.
			if (qualified || foundViaKey)
			{
				string namespaceName;
				string foundDeclarator, declSpecsKey;
				if (function.TryGetQualifiedDeclaration(expression, foundViaKey, out namespaceName, out foundDeclarator, out declSpecsKey))
				{
					typeName = namespaceName;
					declarator = foundDeclarator;
					typeKey = declSpecsKey;
				}
				else
				{
					typeName = function.Declarator.TypeName;
					declarator = function.Declarator.Text;
					typeKey = function.Declarator.TypeKey;
				}
			}
			else
			{
				string namespaceName;
				string foundDeclarator, declSpecsKey;
				if (function.TryGetDeclaration(expression, out namespaceName, out foundDeclarator, out declSpecsKey))
				{
					typeName = namespaceName;
					declarator = foundDeclarator;
					typeKey = declSpecsKey;
				}
				else
				{
					typeName = function.Declarator.TypeName;
					declarator = function.Declarator.Text;
					typeKey = function.Declarator.TypeKey;
					// For a chained declarator, the declarator of the chain without its last
					// member replaces this one when that lookup finds something.
					if (function.Declarator.IsChained)
						FixChainedDeclarator(expression, ref declarator);	// check chained calls
				}
			}

			return true;
		}

		return false;
	}
///<summary>
///<para>Helper private method to look for a chained call to fix the type of the declarator.</para>
///</summary>
	private void FixChainedDeclarator(string expression, ref string declarator)
	{
		if (expression.IndexOf('.') > -1)
		{
			// It doesn't matter what the last part of the chain is, all we need is the
			// second to the last as an accessor method with parens, subscript, or as a typedef getter property.
			string chain = TypeNames.RemoveLastChainMember(expression);
			string beforeLastType = GetDeclarator(chain);
			if (beforeLastType.Length > 0)
				declarator = beforeLastType;
		}
	}

	public bool TryGetMemberMethodDeclaration(string expression, out string typeName, out string declarator,
	 out string typeKey)
	{
		typeName = "";
		declarator = "";
		typeKey = "";

		return false;
	}

	public bool TryGetVariableDeclaration(string expression, out string typeName, out string declarator,
	 out string typeKey)
	{
		typeName = "";
		declarator = "";
		typeKey = "";

		Field field;
		bool qualified, foundViaKey;

		field = FindVariable(expression, out qualified, out foundViaKey);
		if (field != null)
		{
			// Store the location found.  This routine is called far and often.
			if (qualified || foundViaKey)
			{
				string namespaceName;
				string foundDeclarator, declSpecsKey;
				if (field.TryGetQualifiedDeclaration(expression, foundViaKey, out namespaceName, out foundDeclarator, out declSpecsKey))
				{
					typeName = namespaceName;
					declarator = foundDeclarator;
					typeKey = declSpecsKey;
				}
				else
				{
					typeName = field.Declarator.TypeName;
					declarator = field.Declarator.Text;
					typeKey = field.Declarator.TypeKey;
					AdjustCharArrayType(ref typeName, typeKey, expression, foundViaKey);
				}
			}
			else
			{
				string namespaceName;
				string foundDeclarator, declSpecsKey;
				if (field.TryGetDeclaration(expression, out namespaceName, out foundDeclarator, out declSpecsKey))
				{
					typeName = namespaceName;
					declarator = foundDeclarator;
					typeKey = declSpecsKey;
				}
				else
				{
					typeName = field.Declarator.TypeName;
					declarator = field.Declarator.Text;
					typeKey = field.Declarator.TypeKey;
					if (field.Declarator.IsChained)
						FixChainedDeclarator(expression, ref declarator);	// check chained calls
				}
			}

			return true;
		}

		return false;
	}

	public bool TryGetMemberVariableDeclaration(string expression, out string typeName, out string declarator,
	 out string typeKey)
	{
		typeName = "";
		declarator = "";
		typeKey = "";

		return false;
	}
///<summary>
///<para>Private routine to change a string type found by key without a type key into the char
///element type of the target language.</para>
///</summary>
	private void AdjustCharArrayType(ref string typeName, string typeKey, string expression, bool foundByKey,
	 bool elementTypeOnly = false)
	{
		// This applies only to a string type found by key that has no type key, which is taken to
		// mean one element of a char array. The element-only case gives the target language's char
		// name: "Char" for Visual Basic, "wchar_t" for C++, "char" otherwise.
		if (foundByKey && typeKey.Length == 0
		 && TypeConversion.GetBasicType(typeName) == BasicType.String)
		{
			if (elementTypeOnly)	// return the char type name of the target language in this case
			{
				if (App.IsVisualBasic)
					typeName = "Char";	// .NET
				else if (App.IsCPlusPlus)
					typeName = "wchar_t";
				else
					typeName = "char";
				return;
			}
			else
			{
				typeName = TypeConversion.GetTypeName(BasicType.Char);
			}
		}
	}

///<summary>
///<para>Provides a way to find a method by name that is not a property.</para>
///</summary>
	public bool IsNonPropertyMethod(string expression)
	{
		// Use public routine, not "if found" semantics.
		Method function;
		bool qualified, foundViaKey;
		// Passing false skips the parameter count check, so any function with the name is
		// considered.
		function = FindMethod(expression, false, out qualified, out foundViaKey);
		return function != null && !function.IsProperty;
	}

///<summary>
///<para>Routines to find variable declarator in the variables and data members lists.</para>
///</summary>
	public string GetMethodType(string expression)
	{
		string name, declarator;
		string declSpecsKey;

		if (TryGetMethodDeclaration(expression, out name, out declarator, out declSpecsKey))
			return name;

		return "";
	}

	public string GetVariableType(string expression)
	{
		string name, declarator, declSpecsKey;

		if (TryGetVariableDeclaration(expression, out name, out declarator, out declSpecsKey))
			return name;

		return "";
	}

///<summary>
///<para>Provides ways to lookup methods in the various scope lists.</para>
///</summary>
	public bool IsUnqualifiedPlainMethod(string expression)
	{
		Method function;
		bool qualified, foundViaKey;
		function = FindMethod(expression, true, out qualified, out foundViaKey);
		if (qualified || foundViaKey)
			return false;
		// A plain method is one without a declarator, that is, not a typedef property getter.
		return function != null && !function.HasDeclarator;
	}

	public bool IsUnqualifiedMethod(string expression)
	{
		Method function;
		bool qualified, foundViaKey;
		function = FindMethod(expression, false, out qualified, out foundViaKey);
		if (qualified || foundViaKey)
			return false;
		if (function != null)
			return true;

		return false;
	}

	public bool IsUnqualifiedMethod(string expression, out Method function)
	{
		bool qualified, foundViaKey;
		function = FindMethod(expression, false, out qualified, out foundViaKey);
		if (qualified || foundViaKey)
			return false;
		if (function != null)
			return true;

		return false;
	}

	public bool IsPropertyMethod(string expression)
	{
		// Use public routine, not "if found" semantics.
		Method function;
		bool qualified, foundViaKey;
		function = FindMethod(expression, false, out qualified, out foundViaKey);
		if (qualified || foundViaKey)
			return false;
		return function != null && function.IsProperty;
	}

///<summary>
///<para>Routine that tells whether an identifier word has a variable name on it's declarator that will
///be transferred without an accessor method: a variable not a property, or argument, local variable,
///or a data member upon conversion to a programming language.</para>
///</summary>
	public bool IsDirectLValue(string expression)
	{
		// Find the beginning part of the expression that may be an lvalue.
		// Check for typical subscripts with an lvalue at position 0 of the
		// passed-in string and return false if there is no lvalue.
		string lvalue = TypeNames.GetLValue(expression, -1, LValueMode.None).Trim();
		if (lvalue.Length == 0)
			return false;
		bool qualified, foundViaKey;
		Field field;
		Method function;

		// Make sure the declarator is the entire un-subscripted lvalue.  The lvalue routine
		// can return a partial lvalue, so the following condition returns false when there
		// are further operators after what was returned, other than bitwise operators.
		if (lvalue.Length < expression.Length)
		{
			int index = lvalue.Length;
			char ch = StringParsing.NextNonSpaceChar(expression, index);
			if (ch != '|' && ch != '&' && ch != '^')
				return false;
		}

		// Check for a common cast.  The lvalue can start with a parenthesized enum type cast,
		// so get the identifier inside the parentheses.
		if (StringMatching.StartsWithChar(lvalue, '('))
		{
			int rightParen = Parentheses.FindClosing(lvalue, 0);
			// A leading cast counts only when more follows the closing parenthesis and the cast
			// names an enum type.
			if (rightParen > -1 && rightParen != lvalue.Length - 1)
			{
				string word = Parentheses.GetContents(lvalue, 0, rightParen);
				if (Identifiers.IsIdentifier(word)
				 && IsEnumType(word))
				{
					return true;
				}
			}
		}

		// Look for all variable names that match.
		field = FindVariable(lvalue, out qualified, out foundViaKey);
		if (field != null)
		{
			// A qualified reference uses the subscript lvalue rule. An unqualified one uses the
			// plain lvalue rule.
			if (qualified)
				return field.Declarator.IsSubscriptLValue;
			else
				return field.Declarator.IsLValue;
		}

		// Also look for typedef property getter methods that could be lvalues.
		function = FindMethod(lvalue, true, out qualified, out foundViaKey);
		if (function != null && function.HasDeclarator)
		{
			if (qualified)
				return function.Declarator.IsSubscriptLValue;
			else
				return function.Declarator.IsLValue;
		}

		return false;
	}
///<summary>
///<para>Helper private method for the lookup methods.</para>
///</summary>
	private void ResolveQualifier(bool globalOperator, string qualifier, bool listsFilled, ref string qualifierType,
	 ref string enclosing, ref string templateArgs, out bool qualifiedProcessed)
	{
		qualifiedProcessed = false;

		if (listsFilled)
		{
			// Set to declareds dictionary key if not a local variable.
			if (!globalOperator)	// not a global function
			{
				qualifiedProcessed = true;	// method is found in qualified portion
			}
			else
			{
				// Check for Global abbreviation included in the code's type, which should
				// use a local type name reference imposed from C++.
				if (qualifier == GlobalNames.GlobalsClass || qualifier == GlobalNames.GlobalsAlias)
				{
					qualifiedProcessed = true;	// method is found in qualified portion, check it further
					return;
				}

				// Flag this as a chained member access, not a qualified type name.
				if (StringMatching.IndexOf(qualifier, ").") > -1)
				{
					qualifiedProcessed = false;	// the local dictionary won't work
					return;
				}

				// Ignore the current class qualification, which is not a namespace or inner Java class.
				if (IsCurrentClass(qualifier))
				{
					qualifiedProcessed = true;	// method is found in qualified portion, check it further
					return;
				}
				if (IsCurrentMethod(qualifier))
				{
					qualifiedProcessed = true;	// method is found in qualified portion, check it further
					return;
				}

				// Certainly qualified with either a namespace or declared class, but maybe a local variable, so extract the
				// qualification parts to try to look it up more specifically.
				if (!TypeConversion.TryGetQualifierType(qualifier, out qualifierType, out enclosing, out templateArgs, false, false))
				{
					qualifiedProcessed = false;
					return;
				}

				// Check the namespace.
				string namespaceName = ConversionContext.Current.EnclosingScope;
				if (qualifierType == namespaceName)
				{
					qualifiedProcessed = true;
					return;
				}

				// Also short circuit overlapping compares for occurrences like "Inner." in "namespace1.Inner".
				if (!App.IsCPlusPlus
				 && namespaceName.IndexOf('.') > -1 && StringMatching.StartsWith(namespaceName, qualifierType + "."))
				{
					qualifiedProcessed = true;
					return;
				}

				// Check for class as a qualified namespace.
				if (TypeConversion.IsCompatibleType(qualifierType, namespaceName))
				{
					qualifiedProcessed = true;
					return;
				}
			}
		}
	}
///<summary>
///<para>Routine that detects the current class name, whole or as the last part of a qualified name.</para>
///</summary>
	private bool IsCurrentClass(string name)
	{
		string enclosingClass = ConversionContext.Current.EnclosingScope;

		return name == enclosingClass
		 || (enclosingClass.IndexOf('.') > -1 && StringMatching.EndsWith(
		 enclosingClass, "." + name));
	}
///<summary>
///<para>Routine that detects the current method name, whole or as the last part of a qualified name.</para>
///</summary>
	private bool IsCurrentMethod(string name)
	{
		string enclosingMethod = ConversionContext.Current.EnclosingMethod;

		return name == enclosingMethod
		 || (enclosingMethod.IndexOf('.') > -1 && StringMatching.EndsWith(
		 enclosingMethod, "." + name));
	}

///<summary>
///<para>Routine which locates a seen extension method, which is like an overload.</para>
///</summary>
	public void AddOverloadName(string statement)
	{
		string methodName = ConversionContext.Current.GetCurrentMethodName();
		if (methodName.Length > 0)
		{
			// With no way to match an overload based on the expression statement,
			// the safest way is to get only the first word before the end of the statement.
			string word = Identifiers.GetWord(statement.TrimEnd(';', ' '), -1);
			if (word.Length > 0)
			{
				if (!overloadNames.ContainsKey(word))	// Add nested namespaces and overload names to the list.
					overloadNames.Add(word, new HashSet<string>());
				if (!overloadNames[word].Contains(methodName))
					overloadNames[word].Add(methodName);
			}
		}
	}

	public void AddOverloadAlias(string methodName, string existingName)
	{
		// This one is meant for when the method raising the error has been found.
		foreach (string key in overloadNames.Keys)
			foreach (string value in overloadNames[key])
			{
				// The alias is added only to the first set that contains existingName, and the
				// scan stops there, so nothing is added if existingName is not recorded.
				if (value == existingName)	// check for the no overload case
				{
					if (!overloadNames[key].Contains(methodName))
						overloadNames[key].Add(methodName);
					return;
				}
			}
	}

	public HashSet<string> CurrentOverloadNames
	{
		get
		{
			// The sets are keyed by the context's current word, so the result changes as the word
			// changes. It is null when that word has no overloads.
			if (overloadNames.ContainsKey(ConversionContext.Current.CurrentWord))
				return overloadNames[ConversionContext.Current.CurrentWord];
			return null;
		}
	}

///<summary>
///<para>Provides a way to find a possible overloaded method name in the
///namespace variables named methods list.</para>
///</summary>
	public bool IsOverloadName(string name)
	{
		HashSet<string> verbs = CurrentOverloadNames;
		if (verbs != null)
			foreach (string value in verbs)
			{
				if (value == name)
					return true;
			}
		return false;
	}

///<summary>
///<para>Public overload/override routine to look up functions by the declarator (those used for statement expressions).</para>
///</summary>
	public Method FindMethod(string expression)
	{
		return FindMethod(expression, false);
	}

	public Method FindMethod(string expression, bool checkParameters)
	{
		bool qualified, foundViaKey;
		return FindMethod(expression, checkParameters, out qualified, out foundViaKey);
	}

	/// <summary>
	/// The lookup has two paths. When the qualifier resolves to the current scope, one global
	/// function list is searched by name, accessor name or property name. When the expression
	/// carries a global scope operator, every namespace list is searched and the owner type must
	/// match the qualifier. qualified and foundByKey are outputs that callers use to reject
	/// qualified or key-found matches.
	/// </summary>
	public Method FindMethod(string expression, bool checkParameters, out bool qualified, out bool foundByKey)
	{
		// Quick return check.
		qualified = false;
		foundByKey = false;
		if (expression.Length == 0)
			return null;

		// Short circuit the lookup if it's a qualified Java type.
		if (IsQualifiedJavaType(expression))		// speed up search for Java types
			return null;

		// We might have a C++ function.
		string functionName, namespaceName;
		bool globalFunction;
		// Split takes the expression by ref. Later code, such as IndexOfCall and the argument
		// checks, works on the rewritten form, not on what the caller passed in.
		QualifiedNames.Split(ref expression, out functionName, out namespaceName, out globalFunction, out qualified);
		if (functionName.Length == 0)
			return null;

		string key = null;
		string enclosing = null;
		string args = null;

		// Set to declareds dictionary key if not a local variable.
		bool qualifiedProcessed;
		// The lists count as filled only when at least one global function exists. Otherwise
		// qualifiedProcessed stays false and only the global operator path can match.
		ResolveQualifier(globalFunction, namespaceName, GlobalFunctions != null && GlobalFunctions.Count > 0,
		 ref key, ref enclosing, ref args, out qualifiedProcessed);

		// Go to the declarations info as determined above:
		if (qualifiedProcessed)
		{
			// Add sampling of the globals list first if specified.
			List<Method> bigFunctionsList = null;
			string dictKey;		// need dictKey after the if
			// key is still null here unless ResolveQualifier reached TryGetQualifierType, so
			// IsOverloadName must accept a null name. It only compares it against the set for the
			// current word.
			if (IsOverloadName(key))
				dictKey = key;
			else
			{
				dictKey = ConversionContext.Current.EnclosingScope;		// see if enclosing namespace is a converted namespace
				if (dictKey.Length == 0)
					dictKey = "Globals";
			}
			if (GlobalFunctions.ContainsKey(dictKey))
			{
				if (bigFunctionsList == null)
					bigFunctionsList = new List<Method>();
				bigFunctionsList.AddRange(GlobalFunctions[dictKey]);
			}

			// Use the enclosing project list of functions for comparison with the passed-in word:
			if (bigFunctionsList != null)
				for (int i = 0; i < bigFunctionsList.Count; i++)
				{
					// Check the word with the optional check of whether parameter count differ.
					if (checkParameters)
						if (!QualifiedNames.CheckParameterCount(expression,
						 bigFunctionsList[i].IsMemberMethod ? MemberKind.Methods : MemberKind.Functions,
						 functionName, bigFunctionsList[i].ParameterCount,
						 bigFunctionsList[i].RequiredParameterCount, false,
						 bigFunctionsList[i].Signature.HasVarArgs, out foundByKey))
							continue;						// param count error
					// Exclude Java inner types, those too are namespaces:
					if (!qualified || !bigFunctionsList[i].HasDeclarator || bigFunctionsList[i].Declarator.AllowsQualified)
					{
						if (!foundByKey || !bigFunctionsList[i].HasDeclarator || bigFunctionsList[i].Declarator.AllowsKeyLookup)
						{
							// Compare by either the name, the accessor name, or the property name.
							bool compared = bigFunctionsList[i].Name == functionName;
							if (!compared && bigFunctionsList[i].IsMemberMethod)
							{
								// For member methods an accessor name also matches. A call to
								// "get" matches "operator []" because subscripting converts to a
								// get call.
								compared = PropertyNames.GetAccessorName(bigFunctionsList[i].Name) == functionName;
								if (!compared)
									compared = functionName == "get" && bigFunctionsList[i].Name == "operator []";
							}
							if (!compared)
							{
								if (bigFunctionsList[i].PropertyName.Length > 0)
									compared = bigFunctionsList[i].PropertyName == functionName;
							}
							if (compared)
							{
								// A property reached through the global operator is accepted only
								// when the qualifier is the current class or method.
								if (!(bigFunctionsList[i].IsProperty && globalFunction)
								 || IsCurrentClass(namespaceName)
								 || IsCurrentMethod(namespaceName))
								{
									if (bigFunctionsList[i].ParameterCount > 0 && bigFunctionsList[i].ParameterTypes != null)
									{
										int argStartPosition = TypeNames.IndexOfCall(expression, 0, bigFunctionsList[i].Name);
										if (argStartPosition > -1)
										{
											string chain = Parentheses.GetContents(expression, argStartPosition);
											// Argument types are compared only when the call's
											// argument text is found and not empty. Visual Basic
											// honours only CheckArgumentTypes. Other languages
											// also use CheckMemberArgumentTypes for calls without
											// the global operator. On a mismatch the loop moves on
											// so that a later overload can match.
											if (chain.Length > 0
											 && (App.IsVisualBasic && bigFunctionsList[i].CheckArgumentTypes
											 || !App.IsVisualBasic && (bigFunctionsList[i].CheckArgumentTypes || !globalFunction && bigFunctionsList[i].CheckMemberArgumentTypes))
											 && ArgumentTypes.Mismatch(StringParsing.SplitTopLevel(chain, ',', false),
											 bigFunctionsList[i].ParameterCount, bigFunctionsList[i].Signature, bigFunctionsList[i].ParameterTypes))
											{
												continue;
											}
										}
									}

									return bigFunctionsList[i];
								}
							}
						}
					}
				}
		}
		else if (globalFunction)
		{
			// A globals function.
			if (GlobalFunctions.Count == 0)
				return null;

			// Look for globals functions and check the exclusion subset of Java inner types:
			foreach (List<Method> list in GlobalFunctions.Values)
				foreach (Method td in list)
					if (!qualified || !td.HasDeclarator || td.Declarator.AllowsQualified)
					{
						// Compare by either the name or other identifiers that will show up for "not defined".
						bool compared = functionName == td.Name;
						if (!compared)
						{
							if (td.IsMemberMethod)
							{
								compared = PropertyNames.GetAccessorName(td.Name) == functionName;
								if (!compared)
									compared = functionName == "get" && td.Name == "operator []";
							}
							else
							{
								// Check for generated names of converted operator overloads.
								string typeKey = "";
								// Converted operator overloads are called by generated names. For
								// example, a call to "add" matches a function whose name is
								// "operator +". Any name not listed leaves typeKey empty and no
								// operator match is tried.
								switch (functionName)
								{
								case "add": typeKey = "operator +"; break;
								case "subtract": typeKey = "operator -"; break;
								case "multiply": typeKey = "operator *"; break;
								case "divide": typeKey = "operator /"; break;
								case "bitwiseAnd": typeKey = "operator &"; break;
								case "bitwiseOr": typeKey = "operator |"; break;
								case "exclusiveOr": typeKey = "operator ^"; break;
								case "decrement": typeKey = "operator --"; break;
								case "increment": typeKey = "operator ++"; break;
								case "equalsTo": typeKey = "operator =="; break;
								case "notEqualsTo": typeKey = "operator !="; break;
								case "greaterThan": typeKey = "operator >"; break;
								case "greaterThanOrEqualTo": typeKey = "operator >="; break;
								case "lessThan": typeKey = "operator <"; break;
								case "lessThanOrEqualTo": typeKey = "operator <="; break;
								case "leftShift": typeKey = "operator <<"; break;
								case "rightShift": typeKey = "operator >>"; break;
								case "logicalAnd": typeKey = "operator &&"; break;
								case "logicalOr": typeKey = "operator ||"; break;
								case "not": typeKey = "operator !"; break;
								case "modulus": typeKey = "operator %"; break;
								}
								if (typeKey.Length > 0)
								{
									compared = typeKey == td.Name;
								}
							}
						}
						if (!compared)
						{
							if (td.PropertyName.Length > 0)
								compared = td.PropertyName == functionName;
						}
						if (compared)
						{
							// Check the word with the optional check of whether parameter count differ.
							if (checkParameters)
								if (!QualifiedNames.CheckParameterCount(expression,
								 td.IsMemberMethod ? MemberKind.Methods : MemberKind.Functions,
								 functionName, td.ParameterCount, td.RequiredParameterCount, false,
								 td.Signature.HasVarArgs, out foundByKey))
									continue;						// param count error
							if (!foundByKey || !td.HasDeclarator || td.Declarator.AllowsKeyLookup)
							{
								// Compare namespace portion:
								bool typesMatch = false;
								// A property matches when the qualifier is compatible with its
								// owner type. Non-properties, and in Visual Basic properties as
								// well, are matched through the resolved qualifier type instead.
								if (td.IsProperty && TypeConversion.IsCompatibleType(namespaceName, td.OwnerType))
								{
									typesMatch = true;
								}
								else if (!td.IsProperty || App.IsVisualBasic)
								{
									// The qualifier is resolved at most once per call. The key and
									// enclosing values set here are reused for every later
									// candidate.
									if (key == null)		// look up the qualifier only once for the loop
									{
										TypeConversion.TryGetQualifierType(namespaceName, out key, out enclosing, out args, false, false);
									}
									if (key.Length > 0)
									{
										// A generic function needs a qualifier with generic parts
										// and a plain one needs a plain qualifier. When
										// App.MatchTemplateArguments is set, having template
										// arguments must also agree on both sides. Otherwise the
										// candidate is skipped.
										if (td.GenericArity > 0 && enclosing.Length == 0
										 || td.GenericArity == 0 && enclosing.Length > 0
										 || App.MatchTemplateArguments
										 && (td.Signature.TemplateArguments.Length > 0 && args.Length == 0
										 || td.Signature.TemplateArguments.Length == 0 && args.Length > 0))
											continue;
										if (TypeConversion.IsCompatibleType(key, td.OwnerType))
										{
											typesMatch = true;
										}
									}
								}
								if (typesMatch)
								{
									if (td.ParameterCount > 0 && td.ParameterTypes != null)
									{
										// With some "not defined" functions seen in argument lists, the
										// C# argument coding may not have been resolved yet, so do some
										// of it here.
										expression = expression.Replace("->", ".").Replace("::", ".");
										int argStartPosition = TypeNames.IndexOfCall(
										 expression, 0, namespaceName + "." + td.Name);
										if (argStartPosition > -1)
										{
											string chain = Parentheses.GetContents(
											 expression, argStartPosition);
											if (chain.Length > 0
											 && td.CheckArgumentTypes
											 && ArgumentTypes.Mismatch(
											 StringParsing.SplitTopLevel(chain, ',', false),
											 td.ParameterCount, td.Signature, td.ParameterTypes))
											{
												continue;
											}
										}
									}
									return td;
								}
							}
						}
					}
		}

		return null;
	}
///<summary>
///<para>Public overload/override routine to look up global variables by the declarator (those used for statement expressions).</para>
///</summary>
	public Field FindVariable(string expression)
	{
		Field field;
		bool qualified, foundByKey;
		field = FindVariable(expression, out qualified, out foundByKey);
		// This overload returns null for any qualified or key-found match, so it finds only plain
		// names.
		if (qualified || foundByKey)
			return null;
		if (field != null)
			return field;

		return null;
	}

	/// <summary>
	/// Every exit except one records its result in foundVariables under the original expression,
	/// including misses, so a repeated lookup returns the same Field and the same qualified and
	/// foundByKey flags without splitting the name again. The cache is emptied only by
	/// ClearFoundVariables, so it must be cleared whenever the data member or global lists change.
	/// </summary>
	public Field FindVariable(string expression, out bool qualified, out bool foundByKey)
	{
		qualified = false;
		foundByKey = false;

		// Quick return check.
		if (expression.Length == 0)
			return null;

		// Cache the result for high-speed repeated lookups:
		FoundVariable cacheEntry;
		// A cache hit restores both flags as well, so callers get the same answers as on the first
		// lookup.
		if (foundVariables.TryGetValue(expression, out cacheEntry))
		{
			qualified = cacheEntry.Qualified;
			foundByKey = cacheEntry.FoundByKey;
			return cacheEntry.Variable;
		}

		// Short circuit the lookup if it's a qualified Java type.
		if (IsQualifiedJavaType(expression))	// this was added to speed up lookups
		{
			foundVariables.Add(expression, new FoundVariable(null, qualified, foundByKey));
			return null;
		}

		// We might have a C++ identifier.
		string field = expression;
		string namespaceName;
		string identifier;
		bool globalDeclarationOperator;
		QualifiedNames.Split(ref expression, out namespaceName, out identifier, out globalDeclarationOperator, out qualified);
		if (namespaceName.Length == 0)
		{
			foundVariables.Add(field, new FoundVariable(null, qualified, foundByKey));
			return null;
		}
		// The wrapper's value member is matched at data member level by making the whole
		// "identifier.value" pair the name and clearing the qualifier. That only applies when the
		// expression has exactly one dot.
		if (namespaceName == HelperClassesCPlusToJava.RefArgValueFieldName
		 && StringParsing.CountChar(expression, '.') == 1)
		{	// special case -- the value member of a reference argument wrapper
			namespaceName = identifier + "." + HelperClassesCPlusToJava.RefArgValueFieldName;
			identifier = "";
			globalDeclarationOperator = false;	// so it matches at data member level
		}

		// Use qualified portion to check the class/namespace name:
		if (!QualifiedNames.CheckParameterCount(expression, MemberKind.Fields, namespaceName,
		 -1, -1, true, false, out foundByKey))
		{
			foundVariables.Add(field, new FoundVariable(null, qualified, foundByKey));
			return null;	// no exception thrown, since these valid assumptions are made
		}

		// Check first if the variable is a data member.
		string key;
		string enclosing;
		bool qualifiedProcessed;
		// Data members are tried before globals and only when there is no global scope operator,
		// so a data member shadows a global of the same name.
		if (globalDeclarationOperator == false
		 && DataMembers != null)
		{
			// Filter it against the types list:
			for (int i = 0; i < DataMembers.Count; i++)
			{
				if (!qualified || DataMembers[i].Declarator.AllowsQualified)
				{
					if (!foundByKey || DataMembers[i].Declarator.AllowsKeyLookup)
					{
						if (DataMembers[i].Name == namespaceName ||
						 DataMembers[i].PropertyName == namespaceName)
						{
							foundVariables.Add(field, new FoundVariable(DataMembers[i], qualified, foundByKey));
							return DataMembers[i];
						}
					}
				}
			}
		}

		// Set to declareds dictionary key if not a local variable.
		enclosing = null;
		key = null;
		string args = null;
		ResolveQualifier(globalDeclarationOperator, identifier, GlobalVariables != null && GlobalVariables.Count > 0,
		 ref key, ref enclosing, ref args, out qualifiedProcessed);

		// When the qualifier resolves to the current scope, the search uses a single global list.
		// That list is picked by the overload key when the current word is a known overload, else
		// by the enclosing scope, else by "Globals".
		if (qualifiedProcessed)
		{
			// Add sampling of the globals list first if specified.
			List<Field> bigGlbList = null;
			string dictKey;		// need dictKey after the if
			if (IsOverloadName(key))
			{
				dictKey = key;
			}
			else
			{
				dictKey = ConversionContext.Current.EnclosingScope;
				if (dictKey.Length == 0)
					dictKey = "Globals";
			}
			if (GlobalVariables.ContainsKey(dictKey))
			{
				if (bigGlbList == null)
					bigGlbList = new List<Field>();
				bigGlbList.AddRange(GlobalVariables[dictKey]);
			}

			// Use the enclosing project list of variables for comparison with the passed-in word:
			if (bigGlbList != null)
				for (int i = 0; i < bigGlbList.Count; i++)
				{
					if (!qualified || bigGlbList[i].Declarator.AllowsQualified)
					{
						if (!foundByKey || bigGlbList[i].Declarator.AllowsKeyLookup)
						{
							if (bigGlbList[i].Name == namespaceName ||
							 bigGlbList[i].PropertyName == namespaceName)
							{
								// Do not match a (blank) typedef property if there was no accessor method.
								if (bigGlbList[i].IsProperty || bigGlbList[i].HasAccessor)
								{
									// Only match them when a non-chained declarator reference is found.
									if (!globalDeclarationOperator || IsCurrentClass(identifier)
									 || IsCurrentMethod(identifier))
									{
										foundVariables.Add(field, new FoundVariable(bigGlbList[i], qualified, foundByKey));
										return bigGlbList[i];
									}
								}
								else
								{
									foundVariables.Add(field, new FoundVariable(bigGlbList[i], qualified, foundByKey));
									return bigGlbList[i];
								}
							}
						}
					}
				}
		}
		else if (globalDeclarationOperator)
		{
			// A non-data member global variable.
			if (GlobalVariables.Count == 0)
				return null;	// no exception thrown, since these valid assumptions are made

			// Check that the variable identifier is a global.
			foreach (List<Field> list in GlobalVariables.Values)
				foreach (Field field2 in list)
				{
					if (!qualified || field2.Declarator.AllowsQualified)
					{
						if (!foundByKey || field2.Declarator.AllowsKeyLookup)
						{
							if (namespaceName == field2.Name || namespaceName == field2.PropertyName)
							{
								if (field2.IsProperty || field2.HasAccessor)
								{
									if (TypeConversion.IsCompatibleType(identifier, field2.OwnerType))
									{
										foundVariables.Add(field, new FoundVariable(field2, qualified, foundByKey));
										return field2;
									}
								}

								// Only when not converted to properties, since they are blank.
								if ((!field2.IsProperty && !field2.HasAccessor) || App.IsVisualBasic)
								{
									// The variable type of the qualifier is computed once per
									// call, not once per candidate, and may come back subscripted,
									// as in "vector[i]".
									if (key == null)				// Make sure this doesn't get done with each iteration of loop.
									{
										key = TypeConversion.GetVariableType(identifier, false);			// can return things like "vector[i]".
									}
									if (key.Length > 0)
									{
										if (TypeConversion.IsCompatibleType(key, field2.OwnerType))
										{
											foundVariables.Add(field, new FoundVariable(field2, qualified, foundByKey));

											return field2;
										}
									}
								}
							}
						}
					}
				}
		}

		// A miss is cached as a null Variable, so later calls return null quickly until the cache
		// is cleared.
		foundVariables.Add(field, new FoundVariable(null, qualified, foundByKey));

		return null;	// no exception thrown, since these valid assumptions are made
	}
///<summary>
///<para>Private class to hold a located variable and how it was found, so repeated lookups
///can be answered from the cache.</para>
///</summary>
	private class FoundVariable
	{
		/// <summary>
		/// A null Variable records a cached miss together with the flags in effect when the lookup
		/// failed.
		/// </summary>
		public readonly Field Variable;
		public readonly bool Qualified;
		public readonly bool FoundByKey;

		public FoundVariable(Field variable, bool qualified, bool foundByKey)
		{
			Variable = variable;
			Qualified = qualified;
			FoundByKey = foundByKey;
		}
	}

///<summary>
///<para>Routine that returns a List of qualified types that are used in a derived type.</para>
///</summary>
	public List<ConvertedType> GetQualifiedBaseTypes(ConvertedType type)
	{
		return null;
	}
}
