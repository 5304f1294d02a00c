/// <summary>
/// Builds the C# source text of helper classes that converted C++ code can call. These cover list
/// resizing and swapping, array initialization and padding, classic C string functions,
/// cin/scanf-style console input and random numbers. Each text property joins its lines through
/// JoinLines, starting with a Header block. Name properties return class and method names, and the
/// text properties splice some of these into the generated code, so emitted calls and emitted
/// classes agree when both read the same property. Nothing is cached: every property get rebuilds
/// its string.
/// </summary>
internal static class HelperClasses
{
	/// <summary>
	/// Rule opens and closes every header, while InnerRule, indented one tab, frames the per-method
	/// comment blocks inside the generated StringFunctions class.
	/// </summary>
	private const string Rule = "// ----------------------------------------------------------------------------------------";
	private const string InnerRule = "\t// ------------------------------------------------------------------------------------";

	private static string JoinLines(params string[] lines)
	{
		// Lines are separated by a lone carriage return, not "\r\n", and no separator follows the
		// last line; JoinLines("a", "b") yields "a\rb".
		return string.Join("\r", lines);
	}

	/// <summary>
	/// Description lines are appended verbatim, so each caller passes them with their own "//"
	/// prefix or the generated file would not compile.
	/// </summary>
	private static string Header(params string[] descriptionLines)
	{
		string header = JoinLines(
			Rule,
			"// Copyright © " + CopyrightInfo.CopyrightYearRange(App.ProductName) + " Fernbrook Labs",
			"// This class can be used by anyone provided that the copyright notice remains intact.",
			"//");
		// With no description lines the header goes straight from the bare "//" line to the
		// closing rule.
		foreach (string line in descriptionLines)
		{
			header += "\r" + line;
		}
		return header + "\r" + Rule;
	}

	public static string VectorHelperClassName
	{
		get
		{
			// Also used as the class name inside VectorHelperText, so changing it renames the
			// generated class as well.
			return "VectorHelper";
		}
	}

	public static string VectorHelperText
	{
		get
		{
			// In the generated Resize, a list of 5 with newSize 3 loses 2 items from index 3, and
			// a list of 2 with newSize 4 gains two copies of value. Swap copies list1 into temp
			// before clearing it, because clearing first would lose list1's contents. The
			// two-argument NestedList gives each inner list capacity innerSize but zero elements,
			// while the overload taking value fills each inner list through InitializedList. This
			// is the only generated class that carries a using directive.
			return JoinLines(
				Header("// This class is used to convert some of the C++ std::vector methods to C#."),
				"using System.Collections.Generic;",
				"",
				"internal static class " + VectorHelperClassName,
				"{",
				"\tpublic static void Resize<T>(this List<T> list, int newSize, T value = default(T))",
				"\t{",
				"\t\tif (list.Count > newSize)",
				"\t\t\tlist.RemoveRange(newSize, list.Count - newSize);",
				"\t\telse if (list.Count < newSize)",
				"\t\t{",
				"\t\t\tfor (int i = list.Count; i < newSize; i++)",
				"\t\t\t{",
				"\t\t\t\tlist.Add(value);",
				"\t\t\t}",
				"\t\t}",
				"\t}",
				"",
				"\tpublic static void Swap<T>(this List<T> list1, List<T> list2)",
				"\t{",
				"\t\tList<T> temp = new List<T>(list1);",
				"\t\tlist1.Clear();",
				"\t\tlist1.AddRange(list2);",
				"\t\tlist2.Clear();",
				"\t\tlist2.AddRange(temp);",
				"\t}",
				"",
				"\tpublic static List<T> InitializedList<T>(int size, T value)",
				"\t{",
				"\t\tList<T> temp = new List<T>();",
				"\t\tfor (int count = 1; count <= size; count++)",
				"\t\t{",
				"\t\t\ttemp.Add(value);",
				"\t\t}",
				"",
				"\t\treturn temp;",
				"\t}",
				"",
				"\tpublic static List<List<T>> NestedList<T>(int outerSize, int innerSize)",
				"\t{",
				"\t\tList<List<T>> temp = new List<List<T>>();",
				"\t\tfor (int count = 1; count <= outerSize; count++)",
				"\t\t{",
				"\t\t\ttemp.Add(new List<T>(innerSize));",
				"\t\t}",
				"",
				"\t\treturn temp;",
				"\t}",
				"",
				"\tpublic static List<List<T>> NestedList<T>(int outerSize, int innerSize, T value)",
				"\t{",
				"\t\tList<List<T>> temp = new List<List<T>>();",
				"\t\tfor (int count = 1; count <= outerSize; count++)",
				"\t\t{",
				"\t\t\ttemp.Add(InitializedList(innerSize, value));",
				"\t\t}",
				"",
				"\t\treturn temp;",
				"\t}",
				"}");
		}
	}

