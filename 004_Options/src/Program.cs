/*
 * Serves a fixed catalogue of conversion examples: each Sample value maps to a display label and
 * to a pair of literal strings, a C# snippet and the Python text expected from it. DisplayedName
 * and GetSourceAndTarget are the only public entry points, and they switch over the same eleven
 * Sample values. For each value, GetSourceAndTarget calls a private Source/Target method pair that
 * returns a constant. Lines inside every snippet are joined with a bare carriage return, and the
 * last line has no trailing separator. Nothing is cached or shared between calls.
 */
namespace CSharpToPython;
public static class Samples
{
	/// <summary>
	/// Returns the label for a Sample, with a space between words, so Sample.ExceptionHandling
	/// gives "Exception Handling" and Sample.OperatorOverloading gives "Operator Overloading". A
	/// value with no case, such as an undefined integer cast to Sample, yields an empty string
	/// rather than an exception, so a new Sample member needs a case here and in
	/// GetSourceAndTarget.
	/// </summary>
	public static string DisplayedName(Sample sample)
	{
		switch (sample)
		{
			case Sample.Arrays:
				return "Arrays";
			case Sample.Collections:
				return "Collections";
			case Sample.Delegates:
				return "Delegates";
			case Sample.Enums:
				return "Enums";
			case Sample.ExceptionHandling:
				return "Exception Handling";
			case Sample.Inheritance:
				return "Inheritance";
			case Sample.Loops:
				return "Loops";
			case Sample.OperatorOverloading:
				return "Operator Overloading";
			case Sample.Properties:
				return "Properties";
			case Sample.Strings:
				return "Strings";
			case Sample.Switch:
				return "Switch";
			default:
				return "";
		}
	}

	/// <summary>
	/// Both out parameters are assigned on every branch, as C# requires before the method returns.
	/// An unlisted Sample gives an empty source and an empty target instead of throwing.
	/// </summary>
	public static void GetSourceAndTarget(Sample sample, out string source, out string target)
	{
		switch (sample)
		{
			case Sample.Arrays: source = ArraysSource(); target = ArraysTarget(); return;
			case Sample.Collections: source = CollectionsSource(); target = CollectionsTarget(); return;
			case Sample.Delegates: source = DelegatesSource(); target = DelegatesTarget(); return;
			case Sample.Enums: source = EnumsSource(); target = EnumsTarget(); return;
			case Sample.ExceptionHandling: source = ExceptionHandlingSource(); target = ExceptionHandlingTarget(); return;
			case Sample.Inheritance: source = InheritanceSource(); target = InheritanceTarget(); return;
			case Sample.Loops: source = LoopsSource(); target = LoopsTarget(); return;
			case Sample.OperatorOverloading: source = OperatorOverloadingSource(); target = OperatorOverloadingTarget(); return;
			case Sample.Properties: source = PropertiesSource(); target = PropertiesTarget(); return;
			case Sample.Strings: source = StringsSource(); target = StringsTarget(); return;
			case Sample.Switch: source = SwitchSource(); target = SwitchTarget(); return;
			default: source = ""; target = ""; return;
		}
	}


