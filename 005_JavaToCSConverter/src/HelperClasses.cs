using System;
using System.Text;

internal static class HelperClasses
{
    /// <summary>
    /// Builds the helper class name for an enum by appending a fixed suffix, so an enum named Color
    /// gives ColorHelper. The name is used exactly as passed, with no casing change or validation.
    /// </summary>
    public static string EnumHelperClassName(string enumName)
    {
        // C# string concatenation treats null as empty, so a null enumName returns just Helper,
        // and an empty name does the same; two different enums only get distinct helper names if
        // their own names differ.
        return enumName + "Helper";
    }

    #region Exception

    /// <summary>
    /// Header file name for the exception helper. Only the file name is defined in this region,
    /// with no class name or text property beside it.
    /// </summary>
    public static string ExceptionHelperFileName
    {
        get
        {
            // Returned as a fixed literal, so anything that writes or includes this header has to
            // use exactly this spelling.
            return "dorbevoexception_helper.h";
        }
    }

    #endregion

    #region BankersRounding

    /// <summary>
    /// Name of the emitted rounding class. BankersRoundingHelperClassText inserts this property
    /// into its class declaration, so changing it here renames the C++ class as well.
    /// </summary>
    public static string BankersRoundingHelperClassName
    {
        get
        {
            return "BankersRounding";
        }
    }

    /// <summary>
    /// File name for the header that holds BankersRoundingHelperClassText.
    /// </summary>
    public static string BankersRoundingHelperClassFileName
    {
        get
        {
            return "dorbevobankers_rounding.h";
        }
    }

