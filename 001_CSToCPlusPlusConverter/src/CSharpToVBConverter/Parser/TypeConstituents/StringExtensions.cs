/*
 * String helpers for the parser. Most are ordinal or case-insensitive wrappers over the framework
 * search methods. The replace methods return the input unchanged when the target runs past the
 * end, and otherwise build a new string with Remove followed by Insert. IndexOfFirst finds
 * whichever of several strings occurs earliest.
 */
using System;
using System.Diagnostics;

namespace CSharpToVBConverter.Parser.TypeConstituents
{
	public static class StringExtensions
	{
		[DebuggerStepThrough]
		public static string RemoveSpaces(this string str)
		{
			// Trim strips all outer whitespace, but Replace removes only interior space
			// characters, so " a b" becomes "ab" while "a\tb" keeps its tab.
			return str.Trim().Replace(" ", "");
		}

		public static string ReplaceRange(this string str, int start, int length, string replacement)
		{
			// Only an overrun past the end is tolerated. For example, "abcdef".ReplaceRange(2, 2,
			// "XY") gives "abXYef", while start 5 with length 2 returns "abcdef" unchanged. A
			// negative start still throws from Remove.
			if (start + length > str.Length)
			{
				return str;
			}

			return str.Remove(start, length).Insert(start, replacement);
		}

		public static string ReplaceRange(this string str, int start, int length, char replacement)
		{
			if (start + length > str.Length)
			{
				return str;
			}

			return str.Remove(start, length).Insert(start, replacement.ToString());
		}

		public static string ReplaceAt(this string str, int index, char replacement)
		{
			// An index at or past the end returns str unchanged; otherwise the one character at
			// index is swapped, so "cat".ReplaceAt(0, 'b') gives "bat".
			if (index >= str.Length)
			{
				return str;
			}

			return str.Remove(index, 1).Insert(index, replacement.ToString());
		}

		public static string ReplaceAt(this string str, int index, string replacement)
		{
			if (index >= str.Length)
			{
				return str;
			}

			return str.Remove(index, 1).Insert(index, replacement);
		}

		[DebuggerStepThrough]
		public static bool StartsWithChar(this string str, char ch)
		{
			// The length test stops an empty string from being indexed and makes it return false.
			return str.Length > 0 && str[0] == ch;
		}

		[DebuggerStepThrough]
		public static bool EndsWithChar(this string str, char ch)
		{
			return str.Length > 0 && str[str.Length - 1] == ch;
		}

		[DebuggerStepThrough]
		public static bool StartsWithOrdinal(this string str, string value)
		{
			return str.StartsWith(value, StringComparison.Ordinal);
		}

		[DebuggerStepThrough]
		public static bool StartsWithIgnoreCase(this string str, string value)
		{
			return str.StartsWith(value, StringComparison.OrdinalIgnoreCase);
		}

		[DebuggerStepThrough]
		public static bool EndsWithOrdinal(this string str, string value)
		{
			return str.EndsWith(value, StringComparison.Ordinal);
		}

		[DebuggerStepThrough]
		public static bool EndsWithIgnoreCase(this string str, string value)
		{
			return str.EndsWith(value, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Case-insensitive version of IndexOf
		/// </summary>
		[DebuggerStepThrough]
		public static int IndexOfIgnoreCase(this string str, string value)
		{
			return str.IndexOf(value, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Case-insensitive version of IndexOf
		/// </summary>
		[DebuggerStepThrough]
		public static int IndexOfIgnoreCase(this string str, string value, int startIndex)
		{
			return str.IndexOf(value, startIndex, StringComparison.OrdinalIgnoreCase);
		}

		[DebuggerStepThrough]
		public static int IndexOfOrdinal(this string str, string value)
		{
			return str.IndexOf(value, StringComparison.Ordinal);
		}

		[DebuggerStepThrough]
		public static int IndexOfOrdinal(this string str, string value, int startIndex)
		{
			return str.IndexOf(value, startIndex, StringComparison.Ordinal);
		}

		[DebuggerStepThrough]
		public static int IndexOfOrdinal(this string str, string value, int startIndex, int count)
		{
			return str.IndexOf(value, startIndex, count, StringComparison.Ordinal);
		}

		[DebuggerStepThrough]
		public static int IndexOfFirst(this string str, int startIndex, System.Collections.Generic.List<string> listOfValues)
		{
			string notused;
			// Discards the matched value and returns only its position.
			return IndexOfFirst(str, startIndex, listOfValues, out notused);
		}

		[DebuggerStepThrough]
		public static int IndexOfFirst(this string str, int startIndex, System.Collections.Generic.List<string> listOfValues, out string foundValue)
		{
			// With no keys or no match, the result is -1 and foundValue stays empty.
			foundValue = "";

			int foundStart = -1;
			foreach (string key in listOfValues)
			{
				// This overload of String.IndexOf compares using the current culture, unlike the
				// Ordinal helpers above.
				int index = str.IndexOf(key, startIndex);
				if (index > -1)
				{
					// A hit at position 0 cannot be beaten, so the search stops early; this can
					// only happen when startIndex is 0.
					if (index == 0)
					{
						foundValue = key;
						return index;
					}

					// Strict less-than keeps the earlier key on ties. For "a+=b" with keys ["=",
					// "+="], "=" is found at 2, then "+=" at 1 replaces it, so the method returns
					// 1 with foundValue "+=".
					if (foundStart == -1 || index < foundStart)
					{
						foundStart = index;
						foundValue = key;
					}
				}
			}

			return foundStart;
		}

		[DebuggerStepThrough]
		public static int LastIndexOfOrdinal(this string str, string value)
		{
			return str.LastIndexOf(value, StringComparison.Ordinal);
		}

		[DebuggerStepThrough]
		public static int LastIndexOfOrdinal(this string str, string value, int startIndex)
		{
			return str.LastIndexOf(value, startIndex, StringComparison.Ordinal);
		}
	}
}
