/// <summary>
/// Lists eighteen kinds of block; UnknownBlock has value zero, so an unset value reads as
/// UnknownBlock.
/// </summary>
internal enum CSharpBlockType
{
    UnknownBlock,
    ConvertedLockBlock,
    ExternBlock,
    ExceptBlock,
    NamespaceBlock,
    ClassBlock,
    EnumBlock,
    InterfaceBlock,
    MethodBlock,
    IfBlock,
    ElseIfBlock,
    ElseBlock,
    SwitchBlock,
    DoWhileBlock,
    WhileBlock,
    ForBlock,
    TryBlock,
    CatchBlock
}
