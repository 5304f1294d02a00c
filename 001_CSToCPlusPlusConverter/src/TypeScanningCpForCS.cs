/*
 * Turns Mono.Cecil type definitions into lookup tables that the converter consults while rewriting
 * member references in C# code. The two protected overrides fill them: the first records enum,
 * struct, class and delegate details, nested types and events, and the second records each type's
 * visible methods, constructors, properties, fields and interface shapes. The public process*
 * methods look a name up in one of those tables and try each recorded MapOfMemberCpForCS in the
 * order it was added, stopping at the first that accepts the call. The count getters report how
 * many value-typed and reference-typed members share a name. Lookups only find what an earlier
 * scan recorded, so scanning must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mono.Cecil;
using Mono.Collections.Generic;
namespace CSharpToCPlusPlus;

internal sealed class TypeScanningCpForCS : TypeScanning
{
	/// <summary>
	/// Non-protected fields keyed by their possibly "@"-prefixed name; in separate-file mode
	/// nothing from namespace "System.String" is added.
	/// </summary>
	private readonly Dictionary<string, List<MapOfMemberCpForCS>> map_info_for_field_names = new Dictionary<string, List<MapOfMemberCpForCS>>();
	/// <summary>
	/// Non-protected properties keyed the same way as the field table, with the same
	/// "System.String" exclusion in separate-file mode.
	/// </summary>
	private readonly Dictionary<string, List<MapOfMemberCpForCS>> map_info_for_property_names = new Dictionary<string, List<MapOfMemberCpForCS>>();
	/// <summary>
	/// Non-protected methods with a non-void return type, keyed by name; ToString is included here
	/// even though it is left out of the method counts.
	/// </summary>
	private readonly Dictionary<string, List<MapOfMemberCpForCS>> map_info_for_non_void_method_names = new Dictionary<string, List<MapOfMemberCpForCS>>();
	/// <summary>
	/// Counts by name of value-typed properties and also of value-typed fields, since the field
	/// scan adds to this table as well. Fields are counted even when protected.
	/// </summary>
	private readonly Dictionary<string, int> valueTypePropertyCountsByPropertyName = new Dictionary<string, int>();
	/// <summary>
	/// Reference-typed counterpart of the table above, filled by both the property and the field
	/// scans.
	/// </summary>
	private readonly Dictionary<string, int> referenceTypePropertyCountsByPropertyName = new Dictionary<string, int>();
	/// <summary>
	/// Counts by name of non-protected, non-void, non-ToString methods whose return type is a value
	/// type.
	/// </summary>
	private readonly Dictionary<string, int> valueTypeMethodCountsByMethodName = new Dictionary<string, int>();
	/// <summary>
	/// Reference-typed counterpart of the method counts, filled whenever the return type is not a
	/// value type.
	/// </summary>
	private readonly Dictionary<string, int> referenceTypeMethodCountsByMethodName = new Dictionary<string, int>();
	/// <summary>
	/// Accessible events of scanned classes and interfaces, keyed by event name; the same name from
	/// several types accumulates in one list.
	/// </summary>
	private readonly Dictionary<string, List<MapOfEventMembersCpForCS>> inheritanceMapForEventName = new Dictionary<string, List<MapOfEventMembersCpForCS>>();

	public TypeScanningCpForCS(string CSharpOrVBCodeOfNamespace) : base(CSharpOrVBCodeOfNamespace)
	{
	}

	// This constructor is for internal use.
	public TypeScanningCpForCS(string locationOfBclOrNetCoreAssemblies, bool useLibClang, out bool libClang32BitCompletionFailure, ref string libClang32BitCompletionFailureDetails) : base(locationOfBclOrNetCoreAssemblies, useLibClang, out libClang32BitCompletionFailure, ref libClang32BitCompletionFailureDetails)
	{
	}

	// This method is for internal use.
	public int getNumOfValueTypePropertiesForSharedPropertyName(string sharedName)
	{
		// Returns 0 for a name never seen. Because fields feed this table too, a public int
		// property Count on one class plus a protected int field Count on another gives 2.
		if (valueTypePropertyCountsByPropertyName.ContainsKey(sharedName))
		{
			return valueTypePropertyCountsByPropertyName[sharedName];
		}
		else
		{
			return 0;
		}
	}

	// This method is for internal use.
	public int getNumOfReferenceTypePropertiesForSharedPropertyName(string sharedName)
	{
		// Same lookup as above for reference-typed properties and fields; an unknown name yields
		// 0.
		if (referenceTypePropertyCountsByPropertyName.ContainsKey(sharedName))
		{
			return referenceTypePropertyCountsByPropertyName[sharedName];
		}
		else
		{
			return 0;
		}
	}

	// This method is for internal use.
	public int getNumOfValueTypeMethodsForSharedMethodName(string sharedName)
	{
		// Counts only non-protected, non-void methods other than ToString whose return type is a
		// value type; an unknown name yields 0.
		if (valueTypeMethodCountsByMethodName.ContainsKey(sharedName))
		{
			return valueTypeMethodCountsByMethodName[sharedName];
		}
		else
		{
			return 0;
		}
	}

	// This method is for internal use.
	public int getNumOfReferenceTypeMethodsForSharedMethodName(string sharedName)
	{
		// Reference-typed counterpart of the method count; an unknown name yields 0.
		if (referenceTypeMethodCountsByMethodName.ContainsKey(sharedName))
		{
			return referenceTypeMethodCountsByMethodName[sharedName];
		}
		else
		{
			return 0;
		}
	}

	// This method is for internal use.
	public bool tryToGetClassInstanceMethodInfoForShortNameDottedType(string typeName, string namespaceName, int genericArity, string paramsIfOverloaded, int arity, List<string> arguments, string namespaceUsedWithUsingKeyword, out string correctNamespace, out string correctNamespaceUsedWithUsingKeyword, bool checkUsingKeywordNamespaces)
	{
		// Delegates to TypeLookupCpForCS with a leading false and this scanner's myTypesByName.
		// That table is filled only for non-library interfaces by the second override.
		return (TypeLookupCpForCS.tryToGetClassInstanceMethodInfoForShortNameDottedType(false, typeName, namespaceName, genericArity, paramsIfOverloaded, arity, arguments, namespaceUsedWithUsingKeyword, out correctNamespace, out correctNamespaceUsedWithUsingKeyword, checkUsingKeywordNamespaces, myTypesByName));
	}

	// This method is for internal use.
	public bool tryToGetClassInstanceMethodInfoForShortNameType(string typeName, string namespaceName, int genericArity, out string correctNamespace, bool checkUsingKeywordNamespaces)
	{
		// Short-name variant of the lookup above, again passing false and myTypesByName.
		return (TypeLookupCpForCS.tryToGetClassInstanceMethodInfoForShortNameType(false, typeName, namespaceName, genericArity, out correctNamespace, checkUsingKeywordNamespaces, myTypesByName));
	}

	// This method is for internal use.
	protected override void handleSpecialCasesForParsingOfCompleteType(TypeDefinition type, string typeName, string namespaceOfType, int arity)
	{
		// Enum is tested first because Cecil also reports enums as value types, so the struct
		// branch would otherwise catch them.
		if (type.IsEnum)
		{
			// Handle any special cases for how an enum type is used in code...
			handleSpecialCasesForEnumsWithSameShortName(namespaceOfType, typeName);
		}
		else if (type.IsValueType)
		{
			// Handle any special cases for how a struct type is used in code...
			if (!type.IsPrimitive)
			{
				// Primitive value types skip both the same-short-name handling and the method and
				// event handling.
				handleSpecialCasesForStructsWithSameShortName(namespaceOfType, typeName);
				handleSpecialCaseForParsingOfMethodOrEvent(type, typeName, namespaceOfType);
			}
		}
		else if (type.IsInterface || type.IsClass)
		{
			// In separate-file mode a type whose namespace string equals "System.String" skips all
			// of the class and interface handling, including nested types and events.
			if (!convertCS2CPPinSeparateFiles || !(namespaceOfType == "System.String"))
			{
				handleSpecialCasesForClassesWithSameShortName(namespaceOfType, typeName);
				handleSpecialCaseForParsingOfMethodOrEvent(type, typeName, namespaceOfType);
				// If we have a class type...
				if (type.IsClass)
				{
					// Nested types are registered only for classes, not for interfaces.
					Collection<TypeDefinition> theNestedTypes = type.NestedTypes;
					if (theNestedTypes != null)
					{
						TypeDefinitionStorageCpForCS namespaceTypes;
						// Generic instances and types with generic parameters look up storage by
						// their arity; every other type uses arity 0. If no storage is found,
						// nested types are not recorded.
						if (type.IsGenericInstance)
						{
							namespaceTypes = getTypesForAccessingShort(namespaceOfType, arity);
						}
						else if (type.HasGenericParameters)
						{
							namespaceTypes = getTypesForAccessingShort(namespaceOfType, arity);
						}
						else
						{
							namespaceTypes = getTypesForAccessingShort(namespaceOfType, 0);
						}
						if (namespaceTypes != null)
						{
							foreach (TypeDefinition nested_type in theNestedTypes)
							{
								// Nested types flagged private or not-public are not registered.
								if ((!nested_type.IsNotPublic) && (!nested_type.IsNestedPrivate))
								{
									namespaceTypes.addNestedClassType(nested_type.Name);
								}
							}
						}
					}
				}
				var events = InheritanceHierarchyMapCpForCS.getAllAccessibleEvents(type);
				if ((events != null) && (events.Count > 0))
				{
					foreach (EventDefinition evt in events)
					{
						// An event is kept when it has no add accessor, or when that accessor is
						// public, protected or protected internal.
						if ((evt.AddMethod == null) || evt.AddMethod.IsPublic || evt.AddMethod.IsFamily || evt.AddMethod.IsFamilyOrAssembly)
						{
							string delKind, delNS, evtInterfaceOrDelArgumentParamsIfGenericSpecialization;
							// The delegate's kind and namespace identifiers are taken from the
							// event's type and stored in the event map together with the declaring
							// namespace.
							InheritanceHierarchyMapCpForCS.getIdentifiersFromTypeReference(evt.EventType, out delKind, out delNS, out evtInterfaceOrDelArgumentParamsIfGenericSpecialization);
							MapOfEventMembersCpForCS mapOfEventMembers = new MapOfEventMembersCpForCS(evt.Name, namespaceOfType, delKind, delNS);
							addDelegateMemberMapToHierarchy(typeName, mapOfEventMembers);
							List<MapOfEventMembersCpForCS> mapListEvt;
							// Appends to an existing list so that events with the same name from
							// different types all remain available.
							if (inheritanceMapForEventName.TryGetValue(evt.Name, out mapListEvt))
							{
								mapListEvt.Add(mapOfEventMembers);
							}
							else
							{
								inheritanceMapForEventName.Add(evt.Name, new List<MapOfEventMembersCpForCS> {mapOfEventMembers});
							}
						}
					}
				}
			}
		}
		// If this is a delegate type...
		if (InheritanceHierarchyMapCpForCS.isDelegateType(type, typeName))
		{
			// Find the 'Invoke()' method...
			MethodDefinition invokeMethod = null;
			// The delegate check runs whatever branch above was taken. Only the first method named
			// Invoke is used; the break stops the search there.
			for (int j = 0; j < type.Methods.Count; j++)
			{
				if (type.Methods[j].Name == "Invoke")
				{
					invokeMethod = type.Methods[j];
					break;
				}
			}
			// A delegate type without an Invoke method records no delegate information.
			if (invokeMethod != null)
			{
				List<MapOfMethodArgumentCpForCS> invokeParameters = new List<MapOfMethodArgumentCpForCS>();
				Collection<ParameterDefinition> parameters = invokeMethod.Parameters;
				// Counts parameters that are not optional. For Invoke(int a, string b = null),
				// countArgs is 2 and minNumOfArgumentsRequired is 1.
				int minNumOfArgumentsRequired = 0;
				// Void is detected by the simple return type name "Void".
				bool hasNonVoidReturnType = invokeMethod.ReturnType.Name != "Void";
				int countArgs = (parameters != null) ? parameters.Count : 0;
				if (parameters != null)
				{
					foreach (ParameterDefinition param in parameters)
					{
						if (!param.IsOptional)
						{
							minNumOfArgumentsRequired++;
						}
						string paramKind, paramTypeName, paramArgumentOrParamsIfGenericSpecialization;
						InheritanceHierarchyMapCpForCS.getIdentifiersFromTypeReference(param.ParameterType, out paramKind, out paramTypeName, out paramArgumentOrParamsIfGenericSpecialization);
						// Each Invoke parameter becomes an argument map with a default output
						// handler and all of its flags set to false.
						invokeParameters.Add(new MapOfMethodArgumentCpForCS(param.Name, MethodArgumentMapKindCpForCS.determineMethodArgumentMapKind(paramKind), paramArgumentOrParamsIfGenericSpecialization, paramTypeName, "", false, false, new OutputParameterHandlerForConvertCs(), false));
					}
				}
				// Builds a generic suffix from the type's parameter names. For parameters T and U,
				// the text starts as "<", T is added without a comma because the text is still
				// "<", then ", U" is added and ">" closes it, giving "<T, U>". With arity 0 the
				// suffix stays empty.
				string paramsIfGeneric = "";
				if (arity > 0)
				{
					paramsIfGeneric += "<";
					foreach (GenericParameter genPara in type.GenericParameters)
					{
						if (paramsIfGeneric != "<")
						{
							paramsIfGeneric += ", ";
						}
						paramsIfGeneric += genPara.Name;
					}
					paramsIfGeneric += ">";
				}
				// Records the delegate's signature summary under its short type name.
				handleSpecialCaseForDelegateType(typeName, new DelegateTypeInfoCpForCS(namespaceOfType, arity, hasNonVoidReturnType, paramsIfGeneric, countArgs, minNumOfArgumentsRequired, invokeParameters));
			}
		}
	}

	// This method is for internal use.
	protected override void handleSpecialCasesForMethodsAndPropertiesOfAClassEnumStructOrLibInterface(TypeDefinition type, TypeDefinitionStorageCpForCS item, string typeName, string namespaceOfType, Collection<GenericParameter> containingType_genericParams, int arity, bool convertingLibraryType)
	{
		// Method scan; enums skip it entirely.
		if (!type.IsEnum)
		{
			List<MapOfMemberCpForCS> listOfMethods = new List<MapOfMemberCpForCS>();
			List<MethodDefinition> tAndAncestorMethods = InheritanceHierarchyMapCpForCS.getAllAccessibleMethods(type);
			for (int j = 0; j < tAndAncestorMethods.Count; j++)
			{
				// Only public, protected or protected internal methods are considered.
				if (tAndAncestorMethods[j].IsPublic || tAndAncestorMethods[j].IsFamily || tAndAncestorMethods[j].IsFamilyOrAssembly)
				{
					// Constructors, names that are C# keywords, and special-name methods such as
					// accessors and operators are skipped.
					if ((!tAndAncestorMethods[j].IsConstructor) && (!ReservedKeywordsCpForCS.isKeyword(tAndAncestorMethods[j].Name)) && (!tAndAncestorMethods[j].IsSpecialName))
					{
						// Names with a meaning in C++ or C++/CLI are skipped. The one exception is
						// System.Convert.ToString in separate-file mode.
						if ((!CppReservedKeywordsCpForCS.hasMeaningInCPPorCLI(tAndAncestorMethods[j].Name)) || (convertCS2CPPinSeparateFiles && namespaceOfType == "System.Convert" && tAndAncestorMethods[j].Name == "ToString"))
						{
							string correctMethodName = "";
							// Names that clash with C# keyword rules get an "@" prefix, and that
							// prefixed form becomes the key in every table below.
							if (CPPConverter.isCSharpKeywordButNotCppOrCliKeyword(tAndAncestorMethods[j].Name) || CPPConverter.isCsKeywordThatBeginsOrEndsCPPIdentifierWithUnderscore(tAndAncestorMethods[j].Name))
							{
								correctMethodName = "@" + tAndAncestorMethods[j].Name;
							}
							else
							{
								correctMethodName = tAndAncestorMethods[j].Name;
							}
							// Get the method's description...
							bool isProtected = tAndAncestorMethods[j].IsFamily;
							bool hasNonVoidReturnType = tAndAncestorMethods[j].ReturnType.Name != "Void";
							string returnTypeFullyQualifiedName, returnTypeExpression, argumentsOrParamsIfGenericSpecialization;
							// Void methods get empty type identifiers and, below, a null output
							// handler.
							if (hasNonVoidReturnType)
							{
								InheritanceHierarchyMapCpForCS.getIdentifiersFromTypeReference(tAndAncestorMethods[j].ReturnType, out returnTypeFullyQualifiedName, out returnTypeExpression, out argumentsOrParamsIfGenericSpecialization);
							}
							else
							{
								returnTypeFullyQualifiedName = "";
								returnTypeExpression = "";
								argumentsOrParamsIfGenericSpecialization = "";
							}
							Collection<ParameterDefinition> paramsDefinitions = tAndAncestorMethods[j].Parameters;
							Collection<GenericParameter> methodGenericParams = tAndAncestorMethods[j].GenericParameters;
							OutputParameterHandlerForConvertCs methodOutputParamHandler;
							if (hasNonVoidReturnType)
							{
								methodOutputParamHandler = OutputParameterAnalysisCpForCS.ReturnTypes.determineReturnTypeAsOutputParameterInfo(containingType_genericParams, methodGenericParams, returnTypeFullyQualifiedName, returnTypeExpression, argumentsOrParamsIfGenericSpecialization);
							}
							else
							{
								methodOutputParamHandler = null;
							}
							int minNumOfParamsRequired;
							bool hasOptionalParams;
							List<MapOfMethodArgumentCpForCS> methodParameters = InheritanceHierarchyMapCpForCS.getParametersOfMethod(paramsDefinitions, methodGenericParams, containingType_genericParams, out minNumOfParamsRequired, out hasOptionalParams);
							// A null parameter list is treated as zero declared parameters.
							int countOfDeclaredParameters = (methodParameters == null) ? 0 : methodParameters.Count;
							bool methodIsGeneric = (methodGenericParams != null) && (methodGenericParams.Count > 0);
							MapOfMemberCpForCS theMethodsMapInfo = new MapOfMemberCpForCS(MemberKindCpForCS.Methods, correctMethodName, returnTypeFullyQualifiedName, isProtected, tAndAncestorMethods[j].IsStatic, typeName, namespaceOfType, arity, false, false, returnTypeExpression, argumentsOrParamsIfGenericSpecialization, methodParameters, minNumOfParamsRequired, methodOutputParamHandler, hasNonVoidReturnType, convertCS2CPPinSeparateFiles, tAndAncestorMethods[j].IsAbstract, methodIsGeneric);
							// Generic information is gathered from the methods of this type
							// recorded so far, before the new map is appended. Reordering these
							// two lines would make a method see itself.
							theMethodsMapInfo.addGenericMethodInformationFromMethodParameters(listOfMethods);
							listOfMethods.Add(theMethodsMapInfo);
							// This runs for protected methods too; everything below is limited to
							// non-protected ones.
							handleSpecialCaseForParsingOfMethod(typeName, theMethodsMapInfo, tAndAncestorMethods[j].IsAbstract);
							if (!isProtected)
							{
								if (hasNonVoidReturnType)
								{
									// ToString still enters the non-void table further down, but
									// it is kept out of the counts and out of the non-protected
									// member handling.
									if (correctMethodName != "ToString")
									{
										handleSpecialCaseForNonProtectedMember(theMethodsMapInfo);
										// The method is classified by its return type. A public
										// int GetCount() adds 1 to
										// valueTypeMethodCountsByMethodName["GetCount"], while
										// string GetName() goes to the reference table.
										if (tAndAncestorMethods[j].ReturnType.IsValueType)
										{
											if (valueTypeMethodCountsByMethodName.ContainsKey(correctMethodName))
											{
												valueTypeMethodCountsByMethodName[correctMethodName]++;
											}
											else
											{
												valueTypeMethodCountsByMethodName.Add(correctMethodName, 1);
											}
										}
										else if (referenceTypeMethodCountsByMethodName.ContainsKey(correctMethodName))
										{
											referenceTypeMethodCountsByMethodName[correctMethodName]++;
										}
										else
										{
											referenceTypeMethodCountsByMethodName.Add(correctMethodName, 1);
										}
									}
								}
								// Static non-protected methods, void or not, are also registered
								// in the item's static-member table with the current output mode.
								if (theMethodsMapInfo.isStatic)
								{
									item.handleSpecialCaseForParsingOfStaticClassMemberMethodsToHeapStorageTable(correctMethodName, hasNonVoidReturnType, countOfDeclaredParameters, minNumOfParamsRequired, argumentsOrParamsIfGenericSpecialization, (convertCS2CPPinSeparateFiles)?(OutputFileModeCpForCS.SeparateFiles):(OutputFileModeCpForCS.SingleFile), methodIsGeneric);
								}
								if (hasNonVoidReturnType)
								{
									List<MapOfMemberCpForCS> list;
									if (map_info_for_non_void_method_names.TryGetValue(correctMethodName, out list))
									{
										list.Add(theMethodsMapInfo);
									}
									else
									{
										map_info_for_non_void_method_names.Add(correctMethodName, new List<MapOfMemberCpForCS>{theMethodsMapInfo});
									}
								}
								// Only methods with at least one parameter enter the
								// parameter-name table. In separate-file mode, System.Convert
								// methods whose camel-cased name starts or ends with the word part
								// "To" are left out.
								if (countOfDeclaredParameters > 0)
								{
									if ((!convertCS2CPPinSeparateFiles) || (namespaceOfType != "System.Convert") || (!StandardLibrarySwapperCpForCS.camelCasedNameStartsWithOrEndsWithWordPart(correctMethodName, "To")))
									{
										List<MapOfMemberCpForCS> parameterList;
										if (method_map_info_for_parameter_names.TryGetValue(correctMethodName, out parameterList))
										{
											parameterList.Add(theMethodsMapInfo);
										}
										else
										{
											method_map_info_for_parameter_names.Add(correctMethodName, new List<MapOfMemberCpForCS>{theMethodsMapInfo});
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Constructor scan for classes and structs, using only the type's own Methods. The inner
		// catch skips a constructor that throws; the outer catch covers failures before or outside
		// the loop, and in either case the scan moves on.
		if ((!type.IsInterface) && (!type.IsEnum))
		{
			try
			{
				List<MapOfMemberCpForCS> listOfConstructors = new List<MapOfMemberCpForCS>();
				List<MethodDefinition> lstMethods = new List<MethodDefinition>(type.Methods.Cast<MethodDefinition>().Select<MethodDefinition, MethodDefinition>(method => method));
				for (int j = 0; j < lstMethods.Count; j++)
				{
					try
					{
						if (!lstMethods[j].IsConstructor)
						{
							continue;
						}
						if (!lstMethods[j].IsPublic && !lstMethods[j].IsFamily && !lstMethods[j].IsFamilyOrAssembly)
						{
							continue;
						}
						Collection<ParameterDefinition> paramsDefinitions = lstMethods[j].Parameters;
						// Parameterless constructors are not recorded, so the constructor table
						// only answers calls that have arguments.
						if (paramsDefinitions.Count == 0)
						{
							continue;
						}
						int minNumOfParamsRequired;
						bool hasOptionalParams;
						List<MapOfMethodArgumentCpForCS> constructorParameters = InheritanceHierarchyMapCpForCS.getParametersOfMethod(paramsDefinitions, containingType_genericParams, null, out minNumOfParamsRequired, out hasOptionalParams);
						// A constructor map uses the type name as both member name and return
						// type, and is keyed by typeName so all overloads of one type share a
						// list.
						MapOfMemberCpForCS theMethodsMapInfo = new MapOfMemberCpForCS(MemberKindCpForCS.Methods, typeName, typeName, false, lstMethods[j].IsStatic, typeName, namespaceOfType, arity, false, false, "", "", constructorParameters, minNumOfParamsRequired, null, false, convertCS2CPPinSeparateFiles, false, false);
						// As with methods, generic information comes from the constructors
						// recorded so far, before this one is appended.
						theMethodsMapInfo.addGenericMethodInformationFromMethodParameters(listOfConstructors);
						listOfConstructors.Add(theMethodsMapInfo);
						List<MapOfMemberCpForCS> list;
						if (constructor_map_info_for_parameter_names.TryGetValue(typeName, out list))
						{
							list.Add(theMethodsMapInfo);
						}
						else
						{
							constructor_map_info_for_parameter_names.Add(typeName, new List<MapOfMemberCpForCS>{theMethodsMapInfo});
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}
		// Property scan; enums skip it.
		if (!type.IsEnum)
		{
			List<string> accessibleFieldNames = InheritanceHierarchyMapCpForCS.getAllAccessibleFieldNames(type);
			foreach (PropertyDefinition prop in InheritanceHierarchyMapCpForCS.getPropertiesOfType(type))
			{
				// A property without parameters always passes. An indexer passes only when no
				// accessible field has the same name.
				if ((!accessibleFieldNames.Contains(prop.Name)) || (!prop.HasParameters))
				{
					// Keyword-named properties are dropped only in single-file mode; in
					// separate-file mode they are kept.
					if (convertCS2CPPinSeparateFiles || (!ReservedKeywordsCpForCS.isKeyword(prop.Name)))
					{
						bool hasGetter;
						bool hasSetter;
						// The returned accessor decides visibility and staticness, and the out
						// flags report which accessors exist. A property with no usable accessor
						// is skipped.
						MethodDefinition methodInfo = InheritanceHierarchyMapCpForCS.getMethodOfProperty(prop, out hasGetter, out hasSetter);
						if (methodInfo != null)
						{
							if (methodInfo.IsPublic || methodInfo.IsFamily || methodInfo.IsFamilyOrAssembly)
							{
								string correctName;
								if (CPPConverter.isCSharpKeywordButNotCppOrCliKeyword(prop.Name) || CPPConverter.isCsKeywordThatBeginsOrEndsCPPIdentifierWithUnderscore(prop.Name))
								{
									correctName = "@" + prop.Name;
								}
								else
								{
									correctName = prop.Name;
								}
								// Get the property's description...
								bool isStatic = methodInfo.IsStatic;
								bool isProtected = methodInfo.IsFamily;
								string propTypeFullyQualifiedName, propTypeNameExpression, argumentsOrParamsIfGenericSpecialization;
								InheritanceHierarchyMapCpForCS.getIdentifiersFromTypeReference(prop.PropertyType, out propTypeFullyQualifiedName, out propTypeNameExpression, out argumentsOrParamsIfGenericSpecialization);
								// The output handler stores the property type's generic-parameter
								// index within the declaring type, plus -1.
								OutputParameterHandlerForConvertCs propOutputParameterHandler = new OutputParameterHandlerForConvertCs(InheritanceHierarchyMapCpForCS.getIndexOfGenericParameter(prop.PropertyType, type), -1);
								MapOfMemberCpForCS thePropertysMapInfo = new MapOfMemberCpForCS(MemberKindCpForCS.Properties, correctName, propTypeFullyQualifiedName, isProtected, isStatic, typeName, namespaceOfType, arity, hasGetter, hasSetter, propTypeNameExpression, argumentsOrParamsIfGenericSpecialization, null, 0, propOutputParameterHandler, false, convertCS2CPPinSeparateFiles, methodInfo.IsAbstract, false);
								// Called for protected properties as well, before the
								// non-protected filtering below.
								handleSpecialCaseForParsingOfProperty(typeName, thePropertysMapInfo, methodInfo.IsAbstract);
								if (!isProtected)
								{
									handleSpecialCaseForNonProtectedMember(thePropertysMapInfo);
									if (isStatic)
									{
										item.handleSpecialCaseForParsingOfStaticClassMemberPropertiesToHeapStorageTable(correctName, argumentsOrParamsIfGenericSpecialization, (convertCS2CPPinSeparateFiles)?(OutputFileModeCpForCS.SeparateFiles):(OutputFileModeCpForCS.SingleFile));
									}
									// In separate-file mode the "System.String" namespace is kept
									// out of the lookup table, but its properties are still
									// counted below.
									if ((!convertCS2CPPinSeparateFiles) || (namespaceOfType != "System.String"))
									{
										List<MapOfMemberCpForCS> list;
										if (map_info_for_property_names.TryGetValue(correctName, out list))
										{
											list.Add(thePropertysMapInfo);
										}
										else
										{
											map_info_for_property_names.Add(correctName, new List<MapOfMemberCpForCS>{thePropertysMapInfo});
										}
									}
									// Non-protected properties are counted by their type. A public
									// int Length adds to the value-type table and a string Name to
									// the reference-type table.
									if (prop.PropertyType.IsValueType)
									{
										if (valueTypePropertyCountsByPropertyName.ContainsKey(correctName))
										{
											valueTypePropertyCountsByPropertyName[correctName]++;
										}
										else
										{
											valueTypePropertyCountsByPropertyName.Add(correctName, 1);
										}
									}
									else
									{
										if (referenceTypePropertyCountsByPropertyName.ContainsKey(correctName))
										{
											referenceTypePropertyCountsByPropertyName[correctName]++;
										}
										else
										{
											referenceTypePropertyCountsByPropertyName.Add(correctName, 1);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Field scan for every non-interface type, enums included, so public enum members are
		// recorded here as static fields.
		if (!type.IsInterface)
		{
			foreach (FieldDefinition field in InheritanceHierarchyMapCpForCS.getFieldsOfType(type))
			{
				// Special-name fields, such as an enum's value__ storage field, are skipped.
				if (!field.IsSpecialName)
				{
					if (field.IsPublic || field.IsFamily || field.IsFamilyOrAssembly)
					{
						if (convertCS2CPPinSeparateFiles || (!ReservedKeywordsCpForCS.isKeyword(field.Name)))
						{
							string correctName;
							if (CPPConverter.isCSharpKeywordButNotCppOrCliKeyword(field.Name) || CPPConverter.isCsKeywordThatBeginsOrEndsCPPIdentifierWithUnderscore(field.Name))
							{
								correctName = "@" + field.Name;
							}
							else
							{
								correctName = field.Name;
							}
							// Fields are counted into the property count tables before the
							// protected check, so protected fields also count.
							if (field.FieldType.IsValueType)
							{
								if (valueTypePropertyCountsByPropertyName.ContainsKey(correctName))
								{
									valueTypePropertyCountsByPropertyName[correctName]++;
								}
								else
								{
									valueTypePropertyCountsByPropertyName.Add(correctName, 1);
								}
							}
							else
							{
								if (referenceTypePropertyCountsByPropertyName.ContainsKey(correctName))
								{
									referenceTypePropertyCountsByPropertyName[correctName]++;
								}
								else
								{
									referenceTypePropertyCountsByPropertyName.Add(correctName, 1);
								}
							}
							// Get the field's description...
							string fieldTypeFullyQualifiedName, fieldTypeNameExpression, argumentsOrParamsIfGenericSpecialization;
							InheritanceHierarchyMapCpForCS.getIdentifiersFromTypeReference(field.FieldType, out fieldTypeFullyQualifiedName, out fieldTypeNameExpression, out argumentsOrParamsIfGenericSpecialization);
							bool isProtected = field.IsFamily;
							// As for properties, the handler stores the field type's
							// generic-parameter index within the declaring type, plus -1.
							OutputParameterHandlerForConvertCs fieldOutputParameterHandler = new OutputParameterHandlerForConvertCs(InheritanceHierarchyMapCpForCS.getIndexOfGenericParameter(field.FieldType, type), -1);
							MapOfMemberCpForCS theFieldsMapInfo = new MapOfMemberCpForCS(MemberKindCpForCS.Fields, correctName, fieldTypeFullyQualifiedName, isProtected, field.IsStatic, typeName, namespaceOfType, arity, false, false, fieldTypeNameExpression, argumentsOrParamsIfGenericSpecialization, null, 0, fieldOutputParameterHandler, false, convertCS2CPPinSeparateFiles, false, false);
							// Called for every field that passes the filters, protected or not.
							handleSpecialCaseForParsingOfField(typeName, theFieldsMapInfo);
							if (!isProtected)
							{
								handleSpecialCaseForNonProtectedMember(theFieldsMapInfo);
								if (theFieldsMapInfo.isStatic)
								{
									item.handleSpecialCaseForParsingOfStaticClassMemberFieldsToHeapStorageTable(correctName, argumentsOrParamsIfGenericSpecialization, (convertCS2CPPinSeparateFiles)?(OutputFileModeCpForCS.SeparateFiles):(OutputFileModeCpForCS.SingleFile));
								}
								// The same "System.String" exclusion as for properties applies to
								// the field lookup table.
								if ((!convertCS2CPPinSeparateFiles) || (namespaceOfType != "System.String"))
								{
									List<MapOfMemberCpForCS> list;
									if (map_info_for_field_names.TryGetValue(correctName, out list))
									{
										list.Add(theFieldsMapInfo);
									}
									else
									{
										map_info_for_field_names.Add(correctName, new List<MapOfMemberCpForCS>{theFieldsMapInfo});
									}
								}
							}
						}
					}
				}
			}
		}
		// Interface shapes are recorded only for interfaces being converted, not for library
		// interfaces.
		if (type.IsInterface)
		{
			if (!convertingLibraryType)
			{
				List<ParentTypeCpForCS> parentTypes = new List<ParentTypeCpForCS>();
				// Each implemented interface becomes a parent entry built from its kind
				// identifier, the generic arguments parsed from its name, and a parsed
				// generic-parameter index.
				foreach (InterfaceImplementation implementation in InheritanceHierarchyMapCpForCS.getInterfacesOfType(type))
				{
					string args, paramKind, paramName, argumentOrParamsIfGenericSpecialization;
					InheritanceHierarchyMapCpForCS.getIdentifiersFromTypeReference(implementation.InterfaceType, out paramKind, out paramName, out argumentOrParamsIfGenericSpecialization);
					// An empty name yields no generic arguments.
					if (paramName.Length > 0)
					{
						args = GenericArgumentParserCpForCS.getOutputParametersForGenericArguments(paramName);
					}
					else
					{
						args = "";
					}
					string paramTypeName;
					// Generic parent interfaces have their kind specialized; others use it
					// unchanged.
					if (implementation.InterfaceType.HasGenericParameters)
					{
						paramTypeName = InheritanceHierarchyMapCpForCS.specializeGenericType(paramKind);
					}
					else
					{
						paramTypeName = paramKind;
					}
					int indexOfGenericArg = GenericArgumentParserCpForCS.getParsedIndexOfGenericParameter(paramName);
					parentTypes.Add(new ParentTypeCpForCS(paramTypeName, args, indexOfGenericArg));
				}
				InheritanceHierarchyCpForCS inheritanceData = new InheritanceHierarchyCpForCS(namespaceOfType, parentTypes, arity);
				// Only events declared on the interface itself are listed, under the same accessor
				// rule as in the first override.
				foreach (EventDefinition evt in type.Events)
				{
					if ((evt.AddMethod == null) || evt.AddMethod.IsPublic || evt.AddMethod.IsFamily || evt.AddMethod.IsFamilyOrAssembly)
					{
						inheritanceData.addEvent(evt.Name);
					}
				}
				// Methods declared on the interface itself, excluding special names, are recorded
				// with their parameter count, formatted parameters and a return type name.
				foreach (MethodDefinition method in type.Methods)
				{
					if (method.IsPublic || method.IsFamily || method.IsFamilyOrAssembly)
					{
						if (!method.IsSpecialName)
						{
							string correctMethodName;
							if (CPPConverter.isCSharpKeywordButNotCppOrCliKeyword(method.Name) || CPPConverter.isCsKeywordThatBeginsOrEndsCPPIdentifierWithUnderscore(method.Name))
							{
								correctMethodName = "@" + method.Name;
							}
							else
							{
								correctMethodName = method.Name;
							}
							int numOfParams;
							List<string> methodParameters = null;
							Collection<ParameterDefinition> paramsDefinitions = method.Parameters;
							// methodParameters is created lazily, so it stays null both when
							// Parameters is null and when the method has no parameters.
							if (paramsDefinitions == null)
							{
								numOfParams = 0;
							}
							else
							{
								Collection<GenericParameter> methodGenericParams = method.GenericParameters;
								numOfParams = paramsDefinitions.Count;
								for (int i = 0; i < paramsDefinitions.Count; i++)
								{
									string paramKind, paramName, argumentOrParamsIfGenericSpecialization;
									InheritanceHierarchyMapCpForCS.getIdentifiersFromTypeReference(paramsDefinitions[i].ParameterType, out paramKind, out paramName, out argumentOrParamsIfGenericSpecialization);
									bool isByReferenceParameter;
									int indexFromContainingClass, indexFromContainingMethod, indexWithinHashInParamName, indexWithinHashInKind;
									// For a by-reference generic parameter only the first
									// non-negative index is used, in this order: containing-class
									// index, containing-method index, hash index in the name
									// (stored in the type slot), then hash index in the kind
									// (stored in the method slot).
									isByReferenceParameter = InheritanceHierarchyMapCpForCS.isGenericByReferenceParameter(paramsDefinitions[i], paramKind, paramName, argumentOrParamsIfGenericSpecialization, methodGenericParams, containingType_genericParams, out indexFromContainingClass, out indexFromContainingMethod, out indexWithinHashInParamName, out indexWithinHashInKind);
									int indexOfContainingTypeGenericArgInParamName = -1;
									int indexOfContainingMethodGenericArgInParamName = -1;
									if (isByReferenceParameter)
									{
										if (indexFromContainingClass > -1)
										{
											indexOfContainingTypeGenericArgInParamName = indexFromContainingClass;
										}
										else if (indexFromContainingMethod > -1)
										{
											indexOfContainingMethodGenericArgInParamName = indexFromContainingMethod;
										}
										else if (indexWithinHashInParamName > -1)
										{
											indexOfContainingTypeGenericArgInParamName = indexWithinHashInParamName;
										}
										else if (indexWithinHashInKind > -1)
										{
											indexOfContainingMethodGenericArgInParamName = indexWithinHashInKind;
										}
									}
									if (methodParameters == null)
									{
										methodParameters = new List<string>();
									}
									methodParameters.Add(MethodParameterFormatterCpForCS.getMethodParameter(paramKind, paramName, argumentOrParamsIfGenericSpecialization, isByReferenceParameter, indexOfContainingTypeGenericArgInParamName, indexOfContainingMethodGenericArgInParamName));
								}
							}
							string returnTypeName;
							// A return type that is a generic parameter of the interface becomes
							// "T" plus its index, so index 1 gives "T1". If the index is -1, the
							// raw name is kept.
							if (method.ReturnType.IsGenericParameter)
							{
								int indexOfGenericParameter = InheritanceHierarchyMapCpForCS.getIndexOfGenericParameter(method.ReturnType, type);
								if (indexOfGenericParameter > -1)
								{
									returnTypeName = "T" + indexOfGenericParameter.ToString();
								}
								else
								{
									returnTypeName = method.ReturnType.Name;
								}
							}
							else
							{
								returnTypeName = method.ReturnType.Name;
								// A generic arity suffix is cut back to a bare tick: "List`1" has
								// its tick at 4, which is not the last character, so it becomes
								// "List`". A name already ending in a tick is left as is.
								int indexOfTick = returnTypeName.IndexOf('`');
								if ((indexOfTick > -1) && (indexOfTick != returnTypeName.Length - 1))
								{
									returnTypeName = returnTypeName.Substring(0, (indexOfTick) - (0)).Trim() + "`";
								}
							}
							inheritanceData.AddMethod(correctMethodName, numOfParams, methodParameters, returnTypeName);
						}
					}
				}
				// Properties are recorded as methods with zero parameters and a null parameter
				// list, using the unprefixed property name.
				foreach (PropertyDefinition prop in type.Properties)
				{
					bool hasGetter, hasSetter;
					MethodDefinition methodInfo = InheritanceHierarchyMapCpForCS.getMethodOfProperty(prop, out hasGetter, out hasSetter);
					if (methodInfo != null)
					{
						if (methodInfo.IsPublic || methodInfo.IsFamily || methodInfo.IsFamilyOrAssembly)
						{
							string returnTypeName;
							if (prop.PropertyType.IsGenericParameter)
							{
								int indexOfGenericParameter = InheritanceHierarchyMapCpForCS.getIndexOfGenericParameter(prop.PropertyType, type);
								if (indexOfGenericParameter > -1)
								{
									returnTypeName = "T" + indexOfGenericParameter.ToString();
								}
								else
								{
									returnTypeName = prop.PropertyType.Name;
								}
							}
							else
							{
								returnTypeName = prop.PropertyType.Name;
								int indexOfTick = returnTypeName.IndexOf('`');
								if ((indexOfTick > -1) && (indexOfTick != returnTypeName.Length - 1))
								{
									returnTypeName = returnTypeName.Substring(0, (indexOfTick) - (0)).Trim() + "`";
								}
							}
							inheritanceData.AddMethod(prop.Name, 0, null, returnTypeName);
						}
					}
				}
				// Interfaces sharing a short name accumulate in one list under that name.
				if (!myTypesByName.ContainsKey(typeName))
				{
					myTypesByName.Add(typeName, new List<InheritanceHierarchyCpForCS>());
				}
				myTypesByName[typeName].Add(inheritanceData);
			}
		}
	}

	// This method is for internal use.
	public bool processConstructorCall(ref string cppOrCliRef, List<string> actualParamTypes, int numOfParamValues, CS2CPPConverterCpForCS.OutputTemp outputTemp, string typeName, string namespaceOfContext, int indexOfTypeName)
	{
		// Candidates are tried in the order the constructor scan added them, and the first that
		// applies wins. False means the type name has no recorded constructors or none matched.
		List<MapOfMemberCpForCS> listOfMapsInfo;
		if (constructor_map_info_for_parameter_names.TryGetValue(typeName, out listOfMapsInfo))
		{
			foreach (MapOfMemberCpForCS mapInfo in listOfMapsInfo)
			{
				// The position after the type name is recomputed for each candidate from the
				// current cppOrCliRef, which candidates receive by ref.
				int indexAfterTypeName = StandardLibrarySwapperCpForCS.getIndexAfterIdentifier(cppOrCliRef, typeName, indexOfTypeName);
				if (mapInfo.cxxConstructorParseAppliesToCall(ref cppOrCliRef, indexAfterTypeName, namespaceOfContext, indexOfTypeName, outputTemp.expression, actualParamTypes, numOfParamValues, outputTemp.arguments.Count, outputTemp))
				{
					return true;
				}
			}
		}
		return false;
	}

	// This method is for internal use.
	public bool processMethodCallWithParameters(ref string cppOrCliRef, bool isCPP, string namespaceOfContext, string methodName, int indexOfMethodName, CS2CPPConverterCpForCS.OutputTemp outputTemp, List<string> actualParamTypes, int numOfParamValues)
	{
		// Only methods with parameters are in this table, and the name must be in its "@"-prefixed
		// form where that applies. Candidates are tried in scan order and the first to accept
		// stops the search.
		List<MapOfMemberCpForCS> listOfMapsInfo;
		if (method_map_info_for_parameter_names.TryGetValue(methodName, out listOfMapsInfo))
		{
			foreach (MapOfMemberCpForCS mapInfo in listOfMapsInfo)
			{
				if (mapInfo.cxxMethodParseAppliesToCall(ref cppOrCliRef, indexOfMethodName, namespaceOfContext, isCPP, outputTemp.expression, actualParamTypes, numOfParamValues, convertCS2CPPinSeparateFiles, outputTemp.arguments.Count, outputTemp))
				{
					return true;
				}
			}
		}
		return false;
	}

	// This method is for internal use.
	public bool processNonVoidMethodReference(ref string cppOrCliRef, bool isCPP, string namespaceOfContext, StringBuilder output, List<string> actualParamTypes, int indexOfIdentifier, ref int currentIndex, string identifierName, ref int indexAfterIdentifier, CS2CPPConverterCpForCS.OutputTemp outputTemp)
	{
		// Looks up non-void methods, ToString included. Each candidate may update the text, the
		// output and both indices by ref, and the first to succeed ends the search.
		List<MapOfMemberCpForCS> listOfMapsInfo;
		if (map_info_for_non_void_method_names.TryGetValue(identifierName, out listOfMapsInfo))
		{
			foreach (MapOfMemberCpForCS mapInfo in listOfMapsInfo)
			{
				if (mapInfo.processNonVoidMethodReference(ref cppOrCliRef, isCPP, convertCS2CPPinSeparateFiles, namespaceOfContext, output, actualParamTypes, indexOfIdentifier, ref currentIndex, ref indexAfterIdentifier, outputTemp))
				{
					return true;
				}
			}
		}
		return false;
	}

	// This method is for internal use.
	public bool processFieldReference(ref string cppOrCliRef, bool isCPP, string namespaceOfContext, StringBuilder output, List<string> actualParamTypes, int indexOfIdentifier, ref int currentIndex, string identifierName, ref int indexAfterIdentifier, CS2CPPConverterCpForCS.OutputTemp outputTemp)
	{
		// Field lookup in scan order; false when the name is unknown or no recorded field accepts
		// the reference.
		List<MapOfMemberCpForCS> listOfMapsInfo;
		if (map_info_for_field_names.TryGetValue(identifierName, out listOfMapsInfo))
		{
			foreach (MapOfMemberCpForCS mapInfo in listOfMapsInfo)
			{
				if (mapInfo.processFieldReference(ref cppOrCliRef, isCPP, convertCS2CPPinSeparateFiles, namespaceOfContext, output, actualParamTypes, indexOfIdentifier, ref currentIndex, ref indexAfterIdentifier, outputTemp))
				{
					return true;
				}
			}
		}
		return false;
	}

	// This method is for internal use.
	public bool processPropertyReference(ref string cppOrCliRef, bool isCPP, string namespaceOfContext, StringBuilder output, List<string> actualParamTypes, int indexOfIdentifier, ref int currentIndex, string identifierName, ref int indexAfterIdentifier, CS2CPPConverterCpForCS.OutputTemp outputTemp)
	{
		// Property lookup in scan order; properties filtered out for "System.String" in
		// separate-file mode are never found here.
		List<MapOfMemberCpForCS> listOfMapsInfo;
		if (map_info_for_property_names.TryGetValue(identifierName, out listOfMapsInfo))
		{
			foreach (MapOfMemberCpForCS mapInfo in listOfMapsInfo)
			{
				if (mapInfo.processPropertyReference(ref cppOrCliRef, isCPP, convertCS2CPPinSeparateFiles, namespaceOfContext, output, actualParamTypes, indexOfIdentifier, ref currentIndex, ref indexAfterIdentifier, outputTemp))
				{
					return true;
				}
			}
		}
		return false;
	}
}
