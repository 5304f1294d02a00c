/*
 * Reads source text line by line and records what it declares: types, base types, interfaces,
 * members, enum constants, imports and package names. ElvaLin_g2291 runs one pass, chosen by a
 * _g2283 value, over every line. It classifies each line with _g2302 and registers results in the
 * shared contexts _g3830.ElvaLin_g3831 and _g3944.ElvaLin_g3831. Method bodies and other blocks
 * are passed over with a skip flag and a depth counter. The remaining static helpers pick apart
 * single lines (names, return types, parameters, modifiers, headers) for that loop and for other
 * callers. _g2293 and _g2294 work on expression and statement text.
 */
using System;
using System.Collections.Generic;

internal static class ElvaLin_g2286
{
    /// <summary>
    /// Method names exposed read-only through _g2289; this file only fills the list and never reads
    /// it.
    /// </summary>
    private static readonly List<string> FunctionalMethodNames;
    /// <summary>
    /// Modifier words that _g2298 skips before a return type; the static constructor fills it, and
    /// its content depends on App flags.
    /// </summary>
    private static readonly List<string> DeclarationModifiers;

    /// <summary>
    /// Runs once, when the type is first used, so App._g17 and App._g18 are read only at that
    /// moment; changing them later does not change DeclarationModifiers.
    /// </summary>
    static ElvaLin_g2286()
    {
        FunctionalMethodNames = new List<string>
        {
            "accept", "test", "get", "getAsBoolean", "getAsLong", "getAsInt", "getAsDouble", "apply", "applyAsDouble", "applyAsInt", "applyAsLong",
        };

        // When either flag is set, the list has seven entries and leaves out _g358._g385.
        // Otherwise it has eight entries and includes it. "synchronized" is in both lists.
        if (App._g17 || App._g18)
        {
            DeclarationModifiers = new List<string>
            {
                _g358.ElvaLin_g396,
                _g358._g394,
                _g358._g395,
                _g358._g402,
                _g358._g359,
                _g358.ElvaLin_g376,
                "synchronized"
            };
        }
        else
        {
            DeclarationModifiers = new List<string>
            {
                _g358.ElvaLin_g396,
                _g358._g394,
                _g358._g385,
                _g358._g395,
                _g358._g402,
                _g358._g359,
                _g358.ElvaLin_g376,
                "synchronized"
            };
        }
    }

    /// <summary>
    /// Hands out the list instance itself, typed as read-only, rather than a copy.
    /// </summary>
    public static IReadOnlyList<string> _g2289 { get { return FunctionalMethodNames; } }