    /// <summary>
    /// C++ header text for a class with one static round(double) that rounds halves to the even
    /// neighbour. round saves the caller's floating-point rounding mode with std::fegetround,
    /// switches to FE_TONEAREST, rounds with std::rint and then restores the saved mode, so code
    /// that had set another mode sees it unchanged afterwards. Traced: round(2.5) gives 2,
    /// round(3.5) gives 4, round(-2.5) gives -2 and round(2.6) gives 3, because only exact halves
    /// go to the even value.
    /// </summary>
    public static string BankersRoundingHelperClassText
    {
        get
        {
            // Lines are separated by a single carriage return with no line feed. The chain relies
            // on the left operand already being a string: C# evaluates + from left to right, so
            // text + '\r' + '\r' appends two characters and produces the blank line after the
            // includes, whereas an expression that began with '\r' + '\r' would add the two char
            // codes as integers. <cfenv> supplies fegetround and fesetround, and <cmath> supplies
            // std::rint.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to perform bankers' rounding in C++." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <cfenv>" + '\r' +
                   "#include <cmath>" + '\r' + '\r' +
                   "class " + BankersRoundingHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static double round(double value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "int currentRoundingMode = std::fegetround();" + '\r' +
                   "\t\t" + "std::fesetround(FE_TONEAREST);" + '\r' +
                   "\t\t" + "double returnValue = std::rint(value);" + '\r' +
                   "\t\t" + "std::fesetround(currentRoundingMode);" + '\r' +
                   "\t\t" + "return returnValue;" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    #endregion

    #region Closeable

    /// <summary>
    /// File name for the header that holds CloseableInterfaceClassText.
    /// </summary>
    public static string CloseableInterfaceFileName
    {
        get
        {
            return "dorbevocloseable_interface.h";
        }
    }

    /// <summary>
    /// Class name of the abstract close interface; CloseableInterfaceClassText inserts it into its
    /// class declaration.
    /// </summary>
    public static string CloseableInterfaceClassName
    {
        get
        {
            return "Closeable";
        }
    }

    public static string CloseableInterfaceClassText
    {
        get
        {
            // The text ends at the closing brace and semicolon with no trailing carriage return,
            // so a file written from exactly this string ends without a line break.
            return "class " + CloseableInterfaceClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "virtual void close() = 0;" + '\r' +
                   "};";
        }
    }

    #endregion

    #region StringHelper

    /// <summary>
    /// Every StringHelper text inserts this same name, so each string-type option declares a C++
    /// class with the same name, and calls such as StringHelper::trim are spelled the same
    /// whichever string type is in use.
    /// </summary>
    public static string StringHelperClassName
    {
        get
        {
            return "StringHelper";
        }
    }

    /// <summary>
    /// All the StringHelper texts share this file name and declare the same class, so they are
    /// alternatives for one header, not pieces to combine.
    /// </summary>
    public static string StringHelperClassFileName
    {
        get
        {
            return "dorbevostring_helper.h";
        }
    }

    /// <summary>
    /// StringHelper for std::wstring. toLower and toUpper take the string by value, pass each
    /// wchar_t through std::towlower or std::towupper, cast the wint_t result back to wchar_t and
    /// return the changed copy, leaving the caller's string untouched. startsWith and endsWith
    /// return false as soon as value is longer than source. That guard is what keeps endsWith from
    /// computing source.length() - value.length() as a wrapped unsigned offset. Example:
    /// endsWith(L"abc", L"bc") compares from offset 1 and is true.
    /// </summary>
    public static string StringHelperClassTextForWideStringOption
    {
        // trimStart erases from index 0 up to find_first_not_of. When every character is in
        // trimChars that call returns npos, and erase(0, npos) empties the string. trimEnd erases
        // from one past find_last_not_of; for an all-blank string npos + 1 wraps to 0, and
        // erase(0) again empties it. For L"  ab \n", trimEnd gives L"  ab", trimStart gives L"ab
        // \n", and trim runs trimEnd first and then trimStart to give L"ab".
        get
        {
            // replace moves pos past the inserted text after each substitution, so replacement
            // text is never searched again: replacing L"a" with L"aa" in L"aaa" yields six a's and
            // stops. split reads pieces with std::getline. L"a,,b" gives {L"a", L"", L"b"},
            // L"a,b," gives {L"a", L"b"} with no empty last item, and an empty source gives an
            // empty vector. fromString parses with >>, which stops at whitespace, so
            // fromString<int>(L"12 34") returns 12.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace some string methods, including" + '\r' +
                   "// conversions to or from strings." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <sstream>" + '\r' +
                   "#include <vector>" + '\r' +
                   "#include <algorithm>" + '\r' +
                   "#include <cwctype>" + '\r' + '\r' +
                   "class " + StringHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static std::wstring toLower(std::wstring source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::transform(source.begin(), source.end(), source.begin(), [](wchar_t c){ return static_cast<wchar_t>(std::towlower(c)); });" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::wstring toUpper(std::wstring source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::transform(source.begin(), source.end(), source.begin(), [](wchar_t c){ return static_cast<wchar_t>(std::towupper(c)); });" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::wstring trimStart(std::wstring source, const std::wstring &trimChars = L\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return source.erase(0, source.find_first_not_of(trimChars));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::wstring trimEnd(std::wstring source, const std::wstring &trimChars = L\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return source.erase(source.find_last_not_of(trimChars) + 1);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::wstring trim(std::wstring source, const std::wstring &trimChars = L\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return trimStart(trimEnd(source, trimChars), trimChars);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::wstring replace(std::wstring source, const std::wstring &find, const std::wstring &replace)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::size_t pos = 0;" + '\r' +
                   "\t\t" + "while ((pos = source.find(find, pos)) != std::wstring::npos)" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "source.replace(pos, find.length(), replace);" + '\r' +
                   "\t\t\t" + "pos += replace.length();" + '\r' +
                   "\t\t" + "}" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool startsWith(const std::wstring &source, const std::wstring &value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() < value.length())" + '\r' +
                   "\t\t\t" + "return false;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return source.compare(0, value.length(), value) == 0;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool endsWith(const std::wstring &source, const std::wstring &value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() < value.length())" + '\r' +
                   "\t\t\t" + "return false;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return source.compare(source.length() - value.length(), value.length(), value) == 0;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::vector<std::wstring> split(const std::wstring &source, wchar_t delimiter)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::vector<std::wstring> output;" + '\r' +
                   "\t\t" + "std::wistringstream ss(source);" + '\r' +
                   "\t\t" + "std::wstring nextItem;" + '\r' + '\r' +
                   "\t\t" + "while (std::getline(ss, nextItem, delimiter))" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "output.push_back(nextItem);" + '\r' +
                   "\t\t" + "}" + '\r' + '\r' +
                   "\t\t" + "return output;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static std::wstring toString(const T &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::wostringstream ss;" + '\r' +
                   "\t\t" + "ss << subject;" + '\r' +
                   "\t\t" + "return ss.str();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static T fromString(const std::wstring &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::wistringstream ss(subject);" + '\r' +
                   "\t\t" + "T target;" + '\r' +
                   "\t\t" + "ss >> target;" + '\r' +
                   "\t\t" + "return target;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool isEmptyOrWhiteSpace(const std::wstring &source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() == 0)" + '\r' +
                   "\t\t\t" + "return true;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "for (std::size_t index = 0; index < source.length(); index++)" + '\r' +
                   "\t\t\t" + "{" + '\r' +
                   "\t\t\t\t" + "if (!std::isspace(source[index]))" + '\r' +
                   "\t\t\t\t\t" + "return false;" + '\r' +
                   "\t\t\t" + "}" + '\r' + '\r' +
                   "\t\t\t" + "return true;" + '\r' +
                   "\t\t" + "}" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// StringHelper for std::string, with the same functions as the wide text. toLower and toUpper
    /// give their lambda an unsigned char parameter before calling std::tolower or std::toupper.
    /// Those functions need a value in unsigned char range, and a plain char holding a high byte
    /// would be negative. The default trim set is written with C# "\\t"-style pairs, which come out
    /// as C++ escapes, giving six characters: space, tab, line feed, carriage return, vertical tab
    /// and form feed.
    /// </summary>
    public static string StringHelperClassTextForNarrowStringOption
    {
        // fromString parses with operator>> on a std::istringstream: fromString<double>("2.5")
        // returns 2.5, and fromString<std::string>("a b") returns only "a" because extraction
        // stops at whitespace. The stream's failure state is not checked, so a failed parse
        // returns whatever >> left in target, which for arithmetic types is 0.
        get
        {
            // toString writes any type that has a stream << operator into a std::ostringstream and
            // returns the text. With default stream formatting, toString(3.0) yields "3" and a
            // bool yields "1" or "0". isEmptyOrWhiteSpace returns true for an empty string without
            // looping; otherwise it scans from the front and returns false at the first character
            // that std::isspace rejects.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace some string methods, including" + '\r' +
                   "// conversions to or from strings." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <sstream>" + '\r' +
                   "#include <vector>" + '\r' +
                   "#include <algorithm>" + '\r' + '\r' +
                   "class " + StringHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static std::string toLower(std::string source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::tolower(c); });" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::string toUpper(std::string source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::toupper(c); });" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::string trimStart(std::string source, const std::string &trimChars = \" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return source.erase(0, source.find_first_not_of(trimChars));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::string trimEnd(std::string source, const std::string &trimChars = \" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return source.erase(source.find_last_not_of(trimChars) + 1);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::string trim(std::string source, const std::string &trimChars = \" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return trimStart(trimEnd(source, trimChars), trimChars);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::string replace(std::string source, const std::string &find, const std::string &replace)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::size_t pos = 0;" + '\r' +
                   "\t\t" + "while ((pos = source.find(find, pos)) != std::string::npos)" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "source.replace(pos, find.length(), replace);" + '\r' +
                   "\t\t\t" + "pos += replace.length();" + '\r' +
                   "\t\t" + "}" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool startsWith(const std::string &source, const std::string &value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() < value.length())" + '\r' +
                   "\t\t\t" + "return false;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return source.compare(0, value.length(), value) == 0;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool endsWith(const std::string &source, const std::string &value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() < value.length())" + '\r' +
                   "\t\t\t" + "return false;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return source.compare(source.length() - value.length(), value.length(), value) == 0;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::vector<std::string> split(const std::string &source, char delimiter)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::vector<std::string> output;" + '\r' +
                   "\t\t" + "std::istringstream ss(source);" + '\r' +
                   "\t\t" + "std::string nextItem;" + '\r' + '\r' +
                   "\t\t" + "while (std::getline(ss, nextItem, delimiter))" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "output.push_back(nextItem);" + '\r' +
                   "\t\t" + "}" + '\r' + '\r' +
                   "\t\t" + "return output;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static std::string toString(const T &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::ostringstream ss;" + '\r' +
                   "\t\t" + "ss << subject;" + '\r' +
                   "\t\t" + "return ss.str();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static T fromString(const std::string &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::istringstream ss(subject);" + '\r' +
                   "\t\t" + "T target;" + '\r' +
                   "\t\t" + "ss >> target;" + '\r' +
                   "\t\t" + "return target;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool isEmptyOrWhiteSpace(const std::string &source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() == 0)" + '\r' +
                   "\t\t\t" + "return true;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "for (std::size_t index = 0; index < source.length(); index++)" + '\r' +
                   "\t\t\t" + "{" + '\r' +
                   "\t\t\t\t" + "if (!std::isspace(source[index]))" + '\r' +
                   "\t\t\t\t\t" + "return false;" + '\r' +
                   "\t\t\t" + "}" + '\r' + '\r' +
                   "\t\t\t" + "return true;" + '\r' +
                   "\t\t" + "}" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// StringHelper for std::u16string. Functions that need a stream go through UTF-8, because the
    /// standard library supplies ready stream types only for char and wchar_t. std::wstring_convert
    /// with std::codecvt_utf8_utf16&lt;char16_t&gt; turns UTF-16 into UTF-8 bytes with to_bytes and
    /// back with from_bytes, and &lt;codecvt&gt; and &lt;locale&gt; are included for it. The trim
    /// defaults use a u"" literal so that the default argument has char16_t elements.
    /// </summary>
    public static string StringHelperClassTextForU16StringOption
    {
        // split converts the whole source to UTF-8 and splits those bytes on the delimiter
        // narrowed to a single char. It then converts each piece back. For u"x;y" with delimiter
        // u';' the bytes split into "x" and "y", which return as u"x" and u"y". Empty and trailing
        // pieces behave as std::getline makes them behave in the wide text. wstring_convert throws
        // std::range_error when to_bytes or from_bytes meets input it cannot convert, such as an
        // unpaired surrogate.
        get
        {
            // toString formats into a narrow std::ostringstream and widens the result with
            // from_bytes, so toString(42) returns u"42". fromString goes the other way: the UTF-16
            // input becomes UTF-8 and operator>> parses it, so fromString<int>(u"7") is 7. The
            // trim, replace, startsWith and endsWith bodies match the wide text except for their
            // element type and std::u16string::npos as the not-found marker.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace some string methods, including" + '\r' +
                   "// conversions to or from strings." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <sstream>" + '\r' +
                   "#include <vector>" + '\r' +
                   "#include <algorithm>" + '\r' +
                   "#include <codecvt>" + '\r' +
                   "#include <locale>" + '\r' + '\r' +
                   "class " + StringHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static std::u16string toLower(std::u16string source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::tolower(c); });" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u16string toUpper(std::u16string source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::toupper(c); });" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u16string trimStart(std::u16string source, const std::u16string &trimChars = u\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return source.erase(0, source.find_first_not_of(trimChars));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u16string trimEnd(std::u16string source, const std::u16string &trimChars = u\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return source.erase(source.find_last_not_of(trimChars) + 1);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u16string trim(std::u16string source, const std::u16string &trimChars = u\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return trimStart(trimEnd(source, trimChars), trimChars);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u16string replace(std::u16string source, const std::u16string &find, const std::u16string &replace)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::size_t pos = 0;" + '\r' +
                   "\t\t" + "while ((pos = source.find(find, pos)) != std::u16string::npos)" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "source.replace(pos, find.length(), replace);" + '\r' +
                   "\t\t\t" + "pos += replace.length();" + '\r' +
                   "\t\t" + "}" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool startsWith(const std::u16string &source, const std::u16string &value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() < value.length())" + '\r' +
                   "\t\t\t" + "return false;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return source.compare(0, value.length(), value) == 0;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool endsWith(const std::u16string &source, const std::u16string &value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() < value.length())" + '\r' +
                   "\t\t\t" + "return false;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return source.compare(source.length() - value.length(), value.length(), value) == 0;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::vector<std::u16string> split(const std::u16string &source, char16_t delimiter)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;" + '\r' +
                   "\t\t" + "std::string stdstring = convert.to_bytes(source);" + '\r' +
                   "\t\t" + "std::vector<std::u16string> output;" + '\r' +
                   "\t\t" + "std::istringstream ss(stdstring);" + '\r' +
                   "\t\t" + "std::string nextItem;" + '\r' +
                   "\t\t" + "char charDelimiter(delimiter);" + '\r' + '\r' +
                   "\t\t" + "while (std::getline(ss, nextItem, charDelimiter))" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "std::u16string convertedString = convert.from_bytes(nextItem);" + '\r' +
                   "\t\t\t" + "output.push_back(convertedString);" + '\r' +
                   "\t\t" + "}" + '\r' + '\r' +
                   "\t\t" + "return output;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static std::u16string toString(const T& subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::ostringstream ss;" + '\r' +
                   "\t\t" + "ss << subject;" + '\r' +
                   "\t\t" + "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;" + '\r' +
                   "\t\t" + "return convert.from_bytes(ss.str());" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static T fromString(const std::u16string &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;" + '\r' +
                   "\t\t" + "std::istringstream ss(convert.to_bytes(subject));" + '\r' +
                   "\t\t" + "T target;" + '\r' +
                   "\t\t" + "ss >> target;" + '\r' +
                   "\t\t" + "return target;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool isEmptyOrWhiteSpace(const std::u16string &source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() == 0)" + '\r' +
                   "\t\t\t" + "return true;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "for (std::size_t index = 0; index < source.length(); index++)" + '\r' +
                   "\t\t\t" + "{" + '\r' +
                   "\t\t\t\t" + "if (!std::isspace(source[index]))" + '\r' +
                   "\t\t\t\t\t" + "return false;" + '\r' +
                   "\t\t\t" + "}" + '\r' + '\r' +
                   "\t\t\t" + "return true;" + '\r' +
                   "\t\t" + "}" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// StringHelper for std::u32string, shaped like the u16 text but converting with
    /// std::codecvt_utf8&lt;char32_t&gt;. That facet maps each 32-bit code point directly to and
    /// from UTF-8, with no surrogate pairs. One char32_t holds one code point, so lengths and
    /// positions in trim, replace, startsWith and endsWith count code points.
    /// </summary>
    public static string StringHelperClassTextForU32StringOption
    {
        // split, toString and fromString each build their own converter object, and a failed
        // conversion throws std::range_error from to_bytes or from_bytes. Traced: U"1,2" split on
        // U',' becomes the bytes "1,2", splits into "1" and "2" and returns {U"1", U"2"}.
        // fromString<int> on each piece then gives 1 and 2.
        get
        {
            // The trim defaults use a U"" literal, so the default set has char32_t elements.
            // isEmptyOrWhiteSpace, startsWith and endsWith keep the same guards as the wide text:
            // an empty source counts as blank, and a value longer than source returns false before
            // compare runs.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace some string methods, including" + '\r' +
                   "// conversions to or from strings." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <sstream>" + '\r' +
                   "#include <vector>" + '\r' +
                   "#include <algorithm>" + '\r' +
                   "#include <codecvt>" + '\r' +
                   "#include <locale>" + '\r' + '\r' +
                   "class " + StringHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static std::u32string toLower(std::u32string source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::tolower(c); });" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u32string toUpper(std::u32string source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::toupper(c); });" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u32string trimStart(std::u32string source, const std::u32string &trimChars = U\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return source.erase(0, source.find_first_not_of(trimChars));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u32string trimEnd(std::u32string source, const std::u32string &trimChars = U\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return source.erase(source.find_last_not_of(trimChars) + 1);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u32string trim(std::u32string source, const std::u32string &trimChars = U\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return trimStart(trimEnd(source, trimChars), trimChars);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u32string replace(std::u32string source, const std::u32string &find, const std::u32string &replace)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::size_t pos = 0;" + '\r' +
                   "\t\t" + "while ((pos = source.find(find, pos)) != std::u32string::npos)" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "source.replace(pos, find.length(), replace);" + '\r' +
                   "\t\t\t" + "pos += replace.length();" + '\r' +
                   "\t\t" + "}" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool startsWith(const std::u32string &source, const std::u32string &value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() < value.length())" + '\r' +
                   "\t\t\t" + "return false;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return source.compare(0, value.length(), value) == 0;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool endsWith(const std::u32string &source, const std::u32string &value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() < value.length())" + '\r' +
                   "\t\t\t" + "return false;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return source.compare(source.length() - value.length(), value.length(), value) == 0;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::vector<std::u32string> split(const std::u32string &source, char32_t delimiter)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t> convert;" + '\r' +
                   "\t\t" + "std::string stdstring = convert.to_bytes(source);" + '\r' +
                   "\t\t" + "std::vector<std::u32string> output;" + '\r' +
                   "\t\t" + "std::istringstream ss(stdstring);" + '\r' +
                   "\t\t" + "std::string nextItem;" + '\r' +
                   "\t\t" + "char charDelimiter(delimiter);" + '\r' + '\r' +
                   "\t\t" + "while (std::getline(ss, nextItem, charDelimiter))" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "std::u32string convertedString = convert.from_bytes(nextItem);" + '\r' +
                   "\t\t\t" + "output.push_back(convertedString);" + '\r' +
                   "\t\t" + "}" + '\r' + '\r' +
                   "\t\t" + "return output;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static std::u32string toString(const T& subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::ostringstream ss;" + '\r' +
                   "\t\t" + "ss << subject;" + '\r' +
                   "\t\t" + "std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t> convert;" + '\r' +
                   "\t\t" + "return convert.from_bytes(ss.str());" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static T fromString(const std::u32string &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t> convert;" + '\r' +
                   "\t\t" + "std::istringstream ss(convert.to_bytes(subject));" + '\r' +
                   "\t\t" + "T target;" + '\r' +
                   "\t\t" + "ss >> target;" + '\r' +
                   "\t\t" + "return target;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool isEmptyOrWhiteSpace(const std::u32string &source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() == 0)" + '\r' +
                   "\t\t\t" + "return true;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "for (std::size_t index = 0; index < source.length(); index++)" + '\r' +
                   "\t\t\t" + "{" + '\r' +
                   "\t\t\t\t" + "if (!std::isspace(source[index]))" + '\r' +
                   "\t\t\t\t\t" + "return false;" + '\r' +
                   "\t\t\t" + "}" + '\r' + '\r' +
                   "\t\t\t" + "return true;" + '\r' +
                   "\t\t" + "}" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// String helper text for std::u8string. It uses the same structure as the u16 and u32
    /// variants, with char8_t as the element type, and includes &lt;codecvt&gt; and &lt;locale&gt;
    /// for std::wstring_convert. u8"" literals supply the default trim characters, so the defaults
    /// match the other variants character for character. split and toString pass through
    /// std::string and copy the code units across, and the delimiter is
    /// narrowed to one char before splitting. Edge cases for empty input, all-blank trimming,
    /// trailing delimiters and an over-long startsWith or endsWith value are the same as in the
    /// wide variant.
    /// </summary>
    public static string StringHelperClassTextForU8StringOption
    {
        // fromString makes the same copy into std::string before parsing, so
        // fromString<int>(u8"15") copies two code units and parses 15. split, toString and
        // fromString here construct no converter, so none of them can throw std::range_error from
        // a conversion.
        get
        {
            // toLower and toUpper apply std::tolower and std::toupper to each code unit
            // separately; for ASCII letters u8"Ab" becomes u8"ab" or u8"AB". replace, trim,
            // startsWith and endsWith count positions in code units, so a find string holding an
            // encoded character is matched as its full byte sequence.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace some string methods, including" + '\r' +
                   "// conversions to or from strings." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <sstream>" + '\r' +
                   "#include <vector>" + '\r' +
                   "#include <algorithm>" + '\r' +
                   "#include <codecvt>" + '\r' +
                   "#include <locale>" + '\r' + '\r' +
                   "class " + StringHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static std::u8string toLower(std::u8string source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::tolower(c); });" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u8string toUpper(std::u8string source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::transform(source.begin(), source.end(), source.begin(), [](unsigned char c){ return std::toupper(c); });" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u8string trimStart(std::u8string source, const std::u8string &trimChars = u8\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return source.erase(0, source.find_first_not_of(trimChars));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u8string trimEnd(std::u8string source, const std::u8string &trimChars = u8\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return source.erase(source.find_last_not_of(trimChars) + 1);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u8string trim(std::u8string source, const std::u8string &trimChars = u8\" \\t\\n\\r\\v\\f\")" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return trimStart(trimEnd(source, trimChars), trimChars);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u8string replace(std::u8string source, const std::u8string &find, const std::u8string &replace)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::size_t pos = 0;" + '\r' +
                   "\t\t" + "while ((pos = source.find(find, pos)) != std::u8string::npos)" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "source.replace(pos, find.length(), replace);" + '\r' +
                   "\t\t\t" + "pos += replace.length();" + '\r' +
                   "\t\t" + "}" + '\r' +
                   "\t\t" + "return source;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool startsWith(const std::u8string &source, const std::u8string &value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() < value.length())" + '\r' +
                   "\t\t\t" + "return false;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return source.compare(0, value.length(), value) == 0;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool endsWith(const std::u8string &source, const std::u8string &value)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() < value.length())" + '\r' +
                   "\t\t\t" + "return false;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return source.compare(source.length() - value.length(), value.length(), value) == 0;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::vector<std::u8string> split(const std::u8string &source, char8_t delimiter)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::string stdstring(source.begin(), source.end());" + '\r' +
                   "\t\t" + "std::vector<std::u8string> output;" + '\r' +
                   "\t\t" + "std::istringstream ss(stdstring);" + '\r' +
                   "\t\t" + "std::string nextItem;" + '\r' +
                   "\t\t" + "char charDelimiter(delimiter);" + '\r' + '\r' +
                   "\t\t" + "while (std::getline(ss, nextItem, charDelimiter))" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "std::u8string convertedString(nextItem.begin(), nextItem.end());" + '\r' +
                   "\t\t\t" + "output.push_back(convertedString);" + '\r' +
                   "\t\t" + "}" + '\r' + '\r' +
                   "\t\t" + "return output;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static std::u8string toString(const T& subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::ostringstream ss;" + '\r' +
                   "\t\t" + "ss << subject;" + '\r' +
                   "\t\t" + "std::string str = ss.str();" + '\r' +
                   "\t\t" + "return std::u8string(str.begin(), str.end());" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static T fromString(const std::u8string &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::istringstream ss(std::string(subject.begin(), subject.end()));" + '\r' +
                   "\t\t" + "T target;" + '\r' +
                   "\t\t" + "ss >> target;" + '\r' +
                   "\t\t" + "return target;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool isEmptyOrWhiteSpace(const std::u8string &source)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "if (source.length() == 0)" + '\r' +
                   "\t\t\t" + "return true;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t" + "{" + '\r' +
                   "\t\t\t" + "for (std::size_t index = 0; index < source.length(); index++)" + '\r' +
                   "\t\t\t" + "{" + '\r' +
                   "\t\t\t\t" + "if (!std::isspace(source[index]))" + '\r' +
                   "\t\t\t\t\t" + "return false;" + '\r' +
                   "\t\t\t" + "}" + '\r' + '\r' +
                   "\t\t\t" + "return true;" + '\r' +
                   "\t\t" + "}" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    #endregion

    #region FileSystemHelper

    /// <summary>
    /// Class name inserted by every FileSystem text, so each string-type option declares the same
    /// C++ class.
    /// </summary>
    public static string FileSystemHelperClassName
    {
        get
        {
            return "FileSystem";
        }
    }

    /// <summary>
    /// All the FileSystem texts share this file name, so they are alternatives for one header.
    /// </summary>
    public static string FileSystemHelperClassFileName
    {
        get
        {
            return "dorbevofilesystem.h";
        }
    }

    /// <summary>
    /// FileSystem helper for std::wstring paths. Each public function converts its argument with
    /// the private pathFromString and then makes one std::filesystem call. The throwing forms of
    /// those calls are used, so an operating-system failure raises
    /// std::filesystem::filesystem_error. createDirectory creates one level only, with no parents,
    /// and ignores the bool that create_directory returns, so a directory that already exists
    /// passes without any signal.
    /// </summary>
    public static string FileSystemHelperClassTextForWideStringOption
    {
        // pathExists is true for any existing entry, fileExists only for a regular file and
        // directoryExists only for a directory, and all three are false when nothing exists at the
        // path. getFullPath makes the path absolute against the current directory and returns its
        // generic form with forward slashes, so L"out/log.txt" with current directory /work gives
        // L"/work/out/log.txt".
        get
        {
            // getFileName and getDirectoryName return filename() and parent_path(). For
            // L"/work/out/log.txt" they give L"log.txt" and L"/work/out", while a trailing
            // separator, as in L"/work/out/", gives an empty file name. pathFromString builds the
            // path from the address of the first character, so the path text ends at the first
            // null character. preferredSeparator returns a backslash on Windows and a slash
            // elsewhere.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace some Java file and folder method calls" + '\r' +
                   "// with std::filesystem method calls." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <filesystem>" + '\r' + '\r' +
                   "class " + FileSystemHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static void createDirectory(const std::wstring &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::filesystem::create_directory(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool pathExists(const std::wstring &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::exists(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool fileExists(const std::wstring &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::is_regular_file(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool directoryExists(const std::wstring &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::is_directory(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::wstring getFullPath(const std::wstring &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::absolute(pathFromString(path)).generic_wstring();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::wstring getFileName(const std::wstring &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(pathFromString(path)).filename().generic_wstring();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::wstring getDirectoryName(const std::wstring &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(pathFromString(path)).parent_path().generic_wstring();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static wchar_t preferredSeparator()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path::preferred_separator;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "private:" + '\r' +
                   "\t" + "static std::filesystem::path pathFromString(const std::wstring &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(&path[0]);" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// FileSystem helper for std::string paths; the getters return generic_string().
    /// std::filesystem::path reads a char sequence in the native narrow encoding, so the same call
    /// shapes as the wide text apply with std::string arguments and results.
    /// </summary>
    public static string FileSystemHelperClassTextForNarrowStringOption
    {
        // Because the throwing forms of exists, is_regular_file and is_directory are used, a
        // missing entry simply gives false, while an error such as being denied access to a parent
        // directory raises std::filesystem::filesystem_error instead.
        get
        {
            // preferredSeparator returns std::filesystem::path::preferred_separator converted to
            // char. getFileName("log.txt") returns "log.txt" and getDirectoryName("log.txt")
            // returns an empty string, because a bare name has no parent path.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace some Java file and folder method calls" + '\r' +
                   "// with std::filesystem method calls." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <filesystem>" + '\r' + '\r' +
                   "class " + FileSystemHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static void createDirectory(const std::string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::filesystem::create_directory(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool pathExists(const std::string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::exists(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool fileExists(const std::string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::is_regular_file(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool directoryExists(const std::string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::is_directory(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::string getFullPath(const std::string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::absolute(pathFromString(path)).generic_string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::string getFileName(const std::string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(pathFromString(path)).filename().generic_string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::string getDirectoryName(const std::string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(pathFromString(path)).parent_path().generic_string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static char preferredSeparator()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path::preferred_separator;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "private:" + '\r' +
                   "\t" + "static std::filesystem::path pathFromString(const std::string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(&path[0]);" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// FileSystem helper for std::u16string paths. std::filesystem::path accepts char16_t input as
    /// UTF-16, and the getters return generic_u16string(), so results come back in UTF-16 with
    /// forward slashes.
    /// </summary>
    public static string FileSystemHelperClassTextForU16StringOption
    {
        // pathFromString passes &path[0]. For an empty string that points at the terminating null,
        // so the path is empty: getFileName(u"") and getDirectoryName(u"") both give u"", and the
        // existence checks report false.
        get
        {
            // getDirectoryName(u"/work/out/log.txt") yields u"/work/out". Calling it again on that
            // result yields u"/work", so each call climbs one level.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace some Java file and folder method calls" + '\r' +
                   "// with std::filesystem method calls." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <filesystem>" + '\r' + '\r' +
                   "class " + FileSystemHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static void createDirectory(const std::u16string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::filesystem::create_directory(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool pathExists(const std::u16string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::exists(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool fileExists(const std::u16string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::is_regular_file(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool directoryExists(const std::u16string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::is_directory(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u16string getFullPath(const std::u16string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::absolute(pathFromString(path)).generic_u16string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u16string getFileName(const std::u16string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(pathFromString(path)).filename().generic_u16string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u16string getDirectoryName(const std::u16string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(pathFromString(path)).parent_path().generic_u16string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static char16_t preferredSeparator()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path::preferred_separator;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "private:" + '\r' +
                   "\t" + "static std::filesystem::path pathFromString(const std::u16string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(&path[0]);" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// FileSystem helper for std::u32string paths. std::filesystem::path treats char32_t input as
    /// UTF-32, and the getters return generic_u32string(), so each character of a returned path is
    /// one code point.
    /// </summary>
    public static string FileSystemHelperClassTextForU32StringOption
    {
        // getFullPath(U"a/b") with current directory /work gives U"/work/a/b". An already absolute
        // argument such as U"/x/y" comes back in generic form with its text unchanged.
        get
        {
            // preferredSeparator converts std::filesystem::path::preferred_separator to char32_t.
            // createDirectory(U"/work/new") succeeds only if /work already exists, since
            // create_directory builds a single level and reports a missing parent as
            // filesystem_error.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace some Java file and folder method calls" + '\r' +
                   "// with std::filesystem method calls." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <filesystem>" + '\r' + '\r' +
                   "class " + FileSystemHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static void createDirectory(const std::u32string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::filesystem::create_directory(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool pathExists(const std::u32string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::exists(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool fileExists(const std::u32string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::is_regular_file(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool directoryExists(const std::u32string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::is_directory(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u32string getFullPath(const std::u32string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::absolute(pathFromString(path)).generic_u32string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u32string getFileName(const std::u32string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(pathFromString(path)).filename().generic_u32string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u32string getDirectoryName(const std::u32string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(pathFromString(path)).parent_path().generic_u32string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static char32_t preferredSeparator()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path::preferred_separator;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "private:" + '\r' +
                   "\t" + "static std::filesystem::path pathFromString(const std::u32string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(&path[0]);" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// FileSystem helper for std::u8string paths. std::filesystem::path reads char8_t input as
    /// UTF-8, and the getters return generic_u8string(), so results use forward slashes.
    /// </summary>
    public static string FileSystemHelperClassTextForU8StringOption
    {
        // fileExists and directoryExists cannot both be true for one path, since an entry's status
        // is either a regular file or a directory. Both can be false while pathExists is true, for
        // example for a device or socket entry.
        get
        {
            // getFileName(u8"/work/out/log.txt") returns u8"log.txt", and getDirectoryName of the
            // same path returns u8"/work/out". The private pathFromString is the only place where
            // the string becomes a std::filesystem::path.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace some Java file and folder method calls" + '\r' +
                   "// with std::filesystem method calls." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <filesystem>" + '\r' + '\r' +
                   "class " + FileSystemHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "static void createDirectory(const std::u8string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::filesystem::create_directory(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool pathExists(const std::u8string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::exists(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool fileExists(const std::u8string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::is_regular_file(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static bool directoryExists(const std::u8string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::is_directory(pathFromString(path));" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u8string getFullPath(const std::u8string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::absolute(pathFromString(path)).generic_u8string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u8string getFileName(const std::u8string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(pathFromString(path)).filename().generic_u8string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static std::u8string getDirectoryName(const std::u8string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(pathFromString(path)).parent_path().generic_u8string();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "static char8_t preferredSeparator()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path::preferred_separator;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "private:" + '\r' +
                   "\t" + "static std::filesystem::path pathFromString(const std::u8string &path)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return std::filesystem::path(&path[0]);" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    #endregion

    #region VectorHelper

    /// <summary>
    /// Class name inserted by VectorHelperClassText into its class declaration.
    /// </summary>
    public static string VectorHelperClassName
    {
        get
        {
            return "VectorHelper";
        }
    }

    /// <summary>
    /// File name for the header that holds VectorHelperClassText.
    /// </summary>
    public static string VectorHelperClassFileName
    {
        get
        {
            return "dorbevovector_helper.h";
        }
    }

    /// <summary>
    /// C++ header text for two template lookups over a std::vector that return an int position, or
    /// -1 when the item is absent. indexOf finds the first element equal to item with std::find and
    /// turns the iterator into an index with std::distance from begin: for {5, 7, 5} and item 5 it
    /// returns 0, and for item 9 it returns -1. Equality uses the element type's operator==. The
    /// vector is taken by non-const reference, so a const vector cannot be passed.
    /// </summary>
    public static string VectorHelperClassText
    {
        // lastIndexOf searches from the back with reverse iterators. std::distance(it, rend)
        // counts the elements from the match to the front inclusive, so one is subtracted. For {5,
        // 7, 5} and item 5 the reverse search stops at the last element, the distance is 3 and the
        // result is 2; for item 7 the distance is 2 and the result is 1.
        get
        {
            // The iterator difference is narrowed to int on return. T is deduced from both the
            // vector and the item, so indexOf(vectorOfLong, 3) does not compile, because the int
            // item and the long elements make T ambiguous.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to assist conversion of lists to vectors." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <vector>" + '\r' +
                   "#include <algorithm>" + '\r' + '\r' +
                   "class " + VectorHelperClassName + '\r' +
                   "{" + '\r' +
                   "public:" + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static int indexOf(std::vector<T> &list, T item)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "typename std::vector<T>::iterator it = std::find(list.begin(), list.end(), item);" + '\r' +
                   "\t\t" + "if (it != list.end())" + '\r' +
                   "\t\t\t" + "return std::distance(list.begin(), it);" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return -1;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static int lastIndexOf(std::vector<T> &list, T item)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "typename std::vector<T>::reverse_iterator it = std::find(list.rbegin(), list.rend(), item);" + '\r' +
                   "\t\t" + "if (it != list.rend())" + '\r' +
                   "\t\t\t" + "return std::distance(it, list.rend()) - 1;" + '\r' +
                   "\t\t" + "else" + '\r' +
                   "\t\t\t" + "return -1;" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    #endregion

    #region StringBuilderHelper

    /// <summary>
    /// Class name for the string builder helper; it matches the class name written in the
    /// StringBuilder texts.
    /// </summary>
    public static string StringBuilderHelperClassName
    {
        get
        {
            return "StringBuilder";
        }
    }

    /// <summary>
    /// File name shared by all the StringBuilder texts, so they are alternatives for one header.
    /// </summary>
    public static string StringBuilderHelperClassFileName
    {
        get
        {
            // Like the other file names, returned as a fixed literal on every access.
            return "dorbevostringbuilder.h";
        }
    }

    /// <summary>
    /// Builder over a private std::wstring. Mutating calls return shared_from_this(), so calls
    /// chain through -&gt;. That works only when the object is already owned by a std::shared_ptr,
    /// for example one made by std::make_shared. On an object created on the stack or with plain
    /// new, shared_from_this throws std::bad_weak_ptr. The constructors are chosen by argument
    /// type: a string seeds the content, while a std::size_t only reserves capacity and leaves the
    /// builder empty.
    /// </summary>
    public static string StringBuilderHelperClassTextForWideStringOptionSmartPointerVersion
    {
        // append and insert each have a std::wstring overload and a template overload. The
        // template formats its argument through the private static toString with a
        // std::wostringstream, so append(42) adds L"42" and append(2.5) adds L"2.5". The name
        // toString covers both the public no-argument function that returns the content and the
        // private one-argument template, and overload resolution tells them apart by argument
        // count. insert(0, L"x") prepends.
        get
        {
            // remove and replace take start and end positions, not a count, and pass end - start
            // on: on L"abcde", remove(1, 3) leaves L"ade" and replace(1, 3, L"XY") gives L"aXYde".
            // end must not be below start, or the unsigned subtraction wraps to a huge count.
            // setLength truncates or pads with null characters, so setLength(4) on L"ab" adds two
            // nulls. charAt uses operator[] with no bounds check, so index must be below length().
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace the Java StringBuilder in C++." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <sstream>" + '\r' +
                   "#include <memory>" + '\r' + '\r' +
                   "class StringBuilder : public std::enable_shared_from_this<StringBuilder>" + '\r' +
                   "{" + '\r' +
                   "private:" + '\r' +
                   "\t" + "std::wstring privateString;" + '\r' + '\r' +
                   "public:" + '\r' +
                   "\t" + "StringBuilder()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "StringBuilder(const std::wstring &initialString)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString = initialString;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "StringBuilder(std::size_t capacity)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "ensureCapacity(capacity);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "wchar_t charAt(std::size_t index)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString[index];" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> append(const std::wstring &toAppend)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString += toAppend;" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> append(const T &toAppend)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString += toString(toAppend);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> insert(std::size_t position, const std::wstring &toInsert)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.insert(position, toInsert);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> insert(std::size_t position, const T &toInsert)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.insert(position, toString(toInsert));" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::wstring toString()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::size_t length()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString.length();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "void setLength(std::size_t newLength)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.resize(newLength);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::size_t capacity()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString.capacity();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "void ensureCapacity(std::size_t minimumCapacity)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.reserve(minimumCapacity);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> remove(std::size_t start, std::size_t end)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.erase(start, end - start);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> replace(std::size_t start, std::size_t end, const std::wstring &newString)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.replace(start, end - start, newString);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "private:" + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static std::wstring toString(const T &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::wostringstream ss;" + '\r' +
                   "\t\t" + "ss << subject;" + '\r' +
                   "\t\t" + "return ss.str();" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// Same builder over std::string, where the private toString formats with std::ostringstream
    /// and charAt returns a plain char. capacity() reports what the std::string has allocated,
    /// which can exceed the amount asked for through ensureCapacity or the size_t constructor,
    /// because reserve may allocate more.
    /// </summary>
    public static string StringBuilderHelperClassTextForNarrowStringOptionSmartPointerVersion
    {
        // StringBuilder(10) selects the capacity constructor, because 10 converts to std::size_t
        // by a standard conversion, so the builder starts empty with length() 0.
        // StringBuilder("abc") uses the string constructor through the const char* to std::string
        // conversion.
        get
        {
            // A char goes through the template and the stream, so append('x') adds "x", and a bool
            // adds "1" or "0" under default stream flags. length() counts chars, so text held in a
            // multi-byte encoding is measured in bytes.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace the Java StringBuilder in C++." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <sstream>" + '\r' +
                   "#include <memory>" + '\r' + '\r' +
                   "class StringBuilder : public std::enable_shared_from_this<StringBuilder>" + '\r' +
                   "{" + '\r' +
                   "private:" + '\r' +
                   "\t" + "std::string privateString;" + '\r' + '\r' +
                   "public:" + '\r' +
                   "\t" + "StringBuilder()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "StringBuilder(const std::string &initialString)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString = initialString;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "StringBuilder(std::size_t capacity)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "ensureCapacity(capacity);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "char charAt(std::size_t index)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString[index];" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> append(const std::string &toAppend)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString += toAppend;" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> append(const T &toAppend)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString += toString(toAppend);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> insert(std::size_t position, const std::string &toInsert)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.insert(position, toInsert);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> insert(std::size_t position, const T &toInsert)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.insert(position, toString(toInsert));" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::string toString()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::size_t length()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString.length();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "void setLength(std::size_t newLength)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.resize(newLength);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::size_t capacity()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString.capacity();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "void ensureCapacity(std::size_t minimumCapacity)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.reserve(minimumCapacity);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> remove(std::size_t start, std::size_t end)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.erase(start, end - start);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> replace(std::size_t start, std::size_t end, const std::string &newString)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.replace(start, end - start, newString);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "private:" + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static std::string toString(const T &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::ostringstream ss;" + '\r' +
                   "\t\t" + "ss << subject;" + '\r' +
                   "\t\t" + "return ss.str();" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// Builder over std::u16string. The template append and insert format with a narrow
    /// std::ostringstream and then widen the text to UTF-16 with std::wstring_convert and
    /// std::codecvt_utf8_utf16&lt;char16_t&gt;, since no ready char16_t stream exists to format
    /// into; &lt;codecvt&gt; and &lt;locale&gt; are included for that. append(3.5) therefore adds
    /// u"3.5".
    /// </summary>
    public static string StringBuilderHelperClassTextForU16StringOptionSmartPointerVersion
    {
        // A new converter is built for each formatted append or insert. from_bytes throws
        // std::range_error if the formatted text is not valid UTF-8, which plain numbers never
        // trigger but a streamed std::string holding other bytes can.
        get
        {
            // charAt and length work in char16_t code units, so a character outside the Basic
            // Multilingual Plane, stored as a surrogate pair, counts as 2, and charAt returns one
            // half of the pair. remove and replace use the same unit positions, so a cut between
            // the two halves leaves a lone surrogate.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace the Java StringBuilder in C++." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <sstream>" + '\r' +
                   "#include <codecvt>" + '\r' +
                   "#include <locale>" + '\r' +
                   "#include <memory>" + '\r' + '\r' +
                   "class StringBuilder : public std::enable_shared_from_this<StringBuilder>" + '\r' +
                   "{" + '\r' +
                   "private:" + '\r' +
                   "\t" + "std::u16string privateString;" + '\r' + '\r' +
                   "public:" + '\r' +
                   "\t" + "StringBuilder()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "StringBuilder(const std::u16string &initialString)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString = initialString;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "StringBuilder(std::size_t capacity)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "ensureCapacity(capacity);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "char16_t charAt(std::size_t index)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString[index];" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> append(const std::u16string &toAppend)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString += toAppend;" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> append(const T &toAppend)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString += toString(toAppend);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> insert(std::size_t position, const std::u16string &toInsert)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.insert(position, toInsert);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> insert(std::size_t position, const T &toInsert)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.insert(position, toString(toInsert));" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::u16string toString()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::size_t length()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString.length();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "void setLength(std::size_t newLength)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.resize(newLength);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::size_t capacity()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString.capacity();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "void ensureCapacity(std::size_t minimumCapacity)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.reserve(minimumCapacity);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> remove(std::size_t start, std::size_t end)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.erase(start, end - start);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> replace(std::size_t start, std::size_t end, const std::u16string &newString)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.replace(start, end - start, newString);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "private:" + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static std::u16string toString(const T &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::ostringstream ss;" + '\r' +
                   "\t\t" + "ss << subject;" + '\r' +
                   "\t\t" + "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t> convert;" + '\r' +
                   "\t\t" + "return convert.from_bytes(ss.str());" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// Builder over std::u32string. Formatted values are converted with
    /// std::codecvt_utf8&lt;char32_t&gt;, which maps UTF-8 straight to code points. Each char32_t
    /// holds one code point, so length() and charAt count and index code points, and remove or
    /// replace positions cannot split a character.
    /// </summary>
    public static string StringBuilderHelperClassTextForU32StringOptionSmartPointerVersion
    {
        // Formatted appends: append(7) streams "7" into a std::ostringstream, from_bytes turns it
        // into U"7", and += adds it to the content. insert(0, 7) puts the same text at the front.
        get
        {
            // setLength(0) clears the content while the allocated capacity stays.
            // ensureCapacity(n) reserves room for n char32_t units, which is 4n bytes with the
            // usual 4-byte char32_t.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace the Java StringBuilder in C++." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <sstream>" + '\r' +
                   "#include <codecvt>" + '\r' +
                   "#include <locale>" + '\r' +
                   "#include <memory>" + '\r' + '\r' +
                   "class StringBuilder : public std::enable_shared_from_this<StringBuilder>" + '\r' +
                   "{" + '\r' +
                   "private:" + '\r' +
                   "\t" + "std::u32string privateString;" + '\r' + '\r' +
                   "public:" + '\r' +
                   "\t" + "StringBuilder()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "StringBuilder(const std::u32string &initialString)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString = initialString;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "StringBuilder(std::size_t capacity)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "ensureCapacity(capacity);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "char32_t charAt(std::size_t index)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString[index];" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> append(const std::u32string &toAppend)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString += toAppend;" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> append(const T &toAppend)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString += toString(toAppend);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> insert(std::size_t position, const std::u32string &toInsert)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.insert(position, toInsert);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> insert(std::size_t position, const T &toInsert)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.insert(position, toString(toInsert));" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::u32string toString()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::size_t length()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString.length();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "void setLength(std::size_t newLength)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.resize(newLength);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::size_t capacity()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString.capacity();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "void ensureCapacity(std::size_t minimumCapacity)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.reserve(minimumCapacity);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> remove(std::size_t start, std::size_t end)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.erase(start, end - start);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> replace(std::size_t start, std::size_t end, const std::u32string &newString)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.replace(start, end - start, newString);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "private:" + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static std::u32string toString(const T &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::ostringstream ss;" + '\r' +
                   "\t\t" + "ss << subject;" + '\r' +
                   "\t\t" + "std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t> convert;" + '\r' +
                   "\t\t" + "return convert.from_bytes(ss.str());" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    /// <summary>
    /// StringBuilder text for std::u8string. Formatted values go through a narrow ostringstream and
    /// are then copied unit by unit into a std::u8string. length and charAt work on char8_t code units, not
    /// characters. For example, a two-byte character counts as length 2. Chaining still requires
    /// the builder to be owned by a std::shared_ptr, and remove and replace still take an end
    /// position rather than a count.
    /// </summary>
    public static string StringBuilderHelperClassTextForU8StringOptionSmartPointerVersion
    {
        // toString copies the formatted bytes into std::u8string unit for unit without a
        // converter, so even with <codecvt> and <locale> included, append and insert cannot raise
        // std::range_error here. append(12) therefore adds u8"12", two code units.
        get
        {
            // For u8"abcde", remove(1, 3) leaves u8"ade", and replace(3, 5, u8"XY") gives
            // u8"abcXY". setLength shortens or pads with zero units, and a cut inside a multi-byte
            // character leaves an incomplete UTF-8 sequence behind.
            return "// ----------------------------------------------------------------------------------------" + '\r' +
                   "// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Example Vendor Co." + '\r' +
                   "// This class can be used by anyone provided that the copyright notice remains intact." + '\r' +
                   "//" + '\r' +
                   "// This class is used to replace the Java StringBuilder in C++." + '\r' +
                   "// ----------------------------------------------------------------------------------------" + '\r' +
                   "#include <string>" + '\r' +
                   "#include <sstream>" + '\r' +
                   "#include <codecvt>" + '\r' +
                   "#include <locale>" + '\r' +
                   "#include <memory>" + '\r' + '\r' +
                   "class StringBuilder : public std::enable_shared_from_this<StringBuilder>" + '\r' +
                   "{" + '\r' +
                   "private:" + '\r' +
                   "\t" + "std::u8string privateString;" + '\r' + '\r' +
                   "public:" + '\r' +
                   "\t" + "StringBuilder()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "StringBuilder(const std::u8string &initialString)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString = initialString;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "StringBuilder(std::size_t capacity)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "ensureCapacity(capacity);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "char8_t charAt(std::size_t index)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString[index];" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> append(const std::u8string &toAppend)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString += toAppend;" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> append(const T &toAppend)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString += toString(toAppend);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> insert(std::size_t position, const std::u8string &toInsert)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.insert(position, toInsert);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> insert(std::size_t position, const T &toInsert)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.insert(position, toString(toInsert));" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::u8string toString()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString;" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::size_t length()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString.length();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "void setLength(std::size_t newLength)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.resize(newLength);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::size_t capacity()" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "return privateString.capacity();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "void ensureCapacity(std::size_t minimumCapacity)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.reserve(minimumCapacity);" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> remove(std::size_t start, std::size_t end)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.erase(start, end - start);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "\t" + "std::shared_ptr<StringBuilder> replace(std::size_t start, std::size_t end, const std::u8string &newString)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "privateString.replace(start, end - start, newString);" + '\r' +
                   "\t\t" + "return shared_from_this();" + '\r' +
                   "\t" + "}" + '\r' + '\r' +
                   "private:" + '\r' +
                   "\t" + "template<typename T>" + '\r' +
                   "\t" + "static std::u8string toString(const T &subject)" + '\r' +
                   "\t" + "{" + '\r' +
                   "\t\t" + "std::ostringstream ss;" + '\r' +
                   "\t\t" + "ss << subject;" + '\r' +
                   "\t\t" + "std::string str = ss.str();" + '\r' +
                   "\t\t" + "return std::u8string(str.begin(), str.end());" + '\r' +
                   "\t" + "}" + '\r' +
                   "};";
        }
    }

    #endregion
}
