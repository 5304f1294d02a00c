/*
 * Holds the naming variants of one word together with a case-insensitive hash of its target name.
 * FindMemberClass compares NewExpression, NewIdentifier and Original against base-class scopes.
 */
using System;

internal sealed class StyleWordCaseInsensitive
{
	public readonly string NewExpression;
	public readonly string NewIdentifier;
	public readonly string Original;
	public readonly string TargetName;
	public readonly int HashCode;
	public bool IsNew
	{
		get;
		private set;
	}
	public StyleWordCaseInsensitive(string newExpression, string newIdentifier, string original, string targetName)
	{
		this.NewExpression = newExpression;
		this.NewIdentifier = newIdentifier;
		this.Original = original;
		this.TargetName = targetName;
		// An empty target name leaves HashCode at 0.
		if (targetName.Length > 0)
			this.HashCode = ExpressionUtil.GetHashCodeIgnoreCase(targetName);
	}
	public void IsNew_SetValue (bool isNew)
	{
		this.IsNew = isNew;
	}
}
