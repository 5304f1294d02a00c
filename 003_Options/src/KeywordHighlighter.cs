/*
 * Finds character ranges on one line for syntax colouring: known type names, keywords, module or
 * include names, and preprocessor directives. FindRanges runs the type search against the shared
 * KnownTypes.TypeNames set, then the keyword search against the given set plus language-specific
 * multi-word and contextual keywords, then the directive pass, which may add to the keyword list
 * as well as filling the name and directive lists. Each range is a start index and a length within
 * the line. The type and keyword searches check App.CancelRequested and stop adding ranges once it
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class KeywordHighlighter
{
    public static void FindRanges(HashSet<string> keywords, string line, CodeLanguage language, List<string> directives, out List<TextRange> keywordRanges, out List<TextRange> typeRanges, out List<TextRange> nameRanges, out List<TextRange> directiveRanges)
    {
        typeRanges = FindTypeRanges(line, language);
    
        keywordRanges = FindKeywordRanges(keywords, line, language);
    
        nameRanges = new List<TextRange>();
        directiveRanges = new List<TextRange>();
        // The directive pass receives keywordRanges so C++ import, export and module keywords land
        // in the same list as the regular keywords.
        AddDirectiveRanges(line, language, directives, keywordRanges, nameRanges, directiveRanges);
    }
    static List<TextRange> FindTypeRanges(string line, CodeLanguage language)
    {
        List<TextRange> index = new List<TextRange>();
        foreach (string value in KnownTypes.TypeNames)
        {
            // The plain IndexOf is a cheap pre-check; only names present somewhere on the line get
            // the slower code-aware scan.
            if (line.IndexOf(value) != -1)
            {
                int num = 0;
                while ((num = TextSearch.IndexOfCode(line, value, num, false, true)) > -1)
                {
                    // On cancel, the ranges found so far are returned.
                    if (App.CancelRequested)
                        return index;
                    // A name right after "->" in C++-preprocessor mode is a member access, and in
                    // Visual Basic a name after '[' is a bracketed identifier, so both are skipped
                    // by moving past the name.
                    if (App.UsesCPlusPlusPreprocessor && num - 2 > 0 && line.Substring(num - 2, 2) == "->")
                        num += value.Length;                
                    else if (language == CodeLanguage.VisualBasicCode && num > 0 && line[num - 1] == '[')
                        num += value.Length;
                    else
                    {
                        // Outside Visual Basic, a type name followed by '(' is treated as a
                        // constructor or destructor declaration and skipped when it starts the
                        // line, when the text before it contains '~', for C++ source when that
                        // prefix is only whitespace or has a single ':' without "::", and
                        // otherwise when the prefix is exactly an access modifier, with the
                        // internal forms only for C#. E.g. "public Foo(" is skipped, while "x =
                        // Foo(" is highlighted.
                        if (language != CodeLanguage.VisualBasicCode)
                        {
                            int num2 = num + value.Length;
                            if (TextSearch.NextNonSpaceChar(line, num2) == '(')
                            {
                                if (num == 0)
                                {
                                    num += value.Length;
                                    continue;
                                }
                                string prefix = line.Substring(0, num).Trim();
                                if (StringHelper.ContainsChar(prefix, '~'))
                                {
                                    num += value.Length;
                                    continue;
                                }
                                if (App.SourceIsCPlusPlus)
                                {
                                    if (prefix.Length == 0)
                                    {
                                        num += value.Length;
                                        continue;
                                    }
                                    if (StringHelper.ContainsChar(prefix, ':') && !StringHelper.ContainsText(prefix, "::"))
                                    {
                                        num += value.Length;
                                        continue;
                                    }
                                }
                                else if (prefix == "public" || prefix == "private" || prefix == "protected" || (language == CodeLanguage.CSharpCode && (prefix == "internal" || prefix == "protected internal")))
                                {
                                    num += value.Length;
                                    continue;
                                }
                            }
                        }
                        // Each accepted match is added and the scan moves past it, so overlapping
                        // hits of the same name are not found.
                        index.Add(new TextRange(num, value.Length));
                        num += value.Length;
                    }
                }
            }
        }
        return index;
    }
    static List<TextRange> FindKeywordRanges(HashSet<string> keywords, string line, CodeLanguage language)
    {
        List<TextRange> index = new List<TextRange>();
        // Every entry of the caller's set is searched first; the language blocks below then add
        // phrases and contextual words, so a word that is also in the set can get more than one
        // range.
        foreach (string value in keywords)
            AddKeywordRanges(index, line, value, language);
        if (language == CodeLanguage.VisualBasicCode)
        {
            // Multi-word Visual Basic phrases are searched as whole strings so one range covers
            // both words.
            AddKeywordRanges(index, line, "Async Function", language);
            AddKeywordRanges(index, line, "Async Sub", language);
            AddKeywordRanges(index, line, "Iterator Function", language);
            AddKeywordRanges(index, line, "Iterator Property", language);
            AddKeywordRanges(index, line, "Custom Event", language);
            // These three phrases are added only when the source language is Visual Basic, not
            // merely when this line is Visual Basic code.
            if (App.SourceIsVisualBasic)
            {
                AddKeywordRanges(index, line, "ReDim Preserve", language);
                AddKeywordRanges(index, line, "Do Until", language);
                AddKeywordRanges(index, line, "Loop Until", language);
            }
            // Key is highlighted only when the line shows an anonymous-type context or starts with
            // "Key ".
            if (line.Contains("Key .") || line.Contains("New With") || TextSearch.StartsWithAt(line, 0, "Key ", true, false, true))
                AddKeywordRanges(index, line, "Key", language);
            // Option lines are matched only when the whole line is exactly the statement, and the
            // whole line then becomes one range.
            if (line == "Option Strict Off")
                AddKeywordRanges(index, line, line, language);
            // Query keywords are contextual, so most groups are searched only when companion words
            // hint at a query: From needs "In ", Order By brings Ascending and Descending, and
            // Join with On brings the join group; failing that, a Group/By or Into Group form
            // brings Group, By and Into. Where is always searched.
            if (line.Contains("In "))
                AddKeywordRanges(index, line, "From", language);
            AddKeywordRanges(index, line, "Where", language);
            if (line.Contains("Order By"))
            {
                AddKeywordRanges(index, line, "Order By", language);
                AddKeywordRanges(index, line, "Ascending", language);
                AddKeywordRanges(index, line, "Descending", language);
            }
            if (line.Contains("Join ") && line.Contains("On "))
            {
                AddKeywordRanges(index, line, "Join", language);
                AddKeywordRanges(index, line, "Group", language);
                AddKeywordRanges(index, line, "By", language);
                AddKeywordRanges(index, line, "Into", language);
                AddKeywordRanges(index, line, "Equals", language);
            }
            else if (line.Contains("Group ") && line.Contains("By ") || (line.Contains("Into ") && line.Contains(" = Group") || line.Contains("Into Group")))
            {
                AddKeywordRanges(index, line, "Group", language);
                AddKeywordRanges(index, line, "By", language);
                AddKeywordRanges(index, line, "Into", language);
            }
            if (line == "Option Infer On")
                AddKeywordRanges(index, line, line, language);
            // "From {" is the collection-initializer form, which also highlights From.
            if (line.Contains("From {"))
                AddKeywordRanges(index, line, "From", language);
        }
        if (language == CodeLanguage.CSharpCode)
        {
            // "record class" is matched only when App.AllowRecordClass is set.
            if (App.AllowRecordClass)
                AddKeywordRanges(index, line, "record class", language);
            // async is searched only on lines starting with an access modifier.
            if (TextSearch.StartsWithAt(line, 0, "public", true, false, true) || TextSearch.StartsWithAt(line, 0, "private", true, false, true) || TextSearch.StartsWithAt(line, 0, "internal", true, false, true) || TextSearch.StartsWithAt(line, 0, "protected", true, false, true))
                AddKeywordRanges(index, line, "async", language);
            AddKeywordRanges(index, line, "yield break", language);
            AddKeywordRanges(index, line, "yield return", language);
            // C# query keywords follow the same pattern: where, select and let are always
            // searched, while from, orderby, the join group and the group/by group depend on
            // companion words; into alone is added for "select " lines that match neither group.
            if (line.Contains(" in"))
                AddKeywordRanges(index, line, "from", language);
            AddKeywordRanges(index, line, "where", language);
            AddKeywordRanges(index, line, "select", language);
            AddKeywordRanges(index, line, "let", language);
            if (line.Contains("orderby"))
            {
                AddKeywordRanges(index, line, "orderby", language);
                AddKeywordRanges(index, line, "ascending", language);
                AddKeywordRanges(index, line, "descending", language);
            }
            if (line.Contains("join ") && line.Contains("on "))
            {
                AddKeywordRanges(index, line, "join", language);
                AddKeywordRanges(index, line, "on", language);
                AddKeywordRanges(index, line, "group", language);
                AddKeywordRanges(index, line, "by", language);
                AddKeywordRanges(index, line, "into", language);
                AddKeywordRanges(index, line, "equals", language);
            }
            else if (line.Contains("group ") && line.Contains("by "))
            {
                AddKeywordRanges(index, line, "group", language);
                AddKeywordRanges(index, line, "by", language);
                AddKeywordRanges(index, line, "into", language);
            }
            else if (line.Contains("select "))
                AddKeywordRanges(index, line, "into", language);
            // when is highlighted only on lines starting with catch, as in an exception filter.
            if (TextSearch.StartsWithAt(line, 0, "catch", true, false, true))
                AddKeywordRanges(index, line, "when", language);
            // Accessors with a modifier are matched as phrases. A bare get or set counts only when
            // the trimmed line is exactly that word, and partial is checked only on other lines,
            // and only when the line also contains "class ", "struct " or "interface ".
            AddKeywordRanges(index, line, "private get", language);
            AddKeywordRanges(index, line, "public get", language);
            AddKeywordRanges(index, line, "internal get", language);
            AddKeywordRanges(index, line, "protected get", language);
            AddKeywordRanges(index, line, "private set", language);
            AddKeywordRanges(index, line, "public set", language);
            AddKeywordRanges(index, line, "internal set", language);
            AddKeywordRanges(index, line, "protected set", language);
            if (line.Trim() == "get")
                AddKeywordRanges(index, line, "get", language);
            else if (line.Trim() == "set")
                AddKeywordRanges(index, line, "set", language);
            else if (line.Contains("partial "))
            {
                if (line.Contains("class ") || line.Contains("struct ") || line.Contains("interface "))
                    AddKeywordRanges(index, line, "partial", language);
            }
        }
        return index;
    }
    static void AddKeywordRanges(List<TextRange> ranges, string line, string keyword, CodeLanguage language)
    {
        // The pre-check skips the word search when the keyword text is absent.
        if (line.IndexOf(keyword) == -1)
            return;
    
        int num = 0;
        while ((num = TextSearch.IndexOfWord(line, keyword, num, true)) > -1)
        {
            if (App.CancelRequested)
                return;
            // In Visual Basic a match preceded by '[' is a bracketed identifier and gets no range,
            // but the scan still moves past it.
            if (language != CodeLanguage.VisualBasicCode || num <= 0 || line[num - 1] != '[')
                ranges.Add(new TextRange(num, keyword.Length));
    	
            // Advancing by the keyword length starts the next search after this match.
            num += keyword.Length;
        }
    }
    static void AddDirectiveRanges(string line, CodeLanguage language, List<string> directives, List<TextRange> keywordRanges, List<TextRange> nameRanges, List<TextRange> directiveRanges)
    {
        // For C++ code, "import" gets a keyword range and everything after it up to, but not
        // including, the last character gets a name range. E.g. "import foo;" has length 11, so
        // the name starts at 6 with length 11 - 1 - 6 = 4, covering " foo".
        if (language == CodeLanguage.CPlusCode)
        {
            if (TextSearch.StartsWithAt(line, 0, "import ", true, false, true))
            {
                int num = StringHelper.IndexOf(line, "import");
                keywordRanges.Add(new TextRange(num, "import".Length));
                int num2 = StringHelper.IndexOf(line, "import") + "import".Length;
                int length = line.Length - ";".Length - num2;
                nameRanges.Add(new TextRange(num2, length));
            }
            else if (TextSearch.StartsWithAt(line, 0, "export ", true, false, true))
            {
                int index = StringHelper.IndexOf(line, "export");
                keywordRanges.Add(new TextRange(index, "export".Length));
                // module is searched anywhere in the line, so it gets a keyword range even outside
                // "export module". The name range is set only when the line starts with that
                // phrase, running from just after "export module " to before the last character.
                // E.g. "export module m;" (length 16) gives start 14 and length 16 - 1 - 14 = 1,
                // covering "m".
                int index2 = StringHelper.IndexOf(line, "module");
                if (index2 > -1)
                {
                    keywordRanges.Add(new TextRange(index2, "module".Length));
                    if (TextSearch.StartsWithAt(line, 0, "export module ", true, false, true))
                    {
                        int num5 = index + "export module ".Length;
                        int length2 = line.Length - ";".Length - num5;
                        nameRanges.Add(new TextRange(num5, length2));
                    }
                }
            }
        }
        // Directive ranges need a directive list and a line starting with '#'; the list is tried
        // in order and the first entry the line starts with is used.
        if (directives != null && TextSearch.StartsWithAt(line, 0, '#', true))
        {
            foreach (string text in directives)
            {
                if (TextSearch.StartsWithAt(line, 0, text, true, false, true))
                {
                    int index3 = StringHelper.IndexOf(line, text);
                    directiveRanges.Add(new TextRange(index3, text.Length));
                    // In C++-preprocessor mode outside Visual Basic, each "defined(" in #if or
                    // #elif gets a directive range covering only "defined", and #include marks the
                    // rest of the line after it as a name.
                    if (App.UsesCPlusPlusPreprocessor && language != CodeLanguage.VisualBasicCode)
                    {
                        if (text == "#if" || text == "#elif")
                        {
                            int num7 = -1;
                            while ((num7 = TextSearch.IndexOfWord(line, "defined(", num7 + 1, true)) > -1)
                                directiveRanges.Add(new TextRange(num7, "defined".Length));
                        }
                        else if (text == "#include")
                        {
                            int num8 = index3 + "#include".Length;
                            int length3 = line.Length - num8;
                            nameRanges.Add(new TextRange(num8, length3));
                        }
                    }
                    // The search stops after the first matching directive, except on a Visual
                    // Basic line containing " Then", where the last "Then" also gets a directive
                    // range before returning.
                    if (language != CodeLanguage.VisualBasicCode || !StringHelper.ContainsText(line, " Then"))
                        break;
                    int index4 = StringHelper.LastIndexOf(line, "Then");
                    directiveRanges.Add(new TextRange(index4, "Then".Length));
                    return;
                }
            }
        }
    }
}
