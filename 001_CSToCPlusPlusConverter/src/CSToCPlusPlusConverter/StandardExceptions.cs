/*
 * Keeps a fixed list of standard C++ exception names and a set of custom exception names collected
 * during conversion. AddNeededException filters out standard, skipped and ignored names, strips
 * the namespace in the converted text, records the bare name and raises the helper include.
 * ExceptionHeaderText then writes one std::exception subclass for each recorded name. The set is
 * static, so it persists across calls until Reset clears it. UsesStandardException and
 * HandleStandardExceptionThrow consult only the fixed list.
 */
using System.Collections.Generic;

namespace CSToCPlusPlusConverter
{

/// <summary>
/// This class tracks the standard exceptions used by converted throw statements.
/// For each needed exception, a class deriving from std::exception is generated.
/// </summary>
internal static class StandardExceptions
{
    /// <summary>
    /// Bare exception names, without namespace, for which a class is to be generated; filled by
    /// AddNeededException and emptied only by Reset.
    /// </summary>
    private static readonly HashSet<string> neededExceptions;
    private static readonly List<string> standardExceptions;

    static StandardExceptions()
    {
        neededExceptions = new HashSet<string>();

        // App.IsCppCli is read once, when the type is initialized; the C++/CLI list leaves out
        // std::overflow_error, so IsStandardException returns false for it there.
        if (App.IsCppCli)
        {
            standardExceptions = new List<string>() {"std::exception", "std::invalid_argument", "std::out_of_range", "std::runtime_error"};
        }
        else
        {
            standardExceptions = new List<string>() {"std::exception", "std::invalid_argument", "std::out_of_range", "std::runtime_error", "std::overflow_error"};
        }
    }
    
    public static void Reset()
    {
        neededExceptions.Clear();
    }
    
    public static bool IsStandardException(string exceptionName)
    {
        return standardExceptions.Contains(exceptionName);
    }
    
    public static bool IsNeededException(string exceptionName)
    {
        return neededExceptions.Contains(exceptionName);
    }
    
