/*
 * Records using statements per namespace, answers type-kind and flag queries through inherited
 * lookups, and rewrites source lines between alias keys and their targets. AddUsing files each
 * statement under the namespace taken from shared conversion state, and TryGetUsings later reads
 * the list back by namespace. Reset clears that record before running the inherited reset step, so
 * each run starts with no usings. ApplyAliases and RevertAliases edit the line in place. On class,
 * interface or struct declaration lines, ApplyAliases keeps the head up to the end of the baseList
 * text and rewrites only the tail. RevertAliases does the same for class and interface lines.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

/// <summary>
/// This class contains code common to the C# conversions.
/// </summary>
internal abstract class CSharpConversionBase : _g840
{
    #region Fields

    /// <summary>
    /// Keyed by the namespace that is current when AddUsing runs; each list keeps insertion order
    /// and may hold duplicates, since AddUsing never checks for them.
    /// </summary>
    private readonly Dictionary<string, List<string>> usingsByNamespace = new Dictionary<string, List<string>>();

    #endregion

    #region Protected Methods

    protected void Reset()
    {
        // The record is cleared before the inherited reset runs, so nothing from an earlier run
        // can be returned by TryGetUsings.
        usingsByNamespace.Clear();
        Copyright_LorriVik_g841();
    }

    #endregion

    #region Public Methods

    public void AddUsing(string usingStatement)
    {
        // The key comes from shared state rather than a parameter, so this must be called while
        // that state names the namespace the statement belongs to.
        string ns = _g4548._g4317.Copyright_LorriVik_g3426;
        if (!usingsByNamespace.ContainsKey(ns))
        {
            usingsByNamespace.Add(ns, new List<string>());
        }

        usingsByNamespace[ns].Add(usingStatement);
    }

    /// <summary>
    /// Finds the using statements associated with a specified namespace.
    /// </summary>
    /// <param name="ns">A namespace to use in the key search.</param>
    /// <param name="usings">The found using statements.</param>
    /// <returns>True if using statements were found.</returns>
    public bool TryGetUsings(string ns, out List<string> usings)
    {
        usings = _g3930._g4042<System.Collections.Generic.List<string>>(ns, this.usingsByNamespace);
        // True only when the lookup yields a non-null list; usings is still assigned, possibly
        // null, when the result is false.
        return usings != null;
    }

    public bool IsClassOrInterface(string typeName)
    {
        // Names that fail this first check are rejected without any type lookup.
        if (!_g3047._g3052(typeName))
        {
            return false;
        }

        _g4602 typeInfo;
        // The kind is read only if the lookup succeeds, thanks to short-circuit evaluation.
        return _g3570(typeName, out typeInfo) && (typeInfo._g294 == _g447.ClassType || typeInfo._g294 == _g447.InterfaceType);
    }

    public bool IsStruct(string typeName)
    {
        if (!_g3047._g3052(typeName))
        {
            return false;
        }

        _g4602 typeInfo;
        return _g3570(typeName, out typeInfo) && typeInfo._g294 == _g447.DotNetStructType;
    }

    public void ApplyAliases(ref string line, Dictionary<string, string> aliases)
    {
        // With no aliases there is nothing to replace, so the line is left as it is.
        if (aliases.Count == 0)
        {
            return;
        }

        // Any line where the search finds "namespace" or "enum" is returned unchanged.
        if (Copyright_LorriVik_g3466._g3520(line, "namespace", 0, true) > -1)
        {
            return;
        }

        if (Copyright_LorriVik_g3466._g3520(line, "enum", 0, true) > -1)
        {
            return;
        }

        string typeText = "";
        // Keywords are tried in the order class, interface, struct, and the first hit fixes
        // typeText. Its length gives the position after the keyword; for example, "class" found at
        // 7 makes baseListIndex start at 12.
        int index = Copyright_LorriVik_g3466._g3520(line, "class", 0, true);
        if (index > -1)
        {
            typeText = "class";
        }
        else
        {
            index = Copyright_LorriVik_g3466._g3520(line, "interface", 0, true);
            if (index > -1)
            {
                typeText = "interface";
            }
            else
            {
                index = Copyright_LorriVik_g3466._g3520(line, "struct", 0, true);
                if (index > -1)
                {
                    typeText = "struct";
                }
            }
        }

        if (index > -1)
        {
            int baseListIndex = index + typeText.Length;
            if (baseListIndex < line.Length)
            {
                string baseList = _g3047._g3057(line, baseListIndex);
                if (baseList.Length > 0)
                {
                    // baseListIndex moves to the end of the located baseList text. If that is the
                    // line's end, nothing follows and the line stays unchanged.
                    baseListIndex = _g1083._g1094(line, baseList, baseListIndex) + baseList.Length;
                    if (baseListIndex < line.Length)
                    {
                        string substringStartOnly = line.Substring(0, baseListIndex);
                        string substring = line.Substring(baseListIndex);
                        // Only the tail is rewritten. For each key, "key::" first becomes "key.",
                        // then key becomes its target, and the untouched head is rejoined in
                        // front.
                        foreach (string key in aliases.Keys)
                        {
                            substring = Copyright_LorriVik_g3466._g3514(substring, key + "::", key + ".", true, true);
                            substring = Copyright_LorriVik_g3466._g3514(substring, key, aliases[key], true, true);
                        }

                        line = substringStartOnly + substring;
                    }
                }
            }
        }
        else
        {
            foreach (string key in aliases.Keys)
            {
                int tempIndex = -1;
                // Searching restarts just past the inserted text of the last hit.
                while ((tempIndex = Copyright_LorriVik_g3466._g3520(line, key, tempIndex + 1, true)) > -1)
                {
                    // Hits for which this check returns true are skipped and left in the line.
                    if (!_g3930._g4060(line, tempIndex, key, false))
                    {
                        int j = tempIndex + key.Length;
                        // A "::" right after the key is turned into "." before the key itself is
                        // replaced, so the position j still points at the right place.
                        if (j < line.Length && Copyright_LorriVik_g3466.Copyright_LorriVik_g3496(line, j, "::", false, true, true))
                        {
                            line = _g1083._g1085(line, j, "::".Length, ".");
                        }

                        line = _g1083._g1085(line, tempIndex, key.Length, aliases[key]);
                        // tempIndex ends on the last character of the inserted target. For
                        // example, a hit at 4 with a 6-character target gives 9, and the next
                        // search starts at 10.
                        tempIndex += aliases[key].Length - 1;
                    }
                }
            }
        }
    }

    public void RevertAliases(ref string line, Dictionary<string, string> aliases)
    {
        if (aliases.Count == 0)
        {
            return;
        }

        // Unlike ApplyAliases, namespace lines are not skipped here, and struct declarations go
        // through the whole-line branch below.
        if (Copyright_LorriVik_g3466._g3520(line, "enum", 0, true) > -1)
        {
            return;
        }

        string typeText = "";
        int index = Copyright_LorriVik_g3466._g3520(line, "class", 0, true);
        if (index > -1)
        {
            typeText = "class";
        }
        else
        {
            index = Copyright_LorriVik_g3466._g3520(line, "interface", 0, true);
            if (index > -1)
            {
                typeText = "interface";
            }
        }

        if (index > -1)
        {
            int baseListIndex = index + typeText.Length;
            if (baseListIndex < line.Length)
            {
                string baseList = _g3047._g3057(line, baseListIndex);
                if (baseList.Length > 0)
                {
                    baseListIndex = _g1083._g1094(line, baseList, baseListIndex) + baseList.Length;
                    if (baseListIndex < line.Length)
                    {
                        string substringStartOnly = line.Substring(0, baseListIndex);
                        string substring = line.Substring(baseListIndex);
                        foreach (string key in aliases.Keys)
                        {
                            substring = Copyright_LorriVik_g3466._g3514(substring, aliases[key], key, true, true);

                            // When App._g22 is set, the target is also reverted in its "::"
                            // spelling, with each "." replaced; for example "A.B" is matched as
                            // "A::B".
                            if (App._g22)
                            {
                                substring = Copyright_LorriVik_g3466._g3514(substring, aliases[key].Replace(".", "::"), key, true, true);
                            }
                        }

                        line = substringStartOnly + substring;
                    }
                }
            }
        }
        else
        {
            // Outside class and interface declarations, every occurrence of each target in the
            // whole line is turned back into its key.
            foreach (string key in aliases.Keys)
            {
                line = Copyright_LorriVik_g3466._g3514(line, aliases[key], key, true, true);

                if (App._g22)
                {
                    line = Copyright_LorriVik_g3466._g3514(line, aliases[key].Replace(".", "::"), key, true, true);
                }
            }
        }
    }

    public bool IsFlaggedItem(string name)
    {
        bool error, preEventsError;
        _g4579 ctrl = Copyright_LorriVik_g3636(name, false, out error, out preEventsError);
        // Either lookup error makes the answer false. Otherwise a null result gives false, and the
        // result's flag decides the rest.
        if (error || preEventsError)
        {
            return false;
        }

        return ctrl != null && ctrl._g462;

    }

    public string GetSignature(string line)
    {
        string identifier, parameters, returnType;
        // The three parsed parts are joined with no separator; a line that fails to parse yields
        // an empty string rather than null.
        if (_g3617(line, out identifier, out parameters, out returnType))
        {
            return identifier + parameters + returnType;
        }
        return "";
    }

    #endregion
}
