/*
 * Classifies single lines of Java-like source text by scanning their characters and keywords, and
 * pulls names, return types, parameter lists, declaration types and format specifiers out of them.
 * AcquireSourceData drives the work: it walks a file's lines once per pass value, counting braces
 * and switching into a skipping state so method and lambda bodies are passed over. At each type,
 * member, import or package line it feeds data into registries reached through _g3777._g3778,
 * _g3893._g3778, _g795 and _g492, and which calls run depends on the pass, so each pass value
 * fills a different part of those registries. Many answers also shift with global flags on App,
 * and the modifier list that GetReturnType skips is fixed once, from those flags, in the static
 * constructor.
 */
using System;
using System.Collections.Generic;

internal static class SourceAnalysis {
    public const string GenericWildcardMarker = "JavaToDotNetGenericWildcard";
    /// <summary>
    /// Holds the method names of the common java.util.function interfaces, including the getAs and
    /// applyAs forms; it is handed out only through the read-only property below.
    /// </summary>
    private static readonly List<string> functionalMethodNames = new List<string>() { "accept", "test", "get", "getAsBoolean", "getAsLong", "getAsInt", "getAsDouble", "apply", "applyAsDouble", "applyAsInt", "applyAsLong" };
    /// <summary>
    /// Returns the same list object typed as IReadOnlyList, so it exposes no Add or Remove; the
    /// backing List is not copied.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<string> FunctionalMethodNames { get { return functionalMethodNames; } }

    /// <summary>
    /// Filled once by the static constructor; GetReturnType matches each entry against the header
    /// at its current position to step over leading modifier keywords before it reads the type.
    /// </summary>
    private static readonly List<string> modifiers;

    /// <summary>
    /// Simple type names that IsCloseableType looks up after passing a name through _g2919._g2968;
    /// the lookup uses the default case-sensitive comparer. Repeated entries such as InputStream
    /// are harmless because HashSet.Add ignores a value already present.
    /// </summary>
    private static readonly HashSet<string> closeableTypeNames = new HashSet<string>() { "AbstractInterruptibleChannel", "AbstractSelectableChannel", "AbstractSelector", "AsynchronousFileChannel", "AsynchronousServerSocketChannel", "AsynchronousSocketChannel", "AudioInputStream", "BufferedInputStream", "BufferedOutputStream", "BufferedReader", "BufferedWriter", "ByteArrayInputStream", "ByteArrayOutputStream", "CharArrayReader", "CharArrayWriter", "CheckedInputStream", "CheckedOutputStream", "CipherInputStream", "CipherOutputStream", "DatagramChannel", "DatagramSocket", "DataInputStream", "DataOutputStream", "DeflaterInputStream", "DeflaterOutputStream", "DigestInputStream", "DigestOutputStream", "FileCacheImageInputStream", "FileCacheImageOutputStream", "FileChannel", "FileImageInputStream", "FileImageOutputStream", "FileInputStream", "FileOutputStream", "FileReader", "FileSystem", "FileWriter", "FilterInputStream", "FilterOutputStream", "FilterReader", "FilterWriter", "Formatter", "ForwardingJavaFileManager", "GZIPInputStream", "GZIPOutputStream", "ImageInputStreamImpl", "ImageOutputStreamImpl", "InflaterInputStream", "InflaterOutputStream", "InputStream", "InputStream", "InputStream", "InputStreamReader", "JarFile", "JarInputStream", "JarOutputStream", "LineNumberInputStream", "LineNumberReader", "LogStream", "MemoryCacheImageInputStream", "MemoryCacheImageOutputStream", "MLet", "MulticastSocket", "ObjectInputStream", "ObjectOutputStream", "OutputStream", "OutputStream", "OutputStream", "OutputStreamWriter", "SinkChannel", "SourceChannel", "PipedInputStream", "PipedOutputStream", "PipedReader", "PipedWriter", "PrintStream", "PrintWriter", "PrivateMLet", "ProgressMonitorInputStream", "PushbackInputStream", "PushbackReader", "RandomAccessFile", "Reader", "RMIConnectionImpl", "RMIConnectionImpl_Stub", "RMIConnector", "RMIIIOPServerImpl", "RMIJRMPServerImpl", "RMIServerImpl", "Scanner", "SelectableChannel", "Selector", "SequenceInputStream", "ServerSocket", "ServerSocketChannel", "Socket", "SocketChannel", "SSLServerSocket", "SSLSocket", "StringBufferInputStream", "StringReader", "StringWriter", "URLClassLoader", "Writer", "ZipFile", "ZipInputStream", "ZipOutputStream" };

    /// <summary>
    /// Runs once, before the first use of any member, so every later call to GetReturnType sees a
    /// list fixed by the App flags at that moment; a later flag change does not rebuild it. When
    /// App._g14 or the other flag tested here is set the list has seven entries and leaves out
    /// _g335._g362; otherwise it has eight, and both end with the literal "synchronized".
    /// </summary>
    static SourceAnalysis() {
        if (App._g14 || App.Copyright_LorriVik_g6) {
            modifiers = new List<string>() { _g335._g373, _g335.Copyright_LorriVik_g371, _g335._g372, _g335._g379, _g335.Copyright_LorriVik_g336, _g335._g353, "synchronized" };
        }
        else {
            modifiers = new List<string>() { _g335._g373, _g335.Copyright_LorriVik_g371, _g335._g362, _g335._g372, _g335._g379, _g335.Copyright_LorriVik_g336, _g335._g353, "synchronized" };
        }
    }

