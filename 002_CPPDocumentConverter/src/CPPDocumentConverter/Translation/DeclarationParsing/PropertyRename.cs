/*
 * Decides whether a proposed type or member name collides with names already recorded in the
 * shared name tables. For members it also decides whether an earlier recorded name or method
 * dependency should be reverted or given a rename reason. Each check reports through two out
 * parameters: nameIsTaken when a non-empty newName cannot be used, or renameReason when the
 * current name (empty newName) must itself change. The member checks read the enclosing type from
 * NestedTypeAndFieldConverter.Instance and query MemberNameTables.Instance and
 * FieldAndMethodUniqueNameTable, so the converter must already be positioned on the current
 * declaration. Some paths change table entries through Revert or SetRenameReason.
 */
using System;
using System.Collections.Generic;

using CPPDocumentConverter.Settings;
using CPPDocumentConverter.Translation.NameTables;

namespace CPPDocumentConverter.Translation.DeclarationParsing
{
	internal class PropertyRename
	{
		private static bool IsMemberNameEqualToEnclosingType(string name)
		{
			string enclosingTypeName = NestedTypeAndFieldConverter.Instance.CurrentEnclosingTypeName();
			if (enclosingTypeName.Length == 0)
				return false;
			string temp;
			if (!FieldAndMethodUniqueNameTable.GetOriginalName(enclosingTypeName, out temp))
				temp = enclosingTypeName;
			if (temp.Length > 0 && name.TrimStart('@') == temp.TrimStart('@'))
				return true;
			return false;
		}
		/// <summary>
		/// True only when fullEnclosingTypeOrNamespace + '.' + name is a known nested type, e.g.
		/// "Outer" and "Node" probe "Outer.Node". It must also still match its original
		/// unique-table name, ignoring leading '@'.
		/// </summary>
		private static bool IsMemberNameEqualToNestedTypeName(string name, string fullEnclosingTypeOrNamespace)
		{
			if (MemberNameTables.Instance.ContainsNestedTypeName(fullEnclosingTypeOrNamespace + '.' + name))
			{
				string originalnestedtypename, originalname;
				if (FieldAndMethodUniqueNameTable.GetOriginalName(name, out originalname))
					originalnestedtypename = originalname;
				else
					originalnestedtypename = name;
				if (name.TrimStart('@') == originalnestedtypename.TrimStart('@'))
					return true;
			}

			return false;
		}
		/// <summary>
		/// Returns true when skipMethodDecls is set or the function-pointer lookup for fieldName in
		/// the current enclosing type and namespace succeeds. The two out flags from that lookup
		/// and methodDeclarations are not used.
		/// </summary>
		public static bool MethodNameCanBeChanged(string fieldName, List<VariableDeclaration> methodDeclarations, bool skipMethodDecls)
		{
			if (skipMethodDecls)
				return true;

			bool methodIsReferencedViaFunctionPointer, methodIsNotReferencedViaFunctionPointer;
			if (MemberNameTables.Instance.IsReferencedViaFunctionPointer(
				fieldName, NestedTypeAndFieldConverter.Instance.FullEnclosingTypeName, NestedTypeAndFieldConverter.Instance.EnclosingNamespace,
				out methodIsReferencedViaFunctionPointer, out methodIsNotReferencedViaFunctionPointer))
				return true;
			return false;
		}
		/// <summary>
		/// Only a non-empty newName is checked; it is taken if it is already a type name, a member
		/// of typeName, or a created field or method name. renameReason always stays None.
		/// </summary>
		public static void CheckTypeRename(string typeName, string newName, out RenameReasons renameReason, out bool nameIsTaken)
		{
			nameIsTaken = false;
			renameReason = RenameReasons.None;

			if (newName.Length > 0)
			{
				if (MemberNameTables.Instance.IsTypeName(newName))
				{
					nameIsTaken = true;
					return;
				}
				if (MemberNameTables.Instance.IsMemberOfType(typeName, newName))
				{
					nameIsTaken = true;
					return;
				}
				if (MemberNameTables.Instance.FieldNameWasCreated(newName))
				{
					nameIsTaken = true;
					return;
				}
				if (MemberNameTables.Instance.MethodOrFieldNameWasCreated(newName))
					nameIsTaken = true;
			}
		}
		/// <summary>
		/// With a non-empty newName it decides whether that proposed method name can be used; with
		/// an empty newName it decides whether memberName itself must be renamed. nameIsFixed stops
		/// a conflicting entry from being adjusted; callerWillBeChanged or passIsStopping let the
		/// conflicting entry be changed instead of rejecting the name.
		/// </summary>
		public static void RemoveMethodDependencyOnRename(string memberName, string newName, bool nameIsFixed, bool callerWillBeChanged,
			bool passIsStopping, List<VariableDeclaration> methodDeclarations, string fullEnclosingTypeOrNamespace, out RenameReasons renameReason, out bool nameIsTaken)
		{
			renameReason = RenameReasons.None;
			nameIsTaken = false;

			if (newName.Length > 0)
			{
				// When App.KeepMemberNames is set, matching the enclosing type name does not
				// reject newName.
				if (!App.KeepMemberNames && IsMemberNameEqualToEnclosingType(newName))
				{
					nameIsTaken = true;
					return;
				}
				if (IsMemberNameEqualToNestedTypeName(newName, fullEnclosingTypeOrNamespace))
				{
					nameIsTaken = true;
					return;
				}

				CreatedName createdName;
				MethodDependency methodDependency;
				// A commented-out call only matters when its declaration is in methodDeclarations;
				// otherwise the method ends with nameIsTaken false.
				if (MemberNameTables.Instance.MethodNameHasCommentedOutCall(newName, out methodDependency))
				{
					if (MemberNameTables.Instance.ContainsDeclaration(methodDeclarations, methodDependency.Declaration))
					{
						if (nameIsFixed)
						{
							nameIsTaken = true;
							return;
						}
						if (callerWillBeChanged | passIsStopping)
						{
							// The dependency gets a rename reason only if its caller is neither
							// changed nor inaccessible; otherwise the method ends with nameIsTaken
							// false.
							if (!methodDependency.CallerIsChanged && !methodDependency.CallerIsInaccessible)
							{
								methodDependency.SetRenameReason(RenameReasons.MethodSameNameAsChangedMethodName);
								return;
							}
						}
						else
						{
							nameIsTaken = true;
							return;
						}
					}
				}
				else
				{
					// A created field with this name: a fixed name is rejected, otherwise when
					// callers change the field is marked to be renamed.
					if (MemberNameTables.Instance.FieldNameWasCreated(newName, out createdName))
					{
						if (nameIsFixed)
						{
							nameIsTaken = true;
							return;
						}
						if (callerWillBeChanged | passIsStopping)
						{
							createdName.SetRenameReason(RenameReasons.FieldSameNameAsClassMethod);
							return;
						}
						nameIsTaken = true;
						return;
					}
					if (MemberNameTables.Instance.MethodOrFieldNameWasCreated(newName, out createdName))
					{
						// A created name is reverted unless newName is fixed and that entry is no
						// longer pending.
						if (nameIsFixed && !createdName.IsPending)
						{
							nameIsTaken = true;
							return;
						}
						createdName.Revert();
						return;
					}
					// The memberName check skips a dependency that belongs to the member being
					// renamed.
					if (MemberNameTables.Instance.MethodNameNotAssociatedWithMethodDependency(newName, out methodDependency)
						&& memberName != methodDependency.Name
						&& MemberNameTables.Instance.ContainsDeclaration(methodDeclarations, methodDependency.Declaration))
					{
						if (nameIsFixed)
						{
							nameIsTaken = true;
							return;
						}
						if (callerWillBeChanged | passIsStopping)
						{
							if (!methodDependency.CallerIsChanged && !methodDependency.CallerIsInaccessible)
							{
								methodDependency.Revert();
								return;
							}
						}
						else
						{
							nameIsTaken = true;
							return;
						}
					}
				}
			}
			else
			{
				// Empty newName: report why memberName needs a new name, or release table entries
				// that would conflict with it.
				if (IsMemberNameEqualToEnclosingType(memberName))
				{
					renameReason = RenameReasons.MemberSameNameAsEnclosingType;
					return;
				}
				if (IsMemberNameEqualToNestedTypeName(memberName, fullEnclosingTypeOrNamespace))
				{
					renameReason = RenameReasons.MemberNamedSameAsNestedType;
					return;
				}

				CreatedName declaration;
				// With App.KeepMemberNames set, a recorded created name is left in place.
				if (!App.KeepMemberNames && MemberNameTables.Instance.MethodOrFieldNameWasCreated(memberName, out declaration))
				{
					declaration.Revert();
					return;
				}

				MethodDependency oldMethod;
				if (MemberNameTables.Instance.MethodNameNotAssociatedWithMethodDependency(memberName, out oldMethod)
					&& MemberNameTables.Instance.ContainsDeclaration(methodDeclarations, oldMethod.Declaration))
				{
					// A pending dependency is reverted whatever its caller state.
					if (oldMethod.IsPending)
					{
						oldMethod.Revert();
						return;
					}
					if (callerWillBeChanged | passIsStopping)
					{
						if (!oldMethod.CallerIsChanged && !oldMethod.CallerIsInaccessible)
						{
							oldMethod.Revert();
							return;
						}
					}
					else
					{
						// Without caller changes, a changed or inaccessible caller forces this
						// member to be renamed; otherwise the dependency is reverted and
						// renameReason stays None.
						if (oldMethod.CallerIsChanged || oldMethod.CallerIsInaccessible)
						{
							renameReason = RenameReasons.MethodSameNameAsChangedMethodName;
							return;
						}
						oldMethod.Revert();
					}
				}
			}
		}
		/// <summary>
		/// Same two modes as RemoveMethodDependencyOnRename, but for fields and without caller
		/// handling. Only a non-fixed, pending created name is reverted; other conflicts reject
		/// newName.
		/// </summary>
		public static void CheckFieldRename(string fieldName, string newName, bool nameIsFixed, string fullEnclosingTypeOrNamespace,
			out RenameReasons renameReason, out bool nameIsTaken)
		{
			renameReason = RenameReasons.None;
			nameIsTaken = false;

			if (newName.Length > 0)
			{
				if (!App.KeepMemberNames && IsMemberNameEqualToEnclosingType(newName))
				{
					nameIsTaken = true;
					return;
				}
				if (IsMemberNameEqualToNestedTypeName(newName, fullEnclosingTypeOrNamespace))
				{
					nameIsTaken = true;
					return;
				}
				if (MemberNameTables.Instance.FieldNameWasCreated(newName))
				{
					nameIsTaken = true;
					return;
				}
				// With App.KeepMemberNames set, commented-out calls and unassociated method names
				// do not block a field name.
				if (!App.KeepMemberNames && MemberNameTables.Instance.MethodNameHasCommentedOutCall(newName))
				{
					nameIsTaken = true;
					return;
				}

				CreatedName createdName;
				if (MemberNameTables.Instance.MethodOrFieldNameWasCreated(newName, out createdName))
				{
					if (!nameIsFixed && createdName.IsPending)
					{
						createdName.Revert();
						return;
					}
					nameIsTaken = true;
					return;
				}
				if (!App.KeepMemberNames && MemberNameTables.Instance.MethodNameNotAssociatedWithMethodDependency(newName))
				{
					nameIsTaken = true;
					return;
				}
			}
			else
			{
				if (IsMemberNameEqualToEnclosingType(fieldName))
				{
					renameReason = RenameReasons.MemberSameNameAsEnclosingType;
					return;
				}
				if (IsMemberNameEqualToNestedTypeName(fieldName, fullEnclosingTypeOrNamespace))
				{
					renameReason = RenameReasons.MemberNamedSameAsNestedType;
					return;
				}

				CreatedName declaration;
				// Unlike the method check, this revert is not gated by App.KeepMemberNames.
				if (MemberNameTables.Instance.MethodOrFieldNameWasCreated(fieldName, out declaration))
				{
					declaration.Revert();
					return;
				}

				MethodDependency oldMethod;
				// A method name with no dependency forces the field to be renamed when its caller
				// is changed or inaccessible; otherwise the method entry is reverted.
				if (MemberNameTables.Instance.MethodNameNotAssociatedWithMethodDependency(fieldName, out oldMethod))
				{
					if (oldMethod.CallerIsChanged || oldMethod.CallerIsInaccessible)
					{
						renameReason = RenameReasons.FieldSameNameAsClassMethod;
						return;
					}
					oldMethod.Revert();
				}
			}
		}
	}
}
