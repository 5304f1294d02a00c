/*
 * Rewrites C# source text for one mapped type or member: declarations, constructor declarations,
 * object creations and argument lists that name it. Each public Convert method first locates a
 * candidate with DeclarationFinder and then confirms it against the member's container, aliases,
 * usings and match mode. A matched declaration's type is produced by ConvertDeclaredType, which
 * starts from the lazily built ReturnType, and is written back through
 * ConvertedType.ApplyDeclaration. Argument lists go through ConvertArguments, which converts each
 * top-level argument with an ArgumentConverter and splices the rebuilt list back into the code.
 * The code string, position and line offset are passed by ref and updated in place, so callers
 * continue scanning from the adjusted position.
 */
using System.Collections.Generic;
using System.Text;
namespace CSharpToCPlusPlus;

internal sealed class MappedTypeMember : MemberMapping
{
    /// <summary>
    /// Built at most once by ReturnType; returnTypeCreated records that, so a later read never
    /// rebuilds it.
    /// </summary>
    private ConvertedType cachedReturnType;
    private readonly string returnTypeName;
    private readonly string returnTypeModifier;
    private readonly string returnTypeSuffix;
    private readonly bool returnTypeIsConst;
    private bool returnTypeCreated;

    public MappedTypeMember(MappingSource source, string name, string returnTypeName, bool isStatic, bool isInstance, string qualifiedName, string containerName, int maxArgumentCount, bool hasParamsArray, bool hasInitializer, string returnTypeModifier, string returnTypeSuffix, List<MappedParameter> parameters, int minArgumentCount, TypeModifiers returnModifiers, bool usesConstructorArguments, bool returnTypeIsConst, bool allowOverloads,
        bool isGeneric) : base(source, name, isStatic, isInstance, qualifiedName, containerName, maxArgumentCount, hasParamsArray, hasInitializer, parameters, minArgumentCount, returnModifiers, usesConstructorArguments, allowOverloads, isGeneric)
    {
        this.returnTypeName = returnTypeName;
        this.returnTypeIsConst = returnTypeIsConst;
        this.returnTypeModifier = returnTypeModifier;
        this.returnTypeSuffix = returnTypeSuffix;
    }

    public override ConvertedType ReturnType
    {
        get
        {
            // Before creation, an inactive member or an empty return type name yields the current
            // cached value, which is null until the first build. Once built, the value is returned
            // even if IsActive later becomes false.
            if (IsActive && !returnTypeCreated && returnTypeName.Length > 0)
            {
                cachedReturnType = new ConvertedType(returnTypeName, TypeKeys.GetKey(returnTypeName), returnTypeModifier, returnTypeSuffix, false, false, false, false, ReturnModifiers, returnTypeIsConst, false);
                returnTypeCreated = true;
            }

            return cachedReturnType;
        }
    }

    /// <summary>
    /// Starts from the mapped return type's core type, pointer modifier and suffix and lets
    /// TypeConverter adjust them for the source type text and variable name. On success a new
    /// ConvertedType is built with a recomputed key, empty TypeModifiers and all flags false, so
    /// the mapping's return modifiers and const setting are not carried into it. Otherwise the
    /// cached ReturnType is returned unchanged.
    /// </summary>
    private ConvertedType ConvertDeclaredType(string unconvertedType, string varName)
    {
        ConvertedType retval = ReturnType;

        string type = retval.CoreType;
        string delimiter = retval.PointerModifier;
        string declaration = retval.TypeSuffix;
        if (TypeConverter.TryConvert(varName, retval.Modifiers, unconvertedType, ref type, ref delimiter, ref declaration, false))
        {
            string key = TypeKeys.GetKey(type);
            retval = new ConvertedType(type, key, delimiter, declaration, false, false, false, false, new TypeModifiers(), false, false);
        }

        return retval;
    }

