/*
 * Maps C++ standard-library container names such as std::vector to the collection types of the
 * output language, and rewrites code text with that table. The static constructor picks the table
 * once from App flags. ConvertStlTypes replaces the container names and their ::iterator forms
 * with the target type and its iterator name. ConvertIterators later turns those iterator names
 * into the target's own iterator form. The lookup methods walk the same table in order, so where
 * two entries share a target name the first one wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/*
This class holds objects and procedures used for converting the STL/C++ standard library.
*/
internal static class StlConversion
{
    /// <summary>
    /// Filled as a side effect of each StlMapping constructor, one entry per mapping built, so a
    /// target name shared by two mappings is added twice.
    /// </summary>
    private static readonly List<string> _mappedTypeNames;
    public static List<string> MappedTypeNames
    {
        get
        {
            return _mappedTypeNames;
        }
    }

    /// <summary>
    /// One row of the table: the C++ name, the name it becomes, its kind value, and the iterator
    /// type name used by ConvertStlTypes and ConvertIterators.
    /// </summary>
    private class StlMapping
    {
        public StlMapping(string stlName, string targetName, _g3020 kind, string iteratorName)
        {
            StlName = stlName;
            TargetName = targetName;
            Kind = kind;
            IteratorName = iteratorName;
            // Records the target name, passed through _g3245._g3294, in the shared list. This is
            // why the static constructor must create that list before it builds any mapping.
            _mappedTypeNames.Add(_g3245._g3294(targetName));
        }

        public readonly string StlName;
        public readonly string TargetName;
        public readonly _g3020 Kind;
        public readonly string IteratorName;
    }

    /// <summary>
    /// The active table, set once by the static constructor; every public method walks it in order.
    /// </summary>
    private static readonly List<StlMapping> _mappings;
    static StlConversion()
    {
        // Created first because each StlMapping constructor below adds to it.
        _mappedTypeNames = new List<string>();
        // The first flag that is set picks the table and later flags are not checked. When none is
        // set, no branch runs and _mappings stays null.
        if (App._g24) // JAVA
        {
            _mappings = new List<StlMapping>() {
                new StlMapping("std::vector", "java.util.ArrayList", _g3020.STLVector, "java.util.ArrayListIterator"),
                new StlMapping("std::map", "java.util.TreeMap", _g3020.STLMap, "java.util.TreeMapIterator"),
                new StlMapping("std::unordered_map", "java.util.HashMap", _g3020.STLUnorderedMap, "java.util.HashMapIterator"),
                new StlMapping("std::list", "java.util.LinkedList", _g3020.STLLinkedList, "java.util.LinkedListIterator"),
                new StlMapping("std::stack", "java.util.Stack", _g3020.STLStack, "java.util.StackIterator"),
                new StlMapping("std::queue", "java.util.Queue", _g3020.STLQueue, "java.util.QueueIterator"),
                new StlMapping("std::deque", "java.util.LinkedList", _g3020.STLDeque, "java.util.LinkedListIterator"),
                new StlMapping("std::set", "java.util.TreeSet", _g3020.STLSet, "java.util.TreeSetIterator"),
                new StlMapping("std::unordered_set", "java.util.HashSet", _g3020.STLUnorderedSet, "java.util.HashSetIterator")};
        }
        else if (App.Copyright_LorriVik_g26) // Python
        {
            // Only three entries here, so lookups for kinds such as STLSet return "" or
            // _g3020.None for this target. Both map kinds share dict, so GetKind("dict") returns
            // STLMap, the first match.
            _mappings = new List<StlMapping>() {
                new StlMapping("std::vector", "list", _g3020.STLVector, "list_iterator"),
                new StlMapping("std::map", "dict", _g3020.STLMap, "dict_iterator"),
                new StlMapping("std::unordered_map", "dict", _g3020.STLUnorderedMap, "dict_iterator")};
        }
        else if (App._g49) // C#
        {
            _mappings = new List<StlMapping>() {
                new StlMapping("std::vector", "System.Collections.Generic.List", _g3020.STLVector, "System.Collections.Generic.ListIterator"),
                new StlMapping("std::map", "System.Collections.Generic.SortedDictionary", _g3020.STLMap, "System.Collections.Generic.SortedDictionaryIterator"),
                new StlMapping("std::unordered_map", "System.Collections.Generic.Dictionary", _g3020.STLUnorderedMap, "System.Collections.Generic.DictionaryIterator"),
                new StlMapping("std::list", "System.Collections.Generic.LinkedList", _g3020.STLLinkedList, "System.Collections.Generic.LinkedListIterator"),
                new StlMapping("std::stack", "System.Collections.Generic.Stack", _g3020.STLStack, "System.Collections.Generic.StackIterator"),
                new StlMapping("std::queue", "System.Collections.Generic.Queue", _g3020.STLQueue, "System.Collections.Generic.QueueIterator"),
                new StlMapping("std::deque", "System.Collections.Generic.LinkedList", _g3020.STLDeque, "System.Collections.Generic.LinkedListIterator"),
                new StlMapping("std::set", "System.Collections.Generic.SortedSet", _g3020.STLSet, "System.Collections.Generic.SortedSetIterator"),
                new StlMapping("std::unordered_set", "System.Collections.Generic.HashSet", _g3020.STLUnorderedSet, "System.Collections.Generic.HashSetIterator")};
        }
        else if (App._g45)
        {
            // Covers the same three kinds as the branch above, with different iterator names.
            _mappings = new List<StlMapping>() {
                new StlMapping("std::vector", "list", _g3020.STLVector, "ListIterator"),
                new StlMapping("std::map", "dict", _g3020.STLMap, "DictionaryIterator"),
                new StlMapping("std::unordered_map", "dict", _g3020.STLUnorderedMap, "DictionaryIterator")};
        }
    }

