/// <summary>
/// Four scopes to search for members: types, base classes, members, base members.
/// </summary>
internal enum MemberSearchScope { TypesAndStaticMembers, BaseClasses, Members, BaseClassMembers };
