// The names that _g475, _g389 and _g3489 use for classes and enums that stand under other names.
global using OperatorPrecedence = CSharpToPython.OperatorPrecedence;
