/*
 * Builds the static lookup tables that map type spellings to a PrimitiveType kind: one table per
 * language and per direction (source or target), plus a map of fixed System.* names and two sets
 * of math method names. The static constructor first allocates every collection. It then seeds the
 * fixed sets and calls FillKeywordsAndTypes. After that it fills only the tables chosen by the App
 * flags: one of the Python, C# keyword or C++ tables, one Java table, one C# table and one VB
 * table. Because the fields are static readonly, what they hold depends on the App flag values at
 * the moment Program is first touched, so those flags must be set before then.
 */
using System;
using System.Collections.Generic;

internal static partial class Program
{
	/// <summary>
	/// Spelling-to-kind table filled only when CppMode is set and neither PythonTarget nor
	/// CSharpKeywordTarget is. Otherwise it stays empty.
	/// </summary>
	private static readonly Dictionary<string, PrimitiveType> CppTypes;
	/// <summary>
	/// Filled only when PythonTarget is set. That flag takes precedence over CSharpKeywordTarget
	/// and CppMode in the constructor's first if/else chain.
	/// </summary>
	private static readonly Dictionary<string, PrimitiveType> PythonTypes;
	/// <summary>
	/// Holds just the lowercase C# keyword spellings, such as "int" and "string". It is filled only
	/// when CSharpKeywordTarget is set and PythonTarget is not.
	/// </summary>
	private static readonly Dictionary<string, PrimitiveType> CSharpKeywordTypes;
	/// <summary>
	/// This table and CSharpTargetTypes receive the same spellings; only one of the two is filled,
	/// and CSharpSource wins if both flags are set.
	/// </summary>
	private static readonly Dictionary<string, PrimitiveType> CSharpSourceTypes;
	private static readonly Dictionary<string, PrimitiveType> CSharpTargetTypes;
	/// <summary>
	/// This table and JavaTargetTypes share most spellings. JavaSourceTypes is filled only under
	/// JavaSource, and JavaTargetTypes only under JavaTarget when JavaSource is false.
	/// </summary>
	private static readonly Dictionary<string, PrimitiveType> JavaSourceTypes;
	private static readonly Dictionary<string, PrimitiveType> JavaTargetTypes;
	/// <summary>
	/// This table and VbTargetTypes share the same spellings. VbSource takes precedence over
	/// VbTarget, so at most one of them is non-empty.
	/// </summary>
	private static readonly Dictionary<string, PrimitiveType> VbSourceTypes;
	private static readonly Dictionary<string, PrimitiveType> VbTargetTypes;
	/// <summary>
	/// These seven lists start empty here. Being readonly references, they can gain or lose items
	/// elsewhere but cannot be replaced, so their contents persist for the life of the process.
	/// </summary>
	private static readonly List<string> HintedNames;
	private static readonly List<Program.HintRecord> HintRecords;
	private static readonly List<string> SkippedNames;
	private static readonly List<string> CheckedNames;
	private static readonly List<string> ScopeNames;
	private static readonly List<string> MemberNames;
	private static readonly List<string> TypeNames;
	/// <summary>
	/// Set of PascalCase method names with eight entries. HashSet uses its default case-sensitive
	/// comparer here, so "abs" is not a member and "Abs" is.
	/// </summary>
	private static readonly HashSet<string> DotNetMathMethods;
	/// <summary>
	/// Lowercase counterpart with four entries. "Ceiling", "DivRem", "Floor" and "Truncate" have no
	/// lowercase entry, so for example "floor" is in neither set.
	/// </summary>
	private static readonly HashSet<string> LowerCaseMathMethods;
	/// <summary>
	/// These five dictionaries start empty in the constructor and receive no entries from the code
	/// shown here.
	/// </summary>
	private static readonly Dictionary<string, PrimitiveType> ExtraTypes;
	private static readonly Dictionary<string, TypeHint> SourceMemberHints;
	private static readonly Dictionary<string, TypeHint> TargetMemberHints;
	private static readonly Dictionary<string, TypeHint> SourceTypeHints;
	private static readonly Dictionary<string, TypeHint> TargetTypeHints;
	/// <summary>
	/// Fixed map from fully qualified CLR type names to kinds, filled in every mode. For example,
	/// "System.Single" gives Float and "System.DateTime" gives Date.
	/// </summary>
	private static readonly Dictionary<string, PrimitiveType> SystemTypeNames;
	/// <summary>
	/// Holds the two sign characters '+' and '-', in the form that APIs taking a char array accept.
	/// </summary>
	private static readonly char[] SignChars;

