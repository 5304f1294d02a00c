// The state that the line pass (_g3930) keeps while it walks a file: keywords, indentation,
// blocks, the enclosing namespace and class, and the types met so far.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// One level of indentation (the indent size of the White Space Formatting Options page), and the
/// #if groups: at #if the pass state is saved, at #else and #elif the saved state is taken up
/// again, at #endif it is dropped.
/// </summary>
internal static partial class _g3767
{
    public static string _g3779 => new string(' ', Options.Formatting.IndentLength);
    public const string _g3784 = "InitializeInstanceFields";

    public static void _g3783(string directive, List<string> lines, int index, Stack<_g3930._g3932> conditionStates, ref _g3930._g3932 state, Stack<_g3983> conditionClasses)
    {
        if (directive.StartsWith("#if"))
        {
            conditionStates.Push(state._g208);
            conditionClasses.Push(_g3983._g3984._g208);
        }
        else if ((directive.StartsWith("#else") || directive.StartsWith("#elif")) && conditionStates.Count > 0)
        {
            state = conditionStates.Peek()._g208;
            _g3983._g3984 = conditionClasses.Peek()._g208;
        }
        else if (directive.StartsWith("#endif") && conditionStates.Count > 0)
        {
            conditionStates.Pop();
            conditionClasses.Pop();
        }
    }
}

internal enum _g1039
{
    WaitingForOpeningBrace,
    WaitingForClosingBrace
}

/// <summary>
/// An open block: its kind, its name (for loops, enums and types) and whether its brace is open.
/// </summary>
internal sealed partial class Copyright_LorriVik_g3841
{
    public readonly CodeBlockType _g3843;
    public readonly string _g3842 = "";
    public _g1039 _g3844 = _g1039.WaitingForOpeningBrace;

    public Copyright_LorriVik_g3841(CodeBlockType type) => _g3843 = type;

    public Copyright_LorriVik_g3841(CodeBlockType type, string name) : this(type) => _g3842 = name;

    public Copyright_LorriVik_g3841(CodeBlockType type, _g1039 status) : this(type) => _g3844 = status;

    public void _g3845() => _g3844 = _g1039.WaitingForClosingBrace;

    public Copyright_LorriVik_g3841 _g208 => (Copyright_LorriVik_g3841)MemberwiseClone();
}

/// <summary>
/// Copies of the collections in the pass state, each item copied through the given function.
/// </summary>
internal static class _g207
{
    public static Stack<T> _g208<T>(Stack<T> source, Func<T, T> copy) => new Stack<T>(source.Reverse().Select(item => copy == null ? item : copy(item)));

    public static HashSet<T> _g208<T>(HashSet<T> source, Func<T, T> copy) => new HashSet<T>(source.Select(item => copy == null ? item : copy(item)));

    public static List<T> _g208<T>(List<T> source, Func<T, T> copy) => source?.Select(item => copy == null ? item : copy(item)).ToList();

    public static Dictionary<TKey, TValue> _g208<TKey, TValue>(Dictionary<TKey, TValue> source, Func<TValue, TValue> copy = null) =>
        source.ToDictionary(pair => pair.Key, pair => copy == null ? pair.Value : copy(pair.Value));
}

/// <summary>
/// A local variable of the method being converted that stands for a reference parameter.
/// </summary>
internal sealed class _g1008
{
    public string Name = "";
    public string Type = "";

    public _g1008 _g208 => (_g1008)MemberwiseClone();
}

/// <summary>
/// The using directives that the converted lines need; they are written ahead of the code.
/// </summary>
internal sealed class _g1209
{
    private static readonly string[,] NamespacesByUse =
    {
        { "Console.", "System" }, { "Math.", "System" }, { "Exception", "System" }, { "String.", "System" },
        { "List<", "System.Collections.Generic" }, { "Dictionary<", "System.Collections.Generic" }, { "HashSet<", "System.Collections.Generic" },
        { "Stack<", "System.Collections.Generic" }, { "Queue<", "System.Collections.Generic" }, { "SortedDictionary<", "System.Collections.Generic" },
        { "StringBuilder", "System.Text" }, { "File.", "System.IO" }, { "Regex", "System.Text.RegularExpressions" }, { "Thread", "System.Threading" }
    };

    private HashSet<string> needed = new HashSet<string>();

