/*
 * Holds the lookup tables built from one referenced .NET assembly: types grouped by namespace and
 * by a name-plus-generic-count key, indexers, extension methods and properties, and member
 * mappings. A library is built either from an assembly name, which Load resolves later, or from a
 * file path that the constructor loads at once through Mono.Cecil. Derived classes fill the tables
 * through AddType, AddIndexers, AddExtensionMethod, AddExtensionProperty and AddMemberMapping, and
 * callers then query them by name and generic count. Most lookups go through NameMatching, so a
 * query need not equal the stored text, while FindTypeExact requires an exact key.
 */
using System.Collections.Generic;

namespace LorriVik {
	internal abstract class LibraryBase {
		
		/// <summary>
		/// Every added type is appended to its namespace's list, duplicates included; FindType
		/// searches these lists.
		/// </summary>
		private readonly Dictionary<string, List<LibraryType>> typesByNamespace = new Dictionary<string, List<LibraryType>>();
		/// <summary>
		/// The key is the type name followed by the generic count, so "List" with one parameter is
		/// stored as "List1"; only the first type added under a key is kept.
		/// </summary>
		private readonly Dictionary<string, LibraryType> typesByKey = new Dictionary<string, LibraryType>();
		
		/// <summary>
		/// Per extended type, the names of the extension methods added for it; a name can appear
		/// more than once in one list.
		/// </summary>
		private readonly Dictionary<string, List<string>> extensionMethodsByType = new Dictionary<string, List<string>>();
		/// <summary>
		/// All extension method names regardless of type, for the quick IsExtensionMethod check.
		/// </summary>
		private readonly HashSet<string> extensionMethodNames = new HashSet<string>();
		
		private readonly Dictionary<string, List<string>> extensionPropertiesByType = new Dictionary<string, List<string>>();
		private readonly HashSet<string> extensionPropertyNames = new HashSet<string>();

		/// <summary>
		/// Indexer entries grouped by namespace, each entry holding one type name and generic
		/// parameter count.
		/// </summary>
		private readonly Dictionary<string, List<IndexerTypeEntry>> indexerTypesByNamespace = new Dictionary<string, List<IndexerTypeEntry>>();
		
		/// <summary>
		/// Maps namespace to member name to mapping; it is protected so derived classes can read it
		/// directly.
		/// </summary>
		protected readonly Dictionary<string, Dictionary<string, MemberMapping>> memberMappingsByNamespace = new Dictionary<string, Dictionary<string, MemberMapping>>();
		
		/// <summary>
		/// Set only by Load, and only for libraries created by assembly name.
		/// </summary>
		private bool isLoaded;

		public abstract bool TryMapMethod(string memberName, string typeName, ref string first, ref string second, ref string third, string context, out bool handled);
		public abstract bool IsMemberSupported(string memberName, string typeName, string context, int argumentCount);
		public abstract bool TryMapMember(string memberName, string typeName, ref string first, ref string second, ref string third, string context, out string resultStart, out string resultMiddle, out string resultEnd, bool option = false);

		/// <summary>
		/// Not set in this class; derived classes raise it, and IsPrepared reports it.
		/// </summary>
		protected bool isPrepared;
		
		public readonly bool LoadsByName;
        public readonly string AssemblyName;
		public readonly bool MapToCSharpNamespaces;
        public bool ResolvedByName { get; private set; }
        public Mono.Cecil.AssemblyDefinition Assembly { get; private set; }

        /// <summary>
        /// Records only the name; the assembly itself is resolved when Load is called.
        /// </summary>
        protected LibraryBase(string assemblyName) {
			LoadsByName = true;
			AssemblyName = assemblyName;
		}
		
		/// <summary>
		/// Loads the file at once; when loading yields null, loaded is false and AssemblyName and
		/// MapToCSharpNamespaces keep their defaults.
		/// </summary>
		protected LibraryBase(string path, bool mapToCSharpNamespaces, out bool loaded) {
			LoadsByName = false;
			Assembly = DotNetReflection.LoadAssemblyFromFile(path);
			if (Assembly != null) {
				AssemblyName = Assembly.Name.Name;
				MapToCSharpNamespaces = mapToCSharpNamespaces;
				loaded = true;
			} else {
				loaded = false;
			}
		}
		
