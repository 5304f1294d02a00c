/// <summary>
/// The parser is either reading a header or waiting for the closing brace.
/// </summary>
internal enum ParseState { HeaderState, WaitingForClosingBrace };

internal enum DeclarationScope { Local, ClassLevel, Global };
