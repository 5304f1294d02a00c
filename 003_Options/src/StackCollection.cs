/*
 * Adds the operations that change the class-entry stack and the namespace list of
 * StackCollectionBase. AddNamespace pushes an entry and refreshes the derived names.
 * AddUsingNamespaces records using namespaces on the current top entry and follows them through
 * NamespaceAndMemberDictionaries.
 */
using System.Collections.Generic;

internal abstract class StackCollection : StackCollectionBase
{
	public new StackCollection Clone
	{
		get
		{
			return (StackCollection)base.Clone;
		}
	}

	public void Clear()
	{
		ClearCore();
	}

	public void ClearNamespaces()
	{
		_namespaces = null;
	}

	/// <summary>
	/// A name equal to the top entry's class name is not pushed again. SetComponents must run
	/// before SetPackageClassFullNames, which reads the names it builds.
	/// </summary>
	public void AddNamespace(string @namespace, List<string> generics, Access access)
	{
		if (_stackItemsGenerics.Count > 0 && _stackItemsGenerics.Peek().ClassName == @namespace)
		{
			return;
		}
		_stackItemsGenerics.Push(new StackItemBase(@namespace, generics, access));
		SetComponents();
		SetPackageClassFullNames();
	}

	public void AddNamespaces(List<string> namespaces)
	{
		// The list itself is stored, so later changes made through it show up in Namespaces.
		_namespaces = namespaces;
	}

	public void AddUsingNamespaces(List<UsingNamespaceInfo> usingNamespaceInfos)
	{
		AddUsingNamespaces(usingNamespaceInfos, new HashSet<NamespaceMemberInfo>());
	}

	/// <summary>
	/// Does nothing when no entry is on the stack. Removing a member from path after its recursion
	/// lets that member be followed again from a different branch, while cycles are still blocked.
	/// </summary>
	private void AddUsingNamespaces(List<UsingNamespaceInfo> usingNamespaceInfos, HashSet<NamespaceMemberInfo> path)
	{
		if (_stackItemsGenerics.Count > 0 && usingNamespaceInfos != null && usingNamespaceInfos.Count > 0)
		{
			foreach (UsingNamespaceInfo usingNamespaceInfo in usingNamespaceInfos)
			{
				_stackItemsGenerics.Peek().UsingNamespaces.Add(usingNamespaceInfo.Namespace);
				NamespaceMemberInfo memberInfo = NamespaceAndMemberDictionaries.Instance.LookupMember(usingNamespaceInfo.Namespace, usingNamespaceInfo.FollowingScopeResolutionName);
				if (memberInfo != null && path.Add(memberInfo))
				{
					// Recurses into namespaces reached through the member's own using directives
					// and adds them to the same top entry. A member already on the current path
					// is not entered again.
					AddUsingNamespaces(memberInfo.UsingNamespaceInfos, path);
					path.Remove(memberInfo);
				}
			}
		}
	}

	protected StackCollection()
	{
	}

	protected class StackItem : StackItemBase
	{
		public StackItem(string className, List<string> generics, Access accessHint) : base(className, generics, accessHint)
		{
		}
		public new StackItem Clone
		{
			get
			{
				return (StackItem)base.Clone;
			}
		}
	}
}
