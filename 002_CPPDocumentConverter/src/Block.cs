/// <summary>
/// Names kinds of code block; NoBlock is first, so it is the default value.
/// </summary>
internal enum Block
{
    NoBlock,
    IfBlock,
    ElseIfBlock,
    ForBlock,
    WhileBlock,
    DoWhileBlock,
    SwitchBlock,
    OtherBlock,
}