	/// <summary>
	/// Covers rectangular (int[,]) and jagged (int[][]) declarations, with and without sizes and
	/// initializers. Each commented group lists initializer spellings that must all map to the same
	/// target line.
	/// </summary>
	private static string ArraysSource()
	{
		return
			"int[,] multidimension1;\r" +
			"int[,] multidimension2 = new int[2, 2];\r" +
			"\r" +
			"// following four are equivalent variations:\r" +
			"int[,] multidimension3 = { { 1, 2 }, { 3, 4 } };\r" +
			"int[,] multidimension4 = new[,] { { 1, 2 }, { 3, 4 } };\r" +
			"int[,] multidimension5 = new int[,] { { 1, 2 }, { 3, 4 } };\r" +
			"int[,] multidimension6 = new int[2, 2] { { 1, 2 }, { 3, 4 } };\r" +
			"\r" +
			"int[][] jagged1;\r" +
			"int[][] jagged2 = new int[2][];\r" +
			"int[][] jagged3 = { new int[2], new int[2] };\r" +
			"\r" +
			"// following three are equivalent variations:\r" +
			"int[][] jagged4 = { new int[] { 1, 2 }, new int[] { 3, 4 } };\r" +
			"int[][] jagged5 = new int[][] { new int[]{ 1, 2 }, new int[]{ 3, 4 } };\r" +
			"int[][] jagged6 = new int[2][] { new int[]{ 1, 2 }, new int[]{ 3, 4 } };";
	}
	/// <summary>
	/// Expected Python for ArraysSource, line for line. A declaration with no initializer becomes
	/// None, and new int[2, 2] becomes a nested comprehension of zeros. A jagged new int[2][]
	/// becomes two empty lists, and every literal initializer becomes nested lists however it was
	/// spelled.
	/// </summary>
	private static string ArraysTarget()
	{
		return
			"multidimension1 = None\r" +
			"multidimension2 = [[0 for _ in range(2)] for _ in range(2)]\r" +
			"\r" +
			"# following four are equivalent variations:\r" +
			"multidimension3 = [[ 1, 2 ], [ 3, 4 ]]\r" +
			"multidimension4 = [[ 1, 2 ], [ 3, 4 ]]\r" +
			"multidimension5 = [[ 1, 2 ], [ 3, 4 ]]\r" +
			"multidimension6 = [[ 1, 2 ], [ 3, 4 ]]\r" +
			"\r" +
			"jagged1 = None\r" +
			"jagged2 = [[] for _ in range(2)]\r" +
			"jagged3 = [[0 for _ in range(2)], [0 for _ in range(2)]]\r" +
			"\r" +
			"# following three are equivalent variations:\r" +
			"jagged4 = [[1, 2], [3, 4]]\r" +
			"jagged5 = [[1, 2], [3, 4]]\r" +
			"jagged6 = [[1, 2], [3, 4]]";
	}

	private static string EnumsSource()
	{
		return
			"public enum SimpleEnum\r" +
			"{\r" +
			"\tFOO,\r" +
			"\tBAR\r" +
			"}";
	}
	/// <summary>
	/// The members have no explicit values, so the target numbers them from 0 in declaration order,
	/// FOO = 0 and BAR = 1, as C# does implicitly. It also adds the import that the Enum subclass
	/// needs.
	/// </summary>
	private static string EnumsTarget()
	{
		return
			"from enum import Enum\r" +
			"\r" +
			"class SimpleEnum(Enum):\r" +
			"    FOO = 0\r" +
			"    BAR = 1";
	}

	/// <summary>
	/// Exercises the three ways a delegate can be bound: explicit construction over a static
	/// method, method-group conversion of an instance method, and a lambda.
	/// </summary>
	private static string DelegatesSource()
	{
		return
			"public class Test\r" +
			"{\r" +
			"\tpublic delegate void FooDelegate(int arg);\r" +
			"\r" +
			"\tpublic static void static_method(int p)\r" +
			"\t{\r" +
			"\t\tConsole.WriteLine(\"static_method called with arg \" + p);\r" +
			"\t}\r" +
			"\r" +
			"\tpublic void instance_method(int p)\r" +
			"\t{\r" +
			"\t\tConsole.WriteLine(\"instance_method called with arg \" + p);\r" +
			"\t}\r" +
			"\r" +
			"\tpublic void method()\r" +
			"\t{\r" +
			"\t\tFooDelegate f1 = new FooDelegate(static_method);\r" +
			"\t\tf1(1);\r" +
			"\r" +
			"\t\tFooDelegate f2 = instance_method;\r" +
			"\t\tf2(2);\r" +
			"\r" +
			"\t\tFooDelegate f3 = (int i) => instance_method(i);\r" +
			"\t\tf3(3);\r" +
			"\t}\r" +
			"}";
	}
	/// <summary>
	/// Models the delegate as a nested class that holds a method and an optional instance. invoke
	/// passes the instance as the first argument only when it is not None, so f1 and f3 are built
	/// with None and f2 with self. The lambda already captures self, which is why f3 needs no
	/// instance.
	/// </summary>
	private static string DelegatesTarget()
	{
		return
			"class Test:\r" +
			"    class FooDelegate:\r" +
			"        def __init__(self, method, instance):\r" +
			"            self._method = method\r" +
			"            self._instance = instance\r" +
			"\r" +
			"        def invoke(self, arg):\r" +
			"            if self._instance is None:\r" +
			"                self._method(arg)\r" +
			"            else:\r" +
			"                self._method(self._instance, arg)\r" +
			"\r" +
			"    @staticmethod\r" +
			"    def static_method(p):\r" +
			"        print(\"static_method called with arg \" + str(p))\r" +
			"\r" +
			"    def instance_method(self, p):\r" +
			"        print(\"instance_method called with arg \" + str(p))\r" +
			"\r" +
			"    def method(self):\r" +
			"        f1 = Test.FooDelegate(Test.static_method, None)\r" +
			"        f1.invoke(1)\r" +
			"\r" +
			"        f2 = Test.FooDelegate(Test.instance_method, self)\r" +
			"        f2.invoke(2)\r" +
			"\r" +
			"        f3 = Test.FooDelegate(lambda i : self.instance_method(i), None)\r" +
			"        f3.invoke(3)";
	}

