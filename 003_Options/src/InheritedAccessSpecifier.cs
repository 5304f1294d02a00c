/// <summary>
/// NotApplicable or one of three inheritance kinds; NotApplicable is the default.
/// </summary>
internal enum InheritedAccessSpecifier
{
	NotApplicable,
	PrivateInheritance,
	PublicInheritance,
	ProtectedInheritance
}
