/*
 * Holds the converter's shared static state: string-keyed dictionaries of State values, string
 * lists and hash sets, four MatchInfo caches keyed by string, an initialization flag and a
 * character array. The declarations carry no behaviour and are used by methods elsewhere in the
 * partial class.
 */
using System;
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

internal static partial class Converter
{
	/// <summary>
	/// Readonly fixes only the reference, which C# lets be assigned just in a field initializer or
	/// static constructor; entries in the collections can still be added or removed later.
	/// </summary>
	private static readonly Dictionary<string, State> stateMap1;

	private static readonly Dictionary<string, State> stateMap2;

	private static readonly Dictionary<string, State> stateMap3;

	private static readonly Dictionary<string, State> stateMap4;

	private static readonly Dictionary<string, State> stateMap5;

	private static readonly Dictionary<string, State> stateMap6;

	private static readonly Dictionary<string, State> stateMap7;

	private static readonly Dictionary<string, State> stateMap8;

	private static readonly List<string> nameList1;

	private static readonly List<Entry> entryList;

	private static readonly List<string> nameList2;

	private static readonly List<string> nameList3;

	private static readonly List<string> nameList4;

	private static readonly List<string> nameList5;

	private static readonly List<string> nameList6;

	private static readonly HashSet<string> nameSet1;

	private static readonly HashSet<string> nameSet2;

	private static readonly HashSet<string> nameSet3;

	private static readonly HashSet<string> nameSet4;

	private static readonly HashSet<string> nameSet5;

	private static readonly HashSet<string> nameSet6;

	private static readonly Dictionary<string, State> stateMap9;
	/// <summary>
	/// These four caches are built empty at declaration, so each exists as soon as the class is
	/// first used.
	/// </summary>
	private static readonly Dictionary<string, MatchInfo> matchCache1 = new Dictionary<string, MatchInfo>();
	private static readonly Dictionary<string, MatchInfo> matchCache2 = new Dictionary<string, MatchInfo>();
	private static readonly Dictionary<string, MatchInfo> matchCache3 = new Dictionary<string, MatchInfo>();
	private static readonly Dictionary<string, MatchInfo> matchCache4 = new Dictionary<string, MatchInfo>();

	/// <summary>
	/// The only field not marked readonly, so it can be reassigned at any time; it starts as false.
	/// </summary>
	private static bool initialized = false;

	private static readonly Dictionary<string, State> stateMap10;

	private static readonly List<string> extraList1;

	private static readonly List<string> extraList2;

	private static readonly List<string> extraList3;

	private static readonly List<string> extraList4;

	private static readonly List<string> extraList5;

	private static readonly List<string> extraList6;

	private static readonly List<string> extraList7;

	private static readonly List<string> extraList8;

	private static readonly List<string> extraList9;

	private static readonly List<string> extraList10;

	private static readonly List<string> extraList11;

	private static readonly char[] charTable;
}
