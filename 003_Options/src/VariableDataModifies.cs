/// <summary>
/// Records how a variable was declared (pointer, const, parameter, array shape, position index and
/// standard-class flags), fixed at construction, plus three values that are set later.
/// </summary>
class VariableDataModifies
{
    public readonly bool FromPointer;
    public readonly bool FromConst;
    public readonly bool IsParameter;
    public readonly bool IsArray;
    public readonly bool IsPointerToArray;
    public readonly int ArrayDimensions;
    public readonly int PositionIndex;
    public readonly bool IsStandardClass;
    /// <summary>
    /// SupportedByTool and HasNonMainMethodUsages start false and can only be switched to true,
    /// through MarkSupportedByTool and MarkHasNonMainMethodUsages. Replacement stays empty until
    /// SetReplacement is called.
    /// </summary>
    public bool SupportedByTool { get; private set; } = false;
    public bool HasNonMainMethodUsages { get; private set; } = false;
    public string Replacement { get; private set; } = "";
    public VariableDataModifies(bool fromPointer, bool fromConst, bool isParameter, bool isFirstDimensionOfPointerToArray, int arrayDimensions, int positionIndex, bool isStandardClass, bool isArray)
    {
        this.FromPointer = fromPointer;
        this.IsStandardClass = isStandardClass;
        this.FromConst = fromConst;
        this.IsParameter = isParameter;
        this.IsArray = isArray;
        // IsPointerToArray receives the isFirstDimensionOfPointerToArray argument.
        this.IsPointerToArray = isFirstDimensionOfPointerToArray;
        this.ArrayDimensions = arrayDimensions;
        this.PositionIndex = positionIndex;
    }

    public void MarkSupportedByTool()
    {
        this.SupportedByTool = true;
    }

    public void SetReplacement(string text)
    {
        this.Replacement = text;
    }

    public void MarkHasNonMainMethodUsages()
    {
        this.HasNonMainMethodUsages = true;
    }
}
