/*
 * Supplies paired code samples keyed by the Sample enum: C++ text to convert, and the Java text to
 * show as the conversion's result. DisplayedName turns an enum value into a label.
 * GetSourceAndTarget uses a switch to pick one private Source/Target method pair per value, and
 * each of those returns a fixed string literal. Nothing is stored between calls, so the methods
 * can be called in any order and as often as needed. An enum value with no case gets empty strings
 * from both public methods.
 */
using System;
using JCore.Enums;

/// <summary>
/// A static class with no fields. Both public methods switch over the same twelve enum values. A
/// new sample needs a case in each switch and a new pair of private methods, or it shows up with a
/// blank label and blank code.
/// </summary>
public static class Samples
{
	/// <summary>
	/// Gets the sample name to display in the sample drop-down list.
	/// </summary>
	public static string DisplayedName(Sample sample)
	{
		// Each case returns a hard-coded label instead of the enum member's name. For example,
		// DefinesSample maps to "Defines" and TypeDefSamples maps to "TypeDef".
		switch (sample)
		{
			case Sample.Arrays:
				return "Arrays";
			case Sample.Collections:
				return "Collections";
			case Sample.ConstructorsAndDestructors:
				// The string is returned exactly as written, so the caller receives both ampersand
				// characters. Any handling of the doubled ampersand is left to whatever displays
				// the label.
				return "Constructors && Destructors";
			case Sample.DeclspecProperties:
				return "Declspec Properties";
			case Sample.DefaultParameterValues:
				return "Default Parameter Values";
			case Sample.DefinesSample:
				return "Defines";
			case Sample.FunctionPointers:
				return "Function Pointers";
			case Sample.Indexers:
				return "Indexers";
			case Sample.Inheritance:
				return "Inheritance";
			case Sample.OperatorOverloading:
				return "Operator Overloading";
			case Sample.PureVirtualMethods:
				return "Pure Virtual Methods";
			case Sample.TypeDefSamples:
				return "TypeDef";
			default:
				// Any enum value without a case, including a numeric value cast to Sample, falls
				// through to an empty label rather than throwing.
				return "";
		}
	}

	/// <summary>
	/// Gets the source code for the passed sample to input into the converter and the target code to display as the result.
	/// </summary>
	public static void GetSourceAndTarget(Sample sample, out string source, out string target)
	{
		// Every case assigns both out parameters from the matching private pair and then returns
		// at once. C# requires out parameters to be assigned on every path, which is why the
		// default case must set them too.
		switch (sample)
		{
			case Sample.Arrays:
				source = ArraysSource();
				target = ArraysTarget();
				return;
			case Sample.Collections:
				source = CollectionsSource();
				target = CollectionsTarget();
				return;
			case Sample.ConstructorsAndDestructors:
				source = ConstructorsAndDestructorsSource();
				target = ConstructorsAndDestructorsTarget();
				return;
			case Sample.DeclspecProperties:
				source = DeclspecPropertiesSource();
				target = DeclspecPropertiesTarget();
				return;
			case Sample.DefaultParameterValues:
				source = DefaultParameterValuesSource();
				target = DefaultParameterValuesTarget();
				return;
			case Sample.DefinesSample:
				source = DefinesSource();
				target = DefinesTarget();
				return;
			case Sample.FunctionPointers:
				source = FunctionPointersSource();
				target = FunctionPointersTarget();
				return;
			case Sample.Indexers:
				source = IndexersSource();
				target = IndexersTarget();
				return;
			case Sample.Inheritance:
				source = InheritanceSource();
				target = InheritanceTarget();
				return;
			case Sample.OperatorOverloading:
				source = OperatorOverloadingSource();
				target = OperatorOverloadingTarget();
				return;
			case Sample.PureVirtualMethods:
				source = PureVirtualMethodsSource();
				target = PureVirtualMethodsTarget();
				return;
			case Sample.TypeDefSamples:
				source = TypeDefSource();
				target = TypeDefTarget();
				return;
			default:
				// An unmatched value yields empty source and empty target, so the caller shows
				// nothing instead of getting an exception.
				source = "";
				target = "";
				return;
		}
	}

	/// <summary>
	/// The private methods below come in pairs. The Source method returns C++ input and the Target
	/// method returns the Java output expected for it. All lines are joined with \r\n, and
	/// indentation uses \t or spaces, so the text keeps its layout when displayed.
	/// </summary>
	private static string DeclspecPropertiesSource()
	{
		// The first class uses a declspec property with get_Size and set_Size. Struct S puts the
		// property declaration after its accessors and uses spaces around the equals signs, which
		// tests both positions and both spacing styles.
		return "class X\r\n{\r\npublic:\r\n   int __declspec(property(get=get_Size, put=set_Size)) Size;\r\n\r\n   int get_Size()\r\n   {\r\n      return size_;\r\n   }\r\n   void set_Size(int size)\r\n   {\r\n      size_ = size;\r\n   }\r\n\r\nprivate:\r\n   int size_;\r\n};\r\n\r\nstruct S {\r\n   int i;\r\n   void putprop(int j) { \r\n      i = j;\r\n   }\r\n   int getprop() {\r\n      return i;\r\n   }\r\n\r\n   __declspec(property(get = getprop, put = putprop)) int the_prop;\r\n};";
	}

