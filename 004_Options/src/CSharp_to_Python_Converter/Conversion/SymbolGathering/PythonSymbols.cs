/*
 * Keeps one shared registry of the symbols gathered from C# source and from reflected assembly
 * members, and runs the line-rewriting passes that use those symbols while converting to Python.
 * The Add methods fill tables keyed either by the full name of the type being converted, taken
 * from CurrentFile.Instance, or by the plain member name. The Convert methods later look up the
 * entries for the current type, its outer type or other types, and pass the line by ref to each
 * symbol's own conversion method, which may rewrite it, append to output and move nextLineIndex.
 * Most Convert passes return at once when their table is empty, so symbols must be gathered before
 * lines are converted. Local variables sit in one flat list whose entries carry a scope level and
 * are pruned separately from the type tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CSharp_to_Python_Converter.Conversion.SymbolGathering
{
    /// <summary>
    /// Sealed with a private constructor, so every caller works through Instance and sees the same
    /// tables until Clear or the local-variable methods reset them.
    /// </summary>
    internal sealed class PythonSymbols : DotNetSymbols
    {
        public static readonly PythonSymbols Instance = new PythonSymbols();

        /// <summary>
        /// Keyed by the delegate's plain name without type parameters; the list holds every
        /// delegate declared under that name, for example Handler and Handler&lt;T&gt;, and
        /// FindDelegate picks one by type-parameter count.
        /// </summary>
        private readonly Dictionary<string, List<DelegateSymbol>> Delegates = new Dictionary<string, List<DelegateSymbol>>();
        /// <summary>
        /// Keyed by the full name of the type that was current when the alias was added;
        /// AddGeneratedAlias also reads it with a program-unit key.
        /// </summary>
        private readonly Dictionary<string, List<AliasSymbol>> Aliases = new Dictionary<string, List<AliasSymbol>>();
        /// <summary>
        /// Keyed by plain interface name; each entry records the full name and type-parameter count
        /// that ContainsInterface matches against.
        /// </summary>
        private readonly Dictionary<string, List<InterfaceSymbol>> Interfaces = new Dictionary<string, List<InterfaceSymbol>>();
        /// <summary>
        /// Keyed by method name; each entry has its leading this parameter removed and its extended
        /// type set, as built in AddMethod.
        /// </summary>
        private readonly Dictionary<string, List<MethodSymbol>> ExtensionMethods = new Dictionary<string, List<MethodSymbol>>();

        private PythonSymbols() { }

        /// <summary>
        /// Drops every local variable whose scope level has been set to -1, keeping the order of
        /// the rest.
        /// </summary>
        public void RemoveOutOfScopeVariables()
        {
            for (int i = 0; i < LocalVariables.Count; i++)
            {
                if (LocalVariables[i].ScopeLevel == -1)
                {
                    LocalVariables.RemoveAt(i);

                    // RemoveAt shifts the next entry into slot i, so i steps back to test it;
                    // without this, two adjacent -1 entries at 2 and 3 would leave the second one
                    // behind.
                    --i;
                }
            }
        }

        /// <summary>
        /// The rule for which entries survive is in Calculations.RemoveLocalVariables; this method
        /// only supplies the shared list.
        /// </summary>
        public void RemoveLocalVariables(int minimumSaveIndex)
        {
            Calculations.RemoveLocalVariables(minimumSaveIndex, LocalVariables);
        }

        public void ClearLocalVariables()
        {
            LocalVariables.Clear();
        }

        /// <summary>
        /// Empties the four tables declared here and then calls InitializeDotNetLookups; local
        /// variables are not touched and need ClearLocalVariables.
        /// </summary>
        public void Clear()
        {
            Delegates.Clear();
            Aliases.Clear();
            Interfaces.Clear();
            ExtensionMethods.Clear();

            InitializeDotNetLookups();
        }

        /// <summary>
        /// Copies every non-private alias registered under programUnit into the current type's
        /// list, pointing each copy at a name built from module, container and alias. Example:
        /// moduleName "m", containerName "" and aliasName "A" give the target "m.A"; with
        /// containerName "C" it is "m.C.A".
        /// </summary>
        public void AddGeneratedAlias(string programUnit, string moduleName, string containerName, string aliasName)
        {
            List<AliasSymbol> matches;

            if (Aliases.TryGetValue(programUnit, out matches))
            {
                string currentType = CurrentFile.Instance.FullTypeName;

                foreach (AliasSymbol match in matches)
                {
                    if (match.IsPrivate == false)
                    {
                        // A copy is taken so that SetTarget changes only the new entry and not the
                        // alias still stored under programUnit.
                        AliasSymbol alias = match.Copy;

                        string fullyQualifiedName = (moduleName.Length > 0 ? moduleName + "." : "") + (containerName.Length > 0 ? containerName + "." : "") + aliasName;

                        alias.SetTarget(fullyQualifiedName, programUnit);

                        if (Aliases.ContainsKey(currentType) == false)
                            Aliases.Add(currentType, new List<AliasSymbol>());

                        // Contains relies on AliasSymbol equality, so running this again for the
                        // same program unit adds a copy only when it does not compare equal to an
                        // entry already listed.
                        if (Aliases[currentType].Contains(alias) == false)
                            Aliases[currentType].Add(alias);
                    }
                }
            }
        }

        /// <summary>
        /// Classifies a type or variable text into three flags. Arrays and tuples set
        /// isDestTypeInCurrentFile and stop. A non-type word that IsStucturalVariable accepts, and
        /// whose last part names an iterable local variable, sets isCollection. Any other text
        /// ending in ']' sets isMap. All other input leaves the three flags false.
        /// </summary>
        public void GetTypeInfo(string dataType, out bool isDestTypeInCurrentFile, out bool isCollection, out bool isMap)
        {
            isCollection = false;
            isMap = false;

            isDestTypeInCurrentFile = CommonStatic.IsArray(dataType) || CommonStatic.IsTuple(dataType);

            if (isDestTypeInCurrentFile == true)
                return;

            if (InputValue.IsNonTypeDeclarationWord(dataType))
            {
                if (IsStucturalVariable(dataType))
                {
                    // GetLastPart with -1 takes the final segment of the text, and that segment is
                    // what gets looked up among local variables.
                    string variableName = InputValue.GetLastPart(dataType, -1);

                    if (IsIterableLocalVariable(variableName))
                    {
                        isCollection = true;

                        return;
                    }
                }
            }
            else if (StringUtilities.EndsWithChar(dataType, ']'))
            {
                isMap = true;
            }
        }

        /// <summary>
        /// Offers the line to each method of the current type in turn; each may rewrite the line,
        /// write to output or advance nextLineIndex, and later methods see the text already
        /// rewritten by earlier ones.
        /// </summary>
        public void ConvertMethodCalls(ref string line, StringBuilder output, string indentation, bool isStaticContext, List<string> lines, int lineIndex, ref int nextLineIndex, bool insideExpression, ConversionScope.Context context)
        {
            if (MethodsByType.Count == 0)
                return;

            if (MethodsByType.TryGetValue(CurrentFile.Instance.FullTypeName, out List<MethodSymbol> methods))
            {
                foreach (MethodSymbol method in methods)
                {
                    // Constructors are skipped here because ConvertConstructorCalls handles this(,
                    // base( and new expressions.
                    if (method.IsConstructor == false)
                        method.ConvertMethodCalls(ref line, output, indentation, isStaticContext, lines, lineIndex, ref nextLineIndex, insideExpression, context);
                }
            }
        }

        /// <summary>
        /// Same pass as ConvertMethodCalls, but for the methods of the type that encloses a nested
        /// type, with the outer type's name passed so each method can match calls against it.
        /// </summary>
        public void ConvertOuterTypeMethodCalls(ref string line, StringBuilder output, string indentation, bool isStaticContext, List<string> lines, int lineIndex, ref int nextLineIndex, bool insideExpression, ConversionScope.Context context)
        {
            if (MethodsByType.Count == 0)
                return;

            string currentType = CurrentFile.Instance.FullTypeName;

            // Both names must contain a dot. Example: FullTypeName "Ns.Outer.Inner" with TypeName
            // "Outer.Inner" gives outerType "Ns.Outer", while a top-level "Ns.Top" with TypeName
            // "Top" is skipped so the namespace is never taken as an outer type.
            if (currentType.IndexOf('.') > -1 && CurrentFile.Instance.TypeName.IndexOf('.') > -1)
            {
                int lastDotIndex = currentType.LastIndexOf('.');
                string outerType = currentType.Substring(0, lastDotIndex);

                if (MethodsByType.TryGetValue(outerType, out List<MethodSymbol> methods))
                {
                    foreach (MethodSymbol method in methods)
                    {
                        method.ConvertOuterTypeMethodCalls(ref line, output, outerType, indentation, isStaticContext, lines, lineIndex, ref nextLineIndex, insideExpression, context);
                    }
                }
            }
        }

        /// <summary>
        /// Runs three stages in order: this( chaining to a constructor of the current type, base(
        /// calls, and then every new expression on the line.
        /// </summary>
        public void ConvertConstructorCalls(ref string line, StringBuilder output, string indentation, List<string> lines, ref int nextLineIndex, bool insideExpression, ConversionScope.Context context)
        {
            int index;

            if (MethodsByType.Count > 0)
            {
                int thisIndex = StringSearch.IndexOfWord(line, Keywords.This + "(", 0, true);

                if (thisIndex > -1 && MethodsByType.TryGetValue(CurrentFile.Instance.FullTypeName, out List<MethodSymbol> typeMethods))
                {
                    foreach (MethodSymbol method in typeMethods)
                    {
                        // The first constructor that converts the chaining call ends the whole
                        // method, so the base and new stages are not run on that line.
                        if (method.IsConstructor && method.ConvertConstructorChaining(ref line, thisIndex, output, indentation, lines, ref nextLineIndex, insideExpression, context))
                            return;
                    }
                }
            }

            // Base-call candidates are the entries of MethodsByName named like the method being
            // converted; the first constructor among them that converts the call stops this stage,
            // and the new stage still runs.
            if (MethodsByName.Count > 0)
            {
                string methodName = CurrentFile.Instance.MethodName;

                if (methodName.Length > 0)
                {
                    int baseIndex = StringSearch.IndexOfWord(line, Keywords.Base + "(", 0, true);

                    if (baseIndex > -1 && MethodsByName.TryGetValue(methodName, out List<MethodSymbol> baseMethods))
                    {
                        foreach (MethodSymbol method in baseMethods)
                        {
                            if (method.IsConstructor && method.ConvertBaseCall(ref line, ref baseIndex, output, CurrentFile.Instance.MethodParameters, indentation, lines, ref nextLineIndex, insideExpression, context))
                                break;
                        }
                    }
                }
            }

            // Starts at -1 so the first search begins at position 0; each later search begins one
            // past the previous new, in the line as it stands after any earlier rewrite.
            index = -1;

            while ((index = StringSearch.IndexOfWord(line, Keywords.New, index + 1, true)) > -1)
            {
                if (App.Cancelled)
                    return;

                int typeIndex = index + Keywords.New.Length;
                // The name is read from just after the keyword. Example: in "x = new List<int>()"
                // typeName is "List<int>", and simpleName becomes "List" for comparison with
                // constructor names.
                string typeName = InputValue.GetQualifiedIdentifierAt(line, typeIndex);

                if (typeName.Length > 0)
                {
                    // Computed only once per new expression, and only when a candidate constructor
                    // is reached.
                    string simpleName = null;

                    foreach (string declaringType in MethodsByType.Keys)
                    {
                        bool? inScope = null;
                        bool converted = false;

                        foreach (MethodSymbol method in MethodsByType[declaringType])
                        {
                            if (method.IsConstructor)
                            {
                                // A private constructor matches only while its own declaring type
                                // is being converted.
                                if (method.IsPrivate == false || declaringType == CurrentFile.Instance.FullTypeName)
                                {
                                    if (simpleName == null)
                                        simpleName = CommonStatic.RemoveTypeArguments(typeName);

                                    if (simpleName == method.Name)
                                    {
                                        // The scope test depends only on typeName and
                                        // declaringType, so the nullable caches it for all
                                        // constructors of that type.
                                        if (inScope.HasValue == false)
                                            inScope = SymbolMatching.IsInScope(typeName, declaringType);

                                        if (inScope.Value && method.ConvertObjectCreation(ref line, simpleName, typeIndex, output, indentation, lines, ref nextLineIndex, insideExpression, context))
                                        {
                                            converted = true;

                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // After a conversion the remaining types are not tried for this new
                        // expression, and the scan moves to the next new.
                        if (converted)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Looks at every identifier that follows a dot outside quotes and offers it to the methods
        /// of that name declared in other types; methods of the current type are left to
        /// ConvertMethodCalls.
        /// </summary>
        public void ConvertQualifiedMethodCalls(ref string line, StringBuilder output, string indentation, List<string> lines, ref int nextLineIndex, bool insideExpression, ConversionScope.Context context)
        {
            if (MethodsByName.Count == 0)
                return;

            int dotIndex = -1;

            while ((dotIndex = StringSearch.IndexOfOutsideQuotes(line, '.', dotIndex + 1)) > -1)
            {
                if (App.Cancelled)
                    return;

                int nameIndex = dotIndex + 1;
                string name = InputValue.GetIdentifierAt(line, nameIndex);

                if (name.Length != 0 && MethodsByName.TryGetValue(name, out List<MethodSymbol> methods))
                {
                    foreach (MethodSymbol method in methods)
                    {
                        if (method.DeclaringType != CurrentFile.Instance.FullTypeName && method.ConvertQualifiedCall(ref line, ref nameIndex, output, indentation, lines, ref nextLineIndex, insideExpression, context))
                        {
                            // nameIndex is passed by ref to the conversion, and the dot search
                            // resumes from its value afterwards rather than from the old dot.
                            dotIndex = nameIndex;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the table filled by AddMethod to the rewriter, so only extension methods already
        /// gathered can be recognized.
        /// </summary>
        public void ConvertExtensionMethodCalls(ref string line, bool isStatement)
        {
            ExtensionMethodCalls.ConvertExtensionMethodCalls(ref line, isStatement, ExtensionMethods);
        }

        /// <summary>
        /// Parses the parameter list of a method or indexer declaration into counts and
        /// ParameterSymbol entries. Example: "void F(int a, int b = 2, params int[] c)" gives
        /// parameterCount 3, requiredParameterCount 1 and hasParamArray true. With no parameter
        /// text, both counts stay 0 and parameters stays null.
        /// </summary>
        public void GetParameterInfo(string declaration, bool isIndexer, out int parameterCount, out int requiredParameterCount, out bool hasParamArray, out List<ParameterSymbol> parameters)
        {
            parameterCount = 0;
            requiredParameterCount = 0;
            hasParamArray = false;
            parameters = null;

            string parameterText = "";

            if (isIndexer)
            {
                int thisIndex = StringUtilities.IndexOfIgnoringSpaces(declaration, "this[");

                if (thisIndex > -1)
                {
                    // The bracket contents are read starting just after the word this, where the
                    // '[' of the indexer sits.
                    int openIndex = thisIndex + "this".Length;

                    if (openIndex > -1)
                        parameterText = Brackets.GetContents(declaration, openIndex);
                }
            }
            else
            {
                int openIndex = declaration.IndexOf('(');

                if (openIndex > -1)
                    parameterText = Brackets.GetContents(declaration, openIndex);
            }

            if (parameterText.Length > 0)
            {
                // A varargs list is recorded as one required parameter named __arglist and is not
                // split further.
                if (parameterText == "__arglist")
                {
                    parameterCount = 1;
                    requiredParameterCount = 1;
                    parameters = new List<ParameterSymbol>();
                    parameters.Add(new ParameterSymbol("__arglist", "__arglist", "", "", "", false, false, new TypeReference(), false));

                    return;
                }

                string[] parameterDeclarations = StringSearch.Split(parameterText, ',', false);

                parameterCount = parameterDeclarations.Length;
                parameters = new List<ParameterSymbol>();

                for (int i = 0; i < parameterDeclarations.Length; i++)
                {
                    // A leading attribute such as [NotNull] is stripped before parsing, so it is
                    // never taken as part of the type.
                    if (StringSearch.StartsWithAt(parameterDeclarations[i], 0, '[', true))
                        Attributes.Remove(ref parameterDeclarations[i]);

                    ParseParameter(parameterDeclarations[i], out string modifier, out string name, out string dataType, out string arraySuffix,
                        out bool isParamArray, out string typeArguments, out bool hasDefault);

                    if (isParamArray)
                        hasParamArray = true;

                    string defaultValue = "";

                    if (hasDefault)
                    {
                        int equalsIndex = parameterDeclarations[i].IndexOf('=');

                        // The default is the trimmed text after the first '=', so "int b = 2"
                        // gives "2".
                        defaultValue = parameterDeclarations[i].Substring(equalsIndex + 1).Trim();
                    }

                    // Only parameters with neither params nor a default count as required.
                    if (isParamArray == false && hasDefault == false)
                        requiredParameterCount++;

                    bool isRef = false;
                    bool isOut = false;

                    if (modifier == Keywords.Ref)
                        isRef = true;
                    else if (modifier == Keywords.Out)
                        isOut = true;

                    TypeReference typeReference = new TypeReference(dataType, typeArguments);

                    parameters.Add(new ParameterSymbol(name, dataType, arraySuffix, typeArguments, defaultValue, isRef, isOut, typeReference, isParamArray));
                }
            }
        }

        /// <summary>
        /// Records a delegate declared in the current type. The text after the delegate keyword,
        /// with its type parameter list removed, is converted to a Python signature and renamed to
        /// invoke. Parameter text and names are then read from that converted signature, while the
        /// counts come from the original declaration through GetParameterInfo.
        /// </summary>
        public void AddDelegate(string declaration, string name, List<string> lines, int lineIndex)
        {
            int delegateIndex = StringSearch.IndexOfWord(declaration, "delegate", 0, true);
            string afterKeyword = declaration.Substring(delegateIndex + "delegate".Length).Trim();
            string signature;
            string typeParameters = Declarations.GetTypeParameters(declaration);

            // Example: "public delegate int Op<in T>(T a, T b);" has typeParameters "<in T>", so
            // the signature becomes "int Op(T a, T b);".
            if (typeParameters.Length > 0)
                signature = afterKeyword.Replace(typeParameters, "");
            else
                signature = afterKeyword;

            string plainTypeParameters;

            if (typeParameters.Length > 0)
            {
                // The in and out variance markers are stripped in four spacing forms each, so "<in
                // T, out R>" becomes "<T, R>" and ",in T" is written as ", T".
                plainTypeParameters = typeParameters;
                plainTypeParameters = plainTypeParameters.Replace("<in ", "<");
                plainTypeParameters = plainTypeParameters.Replace("< in ", "<");
                plainTypeParameters = plainTypeParameters.Replace(", in ", ", ");
                plainTypeParameters = plainTypeParameters.Replace(",in ", ", ");
                plainTypeParameters = plainTypeParameters.Replace("<out ", "<");
                plainTypeParameters = plainTypeParameters.Replace("< out ", "<");
                plainTypeParameters = plainTypeParameters.Replace(", out ", ", ");
                plainTypeParameters = plainTypeParameters.Replace(",out ", ", ");
            }
            else
                plainTypeParameters = "";

            // Decided on the C# text before conversion; any whole word void in the signature marks
            // the delegate as returning nothing.
            bool returnsValue = StringSearch.IndexOfWord(signature, "void", 0, true) == -1;

            SignatureConverter.Convert(ref signature, name, "", false, false, false, false, out SignatureResult _, null, lines, lineIndex, false,
                out bool _, out bool _, out TypeHintSet _, false, null);

            // Whole-word replacement, so the delegate name becomes invoke without touching
            // identifiers that only contain the name.
            signature = StringSearch.ReplaceWord(signature, name, "invoke", false, true);

            int typeParameterCount = typeParameters.Length > 0 ? Generics.CountTypeParameters(typeParameters) : 0;
            string parameterNames = "";
            int openIndex = signature.IndexOf('(');
            string parameterText = Brackets.GetContents(signature, openIndex);

            if (parameterText.Length > 0)
            {
                string[] parameterDeclarations = StringSearch.Split(parameterText, ',', false);

                // Builds a comma-separated list of parameter names in declaration order.
                for (int i = 0; i < parameterDeclarations.Length; i++)
                {
                    if (i > 0)
                        parameterNames += ", ";

                    int equalsIndex = parameterDeclarations[i].IndexOf('=');

                    // A default value is cut off first, so only the text before '=' is searched
                    // for the trailing name.
                    if (equalsIndex > -1)
                        parameterNames += InputValue.GetLastPart(parameterDeclarations[i].Substring(0, equalsIndex).Trim(), -1);
                    else
                        parameterNames += InputValue.GetLastPart(parameterDeclarations[i].Trim(), -1);
                }
            }

            string currentType = CurrentFile.Instance.FullTypeName;
            string fullName;

            // Delegates declared inside a type are qualified with that type's full name, for
            // example "Ns.Host.Op"; the table key stays the plain name.
            if (currentType.Length > 0)
                fullName = currentType + "." + name;
            else
                fullName = name;

            GetParameterInfo(declaration, false, out int parameterCount, out int requiredParameterCount, out bool _, out List<ParameterSymbol> parameters);

            DelegateSymbol delegateSymbol = new DelegateSymbol(fullName, typeParameterCount, returnsValue, plainTypeParameters, "(" + parameterText + ")",
                "(" + parameterNames + ")", signature.TrimEnd(';'), parameterCount, requiredParameterCount, parameters);

            if (Delegates.ContainsKey(name) == false)
                Delegates.Add(name, new List<DelegateSymbol>());

            Delegates[name].Add(delegateSymbol);
        }

        /// <summary>
        /// Records an alias whose target is a delegate. The target is resolved first among
        /// delegates gathered from source, by base name and type-argument count, and then among
        /// library delegates. If neither matches, nothing is recorded.
        /// </summary>
        public void AddAlias(string name, string target, string containingType, bool isStatic, bool isGlobal, bool isGenerated)
        {
            // Example: target "Func<int, bool>" splits into baseName "Func" and typeArguments
            // "<int, bool>", and that argument text sets the type-parameter count used for both
            // lookups.
            CommonStatic.SplitGenericName(target, out string baseName, out string typeArguments);

            int typeParameterCount = typeArguments.Length > 0 ? Generics.CountTypeParameters(typeArguments) : 0;
            CallSignature signature;
            string parameters, parameterNames, delegateSignature;
            bool returnsValue;
            DelegateSymbol delegateSymbol = GetDelegate(baseName, typeParameterCount);

            if (delegateSymbol != null)
            {
                parameters = delegateSymbol.Parameters;
                parameterNames = delegateSymbol.ParameterNames;
                delegateSignature = delegateSymbol.Signature;
                returnsValue = delegateSymbol.ReturnsValue;
                signature = new CallSignature(delegateSymbol.ReturnsValue, false, false, delegateSymbol.ParameterCount > 0, delegateSymbol.ParameterCount,
                    delegateSymbol.RequiredParameterCount, false, isStatic, false);
            }
            else
            {
                DelegateSymbol libraryDelegate = DotNetDelegates.Instance.LookupDelegate(baseName, typeParameterCount);

                if (libraryDelegate != null)
                {
                    parameters = libraryDelegate.Parameters;
                    parameterNames = libraryDelegate.ParameterNames;
                    delegateSignature = libraryDelegate.Signature;
                    returnsValue = libraryDelegate.ReturnsValue;
                    signature = new CallSignature(libraryDelegate.ReturnsValue, false, false, libraryDelegate.ParameterCount > 0, libraryDelegate.ParameterCount,
                        libraryDelegate.RequiredParameterCount, false, isStatic, false);
                }
                else
                    return;
            }

            AliasSymbol alias = new AliasSymbol(name, target, containingType, isStatic, isGlobal, isGenerated, parameters, parameterNames, delegateSignature, returnsValue, signature);
            string currentType = CurrentFile.Instance.FullTypeName;

            // Added under the current type without the duplicate check that AddGeneratedAlias
            // performs.
            if (Aliases.ContainsKey(currentType) == false)
                Aliases.Add(currentType, new List<AliasSymbol>());

            Aliases[currentType].Add(alias);
        }

        /// <summary>
        /// Registers an interface in three places: the Interfaces table used by IsInterface, the
        /// type table through AddType, and TypeRegistry under the current namespace.
        /// </summary>
        public void AddInterface(string name, string fullName, bool isGeneric, List<string> typeParameters)
        {
            // A non-generic interface is recorded with 0 type parameters whatever the list holds.
            InterfaceSymbol interfaceSymbol = new InterfaceSymbol(fullName, isGeneric ? typeParameters.Count : 0);

            if (Interfaces.ContainsKey(name) == false)
                Interfaces.Add(name, new List<InterfaceSymbol>());

            Interfaces[name].Add(interfaceSymbol);

            TypeSymbol typeSymbol = new TypeSymbol(name, fullName, DeclarationKind.InterfaceType, typeParameters);

            AddType(name, typeSymbol);
            TypeRegistry.RegisterType(CurrentFile.Instance.Namespace, name, "");
        }

        /// <summary>
        /// Adds a local variable and returns it, or returns null for an empty name. The stored name
        /// comes from Options.Renaming, which receives both the C# name and the Python local name.
        /// </summary>
        public VariableSymbol AddLocalVariable(string name, string typeArguments, string arraySuffix, bool isParameter, string dataType, bool isConstant, int scopeLevel, bool isImported)
        {
            if (name.Length == 0)
                return null;

            string pythonName = PythonNames.LocalName(name, isConstant);
            PythonNameStyle style = PythonNameStyle.None;
            string convertedName = Options.Renaming.GetLocalName(name, pythonName, style != PythonNameStyle.None);

            if (style != PythonNameStyle.None)
                ReportNameChange(name, style);

            VariableSymbol variable = new VariableSymbol(name, false, "", "", false, dataType, typeArguments, arraySuffix, false, isParameter, false,
                isConstant, scopeLevel, isImported, convertedName, style);

            // An earlier entry with the same name is removed first, so a redeclaration replaces
            // the old entry and its scope level instead of adding a second one.
            if (IsLocalVariable(name))
                Calculations.RemoveVariable(name, LocalVariables);

            LocalVariables.Add(variable);

            return variable;
        }

        /// <summary>
        /// Adds a field of the current type. Every field goes into FieldsByType, but private and
        /// protected fields are kept out of FieldsByName, so ConvertQualifiedFieldAccess never
        /// matches them from other types. Returns null for an empty name.
        /// </summary>
        public VariableSymbol AddField(string name, string owner, string accessibility, string typeArguments, bool isStatic, string arraySuffix, bool isProtected, string dataType, bool isConstant, bool isImported)
        {
            if (name.Length == 0)
                return null;

            // Only the exact private keyword counts as private; any other accessibility text,
            // including an empty one, is treated as non-private.
            bool isPrivate = accessibility == Keywords.Private;
            string pythonName = PythonNames.FieldName(name, isConstant, isPrivate);
            PythonNameStyle style = PythonNameStyle.None;
            string convertedName = Options.Renaming.GetFieldName(name, pythonName, isPrivate, style != PythonNameStyle.None);

            VariableSymbol field = new VariableSymbol(name, true, owner, CurrentFile.Instance.FullTypeName, isPrivate, dataType, typeArguments, arraySuffix,
                isStatic, false, isProtected, isConstant, 0, isImported, convertedName, style);

            string currentType = CurrentFile.Instance.FullTypeName;

            if (FieldsByType.ContainsKey(currentType) == false)
                FieldsByType.Add(currentType, new List<VariableSymbol>());

            FieldsByType[currentType].Add(field);

            if (isPrivate == false && isProtected == false)
            {
                if (FieldsByName.TryGetValue(name, out List<VariableSymbol> fields))
                    fields.Add(field);
                else
                    FieldsByName.Add(name, new List<VariableSymbol>() { field });
            }

            return field;
        }

        /// <summary>
        /// Records an enum member three ways: as a field of the enum's TypeSymbol when found, under
        /// the enum's name in FieldsByType, and always in FieldsByName. It is marked static and
        /// constant.
        /// </summary>
        public void AddEnumMember(string name, string owner, string enumName)
        {
            if (name.Length == 0)
                return;

            PythonNames.EnumMemberName(name, out string convertedName);

            TypeSymbol enumType = FindType(enumName, 0);

            if (enumType != null)
                enumType.AddField(name, false, CodeOrigin.UserCode, false);

            VariableSymbol member = new VariableSymbol(name, true, owner, enumName, false, enumName, "", "", true, false, false, true, 0, false,
                convertedName, PythonNameStyle.None);

            if (FieldsByType.ContainsKey(enumName) == false)
                FieldsByType.Add(enumName, new List<VariableSymbol>());

            FieldsByType[enumName].Add(member);

            if (FieldsByName.TryGetValue(name, out List<VariableSymbol> fields))
                fields.Add(member);
            else
                FieldsByName.Add(name, new List<VariableSymbol>() { member });
        }

        /// <summary>
        /// Turns one member declaration into a MethodSymbol. The code classifies it as constructor,
        /// operator, function or property, reads its return type, accessors and parameters, chooses
        /// the Python name, and files it by type and by name; a static method whose first parameter
        /// uses this also gets an extension entry. Declarations without a name are reported and
        /// skipped.
        /// </summary>
        public void AddMethod(string declaration, List<string> lines, int lineIndex, string className, bool isInterfaceMember, bool isExternal)
        {
            string name = Declarations.GetMemberName(declaration, out bool _, out string explicitInterface);

            if (name.Length == 0)
            {
                Declarations.ReportUnnamedDeclaration(declaration);

                return;
            }

            bool isIndexer = Declarations.IsIndexer(declaration);
            string typeName;

            // Interface members use the interface name passed in; other members use the class
            // being converted.
            if (isInterfaceMember)
                typeName = className;
            else
                typeName = CurrentFile.Instance.GetClassName();

            // Interface members and explicit interface implementations are never private, whatever
            // modifiers appear.
            bool isPrivate = isInterfaceMember == false && explicitInterface.Length == 0 && Declarations.IsPrivate(declaration);
            // protected counts only without internal, so a protected internal member is treated as
            // not protected and goes into MethodsByName.
            bool isProtected = isPrivate == false && isInterfaceMember == false && StringSearch.IndexOfWord(declaration, Keywords.Protected, 0, true) > -1
                && StringSearch.IndexOfWord(declaration, Keywords.Internal, 0, true) == -1;
            bool isStatic = Declarations.IsStatic(declaration);
            bool isConstructor = false;

            // A member named like its type is a constructor. With no type name, a declaration such
            // as "public Foo(int x)" or "static Foo()" is recognized by its leading text.
            if (CurrentFile.Instance.TypeCount > 0 && name == typeName)
                isConstructor = true;
            else if (typeName.Length == 0)
            {
                string accessModifier = Declarations.GetAccessModifier(declaration);

                if (StringSearch.StartsWithAt(declaration, 0, accessModifier + " " + name + "(", true, true, true)
                    || StringSearch.StartsWithAt(declaration, 0, Keywords.Static + " " + name + "(", true, true, true))
                    isConstructor = true;
            }

            // Static constructors are not recorded at all.
            if (isConstructor & isStatic)
                return;

            bool isFunction = false;
            bool isProperty = false;
            bool isOperator = false;

            // Only non-constructors without the word void are classified. An operator keyword
            // wins; otherwise a parameter list makes a function and its absence makes a property.
            // Void methods leave all three flags false and get an empty data type.
            if (isConstructor == false && StringSearch.IndexOfWord(declaration, Keywords.Void, 0, true) == -1)
            {
                if (StringSearch.IndexOfWord(declaration, Keywords.Operator, 0, true) > -1)
                    isOperator = true;
                else if (Declarations.IndexOfParameterList(declaration) > -1)
                {
                    isFunction = true;
                    isProperty = false;
                }
                else
                {
                    isFunction = false;
                    isProperty = true;
                }
            }

            string dataType, typeArguments, arraySuffix;

            if (isFunction | isProperty | isOperator)
                CommonStatic.SplitDataType(Declarations.GetReturnTypeText(declaration), out dataType, out typeArguments, out arraySuffix);
            else
            {
                dataType = "";
                arraySuffix = "";
                typeArguments = "";
            }

            bool hasGetter = false;
            bool hasSetter = false;

            if (isProperty)
            {
                // Accessors come from an inline brace block when the declaration has one;
                // otherwise the following lines are scanned from lineIndex.
                int braceIndex = declaration.IndexOf('{');

                if (braceIndex > -1)
                {
                    int closeIndex = Brackets.FindClosingBrace(declaration, braceIndex);

                    Declarations.GetAccessors(declaration.Substring(braceIndex, 1 + closeIndex - braceIndex), out hasGetter, out hasSetter);
                }
                else
                    Declarations.FindAccessors(lines, lineIndex, out hasGetter, out hasSetter, out int _, out int _);
            }

            int parameterCount = 0;
            int requiredParameterCount = 0;
            bool hasParamArray = false;
            List<ParameterSymbol> parameters = null;

            // Parameters are parsed for everything except properties, with indexers still parsed
            // from their brackets; ordinary properties keep counts of 0 and a null list.
            if (declaration.Length > 0 && (isProperty == false | isIndexer))
                GetParameterInfo(declaration, isIndexer, out parameterCount, out requiredParameterCount, out hasParamArray, out parameters);

            // The three flags exclude each other in this order, private members get none of them,
            // and abstract also requires a non-static member.
            bool isOverride = isPrivate == false && StringSearch.IndexOfWord(declaration, Keywords.Override, 0, true) > -1;
            bool isVirtual = isPrivate == false && isOverride == false && StringSearch.IndexOfWord(declaration, Keywords.Virtual, 0, true) > -1;
            bool isAbstract = isPrivate == false && isStatic == false && isOverride == false && isVirtual == false
                && StringSearch.IndexOfWord(declaration, Keywords.Abstract, 0, true) > -1;
            PythonNameStyle style = PythonNameStyle.None;
            string convertedName = "";

            // Properties and constructors pass an empty Python name to the renamer, while other
            // members pass PythonNames.MethodName.
            if (isProperty | isConstructor)
                convertedName = Options.Renaming.GetMethodName(name, "", isPrivate, style != PythonNameStyle.None);
            else
            {
                bool isDispose = false;

                if (isPrivate == false && name == "Dispose")
                {
                    // Dispose becomes "dispose" without going through the renamer, but only on a
                    // non-private member of a type whose base list contains IDisposable, written
                    // short or fully qualified.
                    if (CurrentFile.Instance.BaseTypes.Contains("IDisposable") || CurrentFile.Instance.BaseTypes.Contains("System.IDisposable"))
                    {
                        isDispose = true;
                        convertedName = "dispose";
                    }
                }

                if (isDispose == false)
                {
                    string pythonName = PythonNames.MethodName(name, isPrivate);

                    convertedName = Options.Renaming.GetMethodName(name, pythonName, isPrivate, style != PythonNameStyle.None);
                }
            }

            string fullTypeName = CurrentFile.Instance.FullTypeName;

            // Marks the current type as having an instance constructor, so later lookups through
            // FindType see it.
            if (isConstructor && isStatic == false)
            {
                TypeSymbol currentType = FindType(fullTypeName);

                if (currentType != null)
                    currentType.MarkHasConstructor();
            }

            string declaringType;

            if (typeName.Length > 0)
                declaringType = CurrentFile.Instance.FullTypeName;
            else
                declaringType = "";

            MethodSymbol method = new MethodSymbol(name, typeName, declaringType, dataType, typeArguments, arraySuffix, isIndexer, isPrivate, isProtected,
                isProperty, isFunction, isConstructor, isStatic, hasGetter, hasSetter, parameterCount, requiredParameterCount, parameters, hasParamArray,
                convertedName, style, isVirtual, isAbstract, false, false, isExternal);

            // Runs before this method is added to MethodsByType below, so overload naming sees
            // only the methods gathered so far.
            OverloadNames.Assign(method, MethodsByType);

            // Example: "public static int Count(this string s, char c)" yields an extension entry
            // on string with the single parameter c, both counts reduced by one, and the
            // constructor and static flags off.
            if (isStatic && StringSearch.IndexOfWord(declaration, "(" + Keywords.This + " ", 0, true) > -1)
            {
                List<ParameterSymbol> extensionParameters = new List<ParameterSymbol>();

                extensionParameters.AddRange(parameters);
                extensionParameters.RemoveAt(0);

                MethodSymbol extensionMethod = new MethodSymbol(name, parameters[0].TypeName, CurrentFile.Instance.FullTypeName, dataType, typeArguments,
                    arraySuffix, isIndexer, isPrivate, isProtected, isProperty, isFunction, false, false, hasGetter, hasSetter, parameterCount - 1,
                    requiredParameterCount - 1, extensionParameters, false, convertedName, style, false, false, false, false, isExternal);

                extensionMethod.SetExtendedType(parameters[0].TypeName, parameters[0].ArraySuffix, parameters[0].TypeArguments);

                if (ExtensionMethods.TryGetValue(name, out List<MethodSymbol> extensions))
                    extensions.Add(extensionMethod);
                else
                    ExtensionMethods.Add(name, new List<MethodSymbol>() { extensionMethod });
            }

            // Filed under the current full type name, while MethodsByName leaves out private and
            // hidden members, so lookups by name from other types skip them.
            if (MethodsByType.ContainsKey(fullTypeName) == false)
                MethodsByType.Add(fullTypeName, new List<MethodSymbol>());

            MethodsByType[fullTypeName].Add(method);

            if (isPrivate == false && method.IsHidden == false)
            {
                if (MethodsByName.TryGetValue(name, out List<MethodSymbol> namedMethods))
                    namedMethods.Add(method);
                else
                    MethodsByName.Add(name, new List<MethodSymbol>() { method });
            }
        }

        /// <summary>
        /// Renames accesses to the fields of a type nested in the current one. Nothing runs when
        /// the field naming style is None, and each field converts without output, lines or
        /// context, using a throwaway nextLineIndex.
        /// </summary>
        public void ConvertNestedTypeFieldAccess(ref string line, string nestedTypeName)
        {
            if (FieldsByType.Count == 0)
                return;

            if (PythonNames.FieldStyle == NamingStyle.None)
                return;

            string typeName;
            string currentType = CurrentFile.Instance.FullTypeName;

            if (currentType.Length == 0)
                typeName = nestedTypeName;
            else
                typeName = currentType + "." + nestedTypeName;

            if (FieldsByType.TryGetValue(typeName, out List<VariableSymbol> fields))
            {
                foreach (VariableSymbol field in fields)
                {
                    int nextLineIndex = -1;

                    field.ConvertFieldAccess(ref line, false, "", null, null, -1, ref nextLineIndex, false, null);
                }
            }
        }

        /// <summary>
        /// Offers the line to every field of the current type; each field may rewrite its accesses.
        /// </summary>
        public void ConvertFieldAccess(ref string line, bool isAssignment, string indentation, StringBuilder output, List<string> lines, int lineIndex, ref int nextLineIndex, bool insideExpression, ConversionScope.Context context)
        {
            if (FieldsByType.Count == 0)
                return;

            if (FieldsByType.TryGetValue(CurrentFile.Instance.FullTypeName, out List<VariableSymbol> fields))
            {
                foreach (VariableSymbol field in fields)
                {
                    field.ConvertFieldAccess(ref line, isAssignment, indentation, output, lines, lineIndex, ref nextLineIndex, insideExpression, context);
                }
            }
        }

        /// <summary>
        /// For the first field of the current type whose name starts at insertIndex, "this." is
        /// inserted so the field's conversion sees a qualified access. If "this." is still at
        /// insertIndex afterwards it is removed and the method returns; otherwise the converted
        /// text is kept and the loop stops.
        /// </summary>
        public void ConvertThisFieldAccess(ref string line, int insertIndex, string indentation, bool isAssignment, StringBuilder output, List<string> lines, int lineIndex, ref int nextLineIndex, bool insideExpression, ConversionScope.Context context)
        {
            if (FieldsByType.Count == 0)
                return;

            if (FieldsByType.TryGetValue(CurrentFile.Instance.FullTypeName, out List<VariableSymbol> fields))
            {
                foreach (VariableSymbol field in fields)
                {
                    if (InputValue.GetIdentifierAt(line, insertIndex) == field.Name)
                    {
                        line = line.Insert(insertIndex, "this.");

                        field.ConvertFieldAccess(ref line, isAssignment, indentation, output, lines, lineIndex, ref nextLineIndex, insideExpression, context);

                        // The bounds check also covers a conversion that shortened the line below
                        // insertIndex.
                        if (insertIndex >= line.Length || StringSearch.StartsWithAt(line, insertIndex, "this.", false, true, true) == false)
                            break;

                        line = line.Remove(insertIndex, "this.".Length);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same pass as ConvertFieldAccess for the fields of the type enclosing a nested type; the
        /// outer type is found with the same dotted-name rule as ConvertOuterTypeMethodCalls.
        /// </summary>
        public void ConvertOuterTypeFieldAccess(ref string line, bool isAssignment, string indentation, StringBuilder output, List<string> lines, int lineIndex, ref int nextLineIndex, bool insideExpression, ConversionScope.Context context)
        {
            if (FieldsByType.Count == 0)
                return;

            string currentType = CurrentFile.Instance.FullTypeName;

            if (currentType.IndexOf('.') > -1 && CurrentFile.Instance.TypeName.IndexOf('.') > -1)
            {
                int lastDotIndex = currentType.LastIndexOf('.');
                string outerType = currentType.Substring(0, lastDotIndex);

                if (FieldsByType.TryGetValue(outerType, out List<VariableSymbol> fields))
                {
                    foreach (VariableSymbol field in fields)
                    {
                        field.ConvertOuterTypeFieldAccess(ref line, isAssignment, outerType, indentation, output, lines, lineIndex, ref nextLineIndex, insideExpression, context);
                    }
                }
            }
        }

        /// <summary>
        /// Every local variable gets the line in list order, whatever its scope level.
        /// </summary>
        public void ConvertLocalVariableAccess(ref string line, bool isAssignment, string indentation, StringBuilder output, List<string> lines, int lineIndex, ref int nextLineIndex, bool insideExpression, ConversionScope.Context context)
        {
            foreach (VariableSymbol variable in LocalVariables)
            {
                variable.ConvertLocalVariableAccess(ref line, isAssignment, indentation, output, lines, lineIndex, ref nextLineIndex, insideExpression, context);
            }
        }

        /// <summary>
        /// Offers each identifier after a dot outside quotes to the public fields of other types
        /// with that name, resuming the scan from the index the successful conversion returns.
        /// </summary>
        public void ConvertQualifiedFieldAccess(ref string line, bool isAssignment, string indentation, StringBuilder output, List<string> lines, ref int nextLineIndex, bool insideExpression, ConversionScope.Context context)
        {
            if (FieldsByName.Count == 0)
                return;

            int dotIndex = -1;

            while ((dotIndex = StringSearch.IndexOfOutsideQuotes(line, '.', dotIndex + 1)) > -1)
            {
                if (App.Cancelled)
                    return;

                int nameIndex = dotIndex + 1;
                string name = InputValue.GetIdentifierAt(line, nameIndex);

                if (name.Length != 0)
                {
                    // In an assignment, a member spelled like Keywords.Value is never converted.
                    if (isAssignment == false || name != Keywords.Value)
                    {
                        if (FieldsByName.TryGetValue(name, out List<VariableSymbol> fields))
                        {
                            foreach (VariableSymbol field in fields)
                            {
                                if (field.DeclaringType != CurrentFile.Instance.FullTypeName && field.ConvertQualifiedAccess(ref line, ref nameIndex, indentation, output, lines, ref nextLineIndex, insideExpression, context))
                                {
                                    dotIndex = nameIndex;

                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matching by name and type-parameter count is done in Declarations.ContainsInterface
        /// against the Interfaces table.
        /// </summary>
        public bool IsInterface(string name, int typeParameterCount)
        {
            return Declarations.ContainsInterface(name, typeParameterCount, Interfaces);
        }

        /// <summary>
        /// Returns null with hasConstraints false when no generic type with that name and count is
        /// known.
        /// </summary>
        public List<GenericConstraint> GetGenericConstraints(string name, int typeParameterCount, out bool hasConstraints)
        {
            TypeSymbol typeSymbol = FindGenericType(name, typeParameterCount);

            if (typeSymbol != null)
                return typeSymbol.GetConstraints(out hasConstraints);

            hasConstraints = false;

            return null;
        }

        /// <summary>
        /// Adds a reflected method under the current type. A hidden return type makes it invisible;
        /// parameters are copied and reset, so the stored method does not share ParameterSymbol
        /// objects with the reflected member. The declaring type is then set to the one reflection
        /// reports.
        /// </summary>
        public void AddAssemblyMethod(ReflectedMember member, string typeName, bool isVisible)
        {
            string dataType, typeArguments, arraySuffix;
            List<ParameterSymbol> parameters;
            MethodSymbol method;
            string currentType;

            if (member.ReturnsValue)
            {
                member.GetDataType(out dataType, out typeArguments, out arraySuffix, out bool isHidden);

                if (isHidden)
                    isVisible = false;
            }
            else
            {
                dataType = "";
                typeArguments = "";
                arraySuffix = "";
            }

            if (member.Parameters == null)
                parameters = null;
            else
            {
                parameters = new List<ParameterSymbol>();

                foreach (ParameterSymbol parameter in member.Parameters)
                {
                    ParameterSymbol copy = parameter.Copy;

                    parameters.Add(copy);
                    copy.Reset();
                }
            }

            method = new MethodSymbol(member.Name, typeName, CurrentFile.Instance.FullTypeName, dataType, typeArguments, arraySuffix, false, false,
                member.IsProtected, false, member.ReturnsValue, false, member.IsStatic, false, false, member.ParameterCount, member.RequiredParameterCount,
                parameters, false, "", PythonNameStyle.None, false, false, true, isVisible, member.Origin.IsExternal);

            method.SetDeclaringType(member.DeclaringType);

            currentType = CurrentFile.Instance.FullTypeName;

            if (MethodsByType.ContainsKey(currentType) == false)
                MethodsByType.Add(currentType, new List<MethodSymbol>());

            MethodsByType[currentType].Add(method);

            // Hidden methods stay in MethodsByType but are kept out of MethodsByName.
            if (method.IsHidden == false)
            {
                if (MethodsByName.TryGetValue(member.Name, out List<MethodSymbol> methods))
                    methods.Add(method);
                else
                    MethodsByName.Add(member.Name, new List<MethodSymbol>() { method });
            }

            // Static members are also added to the current TypeSymbol; the nullable flag is set
            // only when the method returns a value.
            if (member.IsStatic)
            {
                TypeSymbol typeSymbol = CurrentType;

                if (typeSymbol != null)
                    typeSymbol.AddMethod(member.Name, member.ReturnsValue, member.ParameterCount, member.RequiredParameterCount,
                        member.ReturnsValue && member.ReturnInfo.IsNullable, CodeOrigin.CustomAssemblyCode, false, member.Origin.IsExternal);
            }
        }

        /// <summary>
        /// Adds a reflected property as a MethodSymbol with no parameters, taking its getter and
        /// setter flags from the member, and files it like AddAssemblyMethod.
        /// </summary>
        public void AddAssemblyProperty(ReflectedMember member, string typeName, bool isVisible)
        {
            member.GetDataType(out string dataType, out string typeArguments, out string arraySuffix, out bool isHidden);

            if (isHidden)
                isVisible = false;

            MethodSymbol property = new MethodSymbol(member.Name, typeName, CurrentFile.Instance.FullTypeName, dataType, typeArguments, arraySuffix, false,
                false, member.IsProtected, true, false, false, member.IsStatic, member.HasGetter, member.HasSetter, 0, 0, null, false, "",
                PythonNameStyle.None, false, false, true, isVisible, false);

            property.SetDeclaringType(member.DeclaringType);

            string currentType = CurrentFile.Instance.FullTypeName;

            if (MethodsByType.ContainsKey(currentType) == false)
                MethodsByType.Add(currentType, new List<MethodSymbol>());

            MethodsByType[currentType].Add(property);

            if (property.IsHidden == false)
            {
                if (MethodsByName.TryGetValue(property.Name, out List<MethodSymbol> methods))
                    methods.Add(property);
                else
                    MethodsByName.Add(property.Name, new List<MethodSymbol>() { property });
            }

            if (member.IsStatic)
            {
                TypeSymbol typeSymbol = CurrentType;

                if (typeSymbol != null)
                    typeSymbol.AddProperty(member.Name, member.ReturnInfo.IsNullable, CodeOrigin.CustomAssemblyCode, false);
            }
        }

        /// <summary>
        /// Adds a reflected field through AddField with protected or public access, so it is never
        /// private and enters FieldsByName unless protected.
        /// </summary>
        public void AddAssemblyField(ReflectedMember member, string typeName, bool isVisible)
        {
            member.GetDataType(out string dataType, out string typeArguments, out string arraySuffix, out bool isHidden);

            if (isHidden)
                isVisible = false;

            // Reflected fields are added through AddField and then added here to both tables
            // only where they are not listed yet, so each field appears once in each list.
            VariableSymbol field = AddField(member.Name, typeName, member.IsProtected ? "protected" : "public", typeArguments, member.IsStatic,
                arraySuffix, member.IsProtected, dataType, false, isVisible);

            // AddField recorded the current type as the declaring type; this replaces it with the
            // owner that reflection reports, which the DeclaringType comparison in
            // ConvertQualifiedFieldAccess then uses.
            field.SetDeclaringType(member.DeclaringType);

            string currentType = CurrentFile.Instance.FullTypeName;

            if (FieldsByType.TryGetValue(currentType, out List<VariableSymbol> typeFields))
            {
                if (!typeFields.Contains(field))
                    typeFields.Add(field);
            }
            else
                FieldsByType.Add(currentType, new List<VariableSymbol>() { field });

            if (field.IsHidden == false)
            {
                if (FieldsByName.TryGetValue(member.Name, out List<VariableSymbol> namedFields))
                {
                    if (!namedFields.Contains(field))
                        namedFields.Add(field);
                }
                else
                    FieldsByName.Add(member.Name, new List<VariableSymbol>() { field });
            }

            if (member.IsStatic)
            {
                TypeSymbol typeSymbol = CurrentType;

                if (typeSymbol != null)
                    typeSymbol.AddField(member.Name, member.ReturnInfo.IsNullable, CodeOrigin.CustomAssemblyCode, false);
            }
        }

        /// <summary>
        /// Records an alias declaration only when its target names a library delegate; delegates
        /// gathered from source are not consulted here, unlike AddAlias.
        /// </summary>
        public void AddAliasDeclaration(AliasDeclaration declaration)
        {
            CallSignature signature;
            string parameters, parameterNames, delegateSignature;
            bool returnsValue;
            int typeParameterCount = declaration.TypeArguments.Length > 0 ? Generics.CountTypeParameters(declaration.TypeArguments) : 0;
            DelegateSymbol libraryDelegate = DotNetDelegates.Instance.LookupDelegate(declaration.Target, typeParameterCount);

            if (libraryDelegate != null)
            {
                parameters = libraryDelegate.Parameters;
                parameterNames = libraryDelegate.ParameterNames;
                delegateSignature = libraryDelegate.Signature;
                returnsValue = libraryDelegate.ReturnsValue;
                signature = new CallSignature(libraryDelegate.ReturnsValue, false, false, libraryDelegate.ParameterCount > 0, libraryDelegate.ParameterCount,
                    libraryDelegate.RequiredParameterCount, false, false, false);
            }
            else
                return;

            string currentType = CurrentFile.Instance.FullTypeName;
            // The stored target joins the target and its type arguments, for example "Func" and
            // "<int>" give "Func<int>".
            AliasSymbol alias = new AliasSymbol(declaration.Name, declaration.Target + declaration.TypeArguments, currentType, false, false, false,
                parameters, parameterNames, delegateSignature, returnsValue, signature);

            alias.SetLine(declaration.Line);

            if (Aliases.ContainsKey(currentType) == false)
                Aliases.Add(currentType, new List<AliasSymbol>());

            Aliases[currentType].Add(alias);
        }

        /// <summary>
        /// Returns the list stored in FieldsByType itself, so changes to it change the table, or
        /// null when the current type has no fields.
        /// </summary>
        public List<VariableSymbol> CurrentTypeFields
        {
            get
            {
                if (FieldsByType.Count > 0)
                {
                    string currentType = CurrentFile.Instance.FullTypeName;

                    if (FieldsByType.ContainsKey(currentType))
                        return FieldsByType[currentType];
                }

                return null;
            }
        }

        /// <summary>
        /// True when name is a function returning typeName, with type arguments ignored on both
        /// sides. Example: typeName "List&lt;int&gt;" matches a return type "List&lt;string&gt;",
        /// since both reduce to "List". Public methods by name are checked first, then the current
        /// type's own methods, which also include private ones.
        /// </summary>
        public bool HasFunctionReturning(string name, string typeName)
        {
            if (InputValue.IsNonTypeDeclarationWord(name))
            {
                string simpleType = CommonStatic.RemoveTypeArguments(typeName);

                if (MethodsByName.TryGetValue(name, out List<MethodSymbol> methods))
                {
                    foreach (MethodSymbol method in methods)
                    {
                        if (method.IsFunction && simpleType == CommonStatic.RemoveTypeArguments(method.DataType))
                            return true;
                    }
                }

                if (MethodsByType.Count > 0)
                {
                    string currentType = CurrentFile.Instance.FullTypeName;

                    if (MethodsByType.ContainsKey(currentType))
                    {
                        List<MethodSymbol> typeMethods = MethodsByType[currentType];

                        for (int i = 0; i < typeMethods.Count; i++)
                        {
                            if (typeMethods[i].IsFunction && simpleType == CommonStatic.RemoveTypeArguments(typeMethods[i].DataType) && typeMethods[i].Name == name)
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when any local variable of that name is iterable; names that
        /// IsNonTypeDeclarationWord rejects always give false.
        /// </summary>
        public bool IsIterableLocalVariable(string name)
        {
            if (LocalVariables.Count > 0 && InputValue.IsNonTypeDeclarationWord(name))
            {
                for (int i = 0; i < LocalVariables.Count; i++)
                {
                    if (LocalVariables[i].Name == name && LocalVariables[i].IsIterable)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the live list of methods for a known interface, or null when the name resolves
        /// to no interface or the interface has no methods gathered.
        /// </summary>
        public List<MethodSymbol> GetInterfaceMethods(string name, int typeParameterCount)
        {
            if (TryFindType(name, typeParameterCount, out TypeSymbol typeSymbol) && typeSymbol.Kind == DeclarationKind.InterfaceType && MethodsByType.ContainsKey(typeSymbol.FullName))
                return MethodsByType[typeSymbol.FullName];

            return null;
        }

        /// <summary>
        /// The body is empty, so calls leave all state unchanged.
        /// </summary>
        public void ReportNameChange(string name, PythonNameStyle style)
        {
        }

        /// <summary>
        /// Splits one parameter declaration into modifier, name, type, array suffix, type arguments
        /// and flags. Example: "ref List&lt;int&gt; items = null" sets hasDefault, name "items",
        /// typeArguments "&lt;int&gt;" and typeText "ref List", and the text in front of the data
        /// type is then searched for ref, out and params.
        /// </summary>
        private void ParseParameter(string declaration, out string modifier, out string name, out string dataType, out string arraySuffix, out bool isParamArray, out string typeArguments, out bool hasDefault)
        {
            int equalsIndex = declaration.IndexOf('=');

            if (equalsIndex > -1)
            {
                hasDefault = true;
                declaration = declaration.Substring(0, equalsIndex).TrimEnd();
            }
            else
                hasDefault = false;

            name = InputValue.GetLastWord(declaration, -1);

            // The name is cut from the end, so everything before it, modifiers included, is
            // treated as type text.
            string typeText = declaration.Substring(0, declaration.Length - name.Length).Trim();
            int angleIndex = StringSearch.IndexOfOutsideQuotes(typeText, '<', 0);

            if (angleIndex > -1)
            {
                int closeIndex = Brackets.FindClosingAngleBracket(typeText, angleIndex);

                // Type arguments are split off only when nothing but spaces follows the closing
                // bracket except a non-dot character. Otherwise, as in "Outer<int>.Inner", or with
                // no closing bracket, typeArguments is empty and the type text is cut at the '<'
                // to "Outer".
                if (closeIndex > -1 && (closeIndex + 1 >= typeText.Length || StringSearch.NextNonSpaceChar(typeText, closeIndex + 1) != '.'))
                {
                    typeArguments = typeText.Substring(angleIndex, 1 + closeIndex - angleIndex);
                    typeText = typeText.Substring(0, angleIndex) + typeText.Substring(closeIndex + 1);
                }
                else
                {
                    typeArguments = "";
                    typeText = typeText.Substring(0, angleIndex);
                }
            }
            else
                typeArguments = "";

            // A void pointer parameter is typed as object with no array suffix.
            if (StringUtilities.RemoveWhitespace(typeText) == Keywords.Void + "*")
            {
                dataType = "object";
                typeText = "object";
                arraySuffix = "";
            }
            else
            {
                string typeName = Calculations.GetTypeName(typeText);
                int bracketIndex = typeName.IndexOf('[');

                // An array suffix such as "[]" or "[,]" is split off the type name.
                if (bracketIndex > -1)
                {
                    dataType = typeName.Substring(0, bracketIndex).Trim();
                    arraySuffix = typeName.Substring(bracketIndex).Trim();
                }
                else
                {
                    dataType = typeName;
                    arraySuffix = "";
                }
            }

            // Whatever precedes the data type in the type text is taken as the modifiers, so ref
            // wins over out when both words appear.
            string modifiers = typeText.Substring(0, typeText.Length - dataType.Length).Trim();

            if (StringSearch.IndexOfWord(modifiers, Keywords.Ref, 0, true) > -1)
                modifier = Keywords.Ref;
            else if (StringSearch.IndexOfWord(modifiers, Keywords.Out, 0, true) > -1)
                modifier = Keywords.Out;
            else
                modifier = "";

            isParamArray = StringSearch.IndexOfWord(modifiers, "params", 0, true) > -1;

            int typeParameterCount = typeArguments.Length > 0 ? Generics.CountTypeParameters(typeArguments) : 0;

            // A type known to the symbol tables replaces the written name with its full name;
            // otherwise the name stays as written.
            if (TryFindType(dataType, typeParameterCount, out TypeSymbol typeSymbol))
                dataType = typeSymbol.FullName;
        }

        /// <summary>
        /// Looks up the plain name without type arguments, then lets SymbolMatching choose among
        /// the overloads by type-parameter count; returns null when nothing matches.
        /// </summary>
        public DelegateSymbol FindDelegate(string name, int typeParameterCount)
        {
            string simpleName = CommonStatic.RemoveTypeArguments(name);

            if (Delegates.ContainsKey(simpleName))
            {
                DelegateSymbol match = SymbolMatching.FindByTypeParameterCount<DelegateSymbol>(name, typeParameterCount, Delegates[simpleName]);

                if (match != null)
                    return match;
            }

            return null;
        }

        public bool IsDelegate(string name, int typeParameterCount)
        {
            return IsDelegate(name, typeParameterCount, out string _);
        }

        /// <summary>
        /// fullName is the stored, type-qualified name on success and empty otherwise.
        /// </summary>
        public bool IsDelegate(string name, int typeParameterCount, out string fullName)
        {
            DelegateSymbol delegateSymbol = FindDelegate(name, typeParameterCount);

            if (delegateSymbol != null)
            {
                fullName = delegateSymbol.FullName;

                return true;
            }

            fullName = "";

            return false;
        }

        public DelegateSymbol GetDelegate(string name, int typeParameterCount)
        {
            return FindDelegate(name, typeParameterCount);
        }

        /// <summary>
        /// On failure every string output is empty and returnsValue is false, so callers can read
        /// them without checking.
        /// </summary>
        public bool GetDelegateInfo(string name, int typeParameterCount, out string parameters, out bool returnsValue, out string parameterNames, out string typeParameters, out string signature)
        {
            DelegateSymbol delegateSymbol = FindDelegate(name, typeParameterCount);

            if (delegateSymbol != null)
            {
                parameters = delegateSymbol.Parameters;
                returnsValue = delegateSymbol.ReturnsValue;
                parameterNames = delegateSymbol.ParameterNames;
                typeParameters = delegateSymbol.TypeParameters;
                signature = delegateSymbol.Signature;

                return true;
            }

            parameters = "";
            returnsValue = false;
            parameterNames = "";
            typeParameters = "";
            signature = "";

            return false;
        }

        /// <summary>
        /// A static access checks the static read-only flag and an instance access the plain one;
        /// an unknown name gives false.
        /// </summary>
        public bool IsReadOnlyVariable(string name)
        {
            VariableSymbol variable = FindVariable(name, out bool isStaticAccess, out bool _);

            if (variable != null)
            {
                if (isStaticAccess)
                    return variable.Details.IsStaticReadOnly;

                return variable.Details.IsReadOnly;
            }

            return false;
        }
    }
}
