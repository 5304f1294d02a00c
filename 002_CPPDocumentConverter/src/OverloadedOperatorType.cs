/// <summary>
/// Orders operator groups from UnaryOps to LogicalOrHigher; None is last, so zero means UnaryOps.
/// </summary>
internal enum OverloadedOperatorType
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