		/// <summary>
		/// Resolves a name-based library and marks it loaded; for a library built from a path it
		/// does nothing, so IsLoaded stays false even though Assembly is already set.
		/// </summary>
		public void Load() {
			
			if (LoadsByName) {
				Assembly = DotNetReflection.LoadAssemblyByName(AssemblyName, out var resolvedByName);
				ResolvedByName = resolvedByName;
				isLoaded = true;
			}
		}
		
		public bool IsLoaded => isLoaded;

        public bool IsLoadedByName => LoadsByName;

        public bool IsPrepared => isPrepared;

        public string Name => AssemblyName;

        /// <summary>
        /// Uses the exact key lookup, so the name must equal the stored text and the count must
        /// equal the registered one.
        /// </summary>
        public bool TryGetGenericParameterNames(string typeName, int genericCount, out List<string> names) {
			
			LibraryType type = FindTypeExact(typeName, genericCount);
			if (type != null) {
				names = type.GenericParameterNames;
				return true;
			} else {
				names = null;
				return false;
			}
		}
		
		public bool TryGetGenericConstraints(string typeName, int genericCount, out List<GenericConstraint> constraints) {
			
			LibraryType type = FindTypeExact(typeName, genericCount);
			if (type != null) {
				constraints = type.GenericConstraints;
				return true;
			} else {
				constraints = null;
				return false;
			}
		}
		
		/// <summary>
		/// The first mapping for a member name within a namespace wins; later mappings with the
		/// same name are dropped without notice.
		/// </summary>
		public void AddMemberMapping(string namespaceName, MemberMapping mapping) {
			
			if (!memberMappingsByNamespace.ContainsKey(namespaceName)) {
				memberMappingsByNamespace.Add(namespaceName, new Dictionary<string, MemberMapping>());
			}
			if (!memberMappingsByNamespace[namespaceName].ContainsKey(mapping.MemberName)) {
				memberMappingsByNamespace[namespaceName].Add(mapping.MemberName, mapping);
			}
		}

		/// <summary>
		/// Classifies the type, records its interfaces and base type with their generic counts, and
		/// registers it in both type tables.
		/// </summary>
		protected void AddType(Mono.Cecil.TypeDefinition typeDefinition, string typeName, string namespaceName, int genericCount, Mono.Cecil.TypeReference baseType, List<Mono.Cecil.InterfaceImplementation> interfaces) {
			
			if (!typesByNamespace.ContainsKey(namespaceName)) {
				typesByNamespace.Add(namespaceName, new List<LibraryType>());
			}
			
			TypeKind kind = default;
			// Enum is tested before value type because enums are value types too; primitive
			// structs get TypeKind.None.
			if (typeDefinition.IsEnum) {
				kind = TypeKind.EnumType;
			} else if (typeDefinition.IsValueType) {
				if (typeDefinition.IsPrimitive) {
					kind = TypeKind.None;
				} else {
					kind = TypeKind.DotNetStructType;
				}
			} else if (typeDefinition.IsInterface) {
				kind = TypeKind.InterfaceType;
			} else if (DotNetReflection.IsDelegate(typeDefinition, namespaceName)) {
				kind = TypeKind.DelegateType;
			} else if (typeDefinition.IsClass) {
				kind = TypeKind.ClassType;
			} else {
				kind = TypeKind.None;
			}
			LibraryType type = new LibraryType(typeName, genericCount, kind);
			typesByNamespace[namespaceName].Add(type);
			
			if (interfaces != null && interfaces.Count > 0) {
				foreach (var interfaceImplementation in interfaces) {
					int interfaceGenericCount;
					// A closed generic such as IList<int> counts its arguments, an open definition
					// counts its parameters, and anything else counts 0.
					if (interfaceImplementation.InterfaceType.IsGenericInstance) {
						interfaceGenericCount = ((Mono.Cecil.GenericInstanceType) interfaceImplementation.InterfaceType).GenericArguments.Count;
					} else if (interfaceImplementation.InterfaceType.HasGenericParameters) {
						interfaceGenericCount = interfaceImplementation.InterfaceType.GenericParameters.Count;
					} else {
						interfaceGenericCount = 0;
					}
					// Only the simple name is kept; the interface's namespace is discarded.
					DotNetReflection.GetNamespaceAndName(interfaceImplementation.InterfaceType, out _, out string interfaceName);
					type.AddInterface(interfaceName, interfaceGenericCount);
				}
			}
			if (baseType != null) {
				int baseGenericCount;
				if (baseType.IsGenericInstance) {
					baseGenericCount = ((Mono.Cecil.GenericInstanceType) baseType).GenericArguments.Count;
				} else if (baseType.HasGenericParameters) {
					baseGenericCount = baseType.GenericParameters.Count;
				} else {
					baseGenericCount = 0;
				}
				DotNetReflection.GetNamespaceAndName(baseType, out _, out string baseTypeName);
				type.SetBaseType(baseTypeName, baseGenericCount);
			}
			
			// For example, typeName "Dictionary" with genericCount 2 gives the key "Dictionary2".
			string key = typeName + genericCount.ToString();
			if (!typesByKey.ContainsKey(key)) {
				typesByKey.Add(key, type);
			}
		}

