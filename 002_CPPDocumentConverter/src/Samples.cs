/// <summary>
/// Represents the list of sample code that can be converted. </summary>
public static class Samples
{
	/// <summary>
	/// Returns a string representing the name of the sample. </summary>
	/// <param name="sample">
	/// A Sample enum value. </param>
	public static string DisplayedName(Sample sample)
	{
		// Maps each Sample value to the label shown for it. A new enum member needs a case here
		// and a matching case in GetSourceAndTarget, or it falls through to the default branch in
		// both.
		switch (sample)
		{
			case Sample.Arrays:
				return "Arrays";
			case Sample.Collections:
				return "Collections";
			case Sample.ConstructorsAndDestructors:
				// The label holds two ampersand characters, so the exact text "Constructors &&
				// Destructors" is returned. Whatever shows it receives both characters.
				return "Constructors && Destructors";
			case Sample.DeclspecProperties:
				return "Declspec Properties";
			case Sample.DefaultParameterValues:
				return "Default Parameter Values";
			// The label does not always match the enum name. For example, DefinesSample yields
			// "Defines" and TypeDefSamples yields "TypeDef".
			case Sample.DefinesSample:
				return "Defines";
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
			// Any value without a case returns the empty string instead of throwing. This includes
			// an integer cast to Sample that names no member.
			default:
				return "";
		}
	}

	/// <summary>
	/// Gets the specified samples source and target strings. </summary>
	/// <param name="sample">
	/// A Sample enum value. </param>
	/// <param name="source">
	/// The returned source string. </param>
	/// <param name="target">
	/// The returned target string. </param>
	public static void GetSourceAndTarget(Sample sample, out string source, out string target)
	{
		// Pairs each Sample with a C++ input text and the C# text expected from converting it.
		// Every path assigns both out parameters, which C# requires before the method returns.
		switch (sample)
		{
			// Each case calls the Source and Target builders of the same topic. The builders take
			// no arguments and return constant literals, so repeated calls for one sample give
			// equal strings.
			case Sample.Arrays:
				source = ArraysSource();
				target = ArraysTarget();
				break;
			case Sample.Collections:
				source = CollectionsSource();
				target = CollectionsTarget();
				break;
			case Sample.ConstructorsAndDestructors:
				source = ConstructorsAndDestructorsSource();
				target = ConstructorsAndDestructorsTarget();
				break;
			case Sample.DeclspecProperties:
				source = DeclspecPropertiesSource();
				target = DeclspecPropertiesTarget();
				break;
			case Sample.DefaultParameterValues:
				source = DefaultParameterValuesSource();
				target = DefaultParameterValuesTarget();
				break;
			case Sample.DefinesSample:
				source = DefinesSource();
				target = DefinesTarget();
				break;
			case Sample.Indexers:
				source = IndexersSource();
				target = IndexersTarget();
				break;
			case Sample.Inheritance:
				source = InheritanceSource();
				target = InheritanceTarget();
				break;
			case Sample.OperatorOverloading:
				source = OperatorOverloadingSource();
				target = OperatorOverloadingTarget();
				break;
			case Sample.PureVirtualMethods:
				source = PureVirtualMethodsSource();
				target = PureVirtualMethodsTarget();
				break;
			case Sample.TypeDefSamples:
				source = TypeDefSource();
				target = TypeDefTarget();
				break;
			// Unmatched values get two empty strings. A caller can't tell an unknown sample from
			// one with empty text this way, and DisplayedName also returns empty for it.
			default:
				source = "";
				target = "";
				break;
		}
	}

	/// <summary>
	/// Every sample string separates lines with a bare carriage return "\r" and no line feed. Most
	/// of them indent with tab characters. Text compared against these samples must use the same
	/// separators, or an otherwise identical result will not match.
	/// </summary>
	private static string PureVirtualMethodsSource()
	{
		// The two pure virtual declarations differ only in spacing around "= 0", so both spellings
		// are covered.
		return "class PureVirtualMethods\r{\rpublic:\r\tvirtual void A()=0;\r\tvirtual void B() = 0;\r};";
	}

	private static string PureVirtualMethodsTarget()
	{
		// The class becomes a public interface. The methods lose "virtual" and "=0", and the
		// closing brace loses its semicolon.
		return "public interface PureVirtualMethods\r{\r\tvoid A();\r\tvoid B();\r}";
	}

