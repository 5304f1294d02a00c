/*
 * Copies stacks, lists, hash sets and dictionaries into new containers of the same kind. Each
 * overload returns null for a null source. Element, key or value copying happens only when a
 * delegate is given; otherwise the new container holds the same element references as the source.
 */
namespace CSharpToCPlusPlus;
internal static class CollectionCopyExtensions
{
	public static System.Collections.Generic.Stack<T> DeepCopy<T>(this System.Collections.Generic.Stack<T> source, System.Func<T, T> copyElement)
	{
		if (source == null)
		{
			return null;
		}
		System.Collections.Generic.Stack<T> copy = new System.Collections.Generic.Stack<T>();
		if (source.Count > 0)
		{
			// ToArray lists items top first, so walking it backwards pushes the bottom item first
			// and keeps the order: a stack built by pushing 1, 2, 3 gives [3, 2, 1], and the loop
			// pushes 1, 2, 3, leaving 3 on top.
			T[] items = source.ToArray();
			for (int i = items.Length - 1; i >= 0; i--)
			{
				// A null delegate is checked on every item, so a stack copy without one holds the
				// same element references.
				if (copyElement == null)
				{
					copy.Push(items[i]);
				}
				else
				{
					copy.Push(copyElement(items[i]));
				}
			}
		}
		return copy;
	}

	public static System.Collections.Generic.List<T> DeepCopy<T>(this System.Collections.Generic.List<T> source, System.Func<T, T> copyElement)
	{
		if (source == null)
		{
			return null;
		}
		if (copyElement == null)
		{
			return new System.Collections.Generic.List<T>(source);
		}
		System.Collections.Generic.List<T> copy = new System.Collections.Generic.List<T>();
		for (int i = 0; i < source.Count; i++)
		{
			copy.Add(copyElement(source[i]));
		}
		return copy;
	}

	public static System.Collections.Generic.HashSet<T> DeepCopy<T>(this System.Collections.Generic.HashSet<T> source, System.Func<T, T> copyElement)
	{
		if (source == null)
		{
			return null;
		}
		if (copyElement == null)
		{
			// The new set is built with the default equality comparer, not the source's comparer.
			return new System.Collections.Generic.HashSet<T>(source);
		}
		System.Collections.Generic.HashSet<T> copy = new System.Collections.Generic.HashSet<T>();
		foreach (T item in source)
		{
			// If copyElement maps two items to equal values, Add returns false and the copy ends
			// up smaller than the source.
			copy.Add(copyElement(item));
		}
		return copy;
	}

	public static System.Collections.Generic.Dictionary<TKey, TValue> DeepCopy<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> source)
	{
		if (source == null)
		{
			return null;
		}
		// Despite the name, keys and values are not copied; the new dictionary shares the source's
		// value references.
		return new System.Collections.Generic.Dictionary<TKey, TValue>(source);
	}

	public static System.Collections.Generic.Dictionary<TKey, TValue> DeepCopy<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> source, System.Func<TValue, TValue> copyValue)
	{
		if (source == null)
		{
			return null;
		}
		if (copyValue == null)
		{
			return new System.Collections.Generic.Dictionary<TKey, TValue>(source);
		}
		System.Collections.Generic.Dictionary<TKey, TValue> copy = new System.Collections.Generic.Dictionary<TKey, TValue>();
		foreach (TKey key in source.Keys)
		{
			// Keys are the same values taken from the source, so Add cannot meet a duplicate here.
			copy.Add(key, copyValue(source[key]));
		}
		return copy;
	}

	public static System.Collections.Generic.Dictionary<TKey, TValue> DeepCopy<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> source, System.Func<TKey, TKey> copyKey, System.Func<TValue, TValue> copyValue)
	{
		if (source == null)
		{
			return null;
		}
		if (copyKey == null && copyValue == null)
		{
			return new System.Collections.Generic.Dictionary<TKey, TValue>(source);
		}
		System.Collections.Generic.Dictionary<TKey, TValue> copy = new System.Collections.Generic.Dictionary<TKey, TValue>();
		foreach (TKey key in source.Keys)
		{
			// A null delegate leaves that side unchanged. If copyKey maps two source keys to equal
			// keys, Add throws ArgumentException and no copy is returned.
			copy.Add(copyKey == null ? key : copyKey(key), copyValue == null ? source[key] : copyValue(source[key]));
		}
		return copy;
	}
}
