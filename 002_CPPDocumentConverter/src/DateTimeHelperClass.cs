/*
 * Declares the shared static state of the partial DateTimeHelperClass. This state consists of
 * string-keyed dictionaries of FormatReplacement and FormatTemplate values, string lists, string
 * hash sets, a char array and one boolean flag. Every field except the flag is static readonly, so
 * by C# rules each reference can be assigned only by a field initializer or by this class's static
 * constructor, and is fixed once the type initializes. The collections themselves remain mutable.
 * Because the class is static, a single copy of this state is shared by all callers.
 */
using System.Collections.Generic;

internal static partial class DateTimeHelperClass
{
	private static readonly Dictionary<string, FormatReplacement> shortSpecifiers;
	private static readonly Dictionary<string, FormatReplacement> strftimeToNetFormats;
	private static readonly Dictionary<string, FormatReplacement> netToStrftimeFormats;
	private static readonly Dictionary<string, FormatReplacement> unsupportedSpecifiers;
	private static readonly Dictionary<string, FormatReplacement> paddedDatePatterns;
	private static readonly Dictionary<string, FormatReplacement> knownDatePatterns;
	private static readonly Dictionary<string, FormatReplacement> expandedPatternParts;
	private static readonly Dictionary<string, FormatReplacement> contractedPatternParts;
	private static readonly List<string> dayYearSpecifiers;
	private static readonly List<FormatSpecifierRule> specifierRules;
	private static readonly List<string> localeSpecifiers;
	private static readonly List<string> localeNetFormats;
	private static readonly List<string> localeStrftimeSpecifiers;
	private static readonly List<string> monthDaySpecifiers;
	private static readonly List<string> shortDateMonthSpecifiers;
	/// <summary>
	/// These sets give constant-time membership tests and hold each string at most once, unlike the
	/// List fields, which keep insertion order and allow duplicates.
	/// </summary>
	private static readonly HashSet<string> dateSpecifiers;
	private static readonly HashSet<string> modifierSpecifiers;
	private static readonly HashSet<string> daySpecifiers;
	private static readonly HashSet<string> monthSpecifiers;
	private static readonly HashSet<string> yearSpecifiers;
	private static readonly HashSet<string> weekYearSpecifiers;
	private static readonly Dictionary<string, FormatReplacement> dayNameFormats;
	private static readonly Dictionary<string, FormatTemplate> customFormatPatterns;
	private static readonly Dictionary<string, FormatTemplate> standardFormatPatterns;
	private static readonly Dictionary<string, FormatTemplate> longFormatPatterns;
	private static readonly Dictionary<string, FormatTemplate> reverseFormatPatterns;
	/// <summary>
	/// This is the only writable field, so any member of the class can change it at any time after
	/// type initialization.
	/// </summary>
	private static bool initialized;
	private static readonly Dictionary<string, FormatReplacement> formatFixups;
	private static readonly List<string> fractionFormats;
	private static readonly List<string> nanosecondFormats;
	private static readonly List<string> optionalFractionFormats;
	private static readonly List<string> fractionModifiers;
	private static readonly List<string> shortOptionalFractions;
	private static readonly List<string> shortFractions;
	private static readonly List<string> nanosecondSpecifiers;
	private static readonly List<string> fractionWidths;
	private static readonly List<string> extendedFractionWidths;
	private static readonly List<string> extendedFractionModifiers;
	private static readonly List<string> fractionPrefixes;
	/// <summary>
	/// Readonly fixes only the array reference, so its elements can still be overwritten.
	/// </summary>
	private static readonly char[] fractionSeparatorChars;
}
