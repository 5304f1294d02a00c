/*
 * Registers the fixed texts of messages meant to be reported once into a dictionary the caller
 * supplies, each keyed by a MessageIds value and paired with a StringMark and a flag. The
 * right-shift-not-replaced text lives in a public property, so the dictionary entry and any direct
 * reader of that property use the same string.
 */
using System.Collections.Generic;

internal static class Messages_Base
{
    /// <summary>
    /// Uses Dictionary.Add, so the supplied dictionary must not already hold any of these ten ids;
    /// calling this twice on the same dictionary throws ArgumentException at the first duplicate.
    /// </summary>
    public static void AddMessagesOnce(Dictionary<MessageIds, MessageTextAndMark> messagesOnce)
    {
        messagesOnce.Add(MessageIds.MainMethodReturnsInteger, new MessageTextAndMark("This 'main' method returns 'int', which is not allowed in Java:",
            StringMark.ToDo, false));

        messagesOnce.Add(MessageIds.InstantiationOfArrayOfGenericTypeParamConverted, new MessageTextAndMark("Java does not allow direct instantiation of arrays " +
            "of generic type parameters:", StringMark.Warning, true));

        messagesOnce.Add(MessageIds.ArithmeticOperationInvolvingNullableTypeInstances, new MessageTextAndMark("Arithmetic operations involving nullable type " +
            "instances are not converted to null-value logic:", StringMark.ToDo, false));

        messagesOnce.Add(MessageIds.BitwiseOperationInvolvingNullableTypeInstances, new MessageTextAndMark("Bitwise operations involving nullable type " +
            "instances are not converted to null-value logic:", StringMark.ToDo, false));

        messagesOnce.Add(MessageIds.UnsignedTypeNotIdentical, new MessageTextAndMark("Unsigned integer types have no direct equivalent in Java:", StringMark.Warning, true));
        
        messagesOnce.Add(MessageIds.RightShiftReplaced, new MessageTextAndMark("The right shift operator was replaced by Java's logical right shift operator since the " +
            "left operand was originally of an unsigned type, but you should confirm this replacement:", StringMark.Warning, false));

        // Takes its text from RightShiftNotReplacedMessage rather than a literal, so editing that
        // property also changes this entry.
        messagesOnce.Add(MessageIds.RightShiftNotReplaced, new MessageTextAndMark(RightShiftNotReplacedMessage, StringMark.Warning, false));
        
        messagesOnce.Add(MessageIds.KeywordSoChangeName, new MessageTextAndMark("... is a keyword in Java. Change the name:", StringMark.ToDo, false));

        messagesOnce.Add(MessageIds.NoPreprocessor, new MessageTextAndMark("There is no preprocessor in Java:", StringMark.ToDo, false));

        messagesOnce.Add(MessageIds.FollowingPackageShouldBeSavedToSeparateFile, new MessageTextAndMark("The following package should be saved to a separate file:",
			StringMark.ToDo, false));
    }

    public static string RightShiftNotReplacedMessage
    {
        // Joins the same two literal parts on every read, so each call returns equal text.
        get
        {
            return "The right shift operator was not replaced by Java's logical right shift operator " +
                "since the left operand was not confirmed to be of an unsigned type, but you should review whether the logical right shift operator (>>>) is more appropriate:";
        }
    }
}
