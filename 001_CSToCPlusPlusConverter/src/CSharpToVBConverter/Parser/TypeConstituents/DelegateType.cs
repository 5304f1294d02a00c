/*
 * Abstract delegate constituent that holds a type reference set after construction and an optional
 * list of type parameter constraints, and can copy using directives from the type that reference
 * names.
 */
using System.Collections.Generic;

namespace CSharpToVBConverter.Parser.TypeConstituents
{
	/// <summary>
	/// A delegate type. </summary>
	internal abstract class DelegateType : TypeConstituent
	{
		public TypeReference TypeInfo
		{
			get;
			private set;
		}
		/// <summary>
		/// Stays null until the first AddTypeParameterConstraints call creates it, so readers must
		/// check for null.
		/// </summary>
		public List<TypeReference> TypeParameterConstraints {get; private set;}

		protected DelegateType(string name, string nSpace, Constituent parent, List<string> modifiers) : base(name, nSpace, parent, modifiers)
		{
		}
		public void SetTypeInfo(TypeReference typeInfo)
		{
			TypeInfo = typeInfo;
		}

		public void AddTypeParameterConstraints(TypeReference typeParameterConstraints)
		{
			if (TypeParameterConstraints == null)
			{
				TypeParameterConstraints = new List<TypeReference>();
			}
			TypeParameterConstraints.Add(typeParameterConstraints);
		}

		/// <summary>
		/// Copies the non-alias using directives of the type named by TypeInfo into this
		/// constituent's Usings. It does nothing when TypeInfo is unset or the lookup finds no
		/// type.
		/// </summary>
		public void ImportReferencedTypeUsings()
		{
			if (TypeInfo != null)
			{
				TypeDefinition referencedType = Workspace.Types.FindType(TypeInfo.Name, TypeInfo.Namespace);
				if (referencedType != null)
				{
					foreach (UsingDirective usingDirective in referencedType.Usings)
					{
						if (!usingDirective.IsAlias)
						{
							Usings.Add(usingDirective.Directive);
						}
					}
				}
			}
		}
	}
}
