/*
 * Fills a caller-supplied dictionary with the six Python conversion notes, each keyed by note type
 * and holding a message, an icon and a flag.
 */
using System.Collections.Generic;

internal static class PythonConversionNotes
{
    /// <summary>
    /// Dictionary.Add throws ArgumentException on a duplicate key, so a second call with the same
    /// dictionary fails partway, keeping the entries added before the clash.
    /// </summary>
    public static void AddNotes(Dictionary<ConversionNoteType, ConversionNote> notes)
    {
        notes.Add(ConversionNoteType.MethodOverloads, new ConversionNote("Python does not allow method overloads:", VisualStudioImages.Task, false));
        notes.Add(ConversionNoteType.MultipleConstructors, new ConversionNote("There is no Python equivalent to multiple constructors:", VisualStudioImages.Task, true));
        // App.ProductName is read when this runs, so the message keeps whatever name it held then.
        notes.Add(ConversionNoteType.PossibleIntegerDivision, new ConversionNote(App.ProductName + " cannot determine whether both operands of this division are integer types - if they are then you should change 'lhs / rhs' to 'math.trunc(lhs / float(rhs))':", VisualStudioImages.Task, false));
        notes.Add(ConversionNoteType.BlockLambda, new ConversionNote("Only expression lambdas are converted by " + App.ProductName + ":", VisualStudioImages.Task, false));
        // This is the only note here shown with the Warning icon rather than Task.
        notes.Add(ConversionNoteType.ExtractedAssignmentWithinExpression, new ConversionNote("An assignment within expression was extracted from the following statement:", VisualStudioImages.Warning, true));
        notes.Add(ConversionNoteType.AssignmentsWithinExpressionsNotConverted, new ConversionNote("The following assignment within expression was not converted by " + App.ProductName + ":", VisualStudioImages.Task, true));
    }
}
