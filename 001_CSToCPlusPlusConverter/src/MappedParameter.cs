/*
 * Keeps a parameter's type name, modifier and suffix together with an ArgumentConverter built from
 * them, and rebuilds that converter each time UpdateConverter runs.
 */
namespace CSharpToCPlusPlus;
internal sealed class MappedParameter : ParameterInfo
{
    public ArgumentConverter Converter { get; private set; }

    public MappedParameter(string name, string typeName, string typeModifier, string typeSuffix, string defaultValue, bool isRef, bool isOut, TypeModifiers modifiers, bool isParams)
        : base(name, defaultValue, isRef, isOut, isParams, typeName, typeModifier, typeSuffix, modifiers)
    {
        UpdateConverter();
    }

    public new MappedParameter Parent
    {
        get { return (MappedParameter)base.Parent; }
    }

    protected override void UpdateConverter()
    {
        string suffix = TypeSuffix;
        string typeName = TypeName;
        string typeModifier = TypeModifier;

        // Only local copies are rearranged, so the parameter's stored TypeName, TypeModifier and
        // TypeSuffix keep their declared form and only the converter sees the moved array suffix.
        if (Options.Types.MoveArraySuffix && suffix.Length > 0)
            TypeFormatter.MoveArraySuffix(ref suffix, ref typeName, ref typeModifier);

        Converter = new ArgumentConverter(typeName, typeModifier, suffix);
    }
}
