/*
 * Tracks position within nested scopes using two stacks. A string stack forms the current package
 * name. A stack of class entries holds, for each entry, a class name, generic parameter names, an
 * access hint and using namespaces. Every push or pop recomputes cached dotted names:
 * SetComponents builds the class names, SetFullyQualifiedClassNameQualified builds the package
 * string, and SetPackageClassFullNames joins package and class names, so it must run after the
 * other two. A separate namespace list, set from outside, is consulted by the namespace queries
 * alongside the top entry's generics.
 */
using System;
using System.Collections.Generic;

internal abstract class StackCollectionBase
{
	protected List<string> _namespaces;
	/// <summary>
	/// MemberwiseClone copies the cached strings. The stacks and lists are then reassigned from
	/// ExtensionMethods.Clone, with each class entry cloned through its own Clone.
	/// </summary>
	public StackCollectionBase Clone
	{
		get
		{
			StackCollectionBase tempVar = (StackCollectionBase)MemberwiseClone();
			tempVar._stackItems = ExtensionMethods.Clone(_stackItems, (Func<string, string>)null);
			tempVar._stackItemsGenerics = ExtensionMethods.Clone(_stackItemsGenerics, delegate(StackItemBase i)
			{
				return i.Clone;
			});
			tempVar._classNameQualified = ExtensionMethods.Clone(_classNameQualified, (Func<string, string>)null);
			tempVar._namespaces = ExtensionMethods.Clone(_namespaces, (Func<string, string>)null);
			return tempVar;
		}
	}

	/// <summary>
	/// Resets every cache, both stacks and the namespace list to their empty states; afterwards
	/// Namespaces returns null.
	/// </summary>
	protected void ClearCore()
	{
		_fullyQualifiedClassName = "";
		_fullyQualifiedClassNameGenerics = "";
		_fullyQualifiedClassNameQualified = "";
		_classNameQualified.Clear();
		_packageForFullyQualifiedClassName = "";
		_packageForFullyQualifiedFormattedClassName = "";
		_packageForFullyQualifiedClassNameQualified = "";
		_stackItems.Clear();
		_stackItemsGenerics.Clear();
		_namespaces = null;
	}

	public List<string> Namespaces
	{
		get
		{
			return _namespaces;
		}
	}
	/// <summary>
	/// Matches when any namespace, or any generic parameter of the top class entry, occurs anywhere
	/// within str according to StringUtilities.IndexOf, so a partial match counts; IsNamespaceExact
	/// requires full equality.
	/// </summary>
	public bool IsNamespace(string str)
	{
		if (_namespaces != null)
		{
			foreach (string strNS in _namespaces)
			{
				if (StringUtilities.IndexOf(str, strNS, 0, true) > -1)
				{
					return true;
				}
			}
		}
		List<string> lstNS = GenericAtEnd;
		if (lstNS != null)
		{
			foreach (string strNS in lstNS)
			{
				if (StringUtilities.IndexOf(str, strNS, 0, true) > -1)
				{
					return true;
				}
			}
		}
		return false;
	}
	public bool IsNamespaceExact(string str)
	{
		if (_namespaces != null)
		{
			foreach (string ns in _namespaces)
			{
				if (ns == str)
				{
					return true;
				}
			}
		}
		List<string> lstNS = GenericAtEnd;
		if (lstNS != null)
		{
			foreach (string ns in lstNS)
			{
				if (ns == str)
				{
					return true;
				}
			}
		}
		return false;
	}
	public int NamespacesCount
	{
		get
		{
			if (_namespaces != null)
			{
				return _namespaces.Count;
			}
			return 0;
		}
	}

	public bool HasNamespace
	{
		get
		{
			return _namespaces != null && _namespaces.Count > 0;
		}
	}

	public bool HasNamespaceExact(string langNS)
	{
		return _namespaces != null && _namespaces.Contains(langNS);
	}

