/*
 * Declares the shared lookup state of a static partial class: string-keyed dictionaries, string
 * lists and sets, one character array and one flag. Every field is static, so one copy is shared
 * by all callers in the process. All fields but StateFlag are readonly, so each reference is fixed
 * once the type is initialized, but the collections themselves can still be changed.
 */
using System.Collections.Generic;

internal static partial class ConversionTables
{
    #region Expression Conversions

    /// <summary>
    /// Each of these maps ties a string key to a _g548 value; readonly fixes only the reference, so
    /// entries can still be added or removed later.
    /// </summary>
    private static readonly Dictionary<string, _g548> PreIncrementMap;
    private static readonly Dictionary<string, _g548> PreDecrementMap;
    private static readonly Dictionary<string, _g548> PostIncrementMap;
    private static readonly Dictionary<string, _g548> PostDecrementMap;
    private static readonly Dictionary<string, _g548> UnaryMinusMap;
    private static readonly Dictionary<string, _g548> PointerMemberAccessMap;
    private static readonly Dictionary<string, _g548> PointerElementAccessMap;
    private static readonly Dictionary<string, _g548> ImplicitArrayMap;

    #endregion

    /// <summary>
    /// These lists keep insertion order and allow duplicates, unlike the HashSet fields below,
    /// which give fast membership tests but keep no order.
    /// </summary>
    private static readonly List<string> NameList1;
    private static readonly List<_g3504> EntryList;
    private static readonly List<string> NameList2;
    private static readonly List<string> NameList3;
    private static readonly List<string> NameList4;
    private static readonly List<string> NameList5;
    private static readonly List<string> NameList6;

    private static readonly HashSet<string> NameSet1;
    private static readonly HashSet<string> NameSet2;
    private static readonly HashSet<string> NameSet3;
    private static readonly HashSet<string> NameSet4;
    private static readonly HashSet<string> NameSet5;
    private static readonly HashSet<string> NameSet6;

    private static readonly Dictionary<string, _g548> ReplacementMap;

    private static readonly Dictionary<string, _g574> HandlerMap1;
    private static readonly Dictionary<string, _g574> HandlerMap2;
    private static readonly Dictionary<string, _g574> HandlerMap3;
    private static readonly Dictionary<string, _g574> HandlerMap4;

    /// <summary>
    /// This is the only field that is not readonly, so its value can change at any time after
    /// initialization.
    /// </summary>
    private static bool StateFlag;

    private static readonly Dictionary<string, _g548> ExtraReplacementMap;

    private static readonly List<string> WordList1;
    private static readonly List<string> WordList2;
    private static readonly List<string> WordList3;
    private static readonly List<string> WordList4;
    private static readonly List<string> WordList5;
    private static readonly List<string> WordList6;
    private static readonly List<string> WordList7;
    private static readonly List<string> WordList8;
    private static readonly List<string> WordList9;
    private static readonly List<string> WordList10;
    private static readonly List<string> WordList11;

    /// <summary>
    /// The array's elements can still be overwritten even though the field itself is readonly.
    /// </summary>
    private static readonly char[] CharSet;
}
