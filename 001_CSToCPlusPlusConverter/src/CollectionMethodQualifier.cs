/*
 * Rewrites member names in converted code so that calls on a recognised collection type go through
 * the collection helper. QualifyCollectionMethods chooses a group from the collection type's name,
 * which may be bare or namespace-qualified. Each group first applies the names shared by all
 * collections and then its own list. The concurrent dictionary group runs the whole dictionary
 * group before its extra names. Every name goes through QualifyMethodNames, which rewrites the
 * code string in place and skips names that the current conversion settings exclude.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class CollectionMethodQualifier
{
    public static void QualifyCollectionMethods(ref string code, string collectionType)
    {
        // A type name that matches no case leaves the code untouched. Matching is exact and
        // case-sensitive, so a name carrying generic arguments, such as "List<int>", would not
        // match any case.
        switch (collectionType)
        {
            // LinkedList shares the queue group, whose list holds node operations such as AddFirst
            // and First.Value alongside Enqueue and Dequeue.
            case "System.Collections.Generic.LinkedList":
            case "LinkedList":
            case "System.Collections.Generic.Queue":
            case "System.Collections.Queue":
            case "Queue":
                QualifyQueueMethods(ref code);
                break;
            case "System.Collections.Generic.SortedSet":
            case "SortedSet":
                QualifySortedSetMethods(ref code);
                break;
            case "ArrayList":
            case "System.Collections.ArrayList":
            case "System.Collections.Generic.List":
            case "List":
                QualifyListMethods(ref code);
                break;
            case "System.Collections.Generic.Dictionary":
            case "Dictionary":
            case "Hashtable":
            case "System.Collections.Hashtable":
            case "System.Collections.Generic.SortedDictionary":
            case "SortedDictionary":
            case "System.Collections.Generic.IDictionary":
            case "System.Collections.IDictionary":
            case "IDictionary":
                QualifyDictionaryMethods(ref code);
                break;
            case "System.Collections.Concurrent.ConcurrentDictionary":
            case "ConcurrentDictionary":
                QualifyConcurrentDictionaryMethods(ref code);
                break;
            case "System.Collections.Generic.HashSet":
            case "HashSet":
                QualifyHashSetMethods(ref code);
                break;
            case "System.Collections.Generic.Stack":
            case "System.Collections.Stack":
            case "Stack":
                QualifyStackMethods(ref code);
                break;
        }
    }

    private static void QualifyDictionaryMethods(ref string code)
    {
        QualifyCommonMethods(ref code);
        QualifyMethodNames(ref code, DictionaryMethods);
    }

    private static void QualifyConcurrentDictionaryMethods(ref string code)
    {
        // ConcurrentDictionary gets the shared names, then the dictionary names, then its own.
        // Calls such as TryAdd and ContainsKey are therefore both rewritten.
        QualifyDictionaryMethods(ref code);
        QualifyMethodNames(ref code, ConcurrentDictionaryMethods);
    }

    /// <summary>
    /// Sets have no extra list and get only the shared names.
    /// </summary>
    private static void QualifyHashSetMethods(ref string code)
    {
        QualifyCommonMethods(ref code);
    }

    private static void QualifyListMethods(ref string code)
    {
        QualifyCommonMethods(ref code);
        QualifyMethodNames(ref code, ListMethods);
    }

    private static void QualifyQueueMethods(ref string code)
    {
        QualifyCommonMethods(ref code);
        QualifyMethodNames(ref code, QueueMethods);
    }

    private static void QualifySortedSetMethods(ref string code)
    {
        QualifyCommonMethods(ref code);
        QualifyMethodNames(ref code, SortedSetMethods);
    }

    private static void QualifyStackMethods(ref string code)
    {
        QualifyCommonMethods(ref code);
        QualifyMethodNames(ref code, StackMethods);
    }

    private static void QualifyCommonMethods(ref string code)
    {
        QualifyMethodNames(ref code, CommonMethods);
    }

    /// <summary>
    /// Names are handled in list order, each over the whole code string, and the output of one
    /// replacement is the input to the next. For example, with "Count" not excluded, the token
    /// Count is replaced by the helper name followed by ".Count".
    /// </summary>
    private static void QualifyMethodNames(ref string code, List<string> methodNames)
    {
        foreach (string methodName in methodNames)
        {
            if (!ConversionSettings.Current.IsExcluded(methodName))
            {
                code = TokenUtil.Replace(code, methodName, HelperNames.CollectionHelper + "." + methodName, true, true);
            }
        }
    }

    /// <summary>
    /// Entries include properties such as Values, Keys, Capacity, Min and Max as well as methods.
    /// All of them go through the same replacement call.
    /// </summary>
    private static readonly List<string> DictionaryMethods = new List<string>() { "Add", "ContainsKey", "ContainsValue", "GetEnumerator", "Values", "Keys", "TryGetValue" };
    private static readonly List<string> ConcurrentDictionaryMethods = new List<string>() { "IsEmpty", "GetOrAdd", "AddOrUpdate", "TryAdd", "TryRemove", "TryUpdate" };
    private static readonly List<string> ListMethods = new List<string>() { "TrimExcess", "Capacity", "AddRange", "Reverse", "Sort", "RemoveAt", "Insert", "IndexOf", "RemoveRange" };
    private static readonly List<string> QueueMethods = new List<string>() { "AddFirst", "AddLast", "First.Value", "Last.Value", "RemoveFirst", "RemoveLast", "Peek", "Enqueue", "Dequeue" };
    private static readonly List<string> SortedSetMethods = new List<string>() { "Min", "Max", "Reverse" };
    private static readonly List<string> StackMethods = new List<string>() { "Peek", "Pop", "Push" };
    /// <summary>
    /// The shared list runs first in every group.
    /// </summary>
    private static readonly List<string> CommonMethods = new List<string>() { "ToArray", "Count", "Add", "Clear", "Contains", "Remove" };
}
