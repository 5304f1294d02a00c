// The names that _g3930's line pass uses for enums and classes that stand under other names.
global using NamespaceNeededTypes = CPlusPlusToCSharpConverter.NamespaceNeededTypes;
global using TypeConverter = _g3930;
global using TypeNameReplacementCategory = ResolutionStage;