    public void _g1220(ref string line)
    {
        for (int i = 0; i < NamespacesByUse.GetLength(0); i++)
        {
            if (line.Contains(NamespacesByUse[i, 0]) && !line.TrimStart().StartsWith("//"))
            {
                needed.Add(NamespacesByUse[i, 1]);
            }
        }
    }

    public string _g1223(StringBuilder header)
    {
        string existing = header.ToString();
        return string.Join("\r\n", needed.OrderBy(name => name).Select(name => "using " + name + ";").Where(directive => !existing.Contains(directive)));
    }

    public _g1209 _g208
    {
        get
        {
            var copy = (_g1209)MemberwiseClone();
            copy.needed = new HashSet<string>(needed);
            return copy;
        }
    }
}

internal enum _g213
{
    ClassType,
    StructType
}

/// <summary>
/// A base type of a class header: its C++ name, its converted name, its template arguments and
/// whether it is a type of the converted code (not a template parameter).
/// </summary>
internal sealed class _g357
{
    public string _g360 = "";
    public string _g359 = "";
    public string Copyright_LorriVik_g361 = "";
    public int _g362;
    public bool _g363 = true;
}

/// <summary>
/// The method whose header was just converted: its name, return type and parameters.
/// </summary>
internal sealed class _g355
{
    public string Copyright_LorriVik_g146 = "";
    public string Copyright_LorriVik_g356 = "";
    public string _g147 = "";

    public _g355()
    {
    }

    public _g355(string typeName, string modifier, string arraySuffix)
    {
        Copyright_LorriVik_g146 = typeName;
        Copyright_LorriVik_g356 = modifier;
        _g147 = arraySuffix;
    }
}

/// <summary>
/// The method being converted, for its return statements: a method that returns a reference
/// parameter's value returns it through that parameter.
/// </summary>
internal sealed class _g3974
{
    private readonly string name;
    private readonly string returnType;
    private readonly string parameters;
    private readonly bool isStatic;

    public _g3974(string name, string returnType, string parameters, bool isStatic)
    {
        this.name = name;
        this.returnType = returnType;
        this.parameters = parameters;
        this.isStatic = isStatic;
    }

    /// <summary>
    /// "return NULL" in a method returning a class, string or pointer returns null.
    /// </summary>
    public bool _g3980(ref string returnValue, bool isExpression)
    {
        if ((returnValue == "NULL" || returnValue == "nullptr" || returnValue == "0") && returnType.Length > 0 && !_g4084.IsValueType(returnType))
        {
            returnValue = "null";
            return true;
        }
        return false;
    }
}

internal sealed class _g925
{
}

internal enum _g4083
{
    None,
    Renamed
}

internal enum _g604
{
    None,
    Local,
    Field
}

internal enum Copyright_LorriVik_g2401
{
    None,
    Namespaces
}

/// <summary>
/// The namespaces and classes that enclose the line being converted.
/// </summary>
internal sealed partial class _g3983
{
    public static _g3983 _g3984 = new _g3983();

    private List<string> namespaces = new List<string>();
    private List<(string Name, List<string> TypeParameters, List<_g357> BaseTypes, bool IsStruct)> classes = new List<(string, List<string>, List<_g357>, bool)>();
    private HashSet<string> functionPointers = new HashSet<string>();

    public void Copyright_LorriVik_g2806()
    {
        namespaces.Clear();
        classes.Clear();
        functionPointers.Clear();
    }

    public _g3983 _g208
    {
        get
        {
            var copy = (_g3983)MemberwiseClone();
            copy.namespaces = new List<string>(namespaces);
            copy.classes = new List<(string, List<string>, List<_g357>, bool)>(classes);
            copy.functionPointers = new HashSet<string>(functionPointers);
            return copy;
        }
    }

    public string _g2788() => _g2789;

    public string _g2789 => classes.Count == 0 ? "" : classes[classes.Count - 1].Name;

    /// <summary>
    /// The enclosing classes, outermost first, joined with '.'.
    /// </summary>
    public string _g2797 => string.Join(".", classes.Select(item => item.Name));

    public List<string> _g2779 => classes.Count == 0 ? null : classes[classes.Count - 1].TypeParameters;

    public int _g2780 => classes.Count;

    public int _g2784 => namespaces.Count;

    /// <summary>
    /// Members here are public unless marked otherwise: in a struct, and outside any class.
    /// </summary>
    public bool _g2810 => classes.Count == 0 || classes[classes.Count - 1].IsStruct;

