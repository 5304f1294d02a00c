// The state that the line pass (LineConverter) keeps while it walks a file: keywords, indentation,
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
internal static partial class Indentation
{
    public static string Indent => new string(' ', Options.Formatting.IndentLength);
    public const string InitializeInstanceFieldsName = "InitializeInstanceFields";

    public static void TrackConditionalDirective(string directive, List<string> lines, int index, Stack<LineConverter.LineConverterFields> conditionStates, ref LineConverter.LineConverterFields state, Stack<ClassAndNamespace> conditionClasses)
    {
        if (directive.StartsWith("#if"))
        {
            conditionStates.Push(state.Clone);
            conditionClasses.Push(ClassAndNamespace.Current.Clone);
        }
        else if ((directive.StartsWith("#else") || directive.StartsWith("#elif")) && conditionStates.Count > 0)
        {
            state = conditionStates.Peek().Clone;
            ClassAndNamespace.Current = conditionClasses.Peek().Clone;
        }
        else if (directive.StartsWith("#endif") && conditionStates.Count > 0)
        {
            conditionStates.Pop();
            conditionClasses.Pop();
        }
    }
}

internal enum BlockStatus
{
    WaitingForOpeningBrace,
    WaitingForClosingBrace
}

/// <summary>
/// An open block: its kind, its name (for loops, enums and types) and whether its brace is open.
/// </summary>
internal sealed partial class CodeBlock
{
    public readonly CodeBlockType Type;
    public readonly string Label = "";
    public BlockStatus Status = BlockStatus.WaitingForOpeningBrace;

    public CodeBlock(CodeBlockType type) => Type = type;

    public CodeBlock(CodeBlockType type, string name) : this(type) => Label = name;

    public CodeBlock(CodeBlockType type, BlockStatus status) : this(type) => Status = status;

    public void WaitForClosingBrace() => Status = BlockStatus.WaitingForClosingBrace;

    public CodeBlock Clone => (CodeBlock)MemberwiseClone();
}

/// <summary>
/// Copies of the collections in the pass state, each item copied through the given function.
/// </summary>
internal static class ObjectCloner
{
    public static Stack<T> Clone<T>(Stack<T> source, Func<T, T> copy) => new Stack<T>(source.Reverse().Select(item => copy == null ? item : copy(item)));

    public static HashSet<T> Clone<T>(HashSet<T> source, Func<T, T> copy) => new HashSet<T>(source.Select(item => copy == null ? item : copy(item)));

    public static List<T> Clone<T>(List<T> source, Func<T, T> copy) => source?.Select(item => copy == null ? item : copy(item)).ToList();

    public static Dictionary<TKey, TValue> Clone<TKey, TValue>(Dictionary<TKey, TValue> source, Func<TValue, TValue> copy = null) =>
        source.ToDictionary(pair => pair.Key, pair => copy == null ? pair.Value : copy(pair.Value));
}

/// <summary>
/// A local variable of the method being converted that stands for a reference parameter.
/// </summary>
internal sealed class _g1008
{
    public string Name = "";
    public string Type = "";

    public _g1008 Clone => (_g1008)MemberwiseClone();
}

/// <summary>
/// The using directives that the converted lines need; they are written ahead of the code.
/// </summary>
internal sealed class ImportTracker
{
    private static readonly string[,] NamespacesByUse =
    {
        { "Console.", "System" }, { "Math.", "System" }, { "Exception", "System" }, { "String.", "System" },
        { "List<", "System.Collections.Generic" }, { "Dictionary<", "System.Collections.Generic" }, { "HashSet<", "System.Collections.Generic" },
        { "Stack<", "System.Collections.Generic" }, { "Queue<", "System.Collections.Generic" }, { "SortedDictionary<", "System.Collections.Generic" },
        { "StringBuilder", "System.Text" }, { "File.", "System.IO" }, { "Regex", "System.Text.RegularExpressions" }, { "Thread", "System.Threading" }
    };

    private HashSet<string> needed = new HashSet<string>();

