// Other names under which part 004's forms and options reach the program's classes and its own enums.
global using DialogBase = DorbevoCopyrightForm;
global using RegionOption = CSharpToPython.Region;
global using DotNetCodeAssembly = CSharpToCPlusPlus.AssemblyLanguage;
global using NameConversion = NamingCase;
// Enums that stand under other names: one is built.
global using HandlerStatementType = CSharpToCPlusPlus.HandlerStatementKind;
global using LineType = CSharpToCPlusPlus.StatementKind;
global using LookupStage = CSharpToCPlusPlus.TypeInfoPass;
global using APIFormat = NamingCase;
global using ControlBlockType = Block;
global using NoteType = CSharpToCPlusPlus.CommentKind;
global using VariableKind = CSharpToCPlusPlus.SymbolKind;
global using HeaderParseState = ConditionalBlockPhase;
