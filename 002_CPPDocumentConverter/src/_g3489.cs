using System;
using System.Collections.Generic;

internal static partial class _g3489
{
	 /// <summary>
	 /// The runtime runs this static constructor once, before any member of the class is first
	 /// used. The App flags are read only at that moment, so changing them later does not rebuild
	 /// these tables. If anything here throws, every later access to the class throws
	 /// TypeInitializationException.
	 /// </summary>
	 static _g3489()
	 {
		// Every alias table is allocated even though at most one of each pair is filled below. A
		// lookup on the unfilled one finds nothing instead of hitting null.
		_g3498 = new Dictionary<string, PrimitiveType>();
        _g3499 = new Dictionary<string, PrimitiveType>();
        _g3500 = new Dictionary<string, PrimitiveType>();
        Copyright_LorriVik_g3501 = new Dictionary<string, PrimitiveType>();
        _g3502 = new Dictionary<string, PrimitiveType>();
        _g3503 = new Dictionary<string, PrimitiveType>();
        _g3504 = new Dictionary<string, PrimitiveType>();
        _g3505 = new Dictionary<string, PrimitiveType>();

        Copyright_LorriVik_g3506 = new List<string>();
        _g3507 = new List<_g3524>();
        _g3508 = new List<string>();
        _g3509 = new List<string>();
        _g3510 = new List<string>();
        Copyright_LorriVik_g3511 = new List<string>();
        _g3512 = new List<string>();
        _g3513 = new HashSet<string>() { "Abs", "Ceiling", "DivRem", "Floor", "Max", "Min", "Round", "Truncate" };
        // Lower-case names only. The default comparer is case-sensitive, so "Abs" does not match
        // here even though the set above holds it.
        _g3514 = new HashSet<string>() { "abs", "max", "min", "round" };
        _g3515 = new HashSet<string>() { "Abs", "Acos", "Asin", "Atan", "Atan2", "Cbrt", "Ceiling", "CopySign", "Cos", "Cosh", "Exp", "ExpM1", "Floor", "Log", "Log2", "Log10", "Pow", "ScaleB", "Sin", "Sinh", "Sqrt", "Tan", "Tanh" };
        Copyright_LorriVik_g3516 = new HashSet<string>() { "Abs", "CopySign", "Floor", "Max", "Min", "Round", "Truncate" };
        _g3517 = new HashSet<string>() { "Abs", "CopySign", "Log2", "Max", "Min" };
        _g3518 = new HashSet<string>() { "Log2", "Max", "Min" };
        _g3519 = new Dictionary<string, PrimitiveType>();
        _g3520 = new Dictionary<string, _g355>();
        Copyright_LorriVik_g3521 = new Dictionary<string, _g355>();
        _g3522 = new Dictionary<string, _g355>();
        _g3523 = new Dictionary<string, _g355>();
        // Keys are only the System-qualified names, so "Int32" or "int" miss. Two kinds differ
        // from their type name: "System.Single" gives Float and "System.DateTime" gives Date.
        _g3565 = new Dictionary<string, PrimitiveType>() { { "System.Int32", PrimitiveType.Int }, { "System.Int64", PrimitiveType.Long }, { "System.Int16", PrimitiveType.Short }, { "System.Byte", PrimitiveType.Byte }, { "System.SByte", PrimitiveType.SByte }, { "System.Double", PrimitiveType.Double }, { "System.Single", PrimitiveType.Float }, { "System.Decimal", PrimitiveType.Decimal }, { "System.Char", PrimitiveType.Char }, { "System.String", PrimitiveType.String }, { "System.Boolean", PrimitiveType.Boolean }, { "System.DateTime", PrimitiveType.Date }, { "System.Object", PrimitiveType.Object }, { "System.UInt32", PrimitiveType.UnsignedInt }, { "System.UInt64", PrimitiveType.UnsignedLong }, { "System.UInt16", PrimitiveType.UnsignedShort }, { "System.IntPtr", PrimitiveType.IntPtr }, { "System.UIntPtr", PrimitiveType.UIntPtr } };
        // Each list holds one type's keyword, qualified name and short name, in that order. For
        // example, the next line holds "float", "System.Single" and "Single".
        _g3575 = new List<string>() { "double", "System.Double", "Double" };
        Copyright_LorriVik_g3576 = new List<string>() { "float", "System.Single", "Single" };
        _g3577 = new List<string>() { "decimal", "System.Decimal", "Decimal" };
        _g3578 = new List<string>() { "sbyte", "System.SByte", "SByte" };
        _g3579 = new List<string>() { "short", "System.Int16", "Int16" };
        _g3580 = new List<string>() { "int", "System.Int32", "Int32" };
        Copyright_LorriVik_g3581 = new List<string>() { "long", "System.Int64", "Int64" };
        _g3582 = new List<string>() { "byte", "System.Byte", "Byte" };
        _g3583 = new List<string>() { "ushort", "System.UInt16", "UInt16" };
        _g3584 = new List<string>() { "uint", "System.UInt32", "UInt32" };
        _g3585 = new List<string>() { "ulong", "System.UInt64", "UInt64" };
        _g3593 = new char[] { '+', '-' };
        // True exactly when one of the four flags that drive the _g3500, _g3501, _g3504 and _g3505
        // blocks is set. It is computed once, so it does not follow later flag changes.
        _g3528 = App.SourceIsCSharp || App.SourceIsVB || App.DestinationIsCSharp || App.DestinationIsVB;

		// Runs after every collection above exists and before the flag-driven blocks below add any
		// entries.
		Copyright_LorriVik_g3531();

		// With else-if, only _g3499 is filled when both _g48 and _g45 are set. These keys use
		// plain Add, which throws ArgumentException on a repeat, so a new key must not duplicate
		// one already listed.
		if (App.DestinationIsPython)
		{
			_g3499.Add("int", PrimitiveType.Int);
			_g3499.Add("long", PrimitiveType.Long);
			_g3499.Add("short", PrimitiveType.Short);
			// "str" and "String" both give String. Keys are case-sensitive, so "string" is not a
			// key in this table.
			_g3499.Add("str", PrimitiveType.String);
			_g3499.Add("String", PrimitiveType.String);
			_g3499.Add("char", PrimitiveType.Char);
			_g3499.Add("bool", PrimitiveType.Boolean);
			_g3499.Add("double", PrimitiveType.Double);
			_g3499.Add("float", PrimitiveType.Float);
			_g3499.Add("byte", PrimitiveType.Byte);
			_g3499.Add("sbyte", PrimitiveType.SByte);
			_g3499.Add("uint", PrimitiveType.UnsignedInt);
			_g3499.Add("ulong", PrimitiveType.UnsignedLong);
			_g3499.Add("ushort", PrimitiveType.UnsignedShort);
			_g3499.Add("object", PrimitiveType.Object);
		}
		else if (App.DestinationIsCPlus)
		{
			_g3498.Add("int", PrimitiveType.Int);
			_g3498.Add("long", PrimitiveType.Long);
			// Several keys share one kind here. "long" and "DorbevoCoreTempLong" both give Long,
			// and "char" and "wchar_t" both give Char.
			_g3498.Add("DorbevoCoreTempLong", PrimitiveType.Long);
			_g3498.Add("short", PrimitiveType.Short);
			_g3498.Add("char", PrimitiveType.Char);
			_g3498.Add("wchar_t", PrimitiveType.Char);
			_g3498.Add("string", PrimitiveType.String);
			_g3498.Add("std.string", PrimitiveType.String);
			_g3498.Add("std.wstring", PrimitiveType.String);
			_g3498.Add("bool", PrimitiveType.Boolean);
			_g3498.Add("std.any", PrimitiveType.Object);
			_g3498.Add("float", PrimitiveType.Float);
			_g3498.Add("double", PrimitiveType.Double);
			_g3498.Add("DorbevoCoreTempUnsignedChar", PrimitiveType.Byte);
			_g3498.Add("DorbevoCoreTempSignedChar", PrimitiveType.SByte);
			_g3498.Add("DorbevoCoreTempUnsignedInt", PrimitiveType.UnsignedInt);
			_g3498.Add("DorbevoCoreTempUnsignedLong", PrimitiveType.UnsignedLong);
			_g3498.Add("DorbevoCoreTempUnsignedShort", PrimitiveType.UnsignedShort);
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

		// Only one of _g3502 and _g3503 is filled by this if/else-if.
		if (App.SourceIsJava)
		{
            // The ContainsKey guard keeps the first kind added for a spelling, and later loops
            // skip it instead of throwing. Loop order therefore decides the kind if a spelling is
            // ever put in two lists. For example, adding "long" to _int would make it Int, because
            // the _int loop runs before the _long loop.
            foreach (string s in _int)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Int);
            foreach (string s in _short)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Short);
            foreach (string s in _long)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Long);
            foreach (string s in _char)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Char);
            foreach (string s in _BigDecimal)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Decimal);
            foreach (string s in _String)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.String);
            foreach (string s in _boolean)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Boolean);
            foreach (string s in _Object)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Object);
            foreach (string s in _float)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Float);
            foreach (string s in _double)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Double);
            foreach (string s in _byte)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Byte);
            // "Date" and "LocalDateTime" both give Date, in their short forms and with their
            // java.util and java.time prefixes.
            foreach (string s in _DATE)
                if (!_g3502.ContainsKey(s))
                    _g3502.Add(s, PrimitiveType.Date);
		}
		else if (App.DestinationIsJava)
		{
            // This table gets the same entries as _g3502 plus "sbyte", "uint", "ulong" and
            // "ushort". Neither table gets IntPtr or UIntPtr.
            foreach (string s in _int)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Int);
            foreach (string s in _short)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Short);
            foreach (string s in _long)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Long);
            foreach (string s in _char)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Char);
            foreach (string s in _BigDecimal)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Decimal);
            foreach (string s in _String)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.String);
            foreach (string s in _boolean)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Boolean);
            foreach (string s in _Object)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Object);
            foreach (string s in _float)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Float);
            foreach (string s in _double)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Double);
            foreach (string s in _byte)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Byte);
            foreach (string s in _sbyte)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.SByte);
            foreach (string s in _uint)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.UnsignedInt);
            foreach (string s in _ulong)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.UnsignedLong);
            foreach (string s in _ushort)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.UnsignedShort);
            foreach (string s in _DATE)
                if (!_g3503.ContainsKey(s))
                    _g3503.Add(s, PrimitiveType.Date);
		}

		// This chain is independent of the one above, so one table from each chain can be filled
		// when flags from both are set. Within this chain, only one of _g3500 and _g3501 is
		// filled.
		if (App.SourceIsCSharp)
		{
			foreach (string s in _int32)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Int);
			foreach (string s in _Long)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Long);
			foreach (string s in _Short)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Short);
			foreach (string s in _Char)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Char);
			foreach (string s in _decimal)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Decimal);
			foreach (string s in _string)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.String);
			foreach (string s in _Boolean)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Boolean);
			foreach (string s in _object)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Object);
			foreach (string s in _Float)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Float);
			foreach (string s in _Double)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Double);
			foreach (string s in _Byte)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Byte);
			foreach (string s in _SByte)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.SByte);
			foreach (string s in _UInt)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.UnsignedInt);
			foreach (string s in _ULong)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.UnsignedLong);
			foreach (string s in _UShort)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.UnsignedShort);
			// Only "DateTime" and "System.DateTime" give Date here. "Date" is not a key in this
			// table, unlike _g3504 and _g3505.
			foreach (string s in _DateTime)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.Date);
			foreach (string s in _IntPtr)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.IntPtr);
			foreach (string s in _UIntPtr)
				if (!_g3500.ContainsKey(s))
					_g3500.Add(s, PrimitiveType.UIntPtr);
		}
		else if (App.DestinationIsCSharp)
		{
			// Uses the same lists and kinds as the _g3500 block. A change to one block needs the
			// same change here to keep the two tables alike.
			foreach (string s in _int32)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Int);
			foreach (string s in _Long)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Long);
			foreach (string s in _Short)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Short);
			foreach (string s in _Char)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Char);
			foreach (string s in _decimal)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Decimal);
			foreach (string s in _string)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.String);
			foreach (string s in _Boolean)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Boolean);
			foreach (string s in _object)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Object);
			foreach (string s in _Float)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Float);
			foreach (string s in _Double)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Double);
			foreach (string s in _Byte)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Byte);
			foreach (string s in _SByte)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.SByte);
			foreach (string s in _UInt)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.UnsignedInt);
			foreach (string s in _ULong)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.UnsignedLong);
			foreach (string s in _UShort)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.UnsignedShort);
			foreach (string s in _DateTime)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.Date);
			foreach (string s in _IntPtr)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.IntPtr);
			foreach (string s in _UIntPtr)
				if (!Copyright_LorriVik_g3501.ContainsKey(s))
					Copyright_LorriVik_g3501.Add(s, PrimitiveType.UIntPtr);
		}

		// A third independent chain. Only one of _g3504 and _g3505 is filled.
		if (App.SourceIsVB)
		{
            // Keys include lower-case "int32" beside "Int32", and the same holds for the 64- and
            // 16-bit names. The case-sensitive comparer needs each spelling listed separately.
            foreach (string s in _Int)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Int);
            foreach (string s in _LONG)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Long);
            foreach (string s in _SHORT)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Short);
            foreach (string s in _CHAR)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Char);
            foreach (string s in _Decimal)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Decimal);
            foreach (string s in _STRING)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.String);
            foreach (string s in _BOOLEAN)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Boolean);
            foreach (string s in _OBJECT)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Object);
            foreach (string s in _FLOAT)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Float);
            foreach (string s in _DOUBLE)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Double);
            foreach (string s in _BYTE)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Byte);
            foreach (string s in _SBYTE)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.SByte);
            foreach (string s in _UInteger)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.UnsignedInt);
            foreach (string s in _ULONG)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.UnsignedLong);
            foreach (string s in _USHORT)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.UnsignedShort);
            // "Date", "DateTime" and "datetime" all give Date. The lower-case key matters because
            // lookups are case-sensitive.
            foreach (string s in _DATETIME)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.Date);
            foreach (string s in _INTPTR)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.IntPtr);
            foreach (string s in _UINTPTR)
                if (!_g3504.ContainsKey(s))
                    _g3504.Add(s, PrimitiveType.UIntPtr);
		}
		else if (App.DestinationIsVB)
		{
            // Uses the same lists and kinds as the _g3504 block, so changes to one belong in both.
            foreach (string s in _Int)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Int);
            foreach (string s in _LONG)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Long);
            foreach (string s in _SHORT)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Short);
            foreach (string s in _CHAR)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Char);
            foreach (string s in _Decimal)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Decimal);
            foreach (string s in _STRING)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.String);
            foreach (string s in _BOOLEAN)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Boolean);
            foreach (string s in _OBJECT)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Object);
            foreach (string s in _FLOAT)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Float);
            foreach (string s in _DOUBLE)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Double);
            foreach (string s in _BYTE)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Byte);
            foreach (string s in _SBYTE)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.SByte);
            foreach (string s in _UInteger)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.UnsignedInt);
            foreach (string s in _ULONG)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.UnsignedLong);
            foreach (string s in _USHORT)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.UnsignedShort);
            foreach (string s in _DATETIME)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.Date);
            foreach (string s in _INTPTR)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.IntPtr);
            foreach (string s in _UINTPTR)
                if (!_g3505.ContainsKey(s))
                    _g3505.Add(s, PrimitiveType.UIntPtr);
		}
	 }
}