	public static string ArrayHelperClassName
	{
		get
		{
			// Spliced into ArrayHelperClassText as the generated class name.
			return "Arrays";
		}
	}

	public static string InitializeWithDefaultInstancesMethodName
	{
		get
		{
			// Each of these method-name properties is spliced into a method signature in
			// ArrayHelperClassText, so a rename here changes the generated method too.
			return "InitializeWithDefaultInstances";
		}
	}

	public static string InitializeStringArrayWithDefaultInstancesMethodName
	{
		get
		{
			return "InitializeStringArrayWithDefaultInstances";
		}
	}

	public static string PadValueTypeArrayWithDefaultInstancesMethodName
	{
		get
		{
			return "PadValueTypeArrayWithDefaultInstances";
		}
	}

	public static string PadReferenceTypeArrayWithDefaultInstancesMethodName
	{
		get
		{
			return "PadReferenceTypeArrayWithDefaultInstances";
		}
	}

	public static string PadStringArrayWithDefaultInstancesMethodName
	{
		get
		{
			return "PadStringArrayWithDefaultInstances";
		}
	}

	public static string PadWithNullMethodName
	{
		get
		{
			return "PadWithNull";
		}
	}

	public static string DeleteArrayMethodName
	{
		get
		{
			return "DeleteArray";
		}
	}

	public static string ArrayHelperClassText
	{
		get
		{
			// In the generated Arrays class, every pad method returns the very same existingItems
			// array when length is not larger than its Length. Otherwise it copies the existing
			// items to the front of a new array. PadWithNull and the value-type version leave the
			// tail at default (null or zero). The reference-type and string versions fill the tail
			// with new T() or "", so length 5 with 3 existing items fills indices 3 and 4.
			// DeleteArray skips null elements and disposes the rest.
			return JoinLines(
				Header("// This class provides the ability to initialize and delete array elements."),
				"internal static class " + ArrayHelperClassName,
				"{",
				"\tpublic static T[] " + InitializeWithDefaultInstancesMethodName + "<T>(int length) where T : class, new()",
				"\t{",
				"\t\tT[] array = new T[length];",
				"\t\tfor (int i = 0; i < length; i++)",
				"\t\t{",
				"\t\t\tarray[i] = new T();",
				"\t\t}",
				"\t\treturn array;",
				"\t}",
				"",
				"\tpublic static string[] " + InitializeStringArrayWithDefaultInstancesMethodName + "(int length)",
				"\t{",
				"\t\tstring[] array = new string[length];",
				"\t\tfor (int i = 0; i < length; i++)",
				"\t\t{",
				"\t\t\tarray[i] = \"\";",
				"\t\t}",
				"\t\treturn array;",
				"\t}",
				"",
				"\tpublic static T[] " + PadWithNullMethodName + "<T>(int length, T[] existingItems) where T : class",
				"\t{",
				"\t\tif (length > existingItems.Length)",
				"\t\t{",
				"\t\t\tT[] array = new T[length];",
				"",
				"\t\t\tfor (int i = 0; i < existingItems.Length; i++)",
				"\t\t\t{",
				"\t\t\t\tarray[i] = existingItems[i];",
				"\t\t\t}",
				"",
				"\t\t\treturn array;",
				"\t\t}",
				"\t\telse",
				"\t\t\treturn existingItems;",
				"\t}",
				"",
				"\tpublic static T[] " + PadValueTypeArrayWithDefaultInstancesMethodName + "<T>(int length, T[] existingItems) where T : struct",
				"\t{",
				"\t\tif (length > existingItems.Length)",
				"\t\t{",
				"\t\t\tT[] array = new T[length];",
				"",
				"\t\t\tfor (int i = 0; i < existingItems.Length; i++)",
				"\t\t\t{",
				"\t\t\t\tarray[i] = existingItems[i];",
				"\t\t\t}",
				"",
				"\t\t\treturn array;",
				"\t\t}",
				"\t\telse",
				"\t\t\treturn existingItems;",
				"\t}",
				"",
				"\tpublic static T[] " + PadReferenceTypeArrayWithDefaultInstancesMethodName + "<T>(int length, T[] existingItems) where T : class, new()",
				"\t{",
				"\t\tif (length > existingItems.Length)",
				"\t\t{",
				"\t\t\tT[] array = new T[length];",
				"",
				"\t\t\tfor (int i = 0; i < existingItems.Length; i++)",
				"\t\t\t{",
				"\t\t\t\tarray[i] = existingItems[i];",
				"\t\t\t}",
				"",
				"\t\t\tfor (int i = existingItems.Length; i < length; i++)",
				"\t\t\t{",
				"\t\t\t\tarray[i] = new T();",
				"\t\t\t}",
				"",
				"\t\t\treturn array;",
				"\t\t}",
				"\t\telse",
				"\t\t\treturn existingItems;",
				"\t}",
				"",
				"\tpublic static string[] " + PadStringArrayWithDefaultInstancesMethodName + "(int length, string[] existingItems)",
				"\t{",
				"\t\tif (length > existingItems.Length)",
				"\t\t{",
				"\t\t\tstring[] array = new string[length];",
				"",
				"\t\t\tfor (int i = 0; i < existingItems.Length; i++)",
				"\t\t\t{",
				"\t\t\t\tarray[i] = existingItems[i];",
				"\t\t\t}",
				"",
				"\t\t\tfor (int i = existingItems.Length; i < length; i++)",
				"\t\t\t{",
				"\t\t\t\tarray[i] = \"\";",
				"\t\t\t}",
				"",
				"\t\t\treturn array;",
				"\t\t}",
				"\t\telse",
				"\t\t\treturn existingItems;",
				"\t}",
				"",
				"\tpublic static void " + DeleteArrayMethodName + "<T>(T[] array) where T: System.IDisposable",
				"\t{",
				"\t\tforeach (T element in array)",
				"\t\t{",
				"\t\t\tif (element != null)",
				"\t\t\t\telement.Dispose();",
				"\t\t}",
				"\t}",
				"}");
		}
	}