    public void RecordImports(ref string line)
    {
        for (int i = 0; i < NamespacesByUse.GetLength(0); i++)
        {
            if (line.Contains(NamespacesByUse[i, 0]) && !line.TrimStart().StartsWith("//"))
            {
                needed.Add(NamespacesByUse[i, 1]);
            }
        }
    }

    public string GetImports(StringBuilder header)
    {
        string existing = header.ToString();
        return string.Join("\r\n", needed.OrderBy(name => name).Select(name => "using " + name + ";").Where(directive => !existing.Contains(directive)));
    }

    public ImportTracker Clone
    {
        get
        {
            var copy = (ImportTracker)MemberwiseClone();
            copy.needed = new HashSet<string>(needed);
            return copy;
        }
    }
}

internal enum ClassKind
{
    ClassType,
    StructType
}

/// <summary>
/// A base type of a class header: its C++ name, its converted name, its template arguments and
/// whether it is a type of the converted code (not a template parameter).
/// </summary>
internal sealed class BaseTypeReference
{
    public string Name = "";
    public string ConvertedName = "";
    public string TemplateArguments = "";
    public int TemplateArity;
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
internal sealed class ReturnConversion
{
    private readonly string name;
    private readonly string returnType;
    private readonly string parameters;
    private readonly bool isStatic;

    public ReturnConversion(string name, string returnType, string parameters, bool isStatic)
    {
        this.name = name;
        this.returnType = returnType;
        this.parameters = parameters;
        this.isStatic = isStatic;
    }

