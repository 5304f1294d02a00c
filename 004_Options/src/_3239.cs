using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Stack of open type declarations, used through the shared Instance. AppendTypeStatement pushes a
/// TypeBlock, and each Current* property reads the top block, casting it to TypeBlock. When the
/// stack is empty, the string properties return "", the list properties return null and the flags
/// return false, so callers must handle those values.
/// </summary>
internal sealed class TypeBlockStack : BlockStack
{
	/// <summary>
	/// The constructor is private, so the only instance is the static Instance field below.
	/// </summary>
	private TypeBlockStack()
	{
	}

	/// <summary>
	/// Casts the base clone back to this type so callers keep the type-specific members.
	/// </summary>
	public new TypeBlockStack Clone
	{
		get
		{
			return (TypeBlockStack)base.Clone;
		}
	}

	public void AppendTypeStatement(string classTypeKeyword, List<string> modifiers, Dictionary<string, List<string>> varToCallArgs, DeclarationKind kind, int startIndex, bool isVBProperty, bool isDotNetStruct, bool isPartial, List<string> typeParameterNames, HashSet<Modifier> modifierSet)
	{
		// A declaration equal to the one already on top (same keyword and start index) is not
		// pushed again, so repeating the same declaration does not nest a duplicate block.
		if (ast.Count > 0 && ast.Peek().Keyword == classTypeKeyword && ((TypeBlock)ast.Peek()).startIndex == startIndex)
		{
			return;
		}
		// The call arguments are attached before the push, so the block is complete by the time it
		// becomes the top of the stack.
		TypeBlock typeBlock = new TypeBlock(classTypeKeyword, modifiers, kind, startIndex, isVBProperty, isDotNetStruct, isPartial, typeParameterNames, modifierSet);
		typeBlock.SetVariableCallArguments(varToCallArgs);
		ast.Push(typeBlock);
		// UpdateDepth and ResetState run only after Push, so they see the new block as the top of
		// the stack.
		UpdateDepth();
		ResetState();
	}

	/// <summary>
	/// Reports false, not an error, when no type is open.
	/// </summary>
	public bool CurrentIsPartial
	{
		get
		{
			return ast.Count > 0 && ((TypeBlock)ast.Peek()).isPartial;
		}
	}

	public bool CurrentIsVBProperty
	{
		get
		{
			return ast.Count > 0 && ((TypeBlock)ast.Peek()).isVBProperty;
		}
	}

	/// <summary>
	/// Text arriving while no type block is open is dropped instead of being passed to the base
	/// stack.
	/// </summary>
	public override void AddText(string text, string indentation)
	{
		if (ast.Count > 0)
		{
			base.AddText(text, indentation);
		}
	}

	public string CurrentTypeName
	{
		get
		{
			if (ast.Count > 0)
			{
				return ((TypeBlock)ast.Peek()).typeName;
			}
			return "";
		}
	}

	public string CurrentQualifiedName
	{
		get
		{
			if (ast.Count > 0)
			{
				return ((TypeBlock)ast.Peek()).qualifiedName;
			}
			return "";
		}
	}

	/// <summary>
	/// Returns null rather than an empty list when the stack is empty, so callers must check for
	/// null before iterating.
	/// </summary>
	public List<string> CurrentTypeParameterNames
	{
		get
		{
			if (ast.Count > 0)
			{
				return ((TypeBlock)ast.Peek()).TypeParameterNames;
			}
			return null;
		}
	}

	public List<ExpressionData> CurrentExpressions
	{
		get
		{
			if (ast.Count > 0)
			{
				return ((TypeBlock)ast.Peek()).Expressions;
			}
			return null;
		}
	}

	/// <summary>
	/// This is the one shared instance. It is not readonly, so it can be reassigned.
	/// </summary>
	public static TypeBlockStack Instance = new TypeBlockStack();

	/// <summary>
	/// Holds the per-declaration facts for one open type: its flags, its start index, its type
	/// parameter names and the expressions gathered for it. The base is constructed with false as
	/// its last argument.
	/// </summary>
	private class TypeBlock : BlockStack.Block
	{
		public readonly bool isVBProperty;

		public readonly bool isDotNetStruct;

		public readonly bool isPartial;

		public readonly int startIndex;

		public List<string> TypeParameterNames
		{
			get;
			private set;
		}

