/*
 * Holds what the parser learned about one type declaration: its name, line, kind, base type,
 * interfaces, type parameters and members. Members are added through helpers that build
 * TypeMemberInfo records with fixed flag patterns.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal sealed class TypeDeclarationInfo : ParsedCodeElement
{
    public readonly TypeKind Kind;

    public TypeDeclarationInfo BaseType { get; private set; }

    public int LineNumber { get; private set; }

    public string Name { get; private set; }

    public readonly List<TypeMemberInfo> Members = new List<TypeMemberInfo>();
    public readonly List<string> TypeParameters = new List<string>();
    public readonly HashSet<TypeReference> Interfaces = new HashSet<TypeReference>();

    public TypeDeclarationInfo(string name, int lineNumber, TypeKind kind)
    {
        Name = name;
        LineNumber = lineNumber;
        Kind = kind;
    }

    /// <summary>
    /// The base is stored as a new class-kind declaration holding only a name and line, with no
    /// members or interfaces.
    /// </summary>
    public void SetBaseType(string name, int lineNumber)
    {
        BaseType = new TypeDeclarationInfo(name, lineNumber, TypeKind.ClassType);
    }

    public void AddInterface(string name, int lineNumber)
    {
        Interfaces.Add(new TypeReference(name, lineNumber));
    }

    public void AddTypeParameter(string name)
    {
        TypeParameters.Add(name);
    }

    public void AddMember(TypeMemberInfo member)
    {
        Members.Add(member);
    }

    /// <summary>
    /// The return-value flag is true only for a non-empty returnType, so an empty string marks a
    /// member with no return type.
    /// </summary>
    public void AddMember(string name, bool isStatic, int lineNumber, int parameterCount, string returnType, MemberModifiers modifiers, bool isOverride)
    {
        Members.Add(new TypeMemberInfo(name, false, false, isStatic, lineNumber, parameterCount, false, (returnType.Length > 0), modifiers, isOverride));
    }

    /// <summary>
    /// Passes zero for line number and parameter count; the type string counts only through whether
    /// it is empty.
    /// </summary>
    public void AddProperty(string name, string type, MemberModifiers modifiers)
    {
        Members.Add(new TypeMemberInfo(name, false, true, false, 0, 0, false, (type.Length > 0), modifiers, false));
    }

    /// <summary>
    /// Differs from AddProperty only in setting the second constructor argument instead of the
    /// third.
    /// </summary>
    public void AddField(string name, string type, MemberModifiers modifiers)
    {
        Members.Add(new TypeMemberInfo(name, true, false, false, 0, 0, false, (type.Length > 0), modifiers, false));
    }
}
