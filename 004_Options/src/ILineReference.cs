/*
 * A contract for anything tied to one source line, giving its index and its text.
 */
namespace CSharpToPython;
internal interface ILineReference
{
    int LineIndex { get; }

    string LineText { get; }
}
