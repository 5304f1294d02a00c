/*
 * Collects the fields, methods, enum members, local variables and per-type instance field
 * initializer statements found while reading declarations, then rewrites lines of text by handing
 * each line to the matching registered entries. Entries are keyed by the full name of the current
 * type from ConversionContext.Instance, and members with no type name go under "Globals", prefixed
 * by the current namespace when there is one. Every Adjust* pass only reaches entries already
 * stored, so a member must be registered before the lines that use it are adjusted. All state
 * lives in the single Instance, and Reset empties it.
 */
using System.Collections.Generic;

sealed class CSharpMemberRegistry : MemberRegistryBase
{
	private readonly List<string> _reservedNames = new List<string>();

	public const string InstanceFieldsInitializedName = "InstanceFieldsInitialized";

	/// <summary>
	/// Maps a full type name to the trimmed initializer statements collected for it; being a
	/// HashSet, a statement is kept once per type, and the order of the generated method body is
	/// not tied to the order of registration.
	/// </summary>
	private readonly Dictionary<string, HashSet<string>> _instanceFieldInitializers = new Dictionary<string, HashSet<string>>();

	/// <summary>
	/// Trims before storing, so "x = 1; " and "x = 1;" count as one statement; with no current type
	/// the statement is stored under the empty key.
	/// </summary>
	public void AddInstanceFieldInitializer(string initializer)
	{
		var currentTypeName = ConversionContext.Instance.CurrentFullTypeName;


		if (!this._instanceFieldInitializers.ContainsKey(currentTypeName))
			this._instanceFieldInitializers.Add(currentTypeName, new HashSet<string>());

		if (!this._instanceFieldInitializers[currentTypeName].Contains(initializer.Trim()))
			this._instanceFieldInitializers[currentTypeName].Add(initializer.Trim());
	}

	/// <summary>
	/// Does nothing unless the current type has initializers; otherwise inserts the method right
	/// after lines[index]. Example: index 5 with two initializers puts the signature at 6, "{" at
	/// 7, the statements at 8 and 9, "}" at 10 and a blank line at 11.
	/// </summary>
	public void InsertInstanceFieldInitializerMethod(List<string> lines, int index, string indent)
	{
		var currentTypeName = ConversionContext.Instance.CurrentFullTypeName;


		if (this._instanceFieldInitializers.ContainsKey(currentTypeName))
		{
			// i is advanced before every Insert, so each new line follows the previous one and
			// lines[index] stays above the generated method.
			int i = index;

			i++;

			lines.Insert(i, indent + "private void " + CodeStrings.InitializeInstanceFieldsMethod + "()");
			i++;

			lines.Insert(i, indent + "{");

			foreach (var initializer in this._instanceFieldInitializers[currentTypeName])
			{
				i++;

				lines.Insert(i, indent + CodeStrings.Indent + initializer);
			}

			i++;

			lines.Insert(i, indent + "}");

			i++;

			lines.Insert(i, "");
		}
	}

	/// <summary>
	/// Matches against the trimmed text, so surrounding whitespace does not affect the result.
	/// </summary>
	public bool HasInstanceFieldInitializer(string initializer)
	{
		var currentTypeName = ConversionContext.Instance.CurrentFullTypeName;


		if (this._instanceFieldInitializers.ContainsKey(currentTypeName) && this._instanceFieldInitializers[currentTypeName].Contains(initializer.Trim()))
			return true;
		else
			return false;
	}

	/// <summary>
	/// Returns false when there is no current type, even if initializers were stored under the
	/// empty key.
	/// </summary>
	public bool CurrentTypeHasInstanceFieldInitializers
	{
		get
		{
			return ConversionContext.Instance.CurrentFullTypeName.Length > 0 && this._instanceFieldInitializers.ContainsKey(ConversionContext.Instance.CurrentFullTypeName);
		}
	}

	/// <summary>
	/// Qualification is delegated entirely, using the imported namespaces and both member maps of
	/// the base registry.
	/// </summary>
	public void QualifyMemberReferences(ref string line, string typeName, bool force)
	{
		MemberQualifier.Qualify(ref line, typeName, ConversionContext.Instance.GetImportedNamespaces(), force, MethodsByTypeName, FieldsByTypeName);
	}