	/// <summary>
	/// Three catch forms in order: type only, type with a variable, and a when filter, followed by
	/// an empty finally.
	/// </summary>
	private static string ExceptionHandlingSource()
	{
		return
			"public void ExceptionHandling()\r" +
			"{\r" +
			"\ttry\r" +
			"\t{\r" +
			"\t}\r" +
			"\tcatch (Foo)\r" +
			"\t{\r" +
			"\t\tthrow new Foo();\r" +
			"\t}\r" +
			"\tcatch (Bar e)\r" +
			"\t{\r" +
			"\t\tthrow e;\r" +
			"\t}\r" +
			"\tcatch (Exception ex) when (ex is Exc3 || ex is Exc4)\r" +
			"\t{\r" +
			"\t\tthrow new AckBar();\r" +
			"\t}\r" +
			"\tfinally\r" +
			"\t{\r" +
			"\t}\r" +
			"}";
	}
	/// <summary>
	/// Empty try and finally bodies become pass, catch (Bar e) becomes except Bar as e, and is
	/// tests become isinstance calls. Python has no catch filter, so the filtered catch is kept as
	/// C#-style text under a marker comment at column zero.
	/// </summary>
	private static string ExceptionHandlingTarget()
	{
		return
			"def ExceptionHandling(self):\r" +
			"    try:\r" +
			"        pass\r" +
			"    except Foo:\r" +
			"        raise Foo()\r" +
			"    except Bar as e:\r" +
			"        raise e\r" +
			"# C# TO PYTHON CONVERTER TASK: Catch filters are not available in Python:\r" +
			"    catch (Exception ex) when (isinstance(ex, Exc3) or isinstance(ex, Exc4))\r" +
			"        raise AckBar()\r" +
			"    finally:\r" +
			"        pass";
	}

