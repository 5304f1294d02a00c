using System;
using System.Collections.Generic;

// Holds the data for a macro: the variable or constant it defines, the conversion of its
// parameters, and its body.
//
//		 MacroParamData
//			 -if the macro is converted to a method, this is the specific method conversion for this macro that
//			 is obtained from Options.MacroConversions.
//
//		 Body
//			 -the body of the macro, which replaces the macro name where the macro is used.
internal class MacroData : Macro // inherits some public properties and uses some protected ones here
{
    public MacroVariable Variable { get; private set; }

    public MacroParamData MacroParamData {get; private set;}
    public string Body {get; private set;}


    public MacroData(string name, bool isFunctionStyle, string parameters, string namespaceName, bool isStatic, bool isExtern, string dataType, bool isConst, bool isReference, bool isPointer, DataTypeInfo typeInfo, int totalParams, string initialValue, string blankIsAnonymous, bool isArray, bool isPrependHashtag, ParameterMap parameterMap, bool isAnonymous, MacroParamData macroParamData, string body) : base(name, isFunctionStyle, isPrependHashtag, isConst, isStatic, isExtern, parameters, namespaceName, totalParams) // pass the constructor parameters to the base class
    {
        this.MacroParamData = macroParamData;
        this.Body = body;
        Variable = new MacroVariable(dataType, isReference, isPointer, typeInfo, isArray, initialValue, blankIsAnonymous, parameterMap, isAnonymous);
    }

    public MacroData FirstSameMacro
    {
        get
        {
            // The base property returns the base type; the cast assumes the first same macro is
            // also a MacroData.
            return (MacroData)base.FirstSameMacro;
        }
    }

    public void ClearBody()
    {
        // An empty Body makes ConvertCall treat the macro as a constant, not as text to inline.
        Body = "";
    }

    public void SetMacroParamData(MacroParamData macroParamData)
    {
        MacroParamData = macroParamData;
        // Setting new parameter data also replaces Body with the method conversion looked up by
        // Name, so the earlier body is discarded.
        Body = Options.MacroConversions.getMethodConversion(Name, ConversionStatus.None);
    }

    public override bool TryGetDeclaration(string statement, bool isHeader, out string dataType, out string variableName, out string initialValue)
    {
        return Variable.TryGetDeclaration(statement, isHeader, out dataType, out variableName, out initialValue);
    }

    public override bool TryGetDefinition(string statement, out string dataType, out string variableName, out string initialValue)
    {
        return Variable.TryGetDefinition(statement, out dataType, out variableName, out initialValue, false);
    }

    // searches the passed statement for a call to this macro and if found, replaces it.
    // Returns true if a replacement occured.
    public bool ReplaceGlobalCall(ref string statement, ref int index, string typeName, bool matchQualified, bool disabling)
    {
        // Only macros with a class name are replaced at global level; with an empty ClassName this
        // always returns false.
        if (ClassName.Length > 0)
        {
            // When disabling, only conditional or region symbols are processed, the same rule as
            // in RenameCalls.
            if (disabling && !Variable.IsConditionalSymbol && !Variable.IsRegionSymbol)
            {
                return false;
            }

            string dataTypeOfEnclosingMethod;
            int startIndex, endIndex;
            if (MacroCallFinder.FindCall(statement, Name, index, AccessLevel.Global, IsClassMember, ParametersText, TotalParameters, HasParameters, out dataTypeOfEnclosingMethod, typeName, out startIndex, out endIndex, matchQualified, CodeOrigin.UserCode, false))
            {
                if (IsClassMember)
                {
                    // need to convert the helper to a method if any and update startIndex, endIndex, dataTypeOfEnclosingMethod
                    HelperMethods.ConvertToMethod(ref statement, ref dataTypeOfEnclosingMethod, Name, ParametersText, ref startIndex,ref endIndex, ref index);
                }

                // convert macro to statement
                ConvertCall(ref statement, disabling, dataTypeOfEnclosingMethod, ref startIndex, ref index, ref endIndex);

                return true;
            }
            else if (Variable.HasMemberCalls && !disabling && QualifyUnqualifiedCall(ref statement, AccessLevel.Global, typeName, matchQualified, ref index))
            {
                return true;
            }
        }

        return false;
    }

