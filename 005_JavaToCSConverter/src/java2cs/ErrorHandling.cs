using System;
using System.Collections.Generic;

namespace java2cs
{
    static class ErrorHandling
    {
        /// <summary>
        /// Uses Dictionary.Add, so the dictionary must not already hold any of these keys. Calling
        /// this twice on the same instance throws ArgumentException at the first duplicate, and the
        /// entries added before it stay in place.
        /// </summary>
        public static void InitializeDictionary(Dictionary<ErrorNote, ErrorNoteInfo> dictionary)
        {
            dictionary.Add(ErrorNote.InstanceOfOperatorPatternVariable, new ErrorNoteInfo("The following 'instanceof' pattern variable could not be converted:"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, true));
            // The target-language name is concatenated into the message now. If
            // App.lang_csharpObjectName changes after this runs, the stored message keeps the old
            // name.
            dictionary.Add(ErrorNote.SealedInterface, new ErrorNoteInfo("There is no " + App.lang_csharpObjectName + " equivalent to a Java 'sealed' interface:"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, true));
            dictionary.Add(ErrorNote.NonSealedClass, new ErrorNoteInfo("There is no " + App.lang_csharpObjectName + " equivalent to a Java 'non-sealed' class:"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, true));
            dictionary.Add(ErrorNote.GenericSuperConstraint, new ErrorNoteInfo("There is no " + App.lang_csharpObjectName + " equivalent to the Java 'super' constraint:"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, true));
            dictionary.Add(ErrorNote.Strictfp, new ErrorNoteInfo("There is no equivalent to 'strictfp' in " + App.lang_csharpObjectName + ":"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, true));

            dictionary.Add(ErrorNote.TypesWithinEnumsAreNotConverted, new ErrorNoteInfo(App.ProductName + " does not convert types within enums:"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, false));
            dictionary.Add(ErrorNote.AnonymousInnerClassCouldNotBeConverted, new ErrorNoteInfo("The following anonymous inner class could not be converted:"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, false));
            dictionary.Add(ErrorNote.ThisUsedInAnonymousInnerClass, new ErrorNoteInfo("Use of 'this' in an anonymous inner class is not converted by " + App.ProductName + ":"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, false));
            dictionary.Add(ErrorNote.FinalCatchParameter, new ErrorNoteInfo("'final' catch parameters are not available in " + App.lang_csharpObjectName + ":"
                , ErrorNoteInfo.ErrorHandlingOption.Warning, true));
            dictionary.Add(ErrorNote.OriginalVariableMarkedFinal, new ErrorNoteInfo("The original Java variable was marked 'final':"
                , ErrorNoteInfo.ErrorHandlingOption.Warning, true));
            dictionary.Add(ErrorNote.CasePatternVariable, new ErrorNoteInfo("The following 'case' pattern variable could not be converted:"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, true));
            dictionary.Add(ErrorNote.RecordsNotConverted, new ErrorNoteInfo("Java 'records' are not converted by " + App.ProductName + ":"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, false));
            dictionary.Add(ErrorNote.EnumMemberValueSpecificClassBody, new ErrorNoteInfo("Enum value-specific class bodies are not converted by " + App.ProductName + ":"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, false));
            dictionary.Add(ErrorNote.EnumMemberLambdaInConstructorCall, new ErrorNoteInfo("Enum value constructions containing lambdas are not converted by " + App.ProductName + ":"
                , ErrorNoteInfo.ErrorHandlingOption.ToDo, false));
            // Picks the constructor keyword from App.isVBasic: 'Shared' when it is set, 'static'
            // otherwise.
            dictionary.Add(ErrorNote.StaticInitializerButNoClass, new ErrorNoteInfo("This static initializer block is converted to a " + (App.isVBasic ? "Shared" : "static") + " constructor, but there is no current class:"
                , ErrorNoteInfo.ErrorHandlingOption.Note, false));
        }
    }
}
