/*
 * Decides which standard headers a converted C++ file needs and writes the matching include or
 * import lines. Callers raise flags directly through the Use methods, or by passing generated code
 * to FindNeededHeaders, which searches it for standard library names. The flags only ever go from
 * false to true, so several calls on different pieces of code build up a union. AddNeededHeaders
 * then appends one line per raised flag to the caller's string, so it must run after all scanning
 * is done. Several checks also depend on the Options and App settings current at each call.
 */
namespace CSToCPlusPlusConverter
{

/// <summary>
/// This class is used for optimizing unnecessary header inclusions.
/// </summary>
internal sealed class HeaderIncludes
{
    /// <summary>
    /// Each flag stands for the header named in its trailing comment; all start false and no member
    /// clears them, so a fresh instance is needed to start again with no headers.
    /// </summary>
    private bool needsString = false; // 'string'
    private bool needsNumbers = false; // 'numbers'
    private bool needsComplex = false; // 'complex'
    private bool needsMap = false; // 'map'
    private bool needsUnorderedMap = false; // 'unordered_map'
    private bool needsUnorderedSet = false; // 'unordered_set'
    private bool needsVector = false; // 'vector'
    private bool needsList = false; // 'list'
    private bool needsStack = false; // 'stack'
    private bool needsSet = false; // 'set'
    private bool needsAlgorithm = false; // 'algorithm'
    private bool needsIostream = false; // 'iostream'
    private bool needsIomanip = false; // 'iomanip'
    private bool needsCmath = false; // 'cmath'
    private bool needsLimits = false; // 'limits'
    private bool needsCctype = false; // 'cctype'
    private bool needsStdexcept = false; // 'stdexcept'
    private bool needsAny = false; // 'any'
    private bool needsTypeinfo = false; // 'typeinfo'
    private bool needsOptional = false; // 'optional'
    private bool needsMemory = false; // 'memory'
    private bool needsFunctional = false; // 'functional'
    private bool needsTypeTraits = false; // 'type_traits'
    /// <summary>
    /// Unlike the others, this flag stands for a generated helper file whose name comes from
    /// DotNetToCPlusHelperClasses, written with quotes rather than angle brackets.
    /// </summary>
    private bool needsExceptionHelper = false; // exception helper header
    private bool needsCassert = false; // 'cassert'
    private bool needsMutex = false; // 'mutex'
    private bool needsCstdint = false; // 'cstdint'
    private bool needsFormat = false; // 'format'
    private bool needsConcepts = false; // 'concepts'
    private bool needsUtility = false; // 'utility'
    private bool needsCodecvt = false; // 'codecvt'
    private bool needsLocale = false; // 'locale'
    private bool needsDeque = false; // 'deque'
    private bool needsTuple = false; // 'tuple'

    /// <summary>
    /// This is used when generated exception classes from the exception helper header are needed.
    /// </summary>
    public void UseExceptionHelper()
    {
        needsExceptionHelper = true;
    }

    public void UseCmath()
    {
        needsCmath = true;
    }
    
    public void UseTypeTraits()
    {
        needsTypeTraits = true;
    }
        
    public void UseMemory()
    {
        needsMemory = true;
    }

    /// <summary>
    /// Raises string, vector, stdexcept and utility together, whether or not the code uses them.
    /// </summary>
    public void UseCommonHeaders() 
    {
        needsString = needsVector = needsStdexcept = needsUtility = true;
    }
    
    public void UseConcepts()
    {
        needsConcepts = true;
    }
    