    /// <summary>
    /// Passes each C++ name and its target name to _g130._g132, in table order.
    /// </summary>
    public static void RegisterMappings()
    {
        foreach (StlMapping mapping in _mappings)
            _g130._g132(mapping.StlName, mapping.TargetName);
    }

    /// <summary>
    /// Exact, case-sensitive match against target names only; iterator names do not count.
    /// </summary>
    public static bool IsTargetType(string typeName)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (mapping.TargetName == typeName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Appends every target name, repeats included, to the caller's list without checking what it
    /// already holds.
    /// </summary>
    public static void AddTargetTypes(List<string> typeNames)
    {
        foreach (StlMapping mapping in _mappings)
        {
            typeNames.Add(mapping.TargetName);
        }
    }

    /// <summary>
    /// Works in two passes. The first pass, for each mapping, replaces both "std::vector&lt;" and
    /// "std::vector &lt;" with, for Java, "java.util.ArrayList&lt;", and does the same without
    /// std:: when includeUnqualifiedNames is set. The second pass finds each converted type
    /// followed by ::iterator or ::const_iterator and replaces the whole span with the iterator
    /// name and type arguments. It searches for the names the first pass produced, so the first
    /// pass must finish for all mappings before it runs.
    /// </summary>
    public static void ConvertStlTypes(ref string code, bool includeUnqualifiedNames)
    {
        foreach (StlMapping mapping in _mappings)
        {
            code = Copyright_LorriVik_g3076._g3119(code, mapping.StlName + "<", mapping.TargetName + "<", true, true);
            code = Copyright_LorriVik_g3076._g3119(code, mapping.StlName + " <", mapping.TargetName + "<", true, true);

            // Also convert the type when it is written without the std:: prefix.
            if (includeUnqualifiedNames && mapping.StlName.StartsWith("std::", StringComparison.Ordinal))
            {
                // For "std::map" this gives "map".
                string shortName = mapping.StlName.Substring("std::".Length);
                code = Copyright_LorriVik_g3076._g3119(code, shortName + "<", mapping.TargetName + "<", true, true);
                code = Copyright_LorriVik_g3076._g3119(code, shortName + " <", mapping.TargetName + "<", true, true);
                // The unqualified replacements above also hit user declarations such as "class
                // vector<". These two lines put the short name back after class or struct.
                code = Copyright_LorriVik_g3076._g3119(code, "class " + mapping.TargetName + "<", "class " + shortName + "<", true, true);
                code = Copyright_LorriVik_g3076._g3119(code, "struct " + mapping.TargetName + "<", "struct " + shortName + "<", true, true);
            }
        }

        // Replace "::iterator" and "::const_iterator" of a converted type with its iterator class.
        foreach (StlMapping mapping in _mappings)
        {
            // Starts at -1 so the first search begins at index 0; each later search starts one
            // past the last match.
            int typeIndex = -1;

            while ((typeIndex = Copyright_LorriVik_g3076._g3122(code, mapping.TargetName + "<", typeIndex + 1)) > -1)
            {
                // When App._g83 is set the method returns at once, leaving the code with whatever
                // replacements were already made.
                if (App._g83)
                    return;

                // Finds the '<' that ends the matched target name, since the search text is the
                // name followed by '<'.
                int openIndex = code.IndexOf('<', typeIndex);

                int closeIndex = Copyright_LorriVik_g181.Copyright_LorriVik_g211(code, openIndex);
                // A negative closeIndex skips this match and the loop moves on.
                if (closeIndex > -1)
                {
                    int iteratorEnd;
                    bool isIterator;

                    // Checks for the suffix right after the closing '>'. Example: in
                    // "java.util.ArrayList<int>::iterator", typeIndex is 0, openIndex 19 and
                    // closeIndex 23, so iteratorEnd becomes 23 + 10 = 33, the index of the last
                    // 'r'.
                    if (Copyright_LorriVik_g3076._g3100(code, closeIndex + 1, "::iterator", false, false))
                    {
                        iteratorEnd = closeIndex + "::iterator".Length;
                        isIterator = true;
                    }
                    else if (Copyright_LorriVik_g3076._g3100(code, closeIndex + 1, "::const_iterator", false, false))
                    {
                        iteratorEnd = closeIndex + "::const_iterator".Length;
                        isIterator = true;
                    }
                    else
                    {
                        iteratorEnd = -1;
                        isIterator = false;
                    }

                    if (isIterator)
                    {
                        // The text the helper returns for openIndex is wrapped in new angle
                        // brackets after the iterator name.
                        string typeArguments = Copyright_LorriVik_g181.Copyright_LorriVik_g186(code, openIndex);

                        string replacement = mapping.IteratorName + "<" + typeArguments + ">";

                        // Replaces 1 + iteratorEnd - typeIndex characters from typeIndex. In the
                        // example above that is 34, the whole
                        // "java.util.ArrayList<int>::iterator", which becomes
                        // "java.util.ArrayListIterator<" plus the type arguments and ">".
                        code = Copyright_LorriVik_g3076._g3117(code, typeIndex, 1 + iteratorEnd - typeIndex, replacement);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the first vector mapping in the table is compared. The result is false when typeName
    /// differs from its target name or when the table has no vector entry.
    /// </summary>
    public static bool IsVectorType(string typeName)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (mapping.Kind == _g3020.STLVector)
            {
                return mapping.TargetName == typeName;
            }
        }

        return false;
    }

    /// <summary>
    /// Reverse of GetTargetNameFromStl; returns "" when no target name matches. With the Java
    /// table, "java.util.LinkedList" gives "std::list", not "std::deque", because list comes first.
    /// </summary>
    public static string GetStlName(string targetName)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (mapping.TargetName == targetName)
            {
                return mapping.StlName;
            }
        }

        return "";
    }

    /// <summary>
    /// Returns _g3020.None when typeName is not a target name; shared target names resolve to the
    /// first kind listed.
    /// </summary>
    public static _g3020 GetKind(string targetName)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (mapping.TargetName == targetName)
            {
                return mapping.Kind;
            }
        }

        return _g3020.None;
    }

