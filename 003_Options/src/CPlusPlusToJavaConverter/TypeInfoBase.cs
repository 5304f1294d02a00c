/*
 * Holds a type's name, full name, access level and type parameters, together with a flat list of
 * TypeMemberInfo entries for its fields, properties and methods. The Add methods append without
 * checking for duplicates, so overloads and repeated names become separate entries, and HasMember
 * matches on the name alone.
 */
using System.Collections.Generic;

namespace CPlusPlusToJavaConverter
{
	internal abstract class TypeInfoBase : ConversionSymbol
	{
		public readonly string Name;
		public readonly AccessLevel Access;
		public readonly List<string> TypeParameters;

		public int TypeParameterCount {get; private set;}
		public string FullName {get; private set;}

		public readonly List<TypeMemberInfo> MemberInfos = new List<TypeMemberInfo>();

		protected TypeInfoBase(string name, string fullName, AccessLevel access, List<string> typeParameters)
		{
			Name = name;
			FullName = fullName;
			Access = access;
			TypeParameters = typeParameters;
			// A null parameter list counts as zero type parameters, so a non-generic type can pass
			// null instead of an empty list.
			if (TypeParameters != null)
			{
				TypeParameterCount = TypeParameters.Count;
				return;
			}
			TypeParameterCount = 0;
		}

		public List<TypeMemberInfo> Members => MemberInfos;

		public bool HasMember(string name)
		{
			foreach (TypeMemberInfo member in MemberInfos)
			{
				if (member.Name == name)
					return true;
			}
			return false;
		}

		public void AddMethod(string name, bool isStatic, int maxArgumentCount, int minArgumentCount, bool isPrivate, ContextInfo context)
		{
			MemberInfos.Add(new TypeMemberInfo(name, false, false, isStatic, maxArgumentCount, minArgumentCount, false, isPrivate, context));
		}

		public void AddProperty(string name, bool isPrivate, ContextInfo context)
		{
			MemberInfos.Add(new TypeMemberInfo(name, false, true, false, 0, 0, false, isPrivate, context));
		}

		public void AddField(string name, bool isPrivate, ContextInfo context)
		{
			MemberInfos.Add(new TypeMemberInfo(name, true, false, false, 0, 0, false, isPrivate, context));
		}
	}
}
