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

#if ENUM_COPIES // twin of NamingCase (002)
public enum NameCasing
{
    LowerCamelCase,
    UpperCamelCase,
    SnakeCase,
    AllCaps,
    None
}
#endif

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
