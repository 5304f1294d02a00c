/*
 * Describes a type reference as a base type, generic-argument text and an array suffix. The
 * constructor resolves the base type to its registered full name when ClassRegistry knows it under
 * that generic argument count. VariableTypeData adds a variable name and declaration text. Its
 * ResolveTypeParameter replaces the type with the current base class's generic argument at the
 * referenced index, then calls the OnTypeChanged hook for subclasses.
 */
using System.Collections.Generic;

internal abstract class TypeReferenceData
{
    public readonly bool IsGeneric;
    public readonly bool IsArray;
    public readonly TypeCategory Category;

    protected abstract void OnTypeChanged();

    public TypeParameterReference TypeParameter { get; private set; }
    public string BaseType { get; protected set; }
    public string GenericArguments { get; protected set; }
    public string ArraySuffix { get; protected set; }
    public HashSet<TypeCategory> Categories { get; private set; } = new HashSet<TypeCategory>();

    protected TypeReferenceData(string baseType, string genericArguments, string arraySuffix, TypeParameterReference typeParameter)
    {
        int genericArgumentCount = genericArguments.Length > 0 ? GenericArgumentHelper.Count(genericArguments) : 0;
        ClassInfo classInfo;
        if (ClassRegistry.Instance.TryGetClass(baseType, genericArgumentCount, out classInfo))
            BaseType = classInfo.FullName;
        else
            BaseType = baseType;
        ArraySuffix = arraySuffix;
        GenericArguments = genericArguments;
        IsGeneric = genericArguments.Length > 0;
        IsArray = arraySuffix.Length > 0;
        TypeParameter = typeParameter;
        // Category is taken from the base type as passed in, not from the resolved full name
        // stored in BaseType.
        Category = TypeHelper.GetCategory(baseType);
    }

    public TypeReferenceData ShallowClone
    {
        get
        {
            TypeReferenceData clone = (TypeReferenceData)MemberwiseClone();
            if (Categories != null)
                clone.Categories = CloneHelper.ShallowClone<TypeCategory>(Categories, null);
            if (TypeParameter != null)
                clone.TypeParameter = TypeParameter.ShallowClone;
            return clone;
        }
    }
}

internal abstract class VariableTypeData : TypeReferenceData
{
    public readonly string Name;
    public readonly bool IsFinal;
    public readonly string Declaration;

    protected VariableTypeData(string name, bool isFinal, string baseType, string arraySuffix, string genericArguments, TypeParameterReference typeParameter)
        : base(baseType, genericArguments, arraySuffix, typeParameter)
    {
        Name = name;
        IsFinal = isFinal;
        // Declaration is built once here from the resolved parts; for example "Map", "<K, V>",
        // "[]" and "m" give "Map<K, V>[] m". ResolveTypeParameter later changes the parts but not
        // this text.
        Declaration = BaseType + GenericArguments + ArraySuffix + " " + Name;
    }

    public new VariableTypeData ShallowClone { get { return (VariableTypeData)base.ShallowClone; } }

    public void ResolveTypeParameter()
    {
        // An Index of -1 means there is no base-class argument to map. An empty argument from
        // ClassContext, such as an index past the base class's argument list, leaves the type as
        // it is.
        if (TypeParameter.Index > -1)
        {
            string argument = ClassContext.Instance.GetCurrentBaseClassGenericArgument(TypeParameter.Index);
            if (argument.Length > 0)
            {
                // The reference is reset before the split parts replace BaseType, GenericArguments
                // and ArraySuffix; IsGeneric and IsArray keep their constructor values.
                TypeParameter.Reset();
                string baseType, genericArguments, arraySuffix;
                TypeNameSplitter.Split(argument, out baseType, out genericArguments, out arraySuffix);
                BaseType = baseType;
                GenericArguments = genericArguments;
                ArraySuffix = arraySuffix;
                OnTypeChanged();
            }
        }
    }
}
