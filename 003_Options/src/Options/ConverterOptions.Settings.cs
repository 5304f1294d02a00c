/*
 * Holds the text added at the top of output files, the note, warning and to-do message prefixes,
 * the renaming token and a few switches, each read and written through TorbeLio under its key.
 * Setters normalize before storing: non-empty file-top text is made to end in \r\n, and an empty
 * message or empty renaming token is replaced by its default. The default messages are built from
 * App.ProductName during type initialization.
 */
namespace Options
{
	// The file, message and renaming settings of ConverterOptions.
	public static partial class ConverterOptions
	{
		private const string HeaderFilesTopKey = "add_to_top_of_header_files";
		private const string CppFilesTopKey = "add_to_top_of_.cpp_files";
		private const string FilesTopKey = "add_to_top_of_files";
		private const string SlashNLineEndingsKey = "slash_n_line_endings";
		private const string CopyNonCodeFilesKey = "copy_non_code_files_in_folder_conversion";
		private const string NoteMessageKey = "note_message";
		private const string WarningMessageKey = "warning_message";
		private const string TodoMessageKey = "todo_message";
		private const string RenamingTokenKey = "renaming_token";
		/// <summary>
		/// Returned when no token is stored, and stored in place of an empty string passed to the
		/// setter.
		/// </summary>
		private const string DefaultRenamingToken = "_Conflict";
		private const string RenamingSuffixKey = "renaming_suffix";
		private const string BypassUpgradeNotificationKey = "bypass_upgrade_notification";
		public static string AddToTopOfHeaderFiles
		{
			get
			{
				return TorbeLio.GetString(HeaderFilesTopKey, "");
			}
			set
			{
				// The value must not be null, because Length is read first. Empty text is stored
				// as is. Any other text is stored ending in \r\n: a value without it gets \r\n
				// appended, and one that already ends in \r\n is not given a second.
				if (value.Length == 0 || StringUtils.EndsWith(value, "\r\n"))
					TorbeLio.SetString(HeaderFilesTopKey, value);
				else
					TorbeLio.SetString(HeaderFilesTopKey, value + "\r\n");
			}
		}
		public static string AddToTopOfCppFiles
		{
			get
			{
				return TorbeLio.GetString(CppFilesTopKey, "");
			}
			set
			{
				// Same normalization as AddToTopOfHeaderFiles, under its own key.
				if (value.Length == 0 || StringUtils.EndsWith(value, "\r\n"))
					TorbeLio.SetString(CppFilesTopKey, value);
				else
					TorbeLio.SetString(CppFilesTopKey, value + "\r\n");
			}
		}
		public static string AddToTopOfFiles
		{
			get
			{
				return TorbeLio.GetString(FilesTopKey, "");
			}
			set
			{
				if (value.Length == 0 || StringUtils.EndsWith(value, "\r\n"))
					TorbeLio.SetString(FilesTopKey, value);
				else
					TorbeLio.SetString(FilesTopKey, value + "\r\n");
			}
		}
		public static bool SlashNLineEndings
		{
			get
			{
				return TorbeLio.GetBool(SlashNLineEndingsKey, false);
			}
			set
			{
				TorbeLio.SetBool(SlashNLineEndingsKey, value);
			}
		}
		public static bool CopyNonCodeFilesInFolderConversion
		{
			get
			{
				return TorbeLio.GetBool(CopyNonCodeFilesKey, false);
			}
			set
			{
				TorbeLio.SetBool(CopyNonCodeFilesKey, value);
			}
		}
		public static string NoteMessage
		{
			get
			{
				return TorbeLio.GetString(NoteMessageKey, DefaultNoteMessage);
			}
			set
			{
				// An empty message is replaced by the default, so this setter never stores an
				// empty prefix.
				if (value.Length > 0)
					TorbeLio.SetString(NoteMessageKey, value);
				else
					TorbeLio.SetString(NoteMessageKey, DefaultNoteMessage);
			}
		}
		public static string WarningMessage
		{
			get
			{
				return TorbeLio.GetString(WarningMessageKey, DefaultWarningMessage);
			}
			set
			{
				if (value.Length > 0)
					TorbeLio.SetString(WarningMessageKey, value);
				else
					TorbeLio.SetString(WarningMessageKey, DefaultWarningMessage);
			}
		}
		public static string TodoMessage
		{
			get
			{
				return TorbeLio.GetString(TodoMessageKey, DefaultTodoMessage);
			}
			set
			{
				if (value.Length > 0)
					TorbeLio.SetString(TodoMessageKey, value);
				else
					TorbeLio.SetString(TodoMessageKey, DefaultTodoMessage);
			}
		}
		/// <summary>
		/// A token is valid only if it is non-empty and passes IdentifierHelper.IsValidIdentifier.
		/// </summary>
		public static bool IsValidToken(string token)
		{
			if (token.Length == 0 || IdentifierHelper.IsValidIdentifier(token) == false)
				return false;
			else
				return true;
		}
		public static string RenamingToken
		{
			get
			{
				return TorbeLio.GetString(RenamingTokenKey, DefaultRenamingToken);
			}
			set
			{
				string token = value;
				// An empty token becomes DefaultRenamingToken, so this setter never stores an
				// empty token.
				if (token.Length == 0)
					token = DefaultRenamingToken;
				TorbeLio.SetString(RenamingTokenKey, token);
			}
		}
		public static bool RenamingSuffix
		{
			get
			{
				return TorbeLio.GetBool(RenamingSuffixKey, true);
			}
			set
			{
				TorbeLio.SetBool(RenamingSuffixKey, value);
			}
		}
		public static bool BypassUpgradeNotification
		{
			get
			{
				return TorbeLio.GetBool(BypassUpgradeNotificationKey, false);
			}
			set
			{
				TorbeLio.SetBool(BypassUpgradeNotificationKey, value);
			}
		}
		/// <summary>
		/// Built from App.ProductName in upper case; a product name abc gives ABC NOTE: as the
		/// fallback the note getter and setter use.
		/// </summary>
		private static readonly string DefaultNoteMessage = App.ProductName.ToUpper() + " NOTE: ";
		private static readonly string DefaultWarningMessage = App.ProductName.ToUpper() + " WARNING: ";
		private static readonly string DefaultTodoMessage = App.ProductName.ToUpper() + " TODO TASK: ";
	}
}
