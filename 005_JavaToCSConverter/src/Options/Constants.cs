/*
 * Exposes converter settings as static properties, each tied to a fixed string key that both its
 * getter and setter pass to TorbeLio accessors. Bool options use one accessor pair and string
 * options use another. The throws option uses a third, which translates stored text through a name
 * table. Getters pass a default value alongside the key. The ignored-imports option normalizes its
 * semicolon list on write, and IsIgnoredImport reads that list back. The file ends with enums and
 * an interface used elsewhere in conversion.
 */
using System;
using System.Collections.Generic;

namespace Options
{
internal static class ConversionOptions
{
	/// <summary>
	/// Each key is passed to both accessors of its property, so editing a key string changes what
	/// both the getter and the setter address.
	/// </summary>
	private const string UsePrimitivesForGenericTypeArgsKey = "use_primitives_for_generic_type_args";
	private const string AssumeJavaUtilImportKey = "assume_java.util_import_for_snippets";
	private const string AssumeJavaUtilConcurrentImportKey = "assume_java.util.concurrent_import_for_snippets";
	private const string AssumeJavaUtilFunctionImportKey = "assume_java.util.function_import_for_snippets";
	private const string AssumeJavaUtilStreamImportKey = "assume_java.util.stream_import_for_snippets";

	public static bool UsePrimitivesForGenericTypeArgs
	{
		get
		{
			// true is passed as the default here, as it is for the other four bool options before
			// the tag options.
			return TorbeLio._g3059(UsePrimitivesForGenericTypeArgsKey, true);
		}
		set
		{
			TorbeLio._g3063(UsePrimitivesForGenericTypeArgsKey, value);
		}
	}

	public static bool AssumeJavaUtilImport
	{
		get
		{
			return TorbeLio._g3059(AssumeJavaUtilImportKey, true);
		}
		set
		{
			TorbeLio._g3063(AssumeJavaUtilImportKey, value);
		}
	}

	public static bool AssumeJavaUtilConcurrentImport
	{
		get
		{
			return TorbeLio._g3059(AssumeJavaUtilConcurrentImportKey, true);
		}
		set
		{
			TorbeLio._g3063(AssumeJavaUtilConcurrentImportKey, value);
		}
	}

	public static bool AssumeJavaUtilFunctionImport
	{
		get
		{
			return TorbeLio._g3059(AssumeJavaUtilFunctionImportKey, true);
		}
		set
		{
			TorbeLio._g3063(AssumeJavaUtilFunctionImportKey, value);
		}
	}

	public static bool AssumeJavaUtilStreamImport
	{
		get
		{
			return TorbeLio._g3059(AssumeJavaUtilStreamImportKey, true);
		}
		set
		{
			TorbeLio._g3063(AssumeJavaUtilStreamImportKey, value);
		}
	}

	private const string DeleteCodeTagKey = "delete_code_tag";

	public static string DeleteCodeTag
	{
		get
		{
			// The tag options pass an empty string as their default.
			return TorbeLio._g3058(DeleteCodeTagKey, "");
		}
		set
		{
			TorbeLio._g3062(DeleteCodeTagKey, value);
		}
	}

	private const string CommentCodeTagKey = "comment_code_tag";

	public static string CommentCodeTag
	{
		get
		{
			return TorbeLio._g3058(CommentCodeTagKey, "");
		}
		set
		{
			TorbeLio._g3062(CommentCodeTagKey, value);
		}
	}

	private const string ConvertAndUncommentCodeInCommentsKey = "convert_and_uncomment_code_in_comments";
	public static string ConvertAndUncommentCodeInComments
	{
		get
		{
			return TorbeLio._g3058(ConvertAndUncommentCodeInCommentsKey, "");
		}
		set
		{
			TorbeLio._g3062(ConvertAndUncommentCodeInCommentsKey, value);
		}
	}

