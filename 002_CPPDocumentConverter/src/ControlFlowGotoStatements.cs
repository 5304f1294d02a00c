/*
 * Keeps a per-conversion registry that maps each member name to the classes and scopes declaring
 * it, and uses it to add a class qualifier to references to those members in converted code.
 * AddMemberClass fills the registry. QualifyMemberReferences walks every registered name, asks
 * FindMemberClass which entry applies, then rewrites the text with a chain of whole-word
 * replacements. InitializeNonstaticVariables empties the registry and is called from
 * ConverterBase.InitializeNonstaticVariables, so entries from one conversion do not carry into the
 * next.
 */
using System.Collections.Generic;

static class ControlFlowGotoStatements
{
	public static void InitializeNonstaticVariables()
	{
		memberNameToClasses.Clear();
	}

	/// <summary>
	/// Stores each (className, scope) pair once per member name. The same class under another scope
	/// becomes a further entry, and insertion order decides which entry FindMemberClass tries
	/// first.
	/// </summary>
	public static void AddMemberClass (string className, string memberName, string scope)
	{
		if (memberNameToClasses.ContainsKey(memberName))
		{
			foreach (MemberClassData memberClass in memberNameToClasses[memberName])
			{
				if (memberClass.IsEqualTo(className, scope))
				{
					return; // already added
				}
			}
		}
		else
		{
			memberNameToClasses.Add(memberName, new List<MemberClassData>());
		}
		memberNameToClasses[memberName].Add(new MemberClassData(className, scope));
	}

	public static void QualifyMemberReferences(ref string convertedCode, bool isCSharpConversion, string namespaceName, string excludedClassName)
	{
		foreach (string memberName in memberNameToClasses.Keys)
		{
			// Only the first occurrence of the name is inspected, so its qualifier alone decides
			// whether this member is rewritten.
			int memberIndex = StringFunctions.Find(convertedCode, memberName, 0, false, true);
			if (memberIndex == -1)
			{
				continue;
			}

			string qualifier;
			int qualifierEnd;
			if (Identifiers.IsPrecededByScopeOperator(convertedCode, memberIndex, out qualifierEnd))
			{
				qualifier = Identifiers.GetQualifiedIdentifierEndingAt(convertedCode, qualifierEnd - 1);
				if (CodeModel.Current.IsKnownMember(qualifier + "." + memberName))
				{
					continue;
				}
			}
			else
			{
				qualifier = "";
				if (CodeModel.Current.IsKnownMember(memberName))
				{
					continue;
				}
			}

			bool isBaseClassMatch;
			MemberClassData memberClass = FindMemberClass(memberName, ConversionState.Current.CurrentClassName, namespaceName, qualifier, out isBaseClassMatch);
			if (memberClass == null || memberClass.ClassName == excludedClassName)
			{
				continue;
			}

			// Every whole-word use first becomes Class.member. The next line turns calls
			// (Class.member() back into bare member(, so only non-call references stay qualified.
			convertedCode = StringFunctions.ReplaceWord(convertedCode, memberName, memberClass.ClassName + "." + memberName, true, true);
			convertedCode = StringFunctions.ReplaceWord(convertedCode, memberClass.ClassName + "." + memberName + "(", memberName + "(", true, true);
			// For Java, when the code contains one of ReservedWords.StaticImportKeywords, the
			// class prefix is stripped again.
			if (App.TargetIsJava && StringFunctions.ContainsAny(convertedCode, 0, ReservedWords.StaticImportKeywords, true, true, true))
			{
				convertedCode = StringFunctions.ReplaceWord(convertedCode, memberClass.ClassName + "." + memberName, memberName, false, true);
			}
			// With a scope, the C++ form qualifier::member (on a base-class match) or
			// scope::member becomes scope.Class.member, and calls are again cut to scope.member(.
			if (memberClass.Scope.Length > 0)
			{
				if (isBaseClassMatch)
				{
					convertedCode = StringFunctions.ReplaceWord(convertedCode, qualifier + "::" + memberName, memberClass.Scope + "." + memberClass.ClassName + "." + memberName, true, true);
				}
				else
				{
					convertedCode = StringFunctions.ReplaceWord(convertedCode, memberClass.Scope + "::" + memberName, memberClass.Scope + "." + memberClass.ClassName + "." + memberName, true, true);
				}
				convertedCode = StringFunctions.ReplaceWord(convertedCode, memberClass.Scope + "." + memberClass.ClassName + "." + memberName + "(", memberClass.Scope + "." + memberName + "(", true, true);
			}
			convertedCode = StringFunctions.ReplaceText(convertedCode, memberClass.ClassName + "::" + memberName, memberClass.ClassName + "." + memberName, true, false, true);
		}
	}

	/// <summary>
	/// Searches in two passes. The first pass takes an entry whose scope is namespace.className (or
	/// just className when there is no namespace), or one matching the written qualifier directly
	/// or through a base class of the qualifier's class. The fallback pass takes an entry with an
	/// empty scope or the namespace as its scope. Example: namespace N, class C, no qualifier,
	/// entries [(Util, "")]: pass one finds nothing, so pass two returns Util.
	/// </summary>
	private static MemberClassData FindMemberClass(string memberName, string className, string namespaceName, string qualifier, out bool isBaseClassMatch)
	{
		isBaseClassMatch = false;
		string scope;
		if (namespaceName.Length > 0)
		{
			scope = namespaceName + "." + className;
		}
		else
		{
			scope = className;
		}

		foreach (MemberClassData memberClass in memberNameToClasses[memberName])
		{
			if (memberClass.Scope == scope)
			{
				return memberClass;
			}
			if (qualifier.Length > 0 && memberClass.Scope.Length > 0)
			{
				if (memberClass.Scope == qualifier)
				{
					return memberClass;
				}
				ClassInfo classInfo;
				if (CodeModel.Current.TryGetClass(qualifier, out classInfo))
				{
					List<StyleWordCaseInsensitive> baseClasses = classInfo.BaseClasses;
					if (baseClasses != null)
					{
						foreach (StyleWordCaseInsensitive baseClass in baseClasses)
						{
							// A base class counts if any of its three recorded names equals the
							// entry's scope. isBaseClassMatch then tells the caller to rewrite the
							// qualifier::member form.
							if (memberClass.Scope == baseClass.NewExpression || memberClass.Scope == baseClass.NewIdentifier || memberClass.Scope == baseClass.Original)
							{
								isBaseClassMatch = true;
								return memberClass;
							}
						}
					}
				}
			}
		}

		foreach (MemberClassData memberClass in memberNameToClasses[memberName])
		{
			if (memberClass.Scope.Length == 0 || memberClass.Scope == namespaceName)
			{
				return memberClass;
			}
		}
		return null;
	}

	private static readonly Dictionary<string, List<MemberClassData>> memberNameToClasses = new Dictionary<string, List<MemberClassData>>();

	private sealed class MemberClassData
	{
		public readonly string ClassName;
		public readonly string Scope;

		public MemberClassData (string className, string scope)
		{
			this.ClassName = className;
			this.Scope = scope;
		}
		public bool IsEqualTo (string className, string scope)
		{
			return this.ClassName == className && this.Scope == scope;
		}
	}
}
