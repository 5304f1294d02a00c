/*
 * Keeps a shared static registry that maps string keys to lists of MemberReplacement entries, and
 * uses it to rewrite code text. The registry can be filled, cleared, copied and swapped. Lookup
 * methods parse each key into a type name, a member name and template arguments, and return the
 * first list whose type and arguments match the query. The Replace and TryReplace methods walk the
 * registry or a list of candidates and pass the code string by reference to each
 * MemberReplacement, so every edit builds on the one before it.
 */
using System;
using System.Collections.Generic;
using System.Text;
public static partial class MemberReplacements
{
	public const string InstanceKeyword = "instance";

	public const string NameManglePostfix = "NameManglePostfixMarker";
	public static void RemoveNameManglePostfix(ref string code)
	{
		// Removes every occurrence of the marker, wherever it sits in the text.
		code = code.Replace(NameManglePostfix, "");
	}
	/// <summary>
	/// The single registry that every method here reads; SetMembers can swap it for another
	/// dictionary.
	/// </summary>
	private static Dictionary<string, List<MemberReplacement>> members = new Dictionary<string, List<MemberReplacement> >();
	public static void ClearMembers()
	{
		members.Clear();
	}
	/// <summary>
	/// Repeated keys add to the same list, and the same member can be added more than once because
	/// nothing filters duplicates.
	/// </summary>
	public static void AddMember(string key, MemberReplacement member)
	{
		if (!members.ContainsKey(key))
		{
			members.Add(key, new List<MemberReplacement>());
		}
		members[key].Add(member);
	}
	/// <summary>
	/// Returns the live dictionary, not a copy, so the lists inside it can still be changed through
	/// this view.
	/// </summary>
	public static IReadOnlyDictionary<string, List<MemberReplacement>> Members
	{
		get
		{
			return members;
		}
	}
	/// <summary>
	/// Builds a new dictionary and new lists and fills them with member.Copy, so editing the result
	/// leaves the registry as it was.
	/// </summary>
	public static Dictionary<string, List<MemberReplacement>> MembersCopy
	{
		get
		{
			Dictionary<string, List<MemberReplacement> > copy = new Dictionary<string, List<MemberReplacement>>();
			foreach (string key in members.Keys)
			{
				copy.Add(key, new List<MemberReplacement>());
				foreach (MemberReplacement member in members[key])
				{
					copy[key].Add(member.Copy);
				}
			}
			return copy;
		}
	}
	/// <summary>
	/// The flags reach Matches in a different order, with thirdFlag first. A missing key, or a list
	/// where no member matches, gives false.
	/// </summary>
	public static bool HasMatch(IReadOnlyDictionary<string, List<MemberReplacement>> source, string key, string name, bool firstFlag, bool secondFlag, bool thirdFlag, int parameterCount)
	{
		if (source.ContainsKey(key))
		{
			foreach (MemberReplacement member in source[key])
			{
				if ((member).Matches(name, thirdFlag, firstFlag, secondFlag, parameterCount))
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Stores the reference it is given, so later AddMember or ClearMembers calls also change the
	/// caller's dictionary.
	/// </summary>
	public static void SetMembers(Dictionary<string, List<MemberReplacement>> source)
	{
		members = source;
	}
	/// <summary>
	/// Both branches pass no alternatives. In project mode the multi-alternative search also falls
	/// back to a "std::" prefixed name.
	/// </summary>
	public static List<MemberReplacement> FindMembers(string typeName, string templateArguments)
	{
		if (App.IsConvertingProject)
		{
			return FindMembersForTypes(typeName, templateArguments, null);
		}
		return FindMembersForType(typeName, templateArguments, null);
	}
	/// <summary>
	/// Checks keys in dictionary enumeration order and returns the first matching list, or null. A
	/// key can match on its type name through TypeNamesMatch, or through exact string equality with
	/// the alternative's name.
	/// </summary>
	internal static List<MemberReplacement> FindMembersForType(string typeName, string templateArguments, TypeReference alternative)
	{
		string[] searchArguments = TypeReplacements.SplitTemplateArguments(templateArguments);
		string[] alternativeArguments = alternative != null ? TypeReplacements.SplitTemplateArguments(alternative.TemplateArguments) : null;
		foreach (string key in members.Keys)
		{
			TypeReplacements.ParseMemberKey(key, out string keyTypeName, out string keyMemberName, out string[] keyArguments);

			if (TypeHelpers.TypeNamesMatch(typeName, keyTypeName))
			{
				bool mismatch = false;
				// Argument lists match when both are absent; a match fails when only one side has
				// arguments.
				if (keyArguments == null && searchArguments != null)
				{
					mismatch = true;
				}
				else if (keyArguments != null && searchArguments == null)
				{
					mismatch = true;
				}
				else if (keyArguments != null && searchArguments != null)
				{
					if (keyArguments.Length == searchArguments.Length)
					{
						for (int index = 0; index < keyArguments.Length; index++)
						{
							string keyArgument = keyArguments[index].Trim();
							string search = searchArguments[index].Trim();
							// A "?" key argument matches anything. Texts that differ still match
							// if both have the same TypeCategory and the search category is not
							// UnknownOrPlatformDependent. For example, key "?, int" against search
							// "float,int" matches: the first is a wildcard and the second is equal
							// after trimming.
							if (keyArgument != "?" && search != keyArgument)
							{
								TypeCategory searchCategory = TypeHelpers.GetTypeCategory(search);
								TypeCategory keyCategory = TypeHelpers.GetTypeCategory(keyArgument);
								if (searchCategory == TypeCategory.UnknownOrPlatformDependent || searchCategory != keyCategory)
								{
									mismatch = true;
									break;
								}
							}
						}
					}
					else
					{
						// Argument lists of different lengths never match.
						mismatch = true;
					}
				}
				if (mismatch == false)
				{
					return members[key];
				}
			}
			// Runs even when the primary check on this same key failed, so a key can be reached
			// through the alternative alone.
			if (alternative != null && alternative.Name == keyTypeName)
			{
				bool mismatch = false;
				if (keyArguments == null && alternativeArguments != null)
				{
					mismatch = true;
				}
				else if (keyArguments != null && alternativeArguments == null)
				{
					mismatch = true;
				}
				else if (keyArguments != null && alternativeArguments != null)
				{
					if (keyArguments.Length == alternativeArguments.Length)
					{
						for (int index = 0; index < keyArguments.Length; index++)
						{
							string keyArgument = keyArguments[index].Trim();
							string search = alternativeArguments[index].Trim();
							if (keyArgument != "?" && search != keyArgument)
							{
								TypeCategory searchCategory = TypeHelpers.GetTypeCategory(search);
								TypeCategory keyCategory = TypeHelpers.GetTypeCategory(keyArgument);
								if (searchCategory == TypeCategory.UnknownOrPlatformDependent || searchCategory != keyCategory)
								{
									mismatch = true;
									break;
								}
							}
						}
					}
					else
					{
						mismatch = true;
					}
				}
				if (mismatch == false)
				{
					return members[key];
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Follows the same matching rules as FindMembersForType, but tries every non-null alternative
	/// in the list against each key before moving to the next key.
	/// </summary>
	internal static List<MemberReplacement> FindMembersForTypes(string typeName, string templateArguments, List<TypeReference> alternatives)
	{
		string[] searchArguments = TypeReplacements.SplitTemplateArguments(templateArguments);
		foreach (string key in members.Keys)
		{
			TypeReplacements.ParseMemberKey(key, out string keyTypeName, out string keyMemberName, out string[] keyArguments);

			if (TypeHelpers.TypeNamesMatch(typeName, keyTypeName))
			{
				bool mismatch = false;
				if (keyArguments == null && searchArguments != null)
				{
					mismatch = true;
				}
				else if (keyArguments != null && searchArguments == null)
				{
					mismatch = true;
				}
				else if (keyArguments != null && searchArguments != null)
				{
					if (keyArguments.Length == searchArguments.Length)
					{
						for (int index = 0; index < keyArguments.Length; index++)
						{
							string keyArgument = keyArguments[index].Trim();
							string search = searchArguments[index].Trim();
							if (keyArgument != "?" && search != keyArgument)
							{
								TypeCategory searchCategory = TypeHelpers.GetTypeCategory(search);
								TypeCategory keyCategory = TypeHelpers.GetTypeCategory(keyArgument);
								if (searchCategory == TypeCategory.UnknownOrPlatformDependent || searchCategory != keyCategory)
								{
									mismatch = true;
									break;
								}
							}
						}
					}
					else
					{
						mismatch = true;
					}
				}
				if (mismatch == false)
				{
					return members[key];
				}
			}
			if (alternatives != null)
			{
				foreach (TypeReference alternative in alternatives)
				{
					if (alternative != null && alternative.Name == keyTypeName)
					{
						// Each alternative's arguments are split here, inside the key loop,
						// because every alternative carries its own arguments.
						string[] alternativeArguments = TypeReplacements.SplitTemplateArguments(alternative.TemplateArguments);
						bool mismatch = false;
						if (keyArguments == null && alternativeArguments != null)
						{
							mismatch = true;
						}
						else if (keyArguments != null && alternativeArguments == null)
						{
							mismatch = true;
						}
						else if (keyArguments != null && alternativeArguments != null)
						{
							if (keyArguments.Length == alternativeArguments.Length)
							{
								for (int index = 0; index < keyArguments.Length; index++)
								{
									string keyArgument = keyArguments[index].Trim();
									string search = alternativeArguments[index].Trim();
									if (keyArgument != "?" && search != keyArgument)
									{
										TypeCategory searchCategory = TypeHelpers.GetTypeCategory(search);
										TypeCategory keyCategory = TypeHelpers.GetTypeCategory(keyArgument);
										if (searchCategory == TypeCategory.UnknownOrPlatformDependent || searchCategory != keyCategory)
										{
											mismatch = true;
											break;
										}
									}
								}
							}
							else
							{
								mismatch = true;
							}
						}
						if (mismatch == false)
						{
							return members[key];
						}
					}
				}
			}
		}
		// Runs only when no key matched. It retries once with a "std::" prefix through
		// FindMembers, which again picks a path from App.IsConvertingProject. For example,
		// "vector" with "int" becomes FindMembers("std::vector", "int"). The prefixed name is not
		// a case in this switch, so the retry cannot loop.
		switch (typeName)
		{
			case "string":
			{
				// A plain "string" is redirected only when it has no template arguments.
				if (templateArguments.Length == 0)
				{
					return FindMembers("std::" + typeName, "");
				}
				break;
			}
			case "vector":
			case "map":
			case "unordered_map":
			case "list":
			case "stack":
			case "queue":
			case "set":
			case "unordered_set":
			case "pair":
			{
				return FindMembers("std::" + typeName, templateArguments);
			}
		}
		return null;
	}
	/// <summary>
	/// Applies only members flagged as type replacements, first under the full key and then, for
	/// dotted keys, under the text after the last dot. The second pass runs only if TypeNamesMatch
	/// accepts that short name against the full key. For example, for key "A.B" the code also tries
	/// "B".
	/// </summary>
	public static void ReplaceTypeNames(ref string code)
	{
		foreach (string key in members.Keys)
		{
			foreach (MemberReplacement member in members[key])
			{
				if ((member).IsTypeReplacement)
				{
					(member).ReplaceTypeName(ref code, key);
					int index = key.LastIndexOf('.');
					if (index > -1)
					{
						string key2 = key.Substring(index + 1);
						if (TypeHelpers.TypeNamesMatch(key2, key))
						{
							(member).ReplaceTypeName(ref code, key2);
						}
					}
				}
			}
		}
	}
	public static void ReplaceMembers(ref string code, List<string> lines, int lineIndex)
	{
		// An empty registry leaves the code unchanged.
		if (members == null || members.Count == 0)
		{
			return;
		}
		foreach (string key in members.Keys)
		{
			CodeOrigin origin;
			// In code-level or project conversion every key counts as user code. Otherwise only
			// keys that start with "System." are treated as library code.
			if (App.CheckIfConvertingOnCodeLevel || App.IsConvertingProject)
				origin = CodeOrigin.UserCode;
			else
				origin = (StringHelpers.StartsWithText(key, "System.")) ? CodeOrigin.LibraryCode : CodeOrigin.UserCode;
			foreach (MemberReplacement member in members[key])
			{
				// Invocations and type replacements are handled by other methods here, so this
				// pass skips them.
				if (member.IsInvocation == false && member.IsTypeReplacement == false)
				{
					(member).ReplaceAll(ref code, key, lines, lineIndex, origin);
				}
			}
		}
	}
	/// <summary>
	/// Tries candidates in list order and stops at the first invocation that succeeds. That
	/// candidate is returned in matched, and start, end and lineIndex may then hold values the
	/// candidate changed. Candidates that are not invocations are ignored.
	/// </summary>
	public static bool TryReplaceMemberCall(ref string code, List<MemberReplacement> candidates, string memberName, ref int start, ref int end, List<string> lines, ref int lineIndex, StringBuilder builder, bool firstOption, bool secondOption, out MemberReplacement matched)
	{
		matched = null;
		if (candidates == null || candidates.Count == 0)
		{
			return false;
		}
		foreach (MemberReplacement candidate in candidates)
		{
			if ((candidate).IsInvocation)
			{
				if ((candidate).TryReplaceCall(ref code, memberName, ref start, ref end, lines, ref lineIndex, builder, firstOption, secondOption))
				{
					matched = candidate;
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Uses the same first-success rule as TryReplaceMemberCall, but rewrites only the call's
	/// arguments through TryReplaceCallArguments.
	/// </summary>
	public static bool TryReplaceMemberCallArguments(ref string code, List<MemberReplacement> candidates, string memberName, ref int start, ref int end, List<string> lines, ref int lineIndex, StringBuilder builder, out MemberReplacement matched)
	{
		matched = null;
		if (candidates == null || candidates.Count == 0)
		{
			return false;
		}
		foreach (MemberReplacement candidate in candidates)
		{
			if ((candidate).IsInvocation)
			{
				if ((candidate).TryReplaceCallArguments(ref code, memberName, ref start, ref end, lines, ref lineIndex, builder))
				{
					matched = candidate;
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Uses the same first-success rule for a member used without a call; it needs no line list or
	/// builder.
	/// </summary>
	public static bool TryReplaceMemberReference(ref string code, List<MemberReplacement> candidates, string memberName, ref int start, ref int end, out MemberReplacement matched)
	{
		matched = null;
		if (candidates == null || candidates.Count == 0)
		{
			return false;
		}
		foreach (MemberReplacement candidate in candidates)
		{
			if ((candidate).IsInvocation)
			{
				if ((candidate).TryReplaceReference(ref code, memberName, ref start, ref end))
				{
					matched = candidate;
					return true;
				}
			}
		}
		return false;
	}
}
