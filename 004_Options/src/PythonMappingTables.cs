/*
 * Declares the shared static lookup tables of this partial class: string-keyed dictionaries,
 * string lists and sets, and a character array. Because every field is static readonly, each
 * reference is assigned once, when the type initializes, and every caller then shares that same
 * instance. The collections themselves stay mutable.
 */
using System.Collections.Generic;

internal static partial class PythonMappingTables
{
	private static readonly Dictionary<string, Copyright_LorriVik_g411> MemberMappings;
	private static readonly Dictionary<string, Copyright_LorriVik_g411> MemberMappingsByName;
	private static readonly Dictionary<string, Copyright_LorriVik_g411> UnsupportedMembersByType;
	private static readonly Dictionary<string, Copyright_LorriVik_g411> UnsupportedTypesByFullName;
	private static readonly Dictionary<string, Copyright_LorriVik_g411> UnsupportedNamespaces;
	private static readonly Dictionary<string, Copyright_LorriVik_g411> TypeNameAliases;
	private static readonly Dictionary<string, Copyright_LorriVik_g411> NamespaceAliases;
	private static readonly Dictionary<string, Copyright_LorriVik_g411> TypeParameterCountsByFullName;
	private static readonly Dictionary<string, Copyright_LorriVik_g411> TypeParameterCountsByName;
	private static readonly List<string> ValueOrInterfaceTypeNames;
	/// <summary>
	/// Unlike the neighbouring lists, this one holds _g2903 items rather than plain strings.
	/// </summary>
	private static readonly List<_g2903> ImplementationDeclarations;
	private static readonly List<string> DotNetDeclarations;
	private static readonly List<string> LoopVariableDeclarations;
	private static readonly List<string> EnumDeclarations;
	private static readonly List<string> UntranslatedDotNetDeclarations;
	private static readonly List<string> UntranslatedImplementationDeclarations;
	/// <summary>
	/// These two sets are suited to membership checks; a duplicate string added to either is simply
	/// ignored.
	/// </summary>
	private static readonly HashSet<string> BaseDeclaredMethods;
	private static readonly HashSet<string> UnimplementedOptionalInterfaceMethods;
	private static readonly Dictionary<string, Copyright_LorriVik_g411> GenericMethodParameters;
	private static readonly Dictionary<string, _g430> ContextTypeWriters;
	private static readonly Dictionary<string, _g430> TokenWriters;
	private static readonly Dictionary<string, _g430> TokenModuleWriters;
	private static readonly Dictionary<string, _g430> ValueProviderWriters;
	private static readonly Dictionary<string, Copyright_LorriVik_g411> SameTypeArgumentMappings;
	/// <summary>
	/// Readonly fixes only the array reference; its elements can still be overwritten in place.
	/// </summary>
	private static readonly char[] DelimiterCharacters;
}
