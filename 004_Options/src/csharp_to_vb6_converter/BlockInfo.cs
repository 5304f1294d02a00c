/*
 * Holds one entry of a block stack: its type, header text, closing text and a state that starts at
 * the header state unless one is given. After construction, the only changes are moving the state
 * to waiting-for-closing-brace and turning an else-if type into an else type.
 */
namespace csharp_to_vb6_converter;

internal class BlockInfo
{
    public readonly string Header;
    public _g3285 BlockType {get; private set;}
    public Copyright_LorriVik_g1286 State {get; private set;}
    public string ClosingText {get; private set;} = "";
    public BlockInfo(_g3285 blockType, string header)
    {
        BlockType = blockType;
        State = Copyright_LorriVik_g1286.HeaderState;
        Header = header;
    }
    public BlockInfo(_g3285 blockType, string header, string closingText)
    {
        BlockType = blockType;
        State = Copyright_LorriVik_g1286.HeaderState;
        Header = header;
        ClosingText = closingText;
    }
    /// <summary>
    /// This constructor leaves ClosingText empty, so closing such a block writes no closing text.
    /// </summary>
    public BlockInfo(_g3285 blockType, Copyright_LorriVik_g1286 state, string header)
    {
        BlockType = blockType;
        State = state;
        Header = header;
    }
    /// <summary>
    /// MemberwiseClone gives a shallow copy whose type and state can then change without affecting
    /// the original.
    /// </summary>
    public BlockInfo Clone
    {
        get {return (BlockInfo)MemberwiseClone();}
    }
    public void MarkWaitingForClosingBrace()
    {
        State = Copyright_LorriVik_g1286.WaitingForClosingBrace;
    }
    public void ConvertElseIfToElse()
    {
        if (BlockType == _g3285.ElseIfBlock)
        {
            BlockType = _g3285.ElseBlock;
        }
    }
}