	private const string UncommentCodeWithoutConversionKey = "uncomment_code_in_comments_without_conversion";
	public static string UncommentCodeWithoutConversion
	{
		get
		{
			return TorbeLio._g3058(UncommentCodeWithoutConversionKey, "");
		}
		set
		{
			TorbeLio._g3062(UncommentCodeWithoutConversionKey, value);
		}
	}

	/// <summary>
	/// Default list for the IgnoredImports getter: two entries separated by a semicolon.
	/// </summary>
	private const string DefaultIgnoredImports = "java;javax";
	private const string IgnoreImportsKey = "ignore_imports";

	public static string IgnoredImports
	{ //Semicolon-separated list of package names corresponding to what to ignore.

		//Set the value semicolon delimited.  E.g.
		//java;javax;lejos
		get
		{
			return TorbeLio._g3058(IgnoreImportsKey, DefaultIgnoredImports);
		}
		set
		{
			// Trace for " java ; ;lejos ": the words trim to java, empty and lejos. The first
			// gives "java;", the empty one is skipped and the last is appended, producing
			// "java;lejos".
			string result = "";
			// An empty value skips the loop and stores an empty string, which makes
			// IsIgnoredImport return false for every import.
			if (value.Length > 0)
			{
				string[] words = value.Split(';');
				for (int i = 0; i < words.Length; i++)
				{
					words[i] = words[i].Trim();
					if (words[i].Length > 0)
					{
						result += words[i];
						// The separator is added before it is known whether later entries are
						// empty, so "java;;" builds "java;" here.
						if (i < words.Length - 1)
						{
							result += ";";
						}
					}
				}
				// Removes the separator left by trailing empty entries, turning "java;" into
				// "java".
				result = result.TrimEnd(';');
			}
			TorbeLio._g3062(IgnoreImportsKey, result);
		}
	}

	/// <summary>
	/// Returns true as soon as the comparison helper gives a result above -1 for importName against
	/// any configured entry with a dot appended, and returns false otherwise.
	/// </summary>
	public static bool IsIgnoredImport(string importName)
	{
		// The getter is read again for the split. An empty list returns false without splitting.
		if (IgnoredImports.Length > 0)
		{
			foreach (string value in IgnoredImports.Split(';'))
			{
				if (_g2750.Copyright_LorriVik_g2796(importName, value + ".", 0, true) > -1)
				{
					return true;
				}
			}
		}
		return false;
	}
}
}

namespace Options
{
    using System;
	using System.Collections.Generic;

	/// <summary>
	/// Holds settings for C++ output, read and written through the same TorbeLio accessors as
	/// ConversionOptions.
	/// </summary>
	static class CppOptions
	{
		private const string UseStdOptionalKey = "use_std.optional";
		private const string UseStdOptionalForWrapperTypesKey = "use_std.optional_for_wrapper_types";
		public static bool UseStdOptional
		{
			get
			{
				return TorbeLio._g3059(UseStdOptionalKey, true);
			}
			set
			{
				TorbeLio._g3063(UseStdOptionalKey, value);
				// Called only after the value is stored. The other setters in this class make no
				// such follow-up call.
				_g3673._g3697();
			}
		}
		public static bool UseStdOptionalForWrapperTypes
		{
			get
			{
				return TorbeLio._g3059(UseStdOptionalForWrapperTypesKey, true);
			}
			set
			{
				TorbeLio._g3063(UseStdOptionalForWrapperTypesKey, value);
			}
		}
		private const string ConvertCloseableCloseToDestructorKey = "convert_closeable_close_to_destructor";
		public static bool ConvertCloseableCloseToDestructor
		{
			get
			{
				return TorbeLio._g3059(ConvertCloseableCloseToDestructorKey, false); //Note the default value false.
			}
			set
			{
				TorbeLio._g3063(ConvertCloseableCloseToDestructorKey, value);
			}
		}
		private const string ThrowsConversionKey = "throws_conversion";
		/// <summary>
		/// Maps stored text to enum values. The keys spell the ThrowsConversionType member names
		/// exactly, and the getter passes RemoveClause as its default text, which is one of these
		/// keys.
		/// </summary>
		private static readonly Dictionary<string, ThrowsConversionType> ThrowsConversionValues = new Dictionary<string, ThrowsConversionType>()
		{{"LegacyThrow", ThrowsConversionType.LegacyThrow}, {"NoExcept", ThrowsConversionType.NoExcept}, {"RemoveClause", ThrowsConversionType.RemoveClause}};