	private static string DeclspecPropertiesTarget()
	{
		// The property declaration lines are gone. Accessors become final methods named from the
		// property: get_Size becomes getSize, and getprop becomes getthe_prop. Struct S becomes a
		// public class whose field i is public, because struct members default to public.
		return "public class X\r\n{\r\n\r\n   public final int getSize()\r\n   {\r\n\t  return size_;\r\n   }\r\n   public final void setSize(int size)\r\n   {\r\n\t  size_ = size;\r\n   }\r\n\r\n   private int size_;\r\n}\r\n\r\npublic class S\r\n{\r\n   public int i;\r\n   public final void setthe_prop(int j)\r\n   {\r\n\t  i = j;\r\n   }\r\n   public final int getthe_prop()\r\n   {\r\n\t  return i;\r\n   }\r\n\r\n}";
	}

	private static string PureVirtualMethodsSource()
	{
		// Both methods are pure virtual, one written "=0" and the other "= 0", so both spellings
		// must be recognised.
		return "class PureVirtualMethods\r\n{\r\npublic:\r\n\tvirtual void A()=0;\r\n\tvirtual void B() = 0;\r\n};";
	}

	private static string PureVirtualMethodsTarget()
	{
		// Because every member is pure virtual and there is no state, the class becomes a Java
		// interface whose methods have no bodies or modifiers.
		return "public interface PureVirtualMethods\r\n{\r\n\tvoid A();\r\n\tvoid B();\r\n}";
	}

	private static string DefinesSource()
	{
		// In this C# literal, \\n produces a backslash followed by n, so the C++ sample holds the
		// escape '\n' and not a real line break. The source covers plain, valued, function-like,
		// ## token-pasting, # stringizing, #@ charizing and variadic macros. It also covers
		// conditionals written with and without parentheses, a second #define of FOO, #undef, and
		// value comparisons.
		return "#define BLANK_TEXT\r\n#define XX YY\r\n#define TEST_STRING \"abc\"\r\n#define FOO 5\r\n#define PI 3.14159\r\n#define NEWLINE '\\n'\r\n#define MAX_TEST(y, z)y>z?y:z\r\nvoid Defines()\r\n{\r\n\tXX;\r\n\tx = PI * 3;\r\n\tx = s + NEWLINE;\r\n\tint i = MAX_TEST(2, 3);\r\n\r\n\t#if defined(XX)\r\n\t\t//...\r\n\t#elif defined(FOO)\r\n\t\t//...\r\n\t#elif defined(MAX_TEST)\r\n\t\t//...\r\n\t#endif\r\n}\r\n\r\n#define CONCAT(x,y) x##y\r\nvoid Concat()\r\n{\r\n\ty = CONCAT(A, B);\r\n}\r\n\r\n#define STRINGIZE(s) #s\r\nvoid Stringize()\r\n{\r\n\ty = STRINGIZE(test);\r\n}\r\n\r\n#define CHARIZE(a) #@a\r\nvoid Charize()\r\n{\r\n\tx = CHARIZE(c);\r\n}\r\n\r\n#define VARIADIC(a, ...) SomeFunction(a, __VA_ARGS__)\r\nvoid Variadic()\r\n{\r\n\tVARIADIC(x, y, z);\r\n}\r\n\r\n#define FOO AAA\r\n\r\n#ifdef FOO\r\n\t//...\r\n#elif defined(FOOBAR)\r\n\t//...\r\n#elif ! defined(FOO)\r\n\t//...\r\n#endif\r\n\r\n//don't need parentheses for the 'defined' arg:\r\n#if defined FOOBAR\r\n\t//...\r\n#elif ! defined FOOBAR\r\n\t//...\r\n#endif\r\n\r\n#undef FOO\r\n\r\n#ifndef FOO\r\n\t//...\r\n#endif\r\n\r\n//testing specific values of the replacement-style defines:\r\n#if FOO == AAA\r\n\t//...\r\n#elif FOO == BBB\r\n\t//...\r\n#endif";
	}

