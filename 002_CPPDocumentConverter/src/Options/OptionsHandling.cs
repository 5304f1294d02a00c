/*
 * Stores the converter's options as named values through AppRegistry, and each getter supplies a
 * default when no value is stored. The header, .cpp and all-files prefixes are saved ending in
 * CRLF unless they are empty. The note, warning and task prefixes and the renaming token fall back
 * to their defaults when set to an empty string. The two semicolon lists are stripped of spaces
 * and of empty or "." entries. ApplyRenaming builds a renamed identifier from RenamingToken and
 * AppendRenamingSuffix, and the three Get...String helpers choose which name and renaming category
 * it receives.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using solbefen_to_cs_converter;

namespace Options
{
	public static partial class OptionsHandling
	{
		private const string ADD_TO_TOP_OF_HEADER_FILES = "add_to_top_of_header_files";
		public static string AddToTopOfHeaderFiles
		{
			get
			{
				return AppRegistry.GetRegValue(ADD_TO_TOP_OF_HEADER_FILES, "");
			}
			set
			{
				if (value.Length == 0 || value.EndsWith("\r\n"))
					AppRegistry.SetRegValue(ADD_TO_TOP_OF_HEADER_FILES, value);
				else
					AppRegistry.SetRegValue(ADD_TO_TOP_OF_HEADER_FILES, value + "\r\n");
			}
		}

		private const string ADD_TO_TOP_OF_DOT_CPP_FILES = "add_to_top_of_.cpp_files";
		public static string AddToTopOf_cppFiles
		{
			get
			{
				return AppRegistry.GetRegValue(ADD_TO_TOP_OF_DOT_CPP_FILES, "");
			}
			set
			{
				if (value.Length == 0 || value.EndsWith("\r\n"))
					AppRegistry.SetRegValue(ADD_TO_TOP_OF_DOT_CPP_FILES, value);
				else
					AppRegistry.SetRegValue(ADD_TO_TOP_OF_DOT_CPP_FILES, value + "\r\n");
			}
		}

		private const string ADD_TO_TOP_OF_FILES = "add_to_top_of_files";
		public static string AddToTopOfFiles
		{
			get
			{
				return AppRegistry.GetRegValue(ADD_TO_TOP_OF_FILES, "");
			}
			set
			{
				if (value.Length == 0 || value.EndsWith("\r\n"))
					AppRegistry.SetRegValue(ADD_TO_TOP_OF_FILES, value);
				else
					AppRegistry.SetRegValue(ADD_TO_TOP_OF_FILES, value + "\r\n");
			}
		}

		private const string SLASH_N_LINE_ENDINGS = "slash_n_line_endings";
		public static bool SlashNLineEndings
		{
			get
			{
				// When no value is stored, LF line endings are off.
				return AppRegistry.GetRegistryValue(SLASH_N_LINE_ENDINGS, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(SLASH_N_LINE_ENDINGS, value);
			}
		}

		private const string COPY_NON_CODE_FILES_IN_FOLDER_CONVERSION = "copy_non_code_files_in_folder_conversion";
		public static bool CopyNonCodeFilesInFolderConversion
		{
			get
			{
				return AppRegistry.GetRegistryValue(COPY_NON_CODE_FILES_IN_FOLDER_CONVERSION, false);
			}
			set
			{
				AppRegistry.SetRegistryValue(COPY_NON_CODE_FILES_IN_FOLDER_CONVERSION, value);
			}
		}

		private const string NOTE_MESSAGE = "note_message";
		/// <summary>
		/// The default is computed once, when the type is initialised, from the upper-cased
		/// App.ProductName followed by " NOTE: ".
		/// </summary>
		private static readonly string DEFAULT_NOTE_MESSAGE = App.ProductName.ToUpper() + " NOTE: ";
		public static string NoteMessage
		{
			get
			{
				return AppRegistry.GetRegValue(NOTE_MESSAGE, DEFAULT_NOTE_MESSAGE);
			}
			set
			{
				// Setting an empty string stores the default again instead of an empty prefix. A
				// null value would throw on Length.
				if (value.Length > 0)
					AppRegistry.SetRegValue(NOTE_MESSAGE, value);
				else
					AppRegistry.SetRegValue(NOTE_MESSAGE, DEFAULT_NOTE_MESSAGE);
			}
		}

		private const string WARNING_MESSAGE = "warning_message";
		private static readonly string DEFAULT_WARNING_MESSAGE = App.ProductName.ToUpper() + " WARNING: ";
		public static string WarningMessage
		{
			get
			{
				return AppRegistry.GetRegValue(WARNING_MESSAGE, DEFAULT_WARNING_MESSAGE);
			}
			set
			{
				if (value.Length > 0)
					AppRegistry.SetRegValue(WARNING_MESSAGE, value);
				else
					AppRegistry.SetRegValue(WARNING_MESSAGE, DEFAULT_WARNING_MESSAGE);
			}
		}

		private const string TASK_MESSAGE = "task_message";
		private static readonly string DEFAULT_TASK_MESSAGE = App.ProductName.ToUpper() + " TASK: ";
		public static string TaskMessage
		{
			get
			{
				return AppRegistry.GetRegValue(TASK_MESSAGE, DEFAULT_TASK_MESSAGE);
			}
			set
			{
				if (value.Length > 0)
					AppRegistry.SetRegValue(TASK_MESSAGE, value);
				else
					AppRegistry.SetRegValue(TASK_MESSAGE, DEFAULT_TASK_MESSAGE);
			}
		}

		private const string OMIT_FROM_CONVERSION_TAG = "omit_from_conversion_tag";
		public static string OmitFromConversionTag
		{
			get
			{
				return AppRegistry.GetRegValue(OMIT_FROM_CONVERSION_TAG, "");
			}
			set
			{
				var str = value;

				// Every space is removed, including spaces inside entries. For example, " a; ;.;b
				// " becomes "a;;.;b" and is then split into "a", "", "." and "b".
				str = str.Replace(" ", "");
				if (str.Length > 0)
				{
					string[] strParts = str.Split(new char[]{';'});
					str = "";
					for (int i = 0; i < strParts.Length; i++)
					{
						strParts[i] = strParts[i].Trim();
						// Empty and "." entries are skipped. A separator is added after an entry
						// only when it is not the last part, so the example above rebuilds as
						// "a;b".
						if (strParts[i].Length == 0 || strParts[i] == ".")
							continue;

						str += strParts[i];
						if (i < strParts.Length - 1)
							str += ";";
					}
					// This removes a trailing separator that is left when the final parts were
					// skipped. For example, "a;." first builds "a;" and ends as "a".
					str = str.TrimEnd(new char[]{';'});
				}

				AppRegistry.SetRegValue(OMIT_FROM_CONVERSION_TAG, str);
			}
		}

		private const string COPY_UNCONVERTED = "copy_unconverted";
		public static string CopyUnconverted
		{
			get
			{
				return AppRegistry.GetRegValue(COPY_UNCONVERTED, "");
			}
			set
			{
				var str = value;

				// Uses the same normalisation as OmitFromConversionTag: spaces are removed, and
				// empty or "." entries are dropped from the semicolon list.
				str = str.Replace(" ", "");
				if (str.Length > 0)
				{
					string[] strParts = str.Split(new char[]{';'});
					str = "";
					for (int i = 0; i < strParts.Length; i++)
					{
						strParts[i] = strParts[i].Trim();
						if (strParts[i].Length == 0 || strParts[i] == ".")
							continue;

						str += strParts[i];
						if (i < strParts.Length - 1)
							str += ";";
					}
					str = str.TrimEnd(new char[]{';'});
				}

				AppRegistry.SetRegValue(COPY_UNCONVERTED, str);
			}
		}

		private const string TAB_SIZE = "tab_size";
		public static int TabSize
		{
			get
			{
				return AppRegistry.GetRegistryValue(TAB_SIZE, 4);
			}
			set
			{
				// The new size is stored and also passed to Indentation. Without the second call,
				// indentation would keep using the old size until it is set elsewhere.
				AppRegistry.SetRegistryValue(TAB_SIZE, value);
				Indentation.SetTabSize(value);
			}
		}

		private const string LEADING_WHITE_SPACE_TABS = "leading_white_space_tabs";
		public static bool LeadingWhiteSpaceAsTabs
		{
			get
			{
				// The default depends on App.IsPython: it is false for Python and true otherwise.
				// A stored value overrides either default.
				if (App.IsPython)
					return AppRegistry.GetRegistryValue(LEADING_WHITE_SPACE_TABS, false);
				else
					return AppRegistry.GetRegistryValue(LEADING_WHITE_SPACE_TABS, true);
			}
			set
			{
				AppRegistry.SetRegistryValue(LEADING_WHITE_SPACE_TABS, value);
			}
		}

		public static bool IsValidRenamingToken(string str)
		{
			// The empty check runs before Identifiers.IsValidIdentifier is called, so an empty
			// token is rejected directly.
			if (str.Length == 0 || !Identifiers.IsValidIdentifier(str))
				return false;

			return true;
		}

		internal static string ApplyRenaming(string identifier, bool instanceVar, UserDefinedRenaming.RenamingTypeEnum renamingCategory = UserDefinedRenaming.RenamingTypeEnum.None)
		{
			string str;
			// In suffix mode the token is appended, and a leading "@" is then dropped. With the
			// default token, "@class" becomes "class_Conflict". In prefix mode the "@" is removed
			// first, giving "_Conflictclass".
			if (AppendRenamingSuffix)
			{
				str = identifier + RenamingToken;
				if (str.StartsWith("@"))
					str = str.Substring(1);
			}
			else
			{
				if (identifier.StartsWith("@"))
					str = RenamingToken + identifier.Substring(1);
				else
					str = RenamingToken + identifier;
			}

			// With category None, the token-built name is returned as it is. Otherwise that name
			// is offered to UserDefinedRenaming, which replaces it only when its call returns
			// true. instanceVar is passed on only for fields and methods.
			if (renamingCategory != UserDefinedRenaming.RenamingTypeEnum.None)
			{
				if (renamingCategory == UserDefinedRenaming.RenamingTypeEnum.Field)
				{
					string renamedVar;
					if (UserDefinedRenaming.RenameVariable(str, instanceVar, out renamedVar))
						str = renamedVar;
				}
				else if (renamingCategory == UserDefinedRenaming.RenamingTypeEnum.Method)
				{
					string renamedMethod;
					if (UserDefinedRenaming.RenameMethod(str, instanceVar, out renamedMethod))
						str = renamedMethod;
				}
				else
					if (renamingCategory == UserDefinedRenaming.RenamingTypeEnum.Local)
				{
					string renamedLocal;
					if (UserDefinedRenaming.RenameLocalInMethod(str, out renamedLocal))
						str = renamedLocal;
				}
			}

			return str;
		}

		private const string RENAMING_TOKEN = "renaming_token";
		private const string DEFAULT_RENAMING_TOKEN = "_Conflict";
		public static string RenamingToken
		{
			get
			{
				return AppRegistry.GetRegValue(RENAMING_TOKEN, DEFAULT_RENAMING_TOKEN);
			}
			set
			{
				var str = value;

				if (str.Length == 0)
					str = DEFAULT_RENAMING_TOKEN;

				AppRegistry.SetRegValue(RENAMING_TOKEN, str);
			}
		}

		private const string RENAMING_SUFFIX = "renaming_suffix";
		public static bool AppendRenamingSuffix
		{
			get
			{
				return AppRegistry.GetRegistryValue(RENAMING_SUFFIX, true);
			}
			set
			{
				AppRegistry.SetRegistryValue(RENAMING_SUFFIX, value);
			}
		}

		/// <summary>
		/// With methodFieldFlag set, str2 is renamed as a Method when it is non-empty, and str is
		/// renamed otherwise. Without the flag, str2 is returned unchanged, or "" when it is empty,
		/// and str is ignored.
		/// </summary>
		public static string GetFieldString(string str, string str2, bool instanceFlag, bool methodFieldFlag)
		{
			if (methodFieldFlag)
			{
				if (str2.Length > 0)
					return ApplyRenaming(str2, instanceFlag, UserDefinedRenaming.RenamingTypeEnum.Method);
				else
					return ApplyRenaming(str, instanceFlag, UserDefinedRenaming.RenamingTypeEnum.Method);
			}
			else
				if (str2.Length > 0)
				return str2;
			else
				return "";
		}

		/// <summary>
		/// Mirrors GetFieldString, but uses the Local category and always passes false for
		/// instanceVar.
		/// </summary>
		public static string GetVariableString(string str, string str2, bool methodVarFlag)
		{
			if (methodVarFlag)
			{
				if (str2.Length > 0)
					return ApplyRenaming(str2, false, UserDefinedRenaming.RenamingTypeEnum.Local);
				else
					return ApplyRenaming(str, false, UserDefinedRenaming.RenamingTypeEnum.Local);
			}
			else if (str2.Length > 0)
				return str2;

			return "";
		}

		/// <summary>
		/// Mirrors GetFieldString, but uses the Field category, so
		/// UserDefinedRenaming.RenameVariable gets the chance to replace the name.
		/// </summary>
		public static string GetMemberVariableString(string str, string str2, bool instanceFlag, bool memberVarFlag)
		{
			if (memberVarFlag)
			{
				if (str2.Length > 0)
					return ApplyRenaming(str2, instanceFlag, UserDefinedRenaming.RenamingTypeEnum.Field);
				else
					return ApplyRenaming(str, instanceFlag, UserDefinedRenaming.RenamingTypeEnum.Field);
			}
			else if (str2.Length > 0)
				return str2;

			return "";
		}
	}
}
