/// <summary>
/// Represents a variable found in code being converted, with its parsed type, an optional
/// replacement name and an optional usage tracker, and rewrites textual references to it inside
/// code strings. The public Replace*References methods pick a scope and context and pass them to
/// ReplaceReferences, which scans each identifier occurrence of the name, asks ReferenceResolver
/// whether it resolves to this variable, and sends each match to ReplaceReference. ReplaceReference
/// records the usage, lets TypeInfo adjust the qualifier, may add outer-instance qualifiers,
/// renames to ReplacementName and inserts an owner or self prefix joined with "::" or "-&gt;".
/// Member and method lookups go to TypeInfo, which ApplyTypeReplacements can swap out later.
/// </summary>
internal class ConvertedVariable : VariableBase
{
	public readonly bool IsFinal;
	public readonly bool IsExternal;
	/// <summary>
	/// Null unless the constructor's tracking conditions hold, so ReplaceReference checks it before
	/// recording.
	/// </summary>
	public readonly UsageTracker Usages;
	public VariableType TypeInfo {get; private set;}
	public DeclarationContext Context {get; private set;}
	public string ReplacementName {get; private set;}
	public ConvertedVariable(string name, bool isMemberFlag, string ownerName, string modifiers, string typeName, DeclarationContext context, int declarationPosition, bool isParameter, bool isLoopVariable, bool isFinal, string genericArguments, string arrayDimensions, bool isArray, string declaredType, bool isPrimitive, bool isGeneric, bool isInterface, string replacementName, bool isExternal, bool isStaticFlag, bool isNullable) : base(name, isStaticFlag, isParameter, isLoopVariable, isMemberFlag, false, ownerName, modifiers, declarationPosition)
	{
		this.IsFinal = isFinal;
		this.IsExternal = isExternal;
		this.Context = context;
		this.ReplacementName = replacementName;

		this.TypeInfo = new VariableType(declaredType, typeName, genericArguments, arrayDimensions, isArray, isPrimitive, isGeneric, isInterface, new TypeArguments(typeName, genericArguments), isNullable);

		// Tracking needs every one of these: a non-member with a positive declaration position,
		// not external, tracking enabled outside quick conversion, and a non-reference, trackable
		// type; any failed condition leaves Usages null.
		if (!this.IsMember && declarationPosition > 0 && !this.IsExternal && Options.General.TrackUsages && !Options.General.IsQuickConversion && !this.TypeInfo.IsReference && this.TypeInfo.IsTrackable)
		{
			this.Usages = new UsageTracker();
		}
		else
		{
			this.Usages = null;
		}
	}
	/// <summary>
	/// Hides the base Parent with a cast, which throws InvalidCastException if the base parent is a
	/// non-null object of another VariableBase type.
	/// </summary>
	public new ConvertedVariable Parent
	{
		get
		{
			return (ConvertedVariable)base.Parent;
		}
	}
	public void ClearReplacementName()
	{
		// An empty name turns off renaming in ReplaceReference, which renames only when the length
		// is positive.
		this.ReplacementName = "";
	}
	public void SetContext(DeclarationContext context)
	{
		this.Context = context;
		// Changing the context always recomputes the replacement name from the name mappings,
		// overwriting any earlier or cleared value.
		this.ReplacementName = Options.NameMappings.GetMappedName(this.Name, NameMappingKind.None);
	}
	public override bool TryGetMember(string memberName, bool isStaticAccess, out string memberType, out string ownerType, out string replacement, bool includeInherited = false)
	{
		return this.TypeInfo.TryGetMember(memberName, isStaticAccess, out memberType, out ownerType, out replacement, includeInherited);
	}
	public override bool TryGetMethod(string methodName, out string returnType, out string ownerType, out string replacement, bool includeInherited = false)
	{
		return this.TypeInfo.TryGetMethod(methodName, out returnType, out ownerType, out replacement, includeInherited);
	}
	public bool ReplaceGlobalReference(ref string code, string context, ref int position, bool isExpression)
	{
		// Handles the single occurrence at position, and only for variables with an owner class;
		// position is passed by ref so the caller sees it shifted past inserted text.
		if (this.OwnerClassName.Length > 0 && ReferenceResolver.TryResolveReference(code, this.Name, position, ReferenceScope.Global, this.IsStatic, SourceUnit, this.EnclosingTypes, this.ImportedTypes, out string qualifier, context, out int qualifierStart, out int qualifierEnd, isExpression, CodeSource.UserCode, false))
		{
			this.ReplaceReference(ref code, qualifier, false, isExpression, 0, ref qualifierStart, ref position, ref qualifierEnd);
			return true;
		}

		return false;
	}
	public void ReplaceClassLevelReferences(ref string code, string context, bool isExpression)
	{
		// Quick existence check that skips the full scan when the name never occurs.
		if (StringHelper.IndexOfIdentifier(code, this.Name, 0, false, true) > -1)
		{
			this.ReplaceReferences(ref code, ReferenceScope.ClassLevel, context, isExpression, false, 0);
		}
	}
	public void ReplaceMemberReferences(ref string code, string globalContext, string classContext, int nestingDepth, bool isExpression)
	{
		// Reserved and predefined identifiers are never rewritten.
		if (this.Converter.Types.IsReservedIdentifier(this.Name))
		{
			return;
		}

		if (this.Converter.Types.IsPredefinedIdentifier(this.Name))
		{
			return;
		}

		// Static variables get one class-level pass without outer qualification; instance
		// variables get an optional global pass, then a class-level pass that qualifies through
		// outer instances.
		if (this.IsStatic)
		{
			if (StringHelper.IndexOfIdentifier(code, this.Name, 0, false, true) > -1)
			{
				this.ReplaceReferences(ref code, ReferenceScope.ClassLevel, classContext, isExpression, false, nestingDepth);
			}
		}
		else
		{
			if (this.IsGloballyVisible && StringHelper.IndexOfIdentifier(code, this.Name, 0, false, true) > -1)
			{
				this.ReplaceReferences(ref code, ReferenceScope.Global, globalContext, isExpression, false, 0);
			}

			// The self-reference name and "base" are left out of the outer-qualified pass.
			if (this.Name != this.Syntax.SelfReference && this.Name != "base" && StringHelper.IndexOfMemberAccess(code, this.Name, 0, true) > -1)
			{
				this.ReplaceReferences(ref code, ReferenceScope.ClassLevel, classContext, isExpression, true, nestingDepth);
			}
		}
	}
	public void ReplaceLocalReferences(ref string code, string context, bool isExpression)
	{
		this.ReplaceReferences(ref code, ReferenceScope.Local, context, isExpression, false, 0);
	}
	private void ReplaceReferences(ref string code, ReferenceScope scope, string context, bool isExpression, bool qualifyOuter, int nestingDepth)
	{
		// Starts at -1 so the first search begins at 0; because ReplaceReference moves position
		// past inserted prefixes, later searches do not rescan them.
		int position = -1;

		while ((position = StringHelper.IndexOfIdentifier(code, this.Name, position + 1, false, true)) > -1)
		{
			// Cancelling stops here and leaves the code partly rewritten.
			if (App.CancelRequested)
			{
				return;
			}

			if (ReferenceResolver.TryResolveReference(code, this.Name, position, scope, this.IsStatic, SourceUnit, this.EnclosingTypes, this.ImportedTypes, out string qualifier, context, out int qualifierStart, out int qualifierEnd, isExpression, CodeSource.UserCode, false))
			{
				this.ReplaceReference(ref code, qualifier, qualifyOuter, isExpression, nestingDepth, ref qualifierStart, ref position, ref qualifierEnd);

				// If an unqualified class-level reference still reads as the original name after
				// replacement, it may be an inherited member, so QualifyInheritedMember gets a
				// chance to qualify it.
				if (qualifier.Length == 0 && scope == ReferenceScope.ClassLevel && this.Name != "this" && this.Name != "base" && position < code.Length && StringHelper.IsIdentifierAt(code, position, this.Name, false, true, true))
				{
					this.Converter.Types.QualifyInheritedMember(ref code, position, context, isExpression);
				}
			}
		}
	}
	private void ReplaceReference(ref string code, string qualifier, bool qualifyOuter, bool isExpression, int nestingDepth, ref int qualifierStart, ref int position, ref int qualifierEnd)
	{
		if (this.Usages != null)
		{
			this.Usages.RecordUsage(code, this.Name, qualifierStart, qualifierEnd, this.DeclarationPosition, isExpression);
		}

		string outerPrefix;
		int originalEnd = qualifierEnd;
		this.TypeInfo.AdjustQualifier(ref code, qualifier, ref qualifierStart, ref qualifierEnd, "");
		// Shifts the reference position by however far AdjustQualifier moved the qualifier end,
		// so position still points at this variable's name in the rewritten code.
		position = position + (qualifierEnd - originalEnd);

		if (position < code.Length && StringHelper.IsIdentifierAt(code, position, this.Name, false, true, true))
		{
			// With nestingDepth 2, outerPrefix is the outer name followed by "->" twice, and
			// qualifier becomes that text without the final "->".
			if (qualifyOuter && this.Name != CppSyntax.OuterInstanceName && qualifier != CppSyntax.OuterInstanceName)
			{
				outerPrefix = StringHelper.Repeat(nestingDepth, CppSyntax.OuterInstanceName + "->");
				code = code.Insert(position, outerPrefix);
				position = position + outerPrefix.Length;
				qualifierEnd = qualifierEnd + outerPrefix.Length;
				qualifier = outerPrefix.Substring(0, outerPrefix.Length - "->".Length);
			}
		}

		// Checked again because the inserts above move position; renaming happens only if the name
		// still starts there.
		if (position < code.Length && StringHelper.IsIdentifierAt(code, position, this.Name, false, true, true))
		{
			string prefix = "";

			if (this.ReplacementName.Length > 0)
			{
				// An unqualified member whose new name clashes with a member name or a shadowed
				// field gets a prefix: the owner class when static, the self reference otherwise.
				if (this.IsMember && qualifier.Length == 0)
				{
					if (this.Converter.Types.IsMemberName(this.ReplacementName) || this.Converter.Types.IsShadowedField(this.Name, this.ReplacementName))
					{
						if (this.IsStatic)
						{
							prefix = this.OwnerClassName;
						}
						else
						{
							prefix = this.Syntax.SelfReference;
						}
					}
				}

				code = StringHelper.ReplaceRange(code, position, this.Name.Length, this.ReplacementName);
			}
			else if (this.IsMember && qualifier.Length == 0 && this.Converter.Types.IsInheritedField(this.Name))
			{
				if (this.IsStatic)
				{
					prefix = this.OwnerClassName;
				}
				else
				{
					prefix = this.Syntax.SelfReference;
				}
			}

			// Static prefixes use "::" and instance prefixes use "->"; for a static owner "Foo",
			// "Foo::" is inserted and position moves 5 characters to stay on the name.
			if (prefix.Length > 0)
			{
				if (this.IsStatic)
				{
					code = code.Insert(position, prefix + "::");
					position = position + (prefix + "::").Length;
				}
				else
				{
					code = code.Insert(position, prefix + "->");
					position = position + (prefix + "->").Length;
				}
			}
		}
	}
	public void ApplyTypeReplacements(System.Collections.Generic.List<string> originalTypes, System.Collections.Generic.List<string> replacementTypes)
	{
		// Both lists must be non-null and the same length, or nothing changes; the first matching
		// type wins. The new TypeInfo has its array, primitive, generic, interface and nullable
		// flags set to false and empty TypeArguments, and Usages is not recomputed.
		if (originalTypes != null && replacementTypes != null && originalTypes.Count == replacementTypes.Count)
		{
			for (int i = 0; i < originalTypes.Count; i++)
			{
				if (this.TypeInfo.TypeName == originalTypes[i])
				{
					TypeParser.ParseType(replacementTypes[i], out string declaredType, out string genericArguments, out string arrayDimensions);

					string typeName = HeaderLookup.GetTypeName(declaredType);

					this.TypeInfo = new VariableType(declaredType, typeName, genericArguments, arrayDimensions, false, false, false, false, new TypeArguments(), false);
					return;
				}
			}
		}
	}
}
