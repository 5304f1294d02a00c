internal static class CollectionUtilities
{
	public static System.Collections.Generic.Stack<T> Clone<T>(this System.Collections.Generic.Stack<T> source, System.Func<T, T> deepCopy)
	{
		// Copies and reverses all items in the Stack and deep copies when a Func is provided.

		if (source == null)
		{
			return null;
		}
		System.Collections.Generic.Stack<T> clonedStack = new System.Collections.Generic.Stack<T>();

		if (source.Count > 0)
		{
			// ToArray returns items top first, so pushing from the end rebuilds the same order;
			// pushing from the start would reverse the copy.
			T[] items = source.ToArray();
			for (int i = items.Length - 1; i >= 0; i--)
			{
				// With no deepCopy the same references are pushed, so the clone shares its items
				// with the source.
				if (deepCopy == null)
				{
					clonedStack.Push(items[i]);
				}
				else
				{
					clonedStack.Push(deepCopy(items[i]));
				}
			}
		}
		return clonedStack;
	}

	public static System.Collections.Generic.List<T> Clone<T>(this System.Collections.Generic.List<T> source, System.Func<T, T> deepCopy)
	{
		// Copies all items in the List and deep copies when a Func is provided.

		if (source == null)
		{
			return null;
		}
		if (deepCopy == null)
		{
			// Shallow copy: the new list holds the same item references as the source.
			return new System.Collections.Generic.List<T>(source);
		}
		System.Collections.Generic.List<T> clonedList = new System.Collections.Generic.List<T>();
		for (int i = 0; i < source.Count; i++)
		{
			clonedList.Add(deepCopy(source[i]));
		}
		return clonedList;
	}

	public static System.Collections.Generic.HashSet<T> Clone<T>(this System.Collections.Generic.HashSet<T> source, System.Func<T, T> deepCopy)
	{
		// Copies all items in the HashSet and deep copies when a Func is provided.

		if (source == null)
		{
			return null;
		}
		if (deepCopy == null)
		{
			return new System.Collections.Generic.HashSet<T>(source);
		}
		// The new set uses the default comparer, not the source's, and deep copies that compare
		// equal collapse into one item.
		System.Collections.Generic.HashSet<T> clonedHashSet = new System.Collections.Generic.HashSet<T>();
		foreach (T item in source)
		{
			clonedHashSet.Add(deepCopy(item));
		}
		return clonedHashSet;
	}

	public static System.Collections.Generic.Dictionary<TKey, TValue> Clone<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> source)
	{
		// Copies all items in the Dictionary.

		if (source == null)
		{
			return null;
		}
		// Shallow copy that keeps the source's key comparer; values are shared, not copied.
		return new System.Collections.Generic.Dictionary<TKey, TValue>(source, source.Comparer);
	}
}