	private static string DefinesSource()
	{
		// Exercises the preprocessor forms in turn: empty, object-like and value defines, a
		// function-like macro, token pasting with ##, stringizing with #, charizing with #@, and
		// variadic __VA_ARGS__. It then tests #if defined with and without parentheses, #undef and
		// #ifndef, and compares a define against values. The escaped '\\n' puts a backslash and an
		// n into the text, not a real newline.
		return "#define BLANK_TEXT\r#define XX YY\r#define TEST_STRING \"abc\"\r#define FOO 5\r#define PI 3.14159\r#define NEWLINE '\\n'\r#define MAX_TEST(y, z)y>z?y:z\r\rvoid Defines()\r{\r\tXX;\r\tx = PI * 3;\r\tx = s + NEWLINE;\r\tint i = MAX_TEST(2, 3);\r\r\t#if defined(XX)\r\t\t// ...\r\t#elif defined(FOO)\r\t\t// ...\r\t#elif defined(MAX_TEST)\r\t\t// ...\r\t#endif\r}\r\r#define CONCAT(x,y) x##y\rvoid Concat()\r{\r\ty = CONCAT(A, B);\r}\r\r#define STRINGIZE(s) #s\rvoid Stringize()\r{\r\ty = STRINGIZE(test);\r}\r\r#define CHARIZE(a) #@a\rvoid Charize()\r{\r\tx = CHARIZE(c);\r}\r\r#define VARIADIC(a, ...) SomeFunction(a, __VA_ARGS__)\rvoid Variadic()\r{\r\tVARIADIC(x, y, z);\r}\r\r#define FOO AAA\r\r#ifdef FOO\r\t// ...\r#elif defined(FOOBAR)\r\t// ...\r#elif ! defined(FOO)\r\t// ...\r#endif\r\r// don't need parentheses for the 'defined' arg:\r#if defined FOOBAR\r\t// ...\r#elif ! defined FOOBAR\r\t// ...\r#endif\r\r#undef FOO\r\r#ifndef FOO\r\t// ...\r#endif\r\r// testing specific values of the replacement-style defines:\r#if FOO == AAA\r\t// ...\r#elif FOO == BBB\r\t// ...\r#endif";
	}

	private static string DefinesTarget()
	{
		// Defines tested by #if become bare #define symbols at the top. Value defines become
		// constants of a DefineConstants class, and their uses are prefixed: PI * 3 becomes
		// DefineConstants.PI * 3. Function-like macros are expanded in place: MAX_TEST(2, 3)
		// becomes 2 > 3?2:3. "defined(X)" becomes plain X, and "#ifndef FOO" becomes "#if ! FOO".
		// BLANK_TEXT does not appear in this text. Value comparisons stay as written, with a note
		// comment above them.
		return "#define XX\r#define FOO\r#define MAX_TEST\r\r// C++ TO C# CONVERTER NOTE: The following #define macro was replaced in-line:\r// ORIGINAL LINE: #define XX YY\r// C++ TO C# CONVERTER NOTE: The following #define macro was replaced in-line:\r// ORIGINAL LINE: #define MAX_TEST(y, z)y>z?y:z\r\rprivate void Defines()\r{\r\tYY;\r\tx = DefineConstants.PI * 3;\r\tx = s + DefineConstants.NEWLINE;\r\tint i = 2 > 3?2:3;\r\r\t#if XX\r\t\t// ...\r\t#elif FOO\r\t\t// ...\r\t#elif MAX_TEST\r\t\t// ...\r\t#endif\r}\r\r// C++ TO C# CONVERTER NOTE: The following #define macro was replaced in-line:\r// ORIGINAL LINE: #define CONCAT(x,y) x##y\rprivate void Concat()\r{\r\ty = AB;\r}\r\r// C++ TO C# CONVERTER NOTE: The following #define macro was replaced in-line:\r// ORIGINAL LINE: #define STRINGIZE(s) #s\rprivate void Stringize()\r{\r\ty = \"test\";\r}\r\r// C++ TO C# CONVERTER NOTE: The following #define macro was replaced in-line:\r// ORIGINAL LINE: #define CHARIZE(a) #@a\rprivate void Charize()\r{\r\tx = 'c';\r}\r\r// C++ TO C# CONVERTER NOTE: The following #define macro was replaced in-line:\r// ORIGINAL LINE: #define VARIADIC(a, ...) SomeFunction(a, __VA_ARGS__)\rprivate void Variadic()\r{\r\tSomeFunction(x, y, z);\r}\r\r// C++ TO C# CONVERTER NOTE: The following #define macro was replaced in-line:\r// ORIGINAL LINE: #define FOO AAA\r// C++ TO C# CONVERTER TASK: A test for this #define occurs before this statement, so this statement cannot be moved to the top of the file:\r#define FOO\r\r#if FOO\r\t// ...\r#elif FOOBAR\r\t// ...\r#elif ! FOO\r\t// ...\r#endif\r\r// don't need parentheses for the 'defined' arg:\r#if FOOBAR\r\t// ...\r#elif ! FOOBAR\r\t// ...\r#endif\r\r// C++ TO C# CONVERTER TASK: A test for this #define occurs before this statement, so this statement cannot be moved to the top of the file:\r#undef FOO\r\r#if ! FOO\r\t// ...\r#endif\r\r// testing specific values of the replacement-style defines:\r// C++ TO C# CONVERTER TASK: C# does not allow setting or comparing #define constants:\r#if FOO == AAA\r\t// ...\r// C++ TO C# CONVERTER TASK: C# does not allow setting or comparing #define constants:\r#elif FOO == BBB\r\t// ...\r#endif\r\rinternal static class DefineConstants\r{\r\tpublic const string TEST_STRING = \"abc\";\r\tpublic const int FOO = 5;\r\tpublic const double PI = 3.14159;\r\tpublic const char NEWLINE = '\\n';\r}";
	}