	private static string DefinesTarget()
	{
		// Macros with a value of a known literal type (string, int, double, char) become constants
		// in DefineConstants and are referenced through it, as in PI * 3. Other macros are
		// expanded inline: MAX_TEST(2, 3) becomes 2 > 3?2:3, CONCAT(A, B) becomes AB,
		// STRINGIZE(test) becomes "test", and CHARIZE(c) becomes 'c'. The first FOO (value 5)
		// becomes a constant, while FOO AAA is expanded inline. Preprocessor conditionals survive
		// only as commented-out lines, with defined(X) reduced to X.
		return "//#define BLANK_TEXT\r\n//C++ TO JAVA CONVERTER NOTE: The following #define macro was replaced in-line:\r\n//ORIGINAL LINE: #define XX YY\r\n//C++ TO JAVA CONVERTER NOTE: The following #define macro was replaced in-line:\r\n//ORIGINAL LINE: #define MAX_TEST(y, z)y>z?y:z\r\nprivate void Defines()\r\n{\r\n\tYY;\r\n\tx = DefineConstants.PI * 3;\r\n\tx = s + DefineConstants.NEWLINE;\r\n\tint i = 2 > 3?2:3;\r\n\r\n//C++ TO JAVA CONVERTER TODO TASK: There is no preprocessor in Java:\r\n\t//#if XX\r\n\t\t//...\r\n\t//#elif FOO\r\n\t\t//...\r\n\t//#elif MAX_TEST\r\n\t\t//...\r\n\t//#endif\r\n}\r\n\r\n//C++ TO JAVA CONVERTER NOTE: The following #define macro was replaced in-line:\r\n//ORIGINAL LINE: #define CONCAT(x,y) x##y\r\nprivate void Concat()\r\n{\r\n\ty = AB;\r\n}\r\n\r\n//C++ TO JAVA CONVERTER NOTE: The following #define macro was replaced in-line:\r\n//ORIGINAL LINE: #define STRINGIZE(s) #s\r\nprivate void Stringize()\r\n{\r\n\ty = \"test\";\r\n}\r\n\r\n//C++ TO JAVA CONVERTER NOTE: The following #define macro was replaced in-line:\r\n//ORIGINAL LINE: #define CHARIZE(a) #@a\r\nprivate void Charize()\r\n{\r\n\tx = 'c';\r\n}\r\n\r\n//C++ TO JAVA CONVERTER NOTE: The following #define macro was replaced in-line:\r\n//ORIGINAL LINE: #define VARIADIC(a, ...) SomeFunction(a, __VA_ARGS__)\r\nprivate void Variadic()\r\n{\r\n\tSomeFunction(x, y, z);\r\n}\r\n\r\n//C++ TO JAVA CONVERTER NOTE: The following #define macro was replaced in-line:\r\n//ORIGINAL LINE: #define FOO AAA\r\n\r\n//C++ TO JAVA CONVERTER TODO TASK: There is no preprocessor in Java:\r\n//#if FOO\r\n\t//...\r\n//#elif FOOBAR\r\n\t//...\r\n//#elif ! FOO\r\n\t//...\r\n//#endif\r\n\r\n//don't need parentheses for the 'defined' arg:\r\n//C++ TO JAVA CONVERTER TODO TASK: There is no preprocessor in Java:\r\n//#if FOOBAR\r\n\t//...\r\n//#elif ! FOOBAR\r\n\t//...\r\n//#endif\r\n\r\n//C++ TO JAVA CONVERTER TODO TASK: There is no preprocessor in Java:\r\n//#undefine FOO\r\n\r\n//C++ TO JAVA CONVERTER TODO TASK: There is no preprocessor in Java:\r\n//#if ! FOO\r\n\t//...\r\n//#endif\r\n\r\n//testing specific values of the replacement-style defines:\r\n//C++ TO JAVA CONVERTER TODO TASK: There is no preprocessor in Java:\r\n//#if FOO == AAA\r\n\t//...\r\n//#elif FOO == BBB\r\n\t//...\r\n//#endif\r\n\r\nfinal class DefineConstants\r\n{\r\n\tpublic static final String TEST_STRING = \"abc\";\r\n\tpublic static final int FOO = 5;\r\n\tpublic static final double PI = 3.14159;\r\n\tpublic static final char NEWLINE = '\\n';\r\n}";
	}

	private static string ArraysSource()
	{
		// Character arrays are written four ways: as a brace list with and without a size, and as
		// a string literal with and without a size. There is also a char pointer, plus one- and
		// two-dimensional int arrays with and without initialisers. Array sizes in parameters test
		// that those sizes are dropped.
		return "class Arrays\r\n{\r\n\tint x1[2];\r\n\tint x2[2][3];\r\n\r\n\tvoid LocalArrays(int p1[], int p2[2], int p3[][2], int p4[2][3])\r\n\t{\r\n\t\tchar c1[] = {'s', 'a', 'm', 'p', 'l', 'e', '\\0'};\r\n\t\tchar c2[7] = {'s', 'a', 'm', 'p', 'l', 'e', '\\0'};\r\n\t\tchar c3[] = \"sample string\";\r\n\t\tchar c4[14] = \"sample string\";\r\n\t\tchar *c5 = \"sample string\";\r\n\r\n\t\tint x1[3];\r\n\t\tint y1[3] = {1,2,3};\r\n\t\tint z1[] = {1,2};\r\n\r\n\t\tint w1[2][3];\r\n\t\tint w2[2][3] = {{1,2,3}, {4,5,6}};\r\n\t\tint w3[][3] = {{1,2,3}, {4,5,6}};\r\n\t}\r\n};";
	}

