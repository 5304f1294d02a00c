/// <summary>
/// Rewrites every matching call of one method name inside a string of converted code. Each match is
/// qualified with its owning class, header and namespace target, and may also get an outer-instance
/// prefix, a global object name, or a this/class qualifier. The constructor builds the CallTarget
/// and decides whether call sites are recorded. The public Replace methods choose a Scope and hand
/// off to ReplaceWithAnonymousObjects, which scans for matches and edits each one through
/// ReplaceWithAnonymousObject. SetGlobalClass, ClearGlobalObjectString and RefreshTargetFromImport
/// change the state that later replacements read.
/// </summary>
internal sealed class GlobalMethodInstance : MethodInstance
{

	public readonly bool IsExplicitGlobal;

	public readonly bool isExtensionMethod;

	public readonly CallSiteRecorder CallRecorder;

	public CallTarget Target {get;private set;}

	public NameObject GlobalClass {get;private set;}

	public string GlobalObjectString {get;private set;}

	public GlobalMethodInstance(string Name, bool HasTypeArgs, string ArgsString, string OriginalArgsString, string CppClassName, NameObject GlobalClass, int ArgCount, bool IsMutator, bool MustFindParams, bool ExplicitGlobal, string HeaderFile, string NamespaceName, bool IsLivePropertyMethod, string ClassName, bool IsCasted, bool CallSuper, bool UseClassInMethodName, string GlobalObjectString, bool IsExtensionMethod, bool IsNew, bool IsDelegate) : base(Name, IsNew, IsMutator, MustFindParams, HasTypeArgs, false, ArgsString, OriginalArgsString, ArgCount)
	{
		this.IsExplicitGlobal = ExplicitGlobal;
		this.isExtensionMethod = IsExtensionMethod;
		this.GlobalClass = GlobalClass;
		this.GlobalObjectString = GlobalObjectString;

		this.Target = new CallTarget(ClassName, CppClassName, HeaderFile, NamespaceName, IsLivePropertyMethod, IsCasted, CallSuper, UseClassInMethodName, new ImportReference(CppClassName, HeaderFile), IsDelegate);

		// A recorder exists only for a non-member call with arguments that is not an extension
		// method, when recording is on and not suppressed and the target is resolved and not
		// inline; otherwise it stays null, and ReplaceWithAnonymousObject checks for null before
		// recording.
		if (!IsClassMember && ArgCount > 0 && !this.isExtensionMethod && Options.Conversion.RecordCallSites && !Options.Conversion.SuppressCallSites && !Target.IsInline && Target.IsResolved)
		{
			CallRecorder = new CallSiteRecorder();
			return;
		}
		CallRecorder = null;
	}

	/// <summary>
	/// Hides the base Parent with a cast, so a parent of another MethodInstance type throws
	/// InvalidCastException, while a null parent returns null.
	/// </summary>
	public new GlobalMethodInstance Parent
	{
		get
		{
				return (GlobalMethodInstance)base.Parent;
		}
	}

	public void ClearGlobalObjectString()
	{
		GlobalObjectString = "";
	}

	public void SetGlobalClass(NameObject Class, bool ChangeGlobalObjectString)
	{
		GlobalClass = Class;
		// The new object string is computed from OriginalName and the flag, not from the Class
		// argument.
		GlobalObjectString = Options.GlobalGenerated.GlobalObjectName(this.OriginalName, ChangeGlobalObjectString, ExplicitLocation.None);
	}

	public bool ReplaceGlobalImplicitMethodWithAnonymousObject(ref string code, string InClassName, ref int InstanceStart, bool ReadOnly)
	{
		string InstanceDeclaration;
		int j;
		int K;
		// Acts only when an owner class is known, and matches against Scope.Global; j and K
		// receive the prefix start and instance end used by the edit.
		if (this.OwnerClassName.Length > 0 && CallMatcher.GetExplicitPrefix(code, this.OriginalName, InstanceStart, out InstanceDeclaration, out j, out K) && CallMatcher.IsExplicitCallMatch(code, this.OriginalName, InstanceStart, Scope.Global, this.IsStatic, this.FullName, this.ParameterTypes, this.ParameterList, InstanceDeclaration, InClassName, ReadOnly, CodeRegion.UserCode, false))
		{
			ReplaceWithAnonymousObject(ref code, InstanceDeclaration, false, ReadOnly, 0, ref j, ref InstanceStart, ref K);
			return true;
		}
		return false;
	}

	public void ReplaceGlobalImplicitMethods(ref string code, string InClassName, bool ReadOnly)
	{
		// This is a cheap pre-check, so the full scan runs only when at least one explicit
		// colon-prefixed occurrence exists.
		if (TranslationUtility.GetExplicitColonPrefix(code, this.OriginalName, 0, false, true) > -1)
		{
			ReplaceWithAnonymousObjects(ref code, Scope.ClassLevel, InClassName, ReadOnly, false, 0);
		}
	}

