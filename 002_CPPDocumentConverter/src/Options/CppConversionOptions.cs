/*
 * Holds the C++ input conversion settings as static properties backed by SettingsStore entries
 * under private key constants, with a boolean default passed at each read. Most properties are
 * plain pass-throughs. The file extension list is the exception: on write it is normalized into a
 * semicolon-separated list that always includes .cpp, .c, .hpp and .h, and on read it is padded
 * with .h and .hpp if they are absent. FileExtensionArray splits that padded read result for
 * callers.
 */
using System;
using System.Text;

namespace Options
{
	public static class CppConversionOptions
	{
		private const string ConvertAnonymousEnumValuesKey = "convert_anonymous_enum_values_to_integer_constants";
		public static bool ConvertAnonymousEnumValuesToIntegerConstants
		{
			get
			{
				return SettingsStore.GetBool(ConvertAnonymousEnumValuesKey, true);
			}
			set
			{
				SettingsStore.SetBool(ConvertAnonymousEnumValuesKey, value);
			}
		}

		private const string ConvertTrueFalseMacrosKey = "convert_true_false_macros_to_bool_literals";
		public static bool ConvertTrueFalseMacrosToBoolLiterals
		{
			get
			{
				return SettingsStore.GetBool(ConvertTrueFalseMacrosKey, true);
			}
			set
			{
				SettingsStore.SetBool(ConvertTrueFalseMacrosKey, value);
			}
		}

		private const string ConvertBoolTypedefKey = "convert_bool_typedef_to_boolean";
		public static bool ConvertBoolTypedefToBoolean
		{
			get
			{
				return SettingsStore.GetBool(ConvertBoolTypedefKey, true);
			}
			set
			{
				SettingsStore.SetBool(ConvertBoolTypedefKey, value);
			}
		}

		private const string AssumeUsingNamespaceStdKey = "assume_using_namespace_std_for_snippets";
		public static bool AssumeUsingNamespaceStdForSnippets
		{
			get
			{
				return SettingsStore.GetBool(AssumeUsingNamespaceStdKey, true);
			}
			set
			{
				SettingsStore.SetBool(AssumeUsingNamespaceStdKey, value);
			}
		}

		private const string ConvertCharArraysKey = "convert_char_and_wchar_t_arrays_to_strings";
		public static bool ConvertCharArraysToStrings
		{
			get
			{
				return SettingsStore.GetBool(ConvertCharArraysKey, true);
			}
			set
			{
				SettingsStore.SetBool(ConvertCharArraysKey, value);
			}
		}

		private const string ConvertCharPointersKey = "convert_char_and_wchar_t_pointers_to_strings";
		public static bool ConvertCharPointersToStrings
		{
			get
			{
				return SettingsStore.GetBool(ConvertCharPointersKey, true);
			}
			set
			{
				SettingsStore.SetBool(ConvertCharPointersKey, value);
			}
		}

		/// <summary>
		/// A start and end pair of marker strings exposed as constants for other code; unlike the
		/// properties around them, they are not settings and are never stored.
		/// </summary>
		public const string OriginalFileOptionStartMarker = "Dorbevo Original File Option Start";
		public const string OriginalFileOptionEndMarker = "Dorbevo Original File Option End";

		private const string IncludeOriginalFileNotesKey = "include_original_file_notes";
		public static bool IncludeOriginalFileNotes
		{
			get
			{
				return SettingsStore.GetBool(IncludeOriginalFileNotesKey, false);
			}
			set
			{
				SettingsStore.SetBool(IncludeOriginalFileNotesKey, value);
			}
		}

		private const string DetectCopyAssignmentOrConstructionKey = "detect_copy_assignment_or_construction";
		public static bool DetectCopyAssignmentOrConstruction
		{
			get
			{
				return SettingsStore.GetBool(DetectCopyAssignmentOrConstructionKey, true);
			}
			set
			{
				SettingsStore.SetBool(DetectCopyAssignmentOrConstructionKey, value);
			}
		}

		private const string ExpandMacrosKey = "expand_macros";
		public static bool ExpandMacros
		{
			get
			{
				return SettingsStore.GetBool(ExpandMacrosKey, true);
			}
			set
			{
				SettingsStore.SetBool(ExpandMacrosKey, value);
			}
		}

		private const string IncludeCommentedDefineMacrosKey = "include_commented_define_macros";
		public static bool IncludeCommentedDefineMacros
		{
			get
			{
				return SettingsStore.GetBool(IncludeCommentedDefineMacrosKey, true);
			}
			set
			{
				SettingsStore.SetBool(IncludeCommentedDefineMacrosKey, value);
			}
		}

		private const string PromptForHeaderFilesKey = "prompt_for_header_files";
		public static bool PromptForHeaderFiles
		{
			get
			{
				return SettingsStore.GetBool(PromptForHeaderFilesKey, true);
			}
			set
			{
				SettingsStore.SetBool(PromptForHeaderFilesKey, value);
			}
		}