    public bool ConvertTypedDeclaration(ref string code, bool allowPartial, bool isAlternate, string context, StringBuilder output, List<string> lines, int lineIndex, ref int lineOffset, ref int position, CodeFormatter.FormatContext formatContext)
    {
        string unconvertedType;
        int declarationStart, declarationEnd;
        string varName;
        if (DeclarationFinder.TryFindTypedDeclaration(code, Name, position, TemplateParameters, out unconvertedType, out declarationStart, out declarationEnd, out varName))
        {
            if (DeclarationFinder.IsMatch(code, Name, position, Scope.Global, Container, Aliases, Usings, null, unconvertedType, context, TemplateParameters, allowPartial, isAlternate ? MatchMode.Alternate : MatchMode.Default, Parameters, AllowOverloads, false, false, false))
            {
                // The declaration scan may not yield a name. For members that take arguments, the
                // name is then searched for between position and declarationEnd with help from the
                // parameter list.
                if (varName.Length == 0 && MaxArgumentCount > 0)
                    varName = TypeConverter.FindVariableName(code, position, declarationEnd, Parameters);

                var newDeclaration = ConvertDeclaredType(unconvertedType, varName);

                // ApplyDeclaration can move declarationStart when it edits text. Position is
                // shifted by the same amount so it still points at the member name, e.g. a start
                // of 10 moved to 14 advances position by 4.
                int originalDeclarationStart = declarationStart;
                ConvertedType.ApplyDeclaration(newDeclaration, ref code, ref declarationStart, ref declarationEnd, lines, lineIndex, ref lineOffset, output, formatContext);
                position += declarationStart - originalDeclarationStart;

                return true;
            }
        }

        return false;
    }

    public bool ConvertConstructorDeclaration(ref string code, bool allowPartial, bool isAlternate, string context, StringBuilder output, List<string> lines, int lineIndex, ref int lineOffset, ref int position, CodeFormatter.FormatContext formatContext)
    {
        string unconvertedType;
        int declarationStart, declarationEnd;
        string varName;
        if (DeclarationFinder.TryFindTypedDeclaration(code, Name, position, TemplateParameters, out unconvertedType, out declarationStart, out declarationEnd, out varName))
        {
            // Unlike the typed path, matching here passes no parameter list and disallows
            // overloads, so any constructor-style declaration of the name can match.
            if (DeclarationFinder.IsMatch(code, Name, position, Scope.Global, Container, Aliases, Usings, null, unconvertedType, context, TemplateParameters, allowPartial, isAlternate ? MatchMode.Alternate : MatchMode.Default, null, false, false, false, false))
            {
                int originalDeclarationStart = declarationStart;

                // Template arguments are rewritten before the type is converted, so the
                // declaration bounds and position used afterwards refer to the edited text.
                if (UsesConstructorArguments)
                    TemplateHandler.ConvertTemplateArguments(ref code, Name, ref declarationStart, ref position, ref declarationEnd, unconvertedType, lines, ref lineOffset, output, Container, formatContext);

                var newDeclaration = ConvertDeclaredType(unconvertedType, varName);

                if (Options.Construction.ConvertConstructorCalls && !Options.Construction.KeepOriginalSyntax)
                {
                    // The constructor call is rewritten when the converted type is not a
                    // reference, or when the variable is already initialized at position.
                    // Initializer and argument texts are passed as empty strings when the mapping
                    // does not use them.
                    if (!newDeclaration.IsReference || InitializerDetector.IsInitialized(code, Name, position))
                    {
                        string variableInitializer = HasInitializer ? CodeHelper.GetVariableInitializer(Name) : "";
                        string constructorArguments = UsesConstructorArguments ? CodeHelper.GetConstructorArguments(Name) : "";
                        ConstructorRewriter.Rewrite(ref code, Name, constructorArguments, variableInitializer, position);
                    }
                }

                // The declaration is applied unless the member uses constructor arguments and
                // their generated text now sits at position.
                if (!(UsesConstructorArguments &&
                      TextSearch.ContainsAt(code, position, CodeHelper.GetConstructorArguments(Name), false, true, true)))
                {
                    // Re-read because template conversion and the constructor rewrite may have
                    // moved declarationStart since it was first recorded.
                    originalDeclarationStart = declarationStart;
                    ConvertedType.ApplyDeclaration(newDeclaration, ref code, ref declarationStart, ref declarationEnd, lines, lineIndex, ref lineOffset, output, formatContext);
                    position += declarationStart - originalDeclarationStart;
                }

                return true;
            }
        }

        return false;
    }