	private static string ArraysTarget()
	{
		// Sized and unsized char arrays both become final String. The brace list drops its
		// trailing '\0', giving "sample". The char pointer becomes a non-final String. Arrays with
		// only a size become new int[n] or new int[2][3]. Parameter sizes disappear, so int
		// p4[2][3] becomes int[][] p4. Nested brace lists are laid out one row per line.
		return "public class Arrays\r\n{\r\n\tprivate int[] x1 = new int[2];\r\n\tprivate int[][] x2 = new int[2][3];\r\n\r\n\tprivate void LocalArrays(int[] p1, int[] p2, int[][] p3, int[][] p4)\r\n\t{\r\n\t\tfinal String c1 = \"sample\";\r\n\t\tfinal String c2 = \"sample\";\r\n\t\tfinal String c3 = \"sample string\";\r\n\t\tfinal String c4 = \"sample string\";\r\n\t\tString c5 = \"sample string\";\r\n\r\n\t\tint[] x1 = new int[3];\r\n\t\tint[] y1 = {1, 2, 3};\r\n\t\tint[] z1 = {1, 2};\r\n\r\n\t\tint[][] w1 = new int[2][3];\r\n\t\tint[][] w2 =\r\n\t\t{\r\n\t\t\t{1, 2, 3},\r\n\t\t\t{4, 5, 6}\r\n\t\t};\r\n\t\tint[][] w3 =\r\n\t\t{\r\n\t\t\t{1, 2, 3},\r\n\t\t\t{4, 5, 6}\r\n\t\t};\r\n\t}\r\n}";
	}

	private static string InheritanceSource()
	{
		// Covers public base-class inheritance, an override-only method and a final override.
		return "class DerivedClass : public BaseClass\r\n{\r\npublic:\r\n\tvirtual void MethodOverrideOne() override\r\n\t{\r\n\t}\r\n\tvirtual void MethodOverrideTwo() final override\r\n\t{\r\n\t}\r\n};";
	}

	private static string InheritanceTarget()
	{
		// ": public BaseClass" becomes extends. Each override marker becomes an @Override
		// annotation, and "final override" also keeps the method final.
		return "public class DerivedClass extends BaseClass\r\n{\r\n\t@Override\r\n\tpublic void MethodOverrideOne()\r\n\t{\r\n\t}\r\n\t@Override\r\n\tpublic final void MethodOverrideTwo()\r\n\t{\r\n\t}\r\n}";
	}

	private static string CollectionsSource()
	{
		// Uses both std-qualified and unqualified vector and unordered_map, along with index reads
		// and writes, insert with make_pair, size, empty, erase and brace initialisation. This
		// exercises each container call that needs a Java equivalent.
		return "#include <string>\r\n#include <unordered_map>\r\n#include <vector>\r\n\r\nclass CollectionsDemo\r\n{\r\nprivate:\r\n\tvoid VectorsAndMaps()\r\n\t{\r\n\t\tstd::vector<int> myList = std::vector<int>();\r\n\t\tmyList.push_back(1);\r\n\t\tint i = 1;\r\n\t\tmyList[0] = i;\r\n\t\ti = myList[0];\r\n\r\n\t\tstd::unordered_map<std::wstring, int> myDictionary = std::unordered_map<std::wstring, int>();\r\n\t\tstd::wstring s = L\"test\";\r\n\t\tmyDictionary.insert(std::make_pair(s, 1));\r\n\t\tmyDictionary[s] = 2;\r\n\t\tint j = myDictionary[s];\r\n\t\tj = myDictionary.size();\r\n\t\tbool b = myDictionary.empty();\r\n\t\tmyDictionary.erase(s);\r\n\t}\r\n\r\n\tvoid VectorAndMapInitialization()\r\n\t{\r\n\t\tstd::vector<int> v1 = { 1, 2, 3 };\r\n\t\tvector<int> v2 = {}; // no elements\r\n\r\n\t\tstd::unordered_map<string, string> map1 = { {\"Key1\", \"Value1\"}, {\"Key2\", \"Value2\"} };\r\n\t\tunordered_map<string, string> map2 = {}; // no elements\r\n\t}\r\n};";
	}

	private static string CollectionsTarget()
	{
		// A single java.util.* import replaces the three includes, and std::wstring becomes
		// String. push_back maps to add, myList[0] = i maps to set(0, i), and a read through []
		// maps to get. Both insert and index assignment map to put. empty maps to isEmpty and
		// erase maps to remove. Brace lists are wrapped with Arrays.asList or Map.ofEntries, and
		// an empty {} becomes a no-argument constructor.
		return "import java.util.*;\r\n\r\npublic class CollectionsDemo\r\n{\r\n\tprivate void VectorsAndMaps()\r\n\t{\r\n\t\tArrayList<Integer> myList = new ArrayList<Integer>();\r\n\t\tmyList.add(1);\r\n\t\tint i = 1;\r\n\t\tmyList.set(0, i);\r\n\t\ti = myList.get(0);\r\n\r\n\t\tHashMap<String, Integer> myDictionary = new HashMap<String, Integer>();\r\n\t\tString s = \"test\";\r\n\t\tmyDictionary.put(s, 1);\r\n\t\tmyDictionary.put(s, 2);\r\n\t\tint j = myDictionary.get(s);\r\n\t\tj = myDictionary.size();\r\n\t\tboolean b = myDictionary.isEmpty();\r\n\t\tmyDictionary.remove(s);\r\n\t}\r\n\r\n\tprivate void VectorAndMapInitialization()\r\n\t{\r\n\t\tArrayList<Integer> v1 = new ArrayList<Integer>(Arrays.asList(1, 2, 3));\r\n\t\tArrayList<Integer> v2 = new ArrayList<Integer>(); // no elements\r\n\r\n\t\tHashMap<String, String> map1 = new HashMap<String, String>(Map.ofEntries(Map.entry(\"Key1\", \"Value1\"), Map.entry(\"Key2\", \"Value2\")));\r\n\t\tHashMap<String, String> map2 = new HashMap<String, String>(); // no elements\r\n\t}\r\n}";
	}

