/*
 * Rewrites one occurrence of a C++ variable inside a text string into C#, adjusting the
 * occurrence's start and end offsets as the text changes. The constructor classifies the declared
 * type once: fundamental, string, enum, array, STL container, map, tuple, exception, complex and
 * so on. It also builds child actions for what a subscript or iteration yields: the element of a
 * sized array, a C# array element, an indexer result or a container's element. The static Convert
 * method applies the current action. It then follows subscripts through NextAccess, switching to
 * the child action each time and converting again. The private static helpers perform the text
 * edits for declarations, string comparisons, indexed assignments and enum subscripts.
 */
using System;
using System.Collections.Generic;

namespace CPlusPlusToCsConverter
{

	/// <summary>
	/// DeclarationType, DeclarationGenericArguments, IsArray, ArrayRank, IsEnumType, IsCsArrayType
	/// and HasElementType are not declared here, so they come from VariableContRenameAction; the
	/// constructor fills them before anything reads them.
	/// </summary>
	internal sealed class RenameVariableAction : VariableContRenameAction
	{
		/// <summary>
		/// Built at the end of the constructor and run in Convert right after ConvertDeclaration,
		/// once for each access level the loop reaches.
		/// </summary>
		private readonly AccessExpressionConverter _accessExpressionConverter;
		private readonly bool _declarationIsArray;
		/// <summary>
		/// Set for every declaration that has an array size string. It makes ConvertDeclaration
		/// space out "]=", move the array specifier and finish the declaration.
		/// </summary>
		private readonly bool _declarationIsStaticallySizedStackArray;
		/// <summary>
		/// True when the size string contains a comma, e.g. "[3,4]"; Convert then skips
		/// ConvertArrayDeclaration for this action.
		/// </summary>
		private readonly bool _declarationArrayIsMultidimensional;
		/// <summary>
		/// On the non-array path, each occurrence goes to VariableReferenceConverter first, and a
		/// successful conversion there ends Convert.
		/// </summary>
		private readonly List<VariableReferenceData> _variableReferenceList;
		private readonly bool _isGenericWrapperType;
		private readonly bool _isNumericContainerType;
		/// <summary>
		/// Assigned only for generic wrappers and numeric containers: the C# keyword of the element
		/// type, later passed to ConvertTypedArray.
		/// </summary>
		private readonly string _arrayElementTypeAsCsKeyword;
		private readonly bool _isObject;
		private readonly bool _isSystemType;
		private readonly bool _isTuple;
		private readonly bool _isCharEnumerator;
		/// <summary>
		/// Element action for a char enumerator (type "char") or for a container with exactly one
		/// template argument; Convert recurses into it after the enumerator conversion.
		/// </summary>
		private readonly RenameVariableAction _containerElementAction;
		private readonly bool _declarationIsFundamental;
		private readonly bool _declarationIsLongOrUnsigned;
		private readonly bool _declarationIsString;
		private readonly bool _isComplex;
		/// <summary>
		/// True for non-pointer arrays, strings and non-enum types that KnownTypes.IsSimpleType
		/// rejects. When true, ConvertDeclaration ends with FinishDeclaration.
		/// </summary>
		private readonly bool _finishDeclaration;
		/// <summary>
		/// Contained types from the registry. A non-empty list sets HasElementType, and its first
		/// entry is the type used to build _indexerAction.
		/// </summary>
		private readonly List<ContainedTypeData> _conversionContainedClassesAndParents;
		/// <summary>
		/// These flags are not readonly because SetContainerFlags sets them from the declared type
		/// and again from every base class that SetFlagsForBase reaches.
		/// </summary>
		private bool _isVector;
		private bool _isLinkedList;
		private bool _isQueue;
		private bool _isStack;
		private bool _isMap;
		private bool _isSet;
		private bool _isException;
		/// <summary>
		/// Set only through GetDerivedClassType, for types that are not STL classes themselves;
		/// map-like kinds also set _isMapContainer.
		/// </summary>
		private bool _isContainer;
		private bool _isMapContainer;
		/// <summary>
		/// The three child actions that NextAccess can return: the element of a sized array, the
		/// element of a C# array type, and the result of an indexer.
		/// </summary>
		private RenameVariableAction _arrayObjectAction;
		private RenameVariableAction _csArrayElementAction;
		private RenameVariableAction _indexerAction;
		public readonly bool NeedsCopy;
		public readonly bool IsPointerOrReference;
		public readonly bool IsValueType;
		public readonly bool IsStruct;
		public readonly bool IsForwardArray;
		public readonly bool IsContainerOrEnumerator;
		public readonly EntityType DeclarationRuleType;
		public readonly bool IsNonPointerArray;
		/// <summary>
		/// Shared by every instance. While an indexer action is being built for a type whose
		/// contained type has the same name, it is true, so the nested constructor skips building
		/// an indexer of its own and the recursion stops.
		/// </summary>
		private static bool _resolvingContainedType;
		/// <summary>
		/// Constructor order matters. Array size and registry data come first, then the fundamental
		/// check, then the type flags, then the pointer override, and finally the child actions. An
		/// array size string makes the constructor build a sized-array twin and return before any
		/// element actions are built.
		/// </summary>
		public RenameVariableAction(string declarationType, bool declarationIsPointerOrReference, bool declarationIsArray, EntityType declarationRuleType, bool declarationIsNonPointerArray, string declarationGenericArguments, string declarationArraySize, SourceTokenRangeData startPosition, bool declarationIsForwardArray)
		{
			DeclarationType = declarationType;
			DeclarationGenericArguments = declarationGenericArguments;
			StartPosition = startPosition;
			// With no generic arguments, GenericArgumentCount keeps its default value.
			if (DeclarationGenericArguments.Length > 0)
			{
				GenericArgumentCount = TemplateArguments.Count(DeclarationGenericArguments);
			}

			// An empty size string leaves IsArray false. Otherwise ArrayRank comes from counting
			// the '[' groups in the size text.
			if (declarationArraySize.Length > 0)
			{
				IsArray = true;
				DeclarationArraySize = declarationArraySize;
				ArrayRank = StringHelper.CountBracketGroups(DeclarationArraySize, '[');
			}

			DeclarationTypeData typeData;
			bool success;
			// When the registry lookup succeeds, the type takes registry data and is never matched
			// against fundamental names, even when its name would match one.
			GetDeclarationTypeData(out typeData, out success);
			List<ClassAndParentData> baseClasses;
			if (success)
			{
				NeedsCopy = typeData.RequiresCopy;
				baseClasses = typeData.BaseClasses;
			}
			else
			{
				baseClasses = null;
			}

			IsForwardArray = declarationIsForwardArray;

			_variableReferenceList = GetVariableReferenceList(DeclarationType, DeclarationGenericArguments, baseClasses);

			// Ordinal prefix test. Standard and System types are classified by their own names
			// only, and their base classes are not walked.
			bool declarationIsStdOrSystemType = StringUtility.StartsWithOrdinal(DeclarationType, "std::") || StringUtility.StartsWithOrdinal(DeclarationType, "System.");

			if (IsArray)
			{
				_declarationIsStaticallySizedStackArray = true;
				_declarationArrayIsMultidimensional = DeclarationArraySize.IndexOf(',') > -1;
			}
			DeclarationRuleType = declarationRuleType;
			IsNonPointerArray = declarationIsNonPointerArray;
			if (IsNonPointerArray)
			{
				_finishDeclaration = true;
			}

			VariableType variableType;
			// Registry-known types keep VariableType.None, so they go through the class and
			// container logic below.
			if (success)
			{
				variableType = VariableType.None;
			}
			else
			{
				variableType = FundamentalTypeNames.GetVariableType(DeclarationType);
				_declarationIsFundamental = FundamentalTypeNames.IsFundamental(variableType);
				if (_declarationIsFundamental)
				{
					// sbyte and byte never set the long/unsigned flag. Long, unsigned long and
					// unsigned int do set it, which makes Convert insert a numeric cast before the
					// fundamental conversion.
					if (!(variableType == VariableType.SByte || variableType == VariableType.Byte))
					{
						_declarationIsLongOrUnsigned = variableType == VariableType.Long || variableType == VariableType.UnsignedLong || variableType == VariableType.UnsignedInt;
					}
				}
			}

			if (variableType == VariableType.None && App.TrackUnknownTypes)
			{
				UnknownTypeTracker.Record(DeclarationType);
			}

			// Reached only for non-fundamental types. Double and float leave every flag at its
			// default.
			if (_declarationIsFundamental == false)
			{
				switch (variableType)
				{
					case VariableType.Double:
					case VariableType.Float:
						break;
					case VariableType.String:
						_declarationIsString = true;
						_finishDeclaration = true;
						break;
					default:

						// These tests run in order, and the first match decides. Generic wrappers
						// and numeric containers both require generic arguments.
						if (declarationIsStdOrSystemType && DeclarationType == "System.Numerics.Complex")
						{
							_isComplex = true;
						}
						else if (DeclarationType == "object")
						{
							_isObject = true;
						}
						else if (DeclarationType == "System.Type")
						{
							_isSystemType = true;
						}
						else if (DeclarationGenericArguments.Length > 0 && FundamentalTypeNames.IsGenericWrapperType(DeclarationType))
						{
							_isGenericWrapperType = true;
						}
						else if (DeclarationGenericArguments.Length > 0 && KnownTypes.IsContainerWrapper(DeclarationType))
						{
							// A container wrapper whose element type is not numeric sets no flag
							// here.
							if (FundamentalTypeNames.IsNumeric(TemplateArguments.GetElementType(DeclarationGenericArguments)))
							{
								_isNumericContainerType = true;
							}
						}
						else if (!IsNonPointerArray)
						{
							// The success check guards the use of typeData, since a failed lookup
							// supplies no usable data.
							IsEnumType = success && typeData.Kind == TypeKind.EnumType;

							if (IsEnumType == false)
							{
								_finishDeclaration = !KnownTypes.IsSimpleType(DeclarationType);

								// Reads the class, value and struct categories from the registry
								// data. A pointer declaration clears IsValueType and IsStruct
								// again further down.
								if (typeData != null)
								{
									bool isClassType, isValueType, isStructType;
									typeData.GetTypeCategories(out isClassType, out isValueType, out isStructType);
									IsValueType = isValueType;
									IsStruct = isStructType;
								}
							}
						}

						// Both flags derive the element keyword from the same first template
						// argument.
						if (_isGenericWrapperType || _isNumericContainerType)
						{
							string elementType = TemplateArguments.GetElementType(DeclarationGenericArguments);
							_arrayElementTypeAsCsKeyword = CsKeywords.GetKeyword(elementType, "", false);
						}
						break;
				}
			}

			// IntPtr and UIntPtr count as pointers even when the declaration has no '*' or '&'.
			IsPointerOrReference = declarationIsPointerOrReference || variableType == VariableType.IntPtr || variableType == VariableType.UIntPtr;
			_declarationIsArray = declarationIsArray;

			// Clearing these keeps Convert's indirection path from inserting an indirection or
			// dereference for pointers.
			if (IsPointerOrReference)
			{
				IsValueType = false;
				IsStruct = false;
			}

			// Container classification runs only for non-fundamental, non-enum, non-wrapper types.
			if (variableType == VariableType.None && IsEnumType == false && _isGenericWrapperType == false)
			{
				if (DeclarationType == "System.CharEnumerator")
				{
					_isCharEnumerator = true;
				}
				else if (declarationIsStdOrSystemType && DeclarationType == "System.Tuple")
				{
					_isTuple = true;
				}
				else
				{
					SetContainerFlags(DeclarationType);

					// Base classes can add container flags, so a user class derived from an STL
					// container gets the matching conversion.
					if (!declarationIsStdOrSystemType && baseClasses != null)
					{
						foreach (ClassAndParentData pair in baseClasses)
						{
							SetFlagsForBase(pair);
						}
					}
				}

				IsContainerOrEnumerator = _isContainer || _isCharEnumerator;

				if (_isCharEnumerator)
				{
					_containerElementAction = new RenameVariableAction("char", false, false, EntityType.FundamentalType, false, "", "", new SourceTokenRangeData(), false);
				}
				else if (_isContainer && DeclarationGenericArguments.Length > 0 && TemplateArguments.Count(DeclarationGenericArguments) == 1)
				{
					string containedType = TemplateArguments.GetSingle(DeclarationGenericArguments);
					_containerElementAction = new RenameVariableAction(containedType, false, false, TypeRegistry.Current.GetEntityType(containedType), false, "", "", new SourceTokenRangeData(), false);
				}

				_conversionContainedClassesAndParents = TypeRegistry.Current.GetContainedTypes(DeclarationType);
				HasElementType = _conversionContainedClassesAndParents != null && _conversionContainedClassesAndParents.Count > 0;
			}

			// Created before the early return so that sized-array actions also have an access
			// converter.
			_accessExpressionConverter = new AccessExpressionConverter(DeclarationType, DeclarationGenericArguments, DeclarationArraySize, IsPointerOrReference);
			// The twin has the same type without the size, so after a full subscript such as
			// a[i][j] Convert treats the element as a scalar of the declared type. The return
			// skips InitializeElementActions, so sized arrays never get a C# array or indexer
			// child.
			if (DeclarationArraySize.Length > 0)
			{
				_arrayObjectAction = new RenameVariableAction(DeclarationType, declarationIsPointerOrReference, declarationIsArray, declarationRuleType, declarationIsNonPointerArray, DeclarationGenericArguments, "", StartPosition, declarationIsForwardArray);
				return;
			}

			// Fundamental and enum types have no elements to resolve.
			if (variableType == VariableType.None && IsEnumType == false)
			{
				InitializeElementActions();
			}
		}

