/*
 * Shared helpers for conversion: classifying file names, deciding whether identifiers may become
 * properties, and looking up known types, enums, methods, member actions and properties. Most
 * lookups ask the `_g4670._g4317` registry first and a second registry after it, and return the
 * first hit. The object-method and no-argument name sets are built once in the static constructor
 * and compare case-insensitively when App._g25 is set. Known-type and known-enum answers,
 * including negative ones, stay cached until ClearCaches empties them. ParseNumericEntry splits a
 * small numeric entry into parts, and the Update methods push member-access details into the
 * registry for interface members and derived types.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class SharedPublicMethods
{
    #region Private Fields

    /// <summary>
    /// Looked up by IsObjectMethodName; its comparer is chosen in the static constructor.
    /// </summary>
    private static readonly HashSet<string> _objectMethodNames;

    private static readonly HashSet<string> _noArgumentMethodNames;

    /// <summary>
    /// Both caches store true and false results, keyed by the name after "::" has been normalized.
    /// </summary>
    private static readonly Dictionary<string, bool> _knownTypeCache;
    private static readonly Dictionary<string, bool> _knownEnumCache;
    #endregion

    static SharedPublicMethods()
    {
        _knownTypeCache = new Dictionary<string, bool>();
        _knownEnumCache = new Dictionary<string, bool>();

        // Both branches hold the same names and differ only in the comparer, which is
        // case-insensitive here.
        if (App._g25) /*VB*/
        {
            _objectMethodNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "GetType",
                "GetHashCode",
                "ToString",
                "ReferenceEquals",
                "Equals",
                "MemberwiseClone",
            };

            _noArgumentMethodNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "Clone",
                "GetObject",
                /*Protected method that belongs to System.Object*/
                "MemberwiseClone"
            };
        }
        else
        {
            _objectMethodNames = new HashSet<string>
            {
                "GetType",
                "GetHashCode",
                "ToString",
                "ReferenceEquals",
                "Equals",
                "MemberwiseClone",
            };

            _noArgumentMethodNames = new HashSet<string>
            {
                "Clone",
                "GetObject",
                /*Protected method that belongs to System.Object*/
                "MemberwiseClone"
            };
        }
    }

    public static void ClearCaches()
    {
        _knownTypeCache.Clear();
        _knownEnumCache.Clear();
    }

    public static bool IsDesignerFile(string fileName)
    {
        // Returns false for an empty name, and also for the Application, Settings and Resources
        // designer names even when they match the general ".designer" test.
        return fileName.Length > 0 && (_g1083._g1092(fileName, ".designer" + App._g90) && !_g1083._g1092(fileName, "Application.Designer" + App._g90) && !_g1083._g1092(fileName, "Settings.Designer" + App._g90) && !_g1083._g1092(fileName, "Resources.Designer" + App._g90));
    }

    public static bool IsAspNetCodeFile(string fileName)
    {
        if (fileName.Length == 0)
        {
            return false;
        }

        // A result greater than -1 from any of the six marker searches, each starting at index 0,
        // counts as a match.
        if (Copyright_LorriVik_g3466._g3519(fileName, ".aspx.", 0, false, false) > -1 || Copyright_LorriVik_g3466._g3519(fileName, ".asax.", 0, false, false) > -1 || Copyright_LorriVik_g3466._g3519(fileName, ".ashx.", 0, false, false) > -1 || Copyright_LorriVik_g3466._g3519(fileName, ".asmx.", 0, false, false) > -1 || Copyright_LorriVik_g3466._g3519(fileName, ".ascx.", 0, false, false) > -1 || Copyright_LorriVik_g3466._g3519(fileName, ".master.", 0, false, false) > -1)
        {
            return true;
        }

        return false;
    }

    /*This method checks specific cases where an identifier should not be converted to a property.*/
    public static bool CanConvertToProperty(string line, string name, int position)
    {
        if (App._g28) /*C#*/
        {
            // Requires position to be no larger than line.Length, otherwise Substring throws. The
            // text before the identifier is passed through `_g1083._g1084` and tested against
            // "typeof("; when the test passes, the identifier is left unconverted.
            if (_g1083.Copyright_LorriVik_g1091(_g1083._g1084(line.Substring(0, position)), "typeof("))
            {
                return false;
            }
        }
        else if (App._g25 /*VB*/ && _g1083.Copyright_LorriVik_g1091(_g1083._g1084(line.Substring(0, position)), "GetType("))
        {
            return false;
        }

        // startIndex is the first character after the name; the dot check also needs at least one
        // character after the dot.
        int startIndex = position + name.Length;
        if (startIndex + 1 < line.Length && line[startIndex] == '.' /*Java and C# Enums: variableName.forValue(...), variableName.valueOf(...).*/)
        {
            string identifier = _g3047._g3057(line, startIndex + 1);
            if (App._g23) /*Java*/
            {
                if (identifier == "forValue" || identifier == "valueOf")
                {
                    return false;
                }
            }

            // index points just past the member that follows the dot. If that member is neither
            // called nor indexed, false is returned unless it is one of the listed members. For
            // example, "x.Foo + 1" gives false, while a line ending in "x.Foo" reaches the line
            // end and gives true.
            int index = startIndex + 1 + identifier.Length;
            if (index < line.Length && line[index] != '(' && line[index] != '[')
            {
                // When App._g23 is set, getValue and compareTo are also let through.
                if (!App._g23 || (identifier != "getValue" && identifier != "compareTo")) //Java's Explicitly-Defined Enum
                {
                    if (identifier != "HasFlag" && identifier != "HasValue" && identifier != "CompareTo" && identifier != "Equals" && identifier != "GetHashCode" && identifier != "GetType" && identifier != "GetTypeCode" && identifier != "ToString")
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    public static List<_g3448> GetMemberActions(string qualifier, int depth, string memberName)
    {
        try
        {
            // An empty qualifier gives just the member name; qualifier "a" with member "b" gives
            // "a.b".
            string name = (qualifier.Length > 0 ? qualifier + "." : "") + memberName;
            // Three lookups are tried in order and the first hit is returned. Any exception is
            // swallowed and ends in null.
            _g4602 action_class = _g4670._g4317._g3569(name, depth);

            if (action_class != null)
            {
                return action_class._g1072;
            }

            if (Copyright_LorriVik_g4316._g4317.Copyright_LorriVik_g126(name, depth, out List<_g3448> el))
            {
                return el;
            }

            if (Copyright_LorriVik_g4316._g4317._g127(name, depth, out List<_g3448> el2))
            {
                return el2;
            }
        }
        catch
        {
        }
        return null;
    }


    public static bool IsKnownMethod(string name, out bool hasMultiple)
    {
        // hasMultiple comes from whichever registry matches first, and is false when neither
        // matches.
        if (_g4670._g4317.Copyright_LorriVik_g146(name, out bool multiple))
        {
            hasMultiple = multiple;
            return true;
        }
        if (Copyright_LorriVik_g4316._g4317.Copyright_LorriVik_g146(name, out bool multi))
        {
            hasMultiple = multi;
            return true;
        }
        hasMultiple = false;
        return false;
    }

    public static bool HasProperties(string typeName, int depth)
    {
        // A true result from `_g3930._g4002` ends the check at once with false.
        if (_g3930._g4002(typeName))
        {
            return false;
        }

        if (App._g25) /*VB*/
        {
            /*VB generic type: strip the type arguments*/
            int indexOf = _g1083._g1094(typeName, "(Of ");
            if (indexOf > -1)
            {
                // Cuts generic arguments, so "List(Of Integer)" becomes "List"; TrimEnd with an
                // empty array removes trailing whitespace.
                typeName = typeName.Substring(0, indexOf).TrimEnd(new char[] { });
            }
        }
        else if (App._g28)
        {
            // In the App._g28 case typeName is adjusted in place by `_g3019._g3029` before the
            // lookup.
            _g3019._g3029(ref typeName);
        }

        string baseName = Copyright_LorriVik_g3641._g3688(typeName);
        // Each registry receives both the adjusted full name and the base name derived from it.
        if (_g4670._g4317._g128(typeName, baseName, depth))
        {
            return true;
        }
        else if (Copyright_LorriVik_g4316._g4317._g128(typeName, baseName, depth))
        {
            return true;
        }

        return false;
    }

    public static List<_g860> GetProperties(string typeName, int depth)
    {
        if (App._g25) /*VB*/
        {
            /*VB generic type: strip the type arguments*/
            int indexOf = _g1083._g1094(typeName, "(Of ");
            if (indexOf > -1)
            {
                typeName = typeName.Substring(0, indexOf).TrimEnd(new char[] { });
            }
        }
        else if (App._g28) /*C#*/
        {
            _g3019._g3029(ref typeName);
        }

        string baseName = Copyright_LorriVik_g3641._g3688(typeName);
        // The pattern match skips a null result, so the second registry is asked only when the
        // first returns no list.
        if (_g4670._g4317._g129(typeName, baseName, depth) is List<_g860> properties_list)
        {
            return properties_list;
        }

        if (Copyright_LorriVik_g4316._g4317._g129(typeName, baseName, depth) is List<_g860> properties_list2)
        {
            return properties_list2;
        }

        return null;
    }

    public static bool ContainsNoArgumentMethodCall(string text)
    {
        foreach (string mname in _noArgumentMethodNames)
        {
            // Searches for "Clone()", "GetObject()" and "MemberwiseClone()" in the text and stops
            // at the first hit.
            if (Copyright_LorriVik_g3466._g3497(text, -1, mname + "()", false, false, true))
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsNoArgumentMethodName(string name)
    {
        return _noArgumentMethodNames.Contains(name);
    }

    public static bool IsObjectMethodName(string name)
    {
        return _objectMethodNames.Contains(name);
    }

    public static bool IsDictionaryType(string typeName)
    {
        // The comparison is exact and case-sensitive, so a name that still carries type arguments,
        // such as "Dictionary<int,string>", gives false.
        if (typeName == "Dictionary" || typeName == "System.Collections.Generic.Dictionary" || typeName == "IDictionary" || typeName == "System.Collections.Generic.IDictionary" || typeName == "SortedDictionary" || typeName == "System.Collections.Generic.SortedDictionary")
        {
            return true;
        }
        return false;
    }

    public static bool IsKnownEnum(string typeName)
    {
        if (App._g22) /*C++*/
        {
            // The App._g22 case replaces "::" with ".", so "A::B" and "A.B" share one cache entry.
            typeName = typeName.Replace("::", ".");
        }

        if (_knownEnumCache.TryGetValue(typeName, out bool found))
        {
            return found;
        }

        if (_g4670._g4317._g138(typeName))
        {
            _knownEnumCache.Add(typeName, true);
            return true;
        }
        if (Copyright_LorriVik_g4316._g4317._g138(typeName))
        {
            _knownEnumCache.Add(typeName, true);
            return true;
        }

        // A negative result is cached too, so a name registered later still reads as unknown until
        // ClearCaches runs.
        _knownEnumCache.Add(typeName, false);
        return false;
    }

    public static bool IsKnownType(string typeName)
    {
        if (App._g22) /*C++*/
        {
            typeName = typeName.Replace("::", ".");
        }

        if (_knownTypeCache.TryGetValue(typeName, out bool found))
        {
            return found;
        }

        if (_g4670._g4317._g133(typeName))
        {
            _knownTypeCache.Add(typeName, true);
            return true;
        }
        if (Copyright_LorriVik_g4316._g4317._g133(typeName))
        {
            _knownTypeCache.Add(typeName, true);
            return true;
        }

        _knownTypeCache.Add(typeName, false);
        return false;
    }

    public static void UpdateProperties(string typeName, string value, int depth)
    {
        // Acts only when the lookup yields a list, and then hands the same value to every property
        // in it.
        if (_g1173._g975(GetProperties(typeName, depth), null) is List<_g860> plist)
        {
            foreach (_g860 prop in plist)
            {
                prop._g865(value);
            }
        }
    }

    public static void ParseNumericEntry(string text, out bool hasLeadingZero, out int index, out string digits, out string lengthDigits, out bool isNegative, out char typeCode)
    {
        hasLeadingZero = false;
        index = -1;
        digits = "";
        lengthDigits = "";
        typeCode = '\0';
        isNegative = false;

        // The first loop reads a leading index. Digits that run to the end use the whole text; a
        // ',' stops the index and is removed with it; a ':' stops the index but stays in the text.
        // Any other character ends the loop with index at -1 and the text unchanged.
        for (int i = 0; i < text.Length; ++i)
        {
            if (char.IsWhiteSpace(text[i]))
            {
                continue;
            }

            if (char.IsDigit(text[i]))
            {
                if (i != text.Length - 1)
                {
                    continue;
                }
                else
                {
                    index = _g3313._g3340(text.Substring(0, i + 1));
                    text = text.Remove(0, i + 1);
                    break;
                }
            }
            if (text[i] == ',')
            {
                index = _g3313._g3340(text.Substring(0, i));
                text = text.Remove(0, i + 1);
                break;
            }

            if (text[i] == ':')
            {
                index = _g3313._g3340(text.Substring(0, i));
                text = text.Remove(0, i);
                break;
            }

            break;
        }
        bool first_time_member = true;
        bool colon_found = false;
        bool data_type_found = false;

        // For example, "0,-5:d10" leaves "-5:d10" after the first loop, which gives isNegative
        // true, digits "5", typeCode 'd' and lengthDigits "10". The ':' ends the leading number
        // and sets colon_found, the next character becomes typeCode, and the digits after it form
        // lengthDigits.
        for (int i = 0; i < text.Length; ++i)
        {
            if (!char.IsWhiteSpace(text[i]))
            {
                if (first_time_member)
                {
                    if (text[i] == '-')
                    {
                        isNegative = true;
                        continue;
                    }

                    if (char.IsDigit(text[i]))
                    {
                        digits += text[i].ToString();
                    }
                    else
                    {
                        first_time_member = false;
                    }
                }
                else if (data_type_found)
                {
                    /*looking for the array length*/
                    if (char.IsDigit(text[i]))
                    {
                        lengthDigits += text[i].ToString();
                    }
                    else
                    {
                        data_type_found = false;
                    }
                }
                else if (colon_found)
                {
                    // A '0' right after the colon ends parsing. If the `_g3506` check on the rest
                    // passes, only hasLeadingZero is set. Otherwise typeCode becomes 'd', digits
                    // becomes "0", and lengthDigits counts the characters from that '0' to the
                    // end.
                    if (text[i] == '0')
                    {
                        if (Copyright_LorriVik_g3466.Copyright_LorriVik_g3506(text.Substring(i), "0"))
                        {
                            hasLeadingZero = true;
                            return;
                        }

                        int size_of_array = text.Length - i;
                        typeCode = 'd';
                        digits = "0";
                        lengthDigits = size_of_array.ToString();
                        return;
                    }
                    else
                    {
                        colon_found = false;
                        data_type_found = true;

                        typeCode = text[i];

                        continue;
                    }
                }

                if (text[i] == ':')
                {
                    colon_found = true;
                }
            }
        }
    }

    public static void UpdateInterfaceMemberAccess(string memberName, string typeName, string qualifier)
    {
        _g4602 current = _g4670._g4317._g3567;

        // Acts only while the registry's current type is an interface, and not when typeName names
        // that same interface.
        if (current == null || current._g294 != _g447.InterfaceType)
        {
            return;
        }

        if (current._g554 == typeName)
        {
            return;
        }

        // The depth comes from the qualifier, or is 0 when the qualifier is empty; an unknown
        // member ends the update.
        int depthOfProperty = qualifier.Length > 0 ? _g3019._g3028(qualifier) : 0;
        _g4602 property = _g4670._g4317._g3568(memberName, depthOfProperty);

        if (property == null)
        {
            return;
        }
        string text_between = _g4548._g4317._g3423;
        string member_access = _g4548._g4317._g3420;
        // The member's entry is updated twice, in this order, with the interface's identifiers and
        // the current member-access and in-between text.
        _g4670._g4317._g4679(property._g297, text_between, member_access, current._g554);
        _g4670._g4317._g147(property._g297, null, current._g554, current.Copyright_LorriVik_g296, member_access, text_between);
    }

    public static void UpdateDerivedTypes(_g4602 type)
    {
        if (type == null)
        {
            return;
        }
        // Null and interface types are skipped; only concrete types propagate to the types derived
        // from them.
        if (type._g294 == _g447.InterfaceType)
        {
            return;
        }

        bool first_time = true;
        foreach (_g4602 derived_type in _g4670._g4317._g3638(type))
        {
            List<string> overridden_field;
            // Only the first derived type passes its own list field; every later one passes null.
            if (first_time)
            {
                overridden_field = derived_type.Copyright_LorriVik_g1071;
                first_time = false;
            }
            else
            {
                overridden_field = null;
            }
            _g4670._g4317._g147(derived_type._g297, overridden_field, type._g554, type.Copyright_LorriVik_g296, _g4548._g4317._g3420, _g4548._g4317._g3423);
        }
    }
}
