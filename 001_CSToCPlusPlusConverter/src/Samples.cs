/*
 * Supplies paired code samples: a C# snippet and the C++ text expected from converting it, keyed
 * by a Sample value and available in two layouts. DisplayedName maps each value to a label, and
 * GetSourceAndTarget returns the source snippet together with either the headers-only target or
 * the separated target. Both dispatchers fall back to empty strings for any value outside their
 * cases, so such a value produces no exception. Each private method builds one fixed string by
 * concatenation, with lines separated by a lone carriage return and no line feed. The class holds
 * no state, so the methods can be called in any order.
 */
namespace CSharpToCPlusPlus;
public static class Samples
{
	/// <summary>
	/// Returns a label for a sample, spelled with spaces and punctuation rather than the enum
	/// identifier. For example, Sample.TryCatchFinally gives "Try-Catch-Finally" and
	/// Sample.GenericClasses gives "Generic Classes".
	/// </summary>
	public static string DisplayedName(Sample sample)
	{
		switch (sample)
		{
			case Sample.Arrays:
				return "Arrays";
			case Sample.Casting:
				return "Casting";
			case Sample.Collections:
				return "Collections";
			case Sample.ConditionalCompilation:
				return "Conditional Compilation";
			case Sample.Enums:
				return "Enums";
			case Sample.EventsAndDelegates:
				return "Events && Delegates";
			case Sample.GenericClasses:
				return "Generic Classes";
			case Sample.GenericMethods:
				return "Generic Methods";
			case Sample.Inheritance:
				return "Inheritance";
			case Sample.Interfaces:
				return "Interfaces";
			case Sample.Locking:
				return "Locking";
			case Sample.OperatorOverloading:
				return "Operator Overloading";
			case Sample.Properties:
				return "Properties";
			case Sample.TryCatchFinally:
				return "Try-Catch-Finally";
			// Any value outside the fourteen cases, such as an arbitrary integer cast to Sample,
			// yields an empty label instead of an exception.
			default:
				return "";
		}
	}

	/// <summary>
	/// Assigns both out parameters in every branch, as C# requires before returning. Only target
	/// depends on headerFilesOnly; source never does. For example, Sample.Casting with true gives
	/// CastingSource() and CastingTargetHeadersOnly(), and with false gives CastingSource() and
	/// CastingTargetSeparated(). Separated targets that have bodies to move put declarations under
	/// a "// .h file code:" marker. Their definitions go under "// .cpp file code:" after #include
	/// "snippet.h".
	/// </summary>
	public static void GetSourceAndTarget(Sample sample, out string source, out string target, bool headerFilesOnly)
	{
		switch (sample)
		{
			// Every case has the same shape: set source, pick the target by the flag, then return
			// at once, so no case falls through to the next label. Adding a sample means adding a
			// case here and in DisplayedName, plus one source builder and two target builders.
			case Sample.Arrays:
				source = ArraysSource();
				if (headerFilesOnly)
				{
					target = ArraysTargetHeadersOnly();
					return;
				}
				else
				{
					target = ArraysTargetSeparated();
					return;
				}
			case Sample.Casting:
				source = CastingSource();
				if (headerFilesOnly)
				{
					target = CastingTargetHeadersOnly();
					return;
				}
				else
				{
					target = CastingTargetSeparated();
					return;
				}
			case Sample.Collections:
				source = CollectionsSource();
				if (headerFilesOnly)
				{
					target = CollectionsTargetHeadersOnly();
					return;
				}
				else
				{
					target = CollectionsTargetSeparated();
					return;
				}
			case Sample.ConditionalCompilation:
				source = ConditionalCompilationSource();
				if (headerFilesOnly)
				{
					target = ConditionalCompilationTargetHeadersOnly();
					return;
				}
				else
				{
					target = ConditionalCompilationTargetSeparated();
					return;
				}
			case Sample.Enums:
				source = EnumsSource();
				if (headerFilesOnly)
				{
					target = EnumsTargetHeadersOnly();
					return;
				}
				else
				{
					target = EnumsTargetSeparated();
					return;
				}
			case Sample.EventsAndDelegates:
				source = EventsAndDelegatesSource();
				if (headerFilesOnly)
				{
					target = EventsAndDelegatesTargetHeadersOnly();
					return;
				}
				else
				{
					target = EventsAndDelegatesTargetSeparated();
					return;
				}
			case Sample.GenericClasses:
				source = GenericClassesSource();
				if (headerFilesOnly)
				{
					target = GenericClassesTargetHeadersOnly();
					return;
				}
				else
				{
					target = GenericClassesTargetSeparated();
					return;
				}
			case Sample.GenericMethods:
				source = GenericMethodsSource();
				if (headerFilesOnly)
				{
					target = GenericMethodsTargetHeadersOnly();
					return;
				}
				else
				{
					target = GenericMethodsTargetSeparated();
					return;
				}
			case Sample.Inheritance:
				source = InheritanceSource();
				if (headerFilesOnly)
				{
					target = InheritanceTargetHeadersOnly();
					return;
				}
				else
				{
					target = InheritanceTargetSeparated();
					return;
				}
			case Sample.Interfaces:
				source = InterfacesSource();
				if (headerFilesOnly)
				{
					target = InterfacesTargetHeadersOnly();
					return;
				}
				else
				{
					target = InterfacesTargetSeparated();
					return;
				}
			case Sample.Locking:
				source = LockingSource();
				if (headerFilesOnly)
				{
					target = LockingTargetHeadersOnly();
					return;
				}
				else
				{
					target = LockingTargetSeparated();
					return;
				}
			case Sample.OperatorOverloading:
				source = OperatorOverloadingSource();
				if (headerFilesOnly)
				{
					target = OperatorOverloadingTargetHeadersOnly();
					return;
				}
				else
				{
					target = OperatorOverloadingTargetSeparated();
					return;
				}
			case Sample.Properties:
				source = PropertiesSource();
				if (headerFilesOnly)
				{
					target = PropertiesTargetHeadersOnly();
					return;
				}
				else
				{
					target = PropertiesTargetSeparated();
					return;
				}
			case Sample.TryCatchFinally:
				source = TryCatchFinallySource();
				if (headerFilesOnly)
				{
					target = TryCatchFinallyTargetHeadersOnly();
					return;
				}
				else
				{
					target = TryCatchFinallyTargetSeparated();
					return;
				}
			// Unknown values give two empty strings, matching the empty label DisplayedName
			// returns for them.
			default:
				source = "";
				target = "";
				return;
		}
	}

	/// <summary>
	/// The directive sample keeps #define unchanged, then uses bare symbols after #if and #elif,
	/// passes #else and #endif through, and ends with a #region pair. Each literal both ends and
	/// begins with a carriage return, so a blank line separates consecutive directives.
	/// </summary>
	private static string ConditionalCompilationSource()
	{
		return "#define TEST1\r" + "\r#if x\r" + "\r#elif y\r" + "\r#else\r" + "\r#endif\r" + "\r#region aaa\r" + "\r#endregion";
	}