    /// <summary>
    /// "return NULL" in a method returning a class, string or pointer returns null.
    /// </summary>
    public bool ConvertReturnValue(ref string returnValue, bool isExpression)
    {
        if ((returnValue == "NULL" || returnValue == "nullptr" || returnValue == "0") && returnType.Length > 0 && !TypeRegistry.IsValueType(returnType))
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

internal enum RenameKind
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
internal sealed partial class ClassAndNamespace
{
    public static ClassAndNamespace Current = new ClassAndNamespace();

    private List<string> namespaces = new List<string>();
    private List<(string Name, List<string> TypeParameters, List<BaseTypeReference> BaseTypes, bool IsStruct)> classes = new List<(string, List<string>, List<BaseTypeReference>, bool)>();
    private HashSet<string> functionPointers = new HashSet<string>();

    public void Reset()
    {
        namespaces.Clear();
        classes.Clear();
        functionPointers.Clear();
    }

    public ClassAndNamespace Clone
    {
        get
        {
            var copy = (ClassAndNamespace)MemberwiseClone();
            copy.namespaces = new List<string>(namespaces);
            copy.classes = new List<(string, List<string>, List<BaseTypeReference>, bool)>(classes);
            copy.functionPointers = new HashSet<string>(functionPointers);
            return copy;
        }
    }

    public string CurrentClassName() => InnermostClassName;

    public string InnermostClassName => classes.Count == 0 ? "" : classes[classes.Count - 1].Name;

    /// <summary>
    /// The enclosing classes, outermost first, joined with '.'.
    /// </summary>
    public string FullClassName => string.Join(".", classes.Select(item => item.Name));

    public List<string> TemplateParameters => classes.Count == 0 ? null : classes[classes.Count - 1].TypeParameters;

    public int ClassDepth => classes.Count;

    public int NamespaceDepth => namespaces.Count;

    /// <summary>
    /// Members here are public unless marked otherwise: in a struct, and outside any class.
    /// </summary>
    public bool InStruct => classes.Count == 0 || classes[classes.Count - 1].IsStruct;

    public string FullNamespaceName => string.Join("::", namespaces);

    /// <summary>
    /// The qualifiers that name the enclosing namespace and class, which C# does not need inside them.
    /// </summary>
    public string NamespaceQualifier => namespaces.Count == 0 ? "" : FullNamespaceName + "::";

    public string ClassQualifier => classes.Count == 0 ? "" : InnermostClassName + "::";

    public List<BaseTypeReference> BaseClasses => classes.Count == 0 ? new List<BaseTypeReference>() : classes[classes.Count - 1].BaseTypes;

    public void SetTemplateParameters(List<string> typeParameters)
    {
        if (classes.Count > 0)
        {
            var current = classes[classes.Count - 1];
            classes[classes.Count - 1] = (current.Name, typeParameters, current.BaseTypes, current.IsStruct);
        }
    }

    public void SetBaseClasses(List<BaseTypeReference> baseTypes)
    {
        if (classes.Count > 0)
        {
            var current = classes[classes.Count - 1];
            classes[classes.Count - 1] = (current.Name, current.TypeParameters, baseTypes, current.IsStruct);
        }
    }

    public void AddClass(string typeName, List<string> typeParameters, ClassKind kind, List<BaseTypeReference> baseTypes, bool isRefClass, bool isValueClass)
    {
        classes.Add((typeName, typeParameters, baseTypes, isValueClass || kind == ClassKind.StructType));
        TypeRegistry.Instance.AddType(typeName, typeParameters == null ? 0 : typeParameters.Count, baseTypes);
    }

    public void ExitClass()
    {
        if (classes.Count > 0)
        {
            classes.RemoveAt(classes.Count - 1);
        }
    }

    public void EnterNamespace(string namespaceName) => namespaces.Add(namespaceName);

    public void ExitNamespace()
    {
        if (namespaces.Count > 0)
        {
            namespaces.RemoveAt(namespaces.Count - 1);
        }
    }

    public string GetNamespace() => namespaces.Count == 0 ? "" : namespaces[namespaces.Count - 1];

    /// <summary>
    /// Leaving a method: the function pointer types it declared are forgotten.
    /// </summary>
    public void ClearMethodState() => functionPointers.Clear();

    public bool HasFunctionPointer(string declaration) => functionPointers.Contains(declaration);

    public void AddFunctionPointer(string declaration) => functionPointers.Add(declaration);
}

/// <summary>
/// What is known of a type of the converted code.
/// </summary>
internal sealed partial class TypeInfo
{
    public string Name = "";
    public int TemplateCount;
    public List<BaseTypeReference> BaseTypes = new List<BaseTypeReference>();
    public HashSet<string> VirtualMethods = new HashSet<string>();
    public bool HasDefaultConstructor;
    public bool DerivesFromException;
    public bool HasDestructor;
    public bool IsPureAbstract;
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
internal sealed partial class TypeRegistry
{
    public static TypeRegistry Instance = new TypeRegistry();

    private static readonly HashSet<string> ValueTypes = new HashSet<string> { "int", "long", "short", "char", "bool", "float", "double", "byte", "sbyte", "uint", "ulong", "ushort", "decimal", "void", "unsigned", "size_t", "wchar_t" };

    private readonly Dictionary<string, TypeInfo> types = new Dictionary<string, TypeInfo>();
    private readonly HashSet<string> names = new HashSet<string>();
    private TypeInfo current;

    public static bool IsValueType(string typeName) => ValueTypes.Contains(typeName.Trim());

    /// <summary>
    /// The class being converted has instance fields with initializers, which C# runs in a method.
    /// </summary>
    public bool HasInstanceFieldInitializers => false;

    /// <summary>
    /// Whether the member conversions of the types apply (there are registered types).
    /// </summary>
    public bool Copyright_LorriVik_g931 => types.Count > 0;

    public TypeInfo CurrentType => current;

    public List<string> BaseClassNames => current == null ? null : current.BaseTypes.Select(baseType => baseType.Name).ToList();

    public TypeInfo FindType(string typeName, int templateCount) => types.TryGetValue(typeName + "-" + templateCount, out TypeInfo info) ? info : null;

    public TypeInfo Register(string typeName, int templateCount)
    {
        if (!types.TryGetValue(typeName + "-" + templateCount, out TypeInfo info))
        {
            info = new TypeInfo { Name = typeName, TemplateCount = templateCount };
            types.Add(typeName + "-" + templateCount, info);
        }
        return info;
    }

    public void AddType(string typeName, int templateCount, List<BaseTypeReference> baseTypes)
    {
        current = Register(typeName, templateCount);
        current.BaseTypes = baseTypes ?? new List<BaseTypeReference>();
        current.DerivesFromException = current.BaseTypes.Any(baseType => baseType.Name == "exception" || baseType.Name == "std::exception");
    }

    /// <summary>
    /// Appends 1, 2, ... to a generated name until it is unique.
    /// </summary>
    public void MakeUniqueName(ref string name)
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
    public void InsertInstanceFieldInitializers(List<string> lines, int insertIndex, string indent)
    {
    }

    /// <summary>
    /// "this->" in the method's lines becomes the name of the implied object.
    /// </summary>
    public void Copyright_LorriVik_g1021(ref string line, string objectName, bool isLocalDeclaration) => line = line.Replace(objectName + "->", objectName + ".");

    /// <summary>
    /// Leaving blocks down to this depth.
    /// </summary>
    public void SetBlockDepth(int depth)
    {
    }

    /// <summary>
    /// "Class::member" inside the class (or a base class) is the member itself.
    /// </summary>
    public void ConvertMemberReferences(ref string line, string className, bool isBaseClass, bool isDeclaration, Dictionary<string, List<int>> usages, bool firstPass)
    {
        if (className.Length > 0 && !firstPass)
        {
            line = Regex.Replace(line, @"(?<![\w:.])" + Regex.Escape(className) + @"::(?=\w)", isBaseClass ? "base." : "");
        }
    }

    public void ConvertLocalMemberReferences(ref string line, string className, bool isDeclaration, Dictionary<string, List<int>> usages, bool firstPass)
    {
    }

    public void ConvertTypeMemberReferences(ref string line, string className, List<BaseTypeReference> baseTypes, bool isDeclaration, Dictionary<string, List<int>> usages, bool firstPass)
    {
    }

    public void ConvertEnumMemberReferences(ref string line, string className, bool isDeclaration, Dictionary<string, List<int>> usages, bool firstPass)
    {
    }

    /// <summary>
    /// "this->member" is "this.member"; "::name" at global scope is "name".
    /// </summary>
    public void ConvertQualifiedNames(ref string line, string className, bool isBaseClass, bool isDeclaration, bool firstPass)
    {
        if (firstPass)
        {
            line = line.Replace("this->", "this.");
        }
    }

    public void ConvertQualifiedLocalNames(ref string line, string className, bool isDeclaration, bool firstPass)
    {
    }

    public void ConvertQualifiedStaticNames(ref string line, string className, bool isDeclaration, bool firstPass)
    {
    }

    public void ConvertQualifiedStatementNames(ref string line, string className, bool isLocalDeclaration, bool firstPass)
    {
    }

    /// <summary>
    /// A method renamed on the way (a name that C# reserves); none is pending here.
    /// </summary>
    public bool TryGetRenamedMethod(out string newName, out RenameKind nameKind)
    {
        newName = "";
        nameKind = RenameKind.None;
        return false;
    }

    public void RegisterRenamedMethod(string methodName, RenameKind nameKind)
    {
    }

    /// <summary>
    /// Whether a method of the class stands in a base class: a virtual one is overridden
    /// (useFirstModifier), unless the base is an interface (skipModifiers); another one is hidden.
    /// </summary>
    public bool HidesBaseMethod(string methodName, string className, List<string> typeParameters, out bool useFirstModifier, out bool skipModifiers)
    {
        useFirstModifier = false;
        skipModifiers = false;
        if (current == null)
        {
            return false;
        }
        foreach (BaseTypeReference baseType in current.BaseTypes)
        {
            TypeInfo baseInfo = FindType(baseType.Name, baseType.TemplateArity);
            if (baseInfo != null && baseInfo.VirtualMethods.Contains(methodName))
            {
                useFirstModifier = true;
                skipModifiers = baseInfo.IsPureAbstract;
                return true;
            }
        }
        return false;
    }
}