	/// <summary>
	/// Picks a list key and a caller name, then lets every method of that type rewrite the line in
	/// turn, all sharing adjustedPositions. An empty typeName means global scope; otherwise
	/// useTypeNameAsKey chooses between typeName itself and the current full type name.
	/// </summary>
	public void AdjustMethodCalls(ref string line, string typeName, bool useTypeNameAsKey, bool isStaticContext, Dictionary<string, List<int>> adjustedPositions, bool isDeclaration)
	{
		// With no methods registered, no list can match, so the line is left as is.
		if (MethodsByTypeName.Count == 0)
			return;

		string listFullTypeName; // List full type name
		string calledWithName; // Called with name
		if (typeName.Length == 0)
		{
			if (ConversionContext.Instance.CurrentNamespace.Length > 0)
				listFullTypeName = ConversionContext.Instance.CurrentNamespace + ".Globals";
			else
				listFullTypeName = "Globals";

			calledWithName = "Globals";
		}
		else
		{
			if (useTypeNameAsKey)
				listFullTypeName = typeName;
			else
				listFullTypeName = ConversionContext.Instance.CurrentFullTypeName;

			calledWithName = typeName;
		}

		if (MethodsByTypeName.TryGetValue(listFullTypeName, out var methods))
		{
			foreach (var method in methods)
				method.AdjustCalls(ref line, calledWithName, isStaticContext, adjustedPositions, isDeclaration);
		}
	}

	/// <summary>
	/// Only runs inside a nested type, where both the full and qualified names contain a dot. The
	/// outer key is everything before the last dot, so "Ns.Outer.Inner" looks up methods of
	/// "Ns.Outer".
	/// </summary>
	public void AdjustOuterTypeMethodCalls(ref string line, string typeName, bool isStaticContext, Dictionary<string, List<int>> adjustedPositions, bool isDeclaration)
	{
		if (MethodsByTypeName.Count == 0)
			return;

		if (typeName.Length == 0)
			return;

		var currentTypeName = ConversionContext.Instance.CurrentFullTypeName;


		if (currentTypeName.IndexOf('.') > -1 && ConversionContext.Instance.CurrentQualifiedTypeName.IndexOf('.') > -1)
		{
			int i = currentTypeName.LastIndexOf('.');
			string listFullTypeName = currentTypeName.Substring(0, i);

			if (MethodsByTypeName.TryGetValue(listFullTypeName, out var methods))
			{
				foreach (var method in methods)
					method.AdjustOuterTypeCalls(ref line, listFullTypeName, typeName, isStaticContext, adjustedPositions, isDeclaration);
			}
		}
	}