		/// <summary>
		/// Returns null when the namespace-based search finds no type.
		/// </summary>
		public HashSet<BaseTypeInfo> GetBaseTypes(string typeName, int genericCount) {
			
			LibraryType type = FindType(typeName, genericCount);
			if (type != null) {
				return type.BaseTypes;
			} else {
				return default;
			}
		}
		
		public LibraryType FindTypeExact(string typeName, int genericCount) {
			
			if (typesByKey.TryGetValue(typeName + genericCount.ToString(), out var type)) {
				return type;
			} else {
				return null;
			}
		}
		
		/// <summary>
		/// Narrows the search to the namespace list named by TextUtility.GetQualifier of typeName,
		/// then lets NameMatching.FindByName pick the match; an unknown namespace gives null.
		/// </summary>
		private LibraryType FindType(string typeName, int genericCount) {
			
			string namespaceName = TextUtility.GetQualifier(typeName);

			if (typesByNamespace.TryGetValue(namespaceName, out var types)) {
				return NameMatching.FindByName(typeName, genericCount, types);
			} else {
				return null;
			}
		}
		
		public LibraryType LookupType(string typeName, int genericCount) {
			
			return FindType(typeName, genericCount);
		}
		
		/// <summary>
		/// Returns the stored name of the match, which can differ from the query text, or an empty
		/// string when nothing is found.
		/// </summary>
		public string GetTypeName(string typeName, int genericCount) {
			
			LibraryType type = FindType(typeName, genericCount);
			if (type != null) {
				return type.Name;
			} else {
				return "";
			}
		}
		
		public bool HasType(string typeName, int genericCount) {
			
			return FindType(typeName, genericCount) != null;
		}
		
		public bool HasType(string typeName, int genericCount, out string foundName) {
			
			LibraryType type = FindType(typeName, genericCount);
			if (type != null) {
				foundName = type.Name;
				return true;
			} else {
				foundName = "";
				return false;
			}
		}
		