		public List<ExpressionData> Expressions
		{
			get;
			private set;
		} = new List<ExpressionData>();

		public TypeBlock(string keyword, List<string> modifiers, DeclarationKind kind, int startIndex, bool isVBProperty, bool isDotNetStruct, bool isPartial, List<string> typeParameterNames, HashSet<Modifier> modifierSet) : base(keyword, modifiers, kind, false)
		{
			this.isVBProperty = isVBProperty;
			this.isDotNetStruct = isDotNetStruct;
			this.isPartial = isPartial;
			this.startIndex = startIndex;
			// Replaces the empty list from the property initializer with the expressions
			// ConversionHelper returns for this keyword and start index. Keyword is passed as both
			// of the first two arguments.
			Expressions = ConversionHelper.Instance.GetExpressions(Keyword, Keyword, startIndex);
			TypeParameterNames = typeParameterNames;
		}

		/// <summary>
		/// Makes separate copies of Expressions and TypeParameterNames, so edits to the clone's
		/// lists do not reach the original block.
		/// </summary>
		public new TypeBlock Clone
		{
			get
			{
				TypeBlock typeBlock = (TypeBlock)base.Clone;
				typeBlock.Expressions = ListHelper.Clone<ExpressionData>(this.Expressions, null);
				typeBlock.TypeParameterNames = ListHelper.Clone<string>(this.TypeParameterNames, null);
				return typeBlock;
			}
		}
	}
}

/// <summary>
/// An identifier that records the conversion operators and explicit casts found in member names
/// accessed through it.
/// </summary>
internal class CastTrackingIdentifier : IdentifierInfo
{
	/// <summary>
	/// Created lazily on the first member name that maps to a converted operator, so it stays null
	/// when none were seen.
	/// </summary>
	private List<ConversionOperation> castsAndMemberAccesses;

	/// <summary>
	/// Counts how often IncrementMultipleIdentifiers was called. Nothing else in this class changes
	/// it.
	/// </summary>
	public int identifierCount
	{
		get;
		private set;
	}

	public CastTrackingIdentifier(string identifierNameText, string identifierTokenText, DeclarationKind kind, List<string> modifiers) : base(identifierNameText, identifierTokenText, kind, modifiers)
	{
	}

	public void IncrementMultipleIdentifiers()
	{
		identifierCount++;
	}

	/// <summary>
	/// Returns the recorded operations only when Kind is DotNetClassType or DotNetStructType, and
	/// sets hasDotNetMember to match. Even then the list can be null if no operator was ever
	/// recorded.
	/// </summary>
	public List<ConversionOperation> GetAndRemoveDotNetCastsAndMemberAccesses(out bool hasDotNetMember)
	{
		if (Kind == DeclarationKind.DotNetClassType || Kind == DeclarationKind.DotNetStructType)
		{
			hasDotNetMember = true;
			return castsAndMemberAccesses;
		}
		hasDotNetMember = false;
		return null;
	}

	public void AddNewMemberAccess(string memberNameText)
	{
		// Member names that map to OpNotConverted are ignored entirely and do not create the list.
		OperatorKind operatorKind = OperatorKinds.FromMemberName(memberNameText);
		if (operatorKind != OperatorKind.OpNotConverted)
		{
			if (castsAndMemberAccesses == null)
			{
				castsAndMemberAccesses = new List<ConversionOperation>();
			}
			// An explicit cast is stored by its target type name, taken from
			// TypeNames.ProperTypeName. Every other operator is stored by its kind.
			if (operatorKind == OperatorKind.OpExplicitCast)
			{
				string properTypeName = TypeNames.ProperTypeName(memberNameText);
				castsAndMemberAccesses.Add(new ConversionOperation(properTypeName));
			}
			else
			{
				castsAndMemberAccesses.Add(new ConversionOperation(operatorKind));
			}
		}
	}
}

/// <summary>
/// A class member identifier that rewrites each occurrence of its name inside expression text. It
/// adds class or self qualifiers or a previously converted reference, and delegates lookups and
/// further rewriting to a ClassAccessResolver and, when one exists, a DotNetMemberAccess.
/// </summary>
internal class ClassMemberIdentifier : DeclaredIdentifier
{
	/// <summary>
	/// This stays null unless the resolver supplied class-to-access info in the constructor. Every
	/// .NET access path below checks it first.
	/// </summary>
	private readonly DotNetMemberAccess dotNetAccess;