	private static string ArraysSource()
	{
		// Covers fixed-size and two-dimensional fields, array parameters with and without sizes,
		// and char arrays filled from brace lists or string literals. It also covers a char
		// pointer and int arrays with and without initializers.
		return "class Arrays\r{\r\tint x1[2];\r\tint x2[2][3];\r\r\tvoid LocalArrays(int p1[], int p2[2], int p3[][2], int p4[2][3])\r\t{\r\t\tchar c1[] = {'s', 'a', 'm', 'p', 'l', 'e', '\\0'};\r\t\tchar c2[7] = {'s', 'a', 'm', 'p', 'l', 'e', '\\0'};\r\t\tchar c3[] = \"sample string\";\r\t\tchar c4[14] = \"sample string\";\r\t\tchar *c5 = \"sample string\";\r\r\t\tint x1[3];\r\t\tint y1[3] = {1,2,3};\r\t\tint z1[] = {1,2};\r\r\t\tint w1[2][3];\r\t\tint w2[2][3] = {{1,2,3}, {4,5,6}};\r\t\tint w3[][3] = {{1,2,3}, {4,5,6}};\r\t}\r};";
	}

	private static string ArraysTarget()
	{
		// Parameter sizes are dropped, and two-dimensional arrays become jagged int[][] with one
		// row per first index. For example, x2[2][3] gives two rows of new int[3]. Initialized
		// char arrays become const string, and the brace list ending in '\0' collapses to "sample"
		// without the terminator. The char pointer becomes a non-const string.
		return "public class Arrays\r{\r\tprivate int[] x1 = new int[2];\r\tprivate int[][] x2 =\r\t{\r\t\tnew int[3],\r\t\tnew int[3]\r\t};\r\r\tprivate void LocalArrays(int[] p1, int[] p2, int[][] p3, int[][] p4)\r\t{\r\t\tconst string c1 = \"sample\";\r\t\tconst string c2 = \"sample\";\r\t\tconst string c3 = \"sample string\";\r\t\tconst string c4 = \"sample string\";\r\t\tstring c5 = \"sample string\";\r\r\t\tint[] x1 = new int[3];\r\t\tint[] y1 = {1, 2, 3};\r\t\tint[] z1 = {1, 2};\r\r\t\tint[][] w1 =\r\t\t{\r\t\t\tnew int[3],\r\t\t\tnew int[3]\r\t\t};\r\t\tint[][] w2 =\r\t\t{\r\t\t\tnew int[] {1, 2, 3},\r\t\t\tnew int[] {4, 5, 6}\r\t\t};\r\t\tint[][] w3 =\r\t\t{\r\t\t\tnew int[] {1, 2, 3},\r\t\t\tnew int[] {4, 5, 6}\r\t\t};\r\t}\r}";
	}