	/// <summary>
	/// The expected output rewrites "#if x" as "#if defined(x)" and "#elif y" as "#elif
	/// defined(y)", because a C++ #if on a bare identifier tests its value rather than whether it
	/// is defined. The "#region aaa" and "#endregion" lines become comments, as C++ has no region
	/// directive.
	/// </summary>
	private static string ConditionalCompilationTargetHeadersOnly()
	{
		return "#define TEST1\r" + "\r#if defined(x)\r" + "\r#elif defined(y)\r" + "\r#else\r" + "\r#endif\r" + "\r//#region aaa\r" + "\r//#endregion";
	}

	/// <summary>
	/// Returns text identical to the headers-only target, because directives carry no method bodies
	/// and there is nothing to split into header and implementation parts.
	/// </summary>
	private static string ConditionalCompilationTargetSeparated()
	{
		return "#define TEST1\r" + "\r#if defined(x)\r" + "\r#elif defined(y)\r" + "\r#else\r" + "\r#endif\r" + "\r//#region aaa\r" + "\r//#endregion";
	}

	/// <summary>
	/// Exercises a List&lt;int&gt; and a Dictionary&lt;string, int&gt; inside one private method.
	/// It covers construction, Add, indexer reads and writes, Count, a Count == 0 test and Remove.
	/// </summary>
	private static string CollectionsSource()
	{
		return "class Collections\r" + "{\r" + "	private void ListsAndDictionaries()\r" + "	{\r" + "		List<int> myList = new List<int>();\r" + "		myList.Add(1);\r" + "		int i = 1;\r" + "		myList[0] = i;\r" + "		i = myList[0];\r" + "\r" + "		Dictionary<string, int> myDictionary = new Dictionary<string, int>();\r" + "		string s = \"test\";\r" + "		myDictionary.Add(s, 1);\r" + "		myDictionary[s] = 2;\r" + "		int j = myDictionary[s];\r" + "		j = myDictionary.Count;\r" + "		bool b = myDictionary.Count == 0;\r" + "		myDictionary.Remove(s);\r" + "	}\r" + "}";
	}

	/// <summary>
	/// Maps List&lt;int&gt; to std::vector&lt;int&gt; with Add as push_back, and
	/// Dictionary&lt;string, int&gt; to std::unordered_map&lt;std::wstring, int&gt; with Add as
	/// emplace and Remove as erase. Count becomes size(), and the comparison Count == 0 collapses
	/// to empty(). The new expressions vanish because the containers are declared as values. The
	/// "test" literal takes the L prefix to match std::wstring, and the explicit private modifier
	/// becomes a "private:" section.
	/// </summary>
	private static string CollectionsTargetHeadersOnly()
	{
		return "#include <string>\r" + "#include <unordered_map>\r" + "#include <vector>\r" + "\r" + "class Collections\r" + "{\r" + "private:\r" + "	void ListsAndDictionaries()\r" + "	{\r" + "		std::vector<int> myList;\r" + "		myList.push_back(1);\r" + "		int i = 1;\r" + "		myList[0] = i;\r" + "		i = myList[0];\r" + "\r" + "		std::unordered_map<std::wstring, int> myDictionary;\r" + "		std::wstring s = L\"test\";\r" + "		myDictionary.emplace(s, 1);\r" + "		myDictionary[s] = 2;\r" + "		int j = myDictionary[s];\r" + "		j = myDictionary.size();\r" + "		bool b = myDictionary.empty();\r" + "		myDictionary.erase(s);\r" + "	}\r" + "};";
	}

