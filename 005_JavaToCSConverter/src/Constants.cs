/*
 * Fills a caller-supplied dictionary with the fixed set of converter messages, each keyed by a
 * Message value and carrying its text, a MessageType (Task, Warning or Note) and a boolean flag.
 * Several texts are built at call time from App.CSharpOrVBKeyword or App.ProductName, so those
 * values must be set before the call. The rest of the converter then looks messages up by key
 * instead of holding the wording itself.
 */
using System.Collections.Generic;

internal static class Constants
{
    /// <summary>
    /// Dictionary.Add throws ArgumentException on a key that is already present, so this must run
    /// only once per dictionary, on one that holds none of these keys.
    /// </summary>
    public static void InitializeMessages(Dictionary<Message, JavaMessage> messages)
    {

        // Each entry is keyed by a distinct Message value. The message texts end with a colon, so
        // they read as a lead-in to whatever is shown after them.
        messages.Add(Message.InstanceOfOperatorPatternVariable, new JavaMessage("The following 'instanceof' pattern variable could not be converted:", MessageType.Task, true));
        messages.Add(Message.SealedInterface, new JavaMessage("There is no " + App.CSharpOrVBKeyword + " equivalent to a Java 'sealed' interface:", MessageType.Task, true));
        messages.Add(Message.NonSealedClass, new JavaMessage("There is no " + App.CSharpOrVBKeyword + " equivalent to a Java 'non-sealed' class:", MessageType.Task, true));
        messages.Add(Message.GenericSuperConstraint, new JavaMessage("There is no " + App.CSharpOrVBKeyword + " equivalent to the Java 'super' constraint:", MessageType.Task, true));
        messages.Add(Message.Strictfp, new JavaMessage("There is no equivalent to 'strictfp' in " + App.CSharpOrVBKeyword + ":", MessageType.Task, true));
        messages.Add(Message.TypesWithinEnumsAreNotConverted, new JavaMessage(App.ProductName + " does not convert types within enums:", MessageType.Task, false));
        messages.Add(Message.AnonymousInnerClassCouldNotBeConverted, new JavaMessage("The following anonymous inner class could not be converted:", MessageType.Task, false));
        messages.Add(Message.ThisUsedInAnonymousInnerClass, new JavaMessage("Use of 'this' in an anonymous inner class is not converted by " + App.ProductName + ":", MessageType.Task, false));
        // These two entries are the only ones here with MessageType.Warning. All the others are
        // Task, apart from the final Note.
        messages.Add(Message.FinalCatchParameter, new JavaMessage("'final' catch parameters are not available in " + App.CSharpOrVBKeyword + ":", MessageType.Warning, true));
        messages.Add(Message.OriginalVariableMarkedFinal, new JavaMessage("The original Java variable was marked 'final':", MessageType.Warning, true));
        messages.Add(Message.CasePatternVariable, new JavaMessage("The following 'case' pattern variable could not be converted:", MessageType.Task, true));
        messages.Add(Message.RecordsNotConverted, new JavaMessage("Java 'records' are not converted by " + App.ProductName + ":", MessageType.Task, false));
        messages.Add(Message.EnumMemberValueSpecificClassBody, new JavaMessage("Enum value-specific class bodies are not converted by " + App.ProductName + ":", MessageType.Task, false));
        messages.Add(Message.EnumMemberLambdaInConstructorCall, new JavaMessage("Enum value constructions containing lambdas are not converted by " + App.ProductName + ":", MessageType.Task, false));
        // This is the only entry with MessageType.Note.
        messages.Add(Message.StaticInitializerButNoClass, new JavaMessage("This static initializer block is converted to a static constructor, but there is no current class:", MessageType.Note, false));

    }

}