	/// <summary>
	/// Makes up to three passes over the line: a `this(` constructor chain, a `base(` call, and
	/// every `new` expression. The first two stop at the first method that reports a change.
	/// </summary>
	public void AdjustSpecialCalls(ref string line, string typeName, List<BaseTypeInfo> baseTypes, bool isStaticContext, Dictionary<string, List<int>> adjustedPositions, bool isDeclaration)
	{
		string listFullTypeName; // List full type name
		string calledWithName; // Called with name
		if (typeName.Length == 0)
		{
			if (ConversionContext.Instance.CurrentNamespace.Length > 0)
				listFullTypeName = ConversionContext.Instance.CurrentNamespace + ".Globals";
			else
				listFullTypeName = "Globals";

			calledWithName = "Globals";
		}
		else
		{
			// Unlike AdjustMethodCalls, a non-empty typeName always uses the current full type
			// name as the key.
			listFullTypeName = ConversionContext.Instance.CurrentFullTypeName;
			calledWithName = typeName;
		}

		if (MethodsByTypeName.Count > 0)
		{
			// Only the first whole-word `this(` is located, and only active methods of the chosen
			// type are offered it.
			int i = TextSearch.IndexOfWord(line, Keywords.This + "(", 0, true);

			if (i > -1)
			{
				if (MethodsByTypeName.TryGetValue(listFullTypeName, out var methods))
				{
					foreach (var method in methods)
					{
						if (method.IsActive && method.AdjustThisCall(ref line, i, calledWithName, isStaticContext, adjustedPositions, isDeclaration))
							break;
					}
				}
			}
		}

		// Runs only outside declarations and when base types are supplied. Base constructors are
		// found in MethodsByName under the base type's name, since constructors are registered
		// with the type's own name. Every base type is tried with the position found here.
		if (!isDeclaration && this.MethodsByName.Count > 0 && baseTypes != null)
		{
			// Check for constructor invocations

			int i = TextSearch.IndexOfWord(line, Keywords.Base + "(", 0, true);

			if (i > -1)
			{
				foreach (var baseType in baseTypes) // Base types
				{
					if (this.MethodsByName.TryGetValue(baseType.Name, out var baseMethods))
					{
						foreach (var baseMethod in baseMethods)
						{
							if (baseMethod.IsActive && baseMethod.AdjustBaseCall(ref line, i, calledWithName, baseType.Arguments, isStaticContext, adjustedPositions, isDeclaration))
								break;
						}
					}
				}
			}
		}

		// For each `new`, the type name after it is read and every active method whose name equals
		// its unqualified form is considered. Private methods of other types are skipped. The
		// unqualified name is computed once per `new`, and the namespace match once per type key.
		if (!isDeclaration)
		{
			int position = -1;

			// Searching from position + 1 moves past the previous match, even if an adjustment
			// changed the line's length before it.
			while ((position = TextSearch.IndexOfWord(line, Keywords.New, position + 1, true)) > -1)
			{
				// Returning on cancel leaves the line only partly adjusted.
				if (App.CancelRequested)
					return;

				var typeStart = position + Keywords.New.Length;
				var fullTypeName = TypeNameParser.ReadTypeNameAt(line, typeStart);

				if (fullTypeName.Length > 0)
				{
					string unqualifiedTypeName = null;

					foreach (var key in MethodsByTypeName.Keys)
					{
						bool? typeMatches = null;

						bool adjusted = false;

						foreach (var method in MethodsByTypeName[key])
						{
							if (!method.IsActive)
								continue;

							if (method.IsPrivate && key != ConversionContext.Instance.CurrentFullTypeName)
								continue;

							if (unqualifiedTypeName == null)
								unqualifiedTypeName = TypeNames.GetUnqualifiedName(fullTypeName);

							if (unqualifiedTypeName != method.Name)
								continue;

							if (!typeMatches.HasValue)
								typeMatches = NamespaceResolver.IsSameType(fullTypeName, key);

							// The first method that reports a change ends the search over all type
							// keys for this `new`.
							if (typeMatches.Value && method.AdjustDeclaration(ref line, unqualifiedTypeName, typeStart, calledWithName, isStaticContext, adjustedPositions, isDeclaration))
							{
								adjusted = true;
								break;
							}
						}

						if (adjusted)
							break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Treats each identifier that follows a '.' as a possible call on another type. Methods
	/// declared in the current type are skipped. When a method reports a change, scanning resumes
	/// from the nameStart it hands back.
	/// </summary>
	public void AdjustExternalMethodCalls(ref string line, string typeName, bool isStaticContext, Dictionary<string, List<int>> adjustedPositions, bool isDeclaration)
	{
		if (this.MethodsByName.Count == 0)
			return;

		string listFullTypeName;
		// An empty typeName maps to plain "Globals" here, with no namespace prefix.
		if (typeName.Length == 0)
			listFullTypeName = "Globals";
		else
			listFullTypeName = typeName;

		// Check other types

		int i = -1;

		while ((i = TextSearch.IndexOfChar(line, '.', i + 1)) > -1)
		{
			if (App.CancelRequested)
				return;

			int nameStart = i + 1;

			var memberName = TypeNameParser.ReadIdentifierAt(line, nameStart);

			if (memberName.Length == 0)
				continue;

			if (this.MethodsByName.TryGetValue(memberName, out var methods))
			{
				foreach (var method in methods)
				{
					if (method.DeclaringTypeName == ConversionContext.Instance.CurrentFullTypeName)
						continue;

					if (method.AdjustExternalCall(ref line, ref nameStart, listFullTypeName, isStaticContext, adjustedPositions, isDeclaration))
					{
						i = nameStart;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Works out the converted name and checks it for conflicts. When the checker says to ignore
	/// the name, the proposed name is cleared before renaming. Each conflict is reported as a
	/// conversion note.
	/// </summary>
	public FieldEntry AddLocalVariable(string name, string declaredType, int scopeLevel, bool isPublic, bool isReadOnly, MemberKind kind, bool isExtern, string comment, string sourceFile, bool isPointer, bool isArray)
	{
		var unqualifiedTypeName = NameConverter.GetLocalName(name, isPointer);

		NameConflictChecker.CheckLocal(name, unqualifiedTypeName, out var conflict, out var ignoreName);

		if (ignoreName)
			unqualifiedTypeName = string.Empty;

		var newName = Options.Renaming.RenameLocal(name, unqualifiedTypeName, conflict != NameConflict.None);

		if (conflict != NameConflict.None)
			this.ReportNameConflict(name, conflict);

		var sourceInfo = new SourceInfo(declaredType, sourceFile);

		// A local is built as a non-member with empty type names, carrying its scope level so
		// RemoveLocalVariables can drop it later.
		var localVariable = new FieldEntry(name, false, "", "", false, false, declaredType, false, isPublic, isReadOnly, kind, scopeLevel, sourceFile, comment, isExtern, isPointer, sourceInfo, isArray, conflict, newName);

		// Redeclaring a name removes the earlier entry first, so the list keeps only the newest
		// declaration of each name.
		if (this.IsLocalVariableDeclared(name))
			LocalVariableHelper.RemoveByName(name, this.LocalVariables);

		this.LocalVariables.Add(localVariable);

		return localVariable;
	}

	/// <summary>
	/// Chooses the keys for a field. Local type members use typeName for both keys and are left out
	/// of FieldsByTypeName. An empty typeName makes the field global under the namespace-prefixed
	/// "Globals". Otherwise the key is the current full type name, so nested types keep their full
	/// path.
	/// </summary>
	public FieldEntry AddField(string name, bool isStatic, bool isConst, string typeName, string declaredType, bool isGlobal, bool isPublic, bool isReadOnly, MemberKind kind, bool isExtern, string comment, int lineNumber, string sourceFile, bool isPointer, bool isArray, bool isLocalTypeMember, SourceInfo sourceInfo = null)
	{
		var unqualifiedTypeName = NameConverter.GetFieldName(name, isPointer, isStatic);

		NameConflictChecker.CheckField(name, unqualifiedTypeName, isStatic, typeName, out var conflict, out var ignoreName);

		if (ignoreName)
			unqualifiedTypeName = string.Empty;

		string listMemberName;
		string listFullTypeName;

		if (isLocalTypeMember)
		{
			listMemberName = typeName;
			listFullTypeName = listMemberName;
		}
		else if (typeName.Length == 0)
		{
			listMemberName = "Globals";

			if (ConversionContext.Instance.CurrentNamespace.Length > 0)
				listFullTypeName = ConversionContext.Instance.CurrentNamespace + "." + listMemberName;
			else
				listFullTypeName = listMemberName;

			isGlobal = true;
		}
		else
		{
			listMemberName = typeName;
			listFullTypeName = ConversionContext.Instance.CurrentFullTypeName;
		}

		var newName = Options.Renaming.RenameField(name, unqualifiedTypeName, isStatic, conflict != NameConflict.None);

		if (sourceInfo == null)
			sourceInfo = new SourceInfo(declaredType, sourceFile);

		var field = new FieldEntry(name, true, listMemberName, listFullTypeName, isStatic, isConst, declaredType, isGlobal, isPublic, isReadOnly, kind, 0, sourceFile, comment, isExtern, isPointer, sourceInfo, isArray, conflict, newName);

		if (!isLocalTypeMember)
		{
			if (!this.FieldsByTypeName.ContainsKey(listFullTypeName))
				this.FieldsByTypeName.Add(listFullTypeName, new List<FieldEntry>());

			this.FieldsByTypeName[listFullTypeName].Add(field);
		}

		// Only instance, non-const fields are indexed by name, so AdjustExternalFieldReferences
		// never considers static or const fields.
		if (!isStatic && !isConst)
		{
			if (this.FieldsByName.TryGetValue(name, out var fields))
				fields.Add(field);
			else
				this.FieldsByName.Add(name, new List<FieldEntry> { field });
		}

		// The name `this` is not added to the current type's member names.
		if (name != Keywords.This)
		{
			if (this.CurrentTypeInfo is TypeInfo currentTypeInfo)
				currentTypeInfo.AddMemberName(name, declaredType, lineNumber);
		}

		return field;
	}

	/// <summary>
	/// Empty names are ignored. The member is stored with the enum's full name both as its key and
	/// as its declared type, and it is always indexed by name, unlike static fields.
	/// </summary>
	public void AddEnumMember(string name, string memberName, string enumFullName)
	{
		if (name.Length == 0)
			return;

		string newName;
		NameConverter.GetEnumMemberName(name, out newName);

		// The enum's TypeInfo is updated only when FindTypeInfo finds it; the field entries are
		// added either way.
		var enumTypeInfo = this.FindTypeInfo(enumFullName, 0);

		if (enumTypeInfo != null)
			enumTypeInfo.AddMember(name, false, CodeOrigin.UserCode, false);

		var enumMember = new FieldEntry(name, true, memberName, enumFullName, false, false, enumFullName, true, false, false, MemberKind.EnumType, 0, "", "", false, false, new SourceInfo(), false, NameConflict.None, newName);

		if (!this.FieldsByTypeName.ContainsKey(enumFullName))
			this.FieldsByTypeName.Add(enumFullName, new List<FieldEntry>());

		this.FieldsByTypeName[enumFullName].Add(enumMember);

		if (this.FieldsByName.TryGetValue(name, out var fields))
			fields.Add(enumMember);
		else
			this.FieldsByName.Add(name, new List<FieldEntry> { enumMember });
	}

	/// <summary>
	/// A method named like its type counts as a constructor. Global constructors are dropped
	/// entirely; others mark the current type as having a constructor.
	/// </summary>
	public void AddMethod(string name, string typeName, bool isStatic, bool isOverride, bool isGlobal, int startLine, int endLine, List<ParameterEntry> parameters, bool isVirtual, bool isAbstract, bool isUnnamed, string returnType, string sourceFile, string comment, MemberKind kind, bool isConst, bool isExtern, bool isInline, bool isDelegate, SourceInfo sourceInfo, string alias, bool isOperator, bool isTemplate, bool ignoreOverloads)
	{
		var isConstructor = name == typeName;

		if (isConstructor)
		{
			if (isGlobal)
				return;

			if (this.CurrentTypeInfo is TypeInfo currentTypeInfo)
				currentTypeInfo.MarkHasConstructor();
		}

		// Overload detection is skipped for static methods, constructors and operators, which are
		// never marked as overloads.
		bool isOverload = !isStatic && !isConstructor && !isOperator && NameConflictChecker.IsOverload(name, parameters, ignoreOverloads);

		var unqualifiedTypeName = string.Empty;
		NameConflict conflict = NameConflict.None;

		// Unnamed methods and constructors skip the name checks, so they keep an empty proposed
		// name and no conflict.
		if (isUnnamed || isConstructor)
		{
		}
		else
		{
			unqualifiedTypeName = NameConverter.GetMethodName(name, isStatic);

			NameConflictChecker.CheckMethod(name, unqualifiedTypeName, isStatic, isOverload, isOperator, parameters, typeName, out conflict, out bool ignoreName);

			if (ignoreName)
				unqualifiedTypeName = string.Empty;
		}

		string listFullTypeName;
		string listKey;

		// Delegates are keyed by typeName and are kept out of MethodsByTypeName, but they can
		// still be indexed by name below.
		if (isDelegate)
		{
			listFullTypeName = typeName;
			listKey = listFullTypeName;
		}
		else if (typeName.Length == 0)
		{
			listFullTypeName = "Globals";

			if (ConversionContext.Instance.CurrentNamespace.Length > 0)
				listKey = ConversionContext.Instance.CurrentNamespace + "." + listFullTypeName;
			else
				listKey = listFullTypeName;

			isGlobal = true;
		}
		else
		{
			listFullTypeName = typeName;
			listKey = ConversionContext.Instance.CurrentFullTypeName;
		}

		var newName = Options.Renaming.RenameMethod(name, unqualifiedTypeName, isStatic, conflict != NameConflict.None);

		if (sourceInfo == null)
			sourceInfo = new SourceInfo(returnType, sourceFile);

		var method = new MethodEntry(name, listFullTypeName, listKey, isStatic, isOverride, isGlobal, startLine, endLine, parameters, isVirtual, isAbstract, isUnnamed, returnType, sourceFile, comment, kind, isConst, isExtern, sourceInfo, isInline, conflict, newName, isOverload, isOperator, isTemplate);

		if (!isDelegate)
		{
			// The overload tracker runs before the method joins its type's list.
			OverloadTracker.Register(method, this.MethodsByTypeName);

			if (!this.MethodsByTypeName.ContainsKey(listKey))
				this.MethodsByTypeName.Add(listKey, new List<MethodEntry>());

			this.MethodsByTypeName[listKey].Add(method);
		}

		// Only non-static, non-override methods are indexed by name. With an alias, a copy under
		// the alias, sharing the new name and the other details, joins the type list and the name
		// index in place of the original.
		if (!isStatic && !isOverride)
		{
			if (alias.Length > 0)
			{
				var aliasMethod = new MethodEntry(alias, listFullTypeName, listKey, isStatic, isOverride, isGlobal, startLine, endLine, parameters, isVirtual, isAbstract, isUnnamed, returnType, sourceFile, comment, kind, isConst, isExtern, sourceInfo, isInline, conflict, newName, isOverload, isOperator, isTemplate);

				if (!this.MethodsByTypeName.ContainsKey(listKey))
					this.MethodsByTypeName.Add(listKey, new List<MethodEntry>());

				this.MethodsByTypeName[listKey].Add(aliasMethod);

				if (this.MethodsByName.TryGetValue(alias, out var aliasMethods))
					aliasMethods.Add(aliasMethod);
				else
					this.MethodsByName.Add(alias, new List<MethodEntry> { aliasMethod });
			}
			else
			{
				if (this.MethodsByName.TryGetValue(name, out var methods))
					methods.Add(method);
				else
					this.MethodsByName.Add(name, new List<MethodEntry> { method });
			}
		}
	}

	/// <summary>
	/// Empties both private collections and then the members held by the base registry.
	/// </summary>
	public void Reset()
	{
		this._reservedNames.Clear();

		this._instanceFieldInitializers.Clear();

		this.ClearMembers();
	}

	/// <summary>
	/// Removal of locals belonging to the given scope level is handled by LocalVariableHelper.
	/// </summary>
	public void RemoveLocalVariables(int scopeLevel)
	{
		LocalVariableHelper.RemoveFromScope(scopeLevel, this.LocalVariables);
	}

	public void ClearLocalVariables()
	{
		this.LocalVariables.Clear();
	}

	public void AddReservedName(string name)
	{
		this._reservedNames.Add(name);
	}

	/// <summary>
	/// Does nothing when names keep their case. The key joins the current type and the nested name,
	/// so "Ns.Outer" with "Inner" becomes "Ns.Outer.Inner", and each field adjusts with an empty
	/// caller name as a non-static, non-declaration use.
	/// </summary>
	public void AdjustNestedTypeFieldReferences(ref string line, string nestedTypeName)
	{
		if (this.FieldsByTypeName.Count == 0)
			return;

		if (NameConverter.CaseOption == NameCaseOption.None)
			return;

		string listKey;
		string currentTypeName = ConversionContext.Instance.CurrentFullTypeName;

		if (currentTypeName.Length == 0)
			listKey = nestedTypeName;
		else
			listKey = currentTypeName + "." + nestedTypeName;

		if (this.FieldsByTypeName.TryGetValue(listKey, out var fields))
		{
			foreach (var field in fields)
				field.AdjustReferences(ref line, "", false, false);
		}
	}

	/// <summary>
	/// Uses the same key and caller-name rules as AdjustMethodCalls and hands the line to every
	/// field of that type.
	/// </summary>
	public void AdjustFieldReferences(ref string line, string typeName, bool useTypeNameAsKey, bool isStaticContext, bool isDeclaration)
	{
		if (this.FieldsByTypeName.Count == 0)
			return;

		string listFullTypeName;

		if (typeName.Length == 0)
		{
			if (ConversionContext.Instance.CurrentNamespace.Length > 0)
				listFullTypeName = ConversionContext.Instance.CurrentNamespace + ".Globals";
			else
				listFullTypeName = "Globals";
		}
		else if (useTypeNameAsKey)
			listFullTypeName = typeName;
		else
			listFullTypeName = ConversionContext.Instance.CurrentFullTypeName;

		string calledWithName;

		if (typeName.Length == 0)
			calledWithName = "Globals";
		else
			calledWithName = typeName;

		if (this.FieldsByTypeName.TryGetValue(listFullTypeName, out var fields))
		{
			foreach (var field in fields)
				field.AdjustReferences(ref line, calledWithName, isStaticContext, isDeclaration);
		}
	}

	/// <summary>
	/// Mirrors AdjustOuterTypeMethodCalls for fields: inside a nested type, every field of the
	/// enclosing type gets a chance to rewrite the line.
	/// </summary>
	public void AdjustOuterTypeFieldReferences(ref string line, string typeName, bool isStaticContext, bool isDeclaration)
	{
		if (this.FieldsByTypeName.Count == 0)
			return;

		if (typeName.Length == 0)
			return;

		var currentTypeName = ConversionContext.Instance.CurrentFullTypeName;


		if (currentTypeName.IndexOf('.') > -1 && ConversionContext.Instance.CurrentQualifiedTypeName.IndexOf('.') > -1)
		{
			int i = currentTypeName.LastIndexOf('.');
			string outerTypeName = currentTypeName.Substring(0, i);

			if (this.FieldsByTypeName.TryGetValue(outerTypeName, out var fields))
			{
				foreach (var field in fields)
					field.AdjustOuterTypeReferences(ref line, outerTypeName, typeName, isStaticContext, isDeclaration);
			}
		}
	}

	/// <summary>
	/// Every tracked local, in declaration order, may rewrite the line.
	/// </summary>
	public void AdjustLocalVariableReferences(ref string line, string typeName, bool isStaticContext, bool isDeclaration)
	{
		foreach (var localVariable in this.LocalVariables)
			localVariable.AdjustLocalReferences(ref line, typeName, isStaticContext, isDeclaration);
	}

	/// <summary>
	/// Mirrors AdjustExternalMethodCalls for fields, skipping fields declared in the current type
	/// and resuming after each change at the returned nameStart.
	/// </summary>
	public void AdjustExternalFieldReferences(ref string line, string typeName, bool isStaticContext, bool isDeclaration)
	{
		if (this.FieldsByName.Count == 0)
			return;

		string listMemberName;
		if (typeName.Length == 0)
			listMemberName = "Globals";
		else
			listMemberName = typeName;

		// Check other types:

		int i = -1;

		while ((i = TextSearch.IndexOfChar(line, '.', i + 1)) > -1)
		{
			if (App.CancelRequested)
				return;

			int nameStart = i + 1;

			var memberName = TypeNameParser.ReadIdentifierAt(line, nameStart);

			if (memberName.Length == 0)
				continue;

			if (this.FieldsByName.TryGetValue(memberName, out var fields))
			{
				foreach (var field in fields)
				{
					if (field.DeclaringTypeName == ConversionContext.Instance.CurrentFullTypeName)
						continue;

					if (field.AdjustExternalReference(ref line, ref nameStart, listMemberName, isStaticContext, isDeclaration))
					{
						i = nameStart;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Only four conflict kinds produce a note; any other value adds nothing.
	/// </summary>
	public void ReportNameConflict(string name, NameConflict conflict)
	{
		switch (conflict)
		{
			case NameConflict.MemberSameNameAsEnclosingType:
				ConversionNotes.Add(NoteKind.MembersCannotBeNamedSameAsEnclosingType);
				break;
			case NameConflict.MemberNamedSameAsNestedType:
				ConversionNotes.Add(NoteKind.MemberNamedSameAsNestedType);
				break;
			case NameConflict.FieldSameNameAsClassMethod:
				ConversionNotes.Add(NoteKind.FieldNameConflictsWithMethodName);
				break;
			case NameConflict.MethodSameNameAsChangedMethodName:
				ConversionNotes.Add(NoteKind.MethodNameConflictsWithOtherMethodName);
				break;
		}
	}

	public void ParseMemberName(string text, out string typeName, out string memberName, out string suffix)
	{
		this.SplitMemberName(text, out typeName, out memberName, out suffix);
	}

	public List<string> GetCurrentTypeFieldNames()
	{
		return this.GetFieldNames(ConversionContext.Instance.CurrentFullTypeName);
	}

	public List<string> GetCurrentTypeMethodNames()
	{
		return this.GetMethodNames(ConversionContext.Instance.CurrentFullTypeName);
	}

	/// <summary>
	/// The private constructor makes this the only instance, so all callers share one set of
	/// registered members.
	/// </summary>
	public static readonly CSharpMemberRegistry Instance = new CSharpMemberRegistry();

	private CSharpMemberRegistry()
	{
	}
}
