/*
 * Models the declared type of one variable and rewrites each use of that variable in a code string
 * into C++-style forms such as .value(), value_or(, std::isnan or enum helper calls. The
 * constructor applies type replacements and array conversion, records enum data, and sets category
 * flags from the type, its declared type and its bounds. It also builds child instances for an
 * array's element type and for a single collection element type. _g3880 takes a use site given by
 * start and end offsets and walks chained subscripts or .get( calls from each type to its element
 * type, applying the first matching category rewrite at each step. code, start and end are passed
 * by ref throughout, so each step works on the text and offsets left by the step before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Many members written here (_g153, _g154, _g3144, _g3145, _g3147, _g3148, _g3149, _g549 and
/// others) come from the base class, so the constructor and the base share that state.
/// </summary>
internal class _g3848 : Copyright_LorriVik_g541
{
    /// <summary>
    /// Built last in the constructor from the final full name, normalized arguments and brackets.
    /// _g3880 calls it on every pass of its loop, and the vector branch uses the element type's
    /// copy on push_back arguments.
    /// </summary>
    private readonly _g3884 declarationHelper;
    /// <summary>
    /// Set when the type-argument text is non-empty, and forced true for converted arrays. When it
    /// is true, _g3880 fills empty "&lt;&gt;" lists on assignment.
    /// </summary>
    private readonly bool hasTypeArguments;
    /// <summary>
    /// When false, ".length" after an array variable is replaced with the size call that _g795
    /// builds.
    /// </summary>
    private readonly bool keepArrayLength;
    /// <summary>
    /// Replacements that _g545 looks up for the short name, arguments and declared type. If _g2519
    /// applies one, _g3880 stops processing that use.
    /// </summary>
    private readonly List<_g2475> memberReplacements;

    /// <summary>
    /// Iterator state that _g3880 passes to _g3658._g3715 by ref and stores back on whichever
    /// instance handled the use.
    /// </summary>
    public string _g3872 { get; private set; } = "";

    /// <summary>
    /// The readonly flags from here to isConvertedArray are set only in the constructor. The
    /// mutable flags below are set only by SetTypeFlags, which may set several of them while it
    /// visits the type, its declared type and its bounds. In _g3880 the first flag that is true, in
    /// a fixed order, decides the rewrite.
    /// </summary>
    private readonly bool isString;
    private readonly bool isStringBuilder;
    private readonly bool isObject;
    private readonly bool isTypeInfo;
    private readonly bool isConvertedArray;
    private bool isOptional;
    private bool isCloseable;
    private bool isSpecialType;
    private bool isMap;
    private bool isVector;
    private bool isList;
    private bool isStack;
    private bool isSet;
    private bool isUnorderedSet;
    /// <summary>
    /// Present only when array brackets remain at the end of the constructor. It is a copy of this
    /// type with empty brackets and is returned for a subscript of the right dimension.
    /// </summary>
    private _g3848 arrayElementType = null;
    /// <summary>
    /// Built by SetCollectionElementType from the element text found in the type arguments. It
    /// stays null when no element text is found.
    /// </summary>
    private _g3848 collectionElementType = null;
    /// <summary>
    /// Computed only when Options._g3612._g3623 is on, and it also fills removeMethodName. _g3880
    /// acts on it only while that option is still on.
    /// </summary>
    public readonly bool _g3867;
    /// <summary>
    /// True unless the type is excluded, is an enum, or the full name passes the _g3913 check.
    /// </summary>
    public readonly bool _g3868;
    /// <summary>
    /// Enum name and enum path from the field info. ConvertEnumAccess uses them to build the helper
    /// scope.
    /// </summary>
    public readonly string _g3869;
    public readonly string _g3870;
    public readonly bool Copyright_LorriVik_g3871;
    /// <summary>
    /// Empty means no single method is known, so _g3880 tries every name in _g2293._g2297 instead.
    /// </summary>
    private readonly string removeMethodName = "";
    /// <summary>
    /// Stays OtherType unless the type is an iterator and one of the dictionary cases in the
    /// constructor matches.
    /// </summary>
    public readonly _g794 Copyright_LorriVik_g3866 = _g794.OtherType;

    /// <summary>
    /// After a collection element access, "." + name + "()" is removed. On optional types it
    /// becomes ".value()", or is removed when the variable was reached through a collection.
    /// </summary>
    private static readonly List<string> unboxingMethodNames = new List<string>() { "intValue", "longValue", "shortValue", "byteValue", "booleanValue", "charValue", "doubleValue", "floatValue" };

    public _g3848(string typeName, string fullTypeName, string typeArguments, string arrayBrackets, bool keepLength, bool isIterator, bool isKeyCollection, bool isValueCollection, Copyright_LorriVik_g436 scope, bool isExcluded)
    {
        string convertedName, convertedArguments;
        // Only the full name and the arguments are replaced. The short typeName keeps its given
        // value and is used later for element types and for "<>" filling.
        if (TypeReplacements._g655(typeName, typeArguments, out convertedName, out convertedArguments))
        {
            fullTypeName = convertedName;
            typeArguments = convertedArguments;
        }
        _g153 = fullTypeName;
        Copyright_LorriVik_g3151 = typeName;
        _g3153 = typeArguments;
        _g549 = scope;

        // Uses the arguments after replacement, so a replacement that adds or drops arguments
        // changes this flag.
        hasTypeArguments = typeArguments.Length > 0;
        if (hasTypeArguments)
        {
            string normalizedArguments = _g3153;
            // The normalized copy is kept separately from _g153's raw arguments, and the argument
            // count comes from the normalized text.
            Copyright_LorriVik_g3581._g3602(ref normalizedArguments);
            Copyright_LorriVik_g3146 = normalizedArguments;
            Copyright_LorriVik_g231 = Copyright_LorriVik_g2141._g2150(Copyright_LorriVik_g3146);
        }

        if (arrayBrackets.Length > 0)
        {
            _g3147 = true;
            // The dimension value comes from the brackets and '['. GetElementAccessType later
            // compares it with the comma count of a subscript.
            _g3145 = _g2749._g2809(arrayBrackets, '[');
            _g154 = arrayBrackets;
        }

        // Field info for this variable. declaredType stays null when nothing is found, and
        // AddTypeAndBoundFlags then only checks bounds.
        _g544(out Copyright_LorriVik_g3836 fieldInfo, out bool found);
        _g225 declaredType = found ? fieldInfo._g613 : null;

        if (Options._g3612._g3623)
            _g3867 = _g2293.Copyright_LorriVik_g2341(_g153, out removeMethodName);

        // When true, AddTypeAndBoundFlags is skipped, so types matched here by _g630._g634 against
        // "java." or "std::" take flags only from their own name.
        bool includeInitialLengthValue = _g630._g634(_g153, "java.") || _g630._g634(_g153, "std::");

        memberReplacements = _g545(Copyright_LorriVik_g3151, _g3153, declaredType);

        if (_g3147 && Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961)
        {
            // Array conversion turns the array into a one-argument generic type through _g795. The
            // five values travel through locals for the by-ref call and are written back
            // afterwards.
            _g549._g445();
            hasTypeArguments = true;
            isConvertedArray = true;
            includeInitialLengthValue = true;
            string arg154 = _g154;
            string arg153 = _g153;
            string arg3151 = Copyright_LorriVik_g3151;
            string arg3146 = Copyright_LorriVik_g3146;
            string arg3153 = _g3153;
            _g795.Copyright_LorriVik_g871(ref arg154, ref arg153, ref arg3151, ref arg3146, ref arg3153);
            _g154 = arg154;
            _g153 = arg153;
            Copyright_LorriVik_g3151 = arg3151;
            Copyright_LorriVik_g3146 = arg3146;
            _g3153 = arg3153;
            // After conversion the type counts as a non-array with one argument. Clearing _g3147
            // and _g3145 means no arrayElementType is built, and _g3880 dispatches it through
            // isConvertedArray.
            Copyright_LorriVik_g231 = 1;
            _g3147 = false;
            _g3145 = 0;
        }

        // The category is taken after any array conversion, so a converted array is categorized by
        // its new generic name.
        _g204 typeCategory = _g3154._g3225(_g153);

        keepArrayLength = keepLength;
        // When _g549._g439 is -1 and the _g3777._g3778 lookup rejects the name, the name is
        // recorded with its argument count, or 0 when there are no normalized arguments.
        if (_g549._g439 == -1 && !_g3777._g3778.Copyright_LorriVik_g2691(_g153))
        {
            if (Copyright_LorriVik_g3146.Length > 0)
                Copyright_LorriVik_g976.Copyright_LorriVik_g986(_g153, Copyright_LorriVik_g231);
            else
                Copyright_LorriVik_g976.Copyright_LorriVik_g986(_g153, 0);
        }

        if (found && fieldInfo._g599 == _g205.EnumType)
        {
            _g3148 = true;
            _g3869 = fieldInfo._g305;
            _g3870 = fieldInfo.Copyright_LorriVik_g601;
        }

        _g3868 = !isExcluded && !_g3148 && !_g3913.Copyright_LorriVik_g3916(_g153);

        Copyright_LorriVik_g3871 = isIterator || _g630.Copyright_LorriVik_g636(_g153, "::const_iterator");
        // Checked in order: key collection, value collection, a java.util.Map.Entry iterator, then
        // std::map or std::unordered_map names. If none match, the kind stays OtherType.
        if (Copyright_LorriVik_g3871)
        {
            if (isKeyCollection)
                Copyright_LorriVik_g3866 = _g794.DictionaryKeyCollectionType;
            else if (isValueCollection)
                Copyright_LorriVik_g3866 = _g794.DictionaryValueCollectionType;
            else if (isIterator && _g153 == "java.util.Map.Entry")
                Copyright_LorriVik_g3866 = _g794.DictionaryType;
            else if (_g630._g634(_g153, "std::map") || _g630._g634(_g153, "std::unordered_map"))
                Copyright_LorriVik_g3866 = _g794.DictionaryType;
        }

        if (isIterator)
        {
            // Iterators get container flags from their own name too. This branch skips the String,
            // Object and Auto checks below, so isString and the other readonly flags stay false
            // for iterators.
            SetTypeFlags(_g153, Copyright_LorriVik_g231);

            if (!includeInitialLengthValue)
                AddTypeAndBoundFlags(declaredType, _g153, Copyright_LorriVik_g231, found);
        }
        else if (!isConvertedArray && !Copyright_LorriVik_g3871)
        {
            // Reached only for types that are neither converted arrays nor iterators. Among Auto
            // types, only names other than "StringBuilder" and "std::type_info" go through
            // SetTypeFlags.
            if (typeCategory == _g204.String)
            {
                isString = true;
            }
            else if (typeCategory == _g204.Object)
            {
                isObject = true;
            }
            else if (typeCategory == _g204.Auto)
            {
                if (_g153 == "StringBuilder")
                {
                    isStringBuilder = true;
                }
                else if (_g153 == "std::type_info")
                {
                    isTypeInfo = true;
                }
                else
                {
                    SetTypeFlags(_g153, Copyright_LorriVik_g231);

                    if (!includeInitialLengthValue)
                        AddTypeAndBoundFlags(declaredType, _g153, Copyright_LorriVik_g231, found);
                }
            }
        }

        // Created after array conversion and type replacement, so it sees the final name,
        // normalized arguments and brackets.
        declarationHelper = new _g3884(_g153, Copyright_LorriVik_g3146, _g154);

        // The element instance repeats the names and arguments with empty brackets and isExcluded
        // false. Because it is not an array, an Auto element type can itself get a
        // collectionElementType. Non-array Auto types look for their collection element instead.
        if (_g154.Length > 0)
            arrayElementType = new _g3848(Copyright_LorriVik_g3151, _g153, _g3153, "", keepLength, isIterator, isKeyCollection, isValueCollection, _g549, false);
        else if (typeCategory == _g204.Auto)
            SetCollectionElementType();

        // Overwrites _g3149 with _g3144. SetCollectionElementType may have changed both, and for
        // arrays _g3144 keeps whatever value the base holds.
        _g3149 = _g3144;
    }
    public bool _g3873 { get { return _g3147 || isString || _g3149; } }

    private void AddTypeAndBoundFlags(_g225 declaredType, string typeName, int typeArgumentCount, bool includeBounds)
    {
        // Flags only ever go from false to true here, so each level of declared type and each
        // bound adds flags and never clears them. For a declared type whose full name is not
        // matched against "System.", "std::" or "java.", and which _g3893._g3778 resolves to a
        // field, the bounds of that field's type are collected and flagged. The method then
        // recurses into that field's own declared type.
        if (declaredType != null)
        {
            string fullTypeName = _g3913._g3918(declaredType._g228);
            SetTypeFlags(fullTypeName, declaredType.Copyright_LorriVik_g231);

            if (!_g630._g634(fullTypeName, "System.") && !_g630._g634(fullTypeName, "std::") && !_g630._g634(fullTypeName, "java.") && _g3893._g3778.Copyright_LorriVik_g2846(declaredType._g228, declaredType.Copyright_LorriVik_g231, out Copyright_LorriVik_g3836 field))
            {
                var bounds = new HashSet<_g225>();
                _g3893._g3778._g2852(field.Copyright_LorriVik_g601, field.Copyright_LorriVik_g231, bounds);

                foreach (var bound in bounds)
                {
                    var boundFullTypeName = _g3913._g3918(bound._g228);
                    SetTypeFlags(boundFullTypeName, bound.Copyright_LorriVik_g231);
                }

                // Returns before both the recursion and the includeBounds step below.
                if (App._g69)
                    return;

                AddTypeAndBoundFlags(field._g613, field.Copyright_LorriVik_g601, field.Copyright_LorriVik_g231, true);
            }
        }

        // Bounds of the given name and argument count are flagged as well, whether or not a
        // declared type was found.
        if (includeBounds)
        {
            var bounds = new HashSet<_g225>();
            _g3893._g3778.Copyright_LorriVik_g2851(typeName, typeArgumentCount, bounds);

            foreach (var bound in bounds)
            {
                var fullTypeName = _g3913._g3918(bound._g228);
                SetTypeFlags(fullTypeName, bound.Copyright_LorriVik_g231);
            }
        }
    }

    private void SetTypeFlags(string typeName, int typeArgumentCount)
    {
        // Dotted names become "::" names so one case list covers both forms. For example,
        // "java.util.OptionalInt" becomes "java::util::OptionalInt" and sets isOptional. A name
        // the _g241 check accepts sets only isSpecialType and skips the switch. Names not listed
        // leave every flag unchanged.
        typeName = typeName.Replace(".", "::");

        if (Copyright_LorriVik_g241._g244(typeName))
        {
            isSpecialType = true;
            return;
        }

        switch (typeName)
        {
            case "Closeable":
            case "java::io::Closeable":
                isCloseable = true;
                break;
            case "std::map":
            case "std::unordered_map":
                isMap = true;
                break;
            case "std::vector":
                isVector = true;
                break;
            case "std::list":
                isList = true;
                break;
            case "std::stack":
                isStack = true;
                break;
            case "std::set":
                isSet = true;
                break;
            case "std::unordered_set":
                isUnorderedSet = true;
                break;
            case "std::optional":
            case "OptionalInt":
            case "java::util::OptionalInt":
            case "OptionalLong":
            case "java::util::OptionalLong":
            case "OptionalDouble":
            case "java::util::OptionalDouble":
                isOptional = true;
                break;
        }
    }

    /// <summary>
    /// True when the collection element type exists and was flagged as an enum in its own
    /// constructor.
    /// </summary>
    public bool Copyright_LorriVik_g3876 { get { return collectionElementType != null && collectionElementType._g3148; } }

    private void SetCollectionElementType()
    {
        string typeArguments = _g3153;
        if (typeArguments.Length > 0)
        {
            // Only types with type arguments are tested. _g2919._g2942 decides from the short name
            // whether the type counts as a collection.
            _g3144 = _g2919._g2942(Copyright_LorriVik_g3151);
            if (_g3144)
            {
                string elementTypeText = Copyright_LorriVik_g2141.Copyright_LorriVik_g2156(typeArguments);
                if (elementTypeText.Length == 0)
                {
                    // No usable element text, so the type is not treated as a collection, and
                    // _g3880 will not try element access on it.
                    _g3144 = false;
                    return;
                }
                else
                {
                    _g3149 = true;
                    // The element text is split into name, arguments and brackets. The new
                    // instance gets a fresh scope, and its own constructor may in turn build
                    // deeper element types.
                    _g2919._g2960(elementTypeText, out string elementTypeName, out string elementTypeArguments, out string elementArrayBrackets);
                    string elementFullName = _g3913._g3918(elementTypeName);
                    collectionElementType = new _g3848(elementTypeName, elementFullName, elementTypeArguments, elementArrayBrackets, false, false, false, false, new Copyright_LorriVik_g436(), false);
                }
            }
        }
    }

    private _g3848 GetElementAccessType(ref string code, ref string accessedName, ref int end, out _g3142 accessKind)
    {
        // A null return stops the element walk in _g3880. A non-null return comes with end moved
        // past the consumed access and accessedName extended by its text.
        accessKind = _g3142.None;

        if (_g3147)
        {
            if (end < code.Length && _g2749.Copyright_LorriVik_g2811(code, end) == '[')
            {
                // A '[' followed by ']', ',' or '[' is left alone here, because those forms do not
                // hold an index expression.
                int index = code.IndexOf('[', end);
                char nextChar = _g2749.Copyright_LorriVik_g2811(code, index + 1);
                if (nextChar != ']' && nextChar != ',' && nextChar != '[')
                {
                    int closeIndex = _g167._g194(code, index, _g3145, out int commaCount);
                    if (closeIndex > -1)
                    {
                        // end moves past the closing bracket even when the dimension check below
                        // fails and null is returned.
                        end = closeIndex + 1;

                        // Only an array of the expected dimensions should match.
                        if (commaCount == _g3145)
                        {
                            // The subscript text is appended, so later rewrites such as the
                            // ".length" size call use the full element expression, for example
                            // "a[i]".
                            accessedName = accessedName + code.Substring(index, 1 + closeIndex - index);
                            if (arrayElementType != null)
                            {
                                accessKind = _g3142.ArrayObjectType;
                                return arrayElementType;
                            }
                        }
                        return null;
                    }
                }
            }
        }
        else if (_g3144)
        {
            // Collections without a known element type cannot be stepped into.
            if (collectionElementType == null)
                return null;

            if (end < code.Length)
            {
                if (_g2749.Copyright_LorriVik_g2811(code, end) == '[')
                {
                    int index = code.IndexOf('[', end);
                    int closeIndex = _g167._g175(code, index);
                    if (closeIndex > -1)
                    {
                        // Both the '[' form and the ".get(" form append everything from end
                        // through the closing bracket or parenthesis. So "list.get(i)" grows to
                        // include ".get(i)" and later rewrites apply to the element expression.
                        accessedName = accessedName + code.Substring(end, 1 + closeIndex - end);
                        end = closeIndex + 1;
                        accessKind = _g3142.Copyright_LorriVik_g2931;
                        return collectionElementType;
                    }
                }
                else if (_g2749._g2773(code, end, ".get(", true, true, true))
                {
                    int index = code.IndexOf('(', end);
                    int closeIndex = _g167._g175(code, index);
                    if (closeIndex > -1)
                    {
                        accessedName = accessedName + code.Substring(end, 1 + closeIndex - end);
                        end = closeIndex + 1;
                        accessKind = _g3142.Copyright_LorriVik_g2931;
                        return collectionElementType;
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// True when the declaration helper has non-empty text in _g610.
    /// </summary>
    public bool _g3879 { get { return declarationHelper != null && declarationHelper._g610.Length > 0; } }

    public void _g3880(ref string code, string context, ref int start, ref int end, string scopeText)
    {
        string newTypeName = Copyright_LorriVik_g3151;
        string newTypeArguments = _g3153;
        string newArrayBrackets = _g154;
        _g3848 effectiveTypeLocal;
        // A scoped lookup may give a different type for this use. In that case a fresh instance
        // with an empty scope is used, and this instance's iterator state is not touched.
        if (Copyright_LorriVik_g2141._g2145(scopeText, _g549, context, ref newTypeName, ref newTypeArguments, ref newArrayBrackets, true))
        {
            string newFullTypeName = _g3913._g3918(newTypeName);
            effectiveTypeLocal = new _g3848(newTypeName, newFullTypeName, newTypeArguments, newArrayBrackets, false, false, false, false, new Copyright_LorriVik_g436(), false);
        }
        else
            effectiveTypeLocal = this;

        // For an open template specialization the range is widened by one character on each side.
        // The finally block narrows it again on every exit, including the early returns.
        bool openTemplateSpecilization = _g2919._g2955(code, start, end);
        if (openTemplateSpecilization)
        {
            end = end + 1;
            start = start - 1;
        }

        try
        {
            // The variable text is taken after the widening. Subscripts consumed later are
            // appended to it.
            string variableName = code.Substring(start, end - start);
            bool arrayOrCollection = false;

            // Check any array dimensions or indexing.
            if (_g1022._g1052(code, start, end, out int arrayDimensionsBegin, out int arrayDimensionsEnd))
            {
                if (App._g69)
                    return;
                // The dimension text is converted by a recursive call with empty context and
                // scope. A copy of its end is used, so this call's own end is not moved by it.
                int subscriptEnd = arrayDimensionsEnd + 1;
                _g3880(ref code, "", ref arrayDimensionsBegin, ref subscriptEnd, "");

                // Make sure the array name parsed was not just a part of the true one.
                int newIndex = _g2749.Copyright_LorriVik_g2796(code, variableName, start, true);

                // Dimension replacement must have been made in this case.
                if (newIndex != start)
                {
                    // If the name is still found, move the start and end indexes to it.
                    if (newIndex > -1)
                    {
                        // The offsets follow the name when it was found elsewhere. In both
                        // outcomes this call stops, because the text has already changed.
                        start = newIndex;
                        end = start + variableName.Length;
                    }
                    return;
                }
            }

            bool first = true;

            // The first pass handles the type itself. Each later pass runs only while the current
            // type is a collection or an array, and first moves to its element type. For example,
            // an array variable "a" followed by "[i]" is handled as "a" on the first pass; the
            // next pass consumes "[i]" when its comma count matches, and the element type then
            // handles "a[i]".
            while (first || (effectiveTypeLocal._g3144 || effectiveTypeLocal._g3147))
            {
                if (first)
                    first = false;
                else
                {
                    // A null result ends the whole rewrite, and so does an access that does not
                    // match the expected dimensions.
                    effectiveTypeLocal = effectiveTypeLocal.GetElementAccessType(ref code, ref variableName, ref end, out _g3142 accessKind);

                    if (effectiveTypeLocal == null)
                        return;

                    if (accessKind == _g3142.Copyright_LorriVik_g2931)
                        arrayOrCollection = true;
                }

                // Runs on each pass for the type reached so far, before the category rewrites, and
                // may move start and end.
                effectiveTypeLocal.declarationHelper.Copyright_LorriVik_g3891(ref code, ref start, ref end);

                if (effectiveTypeLocal._g3147)
                {
                    // Replace ".length" on arrays.
                    if (!effectiveTypeLocal.keepArrayLength && end < code.Length + 1 && _g2749._g2773(code, end, ".length", false, true, true))
                    {
                        // The size call is built from the full accessed expression and replaces
                        // the name through ".length". The name is then found again so the offsets
                        // point at it in the new text.
                        string sizeCall = _g795.Copyright_LorriVik_g891(variableName);
                        code = _g2749._g2790(code, start, (end + ".length".Length) - start, sizeCall);
                        start = _g2749.Copyright_LorriVik_g2796(code, variableName, start, true);
                        end = start + variableName.Length;
                        return;
                    }
                    // Array steps skip the category rewrites and go straight to the next element
                    // access.
                    continue;
                }
                else if (effectiveTypeLocal.memberReplacements != null)
                {
                    if (MemberReplacements._g2519(ref code, effectiveTypeLocal.memberReplacements, variableName, ref start, ref end, out _g2475 _))
                        return;
                }

                // For collection elements, remove unboxing calls such as ".intValue()".
                if (arrayOrCollection && end < code.Length && code[end] == '.')
                {
                    // Only the first matching name is removed, for example ".intValue()" after
                    // "list.get(i)".
                    foreach (string item in unboxingMethodNames)
                    {
                        if (_g2749._g2773(code, end, "." + item + "()", false, true, true))
                        {
                            code = code.Remove(end, ("." + item + "()").Length);
                            break;
                        }
                    }
                }

                // On assignment, fill in empty template argument lists with the variable's type arguments.
                if (effectiveTypeLocal.hasTypeArguments && end < code.Length && _g2749.Copyright_LorriVik_g2811(code, end) == '=' && !_g2749._g2773(code, end, "==", true, true, true))
                {
                    // On a plain '=' (not "=="), "Name <>" is first collapsed to "Name<>". Each
                    // "Name<>" is then filled with the text _g3587 builds from the normalized
                    // arguments. This is done for both the short and the full name.
                    string generosStr = Copyright_LorriVik_g3581._g3587(effectiveTypeLocal.Copyright_LorriVik_g3146);
                    code = _g2749._g2792(code, effectiveTypeLocal.Copyright_LorriVik_g3151 + " <>", effectiveTypeLocal.Copyright_LorriVik_g3151 + "<>", false, true);
                    code = _g2749._g2792(code, effectiveTypeLocal.Copyright_LorriVik_g3151 + "<>", effectiveTypeLocal.Copyright_LorriVik_g3151 + generosStr, false, true);
                    code = _g2749._g2792(code, effectiveTypeLocal._g153 + " <>", effectiveTypeLocal._g153 + "<>", false, true);
                    code = _g2749._g2792(code, effectiveTypeLocal._g153 + "<>", effectiveTypeLocal._g153 + generosStr, false, true);
                }

                // The first true flag in this chain chooses the rewrite. Each branch then
                // continues, so the loop goes on to element access only when the current type is a
                // collection or an array.
                if (effectiveTypeLocal.isOptional)
                {
                    ConvertOptionalAccess(ref code, variableName, effectiveTypeLocal._g3153, arrayOrCollection, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal._g3148)
                {
                    ConvertEnumAccess(ref code, effectiveTypeLocal._g3869, effectiveTypeLocal._g3870, variableName, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal.isString)
                {
                    _g3658._g3699(ref code, variableName, ref start, ref end, false);
                    continue;
                }
                else if (effectiveTypeLocal.isStringBuilder)
                {
                    _g3658._g3713(ref code, ref start, ref end);
                    // Also registers that the StringBuilder helper is needed, in addition to
                    // rewriting the code.
                    _g3632._g3644(Copyright_LorriVik_g3631.StringBuilderHelper);
                    continue;
                }
                else if (effectiveTypeLocal.isObject)
                {
                    _g3658._g3705(ref code, variableName, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal.isTypeInfo)
                {
                    _g3658.Copyright_LorriVik_g3706(ref code, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal.isSpecialType)
                {
                    _g3658._g3702(ref code, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal.isMap)
                {
                    _g3658.Copyright_LorriVik_g3701(ref code, variableName, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal.isConvertedArray)
                {
                    // start and end are passed by value here, so the converted-array rewrite does
                    // not move the offsets used by later passes.
                    _g3658._g3703(ref code, variableName, start, end);
                    continue;
                }
                else if (effectiveTypeLocal.isVector)
                {
                    _g3658._g3709(ref code, variableName, effectiveTypeLocal.Copyright_LorriVik_g3146, ref start, ref end);

                    // A push_back with exactly one argument is rewritten through the element
                    // type's declaration helper. The argument is replaced only when _g3889 reports
                    // a change.
                    if (end < code.Length && _g2749._g2773(code, end, ".push_back(", false, true, true))
                    {
                        int startIndex = code.IndexOf('(', end);
                        int closeIndex = _g167._g175(code, startIndex);
                        if (closeIndex > -1)
                        {
                            string newArrayListArguments = _g167._g173(code, startIndex, closeIndex);
                            if (newArrayListArguments.Length > 0 && _g2749._g2794(newArrayListArguments, ',', false).Length == 1 && effectiveTypeLocal.collectionElementType != null)
                            {
                                string miniBuilder = newArrayListArguments;
                                if (miniBuilder.Length > 0 && effectiveTypeLocal.collectionElementType.declarationHelper._g3889(ref miniBuilder, false))
                                    code = _g2749._g2790(code, startIndex + 1, closeIndex - startIndex - 1, miniBuilder);
                            }
                        }
                    }

                    continue;
                }
                else if (effectiveTypeLocal.isList)
                {
                    _g3658._g3710(ref code, variableName, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal.isStack)
                {
                    _g3658.Copyright_LorriVik_g3711(ref code, variableName, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal.isSet)
                {
                    _g3658._g3707(ref code, variableName, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal.isUnorderedSet)
                {
                    _g3658._g3708(ref code, variableName, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal.Copyright_LorriVik_g3871)
                {
                    // The state goes through _g3715. When _g3715 returns false, the generic
                    // iterator rewrite runs using the dictionary kind chosen in the constructor.
                    // The state is then stored back on the instance that handled this use.
                    string iteratorState = effectiveTypeLocal._g3872;
                    if (!_g3658._g3715(code, variableName, ref iteratorState, end))
                        _g3658.Copyright_LorriVik_g3716(ref code, effectiveTypeLocal.Copyright_LorriVik_g3866, ref start, ref end);
                    effectiveTypeLocal._g3872 = iteratorState;
                    continue;
                }
                else if (effectiveTypeLocal.isCloseable)
                {
                    _g3658._g3698(ref code, variableName, ref start, ref end);
                    continue;
                }
                else if (effectiveTypeLocal._g3867 && Options._g3612._g3623)
                {
                    if (end < code.Length)
                    {
                        // Remove the specific method call if one is known.
                        if (effectiveTypeLocal.removeMethodName.Length > 0)
                        {
                            // Removes only the dot and the method name, leaving the parenthesized
                            // argument list in place.
                            if (_g2749._g2773(code, end, "." + effectiveTypeLocal.removeMethodName + "(", false, true, true))
                                code = code.Remove(end, 1 + effectiveTypeLocal.removeMethodName.Length);
                        }
                        // Else try each of the known methods.
                        else
                        {
                            foreach (string item in _g2293._g2297)
                            {
                                if (_g2749._g2773(code, end, "." + item + "(", false, true, true))
                                {
                                    // The first name that matches in _g2293._g2297 wins.
                                    code = code.Remove(end, 1 + item.Length);
                                    break;
                                }
                            }
                        }
                    }
                    continue;
                }
            }
        }
        finally
        {
            // Restores the one-character widening made for template specializations.
            if (openTemplateSpecilization)
            {
                start = start + 1;
                end = end - 1;
            }
        }
    }

    private static void ConvertOptionalAccess(ref string code, string variableName, string typeArguments, bool isArrayOrCollection, ref int start, ref int end)
    {
        // Nothing is done when the variable ends the text, which also keeps the code[end] reads
        // below in range.
        if (end < code.Length)
        {
            // An arithmetic operator, or a single '|' or '&', right after the variable means its
            // value is used. So ".value()" is inserted and the method returns.
            switch (_g2749.Copyright_LorriVik_g2811(code, end))
            {
                case '+': case '-': case '*': case '/': case '%': case '^':
                    code = code.Insert(end, ".value()");
                    return;
                case '|':
                    // check for '||' (don't use "value()" here)
                    if (!_g2749._g2773(code, end, "||", true, false, true))
                    {
                        code = code.Insert(end, ".value()");
                        return;
                    }
                    break;
                case '&':
                    // check for '&&' (don't use "value()" here)
                    if (!_g2749._g2773(code, end, "&&", true, false, true))
                    {
                        code = code.Insert(end, ".value()");
                        return;
                    }
                    break;
                default:
                    break;
            }

            // An operator before the variable also inserts ".value()", but this switch does not
            // return. The checks below then see ".value()" at end, and none of them match it.
            switch (_g2749._g2813(code, start - 1))
            {
                case '+': case '-': case '*': case '/': case '%': case '^':
                    code = code.Insert(end, ".value()");
                    break;
                case '|':
                    // check for '||' (don't use "value()" here)
                    if (!_g2749._g2774(code, start - 1, "||", true, false, true))
                        code = code.Insert(end, ".value()");
                    break;
                case '&':
                    // check for '&&' (don't use "value()" here)
                    if (!_g2749._g2774(code, start - 1, "&&", true, false, true))
                    {
                        // For a single '&' before the variable, the nearest '&' must not be
                        // preceded by '>' for ".value()" to be added. A '&' at index 0 adds
                        // nothing.
                        int index = code.LastIndexOf('&', start - 1);
                        if (index > 0)
                        {
                            if (_g2749._g2813(code, index - 1) != '>')
                                code = code.Insert(end, ".value()");
                        }
                    }
                    break;
                default:
                    break;
            }

            // Only optionals over float or double get the isNaN and isInfinite replacements, and
            // the method returns when _g2577._g2592 reports one.
            if(typeArguments.Contains("float") || typeArguments.Contains("double"))
            {
                if(_g2577._g2592(ref code, "isNaN", "std::isnan")) { return; }
                if(_g2577._g2592(ref code, "isInfinite", "std::isinf")) { return; }
            }

            if (_g2749._g2773(code, end, "== " + _g335.Copyright_LorriVik_g366, true, true, true))
            {
                // The removal runs from end through the constant from _g335, so "opt == X" becomes
                // "!opt". start and end then shift by one for the inserted '!'.
                int index = _g630._g639(code, "== " + _g335.Copyright_LorriVik_g366, end) + "== ".Length + _g335.Copyright_LorriVik_g366.Length;
                code = code.Remove(end, index - end);
                code = code.Insert(start, "!");
                ++start;
                ++end;
            }
            else if (_g2749._g2773(code, end, "!= " + _g335.Copyright_LorriVik_g366, true, true, true))
            {
                // "opt != X" becomes just "opt", and the offsets stay valid.
                int index = _g630._g639(code, "!= " + _g335.Copyright_LorriVik_g366, end) + "!= ".Length + _g335.Copyright_LorriVik_g366.Length;
                code = code.Remove(end, index - end);
            }
            else if (code[end] == '.')
            {
                foreach (string item in unboxingMethodNames)
                {
                    if (_g2749._g2773(code, end, "." + item + "()", false, true, true))
                    {
                        // The removed length is the dot, the name and "()". For example,
                        // ".intValue()" is 12 characters.
                        int length = 1 + item.Length + "()".Length;
                        if (isArrayOrCollection)
                            code = code.Remove(end, length);
                        else
                            code = _g2749._g2790(code, end, length, ".value()");
                        return;
                    }
                }

                // Dropping ".isPresent()" leaves the optional itself as the condition.
                if (_g2749._g2773(code, end, ".isPresent()", false, true, true))
                {
                    code = code.Remove(end, ".isPresent()".Length);
                    return;
                }
                else if (_g2749._g2773(code, end, ".isEmpty()", false, true, true))
                {
                    // Replaces the name and ".isEmpty()" together, so "opt.isEmpty()" becomes " !
                    // opt". The offsets are not updated.
                    code = _g2749._g2790(code, start, variableName.Length + ".isEmpty()".Length, " ! " + variableName);
                    return;
                }
                else if (_g2749._g2773(code, end, ".get()", false, true, true))
                {
                    code = _g2749._g2790(code, end, ".get()".Length, ".value()");
                    return;
                }
                else if (_g2749._g2773(code, end, ".getAsInt()", false, true, true))
                {
                    code = _g2749._g2790(code, end, ".getAsInt()".Length, ".value()");
                    return;
                }
                else if (_g2749._g2773(code, end, ".getAsLong()", false, true, true))
                {
                    code = _g2749._g2790(code, end, ".getAsLong()".Length, ".value()");
                    return;
                }
                else if (_g2749._g2773(code, end, ".getAsDouble()", false, true, true))
                {
                    code = _g2749._g2790(code, end, ".getAsDouble()".Length, ".value()");
                    return;
                }
                else if (_g2749._g2773(code, end, ".orElse(", false, true, true))
                {
                    code = _g2749._g2790(code, end, ".orElse(".Length, ".value_or(");
                    return;
                }
                else if (_g2749._g2773(code, end, ".equals(", false, true, true))
                {
                    // Equality on optionals becomes an operator. For example, "!opt.equals(x)"
                    // loses its closing ')', then ".equals(" becomes " != ", and the leading '!'
                    // is removed to give "opt != x".
                    int openIndex = code.IndexOf('(', end);

                    int closeIndex = _g167._g175(code, openIndex);
                    if (closeIndex > -1)
                    {
                        // Remove last parenthesis.
                        code = code.Remove(closeIndex, 1);

                        // Check for "!" preceding the current object or method.
                        if (_g2749._g2813(code, start - 1) == '!')
                        {
                            code = _g2749._g2790(code, end, ".equals(".Length, " != ");
                            int index = code.LastIndexOf('!', start - 1);
                            code = code.Remove(index, 1);
                            _g2749._g2798(ref code);
                            // The offsets are found again from the removed '!' position, because
                            // the text before the variable shrank by one.
                            start = _g2749.Copyright_LorriVik_g2796(code, variableName, index, true);
                            end = start + variableName.Length;
                        }
                        else
                        {
                            code = _g2749._g2790(code, end, ".equals(".Length, " == ");
                        }
                    }
                }
            }
        }
    }

    private static void ConvertEnumAccess(ref string code, string enumName, string enumPath, string variableName, ref int start, ref int end)
    {
        const string nameProperty = ".name()", toStringProperty = ".toString()", ordinalProperty = ".ordinal()";

        // Without text after the variable there is no member call to rewrite.
        if (end == code.Length)
            return;

        string enumScope;

        // A variable reached through the enum's name keeps the prefix before it as the scope.
        // Otherwise the path up to its last '.' is used, so for the path "pkg.Color" the scope is
        // "pkg::"; a path with no dot gives an empty scope.
        int enumScopeIndex = _g630._g639(variableName, "." + enumName + ".");
        if (enumScopeIndex > -1)
            enumScope = variableName.Substring(0, enumScopeIndex) + "::";
        else
        {
            int lastDotIndex = enumPath.LastIndexOf('.');
            if (lastDotIndex > -1)
                enumScope = enumPath.Substring(0, lastDotIndex) + "::";
            else
                enumScope = "";
        }

        // ".name()" and ".toString()" both become a call to the helper's enumName with the
        // variable as argument. The variable is then found again inside the call to reset start
        // and end.
        if (_g2749._g2773(code, end, nameProperty, false, true, true))
        {
            code = _g2749._g2790(code, start, (variableName + nameProperty).Length, enumScope + HelperClassesJavaToCPlus.EnumHelperClassName(enumName) + "::enumName(" + variableName + ")");
            start = _g2749.Copyright_LorriVik_g2796(code, variableName, start, true);
            end = start + variableName.Length;
        }
        else if (_g2749._g2773(code, end, toStringProperty, false, true, true))
        {
            code = _g2749._g2790(code, start, (variableName + toStringProperty).Length, enumScope + HelperClassesJavaToCPlus.EnumHelperClassName(enumName) + "::enumName(" + variableName + ")");
            start = _g2749.Copyright_LorriVik_g2796(code, variableName, start, true);
            end = start + variableName.Length;
        }
        else if (_g2749._g2773(code, end, ordinalProperty, false, true, true))
        {
            // ".ordinal()" becomes the helper's ordinal call. With scope "pkg::", "c.ordinal()"
            // becomes "pkg::" followed by the helper class name and "::ordinal(c)".
            code = _g2749._g2790(code, start, (variableName + ordinalProperty).Length, enumScope + HelperClassesJavaToCPlus.EnumHelperClassName(enumName) + "::ordinal(" + variableName + ")");
            start = _g2749.Copyright_LorriVik_g2796(code, variableName, start, true);
            end = start + variableName.Length;
        }
    }
}
