// The names that LineConverter's line pass uses for enums and classes that stand under other names.
global using NamespaceNeededTypes = CPlusPlusToCSharpConverter.NamespaceNeededTypes;
global using TypeConverter = LineConverter;
global using TypeNameReplacementCategory = ResolutionStage;