    /// <summary>
    /// The "std::" test runs first; only if it matches is each list name searched, returning on the
    /// first match.
    /// </summary>
    public static bool UsesStandardException(string code)
    {
        if (CodeText.IndexOfCode(code, "std::") > -1)
        {
            foreach (var name in standardExceptions)
            {
                if (CodeText.IndexOfCode(code, name) > -1)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing unless exception class generation is on and the name is neither standard,
    /// skipped nor in an ignored namespace. The argument text then decides: empty, or a single
    /// string expression, registers the exception. Anything else, such as the two arguments "msg,
    /// inner", leaves both the text and the set unchanged, in line with the single string
    /// constructor that the generated class offers.
    /// </summary>
    public static void AddNeededException(ref string fileText, string exceptionNamespaceAndName, HeaderIncludes includes, string optionalParameter = "")
    {
        if (!Options.Current.GenerateExceptionClasses)
            return;

        if (IsStandardException(exceptionNamespaceAndName)) // skip standard exceptions
        {
            return;
        }
        if (UserSettings.SkippedExceptions.IsSkipped(exceptionNamespaceAndName)) // skip skippable exceptions
        {
            return;
        }

        if (IgnoredNamespaces.IsIgnored(exceptionNamespaceAndName)) // skip exceptions ignored due to their namespace being ignored
        {
            return;
        }

        var exceptionNameOnly = TypeNames.RemoveNamespace(exceptionNamespaceAndName);

        if (optionalParameter.Length == 0)
        {
            NeededHelperFiles.Add(HelperFile.ExceptionHelper);

            if (includes != null)
            {
                includes.UseExceptionHelper();
            }

            // Every whole-word occurrence of the qualified name is replaced by the bare name, so
            // references match the unqualified class that ExceptionHeaderText writes.
            fileText = StringFunctions.ReplaceWord(fileText, exceptionNamespaceAndName, exceptionNameOnly, false, true);

            if (!neededExceptions.Contains(exceptionNameOnly))
            {
                neededExceptions.Add(exceptionNameOnly);
            }
        }
        else if (StringFunctions.SplitOutsideBrackets(optionalParameter, ',', false).Length == 1 && StringExpressions.IsStringExpression(optionalParameter))
        {
            NeededHelperFiles.Add(HelperFile.ExceptionHelper);

            if (includes != null)
            {
                includes.UseExceptionHelper();
            }

            fileText = StringFunctions.ReplaceWord(fileText, exceptionNamespaceAndName, exceptionNameOnly, false, true);

            if (!neededExceptions.Contains(exceptionNameOnly))
            {
                neededExceptions.Add(exceptionNameOnly);
            }
        }
    }

    /// <summary>
    /// Returns an empty string when nothing was recorded. Otherwise it writes includes for string
    /// and exception, adds codecvt and locale for the three wide string settings, and appends one
    /// class per name in set enumeration order; each class stores a narrow std::string and returns
    /// it from what().
    /// </summary>
    public static string ExceptionHeaderText
    {
        get
        {
            if (neededExceptions.Count == 0)
                return "";

            var stringType = Options.Current.StringType;
            var indent = CodeFormatting.Indent;

            var header = "#include <string>";
            header += "\r\n#include <exception>";
            if (stringType == StringType.StdWString || stringType == StringType.StdU16String || stringType == StringType.StdU32String)
            {
                header += "\r\n#include <codecvt>";
                header += "\r\n#include <locale>";
            }

            foreach (var exceptionName in neededExceptions)
            {
                header += "\r\n";
                header += "\r\nclass " + exceptionName + " : public std::exception";
                header += "\r\n{";
                header += "\r\nprivate:";
                header += "\r\n" + indent + "std::string msg;";
                header += "\r\n";
                header += "\r\npublic:";
                header += "\r\n" + indent + exceptionName + "(const std::string &message = \"\") : msg(message)";
                header += "\r\n" + indent + "{";
                header += "\r\n" + indent + "}";
                header += "\r\n";

                string messageType = null;
                string conversion = null;
                if (stringType == StringType.StdWString)
                {
                    messageType = "std::wstring";
                    conversion = "std::wstring_convert<std::codecvt_utf8<wchar_t>, wchar_t>().to_bytes(message);";
                }
                else if (stringType == StringType.StdU16String)
                {
                    messageType = "std::u16string";
                    conversion = "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>{}.to_bytes(message);";
                }
                else if (stringType == StringType.StdU32String)
                {
                    messageType = "std::u32string";
                    conversion = "std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t>{}.to_bytes(message);";
                }

                // For the std::wstring, std::u16string and std::u32string settings, a second
                // constructor converts the wide message to UTF-8 bytes through
                // std::wstring_convert; other string types get only the narrow constructor.
                if (messageType != null)
                {
                    header += "\r\n" + indent + exceptionName + "(const " + messageType + " &message)";
                    header += "\r\n" + indent + "{";
                    header += "\r\n" + indent + indent + "msg = " + conversion;
                    header += "\r\n" + indent + "}";
                    header += "\r\n";
                }

                header += "\r\n" + indent + "const char * what() const noexcept";
                header += "\r\n" + indent + "{";
                header += "\r\n" + indent + indent + "return msg.c_str();";
                header += "\r\n" + indent + "}";
                header += "\r\n};";
            }

            return header;
        }
    }
    
    /// <returns> Whether the throw statement has been handled by this method. </returns>
    public static bool HandleStandardExceptionThrow(ref string code, string exceptionName, int startIndex, ref int argumentsStartIndex)
    {
        if (standardExceptions.Contains(exceptionName)) // If this is one of the standard exceptions.
        {
            // Finds the name from startIndex and checks that a parenthesis follows it; the
            // argument range itself comes from argumentsStartIndex, which this method reads but
            // never assigns.
            var leftParenthesisIndex = CodeText.IndexOfCode(code, exceptionName, startIndex) + exceptionName.Length;
            if (StringFunctions.NextNonWhitespaceChar(code, leftParenthesisIndex) == '(')
            {
                // Holds the index returned by Parentheses.FindClosing for the parenthesis at
                // argumentsStartIndex; -1 means no match, and the code is left as it is.
                var semicolonIndex = Parentheses.FindClosing(code, argumentsStartIndex);
                if (semicolonIndex > -1)
                {
                    var arguments = Parentheses.GetContents(code, argumentsStartIndex, semicolonIndex);
                    if (arguments.Length > 0)
                    {
                        var args = StringFunctions.SplitOutsideBrackets(arguments, ',', false);

                        if (args.Length > 1) // The standard exception constructor takes only one argument.
                        {
                            Messages.Add(MessageType.StandardExceptionConstructorRequiresOnlyOneArgument);
                            // Replaces everything between the parentheses with the trimmed first
                            // argument, so std::out_of_range(msg, 3) becomes
                            // std::out_of_range(msg).
                            code = CodeText.ReplaceRange(code, argumentsStartIndex + 1, (semicolonIndex - argumentsStartIndex) - 1, args[0].Trim());
                        }
                    }
                    else
                    {
                        // Empty parentheses only produce a message; the code is not changed.
                        Messages.Add(MessageType.StandardExceptionConstructorRequiresAnArgument);
                    }
                }
            }

            // True is returned for every standard name, whether or not parentheses were found or
            // the arguments changed.
            return true;
        }

        return false;
    }
}
}