	public static string StringFunctionsClassName
	{
		get
		{
			// Spliced into StringFunctionsClassText as the generated class name.
			return "StringFunctions";
		}
	}

	public static string StringFunctionsClassText
	{
		get
		{
			// ChangeCharacter rebuilds the string as prefix, new character, suffix: "abc" with
			// index 1 and 'x' gives "a" + "x" + "c" = "axc". Index 0 gives an empty prefix, and
			// the last index gives an empty suffix. StrChr, StrRChr and StrStr return the tail
			// starting at the match, or null when nothing is found.
			return JoinLines(
				Header(
					"// This class provides the ability to replicate various classic C string functions",
					"// which don't have exact equivalents in the .NET Framework."),
				"internal static class " + StringFunctionsClassName,
				"{",
				InnerRule,
				"\t// This method allows replacing a single character in a string, to help convert",
				"\t// C++ code where a single character in a character array is replaced.",
				InnerRule,
				"\tpublic static string ChangeCharacter(string sourceString, int charIndex, char newChar)",
				"\t{",
				"\t\treturn (charIndex > 0 ? sourceString.Substring(0, charIndex) : \"\")",
				"\t\t\t+ newChar.ToString() + (charIndex < sourceString.Length - 1 ? sourceString.Substring(charIndex + 1) : \"\");",
				"\t}",
				"",
				InnerRule,
				"\t// This method replicates the classic C string function 'isxdigit' (and 'iswxdigit').",
				InnerRule,
				"\tpublic static bool IsXDigit(char character)",
				"\t{",
				"\t\tif (char.IsDigit(character))",
				"\t\t\treturn true;",
				"\t\telse if (\"ABCDEFabcdef\".IndexOf(character) > -1)",
				"\t\t\treturn true;",
				"\t\telse",
				"\t\t\treturn false;",
				"\t}",
				"",
				InnerRule,
				"\t// This method replicates the classic C string function 'strchr' (and 'wcschr').",
				InnerRule,
				"\tpublic static string StrChr(string stringToSearch, char charToFind)",
				"\t{",
				"\t\tint index = stringToSearch.IndexOf(charToFind);",
				"\t\tif (index > -1)",
				"\t\t\treturn stringToSearch.Substring(index);",
				"\t\telse",
				"\t\t\treturn null;",
				"\t}",
				"",
				InnerRule,
				"\t// This method replicates the classic C string function 'strrchr' (and 'wcsrchr').",
				InnerRule,
				"\tpublic static string StrRChr(string stringToSearch, char charToFind)",
				"\t{",
				"\t\tint index = stringToSearch.LastIndexOf(charToFind);",
				"\t\tif (index > -1)",
				"\t\t\treturn stringToSearch.Substring(index);",
				"\t\telse",
				"\t\t\treturn null;",
				"\t}",
				"",
				InnerRule,
				"\t// This method replicates the classic C string function 'strstr' (and 'wcsstr').",
				InnerRule,
				"\tpublic static string StrStr(string stringToSearch, string stringToFind)",
				"\t{",
				"\t\tint index = stringToSearch.IndexOf(stringToFind);",
				"\t\tif (index > -1)",
				"\t\t\treturn stringToSearch.Substring(index);",
				"\t\telse",
				"\t\t\treturn null;",
				"\t}",
				"",
				InnerRule,
				"\t// This method replicates the classic C string function 'strtok' (and 'wcstok').",
				"\t// Note that the .NET string 'Split' method cannot be used to replicate 'strtok' since",
				"\t// it doesn't allow changing the delimiters between each token retrieval.",
				InnerRule,
				"\tprivate static string activeString;",
				"\tprivate static int activePosition;",
				"\tpublic static string StrTok(string stringToTokenize, string delimiters)",
				"\t{",
				"\t\tif (stringToTokenize != null)",
				"\t\t{",
				"\t\t\tactiveString = stringToTokenize;",
				"\t\t\tactivePosition = -1;",
				"\t\t}",
				"",
				"\t\t// the stringToTokenize was never set:",
				"\t\tif (activeString == null)",
				"\t\t\treturn null;",
				"",
				"\t\t// all tokens have already been extracted:",
				"\t\tif (activePosition == activeString.Length)",
				"\t\t\treturn null;",
				"",
				"\t\t// bypass delimiters:",
				"\t\tactivePosition++;",
				"\t\twhile (activePosition < activeString.Length && delimiters.IndexOf(activeString[activePosition]) > -1)",
				"\t\t{",
				"\t\t\tactivePosition++;",
				"\t\t}",
				"",
				"\t\t// only delimiters were left, so return null:",
				"\t\tif (activePosition == activeString.Length)",
				"\t\t\treturn null;",
				"",
				"\t\t// get starting position of string to return:",
				"\t\tint startingPosition = activePosition;",
				"",
				"\t\t// read until next delimiter:",
				"\t\tdo",
				"\t\t{",
				"\t\t\tactivePosition++;",
				"\t\t} while (activePosition < activeString.Length && delimiters.IndexOf(activeString[activePosition]) == -1);",
				"",
				"\t\treturn activeString.Substring(startingPosition, activePosition - startingPosition);",
				"\t}",
				"}");
		}
	}

