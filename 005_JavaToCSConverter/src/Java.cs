/// <summary>
/// How a Java throws clause is rendered in C++; member names are persisted as strings, so renaming
/// one breaks saved settings.
/// </summary>
public enum ThrowsConversionResult
{
    LegacyThrow,
    NoExcept,
    RemoveClause
}

enum JavaSnippetConversionType
{
    None,
    StringHelper,
    StringBuilderHelper,
    FileSystem,
    ExceptionHelper,
    BankersRounding,
    VectorHelper,
    MainFunction,
    CloseableInterface,
    TypeOfHelper,
    Regex,
}

public enum NameCasing
{
    LowerCamelCase,
    UpperCamelCase,
    SnakeCase,
    AllCaps,
    None
}

enum Comment_Preference
{
    DocNone,
    DocSummary,
    DocParameter,
    DocException,
    DocThrows,
    DocReturns,
    DocSeeAlso,
    DocDeprecated
}
