/*
* This class organizes the properties needed
* to convert the Java code for a method call
* into the proper C++ code.
*/
using System;
using System.Collections.Generic;

/// <summary>
/// Describes one type's members so code can be switched between bare and qualified references to
/// them. QualifyMembers prefixes member names with namespace, type name and suffix.
/// UnqualifyMembers strips that dot-form prefix. Both hand call rewriting to each MethodMapping.
/// </summary>
internal class MethodCallInfo
{
	private readonly string typeName;
	private readonly string typeSuffix;
	private readonly List<MethodMapping> methodMappings = new List<MethodMapping>();
	private readonly string namespaceName;
	private readonly List<string> memberNames = new List<string>();
	private readonly bool skipConversion;
	private readonly bool isSystemNamespace;

	public MethodCallInfo(string typeName, string typeSuffix, List<MethodMapping> methodMappings, List<string> memberNames, string namespaceName, bool skipConversion = false)
	{
		if (skipConversion)
		{
		    this.skipConversion = skipConversion;
		}

		this.typeName = typeName;
		this.typeSuffix = typeSuffix;
		this.methodMappings = methodMappings;
		this.namespaceName = namespaceName;
		this.memberNames = memberNames;

		// isSystemNamespace is true only when IgnoreSystemNamespace is set and the namespace is
		// "System" or starts with "System.". So "System.IO" counts, but "SystemX" does not.
		if (App.IgnoreSystemNamespace)
		{
			if (StringHelper.StartsWithOrdinal(this.namespaceName, "System.") || this.namespaceName == "System")
			{
				isSystemNamespace = true;
			}
		}
	}

	/// <summary>
	/// True for any list that was passed in, even an empty one. A null list skips its pass in both
	/// Qualify and Unqualify.
	/// </summary>
	public bool HasMethodMappings
	{
		get
		{
			return methodMappings != null;
		}
	}

	public bool HasMemberNames
	{
		get
		{
			return memberNames != null;
		}
	}

	/// <summary>
	/// For a C++ target, skipConversion leaves code unchanged. Other targets ignore that flag.
	/// </summary>
	public void QualifyMembers(ref string code, bool qualifyCalls)
	{
		if (App.IsCppTarget)
		{
			if (!skipConversion)
			{
				if (memberNames != null)
				{
					for (int memberIndex = 0; memberIndex < memberNames.Count; memberIndex++)
					{
						int position = -1;

						while ((position = CodeText.FindWord(code, memberNames[memberIndex], position + 1, true)) > -1)
						{
							// Cancelling returns with code partly rewritten, and no method
							// mappings are applied.
							if (App.CancelRequested)
							{
								return;
							}

							if (App.UseScopeResolution)
							{
								// For example, namespace "ns", type "Foo", empty suffix and member
								// "x" give "ns::Foo::x". The suffix is appended to the type name
								// with no separator.
								string scopedName = (namespaceName.Length > 0 ? namespaceName + "::" : "") + typeName + typeSuffix + "::" + memberNames[memberIndex];

								if (CodeContext.IsCodePosition(code, position, memberNames[memberIndex], false))
								{
									code = CodeText.ReplaceAt(code, position, memberNames[memberIndex].Length, scopedName);
								}
							}
							else
							{
								string qualifiedName = (namespaceName.Length > 0 ? namespaceName + "." : "") + typeName + typeSuffix + "." + memberNames[memberIndex];

								if (CodeContext.IsCodePosition(code, position, memberNames[memberIndex], false))
								{
									int afterIndex = position + memberNames[memberIndex].Length;

									// If the qualified name contains '?' anywhere and the member
									// is followed by '.', trailing '?' characters are trimmed
									// before insertion.
									if (StringHelper.ContainsChar(qualifiedName, '?') && (afterIndex < code.Length) && (code[afterIndex] == '.'))
									{
										code = CodeText.ReplaceAt(code, position, memberNames[memberIndex].Length, qualifiedName.TrimEnd('?'));
									}
									else
									{
										code = CodeText.ReplaceAt(code, position, memberNames[memberIndex].Length, qualifiedName);
									}
								}
							}

							// Steps past the inserted qualifier. The step is any namespace part,
							// the type name and suffix, and each separator at its full length, so
							// searching resumes at the member name after the qualifier.
							int separatorLength = App.UseScopeResolution ? 2 : 1;
							position = position + (namespaceName.Length > 0 ? namespaceName.Length + separatorLength : 0) + typeName.Length + typeSuffix.Length + separatorLength;
						}
					}
				}

				// Mappings run only after every member name has been qualified.
				if (methodMappings != null)
				{
					for (int mappingIndex = 0; mappingIndex < methodMappings.Count; mappingIndex++)
					{
						methodMappings[mappingIndex].ConvertCalls(ref code, typeName, typeSuffix, qualifyCalls);
					}

					return;
				}
			}
		}
		else
		{
			// Targets other than C++ always use the dot form, with one-character separators.
			if (memberNames != null)
			{
				for (int memberIndex = 0; memberIndex < memberNames.Count; memberIndex++)
				{
					int position = -1;

					while ((position = CodeText.FindWord(code, memberNames[memberIndex], position + 1, true)) > -1)
					{
						if (App.CancelRequested)
						{
							return;
						}

						string qualifiedName = (namespaceName.Length > 0 ? namespaceName + "." : "") + typeName + typeSuffix + "." + memberNames[memberIndex];

						if (CodeContext.IsCodePosition(code, position, memberNames[memberIndex], false))
						{
							int afterIndex = position + memberNames[memberIndex].Length;

							if (StringHelper.ContainsChar(qualifiedName, '?') && (afterIndex < code.Length) && (code[afterIndex] == '.'))
							{
								code = CodeText.ReplaceAt(code, position, memberNames[memberIndex].Length, qualifiedName.TrimEnd('?'));
							}
							else
							{
								code = CodeText.ReplaceAt(code, position, memberNames[memberIndex].Length, qualifiedName);
							}
						}

						// For example, namespace "ns", type "Foo", empty suffix: position moves by
						// 3 + 3 + 0 + 1 = 7. That lands on "x" in "ns.Foo.x", which the next
						// search starts just after. The same step is taken when the position was
						// not replaced.
						position = position + (namespaceName.Length > 0 ? namespaceName.Length + 1 : 0) + typeName.Length + typeSuffix.Length + 1;
					}
				}
			}

			if (methodMappings != null)
			{
				for (int mappingIndex = 0; mappingIndex < methodMappings.Count; mappingIndex++)
				{
					methodMappings[mappingIndex].ConvertCalls(ref code, typeName, typeSuffix, qualifyCalls);
				}
			}
		}
	}

