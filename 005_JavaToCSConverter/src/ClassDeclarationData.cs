/*
 * Holds what the converter knows about a declared class: its member list, base class, interfaces,
 * methods and annotations, and whether it can still be treated as a functional interface.
 * ClassDataBase keeps a flat list of member records. Fields, methods and nested types are appended
 * to it, and InheritBaseClassMembers extends it with the non-private members of a registered base
 * class. ParseBaseTypes or SetBaseClass must set BaseClass before members are inherited.
 * Functional-interface candidacy starts from the constructor flag and is dropped once a second
 * method is added or CheckBaseType matches a known type; only the first method's signature is
 * captured.
 */
using System.Collections.Generic;

internal abstract class ClassDataBase : CodeElement
{
    public readonly string Name;
    public readonly ClassKind Kind;
    public readonly List<string> TypeParameters;
    public int TypeParameterCount { get; private set; }
    public string FullName { get; private set; }
    public readonly List<ClassMemberInfo> MemberList = new List<ClassMemberInfo>();

    protected ClassDataBase(string name, string fullName, ClassKind kind, List<string> typeParameters)
    {
        Name = name;
        FullName = fullName;
        Kind = kind;
        TypeParameters = typeParameters;
        if (TypeParameters != null)
        {
            TypeParameterCount = TypeParameters.Count;
            return;
        }
        TypeParameterCount = 0;
    }

    public List<ClassMemberInfo> Members
    {
        get { return MemberList; }
    }

    /// <summary>
    /// Linear search by name only, so a field, a method or a nested type of that name all count,
    /// and overloads or inherited copies are not told apart.
    /// </summary>
    public bool HasMember(string name)
    {
        foreach (ClassMemberInfo member in MemberList)
        {
            if (member.Name == name)
                return true;
        }
        return false;
    }

    public void AddMethod(string name, bool isAbstract, int argumentCount, int typeParameterCount, bool isStatic, AccessModifier access, bool isFinal, bool hasVarArgs)
    {
        // The two leading flags separate the three member kinds: both false for a method, true
        // then false for a field (AddField), and false then true for a nested type
        // (AddNestedType).
        MemberList.Add(new ClassMemberInfo(name, false, false, isAbstract, argumentCount, typeParameterCount, isFinal, isStatic, access, hasVarArgs));
    }

    public void AddNestedType(string name, bool isStatic, AccessModifier access, bool isFinal)
    {
        MemberList.Add(new ClassMemberInfo(name, false, true, false, 0, 0, isFinal, isStatic, access, false));
    }

    public void AddField(string name, bool isStatic, AccessModifier access, bool isFinal)
    {
        MemberList.Add(new ClassMemberInfo(name, true, false, false, 0, 0, isFinal, isStatic, access, false));
    }
}

internal abstract class ClassDeclarationData : ClassDataBase
{
    private bool functionalInterfaceCandidate;
    public readonly bool IsInnerClass;
    public BaseTypeData BaseClass { get; private set; }
    public List<BaseTypeData> Interfaces { get; private set; }
    public bool HasExplicitConstructor { get; private set; }
    private string functionalMethodName = "";
    private string functionalMethodReturnType = "";
    private string functionalMethodParameters = "";
    public List<string> Annotations { get; private set; } = new List<string>();
    public List<MethodData> Methods { get; private set; } = new List<MethodData>();

    protected ClassDeclarationData(string name, string fullName, ClassKind kind, List<string> typeParameters, bool isStatic, bool isFunctionalInterfaceCandidate)
        : base(name, fullName, kind, typeParameters)
    {
        // Inner is decided from the shared ClassContext depth at construction time, so the object
        // must be created while that depth still describes where this class sits; a non-static
        // class at depth 2 or more is inner, one at depth 1 is not.
        IsInnerClass = !isStatic && kind == ClassKind.Class && ClassContext.Instance.ClassDepth > 1;
        functionalInterfaceCandidate = isFunctionalInterfaceCandidate;
    }

    public void SetBaseClass(BaseTypeData baseClass)
    {
        // A class naming itself as its base is ignored and BaseClass stays unchanged;
        // ParseBaseTypes assigns the property directly and does not make this check.
        if (FullName == baseClass.FullName)
            return;
        BaseClass = baseClass;
    }

    public void AddInterface(BaseTypeData interfaceType)
    {
        if (Interfaces == null)
            Interfaces = new List<BaseTypeData>();
        Interfaces.Add(interfaceType);
    }