	/// <summary>
	/// Covers while, do-while, for and foreach loops, each with and without braces, plus for loops
	/// with two variables and compound conditions.
	/// </summary>
	private static string LoopsSource()
	{
		return
			"public void WhileLoops()\r" +
			"{\r" +
			"\twhile (while_condition)\r" +
			"\t\tfoo();\r" +
			"\r" +
			"\twhile (while_condition)\r" +
			"\t{\r" +
			"\t\tfoo();\r" +
			"\t}\r" +
			"}\r" +
			"\r" +
			"public void DoWhileLoops()\r" +
			"{\r" +
			"\tdo\r" +
			"\t\tfoo();\r" +
			"\twhile (do_condition);\r" +
			"\r" +
			"\tdo\r" +
			"\t{\r" +
			"\t\tfoo();\r" +
			"\t} while (do_condition);\r" +
			"}\r" +
			"\r" +
			"public void ForLoops()\r" +
			"{\r" +
			"\tfor (int i = 0; i < 10; i++)\r" +
			"\t{\r" +
			"\t\tfoo();\r" +
			"\t}\r" +
			"\r" +
			"\tfor (int i = 0, j = 2; i < x; i++, j++)\r" +
			"\t{\r" +
			"\t}\r" +
			"\r" +
			"\tfor (int j=9, k=1; j == k + 1 || j != k; j--, k++)\r" +
			"\t{\r" +
			"\t\tcode;\r" +
			"\t}\r" +
			"\r" +
			"\tfor (i=9, j=1; i>0 && j<9; i--, j++)\r" +
			"\t{\r" +
			"\t\tcode;\r" +
			"\t}\r" +
			"}\r" +
			"\r" +
			"public void ForEachLoops()\r" +
			"{\r" +
			"\tforeach (Foo f in FooList)\r" +
			"\t{\r" +
			"\t}\r" +
			"\r" +
			"\tforeach (Foo f in FooList)\r" +
			"\t\tfoo();\r" +
			"}";
	}
	/// <summary>
	/// Braces make no difference to the output. A do-while becomes a while over loop_condition,
	/// which is set True first so the body runs once and is then reassigned from the original
	/// condition at the end of each pass. Only the simple counting loop maps to range(0, 10). Loops
	/// with several variables become initial assignments plus a while loop, and their updates, such
	/// as i += 1 and j += 1, are appended after the body in their original order.
	/// </summary>
	private static string LoopsTarget()
	{
		return
			"def WhileLoops(self):\r" +
			"    while while_condition:\r" +
			"        foo()\r" +
			"\r" +
			"    while while_condition:\r" +
			"        foo()\r" +
			"\r" +
			"def DoWhileLoops(self):\r" +
			"    loop_condition = True\r" +
			"    while loop_condition:\r" +
			"        foo()\r" +
			"        loop_condition = do_condition\r" +
			"\r" +
			"    loop_condition = True\r" +
			"    while loop_condition:\r" +
			"        foo()\r" +
			"        loop_condition = do_condition\r" +
			"\r" +
			"def ForLoops(self):\r" +
			"    for i in range(0, 10):\r" +
			"        foo()\r" +
			"\r" +
			"    i = 0\r" +
			"    j = 2\r" +
			"    while i < x:\r" +
			"        i += 1\r" +
			"        j += 1\r" +
			"\r" +
			"    j = 9\r" +
			"    k = 1\r" +
			"    while j == k + 1 or j != k:\r" +
			"        code\r" +
			"        j -= 1\r" +
			"        k += 1\r" +
			"\r" +
			"    i = 9\r" +
			"    j = 1\r" +
			"    while i > 0 and j < 9:\r" +
			"        code\r" +
			"        i -= 1\r" +
			"        j += 1\r" +
			"\r" +
			"def ForEachLoops(self):\r" +
			"    for f in FooList:\r" +
			"        pass\r" +
			"\r" +
			"    for f in FooList:\r" +
			"        foo()";
	}

