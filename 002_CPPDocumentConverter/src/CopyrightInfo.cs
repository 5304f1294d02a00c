public static class CopyrightInfo
{
    /// <summary>
    /// Unknown product names give an empty string.
    /// </summary>
    private static string GetFirstReleaseYear(string productName)
{
    switch (productName)
    {
        case "Java to Python Converter":
        case "C++ to Python Converter":
            return "2021";
        case "C# to Python Converter":
            return "2022";
        case "Instant C#":
        case "Instant VB":
            return "2003";
        case "C# to C++ Converter":
            return "2004";
        case "C++ to C# Converter":
        case "C++ to Java Converter":
            return "2006";
        case "Java to C++ Converter":
        case "Java to C# Converter":
        case "C# to Java Converter":
            return "2007";
        default:
            return "";
    }
}
    private static string CurrentYear
{
    get
    {
        return "2024";
    }
}


    /// <summary>
    /// Returns a single year when the first release year equals the current year, and otherwise
    /// "first - current".
    /// </summary>
    public static string CopyrightYearRange(string productName)
{
    if (GetFirstReleaseYear(productName) == CurrentYear)
        return CurrentYear;
    return GetFirstReleaseYear(productName) + " - " + CurrentYear;
}
}
