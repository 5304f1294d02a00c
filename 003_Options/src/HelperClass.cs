/// <summary>
/// None plus eight helper kinds; None is zero and therefore the default.
/// </summary>
internal enum HelperClass
{
    None,
    ArrayHelper,
    VectorHelper,
    RandomNumbersHelper,
    RefObject,
    StringFunctionsHelper,
    TimeFunctionsHelper,
    ConsoleInput,
    PairTuple
}
