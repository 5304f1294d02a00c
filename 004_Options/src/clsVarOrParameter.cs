/// <summary>
/// Holds one parameter or variable: its name, type name, type arguments, array suffix, default
/// value and by-ref, out and params flags, all passed to the base class. InitializeReferences, run
/// from the constructor, builds a reference from the type parts. Parent returns the base parent as
/// this type.
/// </summary>
internal sealed class clsVarOrParameter : clsFieldOrLocalProperty
{
    public clsMethodOrLocalReference referenceByValueArrayGlobalsAdded
    {
        get;
        private set;
    }

    public clsVarOrParameter(string name, string typeName, string typeArguments, string arraySuffix, 
                         string defaultValue, bool isByRef, bool isOut, 
                         clsTypeQualifier typeQualifier, bool isParamArray)
                  : base(name, defaultValue, isByRef, isOut, isParamArray, typeName, 
                          typeArguments, arraySuffix, typeQualifier)
    {
        InitializeReferences();
    }

    public clsVarOrParameter Parent
    {
        get
        {
            return (clsVarOrParameter)base.Parent;
        }
    }

    protected override void InitializeReferences()
    {
        referenceByValueArrayGlobalsAdded = new clsMethodOrLocalReference(TypeName, TypeArguments, ArraySuffix);
    }
}
