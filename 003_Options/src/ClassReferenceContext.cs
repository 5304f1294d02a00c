/// <summary>
/// Names four contexts for a class reference; TypesAndStaticMembers is the default value.
/// </summary>
internal enum ClassReferenceContext
{
	TypesAndStaticMembers,
	BaseClasses,
	Members,
	BaseClassMembers
}
