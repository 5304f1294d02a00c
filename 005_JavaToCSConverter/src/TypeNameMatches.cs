/*
 * Decides whether a referenced member name collides with a renamed nested type, a changed method
 * or field, or an inherited method change recorded in TypeRegistry, using the current
 * ConversionContext for the enclosing type. Results come back through out values (matchType,
 * memberChange, equalsObject). In many branches there are also side effects on the matched
 * FieldRecord or MethodRecord through MarkChanged or SetReplaceType. Each method runs its checks
 * in a fixed order and returns on the first hit, so reordering them changes which record gets
 * marked. nestedTypeRenamed is the shared first check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal class TypeNameMatches
{
	/// <summary>
	/// True when matched, ignoring leading '@', equals the changed nested type name or any other
	/// nested type of the enclosing type. When the generic split yields a name part, that part is
	/// compared (for example "Node" against "Node&lt;T&gt;"); otherwise the whole name is compared.
	/// </summary>
	private static bool nestedTypeRenamed(string matched)
	{
		string changeTo = ConversionContext.Instance.ChangedNestedTypeName();
		// An empty changed name means no rename is in effect. In that case nothing else is
		// checked, not even the other nested types.
		if (changeTo.Length == 0)
		{
			return false;
		}
		string mainMatched;
		FunctionMatch.SplitNameForGenericType(changeTo, out mainMatched); // in case has a "<" in it        
		if (mainMatched.Length > 0 && matched.TrimStart('@') == mainMatched.TrimStart('@'))
		{
			return true;
		}
		if (mainMatched.Length == 0 && matched.TrimStart('@') == changeTo.TrimStart('@'))
		{
			return true;
		}

		List<string> otherNestedTypes;
		if (TypeRegistry.Instance.TryGetNestedTypes(ConversionContext.Instance.EnclosingTypeName, out otherNestedTypes))
		{
			foreach (string withDef in otherNestedTypes)
			{
				string mainMatched2;
				FunctionMatch.SplitNameForGenericType(withDef, out mainMatched2); // in case has a "<" in it        
				if (mainMatched2.Length > 0 && matched.TrimStart('@') == mainMatched2.TrimStart('@'))
				{
					return true;
				}
				if (mainMatched2.Length == 0 && matched.TrimStart('@') == withDef.TrimStart('@'))
				{
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// A changed type matches at once. Otherwise the method searches for a method with this name
	/// and matching parameters, first among BaseTypeName's registered methods and then in each base
	/// type collected for the enclosing type.
	/// </summary>
	public static bool nameMatched(string matched, List<SourceParameter> sourceParms, bool changedType)
	{
		if (changedType)
		{
			return true;
		}
		if (ConversionContext.Instance.BaseTypeName.Length > 0)
		{
			TypeRef changedClass = TypeRegistry.Instance.FindType(ConversionContext.Instance.BaseTypeName);
			if (changedClass != null)
			{
				foreach (MethodRecord methodChange in changedClass.Methods)
				{
					if (methodChange.Name == matched && TypeRegistry.Instance.ParametersMatch(sourceParms, methodChange.Parameters))
					{
						return true;
					}
				}
			}
		}
		HashSet<TypeDefinition> baseClasses = new HashSet<TypeDefinition>();
		TypeRegistry.Instance.CollectBaseTypes(ConversionContext.Instance.EnclosingTypeName, ConversionContext.Instance.EnclosingTypeNamespace, baseClasses);
		foreach (TypeDefinition baseClass in baseClasses)
		{
			// A base type with no registered method list is skipped.
			List<MethodRecord> baseMethod = TypeRegistry.Instance.GetMethods(baseClass.FullName);
			if (baseMethod != null)
			{
				foreach (MethodRecord method in baseMethod)
				{
					if (method.Name == matched
						&& TypeRegistry.Instance.ParametersMatch(sourceParms, method.Parameters))
					{
						return true;
					}
				}
			}
		}
		return false;
	}


	/// <summary>
	/// Sets equalsObject when the enclosing class has a changed nested type member, a changed
	/// indexer for sourceName, a field changed to a method, or a field change, tested in that
	/// order. matchType stays None, and an empty enclosingClass leaves both outputs at their
	/// defaults.
	/// </summary>
	public static void nameNotMatched(string sourceName,
		string enclosingClass, out MemberRefReplaceType matchType, out bool equalsObject)
	{
		equalsObject = false;
		matchType = MemberRefReplaceType.None;
		if (enclosingClass.Length > 0)
		{
			if (TypeRegistry.Instance.IsChangedNestedTypeMember(enclosingClass))
			{
				equalsObject = true;
				return;
			}
			if (TypeRegistry.Instance.IsChangedIndexerMember(sourceName, enclosingClass))
			{
				equalsObject = true;
				return;
			}
			if (TypeRegistry.Instance.FindFieldChangedToMethod(enclosingClass))
			{
				equalsObject = true;
				return;
			}
			if (TypeRegistry.Instance.FindFieldChange(enclosingClass))
			{
				equalsObject = true;
			}
		}
	}


	/// <summary>
	/// Does nothing when equalsObject is already set. A qualified name is checked against method
	/// changes first and reaches the field and inherited-method checks only when no method change
	/// exists. An unqualified name checks fields before inherited methods.
	/// </summary>
	public static void nameMatched(string sourceName, string qualifiedName,
		bool propertyForField, bool isPrefix, bool isSuffix, bool isMiddle, bool equalsObject, List<SourceParameter> sourceParms,
		out MemberRefReplaceType matchType, out bool memberChange)
	{
		matchType = MemberRefReplaceType.None;
		memberChange = false;
		if (equalsObject)
		{
			return;
		}

		if (qualifiedName.Length > 0)
		{
			if (nestedTypeRenamed(qualifiedName))
			{
				memberChange = true;
				return;
			}

			FieldRecord fieldChange;
			MethodRecord methodChange;
			if (TypeRegistry.Instance.FindMethodChange(qualifiedName, out methodChange))
			{
				if (TypeRegistry.Instance.ParametersMatch(sourceParms, methodChange.Parameters))
				{
					if (propertyForField)
					{
						memberChange = true;
						return;
					}
					// For a prefix, suffix or middle match, the method counts as the same name
					// only when none of its name parts changed; otherwise the outputs keep their
					// defaults.
					if (isPrefix || isSuffix || isMiddle)
					{
						if (!methodChange.CompletelyChanged && !methodChange.MiddleNameChanged && !methodChange.SuffixRemoved)
						{
							methodChange.SetReplaceType(MemberRefReplaceType.MethodSameNameAsChangedMethodName);
							return;
						}
					}
					else
					{
						memberChange = true;
						return;
					}
				}
			}
			else
			{
				if (TypeRegistry.Instance.FindFieldChangedToMethod(qualifiedName, out fieldChange))
				{
					if (propertyForField)
					{
						memberChange = true;
						return;
					}
					if (isPrefix || isSuffix || isMiddle)
					{
						fieldChange.SetReplaceType(MemberRefReplaceType.FieldSameNameAsClassMethod);
						return;
					}
					memberChange = true;
					return;
				}
				if (TypeRegistry.Instance.FindFieldChange(qualifiedName, out fieldChange))
				{

					// A field change sets memberChange only when a property is expected and the
					// field is not itself a property conversion. In every other case the record is
					// just marked.
					if (propertyForField && !fieldChange.IsPropertyConversion)
					{
						memberChange = true;
						return;
					}
					fieldChange.MarkChanged();
					return;
				}
				// The inherited change counts here only when its name differs from sourceName,
				// which the unqualified branch below does not require.
				if (TypeRegistry.Instance.FindInheritedMethodChange(qualifiedName, out methodChange) && sourceName != methodChange.Name && TypeRegistry.Instance.ParametersMatch(sourceParms, methodChange.Parameters))
				{
					if (propertyForField)
					{
						memberChange = true;
						return;
					}

					if (isPrefix || isSuffix || isMiddle)
					{
						if (!methodChange.CompletelyChanged && !methodChange.MiddleNameChanged && !methodChange.SuffixRemoved)
						{
							methodChange.MarkChanged();
							return;
						}
					}
					else
					{
						memberChange = true;
						return;
					}
				}
			}
		}
		else
		{
			// Without a qualified name, a nested type rename is reported through matchType rather
			// than memberChange.
			if (nestedTypeRenamed(sourceName))
			{
				matchType = MemberRefReplaceType.MemberSameNameAsEnclosingType;
				return;
			}

			FieldRecord fieldChange;
			if (TypeRegistry.Instance.FindFieldChangedToMethod(sourceName, out fieldChange))
			{
				fieldChange.SetReplaceType(MemberRefReplaceType.FieldSameNameAsClassMethod);
				return;
			}
			if (TypeRegistry.Instance.FindFieldChange(sourceName, out fieldChange))
			{
				fieldChange.MarkChanged();
				return;
			}
			MethodRecord methodChange;
			if (TypeRegistry.Instance.FindInheritedMethodChange(sourceName, out methodChange) && TypeRegistry.Instance.ParametersMatch(sourceParms, methodChange.Parameters))
			{
				// A property conversion is marked however the name was matched.
				if (methodChange.IsPropertyConversion)
				{
					methodChange.MarkChanged();
					return;
				}
				if (isPrefix || isSuffix || isMiddle)
				{
					if (!methodChange.CompletelyChanged && !methodChange.MiddleNameChanged && !methodChange.SuffixRemoved)
					{
						methodChange.MarkChanged();
						return;
					}
				}
				else
				{
					// A whole-name match against a method whose name parts changed is reported as
					// a name clash instead of being marked.
					if (methodChange.CompletelyChanged || methodChange.MiddleNameChanged || methodChange.SuffixRemoved)
					{
						matchType = MemberRefReplaceType.MethodSameNameAsChangedMethodName;
						return;
					}
					methodChange.MarkChanged();
				}
			}
		}
	}


	/// <summary>
	/// A pass with no parameter matching. Qualified names only set memberChange, except that a
	/// property-conversion field seen without propertyForField is marked instead. Unqualified names
	/// report clashes through matchType or mark the field or inherited method.
	/// </summary>
	public static void checkSecondSourcePassOnly(string sourceName,
		string qualifiedName, bool propertyForField,
		out MemberRefReplaceType matchType, out bool memberChange)
	{
		matchType = MemberRefReplaceType.None;
		memberChange = false;

		if (qualifiedName.Length > 0)
		{
			if (nestedTypeRenamed(qualifiedName))
			{
				memberChange = true;
				return;
			}

			if (TypeRegistry.Instance.FindFieldChangedToMethod(qualifiedName))
			{
				memberChange = true;
				return;
			}
			if (TypeRegistry.Instance.FindMethodChange(qualifiedName))
			{
				memberChange = true;
				return;
			}

			FieldRecord fieldChange;
			if (TypeRegistry.Instance.FindFieldChange(qualifiedName, out fieldChange))
			{
				if (propertyForField == false && fieldChange.IsPropertyConversion)
				{
					fieldChange.MarkChanged();
					return;
				}
				memberChange = true;
				return;
			}

			if (TypeRegistry.Instance.FindInheritedMethodChange(qualifiedName))
			{
				memberChange = true;
				return;
			}
		}
		else
		{
			if (nestedTypeRenamed(sourceName))
			{
				matchType = MemberRefReplaceType.MemberSameNameAsEnclosingType;
				return;
			}
			// Any method change under the bare name is reported as FieldSameNameAsClassMethod
			// before fields are considered.
			if (TypeRegistry.Instance.FindMethodChange(sourceName))
			{
				matchType = MemberRefReplaceType.FieldSameNameAsClassMethod;
				return;
			}
			FieldRecord fieldChange;
			if (TypeRegistry.Instance.FindFieldChange(sourceName, out fieldChange))
			{
				fieldChange.MarkChanged();
				return;
			}


			MethodRecord methodChange;
			if (TypeRegistry.Instance.FindInheritedMethodChange(sourceName, out methodChange))
			{
				if (methodChange.CompletelyChanged || methodChange.MiddleNameChanged || methodChange.SuffixRemoved)
				{
					matchType = MemberRefReplaceType.FieldSameNameAsClassMethod;
					return;
				}
				methodChange.MarkChanged();
			}
		}
	}
}
