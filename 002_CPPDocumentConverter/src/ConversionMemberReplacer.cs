public static partial class ConversionMemberReplacer
{
	/// <summary>
	/// The same literal BuildArguments treats as the placeholder for the receiver expression.
	/// </summary>
	public const string InstanceKeyword = "instance";
	/// <summary>
	/// The same text that ConversionMemberInfo appends to new member names when it mangles or
	/// replaces them.
	/// </summary>
	public const string ManglePostfix = "CalneVex";

	/// <summary>
	/// Strips every occurrence of the postfix anywhere in the code, not only those added by the
	/// replacement methods. It runs after those methods so that the plain new names remain.
	/// </summary>
	public static void RemoveManglePostfix(ref string code)
	{
		code = code.Replace(ManglePostfix, "");
	}

	/// <summary>
	/// Looks only at entries stored under exactly typeName and reports whether any of them
	/// satisfies Matches; for constructors the member name plays no part. An unknown type gives
	/// false.
	/// </summary>
	public static bool ContainsMember(System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.List<ConversionMemberInfo>> members, string typeName, string memberName, bool isInstance, bool isMethod, bool isConstructor, int parameterCount)
	{
		if (members.ContainsKey(typeName))
		{
			foreach (ConversionMemberInfo info in members[typeName])
			{
				if (info.Matches(memberName, isConstructor, isInstance, isMethod, parameterCount))
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Returns the first static method entry of typeName with the given name and parameter count.
	/// It returns null when there is no such entry or no replacement table is loaded. Keys are
	/// compared by plain string equality, not by type equivalence.
	/// </summary>
	public static ConversionMemberInfo FindStaticMethod(string typeName, int parameterCount, string methodName)
	{
		if (ConversionData.MemberReplacements != null)
		{
			foreach (string key in ConversionData.MemberReplacements.Keys)
			{
				if (key == typeName)
				{
					foreach (ConversionMemberInfo info in ConversionData.MemberReplacements[key])
					{
						if (info.IsMethod && !info.IsInstance && info.ParameterCount == parameterCount && info.OriginalName == methodName)
						{
							return info;
						}
					}
				}
			}
		}

		return null;
	}
	/// <summary>
	/// C# source uses the search that also tries equivalents and std:: fallbacks; other sources use
	/// the exact search. Both are called here with no equivalents.
	/// </summary>
	public static System.Collections.Generic.List<ConversionMemberInfo> FindMembersForType(string typeName, string typeArguments)
	{
		if (App.SourceIsCSharp)
		{
			return FindMembersForTypeWithEquivalents(typeName, typeArguments, null);
		}
		else
		{
			return FindMembersForTypeExact(typeName, typeArguments, null);
		}
	}
	/// <summary>
	/// Returns the entry list of the first key, in dictionary enumeration order, whose parsed type
	/// is equivalent to typeName and whose template parameters fit typeArguments. Failing that, a
	/// key whose type equals equivalent.TypeName and fits its arguments is accepted. Returns null
	/// when no key passes.
	/// </summary>
	internal static System.Collections.Generic.List<ConversionMemberInfo> FindMembersForTypeExact(string typeName, string typeArguments, TemplateEquivalent equivalent)
	{
		string[] typeArgsArray = TemplateNames.SplitTypeArguments(typeArguments);
		string[] equivalentArgsArray;
		if (equivalent != null)
		{
			equivalentArgsArray = TemplateNames.SplitTypeArguments(equivalent.TypeArguments);
		}
		else
		{
			equivalentArgsArray = null;
		}

		// Check for equal templates.
		foreach (string name in ConversionData.MemberReplacements.Keys)
		{
			string Type;
			string methodName;
			string[] paramNamesArray;
			TemplateNames.Parse(name, out Type, out methodName, out paramNamesArray);

			if (TypeNames.AreEquivalent(typeName, Type))
			{
				// Both sides must be non-generic, or both generic with the same parameter count.
				// Each position passes when the key has '?', the texts are equal, or both share a
				// TypeCategory other than None. So '?' accepts any argument, while an argument of
				// category None fails unless its text matches exactly.
				bool failed = false;
				if (paramNamesArray == null && typeArgsArray != null)
				{
					failed = true;
				}
				else if (paramNamesArray != null && typeArgsArray == null)
				{
					failed = true;
				}
				else
				{
					if (paramNamesArray != null && typeArgsArray != null)
					{
						if (paramNamesArray.Length == typeArgsArray.Length)
						{
							for (int j = 0; j < paramNamesArray.Length; j++)
							{
								string templateArg = paramNamesArray[j].Trim();
								string typeArg = typeArgsArray[j].Trim();
								if (templateArg == "?" || typeArg == templateArg)
								{
									continue;
								}

								TypeCategory typeArgKind = TypeNames.GetCategory(typeArg);
								TypeCategory templateArgKind = TypeNames.GetCategory(templateArg);
								if (typeArgKind == TypeCategory.None || typeArgKind != templateArgKind)
								{
									failed = true;
									break;
								}
							}
						}
						else
						{
							failed = true;
						}
					}
				}

				if (!failed)
				{
					return ConversionData.MemberReplacements[name];
				}
			}

			// The equivalent is compared by exact type name rather than through
			// TypeNames.AreEquivalent.
			if (equivalent != null && equivalent.TypeName == Type)
			{
				bool failed = false;
				if (paramNamesArray == null && equivalentArgsArray != null)
				{
					failed = true;
				}
				else if (paramNamesArray != null && equivalentArgsArray == null)
				{
					failed = true;
				}
				else
				{
					if (paramNamesArray != null && equivalentArgsArray != null)
					{
						if (paramNamesArray.Length == equivalentArgsArray.Length)
						{
							for (int j = 0; j < paramNamesArray.Length; j++)
							{
								string templateArg = paramNamesArray[j].Trim();
								string templateStoredArg = equivalentArgsArray[j].Trim();
								if (templateArg == "?" || templateStoredArg == templateArg)
								{
									continue;
								}

								TypeCategory templateStoredArgKind = TypeNames.GetCategory(templateStoredArg);
								TypeCategory templateArgKind = TypeNames.GetCategory(templateArg);
								if (templateStoredArgKind == TypeCategory.None || templateStoredArgKind != templateArgKind)
								{
									failed = true;
									break;
								}
							}
						}
						else
						{
							failed = true;
						}
					}
				}

				if (!failed)
				{
					return ConversionData.MemberReplacements[name];
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Same search as the exact variant, but it tries every non-null equivalent in the list. When
	/// nothing matches, some standard container names, and "string" without type arguments, are
	/// retried under the std:: prefix.
	/// </summary>
	internal static System.Collections.Generic.List<ConversionMemberInfo> FindMembersForTypeWithEquivalents(string typeName, string typeArguments, System.Collections.Generic.List<TemplateEquivalent> equivalents)
	{
		string[] typeArgsArray = TemplateNames.SplitTypeArguments(typeArguments);
		foreach (string name in ConversionData.MemberReplacements.Keys)
		{
			string Type;
			string methodName;
			string[] paramNamesArray;
			TemplateNames.Parse(name, out Type, out methodName, out paramNamesArray);

			if (TypeNames.AreEquivalent(typeName, Type))
			{
				bool failed = false;
				if (paramNamesArray == null && typeArgsArray != null)
				{
					failed = true;
				}
				else if (paramNamesArray != null && typeArgsArray == null)
				{
					failed = true;
				}
				else
				{
					if (paramNamesArray != null && typeArgsArray != null)
					{
						if (paramNamesArray.Length == typeArgsArray.Length)
						{
							for (int j = 0; j < paramNamesArray.Length; j++)
							{
								string templateArg = paramNamesArray[j].Trim();
								string typeArg = typeArgsArray[j].Trim();
								if (templateArg == "?" || typeArg == templateArg)
								{
									continue;
								}

								TypeCategory typeArgKind = TypeNames.GetCategory(typeArg);
								TypeCategory templateArgKind = TypeNames.GetCategory(templateArg);
								if (typeArgKind == TypeCategory.None || typeArgKind != templateArgKind)
								{
									failed = true;
									break;
								}
							}
						}
						else
						{
							failed = true;
						}
					}
				}

				if (!failed)
				{
					return ConversionData.MemberReplacements[name];
				}
			}

			if (equivalents != null)
			{
				foreach (TemplateEquivalent templateEqClassArgs in equivalents)
				{
					if (templateEqClassArgs != null && templateEqClassArgs.TypeName == Type)
					{
						string[] storedParamNamesTemplate = TemplateNames.SplitTypeArguments(templateEqClassArgs.TypeArguments);

						bool failed = false;
						if (paramNamesArray == null && storedParamNamesTemplate != null)
						{
							failed = true;
						}
						else if (paramNamesArray != null && storedParamNamesTemplate == null)
						{
							failed = true;
						}
						else
						{
							if (paramNamesArray != null && storedParamNamesTemplate != null)
							{
								if (paramNamesArray.Length == storedParamNamesTemplate.Length)
								{
									for (int j = 0; j < paramNamesArray.Length; j++)
									{
										string templateArg = paramNamesArray[j].Trim();
										string templateStoredArg = storedParamNamesTemplate[j].Trim();
										if (templateArg == "?" || templateStoredArg == templateArg)
										{
											continue;
										}

										TypeCategory templateStoredArgKind = TypeNames.GetCategory(templateStoredArg);
										TypeCategory templateArgKind = TypeNames.GetCategory(templateArg);
										if (templateStoredArgKind == TypeCategory.None || templateStoredArgKind != templateArgKind)
										{
											failed = true;
											break;
										}
									}
								}
								else
								{
									failed = true;
								}
							}
						}
						if (!failed)
						{
							return ConversionData.MemberReplacements[name];
						}
					}
				}
			}
		}

		// The retry goes through FindMembersForType, which comes back here for C# source. The
		// prefixed names are not cases of this switch, so it recurses at most once. For example,
		// "vector" with arguments "int" is looked up again as "std::vector" with "int".
		switch (typeName)
		{
			case "string":
				if (typeArguments.Length == 0)
				{
					return FindMembersForType("std::" + typeName, "");
				}
				break;
			case "vector":
			case "map":
			case "set":
			case "unordered_map":
			case "unordered_set":
			case "list":
			case "pair":
			case "stack":
			case "queue":
				return FindMembersForType("std::" + typeName, typeArguments);
		}

		return null;
	}
	/// <summary>
	/// Runs every constructor entry over the code under its full key. When TypeNames.AreEquivalent
	/// accepts a shorter name it runs again under that name. The short name is the text after the
	/// first "::", so "std::vector" gives "vector". Keys without "::" use the text after the last
	/// '.', so "System.Random" gives "Random".
	/// </summary>
	public static void ReplaceConstructorCalls(ref string code)
	{
		foreach (string typeName in ConversionData.MemberReplacements.Keys)
		{
			foreach (ConversionMemberInfo info in ConversionData.MemberReplacements[typeName])
			{
				if (info.IsConstructor)
				{
					info.ReplaceConstructorCalls(ref code, typeName);
					int scopeIndex = StringExtensions.IndexOfOrdinal(typeName, "::");
					int dotIndex;
					if (scopeIndex > -1)
					{
						string shortName = typeName.Substring(scopeIndex + "::".Length);
						if (TypeNames.AreEquivalent(shortName, typeName))
						{
							info.ReplaceConstructorCalls(ref code, shortName);
						}
					}
					else
					{
						dotIndex = typeName.LastIndexOf('.');
						if (dotIndex > -1)
						{
							string shortName = typeName.Substring(dotIndex + 1);
							if (TypeNames.AreEquivalent(shortName, typeName))
							{
								info.ReplaceConstructorCalls(ref code, shortName);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Applies each static, non-constructor entry across the code, type by type; an absent or empty
	/// table leaves the code unchanged.
	/// </summary>
	public static void ReplaceStaticReferences(ref string code, System.Collections.Generic.List<string> names, int index)
	{
		if (ConversionData.MemberReplacements == null || ConversionData.MemberReplacements.Count == 0)
		{
			return;
		}

		foreach (string typeName in ConversionData.MemberReplacements.Keys)
		{
			// Java and C# sources treat every type as user code; other sources treat keys starting
			// with "System." as library code and the rest as unknown.
			CodeOrigin origin;
			if (App.SourceIsJava || App.SourceIsCSharp)
			{
				origin = CodeOrigin.UserCode;
			}
			else
			{
				origin = StringExtensions.StartsWithOrdinal(typeName, "System.") ? CodeOrigin.Library : CodeOrigin.Unknown;
			}

			foreach (ConversionMemberInfo info in ConversionData.MemberReplacements[typeName])
			{
				if (!info.IsInstance && !info.IsConstructor)
				{
					info.ReplaceStaticReferences(ref code, typeName, names, index, origin);
				}
			}
		}
	}
	/// <summary>
	/// Offers the reference to each instance entry in list order and stops at the first one that
	/// rewrites it, returning that entry through replaced. Code, start and dotPosition then reflect
	/// the rewrite. An empty or null list gives false.
	/// </summary>
	public static bool TryReplaceInstanceReference(ref string code, System.Collections.Generic.List<ConversionMemberInfo> members, string instance, ref int start, ref int dotPosition, out ConversionMemberInfo replaced)
	{
		replaced = null;
		if (members == null || members.Count == 0)
		{
			return false;
		}

		// Look for member functions.
		foreach (ConversionMemberInfo info in members)
		{
			if (info.IsInstance && info.TryReplaceInstanceReference(ref code, instance, ref start, ref dotPosition))
			{
				replaced = info;
				return true;
			}
		}
		return false;
	}
}
