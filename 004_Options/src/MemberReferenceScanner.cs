/*
 * Answers type and member questions during conversion by asking SourceMemberLookup.Instance first
 * and MemberLookup.Instance second, returning the first hit. Whether an expression resolves as a
 * field or as a method is cached in two dictionaries, including negative answers, until Clear
 * empties them. Other helpers work on strings alone: mapping LINQ method names to result types,
 * matching object-class member names, detecting WPF code in a snippet for IsWpfCode, parsing
 * composite format items and turning assembly attributes into Java or C++ constants. It also
 * registers base types and interface members for classes in the source lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class MemberReferenceScanner
{
    private static readonly HashSet<string> _memberNamesOfObjectClass;
    private static readonly HashSet<string> _memberNamesOfObjectClassSpecialCase;
    /// <summary>
    /// Set by DetectWpfCode and read by IsWpfCode only for snippet conversions.
    /// </summary>
    private static bool _isWpfCode;

    /// <summary>
    /// Builds both name sets once, at first use of the class, from the source language at that
    /// moment: Visual Basic source compares names ignoring case, so "tostring" matches, while other
    /// sources compare exactly. A later change of source language does not rebuild them.
    /// </summary>
    static MemberReferenceScanner()
    {
        if (App.IsVisualBasicSourceLanguage)
        {
            _memberNamesOfObjectClass = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "GetType",
                "GetHashCode",
                "ToString",
                "ReferenceEquals",
                "Equals",
                "MemberwiseClone"
            };
            _memberNamesOfObjectClassSpecialCase = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "Clone",
                "GetObject",
                "MemberwiseClone"
            };
        }
        else
        {
            _memberNamesOfObjectClass = new HashSet<string>()
            {
                "GetType",
                "GetHashCode",
                "ToString",
                "ReferenceEquals",
                "Equals",
                "MemberwiseClone"
            };
            _memberNamesOfObjectClassSpecialCase = new HashSet<string>()
            {
                "Clone",
                "GetObject",
                "MemberwiseClone"
            };
        }
    }

    /// <summary>
    /// Keys are expressions after any C++ "::" is turned into "."; values are the cached answer,
    /// false included.
    /// </summary>
    private static readonly Dictionary<string, bool> _memberNamesResolvedAsCompoundExpressions = new Dictionary<string, bool>();
    private static readonly Dictionary<string, bool> _typeNamesAreFields = new Dictionary<string, bool>();

    public static void Clear()
    {
        _memberNamesResolvedAsCompoundExpressions.Clear();
        _typeNamesAreFields.Clear();
    }

    /// <summary>
    /// Joins the names as "Foo.Bar" when className is "Foo" and memberName is "Bar", then tries a
    /// source field, a library data member and a library type in that order. Null means nothing
    /// matched or a lookup threw.
    /// </summary>
    public static List<NamespacePart> GetMemberResults(string className, int caseSensitiveNumDots, string memberName)
    {
        try
        {
            string fullMemberName;
            if (className.Length > 0)
                fullMemberName = className + "." + memberName;
            else
                fullMemberName = memberName;

            List<NamespacePart> results;
            var tempParam = SourceMemberLookup.Instance.GetField(fullMemberName, caseSensitiveNumDots);
            if (tempParam != null)
                return tempParam.NamespacePartsList;

            if (MemberLookup.Instance.ContainsDataMember(fullMemberName, caseSensitiveNumDots, out results))
                return results;
            if (MemberLookup.Instance.ContainsType(fullMemberName, caseSensitiveNumDots, out results))
                return results;
            return null;
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Returns false and leaves all three outputs empty for a name it does not know. For ToList
    /// with item type "int", returnType is "System.Collections.Generic.List" and returnTemplateArgs
    /// is "&lt;int&gt;" for most targets or "(Of int)" for Visual Basic.
    /// </summary>
    public static bool GetLanguageTypeForLinqMethod(string methodName, string itemTypeName, string itemTypeNameCollection, out string returnType, out string returnNamespace, out string returnTemplateArgs)
    {
        returnType = "";
        returnNamespace = "";
        returnTemplateArgs = "";
        switch (methodName)
        {
            case "Count":
                returnType = LanguageTypes.GetLanguageType(LanguagePrimitiveType.Int);
                return true;
            case "LongCount":
                returnType = LanguageTypes.GetLanguageType(LanguagePrimitiveType.Long);
                return true;
            case "Average":
                returnType = LanguageTypes.GetLanguageType(LanguagePrimitiveType.Double);
                return true;
            // The collection type name goes out through returnNamespace, not through the template
            // arguments.
            case "ToArray":
                returnType = itemTypeName;
                returnNamespace = itemTypeNameCollection;
                return true;
            case "ToList":
            {
                returnType = "System.Collections.Generic.List";
                if (App.IsVisualBasicTargetLanguage)
                    returnTemplateArgs = "(Of " + itemTypeName + ")";
                else
                    returnTemplateArgs = "<" + itemTypeName + ">";
                return true;
            }
            // Predicate-style operators all yield the target language's boolean type.
            case "All":
            case "Any":
            case "Contains":
            case "SequenceEqual":
                returnType = LanguageTypes.GetLanguageType(LanguagePrimitiveType.Boolean);
                return true;
            case "CopyToDataTable":
                returnType = "System.Data.DataTable";
                return true;
            // Operators that return a filtered or combined sequence keep the item type as the
            // IEnumerable type argument.
            case "AsEnumerable":
            case "Concat":
            case "DefaultIfEmpty":
            case "Distinct":
            case "Except":
            case "Intersect":
            case "Skip":
            case "SkipWhile":
            case "Take":
            case "TakeWhile":
            case "Union":
            case "Where":
            {
                returnType = "System.Collections.Generic.IEnumerable";
                if (App.IsVisualBasicTargetLanguage)
                    returnTemplateArgs = "(Of " + itemTypeName + ")";
                else
                    returnTemplateArgs = "<" + itemTypeName + ">";
                return true;
            }
            // Operators returning a single element or aggregate take the item type itself.
            case "Aggregate":
            case "ElementAt":
            case "ElementAtOrDefault":
            case "First":
            case "FirstOrDefault":
            case "Last":
            case "LastOrDefault":
            case "Max":
            case "Min":
            case "Single":
            case "SingleOrDefault":
            case "Sum":
            {
                returnType = itemTypeName;
                return true;
            }
            default:
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The return value says whether either lookup knew the name; result carries that lookup's
    /// answer and is false when neither did.
    /// </summary>
    public static bool GetLinqResult(string nameParam, out bool result)
    {
        if (SourceMemberLookup.Instance.IsLinqMethodOrProperty(nameParam, out result))
            return true;
        if (MemberLookup.Instance.IsLinqMethodOrProperty(nameParam, out result))
            return true;
        result = false;
        return false;
    }

    /// <summary>
    /// Unknown types are rejected before any lookup. Generic arguments are stripped first so the
    /// lookups see the bare name: Visual Basic "List(Of T)" becomes "List", and C# names go through
    /// TypeNameParser.RemoveGenericTypeArguments.
    /// </summary>
    public static bool ContainsMethod(string returnType, int caseSensitiveNumDots)
    {
        if (LanguageTypes.IsUnknownType(returnType))
            return false;

        if (App.IsVisualBasicSourceLanguage)
        {
            int pos = StringHelper.IndexOfOrdinal(returnType, "(Of ");
            if (pos > -1)
                returnType = returnType.Substring(0, pos).TrimEnd();
        }
        else if (App.IsCSharpSourceLanguage)
            TypeNameParser.RemoveGenericTypeArguments(ref returnType);
        string templateArgs = GenericTypeHelper.GetTemplateArgs(returnType);
        if (SourceMemberLookup.Instance.ContainsMethod(returnType, templateArgs, caseSensitiveNumDots))
            return true;
        if (MemberLookup.Instance.ContainsMethod(returnType, templateArgs, caseSensitiveNumDots))
            return true;
        return false;
    }

    /// <summary>
    /// Strips generic arguments as ContainsMethod does but skips the unknown-type check; returns
    /// the source lookup's list if it has one, else the library's, else null.
    /// </summary>
    public static List<Parameter> GetMethodResults(string returnType, int caseSensitiveNumDots)
    {
        if (App.IsVisualBasicSourceLanguage)
        {
            int pos = StringHelper.IndexOfOrdinal(returnType, "(Of ");
            if (pos > -1)
                returnType = returnType.Substring(0, pos).TrimEnd();
        }
        else if (App.IsCSharpSourceLanguage)
            TypeNameParser.RemoveGenericTypeArguments(ref returnType);
        string templateArgs = GenericTypeHelper.GetTemplateArgs(returnType);
        var parameters = SourceMemberLookup.Instance.GetMethodResults(returnType, templateArgs, caseSensitiveNumDots);
        if (parameters != null)
            return parameters;

        parameters = MemberLookup.Instance.GetMethodResults(returnType, templateArgs, caseSensitiveNumDots);
        if (parameters != null)
            return parameters;

        return null;
    }

    /// <summary>
    /// Plain substring search for each name followed by "()", so "obj.MemberwiseClone()" matches
    /// through both "Clone()" and "MemberwiseClone()", and so does any method whose name ends in
    /// Clone.
    /// </summary>
    public static bool ContainsCallOfObjectClassSpecialCase(string expression)
    {
        foreach (var name in _memberNamesOfObjectClassSpecialCase)
        {
            if (StringHelper.ContainsOrdinal(expression, name + "()"))
                return true;
        }
        return false;
    }

    public static bool IsMemberOfObjectClassSpecialCase(string methodName)
    {
        return _memberNamesOfObjectClassSpecialCase.Contains(methodName);
    }

    public static bool IsMemberOfObjectClass(string nameRef)
    {
        return _memberNamesOfObjectClass.Contains(nameRef);
    }

    /// <summary>
    /// Exact comparison on short or fully qualified names only, so a name that still carries type
    /// arguments such as "Dictionary&lt;int, string&gt;" does not match.
    /// </summary>
    public static bool IsDictionaryType(string typeName)
    {
        return typeName == "Dictionary" || typeName == "System.Collections.Generic.Dictionary" ||
            typeName == "IDictionary" || typeName == "System.Collections.Generic.IDictionary" ||
            typeName == "SortedDictionary" || typeName == "System.Collections.Generic.SortedDictionary";
    }

    /// <summary>
    /// Takes the bracketed text that Brackets.GetInnerText finds from startIndex, splits it at
    /// commas outside nested brackets and parses only the first piece; empty inner text yields
    /// three empty outputs.
    /// </summary>
    public static void ParseFirstTypeArgument(string typeName, int startIndex, out string type, out string namespaceName, out string typeArguments)
    {
        string inner = Brackets.GetInnerText(typeName, startIndex);
        if (inner.Length > 0)
        {
            LanguageTypes.ParseType(CodeText.SplitOutsideBrackets(inner, ',', false)[0].Trim(), out type, out namespaceName, out typeArguments, false, false);
            return;
        }
        type = "";
        namespaceName = "";
        typeArguments = "";
    }

    /// <summary>
    /// For a C++ target "A::B" and "A.B" share one cache entry. A false answer is cached too, so a
    /// field the lookups learn about later stays unresolved until Clear runs.
    /// </summary>
    public static bool ResolveAsField(string expression)
    {
        if (App.IsCppTargetLanguage)
            expression = expression.Replace("::", ".");

        bool resolved;
        if (_typeNamesAreFields.TryGetValue(expression, out resolved))
            return resolved;

        if (SourceMemberLookup.Instance.ResolveAsField(expression))
        {
            _typeNamesAreFields.Add(expression, true);
            return true;
        }
        if (MemberLookup.Instance.ResolveAsField(expression))
        {
            _typeNamesAreFields.Add(expression, true);
            return true;
        }
        _typeNamesAreFields.Add(expression, false);
        return false;
    }

    /// <summary>
    /// Same two-stage lookup and caching as ResolveAsField, with its own dictionary; cached false
    /// answers also hold until Clear.
    /// </summary>
    public static bool ResolveAsMethod(string expression)
    {
        if (App.IsCppTargetLanguage)
            expression = expression.Replace("::", ".");

        bool resolved;
        if (_memberNamesResolvedAsCompoundExpressions.TryGetValue(expression, out resolved))
            return resolved;

        if (SourceMemberLookup.Instance.ResolveAsMethod(expression))
        {
            _memberNamesResolvedAsCompoundExpressions.Add(expression, true);
            return true;
        }
        if (MemberLookup.Instance.ResolveAsMethod(expression))
        {
            _memberNamesResolvedAsCompoundExpressions.Add(expression, true);
            return true;
        }
        _memberNamesResolvedAsCompoundExpressions.Add(expression, false);
        return false;
    }

    /// <summary>
    /// Sets the class name on every item of the list ListHelper.Copy returns for the method
    /// results; does nothing when that copy is null.
    /// </summary>
    public static void SetClassNameOfMethodResults(string returnType, string className, int caseSensitiveNumDots)
    {
        var results = ListHelper.Copy<Parameter>(GetMethodResults(returnType, caseSensitiveNumDots), null);
        if (results != null)
        {
            foreach (var item in results)
                item.SetClassName(className);
        }
    }

    /// <summary>
    /// Snippets rely on the flag set by DetectWpfCode, so it must run on the snippet first; project
    /// conversions use the project setting instead.
    /// </summary>
    public static bool IsWpfCode
    {
        get
        {
            if (App.IsSnippetConversion)
                return _isWpfCode;
            return ProjectSettings.Instance.IsWpfProject;
        }
    }

    /// <summary>
    /// Needs a non-empty name, WPF code and an exact match on one of three short or fully qualified
    /// names.
    /// </summary>
    public static bool IsWpfWindowOrControl(string typeName)
    {
        return typeName.Length > 0 && IsWpfCode &&
            (typeName == "Window" || typeName == "System.Windows.Window" ||
            typeName == "Control" || typeName == "System.Windows.Controls.Control" ||
            typeName == "ContentControl" || typeName == "System.Windows.Controls.ContentControl");
    }

    /// <summary>
    /// For Visual Basic, the bare "Windows" check is enabled only when "Imports System" is followed
    /// by a CRLF exactly, so a file with LF-only line endings never enables it.
    /// </summary>
    public static void DetectWpfCode(string code)
    {
        bool containsSystem = code.Contains("System.");
        if (App.IsVisualBasicSourceLanguage)
        {
            bool importsSystem = code.Contains("Imports System\r\n");
            _isWpfCode = ContainsWpfReference(code, containsSystem, importsSystem);
            return;
        }
        _isWpfCode = ContainsWpfReference(code, containsSystem, false);
    }

    /// <summary>
    /// Visits each occurrence of the word "System.Windows", and any occurrence that does not start
    /// "System.Windows.Forms" counts as WPF. Code mentioning only "System.Windows.Forms" gives
    /// false, while "System.Windows.Controls" gives true. Source languages other than Visual Basic
    /// and C# always give false.
    /// </summary>
    private static bool ContainsWpfReference(string code, bool containsSystem, bool importsSystem = false)
    {
        if (App.IsVisualBasicSourceLanguage)
        {
            if (containsSystem)
            {
                int pos = -1;
                while ((pos = CodeText.IndexOfWord(code, "System.Windows", pos + 1, false)) > -1)
                {
                    if (!CodeText.ContainsAt(code, pos, "System.Windows.Forms", false, false, false))
                        return true;
                }
            }
            if (importsSystem)
            {
                int pos = -1;
                while ((pos = CodeText.IndexOfWord(code, "Windows", pos + 1, false)) > -1)
                {
                    if (!CodeText.ContainsAt(code, pos, "Windows.Forms", false, false, false))
                        return true;
                }
            }
        }
        else if (App.IsCSharpSourceLanguage)
        {
            if (containsSystem)
            {
                int pos = -1;
                while ((pos = CodeText.IndexOfWord(code, "System.Windows", pos + 1, true)) > -1)
                {
                    if (!CodeText.ContainsAt(code, pos, "System.Windows.Forms", false, true, true))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Splits the text of a composite format item into index, alignment and format parts. For
    /// "0,-10:F2": index 0, left-aligned, width "10", specifier 'F', precision "2". For "1:X4":
    /// index 1, empty width, specifier 'X', precision "4".
    /// </summary>
    public static void ParseFormatItem(string formatItem, out bool isZeroPlaceholderFormat, out int index, out string width, out string precision, out bool isLeftAligned, out char formatSpecifier)
    {
        isZeroPlaceholderFormat = false;
        index = -1;
        width = "";
        precision = "";
        formatSpecifier = '\0';
        isLeftAligned = false;

        // First pass reads the leading index up to a comma, a colon or the end of the text, then
        // cuts it off. Text starting with any other character leaves index at -1 and the text
        // unchanged.
        for (int i = 0; i < formatItem.Length; i++)
        {
            if (char.IsWhiteSpace(formatItem[i]))
                continue;

            // Digits are skipped until the last character, so "3" alone gives index 3 and leaves
            // nothing to scan.
            if (char.IsDigit(formatItem[i]))
            {
                if (i != formatItem.Length - 1)
                    continue;
                index = NumericLiterals.ParseInt(formatItem.Substring(0, i + 1));
                formatItem = formatItem.Remove(0, i + 1);
            }
            else if (formatItem[i] == ',')
            {
                index = NumericLiterals.ParseInt(formatItem.Substring(0, i));
                // The comma is removed, so the second pass starts directly on the alignment.
                formatItem = formatItem.Remove(0, i + 1);
            }
            else if (formatItem[i] == ':')
            {
                index = NumericLiterals.ParseInt(formatItem.Substring(0, i));
                // The colon is kept; the second pass ends width mode on it and then switches to
                // format mode.
                formatItem = formatItem.Remove(0, i);
            }
            break;
        }

        bool inWidth = true;
        bool inFormat = false;
        bool inPrecision = false;
        // Second pass reads width, then the format specifier, then precision. Whitespace is
        // skipped in every state, and a character that ends one state is still checked against ':'
        // below.
        for (int i = 0; i < formatItem.Length; i++)
        {
            char ch = formatItem[i];
            if (char.IsWhiteSpace(ch))
                continue;

            if (inWidth)
            {
                if (ch == '-')
                {
                    isLeftAligned = true;
                    continue;
                }
                if (char.IsDigit(ch))
                {
                    width += ch;
                    continue;
                }
                inWidth = false;
            }
            else if (inPrecision)
            {
                if (char.IsDigit(ch))
                {
                    precision += ch;
                    continue;
                }
                inPrecision = false;
            }
            else if (inFormat)
            {
                // A format made only of zeros, such as "000", sets isZeroPlaceholderFormat and
                // stops. Any other format starting with '0' reports specifier 'd', width "0" and
                // precision equal to the number of characters left from that '0' on.
                if (ch == '0')
                {
                    if (CodeText.ConsistsOf(formatItem.Substring(i), "0"))
                    {
                        isZeroPlaceholderFormat = true;
                        return;
                    }
                    formatSpecifier = 'd';
                    width = "0";
                    precision = (formatItem.Length - i).ToString();
                    return;
                }
                inFormat = false;
                inPrecision = true;
                // The first non-zero character after the colon becomes the specifier, and the
                // digits after it become the precision.
                formatSpecifier = ch;
                continue;
            }

            if (ch == ':')
                inFormat = true;
        }
    }

    /// <summary>
    /// Walks up the base types through MemberLookup until "System.Windows.Forms.Control" is reached
    /// (true), or until the name is "System.Object" or is not found (false). When
    /// App.IgnoreFormsControlBase is set, any type that is found gives false.
    /// </summary>
    public static bool IsDerivedFromFormsControl(string typeName, int caseSensitiveNumDots)
    {
        if (typeName == "System.Object")
            return false;

        var type = MemberLookup.Instance.FindType(typeName, caseSensitiveNumDots);
        if (type == null)
            return false;
        if (App.IgnoreFormsControlBase)
            return false;
        if (type.FullName == "System.Windows.Forms.Control")
            return true;
        return IsDerivedFromFormsControl(type.BaseType.FullName, type.BaseType.NumDots);
    }

    /// <summary>
    /// Acts only while the source lookup's current class is an interface and the base name differs
    /// from that interface's name. The qualifier's dot count selects the implementing class, which
    /// then receives the interface's members and the interface as a base type, both tagged with the
    /// current file.
    /// </summary>
    public static void AddCurrentInterfaceToClass(string className, string baseName, string classQualifier)
    {
        var currentClass = SourceMemberLookup.Instance.CurrentClass;
        if (currentClass == null || currentClass.Kind != DeclarationKind.InterfaceType)
            return;
        if (currentClass.Name == baseName)
            return;

        int numDots = classQualifier.Length > 0 ? TypeNameParser.GetNumDots(classQualifier) : 0;
        var implementingClass = SourceMemberLookup.Instance.GetClass(className, numDots);
        if (implementingClass == null)
            return;

        string filePath = ConversionContext.Instance.CurrentFilePath;
        string fileName = ConversionContext.Instance.CurrentFileName;
        SourceMemberLookup.Instance.AddInterfaceMembers(implementingClass.FullName, filePath, fileName, currentClass.Name);
        SourceMemberLookup.Instance.AddBaseType(implementingClass.FullName, null, null, currentClass.Name, currentClass.NumDots, fileName, filePath);
    }

    /// <summary>
    /// Interfaces are skipped. typeArguments "int, string" is split by
    /// TypeNameParser.SplitTypeArguments, but only the first derived class gets its own template
    /// parameters and that list; every later derived class gets null for both.
    /// </summary>
    public static void AddBaseTypeToDerivedClasses(MemberDefinition baseType, string typeArguments)
    {
        if (baseType == null)
            return;
        if (baseType.Kind == DeclarationKind.InterfaceType)
            return;

        List<string> typeArgumentList;
        if (typeArguments.Length > 0)
            typeArgumentList = TypeNameParser.SplitTypeArguments(typeArguments);
        else
            typeArgumentList = null;

        bool isFirst = true;
        foreach (var derivedClass in SourceMemberLookup.Instance.GetDerivedClasses(baseType))
        {
            List<string> templateParameters;
            if (isFirst)
            {
                templateParameters = derivedClass.TemplateParameters;
                isFirst = false;
            }
            else
            {
                templateParameters = null;
                typeArgumentList = null;
            }
            SourceMemberLookup.Instance.AddBaseType(derivedClass.FullName, templateParameters, typeArgumentList, baseType.Name, baseType.NumDots, ConversionContext.Instance.CurrentFileName, ConversionContext.Instance.CurrentFilePath);
        }
    }

    /// <summary>
    /// Applies only to snippets or to files named AssemblyInfo.java or AssemblyInfo.h, and only
    /// with the ConvertAssemblyAttributes option on. A line like [assembly: AssemblyTitle("App")]
    /// yields a string constant named after the identifier GetIdentifier finds after the colon,
    /// with value "App". True means a literal was recognized; a declaration is added only for Java
    /// or C++ targets.
    /// </summary>
    public static bool ConvertAssemblyAttributeToConstant(string line, string fileName, List<string> declarations)
    {
        if (!(App.IsSnippetConversion || (App.WritesJavaFiles && fileName == "AssemblyInfo.java" || App.WritesCppFiles && fileName == "AssemblyInfo.h")))
            return false;
        if (!Options.General.ConvertAssemblyAttributes)
            return false;

        string trimmed = line.TrimStart();
        if (!(App.IsCSharpSourceLanguage && StringHelper.StartsWithOrdinal(trimmed, "[assembly:") || App.IsVisualBasicSourceLanguage && StringHelper.StartsWithOrdinal(trimmed, "<Assembly:")))
            return false;

        // The first colon is the one after "assembly" or "Assembly", already checked by the prefix
        // test above.
        int colonPos = trimmed.IndexOf(':');
        if (colonPos + 1 >= trimmed.Length)
            return false;

        string name = Identifiers.GetIdentifier(trimmed.Substring(colonPos + 1).TrimStart(), 0);
        if (name.Length == 0)
            return false;

        // Uses the first opening parenthesis on the line and its matching close; the inner text is
        // taken verbatim as the constant's value.
        int openPos = trimmed.IndexOf('(');
        if (openPos < 0)
            return false;
        int closePos = Brackets.FindClosing(trimmed, openPos);
        if (closePos < 0)
            return false;

        string value = Brackets.GetInnerText(trimmed, openPos, closePos);
        if (value.Length == 0)
            return false;

        bool isString = false;
        string type;
        // An empty string literal has length 2 and fails the string test. After it come boolean,
        // integer and floating-point checks; a value matching none of them rejects the line.
        if (CodeText.IsStringLiteral(value) && value.Length > 2)
        {
            isString = true;
            type = LanguageTypes.GetLanguageType(LanguagePrimitiveType.String);
        }
        else if (CodeText.IsBooleanLiteral(value))
            type = LanguageTypes.GetLanguageType(LanguagePrimitiveType.Boolean);
        else if (NumericLiterals.IsIntegerLiteral(value))
            type = LanguageTypes.GetLanguageType(LanguagePrimitiveType.Int);
        else if (NumericLiterals.IsFloatingPointLiteral(value))
            type = LanguageTypes.GetLanguageType(LanguagePrimitiveType.Double);
        else
            type = "";

        if (type.Length == 0)
            return false;

        if (App.IsJavaTargetLanguage)
            declarations.Add("public static final " + type + " " + name + " = " + value + ";");
        else if (App.IsCppTargetLanguage)
        {
            // C++ strings are declared static inline const, while other literal types use static
            // constexpr.
            if (isString)
                declarations.Add("static inline const " + type + " " + name + " = " + value + ";");
            else
                declarations.Add("static constexpr " + type + " " + name + " = " + value + ";");
        }
        return true;
    }
}
