/*
 * Classifies one declared type, given as a name, a type-argument string and an array suffix, and
 * converts each use of a variable of that type inside a source line. The constructor runs once and
 * sets the flags, the type mappings, the parameter references and the child references. For
 * arrays, element-typed generics and indexed items it also builds nested `_g4069` instances. The
 * static `_g4099` then walks the variable occurrence step by step, using `GetIndexedType` to move
 * into those nested instances. At each step it applies the converter, member conversions,
 * parameter references, field-initialization rewriting through `ConvertFieldInitialization` and
 * `GetLambdaBody`, child references and collection-specific rewrites. The only state shared
 * between instances is the static `isResolvingNestedGeneric` guard used while nested instances are
 * built.
 */
using System;
using System.Collections.Generic;
using ElvaLin;
using ElvaLin.PythonConverter.CommonConverterPython;
using ElvaLin.PythonConverter.CSharpCodeModel.ClassModel;
using ElvaLin.PythonConverter.TargetCode.Attribute;
using ElvaLin.PythonConverter.TargetCode.Class.Framework;

namespace ElvaLin.PythonConverter
{
    /// <summary>
    /// Fills the inherited members of `_g1207` (`_g493`, `_g1133`, `_g494`, `ElvaLin_g296`,
    /// `ElvaLin_g3461`, `_g3460`, `_g3462`, `_g3463`, `_g3459`, `_g1145`) and keeps its own flags,
    /// all fixed after construction, because later conversions only read them.
    /// </summary>
    internal sealed class _g4069 : _g1207
    {
        /// <summary>
        /// Built from the final name, arguments and suffix, after the `_g849._g855` replacement. It
        /// is the first thing applied at every step of `_g4099`.
        /// </summary>
        private readonly _g4014 typeConverter;
        /// <summary>
        /// True only when one of the two mapping fields below was found. It is looked up only on
        /// the constructor path where `ElvaLin_g4086` ends up false, so struct, object and `_g3462`
        /// types never have a mapping.
        /// </summary>
        private readonly bool hasTypeMapping;
        /// <summary>
        /// The constructor sets at most one of these two mappings. The source mapping is used only
        /// when neither a reference string nor a .NET name was resolved.
        /// </summary>
        private readonly _g3819 sourceTypeMapping;
        private readonly _g3819 dotNetTypeMapping;
        /// <summary>
        /// Set for names accepted by `_g3469._g3530` or `_g3469._g3547`. Such types skip
        /// element-type resolution and mapping lookup.
        /// </summary>
        private readonly bool isObjectType;
        private readonly bool isNullableType;
        private readonly bool isStringType;
        /// <summary>
        /// True whenever the type is neither string, object nor `_g3462`. This includes nullable
        /// and `IEnumerator` types, which then get the `_g2662._g2680` rewrite in `_g4099`.
        /// </summary>
        private readonly bool isOtherType;
        /// <summary>
        /// True when `ElvaLin_g1211` returned a declaration. Such types skip the per-parameter
        /// reference rewriting in `_g4099`.
        /// </summary>
        private readonly bool isDotNetDeclaredType;
        /// <summary>
        /// Result of `_g1212` for the final name and arguments. `_g4099` uses it only when
        /// `childIndex` is not negative, and a successful conversion ends that call.
        /// </summary>
        private readonly List<ElvaLin_g386> memberConversions;
        /// <summary>
        /// Filled only by `AddTypeReference`. It is read by `_g4089` and `_g4090` and handed to
        /// `_g1060.ElvaLin_g1066`. It starts empty, so both properties return true when nothing was
        /// added.
        /// </summary>
        private readonly List<_g1067> childReferences = new List<_g1067>();
        /// <summary>
        /// These collection flags are only ever set to true, by `AddTypeReference`. A type whose
        /// declaration chain touches several kinds therefore keeps all of them, and the branch
        /// order in `_g4099` decides which rewrite runs.
        /// </summary>
        private bool isDictionaryType;
        private bool isHashtable;
        private bool isConcurrentDictionary;
        private bool isListType;
        private bool isCollectionInterface;
        private bool isEnumerableInterface;
        /// <summary>
        /// Built only when an array suffix is present. It is the same type with an empty suffix, so
        /// its own constructor does not nest another array level.
        /// </summary>
        private _g4069 arrayBaseType;
        /// <summary>
        /// Built by `ResolveElementType` when `_g3459` holds for a generic type with a usable
        /// argument string. It is returned by `GetIndexedType` for indexing with brackets or
        /// `.get(`.
        /// </summary>
        private _g4069 elementType;
        /// <summary>
        /// Built by `ResolveElementType` for non-generic types with parameter references. It is
        /// exposed by `_g1208` and returned for `.get(` access.
        /// </summary>
        private _g4069 indexedItemType;
        /// <summary>
        /// Set together with the list or dictionary flag. It stops the per-parameter reference
        /// rewriting in `_g4099`.
        /// </summary>
        private bool isBuiltinCollection;
        /// <summary>
        /// Holds the `isDeclaration` argument unchanged. The same value is passed down to every
        /// nested instance.
        /// </summary>
        public readonly bool _g4085;
        /// <summary>
        /// Decided in the constructor. When true, no type mapping is looked up, though parameter
        /// references still are.
        /// </summary>
        public readonly bool ElvaLin_g4086;
        /// <summary>
        /// Set when the type name is one of the three `IEnumerator` spellings matched below.
        /// </summary>
        public readonly bool _g4087;

