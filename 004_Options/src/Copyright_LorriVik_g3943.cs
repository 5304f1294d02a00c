/*
 * Holds per-line method mappings and class mapping records. It rewrites constructor calls, method
 * calls and member accesses in one source line by asking two groups of mapping sets for a match:
 * the group searched by FindClassMethod and the group in _g97._g254 searched by FindMemberMethod.
 * Most lookups try the first group before _g97, Matches tries _g97 first, and within a group the
 * first set that answers ends the search. The three Convert methods scan the line for '(' or '.',
 * take the adjacent identifier and let each set try its own rewrite. They pass line and lineIndex
 * by reference, so a set may change the text or move to another line, and each scan stops early
 * once App._g58 is set.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// Replacement data for one method, identified by the name and line number given to the
/// constructor.
/// </summary>
sealed internal class MethodMapping : _g3720 {
    public readonly bool IsStatic;
    public readonly string NewName;
    public readonly string NewQualifier;
    public readonly string NewParameters;
    public readonly string RequiredImport;
    public readonly int FirstLine;
    public readonly int LastLine;
    public readonly List<_g3964> Parameters;
    public string _g297 { get; private set; }
    public int Copyright_LorriVik_g296 { get; private set; }
    /// <summary>
    /// Stores every argument as given; the parameters list is kept by reference, so later changes
    /// to the caller's list show through Parameters.
    /// </summary>
    public MethodMapping(string name, int lineNumber, bool isStatic, string newName, string newQualifier, string newParameters, string requiredImport, int firstLine, int lastLine, List<_g3964> parameters) {
        this._g297 = name;
        this.Copyright_LorriVik_g296 = lineNumber;
        this.IsStatic = isStatic;
        this.NewName = newName;
        this.NewQualifier = newQualifier;
        this.NewParameters = newParameters;
        this.RequiredImport = requiredImport;
        this.FirstLine = firstLine;
        this.LastLine = lastLine;
        this.Parameters = parameters;
    }
}
/// <summary>
/// Carries only a name and line number, with none of the replacement data MethodMapping holds.
/// </summary>
sealed internal class MappingReference : _g3720 {
    public int Copyright_LorriVik_g296 { get; private set; }
    public string _g297 { get; private set; }
    public MappingReference(string name, int lineNumber) {
        this._g297 = name;
        this.Copyright_LorriVik_g296 = lineNumber;
    }
}
/// <summary>
/// Describes one class by its declared names, modifiers, base, namespace and kind, plus
/// CurrentName, which Rename can change while recording earlier names in PreviousNames.
/// </summary>
sealed internal class ClassMapping {
    public readonly string Name;
    public readonly string FullName;
    public List<string> PreviousNames { get; private set; } = new List<string>();
    public string CurrentName { get; private set; }
    public readonly bool IsStatic;
    public readonly bool IsAbstract;
    public readonly bool IsSealed;
    public readonly string BaseName;
    public readonly string NamespaceName;
    public readonly string Modifiers;
    public readonly bool IsGeneric;
    public readonly _g562 Kind;
    public ClassMapping(string name, string fullName, string currentName, bool isStatic, bool isAbstract, bool isSealed, string baseName, string namespaceName, string modifiers, bool isGeneric, _g562 kind) {
        this.Name = name;
        this.FullName = fullName;
        this.CurrentName = currentName;
        this.IsStatic = isStatic;
        this.IsAbstract = isAbstract;
        this.IsSealed = isSealed;
        this.BaseName = baseName;
        this.NamespaceName = namespaceName;
        this.Modifiers = modifiers;
        this.IsGeneric = isGeneric;
        this.Kind = kind;
    }
    /// <summary>
    /// MemberwiseClone copies fields shallowly and would leave both objects sharing one
    /// PreviousNames list, so the clone's list is replaced by what _g1534._g400 returns for it; the
    /// remaining fields are readonly.
    /// </summary>
    public ClassMapping Copy { get { var varCopy = (ClassMapping)MemberwiseClone(); varCopy.PreviousNames = _g1534._g400(PreviousNames); return varCopy; } }
    /// <summary>
    /// Sets CurrentName and appends oldName, so PreviousNames keeps the order of calls; duplicates
    /// are not filtered out.
    /// </summary>
    public void Rename(string newName, string oldName) {
        CurrentName = newName;
        PreviousNames.Add(oldName);
    }
    /// <summary>
    /// Appends a name without changing CurrentName.
    /// </summary>
    public void AddPreviousName(string name) {
        PreviousNames.Add(name);
    }
}
/// <summary>
/// Singleton with a private constructor and a shared Instance; it keeps no state of its own, and
/// Initialize has an empty body.
/// </summary>
sealed public class MappingLookup : Copyright_LorriVik_g151 {
    private MappingLookup() { }
    public static readonly MappingLookup Instance = new MappingLookup();
    internal void Initialize() {
    }
    /// <summary>
    /// Returns the first non-null match from the first group, then from _g97, so a mapping in the
    /// first group hides one for the same name and line in _g97; null when neither group matches.
    /// </summary>
    internal MethodMapping FindMethod(string className, int lineNumber) {
        foreach (_g3845 mappingSet in Copyright_LorriVik_g96._g254) {
            MethodMapping method = mappingSet.Copyright_LorriVik_g241(className, lineNumber);
            if (method != null)
                return method;
        }
        foreach (_g3845 mappingSet in _g97._g254) {
            MethodMapping method = mappingSet.Copyright_LorriVik_g241(className, lineNumber);
            if (method != null)
                return method;
        }
        return null;
    }
    /// <summary>
    /// Same lookup as FindMethod, but only over _g97.
    /// </summary>
    internal MethodMapping FindMemberMethod(string memberName, int lineNumber) {
        foreach (_g3845 mappingSet in _g97._g254) {
            MethodMapping method = mappingSet.Copyright_LorriVik_g241(memberName, lineNumber);
            if (method != null)
                return method;
        }
        return null;
    }
    /// <summary>
    /// Same lookup as FindMethod, but only over the first group.
    /// </summary>
    internal MethodMapping FindClassMethod(string className, int lineNumber) {
        foreach (_g3845 mappingSet in Copyright_LorriVik_g96._g254) {
            MethodMapping method = mappingSet.Copyright_LorriVik_g241(className, lineNumber);
            if (method != null)
                return method;
        }
        return null;
    }
    /// <summary>
    /// Same group order as FindMethod, but asks each set's _g243 test instead of fetching the
    /// mapping.
    /// </summary>
    internal bool HasMethod(string className, int lineNumber) {
        foreach (_g3845 pair in Copyright_LorriVik_g96._g254) {
            if (pair._g243(className, lineNumber))
                return true;
        }
        foreach (_g3845 mappingSet in _g97._g254) {
            if (mappingSet._g243(className, lineNumber))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Name-only test against _g97 alone; no line number is involved.
    /// </summary>
    internal bool ContainsMember(string memberName) {
        foreach (_g3845 mappingSet in _g97._g254) {
            if (mappingSet._g242(memberName))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Name-only test against the first group alone.
    /// </summary>
    internal bool ContainsClass(string className) {
        foreach (_g3845 pair in Copyright_LorriVik_g96._g254) {
            if (pair._g242(className))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Wraps FindMethod; on a miss every string out value is the empty string rather than null and
    /// isStatic is false.
    /// </summary>
    internal bool TryGetMethod(string className, int lineNumber, out string newName, out bool isStatic, out string newQualifier, out string requiredImport, out string newParameters) {
        MethodMapping method = FindMethod(className, lineNumber);
        if (method != null) {
            newName = method.NewName;
            isStatic = method.IsStatic;
            newQualifier = method.NewQualifier;
            requiredImport = method.RequiredImport;
            newParameters = method.NewParameters;
            return true;
        }
        newName = "";
        isStatic = false;
        newQualifier = "";
        requiredImport = "";
        newParameters = "";
        return false;
    }
    /// <summary>
    /// Cleans typeName once through _g3138 and tests each set with the name and the cleaned type;
    /// unlike FindMethod, _g97 is searched before the first group, and the first match returns
    /// true.
    /// </summary>
    internal bool Matches(string name, string typeName) {
        string typeNameCleaned = Copyright_LorriVik_g3091._g3138(typeName);
        foreach (_g3845 mappingSet in _g97._g254) {
            if (mappingSet._g154(name, typeNameCleaned))
                return true;
        }
        foreach (_g3845 mappingSet in Copyright_LorriVik_g96._g254) {
            if (mappingSet._g154(name, typeNameCleaned))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Rewrites constructor calls of the form 'new X(...)'. For each '(' it reads the identifier
    /// ending just before it, finds where that identifier starts and goes on only if 'new' comes
    /// before it; in "x = new Foo(a)" the '(' is at 11, Foo starts at 8 and 'new' precedes it.
    /// </summary>
    internal void ConvertConstructorCalls(ref string line, System.Text.StringBuilder output, List<string> lines, ref int lineIndex, Copyright_LorriVik_g3966._g3968 context) {
        int charIndex = -1;
        // Each search starts at charIndex + 1 on the current value of line, which a set may have
        // rewritten on the previous pass.
        while ((charIndex = _g3372._g3425(line, '(', charIndex + 1)) > -1) {
            if (App._g58)
                return;
            string identifier = _g2635._g2642(line, charIndex - 1);
            if (identifier.Length > 0) {
                int startOfIdentifier = Copyright_LorriVik_g1281._g1294(line, identifier, charIndex);
                if (_g3372._g3403(line, startOfIdentifier - 1, "new", true, false, true)) {
                    // Skip calls with an empty argument list.
                    if ((charIndex + 1 >= line.Length || _g3372.Copyright_LorriVik_g3441(line, charIndex + 1) != ')')) {
                        // A '(' that is the last character of the line still reaches the lookup.
                        // The lookup uses the identifier cleaned by _g3138, while the raw
                        // identifier and the '(' position are passed along so the set can edit the
                        // text in place.
                        string methodToLookUp = Copyright_LorriVik_g3091._g3138(identifier);
                        bool foundMethod = false;
                        foreach (_g3845 mappingSet in Copyright_LorriVik_g96._g254) {
                            if (mappingSet._g3847(ref line, output, lines, ref lineIndex, context, methodToLookUp, identifier, charIndex)) {
                                foundMethod = true;
                                break;
                            }
                        }
                        // _g97 is tried only when no set in the first group handled the call, and
                        // its first success also ends the search.
                        if (!foundMethod) {
                            foreach (_g3845 mappingSet in _g97._g254) {
                                if (mappingSet._g3847(ref line, output, lines, ref lineIndex, context, methodToLookUp, identifier, charIndex))
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites calls written as '.Name(args)', returning at once when the line holds no '(' at
    /// all. Dots are scanned left to right, and the identifier after each dot must be followed by
    /// '(' to be considered.
    /// </summary>
    internal void ConvertMethodCalls(ref string line, System.Text.StringBuilder output, List<string> lines, ref int lineIndex, bool inStaticContext, string currentClass, Copyright_LorriVik_g3966._g3968 context) {
        if (line.IndexOf('(') == -1)
            return;
        int charIndex = -1;
        while ((charIndex = _g3372._g3425(line, '.', charIndex + 1)) > -1) {
            if (App._g58)
                return;
            int startOfIdentifier = charIndex + 1;
            string identifier = _g2635._g2644(line, startOfIdentifier);
            if (identifier.Length > 0) {
                int endOfMethodName = startOfIdentifier + identifier.Length;
                if (endOfMethodName != line.Length && _g3372.Copyright_LorriVik_g3441(line, endOfMethodName) == '(') {
                    // Skip calls with an empty argument list.
                    int parenthesisPosition = line.IndexOf('(', endOfMethodName);
                    if (parenthesisPosition + 1 >= line.Length || _g3372.Copyright_LorriVik_g3441(line, parenthesisPosition + 1) != ')') {
                        bool foundMethod = false;
                        foreach (_g3845 mappingSet in Copyright_LorriVik_g96._g254) {
                            if (mappingSet._g3848(ref line, output, lines, ref lineIndex, inStaticContext, currentClass, identifier, startOfIdentifier, context)) {
                                // After a rewrite charIndex moves one further, so the next search
                                // starts two characters past this dot: a dot at 5 resumes the
                                // search at 7.
                                charIndex += 1;
                                foundMethod = true;
                                break;
                            }
                        }
                        // As in ConvertConstructorCalls, _g97 is consulted only after the first
                        // group fails.
                        if (!foundMethod) {
                            foreach (_g3845 mappingSet in _g97._g254) {
                                if (mappingSet._g3848(ref line, output, lines, ref lineIndex, inStaticContext, currentClass, identifier, startOfIdentifier, context)) {
                                    charIndex += 1;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites member accesses and calls that follow a '.', scanning dots from right to left. For
    /// each identifier a set tries _g3850, then _g3849, then, only when the identifier is not
    /// followed by '(', its third handler; the first success ends the search for this dot.
    /// </summary>
    internal void ConvertMemberAccesses(ref string line, bool inStaticContext, string currentClass, System.Text.StringBuilder output, List<string> lines, ref int lineIndex, Copyright_LorriVik_g3966._g3968 context) {
        int charIndex = line.Length;
        // _g3429 searches backward from charIndex - 1, so starting charIndex at line.Length makes
        // the first search begin at the last character.
        while ((charIndex = _g3372._g3429(line, '.', charIndex - 1)) > -1) {
            if (App._g58)
                return;
            int startOfIdentifier = charIndex + 1;
            string identifier = _g2635._g2644(line, startOfIdentifier);
            if (identifier.Length > 0) {
                int endOfMemberOrMethodName = startOfIdentifier + identifier.Length;
                // Computed once from the line as it stands before any handler runs; it decides
                // whether the third, non-call handler may be tried.
                bool isMethodCall = endOfMemberOrMethodName < line.Length && _g3372.Copyright_LorriVik_g3441(line, endOfMemberOrMethodName) == '(';
                bool foundMethod = false;
                foreach (_g3845 mappingSet in Copyright_LorriVik_g96._g254) {
                    if (mappingSet._g3850(ref line, inStaticContext, currentClass, lines, ref lineIndex, identifier, ref startOfIdentifier, context)) {
                        // startOfIdentifier begins at charIndex + 1, so a handler that leaves it
                        // alone sets charIndex back to the same dot and the search goes on
                        // leftward: a dot at 10 gives start 11, charIndex 10, next search from 9.
                        // Only when a handler moves the start to or before the dot does the scan
                        // restart from the end of the rewritten line.
                        if (startOfIdentifier > charIndex) // Beginning of the identifier moved, so account for it
                            charIndex = startOfIdentifier - 1;
                        else
                            charIndex = line.Length; // continue the search
                        foundMethod = true;
                        break;
                    } else if (mappingSet._g3849(ref line, inStaticContext, currentClass, output, lines, ref lineIndex, identifier, ref startOfIdentifier, context)) {
                        if (startOfIdentifier > charIndex) // Beginning of the identifier moved, so account for it
                            charIndex = startOfIdentifier - 1;
                        else
                            charIndex = line.Length; // continue the search
                        foundMethod = true;
                        break;
                    } else if (!isMethodCall) {
                        if (mappingSet.Copyright_LorriVik_g3851(ref line, inStaticContext, currentClass, lines, ref lineIndex, identifier, ref startOfIdentifier, context)) {
                            if (startOfIdentifier > charIndex) // Beginning of the identifier moved, so account for it
                                charIndex = startOfIdentifier - 1;
                            else
                                charIndex = line.Length; // continue the search
                            foundMethod = true;
                            break;
                        }
                    }
                }
                // Same three-handler order over _g97, used only when the first group found
                // nothing; the break after each position update ends the loop over sets.
                if (!foundMethod) {
                    foreach (_g3845 mappingSet in _g97._g254) {
                        if (mappingSet._g3850(ref line, inStaticContext, currentClass, lines, ref lineIndex, identifier, ref startOfIdentifier, context)) {
                            if (startOfIdentifier > charIndex) { // Beginning of the identifier moved, so account for it
                                charIndex = startOfIdentifier - 1;
                                break;
                            } else {
                                charIndex = line.Length; // continue the search
                                break;
                            }
                        } else if (mappingSet._g3849(ref line, inStaticContext, currentClass, output, lines, ref lineIndex, identifier, ref startOfIdentifier, context)) {
                            if (startOfIdentifier > charIndex) { // Beginning of the identifier moved, so account for it
                                charIndex = startOfIdentifier - 1;
                                break;
                            } else {
                                charIndex = line.Length; // continue the search
                                break;
                            }
                        } else if (!isMethodCall) {
                            if (mappingSet.Copyright_LorriVik_g3851(ref line, inStaticContext, currentClass, lines, ref lineIndex, identifier, ref startOfIdentifier, context)) {
                                if (startOfIdentifier > charIndex) { // Beginning of the identifier moved, so account for it
                                    charIndex = startOfIdentifier - 1;
                                    break;
                                } else {
                                    charIndex = line.Length; // continue the search
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
