// The names that _g3930's line pass uses for enums and classes that stand under other names.
global using _g3840 = CodeBlockType;
global using _g3178 = CodeBlockType;
global using Copyright_LorriVik_g2871 = CPlusPlusToCSharpConverter.NamespaceNeededTypes;
global using TypeConverter = _g3930;
global using TypeNameReplacementCategory = ResolutionStage;
