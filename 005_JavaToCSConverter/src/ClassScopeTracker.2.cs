using System.Collections.Generic;

internal class ClassScopeTracker : Copyright_LorriVik_g536
{
	private ClassScopeTracker()
	{
	}

	public void PushClass(string name, List<string> modifiers, Dictionary<string, List<string>> typeMap, Copyright_LorriVik_g186 variables, string templateDeclaration, bool primaryFlag, bool isStatic, bool secondaryFlag, List<string> names)
	{
		// A push for the class already on top is ignored, so re-entering it does not nest it
		// twice. The same name deeper in the stack still pushes.
		if (this._g2673.Count > 0 && this._g2673.Peek().Copyright_LorriVik_g286 == name)
		{
			return;
		}

		JavaClass c = new JavaClass(name, modifiers, variables, templateDeclaration, primaryFlag, isStatic, secondaryFlag, names);
		c._g542(typeMap);

		this._g2673.Push(c);

		// These calls come after Push, so the new entry is already on top when they run.
		this._g2704();
		this.Copyright_LorriVik_g2711();
	}
	public bool CurrentClassHasStdBase
	{
		get
		{
			return this._g2673.Count > 0 && ((JavaClass)this._g2673.Peek()).HasStdBase;
		}
	}
	public string CurrentTemplateDeclaration
	{
		get
		{
			if (this._g2673.Count > 0)
			{
				return ((JavaClass)this._g2673.Peek()).TemplateDeclaration;
			}
			return "";
		}
	}
	public bool CurrentClassMarked
	{
		get
		{
			return this._g2673.Count > 0 && ((JavaClass)this._g2673.Peek()).Marked;
		}
	}
	public void MarkCurrentClass()
	{
		if (this._g2673.Count > 0)
		{
			((JavaClass)this._g2673.Peek()).Mark();
		}
	}
	public bool InsideTemplateClass
	{
		get
		{
			if (this._g2673 == null || this._g2673.Count == 0)
			{
				return false;
			}

			// True if any enclosing class has a non-empty TemplateDeclaration, not only the
			// innermost one.
			foreach (var x in this._g2673.ToArray())
			{
				if (((JavaClass)x).TemplateDeclaration.Length > 0)
				{
					return true;
				}
			}
			return false;
		}
	}
	public string ClassQualifier
	{
		get
		{
			string classQualifier = "";
			if (this._g2673 != null && this._g2673.Count > 0)
			{
				JavaClass[] temp = new JavaClass[this._g2673.Count];
				this._g2673.CopyTo(temp, 0);
				for (int i = temp.Length - 1; i > -1; i--)
				{
					if (temp[i].Copyright_LorriVik_g286.Length > 0)
					{
						classQualifier += temp[i].Copyright_LorriVik_g286;
						if (temp[i].TemplateDeclaration.Length > 0)
						{
							// For a templated class, the text from the first '<' up to the index
							// _g148._g178 returns for it is cut out. That text is passed through
							// _g2750._g2792 with "typename " and "" and appended after the class
							// name, before "::".
							int pos = temp[i].TemplateDeclaration.IndexOf('<');
							if (pos > -1)
							{
								int posMatch = _g148._g178(temp[i].TemplateDeclaration, pos);
								if (posMatch > -1)
								{
									string template = temp[i].TemplateDeclaration.Substring(pos, 1 + posMatch - pos);
									template = _g2750._g2792(template, "typename ", "", true, true);
									classQualifier += template;
								}
							}
						}

						classQualifier += "::";
					}
				}
			}
			if (classQualifier.Length == 0)
			{
				return Copyright_LorriVik_g771.Copyright_LorriVik_g836 + "::";
			}
			return classQualifier;
		}
	}
	public bool CurrentClassIsStatic
	{
		get
		{
			return this._g2673.Count > 0 && ((JavaClass)this._g2673.Peek()).IsStatic;
		}
	}
	public readonly static ClassScopeTracker Instance = new ClassScopeTracker(); // singleton

