using System.Collections.Generic;
using System.Text;

/// <summary>
/// Holds only static members. Apart from the two static fields below, any state that outlives a
/// call lives in outside registries such as _g3893._g3778 and _g3777._g3778, which the declaration
/// converters read and update as they work.
/// </summary>
internal static class PrimaryGrammarSimplificationsConverter
{
    /// <summary>
    /// Prefix written in front of lines of a block comment that is kept rather than turned into
    /// plain // comments; because the text itself starts with //, every marked line is already a
    /// valid line comment in the output.
    /// </summary>
    private const string MultilinePreserveComment = "//Dorbevo multiline preserve";

    /// <summary>
    /// Pairs used by ReplaceKeywords (key to value) and RestoreKeywords (value back to key); the
    /// second pair maps super to base. A Dictionary does not promise an enumeration order, so the
    /// result of either method should not depend on which pair is applied first.
    /// </summary>
    private static readonly Dictionary<string, string> keywordReplacements = new Dictionary<string, string>() { { _g335._g365, _g335.Copyright_LorriVik_g366 }, { "super", "base" } };
    private static string multiLineCommentIndentation = "";

    /// <summary>
    /// Rewrites one declaration line in place. Modifier order is normalized first, then
    /// _g3652._g3653 parses the line, and each variable is written out again with static const or
    /// constexpr handling, array-to-pointer or container forms, pointer reuse and optional
    /// initializers. isFieldDeclaration switches between class-field bookkeeping and the other
    /// path, and with separateDefinitions a static member's out-of-class definition is returned in
    /// outputHelperDefinition. When parsing fails, only the volatile removal, modifier reordering
    /// and default access modifier remain applied to line.
    /// </summary>
    public static void ConvertFieldDeclaration(ref string line, string className, bool isFieldDeclaration, bool separateDefinitions, bool keepInitializers, out bool declarationFlag, out string outputHelperDefinition)
    {
        // used for outside the class
        outputHelperDefinition = "";

        // Finds "volatile " from index 0; when present the text is cut out and a message is
        // issued, so the declaration is emitted without that qualifier.
        int volatileStartIndex = _g2749.Copyright_LorriVik_g2796(line, "volatile ", 0, true);
        if (volatileStartIndex > -1)
        {
            line = line.Remove(volatileStartIndex, "volatile ".Length);
            Copyright_LorriVik_g2521._g2544(_g234.NoEquivalentToVolatileVariables);
        }
        // These six rewrites swap two-token modifier pairs so that _g335._g373, _g335._g372 and
        // one more access-style token always end up in front of _g335._g353 and _g335._g379,
        // whichever order the source used.
        line = _g2749._g2792(line, _g335._g353 + " " + _g335._g373, _g335._g373 + " " + _g335._g353, false, true);
        line = _g2749._g2792(line, _g335._g353 + " " + _g335._g372, _g335._g372 + " " + _g335._g353, false, true);
        line = _g2749._g2792(line, _g335._g353 + " " + _g335.Copyright_LorriVik_g371, _g335.Copyright_LorriVik_g371 + " " + _g335._g353, false, true);
        line = _g2749._g2792(line, _g335._g379 + " " + _g335._g373, _g335._g373 + " " + _g335._g379, false, true);
        line = _g2749._g2792(line, _g335._g379 + " " + _g335._g372, _g335._g372 + " " + _g335._g379, false, true);
        line = _g2749._g2792(line, _g335._g379 + " " + _g335.Copyright_LorriVik_g371, _g335.Copyright_LorriVik_g371 + " " + _g335._g379, false, true);

        // Passing true prepends _g335._g373 after the indentation whenever _g2293._g2325 finds no
        // access modifier on the line.
        AddDefaultAccessModifier(ref line, true);

        // Keeps the class-field-initialization message to at most one per call, even when several
        // variables share the line.
        bool issuedMessage = false;

        // isStaticFinal also needs an '=' somewhere on the line, so a static final declaration
        // with an initializer sets it while one without an initializer leaves it false; that
        // second case later has its _g335._g343 token removed again.
        bool isStatic = _g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true) > -1;
        bool isFinal = _g2749.Copyright_LorriVik_g2796(line, _g335._g353, 0, true) > -1;
        bool isStaticFinal = isStatic && isFinal && line.IndexOf('=') > -1;

        // make sure static appears before final
        if (isStatic && isFinal)
            line = _g2749._g2792(line, _g335._g353 + " " + _g335._g379, _g335._g379 + " " + _g335._g353, false, true);

