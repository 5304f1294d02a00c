using System.Collections.Generic;

internal static class DefaultStatementsHandler
{
    public static void AddMessagesToAppendix(Dictionary<MessageKind, MessageProcessing> Messages)
    {
        // The three helper registrations run before the local ones. Dictionary.Add throws
        // ArgumentException on a key that is already present, so no MessageKind added below may
        // also be added by those helpers or by an earlier call on the same dictionary.
        CommonUtility.AddCommonMessages(Messages);
        ExpressionHandler.AddMessages(Messages);
        TypeHandler.AddMessages(Messages);
        Messages.Add(MessageKind.FieldNameConflictsWithMethodName, new MessageProcessing("Field name conflicts with a method name of the current type:", PromptKind.Note, false));
        Messages.Add(MessageKind.MethodNameConflictsWithOtherMethodName, new MessageProcessing("Method name conflicts with another method's changed name:", PromptKind.Note, false));
        // The third constructor argument varies from entry to entry. It is passed through
        // unchanged, and MessageProcessing decides what it does.
        Messages.Add(MessageKind.ManagedAttributesNotConverted, new MessageProcessing("Java annotations will not correspond to C++ attributes:", PromptKind.ToDo, true));
        Messages.Add(MessageKind.DefineConstantDefinedInDifferentWays, new MessageProcessing("The following #define constant was defined in different ways:", PromptKind.ToDo, false));
        Messages.Add(MessageKind.NoEquivalentToCompareParameterOfStandardSort, new MessageProcessing("The 'Compare' parameter of std::sort produces a boolean value, while the Java Comparator parameter produces a tri-state result:", PromptKind.ToDo, true));
        // The product name is joined into the text when this method runs. The stored message
        // therefore reflects App.ProductName at registration time, not at display time.
        Messages.Add(MessageKind.ContractAttributesNotConverted, new MessageProcessing("The contract attributes 'expects' and 'ensures' are not converted by " + App.ProductName + ":", PromptKind.ToDo, true));
        Messages.Add(MessageKind.OverloadedMethodsCreated, new MessageProcessing("Java does not allow default values for parameters. Overloaded methods are inserted above:", PromptKind.Note, true));
        Messages.Add(MessageKind.DecompositionDeclaration, new MessageProcessing("Decomposition declarations are not available in Java:", PromptKind.ToDo, false));
        Messages.Add(MessageKind.NoEquivalentToDesignatedInitializers, new MessageProcessing("Java has no equivalent to C++20 designated initializers:", PromptKind.ToDo, false));
        Messages.Add(MessageKind.CallsToPostIncrementAndPostIncrementInControlStatements, new MessageProcessing("Calls to post-increment and post-decrement operators in control statements must be converted manually.", PromptKind.ToDo, false));
        Messages.Add(MessageKind.ComparisonInvolvingNullableTypeInstances, new MessageProcessing("Comparisons involving nullable type instances are not converted to null-value logic:", PromptKind.ToDo, false));
        Messages.Add(MessageKind.NoEquivalentToVolatileVariables, new MessageProcessing("'volatile' has a different meaning in Java:", PromptKind.ToDo, true));
        Messages.Add(MessageKind.StaticLocalVariableMoved, new MessageProcessing("This static local variable declaration (not allowed in Java) has been moved just prior to the method:", PromptKind.Note, false));
        Messages.Add(MessageKind.StaticLocalVariable, new MessageProcessing("This was formerly a static local variable declaration (not allowed in Java):", PromptKind.Note, false));
        Messages.Add(MessageKind.ImplicitTyping, new MessageProcessing("There is no equivalent to implicit typing in Java unless the Java 10 inferred typing option is selected:", PromptKind.ToDo, false));
        Messages.Add(MessageKind.EnterDllNameInLoadLibraryCall, new MessageProcessing("Enter the dll name in the loadLibrary call for the dll containing this method:", PromptKind.ToDo, true));
        Messages.Add(MessageKind.NoEquivalentToNamespaceAliases, new MessageProcessing("There is no Java equivalent to C++ namespace aliases:", PromptKind.ToDo, false));
        Messages.Add(MessageKind.NoGotosOrLabels, new MessageProcessing("There are no gotos or labels in Java:", PromptKind.ToDo, false));
        Messages.Add(MessageKind.NoEquivalentToSizeOf, new MessageProcessing("There is no Java equivalent to 'sizeof':", PromptKind.ToDo, false));
        Messages.Add(MessageKind.OperatorCannotBeConverted, new MessageProcessing("The following operator cannot be converted to Java:", PromptKind.ToDo, false));
    }
}