	/// <summary>
	/// The same translation split in two. The header part keeps the includes and a bodiless
	/// declaration. The .cpp part defines Collections::ListsAndDictionaries with its body indented
	/// one tab less, since it is no longer nested in the class.
	/// </summary>
	private static string CollectionsTargetSeparated()
	{
		return "// .h file code:\r" + "\r" + "#include <string>\r" + "#include <unordered_map>\r" + "#include <vector>\r" + "\r" + "class Collections\r" + "{\r" + "private:\r" + "	void ListsAndDictionaries();\r" + "};\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "void Collections::ListsAndDictionaries()\r" + "{\r" + "	std::vector<int> myList;\r" + "	myList.push_back(1);\r" + "	int i = 1;\r" + "	myList[0] = i;\r" + "	i = myList[0];\r" + "\r" + "	std::unordered_map<std::wstring, int> myDictionary;\r" + "	std::wstring s = L\"test\";\r" + "	myDictionary.emplace(s, 1);\r" + "	myDictionary[s] = 2;\r" + "	int j = myDictionary[s];\r" + "	j = myDictionary.size();\r" + "	bool b = myDictionary.empty();\r" + "	myDictionary.erase(s);\r" + "}";
	}

	/// <summary>
	/// Two enums with explicit underlying types: TabSequence on short, whose first member is set to
	/// 0 and the rest implicit, and FormMode on int, written on one line.
	/// </summary>
	private static string EnumsSource()
	{
		return "public enum TabSequence: short\r" + "{\r" + "	ATab = 0,\r" + "	BTab,\r" + "	CTab,\r" + "	DTab,\r" + "	ETab\r" + "}\r\r" + "public enum FormMode: int {EditMode, NewMode, CopyMode}";
	}

	/// <summary>
	/// Each C# enum becomes a scoped enum class that keeps its underlying type and member values,
	/// with a semicolon after the closing brace. The one-line FormMode is laid out one member per
	/// line.
	/// </summary>
	private static string EnumsTargetHeadersOnly()
	{
		return "enum class TabSequence: short\r" + "{\r" + "	ATab = 0,\r" + "	BTab,\r" + "	CTab,\r" + "	DTab,\r" + "	ETab\r" + "};\r\r" + "enum class FormMode: int\r" + "{\r" + "	EditMode,\r" + "	NewMode,\r" + "	CopyMode\r" + "};";
	}

	/// <summary>
	/// Identical to the headers-only target, since enums have no bodies to move into an
	/// implementation part.
	/// </summary>
	private static string EnumsTargetSeparated()
	{
		return "enum class TabSequence: short\r" + "{\r" + "	ATab = 0,\r" + "	BTab,\r" + "	CTab,\r" + "	DTab,\r" + "	ETab\r" + "};\r\r" + "enum class FormMode: int\r" + "{\r" + "	EditMode,\r" + "	NewMode,\r" + "	CopyMode\r" + "};";
	}

	/// <summary>
	/// A generic class with one type parameter, and a method that instantiates it with short as the
	/// type argument.
	/// </summary>
	private static string GenericClassesSource()
	{
		return "public class GenericClass <SomeType>\r" + "{\r" + "}\r" + "\r" + "public class GenericInstantiator\r" + "{\r" + "	public void Method()\r" + "	{\r" + "		GenericClass<short> Var1 = new GenericClass<short>();\r" + "	}\r" + "}";
	}

	/// <summary>
	/// The type parameter becomes template&lt;typename SomeType&gt;. The instance created with new
	/// is held in std::shared_ptr and built with std::make_shared, which is why &lt;memory&gt; is
	/// included. The type argument short stays a plain value type inside the template arguments.
	/// </summary>
	private static string GenericClassesTargetHeadersOnly()
	{
		return "#include <memory>\r" + "\r" + "template<typename SomeType>\r" + "class GenericClass\r" + "{\r" + "};\r" + "\r" + "class GenericInstantiator\r" + "{\r" + "public:\r" + "	void Method()\r" + "	{\r" + "		std::shared_ptr<GenericClass<short>> Var1 = std::make_shared<GenericClass<short>>();\r" + "	}\r" + "};";
	}

	/// <summary>
	/// The template class stays whole in the header part, and only the body of
	/// GenericInstantiator::Method moves to the .cpp part.
	/// </summary>
	private static string GenericClassesTargetSeparated()
	{
		return "// .h file code:\r" + "\r" + "#include <memory>\r" + "\r" + "template<typename SomeType>\r" + "class GenericClass\r" + "{\r" + "};\r" + "\r" + "class GenericInstantiator\r" + "{\r" + "public:\r" + "	void Method();\r" + "};\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "void GenericInstantiator::Method()\r" + "{\r" + "	std::shared_ptr<GenericClass<short>> Var1 = std::make_shared<GenericClass<short>>();\r" + "}";
	}

	/// <summary>
	/// Two overloaded static generic methods, one taking two values of T and one taking a T1 and a
	/// T2. Both are called with explicit type arguments, one call including a DateTime parsed from
	/// a string.
	/// </summary>
	private static string GenericMethodsSource()
	{
		return "public class Comparer\r" + "{\r" + "	public static short Compare<T>(T Arg1, T Arg2)\r" + "	{\r" + "		// ...\r" + "	}\r" + "	public static short Compare<T1, T2>(T1 Arg1, T2 Arg2)\r" + "	{\r" + "		// ...\r" + "	}\r" + "}\r" + "\r" + "public class TestCompare\r" + "{\r" + "	public void Method()\r" + "	{\r" + "		short X = 0;\r" + "		X = Comparer.Compare<int>(10, 20);\r" + "		X = Comparer.Compare<int, DateTime>(10, DateTime.Parse(\"1/1/2005\"));\r" + "	}\r" + "}";
	}

	/// <summary>
	/// Generic static methods become member templates, and member access on a type name changes
	/// from '.' to '::' in both Comparer.Compare and DateTime.Parse. The string passed to Parse
	/// takes the L prefix, while DateTime itself is left as written. The placeholder "// ..."
	/// bodies are copied unchanged.
	/// </summary>
	private static string GenericMethodsTargetHeadersOnly()
	{
		return "class Comparer\r" + "{\r" + "public:\r" + "	template<typename T>\r" + "	static short Compare(T Arg1, T Arg2)\r" + "	{\r" + "		// ...\r" + "	}\r" + "	template<typename T1, typename T2>\r" + "	static short Compare(T1 Arg1, T2 Arg2)\r" + "	{\r" + "		// ...\r" + "	}\r" + "};\r" + "\r" + "class TestCompare\r" + "{\r" + "public:\r" + "	void Method()\r" + "	{\r" + "		short X = 0;\r" + "		X = Comparer::Compare<int>(10, 20);\r" + "		X = Comparer::Compare<int, DateTime>(10, DateTime::Parse(L\"1/1/2005\"));\r" + "	}\r" + "};";
	}

	/// <summary>
	/// Unlike ordinary methods, the two Compare templates keep their bodies in the header part, and
	/// only TestCompare::Method moves to the .cpp part.
	/// </summary>
	private static string GenericMethodsTargetSeparated()
	{
		return "// .h file code:\r" + "\r" + "class Comparer\r" + "{\r" + "public:\r" + "	template<typename T>\r" + "	static short Compare(T Arg1, T Arg2)\r" + "	{\r" + "		// ...\r" + "	}\r" + "	template<typename T1, typename T2>\r" + "	static short Compare(T1 Arg1, T2 Arg2)\r" + "	{\r" + "		// ...\r" + "	}\r" + "};\r" + "\r" + "class TestCompare\r" + "{\r" + "public:\r" + "	void Method();\r" + "};\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "void TestCompare::Method()\r" + "{\r" + "	short X = 0;\r" + "	X = Comparer::Compare<int>(10, 20);\r" + "	X = Comparer::Compare<int, DateTime>(10, DateTime::Parse(L\"1/1/2005\"));\r" + "}";
	}

	/// <summary>
	/// A free-standing method with no enclosing class, holding two C-style casts: one of a variable
	/// and one of an integer literal.
	/// </summary>
	private static string CastingSource()
	{
		return "void SampleCasts()\r" + "{\r" + "	int i = (int)z;\r" + "	float f = (float)3;\r" + "}";
	}

	/// <summary>
	/// Each C-style cast becomes static_cast&lt;T&gt;(expr) with the operand in parentheses, so
	/// (float)3 becomes static_cast&lt;float&gt;(3). A "private:" line precedes the method, because
	/// a C# member with no access modifier is private.
	/// </summary>
	private static string CastingTargetHeadersOnly()
	{
		return "private:\r" + "void SampleCasts()\r" + "{\r" + "	int i = static_cast<int>(z);\r" + "	float f = static_cast<float>(3);\r" + "}";
	}

	/// <summary>
	/// With no class in the source, the .cpp definition is qualified by an angle-bracket
	/// placeholder instead of a class name. The header part holds only the access line and the
	/// declaration.
	/// </summary>
	private static string CastingTargetSeparated()
	{
		return "// .h file code:\r" + "\r" + "private:\r" + "void SampleCasts();\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "void <missing_class_definition>::SampleCasts()\r" + "{\r" + "	int i = static_cast<int>(z);\r" + "	float f = static_cast<float>(3);\r" + "}";
	}

	/// <summary>
	/// An internal class with an unmodified int[] field, a jagged field of a type z, and a method
	/// declaring arrays in each C# form. The forms are unsized, sized by a variable, rectangular,
	/// sized, sized with an initializer, unsized with an initializer, a bare initializer, and two
	/// rectangular initializers.
	/// </summary>
	private static string ArraysSource()
	{
		return "internal class Arrays\r" + "{\r" + "	int[] x1;\r" + "	private z[][] x2;\r\r" + "	private void LocalArrays()\r" + "	{\r" + "		int[] x1;\r" + "		string[] x2 = new string[e];\r" + "		int[,] x3 = new int[2,3];\r" + "		short[] x4 = new short[2];\r" + "		short[] x5 = new short[2] {1,2};\r" + "		short[] x6 = new short[] {1,2};\r" + "		short[] x7 = {1,2};\r" + "		short[,] x8 = new short[2,2] {{1,2}, {3,4}};\r" + "		short[,] x9 = {{1,2}, {3,4}};\r" + "	}\r" + "}";
	}

	/// <summary>
	/// One-dimensional arrays become std::vector, and a size becomes a constructor argument, as in
	/// x2(e) and x4(2). Initializer lists are copied as brace lists with the explicit size dropped,
	/// so new short[2] {1,2} and {1,2} give the same line. The jagged z[][] field becomes nested
	/// vectors of std::shared_ptr&lt;z&gt;, treating z as a class type, while string maps to
	/// std::wstring. The internal modifier is dropped, and both fields go under "private:".
	/// </summary>
	private static string ArraysTargetHeadersOnly()
	{
		// A sized rectangular array has no single-call vector form, so new int[2,3] goes through
		// the appended RectangularVectors helper. RectangularIntVector(2, 3) first builds 2 empty
		// rows, then replaces each with std::vector<int>(3), giving {{0,0,0},{0,0,0}} because that
		// constructor value-initializes its ints. Rectangular arrays with a brace initializer,
		// like x8 and x9, skip the helper and use nested brace lists.
		return "#include <string>\r" + "#include <vector>\r" + "#include <memory>\r" + "#include \"dorbevorectangular_vectors.h\"\r" + "\r" + "class Arrays\r" + "{\r" + "private:\r" + "	std::vector<int> x1;\r" + "	std::vector<std::vector<std::shared_ptr<z>>> x2;\r" + "\r" + "	void LocalArrays()\r" + "	{\r" + "		std::vector<int> x1;\r" + "		std::vector<std::wstring> x2(e);\r" + "// C# TO C++ CONVERTER NOTE: The following call to the 'RectangularVectors' helper class reproduces the rectangular array initialization that is automatic in C#:\r" + "// ORIGINAL LINE: int[,] x3 = new int[2,3];\r" + "		std::vector<std::vector<int>> x3 = RectangularVectors::RectangularIntVector(2, 3);\r" + "		std::vector<short> x4(2);\r" + "		std::vector<short> x5 = {1, 2};\r" + "		std::vector<short> x6 = {1, 2};\r" + "		std::vector<short> x7 = {1, 2};\r" + "		std::vector<std::vector<short>> x8 =\r" + "		{\r" + "			{1, 2},\r" + "			{3, 4}\r" + "		};\r" + "		std::vector<std::vector<short>> x9 =\r" + "		{\r" + "			{1, 2},\r" + "			{3, 4}\r" + "		};\r" + "	}\r" + "};\r" + "\r" + "// Helper class added by C# to C++ Converter:\r" + "\r" + "// ----------------------------------------------------------------------------------------\r" + "// Copyright © 2004 - 2024 Brightfield Codeworks LLC\r" + "// This class can be used by anyone provided that the copyright notice remains intact.\r" + "//\r" + "// This class includes methods to convert multidimensional arrays to C++ vectors.\r" + "// ----------------------------------------------------------------------------------------\r" + "#include <vector>\r" + "\r" + "class RectangularVectors\r" + "{\r" + "public:\r" + "    static std::vector<std::vector<int>> RectangularIntVector(int size1, int size2)\r" + "    {\r" + "        std::vector<std::vector<int>> newVector(size1);\r" + "        for (int vector1 = 0; vector1 < size1; vector1++)\r" + "        {\r" + "            newVector[vector1] = std::vector<int>(size2);\r" + "        }\r" + "\r" + "        return newVector;\r" + "    }\r" + "};";
	}

	/// <summary>
	/// In the separated layout, the RectangularVectors helper sits in the header part after the
	/// Arrays class declaration. The .cpp part holds only Arrays::LocalArrays, whose call to
	/// RectangularIntVector depends on that header being reached through "snippet.h".
	/// </summary>
	private static string ArraysTargetSeparated()
	{
		return "// .h file code:\r" + "\r" + "#include <string>\r" + "#include <vector>\r" + "#include <memory>\r" + "#include \"dorbevorectangular_vectors.h\"\r" + "\r" + "class Arrays\r" + "{\r" + "private:\r" + "	std::vector<int> x1;\r" + "	std::vector<std::vector<std::shared_ptr<z>>> x2;\r" + "\r" + "	void LocalArrays();\r" + "};\r" + "\r" + "// Helper class added by C# to C++ Converter:\r" + "\r" + "// ----------------------------------------------------------------------------------------\r" + "// Copyright © 2004 - 2024 Brightfield Codeworks LLC\r" + "// This class can be used by anyone provided that the copyright notice remains intact.\r" + "//\r" + "// This class includes methods to convert multidimensional arrays to C++ vectors.\r" + "// ----------------------------------------------------------------------------------------\r" + "#include <vector>\r" + "\r" + "class RectangularVectors\r" + "{\r" + "public:\r" + "    static std::vector<std::vector<int>> RectangularIntVector(int size1, int size2)\r" + "    {\r" + "        std::vector<std::vector<int>> newVector(size1);\r" + "        for (int vector1 = 0; vector1 < size1; vector1++)\r" + "        {\r" + "            newVector[vector1] = std::vector<int>(size2);\r" + "        }\r" + "\r" + "        return newVector;\r" + "    }\r" + "};\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "void Arrays::LocalArrays()\r" + "{\r" + "	std::vector<int> x1;\r" + "	std::vector<std::wstring> x2(e);\r" + "// C# TO C++ CONVERTER NOTE: The following call to the 'RectangularVectors' helper class reproduces the rectangular array initialization that is automatic in C#:\r" + "// ORIGINAL LINE: int[,] x3 = new int[2,3];\r" + "	std::vector<std::vector<int>> x3 = RectangularVectors::RectangularIntVector(2, 3);\r" + "	std::vector<short> x4(2);\r" + "	std::vector<short> x5 = {1, 2};\r" + "	std::vector<short> x6 = {1, 2};\r" + "	std::vector<short> x7 = {1, 2};\r" + "	std::vector<std::vector<short>> x8 =\r" + "	{\r" + "		{1, 2},\r" + "		{3, 4}\r" + "	};\r" + "	std::vector<std::vector<short>> x9 =\r" + "	{\r" + "		{1, 2},\r" + "		{3, 4}\r" + "	};\r" + "}";
	}

	/// <summary>
	/// An event source with a parameterless delegate type and an event of that type, raised by
	/// direct invocation. A client subscribes a named method, raises the event, unsubscribes the
	/// method, then subscribes a lambda that calls the same method.
	/// </summary>
	private static string EventsAndDelegatesSource()
	{
		return "public class EventSource\r" + "{\r" + "	public delegate void FooDelegate();\r" + "	public event FooDelegate FooEvent;\r" + "\r" + "	public void RaiseFooEvent()\r" + "	{\r" + "		FooEvent();\r" + "	}\r" + "}\r" + "\r" + "public class EventClient\r" + "{\r" + "	public void SubscribeAndUnsubscribe()\r" + "	{\r" + "		EventSource t = new EventSource();\r" + "		t.FooEvent += HandleFooEvent;\r" + "		t.RaiseFooEvent();\r" + "		t.FooEvent -= HandleFooEvent;\r" + "\r" + "		t.FooEvent += () =>\r" + "		{\r" + "			HandleFooEvent();\r" + "		};\r" + "	}\r" + "\r" + "	private void HandleFooEvent()\r" + "	{\r" + "	}\r" + "}";
	}

	/// <summary>
	/// The delegate becomes a std::function&lt;void ()&gt; alias, and the event becomes a
	/// std::shared_ptr to a DorbevoEvent built with std::make_shared. Raising loops over
	/// listeners() and calls each one, so it walks a freshly built vector rather than the stored
	/// containers. The += operator with a method name becomes addListener, keyed by that name as a
	/// wide string and wrapping the method in a lambda that captures by reference. The -= operator
	/// becomes removeListener with the same name. Named handlers come out in unordered_map
	/// iteration order, which the standard leaves unspecified.
	/// </summary>
	private static string EventsAndDelegatesTargetHeadersOnly()
	{
		// Events become a shared DorbevoEvent. Listeners added with a method name are kept in a
		// map, so adding the same name twice keeps the first handler, and removing by that name
		// works. Listeners added as lambdas have no name and cannot be removed. listeners()
		// returns the named handlers first and then the lambdas in the order they were added.
		return "#include <memory>\r" + "#include \"dorbevoevent.h\"\r" + "\r" + "class EventSource\r" + "{\r" + "	using FooDelegate = std::function<void ()>;\r" + "public:\r" + "	std::shared_ptr<DorbevoEvent<FooDelegate>> FooEvent = std::make_shared<DorbevoEvent<FooDelegate>>();\r" + "\r" + "	void RaiseFooEvent()\r" + "	{\r" + "		for (auto listener : FooEvent->listeners())\r" + "		{\r" + "			listener();\r" + "		}\r" + "	}\r" + "};\r" + "\r" + "class EventClient\r" + "{\r" + "public:\r" + "	void SubscribeAndUnsubscribe()\r" + "	{\r" + "		std::shared_ptr<EventSource> t = std::make_shared<EventSource>();\r" + "		t->FooEvent->addListener(L\"HandleFooEvent\", [&] () {HandleFooEvent();});\r" + "		t->RaiseFooEvent();\r" + "		t->FooEvent->removeListener(L\"HandleFooEvent\");\r" + "\r" + "		t->FooEvent->addListener([&] ()\r" + "		{\r" + "			HandleFooEvent();\r" + "		});\r" + "	}\r" + "\r" + "private:\r" + "	void HandleFooEvent()\r" + "	{\r" + "	}\r" + "};\r" + "\r" + "// Helper class added by C# to C++ Converter:\r" + "\r" + "// ----------------------------------------------------------------------------------------\r" + "// Copyright © 2004 - 2024 Brightfield Codeworks LLC\r" + "// This class can be used by anyone provided that the copyright notice remains intact.\r" + "//\r" + "// This class is used to convert C# events to C++.\r" + "// ----------------------------------------------------------------------------------------\r" + "#include <string>\r" + "#include <unordered_map>\r" + "#include <vector>\r" + "#include <functional>\r" + "\r" + "template<typename T>\r" + "class DorbevoEvent final\r" + "{\r" + "private:\r" + "	std::unordered_map<std::wstring, T> namedListeners;\r" + "public:\r" + "	void addListener(const std::wstring &methodName, T namedEventHandlerMethod)\r" + "	{\r" + "		if (namedListeners.find(methodName) == namedListeners.end())\r" + "			namedListeners[methodName] = namedEventHandlerMethod;\r" + "	}\r" + "	void removeListener(const std::wstring &methodName)\r" + "	{\r" + "		if (namedListeners.find(methodName) != namedListeners.end())\r" + "			namedListeners.erase(methodName);\r" + "	}\r" + "\r" + "private:\r" + "	std::vector<T> anonymousListeners;\r" + "public:\r" + "	void addListener(T unnamedEventHandlerMethod)\r" + "	{\r" + "		anonymousListeners.push_back(unnamedEventHandlerMethod);\r" + "	}\r" + "\r" + "	std::vector<T> listeners()\r" + "	{\r" + "		std::vector<T> allListeners;\r" + "		for (auto listener : namedListeners)\r" + "		{\r" + "			allListeners.push_back(listener.second);\r" + "		}\r" + "		allListeners.insert(allListeners.end(), anonymousListeners.begin(), anonymousListeners.end());\r" + "		return allListeners;\r" + "	}\r" + "};";
	}

	/// <summary>
	/// The .cpp part defines EventSource::RaiseFooEvent, EventClient::SubscribeAndUnsubscribe and
	/// EventClient::HandleFooEvent. HandleFooEvent is empty in the source but still gets its own
	/// empty definition there.
	/// </summary>
	private static string EventsAndDelegatesTargetSeparated()
	{
		// Only method bodies are moved to the implementation part. The FooDelegate alias, the
		// event member and the DorbevoEvent helper all stay in the header part.
		return "// .h file code:\r" + "\r" + "#include <memory>\r" + "#include \"dorbevoevent.h\"\r" + "\r" + "class EventSource\r" + "{\r" + "	using FooDelegate = std::function<void ()>;\r" + "public:\r" + "	std::shared_ptr<DorbevoEvent<FooDelegate>> FooEvent = std::make_shared<DorbevoEvent<FooDelegate>>();\r" + "\r" + "	void RaiseFooEvent();\r" + "};\r" + "\r" + "class EventClient\r" + "{\r" + "public:\r" + "	void SubscribeAndUnsubscribe();\r" + "\r" + "private:\r" + "	void HandleFooEvent();\r" + "};\r" + "\r" + "// Helper class added by C# to C++ Converter:\r" + "\r" + "// ----------------------------------------------------------------------------------------\r" + "// Copyright © 2004 - 2024 Brightfield Codeworks LLC\r" + "// This class can be used by anyone provided that the copyright notice remains intact.\r" + "//\r" + "// This class is used to convert C# events to C++.\r" + "// ----------------------------------------------------------------------------------------\r" + "#include <string>\r" + "#include <unordered_map>\r" + "#include <vector>\r" + "#include <functional>\r" + "\r" + "template<typename T>\r" + "class DorbevoEvent final\r" + "{\r" + "private:\r" + "	std::unordered_map<std::wstring, T> namedListeners;\r" + "public:\r" + "	void addListener(const std::wstring &methodName, T namedEventHandlerMethod)\r" + "	{\r" + "		if (namedListeners.find(methodName) == namedListeners.end())\r" + "			namedListeners[methodName] = namedEventHandlerMethod;\r" + "	}\r" + "	void removeListener(const std::wstring &methodName)\r" + "	{\r" + "		if (namedListeners.find(methodName) != namedListeners.end())\r" + "			namedListeners.erase(methodName);\r" + "	}\r" + "\r" + "private:\r" + "	std::vector<T> anonymousListeners;\r" + "public:\r" + "	void addListener(T unnamedEventHandlerMethod)\r" + "	{\r" + "		anonymousListeners.push_back(unnamedEventHandlerMethod);\r" + "	}\r" + "\r" + "	std::vector<T> listeners()\r" + "	{\r" + "		std::vector<T> allListeners;\r" + "		for (auto listener : namedListeners)\r" + "		{\r" + "			allListeners.push_back(listener.second);\r" + "		}\r" + "		allListeners.insert(allListeners.end(), anonymousListeners.begin(), anonymousListeners.end());\r" + "		return allListeners;\r" + "	}\r" + "};\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "void EventSource::RaiseFooEvent()\r" + "{\r" + "	for (auto listener : FooEvent->listeners())\r" + "	{\r" + "		listener();\r" + "	}\r" + "}\r" + "\r" + "void EventClient::SubscribeAndUnsubscribe()\r" + "{\r" + "	std::shared_ptr<EventSource> t = std::make_shared<EventSource>();\r" + "	t->FooEvent->addListener(L\"HandleFooEvent\", [&] () {HandleFooEvent();});\r" + "	t->RaiseFooEvent();\r" + "	t->FooEvent->removeListener(L\"HandleFooEvent\");\r" + "\r" + "	t->FooEvent->addListener([&] ()\r" + "	{\r" + "		HandleFooEvent();\r" + "	});\r" + "}\r" + "\r" + "void EventClient::HandleFooEvent()\r" + "{\r" + "}";
	}

	/// <summary>
	/// A class that locks on this, on a private instance object, and, from a static method, on a
	/// private static object. Each lock holds a placeholder body.
	/// </summary>
	private static string LockingSource()
	{
		return "public class FooSync\r" + "{\r" + "	private object myInstanceObject = new object();\r" + "	private static object myStaticObject = new object();\r" + "\r" + "	public virtual void instanceMethod()\r" + "	{\r" + "		lock (this)\r" + "		{\r" + "			// ...\r" + "		}\r" + "\r" + "		lock (myInstanceObject)\r" + "		{\r" + "			// ...\r" + "		}\r" + "	}\r" + "\r" + "	public static void staticMethod()\r" + "	{\r" + "		lock (myStaticObject)\r" + "		{\r" + "			// ...\r" + "		}\r" + "	}\r" + "}";
	}

	/// <summary>
	/// Each lock-object field becomes a std::mutex, the static one a static std::mutex. Because an
	/// ordinary C++ object has no built-in monitor, lock (this) gets a new private mutex member,
	/// lock_object. Each lock block becomes a bare scope opening with std::scoped_lock, so the
	/// mutex is released when that scope ends, including when an exception leaves it. The class
	/// also derives from std::enable_shared_from_this&lt;FooSync&gt;, from &lt;memory&gt;.
	/// </summary>
	private static string LockingTargetHeadersOnly()
	{
		return "#include <mutex>\r" + "#include <memory>\r" + "\r" + "class FooSync : public std::enable_shared_from_this<FooSync>\r" + "{\r" + "private:\r" + "	std::mutex lock_object;\r" + "\r" + "	std::mutex myInstanceObject;\r" + "	static std::mutex myStaticObject;\r" + "\r" + "public:\r" + "	virtual void instanceMethod()\r" + "	{\r" + "		{\r" + "			std::scoped_lock<std::mutex> lock(lock_object);\r" + "			// ...\r" + "		}\r" + "\r" + "		{\r" + "			std::scoped_lock<std::mutex> lock(myInstanceObject);\r" + "			// ...\r" + "		}\r" + "	}\r" + "\r" + "	static void staticMethod()\r" + "	{\r" + "		{\r" + "			std::scoped_lock<std::mutex> lock(myStaticObject);\r" + "			// ...\r" + "		}\r" + "	}\r" + "};";
	}

	/// <summary>
	/// Member declarations, including the static mutex, stay in the header part. Both method bodies
	/// move to the .cpp part with their inner lock scopes kept.
	/// </summary>
	private static string LockingTargetSeparated()
	{
		return "// .h file code:\r" + "\r" + "#include <mutex>\r" + "#include <memory>\r" + "\r" + "class FooSync : public std::enable_shared_from_this<FooSync>\r" + "{\r" + "private:\r" + "	std::mutex lock_object;\r" + "\r" + "	std::mutex myInstanceObject;\r" + "	static std::mutex myStaticObject;\r" + "\r" + "public:\r" + "	virtual void instanceMethod();\r" + "\r" + "	static void staticMethod();\r" + "};\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "void FooSync::instanceMethod()\r" + "{\r" + "	{\r" + "		std::scoped_lock<std::mutex> lock(lock_object);\r" + "		// ...\r" + "	}\r" + "\r" + "	{\r" + "		std::scoped_lock<std::mutex> lock(myInstanceObject);\r" + "		// ...\r" + "	}\r" + "}\r" + "\r" + "void FooSync::staticMethod()\r" + "{\r" + "	{\r" + "		std::scoped_lock<std::mutex> lock(myStaticObject);\r" + "		// ...\r" + "	}\r" + "}";
	}

	/// <summary>
	/// An interface with a void method, a short-returning method and a get-only int property, and a
	/// class that implements all three.
	/// </summary>
	private static string InterfacesSource()
	{
		return "public interface SampleInterface\r" + "{\r" + "	void InterfaceSub();\r" + "	short InterfaceFunction();\r" + "	int InterfaceProperty {get;}\r" + "}\r" + "\r" + "public class UseInterface : SampleInterface\r" + "{\r" + "	public void InterfaceSub()\r" + "	{\r" + "	}\r" + "\r" + "	public short InterfaceFunction()\r" + "	{\r" + "		return 1;\r" + "	}\r" + "\r" + "	public int InterfaceProperty\r" + "	{\r" + "		get\r" + "		{\r" + "			return 2;\r" + "		}\r" + "	}\r" + "}";
	}

	/// <summary>
	/// The interface becomes a class of pure virtual functions marked "= 0", and the get-only
	/// property becomes a const getter with a "get" prefix. The implementing class inherits
	/// publicly and marks each member override. Everything sits under "public:", matching the
	/// public members on both sides of the source.
	/// </summary>
	private static string InterfacesTargetHeadersOnly()
	{
		return "class SampleInterface\r" + "{\r" + "public:\r" + "	virtual void InterfaceSub() = 0;\r" + "	virtual short InterfaceFunction() = 0;\r" + "	virtual int getInterfaceProperty() const = 0;\r" + "};\r" + "\r" + "class UseInterface : public SampleInterface\r" + "{\r" + "public:\r" + "	void InterfaceSub() override\r" + "	{\r" + "	}\r" + "\r" + "	short InterfaceFunction() override\r" + "	{\r" + "		return 1;\r" + "	}\r" + "\r" + "	int getInterfaceProperty() const override\r" + "	{\r" + "		return 2;\r" + "	}\r" + "};";
	}

	/// <summary>
	/// The header part keeps the abstract class and the override declarations. The .cpp part
	/// defines each UseInterface member and repeats const on the getter, since a const member
	/// function's definition must match its declaration.
	/// </summary>
	private static string InterfacesTargetSeparated()
	{
		return "// .h file code:\r" + "\r" + "class SampleInterface\r" + "{\r" + "public:\r" + "	virtual void InterfaceSub() = 0;\r" + "	virtual short InterfaceFunction() = 0;\r" + "	virtual int getInterfaceProperty() const = 0;\r" + "};\r" + "\r" + "class UseInterface : public SampleInterface\r" + "{\r" + "public:\r" + "	void InterfaceSub() override;\r" + "\r" + "	short InterfaceFunction() override;\r" + "\r" + "	int getInterfaceProperty() const override;\r" + "};\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "void UseInterface::InterfaceSub()\r" + "{\r" + "}\r" + "\r" + "short UseInterface::InterfaceFunction()\r" + "{\r" + "	return 1;\r" + "}\r" + "\r" + "int UseInterface::getInterfaceProperty() const\r" + "{\r" + "	return 2;\r" + "}";
	}

	/// <summary>
	/// An abstract base with an abstract protected method and three abstract properties: get-only,
	/// set-only and get-set. A sealed class overrides the method and Prop1, and an unsealed class
	/// overrides both with members that are themselves sealed.
	/// </summary>
	private static string InheritanceSource()
	{
		return "public abstract class A\r" + "{\r" + "	protected abstract void Method();\r" + "	public abstract int Prop1 {get;}\r" + "	public abstract int Prop2 {set;}\r" + "	public abstract int Prop3 {get; set;}\r" + "}\r" + "\r" + "public sealed class B : A\r" + "{\r" + "	protected override void Method()\r" + "	{\r" + "	}\r" + "	public override int Prop1\r" + "	{\r" + "		get\r" + "		{\r" + "			return 1;\r" + "		}\r" + "	}\r" + "}\r" + "\r" + "public class C : A\r" + "{\r" + "	protected override sealed void Method()\r" + "	{\r" + "	}\r" + "	public override sealed int Prop1\r" + "	{\r" + "		get\r" + "		{\r" + "			return 2;\r" + "		}\r" + "	}\r" + "}";
	}

	/// <summary>
	/// Abstract members become pure virtuals. A property yields a const getter for get and a void
	/// setter taking "int value" for set, so Prop3 produces two functions. A sealed class maps to
	/// "class B final", while "override sealed" on a member maps to "final override", which blocks
	/// further overriding of that member only. Access modifiers become sections that switch between
	/// "protected:" and "public:".
	/// </summary>
	private static string InheritanceTargetHeadersOnly()
	{
		return "class A\r" + "{\r" + "protected:\r" + "	virtual void Method() = 0;\r" + "public:\r" + "	virtual int getProp1() const = 0;\r" + "	virtual void setProp2(int value) = 0;\r" + "	virtual int getProp3() const = 0;\r" + "	virtual void setProp3(int value) = 0;\r" + "};\r" + "\r" + "class B final : public A\r" + "{\r" + "protected:\r" + "	void Method() override\r" + "	{\r" + "	}\r" + "public:\r" + "	int getProp1() const override\r" + "	{\r" + "		return 1;\r" + "	}\r" + "};\r" + "\r" + "class C : public A\r" + "{\r" + "protected:\r" + "	void Method() final override\r" + "	{\r" + "	}\r" + "public:\r" + "	int getProp1() const final override\r" + "	{\r" + "		return 2;\r" + "	}\r" + "};";
	}

	/// <summary>
	/// The header part keeps A whole, since it has no bodies, and declares B and C. The four bodies
	/// go to the .cpp part, qualified by B:: or C::. There, final and override are not repeated,
	/// because C++ accepts those specifiers only on the declaration inside the class.
	/// </summary>
	private static string InheritanceTargetSeparated()
	{
		return "// .h file code:\r" + "\r" + "class A\r" + "{\r" + "protected:\r" + "	virtual void Method() = 0;\r" + "public:\r" + "	virtual int getProp1() const = 0;\r" + "	virtual void setProp2(int value) = 0;\r" + "	virtual int getProp3() const = 0;\r" + "	virtual void setProp3(int value) = 0;\r" + "};\r" + "\r" + "class B final : public A\r" + "{\r" + "protected:\r" + "	void Method() override;\r" + "public:\r" + "	int getProp1() const override;\r" + "};\r" + "\r" + "class C : public A\r" + "{\r" + "protected:\r" + "	void Method() final override;\r" + "public:\r" + "	int getProp1() const final override;\r" + "};\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "void B::Method()\r" + "{\r" + "}\r" + "\r" + "int B::getProp1() const\r" + "{\r" + "	return 1;\r" + "}\r" + "\r" + "void C::Method()\r" + "{\r" + "}\r" + "\r" + "int C::getProp1() const\r" + "{\r" + "	return 2;\r" + "}";
	}

	/// <summary>
	/// Standalone static operator definitions without an enclosing class, covering logical not,
	/// modulo, bitwise, arithmetic, comparison and shift operators on SomeType.
	/// </summary>
	private static string OperatorOverloadingSource()
	{
		return "public static bool operator !(SomeType X)\r" + "{\r" + "  // ...\r" + "}\r" + "public static long operator %(SomeType X, short Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static bool operator &(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static bool operator |(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static bool operator ^(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static long operator +(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static long operator -(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static long operator *(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static long operator /(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static bool operator ==(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static bool operator !=(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static bool operator <(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static bool operator <=(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static bool operator >(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static bool operator >=(SomeType X, SomeType Y)\r" + "{\r" + "  // ...\r" + "}\r" + "public static SomeType operator <<(SomeType X)\r" + "{\r" + "  // ...\r" + "}\r" + "public static SomeType operator >>(SomeType X)\r" + "{\r" + "  // ...\r" + "}";
	}

	/// <summary>
	/// Each static operator becomes a member operator: the first SomeType parameter X is dropped,
	/// with the object itself taking its place. A remaining SomeType parameter is passed as const
	/// SomeType &amp;, while a short parameter stays by value. Long results become long long, and
	/// SomeType results become std::shared_ptr&lt;SomeType&gt;, which is why &lt;memory&gt; is
	/// included. The one-parameter forms, such as operator !, take no parameters.
	/// </summary>
	private static string OperatorOverloadingTargetHeadersOnly()
	{
		return "#include <memory>\r" + "\r" + "public:\r" + "bool operator !()\r" + "{\r" + "  // ...\r" + "}\r" + "long long operator % (short Y)\r" + "{\r" + "  // ...\r" + "}\r" + "bool operator &(const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "bool operator | (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "bool operator ^ (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "long long operator + (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "long long operator - (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "long long operator *(const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "long long operator / (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "bool operator == (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "bool operator != (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "bool operator < (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "bool operator <= (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "bool operator > (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "bool operator >= (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "std::shared_ptr<SomeType> operator << ()\r" + "{\r" + "  // ...\r" + "}\r" + "std::shared_ptr<SomeType> operator >> ()\r" + "{\r" + "  // ...\r" + "}";
	}

	/// <summary>
	/// The .cpp definitions carry the same angle-bracket placeholder qualifier as the separated
	/// casting sample, since these operators have no enclosing class in the source.
	/// </summary>
	private static string OperatorOverloadingTargetSeparated()
	{
		return "// .h file code:\r" + "\r" + "#include <memory>\r" + "\r" + "public:\r" + "bool operator !();\r" + "long long operator % (short Y);\r" + "bool operator &(const SomeType &Y);\r" + "bool operator | (const SomeType &Y);\r" + "bool operator ^ (const SomeType &Y);\r" + "long long operator + (const SomeType &Y);\r" + "long long operator - (const SomeType &Y);\r" + "long long operator *(const SomeType &Y);\r" + "long long operator / (const SomeType &Y);\r" + "bool operator == (const SomeType &Y);\r" + "bool operator != (const SomeType &Y);\r" + "bool operator < (const SomeType &Y);\r" + "bool operator <= (const SomeType &Y);\r" + "bool operator > (const SomeType &Y);\r" + "bool operator >= (const SomeType &Y);\r" + "std::shared_ptr<SomeType> operator << ();\r" + "std::shared_ptr<SomeType> operator >> ();\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "bool <missing_class_definition>::operator !()\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "long long <missing_class_definition>::operator % (short Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "bool <missing_class_definition>::operator &(const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "bool <missing_class_definition>::operator | (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "bool <missing_class_definition>::operator ^ (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "long long <missing_class_definition>::operator + (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "long long <missing_class_definition>::operator - (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "long long <missing_class_definition>::operator *(const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "long long <missing_class_definition>::operator / (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "bool <missing_class_definition>::operator == (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "bool <missing_class_definition>::operator != (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "bool <missing_class_definition>::operator < (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "bool <missing_class_definition>::operator <= (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "bool <missing_class_definition>::operator > (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "bool <missing_class_definition>::operator >= (const SomeType &Y)\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "std::shared_ptr<SomeType> <missing_class_definition>::operator << ()\r" + "{\r" + "  // ...\r" + "}\r" + "\r" + "std::shared_ptr<SomeType> <missing_class_definition>::operator >> ()\r" + "{\r" + "  // ...\r" + "}";
	}

	/// <summary>
	/// Three properties outside any class (get-set, get-only and set-only), whose setters write a
	/// field x. It also has a class whose int indexer both reads and writes an int[] field.
	/// </summary>
	private static string PropertiesSource()
	{
		return "public short Sample1\r" + "{\r" + "	get\r" + "	{\r" + "		return 1;\r" + "	}\r" + "	set\r" + "	{\r" + "		x = value;\r" + "	}\r" + "}\r" + "\r" + "public short Sample2\r" + "{\r" + "	get\r" + "	{\r" + "		return 1;\r" + "	}\r" + "}\r" + "\r" + "public short Sample3\r" + "{\r" + "	set\r" + "	{\r" + "		x = value;\r" + "	}\r" + "}\r" + "\r" + "// indexers:\r" + "public class ClassWithIndexer\r" + "{\r" + "	private int[] x;\r" + "	public int this[int index]\r" + "	{\r" + "		get\r" + "		{\r" + "			return x[index];\r" + "		}\r" + "		set\r" + "		{\r" + "			x[index] = value;\r" + "		}\r" + "	}\r" + "}";
	}

	/// <summary>
	/// A property becomes a "get" function marked const and a "set" function taking "short value",
	/// each emitted only when the C# accessor exists. So Sample2 yields only a getter and Sample3
	/// only a setter. The indexer's get and set merge into one operator [] returning int &amp;, so
	/// callers read and assign through the same reference. The int[] field becomes
	/// std::vector&lt;int&gt;.
	/// </summary>
	private static string PropertiesTargetHeadersOnly()
	{
		return "#include <vector>\r" + "\r" + "public:\r" + "short getSample1() const\r" + "{\r" + "	return 1;\r" + "}\r" + "void setSample1(short value)\r" + "{\r" + "	x = value;\r" + "}\r" + "\r" + "short getSample2() const\r" + "{\r" + "	return 1;\r" + "}\r" + "\r" + "void setSample3(short value)\r" + "{\r" + "	x = value;\r" + "}\r" + "\r" + "// indexers:\r" + "class ClassWithIndexer\r" + "{\r" + "private:\r" + "	std::vector<int> x;\r" + "public:\r" + "	int &operator [](int index)\r" + "	{\r" + "		return x[index];\r" + "	}\r" + "};";
	}

	/// <summary>
	/// The header part declares the accessor functions and the indexer. In the .cpp part, the
	/// indexer is qualified by ClassWithIndexer::, while the classless properties take the
	/// placeholder qualifier.
	/// </summary>
	private static string PropertiesTargetSeparated()
	{
		return "// .h file code:\r" + "\r" + "#include <vector>\r" + "\r" + "public:\r" + "short getSample1() const;\r" + "void setSample1(short value);\r" + "\r" + "short getSample2() const;\r" + "\r" + "void setSample3(short value);\r" + "\r" + "// indexers:\r" + "class ClassWithIndexer\r" + "{\r" + "private:\r" + "	std::vector<int> x;\r" + "public:\r" + "	int &operator [](int index);\r" + "};\r" + "\r" + "// .cpp file code:\r" + "\r" + "#include \"snippet.h\"\r" + "\r" + "short <missing_class_definition>::getSample1() const\r" + "{\r" + "	return 1;\r" + "}\r" + "\r" + "void <missing_class_definition>::setSample1(short value)\r" + "{\r" + "	x = value;\r" + "}\r" + "\r" + "short <missing_class_definition>::getSample2() const\r" + "{\r" + "	return 1;\r" + "}\r" + "\r" + "void <missing_class_definition>::setSample3(short value)\r" + "{\r" + "	x = value;\r" + "}\r" + "\r" + "int &ClassWithIndexer::operator [](int index)\r" + "{\r" + "	return x[index];\r" + "}";
	}

	/// <summary>
	/// A try with a catch of Exception that has no variable and throws a new exception, a catch-all
	/// that rethrows, and an empty finally. A comment line sits between the try and the first
	/// catch.
	/// </summary>
	private static string TryCatchFinallySource()
	{
		return "try\r" + "{\r" + "}\r" + "// in C# we can specify a general exception without a variable, but not in C++:\r" + "catch (Exception)\r" + "{\r" + "	throw new Exception(message);\r" + "}\r" + "catch\r" + "{\r" + "	throw;\r" + "}\r" + "finally\r" + "{\r" + "}";
	}

	/// <summary>
	/// The catch of Exception becomes catch (const std::runtime_error &amp;e1) with a generated
	/// variable name, and the new Exception thrown becomes std::runtime_error(message), from
	/// &lt;stdexcept&gt;. The bare catch becomes catch (...), and the plain rethrow is kept. The
	/// finally block is copied as written, with a note line above it, and the source comment line
	/// passes through unchanged.
	/// </summary>
	private static string TryCatchFinallyTargetHeadersOnly()
	{
		return "#include <stdexcept>\r" + "\r" + "try\r" + "{\r" + "}\r" + "// in C# we can specify a general exception without a variable, but not in C++:\r" + "catch (const std::runtime_error &e1)\r" + "{\r" + "	throw std::runtime_error(message);\r" + "}\r" + "catch (...)\r" + "{\r" + "	throw;\r" + "}\r" + "// C# TO C++ CONVERTER TASK: There is no C++ equivalent to the exception 'finally' clause:\r" + "finally\r" + "{\r" + "}";
	}

	/// <summary>
	/// Identical to the headers-only target, because this snippet has no declarations to split and
	/// so carries no .h or .cpp markers.
	/// </summary>
	private static string TryCatchFinallyTargetSeparated()
	{
		return "#include <stdexcept>\r" + "\r" + "try\r" + "{\r" + "}\r" + "// in C# we can specify a general exception without a variable, but not in C++:\r" + "catch (const std::runtime_error &e1)\r" + "{\r" + "	throw std::runtime_error(message);\r" + "}\r" + "catch (...)\r" + "{\r" + "	throw;\r" + "}\r" + "// C# TO C++ CONVERTER TASK: There is no C++ equivalent to the exception 'finally' clause:\r" + "finally\r" + "{\r" + "}";
	}
}