	public readonly bool isMethodInClassAssignedUsingIdentifier;

	public ClassAccessResolver interClassAST
	{
		get;
		private set;
	}

	public ReachabilityKind reachability
	{
		get;
		private set;
	}

	public string previousMethodConvertedReference
	{
		get;
		private set;
	}

	public ClassMemberIdentifier(string identifierNameText, bool isStatic, string className, string fullClassName, bool isMethod, string namespaceName, string keyword, string qualifier, bool isConstant, bool addSelfToInstance, bool isProperty, bool isField, int foundType, bool accessStaticMemberWithAnotherConstructor, string previousReference, ReachabilityKind reachabilityKind) : base(identifierNameText, isStatic, isField, isConstant, isMethod, isProperty, className, fullClassName, foundType)
	{
		isMethodInClassAssignedUsingIdentifier = addSelfToInstance;
		reachability = reachabilityKind;
		previousMethodConvertedReference = previousReference;
		// The resolver is built from the namespace, keyword and qualifier. Whether dotNetAccess
		// exists then depends on what this resolver can find.
		interClassAST = new ClassAccessResolver(namespaceName, keyword, qualifier, new ParsedClassWithColor(namespaceName, keyword), accessStaticMemberWithAnotherConstructor);
		ClassToAccessInfo classToAccessInfo;
		if (interClassAST.tryGetClassToAccessInfo(out classToAccessInfo))
		{
			dotNetAccess = new DotNetMemberAccess(IdentifierNameText, className, fullClassName, namespaceName, keyword, qualifier, false, isMethod, isProperty, false, classToAccessInfo.numMatchingClassesInOtherFiles, false, false, false, false, classToAccessInfo.classInfo, classToAccessInfo.classMemberInfo, classToAccessInfo.memberVarInClassInfo, false, previousReference, ReachabilityKind.None, false, false, false, accessStaticMemberWithAnotherConstructor);
		}
	}

	public new ClassMemberIdentifier Clone
	{
		get
		{
			return (ClassMemberIdentifier)base.Clone;
		}
	}

	/// <summary>
	/// Setting the reference to "" makes qualifyAccess skip the replacement step and fall back to
	/// the self prefix rule.
	/// </summary>
	public void ClearPreviousMethodConvertedReference()
	{
		previousMethodConvertedReference = "";
	}

	public void SetPreviousMethodConvertedReference(string value)
	{
		previousMethodConvertedReference = value;
	}

	/// <summary>
	/// Both lookups are forwarded to the resolver, with false for its final argument.
	/// </summary>
	public override bool TryGetMemberInfo(string name, bool requireMatchStarting, out string className, out string memberName, out string typeName)
	{
		return interClassAST.TryGetMemberInfo(name, requireMatchStarting, out className, out memberName, out typeName, false);
	}

	public override bool TryGetTypeInfo(string name, out string className, out string memberName, out string typeName)
	{
		return interClassAST.TryGetTypeInfo(name, out className, out memberName, out typeName, false);
	}

	/// <summary>
	/// Visits each whole-identifier match of the name, searching from position + 1 each time.
	/// qualifyAccess moves position past any text it inserts, so the inserted qualifiers are not
	/// scanned again as new matches. The loop stops early if the app is cancelled.
	/// </summary>
	private void replaceAccesses(ref string expression, Scope scope, StringBuilder sb, List<string> usingNames, int limit, ref int removedCount, string previousReference, bool isVBAndBaseClass, Dictionary<string, int> localSymbolTable, Dictionary<string, int> fieldSymbolTable, bool isAssignment, MethodConverter.MethodState methodState)
	{
		int position = -1;
		while ((position = Utils.IndexOfNextIdentifier(expression, IdentifierNameText, position + 1, false, true)) > -1)
		{
			if (App.IsCancelled)
			{
				return;
			}
			string qualifier;
			int startIndex;
			int endIndex;
			if (MemberAccessParser.TryFindAccess(expression, IdentifierNameText, position, scope, IsStatic, ClassName, FullClassName, NamespaceName, out qualifier, previousReference, out startIndex, out endIndex, isVBAndBaseClass, CodeOrigin.UserCode, false))
			{
				qualifyAccess(ref expression, qualifier, usingNames, ref removedCount, ref startIndex, ref position, ref endIndex, methodState);
				// Local field handling applies only to unqualified class-level uses that are not
				// this or base, and only when the name is still at position after qualification.
				// If qualifyAccess replaced the name with another reference, this step is skipped.
				if (qualifier.Length == 0 && scope == Scope.ClassLevel && IdentifierNameText != "this" && IdentifierNameText != "base" && position < expression.Length && Utils.SubstringStartEqualsIdentifier(expression, position, IdentifierNameText, false, true, true))
				{
					ConversionHelper.Instance.HandleLocalFields(ref expression, position, previousReference, isAssignment, sb, usingNames, limit, ref removedCount, isVBAndBaseClass, localSymbolTable, fieldSymbolTable, methodState);
				}
			}
		}
		// The .NET rewrite runs once, after all direct matches have been qualified.
		if (dotNetAccess != null)
		{
			alterBasedOnReachability(ref expression, scope, previousReference, isVBAndBaseClass, sb, usingNames, limit, ref removedCount, localSymbolTable, fieldSymbolTable);
		}
	}