	private static string InheritanceSource()
	{
		// Covers a public base class, "virtual ... override" and "virtual ... final override".
		return "class DerivedClass : public BaseClass\r{\rpublic:\r\tvirtual void MethodOverrideOne() override\r\t{\r\t}\r\tvirtual void MethodOverrideTwo() final override\r\t{\r\t}\r};";
	}

	private static string InheritanceTarget()
	{
		// The "public" keyword on the base is dropped, and "virtual ... override" becomes "public
		// override". "final override" becomes "override sealed".
		return "public class DerivedClass : BaseClass\r{\r\tpublic override void MethodOverrideOne()\r\t{\r\t}\r\tpublic override sealed void MethodOverrideTwo()\r\t{\r\t}\r}";
	}

	private static string DefaultParameterValuesSource()
	{
		// Default values appear on a constructor, on methods with one or more trailing defaults,
		// and on a pointer parameter defaulting to NULL.
		return "class Sample\r{\rpublic:\r\tSample(int i = 0)\r\t{\r\t}\r\r\tvoid Method1(int i = 0)\r\t{\r\t}\r\r\tvoid Method2(int i = 0, int j = 1)\r\t{\r\t}\r\r\tvoid Method3(int i, int j = 1, int k = 2)\r\t{\r\t}\r};\r\rclass OptionalByRefParameters\r{\r\tvoid Foo(int* retVal = NULL)\r\t{\r\t}\r};";
	}

	private static string DefaultParameterValuesTarget()
	{
		// Plain int defaults carry over unchanged. The pointer default becomes a ref Nullable<int>
		// parameter, because a ref parameter can't have a default value in C#. A parameterless
		// overload passes a null temporary by ref in its place. "using System" is added because
		// the second signature names Nullable unqualified.
		return "using System;\r\rpublic class Sample\r{\r\tpublic Sample(int i = 0)\r\t{\r\t}\r\r\tpublic void Method1(int i = 0)\r\t{\r\t}\r\r\tpublic void Method2(int i = 0, int j = 1)\r\t{\r\t}\r\r\tpublic void Method3(int i, int j = 1, int k = 2)\r\t{\r\t}\r}\r\rpublic class OptionalByRefParameters\r{\r\tprivate void Foo()\r\t{\r\t\tSystem.Nullable<int> tempVar = null;\r\t\tFoo(ref tempVar);\r\t}\r\tprivate void Foo(ref Nullable<int> retVal)\r\t{\r\t}\r}";
	}

	private static string CollectionsSource()
	{
		// Exercises std::vector and std::unordered_map through push_back, insert with make_pair,
		// indexing, size, empty and erase. It also covers brace initialization, both with and
		// without the std:: prefix. L"test" is a wide literal held in a std::wstring.
		return "#include <string>\r#include <unordered_map>\r#include <vector>\r\rclass CollectionsDemo\r{\rprivate:\r\tvoid VectorsAndMaps()\r\t{\r\t\tstd::vector<int> myList = std::vector<int>();\r\t\tmyList.push_back(1);\r\t\tint i = 1;\r\t\tmyList[0] = i;\r\t\ti = myList[0];\r\r\t\tstd::unordered_map<std::wstring, int> myDictionary = std::unordered_map<std::wstring, int>();\r\t\tstd::wstring s = L\"test\";\r\t\tmyDictionary.insert(std::make_pair(s, 1));\r\t\tmyDictionary[s] = 2;\r\t\tint j = myDictionary[s];\r\t\tj = myDictionary.size();\r\t\tbool b = myDictionary.empty();\r\t\tmyDictionary.erase(s);\r\t}\r\r\tvoid VectorAndMapInitialization()\r\t{\r\t\tstd::vector<int> v1 = { 1, 2, 3 };\r\t\tvector<int> v2 = {}; // no elements\r\r\t\tstd::unordered_map<string, string> map1 = { {\"Key1\", \"Value1\"}, {\"Key2\", \"Value2\"} };\r\t\tunordered_map<string, string> map2 = {}; // no elements\r\t}\r};";
	}

