/*
 * Rewrites Java source text into C++ text line by line, working on strings by position and word
 * search rather than on a syntax tree. The declaration and header converters parse a line, rebuild
 * it from its parts, and record fields, variables, parameters and static members in SymbolTable so
 * that later lines can look up their types. The expression passes (generic lists, object creation,
 * casts, instanceof, enum helpers, scope resolution) each scan the code with a moving position,
 * splice replacements in place, and check App.IsStopping on each turn of the loop.
 * Options.Instance decides between vectors and raw array pointers, shared_ptr and plain pointers,
 * and single-file or header/source output. ConvertComments and ConvertMultilineComment share the
 * static multilineIndent across calls, so the lines of a comment must be processed in order.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Every member is static; multilineIndent is the only field that changes while the program runs.
/// </summary>
static class Stage_10_FinishDocument
{
    /// <summary>
    /// Each line of a non-doc block comment gets this text put in front of it. Because the text
    /// itself begins with '//', the line becomes a line comment that still shows it came from a
    /// block comment.
    /// </summary>
    const string MultilinePreserveMarker = "//Dorbevo multiline preserve";

    /// <summary>
    /// Keys are the Java words and values are their replacements. ReplaceSimpleReplacements applies
    /// the pairs key to value, and RestoreSimpleReplacement turns the values back into the keys.
    /// </summary>
    static readonly Dictionary<string, string> simpleReplacements = new Dictionary<string, string>()
    {
        {Keyword.Null, Keyword.Nullptr},
        {"super", "base"}
    };

    static string multilineIndent = "";

    /// <summary>
    /// Rewrites a Java field declaration line in place into a C++ member declaration. Modifier
    /// order is normalized and a default public is added before Declaration.TryParse splits the
    /// line. If parsing fails, only those modifier edits remain. In header/source mode some
    /// initializers are handed to SymbolTable.DeferInitializer instead of being written, and every
    /// field is recorded with its kind. isTransient comes straight from TryParse.
    /// </summary>
    public static void ConvertFieldDeclaration(ref string line, string className, bool splitHeaderAndSource, bool keepInitializer, out bool isTransient)
    {
        // The first whole-word 'volatile ' is cut out before parsing, and a note records that C++
        // has nothing equivalent.
        int posVolatile = StringHelper.IndexOfWord(line, "volatile ", 0, true);
        if (posVolatile > -1)
        {
            line = line.Remove(posVolatile, "volatile ".Length);
            ConversionNotes.Add(NoteKind.NoEquivalentToVolatileVariables);
        }
        // Access is swapped in front of final, and then in front of static, one pair at a time in
        // the order written. Example: 'final private int x;' becomes 'private final int x;'. A
        // later check puts static before final.
        line = StringHelper.ReplaceWord(line, Keyword.Final + " " + Keyword.Public, Keyword.Public + " " + Keyword.Final, false, true);
        line = StringHelper.ReplaceWord(line, Keyword.Final + " " + Keyword.Protected, Keyword.Protected + " " + Keyword.Final, false, true);
        line = StringHelper.ReplaceWord(line, Keyword.Final + " " + Keyword.Private, Keyword.Private + " " + Keyword.Final, false, true);
        line = StringHelper.ReplaceWord(line, Keyword.Static + " " + Keyword.Public, Keyword.Public + " " + Keyword.Static, false, true);
        line = StringHelper.ReplaceWord(line, Keyword.Static + " " + Keyword.Protected, Keyword.Protected + " " + Keyword.Static, false, true);
        line = StringHelper.ReplaceWord(line, Keyword.Static + " " + Keyword.Private, Keyword.Private + " " + Keyword.Static, false, true);
        // With addPublic true, a field that has no public, protected or private gets 'public'
        // after its indentation.
        AddDefaultAccess(ref line, true);
        bool isStatic = StringHelper.IndexOfWord(line, Keyword.Static, 0, true) > -1;
        bool isFinal = StringHelper.IndexOfWord(line, Keyword.Final, 0, true) > -1;
        // A static final field counts as initialized when the line has any '=', as in 'public
        // static final int MAX = 10;'. Only such fields become constexpr candidates in the loop
        // below.
        bool isStaticFinalInitialized = isStatic && isFinal && line.IndexOf('=') > -1;
        // Puts static before final, so that the later replacements of 'static final ' with 'static
        // constexpr ' or 'static const ' can match.
        if (isStatic && isFinal)
            line = StringHelper.ReplaceWord(line, Keyword.Final + " " + Keyword.Static, Keyword.Static + " " + Keyword.Final, false, true);

        string modifiers, dataType, arrayBrackets;
        List<string> names;
        bool hasNewInitializer;
        List<string> initializers;
        string javaGenericArguments, genericArguments;
        bool isFinalDeclaration;
        List<string> nameArrayBrackets;
        bool hasNameArrayBrackets;
        string originalType;
        bool usesVar;
        // TryParse returns parallel lists: names[i] and initializers[i], plus nameArrayBrackets[i]
        // when names carry their own brackets, as in 'int a[], b;'. originalType keeps the Java
        // type, while dataType is the form tested below for C++ prefixes such as 'std::'.
        if (Declaration.TryParse(line, true, out modifiers, out dataType, out arrayBrackets, out names, out hasNewInitializer, out initializers, out javaGenericArguments, out genericArguments, out isFinalDeclaration, out isTransient, out nameArrayBrackets, out hasNameArrayBrackets, out originalType, out usesVar))
        {
            bool endsWithSemicolon = TextHelper.EndsWithChar(line, ';');
            // When names carry their own brackets and there is more than one name, each name gets
            // a full declaration, joined with '; ', instead of a comma list, because the type
            // written differs from name to name.
            bool separateDeclarations = hasNameArrayBrackets && names.Count > 1;
            string pointer = Pointers.PointerSuffix(dataType, false);
            // Final fields other than initialized static finals count as instance constants. This
            // includes static final fields that have no '='.
            bool isInstanceConstant = isFinal && !isStaticFinalInitialized;
            // In single-file output, a final collection field whose converted type is a std::
            // container has final removed from both the line and the parsed modifiers, and a
            // read-only-collection note is added.
            if (isInstanceConstant && !splitHeaderAndSource && Types.Category(originalType) == TypeCategory.Collection && TextHelper.StartsWith(dataType, "std::"))
            {
                isInstanceConstant = false;
                isFinal = false;
                line = StringHelper.ReplaceWord(line, Keyword.Final + " ", "", false, true);
                modifiers = StringHelper.ReplaceWord(modifiers, " " + Keyword.Final, "", false, true);
                ConversionNotes.Add(NoteKind.ReadOnlyCollection);
            }
            // An instance constant held through a pointer is written later as 'T* const name', so
            // that the pointer, not the object, is const.
            bool isConstantPointer = isInstanceConstant && pointer.Length > 0;
            // Static constants of a constexpr-capable scalar type, with no array brackets and no
            // generic arguments, may receive a literal default when they have no initializer.
            bool isStaticConstant = isStatic && isFinal && arrayBrackets.Length == 0 && genericArguments.Length == 0 && Pointers.IsConstexprType(dataType);
            bool usesArrayPointer, usesSharedPtr;
            // In single-file output with mutex conversion on, a single non-array, non-generic
            // Object field that Pointers.IsUsedForSynchronization reports is replaced by
            // 'std::mutex name;'. Access and static are kept, final and any initializer are
            // dropped, and the method returns. Example: 'private final Object lock = new
            // Object();' becomes 'private std::mutex lock;'.
            if (!splitHeaderAndSource && arrayBrackets.Length == 0 && javaGenericArguments.Length == 0 && Options.Instance.ConvertSynchronizedToMutex && Types.Category(dataType) == TypeCategory.Object && names.Count == 1 && Pointers.IsUsedForSynchronization(names[0]))
            {
                string access = LineInfo.AccessModifierOf(line);
                line = StringHelper.LeadingWhiteSpace(line) + (access.Length > 0 ? access + " " : "") + (isStatic ? Keyword.Static + " " : "") + "std::mutex " + names[0] + ";";
                return;
            }
            // From here on the line is rebuilt from its indentation alone. Modifiers, type, names
            // and initializers are all appended from the parsed parts.
            line = StringHelper.LeadingWhiteSpace(line);
            usesArrayPointer = false;
            usesSharedPtr = false;
            // One turn per declared name. The type part is written only for the first name, or for
            // every name when separateDeclarations is set; the other names follow after commas.
            for (int index = 0; index < names.Count; index++)
            {
                // Set again for each name, because the constant-expression check below can demote
                // a single name from constexpr to const.
                bool isConstexprCandidate = isStaticFinalInitialized;
                string nameArrays;
                if (hasNameArrayBrackets)
                    nameArrays = nameArrayBrackets[index];
                else
                    nameArrays = arrayBrackets;
                string initializer = initializers[index];
                // An explicit '= nullptr' is dropped for a non-string field whose type starts with
                // std::, or for an array when vectors are used. The name then goes through the
                // handling for fields without an initializer.
                if (initializer.Length > 0 && TextHelper.RemoveWhiteSpace(initializer).TrimEnd(';') == "=nullptr" && Types.Category(originalType) != TypeCategory.String)
                {
                    if (TextHelper.StartsWith(dataType, "std::") || arrayBrackets.Length > 0 && Options.Instance.UseVectors)
                    {
                        initializer = "";
                        initializers[index] = "";
                    }
                }
                bool isConstexpr = false;
                if (index == 0 || separateDeclarations)
                {
                    if (initializer.Length > 0)
                    {
                        // Generics.InferFromInitializer may rewrite dataType and genericArguments
                        // from the initializer text. When no generic arguments remain, the Java
                        // generic text is cleared so that AddField does not receive stale
                        // arguments.
                        Generics.InferFromInitializer(ref dataType, ref genericArguments, initializer);
                        if (genericArguments.Length == 0)
                            javaGenericArguments = "";
                    }
                    // The second and later separate declarations are joined to the same output
                    // line with '; '.
                    line = line + (index == 0 ? "" : "; ");
                    if (modifiers.Length > 0)
                    {
                        // Later separate declarations repeat the modifiers with public and private
                        // removed by plain text replacement and with spaces collapsed; protected
                        // and the other modifiers stay.
                        if (separateDeclarations && index > 0)
                        {
                            string otherModifiers = modifiers;
                            otherModifiers = otherModifiers.Replace(Keyword.Public, "");
                            otherModifiers = otherModifiers.Replace(Keyword.Private, "");
                            StringHelper.CollapseSpaces(ref otherModifiers);
                            if (otherModifiers.Length > 0)
                                line = line + otherModifiers + " ";
                        }
                        else
                            line = line + modifiers + " ";
                    }
                    // An initialized static final becomes 'static constexpr' when its type is not
                    // a string and has no generic arguments or arrays, and 'static const'
                    // otherwise. Example: 'public static final int MAX = 10;' gives 'public static
                    // constexpr int MAX = 10;', while a static final String gives 'static const'.
                    if (isConstexprCandidate)
                    {
                        if (Types.Category(dataType) != TypeCategory.String && genericArguments.Length == 0 && arrayBrackets.Length == 0)
                        {
                            line = StringHelper.ReplaceWord(line, Keyword.Static + " " + Keyword.Final + " ", Keyword.Static + " constexpr ", false, true);
                            isConstexpr = true;
                        }
                        else
                        {
                            line = StringHelper.ReplaceWord(line, Keyword.Static + " " + Keyword.Final + " ", Keyword.Static + " const ", false, true);
                            isStatic = true;
                        }
                    }
                    // With vectors, an array name's type becomes the nested vector type from
                    // Pointers.VectorType and final becomes const. Otherwise
                    // AppendArrayPointerType writes the element type, sets pointer to one '*' per
                    // level, and may rewrite a brace initializer, which is stored back in
                    // initializers.
                    if (nameArrays.Length > 0)
                    {
                        if (Options.Instance.UseVectors)
                        {
                            line = StringHelper.ReplaceWord(line, Keyword.Final, Keyword.Const, false, true);
                            line = line + Pointers.VectorType(dataType, nameArrays, genericArguments, pointer);
                        }
                        else
                        {
                            usesArrayPointer = true;
                            AppendArrayPointerType(ref line, nameArrays, dataType, genericArguments, ref initializer, ref pointer, true);
                            initializers[index] = initializer;
                        }
                    }
                    else if (Options.Instance.UseSharedPtr(pointer))
                    {
                        // In every path that writes a type, the dots of qualified Java names
                        // become '::', so that 'java.util.List' is written as 'java::util::List'.
                        line = line + "std::shared_ptr<" + dataType.Replace(".", "::") + genericArguments + ">";
                        usesSharedPtr = true;
                    }
                    else
                        line = line + dataType.Replace(".", "::") + genericArguments;
                    // constexpr is kept only when the text after '=' passes
                    // CodeParser.IsConstantExpression and the name has no array brackets.
                    // Otherwise this name goes back to 'static const' and stops being a constexpr
                    // candidate, which changes where its initializer is placed below.
                    if (isConstexprCandidate)
                    {
                        int posEquals = initializer.IndexOf('=');
                        if (posEquals > -1)
                        {
                            string value = initializer.Substring(posEquals + 1).Trim().TrimEnd(';');
                            if (nameArrays.Length > 0 || !CodeParser.IsConstantExpression(value))
                            {
                                line = StringHelper.ReplaceWord(line, Keyword.Static + " constexpr", Keyword.Static + " const", false, true);
                                isConstexprCandidate = false;
                                isConstexpr = false;
                            }
                        }
                    }
                }
                // Vector-typed names get Pointers.Spaced("*") before the name, and shared_ptr
                // names a plain space. Other names become references when
                // Pointers.TryMakeReference accepts them, 'T* const name' for pointer instance
                // constants, or get the plain pointer suffix with final turned into const.
                if (nameArrays.Length > 0 && !usesArrayPointer)
                    line = line + Pointers.Spaced("*") + names[index];
                else if (usesSharedPtr)
                {
                    line = StringHelper.ReplaceWord(line, Keyword.Final, Keyword.Const, false, true);
                    line = line + " " + names[index];
                }
                else
                {
                    string referenceInitializer;
                    // TryMakeReference may also supply a new initializer, which replaces the
                    // stored one only when it is not empty.
                    if (Pointers.TryMakeReference(names[index], dataType, genericArguments, arrayBrackets, initializer, out referenceInitializer, null, -1))
                    {
                        if (referenceInitializer.Length > 0)
                            initializers[index] = referenceInitializer;
                        line = line + Pointers.Spaced("&") + names[index];
                    }
                    else if (isConstantPointer)
                    {
                        // For a pointer constant the leading ' final' is removed rather than
                        // turned into const, and const is written after the pointer suffix
                        // instead.
                        line = StringHelper.ReplaceWord(line, " " + Keyword.Final, "", false, true);
                        line = line + Pointers.Spaced(pointer) + Keyword.Const + " " + names[index];
                    }
                    else
                    {
                        line = StringHelper.ReplaceWord(line, Keyword.Final, Keyword.Const, false, true);
                        line = line + Pointers.Spaced(pointer) + names[index];
                    }
                }
                // Names without an initializer: static constants and plain instance fields of
                // value type get '= default' from Pointers.DefaultValue. Other statics in
                // single-file output also get a default when they are of value type, and become
                // 'static inline'.
                if (initializers[index].Length == 0)
                {
                    if (isStaticConstant || !isStatic && !isFinal)
                    {
                        if (pointer.Length == 0 && nameArrays.Length == 0 && Pointers.IsValueType(dataType))
                        {
                            string defaultValue = Pointers.DefaultValue(dataType, genericArguments, false);
                            if (defaultValue.Length > 0)
                            {
                                line = line + " = " + defaultValue;
                                // Here the semicolon is added only after the last name, since
                                // earlier names are still followed by a comma.
                                if (index == names.Count - 1)
                                    line = line + ";";
                            }
                        }
                    }
                    else if (isStatic)
                    {
                        if (!splitHeaderAndSource)
                        {
                            string defaultValue = Pointers.DefaultValue(dataType, genericArguments, false);
                            if (defaultValue.Length > 0 && pointer.Length == 0 && nameArrays.Length == 0 && Pointers.IsValueType(dataType))
                                line = line.TrimEnd(';') + " = " + defaultValue + ";";
                            // In single-file output, 'static inline' lets the static member be
                            // defined inside the class body, which C++17 inline variables allow.
                            line = StringHelper.ReplaceWord(line, "static", "static inline", false, true);
                        }
                    }
                    else if (splitHeaderAndSource && !isFinal && pointer.Length == 0 && nameArrays.Length == 0)
                    {
                        string defaultValue = Pointers.DefaultValue(dataType, genericArguments, false);
                        if (defaultValue.Length > 0)
                            SymbolTable.Instance.DeferInitializer(names[index], names[index] + " = " + defaultValue + ";", isInstanceConstant, originalType, javaGenericArguments, arrayBrackets);
                    }
                }
                else if (keepInitializer || TextHelper.EndsWith(initializers[index], "->"))
                    line = line + initializers[index];
                else
                {
                    // 'new Object()' initializers become nullptr, whether written with or without
                    // the java.lang package.
                    initializers[index] = initializers[index].Replace("new Object()", Keyword.Nullptr);
                    initializers[index] = initializers[index].Replace("new java.lang.Object()", Keyword.Nullptr);
                    // The initializer stays in the declaration for constexpr names, for static
                    // constants, for every non-static field that is not a constexpr candidate, and
                    // for non-array static candidates of a constexpr type. In single-file output,
                    // the remaining statics lose their semicolon, become 'static inline', and get
                    // the trimmed initializer appended.
                    if (isConstexpr)
                        line = line + initializers[index];
                    else if (isStaticConstant || !isStatic && !isConstexprCandidate)
                        line = line + initializers[index];
                    else if (isConstexprCandidate && arrayBrackets.Length == 0 && isStatic && Pointers.IsConstexprType(dataType))
                        line = line + initializers[index];
                    else if (className.Length > 0 && !isStatic && !isConstexprCandidate)
                    {
                        if (index == names.Count - 1)
                            line = line + ";";
                        if (splitHeaderAndSource)
                            SymbolTable.Instance.DeferInitializer(names[index], names[index] + " " + initializers[index].Trim(), isInstanceConstant, originalType, javaGenericArguments, arrayBrackets);
                    }
                    else if (!splitHeaderAndSource)
                    {
                        line = line.TrimEnd(';');
                        line = StringHelper.ReplaceWord(line, "static", "static inline", false, true);
                        line = line + " " + initializers[index].Trim();
                    }
                }
                // Names in one combined declaration are separated by commas; separate declarations
                // were already joined with '; ' above.
                if (index < names.Count - 1 && !separateDeclarations)
                    line = line + ",";
                // A static final field without an initializer, and with no '=' left in the rebuilt
                // line, loses its 'const ', so that no const member is declared without a value.
                if (isStatic && isFinal && !isStaticFinalInitialized && line.IndexOf('=') == -1)
                    line = StringHelper.ReplaceWord(line, Keyword.Const + " ", "", false, true);
                // In header/source mode every name is recorded with AddField, with privacy read
                // from the rebuilt line, and statics are also added to the current class's static
                // members. In single-file mode, the kind of a field the table already knows is
                // only refreshed.
                if (splitHeaderAndSource)
                {
                    bool isPrivate = StringHelper.IndexOfWord(line, Keyword.Private + " ", 0, true) > -1;
                    SymbolTable.Instance.AddField(names[index], isPrivate, className, dataType, isConstexpr, isStatic, isInstanceConstant, javaGenericArguments, nameArrays, usesArrayPointer, originalType);
                    if (isStatic)
                    {
                        ClassInfo currentClass = SymbolTable.Instance.CurrentClass;
                        if (currentClass != null)
                            currentClass.AddStaticMember(names[index], (nameArrays.Length > 0), Origin.UserCode, isPrivate);
                    }
                }
                else
                {
                    string fieldType;
                    FieldKind fieldKind;
                    if (SymbolTable.Instance.TryGetField(names[index], out fieldType, out fieldKind) && fieldKind != FieldKind.None)
                        SymbolTable.Instance.UpdateField(names[index], fieldKind);
                }
            }
            // Puts back the trailing semicolon of the source line if the rebuild lost it, for
            // example when the last name got no initializer.
            if (endsWithSemicolon && !TextHelper.EndsWithChar(line, ';'))
                line = line + ";";
        }
    }

    /// <summary>
    /// Writes the element type of a raw-pointer array and sets the pointer depth. Primitive element
    /// types get one '*' per dimension and other types get one more: int[][] gives '**' and
    /// String[][] gives '***'. An initializer starting with '={' becomes ' = new
    /// T&lt;args&gt;[brackets] {...}'. The array-to-pointer note is added only for locals, and only
    /// when HideArrayPointerNotes is off.
    /// </summary>
    private static void AppendArrayPointerType(ref string line, string arrayBrackets, string dataType, string genericArguments, ref string initializer, ref string pointer, bool isField)
    {
        bool isPrimitive = TypeNames.IsPrimitive(dataType);
        int dimensions = Brackets.CountPairs(arrayBrackets, BracketKind.Square);
        if (isPrimitive)
            pointer = StringHelper.Repeat(dimensions, "*");
        else
            pointer = StringHelper.Repeat(dimensions + 1, "*");
        if (initializer.Length > 0 && TextHelper.StartsWith(TextHelper.RemoveWhiteSpace(initializer), "={"))
        {
            int posBrace = initializer.IndexOf('{');
            initializer = " = new " + dataType + genericArguments + arrayBrackets + " " + initializer.Substring(posBrace);
        }
        line = line + dataType.Replace(".", "::") + genericArguments;
        if (!isField && !Options.Instance.HideArrayPointerNotes)
            ConversionNotes.Add(NoteKind.ArrayConvertedToPointer);
    }

    /// <summary>
    /// Rewrites a local variable declaration in place. It works much like ConvertFieldDeclaration
    /// but has no access handling and no deferred initializers. Final becomes const or constexpr,
    /// object-typed 'new' initializers can turn into auto, and when there is no initializer the
    /// generic type may be inferred from a later assignment in lines after lineIndex. Each name is
    /// registered with the current block depth, context.Blocks.Count.
    /// </summary>
    public static void ConvertLocalDeclaration(ref string line, LineConverter.Context context, List<string> lines, int lineIndex)
    {
        bool isFinal = StringHelper.IndexOfWord(line, Keyword.Final, 0, true) > -1;
        // A final local with no '=' is assigned later, so it cannot be const. Final is removed and
        // a note is added: 'final int x;' becomes 'int x;'.
        if (isFinal && StringHelper.IndexOfCode(line, '=', 0) == -1)
        {
            isFinal = false;
            line = StringHelper.ReplaceWord(line, Keyword.Final + " ", "", false, true);
            ConversionNotes.Add(NoteKind.OriginalVariableMarkedFinal);
        }
        if (isFinal)
            line = StringHelper.ReplaceWord(line, Keyword.Final, Keyword.Const, false, true);

        string modifiers, dataType, arrayBrackets;
        List<string> names;
        bool hasNewInitializer;
        List<string> initializers;
        string javaGenericArguments, genericArguments;
        bool isFinalDeclaration, isTransient;
        List<string> nameArrayBrackets;
        bool hasNameArrayBrackets;
        string originalType;
        bool usesVar;
        if (Declaration.TryParse(line, false, out modifiers, out dataType, out arrayBrackets, out names, out hasNewInitializer, out initializers, out javaGenericArguments, out genericArguments, out isFinalDeclaration, out isTransient, out nameArrayBrackets, out hasNameArrayBrackets, out originalType, out usesVar))
        {
            bool endsWithSemicolon = TextHelper.EndsWithChar(line, ';');
            bool separateDeclarations = hasNameArrayBrackets && names.Count > 1;
            // As with fields, a final collection whose converted type starts with std:: loses its
            // const, and a read-only-collection note is added.
            if (isFinal && Types.Category(originalType) == TypeCategory.Collection && TextHelper.StartsWith(dataType, "std::"))
            {
                isFinal = false;
                isFinalDeclaration = false;
                line = StringHelper.ReplaceWord(line, Keyword.Const + " ", "", false, true);
                ConversionNotes.Add(NoteKind.ReadOnlyCollection);
            }
            // auto is used for Java var. It is also used for a non-array Object-category
            // declaration with a 'new' initializer when std::any mode is off, unless the only
            // initializer ends with 'new Object();'.
            bool isAuto = false;
            if (usesVar)
                isAuto = true;
            else if (hasNewInitializer && arrayBrackets.Length == 0 && Types.Category(dataType) == TypeCategory.Object && !Options.Instance.UseStdAny)
            {
                if (initializers.Count != 1 || !TextHelper.EndsWith(initializers[0], "new Object();") && !TextHelper.EndsWith(initializers[0], "new java.lang.Object();"))
                {
                    dataType = "var";
                    isAuto = true;
                }
            }
            // No pointer suffix is used for auto or for names that Pointers.IsValueVariable
            // reports, such as the resources that ConvertTryWithResources registers with
            // AddValueVariable.
            string pointer;
            if (isAuto)
                pointer = "";
            else if (Pointers.IsValueVariable(names[0]))
                pointer = "";
            else
                pointer = Pointers.PointerSuffix(dataType, false);
            line = StringHelper.LeadingWhiteSpace(line);
            bool usesArrayPointer = false;
            bool usesSharedPtr = false;
            // For auto, the type is read from the text after the first initializer's '='; if there
            // is no '=', the whole initializer is used. When Types.TryGetDataType resolves it, the
            // symbol table records that type rather than 'var'.
            if (isAuto)
            {
                int posEquals = initializers[0].IndexOf('=');
                string initializerType, initializerGeneric, initializerArrays;
                if (Types.TryGetDataType(initializers[0].Substring(posEquals + 1).Trim().TrimEnd(';', ' '), out initializerType, out initializerGeneric, out initializerArrays, false, true))
                {
                    originalType = initializerType;
                    dataType = TypeNames.Convert(originalType);
                    genericArguments = initializerGeneric;
                    javaGenericArguments = initializerGeneric;
                    arrayBrackets = initializerArrays;
                }
            }
            for (int index = 0; index < names.Count; index++)
            {
                string nameArrays;
                if (hasNameArrayBrackets)
                    nameArrays = nameArrayBrackets[index];
                else
                    nameArrays = arrayBrackets;
                string initializer = initializers[index];
                // Same rule as for fields: '= nullptr' is dropped for non-string std:: types, and
                // for arrays when vectors are used.
                if (initializer.Length > 0 && TextHelper.RemoveWhiteSpace(initializer).TrimEnd(';') == "=nullptr" && Types.Category(originalType) != TypeCategory.String)
                {
                    if (TextHelper.StartsWith(dataType, "std::") || arrayBrackets.Length > 0 && Options.Instance.UseVectors)
                    {
                        initializer = "";
                        initializers[index] = "";
                    }
                }
                if (index == 0 || separateDeclarations)
                {
                    // With no initializer, or exactly ' = nullptr;', inference uses the text from
                    // '=' on the first later line that starts with 'name=' or 'name ='. If no such
                    // line exists, a nullptr initializer is used as it is; otherwise inference
                    // gets an empty string.
                    string nullInitializer = " = nullptr;";
                    bool isNullInitializer = initializer == nullInitializer;
                    string inferenceInitializer;
                    if (initializer.Length > 0 && !isNullInitializer)
                        inferenceInitializer = initializer;
                    else
                    {
                        string[] assignments = new string[] { names[index] + "=", names[index] + " =" };
                        int assignmentLine;
                        if (LineSearch.TryFindLineStartingWith(lines, assignments, lineIndex + 1, false, true, out assignmentLine, false))
                        {
                            int posAssign = lines[assignmentLine].IndexOf('=');
                            inferenceInitializer = lines[assignmentLine].Substring(posAssign).TrimEnd();
                        }
                        else if (isNullInitializer)
                            inferenceInitializer = nullInitializer;
                        else
                            inferenceInitializer = "";
                    }
                    // Boxed types are held by value here, so the pointer suffix is cleared before
                    // inference and type writing.
                    if (BoxedTypes.IsBoxed(dataType))
                        pointer = "";
                    Generics.InferFromInitializer(ref dataType, ref genericArguments, inferenceInitializer);
                    if (genericArguments.Length == 0)
                        javaGenericArguments = "";
                    initializers[index] = initializer;
                    line = line + (index == 0 ? "" : "; ");
                    if (modifiers.Length > 0)
                        line = line + modifiers + " ";
                    // Final locals that are held by value, or any final local when smart pointers
                    // are on, get 'constexpr' for non-string, non-generic, non-array types and
                    // 'const' otherwise. Pointer-held finals without smart pointers get 'const'
                    // after the pointer instead, further below.
                    if (isFinalDeclaration)
                    {
                        if (pointer.Length == 0 || Options.Instance.UseSmartPointers)
                        {
                            if (Types.Category(dataType) != TypeCategory.String && genericArguments.Length == 0 && arrayBrackets.Length == 0)
                                line = line + "constexpr ";
                            else
                                line = line + "const ";
                        }
                    }
                    if (isAuto)
                        line = line + "auto";
                    else if (nameArrays.Length > 0)
                    {
                        if (Options.Instance.UseVectors)
                            line = line + Pointers.VectorType(dataType, nameArrays, genericArguments, pointer);
                        else
                        {
                            usesArrayPointer = true;
                            AppendArrayPointerType(ref line, nameArrays, dataType, genericArguments, ref initializer, ref pointer, false);
                            initializers[index] = initializer;
                        }
                    }
                    else if (Options.Instance.UseSharedPtr(pointer))
                    {
                        line = line + "std::shared_ptr<" + dataType.Replace(".", "::") + genericArguments + ">";
                        usesSharedPtr = true;
                    }
                    else
                        line = line + dataType.Replace(".", "::") + genericArguments;
                }
                // The name part: vectors get Pointers.Spaced("*"), pointer finals get 'T * const
                // name' (or just the name under shared_ptr), and the rest become references
                // through TryMakeReference or take the pointer suffix.
                if (nameArrays.Length > 0 && !usesArrayPointer)
                    line = line + Pointers.Spaced("*") + names[index];
                else if (isFinalDeclaration && pointer.Length > 0)
                {
                    if (usesSharedPtr)
                        line = line + " " + names[index];
                    else
                        line = line + " " + pointer + " " + Keyword.Const + " " + names[index];
                }
                else if (usesSharedPtr)
                    line = line + " " + names[index];
                else
                {
                    string referenceInitializer;
                    if (Pointers.TryMakeReference(names[index], dataType, genericArguments, arrayBrackets, initializer, out referenceInitializer, lines, lineIndex))
                    {
                        if (referenceInitializer.Length > 0)
                            initializers[index] = referenceInitializer;
                        line = line + Pointers.Spaced("&") + names[index];
                    }
                    else
                        line = line + Pointers.Spaced(pointer) + names[index];
                }
                // Initializers ending in 'new Object();' are dropped. For arrays with '{' right
                // after '=', the matching brace block is rewritten by
                // CodeBlocks.ConvertInitializerList, with the dimension count equal to one plus
                // the number of '][' pairs, so '[][]' gives 2.
                if (initializers[index].Length > 0 && !TextHelper.EndsWith(initializers[index], "new Object();") && !TextHelper.EndsWith(initializers[index], "new java.lang.Object();"))
                {
                    if (arrayBrackets.Length > 0)
                    {
                        int posEquals = initializers[index].IndexOf('=');
                        if (posEquals > -1 && StringHelper.NextNonSpaceChar(initializers[index], posEquals + 1) == '{')
                        {
                            int posOpen = initializers[index].IndexOf('{');
                            int posClose = Brackets.MatchingClose(initializers[index], posOpen);
                            if (posClose > -1)
                            {
                                string arrayInitializer = initializers[index];
                                int dimensions = 1 + StringHelper.CountOccurrences(arrayBrackets, "][");
                                CodeBlocks.ConvertInitializerList(ref arrayInitializer, dataType, genericArguments, InitializerKind.ArrayType, dimensions, posOpen, ref posClose);
                                initializers[index] = arrayInitializer;
                            }
                        }
                    }
                    line = line + initializers[index];
                }
                if (index < names.Count - 1 && !separateDeclarations)
                    line = line + ",";
                // Each name is recorded with its converted type, its Java generic text and its
                // array brackets at the current block depth.
                SymbolTable.Instance.AddVariable(names[index], dataType, context.Blocks.Count, isFinalDeclaration, javaGenericArguments, nameArrays, usesArrayPointer, originalType, false, false, false, false, false);
            }
            if (endsWithSemicolon && !TextHelper.EndsWithChar(line, ';'))
                line = line + ";";
        }
    }

    /// <summary>
    /// Replaces the resource list of a try-with-resources header with an enclosing brace block that
    /// holds the converted resource declarations, returned in replacement. Without catch or
    /// finally, keepTry is false and the block's brace line becomes 'ignore'. Otherwise replacement
    /// ends with a bare try, a closing brace is inserted after blockEnd, and lines lineIndex
    /// through blockEnd are indented one level. Each resource is registered with
    /// Pointers.AddValueVariable, so its declaration gets no pointer suffix.
    /// </summary>
    public static void ConvertTryWithResources(string line, List<string> lines, int lineIndex, LineConverter.Context context, out string replacement, out bool keepTry)
    {
        replacement = "";
        keepTry = true;
        int posOpen = line.IndexOf('(');
        // Without a '(' the method returns an empty replacement and keepTry set to true.
        if (posOpen == -1)
            return;
        int braceLine, blockStart, blockEnd;
        bool hasCatch, hasFinally;
        LineInfo.FindBlock(lines, lineIndex, out braceLine, out blockStart, out blockEnd, out hasCatch, out hasFinally);
        string indent = StringHelper.LeadingWhiteSpace(line);
        ConversionNotes.Add(NoteKind.TryWithResourcesBlockReplaced);
        if (hasCatch || hasFinally)
            keepTry = true;
        else
        {
            keepTry = false;
            lines[braceLine] = "ignore";
        }
        replacement = "\r\n" + indent + "{";
        // Resources are split on ';' outside brackets. A bare name emits nothing. A resource whose
        // first word is followed by '=' is an assignment and is converted as a statement. Anything
        // else is a declaration, or a 'new X(...)' expression that gets its own variable.
        foreach (string resource in StringHelper.SplitOutsideBrackets(Brackets.ContentsOf(line, posOpen), ';', false))
        {
            string declaration = resource.Trim();
            string resourceName = "";
            string firstWord = Words.WordAt(declaration, 0);
            if (declaration == firstWord)
                resourceName = firstWord;
            else if (TextHelper.StartsWith(TextHelper.RemoveWhiteSpace(declaration), firstWord + "="))
            {
                resourceName = firstWord;
                Pointers.AddValueVariable(resourceName);
                foreach (string convertedLine in StringHelper.SplitLines(LineConverter.ConvertLine(indent + declaration + ";", true, null, false)))
                    replacement = replacement + "\r\n" + CodeConstants.Indent + convertedLine;
            }
            else
            {
                string statement;
                if (StringHelper.StartsWithAt(declaration, 0, Keyword.New, false, false, true))
                {
                    // For a plain 'new FileReader(f)', firstWord becomes FileReader and the
                    // statement is 'FileReader <DefaultResourceName> = new FileReader(f);'.
                    firstWord = Words.WordAt(declaration.Substring(Keyword.New.Length), 0);
                    resourceName = CodeConstants.DefaultResourceName;
                    statement = indent + firstWord + " " + resourceName + " = " + declaration + ";";
                }
                else
                {
                    // For a declaration such as 'BufferedReader br = ...', the identifier after
                    // the first word is the resource name, here br.
                    resourceName = Words.IdentifierAt(declaration.Substring(firstWord.Length), 0);
                    statement = indent + declaration + ";";
                }
                Pointers.AddValueVariable(resourceName);
                foreach (string convertedLine in StringHelper.SplitLines(LineConverter.ConvertLine(statement, true, context, false)))
                    replacement = replacement + "\r\n" + CodeConstants.Indent + convertedLine;
            }
        }
        if (keepTry)
        {
            replacement = replacement + "\r\n" + indent + CodeConstants.Indent + Keyword.Try;
            // The closing brace is inserted at blockEnd + 1 before the indenting loop runs, so it
            // is not indented, and the indices lineIndex through blockEnd still point at the try
            // block.
            lines.Insert(blockEnd + 1, indent + "}");
            for (int index = lineIndex; index <= blockEnd; index++)
                lines[index] = CodeConstants.Indent + lines[index];
        }
    }

    /// <summary>
    /// Finds each '&lt;' with StringHelper.IndexOfCode and rewrites the angle-bracket list through
    /// ConvertGenericArguments. Lists after array, dynamic_cast and static_cast, or after
    /// std::shared_ptr when smart pointers are on, are left alone. A list whose text contains &amp;
    /// | + - = * or / is treated as an expression and kept. After a matched list, scanning resumes
    /// after its '&gt;', so nested lists are not visited on their own.
    /// </summary>
    public static void ConvertGenericArgumentLists(ref string code)
    {
        int pos = -1;
        while ((pos = StringHelper.IndexOfCode(code, '<', pos + 1)) > -1)
        {
            if (App.IsStopping)
                return;
            // '<<' is a shift operator; pos moves onto the second '<' so that the next search
            // starts after it.
            if (pos + 1 < code.Length && code[pos + 1] == '<')
                pos++;
            else
            {
                string precedingWord = Words.WordEndingAt(code, pos - 1);
                if (precedingWord != "array" && precedingWord != "dynamic_cast" && precedingWord != "static_cast")
                {
                    if (!Options.Instance.UseSmartPointers || precedingWord != "std::shared_ptr")
                    {
                        int posClose = Brackets.MatchingCloseAngle(code, pos);
                        if (posClose > -1)
                        {
                            int length = 1 + posClose - pos;
                            string arguments = code.Substring(pos, length);
                            if (arguments.IndexOfAny(new char[] { '&', '|', '+', '-', '=', '*', '/' }) == -1)
                            {
                                string converted = ConvertGenericArguments(arguments);
                                code = TextHelper.ReplaceAt(code, pos, length, converted);
                            }
                            pos = posClose;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts one '&lt;...&gt;' list, split on commas outside brackets. Arguments containing
    /// 'extends' or '?' stay as written, and the others go through Pointers.ConvertType after
    /// trailing '*' and spaces are trimmed. An argument ending in ')' also loses trailing '*' from
    /// its result. Text after the matching '&gt;' is appended unchanged. Input that does not start
    /// with '&lt;' is returned as it is, and an empty list gives '&lt;&gt;'.
    /// </summary>
    public static string ConvertGenericArguments(string arguments)
    {
        if (!TextHelper.StartsWithChar(arguments, '<'))
            return arguments;
        int posClose = Brackets.MatchingCloseAngle(arguments, 0);
        string contents = Brackets.ContentsOf(arguments, 0, posClose);
        if (contents.Length == 0)
            return "<>";
        string[] parts = StringHelper.SplitOutsideBrackets(contents, ',', false);
        string converted = "";
        string result;
        for (int index = 0; index < parts.Length; index++)
        {
            if (index > 0)
                converted += ", ";
            string part;
            if (StringHelper.IndexOfWord(parts[index], Keyword.Extends, 0, true) > -1 || parts[index].IndexOf('?') > -1)
                part = parts[index];
            else
                part = Pointers.ConvertType(parts[index].TrimEnd('*', ' '));
            if (TextHelper.EndsWithChar(parts[index], ')'))
                part = part.TrimEnd('*');
            converted += part;
        }
        result = "<" + converted + ">";
        if (posClose < arguments.Length - 1)
            result += arguments.Substring(posClose + 1);
        return result;
    }

    /// <summary>
    /// Builds a C++ template header from a Java type parameter list. Each parameter becomes
    /// 'typename X'. 'X extends A &amp; B' becomes a requires clause with std::derived_from when
    /// concepts are on, or otherwise a commented-out static_assert written into lines. Returns ""
    /// when there is no matching '&gt;'. A parameter that is not a plain name, a bracketed name, an
    /// extends bound or a generic name stops the loop, and later parameters are left out.
    /// </summary>
    public static string ConvertTypeParameters(string typeParameters, List<string> lines, int lineIndex)
    {
        int posClose = Brackets.MatchingCloseAngle(typeParameters, 0);
        if (posClose == -1)
            return "";
        string contents = typeParameters.Substring(1, posClose - 1);
        bool blankLineInserted = false;
        string parameterList = "";
        string constraints = "";
        string[] parameters = StringHelper.SplitOutsideBrackets(contents, ',', false);
        for (int index = 0; index < parameters.Length; index++)
        {
            string name = Words.WordAt(parameters[index], 0);
            // Matches 'X base ...', which is the form a 'super' bound takes once
            // simpleReplacements has turned 'super' into 'base'. Only the name is kept, and a note
            // is added.
            if (StringHelper.StartsWithAt(parameters[index], 0, name + " base", true, true, true))
            {
                ConversionNotes.Add(NoteKind.GenericSuperConstraint);
                parameters[index] = name;
            }
            if (name != parameters[index].Trim())
            {
                if (TextHelper.StartsWith(TextHelper.RemoveWhiteSpace(parameters[index]), name + "["))
                {
                    int posBracket = parameters[index].IndexOf('[');
                    // A bracketed parameter is accepted only when its '[' group runs to the end of
                    // the parameter; otherwise the loop stops.
                    if (Brackets.MatchingClose(parameters[index], posBracket) != parameters[index].TrimEnd().Length - 1)
                        break;
                }
                else if (StringHelper.StartsWithAt(parameters[index], 0, name + " " + Keyword.Extends, true, true, true))
                {
                    int posExtends = StringHelper.IndexOfWord(parameters[index], Keyword.Extends, 0, true);
                    string[] bounds = StringHelper.SplitOutsideBrackets(parameters[index].Substring(posExtends + Keyword.Extends.Length).Trim(), '&', false);
                    // Example with concepts: '<T extends Shape & Drawable>' gives
                    // 'template<typename T> requires (std::derived_from<T, S> &&
                    // std::derived_from<T, D>)', where S and D come from ConvertConstraintType. A
                    // single bound is written without the parentheses.
                    if (Options.Instance.UseConcepts)
                    {
                        for (int boundIndex = 0; boundIndex < bounds.Length; boundIndex++)
                        {
                            string bound = bounds[boundIndex].Trim();
                            ConvertConstraintType(ref bound);
                            if (constraints.Length > 0)
                                constraints += " && ";
                            constraints = constraints + "std::derived_from<" + name + ", " + bound + ">";
                        }
                    }
                    else
                    {
                        bool assertionAdded = false;
                        if (lines != null)
                        {
                            int insertLine, braceLine;
                            // The assertion goes after the first '{' line that CodeParser finds
                            // following lineIndex, indented one level more, or after lineIndex
                            // itself when no brace is found.
                            if (CodeParser.FindLineStartingWith(lines, "{", lineIndex + 1, 3, true, false, out braceLine))
                                insertLine = braceLine;
                            else
                                insertLine = lineIndex;
                            if (insertLine > -1)
                            {
                                string assertion = StringHelper.LeadingWhiteSpace(lines[insertLine]) + (braceLine > -1 ? CodeConstants.Indent : "") + "//static_assert(";
                                assertionAdded = true;
                                string message = name + " must inherit from ";
                                for (int boundIndex = 0; boundIndex < bounds.Length; boundIndex++)
                                {
                                    if (boundIndex > 0)
                                        assertion += " && ";
                                    string bound = bounds[boundIndex].Trim();
                                    ConvertConstraintType(ref bound);
                                    assertion = assertion + "std::is_base_of<" + bound + ", " + name + ">::value";
                                    // Bounds A, B and C give the message 'T must inherit from A,
                                    // B, and C', and two bounds give 'A and B'.
                                    if (boundIndex > 0)
                                    {
                                        if (bounds.Length == 2)
                                            message += " and ";
                                        else if (bounds.Length > 2)
                                        {
                                            if (boundIndex < bounds.Length - 1)
                                                message += ", ";
                                            else
                                                message += ", and ";
                                        }
                                    }
                                    message += bound;
                                }
                                assertion = assertion + ", \"" + message + "\");";
                                // A blank line is inserted once per call. Each assertion is then
                                // inserted at the same index above it, so with several bounded
                                // parameters the assertions appear in reverse order. Every
                                // insertion shifts all later lines in the list.
                                if (braceLine > -1 && !blankLineInserted)
                                {
                                    blankLineInserted = true;
                                    lines.Insert(insertLine + 1, "");
                                }
                                lines.Insert(insertLine + 1, assertion);
                            }
                        }
                        if (!assertionAdded)
                            ConversionNotes.Add(NoteKind.NoEquivalentToThisGenericConstraint);
                    }
                    // The bound is cut off, so only the name is left for the 'typename' entry.
                    parameters[index] = parameters[index].Substring(0, posExtends).Trim();
                }
                else if (!TextHelper.StartsWith(TextHelper.RemoveWhiteSpace(parameters[index]), name + "<"))
                    break;
            }
            if (index > 0)
                parameterList += ", ";
            parameterList = parameterList + "typename " + parameters[index].Trim();
        }
        // A requires clause that contains '&&' is wrapped in parentheses.
        if (constraints.Length > 0)
        {
            if (constraints.Contains("&&"))
                return "template<" + parameterList + "> requires (" + constraints + ")";
            return "template<" + parameterList + "> requires " + constraints;
        }
        return "template<" + parameterList + ">";
    }

    /// <summary>
    /// Rewrites a method or constructor header in place. It removes strictfp and synchronized,
    /// takes out the throws clause, moves type parameters, optionally turns close into a
    /// destructor, and adds default public. It then rebuilds the line from modifiers, C++ return
    /// type, name and the parameters from ConvertParameters. Any template declaration goes to
    /// templateOutput on its own line. Final and override are appended last, including override
    /// when the signature matches a method of a known base type.
    /// </summary>
    public static void ConvertMethodHeader(ref string line, List<string> lines, int lineIndex, string className, bool isAbstract, bool isPrototype, StringBuilder templateOutput, bool registerParameters, out string templateDeclaration, bool hasOverrideAnnotation, out bool isSynchronized, out int parameterCount, out bool isConstructor, out ReturnTypeInfo returnType, List<string> baseTypes, ConversionFeatures features, bool isCloseMethod)
    {
        parameterCount = 0;
        returnType = null;
        string throwsClause = "";
        if (StringHelper.IndexOfWord(line, "strictfp ", 0, true) > -1)
        {
            line = StringHelper.ReplaceWord(line, "strictfp ", "", false, true);
            ConversionNotes.Add(NoteKind.Strictfp);
        }
        // 'synchronized ' is removed and reported only through isSynchronized; the caller decides
        // what to emit for it.
        if (StringHelper.IndexOfWord(line, "synchronized", 0, true) > -1)
        {
            line = StringHelper.ReplaceWord(line, "synchronized ", "", false, true);
            isSynchronized = true;
        }
        else
            isSynchronized = false;
        // The throws list is cut off the line, keeping a trailing semicolon. Its text is used only
        // to decide whether to add ' noexcept(false)' further down, and it is discarded for
        // prototypes and abstract methods.
        int posThrows = StringHelper.IndexOfCode(line, Keyword.Throws, 0, false, true);
        if (posThrows > -1)
        {
            bool endsWithSemicolon = TextHelper.EndsWithChar(line, ';');
            if (endsWithSemicolon)
                line = line.TrimEnd(';');
            string exceptions = line.Substring(posThrows + Keyword.Throws.Length).Trim();
            throwsClause = " " + Keyword.Throw + "(" + exceptions + ")";
            line = line.Substring(0, posThrows).TrimEnd();
            if (endsWithSemicolon)
                line = line + ";";
        }
        if (isPrototype || isAbstract)
            throwsClause = "";
        isConstructor = false;
        List<string> parameterTypes = new List<string>();
        // Type parameters written before the return type are moved to just before '('. 'public <T>
        // T get()' becomes 'public T get<T>()', so the trailing search below finds them.
        int posOpen = StringHelper.IndexOfCode(line, '(', 0);
        int posAngle = line.IndexOf('<');
        if (posAngle > -1 && posAngle < posOpen)
        {
            int posAngleClose = Brackets.MatchingCloseAngle(line, posAngle);
            if (posAngleClose > -1 && LineInfo.IsMethodHeaderPrefix(line.Substring(0, posAngle).Trim()))
            {
                // When the list is glued to the previous word but followed by a space, that space
                // is removed first and posOpen moves back by one.
                if (line[posAngleClose + 1] == ' ')
                {
                    if (posAngle <= 0 || line[posAngle - 1] != ' ')
                    {
                        line = line.Remove(posAngleClose + 1, 1);
                        posOpen--;
                    }
                }
                string typeParameters = line.Substring(posAngle, 1 + posAngleClose - posAngle);
                line = line.Insert(posOpen, typeParameters);
                line = line.Remove(posAngle, typeParameters.Length);
                if (line[posAngle] == ' ')
                    line = line.Remove(posAngle, 1);
                if (posAngle > 0 && line[posAngle - 1] != ' ')
                    line = line.Insert(posAngle, " ");
                StringHelper.CollapseSpaces(ref line);
                posOpen = line.IndexOf('(');
            }
        }
        templateDeclaration = "";
        int posTypeParameters;
        // Takes the last '<' before '(', or in the whole line when there is no '(', and walks
        // outward while that position is inside angle brackets. For 'get<Map<K, V>>(' it stops at
        // the '<' after get.
        if (posOpen == -1)
            posTypeParameters = StringHelper.LastIndexOfCode(line, '<', -1);
        else
            posTypeParameters = StringHelper.LastIndexOfCode(line, '<', posOpen);
        if (posTypeParameters > 0)
        {
            int posPrevious;
            for (; Brackets.IsInside(line, posTypeParameters, BracketKind.Angle); posTypeParameters = posPrevious)
            {
                if (App.IsStopping)
                    return;
                posPrevious = StringHelper.LastIndexOfCode(line, '<', posTypeParameters - 1);
                if (posPrevious <= -1)
                    break;
            }
        }
        if (posTypeParameters > -1)
        {
            int posClose = Brackets.MatchingCloseAngle(line, posTypeParameters);
            if (posClose > -1)
            {
                // The list counts as the method's type parameters only when it ends the line (with
                // no '(') or ends one or two characters before '('. It is then cut out and
                // converted. Otherwise, for example for a generic return type, a space is put
                // after '>' if another character follows directly.
                if (posOpen == -1 && posClose == line.Length - 1 || posOpen > -1 && (posClose == posOpen - 1 || posClose == posOpen - 2))
                {
                    string typeParameters = line.Substring(posTypeParameters, 1 + posClose - posTypeParameters);
                    if (posClose != line.Length - 1)
                        line = line.Substring(0, posTypeParameters) + line.Substring(posClose + 1);
                    else
                        line = line.Substring(0, posTypeParameters);
                    templateDeclaration = ConvertTypeParameters(typeParameters, lines, lineIndex);
                }
                else if (posClose + 1 < line.Length && line[posClose + 1] != ' ' && line[posClose + 1] != '.')
                    line = line.Insert(posClose + 1, " ");
            }
        }
        // The same spacing is applied to the first angle list of the line, so 'List<T>foo' becomes
        // 'List<T> foo'; a '.' after the list stays attached.
        if (line.IndexOf('<') > 0)
        {
            int posFirstAngle = line.IndexOf('<');
            int posFirstClose = Brackets.MatchingCloseAngle(line, posFirstAngle);
            if (posFirstClose > -1 && posFirstClose + 1 < line.Length && line[posFirstClose + 1] != ' ' && line[posFirstClose + 1] != '.')
                line = line.Insert(posFirstClose + 1, " ");
        }
        // With close-to-destructor conversion, a method the caller flags as close becomes 'public
        // virtual ~ClassName()', without virtual when it is final. The method returns early, with
        // returnType null and parameterCount 0. Outside a class, a placeholder class name and a
        // note are used.
        if (Options.Conversion.ConvertCloseToDestructor)
        {
            if (isCloseMethod)
            {
                bool isFinal = StringHelper.IndexOfWord(line, Keyword.Final, 0, true) > -1;
                if (className.Length > 0)
                {
                    line = StringHelper.LeadingWhiteSpace(line) + Keyword.Public + " " + (!isFinal ? Keyword.Virtual + " " : "") + "~" + className + "()";
                    return;
                }
                ConversionNotes.Add(NoteKind.DestructorOutsideOfClass);
                line = StringHelper.LeadingWhiteSpace(line) + Keyword.Public + " " + (!isFinal ? Keyword.Virtual + " " : "") + "~ " + CodeConstants.UnknownClassName + "()";
                return;
            }
        }
        // For non-prototypes without an access modifier, public is added when the class name does
        // not appear before '(', or when it does and the line has no static. With no class name,
        // nothing is added.
        if (!isPrototype)
        {
            bool addPublic;
            if (LineInfo.AccessModifierOf(line).Length == 0)
            {
                if (className.Length > 0)
                {
                    int posClassName = StringHelper.IndexOfCode(line, className, 0, false, true);
                    if (posClassName > -1 && posClassName < posOpen)
                        addPublic = StringHelper.IndexOfWord(line, Keyword.Static, 0, true) == -1;
                    else
                        addPublic = true;
                }
                else
                    addPublic = false;
            }
            else
                addPublic = false;
            AddDefaultAccess(ref line, addPublic);
        }
        string indent = StringHelper.LeadingWhiteSpace(line);
        if (isAbstract)
            line = StringHelper.ReplaceWord(line, Keyword.Abstract + " ", "", false, true);
        string returnTypeText = "";
        string returnTypeName = "";
        string returnGeneric = "";
        string returnArrays = "";
        string methodName = "";
        // header is the text before '('. Its last word is the method name, and its word count,
        // split on spaces outside brackets, is used to detect constructors written outside a
        // class.
        int posParameters = StringHelper.IndexOfCode(line, '(', 0);
        if (posParameters > -1)
        {
            string header = line.Substring(0, posParameters).Trim();
            methodName = Words.LastWord(header, -1);
            bool constructorOutsideClass = false;
            int wordCount = StringHelper.SplitOutsideBrackets(header, ' ', false).Length;
            // With no class name, a one-word header such as 'Foo(', or a two-word header with an
            // access modifier or a static before '(', is taken as a constructor outside a class
            // and gets a note.
            if (className.Length == 0 && wordCount <= 2)
            {
                if (wordCount == 2)
                {
                    int posStatic = StringHelper.IndexOfWord(line, Keyword.Static, 0, true);
                    if (LineInfo.HasAccessModifier(line) || posStatic > -1 && posStatic < posParameters)
                        constructorOutsideClass = true;
                }
                else if (wordCount == 1)
                    constructorOutsideClass = true;
                if (constructorOutsideClass)
                    ConversionNotes.Add(NoteKind.ConstructorOutsideOfClass);
            }
            // Inside a class, a method named like the class with no void anywhere in the line is a
            // constructor.
            if (constructorOutsideClass || methodName == className && StringHelper.IndexOfWord(line, Keyword.Void, 0, true) == -1)
                isConstructor = true;
            string prefix = header.Substring(0, header.Length - methodName.Length).Trim();
            string modifiersText;
            if (isConstructor)
            {
                returnTypeText = "";
                modifiersText = prefix.Trim();
            }
            else
            {
                // SyntaxHelper.ReturnTypeOf takes the return type from the prefix, whatever comes
                // before it is kept as the modifiers, and the generic lists inside the return type
                // are converted. An empty modifier text becomes public unless the header is a
                // prototype.
                returnTypeText = SyntaxHelper.ReturnTypeOf(prefix);
                modifiersText = prefix.Substring(0, prefix.Length - returnTypeText.Length).Trim();
                ConvertGenericArgumentLists(ref returnTypeText);
            }
            if (modifiersText.Length == 0 && !isPrototype)
                modifiersText = Keyword.Public;
            string parameters = Brackets.ContentsOf(line, posParameters);
            string convertedParameters = "";
            // ConvertParameters can extend templateDeclaration with wildcard parameters, so the
            // template is written only after it returns. A requires clause switches the features
            // to C++20.
            if (parameters.Length > 0)
                convertedParameters = ConvertParameters(parameters, out parameterCount, isAbstract, isPrototype, className, ref templateDeclaration, registerParameters, false, -1, isConstructor, parameterTypes);
            if (Generics.UsesRequires(templateDeclaration))
                features.UseCpp20();
            if (isConstructor)
            {
                if (templateDeclaration.Length > 0)
                    templateOutput.Append("\r\n" + indent + templateDeclaration);
                line = indent + (modifiersText.Length > 0 ? modifiersText + " " : "") + methodName + "(" + convertedParameters + ")";
            }
            else if (returnTypeText == Keyword.Void)
            {
                if (templateDeclaration.Length > 0)
                    templateOutput.Append("\r\n" + indent + templateDeclaration);
                line = indent + (modifiersText.Length > 0 ? modifiersText + " " : "") + Keyword.Void + " " + methodName + "(" + convertedParameters + ")";
                // Abstract methods become pure virtual: ' = 0' is appended, and 'virtual' is put
                // in front unless a template declaration exists or virtual is already there. C++
                // does not allow virtual member templates.
                if (isAbstract)
                {
                    if (templateDeclaration.Length == 0 && StringHelper.IndexOfWord(line, Keyword.Virtual, 0, true) == -1)
                        line = indent + Keyword.Virtual + " " + line.Trim();
                    line = line + " = 0";
                }
            }
            else
            {
                // Non-void return types: arrays become a vector type followed by
                // Pointers.Spaced("*"), pointer types are wrapped in shared_ptr when that option
                // is on, and any other type is followed by its pointer suffix. returnType passes
                // the converted type, generic and array parts back to the caller.
                CodeParser.SplitType(returnTypeText, out returnTypeName, out returnGeneric, out returnArrays);
                string convertedType = TypeNames.Convert(returnTypeName);
                string pointer = Pointers.PointerSuffix(convertedType, false);
                returnType = new ReturnTypeInfo(convertedType, returnGeneric, returnArrays);
                string cppReturnType;
                if (returnArrays.Length > 0)
                    cppReturnType = Pointers.VectorType(convertedType, returnArrays, returnGeneric, pointer) + Pointers.Spaced("*");
                else
                {
                    string fullType = convertedType + returnGeneric;
                    if (Options.Instance.UseSharedPtr(pointer))
                        cppReturnType = "std::shared_ptr<" + fullType.Replace(".", "::") + "> ";
                    else
                        cppReturnType = fullType.Replace(".", "::") + Pointers.Spaced(pointer);
                }
                if (templateDeclaration.Length > 0)
                    templateOutput.Append("\r\n" + indent + templateDeclaration);
                // 'typename' is put in front of a return type containing '>::', such as 'Map<K,
                // V>::Entry'.
                if (cppReturnType.Contains(">::"))
                    line = indent + (modifiersText.Length > 0 ? modifiersText + " " : "") + "typename " + cppReturnType + methodName + "(" + convertedParameters + ")";
                else
                    line = indent + (modifiersText.Length > 0 ? modifiersText + " " : "") + cppReturnType + methodName + "(" + convertedParameters + ")";
                if (isAbstract)
                {
                    if (templateDeclaration.Length == 0 && StringHelper.IndexOfWord(line, Keyword.Virtual, 0, true) == -1)
                        line = indent + Keyword.Virtual + " " + line.Trim();
                    line = line + " = 0";
                }
            }
            if (throwsClause.Length > 0 && Options.Conversion.ThrowsHandling == ThrowsHandling.NoexceptFalse)
                line = line + " noexcept(false)";
            // Only abstract methods and prototypes end with ';' at this step; constructors never
            // do.
            if (!isConstructor && (isAbstract || isPrototype))
                line = line + ";";
        }
        // final moves from the modifiers to the end of the signature, where C++ writes it after
        // the parameter list.
        if (StringHelper.IndexOfWord(line, Keyword.Final, 0, true) > -1)
        {
            line = StringHelper.ReplaceWord(line, Keyword.Final + " ", "", false, true);
            line = line + " " + Keyword.Final;
        }
        // Methods annotated with @Override get override unless Pointers.CannotOverride rejects it
        // or the registry reports a static method.
        if (hasOverrideAnnotation && !Pointers.CannotOverride(line, methodName) && !TypeRegistry.Instance.IsStaticMethod(line))
            line = line + " " + Keyword.Override;
        // Without the annotation, override is still added when a known base type has a matching
        // method. The signature is the parameter types run together, so (String s, int[] a) gives
        // 'Stringint[]'. The first match stops the search.
        if (!isConstructor && baseTypes != null && parameterTypes != null)
        {
            bool overridesBase = false;
            foreach (string baseType in baseTypes)
            {
                bool isGeneric;
                string genericPart, genericSignature, baseName, signature, returnSignature;
                if (TextHelper.EndsWithChar(baseType, '>'))
                {
                    isGeneric = true;
                    int posBaseAngle = baseType.IndexOf('<');
                    genericPart = baseType.Substring(posBaseAngle);
                    baseName = baseType.Substring(0, posBaseAngle).TrimEnd();
                }
                else
                {
                    isGeneric = false;
                    genericPart = "";
                    baseName = baseType;
                }
                // For a generic base such as 'Base<Foo>', a parameter type equal to the converted
                // inner type, or ending in '.' plus it, is written as 'T' in the signature.
                if (isGeneric)
                {
                    string argumentName, argumentGeneric, argumentArrays;
                    CodeParser.SplitType(GenericArgs.Inner(genericPart), out argumentName, out argumentGeneric, out argumentArrays);
                    genericSignature = TypeNames.Convert(argumentName) + argumentGeneric + argumentArrays;
                }
                else
                    genericSignature = "";
                signature = "";
                foreach (string parameterType in parameterTypes)
                {
                    if (isGeneric && genericSignature.Length > 0)
                    {
                        if (parameterType == genericSignature || TextHelper.EndsWith(genericSignature, "." + parameterType))
                            signature += "T";
                        else
                            signature += parameterType;
                    }
                    else
                        signature += parameterType;
                }
                if (returnTypeName.Length > 0)
                {
                    // The return signature is the Java return type name plus its arrays, with '`'
                    // added when it has generic arguments, or 'void' when there is no return type
                    // name.
                    returnSignature = returnTypeName + returnArrays;
                    if (returnGeneric.Length > 0)
                        returnSignature += "`";
                }
                else
                    returnSignature = "void";
                if (SymbolTable.Instance.IsKnownClass(baseName))
                {
                    // The number of type arguments of the base type also has to match, together
                    // with the method name, parameter count and both signatures.
                    int typeParameterCount = genericPart.Length > 0 ? GenericArgs.Count(genericPart) : 0;
                    if (SymbolTable.Instance.HasMethod(baseName, typeParameterCount, methodName, parameterCount, signature, returnSignature, false))
                    {
                        overridesBase = true;
                        break;
                    }
                }
            }
            if (overridesBase && !hasOverrideAnnotation)
                line = line + " " + Keyword.Override;
        }
    }

    /// <summary>
    /// Converts a Java parameter list into C++ text and returns it, setting parameterCount to the
    /// number of top-level comma items. Each parsed parameter adds its Java type, arrays and a '`'
    /// for generics to parameterTypes, for override matching. Wildcard generics become template
    /// parameters T1, T2 and so on, added to templateDeclaration. Items that fail to parse are
    /// written back as TryParseParameter left them.
    /// </summary>
    public static string ConvertParameters(string parameters, out int parameterCount, bool isAbstract, bool isPrototype, string className, ref string templateDeclaration, bool registerParameters, bool useBlockLevel, int blockLevel, bool isConstructor, List<string> parameterTypes)
    {
        if (parameters.Length == 0)
        {
            parameterCount = 0;
            return "";
        }
        string result = "";
        int wildcardCount = 0;
        string[] items = StringHelper.SplitOutsideBrackets(parameters, ',', false);
        // The count includes items that later fail to parse, and the copy-constructor check below
        // depends on it.
        parameterCount = items.Length;
        for (int index = 0; index < parameterCount; index++)
        {
            string parameter = items[index].Trim();
            string name, dataType, arrayBrackets, javaGeneric, genericArguments, originalType;
            bool isVarArgs, isFinal;
            if (Declaration.TryParseParameter(ref parameter, out name, out dataType, out arrayBrackets, out javaGeneric, out genericArguments, out originalType, out isVarArgs, out isFinal))
            {
                if (parameterTypes != null)
                    parameterTypes.Add(originalType + arrayBrackets + (javaGeneric.Length > 0 ? "`" : ""));
                // Varargs: a wrapper type without generics is unwrapped by BoxedTypes.Unwrap. With
                // vectors the parameter is a reference to a vector nested once per bracket pair,
                // so brackets '[]' give 'std::vector<T> &name'; otherwise it is written as 'T
                // name[]'. This path adds its own ', ' and skips the separator at the end of the
                // loop.
                if (isVarArgs)
                {
                    if (index > 0)
                        result += ", ";
                    if (BoxedTypes.IsWrapper(dataType) && genericArguments.Length == 0)
                        dataType = BoxedTypes.Unwrap(dataType);
                    if (Options.Instance.UseVectors)
                    {
                        int dimensions = Brackets.CountPairs(arrayBrackets, BracketKind.Square);
                        result = result + StringHelper.Repeat(dimensions, "std::vector<") + dataType + genericArguments + StringHelper.Repeat(dimensions, ">") + " &" + name;
                        continue;
                    }
                    result = result + dataType + genericArguments + " " + name + arrayBrackets;
                    continue;
                }
                bool passByReference = false;
                bool isString = false;
                if (dataType == "std::wstring" && arrayBrackets.Length == 0)
                    isString = true;
                if (genericArguments.Length > 0)
                {
                    // In constructors, '? extends ' is removed with a note, so 'List<? extends
                    // Shape>' becomes 'List<Shape>'. Each remaining '?' becomes a new name T1, T2
                    // and so on, counting across the whole list, and is registered with
                    // TypeRegistry. The first one creates templateDeclaration; later ones are
                    // inserted before its closing '>'. The argument list becomes just those names,
                    // so '<?, ?>' turns into '<T1, T2>'.
                    if (genericArguments.IndexOf('?') > -1)
                    {
                        if (isConstructor && TextHelper.IndexOf(genericArguments, "? extends ") > -1)
                        {
                            ConversionNotes.Add(NoteKind.WildcardGenericsInConstructorParametersSimplified);
                            genericArguments = genericArguments.Replace(" ? extends ", "");
                            genericArguments = genericArguments.Replace("? extends ", "");
                        }
                        string templateArguments = "";
                        int posWildcard = -1;
                        while ((posWildcard = genericArguments.IndexOf('?', posWildcard + 1)) > -1)
                        {
                            wildcardCount++;
                            string templateName = "T" + wildcardCount.ToString();
                            TypeRegistry.Instance.AddTemplateParameter(templateName);
                            string template = ConvertTypeParameters(TextHelper.ReplaceAt(genericArguments, posWildcard, "?".Length, templateName), null, -1);
                            if (templateDeclaration.Length == 0)
                                templateDeclaration = template;
                            else
                            {
                                int posAngle = templateDeclaration.IndexOf('<');
                                int posClose = Brackets.MatchingCloseAngle(templateDeclaration, posAngle);
                                templateDeclaration = templateDeclaration.Insert(posClose, ", typename " + templateName);
                                int posWhere = StringHelper.IndexOfWord(template, "where", 0, true);
                                if (posWhere > -1)
                                    templateDeclaration = templateDeclaration + " " + template.Substring(posWhere);
                            }
                            if (templateArguments.Length > 0)
                                templateArguments += ", ";
                            templateArguments += templateName;
                        }
                        if (templateArguments.Length > 0)
                            genericArguments = "<" + templateArguments + ">";
                    }
                    else
                    {
                        // Non-wildcard arguments are converted, and Pointers.IsPassedByReference
                        // may then choose pass by reference.
                        ConvertGenericArgumentLists(ref genericArguments);
                        if (Pointers.IsPassedByReference(dataType, genericArguments))
                            passByReference = true;
                    }
                }
                // The suffix is '&' for by-reference generics, for strings when
                // PassStringsByReference is on, and for collections when
                // PassCollectionsByReference is on; otherwise it is the type's pointer suffix.
                string pointer;
                if (passByReference)
                    pointer = "&";
                else if (isString && Options.Instance.PassStringsByReference)
                    pointer = "&";
                else if (Types.IsCollection(dataType) && Options.Instance.PassCollectionsByReference)
                    pointer = "&";
                else
                    pointer = Pointers.PointerSuffix(dataType, false);
                parameter = "";
                bool isConst = isFinal;
                bool isCopyConstructor = false;
                // Array parameters use the vector type plus '*'. Prototypes and abstract
                // declarations without parameter names get only '*', plus 'const' for final
                // parameters, with no name.
                if (arrayBrackets.Length > 0)
                {
                    parameter += Pointers.VectorType(dataType, arrayBrackets, genericArguments, pointer);
                    if ((isPrototype || isAbstract) && !Options.Instance.ParameterNamesInDeclarations)
                        parameter = parameter + "*" + (isConst ? "const" : "");
                    else
                        parameter = parameter + Pointers.Spaced("*") + (isConst ? "const " : "") + name;
                }
                else if (Options.Instance.UseSharedPtrForParameter(pointer, dataType))
                    parameter = "std::shared_ptr<" + dataType.Replace(".", "::") + genericArguments + "> " + name;
                else
                {
                    // A constructor with exactly one parameter of its own class type counts as a
                    // copy constructor. Pointers.GetParameterQualifiers then decides whether const
                    // goes in front and whether to pass by reference.
                    isCopyConstructor = isConstructor && parameterCount == 1 && className == dataType;
                    bool addConst, passAsReference;
                    Pointers.GetParameterQualifiers(dataType, isString, passByReference, false, false, false, isCopyConstructor, out addConst, out passAsReference);
                    if (addConst)
                        parameter = parameter + Keyword.Const + " ";
                    parameter = parameter + dataType.Replace(".", "::") + genericArguments;
                    if ((isPrototype || isAbstract) && !Options.Instance.ParameterNamesInDeclarations)
                    {
                        if (passAsReference)
                            parameter += "&";
                        else
                        {
                            parameter += pointer;
                            // For final parameters, const is written after a pointer suffix,
                            // giving 'T* const', but never after '&'.
                            if (isConst && pointer != "&")
                                parameter += "const";
                        }
                    }
                    else
                    {
                        if (passAsReference)
                            parameter += Pointers.Spaced("&");
                        else
                        {
                            parameter += Pointers.Spaced(pointer);
                            if (isConst && pointer != "&")
                                parameter += "const ";
                        }
                        parameter += name;
                    }
                }
                // Registered parameters become variables at block level 0, or at blockLevel when
                // useBlockLevel is set. If the symbol table gives a new name, that name replaces
                // the original in the emitted text.
                if (registerParameters)
                {
                    Variable variable = SymbolTable.Instance.AddVariable(name, dataType, useBlockLevel ? blockLevel : 0, false, javaGeneric, arrayBrackets, false, originalType, false, false, false, true, isCopyConstructor);
                    if (isPrototype)
                        ConversionNotes.AddText("The parameter " + name + " was renamed since it is a keyword");
                    if (variable != null && variable.NewName.Length > 0)
                        parameter = StringHelper.ReplaceWord(parameter, name, variable.NewName, false, true);
                }
            }
            if (index > 0)
                result += ", ";
            result += parameter;
        }
        return result;
    }

    /// <summary>
    /// Rewrites 'for (Type x : collection)' two ways. line becomes an iterator loop using
    /// 'CollectionType&lt;args&gt;::const_iterator' from begin() to end(), and rangeBasedLine gets
    /// a range-based for. The element variable is registered one level deeper than blockLevel,
    /// together with whether it walks map keys or values.
    /// </summary>
    public static void ConvertForEach(ref string line, int blockLevel, out string rangeBasedLine)
    {
        rangeBasedLine = "";
        // The first ':' after 'for' that is not part of '::' separates the declaration from the
        // collection, so 'for (std::string s : list)' skips the scope operator.
        int posColon = StringHelper.IndexOfCode(line, Keyword.For, 0, false, true);
        while ((posColon = StringHelper.IndexOfCode(line, ':', posColon + 1)) > -1)
        {
            if (line[posColon + 1] != ':')
                break;
            posColon++;
        }
        int posOpen = line.IndexOf('(');
        int posStart = posOpen + 1;
        string variableName;
        bool hasGenericArguments;
        string modifiers, dataType, arrayBrackets;
        List<string> names;
        bool hasNewInitializer;
        List<string> initializers;
        string javaGenericArguments, genericArguments;
        bool isFinal, isTransient;
        List<string> nameArrayBrackets;
        bool hasNameArrayBrackets;
        string originalType;
        bool usesVar;
        // If the declaration does not parse, variableName is empty and both loop forms are still
        // built.
        if (Declaration.TryParse(line.Substring(posStart, posColon - posStart).Trim(), false, out modifiers, out dataType, out arrayBrackets, out names, out hasNewInitializer, out initializers, out javaGenericArguments, out genericArguments, out isFinal, out isTransient, out nameArrayBrackets, out hasNameArrayBrackets, out originalType, out usesVar))
        {
            variableName = names[0];
            hasGenericArguments = genericArguments.Length > 0;
        }
        else
        {
            variableName = "";
            hasGenericArguments = false;
        }
        int posClose = Brackets.MatchingClose(line, posOpen);
        // Without a matching ')', line is left as it was and rangeBasedLine stays empty.
        if (posClose == -1)
            return;
        string collection = line.Substring(posColon + 1, posClose - (posColon + 1)).Trim();
        bool isAuto = false;
        if (usesVar)
            isAuto = true;
        else if (hasNewInitializer && arrayBrackets.Length == 0 && Types.Category(dataType) == TypeCategory.Object && !Options.Instance.UseStdAny)
        {
            dataType = "var";
            isAuto = true;
        }
        string pointer = "";
        // Element types with generic arguments get '*' as their suffix, and the space before their
        // argument list is removed in the line.
        if (hasGenericArguments)
        {
            pointer = "*";
            line = StringHelper.Replace(line, dataType + " " + genericArguments, dataType + genericArguments, false, false, true);
        }
        else if (!usesVar || !(isAuto || dataType == "var"))
            pointer = Pointers.PointerSuffix(dataType, false);
        string typeName, generic, arrays;
        string collectionType = "";
        string collectionGeneric = "";
        bool iteratesKeys = false;
        bool iteratesValues = false;
        string dereference, iteratorType;
        // For keySet(), values() and entrySet(), the loops walk the map itself. With var, the
        // element type becomes argument 0, argument 1 or java.util.Map.Entry. Example: 'for (var k
        // : ages.keySet())' with ages a Map<String, Integer> gives k the converted String type.
        if (TextHelper.EndsWith(collection, ".keySet()"))
        {
            string map = collection.Substring(0, collection.Length - ".keySet()".Length);
            if (Types.TryGetDataType(map, out typeName, out generic, out arrays, false, true))
            {
                collectionType = typeName;
                collectionGeneric = generic;
                collection = map;
                iteratesKeys = true;
                if (usesVar && generic.Length > 0)
                {
                    originalType = GenericArgs.ArgumentAt(generic, 0);
                    dataType = TypeNames.Convert(originalType);
                }
            }
        }
        else if (TextHelper.EndsWith(collection, ".values()"))
        {
            string map = collection.Substring(0, collection.Length - ".values()".Length);
            if (Types.TryGetDataType(map, out typeName, out generic, out arrays, false, true))
            {
                collectionType = typeName;
                collectionGeneric = generic;
                collection = map;
                iteratesValues = true;
                if (usesVar && generic.Length > 0)
                {
                    originalType = GenericArgs.ArgumentAt(generic, 1);
                    dataType = TypeNames.Convert(originalType);
                }
            }
        }
        else if (TextHelper.EndsWith(collection, ".entrySet()"))
        {
            string map = collection.Substring(0, collection.Length - ".entrySet()".Length);
            if (Types.TryGetDataType(map, out typeName, out generic, out arrays, false, true))
            {
                collectionType = typeName;
                collectionGeneric = generic;
                collection = map;
                if (usesVar)
                {
                    originalType = "java.util.Map.Entry";
                    dataType = "java.util.Map.Entry";
                }
            }
        }
        // Otherwise the collection's own type is used. With var, the element type is the array
        // element type for arrays, char for a non-generic string, the first argument of an
        // Iterable, or else the type of 'collection[0]'. If the type cannot be found, it becomes
        // 'unknown'.
        if (collectionType.Length == 0)
        {
            if (Types.TryGetDataType(collection, out typeName, out generic, out arrays, false, true))
            {
                collectionType = typeName;
                collectionGeneric = generic;
                if (usesVar)
                {
                    if (arrays.Length > 0)
                    {
                        originalType = typeName;
                        dataType = TypeNames.Convert(originalType);
                        javaGenericArguments = generic;
                    }
                    else if (generic.Length == 0 && Types.Category(collectionType) == TypeCategory.String)
                    {
                        originalType = "char";
                        dataType = TypeNames.Convert(originalType);
                    }
                    else
                    {
                        string collectionArrays;
                        if (Types.TryGetDataType(collection, out collectionType, out collectionGeneric, out collectionArrays, false, true))
                        {
                            if (collectionGeneric.Length > 0 && (collectionType == "Iterable" || collectionType == "java.lang.Iterable"))
                            {
                                CodeParser.SplitType(GenericArgs.First(collectionGeneric), out typeName, out generic, out arrays);
                                originalType = typeName;
                                dataType = TypeNames.Convert(originalType);
                                genericArguments = generic;
                                arrayBrackets = arrays;
                            }
                            else if (Types.TryGetDataType(collection + "[0]", out typeName, out generic, out arrays, false, true))
                            {
                                originalType = typeName;
                                dataType = TypeNames.Convert(originalType);
                                javaGenericArguments = generic;
                                arrayBrackets = arrays;
                            }
                        }
                    }
                }
            }
            else
                collectionType = "unknown";
        }
        dereference = "";
        // Without smart pointers, a collection whose first identifier is a pointer variable in the
        // symbol table is dereferenced with '*'. Only the range-based form uses this.
        if (!Options.Instance.UseSmartPointers)
        {
            string collectionName = Words.IdentifierAt(collection, 0);
            if (collectionName.Length > 0)
            {
                Variable variable = SymbolTable.Instance.FindVariable(collectionName);
                if (variable != null && variable.TypeInfo.IsPointer)
                    dereference = "*";
            }
        }
        // Collections of unknown type keep the declared element type in the range-based form
        // (shared_ptr, auto, or the type with its pointer suffix); known collections always use
        // auto.
        if (collectionType == "unknown")
        {
            if (Options.Instance.UseSharedPtr(pointer))
                rangeBasedLine = StringHelper.LeadingWhiteSpace(line) + Keyword.For + " (std::shared_ptr<" + dataType.Replace(".", "::") + genericArguments + "> " + variableName + " : " + collection + ")";
            else if (isAuto)
                rangeBasedLine = StringHelper.LeadingWhiteSpace(line) + Keyword.For + " (auto " + variableName + " : " + dereference + collection + ")";
            else
            {
                string elementType = dataType + genericArguments + arrayBrackets + Pointers.Spaced(pointer);
                rangeBasedLine = StringHelper.LeadingWhiteSpace(line) + Keyword.For + " (" + elementType + variableName + " : " + dereference + collection + ")";
            }
        }
        else
            rangeBasedLine = StringHelper.LeadingWhiteSpace(line) + Keyword.For + " (auto " + variableName + " : " + dereference + collection + ")";
        // The iterator is named after the element variable. For names reported as ArrayList with
        // '<String>', this gives 'for (ArrayList<String>::const_iterator s = names.begin(); s !=
        // names.end(); ++s)'.
        iteratorType = collectionType + collectionGeneric + "::const_iterator";
        line = StringHelper.LeadingWhiteSpace(line) + Keyword.For + " (" + iteratorType + " " + variableName + " = " + collection + ".begin(); " + variableName + " != " + collection + ".end(); ++" + variableName + ")";
        SymbolTable.Instance.AddVariable(variableName, dataType, blockLevel + 1, false, javaGenericArguments, arrayBrackets, false, originalType, true, iteratesKeys, iteratesValues, false, false);
    }

    /// <summary>
    /// Replaces each 'x instanceof T' by scanning backward from the end of the text. It becomes
    /// 'static_cast&lt;T&gt;(x) != nullptr' for numeric or char x, or for Object-typed x without
    /// std::any. With std::any, Object x gets a typeid comparison. Any other type, or an unknown
    /// one, gets 'dynamic_cast&lt;T&gt;(x) != nullptr'. Pattern variables are declared before the
    /// statement when possible.
    /// </summary>
    public static void ConvertInstanceOfOperator(ref string java, List<string> lines, int lineIndex, LineConverter.Context context)
    {
        int posInstanceOf = java.Length;
        // The first search starts at java.Length - 1, and each later search starts one before the
        // previous hit. The loop also ends when the position reaches 0.
        while (posInstanceOf > 0 && (posInstanceOf = StringHelper.LastIndexOfCode(java, "instanceof", posInstanceOf - 1, true)) > -1)
        {
            if (App.IsStopping)
                return;

            int posStartRight = posInstanceOf + "instanceof".Length;
            string right = CodeParser.WordFollowing(java, posStartRight, WhiteSpaceOption.None);
            if (right.Length != 0)
            {
                if (App.TrackTypeUsage)
                    TypeUsage.Record(right.Trim());

                int posRight = TextHelper.IndexOf(java, right, posStartRight);
                string left = CodeParser.ExpressionPreceding(java, posInstanceOf, WhiteSpaceOption.None);
                string leftDataType = SymbolTable.Instance.GetExpressionType(left.Trim());
                string rightForCpp = Pointers.ConvertType(right.Trim());
                string castMethod = "";
                string typeIdCheck = "";
                if (leftDataType.Length > 0)
                {
                    if (TypeRegistry.Instance.IsNumericType(leftDataType) || TypeRegistry.Instance.IsCharType(leftDataType))
                    {
                        castMethod = "static_cast";
                    }
                    else if (!Options.Instance.UseStdAny && Types.Category(leftDataType) == TypeCategory.Object)
                    {
                        castMethod = "static_cast";
                    }
                    else if (Options.Instance.UseStdAny && Types.Category(leftDataType) == TypeCategory.Object)
                    {
                        if (Options.Instance.UseSmartPointers)
                            typeIdCheck = left.Trim() + ".type() == typeid(std::shared_ptr<" + right.Trim() + ">)";
                        else
                            typeIdCheck = left.Trim() + ".type() == typeid(" + right.Trim() + ")";
                    }
                    else
                    {
                        castMethod = "dynamic_cast";
                    }
                }
                else
                {
                    castMethod = "dynamic_cast";
                }

                int posRightPart = posRight + right.Length;

                if (posRightPart < java.Length)
                {
                    string possibleVariableName = Words.WordAt(java, posRightPart);
                    // A word after the type that is a possible variable name is treated as a
                    // pattern variable. With context, lines and a valid lineIndex, a non-empty
                    // left expression, and a statement not starting with while, 'T t =
                    // dynamic_cast<...>(x);' is converted and inserted before the statement, and
                    // the whole test becomes 't != nullptr'. Otherwise only a note is added.
                    if (possibleVariableName.Length > 0 && !CppKeyword.IsNotVariableName(possibleVariableName))
                    {
                        if (context != null && lines != null && lineIndex > -1 && CodeParser.ExpressionPreceding(java, posInstanceOf, WhiteSpaceOption.None).Trim().Length > 0 && !StringHelper.StartsWithAt(java, 0, Keyword.While, true, true, true))
                        {
                            StatementInfo statement = CodeParser.GetStatementInfo(java);
                            string declaration = LineConverter.ConvertLine(right + " " + possibleVariableName + " = dynamic_cast<" + rightForCpp + ">(" + left.Trim() + ");", true, context, false);
                            bool inserted;
                            CodeParser.InsertDeclarationBefore(ref java, statement, context.Output, declaration, lines, lineIndex, out inserted, context, "", "");
                            int posLeft = TextHelper.LastIndexOf(java, left.Trim(), posInstanceOf);
                            int posVariableEnd = TextHelper.IndexOf(java, possibleVariableName, posRightPart) + possibleVariableName.Length;
                            java = TextHelper.ReplaceAt(java, posLeft, posVariableEnd - posLeft, possibleVariableName + " != nullptr");
                            continue;
                        }

                        ConversionNotes.Add(NoteKind.InstanceOfOperatorPatternVariable);
                    }
                }

                // The replacement is a text search for 'left instanceof right' written with single
                // spaces. Example: with o of unknown type, 'o instanceof Shape' becomes
                // 'dynamic_cast<C>(o) != nullptr', where C is Pointers.ConvertType("Shape").
                if (typeIdCheck.Length > 0)
                    java = StringHelper.Replace(java, left.Trim() + " instanceof " + right.Trim(), typeIdCheck, false, false, true);
                else
                    java = StringHelper.Replace(java, left.Trim() + " instanceof " + right.Trim(), castMethod + "<" + rightForCpp + ">(" + left.Trim() + ") != " + Keyword.Nullptr, false, false, true);
            }
        }
    }

    /// <summary>
    /// Rewrites each 'new ' in code. Array creations become vector code, raw array code, or a
    /// RectangularArrays helper call, depending on UseVectors and on whether the array is
    /// rectangular. Object creations register includes and drop 'new' in throw statements, where
    /// CanRemoveNew allows, and for primitive non-enum types. Otherwise they become
    /// std::make_shared with smart pointers, or temporaries inside call arguments when the context
    /// allows.
    /// </summary>
    public static void ConvertObjectCreation(ref string code, LineConverter.Context context)
    {
        int posNew = -1;
        while ((posNew = StringHelper.IndexOfWord(code, Keyword.New + " ", posNew + 1, true)) > -1)
        {
            if (App.IsStopping)
                return;
            int posType = posNew + Keyword.New.Length + 1;
            string typeName = Words.WordAt(code.Substring(posType), 0);
            // With no type name after 'new', the search moves on from posNew + 1.
            if (typeName.Length == 0)
                continue;
            int posParenthesis = StringHelper.IndexOfCode(code, '(', posNew);
            int posBracket = StringHelper.IndexOfCode(code, '[', posNew);
            // It is an array creation when a '[' appears after new and before any '('.
            if (posBracket > -1 && (posParenthesis == -1 || posBracket < posParenthesis))
            {
                string pointer = Pointers.PointerSuffix(typeName, false);
                int posBracketsEnd = Brackets.ArrayBracketsEnd(code, posBracket);
                int posInitializer;
                if (StringHelper.NextNonSpaceChar(code, posBracketsEnd + 1) == '{')
                    posInitializer = StringHelper.IndexOfCode(code, "{", posBracketsEnd + 1, false, true);
                else
                    posInitializer = -1;
                string brackets = code.Substring(posBracket, 1 + posBracketsEnd - posBracket);
                string genericArguments;
                bool isRectangular;
                // Raw arrays written 'new T[] {...}' get sized brackets from
                // Pointers.ArraySizeFromInitializer, and the bracket end is found again in the
                // changed code.
                if (brackets == "[]" && posInitializer > -1 && !Options.Instance.UseVectors)
                {
                    string sizedBrackets = Pointers.ArraySizeFromInitializer(code, posInitializer);
                    code = TextHelper.ReplaceAt(code, posBracket, brackets.Length, sizedBrackets);
                    brackets = sizedBrackets;
                    posBracketsEnd = Brackets.ArrayBracketsEnd(code, posBracket);
                }
                int posAngle = StringHelper.IndexOfCode(code, '<', posNew);
                if (posAngle > -1 && posAngle < posBracket)
                {
                    genericArguments = "<" + Brackets.AngleContents(code, posAngle) + ">";
                    genericArguments = ConvertGenericArguments(genericArguments);
                }
                else
                    genericArguments = "";
                // Rectangular means two or more dimensions with a size in the second pair. 'new
                // int[3][4]' is rectangular and 'new int[3][]' is not.
                int dimensions = Brackets.CountPairs(brackets, BracketKind.Square);
                if (dimensions > 1)
                {
                    int posSecond = TextHelper.IndexOf(brackets, "][") + 1;
                    isRectangular = Brackets.ContentsOf(brackets, posSecond).Length > 0;
                }
                else
                    isRectangular = false;
                // Vectors with a rectangular array, and raw arrays that are not rectangular, are
                // handed to Pointers. The two other combinations are handled below.
                if (Options.Instance.UseVectors && isRectangular)
                    Pointers.ConvertRectangularVectorCreation(ref code, posNew, brackets, posBracket, posBracketsEnd, typeName, genericArguments);
                else if (!Options.Instance.UseVectors && !isRectangular)
                    Pointers.ConvertArrayCreation(ref code, posNew, brackets, posBracket, posBracketsEnd, typeName, genericArguments);
                else
                {
                    string vectorType = Pointers.VectorType(typeName, brackets, genericArguments, pointer);
                    // Here a rectangular array whose last size is not '0' becomes
                    // 'RectangularArrays::Method<..>(d1, d2, ...)', and the helper is registered
                    // for that element type and those sizes; 'new int[3][4]' gives the arguments
                    // '3, 4'. In any other multi-dimensional case, only the first bracket pair is
                    // kept.
                    if (dimensions > 1)
                    {
                        int posLastClose = brackets.LastIndexOf(']');
                        int posLastOpen = Brackets.MatchingOpen(brackets, posLastClose);
                        if (posLastOpen > -1)
                        {
                            if (isRectangular && Brackets.ContentsOf(brackets, posLastOpen) != "0")
                            {
                                List<string> dimensionSizes = SyntaxHelper.Dimensions(brackets);
                                string elementName, elementGeneric, elementArrays;
                                CodeParser.SplitType(code.Substring(posType, posBracket - posType).Trim(), out elementName, out elementGeneric, out elementArrays);
                                string elementType = TypeNames.Convert(elementName);
                                string call = RectangularArrays.ClassName + "::" + RectangularArrays.MethodName(elementType) + elementGeneric + "(";
                                for (int dimension = 1; dimension <= dimensionSizes.Count; dimension++)
                                {
                                    if (dimension > 1)
                                        call += ", ";
                                    call += dimensionSizes[dimension - 1];
                                }
                                call += ")";
                                code = TextHelper.ReplaceAt(code, posNew, 1 + posBracketsEnd - posNew, call);
                                RectangularArrays.Register(elementType, elementGeneric, dimensionSizes);
                                ConversionNotes.Add(NoteKind.RectangularArrayInitialization);
                                continue;
                            }
                        }
                        int posFirstClose = Brackets.MatchingClose(brackets, 0);
                        brackets = brackets.Substring(0, posFirstClose + 1);
                    }
                    // sizes collects the characters of brackets without the outer '[' and ']', so
                    // '[n + 1]' gives 'n + 1', while brackets nested inside stay.
                    string sizes = "";
                    for (int index = 0; index < brackets.Length; index++)
                    {
                        char chr = brackets[index];
                        if (chr == '[')
                        {
                            if (index == 0 || !Brackets.IsInside(brackets, index, BracketKind.Square))
                                continue;
                        }
                        else if (chr == ']' && (index == brackets.Length - 1 || !Brackets.IsInside(brackets, index, BracketKind.Square)))
                            continue;
                        sizes += chr.ToString();
                    }
                    sizes = sizes.Trim();
                    bool hasEmptyInitializer;
                    if (posInitializer > -1)
                        hasEmptyInitializer = Brackets.ContentsOf(code, posInitializer).Length == 0;
                    else
                        hasEmptyInitializer = false;
                    string replacement;
                    // 'new V' is used when a non-empty initializer follows and there is no size,
                    // or when the initializer is empty and the size has no comma in code;
                    // otherwise it is 'new V(sizes)'. Example with vectors: 'new int[5]' becomes
                    // 'new ' + VectorType + '(5)'. Double spaces before '{' are then collapsed.
                    if (posInitializer > -1 && sizes.Length == 0 && !hasEmptyInitializer)
                        replacement = Keyword.New + " " + vectorType;
                    else if (hasEmptyInitializer && (sizes.Length == 0 || !StringHelper.ContainsCode(sizes, ",")))
                        replacement = Keyword.New + " " + vectorType;
                    else
                        replacement = Keyword.New + " " + vectorType + "(" + sizes + ")";
                    code = TextHelper.ReplaceAt(code, posNew, 1 + posBracketsEnd - posNew, replacement);
                    code = StringHelper.Replace(code, "  {", " {", false, false, true);
                }
            }
            else
            {
                string convertedType = TypeNames.Convert(typeName);
                string typeArguments = "";
                // Type arguments just before '(', as in 'new Foo<Bar>(', are found by going back
                // from '>' to its matching '<' and converted. Their count is passed to
                // Includes.AddType.
                if (posParenthesis > -1 && StringHelper.PreviousNonSpaceChar(code, posParenthesis - 1) == '>')
                {
                    int posAngleClose = code.LastIndexOf('>', posParenthesis - 1);
                    int posAngleOpen = Brackets.MatchingOpenAngle(code, posAngleClose);
                    if (posAngleOpen > -1)
                    {
                        typeArguments = code.Substring(posAngleOpen, 1 + posAngleClose - posAngleOpen);
                        typeArguments = ConvertGenericArguments(typeArguments);
                    }
                }
                Includes.AddType(convertedType, GenericArgs.Count(typeArguments));
                ExceptionTypes.ConvertCreation(ref code, convertedType, posNew, ref posParenthesis);
                // In a statement that starts with throw, 'new ' is always removed, so the
                // exception is thrown by value. Standard exception types whose argument is a
                // string expression but not a literal get that argument wrapped in
                // wstring_convert(...).to_bytes, chosen by the configured string type; to_bytes
                // returns a narrow std::string. Other exception types get their include added.
                if (StringHelper.StartsWithAt(code, 0, Keyword.Throw, true, true, true))
                {
                    int posAfterNew = posNew + Keyword.New.Length;
                    string exceptionType = Words.WordAt(code, posAfterNew);
                    if (exceptionType.Length > 0 && posParenthesis > -1)
                    {
                        int posArgumentsEnd = Brackets.MatchingClose(code, posParenthesis);
                        if (posArgumentsEnd > -1)
                        {
                            string arguments = Brackets.ContentsOf(code, posParenthesis, posArgumentsEnd);
                            if (ExceptionTypes.IsStandard(exceptionType))
                            {
                                if (!StringHelper.IsStringLiteral(arguments) && Types.IsStringExpression(arguments))
                                {
                                    // The parentheses are searched again because
                                    // ExceptionTypes.ConvertCreation may have changed code.
                                    posParenthesis = code.IndexOf('(', posAfterNew);
                                    posArgumentsEnd = Brackets.MatchingClose(code, posParenthesis);
                                    if (Options.Instance.StringType == StringType.StdWString)
                                        code = TextHelper.ReplaceAt(code, posParenthesis + 1, posArgumentsEnd - posParenthesis - 1, "std::wstring_convert<std::codecvt_utf8<wchar_t>, wchar_t>().to_bytes(" + arguments + ")");
                                    else if (Options.Instance.StringType == StringType.StdU16String)
                                        code = TextHelper.ReplaceAt(code, posParenthesis + 1, posArgumentsEnd - posParenthesis - 1, "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>().to_bytes(" + arguments + ")");
                                    else if (Options.Instance.StringType == StringType.StdU32String)
                                        code = TextHelper.ReplaceAt(code, posParenthesis + 1, posArgumentsEnd - posParenthesis - 1, "std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t>().to_bytes(" + arguments + ")");
                                }
                            }
                            else
                                ExceptionTypes.AddInclude(ref code, exceptionType, context.Includes, arguments);
                        }
                    }
                    code = code.Remove(posNew, Keyword.New.Length + 1);
                }
                else if (Pointers.CanRemoveNew(code, posNew))
                    code = code.Remove(posNew, Keyword.New.Length + 1);
                else if (TypeNames.IsPrimitive(convertedType) && !SymbolTable.Instance.IsEnum(convertedType))
                    code = code.Remove(posNew, Keyword.New.Length + 1);
                else if (Options.Instance.UseSmartPointers)
                {
                    // With smart pointers, 'new Foo<Bar>(' becomes 'std::make_shared<Foo<Bar>>('
                    // and the arguments are kept. If the type's '<' has no matching '>', the
                    // method returns and the rest of code is not converted.
                    int posTypeName = TextHelper.IndexOf(code, typeName, posNew);
                    int posAfterType = posTypeName + typeName.Length;
                    int posTypeEnd;
                    if (posAfterType < code.Length && StringHelper.NextNonSpaceChar(code, posAfterType) == '<')
                    {
                        int posOpenAngle = code.IndexOf('<', posAfterType);
                        int posCloseAngle = Brackets.MatchingCloseAngle(code, posOpenAngle);
                        if (posCloseAngle > -1)
                            posTypeEnd = posCloseAngle;
                        else
                            return;
                    }
                    else
                        posTypeEnd = posAfterType - 1;
                    string fullType = code.Substring(posTypeName, 1 + posTypeEnd - posTypeName);
                    code = TextHelper.ReplaceAt(code, posNew, 1 + posTypeEnd - posNew, "std::make_shared<" + fullType + ">");
                }
                else if (context.ConvertTemporaries && Brackets.IsInside(code, posNew, BracketKind.Round) && !Options.Instance.UseSmartPointers)
                {
                    int posArgumentsEnd = Brackets.MatchingClose(code, posParenthesis);
                    if (posArgumentsEnd > -1 && posArgumentsEnd + 1 < code.Length)
                    {
                        char next = StringHelper.NextNonSpaceChar(code, posArgumentsEnd + 1);
                        if (next == ',' || next == ')')
                        {
                            if (!LineInfo.IsStatement(code) || StringHelper.StartsWithAt(code, 0, Keyword.Return, true, false, true) || StringHelper.StartsWithAt(code, 0, Keyword.While, true, false, true))
                                Pointers.ConvertTemporaryObject(ref code, ref posNew, convertedType, typeArguments, posParenthesis, posArgumentsEnd);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each pair is applied as a whole-word replacement over the text, key to value.
    /// </summary>
    public static void ReplaceSimpleReplacements(ref string java)
    {
        foreach (string javaText in simpleReplacements.Keys)
            java = StringHelper.ReplaceWord(java, javaText, simpleReplacements[javaText], true, true);
    }

    /// <summary>
    /// The reverse of ReplaceSimpleReplacements: each value is turned back into its key, so 'base'
    /// becomes 'super' again.
    /// </summary>
    public static void RestoreSimpleReplacement(ref string javaText)
    {
        foreach (KeyValuePair<string, string> pair in simpleReplacements)
        {
            string cpp = pair.Value;
            string java = pair.Key;

            javaText = StringHelper.ReplaceWord(javaText, cpp, java, true, true);
        }
    }

    /// <summary>
    /// Two passes over C++ casts followed by member access. The first wraps
    /// 'static_cast&lt;T&gt;(x).m' or '-&gt;m' as '(static_cast&lt;T&gt;(x)).m' unless '(' already
    /// comes right before the cast. The second finds each '(static_cast&lt;' or '(dynamic_cast&lt;'
    /// group followed by '.' or '-&gt;', changes '-&gt;' to '.', and hands the target, typed by the
    /// cast type without trailing '*', '&amp;' and spaces, to MethodCallTarget.Convert.
    /// </summary>
    public static void ParenthesizeCasts(ref string code)
    {
        if (code.IndexOf('(') == -1)
            return;
        if (code.IndexOf('<') == -1)
            return;
        int pos = -1;
        int posStaticCast = -1;
        int posDynamicCast = -1;
        // static_cast is searched first, and dynamic_cast only when no static_cast remains. After
        // '(' is inserted, pos++ points at the cast again, so the next search from pos + 1 passes
        // it.
        while ((posStaticCast = StringHelper.IndexOfCode(code, "static_cast<", pos + 1, false, true)) > -1 || (posDynamicCast = StringHelper.IndexOfCode(code, "dynamic_cast<", pos + 1, false, true)) > -1)
        {
            if (App.IsStopping)
                return;
            if (posStaticCast > -1)
                pos = posStaticCast;
            else
                pos = posDynamicCast;
            if (pos == 0 || StringHelper.PreviousNonSpaceChar(code, pos - 1) != '(')
            {
                int posAngle = code.IndexOf('<', pos);
                int posAngleClose = Brackets.MatchingCloseAngle(code, posAngle);
                if (posAngleClose > -1 && StringHelper.NextNonSpaceChar(code, posAngleClose + 1) == '(')
                {
                    int posOpen = code.IndexOf('(', posAngleClose + 1);
                    int posClose = Brackets.MatchingClose(code, posOpen);
                    if (posClose > -1)
                    {
                        int posAfter = posClose + 1;
                        if (posAfter < code.Length)
                        {
                            if (StringHelper.NextNonSpaceChar(code, posAfter) == '.' || StringHelper.StartsWithAt(code, posAfter, "->", false, true, true))
                            {
                                code = code.Insert(posAfter, ")");
                                code = code.Insert(pos, "(");
                                pos++;
                            }
                        }
                    }
                }
            }
        }
        pos = -1;
        while ((posStaticCast = StringHelper.IndexOfCode(code, "(static_cast<", pos + 1, false, true)) > -1 || (posDynamicCast = StringHelper.IndexOfCode(code, "(dynamic_cast<", pos + 1, false, true)) > -1)
        {
            if (App.IsStopping)
                return;
            if (posStaticCast > -1)
                pos = posStaticCast;
            else
                pos = posDynamicCast;
            int posClose = Brackets.MatchingClose(code, pos);
            if (posClose == -1)
                break;
            int posAfter = posClose + 1;
            bool isMemberAccess = StringHelper.NextNonSpaceChar(code, posAfter) == '.';
            if (!isMemberAccess && StringHelper.StartsWithAt(code, posAfter, "->", false, true, true))
            {
                code = TextHelper.ReplaceAt(code, posAfter, "->".Length, ".");
                isMemberAccess = true;
            }
            if (isMemberAccess)
            {
                int posAngle = code.IndexOf('<', pos);
                string castType = Brackets.ContentsOf(code, posAngle);
                castType = castType.TrimEnd('*', '&', ' ');
                if (castType.Length == 0)
                    break;
                string name, generic, arrays;
                CodeParser.SplitType(castType, out name, out generic, out arrays);
                string convertedType = TypeNames.Convert(name);
                MethodCallTarget.Convert(new MethodCallTarget(name, convertedType, generic, arrays, false, false, false, false, new CallInfo(), false), ref code, ref pos, ref posAfter);
            }
        }
    }

    /// <summary>
    /// Converts an import line in place. A static import is commented out with a note, after 'using
    /// namespace' for its namespace is emitted once to the output and, with writeHeader, to header.
    /// A wildcard import becomes 'using namespace pkg;' once per package. A single-type import that
    /// ProcessImport does not handle becomes 'using Alias = qualified::Name;' and is registered
    /// with Includes. skipLine tells the caller to drop the line. With writeHeader, the converted
    /// line is also appended to header, even when the imported name was not found.
    /// </summary>
    public static void ConvertImport(ref string line, LineConverter.Context context, bool writeHeader, StringBuilder header, ImportFilter filter, string sourceFile, out bool skipLine)
    {
        skipLine = false;
        bool notFound = false;
        // Static imports that the filter excludes or the custom options ignore are skipped before
        // anything is emitted.
        if (StringHelper.IndexOfWord(line, Keyword.Static, 0, true) > -1)
        {
            if (filter.IsExcluded(line))
            {
                skipLine = true;
                return;
            }
            if (Options.Custom.IsImportIgnored(line))
            {
                skipLine = true;
                return;
            }
            string namespaceName;
            if (Namespaces.TryGetStaticImportNamespace(Words.WordEndingAt(line.TrimEnd(';', '.', '*'), -1), out namespaceName) && namespaceName.Length > 0 && !Namespaces.IsUsed(namespaceName))
            {
                string usingLine = StringHelper.LeadingWhiteSpace(line) + "using namespace " + namespaceName.Replace(".", "::") + ";";
                context.Output.Append("\r\n" + usingLine);
                if (writeHeader)
                    header.Append("\r\n" + usingLine);
                Namespaces.Add(namespaceName);
            }
            ConversionNotes.Add(NoteKind.ImportStaticCannotBeConverted);
            line = Comments.CommentOut(line);
        }
        else
        {
            if (line.Contains(".*"))
            {
                line = StringHelper.Replace(line, ".*", "", false, false, true);
                string packageName = Words.WordEndingAt(line.TrimEnd(';'), -1);
                // A package already in use is skipped. The package is recorded by Namespaces.Add
                // before the ignore check, so an ignored package still counts as added. A
                // duplicate reported through alreadyAdded is skipped as well.
                if (Namespaces.IsUsed(packageName))
                {
                    skipLine = true;
                    return;
                }
                bool alreadyAdded;
                Namespaces.Add(packageName, out alreadyAdded);
                if (Options.Custom.IsImportIgnored(line))
                {
                    skipLine = true;
                    return;
                }
                if (alreadyAdded)
                {
                    skipLine = true;
                    return;
                }
                // Example: 'import java.util.*;' loses '.*', becomes 'using namespace java.util;',
                // and ends as 'using namespace java::util;' after the final dot replacement.
                line = StringHelper.ReplaceWord(line, "import", Keyword.Using + " " + Keyword.Namespace, false, true);
            }
            else
            {
                // Example: 'import java.util.List;' becomes 'using List = java::util::List;', with
                // the alias taken from the last segment of the name.
                if (line.IndexOf('.') > -1)
                {
                    bool isHandled;
                    LineInfo.ProcessImport(line, context.ImportedTypes, context.ImportAliases, out isHandled);
                    if (isHandled)
                    {
                        skipLine = true;
                        return;
                    }
                    if (writeHeader)
                    {
                        // In header mode the imported name is registered for sourceFile. If the
                        // symbol table rejects it, the line is skipped at the end, after it has
                        // been written to header.
                        string importedName = Words.WordEndingAt(line.TrimEnd(';', ' '), -1);
                        if (!SymbolTable.Instance.AddImport(importedName, sourceFile))
                            notFound = true;
                    }
                    string qualifiedName = Words.WordEndingAt(line.TrimEnd(';'), -1);
                    Includes.AddImport(line, sourceFile, writeHeader, ReferenceEquals(context.Output, header), context.Declarations, false);
                    int typeArgumentCount = 0;
                    Includes.AddType(qualifiedName, typeArgumentCount);
                    string alias = CodeParser.LastSegment(qualifiedName);
                    line = StringHelper.LeadingWhiteSpace(line) + Keyword.Using + " " + alias + " = " + qualifiedName.Replace(".", "::") + ";";
                    if (App.TrackTypeUsage)
                        TypeUsage.Record(qualifiedName);
                }
                // Imports without a dot only have the keyword changed to using.
                line = StringHelper.ReplaceWord(line, "import", Keyword.Using, false, true);
            }
            line = line.Replace(".", "::");
        }
        if (writeHeader)
            header.Append("\r\n" + line);
        if (notFound)
            skipLine = true;
    }

    /// <summary>
    /// Turns a catch header into a catch by const reference. A multi-catch gets a note and only the
    /// final '.' to '::' replacement. A final parameter loses final, with a note. A type-only
    /// parameter gets the name 'e' plus a counter; a named one keeps its name and is registered one
    /// level deeper than context.Blocks.Count. Example: 'catch (IOException ex)' gives 'const X' +
    /// Pointers.Spaced("&amp;") + 'ex', with X from TypeNames.Convert.
    /// </summary>
    public static void ConvertCatch(ref string line, LineConverter.Context context)
    {
        int posOpen = line.IndexOf('(');
        if (posOpen > -1)
        {
            string parameter = Brackets.ContentsOf(line, posOpen);
            if (parameter.IndexOf('|') > -1)
                ConversionNotes.Add(NoteKind.MultiCatch);
            else
            {
                if (TextHelper.StartsWith(parameter, Keyword.Final + " "))
                {
                    parameter = parameter.Substring(Keyword.Final.Length + 1);
                    line = StringHelper.Replace(line, "(final ", "(", false, false, true);
                    ConversionNotes.Add(NoteKind.FinalCatchParameter);
                }
                int posSpace = parameter.IndexOf(' ');
                if (posSpace == -1)
                {
                    // CatchCount only grows, so the generated names e1, e2 and so on do not repeat
                    // within one context.
                    context.CatchCount++;
                    string name, generic, arrays;
                    CodeParser.SplitType(parameter, out name, out generic, out arrays);
                    string exceptionType = TypeNames.Convert(name);
                    string declaration = string.Concat(Keyword.Const + " " + exceptionType + generic + arrays + Pointers.Spaced("&"), "e", context.CatchCount.ToString());
                    line = TextHelper.ReplaceAt(line, posOpen + 1, parameter.Length, declaration);
                    ExceptionTypes.AddInclude(ref line, exceptionType, context.Includes, "");
                }
                else
                {
                    string typeText = parameter.Substring(0, posSpace);
                    string name, generic, arrays;
                    CodeParser.SplitType(typeText, out name, out generic, out arrays);
                    string exceptionType = TypeNames.Convert(name);
                    string cppType = Keyword.Const + " " + exceptionType + generic + arrays + Pointers.Spaced("&");
                    string variableName = parameter.Substring(posSpace + 1);
                    line = StringHelper.Replace(line, typeText + " " + variableName, cppType + variableName, false, false, true);
                    ExceptionTypes.AddInclude(ref line, exceptionType, context.Includes, "");
                    SymbolTable.Instance.AddVariable(variableName, exceptionType, context.Blocks.Count + 1, false, generic, arrays, false, name, false, false, false, false, false);
                }
            }
        }
        line = line.Replace(".", "::");
    }

    /// <summary>
    /// Puts public after the indentation only when addPublic is set and LineInfo finds no access
    /// modifier; otherwise the line is left unchanged.
    /// </summary>
    private static void AddDefaultAccess(ref string line, bool addPublic)
    {
        if (!LineInfo.HasAccessModifier(line))
        {
            if (addPublic)
                line = StringHelper.LeadingWhiteSpace(line) + Keyword.Public + " " + line.Trim();
        }
    }

    /// <summary>
    /// Rewrites C-style casts '(Type) expr' as 'static_cast&lt;C&gt;(expr)', with C from
    /// Pointers.ConvertType, at each '(' that SyntaxHelper.TryParseCast accepts. After a
    /// replacement, pos is moved onto the '(' of the new operand, so the next search looks inside
    /// the operand and finds nested casts. Example: '(int) x' becomes 'static_cast&lt;C&gt;(x)'.
    /// </summary>
    public static void ConvertCasts(ref string javaCode)
    {
        int pos = -1;
        while ((pos = StringHelper.IndexOfCode(javaCode, "(", pos + 1, true, true)) > -1)
        {
            if (App.IsStopping)
                return;
            int posOperand;
            string castType;
            string operand;
            if (SyntaxHelper.TryParseCast(ref javaCode, pos, out posOperand, out castType, out operand))
            {
                int posOperandEnd = posOperand + operand.Length;
                operand = operand.Trim();
                operand = CodeParser.ConvertCastOperand(operand);
                string cppType = Pointers.ConvertType(castType);
                string typeArgument = "<" + cppType + ">";
                string cast = "static_cast" + typeArgument + "(" + operand + ")";
                javaCode = TextHelper.ReplaceAt(javaCode, pos, 1 + posOperandEnd - pos, cast);
                pos += "static_cast".Length + typeArgument.Length;
            }
        }
    }

    /// <summary>
    /// Replaces 'E.values()' with 'H::values()' and 'E.valueOf(s)' with 'H::enumFromString(s)',
    /// where E is an enum known to the symbol table and H is HelperClasses.EnumHelperClassName(E).
    /// Only matches that start a word count, and valueOf needs exactly one non-empty argument. The
    /// replaced text starts at the last occurrence of E before the call.
    /// </summary>
    public static void ConvertEnumHelperCalls(ref string javaCode)
    {
        int pos = -1;
        int posValueOf;
        while ((pos = StringHelper.IndexOfCode(javaCode, "values()", pos + 1, false, true)) > -1)
        {
            if (Words.IsWordStart(javaCode, pos))
            {
                string memberPrefix = MethodCall.GetMemberBeforeDot(javaCode, pos);
                if (SymbolTable.Instance.IsEnum(memberPrefix))
                {
                    int startReplace = TextHelper.LastIndexOf(javaCode, memberPrefix, pos);
                    int posClose = javaCode.IndexOf(')', pos);
                    javaCode = TextHelper.ReplaceAt(javaCode, startReplace, 1 + posClose - startReplace, HelperClasses.EnumHelperClassName(memberPrefix) + "::values()");
                }
            }
        }
        posValueOf = -1;
        while ((posValueOf = StringHelper.IndexOfCode(javaCode, "valueOf(", posValueOf + 1, false, true)) > -1)
        {
            if (Words.IsWordStart(javaCode, posValueOf))
            {
                int posParmBegin = javaCode.IndexOf('(', posValueOf);
                int posParmEnd = Brackets.MatchingClose(javaCode, posParmBegin);
                if (posParmEnd > -1)
                {
                    string singleParm = Brackets.ContentsOf(javaCode, posParmBegin, posParmEnd);
                    if (singleParm.Length > 0 && StringHelper.SplitOutsideBrackets(singleParm, ',', false).Length == 1)
                    {
                        string memberPrefix = MethodCall.GetMemberBeforeDot(javaCode, posValueOf);
                        if (SymbolTable.Instance.IsEnum(memberPrefix))
                        {
                            int startReplace = TextHelper.LastIndexOf(javaCode, memberPrefix, posValueOf);
                            javaCode = TextHelper.ReplaceAt(javaCode, startReplace, 1 + posParmEnd - startReplace, HelperClasses.EnumHelperClassName(memberPrefix) + "::enumFromString(" + singleParm + ")");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Used for both concept and static_assert bounds: wildcards are converted first, then the
    /// qualified type name.
    /// </summary>
    public static void ConvertConstraintType(ref string type)
    {
        Generics.ConvertWildcards(ref type);
        type = TypeNames.ConvertQualified(type);
    }

    /// <summary>
    /// When removeAccess is set, the access modifier word is removed; otherwise a line with no
    /// access modifier gets public after its indentation.
    /// </summary>
    public static void SetAccessModifier(ref string line, bool removeAccess)
    {
        string access = LineInfo.AccessModifierOf(line);
        if (removeAccess)
        {
            if (access.Length > 0)
                line = StringHelper.ReplaceWord(line, access + " ", "", false, true);
        }
        else if (access.Length == 0)
            line = StringHelper.LeadingWhiteSpace(line) + Keyword.Public + " " + line.Trim();
    }

    /// <summary>
    /// Strips the Java-only parts of a class header and returns them through out parameters.
    /// static, final and strictfp are removed, implements goes into interfaces, extends into
    /// baseClass, and type parameters are split off. Access is set or removed, abstract is removed
    /// and reported, and dots become '::'. Interfaces and the base type are registered with
    /// Includes. isLocal is always false here.
    /// </summary>
    public static void ConvertClassHeader(ref string line, bool removeAccess, out string baseClass, out string typeParameters, List<string> interfaces, out bool isLocal, out bool isFinal, out bool isAbstract, out bool isStatic)
    {
        baseClass = "";
        isLocal = false;
        isStatic = StringHelper.IndexOfWord(line, Keyword.Static, 0, true) > -1;
        line = StringHelper.ReplaceWord(line, "strictfp ", "", false, true);
        if (isStatic)
            line = StringHelper.ReplaceWord(line, Keyword.Static + " ", "", false, true);
        if (StringHelper.IndexOfWord(line, Keyword.Final, 0, true) > -1)
        {
            isFinal = true;
            line = StringHelper.ReplaceWord(line, Keyword.Final + " ", "", false, true);
        }
        else
            isFinal = false;
        int posImplements = StringHelper.IndexOfWord(line, Keyword.Implements, 0, true);
        if (posImplements > -1 && !Brackets.IsInside(line, posImplements, BracketKind.Angle))
        {
            foreach (string item in StringHelper.SplitOutsideBrackets(line.Substring(posImplements + Keyword.Implements.Length).Trim(), ',', false))
            {
                string interfaceName = item.Trim();
                // java.io.Closeable, or Closeable when java.io is in use, is dropped when close
                // methods become destructors. Otherwise it is kept as Closeable and the helper
                // interface code is required.
                if (interfaceName == "java.io.Closeable" || interfaceName == "Closeable" && Namespaces.IsUsed("java.io"))
                {
                    if (Options.Conversion.ConvertCloseToDestructor)
                        continue;
                    interfaceName = "Closeable";
                    HelperCode.Require(HelperCodeKind.CloseableInterface);
                }
                interfaces.Add(interfaceName);
                string name, generic;
                CodeParser.SplitTypeAndGeneric(interfaceName, out name, out generic);
                Includes.AddType(name, GenericArgs.Count(generic));
            }
            line = line.Substring(0, posImplements).TrimEnd();
        }
        int posExtends = StringHelper.IndexOfWord(line, Keyword.Extends, 0, true);
        if (posExtends > -1)
        {
            // An extends inside the class's own type parameters, as in 'class Box<T extends Shape>
            // extends Base', is skipped by searching again after the first '>' that follows it.
            if (Brackets.IsInside(line, posExtends, BracketKind.Angle))
            {
                int posAngleClose = TextHelper.IndexOf(line, ">", posExtends);
                posExtends = StringHelper.IndexOfWord(line, Keyword.Extends, posAngleClose, true);
            }
            if (posExtends > -1)
            {
                string baseText = line.Substring(posExtends + Keyword.Extends.Length).Trim();
                // The base class is the first word after extends, and everything from extends
                // onward is cut from the line.
                baseClass = CodeParser.WordFollowing(baseText, -1, WhiteSpaceOption.None);
                line = line.Substring(0, posExtends).TrimEnd();
                string name, generic;
                CodeParser.SplitTypeAndGeneric(baseClass, out name, out generic);
                Includes.AddType(name, GenericArgs.Count(generic));
            }
        }
        // Runs after both clauses are cut off, so only the class's own '<...>' is taken as
        // typeParameters.
        SplitGenericParameters(ref line, out typeParameters);
        SetAccessModifier(ref line, removeAccess);
        isAbstract = StringHelper.IndexOfWord(line, Keyword.Abstract, 0, true) > -1;
        if (isAbstract)
            line = StringHelper.ReplaceWord(line, Keyword.Abstract + " ", "", false, true);
        line = line.Replace(".", "::");
    }

    /// <summary>
    /// Turns an interface header into a class header. final and static are removed, the extends
    /// list is returned as unparsed text in baseInterfaces, type parameters are split off, access
    /// is set or removed, interface becomes class, and dots become '::'.
    /// </summary>
    public static void ConvertInterfaceHeader(ref string line, bool removeAccess, out string typeParameters, out string baseInterfaces)
    {
        baseInterfaces = "";
        line = StringHelper.ReplaceWord(line, Keyword.Final + " ", "", false, true);
        line = StringHelper.ReplaceWord(line, Keyword.Static + " ", "", false, true);
        int posExtends = StringHelper.IndexOfWord(line, Keyword.Extends, 0, true);
        if (posExtends > -1)
        {
            if (Brackets.IsInside(line, posExtends, BracketKind.Angle))
            {
                int posAngleClose = TextHelper.IndexOf(line, ">", posExtends);
                posExtends = StringHelper.IndexOfWord(line, Keyword.Extends, posAngleClose, true);
            }
            if (posExtends > -1)
            {
                baseInterfaces = line.Substring(posExtends + Keyword.Extends.Length).Trim();
                line = line.Substring(0, posExtends).TrimEnd();
            }
        }
        SplitGenericParameters(ref line, out typeParameters);
        SetAccessModifier(ref line, removeAccess);
        line = StringHelper.Replace(line, Keyword.Interface, Keyword.Class, false, false, true);
        line = line.Replace(".", "::");
    }

    /// <summary>
    /// Everything from the first '&lt;' goes to typeParameters, so 'public class Box&lt;T&gt;'
    /// becomes 'public class Box' with '&lt;T&gt;'. Callers remove extends and implements first so
    /// that base type arguments are not included.
    /// </summary>
    private static void SplitGenericParameters(ref string line, out string typeParameters)
    {
        int posAngle = line.IndexOf('<');
        if (posAngle == -1)
        {
            typeParameters = "";
            return;
        }
        typeParameters = line.Substring(posAngle).Trim();
        line = line.Substring(0, posAngle).TrimEnd();
    }

    /// <summary>
    /// At each occurrence of CppKeyword.ScopeResolutionComment, the word that follows is checked.
    /// When that word is followed by '(', possibly after a type-argument list, the call range is
    /// found and converted by MethodCallTarget.Convert with that word as the target type. Returns
    /// at once when the code has no '.'.
    /// </summary>
    public static void RemoveScopeResolution(ref string javaCode)
    {
        if (javaCode.IndexOf('.') == -1)
            return;

        int pos = -1;
        while ((pos = StringHelper.IndexOfWord(javaCode, CppKeyword.ScopeResolutionComment, pos + 1, true)) > -1)
        {
            if (App.IsStopping)
                return;

            int posReplace = pos + CppKeyword.ScopeResolutionComment.Length;
            if (posReplace != javaCode.Length)
            {
                char chr = StringHelper.NextNonSpaceChar(javaCode, posReplace);
                switch (chr)
                {
                    // Occurrences followed directly by '(' or '=' are not call targets and are
                    // skipped.
                    case '(':
                    case '=':
                        continue;
                }

                string right = Words.WordAt(javaCode, posReplace + 1);
                if (right.Length == 0)
                    continue;

                int posMethodStart = javaCode.IndexOf('(', pos);
                if (posMethodStart == -1)
                    continue;

                string typeArguments;
                int posOpen;
                int posRightEnd = TextHelper.IndexOf(javaCode, right, posReplace + 1) + right.Length;
                char next = StringHelper.NextNonSpaceChar(javaCode, posRightEnd);
                if (next == '<')
                {
                    int posAngle = javaCode.IndexOf('<', posRightEnd);
                    int posAngleClose = Brackets.MatchingCloseAngle(javaCode, posAngle);
                    if (StringHelper.NextNonSpaceChar(javaCode, posAngleClose + 1) != '(')
                        continue;
                    posOpen = javaCode.IndexOf('(', posAngleClose + 1);
                    typeArguments = javaCode.Substring(posAngle, 1 + posAngleClose - posAngle);
                }
                else
                {
                    if (next != '(')
                        continue;
                    posOpen = posMethodStart;
                    typeArguments = "";
                }

                int posCallStart, posCallEnd;
                if (CodeParser.TryGetCallRange(ref javaCode, ref pos, ref posOpen, out posCallStart, out posCallEnd))
                {
                    string convertedType = TypeNames.Convert(right);
                    MethodCallTarget target = new MethodCallTarget(right, convertedType, typeArguments, "", false, false, false, false, new CallInfo(), false);
                    int posAfterCall = posCallEnd + 1;
                    MethodCallTarget.Convert(target, ref javaCode, ref posCallStart, ref posAfterCall);
                }
            }
        }
    }

    public static void ConvertComments(List<string> lines)
    {
        SyntaxHelper.PrepareLines(lines);
        bool inMultilineComment = false;
        bool isDocComment = false;
        bool inIgnoredBlock = false;
        bool inCommentOutBlock = false;
        bool inDocBlock = false;
        string commentOutStart = "<" + Options.Custom.CommentOutTag + ">";
        string commentOutEnd = "</" + Options.Custom.CommentOutTag + ">";
        string ignoreStart = "<" + Options.Custom.IgnoreTag + ">";
        string ignoreEnd = "</" + Options.Custom.IgnoreTag + ">";
        int index = -1;
        while (index < lines.Count - 1)
        {
            if (App.IsStopping)
                return;
            // Conversion notes are collected per line; InsertPending below puts them into lines
            // above the current line.
            ConversionNotes.StartLine();
            index++;
            int currentIndex = index;
            string line = lines[index].TrimEnd('\r');
            if (inIgnoredBlock)
            {
                // An ignore block ends on a line comment that contains the end tag, and that line
                // is also replaced by 'ignore'.
                if (StringHelper.StartsWithAt(line, 0, Comments.LineComment, true, true, true) && StringHelper.IndexOfCode(line, ignoreEnd, 0, false, true) > -1)
                    inIgnoredBlock = false;
                lines[index] = "ignore";
            }
            else if (inCommentOutBlock)
            {
                if (StringHelper.StartsWithAt(line, 0, Comments.LineComment, true, true, true) && StringHelper.IndexOfCode(line, commentOutEnd, 0, false, true) > -1)
                {
                    inCommentOutBlock = false;
                    lines[index] = "ignore";
                }
                else
                    lines[index] = Comments.CommentOut(line);
            }
            else
            {
                bool converted;
                int insertedCount;
                if (StringHelper.StartsWithAt(line, 0, Comments.LineComment, true, true, true))
                {
                    if (Options.Custom.IgnoreTag.Length > 0 && StringHelper.IndexOfCode(line, ignoreStart, 0, false, true) > -1)
                    {
                        inIgnoredBlock = true;
                        lines[index] = "ignore";
                        continue;
                    }
                    // A comment-out block starts only when no block comment is open and the start
                    // tag directly follows the '//'.
                    if (Options.Custom.CommentOutTag.Length > 0 && !inMultilineComment && StringHelper.IndexOfCode(line, commentOutStart, 0, false, true) > -1)
                    {
                        int posComment = TextHelper.IndexOf(line, Comments.LineComment);
                        if (StringHelper.StartsWithAt(line, posComment + Comments.LineComment.Length, commentOutStart, true, true, true))
                        {
                            inCommentOutBlock = true;
                            lines[index] = "ignore";
                            continue;
                        }
                    }
                }
                if (!inMultilineComment)
                {
                    // Outside block comments, plain line comments are left for the second pass.
                    if (StringHelper.StartsWithAt(line, 0, Comments.LineComment, true, true, true))
                        continue;
                    if (line.Trim() == "/**/")
                    {
                        lines[index] = "ignore";
                        continue;
                    }
                }
                ConvertMultilineComment(ref line, lines, ref currentIndex, ref inMultilineComment, ref isDocComment, out converted);
                ConversionNotes.InsertPending(lines, index, out insertedCount);
                // Inserted notes push the current line down, so index is moved to its new position
                // before the converted text is stored.
                index += insertedCount;
                lines[index] = line;
            }
        }
        index = -1;
        while (index < lines.Count - 1)
        {
            if (App.IsStopping)
                return;
            index++;
            int currentIndex = index;
            string line = lines[index].TrimEnd('\r');
            if (StringHelper.StartsWithAt(line, 0, Comments.LineComment, true, true, true))
                CodeBlocks.ConvertComment(line, lines, index, ref currentIndex, ref inDocBlock);
        }
    }

    private static void ConvertMultilineComment(ref string line, List<string> lines, ref int lineIndex, ref bool inMultilineComment, ref bool isDocComment, out bool converted)
    {
        converted = false;
        if (inMultilineComment)
        {
            int posCommentEnd = TextHelper.IndexOf(line, "*/");
            if (posCommentEnd > -1)
            {
                if (isDocComment)
                {
                    line = line.Remove(posCommentEnd, 2);
                    line = "//" + line;
                }
                else if (TextHelper.StartsWith(line, multilineIndent))
                    line = multilineIndent + MultilinePreserveMarker + line.Substring(multilineIndent.Length);
                else
                    line = StringHelper.LeadingWhiteSpace(line) + MultilinePreserveMarker + line.TrimStart();
                converted = true;
                inMultilineComment = false;
                isDocComment = false;
                return;
            }
            if (isDocComment)
                line = "//" + line;
            else if (TextHelper.StartsWith(line, multilineIndent))
                line = multilineIndent + MultilinePreserveMarker + line.Substring(multilineIndent.Length);
            else
                line = StringHelper.LeadingWhiteSpace(line) + MultilinePreserveMarker + line.TrimStart();
            converted = true;
            return;
        }
        if (StringHelper.IndexOfCode(line, "/*", 0, false, true) > -1)
        {
            multilineIndent = "";
            int posLineComment = Comments.IndexOfLineComment(line);
            int posStart = -1;
            while ((posStart = StringHelper.IndexOfCode(line, "/*", posStart + 1, false, true)) > -1)
            {
                if (App.IsStopping)
                    return;
                if (posLineComment <= -1 || posLineComment >= posStart)
                {
                    bool startsLine;
                    if (StringHelper.StartsWithAt(line, 0, "/*", true, true, true))
                        startsLine = true;
                    else
                    {
                        if (line[posStart - 1] == '/')
                            return;
                        startsLine = false;
                    }
                    int posEnd = TextHelper.IndexOf(line, "*/", posStart + 2);
                    if (posEnd > -1 && posEnd + 2 < line.Length && StringHelper.StartsWithAt(line, posEnd + 2, "/*", false, true, true))
                        posEnd = TextHelper.IndexOf(line, "*/", posEnd + 2);
                    if (posEnd == -1)
                    {
                        inMultilineComment = true;
                        if (startsLine)
                        {
                            if (isDocComment)
                                line = "//" + line.Remove(posStart, 2);
                            else
                            {
                                string rest = line.Remove(posStart, 2).TrimStart();
                                // A block that begins with the header or source tag is handled as
                                // a doc comment until it closes.
                                if (rest.Length > 0 && rest[0] == '<' && (TextHelper.StartsWith(rest, "<" + Options.Custom.HeaderTag + ">") || TextHelper.StartsWith(rest, "<" + Options.Custom.SourceTag + ">")))
                                {
                                    line = "//" + line.Remove(posStart, 2);
                                    isDocComment = true;
                                }
                                else
                                {
                                    multilineIndent = StringHelper.LeadingWhiteSpace(line);
                                    line = StringHelper.LeadingWhiteSpace(line) + MultilinePreserveMarker + line.TrimStart();
                                    posStart += MultilinePreserveMarker.Length;
                                }
                            }
                            converted = true;
                        }
                        else
                        {
                            if (StringHelper.PreviousNonSpaceChar(line, posStart - 1) == '{')
                            {
                                int posBrace = line.LastIndexOf('{', posStart);
                                string comment = line.Substring(posStart);
                                lineIndex = lineIndex + 1;
                                lines.Insert(lineIndex, StringHelper.LeadingWhiteSpace(line) + "{");
                                lineIndex = lineIndex + 1;
                                lines.Insert(lineIndex, StringHelper.LeadingWhiteSpace(line) + comment);
                                line = line.Substring(0, posBrace).TrimEnd();
                                inMultilineComment = false;
                                return;
                            }
                            if (isDocComment)
                                line = TextHelper.ReplaceAt(line, posStart, 2, "//");
                            else
                            {
                                line = line.Insert(posStart, MultilinePreserveMarker);
                                posStart += MultilinePreserveMarker.Length;
                            }
                        }
                    }
                    else if (line.Length > posEnd + 2 && line.Substring(posEnd + 2).Trim().Length > 0)
                    {
                        if (startsLine)
                            line = StringHelper.LeadingWhiteSpace(line) + line.Substring(posEnd + 2).Trim();
                        else
                        {
                            line = line.Substring(0, posStart) + line.Substring(posEnd + 2);
                            StringHelper.CollapseSpaces(ref line);
                        }
                    }
                    else if (startsLine)
                    {
                        // A comment that fills the line and closes on it becomes a '//' line in
                        // doc form, or gets the marker otherwise.
                        if (isDocComment)
                        {
                            line = line.Remove(posEnd, 2);
                            line = TextHelper.ReplaceAt(line, posStart, 2, "//");
                        }
                        else
                        {
                            line = StringHelper.LeadingWhiteSpace(line) + MultilinePreserveMarker + line.TrimStart();
                            posStart += MultilinePreserveMarker.Length;
                        }
                        converted = true;
                    }
                    else
                    {
                        line = line.Remove(posEnd, 2);
                        line = TextHelper.ReplaceAt(line, posStart, 2, "//");
                    }
                }
            }
        }
    }
}