    /// <summary>
    /// Answers whether a chunk of code reads as loose statements rather than member declarations.
    /// Lines are tested in turn and the first decisive line settles the answer: a leading '[' or an
    /// access modifier gives false, a control statement or a line starting with "var " gives true,
    /// and any line type other than Other or FieldDeclaration gives false. A field gives false only
    /// when it carries the _g335._g379 keyword or "volatile". If no line decides, including for
    /// empty input, the result is true.
    /// </summary>
    public static bool IsStatementBlock(string code) {
        var lines = new List<string>(_g2749._g2769(code));
        for (int i = 0; i < lines.Count; i++) {
            // Carriage returns and surrounding spaces are removed so the position-0 checks below
            // see the first real character; lines of one character or fewer, such as a lone brace,
            // are never decisive.
            string line = lines[i].TrimEnd('\r').Trim();

            if (line.Length > 1) {
                if (line[0] == '[') {
                    // annotation parameters
                    return false;
                }

                string comment;
                // Lines beginning with _g124._g127 are passed over without classification.
                if (!_g630._g634(line, _g124._g127)) {
                    if (HasAccessModifier(line)) {
                        return false;
                    }

                    if (IsControlStatement(line)) {
                        return true;
                    }

                    if (_g630._g634(line, "var ")) {
                        return true;
                    }

                    // The call takes line by ref; only the line as it leaves the call is
                    // classified.
                    _g124.Copyright_LorriVik_g131(ref line, out comment);
                    // An empty type name is passed, so IsMethodHeader cannot match a constructor
                    // of a named type here; the header test looks at the neighbouring lines
                    // through lines and i.
                    Copyright_LorriVik_g2291 lineType = GetLineType(line, _g320._g325(line, lines, i), "");
                    if (lineType == Copyright_LorriVik_g2291.FieldDeclaration) {
                        if (_g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true) > -1) {
                            return false;
                        }
                        if (_g2749.Copyright_LorriVik_g2796(line, "volatile", 0, true) > -1) {
                            return false;
                        }
                    }
                    else if (lineType != Copyright_LorriVik_g2291.Other) {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Scans one file's lines for the given pass and records what it finds in shared registries; it
    /// returns nothing. When inMethodBody is true the text is treated as already inside a body:
    /// skipping starts on at depth 1, so most declaration handling waits until the brace that
    /// closes that body brings the depth back to 0. fileName and relativePath are only passed on to
    /// registry calls and trace output.
    /// </summary>
    public static void AcquireSourceData(string source, _g2290 pass, bool inMethodBody, string fileName, string relativePath = "") {
        // The trace switch is read once, so changing it during the scan neither starts nor stops
        // tracing for this file; startTicks feeds the elapsed time written from the finally block.
        bool tracing = Copyright_LorriVik_g1106._g1122;
        int startTicks = Environment.TickCount;

        List<string> lines = new List<string>(_g2749._g2769(source));

        _g3777._g3778._g563();

        // App._g4 stays true for the whole scan; the finally block clears it even after an early
        // return or an exception that escapes the loop.
        App._g4 = true;

        // Raised on lone opening braces that are not taken as initializer blocks and lowered on
        // every closing brace; when its count returns to 0 the end of a class, interface or enum
        // is handled.
        Copyright_LorriVik_g1056 braces = new Copyright_LorriVik_g1056();

        // Maps simple name to qualified name for ordinary imports; the first import of a simple
        // name wins (see AddImport).
        Dictionary<string, string> imports = new Dictionary<string, string>();
        // Imports whose qualified name TypeReplacements changes go here instead of imports; both
        // maps are applied to each line outside bodies and both are emptied at every package
        // statement.
        Dictionary<string, string> replacedImports = new Dictionary<string, string>();

        // skipping is true while the scan is inside a method or lambda body; braceDepth counts
        // braces opened since skipping began, and a closing brace that brings it back to 0 turns
        // skipping off.
        bool skipping = inMethodBody;
        int braceDepth = inMethodBody == true ? 1 : 0;

        // Static imports are collected here only under App._g13.
        _g509 staticImports = new _g509();
        string interfaceName = "";
        // In the BaseClassMembers pass, under the App flag checked at each class header, one list
        // of implemented interface simple names is pushed per class and popped when the brace
        // count returns to 0.
        Stack<List<string>> implementedInterfaceStack = new Stack<List<string>>();

        _g492._g503();

        try {
            // i is also moved forward inside the loop to jump over whole blocks (static blocks,
            // lambdas, array initializers, enums); the for statement's i++ then resumes just past
            // the jumped block's last line.
            for (int i = 0; i < lines.Count; i++) {
                // When App._g69 is set the scan stops before the next line; the finally block
                // still runs.
                if (App._g69) {
                    return;
                }

                // Any exception raised while handling one line is swallowed by the catch at the
                // end, so the scan moves on to the next line; registry changes made before the
                // throw remain.
                try {
                    string line = lines[i].TrimEnd('\r');

                    // A line whose entire text is "ignore" is skipped before any other test,
                    // including brace counting.
                    if (line == "ignore") {
                        continue;
                    }

                    // App._g2 receives the raw line before any rewriting; a second App field later
                    // receives the line as it leaves the comment split below.
                    App._g2 = line;

                    if (tracing) {
                        Copyright_LorriVik_g1106._g1124(line, "AcquireSourceData(" + pass.ToString() + ")", fileName, false);
                    }

                    bool removedSemicolon = false;
                    // Under App._g15 trailing semicolons and spaces are cut off here, and
                    // removedSemicolon lets the header test further down put a single ';' back.
                    if (App._g15) {
                        if (_g630._g633(line, ';')) {
                            line = line.TrimEnd(';', ' ');
                            removedSemicolon = true;
                        }
                    }

                    // Blank lines and lines beginning with _g124._g125 are not processed further.
                    if (line.Trim().Length == 0 || _g2749._g2773(line, 0, _g124._g125, true, true, true)) {
                        continue;
                    }

                    int localIndex;
                    // Local method declarations are handed to _g320._g323 with the line list and
                    // index and are otherwise not classified.
                    if (IsLocalMethodDeclaration(line, lines, i, out localIndex)) {
                        _g320._g323(lines, i);
                        continue;
                    }

                    _g667._g670();

                    string comment;
                    _g124.Copyright_LorriVik_g131(ref line, out comment);

                    App.Copyright_LorriVik_g1 = line;

                    string trimmed = line.Trim();

                    bool annotationFound = false;
                    bool typeAnnotationFound = false;

                    // Lines starting with "@@" go through the annotation helper, which may rewrite
                    // line and reports whether an annotation or a type annotation was found; those
                    // two flags are used later for method and interface registration.
                    if (_g630._g634(trimmed, "@@")) {
                        string annotation;
                        bool removeLine;
                        _g2260._g2279(ref line, false, false, out annotation, out annotationFound, out removeLine, out typeAnnotationFound);
                        if (removeLine) {
                            // remove annotation declaration or usage
                            continue;
                        }

                        // The annotation may have been cut out of line, so trimmed is recomputed
                        // and an empty remainder ends handling of this line.
                        trimmed = line.Trim();

                        if (trimmed.Length == 0) {
                            continue;
                        }
                    }

                    // A lone opening brace is either the start of an initializer block or a brace
                    // to count.
                    if (trimmed == "{") {
                        bool isInitializer = false;
                        // Only the Members pass looks for initializer blocks, and never while
                        // skipping or inside an interface, because the skip argument then makes
                        // IsInitializationBlock answer false.
                        if (pass == _g2290.Members) {
                            if (IsInitializationBlock(lines, i, skipping || _g3777._g3778._g2699 == _g205.InterfaceType)) {
                                isInitializer = true;

                                // The block's lines are collected and every line except a bare
                                // brace is passed to _g3658._g3719 as a separate trimmed
                                // statement.
                                List<string> blockLines = new List<string>();
                                _g2260.Copyright_LorriVik_g2281(lines, i, blockLines);

                                foreach (string blockLine in blockLines) {
                                    if (blockLine.Trim() != "{" && blockLine.Trim() != "}") {
                                        _g3658._g3719("", blockLine.Trim(), false, "", "", "");
                                    }
                                }
                            }
                        }

                        // An initializer's opening brace is counted neither by the brace tracker
                        // nor by braceDepth.
                        if (!isInitializer) {
                            braces._g1063();
                            if (skipping) {
                                braceDepth++;
                            }
                        }

                        continue;
                    }

                    // A line that _g320 recognises as a closing brace lowers the brace tracker's
                    // count.
                    if (_g320.Copyright_LorriVik_g321(trimmed)) {
                        braces._g1064();

                        if (braces.Copyright_LorriVik_g1066 == 0) {
                            // presumably reached end of class, interface, or enum
                            if (App.Copyright_LorriVik_g36 && pass == _g2290.BaseClassMembers && implementedInterfaceStack.Count > 0) {
                                // Each interface named on the finished class's header is resolved
                                // through _g3893._g3778._g2407 and one of its properties is read
                                // and discarded, so only that getter's own effect matters; the
                                // class's list is then popped.
                                foreach (Copyright_LorriVik_g3816 implemented in _g3893._g3778._g2407(implementedInterfaceStack.Peek())) {
                                    _ = implemented.Copyright_LorriVik_g441;
                                }
                                implementedInterfaceStack.Pop();
                            }

                            braces._g1062();

                            _g3777._g3778.Copyright_LorriVik_g2701();

                            // After the two calls above, interfaceName is set to the current
                            // type's name when that type is an interface, otherwise cleared.
                            if (_g3777._g3778._g2699 == _g205.InterfaceType) {
                                interfaceName = _g3777._g3778.Copyright_LorriVik_g2706();
                            }
                            else {
                                interfaceName = "";
                            }
                        }

                        // Inside a body a closing brace lowers braceDepth. Example: a method
                        // header sets depth 0, its "{" line raises it to 1, an inner "if (x) {" to
                        // 2, that block's "}" back to 1, and the method's "}" to 0, which ends
                        // skipping.
                        if (skipping) {
                            braceDepth--;
                            if (braceDepth == 0) {
                                skipping = false;
                            }
                        }
                        continue;
                    }

                    if (skipping) {
                        // Inside a body, a line holding a '{' that _g167._g175 finds unmatched on
                        // the same line raises braceDepth, so "while (x) {" adds a level while "x
                        // = new int[] { 1 };" does not.
                        int bracePos = _g2749._g2799(line, '{', -1);
                        if (bracePos > -1 && _g167._g175(line, bracePos) == -1) {
                            // opening brace at the end of a line
                            braceDepth++;
                        }
                    }

                    // Outside bodies each import map is applied to the line by ref, so every later
                    // test sees the line as rewritten by _g3893._g3778._g2395.
                    if (!skipping) {
                        _g3893._g3778._g2395(ref line, imports);
                        _g3893._g3778._g2395(ref line, replacedImports);
                    }

                    // A header line that is just the _g335._g379 keyword opens a block that is
                    // skipped whole when _g320 finds its end; if no end is found only this line is
                    // dropped.
                    if (!skipping && line.Trim() == _g335._g379 && _g320._g325(line, lines, i)) {
                        int blockEnd = _g320.Copyright_LorriVik_g326(lines, i);
                        if (blockEnd > -1) {
                            i = blockEnd;
                        }
                        continue;
                    }

                    // In an interface, a line that declares a nested class, enum or interface is
                    // let through to the normal header handling below; TryGetTypeName returns true
                    // for those three kinds even when the name it extracts is empty.
                    bool isTypeHeader = false;
                    if (_g3777._g3778._g2699 == _g205.InterfaceType) {
                        Copyright_LorriVik_g2291 headerType = GetLineType(line, _g320._g325(line, lines, i), _g3777._g3778.Copyright_LorriVik_g2706());
                        string typeName;
                        if (TryGetTypeName(line, headerType, out typeName)) {
                            isTypeHeader = true;
                        }
                    }

                    // Every other line inside an interface body is handled here and then dropped,
                    // whatever the pass or the skipping state.
                    if (_g3777._g3778._g2699 == _g205.InterfaceType && !isTypeHeader) {

                        // For an interface method header, unless the current type's _g624 check
                        // accepts the line, the text _g335._g345 plus a space is removed from it
                        // and _g320._g323 is applied at this index.
                        if (IsMethodHeader(line, "")) {
                            if (!_g3893._g3778._g2843._g624(line, lines, i)) {
                                line = _g2749._g2792(line, _g335._g345 + " ", "", false, true);

                                _g320._g323(lines, i);
                            }

                            // SourceData registers the method with the current _g2715 and _g2697
                            // values. Members records it only when a name sits before its '(',
                            // passing whether the line begins with the modifier constant that
                            // IsModifiedHeader tests, and the annotation flag, then records the
                            // line's imports.
                            if (pass == _g2290.SourceData) {
                                _g3893._g3778._g3904(line, _g3777._g3778._g2715, _g3777._g3778._g2697);
                            }
                            else if (pass == _g2290.Members) {
                                if (GetMethodName(line).Length > 0) {
                                    _g3893._g3778._g3899(line, _g3777._g3778.Copyright_LorriVik_g2706(), _g2749._g2773(line, 0, _g335.Copyright_LorriVik_g371, true, true, true), annotationFound, true);
                                }

                                _g3893._g3778.Copyright_LorriVik_g3901(line, imports, fileName);
                            }
                        }
                        else if (_g630.Copyright_LorriVik_g636(line, "->")) {
                            // A lambda inside an interface body whose next line, as found by
                            // _g2919._g2972, starts with '{' has that block jumped over, so its
                            // statements are never read as interface members.
                            int nextIndex = _g2919._g2972(lines, i + 1);
                            if (nextIndex > -1 && _g2749._g2773(lines[nextIndex], 0, '{', true)) {
                                int lambdaEnd = _g320.Copyright_LorriVik_g326(lines, nextIndex);
                                if (lambdaEnd > -1) {
                                    i = lambdaEnd;
                                }
                            }
                        }

                        continue;
                    }

                    // While skipping, only the Members pass does any work, and only for
                    // synchronized statements; every other body line is dropped here.
                    if (skipping) {
                        if (pass == _g2290.Members) {
                            if (_g2749._g2773(line, 0, "synchronized", true, false, true)) {
                                // The lock expression between the parentheses is recorded through
                                // _g795._g817 unless it equals _g335._g383 or contains ".class"; a
                                // leading "_g335._g383." qualifier is removed first. Example: with
                                // that constant written as P, "synchronized (P.lock) {" records
                                // "lock".
                                int openParen = line.IndexOf('(');
                                int closeParen = _g167._g175(line, openParen);

                                if (closeParen > -1) {
                                    string lockTarget = _g167._g173(line, openParen, closeParen);

                                    if (lockTarget != _g335._g383 && !_g630.Copyright_LorriVik_g636(lockTarget, ".class")) {
                                        if (_g630._g634(lockTarget, _g335._g383 + ".")) {
                                            lockTarget = lockTarget.Substring((_g335._g383 + ".").Length);
                                        }

                                        _g795._g817(lockTarget);
                                    }
                                }
                            }
                        }

                        continue;
                    }

                    // Lines matched by _g630._g632 against '(', ')', '{', '}' or ',' are not
                    // classified; a lone '{' and a closing brace were already handled above.
                    if (_g630._g632(trimmed, '(') || _g630._g632(trimmed, ')') || _g630._g632(trimmed, '{') || _g630._g632(trimmed, '}') || _g630._g632(trimmed, ',')) {
                        continue;
                    }

                    bool isHeader;
                    // Under App._g15 the semicolon removed earlier is restored for this test only;
                    // line itself stays without it.
                    if (App._g15) {
                        isHeader = _g320._g325(line + (removedSemicolon ? ";" : ""), lines, i);
                    }
                    else {
                        isHeader = _g320._g325(line, lines, i);
                    }

                    // A header line containing "->" is a lambda assigned to a variable: it is
                    // typed as a field, and skipping starts at depth 0 so the lambda body is
                    // passed over like a method body.
                    bool isLambda = isHeader && _g630.Copyright_LorriVik_g636(line, "->");

                    Copyright_LorriVik_g2291 lineType;
                    if (isLambda) {
                        // lambda functional interface assigned to variable
                        lineType = Copyright_LorriVik_g2291.FieldDeclaration;
                        skipping = true;
                        braceDepth = 0;
                    }
                    else {
                        lineType = GetLineType(line, isHeader, _g3777._g3778.Copyright_LorriVik_g2706());
                    }

                    string arrayType;
                    string arrayName;
                    int arrayStartIndex;
                    int arrayOpenIndex;
                    int arrayEndIndex;
                    // A header line typed Other that _g487 recognises as an array initializer
                    // spanning several lines becomes a field declaration: i jumps to the
                    // initializer's last line and the value is cut off, so "int[] values = {"
                    // becomes "int[] values;".
                    if (isHeader && lineType == Copyright_LorriVik_g2291.Other && Copyright_LorriVik_g481._g487(line, lines, i, out arrayType, out arrayName, out arrayStartIndex, out arrayOpenIndex, out arrayEndIndex)) {
                        i = arrayEndIndex;
                        lineType = Copyright_LorriVik_g2291.FieldDeclaration;
                        int equalsPos = line.IndexOf('=');
                        if (equalsPos > -1) {
                            line = line.Substring(0, equalsPos).TrimEnd() + ";";
                        }
                    }

                    // Each case registers the line's declaration in the registries that belong to
                    // the current pass; the ImportStatement and PackageStatement cases behave the
                    // same in every pass.
                    switch (lineType) {
                        case Copyright_LorriVik_g2291.AbstractMethodHeader:
                        case Copyright_LorriVik_g2291.MethodHeader:
                            // _g576 here and _g564 after the pass-specific work bracket every
                            // method header, in every pass.
                            _g3777._g3778.Copyright_LorriVik_g576(line);

                            if (pass == _g2290.Members) {
                                // hasModifier tells whether the line begins with the modifier
                                // constant that IsModifiedHeader tests; isStatic looks for the
                                // _g335._g379 keyword anywhere on the line.
                                bool hasModifier = _g2749._g2773(line, 0, _g335.Copyright_LorriVik_g371, true, true, true);

                                string methodName = GetMethodName(line);

                                bool isStatic = _g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true) > -1;

                                Copyright_LorriVik_g3836 currentType = _g3893._g3778._g2843;
                                if (currentType != null) {
                                    currentType._g3839(line, isStatic);
                                }

                                _g3893._g3778.Copyright_LorriVik_g3901(line, imports, fileName);

                                _g3893._g3778._g3899(line, _g3777._g3778.Copyright_LorriVik_g2706(), hasModifier, annotationFound, false);

                                // When the Options flag is set, a parameterless "void close()"
                                // method triggers _g795._g825 if the current type is registered as
                                // implementing java.io.Closeable or the name held by its _g613
                                // type is in the closeable list. The Contains test is literal, so
                                // "void close( )" does not match.
                                if (lineType == Copyright_LorriVik_g2291.MethodHeader && Options._g3612._g3618 && methodName == "close" && line.Contains("void close()")) {
                                    if (_g3893._g3778._g2850(_g3777._g3778.Copyright_LorriVik_g2706(), _g3777._g3778._g2697, "java.io.Closeable")) {
                                        _g795._g825();
                                    }
                                    else if (currentType != null && currentType._g613 != null && IsCloseableType(currentType._g613.Copyright_LorriVik_g226)) {
                                        _g795._g825();
                                    }
                                }
                            }
                            else if (pass == _g2290.SourceData) {
                                // The SourceData pass records only method lines containing the
                                // _g335._g379 keyword. The parameter count is 0 for an empty list
                                // and otherwise the number of comma-separated pieces, so "(int a,
                                // int b)" gives 2; a return type ending in ']' marks an array
                                // result, and a header with no return type gives an empty
                                // returnType.
                                if (_g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true) > -1) {
                                    Copyright_LorriVik_g3836 currentType = _g3893._g3778._g2843;
                                    if (currentType != null) {
                                        string genericParameters;
                                        string returnType = GetReturnType(line, out genericParameters);

                                        string parameters = GetParameterList(line);
                                        int parameterCount = 0;
                                        if (parameters.Length == 0) {
                                            parameterCount = 0;
                                        }
                                        else {
                                            parameterCount = _g2749._g2794(parameters, ',', false).Length;
                                        }

                                        currentType._g604(GetMethodName(line), returnType.Length > 0, parameterCount, parameterCount, _g630._g633(returnType, ']'), Copyright_LorriVik_g201.UserCode);
                                    }
                                }
                            }

                            // Only a header with a body starts skipping; AbstractMethodHeader
                            // comes from the GetLineType branch for lines ending in ';' (or any
                            // non-header line under App._g25) and does not start skipping.
                            if (lineType == Copyright_LorriVik_g2291.MethodHeader) {
                                skipping = true;
                                braceDepth = 0;
                            }

                            _g3777._g3778._g564();

                            break;
                        case Copyright_LorriVik_g2291.RecordHeader:

                            // Record header lines are only passed through _g320._g322 with their
                            // neighbouring lines, and other record lines through _g124._g133;
                            // nothing is registered for them.
                            if (isHeader) {
                                _g320._g322(ref line, lines, i);
                            }
                            else {
                                line = _g124._g133(line);
                            }

                            break;
                        case Copyright_LorriVik_g2291.ClassHeader:
                            {
                                // The class name and its type parameters with their constraints
                                // are read first, since every pass below uses them.
                                string className = GetClassName(line);

                                List<string> typeParameters;
                                Dictionary<string, List<string>> typeParameterConstraints;
                                Copyright_LorriVik_g2141._g2165(line, out typeParameters, out typeParameterConstraints);

                                // SourceData registers the class with _g795 using the current
                                // package (_g2712) and _g2707 values, the file name and the
                                // relative path; an empty name skips this registration and all the
                                // hierarchy work below.
                                if (className.Length > 0) {
                                    if (pass == _g2290.SourceData) {
                                        _g795._g832(_g3777._g3778._g2712, _g3777._g3778._g2707, className, fileName, relativePath, false, typeParameters);
                                    }
                                }

                                braces.Copyright_LorriVik_g1061();

                                if (pass == _g2290.SourceData && _g3777._g3778._g2707.Length > 0) {
                                    _g3893._g3778._g2409(className);
                                }

                                _g3777._g3778._g577(className, typeParameters, typeParameterConstraints, _g205.ClassType);

                                // A fresh list is pushed for this class so its implements clause
                                // can fill it and its closing brace can pop it.
                                if (App.Copyright_LorriVik_g36 && pass == _g2290.BaseClassMembers) {
                                    implementedInterfaceStack.Push(new List<string>());
                                }

                                if (className.Length > 0) {
                                    // add to the type hierarchy

                                    string baseClass = "";
                                    string baseClassArguments = "";

                                    int extendsPos = -1;
                                    // Every occurrence of the _g335._g350 keyword is tested; those
                                    // that _g167 reports as inside angle brackets, such as in a
                                    // type parameter list, are passed over. The first one outside
                                    // gives the text after it, which _g2985 cuts and _g2919._g2959
                                    // splits into the base class name and its generic argument
                                    // text.
                                    while ((extendsPos = _g2749.Copyright_LorriVik_g2796(line, _g335._g350, extendsPos + 1, true)) > -1) {
                                        if (!_g167.Copyright_LorriVik_g186(line, extendsPos, _g165.Angle)) {
                                            _g2919._g2959(_g2919._g2985(line.Substring(extendsPos + _g335._g350.Length).Trim(), -1, _g2917.None), out baseClass, out baseClassArguments);

                                            if (App._g3) {
                                                Copyright_LorriVik_g116._g119(baseClass);
                                            }
                                            break;
                                        }
                                    }

                                    List<string> interfaces = new List<string>();

                                    // The _g335._g360 keyword is searched once; if that first hit
                                    // is inside angle brackets, implementsPos becomes -1 and the
                                    // class is treated as implementing nothing.
                                    int implementsPos = _g2749.Copyright_LorriVik_g2796(line, _g335._g360, 0, true);
                                    if (_g167.Copyright_LorriVik_g186(line, implementsPos, _g165.Angle)) {
                                        implementsPos = -1;
                                    }

                                    if (implementsPos > -1) {
                                        // Everything after the keyword is split on commas and each
                                        // trimmed piece is added to interfaces; in the
                                        // BaseClassMembers pass the leading name of each piece,
                                        // read by _g2169._g2179 at position 0, also goes to the
                                        // class's pushed list and, under App._g3, to the _g119
                                        // call.
                                        string[] implemented = _g2749._g2794(line.Substring(implementsPos + _g335._g360.Length).Trim(), ',', false);
                                        for (int j = 0; j < implemented.Length; j++) {
                                            interfaces.Add(implemented[j].Trim());

                                            if (pass == _g2290.BaseClassMembers) {
                                                string interfaceSimpleName = _g2169._g2179(implemented[j].Trim(), 0);
                                                if (App.Copyright_LorriVik_g36) {
                                                    implementedInterfaceStack.Peek().Add(interfaceSimpleName);
                                                }

                                                if (App._g3) {
                                                    Copyright_LorriVik_g116._g119(interfaceSimpleName);
                                                }
                                            }
                                        }
                                    }

                                    // In every pass the base class with its argument text, the
                                    // count of its generic arguments and the interface list are
                                    // stored on _g3777._g3778.
                                    _g3777._g3778._g565(baseClass, baseClassArguments);

                                    int genericCount = Copyright_LorriVik_g2141._g2150(baseClassArguments);
                                    _g3777._g3778._g578(baseClass, genericCount);

                                    _g3777._g3778._g574(interfaces);

                                    if (pass == _g2290.SourceData) {
                                        if (App._g3) {
                                            Copyright_LorriVik_g116._g119(className);
                                        }

                                        bool isStatic;
                                        isStatic = _g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true) > -1;

                                        // The new type record gets the class name, the current
                                        // _g2715 value, ClassType, a further value from the
                                        // current state and the static flag; _g3838 then receives
                                        // the line list and this index.
                                        Copyright_LorriVik_g3836 typeInfo = new Copyright_LorriVik_g3836(className, _g3777._g3778._g2715, _g205.ClassType, _g3777._g3778.Copyright_LorriVik_g2696, isStatic, false);

                                        _g3893._g3778._g498(className, typeInfo);
                                        typeInfo._g3838(lines, i);

                                        _g3893._g3778.Copyright_LorriVik_g3901(line, imports, fileName);

                                        _g492._g505(_g3777._g3778._g2712, className);

                                        // A class without the _g335._g379 keyword at a _g2698
                                        // level above 1 is added to the _g615 list of the outer
                                        // type found through _g2845; nothing is added when that
                                        // lookup returns null.
                                        if (_g3777._g3778._g2698 > 1 && _g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true) == -1) {
                                            // member within class is nested
                                            Copyright_LorriVik_g3836 outerType = _g3893._g3778._g2845(_g3777._g3778.Copyright_LorriVik_g2716);
                                            if (outerType != null) {
                                                outerType._g615.Add(className);
                                            }
                                        }
                                    }
                                    else if (pass == _g2290.BaseClasses) {
                                        // In the BaseClasses pass the current type record receives
                                        // the header line and the base class data; _g620 runs only
                                        // when the header names a base class.
                                        Copyright_LorriVik_g3836 currentType = _g3893._g3778._g2843;
                                        if (currentType != null) {
                                            currentType._g625(line, baseClass, baseClassArguments);

                                            if (baseClass.Length > 0) {
                                                currentType._g620();
                                            }
                                        }
                                    }
                                    else if (pass == _g2290.BaseClassMembers) {
                                        if (baseClass.Length > 0) {
                                            // Any exception from AddBaseClassMembers is discarded
                                            // here.
                                            try {
                                                AddBaseClassMembers(_g3893._g3778._g2843, baseClassArguments);
                                            }
                                            catch {
                                            }
                                        }
                                    }
                                    else if (pass == _g2290.Members) {
                                        // include the class name in order to provide a value for copying constructor super
                                        _g3893._g3778._g3898(_g2413._g2452, true, className, className, false, false, false, "", "", false, className);
                                        // A second _g3898 entry, with _g2413._g2453, is added only
                                        // when the header names a base class, using the name
                                        // _g3913._g3918 returns for that base.
                                        if (baseClass.Length > 0) {
                                            string baseConstructor = _g3913._g3918(baseClass);
                                            _g3893._g3778._g3898(_g2413._g2453, true, className, baseConstructor, false, false, false, "", "", false, baseClass);
                                        }
                                    }
                                }

                                break;
                            }
                        case Copyright_LorriVik_g2291.InterfaceHeader:
                            {
                                bool isGeneric;
                                // The name is read after the interface keyword and one space; an
                                // empty name skips all interface registration below, though the
                                // brace tracker call still runs.
                                interfaceName = GetInterfaceName(line, out isGeneric);

                                braces.Copyright_LorriVik_g1061();

                                if (interfaceName.Length > 0) {
                                    if (pass == _g2290.SourceData) {
                                        if (App._g3) {
                                            Copyright_LorriVik_g116._g119(interfaceName);
                                        }
                                        if (_g3777._g3778._g2707.Length > 0) {
                                            _g3893._g3778._g2409(interfaceName);
                                        }
                                    }

                                    List<string> typeParameters;
                                    Dictionary<string, List<string>> typeParameterConstraints;
                                    Copyright_LorriVik_g2141._g2165(line, out typeParameters, out typeParameterConstraints);

                                    _g3777._g3778._g577(interfaceName, typeParameters, typeParameterConstraints, _g205.InterfaceType);

                                    // SourceData registers the interface: _g3903 gets 0 as its
                                    // last argument when there are no type parameters and _g2697
                                    // otherwise, and the new type record's last flag is true only
                                    // when a type annotation was found on the line and the line
                                    // has no _g335._g350 keyword.
                                    if (pass == _g2290.SourceData) {
                                        if (typeParameters == null) {
                                            _g3893._g3778._g3903(line, interfaceName, _g3777._g3778._g2715, 0);
                                        }
                                        else {
                                            _g3893._g3778._g3903(line, interfaceName, _g3777._g3778._g2715, _g3777._g3778._g2697);
                                        }

                                        _g795._g832(_g3777._g3778._g2712, _g3777._g3778._g2709, interfaceName, fileName, relativePath, false, typeParameters);

                                        _g3893._g3778.Copyright_LorriVik_g3901(line, imports, fileName);

                                        _g3893._g3778._g498(interfaceName, new Copyright_LorriVik_g3836(interfaceName, _g3777._g3778._g2715, _g205.InterfaceType, _g3777._g3778.Copyright_LorriVik_g2696, false, typeAnnotationFound && _g2749.Copyright_LorriVik_g2796(line, _g335._g350, 0, true) == -1));
                                        _g492._g505(_g3777._g3778._g2712, interfaceName);
                                    }
                                    else if (pass == _g2290.BaseClasses) {
                                        // The BaseClasses pass hands the whole header line to
                                        // _g2403.
                                        _g3893._g3778._g2403(line);
                                    }
                                    else if (pass == _g2290.BaseInterfaceMembers) {
                                        // In BaseInterfaceMembers the list after the keyword is
                                        // taken only when that keyword lies outside angle
                                        // brackets. Each non-empty base is split into name and
                                        // argument text, reduced by _g2968 and passed to
                                        // AddBaseInterfaceMembers inside its own catch, so one
                                        // failing base does not stop the rest.
                                        string[] baseInterfaces = null;

                                        int extendsPos = _g2749.Copyright_LorriVik_g2796(line, _g335._g350, 0, true);
                                        if (extendsPos > -1) {
                                            // avoid situation of HtmlParser.AttributeListener<HtmlParser.MappingParser.AttributeHandler<javax.swing.text.html.HTML.Attribute, javax.swing.text.html.HTML.UnknownTag, javax.swing.text.html.HTML.Tag, java.lang.String>, javax.swing.text.html.HTML.Attribute, javax.swing.text.html.HTML.UnknownTag, javax.swing.text.html.HTML.Tag, java.lang.String>.UnknownAttributeHandler
                                            if (!_g167.Copyright_LorriVik_g186(line, extendsPos, _g165.Angle)) {
                                                baseInterfaces = _g2749._g2794(line.Substring(extendsPos + _g335._g350.Length).Trim(), ',', false);
                                            }
                                        }

                                        if (baseInterfaces != null) {
                                            foreach (string baseInterface in baseInterfaces) {
                                                string trimmedBase = baseInterface.Trim();
                                                if (trimmedBase.Length > 0) {
                                                    string baseName;
                                                    string baseArguments;
                                                    _g2919._g2959(trimmedBase, out baseName, out baseArguments);

                                                    string simpleName = _g2919._g2968(baseName);

                                                    try {
                                                        AddBaseInterfaceMembers(baseName, simpleName, baseArguments);
                                                    }
                                                    catch {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                break;
                            }
                        case Copyright_LorriVik_g2291.EnumHeader:
                            {
                                // The enum's block end is found first so that, in every pass, i
                                // can jump past the whole body when that end exists; the body is
                                // then read only by the inner loop below, never by the main scan,
                                // and its braces never reach the brace counters.
                                int enumEnd = _g320.Copyright_LorriVik_g326(lines, i);

                                if (pass == _g2290.SourceData || pass == _g2290.Members) {
                                    string enumName = GetEnumName(line);
                                    if (enumName.Length > 0) {
                                        Copyright_LorriVik_g3836 enumInfo = null;

                                        // SourceData registers the enum under its full name, the
                                        // current _g2715 value plus "." plus the enum name, or the
                                        // bare name at top level; "Outer" and "Color" give
                                        // "Outer.Color".
                                        if (pass == _g2290.SourceData) {
                                            if (App._g3) {
                                                Copyright_LorriVik_g116._g119(enumName);
                                            }
                                            _g3893._g3778._g2392(enumName);
                                            _g492._g505(_g3777._g3778._g2712, enumName);

                                            _g795._g832(_g3777._g3778._g2712, _g3777._g3778._g2707, enumName, fileName, relativePath, true, null);

                                            string parentName = _g3777._g3778._g2715;
                                            string fullName;
                                            if (parentName.Length > 0) {
                                                fullName = parentName + "." + enumName;
                                            }
                                            else {
                                                fullName = enumName;
                                            }

                                            enumInfo = new Copyright_LorriVik_g3836(enumName, fullName, _g205.EnumType, null, false, false);
                                            _g3893._g3778._g498(enumName, enumInfo);
                                        }

                                        if (enumEnd > -1) {
                                            bool staticFound = false;

                                            // Only lines strictly between the header and the
                                            // closing line are read; blank lines, lines starting
                                            // with _g124._g127 and lines starting with either
                                            // brace are skipped.
                                            for (int j = i + 1; j < enumEnd; j++) {
                                                string memberLine = lines[j].TrimEnd();

                                                if (memberLine.Trim().Length == 0 || _g2749._g2773(memberLine, 0, _g124._g127, true, true, true) || _g2749._g2773(memberLine, 0, '{', true) || _g2749._g2773(memberLine, 0, '}', true)) {
                                                    continue;
                                                }

                                                string memberComment;
                                                _g124.Copyright_LorriVik_g131(ref memberLine, out memberComment);

                                                bool memberIsHeader = _g320._g325(memberLine, lines, j);

                                                Copyright_LorriVik_g2291 memberType = GetLineType(memberLine, memberIsHeader, "");

                                                // A nested class, enum or interface header inside
                                                // the enum has its line passed through _g320._g322
                                                // and is otherwise ignored; j is not moved, so the
                                                // lines of its body are still read one by one.
                                                if (IsNonRecordTypeHeader(memberType)) {
                                                    _g320._g322(ref memberLine, lines, j);
                                                    continue;
                                                }

                                                string memberAnnotation;
                                                bool annotationFlag;
                                                bool removeMember;
                                                bool typeAnnotationFlag;
                                                _g2260._g2279(ref memberLine, false, true, out memberAnnotation, out annotationFlag, out removeMember, out typeAnnotationFlag);

                                                // In SourceData the first line that is exactly the
                                                // _g335._g379 keyword sets staticFound, and because
                                                // of the else-if chain that line goes no further.
                                                if (pass == _g2290.SourceData && staticFound == false && memberLine.Trim() == _g335._g379) {
                                                    staticFound = true;
                                                }
                                                else if (memberType == Copyright_LorriVik_g2291.Other) {
                                                    // Constant lines are used only in the Members pass.
                                                    // The line is split on commas and each piece
                                                    // trimmed, with ';' and spaces cut from its end, so
                                                    // "RED(1), GREEN(2);" gives "RED(1)" and "GREEN(2)";
                                                    // the leading name of each piece is registered with
                                                    // the enum name and its qualified name.
                                                    if (pass == _g2290.Members) {
                                                        string[] constants = _g2749._g2794(memberLine, ',', false);
                                                        foreach (string constant in constants) {
                                                            string constantText = constant.Trim().TrimEnd(';', ' ');
                                                            if (constantText.Length > 0) {
                                                                string constantName = _g2169._g2179(constantText, 0);
                                                                if (constantName.Length > 0) {
                                                                    string parent = _g3777._g3778._g2715;
                                                                    string qualifiedEnumName;
                                                                    if (parent.Length > 0) {
                                                                        qualifiedEnumName = parent + "." + enumName;
                                                                    }
                                                                    else {
                                                                        qualifiedEnumName = enumName;
                                                                    }

                                                                    _g3893._g3778.Copyright_LorriVik_g3896(constantName, enumName, qualifiedEnumName);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (memberType == Copyright_LorriVik_g2291.MethodHeader || memberType == Copyright_LorriVik_g2291.AbstractMethodHeader) {
                                                    // Bodies of enum methods are jumped over; abstract
                                                    // method lines have no body to skip.
                                                    if (memberType == Copyright_LorriVik_g2291.MethodHeader) {
                                                        int methodEnd = _g320.Copyright_LorriVik_g326(lines, j);
                                                        if (methodEnd > -1) {
                                                            j = methodEnd;
                                                        }
                                                    }
                                                }
                                                else if (memberType == Copyright_LorriVik_g2291.FieldDeclaration) {
                                                    if (pass == _g2290.Members) {

                                                        // Enum fields are converted in the Members pass with
                                                        // the enum name as owner; isLambda is always false
                                                        // here, because a lambda line is typed as a field,
                                                        // never as an enum header.
                                                        bool converted;
                                                        string convertedName;
                                                        Copyright_LorriVik_g3581._g3582(ref memberLine, enumName, true, false, isLambda, out converted, out convertedName);

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (enumEnd > -1) {
                                    i = enumEnd;
                                }

                                break;
                            }
                        case Copyright_LorriVik_g2291.FieldDeclaration:

                            // Fields are handled only in the Members pass: their imports are
                            // recorded and the line goes to the field converter with the current
                            // type name and whether it came from a lambda assignment.
                            if (pass == _g2290.Members) {
                                _g3893._g3778.Copyright_LorriVik_g3901(line, imports, fileName);
                                bool converted;
                                string convertedName;
                                Copyright_LorriVik_g3581._g3582(ref line, _g3777._g3778.Copyright_LorriVik_g2706(), true, false, isLambda, out converted, out convertedName);

                            }
                            break;
                        case Copyright_LorriVik_g2291.ImportStatement:
                            // An import carrying the _g335._g379 keyword is kept only under
                            // App._g13. A wildcard import has ".*" removed and its package name
                            // passed to _g492._g502, so "import java.util.*;" is read as "import
                            // java.util;". Any other dotted import goes through AddImport, and an
                            // import without a dot is ignored.
                            if (_g2749.Copyright_LorriVik_g2796(line, _g335._g379, 0, true) > -1) {
                                if (App._g13) {
                                    staticImports._g518(line);
                                }
                            }
                            else if (line.Contains(".*")) {
                                line = _g2749.Copyright_LorriVik_g2791(line, ".*", "", false, false, true);
                                _g492._g502(_g2169.Copyright_LorriVik_g2176(line.TrimEnd(';'), -1));
                            }
                            else if (line.IndexOf('.') > -1) {
                                bool skipped;
                                AddImport(line, imports, replacedImports, out skipped);
                            }

                            break;
                        case Copyright_LorriVik_g2291.PackageStatement:

                            // The package name is stored on the current state and both import maps
                            // are emptied, so imports met before a package line do not carry past
                            // it.
                            string packageName = GetPackageName(line);

                            _g3777._g3778._g2703(packageName);

                            imports.Clear();
                            replacedImports.Clear();

                            break;
                    }
                }
                catch {
                }
            }
        }
        finally {
            App._g4 = false;
            if (tracing) {
                // Elapsed milliseconds since the scan began are written under the label "ASD",
                // only when tracing was on at the start.
                Copyright_LorriVik_g1106._g1123(fileName, Environment.TickCount - startTicks, "ASD");
            }
        }

    }

    /// <summary>
    /// Passes a base interface's type data to _g3893._g3778._g2412 for the current type, with the
    /// current file path and package. It returns without doing so when there is no current type,
    /// the current type is not an interface, or the base is not found under its name and generic
    /// argument count. Unlike AddBaseClassMembers, it passes no type parameters or arguments.
    /// </summary>
    private static void AddBaseInterfaceMembers(string baseName, string simpleName, string baseArguments) {
        Copyright_LorriVik_g3836 currentType = _g3893._g3778._g2843;
        if (currentType == null || currentType._g599 != _g205.InterfaceType) {
            return;
        }

        // A base with the same simple name as the current interface is skipped, which keeps an
        // interface from being linked to itself by name.
        if (currentType._g305 == simpleName) {
            return;
        }

        int genericCount = Copyright_LorriVik_g2141._g2150(baseArguments);
        Copyright_LorriVik_g3836 baseType = _g3893._g3778._g2844(baseName, genericCount);
        if (baseType == null) {
            return;
        }

        string packageName = _g3777._g3778._g2712;
        string filePath = _g3777._g3778._g2709;

        _g3893._g3778._g2412(baseType.Copyright_LorriVik_g601, null, null, currentType._g305, currentType.Copyright_LorriVik_g231, filePath, packageName);
    }

    /// <summary>
    /// Builds the text of minuend minus subtrahend, simplifying where it can. isComplex is set when
    /// the subtrahend, after _g2919._g2993, holds a parenthesis; in that case the result is null
    /// unless App._g14 is set, so callers must check for null.
    /// </summary>
    public static string Subtract(string subtrahend, string minuend, out bool isComplex) {
        isComplex = false;

        if (subtrahend == "0") {
            // x - 0 = x
            return minuend;
        }

        _g204 subtrahendType;
        _g204 minuendType;

        if (Copyright_LorriVik_g2601._g2605(subtrahend, out subtrahendType) && subtrahendType == _g204.Int && Copyright_LorriVik_g2601._g2605(minuend, out minuendType) && minuendType == _g204.Int) {
            // Two int literals are subtracted numerically: Subtract("3", "10") returns "7".
            return (Copyright_LorriVik_g2601._g2628(minuend) - Copyright_LorriVik_g2601._g2628(subtrahend)).ToString();
        }

        // These four replacements bring "+y" and oddly spaced plus signs around the subtrahend to
        // the single forms " + y" and "y + ", so the two searches below match however the sum was
        // spaced.
        minuend = _g2749.Copyright_LorriVik_g2791(minuend, "+" + subtrahend, " + " + subtrahend, false, false, true);
        minuend = _g2749.Copyright_LorriVik_g2791(minuend, "  + " + subtrahend, " + " + subtrahend, false, false, true);
        minuend = _g2749.Copyright_LorriVik_g2791(minuend, subtrahend + "+", subtrahend + " + ", false, false, true);
        minuend = _g2749.Copyright_LorriVik_g2791(minuend, subtrahend + " +  ", subtrahend + " + ", false, false, true);

        // Example: minuend "a+b" and subtrahend "b": the first replacement gives "a + b", " + b"
        // is then found and removed, and "a" is returned.
        if (_g2749._g2795(minuend, " + " + subtrahend, 0, false, true) > -1) {
            // x + y + z - y = x + z
            minuend = _g2749.Copyright_LorriVik_g2791(minuend, " + " + subtrahend, "", false, false, true);
            return minuend;
        }
        else if (_g2749._g2795(minuend, subtrahend + " + ", 0, false, true) > -1) {
            // y + x + z - y = x + z
            minuend = _g2749.Copyright_LorriVik_g2791(minuend, subtrahend + " + ", "", false, false, true);
            return minuend;
        }

        // x + z - y = (x + z) - (y)
        if (_g2919._g2994(minuend)) {
            minuend = "(" + minuend + ")";
        }

        // The minuend has been wrapped in parentheses when _g2994 holds for it; a subtrahend
        // without a parenthesis is appended after " - ", itself wrapped when _g2994 holds, so
        // Subtract("1", "n") gives "n - 1" when _g2994 is false for both.
        if (_g2749._g2795(_g2919._g2993(subtrahend), '(', 0) == -1) {
            if (_g2919._g2994(subtrahend)) {
                return minuend + " - (" + subtrahend + ")";
            }
            return minuend + " - " + subtrahend;
        }
        else {
            // A subtrahend with a parenthesis is flagged complex; only under App._g14 is a result
            // still built, in the same form as above, and otherwise null is returned.
            isComplex = true;
            if (App._g14) {
                if (_g2919._g2994(subtrahend)) {
                    return minuend + " - (" + subtrahend + ")";
                }
                return minuend + " - " + subtrahend;
            }
        }

        return null;
    }

    /// <summary>
    /// Sorts a statement into flags; besides isKeywordStatement at most one flag is set.
    /// isKeywordStatement starts true and is cleared only when the text is neither a brace nor one
    /// of the listed keywords, or when bracesOnly is true and the text is not a bare brace.
    /// </summary>
    public static void ClassifyStatement(string line, bool bracesOnly, out bool isKeywordStatement, out bool isReturn, out bool isYield, out bool isBreak, out bool isContinue, out bool isOpeningBrace, out bool isClosingBrace, out bool isOtherKeyword) {
        // The trailing ';' and spaces are removed before comparing, so a keyword written with its
        // semicolon still matches exactly, while a keyword followed by an expression does not.
        string statement = line.TrimEnd(';', ' ').Trim();

        isKeywordStatement = true;
        isReturn = false;
        isYield = false;
        isBreak = false;
        isContinue = false;
        isOpeningBrace = false;
        isClosingBrace = false;
        isOtherKeyword = false;

        if (statement == "{") {
            isOpeningBrace = true;
            return;
        }
        else if (_g630._g632(statement, '}')) {
            // A text of just '}' is a closing brace; a longer one counts as closing unless the
            // text after the brace begins with "while", so "} while (i < 3)" falls through and,
            // matching no keyword, clears isKeywordStatement.
            if (statement.Length == 1) {
                isClosingBrace = true;
                return;
            }
            else if (bracesOnly == false) {
                int bracePos = statement.IndexOf('}');

                // ignore do{...}while
                if (_g2749._g2773(statement.Substring(bracePos + 1).TrimStart(), 0, "while", false, false, true) == false) {
                    isClosingBrace = true;
                    return;
                }
            }
        }

        // In bracesOnly mode anything that is not a bare brace, including "} else", is reported as
        // not a keyword statement.
        if (bracesOnly == true) {
            isKeywordStatement = false;
        }
        else {
            if (statement == _g335._g347) {
                isBreak = true;
                return;
            }
            else if (statement == _g335.Copyright_LorriVik_g376) {
                // This match, the next one and the _g384 match further down return with only
                // isKeywordStatement set.
                return;
            }
            else if (statement == _g335._g344) {
                return;
            }
            else if (statement == _g335._g387) {
                isReturn = true;
                return;
            }
            else if (statement == _g335._g354) {
                isYield = true;
                return;
            }
            else if (statement == _g335.Copyright_LorriVik_g346) {
                isContinue = true;
                return;
            }
            else if (statement == _g335._g384) {
                return;
            }
            else if (statement == _g335._g339) {
                isOtherKeyword = true;
                return;
            }

            isKeywordStatement = false;
        }
    }

    /// <summary>
    /// Returns the dotted name that _g2169 reads from the end of the text left after the
    /// initializer (from '=') or a trailing ';' is cut and a trailing bracket group is removed; a
    /// trailing ']' whose opening bracket _g167._g180 cannot find gives "".
    /// </summary>
    public static string GetDeclarationType(string line) {
        int equalsPos = line.IndexOf('=');
        if (equalsPos > -1) {
            line = line.Substring(0, equalsPos).TrimEnd();
        }
        else {
            line = line.TrimEnd(';', ' ');
        }

        if (_g630._g633(line, ']')) {
            int bracketPos = _g167._g180(line, line.Length - 1);
            if (bracketPos > -1) {
                line = line.Substring(0, bracketPos).TrimEnd();
            }
            else {
                return "";
            }
        }

        return _g2169.Copyright_LorriVik_g2176(line, -1);
    }

    /// <summary>
    /// True when the part before the last '.' is known to _g3893._g3778._g2859, or, failing that,
    /// when _g3154._g2862 can split the name and its type part is known. Under App._g14 "::" is
    /// read as a dot first, so "a::b" is tested with qualifier "a".
    /// </summary>
    public static bool HasKnownTypeQualifier(string name) {
        if (App._g14) {
            name = name.Replace("::", ".");
        }

        int dotPos = name.LastIndexOf('.');
        if (dotPos > -1) {
            string qualifier = name.Substring(0, dotPos);

            if (_g3893._g3778._g2859(qualifier)) {
                return true;
            }
        }

        string typeName;
        string memberName;
        string arguments;
        if (_g3154._g2862(name, out typeName, out memberName, out arguments, false, false)) {
            if (_g3893._g3778._g2859(typeName)) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Splits a variable-argument parameter: annotations are handled first, the _g335._g353 keyword
    /// is removed and reported in isFinal, and when "..." is present the text before it is the type
    /// and the text after it the name. The result is false on both paths; isVarArgs tells whether
    /// an ellipsis was found, and without one every string output is empty.
    /// </summary>
    public static bool ParseVarArgsParameter(ref string parameter, out string name, out string remainder, out string arraySuffix, out string genericArguments, out string typeName, out bool isVarArgs, out bool isFinal) {
        genericArguments = "";
        isVarArgs = false;
        isFinal = false;

        string annotation;
        bool annotationFlag;
        bool removeFlag;
        _g2260._g2280(ref parameter, out annotation, out annotationFlag, out removeFlag);

        if (_g2749.Copyright_LorriVik_g2796(parameter, _g335._g353, 0, true) > -1) {
            isFinal = true;
            parameter = _g2749._g2792(parameter, _g335._g353, "", false, true);
        }

        parameter = parameter.Trim();

        if (parameter.Contains("...")) {
            int ellipsisPos = _g630._g639(parameter, "...");
            string typePart = parameter.Substring(0, ellipsisPos).Trim();
            name = parameter.Substring(ellipsisPos + "...".Length).Trim();

            isVarArgs = true;

            string baseType;
            // The ellipsis adds one array rank on top of any brackets already on the type:
            // "int[]... grid" gives baseType "int" and arraySuffix "[][]", while "String... args"
            // gives "String" and "[]".
            if (_g630._g633(typePart, ']')) {
                int bracketPos = _g167._g185(typePart, typePart.Length - 1);
                string brackets = typePart.Substring(bracketPos);
                baseType = typePart.Substring(0, bracketPos).TrimEnd();
                arraySuffix = "[]" + brackets;
            }
            else {
                arraySuffix = "[]";
                baseType = typePart;
            }

            // A '<' makes typeName the part before it and genericArguments the whole angle-bracket
            // group, so "List<String>... lists" gives "List" and "<String>"; with no closing '>'
            // genericArguments stays empty.
            int anglePos = typePart.IndexOf('<');
            if (anglePos > -1) {
                typeName = typePart.Substring(0, anglePos).TrimEnd();
                int closeAngle = _g167._g197(typePart, anglePos);
                if (closeAngle > -1) {
                    genericArguments = typePart.Substring(anglePos, 1 + closeAngle - anglePos);
                }
            }
            else if (App._g15) {
                // Under App._g15 the "(Of " form is handled the same way, ending at the matching
                // ')'.
                anglePos = _g630._g639(typePart, "(Of ");
                if (anglePos > -1) {
                    typeName = typePart.Substring(0, anglePos).TrimEnd();
                    int closeParen = _g167._g175(typePart, anglePos);
                    if (closeParen > -1) {
                        genericArguments = typePart.Substring(anglePos, 1 + closeParen - anglePos);
                    }
                }
                else {
                    typeName = baseType;
                }
            }
            else {
                typeName = baseType;
            }

            remainder = "";

            return false;
        }

        name = "";
        typeName = "";
        remainder = "";
        arraySuffix = "";
        return false;
    }

    /// <summary>
    /// Reads the return type from a method header: it steps over leading modifiers, captures a
    /// method-level type parameter list in genericParameters, then reads a dotted name with any
    /// generic arguments and a trailing bracket group. It returns "" when the header holds only
    /// modifiers, when a name is followed directly by '(' (no return type), or when App._g69 is
    /// set.
    /// </summary>
    public static string GetReturnType(string header, out string genericParameters) {
        genericParameters = "";
        bool searching = true;

        // Scanning starts at the length of the text that _g2749._g2767 returns for the header.
        int pos = _g2749._g2767(header).Length;

        while (searching) {
            if (App._g69) {
                return "";
            }

            bool found = false;

            // Every modifier is tried at the current position and the outer loop repeats until a
            // round matches none, so modifiers may appear in any order. After a match one more
            // character, normally the space, is stepped over unless it opens a type parameter list
            // ('<', or "(Of " under App._g15).
            for (int j = 0; j < modifiers.Count; j++) {
                if (_g2749._g2773(header, pos, modifiers[j], false, true, true)) {
                    pos += modifiers[j].Length;

                    if (pos == header.Length) {
                        return "";
                    }


                    if (App._g15) {
                        if (header[pos] != '<' && (header[pos] != '(' || !_g2749._g2773(header, pos, "(Of ", false, true, true))) {
                            pos++;
                        }
                    }
                    else if (header[pos] != '<') {
                        pos++;
                    }

                    found = true;
                }
            }

            if (found == false) {
                searching = false;
            }
        }

        // Example: when a header reads "<T> T first(List<T> xs)" after its modifiers, "<T>" goes
        // to genericParameters and the name scan starts after it, returning "T".
        if (App._g25 && _g2749._g2773(header, pos, "(Of ", true, true, true)) {
            int openPos = _g630._g639(header, "(Of ", pos);
            int closePos = _g167._g175(header, openPos);
            if (closePos > -1) {
                pos = closePos + 1;
                genericParameters = header.Substring(openPos, 1 + closePos - openPos);
            }
            else {
                return "";
            }
        }
        else if (_g2749._g2773(header, pos, '<', true)) {
            int openPos = header.IndexOf('<', pos);
            int closePos = _g167._g197(header, openPos);
            if (closePos > -1) {
                pos = closePos + 1;
                genericParameters = header.Substring(openPos, 1 + closePos - openPos);
            }
            else {
                return "";
            }
        }

        int typeStart = -1;

        // Each round reads one identifier and checks the next character: '.' continues a qualified
        // name, '<' skips a generic group and continues only if a '.' follows it, and anything
        // else ends the type. Example: "java.util.List<String> items()" yields
        // "java.util.List<String>".
        while (true) {
            string identifier = _g2169._g2179(header, pos);
            int identifierPos = _g630._g639(header, identifier, pos);
            pos = identifierPos + identifier.Length;

            if (typeStart == -1) {
                typeStart = identifierPos;
            }

            char next = _g2749.Copyright_LorriVik_g2811(header, pos);

            if (next == '.') {
                pos++;
            }
            else if (next == '<') {
                int openPos = header.IndexOf('<', identifierPos);
                int closePos = _g167._g197(header, openPos);

                if (closePos > -1) {
                    pos = closePos + 1;

                    if (header[pos] == '.') {
                        pos++;
                    }
                    else {
                        break;
                    }
                }
                else {
                    // When the generic group has no closing bracket, the text read so far from the
                    // current identifier is returned.
                    return header.Substring(identifierPos, pos - identifierPos).Trim();
                }
            }
            else if (next == '(') {
                // A '(' right after a name means the header has no return type, so "" is returned;
                // under App._g25 an "(Of " group is handled like '<'.
                if (App._g25 && _g2749._g2773(header, pos, "(Of ", true, true, true)) {
                    int openPos = _g630._g639(header, "(Of ", pos);
                    int closePos = _g167._g175(header, openPos);

                    if (closePos > -1) {
                        pos = closePos + 1;

                        if (header[pos] == '.') {
                            pos++;
                        }
                        else {
                            break;
                        }
                    }
                    else {
                        return header.Substring(identifierPos, pos - identifierPos).Trim();
                    }
                }
                else {
                    return "";
                }
            }
            else {
                break;
            }
        }

        // Example: "int[] values()" reads "int", stops at '[', and the bracket group takes the
        // result to "int[]".
        if (_g2749._g2773(header, pos, '[', true)) {
            int openBracket = header.IndexOf('[', pos);
            int closeBracket = _g167._g195(header, openBracket);

            if (closeBracket > -1) {
                pos = closeBracket + 1;
            }
            else {
                return header.Substring(typeStart, pos - typeStart).Trim();
            }
        }

        string returnType = header.Substring(typeStart, pos - typeStart).Trim();

        // Under App._g15 the type text is passed through _g2155 before it is returned.
        if (App._g15) {
            returnType = Copyright_LorriVik_g2141._g2155(returnType);
        }

        return returnType;
    }

    /// <summary>
    /// Besides the word test below, the line must pass the header test with its neighbouring lines.
    /// </summary>
    public static bool IsDefaultDeclaration(string line, List<string> lines, int index) {
        int keywordPos = _g2749.Copyright_LorriVik_g2796(line, "default", 0, true);
        if (keywordPos > -1) {
            // not method named default()
            if (_g2749.Copyright_LorriVik_g2811(line, keywordPos + "default".Length) != '(') {
                if (_g320._g325(line, lines, index)) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True only when the line begins with the modifier constant plus a space and passes the header
    /// test.
    /// </summary>
    public static bool IsModifiedHeader(string line, List<string> lines, int index) {
        if (_g2749._g2773(line, 0, _g335.Copyright_LorriVik_g371 + " ", true, true, true)) {
            if (_g320._g325(line, lines, index)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when "static" appears as a word not followed by '(', the line passes the header test,
    /// and none of the keywords that IsClassHeader, IsEnumHeader and IsInterfaceHeader look for is
    /// present, so nested type headers are excluded.
    /// </summary>
    public static bool IsStaticMemberHeader(string line, List<string> lines, int index) {
        int keywordPos;

        keywordPos = _g2749.Copyright_LorriVik_g2796(line, "static", 0, true);
        if (keywordPos > -1) {
            // not method named static()
            if (_g2749.Copyright_LorriVik_g2811(line, keywordPos + "static".Length) != '(') {
                if (_g320._g325(line, lines, index)) {
                    if (_g2749.Copyright_LorriVik_g2796(line, _g335._g342, 0, true) == -1) {
                        if (_g2749.Copyright_LorriVik_g2796(line, _g335._g349, 0, true) == -1) {
                            if (_g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g361, 0, true) == -1) {
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    public static Copyright_LorriVik_g2291 GetLineType(string line, bool isHeader, string typeName) {

        Copyright_LorriVik_g2141._g2152(ref line);

        if (App._g15) {
            Copyright_LorriVik_g2141._g2153(ref line);
        }

        if (isHeader) {
            if (IsClassHeader(line))
                return Copyright_LorriVik_g2291.ClassHeader;
            else if (IsInterfaceHeader(line))
                return Copyright_LorriVik_g2291.InterfaceHeader;
            else if (IsEnumHeader(line))
                return Copyright_LorriVik_g2291.EnumHeader;
            else if (IsRecordHeader(line, isHeader))
                return Copyright_LorriVik_g2291.RecordHeader;
            else if (IsMethodHeader(line, typeName))
                return Copyright_LorriVik_g2291.MethodHeader;
            else if (_g630.Copyright_LorriVik_g636(line, "->"))
                return Copyright_LorriVik_g2291.FieldDeclaration;
            else if (_g2749.Copyright_LorriVik_g2796(line, "@@interface", 0, true) > -1)
                return Copyright_LorriVik_g2291.AnnotationType;
        }
        else if (_g630._g633(line, ';') || App._g25) {
            // Such lines are tested in this order: abstract method, native method (reported as
            // APIDeclaration), import, package, then the field rules below.
            if (IsAbstractMethodHeader(line))
                return Copyright_LorriVik_g2291.AbstractMethodHeader;
            else if (IsNativeMethodHeader(line))
                return Copyright_LorriVik_g2291.APIDeclaration;
            else if (_g2749._g2773(line, 0, "import ", true, true, true))
                return Copyright_LorriVik_g2291.ImportStatement;
            else if (_g2749._g2773(line, 0, _g335._g370 + " ", true, true, true))
                return Copyright_LorriVik_g2291.PackageStatement;
            else {
                // A left side that is a lone dotted name makes the line an assignment: "x = 5;"
                // gives Other, while in "int x = 5;" the left side "int x" differs from the name
                // _g2176 reads from its end, so the tests continue.
                int equalsPos = _g2749._g2795(line, '=', 0);
                if (equalsPos > -1 && _g2169.Copyright_LorriVik_g2176(line.Substring(0, equalsPos).Trim(), -1) == line.Substring(0, equalsPos).Trim()) {
                    return Copyright_LorriVik_g2291.Other;
                }

                // With no '(' a lone name such as "a.b;" is Other and anything else, such as "int
                // x;", a field; with a '(' the line is a field only if '=' comes first, so "int x
                // = f(1);" is a field while "f(x);" ends as Other.
                int parenPos = _g2749._g2795(line, '(', 0);
                if (parenPos == -1) {
                    if (_g2169.Copyright_LorriVik_g2176(line.TrimEnd(';', ' '), -1) == line.Trim().TrimEnd(';', ' ')) {
                        return Copyright_LorriVik_g2291.Other;
                    }
                    else {
                        // Under App._g15 a comma list is a field only if some piece fails
                        // _g2169._g2174, and a line ending in ',' is always Other.
                        if (App._g15 && line.IndexOf(',') > -1) {
                            if (_g630._g633(line, ',')) {
                                return Copyright_LorriVik_g2291.Other;
                            }

                            foreach (string part in _g2749._g2794(line, ',', false)) {
                                if (!_g2169._g2174(part.Trim())) {
                                    return Copyright_LorriVik_g2291.FieldDeclaration;
                                }
                            }

                            return Copyright_LorriVik_g2291.Other;
                        }
                        else {
                            return Copyright_LorriVik_g2291.FieldDeclaration;
                        }
                    }
                }
                else if (equalsPos > -1 && equalsPos < parenPos) {
                    return Copyright_LorriVik_g2291.FieldDeclaration;
                }
            }
        }
        else if (App._g14 || App._g13) {
            return Copyright_LorriVik_g2291.Other;
        }

        return Copyright_LorriVik_g2291.Other;
    }

    /// <summary>
    /// True when the _g335._g342 keyword appears and is not preceded by ':'; keywordPos 0 is tested
    /// first, so the character before position 0 is never looked up.
    /// </summary>
    public static bool IsClassHeader(string line) {
        int keywordPos = _g2749.Copyright_LorriVik_g2796(line, _g335._g342, 0, true);
        if (keywordPos > -1) {
            if (keywordPos == 0 || _g2749._g2813(line, keywordPos - 1) != ':') {
                // exclude the "class" keyword of java.lang.Class
                return true;
            }
        }

        return false;
    }

    public static bool IsInterfaceHeader(string line) {
        if (_g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g361, 0, true) > -1) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A record header must be a header line with a '(' and the word "record" followed by a name,
    /// where "record" is not itself the name that follows class, enum or interface.
    /// </summary>
    public static bool IsRecordHeader(string line, bool isHeader) {
        if (isHeader == true) {
            if (line.IndexOf('(') > -1) {
                int keywordPos = _g2749.Copyright_LorriVik_g2796(line, "record", 0, true);
                if (keywordPos > -1) {
                    if (_g2749.Copyright_LorriVik_g2796(line, "class record", 0, true) == -1) {
                        if (_g2749.Copyright_LorriVik_g2796(line, "enum record", 0, true) == -1) {
                            if (_g2749.Copyright_LorriVik_g2796(line, "interface record", 0, true) == -1) {
                                int namePos = keywordPos + "record".Length;

                                string recordName = _g2169._g2179(line, namePos);
                                if (recordName.Length > 0) {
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

    public static bool IsEnumHeader(string line) {
        if (_g2749.Copyright_LorriVik_g2796(line, _g335._g349, 0, true) > -1) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when the keyword tested first appears and the class keyword is either absent or
    /// preceded by ':', as IsClassHeader treats it, so a class header carrying that keyword is not
    /// taken as a method.
    /// </summary>
    public static bool IsAbstractMethodHeader(string line) {
        if (_g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g336, 0, true) > -1) {
            int classPos = _g2749.Copyright_LorriVik_g2796(line, _g335._g342, 0, true);
            if (classPos == -1 || _g2749._g2813(line, classPos - 1) == ':') {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A native method needs "native" as a word with a '(' after it; GetLineType reports it as
    /// APIDeclaration.
    /// </summary>
    private static bool IsNativeMethodHeader(string line) {
        int keywordPos = _g2749.Copyright_LorriVik_g2796(line, "native", 0, true);
        if (keywordPos > -1) {
            int parenPos = _g2749._g2795(line, '(', keywordPos);
            if (parenPos > keywordPos) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Decides whether a line with a balanced '(' and ')' is a method header; a line starting with
    /// ',' never is. A single word before '(' returns true at once when it equals typeName; with no
    /// typeName control statements are rejected, and a line ending in ';' is a call. Several words
    /// before '(' make a header unless they equal _g335._g348 or hold '=': "int size()" is true, "x
    /// = f()" false.
    /// </summary>
    public static bool IsMethodHeader(string line, string typeName) {
        int parenPos = _g2749._g2795(line, '(', 0);
        if (parenPos > -1) {
            if (_g167._g175(line, parenPos) > -1) {
                if (_g2749._g2773(line, 0, ',', true) == false) {
                    string beforeParen = line.Substring(0, parenPos).Trim();
                    if (beforeParen.IndexOf(' ') == -1) {
                        if (typeName.Length > 0) {
                            if (beforeParen == typeName) {
                                return true;
                            }
                        }
                        else {
                            if (IsControlStatement(line)) {
                                return false;
                            }
                        }

                        if (_g630._g633(line, ';')) {
                            return false;
                        }

                        return true;
                    }
                    else {
                        if (beforeParen == _g335._g348) {
                            return false;
                        }

                        if (beforeParen.IndexOf('=') > -1) {
                            return false;
                        }

                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True when the text before the first '(' is exactly one of the listed keywords, such as "if
    /// (x &gt; 0)" or "else if (y)", or when the trimmed line of at least two characters begins
    /// with one of the keywords checked below; "else  if" with two spaces does not match the case
    /// list.
    /// </summary>
    public static bool IsControlStatement(string line) {
        int parenPos = line.IndexOf('(');
        if (parenPos > -1) {
            string keyword = line.Substring(0, parenPos).Trim();
            switch (keyword) {
                case "if":
                case "else if":
                case "for":
                case "while":
                case "switch":
                case "catch":
                case "synchronized":
                    return true;
            }
        }

        string statement = line.Trim();

        if (statement.Length < 2) {
            return false;
        }

        if (_g2749._g2773(statement, 0, _g335.Copyright_LorriVik_g346, false, false, true)) {
            // continue
            return true;
        }
        else if (_g2749._g2773(statement, 0, _g335._g347, false, false, true)) {
            // break
            return true;
        }
        else if (_g2749._g2773(statement, 0, _g335._g387, false, false, true)) {
            // return;
            return true;
        }
        else if (_g2749._g2773(statement, 0, _g335.Copyright_LorriVik_g341, false, false, true)) {
            // throw
            return true;
        }
        else if (_g2749._g2773(statement, 0, _g335._g354, false, false, true)) {
            // yield value;
            return true;
        }

        return false;
    }

    /// <summary>
    /// A lone '{' starts an initializer block when _g2919._g2975 finds no earlier line, or the
    /// earlier line ends in ';', is exactly the _g335._g379 keyword, or begins with a brace; after
    /// "int x = 0;" it qualifies, after "void f()" it does not. skip set to true always gives
    /// false.
    /// </summary>
    public static bool IsInitializationBlock(List<string> lines, int index, bool skip) {
        if (skip == false && _g2749._g2773(lines[index], 0, '{', true)) {
            // this could be a class initialization or static initialization block
            int previous = _g2919._g2975(lines, index - 1);

            if (previous == -1) {
                return true;
            }
            else if (previous > -1) {
                if (_g2749._g2774(lines[previous], -1, ';', true) || lines[previous].Trim() == _g335._g379 || _g2749._g2773(lines[previous], 0, '{', true) || _g2749._g2773(lines[previous], 0, '}', true)) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The name is read by _g2169._g2178 from right after the class keyword and one space; a line
    /// without that keyword gives "".
    /// </summary>
    public static string GetClassName(string line) {
        int keywordPos = _g2749.Copyright_LorriVik_g2796(line, _g335._g342 + " ", 0, true);
        if (keywordPos > -1) {
            int namePos = keywordPos + _g335._g342.Length + 1;
            return _g2169._g2178(line, namePos);
        }
        return "";
    }

    /// <summary>
    /// The name is the token _g2169._g2175 reads ending just before the _g335._g360 keyword, or
    /// ending at the end of the line when that keyword is absent.
    /// </summary>
    public static string GetEnumName(string line) {
        int implementsPos = _g2749._g2795(line, _g335._g360, 0, false, true);
        if (implementsPos > -1) {
            return _g2169._g2175(line, implementsPos - 1);
        }
        return _g2169._g2175(line, -1);
    }

    public static string GetInterfaceName(string line) {
        int keywordPos = _g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g361 + " ", 0, true);
        if (keywordPos > -1) {
            int namePos = keywordPos + _g335.Copyright_LorriVik_g361.Length + 1;
            return _g2169._g2178(line, namePos);
        }
        return "";
    }

    /// <summary>
    /// Works like the overload above; isGeneric is true when the character _g2811 returns just
    /// after the name is '&lt;'.
    /// </summary>
    public static string GetInterfaceName(string line, out bool isGeneric) {
        int keywordPos = _g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g361 + " ", 0, true);
        if (keywordPos > -1) {
            int namePos = keywordPos + _g335.Copyright_LorriVik_g361.Length + 1;
            string name = _g2169._g2178(line, namePos);
            if (_g2749.Copyright_LorriVik_g2811(line, namePos + name.Length) == '<') {
                isGeneric = true;
            }
            else {
                isGeneric = false;
            }

            return name;
        }
        isGeneric = false;
        return "";
    }

    public static string GetRecordName(string line) {
        int keywordPos = _g2749.Copyright_LorriVik_g2796(line, "record ", 0, true);
        if (keywordPos > -1) {
            int namePos = keywordPos + "record ".Length;
            return _g2169._g2178(line, namePos);
        }
        return "";
    }

    /// <summary>
    /// Checks three access keywords in a fixed order and returns the first found, so a line holding
    /// two of them reports the one checked earlier; none gives "".
    /// </summary>
    public static string GetAccessModifier(string line) {
        if (_g2749.Copyright_LorriVik_g2796(line, _g335._g373, 0, true) > -1) {
            return _g335._g373;
        }
        else if (_g2749.Copyright_LorriVik_g2796(line, _g335._g372, 0, true) > -1) {
            return _g335._g372;
        }
        else if (_g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g371, 0, true) > -1) {
            return _g335.Copyright_LorriVik_g371;
        }
        return "";
    }

    public static bool HasAccessModifier(string line) {
        return _g2749.Copyright_LorriVik_g2796(line, _g335._g373, 0, true) > -1 || _g2749.Copyright_LorriVik_g2796(line, _g335._g372, 0, true) > -1 || _g2749.Copyright_LorriVik_g2796(line, _g335.Copyright_LorriVik_g371, 0, true) > -1;
    }

    /// <summary>
    /// Covers the same three kinds as IsNonRecordTypeHeader.
    /// </summary>
    public static bool IsTypeHeader(Copyright_LorriVik_g2291 lineType) {
        if (lineType == Copyright_LorriVik_g2291.ClassHeader || lineType == Copyright_LorriVik_g2291.InterfaceHeader || lineType == Copyright_LorriVik_g2291.EnumHeader) {
            return true;
        }
        return false;
    }

    public static bool IsMethodOrRecordHeader(Copyright_LorriVik_g2291 lineType) {
        if (lineType == Copyright_LorriVik_g2291.AbstractMethodHeader || lineType == Copyright_LorriVik_g2291.MethodHeader || lineType == Copyright_LorriVik_g2291.RecordHeader) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches statements that begin with certain jump keywords: _g339 alone with ';' or followed
    /// by a space, anything starting with _g384, and the same pattern for _g344 and the remaining
    /// constant; under App._g25 a line starting with "Return" also counts.
    /// </summary>
    public static bool IsJumpStatement(string line) {
        if (line.Trim() == _g335._g339 + ";" || _g2749._g2773(line, 0, _g335._g339 + " ", true, true, true) || _g2749._g2773(line, 0, _g335._g384, true, true, true)) {
            return true;
        }

        if (line.Trim() == _g335._g344 + ";" || _g2749._g2773(line, 0, _g335._g344 + " ", true, true, true) || _g2749._g2773(line, 0, _g335.Copyright_LorriVik_g376, true, false, true)) {
            return true;
        }

        if (App._g25 && _g2749._g2773(line, 0, "Return", true, false, true)) {
            // goto Return0;
            return true;
        }

        return false;
    }
    /// <summary>
    /// Uses the last ')' on the line and the '(' that _g167._g180 matches to it, so earlier
    /// parenthesised groups do not interfere; "void f(int a, int b) {" gives "int a, int b", and a
    /// line without ')' gives "".
    /// </summary>
    public static string GetParameterList(string line) {
        int closeParen = line.LastIndexOf(')');
        if (closeParen > -1) {
            int openParen = _g167._g180(line, closeParen);
            if (openParen > -1) {
                return _g167._g173(line, openParen, closeParen);
            }
        }

        return "";
    }

    /// <summary>
    /// "f()" gives 0 and "f(int a, int b)" gives 2; a whitespace-only list also counts as 0.
    /// </summary>
    public static int GetParameterCount(string line) {
        string parameters = GetParameterList(line);
        if (parameters.Trim().Length == 0) {
            return 0;
        }

        return _g2749._g2794(parameters, ',', false).Length;
    }

    /// <summary>
    /// Joins the _g554 names with ", ", dropping the current package prefix (_g2712 plus '.'): with
    /// package "app.core", "app.core.A" and "java.util.List" give "A, java.util.List". A null list
    /// gives "".
    /// </summary>
    public static string JoinTypeNames(List<_g3735> types) {
        string result = "";
        if (types != null) {
            for (int j = 0; j < types.Count; j++) {
                if (j > 0) {
                    result += ", ";
                }
                string typeName = types[j]._g554;
                if (_g630._g634(typeName, _g3777._g3778._g2712 + ".")) {
                    typeName = typeName.Substring((_g3777._g3778._g2712 + ".").Length);
                }
                result += typeName;
            }
        }
        return result;
    }

    /// <summary>
    /// Cuts the length of _g335._g370 from the trimmed line, then trims and drops a trailing ';';
    /// within this class it is called only for lines GetLineType typed as PackageStatement, which
    /// begin with that keyword and a space.
    /// </summary>
    public static string GetPackageName(string line) {
        return line.Trim().Substring(_g335._g370.Length).Trim().TrimEnd(';', ' ');
    }

    /// <summary>
    /// The name is the token ending just before the first '('; when a '{' comes earlier on the line
    /// the result is "", so "{ init(); }" gives no name.
    /// </summary>
    public static string GetMethodName(string line) {
        if (App._g15) {
            Copyright_LorriVik_g2141._g2153(ref line);
        }
        else {
            Copyright_LorriVik_g2141._g2152(ref line);
        }

        int parenPos = line.IndexOf('(');
        int bracePos = line.IndexOf('{');
        // the brace position guards against a static initialization block
        if (parenPos > -1) {
            // the parenthesis must not be within an initialization block
            if (bracePos == -1 || parenPos < bracePos) {
                return _g2169._g2175(line, parenPos - 1);
            }
        }

        return "";
    }

    /// <summary>
    /// Finds a declaration's name and type. The name is the token before the first '(', or before
    /// the '{' matching a final '}', or the _g2413._g2452 constant when followed by '[', or
    /// otherwise the last token; the type is the token just before the name, keeping a trailing
    /// bracket group. hasTypeArguments is set when, in the untouched line, the first occurrence of
    /// the type is directly followed by the generic opener ('&lt;', or "(Of " under App._g25).
    /// </summary>
    public static void GetDeclarationNameAndType(string line, out string name, out string type, out bool hasTypeArguments) {
        hasTypeArguments = false;

        string original = line;

        if (App._g15) {
            Copyright_LorriVik_g2141._g2153(ref line);
        }
        else {
            Copyright_LorriVik_g2141._g2152(ref line);
        }

        int namePos;

        int parenPos = line.IndexOf('(');
        if (parenPos > -1) {
            name = _g2169._g2175(line, parenPos - 1);

            namePos = _g2749._g2799(line, name, parenPos, true);
        }
        else if (_g630._g633(line, '}')) {
            int bracePos = _g167._g180(line, line.Length - 1);

            name = _g2169._g2175(line, bracePos - 1);

            namePos = _g2749._g2799(line, name, bracePos, true);
        }
        else {
            if (_g2749.Copyright_LorriVik_g2796(line, _g2413._g2452 + "[", 0, true) > -1) {
                name = _g2413._g2452;
            }
            else {
                name = _g2169._g2175(line, -1);
            }

            namePos = _g2749._g2799(line, name, -1, true);
        }

        if (namePos > -1) {
            // exclude generics
            bool isArray = false;
            type = "";
            string beforeName = line.Substring(0, namePos).TrimEnd();

            if (_g630._g633(beforeName, ']')) {
                int bracketPos = _g167._g180(beforeName, beforeName.Length - 1);
                if (bracketPos > -1) {
                    type = _g2169.Copyright_LorriVik_g2176(beforeName.Substring(0, bracketPos).TrimEnd(), -1) + beforeName.Substring(bracketPos).TrimEnd();
                    isArray = true;
                }
            }

            if (isArray == false) {
                type = _g2169.Copyright_LorriVik_g2176(line, namePos - 1);
            }

            string genericOpen;
            if (App._g25) {
                genericOpen = "(Of ";
            }
            else {
                genericOpen = "<";
            }

            // A gap such as "List <" is closed to "List<" so the position comparison below sees
            // both spellings alike; original is a local string, so the caller's text is unchanged.
            original = original.Replace(type + " " + genericOpen, type + genericOpen);

            // no parameters within list delimiter for java.util.List<java.util.List<DecisionVariable>> intial = java.util.Arrays.asList(new List<DecisionVariable>(),new List<DecisionVariable>(),new List<DecisionVariable>(),new List<DecisionVariable>())
            if (_g2749.Copyright_LorriVik_g2796(original, type, 0, true) == _g2749.Copyright_LorriVik_g2796(original, type + genericOpen, 0, true)) {
                hasTypeArguments = true;
                return;
            }
        }

        else {
            // When the name cannot be located again in the line, type is empty and
            // hasTypeArguments stays false.
            type = "";
        }
    }

    /// <summary>
    /// Removes each of six modifier keywords and reports whether nothing else is left; a blank or
    /// empty line also gives true.
    /// </summary>
    public static bool HasOnlyModifiers(string line) {
        line = _g2749._g2792(line, _g335._g353, "", false, true);
        line = _g2749._g2792(line, _g335.Copyright_LorriVik_g336, "", false, true);
        line = _g2749._g2792(line, _g335._g379, "", false, true);
        line = _g2749._g2792(line, _g335._g373, "", false, true);
        line = _g2749._g2792(line, _g335.Copyright_LorriVik_g371, "", false, true);
        line = _g2749._g2792(line, _g335._g372, "", false, true);

        return line.Trim().Length == 0;
    }

    /// <summary>
    /// Matches only these four exact spellings.
    /// </summary>
    public static bool IsIteratorType(string typeName) {
        if (typeName == "java.util.Iterator" || typeName == "Iterator" || typeName == "java.util.ListIterator" || typeName == "ListIterator") {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finds the layout of a try statement at index: tryOpenIndex is the line _g2919._g2972 finds
    /// after it, tryEndIndex the end of that block, and blockEndIndex the end of the last catch or
    /// finally block chained after it. Example: try at 10, "{" at 11, "}" at 14, a catch block from
    /// 15 to 18 and a finally block from 19 to 22 give 11, 14 and 22 with both flags set. Indices
    /// not yet found when a step fails stay -1.
    /// </summary>
    public static void GetTryBlockBounds(List<string> lines, int index, out int tryOpenIndex, out int tryEndIndex, out int blockEndIndex, out bool hasCatch, out bool hasFinally) {
        hasCatch = false;
        hasFinally = false;

        tryEndIndex = -1;
        blockEndIndex = -1;
        tryOpenIndex = _g2919._g2972(lines, index + 1);
        if (tryOpenIndex == -1) {
            return;
        }

        tryEndIndex = _g320.Copyright_LorriVik_g326(lines, tryOpenIndex);
        if (tryEndIndex == -1) {
            return;
        }

        bool searching = true;

        blockEndIndex = tryEndIndex;

        while (searching) {
            if (App._g69) {
                return;
            }

            // The chain continues while the next line found starts with "catch" or "finally";
            // App._g69 stops the search early with the indices found so far.
            int nextIndex = _g2919._g2972(lines, blockEndIndex + 1);

            if (nextIndex > -1) {
                if (_g2749._g2773(lines[nextIndex], 0, "catch", true, true, true)) {
                    blockEndIndex = _g320.Copyright_LorriVik_g326(lines, nextIndex);
                    hasCatch = true;
                }
                else if (_g2749._g2773(lines[nextIndex], 0, "finally", true, true, true)) {
                    blockEndIndex = _g320.Copyright_LorriVik_g326(lines, nextIndex);
                    hasFinally = true;
                }
                else {
                    searching = false;
                }
            }
            else {
                searching = false;
            }
        }
    }


    public static bool IsMappedInterface(string typeName) {
        if (App._g15) {
            if (typeName == "java.util.@Set" || typeName == "@Set") {
                return true;
            }
        }
        else {
            if (typeName == "java.util.Set" || typeName == "Set") {
                return true;
            }
        }

        switch (typeName) {
            case "java.lang.Runnable":
            case "Runnable":
            case "java.lang.Comparable":
            case "Comparable":
            case "java.util.Comparator":
            case "Comparator":
            case "java.lang.Cloneable":
            case "Cloneable":
            case "java.util.Collection":
            case "Collection":
            case "java.lang.Iterable":
            case "Iterable":
            case "java.util.Iterator":
            case "Iterator":
            case "java.util.ListIterator":
            case "ListIterator":
            case "java.util.Enumeration":
            case "Enumeration":
            case "java.util.Map":
            case "Map":
            case "java.util.List":
            case "List":

            case "java.util.SortedSet":
            case "SortedSet":
                return true;
            case "java.util.SortedMap":
            case "SortedMap":
                return true;
            case "java.util.Queue":
            case "Queue":
                return true;
        }

        return false;
    }

    public static string ContinueLabel { get { return "Continue"; } }
    public static string BreakLabel { get { return "Break"; } }

    /// <summary>
    /// Both short overloads discard the outputs they do not return.
    /// </summary>
    public static bool IsFunctionalInterface(string typeName) {
        string functionalMethod;
        string returnType;
        string returnTypeArguments;
        return IsFunctionalInterface(typeName, out functionalMethod, out returnType, out returnTypeArguments);
    }

    public static bool IsFunctionalInterface(string typeName, out string functionalMethod) {
        string returnType;
        string returnTypeArguments;
        return IsFunctionalInterface(typeName, out functionalMethod, out returnType, out returnTypeArguments);
    }

    /// <summary>
    /// Recognises functional interfaces: std::function under App._g14, or System.Predicate,
    /// System.Action and System.Func under the second App flag tested, then Runnable and Comparable
    /// with their method names, and finally any registered type, whose record decides and fills the
    /// outputs. System.Action and System.Func return true with an empty method name.
    /// </summary>
    public static bool IsFunctionalInterface(string typeName, out string functionalMethod, out string returnType, out string returnTypeArguments) {
        functionalMethod = "";
        returnType = "";
        returnTypeArguments = "";

        if (App._g14) {
            if (typeName == "std::function") {
                return true;
            }
        }
        else if (App.Copyright_LorriVik_g36) {
            switch (typeName) {
                case "System.Predicate":
                    functionalMethod = "test";
                    returnType = "bool";
                    return true;
                case "System.Action":
                case "System.Func":
                    return true;
            }
        }

        switch (typeName) {
            case "java.lang.Runnable":
            case "Runnable":
                functionalMethod = "run";
                return true;
            case "java.lang.Comparable":
            case "Comparable":
                functionalMethod = "compareTo";
                returnType = "int";
                return true;
        }

        Copyright_LorriVik_g3836 typeInfo = _g3893._g3778._g2844(typeName);
        if (typeInfo != null) {
            return typeInfo.Copyright_LorriVik_g621(out functionalMethod, out returnType, out returnTypeArguments);
        }

        return false;
    }

    public static bool IsCloseableType(string typeName) {
        return closeableTypeNames.Contains(_g2919._g2968(typeName));
    }

    /// <summary>
    /// Matches exact wrapper names only, so "java.lang.Integer" gives false.
    /// </summary>
    public static bool IsBoxedPrimitive(string typeName) {
        switch (typeName) {
            case "Integer":
            case "Long":
            case "Short":
            case "Byte":
            case "Boolean":
            case "Double":
            case "Float":
            case "Character":
                return true;
        }

        return false;
    }

    /// <summary>
    /// Maps a wrapper name to its Java primitive keyword, "boolean" rather than "bool"; any other
    /// name, qualified ones included, gives "".
    /// </summary>
    public static string GetPrimitiveType(string typeName) {
        switch (typeName) {
            case "Integer":
                return "int";
            case "Long":
                return "long";
            case "Short":
                return "short";
            case "Byte":
                return "byte";
            case "Boolean":
                return "boolean";
            case "Double":
                return "double";
            case "Float":
                return "float";
            case "Character":
                return "char";
        }

        return "";
    }

    /// <summary>
    /// Records a single-type import under its simple name. A direct member of java.lang is skipped:
    /// "java.lang.String" has two dots and is dropped, while "java.lang.reflect.Method" has three
    /// and is kept. A name that TypeReplacements._g659 changes goes to replacedImports under its
    /// original qualified name and sets skipped; otherwise it goes to imports. In either map the
    /// first entry for a simple name is kept.
    /// </summary>
    public static void AddImport(string line, Dictionary<string, string> imports, Dictionary<string, string> replacedImports, out bool skipped) {
        skipped = false;

        string simpleName = _g2169._g2175(line.TrimEnd(';', ' '), -1);
        string qualifiedName = _g2169.Copyright_LorriVik_g2176(line.TrimEnd(';', ' '), -1);
        if (_g630._g634(qualifiedName, "java.lang.") && _g2749._g2809(qualifiedName, '.') == 2) {
            // skip java.lang. imports
            skipped = true;
            return;
        }

        string replacement = qualifiedName;
        TypeReplacements._g659(ref replacement, false);

        if (replacement == qualifiedName) {
            if (imports.ContainsKey(simpleName) == false) {
                imports.Add(simpleName, qualifiedName);
            }
        }
        else {
            if (replacedImports.ContainsKey(simpleName) == false) {
                replacedImports.Add(simpleName, qualifiedName);
            }
            skipped = true;
        }
    }

    /// <summary>
    /// For class, enum and interface lines it returns true with the name from the matching Get
    /// method, even when that name is empty; other kinds give "" and false.
    /// </summary>
    public static bool TryGetTypeName(string line, Copyright_LorriVik_g2291 lineType, out string typeName) {
        if (lineType == Copyright_LorriVik_g2291.ClassHeader) {
            typeName = GetClassName(line);
            return true;
        }
        else if (lineType == Copyright_LorriVik_g2291.EnumHeader) {
            typeName = GetEnumName(line);
            return true;
        }
        else if (lineType == Copyright_LorriVik_g2291.InterfaceHeader) {
            typeName = GetInterfaceName(line);
            return true;
        }

        typeName = "";
        return false;
    }

    public static bool IsNonRecordTypeHeader(Copyright_LorriVik_g2291 lineType) {
        if (lineType == Copyright_LorriVik_g2291.ClassHeader) {
            return true;
        }
        else if (lineType == Copyright_LorriVik_g2291.EnumHeader) {
            return true;
        }
        else if (lineType == Copyright_LorriVik_g2291.InterfaceHeader) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parses one Java format specifier at percentIndex, of the form
    /// %[n$][flags][width][.precision]conversion. A leading "n$" sets argumentIndex and is removed
    /// from format itself, so the caller's string and later positions shift. Example: "%2$5.1f" at
    /// index 0 becomes "%5.1f" with argumentIndex 2, width "5", precision "1", conversionIndex 4
    /// and conversion 'f'.
    /// </summary>
    public static void ParseFormatSpecifier(ref string format, int percentIndex, int defaultArgumentIndex, out int conversionIndex, out bool leftJustify, out int argumentIndex, out string width, out string precision, out bool zeroPad, out char conversion) {
        conversionIndex = -1;
        leftJustify = false;
        argumentIndex = defaultArgumentIndex;
        width = "";
        precision = "";
        zeroPad = false;
        conversion = '\0';

        for (int j = percentIndex + 1; j < format.Length; j++) {
            if (Char.IsDigit(format[j]) == false) {
                if (format[j] == '$') {
                    argumentIndex = Copyright_LorriVik_g2601._g2628(format.Substring(percentIndex + 1, j - percentIndex - 1));
                    format = format.Remove(percentIndex + 1, j - percentIndex);
                }
                break;
            }
        }

        bool inWidth = true;
        bool inPrecision = false;
        bool pastNumbers = false;

        // '-' sets left justification anywhere in the width part, but '0' is a zero-pad flag only
        // right after '%'; later zeros are width digits, so "%-08d" gives leftJustify true,
        // zeroPad false and width "08".
        for (int j = percentIndex + 1; j < format.Length; j++) {
            if (inWidth) {
                switch (format[j]) {
                    case '-':
                        leftJustify = true;
                        continue;
                    case '0':
                        if (j == percentIndex + 1) {
                            zeroPad = true;
                            continue;
                        }
                        break;
                    case '.':
                        inWidth = false;
                        inPrecision = true;
                        continue;
                }

                if (Char.IsDigit(format[j])) {
                    width += format[j];
                    continue;
                }
                else {
                    inWidth = false;
                    pastNumbers = true;
                }
            }

            if (inPrecision) {
                if (Char.IsDigit(format[j])) {
                    precision += format[j];
                    continue;
                }
                else {
                    inPrecision = false;
                    pastNumbers = true;
                }
            }

            // 'l', 'L' and 'h' are stepped over as length letters; the first other character after
            // the numbers is the conversion. If none is found, conversionIndex stays -1 and
            // conversion '\0'.
            if (pastNumbers && format[j] != 'l' && format[j] != 'L' && format[j] != 'h') {
                conversionIndex = j;
                conversion = format[j];
                break;
            }
        }

    }

    /// <summary>
    /// Reports whether a line declares a method inside another body, keyed on the _g335._g382
    /// keyword followed directly by '('. A line beginning with that keyword is never local;
    /// otherwise it is local when text precedes the keyword, or when the following block holds a
    /// line starting with _g335._g340 that ends in ';' or contains "-&gt;". keywordPos keeps the
    /// keyword's position even when false is returned after the search.
    /// </summary>
    public static bool IsLocalMethodDeclaration(string line, List<string> lines, int index, out int keywordPos) {
        // skip local methods
        if (_g2749._g2773(line, 0, _g335._g382, true, false, true)) {
            keywordPos = -1;
            return false;
        }

        keywordPos = _g2749.Copyright_LorriVik_g2796(line, _g335._g382, 0, true);
        if (keywordPos > -1 && _g2749.Copyright_LorriVik_g2811(line, keywordPos + _g335._g382.Length) == '(') {

            int headerIndex;
            if (_g320._g325(line, lines, index, out headerIndex)) {
                bool isLocal = line.Substring(0, keywordPos).Trim().Length > 0;

                if (isLocal == false) {
                    int blockEnd = _g320.Copyright_LorriVik_g326(lines, headerIndex);

                    if (blockEnd > -1) {
                        string bodyLine;
                        for (int j = headerIndex + 1; j < blockEnd; j++) {
                            bodyLine = lines[j].Trim();

                            if (_g630._g634(bodyLine, _g335._g340)) {
                                if (_g630._g633(bodyLine, ';') || _g630.Copyright_LorriVik_g636(bodyLine, "->")) {
                                    isLocal = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (isLocal) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Hands each base type of a class, in the order the registry lists them for that type, to
    /// _g2412 with the current file path and package. Only the first base gets its own type
    /// parameters and the parsed base class arguments; later ones get null for both. A null type or
    /// an interface is ignored.
    /// </summary>
    public static void AddBaseClassMembers(Copyright_LorriVik_g3836 type, string baseClassArguments) {
        if (type == null) {
            return;
        }

        if (type._g599 == _g205.InterfaceType) {
            return;
        }

        List<string> typeArguments;

        // An empty argument text gives null rather than an empty list.
        if (baseClassArguments.Length > 0) {
            typeArguments = Copyright_LorriVik_g2141._g2159(baseClassArguments);
        }
        else {
            typeArguments = null;
        }

        bool first = true;

        foreach (Copyright_LorriVik_g3836 baseType in _g3893._g3778.Copyright_LorriVik_g2916(type)) {
            List<string> typeParameters;

            if (first) {
                typeParameters = baseType._g600;

                first = false;
            }
            else {
                typeParameters = null;
                typeArguments = null;
            }

            _g3893._g3778._g2412(baseType.Copyright_LorriVik_g601, typeParameters, typeArguments, type._g305, type.Copyright_LorriVik_g231, _g3777._g3778._g2709, _g3777._g3778._g2712);
        }
    }
}
