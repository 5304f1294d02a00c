/// <summary>
/// How a C++ string literal that spans lines is written in C#.
/// </summary>
public enum MultilineStringConversionType
{
    VerbatimString,
    RawStringLiteral
}