    public string _g2794 => string.Join("::", namespaces);

    /// <summary>
    /// The qualifiers that name the enclosing namespace and class, which C# does not need inside them.
    /// </summary>
    public string _g2778 => namespaces.Count == 0 ? "" : _g2794 + "::";

    public string _g2768 => classes.Count == 0 ? "" : _g2789 + "::";

    public List<_g357> _g2808 => classes.Count == 0 ? new List<_g357>() : classes[classes.Count - 1].BaseTypes;

    public void _g2812(List<string> typeParameters)
    {
        if (classes.Count > 0)
        {
            var current = classes[classes.Count - 1];
            classes[classes.Count - 1] = (current.Name, typeParameters, current.BaseTypes, current.IsStruct);
        }
    }

    public void _g2813(List<_g357> baseTypes)
    {
        if (classes.Count > 0)
        {
            var current = classes[classes.Count - 1];
            classes[classes.Count - 1] = (current.Name, current.TypeParameters, baseTypes, current.IsStruct);
        }
    }

    public void _g3989(string typeName, List<string> typeParameters, _g213 kind, List<_g357> baseTypes, bool isRefClass, bool isValueClass)
    {
        classes.Add((typeName, typeParameters, baseTypes, isValueClass || kind == _g213.StructType));
        _g4084._g3984.AddType(typeName, typeParameters == null ? 0 : typeParameters.Count, baseTypes);
    }

    public void _g2783()
    {
        if (classes.Count > 0)
        {
            classes.RemoveAt(classes.Count - 1);
        }
    }

    public void _g2785(string namespaceName) => namespaces.Add(namespaceName);

    public void Copyright_LorriVik_g2786()
    {
        if (namespaces.Count > 0)
        {
            namespaces.RemoveAt(namespaces.Count - 1);
        }
    }

    public string _g2793() => namespaces.Count == 0 ? "" : namespaces[namespaces.Count - 1];

    /// <summary>
    /// Leaving a method: the function pointer types it declared are forgotten.
    /// </summary>
    public void _g2807() => functionPointers.Clear();

    public bool Copyright_LorriVik_g3991(string declaration) => functionPointers.Contains(declaration);

    public void _g3992(string declaration) => functionPointers.Add(declaration);
}

/// <summary>
/// What is known of a type of the converted code.
/// </summary>
internal sealed partial class _g4022
{
    public string Name = "";
    public int TemplateCount;
    public List<_g357> BaseTypes = new List<_g357>();
    public HashSet<string> VirtualMethods = new HashSet<string>();
    public bool _g4023;
    public bool _g2918;
    public bool _g2919;
    public bool _g2930;
    public bool _g2935;

    /// <summary>
    /// Whether the base declares the method; the out values tell whether it is declared
    /// virtual there (so an override) or not (so it is hidden).
    /// </summary>
    public bool _g2937(string methodName, string line, out bool isVirtual, out bool isHidden)
    {
        isVirtual = VirtualMethods.Contains(methodName);
        isHidden = !isVirtual;
        return isVirtual;
    }
}

/// <summary>
/// The types of the converted code: names made unique, classes with instance field
/// initializers, renamed methods.
/// </summary>
internal sealed partial class _g4084
{
    public static _g4084 _g3984 = new _g4084();

    private static readonly HashSet<string> ValueTypes = new HashSet<string> { "int", "long", "short", "char", "bool", "float", "double", "byte", "sbyte", "uint", "ulong", "ushort", "decimal", "void", "unsigned", "size_t", "wchar_t" };

    private readonly Dictionary<string, _g4022> types = new Dictionary<string, _g4022>();
    private readonly HashSet<string> names = new HashSet<string>();
    private _g4022 current;

    public static bool IsValueType(string typeName) => ValueTypes.Contains(typeName.Trim());

    /// <summary>
    /// The class being converted has instance fields with initializers, which C# runs in a method.
    /// </summary>
    public bool Copyright_LorriVik_g4091 => false;

    /// <summary>
    /// Whether the member conversions of the types apply (there are registered types).
    /// </summary>
    public bool Copyright_LorriVik_g931 => types.Count > 0;

    public _g4022 _g3102 => current;

    public List<string> _g3172 => current == null ? null : current.BaseTypes.Select(baseType => baseType._g360).ToList();