    /// <summary>
    /// Decides from the first line that settles it whether the source reads as loose statements
    /// (true) rather than type or member declarations (false); a source where no line decides,
    /// including an empty one, gives true.
    /// </summary>
    public static bool _g2290(string source)
    {
        // The source is split into lines by _g2728._g2754, and each line is checked in order until
        // one returns.
        var lines = new List<string>(_g2728._g2754(source));

        for (var index = 0; index < lines.Count; index++)
        {
            var line = lines[index].TrimEnd('\r').Trim();
            // Lines of one character or less after trimming, such as a lone brace, never decide
            // the result.
            if (line.Length > 1)
            {
                // A line starting with '[' ends the scan with false at once.
                if (line[0] == '[')
                    return false;

                // Lines starting with _g112._g114 are passed over without deciding anything.
                if (!_g650.ElvaLin_g656(line, _g112._g114))
                {
                    // The order of these checks matters. A line with any modifier from _g2317
                    // gives false before the control-statement check (_g2310) or a leading "var "
                    // can give true.
                    if (_g2317(line))
                        return false;

                    if (_g2310(line))
                        return true;

                    if (_g650.ElvaLin_g656(line, "var "))
                        return true;

                    string trailingComment;
                    // The trailing comment is cut off before classification, so text inside it
                    // cannot make the line look like a declaration.
                    _g112.ElvaLin_g121(ref line, out trailingComment);

                    // The empty type name means that a bare name followed by parentheses is not
                    // read as a constructor of the current type in _g2309.
                    var content = _g2302(line, _g343._g348(line, lines, index), "");

                    // Field declarations count as statements unless they carry the _g358._g402
                    // word or "volatile". Each of those gives false.
                    if (content == _g2284.FieldDeclaration)
                    {
                        if (_g2728._g2782(line, _g358._g402, 0, true) > -1)
                            return false;

                        if (_g2728._g2782(line, "volatile", 0, true) > -1)
                            return false;
                    }
                    else if (content != _g2284.Other)
                        return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Runs one pass of the collection loop over the source. The pass value chooses which
    /// registrations happen for each kind of line. When startInsideBlock is set, the loop starts as
    /// if it were inside a body at depth 1, so lines up to the matching close brace are only
    /// checked for lock targets and block depth.
    /// </summary>
    public static void ElvaLin_g2291(string source, _g2283 pass, bool startInsideBlock, string fileName, string filePath = "")
    {
        // Timing is logged per line and once at the end when ElvaLin_g1111._g1127 is set;
        // startTicks feeds the total written in the finally block.
        var logTiming = ElvaLin_g1111._g1127;
        var startTicks = Environment.TickCount;

        var lines = new List<string>(_g2728._g2754(source));

        // The shared context is reset before any line is read. App.ElvaLin_g11(true) is paired
        // with App.ElvaLin_g11(false) in the finally block, so the flag is cleared even on early
        // return or an exception.
        _g3830.ElvaLin_g3831._g585();
        App.ElvaLin_g11(true);
        // Counts open type braces. When a closing brace brings the count to zero, the current type
        // context is left through _g2692.
        var braceTracker = new ElvaLin_g1061();
        // Both maps are filled from import lines by ElvaLin_g2331 and applied to every line
        // outside skipped blocks through _g2380. A package statement clears them.
        var renamedSymbols = new Dictionary<string, string>();
        var namespaceSymbols = new Dictionary<string, string>();
        // skippingBlock and blockDepth work as a pair. While skipping, each brace that opens
        // raises the depth, each close lowers it, and reaching zero ends the skip.
        bool skippingBlock = startInsideBlock;
        int blockDepth;
        if (startInsideBlock)
            blockDepth = 1;
        else
            blockDepth = 0;
        // Collects static import lines, but only when App.ElvaLin_g16 is set.
        var staticImports = new _g530();

        // Set from an interface header and restored from the context when a type closes; this
        // method only assigns it.
        var currentInterfaceName = "";

        // In the _g485 pass with App.ElvaLin_g16 set, each class header pushes a list that
        // collects that class's implemented interface names; the list is popped when the type's
        // braces close.
        var enumInterfaceStack = new Stack<List<string>>();

        _g513._g524();

        try
        {
            for (var index = 0; index < lines.Count; index++)
            {
                // Checked before every line; returning here still runs the finally block.
                if (App._g58)
                    return;

                // Any exception while handling one line is caught and dropped, so that line is
                // lost and the loop goes on with the next one.
                try
                {
                    var line = lines[index].TrimEnd('\r');

                    // Lines whose whole text is exactly "ignore" are passed over.
                    if (line == "ignore")
                        continue;

                    App._g3(line);

                    if (logTiming)
                    {
                        ElvaLin_g1111._g1129(line, "AcquireSourceData(" + pass.ToString() + ")", fileName, false);
                    }

                    // Blank lines and lines starting with _g112._g115 are not classified.
                    if (0 == line.Trim().Length || _g2728._g2758(line, 0, _g112._g115, true, true, true))
                        continue;

                    int anonymousPosition;
                    // When _g2334 reports a new-expression with a body, _g343.ElvaLin_g346 is
                    // applied to the line list at this index and the line is not classified.
                    if (_g2334(line, lines, index, out anonymousPosition))
                    {
                        _g343.ElvaLin_g346(lines, index);
                        continue;
                    }

                    // This call runs for every line that gets this far, before the trailing
                    // comment is removed.
                    _g685._g688();

                    string trailingComment;
                    _g112.ElvaLin_g121(ref line, out trailingComment);
                    App.ElvaLin_g1(line);

                    var trimmedLine = line.Trim();
                    bool methodAnnotated = false, typeAnnotated = false;
                    _g2284 lineContent;
                    bool isTypeHeaderInInterface;

                    // Lines starting with "@@" go through _g2253._g2272, which may rewrite the
                    // line and report method or type annotation flags used further down. A line it
                    // marks for skipping, or one that becomes empty, ends here.
                    if (_g650.ElvaLin_g656(trimmedLine, "@@"))
                    {
                        string annotations;
                        bool skipLine;
                        _g2253._g2272(ref line, false, false, out annotations, out methodAnnotated, out skipLine, out typeAnnotated);

                        if (skipLine)
                            continue;

                        trimmedLine = line.Trim();
                        if (trimmedLine.Length == 0)
                            continue;
                    }

                    // A line holding only "{" either starts a type-level initializer or opens a
                    // block that has to be counted.
                    if (trimmedLine == "{")
                    {
                        var handledAsInitializer = false;
                        if (pass == _g2283.Members)
                        {
                            // Passing true when skipping or inside an interface makes
                            // ElvaLin_g2311 return false, so initializers are only collected at
                            // class level and only in the Members pass.
                            if (ElvaLin_g2311(lines, index, skippingBlock || _g3830.ElvaLin_g3831._g2690 == _g218.InterfaceType))
                            {
                                handledAsInitializer = true;
                                var initializerLines = new List<string>();
                                _g2253._g2274(lines, index, initializerLines);
                                // The initializer's own brace lines are dropped. Each remaining
                                // statement is trimmed and passed to _g3973 with empty names.
                                foreach (var initializerLine in initializerLines)
                                {
                                    if (initializerLine.Trim() != "{" && initializerLine.Trim() != "}")
                                        _g3944.ElvaLin_g3831._g3973("", initializerLine.Trim(), false, "", "", "");
                                }
                            }
                        }
                        // An initializer brace is not counted by braceTracker or blockDepth, so no
                        // close brace of its own is expected afterwards.
                        if (!handledAsInitializer)
                        {
                            braceTracker._g1068();
                            if (skippingBlock)
                                blockDepth++;
                        }
                        continue;
                    }

                    // A closing brace lowers the type brace count. At zero it also pops the enum
                    // interface list, resets the tracker and leaves the type context, so the
                    // enclosing type becomes current again.
                    if (_g343._g344(trimmedLine))
                    {
                        braceTracker._g1069();
                        if (braceTracker.ElvaLin_g1071 == 0)
                        {
                            if (App.ElvaLin_g16 && pass == _g2283._g485 && enumInterfaceStack.Count > 0)
                            {
                                enumInterfaceStack.Pop();
                            }

                            braceTracker._g1067();
                            _g3830.ElvaLin_g3831._g2692();
                            // After leaving a nested type, currentInterfaceName follows the
                            // enclosing type: its name if it is an interface, otherwise empty.
                            if (_g3830.ElvaLin_g3831._g2690 == _g218.InterfaceType)
                            {
                                currentInterfaceName = _g3830.ElvaLin_g3831._g2697();
                            }
                            else
                                currentInterfaceName = "";
                        }
                        // Lowers the skip depth for the same brace. Example: a method header sets
                        // depth 0. Its "{" line raises it to 1, an inner "{" to 2, the inner "}"
                        // back to 1, and the final "}" to 0, which ends the skip.
                        if (skippingBlock)
                        {
                            blockDepth--;
                            if (blockDepth == 0)
                                skippingBlock = false;
                        }
                        continue;
                    }

                    // While skipping, a line with '{' inside it, such as "if (x) {", adds one
                    // depth level, but only when ElvaLin_g181._g189 finds no matching brace for it
                    // on the same line.
                    if (skippingBlock)
                    {
                        var bracePosition = _g2728._g2785(line, '{', -1);
                        if (bracePosition > -1)
                        {
                            if (ElvaLin_g181._g189(line, bracePosition) == -1)
                                blockDepth++;
                        }
                    }

                    // Imported short names are substituted only in lines that are read for
                    // declarations, not in skipped bodies.
                    if (!skippingBlock)
                    {
                        _g3944.ElvaLin_g3831._g2380(ref line, renamedSymbols);
                        _g3944.ElvaLin_g3831._g2380(ref line, namespaceSymbols);
                    }

                    // A line that is exactly _g358._g402 and opens a block makes the loop jump to
                    // that block's end, so its content is never classified.
                    if (!skippingBlock && line.Trim() == _g358._g402 && _g343._g348(line, lines, index))
                    {
                        var blockEnd = _g343._g349(lines, index);
                        if (blockEnd > -1)
                            index = blockEnd;
                        continue;
                    }

                    // Inside an interface, nested class, enum or interface headers are flagged so
                    // that they fall through to the general switch below; every other interface
                    // line is handled in the next block.
                    isTypeHeaderInInterface = false;
                    if (_g3830.ElvaLin_g3831._g2690 == _g218.InterfaceType)
                    {
                        var interfaceLineContent = _g2302(line, _g343._g348(line, lines, index), _g3830.ElvaLin_g3831._g2697());
                        string typeName;

                        if (_g2332(line, interfaceLineContent, out typeName))
                        {
                            isTypeHeaderInInterface = true;
                        }
                    }
                    if (_g3830.ElvaLin_g3831._g2690 == _g218.InterfaceType && !isTypeHeaderInInterface)
                    {
                        // Method-like lines in an interface have _g358._g368 plus a space removed
                        // and the line list marked via ElvaLin_g346, unless _g644 reports
                        // otherwise. The method is then registered by _g3964 in the
                        // TypeDeclarations pass, or by _g3959 and ElvaLin_g3961 in the Members
                        // pass.
                        if (_g2309(line, ""))
                        {
                            if (!_g3944.ElvaLin_g3831._g2829._g644(line, lines, index))
                            {
                                line = _g2728.ElvaLin_g2776(line, _g358._g368 + " ", "", false, true);
                                _g343.ElvaLin_g346(lines, index);
                            }
                            if (pass == _g2283.TypeDeclarations)
                            {
                                _g3944.ElvaLin_g3831._g3964(line, _g3830.ElvaLin_g3831.ElvaLin_g2706, _g3830.ElvaLin_g3831._g2688);
                            }
                            if (pass == _g2283.Members)
                            {
                                if (_g2325(line).Length > 0)
                                {
                                    _g3944.ElvaLin_g3831._g3959(line, _g3830.ElvaLin_g3831._g2697(), _g2728._g2758(line, 0, _g358._g394, true, true, true), methodAnnotated, true, _g3830.ElvaLin_g3831.ElvaLin_g2681);
                                }
                                _g3944.ElvaLin_g3831.ElvaLin_g3961(line, renamedSymbols, fileName);
                            }
                        }
                        else if (_g650._g658(line, "->"))
                        {
                            var nextLineIndex = _g2907._g2959(lines, index + 1);
                            if (nextLineIndex > -1 && _g2728._g2758(lines[nextLineIndex], 0, '{', true))
                            {
                                var blockEndIndex = _g343._g349(lines, nextLineIndex);
                                if (blockEndIndex > -1)
                                    index = blockEndIndex;
                            }
                        }
                        // Interface lines never reach the general classification below.
                        continue;
                    }

                    // Skipped lines are only read in the Members pass, and only for "synchronized"
                    // lock targets. Every skipped line ends here.
                    if (skippingBlock)
                    {
                        if (pass == _g2283.Members
                            && _g2728._g2758(line, 0, "synchronized", true, false, true))
                        {
                            var openParen = line.IndexOf('(');
                            var closeParen = ElvaLin_g181._g189(line, openParen);
                            if (closeParen > -1)
                            {
                                // Lock targets equal to _g358.ElvaLin_g406 or containing ".class"
                                // are ignored. A target starting with ElvaLin_g406 followed by a
                                // dot loses that prefix, so that prefix plus ".items" is passed on
                                // as "items".
                                var lockTarget = ElvaLin_g181._g187(line, openParen, closeParen);
                                if (lockTarget != _g358.ElvaLin_g406 && !_g650._g658(lockTarget, ".class"))
                                {
                                    if (_g650.ElvaLin_g656(lockTarget, _g358.ElvaLin_g406 + "."))
                                        lockTarget = lockTarget.Substring((_g358.ElvaLin_g406 + ".").Length);
                                    ElvaLin_g811._g835(lockTarget);
                                }
                            }
                        }
                        continue;
                    }

                    // Lines that _g650._g654 matches against '(', ')', '{', '}' or ',' are taken
                    // as parts of a multi-line statement and are not classified.
                    if (_g650._g654(trimmedLine, '(') || _g650._g654(trimmedLine, ')') || _g650._g654(trimmedLine, '{') || _g650._g654(trimmedLine, '}') || _g650._g654(trimmedLine, ','))
                        continue;

                    var isBlockHeader = _g343._g348(line, lines, index);
                    // A block header containing "->" counts as a field declaration, and its block
                    // is skipped from depth 0, as with method bodies.
                    var isArrowCase = isBlockHeader && _g650._g658(line, "->");

                    if (isArrowCase)
                    {
                        lineContent = _g2284.FieldDeclaration;
                        skippingBlock = true;
                        blockDepth = 0;
                    }
                    else
                        lineContent = _g2302(line, isBlockHeader, _g3830.ElvaLin_g3831._g2697());

                    string enumName;
                    string enumText;
                    int enumStart;
                    int enumValue;
                    int lastIndex;
                    // A block header classed as Other that _g502._g508 accepts is taken as a field
                    // declaration. The loop resumes after lastIndex, and any initializer is cut
                    // off, so "Foo x = ..." becomes "Foo x;".
                    if (isBlockHeader && lineContent == _g2284.Other && _g502._g508(line, lines, index, out enumName, out enumText, out enumStart, out enumValue, out lastIndex))
                    {
                        index = lastIndex;
                        lineContent = _g2284.FieldDeclaration;

                        var assignmentPosition = line.IndexOf('=');
                        if (assignmentPosition > -1)
                            line = line.Substring(0, assignmentPosition).TrimEnd() + ";";
                    }

                    switch (lineContent)
                    {
                        case _g2284.AbstractMethodHeader:
                        case _g2284.MethodHeader:
                            // _g599 is paired with ElvaLin_g586 after the pass-specific work, for
                            // both abstract and bodied methods.
                            _g3830.ElvaLin_g3831._g599(line);

                            if (pass == _g2283.Members)
                            {
                                var startsWithAccessor = _g2728._g2758(line, 0, _g358._g394, true, true, true);
                                var methodName = _g2325(line);

                                // Static-ness is decided only by finding the _g358._g402 word
                                // anywhere in the header text.
                                var isStatic = _g2728._g2782(line, _g358._g402, 0, true) > -1;
                                ElvaLin_g3886 currentType = _g3944.ElvaLin_g3831._g2829;
                                if (currentType != null)
                                    currentType._g3889(line, isStatic);
                                _g3944.ElvaLin_g3831.ElvaLin_g3961(line, renamedSymbols, fileName);
                                _g3944.ElvaLin_g3831._g3959(line, _g3830.ElvaLin_g3831._g2697(), startsWithAccessor, methodAnnotated, false, _g3830.ElvaLin_g3831.ElvaLin_g2681);

                                // With the Options flag set, a bodied method named close with
                                // "void close()" in its text calls ElvaLin_g811._g843. This
                                // happens when the current type is registered as implementing
                                // java.io.Closeable, or when _g140._g157 accepts the type's
                                // _g633._g248.
                                if (lineContent == _g2284.MethodHeader && Options.ElvaLin_g3681._g3685 && methodName == "close" && line.Contains("void close()"))
                                {
                                    if (_g3944.ElvaLin_g3831.ElvaLin_g2836(_g3830.ElvaLin_g3831._g2697(), _g3830.ElvaLin_g3831._g2688, "java.io.Closeable"))
                                    {
                                        ElvaLin_g811._g843();
                                    }
                                    else if (currentType._g633 != null && _g140._g157(currentType._g633._g248))
                                    {
                                        ElvaLin_g811._g843();
                                    }
                                }
                            }
                            else if (pass == _g2283.TypeDeclarations && _g2728._g2782(line, _g358._g402, 0, true) > -1)
                            {
                                var declaringType = _g3944.ElvaLin_g3831._g2829;
                                if (declaringType != null)
                                {
                                    string returnType, typeParameters;
                                    returnType = _g2298(line, out typeParameters);
                                    var parameters = ElvaLin_g2321(line);
                                    // The parameter count is the number of comma-separated pieces
                                    // in the parentheses, so "int a, int b" gives 2 and empty
                                    // parentheses give 0. The same count is passed as both minimum
                                    // and maximum.
                                    var parameterCount = 0;
                                    if (0 == parameters.Length)
                                        parameterCount = 0;
                                    else
                                        parameterCount = _g2728._g2778(parameters, ',', false).Length;
                                    declaringType._g624(_g2325(line), returnType.Length > 0, parameterCount, parameterCount, _g650._g655(returnType, ']'), _g215.UserCode, _g2728._g2758(line, 0, _g358._g394, true, true, true), _g3830.ElvaLin_g3831.ElvaLin_g2681);
                                }
                            }

                            // Only a bodied method starts skipping. An abstract header ends with
                            // ';' and has no block.
                            if (lineContent == _g2284.MethodHeader)
                            {
                                skippingBlock = true;
                                blockDepth = 0;
                            }

                            _g3830.ElvaLin_g3831.ElvaLin_g586();
                            break;
                        case _g2284.RecordHeader:
                            {
                                // A record header that opens a block is handed to _g343._g345; a
                                // one-line record goes through _g112._g123. Records are not
                                // registered as types here.
                                if (isBlockHeader)
                                {
                                    _g343._g345(ref line, lines, index);
                                }
                                else
                                {
                                    line = _g112._g123(line);
                                }
                                break;
                            }
                        case _g2284.ClassHeader:
                            {
                                var className = _g2312(line);
                                List<string> typeParameters;
                                Dictionary<string, List<string>> constraints;
                                // Type parameters and constraints are read from the header in
                                // every pass, because _g600 needs them for the context each time.
                                _g2138._g2162(line, out typeParameters, out constraints);
                                if (className.Length > 0 && pass == _g2283.TypeDeclarations)
                                {
                                    ElvaLin_g811._g850(_g3830.ElvaLin_g3831._g2703, _g3830.ElvaLin_g3831._g2698, className, fileName, filePath, false, typeParameters);
                                }
                                // ElvaLin_g1066 is called on the brace tracker for every class
                                // header, before the context for the new class is entered.
                                braceTracker.ElvaLin_g1066();
                                if (pass == _g2283.TypeDeclarations && _g3830.ElvaLin_g3831._g2698.Length > 0)
                                {
                                    _g3944.ElvaLin_g3831._g2394(className);
                                }
                                _g3830.ElvaLin_g3831._g600(className, typeParameters, constraints, _g218.ClassType);
                                if (App.ElvaLin_g16 && pass == _g2283._g485)
                                {
                                    enumInterfaceStack.Push(new List<string>());
                                }

                                if (className.Length > 0)
                                {
                                    var baseClass = "";
                                    var baseTypeArguments = "";
                                    var extendsPosition = -1;
                                    // Takes the first _g358._g373 word that is not inside angle
                                    // brackets. The text after it is trimmed by _g2972 and split
                                    // into base name and type arguments, so words inside a type
                                    // parameter bound are not read as the base class.
                                    while ((extendsPosition = _g2728._g2782(line, _g358._g373, extendsPosition + 1, true)) > -1)
                                    {
                                        if (!ElvaLin_g181._g200(line, extendsPosition, _g179.Angle))
                                        {
                                            _g2907.ElvaLin_g2946(_g2907._g2972(line.Substring(extendsPosition + _g358._g373.Length).Trim(), -1, _g2905.None), out baseClass, out baseTypeArguments);
                                            if (App.ElvaLin_g6)
                                                _g104._g107(baseClass);
                                            break;
                                        }
                                    }

                                    var interfaces = new List<string>();
                                    // A _g358._g383 word inside angle brackets is ignored;
                                    // otherwise the comma-separated names after it become the
                                    // interface list.
                                    var implementsPosition = _g2728._g2782(line, _g358._g383, 0, true);
                                    if (ElvaLin_g181._g200(line, implementsPosition, _g179.Angle))
                                        implementsPosition = -1;
                                    if (implementsPosition > -1)
                                    {
                                        foreach (var implementedName in _g2728._g2778(line.Substring(implementsPosition + _g358._g383.Length).Trim(), ',', false))
                                        {
                                            interfaces.Add(implementedName.Trim());
                                            if (pass == _g2283._g485)
                                            {
                                                var interfaceName = ElvaLin_g2166.ElvaLin_g2176(implementedName.Trim(), 0);
                                                if (App.ElvaLin_g16)
                                                    enumInterfaceStack.Peek().Add(interfaceName);
                                                if (App.ElvaLin_g6)
                                                    _g104._g107(interfaceName);
                                            }
                                        }
                                    }
                                    // Base class, its type argument count and the interfaces are
                                    // set on the context in every pass, so later lines of the
                                    // class see them.
                                    _g3830.ElvaLin_g3831._g587(baseClass, baseTypeArguments);
                                    var baseTypeArgumentCount = _g2138._g2147(baseTypeArguments);
                                    _g3830.ElvaLin_g3831.ElvaLin_g601(baseClass, baseTypeArgumentCount);
                                    _g3830.ElvaLin_g3831._g597(interfaces);

                                    if (pass == _g2283.TypeDeclarations)
                                    {
                                        if (App.ElvaLin_g6)
                                            _g104._g107(className);
                                        var isStaticClass = _g2728._g2782(line, _g358._g402, 0, true) > -1;
                                        // The new type object is registered under its short name.
                                        // _g3888 receives the whole line list and the header
                                        // index.
                                        var classType = new ElvaLin_g3886(className, _g3830.ElvaLin_g3831.ElvaLin_g2706, _g218.ClassType, _g3830.ElvaLin_g3831._g2687, isStaticClass, false);
                                        _g3944.ElvaLin_g3831._g519(className, classType);
                                        classType._g3888(lines, index);
                                        _g3944.ElvaLin_g3831.ElvaLin_g3961(line, renamedSymbols, fileName);

                                        _g513.ElvaLin_g526(_g3830.ElvaLin_g3831._g2703, className);
                                        // At context depth above 1, a class without the
                                        // _g358._g402 word is added to the enclosing type's _g635
                                        // list. That enclosing type is looked up through _g2707.
                                        if (_g3830.ElvaLin_g3831._g2689 > 1 && _g2728._g2782(line, _g358._g402, 0, true) == -1)
                                        {
                                            // nested class
                                            ElvaLin_g3886 outerType = _g3944.ElvaLin_g3831.ElvaLin_g2831(_g3830.ElvaLin_g3831._g2707);
                                            if (outerType != null)
                                                outerType._g635.Add(className);
                                        }
                                    }
                                    else if (pass == _g2283.BaseClasses)
                                    {
                                        var currentType = _g3944.ElvaLin_g3831._g2829;
                                        if (currentType != null)
                                        {
                                            currentType._g645(line, baseClass, baseTypeArguments);
                                            if (baseClass.Length > 0)
                                                currentType._g640();
                                        }
                                    }
                                    else if (pass == _g2283._g485)
                                    {
                                        if (baseClass.Length > 0)
                                        {
                                            // Failures in _g2335 are swallowed here, so a base
                                            // that cannot be resolved does not stop the class from
                                            // being read.
                                            try
                                            {
                                                _g2335(_g3944.ElvaLin_g3831._g2829);
                                            }
                                            catch { }
                                        }
                                    }
                                    else if (pass == _g2283.Members)
                                    {
                                        // The Members pass registers an ElvaLin_g2436 entry for
                                        // the class itself and, if there is a base class, a _g2437
                                        // entry that carries the element type _g3985 gives for the
                                        // base.
                                        _g3944.ElvaLin_g3831._g3958(_g2398.ElvaLin_g2436, true, className, className, false, false, false, "", "", false, className);
                                        if (baseClass.Length > 0)
                                        {
                                            var baseElementType = _g3980._g3985(baseClass);
                                            _g3944.ElvaLin_g3831._g3958(_g2398._g2437, true, className, baseElementType, false, false, false, "", "", false, baseClass);
                                        }
                                    }
                                }
                                break;
                            }
                        case _g2284.InterfaceHeader:
                            {
                                bool isGenericInterface;
                                // currentInterfaceName is replaced by the header's name even when
                                // it is empty; the name is then used after the header's braces
                                // close.
                                currentInterfaceName = _g2314(line, out isGenericInterface);
                                braceTracker.ElvaLin_g1066();
                                if (0 < currentInterfaceName.Length)
                                {
                                    if (pass == _g2283.TypeDeclarations)
                                    {
                                        if (App.ElvaLin_g6)
                                            _g104._g107(currentInterfaceName);
                                        if (_g3830.ElvaLin_g3831._g2698.Length > 0)
                                        {
                                            _g3944.ElvaLin_g3831._g2394(currentInterfaceName);
                                        }
                                    }
                                    List<string> typeParameters;
                                    Dictionary<string, List<string>> constraints;
                                    _g2138._g2162(line, out typeParameters, out constraints);
                                    _g3830.ElvaLin_g3831._g600(currentInterfaceName, typeParameters, constraints, _g218.InterfaceType);
                                    if (pass == _g2283.TypeDeclarations)
                                    {
                                        // _g3963 receives 0 when there are no type parameters,
                                        // otherwise _g2688 from the context.
                                        if (typeParameters == null)
                                            _g3944.ElvaLin_g3831._g3963(line, currentInterfaceName, _g3830.ElvaLin_g3831.ElvaLin_g2706, 0);
                                        else
                                            _g3944.ElvaLin_g3831._g3963(line, currentInterfaceName, _g3830.ElvaLin_g3831.ElvaLin_g2706, _g3830.ElvaLin_g3831._g2688);
                                        ElvaLin_g811._g850(_g3830.ElvaLin_g3831._g2703, _g3830.ElvaLin_g3831._g2700, currentInterfaceName, fileName, filePath, false, typeParameters);
                                        _g3944.ElvaLin_g3831.ElvaLin_g3961(line, renamedSymbols, fileName);
                                        // The last flag is true only for an annotated interface
                                        // whose header has no _g358._g373 word.
                                        _g3944.ElvaLin_g3831._g519(currentInterfaceName, new ElvaLin_g3886(currentInterfaceName, _g3830.ElvaLin_g3831.ElvaLin_g2706, _g218.InterfaceType, _g3830.ElvaLin_g3831._g2687, false,
                                            typeAnnotated && _g2728._g2782(line, _g358._g373, 0, true) == -1));
                                        _g513.ElvaLin_g526(_g3830.ElvaLin_g3831._g2703, currentInterfaceName);
                                    }
                                    else if (pass == _g2283.BaseClasses)
                                    {
                                        _g3944.ElvaLin_g3831._g2388(line);
                                    }
                                    else if (pass == _g2283.BaseInterfaceMembers)
                                    {
                                        string[] baseInterfaces = null;
                                        var extendsPosition = _g2728._g2782(line, _g358._g373, 0, true);
                                        if (extendsPosition > -1 && !ElvaLin_g181._g200(line, extendsPosition, _g179.Angle))
                                        {
                                            baseInterfaces = _g2728._g2778(line.Substring(extendsPosition + _g358._g373.Length).Trim(), ',', false);
                                        }
                                        if (baseInterfaces != null)
                                        {
                                            foreach (var baseInterface in baseInterfaces)
                                            {
                                                var baseInterfaceText = baseInterface.Trim();
                                                if (baseInterfaceText.Length > 0)
                                                {
                                                    string baseName, baseTypeArguments;
                                                    _g2907.ElvaLin_g2946(baseInterfaceText, out baseName, out baseTypeArguments);
                                                    var baseShortName = _g2907._g2955(baseName);
                                                    try
                                                    {
                                                        ImportBaseInterfaceMembers(baseName, baseShortName, baseTypeArguments);
                                                    }
                                                    catch { }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        case _g2284.EnumHeader:
                            {
                                // The enum's end is found first. Whatever the pass, the loop then
                                // jumps to it, so enum bodies are never read by the main loop.
                                var enumEnd = _g343._g349(lines, index);
                                if (pass == _g2283.TypeDeclarations || pass == _g2283.Members)
                                {
                                    var enumTypeName = _g2313(line);

                                    if (enumTypeName.Length > 0)
                                    {
                                        ElvaLin_g3886 enumType = null;
                                        if (pass == _g2283.TypeDeclarations)
                                        {
                                            if (App.ElvaLin_g6)
                                                _g104._g107(enumTypeName);
                                            _g3944.ElvaLin_g3831._g2377(enumTypeName);
                                            _g513.ElvaLin_g526(_g3830.ElvaLin_g3831._g2703, enumTypeName);
                                            ElvaLin_g811._g850(_g3830.ElvaLin_g3831._g2703, _g3830.ElvaLin_g3831._g2698, enumTypeName, fileName, filePath, true, null);
                                            // The full enum name is the outer type's name plus a
                                            // dot when nested, otherwise the bare name. The same
                                            // rule is repeated for each constant in the Members
                                            // pass.
                                            var outerName = _g3830.ElvaLin_g3831.ElvaLin_g2706;
                                            string fullEnumName;
                                            if (outerName.Length > 0)
                                                fullEnumName = outerName + "." + enumTypeName;
                                            else
                                                fullEnumName = enumTypeName;

                                            enumType = new ElvaLin_g3886(enumTypeName, fullEnumName, _g218.EnumType, null, false, false);
                                            _g3944.ElvaLin_g3831._g519(enumTypeName, enumType);
                                        }

                                        if (enumEnd > -1)
                                        {
                                            var staticSectionFound = false;
                                            // Reads the enum body line by line. Blank lines, lines
                                            // starting with _g112._g114, and lines starting with
                                            // either brace are passed over.
                                            for (var enumLineIndex = index + 1; enumLineIndex < enumEnd; enumLineIndex++)
                                            {
                                                var enumLine = lines[enumLineIndex].TrimEnd();

                                                // skip blank lines, comments and braces
                                                if (enumLine.Trim().Length == 0 || _g2728._g2758(enumLine, 0, _g112._g114, true, true, true))
                                                    continue;

                                                if (_g2728._g2758(enumLine, 0, '{', true) || _g2728._g2758(enumLine, 0, '}', true))
                                                    continue;

                                                string enumLineComment;
                                                _g112.ElvaLin_g121(ref enumLine, out enumLineComment);

                                                var enumLineIsBlockHeader = _g343._g348(enumLine, lines, enumLineIndex);

                                                var enumLineContent = _g2302(enumLine, enumLineIsBlockHeader, "");

                                                if (_g2333(enumLineContent))
                                                {
                                                    // The nested type line and its block are handed on,
                                                    // so its body is passed over and the rest of the
                                                    // enum is still read.
                                                    _g343._g345(ref enumLine, lines, enumLineIndex);
                                                }
                                                else
                                                {
                                                    string enumLineAnnotations;
                                                    bool enumFlag1, enumFlag2, enumFlag3;
                                                    // Annotations are removed from the enum line. The
                                                    // three flags it reports are not used here.
                                                    _g2253._g2272(ref enumLine, false, true, out enumLineAnnotations, out enumFlag1, out enumFlag2, out enumFlag3);

                                                    // In the TypeDeclarations pass, only the first line
                                                    // that is exactly _g358._g402 is consumed here.
                                                    // Later ones go through the content checks.
                                                    if (pass == _g2283.TypeDeclarations && !staticSectionFound && enumLine.Trim() == _g358._g402)
                                                    {
                                                        staticSectionFound = true;
                                                    }
                                                    else if (enumLineContent == _g2284.Other)
                                                    {
                                                        if (pass == _g2283.Members)
                                                        {
                                                            // The constant line is split on commas, and each
                                                            // piece is trimmed of ';' before ElvaLin_g2176 picks
                                                            // its name, so "A, B(1), C;" yields three pieces.
                                                            // Empty pieces and empty names are dropped.
                                                            foreach (var constant in _g2728._g2778(enumLine, ',', false))
                                                            {
                                                                var constantText = constant.Trim().TrimEnd(';', ' ');
                                                                if (constantText.Length > 0)
                                                                {
                                                                    var constantName = ElvaLin_g2166.ElvaLin_g2176(constantText, 0);
                                                                    if (constantName.Length > 0)
                                                                    {
                                                                        var outerName = _g3830.ElvaLin_g3831.ElvaLin_g2706;
                                                                        string fullEnumName;
                                                                        if (outerName.Length > 0)
                                                                            fullEnumName = outerName + "." + enumTypeName;
                                                                        else
                                                                            fullEnumName = enumTypeName;
                                                                        _g3944.ElvaLin_g3831.ElvaLin_g3956(constantName, enumTypeName, fullEnumName);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (enumLineContent == _g2284.MethodHeader || enumLineContent == _g2284.AbstractMethodHeader)
                                                    {
                                                        // When App.ElvaLin_g16 is set, type parameters are
                                                        // read for named methods, but the results are not
                                                        // stored.
                                                        if (App.ElvaLin_g16 && pass == _g2283.Members)
                                                        {
                                                            if (_g2325(enumLine).Length > 0)
                                                            {
                                                                List<string> methodTypeParameters;
                                                                Dictionary<string, List<string>> methodConstraints;
                                                                _g2138._g2158(enumLine, out methodTypeParameters, out methodConstraints);
                                                            }
                                                        }
                                                        // Only bodied methods are skipped to their end.
                                                        // Abstract ones have no body to skip.
                                                        if (enumLineContent == _g2284.MethodHeader)
                                                        {
                                                            // skip to the end of the method body
                                                            var methodEnd = _g343._g349(lines, enumLineIndex);
                                                            if (methodEnd > -1)
                                                                enumLineIndex = methodEnd;
                                                        }
                                                    }
                                                    else if (enumLineContent == _g2284.FieldDeclaration && pass == _g2283.Members)
                                                    {
                                                        bool fieldResult;
                                                        _g3650.ElvaLin_g3651(ref enumLine, enumTypeName, true, isArrowCase, out fieldResult);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // skip the entire enum
                                if (enumEnd > -1)
                                    index = enumEnd;

                                break;
                            }
                        case _g2284.FieldDeclaration:
                            {
                                if (pass == _g2283.Members)
                                {
                                    _g3944.ElvaLin_g3831.ElvaLin_g3961(line, renamedSymbols, fileName);
                                    bool fieldResult;

                                    // Fields are registered only in the Members pass, after
                                    // imported names have been substituted in the line.
                                    _g3650.ElvaLin_g3651(ref line, _g3830.ElvaLin_g3831._g2697(), true, isArrowCase, out fieldResult);
                                }
                                break;
                            }
                        case _g2284.ImportStatement:
                            // Static imports (with the _g358._g402 word) are collected only when
                            // App.ElvaLin_g16 is set. Wildcard imports lose ".*" and are recorded
                            // through _g513._g523. Single-type imports that contain a dot go to
                            // ElvaLin_g2331.
                            if (_g2728._g2782(line, _g358._g402, 0, true) > -1)
                            {
                                if (App.ElvaLin_g16)
                                {
                                    staticImports._g539(line);
                                }
                            }
                            else if (line.Contains(".*"))
                            {
                                line = _g2728._g2775(line, ".*", "", false, false, true);
                                _g513._g523(ElvaLin_g2166._g2173(line.TrimEnd(';'), -1));
                            }
                            else if (line.IndexOf('.') > -1)
                            {
                                bool isResolved;
                                ElvaLin_g2331(line, renamedSymbols, namespaceSymbols, out isResolved);
                            }
                            break;
                        case _g2284.PackageStatement:
                            // A package statement sets the package, then clears both symbol maps
                            // so imports read before it no longer apply.
                            _g3830.ElvaLin_g3831._g2694(_g2324(line));
                            renamedSymbols.Clear();
                            namespaceSymbols.Clear();
                            break;
                    }
                }
                catch
                {
                }
            }
        }
        finally
        {
            App.ElvaLin_g11(false);
            if (logTiming)
            {
                ElvaLin_g1111._g1128(fileName, Environment.TickCount - startTicks, "ASD");
            }
        }
    }

    /// <summary>
    /// Registers members of a base interface for the current interface. It returns quietly when the
    /// current type is not an interface, when the base has the interface's own short name, or when
    /// no type matches the base name and its type argument count.
    /// </summary>
    private static void ImportBaseInterfaceMembers(string baseName, string baseShortName, string baseTypeArguments)
    {
        var currentType = _g3944.ElvaLin_g3831._g2829;
        if (currentType == null || currentType._g619 != _g218.InterfaceType)
            return;

        if (currentType._g328 == baseShortName)
            return; // cannot extend itself

        var typeArgumentCount = _g2138._g2147(baseTypeArguments);

        ElvaLin_g3886 baseType = _g3944.ElvaLin_g3831._g2830(baseName, typeArgumentCount);

        if (baseType == null)
            return;

        var packageName = _g3830.ElvaLin_g3831._g2703;
        var containerName = _g3830.ElvaLin_g3831._g2700;

        // The lookup result's ElvaLin_g621 is passed with no type parameters, together with the
        // current type's _g328 and _g252 and the context's container and package names.
        _g3944.ElvaLin_g3831._g2397(baseType.ElvaLin_g621, null, currentType._g328, currentType._g252, containerName, packageName);
    }

    /// <summary>
    /// Builds the text of expression minus subtrahend. When nothing simpler applies and the
    /// subtrahend is not a plain name, unresolved is set and the result is null, unless App._g17 is
    /// set.
    /// </summary>
    public static string _g2293(string subtrahend, string expression, out bool unresolved)
    {
        unresolved = false;

        // Subtracting "0" returns the expression as it is.
        if (subtrahend == "0")
            return expression;

        _g217 subtrahendType, expressionType;
        // Two int literals are subtracted numerically, so expression "10" and subtrahend "3" give
        // "7".
        if (_g2592.ElvaLin_g2596(subtrahend, out subtrahendType) && subtrahendType == _g217.Int && _g2592.ElvaLin_g2596(expression, out expressionType) && expressionType == _g217.Int)
        {
            return (_g2592._g2619(expression) - _g2592._g2619(subtrahend)).ToString();
        }

        // The spacing around "+subtrahend" is normalised first, so a matching term can be
        // cancelled. "n+1" minus "1" becomes "n + 1", then " + 1" is removed and the result is
        // "n".
        expression = _g2728._g2775(expression, "+" + subtrahend, " + " + subtrahend, false, false, true);
        expression = _g2728._g2775(expression, "  + " + subtrahend, " + " + subtrahend, false, false, true);
        expression = _g2728._g2775(expression, subtrahend + "+", subtrahend + " + ", false, false, true);
        expression = _g2728._g2775(expression, subtrahend + " +  ", subtrahend + " + ", false, false, true);

        if (_g2728.ElvaLin_g2781(expression, " + " + subtrahend, 0, false, true) > -1)
        {
            expression = _g2728._g2775(expression, " + " + subtrahend, "", false, false, true);
            return expression;
        }

        if (_g2728.ElvaLin_g2781(expression, subtrahend + " + ", 0, false, true) > -1)
        {
            expression = _g2728._g2775(expression, subtrahend + " + ", "", false, false, true);
            return expression;
        }

        // An expression that _g2907._g2983 accepts is wrapped in parentheses before a subtraction
        // is appended, so the minus sign applies to the whole expression.
        if (_g2907._g2983(expression))
            expression = "(" + expression + ")";

        // When the subtrahend's _g2982 form has no '(', the subtraction is written out, with the
        // subtrahend in parentheses when _g2983 accepts it.
        if (_g2728.ElvaLin_g2781(_g2907._g2982(subtrahend), '(', 0) == -1)
        {
            if (_g2907._g2983(subtrahend))
                return expression + " - (" + subtrahend + ")";
            else
                return expression + " - " + subtrahend;
        }
        unresolved = true;

        if (App._g17)
        {
            if (_g2907._g2983(subtrahend))
                return expression + " - (" + subtrahend + ")";
            else
                return expression + " - " + subtrahend;
        }
        else
            return null;
    }

    /// <summary>
    /// Classifies a single statement. isContinuation starts as true and ends as false for anything
    /// not matched below. Every other flag is false unless its case is hit.
    /// </summary>
    public static void _g2294(string statement, bool insideBlock, out bool isContinuation, out bool isDo, out bool isElse, out bool isThrow, out bool isTry, out bool isOpenBrace, out bool isCloseBrace, out bool isYield, out bool isKeyword367)
    {
        var trimmed = statement.TrimEnd(';', ' ').Trim();
        isContinuation = true;
        isDo = isElse = isThrow = isTry = isOpenBrace = isCloseBrace = isYield = isKeyword367 = false;

        if (trimmed == "{")
        {
            isOpenBrace = true;
            return;
        }

        // A line made only of "}" is a close brace. Outside a block, "} else" also counts as a
        // close brace. "} while (x);" does not, so it reaches the keyword checks.
        if (_g650._g654(trimmed, '}'))
        {
            if (trimmed.Length == 1)
            {
                isCloseBrace = true;
                return;
            }
            else
            {
                if (!insideBlock)
                {
                    var closeBrace = trimmed.IndexOf('}');
                    if (!_g2728._g2758(trimmed.Substring(closeBrace + 1).TrimStart(), 0, "while", false, false, true))
                    {
                        isCloseBrace = true;
                        return;
                    }
                }
            }
        }

        // Inside a block, only the brace cases above count, and nothing else is a continuation.
        if (insideBlock)
        {
            isContinuation = false;
            return;
        }

        if (trimmed == _g358._g370)
        {
            isThrow = true;
            return;
        }

        // A match with _g358._g399 or _g358._g407 is a continuation, but sets no flag.
        if (trimmed == _g358._g399)
        {
            return;
        }

        if (trimmed == _g358._g367)
        {
            isKeyword367 = true;
            return;
        }

        if (trimmed == _g358._g410)
        {
            isDo = true;
            return;
        }

        if (trimmed == _g358._g377)
        {
            isElse = true;
            return;
        }

        if (trimmed == _g358._g369)
        {
            isTry = true;
            return;
        }

        if (trimmed == _g358._g407)
        {
            return;
        }

        if (trimmed == _g358._g362)
        {
            isYield = true;
            return;
        }

        isContinuation = false;
    }

    /// <summary>
    /// Returns the type part of a declaration. Everything from '=' on is dropped, or a trailing ';'
    /// when there is no '='. A final bracket group, as in "values[]", is removed before
    /// ElvaLin_g2166._g2173 reads the rest. An unmatched ']' gives "".
    /// </summary>
    public static string _g2295(string declaration)
    {
        var assignmentPosition = declaration.IndexOf('=');

        if (assignmentPosition > -1)
        {
            declaration = declaration.Substring(0, assignmentPosition).TrimEnd();
        }
        else
        {
            declaration = declaration.TrimEnd(';', ' ');
        }

        if (_g650._g655(declaration, ']'))
        {
            var openBracket = ElvaLin_g181._g194(declaration, declaration.Length - 1);
            if (openBracket > -1)
                declaration = declaration.Substring(0, openBracket).TrimEnd();
            else
                return "";
        }

        return ElvaLin_g2166._g2173(declaration, -1);
    }

    /// <summary>
    /// When App._g17 is set, "::" is read as '.'. The name passes if the qualifier before its last
    /// dot passes _g2845, or if _g3202._g2848 can split off a base name that passes.
    /// </summary>
    public static bool ElvaLin_g2296(string typeName)
    {
        if (App._g17)
            typeName = typeName.Replace("::", ".");

        var lastDot = typeName.LastIndexOf('.');

        if (lastDot > -1)
        {
            var qualifier = typeName.Substring(0, lastDot);
            if (_g3944.ElvaLin_g3831._g2845(qualifier))
                return true;
        }

        string baseName;
        if (_g3202._g2848(typeName, out baseName, out _, out _, false, false) && _g3944.ElvaLin_g3831._g2845(baseName))
            return true;

        return false;
    }

    /// <summary>
    /// Splits a parameter. Annotations are removed, and the _g358.ElvaLin_g376 word, when present,
    /// is removed and sets isFinal. Only a varargs parameter fills name, type and suffix. Any other
    /// parameter gets empty strings for those outputs.
    /// </summary>
    public static bool _g2297(ref string parameter, out string parameterName, out string defaultValue, out string arraySuffix, out string genericArguments, out string baseType, out bool isVarArgs, out bool isFinal)
    {
        genericArguments = "";
        isVarArgs = false;
        isFinal = false;

        bool annotationFlag1, annotationFlag2;

        _g2253._g2273(ref parameter, out _, out annotationFlag1, out annotationFlag2);

        if (_g2728._g2782(parameter, _g358.ElvaLin_g376, 0, true) > -1)
        {
            isFinal = true;
            parameter = _g2728.ElvaLin_g2776(parameter, _g358.ElvaLin_g376, "", false, true);
        }

        parameter = parameter.Trim();

        if (parameter.Contains("..."))
        {
            var ellipsisPosition = _g650.ElvaLin_g661(parameter, "...");
            var typeText = parameter.Substring(0, ellipsisPosition).Trim();
            parameterName = parameter.Substring(ellipsisPosition + "...".Length).Trim();
            isVarArgs = true;
            string elementType;
            int genericStart;
            // The "..." adds one array level to any brackets on the type. "String... args" gives
            // suffix "[]", and "int[]... rows" gives "[][]" with element type "int".
            if (_g650._g655(typeText, ']'))
            {
                var bracketStart = ElvaLin_g181._g199(typeText, typeText.Length - 1);
                var brackets = typeText.Substring(bracketStart);
                elementType = typeText.Substring(0, bracketStart).TrimEnd();
                arraySuffix = "[]" + brackets;
            }
            else
            {
                arraySuffix = "[]";
                elementType = typeText;
            }
            // For "List<String>... xs", the base type is "List" and the generic arguments are
            // "<String>"; a '<' without a match leaves them empty.
            genericStart = typeText.IndexOf('<');
            if (genericStart > -1)
            {
                baseType = typeText.Substring(0, genericStart).TrimEnd();
                var genericEnd = ElvaLin_g181.ElvaLin_g211(typeText, genericStart);
                if (genericEnd > -1)
                    genericArguments = typeText.Substring(genericStart, 1 + genericEnd - genericStart);
            }
            else
            {
                baseType = elementType;
            }
            defaultValue = "";
            return false;
        }
        else
        {
            parameterName = baseType = defaultValue = arraySuffix = "";

            return false;
        }
    }

    /// <summary>
    /// Returns the return type of a method header, or "" for a constructor-like header or one that
    /// ends inside the modifiers. Method type parameters in angle brackets are returned through
    /// typeParameters.
    /// </summary>
    public static string _g2298(string declaration, out string typeParameters)
    {
        typeParameters = "";
        int position;
        bool modifierFound;
        bool keepLooking = true;

        // The scan starts after the prefix _g2728._g2750 returns, then skips modifiers until a
        // full sweep over DeclarationModifiers finds none. Each match also skips one following
        // character unless that character is '<'.
        position = _g2728._g2750(declaration).Length;
        while (keepLooking)
        {
            if (App._g58) { return ""; }
            modifierFound = false;
            for (int i = 0; i < DeclarationModifiers.Count; i++)
            {
                // skip past modifiers
                if (_g2728._g2758(declaration, position, DeclarationModifiers[i], false, true, true))
                {
                    position += DeclarationModifiers[i].Length;
                    if (position == declaration.Length) { return ""; }
                    if (declaration[position] != '<')
                    {
                        position += 1;
                    }
                    modifierFound = true;
                }
            }
            if (!modifierFound) { keepLooking = false; }
        }

        int genericStart;
        // A '<' right after the modifiers starts method type parameters. They are captured up to
        // the matching '>', and an unmatched '<' returns "".
        if (_g2728._g2758(declaration, position, '<', true))
        {
            genericStart = declaration.IndexOf('<', position);
            var genericEnd = ElvaLin_g181.ElvaLin_g211(declaration, genericStart);
            if (genericEnd > -1)
            {
                position = genericEnd + 1;
                typeParameters = declaration.Substring(genericStart, 1 + genericEnd - genericStart);
            }
            else { return ""; }
        }

        var typeStart = -1;
        // Reads dotted name segments. Each segment may carry its own type arguments, so
        // "Map.Entry<K, V>" is taken whole. A '(' right after the first name means a constructor
        // and gives "". An unmatched '<' returns the name read so far.
        while (true)
        {
            var name = ElvaLin_g2166.ElvaLin_g2176(declaration, position);
            var nameStart = _g650.ElvaLin_g661(declaration, name, position);
            position = nameStart + name.Length;
            if (typeStart == -1) { typeStart = nameStart; }

            var nextChar = _g2728._g2797(declaration, position);
            if (nextChar == '.')
            {
                position += 1; // outer classes/namespaces
                continue;
            }

            if (nextChar != '<')
            {
                if (nextChar == '(') return "";
                break;
            }

            var argumentsStart = declaration.IndexOf('<', nameStart);
            var argumentsEnd = ElvaLin_g181.ElvaLin_g211(declaration, argumentsStart);
            if (argumentsEnd <= -1)
                return declaration.Substring(nameStart, position - nameStart).Trim();
            position = argumentsEnd + 1;
            if (declaration[position] != '.') { break; }
            position += 1; // outer classes/namespaces
        }

        // array brackets as part of the type
        if (_g2728._g2758(declaration, position, '[', true))
        {
            var bracketStart = declaration.IndexOf('[', position);
            var bracketEnd = ElvaLin_g181._g209(declaration, bracketStart);
            if (bracketEnd > -1)
            {
                position = bracketEnd + 1;
            }
            else
                return declaration.Substring(typeStart, position - typeStart).Trim();
        }
        return declaration.Substring(typeStart, position - typeStart).Trim();
    }

    /// <summary>
    /// True for a block header that has the word "default" not directly followed by '('.
    /// </summary>
    public static bool _g2299(string line, List<string> lines, int index)
    {
        var keywordPosition = _g2728._g2782(line, "default", 0, true);

        if (keywordPosition > -1 && _g2728._g2797(line, keywordPosition + "default".Length) != '(' && _g343._g348(line, lines, index))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True for a block header starting with _g358._g394 and a space.
    /// </summary>
    public static bool _g2300(string line, List<string> lines, int index)
    {
        if (_g2728._g2758(line, 0, _g358._g394 + " ", true, true, true)
            && _g343._g348(line, lines, index))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for a block header with the word "static" not directly followed by '(' and with none of
    /// the words that _g2303, ElvaLin_g2306 and _g2304 look for.
    /// </summary>
    public static bool ElvaLin_g2301(string line, List<string> lines, int index)
    {
        var staticPosition = _g2728._g2782(line, "static", 0, true);

        if (staticPosition > -1
            && _g2728._g2797(line, staticPosition + "static".Length) != '('
            && _g343._g348(line, lines, index)
            && _g2728._g2782(line, _g358._g365, 0, true) == -1 && _g2728._g2782(line, _g358._g372, 0, true) == -1 && _g2728._g2782(line, _g358._g384, 0, true) == -1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Classifies a line into a _g2284 kind. The first matching rule wins. The line is first
    /// rewritten by _g2138._g2149, but only the local copy changes.
    /// </summary>
    public static _g2284 _g2302(string line, bool isBlockHeader, string currentTypeName)
    {
        _g2138._g2149(ref line);

        // For block headers, the order is class, interface, enum, record, method, then an arrow
        // (read as a field), then "@@interface". A header that fits none of these is Other.
        if (isBlockHeader)
        {
            if (_g2303(line))
                return _g2284.ClassHeader;

            if (_g2304(line))
                return _g2284.InterfaceHeader;

            if (ElvaLin_g2306(line))
                return _g2284.EnumHeader;

            if (_g2305(line, isBlockHeader))
                return _g2284.RecordHeader;

            if (_g2309(line, currentTypeName))
                return _g2284.MethodHeader;

            if (_g650._g658(line, "->"))
                return _g2284.FieldDeclaration;

            if (_g2728._g2782(line, "@@interface", 0, true) > -1)
                return _g2284.AnnotationType;
        }
        else
        {
            // For lines ending with ';', abstract, native, import and package lines are recognised
            // first.
            if (_g650._g655(line, ';'))
            {
                if (_g2307(line))
                    return _g2284.AbstractMethodHeader;

                if (DefinesNativeMethod(line))
                    return _g2284.APIDeclaration;

                if (_g2728._g2758(line, 0, "import ", true, true, true))
                    return _g2284.ImportStatement;

                if (_g2728._g2758(line, 0, _g358._g393 + " ", true, true, true))
                    return _g2284.PackageStatement;

                // An assignment whose left side is unchanged by _g2173 counts as a statement
                // (Other). Without '(', a line that _g2173 leaves unchanged is Other and anything
                // else is a field. A '=' before the first '(' makes a field, as in "List<X> a =
                // make();".
                var assignmentPosition = _g2728.ElvaLin_g2781(line, '=', 0);
                if (assignmentPosition > -1 && ElvaLin_g2166._g2173(line.Substring(0, assignmentPosition).Trim(), -1) == line.Substring(0, assignmentPosition).Trim())
                    return _g2284.Other;

                var openParen = _g2728.ElvaLin_g2781(line, '(', 0);
                if (openParen == -1)
                {
                    if (ElvaLin_g2166._g2173(line.TrimEnd(';', ' '), -1) == line.Trim().TrimEnd(';', ' '))
                        return _g2284.Other;
                    return _g2284.FieldDeclaration;
                }
                else if (assignmentPosition > -1 && assignmentPosition < openParen)
                    return _g2284.FieldDeclaration;
            }
            else if (App._g17 || App.ElvaLin_g16)
            {
                return _g2284.Other;
            }
        }
        return _g2284.Other;
    }

    /// <summary>
    /// True when the _g358._g365 word appears and is not directly preceded by ':'.
    /// </summary>
    public static bool _g2303(string line)
    {
        int classPosition = _g2728._g2782(line, _g358._g365, 0, true);
        if (classPosition > -1)
        {
            if (classPosition == 0 || _g2728._g2799(line, classPosition - 1) != ':')
                return true;
        }
        return false;
    }

    public static bool _g2304(string line)
    {
        if (_g2728._g2782(line, _g358._g384, 0, true) > -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A record header must open a block and contain '('. The "record" word must not follow a
    /// class, enum or interface keyword, and a name must come after it.
    /// </summary>
    public static bool _g2305(string line, bool isBlockHeader)
    {
        if (!isBlockHeader || 0 > (line.IndexOf('(')))
        {
            return false;
        }
        int recordPosition;
        if (0 <= (recordPosition = _g2728._g2782(line, "record", 0, true)) && -1 == _g2728._g2782(line, "class record", 0, true) && -1 == _g2728._g2782(line, "enum record", 0, true) && -1 == _g2728._g2782(line, "interface record", 0, true))
        {
            var nameStart = recordPosition + "record".Length;
            return ElvaLin_g2166.ElvaLin_g2176(line, nameStart).Length > 0;
        }
        return false;
    }

    public static bool ElvaLin_g2306(string line)
    {
        if (_g2728._g2782(line, _g358._g372, 0, true) > -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the _g358._g359 word appears and either there is no _g358._g365 word or that word
    /// is directly preceded by ':'.
    /// </summary>
    public static bool _g2307(string line)
    {
        if (_g2728._g2782(line, _g358._g359, 0, true) > -1)
        {
            var classPosition = _g2728._g2782(line, _g358._g365, 0, true);
            if (classPosition == -1 || _g2728._g2799(line, classPosition - 1) == ':')
                return true;
        }
        return false;
    }

    /// <summary>
    /// A "native" word counts only when a '(' comes after it on the line.
    /// </summary>
    private static bool DefinesNativeMethod(string line)
    {
        int nativePosition;
        if ((nativePosition = _g2728._g2782(line, "native", 0, true)) > -1 && (_g2728.ElvaLin_g2781(line, '(', nativePosition) > nativePosition))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Decides whether a line with parentheses is a method or constructor header. The '(' needs a
    /// matching ')' on the same line, and lines starting with ',' are parameter continuations.
    /// </summary>
    public static bool _g2309(string line, string currentTypeName)
    {
        var openParen = _g2728.ElvaLin_g2781(line, '(', 0);
        if (openParen > -1)
        {
            if (ElvaLin_g181._g189(line, openParen) == -1)
                return false;
            if (_g2728._g2758(line, 0, ',', true))
                return false; // parameter continuation line
            var header = line.Substring(0, openParen).Trim();
            // A header that is a single word is a constructor when it equals currentTypeName. With
            // no type name given, a control statement such as "while (x)" is rejected. A single
            // word followed by ';' is a call, not a header.
            if (header.IndexOf(' ') == -1)
            {
                if (currentTypeName.Length > 0)
                {
                    if (header == currentTypeName)
                        return true;
                }
                else if (_g2310(line))
                {
                    return false;
                }

                if (_g650._g655(line, ';'))
                    return false;

                return true;
            }

            // A header with spaces is rejected when it is exactly _g358.ElvaLin_g371 or contains
            // '='. For example, "int x = f(a)" has "int x = f" before the parenthesis and is
            // rejected.
            if (header == _g358.ElvaLin_g371)
                return false;

            if (header.IndexOf('=') > -1)
                return false;

            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the text before the first '(' is one of the listed statement keywords, or when the
    /// trimmed line (two or more characters) starts with one of five _g358 keywords.
    /// </summary>
    public static bool _g2310(string line)
    {
        var openParen = line.IndexOf('(');
        if (openParen > -1)
        {
            switch (line.Substring(0, openParen).Trim())
            {
                case "if":
                case "else if":
                case "for":
                case "while":
                case "catch":
                case "switch":
                case "synchronized":
                    return true;
            }
        }

        var trimmed = line.Trim();
        if (trimmed.Length < 2)
            return false;

        if (_g2728._g2758(trimmed, 0, _g358._g369, false, false, true) || _g2728._g2758(trimmed, 0, _g358._g370, false, false, true) || _g2728._g2758(trimmed, 0, _g358._g410, false, false, true) || _g2728._g2758(trimmed, 0, _g358._g364, false, false, true) || _g2728._g2758(trimmed, 0, _g358._g377, false, false, true))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A "{" line outside a block starts an initializer when there is no earlier significant line,
    /// or when that line ends with ';', is exactly _g358._g402, or starts with a brace.
    /// </summary>
    public static bool ElvaLin_g2311(List<string> lines, int index, bool insideBlock)
    {
        if (!insideBlock)
        {
            if (_g2728._g2758(lines[index], 0, '{', true))
            {
                var previousIndex = _g2907._g2962(lines, (index - 1));
                if (previousIndex == -1)
                    return true;
                if (previousIndex > -1 && (_g2728._g2759(lines[previousIndex], -1, ';', true) || lines[previousIndex].Trim() == _g358._g402 || _g2728._g2758(lines[previousIndex], 0, '{', true) || _g2728._g2758(lines[previousIndex], 0, '}', true)))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the name after the _g358._g365 word and a space, or "" when that word is missing.
    /// </summary>
    public static string _g2312(string line)
    {
        var classPosition = _g2728._g2782(line, _g358._g365 + " ", 0, true);
        if (classPosition > -1)
        {
            var nameStart = classPosition + _g358._g365.Length + 1;
            return ElvaLin_g2166._g2175(line, nameStart);
        }
        else
            return "";
    }

    /// <summary>
    /// The enum name is read backwards from just before a _g358._g383 word when there is one,
    /// otherwise from the end of the line.
    /// </summary>
    public static string _g2313(string line)
    {
        int implementsPosition;
        implementsPosition = _g2728.ElvaLin_g2781(line, _g358._g383, 0, false, true);
        if (implementsPosition > -1)
        {
            return ElvaLin_g2166._g2172(line, implementsPosition - 1);
        }
        else
            return ElvaLin_g2166._g2172(line, -1);
    }

    public static string _g2314(string line)
    {
        int interfacePosition;
        if ((interfacePosition = _g2728._g2782(line, _g358._g384 + " ", 0, true)) > -1)
        {
            var nameStart = interfacePosition + _g358._g384.Length + 1;
            return ElvaLin_g2166._g2175(line, nameStart);
        }
        return "";
    }

    /// <summary>
    /// Same name lookup as the overload above. It also reports whether '&lt;' directly follows the
    /// name.
    /// </summary>
    public static string _g2314(string line, out bool isGeneric)
    {
        var interfacePosition = _g2728._g2782(line, _g358._g384 + " ", 0, true);
        if (interfacePosition > -1)
        {
            var nameStart = interfacePosition + _g358._g384.Length + 1;
            var interfaceName = ElvaLin_g2166._g2175(line, nameStart);
            if (_g2728._g2797(line, nameStart + interfaceName.Length) == '<')
            {
                isGeneric = true;
            }
            else
                isGeneric = false;
            return interfaceName;
        }
        isGeneric = false;
        return "";
    }

    public static string _g2315(string line)
    {
        var recordPosition = _g2728._g2782(line, "record ", 0, true);
        if (recordPosition > -1)
        {
            var nameStart = recordPosition + "record ".Length;
            return ElvaLin_g2166._g2175(line, nameStart);
        }
        else
            return "";
    }

    /// <summary>
    /// Returns the first of three modifier words found, in a fixed order: ElvaLin_g396, then _g395,
    /// then _g394. A line without any of them gives "".
    /// </summary>
    public static string ElvaLin_g2316(string line)
    {
        if (_g2728._g2782(line, _g358.ElvaLin_g396, 0, true) > -1)
            return _g358.ElvaLin_g396;
        else if (_g2728._g2782(line, _g358._g395, 0, true) > -1)
            return _g358._g395;
        else if (_g2728._g2782(line, _g358._g394, 0, true) > -1)
            return _g358._g394;
        else
            return "";
    }

    /// <summary>
    /// True when any of the three words that ElvaLin_g2316 checks appears.
    /// </summary>
    public static bool _g2317(string line)
    {
        return _g2728._g2782(line, _g358.ElvaLin_g396, 0, true) > -1 || _g2728._g2782(line, _g358._g395, 0, true) > -1 || _g2728._g2782(line, _g358._g394, 0, true) > -1;
    }

    /// <summary>
    /// Type header kinds; records and annotation types are not included.
    /// </summary>
    public static bool _g2318(_g2284 content)
    {
        switch (content)
        {
            case _g2284.ClassHeader:
            case _g2284.InterfaceHeader:
            case _g2284.EnumHeader:
                return true;
        }
        return false;
    }

    public static bool _g2319(_g2284 content)
    {
        switch (content)
        {
            case _g2284.MethodHeader:
            case _g2284.AbstractMethodHeader:
            case _g2284.APIDeclaration:
                return true;
        }

        return false;
    }

    /// <summary>
    /// True for lines starting with one of several _g358 statement keywords. _g362 and _g367 also
    /// match when they stand alone with ';'.
    /// </summary>
    public static bool _g2320(string line)
    {
        if (line.Trim() == _g358._g362 + ";" || _g2728._g2758(line, 0, _g358._g362 + " ", true, true, true) || _g2728._g2758(line, 0, _g358._g407, true, true, true) || line.Trim() == _g358._g367 + ";" || _g2728._g2758(line, 0, _g358._g367 + " ", true, true, true) || _g2728._g2758(line, 0, _g358._g399, true, false, true))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the text inside the parentheses that close last on the line. "void f(int a, int b)
    /// throws X" gives the parameter list. It returns "" without a ')' or its match.
    /// </summary>
    public static string ElvaLin_g2321(string line)
    {
        var closeParen = line.LastIndexOf(')');
        if (closeParen > -1)
        {
            var openParen = ElvaLin_g181._g194(line, closeParen);
            if (openParen > -1)
                return ElvaLin_g181._g187(line, openParen, closeParen);
        }
        return "";
    }

    /// <summary>
    /// Empty or blank parameter text gives 0. Otherwise the result is the number of comma-separated
    /// pieces.
    /// </summary>
    public static int _g2322(string line)
    {
        string parameters = ElvaLin_g2321(line);

        if (parameters.Trim().Length == 0)
        {
            return 0;
        }

        return _g2728._g2778(parameters, ',', false).Length;
    }

    /// <summary>
    /// Joins constraint names with ", ", removing the current package prefix. In package "a.b",
    /// "a.b.Foo" becomes "Foo". A null list gives "".
    /// </summary>
    public static string _g2323(List<_g3785> constraints)
    {
        var result = "";

        if (constraints != null)
        {
            for (var index = 0; index < constraints.Count; index++)
            {
                if (index > 0)
                    result += ", ";

                string constraintName = constraints[index]._g575;

                if (_g650.ElvaLin_g656(constraintName, _g3830.ElvaLin_g3831._g2703 + "."))
                    constraintName = constraintName.Substring((_g3830.ElvaLin_g3831._g2703 + ".").Length);

                result += constraintName;
            }
        }

        return result;
    }

    /// <summary>
    /// Removes the leading _g358._g393 text and the trailing ';' and spaces from the trimmed line.
    /// </summary>
    public static string _g2324(string line)
    {
        string packageName = line.Trim().Substring(_g358._g393.Length).Trim().TrimEnd(';', ' ');
        return packageName;
    }

    /// <summary>
    /// Returns the name just before the first '(', but only when that '(' comes before any '{'.
    /// Otherwise it returns "".
    /// </summary>
    public static string _g2325(string line)
    {
        _g2138._g2149(ref line);
        var openParen = line.IndexOf('(');
        var openBrace = line.IndexOf('{');
        if (openParen > -1)
        {
            if (openBrace == -1 || openParen < openBrace)
            {
                return ElvaLin_g2166._g2172(line, openParen - 1);
            }
        }
        return "";
    }

    /// <summary>
    /// Finds a member's name and the type written before it. The name comes before '(' for methods,
    /// before the final brace group for properties with a body, and otherwise at the end of the
    /// line or as ElvaLin_g2436 for the indexer form.
    /// </summary>
    public static void ElvaLin_g2326(string line, out string memberName, out string typeName, out bool isGenericType)
    {
        isGenericType = false;
        var originalLine = line;
        _g2138._g2149(ref line);
        int namePosition;
        var openParen = line.IndexOf('(');
        if (openParen > -1)
        {
            memberName = ElvaLin_g2166._g2172(line, openParen - 1);
            namePosition = _g2728._g2785(line, memberName, openParen, true);
        }
        else if (_g650._g655(line, '}'))
        {
            // automatic property with a body
            var openBrace = ElvaLin_g181._g194(line, line.Length - 1);
            memberName = ElvaLin_g2166._g2172(line, openBrace - 1);
            namePosition = _g2728._g2785(line, memberName, openBrace, true);
        }
        else
        {
            if (_g2728._g2782(line, _g2398.ElvaLin_g2436 + "[", 0, true) > -1)
            {
                memberName = _g2398.ElvaLin_g2436;
            }
            else
            {
                memberName = ElvaLin_g2166._g2172(line, -1);
            }
            namePosition = _g2728._g2785(line, memberName, -1, true);
        }

        if (namePosition > -1)
        {
            bool isArrayType = false;
            typeName = "";
            var typeText = line.Substring(0, namePosition).TrimEnd();
            // An array type keeps its bracket text joined to the element type's name.
            if (_g650._g655(typeText, ']'))
            {
                var openBracket = ElvaLin_g181._g194(typeText, typeText.Length - 1);
                if (openBracket > -1)
                {
                    typeName = ElvaLin_g2166._g2173(typeText.Substring(0, openBracket).TrimEnd(), -1) + typeText.Substring(openBracket).TrimEnd();
                    isArrayType = true;
                }
            }
            if (!isArrayType)
                typeName = ElvaLin_g2166._g2173(line, namePosition - 1);

            // A space between the type name and '<' is removed first. The type counts as generic
            // when its first occurrence is directly followed by '<'.
            originalLine = originalLine.Replace(typeName + " <", typeName + "<");

            if (_g2728._g2782(originalLine, typeName, 0, true) == _g2728._g2782(originalLine, typeName + "<", 0, true))
            {
                isGenericType = true;
            }
        }
        else
        {
            typeName = "";
        }
    }

    /// <summary>
    /// True when the line holds nothing but the six modifier words removed here.
    /// </summary>
    public static bool _g2327(string line)
    {
        line = _g2728.ElvaLin_g2776(line, _g358.ElvaLin_g376, "", false, true);
        line = _g2728.ElvaLin_g2776(line, _g358._g359, "", false, true);
        line = _g2728.ElvaLin_g2776(line, _g358._g402, "", false, true);
        line = _g2728.ElvaLin_g2776(line, _g358.ElvaLin_g396, "", false, true);
        line = _g2728.ElvaLin_g2776(line, _g358._g394, "", false, true);
        line = _g2728.ElvaLin_g2776(line, _g358._g395, "", false, true);

        return line.Trim().Length == 0;
    }

    /// <summary>
    /// Finds the block following a line together with any catch and finally blocks after it.
    /// </summary>
    public static void _g2328(List<string> lines, int index, out int blockStart, out int blockEnd, out int lastBlockEnd, out bool hasCatch, out bool hasFinally)
    {
        hasCatch = false;
        hasFinally = false;
        blockEnd = -1;
        lastBlockEnd = -1;

        // The block is taken to start at the next significant line after index. The catch and
        // finally blocks directly after it extend lastBlockEnd. Without a block, blockEnd and
        // lastBlockEnd stay -1.
        blockStart = _g2907._g2959(lines, index + 1);
        if (blockStart == -1)
            return;

        blockEnd = _g343._g349(lines, blockStart);
        if (blockEnd == -1)
            return;

        var keepLooking = true;
        lastBlockEnd = blockEnd;
        while (keepLooking)
        {
            if (App._g58) return;
            var nextIndex = _g2907._g2959(lines, lastBlockEnd + 1);
            if (nextIndex > -1)
            {
                if (_g2728._g2758(lines[nextIndex], 0, "catch", true, true, true))
                {
                    lastBlockEnd = _g343._g349(lines, nextIndex);
                    hasCatch = true;
                }
                else if (_g2728._g2758(lines[nextIndex], 0, "finally", true, true, true))
                {
                    lastBlockEnd = _g343._g349(lines, nextIndex);
                    hasFinally = true;
                }
                else
                    keepLooking = false;
            }
            else
                keepLooking = false;
        }
    }

    public static string _g2329
    {
        get
        {
            return "Continue";
        }
    }

    public static string _g2330
    {
        get
        {
            return "Break";
        }
    }

    /// <summary>
    /// Records a single-type import. Names directly in java.lang, such as java.lang.String (two
    /// dots), are only flagged. Names that _g669._g677 leaves unchanged go to renamedSymbols;
    /// converted ones go to namespaceSymbols. The first import of a short name wins.
    /// </summary>
    public static void ElvaLin_g2331(string line, Dictionary<string, string> renamedSymbols, Dictionary<string, string> namespaceSymbols, out bool isNamespaceImport)
    {
        isNamespaceImport = false;
        var symbolName = ElvaLin_g2166._g2172(line.TrimEnd(';', ' '), -1);
        var fullName = ElvaLin_g2166._g2173(line.TrimEnd(';', ' '), -1);

        if (_g650.ElvaLin_g656(fullName, "java.lang.") && _g2728._g2795(fullName, '.') == 2)
        {
            isNamespaceImport = true;
            return;
        }

        var convertedName = fullName;
        _g669._g677(ref convertedName, false);

        if (convertedName == fullName)
        {
            if (!renamedSymbols.ContainsKey(symbolName))
                renamedSymbols.Add(symbolName, fullName);
        }
        else
        {
            if (!namespaceSymbols.ContainsKey(symbolName))
                namespaceSymbols.Add(symbolName, fullName);

            isNamespaceImport = true;
        }
    }

    /// <summary>
    /// Determines if the line is a class, interface, or enum header.
    /// If so, the type name is returned.
    /// </summary>
    public static bool _g2332(string line, _g2284 content, out string typeName)
    {
        if (content == _g2284.ClassHeader)
        {
            typeName = _g2312(line);
            return true;
        }
        else if (content == _g2284.EnumHeader)
        {
            typeName = _g2313(line);
            return true;
        }
        else if (content == _g2284.InterfaceHeader)
        {
            typeName = _g2314(line);
            return true;
        }
        else
        {
            typeName = "";
            return false;
        }
    }

    public static bool _g2333(_g2284 content)
    {
        switch (content)
        {
            case _g2284.ClassHeader:
            case _g2284.EnumHeader:
            case _g2284.InterfaceHeader:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Detects a new-expression with a body. A line starting with _g358._g405 never counts.
    /// Otherwise _g405 must be directly followed by '(' on a block header line.
    /// </summary>
    public static bool _g2334(string line, List<string> lines, int index, out int newPosition)
    {
        if (_g2728._g2758(line, 0, _g358._g405, true, false, true))
        {
            newPosition = -1;
            return false;
        }

        newPosition = _g2728._g2782(line, _g358._g405, 0, true);

        int headerIndex;
        if (newPosition > -1 && _g2728._g2797(line, newPosition + _g358._g405.Length) == '(' && _g343._g348(line, lines, index, out headerIndex))
        {
            // Text before the new-expression marks it as anonymous right away. Otherwise it is
            // anonymous only if some body line starting with _g358._g363 ends with ';' or contains
            // "->".
            var isAnonymousClass = line.Substring(0, newPosition).Trim().Length > 0;
            if (!isAnonymousClass)
            {
                var blockEnd = _g343._g349(lines, headerIndex);
                if (blockEnd > -1)
                {
                    for (var bodyIndex = headerIndex + 1; bodyIndex < blockEnd; bodyIndex++)
                    {
                        var bodyLine = lines[bodyIndex].Trim();
                        if (_g650.ElvaLin_g656(bodyLine, _g358._g363))
                        {
                            if (_g650._g655(bodyLine, ';') || _g650._g658(bodyLine, "->"))
                            {
                                isAnonymousClass = true;
                                break;
                            }
                        }
                    }
                }
            }
            if (isAnonymousClass)
                return true;
        }
        return false;
    }

    /// <summary>
    /// For a class, each type that _g2904 lists is passed to _g2397. Only the first one carries its
    /// type parameters; the others get null. Null types and interfaces are ignored.
    /// </summary>
    public static void _g2335(ElvaLin_g3886 type)
    {
        if (type == null)
            return;
        if (type._g619 == _g218.InterfaceType)
            return;
        var isFirst = true;
        foreach (ElvaLin_g3886 baseType in _g3944.ElvaLin_g3831._g2904(type))
        {
            List<string> typeParameters;
            if (isFirst)
            {
                typeParameters = baseType._g620;
                isFirst = false;
            }
            else
                typeParameters = null;

            _g3944.ElvaLin_g3831._g2397(baseType.ElvaLin_g621, typeParameters, type._g328, type._g252, _g3830.ElvaLin_g3831._g2700, _g3830.ElvaLin_g3831._g2703);
        }
    }

    /// <summary>
    /// True only for the plain and java.util names of ArrayList, Vector and List.
    /// </summary>
    public static bool ElvaLin_g2336(string typeName)
    {
        if (typeName == "ArrayList" || typeName == "java.util.ArrayList" || typeName == "Vector" || typeName == "java.util.Vector" || typeName == "List" || typeName == "java.util.List")
        {
            return true;
        }
        return false;
    }
}
