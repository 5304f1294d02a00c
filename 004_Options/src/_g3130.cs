/*
 * Holds the class's static state and has no methods: string-keyed tables of _g508 and _g534
 * values, string lists and sets, a _g3165 list, one flag and a character array, all shared across
 * the process.
 */
using System.Windows.Forms;
using System.Collections.Generic;

internal static partial class _g3130
{

	/// <summary>
	/// Because these fields are readonly, each can be assigned only in an initializer or static
	/// constructor of the class, though the collections' contents can still change.
	/// </summary>
	private static readonly Dictionary<string, _g508> mappings1;

	private static readonly Dictionary<string, _g508> mappings2;

	private static readonly Dictionary<string, _g508> mappings3;

	private static readonly Dictionary<string, _g508> mappings4;

	private static readonly Dictionary<string, _g508> mappings5;

	private static readonly Dictionary<string, _g508> mappings6;

	private static readonly Dictionary<string, _g508> mappings7;

	private static readonly Dictionary<string, _g508> mappings8;

	private static readonly List<string> names1;

	private static readonly List<_g3165> entries;

	private static readonly List<string> names2;

	private static readonly List<string> names3;

	private static readonly List<string> names4;

	private static readonly List<string> names5;

	private static readonly List<string> names6;

	/// <summary>
	/// A set keeps each string at most once, and adding a duplicate leaves it unchanged.
	/// </summary>
	private static readonly HashSet<string> wordSet1;

	private static readonly HashSet<string> wordSet2;

	private static readonly HashSet<string> wordSet3;

	private static readonly HashSet<string> wordSet4;

	private static readonly HashSet<string> wordSet5;

	private static readonly HashSet<string> wordSet6;

	private static readonly Dictionary<string, _g508> mappings9;

	private static readonly Dictionary<string, _g534> typeLookup1;

	private static readonly Dictionary<string, _g534> typeLookup2;

	private static readonly Dictionary<string, _g534> typeLookup3;

	private static readonly Dictionary<string, _g534> typeLookup4;

	/// <summary>
	/// This is the only field that can be reassigned after initialization, and as a static bool it
	/// starts false.
	/// </summary>
	private static bool flag;

	private static readonly Dictionary<string, _g508> mappings10;

	private static readonly List<string> names7;

	private static readonly List<string> names8;

	private static readonly List<string> names9;

	private static readonly List<string> names10;

	private static readonly List<string> names11;

	private static readonly List<string> names12;

	private static readonly List<string> names13;

	private static readonly List<string> names14;

	private static readonly List<string> names15;

	private static readonly List<string> names16;

	private static readonly List<string> names17;

	/// <summary>
	/// Readonly fixes only the array reference, so its elements can still be overwritten.
	/// </summary>
	private static readonly char[] characters;
}
