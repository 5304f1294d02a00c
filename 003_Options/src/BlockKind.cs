/// <summary>
/// Kinds of code block, with NoBlock first as the default value.
/// </summary>
internal enum BlockKind { NoBlock, IfBlock, ElseIfBlock, ForBlock, WhileBlock, DoWhileBlock, SwitchBlock, OtherBlock };
