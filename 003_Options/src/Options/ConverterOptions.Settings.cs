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
		private const string DefaultRenamingToken = "_Conflict";
		private const string RenamingSuffixKey = "renaming_suffix";
		private const string BypassUpgradeNotificationKey = "bypass_upgrade_notification";
		public static string AddToTopOfHeaderFiles
		{
			get
			{
				return TorbeLio.ElvaLin_g3371(HeaderFilesTopKey, "");
			}
			set
			{
				// Header text is stored with a trailing CRLF, so whatever follows it in the output
				// starts on a new line. Empty text is stored as it is, so that no blank line is
				// added.
				if (value.Length == 0 || StringUtils._g3050(value, "\r\n"))
					TorbeLio._g3375(HeaderFilesTopKey, value);
				else
					TorbeLio._g3375(HeaderFilesTopKey, value + "\r\n");
			}
		}
		public static string AddToTopOfCppFiles
		{
			get
			{
				return TorbeLio.ElvaLin_g3371(CppFilesTopKey, "");
			}
			set
			{
				if (value.Length == 0 || StringUtils._g3050(value, "\r\n"))
					TorbeLio._g3375(CppFilesTopKey, value);
				else
					TorbeLio._g3375(CppFilesTopKey, value + "\r\n");
			}
		}
		public static string AddToTopOfFiles
		{
			get
			{
				return TorbeLio.ElvaLin_g3371(FilesTopKey, "");
			}
			set
			{
				if (value.Length == 0 || StringUtils._g3050(value, "\r\n"))
					TorbeLio._g3375(FilesTopKey, value);
				else
					TorbeLio._g3375(FilesTopKey, value + "\r\n");
			}
		}
		public static bool SlashNLineEndings
		{
			get
			{
				return TorbeLio._g3372(SlashNLineEndingsKey, false);
			}
			set
			{
				TorbeLio.ElvaLin_g3376(SlashNLineEndingsKey, value);
			}
		}
		public static bool CopyNonCodeFilesInFolderConversion
		{
			get
			{
				return TorbeLio._g3372(CopyNonCodeFilesKey, false);
			}
			set
			{
				TorbeLio.ElvaLin_g3376(CopyNonCodeFilesKey, value);
			}
		}
		public static string NoteMessage
		{
			get
			{
				return TorbeLio.ElvaLin_g3371(NoteMessageKey, DefaultNoteMessage);
			}
			set
			{
				// An empty prefix is never stored. It falls back to the product-name default
				// instead.
				if (value.Length > 0)
					TorbeLio._g3375(NoteMessageKey, value);
				else
					TorbeLio._g3375(NoteMessageKey, DefaultNoteMessage);
			}
		}
		public static string WarningMessage
		{
			get
			{
				return TorbeLio.ElvaLin_g3371(WarningMessageKey, DefaultWarningMessage);
			}
			set
			{
				if (value.Length > 0)
					TorbeLio._g3375(WarningMessageKey, value);
				else
					TorbeLio._g3375(WarningMessageKey, DefaultWarningMessage);
			}
		}
		public static string TodoMessage
		{
			get
			{
				return TorbeLio.ElvaLin_g3371(TodoMessageKey, DefaultTodoMessage);
			}
			set
			{
				if (value.Length > 0)
					TorbeLio._g3375(TodoMessageKey, value);
				else
					TorbeLio._g3375(TodoMessageKey, DefaultTodoMessage);
			}
		}
		/// <summary>
		/// A token is valid only if it is non-empty and passes IdentifierHelper.ElvaLin_g2361.
		/// </summary>
		public static bool IsValidToken(string token)
		{
			if (token.Length == 0 || IdentifierHelper.ElvaLin_g2361(token) == false)
				return false;
			else
				return true;
		}
		public static string RenamingToken
		{
			get
			{
				return TorbeLio.ElvaLin_g3371(RenamingTokenKey, DefaultRenamingToken);
			}
			set
			{
				string token = value;
				// An empty token would rename nothing, so the default is stored instead.
				if (token.Length == 0)
					token = DefaultRenamingToken;
				TorbeLio._g3375(RenamingTokenKey, token);
			}
		}
		public static bool RenamingSuffix
		{
			get
			{
				return TorbeLio._g3372(RenamingSuffixKey, true);
			}
			set
			{
				TorbeLio.ElvaLin_g3376(RenamingSuffixKey, value);
			}
		}
		public static bool BypassUpgradeNotification
		{
			get
			{
				return TorbeLio._g3372(BypassUpgradeNotificationKey, false);
			}
			set
			{
				TorbeLio.ElvaLin_g3376(BypassUpgradeNotificationKey, value);
			}
		}
		private static readonly string DefaultNoteMessage = App.ProductName.ToUpper() + " NOTE: ";
		private static readonly string DefaultWarningMessage = App.ProductName.ToUpper() + " WARNING: ";
		private static readonly string DefaultTodoMessage = App.ProductName.ToUpper() + " TODO TASK: ";
	}
}