	private static string StringsSource()
	{
		return
			"public void StringMethods()\r" +
			"{\r" +
			"\tstring s = \"abc\";\r" +
			"\tint i = s.IndexOf(y);\r" +
			"\ti = s.LastIndexOf(y);\r" +
			"\ti = s.Length;\r" +
			"\tbool b = s.Contains(y);\r" +
			"\r" +
			"\ts = s.Substring(i);\r" +
			"\ts = s.Substring(i, j);\r" +
			"\r" +
			"\tb = s.EndsWith(y);\r" +
			"\tb = s.StartsWith(y);\r" +
			"\r" +
			"\ts = s.ToLower();\r" +
			"\ts = s.ToUpper();\r" +
			"\r" +
			"\ts = s.TrimStart();\r" +
			"\ts = s.TrimEnd();\r" +
			"}";
	}
	/// <summary>
	/// IndexOf and LastIndexOf map to find and rfind, which return -1 when the text is absent, as
	/// C# does. Length maps to len and Contains to the in operator. Substring(i, j) becomes s[i:i +
	/// j] because the C# second argument is a length while a slice takes an end index; for i = 2
	/// and j = 3 that is s[2:5]. ToLower maps to casefold, and the two trims map to lstrip and
	/// rstrip.
	/// </summary>
	private static string StringsTarget()
	{
		return
			"def StringMethods(self):\r" +
			"    s = \"abc\"\r" +
			"    i = s.find(y)\r" +
			"    i = s.rfind(y)\r" +
			"    i = len(s)\r" +
			"    b = y in s\r" +
			"\r" +
			"    s = s[i:]\r" +
			"    s = s[i:i + j]\r" +
			"\r" +
			"    b = s.endswith(y)\r" +
			"    b = s.startswith(y)\r" +
			"\r" +
			"    s = s.casefold()\r" +
			"    s = s.upper()\r" +
			"\r" +
			"    s = s.lstrip()\r" +
			"    s = s.rstrip()";
	}

	/// <summary>
	/// Cases 2 and 3 share a body, case 4 only breaks, and default calls ack.
	/// </summary>
	private static string SwitchSource()
	{
		return
			"switch (pivot)\r" +
			"{\r" +
			"\tcase 1:\r" +
			"\t\tfoo();\r" +
			"\t\tbreak;\r" +
			"\tcase 2:\r" +
			"\tcase 3:\r" +
			"\t\tbar();\r" +
			"\t\tbreak;\r" +
			"\tcase 4:\r" +
			"\t\tbreak;\r" +
			"\tdefault:\r" +
			"\t\tack();\r" +
			"\t\tbreak;\r" +
			"}";
	}
	/// <summary>
	/// The stacked labels 2 and 3 become one elif joined with or. The empty case 4 keeps its own
	/// branch with pass, so pivot 4 still skips the else. Default becomes else, and the break
	/// statements disappear.
	/// </summary>
	private static string SwitchTarget()
	{
		return
			"if pivot == 1:\r" +
			"    foo()\r" +
			"elif (pivot == 2) or (pivot == 3):\r" +
			"    bar()\r" +
			"elif pivot == 4:\r" +
			"    pass\r" +
			"else:\r" +
			"    ack()";
	}

