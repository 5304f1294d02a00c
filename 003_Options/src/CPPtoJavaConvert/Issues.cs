using System.Collections.Generic;

namespace CPPtoJavaConvert
{
    /// <summary>
    /// A class containing methods specifically used in issue-checking.
    /// </summary>
    static class Issues
    {
        /// <summary>
        /// Uses Dictionary.Add, so the dictionary must not already hold any of these issues.
        /// Calling this twice on the same dictionary throws ArgumentException at the first
        /// duplicate key.
        /// </summary>
        public static void AddIssueDetails(Dictionary<Issue, IssueDetail> Details)
        {
            Details.Add(Issue.MainMethodReturnsInteger,
                new IssueDetail("This 'main' method returns 'int', which is not allowed in Java:",
                    Language_Elements.ElementSeverity.ToDo, false));
            Details.Add(Issue.InstantiationOfArrayOfGenericTypeParamConverted,
                new IssueDetail("Java does not allow direct instantiation of arrays of generic type parameters:",
                    Language_Elements.ElementSeverity.Warning, true));
            Details.Add(Issue.ArithmeticOperationInvolvingNullableTypeInstances,
                new IssueDetail("Arithmetic operations involving nullable type instances are not converted to null-value logic:",
                    Language_Elements.ElementSeverity.ToDo, false));
            Details.Add(Issue.BitwiseOperationInvolvingNullableTypeInstances,
                new IssueDetail("Bitwise operations involving nullable type instances are not converted to null-value logic:",
                    Language_Elements.ElementSeverity.ToDo, false));
            Details.Add(Issue.UnsignedTypesHaveNoDirectEquivalent,
                new IssueDetail("Unsigned integer types have no direct equivalent in Java:",
                    Language_Elements.ElementSeverity.Warning, true));
            // The two right shift issues form a pair. Replaced covers a left operand known to be
            // unsigned, where >>> was substituted. NotReplaced covers a left operand whose
            // unsignedness could not be confirmed. Both are warnings, because either outcome asks
            // the user to check the operator.
            Details.Add(Issue.RightShiftReplaced,
                new IssueDetail(
                    "The right shift operator was replaced by Java's logical right shift operator since the left operand "
                    + "was originally of an unsigned type, but you should confirm this replacement:",
                    Language_Elements.ElementSeverity.Warning, false));
            Details.Add(Issue.RightShiftNotReplaced,
                new IssueDetail(RightShiftNotReplacedMessage,
                    Language_Elements.ElementSeverity.Warning, false));
            Details.Add(Issue.KeywordSoChangeName,
                new IssueDetail("... is a keyword in Java. Change the name:",
                    Language_Elements.ElementSeverity.ToDo, false));
            Details.Add(Issue.NoPreprocessor,
                new IssueDetail("There is no preprocessor in Java:",
                    Language_Elements.ElementSeverity.ToDo, false));
            Details.Add(Issue.FollowingPackageShouldBeSavedToSeparateFile,
                new IssueDetail("The following package should be saved to a separate file:",
                    Language_Elements.ElementSeverity.ToDo, false));
        }


        /// <summary>
        /// Built by concatenating three literals, so every read returns the same text that the
        /// RightShiftNotReplaced detail was given.
        /// </summary>
        public static string RightShiftNotReplacedMessage
        {
            get
            {
                return "The right shift operator was not replaced by Java's logical right shift operator since the left operand "
                    + "was not confirmed to be of an unsigned type, but you should review whether "
                    + "the logical right shift operator (>>>) is more appropriate:";
            }
        }
    }
}