	private static string CollectionsTarget()
	{
		// The includes become "using System.Collections.Generic". vector becomes List,
		// unordered_map becomes Dictionary, and wstring becomes string. push_back becomes Add,
		// insert(make_pair(s, 1)) becomes Add(s, 1), size() becomes Count, empty() becomes Count
		// == 0, and erase becomes Remove. Non-empty brace lists become collection initializers,
		// while "{}" becomes a plain constructor call.
		return "using System.Collections.Generic;\r\rpublic class CollectionsDemo\r{\r\tprivate void VectorsAndMaps()\r\t{\r\t\tList<int> myList = new List<int>();\r\t\tmyList.Add(1);\r\t\tint i = 1;\r\t\tmyList[0] = i;\r\t\ti = myList[0];\r\r\t\tDictionary<string, int> myDictionary = new Dictionary<string, int>();\r\t\tstring s = \"test\";\r\t\tmyDictionary.Add(s, 1);\r\t\tmyDictionary[s] = 2;\r\t\tint j = myDictionary[s];\r\t\tj = myDictionary.Count;\r\t\tbool b = myDictionary.Count == 0;\r\t\tmyDictionary.Remove(s);\r\t}\r\r\tprivate void VectorAndMapInitialization()\r\t{\r\t\tList<int> v1 = new List<int>() {1, 2, 3};\r\t\tList<int> v2 = new List<int>(); // no elements\r\r\t\tDictionary<string, string> map1 = new Dictionary<string, string>()\r\t\t{\r\t\t\t{\"Key1\", \"Value1\"},\r\t\t\t{\"Key2\", \"Value2\"}\r\t\t};\r\t\tDictionary<string, string> map2 = new Dictionary<string, string>(); // no elements\r\t}\r}";
	}

	private static string ConstructorsAndDestructorsSource()
	{
		// Covers constructors and destructors defined inline and outside the class, and member
		// initializer lists. The lists set an object from arguments, a pointer to NULL and a const
		// member. It also covers a nested class and a declaration mixing direct initialization,
		// default initialization and copy initialization in one statement.
		return "class ClassOne\r{\rpublic:\r\tClassOne()\r\t{\r\t}\r\t~ClassOne()\r\t{\r\t}\r};\rclass ClassTwo\r{\rpublic:\r\tClassTwo();\r\t~ClassTwo();\r};\r\rClassTwo::ClassTwo()\r{\r}\rClassTwo::~ClassTwo()\r{\r}\r\r// member initialization syntax:\rclass MemberInit\r{\r\tint m_val1;\r\tint m_val2;\r\tFoo m_obj1;\r\tFoo *m_pointer;\r\tconst int constant;\r\r\tMemberInit(int value1) : m_val1(value1), m_val2(2)\r\t{\r\t}\r\r\tMemberInit() : m_obj1(1,2), m_val1(1), m_val2(2)\r\t{\r\t}\r\r\tMemberInit() : m_pointer(NULL), constant( 1 )\r\t{\r\t}\r};\r\r// calling constructors\rclass ExternalFoo\r{\r\tclass InternalFoo\r\t{\r\t\tint m_value;\r\tpublic:\r\t\tInternalFoo(int x): m_value(x)\r\t\t{\r\t\t}\r\t};\r\tvoid CallInternalFoo()\r\t{\r\t\t// short version:\r\t\tInternalFoo y(1);\r\t\t// long version:\r\t\tInternalFoo z = InternalFoo(1);\r\r\t\t// multiple variables declared, some using constructor, some not:\r\t\tInternalFoo u(1), v, w(2), x = f(g);\r\t}\r};";
	}

	private static string ConstructorsAndDestructorsTarget()
	{
		// Destructors become Dispose, and their classes implement System.IDisposable. ClassTwo's
		// out-of-class definitions are moved into its body. Each initializer list turns into
		// this.field = value statements in list order, so m_obj1 is assigned first in the second
		// constructor. The const member becomes readonly, the pointer becomes a plain Foo
		// reference, and m_obj1 also gets new Foo() at its declaration. Members without an access
		// label become private, as class members default to private in C++.
		return "public class ClassOne : System.IDisposable\r{\r\tpublic ClassOne()\r\t{\r\t}\r\tpublic void Dispose()\r\t{\r\t}\r}\rpublic class ClassTwo : System.IDisposable\r{\r\tpublic ClassTwo()\r\t{\r\t}\r\r\tpublic void Dispose()\r\t{\r\t}\r}\r\r// member initialization syntax:\rpublic class MemberInit\r{\r\tprivate int m_val1;\r\tprivate int m_val2;\r\tprivate Foo m_obj1 = new Foo();\r\tprivate Foo m_pointer;\r\tprivate readonly int constant;\r\r\tprivate MemberInit(int value1)\r\t{\r\t\tthis.m_val1 = value1;\r\t\tthis.m_val2 = 2;\r\t}\r\r\tprivate MemberInit()\r\t{\r\t\tthis.m_obj1 = new Foo(1,2);\r\t\tthis.m_val1 = 1;\r\t\tthis.m_val2 = 2;\r\t}\r\r\tprivate MemberInit()\r\t{\r\t\tthis.m_pointer = null;\r\t\tthis.constant = 1;\r\t}\r}\r\r// calling constructors\rpublic class ExternalFoo\r{\r\tprivate class InternalFoo\r\t{\r\t\tprivate int m_value;\r\t\tpublic InternalFoo(int x)\r\t\t{\r\t\t\tthis.m_value = x;\r\t\t}\r\t}\r\tprivate void CallInternalFoo()\r\t{\r\t\t// short version:\r\t\tInternalFoo y = new InternalFoo(1);\r\t\t// long version:\r\t\tInternalFoo z = new InternalFoo(1);\r\r\t\t// multiple variables declared, some using constructor, some not:\r\t\tInternalFoo u = new InternalFoo(1);\r\t\tInternalFoo v = new InternalFoo();\r\t\tInternalFoo w = new InternalFoo(2);\r\t\tInternalFoo x = f(g);\r\t}\r}";
	}