	private static string FunctionPointersSource()
	{
		// A member function pointer type is declared once with typedef and once with a using
		// alias. Each is assigned &FunctionPointers::matchedMethod and called through
		// (this->*Ptr)().
		return "class FunctionPointers\r\n{\r\n\ttypedef void(FunctionPointers::*Foo1)();\r\n\tusing Foo2 = void(FunctionPointers::*)();\r\n\r\n\tvoid method()\r\n\t{\r\n\t\tFoo1 Ptr1 = &FunctionPointers::matchedMethod;\r\n\t\t(this->*Ptr1)();\r\n\r\n\t\tFoo2 Ptr2 = &FunctionPointers::matchedMethod;\r\n\t\t(this->*Ptr2)();\r\n\t}\r\n\r\n\tvoid matchedMethod()\r\n\t{\r\n\t}\r\n};";
	}

	private static string FunctionPointersTarget()
	{
		// Each pointer type becomes a private @FunctionalInterface with a single void invoke().
		// The address-of becomes a lambda that calls this.matchedMethod(), and the pointer call
		// becomes Ptr.invoke().
		return "public class FunctionPointers\r\n{\r\n\t@FunctionalInterface\r\n\tprivate interface Foo1\r\n\t{\r\n\t\tvoid invoke();\r\n\t}\r\n\r\n\t@FunctionalInterface\r\n\tprivate interface Foo2\r\n\t{\r\n\t\tvoid invoke();\r\n\t}\r\n\r\n\r\n\tprivate void method()\r\n\t{\r\n\t\tFoo1 Ptr1 = () -> this.matchedMethod();\r\n\t\tPtr1.invoke();\r\n\r\n\t\tFoo2 Ptr2 = () -> this.matchedMethod();\r\n\t\tPtr2.invoke();\r\n\t}\r\n\r\n\tprivate void matchedMethod()\r\n\t{\r\n\t}\r\n}";
	}

	private static string DefaultParameterValuesSource()
	{
		// Covers a constructor default, a single default, all parameters defaulted, and only
		// trailing parameters defaulted.
		return "class Sample\r\n{\r\npublic:\r\n\r\n\tSample(int i = 0)\r\n\t{\r\n\t}\r\n\r\n\tvoid Method1(int i = 0)\r\n\t{\r\n\t}\r\n\r\n\tvoid Method2(int i = 0, int j = 1)\r\n\t{\r\n\t}\r\n\r\n\tvoid Method3(int i, int j = 1, int k = 2)\r\n\t{\r\n\t}\r\n};";
	}

	private static string DefaultParameterValuesTarget()
	{
		// Each run of trailing defaults produces extra overloads that forward the defaults, and
		// these are placed above the full method. For example, Method3(int i, int j = 1, int k =
		// 2) yields Method3(i, j), which calls Method3(i, j, 2), and Method3(i), which calls
		// Method3(i, 1, 2). The constructor forwards with this(0).
		return "public class Sample\r\n{\r\n\r\n\tpublic Sample()\r\n\t{\r\n\t\tthis(0);\r\n\t}\r\n//C++ TO JAVA CONVERTER NOTE: Java does not allow default values for parameters. Overloaded methods are inserted above:\r\n//ORIGINAL LINE: Sample(int i = 0)\r\n\tpublic Sample(int i)\r\n\t{\r\n\t}\r\n\r\n\tpublic final void Method1()\r\n\t{\r\n\t\tMethod1(0);\r\n\t}\r\n//C++ TO JAVA CONVERTER NOTE: Java does not allow default values for parameters. Overloaded methods are inserted above:\r\n//ORIGINAL LINE: void Method1(int i = 0)\r\n\tpublic final void Method1(int i)\r\n\t{\r\n\t}\r\n\r\n\tpublic final void Method2(int i)\r\n\t{\r\n\t\tMethod2(i, 1);\r\n\t}\r\n\tpublic final void Method2()\r\n\t{\r\n\t\tMethod2(0, 1);\r\n\t}\r\n//C++ TO JAVA CONVERTER NOTE: Java does not allow default values for parameters. Overloaded methods are inserted above:\r\n//ORIGINAL LINE: void Method2(int i = 0, int j = 1)\r\n\tpublic final void Method2(int i, int j)\r\n\t{\r\n\t}\r\n\r\n\tpublic final void Method3(int i, int j)\r\n\t{\r\n\t\tMethod3(i, j, 2);\r\n\t}\r\n\tpublic final void Method3(int i)\r\n\t{\r\n\t\tMethod3(i, 1, 2);\r\n\t}\r\n//C++ TO JAVA CONVERTER NOTE: Java does not allow default values for parameters. Overloaded methods are inserted above:\r\n//ORIGINAL LINE: void Method3(int i, int j = 1, int k = 2)\r\n\tpublic final void Method3(int i, int j, int k)\r\n\t{\r\n\t}\r\n}";
	}

