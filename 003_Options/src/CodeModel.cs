/////////////////////////////////////////////////////////////////////////////////////////////
// enums
/////////////////////////////////////////////////////////////////////////////////////////////

internal enum CodeVersion { OriginalCode, ConvertedCode };

/// <summary>
/// None is first, so an unset HelperClassKind holds value zero and reads as None, meaning no helper
/// class kind applies.
/// </summary>
internal enum HelperClassKind { None, ArraysHelper, VectorHelper, RandomNumbersHelper, RefObject, StringFunctionsHelper, LocalFunctionHelper, ConsoleInput, PairTuple }