    public bool ConvertUntypedDeclaration(ref string code, bool allowPartial, bool isAlternate, string context, StringBuilder output, List<string> lines, int lineIndex, ref int lineOffset, ref int position, CodeFormatter.FormatContext formatContext)
    {
        string unconvertedType;
        int declarationStart, declarationEnd;
        // The untyped path uses no template parameters and no variable name, so
        // ConvertDeclaredType gets an empty name.
        if (DeclarationFinder.TryFindDeclaration(code, Name, position, out unconvertedType, out declarationStart, out declarationEnd))
        {
            if (DeclarationFinder.IsUntypedMatch(code, Name, position, Scope.Global, Container, Aliases, Usings, null, unconvertedType, context, allowPartial, isAlternate ? MatchMode.Alternate : MatchMode.Default, false))
            {
                var newDeclaration = ConvertDeclaredType(unconvertedType, "");
                int originalDeclarationStart = declarationStart;
                ConvertedType.ApplyDeclaration(newDeclaration, ref code, ref declarationStart, ref declarationEnd, lines, lineIndex, ref lineOffset, output, formatContext);
                position += declarationStart - originalDeclarationStart;
                return true;
            }
        }

        return false;
    }

    public bool ConvertObjectCreation(ref string code, int position, string typeText, int parenthesisPosition, StringBuilder output, List<string> lines, int lineIndex, int scopeDepth, CodeFormatter.FormatContext formatContext)
    {
        // Arguments are split only at top level, so "a, f(b, c)" counts as 2. An empty argument
        // list returns false even when MinArgumentCount is zero.
        if (TypeNames.Matches(typeText, Aliases))
        {
            string argList = Parentheses.GetInnerText(code, parenthesisPosition);
            if (argList.Length > 0)
            {
                int numberOfArgs = TextSearch.SplitTopLevel(argList, ',', false).Length;
                if (numberOfArgs <= MaxArgumentCount && numberOfArgs >= MinArgumentCount && ConvertArguments(ref code, "", true, position, output, lines, lineIndex, scopeDepth, formatContext))
                    return true;
            }
        }

        return false;
    }