	private void alterBasedOnReachability(ref string expression, Scope scope, string previousReference, bool isVBAndBaseClass, StringBuilder sb, List<string> usingNames, int limit, ref int removedCount, Dictionary<string, int> localSymbolTable, Dictionary<string, int> fieldSymbolTable)
	{
		if (dotNetAccess != null)
		{
			string tempName = "";
			string memberWithCorrectNamespace = "";
			try
			{
				string identifierNameText = IdentifierNameText;
				// For indexed uses such as Items[i + 1], the first occurrence is temporarily
				// swapped for ItemsIndexedTemp. This lets RemoveAccesses treat it as a plain
				// identifier, and the finally block then puts Items[i + 1] back.
				if (interClassAST.accessstaticmemberWithAnotherConstructor)
				{
					int indexedStart = Utils.IndexOfNextIdentifier(expression, IdentifierNameText + "[", 0, false, true);
					if (indexedStart > -1)
					{
						int bracketIndex = expression.IndexOf('[', indexedStart);
						// If no closing bracket is found, nothing is swapped and the bracketed
						// form goes to RemoveAccesses unchanged.
						int closingIndex = Brackets.FindClosingBracket(expression, bracketIndex);
						if (closingIndex > -1)
						{
							tempName = IdentifierNameText + "IndexedTemp";
							memberWithCorrectNamespace = expression.Substring(indexedStart, 1 + closingIndex - indexedStart);
							identifierNameText = tempName;
							expression = Utils.SubstringReplace(expression, indexedStart, memberWithCorrectNamespace.Length, tempName);
						}
					}
				}
				// The .Invoke form is processed before the bare name, so the bare-name pass does
				// not match the prefix of Name.Invoke first.
				dotNetAccess.RemoveAccesses(ref expression, identifierNameText + ".Invoke", scope, previousReference, false, isVBAndBaseClass, sb, usingNames, limit, ref removedCount, localSymbolTable, fieldSymbolTable, true, null);
				dotNetAccess.RemoveAccesses(ref expression, identifierNameText, scope, previousReference, false, isVBAndBaseClass, sb, usingNames, limit, ref removedCount, localSymbolTable, fieldSymbolTable, true, null);
			}
			finally
			{
				// This runs in finally so the original indexed text is restored even when
				// RemoveAccesses throws. tempName is non-empty only if a swap happened.
				if (tempName.Length > 0)
				{
					expression = Utils.ReplaceText(expression, tempName, memberWithCorrectNamespace, false, false, true);
				}
			}
		}
	}