	/// <summary>
	/// Runs once per process, before the first access to any static member of Program. An exception
	/// thrown anywhere in it surfaces as a TypeInitializationException, and Program is then
	/// unusable for the rest of the run.
	/// </summary>
	static Program()
	{
		// Every field is allocated before any flag is checked. A table that the current mode never
		// fills is therefore an empty collection rather than null, and code can call ContainsKey
		// or TryGetValue on it safely.
		CppTypes = new Dictionary<string, PrimitiveType>();
		PythonTypes = new Dictionary<string, PrimitiveType>();
		CSharpKeywordTypes = new Dictionary<string, PrimitiveType>();
		CSharpSourceTypes = new Dictionary<string, PrimitiveType>();
		CSharpTargetTypes = new Dictionary<string, PrimitiveType>();
		JavaSourceTypes = new Dictionary<string, PrimitiveType>();
		JavaTargetTypes = new Dictionary<string, PrimitiveType>();
		VbSourceTypes = new Dictionary<string, PrimitiveType>();
		VbTargetTypes = new Dictionary<string, PrimitiveType>();
		HintedNames = new List<string>();
		HintRecords = new List<Program.HintRecord>();
		SkippedNames = new List<string>();
		CheckedNames = new List<string>();
		ScopeNames = new List<string>();
		MemberNames = new List<string>();
		TypeNames = new List<string>();
		// The names are given as an array so the set is built in one step. A lookup of any other
		// casing or name returns false.
		DotNetMathMethods = new HashSet<string>(new []{"Abs", "Ceiling", "DivRem", "Floor", "Max", "Min", "Round", "Truncate"});
		LowerCaseMathMethods = new HashSet<string>(new []{"abs", "max", "min", "round"});
		ExtraTypes = new Dictionary<string, PrimitiveType>();
		SourceMemberHints = new Dictionary<string, TypeHint>();
		TargetMemberHints = new Dictionary<string, TypeHint>();
		SourceTypeHints = new Dictionary<string, TypeHint>();
		TargetTypeHints = new Dictionary<string, TypeHint>();
		// This collection initializer calls Add for each pair, so a repeated key here would throw
		// during type initialization. All 18 keys are distinct.
		SystemTypeNames = new Dictionary<string, PrimitiveType>{{"System.Int32", PrimitiveType.Int}, {"System.Int64", PrimitiveType.Long}, {"System.Int16", PrimitiveType.Short}, {"System.Byte", PrimitiveType.Byte}, {"System.SByte", PrimitiveType.SByte}, {"System.Double", PrimitiveType.Double}, {"System.Single", PrimitiveType.Float}, {"System.Decimal", PrimitiveType.Decimal}, {"System.Char", PrimitiveType.Char}, {"System.String", PrimitiveType.String}, {"System.Boolean", PrimitiveType.Boolean}, {"System.DateTime", PrimitiveType.Date}, {"System.Object", PrimitiveType.Object}, {"System.UInt32", PrimitiveType.UnsignedInt}, {"System.UInt64", PrimitiveType.UnsignedLong}, {"System.UInt16", PrimitiveType.UnsignedShort}, {"System.IntPtr", PrimitiveType.IntPtr}, {"System.UIntPtr", PrimitiveType.UIntPtr}};
		// Only these two characters are present, so code using this array treats '+' and '-' alike
		// and nothing else as a sign.
		SignChars = new char[]{'+', '-'};
		// Called after every field is allocated but before the mode-specific tables are filled.
		// Anything it does with these collections therefore sees them empty or holding only the
		// fixed entries above.
		FillKeywordsAndTypes();

		// The three branches are exclusive, in order Python, C# keyword, then C++. For example,
		// with both PythonTarget and CppMode true, only PythonTypes gets entries and CppTypes
		// stays empty.
		if (App.PythonTarget)
		{
			// These Add calls have no ContainsKey guard, so a key already present would throw
			// ArgumentException. The 15 keys below are distinct, and both "str" and "String" map
			// to String.
			Program.PythonTypes.Add("int", PrimitiveType.Int);
			Program.PythonTypes.Add("long", PrimitiveType.Long);
			Program.PythonTypes.Add("short", PrimitiveType.Short);
			Program.PythonTypes.Add("str", PrimitiveType.String);
			Program.PythonTypes.Add("String", PrimitiveType.String);
			Program.PythonTypes.Add("char", PrimitiveType.Char);
			Program.PythonTypes.Add("bool", PrimitiveType.Boolean);
			Program.PythonTypes.Add("double", PrimitiveType.Double);
			Program.PythonTypes.Add("float", PrimitiveType.Float);
			Program.PythonTypes.Add("byte", PrimitiveType.Byte);
			Program.PythonTypes.Add("sbyte", PrimitiveType.SByte);
			Program.PythonTypes.Add("uint", PrimitiveType.UnsignedInt);
			Program.PythonTypes.Add("ulong", PrimitiveType.UnsignedLong);
			Program.PythonTypes.Add("ushort", PrimitiveType.UnsignedShort);
			Program.PythonTypes.Add("object", PrimitiveType.Object);
		}
		else if (App.CSharpKeywordTarget)
		{
			// Only keyword spellings are added here. Names such as "Int32", "DateTime" or
			// "decimal" find no entry in CSharpKeywordTypes.
			Program.CSharpKeywordTypes.Add("int", PrimitiveType.Int);
			Program.CSharpKeywordTypes.Add("long", PrimitiveType.Long);
			Program.CSharpKeywordTypes.Add("short", PrimitiveType.Short);
			Program.CSharpKeywordTypes.Add("string", PrimitiveType.String);
			Program.CSharpKeywordTypes.Add("char", PrimitiveType.Char);
			Program.CSharpKeywordTypes.Add("bool", PrimitiveType.Boolean);
			Program.CSharpKeywordTypes.Add("double", PrimitiveType.Double);
			Program.CSharpKeywordTypes.Add("float", PrimitiveType.Float);
			Program.CSharpKeywordTypes.Add("byte", PrimitiveType.Byte);
			Program.CSharpKeywordTypes.Add("sbyte", PrimitiveType.SByte);
			Program.CSharpKeywordTypes.Add("uint", PrimitiveType.UnsignedInt);
			Program.CSharpKeywordTypes.Add("ulong", PrimitiveType.UnsignedLong);
			Program.CSharpKeywordTypes.Add("ushort", PrimitiveType.UnsignedShort);
			Program.CSharpKeywordTypes.Add("object", PrimitiveType.Object);
		}
		else if (App.CppMode)
		{
			// These are unguarded Adds, like the Python branch, so each key must be unique within
			// this block. The table has no Decimal or Date entries.
			Program.CppTypes.Add("int", PrimitiveType.Int);
			Program.CppTypes.Add("long", PrimitiveType.Long);
			// Several generated names map onto built-in kinds here. For example,
			// "DorbevoCoreTempLong" resolves to Long just like "long", and the unsigned and
			// signed-char names resolve to their matching kinds.
			Program.CppTypes.Add("DorbevoCoreTempLong", PrimitiveType.Long);
			Program.CppTypes.Add("short", PrimitiveType.Short);
			Program.CppTypes.Add("char", PrimitiveType.Char);
			// Both "char" and "wchar_t" resolve to Char, so a lookup cannot tell the narrow and
			// wide forms apart.
			Program.CppTypes.Add("wchar_t", PrimitiveType.Char);
			Program.CppTypes.Add("string", PrimitiveType.String);
			// Namespace-qualified keys use '.' as the separator. A lookup must use the same form:
			// "std.string" matches, while a name written with "::" finds nothing.
			Program.CppTypes.Add("std.string", PrimitiveType.String);
			Program.CppTypes.Add("std.wstring", PrimitiveType.String);
			Program.CppTypes.Add("bool", PrimitiveType.Boolean);
			Program.CppTypes.Add("std.any", PrimitiveType.Object);
			Program.CppTypes.Add("float", PrimitiveType.Float);
			Program.CppTypes.Add("double", PrimitiveType.Double);
			Program.CppTypes.Add("DorbevoCoreTempUnsignedChar", PrimitiveType.Byte);
			Program.CppTypes.Add("DorbevoCoreTempSignedChar", PrimitiveType.SByte);
			Program.CppTypes.Add("DorbevoCoreTempUnsignedInt", PrimitiveType.UnsignedInt);
			Program.CppTypes.Add("DorbevoCoreTempUnsignedLong", PrimitiveType.UnsignedLong);
			Program.CppTypes.Add("DorbevoCoreTempUnsignedShort", PrimitiveType.UnsignedShort);
		}

		// These alias lists are built on every run, whatever the mode. Each is read only by the
		// loops below that match the active flags. Within one list, every spelling maps to the
		// same kind; for example "int", "Integer" and "java.lang.Integer" all give Int.
		var typesInt = new List<string>{"int", "Integer", "java.lang.Integer"};
		var typesInt32 = new List<string>{"int", "Int32", "System.Int32"};
		// The dictionaries use the default case-sensitive comparer, so each casing needs its own
		// key. Here "Int32" and "int32" are two separate entries, both mapping to Int, while
		// "INT32" would find nothing.
		var typesInt32vb = new List<string>{"Integer", "Int32", "int32", "System.Int32"};
		var typesLong = new List<string>{"long", "Long", "java.lang.Long"};
		var typesInt64 = new List<string>{"long", "Int64", "System.Int64"};
		var typesInt64vb = new List<string>{"Long", "Int64", "int64", "System.Int64"};
		var typesShort = new List<string>{"short", "Short", "java.lang.Short"};
		var typesInt16 = new List<string>{"short", "Int16", "System.Int16"};
		var typesInt16vb = new List<string>{"Short", "Int16", "int16", "System.Int16"};
		var typesChar = new List<string>{"char", "Character", "java.lang.Character"};
		var typesCharCs = new List<string>{"char", "Char", "System.Char"};
		var typesCharVb = new List<string>{"Char", "System.Char"};
		var typesBigDecimal = new List<string>{"BigDecimal", "java.math.BigDecimal"};
		var typesDecimal = new List<string>{"decimal", "Decimal", "System.Decimal"};
		var typesDecimalVb = new List<string>{"Decimal", "System.Decimal"};
		var typesJavaString = new List<string>{"String", "java.lang.String"};
		var typesString = new List<string>{"string", "String", "System.String"};
		var typesStringVb = new List<string>{"String", "System.String"};
		var typesBoolean = new List<string>{"boolean", "Boolean", "java.lang.Boolean"};
		var typesBool = new List<string>{"bool", "Boolean", "System.Boolean"};
		var typesBoolVb = new List<string>{"Boolean", "System.Boolean"};
		var typesObject = new List<string>{"Object", "java.lang.Object"};
		var typesObjectCs = new List<string>{"object", "Object", "System.Object"};
		var typesObjectVb = new List<string>{"Object", "System.Object"};
		var typesFloat = new List<string>{"float", "Float", "java.lang.Float"};
		var typesFloatCs = new List<string>{"float", "Single", "System.Single"};
		var typesFloatVb = new List<string>{"Single", "System.Single"};
		var typesDouble = new List<string>{"double", "Double", "java.lang.Double"};
		var typesDoubleCs = new List<string>{"double", "Double", "System.Double"};
		var typesDoubleVb = new List<string>{"Double", "System.Double"};
		var typesByte = new List<string>{"byte", "Byte", "java.lang.Byte"};
		var typesByteCs = new List<string>{"byte", "Byte", "System.Byte"};
		var typesByteVb = new List<string>{"Byte", "System.Byte"};
		// These single-entry lists add only the lowercase keyword. They are read only by the
		// JavaTarget branch.
		var typesSByteCpp = new List<string>{"sbyte"};
		var typesSByteCs = new List<string>{"sbyte", "SByte", "System.SByte"};
		var typesSByteVb = new List<string>{"SByte", "System.SByte"};
		var typesUIntCpp = new List<string>{"uint"};
		var typesUIntCs = new List<string>{"uint", "UInt32", "System.UInt32"};
		var typesUIntVb = new List<string>{"UInteger", "UInt32", "uint32", "System.UInt32"};
		var typesULongCpp = new List<string>{"ulong"};
		var typesULongCs = new List<string>{"ulong", "UInt64", "System.UInt64"};
		var typesULongVb = new List<string>{"ULong", "UInt64", "uint64", "System.UInt64"};
		var typesUShortCpp = new List<string>{"ushort"};
		var typesUShortCs = new List<string>{"ushort", "UInt16", "System.UInt16"};
		var typesUShortVb = new List<string>{"UShort", "UInt16", "uint16", "System.UInt16"};
		// Four spellings collapse onto Date: two short names and two fully qualified ones.
		var typesDateJavaLocalDate = new List<string>{"Date", "java.util.Date", "LocalDateTime", "java.time.LocalDateTime"};
		var typesDateCs = new List<string>{"DateTime", "System.DateTime"};
		var typesDateVb = new List<string>{"Date", "DateTime", "datetime", "System.DateTime"};
		var typesIntPtrCs = new List<string>{"IntPtr", "System.IntPtr"};
		var typesIntPtrVb = new List<string>{"IntPtr", "intptr", "System.IntPtr"};
		var typesUIntPtrCs = new List<string>{"UIntPtr", "System.UIntPtr"};
		var typesUIntPtrVb = new List<string>{"UIntPtr", "uintptr", "System.UIntPtr"};

		// Exclusive pair: JavaSource takes precedence, so JavaTargetTypes stays empty when both
		// flags are set. This chain is independent of the C# and VB chains. With JavaSource and
		// CSharpTarget both true, JavaSourceTypes and CSharpTargetTypes are both filled.
		if (App.JavaSource)
		{
			// The ContainsKey guard makes the first kind to claim a spelling win, and any later
			// claim is skipped without an error. With the lists as shown, no spelling repeats
			// across kinds within one table, so the guard only matters if a list gains an
			// overlapping name. For example, if "Float" were also put in typesDouble, it would
			// still map to Float, because the float loop runs first.
			foreach (var typeInt in typesInt)
				if (!Program.JavaSourceTypes.ContainsKey(typeInt))
					Program.JavaSourceTypes.Add(typeInt, PrimitiveType.Int);
			foreach (var typeShort in typesShort)
				if (!Program.JavaSourceTypes.ContainsKey(typeShort))
					Program.JavaSourceTypes.Add(typeShort, PrimitiveType.Short);
			foreach (var typeLong in typesLong)
				if (!Program.JavaSourceTypes.ContainsKey(typeLong))
					Program.JavaSourceTypes.Add(typeLong, PrimitiveType.Long);
			foreach (var typeChar in typesChar)
				if (!Program.JavaSourceTypes.ContainsKey(typeChar))
					Program.JavaSourceTypes.Add(typeChar, PrimitiveType.Char);
			foreach (var typeBigDecimal in typesBigDecimal) // in Java, BigDecimal is the closest equivalent of the C#/VB decimal type
				if (!Program.JavaSourceTypes.ContainsKey(typeBigDecimal))
					Program.JavaSourceTypes.Add(typeBigDecimal, PrimitiveType.Decimal);
			foreach (var typeJavaString in typesJavaString)
				if (!Program.JavaSourceTypes.ContainsKey(typeJavaString))
					Program.JavaSourceTypes.Add(typeJavaString, PrimitiveType.String);
			foreach (var typeBoolean in typesBoolean)
				if (!Program.JavaSourceTypes.ContainsKey(typeBoolean))
					Program.JavaSourceTypes.Add(typeBoolean, PrimitiveType.Boolean);
			foreach (var typeObject in typesObject)
				if (!Program.JavaSourceTypes.ContainsKey(typeObject))
					Program.JavaSourceTypes.Add(typeObject, PrimitiveType.Object);
			foreach (var typeFloat in typesFloat)
				if (!Program.JavaSourceTypes.ContainsKey(typeFloat))
					Program.JavaSourceTypes.Add(typeFloat, PrimitiveType.Float);
			foreach (var typeDouble in typesDouble)
				if (!Program.JavaSourceTypes.ContainsKey(typeDouble))
					Program.JavaSourceTypes.Add(typeDouble, PrimitiveType.Double);
			foreach (var typeByte in typesByte)
				if (!Program.JavaSourceTypes.ContainsKey(typeByte))
					Program.JavaSourceTypes.Add(typeByte, PrimitiveType.Byte);
			foreach (var typeDateJavaLocalDate in typesDateJavaLocalDate) // Java Date/LocalDateTime is the closest equivalent of the C#/VB DateTime type
				if (!Program.JavaSourceTypes.ContainsKey(typeDateJavaLocalDate))
					Program.JavaSourceTypes.Add(typeDateJavaLocalDate, PrimitiveType.Date);
		}
		else if (App.JavaTarget)
		{
			// Same loops as the JavaSource branch, plus the four unsigned and sbyte keyword lists.
			// So "uint" resolves in JavaTargetTypes but not in JavaSourceTypes.
			foreach (var typeInt in typesInt)
				if (!Program.JavaTargetTypes.ContainsKey(typeInt))
					Program.JavaTargetTypes.Add(typeInt, PrimitiveType.Int);
			foreach (var typeShort in typesShort)
				if (!Program.JavaTargetTypes.ContainsKey(typeShort))
					Program.JavaTargetTypes.Add(typeShort, PrimitiveType.Short);
			foreach (var typeLong in typesLong)
				if (!Program.JavaTargetTypes.ContainsKey(typeLong))
					Program.JavaTargetTypes.Add(typeLong, PrimitiveType.Long);
			foreach (var typeChar in typesChar)
				if (!Program.JavaTargetTypes.ContainsKey(typeChar))
					Program.JavaTargetTypes.Add(typeChar, PrimitiveType.Char);
			foreach (var typeBigDecimal in typesBigDecimal) // in Java, BigDecimal is the closest equivalent of the C#/VB decimal type
				if (!Program.JavaTargetTypes.ContainsKey(typeBigDecimal))
					Program.JavaTargetTypes.Add(typeBigDecimal, PrimitiveType.Decimal);
			foreach (var typeJavaString in typesJavaString)
				if (!Program.JavaTargetTypes.ContainsKey(typeJavaString))
					Program.JavaTargetTypes.Add(typeJavaString, PrimitiveType.String);
			foreach (var typeBoolean in typesBoolean)
				if (!Program.JavaTargetTypes.ContainsKey(typeBoolean))
					Program.JavaTargetTypes.Add(typeBoolean, PrimitiveType.Boolean);
			foreach (var typeObject in typesObject)
				if (!Program.JavaTargetTypes.ContainsKey(typeObject))
					Program.JavaTargetTypes.Add(typeObject, PrimitiveType.Object);
			foreach (var typeFloat in typesFloat)
				if (!Program.JavaTargetTypes.ContainsKey(typeFloat))
					Program.JavaTargetTypes.Add(typeFloat, PrimitiveType.Float);
			foreach (var typeDouble in typesDouble)
				if (!Program.JavaTargetTypes.ContainsKey(typeDouble))
					Program.JavaTargetTypes.Add(typeDouble, PrimitiveType.Double);
			foreach (var typeByte in typesByte)
				if (!Program.JavaTargetTypes.ContainsKey(typeByte))
					Program.JavaTargetTypes.Add(typeByte, PrimitiveType.Byte);
			foreach (var typeSByte in typesSByteCpp) // in Java, sbyte does not exist, so this is added just for C++ int hinting
				if (!Program.JavaTargetTypes.ContainsKey(typeSByte))
					Program.JavaTargetTypes.Add(typeSByte, PrimitiveType.SByte);
			foreach (var typeUInt in typesUIntCpp) // in Java, uint does not exist, so this is added just for C++ int hinting
				if (!Program.JavaTargetTypes.ContainsKey(typeUInt))
					Program.JavaTargetTypes.Add(typeUInt, PrimitiveType.UnsignedInt);
			foreach (var typeULong in typesULongCpp) // in Java, ulong does not exist, so this is added just for C++ int hinting
				if (!Program.JavaTargetTypes.ContainsKey(typeULong))
					Program.JavaTargetTypes.Add(typeULong, PrimitiveType.UnsignedLong);
			foreach (var typeUShort in typesUShortCpp) // in Java, ushort does not exist, so this is added just for C++ int hinting
				if (!Program.JavaTargetTypes.ContainsKey(typeUShort))
					Program.JavaTargetTypes.Add(typeUShort, PrimitiveType.UnsignedShort);
			foreach (var typeDateJavaLocalDate in typesDateJavaLocalDate) // Java Date/LocalDateTime is the closest equivalent of the C#/VB DateTime type
				if (!Program.JavaTargetTypes.ContainsKey(typeDateJavaLocalDate))
					Program.JavaTargetTypes.Add(typeDateJavaLocalDate, PrimitiveType.Date);
		}

		// Exclusive pair: CSharpSource takes precedence over CSharpTarget. Unlike
		// CSharpKeywordTypes, both C# tables also accept the framework short names and the
		// System.* names.
		if (App.CSharpSource)
		{
			// "int" also appears in the Java list, but there is no clash because each chain writes
			// to its own dictionary.
			foreach (var typeInt32 in typesInt32)
				if (!Program.CSharpSourceTypes.ContainsKey(typeInt32))
					Program.CSharpSourceTypes.Add(typeInt32, PrimitiveType.Int);
			foreach (var typeInt64 in typesInt64)
				if (!Program.CSharpSourceTypes.ContainsKey(typeInt64))
					Program.CSharpSourceTypes.Add(typeInt64, PrimitiveType.Long);
			foreach (var typeInt16 in typesInt16)
				if (!Program.CSharpSourceTypes.ContainsKey(typeInt16))
					Program.CSharpSourceTypes.Add(typeInt16, PrimitiveType.Short);
			foreach (var typeChar in typesCharCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeChar))
					Program.CSharpSourceTypes.Add(typeChar, PrimitiveType.Char);
			foreach (var typeDecimal in typesDecimal)
				if (!Program.CSharpSourceTypes.ContainsKey(typeDecimal))
					Program.CSharpSourceTypes.Add(typeDecimal, PrimitiveType.Decimal);
			foreach (var typeString in typesString)
				if (!Program.CSharpSourceTypes.ContainsKey(typeString))
					Program.CSharpSourceTypes.Add(typeString, PrimitiveType.String);
			foreach (var typeBool in typesBool)
				if (!Program.CSharpSourceTypes.ContainsKey(typeBool))
					Program.CSharpSourceTypes.Add(typeBool, PrimitiveType.Boolean);
			foreach (var typeObject in typesObjectCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeObject))
					Program.CSharpSourceTypes.Add(typeObject, PrimitiveType.Object);
			foreach (var typeFloat in typesFloatCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeFloat))
					Program.CSharpSourceTypes.Add(typeFloat, PrimitiveType.Float);
			foreach (var typeDouble in typesDoubleCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeDouble))
					Program.CSharpSourceTypes.Add(typeDouble, PrimitiveType.Double);
			foreach (var typeByte in typesByteCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeByte))
					Program.CSharpSourceTypes.Add(typeByte, PrimitiveType.Byte);
			foreach (var typeSByte in typesSByteCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeSByte))
					Program.CSharpSourceTypes.Add(typeSByte, PrimitiveType.SByte);
			foreach (var typeUInt in typesUIntCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeUInt))
					Program.CSharpSourceTypes.Add(typeUInt, PrimitiveType.UnsignedInt);
			foreach (var typeULong in typesULongCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeULong))
					Program.CSharpSourceTypes.Add(typeULong, PrimitiveType.UnsignedLong);
			foreach (var typeUShort in typesUShortCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeUShort))
					Program.CSharpSourceTypes.Add(typeUShort, PrimitiveType.UnsignedShort);
			// Only "DateTime" and "System.DateTime" map to Date for C#. The VB spelling "Date"
			// gets no entry in this table.
			foreach (var typeDateCs in typesDateCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeDateCs))
					Program.CSharpSourceTypes.Add(typeDateCs, PrimitiveType.Date);
			// The pointer-sized kinds come last, and only for C# and VB. Java and C++ tables have
			// no IntPtr or UIntPtr keys.
			foreach (var typeIntPtr in typesIntPtrCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeIntPtr))
					Program.CSharpSourceTypes.Add(typeIntPtr, PrimitiveType.IntPtr);
			foreach (var typeUIntPtr in typesUIntPtrCs)
				if (!Program.CSharpSourceTypes.ContainsKey(typeUIntPtr))
					Program.CSharpSourceTypes.Add(typeUIntPtr, PrimitiveType.UIntPtr);
		}
		else if (App.CSharpTarget)
		{
			// Fills the same 18 kinds from the same lists as the CSharpSource branch, so the two
			// tables would be identical if both were filled.
			foreach (var typeInt32 in typesInt32)
				if (!Program.CSharpTargetTypes.ContainsKey(typeInt32))
					Program.CSharpTargetTypes.Add(typeInt32, PrimitiveType.Int);
			foreach (var typeInt64 in typesInt64)
				if (!Program.CSharpTargetTypes.ContainsKey(typeInt64))
					Program.CSharpTargetTypes.Add(typeInt64, PrimitiveType.Long);
			foreach (var typeInt16 in typesInt16)
				if (!Program.CSharpTargetTypes.ContainsKey(typeInt16))
					Program.CSharpTargetTypes.Add(typeInt16, PrimitiveType.Short);
			foreach (var typeChar in typesCharCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeChar))
					Program.CSharpTargetTypes.Add(typeChar, PrimitiveType.Char);
			foreach (var typeDecimal in typesDecimal)
				if (!Program.CSharpTargetTypes.ContainsKey(typeDecimal))
					Program.CSharpTargetTypes.Add(typeDecimal, PrimitiveType.Decimal);
			foreach (var typeString in typesString)
				if (!Program.CSharpTargetTypes.ContainsKey(typeString))
					Program.CSharpTargetTypes.Add(typeString, PrimitiveType.String);
			foreach (var typeBool in typesBool)
				if (!Program.CSharpTargetTypes.ContainsKey(typeBool))
					Program.CSharpTargetTypes.Add(typeBool, PrimitiveType.Boolean);
			foreach (var typeObject in typesObjectCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeObject))
					Program.CSharpTargetTypes.Add(typeObject, PrimitiveType.Object);
			foreach (var typeFloat in typesFloatCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeFloat))
					Program.CSharpTargetTypes.Add(typeFloat, PrimitiveType.Float);
			foreach (var typeDouble in typesDoubleCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeDouble))
					Program.CSharpTargetTypes.Add(typeDouble, PrimitiveType.Double);
			foreach (var typeByte in typesByteCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeByte))
					Program.CSharpTargetTypes.Add(typeByte, PrimitiveType.Byte);
			foreach (var typeSByte in typesSByteCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeSByte))
					Program.CSharpTargetTypes.Add(typeSByte, PrimitiveType.SByte);
			foreach (var typeUInt in typesUIntCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeUInt))
					Program.CSharpTargetTypes.Add(typeUInt, PrimitiveType.UnsignedInt);
			foreach (var typeULong in typesULongCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeULong))
					Program.CSharpTargetTypes.Add(typeULong, PrimitiveType.UnsignedLong);
			foreach (var typeUShort in typesUShortCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeUShort))
					Program.CSharpTargetTypes.Add(typeUShort, PrimitiveType.UnsignedShort);
			foreach (var typeDateCs in typesDateCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeDateCs))
					Program.CSharpTargetTypes.Add(typeDateCs, PrimitiveType.Date);
			foreach (var typeIntPtr in typesIntPtrCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeIntPtr))
					Program.CSharpTargetTypes.Add(typeIntPtr, PrimitiveType.IntPtr);
			foreach (var typeUIntPtr in typesUIntPtrCs)
				if (!Program.CSharpTargetTypes.ContainsKey(typeUIntPtr))
					Program.CSharpTargetTypes.Add(typeUIntPtr, PrimitiveType.UIntPtr);
		}

		// Exclusive pair: VbSource takes precedence over VbTarget. The VB lists include the VB
		// keyword names, such as "Integer" and "UInteger", alongside the framework names.
		if (App.VbSource)
		{
			// "Integer" maps to Int here, which is the same kind "Integer" gives in the Java
			// tables. The two meanings agree, so code consulting either table gets Int.
			foreach (var typeInt32vb in typesInt32vb)
				if (!Program.VbSourceTypes.ContainsKey(typeInt32vb))
					Program.VbSourceTypes.Add(typeInt32vb, PrimitiveType.Int);
			foreach (var typeInt64vb in typesInt64vb)
				if (!Program.VbSourceTypes.ContainsKey(typeInt64vb))
					Program.VbSourceTypes.Add(typeInt64vb, PrimitiveType.Long);
			foreach (var typeInt16vb in typesInt16vb)
				if (!Program.VbSourceTypes.ContainsKey(typeInt16vb))
					Program.VbSourceTypes.Add(typeInt16vb, PrimitiveType.Short);
			foreach (var typeChar in typesCharVb)
				if (!Program.VbSourceTypes.ContainsKey(typeChar))
					Program.VbSourceTypes.Add(typeChar, PrimitiveType.Char);
			foreach (var typeDecimal in typesDecimalVb)			
				if (!Program.VbSourceTypes.ContainsKey(typeDecimal))
					Program.VbSourceTypes.Add(typeDecimal, PrimitiveType.Decimal);
			foreach (var typeString in typesStringVb)
				if (!Program.VbSourceTypes.ContainsKey(typeString))
					Program.VbSourceTypes.Add(typeString, PrimitiveType.String);
			foreach (var typeBool in typesBoolVb)
				if (!Program.VbSourceTypes.ContainsKey(typeBool))
					Program.VbSourceTypes.Add(typeBool, PrimitiveType.Boolean);
			foreach (var typeObject in typesObjectVb)
				if (!Program.VbSourceTypes.ContainsKey(typeObject))
					Program.VbSourceTypes.Add(typeObject, PrimitiveType.Object);
			foreach (var typeFloat in typesFloatVb)
				if (!Program.VbSourceTypes.ContainsKey(typeFloat))
					Program.VbSourceTypes.Add(typeFloat, PrimitiveType.Float);
			foreach (var typeDouble in typesDoubleVb)
				if (!Program.VbSourceTypes.ContainsKey(typeDouble))
					Program.VbSourceTypes.Add(typeDouble, PrimitiveType.Double);
			foreach (var typeByte in typesByteVb)
				if (!Program.VbSourceTypes.ContainsKey(typeByte))
					Program.VbSourceTypes.Add(typeByte, PrimitiveType.Byte);
			foreach (var typeSByte in typesSByteVb)
				if (!Program.VbSourceTypes.ContainsKey(typeSByte))
					Program.VbSourceTypes.Add(typeSByte, PrimitiveType.SByte);
			foreach (var typeUInt in typesUIntVb)
				if (!Program.VbSourceTypes.ContainsKey(typeUInt))
					Program.VbSourceTypes.Add(typeUInt, PrimitiveType.UnsignedInt);
			foreach (var typeULong in typesULongVb)
				if (!Program.VbSourceTypes.ContainsKey(typeULong))
					Program.VbSourceTypes.Add(typeULong, PrimitiveType.UnsignedLong);
			foreach (var typeUShort in typesUShortVb)
				if (!Program.VbSourceTypes.ContainsKey(typeUShort))
					Program.VbSourceTypes.Add(typeUShort, PrimitiveType.UnsignedShort);
			// "Date", "DateTime", "datetime" and "System.DateTime" all give Date. The lowercase
			// "datetime" key exists only in the VB tables.
			foreach (var typeDateVb in typesDateVb)
				if (!Program.VbSourceTypes.ContainsKey(typeDateVb))
					Program.VbSourceTypes.Add(typeDateVb, PrimitiveType.Date);
			foreach (var typeIntPtr in typesIntPtrVb)
				if (!Program.VbSourceTypes.ContainsKey(typeIntPtr))
					Program.VbSourceTypes.Add(typeIntPtr, PrimitiveType.IntPtr);
			foreach (var typeUIntPtr in typesUIntPtrVb)
				if (!Program.VbSourceTypes.ContainsKey(typeUIntPtr))
					Program.VbSourceTypes.Add(typeUIntPtr, PrimitiveType.UIntPtr);
		}
		else if (App.VbTarget)
		{
			// Mirrors the VbSource branch entry for entry, writing into VbTargetTypes instead.
			foreach (var typeInt32vb in typesInt32vb)
				if (!Program.VbTargetTypes.ContainsKey(typeInt32vb))
					Program.VbTargetTypes.Add(typeInt32vb, PrimitiveType.Int);
			foreach (var typeInt64vb in typesInt64vb)
				if (!Program.VbTargetTypes.ContainsKey(typeInt64vb))
					Program.VbTargetTypes.Add(typeInt64vb, PrimitiveType.Long);
			foreach (var typeInt16vb in typesInt16vb)
				if (!Program.VbTargetTypes.ContainsKey(typeInt16vb))
					Program.VbTargetTypes.Add(typeInt16vb, PrimitiveType.Short);
			foreach (var typeChar in typesCharVb)
				if (!Program.VbTargetTypes.ContainsKey(typeChar))
					Program.VbTargetTypes.Add(typeChar, PrimitiveType.Char);
			foreach (var typeDecimal in typesDecimalVb)			
				if (!Program.VbTargetTypes.ContainsKey(typeDecimal))
					Program.VbTargetTypes.Add(typeDecimal, PrimitiveType.Decimal);
			foreach (var typeString in typesStringVb)
				if (!Program.VbTargetTypes.ContainsKey(typeString))
					Program.VbTargetTypes.Add(typeString, PrimitiveType.String);
			foreach (var typeBool in typesBoolVb)
				if (!Program.VbTargetTypes.ContainsKey(typeBool))
					Program.VbTargetTypes.Add(typeBool, PrimitiveType.Boolean);
			foreach (var typeObject in typesObjectVb)
				if (!Program.VbTargetTypes.ContainsKey(typeObject))
					Program.VbTargetTypes.Add(typeObject, PrimitiveType.Object);
			foreach (var typeFloat in typesFloatVb)
				if (!Program.VbTargetTypes.ContainsKey(typeFloat))
					Program.VbTargetTypes.Add(typeFloat, PrimitiveType.Float);
			foreach (var typeDouble in typesDoubleVb)
				if (!Program.VbTargetTypes.ContainsKey(typeDouble))
					Program.VbTargetTypes.Add(typeDouble, PrimitiveType.Double);
			foreach (var typeByte in typesByteVb)
				if (!Program.VbTargetTypes.ContainsKey(typeByte))
					Program.VbTargetTypes.Add(typeByte, PrimitiveType.Byte);
			foreach (var typeSByte in typesSByteVb)
				if (!Program.VbTargetTypes.ContainsKey(typeSByte))
					Program.VbTargetTypes.Add(typeSByte, PrimitiveType.SByte);
			foreach (var typeUInt in typesUIntVb)
				if (!Program.VbTargetTypes.ContainsKey(typeUInt))
					Program.VbTargetTypes.Add(typeUInt, PrimitiveType.UnsignedInt);
			foreach (var typeULong in typesULongVb)
				if (!Program.VbTargetTypes.ContainsKey(typeULong))
					Program.VbTargetTypes.Add(typeULong, PrimitiveType.UnsignedLong);
			foreach (var typeUShort in typesUShortVb)
				if (!Program.VbTargetTypes.ContainsKey(typeUShort))
					Program.VbTargetTypes.Add(typeUShort, PrimitiveType.UnsignedShort);
			foreach (var typeDateVb in typesDateVb)
				if (!Program.VbTargetTypes.ContainsKey(typeDateVb))
					Program.VbTargetTypes.Add(typeDateVb, PrimitiveType.Date);
			foreach (var typeIntPtr in typesIntPtrVb)
				if (!Program.VbTargetTypes.ContainsKey(typeIntPtr))
					Program.VbTargetTypes.Add(typeIntPtr, PrimitiveType.IntPtr);
			// This is the last step of the constructor. Once it returns, every table is complete
			// for the current flags, and nothing shown here changes the tables afterward.
			foreach (var typeUIntPtr in typesUIntPtrVb)
				if (!Program.VbTargetTypes.ContainsKey(typeUIntPtr))
					Program.VbTargetTypes.Add(typeUIntPtr, PrimitiveType.UIntPtr);
		}
	}
}