	/// <summary>
	/// Does nothing on an empty stack. Otherwise, after the base call, the top class recomputes its
	/// base-class data unless App._g5 is set.
	/// </summary>
	public override void Copyright_LorriVik_g546(string key, string value)
	{
		if (this._g2673.Count > 0)
		{
			base.Copyright_LorriVik_g546(key, value);

			if (!App._g5)
			{
				((JavaClass)this._g2673.Peek()).UpdateBaseClassInfo();
			}
		}
	}
	public string CurrentClassBaseList
	{
		get
		{
			if (this._g2673.Count > 0)
			{
				return ((JavaClass)this._g2673.Peek())._g207;
			}
			return "";
		}
	}
	public string CurrentClassBaseType
	{
		get
		{
			if (this._g2673.Count > 0)
			{
				return ((JavaClass)this._g2673.Peek())._g209;
			}
			return "";
		}
	}
	public List<VariableExt> CurrentBaseClassVariables
	{
		get
		{
			if (this._g2673.Count > 0)
			{
				// Returns null on an empty stack, whereas CurrentClassNames returns a new empty
				// list.
				return ((JavaClass)this._g2673.Peek()).BaseClassVariables;
			}
			return null;
		}
	}
	public bool CurrentClassFlagged
	{
		get
		{
			return this._g2673.Count > 0 && ((JavaClass)this._g2673.Peek()).Flagged;
		}
	}
	public void FlagCurrentClass()
	{
		if (this._g2673.Count > 0)
		{
			((JavaClass)this._g2673.Peek()).Flag();
		}
	}
	public bool CurrentClassSecondaryFlag
	{
		get
		{
			return this._g2673.Count > 0 && ((JavaClass)this._g2673.Peek()).SecondaryFlag;
		}
	}
	public List<string> CurrentClassNames
	{
		get
		{
			if (this._g2673.Count > 0)
			{
				return ((JavaClass)this._g2673.Peek()).Names;
			}
			return new List<string>();
		}
	}
	public bool CurrentClassPrimaryFlag
	{
		get
		{
			return this._g2673.Count > 0 && ((JavaClass)this._g2673.Peek()).PrimaryFlag;
		}
	}
	public List<_g2463> CurrentClassDeclarations
	{
		get
		{
			if (this._g2673.Count > 0)
			{
				return ((JavaClass)this._g2673.Peek()).Declarations;
			}
			return null;
		}
	}
	public bool IsNestedInstanceClass
	{
		get
		{
			// This reduces to "more than one entry and the top is not static". Two entries with a
			// non-static top give true; one entry always gives false.
			return (this._g2673.Count <= 0 || !this.CurrentClassIsStatic) && this._g2673.Count > 1;
		}
	}
	/// <summary>
	/// Holds one stack entry. Marked and Flagged can only change from false to true.
	/// </summary>
	private class JavaClass : Copyright_LorriVik_g536._g538
	{
		public readonly string TemplateDeclaration;
		public readonly bool PrimaryFlag;
		public readonly bool IsStatic;
		public readonly bool SecondaryFlag;
		public List<string> Names
		{
			get;
			private set;
		}
		public bool HasStdBase
		{
			get;
			private set;
		}
		public bool Marked
		{
			get;
			private set;
		}
		public bool Flagged
		{
			get;
			private set;
		}

		public List<_g2463> Declarations
		{
			get;
			private set;
		} = new List<_g2463>();
		public List<VariableExt> BaseClassVariables
		{
			get;
			private set;
		} = new List<VariableExt>();

		public JavaClass(string name, List<string> modifiers, Copyright_LorriVik_g186 variables, string templateDeclaration, bool primaryFlag, bool isStatic, bool secondaryFlag, List<string> names) : base(name, modifiers, variables)
		{
			this.Marked = false;
			this.TemplateDeclaration = templateDeclaration;
			this.PrimaryFlag = primaryFlag;
			this.IsStatic = isStatic;
			this.SecondaryFlag = secondaryFlag;
			this.Names = names;
		}
		public void UpdateBaseClassInfo()
		{
			if (this._g209.Length > 0)
			{
				this.BaseClassVariables = _g3910._g3792._g2384(this._g209);

				this.HasStdBase = Copyright_LorriVik_g611._g615(_g3930._g3935(this._g209), "std::");
			}
		}
		public void Mark()
		{
			this.Marked = true;
		}

		public void Flag()
		{
			this.Flagged = true;
		}
	}
}