	public void UnqualifyMembers(ref string code)
	{
		// Code with no '.' returns at once, before any member or mapping pass.
		if (code.IndexOf('.') == -1)
		{
			return;
		}

		if (App.IsCppTarget)
		{
			if (!skipConversion)
			{
				// Reverses the dot form only, so "Foo.x" becomes "x". Nothing here undoes the "::"
				// form.
				if (App.RemoveStaticQualifiers && memberNames != null)
				{
					for (int memberIndex = 0; memberIndex < memberNames.Count; memberIndex++)
					{
						string qualifiedName = (namespaceName.Length > 0 ? namespaceName + "." : "") + typeName + typeSuffix + "." + memberNames[memberIndex];
						int position = -1;

						while ((position = CodeText.FindWord(code, qualifiedName, position + 1, true)) > -1)
						{
							if (App.CancelRequested)
							{
								return;
							}

							if (CodeContext.IsCodePosition(code, position, qualifiedName, false))
							{
								int afterIndex = position + qualifiedName.Length;

								// Unlike in QualifyMembers, the '?' test here looks at the member
								// name, not the qualified name.
								if (StringHelper.ContainsChar(memberNames[memberIndex], '?') && (afterIndex < code.Length) && (code[afterIndex] == '.'))
								{
									code = CodeText.ReplaceAt(code, position, qualifiedName.Length, memberNames[memberIndex].TrimEnd('?'));
								}
								else
								{
									code = CodeText.ReplaceAt(code, position, qualifiedName.Length, memberNames[memberIndex]);
								}
							}
						}
					}
				}

				if (methodMappings != null)
				{
					// Types in a System namespace skip qualified-call conversion while
					// IgnoreSystemNamespace is set.
					if (!(App.IgnoreSystemNamespace && isSystemNamespace))
					{
						for (int mappingIndex = 0; mappingIndex < methodMappings.Count; mappingIndex++)
						{
							methodMappings[mappingIndex].ConvertQualifiedCalls(ref code, typeName, typeSuffix);
						}
					}
				}
			}
		}
		else
		{
			// Targets other than C++ never strip member qualifiers. Only Java source runs the
			// mappings here.
			if (App.IsJavaSource && methodMappings != null)
			{
				for (int mappingIndex = 0; mappingIndex < methodMappings.Count; mappingIndex++)
				{
					methodMappings[mappingIndex].ConvertQualifiedCalls(ref code, typeName, typeSuffix);
				}
			}
		}
	}
}