    /// <summary>
    /// Returns "" when the active table has no entry for the kind.
    /// </summary>
    public static string GetTargetName(_g3020 kind)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (mapping.Kind == kind)
            {
                return mapping.TargetName;
            }
        }

        return "";
    }

    public static string GetIteratorName(_g3020 kind)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (mapping.Kind == kind)
            {
                return mapping.IteratorName;
            }
        }

        return "";
    }

    /// <summary>
    /// Matches whole iterator names such as "java.util.ArrayListIterator", not the form with type
    /// arguments.
    /// </summary>
    public static bool IsIteratorType(string typeName)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (mapping.IteratorName == typeName)
            {
                return true;
            }
        }

        return false;
    }

    public static _g3020 GetKindFromIterator(string iteratorName)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (mapping.IteratorName == iteratorName)
            {
                return mapping.Kind;
            }
        }

        return _g3020.None;
    }

    public static string GetTargetNameFromStl(string stlName)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (mapping.StlName == stlName)
            {
                return mapping.TargetName;
            }
        }

        return "";
    }

    /// <summary>
    /// Tests only for the vector target followed by its generic opener. That opener is "(Of " when
    /// App._g25 is set, as in List(Of Integer), and "&lt;" otherwise.
    /// </summary>
    public static bool ContainsVectorType(string code)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (mapping.Kind == _g3020.STLVector)
            {
                if (App._g25)
                {
                    return code.Contains(mapping.TargetName + "(Of ");
                }
                else
                {
                    return code.Contains(mapping.TargetName + "<");
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Turns the iterator names written by ConvertStlTypes into the target's own form, so it must
    /// run after that method. The App flags are checked inside the loop, once per mapping.
    /// </summary>
    public static void ConvertIterators(ref string code)
    {
        foreach (StlMapping mapping in _mappings)
        {
            if (App._g24)
            {
                // Example: "java.util.ArrayListIterator" becomes "java.util.Iterator". The search
                // text is TargetName plus "Iterator", which equals the IteratorName values of the
                // Java table.
                code = Copyright_LorriVik_g3076._g3119(code, mapping.TargetName + "Iterator", "java.util.Iterator", true, true);
                code = Copyright_LorriVik_g3076._g3119(code, "java.util.Queue", "java.util.LinkedList", true, true);
            }
            else if (App._g23 || App._g45)
            {
                // Starts at -1 so the first search begins at 0. Example:
                // "System.Collections.Generic.ListIterator<int>" becomes
                // "System.Collections.Generic.List<int>.Enumerator", with the type arguments
                // copied, brackets included, from openIndex through closeIndex.
                int index = -1;

                while ((index = Copyright_LorriVik_g3076._g3123(code, mapping.IteratorName, index + 1, true)) > -1)
                {
                    if (App._g83)
                        return;

                    // Only names followed directly by '<' are rewritten; a bare iterator name is
                    // left and the search moves on.
                    if (Copyright_LorriVik_g3076._g3138(code, index + mapping.IteratorName.Length) == '<')
                    {
                        int openIndex = code.IndexOf('<', index);

                        int closeIndex = Copyright_LorriVik_g181.Copyright_LorriVik_g211(code, openIndex);
                        string typeArguments = code.Substring(openIndex, 1 + closeIndex - openIndex);
                        code = Copyright_LorriVik_g3076._g3117(code, index, 1 + closeIndex - index, mapping.TargetName + typeArguments + ".Enumerator");
                    }
                }
            }
            else if (App._g25)
            {
                int index = -1;

                while ((index = Copyright_LorriVik_g3076._g3123(code, mapping.IteratorName, index + 1, true)) > -1)
                {
                    if (App._g83)
                        return;

                    // In this branch the name must be followed by '(' instead. The parenthesised
                    // arguments, closed by a different helper, are copied whole before
                    // ".Enumerator".
                    if (Copyright_LorriVik_g3076._g3138(code, index + mapping.IteratorName.Length) == '(')
                    {
                        int openIndex = code.IndexOf('(', index);

                        int closeIndex = Copyright_LorriVik_g181._g189(code, openIndex);
                        string typeArguments = code.Substring(openIndex, 1 + closeIndex - openIndex);
                        code = Copyright_LorriVik_g3076._g3117(code, index, 1 + closeIndex - index, mapping.TargetName + typeArguments + ".Enumerator");
                    }
                }
            }
        }
    }
}
