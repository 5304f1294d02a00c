/// <summary>
/// Eight block kinds; NoBlock is zero, so an unset value means NoBlock.
/// </summary>
internal enum ControlFlowBlockType
{
    NoBlock,
    IfBlock,
    ElseIfBlock,
    ForBlock,
    WhileBlock,
    DoWhileBlock,
    SwitchBlock,
    OtherBlock
}