	public static string ConsoleInputClassName
	{
		get
		{
			// Spliced into ConsoleInputClassText as the generated class name.
			return "ConsoleInput";
		}
	}

	public static string ConsoleInputClassText
	{
		get
		{
			// ReadToWhiteSpace reads characters one at a time through Console.Read cast to char.
			// It either drops or keeps leading white space, then always appends the first
			// non-white-space character and reads on until white space. That terminating white
			// space character is consumed and not returned. The result's length decides
			// LastReadWasGood.
			return JoinLines(
				Header("// This class provides the ability to convert basic C++ 'cin' and C 'scanf' behavior."),
				"internal static class " + ConsoleInputClassName,
				"{",
				"\tprivate static bool goodLastRead = false;",
				"\tpublic static bool LastReadWasGood",
				"\t{",
				"\t\tget",
				"\t\t{",
				"\t\t\treturn goodLastRead;",
				"\t\t}",
				"\t}",
				"",
				"\tpublic static string ReadToWhiteSpace(bool skipLeadingWhiteSpace)",
				"\t{",
				"\t\tstring input = \"\";",
				"",
				"\t\tchar nextChar;",
				"\t\twhile (char.IsWhiteSpace(nextChar = (char)System.Console.Read()))",
				"\t\t{",
				"\t\t\t// accumulate leading white space if skipLeadingWhiteSpace is false:",
				"\t\t\tif (!skipLeadingWhiteSpace)",
				"\t\t\t\tinput += nextChar;",
				"\t\t}",
				"\t\t// the first non white space character:",
				"\t\tinput += nextChar;",
				"",
				"\t\t// accumulate characters until white space is reached:",
				"\t\twhile (!char.IsWhiteSpace(nextChar = (char)System.Console.Read()))",
				"\t\t{",
				"\t\t\tinput += nextChar;",
				"\t\t}",
				"",
				"\t\tgoodLastRead = input.Length > 0;",
				"\t\treturn input;",
				"\t}",
				"",
				"\tpublic static string ScanfRead(string unwantedSequence = null, int maxFieldLength = -1)",
				"\t{",
				"\t\tstring input = \"\";",
				"",
				"\t\tchar nextChar;",
				"\t\tif (unwantedSequence != null)",
				"\t\t{",
				"\t\t\tnextChar = '\\0';",
				"\t\t\tfor (int charIndex = 0; charIndex < unwantedSequence.Length; charIndex++)",
				"\t\t\t{",
				"\t\t\t\tif (char.IsWhiteSpace(unwantedSequence[charIndex]))",
				"\t\t\t\t{",
				"\t\t\t\t\t// ignore all subsequent white space:",
				"\t\t\t\t\twhile (char.IsWhiteSpace(nextChar = (char)System.Console.Read()))",
				"\t\t\t\t\t{",
				"\t\t\t\t\t}",
				"\t\t\t\t}",
				"\t\t\t\telse",
				"\t\t\t\t{",
				"\t\t\t\t\t// ensure each character matches the expected character in the sequence:",
				"\t\t\t\t\tnextChar = (char)System.Console.Read();",
				"\t\t\t\t\tif (nextChar != unwantedSequence[charIndex])",
				"\t\t\t\t\t\treturn null;",
				"\t\t\t\t}",
				"\t\t\t}",
				"",
				"\t\t\tinput = nextChar.ToString();",
				"\t\t\tif (maxFieldLength == 1)",
				"\t\t\t\treturn input;",
				"\t\t}",
				"",
				"\t\twhile (!char.IsWhiteSpace(nextChar = (char)System.Console.Read()))",
				"\t\t{",
				"\t\t\tinput += nextChar;",
				"\t\t\tif (maxFieldLength == input.Length)",
				"\t\t\t\treturn input;",
				"\t\t}",
				"",
				"\t\treturn input;",
				"\t}",
				"}");
		}
	}

