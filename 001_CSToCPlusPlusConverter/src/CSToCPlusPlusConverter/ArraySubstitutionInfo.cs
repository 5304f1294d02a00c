/*
 * Holds three strings set once by the constructor: an original type, an array type and a
 * substitute type, with no behavior of its own.
 */
namespace CSToCPlusPlusConverter
{

internal sealed class ArraySubstitutionInfo
{
    public     readonly string OriginalType;
    public     readonly string ArrayType;
    public     readonly string SubstituteType;
    public ArraySubstitutionInfo(string originalType, string arrayType, string substituteType)
    {
        OriginalType = originalType;
        ArrayType = arrayType;
        SubstituteType = substituteType;
    }
} // ArraySubstitutionInfo

}