	private static string TypeDefSource()
	{
		// A typedef alias of unsigned long int is used for a field, a parameter and a local. A
		// typedef struct and a typedef enum declare no alias name.
		return "typedef unsigned long int ULONG;\rclass TypeDef\r{\r\tULONG thisfield;\r\tvoid Method(ULONG thisparam)\r\t{\r\t\tULONG thislocal;\r\t}\r};\r\r// typedef used in a redundant manner:\rtypedef struct SomeStruct\r{\r\tint a;\r\tint b;\r};\rtypedef enum SomeEnum:int\r{\r\ta, b, c\r};";
	}

	private static string TypeDefTarget()
	{
		// Every ULONG becomes uint, and the typedef line itself is removed. The struct becomes a
		// public class whose fields are public, matching C++ struct defaults. The enum keeps its
		// ":int" base and puts each member on its own line.
		return "public class TypeDef\r{\r\tprivate uint thisfield;\r\tprivate void Method(uint thisparam)\r\t{\r\t\tuint thislocal;\r\t}\r}\r\r// typedef used in a redundant manner:\rpublic class SomeStruct\r{\r\tpublic int a;\r\tpublic int b;\r}\rpublic enum SomeEnum:int\r{\r\ta,\r\tb,\r\tc\r}";
	}

	private static string OperatorOverloadingSource()
	{
		// Operators are declared in the class with parameter name other_instance and implemented
		// outside it with name other. The set covers arithmetic, comparison, increment and
		// decrement, bitwise and logical operators, call, arrow, unary *, comma, new and delete,
		// compound assignments, and copy assignment.
		return "class OpSample\r{\rpublic:\r\t// operator declarations:\r\tOpSample operator+(OpSample other_instance);\r\tOpSample operator-(OpSample other_instance);\r\tOpSample operator*(OpSample other_instance);\r\tOpSample operator/(OpSample other_instance);\r\tbool operator ==(OpSample other_instance);\r\tOpSample operator ++();\r\tOpSample operator --();\r\tOpSample operator %(OpSample other_instance);\r\tOpSample operator ^(OpSample other_instance);\r\tbool operator &(OpSample other_instance);\r\tbool operator |(OpSample other_instance);\r\tOpSample operator <<(OpSample other_instance);\r\tOpSample operator >>(OpSample other_instance);\r\tbool operator >(OpSample other_instance);\r\tbool operator <(OpSample other_instance);\r\tbool operator !=(OpSample other_instance);\r\tbool operator >=(OpSample other_instance);\r\tbool operator <=(OpSample other_instance);\r\tOpSample operator ~();\r\tbool operator !();\r\tdouble operator()(int a);\r\tOpSample operator->();\r\tOpSample operator*();\r\tOpSample operator,(OpSample other_instance);\r\tvoid *operator new(size_t size);\r\tvoid operator delete(void *p);\r\tOpSample operator +=(OpSample other_instance);\r\tOpSample operator -=(OpSample other_instance);\r\tOpSample operator *=(OpSample other_instance);\r\tOpSample operator /=(OpSample other_instance);\r\tbool operator &&(OpSample other_instance);\r\tbool operator ||(OpSample other_instance);\r\tOpSample operator ^=(OpSample other_instance);\r\tOpSample operator %=(OpSample other_instance);\r\tOpSample operator &=(OpSample other_instance);\r\tOpSample operator |=(OpSample other_instance);\r\r\t// the copy assignment operator is a special case:\r\tOpSample operator =(OpSample other_instance);\r};\r\r// operator implementations:\rOpSample OpSample::operator+(OpSample other){}\rOpSample OpSample::operator-(OpSample other){}\rOpSample OpSample::operator*(OpSample other){}\rOpSample OpSample::operator/(OpSample other){}\rbool OpSample::operator ==(OpSample other){}\rOpSample OpSample::operator ++(){}\rOpSample OpSample::operator --(){}\rOpSample OpSample::operator %(OpSample other){}\rOpSample OpSample::operator ^(OpSample other){}\rbool OpSample::operator &(OpSample other){}\rbool OpSample::operator |(OpSample other){}\rOpSample OpSample::operator <<(OpSample other){}\rOpSample OpSample::operator >>(OpSample other){}\rbool OpSample::operator >(OpSample other){}\rbool OpSample::operator <(OpSample other){}\rbool OpSample::operator !=(OpSample other){}\rbool OpSample::operator >=(OpSample other){}\rbool OpSample::operator <=(OpSample other){}\rOpSample OpSample::operator ~(){}\rbool OpSample::operator !(){}\rOpSample OpSample::operator->(){}\rOpSample OpSample::operator*(){}\rOpSample OpSample::operator,(OpSample other){}\rdouble OpSample::operator()(int a){}\rvoid *OpSample::operator new(size_t size){}\rvoid OpSample::operator delete(void *p){}\rOpSample OpSample::operator +=(OpSample other){}\rOpSample OpSample::operator -=(OpSample other){}\rOpSample OpSample::operator *=(OpSample other){}\rOpSample OpSample::operator /=(OpSample other){}\rbool OpSample::operator &&(OpSample other){}\rbool OpSample::operator ||(OpSample other){}\rOpSample OpSample::operator ^=(OpSample other){}\rOpSample OpSample::operator %=(OpSample other){}\rOpSample OpSample::operator &=(OpSample other){}\rOpSample OpSample::operator |=(OpSample other){}\rOpSample OpSample::operator =(OpSample other){}";
	}