        /// <summary>
        /// The name, arguments and array suffix are stored in the inherited fields first, because
        /// `ElvaLin_g1211` and the lookups that follow read them. Classification then runs as a
        /// single chain where the first match wins, and nested instances are built last.
        /// </summary>
        public _g4069(string typeName, string typeArguments, string arraySuffix, _g1184 context, bool isDeclaration)
        {
            ElvaLin_g1216 = context;

            // `ElvaLin_g296` is derived only when arguments are present. Otherwise it keeps its
            // inherited value, and that value is what all the lookups below receive.
            if (typeArguments.Length > 0)
            {
                _g1133 = typeArguments;
                ElvaLin_g296 = _g2607.ElvaLin_g2616(_g1133);
            }

            // An array suffix marks the type as an array. The suffix is normalized through
            // `_g3867.ElvaLin_g3906` before it is stored. `_g3460`, derived from it with `'['`, is
            // the indexing level that `GetIndexedType` later requires for a full array access.
            if (arraySuffix.Length > 0)
            {
                ElvaLin_g3461 = true;
                string str = arraySuffix;
                _g3867.ElvaLin_g3906(ref str);
                _g494 = str;
                _g3460 = _g3372._g3439(_g494, '[');
            }
            _g493 = typeName;
            // Resolves the name into an optional using-directive reference, an optional
            // declaration, a reference string and a .NET name. The rest of the constructor chooses
            // its branches from these four results.
            ElvaLin_g1211(isDeclaration, out _g4054 typeReferenceFromUsingDirective, out _g290 dotNetTypeFromDeclaration, out string typeReferenceString, out string dotNetName);
            // Null when no using-directive reference exists. A null value makes
            // `AddDeclarationReferences` skip its first part.
            ElvaLin_g576 typeDeclaration = typeReferenceFromUsingDirective != null ? typeReferenceFromUsingDirective._g295 : null;
            _g4085 = isDeclaration;

            // `_g849._g855` may swap the name and arguments. Member conversions and the converter
            // are built after this call so that they see the swapped values.
            if (_g849._g855(_g493, _g1133, out string memberType, out string memberArgType))
            {
                _g493 = memberType;
                _g1133 = memberArgType;
            }
            memberConversions = _g1212(_g493, _g1133, typeDeclaration);
            isDotNetDeclaredType = dotNetTypeFromDeclaration != null;
            typeConverter = new _g4014(_g493, _g1133, _g494);

            // Only one branch of this chain runs. A reference string of `"System.Object"` falls
            // through every branch, so it records no reference and sets no flag here.
            bool lIsStructOrClassType = false;
            if (_g3469._g3530(_g493))
            {
                lIsStructOrClassType = true;
                isObjectType = true;
            }
            else if (_g3469._g3547(_g493))
            {
                isObjectType = true;
            }
            else if (dotNetTypeFromDeclaration != null && dotNetTypeFromDeclaration._g294 == _g549.EnumType)
            {
                _g3462 = true;
            }
            else if (typeReferenceFromUsingDirective != null && typeReferenceFromUsingDirective._g294 == _g549.EnumType)
            {
                _g3462 = true;
            }
            else if (_g493 == "IEnumerator" || _g493 == "System.Collections.Generic.IEnumerator" || _g493 == "System.Collections.IEnumerator") 
            {
                _g4087 = true;
            }
            else if (typeReferenceString.Length > 0 && typeReferenceString == "System.Nullable")
            {
                isNullableType = true;
                if (_g1133.Length > 0)
                    lIsStructOrClassType = _g3469._g3530(_g2607._g2622(_g1133));
            }
            else if (typeReferenceString != "System.Object")
            {
                if (typeReferenceString == "System.String")
                {
                    isStringType = true;
                }
                else
                {
                    AddTypeReference(_g493, ElvaLin_g296);

                    if (typeReferenceString.Length == 0)
                        AddDeclarationReferences(typeDeclaration, _g493, ElvaLin_g296, typeReferenceFromUsingDirective != null);
                }
            }

            // `isOtherType` is evaluated after the chain, so it covers every case that set none of
            // string, object or `_g3462`.
            if (!isStringType && !isObjectType && !_g3462)
                isOtherType = true;

            // Struct or class types, object types, names matched by `_g3469.ElvaLin_g3541` and
            // `_g3462` types are never marked by `ElvaLin_g4086`. The remaining types are marked
            // when they are a .NET struct with a non-empty .NET name, or when
            // `_g4103._g3835._g138` accepts the name.
            if (lIsStructOrClassType || isObjectType || _g3469.ElvaLin_g3541(_g493))
            {
                ElvaLin_g4086 = false;
            }
            else if (_g3462)
            {
                ElvaLin_g4086 = false;
            }
            else
            {
                if (dotNetTypeFromDeclaration != null && dotNetTypeFromDeclaration._g294 == _g549.DotNetStructType)
                {
                    if (dotNetName.Length > 0)
                        ElvaLin_g4086 = true;
                    else
                        ElvaLin_g4086 = false;
                }
                else if (_g4103._g3835._g138(_g493))
                {
                    ElvaLin_g4086 = true;
                }

                // Mapping lookup follows a fixed priority: the reference string first, then the
                // .NET name, then the source name. Only the source lookup fills
                // `sourceTypeMapping`.
                if (!ElvaLin_g4086)
                {
                    if (typeReferenceString.Length > 0)
                    {
                        dotNetTypeMapping = _g3834._g3835._g3837(typeReferenceString, ElvaLin_g296);
                        hasTypeMapping = dotNetTypeMapping != null;
                    }
                    else if (dotNetName.Length > 0)
                    {
                        dotNetTypeMapping = _g3834._g3835._g3838(dotNetName, ElvaLin_g296);
                        hasTypeMapping = dotNetTypeMapping != null;
                    }
                    else
                    {
                        sourceTypeMapping = _g4103._g3835._g4134(_g493, ElvaLin_g296);
                        hasTypeMapping = sourceTypeMapping != null;
                    }
                }

                // Without a mapping, parameter references are fetched with the same priority, with
                // the using-directive reference and then `_g1879._g129` as further fallbacks.
                // `_g3463` is true only for a non-empty result list.
                if (!hasTypeMapping)
                {
                    if (typeReferenceString.Length > 0)
                    {
                        _g1145 = _g3834._g3835._g130(typeReferenceString, ElvaLin_g296);
                    }
                    else if (dotNetName.Length > 0)
                    {
                        _g1145 = _g3834._g3835.ElvaLin_g131(dotNetName, ElvaLin_g296);
                    }
                    else if (typeReferenceFromUsingDirective != null)
                    {
                        _g1145 = _g4103._g3835._g232(typeReferenceFromUsingDirective._g297, ElvaLin_g296);
                    }
                    else
                    {
                        _g1145 = _g1879._g129(_g493, ElvaLin_g296);
                    }

                    _g3463 = _g1145 != null && _g1145.Count > 0;
                }
            }

            // Arrays get their base type here and never resolve an element type. Other types
            // resolve one only when they are not object, string, mapped, `_g3462` or nullable.
            if (_g494.Length > 0)
            {
                arrayBaseType = new _g4069(_g493, _g1133, "", this.ElvaLin_g1216, isDeclaration);
            }
            else
            {
                if (!isObjectType && !isStringType && !hasTypeMapping && !_g3462 && !isNullableType)
                    ResolveElementType(isDeclaration);
            }
        }