        public static ThrowsConversionType ThrowsConversion //thrown exception list conversion option.
		{
			get
			{
				return TorbeLio.Copyright_LorriVik_g3061(ThrowsConversionKey, "RemoveClause", ThrowsConversionValues);
			}
			set
			{
				// The setter receives the enum value itself rather than its name string.
				TorbeLio._g3065(ThrowsConversionKey, value);
			}
		}
		private const string FunctionalInterfacesToFunctionPointersKey = "functional_interfaces_to_function_pointers";
		public static bool FunctionalInterfacesToFunctionPointers
		{
			get
			{
				return TorbeLio._g3059(FunctionalInterfacesToFunctionPointersKey, true);
			}
			set
			{
				TorbeLio._g3063(FunctionalInterfacesToFunctionPointersKey, value);
			}
		}
	}
}

/// <summary>
/// Member names match the keys of ThrowsConversionValues. Renaming one here needs the same change
/// there to keep the mapping in step.
/// </summary>
enum ThrowsConversionType
{
	LegacyThrow,
	NoExcept,
	RemoveClause
}

/// <summary>
/// None is declared first, so a default-initialized HelperClassType is None.
/// </summary>
enum HelperClassType
{
	None,
	StringHelper,
	StringBuilderHelper,
	FileSystem,
	ExceptionHelper,
	BankersRounding,
	VectorHelper,
	MainFunction,
	CloseableInterface,
	MiscHelper,
	UtilityHelper
}

/// <summary>
/// None is declared first, so a default-initialized NameConflictType is None.
/// </summary>
enum NameConflictType
{
	None,
	MemberSameNameAsEnclosingType,
	FieldSameNameAsClassMethod,
	MethodSameNameAsChangedMethodName
}

enum AssertionMessageKind
{
	Note,
	Warning,
	ToDo
}


/// <summary>
/// Items that expose a numeric Id and a Name through read-only properties.
/// </summary>
interface IIdentifiedItem
{
	int Id {get;}
	string Name {get;}
}

enum CodeVersion
{
	OriginalCode,
	ConvertedCode
}

enum BlockParseState
{
	HeaderState,
	WaitingForClosingBrace
}


enum ScopeRelation
{
	SameScope,
	SecondIsOutsideOfFirst,
	SecondIsNestedWithinFirst
}


enum BuiltInTypeObjectKind
{
	ArrayObjectType,
	ClassReference,
	NonGenericTypeWithIndexer,
	None
}

enum CollectionKind
{
	GenericList,
	DictionaryType,
	DictionaryKeyCollectionType,
	DictionaryValueCollectionType,
	OtherType
}

enum StdStringType
{
	StdString,
	StdWString,
	StdU16String,
	StdU32String
}

enum BlockType
{
	UnknownBlock,
	LockBlock,
	ClassBlock,
	EnumBlock,
	InterfaceBlock,
	MethodBlock,
	IfBlock,
	ElseIfBlock,
	ElseBlock,
	SwitchBlock,
	DoWhileBlock,
	WhileBlock,
	ForBlock,
	TryBlock,
	CatchBlock,
	FinallyBlock,
	TryWithResourceManagementBlock
}

enum NamingStyle
{
	LowerCamelCase,
	UpperCamelCase,
	SnakeCase,
	AllCaps,
	None
}

/// <summary>
/// DocNone is declared first, so a default-initialized tag is DocNone.
/// </summary>
enum DocCommentTag
{
	DocNone,
	DocSummary,
	DocParameter,
	DocException,
	DocThrows,
	DocReturns,
	DocSeeAlso,
	DocDeprecated
}
