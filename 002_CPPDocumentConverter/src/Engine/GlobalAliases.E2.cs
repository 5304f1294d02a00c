// The names that CodeConversions, Macros and ExpressionLibrary use for classes and enums that stand under other names.
global using OperatorPrecedence = CSharpToPython.OperatorPrecedence;
