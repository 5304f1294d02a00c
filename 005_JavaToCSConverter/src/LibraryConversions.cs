/// <summary>
/// Rewrites single lines of Java source text into C++ by string replacement, mapping Java library
/// classes, methods and constants to standard C++ library names or to generated helper classes. The
/// static constructor fills the Math, Character and class tables, which GetCppUsage,
/// ReplaceClassRefactorings and the Convert methods then read. Each Convert method takes the line
/// by reference and splices replacement text in place; the per-variable ones also take the start
/// and end of a variable occurrence and move them after a rewrite. Support code is requested
/// through RequiredHelpers, Headers or needsMathDefines, and unconvertible constructs produce
/// Warnings entries.
/// </summary>
internal static class LibraryConversions {
    /// <summary>
    /// Java Math method name to the C++ function name that replaces it. ConvertMath walks this
    /// table only after it has handled round, rint, E and PI separately.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, string> MathMethods;
    /// <summary>
    /// Java Character method name to its C++ replacement, read by ConvertCharacterMethods.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, string> CharacterMethods;
    /// <summary>
    /// Keyed by fully qualified Java class name, such as java.util.ArrayList. AddClassRefactoring
    /// overwrites an existing key, so a later registration for the same class replaces the earlier
    /// one.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, ClassRefactoring> ClassRefactorings;
    /// <summary>
    /// Simple class name to the fully qualified name that was registered first with that simple
    /// name; a later class with the same simple name does not replace the entry. GetCppUsage falls
    /// back to this table.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, string> ShortClassNames;
    /// <summary>
    /// ConvertStringBuilderMethods renames a StringBuilder toString call to this word, and the last
    /// step of ConvertParseAndValueOf turns it back into toString after that method's toString
    /// checks have run.
    /// </summary>
    private const string StringBuilderToStringMarker = "stringBuilderToString";
    /// <summary>
    /// Runs once, before the class is first used: it creates the four tables, fills the Math and
    /// Character mappings, then registers the class refactorings. Because AddObjectRefactoring
    /// reads Options.Cpp.UseStdAny at this point, the Object mapping keeps that option's value
    /// until AddObjectRefactoring is called again.
    /// </summary>
    static LibraryConversions() {
        MathMethods = new System.Collections.Generic.Dictionary<string, string>();
        CharacterMethods = new System.Collections.Generic.Dictionary<string, string>();
        ClassRefactorings = new System.Collections.Generic.Dictionary<string, ClassRefactoring>();
        ShortClassNames = new System.Collections.Generic.Dictionary<string, string>();
        // Maps methods in the Java Math class
        // to methods with the same functionality in the C++ cmath library:
        MathMethods.Add("abs", "std::abs");
        MathMethods.Add("acos", "std::acos");
        MathMethods.Add("asin", "std::asin");
        MathMethods.Add("atan", "std::atan");
        MathMethods.Add("atan2", "std::atan2");
        MathMethods.Add("cbrt", "std::cbrt");
        MathMethods.Add("ceil", "std::ceil");
        MathMethods.Add("cos", "std::cos");
        MathMethods.Add("cosh", "std::cosh");
        MathMethods.Add("exp", "std::exp");
        MathMethods.Add("expm1", "std::expm1");
        MathMethods.Add("floor", "std::floor");
        MathMethods.Add("hypot", "std::hypot");
        MathMethods.Add("IEEEremainder", "std::remainder");
        MathMethods.Add("log", "std::log");
        MathMethods.Add("log10", "std::log10");
        MathMethods.Add("log1p", "std::log1p");
        // max and min map to std::max and std::min; ConvertMath does not request the cmath header
        // for these two.
        MathMethods.Add("max", "std::max");
        MathMethods.Add("min", "std::min");
        MathMethods.Add("pow", "std::pow");
        MathMethods.Add("sin", "std::sin");
        MathMethods.Add("sinh", "std::sinh");
        MathMethods.Add("sqrt", "std::sqrt");
        MathMethods.Add("tan", "std::tan");
        MathMethods.Add("tanh", "std::tanh");

        // Maps methods in the Java Character class
        // to methods with the same functionality in the C++ cctype library:
        CharacterMethods.Add("isDigit", "std::isdigit");
        CharacterMethods.Add("isISOControl", "std::iscntrl");
        CharacterMethods.Add("isLetter", "std::isalpha");
        CharacterMethods.Add("isLetterOrDigit", "std::isalnum");
        CharacterMethods.Add("isLowerCase", "std::islower");
        CharacterMethods.Add("isUpperCase", "std::isupper");
        CharacterMethods.Add("isWhitespace", "std::isspace");
        CharacterMethods.Add("toLowerCase", "std::tolower");
        CharacterMethods.Add("toUpperCase", "std::toupper");

        // Must come after the tables exist, because AddClassRefactoring writes into
        // ClassRefactorings and ShortClassNames.
        AddClassRefactorings();
    }
    ///<summary> Returns true if the line has a requires clause that uses std::derived_from, std::default_constructible or std::default_initializable. </summary>
    public static bool NeedsConceptsHeader(string line) {
        // Both the UseConcepts option and the plain substring requires are needed before the three
        // concept names are searched for as whole words; with the option off the method returns
        // false for any line.
        if (Options.Cpp.UseConcepts && line.Contains("requires")) {
            if (Strings.IndexOfWord(line, "std::derived_from", 0, true) > -1 || Strings.IndexOfWord(line, "std::default_constructible", 0, true) > -1 || Strings.IndexOfWord(line, "std::default_initializable", 0, true) > -1) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Splits the Java name at the first dot followed by an uppercase letter. For
    /// java.util.Optional, the dot before u is passed over and the dot before O gives package
    /// java.util and class Optional. A name with no such dot leaves both parts empty and registers
    /// nothing.
    /// </summary>
    private static void AddClassRefactoring(string javaClass, string cppClass) {
        string packageName = "";
        string className = "";
        int dot = -1;
        // Each pass searches from one character after the previous dot, so dots are examined left
        // to right and the loop ends when IndexOf returns -1.
        while ((dot = javaClass.IndexOf('.', dot + 1)) > -1) {
            if (char.IsUpper(javaClass[dot + 1])) {
                packageName = javaClass.Substring(0, dot);
                className = javaClass.Substring(dot + 1);
                break;
            }
        }
        // Both parts must be non-empty. Replacing an existing entry keeps one refactoring per Java
        // class, which is what lets AddObjectRefactoring switch the Object mapping later.
        if (packageName.Length > 0 && className.Length > 0) {
            if (ClassRefactorings.ContainsKey(javaClass)) {
                ClassRefactorings[javaClass] = new ClassRefactoring(packageName, javaClass, className, cppClass);
            } else {
                ClassRefactorings.Add(javaClass, new ClassRefactoring(packageName, javaClass, className, cppClass));
            }
            // The first full name registered under a simple name keeps it; registering a second
            // class whose simple name is also Exception would leave ShortClassNames pointing at
            // java.lang.Exception.
            if (!ShortClassNames.ContainsKey(className)) {
                ShortClassNames.Add(className, javaClass);
            }
        }
    }
    private static void AddClassRefactorings() {
        // Object goes first and through its own public method, because its C++ target depends on
        // the UseStdAny option.
        AddObjectRefactoring();
        // C++ does not have a C++ equivalent of the Java's Class class, but the C++ typeid operator can return the std::type_info equivalent of most usages.
        AddClassRefactoring("java.lang.Class", "std::type_info");

        // Class Refactoring: Usages of the following Java classes are automatically replaced with the corresponding C++ classes.
        AddClassRefactoring("java.util.Optional", "std::optional");

        // Several Java classes map to one C++ class here; each still gets its own
        // ClassRefactorings entry under its own full name.
        AddClassRefactoring("java.lang.RuntimeException", "std::runtime_error");
        AddClassRefactoring("java.lang.Throwable", "std::runtime_error");
        AddClassRefactoring("java.lang.Exception", "std::runtime_error");
        AddClassRefactoring("java.lang.IllegalArgumentException", "std::invalid_argument");
        AddClassRefactoring("java.lang.IndexOutOfBoundsException", "std::out_of_range");
        AddClassRefactoring("java.lang.ArrayIndexOutOfBoundsException", "std::out_of_range");

        // StringBuilder and StringBuffer both map to a C++ class named StringBuilder; their member
        // calls are converted by ConvertStringBuilderMethods.
        AddClassRefactoring("java.lang.StringBuilder", "StringBuilder");
        AddClassRefactoring("java.lang.StringBuffer", "StringBuilder");

        AddClassRefactoring("java.util.TreeMap", "std::map");

        AddClassRefactoring("java.util.ArrayList", "std::vector");
        AddClassRefactoring("java.util.Vector", "std::vector");
        AddClassRefactoring("java.util.List", "std::vector");
        // Interfaces such as List and Iterable map to concrete containers, so a declaration typed
        // with the interface becomes a vector declaration.
        AddClassRefactoring("java.lang.Iterable", "std::vector");

        AddClassRefactoring("java.util.LinkedList", "std::list");
        AddClassRefactoring("java.util.Deque", "std::list");
        AddClassRefactoring("java.util.Queue", "std::list");
        AddClassRefactoring("java.util.ArrayDeque", "std::list");

        AddClassRefactoring("java.util.Hashtable", "std::unordered_map");
        AddClassRefactoring("java.util.HashMap", "std::unordered_map");
        AddClassRefactoring("java.util.Map", "std::unordered_map");

        AddClassRefactoring("java.util.Stack", "std::stack");

        AddClassRefactoring("java.util.TreeSet", "std::set");
        AddClassRefactoring("java.util.HashSet", "std::unordered_set");

        // java.lang.String maps to std::wstring, matching the wide std::wcout, std::to_wstring and
        // wchar_t text that the other methods of this class produce.
        AddClassRefactoring("java.lang.String", "std::wstring");
    }
    ///<summary> Adds the refactoring for java.lang.Object. </summary>
    public static void AddObjectRefactoring() {
        if (Options.Cpp.UseStdAny) {
            AddClassRefactoring("java.lang.Object", "std::any");
            return;
        }
        AddClassRefactoring("java.lang.Object", "Object");
    }
    ///<summary> Returns the correct C++ usage. </summary>
    public static string GetCppUsage(string name) {
        if (ClassRefactorings.ContainsKey(name)) {
            return ClassRefactorings[name].GetUsage(name);
        }
        if (ShortClassNames.ContainsKey(name)) {
            string fullName = ShortClassNames[name];
            return ClassRefactorings[fullName].GetUsage(name);
        }
        return "";
    }
    ///<summary> Replaces Class Refactoring identifiers in code. </summary>
    public static void ReplaceClassRefactorings(ref string line) {
        // Applies every registered refactoring to the line in turn, and each Apply call sees the
        // line as the previous ones left it. A cancel request stops the loop and keeps the
        // replacements already made.
        foreach (string javaClass in ClassRefactorings.Keys) {
            if (App.CancelRequested) {
                return;
            }
            ClassRefactorings[javaClass].Apply(ref line);
        }
    }
    ///<summary> Converts String method calls on string variables and string literals. </summary>
    public static void ConvertStringMethodCalls(ref string line) {
        int quote;

        // First pass: each whole-word occurrence of each known string variable goes to
        // ConvertStringMethods, which may rewrite the text after it and move variableStart; the
        // next search begins one past the start it returns.
        foreach (string variable in StringVariables.Names) {
            int variableStart = -1;
            while ((variableStart = Strings.IndexOfWord(line, variable, variableStart + 1, true)) > -1) {
                if (App.CancelRequested) {
                    return;
                }
                int variableEnd = variableStart + variable.Length;
                // isLiteral is passed as true here as well, so the == and != identity check in
                // ConvertStringMethods does not run for these variables.
                ConvertStringMethods(ref line, variable, ref variableStart, ref variableEnd, true);
            }
        }
        // Second pass over string literals in code; each literal runs from its opening quote to
        // the index that ClosingQuoteIndex returns.
        quote = -1;
        while ((quote = Strings.IndexOfCode(line, "\"", quote + 1, false, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int closingQuote = Strings.ClosingQuoteIndex(line, quote);
            // Only a literal with something after its closing quote can carry a method call; a
            // literal that ends the line is passed over by moving quote to its closing quote.
            if (closingQuote + 1 < line.Length) {
                bool followedByDot = line[closingQuote + 1] == '.';
                // A .ToString() directly after the literal is deleted, leaving the bare literal,
                // and the search resumes after the closing quote.
                if (followedByDot && Strings.ContainsAt(line, closingQuote + 1, ".ToString()", false, true, true)) {
                    line = line.Remove(closingQuote + 1, ".ToString()".Length);
                    quote = closingQuote;
                    continue;
                }

                // The literal is swapped for the word uniquetempvar so ConvertStringMethods can
                // handle it like a variable name. Afterwards a call still made on uniquetempvar
                // followed by a dot is made on a std::wstring built from the literal, so
                // "abc".length() reads (std::wstring("abc")).length(), and every other
                // uniquetempvar is turned back into the literal.
                string literal = line.Substring(quote, 1 + closingQuote - quote);
                line = Text.ReplaceAt(line, quote, literal.Length, "uniquetempvar");
                int tempEnd = quote + "uniquetempvar".Length;
                int tempStart = quote;
                ConvertStringMethods(ref line, "uniquetempvar", ref tempStart, ref tempEnd, true);
                line = Strings.ReplaceWord(line, "uniquetempvar.", "(std::wstring(" + literal + ")).", true, true);
                line = line.Replace("uniquetempvar", literal);
                // The rewrite may have moved the literal, so its opening quote is found again from
                // the old position and the closing quote is recomputed from the literal's length.
                quote = Strings.IndexOfCode(line, "\"", quote, false, true);
                closingQuote = quote + literal.Length - 1;

                // When a dot followed the literal, quote is not moved to the closing quote, so the
                // next search starts one past the re-found opening quote.
                if (followedByDot) {
                    continue;
                }
            }
            quote = closingQuote;
        }
    }
    ///<summary> Converts console input calls. </summary>
    public static void ConvertConsoleInput(ref string line, bool convertUnqualified, bool separateDeclaration, System.Text.StringBuilder declarations) {
        // Every pattern handled here contains a dot, so a line without one cannot match and is
        // returned unchanged.
        if (line.IndexOf('.') == -1) {
            return;
        }
        // With convertUnqualified a bare in.read is first qualified as System.in.read, so the next
        // replacement covers both spellings.
        if (convertUnqualified) {
            line = Strings.ReplaceWord(line, "in.read", "System.in.read", false, true);
        }
        line = Strings.ReplaceWord(line, "System.in.read", "std::getwchar", true, true);
        // C++ does not have a class that corresponds to the Java Scanner class, but it does have the std::getline method.
        line = Strings.ReplaceWord(line, "new java.util.Scanner(System.in).nextLine()", "new Scanner(System.in).nextLine()", true, true);
        // Only an assignment is converted: ignoring whitespace, the character just before the
        // Scanner expression must be =.
        int scannerIndex = Strings.IndexOfWord(line, "new Scanner(System.in).nextLine()", 0, true);
        if (scannerIndex > -1 && Strings.PreviousNonWhitespace(line, scannerIndex - 1) == '=') {
            // Everything left of the last = before the call is the target. For String s = new
            // Scanner(System.in).nextLine(); with separateDeclaration, if GetDeclaredName yields
            // s, then String s; is appended to declarations on a new line and the statement
            // becomes std::getline(std::wcin, s); keeping the semicolon that followed nextLine().
            int equalsIndex = line.LastIndexOf('=', scannerIndex);
            string target = line.Substring(0, equalsIndex).Trim();
            string variableName;
            // Without separateDeclaration the trimmed target text itself is the name: s = new
            // Scanner(System.in).nextLine(); becomes std::getline(std::wcin, s);.
            if (separateDeclaration) {
                variableName = Identifiers.GetDeclaredName(target, -1);
            } else {
                variableName = target;
            }
            // An empty name leaves the line unchanged.
            if (variableName.Length > 0) {
                // The replaced span runs from the start of the target through the end of
                // nextLine(), so the target, the = and the call all give way to the one
                // std::getline call.
                int targetStart = Text.LastIndexOf(line, target, equalsIndex);
                int callEnd = Text.IndexOf(line, "nextLine()", scannerIndex) + "nextLine()".Length;
                if (separateDeclaration) {
                    string declaration = line.Substring(0, equalsIndex).TrimEnd(System.Array.Empty<char>()) + ";";
                    declarations.Append("\r\n" + declaration);
                }
                line = Text.ReplaceAt(line, targetStart, callEnd - targetStart, "std::getline(std::wcin, " + variableName + ")");
            }
        }
    }
    ///<summary> Converts System.out.print/println statements. </summary>
    public static void ConvertPrint(ref string line, bool convertUnqualified) {
        // Qualifying bare out.print and out.println first lets the checks below handle both
        // spellings.
        if (convertUnqualified) {
            line = Strings.ReplaceWord(line, "out.print", "System.out.print", false, true);
            line = Strings.ReplaceWord(line, "out.println", "System.out.println", false, true);
        }
        // The line must begin with the call. System.out.print( does not match println, because the
        // character after print has to be an opening parenthesis.
        bool isPrint = Strings.ContainsAt(line, 0, "System.out.print(", true, false, true);
        bool isPrintln = Strings.ContainsAt(line, 0, "System.out.println(", true, false, true);
        if (isPrint | isPrintln) {
            int callStart = Text.IndexOf(line, "System.out.print");
            int open = line.IndexOf('(', callStart);
            // A call whose closing parenthesis is not found leaves the line unchanged.
            int close = Brackets.FindClosing(line, open);
            if (close == -1) {
                return;
            }
            string arguments = Brackets.Between(line, open, close);
            // println() with no arguments becomes a line holding only std::wcout << std::endl;
            // with the original indentation, dropping anything else on the line; print() with no
            // arguments is left as it is.
            if (arguments.Length == 0) {
                if (isPrintln) {
                    line = Strings.Indentation(line) + "std::wcout << std::endl;";
                }
                return;
            }
            // The argument text is split only at top-level commas, so commas inside nested calls
            // or brackets do not count.
            string[] parts = Strings.SplitTopLevel(arguments, ',', false);
            if (parts.Length == 1) {
                string output = parts[0].Trim();
                int plus = -1;
                // Each top-level + in the one argument becomes <<, turning concatenation into
                // stream insertion. ++ is stepped over as a pair, and a + inside square or round
                // brackets keeps its arithmetic meaning. For println("n = " + (a+b) + x[i+1]) the
                // statement is std::wcout << "n = " << (a+b) << x[i+1] << std::endl.
                while ((plus = Strings.IndexOfCode(output, '+', plus + 1)) > -1) {
                    if (plus + 1 < output.Length && output[plus + 1] == '+') {
                        plus++;
                    } else if (!Brackets.IsInside(output, plus, BracketType.Square) && !Brackets.IsInside(output, plus, BracketType.Round)) {
                        output = Text.ReplaceCharAt(output, plus, "<<");
                    }
                }
                string statement = "std::wcout << " + output;
                if (isPrintln) {
                    statement += " << std::endl";
                }
                // The span from System.out.print through its closing parenthesis is replaced, so
                // the semicolon and anything after the call stay in place.
                line = Text.ReplaceAt(line, callStart, 1 + close - callStart, statement);
            } else if (parts.Length >= 2) {
                if (Strings.IndexOfWord(line, "System.out.print", 0, true) > -1) {
                    line = Strings.ReplaceWord(line, "System.out.print", "std::wcout.put", true, true);
                }
                if (Strings.IndexOfWord(line, "System.out.println", 0, true) > -1) {
                    line = Strings.ReplaceWord(line, "System.out.println", "puts", true, true);
                }
            }
        }
    }
    ///<summary> Warns about format specifiers that contain the argument index (e.g., %1$s), which is not used in C++. </summary>
    private static void WarnArgumentIndexes(string format) {
        // Walks the format one % at a time. format is a local copy, so deleting the second % of a
        // %% pair changes only what this scan sees, letting %% count as a literal percent rather
        // than the start of a specifier.
        int percent = -1;
        while ((percent = Text.IndexOf(format, "%", percent + 1)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            if (format[percent + 1] == '%') {
                format = format.Remove(percent + 1, 1);
            } else {
                // Digits after % are skipped; if the first non-digit is $, the specifier holds an
                // argument index and a task warning names it. For %1$s, percent is 0 and $ is at
                // 2, so the quoted text is 1$. Any other first non-digit ends the check for this
                // %.
                for (int i = percent + 1; i < format.Length; i++) {
                    if (!char.IsDigit(format[i])) {
                        if (format[i] != '$') {
                            break;
                        }
                        string argumentIndex = format.Substring(percent + 1, i - percent);
                        Warnings.Add(CommentType.Task, "Unlike Java, C++ does not allow you to specify the argument index (e.g., " + argumentIndex + ") in format specifiers:");
                        break;
                    }
                }
            }
        }
    }
    ///<summary> Converts System.out.printf statements. </summary>
    public static void ConvertPrintf(ref string line, bool convertUnqualified) {
        // With convertUnqualified a bare out.printf is qualified first so that the search below
        // finds it.
        if (convertUnqualified) {
            line = Strings.ReplaceWord(line, "out.printf", "System.out.printf", false, true);
        }
        int printfIndex = Strings.IndexOfWord(line, "System.out.printf", 0, true);
        if (printfIndex > -1) {
            // System.out.printf becomes plain printf. The replacement starts at the same index, so
            // printfIndex now marks printf and the next non-whitespace after it must be the
            // opening parenthesis.
            line = Strings.ReplaceWord(line, "System.out.printf", "printf", false, true);
            if (Strings.NextNonWhitespace(line, printfIndex + "printf".Length) == '(') {
                int open = line.IndexOf('(', printfIndex);
                string arguments = Brackets.GetArguments(line, open);
                if (arguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(arguments, ',', false);
                    // The argument-index check runs only when the first argument starts with a
                    // quote and more arguments follow; the format text itself is not rewritten,
                    // only the warning is produced.
                    if (parts.Length > 1 && Strings.ContainsAt(parts[0], 0, "\"", true, true, true)) {
                        WarnArgumentIndexes(parts[0].Trim());
                    }
                }
            }
        }
    }
    ///<summary> Converts Character methods. </summary>
    public static void ConvertCharacterMethods(ref string line, bool convertUnqualified) {
        // As in ConvertConsoleInput, a line without a dot cannot hold a Character. call.
        if (line.IndexOf('.') == -1) {
            return;
        }
        bool hasCharacter = Strings.IndexOfWord(line, "Character.", 0, true) > -1;
        // With convertUnqualified each bare method name from the table is first prefixed with
        // Character.; then every Character. call named in the table becomes its C++ function, so
        // Character.isDigit(c) becomes std::isdigit(c).
        if (hasCharacter | convertUnqualified) {
            foreach (string method in CharacterMethods.Keys) {
                if (convertUnqualified) {
                    line = Strings.ReplaceWord(line, method, "Character." + method, true, true);
                }
                if (Strings.IndexOfWord(line, "Character." + method, 0, true) > -1) {
                    line = Strings.ReplaceWord(line, "Character." + method, CharacterMethods[method], true, true);
                }
            }
        }
    }
    ///<summary> Converts String.format calls. </summary>
    public static void ConvertStringFormat(ref string line) {
        int formatIndex = -1;
        // Handles each String.format( in the line, searching again one past the last match so the
        // same call is not revisited.
        while ((formatIndex = Strings.IndexOfWord(line, "String.format(", formatIndex + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('(', formatIndex);
            int close = Brackets.FindClosing(line, open);
            // A call whose closing parenthesis is not found stops all further processing of the
            // line.
            if (close == -1) {
                return;
            }
            string arguments = Brackets.Between(line, open, close);
            // String.format() with no arguments is left unchanged.
            if (arguments.Length == 0) {
                continue;
            }
            string[] parts = Strings.SplitTopLevel(arguments, ',', false);
            // One argument needs no formatting, so the call is unwrapped. The closing parenthesis
            // goes first, then the opening one, then the name, so each removal lies to the right
            // of the next and its index stays valid: String.format(msg) becomes msg.
            if (parts.Length == 1) {
                line = line.Remove(close, 1);
                line = line.Remove(open, 1);
                line = line.Remove(formatIndex, "String.format".Length);
            } else {
                // Only a format that is a single string literal is converted, since its specifiers
                // can be read during conversion; the other arguments stay in place and become the
                // std::format arguments.
                string format = parts[0].Trim();
                if (Expressions.IsSingleLiteral(format) && Strings.IsStringLiteral(format)) {
                    string cppFormat = ConvertFormatString(format);
                    // The literal is replaced before the name. The name's index is not affected,
                    // because the literal comes after it. A format that comes back unchanged
                    // could not be converted, so the call is left in its Java form.
                    if (cppFormat != format) {
                        line = Strings.Replace(line, format, cppFormat, false, false, true);
                        line = Text.ReplaceAt(line, formatIndex, "String.format".Length, "std::format");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Builds a std::format string from a Java format literal. Literal braces are doubled first so
    /// std::format prints them as text: {x} becomes {{x}}. Each % then starts either an escaped
    /// percent or a specifier that is replaced by a {index:spec} field. A conversion without a
    /// counterpart makes it return its input unchanged.
    /// </summary>
    private static string ConvertFormatString(string format) {
        string result = format;
        result = result.Replace("{", "{{");
        result = result.Replace("}", "}}");
        int argumentNumber = 1;
        int percent = -1;
        while ((percent = result.IndexOf('%', percent + 1)) > -1) {
            if (App.CancelRequested) {
                return "";
            }
            // A % in the last position has nothing after it and is left as it is.
            if (percent + 1 < result.Length) {
                // %% becomes a single %, which std::format prints as is; the search resumes after
                // it, so that % is not read as a specifier. 100%% done becomes 100% done.
                if (result[percent + 1] == '%') {
                    result = result.Remove(percent + 1, 1);
                } else {
                    // The parser reads the specifier starting at percent and reports where it
                    // ends, its flags, width, precision and conversion character. argumentNumber
                    // counts the specifiers handled so far, starting at 1, and is passed in with
                    // the position. result is passed by reference, so the parser may change the
                    // text.
                    TypeNames.ParseFormatSpecifier(ref result, percent, argumentNumber, out int specifierEnd, out bool leftAlign, out int argumentIndex, out string width, out string precision, out bool zeroPad, out char conversion);

                    char cppConversion;

                    switch (conversion) {
                        case '\0':
                            // No character for the format conversion was specified.
                            cppConversion = 's';
                            break;
                        case 'A':
                        case 'B':
                        case 'E':
                        case 'G':
                        case 'X':
                        case 'a':
                        case 'b':
                        case 'c':
                        case 'd':
                        case 'e':
                        case 'f':
                        case 'g':
                        case 'o':
                        case 's':
                        case 'x':
                            cppConversion = conversion;
                            break;
                        // Any other conversion has no std::format counterpart. The format is
                        // returned exactly as it was passed in, with a warning, instead of a string
                        // that is only half converted; every specifier keeps its Java form.
                        default:
                            Warnings.Add(WarningType.JavaFormatSpecifierCannotBeConverted);
                            return format;
                    }
                    // Java argument indexes are 1-based and std::format indexes are 0-based. For
                    // example, with argumentIndex 2, width "5" and conversion 'd', the result is
                    // "{1:>5d}".
                    string replacement = "{" + (argumentIndex - 1).ToString();
                    replacement += ":";
                    // A zero pad or a numeric conversion produces the alignment: '<' for
                    // left-justified output and '>' otherwise. Only a zero pad puts the fill
                    // character '0' before it; otherwise the output is padded with spaces.
                    if (zeroPad || CppConversion.IsNumericSpecifier(cppConversion)) {
                        if (zeroPad) {
                            replacement += "0";
                        }
                        if (leftAlign) {
                            replacement += "<";
                        } else {
                            replacement += ">";
                        }
                    }
                    // Width and precision are copied as text; a precision of 2 appends .2.
                    if (width.Length > 0) {
                        replacement += width;
                    }
                    if (precision.Length > 0) {
                        replacement += "." + precision;
                    }
                    // cppConversion is never \0 at this point, because the switch maps \0 to s and
                    // every other case either copies a non-zero character or returns, so a
                    // conversion character is always written.
                    if (cppConversion != '\0') {
                        replacement += cppConversion.ToString();
                    }
                    replacement += "}";
                    // The whole Java specifier, from % through specifierEnd, is replaced. If the
                    // parser reports argumentIndex 1, zero padding, no left alignment, width 5 and
                    // conversion d, the field is {0:0>5d}; zeroPad alone is enough to add the 0
                    // and the >.
                    result = Text.ReplaceAt(result, percent, 1 + specifierEnd - percent, replacement);
                    argumentNumber++;
                }
            }
        }
        return result;
    }
    ///<summary> Math methods and constants are converted. </summary>
    public static void ConvertMath(ref string line, bool convertUnqualified, Headers headers, ref bool needsMathDefines) {
        // Every pattern below contains a dot, so a line without one is skipped.
        if (line.IndexOf('.') == -1) {
            return;
        }
        // The NaN constants and the NaN and infinity tests map to cmath names, and each match also
        // asks headers for cmath.
        if (Strings.IndexOfWord(line, "Double.NaN", 0, true) > -1) {
            line = Strings.ReplaceWord(line, "Double.NaN", "NAN", true, true);
            headers.AddCmath();
        }
        if (Strings.IndexOfWord(line, "Float.NaN", 0, true) > -1) {
            line = Strings.ReplaceWord(line, "Float.NaN", "NAN", true, true);
            headers.AddCmath();
        }
        if (Strings.IndexOfWord(line, "Double.isNaN", 0, true) > -1) {
            line = Strings.ReplaceWord(line, "Double.isNaN", "std::isnan", true, true);
            headers.AddCmath();
        }
        if (Strings.IndexOfWord(line, "Float.isNaN", 0, true) > -1) {
            line = Strings.ReplaceWord(line, "Float.isNaN", "std::isnan", true, true);
            headers.AddCmath();
        }
        if (Strings.IndexOfWord(line, "Double.isInfinite", 0, true) > -1) {
            line = Strings.ReplaceWord(line, "Double.isInfinite", "std::isinf", true, true);
            headers.AddCmath();
        }
        if (Strings.IndexOfWord(line, "Float.isInfinite", 0, true) > -1) {
            line = Strings.ReplaceWord(line, "Float.isInfinite", "std::isinf", true, true);
            headers.AddCmath();
        }
        // A bare round is qualified as Math.round first so the loop below converts both spellings.
        if (convertUnqualified) {
            line = Strings.ReplaceWord(line, "round", "Math.round", true, true);
        }

        int roundIndex = -1;
        // Java's Math.round returns an integer while std::round returns a floating value, so the
        // call is wrapped in a cast: int for a float argument, DorbevoCoreTempLong otherwise. The
        // ) goes in at close before the name is replaced, because the longer name would move
        // close. Math.round(x) with float x becomes static_cast<int>(std::round(x)).
        while ((roundIndex = Strings.IndexOfWord(line, "Math.round(", roundIndex + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('(', roundIndex);
            int close = Brackets.FindClosing(line, open);
            // A call whose closing parenthesis is not found is left alone and the search moves on.
            if (close > -1) {
                string argument = Brackets.Between(line, open, close);
                line = line.Insert(close, ")");
                if (Expressions.GetType(argument) == ExpressionType.Float) {
                    line = Text.ReplaceAt(line, roundIndex, "Math.round".Length, "static_cast<int>(std::round");
                } else {
                    line = Text.ReplaceAt(line, roundIndex, "Math.round".Length, "static_cast<DorbevoCoreTempLong>(std::round");
                }
                headers.AddCmath();
            }
        }
        int rintIndex = -1;
        while ((rintIndex = Strings.IndexOfWord(line, "Math.rint(", rintIndex + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('(', rintIndex);
            if (Brackets.FindClosing(line, open) > -1) {
                // Math.rint rounds halves to the even neighbour, so the call is sent to the
                // bankers-rounding helper class, which is recorded as required.
                line = Text.ReplaceAt(line, rintIndex, "Math.rint".Length, HelperClasses.BankersRoundingHelperClassName + "::round");
                RequiredHelpers.Add(HelperClassType.BankersRounding);
            }
        }
        if (Strings.IndexOfWord(line, "Math.E", 0, true) > -1) {
            // With UseStdNumbers, Math.E becomes the std::numbers constant and needs no macro;
            // otherwise it becomes M_E, cmath is requested, and needsMathDefines tells the caller
            // the line uses the M_ macros. Math.PI below follows the same rule.
            if (Options.Cpp.UseStdNumbers) {
                line = Strings.ReplaceWord(line, "Math.E", "std::numbers::e", true, true);
            } else {
                line = Strings.ReplaceWord(line, "Math.E", "M_E", true, true);
                headers.AddCmath();
                needsMathDefines = true;
            }
        }
        if (Strings.IndexOfWord(line, "Math.PI", 0, true) > -1) {
            if (Options.Cpp.UseStdNumbers) {
                line = Strings.ReplaceWord(line, "Math.PI", "std::numbers::pi", true, true);
            } else {
                line = Strings.ReplaceWord(line, "Math.PI", "M_PI", true, true);
                headers.AddCmath();
                needsMathDefines = true;
            }
        }
        // Math.E, Math.PI and Math.round were replaced above, so this loop sees only the table's
        // names. A match on max or min does not request cmath; every other match does. With
        // convertUnqualified each bare table name is qualified with Math. first, so abs(x) ends as
        // std::abs(x).
        if (Strings.IndexOfWord(line, "Math.", 0, true) > -1 | convertUnqualified) {
            foreach (string method in MathMethods.Keys) {
                if (convertUnqualified) {
                    line = Strings.ReplaceWord(line, method, "Math." + method, true, true);
                }
                if (Strings.IndexOfWord(line, "Math." + method, 0, true) > -1) {
                    if (method != "max" && method != "min") {
                        headers.AddCmath();
                    }
                    line = Strings.ReplaceWord(line, "Math." + method, MathMethods[method], true, true);
                }
            }
        }
    }
    ///<summary> Converts predefined constants. </summary>
    public static void ConvertSizeConstants(ref string line) {
        // Every name below contains a dot.
        if (line.IndexOf('.') == -1) {
            return;
        }
        // Java SIZE constants are widths in bits, so each becomes the byte size of the matching
        // C++ type times 8. The parentheses keep the product together in expressions such as x %
        // Integer.SIZE, which becomes x % (sizeof(int) * 8).
        line = Strings.ReplaceWord(line, "Character.SIZE", "(sizeof(wchar_t) * 8)", true, true);
        line = Strings.ReplaceWord(line, "Double.SIZE", "(sizeof(double) * 8)", true, true);
        line = Strings.ReplaceWord(line, "Float.SIZE", "(sizeof(float) * 8)", true, true);
        line = Strings.ReplaceWord(line, "Byte.SIZE", "(sizeof(DorbevoCoreTempSignedChar) * 8)", true, true);
        line = Strings.ReplaceWord(line, "Integer.SIZE", "(sizeof(int) * 8)", true, true);
        line = Strings.ReplaceWord(line, "Long.SIZE", "(sizeof(DorbevoCoreTempLong) * 8)", true, true);
        line = Strings.ReplaceWord(line, "Short.SIZE", "(sizeof(short) * 8)", true, true);

        // Thread.sleep and System.exit are also rewritten here, as one-argument static calls named
        // delay and exit.
        MethodReplacement.ReplaceStaticMethod(ref line, "Thread.sleep", "delay", 1);
        MethodReplacement.ReplaceStaticMethod(ref line, "System.exit", "exit", 1);
    }
    public static void ConvertLimitConstants(ref string line) {
        if (line.IndexOf('.') == -1) {
            return;
        }
        // Infinities come from numeric_limits; the negative ones are the positive value with a
        // leading minus.
        line = Strings.ReplaceWord(line, "Double.POSITIVE_INFINITY", "std::numeric_limits<double>::infinity()", true, true);
        line = Strings.ReplaceWord(line, "Float.POSITIVE_INFINITY", "std::numeric_limits<float>::infinity()", true, true);
        line = Strings.ReplaceWord(line, "Double.NEGATIVE_INFINITY", "-std::numeric_limits<double>::infinity()", true, true);
        line = Strings.ReplaceWord(line, "Float.NEGATIVE_INFINITY", "-std::numeric_limits<float>::infinity()", true, true);
        // The plain substring test on MAX_VALUE, and on MIN_VALUE below, skips seven whole-word
        // replacements for lines that cannot match.
        if (Text.IndexOf(line, "MAX_VALUE") > -1) {
            line = Strings.ReplaceWord(line, "Byte.MAX_VALUE", "std::numeric_limits<DorbevoCoreTempSignedChar>::max()", true, true);
            line = Strings.ReplaceWord(line, "Integer.MAX_VALUE", "std::numeric_limits<int>::max()", true, true);
            line = Strings.ReplaceWord(line, "Long.MAX_VALUE", "std::numeric_limits<DorbevoCoreTempLong>::max()", true, true);
            line = Strings.ReplaceWord(line, "Short.MAX_VALUE", "std::numeric_limits<short>::max()", true, true);
            line = Strings.ReplaceWord(line, "Character.MAX_VALUE", "std::numeric_limits<wchar_t>::max()", true, true);
            line = Strings.ReplaceWord(line, "Double.MAX_VALUE", "std::numeric_limits<double>::max()", true, true);
            line = Strings.ReplaceWord(line, "Float.MAX_VALUE", "std::numeric_limits<float>::max()", true, true);
        }
        if (Text.IndexOf(line, "MIN_VALUE") > -1) {
            // Java's Double.MIN_VALUE and Float.MIN_VALUE are the smallest positive values,
            // subnormals included, so they map to DBL_TRUE_MIN and FLT_TRUE_MIN rather than
            // numeric_limits min, which for floating types is the smallest normal value. The
            // integer MIN_VALUE constants are the most negative values and do map to
            // numeric_limits min.
            line = Strings.ReplaceWord(line, "Double.MIN_VALUE", "DBL_TRUE_MIN", true, true);
            line = Strings.ReplaceWord(line, "Float.MIN_VALUE", "FLT_TRUE_MIN", true, true);
            line = Strings.ReplaceWord(line, "Byte.MIN_VALUE", "std::numeric_limits<DorbevoCoreTempSignedChar>::min()", true, true);
            line = Strings.ReplaceWord(line, "Character.MIN_VALUE", "std::numeric_limits<wchar_t>::min()", true, true);
            line = Strings.ReplaceWord(line, "Integer.MIN_VALUE", "std::numeric_limits<int>::min()", true, true);
            line = Strings.ReplaceWord(line, "Long.MIN_VALUE", "std::numeric_limits<DorbevoCoreTempLong>::min()", true, true);
            line = Strings.ReplaceWord(line, "Short.MIN_VALUE", "std::numeric_limits<short>::min()", true, true);
        }
    }
    ///<summary> Converts Objects, Instant, Optional, iterator, Arrays.copyOfRange and subList calls. </summary>
    public static void ConvertMiscellaneousCalls(ref string line) {
        // Objects.equals(a, b) becomes a == b, and !Objects.equals(a, b) becomes a != b with the !
        // consumed, because the replaced span then starts at the bang. A call without exactly two
        // top-level arguments is left unchanged, and each search restarts one past the previous
        // match.
        int equalsIndex = -1;
        while ((equalsIndex = Strings.IndexOfWord(line, "Objects.equals(", equalsIndex + 1, true)) > -1) {
            int open = line.IndexOf('(', equalsIndex);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string arguments = Brackets.Between(line, open, close);
                if (arguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(arguments, ',', false);
                    if (parts.Length == 2) {
                        if (equalsIndex > 0 && Strings.PreviousNonWhitespace(line, equalsIndex - 1) == '!') {
                            int bang = line.LastIndexOf('!', equalsIndex - 1);
                            line = Text.ReplaceAt(line, bang, 1 + close - bang, parts[0].Trim() + " != " + parts[1].Trim());
                        } else {
                            line = Text.ReplaceAt(line, equalsIndex, 1 + close - equalsIndex, parts[0].Trim() + " == " + parts[1].Trim());
                        }
                    }
                }
            }
        }
        // Objects.isNull(x) becomes x compared == with the C++ null pointer keyword from
        // CppKeywords, and a negated call gives !=. nonNull below is the reverse, so
        // !Objects.nonNull(x) also yields ==.
        int isNullIndex = -1;
        while ((isNullIndex = Strings.IndexOfWord(line, "Objects.isNull(", isNullIndex + 1, true)) > -1) {
            int open = line.IndexOf('(', isNullIndex);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string argument = Brackets.Between(line, open, close);
                if (argument.Length > 0 && Strings.SplitTopLevel(argument, ',', false).Length == 1) {
                    if (isNullIndex > 0 && Strings.PreviousNonWhitespace(line, isNullIndex - 1) == '!') {
                        int bang = line.LastIndexOf('!', isNullIndex - 1);
                        line = Text.ReplaceAt(line, bang, 1 + close - bang, argument + " != " + CppKeywords.NullPtr);
                    } else {
                        line = Text.ReplaceAt(line, isNullIndex, 1 + close - isNullIndex, argument + " == " + CppKeywords.NullPtr);
                    }
                }
            }
        }
        int nonNullIndex = -1;
        while ((nonNullIndex = Strings.IndexOfWord(line, "Objects.nonNull(", nonNullIndex + 1, true)) > -1) {
            int open = line.IndexOf('(', nonNullIndex);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string argument = Brackets.Between(line, open, close);
                if (argument.Length > 0 && Strings.SplitTopLevel(argument, ',', false).Length == 1) {
                    if (nonNullIndex > 0 && Strings.PreviousNonWhitespace(line, nonNullIndex - 1) == '!') {
                        int bang = line.LastIndexOf('!', nonNullIndex - 1);
                        line = Text.ReplaceAt(line, bang, 1 + close - bang, argument + " == " + CppKeywords.NullPtr);
                    } else {
                        line = Text.ReplaceAt(line, nonNullIndex, 1 + close - nonNullIndex, argument + " != " + CppKeywords.NullPtr);
                    }
                }
            }
        }
        // Both the qualified and short spellings are replaced so they give the same C++ text;
        // Optional.of becomes std::make_optional with its argument list kept.
        line = Strings.ReplaceWord(line, "java.time.Instant.now().getEpochSecond()", "time(NULL)", true, true);
        line = Strings.ReplaceWord(line, "Instant.now().getEpochSecond()", "time(NULL)", true, true);
        line = Strings.ReplaceWord(line, "Optional.empty()", "std::nullopt", true, true);
        line = Strings.ReplaceWord(line, "java.util.Optional.empty()", "std::nullopt", true, true);
        line = Strings.ReplaceWord(line, "Optional.of", "std::make_optional", true, true);
        line = Strings.ReplaceWord(line, "java.util.Optional.of", "std::make_optional", true, true);
        // Iterator calls on any receiver become begin(), since the collections map to C++
        // containers whose iteration starts there.
        line = Strings.Replace(line, ".iterator()", ".begin()", true, false, true);
        line = Strings.Replace(line, ".listIterator()", ".begin()", true, false, true);
        // CollectionStatics.Convert runs on the line before the copyOfRange and subList rewrites
        // below.
        CollectionStatics.Convert(ref line);
        // copyOfRange becomes a std::vector built from an iterator range, which needs arrays to
        // become vectors and the source's type arguments to be known. A from of 0 uses cbegin() as
        // is, and a to equal to the source's length or size() uses cend(). If the lookup gives
        // type arguments <int>, Arrays.copyOfRange(a, 2, a.length) becomes
        // std::vector<int>(a.cbegin() + 2, a.cend()).
        if (Options.Cpp.ConvertArraysToVectors) {
            line = Strings.ReplaceWord(line, "java.util.Arrays.copyOfRange", "Arrays.copyOfRange", true, true);
            int copyIndex = -1;
            while ((copyIndex = Strings.IndexOfWord(line, "Arrays.copyOfRange(", copyIndex + 1, true)) > -1) {
                int open = line.IndexOf('(', copyIndex);
                int close = Brackets.FindClosing(line, open);
                if (close > -1) {
                    string arguments = Brackets.Between(line, open, close);
                    if (arguments.Length > 0) {
                        string[] parts = Strings.SplitTopLevel(arguments, ',', false);
                        if (parts.Length == 3) {
                            string source = parts[0].Trim();
                            string baseType;
                            string typeArgs;
                            string suffix;
                            if (Expressions.TryGetType(source, out baseType, out typeArgs, out suffix, false, false) && typeArgs.Length > 0) {
                                string from = parts[1].Trim();
                                string to = parts[2].Trim();
                                if (from == "0") {
                                    if (to == source + ".length" || to == source + ".size()") {
                                        line = Text.ReplaceAt(line, copyIndex, 1 + close - copyIndex, "std::vector" + typeArgs + "(" + source + ".cbegin(), " + source + ".cend())");
                                    } else {
                                        line = Text.ReplaceAt(line, copyIndex, 1 + close - copyIndex, "std::vector" + typeArgs + "(" + source + ".cbegin(), " + source + ".cbegin() + " + to + ")");
                                    }
                                } else if (to == source + ".length" || to == source + ".size()") {
                                    line = Text.ReplaceAt(line, copyIndex, 1 + close - copyIndex, "std::vector" + typeArgs + "(" + source + ".cbegin() + " + from + ", " + source + ".cend())");
                                } else {
                                    line = Text.ReplaceAt(line, copyIndex, 1 + close - copyIndex, "std::vector" + typeArgs + "(" + source + ".cbegin() + " + from + ", " + source + ".cbegin() + " + to + ")");
                                }
                            }
                        }
                    }
                }
            }
        }
        // new ArrayList(src.subList(from, to)) keeps its constructor, but its single argument
        // becomes an iterator range over src when src's type resolves to std::vector. Only the
        // text between the constructor's parentheses is replaced: new ArrayList<>(v.subList(1,
        // v.size())) gets the argument v.cbegin() + 1, v.cend().
        line = Strings.ReplaceWord(line, "new java.util.ArrayList", "new ArrayList", true, true);
        int newListIndex = -1;
        while ((newListIndex = Strings.IndexOfWord(line, "new ArrayList", newListIndex + 1, true)) > -1) {
            int open = line.IndexOf('(', newListIndex);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string argument = Brackets.Between(line, open, close);
                if (argument.Length > 0 && Strings.SplitTopLevel(argument, ',', false).Length == 1) {
                    int subListIndex = Strings.IndexOfCode(argument, ".subList(", 0, false, true);
                    if (subListIndex > -1) {
                        int subOpen = argument.IndexOf('(', subListIndex);
                        int subClose = Brackets.FindClosing(argument, subOpen);
                        // subClose must be the argument's last character, so an argument such as
                        // a.subList(0, 2).get(0) is not rewritten.
                        if (subClose == argument.Length - 1) {
                            string source = argument.Substring(0, subListIndex);
                            string baseType;
                            string typeArgs;
                            string suffix;
                            if (Expressions.TryGetType(source, out baseType, out typeArgs, out suffix, false, false) && baseType == "std::vector") {
                                string subArguments = Brackets.Between(argument, subOpen, subClose);
                                if (subArguments.Length > 0) {
                                    string[] parts = Strings.SplitTopLevel(subArguments, ',', false);
                                    if (parts.Length == 2) {
                                        string from = parts[0].Trim();
                                        string to = parts[1].Trim();
                                        if (from == "0") {
                                            if (to == source + ".size()") {
                                                line = Text.ReplaceAt(line, open + 1, close - open - 1, source + ".cbegin(), " + source + ".cend()");
                                            } else {
                                                line = Text.ReplaceAt(line, open + 1, close - open - 1, source + ".cbegin(), " + source + ".cbegin() + " + to);
                                            }
                                        } else if (to == source + ".size()") {
                                            line = Text.ReplaceAt(line, open + 1, close - open - 1, source + ".cbegin() + " + from + ", " + source + ".cend()");
                                        } else {
                                            line = Text.ReplaceAt(line, open + 1, close - open - 1, source + ".cbegin() + " + from + ", " + source + ".cbegin() + " + to);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    ///<summary> Converts the parse and valueOf methods and the toString calls. </summary>
    public static void ConvertParseAndValueOf(ref string line) {
        // Method references written with :: are normalized first: each parse reference and boxed
        // valueOf reference becomes a valueOf reference on the type name used in the output, so
        // Integer::parseInt becomes int::valueOf. The loop below then treats every ::valueOf
        // alike.
        line = Strings.ReplaceWord(line, "Boolean::parseBoolean", "Boolean::valueOf", true, true);
        line = Strings.ReplaceWord(line, "Byte::parseByte", "DorbevoCoreTempSignedChar::valueOf", true, true);
        line = Strings.ReplaceWord(line, "Byte::valueOf", "DorbevoCoreTempSignedChar::valueOf", true, true);
        line = Strings.ReplaceWord(line, "Short::parseShort", "short::valueOf", true, true);
        line = Strings.ReplaceWord(line, "Short::valueOf", "short::valueOf", true, true);
        line = Strings.ReplaceWord(line, "Integer::parseInt", "int::valueOf", true, true);
        line = Strings.ReplaceWord(line, "Integer::valueOf", "int::valueOf", true, true);
        line = Strings.ReplaceWord(line, "Long::parseLong", "DorbevoCoreTempLong::valueOf", true, true);
        line = Strings.ReplaceWord(line, "Long::valueOf", "DorbevoCoreTempLong::valueOf", true, true);
        line = Strings.ReplaceWord(line, "Double::parseDouble", "Double::valueOf", true, true);
        line = Strings.ReplaceWord(line, "Float::parseFloat", "Float::valueOf", true, true);


        // Each ::valueOf in code is examined through the type name ending just before it. One
        // argument, or two where the second is 16, is converted; any other count adds a warning. A
        // call without parentheses, balance or arguments is skipped.
        if (line.Contains("valueOf")) {
            int valueOfIndex = -1;
            while ((valueOfIndex = Strings.IndexOfCode(line, "::valueOf", valueOfIndex + 1, false, true)) > -1) {
                if (App.CancelRequested) {
                    return;
                }
                string typeName = Identifiers.GetIdentifierEndingAt(line, valueOfIndex - 1);
                if (typeName.Length > 0) {
                    int open = line.IndexOf('(', valueOfIndex);
                    if (open > -1) {
                        int close = Brackets.FindClosing(line, open);
                        if (close > -1) {
                            string arguments = Brackets.Between(line, open, close);
                            if (arguments.Length > 0) {
                                string[] parts = Strings.SplitTopLevel(arguments, ',', false);
                                bool isHex = parts.Length == 2 && parts[1].Trim() == "16";
                                if (parts.Length == 1 | isHex) {
                                    string argument = parts[0].Trim();
                                    ExpressionType argumentType = Expressions.GetType(argument);
                                    // typeStart is where the type name begins; each rewrite below
                                    // replaces the span from there up to the opening parenthesis,
                                    // i.e. the Type::valueOf text, and keeps the argument list.
                                    int typeStart = Text.LastIndexOf(line, typeName, valueOfIndex);
                                    if (!isHex) {
                                        // String::valueOf of a numeric argument becomes
                                        // std::to_wstring unless the output string type is one of
                                        // the u8, u16 or u32 kinds. Other arguments go to the
                                        // string helper's toString only when
                                        // CppConversion.NeedsStringHelper says so, and otherwise
                                        // stay unchanged.
                                        if (typeName == "String" || typeName == "java::lang::String" || typeName == "std::wstring") {
                                            if (Expressions.IsNumeric(argumentType) && Options.Cpp.StringType != StringTypeKind.StdU8String && Options.Cpp.StringType != StringTypeKind.StdU16String && Options.Cpp.StringType != StringTypeKind.StdU32String) {
                                                line = Text.ReplaceAt(line, typeStart, open - typeStart, "std::to_wstring");
                                                continue;
                                            }
                                            if (!CppConversion.NeedsStringHelper(arguments)) {
                                                continue;
                                            }
                                            line = Text.ReplaceAt(line, typeStart, open - typeStart, HelperClasses.StringHelperClassName + "::toString");
                                            RequiredHelpers.Add(HelperClassType.StringHelper);
                                            continue;
                                        }
                                    }
                                    // For a type that is not user-defined with a string argument,
                                    // int and DorbevoCoreTempLong use std::stoi and std::stoll,
                                    // and radix 16 turns the arguments into the value plus
                                    // nullptr, 16: int::valueOf(s, 16) becomes std::stoi(s,
                                    // nullptr, 16). The argument list lies to the right, so it is
                                    // rewritten before the name and typeStart stays valid.
                                    if (!TypeRegistry.Current.IsUserType(typeName)) {
                                        bool converted = false;
                                        if (argumentType == ExpressionType.String) {
                                            if (typeName == "int") {
                                                if (isHex) {
                                                    line = Text.ReplaceAt(line, open + 1, close - open - 1, argument + ", nullptr, 16");
                                                }
                                                line = Text.ReplaceAt(line, typeStart, open - typeStart, "std::stoi");
                                                continue;
                                            }
                                            if (typeName == "DorbevoCoreTempLong") {
                                                if (isHex) {
                                                    line = Text.ReplaceAt(line, open + 1, close - open - 1, argument + ", nullptr, 16");
                                                }
                                                line = Text.ReplaceAt(line, typeStart, open - typeStart, "std::stoll");
                                                continue;
                                            }
                                            // Float and Double use std::stof and std::stod. Any
                                            // other type with a non-hex string argument goes to
                                            // the helper's fromString template, instantiated with
                                            // the C++ form of the primitive that TypeNames gives
                                            // for a wrapper name, or of the name itself.
                                            if (!isHex && typeName == "Float") {
                                                line = Text.ReplaceAt(line, typeStart, open - typeStart, "std::stof");
                                                continue;
                                            }
                                            if (!isHex && typeName == "Double") {
                                                line = Text.ReplaceAt(line, typeStart, open - typeStart, "std::stod");
                                                continue;
                                            }
                                            if (!isHex) {
                                                converted = true;
                                                string primitive;
                                                if (TypeNames.IsWrapperType(typeName)) {
                                                    primitive = TypeNames.GetPrimitiveType(typeName);
                                                } else {
                                                    primitive = typeName;
                                                }
                                                string cppType = TypeConversion.ToCpp(primitive);
                                                line = Text.ReplaceAt(line, typeStart, open - typeStart, HelperClasses.StringHelperClassName + "::fromString<" + cppType + ">");
                                                RequiredHelpers.Add(HelperClassType.StringHelper);
                                            }
                                        }
                                        // Whatever was not converted above, such as a non-string
                                        // argument or a hex call on a type other than int and
                                        // DorbevoCoreTempLong, becomes a static_cast to the type
                                        // name: int::valueOf(x) with a double x becomes
                                        // static_cast<int>(x).
                                        if (!converted) {
                                            line = Text.ReplaceAt(line, typeStart, open - typeStart, "static_cast<" + typeName + ">");
                                        }
                                    }
                                } else {
                                    Warnings.Add(WarningType.OnlySingleArgumentParseAndValueOfMethodsConverted);
                                }
                            }
                        }
                    }
                }
            }
        }
        int toStringIndex = -1;
        // Each toString() reached through . or -> is examined. For a numeric operand the whole
        // operand.toString() becomes std::to_wstring(operand), under the same string-type
        // restriction as above, so count.toString() with an int count becomes
        // std::to_wstring(count); operands accepted by NeedsStringHelper go to the helper's
        // toString; the rest are left for the checks below.
        while ((toStringIndex = Strings.IndexOfCode(line, "toString()", toStringIndex + 1, false, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int memberAccess;
            if (line[toStringIndex - 1] == '.') {
                memberAccess = toStringIndex - 1;
            } else if (Strings.ContainsEndingAt(line, toStringIndex - 1, "->", false, true, true)) {
                memberAccess = toStringIndex - 2;
            } else {
                memberAccess = -1;
            }
            if (memberAccess > -1) {
                string operand = ExpressionParser.GetOperandBefore(line, memberAccess, OperandOptions.None).Trim();
                if (operand.Length > 0) {
                    int operandStart = Text.LastIndexOf(line, operand, memberAccess);
                    // closeParen is the first ) after the member access, which closes toString(),
                    // so the replaced span runs from the operand's start through it.
                    int closeParen = line.IndexOf(')', memberAccess);
                    operand = ExpressionParser.StripParentheses(operand);
                    if (Expressions.IsNumeric(Expressions.GetType(operand)) && Options.Cpp.StringType != StringTypeKind.StdU8String && Options.Cpp.StringType != StringTypeKind.StdU16String && Options.Cpp.StringType != StringTypeKind.StdU32String) {
                        line = Text.ReplaceAt(line, operandStart, 1 + closeParen - operandStart, "std::to_wstring(" + operand + ")");
                    } else if (CppConversion.NeedsStringHelper(operand)) {
                        line = Text.ReplaceAt(line, operandStart, 1 + closeParen - operandStart, HelperClasses.StringHelperClassName + "::toString(" + operand + ")");
                        RequiredHelpers.Add(HelperClassType.StringHelper);
                    }
                }
            }
        }
        // Records whether a toString call with no C++ counterpart remains. A .toString( on an
        // operand that is not a value type sets it. Only while it is still false are -> calls
        // checked, where a value-type operand gets a dot instead of ->, and then :: calls not
        // qualified by the string helper class. At most one warning is added per line.
        bool hasUnconvertedToString = false;
        int dotToString = -1;
        while ((dotToString = Strings.IndexOfCode(line, ".toString(", dotToString + 1, false, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            string operand = ExpressionParser.GetOperandBefore(line, dotToString, OperandOptions.None);
            if (operand.Length > 0 && !ValueTypes.IsValueType(operand.Replace("::", "."))) {
                hasUnconvertedToString = true;
            }
        }
        if (!hasUnconvertedToString) {
            int arrowToString = -1;
            while ((arrowToString = Strings.IndexOfCode(line, "->toString(", arrowToString + 1, false, true)) > -1) {
                if (App.CancelRequested) {
                    return;
                }
                string operand = ExpressionParser.GetOperandBefore(line, arrowToString, OperandOptions.None);
                if (operand.Length > 0) {
                    if (ValueTypes.IsValueType(operand.Replace("::", "."))) {
                        line = Text.ReplaceAt(line, arrowToString, "->".Length, ".");
                    } else {
                        hasUnconvertedToString = true;
                    }
                }
            }
        }
        if (!hasUnconvertedToString) {
            int staticToString = -1;
            while ((staticToString = Strings.IndexOfCode(line, "::toString(", staticToString + 1, false, true)) > -1) {
                if (App.CancelRequested) {
                    return;
                }
                string qualifier = Identifiers.GetIdentifierEndingAt(line, staticToString - 1);
                if (qualifier != HelperClasses.StringHelperClassName) {
                    hasUnconvertedToString = true;
                }
            }
        }
        if (hasUnconvertedToString) {
            Warnings.Add(WarningType.NoEquivalentForToString);
        }
        // Turns the marker written by ConvertStringBuilderMethods back into toString once the
        // checks above have run.
        line = line.Replace(StringBuilderToStringMarker, "toString");
    }
    ///<summary> Converts System::lineSeparator() and, unless String has a user replacement, the substring, indexOf and lastIndexOf method names. </summary>
    public static void ConvertStringMethodNames(ref string line) {
        // System::lineSeparator() becomes a string literal holding a carriage return and a line
        // feed.
        line = Strings.ReplaceWord(line, "System::lineSeparator()", "\"\\r\\n\"", true, true);
        // The member renames apply only when no user replacement is configured for
        // java.lang.String, and they cover both . and -> receivers.
        if (Replacements.GetReplacement("java.lang.String").Length == 0) {
            line = Strings.Replace(line, ".substring(", ".substr(", true, false, true);
            line = Strings.Replace(line, "->substring(", "->substr(", true, false, true);
            line = Strings.Replace(line, ".indexOf(", ".find(", true, false, true);
            line = Strings.Replace(line, "->indexOf(", "->find(", true, false, true);
            line = Strings.Replace(line, ".lastIndexOf(", ".rfind(", true, false, true);
            line = Strings.Replace(line, "->lastIndexOf(", "->rfind(", true, false, true);
        }
    }
    ///<summary> Converts a close call statement to a delete statement. </summary>
    public static void ConvertClose(ref string line, string variable, ref int start, ref int end) {
        // Only a statement that is exactly variable.close(); after trimming is replaced, and only
        // with ConvertCloseToDelete on; start and end then point at the variable in the new delete
        // statement, so a caller scanning from them keeps its place.
        if (Options.Classes.ConvertCloseToDelete && line.Trim() == variable + ".close();") {
            line = Strings.Indentation(line) + "delete " + variable + ";";
            start = Text.IndexOf(line, variable);
            end = start + variable.Length;
        }
    }
    ///<summary> Converts String methods. </summary>
    public static void ConvertStringMethods(ref string line, string variable, ref int start, ref int end, bool isLiteral = false) {
        // PrepareStringVariable may change the line and the variable's bounds first; if nothing
        // follows the variable afterwards, there is no call to convert. The checks below run in
        // order, and most of them end the method once their method name matches, even when their
        // own conditions then stop the rewrite.
        CppConversion.PrepareStringVariable(ref line, variable, ref start, ref end);
        if (end >= line.Length) {
            return;
        }
        ExpressionParser.Normalize(ref line, variable);
        // charAt(i) becomes an index into the string.
        if (MethodReplacement.ConvertGetToIndexer(ref line, variable, start, "charAt")) {
            return;
        }
        // With arrays converted to vectors, s.toCharArray() becomes
        // std::vector<wchar_t>(s.begin(), s.end()); the call is taken to end at the first ) after
        // the variable.
        if (Options.Cpp.ConvertArraysToVectors && Strings.ContainsAt(line, end, ".toCharArray()", false, true, true)) {
            int close = line.IndexOf(')', end);
            line = Text.ReplaceAt(line, start, 1 + close - start, "std::vector<wchar_t>(" + variable + ".begin(), " + variable + ".end())");
            return;
        }
        // split with exactly one string argument goes to the string helper's split; with a limit
        // or a non-string argument it is left alone. start is found again because the helper name
        // now comes before the variable.
        if (Strings.ContainsAt(line, end, ".split(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string arguments = Brackets.Between(line, open, close);
                if (Strings.SplitTopLevel(arguments, ',', false).Length == 1 && Expressions.IsString(arguments)) {
                    line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.StringHelperClassName + "::split(" + variable + ", " + arguments + ")");
                    start = Text.IndexOf(line, variable, start);
                    end = start + variable.Length;
                    RequiredHelpers.Add(HelperClassType.StringHelper);
                }
            }
            return;
        }
        // toLowerCase, toUpperCase and the trim and strip variants each become a one-argument
        // string helper call. ConvertChainedCall then treats the helper call's result as a String,
        // so a call chained after it can be converted too; it gets the helper name's span, and
        // start and end are moved back to the variable afterwards.
        if (Strings.ContainsAt(line, end, ".toLowerCase()", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.StringHelperClassName + "::toLower(" + variable + ")");
                RequiredHelpers.Add(HelperClassType.StringHelper);
                int helperEnd = start + HelperClasses.StringHelperClassName.Length;
                ConvertChainedCall(ref line, "java.lang.String", ref start, ref helperEnd);
                start = Text.IndexOf(line, variable, start);
                end = start + variable.Length;
            }
            return;
        }
        if (Strings.ContainsAt(line, end, ".toUpperCase()", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.StringHelperClassName + "::toUpper(" + variable + ")");
                RequiredHelpers.Add(HelperClassType.StringHelper);
                int helperEnd = start + HelperClasses.StringHelperClassName.Length;
                ConvertChainedCall(ref line, "java.lang.String", ref start, ref helperEnd);
                start = Text.IndexOf(line, variable, start);
                end = start + variable.Length;
            }
            return;
        }
        // replace with two arguments becomes the helper's replace(variable, old, new), because
        // std::wstring::replace works on positions rather than on search text.
        if (Strings.ContainsAt(line, end, ".replace(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string arguments = Brackets.Between(line, open, close);
                if (arguments.Length > 0 && Strings.SplitTopLevel(arguments, ',', false).Length == 2) {
                    line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.StringHelperClassName + "::replace(" + variable + ", " + arguments + ")");
                    RequiredHelpers.Add(HelperClassType.StringHelper);
                    int helperEnd = start + HelperClasses.StringHelperClassName.Length;
                    ConvertChainedCall(ref line, "java.lang.String", ref start, ref helperEnd);
                    start = Text.IndexOf(line, variable, start);
                    end = start + variable.Length;
                }
            }
            return;
        }
        // With UseStartsEndsWith a one-argument startsWith is renamed to starts_with, and if
        // nothing was renamed the later checks still run. Without the option a one-argument
        // startsWith goes to the helper, and the method ends whether or not it was rewritten.
        // endsWith below follows the same pattern.
        if (Options.Cpp.UseStartsEndsWith) {
            if (MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "startsWith", "starts_with", 1)) {
                return;
            }
        } else if (Strings.ContainsAt(line, end, ".startsWith(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string arguments = Brackets.Between(line, open, close);
                if (arguments.Length > 0 && Strings.SplitTopLevel(arguments, ',', false).Length == 1) {
                    line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.StringHelperClassName + "::startsWith(" + variable + ", " + arguments + ")");
                    start = Text.IndexOf(line, variable, start);
                    end = start + variable.Length;
                    RequiredHelpers.Add(HelperClassType.StringHelper);
                }
            }
            return;
        }
        if (Options.Cpp.UseStartsEndsWith) {
            if (MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "endsWith", "ends_with", 1)) {
                return;
            }
        } else if (Strings.ContainsAt(line, end, ".endsWith(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string arguments = Brackets.Between(line, open, close);
                if (arguments.Length > 0 && Strings.SplitTopLevel(arguments, ',', false).Length == 1) {
                    line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.StringHelperClassName + "::endsWith(" + variable + ", " + arguments + ")");
                    start = Text.IndexOf(line, variable, start);
                    end = start + variable.Length;
                    RequiredHelpers.Add(HelperClassType.StringHelper);
                }
            }
            return;
        }
        // trim and strip both map to the helper's trim, and only when called with no arguments.
        if (Strings.ContainsAt(line, end, ".trim(", false, true, true) || Strings.ContainsAt(line, end, ".strip(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1 && Brackets.Between(line, open, close).Length == 0) {
                line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.StringHelperClassName + "::trim(" + variable + ")");
                RequiredHelpers.Add(HelperClassType.StringHelper);
                int helperEnd = start + HelperClasses.StringHelperClassName.Length;
                ConvertChainedCall(ref line, "java.lang.String", ref start, ref helperEnd);
                start = Text.IndexOf(line, variable, start);
                end = start + variable.Length;
            }
            return;
        }
        if (Strings.ContainsAt(line, end, ".stripLeading(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1 && Brackets.Between(line, open, close).Length == 0) {
                line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.StringHelperClassName + "::trimStart(" + variable + ")");
                RequiredHelpers.Add(HelperClassType.StringHelper);
                int helperEnd = start + HelperClasses.StringHelperClassName.Length;
                ConvertChainedCall(ref line, "java.lang.String", ref start, ref helperEnd);
                start = Text.IndexOf(line, variable, start);
                end = start + variable.Length;
            }
            return;
        }
        if (Strings.ContainsAt(line, end, ".stripTrailing(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1 && Brackets.Between(line, open, close).Length == 0) {
                line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.StringHelperClassName + "::trimEnd(" + variable + ")");
                RequiredHelpers.Add(HelperClassType.StringHelper);
                int helperEnd = start + HelperClasses.StringHelperClassName.Length;
                ConvertChainedCall(ref line, "java.lang.String", ref start, ref helperEnd);
                start = Text.IndexOf(line, variable, start);
                end = start + variable.Length;
            }
            return;
        }
        // isBlank() maps to the helper's isEmptyOrWhiteSpace; the call is taken to end at the
        // first ) after the variable.
        if (Strings.ContainsAt(line, end, ".isBlank()", false, true, true)) {
            int close = line.IndexOf(')', end);
            line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.StringHelperClassName + "::isEmptyOrWhiteSpace(" + variable + ")");
            start = Text.IndexOf(line, variable, start);
            end = start + variable.Length;
            RequiredHelpers.Add(HelperClassType.StringHelper);
            return;
        }
        // Runs only when isLiteral is false. Java's == and != on strings compare references, so a
        // comparison with anything other than a string literal gets a warning and is kept as
        // written.
        if (!isLiteral) {
            if (Strings.ContainsAt(line, end, "==", true, false, true)) {
                int operatorIndex = Text.IndexOf(line, "==", end);
                if (Strings.NextNonWhitespace(line, operatorIndex + "==".Length) != '"') {
                    Warnings.Add(WarningType.StringIdentityNotConverted);
                }
                return;
            } else if (Strings.ContainsAt(line, end, "!=", true, false, true)) {
                int operatorIndex = Text.IndexOf(line, "!=", end);
                if (Strings.NextNonWhitespace(line, operatorIndex + "!=".Length) != '"') {
                    Warnings.Add(WarningType.StringIdentityNotConverted);
                }
                return;
            }
        }
        // equals with one argument becomes ==, since std::wstring compares by content. For a
        // negated call the method text is rewritten before the ! is removed, so positions left of
        // end stay valid: !name.equals(other) becomes name != other. An equals with no argument or
        // several is left unchanged.
        if (Strings.ContainsAt(line, end, ".equals(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            string argument = Brackets.Between(line, open, close);
            if (argument.Length > 0 && Strings.SplitTopLevel(argument, ',', false).Length == 1) {
                if (Strings.PreviousNonWhitespace(line, start - 1) == '!') {
                    line = Text.ReplaceAt(line, end, 1 + close - end, " != " + argument);
                    int bang = line.LastIndexOf('!', start - 1);
                    line = line.Remove(bang, 1);
                    start = Strings.IndexOfWord(line, variable, bang, true);
                    end = start + variable.Length;
                    return;
                }
                line = Text.ReplaceAt(line, end, 1 + close - end, " == " + argument);
            }
            return;
        }
        // Case-insensitive equality and comparison get a warning and no rewrite.
        if (Strings.ContainsAt(line, end, ".equalsIgnoreCase(", false, true, true)) {
            Warnings.Add(WarningType.StringCaseInsensitiveMethodsNotConverted);
            return;
        }
        if (Strings.ContainsAt(line, end, ".compareToIgnoreCase(", false, true, true)) {
            Warnings.Add(WarningType.StringCaseInsensitiveMethodsNotConverted);
            return;
        }
        if (Strings.ContainsAt(line, end, ".insert(", false, true, true)) {
            // insert is handled only when the variable starts the statement or follows variable =.
            // If the call also ends the statement, a leading s = is dropped, so s = s.insert(0,
            // x); becomes s.insert(0, x); with its indentation, and ConvertChainedCall handles
            // what follows. Otherwise a local variable that is not being assigned gets a warning.
            if (start == 0 || line.Substring(0, start).Trim().Length == 0 || line.Substring(0, start).Trim() == variable + " =") {
                int open = line.IndexOf('(', end);
                int close = Brackets.FindClosing(line, open);
                if (ExpressionParser.IsStatementEnd(line, close + 1)) {
                    if (line.Substring(0, start).Trim() == variable + " =") {
                        line = Strings.Indentation(line) + line.Substring(start);
                        start = Text.IndexOf(line, variable);
                        end = start + variable.Length;
                    }
                    ConvertChainedCall(ref line, "java.lang.String", ref start, ref end);
                    return;
                }
                if (Identifiers.IsLocal(variable) && !Text.StartsWith(line.TrimStart(System.Array.Empty<char>()), variable + " =")) {
                    Warnings.Add(WarningType.NoEquivalentForStringInsertUnlessAssigningToString);
                    return;
                }
            } else if (Identifiers.IsLocal(variable) && !Text.StartsWith(line.TrimStart(System.Array.Empty<char>()), variable + " =")) {
                Warnings.Add(WarningType.NoEquivalentForStringInsertUnlessAssigningToString);
            }
            return;
        }
        // Unlike the branches above, this one does not return, so the checks below still run after
        // ConvertChainedCall.
        if (Strings.ContainsAt(line, end, ".substring(", false, true, true)) {
            ConvertChainedCall(ref line, "java.lang.String", ref start, ref end);
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "compareTo", "compare")) {
            return;
        }
        // indexOf and lastIndexOf become find and rfind, and AdjustFindResult then adjusts the
        // expression around the call.
        if (MethodReplacement.ReplaceMethod(ref line, end, "indexOf", "find") || MethodReplacement.ReplaceMethod(ref line, end, "lastIndexOf", "rfind")) {
            CppConversion.AdjustFindResult(ref line, ref start, ref end);
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "iterator()", "begin()")) {
            return;
        }
        // matches(p) becomes std::regex_match over the string with a std::regex built from p; like
        // Java's matches, regex_match requires the whole string to match.
        if (Strings.ContainsAt(line, end, ".matches(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string pattern = Brackets.Between(line, open, close);
                line = Text.ReplaceAt(line, start, 1 + close - start, "std::regex_match(" + variable + ", std::regex(" + pattern + "))");
                start = Strings.IndexOfWord(line, variable, start, true);
                end = start + variable.Length;
                return;
            }
        }
        // With UseStringContains a one-argument contains keeps its name and the method ends either
        // way. Otherwise contains(x) becomes find(x) != std::wstring::npos, and a preceding ! is
        // absorbed into == npos: !s.contains(x) becomes s.find(x) == std::wstring::npos.
        if (Options.Cpp.UseStringContains) {
            MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "contains", "contains", 1);
            return;
        } else if (Strings.ContainsAt(line, end, ".contains(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string argument = Brackets.Between(line, open, close);
                if (start > 0 && Strings.PreviousNonWhitespace(line, start - 1) == '!') {
                    int bang = line.LastIndexOf('!', start);
                    line = Text.ReplaceAt(line, bang, 1 + close - bang, variable + ".find(" + argument + ") == std::wstring::npos");
                    return;
                }
                line = Text.ReplaceAt(line, start, 1 + close - start, variable + ".find(" + argument + ") != std::wstring::npos");
                return;
            }
        }
    }
    ///<summary> Converts File methods. </summary>
    public static void ConvertFileMethods(ref string line) {
        // Each File method is replaced for receivers typed with the qualified and with the simple
        // class name; each becomes a static call on the file-system helper class, such as exists()
        // mapping to pathExists.
        MethodReplacement.ReplaceWithStaticCall(ref line, "mkdirs()", HelperClasses.FileSystemHelperClassName + ".createDirectory", "java.io.File", 1);
        MethodReplacement.ReplaceWithStaticCall(ref line, "mkdirs()", HelperClasses.FileSystemHelperClassName + ".createDirectory", "File", 1);

        MethodReplacement.ReplaceWithStaticCall(ref line, "mkdir()", HelperClasses.FileSystemHelperClassName + ".createDirectory", "java.io.File", 1);
        MethodReplacement.ReplaceWithStaticCall(ref line, "mkdir()", HelperClasses.FileSystemHelperClassName + ".createDirectory", "File", 1);

        MethodReplacement.ReplaceWithStaticCall(ref line, "exists()", HelperClasses.FileSystemHelperClassName + ".pathExists", "java.io.File", 1);
        MethodReplacement.ReplaceWithStaticCall(ref line, "exists()", HelperClasses.FileSystemHelperClassName + ".pathExists", "File", 1);

        MethodReplacement.ReplaceWithStaticCall(ref line, "isFile()", HelperClasses.FileSystemHelperClassName + ".fileExists", "java.io.File", 1);
        MethodReplacement.ReplaceWithStaticCall(ref line, "isFile()", HelperClasses.FileSystemHelperClassName + ".fileExists", "File", 1);

        MethodReplacement.ReplaceWithStaticCall(ref line, "isDirectory()", HelperClasses.FileSystemHelperClassName + ".directoryExists", "java.io.File", 1);
        MethodReplacement.ReplaceWithStaticCall(ref line, "isDirectory()", HelperClasses.FileSystemHelperClassName + ".directoryExists", "File", 1);

        MethodReplacement.ReplaceWithStaticCall(ref line, "getAbsolutePath()", HelperClasses.FileSystemHelperClassName + ".getFullPath", "java.io.File", 1);
        MethodReplacement.ReplaceWithStaticCall(ref line, "getAbsolutePath()", HelperClasses.FileSystemHelperClassName + ".getFullPath", "File", 1);

        MethodReplacement.ReplaceWithStaticCall(ref line, "getName()", HelperClasses.FileSystemHelperClassName + ".getFileName", "java.io.File", 1);
        MethodReplacement.ReplaceWithStaticCall(ref line, "getName()", HelperClasses.FileSystemHelperClassName + ".getFileName", "File", 1);

        MethodReplacement.ReplaceWithStaticCall(ref line, "getParent()", HelperClasses.FileSystemHelperClassName + ".getDirectoryName", "java.io.File", 1);
        MethodReplacement.ReplaceWithStaticCall(ref line, "getParent()", HelperClasses.FileSystemHelperClassName + ".getDirectoryName", "File", 1);

        // separatorChar becomes a call to the helper's preferredSeparator().
        line = Strings.ReplaceWord(line, "java.io.File.separatorChar", HelperClasses.FileSystemHelperClassName + ".preferredSeparator()", true, true);
        line = Strings.ReplaceWord(line, "File.separatorChar", HelperClasses.FileSystemHelperClassName + ".preferredSeparator()", true, true);

        // The helper is recorded as required whenever a helper call appears in the line, whether
        // it was added here or was already present.
        if (Strings.IndexOfWord(line, HelperClasses.FileSystemHelperClassName + ".", 0, true) > -1) {
            RequiredHelpers.Add(HelperClassType.FileSystem);
        }
    }
    ///<summary> Converts methods for a Map. </summary>
    public static void ConvertMapMethods(ref string line, string variable, ref int start, ref int end) {
        // Tried in order, and the first conversion that reports a change ends the method. put and
        // putIfAbsent are converted only with exactly two arguments, to emplace and try_emplace.
        if (CppConversion.ConvertEmptyCheck(ref line, ref start, ref end, "empty")) {
            return;
        }
        if (MethodReplacement.ConvertGetToIndexer(ref line, variable, start, "get")) {
            return;
        }
        if (MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "put", "emplace", 2)) {
            return;
        }
        if (MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "putIfAbsent", "try_emplace", 2)) {
            return;
        }
        // With UseMapContains, containsKey becomes contains. Otherwise m.containsKey(k) becomes
        // m.find(k) != m.end(), and !m.containsKey(k) becomes m.find(k) == m.end(), with start
        // moved to where the bang was.
        if (Options.Cpp.UseMapContains) {
            if (MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "containsKey", "contains", 1)) {
                return;
            }
        } else if (end < line.Length && Strings.ContainsAt(line, end, ".containsKey(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string key = Brackets.Between(line, open, close);
                if (start - 1 > 0 && Strings.PreviousNonWhitespace(line, start - 1) == '!') {
                    int bang = line.LastIndexOf('!', start - 1);
                    line = Text.ReplaceAt(line, bang, 1 + close - bang, variable + ".find(" + key + ") == " + variable + ".end()");
                    start = bang;
                    end = start + variable.Length;
                    return;
                }
                line = Text.ReplaceAt(line, end, 1 + close - end, ".find(" + key + ") != " + variable + ".end()");
                return;
            }
        }
        // entrySet().iterator() is matched as one piece of text, so a map iterator starts at
        // begin().
        if (MethodReplacement.ReplaceMethod(ref line, end, "entrySet().iterator()", "begin()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "remove", "erase")) {
            return;
        }
        // size() == 0 and isEmpty() both become empty().
        if (MethodReplacement.ReplaceMethod(ref line, end, "size() == 0", "empty()")) {
            return;
        }
        MethodReplacement.ReplaceMethod(ref line, end, "isEmpty()", "empty()");
    }
    ///<summary> Converts methods for an Exception. </summary>
    public static void ConvertExceptionMethods(ref string line, ref int start, ref int end) {
        if (end >= line.Length) {
            return;
        }
        // getMessage() and toString() both become what(), the message accessor of the std
        // exception classes these exceptions map to.
        if (MethodReplacement.ReplaceMethod(ref line, end, "getMessage()", "what()")) {
            return;
        }
        MethodReplacement.ReplaceMethod(ref line, end, "toString()", "what()");
    }
    ///<summary> Converts the length member and System.arraycopy calls for an array converted to a vector. </summary>
    public static void ConvertArrayMembers(ref string line, string variable, int start, int end) {
        // length == 0 is tried before length, because replacing length alone first would leave
        // size() == 0 behind. start and end are copies here, so changes the calls make to them do
        // not reach the caller.
        if (CppConversion.ConvertEmptyCheck(ref line, ref start, ref end, "empty")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "length == 0", "empty()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "length", "size()")) {
            return;
        }
        // When the variable is the first argument of System.arraycopy(src, srcPos, dest, destPos,
        // length), the call becomes std::copy_n(src.begin() + srcPos, length, dest.begin() +
        // destPos), leaving out + 0: System.arraycopy(a, 0, b, 2, n) becomes
        // std::copy_n(a.begin(), n, b.begin() + 2).
        if (start > 0 && Strings.ContainsEndingAt(line, start - 1, "System.arraycopy(", false, true, true)) {
            int open = line.LastIndexOf('(', start);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                int callStart = Strings.IndexOfWord(line, "System.arraycopy(", 0, true);
                if (callStart > -1) {
                    string[] parts = Strings.SplitTopLevel(Brackets.Between(line, open, close), ',', false);
                    if (parts.Length == 5 && parts[0].Trim() == variable) {
                        line = Text.ReplaceAt(line, callStart, 1 + close - callStart, "std::copy_n(" + parts[0].Trim() + ".begin()" + (parts[1].Trim() == "0" ? "" : " + " + parts[1].Trim()) + ", " + parts[4].Trim() + ", " + parts[2].Trim() + ".begin()" + (parts[3].Trim() == "0" ? "" : " + " + parts[3].Trim()) + ")");
                    }
                }
            }
        }
    }
    ///<summary> Converts methods for a List or Set. </summary>
    private static bool ConvertCollectionMethods(ref string line, string variable, ref int start, ref int end) {
        // Returns true when it handled the call, which lets ConvertListMethods stop; the callers
        // for sets, deques and stacks ignore the result.
        if (MethodReplacement.ReplaceMethod(ref line, end, "iterator()", "begin()")) {
            return true;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "size() == 0", "empty()")) {
            return true;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "isEmpty()", "empty()")) {
            return true;
        }
        // Collections.reverse(v), with v as its only argument, becomes std::reverse(v.begin(),
        // v.end()); the span starts at java when the call is fully qualified, so the package text
        // is removed as well.
        if (start > 0 && Strings.ContainsEndingAt(line, start - 1, "Collections.reverse(", false, true, true)) {
            int open = line.LastIndexOf('(', start);
            int close = Brackets.FindClosing(line, open);
            if (close > -1 && Brackets.Between(line, open, close) == variable) {
                int callStart;
                if (Strings.ContainsEndingAt(line, start - 1, "java.util.Collections.reverse(", false, true, true)) {
                    callStart = Text.LastIndexOf(line, "java", start);
                } else {
                    callStart = Text.LastIndexOf(line, "Collections", start);
                }
                line = Text.ReplaceAt(line, callStart, 1 + close - callStart, "std::reverse(" + variable + ".begin(), " + variable + ".end())");
                return true;
            }
        }
        // Collections.sort(v) becomes std::sort over v's range; with a second argument that
        // argument is passed on as the comparer and a warning is added. start and end move to the
        // end of the line so the caller does not scan the rewritten call. A sort whose arguments
        // match neither shape still returns true.
        if (start > 0 && Strings.ContainsEndingAt(line, start - 1, "Collections.sort(", false, true, true)) {
            int open = line.LastIndexOf('(', start);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string arguments = Brackets.Between(line, open, close);
                int callStart;
                if (Strings.ContainsEndingAt(line, start - 1, "java.util.Collections.sort(", false, true, true)) {
                    callStart = Text.LastIndexOf(line, "java", start);
                } else {
                    callStart = Text.LastIndexOf(line, "Collections", start);
                }
                if (arguments == variable) {
                    line = Text.ReplaceAt(line, callStart, 1 + close - callStart, "std::sort(" + variable + ".begin(), " + variable + ".end())");
                    start = line.Length - 1;
                    end = line.Length;
                } else {
                    string[] parts = Strings.SplitTopLevel(arguments, ',', false);
                    if (parts.Length == 2) {
                        Warnings.Add(WarningType.NoEquivalentToCompareParameterOfSort);
                        string comparer = parts[1].Trim();
                        line = Text.ReplaceAt(line, callStart, 1 + close - callStart, "std::sort(" + variable + ".begin(), " + variable + ".end(), " + comparer + ")");
                        start = line.Length - 1;
                        end = line.Length;
                    }
                }
                return true;
            }
        }
        // contains(x) becomes std::find over the whole range compared with end(). The branch
        // returns true even when the argument shape leaves the text unchanged.
        if (end < line.Length && Strings.ContainsAt(line, end, ".contains(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string argument = Brackets.Between(line, open, close);
                if (argument.Length > 0 && Strings.SplitTopLevel(argument, ',', false).Length == 1) {
                    line = Text.ReplaceAt(line, start, 1 + close - start, "std::find(" + variable + ".begin(), " + variable + ".end(), " + argument + ") != " + variable + ".end()");
                    start = line.Length - 1;
                    end = line.Length;
                }
            }
            return true;
        }
        return false;
    }
    ///<summary> Converts the getClass call and, when std::any is used, casts of the variable. </summary>
    public static void ConvertObjectMethods(ref string line, string variable, ref int start, ref int end) {
        // getClass() becomes type(), which matches std::any's type() member when UseStdAny is set.
        if (MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "getClass", "type", 0)) {
            return;
        }
        if (Options.Cpp.UseStdAny) {
            if (CppConversion.ConvertEquals(ref line, ref start, ref end)) {
                return;
            }
            // With UseStdAny, static_cast<T>(v) around exactly this variable becomes
            // std::any_cast<T>(v), since a std::any cannot be static_cast to its contents. The
            // variable must be the only thing inside the parentheses, and the parentheses must
            // follow the > that closes static_cast's angle brackets.
            if (start > 0 && Strings.PreviousNonWhitespace(line, start - 1) == '(' && end < line.Length && Strings.NextNonWhitespace(line, end) == ')') {
                int open = line.LastIndexOf('(', start - 1);
                if (open > 0 && Strings.PreviousNonWhitespace(line, open - 1) == '>') {
                    int closeAngle = line.LastIndexOf('>', open - 1);
                    int openAngle = Brackets.FindOpeningAngle(line, closeAngle);
                    if (openAngle > 0 && Strings.ContainsEndingAt(line, openAngle - 1, "static_cast", true, true, true)) {
                        string targetType = Brackets.Between(line, openAngle, closeAngle);
                        if (targetType.Length > 0) {
                            int castStart = Text.LastIndexOf(line, "static_cast", openAngle - 1);
                            int close = line.IndexOf(')', end);
                            line = Text.ReplaceAt(line, castStart, 1 + close - castStart, "std::any_cast<" + targetType + ">(" + variable + ")");
                        }
                    }
                }
            }
        }
    }
    ///<summary> Converts methods. </summary>
    public static void ConvertClassMethods(ref string line, ref int start, ref int end) {
        // Class maps to std::type_info, so hashCode() and getSimpleName() become its hash_code()
        // and name() members.
        if (MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "hashCode", "hash_code", 0)) {
            return;
        }
        MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "getSimpleName", "name", 0);
    }
    ///<summary> Converts methods for a List or Deque. </summary>
    public static void ConvertInsertingCollectionMethods(ref string line, string variable, ref int start, ref int end) {
        // add becomes insert; any other call is passed to ConvertCollectionMethods.
        if (MethodReplacement.ReplaceMethod(ref line, end, "add", "insert")) {
            return;
        }
        ConvertCollectionMethods(ref line, variable, ref start, ref end);
    }
    ///<summary> Converts methods for a Set. </summary>
    public static void ConvertSetMethods(ref string line, string variable, ref int start, ref int end) {
        if (MethodReplacement.ReplaceMethod(ref line, end, "add", "insert")) {
            return;
        }
        ConvertCollectionMethods(ref line, variable, ref start, ref end);
    }
    ///<summary> Converts methods for a List. </summary>
    public static void ConvertListMethods(ref string line, string variable, string typeArguments, ref int start, ref int end) {
        // When arrays become vectors, the array-member conversions run first, and the method
        // carries on afterwards because start and end are passed to them by value.
        if (Options.Cpp.ConvertArraysToVectors) {
            ConvertArrayMembers(ref line, variable, start, end);
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "add", "push_back")) {
            return;
        }
        // a.addAll(b) becomes a.insert(a.end(), b.begin(), b.end()). It is tried only when neither
        // expression contains ), and each is wrapped in parentheses when ExpressionParser says it
        // needs them.
        if (end < line.Length && Strings.ContainsAt(line, end, ".addAll(", false, true, true)) {
            if (variable.IndexOf(')') == -1) {
                int open = line.IndexOf('(', end);
                int close = Brackets.FindClosing(line, open);
                if (close > -1) {
                    string argument = Brackets.Between(line, open, close);
                    if (argument.Length > 0 && Strings.SplitTopLevel(argument, ',', false).Length == 1 && argument.IndexOf(')') == -1) {
                        bool wrapVariable = ExpressionParser.NeedsParentheses(variable);
                        bool wrapArgument = ExpressionParser.NeedsParentheses(argument);
                        line = Text.ReplaceAt(line, end, 1 + close - end, ".insert(" + (wrapVariable ? "(" : "") + variable + (wrapVariable ? ")" : "") + ".end(), " + (wrapArgument ? "(" : "") + argument + (wrapArgument ? ")" : "") + ".begin(), " + (wrapArgument ? "(" : "") + argument + (wrapArgument ? ")" : "") + ".end())");
                    }
                }
            }
            return;
        }
        // indexOf and lastIndexOf with one argument go to the vector helper class, taking the
        // vector and the value.
        if (end < line.Length && Strings.ContainsAt(line, end, ".indexOf(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string argument = Brackets.Between(line, open, close);
                if (argument.Length > 0 && Strings.SplitTopLevel(argument, ',', false).Length == 1) {
                    RequiredHelpers.Add(HelperClassType.VectorHelper);
                    line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.VectorHelperClassName + "::indexOf(" + variable + ", " + argument + ")");
                }
            }
            return;
        }
        if (end < line.Length && Strings.ContainsAt(line, end, ".lastIndexOf(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string argument = Brackets.Between(line, open, close);
                if (argument.Length > 0 && Strings.SplitTopLevel(argument, ',', false).Length == 1) {
                    RequiredHelpers.Add(HelperClassType.VectorHelper);
                    line = Text.ReplaceAt(line, start, 1 + close - start, HelperClasses.VectorHelperClassName + "::lastIndexOf(" + variable + ", " + argument + ")");
                }
            }
            return;
        }
        // A last-index argument written without spaces is respaced in the line; the remove check
        // below compares with whitespace removed, so it matches either spelling.
        line = Strings.Replace(line, variable + ".size()-1", variable + ".size() - 1", true, false, true);
        // Java's remove(int) and remove(Object) share a name, so the argument decides: the last
        // index gives pop_back(), 0 gives erase(v.begin()), a boxed value or new object gets a
        // warning, and an integer argument gives erase(v.begin() + i). For a list with an integer
        // element type, the argument's own type must resolve to short, int or DorbevoCoreTempLong;
        // anything else or unresolved is warned about.
        if (end < line.Length && Strings.ContainsAt(line, end, ".remove(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string argument = Brackets.Between(line, open, close);
                if (argument.Length > 0 && Strings.SplitTopLevel(argument, ',', false).Length == 1) {
                    // v.remove(v.size() - 1) becomes v.pop_back(), and so does the same pattern on
                    // a list read through get, whose argument ends in ).size()-1 once spaces are
                    // removed.
                    if (Text.RemoveWhitespace(argument) == variable + ".size()-1" || Text.StartsWith(argument, Identifiers.GetQualifier(variable, 0) + ".get(") && Text.EndsWith(Text.RemoveWhitespace(argument), ").size()-1")) {
                        line = Text.ReplaceAt(line, end, 1 + close - end, ".pop_back()");
                        return;
                    }
                    if (argument == "0") {
                        line = Text.ReplaceAt(line, end, 1 + close - end, ".erase(" + variable + ".begin())");
                        return;
                    }
                    if (Text.StartsWith(argument, "Integer.valueOf") || Text.StartsWith(argument, "Short.valueOf") || Text.StartsWith(argument, "Long.valueOf") || Text.StartsWith(argument, "new ")) {
                        Warnings.Add(WarningType.JavaCollectionRemoveObjectMethodNotConverted);
                        return;
                    }
                    if (typeArguments.Length > 0) {
                        string elementType = GenericArguments.GetFirst(typeArguments);
                        if (elementType == "short" || elementType == "int" || elementType == "DorbevoCoreTempLong") {
                            string baseType;
                            string typeArgs;
                            string suffix;
                            if (Expressions.TryGetType(argument, out baseType, out typeArgs, out suffix, false, false)) {
                                if (typeArgs.Length > 0 || suffix.Length > 0) {
                                    Warnings.Add(WarningType.JavaCollectionRemoveObjectMethodNotConverted);
                                    return;
                                } else if (baseType == "short" || baseType == "int" || baseType == "DorbevoCoreTempLong") {
                                    line = Text.ReplaceAt(line, end, 1 + close - end, ".erase(" + variable + ".begin() + " + argument + ")");
                                    return;
                                } else {
                                    Warnings.Add(WarningType.JavaCollectionRemoveObjectMethodNotConverted);
                                    return;
                                }
                            } else {
                                Warnings.Add(WarningType.JavaCollectionRemoveObjectMethodNotConverted);
                                return;
                            }
                        } else if (Expressions.IsInteger(argument)) {
                            line = Text.ReplaceAt(line, end, 1 + close - end, ".erase(" + variable + ".begin() + " + argument + ")");
                            return;
                        } else {
                            Warnings.Add(WarningType.JavaCollectionRemoveObjectMethodNotConverted);
                            return;
                        }
                    } else if (Expressions.IsInteger(argument)) {
                        line = Text.ReplaceAt(line, end, 1 + close - end, ".erase(" + variable + ".begin() + " + argument + ")");
                        return;
                    } else {
                        Warnings.Add(WarningType.JavaCollectionRemoveObjectMethodNotConverted);
                        return;
                    }
                }
            }
            return;
        }
        // Next come empty tests, set and get as indexers, ensureCapacity as reserve,
        // listIterator() as begin(), and then the shared collection conversions; the first that
        // applies ends the method.
        if (CppConversion.ConvertEmptyCheck(ref line, ref start, ref end, "empty")) {
            return;
        }
        if (MethodReplacement.ConvertSetToIndexer(ref line, variable, "set")) {
            return;
        }
        if (MethodReplacement.ConvertGetToIndexer(ref line, variable, start, "get")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "ensureCapacity", "reserve")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "listIterator()", "begin()")) {
            return;
        }
        if (ConvertCollectionMethods(ref line, variable, ref start, ref end)) {
            return;
        }
        if (end < line.Length) {
            // Vector's firstElement() and lastElement() become [0] and [v.size() - 1].
            if (Strings.ContainsAt(line, end, ".firstElement()", false, true, true)) {
                line = Text.ReplaceAt(line, end, ".firstElement()".Length, "[0]");
                return;
            } else if (Strings.ContainsAt(line, end, ".lastElement()", false, true, true)) {
                line = Text.ReplaceAt(line, end, ".lastElement()".Length, "[" + variable + ".size() - 1]");
                return;
            }
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "addElement", "push_back")) {
            return;
        }
        // Java's setElementAt takes the element first and the index second, the reverse of set, so
        // the two arguments are swapped and ConvertSetToIndexer can treat the call like set. There
        // is no return here, so the swapped call goes straight on to that conversion.
        if (end < line.Length && Strings.ContainsAt(line, end, ".setElementAt(", false, true, true)) {
            int open = line.IndexOf('(', end);
            string arguments = Brackets.GetArguments(line, open);
            if (arguments.Length > 0) {
                string[] parts = Strings.SplitTopLevel(arguments, ',', false);
                if (parts.Length == 2) {
                    string element = parts[0].Trim();
                    string swapped = parts[1].Trim() + ", " + element;
                    int close = Brackets.FindClosing(line, open);
                    line = Text.ReplaceAt(line, open + 1, close - open - 1, swapped);
                }
            }
        }
        if (MethodReplacement.ConvertSetToIndexer(ref line, variable, "setElementAt")) {
            return;
        }
        if (MethodReplacement.ConvertGetToIndexer(ref line, variable, start, "elementAt")) {
            return;
        }
        // removeAllElements becomes clear.
        if (MethodReplacement.ReplaceMethod(ref line, end, "removeAllElements", "clear")) {
            return;
        }
        // removeElementAt(i) takes only an index, so it uses the index rules of remove without the
        // element-value checks.
        if (end < line.Length && Strings.ContainsAt(line, end, ".removeElementAt(", false, true, true)) {
            int open = line.IndexOf('(', end);
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                string argument = Brackets.Between(line, open, close);
                if (argument.Length > 0 && Strings.SplitTopLevel(argument, ',', false).Length == 1) {
                    // Although vector.erase is linear complexity O(n), it usually is substantially faster to pop_back than to erase an element that is not at the end of the container.
                    if (Text.RemoveWhitespace(argument) == variable + ".size()-1") {
                        line = Text.ReplaceAt(line, end, 1 + close - end, ".pop_back()");
                        return;
                    }
                    if (argument == "0") {
                        line = Text.ReplaceAt(line, end, 1 + close - end, ".erase(" + variable + ".begin())");
                        return;
                    }
                    // .erase is linear complexity O(n).
                    line = Text.ReplaceAt(line, end, 1 + close - end, ".erase(" + variable + ".begin() + " + argument + ")");
                }
            }
            return;
        }
    }
    ///<summary> Converts methods for a Deque or Queue. </summary>
    public static void ConvertQueueMethods(ref string line, string variable, ref int start, ref int end) {
        // Deque and Queue methods are renamed to std::list members in order, and the first rename
        // that applies ends the method. push and pop work at the front, as Java's stack-style
        // Deque methods do, while offer and the add forms work at the back.
        if (CppConversion.ConvertEmptyCheck(ref line, ref start, ref end, "empty")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "poll()", "pop_front()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "remove()", "pop_front()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "offer", "push_back")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "peek()", "front()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "element()", "front()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "pop()", "pop_front()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "push", "push_front")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "offerLast", "push_back")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "pollFirst()", "pop_front()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "peekFirst()", "front()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "addLast", "push_back")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "addFirst", "push_front")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "removeLast()", "pop_back()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "removeFirst()", "pop_front()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "getLast()", "back()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "getFirst()", "front()")) {
            return;
        }
        if (MethodReplacement.ReplaceMethod(ref line, end, "listIterator()", "begin()")) {
            return;
        }
        // add with one argument becomes push_back, replacing only the name and keeping the
        // argument list; a call with more arguments is left unchanged, and the method ends either
        // way.
        if (Strings.ContainsAt(line, end, ".add(", false, true, true)) {
            int open = line.IndexOf('(', end);
            string arguments = Brackets.GetArguments(line, open);
            if (arguments.Length > 0 && Strings.SplitTopLevel(arguments, ',', false).Length == 1) {
                line = Text.ReplaceAt(line, end, ".add".Length, ".push_back");
            }
            return;
        }
        ConvertCollectionMethods(ref line, variable, ref start, ref end);
    }
    ///<summary> Converts methods for a Stack. </summary>
    public static void ConvertStackMethods(ref string line, string variable, ref int start, ref int end) {
        // peek() becomes top(), std::stack's accessor for the most recently pushed element.
        if (MethodReplacement.ReplaceMethod(ref line, end, "peek()", "top()")) {
            return;
        }
        ConvertCollectionMethods(ref line, variable, ref start, ref end);
    }
    ///<summary> Converts methods for a StringBuilder. </summary>
    public static void ConvertStringBuilderMethods(ref string line, ref int start, ref int end) {
        // delete(start, end) becomes remove with the same two arguments, and ConvertChainedCall
        // handles any call on the result as a StringBuilder. toString() becomes the marker word
        // and its result is treated as a String; ConvertParseAndValueOf later turns the marker
        // back into toString.
        if (MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "delete", "remove", 2)) {
            ConvertChainedCall(ref line, "StringBuilder", ref start, ref end);
            return;
        }
        if (MethodReplacement.ReplaceMethodWithArgumentCount(ref line, end, "toString", StringBuilderToStringMarker, 0)) {
            ConvertChainedCall(ref line, "java.lang.String", ref start, ref end);
            return;
        }
    }
    ///<summary> Sets the C++ iterator type for an iterator declaration that is initialized from a collection. </summary>
    ///<param name="iteratorType"> Specifies the Java iterator type. </param>
    ///<param name="declarationPrefix"> Specifies what to declare the iterator as in the resulting C++ code. </param>
    ///<param name="initializer"> Text of the iterator initialization. </param>
    public static void AdjustIteratorDeclaration(ref string iteratorType, ref string declarationPrefix, string initializer) {
        // An iterator declared from a collection's iterator() or listIterator() gets that
        // collection's const_iterator type and an empty prefix; for entrySet().iterator() the
        // identifier before .entrySet() is the collection. If the registry reports container
        // std::vector and type arguments <int>, the type becomes std::vector<int>::const_iterator.
        // An empty initializer, a non-iterator type or an unknown collection leaves both values
        // unchanged.
        if (initializer.Length == 0) {
            return;
        }
        if (TypeNames.IsIteratorType(iteratorType)) {
            int iteratorCall = Text.IndexOf(initializer, ".iterator()");
            if (iteratorCall == -1) {
                iteratorCall = Text.IndexOf(initializer, ".listIterator()");
            }
            if (iteratorCall > -1) {
                string collection;
                string source = initializer.Substring(0, iteratorCall);
                if (Text.EndsWith(source, ".entrySet()")) {
                    int entrySetIndex = Text.LastIndexOf(source, ".entrySet()");
                    collection = Identifiers.GetIdentifierEndingAt(source.Substring(0, entrySetIndex), -1);
                } else {
                    collection = Identifiers.GetIdentifierEndingAt(source, -1);
                }
                if (collection.Length > 0) {
                    string containerType;
                    string typeArgs;
                    string suffix;
                    TypeRegistry.Current.GetContainerTypeParts(collection, out containerType, out typeArgs, out suffix);
                    if (containerType.Length > 0) {
                        iteratorType = containerType + typeArgs + "::const_iterator";
                        declarationPrefix = "";
                        return;
                    }
                }
            }
        }
        return;
    }
    ///<summary> Returns true if the variable is assigned an iterator of a collection, and sets the collection. </summary>
    public static bool IsIteratorAssignment(string line, string variable, ref string collection, int end) {
        // line is not passed by reference, so the normalizing affects only this copy. Returns true
        // only for a plain assignment, not ==, whose right side ends in iterator(), listIterator()
        // or begin(); collection gets the text before the last dot, minus a trailing .entrySet().
        // For it = map.entrySet().iterator(), collection becomes map.
        ExpressionParser.Normalize(ref line, variable);
        if (end < line.Length && Strings.NextNonWhitespace(line, end) == '=') {
            int equalsIndex = line.IndexOf('=', end);
            if (line[equalsIndex + 1] != '=') {
                string initializer = ExpressionParser.GetOperandAfter(line, equalsIndex, OperandOptions.None).Trim();
                if (initializer.Length > 0) {
                    if (Text.EndsWith(initializer, ".iterator()") || Text.EndsWith(initializer, ".listIterator()") || Text.EndsWith(initializer, ".begin()")) {
                        int lastDot = initializer.LastIndexOf('.');
                        collection = initializer.Substring(0, lastDot);
                        if (Text.EndsWith(collection, ".entrySet()")) {
                            collection = collection.Substring(0, collection.Length - ".entrySet()".Length);
                        }
                        return true;
                    }
                }
            }
        }
        return false;
    }
    ///<summary> Write a warning when next() or hasNext() is called on an iterator; In C++ you must increment the iterator before advancing to the next element. </summary>
    public static void WarnIteratorUsage(ref string line, VariableCategory category, ref int start, ref int end) {
        // A Java iterator advances inside next() and is tested with hasNext(), which C++ iterators
        // do not offer, so any such call gets an iterator warning. For map-entry iterators,
        // getKey() and getValue() are also warned about when the line does not start a for or
        // while loop.
        if (end < line.Length && Strings.ContainsAt(line, end, ".next()", false, true, true)) {
            Warnings.Add(WarningType.IteratorContext);
            return;
        }
        if (end < line.Length && Strings.ContainsAt(line, end, ".hasNext()", false, true, true)) {
            Warnings.Add(WarningType.IteratorContext);
            return;
        }
        if (!Strings.ContainsAt(line, 0, LoopKeywords.For, true, false, true) && !Strings.ContainsAt(line, 0, LoopKeywords.While, true, false, true)) {
            if (category == VariableCategory.DictionaryType && Strings.ContainsAt(line, end, ".getKey()", false, false, true)) {
                Warnings.Add(WarningType.IteratorContext);
                return;
            } else if (category == VariableCategory.DictionaryType && Strings.ContainsAt(line, end, ".getValue()", false, false, true)) {
                Warnings.Add(WarningType.IteratorContext);
            }
        }
    }
    ///<summary> Converts a method call chained onto the result of a converted call, treating the result as the given type. </summary>
    private static void ConvertChainedCall(ref string line, string resultType, ref int start, ref int end) {
        // Finds the call that starts at end; if another member access follows its closing
        // parenthesis, it is converted as a member of resultType through a MemberCallConversion
        // built from the Java type name and its C++ form. A call followed by nothing, ; or ) is
        // left alone. end moves by the same amount as start, keeping the span's width.
        int open = line.IndexOf('(', end);
        if (open > -1) {
            int close = Brackets.FindClosing(line, open);
            if (close > -1) {
                int afterCall = close + 1;
                if (afterCall == line.Length || line[afterCall] == ';' || line[afterCall] == ')') {
                    return;
                }
                int originalStart = start;
                MemberCallConversion.ConvertFollowing(new MemberCallConversion(resultType, TypeConversion.ToCpp(resultType), "", "", false, false, false, false, new ConversionContext(), false), ref line, ref start, ref afterCall);
                end = end + (start - originalStart);
            }
        }
    }
    ///<summary> Converts the java.util.function interfaces to std::function. </summary>
    public static void ConvertFunctionalInterfaces(ref string line, Headers headers) {
        // When java.util.function is imported, or a project conversion is set to assume it, bare
        // interface names are first qualified so the same loops convert both spellings; otherwise
        // only fully qualified names are converted.
        bool functionImported = Imports.Contains("java.util.function") || App.IsProjectConversion && Options.Project.AssumeJavaUtilFunction;
        if (functionImported) {
            line = Strings.ReplaceWord(line, "Consumer", "java.util.function.Consumer", true, true);
        }
        // Consumer<T> becomes std::function<void(P)>, where P is the parameter form
        // CppConversion.GetParameterType gives for T. Every generic interface below is rewritten
        // the same way: the angle brackets must balance and hold the expected number of top-level
        // arguments, or the name is left as it is.
        int consumer = -1;
        while ((consumer = Strings.IndexOfWord(line, "java.util.function.Consumer<", consumer + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', consumer);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    string parameterType = CppConversion.GetParameterType(typeArguments);
                    line = Text.ReplaceAt(line, consumer, 1 + close - consumer, "std::function<void(" + parameterType + ")>");
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "BiConsumer", "java.util.function.BiConsumer", true, true);
        }
        int biConsumer = -1;
        while ((biConsumer = Strings.IndexOfWord(line, "java.util.function.BiConsumer<", biConsumer + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', biConsumer);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(typeArguments, ',', false);
                    if (parts.Length == 2) {
                        string parameters = "";
                        for (int i = 0; i < parts.Length; i++) {
                            if (i > 0) {
                                parameters += ", ";
                            }
                            parameters += CppConversion.GetParameterType(parts[i].Trim());
                        }
                        line = Text.ReplaceAt(line, biConsumer, 1 + close - biConsumer, "std::function<void(" + parameters + ")>");
                    }
                }
            }
        }
        // Primitive specializations have fixed signatures and are replaced as whole words, the
        // qualified name always and the bare name only when the package counts as imported.
        line = Strings.ReplaceWord(line, "java.util.function.IntConsumer", "std::function<void(int)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "IntConsumer", "std::function<void(int)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.DoubleConsumer", "std::function<void(double)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "DoubleConsumer", "std::function<void(double)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.LongConsumer", "std::function<void(long)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "LongConsumer", "std::function<void(long)>", true, true);
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "ObjIntConsumer", "java.util.function.ObjIntConsumer", true, true);
        }
        // ObjIntConsumer, ObjDoubleConsumer and ObjLongConsumer take one type argument for the
        // object parameter; the second parameter is fixed as int, double or long.
        int objIntConsumer = -1;
        while ((objIntConsumer = Strings.IndexOfWord(line, "java.util.function.ObjIntConsumer<", objIntConsumer + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', objIntConsumer);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    string parameterType = CppConversion.GetParameterType(typeArguments);
                    line = Text.ReplaceAt(line, objIntConsumer, 1 + close - objIntConsumer, "std::function<void(" + parameterType + ", int)>");
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "ObjDoubleConsumer", "java.util.function.ObjDoubleConsumer", true, true);
        }
        int objDoubleConsumer = -1;
        while ((objDoubleConsumer = Strings.IndexOfWord(line, "java.util.function.ObjDoubleConsumer<", objDoubleConsumer + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', objDoubleConsumer);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    string parameterType = CppConversion.GetParameterType(typeArguments);
                    line = Text.ReplaceAt(line, objDoubleConsumer, 1 + close - objDoubleConsumer, "std::function<void(" + parameterType + ", double)>");
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "ObjLongConsumer", "java.util.function.ObjLongConsumer", true, true);
        }
        int objLongConsumer = -1;
        while ((objLongConsumer = Strings.IndexOfWord(line, "java.util.function.ObjLongConsumer<", objLongConsumer + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', objLongConsumer);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    string parameterType = CppConversion.GetParameterType(typeArguments);
                    line = Text.ReplaceAt(line, objLongConsumer, 1 + close - objLongConsumer, "std::function<void(" + parameterType + ", long)>");
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "Predicate", "java.util.function.Predicate", true, true);
        }
        // Predicate<T> becomes std::function<bool(P)> with P taken from GetParameterType.
        int predicate = -1;
        while ((predicate = Strings.IndexOfWord(line, "java.util.function.Predicate<", predicate + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', predicate);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    string parameterType = CppConversion.GetParameterType(typeArguments);
                    line = Text.ReplaceAt(line, predicate, 1 + close - predicate, "std::function<bool(" + parameterType + ")>");
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "BiPredicate", "java.util.function.BiPredicate", true, true);
        }
        int biPredicate = -1;
        while ((biPredicate = Strings.IndexOfWord(line, "java.util.function.BiPredicate<", biPredicate + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', biPredicate);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(typeArguments, ',', false);
                    if (parts.Length == 2) {
                        string parameters = "";
                        for (int i = 0; i < parts.Length; i++) {
                            if (i > 0) {
                                parameters += ", ";
                            }
                            parameters += CppConversion.GetParameterType(parts[i].Trim());
                        }
                        line = Text.ReplaceAt(line, biPredicate, 1 + close - biPredicate, "std::function<bool(" + parameters + ")>");
                    }
                }
            }
        }
        line = Strings.ReplaceWord(line, "java.util.function.IntPredicate", "std::function<bool(int)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "IntPredicate", "std::function<bool(int)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.DoublePredicate", "std::function<bool(double)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "DoublePredicate", "std::function<bool(double)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.LongPredicate", "std::function<bool(long)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "LongPredicate", "std::function<bool(long)>", true, true);
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "Supplier", "java.util.function.Supplier", true, true);
        }
        int supplier = -1;
        while ((supplier = Strings.IndexOfWord(line, "java.util.function.Supplier<", supplier + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', supplier);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    // Supplier<T> has no parameters. Trailing * and spaces are trimmed from T, and
                    // a * is put back only when GetPointerSuffix says the trimmed type needs one.
                    string returnType = typeArguments.TrimEnd(new char[]{'*', ' '});
                    bool isPointer = CppConversion.GetPointerSuffix(returnType, false) == "*";
                    line = Text.ReplaceAt(line, supplier, 1 + close - supplier, "std::function<" + returnType + (isPointer ? "*" : "") + "()>");
                }
            }
        }
        line = Strings.ReplaceWord(line, "java.util.function.BooleanSupplier", "std::function<bool()>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "BooleanSupplier", "std::function<bool()>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.IntSupplier", "std::function<int()>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "IntSupplier", "std::function<int()>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.DoubleSupplier", "std::function<double()>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "DoubleSupplier", "std::function<double()>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.LongSupplier", "std::function<long()>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "LongSupplier", "std::function<long()>", true, true);
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "BinaryOperator", "java.util.function.BinaryOperator", true, true);
        }
        // BinaryOperator<T> becomes std::function<R(P, P)> and UnaryOperator<T> becomes
        // std::function<R(P)>, where R is T with the pointer rule used for Supplier and P is the
        // parameter form of T.
        int binaryOperator = -1;
        while ((binaryOperator = Strings.IndexOfWord(line, "java.util.function.BinaryOperator<", binaryOperator + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', binaryOperator);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    string parameterType = CppConversion.GetParameterType(typeArguments);
                    string returnType = typeArguments.TrimEnd(new char[]{'*', ' '});
                    bool isPointer = CppConversion.GetPointerSuffix(returnType, false) == "*";
                    line = Text.ReplaceAt(line, binaryOperator, 1 + close - binaryOperator, "std::function<" + returnType + (isPointer ? "*" : "") + "(" + parameterType + ", " + parameterType + ")>");
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "UnaryOperator", "java.util.function.UnaryOperator", true, true);
        }
        int unaryOperator = -1;
        while ((unaryOperator = Strings.IndexOfWord(line, "java.util.function.UnaryOperator<", unaryOperator + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', unaryOperator);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    string parameterType = CppConversion.GetParameterType(typeArguments);
                    string returnType = typeArguments.TrimEnd(new char[]{'*', ' '});
                    bool isPointer = CppConversion.GetPointerSuffix(returnType, false) == "*";
                    line = Text.ReplaceAt(line, unaryOperator, 1 + close - unaryOperator, "std::function<" + returnType + (isPointer ? "*" : "") + "(" + parameterType + ")>");
                }
            }
        }
        line = Strings.ReplaceWord(line, "java.util.function.DoubleBinaryOperator", "std::function<double(double, double)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "DoubleBinaryOperator", "std::function<double(double, double)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.DoubleUnaryOperator", "std::function<double(double)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "DoubleUnaryOperator", "std::function<double(double)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.IntBinaryOperator", "std::function<int(int, int)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "IntBinaryOperator", "std::function<int(int, int)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.IntUnaryOperator", "std::function<int(int)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "IntUnaryOperator", "std::function<int(int)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.LongBinaryOperator", "std::function<long(long, long)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "LongBinaryOperator", "std::function<long(long, long)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.LongUnaryOperator", "std::function<long(long)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "LongUnaryOperator", "std::function<long(long)>", true, true);
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "Function", "java.util.function.Function", true, true);
        }
        // Function<T, R> takes its parameter from the first type argument and its return type from
        // the second. BiFunction<T, U, R> below uses the first two as parameters and the third as
        // return type, so BiFunction<A, B, C> becomes std::function<C(pA, pB)> with pA and pB from
        // GetParameterType.
        int function = -1;
        while ((function = Strings.IndexOfWord(line, "java.util.function.Function<", function + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', function);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(typeArguments, ',', false);
                    if (parts.Length == 2) {
                        string parameterType = CppConversion.GetParameterType(parts[0].Trim());
                        string returnType = parts[1].Trim().TrimEnd(new char[]{'*', ' '});
                        bool isPointer = CppConversion.GetPointerSuffix(returnType, false) == "*";
                        line = Text.ReplaceAt(line, function, 1 + close - function, "std::function<" + returnType + (isPointer ? "*" : "") + "(" + parameterType + ")>");
                    }
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "BiFunction", "java.util.function.BiFunction", true, true);
        }
        int biFunction = -1;
        while ((biFunction = Strings.IndexOfWord(line, "java.util.function.BiFunction<", biFunction + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', biFunction);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(typeArguments, ',', false);
                    if (parts.Length == 3) {
                        string parameters = "";
                        for (int i = 0; i < parts.Length - 1; i++) {
                            if (i > 0) {
                                parameters += ", ";
                            }
                            parameters += CppConversion.GetParameterType(parts[i].Trim());
                        }
                        string returnType = parts[2].Trim().TrimEnd(new char[]{'*', ' '});
                        bool isPointer = CppConversion.GetPointerSuffix(returnType, false) == "*";
                        line = Text.ReplaceAt(line, biFunction, 1 + close - biFunction, "std::function<" + returnType + (isPointer ? "*" : "") + "(" + parameters + ")>");
                    }
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "IntFunction", "java.util.function.IntFunction", true, true);
        }
        // IntFunction, DoubleFunction and LongFunction take only the return type; the parameter
        // type is fixed by the interface name.
        int intFunction = -1;
        while ((intFunction = Strings.IndexOfWord(line, "java.util.function.IntFunction<", intFunction + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', intFunction);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(typeArguments, ',', false);
                    if (parts.Length == 1) {
                        string returnType = parts[0].Trim().TrimEnd(new char[]{'*', ' '});
                        bool isPointer = CppConversion.GetPointerSuffix(returnType, false) == "*";
                        line = Text.ReplaceAt(line, intFunction, 1 + close - intFunction, "std::function<" + returnType + (isPointer ? "*" : "") + "(int)>");
                    }
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "DoubleFunction", "java.util.function.DoubleFunction", true, true);
        }
        int doubleFunction = -1;
        while ((doubleFunction = Strings.IndexOfWord(line, "java.util.function.DoubleFunction<", doubleFunction + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', doubleFunction);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(typeArguments, ',', false);
                    if (parts.Length == 1) {
                        string returnType = parts[0].Trim().TrimEnd(new char[]{'*', ' '});
                        bool isPointer = CppConversion.GetPointerSuffix(returnType, false) == "*";
                        line = Text.ReplaceAt(line, doubleFunction, 1 + close - doubleFunction, "std::function<" + returnType + (isPointer ? "*" : "") + "(double)>");
                    }
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "LongFunction", "java.util.function.LongFunction", true, true);
        }
        int longFunction = -1;
        while ((longFunction = Strings.IndexOfWord(line, "java.util.function.LongFunction<", longFunction + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', longFunction);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(typeArguments, ',', false);
                    if (parts.Length == 1) {
                        string returnType = parts[0].Trim().TrimEnd(new char[]{'*', ' '});
                        bool isPointer = CppConversion.GetPointerSuffix(returnType, false) == "*";
                        line = Text.ReplaceAt(line, longFunction, 1 + close - longFunction, "std::function<" + returnType + (isPointer ? "*" : "") + "(long)>");
                    }
                }
            }
        }
        // The primitive-to-primitive function interfaces also have fixed signatures and are
        // replaced as whole words.
        line = Strings.ReplaceWord(line, "java.util.function.DoubleToIntFunction", "std::function<int(double)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "DoubleToIntFunction", "std::function<int(double)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.DoubleToLongFunction", "std::function<long(double)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "DoubleToLongFunction", "std::function<long(double)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.IntToDoubleFunction", "std::function<double(int)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "IntToDoubleFunction", "std::function<double(int)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.IntToLongFunction", "std::function<long(int)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "IntToLongFunction", "std::function<long(int)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.LongToDoubleFunction", "std::function<double(long)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "LongToDoubleFunction", "std::function<double(long)>", true, true);
        }
        line = Strings.ReplaceWord(line, "java.util.function.LongToIntFunction", "std::function<int(long)>", true, true);
        if (functionImported) {
            line = Strings.ReplaceWord(line, "LongToIntFunction", "std::function<int(long)>", true, true);
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "ToDoubleBiFunction", "java.util.function.ToDoubleBiFunction", true, true);
        }
        int toDoubleBiFunction = -1;
        while ((toDoubleBiFunction = Strings.IndexOfWord(line, "java.util.function.ToDoubleBiFunction<", toDoubleBiFunction + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', toDoubleBiFunction);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(typeArguments, ',', false);
                    if (parts.Length == 2) {
                        string parameters = "";
                        for (int i = 0; i < parts.Length; i++) {
                            if (i > 0) {
                                parameters += ", ";
                            }
                            parameters += CppConversion.GetParameterType(parts[i].Trim());
                        }
                        line = Text.ReplaceAt(line, toDoubleBiFunction, 1 + close - toDoubleBiFunction, "std::function<double(" + parameters + ")>");
                    }
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "ToDoubleFunction", "java.util.function.ToDoubleFunction", true, true);
        }
        int toDoubleFunction = -1;
        while ((toDoubleFunction = Strings.IndexOfWord(line, "java.util.function.ToDoubleFunction<", toDoubleFunction + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', toDoubleFunction);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    string parameterType = CppConversion.GetParameterType(typeArguments);
                    line = Text.ReplaceAt(line, toDoubleFunction, 1 + close - toDoubleFunction, "std::function<double(" + parameterType + ")>");
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "ToIntBiFunction", "java.util.function.ToIntBiFunction", true, true);
        }
        int toIntBiFunction = -1;
        while ((toIntBiFunction = Strings.IndexOfWord(line, "java.util.function.ToIntBiFunction<", toIntBiFunction + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', toIntBiFunction);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(typeArguments, ',', false);
                    if (parts.Length == 2) {
                        string parameters = "";
                        for (int i = 0; i < parts.Length; i++) {
                            if (i > 0) {
                                parameters += ", ";
                            }
                            parameters += CppConversion.GetParameterType(parts[i].Trim());
                        }
                        line = Text.ReplaceAt(line, toIntBiFunction, 1 + close - toIntBiFunction, "std::function<int(" + parameters + ")>");
                    }
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "ToIntFunction", "java.util.function.ToIntFunction", true, true);
        }
        int toIntFunction = -1;
        while ((toIntFunction = Strings.IndexOfWord(line, "java.util.function.ToIntFunction<", toIntFunction + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', toIntFunction);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    string parameterType = CppConversion.GetParameterType(typeArguments);
                    line = Text.ReplaceAt(line, toIntFunction, 1 + close - toIntFunction, "std::function<int(" + parameterType + ")>");
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "ToLongBiFunction", "java.util.function.ToLongBiFunction", true, true);
        }
        int toLongBiFunction = -1;
        while ((toLongBiFunction = Strings.IndexOfWord(line, "java.util.function.ToLongBiFunction<", toLongBiFunction + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', toLongBiFunction);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0) {
                    string[] parts = Strings.SplitTopLevel(typeArguments, ',', false);
                    if (parts.Length == 2) {
                        string parameters = "";
                        for (int i = 0; i < parts.Length; i++) {
                            if (i > 0) {
                                parameters += ", ";
                            }
                            parameters += CppConversion.GetParameterType(parts[i].Trim());
                        }
                        line = Text.ReplaceAt(line, toLongBiFunction, 1 + close - toLongBiFunction, "std::function<long(" + parameters + ")>");
                    }
                }
            }
        }
        if (functionImported) {
            line = Strings.ReplaceWord(line, "ToLongFunction", "java.util.function.ToLongFunction", true, true);
        }
        int toLongFunction = -1;
        while ((toLongFunction = Strings.IndexOfWord(line, "java.util.function.ToLongFunction<", toLongFunction + 1, true)) > -1) {
            if (App.CancelRequested) {
                return;
            }
            int open = line.IndexOf('<', toLongFunction);
            int close = Brackets.FindClosingAngle(line, open);
            if (close > -1) {
                string typeArguments = Brackets.Between(line, open, close);
                if (typeArguments.Length > 0 && Strings.SplitTopLevel(typeArguments, ',', false).Length == 1) {
                    string parameterType = CppConversion.GetParameterType(typeArguments);
                    line = Text.ReplaceAt(line, toLongFunction, 1 + close - toLongFunction, "std::function<long(" + parameterType + ")>");
                }
            }
        }
        // The finished line is passed to headers.AddFunctional only after every interface has been
        // rewritten.
        headers.AddFunctional(line);
    }
}
