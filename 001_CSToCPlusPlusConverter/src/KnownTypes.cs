/*
 * Keeps the shared Names set that SyntaxHighlighter marks as types. Reset clears it and seeds
 * built-ins by the App language flags, and the Add methods grow it from parsed code until the next
 * Reset.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static class KnownTypes
{
	/// <summary>
	/// Adds directly, without the HighlightCustomTypes and keyword checks that AddType applies.
	/// </summary>
	public static void Add(string language, string typeName)
	{
		Names.Add(typeName);
	}

	/// <summary>
	/// Reduces code to a simple name and skips it when custom-type highlighting is off, or the name
	/// is empty, already present or a keyword.
	/// </summary>
	public static void AddType(string code)
	{
		if (!App.HighlightCustomTypes)
		{
			return;
		}
		if (code.Length > 0)
		{
			string typeName = TypeNameUtilities.GetSimpleName(code);
			if (typeName.Length > 0 && !Names.Contains(typeName))
			{
				if (Keywords.IsKeyword(typeName))
				{
					return;
				}
				Names.Add(typeName);
			}
		}
	}

	public static void Reset()
	{
		Names.Clear();

		if (App.IsPython)
		{
			Names.Add("bool");
			Names.Add("float");
			Names.Add("int");
			Names.Add("range");
			Names.Add("str");
			Names.Add("dict");
			Names.Add("list");
			Names.Add("math");
			Names.Add("time");
			Names.Add("random");
		}
		if (App.IsJava)
		{
			Names.Add("Object");
			Names.Add("String");
			Names.Add("Byte");
			Names.Add("Short");
			Names.Add("Integer");
			Names.Add("Long");
			Names.Add("Double");
			Names.Add("Float");
			Names.Add("Boolean");
			Names.Add("Character");
		}
		// Only one output block runs: C++ output, else Java output, else C# input.
		if (App.IsCPlusPlusOutput)
		{
			Names.Add("wstring");
			Names.Add("string");
			Names.Add("u8string");
			Names.Add("u16string");
			Names.Add("u32string");
			Names.Add("vector");
			Names.Add("scoped_lock");
		}
		else if (App.IsJavaOutput)
		{
			Names.Add("ArrayList");
			Names.Add("HashMap");
			Names.Add("TreeMap");
			Names.Add("LinkedList");
			Names.Add("Stack");
			Names.Add("Queue");
			Names.Add("TreeSet");
			Names.Add("HashSet");
		}
		else if (App.IsCSharp)
		{
			Names.Add("List");
			Names.Add("Dictionary");
			Names.Add("KeyValuePair");
			Names.Add("FileStream");
			Names.Add("Encoding");
			Names.Add("InnerEnum");
			Names.Add("Obsolete");
			Names.Add("Serializable");
			Names.Add("NonSerialized");
			Names.Add("ArgumentException");
			Names.Add("BindingFlags");
			Names.Add("FileMode");
			Names.Add("FileAccess");
		}
	}

	/// <summary>
	/// Visits every '&lt;', nested ones included, since the scan resumes after the bracket rather
	/// than its match: in Dictionary&lt;string, List&lt;int&gt;&gt; the outer '&lt;' yields the
	/// items string and List&lt;int&gt;, the inner one int. A '&lt;' without a match is skipped.
	/// </summary>
	public static void AddGenericArgumentTypes(string code)
	{
		int foundAt = -1;
		while ((foundAt = Strings.IndexOf(code, '<', foundAt + 1)) > -1)
		{
			int closingIndex = ExpressionUtilities.IndexOfMatchingClosingAngleBracket(code, foundAt);
			if (closingIndex > -1)
			{
				string genericArguments = ExpressionUtilities.GetGenericArguments(code, foundAt, closingIndex);
				if (genericArguments.Length > 0)
				{
					foreach (string genericItem in Strings.Split(genericArguments, ',', false))
					{
						string typeName = TypeParser.ReadTypeName(genericItem, 0);
						if (typeName.Length > 0)
						{
							AddType(typeName);
						}
					}
				}
			}
		}
	}

	public static void AddTypesAfterKeyword(string code)
	{
		int foundAt = -1;
		while ((foundAt = Strings.IndexOfWord(code, Keywords.TypeKeyword, foundAt + 1, true)) > -1)
		{
			// A keyword at the end of the line has no type after it and is skipped.
			int foundAt2 = foundAt + Keywords.TypeKeyword.Length;
			if (foundAt2 < code.Length)
			{
				string typeName = TypeParser.ReadTypeName(code, foundAt2);
				if (typeName.Length > 0)
				{
					AddType(typeName);
				}
			}
		}
	}

	public static readonly HashSet<string> Names = new HashSet<string>();
}