	private static string OperatorOverloadingTarget()
	{
		// The declaration section is emptied, and the implementations move inside the class.
		// Operators C# can overload become public static, with an added first parameter
		// ImpliedObject in place of the C++ this. For example, operator+(OpSample other) becomes
		// operator + (OpSample ImpliedObject, OpSample other). Parameter names follow the
		// implementations, not the declarations.
		return "public class OpSample\r{\r\t// operator declarations:\r\r\t// operator implementations:\r\tpublic static OpSample operator + (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static OpSample operator - (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static OpSample operator * (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static OpSample operator / (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static bool operator == (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static OpSample operator ++(OpSample ImpliedObject)\r\t{\r\t}\r\r\tpublic static OpSample operator --(OpSample ImpliedObject)\r\t{\r\t}\r\r\tpublic static OpSample operator % (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static OpSample operator ^ (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static bool operator & (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static bool operator | (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static OpSample operator << (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static OpSample operator >> (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static bool operator > (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static bool operator < (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static bool operator != (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static bool operator >= (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static bool operator <= (OpSample ImpliedObject, OpSample other)\r\t{\r\t}\r\r\tpublic static OpSample operator ~(OpSample ImpliedObject)\r\t{\r\t}\r\r\tpublic static bool operator !(OpSample ImpliedObject)\r\t{\r\t}\r\r\tpublic double functorMethod(int a)\r\t{\r\t}\r\r\tpublic OpSample Dereference()\r\t{\r\t}\r\r\tpublic OpSample Indirection()\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The , operator cannot be overloaded in C#:\r\tpublic static OpSample operator ,(OpSample other)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The new operator cannot be overloaded in C#:\r\tpublic static object operator new(uint size)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The delete operator cannot be overloaded in C#:\r\tpublic static void operator delete(object p)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The += operator cannot be overloaded in C#:\r\tpublic static OpSample operator += (OpSample other)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The -= operator cannot be overloaded in C#:\r\tpublic static OpSample operator -= (OpSample other)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The *= operator cannot be overloaded in C#:\r\tpublic static OpSample operator *= (OpSample other)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The /= operator cannot be overloaded in C#:\r\tpublic static OpSample operator /= (OpSample other)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The && operator cannot be overloaded in C#:\r\tpublic static bool operator && (OpSample other)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The || operator cannot be overloaded in C#:\r\tpublic static bool operator || (OpSample other)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The ^= operator cannot be overloaded in C#:\r\tpublic static OpSample operator ^= (OpSample other)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The %= operator cannot be overloaded in C#:\r\tpublic static OpSample operator %= (OpSample other)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The &= operator cannot be overloaded in C#:\r\tpublic static OpSample operator &= (OpSample other)\r\t{\r\t}\r\r// C++ TO C# CONVERTER TASK: The |= operator cannot be overloaded in C#:\r\tpublic static OpSample operator |= (OpSample other)\r\t{\r\t}\r\r\t// the copy assignment operator is a special case:\r// C++ TO C# CONVERTER NOTE: This 'CopyFrom' method was converted from the original copy assignment operator:\r// ORIGINAL LINE: OpSample operator =(OpSample other)\r\tpublic OpSample CopyFrom(OpSample other)\r\t{\r\t}\r}";
	}