		private const string EmbedAllHeaderFilesKey = "embed_all_header_files";
		public static bool EmbedAllHeaderFiles
		{
			get
			{
				return SettingsStore.GetBool(EmbedAllHeaderFilesKey, false);
			}
			set
			{
				SettingsStore.SetBool(EmbedAllHeaderFilesKey, value);
			}
		}

		private const string EmbedAllNonAngleBracketHeaderFilesKey = "embed_all_non_angle_bracket_header_files";
		public static bool EmbedAllNonAngleBracketHeaderFiles
		{
			get
			{
				return SettingsStore.GetBool(EmbedAllNonAngleBracketHeaderFilesKey, false);
			}
			set
			{
				SettingsStore.SetBool(EmbedAllNonAngleBracketHeaderFilesKey, value);
			}
		}

		/// <summary>
		/// Serves both as the store default and as the replacement when the setter gets a blank
		/// list, and it already contains all four extensions the setter requires.
		/// </summary>
		private const string DefaultFileExtensions = ".cpp;.c;.cc;.cxx;.cp;.cppm;.hpp;.h;.hh;.hxx;.ixx;.inc;.inl";
		private const string FileExtensionsKey = "file_extensions";
		public static string FileExtensions
		{
			get
			{
				string value = SettingsStore.GetString(FileExtensionsKey, DefaultFileExtensions);
				// Read-side padding appends .h and .hpp without changing the stored value.
				// Contains is a substring test, so a list holding .hpp or .hh also satisfies the
				// .h check.
				if (!value.Contains(".h"))
				{
					value += ";.h";
				}
				if (!value.Contains(".hpp"))
				{
					value += ";.hpp";
				}
				return value;
			}
			set
			{
				string extensions = value;
				// The empty test runs on the cleaned text, so input that cleans down to nothing
				// stores the default list.
				extensions = StringHelper.Clean(extensions);
				if (extensions.Length == 0)
				{
					extensions = DefaultFileExtensions;
				}
				else
				{
					// Turns wildcard patterns such as *.cxx into .cxx, so users may type either
					// form.
					extensions = extensions.Replace("*.", ".");

					// Only semicolons separate entries, so text like .a,.b stays a single entry.
					string[] extensionArray = extensions.Split(new char[]{';'});

					extensions = "";

					bool cFileExtensionExists = false;
					bool cppFileExtensionExists = false;
					bool hppFileExtensionExists = false;
					bool hFileExtensionExists = false;

					for (int i = 0; i < extensionArray.Length; i++)
					{
						extensionArray[i] = extensionArray[i].Trim();

						// Blank entries and a bare dot are dropped, and a name without a leading
						// dot gets one, so cc becomes .cc.
						if (extensionArray[i].Length != 0 && extensionArray[i] != ".")
						{
							if (!StringHelper.StartsWithChar(extensionArray[i], '.'))
							{
								extensionArray[i] = "." + extensionArray[i];
							}

							// These are exact, case-sensitive matches, so .CPP does not count as
							// .cpp. Duplicate entries are kept as typed.
							if (extensionArray[i] == ".c")
							{
								cFileExtensionExists = true;
							}
							else if (extensionArray[i] == ".cpp")
							{
								cppFileExtensionExists = true;
							}
							else if (extensionArray[i] == ".h")
							{
								hFileExtensionExists = true;
							}
							else if (extensionArray[i] == ".hpp")
							{
								hppFileExtensionExists = true;
							}

							extensions += extensionArray[i];
							// A separator follows every entry except the last array slot, so
							// dropped trailing entries leave a dangling semicolon.
							if (i < extensionArray.Length - 1)
							{
								extensions += ";";
							}
						}
					}

					// Removes that dangling semicolon; for example, *.cxx; cc;. reaches this point
					// as .cxx;.cc; and becomes .cxx;.cc.
					extensions = extensions.TrimEnd(new char[]{';'});

					// Missing required extensions are prepended in reverse of the order shown, so
					// the example above is stored as .cpp;.c;.hpp;.h;.cxx;.cc.
					if (!hFileExtensionExists)
					{
						extensions = ".h;" + extensions;
					}
					if (!hppFileExtensionExists)
					{
						extensions = ".hpp;" + extensions;
					}
					if (!cFileExtensionExists)
					{
						extensions = ".c;" + extensions;
					}
					if (!cppFileExtensionExists)
					{
						extensions = ".cpp;" + extensions;
					}
				}
				SettingsStore.SetString(FileExtensionsKey, extensions);
			}
		}

		public static string[] FileExtensionArray
		{
			get
			{
				// This is recomputed from FileExtensions on every access, so it reflects the
				// padded read value rather than the raw stored string.
				return FileExtensions.Split(new char[]{';'});
			}
		}
	}
}