    public void InheritBaseClassMembers()
    {
        if (BaseClass != null)
        {
            // The base is looked up by full name and generic argument count, and an unregistered
            // base adds nothing. Each non-private member is added as its InheritedCopy with no
            // check against names already in the list.
            ClassInfo baseClassInfo = ClassRegistry.Instance.GetClass(BaseClass.FullName, BaseClass.GenericArgumentCount);
            if (baseClassInfo != null)
            {
                foreach (ClassMemberInfo member in baseClassInfo.MemberList)
                {
                    if (!member.IsPrivate)
                        MemberList.Add(member.InheritedCopy);
                }
            }
        }
    }

    /// <summary>
    /// While still a candidate this returns true with the first method's captured name, return type
    /// and parameters, which are empty strings if no method has been added yet; once candidacy is
    /// lost it returns false with empty outputs.
    /// </summary>
    public bool TryGetFunctionalMethod(out string name, out string returnType, out string parameters)
    {
        if (functionalInterfaceCandidate)
        {
            name = functionalMethodName;
            returnType = functionalMethodReturnType;
            parameters = functionalMethodParameters;
            return true;
        }
        name = "";
        returnType = "";
        parameters = "";
        return false;
    }

    public void AddMethod(MethodData method)
    {
        Methods.Add(method);
        // Only the first method's signature is captured; the second call clears candidacy and
        // leaves the captured strings in place, and TryGetFunctionalMethod then no longer returns
        // them.
        if (functionalInterfaceCandidate)
        {
            if (Methods.Count > 1)
            {
                functionalInterfaceCandidate = false;
                return;
            }
            functionalMethodName = method.Name;
            if (method.ReturnType == null)
                functionalMethodReturnType = "";
            else
                functionalMethodReturnType = method.ReturnType.BaseType + method.ReturnType.ConvertedGenericArguments + method.ReturnType.ArraySuffix;
            string parameters = "";
            if (method.Parameters != null)
            {
                for (int i = 0; i < method.Parameters.Count; i++)
                {
                    if (i > 0)
                        parameters += ", ";
                    // Parameter declarations are joined with ", ", so "int a" and "String b" give
                    // "int a, String b"; a null list gives "".
                    parameters += method.Parameters[i].Declaration;
                }
            }
            functionalMethodParameters = parameters;
        }
    }

    public void MarkHasExplicitConstructor()
    {
        HasExplicitConstructor = true;
    }

    public bool CheckBaseType(string name, List<string> genericArguments, int genericArgumentCount)
    {
        // A base type recognised by any of the three FunctionalTypeChecks tests disqualifies the
        // class as a functional interface and returns false; anything else returns true and leaves
        // candidacy as it was.
        if (FunctionalTypeChecks.IsKnownType(name, genericArguments, genericArgumentCount) || FunctionalTypeChecks.IsKnownGenericType(name, genericArguments, genericArgumentCount) || FunctionalTypeChecks.IsKnownInterfaceType(name, genericArguments, genericArgumentCount))
        {
            functionalInterfaceCandidate = false;
            return false;
        }
        return true;
    }

    public void ParseBaseTypes(string declaration, string baseClass, string baseClassGenericArguments)
    {
        int implementsIndex;
        // An empty base class name leaves BaseClass untouched; otherwise the name is qualified
        // with its generic argument count, so the same name with a different arity resolves
        // separately.
        if (baseClass.Length > 0)
        {
            string baseClassFullName = TypeHelper.QualifyName(baseClass, GenericArgumentHelper.Count(baseClassGenericArguments));
            BaseClass = new BaseTypeData(TypeNameSplitter.GetSimpleName(baseClass), baseClass, baseClassFullName, baseClassGenericArguments);
        }
        implementsIndex = CodeScanner.IndexOfKeyword(declaration, Keywords.Implements, 0, true);
        // An "implements" found inside angle brackets belongs to a generic argument list rather
        // than to this declaration, so it is treated as absent.
        if (BracketScanner.IsWithin(declaration, implementsIndex, BracketType.Angle))
            implementsIndex = -1;
        if (implementsIndex > -1)
        {
            // The text after the keyword is split on commas outside brackets, so an interface such
            // as Map<K, V> stays one item; each item is qualified by name and argument count and
            // then added through AddInterface.
            foreach (string item in CodeScanner.SplitOutsideBrackets(declaration.Substring(implementsIndex + Keywords.Implements.Length).Trim(), ',', false))
            {
                string name, genericArguments;
                TypeNameSplitter.SplitGeneric(item.Trim(), out name, out genericArguments);
                string simpleName = TypeNameSplitter.GetSimpleName(name);
                string fullName = TypeHelper.QualifyName(name, GenericArgumentHelper.Count(genericArguments));
                AddInterface(new BaseTypeData(simpleName, name, fullName, genericArguments));
            }
        }
    }
}