		/// <summary>
		/// Checks only the BaseTypes set of the type found; the result is false when the type is
		/// missing or has no set.
		/// </summary>
		public bool InheritsFrom(string typeName, int genericCount, string baseTypeName) {

			LibraryType type = FindType(typeName, genericCount);
			if (type != null) {
				if (type.BaseTypes != null) {
					foreach (BaseTypeInfo st in type.BaseTypes) {
						if (NameMatching.NamesMatch(baseTypeName, st.Name)) {
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// When mapping to C# namespaces is on and an equivalent exists, indexers are filed under
		/// the C# namespace and type name instead.
		/// </summary>
		public void AddIndexers(Mono.Cecil.TypeDefinition typeDefinition, string namespaceName, string typeName) {
			if (MapToCSharpNamespaces) {
				if (DotNetReflection.TryGetCSharpEquivalent(typeDefinition, namespaceName, typeName, out string cSharpNamespaceEquivalent, out string equivalentTypeName)) {
					namespaceName = cSharpNamespaceEquivalent;
					typeName = equivalentTypeName;
				}
			}

			AddIndexerProperties(typeDefinition, namespaceName, typeName);

			// For an interface, indexers declared on its inherited interfaces are also filed under
			// this interface's own name.
			if (typeDefinition.IsInterface) {
				foreach (Mono.Cecil.InterfaceImplementation interfaceImpl in DotNetReflection.GetInterfaces(typeDefinition)) {
					// Resolve can fail when an assembly is not available; such interfaces are
					// skipped and the loop goes on.
					try {
						Mono.Cecil.TypeDefinition st = interfaceImpl.InterfaceType.Resolve();
						if (st != null) {
							AddIndexerProperties(st, namespaceName, typeName);
						}
					} catch {
					}
				}
			}
		}

		/// <summary>
		/// Registers each instance indexer whose accessor is public, protected or protected
		/// internal, and creates the type's entry on first use.
		/// </summary>
		void AddIndexerProperties(Mono.Cecil.TypeDefinition typeDefinition, string namespaceName, string typeName) {
			
			List<string> propertyNames = DotNetReflection.GetIndexerNames(typeDefinition);
			if (propertyNames.Count > 0) {
				var properties = DotNetReflection.GetProperties(typeDefinition);
				foreach (Mono.Cecil.PropertyDefinition property in properties) {
					// HasParameters separates indexers from ordinary properties and guarantees at
					// least one parameter for the Parameters[Count - 1] read below.
					if (property.HasParameters && propertyNames.Contains(property.Name)) {
						Mono.Cecil.MethodDefinition method = DotNetReflection.GetAccessor(property, out _, out bool hasSetter);
						if (method != null && (method.IsPublic || method.IsFamily || method.IsFamilyOrAssembly) && !method.IsStatic) {
							int genericParameterListLength;
							// A generic instance is filed with count 0; only an open definition
							// uses its parameter count.
							if (typeDefinition.IsGenericInstance) {
								genericParameterListLength = 0;
							} else if (typeDefinition.HasGenericParameters) {
								genericParameterListLength = typeDefinition.GenericParameters.Count;
							} else {
								genericParameterListLength = 0;
							}
							int parameterListLength = property.Parameters.Count;
							DotNetReflection.GetTypeNameParts(property.PropertyType, out string cSharpPropertyType, out string startOfGenericPortion, out string endOfGenericPortion);
							string propertyTypeGenerics;
							// App.ConvertGenericTypes decides whether the generic argument portion
							// of the property type is converted or appended as read.
							if (App.ConvertGenericTypes) {
								propertyTypeGenerics = cSharpPropertyType + TypeNameConverter.ConvertGenericArgumentsStart(startOfGenericPortion) + TextUtility.ConvertGenericArgumentsEnd(endOfGenericPortion);
							} else {
								propertyTypeGenerics = cSharpPropertyType + startOfGenericPortion + endOfGenericPortion;
							}

							IndexerTypeEntry interfaceMemberList = null;
							// Looks in the namespace for an existing entry with the same name and
							// generic count, and creates the namespace list if it is absent.
							if (indexerTypesByNamespace.TryGetValue(namespaceName, out var typeList)) {
								foreach (IndexerTypeEntry _l in typeList) {
									if ((_l.GenericParameterCount == genericParameterListLength) && (_l.Name == typeName)) {
										interfaceMemberList = _l;
										break;
									}
								}
							} else {
								typeList = new List<IndexerTypeEntry>();
								indexerTypesByNamespace.Add(namespaceName, typeList);
							}
							if (interfaceMemberList == null) {
								interfaceMemberList = new IndexerTypeEntry(typeName, genericParameterListLength);
								typeList.Add(interfaceMemberList);
							}
							// Only the last index parameter is tested for being ref-like.
							bool isRefLike = DotNetReflection.IsRefLike(property.Parameters[property.Parameters.Count - 1]);
							var typeCategory = DotNetReflection.GetTypeCategory(property.PropertyType, typeDefinition);
							interfaceMemberList.AddIndexer(new IndexerInfo(property.Name, parameterListLength, parameterListLength, propertyTypeGenerics, typeCategory, isRefLike, false));
						}
					}
				}
			}
		}

		/// <summary>
		/// Unlike FindType, the caller supplies the namespace, and the type name is matched inside
		/// it.
		/// </summary>
		public bool HasIndexers(string typeName, string namespaceName, int genericCount) {
			return indexerTypesByNamespace.TryGetValue(namespaceName, out var list) && NameMatching.FindByName(typeName, genericCount, list) != null;
		}

		public List<IndexerInfo> GetIndexers(string typeName, string namespaceName, int genericCount) {
			if (indexerTypesByNamespace.TryGetValue(namespaceName, out var list)) {
				var entry = NameMatching.FindByName(typeName, genericCount, list);
				if (entry != null) {
					return entry.Indexers;
				}
			}
			return null;
		}

		/// <summary>
		/// QualifiedNames.GetLeftPart with -1 supplies the namespace, and the full qualified name
		/// is then passed to FindByName.
		/// </summary>
		public List<IndexerInfo> GetIndexersByQualifiedName(string qualifiedTypeName, int genericCount) {
			var namespaceName = QualifiedNames.GetLeftPart(qualifiedTypeName, -1);
			if (indexerTypesByNamespace.TryGetValue(namespaceName, out var list)) {
				var entry = NameMatching.FindByName(qualifiedTypeName, genericCount, list);
				if (entry != null) {
					return entry.Indexers;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds the name to the per-type list without checking for duplicates, and also to the
		/// global name set.
		/// </summary>
		public void AddExtensionMethod(string methodName, string typeName) {
			if (extensionMethodsByType.TryGetValue(typeName, out var names)) {
				names.Add(methodName);
			} else {
				extensionMethodsByType.Add(typeName, new List<string> { methodName });
			}
			extensionMethodNames.Add(methodName);
		}

		/// <summary>
		/// Searches only the list stored under the exact typeName key and returns the first entry
		/// that equals methodName or matches it by NamesMatch; otherwise foundName is an empty
		/// string.
		/// </summary>
		public bool TryFindExtensionMethod(string methodName, string typeName, out string foundName) {
			
			if (extensionMethodsByType.TryGetValue(typeName, out var opForms)) {
				foreach (string op in opForms) {
					if (methodName == op || NameMatching.NamesMatch(methodName, op)) {
						foundName = op;
						return true;
					}
				}
			}
			
			foundName = "";
			return false;
		}
		
		public bool IsExtensionMethod(string methodName) {
			return extensionMethodNames.Contains(methodName);
		}
		
		/// <summary>
		/// Same bookkeeping as AddExtensionMethod, applied to properties.
		/// </summary>
		public void AddExtensionProperty(string propertyName, string typeName) {
			if (extensionPropertiesByType.TryGetValue(typeName, out var names)) {
				names.Add(propertyName);
			} else {
				extensionPropertiesByType.Add(typeName, new List<string> { propertyName });
			}
			extensionPropertyNames.Add(propertyName);
		}

		public bool TryFindExtensionProperty(string propertyName, string typeName, out string foundName) {
			
			if (extensionPropertiesByType.TryGetValue(typeName, out var opForms)) {
				foreach (string op in opForms) {
					if (propertyName == op || NameMatching.NamesMatch(propertyName, op)) {
						foundName = op;
						return true;
					}
				}
			}
			
			foundName = "";
			return false;
		}
		
		public bool IsExtensionProperty(string propertyName) {
			return extensionPropertyNames.Contains(propertyName);
		}
		
		/// <summary>
		/// Finds the mapping by namespace and member name, then keeps it only if its owner type
		/// matches typeName; the result joins ReplacementStart and ReplacementEnd, or is empty.
		/// </summary>
		public string GetMemberMapping(string typeName, string memberName) {
			
			string namespaceName = TextUtility.GetQualifier(typeName);

			if (memberMappingsByNamespace.TryGetValue(namespaceName, out var nt) && nt.TryGetValue(memberName, out var mapping) && NameMatching.NamesMatch(typeName, mapping.OwnerTypeName)) {
				return mapping.ReplacementStart + mapping.ReplacementEnd;
			} else {
				return "";
			}
		}

		/// <summary>
		/// 122 is the code of 'z', so any first character above it, such as '{' or 'é', counts; an
		/// empty string gives false.
		/// </summary>
		public static bool StartsWithExtendedCharacter(string text) {
			if(text.Length > 0 && System.Convert.ToInt32(text[0]) > 122) {
				return true;
			}
			return false;
		}
	}
}
