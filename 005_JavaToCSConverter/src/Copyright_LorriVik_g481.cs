using Copyright_LorriVik;

internal static class Copyright_LorriVik_g481
{
    /// <summary>
    /// Resets all shared state: it discards queued class texts and, through _g486, the per-type
    /// name counters.
    /// </summary>
    public static void Copyright_LorriVik_g76()
    {
        pendingClasses.Clear();
        Copyright_LorriVik_g486();
    }

    /// <summary>
    /// Fixed suffix that AddSuffix appends to every generated class name.
    /// </summary>
    public static string _g484
    {
        get
        {
            return "AnonymousInnerClass";
        }
    }

    /// <summary>
    /// Example: "Task" becomes "TaskAnonymousInnerClass".
    /// </summary>
    private static string AddSuffix(string baseName)
    {
        return baseName + _g484;
    }

    /// <summary>
    /// Clears only the name counters, so numbering restarts from the unsuffixed form for each base
    /// type.
    /// </summary>
    public static void Copyright_LorriVik_g486()
    {
        classNameCounts.Clear();
    }

    public static bool _g487(string line, System.Collections.Generic.List<string> lines, int index, out string typeName, out string typeArguments, out int newPosition, out int braceLineIndex, out int closeLineIndex)
    {
        typeName = "";
        typeArguments = "";
        newPosition = -1;
        braceLineIndex = -1;
        closeLineIndex = -1;
        // Only lines passing the ')' check go on. A line is rejected if App._g28 or App._g33 is
        // set and it passes the "using " check, or if App._g25 is set and it passes the "Using "
        // check.
        if (_g630._g633(line, ')'))
        {
            if (!App._g28 && !App._g33 || !_g2749._g2773(line, 0, "using ", true, true, true))
            {
                if (!App._g25 || !_g2749._g2773(line, 0, "Using ", true, true, true))
                {
                    int nextLine = _g2919._g2972(lines, index + 1);
                    // The body must begin on the following line: the line found after index must
                    // pass the '{' check at position 0.
                    if (nextLine > -1 && _g2749._g2773(lines[nextLine], 0, '{', true))
                    {
                        braceLineIndex = nextLine;
                        // argsStart is the position _g167._g180 gives for the last character; -1
                        // ends the test with false.
                        int argsStart = _g167._g180(line, line.Length - 1);
                        if (argsStart > -1)
                        {
                            string creation;
                            string head = line.Substring(0, argsStart).TrimEnd(System.Array.Empty<char>());
                            string createdType;
                            // When the text before the arguments passes the '>' check, it is split
                            // at genericStart. The trimmed text before it goes to creation and the
                            // rest goes to typeArguments; a genericStart of -1 returns false.
                            if (_g630._g633(head, '>'))
                            {
                                int genericStart = _g167._g180(head, head.Length - 1);
                                if (genericStart == -1)
                                {
                                    return false;
                                }
                                creation = head.Substring(0, genericStart).TrimEnd(System.Array.Empty<char>());
                                typeArguments = head.Substring(genericStart);
                            }
                            else
                            {
                                creation = head;
                            }
                            // An empty extracted type name means there is no creation, and the
                            // method falls through to false.
                            createdType = _g2169.Copyright_LorriVik_g2176(creation, -1);
                            if (createdType.Length > 0)
                            {
                                bool isCreation;
                                // The "New " form is tried only when App._g25 is set. Otherwise,
                                // or if it does not match, the lower-case "new " form is tried;
                                // newPosition is searched relative to argsStart.
                                if (App._g25 && _g630.Copyright_LorriVik_g636(creation.TrimEnd(System.Array.Empty<char>()), "New " + createdType))
                                {
                                    isCreation = true;
                                    newPosition = _g2749._g2800(line, "New ", argsStart, true);
                                }
                                else if (_g630.Copyright_LorriVik_g636(creation.TrimEnd(System.Array.Empty<char>()), "new " + createdType))
                                {
                                    isCreation = true;
                                    newPosition = _g2749._g2800(line, "new ", argsStart, true);
                                }
                                else
                                {
                                    isCreation = false;
                                }
                                if (isCreation)
                                {
                                    typeName = createdType;
                                    closeLineIndex = _g320.Copyright_LorriVik_g326(lines, nextLine);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    public static bool _g488(System.Collections.Generic.List<string> lines, ref int index)
    {
        if (pendingClasses.Count > 0)
        {
            foreach (System.Collections.Generic.List<string> classLines in pendingClasses)
            {
                index = index + 1;
                lines.Insert(index, "");
                for (int i = 0; i < classLines.Count; i++)
                {
                    index = index + 1;
                    if (classLines[i].Trim().Length == 0)
                    {
                        lines.Insert(index, "");
                    }
                    else
                    {
                        lines.Insert(index, _g2749._g2768 + classLines[i]);
                    }
                }
            }
            pendingClasses.Clear();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Converts the anonymous class body that starts after index into a queued named class and
    /// rewrites line, from position on, into a constructor call of that class. Returns false when
    /// the closing line, the expression end after it or the body cannot be found. The test isInner
    /// &amp;&amp; !isStatic &amp;&amp; !isSpecialCall recurs below. Only when it holds is the outer
    /// instance stored as a field and passed first in the call.
    /// </summary>
    public static bool _g489(ref string line, bool isInner, bool isStatic, System.Collections.Generic.Dictionary<string, string> firstMap, System.Collections.Generic.Dictionary<string, string> secondMap, string baseType, string typeArguments, System.Collections.Generic.List<string> lines, int index, int position)
    {
        // isSpecialCall is set when line passes the position-0 check for _g2413._g2453 followed by
        // "("; such lines get no outer-instance handling.
        bool isSpecialCall = _g2749._g2773(line, 0, _g2413._g2453 + "(", true, true, true);
        bool passOuter = false;
        int outerDepth = 0;
        int parenIndex = line.IndexOf('(', position);
        string arguments;
        if (parenIndex > -1)
        {
            // arguments holds what _g167._g173 returns for the first '(' at or after position;
            // with no '(' it stays empty.
            arguments = _g167._g173(line, parenIndex);
        }
        else
        {
            arguments = "";
        }
        int closingLine;
        string suffix;
        string className;
        System.Collections.Generic.List<string> capturedArgs;
        System.Collections.Generic.List<string> paramDeclarations;
        System.Collections.Generic.List<string> baseArgs;
        string trailing;
        System.Collections.Generic.Stack<_g165> openBrackets;
        System.Collections.Generic.List<string> classLines;
        bool isInterface;
        string fullName;
        System.Collections.Generic.List<string> bodyLines;
        int firstBodyLine;
        System.Collections.Generic.List<string> fieldInitializers;
        bool hasCapturedLocals;
        System.Collections.Generic.List<_g3840> capturedLocals;
        System.Collections.Generic.List<string> initializerBlock;
        bool initializerFound;
        string callArgs;
        string ctorParams;
        // A copy of the line is run through _g2398 and _g2397 to see what they add to the
        // arguments. passOuter is set if the converted arguments contain _g2452 and the original
        // ones do not. If only the converted ones contain _g2269, outerDepth starts at 1 and grows
        // for each following "." + _g2269 segment; each pass moves outerPos by the token length
        // plus one for the dot.
        if (isInner && !isStatic && !isSpecialCall)
        {
            string converted = line;
            _g3893._g3778._g2398(ref converted, false);
            _g3893._g3778._g2397(ref converted, false);
            if (line != converted)
            {
                int keywordPos = _g2749.Copyright_LorriVik_g2796(converted, _g2413._g2450, 0, true);
                int convertedParen = converted.IndexOf('(', keywordPos);
                string convertedArgs = _g167._g173(converted, convertedParen);
                if (_g2749.Copyright_LorriVik_g2796(arguments, _g2413._g2452, 0, true) == -1 && _g2749.Copyright_LorriVik_g2796(convertedArgs, _g2413._g2452, 0, true) > -1)
                {
                    passOuter = true;
                }
                if (_g2749.Copyright_LorriVik_g2796(arguments, _g2260._g2269, 0, true) == -1)
                {
                    int outerPos = _g2749.Copyright_LorriVik_g2796(convertedArgs, _g2260._g2269, 0, true);
                    if (outerPos > -1)
                    {
                        outerDepth = 1;
                        passOuter = true;
                        while (_g630._g634(convertedArgs.Substring(outerPos + _g2260._g2269.Length), "." + _g2260._g2269))
                        {
                            outerDepth++;
                            outerPos += _g2260._g2269.Length + 1;
                        }
                    }
                }
            }
        }
        // No counter, registry or queue has been touched yet when this returns false.
        closingLine = _g320.Copyright_LorriVik_g326(lines, index + 1);
        if (closingLine == -1)
        {
            return false;
        }
        // Each base type has its own counter. The first class for a type gets no suffix, the
        // second gets "2" and the third "3". So, when _g2919._g2968 leaves "Task" unchanged, two
        // classes on Task become TaskAnonymousInnerClass and TaskAnonymousInnerClass2.
        if (classNameCounts.ContainsKey(baseType))
        {
            System.Collections.Generic.Dictionary<string, int> counts = classNameCounts;
            string key = baseType;
            int count = counts[key];
            counts[key] = count + 1;
            count = classNameCounts[baseType];
            suffix = count.ToString();
        }
        else
        {
            classNameCounts.Add(baseType, 1);
            suffix = "";
        }
        className = AddSuffix(_g2919._g2968(baseType)) + suffix;
        if (App._g3)
        {
            Copyright_LorriVik_g116._g119(className);
        }
        capturedArgs = new System.Collections.Generic.List<string>();
        paramDeclarations = new System.Collections.Generic.List<string>();
        baseArgs = new System.Collections.Generic.List<string>();
        // Each comma-separated argument is sorted. _g2452 is passed to the base as _g2269, and an
        // argument passing _g2945 goes to the base unchanged. An argument whose name, after the
        // ']' and ')' trims below, passes _g2169._g2174 is captured. A captured argument is passed
        // in full at the call site, while the base receives only the part after its last dot. That
        // part also names the constructor parameter, typed from _g3154._g2862 or as "UnknownType"
        // when that fails.
        if (parenIndex > -1 && arguments.Length > 0)
        {
            foreach (string argument in _g2749._g2794(arguments, ',', false))
            {
                string arg = argument.Trim();
                if (arg == _g2413._g2452)
                {
                    baseArgs.Add(_g2260._g2269);
                }
                else if (_g2919._g2945(arg))
                {
                    baseArgs.Add(arg);
                }
                else
                {
                    string name = _g2919._g2993(arg);
                    if (_g630._g633(name, ']'))
                    {
                        int bracketStart = _g167._g185(name, name.Length - 1);
                        name = name.Substring(0, bracketStart).TrimEnd(System.Array.Empty<char>());
                    }
                    if (_g630._g633(name, ')'))
                    {
                        int parenStart = _g167._g180(name, name.Length - 1);
                        name = name.Substring(0, parenStart).TrimEnd(System.Array.Empty<char>());
                    }
                    if (_g2169._g2174(name))
                    {
                        capturedArgs.Add(arg);
                        int dotPos = _g2749._g2799(name, '.', name.Length - 1);
                        if (dotPos > -1)
                        {
                            name = name.Substring(dotPos + 1);
                        }
                        baseArgs.Add(name);
                        string typePrefix;
                        string typeGenerics;
                        string typeSuffix;
                        if (_g3154._g2862(arg, out typePrefix, out typeGenerics, out typeSuffix, false, false))
                        {
                            paramDeclarations.Add(typePrefix + typeGenerics + typeSuffix + " " + name);
                        }
                        else
                        {
                            paramDeclarations.Add("UnknownType " + name);
                        }
                    }
                    else
                    {
                        baseArgs.Add(arg);
                    }
                }
            }
        }
        // trailing collects the text that must follow the closing parenthesis of the new call.
        trailing = "";
        // openBrackets holds the brackets left open at the end of the creation line. If there are
        // any, the expression goes on in the first line after the body. FindExpressionEnd finds
        // where those brackets close, and a directly following ';' is taken too. That prefix
        // becomes trailing, and the rest of the line keeps its indentation.
        openBrackets = _g167._g189(line, line.Length);
        if (openBrackets.Count > 0)
        {
            int nextLine = _g2919._g2972(lines, closingLine + 1);
            if (nextLine > -1)
            {
                string text = lines[nextLine].TrimEnd(System.Array.Empty<char>());
                int end = FindExpressionEnd(text, openBrackets);
                if (end == -1)
                {
                    return false;
                }
                if (end + 1 < text.Length && text[end + 1] == ';')
                {
                    end++;
                }
                trailing = text.Substring(0, end + 1).TrimStart(System.Array.Empty<char>());
                text = _g2749._g2767(text) + text.Substring(end + 1);
                // Consumed lines are overwritten with the "ignore" marker instead of removed, so
                // every index into lines stays unchanged.
                if (text.Trim().Length == 0)
                {
                    lines[nextLine] = "ignore";
                }
                else
                {
                    lines[nextLine] = text;
                }
                // If the taken text fails the ';' check and the creation line does not start an if
                // or while condition, later lines not already "ignore" are appended trimmed until
                // the text passes that check. Each appended line is marked "ignore".
                if (trailing.Length > 0 && !_g630._g633(trailing, ';') && !StartsCondition(line))
                {
                    for (int j = nextLine; j < lines.Count; j++)
                    {
                        if (!(lines[j] == "ignore"))
                        {
                            trailing = trailing + lines[j].Trim();
                            lines[j] = "ignore";
                            if (_g630._g633(trailing, ';'))
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // With no open brackets, trailing is the rest of the closing line after its leading
            // '}' and spaces; "});" gives ");". The next line is also absorbed when it is exactly
            // "};" or ");" or passes the '.' check.
            trailing = lines[closingLine].TrimStart(System.Array.Empty<char>()).TrimStart(new char[] {'}', ' '}).TrimEnd(System.Array.Empty<char>());
            int followingLine = _g2919._g2972(lines, closingLine + 1);
            if (followingLine > -1)
            {
                string followingText = lines[followingLine].Trim();
                if (followingText == "};" || followingText == ");" || _g630._g632(followingText, '.'))
                {
                    trailing = trailing + followingText;
                    lines[followingLine] = "ignore";
                }
            }
        }
        classLines = new System.Collections.Generic.List<string>();
        // The base counts as an interface when _g2293._g2338 says so or when its looked-up info
        // has kind InterfaceType. For a known base that is not an interface, its info is first
        // passed to _g2412 and _g2351.
        isInterface = _g2293._g2338(baseType);
        if (!isInterface)
        {
            Copyright_LorriVik_g3836 baseInfo = _g3893._g3778._g2844(baseType);
            if (baseInfo != null)
            {
                if (baseInfo._g599 == _g205.InterfaceType)
                {
                    isInterface = true;
                }
                else
                {
                    _g3893._g3778._g2412(baseInfo.Copyright_LorriVik_g601, baseInfo._g600, null, baseInfo._g305, baseInfo.Copyright_LorriVik_g231, _g3777._g3778._g2709, _g3777._g3778._g2712);
                    _g2293.Copyright_LorriVik_g2351(baseInfo, "");
                }
            }
        }
        // The header uses implements for interfaces and extends otherwise, and appends the generic
        // arguments from the creation.
        if (isInterface)
        {
            classLines.Add("private static class " + className + " implements " + baseType + typeArguments);
        }
        else
        {
            classLines.Add("private static class " + className + " extends " + baseType + typeArguments);
        }
        classLines.Add("{");
        // The new class is registered under its plain name and a full name, qualified by _g2715
        // when that is non-empty.
        if (_g3777._g3778._g2715.Length > 0)
        {
            fullName = _g3777._g3778._g2715 + "." + className;
        }
        else
        {
            fullName = className;
        }
        _g3893._g3778._g498(className, new Copyright_LorriVik_g3836(className, fullName, _g205.ClassType, null, false, false));
        bodyLines = new System.Collections.Generic.List<string>();
        // bodyLines receives the lines that _g320._g334 collects for the body starting at index.
        _g320._g334(lines, index, bodyLines);
        if (bodyLines == null)
        {
            return false;
        }
        firstBodyLine = -1;
        fieldInitializers = null;
        hasCapturedLocals = false;
        capturedLocals = new System.Collections.Generic.List<_g3840>();
        initializerBlock = null;
        initializerFound = false;
        if (bodyLines.Count > 0)
        {
            firstBodyLine = _g2919._g2972(bodyLines, 0);
            if (firstBodyLine > -1)
            {
                if (isInner)
                {
                    // For inner classes, _g2402 fills capturedLocals from the body and reports
                    // whether it found any.
                    hasCapturedLocals = _g3893._g3778._g2402(bodyLines, firstBodyLine, capturedLocals);
                }
                // The body is walked with depth starting at 1, so depth 1 means a member directly
                // inside the new class. '{' lines raise the depth and lines passing _g321 lower
                // it. Blank lines and lines passing the _g124._g127 check are skipped, and a
                // trailing comment is split off before the checks.
                if (!isStatic && !isSpecialCall)
                {
                    int depth = 1;
                    for (int j = firstBodyLine; j < bodyLines.Count; j++)
                    {
                        string code = bodyLines[j].Trim();
                        if (code.Length != 0 && !_g630._g634(code, _g124._g127))
                        {
                            string comment;
                            _g124.Copyright_LorriVik_g131(ref code, out comment);
                            string original;
                            // Only the first initializer block found by _g2293._g2319 is taken.
                            // Its lines minus the first and last are kept for the constructor, and
                            // every bodyLines entry equal to "ignore" is then removed; k is
                            // stepped back to recheck the shifted entry.
                            if (!initializerFound && _g2293._g2319(bodyLines, j, false))
                            {
                                initializerBlock = new System.Collections.Generic.List<string>();
                                _g2260.Copyright_LorriVik_g2281(bodyLines, j, initializerBlock);
                                initializerBlock.RemoveAt(0);
                                initializerBlock.RemoveAt(initializerBlock.Count - 1);
                                for (int k = 0; k < bodyLines.Count; k++)
                                {
                                    if (bodyLines[k] == "ignore")
                                    {
                                        bodyLines.RemoveAt(k);
                                        k -= 1;
                                    }
                                }
                                initializerFound = true;
                            }
                            else if (code == "{")
                            {
                                depth++;
                            }
                            else if (_g320.Copyright_LorriVik_g321(code))
                            {
                                depth--;
                            }
                            else
                            {
                                // Other lines go through the same two conversions with the flag
                                // set, and a changed line is written back with its original
                                // indentation.
                                original = code;
                                _g3893._g3778._g2398(ref code, true);
                                _g3893._g3778._g2397(ref code, true);
                                if (code != original)
                                {
                                    bodyLines[j] = _g2749._g2767(bodyLines[j]) + code;
                                }
                                if (depth == 1)
                                {
                                    string access;
                                    bool isStaticMember;
                                    bool isFinalMember;
                                    bool isAbstractMember;
                                    _g2260._g2279(ref code, false, false, out access, out isStaticMember, out isFinalMember, out isAbstractMember);
                                    bool spansLines = _g320._g325(code, bodyLines, j);
                                    Copyright_LorriVik_g2291 lineKind = _g2293._g2310(code, spansLines, "");
                                    _g3777._g3778._g577(className, null, null, _g205.ClassType);
                                    // Method headers with a non-empty _g2333 result are registered
                                    // on the new class through _g3899.
                                    if (lineKind == Copyright_LorriVik_g2291.MethodHeader)
                                    {
                                        if (_g2293._g2333(code).Length > 0)
                                        {
                                            bool startsWithKeyword = _g2749._g2773(code, 0, _g335.Copyright_LorriVik_g371, true, true, true);
                                            _g3893._g3778._g3899(code, className, startsWithKeyword, isStaticMember, false);
                                        }
                                    }
                                    else if (lineKind == Copyright_LorriVik_g2291.FieldDeclaration)
                                    {
                                        string fieldName = _g2293._g2303(code);
                                        if (fieldName.Length > 0)
                                        {
                                            // A field initializer moves into the constructor. For
                                            // "int count = 0;" with field name count,
                                            // fieldInitializers gets "count = 0;" and the line
                                            // becomes "int count;".
                                            int equalsPos = code.IndexOf('=');
                                            if (equalsPos > -1)
                                            {
                                                if (fieldInitializers == null)
                                                {
                                                    fieldInitializers = new System.Collections.Generic.List<string>();
                                                }
                                                fieldInitializers.Add(fieldName + " " + code.Substring(equalsPos));
                                                code = code.Substring(0, equalsPos).TrimEnd(System.Array.Empty<char>()) + ";";
                                                string newLine = _g2749._g2767(bodyLines[j]) + code;
                                                bodyLines[j] = newLine;
                                            }
                                            // hasArrow is set only when the declaration spans
                                            // lines and contains "->".
                                            bool hasArrow = spansLines && _g630.Copyright_LorriVik_g636(code, "->");
                                            Copyright_LorriVik_g3581._g3582(ref code, className, true, false, hasArrow, out bool changed, out string extra);
                                        }
                                    }
                                    _g3777._g3778.Copyright_LorriVik_g2701();
                                }
                            }
                        }
                    }
                }
            }
        }
        // Everything from position on is replaced by _g2450, the class name and an argument list.
        // callArgs puts _g2452 first for a non-static inner class, then each captured argument in
        // full. It then adds each captured local whose name is not exactly one of those argument
        // texts. For example, captured argument "list" and local "n" in a non-static inner class
        // give _g2452 followed by ", list, n".
        line = line.Substring(0, position) + _g2413._g2450 + " " + className + "(";
        callArgs = "";
        if (isInner && !isStatic && !isSpecialCall)
        {
            callArgs = _g2413._g2452;
        }
        foreach (string arg in capturedArgs)
        {
            if (callArgs.Length > 0)
            {
                callArgs = callArgs + ", ";
            }
            callArgs = callArgs + arg;
        }
        if (hasCapturedLocals)
        {
            foreach (_g3840 local in capturedLocals)
            {
                if (!capturedArgs.Contains(local._g552))
                {
                    if (callArgs.Length > 0)
                    {
                        callArgs = callArgs + ", ";
                    }
                    callArgs = callArgs + local._g552;
                }
            }
        }
        // trailing brings back whatever followed the anonymous body on the consumed lines.
        line = line + callArgs + ")" + trailing;
        ctorParams = "";
        // A non-static inner class gets a field named _g2269 of the outer type with its generic
        // part, declared without final when App._g14 is set. That field is the first constructor
        // parameter, and "MissingClass" stands in when no outer class name is returned.
        if (isInner && !isStatic && !isSpecialCall)
        {
            string outerClass = _g3777._g3778.Copyright_LorriVik_g2706();
            if (outerClass.Length == 0)
            {
                outerClass = "MissingClass";
            }
            string outerGenerics = _g3777._g3778._g570;
            if (App._g14)
            {
                classLines.Add(_g3413._g3422 + "private " + outerClass + outerGenerics + " " + _g2260._g2269 + ";");
            }
            else
            {
                classLines.Add(_g3413._g3422 + "private final " + outerClass + outerGenerics + " " + _g2260._g2269 + ";");
            }
            classLines.Add("");
            ctorParams = outerClass + outerGenerics + " " + _g2260._g2269;
            _g3777._g3778._g577(className, null, null, _g205.ClassType);
            _g3893._g3778._g3898(_g2260._g2269, true, className, outerClass, false, false, true, outerGenerics, "", false, outerClass);
            _g3777._g3778.Copyright_LorriVik_g2701();
        }
        // Constructor parameters follow the order of callArgs: the outer instance, the captured
        // arguments, then the captured locals not already among the arguments. Every captured
        // local also becomes a private field of its declared type.
        foreach (string param in paramDeclarations)
        {
            if (ctorParams.Length > 0)
            {
                ctorParams = ctorParams + ", ";
            }
            ctorParams = ctorParams + param;
        }
        if (hasCapturedLocals)
        {
            foreach (_g3840 local in capturedLocals)
            {
                _g3777._g3778._g577(className, null, null, _g205.ClassType);
                string declaration = local.Copyright_LorriVik_g3821._g153 + local.Copyright_LorriVik_g3821.Copyright_LorriVik_g3146 + local.Copyright_LorriVik_g3821._g154 + " " + local._g552;
                _g3893._g3778._g3898(local._g552, true, className, local.Copyright_LorriVik_g3821._g153, false, false, false, local.Copyright_LorriVik_g3821.Copyright_LorriVik_g3146, local.Copyright_LorriVik_g3821._g154, false, local.Copyright_LorriVik_g3821.Copyright_LorriVik_g3151);
                _g3777._g3778.Copyright_LorriVik_g2701();
                classLines.Add(_g3413._g3422 + "private " + declaration + ";");
                if (!capturedArgs.Contains(local._g552))
                {
                    if (ctorParams.Length > 0)
                    {
                        ctorParams = ctorParams + ", ";
                    }
                    ctorParams = ctorParams + declaration;
                }
            }
            classLines.Add("");
        }
        // A constructor is written only when something must be passed or set up: arguments or
        // passOuter, the outer instance, captured locals, moved field initializers or an
        // initializer block.
        if (arguments.Length > 0 | passOuter || (isInner && !isStatic && !isSpecialCall || (capturedLocals.Count > 0 || fieldInitializers != null || initializerBlock != null)))
        {
            classLines.Add(_g3413._g3422 + "public " + className + "(" + ctorParams + ")");
            classLines.Add(_g3413._g3422 + "{");
            if (arguments.Length > 0 | passOuter)
            {
                string superArgs = "";
                if (passOuter)
                {
                    superArgs = _g2749._g2819(outerDepth, _g2260._g2269 + ".") + _g2260._g2269;
                }
                foreach (string arg in baseArgs)
                {
                    if (superArgs.Length > 0)
                    {
                        superArgs = superArgs + ", ";
                    }
                    superArgs = superArgs + arg;
                }
                if (App._g15)
                {
                    classLines.Add(_g3413._g3422 + _g3413._g3422 + "MyBase(" + superArgs + ");");
                }
                else if (App.Copyright_LorriVik_g6)
                {
                    classLines.Add(_g3413._g3422 + _g3413._g3422 + "super(" + superArgs + ");");
                }
                else if (App._g13 || App._g14 || App._g32)
                {
                    classLines.Add(_g3413._g3422 + _g3413._g3422 + "base(" + superArgs + ");");
                }
            }
            // Assignments then copy the outer instance and each captured local into their fields,
            // using Me. for App._g15 and this. otherwise. The moved field initializers follow,
            // then the initializer block lines with leading whitespace removed.
            if (isInner && !isStatic && !isSpecialCall)
            {
                if (App._g15)
                {
                    classLines.Add(_g3413._g3422 + _g3413._g3422 + "Me." + _g2260._g2269 + " = " + _g2260._g2269 + ";");
                }
                else
                {
                    classLines.Add(_g3413._g3422 + _g3413._g3422 + "this." + _g2260._g2269 + " = " + _g2260._g2269 + ";");
                }
            }
            foreach (_g3840 local in capturedLocals)
            {
                if (App._g15)
                {
                    classLines.Add(_g3413._g3422 + _g3413._g3422 + "Me." + local._g552 + " = " + local._g552 + ";");
                }
                else
                {
                    classLines.Add(_g3413._g3422 + _g3413._g3422 + "this." + local._g552 + " = " + local._g552 + ";");
                }
            }
            if (fieldInitializers != null)
            {
                foreach (string initializer in fieldInitializers)
                {
                    classLines.Add(_g3413._g3422 + _g3413._g3422 + initializer);
                }
            }
            if (initializerBlock != null)
            {
                classLines.Add("");
                foreach (string initializerLine in initializerBlock)
                {
                    classLines.Add(_g3413._g3422 + _g3413._g3422 + initializerLine.TrimStart(System.Array.Empty<char>()));
                }
            }
            classLines.Add(_g3413._g3422 + "}");
            classLines.Add("");
        }
        // The body is re-indented so its first line sits one _g3422 step in. The shift is that
        // line's indentation length minus the _g3422 length, for example 12 - 4 = 8 when _g3422 is
        // four characters. For interface bases, "@@Override " is dropped from lines passing that
        // check, and lines before firstBodyLine are left as they are.
        if (bodyLines.Count > 0)
        {
            if (firstBodyLine > -1)
            {
                int indent = _g2749._g2767(bodyLines[firstBodyLine]).Length - _g3413._g3422.Length;
                if (indent > 0)
                {
                    for (int j = firstBodyLine; j < bodyLines.Count; j++)
                    {
                        string text = bodyLines[j];
                        if (isInterface && _g2749._g2773(text, 0, "@@Override ", true, true, true))
                        {
                            text = _g2749._g2792(text, "@@Override ", "", false, true);
                        }
                        text = _g2749._g2825(text, indent);
                        bodyLines[j] = text;
                    }
                }
            }
            classLines.AddRange(bodyLines);
        }
        classLines.Add("}");
        // The finished class waits in pendingClasses until _g488 inserts it.
        pendingClasses.Add(classLines);
        return true;
    }

    /// <summary>
    /// Scans text for the position where the brackets in openBrackets close, consuming the caller's
    /// stack. Each closing bracket matching the top is popped, and the scan stops once the stack is
    /// empty. String and character literals and nested (, { and [ groups are skipped with helper
    /// calls, and a ',' returns the position just before it. Returns -1 when App._g69 is set, when
    /// no delimiter is left or when a skip helper returns -1. Example: one open Round and the text
    /// "), 5);" return 0.
    /// </summary>
    private static int FindExpressionEnd(string text, System.Collections.Generic.Stack<_g165> openBrackets)
    {
        int pos = -1;
        while (pos < text.Length - 1 && (pos = text.IndexOfAny(delimiters, pos + 1)) > -1)
        {
            if (App._g69)
            {
                return -1;
            }
            // Peek needs a non-empty stack: the only caller passes one with at least one entry,
            // and the loop breaks as soon as it empties.
            if (text[pos] == ')' && openBrackets.Peek() == _g165.Round)
            {
                openBrackets.Pop();
                if (openBrackets.Count != 0)
                {
                    continue;
                }
                break;
            }
            if (text[pos] == ']' && openBrackets.Peek() == _g165.Square)
            {
                openBrackets.Pop();
                if (openBrackets.Count != 0)
                {
                    continue;
                }
                break;
            }
            if (text[pos] == '}' && openBrackets.Peek() == _g165.Curly)
            {
                openBrackets.Pop();
                if (openBrackets.Count != 0)
                {
                    continue;
                }
                break;
            }
            if (text[pos] == '"')
            {
                pos = _g2749._g2807(text, pos);
                if (pos != -1)
                {
                    continue;
                }
                break;
            }
            if (text[pos] == '\'')
            {
                pos = _g2749.Copyright_LorriVik_g2806(text, pos);
                if (pos != -1)
                {
                    continue;
                }
                break;
            }
            if (text[pos] == ',')
            {
                pos -= 1;
                break;
            }
            if (text[pos] == '(' || text[pos] == '{')
            {
                pos = _g167._g175(text, pos);
                if (pos != -1)
                {
                    continue;
                }
                break;
            }
            if (text[pos] == '[')
            {
                pos = _g167._g195(text, pos);
                if (pos == -1)
                {
                    break;
                }
            }
        }
        return pos;
    }

    /// <summary>
    /// True when the line, after an optional leading "else ", starts with if or while followed by a
    /// space or '('. "else if(ready)" qualifies; "iff (x)" does not.
    /// </summary>
    private static bool StartsCondition(string line)
    {
        string head = line.TrimStart();
        if (head.StartsWith("else ", System.StringComparison.Ordinal))
        {
            head = head.Substring(5).TrimStart();
        }
        return head.StartsWith("if ", System.StringComparison.Ordinal) || head.StartsWith("if(", System.StringComparison.Ordinal) || head.StartsWith("while ", System.StringComparison.Ordinal) || head.StartsWith("while(", System.StringComparison.Ordinal);
    }

    private static readonly System.Collections.Generic.List<System.Collections.Generic.List<string>> pendingClasses = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();
    /// <summary>
    /// Number of classes generated per base type, used for name suffixes; cleared by _g486.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, int> classNameCounts = new System.Collections.Generic.Dictionary<string, int>();
    /// <summary>
    /// The characters FindExpressionEnd stops at: both quote marks, the comma and every opening and
    /// closing bracket.
    /// </summary>
    private static readonly char[] delimiters = new char[] {'"', '\'', ',', '}', ']', ')', '{', '[', '('};
}
