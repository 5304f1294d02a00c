/*
 * Holds a name split into its own text, a qualifier and a suffix, and records which built-in type,
 * if any, it denotes.
 */
namespace CSharpToCPlusPlus;
internal class QualifiedName
{
	public readonly bool IsQualifiedMember;
	protected string Name {get; private set;}
	protected string Suffix {get; private set;}
	protected string Qualifier {get; private set;}
	protected BuiltInTypeKind Kind {get; private set;}

	protected QualifiedName(string name, string qualifier, string suffix)
	{
		Name = name;
		Qualifier = qualifier;
		Suffix = suffix;
		if (Suffix.Length > 0 || Qualifier.Length > 0)
		{
			Kind = BuiltInTypeKind.None;
		}
		else
		{
			Kind = TypeMapper.GetBuiltInTypeKind(Name);
		}
		if (Suffix.Length == 0 && Kind == BuiltInTypeKind.None && Qualifier.Length > 0)
		{
			IsQualifiedMember = TypeMapper.IsMemberAccessName(Name);
		}
		// For a member reached through a qualifier, the qualifier's last segment is tested
		// instead. If that segment is built-in, it replaces the name and the qualifier is dropped.
		if (IsQualifiedMember)
		{
			var nameOf = NameUtility.GetLastSegment(Qualifier);
			Kind = TypeMapper.GetBuiltInTypeKind(nameOf);
			if (Kind != BuiltInTypeKind.None)
			{
				Name = nameOf;
				Qualifier = "";
			}
		}
	}

	public void GetParts(out string name, out string qualifier, out string suffix)
	{
		name = Name;
		qualifier = Qualifier;
		suffix = Suffix;
	}

	public BuiltInTypeKind BuiltInKind
	{
		get
		{
			return Kind;
		}
	}
}