	private static string DeclspecPropertiesSource()
	{
		// Two placements of __declspec(property) are used: after the type in X and before it in S.
		// Each names get and put accessor methods defined in the same class. Indentation here uses
		// spaces, not tabs.
		return "class X\r{\rpublic:\r   int __declspec(property(get=get_Size, put=set_Size)) Size;\r\r   int get_Size()\r   {\r      return size_;\r   }\r   void set_Size(int size)\r   {\r      size_ = size;\r   }\r\rprivate:\r   int size_;\r};\r\rstruct S {\r   int i;\r   void putprop(int j) { \r      i = j;\r   }\r   int getprop() {\r      return i;\r   }\r\r   __declspec(property(get = getprop, put = putprop)) int the_prop;\r};";
	}

	private static string DeclspecPropertiesTarget()
	{
		// Accessor method bodies are folded into one property, and the get_/set_ or
		// getprop/putprop methods disappear. The setter's parameter is replaced by value, so size_
		// = size becomes size_ = value. Accessor order follows the methods in the source, which is
		// why S lists set before get. The indentation mixes spaces and tabs.
		return "public class X\r{\r\r   public int Size\r   {\r\t   get\r\t   {\r\t\t  return size_;\r\t   }\r\t   set\r\t   {\r\t\t  size_ = value;\r\t   }\r   }\r\r   private int size_;\r}\r\rpublic class S\r{\r   public int i;\r   public int the_prop\r   {\r\t   set\r\t   {\r\t\t  i = value;\r\t   }\r\t   get\r\t   {\r\t\t  return i;\r\t   }\r   }\r\r}";
	}

	private static string IndexersSource()
	{
		// Three operator[] forms are covered: returning int by value inline, returning int&
		// inline, and declared in the class but defined outside it.
		return "class indexers\r{\rpublic:\r\t// default indexer via operator overload:\r\tint z[10];\r\tint operator[](int i)\r\t{\r\t\treturn z[i];\r\t}\r\r\t// writable indexer:\r\tint &operator[](int i)\r\t{\r\t\treturn z[i];\r\t}\r\r\t// default indexer via operator overload with separate declaration and implementation:\r\tint operator[](int i);\r};\r\rint indexers::operator[](int i)\r{\r\treturn z[i];\r}";
	}

	private static string IndexersTarget()
	{
		// A by-value operator[] becomes a get-only this[int] indexer. The int& form also gets a
		// setter writing z[i] = value. The out-of-class definition is merged into the position of
		// its declaration, and int z[10] becomes a public int[] allocated with new int[10].
		return "public class indexers\r{\r\t// default indexer via operator overload:\r\tpublic int[] z = new int[10];\r\tpublic int this[int i]\r\t{\r\t\tget\r\t\t{\r\t\t\treturn z[i];\r\t\t}\r\t}\r\r\t// writable indexer:\r\tpublic int this[int i]\r\t{\r\t\tget\r\t\t{\r\t\t\treturn z[i];\r\t\t}\r\t\tset\r\t\t{\r\t\t\tz[i] = value;\r\t\t}\r\t}\r\r\t// default indexer via operator overload with separate declaration and implementation:\r\tpublic int this[int i]\r\t{\r\t\tget\r\t\t{\r\t\t\treturn z[i];\r\t\t}\r\t}\r}";
	}
}