	/// <summary>
	/// Adds the qualification for one match. Every insertion shifts position and endIndex by the
	/// inserted length, so the caller's scan stays aligned with the edited expression.
	/// </summary>
	private void qualifyAccess(ref string expression, string qualifier, List<string> usingNames, ref int removedCount, ref int startIndex, ref int position, ref int endIndex, MethodConverter.MethodState methodState)
	{
		// An unqualified static member is prefixed with its class when the method state asks for
		// it. For example, with ClassName Foo, "Count + 1" becomes "Foo.Count + 1", and position
		// moves from 0 to 4.
		if (qualifier.Length == 0 && methodState != null && methodState.QualifyStaticMembers && IsStatic && ClassName.Length > 0)
		{
			qualifier = ClassName;
			string classPrefix = ClassName + ".";
			expression = expression.Insert(position, classPrefix);
			position = position + classPrefix.Length;
			endIndex = endIndex + classPrefix.Length;
		}
		// ReplaceAccess may move startIndex, so position is shifted by the same amount to keep
		// pointing at the identifier.
		int previousStartIndex = startIndex;
		interClassAST.ReplaceAccess(ref expression, qualifier, false, ref startIndex, ref endIndex, "", usingNames, ref removedCount);
		position = position + (startIndex - previousStartIndex);
		// The remaining steps run only if the identifier text still starts at position after the
		// resolver's edit, and never for this or base.
		if (IdentifierNameText != "this" && IdentifierNameText != "base" && position < expression.Length && Utils.SubstringStartEqualsIdentifier(expression, position, IdentifierNameText, false, true, true))
		{
			string prefix = "";
			// A stored converted reference replaces the name itself. The self prefix is still
			// added ahead of it for an unqualified, non-static, non-parameter member.
			if (previousMethodConvertedReference.Length > 0)
			{
				if (IsMember && qualifier.Length == 0 && !IsStatic && !IsParameter)
				{
					prefix = PythonKeywords.Self;
				}
				expression = Utils.SubstringReplace(expression, position, IdentifierNameText.Length, previousMethodConvertedReference);
			}
			else if (IsMember && qualifier.Length == 0 && !IsStatic && !IsParameter)
			{
				prefix = PythonKeywords.Self;
			}
			// For example, "count += 1" becomes "self.count += 1", with the prefix given by
			// PythonKeywords.Self, and position moves from 0 to 5.
			if (prefix.Length > 0)
			{
				expression = expression.Insert(position, prefix + ".");
				position = position + (prefix + ".").Length;
			}
		}
	}

