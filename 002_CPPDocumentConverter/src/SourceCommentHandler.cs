/*
 * Decides what happens when a converted method or field name, or an unchanged one, clashes with
 * another name in the class being converted, using the shared ClassContext and ClassMemberMap
 * singletons. When a new name is given, a clash mostly sets ChangeComments. In some cases it
 * instead flags an issue on, or keeps the original name of, the member it clashes with. With no
 * new name, a clash either returns a CodeConversionIssue for the caller to print or makes a
 * pending rename of the other member keep its original name. Checks run in a fixed order and the
 * first match ends the method.
 */
using System;
using System.Collections.Generic;

internal class SourceCommentHandler
{

	/// <summary>
	/// Compares the name with the current class name after type parameters are removed, ignoring
	/// leading '@' on both. This returns false when there is no current class.
	/// </summary>
	private static bool SameNameAsEnclosingType(string Name)
	{
		var CurrentClassName = ClassContext.Instance.CurrentClassName();
		if (CurrentClassName.Length == 0)
		{
			return false;
		}

		string ClassNameNoTypeParameters;
		TypeHelper.RemoveTypeParameters(CurrentClassName, out ClassNameNoTypeParameters);
		if (ClassNameNoTypeParameters.Length > 0 && Name.TrimStart(new char[] { '@' }) == ClassNameNoTypeParameters.TrimStart(new char[] { '@' }))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Requires "EnclosingClassName.Name" to be a known nested class. It then returns true only if
	/// removing type parameters from Name leaves it unchanged, ignoring leading '@'.
	/// </summary>
	private static bool NestedTypeSameName(string Name, string EnclosingClassName)
	{
		if (ClassMemberMap.Instance.TypeIsANestedClass(EnclosingClassName + "." + Name))
		{
			string NameNoTypeParameters;
			string StrippedName;
			if (TypeHelper.RemoveTypeParameters(Name, out StrippedName))
			{
				NameNoTypeParameters = StrippedName;
			}
			else
			{
				NameNoTypeParameters = Name;
			}

			if (Name.TrimStart(new char[] { '@' }) == NameNoTypeParameters.TrimStart(new char[] { '@' }))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true if the name was used before, or if it matches a member of the current class
	/// given the current parameter list.
	/// </summary>
	public static bool NameCanBeChanged(string Name, List<ParameterInfo> Parameters, bool PreviouslyUsed)
	{
		if (PreviouslyUsed)
		{
			return true;
		}

		if (ClassMemberMap.Instance.MemberFoundInClass(Name, ClassContext.Instance.CurrentClassInfo, ClassContext.Instance.CurrentParametersList, out _, out _))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// PrintComment is always None here. ChangeComments becomes true on the first of four checks
	/// that finds NewName already in use: as a type, as a clash within the class, as a field, or as
	/// a field already renamed to it.
	/// </summary>
	public static void NameConflictCheckForTypeChanged(string Name, string NewName, out CodeConversionIssue PrintComment, out bool ChangeComments)
	{
		ChangeComments = false;
		PrintComment = CodeConversionIssue.None;

		if (NewName.Length > 0)
		{
			if (ClassMemberMap.Instance.TypeNameExists(NewName))
			{
				ChangeComments = true;
				return;
			}
			if (ClassMemberMap.Instance.NameClashInClass(Name, NewName))
			{
				ChangeComments = true;
				return;
			}
			if (ClassMemberMap.Instance.GetFieldInfo(NewName))
			{
				ChangeComments = true;
				return;
			}
			if (ClassMemberMap.Instance.FieldChangedSameNameAlreadyUsed(NewName))
			{
				ChangeComments = true;
			}
		}
	}

	/// <summary>
	/// For a new name, this checks the enclosing type (not for C++ sources), nested types, existing
	/// methods with matching parameters, existing fields, then pending field and method renames.
	/// Where the change comes only from a namespace, class or casing difference, the other member
	/// is flagged or keeps its name rather than setting ChangeComments.
	/// </summary>
	public static void NameConflictCheckForMethodChanged(string Name, string NewName, bool PreviouslyUsed, bool ChangeDueToNamespaceOrClass, bool ChangeDueToCasingDifference, List<ParameterInfo> Parameters, string ClassName, out CodeConversionIssue PrintComment, out bool ChangeComments)
	{
		PrintComment = CodeConversionIssue.None;
		ChangeComments = false;

		if (NewName.Length > 0)
		{
			if (!App.IsCPlusPlus && SameNameAsEnclosingType(NewName))
			{
				ChangeComments = true;
				return;
			}
			if (NestedTypeSameName(NewName, ClassName))
			{
				ChangeComments = true;
				return;
			}

			// non-changed methods:
			if (ClassMemberMap.Instance.GetMethodInfo(NewName, out var MethodInfo))
			{
				if (ClassMemberMap.Instance.ParameterListsMatch(Parameters, MethodInfo.ParameterList))
				{
					if (PreviouslyUsed)
					{
						ChangeComments = true;
						return;
					}
					if (ChangeDueToNamespaceOrClass || ChangeDueToCasingDifference)
					{
						if (!MethodInfo.NameChanged && !MethodInfo.NameChangeQueued)
						{
							MethodInfo.FlagIssue(CodeConversionIssue.MethodSameNameAsChangedMethodName);
							return;
						}
					}
					else
					{
						ChangeComments = true;
						return;
					}
				}
			}
			else
			{
				// non-changed fields:
				if (ClassMemberMap.Instance.GetFieldInfo(NewName, out var FieldInfo))
				{
					if (PreviouslyUsed)
					{
						ChangeComments = true;
						return;
					}
					if (ChangeDueToNamespaceOrClass || ChangeDueToCasingDifference)
					{
						FieldInfo.FlagIssue(CodeConversionIssue.FieldSameNameAsClassMethod);
						return;
					}
					ChangeComments = true;
					return;
				}
				// fields to be changed:
				if (ClassMemberMap.Instance.FieldChangedSameNameAlreadyUsed(NewName, out FieldInfo))
				{
					if (PreviouslyUsed && !FieldInfo.RetainedOriginalName)
					{
						ChangeComments = true;
						return;
					}
					FieldInfo.RetainOriginalName();
					return;
				}
				// methods to be changed:
				if (ClassMemberMap.Instance.MethodChangedSameNameAlreadyUsed(NewName, out MethodInfo) && Name != MethodInfo.Name && ClassMemberMap.Instance.ParameterListsMatch(Parameters, MethodInfo.ParameterList))
				{
					if (PreviouslyUsed)
					{
						ChangeComments = true;
						return;
					}
					if (ChangeDueToNamespaceOrClass || ChangeDueToCasingDifference)
					{
						if (!MethodInfo.NameChanged && !MethodInfo.NameChangeQueued)
						{
							MethodInfo.RetainOriginalName();
							return;
						}
					}
					else
					{
						ChangeComments = true;
						return;
					}
				}
			}
		}
		else
		{
			// With no new name, a match with the enclosing type or a nested type yields an issue
			// to print. Otherwise any pending rename of another member to this same name is
			// cancelled through RetainOriginalName, or is reported when that method is already
			// renamed.
			if (SameNameAsEnclosingType(Name))
			{
				PrintComment = CodeConversionIssue.MemberSameNameAsEnclosingType;
				return;
			}
			if (NestedTypeSameName(Name, ClassName))
			{
				PrintComment = CodeConversionIssue.MemberNamedSameAsNestedType;
				return;
			}

			// fields to be changed:
			if (!App.IsCPlusPlus && ClassMemberMap.Instance.FieldChangedSameNameAlreadyUsed(Name, out var FieldInfo))
			{
				FieldInfo.RetainOriginalName();
				return;
			}
			// methods to be changed:
			if (ClassMemberMap.Instance.MethodChangedSameNameAlreadyUsed(Name, out var MethodInfo) && ClassMemberMap.Instance.ParameterListsMatch(Parameters, MethodInfo.ParameterList))
			{
				if (MethodInfo.RetainedOriginalName)
				{
					MethodInfo.RetainOriginalName();
					return;
				}
				if (ChangeDueToNamespaceOrClass || ChangeDueToCasingDifference)
				{
					if (!MethodInfo.NameChanged && !MethodInfo.NameChangeQueued)
					{
						MethodInfo.RetainOriginalName();
						return;
					}
				}
				else
				{
					if (MethodInfo.NameChanged || MethodInfo.NameChangeQueued)
					{
						PrintComment = CodeConversionIssue.MethodSameNameAsChangedMethodName;
						return;
					}
					MethodInfo.RetainOriginalName();
				}
			}
		}
	}


	/// <summary>
	/// Follows the same pattern as the method check, but here every clash with an unchanged field,
	/// a method, or a pending method rename sets ChangeComments. Method clashes are ignored for C++
	/// sources.
	/// </summary>
	public static void NameConflictCheckForFieldChanged(string Name, string NewName, bool PreviouslyUsed, string ClassName, out CodeConversionIssue PrintComment, out bool ChangeComments)
	{
		PrintComment = CodeConversionIssue.None;
		ChangeComments = false;

		if (NewName.Length > 0)
		{
			if (!App.IsCPlusPlus && SameNameAsEnclosingType(NewName))
			{
				ChangeComments = true;
				return;
			}
			if (NestedTypeSameName(NewName, ClassName))
			{
				ChangeComments = true;
				return;
			}

			// non-changed fields:
			if (ClassMemberMap.Instance.GetFieldInfo(NewName))
			{
				ChangeComments = true;
				return;
			}
			// non-changed methods:
			if (!App.IsCPlusPlus && ClassMemberMap.Instance.GetMethodInfo(NewName))
			{
				ChangeComments = true;
				return;
			}
			// fields to be changed:
			if (ClassMemberMap.Instance.FieldChangedSameNameAlreadyUsed(NewName, out var FieldInfo))
			{
				// A pending field rename keeps its original name only when this name was not
				// previously used and that field already kept its name; in every other case
				// ChangeComments is set.
				if (!PreviouslyUsed && FieldInfo.RetainedOriginalName)
				{
					FieldInfo.RetainOriginalName();
					return;
				}
				ChangeComments = true;
				return;
			}
			// methods to be changed:
			if (!App.IsCPlusPlus && ClassMemberMap.Instance.MethodChangedSameNameAlreadyUsed(NewName))
			{
				ChangeComments = true;
				return;
			}
		}
		else
		{
			if (SameNameAsEnclosingType(Name))
			{
				PrintComment = CodeConversionIssue.MemberSameNameAsEnclosingType;
				return;
			}
			if (NestedTypeSameName(Name, ClassName))
			{
				PrintComment = CodeConversionIssue.MemberNamedSameAsNestedType;
				return;
			}

			// fields to be changed:
			if (ClassMemberMap.Instance.FieldChangedSameNameAlreadyUsed(Name, out var FieldInfo))
			{
				FieldInfo.RetainOriginalName();
				return;
			}
			// methods to be changed:
			if (ClassMemberMap.Instance.MethodChangedSameNameAlreadyUsed(Name, out var MethodInfo))
			{
				// A method already renamed, or queued for renaming, to this field's name is
				// reported. Otherwise that method keeps its original name.
				if (MethodInfo.NameChanged || MethodInfo.NameChangeQueued)
				{
					PrintComment = CodeConversionIssue.FieldSameNameAsClassMethod;
					return;
				}
				MethodInfo.RetainOriginalName();
			}
		}
	}
}