        // The parser returns parallel lists: variableNames[i] pairs with variableValues[i] and,
        // when perVariableArrays is set, with variableArraySpecifications[i]. Values keep their
        // leading '=' and may end in ';' (the local-variable code compares a value with " =
        // nullptr;"), which is why the code below searches values for '=' and compares them
        // against "=nullptr".
        if (_g3652._g3653(line, true, out var varModifier, out var dataType, out var arraySpecification, out var variableNames, out _, out var variableValues, out var javaGenericSpecialization, out var genericSpecialization, out _, out declarationFlag, out var variableArraySpecifications, out var perVariableArrays, out var javaDataType, out _))
        {
            // Remembered so the trailing semicolon can be put back at the end if the per-variable
            // rebuild does not produce one.
            bool semicolonAtEnd = _g630._g633(line, ';');

            // True when each of several names carries its own array specification; each variable
            // then gets its own complete declaration, joined with "; ", instead of sharing one
            // type with commas.
            bool parallelVariables = perVariableArrays && variableNames.Count > 1;

            // Modifier text that _g795._g840 derives for the type. ConvertArrayToPointer can
            // overwrite it with a run of '*', and an empty value means the type is written without
            // a modifier, which gates the default-initializer paths further down.
            string dataTypeDeclaration = _g795._g840(dataType, false);

            // A final member that is not a static final with an initializer keeps its constness
            // next to the type instead of being turned into static const or constexpr.
            bool addConstToFrontLater = isFinal && !isStaticFinal;

            // For a non-field final whose Java type classifies as a read-only collection and whose
            // C++ type is in std::, constness is dropped from both line and varModifier and a
            // message is issued instead.
            if (addConstToFrontLater && !isFieldDeclaration && _g3154._g3225(javaDataType) == _g204.ReadOnlyCollection
                && _g630._g634(dataType, "std::"))
            {
                addConstToFrontLater = false;
                isFinal = false;
                line = _g2749._g2792(line, _g335._g353 + " ", "", false, true);
                varModifier = _g2749._g2792(varModifier, " " + _g335._g353, "", false, true);
                Copyright_LorriVik_g2521._g2544(_g234.ReadOnlyCollection);
            }

            // Only used when the type has a modifier: the _g335._g343 token is then written after
            // that modifier, just before the name, instead of replacing the final token where it
            // stands.
            bool placeConstAfterModifier = addConstToFrontLater && dataTypeDeclaration.Length > 0;

            // Static final scalars with no array or generic part that _g795._g868 accepts are
            // treated like ordinary members: their default value or initializer stays inline and
            // no out-of-class definition is built for them.
            bool avoidReferences = isStatic && isFinal && arraySpecification.Length == 0 && genericSpecialization.Length == 0 && _g795._g868(dataType);

            // A single non-field variable of type Object, with no array or generics, when option
            // _g929 is on and _g795._g818 accepts the name, is replaced by a std::mutex
            // declaration that keeps the access modifier and static; the early return skips all
            // registration.
            if (!isFieldDeclaration && arraySpecification.Length == 0 && javaGenericSpecialization.Length == 0 &&
                Options.Copyright_LorriVik_g906._g929 &&
                _g3154._g3225(dataType) == _g204.Object && variableNames.Count == 1 &&
                _g795._g818(variableNames[0]))
            {
                // _g2293._g2324 gives the existing access modifier; the new line starts from
                // _g2749._g2767(line), the indentation prefix that every rebuilt line in this
                // class keeps.
                string modifierDeclaration = _g2293._g2324(line);
                line = _g2749._g2767(line) +
                    (modifierDeclaration.Length > 0 ? modifierDeclaration + " " : "") +
                    (isStatic ? _g335._g379 + " " : "") + "std::mutex " + variableNames[0] + ";";
                return;
            }

            // From here the line is rebuilt from its indentation alone, and modifiers, type and
            // names are appended again from the parsed parts, so only what the parser captured
            // appears in the output.
            line = _g2749._g2767(line);

            // Set once any array variable has gone through ConvertArrayToPointer and never cleared
            // within the call, so later names on the same line are written with that pointer
            // modifier instead of the '*' name prefix.
            bool convertedToPointer = false;
            // Set when the type was wrapped in the _g974 template; later names then only need a
            // space and the name, since the wrapper already carries the type.
            bool derivedDataTypeGeneric = false;
            for (int i = 0; i < variableNames.Count; i++)
            {
                // A fresh copy each iteration, so demoting one variable from constexpr to const
                // (non-constant initializer) does not affect the next variable.
                bool isStaticFinalTemp = isStaticFinal;

                string arraySpecificationTemp;
                // Parallel declarations use each name's own array suffix; otherwise every name
                // shares the suffix written after the type.
                if (perVariableArrays)
                    arraySpecificationTemp = variableArraySpecifications[i];
                else
                    arraySpecificationTemp = arraySpecification;

                string variableValue = variableValues[i];
                // An explicit nullptr initializer is dropped for std:: types and, under option
                // _g961, for arrays, which that option writes as std::vector containers (see
                // ConvertMethodParameters); String-typed values keep it.
                if (variableValue.Length > 0 && _g630.Copyright_LorriVik_g631(variableValue).TrimEnd(';') == "=nullptr" && _g3154._g3225(javaDataType) != _g204.String)
                {
                    if (_g630._g634(dataType, "std::") || arraySpecification.Length > 0 && Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961)
                    {
                        variableValue = "";
                        variableValues[i] = "";
                    }
                }

                // Records whether this variable ends up as static constexpr; it decides how the
                // initializer is written and what is passed to the field registry.
                bool isConstexpr = false;

                // The type part is written once for a comma-separated list, or once per variable
                // for parallel declarations.
                if (i == 0 || parallelVariables)
                {
                    if (variableValue.Length > 0)
                    {
                        // _g3658._g3714 may refine dataType and genericSpecialization from the
                        // initializer text; when the refined type has no generic part, the
                        // Java-side generic text is cleared as well so the two stay in step.
                        _g3658._g3714(ref dataType, ref genericSpecialization, variableValue);

                        if (genericSpecialization.Length == 0)
                            javaGenericSpecialization = "";
                    }

                    line = line + (i == 0 ? "" : "; "); // if dealing with multiple variables, separate them with a semicolon

                    if (varModifier.Length > 0)
                    {
                        // Parallel declarations after the first repeat the modifiers but strip two
                        // of the access-style tokens from the repeated copy; _g2749._g2798 tidies
                        // what is left, and nothing is added when it ends up empty.
                        if (parallelVariables && i > 0)
                        {
                            string modifierDeclaration = varModifier;
                            modifierDeclaration = modifierDeclaration.Replace(_g335._g373, "");
                            modifierDeclaration = modifierDeclaration.Replace(_g335.Copyright_LorriVik_g371, "");
                            _g2749._g2798(ref modifierDeclaration);
                            if (modifierDeclaration.Length > 0)
                                line = line + modifierDeclaration + " ";
                        }
                        else
                            line = line + varModifier + " ";
                    }

                    // For a static final with an initializer, a non-String scalar without generics
                    // or arrays becomes static constexpr and anything else becomes static const.
                    // The text match needs "static final" in that order, which the reordering
                    // before parsing guarantees.
                    if (isStaticFinalTemp)
                    {
                        if (_g3154._g3225(dataType) != _g204.String && genericSpecialization.Length == 0 && arraySpecification.Length == 0)
                        {
                            line = _g2749._g2792(line, _g335._g379 + " " + _g335._g353 + " ", _g335._g379 + " constexpr ", false, true);
                            isConstexpr = true;
                        }
                        else
                        {
                            line = _g2749._g2792(line, _g335._g379 + " " + _g335._g353 + " ", _g335._g379 + " const ", false, true);
                            isStatic = true;
                        }
                    }

                    // Array types: under _g961 the final token becomes _g335._g343 and _g795._g844
                    // builds the container type; otherwise ConvertArrayToPointer writes the
                    // element type, returns the '*' modifier through dataTypeDeclaration and may
                    // rewrite the initializer, which is stored back into variableValues.
                    if (arraySpecificationTemp.Length > 0)
                    {
                        if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961)
                        {
                            line = _g2749._g2792(line, _g335._g353, _g335._g343, false, true);
                            line = line + _g795._g844(dataType, arraySpecificationTemp, genericSpecialization, dataTypeDeclaration);
                        }
                        else
                        {
                            convertedToPointer = true;
                            ConvertArrayToPointer(ref line, arraySpecificationTemp, dataType, genericSpecialization, ref variableValue, ref dataTypeDeclaration, true);
                            variableValues[i] = variableValue;
                        }
                    }
                    else if (Options.Copyright_LorriVik_g906._g972(dataTypeDeclaration))
                    {
                        line = line + Options.Copyright_LorriVik_g906._g974 + "<" + dataType.Replace(".", "::") + genericSpecialization + ">";
                        derivedDataTypeGeneric = true;
                    }
                    else
                        line = line + dataType.Replace(".", "::") + genericSpecialization;

                    // constexpr needs a constant initializer. The right-hand side is the text
                    // after the first '=' with ';' trimmed; for arrays, or when _g2919._g2945
                    // rejects that text, "static constexpr" is turned back into "static const" and
                    // both flags are cleared for this variable.
                    if (isStaticFinalTemp)
                    {
                        int equalSignIndex = variableValue.IndexOf('=');
                        if (equalSignIndex > -1)
                        {
                            string valueRightHandSide = variableValue.Substring(equalSignIndex + 1).Trim().TrimEnd(';');

                            if (arraySpecificationTemp.Length > 0 || !_g2919._g2945(valueRightHandSide))
                            {
                                line = _g2749._g2792(line, _g335._g379 + " constexpr", _g335._g379 + " const", false, true);
                                isStaticFinalTemp = false;
                                isConstexpr = false;
                            }
                        }
                    }
                }

                // Name emission: arrays not turned into pointers get a '*' modifier before the
                // name; wrapped types get a plain space; all other names go through the
                // earlier-pointer lookup and the const placement rules.
                if (arraySpecificationTemp.Length > 0 && !convertedToPointer)
                    line = line + _g795._g839("*") + variableNames[i];
                else if (derivedDataTypeGeneric)
                {
                    // For a wrapped type, any remaining final token becomes _g335._g343 before the
                    // name is appended.
                    line = _g2749._g2792(line, _g335._g353, _g335._g343, false, true);
                    line = line + " " + variableNames[i];
                }
                else
                {
                    // if earlier declared as a pointer, continue to declare it this way
                    bool declaredAsPointer = _g795.Copyright_LorriVik_g851(variableNames[i], dataType, genericSpecialization, arraySpecification, variableValue, out var pointerDataTypeDeclaration, null, -1);
                    if (declaredAsPointer)
                    {
                        if (pointerDataTypeDeclaration.Length > 0)
                            variableValues[i] = pointerDataTypeDeclaration;
                        line = line + _g795._g839("&") + variableNames[i];
                    }
                    else if (placeConstAfterModifier)
                    {
                        // ' final' is removed and _g335._g343 is written after the modifier, so
                        // the pointer itself becomes constant rather than the object it points to.
                        line = _g2749._g2792(line, " " + _g335._g353, "", false, true);
                        line = line + _g795._g839(dataTypeDeclaration) + _g335._g343 + " " + variableNames[i];
                    }
                    else
                    {
                        // Plain case: a remaining final token becomes _g335._g343, and the
                        // modifier and name follow the type.
                        line = _g2749._g2792(line, _g335._g353, _g335._g343, false, true);
                        line = line + _g795._g839(dataTypeDeclaration) + variableNames[i];
                    }
                }

                if (variableValues[i].Length == 0)
                {
                    // If there is no value on the right hand side, skip the full evaluation below.
                    if (avoidReferences || !isStatic && !isFinal)
                    {
                        if (dataTypeDeclaration.Length == 0 && arraySpecificationTemp.Length == 0 && _g795._g824(dataType))
                        {
                            string initialValue = _g795._g870(dataType, genericSpecialization, false);
                            if (initialValue.Length > 0)
                            {
                                line = line + " = " + initialValue;
                                if (i == variableNames.Count - 1)
                                    line = line + ";";
                            }
                        }
                    }
                    else if (isStatic)
                    {
                        if (separateDefinitions && !_g3777._g3778.Copyright_LorriVik_g3796)
                        {
                            string initialValue = _g795._g870(dataType, genericSpecialization, false);
                            if (initialValue.Length > 0 && dataTypeDeclaration.Length == 0 && arraySpecificationTemp.Length == 0 && _g795._g824(dataType))
                                outputHelperDefinition = line.TrimStart().TrimEnd(';') + " = " + initialValue + ";";
                            else
                                outputHelperDefinition = line.TrimStart() + (_g630._g633(line, ';') ? "" : ";");

                            _g795._g860(ref outputHelperDefinition, variableNames[i], className);
                        }
                    }
                    else if (isFieldDeclaration && !isFinal && dataTypeDeclaration.Length == 0 && arraySpecificationTemp.Length == 0)
                    {
                        string initialValue = _g795._g870(dataType, genericSpecialization, false);
                        if (initialValue.Length > 0)
                            _g3658._g3719(variableNames[i], variableNames[i] + " = " + initialValue + ";", addConstToFrontLater, javaDataType, javaGenericSpecialization, arraySpecification);
                    }
                }
                else if (keepInitializers || _g630.Copyright_LorriVik_g636(variableValues[i], "->"))
                    line = line + variableValues[i];
                else
                {
                    // Object allocations, in short and fully qualified spelling, are replaced by
                    // the _g335 constant that the instanceof rewrite also compares against.
                    variableValues[i] = variableValues[i].Replace("new Object()", _g335.Copyright_LorriVik_g366);
                    variableValues[i] = variableValues[i].Replace("new java.lang.Object()", _g335.Copyright_LorriVik_g366);

                    // Initializers that stay inside the class: constexpr values, non-static
                    // members, and static final scalars that _g795._g868 accepts.
                    if (isConstexpr)
                        line = line + variableValues[i];
                    else if (avoidReferences || !isStatic && !isStaticFinalTemp)
                        line = line + variableValues[i];
                    else if (isStaticFinalTemp && arraySpecification.Length == 0 && isStatic && _g795._g868(dataType))
                        line = line + variableValues[i];
                    else if (separateDefinitions && !_g3777._g3778.Copyright_LorriVik_g3796)
                    {
                        if (i == variableNames.Count - 1)
                            line = line + ";"; // so the class declaration is still valid

                        string valueRightHandSide = "foo " + variableValues[i].Trim();
                        valueRightHandSide = _g3740._g3759(valueRightHandSide, false, null, false);
                        int equalSignIndex = valueRightHandSide.IndexOf('=');
                        if (equalSignIndex != -1)
                        {
                            string initialization = valueRightHandSide.Substring(equalSignIndex);
                            outputHelperDefinition = line.TrimStart().TrimEnd(';') + " " + initialization.Trim();
                            _g795._g860(ref outputHelperDefinition, variableNames[i], className);
                        }
                    }
                    else if (!isFieldDeclaration)
                    {
                        line = line + variableValues[i];

                        if (!issuedMessage)
                        {
                            if (separateDefinitions || _g3777._g3778.Copyright_LorriVik_g3796)
                                Copyright_LorriVik_g2521._g2544(_g234.ClassFieldInitializationWithoutSuggestion);
                            else
                                Copyright_LorriVik_g2521._g2544(_g234.ClassFieldInitializationWithSuggestion);

                            issuedMessage = true;
                        }
                    }
                }

                // Non-parallel lists keep the comma form, so several names stay in one declaration
                // with commas between them.
                if (i < variableNames.Count - 1 && !parallelVariables)
                    line = line + ",";

                // A static final whose rebuilt line has no '=' is not a constant: the _g335._g343
                // token is removed from the line and from any helper definition.
                if (isStatic && isFinal && !isStaticFinal && line.IndexOf('=') == -1)
                {
                    line = _g2749._g2792(line, _g335._g343 + " ", "", false, true);
                    if (outputHelperDefinition.Length > 0)
                        outputHelperDefinition = _g2749._g2792(outputHelperDefinition, _g335._g343 + " ", "", false, true);
                }

                // Field declarations are recorded through _g3893._g3778._g3898. Constness there is
                // found by searching the rebuilt line for one of the access-style tokens, and
                // static names are also added to the current method entry (_g3893._g3778._g2843)
                // as UserCode when one exists.
                if (isFieldDeclaration)
                {
                    bool isConstant = _g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g371 + " ", 0, true) > -1;
                    _g3893._g3778._g3898(variableNames[i], isConstant, className, dataType, isConstexpr, isStatic, addConstToFrontLater, javaGenericSpecialization, arraySpecificationTemp, convertedToPointer, javaDataType);

                    if (isStatic)
                    {
                        Copyright_LorriVik_g3836 currentMethod = _g3893._g3778._g2843;
                        if (currentMethod != null)
                            currentMethod.Copyright_LorriVik_g606(variableNames[i], arraySpecificationTemp.Length > 0, Copyright_LorriVik_g201.UserCode);
                    }
                }
                else
                {
                    // Non-field declarations only copy an already known, non-Unknown
                    // classification of the name back into the registry.
                    if (_g3893._g3778._g2879(variableNames[i], out string variableTypeTemp, out _g3892 classificationTemp) && classificationTemp != _g3892.Unknown)
                        _g3893._g3778._g3912(variableNames[i], classificationTemp);
                }
            }

            // Restores the semicolon the rebuild may have dropped, for example when the last
            // variable had no initializer carrying one.
            if (semicolonAtEnd && !_g630._g633(line, ';'))
                line = line + ";";
        }
    }

    /// <summary>
    /// Appends the element type to line and returns, through dataTypeDeclaration, a run of '*'
    /// standing for the array: one per rank for value types and one more for other types. Example:
    /// int[][] for a value type gives "**", and Foo[] for a non-value type also gives "**".
    /// </summary>
    private static void ConvertArrayToPointer(ref string line, string arraySpecification, string dataType, string genericSpecialization, ref string variableValue, ref string dataTypeDeclaration, bool suppressMessage)
    {
        bool isValueType = _g3913.Copyright_LorriVik_g3916(dataType);

        int arrayRank = _g167._g187(arraySpecification, _g165.Square);
        if (isValueType)
            dataTypeDeclaration = _g2749._g2819(arrayRank, "*");
        else
            dataTypeDeclaration = _g2749._g2819(arrayRank + 1, "*");

        // Only a brace initializer ('={' once whitespace is removed) is rewritten, into an
        // explicit new-expression; for example " = {1, 2};" with type int and suffix "[]" becomes
        // " = new int[] {1, 2};". Any other initializer is left as it is.
        if (variableValue.Length > 0)
        {
            if (!isValueType || _g630._g634(_g630.Copyright_LorriVik_g631(variableValue), "={"))
            {
                if (_g630._g634(_g630.Copyright_LorriVik_g631(variableValue), "={"))
                {
                    int bracketIndex = variableValue.IndexOf('{');
                    variableValue = " = new " + dataType + genericSpecialization + arraySpecification + " " + variableValue.Substring(bracketIndex);
                }
            }
        }

        line = line + dataType.Replace(".", "::") + genericSpecialization;

        // Fields pass suppressMessage true and locals false; the message is also skipped when
        // option _g943 is set.
        if (!suppressMessage && !Options.Copyright_LorriVik_g906._g943)
            Copyright_LorriVik_g2521._g2544(_g234.ArrayConvertedToPointer);
    }

    /// <summary>
    /// Local-variable counterpart of ConvertFieldDeclaration. It uses the same parse and
    /// per-variable rebuild, adds auto for var and for inferable Object types, looks ahead in lines
    /// for a later assignment when the declaration has no usable initializer, and registers every
    /// name at the current block depth taken from blockContext.
    /// </summary>
    public static void ConvertLocalVariableDeclaration(ref string line, _g3740.Copyright_LorriVik_g3741 blockContext, List<string> lines, int lineIndex)
    {
        // A final local without '=' cannot become a C++ const, which must be initialized where it
        // is declared, so final is dropped with a message; for example a final int x with no value
        // is written as a plain int x.
        bool isFinal = _g2749.Copyright_LorriVik_g2796(line, _g335._g353, 0, true) > -1;
        if (isFinal && _g2749._g2795(line, '=', 0) == -1)
        {
            isFinal = false;
            line = _g2749._g2792(line, _g335._g353 + " ", "", false, true);
            Copyright_LorriVik_g2521._g2544(_g234.OriginalVariableMarkedFinal);
        }

        // Otherwise the final token is replaced with _g335._g343 before the parser runs.
        if (isFinal)
            line = _g2749._g2792(line, _g335._g353, _g335._g343, false, true);

        if (_g3652._g3653(line, false, out var varModifier, out var dataType, out var arraySpecification, out var variableNames, out var isInferable, out var variableValues, out var javaGenericSpecialization, out var genericSpecialization, out var isConstant, out _, out var variableArraySpecifications, out var perVariableArrays, out var javaDataType, out var isVarType))
        {
            bool semicolonAtEnd = _g630._g633(line, ';');

            bool parallelVariables = perVariableArrays && variableNames.Count > 1;

            // Same read-only-collection rule as for fields: constness is removed from the line for
            // std:: types and a message is issued.
            if (isFinal && _g3154._g3225(javaDataType) == _g204.ReadOnlyCollection && _g630._g634(dataType, "std::"))
            {
                isFinal = false;
                isConstant = false;
                line = _g2749._g2792(line, _g335._g343 + " ", "", false, true);
                Copyright_LorriVik_g2521._g2544(_g234.ReadOnlyCollection);
            }

            // auto is used for Java var, and for inferable Object declarations unless option _g933
            // is set; exactly one initializer that allocates a plain Object keeps the explicit
            // type.
            bool useAuto = false;
            if (isVarType)
                useAuto = true;
            else if (isInferable && arraySpecification.Length == 0 && _g3154._g3225(dataType) == _g204.Object && !Options.Copyright_LorriVik_g906._g933)
            {
                if (variableValues.Count != 1 || !_g630.Copyright_LorriVik_g636(variableValues[0], "new Object();") &&
                    !_g630.Copyright_LorriVik_g636(variableValues[0], "new java.lang.Object();"))
                {
                    dataType = "var";
                    useAuto = true;
                }
            }

            // No modifier with auto, none when _g795._g822 accepts the first name, otherwise the
            // one derived from the type; the first name decides for every variable on the line.
            string dataTypeModifier;
            if (useAuto)
                dataTypeModifier = "";
            else if (_g795._g822(variableNames[0]))
                dataTypeModifier = "";
            else
                dataTypeModifier = _g795._g840(dataType, false);

            line = _g2749._g2767(line);

            bool convertToPointer = false;
            bool derivedDataTypeGeneric = false;

            // With auto, the first initializer's right-hand side is typed by _g3154._g2862, and on
            // success type, generics and array suffix all come from it so registration records the
            // real type. If that value has no '=', IndexOf gives -1 and the whole value is
            // examined.
            if (useAuto)
            {
                int equalSignIndex = variableValues[0].IndexOf('=');
                if (_g3154._g2862(variableValues[0].Substring(equalSignIndex + 1).Trim().TrimEnd(';', ' '), out var checkDataType, out var checkGenericSpecialization, out var checkArraySpecification, false, true))
                {
                    javaDataType = checkDataType;
                    dataType = _g3913._g3918(javaDataType);
                    genericSpecialization = checkGenericSpecialization;
                    javaGenericSpecialization = checkGenericSpecialization;
                    arraySpecification = checkArraySpecification;
                }
            }

            for (int i = 0; i < variableNames.Count; i++)
            {
                string rankSpecifierTemp;
                if (perVariableArrays)
                    rankSpecifierTemp = variableArraySpecifications[i];
                else
                    rankSpecifierTemp = arraySpecification;

                // Same nullptr-dropping rule as in ConvertFieldDeclaration.
                string variableValue = variableValues[i];
                if (variableValue.Length > 0 && _g630.Copyright_LorriVik_g631(variableValue).TrimEnd(';') == "=nullptr" && _g3154._g3225(javaDataType) != _g204.String)
                {
                    if (_g630._g634(dataType, "std::") || arraySpecification.Length > 0 && Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961)
                    {
                        variableValue = "";
                        variableValues[i] = "";
                    }
                }

                if (i == 0 || parallelVariables)
                {
                    // Refinement needs a right-hand side. When the value is empty or exactly " =
                    // nullptr;", lines after this one are searched for "name=" or "name =", and
                    // the first match's text from its '=' onward is used; a plain nullptr
                    // initializer is the fallback, and otherwise the text is empty.
                    string nullInitialization = " = nullptr;";
                    bool isNullInitialization = variableValue == nullInitialization;
                    string rightHandSide;
                    if (variableValue.Length > 0 && !isNullInitialization)
                    {
                        rightHandSide = variableValue;
                    }
                    else
                    {
                        string[] matchStrings = new string[] { variableNames[i] + "=", variableNames[i] + " =" };
                        if (_g320._g327(lines, matchStrings, lineIndex + 1, false, true, out var matchIndex, false))
                        {
                            int rightHandSideIndex = lines[matchIndex].IndexOf('=');
                            rightHandSide = lines[matchIndex].Substring(rightHandSideIndex).TrimEnd();
                        }
                        else if (isNullInitialization)
                        {
                            rightHandSide = nullInitialization;
                        }
                        else
                        {
                            rightHandSide = "";
                        }
                    }

                    // When _g2293's check accepts the type, the modifier is cleared before
                    // refinement.
                    if (_g2293.Copyright_LorriVik_g2336(dataType))
                        dataTypeModifier = "";

                    // The refinement sees the later assignment found above, so a variable declared
                    // with nullptr and assigned a concrete object further down can take that
                    // object's type.
                    _g3658._g3714(ref dataType, ref genericSpecialization, rightHandSide);

                    if (genericSpecialization.Length == 0)
                        javaGenericSpecialization = "";

                    // Stores back the value, which may have been cleared by the nullptr rule.
                    variableValues[i] = variableValue;

                    line = line + (i == 0 ? "" : "; "); // if dealing with multiple variables, separate them with a semicolon

                    if (varModifier.Length > 0)
                        line = line + varModifier + " ";

                    // Constant locals without a type modifier get constexpr for non-String scalars
                    // without generics or arrays and const otherwise; constants with a modifier
                    // get const after the modifier in the name step below.
                    if (isConstant && dataTypeModifier.Length == 0)
                    {
                        if (_g3154._g3225(dataType) != _g204.String && genericSpecialization.Length == 0 && arraySpecification.Length == 0)
                            line = line + "constexpr ";
                        else
                            line = line + "const ";
                    }

                    // Type text: "auto", an array form (container from _g795._g844 under _g961, or
                    // element type plus pointer modifier from ConvertArrayToPointer), the _g974
                    // wrapper, or the plain type with '.' turned into '::'.
                    if (useAuto)
                        line = line + "auto";
                    else if (rankSpecifierTemp.Length > 0)
                    {
                        if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961)
                            line = line + _g795._g844(dataType, rankSpecifierTemp, genericSpecialization, dataTypeModifier);
                        else
                        {
                            convertToPointer = true;
                            ConvertArrayToPointer(ref line, rankSpecifierTemp, dataType, genericSpecialization, ref variableValue, ref dataTypeModifier, false);
                            variableValues[i] = variableValue;
                        }
                    }
                    else if (Options.Copyright_LorriVik_g906._g972(dataTypeModifier))
                    {
                        line = line + Options.Copyright_LorriVik_g906._g974 + "<" + dataType.Replace(".", "::") + genericSpecialization + ">";
                        derivedDataTypeGeneric = true;
                    }
                    else
                        line = line + dataType.Replace(".", "::") + genericSpecialization;
                }

                // Name emission mirrors ConvertFieldDeclaration, except that constants with a
                // modifier are written as "modifier _g343-token name" and the pointer lookup may
                // also scan the following lines.
                if (rankSpecifierTemp.Length > 0 && !convertToPointer)
                    line = line + _g795._g839("*") + variableNames[i];
                else if (isConstant && dataTypeModifier.Length > 0)
                    line = line + " " + dataTypeModifier + " " + _g335._g343 + " " + variableNames[i];
                else if (derivedDataTypeGeneric)
                {
                    line = line + " " + variableNames[i];
                }
                else
                {
                    // if earlier declared as a pointer, continue to declare it this way
                    bool declaredAsPointer = _g795.Copyright_LorriVik_g851(variableNames[i], dataType, genericSpecialization, arraySpecification, variableValue, out var pointerDataTypeDeclaration, lines, lineIndex);
                    if (declaredAsPointer)
                    {
                        if (pointerDataTypeDeclaration.Length > 0)
                            variableValues[i] = pointerDataTypeDeclaration;
                        line = line + _g795._g839("&") + variableNames[i];
                    }
                    else
                    {
                        line = line + _g795._g839(dataTypeModifier) + variableNames[i];
                    }
                }

                // Initializers are appended unless empty or a plain Object allocation; in that
                // case the declaration gets no initializer.
                if (variableValues[i].Length > 0 && !_g630.Copyright_LorriVik_g636(variableValues[i], "new Object();") && !_g630.Copyright_LorriVik_g636(variableValues[i], "new java.lang.Object();"))
                {
                    // An array brace initializer is reshaped by _g2260._g2289 with rank one plus
                    // the number of "][" in the suffix, so "[][]" gives 2; nothing changes when
                    // _g167._g175 finds no closing brace.
                    if (arraySpecification.Length > 0)
                    {
                        int equalSignIndex = variableValues[i].IndexOf('=');
                        if (equalSignIndex > -1 && _g2749.Copyright_LorriVik_g2811(variableValues[i], equalSignIndex + 1) == '{')
                        {
                            int bracketIndex = variableValues[i].IndexOf('{');
                            int lastBracketIndex = _g167._g175(variableValues[i], bracketIndex);
                            if (lastBracketIndex > -1)
                            {
                                var modifiedValue = variableValues[i];
                                int rankCount = 1 + _g2749._g2808(arraySpecification, "][");
                                _g2260._g2289(ref modifiedValue, dataType, genericSpecialization, _g200.ArrayType, rankCount, bracketIndex, ref lastBracketIndex);
                                variableValues[i] = modifiedValue;
                            }
                        }
                    }

                    line = line + variableValues[i];
                }

                if (i < variableNames.Count - 1 && !parallelVariables)
                    line = line + ",";

                // Each name is registered at depth blockContext._g3742.Count with both C++ and
                // Java types, so later lines can look it up by name.
                _g3893._g3778._g3897(variableNames[i], dataType, blockContext._g3742.Count, isConstant, javaGenericSpecialization, rankSpecifierTemp, convertToPointer, javaDataType, false, false, false, false, false);
            }

            if (semicolonAtEnd && !_g630._g633(line, ';'))
                line = line + ";";
        }
    }

    /// <summary>
    /// Turns a try-with-resources header into a plain block whose text is returned in replacement:
    /// a new '{' followed by one converted declaration per resource. With catch or finally, a
    /// _g335._g387 line is added after the declarations, the existing block is indented and a
    /// closing '}' is inserted after it; without them the try line is set to "ignore".
    /// preserveBlock tells the caller which of the two happened.
    /// </summary>
    public static void ConvertTryWithResources(string line, List<string> lines, int lineIndex, out string replacement, out bool preserveBlock)
    {
        // Defaults for the early return on a line without '(': nothing is produced and the block
        // counts as kept.
        replacement = "";
        preserveBlock = true; // preserve the code block

        int parenthesisStart = line.IndexOf('(');
        if (parenthesisStart == -1)
            return;

        // _g2293._g2337 locates the try line, the last line of its block and whether catch or
        // finally clauses follow.
        _g2293._g2337(lines, lineIndex, out var tryLineIndex, out _, out var blockEndIndex, out var catchExists, out var finallyExists);

        string startBlockWhiteSpace = _g2749._g2767(line);

        Copyright_LorriVik_g2521._g2544(_g234.TryWithResourcesBlockReplaced);

        // Without catch or finally the try statement is no longer needed: its line becomes
        // "ignore", the same marker ConvertComments writes for dropped lines.
        if (catchExists || finallyExists)
            preserveBlock = true;
        else
        {
            preserveBlock = false;
            lines[tryLineIndex] = "ignore";
        }

        // Every generated line starts with "\r\n"; declarations are indented one _g3413._g3422
        // level deeper than the opening brace.
        replacement = "\r\n" + startBlockWhiteSpace + "{";

        // The resource list between the parentheses is split on ';', so two resources separated by
        // ';' produce two actions.
        foreach (string currentAction in _g2749._g2794(_g167._g173(line, parenthesisStart), ';', false))
        {
            var action = currentAction.Trim();
            string resourceName = "";

            // Three shapes: a bare name adds no declaration; "name = expr" is converted as an
            // assignment; anything else is a declaration. A declaration that starts with the
            // _g335._g364 token gets a variable named _g3413._g3433 whose type is the word after
            // that token.
            var variableName = _g2169._g2179(action, 0);
            if (action == variableName)
                resourceName = variableName;
            else if (_g630._g634(_g630.Copyright_LorriVik_g631(action), variableName + "="))
            {
                resourceName = variableName;
                _g795.Copyright_LorriVik_g821(resourceName);
                foreach (string codeLine in _g2749._g2769(_g3740._g3759(startBlockWhiteSpace + action + ";", true, null, false)))
                    replacement = replacement + "\r\n" + _g3413._g3422 + codeLine;
            }
            else
            {
                string declaration;
                if (_g2749._g2773(action, 0, _g335._g364, false, false, true))
                {
                    variableName = _g2169._g2179(action.Substring(_g335._g364.Length), 0);
                    resourceName = _g3413._g3433;
                    declaration = startBlockWhiteSpace + variableName + " " + resourceName + " = " + action + ";";
                }
                else
                {
                    // For a typed declaration, resourceName is the word after the type.
                    resourceName = _g2169._g2178(action.Substring(variableName.Length), 0);
                    declaration = startBlockWhiteSpace + action + ";";
                }

                _g795.Copyright_LorriVik_g821(resourceName);
                foreach (string codeLine in _g2749._g2769(_g3740._g3759(declaration, true, null, false)))
                    replacement = replacement + "\r\n" + _g3413._g3422 + codeLine;
            }
        }

        // The kept block, from this line through its end, is indented one level and a '}' is
        // inserted after it, closing the brace that opens the replacement. The insert comes first,
        // but the loop bound blockEndIndex still points at the block's last line, so the new '}'
        // itself is not indented.
        if (preserveBlock)
        {
            replacement = replacement + "\r\n" + startBlockWhiteSpace + _g3413._g3422 + _g335._g387;

            // add the closing curly brace
            lines.Insert(blockEndIndex + 1, startBlockWhiteSpace + "}");

            for (int i = lineIndex; i <= blockEndIndex; ++i)
                lines[i] = _g3413._g3422 + lines[i];
        }
    }

    /// <summary>
    /// Rewrites every angle-bracket list in the line through AdjustGenericArguments. It skips
    /// "&lt;&lt;", array&lt;...&gt;, static_cast and dynamic_cast, and the _g974 wrapper when
    /// option _g971 is on. Spans containing any of &amp; | + - = * / are left as they are.
    /// </summary>
    public static void ConvertGenericArguments(ref string line)
    {
        int currentPosition = -1;

        // The search resumes one past the previous '<' or past the matched '>', so a nested list
        // inside a rewritten one is not visited again here.
        while ((currentPosition = _g2749._g2795(line, '<', currentPosition + 1)) > -1)
        {
            // Stops as soon as App._g69 is set, leaving the line partly converted; the other
            // scanning loops in this class use the same check.
            if (App._g69)
                return;

            // "<<" is a shift operator: the second '<' is skipped as well.
            if (line[currentPosition + 1] == '<') // bit-shifting operators
                ++currentPosition;
            else
            {
                // The word just before '<' is the template name being checked against the
                // exclusions.
                string previousWord = _g2169.Copyright_LorriVik_g2176(line, currentPosition - 1);
                if (previousWord == "array")
                    continue;
                if (previousWord == "dynamic_cast" || previousWord == "static_cast")
                    continue;
                if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g971 && previousWord == Options.Copyright_LorriVik_g906._g974)
                    continue;

                // _g167._g197 gives the matching '>'; without one the loop moves on to the next
                // '<'.
                int matchingBracket = _g167._g197(line, currentPosition);
                if (matchingBracket > -1)
                {
                    // Example: in "Map<String, Foo>" the '<' is at 3 and the '>' at 15, so length
                    // is 13 and the whole "<String, Foo>" is replaced.
                    int length = 1 + matchingBracket - currentPosition;
                    string checkExpression = line.Substring(currentPosition, length);
                    if (checkExpression.IndexOfAny(new char[] { '&', '|', '+', '-', '=', '*', '/' }) == -1)
                    {
                        var newExpression = AdjustGenericArguments(checkExpression);
                        line = _g2749._g2790(line, currentPosition, length, newExpression);
                    }

                    // The next search starts after the '>' position measured before the
                    // replacement.
                    currentPosition = matchingBracket;
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the first &lt;...&gt; list by passing each comma-separated argument through
    /// _g795._g850 and returns it with any text after the closing '&gt;' appended. Arguments
    /// containing the _g335._g350 token or '?' are kept as written. An argument ending in ')' has
    /// trailing '*' trimmed from its adjusted form.
    /// </summary>
    public static string AdjustGenericArguments(string genericText)
    {
        // Text that _g630._g632 does not accept for '<' is returned unchanged; the rest of the
        // method assumes the opening bracket is at index 0.
        if (_g630._g632(genericText, '<') == false)
            return genericText;

        int closingIndex = _g167._g197(genericText, 0);
        string betweenString = _g167._g173(genericText, 0, closingIndex);
        // Empty brackets return "<>" alone, without any text that followed them.
        if (betweenString.Length == 0)
            return "<>";

        string[] commas = _g2749._g2794(betweenString, ',', false);
        string commaValue = "";
        for (int i = 0; i < commas.Length; ++i)
        {
            if (i > 0)
                commaValue += ", ";

            string checkAndModifyType;
            // Trailing '*' and spaces are stripped before adjusting so _g795._g850 sees the bare
            // type.
            if (_g2749.Copyright_LorriVik_g2796(commas[i], _g335._g350, 0, true) > -1 || commas[i].IndexOf('?') > -1)
                checkAndModifyType = commas[i];
            else
                checkAndModifyType = _g795._g850(commas[i].TrimEnd(new char[] { '*', ' ' }));
            // The check uses the unadjusted argument.
            if (_g630._g633(commas[i], ')') == true)
                checkAndModifyType = checkAndModifyType.TrimEnd('*');

            commaValue += checkAndModifyType;
        }

        string replacement = "<" + commaValue + ">";
        // Any text after the closing '>' is appended unchanged.
        if (closingIndex < genericText.Length - 1)
            replacement += genericText.Substring(closingIndex + 1);

        return replacement;
    }

    /// <summary>
    /// Builds a C++ template header from a Java type-parameter list, writing each parameter as
    /// "typename X". A bound written with _g335._g350 becomes a std::derived_from requirement under
    /// option _g920; otherwise a commented-out static_assert with std::is_base_of is inserted into
    /// lines, or a message is issued when lines is null. A parameter followed by anything other
    /// than a closed array suffix, a bound or a generic list ends the scan, and later parameters
    /// are left out.
    /// </summary>
    public static string ConvertTypeParameters(string typeParameters, List<string> lines, int lineIndex)
    {
        // typeParameters has angle brackets starting at index 0
        int secondAngleBracket = _g167._g197(typeParameters, 0);
        // An unmatched '<' gives an empty string, so the caller gets no template prefix.
        if (secondAngleBracket == -1)
            return "";

        // Example: "<T, U>" gives inner text "T, U", which splits into two entries.
        string insideTheAngleBrackets = typeParameters.Substring(1, secondAngleBracket - 1);

        // Ensures a single blank line is added after the class's opening brace the first time an
        // assert goes there; later asserts are inserted above it, so the blank line stays below
        // all of them.
        bool addExtraNewLine = false;
        string before = "";
        string after = "";
        string[] insideTheAngleBracketsCommaSeparated = _g2749._g2794(insideTheAngleBrackets, ',', false);
        for (int i = 0; i < insideTheAngleBracketsCommaSeparated.Length; ++i)
        {
            string firstWord = _g2169._g2179(insideTheAngleBracketsCommaSeparated[i], 0);
            // A "T base" entry (the form super takes after ReplaceKeywords) has no C++ equivalent:
            // the bound is dropped with a message and only the name is kept.
            if (_g2749._g2773(insideTheAngleBracketsCommaSeparated[i], 0, firstWord + " base", true, true, true))
            {
                Copyright_LorriVik_g2521._g2544(_g234.GenericSuperConstraint);
                insideTheAngleBracketsCommaSeparated[i] = firstWord;
            }

            if (firstWord != insideTheAngleBracketsCommaSeparated[i].Trim())
            {
                // An array suffix after the name is accepted only when its closing bracket is the
                // entry's last character; otherwise the scan stops.
                if (_g630._g634(_g630.Copyright_LorriVik_g631(insideTheAngleBracketsCommaSeparated[i]), firstWord + "["))
                {
                    int leftBrace = insideTheAngleBracketsCommaSeparated[i].IndexOf('[');
                    if (_g167._g175(insideTheAngleBracketsCommaSeparated[i], leftBrace) != insideTheAngleBracketsCommaSeparated[i].TrimEnd().Length - 1)
                        break;
                }
                else if (_g2749._g2773(insideTheAngleBracketsCommaSeparated[i], 0, firstWord + " " + _g335._g350, true, true, true))
                {
                    // Account for extends
                    int extendsIndex = _g2749.Copyright_LorriVik_g2796(insideTheAngleBracketsCommaSeparated[i], _g335._g350, 0, true);

                    string[] extendsCommaSeparated = _g2749._g2794(insideTheAngleBracketsCommaSeparated[i].Substring(extendsIndex + _g335._g350.Length).Trim(), '&', false);

                    // With option _g920, each bound separated by '&' adds "std::derived_from<T,
                    // Bound>" to after, joined with " && ".
                    if (Options.Copyright_LorriVik_g906._g920)
                    {
                        for (int f = 0; f < extendsCommaSeparated.Length; ++f)
                        {
                            string extendsUnmodified = extendsCommaSeparated[f].Trim();
                            AdjustConstraintType(ref extendsUnmodified);

                            if (after.Length > 0)
                                after += " && ";

                            after = after + "std::derived_from<" + firstWord + ", " + extendsUnmodified + ">";
                        }
                    }
                    else
                    {
                        bool addedStaticAssert = false;
                        if (lines != null)
                        {
                            int position;
                            // The assert goes just after a '{' that _g2919._g2965 finds starting
                            // from the next line, indented one extra level; if none is found it
                            // goes after lineIndex at that line's own indentation.
                            if (_g2919._g2965(lines, "{", lineIndex + 1, 3, true, false, out var classOpeningBracket))
                                position = classOpeningBracket;
                            else
                                position = lineIndex;

                            if (position > -1)
                            {
                                string staticAssert = _g2749._g2767(lines[position]) +
                                    (classOpeningBracket > -1 ? _g3413._g3422 : "") + "//static_assert(";
                                addedStaticAssert = true;
                                string commaSeparatedExtendsDeclaration = firstWord + " must inherit from ";
                                // The message lists bounds in English: two are joined with " and
                                // ", three or more with commas and ", and" before the last. Bounds
                                // A, B and C give "T must inherit from A, B, and C".
                                for (int f = 0; f < extendsCommaSeparated.Length; ++f)
                                {
                                    if (f > 0)
                                        staticAssert += " && ";

                                    string extendsUnmodified = extendsCommaSeparated[f].Trim();
                                    AdjustConstraintType(ref extendsUnmodified);

                                    staticAssert = staticAssert + "std::is_base_of<" + extendsUnmodified + ", " + firstWord + ">::value";

                                    if (f > 0)
                                    {
                                        if (extendsCommaSeparated.Length == 2)
                                        {
                                            commaSeparatedExtendsDeclaration += " and ";
                                        }
                                        else if (extendsCommaSeparated.Length > 2)
                                        {
                                            if (f < extendsCommaSeparated.Length - 1)
                                            {
                                                commaSeparatedExtendsDeclaration += ", ";
                                            }
                                            else
                                            {
                                                commaSeparatedExtendsDeclaration += ", and ";
                                            }
                                        }
                                    }

                                    commaSeparatedExtendsDeclaration += extendsUnmodified;
                                }

                                staticAssert = staticAssert + ", \"" + commaSeparatedExtendsDeclaration + "\");";

                                if (classOpeningBracket > -1 && addExtraNewLine == false)
                                {
                                    addExtraNewLine = true;
                                    lines.Insert(position + 1, "");
                                }
                                lines.Insert(position + 1, staticAssert);
                            }
                        }

                        if (!addedStaticAssert)
                            Copyright_LorriVik_g2521._g2544(_g234.NoEquivalentToThisGenericConstraint);
                    }

                    // The bound text is removed from the entry, leaving the parameter name for the
                    // typename list.
                    insideTheAngleBracketsCommaSeparated[i] = insideTheAngleBracketsCommaSeparated[i].Substring(0, extendsIndex).Trim();
                }
                else if (!_g630._g634(_g630.Copyright_LorriVik_g631(insideTheAngleBracketsCommaSeparated[i]), firstWord + "<"))
                    break;
            }

            // Every accepted entry is written as "typename Entry", separated by ", ", keeping any
            // array or generic suffix it had.
            if (i > 0)
                before += ", ";

            before = before + "typename " + insideTheAngleBracketsCommaSeparated[i].Trim();
        }

        // A single constraint follows requires as is; several joined with && are wrapped in
        // parentheses, e.g. "template<typename T> requires (std::derived_from<T, A> &&
        // std::derived_from<T, B>)".
        if (after.Length > 0)
        {
            if (after.Contains("&&"))
                return "template<" + before + "> requires (" + after + ")";
            else
                return "template<" + before + "> requires " + after;
        }

        return "template<" + before + ">";
    }

    /// <summary>
    /// Rewrites a Java method or constructor header into a C++ declaration. strictfp and
    /// synchronized are removed (the latter reported through isSynchronized), a throws clause
    /// becomes an exception specification chosen by option, and method type parameters move into
    /// templatePrefix. A default access modifier is added, the return type and parameters are
    /// converted, and pure-virtual "= 0", the final token and the override token are appended where
    /// they apply. With option _g3618, destructors get their own short form, and returnType is set
    /// only for methods with a non-void return.
    /// </summary>
    public static void ConvertMethodDefinition(ref string line, List<string> lines, int lineIndex, string className, bool isAbstract, bool isInterfaceMethod, StringBuilder templateDeclarations, bool registerParameters, out string templatePrefix, bool markOverride, out bool isSynchronized, out int parameterCount, out bool isConstructor, out _g223 returnType, List<string> implementedInterfaces, _g250 conversionState, bool isDestructor)
    {
        parameterCount = 0;

        returnType = null;

        string throwsSpecification = "";

        // strictfp has no C++ counterpart, so it is removed and reported.
        if (_g2749.Copyright_LorriVik_g2796(line, "strictfp ", 0, true) > -1)
        {
            line = _g2749._g2792(line, "strictfp ", "", false, true);
            Copyright_LorriVik_g2521._g2544(_g234.Strictfp);
        }

        // The check looks for "synchronized" anywhere but only removes "synchronized " with its
        // trailing space; the caller learns of it through isSynchronized.
        if (_g2749.Copyright_LorriVik_g2796(line, "synchronized", 0, true) > -1)
        {
            line = _g2749._g2792(line, "synchronized ", "", false, true);
            isSynchronized = true;
        }
        else
            isSynchronized = false;

        // Everything after the _g335._g385 token becomes " _g384-token(list)", and a trailing ';'
        // is removed first and put back afterwards, so a prototype keeps it.
        int throwsIndex = _g2749._g2795(line, _g335._g385, 0, false, true);
        if (throwsIndex > -1)
        {
            bool endsWithSemicolon = _g630._g633(line, ';');

            if (endsWithSemicolon)
                line = line.TrimEnd(';');

            string throwsString = line.Substring(throwsIndex + _g335._g385.Length).Trim();

            throwsSpecification = " " + _g335._g384 + "(" + throwsString + ")";

            line = line.Substring(0, throwsIndex).TrimEnd();

            if (endsWithSemicolon)
                line = line + ";";
        }

        // Interface and abstract methods never keep an exception specification.
        if (isInterfaceMethod || isAbstract)
            throwsSpecification = "";

        isConstructor = false;
        var parameterDataTypes = new List<string>();
        // Type parameters written before the name (when _g2293._g2335 accepts the text before '<')
        // are moved to just before '(' so the scan below finds them next to the parameter list.
        int parenthesis = _g2749._g2795(line, '(', 0);
        int angleBracket = line.IndexOf('<');
        if (angleBracket > -1 && angleBracket < parenthesis)
        {
            int secondAngleBracket = _g167._g197(line, angleBracket);
            if (secondAngleBracket > -1 && _g2293._g2335(line.Substring(0, angleBracket).Trim()))
            {
                // When '>' is followed by a space and '<' is not preceded by one, that space is
                // removed and the cached '(' index shifted down by one.
                if (line[secondAngleBracket + 1] == ' ')
                {
                    if (angleBracket <= 0 || line[angleBracket - 1] != ' ')
                    {
                        line = line.Remove(secondAngleBracket + 1, 1);
                        parenthesis--;
                    }
                }

                // Example: "public <T> void f(T x)" becomes "public void f<T>(T x)" here, and the
                // bounded-parameter step below then cuts "<T>" out and returns "template<typename
                // T>" as templatePrefix.
                string typeParameters = line.Substring(angleBracket, 1 + secondAngleBracket - angleBracket);
                line = line.Insert(parenthesis, typeParameters);
                line = line.Remove(angleBracket, typeParameters.Length);
                if (line[angleBracket] == ' ')
                    line = line.Remove(angleBracket, 1);
                if (angleBracket > 0 && line[angleBracket - 1] != ' ')
                    line = line.Insert(angleBracket, " ");

                _g2749._g2798(ref line);
                parenthesis = line.IndexOf('(');
            }
        }

        templatePrefix = "";

        // _g2749._g2799 searches backward for '<' from the '(' (or from the end of the line); the
        // loop then steps to earlier '<' characters while the _g167 angle-bracket test holds at
        // the position, reaching the outermost list.
        int typeParameterStart;
        if (parenthesis == -1)
            typeParameterStart = _g2749._g2799(line, '<', -1);
        else
            typeParameterStart = _g2749._g2799(line, '<', parenthesis);

        if (typeParameterStart > 0)
        {
            while (_g167.Copyright_LorriVik_g186(line, typeParameterStart, _g165.Angle))
            {
                if (App._g69)
                    return;

                int previous = _g2749._g2799(line, '<', typeParameterStart - 1);
                if (previous <= -1)
                    break;
                typeParameterStart = previous;
            }
        }

        if (typeParameterStart > -1)
        {
            int ending = _g167._g197(line, typeParameterStart);
            if (ending > -1)
            {
                // A list ending right before '(' (or one character before, allowing a space) or at
                // the very end of a line without '(' is a type-parameter list: it is cut out and
                // converted into templatePrefix. Otherwise a space is inserted after a '>' that is
                // joined to the next word.
                if (parenthesis == -1 && ending == line.Length - 1 || parenthesis > -1 && (ending == parenthesis - 1 || ending == parenthesis - 2))
                {
                    // bounded type parameter
                    var boundedString = line.Substring(typeParameterStart, 1 + ending - typeParameterStart);

                    if (ending != line.Length - 1)
                        line = line.Substring(0, typeParameterStart) + line.Substring(ending + 1);
                    else
                        line = line.Substring(0, typeParameterStart);

                    templatePrefix = ConvertTypeParameters(boundedString, lines, lineIndex);
                }
                else if (ending + 1 < line.Length && line[ending + 1] != ' ' && line[ending + 1] != '.')
                    line = line.Insert(ending + 1, " ");
            }
        }

        // Same spacing rule for the first '<' on the line, so "List<T>get" becomes "List<T> get";
        // a following '.' is left alone so qualified names stay intact.
        if (line.IndexOf('<') > 0)
        {
            int index = line.IndexOf('<');
            int endIndex = _g167._g197(line, index);
            if (endIndex > -1 && endIndex + 1 < line.Length && line[endIndex + 1] != ' ' && line[endIndex + 1] != '.')
                line = line.Insert(endIndex + 1, " ");
        }

        // Destructors become "_g373-token [extra _g335 token] ~ClassName()", with the extra token
        // left out for final methods. Outside a class a message is issued and the name comes from
        // _g3413; both paths return before parameters are processed.
        if (Options._g3612._g3618)
        {
            if (isDestructor)
            {
                bool isFinal = _g2749.Copyright_LorriVik_g2796(line, _g335._g353, 0, true) > -1;

                if (className.Length > 0)
                {
                    line = _g2749._g2767(line) + _g335._g373 + " " + (!isFinal ? _g335.Copyright_LorriVik_g391 + " " : "") + "~" + className + "()";
                    return;
                }
                Copyright_LorriVik_g2521._g2544(_g234.DestructorOutsideOfClass);
                line = _g2749._g2767(line) + _g335._g373 + " " + (!isFinal ? _g335.Copyright_LorriVik_g391 + " " : "") + "~ " + _g3413.Copyright_LorriVik_g3441 + "()";
                return;
            }
        }

        // Non-interface methods inside a class get the default modifier when none is present. When
        // the class name appears before '(' the modifier is added only if the line is not static;
        // outside a class nothing is added.
        if (!isInterfaceMethod)
        {
            bool addAccessModifier = false;
            if (_g2293._g2324(line).Length == 0 && className.Length > 0)
            {
                int classNameIndex = _g2749._g2795(line, className, 0, false, true);
                if (classNameIndex > -1 && classNameIndex < parenthesis)
                    addAccessModifier = !(_g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true) > -1);
                else
                    addAccessModifier = true;
            }
            AddDefaultAccessModifier(ref line, addAccessModifier);
        }

        // lineClean holds the indentation; every rebuilt header below starts from it.
        string lineClean = _g2749._g2767(line);

        if (isAbstract)
            line = _g2749._g2792(line, _g335.Copyright_LorriVik_g336 + " ", "", false, true);

        string returnTypeText = "";
        string returnDataType = "";
        string returnGenericSpecialization = "";
        string returnArraySpecification = "";
        string methodName = "";

        int openParenthesis = _g2749._g2795(line, '(', 0);
        if (openParenthesis > -1)
        {
            string checkExpression = line.Substring(0, openParenthesis).Trim();

            // methodName is taken from the end of the text before '(', and spaceCount is the
            // number of space-separated pieces of that text.
            methodName = _g2169._g2175(checkExpression, -1);
            bool constructorOutsideOfClass = false;
            int spaceCount = _g2749._g2794(checkExpression, ' ', false).Length;

            // Without a class name, one piece (a bare name) or two pieces where the line has an
            // access modifier or a static before '(' are read as a constructor written outside a
            // class and reported.
            if (className.Length == 0 && spaceCount <= 2)
            {
                if (spaceCount == 2)
                {
                    int staticIndex = _g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true);
                    if (_g2293._g2325(line) || staticIndex > -1 && staticIndex < openParenthesis)
                        constructorOutsideOfClass = true;
                }
                else if (spaceCount == 1)
                    constructorOutsideOfClass = true;

                if (constructorOutsideOfClass)
                    Copyright_LorriVik_g2521._g2544(_g234.ConstructorOutsideOfClass);
            }

            // Inside a class, a method named like the class on a line without void is a
            // constructor.
            if (constructorOutsideOfClass || methodName == className && _g2749.Copyright_LorriVik_g2796(line, _g335._g392, 0, true) == -1)
                isConstructor = true;

            // checkExpressionTemp is everything before the name. For methods, _g1022._g1038 takes
            // the return-type text from its end and what remains is the modifier list;
            // constructors keep it all as modifiers.
            string checkExpressionTemp = checkExpression.Substring(0, checkExpression.Length - methodName.Length).Trim();
            string modifiers;
            if (isConstructor)
            {
                returnTypeText = "";
                modifiers = checkExpressionTemp.Substring(0, checkExpressionTemp.Length).Trim();
            }
            else
            {
                returnTypeText = _g1022._g1038(checkExpressionTemp);
                modifiers = checkExpressionTemp.Substring(0, checkExpressionTemp.Length - returnTypeText.Length).Trim();
                ConvertGenericArguments(ref returnTypeText);
            }

            // A method with no modifiers gets _g335._g373, except in interfaces.
            if (modifiers.Length == 0 && !isInterfaceMethod)
                modifiers = _g335._g373;

            string parameters = _g167._g173(line, openParenthesis);
            string convertedParameters = "";
            // Parameters are converted only when the parentheses hold text; wildcard generics
            // found there are merged into templatePrefix.
            if (parameters.Length > 0)
                convertedParameters = ConvertMethodParameters(parameters, out parameterCount, isAbstract, isInterfaceMethod, className, ref templatePrefix, registerParameters, false, -1, isConstructor, parameterDataTypes);

            // When _g3658._g3679 accepts the final prefix, conversionState._g288 is called.
            if (_g3658._g3679(templatePrefix))
                conversionState._g288();

            // Constructors have no return type; any template prefix is copied to
            // templateDeclarations, on a new line with the header's indentation, for every kind of
            // header.
            if (isConstructor)
            {
                if (templatePrefix.Length > 0)
                    templateDeclarations.Append("\r\n" + lineClean + templatePrefix);

                line = lineClean + (modifiers.Length > 0 ? modifiers + " " : "") + methodName + "(" + convertedParameters + ")";
            }
            else if (returnTypeText == _g335._g392) // void
            {
                if (templatePrefix.Length > 0)
                    templateDeclarations.Append("\r\n" + lineClean + templatePrefix);

                line = lineClean + (modifiers.Length > 0 ? modifiers + " " : "") + _g335._g392 + " " + methodName + "(" + convertedParameters + ")";

                // Abstract methods become pure virtual: a _g335 token is put in front unless
                // already present or the method has a template prefix, and " = 0" is appended.
                if (isAbstract)
                {
                    if (templatePrefix.Length == 0 && _g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g391, 0, true) == -1)
                        line = lineClean + _g335.Copyright_LorriVik_g391 + " " + line.Trim();

                    line = line + " = 0";
                }
            }
            else
            {
                // Non-void returns are split into type, generics and array suffix. Arrays use the
                // _g795._g844 form plus a pointer modifier, wrapped types use _g974<...>, and
                // others get their modifier from _g795._g840.
                _g2919._g2960(returnTypeText, out returnDataType, out returnGenericSpecialization, out returnArraySpecification);
                string adjustedReturnDataType = _g3913._g3918(returnDataType);
                string returnTypeModifier = _g795._g840(adjustedReturnDataType, false);
                returnType = new _g223(adjustedReturnDataType, returnGenericSpecialization, returnArraySpecification);

                string methodReturnTypeString;
                if (returnArraySpecification.Length > 0)
                {
                    methodReturnTypeString = _g795._g844(adjustedReturnDataType, returnArraySpecification, returnGenericSpecialization, returnTypeModifier) + _g795._g839("*");
                }
                else
                {
                    string returnDataTypeCpp = adjustedReturnDataType + returnGenericSpecialization;

                    if (Options.Copyright_LorriVik_g906._g972(returnTypeModifier))
                        methodReturnTypeString = Options.Copyright_LorriVik_g906._g974 + "<" + returnDataTypeCpp.Replace(".", "::") + "> ";
                    else
                        methodReturnTypeString = returnDataTypeCpp.Replace(".", "::") + _g795._g839(returnTypeModifier);
                }

                if (templatePrefix.Length > 0)
                    templateDeclarations.Append("\r\n" + lineClean + templatePrefix);

                // A return type containing ">::" names a member of a template instance, so
                // typename is put in front as C++ requires for such dependent names.
                if (methodReturnTypeString.Contains(">::"))
                    line = lineClean + (modifiers.Length > 0 ? modifiers + " " : "") + "typename " + methodReturnTypeString + methodName + "(" + convertedParameters + ")";
                else
                    line = lineClean + (modifiers.Length > 0 ? modifiers + " " : "") + methodReturnTypeString + methodName + "(" + convertedParameters + ")";

                if (isAbstract)
                {
                    if (templatePrefix.Length == 0 && _g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g391, 0, true) == -1)
                        line = lineClean + _g335.Copyright_LorriVik_g391 + " " + line.Trim();

                    line = line + " = 0";
                }
            }

            // The Throw setting of option _g3612 appends the converted list, NoExcept appends
            // "noexcept(false)", and any other setting drops the specification.
            if (throwsSpecification.Length > 0)
            {
                if (Options._g3612.Copyright_LorriVik_g3621 == Copyright_LorriVik_g3611.Throw)
                    line = line + throwsSpecification;
                else if (Options._g3612.Copyright_LorriVik_g3621 == Copyright_LorriVik_g3611.NoExcept)
                    line = line + " noexcept(false)";
            }

            if (!isConstructor && (isAbstract || isInterfaceMethod)) // method prototype must also end with a semicolon
                line = line + ";";
        }

        // A final token is moved to the end of the signature, the place C++ puts that specifier.
        if (_g2749.Copyright_LorriVik_g2796(line, _g335._g353, 0, true) > -1)
        {
            line = _g2749._g2792(line, _g335._g353 + " ", "", false, true);
            line = line + " " + _g335._g353;
        }

        // With markOverride the override token is appended unless _g795._g829 or
        // _g3777._g3778._g2687 rule the line out.
        if (markOverride && !_g795._g829(line, methodName) && !_g3777._g3778._g2687(line))
            line = line + " " + _g335._g369;

        // Otherwise each implemented interface is checked for a matching method. The key is the
        // parameter types joined without separators, plus a return-type key of type and array
        // suffix ('`' marks a generic return) or "void". A match appends the override token when
        // markOverride did not already.
        if (!isConstructor && implementedInterfaces != null && parameterDataTypes != null)
        {
            bool implementsInterfaceMethod = false;
            foreach (string interfaceName in implementedInterfaces)
            {
                bool isGenericInterface;
                string interfaceGeneric;
                string genericArgumentDataType;
                string interfaceTypeName;
                if (_g630._g633(interfaceName, '>'))
                {
                    isGenericInterface = true;
                    int genericStart = interfaceName.IndexOf('<');
                    interfaceGeneric = interfaceName.Substring(genericStart);
                    interfaceTypeName = interfaceName.Substring(0, genericStart).TrimEnd();
                }
                else
                {
                    isGenericInterface = false;
                    interfaceGeneric = "";
                    interfaceTypeName = interfaceName;
                }

                // For a generic interface the argument extracted from its brackets is adjusted; a
                // parameter whose type equals it, or that it ends with after a '.', is written as
                // "T" in the key.
                if (isGenericInterface)
                {
                    _g2919._g2960(Copyright_LorriVik_g2141._g2157(interfaceGeneric), out var argumentDataType, out var argumentGenericSpecialization, out var argumentArraySpecification);
                    genericArgumentDataType = _g3913._g3918(argumentDataType) + argumentGenericSpecialization + argumentArraySpecification;
                }
                else
                    genericArgumentDataType = "";

                string passedInParameters = "";
                foreach (string callParameter in parameterDataTypes)
                {
                    if (isGenericInterface && genericArgumentDataType.Length > 0)
                    {
                        if (callParameter == genericArgumentDataType || _g630.Copyright_LorriVik_g636(genericArgumentDataType, "." + callParameter))
                            passedInParameters += "T";
                        else
                            passedInParameters += callParameter;
                    }
                    else
                        passedInParameters += callParameter;
                }

                string methodSignature;
                if (returnDataType.Length > 0)
                {
                    methodSignature = returnDataType + returnArraySpecification;
                    if (returnGenericSpecialization.Length > 0)
                        methodSignature += "`";
                }
                else
                    methodSignature = "void";

                if (_g3893._g3778.Copyright_LorriVik_g3906(interfaceTypeName))
                {
                    // Lookup passes the interface's generic argument count (zero when it has
                    // none); the first interface that matches ends the search.
                    int genericParameterCount = interfaceGeneric.Length > 0 ? Copyright_LorriVik_g2141._g2150(interfaceGeneric) : 0;

                    if (_g3893._g3778._g3907(interfaceTypeName, genericParameterCount, methodName, parameterCount, passedInParameters, methodSignature, false))
                    {
                        implementsInterfaceMethod = true;
                        break;
                    }
                }
            }

            if (implementsInterfaceMethod && !markOverride)
                line = line + " " + _g335._g369;
        }
    }

    /// <summary>
    /// Converts a comma-separated Java parameter list into C++ parameters; parameterCount is the
    /// number of comma-separated entries. Simple parameters are copied (or become std::vector
    /// references under _g961); others get const, reference or pointer modifiers; wildcard '?'
    /// arguments become new template parameters T1, T2, ... added to templatePrefix. With
    /// registerParameters each name is registered and may be renamed, and parameterDataTypes, when
    /// supplied, receives "JavaType+rank" with '`' for generic types for interface matching.
    /// </summary>
    public static string ConvertMethodParameters(string parameters, out int parameterCount, bool isAbstract, bool isInterfaceMethod, string className, ref string templatePrefix, bool registerParameters, bool useBlockDepth, int blockDepth, bool isConstructor, List<string> parameterDataTypes)
    {
        // Empty input gives zero parameters and empty text, leaving templatePrefix untouched.
        if (parameters.Length == 0)
        {
            parameterCount = 0;
            return "";
        }

        string convertedParameters = "";

        // Shared by every parameter of this call, so wildcards get distinct names T1, T2, ...
        // across the whole list; each call starts again from zero.
        int genericParameter = 0;
        string[] commaTokenString = _g2749._g2794(parameters, ',', false);
        parameterCount = commaTokenString.Length;
        for (int i = 0; i < parameterCount; ++i)
        {
            string token = commaTokenString[i].Trim();

            // An entry the parser rejects is emitted as token stands after the attempt, with the
            // separator added at the end of the loop.
            if (_g3652._g2305(ref token, out var argName, out var dataType, out var rankSpecifier, out var javaGenericSpecialization, out var genericSpecialization, out var javaDataType, out bool isSimpleParameter, out bool isFinal))
            {
                if (parameterDataTypes != null)
                    parameterDataTypes.Add(javaDataType + rankSpecifier + (javaGenericSpecialization.Length > 0 ? "`" : ""));

                if (isSimpleParameter)
                {
                    if (i > 0)
                        convertedParameters = convertedParameters + ", ";

                    // When _g2293._g2344 accepts a non-generic type, it is replaced by
                    // _g2293._g2345's mapping.
                    if (_g2293._g2344(dataType) && genericSpecialization.Length == 0)
                        dataType = _g2293._g2345(dataType);

                    // Under _g961 each rank becomes a nested std::vector passed by reference:
                    // int[][] m gives "std::vector<std::vector<int>> &m".
                    if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961)
                    {
                        int rank = _g167._g187(rankSpecifier, _g165.Square);
                        convertedParameters = convertedParameters + _g2749._g2819(rank, "std::vector<") + dataType + genericSpecialization + _g2749._g2819(rank, ">") + " &" + argName;
                        continue;
                    }

                    // Otherwise simple parameters keep C-style array syntax after the name, e.g.
                    // "int x[]".
                    convertedParameters = convertedParameters + dataType + genericSpecialization + " " + argName + rankSpecifier;
                    continue;
                }

                bool derivedDataType = false;
                bool derivedDataTypeGeneric = false;

                // std::wstring without an array suffix counts as a wrapped type, which picks '&'
                // below when option _g935 is set.
                if (dataType == "std::wstring" && rankSpecifier.Length == 0)
                    derivedDataTypeGeneric = true;

                if (genericSpecialization.Length > 0) // generic type
                {
                    // Wildcards: in constructors "? extends " is removed with a message. Each
                    // remaining '?' gets a fresh name Tn, registered through _g3777._g3778._g575,
                    // and ConvertTypeParameters is run on the specialization with that '?'
                    // replaced.
                    if (genericSpecialization.IndexOf('?') > -1)
                    {
                        if (isConstructor && _g630._g639(genericSpecialization, "? extends ") > -1)
                        {
                            Copyright_LorriVik_g2521._g2544(_g234.WildcardGenericsInConstructorParametersSimplified);

                            genericSpecialization = genericSpecialization.Replace(" ? extends ", "");
                            genericSpecialization = genericSpecialization.Replace("? extends ", "");
                        }

                        string newGenericSpecialization = "";
                        int questionMarkIndex = -1;
                        while ((questionMarkIndex = genericSpecialization.IndexOf('?', questionMarkIndex + 1)) > -1)
                        {
                            ++genericParameter;

                            string genericParameterName = "T" + genericParameter.ToString();
                            _g3777._g3778._g575(genericParameterName);

                            string newGenericValue = ConvertTypeParameters(_g2749._g2790(genericSpecialization, questionMarkIndex, "?".Length, genericParameterName), null, -1);

                            // The first wildcard sets the prefix. Later ones insert ", typename
                            // Tn" before the prefix's closing '>' and append whatever follows a
                            // "where" match in the new text, if there is one.
                            if (templatePrefix.Length == 0)
                                templatePrefix = newGenericValue;
                            else
                            {
                                // Insert the new generic type and specification.
                                int firstAngleBracket = templatePrefix.IndexOf('<');
                                int finalAngleBracket = _g167._g197(templatePrefix, firstAngleBracket);
                                templatePrefix = templatePrefix.Insert(finalAngleBracket, ", typename " + genericParameterName);

                                int requiresIndex = _g2749.Copyright_LorriVik_g2796(newGenericValue, "where", 0, true);
                                if (requiresIndex > -1)
                                    templatePrefix = templatePrefix + " " + newGenericValue.Substring(requiresIndex);
                            }

                            if (newGenericSpecialization.Length > 0)
                                newGenericSpecialization += ", ";
                            newGenericSpecialization += genericParameterName;
                        }

                        // The specialization then lists only the new names, so "<?>" becomes
                        // "<T1>".
                        if (newGenericSpecialization.Length > 0)
                            genericSpecialization = "<" + newGenericSpecialization + ">";
                    }
                    else
                    {
                        // Non-wildcard generics are adjusted in place, and _g795's check on type
                        // and generics may mark the parameter as derived, which picks '&'.
                        ConvertGenericArguments(ref genericSpecialization);

                        if (_g795.Copyright_LorriVik_g901(dataType, genericSpecialization))
                            derivedDataType = true;
                    }
                }

                // First match wins: derived generic types '&', std::wstring '&' under _g935, types
                // _g3154._g3228 accepts '&' under _g937, else the modifier from _g795._g840.
                string dataTypeModifier;
                if (derivedDataType)
                    dataTypeModifier = "&";
                else if (derivedDataTypeGeneric && Options.Copyright_LorriVik_g906._g935)
                    dataTypeModifier = "&";
                else if (_g3154._g3228(dataType) && Options.Copyright_LorriVik_g906._g937)
                    dataTypeModifier = "&";
                else
                    dataTypeModifier = _g795._g840(dataType, false);

                token = "";

                bool isConst = isFinal;
                bool avoidConstCorrectness = false;
                // Array parameters get the _g795._g844 type plus '*'. Abstract and interface
                // prototypes leave out the name unless option _g969 is set, and a final parameter
                // adds const after the '*'.
                if (rankSpecifier.Length > 0)
                {
                    token += _g795._g844(dataType, rankSpecifier, genericSpecialization, dataTypeModifier);
                    if ((isInterfaceMethod || isAbstract) && !Options.Copyright_LorriVik_g906._g969)
                        token = token + "*" + (isConst ? "const" : "");
                    else
                        token = token + _g795._g839("*") + (isConst ? "const " : "") + argName;
                }
                else if (Options.Copyright_LorriVik_g906._g973(dataTypeModifier, dataType))
                {
                    token = "const " + Options.Copyright_LorriVik_g906._g974 + "<" + dataType.Replace(".", "::") + genericSpecialization + ">" + _g795._g839("&") + argName;
                }
                else
                {
                    // A constructor whose only parameter has the class's own type is flagged
                    // avoidConstCorrectness, which both _g795._g859 and the registration below
                    // receive.
                    avoidConstCorrectness = isConstructor && parameterCount == 1 && className == dataType;

                    // _g795._g859 decides whether a leading _g343 token goes in front and whether
                    // the parameter is passed by address; passing by address replaces the normal
                    // modifier with '&'.
                    _g795._g859(dataType, derivedDataTypeGeneric, derivedDataType, false, false, false, avoidConstCorrectness, out bool datatypeSpecificationFront, out bool passByAddress);

                    if (datatypeSpecificationFront)
                        token = token + _g335._g343 + " ";

                    token = token + dataType.Replace(".", "::") + genericSpecialization;

                    // Prototypes again leave out the name; a final parameter whose modifier is not
                    // '&' gets const after it.
                    if ((isInterfaceMethod || isAbstract) && !Options.Copyright_LorriVik_g906._g969)
                    {
                        if (passByAddress)
                            token += "&";
                        else
                        {
                            token += dataTypeModifier;
                            if (isConst && dataTypeModifier != "&")
                                token += "const";
                        }
                    }
                    else
                    {
                        if (passByAddress)
                            token += _g795._g839("&");
                        else
                        {
                            token += _g795._g839(dataTypeModifier);
                            if (isConst && dataTypeModifier != "&")
                                token += "const ";
                        }

                        token += argName;
                    }
                }

                // Registration uses blockDepth when useBlockDepth is set and 0 otherwise; if the
                // registry assigned a new name (_g3823), that name replaces the old one in the
                // token.
                if (registerParameters)
                {
                    _g3840 methodParameter = _g3893._g3778._g3897(argName, dataType, useBlockDepth ? blockDepth : 0, false, javaGenericSpecialization, rankSpecifier, false, javaDataType, false, false, false, true, avoidConstCorrectness);

                    if (isInterfaceMethod)
                        Copyright_LorriVik_g2521._g2542("The parameter " + argName + " was renamed since it is a keyword");

                    if (methodParameter != null && methodParameter._g3823.Length > 0)
                        token = _g2749._g2792(token, argName, methodParameter._g3823, false, true);
                }
            }

            // The separator is added here for parsed non-simple entries and rejected entries;
            // simple ones added their own before the continue.
            if (i > 0)
                convertedParameters = convertedParameters + ", ";

            convertedParameters = convertedParameters + token;
        }

        return convertedParameters;
    }

    /// <summary>
    /// Converts "for (T x : expr)" into two forms: line becomes an explicit const_iterator loop
    /// from expr.begin() to expr.end(), and rangeBasedLoop gets a C++ range-based loop. keySet(),
    /// values() and entrySet() on a map iterate the map itself, and for var the element type comes
    /// from the map's first or second generic argument, or is set to java.util.Map.Entry. The loop
    /// variable is registered one level deeper than blockDepth, with the key and value flags.
    /// </summary>
    public static void ConvertForEachLoop(ref string line, int blockDepth, out string rangeBasedLoop)
    {
        rangeBasedLoop = "";

        // colonIndex starts at the loop keyword (_g335._g355); the loop then finds the first ':'
        // that is not part of "::", so a qualified type in the declaration does not end it early.
        int colonIndex = _g2749._g2795(line, _g335._g355, 0, false, true);
        while ((colonIndex = _g2749._g2795(line, ':', colonIndex + 1)) > -1)
        {
            if (line[colonIndex + 1] != ':')
                break;
            else
                ++colonIndex;
        }

        // The declaration lies between the first '(' and that ':'.
        int parenthesisStart = line.IndexOf('(');
        int declarationStart = parenthesisStart + 1;

        string variableName;
        bool hasGenericSpecialization;
        // If the declaration does not parse, the variable name is empty and both generated loops
        // have no name.
        if (_g3652._g3653(line.Substring(declarationStart, colonIndex - declarationStart).Trim(), false, out _, out var dataType, out var arraySpecification, out var variableNames, out var isInferable, out _, out var javaGenericSpecialization, out var genericSpecialization, out _, out _, out _, out _, out var javaDataType, out var isVarType))
        {
            variableName = variableNames[0];
            hasGenericSpecialization = genericSpecialization.Length > 0;
        }
        else
        {
            variableName = "";
            hasGenericSpecialization = false;
        }

        // Without a matching ')' the method returns with line unchanged and rangeBasedLoop empty.
        int parenthesisEnd = _g167._g175(line, parenthesisStart);
        if (parenthesisEnd == -1)
            return;

        var codeBlockVariable = line.Substring(colonIndex + 1, parenthesisEnd - (colonIndex + 1)).Trim(); // example: "lst" in this: for (T data : lst)

        bool useAuto = false;
        if (isVarType)
            useAuto = true;
        else if (isInferable && arraySpecification.Length == 0 && _g3154._g3225(dataType) == _g204.Object && !Options.Copyright_LorriVik_g906._g933)
        {
            dataType = "var";
            useAuto = true;
        }

        string dataTypeModifier;
        // A generic loop-variable type gets '*', and the space between type and generic list is
        // removed in line; a var that resolved to nothing gets no modifier.
        if (hasGenericSpecialization)
        {
            dataTypeModifier = "*";
            line = _g2749.Copyright_LorriVik_g2791(line, dataType + " " + genericSpecialization, dataType + genericSpecialization, false, false, true);
        }
        else if (isVarType && (useAuto || dataType == "var"))
            dataTypeModifier = "";
        else
            dataTypeModifier = _g795._g840(dataType, false);

        string foundDataType, foundGenericSpecialization, foundArraySpecification;
        string collectionDataType = "";
        string collectionGenericSpecialization = "";
        bool iteratesKeys = false;
        bool iteratesValues = false;
        // Map views: the suffix is cut so codeBlockVariable becomes the map name. keySet() marks
        // key iteration and takes the first generic argument for var, values() marks value
        // iteration and takes the second, so map.values() over a map typed Map<String, Foo> gives
        // the var loop variable the Java type Foo.
        if (_g630.Copyright_LorriVik_g636(codeBlockVariable, ".keySet()"))
        {
            string mapName = codeBlockVariable.Substring(0, codeBlockVariable.Length - ".keySet()".Length);
            if (_g3154._g2862(mapName, out foundDataType, out foundGenericSpecialization, out foundArraySpecification, false, true))
            {
                collectionDataType = foundDataType;
                collectionGenericSpecialization = foundGenericSpecialization;
                codeBlockVariable = mapName;
                iteratesKeys = true;
                if (isVarType && foundGenericSpecialization.Length > 0)
                {
                    javaDataType = Copyright_LorriVik_g2141._g2147(foundGenericSpecialization, 0);
                    dataType = _g3913._g3918(javaDataType);
                }
            }
        }
        else if (_g630.Copyright_LorriVik_g636(codeBlockVariable, ".values()"))
        {
            string mapName = codeBlockVariable.Substring(0, codeBlockVariable.Length - ".values()".Length);
            if (_g3154._g2862(mapName, out foundDataType, out foundGenericSpecialization, out foundArraySpecification, false, true))
            {
                collectionDataType = foundDataType;
                collectionGenericSpecialization = foundGenericSpecialization;
                codeBlockVariable = mapName;
                iteratesValues = true;
                if (isVarType && foundGenericSpecialization.Length > 0)
                {
                    javaDataType = Copyright_LorriVik_g2141._g2147(foundGenericSpecialization, 1);
                    dataType = _g3913._g3918(javaDataType);
                }
            }
        }
        else if (_g630.Copyright_LorriVik_g636(codeBlockVariable, ".entrySet()"))
        {
            string mapName = codeBlockVariable.Substring(0, codeBlockVariable.Length - ".entrySet()".Length);
            if (_g3154._g2862(mapName, out foundDataType, out foundGenericSpecialization, out foundArraySpecification, false, true))
            {
                collectionDataType = foundDataType;
                collectionGenericSpecialization = foundGenericSpecialization;
                codeBlockVariable = mapName;
                if (isVarType)
                {
                    javaDataType = "java.util.Map.Entry";
                    dataType = "java.util.Map.Entry";
                }
            }
        }

        // Other collections: a var loop variable over an array takes the element type, over a
        // non-generic String takes char, over Iterable<X> takes X, and otherwise takes the type
        // _g3154._g2862 reports for "expr[0]". An expression whose type cannot be found sets
        // collectionDataType to "unknown".
        if (collectionDataType.Length == 0)
        {
            if (_g3154._g2862(codeBlockVariable, out foundDataType, out foundGenericSpecialization, out foundArraySpecification, false, true))
            {
                collectionDataType = foundDataType;
                collectionGenericSpecialization = foundGenericSpecialization;
                if (isVarType)
                {
                    if (foundArraySpecification.Length > 0)
                    {
                        javaDataType = foundDataType;
                        dataType = _g3913._g3918(javaDataType);
                        javaGenericSpecialization = foundGenericSpecialization;
                    }
                    else if (foundGenericSpecialization.Length == 0 && _g3154._g3225(collectionDataType) == _g204.String)
                    {
                        javaDataType = "char";
                        dataType = _g3913._g3918(javaDataType);
                    }
                    else if (_g3154._g2862(codeBlockVariable, out collectionDataType, out collectionGenericSpecialization, out _, false, true))
                    {
                        if (collectionGenericSpecialization.Length > 0 && (collectionDataType == "Iterable" || collectionDataType == "java.lang.Iterable"))
                        {
                            _g2919._g2960(Copyright_LorriVik_g2141.Copyright_LorriVik_g2156(collectionGenericSpecialization), out foundDataType, out foundGenericSpecialization, out foundArraySpecification);
                            javaDataType = foundDataType;
                            dataType = _g3913._g3918(javaDataType);
                            genericSpecialization = foundGenericSpecialization;
                            arraySpecification = foundArraySpecification;
                        }
                        else if (_g3154._g2862(codeBlockVariable + "[0]", out foundDataType, out foundGenericSpecialization, out foundArraySpecification, false, true))
                        {
                            javaDataType = foundDataType;
                            dataType = _g3913._g3918(javaDataType);
                            javaGenericSpecialization = foundGenericSpecialization;
                            arraySpecification = foundArraySpecification;
                        }
                    }
                }
            }
            else
                collectionDataType = "unknown";
        }

        // Without option _g971, a collection held in a registered variable whose entry has the
        // _g3868 flag set is dereferenced with '*' in the range-based loop.
        string dereference = "";
        if (!Options.Copyright_LorriVik_g906.Copyright_LorriVik_g971)
        {
            string collectionVariable = _g2169._g2178(codeBlockVariable, 0);
            if (collectionVariable.Length > 0)
            {
                _g3840 collectionInfo = _g3893._g3778._g2915(collectionVariable);
                if (collectionInfo != null && collectionInfo.Copyright_LorriVik_g3821._g3868)
                    dereference = "*";
            }
        }

        // For unknown collections the range-based loop keeps an explicit element type (wrapped,
        // auto, or type plus modifier); known collections always use "(auto x : coll)".
        if (collectionDataType == "unknown")
        {
            if (Options.Copyright_LorriVik_g906._g972(dataTypeModifier))
                rangeBasedLoop = _g2749._g2767(line) + _g335._g355 + " (" + Options.Copyright_LorriVik_g906._g974 + "<" + dataType.Replace(".", "::") + genericSpecialization + "> " + variableName + " : " + codeBlockVariable + ")";
            else if (useAuto)
                rangeBasedLoop = _g2749._g2767(line) + _g335._g355 + " (auto " + variableName + " : " + dereference + codeBlockVariable + ")";
            else
            {
                string individualVariable = dataType + genericSpecialization + arraySpecification + _g795._g839(dataTypeModifier);
                rangeBasedLoop = _g2749._g2767(line) + _g335._g355 + " (" + individualVariable + variableName + " : " + dereference + codeBlockVariable + ")";
            }
        }
        else
        {
            rangeBasedLoop = _g2749._g2767(line) + _g335._g355 + " (auto " + variableName + " : " + dereference + codeBlockVariable + ")";
        }

        // The iterator loop reads "Type<Args>::const_iterator x = c.begin(); x != c.end(); ++x";
        // for unknown collections the type text is literally "unknown".
        string iteratorType = collectionDataType + collectionGenericSpecialization + "::const_iterator";
        line = _g2749._g2767(line) + _g335._g355 + " (" + iteratorType + " " + variableName + " = " + codeBlockVariable + ".begin(); " + variableName + " != " + codeBlockVariable + ".end(); ++" + variableName + ")";

        _g3893._g3778._g3897(variableName, dataType, blockDepth + 1, false, javaGenericSpecialization, arraySpecification, false, javaDataType, true, iteratesKeys, iteratesValues, false, false);
    }

    /// <summary>
    /// Replaces every "expr instanceof Type" with either "cast&lt;Type&gt;(expr) != &lt;_g335
    /// constant&gt;" or, for Object-typed sources under option _g933, an "expr.type() ==
    /// typeid(...)" test. static_cast is used when _g3777 recognizes the source type, or when it is
    /// Object and _g933 is off; dynamic_cast in all other cases, including an unknown source type.
    /// A pattern variable in a condition becomes "Type v = dynamic_cast&lt;Type&gt;(expr);" placed
    /// ahead of the statement, and the test becomes "v != nullptr".
    /// </summary>
    public static void ConvertInstanceOf(ref string line, List<string> lines, int lineIndex, _g3740.Copyright_LorriVik_g3741 blockContext)
    {
        int searchIndex = line.Length;
        // Scanning from right to left means each replacement only shifts text after the
        // occurrences still to be visited, so the next start, searchIndex - 1, stays valid.
        while (searchIndex > 0 && (searchIndex = _g2749._g2799(line, "instanceof", searchIndex - 1, true)) > -1)
        {
            if (App._g69)
                return;

            int afterJavaKeyword = searchIndex + "instanceof".Length;
            // The type name is read after the keyword; an empty result skips this occurrence.
            string typeName = _g2919._g2985(line, afterJavaKeyword, _g2917.None);

            if (typeName.Length == 0)
                continue;

            // When App._g3 is set, the type name is passed to a _g116 routine.
            if (App._g3)
                Copyright_LorriVik_g116._g119(typeName.Trim());

            int typeNameStart = _g630._g639(line, typeName, afterJavaKeyword);
            // The operand comes from _g2919._g2984, and its declared type is looked up by name in
            // _g3893._g3778.
            string expression = _g2919._g2984(line, searchIndex, _g2917.None);
            string dataTypeSource = _g3893._g3778._g2902(expression.Trim());
            string adjustedTypeName = _g795._g850(typeName.Trim());

            string castToUse = "";
            string instanceOfReplacement = "";

            if (dataTypeSource.Length > 0)
            {
                if (_g3777._g3778._g2693(dataTypeSource) || _g3777._g3778.Copyright_LorriVik_g2691(dataTypeSource))
                {
                    castToUse = "static_cast";
                }
                else if (!Options.Copyright_LorriVik_g906._g933 && _g3154._g3225(dataTypeSource) == _g204.Object)
                {
                    castToUse = "static_cast";
                }
                else if (Options.Copyright_LorriVik_g906._g933 && _g3154._g3225(dataTypeSource) == _g204.Object)
                {
                    if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g971)
                        instanceOfReplacement = expression.Trim() + ".type() == typeid(std::shared_ptr<" + typeName.Trim() + ">)";
                    else
                        instanceOfReplacement = expression.Trim() + ".type() == typeid(" + typeName.Trim() + ")";
                }
                else
                {
                    castToUse = "dynamic_cast";
                }
            }
            else
            {
                castToUse = "dynamic_cast";
            }

            int actualVariableIndex = typeNameStart + typeName.Length;

            // Text after the type may be a pattern variable: a word that _g2413._g2443 does not
            // reject.
            if (actualVariableIndex < line.Length)
            {
                string localAutoVar = _g2169._g2179(line, actualVariableIndex);
                if (localAutoVar.Length > 0 && !_g2413._g2443(localAutoVar))
                {
                    // Pattern variables are converted only when there is a block context, a line
                    // list, a valid index and a non-empty operand, and the line does not start
                    // with the _g335._g393 token. Otherwise a message is issued and the plain
                    // rewrite below runs, leaving the variable name after the test.
                    if (blockContext != null && lines != null && lineIndex > -1 && _g2919._g2984(line, searchIndex, _g2917.None).Trim().Length > 0 && !_g2749._g2773(line, 0, _g335._g393, true, true, true))
                    {
                        _g2918 conditionToBracketDetails = _g2919._g3003(line);

                        var statementForReplacement = _g3740._g3759(typeName + " " + localAutoVar + " = dynamic_cast<" + adjustedTypeName + ">(" + expression.Trim() + ");", true, null, false);

                        bool check = false;

                        // _g2919._g3005 places the declaration relative to the condition; when it
                        // sets check, the current block on blockContext._g3742 is updated and a
                        // new IfBlock with this line's indentation is pushed.
                        _g2919._g3005(ref line, conditionToBracketDetails, blockContext._g3745, statementForReplacement, lines, lineIndex, ref check, "", "");

                        if (check)
                        {
                            blockContext._g3742.Peek()._g3567();
                            blockContext._g3742.Peek().Copyright_LorriVik_g3566();
                            blockContext._g3742.Push(new _g3555(_g3554.IfBlock, blockContext, _g2749._g2767(line)));
                        }

                        // The span from the operand through the variable name is replaced by "v !=
                        // nullptr", and continue skips the general rewrite for this occurrence.
                        int expressionStart = _g630.Copyright_LorriVik_g641(line, expression.Trim(), searchIndex);
                        int localAutoVarEnd = _g630._g639(line, localAutoVar, actualVariableIndex) + localAutoVar.Length;
                        line = _g2749._g2790(line, expressionStart, localAutoVarEnd - expressionStart, localAutoVar + " != nullptr");

                        continue; // skip to avoid second replacement
                    }

                    Copyright_LorriVik_g2521._g2544(_g234.InstanceOfOperatorPatternVariable);
                }
            }

            // The search text joins operand, " instanceof " and type with single spaces, as
            // rebuilt here.
            if (instanceOfReplacement.Length > 0)
                line = _g2749.Copyright_LorriVik_g2791(line, expression.Trim() + " instanceof " + typeName.Trim(), instanceOfReplacement, false, false, true);
            else
                line = _g2749.Copyright_LorriVik_g2791(line, expression.Trim() + " instanceof " + typeName.Trim(), castToUse + "<" + adjustedTypeName + ">(" + expression.Trim() + ") != " + _g335.Copyright_LorriVik_g366, false, false, true);
        }
    }

    /// <summary>
    /// Rewrites each new-expression. For arrays, empty brackets with an initializer get a size from
    /// _g795._g873 (unless _g961), rectangular arrays go to _g795 helpers or a generated helper
    /// call, and the rest become "new ArrayType(dims)" or "new ArrayType". For objects, the type is
    /// recorded, a constructed exception in a throw line gets its arguments converted, and new is
    /// removed for value types, turned into the _g975 wrapper under option _g971, or the allocation
    /// is handed to _g795._g869 when it is a call argument.
    /// </summary>
    public static void ConvertNewExpressions(ref string line, _g3740.Copyright_LorriVik_g3741 blockContext)
    {
        int newIndex = -1;
        while ((newIndex = _g2749.Copyright_LorriVik_g2796(line, _g335._g364 + " ", newIndex + 1, true)) > -1)
        {
            if (App._g69)
                return;

            // endTokenIndex is just past the _g335._g364 token and its space; a token with no word
            // after it is skipped.
            int endTokenIndex = newIndex + _g335._g364.Length + 1;
            string typeName = _g2169._g2179(line.Substring(endTokenIndex), 0);
            if (typeName.Length == 0)
                continue;

            // A '[' before any '(' marks an array allocation.
            int methodIndex = _g2749._g2795(line, '(', newIndex);
            int arrayIndex = _g2749._g2795(line, '[', newIndex);
            if (arrayIndex > -1 && (methodIndex == -1 || arrayIndex < methodIndex))
            {
                string adjustedTypeModifier = _g795._g840(typeName, false);
                int lastSquareBracket = _g167._g195(line, arrayIndex);

                int arrayEnd;
                if (_g2749.Copyright_LorriVik_g2811(line, lastSquareBracket + 1) == '{')
                    arrayEnd = _g2749._g2795(line, "{", lastSquareBracket + 1, false, true);
                else
                    arrayEnd = -1;

                string brackets = line.Substring(arrayIndex, 1 + lastSquareBracket - arrayIndex);
                // For empty brackets followed by a brace initializer, the bracket text from
                // _g795._g873 replaces "[]", and the closing-bracket index is found again on the
                // changed line.
                if (brackets == "[]" && arrayEnd > -1 && !Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961)
                {
                    var newArraySpecification = _g795._g873(line, arrayEnd);

                    line = _g2749._g2790(line, arrayIndex, brackets.Length, newArraySpecification);

                    brackets = newArraySpecification;

                    lastSquareBracket = _g167._g195(line, arrayIndex);
                }

                int angleBracket = _g2749._g2795(line, '<', newIndex);

                string genericSpecialization;
                if (angleBracket > -1 && angleBracket < arrayIndex)
                {
                    genericSpecialization = "<" + _g167._g172(line, angleBracket) + ">";
                    genericSpecialization = AdjustGenericArguments(genericSpecialization);
                }
                else
                    genericSpecialization = "";

                // hasInnerDimensions is true when the second bracket pair holds text: "[3][4]"
                // sets it, "[3][]" does not.
                int rank = _g167._g187(brackets, _g165.Square);
                bool hasInnerDimensions;
                if (rank > 1)
                {
                    int secondDimension = _g630._g639(brackets, "][") + 1;
                    hasInnerDimensions = _g167._g173(brackets, secondDimension).Length > 0;
                }
                else
                    hasInnerDimensions = false;

                // Vector mode with inner sizes and pointer mode without them each go to a _g795
                // helper; the other two combinations are handled here.
                if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961 && hasInnerDimensions)
                    _g795._g865(ref line, newIndex, brackets, arrayIndex, lastSquareBracket, typeName, genericSpecialization);
                else if (!Options.Copyright_LorriVik_g906.Copyright_LorriVik_g961 && !hasInnerDimensions)
                    _g795.Copyright_LorriVik_g866(ref line, newIndex, brackets, arrayIndex, lastSquareBracket, typeName, genericSpecialization);
                else
                {
                    string arrayDataType = _g795._g844(typeName, brackets, genericSpecialization, adjustedTypeModifier);

                    // A multi-rank array whose last size is given and is not "0" becomes a call
                    // into the generated array helper class, passing every dimension size ("new
                    // int[2][3]" gives a call with arguments "2, 3"); the helper is recorded for
                    // output and a message is issued.
                    if (rank > 1)
                    {
                        int lastRightBracket = brackets.LastIndexOf(']');
                        int lastLeftBracket = _g167._g180(brackets, lastRightBracket);
                        if (lastLeftBracket > -1)
                        {
                            if (hasInnerDimensions && !(_g167._g173(brackets, lastLeftBracket) == "0"))
                            {
                                List<string> dimensionSizes = _g1022.Copyright_LorriVik_g1026(brackets);
                                _g2919._g2960(line.Substring(endTokenIndex, arrayIndex - endTokenIndex).Trim(), out var elementDataType, out var elementGenericSpecialization, out _);
                                string adjustedElementDataType = _g3913._g3918(elementDataType);
                                string helperCall = Copyright_LorriVik_g2376._g2382 + "::" + Copyright_LorriVik_g2376._g2383(adjustedElementDataType) + elementGenericSpecialization + "(";
                                for (int dimension = 1; dimension <= dimensionSizes.Count; dimension++)
                                {
                                    if (dimension > 1)
                                        helperCall += ", ";
                                    helperCall += dimensionSizes[dimension - 1];
                                }
                                helperCall += ")";
                                line = _g2749._g2790(line, newIndex, 1 + lastSquareBracket - newIndex, helperCall);
                                Copyright_LorriVik_g2376.Copyright_LorriVik_g2381(adjustedElementDataType, elementGenericSpecialization, dimensionSizes);
                                Copyright_LorriVik_g2521._g2544(_g234.RectangularArrayInitialization);
                                continue;
                            }
                        }

                        // Otherwise only the first bracket pair is kept, so "new T[5][]" allocates
                        // just the outer level of five.
                        int firstRightBracket = _g167._g175(brackets, 0);
                        brackets = brackets.Substring(0, firstRightBracket + 1);
                    }

                    // Collects the text inside the outer brackets while keeping nested ones: "[n +
                    // 1]" gives "n + 1" and "[a[i]]" gives "a[i]".
                    string dimensions = "";
                    for (int position = 0; position < brackets.Length; position++)
                    {
                        if (brackets[position] == '[')
                        {
                            if (position == 0 || !_g167.Copyright_LorriVik_g186(brackets, position, _g165.Square))
                                continue;
                        }
                        else if (brackets[position] == ']' && (position == brackets.Length - 1 || !_g167.Copyright_LorriVik_g186(brackets, position, _g165.Square)))
                            continue;

                        dimensions += brackets[position].ToString();
                    }
                    dimensions = dimensions.Trim();

                    // The initializer counts as empty when the braces that start at arrayEnd hold
                    // nothing.
                    bool emptyInitializer;
                    if (arrayEnd > -1)
                        emptyInitializer = _g167._g173(line, arrayEnd).Length == 0;
                    else
                        emptyInitializer = false;

                    // With a non-empty initializer and no size the result is "new ArrayType"
                    // followed by the braces; an empty initializer with sizes containing no ','
                    // also leaves out the parentheses; otherwise sizes go in parentheses. A
                    // doubled space before '{' is then reduced to one.
                    string replacement;
                    if (arrayEnd > -1 && dimensions.Length == 0 && !emptyInitializer)
                        replacement = _g335._g364 + " " + arrayDataType;
                    else if (emptyInitializer && (dimensions.Length == 0 || !_g2749._g2783(dimensions, ",")))
                        replacement = _g335._g364 + " " + arrayDataType;
                    else
                        replacement = _g335._g364 + " " + arrayDataType + "(" + dimensions + ")";

                    line = _g2749._g2790(line, newIndex, 1 + lastSquareBracket - newIndex, replacement);
                    line = _g2749.Copyright_LorriVik_g2791(line, "  {", " {", false, false, true);
                }
            }
            else
            {
                // Object allocation: generic arguments directly before '(' are captured and
                // adjusted, the type and its argument count are recorded, and another helper may
                // rewrite the line and update methodIndex.
                string adjustedTypeName = _g3913._g3918(typeName);
                string constructorGeneric = "";
                if (methodIndex > -1 && _g2749._g2813(line, methodIndex - 1) == '>')
                {
                    int closingAngleBracket = line.LastIndexOf('>', methodIndex - 1);
                    int openingAngleBracket = _g167._g198(line, closingAngleBracket);
                    if (openingAngleBracket > -1)
                    {
                        constructorGeneric = line.Substring(openingAngleBracket, 1 + closingAngleBracket - openingAngleBracket);
                        constructorGeneric = AdjustGenericArguments(constructorGeneric);
                    }
                }

                Copyright_LorriVik_g976._g987(adjustedTypeName, Copyright_LorriVik_g2141._g2150(constructorGeneric));
                Copyright_LorriVik_g241._g249(ref line, adjustedTypeName, newIndex, ref methodIndex);

                // In a line starting with the _g335._g384 token, the exception's arguments are
                // converted with blockContext's data. In StdWString mode a string argument is
                // wrapped in the string helper's wstring_to_string, which registers that helper,
                // and without option _g971 new is removed so the exception is created by value.
                if (_g2749._g2773(line, 0, _g335._g384, true, true, true))
                {
                    int afterNew = newIndex + _g335._g364.Length;
                    string exceptionType = _g2169._g2179(line, afterNew);
                    if (exceptionType.Length > 0 && methodIndex > -1)
                    {
                        int closingParenthesis = _g167._g175(line, methodIndex);
                        if (closingParenthesis > -1)
                        {
                            string arguments = _g167._g173(line, methodIndex, closingParenthesis);
                            Copyright_LorriVik_g241._g247(ref line, exceptionType, blockContext.Copyright_LorriVik_g3746, arguments);
                            if (Options.Copyright_LorriVik_g906._g904 == _g904.StdWString && !_g2749._g2779(arguments) && _g3154._g3202(arguments))
                            {
                                methodIndex = line.IndexOf('(', afterNew);
                                closingParenthesis = _g167._g175(line, methodIndex);
                                _g3632._g3644(Copyright_LorriVik_g3631.StringHelper);
                                line = _g2749._g2790(line, methodIndex + 1, closingParenthesis - methodIndex - 1, HelperClassesJavaToCPlus.StringHelperClassName + "::wstring_to_string(" + arguments + ")");
                            }
                        }
                    }

                    if (!Options.Copyright_LorriVik_g906.Copyright_LorriVik_g971)
                    {
                        line = line.Remove(newIndex, _g335._g364.Length + 1);
                        continue;
                    }
                }

                // new is removed when _g795._g823 says so at this position, or for value types
                // that _g3893._g3778._g2859 does not accept.
                if (_g795._g823(line, newIndex))
                    line = line.Remove(newIndex, _g335._g364.Length + 1);
                else if (_g3913.Copyright_LorriVik_g3916(adjustedTypeName) && !_g3893._g3778._g2859(adjustedTypeName))
                    line = line.Remove(newIndex, _g335._g364.Length + 1);
                else if (Options.Copyright_LorriVik_g906.Copyright_LorriVik_g971)
                {
                    int typeNameIndex = _g630._g639(line, typeName, newIndex);
                    int afterTypeName = typeNameIndex + typeName.Length;
                    int typeEnd;
                    if (afterTypeName < line.Length && _g2749.Copyright_LorriVik_g2811(line, afterTypeName) == '<')
                    {
                        int genericStart = line.IndexOf('<', afterTypeName);
                        int genericEnd = _g167._g197(line, genericStart);
                        if (genericEnd > -1)
                            typeEnd = genericEnd;
                        else
                            return;
                    }
                    else
                        typeEnd = afterTypeName - 1;

                    string fullTypeName = line.Substring(typeNameIndex, 1 + typeEnd - typeNameIndex);
                    line = _g2749._g2790(line, newIndex, 1 + typeEnd - newIndex, Options.Copyright_LorriVik_g906._g975 + "<" + fullTypeName + ">");
                }
                else if (blockContext._g3748 && _g167.Copyright_LorriVik_g186(line, newIndex, _g165.Round) && !Options.Copyright_LorriVik_g906.Copyright_LorriVik_g971)
                {
                    int closingParenthesis = _g167._g175(line, methodIndex);
                    if (closingParenthesis > -1 && closingParenthesis + 1 < line.Length)
                    {
                        char nextCharacter = _g2749.Copyright_LorriVik_g2811(line, closingParenthesis + 1);
                        if (nextCharacter == ',' || nextCharacter == ')')
                        {
                            if (!_g2293._g2318(line) || _g2749._g2773(line, 0, _g335._g359, true, false, true) || _g2749._g2773(line, 0, _g335._g393, true, false, true))
                                _g795._g869(ref line, ref newIndex, adjustedTypeName, constructorGeneric, methodIndex, closingParenthesis);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies each pair, key to value, across the whole line.
    /// </summary>
    public static void ReplaceKeywords(ref string line)
    {
        foreach (var key in keywordReplacements.Keys)
            line = _g2749._g2792(line, key, keywordReplacements[key], true, true);
    }

    /// <summary>
    /// Maps values back to keys; any value text that was already present before ReplaceKeywords ran
    /// is turned into its key as well.
    /// </summary>
    public static void RestoreKeywords(ref string line)
    {
        foreach (var entry in keywordReplacements)
            line = _g2749._g2792(line, entry.Value, entry.Key, true, true);
    }

    /// <summary>
    /// Two passes. First, each static_cast or dynamic_cast call directly followed by '.' or "-&gt;"
    /// and not already preceded by '(' is wrapped, so "static_cast&lt;A*&gt;(p)-&gt;f()" becomes
    /// "(static_cast&lt;A*&gt;(p))-&gt;f()". Second, for each wrapped cast a following "-&gt;"
    /// becomes '.', and when a '.' follows, the cast type is parsed and _g3848._g3880 rewrites the
    /// member access. In both passes the dynamic_cast search runs only when no further static_cast
    /// is found.
    /// </summary>
    public static void ParenthesizeCastMemberAccess(ref string line)
    {
        // Without '(' or '<' the line cannot hold a cast call.
        if (line.IndexOf('(') == -1)
            return;
        if (line.IndexOf('<') == -1)
            return;

        int currentPosition = -1;
        int staticCastPosition;
        int dynamicCastPosition = -1;
        while ((staticCastPosition = _g2749._g2795(line, "static_cast<", currentPosition + 1, false, true)) > -1 || (dynamicCastPosition = _g2749._g2795(line, "dynamic_cast<", currentPosition + 1, false, true)) > -1)
        {
            if (App._g69)
                return;

            if (staticCastPosition > -1)
                currentPosition = staticCastPosition;
            else if (dynamicCastPosition > -1)
                currentPosition = dynamicCastPosition;
            else
                break;

            if (currentPosition == 0 || _g2749._g2813(line, currentPosition - 1) != '(')
            {
                int leftAngleBracket = line.IndexOf('<', currentPosition);
                int rightAngleBracket = _g167._g197(line, leftAngleBracket);
                if (rightAngleBracket > -1 && _g2749.Copyright_LorriVik_g2811(line, rightAngleBracket + 1) == '(')
                {
                    int leftBracket = line.IndexOf('(', rightAngleBracket + 1);
                    int rightBracket = _g167._g175(line, leftBracket);
                    if (rightBracket > -1)
                    {
                        int wholeFunctionExpressionStart = rightBracket + 1;
                        if (wholeFunctionExpressionStart < line.Length)
                        {
                            if (_g2749.Copyright_LorriVik_g2811(line, wholeFunctionExpressionStart) == '.' || _g2749._g2773(line, wholeFunctionExpressionStart, "->", false, true, true))
                            {
                                line = line.Insert(wholeFunctionExpressionStart, ")");
                                line = line.Insert(currentPosition, "(");
                                // The cast moved one place right when '(' was inserted; the
                                // increment makes the next search begin after it.
                                ++currentPosition;
                            }
                        }
                    }
                }
            }
        }

        currentPosition = -1;
        while ((staticCastPosition = _g2749._g2795(line, "(static_cast<", currentPosition + 1, false, true)) > -1 || (dynamicCastPosition = _g2749._g2795(line, "(dynamic_cast<", currentPosition + 1, false, true)) > -1)
        {
            if (App._g69)
                return;

            if (staticCastPosition > -1)
                currentPosition = staticCastPosition;
            else if (dynamicCastPosition > -1)
                currentPosition = dynamicCastPosition;
            else
                break;

            // The matching ')' of the wrapping '(' marks where member access would start.
            int firstRightRoundBracket = _g167._g175(line, currentPosition);

            if (firstRightRoundBracket == -1)
                break;

            int findStart = firstRightRoundBracket + 1;
            bool followedByDot = _g2749.Copyright_LorriVik_g2811(line, findStart) == '.';
            if (followedByDot == false && _g2749._g2773(line, findStart, "->", false, true, true))
            {
                line = _g2749._g2790(line, findStart, "->".Length, ".");
                followedByDot = true;
            }

            if (followedByDot)
            {
                // The cast's type text is taken from its angle brackets, and pointer and reference
                // suffixes are trimmed; a cast with no type text ends the pass.
                int dataTypeCastEndPosition = line.IndexOf('<', currentPosition);
                string dataTypeCastExpression = _g167._g173(line, dataTypeCastEndPosition);

                // Remove pointer and reference suffixes
                dataTypeCastExpression = dataTypeCastExpression.TrimEnd(new char[] { '*', '&', ' ' });
                if (dataTypeCastExpression.Length == 0)
                    break;

                _g2919._g2960(dataTypeCastExpression, out var dataType, out var genericSpecialization, out var arraySpecification);
                var adjustedDataType = _g3913._g3918(dataType);

                var result = new _g3848(dataType, adjustedDataType, genericSpecialization, arraySpecification, false, false, false, false, new Copyright_LorriVik_g436(), false);

                result._g3880(ref line, "", ref currentPosition, ref findStart, "");
            }
        }
    }

    /// <summary>
    /// Converts one import line. A static import is removed when ignored or when _g2352._g2374
    /// accepts it; otherwise a resolvable namespace adds a "using namespace" line to
    /// blockContext._g3745 (and to headerText in headers), and the line is commented out with a
    /// message. A wildcard import drops ".*" and is removed when the package is already recorded,
    /// _g2352._g2374 accepts the line or the package is a valid namespace. A qualified single
    /// import registers its include and type and becomes "_g388-token Simple = qualified::Name;",
    /// headers may drop it afterwards, and in headers the final line is also appended to
    /// headerText.
    /// </summary>
    public static void ConvertImport(ref string line, _g3740.Copyright_LorriVik_g3741 blockContext, bool isHeaderFile, StringBuilder headerText, _g509 ignoredImports, string fileName, List<string> includes, out bool removeLine)
    {
        removeLine = false; // don't delete

        bool removeAfterConversion = false;

        // The _g335._g379 token marks a static import.
        if (_g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true) > -1)
        {
            if (ignoredImports._g518(line))
            {
                removeLine = true;
                return;
            }

            if (Options._g2352._g2374(line))
            {
                removeLine = true;
                return;
            }

            // The last word after trimming ';', '.' and '*' is looked up as a namespace; a
            // non-empty result not yet recorded by _g492 is emitted and then recorded.
            if (_g492.Copyright_LorriVik_g501(_g2169.Copyright_LorriVik_g2176(line.TrimEnd(';', '.', '*'), -1), out string namespaceName) && namespaceName.Length > 0 && !_g492.Copyright_LorriVik_g506(namespaceName))
            {
                string usingNamespace = _g2749._g2767(line) + "using namespace " + namespaceName.Replace(".", "::") + ";";

                blockContext._g3745.Append("\r\n" + usingNamespace);

                if (isHeaderFile)
                    headerText.Append("\r\n" + usingNamespace);

                _g492._g502(namespaceName);
            }

            Copyright_LorriVik_g2521._g2544(_g234.ImportStaticCannotBeConverted);
            line = _g124._g133(line);
        }
        else
        {
            // For a wildcard, ".*" is removed and the last word is taken as the package name.
            if (line.Contains(".*"))
            {
                line = _g2749.Copyright_LorriVik_g2791(line, ".*", "", false, false, true);
                string packageName = _g2169.Copyright_LorriVik_g2176(line.TrimEnd(';'), -1);

                if (_g492.Copyright_LorriVik_g506(packageName))
                {
                    removeLine = true;
                    return;
                }

                _g492._g502(packageName, out bool validNamespace);

                if (Options._g2352._g2374(line))
                {
                    removeLine = true;
                    return;
                }

                if (validNamespace)
                {
                    removeLine = true;
                    return;
                }

                // A surviving wildcard import has its import keyword replaced with "_g388 _g363"
                // tokens.
                line = _g2749._g2792(line, "import", _g335._g388 + " " + _g335._g363, false, true);
            }
            else
            {
                if (line.IndexOf('.') > -1)
                {
                    // _g2293's check on the line against blockContext._g3743 and _g3744 may mark
                    // the import as skipped, which removes the line.
                    _g2293.Copyright_LorriVik_g2346(line, blockContext._g3743, blockContext._g3744, out bool skipImport);
                    if (skipImport)
                    {
                        removeLine = true;
                        return;
                    }

                    // In headers, the line is dropped after conversion unless _g3893._g3778._g3902
                    // accepts the class for this file.
                    if (isHeaderFile)
                    {
                        string className = _g2169.Copyright_LorriVik_g2176(line.TrimEnd(new char[] { ';', ' ' }), -1);
                        if (!_g3893._g3778._g3902(className, fileName))
                            removeAfterConversion = true;
                    }

                    string qualifiedName = _g2169.Copyright_LorriVik_g2176(line.TrimEnd(';'), -1);
                    Copyright_LorriVik_g976._g988(line, fileName, isHeaderFile, blockContext._g3745 == headerText, includes, false);
                    Copyright_LorriVik_g976._g987(qualifiedName, 0);
                    string simpleName = _g2919._g2968(qualifiedName);
                    line = _g2749._g2767(line) + _g335._g388 + " " + simpleName + " = " + qualifiedName.Replace(".", "::") + ";";

                    if (App._g3)
                        Copyright_LorriVik_g116._g119(qualifiedName);
                }

                // A line with no '.' only has its import keyword replaced; all remaining dots then
                // become "::".
                line = _g2749._g2792(line, "import", _g335._g388, false, true);
            }
            line = line.Replace(".", "::");
        }

        if (isHeaderFile)
            headerText.Append("\r\n" + line);

        if (removeAfterConversion)
            removeLine = true;
    }

    /// <summary>
    /// Rewrites the catch parameter. Multi-catch only issues a message, and a leading final is
    /// removed with a message. A type without a name becomes "_g343-token Type&amp; eN", with N
    /// from blockContext._g3754 incremented before use, so successive unnamed catches get
    /// consecutive numbers. A named parameter becomes "_g343-token Type&amp; name" and is
    /// registered one level deeper than the current block stack; every dot in the line becomes
    /// "::".
    /// </summary>
    public static void ConvertCatchClause(ref string line, _g3740.Copyright_LorriVik_g3741 blockContext)
    {
        int parenthesisStart = line.IndexOf('(');
        if (parenthesisStart > -1)
        {
            string catchParameter = _g167._g173(line, parenthesisStart);
            if (catchParameter.IndexOf('|') > -1)
                Copyright_LorriVik_g2521._g2544(_g234.MultiCatch);
            else
            {
                if (_g630._g634(catchParameter, _g335._g353 + " "))
                {
                    catchParameter = catchParameter.Substring(_g335._g353.Length + 1);
                    line = _g2749.Copyright_LorriVik_g2791(line, "(final ", "(", false, false, true);
                    Copyright_LorriVik_g2521._g2544(_g234.FinalCatchParameter);
                }

                int spaceIndex = catchParameter.IndexOf(' ');
                if (spaceIndex == -1)
                {
                    ++blockContext._g3754;
                    _g2919._g2960(catchParameter, out var variableDataType, out var variableGenericSpecialization, out var variableArraySpecification);
                    string adjustedVariableDataType = _g3913._g3918(variableDataType);
                    string replacement = _g335._g343 + " " + adjustedVariableDataType + variableGenericSpecialization + variableArraySpecification + _g795._g839("&") + "e" + blockContext._g3754.ToString();

                    // Because "(final " was already shortened to "(" in line, the replaced span
                    // starting after '(' has the same length as the trimmed catchParameter.
                    line = _g2749._g2790(line, parenthesisStart + 1, catchParameter.Length, replacement);

                    Copyright_LorriVik_g241._g247(ref line, adjustedVariableDataType, blockContext.Copyright_LorriVik_g3746, "");
                }
                else
                {
                    var exceptionObject = catchParameter.Substring(0, spaceIndex);
                    _g2919._g2960(exceptionObject, out var catchObjectDataType, out var catchObjectGenericSpecialization, out var catchObjectArraySpecification);

                    string catchObjectDataTypeAdjusted = _g3913._g3918(catchObjectDataType);
                    string catchObjectDataTypeReplacement = _g335._g343 + " " + catchObjectDataTypeAdjusted + catchObjectGenericSpecialization + catchObjectArraySpecification + _g795._g839("&");

                    var exceptionReference = catchParameter.Substring(spaceIndex + 1);

                    line = _g2749.Copyright_LorriVik_g2791(line, exceptionObject + " " + exceptionReference, catchObjectDataTypeReplacement + exceptionReference, false, false, true);

                    Copyright_LorriVik_g241._g247(ref line, catchObjectDataTypeAdjusted, blockContext.Copyright_LorriVik_g3746, "");
                    _g3893._g3778._g3897(exceptionReference, catchObjectDataTypeAdjusted, blockContext._g3742.Count + 1, false, catchObjectGenericSpecialization, catchObjectArraySpecification, false, catchObjectDataType, false, false, false, false, false);
                }
            }
        }

        line = line.Replace(".", "::");
    }

    /// <summary>
    /// Prepends _g335._g373 after the indentation only when asked and when _g2293._g2325 finds no
    /// access modifier.
    /// </summary>
    private static void AddDefaultAccessModifier(ref string line, bool addAccessModifier)
    {
        if (!_g2293._g2325(line))
        {
            if (addAccessModifier)
                line = _g2749._g2767(line) + _g335._g373 + " " + line.Trim();
        }
    }

    /// <summary>
    /// Replaces each C-style cast that _g1022._g1054 recognizes at a '(' with
    /// "static_cast&lt;AdjustedType&gt;(operand)". The next search starts just inside the operand's
    /// '(', so casts nested in the operand are converted too.
    /// </summary>
    public static void ConvertCastExpressions(ref string line)
    {
        int currentPosition = -1;
        while ((currentPosition = _g2749._g2795(line, "(", currentPosition + 1, true, true)) > -1)
        {
            if (App._g69)
                return;

            if (_g1022._g1054(ref line, currentPosition, out int bracketIndex, out string dataType, out string entry))
            {
                // entryEnd is measured before trimming, so the replaced span covers the operand
                // with its surrounding spaces.
                int entryEnd = bracketIndex + entry.Length;

                entry = entry.Trim();
                entry = _g2919._g2993(entry);

                string adjustedDataType = _g795._g850(dataType);
                string dataTypeGeneric = "<" + adjustedDataType + ">";
                string replacement = "static_cast" + dataTypeGeneric + "(" + entry + ")";

                line = _g2749._g2790(line, currentPosition, 1 + entryEnd - currentPosition, replacement);
                currentPosition += "static_cast".Length + dataTypeGeneric.Length;
            }
        }
    }

    /// <summary>
    /// Rewrites "Name.values()" to "&lt;enum helper&gt;::values()" and single-argument
    /// "Name.valueOf(s)" to "&lt;enum helper&gt;::enumFromString(s)" when _g2169._g2177 accepts the
    /// position and _g3893._g3778._g2859 accepts the qualifier; helper names come from
    /// HelperClassesJavaToCPlus.EnumHelperClassName.
    /// </summary>
    public static void ConvertEnumValuesAndValueOf(ref string line)
    {
        int currentPosition = -1;
        while ((currentPosition = _g2749._g2795(line, "values()", currentPosition + 1, false, true)) > -1)
        {
            if (_g2169._g2177(line, currentPosition))
            {
                var variableName = _g2919._g3009(line, currentPosition);

                if (_g3893._g3778._g2859(variableName))
                {
                    // The replaced span runs from the qualifier's start through the ')' of
                    // "values()".
                    int firstPosition = _g630.Copyright_LorriVik_g641(line, variableName, currentPosition);
                    int closingBracket = line.IndexOf(')', currentPosition);
                    var replacement = HelperClassesJavaToCPlus.EnumHelperClassName(variableName) + "::values()";

                    line = _g2749._g2790(line, firstPosition, 1 + closingBracket - firstPosition, replacement);
                }
            }
        }

        currentPosition = -1;
        while ((currentPosition = _g2749._g2795(line, "valueOf(", currentPosition + 1, false, true)) > -1)
        {
            if (_g2169._g2177(line, currentPosition))
            {
                int parenthesisStart = line.IndexOf('(', currentPosition);
                int parenthesisEnd = _g167._g175(line, parenthesisStart);
                if (parenthesisEnd > -1)
                {
                    string argument = _g167._g173(line, parenthesisStart, parenthesisEnd);
                    // Only non-empty single-argument calls qualify; two-argument calls and empty
                    // argument lists are left alone.
                    if (argument.Length > 0 && _g2749._g2794(argument, ',', false).Length == 1)
                    {
                        var variableName = _g2919._g3009(line, currentPosition);

                        if (_g3893._g3778._g2859(variableName))
                        {
                            int firstPosition = _g630.Copyright_LorriVik_g641(line, variableName, currentPosition);

                            var replacement = HelperClassesJavaToCPlus.EnumHelperClassName(variableName) + "::enumFromString(" + argument + ")";
                            line = _g2749._g2790(line, firstPosition, 1 + parenthesisEnd - firstPosition, replacement);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prepares a bound type for constraint text: first _g3658._g3685 adjusts it, then
    /// _g3913._g3915 maps it.
    /// </summary>
    public static void AdjustConstraintType(ref string typeName)
    {
        _g3658._g3685(ref typeName);

        typeName = _g3913._g3915(typeName);
    }

    /// <summary>
    /// With removeAccessModifier the existing modifier and its space are removed; otherwise a line
    /// without one gets _g335._g373 after its indentation.
    /// </summary>
    public static void AdjustAccessModifier(ref string line, bool removeAccessModifier)
    {
        string accessModifier = _g2293._g2324(line);
        if (removeAccessModifier)
        {
            if (accessModifier.Length > 0)
                line = _g2749._g2792(line, accessModifier + " ", "", false, true);
        }
        else if (accessModifier.Length == 0)
            line = _g2749._g2767(line) + _g335._g373 + " " + line.Trim();
    }

    /// <summary>
    /// Strips a class header in a fixed order: strictfp, static and final are removed (the last two
    /// reported out), the _g335._g360 clause is split into interfaces, the _g335._g350 clause into
    /// baseClass, type parameters are split off, the access modifier is adjusted, and abstract is
    /// removed into isAbstract; dots finally become "::". Clauses are cut from the end inward, so
    /// the interface clause must be handled before the base clause.
    /// </summary>
    public static void ConvertClassHeader(ref string line, bool removeAccessModifier, out string baseClass, out string typeParameters, List<string> interfaces, out bool unusedResult, out bool isFinal, out bool isAbstract, out bool isStatic)
    {
        baseClass = "";
        unusedResult = false;
        isStatic = _g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true) > -1;

        line = _g2749._g2792(line, "strictfp ", "", false, true);

        if (isStatic)
            line = _g2749._g2792(line, _g335._g379 + " ", "", false, true);

        if (_g2749.Copyright_LorriVik_g2796(line, _g335._g353, 0, true) > -1)
        {
            isFinal = true;
            line = _g2749._g2792(line, _g335._g353 + " ", "", false, true);
        }
        else
            isFinal = false;

        int interfaceClause = _g2749.Copyright_LorriVik_g2796(line, _g335._g360, 0, true);
        if (interfaceClause > -1)
        {
            // A _g335._g360 token inside angle brackets belongs to a type argument and is ignored.
            if (!_g167.Copyright_LorriVik_g186(line, interfaceClause, _g165.Angle))
            {
                foreach (string interfaceEntry in _g2749._g2794(line.Substring(interfaceClause + _g335._g360.Length).Trim(), ',', false))
                {
                    var interfaceName = interfaceEntry.Trim();

                    // java.io.Closeable, or Closeable while _g492 reports java.io, is dropped when
                    // option _g3618 is on; otherwise it becomes Closeable and the helper interface
                    // is requested.
                    if (interfaceName == "java.io.Closeable" || (interfaceName == "Closeable" && _g492.Copyright_LorriVik_g506("java.io")))
                    {
                        if (Options._g3612._g3618)
                            continue;

                        interfaceName = "Closeable";
                        _g3632._g3644(Copyright_LorriVik_g3631.CloseableInterface);
                    }

                    interfaces.Add(interfaceName);

                    _g2919._g2959(interfaceName, out var interfaceDataType, out var interfaceGeneric);
                    Copyright_LorriVik_g976._g987(interfaceDataType, Copyright_LorriVik_g2141._g2150(interfaceGeneric));
                }
                line = line.Substring(0, interfaceClause).TrimEnd();
            }
        }

        int extend = _g2749.Copyright_LorriVik_g2796(line, _g335._g350, 0, true);
        if (extend > -1)
        {
            // A _g335._g350 inside the type-parameter list is a bound, so the search restarts
            // after the next '>'; for "class A<T extends B> extends C" the base class is C.
            if (_g167.Copyright_LorriVik_g186(line, extend, _g165.Angle))
            {
                int closingAngleBracket = _g630._g639(line, ">", extend);
                extend = _g2749.Copyright_LorriVik_g2796(line, _g335._g350, closingAngleBracket, true);
            }

            if (extend > -1)
            {
                var afterExtends = line.Substring(extend + _g335._g350.Length).Trim();

                // The base class is the type expression read from the text after the clause, and
                // the header keeps only what comes before it.
                baseClass = _g2919._g2985(afterExtends, -1, _g2917.None);
                line = line.Substring(0, extend).TrimEnd();

                _g2919._g2959(baseClass, out var baseClassName, out var baseClassGeneric);
                Copyright_LorriVik_g976._g987(baseClassName, Copyright_LorriVik_g2141._g2150(baseClassGeneric));
            }
        }

        SplitTypeParameters(ref line, out typeParameters);

        AdjustAccessModifier(ref line, removeAccessModifier);

        isAbstract = _g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g336, 0, true) > -1;
        if (isAbstract)
            line = _g2749._g2792(line, _g335.Copyright_LorriVik_g336 + " ", "", false, true);

        line = line.Replace(".", "::");
    }

    /// <summary>
    /// Removes final and static tokens, cuts the _g350 clause into baseInterfaces (skipping one
    /// inside type parameters), splits off type parameters, adjusts the access modifier, replaces
    /// one _g335 keyword with _g335._g342 and turns dots into "::".
    /// </summary>
    public static void ConvertInterfaceHeader(ref string line, bool removeAccessModifier, out string typeParameters, out string baseInterfaces)
    {
        baseInterfaces = "";
        line = _g2749._g2792(line, _g335._g353 + " ", "", false, true);
        line = _g2749._g2792(line, _g335._g379 + " ", "", false, true);

        int extend = _g2749.Copyright_LorriVik_g2796(line, _g335._g350, 0, true);
        if (extend > -1)
        {
            if (_g167.Copyright_LorriVik_g186(line, extend, _g165.Angle))
            {
                int closingAngleBracket = _g630._g639(line, ">", extend);
                extend = _g2749.Copyright_LorriVik_g2796(line, _g335._g350, closingAngleBracket, true);
            }

            if (extend > -1)
            {
                baseInterfaces = line.Substring(extend + _g335._g350.Length).Trim();
                line = line.Substring(0, extend).TrimEnd();
            }
        }

        SplitTypeParameters(ref line, out typeParameters);

        AdjustAccessModifier(ref line, removeAccessModifier);

        line = _g2749.Copyright_LorriVik_g2791(line, _g335.Copyright_LorriVik_g361, _g335._g342, false, false, true);

        line = line.Replace(".", "::");
    }

    /// <summary>
    /// Everything from the first '&lt;' becomes typeParameters and is removed from line, so "class
    /// Box&lt;T&gt;" gives "class Box" and "&lt;T&gt;"; without '&lt;' the result is empty.
    /// </summary>
    private static void SplitTypeParameters(ref string line, out string typeParameters)
    {
        int index = line.IndexOf('<');
        if (index == -1)
        {
            typeParameters = "";
            return;
        }

        typeParameters = line.Substring(index).Trim();
        line = line.Substring(0, index).TrimEnd();
    }

    /// <summary>
    /// For each _g2413._g2450 occurrence followed by a type name and a constructor call (optionally
    /// with generic arguments right before '('), _g2919._g2977 finds the full expression and
    /// _g3848._g3880 converts it. The method returns at once when the line has no '.'.
    /// </summary>
    public static void ConvertQualifiedNewExpressions(ref string line)
    {
        if (line.IndexOf('.') == -1)
            return;

        var newInstructionPosition = -1;
        while ((newInstructionPosition = _g2749.Copyright_LorriVik_g2796(line, _g2413._g2450, newInstructionPosition + 1, true)) > -1)
        {
            if (App._g69)
                return;

            int afterNew = newInstructionPosition + _g2413._g2450.Length;
            if (afterNew != line.Length)
            {
                char afterNewCharacter = _g2749.Copyright_LorriVik_g2811(line, afterNew);
                // A '(' or '=' right after the token means no type name follows.
                switch (afterNewCharacter)
                {
                    case '(':
                        continue;
                    case '=':
                        continue;
                }

                var afterNewWord = _g2169._g2179(line, afterNew + 1);
                if (afterNewWord.Length != 0)
                {
                    var firstParenthesis = line.IndexOf('(', newInstructionPosition);

                    if (firstParenthesis != -1)
                    {
                        string constructorGeneric;
                        int replaceEnd;
                        int dataTypeSuffixEnd = _g630._g639(line, afterNewWord, afterNew + 1) + afterNewWord.Length;
                        char charAfterTheDataType = _g2749.Copyright_LorriVik_g2811(line, dataTypeSuffixEnd);
                        // Generic arguments must be followed directly by '('; otherwise the
                        // occurrence is skipped.
                        if (charAfterTheDataType == '<')
                        {
                            int genericStart = line.IndexOf('<', dataTypeSuffixEnd);
                            int genericEnd = _g167._g197(line, genericStart);

                            if (_g2749.Copyright_LorriVik_g2811(line, genericEnd + 1) != '(')
                                continue;

                            replaceEnd = line.IndexOf('(', genericEnd + 1);
                            constructorGeneric = line.Substring(genericStart, 1 + genericEnd - genericStart);
                        }
                        else
                        {
                            if (charAfterTheDataType != '(')
                                continue;

                            replaceEnd = firstParenthesis;
                            constructorGeneric = "";
                        }

                        // conversionEnd is one past the expression end that _g2919._g2977 reports,
                        // and _g3880 receives it by ref together with expressionStart.
                        if (_g2919._g2977(ref line, ref newInstructionPosition, ref replaceEnd, out int expressionStart, out int expressionEnd))
                        {
                            string adjustedDataType = _g3913._g3918(afterNewWord);
                            _g3848 conversionMetadata = new _g3848(afterNewWord, adjustedDataType, constructorGeneric, "", false, false, false, false, new Copyright_LorriVik_g436(), false);
                            int conversionEnd = expressionEnd + 1;
                            conversionMetadata._g3880(ref line, "", ref expressionStart, ref conversionEnd, "");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs two passes over all lines. The first handles option-defined tags inside line comments:
    /// lines between skip tags become "ignore", lines between comment-out tags are commented out
    /// with _g124._g133, and every other line goes through ConvertMultiLineComment. The second pass
    /// hands every line-comment line to a _g2260 routine together with the list.
    /// </summary>
    public static void ConvertComments(List<string> lines)
    {
        // _g1022._g1027 processes the whole list before any tag is examined.
        _g1022._g1027(lines);

        bool inMultiLineComment = false;
        bool preserveAsLineComments = false;
        bool inSkippedSection = false;
        bool inCommentedOutSection = false;
        bool isLastLine = false;

        // Tag names come from options, "<name>" opening and "</name>" closing a section; an empty
        // name turns that feature off.
        string commentOutStartTag = "<" + Options._g2352.Copyright_LorriVik_g2366 + ">";
        string commentOutEndTag = "</" + Options._g2352.Copyright_LorriVik_g2366 + ">";
        string skipStartTag = "<" + Options._g2352._g2364 + ">";
        string skipEndTag = "</" + Options._g2352._g2364 + ">";

        int i = -1;
        // An index loop because the body can insert lines: ConvertMultiLineComment may add lines
        // after the current one, which this loop then visits next, and the message writer's
        // insertions are skipped by advancing i before the line is written back.
        while (i < lines.Count - 1)
        {
            if (App._g69)
                return;

            Copyright_LorriVik_g2521.Copyright_LorriVik_g2536();

            i++;
            int j = i;
            string token = lines[i].TrimEnd('\r');

            // In a skipped section every line, including the one with the closing tag, becomes
            // "ignore"; the closing tag only counts inside a line comment.
            if (inSkippedSection)
            {
                if (_g2749._g2773(token, 0, _g124.Copyright_LorriVik_g126, true, true, true) && _g2749._g2795(token, skipEndTag, 0, false, true) > -1)
                    inSkippedSection = false;

                lines[i] = "ignore";
            }
            else if (inCommentedOutSection)
            {
                if (_g2749._g2773(token, 0, _g124.Copyright_LorriVik_g126, true, true, true) && _g2749._g2795(token, commentOutEndTag, 0, false, true) > -1)
                {
                    inCommentedOutSection = false;
                    lines[i] = "ignore";
                }
                else
                    lines[i] = _g124._g133(token);
            }
            else
            {
                if (_g2749._g2773(token, 0, _g124.Copyright_LorriVik_g126, true, true, true))
                {
                    if (Options._g2352._g2364.Length > 0 && _g2749._g2795(token, skipStartTag, 0, false, true) > -1)
                    {
                        inSkippedSection = true;
                        lines[i] = "ignore";
                        continue;
                    }

                    // A comment-out start tag counts only outside a block comment and only when it
                    // comes right after the comment marker.
                    if (Options._g2352.Copyright_LorriVik_g2366.Length > 0 && !inMultiLineComment && _g2749._g2795(token, commentOutStartTag, 0, false, true) > -1)
                    {
                        int index = _g630._g639(token, _g124.Copyright_LorriVik_g126);
                        if (_g2749._g2773(token, index + _g124.Copyright_LorriVik_g126.Length, commentOutStartTag, true, true, true))
                        {
                            inCommentedOutSection = true;
                            lines[i] = "ignore";
                            continue;
                        }
                    }
                }

                if (!inMultiLineComment)
                {
                    if (_g2749._g2773(token, 0, _g124.Copyright_LorriVik_g126, true, true, true))
                        continue;

                    if (token.Trim() == "/**/")
                    {
                        lines[i] = "ignore";
                        continue;
                    }
                }

                // j starts equal to i; ConvertMultiLineComment moves it while inserting lines.
                ConvertMultiLineComment(ref token, lines, ref j, ref inMultiLineComment, ref preserveAsLineComments, out _);
                Copyright_LorriVik_g2521._g2540(lines, i, out int insertedLines);
                i += insertedLines;

                lines[i] = token;
            }
        }

        i = -1;
        // Second pass: the whole list is walked again, now including any lines the first pass
        // inserted.
        while (i < lines.Count - 1)
        {
            if (App._g69)
                return;

            i++;
            int j = i;
            string token = lines[i].TrimEnd('\r');
            if (_g2749._g2773(token, 0, _g124.Copyright_LorriVik_g126, true, true, true))
            {
                _g2260.Copyright_LorriVik_g2286(token, lines, i, ref j, ref isLastLine);
            }
        }
    }

    /// <summary>
    /// Handles block comments line by line, carrying state through inMultiLineComment,
    /// preserveAsLineComments and multiLineCommentIndentation. A comment becomes either plain "//"
    /// lines (line mode, chosen when it opens with one of two option tags) or keeps its text with
    /// MultilinePreserveComment in front of each line. A comment closed on the same line is removed
    /// when code follows it and turned into a line comment otherwise, and converted reports that
    /// the line was marked as part of a block comment.
    /// </summary>
    private static void ConvertMultiLineComment(ref string line, List<string> lines, ref int lineIndex, ref bool inMultiLineComment, ref bool preserveAsLineComments, out bool converted)
    {
        converted = false;

        if (inMultiLineComment)
        {
            int multiLineCommentMarker = _g630._g639(line, "*/");
            if (multiLineCommentMarker > -1)
            {
                if (preserveAsLineComments)
                {
                    line = _g2749._g2790(line, multiLineCommentMarker, 2, "");
                    line = "//" + line;
                }
                else if (_g630._g634(line, multiLineCommentIndentation))
                    line = multiLineCommentIndentation + MultilinePreserveComment + line.Substring(multiLineCommentIndentation.Length);
                else
                    line = _g2749._g2767(line) + MultilinePreserveComment + line.TrimStart();

                converted = true;

                inMultiLineComment = false;
                preserveAsLineComments = false;
                return;
            }

            // Middle lines get the same treatment without ending the comment.
            if (preserveAsLineComments)
                line = "//" + line;
            else if (_g630._g634(line, multiLineCommentIndentation))
                line = multiLineCommentIndentation + MultilinePreserveComment + line.Substring(multiLineCommentIndentation.Length);
            else
                line = _g2749._g2767(line) + MultilinePreserveComment + line.TrimStart();

            converted = true;
            return;
        }

        if (_g2749._g2795(line, "/*", 0, false, true) > -1)
        {
            multiLineCommentIndentation = "";
            int lineCommentIndex = _g124._g129(line);

            int commentBeginning = -1;
            while ((commentBeginning = _g2749._g2795(line, "/*", commentBeginning + 1, false, true)) > -1)
            {
                if (App._g69)
                    return;

                if (lineCommentIndex > -1 && lineCommentIndex < commentBeginning) // the comment start is inside a line comment
                    continue;

                bool isEntryComment;
                if (_g2749._g2773(line, 0, "/*", true, true, true))
                    isEntryComment = true;
                else
                {
                    if (line[commentBeginning - 1] == '/')
                        return;
                    isEntryComment = false;
                }

                int commentEnding = _g630._g639(line, "*/", commentBeginning + 2);
                if (commentEnding > -1 && commentEnding + 2 < line.Length && _g2749._g2773(line, commentEnding + 2, "/*", false, true, true))
                    commentEnding = _g630._g639(line, "*/", commentEnding + 2);

                // No closing marker on this line, so a block comment begins.
                if (commentEnding == -1)
                {
                    inMultiLineComment = true; // a multi-line comment has begun

                    if (isEntryComment)
                    {
                        if (preserveAsLineComments)
                        {
                            line = "//" + line.Remove(commentBeginning, 2);
                        }
                        else
                        {
                            var tempString = line.Remove(commentBeginning, 2).TrimStart();
                            // A comment opening with the <_g2368> or <_g2370> option tag switches
                            // the whole block to line mode.
                            if (tempString.Length > 0 && tempString[0] == '<' &&
                                (_g630._g634(tempString, "<" + Options._g2352._g2368 + ">") || _g630._g634(tempString, "<" + Options._g2352._g2370 + ">")))
                            {
                                line = "//" + line.Remove(commentBeginning, 2);
                                preserveAsLineComments = true;
                            }
                            else
                            {
                                multiLineCommentIndentation = _g2749._g2767(line);
                                line = _g2749._g2767(line) + MultilinePreserveComment + line.TrimStart();
                                commentBeginning += MultilinePreserveComment.Length;
                            }
                        }

                        converted = true;
                    }
                    else
                    {
                        // A comment right after '{' is split: the text before the brace stays on
                        // this line, '{' and the comment text are inserted as two new lines below,
                        // and the comment state is cleared so the inserted comment line is handled
                        // fresh when the caller reaches it.
                        if (_g2749._g2813(line, commentBeginning - 1) == '{')
                        {
                            int curly = line.LastIndexOf('{', commentBeginning);
                            var tempString = line.Substring(commentBeginning);

                            lineIndex = lineIndex + 1;
                            lines.Insert(lineIndex, _g2749._g2767(line) + "{");
                            lineIndex = lineIndex + 1;
                            lines.Insert(lineIndex, _g2749._g2767(line) + tempString);

                            line = line.Substring(0, curly).TrimEnd();

                            inMultiLineComment = false;
                            return;
                        }

                        if (preserveAsLineComments)
                        {
                            line = _g2749._g2790(line, commentBeginning, 2, "//");
                        }
                        else
                        {
                            line = line.Insert(commentBeginning, MultilinePreserveComment);
                            commentBeginning += MultilinePreserveComment.Length;
                        }
                    }
                }
                else if (line.Length > commentEnding + 2 && line.Substring(commentEnding + 2).Trim().Length > 0)
                {
                    if (isEntryComment)
                    {
                        line = _g2749._g2767(line) + line.Substring(commentEnding + 2).Trim();
                    }
                    else
                    {
                        line = line.Substring(0, commentBeginning) + line.Substring(commentEnding + 2);
                        _g2749._g2798(ref line);
                    }
                }
                else if (isEntryComment)
                {
                    // A whole-line closed comment becomes "// ..." in line mode, or gets the
                    // marker in front otherwise.
                    if (preserveAsLineComments)
                    {
                        line = _g2749._g2790(line, commentEnding, 2, "");
                        line = _g2749._g2790(line, commentBeginning, 2, "//");
                    }
                    else
                    {
                        line = _g2749._g2767(line) + MultilinePreserveComment + line.TrimStart();
                        commentBeginning += MultilinePreserveComment.Length;
                    }

                    converted = true;
                }
                else
                {
                    line = _g2749._g2790(line, commentEnding, 2, "");
                    line = _g2749._g2790(line, commentBeginning, 2, "//");
                }
            }
        }
    }
}