	public void ReplaceGlobalImplicitMethodsAndPreMergedVariables(ref string code, string InClassName, string MergedGlobalObject, int MergedVariablesCount, bool ReadOnly)
	{
		// Names already registered as merged or class-level coloned names are left for other
		// passes.
		if (VariableRegistry.Instance.IsMergedColonedName(this.OriginalName))
		{
			return;
		}

		if (VariableRegistry.Instance.IsClassLevelColonedName(this.OriginalName))
		{
			return;
		}

		if (IsStatic)
		{
			if (TranslationUtility.GetExplicitColonPrefix(code, this.OriginalName, 0, false, true) > -1)
			{
				// Static methods pass the merged object as the class name and the merged variable
				// count as the prefix argument.
				ReplaceWithAnonymousObjects(ref code, Scope.ClassLevel, MergedGlobalObject, ReadOnly, false, MergedVariablesCount);
			}
		}
		else
		{
			if (HasGlobalOverload && TranslationUtility.GetExplicitColonPrefix(code, this.OriginalName, 0, false, true) > -1)
			{
				ReplaceWithAnonymousObjects(ref code, Scope.Global, InClassName, ReadOnly, false, 0);
			}
			// Bare occurrences are rewritten with IsColoned true, so they can receive the
			// outer-instance prefix; this and base are excluded.
			if (this.OriginalName != Keywords.This && this.OriginalName != "base" && TranslationUtility.FindUnqualifiedName(code, this.OriginalName, 0, true) > -1)
			{
				ReplaceWithAnonymousObjects(ref code, Scope.ClassLevel, MergedGlobalObject, ReadOnly, true, MergedVariablesCount);
			}
		}
	}

	public void ReplaceLocalMethods(ref string code, string InClassName, bool ReadOnly)
	{
		ReplaceWithAnonymousObjects(ref code, Scope.Local, InClassName, ReadOnly, false, 0);
	}

	private void ReplaceWithAnonymousObjects(ref string code, Scope s, string InClassName, bool ReadOnly, bool IsColoned, int ArgStart)
	{
		// Starting at -1 makes the first search begin at 0. Each later search begins one past
		// InstanceStart, which the edit has already moved past any inserted text, so the same
		// match is not processed twice.
		int InstanceStart = -1;
		int PrefixStart;
		int InstanceEnd;

		if (s == Scope.Local)
		{
			while ((InstanceStart = TranslationUtility.FindUnqualifiedName(code, this.OriginalName, InstanceStart + 1, true)) > -1)
			{
				// When StopConverting is set, the scan stops at once, and code may be left partly
				// rewritten.
				if (App.StopConverting)
				{
					return;
				}

				// A local match has no prefix, so the prefix starts at the name itself and the
				// instance ends right after it.
				PrefixStart = InstanceStart;
				InstanceEnd = InstanceStart + this.OriginalName.Length;
				if (CallMatcher.IsImplicitCallMatch(code, this.OriginalName, InstanceStart, ReadOnly, false))
				{
					ReplaceWithAnonymousObject(ref code, "", IsColoned, ReadOnly, ArgStart, ref PrefixStart, ref InstanceStart, ref InstanceEnd);
				}
			}
			return;
		}

		while ((InstanceStart = TranslationUtility.GetExplicitColonPrefix(code, this.OriginalName, InstanceStart + 1, false, true)) > -1)
		{
			if (App.StopConverting)
			{
				return;
			}

			string InstanceDeclaration;
			if (CallMatcher.GetExplicitPrefix(code, this.OriginalName, InstanceStart, out InstanceDeclaration, out PrefixStart, out InstanceEnd) && CallMatcher.IsExplicitCallMatch(code, this.OriginalName, InstanceStart, s, this.IsStatic, this.FullName, this.ParameterTypes, this.ParameterList, InstanceDeclaration, InClassName, ReadOnly, CodeRegion.UserCode, false))
			{
				ReplaceWithAnonymousObject(ref code, InstanceDeclaration, IsColoned, ReadOnly, ArgStart, ref PrefixStart, ref InstanceStart, ref InstanceEnd);
				// Once an unprefixed class-level match has been edited, the name may still sit at
				// InstanceStart; if it does, the registry adds its member qualifier there.
				if (InstanceDeclaration.Length == 0 && s == Scope.ClassLevel && this.OriginalName != "this" && this.OriginalName != "base" && InstanceStart < code.Length && TranslationUtility.IsNameAt(code, InstanceStart, this.OriginalName, false, true, true))
				{
					VariableRegistry.Instance.AddMemberQualifier(ref code, InstanceStart, InClassName, ReadOnly);
				}
			}
		}
	}