	public bool TryGetIndexesInNamespaceAtIndex(string @namespace, string search, out int k, out int i)
	{
		if (DotNetToJavaStringHelper.TryGetIndexesInStringList(_namespaces, @namespace, search, out k, out i))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Unlike the other generic queries, this one searches the generic parameters of every class
	/// entry on the stack, not only the top one.
	/// </summary>
	public bool HasGenericAtEnd(string str)
	{
		if (_stackItemsGenerics != null && _stackItemsGenerics.Count > 0)
		{
			foreach (StackItemBase item in _stackItemsGenerics.ToArray())
			{
				if ((item.Generics) != null && item.Generics.Contains(str))
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// k and i start at -1 and keep that value when there is no top entry or it has no generics.
	/// </summary>
	public bool TryGetIndexesOfGenericAtEndAtIndex(string @namespace, string search, out int k, out int i)
	{
		k = -1;
		i = -1;
		if (_stackItemsGenerics != null && _stackItemsGenerics.Count > 0 && _stackItemsGenerics.Peek().Generics != null && DotNetToJavaStringHelper.TryGetIndexesInStringList(_stackItemsGenerics.Peek().Generics, @namespace, search, out k, out i))
		{
			return true;
		}
		return false;
	}

	public bool CanRemoveGenericAtEnd
	{
		get
		{
			return _stackItemsGenerics != null && _stackItemsGenerics.Count > 0 && _stackItemsGenerics.Peek().Generics != null && _stackItemsGenerics.Peek().Generics.Count > 0;
		}
	}

	/// <summary>
	/// Returns the top entry's own list, or null when the stack is empty or the top entry has no
	/// generics.
	/// </summary>
	public List<string> GenericAtEnd
	{
		get
		{
			if (_stackItemsGenerics != null && _stackItemsGenerics.Count > 0 && _stackItemsGenerics.Peek().Generics != null)
			{
				return _stackItemsGenerics.Peek().Generics;
			}
			return null;
		}
	}

	public int GenericAtEndCount
	{
		get
		{
			if (_stackItemsGenerics != null && _stackItemsGenerics.Count > 0 && _stackItemsGenerics.Peek().Generics != null)
			{
				return _stackItemsGenerics.Peek().Generics.Count;
			}
			return 0;
		}
	}

	public int GenericsStackCount
	{
		get
		{
			return _stackItemsGenerics.Count;
		}
	}

	public Access GenericAccessHint
	{
		get
		{
			if (_stackItemsGenerics != null && _stackItemsGenerics.Count > 0)
			{
				return _stackItemsGenerics.Peek().AccessHint;
			}
			return Access.None;
		}
	}

	/// <summary>
	/// Concatenates the using namespaces of all class entries, top entry first, because
	/// Stack.ToArray returns items in pop order. Returns null only when there are no entries.
	/// </summary>
	public List<string> UsingNamespaces
	{
		get
		{
			if (_stackItemsGenerics.Count > 0)
			{
				List<string> strgs = new List<string>();
				foreach (StackItemBase item in _stackItemsGenerics.ToArray())
				{
					if ((item.UsingNamespaces) != null && item.UsingNamespaces.Count > 0)
					{
						strgs.AddRange(item.UsingNamespaces);
					}
				}
				return strgs;
			}
			return null;
		}
	}

	/// <summary>
	/// The derived names are rebuilt even when nothing was popped.
	/// </summary>
	public void PopClass()
	{
		if (_stackItemsGenerics.Count > 0)
		{
			_stackItemsGenerics.Pop();
		}
		SetComponents();
		SetPackageClassFullNames();
	}

	public int Count
	{
		get
		{
			return _stackItems.Count;
		}
	}
	/// <summary>
	/// Pushing the current top again is ignored. With App.ReplacePackageOnPush set, a push onto a
	/// non-empty stack first clears it, so the stack holds one item. The package string is rebuilt
	/// before the combined names that use it.
	/// </summary>
	public void Push(string item)
	{
		if (_stackItems.Count > 0)
		{
			if (_stackItems.Peek() == item)
			{
				return;
			}
			if (App.ReplacePackageOnPush)
			{
				_stackItems.Clear();
			}
			_stackItems.Push(item);
		}
		else
		{
			_stackItems.Push(item);
		}
		SetFullyQualifiedClassNameQualified();
		SetPackageClassFullNames();
	}

	/// <summary>
	/// Returns an empty string on an empty stack; otherwise the derived names are rebuilt after the
	/// top is removed.
	/// </summary>
	public string Pop()
	{
		if (_stackItems.Count > 0)
		{
			string tempVar = _stackItems.Pop();
			SetFullyQualifiedClassNameQualified();
			SetPackageClassFullNames();
			return tempVar;
		}
		return "";
	}

	/// <summary>
	/// Returns the bottom item, the first one pushed, because ToArray lists the top first, whereas
	/// ClassName returns the top. Example: after pushing "a" and then "b", Peek is "a" and
	/// ClassName is "b".
	/// </summary>
	public string Peek
	{
		get
		{
			if (_stackItems.Count > 0)
			{
				string[] strArr = _stackItems.ToArray();
				return strArr[strArr.Length - 1];
			}
			return "";
		}
	}
	/// <summary>
	/// Returns the top class entry's name, or an empty string when no entry exists.
	/// </summary>
	public string ClassNameQualifiedAtIndex()
	{
		if (_stackItemsGenerics == null || _stackItemsGenerics.Count == 0)
		{
			return "";
		}
		return _stackItemsGenerics.Peek().ClassName;
	}
	public string FullyQualifiedClassName
	{
		get
		{
			return _fullyQualifiedClassName;
		}
	}

	public string FullyQualifiedClassNameGenerics
	{
		get
		{
			return _fullyQualifiedClassNameGenerics;
		}
	}

	public string FullyQualifiedClassNameQualified
	{
		get
		{
			return _fullyQualifiedClassNameQualified;
		}
	}

	/// <summary>
	/// CopyTo fills items top first, so the loop runs from the outermost entry at the last index
	/// down to the innermost at index 0, joining non-empty class names with dots. Example: with
	/// Outer&lt;T&gt; pushed and then Inner, the generics form is "Outer&lt;T&gt;.Inner". At index
	/// 1 the name built so far, which leaves out the top entry, is saved as the qualified name and
	/// that entry's generics are copied. With a single entry the qualified name stays empty.
	/// </summary>
	protected void SetComponents()
	{
		_fullyQualifiedClassName = "";
		_fullyQualifiedClassNameGenerics = "";
		_fullyQualifiedClassNameQualified = "";
		_classNameQualified.Clear();
		if (_stackItemsGenerics != null && _stackItemsGenerics.Count > 0)
		{
			StackItemBase[] items = new StackItemBase[_stackItemsGenerics.Count];
			_stackItemsGenerics.CopyTo(items, 0);
			for (int i = items.Length - 1; i > -1; i--)
			{
				if (items[i].ClassName.Length > 0)
				{
					if (_fullyQualifiedClassName.Length > 0)
					{
						_fullyQualifiedClassName += ".";
					}
					_fullyQualifiedClassName += items[i].ClassName;

					if (_fullyQualifiedClassNameGenerics.Length > 0)
					{
						_fullyQualifiedClassNameGenerics += ".";
					}
					_fullyQualifiedClassNameGenerics += items[i].ClassName;
					// Generic parameters are written inside square brackets when
					// App.UseSquareBracketsInJavaGenerics is set and inside angle brackets
					// otherwise, separated by a comma and a space.
					if (items[i].Generics != null && items[i].Generics.Count > 0)
					{
						if (App.UseSquareBracketsInJavaGenerics)
						{
							_fullyQualifiedClassNameGenerics += "[";
						}
						else
						{
							_fullyQualifiedClassNameGenerics += "<";
						}
						for (int j = 0; j < items[i].Generics.Count; j++)
						{
							if (j > 0)
							{
								_fullyQualifiedClassNameGenerics += ", ";
							}
							_fullyQualifiedClassNameGenerics += items[i].Generics[j];
						}
						if (App.UseSquareBracketsInJavaGenerics)
						{
							_fullyQualifiedClassNameGenerics += "]";
						}
						else
						{
							_fullyQualifiedClassNameGenerics += ">";
						}
					}
				}
				if (i == 1)
				{
					_fullyQualifiedClassNameQualified = _fullyQualifiedClassName;
					if (items[i].Generics != null)
					{
						foreach (string str in items[i].Generics)
						{
							_classNameQualified.Add(str);
						}
					}
				}
			}
		}
	}

	public string ClassName()
	{
		if (_stackItems.Count > 0)
		{
			return _stackItems.Peek();
		}
		return "";
	}

	public string CurrentPackageForFullyQualifiedName_Revised
	{
		get
		{
			return _packageForFullyQualifiedClassName;
		}
	}

	/// <summary>
	/// Joins the string stack with CollectionHelper.ReverseJoin to form the package name; an empty
	/// stack gives an empty string.
	/// </summary>
	private void SetFullyQualifiedClassNameQualified()
	{
		if (_stackItems == null || _stackItems.Count == 0)
		{
			_packageForFullyQualifiedClassName = "";
			return;
		}
		_packageForFullyQualifiedClassName = CollectionHelper.ReverseJoin(_stackItems);
	}

	/// <summary>
	/// Lists the qualified class name, then each shorter prefix obtained by cutting at dots from
	/// the right, each led by the current package when there is one. Example: package "p" and
	/// qualified name "A.B.C" give "p.A.B.C", "p.A.B" and "p.A". An empty qualified name gives an
	/// empty list.
	/// </summary>
	public List<string> HierarchicalNamesAndNamespaces
	{
		get
		{
			List<string> lstPartNames = new List<string>();
			if (FullyQualifiedClassNameQualified.Length > 0)
			{
				string str = FullyQualifiedClassNameQualified;
				if (CurrentPackageForFullyQualifiedName_Revised.Length > 0)
				{
					lstPartNames.Add(CurrentPackageForFullyQualifiedName_Revised + "." + str);
				}
				else
				{
					lstPartNames.Add(str);
				}
				int intCurrIndex = str.Length;
				// Each search starts one character before the previous dot, so every dot is
				// visited exactly once.
				while ((intCurrIndex = str.LastIndexOf('.', intCurrIndex - 1)) > -1)
				{
					if (CurrentPackageForFullyQualifiedName_Revised.Length > 0)
					{
						lstPartNames.Add(CurrentPackageForFullyQualifiedName_Revised + "." + str.Substring(0, intCurrIndex));
					}
					else
					{
						lstPartNames.Add(str.Substring(0, intCurrIndex));
					}
				}
			}
			return lstPartNames;
		}
	}

	public string PackageForFullyQualifiedFormattedClassName_Revised
	{
		get
		{
			return _packageForFullyQualifiedFormattedClassName;
		}
	}

	public string PackageForFullyQualifiedName_Revised
	{
		get
		{
			return _packageForFullyQualifiedClassNameQualified;
		}
	}

	/// <summary>
	/// Reads the package and class names already computed, so it must run after SetComponents and
	/// SetFullyQualifiedClassNameQualified. When a class name is empty the result is the package
	/// alone. Otherwise package and class name are joined with a dot, or the class name stands
	/// alone when the package is empty.
	/// </summary>
	protected void SetPackageClassFullNames()
	{
		string currentPackage = CurrentPackageForFullyQualifiedName_Revised;
		string fqClassName = FullyQualifiedClassName;
		if (fqClassName.Length > 0)
		{
			_packageForFullyQualifiedFormattedClassName = (currentPackage.Length > 0 ? currentPackage + "." : "") + fqClassName;
		}
		else
		{
			_packageForFullyQualifiedFormattedClassName = currentPackage;
		}
		string fqClassNameQualified = FullyQualifiedClassNameQualified;
		if (fqClassNameQualified.Length > 0)
		{
			_packageForFullyQualifiedClassNameQualified = (currentPackage.Length > 0 ? currentPackage + "." : "") + fqClassNameQualified;
		}
		else
		{
			_packageForFullyQualifiedClassNameQualified = currentPackage;
		}
	}

	public bool HasNoTypes
	{
		get
		{
			return GenericsStackCount == 0;
		}
	}

	/// <summary>
	/// String stack that supplies the package name; Push, Pop, Peek and ClassName work on it.
	/// </summary>
	private Stack<string> _stackItems = new Stack<string>();
	private string _packageForFullyQualifiedFormattedClassName = "";
	private string _packageForFullyQualifiedClassNameQualified = "";
	private string _packageForFullyQualifiedClassName = "";
	private string _fullyQualifiedClassName = "";
	private string _fullyQualifiedClassNameGenerics = "";
	private string _fullyQualifiedClassNameQualified = "";
	/// <summary>
	/// Class entries with the innermost on top; derived classes push them and PopClass removes
	/// them.
	/// </summary>
	protected Stack<StackItemBase> _stackItemsGenerics = new Stack<StackItemBase>();
	/// <summary>
	/// Generic parameters of the entry just below the top, filled by SetComponents.
	/// </summary>
	protected List<string> _classNameQualified = new List<string>();

	protected StackCollectionBase()
	{
	}

	/// <summary>
	/// Entry for one class scope. Generics may be null, while UsingNamespaces starts as an empty
	/// list.
	/// </summary>
	protected class StackItemBase
	{
		public readonly string ClassName;
		public readonly Access AccessHint;
		public List<string> Generics
		{
			get;
			private set;
		}
		public List<string> UsingNamespaces
		{
			get;
			private set;
		} = new List<string>();

		public StackItemBase(string className, List<string> generics, Access accessHint)
		{
			ClassName = className;
			Generics = generics;
			AccessHint = accessHint;
			// When App.UseJavaGenericsInsteadOfTemplateClasses is set, each generic name is passed
			// to DocCommentConverter.ProcessParamForPossibleKeywordClash as the entry is built.
			if (App.UseJavaGenericsInsteadOfTemplateClasses && Generics != null)
			{
				foreach (string generic in Generics)
				{
					DocCommentConverter.ProcessParamForPossibleKeywordClash(generic);
				}
			}
		}
		public StackItemBase Clone
		{
			get
			{
				StackItemBase tempVar = (StackItemBase)MemberwiseClone();
				tempVar.Generics = ExtensionMethods.Clone(Generics, (Func<string, string>)null);
				tempVar.UsingNamespaces = ExtensionMethods.Clone(UsingNamespaces, (Func<string, string>)null);
				return tempVar;
			}
		}
	}
}