	private static string ConstructorsAndDestructorsSource()
	{
		// ClassOne defines its constructor and destructor inline, while ClassTwo defines them out
		// of class. MemberInit uses initialiser lists with plain, object, pointer and const
		// members. ExternalFoo covers constructor-call declarations, including several variables
		// in one statement.
		return "class ClassOne\r\n{\r\npublic:\r\n\tClassOne()\r\n\t{\r\n\t}\r\n\tvirtual ~ClassOne()\r\n\t{\r\n\t}\r\n};\r\nclass ClassTwo\r\n{\r\npublic:\r\n\tClassTwo();\r\n\tvirtual ~ClassTwo();\r\n};\r\n\r\nClassTwo::ClassTwo()\r\n{\r\n}\r\nClassTwo::~ClassTwo()\r\n{\r\n}\r\n\r\n//member initialization syntax:\r\nclass MemberInit\r\n{\r\n\tint m_val1;\r\n\tint m_val2;\r\n\tFoo m_obj1;\r\n\tFoo *m_pointer;\r\n\tconst int constant;\r\n\r\n\tMemberInit(int value1) : m_val1(value1), m_val2(2)\r\n\t{\r\n\t}\r\n\r\n\tMemberInit() : m_obj1(1,2), m_val1(1), m_val2(2)\r\n\t{\r\n\t}\r\n\r\n\tMemberInit() : m_pointer(NULL), constant( 1 )\r\n\t{\r\n\t}\r\n};\r\n\r\n//calling constructors\r\nclass ExternalFoo\r\n{\r\n\tclass InternalFoo\r\n\t{\r\n\t\tint m_value;\r\n\tpublic:\r\n\t\tInternalFoo(int x): m_value(x)\r\n\t\t{\r\n\t\t}\r\n\t};\r\n\tvoid CallInternalFoo()\r\n\t{\r\n\t\t//short version:\r\n\t\tInternalFoo y(1);\r\n\t\t//long version:\r\n\t\tInternalFoo z = InternalFoo(1);\r\n\r\n\t\t//multiple variables declared, some using constructor, some not:\r\n\t\tInternalFoo u(1), v, w(2), x = f(g);\r\n\t}\r\n};";
	}

	private static string ConstructorsAndDestructorsTarget()
	{
		// A virtual destructor becomes implements Closeable with an empty close(), and java.io.*
		// is imported for it. Out-of-class definitions are moved into the class. Initialiser-list
		// entries become this.field assignments at the start of each constructor body, and const
		// becomes final. The value member m_obj1 also gets a default new Foo(), while the pointer
		// does not. The nested class becomes private static. The multi-variable declaration is
		// split into one line per variable, with v getting new InternalFoo() and x = f(g) left
		// unchanged.
		return "import java.io.*;\r\n\r\npublic class ClassOne implements Closeable\r\n{\r\n\tpublic ClassOne()\r\n\t{\r\n\t}\r\n\tpublic void close()\r\n\t{\r\n\t}\r\n}\r\npublic class ClassTwo implements Closeable\r\n{\r\n\tpublic ClassTwo()\r\n\t{\r\n\t}\r\n\r\n\tpublic void close()\r\n\t{\r\n\t}\r\n}\r\n\r\n//member initialization syntax:\r\npublic class MemberInit\r\n{\r\n\tprivate int m_val1;\r\n\tprivate int m_val2;\r\n\tprivate Foo m_obj1 = new Foo();\r\n\tprivate Foo m_pointer;\r\n\tprivate final int constant;\r\n\r\n\tprivate MemberInit(int value1)\r\n\t{\r\n\t\tthis.m_val1 = value1;\r\n\t\tthis.m_val2 = 2;\r\n\t}\r\n\r\n\tprivate MemberInit()\r\n\t{\r\n\t\tthis.m_obj1 = new Foo(1,2);\r\n\t\tthis.m_val1 = 1;\r\n\t\tthis.m_val2 = 2;\r\n\t}\r\n\r\n\tprivate MemberInit()\r\n\t{\r\n\t\tthis.m_pointer = null;\r\n\t\tthis.constant = 1;\r\n\t}\r\n}\r\n\r\n//calling constructors\r\npublic class ExternalFoo\r\n{\r\n\tprivate static class InternalFoo\r\n\t{\r\n\t\tprivate int m_value;\r\n\t\tpublic InternalFoo(int x)\r\n\t\t{\r\n\t\t\tthis.m_value = x;\r\n\t\t}\r\n\t}\r\n\tprivate void CallInternalFoo()\r\n\t{\r\n\t\t//short version:\r\n\t\tInternalFoo y = new InternalFoo(1);\r\n\t\t//long version:\r\n\t\tInternalFoo z = new InternalFoo(1);\r\n\r\n\t\t//multiple variables declared, some using constructor, some not:\r\n\t\tInternalFoo u = new InternalFoo(1);\r\n\t\tInternalFoo v = new InternalFoo();\r\n\t\tInternalFoo w = new InternalFoo(2);\r\n\t\tInternalFoo x = f(g);\r\n\t}\r\n}";
	}