	public static string RandomNumberClassName
	{
		get
		{
			// Spliced into RandomNumberClassText as the generated class name.
			return "RandomNumbers";
		}
	}

	public static string RandomNumberClassText
	{
		get
		{
			// The generated class keeps one static System.Random in r, created lazily by either
			// NextNumber overload through the parameterless Seed when r is still null. Seed(int)
			// replaces it with a seeded instance, so later calls repeat the same sequence for the
			// same seed, and NextNumber(ceiling) returns values from 0 to ceiling - 1 as
			// System.Random.Next does.
			return JoinLines(
				Header(
					"// This class provides the ability to replicate the behavior of the C/C++ functions for ",
					"// generating random numbers, using the .NET Framework System.Random class.",
					"// 'rand' converts to the parameterless overload of NextNumber",
					"// 'random' converts to the single-parameter overload of NextNumber",
					"// 'randomize' converts to the parameterless overload of Seed",
					"// 'srand' converts to the single-parameter overload of Seed"),
				"internal static class " + RandomNumberClassName,
				"{",
				"\tprivate static System.Random r;",
				"",
				"\tpublic static int NextNumber()",
				"\t{",
				"\t\tif (r == null)",
				"\t\t\tSeed();",
				"",
				"\t\treturn r.Next();",
				"\t}",
				"",
				"\tpublic static int NextNumber(int ceiling)",
				"\t{",
				"\t\tif (r == null)",
				"\t\t\tSeed();",
				"",
				"\t\treturn r.Next(ceiling);",
				"\t}",
				"",
				"\tpublic static void Seed()",
				"\t{",
				"\t\tr = new System.Random();",
				"\t}",
				"",
				"\tpublic static void Seed(int seed)",
				"\t{",
				"\t\tr = new System.Random(seed);",
				"\t}",
				"}");
		}
	}
}
