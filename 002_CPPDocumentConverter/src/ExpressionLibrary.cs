/*
 * Builds the lookup data of ExpressionLibrary: per-language tables that map a type spelling to a
 * PrimitiveType kind, sets of Math method names grouped by the numeric kinds they take, fixed
 * spelling lists, and empty caches. Every collection is created first. Then InvolvesDotNet is
 * taken from the App flags, then InitializeKnownMembers runs, and only after that are the language
 * tables filled. Four independent chains read the App flags. One fills the Python or C++
 * destination table, and each of the others fills at most one table of its Java, C# or VB pair.
 * Any table that no chain picks stays empty.
 */
using System;
using System.Collections.Generic;

internal static partial class ExpressionLibrary
{
	 /// <summary>
	 /// The runtime runs this static constructor once, before any member of the class is first
	 /// used. The App flags are read only at that moment, so changing them later does not rebuild
	 /// these tables. If anything here throws, every later access to the class throws
	 /// TypeInitializationException.
	 /// </summary>
	 static ExpressionLibrary()
	 {
		// Every alias table is allocated even though at most one of each pair is filled below. A
		// lookup on the unfilled one finds nothing instead of hitting null.
		CPlusDestinationTypes = new Dictionary<string, PrimitiveType>();
        PythonDestinationTypes = new Dictionary<string, PrimitiveType>();
        CSharpSourceTypes = new Dictionary<string, PrimitiveType>();
        // CSharpDestinationTypes gets entries only when SourceIsCSharp is false and
        // DestinationIsCSharp is true. With both flags set, the source block wins and this table
        // stays empty.
        CSharpDestinationTypes = new Dictionary<string, PrimitiveType>();
        // The Java tables are the only ones keyed by package-qualified names such as
        // "java.lang.Integer". No "System."-prefixed spelling is a key there, so "System.Int32"
        // misses in a Java table.
        JavaSourceTypes = new Dictionary<string, PrimitiveType>();
        // JavaDestinationTypes likewise gets entries only when SourceIsJava is false and
        // DestinationIsJava is true.
        JavaDestinationTypes = new Dictionary<string, PrimitiveType>();
        // The VB tables are keyed by VB words such as "Integer", "UInteger" and "Short". The C#
        // keyword "int" is not a key in them, so it misses there even though "Int32" and "int32"
        // hit.
        VBSourceTypes = new Dictionary<string, PrimitiveType>();
        // VBDestinationTypes gets entries only when SourceIsVB is false and DestinationIsVB is
        // true.
        VBDestinationTypes = new Dictionary<string, PrimitiveType>();

        // No statement written in this constructor adds to these seven lists, so they are still
        // empty when InitializeKnownMembers is called. List.Contains on them scans items in order
        // with ordinal string equality, unlike the HashSet lookups below.
        IntegerProperties = new List<string>();
        KnownMembers = new List<KnownMember>();
        StringProperties = new List<string>();
        StringMethodsWithoutArguments = new List<string>();
        StringMethodsWithArguments = new List<string>();
        BooleanProperties = new List<string>();
        BooleanMethods = new List<string>();
        // A name may sit in several Math sets at once. "Max" is in this set, DecimalMathMethods,
        // SignedIntegerMathMethods and UnsignedIntegerMathMethods, but not in FloatingMathMethods.
        // Of the five capitalized Math sets, "Abs" is in all but UnsignedIntegerMathMethods.
        ArgumentTypedMathMethods = new HashSet<string>() { "Abs", "Ceiling", "DivRem", "Floor", "Max", "Min", "Round", "Truncate" };
        // Lower-case names only. The default comparer is case-sensitive, so "Abs" does not match
        // here even though the set above holds it.
        _g3514 = new HashSet<string>() { "abs", "max", "min", "round" };
        // This set holds no "Max", "Min", "Round" or "Truncate". Contains returns false here for
        // those names even though ArgumentTypedMathMethods and DecimalMathMethods hold them.
        FloatingMathMethods = new HashSet<string>() { "Abs", "Acos", "Asin", "Atan", "Atan2", "Cbrt", "Ceiling", "CopySign", "Cos", "Cosh", "Exp", "ExpM1", "Floor", "Log", "Log2", "Log10", "Pow", "ScaleB", "Sin", "Sinh", "Sqrt", "Tan", "Tanh" };
        // Every name here except "CopySign" is also in ArgumentTypedMathMethods. "CopySign" is
        // instead shared with FloatingMathMethods and SignedIntegerMathMethods.
        DecimalMathMethods = new HashSet<string>() { "Abs", "CopySign", "Floor", "Max", "Min", "Round", "Truncate" };
        // This set differs from UnsignedIntegerMathMethods only by "Abs" and "CopySign". For
        // example, Contains("Abs") is true here and false on the next set.
        SignedIntegerMathMethods = new HashSet<string>() { "Abs", "CopySign", "Log2", "Max", "Min" };
        // Every name here is also in SignedIntegerMathMethods. "Log2" is the only one also in
        // FloatingMathMethods.
        UnsignedIntegerMathMethods = new HashSet<string>() { "Log2", "Max", "Min" };
        // PrimitiveTypeCache maps a string straight to a PrimitiveType. It starts empty, and
        // nothing written in this constructor adds to it.
        PrimitiveTypeCache = new Dictionary<string, PrimitiveType>();
        // DestinationTypeCache, SourceTypeCache, _g3522 and _g3523 all map a string to a _g355
        // value. All four start empty here.
        DestinationTypeCache = new Dictionary<string, _g355>();
        SourceTypeCache = new Dictionary<string, _g355>();
        _g3522 = new Dictionary<string, _g355>();
        _g3523 = new Dictionary<string, _g355>();
        // Keys are only the System-qualified names, so "Int32" or "int" miss. Two kinds differ
        // from their type name: "System.Single" gives Float and "System.DateTime" gives Date.
        QualifiedSystemTypes = new Dictionary<string, PrimitiveType>() { { "System.Int32", PrimitiveType.Int }, { "System.Int64", PrimitiveType.Long }, { "System.Int16", PrimitiveType.Short }, { "System.Byte", PrimitiveType.Byte }, { "System.SByte", PrimitiveType.SByte }, { "System.Double", PrimitiveType.Double }, { "System.Single", PrimitiveType.Float }, { "System.Decimal", PrimitiveType.Decimal }, { "System.Char", PrimitiveType.Char }, { "System.String", PrimitiveType.String }, { "System.Boolean", PrimitiveType.Boolean }, { "System.DateTime", PrimitiveType.Date }, { "System.Object", PrimitiveType.Object }, { "System.UInt32", PrimitiveType.UnsignedInt }, { "System.UInt64", PrimitiveType.UnsignedLong }, { "System.UInt16", PrimitiveType.UnsignedShort }, { "System.IntPtr", PrimitiveType.IntPtr }, { "System.UIntPtr", PrimitiveType.UIntPtr } };
        // Each list holds one type's keyword, qualified name and short name, in that order. For
        // example, the next line holds "float", "System.Single" and "Single".
        DoubleSpellings = new List<string>() { "double", "System.Double", "Double" };
        // FloatSpellings holds no capitalized "Float", so FloatSpellings.Contains("Float") is
        // false under the default ordinal comparison, while "Single" and "System.Single" match.
        FloatSpellings = new List<string>() { "float", "System.Single", "Single" };
        // Only the C# spellings are listed. "BigDecimal", which gives Decimal in the Java tables,
        // is not in DecimalSpellings.
        DecimalSpellings = new List<string>() { "decimal", "System.Decimal", "Decimal" };
        SByteSpellings = new List<string>() { "sbyte", "System.SByte", "SByte" };
        ShortSpellings = new List<string>() { "short", "System.Int16", "Int16" };
        // "Integer" and "java.lang.Integer" are not in IntSpellings, though VBSourceTypes and
        // JavaSourceTypes map them to Int when those tables are filled.
        IntSpellings = new List<string>() { "int", "System.Int32", "Int32" };
        // Capitalized "Long", a key in both the Java and VB tables, is not in LongSpellings.
        LongSpellings = new List<string>() { "long", "System.Int64", "Int64" };
        ByteSpellings = new List<string>() { "byte", "System.Byte", "Byte" };
        // These three unsigned lists hold no VB word such as "UShort", "UInteger" or "ULong".
        UnsignedShortSpellings = new List<string>() { "ushort", "System.UInt16", "UInt16" };
        UnsignedIntSpellings = new List<string>() { "uint", "System.UInt32", "UInt32" };
        UnsignedLongSpellings = new List<string>() { "ulong", "System.UInt64", "UInt64" };
        // The array holds '+' first and '-' second, and nothing else.
        SignCharacters = new char[] { '+', '-' };
        // True exactly when one of the four flags that drive the CSharpSourceTypes, CSharpDestinationTypes, VBSourceTypes and VBDestinationTypes
        // blocks is set. It is computed once, so it does not follow later flag changes.
        InvolvesDotNet = App.SourceIsCSharp || App.SourceIsVB || App.DestinationIsCSharp || App.DestinationIsVB;

		// Runs after every collection above exists and before the flag-driven blocks below add any
		// entries.
		InitializeKnownMembers();

		// With else-if, only PythonDestinationTypes is filled when both DestinationIsPython and DestinationIsCPlus are set. These keys use
		// plain Add, which throws ArgumentException on a repeat, so a new key must not duplicate
		// one already listed.
		if (App.DestinationIsPython)
		{
			// Every Python key is a lower-case word except "String". No key gives Decimal, Date,
			// IntPtr or UIntPtr, so those kinds have no spelling in this table.
			PythonDestinationTypes.Add("int", PrimitiveType.Int);
			PythonDestinationTypes.Add("long", PrimitiveType.Long);
			PythonDestinationTypes.Add("short", PrimitiveType.Short);
			// "str" and "String" both give String. Keys are case-sensitive, so "string" is not a
			// key in this table.
			PythonDestinationTypes.Add("str", PrimitiveType.String);
			PythonDestinationTypes.Add("String", PrimitiveType.String);
			PythonDestinationTypes.Add("char", PrimitiveType.Char);
			// "bool" is the Boolean key here and in CPlusDestinationTypes. "boolean" and "Boolean"
			// are keys in neither table.
			PythonDestinationTypes.Add("bool", PrimitiveType.Boolean);
			PythonDestinationTypes.Add("double", PrimitiveType.Double);
			// "double" and "float" are separate keys giving the separate kinds Double and Float.
			PythonDestinationTypes.Add("float", PrimitiveType.Float);
			PythonDestinationTypes.Add("byte", PrimitiveType.Byte);
			PythonDestinationTypes.Add("sbyte", PrimitiveType.SByte);
			// The unsigned kinds use the keys "uint", "ulong" and "ushort", the same words the C#
			// tables use.
			PythonDestinationTypes.Add("uint", PrimitiveType.UnsignedInt);
			PythonDestinationTypes.Add("ulong", PrimitiveType.UnsignedLong);
			PythonDestinationTypes.Add("ushort", PrimitiveType.UnsignedShort);
			// Only lower-case "object" gives Object here. Capitalized "Object" is not a key.
			PythonDestinationTypes.Add("object", PrimitiveType.Object);
		}
		else if (App.DestinationIsCPlus)
		{
			// C++ keys that carry a namespace use a dot, as in "std.string". A lookup must use
			// that form, because "std::string" is not a key.
			CPlusDestinationTypes.Add("int", PrimitiveType.Int);
			CPlusDestinationTypes.Add("long", PrimitiveType.Long);
			// Several keys share one kind here. "long" and "DorbevoCoreTempLong" both give Long,
			// and "char" and "wchar_t" both give Char.
			CPlusDestinationTypes.Add("DorbevoCoreTempLong", PrimitiveType.Long);
			CPlusDestinationTypes.Add("short", PrimitiveType.Short);
			CPlusDestinationTypes.Add("char", PrimitiveType.Char);
			CPlusDestinationTypes.Add("wchar_t", PrimitiveType.Char);
			// Three keys give String: "string", "std.string" and "std.wstring". A lookup of
			// "wstring" alone misses.
			CPlusDestinationTypes.Add("string", PrimitiveType.String);
			CPlusDestinationTypes.Add("std.string", PrimitiveType.String);
			CPlusDestinationTypes.Add("std.wstring", PrimitiveType.String);
			CPlusDestinationTypes.Add("bool", PrimitiveType.Boolean);
			// Object is reached only through "std.any". "object" is not a key here, unlike in
			// PythonDestinationTypes.
			CPlusDestinationTypes.Add("std.any", PrimitiveType.Object);
			CPlusDestinationTypes.Add("float", PrimitiveType.Float);
			CPlusDestinationTypes.Add("double", PrimitiveType.Double);
			// Byte, SByte and the unsigned kinds are reached only through these prefixed names.
			// Plain "byte", "uint" and "ushort" are not keys in this table.
			CPlusDestinationTypes.Add("DorbevoCoreTempUnsignedChar", PrimitiveType.Byte);
			CPlusDestinationTypes.Add("DorbevoCoreTempSignedChar", PrimitiveType.SByte);
			CPlusDestinationTypes.Add("DorbevoCoreTempUnsignedInt", PrimitiveType.UnsignedInt);
			CPlusDestinationTypes.Add("DorbevoCoreTempUnsignedLong", PrimitiveType.UnsignedLong);
			CPlusDestinationTypes.Add("DorbevoCoreTempUnsignedShort", PrimitiveType.UnsignedShort);
		}

		// Alias lists grouped by spelling family. A spelling may appear in more than one list,
		// such as "int" in _int and _int32, or "Int32" in _int32 and _Int. Each table below draws
		// from a single family, and within one family the lists share no spelling.
		List<string> _int = new List<string>() { "int", "Integer", "java.lang.Integer" },
			_int32 = new List<string>() { "int", "Int32", "System.Int32" },
			_Int = new List<string>() { "Integer", "Int32", "int32", "System.Int32" },
			_long = new List<string>() { "long", "Long", "java.lang.Long" },
			_Long = new List<string>() { "long", "Int64", "System.Int64" },
			_LONG = new List<string>() { "Long", "Int64", "int64", "System.Int64" },
			_short = new List<string>() { "short", "Short", "java.lang.Short" },
			_Short = new List<string>() { "short", "Int16", "System.Int16" },
			_SHORT = new List<string>() { "Short", "Int16", "int16", "System.Int16" },
			_char = new List<string>() { "char", "Character", "java.lang.Character" },
			_Char = new List<string>() { "char", "Char", "System.Char" },
			_CHAR = new List<string>() { "Char", "System.Char" },
			_BigDecimal = new List<string>() { "BigDecimal", "java.math.BigDecimal" },
			_decimal = new List<string>() { "decimal", "Decimal", "System.Decimal" },
			_Decimal = new List<string>() { "Decimal", "System.Decimal" },
			_String = new List<string>() { "String", "java.lang.String" },
			_string = new List<string>() { "string", "String", "System.String" },
			_STRING = new List<string>() { "String", "System.String" },
			_boolean = new List<string>() { "boolean", "Boolean", "java.lang.Boolean" },
			_Boolean = new List<string>() { "bool", "Boolean", "System.Boolean" },
			_BOOLEAN = new List<string>() { "Boolean", "System.Boolean" },
			_Object = new List<string>() { "Object", "java.lang.Object" },
			_object = new List<string>() { "object", "Object", "System.Object" },
			_OBJECT = new List<string>() { "Object", "System.Object" },
			_float = new List<string>() { "float", "Float", "java.lang.Float" },
			_Float = new List<string>() { "float", "Single", "System.Single" },
			_FLOAT = new List<string>() { "Single", "System.Single" },
			_double = new List<string>() { "double", "Double", "java.lang.Double" },
			_Double = new List<string>() { "double", "Double", "System.Double" },
			_DOUBLE = new List<string>() { "Double", "System.Double" },
			_byte = new List<string>() { "byte", "Byte", "java.lang.Byte" },
			_Byte = new List<string>() { "byte", "Byte", "System.Byte" },
			_BYTE = new List<string>() { "Byte", "System.Byte" },
			_sbyte = new List<string>() { "sbyte" },
			_SByte = new List<string>() { "sbyte", "SByte", "System.SByte" },
			_SBYTE = new List<string>() { "SByte", "System.SByte" },
			_uint = new List<string>() { "uint" },
			_UInt = new List<string>() { "uint", "UInt32", "System.UInt32" },
			_UInteger = new List<string>() { "UInteger", "UInt32", "uint32", "System.UInt32" },
			_ulong = new List<string>() { "ulong" },
			_ULong = new List<string>() { "ulong", "UInt64", "System.UInt64" },
			_ULONG = new List<string>() { "ULong", "UInt64", "uint64", "System.UInt64" },
			_ushort = new List<string>() { "ushort" },
			_UShort = new List<string>() { "ushort", "UInt16", "System.UInt16" },
			_USHORT = new List<string>() { "UShort", "UInt16", "uint16", "System.UInt16" },
			_DATE = new List<string>() { "Date", "java.util.Date", "LocalDateTime", "java.time.LocalDateTime" },
			_DateTime = new List<string>() { "DateTime", "System.DateTime" },
			_DATETIME = new List<string>() { "Date", "DateTime", "datetime", "System.DateTime" },
			_IntPtr = new List<string>() { "IntPtr", "System.IntPtr" },
			_INTPTR = new List<string>() { "IntPtr", "intptr", "System.IntPtr" },
			_UIntPtr = new List<string>() { "UIntPtr", "System.UIntPtr" },
			_UINTPTR = new List<string>() { "UIntPtr", "uintptr", "System.UIntPtr" };

		// Only one of JavaSourceTypes and JavaDestinationTypes is filled by this if/else-if.
		if (App.SourceIsJava)
		{
            // The ContainsKey guard keeps the first kind added for a spelling, and later loops
            // skip it instead of throwing. Loop order therefore decides the kind if a spelling is
            // ever put in two lists. For example, adding "long" to _int would make it Int, because
            // the _int loop runs before the _long loop.
            foreach (string spelling in _int)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Int);
            // Each Java primitive word and its boxed class, in short and java.lang form, give one
            // kind. For example, "short", "Short" and "java.lang.Short" all give Short, so the
            // table does not tell a primitive from its boxed form.
            foreach (string spelling in _short)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Short);
            // No spelling repeats across the Java lists, so every Add here runs and moving a loop
            // does not change the finished table.
            foreach (string spelling in _long)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Long);
            // The boxed name here is "Character". "Char" is not a key in the Java tables, though
            // the C# and VB tables have it.
            foreach (string spelling in _char)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Char);
            // "BigDecimal" and "java.math.BigDecimal" are the only spellings that give Decimal in
            // the Java tables. "decimal" misses there.
            foreach (string spelling in _BigDecimal)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Decimal);
            // Only capitalized "String" and "java.lang.String" give String. Lower-case "string"
            // misses in the Java tables.
            foreach (string spelling in _String)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.String);
            // Java's "boolean" is a key here. "bool" is not, though the C#, Python and C++ tables
            // have it.
            foreach (string spelling in _boolean)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Boolean);
            // Only "Object" and "java.lang.Object" give Object. Lower-case "object" misses here
            // but hits in the C# and Python tables.
            foreach (string spelling in _Object)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Object);
            // "float" and "Float" give Float in the Java tables. "Single" misses here.
            foreach (string spelling in _float)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Float);
            foreach (string spelling in _double)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Double);
            foreach (string spelling in _byte)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Byte);
            // "Date" and "LocalDateTime" both give Date, in their short forms and with their
            // java.util and java.time prefixes.
            foreach (string spelling in _DATE)
                if (!JavaSourceTypes.ContainsKey(spelling))
                    JavaSourceTypes.Add(spelling, PrimitiveType.Date);
		}
		else if (App.DestinationIsJava)
		{
            // This table gets the same entries as JavaSourceTypes plus "sbyte", "uint", "ulong" and
            // "ushort". Neither table gets IntPtr or UIntPtr.
            foreach (string spelling in _int)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Int);
            foreach (string spelling in _short)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Short);
            foreach (string spelling in _long)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Long);
            foreach (string spelling in _char)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Char);
            foreach (string spelling in _BigDecimal)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Decimal);
            foreach (string spelling in _String)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.String);
            foreach (string spelling in _boolean)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Boolean);
            foreach (string spelling in _Object)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Object);
            foreach (string spelling in _float)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Float);
            foreach (string spelling in _double)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Double);
            foreach (string spelling in _byte)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Byte);
            // These four single-spelling lists are used only in this destination block.
            // JavaSourceTypes therefore has no key for SByte or any unsigned kind, and a lookup of
            // "uint" there misses.
            foreach (string spelling in _sbyte)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.SByte);
            foreach (string spelling in _uint)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.UnsignedInt);
            foreach (string spelling in _ulong)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.UnsignedLong);
            foreach (string spelling in _ushort)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.UnsignedShort);
            // "Date", "java.util.Date", "LocalDateTime" and "java.time.LocalDateTime" all give
            // Date here too.
            foreach (string spelling in _DATE)
                if (!JavaDestinationTypes.ContainsKey(spelling))
                    JavaDestinationTypes.Add(spelling, PrimitiveType.Date);
		}

		// This chain is independent of the one above, so one table from each chain can be filled
		// when flags from both are set. Within this chain, only one of CSharpSourceTypes and CSharpDestinationTypes is
		// filled.
		if (App.SourceIsCSharp)
		{
			// Both the C# keyword and the CLR short name are keys, as with "int" and "Int32".
			// Lower-case "int32" is not a key here, unlike in the VB tables.
			foreach (string spelling in _int32)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Int);
			foreach (string spelling in _Long)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Long);
			foreach (string spelling in _Short)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Short);
			foreach (string spelling in _Char)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Char);
			// "decimal", "Decimal" and "System.Decimal" all give Decimal. "BigDecimal" misses in
			// the C# tables.
			foreach (string spelling in _decimal)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Decimal);
			// Lower-case "string" and capitalized "String" both give String here. The VB tables
			// hold only "String".
			foreach (string spelling in _string)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.String);
			foreach (string spelling in _Boolean)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Boolean);
			foreach (string spelling in _object)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Object);
			// "float", "Single" and "System.Single" give Float. Capitalized "Float" is not a key
			// in the C# tables.
			foreach (string spelling in _Float)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Float);
			foreach (string spelling in _Double)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Double);
			foreach (string spelling in _Byte)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Byte);
			foreach (string spelling in _SByte)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.SByte);
			// Unsigned kinds are keyed by the keyword and the CLR name, for example "uint" and
			// "UInt32". VB's "UInteger" misses here.
			foreach (string spelling in _UInt)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.UnsignedInt);
			foreach (string spelling in _ULong)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.UnsignedLong);
			foreach (string spelling in _UShort)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.UnsignedShort);
			// Only "DateTime" and "System.DateTime" give Date here. "Date" is not a key in this
			// table, unlike VBSourceTypes and VBDestinationTypes.
			foreach (string spelling in _DateTime)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.Date);
			// IntPtr and UIntPtr are keyed only in the C# and VB tables. No Java, Python or C++
			// key gives either kind.
			foreach (string spelling in _IntPtr)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.IntPtr);
			foreach (string spelling in _UIntPtr)
				if (!CSharpSourceTypes.ContainsKey(spelling))
					CSharpSourceTypes.Add(spelling, PrimitiveType.UIntPtr);
		}
		else if (App.DestinationIsCSharp)
		{
			// Uses the same lists and kinds as the CSharpSourceTypes block. A change to one block needs the
			// same change here to keep the two tables alike.
			foreach (string spelling in _int32)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Int);
			foreach (string spelling in _Long)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Long);
			foreach (string spelling in _Short)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Short);
			foreach (string spelling in _Char)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Char);
			foreach (string spelling in _decimal)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Decimal);
			foreach (string spelling in _string)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.String);
			foreach (string spelling in _Boolean)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Boolean);
			foreach (string spelling in _object)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Object);
			foreach (string spelling in _Float)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Float);
			foreach (string spelling in _Double)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Double);
			foreach (string spelling in _Byte)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Byte);
			foreach (string spelling in _SByte)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.SByte);
			foreach (string spelling in _UInt)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.UnsignedInt);
			foreach (string spelling in _ULong)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.UnsignedLong);
			foreach (string spelling in _UShort)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.UnsignedShort);
			foreach (string spelling in _DateTime)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.Date);
			foreach (string spelling in _IntPtr)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.IntPtr);
			foreach (string spelling in _UIntPtr)
				if (!CSharpDestinationTypes.ContainsKey(spelling))
					CSharpDestinationTypes.Add(spelling, PrimitiveType.UIntPtr);
		}

		// A third independent chain. Only one of VBSourceTypes and VBDestinationTypes is filled.
		if (App.SourceIsVB)
		{
            // Keys include lower-case "int32" beside "Int32", and the same holds for the 64- and
            // 16-bit names. The case-sensitive comparer needs each spelling listed separately.
            foreach (string spelling in _Int)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Int);
            // VB keys use the capitalized VB word, such as "Long", plus the CLR names. Lower-case
            // "long" misses here but hits in the C# and Java tables.
            foreach (string spelling in _LONG)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Long);
            foreach (string spelling in _SHORT)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Short);
            // _CHAR holds only "Char" and "System.Char". It has no lower-case form, so "char"
            // misses in the VB tables.
            foreach (string spelling in _CHAR)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Char);
            foreach (string spelling in _Decimal)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Decimal);
            foreach (string spelling in _STRING)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.String);
            // Boolean comes only from "Boolean" and "System.Boolean". Both "bool" and "boolean"
            // miss in the VB tables.
            foreach (string spelling in _BOOLEAN)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Boolean);
            foreach (string spelling in _OBJECT)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Object);
            // Float comes only from "Single" and "System.Single" in the VB tables. Neither "float"
            // nor "Float" is a key.
            foreach (string spelling in _FLOAT)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Float);
            foreach (string spelling in _DOUBLE)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Double);
            foreach (string spelling in _BYTE)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Byte);
            foreach (string spelling in _SBYTE)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.SByte);
            // UnsignedInt comes from "UInteger", "UInt32", "uint32" and "System.UInt32". The C#
            // keyword "uint" is not a key here.
            foreach (string spelling in _UInteger)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.UnsignedInt);
            foreach (string spelling in _ULONG)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.UnsignedLong);
            foreach (string spelling in _USHORT)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.UnsignedShort);
            // "Date", "DateTime" and "datetime" all give Date. The lower-case key matters because
            // lookups are case-sensitive.
            foreach (string spelling in _DATETIME)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.Date);
            // Lower-case "intptr" is a key here, so "IntPtr" and "intptr" both give IntPtr. The C#
            // tables hold only "IntPtr" and "System.IntPtr".
            foreach (string spelling in _INTPTR)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.IntPtr);
            foreach (string spelling in _UINTPTR)
                if (!VBSourceTypes.ContainsKey(spelling))
                    VBSourceTypes.Add(spelling, PrimitiveType.UIntPtr);
		}
		else if (App.DestinationIsVB)
		{
            // Uses the same lists and kinds as the VBSourceTypes block, so changes to one belong in both.
            foreach (string spelling in _Int)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Int);
            foreach (string spelling in _LONG)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Long);
            foreach (string spelling in _SHORT)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Short);
            foreach (string spelling in _CHAR)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Char);
            foreach (string spelling in _Decimal)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Decimal);
            foreach (string spelling in _STRING)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.String);
            foreach (string spelling in _BOOLEAN)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Boolean);
            foreach (string spelling in _OBJECT)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Object);
            foreach (string spelling in _FLOAT)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Float);
            foreach (string spelling in _DOUBLE)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Double);
            foreach (string spelling in _BYTE)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Byte);
            foreach (string spelling in _SBYTE)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.SByte);
            foreach (string spelling in _UInteger)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.UnsignedInt);
            foreach (string spelling in _ULONG)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.UnsignedLong);
            foreach (string spelling in _USHORT)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.UnsignedShort);
            // "Date" gives Date here, as it does in VBSourceTypes and the Java tables. The C#
            // tables have no "Date" key.
            foreach (string spelling in _DATETIME)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.Date);
            foreach (string spelling in _INTPTR)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.IntPtr);
            foreach (string spelling in _UINTPTR)
                if (!VBDestinationTypes.ContainsKey(spelling))
                    VBDestinationTypes.Add(spelling, PrimitiveType.UIntPtr);
		}
	 }
}