	/// <summary>
	/// Tries to qualify the single access at position, using global scope. The plain member access
	/// is tried first and the .NET access second. Returns false without searching when Keyword is
	/// empty.
	/// </summary>
	public bool TryQualifyAccessAt(ref string expression, ref int position, string previousReference, StringBuilder sb, List<string> usingNames, ref int removedCount, bool isVBAndBaseClass, Dictionary<string, int> localSymbolTable, Dictionary<string, int> fieldSymbolTable, MethodConverter.MethodState methodState)
	{
		if (Keyword.Length > 0)
		{
			string qualifier;
			int startIndex;
			int endIndex;
			if (MemberAccessParser.TryFindAccess(expression, IdentifierNameText, position, Scope.Global, IsStatic, ClassName, FullClassName, NamespaceName, out qualifier, previousReference, out startIndex, out endIndex, isVBAndBaseClass, CodeOrigin.UserCode, false))
			{
				qualifyAccess(ref expression, qualifier, usingNames, ref removedCount, ref startIndex, ref position, ref endIndex, methodState);
				return true;
			}
			if (dotNetAccess != null && tryQualifyDotNetAccess(ref expression, Scope.Global, previousReference, isVBAndBaseClass, sb, usingNames, ref removedCount, localSymbolTable, fieldSymbolTable, ref position))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Name.Invoke is tried first. If that access is found but its replacement fails, the method
	/// returns false without trying the bare name, because the two branches are joined by else-if.
	/// </summary>
	private bool tryQualifyDotNetAccess(ref string expression, Scope scope, string previousReference, bool isVBAndBaseClass, StringBuilder sb, List<string> usingNames, ref int removedCount, Dictionary<string, int> localSymbolTable, Dictionary<string, int> fieldSymbolTable, ref int position)
	{
		if (dotNetAccess != null)
		{
			int startIndex;
			int endIndex;
			string qualifier;
			string memberName;
			if (MemberAccessParser.TryFindMemberAccess(expression, IdentifierNameText + ".Invoke", position, scope, IsStatic, ClassName, FullClassName, NamespaceName, out qualifier, out memberName, previousReference, out startIndex, out endIndex, dotNetAccess.MemberKind, isVBAndBaseClass, CodeOrigin.UserCode, null, false, false))
			{
				if (dotNetAccess.TryReplaceAccess(ref expression, IdentifierNameText + ".Invoke", qualifier, memberName, sb, usingNames, ref removedCount, localSymbolTable, fieldSymbolTable, ref startIndex, ref position, ref endIndex, true, null))
				{
					return true;
				}
			}
			else if (MemberAccessParser.TryFindMemberAccess(expression, IdentifierNameText, position, scope, IsStatic, ClassName, FullClassName, NamespaceName, out qualifier, out memberName, previousReference, out startIndex, out endIndex, dotNetAccess.MemberKind, isVBAndBaseClass, CodeOrigin.UserCode, null, false, false) && dotNetAccess.TryReplaceAccess(ref expression, IdentifierNameText, qualifier, memberName, sb, usingNames, ref removedCount, localSymbolTable, fieldSymbolTable, ref startIndex, ref position, ref endIndex, true, null))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns at once when the name does not occur in the expression. An assignment to the
	/// identifier named by PythonKeywords.Value is also left untouched.
	/// </summary>
	public void ReplaceClassLevelAccesses(ref string expression, bool isAssignment, string previousReference, StringBuilder sb, List<string> usingNames, int limit, ref int removedCount, bool isVBAndBaseClass, Dictionary<string, int> localSymbolTable, Dictionary<string, int> fieldSymbolTable, MethodConverter.MethodState methodState)
	{
		if (Utils.IndexOfNextIdentifier(expression, IdentifierNameText, 0, false, true) > -1)
		{
			if (isAssignment && IdentifierNameText == PythonKeywords.Value)
			{
				return;
			}
			replaceAccesses(ref expression, Scope.ClassLevel, sb, usingNames, limit, ref removedCount, previousReference, isVBAndBaseClass, localSymbolTable, fieldSymbolTable, isAssignment, methodState);
		}
	}

	/// <summary>
	/// A static member uses class-level scope with classLevelReference. A global or module-level
	/// member uses global scope with globalReference. Any other member is not rewritten here.
	/// </summary>
	public void ReplaceMemberAccesses(ref string expression, bool isAssignment, string classLevelReference, string globalReference, StringBuilder sb, List<string> usingNames, int limit, ref int removedCount, bool isVBAndBaseClass, Dictionary<string, int> localSymbolTable, Dictionary<string, int> fieldSymbolTable, MethodConverter.MethodState methodState)
	{
		if (IsStatic)
		{
			if (Utils.IndexOfNextIdentifier(expression, IdentifierNameText, 0, false, true) > -1)
			{
				if (isAssignment && IdentifierNameText == PythonKeywords.Value)
				{
					return;
				}
				replaceAccesses(ref expression, Scope.ClassLevel, sb, usingNames, limit, ref removedCount, classLevelReference, isVBAndBaseClass, localSymbolTable, fieldSymbolTable, isAssignment, methodState);
			}
		}
		else if (IsGlobal || IsModuleLevel)
		{
			if (Utils.IndexOfNextIdentifier(expression, IdentifierNameText, 0, false, true) > -1)
			{
				if (isAssignment && IdentifierNameText == PythonKeywords.Value)
				{
					return;
				}
				replaceAccesses(ref expression, Scope.Global, sb, usingNames, limit, ref removedCount, globalReference, isVBAndBaseClass, localSymbolTable, fieldSymbolTable, isAssignment, methodState);
			}
		}
	}

	/// <summary>
	/// Local rewrites have no assignment exception and always use local scope.
	/// </summary>
	public void ReplaceLocalAccesses(ref string expression, bool isAssignment, string previousReference, StringBuilder sb, List<string> usingNames, int limit, ref int removedCount, bool isVBAndBaseClass, Dictionary<string, int> localSymbolTable, Dictionary<string, int> fieldSymbolTable, MethodConverter.MethodState methodState)
	{
		if (Utils.IndexOfNextIdentifier(expression, IdentifierNameText, 0, false, true) > -1)
		{
			replaceAccesses(ref expression, Scope.Local, sb, usingNames, limit, ref removedCount, previousReference, isVBAndBaseClass, localSymbolTable, fieldSymbolTable, isAssignment, methodState);
		}
	}

	/// <summary>
	/// Maps generic parameters to arguments by position, and only when both lists exist and have
	/// the same count. For parameters T, U and arguments A, B, a resolver whose TypeName is U is
	/// rebuilt from B. Only the first matching parameter is applied. dotNetAccess is not rebuilt.
	/// </summary>
	public void ApplyTypeArguments(List<string> typeParameters, List<string> typeArguments)
	{
		if (typeParameters != null && typeArguments != null && typeParameters.Count == typeArguments.Count)
		{
			for (int i = 0; i < typeParameters.Count; i++)
			{
				if (interClassAST.TypeName == typeParameters[i])
				{
					string namespaceName;
					string keyword;
					string qualifier;
					TypeNameParser.Split(typeArguments[i], out namespaceName, out keyword, out qualifier);
					// The replacement resolver gets a default ParsedClassWithColor and false for
					// the static-member flag, whatever the original resolver had.
					interClassAST = new ClassAccessResolver(namespaceName, keyword, qualifier, new ParsedClassWithColor(), false);
					return;
				}
			}
		}
	}
}

/// <summary>
/// Reads the RootNamespace element from a project file, line by line, into the shared RootNamespace
/// setting.
/// </summary>
public sealed class RootNamespaceReader : ProjectSettings
{
	private RootNamespaceReader()
	{
	}

	/// <summary>
	/// Scans every line for a &lt;RootNamespace&gt; tag and stores each non-empty value found, so a
	/// later tag overwrites an earlier one. If no tag was found in a project or folder conversion,
	/// defaultNamespace is used instead.
	/// </summary>
	public void GetRootNamespace(string defaultNamespace, string filePath)
	{
		bool found = false;
		if (IsProjectConversion)
		{
			StatusDisplay.ShowFileName(filePath);
		}
		string[] linesOfFileWithNoGrouping = Utils.GetLinesOfFileWithNoGrouping(filePath);
		for (int i = 0; i < linesOfFileWithNoGrouping.Length; i++)
		{
			// TrimEnd with an empty character array trims trailing white space.
			string line = linesOfFileWithNoGrouping[i].TrimEnd(new char[0]);
			try
			{
				// Lines that begin with the closing tag carry no value and are skipped.
				if (Utils.SubstringStartEqualsIdentifier(line, 0, "</RootNamespace>", true, true, false))
				{
					continue;
				}
				int startTagIndex = LibraryData.getIndexOfText(line, "<RootNamespace>", 0);
				if (startTagIndex <= -1)
				{
					continue;
				}
				int endTagIndex = LibraryData.getIndexOfText(line, "</RootNamespace>", startTagIndex);
				// A tag split over up to three lines is joined into one string, and the consumed
				// lines are blanked so the loop does not read them again. For example,
				// "<RootNamespace>", "MyApp", "</RootNamespace>" joins to
				// "<RootNamespace>MyApp</RootNamespace>".
				if (endTagIndex == -1)
				{
					if (i + 1 < linesOfFileWithNoGrouping.Length && LibraryData.getIndexOfText(linesOfFileWithNoGrouping[i + 1], "</RootNamespace>") > -1)
					{
						line += linesOfFileWithNoGrouping[i + 1].Trim();
						linesOfFileWithNoGrouping[i + 1] = "";
						endTagIndex = LibraryData.getIndexOfText(line, "</RootNamespace>", startTagIndex);
					}
					else if (i + 2 < linesOfFileWithNoGrouping.Length && LibraryData.getIndexOfText(linesOfFileWithNoGrouping[i + 2], "</RootNamespace>") > -1)
					{
						line += linesOfFileWithNoGrouping[i + 1].Trim();
						line += linesOfFileWithNoGrouping[i + 2].Trim();
						linesOfFileWithNoGrouping[i + 1] = "";
						linesOfFileWithNoGrouping[i + 2] = "";
						endTagIndex = LibraryData.getIndexOfText(line, "</RootNamespace>", startTagIndex);
					}
				}
				// found is set even when the value is empty. That blocks the default fallback
				// below while leaving RootNamespace unchanged.
				if (endTagIndex > -1)
				{
					found = true;
					int valueStart = startTagIndex + "<RootNamespace>".Length;
					string rootNamespace = line.Substring(valueStart, endTagIndex - valueStart).Trim();
					if (rootNamespace.Length > 0)
					{
						RootNamespace = rootNamespace;
					}
				}
			}
			catch
			{
			}
		}
		// For any other conversion kind, a missing tag leaves RootNamespace as it was.
		if ((IsProjectConversion || IsFolderConversion) && !found)
		{
			RootNamespace = defaultNamespace;
		}
	}

	public static readonly RootNamespaceReader Instance = new RootNamespaceReader();
}