    public bool ConvertDeclarationArguments(ref string code, int position, string context, bool allowPartial, StringBuilder output, List<string> lines, int lineIndex, bool isAlternate, int scopeDepth, CodeFormatter.FormatContext formatContext)
    {
        string unconvertedType;
        int declarationStart, declarationEnd;
        string varName;
        if (DeclarationFinder.TryFindTypedDeclaration(code, Name, position, TemplateParameters, out unconvertedType, out declarationStart, out declarationEnd, out varName))
        {
            if (DeclarationFinder.IsMatch(code, Name, position, Scope.Global, Container, Aliases, Usings, null, unconvertedType, context, TemplateParameters, allowPartial, isAlternate ? MatchMode.Alternate : MatchMode.Default, Parameters, AllowOverloads, false, false, false))
            {
                // A typed match that found no type text is rejected before any argument
                // conversion.
                if (unconvertedType.Length == 0)
                    return false;

                if (ConvertArguments(ref code, unconvertedType, false, position, output, lines, lineIndex, scopeDepth, formatContext))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true once an argument list is found and processed, whether or not any argument
    /// changed. It returns false when there are no parameters, no opening parenthesis, no
    /// arguments, template-only arguments or an ambiguous overload.
    /// </summary>
    private bool ConvertArguments(ref string code, string unconvertedType, bool isObjectCreation, int position, StringBuilder output, List<string> lines, int lineIndex, int scopeDepth, CodeFormatter.FormatContext formatContext)
    {
        // Object creations are located by the qualified name, while declarations and calls use the
        // plain name.
        string startStr;
        if (isObjectCreation)
            startStr = QualifiedName;
        else
            startStr = Name;

        if (Parameters == null)
            return false;

        string parentheses;
        int startParentheses = StatementHelper.FindOpeningParenthesis(code, position, startStr, out parentheses);
        if (startParentheses == -1)
            return false;

        string origCode = code;

        string str = Parentheses.GetInnerText(code, startParentheses);
        // The length of the original inner text is kept because Extract may shorten str. The final
        // replacement must cover exactly the text that was between the parentheses.
        int strLen = str.Length;

        List<int> templateArgIndices;
        bool directlyAsTemplateArgs;
        // Extract can strip template arguments out of str. When the arguments belong directly to
        // the template, nothing is converted here.
        TemplateArguments.Extract(ref str, MaxArgumentCount, Parameters, out templateArgIndices, out directlyAsTemplateArgs);

        if (directlyAsTemplateArgs)
            return false;

        string[] arguments;
        if (str.Trim().Length > 0)
        {
            arguments = TextSearch.SplitTopLevel(str, ',', false);

            for (int i = 0; i < arguments.Length; i++)
                arguments[i] = arguments[i].Trim();
        }
        else
            arguments = null;

        // The ambiguity test applies only to object creations of overloadable members, and it runs
        // before the null-argument check below.
        if (isObjectCreation && AllowOverloads && MaxArgumentCount > 0 && arguments != null && OverloadResolver.IsAmbiguous(arguments, MaxArgumentCount, TemplateParameters, Parameters))
        {
            code = origCode;
            return false;
        }

        bool changedCode = false;
        bool anyTemplateArgsChanged = false;

        if (arguments == null)
            return false;

        if (str.Length > 0 || anyTemplateArgsChanged)
        {
            // The first pass hoists out-variable declarations. For "out int x", a top-level split
            // on spaces gives three parts: the argument becomes "out x", "int x;" is inserted
            // before the enclosing statement, and x is registered at scopeDepth. The pass is
            // skipped when output is null.
            for (int paramIndex = 0; paramIndex < arguments.Length; paramIndex++)
            {
                string arg = arguments[paramIndex].Trim();

                if (output != null && StringHelper.StartsWith(arg, Keywords.Out + " "))
                {
                    string[] parts = TextSearch.SplitTopLevel(arg, ' ', false);
                    if (parts.Length == 3)
                    {
                        changedCode = true;

                        string declType = parts[1].Trim();

                        string declTypeName;
                        string declTypeModifier;
                        string declTypeSuffix;

                        // For "out var x", the type comes from the parameter at the same index, so
                        // the argument count must not exceed the parameter count.
                        if (declType == "var")
                        {
                            declType = Parameters[paramIndex].TypeName + Parameters[paramIndex].TypeModifier + Parameters[paramIndex].TypeSuffix;
                            declTypeName = Parameters[paramIndex].TypeName;
                            declTypeModifier = Parameters[paramIndex].TypeModifier;
                            declTypeSuffix = Parameters[paramIndex].TypeSuffix;
                        }
                        else
                            StatementHelper.SplitType(declType, out declTypeName, out declTypeModifier, out declTypeSuffix);

                        string declVarName = parts[2].Trim();

                        arg = Keywords.Out + " " + declVarName;
                        arguments[paramIndex] = arg;

                        Statement statement = StatementHelper.GetStatement(code);
                        string declaration = declType + " " + declVarName + ";";
                        declaration = CodeFormatter.FormatStatement(declaration, true, null, false);
                        bool posIncrement;
                        StatementHelper.InsertBefore(ref code, statement, output, declaration, lines, lineIndex, out posIncrement, formatContext, "", "");

                        VariableRegistry.Current.AddVariable(declVarName, declTypeName, false, scopeDepth, false, declTypeModifier, declTypeSuffix, false, false, false, false, false, declTypeName, false, false);

                        // Inserting the declaration can push the call further into the code. The
                        // name is searched again after its old position, and the parenthesis and
                        // inner text are re-read so the final splice lands in the right place. The
                        // method gives up if the name is gone.
                        if (posIncrement)
                        {
                            position = TextSearch.IndexOfWord(code, startStr, position + startStr.Length, true);
                            if (position == -1)
                                return false;

                            startParentheses = StatementHelper.FindOpeningParenthesis(code, position, startStr);
                            str = Parentheses.GetInnerTextFrom(code, startParentheses);
                        }
                    }
                }
            }

            // The second pass converts each argument in place, and any successful conversion marks
            // the code as changed.
            for (int paramIndex = 0; paramIndex < arguments.Length; paramIndex++)
            {
                ArgumentConverter convArgType;

                // With a params array, every argument at or after MinArgumentCount is converted
                // with the element converter of the parameter at MinArgumentCount, which uses an
                // empty suffix. A lone final argument at that index that parses as a sized array
                // type is left untouched.
                if (HasParamsArray)
                {
                    bool isSizedArray = false;
                    string typeStr, rankSpecifier, arraySizeStr;
                    if (paramIndex == MinArgumentCount && paramIndex == arguments.Length - 1 && TypeNames.TryParseArrayType(arguments[paramIndex], out typeStr, out rankSpecifier, out arraySizeStr, false, false) && arraySizeStr.Length > 0)
                        isSizedArray = true;

                    if (paramIndex >= MinArgumentCount)
                    {
                        if (isSizedArray || arguments[paramIndex] == null || !new ArgumentConverter(Parameters[MinArgumentCount].TypeName, Parameters[MinArgumentCount].TypeModifier, "").TryConvert(ref arguments[paramIndex], false))
                            continue;

                        changedCode = true;
                        continue;
                    }
                }

                string typeName = Parameters[paramIndex].TypeName;
                string typeModifier = Parameters[paramIndex].TypeModifier;
                string typeSuffix = Parameters[paramIndex].TypeSuffix;
                // TypeConverter may produce a call-specific type from the parenthesis text and the
                // source type. Its array suffix is moved the same way MappedParameter does it.
                // When it produces nothing, the parameter's precomputed converter is used.
                if (TypeConverter.TryConvert(parentheses, Parameters[paramIndex].Modifiers, unconvertedType, ref typeName, ref typeModifier, ref typeSuffix, false))
                {
                    if (Options.Types.MoveArraySuffix && typeSuffix.Length > 0)
                        TypeFormatter.MoveArraySuffix(ref typeSuffix, ref typeName, ref typeModifier);

                    convArgType = new ArgumentConverter(typeName, typeModifier, typeSuffix);
                }
                else
                    convArgType = Parameters[paramIndex].Converter;

                if (convArgType != null && arguments[paramIndex] != null && convArgType.TryConvert(ref arguments[paramIndex], false))
                    changedCode = true;
            }
        }

        // Arguments are joined with ", " and replace strLen characters just after the opening
        // parenthesis, so "(a,b)" becomes "(a, b)" with any conversions applied.
        if (changedCode)
        {
            string newArgList = "";

            for (int paramIndex = 0; paramIndex < arguments.Length; paramIndex++)
            {
                newArgList += arguments[paramIndex];

                if (paramIndex < arguments.Length - 1)
                    newArgList += ", ";
            }

            code = StringHelper.Replace(code, startParentheses + 1, strLen, newArgList);
        }

        return true;
    }
}