	private static string TypeDefSource()
	{
		// Covers one typedef alias used in a field, a parameter and a local. It also includes a
		// typedef struct and a typedef enum with an int base, where the typedef keyword adds
		// nothing.
		return "typedef signed long int LONG;\r\nclass TypeDef\r\n{\r\n\tLONG thisfield;\r\n\tvoid Method(LONG thisparam)\r\n\t{\r\n\t\tLONG thislocal;\r\n\t}\r\n};\r\n\r\n//typedef used in a redundant manner:\r\ntypedef struct SomeStruct\r\n{\r\n\tint a;\r\n\tint b;\r\n};\r\ntypedef enum SomeEnum:int\r\n{\r\n\ta, b, c\r\n};";
	}

	private static string TypeDefTarget()
	{
		// LONG is replaced by int in every place it was used. The struct becomes a public class
		// with public fields. The enum gets SIZE, a getValue() that returns ordinal(), and a
		// forValue() that indexes values(), so forValue(2) returns c and getValue() of c returns
		// 2.
		return "public class TypeDef\r\n{\r\n\tprivate int thisfield;\r\n\tprivate void Method(int thisparam)\r\n\t{\r\n\t\tint thislocal;\r\n\t}\r\n}\r\n\r\n//typedef used in a redundant manner:\r\npublic class SomeStruct\r\n{\r\n\tpublic int a;\r\n\tpublic int b;\r\n}\r\npublic enum SomeEnum\r\n{\r\n\ta,\r\n\tb,\r\n\tc;\r\n\r\n\tpublic static final int SIZE = java.lang.Integer.SIZE;\r\n\r\n\tpublic int getValue()\r\n\t{\r\n\t\treturn this.ordinal();\r\n\t}\r\n\r\n\tpublic static SomeEnum forValue(int value)\r\n\t{\r\n\t\treturn values()[value];\r\n\t}\r\n}";
	}

	private static string OperatorOverloadingSource()
	{
		// Declares operators inside the class, defines them out of class with a differently named
		// parameter, and then calls each one in OperatorCalls.
		return "class OpSample\r\n{\r\npublic:\r\n\tOpSample operator+(OpSample other_instance);\r\n\tOpSample operator-(OpSample other_instance);\r\n\tOpSample operator*(OpSample other_instance);\r\n\tOpSample operator/(OpSample other_instance);\r\n\tbool operator ==(OpSample other_instance);\r\n\tbool operator !=(OpSample other_instance);\r\n\tOpSample operator ++();\r\n\tOpSample operator --();\r\n\tOpSample operator %(OpSample other_instance);\r\n\tOpSample operator ^(OpSample other_instance);\r\n\tbool operator &(OpSample other_instance);\r\n\tbool operator |(OpSample other_instance);\r\n\tOpSample operator <<(OpSample other_instance);\r\n\tOpSample operator >>(OpSample other_instance);\r\n\tbool operator >(OpSample other_instance);\r\n\tbool operator <(OpSample other_instance);\r\n\tbool operator >=(OpSample other_instance);\r\n\tbool operator <=(OpSample other_instance);\r\n\tOpSample operator ~();\r\n\tbool operator !();\r\n\tbool operator &&(OpSample other_instance);\r\n\tbool operator ||(OpSample other_instance);\r\n};\r\n\r\nOpSample OpSample::operator+(OpSample other){}\r\nOpSample OpSample::operator-(OpSample other){}\r\nOpSample OpSample::operator*(OpSample other){}\r\nOpSample OpSample::operator/(OpSample other){}\r\nbool OpSample::operator ==(OpSample other){}\r\nbool OpSample::operator !=(OpSample other){}\r\nOpSample OpSample::operator ++(){}\r\nOpSample OpSample::operator --(){}\r\nOpSample OpSample::operator %(OpSample other){}\r\nOpSample OpSample::operator ^(OpSample other){}\r\nbool OpSample::operator &(OpSample other){}\r\nbool OpSample::operator |(OpSample other){}\r\nOpSample OpSample::operator <<(OpSample other){}\r\nOpSample OpSample::operator >>(OpSample other){}\r\nbool OpSample::operator >(OpSample other){}\r\nbool OpSample::operator <(OpSample other){}\r\nbool OpSample::operator >=(OpSample other){}\r\nbool OpSample::operator <=(OpSample other){}\r\nOpSample OpSample::operator ~(){}\r\nbool OpSample::operator !(){}\r\nbool OpSample::operator &&(OpSample other){}\r\nbool OpSample::operator ||(OpSample other){}\r\n\r\nclass OperatorCalls\r\n{\r\n\tvoid Method()\r\n\t{\r\n\t\tOpSample o;\r\n\r\n\t\t//binary operators:\r\n\t\tx = o + o;\r\n\t\tx = o - o;\r\n\t\tx = o * o;\r\n\t\tx = o / o;\r\n\t\tx = o % 2;\r\n\t\tx = o & o;\r\n\t\tx = o | o;\r\n\t\tx = o << 2;\r\n\t\tx = o >> 2;\r\n\t\tx = o ^ o;\r\n\r\n\t\t//unary operators:\r\n\t\tx = !o;\r\n\t\tx = ~o;\r\n\t\tx = ++o;\r\n\t\tx = o++;\r\n\t\tx = --o;\r\n\t\tx = o--;\r\n\r\n\t\t//relational operators:\r\n\t\tOpSample u;\r\n\t\tx = o == u;\r\n\t\tx = o != u;\r\n\t\tx = o < u;\r\n\t\tx = o <= u;\r\n\t\tx = o > u;\r\n\t\tx = o >= u;\r\n\t}\r\n};";
	}