	private void ReplaceWithAnonymousObject(ref string code, string InstanceDeclaration, bool IsColoned, bool ReadOnly, int ArgEnd, ref int PrefixStart, ref int InstanceStart, ref int InstanceEnd)
	{
		// Recording happens before any edit, so the recorder sees the original positions.
		if (CallRecorder != null)
		{
			CallRecorder.Record(code, this.OriginalName, PrefixStart, InstanceEnd, this.IsConst, ReadOnly);
		}

		string ClassName = Target.ClassName;
		string HeaderFile = Target.HeaderFile;
		string NamespaceName = Target.NamespaceName;
		CallTarget ResolvedTarget;
		// ResolveOwner may overwrite the three names from the instance declaration. On success a
		// plain target is built with all flags false and an empty import; otherwise the stored
		// Target is used.
		if (TypeResolver.ResolveOwner("", Target.Import, InstanceDeclaration, ref ClassName, ref HeaderFile, ref NamespaceName, true))
		{
			string CppClassName = CppNames.FromJavaName(ClassName);
			ResolvedTarget = new CallTarget(ClassName, CppClassName, HeaderFile, NamespaceName, false, false, false, false, new ImportReference(), false);
		}
		else
		{
			ResolvedTarget = Target;
		}

		int OriginalInstanceEnd = InstanceEnd;
		CallTarget.Apply(ResolvedTarget, ref code, ref PrefixStart, ref InstanceEnd);
		// Apply can grow or shrink the text up to InstanceEnd. For example, if InstanceEnd moves
		// from 20 to 27, InstanceStart shifts by 7 as well.
		InstanceStart = InstanceStart + (InstanceEnd - OriginalInstanceEnd);

		// Re-checks that the name is still at InstanceStart, because Apply may have rewritten it.
		if (InstanceStart < code.Length && TranslationUtility.IsNameAt(code, InstanceStart, this.OriginalName, false, true, true))
		{
			if (IsColoned && this.OriginalName != AnonymousClasses.OuterInstance && InstanceDeclaration != AnonymousClasses.OuterInstance)
			{
				string Prefix = TranslationUtility.BuildPrefix(ArgEnd, AnonymousClasses.OuterInstance + "->");
				code = code.Insert(InstanceStart, Prefix);
				InstanceStart = InstanceStart + Prefix.Length;
				InstanceEnd = InstanceEnd + Prefix.Length;
				// The declaration becomes the outer-instance prefix without its trailing arrow. A
				// non-empty declaration then stops the this/class qualifier below from being
				// added.
				InstanceDeclaration = Prefix.Substring(0, Prefix.Length - "->".Length);
			}
		}

		if (InstanceStart < code.Length && TranslationUtility.IsNameAt(code, InstanceStart, this.OriginalName, false, true, true))
		{
			string Qualifier = "";
			// A non-empty global object string replaces the name. A qualifier is added only for a
			// class member without an explicit prefix whose object is a member or inherited
			// member.
			if (this.GlobalObjectString.Length > 0)
			{
				if (IsClassMember && InstanceDeclaration.Length == 0)
				{
					if (VariableRegistry.Instance.IsMemberName(this.GlobalObjectString) || VariableRegistry.Instance.IsInheritedMember(this.OriginalName, this.GlobalObjectString))
					{
						if (IsStatic)
						{
							Qualifier = OwnerClassName;
						}
						else
						{
							Qualifier = Keywords.This;
						}
					}
				}
				code = CodeText.ReplaceAt(code, InstanceStart, this.OriginalName.Length, this.GlobalObjectString);
			}
			else if (IsClassMember && InstanceDeclaration.Length == 0 && VariableRegistry.Instance.IsMemberMethod(this.OriginalName))
			{
				if (IsStatic)
				{
					Qualifier = OwnerClassName;
				}
				else
				{
					Qualifier = Keywords.This;
				}
			}

			// Static calls use "::" and instance calls use "->". For example, the qualifier "this"
			// inserts "this->" and advances InstanceStart by 6, so the next search starts past it.
			if (Qualifier.Length > 0)
			{
				if (IsStatic)
				{
					code = code.Insert(InstanceStart, Qualifier + "::");
					InstanceStart = InstanceStart + (Qualifier + "::").Length;
				}
				else
				{
					code = code.Insert(InstanceStart, Qualifier + "->");
					InstanceStart = InstanceStart + (Qualifier + "->").Length;
				}
			}
		}
	}

	public void RefreshTargetFromImport()
	{
		// An index of -1 means there is no import, and an empty import string also leaves Target
		// unchanged. Otherwise the target is rebuilt from the split import with all flags false.
		if (Target.Import.ImportIndex > -1)
		{
			string Import = ImportRegistry.Instance.GetImport(Target.Import.ImportIndex);
			if (Import.Length > 0)
			{
				string ClassName;
				string HeaderFile;
				string NamespaceName;
				ImportParser.Split(Import, out ClassName, out HeaderFile, out NamespaceName);
				string CppClassName = CppNames.FromJavaName(ClassName);
				Target = new CallTarget(ClassName, CppClassName, HeaderFile, NamespaceName, false, false, false, false, new ImportReference(), false);
			}
		}
	}
}
