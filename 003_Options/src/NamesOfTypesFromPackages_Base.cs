using System;
using System.Collections.Generic;

/// <summary>
/// This static class caches the parts of qualified Java names that follow each package prefix.
/// </summary>
internal static class NamesOfTypesFromPackages_Base
{
    /// <summary>
    /// Keys are the prefixes before each period; values list every distinct remainder cached under
    /// that prefix.
    /// </summary>
    private static readonly Dictionary<string, List<string>> Dictionary = new Dictionary<string, List<string>>();

    public static void Reset()
    {
        Dictionary.Clear();
    }

    /// <summary>
    /// This method gets the cached names that follow the given prefix. For example, after caching "java.util.Stack", the prefix "java" returns
    /// a list containing "util.Stack", and the prefix "java.util" returns a list containing "Stack".
    /// </summary>
    /// <param name="str"> The prefix that the corresponding names are requested for. </param>
    /// <returns> A list of the names that follow the prefix, or null if none are cached. </returns>
    public static List<string> GetTypesCorrespondingToInput(string str)
    {
        // Callers must handle null, since an unknown prefix yields null rather than an empty list.
        if (Dictionary.ContainsKey(str))
            return Dictionary[str];

        return null;
    }

    /// <summary>
    /// This method caches, for each period in the string, the part after the period under the part before it.
    /// </summary>
    /// <param name="str"> The string containing a Java package name and optionally a type name, separated by periods. </param>
    public static void CacheCorrespondance(string str)
    {
        if (str.Length > 0)
        {
            int periodIndex = -1;

            // Each pass starts after the previous period, so "java.util.Stack" caches "util.Stack"
            // under "java" and "Stack" under "java.util". A string without periods caches nothing.
            while ((periodIndex = str.IndexOf('.', periodIndex + 1)) > -1)
            {
                string left = str.Substring(0, periodIndex);

                if (!Dictionary.ContainsKey(left))
					Dictionary.Add(left, new List<string>());

				string right = str.Substring(periodIndex + 1);

                // Repeated caching of the same name leaves no duplicates in the list.
                if (!Dictionary[left].Contains(right))
                    Dictionary[left].Add(right);
			}
        }
    }
}
