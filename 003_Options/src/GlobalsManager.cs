/// <summary>
/// Accumulates generated global-member text per namespace in StringBuilders and wraps each block in
/// a Globals class declaration whose syntax depends on which App flag is set. Code that writes
/// globals calls GetGlobalsBuilder for the current namespace, taken from _g4014._g4015._g2875, and
/// appends to the builder it receives; GetAllGlobalsCode later emits every block and empties the
/// table. Separately, members registered through AddGlobalMember let QualifyGlobalReferences
/// rewrite references in a line so they point at the matching Globals class. Reset clears only the
/// builders, and ClearMembers clears only the member list.
/// </summary>
internal static class GlobalsManager {
    /// <summary>
    /// Qualify uses this length to advance its search index past inserted "Globals." prefixes, so
    /// it must match the class name written into them.
    /// </summary>
    public const string GlobalsClassName = "Globals";
    public const string ConversionGlobalsName = "ConversionGlobals";
    /// <summary>
    /// QualifyGlobalReferences applies members in registration order. Adding the same name twice
    /// keeps both entries.
    /// </summary>
    private static readonly System.Collections.Generic.List<GlobalsManager.GlobalMember> globalMembers = new System.Collections.Generic.List<GlobalsManager.GlobalMember>();
    public static void Reset() {
        globalsByNamespace.Clear();
    }
    public static void ClearMembers() {
        globalMembers.Clear();
    }
    public static void AddGlobalMember(string name, string namespaceName, bool isMethod, int minParameters, int maxParameters) {
        globalMembers.Add(new GlobalsManager.GlobalMember(name, namespaceName, isMethod, minParameters, maxParameters));
    }
    /// <summary>
    /// Builds a new list on each call, so changing the result does not touch the builder table.
    /// </summary>
    public static System.Collections.Generic.List<string> Namespaces {
        get {
            System.Collections.Generic.List<string> namespaces = new System.Collections.Generic.List<string>();
            foreach (string namespaceName in globalsByNamespace.Keys) {
                namespaces.Add(namespaceName);
            }
            return namespaces;
        }
    }
    /// <summary>
    /// Blocks are separated by a blank line and emitted with partialClass true. The table is
    /// cleared only after the loop, because clearing during enumeration would throw. A second call
    /// then returns an empty string until new builders are requested.
    /// </summary>
    public static string GetAllGlobalsCode() {
        if (globalsByNamespace.Count > 0) {
            string code = "";
            foreach (string namespaceName in globalsByNamespace.Keys) {
                if (code.Length > 0) {
                    code += "\r\n\r\n";
                }
                code += GetGlobalsCode(namespaceName, true);
            }
            globalsByNamespace.Clear();
            return code;
        }
        return "";
    }
    /// <summary>
    /// Keyed by namespace name. The empty string is a valid key and produces a Globals class
    /// without a namespace wrapper.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, System.Text.StringBuilder> globalsByNamespace = new System.Collections.Generic.Dictionary<string, System.Text.StringBuilder>();
    /// <summary>
    /// Repeated calls in the same namespace hand back the same builder, so text from different
    /// places collects in one block. Whatever builder the caller passed in through ref is replaced.
    /// </summary>
    public static void GetGlobalsBuilder(ref System.Text.StringBuilder builder) {
        string namespaceName = _g4014._g4015._g2875;
        if (!globalsByNamespace.ContainsKey(namespaceName)) {
            globalsByNamespace.Add(namespaceName, new System.Text.StringBuilder());
        }
        builder = globalsByNamespace[namespaceName];
    }
    /// <summary>
    /// Compares by reference, not content: a different builder that holds identical text returns
    /// false.
    /// </summary>
    public static bool IsGlobalsBuilder(System.Text.StringBuilder builder) {
        foreach (string key in globalsByNamespace.Keys) {
            if ((object)globalsByNamespace[key] == (object)builder) {
                return true;
            }
        }
        return false;
    }
    public static bool HasGlobals {
        get {
            return globalsByNamespace.Count > 0;
        }
    }
    /// <summary>
    /// Each member may lengthen the line, and later members search the already rewritten text.
    /// </summary>
    public static void QualifyGlobalReferences(ref string line, string currentMemberName) {
        foreach (GlobalsManager.GlobalMember member in globalMembers) {
            member.Qualify(ref line, currentMemberName);
        }
    }
    /// <summary>
    /// Returns an empty string for a namespace with no builder or when none of the checked App
    /// flags is set; the first true flag wins. partialClass affects only the _g23 and _g25 forms.
    /// The ElvaLin_g26 form ignores both partialClass and the namespace. When a namespace wraps the
    /// class, _g3764._g3773 is placed before the class line and its closing brace or End Class.
    /// </summary>
    public static string GetGlobalsCode(string namespaceName, bool partialClass = false) {
        if (globalsByNamespace.ContainsKey(namespaceName)) {
            if (App._g23) {
                if (namespaceName.Length > 0) {
                    return "namespace " + namespaceName + "\r\n{\r\n" + _g3764._g3773 + (partialClass ? "public partial class " : "public static class ") + "Globals\r\n" + _g3764._g3773 + "{\r\n" + globalsByNamespace[namespaceName].ToString() + "\r\n" + _g3764._g3773 + "}\r\n}";
                }
                return (partialClass ? "public partial class " : "public static class ") + "Globals\r\n{\r\n" + globalsByNamespace[namespaceName].ToString() + "\r\n}";
            }
            if (App._g24) {
                if (namespaceName.Length > 0) {
                    return "package " + namespaceName + ";\r\n\r\npublic class Globals\r\n{\r\n" + globalsByNamespace[namespaceName].ToString() + "\r\n}";
                }
                return "public class Globals\r\n{\r\n" + globalsByNamespace[namespaceName].ToString() + "\r\n}";
            }
            if (App._g25) {
                if (namespaceName.Length > 0) {
                    return "Namespace " + namespaceName + "\r\n" + _g3764._g3773 + (partialClass ? "Public Partial Class " : "Public Class ") + "Globals\r\n" + globalsByNamespace[namespaceName].ToString() + "\r\n" + _g3764._g3773 + "End Class\r\nEnd Namespace";
                }
                return (partialClass ? "Public Partial Class " : "Public Class ") + "Globals\r\n" + globalsByNamespace[namespaceName].ToString() + "\r\nEnd Class";
            }
            if (App.ElvaLin_g26) {
                return "class Globals:\r\n" + globalsByNamespace[namespaceName].ToString();
            }
            if (App._g45) {
                if (namespaceName.Length > 0) {
                    return "namespace " + namespaceName + "\r\n{\r\n" + _g3764._g3773 + "public class Globals\r\n" + _g3764._g3773 + "{\r\n" + globalsByNamespace[namespaceName].ToString() + "\r\n" + _g3764._g3773 + "}\r\n}";
                }
                return "public class Globals\r\n{\r\n" + globalsByNamespace[namespaceName].ToString() + "\r\n}";
            }
            return "";
        }
        return "";
    }
    /// <summary>
    /// The output keeps one line per input line, joined with CRLF and with no separator before the
    /// first. A line is passed to processor._g2538 unless it is empty or ElvaLin_g3076._g3100
    /// matches _g138.ElvaLin_g141 at position 0.
    /// </summary>
    public static System.Text.StringBuilder BuildGlobalsText(string code) {
        _g2533 processor = new _g2533();
        string[] lines = ElvaLin_g3076.ElvaLin_g3096(code);
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        string header;
        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++) {
            // Trailing '\r' is trimmed so that the CRLF rejoin below does not double it.
            string line = lines[lineIndex].TrimEnd(new char[]{'\r'});
            if (line.Length > 0 && !ElvaLin_g3076._g3100(line, 0, _g138.ElvaLin_g141, true, true, true)) {
                processor._g2538(ref line);
            }
            if (lineIndex > 0) {
                result.Append("\r\n" + line);
            } else {
                result.Append(line);
            }
        }
        // The header is computed only after every line has gone through the processor, and it is
        // prepended with a blank line only when non-empty.
        header = processor._g2540(result);
        if (header.Length > 0) {
            result.Insert(0, header + "\r\n\r\n");
        }
        return result;
    }
    /// <summary>
    /// One registered global: its name, its namespace in dot form (empty for none), whether it is a
    /// method, and the argument-count range accepted for method calls.
    /// </summary>
    private class GlobalMember {
        private readonly string name;
        private readonly string namespaceName;
        private readonly bool isMethod;
        private readonly int minParameters;
        private readonly int maxParameters;
        public GlobalMember(string name, string namespaceName, bool isMethod, int minParameters, int maxParameters) {
            this.name = name;
            this.namespaceName = namespaceName;
            this.isMethod = isMethod;
            this.minParameters = minParameters;
            this.maxParameters = maxParameters;
        }
        /// <summary>
        /// A line belonging to the member itself (name equals currentMemberName) is left alone, and
        /// a non-method is skipped entirely when ElvaLin_g4136._g4015._g3192(name) is true. Each
        /// occurrence found by ElvaLin_g3076._g3122, starting one past the previous index, is
        /// checked in turn. App._g83 stops processing the rest of the line.
        /// </summary>
        public void Qualify(ref string line, string currentMemberName) {
            if (name != currentMemberName) {
                if (!isMethod && ElvaLin_g4136._g4015._g3192(name)) {
                    return;
                }
                // When this holds, unqualified references are not prefixed: _g2869() is empty and
                // the member's namespace equals the current one.
                bool inGlobalsNamespace = _g4014._g4015._g2869().Length == 0 && namespaceName == _g4014._g4015._g2875;
                int index = -1;
                while ((index = ElvaLin_g3076._g3122(line, name, index + 1, false, true)) > -1) {
                    if (App._g83) {
                        return;
                    }
                    bool isQualified = ElvaLin_g2356._g2364(line, index);
                    int qualifierStart;
                    bool matches;
                    // A qualified hit counts only if the member has a namespace and the qualifier
                    // equals that namespace in '::' form, or ElvaLin_g3101 accepts the pair. For
                    // example, namespace "A.B" expects the qualifier "A::B".
                    if (isQualified) {
                        if (namespaceName.Length == 0) {
                            continue;
                        }
                        string qualifier = _g3245._g3334(line, index);
                        string namespacePath = namespaceName.Replace(".", "::");
                        if (qualifier != namespacePath && !ElvaLin_g3076.ElvaLin_g3101(namespacePath, -1, qualifier, false, false, true)) {
                            continue;
                        }
                        qualifierStart = _g3044._g3055(line, qualifier, index - 1);
                        // If the qualifier cannot be located before the name, the rest of the line
                        // is abandoned rather than moving on to the next hit.
                        if (qualifierStart == -1) {
                            return;
                        }
                        if (ElvaLin_g3076.ElvaLin_g3101(line, qualifierStart - 1, _g2549.ElvaLin_g2586 + " ", false, false, true)) {
                            continue;
                        }
                    } else {
                        qualifierStart = -1;
                        // Hits preceded by _g2549.ElvaLin_g2586 and a space are skipped. For a
                        // non-method inside a member, a name that is the first non-blank text on
                        // the line is skipped too.
                        if (ElvaLin_g3076.ElvaLin_g3101(line, index - 1, _g2549.ElvaLin_g2586 + " ", false, false, true) || !isMethod && currentMemberName.Length > 0 && (index == 0 || line.Substring(0, index).Trim().Length == 0)) {
                            continue;
                        }
                    }
                    matches = false;
                    // A method followed by '(' must have an argument count within range. With min
                    // 1 and max 2, "f(a, b)" splits into 2 arguments and matches, while "f()"
                    // gives an empty argument string and matches only when min is 0. A method name
                    // not followed by '(' always matches.
                    if (isMethod) {
                        if (ElvaLin_g3076._g3138(line, index + name.Length) == '(') {
                            int parenIndex = line.IndexOf('(', index + name.Length);
                            string arguments = ElvaLin_g181._g187(line, parenIndex);
                            if (arguments.Length == 0) {
                                if (minParameters == 0) {
                                    matches = true;
                                }
                            } else {
                                string[] argumentList = ElvaLin_g3076.ElvaLin_g3121(arguments, ',', false);
                                if (argumentList.Length <= maxParameters && argumentList.Length >= minParameters) {
                                    matches = true;
                                }
                            }
                        } else {
                            matches = true;
                        }
                    } else {
                        matches = true;
                    }
                    if (matches) {
                        if (isQualified) {
                            // Replaces the qualifier and its separator with the dotted namespace
                            // plus ".Globals.", so "A::B::x" becomes "A.B.Globals.x".
                            line = ElvaLin_g3076._g3117(line, qualifierStart, index - qualifierStart, namespaceName + ".Globals.");
                            index += GlobalsClassName.Length + 1;
                        } else if (!inGlobalsNamespace) {
                            if (namespaceName.Length == 0) {
                                // The index moves by 8, the length of "Globals.", which puts it
                                // back on the shifted name, so the next search starts just past
                                // this occurrence.
                                line = line.Insert(index, "Globals.");
                                index += GlobalsClassName.Length + 1;
                            } else {
                                // With namespace "A.B", "x = y" becomes "x = A.B.Globals.y". The
                                // index moves from 4 by 3 + 7 + 2 = 12 to 16, where y now sits.
                                line = line.Insert(index, namespaceName + ".Globals.");
                                index += namespaceName.Length + GlobalsClassName.Length + 2;
                            }
                        }
                    }
                }
            }
        }
    }
}