	private static string CollectionsSource()
	{
		return
			"public void Lists()\r" +
			"{\r" +
			"\tList<int> myList = new List<int>();\r" +
			"\tmyList.Add(1);\r" +
			"\tmyList.Insert(1, 2);\r" +
			"\tmyList.Remove(1);\r" +
			"\tmyList.RemoveAt(0);\r" +
			"\tint i = myList.Count;\r" +
			"\ti = myList.IndexOf(1);\r" +
			"\tmyList.Clear();\r" +
			"\tmyList[0] = i;\r" +
			"\ti = myList[0];\r" +
			"\tbool b = myList.Count == 0;\r" +
			"\tb = myList.Count > 0;\r" +
			"\tb = myList.Contains(1);\r" +
			"\tmyList.AddRange(otherList);\r" +
			"\tmyList.Reverse();\r" +
			"\tmyList.Sort();\r" +
			"}\r" +
			"\r" +
			"public void Dictionaries()\r" +
			"{\r" +
			"\tDictionary<string, int> myDictionary = new Dictionary<string, int>();\r" +
			"\tstring s = \"test\";\r" +
			"\tmyDictionary.Add(s, 1);\r" +
			"\tmyDictionary[s] = 2;\r" +
			"\tint j = myDictionary[s];\r" +
			"\tj = myDictionary.Count;\r" +
			"\tbool b = myDictionary.Count == 0;\r" +
			"\tmyDictionary.Remove(s);\r" +
			"\tb = myDictionary.ContainsKey(x);\r" +
			"\tb = myDictionary.ContainsValue(y);\r" +
			"\tmyDictionary.Clear();\r" +
			"\tz = myDictionary.Keys;\r" +
			"\tx = myDictionary.Values;\r" +
			"}";
	}
	/// <summary>
	/// List.IndexOf maps to a conditional that tests membership first and otherwise gives -1,
	/// because Python's list.index raises ValueError for a missing item while C# returns -1.
	/// RemoveAt becomes pop, AddRange becomes extend, and Count becomes len. For the dictionary,
	/// both Add and the indexer setter become an index assignment, and Remove becomes pop.
	/// ContainsKey and ContainsValue become membership tests on keys() and values().
	/// </summary>
	private static string CollectionsTarget()
	{
		return
			"def Lists(self):\r" +
			"    myList = []\r" +
			"    myList.append(1)\r" +
			"    myList.insert(1, 2)\r" +
			"    myList.remove(1)\r" +
			"    myList.pop(0)\r" +
			"    i = len(myList)\r" +
			"    i = (myList.index(1) if 1 in myList else -1)\r" +
			"    myList.clear()\r" +
			"    myList[0] = i\r" +
			"    i = myList[0]\r" +
			"    b = len(myList) == 0\r" +
			"    b = len(myList) > 0\r" +
			"    b = 1 in myList\r" +
			"    myList.extend(otherList)\r" +
			"    myList.reverse()\r" +
			"    myList.sort()\r" +
			"\r" +
			"def Dictionaries(self):\r" +
			"    myDictionary = {}\r" +
			"    s = \"test\"\r" +
			"    myDictionary[s] = 1\r" +
			"    myDictionary[s] = 2\r" +
			"    j = myDictionary[s]\r" +
			"    j = len(myDictionary)\r" +
			"    b = len(myDictionary) == 0\r" +
			"    myDictionary.pop(s)\r" +
			"    b = x in myDictionary.keys()\r" +
			"    b = y in myDictionary.values()\r" +
			"    myDictionary.clear()\r" +
			"    z = myDictionary.keys()\r" +
			"    x = myDictionary.values()";
	}

	/// <summary>
	/// Covers a read-write property, a read-only property, a write-only property and a get-only
	/// indexer.
	/// </summary>
	private static string PropertiesSource()
	{
		return
			"public short Prop1\r" +
			"{\r" +
			"\tget\r" +
			"\t{\r" +
			"\t\treturn 1;\r" +
			"\t}\r" +
			"\tset\r" +
			"\t{\r" +
			"\t\tx = value;\r" +
			"\t}\r" +
			"}\r" +
			"\r" +
			"public short Prop2\r" +
			"{\r" +
			"\tget\r" +
			"\t{\r" +
			"\t\treturn 1;\r" +
			"\t}\r" +
			"}\r" +
			"\r" +
			"public short Prop3\r" +
			"{\r" +
			"\tset\r" +
			"\t{\r" +
			"\t\tx = value;\r" +
			"\t}\r" +
			"}\r" +
			"\r" +
			"// indexers:\r" +
			"public class ClassWithIndexer\r" +
			"{\r" +
			"\tprivate int[] x;\r" +
			"\r" +
			"\tpublic int this[int index]\r" +
			"\t{\r" +
			"\t\tget\r" +
			"\t\t{\r" +
			"\t\t\treturn x[index];\r" +
			"\t\t}\r" +
			"\t}\r" +
			"}";
	}
	/// <summary>
	/// Each accessor becomes its own method named get_ or set_ plus the lower-case property name,
	/// so Prop2 yields only get_prop2 and Prop3 only set_prop3. The private array field gets a
	/// leading underscore and is set to None in __init__. The indexer getter becomes a get method
	/// that takes the index.
	/// </summary>
	private static string PropertiesTarget()
	{
		return
			"def get_prop1(self):\r" +
			"    return 1\r" +
			"def set_prop1(self, value):\r" +
			"    x = value\r" +
			"\r" +
			"def get_prop2(self):\r" +
			"    return 1\r" +
			"\r" +
			"def set_prop3(self, value):\r" +
			"    x = value\r" +
			"\r" +
			"# indexers:\r" +
			"class ClassWithIndexer:\r" +
			"\r" +
			"    def __init__(self):\r" +
			"        # instance fields found by C# to Python Converter:\r" +
			"        self._x = None\r" +
			"\r" +
			"\r" +
			"    def get(self, index):\r" +
			"        return self._x[index]";
	}