    /// <summary>
    /// Every test is guarded by its own flag, so a search is skipped on later calls once its header
    /// is known to be needed. The tests use StringFunctions.IndexOfWord, CodeText.IndexOfCode,
    /// helper predicates or plain substring checks, and which of these applies differs from header
    /// to header.
    /// </summary>
    public void FindNeededHeaders(string code)
    {
        // With the std::array option on, a word match on "array<" raises the vector flag; there is
        // no separate array flag.
        if (!needsVector && (Options.Current.UseStdArray) && StringFunctions.IndexOfWord(code, "array<", 0, true) > -1)
        {
            needsVector = true;
        }
        // codecvt is detected through std::wstring_convert, while locale is detected through
        // std::codecvt_utf8 using a different search helper.
        if (!needsCodecvt && (StringFunctions.IndexOfWord(code, "std::wstring_convert", 0, true) > -1))
        {
            needsCodecvt = true;
        }
        if (!needsLocale && (CodeText.IndexOfCode(code, "std::codecvt_utf8") > -1))
        {
            needsLocale = true;
        }
        if (!needsFunctional && (FunctionHelper.UsesStdFunction(code)))
        {
            needsFunctional = true;
        }
        if (!needsDeque && (StringFunctions.IndexOfWord(code, "std::deque", 0, true) > -1))
        {
            needsDeque = true;
        }
        // Either the pair type or its factory function is enough to require utility; tuple below
        // follows the same two-name pattern.
        if (!needsUtility && (StringFunctions.IndexOfWord(code, "std::pair", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::make_pair", 0, true) > -1))
        {
            needsUtility = true;
        }
        if (!needsTuple && (StringFunctions.IndexOfWord(code, "std::tuple", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::make_tuple", 0, true) > -1))
        {
            needsTuple = true;
        }
        // Only the wide string type is searched here; the narrow string header is otherwise raised
        // through UseCommonHeaders.
        if (!needsString && (StringFunctions.IndexOfWord(code, "std::wstring", 0, true) > -1))
        {
            needsString = true;
        }
        if (!needsNumbers && (StringFunctions.IndexOfWord(code, "std::numbers", 0, true) > -1))
        {
            needsNumbers = true;
        }
        if (!needsComplex && (StringFunctions.IndexOfWord(code, "std::polar", 0, true) > -1))
        {
            needsComplex = true;
        }
        if (!needsMap && (StringFunctions.IndexOfWord(code, "std::map", 0, true) > -1))
        {
            needsMap = true;
        }
        if (!needsUnorderedMap && (StringFunctions.IndexOfWord(code, "std::unordered_map", 0, true) > -1))
        {
            needsUnorderedMap = true;
        }
        if (!needsUnorderedSet && (StringFunctions.IndexOfWord(code, "std::unordered_set", 0, true) > -1))
        {
            needsUnorderedSet = true;
        }
        if (!needsVector && (StringFunctions.IndexOfWord(code, "std::vector", 0, true) > -1))
        {
            needsVector = true;
        }
        if (!needsList && (StringFunctions.IndexOfWord(code, "std::list", 0, true) > -1))
        {
            needsList = true;
        }
        if (!needsStack && (StringFunctions.IndexOfWord(code, "std::stack", 0, true) > -1))
        {
            needsStack = true;
        }
        if (!needsSet && (StringFunctions.IndexOfWord(code, "std::set", 0, true) > -1))
        {
            needsSet = true;
        }
        if (!needsTypeinfo && (StringFunctions.IndexOfWord(code, "std::type_info", 0, true) > -1))
        {
            needsTypeinfo = true;
        }

        // The search term includes the opening parenthesis, so only call-like uses of assert
        // count.
        if (!needsCassert && StringFunctions.IndexOfWord(code, "assert(", 0, true) > -1)
        {
            needsCassert = true;
        }

        // With C++17 features off, this block is skipped and std::any in the code leaves the flag
        // false.
        if (!needsAny && Options.Current.UseCpp17Features) // If this header hasn't been added and this type is used.
        {
            if (StringFunctions.IndexOfWord(code, "std::any", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::any_cast", 0, true) > -1)
            {
                needsAny = true;
            }
        }
        // Unlike any, optional is searched whatever the C++17 setting, matching either the type or
        // std::nullopt.
        if (!needsOptional) // If this header hasn't been added and this type is used.
        {
            if (StringFunctions.IndexOfWord(code, "std::optional", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::nullopt", 0, true) > -1)
            {
                needsOptional = true;
            }
        }

        if (!needsStdexcept && StandardExceptions.UsesStandardException(code)) // If this header hasn't been added and one of the standard exceptions is used.
        {
            needsStdexcept = true;
        }
        if (!needsAlgorithm && AlgorithmHelper.UsesAlgorithm(code)) // If this header hasn't been added and an algorithm is used.
        {
            needsAlgorithm = true;
        }
        // Only setw and setprecision are looked for.
        if (!needsIomanip) { // If this header hasn't been added
            if (CodeText.IndexOfCode(code, "std::setw") > -1 || CodeText.IndexOfCode(code, "std::setprecision") > -1) // If an io manipulator is used.
            {
                needsIomanip = true;
            }
        }
        if (!needsLimits && CodeText.IndexOfCode(code, "std::numeric_limits") > -1) // If this header hasn't been added and std::numeric_limits is used.
        {
            needsLimits = true;
        }
        if (!needsIostream) // if '<iostream>' hasn't been added
        {
            // These are plain substring tests, unlike the word searches above, so any occurrence
            // counts, including one inside a longer token.
            if (code.Contains("std::cout") || code.Contains("std::wcout") || code.Contains("std::cin") || code.Contains("std::wcin"))
            {
                needsIostream = true;
            }
        }

        // The mutex header is searched for only when lock statements are converted to std::mutex;
        // with that option off, scanning never raises this flag.
        if (Options.Current.ConvertLockToMutex)
        {
            if (!needsMutex && StringFunctions.IndexOfWord(code, "std::mutex", 0, true) > -1)
            {
                needsMutex = true;
            }
        }
        // The decision falls through three cases. The TRUE_MIN macros raise the flag
        // unconditionally. Otherwise, with fixed-width integers on, the signed types raise it and
        // the unsigned types raise it only with extended integer support. Otherwise, with only
        // extended support, the pointer-sized types raise it. For example, with fixed-width
        // integers on and code holding std::intptr_t but no fixed-width type, neither inner test
        // matches and the last branch is never reached, so the flag stays false.
        if (!needsCstdint)
        {
            if (StringFunctions.IndexOfWord(code, "DBL_TRUE_MIN", 0, true) > -1 || StringFunctions.IndexOfWord(code, "FLT_TRUE_MIN", 0, true) > -1)
            {
                needsCstdint = true;
            }
            else if (Options.Current.UseFixedWidthIntegers)
            {
                if (StringFunctions.IndexOfWord(code, "std::int8_t", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::int16_t", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::int32_t", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::int64_t", 0, true) > -1)
                {
                    needsCstdint = true;
                }
                else if (App.ExtendedIntegerSupport && (StringFunctions.IndexOfWord(code, "std::uint8_t", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::uint16_t", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::uint32_t", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::uint64_t", 0, true) > -1))
                {
                    needsCstdint = true;
                }
            }
            else if (App.ExtendedIntegerSupport)
            {
                if (StringFunctions.IndexOfWord(code, "std::intptr_t", 0, true) > -1 || StringFunctions.IndexOfWord(code, "std::uintptr_t", 0, true) > -1)
                {
                    needsCstdint = true;
                }
            }
        }

        if (!needsFormat && StringFunctions.IndexOfWord(code, "std::format", 0, true) > -1)
        {
            needsFormat = true;
        }

        // Smart pointer use is looked for only when the smart pointer option is on; the first of
        // the three searches to match raises the flag and the rest are skipped.
        if (!needsMemory && Options.Current.UseSmartPointers)
        {
            // std::enable_shared_from_this<> needs std::weak_ptr<>
            if (StringFunctions.IndexOfWordOrMember(code, "shared_from_this", 0, false, true) > -1)
            {
                needsMemory = true;
            }
            else if (StringFunctions.IndexOfWord(code, "std::shared_ptr", 0, true) > -1)
            {
                needsMemory = true;
            }
            else if (StringFunctions.IndexOfWord(code, "std::make_shared", 0, true) > -1)
            {
                needsMemory = true;
            }
        }

        if (!needsCctype)
        {
            // Plain substring tests for the character classification and case conversion
            // functions.
            if (code.Contains("std::isalnum") || code.Contains("std::isalpha") || code.Contains("std::iscntrl") || code.Contains("std::isdigit") || code.Contains("std::islower") || code.Contains("std::ispunct") || code.Contains("std::isspace") || code.Contains("std::isupper") || code.Contains("std::tolower") || code.Contains("std::toupper"))
            {
                needsCctype = true;
            }
        }
    }

    /// <summary>
    /// Appends one line per raised flag, each ending in CRLF, in a fixed order that differs from
    /// the field order: codecvt and locale first, then string and the containers, with the helper
    /// header, cassert, memory and type_traits last. ConversionOutput.UseModuleImports picks
    /// "import &lt;name&gt;;" or "#include &lt;name&gt;" for every line. With only vector and
    /// iostream raised and module imports off, the string gains "#include
    /// &lt;vector&gt;\r\n#include &lt;iostream&gt;\r\n".
    /// </summary>
    public void AddNeededHeaders(ref string code)
    {
        // Each unbraced else pairs with the inner UseModuleImports test, so a false flag adds
        // nothing.
        if (needsCodecvt)
            if (ConversionOutput.UseModuleImports)
                code += "import <codecvt>;\r\n";
            else
                code += "#include <codecvt>\r\n";
        if (needsLocale)
            if (ConversionOutput.UseModuleImports)
                code += "import <locale>;\r\n";
            else
                code += "#include <locale>\r\n";

        if (needsString)
            if (ConversionOutput.UseModuleImports)
                code += "import <string>;\r\n";
            else
                code += "#include <string>\r\n";
        if (needsNumbers)
            if (ConversionOutput.UseModuleImports)
                code += "import <numbers>;\r\n";
            else
                code += "#include <numbers>\r\n";
        if (needsComplex)
            if (ConversionOutput.UseModuleImports)
                code += "import <complex>;\r\n";
            else
                code += "#include <complex>\r\n";
        if (needsMap)
            if (ConversionOutput.UseModuleImports)
                code += "import <map>;\r\n";
            else
                code += "#include <map>\r\n";
        if (needsUnorderedMap)
            if (ConversionOutput.UseModuleImports)
                code += "import <unordered_map>;\r\n";
            else
                code += "#include <unordered_map>\r\n";
        if (needsUnorderedSet)
            if (ConversionOutput.UseModuleImports)
                code += "import <unordered_set>;\r\n";
            else
                code += "#include <unordered_set>\r\n";
        if (needsVector)
            if (ConversionOutput.UseModuleImports)
                code += "import <vector>;\r\n";
            else
                code += "#include <vector>\r\n";
        if (needsList)
            if (ConversionOutput.UseModuleImports)
                code += "import <list>;\r\n";
            else
                code += "#include <list>\r\n";
        if (needsDeque)
            if (ConversionOutput.UseModuleImports)
                code += "import <deque>;\r\n";
            else
                code += "#include <deque>\r\n";
        if (needsStack)
            if (ConversionOutput.UseModuleImports)
                code += "import <stack>;\r\n";
            else
                code += "#include <stack>\r\n";
        if (needsSet)
            if (ConversionOutput.UseModuleImports)
                code += "import <set>;\r\n";
            else
                code += "#include <set>\r\n";
        if (needsAlgorithm)
            if (ConversionOutput.UseModuleImports)
                code += "import <algorithm>;\r\n";
            else
                code += "#include <algorithm>\r\n";
        if (needsIostream)
            if (ConversionOutput.UseModuleImports)
                code += "import <iostream>;\r\n";
            else
                code += "#include <iostream>\r\n";
        if (needsIomanip)
            if (ConversionOutput.UseModuleImports)
                code += "import <iomanip>;\r\n";
            else
                code += "#include <iomanip>\r\n";
        if (needsCmath)
            if (ConversionOutput.UseModuleImports)
                code += "import <cmath>;\r\n";
            else
                code += "#include <cmath>\r\n";
        if (needsLimits)
            if (ConversionOutput.UseModuleImports)
                code += "import <limits>;\r\n";
            else
                code += "#include <limits>\r\n";
        if (needsCctype)
            if (ConversionOutput.UseModuleImports)
                code += "import <cctype>;\r\n";
            else
                code += "#include <cctype>\r\n";
        if (needsStdexcept)
            if (ConversionOutput.UseModuleImports)
                code += "import <stdexcept>;\r\n";
            else
                code += "#include <stdexcept>\r\n";
        if (needsAny)
            if (ConversionOutput.UseModuleImports)
                code += "import <any>;\r\n";
            else
                code += "#include <any>\r\n";
        if (needsTypeinfo)
            if (ConversionOutput.UseModuleImports)
                code += "import <typeinfo>;\r\n";
            else
                code += "#include <typeinfo>\r\n";
        if (needsFunctional)
            if (ConversionOutput.UseModuleImports)
                code += "import <functional>;\r\n";
            else
                code += "#include <functional>\r\n";
        if (needsUtility)
            if (ConversionOutput.UseModuleImports)
                code += "import <utility>;\r\n";
            else
                code += "#include <utility>\r\n";
        if (needsTuple)
            if (ConversionOutput.UseModuleImports)
                code += "import <tuple>;\r\n";
            else
                code += "#include <tuple>\r\n";
        if (needsOptional)
            if (ConversionOutput.UseModuleImports)
                code += "import <optional>;\r\n";
            else
                code += "#include <optional>\r\n";

        if (needsMutex)
            if (ConversionOutput.UseModuleImports)
                code += "import <mutex>;\r\n";
            else
                code += "#include <mutex>\r\n";
        if (needsCstdint)
            if (ConversionOutput.UseModuleImports)
                code += "import <cstdint>;\r\n";
            else
                code += "#include <cstdint>\r\n";
        if (needsFormat)
            if (ConversionOutput.UseModuleImports)
                code += "import <format>;\r\n";
            else
                code += "#include <format>\r\n";
        if (needsConcepts)
            if (ConversionOutput.UseModuleImports)
                code += "import <concepts>;\r\n";
            else
                code += "#include <concepts>\r\n";

        // The helper file is imported as a header unit built by ModuleImport.ToHeaderUnit, or
        // included by its quoted file name.
        if (needsExceptionHelper)
            if (ConversionOutput.UseModuleImports)
                code += "import " + ModuleImport.ToHeaderUnit(DotNetToCPlusHelperClasses.ExceptionHelperFileName) + ";\r\n";
            else
                code += "#include \"" + DotNetToCPlusHelperClasses.ExceptionHelperFileName + "\"\r\n";
        if (needsCassert)
            if (ConversionOutput.UseModuleImports)
                code += "import <cassert>;\r\n";
            else
                code += "#include <cassert>\r\n";

        // The smart pointer option is checked again here, so a flag raised through UseMemory emits
        // nothing while that option is off.
        if (needsMemory)
        {
            if (Options.Current.UseSmartPointers)
                if (ConversionOutput.UseModuleImports)
                    code += "import <memory>;\r\n";
                else
                    code += "#include <memory>\r\n";
        }

        if (needsTypeTraits)
            if (ConversionOutput.UseModuleImports)
                code += "import <type_traits>;\r\n";
            else
                code += "#include <type_traits>\r\n";
    }
}
}
