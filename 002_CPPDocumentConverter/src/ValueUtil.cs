/*
 * Provides extension methods that copy a Stack, List, HashSet or Dictionary, returning null for a
 * null source. Without a mutator the copy holds the same elements. With a mutator, each element
 * (for dictionaries, each value) passes through it, which lets callers copy reference items too.
 */
using System;
using System.Collections.Generic;

static class ValueUtil
{
	public static Stack<T> Clone<T>(this Stack<T> s, Func<T, T> mutator)
	{
		if (s == null)
		{
			return null;
		}

		Stack<T> clone = new Stack<T>();
		if (s.Count > 0)
		{
			// ToArray lists the top first, so walking it backwards pushes the bottom first and the
			// clone keeps the same top. Example: pushes 1, 2, 3 give [3, 2, 1], which is re-pushed
			// as 1, 2, 3.
			var items = s.ToArray();
			for (int i = items.Length - 1; i >= 0; i--)
			{
				if (mutator == null)
				{
					clone.Push(items[i]);
				}
				else
				{
					clone.Push(mutator(items[i]));
				}
			}
		}

		return clone;
	}

	public static List<T> Clone<T>(this List<T> l, Func<T, T> mutator)
	{
		if (l == null)
		{
			return null;
		}

		if (mutator == null)
		{
			return new List<T>(l);
		}

		List<T> clone = new List<T>();
		for (int i = 0; i < l.Count; i++)
		{
			clone.Add(mutator(l[i]));
		}

		return clone;
	}

	public static HashSet<T> Clone<T>(this HashSet<T> s, Func<T, T> mutator)
	{
		if (s == null)
		{
			return null;
		}

		if (mutator == null)
		{
			return new HashSet<T>(s);
		}

		HashSet<T> clone = new HashSet<T>();
		foreach (T item in s)
		{
			// If the mutator maps two items to equal results, the clone holds only one of them and
			// is smaller than the source.
			clone.Add(mutator(item));
		}

		return clone;
	}

	public static Dictionary<TKey, TValue> Clone<TKey, TValue>(this Dictionary<TKey, TValue> d)
	{
		if (d == null)
		{
			return null;
		}

		return new Dictionary<TKey, TValue>(d);
	}

	public static Dictionary<TKey, TValue> Clone<TKey, TValue>(this Dictionary<TKey, TValue> d, Func<TValue, TValue> mutator)
	{
		if (d == null)
		{
			return null;
		}

		if (mutator == null)
		{
			return new Dictionary<TKey, TValue>(d);
		}

		Dictionary<TKey, TValue> clone = new Dictionary<TKey, TValue>();
		foreach (TKey key in d.Keys)
		{
			clone.Add(key, mutator(d[key]));
		}

		return clone;
	}

	public static Dictionary<TKey, TValue> Clone<TKey, TValue>(this Dictionary<TKey, TValue> d, Func<TKey, TKey> keyMutator, Func<TValue, TValue> mutator)
	{
		if (d == null)
		{
			return null;
		}

		if (mutator == null)
		{
			return new Dictionary<TKey, TValue>(d);
		}

		Dictionary<TKey, TValue> clone = new Dictionary<TKey, TValue>();
		foreach (TKey key in d.Keys)
		{
			// Dictionary.Add throws if keyMutator maps two keys to the same key.
			clone.Add(keyMutator(key), mutator(d[key]));
		}

		return clone;
	}
}
