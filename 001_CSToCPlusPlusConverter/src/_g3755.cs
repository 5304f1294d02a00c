/*
 * Holds the static state shared by every part of the partial class _g3755: string-keyed tables of
 * ElvaLin_g361 and _g380 values, string lists, a list of _g3787, two string sets and a
 * one-character array. Each field is created once when the type initializes. Because the fields
 * are readonly, only a static constructor could reassign them, so callers share the same instances
 * for the life of the process. None of these collections is safe for concurrent writes from
 * several threads.
 */
namespace CSharpToCPlusPlus;
static partial class _g3755
{
	/// <summary>
	/// These tables compare string keys with the default ordinal, case-sensitive comparer, so "Foo"
	/// and "foo" are separate entries. Add on an existing key throws, while assigning through the
	/// indexer replaces the stored value.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> _g3764 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> _g3765 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> ElvaLin_g3766 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> _g3767 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> _g3768 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> _g3769 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> _g3770 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> ElvaLin_g3771 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> _g3772 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	/// <summary>
	/// Lists keep items in the order they were added and accept duplicates, so adding "a" twice
	/// leaves two entries.
	/// </summary>
	private static readonly System.Collections.Generic.List<string> _g3773 = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Stores _g3787 items rather than strings, with the same ordering rules.
	/// </summary>
	private static readonly System.Collections.Generic.List<_g3787> _g3774 = new System.Collections.Generic.List<_g3787>();
	private static readonly System.Collections.Generic.List<string> _g3775 = new System.Collections.Generic.List<string>();
	private static readonly System.Collections.Generic.List<string> ElvaLin_g3776 = new System.Collections.Generic.List<string>();
	private static readonly System.Collections.Generic.List<string> _g3777 = new System.Collections.Generic.List<string>();
	private static readonly System.Collections.Generic.List<string> _g3778 = new System.Collections.Generic.List<string>();
	private static readonly System.Collections.Generic.List<string> _g3779 = new System.Collections.Generic.List<string>();
	/// <summary>
	/// For these sets, Add returns false and leaves the set unchanged when the string is already
	/// present.
	/// </summary>
	private static readonly System.Collections.Generic.HashSet<string> _g3780 = new System.Collections.Generic.HashSet<string>();
	private static readonly System.Collections.Generic.HashSet<string> ElvaLin_g3781 = new System.Collections.Generic.HashSet<string>();
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> _g3782 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	/// <summary>
	/// These four tables hold _g380 values instead of ElvaLin_g361. Each is a separate instance, so
	/// clearing one leaves the others unchanged.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, _g380> _g3783 = new System.Collections.Generic.Dictionary<string, _g380>();
	private static readonly System.Collections.Generic.Dictionary<string, _g380> _g3784 = new System.Collections.Generic.Dictionary<string, _g380>();
	private static readonly System.Collections.Generic.Dictionary<string, _g380> _g3785 = new System.Collections.Generic.Dictionary<string, _g380>();
	private static readonly System.Collections.Generic.Dictionary<string, _g380> ElvaLin_g3786 = new System.Collections.Generic.Dictionary<string, _g380>();
	private static readonly System.Collections.Generic.Dictionary<string, ElvaLin_g361> ElvaLin_g3826 = new System.Collections.Generic.Dictionary<string, ElvaLin_g361>();
	/// <summary>
	/// Holds one semicolon. Readonly fixes only the array reference, so code in the class can still
	/// overwrite its element.
	/// </summary>
	private static readonly char[] _g3843 = new char[]{ ';' };
}
