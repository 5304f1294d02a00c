using System;

/////////////////////////////////////////////////////////////////////////////////////////////
// enums
/////////////////////////////////////////////////////////////////////////////////////////////

#if ENUM_COPIES // twin of PrimitiveType (002_CPPDocumentConverter/src/CSharpCodeProvider.cs), which is built
internal enum BuiltInType
{
    /// <summary>
    /// None is first, so a default value means the type is not a built-in type.
    /// </summary>
    None,
    Int,
    Long,
    Short,
    Byte,
    SByte,
    Double,
    Float,
    Decimal,
    Char,
    String,
    Boolean,
    UnsignedInt,
    UnsignedLong,
    UnsignedShort,
    IntPtr,
    UIntPtr,
    Date,
    Object
}
#endif

/// <summary>
/// NotApplicable is first; the remaining values run from the smallest unsigned size to the largest.
/// </summary>
internal enum UnsignedTypeKind { NotApplicable, UnsignedByte, UnsignedShort, UnsignedInt, UnsignedLong }

#if ENUM_COPIES // twin of StlCollectionType (002_CPPDocumentConverter/src/Options/AppSettings.cs), which is built
/// <summary>
/// None is first, so a default value means not an STL collection.
/// </summary>
internal enum STLCollectionKind { None, STLVector, STLMap, STLUnorderedMap, STLLinkedList, STLStack, STLQueue, STLDeque, STLSet, STLUnorderedSet }
#endif