	private static string OperatorOverloadingTarget()
	{
		// Each operator becomes a named method, and the parameter name from the out-of-class
		// definition is kept. compareTo is built only from lessThan: it returns -1 if this is less
		// than the other, 1 if the other is less than this, and 0 otherwise. Prefix ++o becomes x
		// = o.increment(). Postfix o++ becomes x = o followed by o.increment(), so x receives o
		// before the increment. Uninitialised locals receive new OpSample().
		return "public class OpSample implements Comparable<OpSample>\r\n{\r\n\tpublic int compareTo(OpSample otherInstance)\r\n\t{\r\n\t\tif (lessThan(otherInstance))\r\n\t\t{\r\n\t\t\treturn -1;\r\n\t\t}\r\n\t\telse if (otherInstance.lessThan(this))\r\n\t\t{\r\n\t\t\treturn 1;\r\n\t\t}\r\n\r\n\t\treturn 0;\r\n\t}\r\n\r\n\tpublic OpSample add(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic OpSample subtract(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic OpSample multiply(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic OpSample divide(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean equalsTo(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean notEqualsTo(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic OpSample increment()\r\n\t{\r\n\t}\r\n\r\n\tpublic OpSample decrement()\r\n\t{\r\n\t}\r\n\r\n\tpublic OpSample modulus(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic OpSample exclusiveOr(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean bitwiseAnd(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean bitwiseOr(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic OpSample leftShift(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic OpSample rightShift(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean greaterThan(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean lessThan(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean greaterThanOrEqualTo(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean lessThanOrEqualTo(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic OpSample onesComplement()\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean not()\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean logicalAnd(OpSample other)\r\n\t{\r\n\t}\r\n\r\n\tpublic boolean logicalOr(OpSample other)\r\n\t{\r\n\t}\r\n}\r\n\r\npublic class OperatorCalls\r\n{\r\n\tprivate void Method()\r\n\t{\r\n\t\tOpSample o = new OpSample();\r\n\r\n\t\t//binary operators:\r\n\t\tx = o.add(o);\r\n\t\tx = o.subtract(o);\r\n\t\tx = o.multiply(o);\r\n\t\tx = o.divide(o);\r\n\t\tx = o.modulus(2);\r\n\t\tx = o.bitwiseAnd(o);\r\n\t\tx = o.bitwiseOr(o);\r\n\t\tx = o.leftShift(2);\r\n\t\tx = o.rightShift(2);\r\n\t\tx = o.exclusiveOr(o);\r\n\r\n\t\t//unary operators:\r\n\t\tx = o.not();\r\n\t\tx = o.onesComplement();\r\n\t\tx = o.increment();\r\n\t\tx = o;\r\n\t\to.increment();\r\n\t\tx = o.decrement();\r\n\t\tx = o;\r\n\t\to.decrement();\r\n\r\n\t\t//relational operators:\r\n\t\tOpSample u = new OpSample();\r\n\t\tx = o.equalsTo(u);\r\n\t\tx = o.notEqualsTo(u);\r\n\t\tx = o.lessThan(u);\r\n\t\tx = o.lessThanOrEqualTo(u);\r\n\t\tx = o.greaterThan(u);\r\n\t\tx = o.greaterThanOrEqualTo(u);\r\n\t}\r\n}";
	}

	private static string IndexersSource()
	{
		// Covers three forms of operator[]: one returning a value, one returning a reference
		// (which makes it writable), and one declared in the class but defined outside it.
		return "class indexers\r\n{\r\npublic:\r\n\t//default indexer via operator overload:\r\n\tint z[10];\r\n\tint operator[](int i)\r\n\t{\r\n\t\treturn z[i];\r\n\t}\r\n\r\n\t//writable indexer:\r\n\tint &operator[](int i)\r\n\t{\r\n\t\treturn z[i];\r\n\t}\r\n\r\n\t//default indexer via operator overload with separate declaration and implementation:\r\n\tint operator[](int i);\r\n};\r\n\r\nint indexers::operator[](int i)\r\n{\r\n\treturn z[i];\r\n}";
	}

	private static string IndexersTarget()
	{
		// Each operator[] becomes get(int i). The reference-returning form also gets set(int i,
		// int value), which writes z[i]. The out-of-class definition is merged into the class, and
		// int z[10] becomes new int[10].
		return "public class indexers\r\n{\r\n\t//default indexer via operator overload:\r\n\tpublic int[] z = new int[10];\r\n\tpublic final int get(int i)\r\n\t{\r\n\t\treturn z[i];\r\n\t}\r\n\r\n\t//writable indexer:\r\n\tpublic final int get(int i)\r\n\t{\r\n\t\treturn z[i];\r\n\t}\r\n\tpublic final void set(int i, int value)\r\n\t{\r\n\t\tz[i] = value;\r\n\t}\r\n\r\n\t//default indexer via operator overload with separate declaration and implementation:\r\n\tpublic final int get(int i)\r\n\t{\r\n\t\treturn z[i];\r\n\t}\r\n}";
	}
}
