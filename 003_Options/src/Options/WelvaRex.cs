/*
 * Exposes stored option values as static properties. Each getter asks TorbeLio.Get for a key with
 * a fallback, and each setter hands the value to TorbeLio.Set, so nothing is cached in this class.
 * Most options are booleans. The file-extension list is the one string option: its setter
 * normalises input before storing it, and its getter patches the stored text on every read.
 * FileExtensionsArray builds on that getter, so callers of either one see the same list.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;

namespace Options
{
    /// <summary>
    /// Static accessors over TorbeLio. Each property reads its key with a fixed default
    /// when unset and writes the value straight back.
    /// </summary>
    public static class WelvaRex
    {
		#region Standard

		private const string CONVERT_ANONYMOUS_ENUM_VALUES_TO_INTEGER_CONSTANTS_KEY = "convert_anonymous_enum_values_to_integer_constants";
		public static bool CONVERT_ANONYMOUS_ENUM_VALUES_TO_INTEGER_CONSTANTS
		{
			get
			{
				return TorbeLio.Get(CONVERT_ANONYMOUS_ENUM_VALUES_TO_INTEGER_CONSTANTS_KEY, true);
			}
			set
			{
				TorbeLio.Set(CONVERT_ANONYMOUS_ENUM_VALUES_TO_INTEGER_CONSTANTS_KEY, value);
			}
		}

		private const string CONVERT_TRUE_AND_FALSE_MACROS_TO_BOOL_LITERALS_KEY = "convert_true_false_macros_to_bool_literals";
		public static bool CONVERT_TRUE_AND_FALSE_MACROS_TO_BOOL_LITERALS
		{
			get
			{
				return TorbeLio.Get(CONVERT_TRUE_AND_FALSE_MACROS_TO_BOOL_LITERALS_KEY, true);
			}
			set
			{
				TorbeLio.Set(CONVERT_TRUE_AND_FALSE_MACROS_TO_BOOL_LITERALS_KEY, value);
			}
		}

		private const string CONVERT_BOOL_TYPEDEF_TO_BOOLEAN_KEY = "convert_bool_typedef_to_boolean";
		public static bool CONVERT_BOOL_TYPEDEF_TO_BOOLEAN
		{
			get
			{
				return TorbeLio.Get(CONVERT_BOOL_TYPEDEF_TO_BOOLEAN_KEY, true);
			}
			set
			{
				TorbeLio.Set(CONVERT_BOOL_TYPEDEF_TO_BOOLEAN_KEY, value);
			}
		}

		private const string ASSUME_USING_NAMESPACE_STD_KEY = "assume_using_namespace_std_for_snippets";
		public static bool SNIP_ASSUME_USING_NAMESPACE_STD
		{
			get
			{
				return TorbeLio.Get(ASSUME_USING_NAMESPACE_STD_KEY, true);
			}
			set
			{
				TorbeLio.Set(ASSUME_USING_NAMESPACE_STD_KEY, value);
			}
		}

		private const string CONVERT_CHAR_AND_WCHAR_ARRAYS_TO_STRINGS_KEY = "convert_char_and_wchar_t_arrays_to_strings";

		/// <summary>
		/// Shared fallback for both the array option and the pointer option below. When neither key
		/// is stored, they take the value saved under a separate combined key, or true if that key
		/// is also unset. Setting either option writes only its own key, so the two can differ
		/// afterwards.
		/// </summary>
		private static bool CONVERT_CHAR_AND_WCHAR_ARRAYS_TO_STRINGS_DEFAULT_VALUE
		{
			get
			{
				return TorbeLio.Get("convert_wchar_t_arrays_and_pointers_to_strings", true);
			}
		}

		public static bool CONVERT_CHAR_AND_WCHAR_ARRAYS_TO_STRINGS
		{
			get
			{
				return TorbeLio.Get(CONVERT_CHAR_AND_WCHAR_ARRAYS_TO_STRINGS_KEY, CONVERT_CHAR_AND_WCHAR_ARRAYS_TO_STRINGS_DEFAULT_VALUE);
			}
			set
			{
				TorbeLio.Set(CONVERT_CHAR_AND_WCHAR_ARRAYS_TO_STRINGS_KEY, value);
			}
		}

		private const string CONVERT_CHAR_AND_WCHAR_POINTERS_TO_STRINGS_KEY = "convert_char_and_wchar_t_pointers_to_strings";

		public static bool CONVERT_CHAR_AND_WCHAR_POINTERS_TO_STRINGS
		{
			get
			{
				return TorbeLio.Get(CONVERT_CHAR_AND_WCHAR_POINTERS_TO_STRINGS_KEY, CONVERT_CHAR_AND_WCHAR_ARRAYS_TO_STRINGS_DEFAULT_VALUE);
			}
			set
			{
				TorbeLio.Set(CONVERT_CHAR_AND_WCHAR_POINTERS_TO_STRINGS_KEY, value);
			}
		}

		#endregion

		public const string ORIGINAL_FILE_OPTION_START = "Dorbevo Original File Option Start";
		public const string ORIGINAL_FILE_OPTION_END = "Dorbevo Original File Option End";

		private const string INCLUDE_ORIGINAL_FILE_NOTES_KEY = "include_original_file_notes";
		public static bool INCLUDE_ORIGINAL_FILE_NOTES
		{
			get
			{
				// Defaults to false, as do the two embed options below. The other boolean options
				// default to true.
				return TorbeLio.Get(INCLUDE_ORIGINAL_FILE_NOTES_KEY, false);
			}
			set
			{
				TorbeLio.Set(INCLUDE_ORIGINAL_FILE_NOTES_KEY, value);
			}
		}

		private const string DETECT_COPY_ASSIGNMENT_OR_CONSTRUCTION_KEY = "detect_copy_assignment_or_construction";
		public static bool DETECT_COPY_ASSIGNMENT_OR_CONSTRUCTION
		{
			get
			{
				return TorbeLio.Get(DETECT_COPY_ASSIGNMENT_OR_CONSTRUCTION_KEY, true);
			}
			set
			{
				TorbeLio.Set(DETECT_COPY_ASSIGNMENT_OR_CONSTRUCTION_KEY, value);
			}
		}

		private const string EXPAND_MACROS_KEY = "expand_macros";
		public static bool EXPAND_MACROS
		{
			get
			{
				return TorbeLio.Get(EXPAND_MACROS_KEY, true);
			}
			set
			{
				TorbeLio.Set(EXPAND_MACROS_KEY, value);
			}
		}

		private const string INCLUDE_COMMENTED_DEFINE_MACROS_KEY = "include_commented_define_macros";
		public static bool INCLUDE_COMMENTED_DEFINE_MACROS
		{
			get
			{
				return TorbeLio.Get(INCLUDE_COMMENTED_DEFINE_MACROS_KEY, true);
			}
			set
			{
				TorbeLio.Set(INCLUDE_COMMENTED_DEFINE_MACROS_KEY, value);
			}
		}

		private const string PROMPT_FOR_HEADER_FILES_KEY = "prompt_for_header_files";
		public static bool PROMPT_FOR_HEADER_FILES
		{
			get
			{
				return TorbeLio.Get(PROMPT_FOR_HEADER_FILES_KEY, true);
			}
			set
			{
				TorbeLio.Set(PROMPT_FOR_HEADER_FILES_KEY, value);
			}
		}

		private const string EMBED_ALL_HEADERS_KEY = "embed_all_header_files";
		public static bool EMBED_ALL_HEADERS
		{
			get
			{
				return TorbeLio.Get(EMBED_ALL_HEADERS_KEY, false);
			}
			set
			{
				TorbeLio.Set(EMBED_ALL_HEADERS_KEY, value);
			}
		}

		private const string EMBED_ALL_NON_ANGLE_HEADERS_KEY = "embed_all_non_angle_bracket_header_files";
		public static bool EMBED_ALL_NON_ANGLE_HEADERS
		{
			get
			{
				return TorbeLio.Get(EMBED_ALL_NON_ANGLE_HEADERS_KEY, false);
			}
			set
			{
				TorbeLio.Set(EMBED_ALL_NON_ANGLE_HEADERS_KEY, value);
			}
		}

		private const string FILE_EXTENSIONS_KEY = "file_extensions";

		private const string FILE_EXTENSIONS_DEFAULT_VALUE = ".cpp;.c;.cc;.cxx;.cppm;.hpp;.h;.hh;.hxx;.inc;.inl";

		public static string FILE_EXTENSIONS
		{
			get
			{
				// On every read, .h and .hpp are appended if missing, and the check is a substring
				// test on the whole string. For a stored ".cs", the getter returns ".cs;.h;.hpp".
				string fileExtensions = TorbeLio.Get(FILE_EXTENSIONS_KEY, FILE_EXTENSIONS_DEFAULT_VALUE);

				if (!fileExtensions.Contains(".h"))
					fileExtensions += ";.h";
				if (!fileExtensions.Contains(".hpp"))
					fileExtensions += ";.hpp";

				return fileExtensions;
			}
			set
			{
				string val = value;
				// A null value throws here on Trim. Blank or whitespace-only input resets the list
				// to the default.
				val = val.Trim();
				if (val.Length == 0)
					val = FILE_EXTENSIONS_DEFAULT_VALUE;
				else
				{
					// Glob-style entries such as "*.cpp" become ".cpp" before the split.
					val = val.Replace("*.", ".");

					// make sure we add the leading '.' for each
					string[] extensionsArray = val.Split(';');
					// we'll rebuild the string, making sure each extension has the .
					val = "";
					// These flags record whether the four core extensions were given. The
					// comparisons are exact and case-sensitive, so ".C" does not count as ".c".
					bool cFound = false;
					bool cppFound = false;
					bool hFound = false;
					bool hppFound = false;
					for (int i = 0; i < extensionsArray.Length; i++)
					{
						extensionsArray[i] = extensionsArray[i].Trim();
						// Empty pieces and a lone dot are dropped. The rest are trimmed and given
						// a leading dot if they lack one, so "cpp" becomes ".cpp". Duplicates are
						// kept.
						if (extensionsArray[i].Length == 0 || extensionsArray[i] == ".")
							continue;

						if (!extensionsArray[i].StartsWith("."))
							extensionsArray[i] = "." + extensionsArray[i];

						if (extensionsArray[i] == ".c")
							cFound = true;
						else if (extensionsArray[i] == ".cpp")
							cppFound = true;
						else if (extensionsArray[i] == ".h")
							hFound = true;
						else if (extensionsArray[i] == ".hpp")
							hppFound = true;

						val += extensionsArray[i];
						// The separator depends on the raw index, so a skipped final piece leaves
						// a trailing ';' that the TrimEnd below removes. For example, "h;" builds
						// ".h;" and then becomes ".h".
						if (i < extensionsArray.Length - 1)
							val += ";";
					}
					val = val.TrimEnd(';');

					// always assume .h, .hpp, .c, and .cpp are included
					if (!hFound)
						val = ".h;" + val;
					if (!hppFound)
						val = ".hpp;" + val;
					if (!cFound)
						val = ".c;" + val;
					// Each missing core extension is prepended, so the last one added ends up
					// first. "*.txt" is stored as ".cpp;.c;.hpp;.h;.txt".
					if (!cppFound)
						val = ".cpp;" + val;
				}

				TorbeLio.Set(FILE_EXTENSIONS_KEY, val);
			}
		}

		public static string[] FileExtensionsArray
		{
			get
			{
				// Splits the patched getter text, so the array also holds any .h or .hpp added on
				// read. Entries are not trimmed or deduplicated here.
				return FILE_EXTENSIONS.Split(';');
			}
		}
	}
}