		/// <summary>
		/// True for strings, sized arrays, non-pointer arrays and types with a contained element
		/// type.
		/// </summary>
		public bool IsNonScalar
		{
			get
			{
				return _declarationIsString || IsArray || HasElementType || IsNonPointerArray;
			}
		}

		/// <summary>
		/// Used by InventCopyOnReturn to decide whether "return x;" becomes a copy-constructing
		/// return.
		/// </summary>
		public bool IsClassicUserDefinedValue
		{
			get
			{
				return IsPointerOrReference == false && IsArray == false && DeclarationRuleType == EntityType.ClassicUserDefinedType;
			}
		}

		/// <summary>
		/// Walks the base-class graph depth first. Each base is classified by name, and its own
		/// bases are visited only when it is a registry type outside System and std. An entry
		/// naming the class itself is skipped, and cancellation stops the walk.
		/// </summary>
		private void SetFlagsForBase(ClassAndParentData pair)
		{
			if (pair != null)
			{
				SetContainerFlags(pair.FullTypeName);
				DeclarationTypeData typeData;
				if (!StringUtility.StartsWithOrdinal(pair.FullTypeName, "System.") && !StringUtility.StartsWithOrdinal(pair.FullTypeName, "std::") && TypeRegistry.Current.TryGetTypeData(pair.FullTypeName, pair.Namespace, out typeData) && typeData.BaseClasses != null)
				{
					foreach (ClassAndParentData p in typeData.BaseClasses)
					{
						if (typeData.ClassName != p.ClassName || typeData.Namespace != p.Namespace)
						{
							if (App.IsCancelled)
							{
								return;
							}
							SetFlagsForBase(p);
						}
					}
				}
			}
		}