	/// <summary>
	/// Covers abstract members, a sealed class and a sealed override.
	/// </summary>
	private static string InheritanceSource()
	{
		return
			"public abstract class A\r" +
			"{\r" +
			"  protected abstract void x();\r" +
			"\r" +
			"  public abstract int Prop1 {get;}\r" +
			"\r" +
			"  public abstract int Prop2 {set;}\r" +
			"\r" +
			"  public abstract int Prop3 {get; set;}\r" +
			"}\r" +
			"\r" +
			"public sealed class B : A\r" +
			"{\r" +
			"  protected override void x()\r" +
			"  {\r" +
			"  }\r" +
			"\r" +
			"  public override int Prop1\r" +
			"  {\r" +
			"\tget\r" +
			"\t{\r" +
			"\t  return 1;\r" +
			"\t}\r" +
			"  }\r" +
			"}\r" +
			"\r" +
			"public class C : A\r" +
			"{\r" +
			"  protected override sealed void x()\r" +
			"  {\r" +
			"  }\r" +
			"\r" +
			"  public override int Prop1\r" +
			"  {\r" +
			"\tget\r" +
			"\t{\r" +
			"\t  return 2;\r" +
			"\t}\r" +
			"  }\r" +
			"}";
	}
	/// <summary>
	/// The abstract, sealed and override modifiers leave no trace in the output. Abstract methods
	/// and accessors become methods whose body is pass, and a base class appears in parentheses, as
	/// in class B(A).
	/// </summary>
	private static string InheritanceTarget()
	{
		return
			"class A:\r" +
			"    def x(self):\r" +
			"        pass\r" +
			"\r" +
			"    def get_prop1(self):\r" +
			"        pass\r" +
			"\r" +
			"    def set_prop2(self, value):\r" +
			"        pass\r" +
			"\r" +
			"    def get_prop3(self):\r" +
			"        pass\r" +
			"    def set_prop3(self, value):\r" +
			"        pass\r" +
			"\r" +
			"class B(A):\r" +
			"    def x(self):\r" +
			"        pass\r" +
			"\r" +
			"    def get_prop1(self):\r" +
			"        return 1\r" +
			"\r" +
			"class C(A):\r" +
			"    def x(self):\r" +
			"        pass\r" +
			"\r" +
			"    def get_prop1(self):\r" +
			"        return 2";
	}

	private static string OperatorOverloadingSource()
	{
		return
			"public class SomeType\r" +
			"{\r" +
			"    private int IntValue = 1;\r" +
			"\r" +
			"    public static int operator +(SomeType X, SomeType Y)\r" +
			"    {\r" +
			"        return X.IntValue + Y.IntValue;\r" +
			"    }\r" +
			"\r" +
			"    public void CallOperators()\r" +
			"    {\r" +
			"        SomeType o = new SomeType();\r" +
			"        SomeType p = new SomeType();\r" +
			"        i = o + p;\r" +
			"    }\r" +
			"}";
	}
	/// <summary>
	/// The + operator becomes the static method op_add, and o + p becomes the explicit call
	/// SomeType.op_add(o, p) rather than a Python __add__ method. The initialized private field
	/// moves into __init__ as self._IntValue.
	/// </summary>
	private static string OperatorOverloadingTarget()
	{
		return
			"class SomeType:\r" +
			"\r" +
			"    def __init__(self):\r" +
			"        # instance fields found by C# to Python Converter:\r" +
			"        self._IntValue = 1\r" +
			"\r" +
			"\r" +
			"    @staticmethod\r" +
			"    def op_add(X, Y):\r" +
			"        return X._IntValue + Y._IntValue\r" +
			"\r" +
			"    def CallOperators(self):\r" +
			"        o = SomeType()\r" +
			"        p = SomeType()\r" +
			"        i = SomeType.op_add(o, p)";
	}
}
