/*
 * Fills a caller-supplied dictionary with the fixed message table used for conversion notes. Each
 * CommentType key gets a CommentInfo holding the message text, a CommentKind of Task, Note or
 * Warning, and a boolean flag. Several texts include App.ProductName or App.TargetLanguageName, so
 * those values are read once, when AddComments runs, and later changes to them do not reach the
 * stored strings.
 */
using System.Collections.Generic;

namespace Dorbevo.CppConversion
{
    static class ConversionComments
    {
        /// <summary>
        /// Uses Dictionary.Add, which throws ArgumentException for a key that is already present.
        /// The dictionary must therefore not yet hold any of these CommentType keys, and a second
        /// call on the same dictionary fails at the first entry.
        /// </summary>
        public static void AddComments(Dictionary<CommentType, CommentInfo> comments)
        {
            comments.Add(CommentType.CoutBoolAlpha, new CommentInfo("The cout 'boolalpha' manipulator is not converted by " + App.ProductName + ":", CommentKind.Task, true));
            comments.Add(CommentType.CoutNoBoolAlpha, new CommentInfo("The cout 'noboolalpha' manipulator is not converted by " + App.ProductName + ":", CommentKind.Task, true));
            comments.Add(CommentType.CoutOct, new CommentInfo("The cout 'oct' manipulator is not converted by " + App.ProductName + ":", CommentKind.Task, true));
            // Kind and flag vary independently. This entry and the user-defined-literal,
            // anonymous-namespace and FreeLibrary entries pass false as the flag; every other
            // entry passes true.
            comments.Add(CommentType.DefineConstantsPreprocessorFlags, new CommentInfo("Check to ensure that the necessary preprocessor flags are defined:", CommentKind.Task, false));
            comments.Add(CommentType.NoEquivalentToCompareParameterOfStandardSort, new CommentInfo("The 'Compare' parameter of std::sort produces a boolean value, while the .NET Comparison parameter produces a tri-state result:", CommentKind.Task, true));
            comments.Add(CommentType.ContractAttributesNotConverted, new CommentInfo("The contract attributes 'expects' and 'ensures' are not converted by " + App.ProductName + " unless you select the option to convert these:", CommentKind.Task, true));
            comments.Add(CommentType.ContractAttributesConverted, new CommentInfo("The contract attributes 'expects' or 'ensures' were converted by " + App.ProductName + ", but will require project-level adjustments to be effective:", CommentKind.Task, true));
            comments.Add(CommentType.EnterTheDllNameInTheAttribute, new CommentInfo("Enter the dll name in the following attribute:", CommentKind.Task, true));
            comments.Add(CommentType.NoEquivalentToCPlusUserDefinedLiterals, new CommentInfo("There is no equivalent in " + App.TargetLanguageName + " to C++ user-defined literals:", CommentKind.Task, false));
            comments.Add(CommentType.AnonymousNamespace, new CommentInfo(App.TargetLanguageName + " does not allow anonymous namespaces:", CommentKind.Note, false));
            comments.Add(CommentType.FormatSpecifierCannotBeTranslated, new CommentInfo("The following line has a C format specifier which cannot be directly translated to " + App.TargetLanguageName + ":", CommentKind.Task, true));
            comments.Add(CommentType.FormatSpecifierZeroPaddingWithMinimumWidth, new CommentInfo("Zero padding is not converted when combined with a minimum width specifier:", CommentKind.Task, true));
            comments.Add(CommentType.NoEquivalentToFreeLibrary, new CommentInfo("There is no " + App.TargetLanguageName + " equivalent to 'FreeLibrary':", CommentKind.Note, false));
            // This is the only entry registered with CommentKind.Warning.
            comments.Add(CommentType.ConstDelegates, new CommentInfo("'const' delegates are not available in " + App.TargetLanguageName + ":", CommentKind.Warning, true));
            comments.Add(CommentType.FunctionPointerContainedUnconvertedModifier, new CommentInfo("The original C++ function pointer contained an unconverted modifier:", CommentKind.Task, true));
        }
    }
}
