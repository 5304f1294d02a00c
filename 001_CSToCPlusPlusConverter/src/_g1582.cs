/*
 * Classifies source lines and collects declarations from them. _g1587 is the driver. It walks a
 * source line by line and tracks preprocessor conditionals and brace depth for types, namespaces
 * and member bodies. For each line it asks _g1593 for a _g1580 kind, then, depending on the
 * ElvaLin_g1581 pass value, registers types, members, base types or enum members through
 * _g4548._g4317 and _g4670._g4317. The other methods are text helpers for names, return types,
 * parameter counts, base lists and statement keywords. A few report an ElvaLin_g481 value through
 * _g3238.ElvaLin_g3261. The class holds no fields.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// Every member is static. The four private predicates are called from _g1593, and
/// IsAutomaticProperty is also called from _g1627 and _g1635.
/// </summary>
internal static class _g1582
{
    /// <summary>
    /// Reports ElvaLin_g481.PrimaryConstructors when the character that _g3535 finds right after
    /// the keyword is '('. Under App._g15 the report is skipped when that parenthesis starts "(Of
    /// ". The keyword position comes from _g3520 starting at 0, so only its first occurrence is
    /// tested.
    /// </summary>
    public static void _g1583(string line, string keyword)
    {
        int keywordIndex = ElvaLin_g3466._g3520(line, keyword, 0, true);
        if (ElvaLin_g3466._g3535(line, keywordIndex + keyword.Length) == '(')
        {
            if (App._g15)
            {
                // IndexOf from the end of the keyword gives the first '(' after it, which is the
                // parenthesis _g3535 just reported.
                int parenIndex = line.IndexOf('(', keywordIndex + keyword.Length);
                if (!ElvaLin_g3466.ElvaLin_g3496(line, parenIndex, "(Of ", true, false, true))
                    _g3238.ElvaLin_g3261(ElvaLin_g481.PrimaryConstructors);
            }
            else
                _g3238.ElvaLin_g3261(ElvaLin_g481.PrimaryConstructors);
        }
    }

    /// <summary>
    /// Reads the parenthesised list after a "new" at newIndex and reports it through the out
    /// values. The outputs start as "", false, -1, -1 and false. They keep those values when no '('
    /// follows the type name, either directly or after a matched angle-bracket list, so callers
    /// test openParen first. When the list contains "=&gt;" only hasLambda is set and arguments
    /// stays empty. Otherwise arguments holds the inner text and argumentsKnown is the answer of
    /// _g4670._g4317._g3627 for it.
    /// </summary>
    public static void _g1584(string line, int newIndex, out string arguments, out bool argumentsKnown, out int openParen, out int closeParen, out bool hasLambda)
    {
        arguments = "";
        argumentsKnown = false;
        openParen = -1;
        closeParen = -1;
        hasLambda = false;
        // Skips the three letters of "new". For "x = new Foo(1)", newIndex is 4 and afterNew is 7.
        int afterNew = newIndex + "new".Length;
        string typeName = _g3047._g3057(line, afterNew);
        // The type name is searched from afterNew so that an earlier identical word is not picked.
        // Adding its length gives the index just past the name.
        int afterType = _g1083._g1094(line, typeName, afterNew) + typeName.Length;
        
        // When at most one character is left after the type name there is nothing to inspect, so
        // the defaults stand.
        if (afterType == -1 || afterType == line.Length - 1)
            return;
        
        char next = ElvaLin_g3466._g3535(line, afterType);
        // For a generic type such as Foo<int>(x) the angle brackets are skipped. The '(' only
        // counts when it is the next character after the matching '>'.
        if (next == '<')
        {
            int openAngle = line.IndexOf('<', afterType);
            int closeAngle = _g410._g440(line, openAngle);
            // An unmatched '<', or a '>' that ends the line, leaves no argument list to read.
            if (closeAngle == -1 || closeAngle == line.Length - 1)
                return;
            
            if (ElvaLin_g3466._g3535(line, closeAngle + 1) == '(')
                openParen = line.IndexOf('(', closeAngle + 1);
        }
        else if (next == '(')
            openParen = line.IndexOf('(', afterType);
        
        // Without an opening parenthesis there is no argument list, so the method returns with the
        // defaults.
        if (openParen <= -1)
            return;
        
        closeParen = _g410._g418(line, openParen);
        
        // This is the only case handled when closeParen is -1: an unmatched '(' whose remaining
        // text holds "=>" is taken as a lambda argument.
        if (closeParen == -1 && ElvaLin_g3466._g3519(line.Substring(openParen + 1), "=>", 0, false, true) > -1)
        {
            hasLambda = true;
        }
        else
        {
            string inner = _g410.ElvaLin_g416(line, openParen, closeParen);
            
            // An empty list such as "new Foo()" returns with arguments "" and argumentsKnown
            // false.
            if (inner.Length == 0)
                return;
            
            // A lambda anywhere in the arguments sets hasLambda and leaves arguments empty, so
            // callers never see partial lambda text.
            if (inner.Contains("=>"))
            {
                hasLambda = true;
            }
            else
            {
                arguments = inner;
                argumentsKnown = _g4670._g4317._g3627(arguments);
            }
        }
    }

    /// <summary>
    /// Answers whether a name with a given arity is among the candidates. The dictionary is keyed
    /// by the short name from ElvaLin_g3641._g3688. Within the list only entries whose ElvaLin_g296
    /// equals arity are compared, first by exact _g297 text and then through _g3930.ElvaLin_g4046.
    /// A missing key, an empty list or no accepted entry gives false.
    /// </summary>
    public static bool _g1585(string name, int arity, Dictionary<string, List<_g4302>> candidates)
    {
        string shortName = ElvaLin_g3641._g3688(name);

        if (candidates.ContainsKey(shortName))
        {
            foreach (_g4302 candidate in candidates[shortName])
            {
                if (candidate.ElvaLin_g296 == arity)
                {
                    string fullName = candidate._g297;

                    if (fullName == name)
                        return true;
                    if (_g3930.ElvaLin_g4046(name, fullName))
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true when the lines look like plain statements rather than declarations, stopping at
    /// the first line that settles it. Preprocessor defines, attribute lines, access modifiers and
    /// most declaration kinds give false. A control-flow header (_g1625) or a "var " line gives
    /// true. Lines classed as Other, and fields without certain modifiers, are passed over. A
    /// source with no deciding line returns true.
    /// </summary>
    public static bool ElvaLin_g1586(string source)
    {
        List<string> lines = new List<string>((IEnumerable<string>)ElvaLin_g3466._g3492(source));
        for (int index = 0; index < lines.Count; ++index)
        {
            // Lines are trimmed on both ends, so indentation and a trailing '\r' do not affect the
            // first-character tests below.
            string line = lines[index].TrimEnd('\r').Trim();
            
            // Lines of length 0 or 1, such as a lone brace, never decide the result.
            if (line.Length > 1)
            {
                if (line[0] == '#')
                {
                    // Only the define directive of the active syntax returns false; other
                    // directives are passed over.
                    if (App._g15)
                    {
                        if (_g1083._g1089(line, "#Const"))
                            return false;
                    }
                    else if (_g1083._g1089(line, "#define"))
                        return false;
                }
                else
                {
                    // An attribute line returns false at once, before any classification.
                    if (line[0] == '[')
                        return false;
                    
                    // Lines starting with ElvaLin_g321._g323 are skipped entirely.
                    if (!_g1083._g1089(line, ElvaLin_g321._g323))
                    {
                        // The modifier test runs before the control-flow test. A line carrying an
                        // access modifier therefore returns false even if _g1625 would also match
                        // it.
                        if (_g1615(line))
                            return false;
                        if (_g1625(line))
                            return true;
                        if (_g1083._g1089(line, "var "))
                            return true;

                        string comment;
                        // The trailing comment is split off before classification so that its text
                        // cannot look like a declaration.
                        ElvaLin_g321._g330(ref line, out comment);

                        bool parenthesizedType;
                        
                        // _g613._g618 supplies the block-opening flag for this line. An empty type
                        // name is passed because no type context is tracked here.
                        switch (_g1593(line, _g613._g618(line, lines, index), "", out parenthesizedType))
                        {
                            case _g1580.Other:
                                continue;
                            // A field keeps the scan going unless it carries _g628._g672, carries
                            // _g628._g667 without the form _g628._g668 followed by _g628._g667, or
                            // is volatile.
                            case _g1580.FieldDeclaration:
                                if (ElvaLin_g3466._g3520(line, _g628._g672, 0, true) > -1)
                                    return false;
                                if (ElvaLin_g3466._g3520(line, _g628._g667, 0, true) > -1 && ElvaLin_g3466._g3520(line, _g628._g668 + " " + _g628._g667, 0, true) == -1)
                                    return false;
                                if (ElvaLin_g3466._g3520(line, "volatile", 0, true) > -1)
                                    return false;
                                continue;
                            // Every other kind, including class, method, property and event
                            // headers, returns false.
                            default:
                                return false;
                        }
                    }
                }
            }
        }
        // Reached when no line decided the question, including for an empty source.
        return true;
    }

    /// <summary>
    /// Runs one pass over a source and registers what that pass collects. Preprocessor lines,
    /// braces and enum bodies are handled first. Each remaining line is rewritten through the
    /// replacement dictionaries, classified and dispatched on its _g1580 kind, and each branch acts
    /// only for the pass values it handles. startInsideBody makes the walk begin as if a member
    /// body were already open. Exceptions raised while handling a line are swallowed and the next
    /// line is processed.
    /// </summary>
    public static void _g1587(string source, ElvaLin_g1581 pass, bool startInsideBody, string sourceName, string sourceTag = "")
    {
        // The trace flag is read once, so changing it during the walk has no effect on this call.
        bool traceEnabled = ElvaLin_g1741._g1757;
        // Start time for the elapsed-ticks figure written in the finally block when tracing is on.
        int tickCount = Environment.TickCount;
        List<string> lines = new List<string>((IEnumerable<string>)ElvaLin_g3466._g3492(source));
        // _g4548._g4317._g1039 and ElvaLin_g1041 run before any line is read.
        // App.ElvaLin_g11(true) here is paired with the false call in the finally block.
        _g4548._g4317._g1039();
        App.ElvaLin_g11(true);
        _g4548._g4317.ElvaLin_g1041(sourceName);
        // bodyDepth counts lone '{' lines seen while insideBody is set. Starting at 1 means the
        // first unmatched closing line ends the initial body.
        bool insideBody = startInsideBody;
        int bodyDepth = startInsideBody ? 1 : 0;
        // sharedReplacements is applied when App._g15, App._g23 or App._g24 is set.
        // otherReplacements is applied only under App._g15.
        Dictionary<string, string> sharedReplacements = new Dictionary<string, string>();
        // The three using dictionaries are filled by ElvaLin_g4386._g4393 for each using
        // directive. They are applied to every later line when App._g22 is set, so a directive
        // only affects the lines after it. usingReplacements2 is also handed to ElvaLin_g4711 with
        // declarations.
        Dictionary<string, string> usingReplacements1 = new Dictionary<string, string>();
        Dictionary<string, string> usingReplacements2 = new Dictionary<string, string>();
        Dictionary<string, string> usingReplacements3 = new Dictionary<string, string>();
        Dictionary<string, string> otherReplacements = new Dictionary<string, string>();
        // While insideEnum is set, every line is consumed by the enum branch. The next closing
        // line clears it.
        bool insideEnum = false;
        string enumName = "";
        // typeBraces is started by ElvaLin_g1696 at class, struct and interface headers, raised by
        // _g1698 on lone '{' lines and lowered by _g1699 on closing lines. When its ElvaLin_g1701
        // reaches 0, _g1697 and _g4548._g4317._g3412 run. namespaceBraces follows the same pattern
        // for namespace statements.
        ElvaLin_g1691 typeBraces = new ElvaLin_g1691();
        ElvaLin_g1691 namespaceBraces = new ElvaLin_g1691();
        // Holds one entry per open #if. The entry is the value of _g4548._g4317._g975 when
        // ElvaLin_g3641._g3690 accepts the next line, otherwise null.
        Stack<_g4548> conditionalStack = new Stack<_g4548>();
        // Set by an interface header and recomputed when a type closes. While set, member lines
        // are treated as interface members.
        bool insideInterface = false;
        string interfaceName = "";
        string interfaceFullName = "";
        // _g580._g599 runs once per call, before the walk starts.
        _g580._g599();
        try
        {
            _g568._g573(lines);
            for (int lineIndex = 0; lineIndex < lines.Count; ++lineIndex)
            {
                // App._g58 is checked before every line. Returning here still runs the finally
                // block.
                if (App._g58)
                    return;
                string line = lines[lineIndex].TrimEnd('\r');
                try
                {
                    // Lines set to "ignore" are those ElvaLin_g1641 merged into an earlier line,
                    // so they must not be processed twice.
                    if (line == "ignore")
                        continue;

                    App._g3(line);

                    if (traceEnabled)
                        ElvaLin_g1741._g1759(line, "AcquireSourceData(" + pass.ToString() + ")", sourceName, false);

                    // Under App._g15, trailing ';' and spaces are dropped before any test, so the
                    // terminator never affects classification.
                    if (App._g15)
                        line = line.TrimEnd(';', ' ');
                    // Blank lines and lines beginning with ElvaLin_g321._g324 are skipped before
                    // the comment is split off.
                    if (line.Trim().Length == 0 || ElvaLin_g3466.ElvaLin_g3496(line, 0, ElvaLin_g321._g324, true, true, true))
                        continue;

                    // ElvaLin_g1166.ElvaLin_g111 runs for every line that is not skipped.
                    ElvaLin_g1166.ElvaLin_g111();
                    string comment;
                    // The comment is split off here and passed to _g1544.ElvaLin_g1571 below,
                    // which can change it through its ref parameter.
                    ElvaLin_g321._g330(ref line, out comment);
                    App.ElvaLin_g1(line);
                    string trimmed = line.Trim();
                    // A line made only of ')' characters, or of ')' and ';' in the other syntax
                    // (for example ");"), carries no declaration and is skipped.
                    if (App._g15)
                    {
                        if (trimmed.Trim(')').Length == 0)
                            continue;
                    }
                    else if (trimmed.Trim(')', ';').Length == 0)
                        continue;
                    
                    // A line matched with '[' is rewritten by _g399._g400 through its ref
                    // argument. If nothing is left the line is skipped; otherwise the remaining
                    // text falls through and is classified like any other line.
                    if (_g1083._g1087(trimmed, '['))
                    {
                        _g399._g400(ref line);
                        trimmed = line.Trim();
                        if (trimmed.Length == 0)
                            continue;
                    }
                    else if (_g1083._g1087(trimmed, '#'))
                    {
                        // Preprocessor lines never reach classification, because this branch
                        // always ends in continue. #if pushes an entry, #else and #elif pass the
                        // stack to _g4548._g4559 only when the top entry is non-null, and the end
                        // directive pops. The directive spelling tested depends on App._g15.
                        if (App._g15 && _g1083._g1089(trimmed, "#If") || !App._g15 && _g1083._g1089(trimmed, "#if"))
                        {
                            if (ElvaLin_g3641._g3690(lines, lineIndex + 1))
                                conditionalStack.Push(_g4548._g4317._g975);
                            else
                                conditionalStack.Push((_g4548)null);
                        }
                        else if (App._g15 && _g1083._g1089(trimmed, "#Else") || !App._g15 && (_g1083._g1089(trimmed, "#else") || _g1083._g1089(trimmed, "#elif")))
                        {
                            if (conditionalStack.Count > 0 && conditionalStack.Peek() != null)
                                _g4548._g4559(conditionalStack);
                        }
                        else if (App._g15 && _g1083._g1089(trimmed, "#End If") || !App._g15 && _g1083._g1089(trimmed, "#endif"))
                        {
                            // The count check keeps an unmatched end directive from popping an
                            // empty stack.
                            if (conditionalStack.Count > 0)
                                conditionalStack.Pop();
                        }
                        continue;
                    }

                    // A lone '{' raises typeBraces, namespaceBraces and, while insideBody is set,
                    // bodyDepth. The closing branch below lowers them in the same order.
                    if (trimmed == "{")
                    {
                        typeBraces._g1698();
                        if (insideBody)
                        {
                            ++bodyDepth;
                        }
                        namespaceBraces._g1698();
                        continue;
                    }
                    
                    // A closing line ends any enum body, then lowers typeBraces, bodyDepth and
                    // namespaceBraces. The counters are independent, so a brace that closes a
                    // method body also lowers typeBraces, balancing the lone '{' that raised it.
                    if (_g613._g614(trimmed))
                    {
                        if (insideEnum)
                        {
                            insideEnum = false;
                            enumName = "";
                        }
                        typeBraces._g1699();
                        // When typeBraces reaches 0, _g1697 and _g3412 run, and _g3410 is read
                        // only afterwards. If it is InterfaceType, interface handling resumes with
                        // _g3417 and ElvaLin_g3426 as name and full name. Otherwise the interface
                        // state is cleared.
                        if (typeBraces.ElvaLin_g1701 == 0)
                        {
                            typeBraces._g1697();
                            _g4548._g4317._g3412();
                            if (_g4548._g4317._g3410 == _g447.InterfaceType)
                            {
                                insideInterface = true;
                                interfaceName = _g4548._g4317._g3417();
                                interfaceFullName = _g4548._g4317.ElvaLin_g3426;
                            }
                            else
                            {
                                insideInterface = false;
                                interfaceName = "";
                                interfaceFullName = "";
                            }
                        }
                        // Example: a method header sets bodyDepth to 0. "{" raises it to 1 and a
                        // nested "{" to 2. Two closing lines bring it back to 0, which clears
                        // insideBody.
                        if (insideBody)
                        {
                            --bodyDepth;
                            if (bodyDepth == 0)
                                insideBody = false;
                        }
                        // Namespace braces are lowered only while _g4548._g4317._g3413 is
                        // positive. When the tracker reaches 0, _g3415 runs and the tracker is
                        // reset with _g1697.
                        if (_g4548._g4317._g3413 > 0)
                        {
                            namespaceBraces._g1699();
                            if (namespaceBraces.ElvaLin_g1701 == 0)
                            {
                                _g4548._g4317._g3415();
                                namespaceBraces._g1697();
                            }
                        }
                        continue;
                    }
                    // The rewrites run before classification, so the kind is judged on the
                    // rewritten text. The order is _g1544._g1570, then the replacement
                    // dictionaries, then _g1544.ElvaLin_g1571, which also sees the split-off
                    // comment and the full line list.
                    _g1544._g1570(ref line);
                    if (App._g15)
                        _g4670._g4317._g1653(ref line, otherReplacements);
                    else if (App._g22)
                    {
                        _g4670._g4317._g1653(ref line, usingReplacements1);
                        _g4670._g4317._g1653(ref line, usingReplacements2);
                        _g4670._g4317._g1653(ref line, usingReplacements3);
                    }
                    if (App._g15 || App._g23 || App._g24)
                        _g4670._g4317._g1653(ref line, sharedReplacements);
                    _g1544.ElvaLin_g1571(ref line, lines, lineIndex, ref comment);

                    // Enum bodies are consumed here and never reach the kind switch. Only the
                    // Members pass with a known enum name records members. The line is rewritten
                    // by _g1544._g1572 and split on commas. Each non-empty item has any attribute
                    // removed, and its name (the part before '=') is registered via _g4682 unless
                    // App._g23 is set. "Red = 1, Green" gives "Red" and "Green".
                    if (insideEnum)
                    {
                        if (pass == ElvaLin_g1581.Members && enumName.Length > 0 && (line.Trim().Length > 0 && line.Trim() != "{"))
                        {
                            bool removed;
                            _g1544._g1572(ref line, out removed);

                            foreach (string item in ElvaLin_g3466.ElvaLin_g3516(line.TrimEnd(',', ' '), ',', false))
                            {
                                string member = item.Trim();
                                if (member.Length != 0)
                                {
                                    string enumFullName;
                                    if (_g1083._g1087(member, '['))
                                    {
                                        string attributes;
                                        ElvaLin_g4386._g4387(ref member, out attributes);
                                    }
                                    // The enum name is qualified with ElvaLin_g3426 when one
                                    // exists. Qualifier "N" and enum "Color" give "N.Color"; an
                                    // empty qualifier gives "Color".
                                    if (_g4548._g4317.ElvaLin_g3426.Length > 0)
                                        enumFullName = _g4548._g4317.ElvaLin_g3426 + "." + enumName;
                                    else
                                        enumFullName = enumName;

                                    if (!App._g23)
                                    {
                                        string memberName;
                                        int equalsIndex = member.IndexOf('=');
                                        if (equalsIndex > -1)
                                            memberName = member.Substring(0, equalsIndex).Trim();
                                        else
                                            memberName = member;
                                        _g4670._g4317._g4682(memberName, enumName, enumFullName);
                                    }
                                }
                            }
                        }
                        continue;
                    }

                    bool isInterfaceMethod = false;
                    bool isInterfaceEvent = false;
                    // Inside an interface, event lines are registered in the AllClassDefs pass via
                    // _g4694 and then skipped. Other lines are classified, and those judged Other,
                    // AutomaticProperty or MethodHeader are treated as interface methods. In the
                    // Members pass, ElvaLin_g4711 runs for each interface line that gets past this
                    // block.
                    if (insideInterface)
                    {
                        if (ElvaLin_g1601(line))
                        {
                            isInterfaceEvent = true;
                            if (pass == ElvaLin_g1581.AllClassDefs)
                            {
                                // The last argument is the number of entries in _g3407, or 0 when
                                // _g3407 is null.
                                _g4670._g4317._g4694(line, interfaceFullName, _g4548._g4317._g3407 == null ? 0 : _g4548._g4317._g3407.Count);
                                continue;
                            }
                        }
                        else
                        {
                            bool memberParenthesizedType;
                            _g1580 memberKind = _g1593(line, _g613._g618(line, lines, lineIndex), "", out memberParenthesizedType);
                            // A block-opening method header inside an interface is passed with the
                            // line list to _g613.ElvaLin_g616 before registration.
                            if (memberKind == _g1580.MethodHeader)
                                _g613.ElvaLin_g616(lines, lineIndex);
                            if (memberKind == _g1580.Other || memberKind == _g1580.AutomaticProperty || memberKind == _g1580.MethodHeader)
                            {
                                isInterfaceMethod = true;
                                if (pass == ElvaLin_g1581.AllClassDefs)
                                {
                                    // Lines matched by _g1608 or _g1607 are not registered. The
                                    // continue still applies, so in this pass they never reach the
                                    // kind switch.
                                    if (!_g1608(line) && !_g1607(line))
                                    {
                                        // _g1053 and _g1040 bracket the registration, the same
                                        // pairing used for delegates and methods below.
                                        _g4548._g4317._g1053(line);
                                        _g4670._g4317._g4693(line, interfaceFullName, _g4548._g4317._g3407 == null ? new List<string>() : _g4548._g4317._g3407);
                                        _g4548._g4317._g1040();
                                    }
                                    continue;
                                }
                            }
                        }
                        if (pass == ElvaLin_g1581.Members)
                            _g4670._g4317.ElvaLin_g4711(line, usingReplacements2, sourceName);
                    }

                    // The kind is forced in three cases. Inside a body every line is Other, so
                    // only the lock handling below can apply. An interface method or event keeps
                    // the kind chosen above. Any other line is classified by _g1593.
                    bool opensBlock = false;
                    _g1580 kind;
                    if (insideBody)
                    {
                        kind = _g1580.Other;
                    }
                    else if (isInterfaceMethod)
                        kind = _g1580.MethodHeader;
                    else if (isInterfaceEvent)
                        kind = _g1580.EventDeclaration;
                    else
                    {
                        opensBlock = _g613._g618(line, lines, lineIndex);
                        // A block-opening line that matches "=>" through ElvaLin_g1091 is classed
                        // as an event when it has the event keyword and as a field otherwise. Body
                        // mode starts at depth 0, so the lines that follow are counted and not
                        // classified.
                        if (opensBlock && _g1083.ElvaLin_g1091(line, "=>"))
                        {
                            if (ElvaLin_g1601(line))
                                kind = _g1580.EventDeclaration;
                            else
                                kind = _g1580.FieldDeclaration;
                            insideBody = true;
                            bodyDepth = 0;
                        }
                        else
                        {
                            bool parenthesizedType;
                            // The current type name lets ElvaLin_g1606 accept a header whose text
                            // before '(' is just that name as a MethodHeader.
                            kind = _g1593(line, opensBlock, _g4548._g4317._g3417(), out parenthesizedType);
                            // For automatic properties "readonly " is removed before registration.
                            // In the Members pass, when Options._g902._g910 is set and neither
                            // "private set" nor "private get" appears, _g610.ElvaLin_g611 may
                            // change both the line and its kind. Otherwise _g4714 records the
                            // line.
                            if (kind == _g1580.AutomaticProperty)
                            {
                                line = ElvaLin_g3466._g3514(line, "readonly ", "", false, true);
                                if (pass == ElvaLin_g1581.Members)
                                {
                                    if (Options._g902._g910 && _g1083._g1094(line, "private set") == -1 && _g1083._g1094(line, "private get") == -1)
                                        _g610.ElvaLin_g611(ref line, ref kind, _g4548._g4317._g1038);
                                    else if (pass == ElvaLin_g1581.Members)
                                        _g4670._g4317._g4714(line);
                                }
                            }
                        }
                    }
                    
                    switch (kind)
                    {
                        // A delegate is registered only in AllClassDefs, and only when _g1623
                        // finds a name.
                        case _g1580.DelegateDeclaration:
                        {
                            string delegateName = _g1623(line);

                            if (delegateName.Length > 0 && pass == ElvaLin_g1581.AllClassDefs)
                            {
                                if (App.ElvaLin_g6)
                                    _g313.ElvaLin_g316(delegateName);
                                _g4548._g4317._g1053(line);
                                _g4670._g4317._g4692(line, delegateName, sourceName, sourceTag);
                                _g4548._g4317._g1040();
                            }
                            break;
                        }
                        case _g1580.AutomaticProperty:

                            // Automatic properties are recorded in the Members pass. The last
                            // argument is false, where the method branch passes ElvaLin_g3401.
                            if (pass == ElvaLin_g1581.Members)
                                _g4670._g4317._g4683(line, lines, lineIndex, interfaceName, insideInterface, false);

                            break;
                        case _g1580.AbstractMethodHeader:
                        case _g1580.MethodHeader:
                        {
                            // A line matched with '~' sets insideBody so its body lines are
                            // skipped. Nothing is registered for it.
                            if (ElvaLin_g3466.ElvaLin_g3496(line, 0, '~', true))
                            {
                                insideBody = true;
                            }
                            else if (_g1607(line) || _g1608(line))
                            {
                                // Headers matched by _g1607 or _g1608 are not registered and do
                                // not enter body mode. A MethodHeader line is still rewritten, by
                                // _g613._g615 when it opens a block and by ElvaLin_g321._g332
                                // otherwise.
                                if (kind == _g1580.MethodHeader)
                                {
                                    if (opensBlock)
                                        _g613._g615(ref line, lines, lineIndex);
                                    else
                                        line = ElvaLin_g321._g332(line);
                                }
                            }
                            else
                            {
                                // Ordinary methods enter body mode at depth 0 unless they belong
                                // to an interface, so their statements are not classified as
                                // declarations.
                                _g4548._g4317._g1053(line);
                                if (kind == _g1580.MethodHeader && !insideInterface)
                                {
                                    insideBody = true;
                                    bodyDepth = 0;
                                }
                                
                                // In AllClassDefs an indexer (_g1610) is registered through _g844
                                // with its parameter counts and return type. Only interface
                                // members and lines for which ElvaLin_g1616 is true qualify. Under
                                // App._g23 or App._g24, a name equal to _g628.ElvaLin_g676 is
                                // replaced by "Item".
                                if (pass == ElvaLin_g1581.AllClassDefs)
                                {
                                    string methodName = _g1635(line);
                                    if (insideInterface || !ElvaLin_g1616(line))
                                    {
                                        if (_g1610(line))
                                        {
                                            // The last ']' must have a partner reported by
                                            // _g410._g423; an unmatched bracket skips the indexer
                                            // registration.
                                            int closeBracket = line.LastIndexOf(']');
                                            if (closeBracket > -1 && _g410._g423(line, closeBracket) > -1)
                                            {
                                                if (App._g23 || App._g24)
                                                {
                                                    if (methodName == _g628.ElvaLin_g676)
                                                        methodName = "Item";
                                                }
                                                int parameterCount;
                                                int requiredCount;
                                                _g1629(line, true, out parameterCount, out requiredCount);
                                                string returnType = _g1633(line);
                                                _g4670._g4317._g844(parameterCount, requiredCount, methodName, returnType, false);
                                            }
                                        }
                                    }
                                    // Members with _g628._g672 whose name differs from the current
                                    // type name are added to the type from _g4670._g4317._g3567
                                    // via ElvaLin_g301. The arguments are the name, whether a
                                    // return type was found, total and required parameter counts,
                                    // whether the return type ends in ']', UserCode, the
                                    // ElvaLin_g1616 result and ElvaLin_g3401. Lines matching
                                    // _g1613 also go to ElvaLin_g4606. Nothing is added when
                                    // _g3567 is null.
                                    if (ElvaLin_g3466._g3520(line, _g628._g672, 0, true) > -1 && !(methodName == _g4548._g4317._g3417()))
                                    {
                                        _g4602 currentType = _g4670._g4317._g3567;
                                        if (currentType != null)
                                        {
                                            if (_g1613(line))
                                                currentType.ElvaLin_g4606(line);

                                            string returnType = _g1633(line);
                                            int parameterCount;
                                            int requiredCount;
                                            _g1629(line, false, out parameterCount, out requiredCount);
                                            currentType.ElvaLin_g301(methodName, returnType.Length > 0, parameterCount, requiredCount, _g1083._g1088(returnType, ']'), _g444.UserCode, ElvaLin_g1616(line), _g4548._g4317.ElvaLin_g3401);
                                        }
                                    }
                                }
                                else if (pass != ElvaLin_g1581.BaseClasses && pass == ElvaLin_g1581.Members)
                                {
                                    // In the Members pass the line goes through ElvaLin_g4711
                                    // first and is then recorded with _g4683.
                                    _g4670._g4317.ElvaLin_g4711(line, usingReplacements2, sourceName);
                                    _g4670._g4317._g4683(line, lines, lineIndex, interfaceName, insideInterface, _g4548._g4317.ElvaLin_g3401);
                                }
                                _g4548._g4317._g1040();
                            }
                            break;
                        }
                        case _g1580.ClassHeader:
                        {
                            // The class name, type parameters and constraints are read in every
                            // pass.
                            string className = _g1619(line);
                            List<string> typeParameters;
                            Dictionary<string, List<string>> constraints;
                            _g3019._g3045(line, out typeParameters, out constraints);

                            // Only AllClassDefs registers the class through _g1290._g1329 and
                            // ElvaLin_g4711. The sixth argument is false, where the enum branch
                            // passes true.
                            if (className.Length > 0 && pass == ElvaLin_g1581.AllClassDefs)
                            {
                                _g1290._g1329(_g4548._g4317._g3423, _g4548._g4317._g3418, className, sourceName, sourceTag, false, typeParameters);
                                _g4670._g4317.ElvaLin_g4711(line, usingReplacements2, sourceName);
                            }
                            
                            if (pass == ElvaLin_g1581.AllClassDefs && _g4548._g4317._g3418.Length > 0)
                                _g4670._g4317.ElvaLin_g1651(className);
                            
                            // typeBraces is started for every class header, even one whose name
                            // could not be read, so the later closing line stays balanced.
                            typeBraces.ElvaLin_g1696();

                            string baseClassName;
                            List<_g474> interfaces;
                            string baseTypeArguments;
                            List<string> baseTypeParameters;
                            List<string> baseTypeTexts;
                            // The base list is parsed, and _g1054 and _g1044 run, in every pass,
                            // so _g4548._g4317 is updated the same way whatever the pass value is.
                            _g1637(line, _g447.ClassType, out baseClassName, out interfaces, out baseTypeArguments, out baseTypeParameters, out baseTypeTexts);
            
                            _g4548._g4317._g1054(className, typeParameters, constraints, _g447.ClassType, baseTypeTexts);
                            _g4548._g4317._g1044(baseClassName, baseTypeArguments);
                            
                            if (className.Length > 0)
                            {
                                if (baseTypeTexts != null)
                                    _g4548._g4317._g1052(baseTypeTexts);

                                if (baseClassName.Length > 0)
                                {
                                    // Each pass does different work with the base class.
                                    // UserBaseClassMembers calls ElvaLin_g1761._g1778 and
                                    // AllClassDefs calls _g147, and exceptions from either are
                                    // ignored. BaseClasses calls _g1775 and _g1078 only when the
                                    // current type's _g294 is _g669.Owned.
                                    int baseArity = _g3019._g3028(baseTypeArguments);
                                    _g4548._g4317._g1055(baseClassName, baseArity);
                                    string baseShortName = ElvaLin_g3641._g3688(baseClassName);

                                    if (pass == ElvaLin_g1581.UserBaseClassMembers)
                                    {
                                        try
                                        {
                                            ElvaLin_g1761._g1778(_g4670._g4317._g3567);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else if (pass == ElvaLin_g1581.AllClassDefs)
                                    {
                                        try
                                        {
                                            ElvaLin_g4316._g4317._g147(baseClassName, baseShortName, className, baseArity);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    else if (pass == ElvaLin_g1581.BaseClasses && baseClassName.Length > 0)
                                    {
                                        _g4602 currentType = _g4670._g4317._g3567;
                                        if (currentType != null && currentType._g294 == _g669.Owned)
                                        {
                                            ElvaLin_g1761._g1775(baseClassName, baseTypeArguments, baseArity);
                                            currentType._g1078();
                                        }
                                    }
                                }

                                string qualifier = _g4548._g4317.ElvaLin_g3426;

                                // AllClassDefs creates a _g4602 when _g3567 returns null,
                                // registers it by short name and passes it the line list and index
                                // through _g4607. It then records the class with
                                // _g580.ElvaLin_g601.
                                if (pass == ElvaLin_g1581.AllClassDefs)
                                {
                                    if (App.ElvaLin_g6)
                                        _g313.ElvaLin_g316(className);

                                    _g4602 dotNetClass = _g4670._g4317._g3567;

                                    if (dotNetClass == null)
                                    {
                                        dotNetClass = new _g4602(className, qualifier, _g447.ClassType, false, _g3019._g3038(line));
                                        _g4670._g4317.ElvaLin_g586(className, dotNetClass);
                                        dotNetClass._g4607(lines, lineIndex);
                                    }

                                    _g580.ElvaLin_g601(_g4548._g4317._g3423, className, "");
                                }
                                else if (pass == ElvaLin_g1581.BaseClasses)
                                {
                                    // In BaseClasses, each interface from the base list is added
                                    // with _g1077 and the base class with ElvaLin_g1076. The
                                    // base's full name is built by _g3930.ElvaLin_g4041 from its
                                    // name and type-parameter count, which is 0 when the list is
                                    // null.
                                    _g4602 dotNetClass = _g4670._g4317._g3567;
                                    if (dotNetClass != null)
                                    {
                                        if (interfaces != null)
                                        {
                                            foreach (_g474 implemented in interfaces)
                                                dotNetClass._g1077(implemented);
                                        }

                                        if (baseClassName.Length > 0)
                                        {
                                            string baseFullName;
                                            if (baseTypeParameters != null)
                                            {
                                                baseFullName = _g3930.ElvaLin_g4041(baseClassName, baseTypeParameters.Count);
                                            }
                                            else
                                            {
                                                baseFullName = _g3930.ElvaLin_g4041(baseClassName, 0);
                                            }
                                            dotNetClass.ElvaLin_g1076(new _g474(ElvaLin_g3641._g3688(baseClassName), baseClassName, baseFullName, baseTypeArguments));

                                            // With App.ElvaLin_g6 set, the base name and the
                                            // interface names go to _g313.ElvaLin_g316. This
                                            // happens only when there is a base class.
                                            if (App.ElvaLin_g6)
                                            {
                                                _g313.ElvaLin_g316(baseClassName);
                                                if (interfaces != null)
                                                {
                                                    foreach (_g474 implemented in interfaces)
                                                        _g313.ElvaLin_g316(implemented._g475);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (pass == ElvaLin_g1581.Members && ElvaLin_g3466._g3520(line, _g628._g672, 0, true) <= -1)
                                {
                                    // Unless _g628._g672 appears, the Members pass records one
                                    // entry with _g3119._g3157 for the class itself. When there is
                                    // a base class it records a second entry with _g3119._g3158,
                                    // naming the base through ElvaLin_g4721._g4727.
                                    _g4670._g4317.ElvaLin_g4681(_g3119._g3157, true, className, className, false, false, false, false, "", "", false, false, false, className);
                                    if (baseClassName.Length > 0)
                                    {
                                        string baseReference = ElvaLin_g4721._g4727(baseClassName);
                                        _g4670._g4317.ElvaLin_g4681(_g3119._g3158, true, className, baseReference, false, false, false, false, "", "", false, false, false, baseClassName);
                                    }
                                }
                            }
                            break;
                        }
                        case _g1580.StructureHeader:
                        {
                            // Unlike classes, a struct without a name gets no handling at all,
                            // typeBraces included. An existing type is looked up by full name via
                            // _g3569.
                            string structName = _g1620(line);

                            if (structName.Length > 0)
                            {
                                List<string> typeParameters;
                                Dictionary<string, List<string>> constraints;
                                _g3019._g3045(line, out typeParameters, out constraints);

                                if (pass == ElvaLin_g1581.AllClassDefs)
                                {
                                    if (App.ElvaLin_g6)
                                        _g313.ElvaLin_g316(structName);
                                    _g1290._g1329(_g4548._g4317._g3423, _g4548._g4317._g3418, structName, sourceName, sourceTag, false, typeParameters);
                                    _g4670._g4317.ElvaLin_g4711(line, usingReplacements2, sourceName);

                                    string qualifier = _g4548._g4317.ElvaLin_g3426;
                                    // Qualifier "N" and struct "Point" give "N.Point"; an empty
                                    // qualifier gives "Point".
                                    string structFullName = (qualifier.Length > 0 ? qualifier + "." : "") + structName;
                                    _g4602 dotNetClass = _g4670._g4317._g3569(structFullName);
                                    if (dotNetClass == null)
                                    {
                                        // isReadOnly is set when _g628._g667 followed by a space
                                        // and _g628._g673 appears in the line.
                                        bool isReadOnly = _g1083._g1094(line, _g628._g667 + " " + _g628._g673) > -1;
                                        dotNetClass = new _g4602(structName, structFullName, _g447.DotNetStructType, isReadOnly, _g3019._g3038(line));
                                        _g4670._g4317.ElvaLin_g586(structName, dotNetClass);
                                    }

                                    _g580.ElvaLin_g601(_g4548._g4317._g3423, structName, "");
                                    if (_g4548._g4317._g3418.Length > 0)
                                        _g4670._g4317.ElvaLin_g1651(structName);
                                }
                                typeBraces.ElvaLin_g1696();

                                string baseClassName;
                                List<_g474> interfaces;
                                string baseTypeArguments;
                                List<string> baseTypeParameters;
                                List<string> baseTypeTexts;
                                _g1637(line, _g447.DotNetStructType, out baseClassName, out interfaces, out baseTypeArguments, out baseTypeParameters, out baseTypeTexts);

                                // As for classes, _g1054 runs in every pass. Struct base lists
                                // only contribute interfaces, which the BaseClasses pass adds to
                                // the current type.
                                _g4548._g4317._g1054(structName, typeParameters, constraints, _g447.DotNetStructType, baseTypeTexts);
                            
                                if (baseTypeTexts != null)
                                    _g4548._g4317._g1052(baseTypeTexts);

                                if (pass == ElvaLin_g1581.Members)
                                {
                                    // The Members pass records a single ElvaLin_g4681 entry for
                                    // the struct itself; no base entry is recorded for structs.
                                    _g4670._g4317.ElvaLin_g4681(_g3119._g3157, true, structName, structName, false, false, false, false, "", "", false, false, false, structName);
                                }
                                else if (pass == ElvaLin_g1581.BaseClasses)
                                {
                                    _g4602 currentType = _g4670._g4317._g3567;
                                    if (currentType != null)
                                    {
                                        if (interfaces != null)
                                        {
                                            foreach (_g474 implemented in interfaces)
                                                currentType._g1077(implemented);
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        case _g1580.InterfaceHeader:
                        {
                            // insideInterface is set before the name is read. Even a header whose
                            // name cannot be extracted puts the following lines into interface
                            // mode.
                            insideInterface = true;

                            typeBraces.ElvaLin_g1696();

                            bool isGeneric;
                            interfaceName = ElvaLin_g1621(line, out isGeneric);

                            if (interfaceName.Length > 0)
                            {
                                string qualifier = _g4548._g4317.ElvaLin_g3426;
                                // The full name is what later interface members and events are
                                // registered under, for example "N.IShape" under qualifier "N".
                                interfaceFullName = (qualifier.Length > 0 ? qualifier + "." : "") + interfaceName;
                                List<string> typeParameters;
                                Dictionary<string, List<string>> constraints;
                                _g3019._g3045(line, out typeParameters, out constraints);

                                if (pass == ElvaLin_g1581.AllClassDefs)
                                {
                                    if (App.ElvaLin_g6)
                                        _g313.ElvaLin_g316(interfaceName);
                                    // AllClassDefs registers the interface with its generic flag,
                                    // source name, tag and type parameters.
                                    _g4670._g4317._g4695(line, interfaceName, interfaceFullName, isGeneric, sourceName, sourceTag, typeParameters);
                                    _g4670._g4317.ElvaLin_g4711(line, usingReplacements2, sourceName);
                                    if (_g4548._g4317._g3418.Length > 0)
                                        _g4670._g4317.ElvaLin_g1651(interfaceName);
                                }

                                string baseClassName;
                                List<_g474> baseInterfaces;
                                string baseTypeArguments;
                                List<string> baseTypeParameters;
                                List<string> baseTypeTexts;
                                _g1637(line, _g447.InterfaceType, out baseClassName, out baseInterfaces, out baseTypeArguments, out baseTypeParameters, out baseTypeTexts);

                                _g4548._g4317._g1054(interfaceName, typeParameters, constraints, _g447.InterfaceType, baseTypeTexts);

                                // Base interfaces are handled per pass. UserBaseClassMembers calls
                                // _g1777 and AllClassDefs calls _g147 with this interface as the
                                // derived name, and exceptions from either are ignored.
                                // BaseClasses adds a new _g474, built from the parsed reference's
                                // values, to the current type.
                                if (pass == ElvaLin_g1581.UserBaseClassMembers || pass == ElvaLin_g1581.AllClassDefs || pass == ElvaLin_g1581.BaseClasses)
                                {
                                    if (baseInterfaces != null)
                                    {
                                        foreach (_g474 baseInterface in baseInterfaces)
                                        {
                                            if (pass == ElvaLin_g1581.UserBaseClassMembers)
                                            {
                                                try
                                                {
                                                    ElvaLin_g1761._g1777(baseInterface.ElvaLin_g476, baseInterface._g475, baseInterface._g478);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else if (pass == ElvaLin_g1581.AllClassDefs)
                                            {
                                                try
                                                {
                                                    ElvaLin_g4316._g4317._g147(baseInterface.ElvaLin_g476, baseInterface._g475, interfaceName, baseInterface.ElvaLin_g296);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else if (pass == ElvaLin_g1581.BaseClasses)
                                            {
                                                _g474 reference = new _g474(baseInterface._g475, baseInterface.ElvaLin_g476, baseInterface._g477, baseInterface._g478);
                                                
                                                _g4602 currentType = _g4670._g4317._g3567;
                                                
                                                if (currentType != null)
                                                    currentType._g1077(reference);
                                                
                                                if (App.ElvaLin_g6)
                                                    _g313.ElvaLin_g316(baseInterface._g475);
                                            }
                                        }
                                    }
                                }
                            }

                            break;
                        }
                        case _g1580.RecordHeader:

                            // Records are not registered here; only the line is rewritten, by
                            // _g613._g615 when it opens a block and by ElvaLin_g321._g332
                            // otherwise.
                            if (opensBlock)
                            {
                                _g613._g615(ref line, lines, lineIndex);
                            }
                            else
                                line = ElvaLin_g321._g332(line);

                            break;
                        case _g1580.EnumHeader:
                        {
                            // insideEnum is set in every pass so the body lines that follow are
                            // consumed. typeBraces is not started here, and the first closing line
                            // clears the enum state.
                            insideEnum = true;

                            enumName = _g1622(line);

                            if (enumName.Length > 0 && pass == ElvaLin_g1581.AllClassDefs)
                            {
                                if (App.ElvaLin_g6)
                                    _g313.ElvaLin_g316(enumName);
                                string qualifier = _g4548._g4317.ElvaLin_g3426;
                                
                                string enumFullName;
                                
                                if (qualifier.Length > 0)
                                {
                                    enumFullName = qualifier + "." + enumName;
                                }
                                else
                                {
                                    enumFullName = enumName;
                                }

                                // Each AllClassDefs enum gets a new _g4602 of EnumType without
                                // type parameters, registered by short name.
                                _g4602 dotNetClass = new _g4602(enumName, enumFullName, _g447.EnumType, false, null);
                                _g4670._g4317.ElvaLin_g586(enumName, dotNetClass);

                                // Under App._g23 four members are added, all with a return value:
                                // forValue and valueOf with one required parameter, and getValue
                                // and values with none.
                                if (App._g23 && dotNetClass != null)
                                {
                                    dotNetClass.ElvaLin_g301("forValue", true, 1, 1, false, _g444.UserCode, false, false);
                                    dotNetClass.ElvaLin_g301("getValue", true, 0, 0, false, _g444.UserCode, false, false);
                                    dotNetClass.ElvaLin_g301("values", true, 0, 0, false, _g444.UserCode, false, false);
                                    dotNetClass.ElvaLin_g301("valueOf", true, 1, 1, false, _g444.UserCode, false, false);
                                }
                                if (_g4548._g4317._g3418.Length > 0)
                                    _g4670._g4317.ElvaLin_g1651(enumName);
                                _g580.ElvaLin_g601(_g4548._g4317._g3423, enumName, "");
                                _g1290._g1329(_g4548._g4317._g3423, _g4548._g4317._g3418, enumName, sourceName, sourceTag, true, null);
                            }

                            break;
                        }
                        case _g1580.EventDeclaration:
                        case _g1580.ExplicitEventHeader:
                        {
                            // An explicit event header opens a body whose lines are skipped. A
                            // simple event line is rewritten by _g1544.ElvaLin_g1551 instead.
                            if (kind == _g1580.ExplicitEventHeader)
                            {
                                insideBody = true;
                                bodyDepth = 0;
                            }
                            else
                                _g1544.ElvaLin_g1551(ref line, lines, lineIndex);

                            // The Members pass records the event with its qualifier, whether
                            // _g628._g672 appears, and its type. Two flags come from its access
                            // text: the first is true for _g628._g664 or no access text, the
                            // second only for _g628._g665.
                            if (pass == ElvaLin_g1581.Members)
                            {
                                string eventName;
                                string eventType;
                                ElvaLin_g1646(line, out eventName, out eventType);

                                if (eventName.Length > 0)
                                {
                                    string access = _g1614(line);
                                    _g4670._g4317.ElvaLin_g4686(eventName, _g4548._g4317.ElvaLin_g3426, ElvaLin_g3466._g3520(line, _g628._g672, 0, true) > -1, eventType, access == _g628._g664 || access.Length == 0, access == _g628._g665);
                                }
                            }

                            break;
                        }
                        case _g1580.FieldDeclaration:

                            // Fields are only processed in the Members pass: ElvaLin_g4711 runs
                            // first, then ElvaLin_g4386._g4389 rewrites the line.
                            if (pass == ElvaLin_g1581.Members)
                            {
                                _g4670._g4317.ElvaLin_g4711(line, usingReplacements2, sourceName);
                                ElvaLin_g4386._g4389(ref line, true);
                            }

                            break;
                        case _g1580.UsingDirective:
                        {
                            bool isStatic;
                            string alias;
                            bool isGlobal;
                            string target;
                            // Each using directive adds to the three dictionaries, which are
                            // applied to later lines when App._g22 is set.
                            ElvaLin_g4386._g4393(ref line, usingReplacements1, usingReplacements2, usingReplacements3, out isStatic, out alias, out isGlobal, out target);

                            break;
                        }
                        case _g1580.NamespaceStatement:
                        {
                            // The text after the namespace keyword is passed to _g3414, and
                            // namespaceBraces is started for it.
                            string namespaceName = _g1634(line);
                            _g4548._g4317._g3414(namespaceName);
                            namespaceBraces.ElvaLin_g1696();

                            break;
                        }
                        case _g1580.Other:

                            // Other lines only matter in the Members pass, for lock statements:
                            // the target inside the parentheses goes to _g1290._g1314. A target
                            // equal to _g628.ElvaLin_g676, or starting with "typeof(", is ignored.
                            // A leading _g628.ElvaLin_g676 plus "." is removed, so that constant
                            // followed by ".sync" is passed as "sync".
                            if (pass == ElvaLin_g1581.Members && ElvaLin_g3466.ElvaLin_g3496(line, 0, "lock", true, false, true))
                            {
                                int openParen = line.IndexOf('(');

                                int closeParen = _g410._g418(line, openParen);
                                
                                // An unmatched '(' leaves the lock target unrecorded.
                                if (closeParen > -1)
                                {
                                    string name = _g410.ElvaLin_g416(line, openParen, closeParen);
                                    if (name != _g628.ElvaLin_g676 && !_g1083._g1089(name, "typeof("))
                                    {
                                        if (_g1083._g1089(name, _g628.ElvaLin_g676 + "."))
                                            name = name.Substring((_g628.ElvaLin_g676 + ".").Length);
                                        _g1290._g1314(name);
                                    }
                                }
                            }
                            break;

                    }
                }
                catch (Exception)
                {
                }
            }
        }
        finally
        {
            // Always runs, including after an App._g58 return, so the flag set at the start is
            // cleared.
            App.ElvaLin_g11(false);
            if (traceEnabled)
                ElvaLin_g1741._g1758(sourceName, Environment.TickCount - tickCount, "ASD");
        }
    }

    public static bool _g1588(string pattern)
    {
        if (_g1083._g1087(pattern, '{'))
        {
            _g3238.ElvaLin_g3261(ElvaLin_g481.IsOperatorUnsupportedPattern);
            return true;
        }
        if (_g1083._g1087(pattern, '['))
        {
            _g3238.ElvaLin_g3261(ElvaLin_g481.IsOperatorUnsupportedPattern);
            return true;
        }
        if (_g1083._g1087(pattern, '('))
        {
            // Only a '(' at index 0 with a matching ')' is examined; an unmatched one returns
            // false.
            int closeParen = _g410._g418(pattern, 0);
            
            if (closeParen > -1)
            {
                string inner = _g410.ElvaLin_g416(pattern, 0, closeParen);
                
                if (inner.Length > 0)
                {
                    if (ElvaLin_g3466.ElvaLin_g3516(inner, ',', false).Length > 1)
                    {
                        _g3238.ElvaLin_g3261(ElvaLin_g481.IsOperatorUnsupportedPattern);
                        return true;
                    }
                    else if (App._g15 || App._g24)
                    {
                        if (ElvaLin_g3466._g3520(inner, "@and", 0, true) > -1 || ElvaLin_g3466._g3520(inner, "@or", 0, true) > -1)
                        {
                            _g3238.ElvaLin_g3261(ElvaLin_g481.IsOperatorUnsupportedPattern);
                            return true;
                        }
                    }
                    else if (ElvaLin_g3466._g3520(inner, "and", 0, true) > -1 || ElvaLin_g3466._g3520(inner, "or", 0, true) > -1)
                    {
                        _g3238.ElvaLin_g3261(ElvaLin_g481.IsOperatorUnsupportedPattern);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Classifies a case label. A parenthesised pattern with more than one comma part is a tuple
    /// pattern and returns at once. Otherwise any when clause is cut off. The rest is a type
    /// pattern when it contains a space, passes ElvaLin_g3641._g3712 with ";" appended, and has
    /// text left after the type name read by _g3704. Both outputs are false otherwise.
    /// </summary>
    public static void _g1589(string line, out bool isTypePattern, out bool isTuplePattern)
    {
        isTypePattern = false;
        isTuplePattern = false;
        int caseIndex = _g1083._g1094(line, _g628._g633, 0);
        // The pattern is the text after _g628._g633, trimmed, with trailing ':' and spaces
        // removed. " int n when n > 0:" becomes "int n when n > 0".
        string pattern = line.Substring(caseIndex + _g628._g633.Length).TrimStart().TrimEnd(':', ' ');
        
        if (_g1083._g1087(pattern, '('))
        {
            int closeParen = _g410._g418(pattern, 0);
            if (closeParen > -1)
            {
                string inner = _g410.ElvaLin_g416(pattern, 0, closeParen);
                if (inner.Length > 0 && ElvaLin_g3466.ElvaLin_g3516(inner, ',', false).Length > 1)
                {
                    isTuplePattern = true;
                    return;
                }
            }
        }

        string whenKeyword;
        if (App._g15)
        {
            whenKeyword = "@when";
        }
        else
        {
            whenKeyword = "when";
        }

        int whenIndex = ElvaLin_g3466._g3520(pattern, whenKeyword, 0, true);
        // The clause is only cut when text follows the when keyword, so a pattern that merely ends
        // with that word keeps it. The example above becomes "int n".
        if (whenIndex > -1 && pattern.Substring(whenIndex + whenKeyword.Length).TrimStart().TrimEnd(':', ' ').Length > 0)
            pattern = pattern.Substring(0, whenIndex).TrimEnd();
        
        bool declarationFlag;
        // A pattern without a space, such as a constant, cannot be a type pattern.
        if (pattern.IndexOf(' ') <= -1 || !ElvaLin_g3641._g3712(pattern + ";", out declarationFlag))
            return;
        
        string typeName = ElvaLin_g3641._g3704(pattern, -1, _g3639.None);
        
        // If _g3704 reads "int" from "int n", "n" remains and isTypePattern is set. A bare type
        // leaves nothing after it and returns false.
        if (typeName.Length <= 0 || pattern.Substring(typeName.Length).TrimStart().Length <= 0)
            return;
        
        isTypePattern = true;
    }

    /// <summary>
    /// Decides whether a += line (AddEventHandler) or a -= line changes an event handler. When the
    /// operator is followed by _g3119._g3155, the argument list of that expression is checked
    /// against several tests. Otherwise the text after the operator is tested as a handler name. A
    /// line that passes no test returns false.
    /// </summary>
    public static bool _g1590(string line, _g1579 operation, bool acceptSingleArgument)
    {
        string operatorText;
        if (operation == _g1579.AddEventHandler)
        {
            operatorText = "+=";
        }
        else
        {
            operatorText = "-=";
        }
        // A line without the operator is rejected before any further search.
        if (ElvaLin_g3466._g3519(line, operatorText, 0, false, true) == -1)
            return false;
        
        // Four spellings are tried in turn: with and without a space after the operator, and with
        // or without a space before a '(' placed ahead of _g3119._g3155.
        int operatorIndex = ElvaLin_g3466._g3519(line, operatorText + " " + _g3119._g3155, 0, false, true);
        
        if (operatorIndex == -1)
            operatorIndex = ElvaLin_g3466._g3519(line, operatorText + _g3119._g3155, 0, false, true);

        if (operatorIndex == -1)
            operatorIndex = ElvaLin_g3466._g3519(line, operatorText + " (" + _g3119._g3155, 0, false, true);

        if (operatorIndex == -1)
            operatorIndex = ElvaLin_g3466._g3519(line, operatorText + "(" + _g3119._g3155, 0, false, true);

        if (operatorIndex > -1)
        {
            int newIndex = ElvaLin_g3466._g3520(line, _g3119._g3155, operatorIndex, true);
            int openParen = line.IndexOf('(', newIndex);

            if (openParen > -1)
            {
                int arity = 0;
                int closeParen = _g410._g418(line, openParen);
                // An unmatched '(' is accepted at once.
                if (closeParen == -1)
                    return true;
                
                string arguments = _g410.ElvaLin_g416(line, openParen, closeParen);
                
                // An empty argument list falls through to false.
                if (arguments.Length > 0)
                {
                    string target = line.Substring(0, operatorIndex).Trim();
                    
                    string targetName;
                    string targetTypeArguments;
                    string targetRemainder;
                    // When the left side parses through _g3930._g148 and ElvaLin_g4721._g243
                    // accepts its name and arity, the line is rejected.
                    if (_g3930._g148(target, out targetName, out targetTypeArguments, out targetRemainder, false, false) && ElvaLin_g4721._g243(targetName, _g3019._g3028(targetTypeArguments)))
                        return false;

                    // With acceptSingleArgument set, any single argument is enough.
                    if (acceptSingleArgument && ElvaLin_g3466.ElvaLin_g3516(arguments, ',', false).Length == 1)
                        return true;
                    
                    int afterNew = newIndex + _g628._g657.Length;

                    string typeName = _g3047._g3057(line, afterNew);
                    
                    int afterType = _g1083._g1094(line, typeName, afterNew) + typeName.Length;

                    // For a generic type after _g3119._g3155, the arity is counted from its
                    // angle-bracket text. An unmatched '<' rejects the line.
                    if (ElvaLin_g3466._g3535(line, afterType) == '<')
                    {
                        int openAngle = line.IndexOf('<', afterType);
                        int closeAngle = _g410._g440(line, openAngle);
                        if (closeAngle > -1)
                            arity = _g3019._g3028(line.Substring(openAngle, 1 + closeAngle - openAngle));
                        else
                            return false;
                    }

                    // The line is accepted when the created type passes ElvaLin_g4721._g243, when
                    // its name matches "EventHandler" through ElvaLin_g1091, or when
                    // _g4670._g4317._g3627 accepts the argument text.
                    if (ElvaLin_g4721._g243(typeName, arity) || _g1083.ElvaLin_g1091(typeName, "EventHandler"))
                        return true;

                    if (_g4670._g4317._g3627(arguments))
                        return true;
                    
                    // Last, the argument is compared with the event name taken from the target.
                    // For an event named "Clicked" the argument may match "Clicked", "Click" (two
                    // letters shorter) or "Clicke" (one letter shorter).
                    string eventName = _g3047._g3053(target, -1);
                    
                    if (_g1083.ElvaLin_g1091(arguments, eventName))
                        return true;
                    
                    if (_g1083.ElvaLin_g1091(eventName, "ed") && eventName.Length > 2 && (_g1083.ElvaLin_g1091(arguments, eventName.Substring(0, eventName.Length - 2)) || _g1083.ElvaLin_g1091(arguments, eventName.Substring(0, eventName.Length - 1))))
                        return true;
                }
            }
        }
        else
        {
            operatorIndex = ElvaLin_g3466._g3519(line, operatorText, 0, false, true);
            
            // Without _g3119._g3155, the operator must have text after it and must not sit inside
            // round parentheses.
            if (operatorIndex > -1 && operatorIndex + operatorText.Length < line.Length && !_g410._g429(line, operatorIndex, _g408.Round))
            {
                // An '=' before the operator's own '=' rejects the line. The first '=' must be the
                // one at operatorIndex + 1.
                if (line.IndexOf('=') < operatorIndex + 1)
                    return false;
                
                string handler = line.Substring(operatorIndex + operatorText.Length).Trim();
                
                if (acceptSingleArgument && _g3047._g3052(handler))
                    return true;
                
                string handlerName = _g3047._g3057(handler, 0);
                
                // A plain name is accepted when it is the whole handler text apart from trailing
                // ';', spaces and ')', _g3627 accepts it, and _g1655 does not.
                if (handlerName.Length > 0 && handlerName == handler.TrimEnd(';', ' ', ')') && _g4670._g4317._g3627(handlerName) && !_g4670._g4317._g1655(handlerName))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports deconstruction for a line that starts with a parenthesised list, or with "var (",
    /// whose matching ')' is followed by an '=' that does not begin "=&gt;". A list whose first
    /// part contains a space, as in "(int a, int b) = t", is a declaration, and "(a, b) = t" is an
    /// assignment. "var (a, b) = t" is always a declaration. Returns true only after a report.
    /// </summary>
    public static bool ElvaLin_g1591(string line)
    {
        if (ElvaLin_g3466.ElvaLin_g3496(line, 0, '(', true))
        {
            int openParen = line.IndexOf('(');
            int closeParen = _g410._g418(line, openParen);
            if (closeParen > -1 && closeParen + 1 < line.Length && ElvaLin_g3466._g3535(line, closeParen + 1) == '=' && !ElvaLin_g3466.ElvaLin_g3496(line, closeParen + 1, "=>", true, true, true))
            {
                string inner = _g410.ElvaLin_g416(line, openParen, closeParen);
                // An empty "()" is not reported.
                if (inner.Length > 0)
                {
                    if (ElvaLin_g3466.ElvaLin_g3516(inner, ',', false)[0].Trim().Contains(" "))
                        _g3238.ElvaLin_g3261(ElvaLin_g481.DeconstructionDeclarations);
                    else
                        _g3238.ElvaLin_g3261(ElvaLin_g481.DeconstructionAssignments);
                    
                    return true;
                }
            }
        }
        else if (ElvaLin_g3466.ElvaLin_g3496(line, 0, "var", true, true, true) && ElvaLin_g3466._g3535(line.TrimStart(), "var".Length) == '(')
        {
            int openParen = line.IndexOf('(');
            int closeParen = _g410._g418(line, openParen);
            if (closeParen > -1 && closeParen + 1 < line.Length && ElvaLin_g3466._g3535(line, closeParen + 1) == '=' && !ElvaLin_g3466.ElvaLin_g3496(line, closeParen + 1, "=>", true, true, true))
            {
                _g3238.ElvaLin_g3261(ElvaLin_g481.DeconstructionDeclarations);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets at most one flag for a statement line. Braces are tested first. Inside a switch only
    /// braces are recognized, and any other line returns with recognized false. Keywords are
    /// compared against the whole trimmed text, so "else if (x)" does not set isElse. _g628._g669
    /// and _g628._g677 are recognized without a flag of their own.
    /// </summary>
    public static void _g1592(string line, bool insideSwitch, out bool recognized, out bool isTry, out bool isCatch, out bool isFinally, out bool isElse, out bool isDo, out bool isChecked, out bool isUnchecked, out bool isUnsafe, out bool isOpenBrace, out bool isCloseBrace, out bool isBreak, out bool isContinue)
    {
        // Trailing ';' and spaces are removed first, so a terminator never prevents a keyword
        // match.
        string trimmed = line.TrimEnd(';', ' ').Trim();
        recognized = true;
        isTry = false;
        isCatch = false;
        isFinally = false;
        isElse = false;
        isDo = false;
        isChecked = false;
        isUnchecked = false;
        isUnsafe = false;
        isOpenBrace = false;
        isCloseBrace = false;
        isBreak = false;
        isContinue = false;
        if (trimmed == "{")
        {
            isOpenBrace = true;
            return;
        }
        if (_g1083._g1087(trimmed, '}'))
        {
            if (trimmed.Length == 1)
            {
                isCloseBrace = true;
                return;
            }
            // Outside a switch, a line starting with '}' is a closing brace unless "while" follows
            // it, as in "} while (x);". Such a line goes on to the keyword comparisons below.
            if (!insideSwitch)
            {
                int braceIndex = trimmed.IndexOf('}');
                if (!ElvaLin_g3466.ElvaLin_g3496(trimmed.Substring(braceIndex + 1).TrimStart(), 0, "while", false, false, true))
                {
                    isCloseBrace = true;
                    return;
                }
            }
        }
        if (insideSwitch)
        {
            recognized = false;
            return;
        }
        if (trimmed == _g628._g640)
            isElse = true;
        else if (trimmed == _g628._g669)
        {
        }
        else if (trimmed == _g628._g680)
            isTry = true;
        else if (trimmed == _g628._g634)
            isCatch = true;
        else if (trimmed == _g628._g647)
            isFinally = true;
        else if (trimmed == _g628._g639)
            isDo = true;
        else if (trimmed == _g628._g632)
            isBreak = true;
        else if (trimmed == _g628._g637)
            isContinue = true;
        else if (trimmed == _g628._g677)
        {
        }
        else if (trimmed == "checked")
            isChecked = true;
        else if (trimmed == "unchecked")
            isUnchecked = true;
        else if (trimmed == "unsafe")
            isUnsafe = true;
        else
            recognized = false;
    }

    /// <summary>
    /// Picks a _g1580 kind for one line; earlier tests win. Block-opening lines are tested for
    /// record, class, struct, interface, explicit event, enum, namespace and method headers. Other
    /// lines are tested for record, event, abstract method, partial method, automatic property, API
    /// declaration, delegate and using directive, then by a field heuristic. parenthesizedType is
    /// set only for fields whose type ends in ')', with or without brackets after it.
    /// </summary>
    public static _g1580 _g1593(string line, bool opensBlock, string typeName, out bool parenthesizedType)
    {
        parenthesizedType = false;
        // The line is normalized by _g3019._g3030, and under App._g15 also by ElvaLin_g3031,
        // before any test. It is a by-value copy, so the caller's string is unchanged.
        _g3019._g3030(ref line);
        if (App._g15)
            _g3019.ElvaLin_g3031(ref line);
        if (_g1598(line, opensBlock))
            return _g1580.RecordHeader;
        
        if (opensBlock)
        {
            if (ElvaLin_g1596(line))
                return _g1580.ClassHeader;
            if (_g1597(line))
                return _g1580.StructureHeader;
            if (_g1599(line))
                return _g1580.InterfaceHeader;
            if (ElvaLin_g1601(line))
                return _g1580.ExplicitEventHeader;
            if (_g1600(line))
                return _g1580.EnumHeader;
            if (ElvaLin_g3466.ElvaLin_g3496(line, 0, _g628.ElvaLin_g656 + " ", true, true, true))
                return _g1580.NamespaceStatement;
            // Only a block-opening line can be a MethodHeader; a line that opens no block takes
            // the other branch.
            if (ElvaLin_g1606(line, typeName))
                return _g1580.MethodHeader;
        }
        else
        {
            if (ElvaLin_g1601(line))
                return _g1580.EventDeclaration;
            if (IsAbstractMethodHeader(line))
                return _g1580.AbstractMethodHeader;
            if (IsPartialMethodDefinition(line))
                return _g1580.PartialMethodDefinition;
            if (IsAutomaticProperty(line))
                return _g1580.AutomaticProperty;
            if (IsApiDeclaration(line))
                return _g1580.APIDeclaration;
            if (_g1602(line))
                return _g1580.DelegateDeclaration;
            // A line starting with "using " is a directive unless its compacted form starts with
            // "using(".
            if (ElvaLin_g3466.ElvaLin_g3496(line, 0, "using ", true, true, true) && !ElvaLin_g3466.ElvaLin_g3496(_g1083._g1084(line), 0, "using(", true, true, true))
                return _g1580.UsingDirective;
            // From here the line is judged as a possible field. The name is the qualified word
            // before the first '=' or, without one, the last word.
            line = line.Trim().TrimEnd(';', ' ');
            int equalsIndex = ElvaLin_g3466._g3519(line, '=', 0);
            string name;
            int nameIndex = -1;

            if (equalsIndex > -1)
            {
                name = _g3047._g3054(line, equalsIndex - 1);
                // When the whole left side of '=' is a single name, as in "count = 5", the line is
                // Other.
                if (name == line.Substring(0, equalsIndex).Trim())
                    return _g1580.Other;
                if (name.Length > 0)
                    nameIndex = _g1083.ElvaLin_g1096(line, name, equalsIndex - 1);
            }
            else
            {
                name = _g3047._g3054(line, -1);
                if (name.Length > 0)
                    nameIndex = _g1083.ElvaLin_g1096(line, name);
            }

            int parenIndex = ElvaLin_g3466._g3519(line, '(', 0);
            // Without a '(', a line that is a single name is Other, while "int count" has text
            // before the name and is a field.
            if (parenIndex == -1)
            {
                if (_g3047._g3054(line, -1) == line)
                    return _g1580.Other;
                return _g1580.FieldDeclaration;
            }
            // A name preceded by ')' has a parenthesised type, as in "(int a, int b) pair". A name
            // preceded by "[...]" whose '[' follows ')' has an array of such a type.
            if (nameIndex > 0)
            {
                char previous = ElvaLin_g3466._g3537(line, nameIndex - 1);
                if (previous == ')')
                {
                    parenthesizedType = true;
                    return _g1580.FieldDeclaration;
                }
                if (previous == ']')
                {
                    int closeBracket = line.LastIndexOf(']', nameIndex - 1);
                    int openBracket = _g410._g428(line, closeBracket);
                    if (openBracket > 0)
                    {
                        previous = ElvaLin_g3466._g3537(line, openBracket - 1);
                        if (previous == ')')
                        {
                            parenthesizedType = true;
                            return _g1580.FieldDeclaration;
                        }
                    }

                }
            }
            // An '=' before the first '(' means the parentheses belong to the initializer, as in
            // "Foo x = Bar()", so the line is still a field. Otherwise it is Other.
            if (equalsIndex > -1 && equalsIndex < parenIndex)
                return _g1580.FieldDeclaration;
        }
        return _g1580.Other;
    }

    /// <summary>
    /// True for the event, field, delegate and explicit-event kinds; every other kind gives false.
    /// </summary>
    public static bool _g1594(_g1580 kind)
    {
        switch (kind)
        {
            case _g1580.EventDeclaration:
            case _g1580.FieldDeclaration:
            case _g1580.DelegateDeclaration:
            case _g1580.ExplicitEventHeader:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// True for the method-like kinds, automatic properties and API declarations included; every
    /// other kind gives false.
    /// </summary>
    public static bool _g1595(_g1580 kind)
    {
        switch (kind)
        {
            case _g1580.AbstractMethodHeader:
            case _g1580.MethodHeader:
            case _g1580.PartialMethodDefinition:
            case _g1580.APIDeclaration:
            case _g1580.AutomaticProperty:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// True when _g628._g635 appears as a keyword not directly preceded by ':'. At index 0 the
    /// character before it is not read.
    /// </summary>
    public static bool ElvaLin_g1596(string line)
    {
        int keywordIndex = ElvaLin_g3466._g3520(line, _g628._g635, 0, true);
        if (keywordIndex > -1)
        {
            if (keywordIndex == 0 || ElvaLin_g3466._g3537(line, keywordIndex - 1) != ':')
                return true;
        }
        return false;
    }

    /// <summary>
    /// The same test as ElvaLin_g1596, for _g628._g673.
    /// </summary>
    public static bool _g1597(string line)
    {
        int keywordIndex = ElvaLin_g3466._g3520(line, _g628._g673, 0, true);
        if (keywordIndex > -1)
        {
            if (keywordIndex == 0 || ElvaLin_g3466._g3537(line, keywordIndex - 1) != ':')
                return true;
        }
        return false;
    }

    /// <summary>
    /// A record header has "record" as a keyword, but not right after "class", "struct", "enum" or
    /// "interface". A block-opening line needs a name after "record". Otherwise, under App._g15 the
    /// line minus trailing ';' must end in ')', and in the other syntax it must end in ");", as in
    /// "record Point(int X, int Y);".
    /// </summary>
    public static bool _g1598(string line, bool opensBlock)
    {
        int recordIndex = ElvaLin_g3466._g3520(line, "record", 0, true);
        if (recordIndex > -1 && ElvaLin_g3466._g3520(line, "class record", 0, true) == -1 && ElvaLin_g3466._g3520(line, "struct record", 0, true) == -1 && ElvaLin_g3466._g3520(line, "enum record", 0, true) == -1 && ElvaLin_g3466._g3520(line, "interface record", 0, true) == -1)
        {
            if (opensBlock)
            {
                int afterRecord = recordIndex + "record".Length;
                if (_g3047._g3057(line, afterRecord).Length > 0)
                    return true;
            }
            else if (App._g15)
            {
                if (_g1083._g1088(line.TrimEnd(';'), ')'))
                    return true;
            }
            else if (_g1083.ElvaLin_g1091(line, ");"))
                return true;
        }
        return false;
    }

    /// <summary>
    /// True when _g628._g654 appears as a keyword anywhere in the line.
    /// </summary>
    public static bool _g1599(string line)
    {
        if (ElvaLin_g3466._g3520(line, _g628._g654, 0, true) > -1)
            return true;
        return false;
    }

    /// <summary>
    /// True when _g628._g642 appears as a keyword anywhere in the line.
    /// </summary>
    public static bool _g1600(string line)
    {
        if (ElvaLin_g3466._g3520(line, _g628._g642, 0, true) > -1)
            return true;
        return false;
    }

    /// <summary>
    /// True when "event" appears as a keyword anywhere. It drives both the event-declaration and
    /// the explicit-event-header kinds.
    /// </summary>
    public static bool ElvaLin_g1601(string line)
    {
        if (ElvaLin_g3466._g3520(line, "event", 0, true) > -1)
            return true;
        return false;
    }

    /// <summary>
    /// True when "delegate" appears as a keyword. _g1593 tests it after the property and API forms,
    /// so a line matching those is classed by them first.
    /// </summary>
    public static bool _g1602(string line)
    {
        if (ElvaLin_g3466._g3520(line, "delegate", 0, true) > -1)
            return true;
        return false;
    }

    /// <summary>
    /// True when _g628._g629 appears and _g628._g635 is either absent or preceded by ':'. A header
    /// with both keywords is not taken as an abstract method.
    /// </summary>
    private static bool IsAbstractMethodHeader(string line)
    {
        if (ElvaLin_g3466._g3520(line, _g628._g629, 0, true) > -1)
        {
            int classIndex = ElvaLin_g3466._g3520(line, _g628._g635, 0, true);
            if (classIndex == -1 || ElvaLin_g3466._g3537(line, classIndex - 1) == ':')
                return true;
        }
        return false;
    }

    /// <summary>
    /// True when "partial" is followed by text not starting with ';' or '=' and _g628._g635 is
    /// absent. "int partial;" and "partial=1" are rejected.
    /// </summary>
    private static bool IsPartialMethodDefinition(string line)
    {
        int partialIndex = ElvaLin_g3466._g3520(line, "partial", 0, true);
        if (partialIndex > -1)
        {
            int afterPartial = partialIndex + "partial".Length;
            if (afterPartial == line.Length || ElvaLin_g3466._g3535(line, afterPartial) == ';' || ElvaLin_g3466._g3535(line, afterPartial) == '=')
                return false;
            
            if (ElvaLin_g3466._g3520(line, _g628._g635, 0, true) == -1)
                return true;
        }
        return false;
    }

    /// <summary>
    /// True when _g628._g644 appears and a '(' follows it.
    /// </summary>
    private static bool IsApiDeclaration(string line)
    {
        int externIndex = ElvaLin_g3466._g3520(line, _g628._g644, 0, true);
        if (externIndex > -1 && ElvaLin_g3466._g3519(line, '(', externIndex) > externIndex)
            return true;
        return false;
    }

    /// <summary>
    /// Decides whether a block-opening line is a method header. An unmatched '(' gives false. A
    /// single word before '(' returns true when it equals the type name or '~' plus it; without a
    /// type name, a leading '~' returns true and a control-flow header false. Otherwise the line is
    /// a method unless it ends in ';'. Several words are a method unless they are
    /// _g628.ElvaLin_g641 or "await foreach", or contain '=' without _g628._g660. Without '(', any
    /// line containing a space counts.
    /// </summary>
    public static bool ElvaLin_g1606(string line, string typeName)
    {
        int parenIndex = ElvaLin_g3466._g3519(line, '(', 0);
        if (parenIndex > -1)
        {
            if (_g410._g418(line, parenIndex) == -1)
                return false;
            string beforeParen = line.Substring(0, parenIndex).Trim();
            
            if (beforeParen.IndexOf(' ') == -1)
            {
                if (typeName.Length > 0)
                {
                    if (beforeParen == typeName)
                        return true;
                    else if (beforeParen == "~" + typeName || beforeParen == "~ " + typeName)
                        return true;
                }
                else
                {
                    if (_g1083._g1087(beforeParen, '~'))
                        return true;
                    if (_g1625(line))
                        return false;
                }

                if (_g1083._g1088(line, ';'))
                    return false;
                return true;
            }
            else if (beforeParen == _g628.ElvaLin_g641)
                return false;
            else if (beforeParen == "await foreach")
                return false;
            else if (beforeParen.IndexOf('=') > -1 && _g1083._g1094(beforeParen, _g628._g660) == -1)
                return false;
            return true;
        }
        if (line.Trim().IndexOf(' ') == -1)
            return false;
        return true;
    }

    /// <summary>
    /// True when the first parenthesised list is followed by another '(' with no "where" before it.
    /// When no second '(' follows, it is true when the text before the first '(' passes
    /// _g3119._g3140 or _g3119._g3148. A ':' right after the list, an unmatched '(' or no text
    /// after it gives false, as does a leading "(Of " under App._g15. "M(a) N(b)" is true; "M(a)
    /// where T : new()" is false.
    /// </summary>
    public static bool _g1607(string line)
    {
        int openParen = line.IndexOf('(');
        if (openParen > -1)
        {
            if (App._g15 && ElvaLin_g3466.ElvaLin_g3496(line, openParen, "(Of ", false, true, true))
                return false;
            
            int closeParen = _g410._g418(line, openParen);
            
            if (closeParen > -1 && closeParen + 1 < line.Length)
            {
                if (ElvaLin_g3466._g3535(line, closeParen + 1) == ':')
                    return false;
                
                int nextParen = line.IndexOf('(', closeParen + 1);
                
                if (nextParen > -1)
                {
                    int whereIndex = ElvaLin_g3466._g3520(line, "where", closeParen + 1, true);
                    if (whereIndex == -1 || whereIndex > nextParen)
                        return true;
                }
                else
                {
                    string beforeParen = line.Substring(0, openParen).Trim();
                    if (_g3119._g3140(beforeParen) || _g3119._g3148(beforeParen))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when _g628._g668 appears as a keyword before the first '(' or, in a line without '(',
    /// anywhere.
    /// </summary>
    public static bool _g1608(string line)
    {
        int openParen = line.IndexOf('(');
        if (openParen > -1)
        {
            if (ElvaLin_g3466._g3520(line.Substring(0, openParen), _g628._g668, 0, true) > -1)
                return true;
        }
        else if (ElvaLin_g3466._g3520(line, _g628._g668, 0, true) > -1)
            return true;
        return false;
    }

    /// <summary>
    /// Joins qualifier and name and tries three sources in turn: _g4670._g4317._g1652, then _g117
    /// and ElvaLin_g116 of ElvaLin_g4316._g4317 with the arity. The first hit wins, and null means
    /// none matched. Qualifier "A.B" with name "C" gives "A.B.C"; an empty qualifier gives "C".
    /// </summary>
    public static List<string> _g595(string qualifier, int arity, string name)
    {
        List<string> result;
        string fullName = (qualifier.Length > 0 ? qualifier + "." : "") + name;
        if (_g4670._g4317._g1652(fullName, out result))
            return result;
        if (ElvaLin_g4316._g4317._g117(fullName, arity, out result))
            return result;
        if (ElvaLin_g4316._g4317.ElvaLin_g116(fullName, arity, out result))
            return result;
        return null;
    }

    /// <summary>
    /// Reports ThrowExpression when _g628._g677 appears with other text before it on the line.
    /// </summary>
    public static void _g1609(string line)
    {
        int throwIndex = ElvaLin_g3466._g3520(line, _g628._g677, 0, true);
        if (throwIndex > -1 && line.Substring(0, throwIndex).Trim().Length > 0)
            _g3238.ElvaLin_g3261(ElvaLin_g481.ThrowExpression);
    }

    /// <summary>
    /// True when "this[" appears as a keyword, or under App._g15 also when "Me[" does.
    /// </summary>
    public static bool _g1610(string line)
    {
        bool isIndexer = ElvaLin_g3466._g3520(line, "this[", 0, true) > -1;
        if (!isIndexer && App._g15)
            isIndexer = ElvaLin_g3466._g3520(line, "Me[", 0, true) > -1;
        return isIndexer;
    }

    /// <summary>
    /// True when a method-like header has text other than access modifiers before its name. Headers
    /// with _g628._g685, no name or no parameter list give false. "int Count()" leaves prefix "int"
    /// and gives true. "Foo()" has its name at 0 and "~Foo()" leaves only "~", so both give false.
    /// </summary>
    public static bool ElvaLin_g1611(string line)
    {
        if (ElvaLin_g3466._g3520(line, _g628._g685, 0, true) > -1)
            return false;
        
        _g3019._g3030(ref line);
        string methodName = _g1635(line);
        
        if (methodName.Length == 0)
            return false;
        
        string access = _g1614(line);
        // The access text is removed first so it is not counted as a prefix: "public Foo()" leaves
        // only a space and still gives false.
        if (access.Length > 0)
            line = line.Replace(access, "");
        
        int openParen = _g1627(line);
        if (openParen == -1)
            return false;
        
        int nameIndex = _g1083.ElvaLin_g1096(line, methodName, openParen);
        if (nameIndex == 0)
            return false;
        
        string prefix = line.Substring(0, nameIndex).Trim();
        if (prefix.Length > 0 && prefix != "~")
            return true;

        return false;
    }

    /// <summary>
    /// True when _g628._g629 is absent, the line has a ';', and its compacted form ends with
    /// _g628._g650 or _g628.ElvaLin_g671 followed by ";}". It is also true when either is followed
    /// by ";}=".
    /// </summary>
    private static bool IsAutomaticProperty(string line)
    {
        if (ElvaLin_g3466._g3520(line, _g628._g629, 0, true) == -1 && line.IndexOf(';') > -1)
        {
            string compact = _g1083._g1084(line);
            if (_g1083.ElvaLin_g1091(compact, _g628._g650 + ";}") || _g1083.ElvaLin_g1091(compact, _g628.ElvaLin_g671 + ";}"))
                return true;
            if (_g1083._g1094(compact, _g628._g650 + ";}=") > -1 || _g1083._g1094(compact, _g628.ElvaLin_g671 + ";}=") > -1)
                return true;
        }
        return false;
    }

    /// <summary>
    /// True when _g628._g660 appears as a keyword.
    /// </summary>
    public static bool _g1613(string line)
    {
        return ElvaLin_g3466._g3520(line, _g628._g660, 0, true) > -1;
    }

    /// <summary>
    /// Returns the access text found in the line, or "" when none appears. ElvaLin_g666 and the
    /// two-word combinations are checked before the single words, so a combination is returned
    /// whole.
    /// </summary>
    public static string _g1614(string line)
    {
        if (ElvaLin_g3466._g3520(line, _g628.ElvaLin_g666, 0, true) > -1)
            return _g628.ElvaLin_g666;
        if (ElvaLin_g3466._g3520(line, _g628._g665 + " " + _g628._g655, 0, true) > -1)
            return _g628._g665 + " " + _g628._g655;
        if (ElvaLin_g3466._g3520(line, _g628._g664 + " " + _g628._g665, 0, true) > -1)
            return _g628._g664 + " " + _g628._g665;
        if (ElvaLin_g3466._g3520(line, _g628._g665, 0, true) > -1)
            return _g628._g665;
        if (ElvaLin_g3466._g3520(line, _g628._g655, 0, true) > -1)
            return _g628._g655;
        if (ElvaLin_g3466._g3520(line, _g628._g664, 0, true) > -1)
            return _g628._g664;
        return "";
    }

    /// <summary>
    /// True when any of the four access keywords appears.
    /// </summary>
    public static bool _g1615(string line)
    {
        return ElvaLin_g3466._g3520(line, _g628.ElvaLin_g666, 0, true) > -1 || ElvaLin_g3466._g3520(line, _g628._g665, 0, true) > -1 || ElvaLin_g3466._g3520(line, _g628._g655, 0, true) > -1 || ElvaLin_g3466._g3520(line, _g628._g664, 0, true) > -1;
    }

    /// <summary>
    /// True when the line has no access text or only _g628._g664.
    /// </summary>
    public static bool ElvaLin_g1616(string line)
    {
        string access = _g1614(line);
        if (access.Length == 0)
            return true;
        if (access == _g628._g664)
            return true;
        return false;
    }

    /// <summary>
    /// Finds the ':' that starts a base list, or -1. A colon after a dotted word, or after a word
    /// that follows "where", is skipped. In "class A&lt;T&gt; where T : C" the only colon belongs
    /// to the constraint, so -1 is returned.
    /// </summary>
    public static int _g1617(string line)
    {
        int colonIndex = -1;
        while ((colonIndex = ElvaLin_g3466._g3519(line, ':', colonIndex + 1)) > -1)
        {
            string word = _g3047._g3054(line, colonIndex - 1);

            if (word.IndexOf('.') == -1 && _g3047._g3053(line, colonIndex - word.Length - 1 - 1) != "where")
            {
                break;
            }
        }
        return colonIndex;
    }

    /// <summary>
    /// Returns what _g3053 reads before the first '='. Without one, it reads from the end of the
    /// line after trailing ';' is removed.
    /// </summary>
    public static string _g1618(string line)
    {
        int equalsIndex = ElvaLin_g3466._g3519(line, '=', 0);
        if (equalsIndex > -1)
            return _g3047._g3053(line, equalsIndex - 1);
        
        line = line.TrimEnd(';');
        
        return _g3047._g3053(line, -1);
    }

    /// <summary>
    /// Returns the word that ElvaLin_g3056 reads one character after the _g628._g635 keyword, or ""
    /// when the keyword followed by a space is absent.
    /// </summary>
    public static string _g1619(string line)
    {
        if (ElvaLin_g3466._g3520(line, _g628._g635 + " ", 0, true) > -1)
        {
            int nameIndex = ElvaLin_g3466._g3520(line, _g628._g635 + " ", 0, true) + _g628._g635.Length + 1;
            return _g3047.ElvaLin_g3056(line, nameIndex);
        }
        return "";
    }

    /// <summary>
    /// The same extraction for _g628._g673.
    /// </summary>
    public static string _g1620(string line)
    {
        if (ElvaLin_g3466._g3520(line, _g628._g673 + " ", 0, true) > -1)
        {
            int nameIndex = ElvaLin_g3466._g3520(line, _g628._g673 + " ", 0, true) + _g628._g673.Length + 1;
            return _g3047.ElvaLin_g3056(line, nameIndex);
        }
        return "";
    }

    /// <summary>
    /// The same extraction for _g628._g654.
    /// </summary>
    public static string ElvaLin_g1621(string line)
    {
        if (ElvaLin_g3466._g3520(line, _g628._g654 + " ", 0, true) > -1)
        {
            int nameIndex = ElvaLin_g3466._g3520(line, _g628._g654 + " ", 0, true) + _g628._g654.Length + 1;
            return _g3047.ElvaLin_g3056(line, nameIndex);
        }
        return "";
    }

    /// <summary>
    /// Same as the single-argument overload, and also sets isGeneric when the character right after
    /// the name is '&lt;'.
    /// </summary>
    public static string ElvaLin_g1621(string line, out bool isGeneric)
    {
        if (ElvaLin_g3466._g3520(line, _g628._g654 + " ", 0, true) > -1)
        {
            int nameIndex = ElvaLin_g3466._g3520(line, _g628._g654 + " ", 0, true) + _g628._g654.Length + 1;
            string name = _g3047.ElvaLin_g3056(line, nameIndex);
            if (ElvaLin_g3466._g3535(line, nameIndex + name.Length) == '<')
                isGeneric = true;
            else
                isGeneric = false;
            return name;
        }
        isGeneric = false;
        return "";
    }

    /// <summary>
    /// Returns the word before the first ':' (the underlying-type clause), or the last word when
    /// there is no colon.
    /// </summary>
    public static string _g1622(string line)
    {
        int colonIndex = ElvaLin_g3466._g3519(line, ':', 0);
        if (colonIndex > -1)
            return _g3047._g3053(line, colonIndex - 1);
        return _g3047._g3053(line, -1);
    }

    /// <summary>
    /// Matches the last ')' back to its '('. If '&gt;' comes right before the '(', the
    /// type-parameter list is skipped too. "delegate void Handler&lt;T&gt;(T item);" gives
    /// "Handler". A line without ')' gives "".
    /// </summary>
    public static string _g1623(string line)
    {
        int closeParen = line.LastIndexOf(')');
        if (closeParen == -1)
            return "";
        int openParen = _g410._g423(line, closeParen);
        if (ElvaLin_g3466._g3537(line, openParen - 1) == '>')
        {
            int closeAngle = line.LastIndexOf('>', openParen - 1);
            int openAngle = _g410._g423(line, closeAngle);
            return _g3047._g3054(line, openAngle - 1);
        }
        return _g3047._g3054(line, openParen - 1);
    }

    /// <summary>
    /// Returns the type-parameter text found the same way, "&lt;T&gt;" in that example, or "" when
    /// the list is not generic.
    /// </summary>
    public static string _g1624(string line)
    {
        int closeParen = line.LastIndexOf(')');
        if (closeParen == -1)
            return "";
        int openParen = _g410._g423(line, closeParen);
        if (ElvaLin_g3466._g3537(line, openParen - 1) == '>')
        {
            int closeAngle = line.LastIndexOf('>', openParen - 1);
            int openAngle = _g410._g423(line, closeAngle);
            return line.Substring(openAngle, 1 + closeAngle - openAngle);
        }
        return "";
    }

    /// <summary>
    /// True for control-flow and accessor headers. The text before the first '(' is compared with a
    /// fixed keyword set. Lines starting with _g628._g650 or ElvaLin_g671 count unless followed by
    /// ';'. Lines starting with the other listed keywords, "add" or "remove", and the whole lines
    /// "checked", "unchecked" and "unsafe", also count. Lines shorter than two characters fail the
    /// prefix tests.
    /// </summary>
    public static bool _g1625(string line)
    {
        int parenIndex = line.IndexOf('(');
        if (parenIndex > -1)
        {
            switch (line.Substring(0, parenIndex).Trim())
            {
                case "if":
                case "else if":
                case "foreach":
                case "for":
                case "while":
                case "catch":
                case "using":
                case "fixed":
                case "switch":
                case "lock":
                    return true;
                default:
                    break;
            }
        }
        string trimmed = line.Trim();
        if (trimmed.Length >= 2)
        {

            if (ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, _g628._g650, false, false, true))
                return !ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, _g628._g650 + ";", false, false, true);
            
            if (ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, _g628.ElvaLin_g671, false, false, true))
                return !ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, _g628.ElvaLin_g671 + ";", false, false, true);
            
            if (ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, _g628._g639, false, false, true) || ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, _g628._g640, false, false, true) || ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, _g628._g680, false, false, true) || ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, _g628._g634, false, false, true) || ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, _g628._g647, false, false, true) || trimmed == "checked" || trimmed == "unchecked" || (trimmed == "unsafe" || ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, "add", false, false, true)) || ElvaLin_g3466.ElvaLin_g3496(trimmed, 0, "remove", false, false, true))
                return true;
        }
        return false;
    }

    /// <summary>
    /// _g3119._g3157 followed by '[' marks an indexer, which is also a property. A line with no
    /// parameter list from _g1627 is a property. Otherwise both outputs are false.
    /// </summary>
    public static void ElvaLin_g1626(string line, out bool isProperty, out bool isIndexer)
    {
        if (ElvaLin_g3466._g3519(line, _g3119._g3157 + "[", 0, false, true) > -1)
        {
            isIndexer = true;
            isProperty = true;
        }
        else if (_g1627(line) == -1)
        {
            isProperty = true;
            isIndexer = false;
        }
        else
        {
            isProperty = false;
            isIndexer = false;
        }
    }

    /// <summary>
    /// Returns the index of the '(' that opens a member's parameter list, or -1. For automatic
    /// properties the text from '=' on is dropped, so parentheses in an initializer are ignored.
    /// Parentheses inside braces are skipped, so "int P { get { return F(1); } }" gives -1. Under
    /// App._g15, "(Of ...)" groups are stepped over, and when _g1607 matches, the '(' after the
    /// first list is returned.
    /// </summary>
    public static int _g1627(string line)
    {
        if (IsAutomaticProperty(line))
        {
            int equalsIndex = line.IndexOf('=');
            if (equalsIndex > -1)
                line = line.Substring(0, equalsIndex).TrimEnd();
        }
        int parenIndex = -1;
        while ((parenIndex = ElvaLin_g3466._g3519(line, '(', parenIndex + 1)) > -1)
        {
            // App._g58 ends the search with -1.
            if (App._g58)
                return -1;
            if (App._g15)
            {
                if (ElvaLin_g3466.ElvaLin_g3496(line, parenIndex, "(Of ", false, true, true))
                {
                    parenIndex = _g410._g418(line, parenIndex);
                    if (parenIndex == -1)
                        return -1;
                    continue;
                }
                int closeParen = _g410._g418(line, parenIndex);
                if (closeParen == -1)
                    return -1;
                if (closeParen < line.Length - 1 && _g1607(line))
                    return line.IndexOf('(', closeParen + 1);
            }
            if (!_g410._g429(line, parenIndex, _g408.Curly))
                break;
        }
        return parenIndex;
    }

    /// <summary>
    /// Returns the text inside the parameter list found by _g1627, or "" when there is none or it
    /// is unmatched.
    /// </summary>
    public static string _g1628(string line)
    {
        int openParen = _g1627(line);
        if (openParen > -1)
        {
            int closeParen = _g410._g418(line, openParen);
            if (closeParen > -1)
                return _g410.ElvaLin_g416(line, openParen, closeParen);
        }
        return "";
    }

    /// <summary>
    /// Counts the parameters and those without a default. Indexers read the bracketed list after
    /// _g3119._g3157 followed by '['; methods read the list from _g1627. "__arglist" counts as one
    /// required parameter. "int a, int b = 2" gives 2 and 1. A part beginning with '[' is rewritten
    /// by _g399._g400 before its '=' test.
    /// </summary>
    public static void _g1629(string line, bool isIndexer, out int parameterCount, out int requiredCount)
    {
        parameterCount = 0;
        requiredCount = 0;
        string parameters = "";
        if (isIndexer)
        {
            if (_g1083._g1094(line, _g3119._g3157 + "[") > -1)
                parameters = _g410.ElvaLin_g416(line, line.IndexOf('['));
        }
        else
        {
            int openParen = _g1627(line);
            if (openParen > -1)
                parameters = _g410.ElvaLin_g416(line, openParen);
        }
        if (parameters.Length <= 0)
            return;
        if (parameters == "__arglist")
        {
            parameterCount = 1;
            requiredCount = 1;
        }
        else
        {
            // When ElvaLin_g3466.ElvaLin_g3506 rejects the list with ",", both counts stay 0.
            if (!ElvaLin_g3466.ElvaLin_g3506(parameters, ","))
                return;
            string[] parts = ElvaLin_g3466.ElvaLin_g3516(parameters, ',', false);
            parameterCount = parts.Length;
            for (int index = 0; index < parts.Length; ++index)
            {
                if (ElvaLin_g3466.ElvaLin_g3496(parts[index], 0, '[', true))
                    _g399._g400(ref parts[index]);
                if (parts[index].IndexOf('=') == -1)
                    ++requiredCount;
            }
        }
    }

    /// <summary>
    /// Searches the lines after index through _g613._g620 for _g628._g650 and _g628.ElvaLin_g671,
    /// setting each flag and index independently.
    /// </summary>
    public static void _g1630(List<string> lines, int index, out bool hasGet, out bool hasSet, out int getIndex, out int setIndex)
    {
        if (_g613._g620(lines, _g628._g650, index + 1, false, false, out getIndex, "", false))
            hasGet = true;
        else
            hasGet = false;

        if (_g613._g620(lines, _g628.ElvaLin_g671, index + 1, false, false, out setIndex, "", false))
            hasSet = true;
        else
            hasSet = false;
    }

    /// <summary>
    /// The one-line form: the compacted line must contain the accessor keyword followed directly by
    /// ';'.
    /// </summary>
    public static void ElvaLin_g1631(string line, out bool hasGet, out bool hasSet)
    {
        string compact = _g1083._g1084(line);
        if (compact.Contains(_g628._g650 + ";"))
            hasGet = true;
        else
            hasGet = false;

        if (compact.Contains(_g628.ElvaLin_g671 + ";"))
            hasSet = true;
        else
            hasSet = false;
    }

    /// <summary>
    /// True when _g628._g672 appears as a keyword.
    /// </summary>
    public static bool _g1632(string line)
    {
        return ElvaLin_g3466._g3520(line, _g628._g672, 0, true) > -1;
    }

    /// <summary>
    /// Extracts a member's return type. Indentation and any run of the twelve listed words are
    /// skipped. Lines with _g628._g685, a '~' header and a name followed directly by '(' give "".
    /// The type is read as dotted segments, with a generic list after any segment, then an optional
    /// "[...]" suffix. "public static List&lt;int&gt;[] Get()" gives "List&lt;int&gt;[]".
    /// </summary>
    public static string _g1633(string line)
    {
        if (ElvaLin_g3466._g3520(line, _g628._g685, 0, true) > -1)
            return "";
        bool skipping = true;
        string[] modifiers = new string[12]
        {
        _g628.ElvaLin_g666,
        _g628._g664,
        _g628._g655,
        _g628._g665,
        _g628._g672,
        _g628._g684,
        _g628._g662,
        _g628._g629,
        _g628._g670,
        "async",
        _g3119._g3155,
        "required"
        };
        
        int index = ElvaLin_g3466._g3488(line).Length;

        while (skipping)
        {
            if (App._g58)
                return "";
            
            bool found = false;
            
            // Each sweep tests every listed word at the current index and moves past the word and
            // one following character. Sweeps repeat until nothing matches, so the order of
            // modifiers in the line does not matter.
            for (int modifierIndex = 0; modifierIndex < modifiers.Length; ++modifierIndex)
            {
                if (ElvaLin_g3466.ElvaLin_g3496(line, index, modifiers[modifierIndex], false, true, true))
                {
                    index += modifiers[modifierIndex].Length + 1;
                    found = true;
                }
            }

            if (!found)
                skipping = false;
        }
        
        if (ElvaLin_g3466._g3535(line, index) == '~')
            return "";
        
        int nameStart = -1;
        
        while (true)
        {
            string word = _g3047._g3057(line, index);
            int segmentStart = _g1083._g1094(line, word, index);
            index = segmentStart + word.Length;
            if (nameStart == -1)
                nameStart = segmentStart;

            char next = ElvaLin_g3466._g3535(line, index);

            if (next == '.')
            {
                ++index;
                continue;
            }

            if (next == '<')
            {
                int openAngle = line.IndexOf('<', segmentStart);
                int closeAngle = _g410._g440(line, openAngle);
                // An unmatched '<' returns the segment read so far, without its arguments.
                if (closeAngle <= -1)
                    return line.Substring(segmentStart, index - segmentStart).Trim();
                index = closeAngle + 1;
            }
            else if (next == '(')
            {
                // A '(' straight after the name means there is no return type, except for a "(Of "
                // list under App._g15.
                if (!App._g15 || !ElvaLin_g3466.ElvaLin_g3496(line, index, "(Of ", true, true, true))
                    return "";

                int ofIndex = _g1083._g1094(line, "(Of ", index);
                int closeParen = _g410._g418(line, ofIndex);
                if (closeParen <= -1)
                    return line.Substring(segmentStart, index - segmentStart).Trim();
                index = closeParen + 1;
            }
            else
                break;

            if (line[index] != '.')
                break;
            ++index;
        }

        // An array suffix after the type is included; an unmatched '[' returns the type without
        // it.
        if (ElvaLin_g3466.ElvaLin_g3496(line, index, '[', true))
        {
            int openBracket = line.IndexOf('[', index);
            int closeBracket = _g410._g438(line, openBracket);
            if (closeBracket > -1)
                index = closeBracket + 1;
            else
                return line.Substring(nameStart, index - nameStart).Trim();
        }
        string returnType = line.Substring(nameStart, index - nameStart).Trim();

        // Under App._g15 the result is passed through _g3019._g3033 before it is returned.
        if (App._g15)
            returnType = _g3019._g3033(returnType);

        return returnType;
    }

    /// <summary>
    /// Drops as many characters as _g628.ElvaLin_g656 has from the trimmed line and trims the rest.
    /// </summary>
    public static string _g1634(string line)
    {
        return line.Trim().Substring(_g628.ElvaLin_g656.Length).Trim();
    }

    /// <summary>
    /// The shorter overloads call the full form and discard the outputs they do not expose.
    /// </summary>
    public static string _g1635(string line)
    {
        bool isQualified;
        string qualifier;
        return _g1635(line, out isQualified, out qualifier);
    }

    public static string _g1635(string line, out bool isQualified)
    {
        string qualifier;
        return _g1635(line, out isQualified, out qualifier);
    }

    /// <summary>
    /// Extracts a member name and, for a qualified name, its qualifier; the first matching form
    /// wins. A parameter list before any '{' gives the word before it, and a line ending in '}'
    /// gives the word before its matching '{'. An automatic property gives the word before '{', and
    /// a line ending in ']' is an indexer. Otherwise the last word is used. Indexers return
    /// "get_Item" under App._g15 and _g628.ElvaLin_g676 otherwise. "int IFoo.Bar()" gives "Bar"
    /// with qualifier "IFoo".
    /// </summary>
    public static string _g1635(string line, out bool isQualified, out string qualifier)
    {
        isQualified = false;
        qualifier = "";

        if (App._g15)
            _g3019.ElvaLin_g3031(ref line);
        else
            _g3019._g3030(ref line);
        
        int openParen = _g1627(line);
        int braceIndex = line.IndexOf('{');
        
        if (openParen > -1 && (braceIndex == -1 || openParen < braceIndex))
        {
            string name = _g3047._g3053(line, openParen - 1);
            string qualifiedName = _g3047._g3054(line, openParen - 1);
            // The plain name is compared with the dotted name ending at the same place. The
            // qualifier is the dotted name minus the plain name and its '.'.
            isQualified = name != qualifiedName;
            if (isQualified)
                qualifier = qualifiedName.Substring(0, qualifiedName.Length - name.Length).TrimEnd('.');

            return name;
        }
        
        if (_g1083._g1088(line, '}'))
        {
            int openBrace = _g410._g423(line, line.Length - 1);
            string header = line.Substring(0, openBrace);
            string name = _g3047._g3053(header, -1);
            string qualifiedName = _g3047._g3054(header, -1);
            isQualified = name != qualifiedName;
            
            // A one-line indexer, whose header ends in ']' before the braces, returns the indexer
            // name at once.
            if (ElvaLin_g3466._g3497(header, -1, ']', true))
            {
                if (App._g15)
                    return "get_Item";
                else
                    return _g628.ElvaLin_g676;
            }

            if (isQualified)
                qualifier = qualifiedName.Substring(0, qualifiedName.Length - name.Length).TrimEnd('.');

            return name;
        }
        
        if (IsAutomaticProperty(line))
        {
            braceIndex = line.IndexOf('{');
            string header = line.Substring(0, braceIndex);
            string name = _g3047._g3053(header, -1);
            string qualifiedName = _g3047._g3054(header, -1);
            isQualified = name != qualifiedName;
            
            if (isQualified)
                qualifier = qualifiedName.Substring(0, qualifiedName.Length - name.Length).TrimEnd('.');

            return name;
        }
        
        if (_g1083._g1088(line, ']'))
        {
            // For a line ending in ']', a ".this[" marks it as qualified, and the qualifier is the
            // word before it.
            int thisIndex = ElvaLin_g3466._g3519(line, ".this[", 0, true, true);
            isQualified = thisIndex > -1;
            
            if (isQualified)
                qualifier = _g3047._g3054(line, thisIndex - 1);
            
            if (App._g15)
                return "get_Item";
            else
                return _g628.ElvaLin_g676;            
        }
        
        string lastName = _g3047._g3053(line, -1);
        string lastQualifiedName = _g3047._g3054(line, -1);
        isQualified = lastName != lastQualifiedName;
        
        if (isQualified)
            qualifier = lastQualifiedName.Substring(0, lastQualifiedName.Length - lastName.Length).TrimEnd('.');

        return lastName;
    }

    /// <summary>
    /// Splits a type header into declaration, type-parameter text, base list and constraints. All
    /// are "" except declaration, which is the whole header when nothing splits it. With a
    /// base-list colon, the text up to "where" is the base list and the rest is the constraints.
    /// "class Box&lt;T&gt; : Base, IThing where T : new()" gives "class Box", "&lt;T&gt;", "Base,
    /// IThing" and "where T : new()", provided ElvaLin_g3537 reports '&gt;' before the colon.
    /// </summary>
    public static void ElvaLin_g1636(string header, out string declaration, out string typeParameters, out string baseList, out string constraints)
    {
        declaration = header;
        typeParameters = "";
        baseList = "";
        constraints = "";
        
        int colonIndex = _g1617(header);
        
        if (colonIndex > -1)
        {
            int whereIndex = ElvaLin_g3466._g3520(header, "where", colonIndex, true);
            if (whereIndex > -1)
            {
                baseList = header.Substring(colonIndex + 1, whereIndex - colonIndex - 1).Trim();
                constraints = header.Substring(whereIndex).Trim();
            }
            else
            {
                baseList = header.Substring(colonIndex + 1).Trim();
            }

            // The angle brackets are searched backwards from the colon, so a space before the
            // colon does not matter.
            if (ElvaLin_g3466._g3537(header, colonIndex - 1) == '>')
            {
                int closeAngle = header.LastIndexOf('>', colonIndex);
                int openAngle = _g410._g423(header, closeAngle);
                if (openAngle > -1)
                {
                    typeParameters = header.Substring(openAngle, 1 + closeAngle - openAngle);
                    declaration = header.Substring(0, openAngle).TrimEnd();
                }
            }
            else
                declaration = header.Substring(0, colonIndex).TrimEnd();
        }
        else
        {
            // Without a colon, text after the closing '>' becomes the constraints. A header ending
            // in '>' keeps the text before '<' as its declaration.
            int openAngle = header.IndexOf('<');
        
            if (openAngle > -1)
            {
                int closeAngle = _g410._g440(header, openAngle);
            
                if (closeAngle > -1)
                {
                    typeParameters = header.Substring(openAngle, 1 + closeAngle - openAngle);
                    
                    if (closeAngle < header.Length - 1)
                    {
                        declaration = header.Substring(0, openAngle).TrimEnd();
                        constraints = header.Substring(closeAngle + 1).Trim();
                    }
                    else
                        declaration = header.Substring(0, openAngle);
                }
            }
        }
    }

    /// <summary>
    /// Parses the base list produced by ElvaLin_g1636. For classes only the first entry can be the
    /// base class. It is taken unless _g248 judges it an interface, and its type arguments,
    /// type-parameter list and bare name fill the base outputs. Every other entry becomes a _g474
    /// in interfaces and its text goes into baseTypeTexts. Both lists are null without a base list
    /// and empty when only a base class is present.
    /// </summary>
    public static void _g1637(string header, _g447 typeKind, out string baseClassName, out List<_g474> interfaces, out string baseTypeArguments, out List<string> baseTypeParameters, out List<string> baseTypeTexts)
    {
        baseClassName = "";
        interfaces = null;
        baseTypeArguments = "";
        baseTypeParameters = null;
        baseTypeTexts = null;
        string declaration;
        string typeParameters;
        string baseList;
        string constraints;
        
        ElvaLin_g1636(header, out declaration, out typeParameters, out baseList, out constraints);

        if (baseList.Length > 0)
        {
            interfaces = new List<_g474>();
            baseTypeTexts = new List<string>();
            
            string[] baseTypes = ElvaLin_g3466.ElvaLin_g3516(baseList, ',', false);
            bool firstChecked = false;

            foreach (string baseType in baseTypes)
            {
                string trimmedBase = baseType.Trim();
                if (typeKind == _g447.ClassType && !firstChecked)
                {
                    firstChecked = true;
                    string typeArguments = "";
                    string baseName = trimmedBase;
                    // A trailing generic list is split off before the interface test:
                    // "Dictionary<K, V>" gives "Dictionary" and "<K, V>", whose arity from _g3028
                    // goes to _g248.
                    if (_g1083._g1088(baseName, '>'))
                    {
                        int openAngle = _g410._g423(baseName, baseName.Length - 1);
                        if (openAngle > -1)
                        {
                            typeArguments = baseName.Substring(openAngle);
                            baseName = baseName.Substring(0, openAngle);
                        }
                    }
                    int arity = _g3019._g3028(typeArguments);
                    if (!_g248(baseName, arity))
                    {
                        baseTypeArguments = typeArguments;
                        int angleIndex = trimmedBase.IndexOf('<');
                        if (angleIndex > -1)
                        {
                            baseTypeParameters = _g3019._g3038(trimmedBase);
                            baseClassName = trimmedBase.Substring(0, angleIndex).TrimEnd();
                        }
                        else
                            baseClassName = trimmedBase;
                        continue;
                    }
                }

                string name;
                string nameTypeArguments;
                // Each entry's name and type arguments come from ElvaLin_g3641._g3679. Its full
                // name comes from _g3930.ElvaLin_g4041 with the arity of those arguments.
                ElvaLin_g3641._g3679(trimmedBase, out name, out nameTypeArguments);

                string shortName = ElvaLin_g3641._g3688(name);
                string fullName = _g3930.ElvaLin_g4041(name, _g3019._g3028(nameTypeArguments));
                _g474 reference = new _g474(shortName, name, fullName, nameTypeArguments);
                interfaces.Add(reference);

                baseTypeTexts.Add(trimmedBase);
            }
        }
    }

    /// <summary>
    /// Maps C# keyword types to their System type names, so "int" gives "Int32". Any other text is
    /// reduced by ElvaLin_g3641._g3688. Under App._g22, "::" is changed to "." first.
    /// </summary>
    public static string _g1638(string typeName)
    {
        if (App._g22)
            typeName = typeName.Replace("::", ".");
        switch (typeName)
        {
            case "void":
                return "Void";
            case "string":
                return "String";
            case "float":
                return "Single";
            case "bool":
                return "Boolean";
            case "double":
                return "Double";
            case "byte":
                return "Byte";
            case "sbyte":
                return "SByte";
            case "char":
                return "Char";
            case "decimal":
                return "Decimal";
            case "object":
                return "Object";
            case "short":
                return "Int16";
            case "int":
                return "Int32";
            case "long":
                return "Int64";
            case "ushort":
                return "UInt16";
            case "uint":
                return "UInt32";
            case "ulong":
                return "UInt64";
            default:
                return ElvaLin_g3641._g3688(typeName);
        }
    }

    /// <summary>
    /// For a generic parameter without a generic suffix the result is "T" plus typeParameterIndex
    /// plus suffix: index 0 with suffix "[]" gives "T0[]". With a generic suffix and
    /// genericTypeIndex above -1 it is typeName followed by "&lt;T", typeParameterIndex and "&gt;".
    /// Otherwise the _g1638 name is used, with "`" added when a generic suffix exists: "int",
    /// "&lt;T&gt;" and "[]" give "Int32`[]".
    /// </summary>
    public static string _g1639(string typeName, string genericSuffix, string suffix, bool isGenericParameter, int typeParameterIndex, int genericTypeIndex)
    {
        if (isGenericParameter)
        {
            if (typeParameterIndex > -1 && genericSuffix.Length == 0)
                return "T" + typeParameterIndex.ToString() + suffix;
            if (genericTypeIndex > -1 && genericSuffix.Length > 0)
                return typeName + "<T" + typeParameterIndex.ToString() + ">" + suffix;
        }
        string result = _g1638(typeName);

        if (genericSuffix.Length > 0)
            result += "`";
        return result + suffix;
    }

    /// <summary>
    /// Returns the index of the '"' that ends a quoted run starting at startIndex, skipping doubled
    /// "" pairs. It returns -1 when there is none. In ab""c"d from 0, the pair at 2 and 3 is
    /// skipped and 5 is returned.
    /// </summary>
    public static int _g1640(string text, int startIndex)
    {
        int index = startIndex;
        while (index < text.Length)
        {
            if (text[index] == '"')
            {
                if (index < text.Length - 1 && text[index + 1] == '"')
                    ++index;
                else
                    break;
            }
            ++index;
        }
        return index >= text.Length ? -1 : index;
    }

    /// <summary>
    /// Checks a switch expression that begins at startIndex and reshapes its lines in place. The
    /// first line is split after its '{'. Each arm is joined from its continuation lines and then
    /// split so each line holds one arm, and a trailing '}' is moved to its own line. Lines are
    /// inserted, removed or set to "ignore", so indices after startIndex shift. The result is false
    /// when the switch operand is empty or a label fails every accepted form. Scanning continues
    /// either way to set endIndex.
    /// </summary>
    public static bool ElvaLin_g1641(string line, List<string> lines, int startIndex, out int endIndex, out int switchIndex, out string switchExpression)
    {
        endIndex = -1;
        
        bool convertible = true;
        
        switchIndex = _g1083.ElvaLin_g1096(line, _g628._g675);
        
        switchExpression = ElvaLin_g3641._g3703(line, switchIndex, _g3639.None);
        
        if (switchExpression.Trim().Length == 0)
            convertible = false;
        else
        {
            string collected = "";
            
            for (int index = startIndex; index < lines.Count; ++index)
            {
                string current = lines[index].TrimEnd();
                
                // Lines starting with ElvaLin_g321._g322 and blank lines are neither rewritten nor
                // counted.
                if (!ElvaLin_g3466.ElvaLin_g3496(current, 0, ElvaLin_g321._g322, true, true, true) && current.TrimStart().Length != 0)
                {
                    string comment;
                    ElvaLin_g321._g330(ref current, out comment);

                    if (convertible)
                    {
                        if (index == startIndex)
                        {
                            // "var r = x switch { 1 => a," becomes "var r = x switch {" followed
                            // by a new line with the original indentation, _g4208._g4220 and "1 =>
                            // a,".
                            if (current.TrimStart() != "{")
                            {
                                int braceIndex = current.IndexOf('{');
                                string rest = current.Substring(braceIndex + 1).TrimStart();
                                current = current.Substring(0, braceIndex + 1);
                                if (comment.Length > 0)
                                    current = current + " " + ElvaLin_g321._g322 + comment;
                                lines[index] = current;
                                lines.Insert(index + 1, ElvaLin_g3466._g3488(current) + _g4208._g4220 + rest);
                            }
                            collected += current;
                            continue;
                        }
                        int offset = 1;
                        // An arm split around "or" is joined. A line ending " or", or followed by
                        // a line starting "or ", takes in the next line, which is set to "ignore"
                        // so that _g1587 skips it.
                        while (_g1083.ElvaLin_g1091(current, " or") || (index + offset < lines.Count && _g1083._g1089(lines[index + offset].TrimStart(), "or ")))
                        {
                            current = current + " " + lines[index + offset].TrimStart();
                            lines[index + offset] = "ignore";
                            ++offset;
                        }

                        int arrowIndex;
                        // Lines are appended until "=>" appears, but only while the text ends with
                        // ',' or the next code line starts with "=>"; otherwise the search stops.
                        while ((arrowIndex = ElvaLin_g3466._g3519(current, "=>", 0, false, true)) == -1)
                        {
                            int nextIndex = ElvaLin_g3641._g3694(lines, index + 1, true);
                            if (nextIndex <= -1)
                                break;
                            if (!_g1083._g1088(current, ',') && !ElvaLin_g3466.ElvaLin_g3496(lines[nextIndex], 0, "=>", true, true, true))
                                break;
                            current = current + " " + lines[nextIndex].Trim();
                            lines.RemoveAt(nextIndex);
                        }

                        if (arrowIndex > -1)
                        {
                            // A '}' on the arm's line is moved to a new line after it, so the arm
                            // ends before the brace.
                            if (_g1083.ElvaLin_g1091(current, "};") || _g1083._g1088(current, '}'))
                            {
                                int closeBrace = current.LastIndexOf('}');
                                lines.Insert(index + 1, ElvaLin_g3466._g3488(current) + current.Substring(closeBrace));
                                current = current.Substring(0, closeBrace).TrimEnd();
                            }

                            // Labels are split on " or " and ','. Each must be "_", a name, or
                            // pass one of the other checks. A label ending in '_' other than "_"
                            // itself fails.
                            foreach (string item in ElvaLin_g3466.ElvaLin_g3516(ElvaLin_g3466._g3513(current.Substring(0, arrowIndex).Trim(), " or ", ", ", true, false, true), ',', false))
                            {
                                string label = item.Trim();
                                if (_g1083._g1088(label, '_') && label != "_")
                                {
                                    convertible = false;
                                    break;
                                }
                                if (!(label == "_") && !_g3047._g3052(label) && (!_g3313._g3315(label) && !ElvaLin_g3466._g3500(label)) && (!ElvaLin_g3466.ElvaLin_g3501(label) && !ElvaLin_g3466._g3498(label)))
                                {
                                    convertible = false;
                                    break;
                                }
                            }

                            string result = current.Substring(arrowIndex + "=>".Length);

                            // An arm whose result starts on the next code line pulls that line in
                            // before the comma search.
                            if (result.Trim().Length == 0)
                            {
                                int nextLine = ElvaLin_g3641._g3694(lines, index + 1, true);
                                current = current + " " + lines[nextLine].Trim();
                                lines.RemoveAt(nextLine);
                                result = current.Substring(arrowIndex + "=>".Length);
                            }

                            int commaIndex = -1;

                            // The first comma for which _g410._g433 returns 0, and that is not the
                            // last character, ends the arm. The text after it goes to a new line,
                            // so "1 => a, 2 => b," becomes "1 => a," and "2 => b,".
                            while ((commaIndex = ElvaLin_g3466._g3519(result, ',', commaIndex + 1)) > -1)
                            {
                                if (commaIndex != result.TrimEnd().Length - 1)
                                {
                                    if (_g410._g433(result, commaIndex) == 0)
                                    {
                                        current = current.Substring(0, arrowIndex + "=>".Length) + result.Substring(0, commaIndex + 1);
                                        string remainder = result.Substring(commaIndex + 1).TrimStart();
                                        lines.Insert(index + 1, ElvaLin_g3466._g3488(current) + remainder);
                                        break;
                                    }
                                }
                                else
                                    break;
                            }
                        }
                    }

                    // The comment is put back on every processed line, whether converted or not.
                    if (comment.Length > 0)
                        current = current + " " + ElvaLin_g321._g322 + comment;
                    lines[index] = current;
                    collected += current;
                    // Scanning stops once the collected text has a matching partner for its first
                    // '{'. endIndex stays -1 if the lines run out first.
                    if (_g410._g418(collected, collected.IndexOf('{')) > -1)
                    {
                        endIndex = index;
                        break;
                    }
                }
            }
        }
        return convertible;
    }

    /// <summary>
    /// Decides whether "await" at awaitIndex starts an awaited expression. A following '(' counts
    /// when "from " or "new " comes after it ("New " under App._g15). A character accepted by
    /// _g3047._g3048 counts unless " As" follows under App._g15. Anything else, including "await"
    /// at the end of the line, gives false.
    /// </summary>
    public static bool _g1642(string line, int awaitIndex)
    {
        int afterAwait = awaitIndex + "await".Length;
        if (afterAwait < line.Length)
        {
            char next = ElvaLin_g3466._g3535(line, afterAwait);
            if (next == '(')
            {
                int openParen = line.IndexOf('(', afterAwait);
                if (openParen + 1 < line.Length)
                {
                    if (ElvaLin_g3466.ElvaLin_g3496(line, openParen + 1, "from ", true, true, true))
                        return true;
                    if (App._g15)
                    {
                        if (ElvaLin_g3466.ElvaLin_g3496(line, openParen + 1, "New ", true, true, true))
                            return true;
                    }
                    else if (ElvaLin_g3466.ElvaLin_g3496(line, openParen + 1, "new ", true, true, true))
                        return true;
                }
            }
            else if (_g3047._g3048(next))
            {
                if (App._g15 && ElvaLin_g3466.ElvaLin_g3496(line, afterAwait, " As", false, false, true))
                    return false;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the trimmed text between startIndex + 1 and the "in" keyword, and sets inIndex to
    /// the keyword's position. For "(var x in list)" with startIndex at '(' this is "var x".
    /// </summary>
    public static string _g1643(string line, int startIndex, out int inIndex)
    {
        inIndex = ElvaLin_g3466._g3520(line, "in", startIndex, true);
        int variableStart = startIndex + 1;
        return line.Substring(variableStart, inIndex - variableStart).Trim();
    }

    /// <summary>
    /// Reports CSharpUnsafeCode and returns true when "unsafe" appears as a keyword.
    /// </summary>
    public static bool _g1644(string line)
    {
        if (ElvaLin_g3466._g3520(line, "unsafe", 0, true) > -1)
        {
            _g3238.ElvaLin_g3261(ElvaLin_g481.CSharpUnsafeCode);
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the trimmed line starts with _g628._g649 followed by '(', with or without a space
    /// between. isAwait is set when "await " precedes it.
    /// </summary>
    public static bool _g1645(string line, out bool isAwait)
    {
        isAwait = false;
        string trimmed = line.TrimStart();
        
        if (_g1083._g1089(trimmed, _g628._g649 + " (") || _g1083._g1089(trimmed, _g628._g649 + "("))
            return true;
        if (_g1083._g1089(trimmed, "await " + _g628._g649 + " (") || _g1083._g1089(trimmed, "await " + _g628._g649 + "("))
        {
            isAwait = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the name with _g1618 and takes the type as the trimmed text between "event" and that
    /// name. "public event EventHandler Changed;" gives type "EventHandler" when the name read is
    /// "Changed". The type stays "" when no name or no event keyword is found.
    /// </summary>
    public static void ElvaLin_g1646(string line, out string eventName, out string eventType)
    {
        eventName = _g1618(line);
        eventType = "";

        if (eventName.Length > 0)
        {
            int eventIndex = ElvaLin_g3466._g3520(line, "event", 0, true);
            if (eventIndex > -1)
            {
                int nameIndex = _g1083.ElvaLin_g1096(line, eventName);
                int typeStart = eventIndex + "event".Length;
                eventType = line.Substring(typeStart, nameIndex - typeStart).Trim();
            }
        }
    }

    /// <summary>
    /// Judges whether a name with an arity is an interface. _g4670._g4317._g248 answers first, and
    /// a true from _g3570 then gives false before the two ElvaLin_g4316._g4317 checks. As a last
    /// resort the short name must be longer than two characters, start with 'I', and have an
    /// upper-case second and a non-upper-case third character. "IList" passes; "ICSharp" and "IO"
    /// do not.
    /// </summary>
    public static bool _g248(string name, int arity)
    {
        if (_g4670._g4317._g248(name, arity))
            return true;
        
        if (_g4670._g4317._g3570(name, arity))
            return false;

        if (ElvaLin_g4316._g4317._g153(name, arity))
            return true;
        
        if (ElvaLin_g4316._g4317._g152(name, arity))
            return true;
        
        string shortName = ElvaLin_g3641._g3688(name);
        if (shortName.Length > 2 && _g1083._g1087(shortName, 'I') && (char.IsUpper(shortName[1]) && !char.IsUpper(shortName[2])))
            return true;
        return false;
    }

    /// <summary>
    /// Returns the index of the line whose leading '}' closes a block open at startIndex. Only
    /// lines after startIndex that begin with '{' or '}' after indentation are counted; braces
    /// elsewhere are ignored. From a "{" line, the lines "if (x)", "{", "}", "}" end at the last
    /// one. Without such a line the last index is returned.
    /// </summary>
    public static int _g1647(List<string> lines, int startIndex)
    {
        int depth = 0;

        for (int index = startIndex + 1; index < lines.Count; ++index)
        {
            string trimmed = lines[index].TrimStart();
            
            if (trimmed.Length > 0)
            {
                if (trimmed[0] == '{')
                    ++depth;
                else if (trimmed[0] == '}')
                {
                    --depth;
                    if (depth == -1)
                        return index;
                }
            }
        }
        return lines.Count - 1;
    }
}
