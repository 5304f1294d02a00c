/*
 * Rewrites every call to one known method inside a single source line, passed by ref so each edit
 * builds on the last. ConvertCalls walks each occurrence of a name and asks a matcher whether it
 * is a call and what qualifier, type arguments and span it has; the ...At methods do the same for
 * one given position. ConvertCall then rewrites the argument list through ConvertArguments, pads
 * missing trailing arguments with parameter defaults, and may rewrite the return variable, the
 * qualifier, a delegate invoke and the method name. After every insertion it shifts position,
 * qualifierStart and callEnd so later steps still point at the call. The counter, the two
 * dictionaries, output, pendingLines and blockState are handed on to helpers that may emit extra
 * lines or open blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal class ConvertedMethod : _g872
{
    public _g3543 ReturnVariable { get; private set; }
    public Copyright_LorriVik_g3586 Scope { get; private set; }
    public string ConvertedName { get; private set; }
    /// <summary>
    /// Starts empty and is set only by ChangeOwnerClass, to the owner name held just before the
    /// change.
    /// </summary>
    public string PreviousClassName { get; private set; } = "";

    /// <summary>
    /// When set, ConvertCalls and ConvertGlobalCallAt return at once and ConvertCall skips its
    /// namespace-qualification block.
    /// </summary>
    private readonly bool skipConversion;
    /// <summary>
    /// The two qualify flags are assigned only when the constructor gets allowQualification;
    /// otherwise they keep their default of false.
    /// </summary>
    public readonly bool CustomFlag, SecondaryCustomFlag, QualifyWithGlobalNamespace, QualifyWithNamespace;
    public readonly string DefaultPrefix;

    public ConvertedMethod(string name, string ownerName, string ownerDetail, string returnTypeName, string returnTypeModifier, string returnTypeInitializer, bool skip, bool baseOption1, bool baseOption2, bool allowQualification, bool baseOption3, bool baseOption4, bool baseOption5, bool qualifyWithGlobalNamespace, bool qualifyWithNamespace, int baseCount1, int baseCount2, List<_g3414> parameters, bool baseOption6, string convertedName, Copyright_LorriVik_g3586 scope, bool customFlag, bool secondaryCustomFlag, bool omitPrefix, bool returnVariableOption) : base(name, baseOption5, baseOption1, baseOption2, ownerName, ownerDetail, baseOption3, baseOption4, allowQualification, baseCount1, baseCount2, parameters, baseOption6)
    {
        // An empty prefix when omitPrefix is set, otherwise the trimmed App._g3 value.
        DefaultPrefix = omitPrefix ? "" : App._g3.Trim();
        if (allowQualification)
        {
            QualifyWithNamespace = qualifyWithNamespace;
            QualifyWithGlobalNamespace = qualifyWithGlobalNamespace;
        }

        skipConversion = skip;
        Scope = scope;
        ConvertedName = convertedName;
        CustomFlag = customFlag;
        SecondaryCustomFlag = secondaryCustomFlag;

        // ReturnVariable is built only for a non-empty return type name and stays null otherwise,
        // which is what _g877 reports.
        if (returnTypeName.Length > 0)
        {
            ReturnVariable = new _g3543(returnTypeName, returnTypeModifier, returnTypeInitializer, new _g792(returnTypeName, returnTypeModifier), returnVariableOption);
        }
    }
    /// <summary>
    /// Hides the base property and casts its value; a base value of another type makes the cast
    /// throw InvalidCastException.
    /// </summary>
    public new ConvertedMethod Copyright_LorriVik_g796
    {
        get { return (ConvertedMethod)base.Copyright_LorriVik_g796; }
    }

    public void ClearConvertedName()
    {
        // With an empty ConvertedName, ConvertCall keeps the name as written and can only add the
        // keyword qualifier in front of it.
        ConvertedName = "";
    }
    public void SetConvertedName(string name)
    {
        ConvertedName = name;
    }
    public override bool _g877
    {
        get
        {
            return ReturnVariable != null;
        }
    }
    /// <summary>
    /// Forwards to ReturnVariable and adds false as the final argument; ReturnVariable is null when
    /// no return type name was given.
    /// </summary>
    public override bool _g819(string input, bool option, out string typeName, out string typeModifier, out string defaultValue)
    {
        return ReturnVariable._g819(input, option, out typeName, out typeModifier, out defaultValue, false);
    }
    public override bool _g867(string input, out string typeName, out string typeModifier, out string defaultValue)
    {
        return ReturnVariable._g867(input, out typeName, out typeModifier, out defaultValue, false);
    }

    public void ChangeOwnerClass(string className, string memberDetail, string classDetail)
    {
        // The old owner name is saved before _g865 is overwritten; reversing these two lines would
        // store the new name instead.
        PreviousClassName = _g865;
        _g865 = className;
        Copyright_LorriVik_g866 = _g1994._g2003(classDetail);
        _g873._g414(memberDetail);

        // Only one follow-up call runs: the first when className itself passes the check, the
        // second when the name derived from a non-empty classDetail passes it.
        if (_g3450._g3235._g2314(className))
        {
            _g873._g413();
        }
        else if (classDetail.Length > 0 && _g3450._g3235._g2314(_g1994._g2009(classDetail)))
        {
            _g873._g415();
        }
    }

    /// <summary>
    /// Processes hits left to right. ConvertCall moves position past anything it inserts, so each
    /// search resumes after the call that was just rewritten.
    /// </summary>
    public void ConvertCalls(ref string line, string name, Copyright_LorriVik_g396 scope, string context, bool skipKeywordName, bool strictMatch, StringBuilder output, List<string> pendingLines, int indent, ref int counter, Dictionary<string, int> firstCounts, Dictionary<string, int> secondCounts, bool invokeDelegate, _g3419.Copyright_LorriVik_g3421 blockState)
    {
        if (skipConversion)
            return;

        // When skipKeywordName is set, a name equal to that keyword constant is left alone.
        if (skipKeywordName && name == Copyright_LorriVik_g491._g545)
            return;

        int position = -1;
        while ((position = _g2748._g2793(line, name, position + 1, false, true)) > -1)
        {
            // When App._g84 is set, the loop stops, but rewrites already made to line are kept.
            if (App._g84)
                return;

            string qualifier, typeArguments;
            int qualifierStart, callEnd;
            // The matcher decides whether this hit is a call in the given scope and fills in the
            // qualifier, the type arguments, qualifierStart and callEnd.
            if (_g2119.Copyright_LorriVik_g2126(line, name, position, scope, _g405, _g865, Copyright_LorriVik_g866, _g864, out qualifier, out typeArguments, context, out qualifierStart, out callEnd, _g873, strictMatch, _g394.UserCode, Copyright_LorriVik_g876, _g874, _g875))
            {
                ConvertCall(ref line, name, qualifier, typeArguments, output, pendingLines, ref counter, firstCounts, secondCounts, ref qualifierStart, ref position, ref callEnd, invokeDelegate, blockState);

                // If an unqualified class-level call still has its name at position after
                // conversion, the line is handed to a second handler at that same spot.
                if (qualifier.Length == 0 && scope == Copyright_LorriVik_g396.ClassLevel && position < line.Length && _g2748.Copyright_LorriVik_g2771(line, position, name, false, true, true))
                {
                    _g3587._g3235.Copyright_LorriVik_g3606(ref line, position, context, skipKeywordName, output, pendingLines, indent, ref counter, strictMatch, firstCounts, secondCounts, blockState);
                }
            }
        }
    }

    /// <summary>
    /// Splits the argument text on commas, trims each argument, rewrites it for its parameter and
    /// joins the results with ", ". Returns "" when the helper aborts. openedBlock and changedLine
    /// tell ConvertCall whether its offsets are stale.
    /// </summary>
    private string ConvertArguments(ref string line, string arguments, StringBuilder output, List<string> pendingLines, ref int counter, Dictionary<string, int> firstCounts, Dictionary<string, int> secondCounts, string qualifier, string typeArguments, out bool openedBlock, out bool changedLine, out bool aborted, bool hasParamArray, _g3419.Copyright_LorriVik_g3421 blockState)
    {
        openedBlock = false;
        changedLine = false;
        List<int> argumentOrder;
        // The helper may rewrite the argument text using the count and parameter list; when it
        // sets aborted, nothing is converted.
        _g1062._g1088(ref arguments, Copyright_LorriVik_g716, Copyright_LorriVik_g876, out argumentOrder, out aborted);

        if (aborted)
            return "";

        string[] args = _g2748._g2792(arguments, ',', false);
        string newArgs = "";

            for (int args_i = 0; args_i < args.Length; args_i++)
            {
                if (args_i > 0)
                {
                    newArgs += ", ";
                }

                args[args_i] = args[args_i].Trim();

                // Arguments from index _g408 onward all map to the parameter at _g408, so they are
                // typed against that parameter rather than indexed one by one.
                if (hasParamArray)
                {
                    bool hasAdditionalOptionalArg = false;

                    // A sole trailing argument at exactly index _g408 that parses with a non-empty
                    // value counts as an extra optional argument and is kept as written.
                    if (args_i == _g408 && args_i == args.Length - 1 && Copyright_LorriVik_g2836._g180(args[args_i], out string currName, out string currType, out string currValue, false, false) && currValue.Length > 0)
                    {
                        hasAdditionalOptionalArg = true;
                    }

                    if (args_i >= _g408)
                    {
                        if (!hasAdditionalOptionalArg)
                        {
                            // Otherwise each trailing argument is rewritten using the param-array
                            // parameter's type pieces and an empty third value.
                            _g3488 paramArrayDefault = new _g3488(Copyright_LorriVik_g876[_g408]._g343, Copyright_LorriVik_g876[_g408]._g345, "");
                            paramArrayDefault._g3494(ref args[args_i], typeArguments, true, false);
                        }

                        newArgs += args[args_i];
                        // Skips the by-ref and default handling below, which index the parameter
                        // list by argument position.
                        continue;
                    }
                }

                String origArg = args[args_i];
                bool handledByRef = false;

                // By-ref or out parameters. Arguments already starting with temp_ref_ or temp_out_
                // are left as they are but still count as handled, so the in/default path below
                // skips them.
                if (Copyright_LorriVik_g876[args_i].Copyright_LorriVik_g831 || Copyright_LorriVik_g876[args_i]._g832)
                {
                    if (!_g892.Copyright_LorriVik_g896(args[args_i], "temp_ref_") && !_g892.Copyright_LorriVik_g896(args[args_i], "temp_out_"))
                    {
                        // An inline declaration like "<keyword> T x" splits into exactly three
                        // parts. It needs output and blockState, and it is renamed if registering
                        // it yields a new name.
                        if (output != null && _g892.Copyright_LorriVik_g896(args[args_i], Copyright_LorriVik_g491._g524 + " "))
                        {
                            string[] s = _g2748._g2792(args[args_i], ' ', false);
                            if (s.Length == 3 && blockState != null)
                            {
                                string varType = s[1].Trim();
                                string s0, s1, s2;
                                // For var, the type pieces come from the parameter, because the
                                // argument text has no type to parse.
                                if (varType == "var")
                                {
                                    s0 = Copyright_LorriVik_g876[args_i]._g343;
                                    s1 = Copyright_LorriVik_g876[args_i]._g345;
                                    s2 = Copyright_LorriVik_g876[args_i]._g344;
                                }
                                else
                                {
                                    _g2454.Copyright_LorriVik_g2496(varType, out s0, out s1, out s2);
                                }

                                string varName = s[2].Trim();

                                int currStatementEnd;
                                // When the line passes this check, the variable is tied to the
                                // block one level out, at Count - 1 instead of Count.
                                if (Copyright_LorriVik_g1096._g1135(line))
                                    currStatementEnd = blockState._g3424.Count - 1;
                                else
                                    currStatementEnd = blockState._g3424.Count;

                                _g3534 varConst = _g3587._g3235._g3602(varName, s1, s2, false, s0, false, currStatementEnd, false);

                                // The registered variable may carry a replacement name; an empty
                                // one keeps the original name.
                                string newVarName = varConst._g3512.Length > 0 ? varConst._g3512 : varName;

                                args[args_i] = Copyright_LorriVik_g491._g524 + " " + newVarName;
                            }
                        }

                        bool foundByRef = true;
                        // Strips a leading keyword and its space, e.g. a three-letter keyword
                        // removes four characters. If neither keyword is present, no temporary
                        // handling runs.
                        if (_g892.Copyright_LorriVik_g896(args[args_i], Copyright_LorriVik_g491.Copyright_LorriVik_g531 + " "))
                            args[args_i] = args[args_i].Substring(Copyright_LorriVik_g491.Copyright_LorriVik_g531.Length + 1);
                        else if (_g892.Copyright_LorriVik_g896(args[args_i], Copyright_LorriVik_g491._g524 + " "))
                            args[args_i] = args[args_i].Substring(Copyright_LorriVik_g491._g524.Length + 1);
                        else
                            foundByRef = false;

                        if (foundByRef)
                        {
                            string s0 = Copyright_LorriVik_g876[args_i]._g343;
                            string s1 = Copyright_LorriVik_g876[args_i]._g345;
                            string s2 = Copyright_LorriVik_g876[args_i]._g344;
                            // Resolves the parameter's type pieces against typeArguments and the
                            // qualifier before they are joined into the single type string passed
                            // below.
                            _g1994._g1998(typeArguments, Copyright_LorriVik_g876[args_i].Copyright_LorriVik_g826, qualifier, ref s0, ref s1, ref s2, false);

                            // May write lines to output or pendingLines, advance counter and the
                            // dictionaries, and set openedBlock or changedLine, which make
                            // ConvertCall re-find the call.
                            _g3297.Copyright_LorriVik_g3326(ref args[args_i], origArg, s0 + s1 + s2, ref line, output, pendingLines, ref counter, Copyright_LorriVik_g876[args_i].Copyright_LorriVik_g831, Copyright_LorriVik_g876[args_i]._g832, firstCounts, secondCounts, ref openedBlock, ref changedLine);
                        }

                        handledByRef = true;
                    }
                }

                if (!handledByRef)
                {
                    // A leading "in " is dropped, so "in x" becomes "x".
                    if (_g892.Copyright_LorriVik_g896(args[args_i], "in "))
                        args[args_i] = args[args_i].Substring(3);

                    // The parameter may supply a converter for this qualifier and these type
                    // arguments; null leaves the argument unchanged.
                    _g3488 customDefault = Copyright_LorriVik_g876[args_i]._g3418(qualifier, typeArguments);
                    if (customDefault != null)
                        customDefault._g3494(ref args[args_i], typeArguments, true, false);
                }

                newArgs += args[args_i];
            }
        
        return newArgs;
    }

    /// <summary>
    /// Returns false when no parentheses are found, when argument conversion aborts or gives
    /// nothing, or when the call cannot be found again after lines change. Returns true early once
    /// the return-variable rewrite moves the name away, and true at the end otherwise.
    /// </summary>
    public bool ConvertCall(ref string line, string name, string qualifier, string typeArguments, StringBuilder output, List<string> pendingLines, ref int counter, Dictionary<string, int> firstCounts, Dictionary<string, int> secondCounts, ref int qualifierStart, ref int position, ref int callEnd, bool invokeDelegate, _g3419.Copyright_LorriVik_g3421 blockState)
    {
        // Adds the owner as an explicit qualifier. With owner "Foo" and "Bar(1)" at position 0,
        // the line becomes "Foo.Bar(1)", position becomes 4 and callEnd grows by 4.
        if (qualifier.Length == 0 && blockState != null && blockState._g3427 && _g405 && _g865.Length > 0)
        {
            qualifier = _g865;
            string s = _g865 + ".";
            line = line.Insert(position, s);
            position += s.Length;
            callEnd += s.Length;
        }

        // The argument work runs only with a parameter list and only while the name still sits at
        // position.
        if (Copyright_LorriVik_g876 != null && position < line.Length && _g2748.Copyright_LorriVik_g2771(line, position, name, false, true, true))
        {
            int openParen = _g2454._g2494(line, position, name, out _);
            if (openParen == -1)
                return false;
            int closeParen = _g360._g368(line, openParen);
            if (closeParen == -1)
                return false;
            string arguments = _g360._g365(line, openParen, closeParen);

            if (arguments.Length > 0)
            {
                int argsLen = arguments.Length;
                // Counts earlier hits of the name so the call can be found again. In "f(f(x))"
                // with position 2, the hit at 0 makes occurrence 1.
                int occurrence = 0;
                for (int p = _g2748._g2793(line, name, 0, false, true); p > -1 && p < position; p = _g2748._g2793(line, name, p + 1, false, true))
                    occurrence++;
                string newArgs = ConvertArguments(ref line, arguments, output, pendingLines, ref counter, firstCounts, secondCounts, qualifier, typeArguments, out bool openedBlock, out bool changedLine, out bool aborted, _g873._g409, blockState);

                // A block opened while converting arguments is recorded: two calls on the current
                // top, then an IfBlock is pushed using a value computed from line.
                if (openedBlock)
                {
                    blockState._g3424.Peek()._g3289();
                    blockState._g3424.Peek()._g3288();
                    blockState._g3424.Push(new _g3283(_g3282.IfBlock, _g2748.Copyright_LorriVik_g2766(line)));
                }
                // An empty result, as returned on abort, stops the rewrite.
                if (newArgs.Length == 0)
                    return false;
                if (aborted)
                    return false;
                // Earlier lines were inserted or the line was rewritten, so every offset is stale;
                // the call is searched again from index 0 and the hit with the same ordinal is taken.
                if (openedBlock || changedLine)
                {
                    position = _g2748._g2793(line, name, 0, false, true);
                    for (int n = 0; n < occurrence && position > -1; n++)
                        position = _g2748._g2793(line, name, position + 1, false, true);
                    if (position == -1)
                        return false;
                    openParen = _g2454._g2494(line, position, name, out _);
                    // callEnd is rebuilt as one past the closing parenthesis found in the changed
                    // line.
                    callEnd = _g360._g368(line, openParen) + 1;
                }

                // Replaces the original argsLen characters after the opening parenthesis. If 8
                // characters become 5, callEnd moves back by 3.
                line = _g2748._g2788(line, openParen + 1, argsLen, newArgs);
                callEnd += (newArgs.Length - argsLen);
            }

            // The parentheses and argument count are read again because the argument text may have
            // changed length.
            closeParen = _g360._g368(line, openParen);
            string userArgs = _g360.Copyright_LorriVik_g366(line, openParen, closeParen);
            int argCount;

            if (userArgs.Length == 0)
                argCount = 0;
            else
                argCount = _g2748._g2792(userArgs, ',', false).Length;

            // Pads missing trailing arguments with each parameter's _g830 text. With _g716 = 3 and
            // one argument, ", d1, d2" goes in before the closing parenthesis; with none, "d0, d1,
            // d2" does, with no leading comma.
            if (argCount < Copyright_LorriVik_g716)
            {
                string toAdd = "";
                for (int i = argCount; i < Copyright_LorriVik_g716; i++)
                {
                    if (i > 0)
                    {
                        toAdd += ", ";
                    }

                    toAdd += Copyright_LorriVik_g876[i]._g830;
                }
                line = line.Insert(closeParen, toAdd);
                callEnd += toAdd.Length;
            }
        }

        // The return variable is rewritten when _g402 is set, or when _g404 is set together with
        // global qualification.
        if (ReturnVariable != null)
        {
            if (_g402 || ((_g404 && QualifyWithGlobalNamespace)))
            {
                if (position < line.Length && _g2748.Copyright_LorriVik_g2771(line, position, name, false, true, true))
                {
                    // When no type arguments were given, they are inferred from the call span and
                    // the parameters.
                    if (_g402 && typeArguments.Length == 0 && Copyright_LorriVik_g716 > 0)
                    {
                        typeArguments = _g1994._g1997(line, position, callEnd, Copyright_LorriVik_g876);
                    }
                    // The shift in qualifierStart caused by the replacement is added to position
                    // so position still points at the name.
                    int preReplaceLen = qualifierStart;
                    ReturnVariable._g3582(ref line, qualifier, _g402, ref qualifierStart, ref callEnd, typeArguments, pendingLines, ref counter);
                    position += (qualifierStart - preReplaceLen);
                    // If the name is no longer at position, the remaining steps would act on the
                    // wrong text, so the method ends with success.
                    if (position < line.Length && !_g2748.Copyright_LorriVik_g2771(line, position, name, false, true, true))
                    {
                        return true;
                    }
                }
            }
        }

        if (_g404 && !skipConversion)
        {
            if (QualifyWithNamespace)
            {
                string originalToConvert = ReturnVariable._g343 + ReturnVariable._g734 + ReturnVariable._g344;
                _g3297._g3328(ref line, name, ref qualifierStart, ref position, ref callEnd, qualifier, ReturnVariable.Copyright_LorriVik_g3571, ReturnVariable._g3572, pendingLines, ref counter, output, originalToConvert);
            }

            if (!ReturnVariable.Copyright_LorriVik_g3566 && (!ReturnVariable._g2830 || _g645._g648(line, name, position)))
            {
                // Each converted name is computed only when its flag is on and is "" otherwise.
                string convertedGlobalNamespace = QualifyWithGlobalNamespace ? _g280._g297(name) : "";
                string convertedNamespace = QualifyWithNamespace ? _g280._g300(name) : "";

                _g2200._g2209(ref line, name, convertedNamespace, convertedGlobalNamespace, position);

                // An unqualified call whose name now begins with a converted name gets "this." in
                // front when _g405 is false; position 4 becomes 9.
                if (!_g405 && qualifier.Length == 0 && ((QualifyWithGlobalNamespace && position < line.Length && _g2748.Copyright_LorriVik_g2771(line, position, convertedGlobalNamespace, false, true, true)) || (QualifyWithNamespace && position < line.Length && _g2748.Copyright_LorriVik_g2771(line, position, convertedNamespace, false, true, true))))
                {
                    qualifier = "this";
                    string toInsert5 = "this.";
                    line = line.Insert(position, toInsert5);
                    position += toInsert5.Length;
                    callEnd += toInsert5.Length;
                }
            }
        }

        if (invokeDelegate)
        {
            // A name ending in ".Invoke" has that suffix replaced by ".invoke"; otherwise
            // ".invoke" is added after the name, so "cb(x)" becomes "cb.invoke(x)".
            if (_g892._g898(name, ".Invoke"))
            {
                int invokePos = _g892.Copyright_LorriVik_g901(line, ".Invoke", position);
                line = _g2748._g2788(line, invokePos, ".Invoke".Length, ".invoke");
            }
            else
            {
                line = line.Insert(position + name.Length, ".invoke");
            }
        }

        // The final rename runs only when neither _g403 nor _g404 is set and the name is still at
        // position.
        if (!_g403 && !_g404 && position < line.Length && _g2748.Copyright_LorriVik_g2771(line, position, name, false, true, true))
        {
            string fixupClassName = "";
            if (ConvertedName.Length > 0)
            {
                // An unqualified call outside _g405 that is not a delegate invoke gets the keyword
                // constant as its qualifier, whether or not it is renamed.
                if (qualifier.Length == 0 && !_g405 && !invokeDelegate)
                {
                    fixupClassName = Copyright_LorriVik_g491._g539;
                }
                line = _g2748._g2788(line, position, name.Length, ConvertedName);
            }
            else if (qualifier.Length == 0 && !_g405 && !invokeDelegate)
            {
                fixupClassName = Copyright_LorriVik_g491._g539;
            }

            if (fixupClassName.Length > 0)
            {
                // The qualifier goes in front of the name, and position moves by its length plus
                // the dot, so position keeps pointing at the name.
                line = line.Insert(position, fixupClassName + ".");
                position += (fixupClassName + ".").Length;
            }
        }

        return true;
    }

    /// <summary>
    /// Converts one call to _g713 at a given position in global scope. It needs _g403 false,
    /// conversion not skipped and a non-empty _g802; position comes back shifted by any insertions.
    /// </summary>
    public bool ConvertGlobalCallAt(ref string line, ref int position, StringBuilder output, string context, List<string> pendingLines, ref int counter, bool strictMatch, Dictionary<string, int> firstCounts, Dictionary<string, int> secondCounts, _g3419.Copyright_LorriVik_g3421 blockState)
    {
        string qualifier, typeArguments;
        int qualifierStart, callEnd;
        if (!_g403 && !skipConversion && _g802.Length > 0 && _g2119.Copyright_LorriVik_g2126(line, _g713, position, Copyright_LorriVik_g396.Global, _g405, _g865, Copyright_LorriVik_g866, _g864, out qualifier, out typeArguments, context, out qualifierStart, out callEnd, _g873, strictMatch, _g394.UserCode, Copyright_LorriVik_g876, _g874, _g875))
        {
            if (ConvertCall(ref line, _g713, qualifier, typeArguments, output, pendingLines, ref counter, firstCounts, secondCounts, ref qualifierStart, ref position, ref callEnd, false, blockState))
            {
                return true;
            }
        }

        return false;
    }

    public void ConvertClassLevelCalls(ref string line, StringBuilder output, string context, bool skipKeywordName, List<string> pendingLines, int indent, ref int counter, bool strictMatch, Dictionary<string, int> firstCounts, Dictionary<string, int> secondCounts, _g3419.Copyright_LorriVik_g3421 blockState)
    {
        // A quick search first, so the full loop in ConvertCalls runs only when the name appears
        // in the line.
        if (_g2748._g2793(line, _g713, 0, false, true) > -1)
        {
            ConvertCalls(ref line, _g713, Copyright_LorriVik_g396.ClassLevel, context, skipKeywordName, strictMatch, output, pendingLines, indent, ref counter, firstCounts, secondCounts, false, blockState);
        }
    }

    public void ConvertCallsInScope(ref string line, StringBuilder output, string classContext, string globalContext, bool skipKeywordName, List<string> pendingLines, int indent, ref int counter, bool strictMatch, Dictionary<string, int> firstCounts, Dictionary<string, int> secondCounts, _g3419.Copyright_LorriVik_g3421 blockState)
    {
        // Nothing happens when _g403 is set. Otherwise _g405 chooses class-level scope with
        // classContext; _g862 or _g863 choose global scope with globalContext.
        if (_g403)
            return;

        if (_g405)
        {
            if (_g2748._g2793(line, _g713, 0, false, true) > -1)
            {
                ConvertCalls(ref line, _g713, Copyright_LorriVik_g396.ClassLevel, classContext, skipKeywordName, strictMatch, output, pendingLines, indent, ref counter, firstCounts, secondCounts, false, blockState);
            }
        }
        else if (_g862 || _g863)
        {
            if (_g2748._g2793(line, _g713, 0, false, true) > -1)
            {
                ConvertCalls(ref line, _g713, Copyright_LorriVik_g396.Global, globalContext, skipKeywordName, strictMatch, output, pendingLines, indent, ref counter, firstCounts, secondCounts, false, blockState);
            }
        }
    }

    /// <summary>
    /// Converts a call written with the keyword constant as its name at one position. position is
    /// passed by value, so the caller does not see any shift.
    /// </summary>
    public bool ConvertKeywordCallAt(ref string line, int position, StringBuilder output, string context, List<string> pendingLines, ref int counter, bool strictMatch, Dictionary<string, int> firstCounts, Dictionary<string, int> secondCounts, _g3419.Copyright_LorriVik_g3421 blockState)
    {
        string qualifier, typeArguments;
        int qualifierStart, callEnd;
        if (_g2119.Copyright_LorriVik_g2126(line, Copyright_LorriVik_g491._g539, position, Copyright_LorriVik_g396.ClassLevel, _g405, _g865, Copyright_LorriVik_g866, _g864, out qualifier, out typeArguments, context, out qualifierStart, out callEnd, _g873, strictMatch, _g394.UserCode, Copyright_LorriVik_g876, _g874, _g875))
        {
            if (ConvertCall(ref line, Copyright_LorriVik_g491._g539, qualifier, typeArguments, output, pendingLines, ref counter, firstCounts, secondCounts, ref qualifierStart, ref position, ref callEnd, false, blockState))
            {
                return true;
            }
        }

        return false;
    }

    public bool ConvertClassNameCallAt(ref string line, ref int position, StringBuilder output, string className, string context, List<string> pendingLines, ref int counter, bool strictMatch, Dictionary<string, int> firstCounts, Dictionary<string, int> secondCounts, _g3419.Copyright_LorriVik_g3421 blockState)
    {
        string qualifier, typeArguments;
        int qualifierStart, callEnd;
        // Only a method whose owner name equals className is tried.
        if (_g865 == className && _g2119.Copyright_LorriVik_g2126(line, Copyright_LorriVik_g491._g494, position, Copyright_LorriVik_g396.ClassLevel, _g405, _g865, Copyright_LorriVik_g866, _g864, out qualifier, out typeArguments, context, out qualifierStart, out callEnd, _g873, strictMatch, _g394.UserCode, Copyright_LorriVik_g876, _g874, _g875))
        {
            if (ConvertCall(ref line, Copyright_LorriVik_g491._g494, qualifier, typeArguments, output, pendingLines, ref counter, firstCounts, secondCounts, ref qualifierStart, ref position, ref callEnd, false, blockState))
            {
                return true;
            }
        }

        return false;
    }

    public bool ConvertNamedCallAt(ref string line, string name, int startIndex, StringBuilder output, string context, List<string> pendingLines, ref int counter, bool strictMatch, Dictionary<string, int> firstCounts, Dictionary<string, int> secondCounts, _g3419.Copyright_LorriVik_g3421 blockState)
    {
        // Unlike the other entry points, this one runs only when _g403 is set. It finds name from
        // startIndex and converts that first hit.
        if (_g403 && _g802.Length > 0)
        {
            int position = _g2748._g2793(line, name, startIndex, false, true);
            string qualifier, typeArguments;
            int qualifierStart, callEnd;
            if (_g2119.Copyright_LorriVik_g2126(line, name, position, Copyright_LorriVik_g396.ClassLevel, _g405, _g865, Copyright_LorriVik_g866, _g864, out qualifier, out typeArguments, context, out qualifierStart, out callEnd, _g873, strictMatch, _g394.UserCode, Copyright_LorriVik_g876, _g874, _g875))
            {
                if (ConvertCall(ref line, name, qualifier, typeArguments, output, pendingLines, ref counter, firstCounts, secondCounts, ref qualifierStart, ref position, ref callEnd, false, blockState))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Builds a new parameter list from each parameter's _g796 value and retypes those whose type
    /// equals a type parameter, taking the first match. With parameters (T, int), [T] and [string],
    /// only the first is retyped from "string".
    /// </summary>
    public void SubstituteGenericParameters(List<string> typeParameters, List<string> typeArguments)
    {
        // Nothing happens for a null or empty parameter list.
        if (Copyright_LorriVik_g876 == null || Copyright_LorriVik_g876.Count == 0)
            return;

        // Null lists or lists of unequal length leave the parameters unchanged.
        if (typeParameters != null && typeArguments != null && typeParameters.Count == typeArguments.Count)
        {
            List<_g3414> newParams = new List<_g3414>();

            for (int i = 0; i < Copyright_LorriVik_g876.Count; i++)
            {
                _g3414 convertedParam = Copyright_LorriVik_g876[i].Copyright_LorriVik_g796;
                // Every parameter is added to the new list, including those left unchanged, so the
                // list keeps its order and length.
                newParams.Add(convertedParam);

                for (int j = 0; j < typeParameters.Count; j++)
                {
                    if (Copyright_LorriVik_g876[i]._g343 == typeParameters[j])
                    {
                        _g2454.Copyright_LorriVik_g2496(typeArguments[j], out string paramType, out string paramMod, out string paramDefault);

                        convertedParam._g3417(paramType, paramMod.Length > 0 ? paramMod : "", paramDefault);
                        break;
                    }
                }
            }

            Copyright_LorriVik_g876 = newParams;
        }
    }

    /// <summary>
    /// Replaces the return variable with one built from the argument of the first type parameter
    /// that equals the return type name; otherwise it is left unchanged.
    /// </summary>
    public void SubstituteGenericReturnType(List<string> typeParameters, List<string> typeArguments)
    {
        if (typeParameters != null && typeArguments != null && typeParameters.Count == typeArguments.Count)
        {
            for (int i = 0; i < typeParameters.Count; i++)
            {
                if (ReturnVariable._g343 == typeParameters[i])
                {
                    _g2454.Copyright_LorriVik_g2496(typeArguments[i], out string name, out string mod, out string init);

                    // The replacement gets a fresh _g792 and false rather than the values passed
                    // to the constructor.
                    ReturnVariable = new _g3543(name, mod, init, new _g792(), false);
                    return;
                }
            }
        }
    }
}
