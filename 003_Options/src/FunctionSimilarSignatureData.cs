/// <summary>
/// Immutable record of a function's name together with the type and namespace names it was found
/// under.
/// </summary>
class FunctionSimilarSignatureData
{
    public readonly string FunctionName;
    public readonly string TypeName;
    public readonly string NameSpaceName;
    public FunctionSimilarSignatureData(string functionName, string typeName, string nameSpaceName)
    {
        this.FunctionName = functionName;
        this.TypeName = typeName;
        this.NameSpaceName = nameSpaceName;
    }
}