    // searches the passed statement for all calls to this macro that exist in classes
    // and renames the variables as appropriate
    public void RenameInClass(ref string statement, string typeName, bool matchQualified, bool disabling)
    {
        // This quick whole-word check avoids a full rename pass when the name does not appear in
        // the statement.
        if (StatementUtils.IndexOfWord(statement, Name, 0, false, true) > -1)
        {
            RenameCalls(ref statement, AccessLevel.ClassLevel, typeName, matchQualified, disabling);
        }
    }

    // searches the passed statement for all calls to this macro that exist in the global area
    // and renames the variables as appropriate
    public void RenameInGlobal(ref string statement, string typeName, string globalTypeName, bool matchQualified, bool disabling)
    {
        // Class members are renamed with class-level access even here, using typeName rather than
        // globalTypeName.
        if (IsClassMember)
        {
            if (StatementUtils.IndexOfWord(statement, Name, 0, false, true) > -1)
            {
                RenameCalls(ref statement, AccessLevel.ClassLevel, typeName, matchQualified, disabling);
            }
        }
        else
        {
            // Non-member macros are renamed only when they are a global object or function;
            // otherwise the statement is left unchanged.
            if (IsGlobalObject || IsGlobalFunction)
            {
                if (StatementUtils.IndexOfWord(statement, Name, 0, false, true) > -1)
                {
                    RenameCalls(ref statement, AccessLevel.Global, globalTypeName, matchQualified, disabling);
                }
            }
        }
    }

    // searches the statement for all calls to this macro that exist in the statement (locally) 
    // and renames the variables as appropriate
    public void RenameInLocal(ref string statement, string typeName, bool matchQualified, bool disabling)
    {
        if (StatementUtils.IndexOfLocalWord(statement, Name, 0, true) > -1)
        {
            RenameCalls(ref statement, AccessLevel.Local, typeName, matchQualified, disabling);
        }
    }

    // Returns true if a replacement occured where an unqualified call to this macro
    // is made from inside of another member function
    private bool QualifyUnqualifiedCall(ref string statement, AccessLevel accessLevel, string typeName, bool matchQualified, ref int index)
    {
        string dataTypeOfEnclosingMethod, funcCall;
        int startIndex, endIndex;
        if (MacroCallFinder.FindUnqualifiedCall(statement, Name, index, accessLevel, false, ParametersText, TotalParameters, HasParameters, out dataTypeOfEnclosingMethod, out funcCall, typeName, out startIndex, out endIndex, new SearchOptions(true , false, false, true, -1, -1, false, false), matchQualified, CodeOrigin.UserCode, null, false, false))
        {
            int origStartIndex = startIndex;
            Variable.ReplaceCall(ref statement, dataTypeOfEnclosingMethod, ref startIndex, ref endIndex, funcCall, true, false);
            // Same shift as in ConvertCall: the caller's index is moved by the change in
            // startIndex, so later searches do not scan text that was already qualified.
            index = index + (startIndex - origStartIndex);
            return true;
        }

        return false;
    }

