/*
 * Describes one variable's type and rewrites the places in a source line where that variable is
 * used. The constructor turns the type name, its generic argument text and its array suffix into a
 * set of flags: numeric, string, enum, pointer, collection kind, tuple, exception and others. To
 * do this it looks up known types, walks their base types and builds nested descriptors for array
 * elements, generic elements, enumerator elements and indexer results. _g4009 then takes a line
 * and the identifier's span, picks the descriptor that fits, and steps through any chain of
 * subscripts with GetIndexedInfo. It passes the span to the conversion helpers that the flags
 * select, and throughout it keeps start and end pointing at the identifier while the line changes
 * under it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
/// <summary>
/// Each instance is built once per type description and is then reused for every occurrence of a
/// variable of that type. The nested descriptors it creates are instances of the same class, so
/// building one can build a whole chain of them.
/// </summary>
internal class Copyright_LorriVik_g3966 : _g2753
{
  /// <summary>
  /// Built last in the constructor from the name, generics, array suffix and pointer flag. Its
  /// _g3909 runs on every pass of the full conversion in _g4009.
  /// </summary>
  private readonly Copyright_LorriVik_g3901 typeRewriter;
  private readonly bool isByValueParameter;
  private readonly bool isArray;
  private readonly bool isMultiDimensionalArray;
  /// <summary>
  /// Replacement rules computed from the name, the generics and the base types of the looked-up
  /// type. When one of them matches, _g4009 stops converting the identifier.
  /// </summary>
  private readonly List<_g2549> memberReplacements;
  private readonly bool isSpecialGeneric;
  private readonly bool isWrappedPrimitive;
  /// <summary>
  /// Set only for special generics and wrapped primitives: the first generic argument of _g3447,
  /// passed through _g1043._g1048.
  /// </summary>
  private readonly string firstTypeArgument;
  private readonly bool isObject;
  private readonly bool isSystemType;
  private readonly bool isTuple;
  private readonly bool isCharEnumerator;
  /// <summary>
  /// Element descriptor for enumerators. It is "char" for System.CharEnumerator, or the single
  /// generic argument of an enumerable collection. It is used to convert the identifier again, or
  /// its ".Current" access.
  /// </summary>
  private readonly Copyright_LorriVik_g3966 elementInfo;
  private readonly bool isNumeric;
  /// <summary>
  /// True for Long, UnsignedLong and UnsignedInt only. It triggers _g477._g529 before the general
  /// numeric conversion.
  /// </summary>
  private readonly bool needsWideIntegerConversion;
  private readonly bool isString;
  private readonly bool isComplex;
  private readonly bool isStringLike;
  /// <summary>
  /// Set for string and string-like types, and for non-enum user types unless _g679 excludes the
  /// name. When set, ApplyTypeConversions makes a final _g935 call.
  /// </summary>
  private readonly bool needsPostProcessing;
  /// <summary>
  /// Indexers declared by the type, as looked up by name. The first entry's _g905 is parsed in
  /// ResolveIndexedTypes to build indexerResultInfo.
  /// </summary>
  private readonly List<_g904> indexers;
  private readonly _g609 typeKind;
  /// <summary>
  /// These flags are not readonly because DetectCollectionKind sets them from private methods. It
  /// runs for the type itself and then once per base type, so flags found on different bases add up
  /// on the same instance.
  /// </summary>
  private bool isVector;
  private bool isLinkedList;
  private bool isQueue;
  private bool isStack;
  private bool isMap;
  private bool isSet;
  private bool isException;
  private bool isEnumerableCollection;
  private bool isEnumerableMap;
  /// <summary>
  /// Holds the same type without its array suffix. GetIndexedInfo returns it when a subscript has
  /// the full rank.
  /// </summary>
  private Copyright_LorriVik_g3966 arrayElementInfo;
  /// <summary>
  /// Descriptor for the first generic argument when _g3217 marks the type as indexable through its
  /// generics.
  /// </summary>
  private Copyright_LorriVik_g3966 genericElementInfo;
  /// <summary>
  /// Descriptor for the result type of the first indexer. It is built only for types without
  /// generic arguments.
  /// </summary>
  private Copyright_LorriVik_g3966 indexerResultInfo;
  public readonly bool Copyright_LorriVik_g3996;
  public readonly bool _g2767;
  public readonly bool _g2939;
  public readonly bool _g2940;
  public readonly bool _g3997;
  public readonly bool _g3998;
  /// <summary>
  /// Classification order matters. A type found by _g2754 is never looked up as a primitive, so it
  /// always reaches the default branch of the switch. Each nested descriptor (element, array
  /// element, indexer result) runs this same constructor, which is why recursion guards appear
  /// further down.
  /// </summary>
  public Copyright_LorriVik_g3966(string name, bool pointer, bool parameter, _g609 kind, bool stringLike, string generics, string arraySuffix, _g2374 context, bool perUseGenerics)
  {
    _g155 = name;
    _g3447 = generics;
    _g2760 = context;
    if (_g3447.Length > 0)
    _g362 = Copyright_LorriVik_g2346._g2355(_g3447);
    if (arraySuffix.Length > 0)
    {
      _g3448 = true;
      Copyright_LorriVik_g156 = arraySuffix;
      // The value derived from the suffix and '[' is the rank that GetIndexedInfo requires a
      // subscript to match before it returns arrayElementInfo.
      Copyright_LorriVik_g3446 = Copyright_LorriVik_g3026.Copyright_LorriVik_g3086(Copyright_LorriVik_g156, '[');
    }
    _g3954 typeInfo;
    bool found;
    _g2754(out typeInfo, out found);
    List<Copyright_LorriVik_g356> baseTypes;
    if (found)
    {
      Copyright_LorriVik_g3996 = typeInfo.Copyright_LorriVik_g2941;
      baseTypes = typeInfo._g2930;
    }
    else
    {
      baseTypes = null;
    }

    _g3997 = perUseGenerics;
    memberReplacements = Copyright_LorriVik_g2756(_g155, _g3447, baseTypes);
    // Only names with the "std::" or "System." markers count as library types. Their base types
    // are not walked, and only they can become Complex or Tuple.
    bool isLibraryType = _g2994._g2998(_g155, "std::") || _g2994._g2998(_g155, "System.");
    if (_g3448)
    {
      isArray = true;
      isMultiDimensionalArray = Copyright_LorriVik_g156.IndexOf(',') > -1;
    }

    typeKind = kind;
    isStringLike = stringLike;
    if (isStringLike)
    needsPostProcessing = true;
    Copyright_LorriVik_g221 primitiveKind;
    if (found)
    {
      // A type known to the type table is never treated as a primitive, even if its name matches
      // one. It therefore stays non-numeric and ends in the default branch below.
      primitiveKind = Copyright_LorriVik_g221.None;
    }
    else
    {
      primitiveKind = _g3455.Copyright_LorriVik_g3526(_g155);
      isNumeric = _g3455._g3512(primitiveKind);
      if (isNumeric)
      {
        // Byte and SByte are excluded explicitly. Of the numeric kinds, only the three 64-bit or
        // unsigned kinds listed need the wider conversion.
        if (!(primitiveKind == Copyright_LorriVik_g221.SByte || primitiveKind == Copyright_LorriVik_g221.Byte))
        needsWideIntegerConversion = primitiveKind == Copyright_LorriVik_g221.Long || primitiveKind == Copyright_LorriVik_g221.UnsignedLong || primitiveKind == Copyright_LorriVik_g221.UnsignedInt;
      }
    }

    if (primitiveKind == Copyright_LorriVik_g221.None && App._g17)
    {
      _g130._g133(_g155);
    }

    if (!isNumeric)
    {
      switch (primitiveKind)
      {
        case Copyright_LorriVik_g221.Double:
        case Copyright_LorriVik_g221.Float:
          break;
        case Copyright_LorriVik_g221.String:
          isString = true;
          needsPostProcessing = true;
          break;
        default:
          // The default branch checks candidates in order and stops at the first match: Complex,
          // object, System.Type, special generic, wrapped primitive and then, for everything else
          // that is not string-like, enum or user type.
          if (isLibraryType && _g155 == "System.Numerics.Complex")
          {
            isComplex = true;
          }
          else
          {
            if (_g155 == "object")
            {
              isObject = true;
            }
            else
            {
              if (_g155 == "System.Type")
              {
                isSystemType = true;
              }
              else
              {
                if (_g3447.Length > 0 && _g3455._g3562(_g155))
                {
                  isSpecialGeneric = true;
                }
                else
                {
                  if (_g3447.Length > 0 && Copyright_LorriVik_g611._g612(_g155))
                  {
                    // A generic name accepted by _g612 counts as a wrapped primitive only when its
                    // first type argument passes _g3529. Otherwise no flag is set in this branch.
                    if (_g3455._g3529(Copyright_LorriVik_g2346.Copyright_LorriVik_g2361(_g3447)))
                    {
                      isWrappedPrimitive = true;
                    }
                  }
                  else
                  {
                    if (!isStringLike)
                    {
                      // An enum needs the found type info. An unknown name is never an enum here,
                      // and enums get no post-processing or indirection flags.
                      _g3449 = found && typeInfo._g2783 == _g222.EnumType;
                      if (!_g3449)
                      {
                        needsPostProcessing = !Copyright_LorriVik_g611._g679(_g155);
                        if (typeInfo != null)
                        {
                          bool unused, hasIndirection, hasDereference;
                          typeInfo._g2949(out unused, out hasIndirection, out hasDereference);
                          _g2939 = hasIndirection;
                          _g2940 = hasDereference;
                        }
                      }
                    }
                  }
                }
              }
            }
          }

          if (isSpecialGeneric || isWrappedPrimitive)
          {
            string typeArgument = Copyright_LorriVik_g2346.Copyright_LorriVik_g2361(_g3447);
            firstTypeArgument = _g1043._g1048(typeArgument, "", false);
          }

          break;
      }
    }

    // IntPtr and UIntPtr count as pointers as much as declared pointers do. In every pointer case
    // the indirection and dereference flags are cleared, so the pointers-only pass in _g4009
    // leaves these identifiers alone.
    _g2767 = pointer || primitiveKind == Copyright_LorriVik_g221.IntPtr || primitiveKind == Copyright_LorriVik_g221.UIntPtr;
    isByValueParameter = parameter;
    if (_g2767)
    {
      _g2939 = false;
      _g2940 = false;
    }

    // Collection, tuple, enumerator and indexer detection applies only to non-primitive, non-enum
    // types that are not special generics. A special generic keeps its own handling and never gets
    // indexers from this lookup.
    if (primitiveKind == Copyright_LorriVik_g221.None && !_g3449 && !isSpecialGeneric)
    {
      if (_g155 == "System.CharEnumerator")
      {
        isCharEnumerator = true;
      }
      else
      {
        if (isLibraryType && _g155 == "System.Tuple")
        {
          isTuple = true;
        }
        else
        {
          DetectCollectionKind(_g155);
          if (!isLibraryType && baseTypes != null)
          {
            foreach (Copyright_LorriVik_g356 baseType in baseTypes)
            AddBaseTypes(baseType);
          }
        }
      }

      _g3998 = isEnumerableCollection || isCharEnumerator;
      if (isCharEnumerator)
      {
        elementInfo = new Copyright_LorriVik_g3966("char", false, false, _g609.FundamentalType, false, "", "", new _g2374(), false);
      }
      else
      {
        // An element descriptor is built only for exactly one generic argument. A map-like
        // enumerable with two arguments gets no elementInfo.
        if (isEnumerableCollection && _g3447.Length > 0 && Copyright_LorriVik_g2346._g2355(_g3447) == 1)
        {
          string elementTypeName = Copyright_LorriVik_g2346._g2362(_g3447);
          elementInfo = new Copyright_LorriVik_g3966(elementTypeName, false, false, _g4017.Copyright_LorriVik_g3911._g989(elementTypeName), false, "", "", new _g2374(), false);
        }
      }

      indexers = _g4017.Copyright_LorriVik_g3911._g983(_g155);
      // Set from the indexer list here, and later by ResolveIndexedTypes for indexable generics.
      // _g3999 reports it.
      _g3450 = indexers != null && indexers.Count > 0;
    }

    typeRewriter = new Copyright_LorriVik_g3901(_g155, _g3447, Copyright_LorriVik_g156, _g2767);
    if (Copyright_LorriVik_g156.Length > 0)
    {
      // The array element descriptor repeats every argument except the suffix, which is passed as
      // "". Its own constructor then takes the non-array path and may resolve indexers or generic
      // elements for the element type.
      arrayElementInfo = new Copyright_LorriVik_g3966(_g155, pointer, parameter, kind, stringLike, _g3447, "", _g2760, perUseGenerics);
    }
    else
    {
      if (primitiveKind == Copyright_LorriVik_g221.None && !_g3449)
      {
        ResolveIndexedTypes();
      }
    }
  }
  /// <summary>
  /// True when the type can be subscripted or is string-like: string, array, indexable, or
  /// string-like.
  /// </summary>
  public bool _g3999
  {
    get
    {
      return isString || _g3448 || _g3450 || isStringLike;
    }
  }
  /// <summary>
  /// Only non-pointer, non-array classic user-defined types qualify. ConvertToCopyConstruction
  /// requires this before it rewrites an assignment.
  /// </summary>
  public bool _g4000
  {
    get
    {
      return !_g2767 && !_g3448 && typeKind == _g609.ClassicUserDefinedType;
    }
  }
  /// <summary>
  /// Recurses through base types that are not library types and that the type table resolves. A
  /// base whose name and generics both equal those of the type being described is skipped, which
  /// stops direct self-inheritance from recursing forever. A set App._g83 ends the walk early.
  /// </summary>
  private void AddBaseTypes(Copyright_LorriVik_g356 baseType)
  {
    if (baseType != null)
    {
      DetectCollectionKind(baseType._g359);
      _g3954 typeInfo;
      if (!_g2994._g2998(baseType._g359, "System.") && !_g2994._g2998(baseType._g359, "std::") && _g4017.Copyright_LorriVik_g3911._g3123(baseType._g359, baseType._g362, out typeInfo) && typeInfo._g2930 != null)
      {
        foreach (Copyright_LorriVik_g356 nestedBase in typeInfo._g2930)
        {
          if (typeInfo._g2782 != nestedBase._g357 || typeInfo._g362 != nestedBase._g362)
          {
            if (App._g83)
            return;
            AddBaseTypes(nestedBase);
          }
        }
      }
    }
  }
  private void DetectCollectionKind(string typeName)
  {
    if (typeName == "System.Exception")
    {
      isException = true;
      return;
    }
    _g2970 kind = Copyright_LorriVik_g2971.Copyright_LorriVik_g2986(typeName);
    switch (kind)
    {
      case _g2970.STLLinkedList:
      case _g2970.STLDeque:
        isLinkedList = true;
        break;
      case _g2970.STLMap:
      case _g2970.STLUnorderedMap:
        isMap = true;
        break;
      case _g2970.STLQueue:
        isQueue = true;
        break;
      case _g2970.STLSet:
      case _g2970.STLUnorderedSet:
        isSet = true;
        break;
      case _g2970.STLStack:
        isStack = true;
        break;
      case _g2970.STLVector:
        isVector = true;
        break;
      case _g2970.None:
        switch (Copyright_LorriVik_g2971._g2990(typeName))
        {
          case _g2970.STLVector:
          case _g2970.STLLinkedList:
          case _g2970.STLDeque:
          case _g2970.STLStack:
          case _g2970.STLQueue:
          case _g2970.STLSet:
          case _g2970.STLUnorderedSet:
            isEnumerableCollection = true;
            break;
          case _g2970.STLMap:
          case _g2970.STLUnorderedMap:
            isEnumerableCollection = true;
            isEnumerableMap = true;
            break;
        }

        break;
    }
  }
  /// <summary>
  /// These three report whether the generic element descriptor is an enum, an array or a pointer,
  /// and they are false when there is no element descriptor.
  /// </summary>
  public bool _g4003
  {
    get
    {
      return genericElementInfo != null && genericElementInfo._g3449;
    }
  }
  public bool _g4004
  {
    get
    {
      return genericElementInfo != null && genericElementInfo._g3448;
    }
  }
  public bool _g4005
  {
    get
    {
      return genericElementInfo != null && genericElementInfo._g2767;
    }
  }
  /// <summary>
  /// Static, so it is shared by every instance. It is raised while an indexer result descriptor is
  /// built for a type whose indexer returns that same type, so the nested constructor skips indexer
  /// resolution instead of recursing without end. The finally block lowers it again.
  /// </summary>
  private static bool resolvingIndexer = false;
  /// <summary>
  /// Generic types and non-generic types are resolved separately. A generic type becomes indexable
  /// through its first argument only when _g3217 accepts the name and that argument is not empty. A
  /// non-generic type with indexers gets a descriptor for the first indexer's result type.
  /// </summary>
  private void ResolveIndexedTypes()
  {
    if (_g3447.Length > 0)
    {
      _g3445 = _g3195._g3217(_g155);
      if (_g3445)
      {
        string elementTypeSpec = Copyright_LorriVik_g2346.Copyright_LorriVik_g2361(_g3447);
        if (elementTypeSpec.Length == 0)
        {
          _g3445 = false;
          return;
        }
        else
        {
          // Marking the type as indexed here makes _g3999 report true for indexable generics, even
          // though they have no indexers of their own.
          _g3450 = true;
          string elementName;
          string elementGenerics;
          string elementArray;
          _g3195.Copyright_LorriVik_g3236(elementTypeSpec, out elementName, out elementGenerics, out elementArray);
          _g609 elementKind = _g4017.Copyright_LorriVik_g3911._g989(elementName);
          genericElementInfo = new Copyright_LorriVik_g3966(elementName, false, false, elementKind, false, elementGenerics, elementArray, new _g2374(), false);
          return;
        }
      }
    }
    else
    {
      if (_g3450 && !resolvingIndexer && indexers != null)
      {
        string indexerTypeName;
        string indexerGenerics;
        string indexerArray;
        _g3195.Copyright_LorriVik_g3236(indexers[0]._g905, out indexerTypeName, out indexerGenerics, out indexerArray);
        string simpleName = _g3195._g3244(indexerTypeName);
        // Compares the indexer's simple type name with the full name, or with the part after its
        // last dot. For example, a type "N.Row" whose indexer returns "Row" sets the flag.
        resolvingIndexer = _g155 == simpleName || _g2994._g3000(_g155, "." + simpleName);
        try
        {
          _g609 indexerKind = _g4017.Copyright_LorriVik_g3911._g989(indexerTypeName);
          indexerResultInfo = new Copyright_LorriVik_g3966(indexerTypeName, false, false, indexerKind, false, indexerGenerics, indexerArray, new _g2374(), false);
        }

        finally
        {
          resolvingIndexer = false;
        }
      }
    }
  }

  /// <summary>
  /// Looks for a subscript that starts at end. If one is found it appends the brackets to
  /// expression, moves end past them, reports the kind of indexing and returns the descriptor of
  /// the indexed value. It returns null when no subscript follows or when the type cannot be
  /// indexed. Example: for line "a[i].x" with expression "a" and end 1, it finds '[' at 1 and ']'
  /// at 3, so expression becomes "a[i]" and end becomes 4.
  /// </summary>
  private Copyright_LorriVik_g3966 GetIndexedInfo(ref string line, ref string expression, ref int end, out _g3443 indexKind)
  {
    indexKind = _g3443.None;
    if (_g3448)
    {
      if (end < line.Length && Copyright_LorriVik_g3026._g3088(line, end) == '[')
      {
        int openIndex = line.IndexOf('[', end);
        char nextChar = Copyright_LorriVik_g3026._g3088(line, openIndex + 1);
        // An immediately closed or comma-led bracket is a declaration such as "[]" or "[,]", not
        // an element access, so it is left alone.
        if (nextChar != ']' && nextChar != ',' && nextChar != '[')
        {
          int closeIndex;
          int rank;
          // _g199 also reports the rank found inside the brackets. Only a subscript with the
          // declared rank returns the element descriptor. Note that end has already moved past the
          // brackets before the rank is checked.
          closeIndex = _g172._g199(line, openIndex, Copyright_LorriVik_g3446, out rank);
          if (closeIndex > -1)
          {
            end = closeIndex + 1;
            if (rank == Copyright_LorriVik_g3446)
            {
              expression = expression + line.Substring(openIndex, 1 + closeIndex - openIndex);
              if (arrayElementInfo != null)
              {
                indexKind = _g3443.ArrayObjectType;
                return arrayElementInfo;
              }

              return null;
            }
          }
        }
      }
    }
    else
    {
      if (_g3445)
      {
        if (genericElementInfo == null)
        {
          return null;
        }

        if (end < line.Length && Copyright_LorriVik_g3026._g3088(line, end) == '[')
        {
          int openIndex = line.IndexOf('[', end);
          int closeIndex = _g172._g180(line, openIndex);
          if (closeIndex > -1)
          {
            // Unlike the array case, this appends text from end rather than from the bracket, so
            // any characters between them become part of the expression too.
            expression = expression + line.Substring(end, 1 + closeIndex - end);
            end = closeIndex + 1;
            indexKind = _g3443._g3207;
            return genericElementInfo;
          }
        }
      }
      else
      {
        if (indexerResultInfo != null)
        {
          if (end < line.Length && Copyright_LorriVik_g3026._g3088(line, end) == '[')
          {
            int openIndex = line.IndexOf('[', end);
            // An empty "[]" after a type with an indexer is not an access and yields null.
            if (Copyright_LorriVik_g3026._g3088(line, openIndex + 1) != ']')
            {
              int closeIndex = _g172._g180(line, openIndex);
              if (closeIndex > -1)
              {
                expression = expression + line.Substring(end, 1 + closeIndex - end);
                end = closeIndex + 1;
                indexKind = _g3443.NonGenericTypeWithIndexer;
                return indexerResultInfo;
              }
            }
          }
        }
      }
    }

    return null;
  }
  /// <summary>
  /// Converts one occurrence of this type's variable. start and end mark the identifier in line and
  /// are updated as the line is rewritten. typeExpression and context can select a more specific
  /// type. When convertPointersOnly is set, only the indirection and dereference markers are
  /// inserted. The method calls itself for an inner range found by _g1080, and elementInfo calls it
  /// again for enumerator elements.
  /// </summary>
  public void _g4009(ref string line, string context, ref int start, ref int end, string typeExpression, bool isLeftHandSide, bool convertPointersOnly)
  {
    string typeName = _g155;
    string genericArguments = _g3447;
    string arraySuffix = Copyright_LorriVik_g156;
    Copyright_LorriVik_g3966 info;
    bool isEnclosed;
    // A type refined from typeExpression in context takes precedence. Next, per-use generics
    // rebuild the descriptor with the generic arguments found for this context. Otherwise this
    // instance is used as it is.
    if (Copyright_LorriVik_g2346._g2350(typeExpression, _g2760, context, ref typeName, ref genericArguments, ref arraySuffix, false))
    {
      _g609 kind = _g4017.Copyright_LorriVik_g3911._g989(typeName);
      info = new Copyright_LorriVik_g3966(typeName, false, false, kind, false, genericArguments, arraySuffix, new _g2374(), false);
    }
    else
    {
      if (_g3997)
      {
        string contextGenerics = _g4017.Copyright_LorriVik_g3911._g3169(context);
        info = new Copyright_LorriVik_g3966(_g155, _g2767, false, typeKind, isStringLike, contextGenerics, Copyright_LorriVik_g156, new _g2374(), false);
      }
      else
      {
        info = this;
      }
    }

    // An enclosed identifier has its span widened by one on each side for the whole conversion.
    // The finally block narrows it again, even after an early return.
    isEnclosed = _g3195.Copyright_LorriVik_g3231(line, start, end);
    if (isEnclosed)
    {
      end = end + 1;
      start = start - 1;
    }

    try
    {
      string identifier = line.Substring(start, end - start);
      bool first;
      int innerStart;
      int innerEnd;
      if (!convertPointersOnly && _g1050._g1080(line, start, end, out innerStart, out innerEnd))
      {
        if (App._g83)
        {
          return;
        }

        // The inner range is converted first, with no context and as a normal (not left-hand) use.
        // The identifier is then searched for again. If the rewrite moved it, the outer conversion
        // stops, leaving start and end on its new place, or unchanged if it is no longer found.
        int innerEndExclusive = innerEnd + 1;
        _g4009(ref line, "", ref innerStart, ref innerEndExclusive, typeExpression, false, false);
        int newStart = Copyright_LorriVik_g3026._g3073(line, identifier, start, true);
        if (newStart != start)
        {
          if (newStart > -1)
          {
            start = newStart;
            end = start + identifier.Length;
          }

          return;
        }
      }

      first = true;
      // The first pass converts the identifier itself. Each later pass runs only while the current
      // descriptor can be indexed. GetIndexedInfo then extends identifier by one subscript and
      // switches to the element descriptor, so "m[k][j]" is converted as "m", then "m[k]", then
      // "m[k][j]". A null descriptor ends the method.
      while (first || (info._g3445 || (info.indexerResultInfo != null || info._g3448)))
      {
        if (first)
        {
          first = false;
        }
        else
        {
          _g3443 indexKind;
          info = info.GetIndexedInfo(ref line, ref identifier, ref end, out indexKind);
          if (info == null)
          {
            return;
          }
        }

        if (convertPointersOnly)
        {
          if (!info._g2767)
          {
            if (info._g2939)
            {
              _g477._g572(ref line, identifier, info._g155, "Indirection", false, ref start, ref end);
            }

            if (info._g2940)
            {
              _g477._g573(ref line, info._g155, "Dereference", end);
            }
          }
        }
        else
        {
          // The && binds tighter than ||, so this covers single-dimensional arrays, and
          // string-like types of any kind.
          if (info._g3448 && !info.isMultiDimensionalArray || info.isStringLike)
          {
            _g477.Copyright_LorriVik_g576(ref line, identifier, ref start, ref end);
          }

          ApplyTypeConversions(ref line, info, identifier, ref start, ref end);
          info.typeRewriter._g3909(ref line, ref start, ref end);
          if (info._g3448)
          {
            // At the end of the line, continue goes to the next pass. There GetIndexedInfo finds
            // no subscript and returns null, which ends the method.
            if (end >= line.Length)
            {
              continue;
            }

            if (Copyright_LorriVik_g721._g760(ref line, identifier, start, end))
            {
              return;
            }

            // If _g799 does not handle the access, the loop continues with the element descriptor.
            // If it does, conversion stops here.
            if (!_g798._g799(ref line, identifier, info._g155, start))
            {
              continue;
            }

            return;
          }

          _g2549 replacement;
          if (info.memberReplacements != null && MemberReplacements._g2592(ref line, info.memberReplacements, identifier, ref start, ref end, out replacement))
          {
            return;
          }

          // Numeric handling runs before the category chain and does not end the method. An enum
          // used as an index gets an int cast instead.
          if (info.isNumeric)
          {
            if (info.needsWideIntegerConversion)
            {
              _g477._g529(ref line, ref start, ref end);
            }

            _g477._g482(ref line, info._g155, ref start, ref end);
          }
          else
          {
            if (info._g3449)
            {
              CastEnumIndex(ref line, identifier, ref start, ref end);
            }
          }

          if (info.isString || info.isStringLike)
          {
            ConvertStringUsage(ref line, info.isString, info.isStringLike, info._g2767, isLeftHandSide, identifier, ref start, ref end);
          }
          else
          {
            if (info.isComplex)
            {
              _g1002._g1015(ref line, identifier, ref start, ref end);
            }
            else
            {
              if (info.isObject)
              {
                Copyright_LorriVik_g721._g769(ref line, identifier, ref start, ref end);
              }
              else
              {
                if (info.isSystemType)
                {
                  Copyright_LorriVik_g721._g770(ref line, identifier, ref start, ref end);
                }
                else
                {
                  if (info.isVector)
                  {
                    Copyright_LorriVik_g721.Copyright_LorriVik_g766(ref line, identifier, info._g3447, ref start, ref end);
                  }
                  else
                  {
                    if (info.isLinkedList)
                    {
                      Copyright_LorriVik_g721._g762(ref line, identifier, info._g3447, ref start, ref end);
                    }
                    else
                    {
                      if (info.isQueue)
                      {
                        Copyright_LorriVik_g721._g757(ref line, info._g3447, ref start, ref end);
                      }
                      else
                      {
                        if (info.isStack)
                        {
                          Copyright_LorriVik_g721._g758(ref line, info._g3447, ref start, ref end);
                        }
                        else
                        {
                          if (info.isMap)
                          {
                            Copyright_LorriVik_g721._g765(ref line, identifier, info._g3447, ref start, ref end, info._g155);
                          }
                          else
                          {
                            if (info.isSet)
                            {
                              Copyright_LorriVik_g721._g763(ref line, identifier, info._g3447, ref start, ref end);
                            }
                            else
                            {
                              if (info.isEnumerableCollection || info.isCharEnumerator)
                              {
                                Copyright_LorriVik_g721.Copyright_LorriVik_g771(ref line, identifier, info.isCharEnumerator, info.isEnumerableMap, ref start, ref end);
                                if (info.elementInfo != null)
                                {
                                  // When the enumerator is followed by ".Current", the element
                                  // conversion spans the identifier together with ".Current".
                                  // Otherwise the element conversion reuses the identifier's span.
                                  if (end < line.Length && Copyright_LorriVik_g3026._g3050(line, end, ".Current", false, true, true))
                                  {
                                    int currentEnd = end + ".Current".Length;
                                    info.elementInfo._g4009(ref line, context, ref start, ref currentEnd, "", isLeftHandSide, convertPointersOnly);
                                  }
                                  else
                                  {
                                    info.elementInfo._g4009(ref line, context, ref start, ref end, "", isLeftHandSide, convertPointersOnly);
                                  }
                                }
                              }
                              else
                              {
                                if (info.isException)
                                {
                                  Copyright_LorriVik_g721._g759(ref line, end);
                                }
                                else
                                {
                                  if (info.isTuple)
                                  {
                                    _g1002._g1008(ref line, identifier, info._g3447, ref start, ref end);
                                  }
                                  else
                                  {
                                    if (info.isWrappedPrimitive)
                                    {
                                      _g1002._g1010(ref line, identifier, info.firstTypeArgument, ref start, ref end);
                                    }
                                    else
                                    {
                                      if (info.Copyright_LorriVik_g3996)
                                      {
                                        Copyright_LorriVik_g721._g768(ref line, start, end);
                                      }
                                    }
                                  }
                                }
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    finally
    {
      if (isEnclosed)
      {
        start = start + 1;
        end = end - 1;
      }
    }
  }

  /// <summary>
  /// Conversions that every identifier gets before the category-specific ones. They adjust array
  /// assignment spacing, apply the pointer, string and array helpers, and optionally turn a plain
  /// assignment of a user-type value into initialization or copy construction. The order matters
  /// because _g929's result decides whether the copy rewrite is allowed.
  /// </summary>
  private static void ApplyTypeConversions(ref string line, Copyright_LorriVik_g3966 info, string identifier, ref int start, ref int end)
  {
    _g3195._g3242(ref line, identifier);
    if (info.isArray)
    line = Copyright_LorriVik_g3026._g3068(line, "]=", "] =", true, false, true);
    if (info.isArray)
    Copyright_LorriVik_g926._g927(ref line, identifier, ref start, ref end);
    bool converted = false;
    if (info._g2767 || info.isString || info.isArray)
    {
      converted = Copyright_LorriVik_g926._g929(ref line, identifier, info.isString || info.isArray, ref start, ref end);
    }

    if (info.isArray)
    Copyright_LorriVik_g926._g935(ref line, identifier, ref start, ref end);
    if (!info.isString && !info.isArray && !info.isByValueParameter && !info.isStringLike)
    {
      // The copy rewrite applies to non-pointers, to this and base, or to pointers that _g929 has
      // already converted. Strings, arrays, by-value parameters and string-like types are excluded
      // above.
      if (converted || !info._g2767 || identifier == "this" || identifier == "base")
      {
        if (Options.Copyright_LorriVik_g841._g860)
        {
          // Case one: the identifier is the first thing on the line and is directly followed by
          // "=", which hands the assignment to _g538. Case two: only the _g1179 text comes before
          // it and ';' follows, which is rewritten as copy construction.
          if (line.Substring(0, start).Trim().Length == 0 && Copyright_LorriVik_g3026._g3050(_g2994._g2995(line), 0, identifier + "=", false, false, true))
          {
            _g477._g538(ref line, identifier, info.typeKind, info._g2767, info._g155, info._g3447, converted);
          }
          else
          {
            if (line.Substring(0, start).Trim() == _g1138._g1179 && Copyright_LorriVik_g3026._g3088(line, end) == ';')
            {
              ConvertToCopyConstruction(ref line, identifier, info, ref start, ref end);
            }
          }
        }
      }
    }

    if (info.needsPostProcessing)
    Copyright_LorriVik_g926._g935(ref line, identifier, ref start, ref end);
  }
  /// <summary>
  /// Replaces the whole line with the _g3044 part of the line, then _g1179, then a constructor call
  /// that copies the identifier. Afterwards start and end point at the identifier inside the
  /// parentheses. Example: name "Foo", no generics, identifier "x" yields the _g3044 part + _g1179
  /// + " " + _g2524 + " Foo(x);", with start just after "(". Types rejected by TorbeLio._g3412 are
  /// left unchanged.
  /// </summary>
  private static void ConvertToCopyConstruction(ref string line, string identifier, Copyright_LorriVik_g3966 info, ref int start, ref int end)
  {
    if (Options.Copyright_LorriVik_g841._g860 && info._g4000)
    {
      if (TorbeLio._g3412(info._g155))
      return;
      string constructorCall = _g2487._g2524 + " " + info._g155 + info._g3447;
      line = Copyright_LorriVik_g3026._g3044(line) + _g1138._g1179 + " " + constructorCall + "(" + identifier + ");";
      start = _g2994._g3003(line, "(" + identifier + ")") + 1;
      end = start + identifier.Length;
      _g3954 typeInfo = _g4017.Copyright_LorriVik_g3911.Copyright_LorriVik_g3121(info._g155);
      // For a known type where _g2936 is not set, the CopyConstructor requirement is recorded
      // through _g2617.
      if (typeInfo != null && !typeInfo.Copyright_LorriVik_g2936)
      {
        _g2594._g2617(_g365.CopyConstructor);
      }
    }
  }
  /// <summary>
  /// If one of these characters comes right before the identifier, the string is an operand of a
  /// unary or arithmetic operator, so ConvertStringComparison leaves the comparison as it is.
  /// </summary>
  private static readonly List<char> precedingOperatorChars = new List<char>(){'+', '-', '!', '~', '*', '/', '%'};
  /// <summary>
  /// Steps for string uses, in order. String-like reads first go through _g502. For real strings, a
  /// relational comparison is rewritten and ends the method. A non-pointer read followed by a
  /// subscript assignment (with "=" after the brackets but not "==") goes to _g494 and ends it.
  /// Otherwise string-like values finish with _g501.
  /// </summary>
  private static void ConvertStringUsage(ref string line, bool isStringType, bool isStringLikeType, bool isPointerType, bool isLeftHandSide, string identifier, ref int start, ref int end)
  {
    if (isStringLikeType && !isLeftHandSide)
    {
      _g477._g502(ref line, identifier, start, end);
    }

    if (isStringType)
    {
      Copyright_LorriVik_g721._g753(ref line, identifier, ref start, ref end);
      if (ConvertStringComparison(ref line, identifier, start, end))
      {
        return;
      }
    }

    if (!isPointerType && !isLeftHandSide && Copyright_LorriVik_g3026._g3088(line, end) == '[')
    {
      int openIndex = line.IndexOf('[', end);
      int closeIndex = _g172._g180(line, openIndex);
      if (closeIndex > -1 && closeIndex + 1 < line.Length && Copyright_LorriVik_g3026._g3088(line, closeIndex + 1) == '=')
      {
        int equalsIndex = line.IndexOf('=', closeIndex + 1);
        if (equalsIndex + 1 < line.Length && Copyright_LorriVik_g3026._g3088(line, equalsIndex + 1) != '=')
        {
          _g477._g494(ref line, identifier, openIndex, closeIndex);
          return;
        }
      }
    }

    if (isStringLikeType)
    {
      _g477.Copyright_LorriVik_g501(ref line, ref start, ref end);
    }
  }
  /// <summary>
  /// Rewrites a relational comparison that starts with the string identifier into
  /// string.CompareOrdinal(identifier, operand) op 0. Shifts, template-like '&gt;' after '&lt;' or
  /// ',', identifiers after ')' and identifiers after an operator character are rejected. Example:
  /// "a&lt;b" becomes "a &lt; b". Then "a &lt; b" is replaced by "string.CompareOrdinal(a, b) &lt;
  /// 0", if _g3260 reads the operand as "b".
  /// </summary>
  private static bool ConvertStringComparison(ref string line, string identifier, int start, int end)
  {
    if (end < line.Length)
    {
      if (_g2994._g2997(line.Substring(0, start), ')'))
      {
        return false;
      }

      string op = "";
      char nextChar = Copyright_LorriVik_g3026._g3088(line, end);
      if (nextChar == '<')
      {
        if (Copyright_LorriVik_g3026._g3050(line, end, "<<", true, true, true))
        {
          return false;
        }

        // A space goes between the identifier and the operator. That puts the operator at end + 1,
        // and the offset computed below relies on this.
        line = Copyright_LorriVik_g3026._g3068(line, identifier + "<", identifier + " <", false, false, true);
        if (end < line.Length && Copyright_LorriVik_g3026._g3050(line, end, "<=", true, true, true))
        {
          op = "<=";
        }
        else
        {
          op = "<";
        }
      }
      else
      {
        if (nextChar == '>')
        {
          if (Copyright_LorriVik_g3026._g3050(line, end, ">>", true, true, true))
          {
            return false;
          }

          char previousChar;
          if (start > 0)
          {
            previousChar = Copyright_LorriVik_g3026._g3090(line, start - 1);
          }
          else
          {
            previousChar = '\x0';
          }

          // If a '<' or ',' comes right before the identifier, the '>' is taken to close a generic
          // argument list rather than to compare.
          if (previousChar != '<' && previousChar != ',')
          {
            line = Copyright_LorriVik_g3026._g3068(line, identifier + ">", identifier + " >", false, false, true);
            if (end < line.Length && Copyright_LorriVik_g3026._g3050(line, end, ">=", true, true, true))
            {
              op = ">=";
            }
            else
            {
              op = ">";
            }
          }
        }
      }

      if (op.Length > 0)
      {
        if (start > 0)
        {
          char previous = Copyright_LorriVik_g3026._g3090(line, start - 1);
          if (precedingOperatorChars.Contains(previous))
          {
            return false;
          }
        }

        // end + 1 skips the inserted space, and op.Length skips the operator. For "a <b" with end
        // 1 and "<", that is index 3, where a space is inserted.
        int afterOperator = end + 1 + op.Length;
        // An operator that ends the line has its right operand on the next line, so the
        // comparison is left as written.
        if (afterOperator >= line.Length)
        {
          return false;
        }
        if (line[afterOperator] != ' ')
        {
          line = line.Insert(afterOperator, " ");
        }

        int operatorIndex = _g2994._g3003(line, op, end);
        string operand = _g3195._g3260(line, operatorIndex + op.Length - 1, _g3193.None);
        // A comparison with null is not rewritten, but the method still returns true, so the
        // caller skips the other string handling.
        if (operand.Trim() != "null")
        {
          int operandEnd = _g2994._g3003(line, operand, operatorIndex) + operand.Length;
          line = Copyright_LorriVik_g3026._g3067(line, start, operandEnd - start, "string.CompareOrdinal(" + identifier + ", " + operand.Trim() + ") " + op + " 0");
        }

        return true;
      }
    }

    return false;
  }
  /// <summary>
  /// Casts an enum identifier to int when it is used as an array index. That means it directly
  /// follows '[', or it follows ',' and directly precedes ']', as the last index of a multi-index
  /// subscript. Example: "arr[e]" becomes "arr[(int)e]", with start and end moved back onto "e".
  /// </summary>
  private static void CastEnumIndex(ref string line, string identifier, ref int start, ref int end)
  {
    bool isIndex = false;
    if (start > 0)
    {
      if (Copyright_LorriVik_g3026._g3090(line, start - 1) == '[')
      {
        isIndex = true;
      }
      else
      {
        if (Copyright_LorriVik_g3026._g3090(line, start - 1) == ',' && end < line.Length && Copyright_LorriVik_g3026._g3088(line, end) == ']')
        {
          isIndex = true;
        }
      }
    }

    if (isIndex)
    {
      line = line.Insert(start, "(int)");
      start = Copyright_LorriVik_g3026._g3073(line, identifier, start, true);
      end = start + identifier.Length;
    }
  }
}
