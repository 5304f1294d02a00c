/*
 * Rewrites C# collection member names in a source string into calls on the helper class named by
 * HelperClassNames.CollectionHelper, as "Helper.Name". ReplaceGenericCollectionNames maps a
 * collection type name to one replacer; each replacer first applies the shared name list, then its
 * own list. Every replacement goes through StringReplacer.ReplaceWholeWord over the whole
 * inputCode string, which is reassigned through ref after each step. Any name the current
 * KeywordTable reports as a keyword is left untouched.
 */
namespace CSharpToCPlusPlus;
internal static class CollectionMethodReplacer
{
	private static readonly System.Collections.Generic.List<string> ILIST_DICTIONARY_EXPLICIT_KEY_METHODS = new System.Collections.Generic.List<string>(new string[] {"Add", "ContainsKey", "ContainsValue", "GetEnumerator", "Values", "Keys", "TryGetValue"});
	private static readonly System.Collections.Generic.List<string> ILIST_CONCURRENT_DICTIONARY_METHODS = new System.Collections.Generic.List<string>(new string[] {"IsEmpty", "GetOrAdd", "AddOrUpdate", "TryAdd", "TryRemove", "TryUpdate"});
	private static readonly System.Collections.Generic.List<string> ILIST_VECTOR_EXPLICIT_KEY_METHODS = new System.Collections.Generic.List<string>(new string[] {"TrimExcess", "Capacity", "AddRange", "Reverse", "Sort", "RemoveAt", "Insert", "IndexOf", "RemoveRange"});
	private static readonly System.Collections.Generic.List<string> ILIST_LINKED_LIST_EXPLICIT_KEY_METHODS = new System.Collections.Generic.List<string>(new string[] {"AddFirst", "AddLast", "First.Value", "Last.Value", "RemoveFirst", "RemoveLast", "Peek", "Enqueue", "Dequeue"});
	private static readonly System.Collections.Generic.List<string> ILIST_SORTED_SET_METHODS = new System.Collections.Generic.List<string>(new string[] {"Min", "Max", "Reverse"});
	private static readonly System.Collections.Generic.List<string> ILIST_STACK_METHODS = new System.Collections.Generic.List<string>(new string[] {"Peek", "Pop", "Push"});
	private static readonly System.Collections.Generic.List<string> ILIST_COMMON_KEYS_METHODS = new System.Collections.Generic.List<string>(new string[] {"ToArray", "Count", "Add", "Clear", "Contains", "Remove"});

	/// <summary>
	/// Matching is exact and case-sensitive on the bare name, so "List" matches but
	/// "List&lt;int&gt;" does not. An unlisted name matches no case, and inputCode comes back
	/// unchanged.
	/// </summary>
	public static void ReplaceGenericCollectionNames(ref string inputCode, string collectionTypeName)
	{
		switch (collectionTypeName)
		{
			case "System.Collections.Generic.LinkedList":
			case "LinkedList":
			case "System.Collections.Generic.Queue":
			case "System.Collections.Queue":
			case "Queue":
				ReplaceLinkedListNames(ref inputCode);
				break;
			case "System.Collections.Generic.SortedSet":
			case "SortedSet":
				ReplaceSortedSetNames(ref inputCode);
				break;
			case "System.Collections.ArrayList":
			case "ArrayList":
			case "System.Collections.Generic.List":
			case "List":
				ReplaceNonGenericListNames(ref inputCode);
				break;
			// Dictionary, Hashtable, SortedDictionary and IDictionary names all use the
			// dictionary-key list, through the replacer that the code names for lists.
			case "System.Collections.Generic.Dictionary":
			case "Dictionary":
			case "System.Collections.Hashtable":
			case "Hashtable":
			case "System.Collections.Generic.SortedDictionary":
			case "SortedDictionary":
			case "System.Collections.Generic.IDictionary":
			case "System.Collections.IDictionary":
			case "IDictionary":
				ReplaceGenericAndNonGenericListNames(ref inputCode);
				break;
			case "System.Collections.Concurrent.ConcurrentDictionary":
			case "ConcurrentDictionary":
				ReplaceGenericAndNonGenericConcurrentDictionaryNames(ref inputCode);
				break;
			// HashSet gets only the shared names, because its replacer does nothing beyond
			// ReplaceCommonCollectionNames.
			case "System.Collections.Generic.HashSet":
			case "HashSet":
				ReplaceGenericAndNonGenericDictionaryNames(ref inputCode);
				break;
			case "System.Collections.Generic.Stack":
			case "System.Collections.Stack":
			case "Stack":
				ReplaceNonGenericStackNames(ref inputCode);
				break;
		}
	}

