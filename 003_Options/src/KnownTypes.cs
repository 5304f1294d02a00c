/*
 * Holds the shared set of type names that KeywordHighlighter colours as types, and fills it from
 * code lines. Reset clears the set and seeds it with names chosen by the current source and target
 * languages. The Add methods pull candidate type names out of a line (generic arguments, names
 * after the language's new keyword, cast types) and pass each through AddType, which reduces it to
 * a base name and filters it. Because the set is static, its contents carry over from line to line
 * until Reset is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

static class KnownTypes
{
    public static readonly HashSet<string> TypeNames = new HashSet<string>();

    /// <summary>
    /// context is not used, and the name goes in directly, without the filters AddType applies.
    /// </summary>
    public static void AddTypeName(string context, string typeName)
    {
        TypeNames.Add(typeName);
    }
    public static void AddType(string typeName)
    {
        // When App.CollectTypeNames is off, nothing is added.
        if (!App.CollectTypeNames)
            return;
    
        if (typeName.Length > 0)
        {
            string value = TypeNameHelper.GetBaseTypeName(typeName);
            // Only non-empty base names that are not language keywords are stored; HashSet also
            // ignores a name that is already present.
            if (value.Length > 0 && !TypeNames.Contains(value) && !LanguageKeywords.IsKeyword(value))
                TypeNames.Add(value);
        }
    }
    public static void Reset()
    {
        TypeNames.Clear();
        // The Globals, Python-target and Java-target seeds can all apply together, but the last
        // three groups form an else-if chain, so at most one of the C++-source, Java-source or
        // C#-target lists is added.
        if (App.UsesGlobalsClass)
        {
            GlobalsRegistry.Reset();
            TypeNames.Add("Globals");
        }
        if (App.TargetIsPython)
        {
            TypeNames.Add("bool");
            TypeNames.Add("float");
            TypeNames.Add("int");
            TypeNames.Add("range");
            TypeNames.Add("str");
            TypeNames.Add("dict");
            TypeNames.Add("list");
            TypeNames.Add("math");
        }
        if (App.TargetIsJava)
        {
            TypeNames.Add("Object");
            TypeNames.Add("String");
            TypeNames.Add("Byte");
            TypeNames.Add("Short");
            TypeNames.Add("Integer");
            TypeNames.Add("Long");
            TypeNames.Add("Double");
            TypeNames.Add("Float");
            TypeNames.Add("Boolean");
            TypeNames.Add("Character");
        }
        if (App.SourceIsCPlusPlus)
        {
            TypeNames.Add("wstring");
            TypeNames.Add("string");
            TypeNames.Add("u16string");
            TypeNames.Add("u32string");
            TypeNames.Add("vector");
            TypeNames.Add("scoped_lock");
        }
        else if (App.SourceIsJava)
        {
            TypeNames.Add("ArrayList");
            TypeNames.Add("HashMap");
            TypeNames.Add("TreeMap");
            TypeNames.Add("LinkedList");
            TypeNames.Add("Stack");
            TypeNames.Add("Queue");
            TypeNames.Add("TreeSet");
            TypeNames.Add("HashSet");
        }
        else if (App.TargetIsCSharp)
        {
            TypeNames.Add("List");
            TypeNames.Add("Dictionary");
            TypeNames.Add("KeyValuePair");
            TypeNames.Add("FileStream");
            TypeNames.Add("Encoding");
            TypeNames.Add("InnerEnum");
            TypeNames.Add("Obsolete");
            TypeNames.Add("Serializable");
            TypeNames.Add("NonSerialized");
            TypeNames.Add("ArgumentException");
            TypeNames.Add("BindingFlags");
            TypeNames.Add("FileMode");
            TypeNames.Add("FileAccess");
        }
    }
    public static void AddGenericArgumentTypes(string line)
    {
        int num = -1;
        // Every '<' found by the code-aware search starts its own pass, so nested generic brackets
        // are read in later passes as well as within the outer one.
        while ((num = TextSearch.IndexOfCode(line, '<', num + 1)) > -1)
        {
            // A '<' with no closing bracket found is skipped.
            int num2 = BracketHelper.FindClosingBracket(line, num);
            if (num2 > -1)
            {
                string text = BracketHelper.GetInnerText(line, num, num2);
                if (text.Length > 0)
                {
                    foreach (string argument in TextSearch.SplitOutsideBrackets(text, ',', false))
                    {
                        string typeTemp = TypeParser.ReadTypeName(argument, 0);
                        if (typeTemp.Length > 0)
                            AddType(typeTemp);
                    }
                }
            }
        }
    }
    public static void AddTypesAfterKeyword(string line)
    {
        int num = -1;
        while ((num = TextSearch.IndexOfWord(line, LanguageKeywords.NewKeyword, num + 1, true)) > -1)
        {
            // The type is read from the character right after the keyword, and a keyword at the
            // very end of the line is skipped.
            int num2 = num + LanguageKeywords.NewKeyword.Length;
            if (num2 < line.Length)
            {
                string typeTemp = TypeParser.ReadTypeName(line, num2);
                if (typeTemp.Length > 0)
                    AddType(typeTemp);
            }
        }
    }
    public static void AddCastTypes(string line)
    {
        int num = -1;
        // Every '(' is tried as a possible cast, and only the first part from SplitTypeName is
        // registered. line is a parameter here, so any change TryParseCast makes through ref stays
        // local to this method.
        while ((num = TextSearch.IndexOfCode(line, '(', num + 1)) > -1)
        {
            int index;
            string castText;
            string remainder;
            if (CastParser.TryParseCast(ref line, num, out index, out castText, out remainder))
            {
                string value;
                string text;
                string text2;
                TypeNameHelper.SplitTypeName(castText, out value, out text, out text2);
                AddType(value);
            }
        }
    }
}
