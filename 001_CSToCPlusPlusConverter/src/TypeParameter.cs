namespace CSharpToCPlusPlus;
internal sealed class TypeParameter : UserTypeParameter
{
    public Type Type { get; private set; }

    public TypeParameter(string name, string converted, string cs, string vb, string documentId, bool optimized, bool isMethodTypeParameter, ExpressionSyntax defaultValue, bool isMethodTypeParameterInExpression) : base(name, documentId, optimized, isMethodTypeParameter, isMethodTypeParameterInExpression, converted, cs, vb, defaultValue)
    {
        // Runs after the base constructor has finished, so the Type property is set before the
        // constructor returns.
        CreateTypeUsingRefSymbolAndConvertedTokens();
    }

    public TypeParameter Instance
    {
        get
        {
            // Casts the inherited instance; a base value that is not a TypeParameter throws
            // InvalidCastException.
            return (TypeParameter)base.Instance;
        }
    }

    protected override void CreateTypeUsingRefSymbolAndConvertedTokens()
    {
        // The ref call below edits these local copies, so the inherited token values stay
        // unchanged.
        string newString = ConvertedTokens;
        string originalString = csConvertedTokens;
        string excludeString = vbConvertedTokens;

        // Rewriting is skipped when the option is off or the converted tokens are empty.
        if (Options.ConvertTypesOptions.FullyQualifyTypesIncludedInRegionMapping && newString.Length > 0)
        {
            WordUtility.ApplyChangeToEquivalentStrings(ref newString, ref originalString, ref excludeString);
        }

        // Argument order differs from the locals: original, exclude, then new.
        Type = new Type(originalString, excludeString, newString);
    }
}