    public _g4022 _g3103(string typeName, int templateCount) => types.TryGetValue(typeName + "-" + templateCount, out _g4022 info) ? info : null;


    public _g4022 Register(string typeName, int templateCount)
    {
        if (!types.TryGetValue(typeName + "-" + templateCount, out _g4022 info))
        {
            info = new _g4022 { Name = typeName, TemplateCount = templateCount };
            types.Add(typeName + "-" + templateCount, info);
        }
        return info;
    }

    public void AddType(string typeName, int templateCount, List<_g357> baseTypes)
    {
        current = Register(typeName, templateCount);
        current.BaseTypes = baseTypes ?? new List<_g357>();
        current._g2918 = current.BaseTypes.Any(baseType => baseType._g360 == "exception" || baseType._g360 == "std::exception");
    }

    /// <summary>
    /// Appends 1, 2, ... to a generated name until it is unique.
    /// </summary>
    public void _g933(ref string name)
    {
        string baseName = name;
        for (int number = 1; names.Contains(name); number++)
        {
            name = baseName + number;
        }
        names.Add(name);
    }


    /// <summary>
    /// Inserts the method that sets the instance fields' initial values.
    /// </summary>
    public void _g4089(List<string> lines, int insertIndex, string indent)
    {
    }

    /// <summary>
    /// "this->" in the method's lines becomes the name of the implied object.
    /// </summary>
    public void Copyright_LorriVik_g1021(ref string line, string objectName, bool isLocalDeclaration) => line = line.Replace(objectName + "->", objectName + ".");

    /// <summary>
    /// Leaving blocks down to this depth.
    /// </summary>
    public void _g1064(int depth)
    {
    }

    /// <summary>
    /// "Class::member" inside the class (or a base class) is the member itself.
    /// </summary>
    public void _g4010(ref string line, string className, bool isBaseClass, bool isDeclaration, Dictionary<string, List<int>> usages, bool firstPass)
    {
        if (className.Length > 0 && !firstPass)
        {
            line = Regex.Replace(line, @"(?<![\w:.])" + Regex.Escape(className) + @"::(?=\w)", isBaseClass ? "base." : "");
        }
    }

    public void Copyright_LorriVik_g4011(ref string line, string className, bool isDeclaration, Dictionary<string, List<int>> usages, bool firstPass)
    {
    }

    public void _g4092(ref string line, string className, List<_g357> baseTypes, bool isDeclaration, Dictionary<string, List<int>> usages, bool firstPass)
    {
    }

    public void _g4093(ref string line, string className, bool isDeclaration, Dictionary<string, List<int>> usages, bool firstPass)
    {
    }

    /// <summary>
    /// "this->member" is "this.member"; "::name" at global scope is "name".
    /// </summary>
    public void _g4028(ref string line, string className, bool isBaseClass, bool isDeclaration, bool firstPass)
    {
        if (firstPass)
        {
            line = line.Replace("this->", "this.");
        }
    }

    public void _g4029(ref string line, string className, bool isDeclaration, bool firstPass)
    {
    }

    public void Copyright_LorriVik_g4101(ref string line, string className, bool isDeclaration, bool firstPass)
    {
    }

    public void _g4030(ref string line, string className, bool isLocalDeclaration, bool firstPass)
    {
    }

    /// <summary>
    /// A method renamed on the way (a name that C# reserves); none is pending here.
    /// </summary>
    public bool _g3137(out string newName, out _g4083 nameKind)
    {
        newName = "";
        nameKind = _g4083.None;
        return false;
    }

    public void _g4102(string methodName, _g4083 nameKind)
    {
    }

    /// <summary>
    /// Whether a method of the class stands in a base class: a virtual one is overridden
    /// (useFirstModifier), unless the base is an interface (skipModifiers); another one is hidden.
    /// </summary>
    public bool _g943(string methodName, string className, List<string> typeParameters, out bool useFirstModifier, out bool skipModifiers)
    {
        useFirstModifier = false;
        skipModifiers = false;
        if (current == null)
        {
            return false;
        }
        foreach (_g357 baseType in current.BaseTypes)
        {
            _g4022 baseInfo = _g3103(baseType._g360, baseType._g362);
            if (baseInfo != null && baseInfo.VirtualMethods.Contains(methodName))
            {
                useFirstModifier = true;
                skipModifiers = baseInfo._g2930;
                return true;
            }
        }
        return false;
    }
}
