/*
 * Collects instance field declarations per class, keyed by the current class name read from
 * _g4000._g3835, and later writes them into the output lines for that class. An empty key holds
 * fields seen outside any class, and everything stays until Reset clears it.
 */
using System;
using System.Collections.Generic;
internal static class InstanceFieldTracker {
    public static void Reset() {
        fieldsByClass.Clear();
    }
    /// <summary>
    /// Inserts after lineIndex a header line, each field in insertion order, then a blank line,
    /// leaving lineIndex on the blank line; a class with no entry adds nothing.
    /// </summary>
    public static void InsertFieldList(List<string> lines, ref int lineIndex, string indent) {
        string className = _g4000._g3835.Copyright_LorriVik_g2981;
        if (fieldsByClass.ContainsKey(className)) {
            lineIndex += 1;
            lines.Insert(lineIndex, indent + "// instance fields found by C# to Python Converter:");
            foreach (string field in fieldsByClass[className]) {
                lineIndex += 1;
                lines.Insert(lineIndex, indent + field);
            }
            lineIndex += 1;
            lines.Insert(lineIndex, "");
        }
    }
    /// <summary>
    /// Trims the field and skips it when that class already holds the same text.
    /// </summary>
    public static void AddField(string field) {
        string className = _g4000._g3835.Copyright_LorriVik_g2981;
        if (!fieldsByClass.ContainsKey(className))
            fieldsByClass.Add(className, new List<string>());
        if (!fieldsByClass[className].Contains(field.Trim()))
            fieldsByClass[className].Add(field.Trim());
    }
    public static bool HasFieldsForCurrentClass {
        get {
            return _g4000._g3835.Copyright_LorriVik_g2981.Length > 0 && fieldsByClass.ContainsKey(_g4000._g3835.Copyright_LorriVik_g2981);
        }
    }
    public static bool HasFieldsOutsideClass {
        get {
            return fieldsByClass.ContainsKey("");
        }
    }
    static readonly Dictionary<string, List<string>> fieldsByClass = new Dictionary<string, List<string>>();
}
