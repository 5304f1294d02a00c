// The names that _g475, _g389 and _g3489 use for classes and enums that stand under other names.
global using _g1127 = Keywords;
global using _g212 = PrimitiveType;
global using Copyright_LorriVik_g606 = DeclarationKind;
global using _g610 = DeclarationKind;
global using _g163 = BracketType;
global using ElvaLin_g3001 = StringUtils;
global using _g605 = TypeClassification;
global using _g3177 = CSharpToPython.OperatorPrecedence;
global using _g215 = SourceLanguage;
