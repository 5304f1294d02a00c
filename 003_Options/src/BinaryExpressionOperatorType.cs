/// <summary>
/// Lists binary operator categories from UnaryOps to LogicalOrHigher, with None last;
/// default(BinaryExpressionOperatorType) is UnaryOps.
/// </summary>
internal enum BinaryExpressionOperatorType
{
    UnaryOps,
    MultiplicativeOrHigher,
    VBIntegerDivisionOrHigher,
    VBModulusOrHigher,
    AdditiveOrHigher,
    BitShiftsOrHigher,
    RelationalOrHigher,
    EqualityOrHigher,
    BitwiseOrHigher,
    LogicalOrHigher,
    None
}
