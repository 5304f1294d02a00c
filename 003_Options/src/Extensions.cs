/// <summary>
/// Copy helpers for the standard collections, each returning null for a null original. The stack,
/// list and set versions apply cloneMethod to each element when it is given; otherwise they copy
/// element references as they are.
/// </summary>
static class Extensions
{
    public static System.Collections.Generic.Stack<T> Clone<T>(this System.Collections.Generic.Stack<T> original, System.Func<T, T> cloneMethod)
    {
        if (original == null)
            return null;

        var stack = new System.Collections.Generic.Stack<T>();
        if (original.Count > 0)
        {
            var array = original.ToArray();
            // ToArray lists the top element first, so pushing from the end of the array rebuilds
            // the stack with the same top. Example: 3 on 2 on 1 gives [3,2,1], and pushing 1, 2, 3
            // puts 3 back on top.
            for (int i = array.Length - 1; i >= 0; i--)
            {
                if (cloneMethod == null)
                {
                    stack.Push(array[i]);
                }
                else
                {
                    stack.Push(cloneMethod(array[i]));
                }
            }
        }

        return stack;
    }

    public static System.Collections.Generic.List<T> Clone<T>(this System.Collections.Generic.List<T> original, System.Func<T, T> cloneMethod)
    {
        if (original == null)
            return null;

        if (cloneMethod == null)
        {
            return new System.Collections.Generic.List<T>(original);
        }

        var list = new System.Collections.Generic.List<T>();
        for (int i = 0; i < original.Count; i++)
        {
            list.Add(cloneMethod(original[i]));
        }
        return list;
    }

    public static System.Collections.Generic.HashSet<T> Clone<T>(this System.Collections.Generic.HashSet<T> original, System.Func<T, T> cloneMethod)
    {
        if (original == null)
            return null;

        if (cloneMethod == null)
        {
            return new System.Collections.Generic.HashSet<T>(original);
        }

        var hashSet = new System.Collections.Generic.HashSet<T>();
        foreach (var item in original)
        {
            hashSet.Add(cloneMethod(item));
        }
        return hashSet;
    }

    public static System.Collections.Generic.Dictionary<TKey, TValue> Clone<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> original)
    {
        if (original == null)
            return null;

        // Keys and values are copied as they are, and the original's comparer is kept so lookups
        // behave the same.
        return new System.Collections.Generic.Dictionary<TKey, TValue>(original, original.Comparer);
    }
}
