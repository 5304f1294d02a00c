/*
 * Seeds a caller-supplied lookup table that maps each C++-specific MessageKind to a
 * ConversionMessage. Each value holds the text shown to the user, a MessageCategory (Task, Note or
 * Warning) and a boolean. Each text ends in a colon, so it reads as a lead-in to whatever item the
 * converter reports with it. Each call adds the same twenty fixed entries, and nothing is read
 * back here.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace CSharpToCPlusPlus;

/// <summary>
/// Has no state of its own; all data passes through the dictionary argument.
/// </summary>
internal static class CPlusConversionMessages
{
    /// <summary>
    /// Dictionary.Add throws ArgumentException on a key that is already present. Calling this twice
    /// on the same dictionary, or on one that already holds any of these kinds, therefore fails
    /// partway and leaves the entries added before the clash in place.
    /// </summary>
    public static void AddMessages(Dictionary<MessageKind, ConversionMessage> messages)
    {
        messages.Add(MessageKind.ReferenceEqualsNotConverted, new ConversionMessage("Cannot test for object identity between 2 non-pointer objects in C++:", MessageCategory.Task, false));
        // The third constructor argument is true here and for the attribute note further down;
        // every other entry passes false.
        messages.Add(MessageKind.NoEquivalentToCompareParameterOfSort, new ConversionMessage("The 'Compare' parameter of std::sort produces a boolean value, while the .NET Comparison parameter produces a tri-state result:", MessageCategory.Task, true));
        messages.Add(MessageKind.OperatorsOnlyConvertedIfFirstParameterTypeIsEnclosingType, new ConversionMessage("Operator overloads are only converted if the first parameter type is the same as the enclosing type:", MessageCategory.Task, false));
        // The product name is read when this method runs and built into the stored text, so a
        // later change to App.ProductName does not reach this message or the alias message below.
        messages.Add(MessageKind.ContractsConverted, new ConversionMessage("Contract.Requires or Contract.Ensures calls were converted by " + App.ProductName + ", but will require project-level adjustments to be enforced:", MessageCategory.Task, false));
        messages.Add(MessageKind.CouldNotConfirmAliasAsNamespaceOrType, new ConversionMessage(App.ProductName + " could not confirm whether this is a namespace alias or a type alias:", MessageCategory.Task, false));
        messages.Add(MessageKind.NoEquivalentToGetLowerBoundForVector, new ConversionMessage("There is no equivalent to 'GetLowerBound' for vectors in C++:", MessageCategory.Task, false));
        messages.Add(MessageKind.NoEquivalentToAttributes, new ConversionMessage("The following .NET attribute has no direct equivalent in C++:", MessageCategory.Note, true));
        messages.Add(MessageKind.StringCompareNotConverted, new ConversionMessage("The following System.String compare method is not converted:", MessageCategory.Task, false));
        messages.Add(MessageKind.StringEqualsNotConverted, new ConversionMessage("The following .NET 'String.Equals' reference is not converted:", MessageCategory.Task, false));
        messages.Add(MessageKind.CannotSpecifySeparateIndexerSetLogic, new ConversionMessage("You cannot specify separate 'set' logic for indexers in C++:", MessageCategory.Task, false));
        messages.Add(MessageKind.NoEquivalentToConvertClassMethod, new ConversionMessage("There is no C++ equivalent to this .NET Convert class method:", MessageCategory.Task, false));
        messages.Add(MessageKind.NoEquivalentToToString, new ConversionMessage("There is no C++ equivalent to 'ToString':", MessageCategory.Task, false));
        messages.Add(MessageKind.NoEquivalentToDotNetStringMethod, new ConversionMessage("There is no direct C++ equivalent to this .NET String method:", MessageCategory.Task, false));
        // This is the only entry in the Warning category; apart from the two Notes, the rest are
        // Tasks.
        messages.Add(MessageKind.NoGarbageCollector, new ConversionMessage("There is no garbage collector in C++:", MessageCategory.Warning, false));
        messages.Add(MessageKind.DllImportConversion, new ConversionMessage("The following .NET DllImport attribute was converted using the Microsoft-specific __declspec(dllimport):", MessageCategory.Note, false));
        messages.Add(MessageKind.ArrayUpperBound, new ConversionMessage("C++ has no direct way to determine the length or upper bound of a specific dimension of an array:", MessageCategory.Task, false));
        messages.Add(MessageKind.ArrayLowerBound, new ConversionMessage("C++ arrays always have a lower bound of zero:", MessageCategory.Task, false));
        messages.Add(MessageKind.CPlusCastOperatorsMustConvertFromEnclosingTypeToAnotherType, new ConversionMessage("C++ cast operators must convert from the enclosing type to another type:", MessageCategory.Task, false));
        messages.Add(MessageKind.NoEquivalentForStringInsertUnlessAssigningToString, new ConversionMessage("There is no C++ equivalent to the .NET String 'Insert' method unless assigning to the string instance:", MessageCategory.Task, false));
        messages.Add(MessageKind.NoEquivalentForStringRemoveUnlessAssigningToString, new ConversionMessage("There is no C++ equivalent to the .NET String 'Remove' method unless assigning to the string instance:", MessageCategory.Task, false));
    }
}
