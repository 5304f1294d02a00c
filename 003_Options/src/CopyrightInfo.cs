using System;

public static class CopyrightInfo
{
    /// <summary>
    /// Names are matched exactly, including case and spacing. Several names can share one start
    /// year through stacked case labels.
    /// </summary>
    private static string FirstCopyrightYear(string converterName)
    {
        switch (converterName)
        {
            // Python converters created in 2021:
            case "Java to Python Converter":
            case "C++ to Python Converter":
                return "2021";
            // Python converters created in 2022:
            case "C# to Python Converter":
                return "2022";

            // .NET converters created in 2003:
            case "Instant C#":
            case "Instant VB":
                return "2003";
            // .NET converters created in 2004:
            case "C# to C++ Converter":
                return "2004";
            // .NET converters created in 2005:
            case "VB to C++ Converter":
                return "2005";
            // .NET converters created in 2006:
            case "C++ to C# Converter":
            case "C++ to VB Converter":
            case "C++ to Java Converter":
                return "2006";
            // .NET converters created in 2007:
            case "Java to C++ Converter":
            case "Java to C# Converter":
            case "Java to VB Converter":
            case "C# to Java Converter":
            case "VB to Java Converter":
                return "2007";
            // Converters in the "Foo" family created in 2022:
            case "C# to Foo Converter":
            case "C++ to Foo Converter":
            case "Java to Foo Converter":
                return "2022";

            // A name that is not listed gives an empty string rather than a year.
            default:
                return "";
        }
    }

    /// <summary>
    /// The closing year is the same for every converter name.
    /// </summary>
    private static string SecondCopyrightYear
    {
        get
        {
            return "2022";
        }
    }

    /// <summary>
    /// When both years are equal, only one is returned. A name listed under 2022 gives "2022",
    /// while one listed under 2007 gives "2007 - 2022".
    /// </summary>
    public static string CopyrightYearRange(string converterName)
    {
        if (CopyrightInfo.FirstCopyrightYear(converterName) == CopyrightInfo.SecondCopyrightYear)
            return CopyrightInfo.SecondCopyrightYear;
        else
            return CopyrightInfo.FirstCopyrightYear(converterName) + " - " + CopyrightInfo.SecondCopyrightYear;
    }
}
