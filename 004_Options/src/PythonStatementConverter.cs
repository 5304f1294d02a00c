/*
 * Rewrites one C# source line at a time into Python-style text, one construct per method: ref/out
 * arguments, catch clauses, method, property and indexer declarations, using directives and
 * statements, as/is operators, local and field declarations, foreach loops, casts, object and
 * collection initializers, verbatim strings, new expressions and the ?? operator. Nearly every
 * method takes the line by ref and edits it in place. Many also insert extra lines into the shared
 * lines list just after lineIndex, or append to output, so a caller must re-read the list after a
 * call. Declarations are registered in Symbols.Current as they are met, and later conversions read
 * them back, for example to type a ref argument or a foreach var. Constructs that cannot be
 * converted are recorded through Notes, and the line is usually left unchanged.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Keeps no mutable state of its own. Everything that persists between calls is passed in (lines,
/// output, the ref/out counters) or lives in Notes, Settings, Symbols.Current, FieldInitializers
/// and HelperClasses.
/// </summary>
internal static class PythonStatementConverter
{
    /// <summary>
    /// Joined with a base name and an optional counter by GetTempRefName, so two ref arguments
    /// named total on one line give temp_ref_total and then temp_ref_total2.
    /// </summary>
    public const string TempRefPrefix = "temp_ref_";
    /// <summary>
    /// The out-argument counterpart of TempRefPrefix, used by GetTempOutName with its own separate
    /// counter dictionary.
    /// </summary>
    public const string TempOutPrefix = "temp_out_";
    /// <summary>
    /// Handles every out argument on the line first, then every ref argument. Each such argument
    /// rebuilds the whole argument list of its enclosing call. Known variables are swapped for
    /// temporaries through ConvertRefOutArgument. The refCounts and outCounts dictionaries belong
    /// to the caller and keep temporary names unique across the lines that share them.
    /// </summary>
    public static void ConvertRefOutArguments(ref string line, StringBuilder output, List<string> lines, ref int lineIndex, Dictionary<string, int> refCounts, Dictionary<string, int> outCounts)
    {
        // The order matters only for the notes: an unresolved out is reported before an unresolved
        // ref. Index 0 is out and index 1 is ref, matching the loop bound of 2.
        string[] keywords = {"out", "ref"};
        for (int k = 0; k < 2; k++)
        {
            bool unresolved = false;
            int pos = -1;
            // The search restarts one past the last hit. The line may have been rewritten in
            // between, so positions are taken from the current text rather than from the original
            // line.
            while ((pos = StringUtil.IndexOfWord(line, keywords[k], pos + 1, true)) > -1)
            {
                // On cancellation the line is returned as it stands, possibly with only some of
                // its arguments converted.
                if (App.Cancelled)
                    return;
                if (Brackets.IsInsideBrackets(line, pos, BracketType.Round))
                {
                    // The keyword counts as an argument modifier only when it opens an argument.
                    // In Foo(a, ref b), the character before ref is a comma, so it qualifies.
                    char before = StringUtil.PrevNonSpaceChar(line, pos - 1);
                    if (before == '(' || before == ',')
                    {
                        int open = Brackets.FindEnclosingOpen(line, pos, BracketType.Round);
                        if (open > -1)
                        {
                            int close = Brackets.FindClosing(line, open);
                            if (close > -1)
                            {
                                // A => right after the closing parenthesis means the parentheses
                                // hold lambda parameters, not call arguments. A note is added and
                                // the next occurrence is tried, leaving this one as written.
                                if (close + 1 < line.Length && StringUtil.MatchesAt(line, close + 1, "=>", true, true, true))
                                {
                                    Notes.Add(NoteCategory.ToDo, "The following lambda contained an unresolved '" + keywords[k] + "' keyword - these are not converted by " + App.ProductName + ":");
                                    continue;
                                }
                                string args = Brackets.GetContents(line, open, close);
                                if (args.Length > 0)
                                {
                                    // Splitting only at top-level commas keeps nested calls whole.
                                    // For example, a, ref b[f(1, 2)] yields two parts, not three.
                                    string[] parts = StringUtil.SplitTopLevel(args, ',', false);
                                    string result = "";
                                    for (int p = 0; p < parts.Length; p++)
                                    {
                                        if (p > 0)
                                            result += ", ";
                                        string arg = parts[p].Trim();
                                        // Both flags are tested on the trimmed part, so parts
                                        // without a modifier are appended unchanged by the outer
                                        // else.
                                        bool isRef = TextUtil.StartsWithText(arg, Keywords.Ref + " ");
                                        bool isOut = TextUtil.StartsWithText(arg, Keywords.Out + " ");
                                        if (isRef || isOut)
                                        {
                                            // Drops the first four characters, which for both ref
                                            // and out is the keyword plus its following space.
                                            string argument = arg.Substring(4);
                                            string name = Identifiers.GetIdentifierAt(argument, 0);
                                            // An argument that already ends in the helper's value
                                            // field, as AppendRefValueAccess produces inside a
                                            // method with ref or out parameters, is cut back to
                                            // its bare name so that the type lookup finds the
                                            // declared variable.
                                            if (isRef && TextUtil.EndsWithText(name, "." + HelperClassesCSharpToPython.RefArgValueFieldName))
                                                name = name.Substring(0, name.Length - (".".Length + HelperClassesCSharpToPython.RefArgValueFieldName.Length));
                                            else if (isOut && TextUtil.EndsWithText(name, "." + HelperClassesCSharpToPython.OutArgValueFieldName))
                                                name = name.Substring(0, name.Length - (".".Length + HelperClassesCSharpToPython.OutArgValueFieldName.Length));
                                            string type, generic, array;
                                            // A type is needed only as proof that the name is
                                            // known. An empty type means the symbol table has
                                            // never seen it.
                                            Symbols.Current.GetVariableType(name, out type, out generic, out array);
                                            if (type.Length > 0)
                                            {
                                                string converted = argument;
                                                bool insertedBefore = false;
                                                bool insertedAfter = false;
                                                // This call may insert a temporary declaration
                                                // before the statement and a copy-back after it.
                                                // Inserting before can also rewrite line itself, so
                                                // the positions of the enclosing parentheses may
                                                // have moved.
                                                ConvertRefOutArgument(ref converted, arg, type + generic, ref line, output, lines, ref lineIndex, isRef, isOut, refCounts, outCounts, ref insertedBefore, ref insertedAfter);
                                                if (insertedBefore || insertedAfter)
                                                {
                                                    // Re-locates the enclosing parentheses from pos in
                                                    // the rewritten line. If they are gone, the method
                                                    // stops and the later arguments and keywords stay
                                                    // unconverted.
                                                    open = Brackets.FindEnclosingOpen(line, pos, BracketType.Round);
                                                    if (open == -1)
                                                        return;
                                                    close = Brackets.FindClosing(line, open);
                                                }
                                                result += converted;
                                            }
                                            else
                                            {
                                                // The argument keeps its ref or out keyword. The
                                                // unresolved flag leads to a single note for this
                                                // keyword after the scan.
                                                result += arg;
                                                unresolved = true;
                                            }
                                        }
                                        else
                                            result += arg;
                                    }
                                    // Replaces only the text strictly between the parentheses. For
                                    // Foo(ref x), open and close bracket "ref x", which becomes
                                    // the temporary name.
                                    line = StringUtil.ReplaceRange(line, open + 1, close - open - 1, result);
                                }
                            }
                        }
                    }
                }
            }
            // Emitted at most once per keyword per call, however many arguments could not be
            // resolved.
            if (unresolved)
            {
                if (keywords[k] == "ref")
                    Notes.Add(NoteCategory.ToDo, "The following method call contained an unresolved 'ref' keyword - these cannot be converted using the 'RefObject' helper class unless the method is within the code being modified:");
                else if (keywords[k] == "out")
                    Notes.Add(NoteCategory.ToDo, "The following method call contained an unresolved 'out' keyword - these cannot be converted using the 'OutObject' helper class unless the method is within the code being modified:");
            }
        }
    }
    public static void ConvertStatementExpression(ref string line)
    {
        // A thin wrapper so that callers use the same ref-line style as the other converters.
        line = StatementUtil.ConvertExpression(line);
    }
    /// <summary>
    /// Prefixes internal or private, after the existing indentation, when GetAccessModifier finds
    /// none. For example, with useInternal false, "    int x;" becomes "    private int x;". A line
    /// that already has a modifier is returned unchanged.
    /// </summary>
    public static void AddDefaultAccessModifier(ref string line, bool useInternal)
    {
        if (Declarations.GetAccessModifier(line).Length == 0)
        {
            if (useInternal)
                line = StringUtil.GetIndentation(line) + Keywords.Internal + " " + line.TrimStart();
            else
                line = StringUtil.GetIndentation(line) + Keywords.Private + " " + line.TrimStart();
        }
    }
    /// <summary>
    /// Turns catch (IOException ex) into except IOException as ex: and catch (IOException) into
    /// except IOException:. The variable is registered as a local at the given depth. A bare catch
    /// with no parenthesis is left untouched.
    /// </summary>
    public static void ConvertCatch(ref string line, int depth, List<string> lines, int lineIndex)
    {
        int open = line.IndexOf('(');
        if (open > -1)
        {
            string declaration = Brackets.GetContents(line, open);
            // A space means the clause declares both a type and a variable name. Without one, the
            // clause holds only a type and reaches the final assignment below.
            if (declaration.Contains(" "))
            {
                // Everything before the last space is the type, and the last identifier is the
                // variable. For example, System.IO.IOException e gives type System.IO.IOException
                // and variable e.
                string variable = Identifiers.GetLastIdentifier(declaration, -1);
                int space = declaration.LastIndexOf(' ');
                string exceptionType = declaration.Substring(0, space).TrimEnd();
                string type, generic, array;
                StatementUtil.SplitType(exceptionType, out type, out generic, out array);
                Symbols.Current.AddLocal(variable, generic, array, false, type, false, depth, false);
                // Looks ahead from the next line for a when filter written on its own line after
                // the catch.
                int next = StatementUtil.NextCodeLine(lines, lineIndex + 1, true);
                if (next > -1)
                {
                    string nextLine = lines[next].Trim();
                    // With a filter, the filter text is appended to this line, the line is not
                    // turned into except, and the filter line is replaced by the same "ignore"
                    // text this class uses elsewhere for consumed lines.
                    if (StringUtil.MatchesAt(nextLine, 0, "when (", true, true, true) || StringUtil.MatchesAt(nextLine, 0, "when(", true, true, true) || TypeExpressions.IsCatchFilter(nextLine))
                    {
                        line = line + " " + nextLine;
                        Notes.Add(ConversionIssue.CatchFilter);
                        lines[next] = "ignore";
                        return;
                    }
                }
                line = StringUtil.GetIndentation(line) + "except " + exceptionType + " as " + variable + ":";
                return;
            }
            // Only a type was given, so no as clause is produced.
            line = StringUtil.GetIndentation(line) + "except " + declaration + ":";
        }
    }

    /// <summary>
    /// Classifies a member declaration as a static constructor, property, indexer, operator or
    /// ordinary method and rewrites methods into a def line. It also reports the block type, the
    /// return type and its parts, and whether the member is a constructor. The ref and out
    /// parameter names filled here are what AppendRefValueAccess and AppendOutValueAccess later use
    /// for the body. Bodiless members get a brace block containing pass inserted after the line.
    /// </summary>
    public static void ConvertMethodDeclaration(ref string line, string methodName, string typeName, bool isInterfaceMember, bool isAbstract, bool isAutoProperty, bool isExtern, List<string> refParameters, List<string> outParameters, out BlockType blockType, StringBuilder output, List<string> lines, int lineIndex, bool renameParameters, out bool isStaticConstructor, out bool isConstructor, out string returnType, out ReturnType returnTypeInfo, bool forcePublic)
    {
        // The caller reuses these lists across declarations, so they are emptied first. Otherwise
        // the names from an earlier method would leak into this one.
        refParameters.Clear();
        outParameters.Clear();
        isStaticConstructor = false;
        isConstructor = false;
        returnType = "";
        returnTypeInfo = null;
        // The note about a readonly member is flushed to output right away and Notes is cleared,
        // so it appears ahead of this declaration instead of accumulating with later notes.
        if (Initializers.RemoveReadOnlyModifier(ref line))
        {
            Notes.Add(ConversionIssue.NoEquivalentToReadOnlyStructMembers);
            Notes.Write(output);
            Notes.Clear();
        }
        bool isStatic = Declarations.IsStatic(line);
        bool isOperator = StringUtil.IndexOfWord(line, Keywords.Operator, 0, true) > -1;
        // A constructor is a non-operator whose method name equals the enclosing type name and
        // appears as a whole word on the line. It is a static constructor only when static is
        // present too.
        if (typeName.Length > 0 && StringUtil.IndexOfWord(line, typeName, 0, true) > -1 && !isOperator && typeName == methodName)
        {
            isConstructor = true;
            isStaticConstructor = isStatic;
        }
        else if (isStatic && typeName.Length == 0)
        {
            // With no enclosing type, static Foo() splits into exactly two words before the
            // parenthesis, static and Foo. That is taken as a static constructor written outside
            // any type.
            int paren = line.IndexOf('(');
            if (paren > -1 && StringUtil.SplitTopLevel(line.Substring(0, paren).Trim(), ' ', false).Length == 2)
            {
                isConstructor = true;
                isStaticConstructor = true;
                Notes.Add(ConversionIssue.ConstructorDeclaredOutsideOfType);
            }
        }
        // Static constructors return at once with the line unchanged, so the caller decides what
        // to do with them.
        if (isStaticConstructor)
        {
            blockType = BlockType.MethodBlock;
            return;
        }
        // Interface, abstract, auto-property and extern members have no body in C#. For these, a
        // pass body is inserted at the end of the method.
        bool addBody = isInterfaceMember || isAbstract || isAutoProperty || isExtern;
        returnType = Declarations.GetDeclaredType(line);
        bool isAbstractMember = StringUtil.IndexOfWord(line, Keywords.Abstract, 0, true) > -1;
        bool isOverride = StringUtil.IndexOfWord(line, Keywords.Override, 0, true) > -1;
        string access = Declarations.GetAccessModifier(line);
        // A static Main returning void or int skips the default access modifier. The assignment
        // keeps the name exactly as written.
        if (isStatic && !isInterfaceMember && methodName == "Main" && (StringUtil.IndexOfWord(line, "void Main", 0, true) > -1 || StringUtil.IndexOfWord(line, "int Main", 0, true) > -1))
            methodName = "Main";
        else if (!isInterfaceMember)
        {
            // This access value feeds only the multi-line property path through
            // ConvertPropertyAccessors. The line itself gets its modifier from
            // AddDefaultAccessModifier.
            if (access.Length == 0)
                access = Keywords.Private;
            AddDefaultAccessModifier(ref line, false);
        }
        // Finds the last > before the parameter list, or before the end if there is no list, and
        // its matching <. The aim is a generic type-parameter list on the member name.
        int paramsPos = Declarations.IndexOfParameterList(line);
        int angleClose;
        if (paramsPos == -1)
            angleClose = StringUtil.LastIndexOfCode(line, '>', -1);
        else
            angleClose = StringUtil.LastIndexOfCode(line, '>', paramsPos);
        int angleOpen;
        if (angleClose > -1)
            angleOpen = Brackets.FindOpening(line, angleClose);
        else
            angleOpen = -1;
        if (angleOpen > -1)
        {
            int genericEnd = Brackets.FindClosingAngle(line, angleOpen);
            if (genericEnd > -1)
            {
                // The generic list is removed only when it sits directly before the parameters, as
                // in Get<T>( or Get<T> (, or closes the line. Any where clause is then cut off.
                // For example, T Get<T>(int i) where T : class becomes T Get(int i).
                if ((paramsPos == -1 && genericEnd == line.Length - 1) || (paramsPos > -1 && (genericEnd == paramsPos - 1 || genericEnd == paramsPos - 2)))
                {
                    if (genericEnd != line.Length - 1)
                        line = line.Substring(0, angleOpen) + line.Substring(genericEnd + 1);
                    else
                        line = line.Substring(0, angleOpen);
                    int wherePos = StringUtil.IndexOfWord(line, "where", 0, true);
                    if (wherePos > -1)
                        line = line.Substring(0, wherePos).TrimEnd();
                }
                else if (genericEnd + 1 < line.Length && line[genericEnd + 1] != ' ')
                {
                    char next = StringUtil.NextNonSpaceChar(line, genericEnd + 1);
                    if (next == '.')
                    {
                        int dot = line.IndexOf('.', genericEnd + 1);
                        string member = Identifiers.GetIdentifierAt(line, dot + 1);
                        int afterMember = dot + member.Length + 1;
                        if (afterMember == line.Length || StringUtil.NextNonSpaceChar(line, afterMember) == '(' || StringUtil.NextNonSpaceChar(line, afterMember) == '[')
                            line = line.Substring(0, angleOpen) + line.Substring(genericEnd + 1);
                    }
                    else if (next != '[')
                        line = line.Insert(genericEnd + 1, " ");
                }
            }
        }
        // A second pass over the first generic on the line, usually the return type, makes sure
        // its closing > is followed by a space, unless the next character is already a space or a
        // dot.
        if (line.IndexOf('<') > 0)
        {
            int firstAngle = line.IndexOf('<');
            int firstAngleClose = Brackets.FindClosingAngle(line, firstAngle);
            if (firstAngleClose > -1 && firstAngleClose + 1 < line.Length && line[firstAngleClose + 1] != ' ' && line[firstAngleClose + 1] != '.')
                line = line.Insert(firstAngleClose + 1, " ");
        }
        bool isProperty;
        // Anything that is not an operator, has no void and has no parameter list is treated as a
        // property. For example, public int Count { get; } is a property, while void Run() is not.
        if (!isOperator && StringUtil.IndexOfWord(line, Keywords.Void, 0, true) == -1 && Declarations.IndexOfParameterList(line) == -1)
            isProperty = true;
        else
            isProperty = false;
        string indentation = StringUtil.GetIndentation(line);
        if (isProperty)
        {
            blockType = BlockType.PropertyBlock;
            bool treatAsMethod = false;
            // A brace on the same line means inline accessors, as in { get; set; }. Without one,
            // the accessors are on later lines and ConvertPropertyAccessors walks them.
            int braceOpen = line.IndexOf('{');
            if (braceOpen > -1)
            {
                int braceClose = Brackets.FindClosing(line, braceOpen);
                if (braceClose > -1)
                {
                    bool hasGetter, hasSetter;
                    Declarations.GetAccessors(line.Substring(braceOpen, 1 + braceClose - braceOpen), out hasGetter, out hasSetter);
                    string initializer;
                    // An auto-property initializer after the closing brace is split off. For
                    // example, { get; set; } = 5; gives the initializer " = 5", which goes onto
                    // the backing field, and the line is trimmed to end at the brace.
                    if (isAutoProperty && braceClose < line.Length - 1)
                    {
                        initializer = line.Substring(braceClose + 1).TrimEnd(';', ' ');
                        line = line.Substring(0, braceClose + 1).TrimEnd(' ');
                    }
                    else
                        initializer = "";
                    // A ] just before the brace marks an indexer such as this[int i] { get; set;
                    // }. Get and set declarations are inserted after the current line, getter
                    // first.
                    if (StringUtil.PrevNonSpaceChar(line, braceOpen - 1) == ']')
                    {
                        int indexerClose = TextUtil.LastIndexOfText(line, "]", braceOpen);
                        int indexerOpen = Brackets.FindOpening(line, indexerClose);
                        if (indexerOpen > -1)
                        {
                            string indexerName = Identifiers.GetIdentifierBefore(line, indexerOpen - 1);
                            // Only indexers named this are expanded here. Any other bracketed name
                            // is passed on as a method with treatAsMethod.
                            if (TextUtil.EndsWithText(indexerName, Keywords.This))
                            {
                                int insertAt = lineIndex;
                                int namePos = TextUtil.LastIndexOfText(line, indexerName, indexerOpen);
                                string indexParameters = Brackets.GetContents(line, indexerOpen, indexerClose);
                                if (hasGetter)
                                {
                                    // The getter keeps everything before the name, meaning the
                                    // modifiers and the type. For example, public int this[int i]
                                    // yields public int get(int i);.
                                    string getter = StringUtil.CurrentIndentation + line.Substring(0, namePos).TrimStart() + "get(" + indexParameters + ");";
                                    insertAt++;
                                    lines.Insert(insertAt, getter);
                                }
                                if (hasSetter)
                                {
                                    // The setter drops the declared type in favour of void and
                                    // passes the value as an extra parameter: public void set(int
                                    // i, int value);. If the type text cannot be found, the text
                                    // before the name is kept whole.
                                    int typePos = TextUtil.LastIndexOfText(line, returnType, namePos);
                                    string setter;
                                    if (typePos > -1)
                                        setter = StringUtil.CurrentIndentation + line.Substring(0, typePos).TrimStart() + Keywords.Void + " set(" + indexParameters + ", " + returnType + " " + Keywords.Value + ");";
                                    else
                                        setter = line.Substring(0, namePos) + Keywords.Void + " set(" + indexParameters + ", " + returnType + " " + Keywords.Value + ");";
                                    insertAt++;
                                    lines.Insert(insertAt, setter);
                                }
                            }
                            else
                                treatAsMethod = true;
                        }
                    }
                    else
                    {
                        string propertyName = Identifiers.GetIdentifierBefore(line, braceOpen - 1);
                        // A dotted name is an explicit interface implementation such as IFoo.Name.
                        // It is shortened to Name and private becomes public, so the generated
                        // accessors are callable.
                        if (propertyName.IndexOf('.') > 0)
                        {
                            string shortName = Identifiers.GetLastIdentifier(propertyName, -1);
                            line = StringUtil.ReplaceWord(line, propertyName, shortName, false, true);
                            line = StringUtil.ReplaceWord(line, Keywords.Private, Keywords.Public, false, true);
                            propertyName = shortName;
                            braceOpen = line.IndexOf('{');
                        }
                        int insertAt = lineIndex;
                        string backingField = "";
                        if (isAutoProperty)
                        {
                            // The backing field is a fixed prefix plus the property name. A
                            // verbatim @ is dropped, and a reserved word also gets a trailing
                            // underscore. For example, @class gives prefix+class_, @count gives
                            // prefix+count, and Total gives prefix+Total.
                            if (TextUtil.StartsWithChar(propertyName, '@'))
                            {
                                if (CSharpKeywords.IsReserved(propertyName.TrimStart('@')))
                                    backingField = "tempDorbevoPrivatePrefix" + propertyName.TrimStart('@') + "_";
                                else
                                    backingField = "tempDorbevoPrivatePrefix" + propertyName.TrimStart('@');
                            }
                            else
                                backingField = "tempDorbevoPrivatePrefix" + propertyName;
                            insertAt++;
                            // The backing field is inserted first, static when the property is
                            // static and carrying the split-off initializer, so the accessors
                            // inserted next follow it.
                            lines.Insert(insertAt, StringUtil.CurrentIndentation + Keywords.Private + " " + (isStatic ? Keywords.Static + " " : "") + returnType + " " + backingField + initializer + ";");
                        }
                        int namePos = TextUtil.LastIndexOfText(line, propertyName, braceOpen);
                        if (hasGetter)
                        {
                            // The getter is a parameterless method named by AccessorNames.Getter.
                            // Auto-properties get a generated body. Other properties get a
                            // semicolon, making a bodiless declaration whose body comes from the
                            // following lines.
                            string getter = StringUtil.CurrentIndentation + line.Substring(0, namePos).TrimStart() + AccessorNames.Getter(propertyName) + "()";
                            if (isAutoProperty)
                            {
                                // An accessor-level modifier narrows only that accessor. private
                                // get; turns any public, protected or internal into private, and
                                // protected get; turns public into protected. The check is a plain
                                // text search, so it only matches this exact spacing.
                                if (line.Contains("private get;"))
                                {
                                    getter = StringUtil.ReplaceWord(getter, Keywords.Public, Keywords.Private, false, true);
                                    getter = StringUtil.ReplaceWord(getter, Keywords.Protected, Keywords.Private, false, true);
                                    getter = StringUtil.ReplaceWord(getter, Keywords.Internal, Keywords.Private, false, true);
                                }
                                else if (line.Contains("protected get;"))
                                    getter = StringUtil.ReplaceWord(getter, Keywords.Public, Keywords.Protected, false, true);
                            }
                            else
                                getter += ";";
                            insertAt++;
                            lines.Insert(insertAt, getter);
                            // Three lines form the auto getter body, a brace, a return of the
                            // backing field and a closing brace, each placed at insertAt so they
                            // stay in order.
                            if (isAutoProperty)
                            {
                                insertAt++;
                                lines.Insert(insertAt, StringUtil.CurrentIndentation + "{");
                                insertAt++;
                                lines.Insert(insertAt, StringUtil.CurrentIndentation + Output.Indent + Keywords.Return + " " + backingField + ";");
                                insertAt++;
                                lines.Insert(insertAt, StringUtil.CurrentIndentation + "}");
                            }
                        }
                        if (hasSetter)
                        {
                            // If the type text is not found as written, a generic array type is
                            // retried with a space before its bracket. For example, the type
                            // List<int>[] is retried as List<int> [].
                            int typePos = TextUtil.LastIndexOfText(line, returnType, namePos);
                            if (typePos == -1 && returnType.IndexOf('>') > -1)
                                typePos = TextUtil.LastIndexOfText(line, returnType.Replace(">[", "> ["), namePos);
                            string setter;
                            if (typePos > -1)
                            {
                                // The setter takes the property type as a value parameter and
                                // returns void, named by AccessorNames.Setter. It keeps the text
                                // before the type, which holds the modifiers.
                                setter = StringUtil.CurrentIndentation + line.Substring(0, typePos).TrimStart() + Keywords.Void + " " + AccessorNames.Setter(propertyName) + "(" + returnType + " " + Keywords.Value + ")";
                                if (isAutoProperty)
                                {
                                    if (line.Contains("private set;"))
                                    {
                                        setter = StringUtil.ReplaceWord(setter, Keywords.Public, Keywords.Private, false, true);
                                        setter = StringUtil.ReplaceWord(setter, Keywords.Protected, Keywords.Private, false, true);
                                        setter = StringUtil.ReplaceWord(setter, Keywords.Internal, Keywords.Private, false, true);
                                    }
                                    else if (line.Contains("protected set;"))
                                        setter = StringUtil.ReplaceWord(setter, Keywords.Public, Keywords.Protected, false, true);
                                }
                                else
                                    setter += ";";
                            }
                            else
                                setter = line.Substring(0, namePos) + Keywords.Void + " " + AccessorNames.Setter(propertyName) + "(" + returnType + " " + Keywords.Value + ");";
                            insertAt++;
                            lines.Insert(insertAt, setter);
                            // The auto setter body assigns the value parameter to the backing
                            // field.
                            if (isAutoProperty)
                            {
                                insertAt++;
                                lines.Insert(insertAt, StringUtil.CurrentIndentation + "{");
                                insertAt++;
                                lines.Insert(insertAt, StringUtil.CurrentIndentation + Output.Indent + backingField + " = " + Keywords.Value + ";");
                                insertAt++;
                                lines.Insert(insertAt, StringUtil.CurrentIndentation + "}");
                            }
                        }
                    }
                }
            }
            else
            {
                // The multi-line accessor path. The declaration line itself is left as is here,
                // and only the following accessor lines are rewritten.
                bool isVirtual = StringUtil.IndexOfWord(line, Keywords.Virtual, 0, true) > -1;
                if (forcePublic)
                    access = Keywords.Public;
                // Normalizing this [ to this[ lets a single search detect an indexer.
                line = StringUtil.ReplaceText(line, Keywords.This + " [", Keywords.This + "[", false, false, true);
                if (StringUtil.IndexOfCode(line, Keywords.This + "[", 0, false, true) > -1)
                {
                    // indexerStart points at the [ that follows this, whose contents are the index
                    // parameters.
                    int indexerStart = StringUtil.IndexOfCode(line, Keywords.This + "[", 0, false, true) + Keywords.This.Length;
                    string indexParameters = Brackets.GetSquareContents(line, indexerStart);
                    ConvertPropertyAccessors(lines, lineIndex, "this", returnType, indexParameters, access, StringUtil.CurrentIndentation, isVirtual, isAbstractMember, isOverride, isStatic);
                }
                else
                    ConvertPropertyAccessors(lines, lineIndex, methodName, returnType, "", access, StringUtil.CurrentIndentation, isVirtual, isAbstractMember, isOverride, isStatic);
            }
            // Properties end here with blockType PropertyBlock. Only an indexer with a name other
            // than this goes on to be converted as a method.
            if (!treatAsMethod)
                return;
            blockType = BlockType.MethodBlock;
        }
        else if (isOperator)
        {
            blockType = BlockType.OperatorBlock;
            // true and false operators and implicit conversions get a note and are not rewritten
            // by OperatorConverter, but the line still goes through the def conversion below.
            if (methodName == "true" || methodName == "false" || StringUtil.IndexOfWord(line, "implicit", 0, true) > -1)
                Notes.Add(ConversionIssue.OperatorOverloadNotConverted);
            else
            {
                OperatorConverter.Convert(ref line);
                // The method name is read again because OperatorConverter changed the declaration.
                methodName = Declarations.GetMethodName(line);
            }
        }
        else
            blockType = BlockType.MethodBlock;
        RemoveNewModifier(ref line);
        List<string> hintTypes;
        // Type-hint imports are gathered only for static members with hints enabled and not
        // omitted. A null list tells ConvertParameters to skip hint gathering.
        if (isStatic && Settings.Current.AddTypeHints && !Settings.Current.OmitTypeHints)
            hintTypes = new List<string>();
        else
            hintTypes = null;
        // Recomputed because the generic, new and operator edits above moved the parameter list.
        paramsPos = Declarations.IndexOfParameterList(line);
        if (paramsPos > -1)
        {
            string signature = line.Substring(0, paramsPos).TrimEnd().TrimStart();
            string declaredName = Identifiers.GetIdentifierBefore(signature, -1);
            // The name in the declaration differs from the expected one, as happens for an
            // explicit interface implementation. The name is replaced and the member is made
            // public.
            if (declaredName != methodName)
            {
                line = StringUtil.ReplaceWord(line, Keywords.Private, Keywords.Public, false, true);
                line = StringUtil.ReplaceText(line, declaredName, methodName, false, false, true);
                paramsPos = Declarations.IndexOfParameterList(line);
                signature = line.Substring(0, paramsPos).Trim();
            }
            bool declaresConstructor = false;
            // With no enclosing type, a signature of one word, such as Foo, or two words that
            // IsConstructorDeclaration accepts, is a constructor written outside a type.
            int wordCount = StringUtil.SplitTopLevel(signature, ' ', false).Length;
            if (typeName.Length == 0 && wordCount <= 2)
            {
                if (wordCount == 2)
                {
                    if (Declarations.IsConstructorDeclaration(line))
                        declaresConstructor = true;
                }
                else if (wordCount == 1)
                    declaresConstructor = true;
                if (declaresConstructor)
                {
                    Notes.Add(ConversionIssue.ConstructorDeclaredOutsideOfType);
                    isConstructor = true;
                }
            }
            // The prefix is the signature minus the trailing name. For public static int Sum, it
            // is public static int. GetTrailingType then gives int, and the remaining modifiers
            // are public static.
            string prefix = signature.Substring(0, signature.Length - methodName.Length).Trim();
            string modifiers;
            if (isConstructor)
            {
                returnType = "";
                // Constructors have no return type, so the whole prefix is modifiers.
                modifiers = prefix.Substring(0, prefix.Length).Trim();
            }
            else
            {
                returnType = TypeExpressions.GetTrailingType(prefix);
                modifiers = prefix.Substring(0, prefix.Length - returnType.Length).Trim();
                if (hintTypes != null && Settings.Current.NeedsTypeHintImport(returnType))
                    hintTypes.Add(returnType);
            }
            // Non-interface members with no modifiers at all are given private.
            if (modifiers.Length == 0 && !isInterfaceMember)
                modifiers = Keywords.Private;
            string parameters = "";
            string parameterList = Brackets.GetContents(line, paramsPos);
            if (parameterList.Length > 0)
            {
                // The this modifier of an extension method's first parameter is dropped before the
                // list is converted.
                if (TextUtil.StartsWithText(parameterList, Keywords.This + " "))
                    parameterList = parameterList.Substring(Keywords.This.Length + 1);
                int optionalCount;
                parameters = ConvertParameters(parameterList, renameParameters, hintTypes, refParameters, outParameters, out optionalCount, false, -1);
            }
            // returnTypeInfo stays null for constructors and void methods, so callers can read
            // null as "no value is returned".
            if (!isConstructor && returnType != Keywords.Void)
            {
                string type, generic, array;
                StatementUtil.SplitType(returnType, out type, out generic, out array);
                returnTypeInfo = new ReturnType(type, generic, array);
            }
            blockType = BlockType.MethodBlock;
            // Rebuilt without the return type: indentation, modifiers, name and the converted
            // parameters. A trailing semicolon marks a bodiless member.
            line = indentation + (modifiers.Length > 0 ? modifiers + " " : "") + methodName + "(" + parameters + ")";
            if (addBody)
                line = line + ";";
        }
        if (!isInterfaceMember)
            RemoveAccessModifier(ref line);
        // For example, after the access modifier is removed, "    private Run(x);" becomes "
        // def Run(x):".
        line = StringUtil.GetIndentation(line) + "def " + line.TrimStart().TrimEnd(';') + ":";
        if (addBody)
        {
            // All three inserts go to lineIndex + 1, so they are written in reverse to end up as
            // the opening brace, pass and the closing brace.
            lines.Insert(lineIndex + 1, StringUtil.GetIndentation(line) + "}");
            lines.Insert(lineIndex + 1, StringUtil.GetIndentation(line) + Output.Indent + "pass");
            lines.Insert(lineIndex + 1, StringUtil.GetIndentation(line) + "{");
        }
    }
    /// <summary>
    /// Removes the modifier found by GetAccessModifier together with its trailing space. A line
    /// without a modifier is unchanged.
    /// </summary>
    public static void RemoveAccessModifier(ref string line)
    {
        string access = Declarations.GetAccessModifier(line);
        if (access.Length > 0)
            line = StringUtil.ReplaceWord(line, access + " ", "", false, true);
    }
    /// <summary>
    /// Turns using X.Y; into from X.Y import *. A type alias whose name equals the type's last
    /// segment, and whose module is known, becomes from module import Alias. Other aliases and
    /// using static are commented out with a note. Known namespaces return with only the semicolon
    /// removed.
    /// </summary>
    public static void ConvertUsingDirective(ref string line, out string target, out string alias, out bool isTypeImport, out bool isKnownNamespace)
    {
        alias = "";
        isTypeImport = false;
        line = line.TrimEnd(';');
        int equalsPos = line.IndexOf('=');
        bool hasAlias = equalsPos > -1;
        if (hasAlias)
        {
            target = line.Substring(equalsPos + 1).Trim();
            // The alias is the text between "using " and =. For using Fs = System.IO.File, the
            // alias is Fs and the target is System.IO.File.
            alias = line.Substring(0, equalsPos).Trim().Substring("using".Length + 1).Trim();
        }
        else
            target = Identifiers.GetIdentifierBefore(line, -1);
        bool isNamespace, isType;
        string module;
        // Resolve runs before the using static test so that all out values are assigned on every
        // path.
        UsingDirectives.Resolve(target, hasAlias, out isKnownNamespace, out isNamespace, out isType, out module);
        if (StringUtil.MatchesAt(line, 0, "using static ", true, true, true))
        {
            line = Comments.CommentOut(App.RemovedLineText);
            Notes.Add(ConversionIssue.UsingStatic);
            return;
        }
        // A type imported without an alias falls through this branch untouched, leaving only the
        // semicolon stripped.
        if (isType)
        {
            if (hasAlias)
            {
                if (alias == Identifiers.GetLastIdentifier(target, -1) && module.Length > 0)
                {
                    line = StringUtil.GetIndentation(line) + "from " + module + " import " + alias;
                    isTypeImport = true;
                    return;
                }
                line = Comments.CommentOut(App.RemovedLineText);
                Notes.Add(ConversionIssue.TypeAliases);
                return;
            }
        }
        else
        {
            if (isKnownNamespace)
                return;
            if (hasAlias)
            {
                line = Comments.CommentOut(App.RemovedLineText);
                Notes.Add(ConversionIssue.NamespaceAliases);
                return;
            }
            line = StringUtil.GetIndentation(line) + "from " + target + " import *";
        }
    }

    /// <summary>
    /// Rewrites each x as Foo into x if isinstance(x, Foo) else None. When the result is
    /// immediately compared with != null, it becomes just isinstance(x, Foo).
    /// </summary>
    public static void ConvertAsOperator(ref string line, StringBuilder output, List<string> lines, int lineIndex, LineConverter.State state)
    {
        int pos = -1;
        while ((pos = StringUtil.IndexOfWord(line, "as", pos + 1, true)) > -1)
        {
            if (App.Cancelled)
                return;
            string operand = StatementUtil.GetOperandBefore(line, pos, OperandOptions.None).Trim();
            string type = StatementUtil.GetOperandAfter(line, pos + 2, OperandOptions.None).Trim();
            // The operand and type positions split the line into the text before the operand and
            // the text after the type. The whole as expression between them is replaced.
            int operandPos = TextUtil.LastIndexOfText(line, operand, pos);
            int typePos = TextUtil.IndexOfText(line, type, pos + "as".Length);
            string before = line.Substring(0, operandPos).TrimEnd();
            string after = line.Substring(typePos + type.Length).Trim();
            if (after.Length > 0)
            {
                if (TextUtil.StartsWithText(after, "!= null"))
                {
                    string rest = after.Substring("!= null".Length);
                    // A following ;, comma or ) is attached without a space, and any other text is
                    // separated by one.
                    if (TextUtil.StartsWithChar(rest, ';') || TextUtil.StartsWithChar(rest, ',') || TextUtil.StartsWithChar(rest, ')'))
                        line = before + "isinstance(" + operand + ", " + type + ")" + rest;
                    else
                        line = before + "isinstance(" + operand + ", " + type + ") " + rest;
                }
                else if (TextUtil.StartsWithChar(after, ';') || TextUtil.StartsWithChar(after, ',') || TextUtil.StartsWithChar(after, ')'))
                    line = before + " " + operand + " if isinstance(" + operand + ", " + type + ") else None" + after;
                else
                    line = before + " " + operand + " if isinstance(" + operand + ", " + type + ") else None " + after;
            }
            else
                line = before + " " + operand + " if isinstance(" + operand + ", " + type + ") else None";
        }
    }
    /// <summary>
    /// Removes new used as a hiding modifier. A new preceded by a colon, as in the constraint where
    /// T : new(), or followed by a parenthesis, is left alone.
    /// </summary>
    public static void RemoveNewModifier(ref string line)
    {
        int newPos = StringUtil.IndexOfWord(line, Keywords.New, 0, true);
        if (newPos > -1 && StringUtil.PrevNonSpaceChar(line, newPos - 1) != ':' && StringUtil.NextNonSpaceChar(line, newPos + Keywords.New.Length) != '(')
        {
            Notes.Add(ConversionIssue.NoEquivalentToShadows);
            line = StringUtil.ReplaceWord(line, Keywords.New + " ", "", false, true);
        }
    }
    /// <summary>
    /// Converts multi-line get and set blocks into separate accessor declarations on the same
    /// lines. The first opening brace and the block's closing line become "ignore". Each get or set
    /// line turns into a getter or setter signature, and accessor bodies are shifted left by the
    /// extra indentation they had inside the property.
    /// </summary>
    private static void ConvertPropertyAccessors(List<string> lines, int lineIndex, string propertyName, string propertyType, string indexParameters, string access, string indentation, bool isVirtual, bool isAbstract, bool isOverride, bool isStatic)
    {
        bool isIndexer = indexParameters.Length > 0;
        int end = Blocks.FindBlockEnd(lines, lineIndex);
        // The property's closing line is blanked as "ignore", and the loop stops before it.
        if (end > -1)
            lines[end] = "ignore";
        int baseIndent = indentation.Length;
        int accessorIndent = 0;
        // Each present modifier carries its own trailing space, so the pieces join directly before
        // the type or void.
        string modifiers = (isStatic ? Keywords.Static + " " : "") + (isVirtual ? Keywords.Virtual + " " : "") + (isAbstract ? Keywords.Abstract + " " : "") + (isOverride ? Keywords.Override + " " : "");
        bool openBraceRemoved = false;
        bool getterDone = false;
        bool setterDone = false;
        for (int i = lineIndex + 1; i < end; i++)
        {
            string current = lines[i].TrimEnd();
            string comment;
            // Comment lines are only re-indented. After an accessor has been seen, they move left
            // by the same excess as body lines. Before any accessor, comments starting with / lose
            // four spaces when they have more than four.
            if (StringUtil.MatchesAt(current, 0, Comments.Marker, true, true, true))
            {
                if (accessorIndent > baseIndent)
                {
                    int leading = current.Length - current.TrimStart().Length;
                    // The excess is how much deeper the accessor sat than the property. A line is
                    // shifted only if it has at least that many leading characters, so nothing
                    // goes negative.
                    int excess = accessorIndent - baseIndent;
                    if (leading >= excess)
                    {
                        int newIndent = leading - excess;
                        lines[i] = new string(' ', newIndent) + lines[i].TrimStart();
                    }
                }
                else if (!getterDone && !setterDone)
                {
                    string trimmed = current.TrimStart();
                    if (TextUtil.StartsWithChar(trimmed, '/'))
                    {
                        int leading = current.Length - trimmed.Length;
                        if (leading > 4)
                        {
                            int newIndent = leading - 4;
                            lines[i] = new string(' ', newIndent) + trimmed;
                        }
                    }
                }
            }
            else
            {
                // Any trailing comment is split off, so that a line like get // note still
                // compares equal to the bare keyword.
                Comments.Split(ref current, out comment);
                if (!openBraceRemoved && current.Trim() == "{")
                {
                    lines[i] = "ignore";
                    openBraceRemoved = true;
                }
                else
                {
                    bool isGetter = false;
                    // A bare get uses the property's access. A line such as private get takes the
                    // accessor's own modifier. Only the first get line is converted.
                    if (!getterDone && current.Trim() == Keywords.Get)
                    {
                        string getterLine = indentation + access + " " + modifiers + propertyType + " ";
                        lines[i] = getterLine;
                        isGetter = true;
                    }
                    else if (!getterDone && StringUtil.IndexOfWord(current, Keywords.Get, 0, true) > -1)
                    {
                        string getterAccess = Declarations.GetAccessModifier(current);
                        string getterLine = indentation + getterAccess + " " + modifiers + propertyType + " ";
                        lines[i] = getterLine;
                        isGetter = true;
                    }
                    if (isGetter)
                    {
                        getterDone = true;
                        // For example, with the property at 4 spaces and get at 8, the excess is
                        // 4, so a body line at 12 spaces moves to 8.
                        accessorIndent = StringUtil.GetIndentation(current).Length;
                        if (isIndexer)
                            lines[i] = lines[i] + "get(" + indexParameters + ")";
                        else
                            lines[i] = lines[i] + AccessorNames.Getter(propertyName) + "()";
                    }
                    else
                    {
                        bool isSetter = false;
                        if (!setterDone && current.Trim() == Keywords.Set)
                        {
                            string setterLine = indentation + access + " " + modifiers + Keywords.Void + " ";
                            lines[i] = setterLine;
                            isSetter = true;
                        }
                        else if (!setterDone && StringUtil.IndexOfWord(current, Keywords.Set, 0, true) > -1)
                        {
                            string setterAccess = Declarations.GetAccessModifier(current);
                            string setterLine = indentation + setterAccess + " " + modifiers + Keywords.Void + " ";
                            lines[i] = setterLine;
                            isSetter = true;
                        }
                        if (isSetter)
                        {
                            setterDone = true;
                            accessorIndent = StringUtil.GetIndentation(current).Length;
                            if (isIndexer)
                                lines[i] = lines[i] + "set(" + indexParameters + ", " + propertyType + " " + Keywords.Value + ")";
                            else
                                lines[i] = lines[i] + AccessorNames.Setter(propertyName) + "(" + propertyType + " " + Keywords.Value + ")";
                        }
                        else if (accessorIndent > baseIndent)
                        {
                            int leading = current.Length - current.TrimStart().Length;
                            int excess = accessorIndent - baseIndent;
                            if (leading >= excess)
                            {
                                int newIndent = leading - excess;
                                lines[i] = new string(' ', newIndent) + lines[i].TrimStart();
                            }
                        }
                    }
                }
            }
        }
    }

    public static void ConvertEmptyStatement(ref string line)
    {
    }
    /// <summary>
    /// Splits a multi-name local declaration into one line per name, registers the first name as a
    /// local, and reduces the line to a name = value assignment. Value types without an initializer
    /// get their default value, and reference types get None.
    /// </summary>
    public static void ConvertLocalDeclaration(ref string line, List<string> lines, ref int lineIndex, int depth)
    {
        string prefix, type, array;
        List<string> names, initializers;
        string generic;
        bool isVar;
        if (Declarators.TryParse(line, false, out prefix, out type, out array, out names, out initializers, out generic, out isVar))
        {
            string fullType = type + generic + array;
            if (names.Count > 1)
            {
                // For example, int a = 1, b; keeps "int a = 1;" here and inserts a line for b
                // right after it. lineIndex ends on the last inserted line.
                string[] declarators = StringUtil.SplitTopLevel(line, ',', false);
                for (int d = 1; d < declarators.Length; d++)
                {
                    lineIndex = lineIndex + 1;
                    lines.Insert(lineIndex, StringUtil.GetIndentation(line) + prefix + (prefix.Length > 0 ? " " : "") + fullType + " " + names[d] + initializers[d] + ";");
                }
                line = declarators[0].TrimEnd() + ";";
            }
            bool isConst;
            // const is stripped but remembered. Constants skip the default-value step and are
            // flagged as constant in the symbol table.
            int constPos = StringUtil.IndexOfWord(line, Keywords.Const + " ", 0, true);
            if (constPos > -1)
            {
                isConst = true;
                line = line.Remove(constPos, (Keywords.Const + " ").Length);
            }
            else
                isConst = false;
            // Rebuilt from the parsed pieces, so only the first declarator and its initializer
            // remain.
            line = StringUtil.GetIndentation(line) + prefix + (prefix.Length > 0 ? " " : "") + fullType + " " + names[0] + initializers[0] + ";";
            if (!isConst && line.IndexOf('=') == -1)
            {
                // No initializer: an array gets an expression built from its rank, and a value
                // type gets Declarators.DefaultValue. Other types fall to the None branch below.
                if (array.Length > 0)
                    line = line.TrimEnd(';') + " = " + ArrayExpressions.FromArrayRank(array);
                else if (TypeKinds.IsValueType(type))
                    line = line.TrimEnd(';') + " = " + Declarators.DefaultValue(type, generic, false) + ";";
            }
            Symbols.Current.AddLocal(names[0], generic, array, false, type, isConst, depth, false);
            int equalsPos = line.IndexOf('=');
            if (equalsPos > -1)
            {
                string assignment = line.Substring(equalsPos);
                // The type is dropped, leaving "name = value". The initializer is then converted
                // in place over its original length.
                line = StringUtil.GetIndentation(line) + names[0] + " " + assignment.TrimStart();
                equalsPos = line.IndexOf('=');
                int assignmentLength = assignment.Length;
                if (Initializers.ConvertInitializer(ref assignment, type, generic, array))
                    line = StringUtil.ReplaceRange(line, equalsPos, assignmentLength, assignment);
                if (array.Length > 0)
                {
                    // An array initialized with bare braces gets "new T[] " put in front of the
                    // brace, and new[ gets the element type inserted. For example, new[] {1, 2}
                    // with type int becomes new int[] {1, 2}.
                    if (StringUtil.NextNonSpaceChar(line, equalsPos + 1) == '{')
                    {
                        int bracePos = line.IndexOf('{', equalsPos + 1);
                        line = line.Insert(bracePos, CSharpKeywords.New + " " + type + generic + array + " ");
                    }
                    else if (StringUtil.MatchesAt(line, equalsPos + 1, "new[", true, false, true))
                    {
                        int squarePos = line.IndexOf('[', equalsPos + 1);
                        line = line.Insert(squarePos, " " + type + generic);
                    }
                }
            }
            else if (array.Length > 0)
                line = StringUtil.GetIndentation(line) + names[0] + " = " + ArrayExpressions.FromArrayRank(array);
            else
                line = StringUtil.GetIndentation(line) + names[0] + " = None";
        }
    }
    /// <summary>
    /// Like ConvertLocalDeclaration, but for fields. Static and constant fields become a name =
    /// value line. An instance field's line keeps its declaration form, and this.name = value is
    /// queued in FieldInitializers when the field belongs to a type. isInstanceField tells the
    /// caller which case happened.
    /// </summary>
    public static void ConvertFieldDeclaration(ref string line, bool isTypeMember, List<string> lines, ref int lineIndex, out bool isInstanceField)
    {
        isInstanceField = false;
        string currentType = Settings.Current.GetCurrentTypeName();
        string access = Declarations.GetAccessModifier(line);
        if (access.Length == 0)
            access = Keywords.Private;
        string prefix, type, array;
        List<string> names, initializers;
        string generic;
        bool isVar;
        if (Declarators.TryParse(line, true, out prefix, out type, out array, out names, out initializers, out generic, out isVar))
        {
            string fullType = type + generic + array;
            if (names.Count > 1)
            {
                string[] declarators = StringUtil.SplitTopLevel(line, ',', false);
                for (int d = 1; d < declarators.Length; d++)
                {
                    lineIndex = lineIndex + 1;
                    lines.Insert(lineIndex, StringUtil.GetIndentation(line) + prefix + (prefix.Length > 0 ? " " : "") + fullType + " " + names[d] + initializers[d] + ";");
                }
                line = declarators[0].TrimEnd() + ";";
            }
            AddDefaultAccessModifier(ref line, false);
            bool isConst;
            int constPos = StringUtil.IndexOfWord(line, Keywords.Const + " ", 0, true);
            if (constPos > -1)
            {
                isConst = true;
                line = line.Remove(constPos, (Keywords.Const + " ").Length);
            }
            else
                isConst = false;
            int readOnlyPos = StringUtil.IndexOfWord(line, Keywords.ReadOnly, 0, true);
            if (readOnlyPos > -1)
                line = StringUtil.ReplaceRange(line, readOnlyPos, (Keywords.ReadOnly + " ").Length, "");
            bool hidesMember = false;
            int newPos = StringUtil.IndexOfWord(line, Keywords.New, 0, true);
            // new counts as a hiding modifier only if it does not follow =, does not follow throw,
            // and is not inside braces or parentheses. new int Count; qualifies, while x = new
            // Foo() does not.
            if (newPos > -1 && (newPos == 0 || StringUtil.PrevNonSpaceChar(line, newPos - 1) != '=') && (newPos <= 0 || !StringUtil.MatchesBefore(line, newPos - 1, Keywords.Throw, true, false, true)) && !Brackets.IsInsideBrackets(line, newPos, BracketType.Curly) && !Brackets.IsInsideBrackets(line, newPos, BracketType.Round))
            {
                hidesMember = true;
                Notes.Add(ConversionIssue.NoEquivalentToShadows);
                line = StringUtil.ReplaceWord(line, Keywords.New + " ", "", false, true);
            }
            bool isStatic = StringUtil.IndexOfWord(line, Keywords.Static, 0, true) > -1;
            // A field is an instance field only when it is neither static nor const.
            isInstanceField = !isStatic && !isConst;
            line = StringUtil.GetIndentation(line) + prefix + (prefix.Length > 0 ? " " : "") + fullType + " " + names[0] + initializers[0] + ";";
            if (isTypeMember)
            {
                // Type members are registered as fields, and static ones also as members of the
                // current type's member list, recording whether they are arrays.
                Symbols.Current.AddField(names[0], currentType, access, generic, isStatic, hidesMember, array, access == "protected", type, isConst, false);
                if (isStatic)
                {
                    TypeMembers members = Symbols.Current.CurrentTypeMembers;
                    if (members != null)
                        members.AddMember(names[0], array.Length > 0, MemberOrigin.UserCode);
                }
            }
            else
            {
                string fieldOwner;
                FieldKind kind;
                if (Symbols.Current.TryGetField(names[0], out fieldOwner, out kind) && kind != FieldKind.Unknown)
                    Symbols.Current.SetFieldKind(names[0], kind);
            }
            // var is replaced by the full parsed type, so the text after it carries a concrete
            // type.
            if (isVar)
                line = StringUtil.ReplaceWord(line, "var", type + generic + array, true, true);
            int equalsPos = line.IndexOf('=');
            string assignment;
            if (equalsPos > -1)
            {
                assignment = line.Substring(equalsPos);
                int assignmentLength = assignment.Length;
                if (Initializers.ConvertInitializer(ref assignment, type, generic, array))
                    line = StringUtil.ReplaceRange(line, equalsPos, assignmentLength, assignment);
                if (array.Length > 0)
                {
                    if (StringUtil.NextNonSpaceChar(line, equalsPos + 1) == '{')
                    {
                        int bracePos = line.IndexOf('{', equalsPos + 1);
                        line = line.Insert(bracePos, CSharpKeywords.New + " " + type + generic + array + " ");
                    }
                }
            }
            else
                assignment = "";
            // The declaration comes from the converted initializer if there is one, otherwise from
            // the array rank, otherwise from the type's default value.
            string declaration;
            if (assignment.Length > 0)
                declaration = names[0] + " " + assignment.TrimStart();
            else if (array.Length > 0)
                declaration = names[0] + " = " + ArrayExpressions.FromArrayRank(array);
            else
                declaration = names[0] + " = " + Declarators.DefaultValue(type, generic, false);
            // Static and constant fields end here as a plain module- or class-level assignment
            // line.
            if (!isInstanceField)
            {
                line = StringUtil.GetIndentation(line) + declaration;
                return;
            }
            if (isTypeMember)
                FieldInitializers.Add("this." + declaration);
        }
    }
    /// <summary>
    /// Turns foreach (T x in items) into for x in items: and registers x one level deeper than the
    /// loop. When the loop uses var, the element type is inferred from the collection in this
    /// order: array element, IEnumerable&lt;T&gt; argument, KeyValuePair over a dictionary's
    /// arguments, char for a string, otherwise the type of items[0].
    /// </summary>
    public static void ConvertForEach(ref string line, List<string> lines, int lineIndex, int depth)
    {
        int open = line.IndexOf('(');
        int inPos;
        string variableDeclaration = Declarations.GetForEachVariable(line, open, out inPos);
        string rest = line.Substring(inPos + "in".Length).Trim();
        // The last character of the text after in is dropped, taking it to be the loop's closing
        // parenthesis. For example, "items)" becomes "items".
        string collection = rest.Substring(0, rest.Length - 1);
        string prefix, type, array;
        List<string> names, initializers;
        string generic;
        bool isVar;
        if (Declarators.TryParse(variableDeclaration, false, out prefix, out type, out array, out names, out initializers, out generic, out isVar))
        {
            string collectionType, collectionGeneric, collectionArray;
            if (isVar && TypeInference.TryGetType(collection, out collectionType, out collectionGeneric, out collectionArray, false, false))
            {
                if (collectionArray.Length > 0)
                {
                    type = collectionType;
                    generic = collectionGeneric;
                    line = StringUtil.ReplaceWord(line, "var", type, false, true);
                }
                else if (collectionGeneric.Length > 0 && (collectionType == "IEnumerable" || collectionType == "System.Collections.Generic.IEnumerable"))
                {
                    string elementType, elementGeneric, elementArray;
                    StatementUtil.SplitType(Generics.GetArguments(collectionGeneric), out elementType, out elementGeneric, out elementArray);
                    type = elementType;
                    generic = elementGeneric;
                    array = elementArray;
                    line = StringUtil.ReplaceWord(line, "var", elementType + elementGeneric + elementArray, false, true);
                }
                else if (collectionGeneric.Length > 0 && TypeKinds.IsDictionary(collectionType))
                {
                    type = "KeyValuePair";
                    generic = collectionGeneric;
                    line = StringUtil.ReplaceWord(line, "var", type + collectionGeneric, false, true);
                }
                else if (collectionGeneric.Length == 0 && TypeInference.GetBasicType(collectionType) == BasicType.String)
                {
                    type = "char";
                    line = StringUtil.ReplaceWord(line, "var", type, false, true);
                }
                else
                {
                    string elementType, elementGeneric, elementArray;
                    if (TypeInference.TryGetType(collection + "[0]", out elementType, out elementGeneric, out elementArray, false, false))
                    {
                        type = elementType;
                        generic = elementGeneric;
                        array = elementArray;
                        line = StringUtil.ReplaceWord(line, "var", type + elementGeneric + elementArray, false, true);
                    }
                }
            }
            Symbols.Current.AddLocal(names[0], generic, array, true, type, false, depth + 1, false);
            line = StringUtil.GetIndentation(line) + "for " + names[0] + " in " + collection + ":";
        }
    }
    /// <summary>
    /// Turns using (...) into a with statement, with one entry per comma-separated resource. A bare
    /// name stays as is, name = value becomes value as name, and new Foo() stays as is. A typed
    /// declaration Type v = value becomes value as v.
    /// </summary>
    public static void ConvertUsingStatement(ref string line)
    {
        int open = line.IndexOf('(');
        if (open > -1)
        {
            string resources = "";
            string[] parts = StringUtil.SplitTopLevel(Brackets.GetContents(line, open), ',', false);
            for (int p = 0; p < parts.Length; p++)
            {
                if (p > 0)
                    resources += ", ";
                string part = parts[p].Trim();
                string first = Identifiers.GetIdentifierAt(part, 0);
                if (part == first)
                    resources += part;
                else if (TextUtil.StartsWithText(TextUtil.RemoveWhitespace(part), first + "="))
                {
                    string variable = first;
                    int equalsPos = part.IndexOf('=');
                    string value = part.Substring(equalsPos + 1).TrimStart();
                    resources = resources + value + " as " + variable;
                }
                else if (StringUtil.MatchesAt(part, 0, Keywords.New, false, false, true))
                    resources += part;
                else
                {
                    string variable;
                    // For a generic type, the variable name is read after the closing >. For
                    // example, List<int> l = Make() gives l, producing Make() as l.
                    if (TextUtil.StartsWithText(part, first + "<"))
                    {
                        int angleOpen = part.IndexOf('<');
                        int angleClose = Brackets.FindClosingAngle(part, angleOpen);
                        if (angleClose > -1)
                            variable = Identifiers.GetNextIdentifier(part.Substring(angleClose + 1), 0);
                        else
                            variable = "";
                    }
                    else
                        variable = Identifiers.GetNextIdentifier(part.Substring(first.Length), 0);
                    int equalsPos = part.IndexOf('=');
                    if (equalsPos > -1)
                    {
                        string value = part.Substring(equalsPos + 1).TrimStart();
                        resources = resources + value + " as " + variable;
                    }
                }
            }
            line = StringUtil.GetIndentation(line) + "with " + resources + ":";
        }
    }

    /// <summary>
    /// Looks for (( openings, as in ((Foo)x).Bar. TryGetCast reads the cast starting at the inner
    /// parenthesis, and CallConverter rewrites the cast expression up to the outer parenthesis's
    /// end.
    /// </summary>
    public static void ConvertCasts(ref string line, List<string> lines, ref int lineIndex)
    {
        if (line.IndexOf('(') == -1)
            return;
        int pos = -1;
        int close;
        while ((pos = StringUtil.IndexOfCode(line, "((", pos + 1, false, true)) > -1)
        {
            if (App.Cancelled)
                return;
            close = Brackets.FindClosing(line, pos);
            if (close == -1)
                break;
            int castEnd;
            string castType, castExpression;
            if (TypeExpressions.TryGetCast(ref line, pos + 1, out castEnd, out castType, out castExpression))
            {
                int end = close + 1;
                string type, generic, array;
                StatementUtil.SplitType(castType, out type, out generic, out array);
                if (type.Length > 0 && Identifiers.IsIdentifier(type))
                {
                    CallConverter converter = new CallConverter(type, generic, array, new ConversionOptions(), false);
                    converter.Convert(ref line, "", false, ref pos, ref end, "", lines, ref lineIndex);
                }
            }
        }
    }
    /// <summary>
    /// Concatenates every attribute that AttributeExtractor removed from the text, with no
    /// separator between them.
    /// </summary>
    public static void ExtractAttributes(ref string text, out string attributes)
    {
        attributes = "";
        List<string> found;
        AttributeExtractor.Extract(ref text, out found);
        foreach (string attribute in found)
            attributes = attributes + attribute;
    }
    /// <summary>
    /// A struct becomes a class: readonly and ref are removed with notes, and the shared
    /// declaration conversion runs with isClass false. Every listed base is therefore kept and
    /// hasBaseTypes is true when any exist.
    /// </summary>
    public static void ConvertStructDeclaration(ref string line, string typeName, out bool hasBaseTypes, out List<string> interfaces)
    {
        if (StringUtil.IndexOfWord(line, Keywords.ReadOnly, 0, true) > -1)
        {
            line = StringUtil.ReplaceWord(line, Keywords.ReadOnly + " ", "", false, true);
            Notes.Add(ConversionIssue.ReadOnlyStruct);
        }
        if (StringUtil.IndexOfWord(line, Keywords.Ref, 0, true) > -1)
        {
            line = StringUtil.ReplaceWord(line, Keywords.Ref + " ", "", false, true);
            Notes.Add(ConversionIssue.RefStruct);
        }
        line = StringUtil.ReplaceWord(line, Keywords.Struct, Keywords.Class, false, true);
        string baseClass;
        int baseArity;
        bool isAbstract;
        ConvertTypeDeclaration(ref line, typeName, false, false, out baseClass, out baseArity, out hasBaseTypes, out isAbstract, out interfaces);
        RemoveAccessModifier(ref line);
    }
    public static void ConvertClassDeclaration(ref string line, string typeName, out string baseClass, out int baseArity, out bool hasBaseTypes, out bool isAbstract, out List<string> interfaces)
    {
        // Abstract and static are read by ConvertTypeDeclaration before these words are stripped
        // from the line.
        ConvertTypeDeclaration(ref line, typeName, true, false, out baseClass, out baseArity, out hasBaseTypes, out isAbstract, out interfaces);
        line = StringUtil.ReplaceWord(line, "abstract ", "", false, true);
        line = StringUtil.ReplaceWord(line, "sealed ", "", false, true);
        line = StringUtil.ReplaceWord(line, "static ", "", false, true);
        RemoveAccessModifier(ref line);
    }
    public static void ConvertInterfaceDeclaration(ref string line, string typeName, out List<string> interfaces)
    {
        string baseClass;
        int baseArity;
        bool hasBaseTypes, isAbstract;
        ConvertTypeDeclaration(ref line, typeName, false, true, out baseClass, out baseArity, out hasBaseTypes, out isAbstract, out interfaces);
        RemoveAccessModifier(ref line);
    }
    /// <summary>
    /// Shared by struct, class and interface declarations. It removes partial, supplies a default
    /// access modifier, strips new, and splits the declaration. The base list becomes a Python one
    /// such as (Base, Disposable): or just a colon. For classes, it also reports the first base
    /// class, its generic arity and the interfaces.
    /// </summary>
    private static void ConvertTypeDeclaration(ref string line, string typeName, bool isClass, bool isInterface, out string baseClass, out int baseArity, out bool hasBaseTypes, out bool isAbstract, out List<string> interfaces)
    {
        baseClass = "";
        baseArity = 0;
        hasBaseTypes = false;
        isAbstract = false;
        interfaces = new List<string>();
        line = StringUtil.ReplaceWord(line, "partial ", "", false, true);
        AddDefaultAccessModifier(ref line, Settings.Current.ModuleLevelDefault);
        RemoveNewModifier(ref line);
        if (isClass)
        {
            // With module-level defaults on, a static class is reported as abstract, like an
            // explicitly abstract class.
            if (Settings.Current.ModuleLevelDefault && StringUtil.IndexOfWord(line, Keywords.Static, 0, true) > -1)
                isAbstract = true;
            if (StringUtil.IndexOfWord(line, Keywords.Abstract, 0, true) > -1)
                isAbstract = true;
        }
        string declaration, name, bases, constraints;
        Declarations.SplitTypeDeclaration(line, out declaration, out name, out bases, out constraints);
        line = declaration;
        if (bases.Length > 0)
        {
            string baseList;
            if (isClass)
            {
                string[] baseTypes = StringUtil.SplitTopLevel(bases, ',', false);
                string firstBase = baseTypes[0].Trim();
                string firstBaseName;
                int arity = 0;
                // The arity counts the first base's generic arguments. Base<int, string> gives
                // arity 2 and the name Base.
                if (TextUtil.EndsWithChar(firstBase, '>'))
                {
                    int angleOpen = Brackets.FindOpening(firstBase, firstBase.Length - 1);
                    if (angleOpen > -1)
                    {
                        arity = Generics.CountArguments(firstBase.Substring(angleOpen));
                        firstBaseName = firstBase.Substring(0, angleOpen).TrimEnd();
                    }
                    else
                        firstBaseName = firstBase;
                }
                else
                    firstBaseName = firstBase;
                // If the first base is an interface, the class has no base class. Every entry is
                // listed and recorded as an interface, and IDisposable maps to the Disposable
                // helper, which is then required.
                if (Declarations.IsInterface(firstBaseName, arity))
                {
                    hasBaseTypes = true;
                    baseList = "";
                    for (int b = 0; b < baseTypes.Length; b++)
                    {
                        if (b > 0)
                            baseList += ", ";
                        string baseName = RemoveGenericArguments(baseTypes[b].Trim());
                        if (baseName == "System.IDisposable" || baseName == "IDisposable")
                        {
                            baseName = "Disposable";
                            HelperClasses.Require(HelperClass.DisposableInterface);
                        }
                        baseList += baseName;
                    }
                    interfaces.Add(firstBase);
                    for (int b = 1; b < baseTypes.Length; b++)
                        interfaces.Add(baseTypes[b].Trim());
                }
                else
                {
                    // Otherwise the first entry is the base class. hasBaseTypes is true only if
                    // interfaces follow it.
                    hasBaseTypes = baseTypes.Length > 1;
                    baseClass = firstBase;
                    baseArity = arity;
                    baseList = RemoveGenericArguments(baseClass);
                    if (hasBaseTypes)
                    {
                        for (int b = 1; b < baseTypes.Length; b++)
                        {
                            baseList += ", ";
                            string baseName = RemoveGenericArguments(baseTypes[b].Trim());
                            if (baseName == "System.IDisposable" || baseName == "IDisposable")
                            {
                                baseName = "Disposable";
                                HelperClasses.Require(HelperClass.DisposableInterface);
                            }
                            baseList += baseName;
                            interfaces.Add(baseTypes[b].Trim());
                        }
                    }
                }
            }
            else
            {
                baseList = "";
                string[] baseTypes = StringUtil.SplitTopLevel(bases, ',', false);
                for (int b = 0; b < baseTypes.Length; b++)
                {
                    if (b > 0)
                        baseList += ", ";
                    string baseName = RemoveGenericArguments(baseTypes[b].Trim());
                    baseList += baseName;
                }
                hasBaseTypes = true;
            }
            // Collection bases are renamed to Python built-ins with whole-word replacement. List,
            // IList and ArrayList become list, and the dictionary and hashtable types become dict,
            // each in short and fully qualified spelling.
            baseList = StringUtil.ReplaceWord(baseList, "List", "list", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "System.Collections.Generic.List", "list", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "IList", "list", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "System.Collections.Generic.IList", "list", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "ArrayList", "list", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "System.Collections.ArrayList", "list", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "Dictionary", "dict", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "System.Collections.Generic.Dictionary", "dict", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "Hashtable", "dict", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "System.Collections.Hashtable", "dict", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "IDictionary", "dict", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "System.Collections.Generic.IDictionary", "dict", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "ConcurrentDictionary", "dict", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "System.Collections.Concurrent.ConcurrentDictionary", "dict", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "SortedDictionary", "dict", false, true);
            baseList = StringUtil.ReplaceWord(baseList, "System.Collections.Generic.SortedDictionary", "dict", false, true);
            line = line + "(" + baseList + "):";
        }
        else
            line = line + ":";
        StringUtil.NormalizeSpaces(ref line);
    }
    /// <summary>
    /// Drops a trailing generic argument list. Dictionary&lt;string, int&gt; becomes Dictionary,
    /// and a name with an unmatched &gt; is returned unchanged.
    /// </summary>
    private static string RemoveGenericArguments(string typeName)
    {
        if (TextUtil.EndsWithChar(typeName, '>'))
        {
            int angleOpen = Brackets.FindOpeningAngle(typeName, typeName.Length - 1);
            if (angleOpen > -1)
                return typeName.Substring(0, angleOpen).TrimEnd();
            return typeName;
        }
        return typeName;
    }

    /// <summary>
    /// Inside a method body, every whole-word use of a ref parameter x becomes x followed by the
    /// ref helper's value field, so reads and writes go through the wrapper object.
    /// </summary>
    public static void AppendRefValueAccess(ref string line, List<string> refParameters)
    {
        foreach (string parameter in refParameters)
            line = StringUtil.ReplaceWord(line, parameter, parameter + "." + HelperClassesCSharpToPython.RefArgValueFieldName, true, true);
    }
    public static void AppendOutValueAccess(ref string line, List<string> outParameters)
    {
        foreach (string parameter in outParameters)
            line = StringUtil.ReplaceWord(line, parameter, parameter + "." + HelperClassesCSharpToPython.OutArgValueFieldName, true, true);
    }
    /// <summary>
    /// The base name is the last dotted segment of an identifier argument, or Object for anything
    /// else. The first use of a base name has no suffix, and later uses add the running count. For
    /// example, a.total twice gives temp_ref_total, then temp_ref_total2. A dot at the very end
    /// keeps the whole argument.
    /// </summary>
    private static string GetTempRefName(string argument, bool isIdentifier, Dictionary<string, int> counts)
    {
        string baseName;
        int dot;
        if (isIdentifier)
        {
            dot = argument.LastIndexOf('.');
            if (dot > -1 && dot < argument.Length - 1)
                baseName = argument.Substring(dot + 1);
            else
                baseName = argument;
        }
        else
            baseName = "Object";
        if (counts.ContainsKey(baseName))
            counts[baseName]++;
        else
            counts.Add(baseName, 1);
        string suffix;
        int count;
        if (counts[baseName] != 1)
        {
            count = counts[baseName];
            suffix = count.ToString();
        }
        else
            suffix = "";
        return TempRefPrefix + baseName + suffix;
    }
    /// <summary>
    /// Same scheme as GetTempRefName, but with the out prefix and the separate out counter.
    /// </summary>
    private static string GetTempOutName(string argument, bool isIdentifier, Dictionary<string, int> counts)
    {
        string baseName;
        int dot;
        if (isIdentifier)
        {
            dot = argument.LastIndexOf('.');
            if (dot > -1 && dot < argument.Length - 1)
                baseName = argument.Substring(dot + 1);
            else
                baseName = argument;
        }
        else
            baseName = "Object";
        if (counts.ContainsKey(baseName))
            counts[baseName]++;
        else
            counts.Add(baseName, 1);
        string suffix;
        int count;
        if (counts[baseName] != 1)
        {
            count = counts[baseName];
            suffix = count.ToString();
        }
        else
            suffix = "";
        return TempOutPrefix + baseName + suffix;
    }

    /// <summary>
    /// Converts one ref or out argument. Where the statement kind allows lines around it, a
    /// temporary holding a ref helper (wrapping the current value) or an out helper (empty) is
    /// declared before the statement. Unless the argument is read-only, a line copying the
    /// temporary's value back is added after it. The argument text then becomes the temporary's
    /// name. In other statement kinds the argument is left unchanged.
    /// </summary>
    public static void ConvertRefOutArgument(ref string argument, string originalArgument, string variableType, ref string line, StringBuilder output, List<string> lines, ref int lineIndex, bool isRef, bool isOut, Dictionary<string, int> refCounts, Dictionary<string, int> outCounts, ref bool insertedBefore, ref bool insertedAfter)
    {
        StatementKind kind = StatementUtil.GetStatementKind(line);
        if (TextUtil.EndsWithText(argument, "." + HelperClassesCSharpToPython.RefArgValueFieldName))
        {
            // An argument that is already x plus the ref value field comes from a ref parameter of
            // the enclosing method. When passed on by ref, it is returned as the bare x, which is
            // already the wrapper.
            argument = argument.Substring(0, argument.Length - (".".Length + HelperClassesCSharpToPython.RefArgValueFieldName.Length));
            if (isRef)
                return;
        }
        bool isOutValue = TextUtil.EndsWithText(argument, "." + HelperClassesCSharpToPython.OutArgValueFieldName);
        if (isOutValue)
        {
            // The same applies to an out parameter passed on as out. Passed as ref, it continues
            // and the new wrapper is seeded with its current out value.
            argument = argument.Substring(0, argument.Length - (".".Length + HelperClassesCSharpToPython.OutArgValueFieldName.Length));
            if (isOut)
                return;
        }
        // Only statement kinds that StatementUtil can insert lines around are handled. In any
        // other statement the argument is left as written.
        if (kind == StatementKind.NoBlock || kind == StatementKind.IfBlock || kind == StatementKind.ElseIfBlock || kind == StatementKind.ForBlock || kind == StatementKind.WhileBlock)
        {
            bool isReadOnly, isField, isProperty;
            Symbols.Current.GetArgumentInfo(originalArgument, out isReadOnly, out isField, out isProperty);
            // Plain identifiers qualify, and so do fields, properties and read-only values known
            // to the symbol table, even when they are not simple identifiers.
            if (Identifiers.IsIdentifier(argument) || isReadOnly || isField || isProperty)
            {
                string tempName = "", declaration = "";
                if (isRef)
                {
                    tempName = GetTempRefName(argument, Identifiers.IsIdentifier(argument), refCounts);
                    if (isOutValue)
                        declaration = tempName + " = " + HelperClassesCSharpToPython.RefObjectClassName + "(" + argument + "." + HelperClassesCSharpToPython.OutArgValueFieldName + ")";
                    else
                        declaration = tempName + " = " + HelperClassesCSharpToPython.RefObjectClassName + "(" + argument + ")";
                }
                else if (isOut)
                {
                    tempName = GetTempOutName(argument, Identifiers.IsIdentifier(argument), outCounts);
                    declaration = tempName + " = " + HelperClassesCSharpToPython.OutObjectClassName + "()";
                }
                // The temporary declaration is converted like a full source line before insertion,
                // so it appears in Python form.
                declaration = LineConverter.ConvertLine(declaration, true, null, false);
                StatementUtil.InsertBefore(ref line, kind, output, declaration, lines, lineIndex, ref insertedBefore, "", "");
                string replacement = tempName;
                // Read-only arguments get no copy-back line, since they cannot be assigned to.
                if (!isReadOnly)
                {
                    string assignBack;
                    if (isRef)
                        assignBack = argument + " = " + tempName + "." + HelperClassesCSharpToPython.RefArgValueFieldName + ";";
                    else
                        assignBack = argument + " = " + tempName + "." + HelperClassesCSharpToPython.OutArgValueFieldName + ";";
                    StatementUtil.InsertAfter(ref line, kind, lines, lineIndex, assignBack, ref insertedAfter, true);
                }
                argument = replacement;
            }
        }
    }

    /// <summary>
    /// Handles member access on a fresh object, such as new Foo(1).Bar(), by passing the
    /// construction and the following member to CallConverter. Lines without a dot are skipped at
    /// once.
    /// </summary>
    public static void ConvertConstructorCalls(ref string line, List<string> lines, int lineIndex)
    {
        if (line.IndexOf('.') == -1)
            return;
        int pos = -1;
        while ((pos = StringUtil.IndexOfWord(line, CSharpKeywords.New, pos + 1, true)) > -1)
        {
            if (App.Cancelled)
                return;
            int afterKeyword = pos + CSharpKeywords.New.Length;
            if (afterKeyword == line.Length)
                continue;
            char next = StringUtil.NextNonSpaceChar(line, afterKeyword);
            // new( and new= are not constructions of a named type here and are skipped.
            if (next == '(' || next == '=')
                continue;
            // The type name is read one character past the keyword, which assumes a single space
            // after new.
            string typeName = Identifiers.GetIdentifierAt(line, afterKeyword + 1);
            if (typeName.Length == 0)
                continue;
            int firstParen = line.IndexOf('(', pos);
            if (firstParen == -1)
                continue;
            string genericArgs;
            int argsOpen;
            int typeEnd = TextUtil.IndexOfText(line, typeName, afterKeyword + 1) + typeName.Length;
            char afterType = StringUtil.NextNonSpaceChar(line, typeEnd);
            // A generic type must be followed by its argument list, or it is skipped. genericArgs
            // keeps the angle brackets, as in <int>.
            if (afterType == '<')
            {
                int angleOpen = line.IndexOf('<', typeEnd);
                int angleClose = Brackets.FindClosingAngle(line, angleOpen);
                if (StringUtil.NextNonSpaceChar(line, angleClose + 1) != '(')
                    continue;
                argsOpen = line.IndexOf('(', angleClose + 1);
                genericArgs = line.Substring(angleOpen, 1 + angleClose - angleOpen);
            }
            else if (afterType == '(')
            {
                argsOpen = firstParen;
                genericArgs = "";
            }
            else
                continue;
            int start;
            int argsClose;
            if (StatementUtil.FindInvocation(ref line, ref pos, ref argsOpen, out start, out argsClose))
            {
                CallConverter converter = new CallConverter(typeName, genericArgs, "", new ConversionOptions(), false);
                // memberPos is the character right after the closing parenthesis, expected to be
                // the dot. The member is read after it and is treated as a call if a parenthesis
                // follows.
                int memberPos = argsClose + 1;
                string member = Identifiers.GetIdentifierAt(line, memberPos + 1);
                int afterMember = memberPos + 1 + member.Length;
                bool isCall = afterMember < line.Length && StringUtil.NextNonSpaceChar(line, afterMember) == '(';
                converter.Convert(ref line, "", isCall, ref start, ref memberPos, "", lines, ref lineIndex);
            }
        }
    }

    /// <summary>
    /// Rewrites ++ or -- applied to a property occurrence. A whole statement such as obj.Count++;
    /// becomes obj.Count = obj.Count + 1;. Inside a larger expression, the operator is removed and
    /// the assignment is inserted before (prefix) or after (postfix) the statement. The by-ref
    /// positions describe the occurrence and are kept in step with every edit, so the caller can go
    /// on using them.
    /// </summary>
    public static void ConvertPropertyIncrement(ref string line, string propertyName, ref int qualifiedStart, ref int nameStart, ref int nameEnd, string qualifier, bool canIncrement, bool canDecrement, List<string> lines, ref int lineIndex, StringBuilder output, string propertyType)
    {
        if (canIncrement || canDecrement)
        {
            string qualifierPrefix;
            if (qualifier.Length > 0)
                qualifierPrefix = qualifier + ".";
            else
                qualifierPrefix = "";
            string indentation = StringUtil.GetIndentation(line);
            bool isPrefixIncrement;
            // Comparison ignores whitespace, so obj.Count ++ ; matches. With qualifier obj and
            // property Count, the line becomes "obj.Count = obj.Count + 1;" after the original
            // indentation.
            if (canIncrement && ((TextUtil.RemoveWhitespace(line) == qualifierPrefix + propertyName + "++;") || (TextUtil.RemoveWhitespace(line) == "++" + qualifierPrefix + propertyName + ";")))
            {
                isPrefixIncrement = StringUtil.MatchesAt(line, 0, "++", true, true, true);
                line = indentation + qualifierPrefix + propertyName + " = " + qualifierPrefix + propertyName + " + 1;";
                // Only the prefix form moves the name. ++obj.Count shifted it two characters
                // right, and the rewritten line puts it at the start, so the positions are
                // searched again.
                if (isPrefixIncrement)
                {
                    if (qualifierPrefix.Length > 0)
                    {
                        qualifiedStart = StringUtil.IndexOfWord(line, qualifierPrefix, 0, true);
                        nameStart = TextUtil.IndexOfText(line, propertyName, qualifiedStart + qualifierPrefix.Length);
                    }
                    else
                    {
                        qualifiedStart = StringUtil.IndexOfWord(line, propertyName, 0, true);
                        nameStart = qualifiedStart;
                    }
                    nameEnd = nameStart + propertyName.Length;
                }
                return;
            }
            bool isPrefixDecrement;
            if (canDecrement && ((TextUtil.RemoveWhitespace(line) == qualifierPrefix + propertyName + "--;") || (TextUtil.RemoveWhitespace(line) == "--" + qualifierPrefix + propertyName + ";")))
            {
                isPrefixDecrement = StringUtil.MatchesAt(line, 0, "--", true, true, true);
                line = indentation + qualifierPrefix + propertyName + " = " + qualifierPrefix + propertyName + " - 1;";
                if (isPrefixDecrement)
                {
                    if (qualifierPrefix.Length > 0)
                    {
                        qualifiedStart = StringUtil.IndexOfWord(line, qualifierPrefix, 0, true);
                        nameStart = TextUtil.IndexOfText(line, propertyName, qualifiedStart + qualifierPrefix.Length);
                    }
                    else
                    {
                        qualifiedStart = StringUtil.IndexOfWord(line, propertyName, 0, true);
                        nameStart = qualifiedStart;
                    }
                    nameEnd = nameStart + propertyName.Length;
                }
                return;
            }
            bool postIncrement = false, preIncrement = false, postDecrement = false, preDecrement = false, isIncrement = false;
            int operatorPos = -1;
            // A postfix operator is looked for right after the name, and a prefix one right before
            // the qualified start, in the order post-increment, post-decrement, pre-increment,
            // pre-decrement.
            if (canIncrement && StringUtil.MatchesAt(line, nameStart + propertyName.Length, "++", false, true, true))
            {
                operatorPos = nameStart + propertyName.Length;
                postIncrement = true;
                isIncrement = true;
            }
            else if (canDecrement && StringUtil.MatchesAt(line, nameStart + propertyName.Length, "--", false, true, true))
            {
                operatorPos = nameStart + propertyName.Length;
                postDecrement = true;
            }
            else if (canIncrement && StringUtil.MatchesBefore(line, qualifiedStart - 1, "++", false, true, true))
            {
                operatorPos = qualifiedStart - "++".Length;
                preIncrement = true;
                isIncrement = true;
            }
            else if (canDecrement && StringUtil.MatchesBefore(line, qualifiedStart - 1, "--", false, true, true))
            {
                operatorPos = qualifiedStart - "--".Length;
                preDecrement = true;
            }
            if (postIncrement || postDecrement || preIncrement || preDecrement)
            {
                // If the four forms together occur more than once for this property on the line, a
                // note is added and nothing is changed.
                if (StringUtil.CountOccurrences(line, qualifierPrefix + propertyName + "++") + StringUtil.CountOccurrences(line, "++" + qualifierPrefix + propertyName) + StringUtil.CountOccurrences(line, qualifierPrefix + propertyName + "--") + StringUtil.CountOccurrences(line, "--" + qualifierPrefix + propertyName) > 1)
                {
                    Notes.Add(ConversionIssue.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties);
                    return;
                }
                StatementKind kind = StatementUtil.GetStatementKind(line);
                // A postfix operator in a do-while or switch header, or any operator in an
                // OtherBlock statement, cannot get a statement inserted around it. A note is added
                // instead.
                if ((kind == StatementKind.DoWhileBlock && (postIncrement || postDecrement)) || (kind == StatementKind.SwitchBlock && (postIncrement || postDecrement)) || kind == StatementKind.OtherBlock)
                {
                    Notes.Add(ConversionIssue.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements);
                    return;
                }
                // Removing the two operator characters moves the name left by two only in the
                // prefix case. For x = ++obj.Count;, the qualified start goes from 6 to 4 and the
                // name start from 10 to 8.
                line = line.Remove(operatorPos, 2);
                if (preIncrement || preDecrement)
                {
                    nameStart = nameStart - 2;
                    qualifiedStart = qualifiedStart - 2;
                    nameEnd = nameStart + propertyName.Length;
                }
                string assignment = qualifierPrefix + propertyName + " = " + qualifierPrefix + propertyName + " " + (isIncrement ? "+" : "-") + " 1;";
                if (preIncrement || preDecrement)
                {
                    assignment = LineConverter.ConvertLine(assignment, true, null, false);
                    bool inserted = false;
                    // The prefix assignment is converted and placed before the statement.
                    // Insertion can rewrite line, so the name is found again and the qualified
                    // start moves by the same amount.
                    StatementUtil.InsertBefore(ref line, kind, output, assignment, lines, lineIndex, ref inserted, assignment, "");
                    if (inserted)
                    {
                        int oldNameStart = nameStart;
                        nameStart = StringUtil.IndexOfCode(line, propertyName, 0, false, true);
                        qualifiedStart = qualifiedStart + (nameStart - oldNameStart);
                        nameEnd = nameStart + propertyName.Length;
                        return;
                    }
                }
                else if (postIncrement || postDecrement)
                {
                    bool inserted = false;
                    // The postfix assignment is inserted after the statement as raw text. If the
                    // name can no longer be found in the rewritten line, the positions are left as
                    // they were.
                    StatementUtil.InsertAfter(ref line, kind, lines, lineIndex, assignment, ref inserted, true);
                    if (inserted)
                    {
                        int oldNameStart = nameStart;
                        nameStart = StringUtil.IndexOfCode(line, propertyName, 0, false, true);
                        if (nameStart == -1)
                            return;
                        qualifiedStart = qualifiedStart + (nameStart - oldNameStart);
                        nameEnd = nameStart + propertyName.Length;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expands object initializers. new Foo { A = 1 } becomes a plain construction followed by one
    /// line per member, calling the setter for known properties and assigning directly otherwise.
    /// An anonymous new { A = 1 } instead gets a small class with an __init__ written to output,
    /// and is replaced by a call to it.
    /// </summary>
    public static void ConvertObjectInitializers(ref string line, List<string> lines, ref int lineIndex, StringBuilder output, LineConverter.State state, bool skipAnonymous)
    {
        int newPos = -1;
        while ((newPos = StringUtil.IndexOfWord(line, Keywords.New, newPos + 1, true)) > -1)
        {
            if (App.Cancelled)
                return;
            string before = line.Substring(0, newPos).Trim();
            bool isAssignment;
            string target;
            // The assignment target is the name before an = that ends the preceding text, with no
            // parenthesis in that text. For foo = new Foo { ... }, the target is foo. Otherwise a
            // temporary is used later.
            if (TextUtil.EndsWithChar(before, '=') && before.IndexOf('(') == -1)
            {
                target = Identifiers.GetIdentifierBefore(before.TrimEnd('=', ' '), -1);
                isAssignment = target.Length > 0;
            }
            else
            {
                target = "";
                isAssignment = false;
            }
            string typeName = "";
            string genericArgs = "";
            string contents = "";
            string arguments = "";
            int braceOpen = StatementUtil.FindInitializerStart(line, newPos);
            int braceClose = -1;
            if (braceOpen > -1)
            {
                int typeStart = newPos + Keywords.New.Length;
                string creation = line.Substring(typeStart, braceOpen - typeStart).Trim();
                int parenOpen;
                // Constructor arguments are kept as written, and a creation without parentheses is
                // treated as ().
                if (TextUtil.EndsWithChar(creation, ')'))
                {
                    int argsStart = Brackets.FindOpening(creation, creation.Length - 1);
                    arguments = creation.Substring(argsStart);
                }
                else
                {
                    creation += "()";
                    arguments = "()";
                }
                parenOpen = Brackets.FindOpening(creation, creation.Length - 1);
                // A > before the arguments marks a generic type. List<int>() gives type List and
                // genericArgs <int>.
                if (StringUtil.MatchesBefore(creation, parenOpen - 1, '>', true))
                {
                    int angleClose = creation.LastIndexOf('>', parenOpen);
                    int angleOpen = Brackets.FindOpening(creation, angleClose);
                    if (angleOpen > -1)
                    {
                        typeName = creation.Substring(0, angleOpen).Trim();
                        genericArgs = creation.Substring(angleOpen, 1 + angleClose - angleOpen);
                    }
                }
                else
                    typeName = creation.Substring(0, parenOpen).Trim();
                braceClose = Brackets.FindClosing(line, braceOpen);
                if (braceClose == -1)
                    return;
                contents = Brackets.GetContents(line, braceOpen, braceClose);
                // Empty braces give nothing to expand, and the search moves on to the next new.
                if (contents.Length == 0)
                    continue;
                if (typeName.Length == 0)
                {
                    // Anonymous types need output to receive the class, state for the block depth,
                    // and skipAnonymous off. Otherwise they are left alone.
                    if (output == null || state == null || skipAnonymous)
                        continue;
                    List<string> memberTypes = new List<string>();
                    List<string> memberNames = new List<string>();
                    List<string> memberValues = new List<string>();
                    List<string> parameterNames = new List<string>();
                    bool resolved = true;
                    foreach (string member in StringUtil.SplitTopLevel(contents, ',', false))
                    {
                        string memberText = member.Trim();
                        string value, name;
                        int equalsPos = memberText.IndexOf('=');
                        if (equalsPos == -1)
                        {
                            // A member without = must be a name such as x or a.b, whose last
                            // identifier becomes the member name.
                            if (Identifiers.IsIdentifier(memberText))
                            {
                                name = Identifiers.GetLastIdentifier(memberText, -1);
                                value = memberText;
                            }
                            else
                            {
                                resolved = false;
                                break;
                            }
                        }
                        else
                        {
                            name = memberText.Substring(0, equalsPos).Trim().TrimStart('.', ' ');
                            value = memberText.Substring(equalsPos + 1).Trim();
                        }
                        string valueType, valueGeneric, valueArray;
                        // Every member value must have an inferable type. One failure abandons the
                        // whole anonymous type, leaving the line unchanged for it.
                        if (TypeInference.TryGetType(value, out valueType, out valueGeneric, out valueArray, false, false))
                        {
                            memberNames.Add(name);
                            memberValues.Add(value);
                            parameterNames.Add("_" + name);
                            // Each member is registered as target.name at the current block depth,
                            // so later lookups on the variable find the member's type.
                            Symbols.Current.AddLocal(target + "." + name, valueGeneric, valueArray, false, valueType, false, state.Blocks.Count, false);
                            memberTypes.Add(valueType + valueGeneric + valueArray);
                        }
                        else
                        {
                            resolved = false;
                            break;
                        }
                    }
                    if (!resolved)
                        continue;
                    // For example, new { A = 1, B = s } writes a class whose __init__(self, _A,
                    // _B) sets self.A and self.B. The expression becomes new followed by the class
                    // name with the arguments (1, s).
                    string className = Initializers.NextAnonymousClassName;
                    string indentation = StringUtil.GetIndentation(line);
                    output.Append("\r\n" + indentation + "class " + className + ":");
                    string parameters = "";
                    string values = "";
                    for (int k = 0; k < memberTypes.Count; k++)
                    {
                        if (k > 0)
                        {
                            parameters += ", ";
                            values += ", ";
                        }
                        values += memberValues[k];
                        parameters += parameterNames[k];
                    }
                    output.Append("\r\n" + indentation + Output.Indent + "def __init__(self, " + parameters + "):");
                    for (int k = 0; k < memberTypes.Count; k++)
                        output.Append("\r\n" + indentation + Output.Indent + Output.Indent + "self." + memberNames[k] + " = " + parameterNames[k]);
                    output.Append("\r\n");
                    if (isAssignment && target.Length > 0)
                        Initializers.RegisterAnonymousVariable(target);
                    line = StringUtil.ReplaceRange(line, newPos, 1 + braceClose - newPos, CSharpKeywords.New + " " + className + "(" + values + ")");
                    continue;
                }
            }
            if (contents.Length == 0)
                continue;
            // Every top-level member must be an assignment that is neither inside braces nor a
            // lambda. Collection initializers such as {1, 2} fail this test and are left for other
            // converters.
            bool allAssignments = true;
            List<string> assignments = new List<string>();
            foreach (string member in StringUtil.SplitTopLevel(contents, ',', false))
            {
                string memberText = member.Trim();
                int equalsPos = memberText.IndexOf('=');
                if (equalsPos > -1 && !Brackets.IsInsideBrackets(memberText, equalsPos, BracketType.Curly) && !memberText.Contains("=>"))
                    assignments.Add(memberText);
                else
                {
                    allAssignments = false;
                    break;
                }
            }
            if (allAssignments)
            {
                string tempName = "";
                string remainder = line;
                int creationStart = newPos;
                string trailing;
                // Text after the closing brace that starts with a comma, such as further arguments
                // or declarators, is kept after the new construction.
                if (braceClose + 1 < line.Length && StringUtil.NextNonSpaceChar(line, braceClose + 1) == ',' && !Brackets.IsInsideBrackets(line, braceClose + 1, BracketType.Curly))
                    trailing = line.Substring(braceClose + 1).TrimEnd(';');
                else
                    trailing = "";
                // With a target, the line becomes target = new Foo(args). Otherwise a temporary is
                // declared, as in Foo t = new Foo();.
                if (isAssignment)
                    line = StringUtil.GetIndentation(line) + before + " new " + typeName + genericArgs + arguments + trailing + ";";
                else
                {
                    tempName = Output.NextTempName;
                    line = StringUtil.GetIndentation(line) + typeName + genericArgs + " " + tempName + " = new " + typeName + genericArgs + arguments + trailing + ";";
                }
                // The search restarts from the new in the rebuilt line so that the loop continues
                // past it.
                newPos = StringUtil.IndexOfWord(line, Keywords.New, 0, true);
                foreach (string assignment in assignments)
                {
                    int equalsPos = assignment.IndexOf('=');
                    string member = assignment.Substring(0, equalsPos).Trim();
                    // Members known as properties in either symbol table are set through a call,
                    // formed from Keywords.Set, the member name and the value in parentheses.
                    // Other members are assigned directly.
                    if (Symbols.Current.IsProperty(member, typeName) || ExternalSymbols.Current.IsProperty(member, typeName))
                    {
                        string value = assignment.Substring(equalsPos + 1).Trim();
                        lineIndex = lineIndex + 1;
                        if (isAssignment)
                            lines.Insert(lineIndex, StringUtil.CurrentIndentation + target + "." + Keywords.Set + member + "(" + value + ");");
                        else
                            lines.Insert(lineIndex, StringUtil.CurrentIndentation + tempName + "." + Keywords.Set + member + "(" + value + ");");
                    }
                    else
                    {
                        lineIndex = lineIndex + 1;
                        if (isAssignment)
                            lines.Insert(lineIndex, StringUtil.CurrentIndentation + target + "." + assignment + ";");
                        else
                            lines.Insert(lineIndex, StringUtil.CurrentIndentation + tempName + "." + assignment + ";");
                    }
                }
                if (!isAssignment)
                {
                    // The original statement, with the whole creation replaced by the temporary,
                    // is inserted after the member lines unless it is just the temporary. Add(new
                    // Foo { A = 1 }); thus ends with Add(t);.
                    remainder = StringUtil.ReplaceRange(remainder, creationStart, 1 + braceClose - creationStart, tempName);
                    if (remainder.Trim().TrimEnd(';', ' ') != tempName)
                    {
                        lineIndex = lineIndex + 1;
                        lines.Insert(lineIndex, StringUtil.CurrentIndentation + remainder.TrimStart());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turns marker-wrapped verbatim strings back into Python triple-quoted strings. The
    /// placeholders for doubled quotes, backslashes and joined lines are restored first. Quote runs
    /// that would break a triple-quoted string are escaped.
    /// </summary>
    public static void ConvertVerbatimStrings(ref string line)
    {
        bool found = false;
        int start = -1;
        while ((start = TextUtil.IndexOfText(line, "\"DorbevoTempVerbatimOpenTag", start + 1)) > -1)
        {
            if (App.Cancelled)
                return;
            found = true;
            int closeTag = TextUtil.IndexOfText(line, "DorbevoTempVerbatimCloseTag", start + "DorbevoTempVerbatimOpenTag".Length);
            if (closeTag == -1)
                break;
            int closeQuote = TextUtil.IndexOfText(line, "\"", closeTag);
            if (closeQuote == -1)
                break;
            int textStart = start + "\"".Length + "DorbevoTempVerbatimOpenTag".Length;
            string text = line.Substring(textStart, closeTag - textStart);
            text = text.Replace("DorbevoTempVerbatimDoubleQuote", "\"");
            {
                int quote = -1;
                // A quote run that ends the text is escaped entirely, so it cannot merge with the
                // closing triple quote. A run of more than two is escaped because it would end the
                // string early. Runs of one or two are left. Each escaped quote becomes two
                // characters, so the scan skips twice the run length.
                while (quote < text.Length && (quote = text.IndexOf('"', quote + 1)) > -1)
                {
                    int quoteCount = 1;
                    for (int i = quote + 1; i < text.Length; i++)
                    {
                        if (text[i] != '"')
                            break;
                        quoteCount++;
                    }
                    if (quote + quoteCount == text.Length)
                    {
                        text = StringUtil.ReplaceRange(text, quote, quoteCount, StringUtil.RepeatText(quoteCount, "\\\""));
                        break;
                    }
                    else if (quoteCount > 2)
                    {
                        text = StringUtil.ReplaceRange(text, quote, quoteCount, StringUtil.RepeatText(quoteCount, "\\\""));
                        quote += quoteCount * 2;
                    }
                    else
                        quote += quoteCount;
                }
            }
            text = text.Replace("DorbevoTempVerbatimBackslash", "\\\\");
            text = text.Replace("DorbevoTempVerbatimStringLiteralLineJoin", "\r\n");
            // The replacement is made only when the text, after any leading carriage returns,
            // starts without indentation. Otherwise the marker form stays on the line.
            if (StringUtil.GetIndentation(text.TrimStart('\r')).Length == 0)
                line = StringUtil.ReplaceRange(line, start, 1 + closeQuote - start, "\"\"\"" + text + "\"\"\"");
        }
        // When any verbatim string was found, a real line break is added after each "\r\n" +
        // concatenation.
        if (found)
            line = line.Replace("\"\\r\\n\" + ", "\"\\r\\n\" + \r\n");
    }
    /// <summary>
    /// Maps each built-in TryParse to the helper class: bool to try_parse_bool, float and double to
    /// try_parse_float, and all integer types to try_parse_int. Whenever the helper name appears on
    /// the line, the helper and its out-object class are marked as required.
    /// </summary>
    public static void ConvertTryParse(ref string line)
    {
        string helper = HelperClassesCSharpToPython.TryParseHelperClassName + ".";
        line = StringUtil.ReplaceWord(line, "bool.TryParse", helper + "try_parse_bool", true, true);
        line = StringUtil.ReplaceWord(line, "float.TryParse", helper + "try_parse_float", true, true);
        line = StringUtil.ReplaceWord(line, "double.TryParse", helper + "try_parse_float", true, true);
        line = StringUtil.ReplaceWord(line, "int.TryParse", helper + "try_parse_int", true, true);
        line = StringUtil.ReplaceWord(line, "uint.TryParse", helper + "try_parse_int", true, true);
        line = StringUtil.ReplaceWord(line, "byte.TryParse", helper + "try_parse_int", true, true);
        line = StringUtil.ReplaceWord(line, "sbyte.TryParse", helper + "try_parse_int", true, true);
        line = StringUtil.ReplaceWord(line, "short.TryParse", helper + "try_parse_int", true, true);
        line = StringUtil.ReplaceWord(line, "ushort.TryParse", helper + "try_parse_int", true, true);
        line = StringUtil.ReplaceWord(line, "long.TryParse", helper + "try_parse_int", true, true);
        line = StringUtil.ReplaceWord(line, "ulong.TryParse", helper + "try_parse_int", true, true);
        if (TextUtil.IndexOfText(line, HelperClassesCSharpToPython.TryParseHelperClassName) > -1)
        {
            HelperClasses.Require(HelperClass.TryParseHelper);
            HelperClasses.Require(HelperClass.OutObject);
        }
    }
    public static void QualifySystemDelegates(ref string line)
    {
        // Runs when type names are being collected, or when System.EventHandler counts as
        // imported. Each delegate or event name is then qualified with System unless the user code
        // defines a type of that name.
        if (App.CollectTypeNames || TypeInference.IsImportedType("EventHandler", "System.EventHandler"))
        {
            if (TextUtil.IndexOfText(line, "EventHandler") > -1 && !Symbols.Current.IsUserType("EventHandler"))
                line = StringUtil.ReplaceWord(line, "EventHandler", "System.EventHandler", true, true);
            if (TextUtil.IndexOfText(line, "EventArgs") > -1 && !Symbols.Current.IsUserType("EventArgs"))
                line = StringUtil.ReplaceWord(line, "EventArgs", "System.EventArgs", true, true);
            if (TextUtil.IndexOfText(line, "Action") > -1 && !Symbols.Current.IsUserType("Action"))
                line = StringUtil.ReplaceWord(line, "Action", "System.Action", true, true);
            if (TextUtil.IndexOfText(line, "Func") > -1 && !Symbols.Current.IsUserType("Func"))
                line = StringUtil.ReplaceWord(line, "Func", "System.Func", true, true);
        }
    }

    /// <summary>
    /// Scans is from the end of the line backwards, so each rewrite leaves the earlier, still
    /// unscanned text in place. x is null becomes x == null. Constant patterns are left alone. o is
    /// Foo f declares a flag and a cast variable before the statement. A plain o is Foo becomes
    /// isinstance(o, Foo), wrapped in !( ) when negated.
    /// </summary>
    public static void ConvertIsOperator(ref string line, StringBuilder output, List<string> lines, int lineIndex, LineConverter.State state)
    {
        int pos = line.Length;
        while (pos > 0 && (pos = StringUtil.LastIndexOfCode(line, "is", pos - 1, true)) > -1)
        {
            if (App.Cancelled)
                return;
            int afterIs = pos + "is".Length;
            bool negated;
            // not is removed while the operand is read. The paths that leave the pattern unchanged
            // put it back.
            if (StringUtil.MatchesAt(line, afterIs, " not", false, false, true))
            {
                negated = true;
                line = line.Remove(afterIs, " not".Length);
            }
            else
                negated = false;
            if (line[afterIs] != ' ')
                line = line.Insert(afterIs, " ");
            string operand = StatementUtil.GetOperandAfter(line, afterIs, OperandOptions.None);
            if (operand.Length == 0)
            {
                if (negated)
                    line = line.Insert(afterIs, " not");
                continue;
            }
            if (Declarations.IsConstantPattern(operand))
            {
                if (negated)
                    line = line.Insert(afterIs, " not");
                continue;
            }
            if (operand == Keywords.Null)
            {
                // Because not was removed, the negated null test restores is not, and the plain
                // one becomes ==.
                if (negated)
                    line = StringUtil.ReplaceRange(line, pos, "is".Length, "is not");
                else
                    line = StringUtil.ReplaceRange(line, pos, "is".Length, "==");
                continue;
            }
            string type = operand;
            if (App.CollectTypeNames)
                TypeNameLog.Add(type.Trim());
            int typePos = TextUtil.IndexOfText(line, type, afterIs);
            string tested = StatementUtil.GetOperandBefore(line, pos, OperandOptions.None);
            bool declaredVariable = false;
            int typeEnd = typePos + type.Length;
            if (typeEnd < line.Length)
            {
                // An identifier right after the type is a pattern variable, as in o is Foo f. It
                // is declared only when lines are available and the line is not a case label.
                // Otherwise a note is added.
                string variable = Identifiers.GetIdentifierAt(line, typeEnd);
                if (variable.Length > 0 && !CSharpKeywords.IsReserved(variable))
                {
                    if (lines != null && lineIndex > -1)
                    {
                        string expression = StatementUtil.GetOperandBefore(line, pos, OperandOptions.None).Trim();
                        if (expression.Length > 0 && !StringUtil.MatchesAt(line, 0, Keywords.Case, true, true, true))
                        {
                            StatementKind kind = StatementUtil.GetStatementKind(line);
                            string flag = Output.NextTempName;
                            string test;
                            // For if (o is Foo f), two statements go before the if: bool t = o is
                            // Foo; and Foo f = t ? (Foo)o : null;. Both are converted first, and
                            // the condition becomes if (t). Negation inverts the flag and the
                            // cast.
                            if (negated)
                                test = "bool " + flag + " = !(" + tested.Trim() + " is " + type + ");";
                            else
                                test = "bool " + flag + " = " + tested.Trim() + " is " + type + ";";
                            string convertedTest = LineConverter.ConvertLine(test, true, null, false);
                            bool inserted = false;
                            StatementUtil.InsertBefore(ref line, kind, output, convertedTest, lines, lineIndex, ref inserted, "", "");
                            // When the first insertion opened a new block, the enclosing block is
                            // marked as having a converted body, and an IfBlock at the line's
                            // indentation is pushed.
                            if (inserted)
                            {
                                state.Blocks.Peek().SetHasBody();
                                state.Blocks.Peek().SetConverted();
                                state.Blocks.Push(new BlockInfo(BlockType.IfBlock, StringUtil.GetIndentation(line)));
                            }
                            // The cast line is inserted as a plain statement, with no block
                            // handling.
                            kind = StatementKind.NoBlock;
                            string cast;
                            if (negated)
                                cast = type + " " + variable + " = " + flag + " ? null : (" + type.Trim() + ")" + expression + ";";
                            else
                                cast = type + " " + variable + " = " + flag + " ? (" + type.Trim() + ")" + expression + " : null;";
                            cast = LineConverter.ConvertLine(cast, true, null, false);
                            StatementUtil.InsertBefore(ref line, kind, output, cast, lines, lineIndex, ref inserted, "", "");
                            // The span from the tested expression through the variable name is
                            // replaced by the flag.
                            int replaceStart = TextUtil.LastIndexOfText(line, tested.Trim(), pos);
                            int replaceEnd = TextUtil.IndexOfText(line, variable, typeEnd) + variable.Length;
                            line = StringUtil.ReplaceRange(line, replaceStart, replaceEnd - replaceStart, flag);
                            string varType, varGeneric, varArray;
                            StatementUtil.SplitType(type, out varType, out varGeneric, out varArray);
                            Symbols.Current.AddLocal(variable, varGeneric, varArray, false, varType, false, state.Blocks.Count, false);
                            declaredVariable = true;
                        }
                    }
                    if (!declaredVariable)
                        Notes.Add(ConversionIssue.IsOperatorPatternVariable);
                }
            }
            if (!declaredVariable)
            {
                int start = TextUtil.LastIndexOfText(line, tested, pos);
                int offset = 0;
                if (negated)
                {
                    // For a negated plain test, ) is added after the type and !( before the
                    // operand. The shifted span is then replaced, giving !(isinstance(o, Foo)).
                    line = line.Insert(typePos + type.Length, ")");
                    line = line.Insert(start, "!(");
                    pos += "!(".Length;
                    offset = "!(".Length;
                }
                line = StringUtil.ReplaceRange(line, start + offset, typeEnd - start, "isinstance(" + tested.Trim() + ", " + type + ")");
            }
        }
    }
    /// <summary>
    /// Builds the Python parameter list. Types are dropped and the remaining modifiers and names
    /// kept, default values are converted, and params becomes *name. Ref and out names are recorded
    /// and registered with their value-field access, and names are renamed through the symbol
    /// table. optionalCount counts parameters with defaults, and __arglist replaces the whole
    /// result.
    /// </summary>
    public static string ConvertParameters(string parameterList, bool renameParameters, List<string> hintTypes, List<string> refParameters, List<string> outParameters, out int optionalCount, bool isLambda, int depth)
    {
        optionalCount = 0;
        string[] parameters = StringUtil.SplitTopLevel(parameterList, ',', false);
        string result = "";
        for (int p = 0; p < parameters.Length; p++)
        {
            parameters[p] = parameters[p].Trim();
            string name, generic, type, array, modifiers;
            bool hasModifiers;
            string defaultValue;
            bool isArgList, isThis;
            ParameterParser.Parse(parameters[p], out name, out generic, out type, out array, out modifiers, out hasModifiers, out defaultValue, out isArgList, out isThis);
            // An untyped lambda parameter is taken whole as its name and typed object.
            bool isUntyped = isLambda && name.Length == 0;
            if (isUntyped)
            {
                name = parameters[p];
                type = "object";
            }
            if (hintTypes != null && Settings.Current.NeedsTypeHintImport(type))
                hintTypes.Add(type);
            if (isArgList)
            {
                // __arglist discards anything built so far and ends the loop, so the whole list
                // becomes that one word.
                result = "__arglist";
                Notes.Add(ConversionIssue.ArgListKeyword);
                break;
            }
            else
            {
                bool isRef, isOut, isParams;
                string converted;
                if (defaultValue.Length > 0)
                {
                    int equalsPos = parameters[p].IndexOf('=');
                    optionalCount = optionalCount + 1;
                    ValueConverter valueConverter = new ValueConverter(type, generic, array);
                    valueConverter.Convert(ref defaultValue, "", false, false);
                    // A default still written as default(...) after conversion becomes None. The
                    // parameter text is then cut at its =.
                    if (TextUtil.StartsWithText(defaultValue, "default("))
                        defaultValue = "None";
                    parameters[p] = parameters[p].Substring(0, equalsPos).TrimEnd();
                }
                isRef = false;
                isOut = false;
                // out counts as a modifier only when the modifiers do not start with an Out
                // attribute, so a parameter marked [Out] is not treated as out.
                if (StringUtil.IndexOfWord(modifiers, Keywords.Out, 0, true) > -1 && !StringUtil.MatchesAt(modifiers, 0, "[Out", false, false, true) && !StringUtil.MatchesAt(modifiers, 0, "[System.Runtime.InteropServices.Out", false, false, true))
                {
                    isOut = true;
                    modifiers = StringUtil.ReplaceWord(modifiers, Keywords.Out, "", false, true);
                    StringUtil.NormalizeSpaces(ref modifiers);
                }
                else if (StringUtil.IndexOfWord(modifiers, Keywords.Ref, 0, true) > -1)
                {
                    isRef = true;
                    modifiers = StringUtil.ReplaceWord(modifiers, Keywords.Ref, "", false, true);
                    StringUtil.NormalizeSpaces(ref modifiers);
                }
                if (TextUtil.StartsWithChar(modifiers, '['))
                {
                    string attributes;
                    ExtractAttributes(ref modifiers, out attributes);
                    Notes.Add(ConversionIssue.ParameterAttributes);
                }
                if (StringUtil.IndexOfWord(modifiers, "params", 0, true) > -1)
                {
                    modifiers = StringUtil.ReplaceWord(modifiers, "params", "", false, true);
                    isParams = true;
                }
                else
                    isParams = false;
                converted = "";
                if (isParams)
                    converted = converted + "*" + name;
                else if (isUntyped)
                    converted += name;
                else
                {
                    converted = converted + (modifiers.Length > 0 ? modifiers + " " : "") + name;
                    if (defaultValue.Length > 0)
                        converted = converted + " = " + defaultValue;
                    if (isRef || isOut)
                    {
                        string valueAccess;
                        if (isRef)
                        {
                            refParameters.Add(name);
                            valueAccess = name + "." + HelperClassesCSharpToPython.RefArgValueFieldName;
                        }
                        else
                        {
                            outParameters.Add(name);
                            valueAccess = name + "." + HelperClassesCSharpToPython.OutArgValueFieldName;
                        }
                        // The value-field access of a ref or out parameter is registered like a
                        // local, at depth 0 for methods or at the lambda's depth.
                        Symbols.Current.AddLocal(valueAccess, generic, array, false, type, false, isLambda ? depth : 0, false);
                    }
                }
                if (renameParameters)
                {
                    // If the symbol table assigns a new name to the parameter, that name replaces
                    // it in the converted text.
                    LocalVariable local = Symbols.Current.AddLocal(name, generic, array, false, type, false, isLambda ? depth : 0, false);
                    if (local != null && local.NewName.Length > 0)
                        converted = StringUtil.ReplaceWord(converted, name, local.NewName, false, true);
                }
                if (p == 0)
                    result = converted;
                else
                    result = result + ", " + converted;
            }
        }
        return result;
    }

    /// <summary>
    /// Turns a[i, j] into a[i][j]. A comma anywhere inside the brackets triggers the check, but
    /// only top-level commas split, so a[f(1, 2)] yields a single index and is left as is.
    /// </summary>
    public static void ConvertMultiDimensionalIndexers(ref string line)
    {
        int open = -1;
        while ((open = StringUtil.IndexOfCode(line, '[', open + 1)) > -1)
        {
            int close = Brackets.FindClosing(line, open);
            int comma = line.IndexOf(',', open);
            if (comma > open && comma < close)
            {
                string[] indexes = StringUtil.SplitTopLevel(Brackets.GetSquareContents(line, open, close), ',', false);
                if (indexes.Length > 1)
                {
                    string converted = "";
                    for (int i = 0; i < indexes.Length; i++)
                    {
                        if (i > 0)
                            converted += "][";
                        converted += indexes[i].Trim();
                    }
                    line = StringUtil.ReplaceRange(line, open + 1, close - open - 1, converted);
                }
            }
        }
    }
    /// <summary>
    /// Removes new from each creation expression. Arrays with an initializer become list literals,
    /// with nested braces turned into brackets. Sized arrays of rank one use
    /// ArrayExpressions.OfSize with the element default, and larger ranks a list of lists. Lists
    /// and dictionaries become [] or {} literals, or list(...) and dict(...) when given arguments.
    /// String creations become str(...).
    /// </summary>
    public static void ConvertNewExpressions(ref string line)
    {
        int pos = -1;
        while ((pos = StringUtil.IndexOfWord(line, "new ", pos + 1, true)) > -1)
        {
            string rest = line.Substring(pos + "new ".Length);
            string typeName = Identifiers.GetIdentifierAt(rest, 0);
            string genericArgs = "";
            if (rest.StartsWith(typeName + "<") || rest.StartsWith(typeName + " <"))
            {
                int angleOpen = StringUtil.IndexOfCode(line, '<', pos);
                int angleClose = Brackets.FindClosingAngle(line, angleOpen);
                if (angleClose > -1)
                {
                    // The generic arguments are saved, with their angle brackets stripped, and
                    // removed from the line before the array or creation handling looks at the
                    // type.
                    genericArgs = Generics.GetArguments(line.Substring(angleOpen, 1 + angleClose - angleOpen));
                    line = line.Substring(0, angleOpen).TrimEnd() + line.Substring(angleClose + 1).TrimStart();
                    rest = line.Substring(pos + "new ".Length);
                }
            }
            if (rest.StartsWith(typeName + "[") || rest.StartsWith(typeName + " ["))
            {
                int squareOpen = line.IndexOf("[", pos);
                int squareEnd = Brackets.FindEndOfSquareGroups(line, squareOpen);
                string dimensions = line.Substring(squareOpen, 1 + squareEnd - squareOpen);
                // The rank counts bracket groups. [3][4] gives 2, while [3, 4] counts as 1 because
                // only ][ joins are counted.
                int rank = 1 + StringUtil.CountOccurrences(dimensions, "][");
                if (StringUtil.NextNonSpaceChar(line, squareEnd + 1) == '{')
                {
                    int braceOpen = StringUtil.IndexOfCode(line, '{', squareEnd + 1);
                    int braceClose = Brackets.FindClosing(line, braceOpen);
                    if (braceClose > -1)
                    {
                        string elements = Brackets.GetContents(line, braceOpen, braceClose);
                        if (elements.Trim().Length > 0)
                        {
                            int inner = -1;
                            // Inner braces not preceded by ] become list brackets. {1, 2}, {3, 4}
                            // becomes [1, 2], [3, 4].
                            while ((inner = StringUtil.IndexOfCode(elements, '{', inner + 1)) > -1)
                            {
                                if (StringUtil.PrevNonSpaceChar(elements, inner - 1) != ']')
                                {
                                    int innerClose = Brackets.FindClosing(elements, inner);
                                    if (innerClose > -1)
                                    {
                                        elements = StringUtil.ReplaceRange(elements, inner, 1, "[");
                                        elements = StringUtil.ReplaceRange(elements, innerClose, 1, "]");
                                    }
                                }
                            }
                            line = StringUtil.ReplaceRange(line, braceOpen, 1 + braceClose - braceOpen, "[" + elements.Trim() + "]");
                        }
                        else
                            line = StringUtil.ReplaceRange(line, braceOpen, 1 + braceClose - braceOpen, "[]");
                    }
                    // Everything from new up to the converted literal, such as "new int[] ", is
                    // removed.
                    line = line.Remove(pos, braceOpen - pos);
                    // A literal that ends up wrapped as list([...]) is unwrapped to the bare list.
                    if (StringUtil.MatchesBefore(line, pos - 1, "list(", true, false, true))
                    {
                        int parenOpen = line.LastIndexOf('(', pos);
                        int parenClose = Brackets.FindClosing(line, parenOpen);
                        if (parenClose > -1)
                        {
                            int listPos = TextUtil.LastIndexOfText(line, "list", pos);
                            line = line.Remove(parenClose, 1);
                            line = line.Remove(listPos, "list(".Length);
                        }
                    }
                    StringUtil.NormalizeSpaces(ref line);
                    line = StringUtil.ReplaceText(line, "=[", "= [", true, false, true);
                    line = StringUtil.ReplaceText(line, "( [", "([", true, false, true);
                }
                else
                {
                    string size = Brackets.GetContents(line, squareOpen).Trim();
                    string replacement;
                    if (size.Length > 0)
                    {
                        // Multi-rank arrays take only the first bracket's size. new int[3][4]
                        // becomes [[] for _ in range(3)].
                        if (rank == 1)
                            replacement = ArrayExpressions.OfSize(size, Declarators.DefaultValue(typeName, "", false));
                        else
                            replacement = "[[] for _ in range(" + size + ")]";
                    }
                    else
                        replacement = "[]";
                    line = StringUtil.ReplaceRange(line, pos, 1 + squareEnd - pos, replacement);
                }
            }
            else
            {
                int typeStart = pos + "new".Length;
                string creation = StatementUtil.GetOperandAfter(line, typeStart, OperandOptions.None);
                string initializer;
                bool converted;
                // A creation with an initializer but no parentheses gets () inserted before the
                // brace, so the shared argument handling below applies.
                if (TextUtil.EndsWithChar(creation, '}'))
                {
                    int initOpen = Brackets.FindOpening(creation, creation.Length - 1);
                    initializer = creation.Substring(initOpen, creation.Length - initOpen);
                    creation = creation.Substring(0, initOpen).TrimEnd();
                    if (!TextUtil.EndsWithChar(creation, ')'))
                    {
                        creation += "()";
                        int braceOpen = line.IndexOf('{', typeStart);
                        line = line.Insert(braceOpen, "()");
                        if (line[braceOpen - 1] == ' ')
                            line = line.Remove(braceOpen - 1, 1);
                    }
                }
                else
                    initializer = "";
                converted = false;
                string constructedType;
                if (TextUtil.EndsWithChar(creation, ')'))
                {
                    int argsOpen = Brackets.FindOpening(creation, creation.Length - 1);
                    if (argsOpen > -1)
                    {
                        constructedType = creation.Substring(0, argsOpen).TrimEnd();
                        if (Brackets.FindClosing(creation, argsOpen) > -1)
                        {
                            int creationPos = TextUtil.IndexOfText(line, creation, typeStart);
                            int creationEnd = creationPos + creation.Length;
                            if (constructedType == "String" || constructedType == "string" || constructedType == "System.String")
                                line = StringUtil.ReplaceRange(line, creationPos, constructedType.Length, "str");
                            else if (constructedType == "ArrayList" || constructedType == "System.Collections.ArrayList" || constructedType == "List" || constructedType == "System.Collections.Generic.List")
                            {
                                // Only an argument-less List or ArrayList becomes a literal. With
                                // arguments, the type is renamed to list and later loses its new,
                                // as in list(items).
                                if (creation == constructedType + "()")
                                {
                                    converted = true;
                                    if (initializer.Length > 0)
                                    {
                                        int initStart = line.IndexOf('{', pos);
                                        int initEnd = initStart + initializer.Length - 1;
                                        // initEnd is passed by reference because converting the
                                        // initializer changes its length.
                                        Initializers.ConvertCollectionInitializer(ref line, genericArgs, CollectionKind.ListType, initStart, ref initEnd);
                                        string list = "[" + line.Substring(initStart + 1, initEnd - initStart - 1).Trim() + "]";
                                        line = StringUtil.ReplaceRange(line, pos, 1 + initEnd - pos, list);
                                    }
                                    else
                                        line = StringUtil.ReplaceRange(line, pos, creationEnd - pos, "[]");
                                }
                                else
                                    line = StringUtil.ReplaceRange(line, creationPos, constructedType.Length, "list");
                            }
                            else if (constructedType == "Dictionary" || constructedType == "System.Collections.Generic.Dictionary" || constructedType == "IDictionary" || constructedType == "System.Collections.Generic.IDictionary" || constructedType == "Hashtable" || constructedType == "System.Collections.Hashtable" || constructedType == "SortedDictionary" || constructedType == "System.Collections.Generic.SortedDictionary" || constructedType == "ConcurrentDictionary" || constructedType == "System.Collections.Concurrent.ConcurrentDictionary")
                            {
                                if (creation == constructedType + "()")
                                {
                                    converted = true;
                                    if (initializer.Length > 0)
                                    {
                                        int initStart = line.IndexOf('{', pos);
                                        int initEnd = initStart + initializer.Length - 1;
                                        Initializers.ConvertCollectionInitializer(ref line, genericArgs, CollectionKind.DictionaryType, initStart, ref initEnd);
                                        string entriesText = line.Substring(initStart + 1, initEnd - initStart - 1).Trim();
                                        string[] entries = StringUtil.SplitTopLevel(entriesText, ',', false);
                                        // For example, { {"a", 1}, {"b", 2} } becomes { "a": 1,
                                        // "b": 2 }.
                                        string dictionary = "{ ";
                                        for (int i = 0; i < entries.Length; i++)
                                        {
                                            if (i > 0)
                                                dictionary += ", ";
                                            string entry = entries[i].Trim();
                                            // Each entry "{k, v}" or "[k] = v" becomes "k: v". Entries
                                            // in any other form are left out of the result.
                                            if (TextUtil.StartsWithChar(entry, '{') && TextUtil.EndsWithChar(entry, '}'))
                                            {
                                                entry = entry.Substring(1, entry.Length - 2);
                                                string[] pair = StringUtil.SplitTopLevel(entry, ',', false);
                                                if (pair.Length == 2)
                                                    dictionary = dictionary + pair[0].Trim() + ": " + pair[1].Trim();
                                            }
                                            else if (TextUtil.StartsWithChar(entry, '['))
                                            {
                                                int keyClose = Brackets.FindClosing(entry, 0);
                                                if (keyClose > -1)
                                                {
                                                    string afterKey = entry.Substring(keyClose + 1).Trim();
                                                    if (TextUtil.StartsWithChar(afterKey, '='))
                                                        dictionary = dictionary + entry.Substring(1, keyClose - 1).Trim() + ": " + afterKey.Substring(1).Trim();
                                                }
                                            }
                                        }
                                        dictionary += " }";
                                        line = StringUtil.ReplaceRange(line, pos, 1 + initEnd - pos, dictionary);
                                    }
                                    else
                                        line = StringUtil.ReplaceRange(line, pos, creationEnd - pos, "{}");
                                }
                                else
                                    line = StringUtil.ReplaceRange(line, creationPos, constructedType.Length, "dict");
                            }
                        }
                    }
                    else
                        constructedType = creation;
                }
                else
                    constructedType = creation;
                // Everything not turned into a literal keeps its call form. Remaining generic
                // arguments and the new keyword are removed, so new String('a', 3) becomes
                // str('a', 3) and new Foo(1) becomes Foo(1).
                if (!converted)
                {
                    if (TextUtil.EndsWithChar(constructedType, '>'))
                    {
                        int angleOpen = line.IndexOf('<', typeStart);
                        if (angleOpen > -1)
                        {
                            int angleClose = Brackets.FindClosingAngle(line, angleOpen);
                            if (angleClose > -1)
                                line = line.Remove(angleOpen, 1 + angleClose - angleOpen);
                        }
                    }
                    line = line.Remove(pos, "new ".Length);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites each a ?? b as a is not null ? a : b. When the left side ends in a call and a line
    /// can be inserted, its value is first stored in a temporary, so the call runs once.
    /// insertedLine reports whether a line was inserted.
    /// </summary>
    public static void ConvertCoalesceOperator(ref string line, StringBuilder output, List<string> lines, int lineIndex, LineConverter.State state, out bool insertedLine)
    {
        insertedLine = false;
        int pos = -2;
        // The search starts at 0 (pos starts at -2) and then moves two past each operator.
        while ((pos = StringUtil.IndexOfCode(line, "??", pos + 2, true, true)) > -1)
        {
            if (App.Cancelled)
                return;
            string left = StatementUtil.GetOperandBefore(line, pos, OperandOptions.None).Trim();
            string right = StatementUtil.GetOperandAfter(line, pos + 1, OperandOptions.None).Trim();
            if (right.Length > 0)
            {
                // A space is added on each side, the right side first so that pos stays valid.
                // This lets the final replacement match left ?? right exactly.
                if (line[pos + 2] != ' ')
                    line = line.Insert(pos + 2, " ");
                if (line[pos - 1] != ' ')
                    line = line.Insert(pos, " ");
                string tested;
                if (StatementUtil.NeedsParentheses(left))
                    tested = "(" + left + ")";
                else
                    tested = left;
                string tempName = "";
                if (TextUtil.EndsWithChar(left, ')') && output != null)
                {
                    StatementKind kind = StatementUtil.GetStatementKind(line);
                    if (kind == StatementKind.NoBlock || kind == StatementKind.IfBlock || kind == StatementKind.ElseIfBlock || kind == StatementKind.ForBlock || kind == StatementKind.WhileBlock || kind == StatementKind.SwitchBlock)
                    {
                        // A temporary is created only when the left side's type can be inferred,
                        // and for example x = f() ?? d; gains T t = f(); before it and uses t
                        // twice.
                        string tempType = Symbols.Current.InferType(left);
                        if (tempType.Length > 0)
                        {
                            tempName = Output.NextTempName;
                            string assignment = tempName + " = " + left + ";";
                            string declaration = tempType + " " + tempName + " = " + left + ";";
                            declaration = LineConverter.ConvertLine(declaration, true, state, false);
                            StatementUtil.InsertBefore(ref line, kind, output, declaration, lines, lineIndex, ref insertedLine, assignment, "");
                        }
                    }
                }
                int leftPos = TextUtil.LastIndexOfText(line, left, pos);
                // After a colon, for instance in the else branch of an enclosing conditional, the
                // result is wrapped in parentheses.
                bool afterColon = leftPos > 0 && StringUtil.PrevNonSpaceChar(line, leftPos - 1) == ':';
                string replacement;
                if (tempName.Length > 0)
                {
                    if (StatementUtil.NeedsParentheses(tempName))
                        replacement = "(" + tempName + ") is not null ? " + tempName + " : " + right;
                    else
                        replacement = tempName + " is not null ? " + tempName + " : " + right;
                }
                else if (StatementUtil.NeedsParentheses(tested))
                    replacement = "(" + tested + ") is not null ? " + left + " : " + right;
                else
                    replacement = tested + " is not null ? " + left + " : " + right;
                if (afterColon)
                    replacement = "(" + replacement + ")";
                line = StringUtil.ReplaceText(line, left + " ?? " + right, replacement, false, false, true);
            }
            else
            {
                // No right operand, as with ??=, adds a note and stops converting the rest of the
                // line.
                Notes.Add(ConversionIssue.CoalesceOperator);
                return;
            }
        }
    }
}
