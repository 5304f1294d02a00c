/*
 * Declares the shared lookup state of the mapping class as static readonly fields: dictionaries
 * keyed by C# name strings that hold TypeMapping or MemberMapping values, ordered lists and hash
 * sets of names, an initialization flag and a separator array. Every collection is created empty
 * when the type initializes. Because readonly fixes only the reference, filling a table means
 * adding to these same instances rather than replacing them.
 */
using System.Collections.Generic;
namespace CSharpToCPlusPlus;

static partial class ConversionMappings
{
	/// <summary>
	/// Built with no comparer, so keys use the default ordinal, case-sensitive string equality;
	/// "string" and "String" are separate entries, Add throws on a duplicate key, and the indexer
	/// overwrites one.
	/// </summary>
	private static readonly Dictionary<string, TypeMapping>
		BuiltInTypeMap = new
		Dictionary<string, TypeMapping>();

	private static readonly Dictionary<string, TypeMapping>
		ValueTypeMap = new
		Dictionary<string, TypeMapping>();

	private static readonly Dictionary<string, TypeMapping>
		SystemTypeMap = new
		Dictionary<string, TypeMapping>();

	private static readonly Dictionary<string, TypeMapping>
		CollectionTypeMap = new
		Dictionary<string, TypeMapping>();

	private static readonly Dictionary<string, TypeMapping>
		GenericTypeMap = new
		Dictionary<string, TypeMapping>();

	private static readonly Dictionary<string, TypeMapping>
		InterfaceTypeMap = new
		Dictionary<string, TypeMapping>();

	private static readonly Dictionary<string, TypeMapping>
		ExceptionTypeMap = new
		Dictionary<string, TypeMapping>();

	private static readonly Dictionary<string, TypeMapping>
		CustomTypeMap = new
		Dictionary<string, TypeMapping>();

	/// <summary>
	/// Lists keep insertion order and accept duplicates; Contains on them is a linear scan.
	/// </summary>
	private static readonly List<string>
		IncludeNames = new List<string>();

	private static readonly List<MappingEntry>
		MappingEntries = new List<MappingEntry>();

	private static readonly List<string>
		KeywordNames = new List<string>();

	private static readonly List<string>
		ReservedNames = new List<string>();

	private static readonly List<string>
		NamespaceNames = new List<string>();

	private static readonly List<string>
		AttributeNames = new List<string>();

	private static readonly List<string>
		OperatorNames = new List<string>();

	/// <summary>
	/// Hash sets drop duplicate names and test membership with the same case-sensitive equality as
	/// the dictionaries.
	/// </summary>
	private static readonly HashSet<string>
		ValueTypeNames = new HashSet<string>();

	private static readonly HashSet<string>
		ReferenceTypeNames = new HashSet<string>();

	private static readonly HashSet<string>
		ContainerTypeNames = new HashSet<string>();

	private static readonly HashSet<string>
		StringTypeNames = new HashSet<string>();

	private static readonly HashSet<string>
		NumericTypeNames = new HashSet<string>();

	private static readonly HashSet<string>
		DelegateTypeNames = new HashSet<string>();

	private static readonly Dictionary<string, TypeMapping>
		AliasTypeMap = new
		Dictionary<string, TypeMapping>();

	/// <summary>
	/// The member tables hold MemberMapping values, while the type tables above hold TypeMapping
	/// values.
	/// </summary>
	private static readonly Dictionary<string, MemberMapping>
		MethodMap = new Dictionary
			<string, MemberMapping>();

	private static readonly Dictionary<string, MemberMapping>
		PropertyMap = new
		Dictionary<string, MemberMapping>();

	private static readonly Dictionary<string, MemberMapping>
		StaticMethodMap = new
		Dictionary<string, MemberMapping>();

	private static readonly Dictionary<string, MemberMapping>
		StaticPropertyMap = new
		Dictionary<string, MemberMapping>();

	/// <summary>
	/// A static bool starts as false, so it reads false until it is assigned.
	/// </summary>
	private static bool isInitialized;

	private static readonly Dictionary<string, TypeMapping>
		HeaderTypeMap = new
		Dictionary<string, TypeMapping>();

	/// <summary>
	/// Kept as lists rather than sets, so header names retain the order they were added.
	/// </summary>
	private static readonly List<string>
		StandardHeaders = new List<string>();
	private static readonly List<string>
		SystemHeaders = new List<string>();
	private static readonly List<string>
		CollectionHeaders = new List<string>();
	private static readonly List<string>
		StringHeaders = new List<string>();
	private static readonly List<string>
		MemoryHeaders = new List<string>();
	private static readonly List<string>
		FunctionalHeaders = new List<string>();
	private static readonly List<string>
		StreamHeaders = new List<string>();
	private static readonly List<string>
		ThreadingHeaders = new List<string>();
	private static readonly List<string>
		AlgorithmHeaders = new List<string>();
	private static readonly List<string>
		ExceptionHeaders = new List<string>();

	private static readonly List<string>
		HelperHeaders = new List<string>();

	/// <summary>
	/// The cast turns AlternateSeparator into a char so both entries fit the char array, which can
	/// then be passed to string.Split.
	/// </summary>
	private static readonly char[] Separators = new[]
	{
		CharacterConstants.
		Separator, (char)
		CharacterConstants.
		AlternateSeparator
	};
}
