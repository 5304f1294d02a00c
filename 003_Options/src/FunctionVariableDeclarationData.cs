/// <summary>
/// Holds a variable declared in a function: its original and embellished names and its declaration
/// text. It also has a Modifies flag that can be changed after construction.
/// </summary>
class FunctionVariableDeclarationData
{
    public readonly string FunctionName;
    public readonly string VariableName;
    public readonly string EmbellishedName;
    public readonly string Declaration;
    public readonly bool Initialized;
    public readonly int TypePosition;

    public FunctionVariableDeclarationData(string functionName, string varName, string newVarName, string declaration)
    {
        this.FunctionName = functionName;
        this.VariableName = varName;
        this.EmbellishedName = newVarName;
        // An empty declaration means not initialized and leaves TypePosition at 0. declaration
        // must not be null, since its Length is read.
        this.Initialized = declaration.Length > 0;
        this.Declaration = declaration;
        if (declaration.Length > 0)
        {
            this.TypePosition = FunctionDefinitions.IdentifyVariableTypePosition(declaration);
        }

    }

    public bool Modifies { get; private set; } = false;
    public void SetModifies(bool value)
    {
        Modifies = value;
    }
}