	/// <summary>
	/// Runs the shared names first, then the dictionary-key names such as TryGetValue and Keys.
	/// "Add" is in both lists, so it goes to ReplaceWholeWord a second time.
	/// </summary>
	private static void ReplaceGenericAndNonGenericListNames(ref string inputCode)
	{
		ReplaceCommonCollectionNames(ref inputCode);
		foreach (string methodName in ILIST_DICTIONARY_EXPLICIT_KEY_METHODS)
		{
			if (!KeywordTable.Current.IsKeyword(methodName))
			{
				inputCode = StringReplacer.ReplaceWholeWord(inputCode, methodName, HelperClassNames.CollectionHelper + "." + methodName, true, true);
			}
		}
	}

	/// <summary>
	/// Builds on the dictionary pass, so a ConcurrentDictionary gets the shared names, then the
	/// dictionary-key names, then the concurrent-only names such as GetOrAdd.
	/// </summary>
	private static void ReplaceGenericAndNonGenericConcurrentDictionaryNames(ref string inputCode)
	{
		ReplaceGenericAndNonGenericListNames(ref inputCode);

		foreach (string methodName in ILIST_CONCURRENT_DICTIONARY_METHODS)
		{
			if (!KeywordTable.Current.IsKeyword(methodName))
			{
				inputCode = StringReplacer.ReplaceWholeWord(inputCode, methodName, HelperClassNames.CollectionHelper + "." + methodName, true, true);
			}
		}
	}

	private static void ReplaceGenericAndNonGenericDictionaryNames(ref string inputCode)
	{
		ReplaceCommonCollectionNames(ref inputCode);
	}

	/// <summary>
	/// Used for List and ArrayList: the shared names plus the vector-style names, such as RemoveAt
	/// and AddRange.
	/// </summary>
	private static void ReplaceNonGenericListNames(ref string inputCode)
	{
		ReplaceCommonCollectionNames(ref inputCode);

		foreach (string methodName in ILIST_VECTOR_EXPLICIT_KEY_METHODS)
		{
			if (!KeywordTable.Current.IsKeyword(methodName))
			{
				inputCode = StringReplacer.ReplaceWholeWord(inputCode, methodName, HelperClassNames.CollectionHelper + "." + methodName, true, true);
			}
		}
	}

	/// <summary>
	/// Used for LinkedList and Queue alike, so the one list holds both the node names (AddFirst,
	/// First.Value) and the queue names (Enqueue, Dequeue).
	/// </summary>
	private static void ReplaceLinkedListNames(ref string inputCode)
	{
		ReplaceCommonCollectionNames(ref inputCode);

		foreach (string methodName in ILIST_LINKED_LIST_EXPLICIT_KEY_METHODS)
		{
			if (!KeywordTable.Current.IsKeyword(methodName))
			{
				inputCode = StringReplacer.ReplaceWholeWord(inputCode, methodName, HelperClassNames.CollectionHelper + "." + methodName, true, true);
			}
		}
	}

	private static void ReplaceSortedSetNames(ref string inputCode)
	{
		ReplaceCommonCollectionNames(ref inputCode);

		foreach (string methodName in ILIST_SORTED_SET_METHODS)
		{
			if (!KeywordTable.Current.IsKeyword(methodName))
			{
				inputCode = StringReplacer.ReplaceWholeWord(inputCode, methodName, HelperClassNames.CollectionHelper + "." + methodName, true, true);
			}
		}
	}

	/// <summary>
	/// For any Stack name: the shared names, then Peek, Pop and Push.
	/// </summary>
	private static void ReplaceNonGenericStackNames(ref string inputCode)
	{
		ReplaceCommonCollectionNames(ref inputCode);

		foreach (string methodName in ILIST_STACK_METHODS)
		{
			if (!KeywordTable.Current.IsKeyword(methodName))
			{
				inputCode = StringReplacer.ReplaceWholeWord(inputCode, methodName, HelperClassNames.CollectionHelper + "." + methodName, true, true);
			}
		}
	}

	/// <summary>
	/// Every replacer calls this first. Each name is checked against KeywordTable.Current on every
	/// call, so a change to the current table changes which names get rewritten.
	/// </summary>
	private static void ReplaceCommonCollectionNames(ref string inputCode)
	{
		foreach (string methodName in ILIST_COMMON_KEYS_METHODS)
		{
			if (!KeywordTable.Current.IsKeyword(methodName))
			{
				inputCode = StringReplacer.ReplaceWholeWord(inputCode, methodName, HelperClassNames.CollectionHelper + "." + methodName, true, true);
			}
		}
	}
}
