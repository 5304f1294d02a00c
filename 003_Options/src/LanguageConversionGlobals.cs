#if ENUM_COPIES // twin of ConditionalBlockPhase (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// The parser is either reading a header or waiting for the closing brace.
/// </summary>
internal enum ParseState { HeaderState, WaitingForClosingBrace };
#endif

#if ENUM_COPIES // twin of VariableScope (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
internal enum DeclarationScope { Local, ClassLevel, Global };
#endif