    // searches the passed statement (in one of the accessLevels) for all calls to this macro
    // and renames the variables as appropriate
    private void RenameCalls(ref string statement, AccessLevel accessLevel, string typeName, bool matchQualified, bool disabling)
    {
        // When disabling, only conditional or region symbols are processed; other macros leave the
        // statement unchanged.
        if (disabling && !Variable.IsConditionalSymbol && !Variable.IsRegionSymbol)
        {
            return;
        }

        int index = -1;
        string dataTypeOfEnclosingMethod;
        int startIndex, endIndex;
        // Each search starts one character after the previous hit, so a hit that was not converted
        // is skipped and the loop still moves forward. The loop ends once no more whole-word
        // matches remain.
        while ((index = StatementUtils.IndexOfWord(statement, Name, index + 1, false, true)) > -1)
        {
            // Checked on every match so that a long statement can be stopped partway; changes
            // already made to the statement are kept.
            if (App.IsCancelled)
            {
                return;
            }

            if (MacroCallFinder.FindCall(statement, Name, index, accessLevel, IsClassMember, ParametersText, TotalParameters, HasParameters, out dataTypeOfEnclosingMethod, typeName, out startIndex, out endIndex, matchQualified, CodeOrigin.UserCode, false))
            {
                ConvertCall(ref statement, disabling, dataTypeOfEnclosingMethod, ref startIndex, ref index, ref endIndex);
            }
        }

        // Qualifying runs only after all direct calls have been converted, so it sees the text
        // after replacement. It is skipped while disabling.
        if (Variable.HasMemberCalls && !disabling)
        {
            QualifyUnqualifiedCalls(ref statement, accessLevel, typeName, matchQualified);
        }
    }

    // Handles the call of this macro where it is used in a statement.
    // The macro name is replaced by the body, and the class name prefix is injected where needed.
    private void ConvertCall(ref string statement, bool disabling, string dataTypeOfEnclosingMethod, ref int startIndex, ref int index, ref int endIndex)
    {
        int origStartIndex = startIndex;
        Variable.ReplaceCall(ref statement, dataTypeOfEnclosingMethod, ref startIndex, ref endIndex, "", false, disabling);
        // Keeps index on the macro name after the call text changes length. If ReplaceCall makes
        // the text before startIndex 3 characters longer, index moves forward by 3 too, so
        // IsWordAt below still checks the right place.
        index = index + (startIndex - origStartIndex);
        if (disabling) // if the macro conversion is being disabled, exit out
        {
            return;
        }

        if (ReplaceOperatorCall(ref statement, index, endIndex))
        {
            return;
        }

        // The name is only swapped here if it is still at index after ReplaceCall; if the call was
        // already rewritten around it, the body and class prefix are not applied a second time.
        if ((index < statement.Length) && (StatementUtils.IsWordAt(statement, index, Name, false, true, true)))
        {
            string constantType = "";
            // An empty Body means the macro stays a named constant. In that case only the class
            // prefix may be added, and only for known constants.
            if (Body.Length > 0) // in other words, if it is not to remain a constant...
            {
                // if this is a global macro variable and inside a method that is in a class, inject the class name prefix
                if (RequiresQualification && dataTypeOfEnclosingMethod.Length == 0)
                {
                    // The prefix is added only if the body is a known member, or a member of this
                    // macro's name; otherwise the body is inserted without a prefix.
                    if (Project.Symbols.IsKnownMember(Body) || Project.Symbols.IsMemberOf(Name, Body))
                    {
                        if (IsClassMember)
                        {
                            constantType = ClassName;
                        }
                        else
                        {
                            constantType = GlobalClass.Name;
                        }
                    }
                }

                // Replaces exactly Name.Length characters at index, so arguments after the name
                // are left as they are.
                statement = StatementUtils.ReplaceAt(statement, index, Name.Length, Body);
            }
            else if (RequiresQualification) // inject the class name prefix
            {
                if (dataTypeOfEnclosingMethod.Length == 0 && Project.Symbols.IsConstant(Name)) // if this is a global macro constant and inside a method that is in a class
                {
                    if (IsClassMember)
                    {
                        constantType = ClassName;
                    }
                    else
                    {
                        constantType = GlobalClass.Name;
                    }
                }
            }
            if (constantType.Length > 0)
            {
                statement = statement.Insert(index, constantType + ".");
                // Moves index past the inserted "Name." prefix so that the caller's next
                // IndexOfWord search, which starts at index + 1, does not find the same name
                // again.
                index = index + (constantType + ".").Length;
            }
        }
    }

