/*
 * Immutable pair of a line number and the index of a type parameter.
 */
namespace CSharpToCPlusPlus;
public sealed class ListLineNumberInfo
{
    public readonly int LineNumber;
    public readonly int TypeParameterIndex;

    public ListLineNumberInfo(int lineNumber, int typeParameterIndex)
    {
        LineNumber = lineNumber;
        TypeParameterIndex = typeParameterIndex;
    }
}