		/// <summary>
		/// Direct STL classes set a specific flag. Deque shares the linked-list flag, and unordered
		/// maps and sets share the map and set flags. Types that are not STL classes may still be
		/// derived containers, which set only the generic container flags.
		/// </summary>
		private void SetContainerFlags(string unmodifiedType)
		{
			// Exception returns early, so it never takes part in the STL lookup.
			if (unmodifiedType == "System.Exception")
			{
				_isException = true;
				return;
			}
			StlClassType classType = StlDeclarationClasses.GetClassType(unmodifiedType);
			switch (classType)
			{
				case StlClassType.STLLinkedList:
				case StlClassType.STLDeque:
				{
					_isLinkedList = true;
					break;
				}
				case StlClassType.STLMap:
				case StlClassType.STLUnorderedMap:
				{
					_isMap = true;
					break;
				}
				case StlClassType.STLQueue:
				{
					_isQueue = true;
					break;
				}
				case StlClassType.STLSet:
				case StlClassType.STLUnorderedSet:
				{
					_isSet = true;
					break;
				}
				case StlClassType.STLStack:
				{
					_isStack = true;
					break;
				}
				case StlClassType.STLVector:
				{
					_isVector = true;
					break;
				}
				case StlClassType.None:
				{
					switch (StlDeclarationClasses.GetDerivedClassType(unmodifiedType))
					{
						case StlClassType.STLVector:
						case StlClassType.STLLinkedList:
						case StlClassType.STLDeque:
						case StlClassType.STLStack:
						case StlClassType.STLQueue:
						case StlClassType.STLSet:
						case StlClassType.STLUnorderedSet:
						{
							_isContainer = true;
							break;
						}
						case StlClassType.STLMap:
						case StlClassType.STLUnorderedMap:
						{
							_isContainer = true;
							_isMapContainer = true;
							break;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// These element properties all report false when no C# array element action exists.
		/// </summary>
		public bool ElementIsEnum
		{
			get
			{
				return _csArrayElementAction != null && _csArrayElementAction.IsEnumType;
			}
		}

		public bool ElementIsArray
		{
			get
			{
				return _csArrayElementAction != null && _csArrayElementAction.IsArray;
			}
		}

		public bool ElementIsPointerOrReference
		{
			get
			{
				return _csArrayElementAction != null && _csArrayElementAction.IsPointerOrReference;
			}
		}

		/// <summary>
		/// Two exclusive paths. With generic arguments, a C# array type gets an element action from
		/// its first argument. Without them, a type with registry-contained types gets an indexer
		/// action from the first contained type, unless a self-named contained type is already
		/// being resolved.
		/// </summary>
		private void InitializeElementActions()
		{
			if (DeclarationGenericArguments.Length > 0)
			{
				IsCsArrayType = Parser.IsCsArrayType(DeclarationType);
				if (IsCsArrayType)
				{
					string elementType = TemplateArguments.GetElementType(DeclarationGenericArguments);
					// An empty element type clears IsCsArrayType, so NextAccess and Convert treat
					// the type as a plain one.
					if (elementType.Length == 0)
					{
						IsCsArrayType = false;
						return;
					}
					HasElementType = true;
					string rootType, genericArguments, arraySize;
					// Splits the element into its root name, generic arguments and array size, so
					// that a nested array or generic element is classified by its own action.
					Parser.SplitArrayType(elementType, out rootType, out genericArguments, out arraySize);
					EntityType entityType = TypeRegistry.Current.GetEntityType(rootType);
					_csArrayElementAction = new RenameVariableAction(rootType, false, false, entityType, false, genericArguments, arraySize, new SourceTokenRangeData(), false);
				}
			}
			else if (HasElementType && _resolvingContainedType == false && _conversionContainedClassesAndParents != null)
			{
				string rootType, genericArguments, arraySize;
				Parser.SplitArrayType(_conversionContainedClassesAndParents[0].TypeName, out rootType, out genericArguments, out arraySize);
				string simpleTypeName = Parser.GetSimpleTypeName(rootType);
				// For example, with DeclarationType "Ns.Row" and contained type "Row", the guard
				// is set so that the nested Row action does not build another indexer.
				_resolvingContainedType = DeclarationType == simpleTypeName || StringUtility.EndsWithOrdinal(DeclarationType, "." + simpleTypeName);
				try
				{
					EntityType entityType = TypeRegistry.Current.GetEntityType(rootType);
					_indexerAction = new RenameVariableAction(rootType, false, false, entityType, false, genericArguments, arraySize, new SourceTokenRangeData(), false);
				}
				finally
				{
					// Reset in finally so that an exception during construction cannot leave
					// indexer creation disabled for later actions.
					_resolvingContainedType = false;
				}
			}
		}

		/// <summary>
		/// Looks for a subscript at index. When one matches the current kind, it appends the
		/// subscript text to declarationName, moves index past the closing bracket and returns the
		/// child action. Otherwise it returns null, which makes Convert stop.
		/// </summary>
		private RenameVariableAction NextAccess(ref string result, ref string declarationName, ref int index, out StlAccessExpressionReplacementType accessResult)
		{
			accessResult = StlAccessExpressionReplacementType.None;

			if (IsArray)
			{
				if (index < result.Length && StringHelper.NextNonSpace(result, index) == '[')
				{
					int index2 = result.IndexOf('[', index);

					char charAfter = StringHelper.NextNonSpace(result, index2 + 1);
					// An empty subscript, a comma or another '[' right after '[' is a declarator
					// form such as "a[]" or "a[,]", so it is not an element access.
					if (charAfter != ']' && charAfter != ',' && charAfter != '[')
					{
						int closeIndex, nestingDepth;
						// The scan covers up to ArrayRank bracket groups. Index advances even on a
						// partial subscript, but only full depth yields the element, e.g. rank 2:
						// "a[i][j]" reaches it, "a[i]" returns null.
						closeIndex = BracketMatcher.FindClosingBrackets(result, index2, ArrayRank, out nestingDepth);
						if (closeIndex > -1)
						{
							index = closeIndex + 1;
							if (nestingDepth == ArrayRank)
							{
								declarationName += result.Substring(index2, 1 + closeIndex - index2);
								if (_arrayObjectAction != null)
								{
									accessResult = StlAccessExpressionReplacementType.ArrayObjectType;
									return _arrayObjectAction;

								}
								else
								{
									return null;
								}
							}
						}
					}
				}
			}
			else if (IsCsArrayType)
			{
				// A C# array type whose element could not be resolved has no next level.
				if (_csArrayElementAction == null)
				{
					return null;
				}

				if (index < result.Length && StringHelper.NextNonSpace(result, index) == '[')
				{
					int index2 = result.IndexOf('[', index);

					int index3 = BracketMatcher.FindClosingBracket(result, index2);
					if (index3 > -1)
					{
						// Here the appended text starts at index, so any spaces before '[' become
						// part of declarationName.
						declarationName += result.Substring(index, 1 + index3 - index);
						index = index3 + 1;
						accessResult = StlAccessExpressionReplacementType.CsArrayType;
						return _csArrayElementAction;
					}
				}
			}
			else if (_indexerAction != null)
			{
				if (index < result.Length && StringHelper.NextNonSpace(result, index) == '[')
				{
					int index2 = result.IndexOf('[', index);
					// A subscript that opens with "[]" is treated as part of a cast, not an
					// indexer call.
					if (StringHelper.NextNonSpace(result, index2 + 1) != ']') // exclude cast
					{
						int index3 = BracketMatcher.FindClosingBracket(result, index2);
						if (index3 > -1)
						{
							declarationName += result.Substring(index, 1 + index3 - index);
							index = index3 + 1;
							accessResult = StlAccessExpressionReplacementType.NonGenericTypeWithIndexer;
							return _indexerAction;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Static, because the action being applied changes per access level. declarationStart and
		/// declarationEnd are kept pointing at the converted occurrence so that callers can
		/// continue after it.
		/// </summary>
		public static void Convert(RenameVariableAction unmodifiedAction, ref string inOutString, ref int declarationStart, ref int declarationEnd, bool isMemberAccessOperand, bool isIndirection)
		{

			bool variableWrappedInMacro = Parser.IsWrappedInMacro(inOutString, declarationStart, declarationEnd);
			// The span is widened by one character on each side to cover the macro wrapper, and
			// the finally block narrows it back on every exit path.
			if (variableWrappedInMacro)
			{
				declarationEnd = declarationEnd + 1;
				declarationStart = declarationStart - 1;
			}

			try
			{
				string declarationName = inOutString.Substring(declarationStart, declarationEnd - declarationStart);
				int assignmentStart, castEnd;
				// A cast assignment is converted as a whole by a recursive call first. If the name
				// then sits at a new position, the offsets are moved there and conversion stops.
				// If the name cannot be found, the offsets are left unchanged.
				if (isIndirection == false && AssignmentCastDetector.TryFindCastAssignment(inOutString, declarationStart, declarationEnd, out assignmentStart, out castEnd))
				{
					if (App.IsCancelled)
					{
						return;
					}
					int bigEnd = castEnd + 1;
					RenameVariableAction.Convert(unmodifiedAction, ref inOutString, ref assignmentStart, ref bigEnd, false, false);
					int newStart = StringHelper.FindWord(inOutString, declarationName, declarationStart, true);
					if (newStart != declarationStart)
					{
						if (newStart > -1)
						{
							declarationStart = newStart;
							declarationEnd = declarationStart + declarationName.Length;
						}
						return;
					}
				}

				bool firstIteration = true;
				// The first pass always uses the given action. Later passes run only while the
				// current action supports subscripts, with NextAccess supplying the next action
				// and extending declarationEnd.
				while (firstIteration || unmodifiedAction.IsCsArrayType || unmodifiedAction._indexerAction != null || unmodifiedAction.IsArray)
				{
					if (firstIteration)
					{
						firstIteration = false;
					}
					else
					{
						StlAccessExpressionReplacementType accessResult;
						unmodifiedAction = unmodifiedAction.NextAccess(ref inOutString, ref declarationName, ref declarationEnd, out accessResult);
						if (unmodifiedAction == null)
						{
							return;
						}
					}

					// Indirection only adds an explicit indirection or dereference for non-pointer
					// values and skips all declaration conversion.
					if (isIndirection)
					{
						if (unmodifiedAction.IsPointerOrReference == false)
						{
							if (unmodifiedAction.IsValueType)
							{
								UtilityFunctions.InsertIndirection(ref inOutString, declarationName, unmodifiedAction.DeclarationType, "Indirection", false, ref declarationStart, ref declarationEnd);
							}
							if (unmodifiedAction.IsStruct)
							{
								UtilityFunctions.InsertDereference(ref inOutString, unmodifiedAction.DeclarationType, "Dereference", declarationEnd);
							}
						}
					}
					else
					{
						// Single-dimension sized arrays and non-pointer arrays get their
						// declaration reshaped before the general declaration conversion.
						if ((unmodifiedAction.IsArray && unmodifiedAction._declarationArrayIsMultidimensional == false) || unmodifiedAction.IsNonPointerArray)
						{
							UtilityFunctions.ConvertArrayDeclaration(ref inOutString, declarationName, ref declarationStart, ref declarationEnd);
						}

						RenameVariableAction.ConvertDeclaration(ref inOutString, unmodifiedAction, declarationName, ref declarationStart, ref declarationEnd);
						unmodifiedAction._accessExpressionConverter.Convert(ref inOutString, ref declarationStart, ref declarationEnd);

						if (unmodifiedAction.IsArray)
						{
							// At the end of the text, continue lets NextAccess find no subscript
							// and end the loop.
							if (declarationEnd >= inOutString.Length)
							{
								continue;
							}
							// A successful conversion by either array converter ends the whole
							// conversion.
							if (StlConverter.ConvertArrayAccess(ref inOutString, declarationName, declarationStart, declarationEnd))
							{
								return;
							}
							if (ArrayMemberConverter.Convert(ref inOutString, declarationName, unmodifiedAction.DeclarationType, declarationStart))
							{
								return;
							}
						}
						else
						{
							if (unmodifiedAction._variableReferenceList != null)
							{
								VariableReferenceData conversionToken;
								if (VariableReferenceConverter.Convert(ref inOutString, unmodifiedAction._variableReferenceList, declarationName, ref declarationStart, ref declarationEnd, out conversionToken))
								{
									return;
								}
							}

							// The numeric cast is inserted before ConvertFundamental, so the
							// fundamental conversion sees the updated offsets.
							if (unmodifiedAction._declarationIsFundamental)
							{
								if (unmodifiedAction._declarationIsLongOrUnsigned)
								{
									UtilityFunctions.InsertNumericCast(ref inOutString, ref declarationStart, ref declarationEnd);
								}
								UtilityFunctions.ConvertFundamental(ref inOutString, unmodifiedAction.DeclarationType, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction.IsEnumType)
							{
								// Enum values used as array subscripts are cast to int.
								CastArrayIndex(ref inOutString, declarationName, ref declarationStart, ref declarationEnd);
							}

							// Only the first matching branch of this chain runs, so a flag further
							// down is ignored when an earlier one is also set.
							if (unmodifiedAction._declarationIsString || unmodifiedAction.IsNonPointerArray)
							{
								RenameVariableAction.ConvertValueAccess(ref inOutString, unmodifiedAction._declarationIsString, unmodifiedAction.IsNonPointerArray, unmodifiedAction.IsPointerOrReference, isMemberAccessOperand, declarationName, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction._isComplex)
							{
								StlConverter.ConvertComplex(ref inOutString, declarationName, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction._isObject)
							{
								StlConverter.ConvertObject(ref inOutString, ref declarationEnd);
							}
							else if (unmodifiedAction._isSystemType)
							{
								StlConverter.ConvertType(ref inOutString, ref declarationEnd);
							}
							else if (unmodifiedAction._isVector)
							{
								StlConverter.ConvertVector(ref inOutString, declarationName, unmodifiedAction.DeclarationGenericArguments, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction._isLinkedList)
							{
								StlConverter.ConvertLinkedList(ref inOutString, declarationName, unmodifiedAction.DeclarationGenericArguments, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction._isQueue)
							{
								StlConverter.ConvertQueue(ref inOutString, unmodifiedAction.DeclarationGenericArguments, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction._isStack)
							{
								StlConverter.ConvertStack(ref inOutString, unmodifiedAction.DeclarationGenericArguments, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction._isMap)
							{
								StlConverter.ConvertMap(ref inOutString, declarationName, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction._isSet)
							{
								StlConverter.ConvertSet(ref inOutString, declarationName, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction._isContainer || unmodifiedAction._isCharEnumerator)
							{
								StlConverter.ConvertEnumerator(ref inOutString, declarationName, unmodifiedAction._isCharEnumerator, unmodifiedAction._isMapContainer, ref declarationStart, ref declarationEnd);

								// If ".Current" follows the name, the element action sees a span
								// that includes ".Current", so the element rules apply to the
								// current item. The widened end is local and does not change
								// declarationEnd.
								if (unmodifiedAction._containerElementAction != null)
								{
									if (declarationEnd < inOutString.Length && StringHelper.MatchesAt(inOutString, declarationEnd, ".Current", false, true, true))
									{
										int bigEnd = declarationEnd + ".Current".Length;
										RenameVariableAction.Convert(unmodifiedAction._containerElementAction, ref inOutString, ref declarationStart, ref bigEnd, isMemberAccessOperand, isIndirection);
									}
									else
									{
										RenameVariableAction.Convert(unmodifiedAction._containerElementAction, ref inOutString, ref declarationStart, ref declarationEnd, isMemberAccessOperand, isIndirection);
									}
								}
							}
							else if (unmodifiedAction._isException)
							{
								StlConverter.ConvertException(ref inOutString, declarationEnd);
							}
							else if (unmodifiedAction._isTuple)
							{
								StlConverter.ConvertTuple(ref inOutString, declarationName, unmodifiedAction.DeclarationGenericArguments, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction._isNumericContainerType)
							{
								StlConverter.ConvertTypedArray(ref inOutString, declarationName, unmodifiedAction._arrayElementTypeAsCsKeyword, ref declarationStart, ref declarationEnd);
							}
							else if (unmodifiedAction.NeedsCopy)
							{
								UtilityFunctions.AddCopy(ref inOutString, declarationEnd);
							}
						}
					}
				}
			}
			finally
			{
				if (variableWrappedInMacro)
				{
					declarationStart = declarationStart + 1;
					declarationEnd = declarationEnd - 1;
				}
			}
		}

		/// <summary>
		/// The steps run in order: normalize, space "]=", move the array specifier, convert pointer
		/// declarations, finish sized arrays, invent an initialization or a return copy for plain
		/// scalars, then finish when _finishDeclaration is set.
		/// </summary>
		private static void ConvertDeclaration(ref string declarationScope, RenameVariableAction unmodifiedAction, string declarationName, ref int declarationStart, ref int declarationEnd)
		{
			Parser.NormalizeDeclaration(ref declarationScope, declarationName);

			if (unmodifiedAction._declarationIsStaticallySizedStackArray)
			{
				declarationScope = StringHelper.ReplaceOutsideLiterals(declarationScope, "]=", "] =", true, false, true);
			}

			if (unmodifiedAction._declarationIsStaticallySizedStackArray)
			{
				DeclarationName.MoveArraySpecifier(ref declarationScope, declarationName, ref declarationStart, ref declarationEnd);
			}

			bool continueConversion = false;
			if (unmodifiedAction.IsPointerOrReference || unmodifiedAction._declarationIsString || unmodifiedAction._declarationIsStaticallySizedStackArray)
			{
				continueConversion = DeclarationName.ConvertPointerDeclaration(ref declarationScope, declarationName, unmodifiedAction._declarationIsString || unmodifiedAction._declarationIsStaticallySizedStackArray, ref declarationStart, ref declarationEnd);
			}

			if (unmodifiedAction._declarationIsStaticallySizedStackArray)
			{
				DeclarationName.FinishDeclaration(ref declarationScope, declarationName, ref declarationStart, ref declarationEnd);
			}

			// Invented initialization applies only to scalar declarations, never to strings, sized
			// arrays or other arrays.
			if (unmodifiedAction._declarationIsString == false && unmodifiedAction._declarationIsStaticallySizedStackArray == false && unmodifiedAction._declarationIsArray == false && unmodifiedAction.IsNonPointerArray == false)
			{

				// A pointer qualifies only when ConvertPointerDeclaration asked for the conversion
				// to continue, or when the name is this or base.
				if (continueConversion || unmodifiedAction.IsPointerOrReference == false || (declarationName == "this" || declarationName == "base"))
				{

					if (Options.Current.InventVariableInitialization)
					{
						// Matches when only whitespace precedes the name and the trimmed text
						// starts with "name=" with no space before the '='.
						if ((declarationScope.Substring(0, declarationStart).Trim().Length == 0 && StringHelper.MatchesAt(StringUtility.TrimLeading(declarationScope), 0, declarationName + "=", false, false, true)))
						{
							UtilityFunctions.ConvertInitialization(ref declarationScope, declarationName, unmodifiedAction.DeclarationRuleType, unmodifiedAction.IsPointerOrReference, unmodifiedAction.DeclarationType, unmodifiedAction.DeclarationGenericArguments, continueConversion);
						}
						else if (declarationScope.Substring(0, declarationStart).Trim() == Names.Return && StringHelper.NextNonSpace(declarationScope, declarationEnd) == ';')
						{
							RenameVariableAction.InventCopyOnReturn(ref declarationScope, declarationName, unmodifiedAction, ref declarationStart, ref declarationEnd);
						}
					}
				}
			}


			if (unmodifiedAction._finishDeclaration)
			{
				DeclarationName.FinishDeclaration(ref declarationScope, declarationName, ref declarationStart, ref declarationEnd);
			}
		}

		/// <summary>
		/// For example, "    return p;" with type Point becomes "    return new Point(p);", with
		/// declarationStart on the p inside the parentheses. Abstract types are skipped. A registry
		/// type without a copy constructor has one invented.
		/// </summary>
		private static void InventCopyOnReturn(ref string declarationScope, string declarationName, RenameVariableAction unmodifiedAction, ref int declarationStart, ref int declarationEnd)
		{
			if (Options.Current.InventVariableInitialization && unmodifiedAction.IsClassicUserDefinedValue)
			{
				if (TypeChecks.IsAbstractType(unmodifiedAction.DeclarationType))
				{
					return;
				}
				string innerStatement = Keywords.New + " " + unmodifiedAction.DeclarationType + unmodifiedAction.DeclarationGenericArguments;
				// The whole scope is rebuilt from its leading whitespace, which the caller's check
				// makes equivalent to the original statement.
				declarationScope = StringHelper.GetLeadingWhitespace(declarationScope) + Names.Return + " " + innerStatement + "(" + declarationName + ");";
				declarationStart = StringUtility.IndexOfOrdinal(declarationScope, "(" + declarationName + ")") + 1;
				declarationEnd = declarationStart + declarationName.Length;
				DeclarationTypeData typeData = TypeRegistry.Current.GetTypeData(unmodifiedAction.DeclarationType);
				if (typeData != null && typeData.HasCopyConstructor == false)
				{
					MemberInventor.InventMember(MemberFunctionType.CopyConstructor);
				}
			}
		}

		private static void ConvertValueAccess(ref string inOutString, bool isString, bool isNonPointerArray, bool isPointerOrReference, bool isMemberAccessOperand, string declarationName, ref int declarationStart, ref int declarationEnd)
		{


			// Member-access operands keep their form, so the reference conversion is not applied
			// to them.
			if (isNonPointerArray && isMemberAccessOperand == false)
			{
				UtilityFunctions.ConvertReference(ref inOutString, declarationName, declarationStart, declarationEnd);
			}

			if (isString)
			{
				StlConverter.ConvertString(ref inOutString, declarationName, ref declarationStart, ref declarationEnd);
				// A string comparison that gets rewritten ends value-access conversion for this
				// occurrence.
				if (ConvertStringComparison(ref inOutString, declarationName, declarationStart, declarationEnd))
				{
					return;
				}
			}

			if (isPointerOrReference == false && isMemberAccessOperand == false &&
				StringHelper.NextNonSpace(inOutString, declarationEnd) == '[')
			{
				int openingIndex = inOutString.IndexOf('[', declarationEnd);
				int closingIndex = BracketMatcher.FindClosingBracket(inOutString, openingIndex);
				// "name[i] = x" counts as an indexed assignment, but "name[i] == x" does not,
				// because the second '=' fails the final check.
				if (closingIndex > -1 && closingIndex + 1 < inOutString.Length && StringHelper.NextNonSpace(inOutString, closingIndex + 1) == '=')
				{
					int indexAfterEqualSign = inOutString.IndexOf('=', closingIndex + 1);
					if (indexAfterEqualSign + 1 < inOutString.Length && StringHelper.NextNonSpace(inOutString, indexAfterEqualSign + 1) != '=')
					{
						// indexed assignment
						UtilityFunctions.ConvertIndexedAssignment(ref inOutString, declarationName, openingIndex, closingIndex);
						return;
					}
				}
			}

			if (isNonPointerArray)
			{
				UtilityFunctions.ConvertValueReference(ref inOutString, ref declarationStart, ref declarationEnd);
			}
		}

		/// <summary>
		/// Rewrites a relational operator after a string into an ordinal comparison. For example,
		/// "a&lt;=b" becomes "a &lt;=b", then "a &lt;= b", then "string.CompareOrdinal(a, b) &lt;=
		/// 0". It returns true once an operator is accepted, even when a null right operand leaves
		/// the text unchanged.
		/// </summary>
		private static bool ConvertStringComparison(ref string inOutString, string declarationName, int declarationStart, int declarationEnd)
		{
			if (declarationEnd < inOutString.Length)
			{
				// A ')' right before the name means the name follows a cast, so the text is left
				// alone.
				if (StringUtility.EndsWithIgnoringSpace(inOutString.Substring(0, declarationStart), ')')) // likely a cast
				{
					return false;
				}

				string operatorString = "";
				char charInFollowing = StringHelper.NextNonSpace(inOutString, declarationEnd);
				if (charInFollowing == '<')
				{
					// "<<" and ">>" are shifts or stream operators, not comparisons.
					if (StringHelper.MatchesAt(inOutString, declarationEnd, "<<", true, true, true))
					{
						return false;
					}
					// Inserting a space before the operator makes declarationEnd point to the
					// space, which the later offset arithmetic depends on.
					inOutString = StringHelper.ReplaceOutsideLiterals(inOutString, declarationName + "<", declarationName + " <", false, false, true);
					if (declarationEnd < inOutString.Length && StringHelper.MatchesAt(inOutString, declarationEnd, "<=", true, true, true))
					{
						operatorString = "<=";
					}
					else
					{
						operatorString = "<";
					}
				}
				else if (charInFollowing == '>')
				{
					if (StringHelper.MatchesAt(inOutString, declarationEnd, ">>", true, true, true))
					{
						return false;
					}
					char charInPreceding;
					if (declarationStart > 0)
					{
						charInPreceding = StringHelper.PreviousNonSpace(inOutString, declarationStart - 1);
					}
					else
					{
						charInPreceding = '\0';
					}
					// A '>' after a name preceded by '<' or ',' is taken as the end of a template
					// argument list.
					if (charInPreceding != '<' && charInPreceding != ',')
					{
						inOutString = StringHelper.ReplaceOutsideLiterals(inOutString, declarationName + ">", declarationName + " >", false, false, true);
						if (declarationEnd < inOutString.Length && StringHelper.MatchesAt(inOutString, declarationEnd, ">=", true, true, true))
						{
							operatorString = ">=";
						}
						else
						{
							operatorString = ">";
						}
					}
				}
				if (operatorString.Length > 0)
				{
					if (declarationStart > 0)
					{
						char prevChar = StringHelper.PreviousNonSpace(inOutString, declarationStart - 1);
						// If the name is the operand of another arithmetic or unary operator, the
						// comparison would change meaning, so it is not rewritten.
						if (_precedingOperators.Contains(prevChar))
						{
							return false;
						}
					}
					// This is the position right after the operator, counting the space inserted
					// earlier; e.g. "a <b" gives 1 + 1 + 1 = 3, where 'b' sits.
					int searchStart = declarationEnd + 1 + operatorString.Length;
					// An operator that ends the line has its right operand on the next line, so
					// the comparison is left as written.
					if (searchStart >= inOutString.Length)
					{
						return false;
					}
					if (inOutString[searchStart] != ' ')
					{
						inOutString = inOutString.Insert(searchStart, " ");
					}
					int index1 = StringUtility.IndexOfOrdinal(inOutString, operatorString, declarationEnd);
					string rightSide = Parser.GetRightOperand(inOutString, index1 + operatorString.Length - 1, StdArgNecessity.None);
					// Comparisons against null are left as written and still report true.
					if (rightSide.Trim() != "null")
					{
						int index2 = StringUtility.IndexOfOrdinal(inOutString, rightSide, index1) + rightSide.Length;
						inOutString = StringUtility.ReplaceRange(inOutString, declarationStart, index2 - declarationStart, "string.CompareOrdinal(" + declarationName + ", " + rightSide.Trim() + ") " + operatorString + " 0");
					}
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Detects an enum used as a subscript, either right after '[' or as the last index before
		/// ']' after a comma. It inserts "(int)" and then finds the name again, e.g. "arr[color]"
		/// becomes "arr[(int)color]".
		/// </summary>
		private static void CastArrayIndex(ref string inOutString, string declarationName, ref int declarationStart, ref int declarationEnd)
		{
			bool isArrayIndex = false;
			if (declarationStart > 0)
			{
				if (StringHelper.PreviousNonSpace(inOutString, declarationStart - 1) == '[')
				{
					isArrayIndex = true;
				}
				else if (StringHelper.PreviousNonSpace(inOutString, declarationStart - 1) == ',' && declarationEnd < inOutString.Length && StringHelper.NextNonSpace(inOutString, declarationEnd) == ']')
				{
					isArrayIndex = true;
				}
			}


			if (isArrayIndex)
			{
				inOutString = inOutString.Insert(declarationStart, "(int)");
				// After the insert, the old start points at "(int)", so the name is found again by
				// searching forward from there.
				declarationStart = StringHelper.FindWord(inOutString, declarationName, declarationStart, true);
				declarationEnd = declarationStart + declarationName.Length;
			}
		}

		/// <summary>
		/// Characters that, immediately before a string name, make ConvertStringComparison leave
		/// the comparison as written.
		/// </summary>
		private static readonly List<char> _precedingOperators = new List<char>() {'+', '-', '!', '~', '*', '/', '%'};
	}
}
