/*
 * Static helpers that answer questions about methods and types during conversion. Most lookups ask
 * the types parsed so far through ClassesStructsAndInterfaces.Instance first and fall back to
 * OtherFile.Instance. Object-class checks and static-method-name checks are cached per type name
 * in dictionaries that persist until ResetMethodCaching clears them, so callers must reset between
 * inputs that define different types. Other helpers map LINQ method names to result types, split
 * composite format items into width, precision and specifier, record inherited or interface
 * methods on the current type, and turn assembly attributes into constant declarations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
namespace CSharpToCPlusPlus;

internal static class Methods
{

    /// <summary>
    /// Object-level method names, queried by IsPreDefinedAnyDotNETExtensionMethod.
    /// </summary>
    private static readonly HashSet<string> linqToObjectExtensionMethods;
    /// <summary>
    /// Queried by IsPreDefinedLinqToObjectsDotNETExtensionMethod and, as prefixes followed by "()",
    /// by IsParameterlessMethodInLinqNamespace.
    /// </summary>
    private static readonly HashSet<string> nonLinqToObjectExtensionMethods;
    /// <summary>
    /// Cache for CheckForExistingStaticMethodName, keyed by dotted type name. Negative answers are
    /// stored too, so an entry stays false until ResetMethodCaching even if the type becomes known
    /// later.
    /// </summary>
    private static readonly Dictionary<string, bool> methodExistsMap;
    /// <summary>
    /// Cache for CheckForObjectClass, with the same keying and lifetime as methodExistsMap.
    /// </summary>
    private static readonly Dictionary<string, bool> methodIsStaticMap;

    #region Static Constructor

    static Methods()
    {
        methodExistsMap = new Dictionary<string, bool>();
        methodIsStaticMap = new Dictionary<string, bool>();

        // Visual Basic identifiers are case-insensitive, so VB input gets OrdinalIgnoreCase sets
        // and "tostring" matches "ToString". The C# branch uses the default case-sensitive
        // comparer.
        if (App.FromVisualBasic)
        {
            linqToObjectExtensionMethods = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "GetType", "GetHashCode", "ToString", "ReferenceEquals", "Equals", "MemberwiseClone" };
            nonLinqToObjectExtensionMethods = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Clone", "GetObject", "MemberwiseClone" };
        }
        else
        {
            linqToObjectExtensionMethods = new HashSet<string>() { "GetType", "GetHashCode", "ToString", "ReferenceEquals", "Equals", "MemberwiseClone" };
            nonLinqToObjectExtensionMethods = new HashSet<string>() { "Clone", "GetObject", "MemberwiseClone" };
        }
    }

    #endregion

    #region ResetMethodCaching

    public static void ResetMethodCaching()
    {
        methodExistsMap.Clear();
        methodIsStaticMap.Clear();
    }

    #endregion

    #region GetParameterInfo

    public static List<ParameterInfo> GetParameterInfo(string currentNamespace, int currentFileIndex, string methodClassName)
    {
        try
        {
        // The namespace is prefixed only when one is set: namespace "Ns" and class "Widget" give
        // "Ns.Widget", and an empty namespace gives "Widget".
        string methodKey = (currentNamespace.Length > 0 ? currentNamespace + "." : "") + methodClassName;
        List<ParameterInfo> returnParameters;

        // Lookup order: a type declared in the current file wins, then OtherFile's parsed files,
        // then its external lookup. The first hit is returned.
        ClassInterfaceStruct ci = ClassesStructsAndInterfaces.Instance.GetClassInCurrentFile(methodKey, currentFileIndex);
        if (ci != null)
            return ci.Methods;

            if (OtherFile.Instance.GetParameterInfo(methodKey, currentFileIndex, out returnParameters))
            return returnParameters;

        if (OtherFile.Instance.GetExternalParameterInfo(methodKey, currentFileIndex, out returnParameters))
            return returnParameters;

        }
        catch { }
        return null;
    }

    #endregion

    #region AnalyzeAggregateOrSimilarLinqMethod

    /// <summary>
    /// Returns the result type of a LINQ call over a sequence whose element type is sequenceType,
    /// or false with all outputs empty for an unlisted name. genericType carries the type argument
    /// in target syntax: ToList over int gives "System.Collections.Generic.List" plus
    /// "&lt;int&gt;", or "(Of int)" for Visual Basic output.
    /// </summary>
    public static bool AnalyzeAggregateOrSimilarLinqMethod(string methodName, string sequenceType, string argumentInArraysList,
        out string returnType, out string returnArraysList, out string genericType)
    {
        returnType = "";
        returnArraysList = "";
        genericType = "";

        switch (methodName)
        {
            case "Count":
                returnType = Variable.DataType(EnumDataType.Int);
                return true;

            case "LongCount":
                returnType = Variable.DataType(EnumDataType.Long);
                return true;

            case "Average":
                returnType = Variable.DataType(EnumDataType.Double);
                return true;

            case "ToArray":
                returnType = sequenceType;
                // Only ToArray forwards argumentInArraysList, so its result is described with the
                // source sequence's own arrays list.
                returnArraysList = argumentInArraysList;
                return true;

            case "ToList":
                returnType = "System.Collections.Generic.List";
                if (App.ToVisualBasic)
                    genericType = "(Of " + sequenceType + ")";
                else
                    genericType = "<" + sequenceType + ">";
                return true;

            case "All":
            case "Any":
            case "Contains":
            case "SequenceEqual":
                returnType = Variable.DataType(EnumDataType.Boolean);
                return true;

            case "CopyToDataTable":
                returnType = "System.Data.DataTable";
                return true;

            // These sequence-producing operators all map to IEnumerable of the same element type.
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
                returnType = "System.Collections.Generic.IEnumerable";
                if (App.ToVisualBasic)
                    genericType = "(Of " + sequenceType + ")";
                else
                    genericType = "<" + sequenceType + ">";
                return true;
            default:
                // These methods return T where T is the sequence type.
                switch (methodName)
                {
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
                        returnType = sequenceType;
                        return true;
                    default:
                        return false;
                }
        }
    }

    #endregion

    #region GetDefinedMethod

    /// <summary>
    /// Reports whether methodClass is known and, if so, whether it is static. It asks the current
    /// parse first and OtherFile second; on a miss, isStatic is false.
    /// </summary>
    public static bool GetDefinedMethod(string methodClass, out bool isStatic)
    {

        bool staticFlag;
        if (ClassesStructsAndInterfaces.Instance.IsMethodStatic(methodClass, out staticFlag))
        {
            isStatic = staticFlag;
            return true;
        }

        else if (OtherFile.Instance.IsMethodStatic(methodClass, out staticFlag))
        { 
            isStatic = staticFlag;
            return true;
        }

        isStatic = false;
        return false;
    }

    #endregion

    #region GetMethodInfo

    public static bool GetMethodInfo(string methodClassName, int currentFileIndex)
    {
    if (Variable.IsEmpty(methodClassName))
        return false;

    // The generic argument list is stripped before lookup. From Visual Basic, "Foo(Of T)" becomes
    // "Foo"; from C#, the type constraint is removed through Generics.RemoveTypeConstraint.
    if (App.FromVisualBasic)
    {
        int bracketIndex = StringFunctions.IndexOf(methodClassName, "(Of ");
        if (bracketIndex > -1)
        {
            methodClassName = methodClassName.Substring(0, bracketIndex).TrimEnd();
        }
    }
    else if (App.FromCSharp)
    {
        Generics.RemoveTypeConstraint(ref methodClassName);
    }

    // Both the cleaned name and its generic-free form go to each lookup, with the current parse
    // asked first.
    string typeName = RemoveGenerics.GetTypeWithoutGenerics(methodClassName);
    if (ClassesStructsAndInterfaces.Instance.GetMethodInfo(methodClassName, typeName, currentFileIndex))
        return true;

    if (OtherFile.Instance.GetMethodInfo(methodClassName, typeName, currentFileIndex))
        return true;

    return false;
    }

    #endregion

    #region GetMethodInfoForTemplateArguments

    /// <summary>
    /// Same name cleaning and lookup order as GetMethodInfo, but returns the matching MethodInfo
    /// list itself, or null when neither source has one.
    /// </summary>
    public static List<MethodInfo> GetMethodInfoForTemplateArguments(string methodClassName, int currentFileIndex)
    {
    if (App.FromVisualBasic)
    {
        int bracketIndex = StringFunctions.IndexOf(methodClassName, "(Of ");

        if (bracketIndex > -1)
        {
            methodClassName = methodClassName.Substring(0, bracketIndex).TrimEnd();
        }
    }
    else if (App.FromCSharp)
    {
        Generics.RemoveTypeConstraint(ref methodClassName);
    }

    string typeName = RemoveGenerics.GetTypeWithoutGenerics(methodClassName);
    List<MethodInfo> returnMethodInfo = ClassesStructsAndInterfaces.Instance.GetMethodInfoForTemplateArguments(methodClassName, typeName, currentFileIndex);
    if (returnMethodInfo != null)
        return returnMethodInfo;

    returnMethodInfo = OtherFile.Instance.GetMethodInfoForTemplateArguments(methodClassName, typeName, currentFileIndex);
    if (returnMethodInfo != null)
        return returnMethodInfo;

    return null;
    }

    #endregion

    #region IsParameterlessMethodInLinqNamespace

    public static bool IsParameterlessMethodInLinqNamespace(string methodClassName)
    {
    // This is a prefix test on the call text: "Clone().Foo" matches because it starts with
    // "Clone()", but a bare "Clone" does not.
    foreach (string linqMethod in nonLinqToObjectExtensionMethods)
    {
        if (StringFunctions.StartsWith(methodClassName, linqMethod + "()"))
            return true;
    }
    return false;
    }

    #endregion

    #region IsPreDefinedLinqToObjectsDotNETExtensionMethod

    public static bool IsPreDefinedLinqToObjectsDotNETExtensionMethod(string methodName)
    {
    // Uses nonLinqToObjectExtensionMethods, so with C# input the match is exact and
    // case-sensitive.
    return nonLinqToObjectExtensionMethods.Contains(methodName);
    }

    #endregion

    #region IsPreDefinedAnyDotNETExtensionMethod

    public static bool IsPreDefinedAnyDotNETExtensionMethod(string methodName)
    {
    return linqToObjectExtensionMethods.Contains(methodName);
    }

    #endregion

    #region IsDictionaryMethod

    public static bool IsDictionaryMethod(string methodClassName)
    {
    // Exact string match only, on the plain and System.Collections.Generic-qualified names. Any
    // generic argument suffix or other namespace gives false.
    return (methodClassName == "Dictionary" || methodClassName == "System.Collections.Generic.Dictionary" || methodClassName == "IDictionary" || methodClassName == "System.Collections.Generic.IDictionary" || methodClassName == "SortedDictionary" || methodClassName == "System.Collections.Generic.SortedDictionary");
    }

    #endregion

    #region GetPropertyVariableInfo

    public static void GetPropertyVariableInfo(string code, int leftParenthesisIndex, out string firstVariable, out string secondVariable, out string variableType)
    {
    // Takes only the first comma-separated argument inside the parentheses at leftParenthesisIndex
    // and splits it with Variable.GetVariableInfo. Empty parentheses give three empty strings.
    string methodParameters = Parentheses.GetDataBetween(code, leftParenthesisIndex);
    if (methodParameters.Length > 0)
    {
        Variable.GetVariableInfo(StringParser.GetArguments(methodParameters, ',', false)[0].Trim(), out firstVariable, out secondVariable, out variableType, false, false);
    }
    else
    {
        firstVariable = "";
        secondVariable = "";
        variableType = "";
    }
    }

    #endregion

    #region CheckForObjectClass

    public static bool CheckForObjectClass(string typeName)
    {
        if (App.ToCplusplus)
        {
            // Turning "::" into "." makes "System::Object" and "System.Object" share one cache
            // entry.
            typeName = typeName.Replace("::", ".");
        }

    bool flag;
    // A cached answer, true or false, is returned without asking either lookup again.
    if (methodIsStaticMap.TryGetValue(typeName, out flag))
        return flag;

    if (ClassesStructsAndInterfaces.Instance.CheckForObjectClass(typeName))
    {
        methodIsStaticMap.Add(typeName, true);
        return true;
    }
    if (OtherFile.Instance.CheckForObjectClass(typeName))
    {
        methodIsStaticMap.Add(typeName, true);
        return true;
    }

    // Misses are cached as false too. Add cannot hit a duplicate key here because TryGetValue has
    // just failed for it.
    methodIsStaticMap.Add(typeName, false);
    return false;
    }

    #endregion

    #region CheckForExistingStaticMethodName

    public static bool CheckForExistingStaticMethodName(string typeName)
    {
        if (App.ToCplusplus)
        {
            // Same normalization and caching pattern as CheckForObjectClass, but stored in
            // methodExistsMap.
            typeName = typeName.Replace("::", ".");
        }

    bool flag;
    if (methodExistsMap.TryGetValue(typeName, out flag))
        return flag;

    if (ClassesStructsAndInterfaces.Instance.CheckForExistingStaticMethodName(typeName))
    {
        methodExistsMap.Add(typeName, true);
        return true;
    }
    if (OtherFile.Instance.CheckForExistingStaticMethodName(typeName))
    {
        methodExistsMap.Add(typeName, true);
        return true;
    }

    methodExistsMap.Add(typeName, false);
    return false;
    }

    #endregion

    #region AddParametersIfNotExist

    public static void  AddParametersIfNotExist(string methodClassName, string parameters, int currentFileIndex)
    {

    // The method info list is used directly, so the parameters added below change the stored
    // entries.
    List<MethodInfo> methodClassInfo = GetMethodInfoForTemplateArguments(methodClassName, currentFileIndex);
    if (methodClassInfo != null)
    {
        foreach (MethodInfo mi in methodClassInfo)
        {
            // Each entry returned for the name receives the parameters;
            // MethodInfo.AddParametersIfNotExist decides what counts as already present.
            mi.AddParametersIfNotExist(parameters);

        }
    }  
    }  

    #endregion

    #region ParseFormatItem

    public static void ParseFormatItem(string formatItem, out bool allZeros, out int argumentIndex, out string width, out string precision, out bool leftAligned, out char formatSpecifier)
    {
        // Parses the inside of a composite format item such as "0,-10:F2": the argument index, the
        // optional alignment, and the format string after the colon. Outputs start as "absent"
        // values: index -1, empty width and precision, and a '\0' specifier.
        allZeros = false;
        argumentIndex = -1;
        width = "";
        precision = "";
        formatSpecifier = '\0';
        leftAligned = false;

        // The first pass reads the leading argument index and cuts it off. For "0,-10:F2", digits
        // are skipped until ',' at position 1, so the index is 0 and "-10:F2" remains. For "1:F2",
        // the colon is kept for the second pass, and a lone "3" is taken whole by the
        // last-character digit case. If the first non-space character is not a digit, ',' or ':',
        // the index stays -1 and the text is left intact.
        for (int i = 0; i < formatItem.Length; i++)
        {
            char ch = formatItem[i];
            if (char.IsWhiteSpace(ch))
                continue;

            if (char.IsDigit(ch))
            {
                if (i < formatItem.Length - 1)
                    continue;

                argumentIndex = Numbers.ParseInt(formatItem.Substring(0, i + 1));
                formatItem = formatItem.Remove(0, i + 1);
            }
            else if (ch == ',')
            {
                argumentIndex = Numbers.ParseInt(formatItem.Substring(0, i));
                formatItem = formatItem.Remove(0, i + 1);
            }
            else if (ch == ':')
            {
                argumentIndex = Numbers.ParseInt(formatItem.Substring(0, i));
                formatItem = formatItem.Remove(0, i);
            }
            break;
        }

        // The second pass is a small state machine: width, then one specifier letter after a
        // colon, then precision digits. For "-10:F2", '-' sets leftAligned, width becomes "10",
        // ':' sets afterColon, 'F' becomes the specifier and '2' the precision.
        bool inWidth = true;
        bool afterColon = false;
        bool inPrecision = false;
        for (int i = 0; i < formatItem.Length; i++)
        {
            char ch = formatItem[i];
            if (char.IsWhiteSpace(ch))
                continue;

            if (inWidth)
            {
                if (ch == '-')
                {
                    leftAligned = true;
                    continue;
                }
                if (char.IsDigit(ch))
                {
                    width += ch.ToString();
                    continue;
                }
                // A non-digit ends the width and falls through to the colon check below with the
                // same character.
                inWidth = false;
            }
            else if (inPrecision)
            {
                if (char.IsDigit(ch))
                {
                    precision += ch.ToString();
                    continue;
                }
                inPrecision = false;
            }
            else if (afterColon)
            {
                // A zero right after the colon is a custom pattern. If only zeros remain, as in
                // "000", allZeros is set. Otherwise it becomes a zero-padded 'd' whose precision
                // is the count of remaining characters, so ":05" gives precision "2".
                if (ch == '0')
                {
                    if (StringParser.ContainsOnly(formatItem.Substring(i), "0"))
                    {
                        allZeros = true;
                        return;
                    }
                    formatSpecifier = 'd';
                    width = "0";
                    precision = (formatItem.Length - i).ToString();
                    return;
                }
                afterColon = false;
                inPrecision = true;
                formatSpecifier = ch;
                continue;
            }

            // Reached only when no state consumed the character; a ':' here starts specifier
            // parsing.
            if (ch == ':')
                afterColon = true;
        }
    }

    #endregion

    #region IsDerivedFromControl

    public static bool IsDerivedFromControl(string typeName, int fileIndex)
    {
    // Walks the base-type chain through OtherFile's type info. It returns true on finding
    // System.Windows.Forms.Control, and false on reaching System.Object, on an unknown type, or
    // when IgnoreWindowsForms is set.
    if (typeName == "System.Object")
        return false;

    ParsedTypeInfo typeInfo = OtherFile.Instance.GetTypeInfo(typeName, fileIndex);
    if (typeInfo == null)
        return false;

    if (App.IgnoreWindowsForms)
        return false;

    if (typeInfo.TypeName == "System.Windows.Forms.Control")
        return true;

    return IsDerivedFromControl(typeInfo.BaseType.TypeName, typeInfo.BaseType.FileIndex);
    }

    #endregion

    #region ConvertFromIface

    public static void ConvertFromIface(string iFaceName, string excludedName, string typeArguments)
    {
    ClassInterfaceStruct ci = ClassesStructsAndInterfaces.Instance.CurrentType;
    // Acts only while the type being parsed is an interface not named excludedName.
    if (ci == null || ci.ClassType != EnumClassType.InterfaceType)
        return;

    if (ci.Name == excludedName)
        return;

    // The source interface is looked up by name plus Generics.GetTypeParameterCount of
    // typeArguments, or 0 when there are none, so generic and non-generic interfaces of one name
    // stay apart.
    int typeParameterCount = typeArguments.Length > 0 ? Generics.GetTypeParameterCount(typeArguments) : 0;

    ClassInterfaceStruct fromIface = ClassesStructsAndInterfaces.Instance.GetClassOrInterface(iFaceName, typeParameterCount);
    if (fromIface == null)
        return;

    string ns = AllParsedFiles.Instance.CurrentNamespace;
    string fileName = AllParsedFiles.Instance.CurrentFileName;

    // Copies the found interface's implicit implementations and method info into the current
    // interface, tagged with the current namespace and file.
    ClassesStructsAndInterfaces.Instance.AddImplicitMethodImplementationsForInterface(fromIface.TypeName, ns, fileName, ci.Name);
    ClassesStructsAndInterfaces.Instance.AddMethodInfoForClass(fromIface.TypeName, null, null, ci.Name, ci.FileIndex, fileName, ns);
    }

    #endregion

    #region AddInheritedMethods

    public static void AddInheritedMethods(ClassInterfaceStruct type, string typeArguments)
    {
    if (type == null)
        return;

    if (type.ClassType == EnumClassType.InterfaceType)
        return;

    List<string> typeArgumentList = typeArguments.Length > 0 ? Generics.GetTypeParameters(typeArguments) : null;

    bool first = true;
    foreach (ClassInterfaceStruct baseType in ClassesStructsAndInterfaces.Instance.GetClassInterfaceLists(type))
    {
        List<string> typeParameters = null;
        if (first)
        {
            typeParameters = baseType.TypeParameters;
            first = false;
        }
        else
        {
            typeArgumentList = null;
        }

        ClassesStructsAndInterfaces.Instance.AddMethodInfoForClass(baseType.TypeName, typeParameters, typeArgumentList, type.Name, type.FileIndex, AllParsedFiles.Instance.CurrentFileName, AllParsedFiles.Instance.CurrentNamespace);
    }
    }

    #endregion

    #region ConvertAssemblyAttribute

    public static bool ConvertAssemblyAttribute(string line, string fileName, List<string> declarations)
    {
    // && binds tighter than ||, so any project conversion qualifies. Otherwise only a separate
    // AssemblyInfo.java or AssemblyInfo.h output file does.
    bool isAssemblyInfoFile = App.ConvertingProject || (App.SeparateJavaFiles && fileName == "AssemblyInfo.java" || App.SeparateHeaderFiles && fileName == "AssemblyInfo.h");
    if (!isAssemblyInfoFile || !Options.Current.ConvertAssemblyAttributes)
        return false;

    string trimmedLine = line.TrimStart();
    bool isAssemblyAttribute = App.FromCSharp && StringFunctions.BeginsWith(trimmedLine, "[assembly:") || App.FromVisualBasic && StringFunctions.BeginsWith(trimmedLine, "<Assembly:");
    if (!isAssemblyAttribute)
        return false;

    // Trace [assembly: AssemblyTitle("Tool")]: the identifier after the colon is AssemblyTitle,
    // and the text between the first parenthesis pair is "Tool" with its quotes.
    int colonIndex = trimmedLine.IndexOf(':');
    if (colonIndex + 1 >= trimmedLine.Length)
        return false;

    string attributeName = Identifiers.GetIdentifier(trimmedLine.Substring(colonIndex + 1).TrimStart(), 0);
    if (attributeName.Length == 0)
        return false;

    int leftParenthesisIndex = trimmedLine.IndexOf('(');
    if (leftParenthesisIndex < 0)
        return false;

    int rightParenthesisIndex = Parentheses.GetRightParenthesisIndex(trimmedLine, leftParenthesisIndex);
    if (rightParenthesisIndex < 0)
        return false;

    string value = Parentheses.GetDataBetween(trimmedLine, leftParenthesisIndex, rightParenthesisIndex);
    if (value.Length == 0)
        return false;

    bool isString = false;
    string constantType;
    // A string literal must be longer than its two quotes, so an empty "" fails this test and goes
    // on to the other literal checks.
    if (StringParser.IsStringLiteral(value) && value.Length > 2)
    {
        isString = true;
        constantType = Variable.DataType(EnumDataType.String);
    }
    else if (StringParser.IsBooleanLiteral(value))
        constantType = Variable.DataType(EnumDataType.Boolean);
    else if (Numbers.IsIntegerLiteral(value))
        constantType = Variable.DataType(EnumDataType.Int);
    else if (Numbers.IsFloatingPointLiteral(value))
        constantType = Variable.DataType(EnumDataType.Double);
    else
        constantType = "";

    if (constantType.Length == 0)
        return false;

    // Java gets a public static final field. C++ gets static inline const for strings and static
    // constexpr otherwise, so the trace above becomes a static inline const AssemblyTitle =
    // "Tool".
    if (App.ToJava)
    {
        declarations.Add("public static final " + constantType + " " + attributeName + " = " + value + ";");
    }
    else if (App.ToCplusplus)
    {
        if (isString)
            declarations.Add("static inline const " + constantType + " " + attributeName + " = " + value + ";");
        else
            declarations.Add("static constexpr " + constantType + " " + attributeName + " = " + value + ";");
    }
    return true;
    }

    #endregion
}