        /// <summary>
        /// True for strings, arrays and types that have parameter references.
        /// </summary>
        public bool _g4088
        {
            get { return isStringType || this.ElvaLin_g3461 || _g3463; }
        }

        /// <summary>
        /// False as soon as any child reference has the `OpIncrement` kind. Otherwise true,
        /// including when no child references exist.
        /// </summary>
        public bool _g4089
        {
            get
            {
                if (childReferences != null)
                {
                    foreach (_g1067 childRef in childReferences)
                        if (childRef._g1069 == _g1059.OpIncrement)
                            return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Same scan as `_g4089`, but for the `OpDecrement` kind.
        /// </summary>
        public bool _g4090
        {
            get
            {
                if (childReferences != null)
                {
                    foreach (_g1067 childRef in childReferences)
                        if (childRef._g1069 == _g1059.OpDecrement)
                            return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Prefers the source mapping over the .NET mapping. Returns false with a null output
        /// whenever `hasTypeMapping` is false.
        /// </summary>
        public bool ElvaLin_g4091(out _g3819 typeMapping)
        {
            if (hasTypeMapping)
            {
                if (sourceTypeMapping != null)
                {
                    typeMapping = sourceTypeMapping;
                    return true;
                }
                if (dotNetTypeMapping != null)
                {
                    typeMapping = dotNetTypeMapping;
                    return true;
                }
                typeMapping = null;
                return false;
            }
            typeMapping = null;
            return false;
        }

        /// <summary>
        /// Adds the declaration's own name, then the references reached from it. For names that
        /// `ElvaLin_g1281._g1287` does not match against `"System."`, it either follows the
        /// using-directive reference `_g3020` finds or takes the references from `ElvaLin_g141`. A
        /// second pass then covers descendants or the type name itself. Every name found goes
        /// through `AddTypeReference`, so flags and child references accumulate.
        /// </summary>
        private void AddDeclarationReferences(ElvaLin_g576 declaration, string typeName, int genericCount, bool includeDescendants)
        {
            if (declaration != null)
            {
                AddTypeReference(declaration._g579, declaration.ElvaLin_g296);

                if (!ElvaLin_g1281._g1287(declaration._g579, "System."))
                {
                    // Following a using-directive reference adds every local declaration of the
                    // referenced type. The method then calls itself on that reference with
                    // descendants included.
                    if (_g4103._g3835._g3020(declaration._g579, declaration.ElvaLin_g296, out _g4054 typeReferenceFromUsingDirective))
                    {
                        HashSet<ElvaLin_g576> localDeclarations = new HashSet<ElvaLin_g576>();
                        _g4103._g3835._g3025(typeReferenceFromUsingDirective._g297, typeReferenceFromUsingDirective.ElvaLin_g296, localDeclarations);
                        foreach (ElvaLin_g576 localDeclaration in localDeclarations)
                        {
                            AddTypeReference(localDeclaration._g579, localDeclaration.ElvaLin_g296);
                        }
                        // When `App._g58` is set, it returns before the recursive call and before
                        // the descendant pass below.
                        if (App._g58) return;
                        AddDeclarationReferences(typeReferenceFromUsingDirective._g295, typeReferenceFromUsingDirective._g297, typeReferenceFromUsingDirective.ElvaLin_g296, true);
                    }
                    else
                    {
                        HashSet<_g1147> typeReferences = _g3834._g3835.ElvaLin_g141(declaration._g579, declaration.ElvaLin_g296);
                        if (typeReferences != null)
                        {
                            foreach (_g1147 typeReference in typeReferences)
                            {
                                AddTypeReference(typeReference._g297, typeReference.ElvaLin_g296);
                            }
                        }
                    }
                }
            }

            // `includeDescendants` is true when the constructor found a using-directive reference,
            // and on every recursive call. Descendant declarations found by `_g3024` are
            // registered along with their own references.
            if (includeDescendants)
            {
                HashSet<ElvaLin_g576> descendantDeclarations = new HashSet<ElvaLin_g576>();
                _g4103._g3835._g3024(typeName, genericCount, descendantDeclarations);
                foreach (ElvaLin_g576 descendantDeclaration in descendantDeclarations)
                {
                    AddTypeReference(descendantDeclaration._g579, descendantDeclaration.ElvaLin_g296);

                    if (!ElvaLin_g1281._g1287(descendantDeclaration._g579, "System."))
                    {
                        HashSet<_g1147> typeReferences = _g3834._g3835.ElvaLin_g141(descendantDeclaration._g579, descendantDeclaration.ElvaLin_g296);
                        if (typeReferences != null)
                        {
                            foreach (_g1147 typeReference in typeReferences)
                            {
                                AddTypeReference(typeReference._g297, typeReference.ElvaLin_g296);
                            }
                        }
                    }
                }
            }
            else if (!ElvaLin_g1281._g1287(typeName, "System."))
            {
                HashSet<_g1147> typeReferences = _g3834._g3835.ElvaLin_g141(typeName, genericCount);
                if (typeReferences != null)
                {
                    foreach (_g1147 typeReference in typeReferences)
                    {
                        AddTypeReference(typeReference._g297, typeReference.ElvaLin_g296);
                    }
                }
            }
        }

        /// <summary>
        /// Sets collection flags for names that `ElvaLin_g351` recognises. Hashtable and
        /// ConcurrentDictionary are told apart by their exact short or full spelling. Interface
        /// names return before the child lookup, so `ICollection` and `IEnumerable` never add child
        /// references.
        /// </summary>
        private void AddTypeReference(string typeName, int genericCount)
        {
            if (ElvaLin_g351._g384(typeName))
            {
                isListType = true;
                isBuiltinCollection = true;
            }
            else if (ElvaLin_g351._g385(typeName))
            {
                isDictionaryType = true;
                isBuiltinCollection = true;

                if (typeName == "Hashtable" || typeName == "System.Collections.Hashtable")
                {
                    isHashtable = true;
                }
                else if (typeName == "ConcurrentDictionary" || typeName == "System.Collections.Concurrent.ConcurrentDictionary")
                {
                    isConcurrentDictionary = true;
                }
            }
            else
            {
                switch (typeName)
                {
                    case "ICollection":
                    case "System.Collections.Generic.ICollection":
                        isCollectionInterface = true;
                        return;
                    case "IEnumerable":
                    case "System.Collections.Generic.IEnumerable":
                    case "System.Collections.IEnumerable":
                        isEnumerableInterface = true;
                        return;
                }

                // Child reference declarations from `_g4103._g3835._g4122` are appended, not
                // replaced, so repeated calls along a declaration chain collect them all.
                List<_g1067> childRefDeclarations = _g4103._g3835._g4122(typeName, genericCount, out _);
                if (childRefDeclarations != null)
                    childReferences.AddRange(childRefDeclarations);
            }
        }

        /// <summary>
        /// True only when an element type exists and has parameter references.
        /// </summary>
        public bool _g4094
        {
            get { return elementType != null && elementType._g3463; }
        }
        /// <summary>
        /// True only when an element type exists and has `_g3462` set.
        /// </summary>
        public bool _g4095
        {
            get { return elementType != null && elementType._g3462; }
        }

        /// <summary>
        /// Reports the indexed item's name and arguments, always with an empty suffix. With
        /// `nested` set and a second indexed level present, it reports that second level instead.
        /// It returns false with three empty strings when there is no indexed item type.
        /// </summary>
        protected override bool _g1208(bool nested, out string typeName, out string typeArguments, out string arraySuffix)
        {
            if (indexedItemType != null)
            {
                if (nested && indexedItemType.indexedItemType != null)
                {
                    typeName = indexedItemType.indexedItemType._g493;
                    typeArguments = indexedItemType.indexedItemType._g1133;
                    arraySuffix = "";
                }
                else
                {
                    typeName = indexedItemType._g493;
                    typeArguments = indexedItemType._g1133;
                    arraySuffix = "";
                }

                return true;
            }
            else
            {
                typeName = "";
                typeArguments = "";
                arraySuffix = "";
                return false;
            }
        }
        /// <summary>
        /// Shared by all instances. It is set while an indexed item type is built whose name
        /// matches this type, so that the nested constructor skips building its own indexed item,
        /// and it is cleared in `finally` even if construction throws.
        /// </summary>
        static bool isResolvingNestedGeneric; // in case of nested classes in generics
        /// <summary>
        /// Two cases. A generic type that `ElvaLin_g3111` accepts builds `elementType` from its
        /// argument string, unless that string is empty or contains `'('` according to `_g1285`, in
        /// which case `_g3459` is withdrawn. A non-generic type with parameter references builds
        /// `indexedItemType` from the `_g1117` of the first reference.
        /// </summary>
        private void ResolveElementType(bool isDeclaration)
        {
            if (_g1133.Length > 0)
            {
                _g3459 = ElvaLin_g3091.ElvaLin_g3111(_g493);
                if (_g3459)
                {
                    string paramTypeString = _g2607._g2622(_g1133);
                    if (paramTypeString.Length == 0)
                    {
                        _g3459 = false;
                    }
                    else if (ElvaLin_g1281._g1285(paramTypeString, '('))
                    {
                        _g3459 = false;
                    }
                    else
                    {
                        // Each nested instance gets a fresh `_g1184` context rather than this
                        // instance's context.
                        _g3463 = true;
                        ElvaLin_g3091._g3130(paramTypeString, out string memberType, out string memberArgType, out string memberNullable);
                        elementType = new _g4069(memberType, memberArgType, memberNullable, new _g1184(), isDeclaration);
                    }
                }
            }
            else if (_g3463 && !isResolvingNestedGeneric && _g1145 != null)
            {
                ElvaLin_g3091._g3130(_g1145[0]._g1117, out string memberType, out string memberArgType, out string memberNullable);
                string noGenerics = ElvaLin_g3091._g3138(memberType);
                // The guard is set when the member type without generics equals this name or is
                // matched by `_g1289` against `"."` plus that name. For example, `_g493` of
                // `"Node"` and a member `"Outer.Node"` would set it.
                isResolvingNestedGeneric = _g493 == noGenerics || ElvaLin_g1281._g1289(_g493, "." + noGenerics);
                try { indexedItemType = new _g4069(memberType, memberArgType, memberNullable, new _g1184(), isDeclaration); }
                finally { isResolvingNestedGeneric = false; }
            }
        }

        /// <summary>
        /// Consumes one indexing step that starts at `end`. It appends the consumed text to
        /// `declaredVariable`, moves `end` past it, and returns the type of the indexed value, or
        /// null when nothing matches. The checks go in priority order: array, then element-typed
        /// generic, then indexed item through `.get(`.
        /// </summary>
        private _g4069 GetIndexedType(ref string line, ref string declaredVariable, ref int end, out _g3457 indexKind)
        {
            indexKind = _g3457.None;
            if (ElvaLin_g3461)
            {
                if (end < line.Length && _g3372.ElvaLin_g3441(line, end) == '[')
                {
                    int start = line.IndexOf('[', end);
                    char currentChar = _g3372.ElvaLin_g3441(line, start + 1);
                    // An empty index, or one beginning with `','` or `'['`, is not treated as
                    // element access.
                    if (currentChar != ']' && currentChar != ',' && currentChar != '[')
                    {
                        int argEnd = _g512._g539(line, start, _g3460, out int indexingLevel);
                        if (argEnd > -1)
                        {
                            end = argEnd + 1;

                            // The base type is returned only when `_g539` reports the same
                            // indexing level as `_g3460`, meaning the access covers the declared
                            // array depth.
                            if (indexingLevel == _g3460)
                            {
                                declaredVariable = declaredVariable + line.Substring(start, 1 + argEnd - start);

                                if (arrayBaseType != null)
                                {
                                    indexKind = _g3457.ArrayObjectType;
                                    return arrayBaseType;
                                }
                                return null;
                            }
                        }
                    }
                }
            }
            else if (_g3459)
            {
                if (elementType == null) return null;

                // If `_g520` returns 4 for the bracket at index 2 of `"xs[0].foo"`, then with
                // `end` 2 the variable `declaredVariable` `"xs"` becomes `"xs[0]"` and `end`
                // becomes 5.
                if (end < line.Length)
                {
                    if (_g3372.ElvaLin_g3441(line, end) == '[')
                    {
                        int start = line.IndexOf('[', end);
                        int closeEnd = _g512._g520(line, start);
                        if (closeEnd > -1)
                        {
                            declaredVariable = declaredVariable + line.Substring(end, 1 + closeEnd - end);
                            end = closeEnd + 1;
                            indexKind = _g3457.ElvaLin_g3101;
                            return elementType;
                        }
                    }
                    else if (_g3372._g3402(line, end, ".get(", false, true, true))
                    {
                        int start = line.IndexOf('(', end);
                        int closeEnd = _g512._g520(line, start);
                        if (closeEnd > -1)
                        {
                            declaredVariable = declaredVariable + line.Substring(end, 1 + closeEnd - end);
                            end = closeEnd + 1;
                            indexKind = _g3457.ElvaLin_g3101;
                            return elementType;
                        }
                    }
                }
            }
            else if (indexedItemType != null && end < line.Length && _g3372._g3402(line, end, ".get(", false, true, true))
            {
                int start = line.IndexOf('(', end);
                if (_g3372.ElvaLin_g3441(line, start + 1) != ')')
                {
                    int closeEnd = _g512._g520(line, start);
                    if (closeEnd > -1)
                    {
                        declaredVariable = declaredVariable + line.Substring(end, 1 + closeEnd - end);
                        end = closeEnd + 1;
                        indexKind = _g3457.NonGenericTypeWithIndexer;
                        return indexedItemType;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Converts one occurrence of a variable, spanning `start` to `end`, in `line`. The span
        /// may grow as indexing steps are consumed. It loops over nested types so that, for
        /// example, an indexed list element is converted with the element's own type after the list
        /// itself.
        /// </summary>
        public static void _g4099(_g4069 typeInfo, ref string line, bool isAssignment, ref int start, ref int end, string currentClass, List<string> usedNames, ref int childIndex, ElvaLin_g3966._g3968 context)
        {
            bool leftIsApostropheStart = ElvaLin_g3091._g3125(line, start, end);

            // The span is widened by one character on each side here, and the `finally` block
            // shifts it back by one on each side, so that happens on early returns too.
            if (leftIsApostropheStart)
            {
                end = end + 1;
                start = start - 1;
            }

            try
            {
                string declaredVariable = line.Substring(start, end - start);

                // When `_g1804._g1833` finds a bracketed part, that part is converted first
                // through a recursive call with `isAssignment` false. The variable is then
                // searched for again because the line may have changed. If it moved, only the span
                // is updated and the method stops.
                if (_g1804._g1833(line, start, end, out int openPeriodIndex, out int closeBracketIndex))
                {
                    if (App._g58) return;
                    int methodCallBracketStart = closeBracketIndex + 1;
                    _g4099(typeInfo, ref line, false, ref openPeriodIndex, ref methodCallBracketStart, currentClass, usedNames, ref childIndex, context);
                    int newPos = _g3372.ElvaLin_g3426(line, declaredVariable, start, true);
                    if (newPos != start)
                    {
                        if (newPos > -1)
                        {
                            start = newPos;
                            end = start + declaredVariable.Length;
                        }

                        return;
                    }
                }

                // The first pass uses the given type. Each later pass steps into the indexed type,
                // and the method ends once no further indexing step matches. Types that cannot be
                // indexed leave the loop after one pass.
                bool hasConverted = true;

                while (hasConverted || typeInfo._g3459 || typeInfo.indexedItemType != null || typeInfo.ElvaLin_g3461)
                {
                    if (hasConverted)
                    {
                        hasConverted = false;
                    }
                    else
                    {
                        typeInfo = typeInfo.GetIndexedType(ref line, ref declaredVariable, ref end, out _);
                        if (typeInfo == null) return;
                    }

                    typeInfo.typeConverter._g4023(ref line, currentClass, ref start, ref end);

                    // Arrays get only the converter and `ElvaLin_g351._g355`. Member conversions,
                    // mappings and collection rewrites apply to the element type on a later pass.
                    if (typeInfo.ElvaLin_g3461)
                    {
                        ElvaLin_g351._g355(ref line, declaredVariable, ref start, ref end);
                    }
                    else
                    {
                        if (typeInfo.memberConversions != null && childIndex > -1 && _g415.ElvaLin_g426(ref line, typeInfo.memberConversions, declaredVariable, ref start, ref end, out _, context))
                        {
                            return;
                        }

                        // Per-parameter rewriting is skipped for declared .NET types and for
                        // built-in collections.
                        if (typeInfo._g3463 && typeInfo._g1145 != null)
                        {
                            if (!typeInfo.isDotNetDeclaredType && !typeInfo.isBuiltinCollection)
                            {
                                foreach (_g1113 parameterRef in typeInfo._g1145)
                                {
                                    parameterRef.ElvaLin_g1121(ref line, declaredVariable, ref start, ref end);
                                }
                            }
                        }

                        // Mapped types stop after field-initialization handling. A rewrite returns
                        // at once, and otherwise `continue` skips the child-reference and
                        // collection steps for this pass.
                        if (typeInfo.hasTypeMapping)
                        {
                            if (typeInfo.sourceTypeMapping != null || typeInfo.dotNetTypeMapping != null)
                            {
                                if (!ConvertFieldInitialization(ref line, start, end, typeInfo, typeInfo._g493, typeInfo._g1133))
                                    continue;
                                return;
                            }
                        }

                        if (typeInfo.childReferences.Count > 0)
                        {
                            _g1060.ElvaLin_g1066(ref line, declaredVariable, typeInfo._g493, typeInfo.childReferences, usedNames, ref childIndex, ref start, ref end);
                        }

                        if (typeInfo.isOtherType)
                        {
                            _g2662._g2680(ref line, declaredVariable, ref start, ref end);
                        }

                        // Only the first matching kind is rewritten, in the order string, list,
                        // enumerable, dictionary, collection. For example, a type flagged as both
                        // list and dictionary gets only the list rewrite.
                        if (typeInfo.isStringType)
                        {
                            ElvaLin_g351.ElvaLin_g376(ref line, declaredVariable, ref start, ref end);
                        }
                        else if (typeInfo.isListType)
                        {
                            ElvaLin_g351._g382(ref line, declaredVariable, ref start, ref end);

                            // The single argument of `.append(` is converted with the element
                            // type's converter and written back between the parentheses. For
                            // `"xs.append(v)"`, if `_g520` returns 11 for the `'('` at 9, the one
                            // character at 10 is replaced.
                            if (end < line.Length && _g3372._g3402(line, end, ".append(", false, true, true))
                            {
                                int pos = line.IndexOf('(', end);
                                int closeEnd = _g512._g520(line, pos);
                                if (closeEnd > -1)
                                {
                                    string argList = _g512._g518(line, pos, closeEnd);
                                    if (argList.Length > 0 && _g3372._g3422(argList, ',', false).Length == 1 && typeInfo.elementType != null)
                                    {
                                        string arg = argList;
                                        if (arg.Length > 0 && typeInfo.elementType.typeConverter.ElvaLin_g4021(ref arg, currentClass, isAssignment, false))
                                        {
                                            line = ElvaLin_g1281._g1283(line, pos + 1, closeEnd - pos - 1, arg);
                                        }
                                    }
                                }
                            }
                            else if (end < line.Length && _g3372._g3402(line, end, ".insert(", false, true, true))
                            {
                                int pos = line.IndexOf('(', end);
                                int closeEnd = _g512._g520(line, pos);
                                if (closeEnd > -1)
                                {
                                    string argList = _g512._g518(line, pos, closeEnd);
                                    if (argList.Length > 0)
                                    {
                                        string[] args = _g3372._g3422(argList, ',', false);
                                        if (args.Length == 2 && typeInfo.elementType != null)
                                        {
                                            string value = args[1].Trim();
                                            if (value.Length > 0 && typeInfo.elementType.typeConverter.ElvaLin_g4021(ref value, currentClass, isAssignment, false))
                                            {
                                                line = ElvaLin_g1281._g1283(line, pos + 1, closeEnd - pos - 1, args[0].Trim() + ", " + value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (typeInfo.isEnumerableInterface)
                        {
                            ElvaLin_g351._g380(ref line, declaredVariable, ref start, ref end);
                        }
                        else if (typeInfo.isDictionaryType)
                        {
                            ElvaLin_g351._g383(ref line, declaredVariable, ref start, ref end, typeInfo.isConcurrentDictionary, typeInfo.isHashtable);
                        }
                        else if (typeInfo.isCollectionInterface)
                        {
                            ElvaLin_g351.ElvaLin_g381(ref line, declaredVariable, ref start, ref end);
                        }
                    }
                }
            }
            finally
            {
                if (leftIsApostropheStart)
                {
                    start = start + 1;
                    end = end - 1;
                }
            }
        }

        /// <summary>
        /// Rewrites an initialization `"= value"` that follows the variable into
        /// `varType(conversion, self)`, `varType(conversion, None)` or `varType(lambda args : body,
        /// None)`. It returns true when it decided on a conversion. It returns false for
        /// comparisons with `==`, for text before the variable other than the bare declared type,
        /// and for values it does not recognise.
        /// </summary>
        private static bool ConvertFieldInitialization(ref string line, int start, int end, _g4069 typeInfo, string typeName, string typeArguments)
        {
            if (end >= line.Length) return false;

            if (_g3372.ElvaLin_g3441(line, end) == '=')
            {
                int equals = line.IndexOf('=', end);
                if (equals + 1 < line.Length && line[equals + 1] == '=')
                {
                    return false;
                }

                // The text before the variable must be empty or exactly type name plus arguments.
                // For example, `"Foo x = ..."` with type `"Foo"` and no arguments passes.
                if (line.Substring(0, start).Trim().Length > 0 && line.Substring(0, start).Trim() != typeName + typeArguments)
                {
                    return false;
                }

                if (_g3372.ElvaLin_g3441(line, equals + 1) == '(')
                {
                    int pos = line.IndexOf('(', equals + 1);
                    int closeEnd = _g512._g520(line, pos);
                    // For `"x = (y);"`, `pos` is 4, and if `_g520` gives 6, then 6 + 2 equals the
                    // length 8. The closing bracket is removed first so that `pos` still points at
                    // the opening one, giving `"x = y;"`.
                    if (closeEnd > 0 && closeEnd + 2 == line.Length && line[closeEnd + 1] == ';')
                    {
                        // remove the parentheses around the initialization value
                        line = line.Remove(closeEnd, 1);
                        line = line.Remove(pos, 1);
                    }
                }

                string methodCall = _g2635._g2645(line, equals + 1);

                int lambdaPos = -1;
                string lambdaArgs = "";
                bool isLambdaExpression = false;
                bool isConversion = false;
                string conversionType = "";
                bool forceDoubleBuiltinType = false;

                string initValue = "";

                // For `new`, `_g1729` reports either a conversion type or argument brackets. When
                // brackets contain an arrow, only the parameter names, passed through `_g2642`,
                // are kept. Without a conversion type and without brackets the method returns
                // false.
                if (methodCall == "new")
                {
                    int newPos = ElvaLin_g1281._g1292(line, "new", equals + 1);
                    _g1727._g1729(line, newPos, out conversionType, out forceDoubleBuiltinType, out int argsStart, out int argsEnd, out bool hasArgsBrackets);
                    if (conversionType.Length > 0)
                        isConversion = true;
                    else if (hasArgsBrackets)
                    {
                        lambdaPos = ElvaLin_g1281._g1292(line, "=>", argsStart);
                        if (lambdaPos > argsStart)
                        {
                            // Keeps only the parameter names, as for a lambda assigned directly.
                            string lamArgs = line.Substring(argsStart, lambdaPos - argsStart).Trim();
                            if (lamArgs.Length > 1 && lamArgs[0] == '(' && lamArgs[lamArgs.Length - 1] == ')')
                                lamArgs = lamArgs.Substring(1, lamArgs.Length - 2).Trim();
                            if (lamArgs.Length > 0)
                            {
                                string[] lamArgList = _g3372._g3422(lamArgs, ',', false);
                                for (int i = 0; i < lamArgList.Length; i++)
                                {
                                    if (i > 0)
                                        lambdaArgs += ", ";
                                    lambdaArgs += _g2635._g2642(lamArgList[i].Trim(), -1);
                                }
                            }
                        }
                        if (argsEnd > -1)
                            isLambdaExpression = true;
                    }
                    else
                        return false;
                }
                else if (conversionType.Length == 0)
                {
                    // An empty method call followed by `'('` is a parenthesized parameter list,
                    // which must be followed by `"=>"` or the method returns false. Default values
                    // stay attached, so `"(a, b=1) => a+b"` gives `"a, b = 1"` when `_g2642`
                    // leaves the names unchanged.
                    if (methodCall.Length == 0)
                    {
                        // lambda with parenthesized parameters
                        if (_g3372.ElvaLin_g3441(line, equals + 1) == '(')
                        {
                            int pos = line.IndexOf('(', equals + 1);
                            int argsEnd = _g512._g520(line, pos);
                            if (argsEnd > -1 && argsEnd < line.Length - 1)
                            {
                                if (_g3372._g3402(line, argsEnd + 1, "=>", true, true, true))
                                {
                                    lambdaPos = ElvaLin_g1281._g1292(line, "=>", argsEnd + 1);
                                    // This requires some text after the arrow before the last
                                    // character of the line. Without it no body is extracted, and
                                    // the lambda produces no rewrite.
                                    isLambdaExpression = lambdaPos + 2 < line.Length - 1;
                                    string lamArgs = line.Substring(pos + 1, argsEnd - pos - 1);
                                    if (lamArgs.Length > 0)
                                    {
                                        string[] lamArgList = _g3372._g3422(lamArgs, ',', false);
                                        lambdaArgs = "";
                                        for (int i = 0; i < lamArgList.Length; i++)
                                        {
                                            if (i > 0)
                                                lambdaArgs += ", ";
                                            string lamArg = "";
                                            int quals = lamArgList[i].IndexOf('=');
                                            string lamArgName;
                                            if (quals > -1)
                                            {
                                                lamArg = lamArgList[i].Substring(quals + 1).TrimStart();
                                                lamArgName = _g2635._g2642(lamArgList[i].Substring(0, quals).Trim(), -1);
                                            }
                                            else
                                            {
                                                lamArgName = _g2635._g2642(lamArgList[i].Trim(), -1);
                                            }

                                            if (lamArg.Length > 0)
                                                lambdaArgs += lamArgName + " = " + lamArg;
                                            else
                                                lambdaArgs += lamArgName;
                                        }
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A method call directly followed by `"=>"` is taken as a single-parameter
                        // lambda, whose parameter list is the call text itself.
                        int methodCallPos = ElvaLin_g1281._g1292(line, methodCall, equals + 1) + methodCall.Length;
                        if (_g3372._g3402(line, methodCallPos, "=>", true, true, true))
                        {
                            lambdaPos = ElvaLin_g1281._g1292(line, "=>", methodCallPos);
                            isLambdaExpression = lambdaPos + 2 < line.Length - 1;
                            lambdaArgs = methodCall;
                        }
                    }

                    // With no arrow, a value that `_g1289` matches against the method call, after
                    // trailing `';'` and spaces are trimmed, turns the call into the conversion
                    // type.
                    if (lambdaPos == -1 && ElvaLin_g1281._g1289(line.Substring(equals + 1).TrimEnd(new[] { ';', ' ' }), methodCall))
                    {
                        conversionType = methodCall;
                        isConversion = true;
                    }
                }

                if (lambdaPos > -1)
                {
                    if (isLambdaExpression)
                    {
                        GetLambdaBody(line, lambdaPos, out initValue);
                        isConversion = true;
                    }
                }

                // The target type is the mapping's `_g297` when a mapping exists, otherwise the
                // plain type name.
                if (isConversion)
                {
                    string varType;
                    if (typeInfo.sourceTypeMapping != null)
                        varType = typeInfo.sourceTypeMapping._g297;
                    else if (typeInfo.dotNetTypeMapping != null)
                        varType = typeInfo.dotNetTypeMapping._g297;
                    else
                        varType = typeName;

                    if (conversionType.Length > 0)
                    {
                        string currentNamespace = _g4000._g3835._g2972();
                        // An unqualified name accepted by `_g2635._g2640` is prefixed with the
                        // current namespace. A leading `"this."` is replaced by that namespace, or
                        // simply dropped when the namespace is empty.
                        if (conversionType.IndexOf('.') == -1)
                        {
                            if (currentNamespace.Length > 0 && _g2635._g2640(conversionType))
                            {
                                conversionType = currentNamespace + "." + conversionType;
                            }
                        }
                        else if (ElvaLin_g1281._g1287(conversionType, "this."))
                        {
                            if (currentNamespace.Length > 0)
                                conversionType = currentNamespace + "." + conversionType.Substring("this.".Length);
                            else
                                conversionType = conversionType.Substring("this.".Length);
                        }

                        // The line is cut right after `'='`, so any trailing `';'` is dropped.
                        // `None` replaces `self` only when `forceDoubleBuiltinType` is set and
                        // `_g3078` accepts the conversion type.
                        if (forceDoubleBuiltinType && _g4103._g3835._g3078(conversionType))
                            line = line.Substring(0, equals + 1) + " " + varType + "(" + conversionType + ", None)";
                        else
                            line = line.Substring(0, equals + 1) + " " + varType + "(" + conversionType + ", self)";
                    }
                    else if (initValue.Length > 0)
                    {
                        // If the body is `"a + 1"`, the arguments are `"a"` and the target type is
                        // `"T"`, the line becomes `"x = T(lambda a : a + 1, None)"`.
                        if (lambdaArgs.Length > 0)
                            line = line.Substring(0, equals + 1) + " " + varType + "(lambda " + lambdaArgs + " : " + initValue + ", None)";
                        else
                            line = line.Substring(0, equals + 1) + " " + varType + "(lambda : " + initValue + ", None)";
                    }


                    // True is returned whenever a conversion was chosen, even if neither rewrite
                    // above changed the line.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Extracts the lambda body that starts two characters after the arrow. When
        /// `_g512.ElvaLin_g531` holds for the arrow with round brackets, the body ends at the
        /// bracket that `_g520` closes from the position `_g519` returns, and only its first
        /// comma-separated part is kept. Otherwise the rest of the line is used, trimmed and
        /// without its trailing `';'`.
        /// </summary>
        private static void GetLambdaBody(string line, int arrowPos, out string body)
        {
            int argsStart = arrowPos + 2;
            if (_g512.ElvaLin_g531(line, arrowPos, _g510.Round))
            {
                int pos = _g512._g519(line, arrowPos, _g510.Round);
                int end = _g512._g520(line, pos);
                if (end > -1)
                {
                    string[] lamArgList = _g3372._g3422(line.Substring(argsStart, end - argsStart).Trim(), ',', false);
                    body = lamArgList[0];
                }
                else
                {
                    body = line.Substring(argsStart).Trim().TrimEnd(new[] { ';' });
                }
            }
            else
            {
                body = line.Substring(argsStart).Trim().TrimEnd(new[] { ';' });
            }
        }
    }
}
