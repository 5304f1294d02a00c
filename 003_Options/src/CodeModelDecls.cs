/////////////////////////////////////////////////////////////////////////////////////////////
// enums
/////////////////////////////////////////////////////////////////////////////////////////////

internal enum OperatorPrecedence { UnaryOps, MultiplicativeOrHigher, VBIntegerDivisionOrHigher, VBModulusOrHigher, AdditiveOrHigher, BitShiftsOrHigher, RelationalOrHigher, EqualityOrHigher, BitwiseOrHigher, LogicalOrHigher, None };

/// <summary>
/// NotApplicable holds value zero, so an unset InheritanceKind field reads NotApplicable; the other
/// three values name private, public and protected inheritance.
/// </summary>
internal enum InheritanceKind { NotApplicable, PrivateInheritance, PublicInheritance, ProtectedInheritance };