    // checks for this macro involved in an operation (like ".+(5)") that is actually calling an overloaded operator,
    // and if so replaces the macro name with the variable name
    private bool ReplaceOperatorCall(ref string statement, int origStartIndex, int index)
    {
        // Only applies to non-member macros when the text right after the call is a '.'; here
        // index is the end of the call found by the finder.
        if (!IsClassMember && (index < statement.Length) && StatementUtils.IsWordAt(statement, index, '.', true))
        {
            string op = OperatorUtils.GetOperatorAt(statement, index + 1);
            if (op.Length > 0)
            {
                int argOneStartIndex = ExpressionUtils.FindOperator(statement, op, index + 1);
                // The operator must be followed by '(' to count as an operator function call;
                // otherwise the symbol is an ordinary operator, such as one before a namespace
                // access.
                if (StatementUtils.NextNonSpaceChar(statement, argOneStartIndex + op.Length) == '(') // make sure this operator symbol isn't actually accessing a namespace instead, such as this: x+::y+z
                {
                    // This is the index of the opening parenthesis, which FindClosingParen needs
                    // as its start point.
                    int closingIndex = statement.IndexOf('(', argOneStartIndex + op.Length);
                    int closingParenIndex = Brackets.FindClosingParen(statement, closingIndex);
                    if (closingParenIndex > -1)
                    {
                        string functionCallWithArg = statement.Substring(argOneStartIndex, 1 + closingParenIndex - argOneStartIndex);
                        // The lookup key is the variable name joined to the operator call text,
                        // such as "v.+(5)". The name is only replaced when that key matches a
                        // class member macro.
                        MacroDefinition macroData = Project.Symbols.FindMacro(Variable.Name + "." + functionCallWithArg, true);
                        if (macroData != null && macroData.IsClassMember)
                        {
                            statement = StatementUtils.ReplaceAt(statement, origStartIndex, Name.Length, Variable.Name);
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    // searches the passed statement for all calls to this macro that don't have a qualification operator
    // and replaces them with the qualified call
    private void QualifyUnqualifiedCalls(ref string statement, AccessLevel accessLevel, string typeName, bool matchQualified)
    {
        int index = -1;
        while ((index = StatementUtils.IndexOfWord(statement, Name, index + 1, false, true)) > -1)
        {
            if (App.IsCancelled)
            {
                return;
            }

            string dataTypeOfEnclosingMethod, funcCall;
            int startIndex, endIndex;
            if (MacroCallFinder.FindUnqualifiedCall(statement, Name, index, accessLevel, false, ParametersText, TotalParameters, HasParameters, out dataTypeOfEnclosingMethod, out funcCall, typeName, out startIndex, out endIndex, new SearchOptions(true , false, false, true, -1, -1, false, false), matchQualified, CodeOrigin.UserCode, null, false, false))
            {
                int origStartIndex = startIndex;
                Variable.ReplaceCall(ref statement, dataTypeOfEnclosingMethod, ref startIndex, ref endIndex, funcCall, true, false);
                index = index + (startIndex - origStartIndex);
            }
        }
    }

    // fills in the variable from the paramDefault value that matches its name.  Used when setting type names
    public void ApplyParameterDefaults(List<string> paramNames, List<string> paramDefaults)
    {
        // Does nothing if either list is null or the counts differ, since names and defaults are
        // paired by position.
        if (paramNames != null && paramDefaults != null && paramNames.Count == paramDefaults.Count)
        {
            for (int i = 0; i < paramNames.Count; i++)
            {
                if (Variable.Name == paramNames[i])
                {
                    string dataType, initialValue, blankIsAnonymous;
                    DeclarationParser.SplitDeclaration(paramDefaults[i], out dataType, out initialValue, out blankIsAnonymous);
                    // Replaces the whole variable: the reference, pointer and array flags reset to
                    // false and the parameter map is emptied. Only the first matching name is
                    // used.
                    Variable = new MacroVariable(dataType, false, false, Project.Symbols.GetTypeInfo(dataType), false, initialValue, blankIsAnonymous, new ParameterMap(), false);
                    return;
                }
            }
        }
    }
}
