/*
* This class converts Java collection class method calls into the proper C++ code.
*/
using System;
using System.Collections.Generic;

/// <summary>
/// Rewrites Java collection method names in a piece of code by the Java collection type they belong
/// to. Convert picks one or more word lists from the type name, given either bare or
/// package-qualified. Every listed name is then rewritten to the placeholder prefix, a dot and the
/// name. Names that ConversionContext reports as user-defined methods are skipped.
/// </summary>
internal static class CollectionMethodConverter
{
	/// <summary>
	/// A type name that matches no case leaves code unchanged. LinkedList and Queue share the queue
	/// path, and ArrayList and Vector share the list path.
	/// </summary>
	public static void Convert(ref string code, string collectionType)
	{
		switch (collectionType)
		{
			case "java.util.LinkedList":
			case "LinkedList":
			case "java.util.Queue":
			case "Queue":
				ConvertQueueMethods(ref code);
				break;
			case "java.util.TreeSet":
			case "TreeSet":
				ConvertSortedSetMethods(ref code);
				break;
			case "java.util.ArrayList":
			case "ArrayList":
			case "java.util.Vector":
			case "Vector":
				ConvertListMethods(ref code);
				break;
			case "java.util.Map":
			case "Map":
			case "java.util.HashMap":
			case "HashMap":
			case "java.util.Hashtable":
			case "Hashtable":
			case "java.util.EnumMap":
			case "EnumMap":
			case "java.util.TreeMap":
			case "TreeMap":
				ConvertMapMethods(ref code);
				break;
			case "java.util.concurrent.ConcurrentHashMap":
			case "ConcurrentHashMap":
				ConvertConcurrentMapMethods(ref code);
				break;
			case "java.util.HashSet":
			case "HashSet":
				ConvertSetMethods(ref code);
				break;
			case "java.util.Stack":
			case "Stack":
				ConvertStackMethods(ref code);
				break;
		}
	}

	/// <summary>
	/// Map types do not run the shared collection list, so this list repeats isEmpty, size, add,
	/// clear, contains and remove itself.
	/// </summary>
	private static readonly List<string> mapMethods = new List<string> {"isEmpty", "size", "add", "clear", "contains", "remove", "putAll", "entrySet", "containsKey", "containsValue", "values", "elements", "keys", "get", "put"};

	private static void ConvertMapMethods(ref string code)
	{
		foreach (string method in mapMethods)
		{
			if (!ConversionContext.Instance.IsUserDefinedMethod(method))
			{
				// For example, get becomes the placeholder prefix followed by ".get".
				code = CodeText.ReplaceWord(code, method, Placeholders.MethodPrefix + "." + method, true, true);
			}
		}
	}

	private static readonly List<string> concurrentMapMethods = new List<string> {"putIfAbsent"};

	private static void ConvertConcurrentMapMethods(ref string code)
	{
		// ConcurrentHashMap gets every map rewrite first, then putIfAbsent.
		ConvertMapMethods(ref code);

		foreach (string method in concurrentMapMethods)
		{
			if (!ConversionContext.Instance.IsUserDefinedMethod(method))
			{
				code = CodeText.ReplaceWord(code, method, Placeholders.MethodPrefix + "." + method, true, true);
			}
		}
	}

	/// <summary>
	/// HashSet gets only the shared collection names.
	/// </summary>
	private static void ConvertSetMethods(ref string code)
	{
		ConvertCommonMethods(ref code);
	}

	private static readonly List<string> listMethods = new List<string> {"trimToSize", "indexOf", "ensureCapacity", "set", "get", "addAll", "removeRange", "firstElement", "lastElement", "addElement", "copyInto", "setElementAt", "elementAt", "removeAllElements", "removeElement", "removeElementAt", "setSize", "insertElementAt"};

	private static void ConvertListMethods(ref string code)
	{
		// The shared names are rewritten before the list-specific ones, and the same guard and
		// rewrite apply to both.
		ConvertCommonMethods(ref code);

		foreach (string method in listMethods)
		{
			if (!ConversionContext.Instance.IsUserDefinedMethod(method))
			{
				code = CodeText.ReplaceWord(code, method, Placeholders.MethodPrefix + "." + method, true, true);
			}
		}
	}

	private static readonly List<string> queueMethods = new List<string> {"poll", "offer", "peek", "element", "addFirst", "addLast", "getFirst", "getLast", "removeFirst", "removeLast"};

	private static void ConvertQueueMethods(ref string code)
	{
		ConvertCommonMethods(ref code);

		foreach (string method in queueMethods)
		{
			if (!ConversionContext.Instance.IsUserDefinedMethod(method))
			{
				code = CodeText.ReplaceWord(code, method, Placeholders.MethodPrefix + "." + method, true, true);
			}
		}
	}

	/// <summary>
	/// TreeSet adds first and last on top of the shared names.
	/// </summary>
	private static readonly List<string> sortedSetMethods = new List<string> {"first", "last"};

	private static void ConvertSortedSetMethods(ref string code)
	{
		ConvertCommonMethods(ref code);

		foreach (string method in sortedSetMethods)
		{
			if (!ConversionContext.Instance.IsUserDefinedMethod(method))
			{
				code = CodeText.ReplaceWord(code, method, Placeholders.MethodPrefix + "." + method, true, true);
			}
		}
	}

	/// <summary>
	/// peek also appears in the queue list, but each list runs only for its own collection types.
	/// </summary>
	private static readonly List<string> stackMethods = new List<string> {"search", "peek", "pop", "push", "empty"};

	private static void ConvertStackMethods(ref string code)
	{
		ConvertCommonMethods(ref code);

		foreach (string method in stackMethods)
		{
			if (!ConversionContext.Instance.IsUserDefinedMethod(method))
			{
				code = CodeText.ReplaceWord(code, method, Placeholders.MethodPrefix + "." + method, true, true);
			}
		}
	}

	/// <summary>
	/// Used by the set, list, queue, sorted set and stack paths, but not by the two map paths.
	/// </summary>
	private static readonly List<string> collectionMethods = new List<string> {"toArray", "isEmpty", "size", "add", "clear", "contains", "remove", "retainAll", "removeAll", "containsAll"};

	private static void ConvertCommonMethods(ref string code)
	{
		foreach (string method in collectionMethods)
		{
			// A name such as size that the user's code declares as a method stays untouched
			// wherever it occurs.
			if (!ConversionContext.Instance.IsUserDefinedMethod(method))
			{
				code = CodeText.ReplaceWord(code, method, Placeholders.MethodPrefix + "." + method, true, true);
			}
		}
	}
}
